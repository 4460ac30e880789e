/*
 * Builds a small ProblemCodes table in the reference file, then reads one row back through
 * LocalSQLCommander's own query path.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 025: the code look-ups that run on the local SQLite reference files beside the program.
    public class LocalSqlTests
    {
        [Fact]
        public void ProblemCodesAreReadFromTheLocalFile()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GarteLix.sqlite");
            // Swapping New=False for New=True lets this connection create the file if it does not
            // exist yet.
            using (var con = LocalSQLCommander.Connect(LocalSQLCommander.getConnectionString(file).Replace("New=False", "New=True")))
            {
                con.Open();
                var cmd = con.CreateCommand();
                // Dropping the table first leaves exactly two rows on every run, so the single-row
                // check below holds when the test is repeated.
                cmd.CommandText = "drop table if exists ProblemCodes; create table ProblemCodes (code text, description text);" +
                    "insert into ProblemCodes values ('H40.11', 'Primary open-angle glaucoma'), ('H52.4', 'Presbyopia');";
                cmd.ExecuteNonQuery();
            }
            DataTable found = new LocalSQLCommander().SelectProblemCodes(false, null, "select description from ProblemCodes where code = 'H52.4'");
            Assert.Single(found.Rows);
            Assert.Equal("Presbyopia", found.Rows[0][0]);
        }
    }
}
