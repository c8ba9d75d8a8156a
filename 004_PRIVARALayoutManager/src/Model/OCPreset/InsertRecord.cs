using System.Collections.Generic;
using System.Linq;

namespace PRIVARA.LayoutManager.Model.OCPreset
{
    /// <summary>
    /// INSERT文でセットされる各項目と値の組
    /// </summary>
    public class InsertRecord
    {
        /// <summary>
        /// INSERT文で指定された値が正しいかどうか
        /// </summary>
        public bool IsInvalid => string.IsNullOrEmpty(Table) || Fields == null || Fields.Count == 0;

        /// <summary>
        /// テーブル名
        /// </summary>
        public string Table { get; set; }
        /// <summary>
        /// 項目と値の組
        /// </summary>
        public IDictionary<string, string> Fields { get; set; }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public InsertRecord() : this(string.Empty, new Dictionary<string, string>())
        {
        }

        /// <summary>
        /// テーブル名、項目、値から初期化する
        /// </summary>
        /// <param name="in_table">テーブル名</param>
        /// <param name="in_fields">項目の配列</param>
        /// <param name="in_values">値の配列</param>
        public InsertRecord(string in_table, string[] in_fields, string[] in_values) : this(in_table, in_fields.Zip(in_values, (f, v) => new { Field = f, Value = v }).ToDictionary(k => k.Field, v => v.Value))
        {
        }

        /// <summary>
        /// テーブル名、項目と値の組から初期化する
        /// </summary>
        /// <param name="in_table">テーブル名</param>
        /// <param name="in_fields">項目と値の組</param>
        public InsertRecord(string in_table, IDictionary<string, string> in_fields)
        {
            // IsInvalid becomes true when this name is null or empty, or when the dictionary is
            // null or holds no entries.
            Table = in_table;
            // The dictionary is kept by reference, so later changes made by the caller show
            // through this record.
            Fields = in_fields;
        }
    }
}
