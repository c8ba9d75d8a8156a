/*
 * Checks InsertQueryAnalyzer, which turns one INSERT statement into a record holding its table and
 * its fields. Each column is paired in order with its value as written, quotes included. Keywords
 * may be lower case and the semicolon may be left out. Text that is not an INSERT, even empty
 * text, gives a record with IsInvalid set.
 */
using System;
using System.Linq;
using PRIVARA.LayoutManager.Model.OCPreset;
using Xunit;

namespace PrireMex.Tests
{
    public class PresetFileTests
    {
        private readonly InsertQueryAnalyzer _analyzer = new InsertQueryAnalyzer();

        [Fact]
        public void AnalyzePairsFieldsWithValues()
        {
            var record = _analyzer.Analyze("INSERT INTO Preset (PresetId, Name, Width) VALUES (3, 'L', 89000);");

            Assert.False(record.IsInvalid);
            Assert.Equal("Preset", record.Table);
            Assert.Equal(new[] { "PresetId", "Name", "Width" }, record.Fields.Keys.ToArray());
            Assert.Equal(new[] { "3", "'L'", "89000" }, record.Fields.Values.ToArray());
        }

        [Fact]
        public void QuotedValueKeepsCommaAndEscapedQuote()
        {
            // Commas inside quotes don't split values, and a doubled quote stays doubled in the
            // value.
            var record = _analyzer.Analyze("insert into Preset (Name, Border, BackPrint) values ('2L, glossy', '1,2,3,4', 'it''s, ok')");

            Assert.Equal("'2L, glossy'", record.Fields["Name"]);
            Assert.Equal("'1,2,3,4'", record.Fields["Border"]);
            Assert.Equal("'it''s, ok'", record.Fields["BackPrint"]);
        }

        [Fact]
        public void TextThatIsNotInsertGivesInvalidRecord()
        {
            Assert.True(_analyzer.Analyze("SELECT * FROM Preset").IsInvalid);
            Assert.True(_analyzer.Analyze(String.Empty).IsInvalid);
        }
    }
}
