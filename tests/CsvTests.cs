/*
 * The CSV reader is checked on one quoted line, and a table written by toCSV is read back as
 * tab-separated text with a header row.
 */
using System.Data;
using System.IO;
using GARMEMEX;
using Xunit;

namespace Crystal.Tests
{
    // 062: the CSV reader and the tab-separated writer that the imports and exports use.
    public class CsvTests
    {
        [Fact]
        public void QuotedFieldsKeepTheirSeparators()
        {
            // The comma inside quotes stays in "Smith, John", the space before 42 is dropped and
            // the quoted empty field gives ""; a null line gives no fields.
            Assert.Equal(new[] { "Smith, John", "42", "" }, CSV.readCSV("\"Smith, John\", 42,\"\""));
            Assert.Empty(CSV.readCSV(null));
        }

        [Fact]
        public void TableWrittenAsTabsIsReadBack()
        {
            var table = new DataTable();
            table.Columns.Add("name");
            table.Columns.Add("note");
            table.Rows.Add("Doe", "two\r\nlines\tand a tab");
            string file = Path.GetTempFileName();
            try
            {
                CSV.toCSV(table, file);
                DataTable back = CSV.readCSV(file, "\t", "\"", true);
                Assert.Equal(new[] { "name", "note" }, new[] { back.Columns[0].ColumnName, back.Columns[1].ColumnName });
                Assert.Single(back.Rows);
                // After the round trip the CR LF and the tab in the note each become one space, so
                // the row stays on one line and in one column.
                Assert.Equal("two lines and a tab", back.Rows[0]["note"]);
            }
            finally { File.Delete(file); }
        }
    }
}
