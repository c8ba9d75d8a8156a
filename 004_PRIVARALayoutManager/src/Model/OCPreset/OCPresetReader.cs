using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using PRIVARA.LayoutManager.Model.Storage;

namespace PRIVARA.LayoutManager.Model.OCPreset
{
    /// <summary>
    /// Reads a preset file: an .sql file with one INSERT statement per line. Records of table
    /// Preset become presets, and the CorrectionStep column of table SystemSetting gives
    /// CorrectionStep. Table names are compared ignoring case.
    /// </summary>
    public class OCPresetReader
    {
        private const string PresetTable = "Preset";
        private const string SystemSettingTable = "SystemSetting";
        private const string CorrectionStepField = "CorrectionStep";

        private readonly string path;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">プリセットファイルのパス</param>
        public OCPresetReader(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// 読み込んだプリセット
        /// </summary>
        public IEnumerable<PresetInfo> Presets { get; private set; }

        /// <summary>
        /// Read from the SystemSetting record; 2, the default of SystemSettingInfo, when the file
        /// has none.
        /// </summary>
        public int CorrectionStep { get; private set; }

        /// <summary>
        /// プリセットファイルを読み込む
        /// </summary>
        /// <returns>false when the file holds no preset. A value that does not convert throws.</returns>
        public bool Load()
        {
            var analyzer = new InsertQueryAnalyzer();
            var presets = new List<PresetInfo>();
            var correctionStep = 2;

            foreach (var line in File.ReadLines(this.path))
            {
                // Lines that are not INSERT statements give invalid records and are skipped.
                var record = analyzer.Analyze(line);
                if (record.IsInvalid)
                {
                    continue;
                }

                if (string.Equals(record.Table, PresetTable, StringComparison.OrdinalIgnoreCase))
                {
                    presets.Add(ToPreset(record));
                }
                else if (string.Equals(record.Table, SystemSettingTable, StringComparison.OrdinalIgnoreCase) && record.Fields.ContainsKey(CorrectionStepField))
                {
                    correctionStep = int.Parse(Unquote(record.Fields[CorrectionStepField]), CultureInfo.InvariantCulture);
                }
            }

            this.Presets = presets;
            this.CorrectionStep = correctionStep;
            return presets.Count > 0;
        }

        /// <summary>
        /// Each column sets the PresetInfo property of the same name. Columns without such a
        /// property, and NULL values, leave the preset as it is.
        /// </summary>
        private static PresetInfo ToPreset(InsertRecord record)
        {
            var preset = new PresetInfo();
            foreach (var field in record.Fields)
            {
                var property = typeof(PresetInfo).GetProperty(field.Key);
                if (property == null || string.Equals(field.Value, "NULL", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                property.SetValue(preset, ToValue(Unquote(field.Value), property.PropertyType));
            }
            return preset;
        }

        /// <summary>
        /// Numbers are read in the invariant culture. A bool is 1 or 0 (or true or false), and a
        /// Thickness four numbers: left, top, right and bottom, as in '1,2,3,4'.
        /// </summary>
        private static object ToValue(string value, Type type)
        {
            if (type == typeof(Thickness))
            {
                return new ThicknessConverter().ConvertFromInvariantString(value);
            }
            if (type == typeof(bool))
            {
                bool result;
                return bool.TryParse(value, out result) ? result : int.Parse(value, CultureInfo.InvariantCulture) != 0;
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Removes the quotes around a value and makes each doubled quote inside a single one.
        /// </summary>
        private static string Unquote(string value)
        {
            if (value.Length >= 2 && value.StartsWith(AnalyzeStrings.SQLComment) && value.EndsWith(AnalyzeStrings.SQLComment))
            {
                return value.Substring(1, value.Length - 2).Replace(AnalyzeStrings.SQLEscapedComment, AnalyzeStrings.SQLComment);
            }
            return value;
        }
    }
}
