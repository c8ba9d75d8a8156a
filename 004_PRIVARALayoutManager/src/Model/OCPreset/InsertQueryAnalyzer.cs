/*
 * Parses one INSERT statement into an InsertRecord. A case-insensitive, single-line regex extracts
 * the table, field-list and value-list groups. Split cuts each list on SQLDelimiter, and the
 * trimmed fields and values are paired by position. Null, empty or non-matching input yields an
 * empty record whose IsInvalid is true.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace PRIVARA.LayoutManager.Model.OCPreset
{
    /// <summary>
    /// INSERT文の解析クラス
    /// </summary>
    public class InsertQueryAnalyzer
    {
        /// <summary>
        /// INSERT文を解析し、項とその値の組を取得する
        /// </summary>
        /// <param name="in_target">解析対象のINSERT文</param>
        /// <returns>項と値の組</returns>
        public InsertRecord Analyze(string in_target)
        {
            if (string.IsNullOrEmpty(in_target)) return new InsertRecord();

            var re = new Regex(AnalyzeStrings.InsertQueryRegex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var m = re.Match(in_target);
            if (m.Success)
            {
                var tableName = m.Groups[AnalyzeStrings.RegexGroupTable].Value;
                var fields = m.Groups[AnalyzeStrings.RegexGroupFields].Value;
                var values = m.Groups[AnalyzeStrings.RegexGroupValues].Value;

                var fs = Split(fields).Select(i => i.Trim()).ToArray();
                var vs = Split(values).Select(i => i.Trim()).ToArray();
                // Fields and values are zipped by position, so any surplus on either side is
                // dropped, and a repeated field name makes ToDictionary throw.
                return new InsertRecord(tableName, fs, vs);
            }
            else
            {
                return new InsertRecord();
            }
        }

        private string[] Split(string in_string)
        {
            var vs = in_string.Split(new[] { AnalyzeStrings.SQLDelimiter }, System.StringSplitOptions.None);
            // With no delimiter present, the plain split already holds the whole string as its
            // only element, so the rejoin pass is skipped.
            if (in_string.IndexOf(AnalyzeStrings.SQLDelimiter) == -1) return vs;

            var list = new System.Collections.Generic.List<string>();
            bool needAdd = false;
            foreach(var v in vs)
            {
                if (needAdd)
                {
                    // While a marked span is open, the piece is glued back onto the previous entry
                    // with the delimiter that Split removed.
                    list[list.Count - 1] += (AnalyzeStrings.SQLDelimiter + v);
                }
                else
                {
                    list.Add(v);
                }

                var str = v.Trim().Replace(AnalyzeStrings.SQLEscapedComment, string.Empty);
                // A piece flips needAdd when, after escaped markers are removed, it is the bare
                // SQLComment marker, or it opens a span without closing it, or closes one without
                // opening it. For example, with marker M and delimiter D, the pieces a, Mx, yM, b
                // become a, MxDyM, b.
                if (str == AnalyzeStrings.SQLComment ||
                    (str.StartsWith(AnalyzeStrings.SQLComment) && !str.EndsWith(AnalyzeStrings.SQLComment)) ||
                    (!str.StartsWith(AnalyzeStrings.SQLComment) && str.EndsWith(AnalyzeStrings.SQLComment)))
                {
                    needAdd = !needAdd;
                }
            }
            return list.ToArray();
        }
    }
}
