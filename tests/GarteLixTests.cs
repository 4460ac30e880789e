/*
 * Runs GarteLix's update step against a private copy of GarteLix.exe and insight.ini in a fresh
 * temporary folder, so the files it writes and the version it records land there. A uniquely named
 * insight_files row is inserted first and deleted in the finally block, even when an assertion
 * fails.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using MySql.Data.MySqlClient;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 059: GarteLix's update step (Bootstrap.update_replaceFiles, as bw_DoWork runs it in silent mode) writes every
    // insight_files row into its own folder and records the new version as CurrentVersion in its insight.ini. GarteLix
    // logs in with credentials kept encrypted in the program, which the repository lacks (the run stops there), so the
    // step is given a connection made by Bootstrap.checkConnection_MySqlData from insight.ini's settings.
    public class GarteLixTests
    {
        [Fact]
        public void UpdateWritesTheStoredFilesAndTheNewVersion()
        {
            string dir = Path.Combine(Path.GetTempPath(), "gartelix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The assembly is loaded from this copy, so its own folder is the temporary one.
            System.IO.File.Copy(Path.Combine(NORMETOAdmin.rootDir, "GarteLix.exe"), Path.Combine(dir, "GarteLix.exe"));
            System.IO.File.Copy(Path.Combine(NORMETOAdmin.rootDir, "insight.ini"), Path.Combine(dir, "insight.ini"));
            string name = "update-" + Guid.NewGuid().ToString("N") + ".txt";
            string host = IniSettings.GetIniValue<string>(IniSettings.Settings.DB_Source);
            string db = IniSettings.GetIniValue<string>(IniSettings.Settings.DB_DataBase);
            string user = IniSettings.GetIniValue<string>(IniSettings.Settings.DB_User);
            string pw = IniSettings.GetIniValue<string>(IniSettings.Settings.DB_Password);
            using (MySqlConnection con = new MySqlConnection("Server=" + host + ";Database=" + db + ";User ID=" + user + ";Password=" + pw))
            {
                con.Open();
                MySqlCommand insert = new MySqlCommand("insert into insight_files (name, data) values (@name, @data)", con);
                insert.Parameters.AddWithValue("@name", name);
                // Plain ASCII bytes, which the step should write out unchanged and which are read
                // back as text below.
                insert.Parameters.AddWithValue("@data", System.Text.Encoding.ASCII.GetBytes("new build"));
                insert.ExecuteNonQuery();
            }
            try
            {
                Type bootstrap = Assembly.LoadFrom(Path.Combine(dir, "GarteLix.exe")).GetType("Startup_GarteLix.Bootstrap");
                // The wrapper carries insight.ini's settings and port 3306.
                object wrap = Activator.CreateInstance(bootstrap.GetNestedType("MySqlConnectionWrapper"), host, db, user, pw, "3306");
                // Invoke copies out and ref results back into this array, so after the call
                // check[0] holds the connection that checkConnection_MySqlData produced, which is
                // then passed to update_replaceFiles.
                object[] check = new object[] { null, null, wrap, true, false };
                Assert.True((bool)bootstrap.GetMethod("checkConnection_MySqlData").Invoke(null, check));
                // ReportProgress on a BackgroundWorker throws unless WorkerReportsProgress is set,
                // so the worker is allowed to report before it is handed to the step.
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                // 7 is the new version; it comes back as the string "7" from CurrentVersion.
                bootstrap.GetMethod("update_replaceFiles", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { bw, check[0], 7 });

                Assert.Equal("new build", System.IO.File.ReadAllText(Path.Combine(dir, name)));
                Assert.Equal("7", bootstrap.GetMethod("getIniValue", new[] { typeof(string) }).Invoke(null, new object[] { "CurrentVersion" }));
            }
            finally
            {
                // A new connection is opened because the first one was disposed after the insert.
                using (MySqlConnection con = new MySqlConnection("Server=" + host + ";Database=" + db + ";User ID=" + user + ";Password=" + pw))
                {
                    con.Open();
                    MySqlCommand delete = new MySqlCommand("delete from insight_files where name = @name", con);
                    delete.Parameters.AddWithValue("@name", name);
                    delete.ExecuteNonQuery();
                }
                Directory.Delete(dir, true);
            }
        }
    }
}
