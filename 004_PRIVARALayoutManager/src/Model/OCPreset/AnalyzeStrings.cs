namespace PRIVARA.LayoutManager.Model.OCPreset
{
    /// <summary>
    /// INSERT文の解析に使う文字列
    /// </summary>
    public static class AnalyzeStrings
    {
        /// <summary>
        /// Matches INSERT INTO table (fields) VALUES (values), with an optional closing semicolon.
        /// </summary>
        public const string InsertQueryRegex = @"^\s*INSERT\s+INTO\s+(?<table>\w+)\s*\((?<fields>[^)]*)\)\s*VALUES\s*\((?<values>.*)\)\s*;?\s*$";

        public const string RegexGroupTable = "table";

        public const string RegexGroupFields = "fields";

        public const string RegexGroupValues = "values";

        /// <summary>
        /// Separates the fields and the values.
        /// </summary>
        public const string SQLDelimiter = ",";

        /// <summary>
        /// Quotes a value, which may then hold the delimiter.
        /// </summary>
        public const string SQLComment = "'";

        /// <summary>
        /// A quote inside a quoted value.
        /// </summary>
        public const string SQLEscapedComment = "''";
    }
}
