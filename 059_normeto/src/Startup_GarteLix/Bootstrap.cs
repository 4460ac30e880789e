/*
 * Runs as a startup launcher that checks a MySQL server for a newer build of the main executable,
 * installs it into its own folder and then starts that executable. The static constructor finds
 * the ini files before Main runs. Main then either shows the Bootstrap form, which runs bw_DoWork
 * on a BackgroundWorker, or in silent mode calls bw_DoWork directly on its own thread. bw_DoWork
 * connects, compares the database version with CurrentVersion in the ini file and, when they
 * differ, calls update to check for locks and write every file stored in insight_files. The worker
 * and the UI talk only through static fields, progress codes and the ini file, so
 * bw_RunWorkerCompleted reads server_found and updateSuccess to decide whether to launch the
 * executable or ask for a server name.
 */
using VelteRix;
using normeto.opti.utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;

using MySqlData = MySql.Data.MySqlClient;
using MySqlData687 = MySql.Data687.MySqlClient;

namespace Startup_GarteLix
{
    /// <summary>
    /// The form is used only as a progress and server-prompt window. Nearly all state is static, so
    /// the background worker, the silent path in Main and the UI event handlers share the same
    /// fields.
    /// </summary>
    public class Bootstrap : Form
    {
        private TextBox textBox1;
        private Label label1;
        private Button button1;
        private Label label2;
        private PictureBox pictureBox1;
        /// <summary>
        /// Path of the main ini file that holds DataSource, CurrentVersion and the DB overrides.
        /// The static constructor sets it, so getIniValue and setIniValue can use it before any
        /// instance exists.
        /// </summary>
        private static string inifile;
        /// <summary>
        /// Stays null unless dbinfo.ini exists next to the executable. bw_DoWork uses its null
        /// check to choose where the database login overrides come from.
        /// </summary>
        private static string dbinfofile;
        /// <summary>
        /// Full path of the executable that bw_RunWorkerCompleted launches. When it is missing
        /// after the version check, bw_DoWork runs a full update to restore it.
        /// </summary>
        private static string filename;
        /// <summary>
        /// Server host taken from DataSource in the ini file. bw_DoWork reads it again from the
        /// file, so any value typed in the form reaches it through the ini file.
        /// </summary>
        private static string datasource;
        /// <summary>
        /// Controls DebugOut. It can be turned on by a command-line argument or by debug=1 in the
        /// ini file.
        /// </summary>
        private static bool debug;
        /// <summary>
        /// When true, Output writes to the console instead of showing dialogs, and Main skips the
        /// form entirely.
        /// </summary>
        private static bool silent;
        /// <summary>
        /// Starts true and is cleared when the user picks a "Run ... without Updating" choice.
        /// bw_RunWorkerCompleted adds /updateSuccess to the launch arguments only while it is still
        /// true.
        /// </summary>
        private static bool updateSuccess;
        /// <summary>
        /// Set only after the version query succeeds. It gates launching the executable, so any
        /// earlier return in bw_DoWork leads back to the server prompt.
        /// </summary>
        private static bool server_found;
        /// <summary>
        /// Maps setting names to encrypted values. getHostName reads from it and IPv6String
        /// decrypts the result on each property access.
        /// </summary>
        private static Dictionary<string, string> dic;
        /// <summary>
        /// Name of the file saveFile is writing. The progress handler for code 60 copies it into
        /// label1 on the UI thread.
        /// </summary>
        private static string displayFilename;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Records GarteLix_EXE_Version=2 in the ini file on every start, then either asks for a
        /// server name or starts the background check. When the ini file is absent or DataSource is
        /// missing, no worker runs until the Connect button is pressed.
        /// </summary>
        public Bootstrap()
        {
            setIniValue("GarteLix_EXE_Version", "2");
            // A debug flag already set from the command line in Main is kept. Otherwise debug is
            // on only when the ini value is exactly "1".
            if (!debug) debug = "1".Equals(getIniValue("debug"));
       
            InitializeComponent();
            Hide();

            // Each time the server-name box loses focus, tb_LF writes its text to DataSource. That
            // is how an edited name reaches bw_DoWork.
            textBox1.LostFocus += new System.EventHandler(this.tb_LF);

            if (!File.Exists(inifile))
            {
                Show1();
            }
            else if (datasource == null)
            {
                Show1();
            }
            else
            {
                // The field shows the current server while the worker runs. It stays disabled
                // until Show1 enables it.
                textBox1.Text = datasource;
                
                // The worker raises ProgressChanged and RunWorkerCompleted on the UI thread. That
                // lets those handlers touch controls, which bw_DoWork itself does not do.
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.DoWork += new DoWorkEventHandler(bw_DoWork);
                bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.RunWorkerAsync();
                Show();
            }
        }

        /// <summary>
        /// Runs on the UI thread once bw_DoWork returns, whatever path it took. It launches the
        /// executable only when the server answered the version query and the file exists;
        /// otherwise it reopens the server prompt.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (server_found && File.Exists(filename))
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.FileName = filename;
                    startInfo.UseShellExecute = true;
                    startInfo.ErrorDialog = true;

                    // Both /pass and /fromUpdate are always sent. For example, when the user
                    // skipped the update, the arguments are just "/pass /fromUpdate".
                    StringBuilder arguments = new StringBuilder("/pass /fromUpdate");
                    if (updateSuccess)
                        arguments.Append(" /updateSuccess");
                    startInfo.Arguments = arguments.ToString();

                    Process.Start(startInfo);

                    // Closing the form ends Application.Run in Main, so the launcher exits after
                    // starting the executable.
                    Close();
                }
                else
                    Show1();
            }
            catch (Exception ex)
            {
                // A failure from Process.Start is shown here. In that case the form stays open.
                Output(this, "Unable to start GarteLix. " + ex);
            }
        }

        /// <summary>
        /// Turns the numeric progress codes sent by bw_DoWork and saveFile into text: 10 marks the
        /// start of an update, 20 means running instances were handled, 30 means the executable is
        /// missing and 60 means a file is being saved.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case 20:
                    label2.Text = "A new version of the code is available.";
                    break;
                case 30:
                    label2.Text = "No valid version of the code is available";
                    break;
                case 60:
                    // label1 shows whatever displayFilename holds at the moment the UI thread
                    // handles this event.
                    label1.Text = displayFilename;
                    break;
                case 10:
                // Code 10 and any code not listed above both replace the window title.
                default:
                    Text = "Please Wait While Crystal Practice Management Installs an Update.";
                    break;
            }
        }

        /// <summary>
        /// Runs before the body of Main, so inifile, dbinfofile, filename and datasource are
        /// already set when the command-line arguments are parsed. debug is still false here, so
        /// DebugOut prints nothing at this point.
        /// </summary>
        static Bootstrap()
        {
            debug = false;
            silent = false;
            // updateSuccess starts true, so a run where the versions already match still launches
            // with /updateSuccess.
            updateSuccess = true;
            dic = new Dictionary<string, string>();
            dic.Add("Database", "<ENCRYPTED_DATABASE>");
            dic.Add("InitVector", "<ENCRYPTED_INIT_VECTOR>");
            dic.Add("PassPhrase", "<ENCRYPTED_PASS_PHRASE>");
            dic.Add("UserID", "<ENCRYPTED_USER_ID>");
            dic.Add("Password", "<ENCRYPTED_PASSWORD>");
            dic.Add("RALNEDORUserID", "<ENCRYPTED_RALNEDOR_USER_ID>");
            dic.Add("RALNEDORPassword", "<ENCRYPTED_RALNEDOR_PASSWORD>");

            // Every file path below is built from the folder of this assembly, not from the
            // working directory.
            String currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (filename == null)
                filename = currentDir + "\\Crystal.exe";
            // dbinfofile is set only when the file exists. Its null value is the switch bw_DoWork
            // tests.
            if (File.Exists(currentDir + "\\dbinfo.ini"))
                dbinfofile = currentDir + "\\dbinfo.ini";
            inifile = currentDir + "\\insight.ini";
            // Lookup order for the ini file: first the executable's folder, then the Windows
            // system directory. When neither has one, an empty file is created in the executable's
            // folder, and a failure to create it is ignored. inifile keeps the executable-folder
            // path unless the system copy exists.
            if (!File.Exists(currentDir + "\\insight.ini"))
            {
                String systemdir = Environment.SystemDirectory;
                DebugOut("System Dir = " + systemdir);
                if (File.Exists(systemdir + "\\insight.ini"))
                    inifile = systemdir + "\\insight.ini";
                else
                {
                    try
                    {
                        File.Create(inifile).Close();
                    }
                    catch (Exception) { }
                }
            }

            DebugOut("Current Dir = " + currentDir);
            // DataSource is null when the key is missing or the file cannot be read. The
            // constructor then goes straight to the server prompt.
            datasource = getIniValue("DataSource");
            DebugOut("Using ini file located at " + inifile);
        }

        /// <summary>
        /// This property and the six after it each decrypt their dic entry again on every read.
        /// Nothing is cached.
        /// </summary>
        public static String PassPhrase
        {
            get { return getCrystalIPv6("PassPhrase"); }
        }

        public static String InitVector
        {
            get { return getCrystalIPv6("InitVector"); }
        }

        public static String Database
        {
            get { return getCrystalIPv6("Database"); }
        }

        public static String UserID
        {
            get { return getCrystalIPv6("UserID"); }
        }

        public static String Password
        {
            get { return getCrystalIPv6("Password"); }
        }

        public static String RALNEDORUserID
        {
            get { return getCrystalIPv6("RALNEDORUserID"); }
        }

        public static String RALNEDORPassword
        {
            get { return getCrystalIPv6("RALNEDORPassword"); }
        }

        /// <summary>
        /// Reads the encrypted value under the given dic key and decrypts it. An unknown key makes
        /// the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public static String getCrystalIPv6(string hostName)
        {
            return IPv6String(getHostName(hostName));
        }

        private static String getHostName(string name)
        {
            return dic[name];
        }

        /// <summary>
        /// Converts a base64 encrypted string to a decrypted ansi string.
        /// </summary>
        /// <param name="encrypted">64 based value that is converted to ansi then decrypted</param>
        /// <returns>Empty or the Clear text value.</returns>
        public static string IPv6String(string encrypted)
        {
            string mac = "127.0.0.1";

            // Null or empty input returns an empty string without decrypting.
            if (string.IsNullOrEmpty(encrypted))
            {
                return string.Empty;
            }
            else
            {
                // RijndaelEnhanced is built from the local mac string and its doubled form, so
                // every value in dic is decrypted with the same fixed inputs.
                normeto.libs.RijndaelEnhanced orig = new normeto.libs.RijndaelEnhanced(mac, mac + mac);
                return orig.Decrypt(encrypted);
            }
        }

        /// <summary>
        /// Does the whole check-and-update job. It connects to the database, reads the version and,
        /// when needed, stops running instances and services, calls update and restarts the
        /// services. Every early return leaves server_found false or leaves updateSuccess set by
        /// the user's choice, and bw_RunWorkerCompleted acts on those two fields.
        /// </summary>
        private static void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            NORMETOErrorTracker errorTracker = null;

            // Processes with these names are ended through RennoZa before the database is
            // contacted. The names are matched exactly here and ignoring case in the next group.
            RennoZa.killProcess("GarteLix", ref errorTracker);
            RennoZa.killProcess("GarteLixtemp", ref errorTracker);
            RennoZa.killProcess("GarteLix_Update", ref errorTracker);
            
            RennoZa.killProcess_ignoreCase("SolutionReach", ref errorTracker);
            RennoZa.killProcess_ignoreCase("SolutionReachSync", ref errorTracker);
            RennoZa.killProcess_ignoreCase("SyncLauncher", ref errorTracker);
            RennoZa.killProcess_ignoreCase("TrClientService", ref errorTracker);

            // Starts empty so that the restart step at the end does nothing unless StopServices
            // actually ran and stopped something.
            String[] serviceList = new string[] { };
            try
            {
                // DataSource is read again from the ini file so that a name typed into the form,
                // and saved by tb_LF, is used on retries.
                datasource = getIniValue("DataSource");

                // When Main calls this method directly in silent mode, sender is null and the cast
                // gives null. A standalone worker with WorkerReportsProgress set is then created
                // so the later ReportProgress calls have a target.
                BackgroundWorker bw = (BackgroundWorker)sender;
                if (bw == null)
                {
                    bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                }              

                /*****DATABASE *****/
                string username = UserID;
                string password = Password;
                string database = Database;
                // The defaults are the decrypted UserID, Password and Database, plus port 3306.
                // When dbinfo.ini exists, its User, Password, DataBase and Port keys override
                // them; otherwise DBUser, DBPassword, DBDataBase and DBPort from the main ini file
                // do. Empty values never override.
                string port = "3306";

                // get the database login from the example dbinfo file
                if (dbinfofile != null)
                {
                    DebugOut("Using " + dbinfofile);
                    // read the database user information
                    String u2 = getIniValue("User", dbinfofile);
                    if (u2 != null && !u2.Equals(""))
                        username = u2;
                    u2 = getIniValue("Password", dbinfofile);
                    if (u2 != null && !u2.Equals(""))
                        password = u2;
                    u2 = getIniValue("DataBase", dbinfofile);
                    if (u2 != null && !u2.Equals(""))
                        database = u2;
                    u2 = getIniValue("Port", dbinfofile);
                    if (u2 != null && !u2.Equals(""))
                        port = u2;

                    // the connection data will have been updated
                }
                else
                {
                    // This branch runs only when dbinfo.ini was not found, so the main ini
                    // supplies the login.
                    String u2 = getIniValue("DBUser", inifile);
                    if (u2 != null && !u2.Equals(""))
                        username = u2;
                    u2 = getIniValue("DBPassword", inifile);
                    if (u2 != null && !u2.Equals(""))
                        password = u2;
                    u2 = getIniValue("DBDataBase", inifile);
                    if (u2 != null && !u2.Equals(""))
                        database = u2;
                    u2 = getIniValue("DBPort", inifile);
                    if (u2 != null && !u2.Equals(""))
                        port = u2;
                }

                // DBDataBase and DBPort in the main ini file win over everything above, dbinfo.ini
                // included. For example, Port=3307 in dbinfo.ini with DBPort=3310 in the main ini
                // gives port 3310.
                if (!string.IsNullOrEmpty(getIniValue("DBDataBase")))
                    database = getIniValue("DBDataBase");

                if (!string.IsNullOrEmpty(getIniValue("DBPort")))
                    port = getIniValue("DBPort");

                DebugOut("Data Source = " + datasource + " Database=" + database + " Port=" + port);

                String connectionString = null;
                // dllType stays null unless MySqlConnectorVersion is exactly "687". Null means
                // every connector variant is tried.
                ConnectorType? dllType = null;

                String mysqlConnectorVersion = getIniValue("MySqlConnectorVersion");
                if (string.Equals(mysqlConnectorVersion, "687"))
                    dllType = ConnectorType.MySql687;

                // One wrapper is reused for all attempts. Only its userid and password change
                // between the three rounds.
                MySqlConnectionWrapper userConWrap = new MySqlConnectionWrapper(datasource, database, username, password, port);
                Object dbConnection = null;
                bool success = false;

                if (!success)
                {
                    // Each round tries up to three variants in order: MySql.Data, MySql.Data687
                    // without SSL, then MySql.Data687 with SSL, and stops at the first success.
                    // With dllType set to MySql687, only the last two are tried.
                    if (!dllType.HasValue || dllType.Value.Equals(ConnectorType.MySql))
                        success = checkConnection_MySqlData(ref dbConnection, ref connectionString, userConWrap, true, false);

                    if (!success && (!dllType.HasValue || dllType.Value.Equals(ConnectorType.MySql687)))
                        success = checkConnection_MySqlData687(ref dbConnection, ref connectionString, userConWrap, true, false);

                    if (!success && (!dllType.HasValue || dllType.Value.Equals(ConnectorType.MySql687)))
                        success = checkConnection_MySqlData687(ref dbConnection, ref connectionString, userConWrap, true, true);
                }

                // The second round swaps in the RALNEDOR credentials. It runs only after every
                // variant in the first round failed.
                if (!success)
                {
                    userConWrap.userid = RALNEDORUserID;
                    userConWrap.password = RALNEDORPassword;

                    if (!dllType.HasValue || dllType.Value.Equals(ConnectorType.MySql))
                        success = checkConnection_MySqlData(ref dbConnection, ref connectionString, userConWrap, true, false);

                    if (!success && (!dllType.HasValue || dllType.Value.Equals(ConnectorType.MySql687)))
                        success = checkConnection_MySqlData687(ref dbConnection, ref connectionString, userConWrap, true, false);

                    if (!success && (!dllType.HasValue || dllType.Value.Equals(ConnectorType.MySql687)))
                        success = checkConnection_MySqlData687(ref dbConnection, ref connectionString, userConWrap, true, true);
                }

                // The third round goes back to the decrypted UserID and Password, ignoring any ini
                // overrides that were used in the first round.
                if (!success)
                {
                    userConWrap.userid = UserID;
                    userConWrap.password = Password;

                    if (!dllType.HasValue || dllType.Value.Equals(ConnectorType.MySql))
                        success = checkConnection_MySqlData(ref dbConnection, ref connectionString, userConWrap, true, false);

                    if (!success && (!dllType.HasValue || dllType.Value.Equals(ConnectorType.MySql687)))
                        success = checkConnection_MySqlData687(ref dbConnection, ref connectionString, userConWrap, true, false);

                    if (!success && (!dllType.HasValue || dllType.Value.Equals(ConnectorType.MySql687)))
                        success = checkConnection_MySqlData687(ref dbConnection, ref connectionString, userConWrap, true, true);
                }               

                // When all rounds fail, server_found stays false. The completion handler then
                // shows the server prompt after this box is closed.
                if (!success)
                {
                    CustomMessageBox.ShowBox("Unable to connect to database", "Please check your network connection, and verify the server is running. (" + datasource + ") " + Database + ":" + port);
                    return;
                }

                /*** VERSION of app ***/
                String qVersion = "select version from insightpm";
                DebugOut("Creates Query");

                // Only the first row of insightpm is read. Its version column is compared against
                // CurrentVersion in the ini file.
                int version = 0;

                // checkConnection leaves the connection object closed, and runQuery opens it. The
                // connection's runtime type decides which connector's reader to use.
                if (dbConnection is MySqlData.MySqlConnection)
                {
                    MySqlData.MySqlDataReader drVersion = runQuery_MySqlData(qVersion, (MySqlData.MySqlConnection)dbConnection);
                    if ((drVersion == null) || (!drVersion.Read()))
                    {
                        DebugOut("Unable to Find Version From DataBase");
                        // A failed query or an empty table counts as "server not found", so the
                        // user is sent back to the server prompt.
                        server_found = false;
                        return;
                    }
                    version = drVersion.GetInt32(0);
                }
                else if (dbConnection is MySqlData687.MySqlConnection)
                {
                    MySqlData687.MySqlDataReader drVersion = runQuery_MySqlData687(qVersion, (MySqlData687.MySqlConnection)dbConnection);
                    if ((drVersion == null) || (!drVersion.Read()))
                    {
                        DebugOut("Unable to Find Version From DataBase");
                        server_found = false;
                        return;
                    }
                    version = drVersion.GetInt32(0);
                }

                // From here on the executable will be launched, even if the update is skipped or
                // fails.
                server_found = true;

                //Update;
                int currentVersion = getIntIniValue("CurrentVersion");
                // A missing or unreadable CurrentVersion counts as 0. For example, database
                // version 57 against an ini with no CurrentVersion triggers an update, and so does
                // any version lower than the stored one, because the test is inequality.
                DebugOut("Old Version is " + currentVersion + " New Version is " + version);
                if (version != currentVersion)
                {
                    DebugOut("Preparing to Download new version");
                    bw.ReportProgress(10);
                    try
                    {
                        DebugOut("Searching for current instances");
                        // Looks up running processes by the name the main executable runs under
                        // before files are replaced. The warning dialog appears only when the
                        // count reported is above zero.
                        Process[] processes = Process.GetProcessesByName("Crystal");
                        if (NORMETOArray.getLength(processes, false) > 0)
                        {
                            StringBuilder runningInstancesMessage = new StringBuilder();
                            runningInstancesMessage.Append("There are other instances of Crystal running from the same install directory.")
                                .Append(Environment.NewLine).Append(Environment.NewLine);
                            runningInstancesMessage.Append("If you're using an RDP (Remote Desktop Protocol) system to run Crystal, where multiple users run Crystal from the same install folder, ");
                            runningInstancesMessage.Append("then it's advised that you wait until the end of the day, and all other users are done with their work in Crystal.")
                               .Append(Environment.NewLine).Append(Environment.NewLine);
                            runningInstancesMessage.Append("In that case, you should click the \"Run Crystal without Updating\" option.")
                                .Append(Environment.NewLine).Append(Environment.NewLine);
                            runningInstancesMessage.Append("Otherwise, if the Crystal install folder you're running Crystal from is only being used by this machine, which is the most likely scenario, ");
                            runningInstancesMessage.Append("then you can click the \"End Other Crystal Instances and Run Update\" option.")
                                .Append(Environment.NewLine).Append(Environment.NewLine);

                            int selection = CustomMessageBox.ShowBox("Warning", runningInstancesMessage.ToString(), new String[] { "End Other Crystal Instances and Run Update", "Run Crystal without Updating" }, 2);

                            // Selection 2 is the skip choice. The update is abandoned, but the
                            // executable is still launched, without /updateSuccess. Any other
                            // selection goes on to end the instances.
                            if (selection == 2)
                            {
                                updateSuccess = false;
                                return;
                            }

                            // The process list is fetched again after the dialog so that instances
                            // started or exited meanwhile are handled. A failure to kill one is
                            // reported and the loop continues.
                            processes = Process.GetProcessesByName("Crystal");
                            for (int i = 0; i < processes.Length; i++)
                            {
                                try
                                {
                                    processes[i].Kill();
                                }
                                catch (Exception ex)
                                {
                                    Output(ex.Message + (ex.InnerException != null ? " " + ex.InnerException.Message : String.Empty));
                                }
                            }
                        }
                        DebugOut("Finished Closing down current instances");
                        // Code 20 changes label2 to say a new version is available.
                        bw.ReportProgress(20);
                    }
                    catch (Exception ei)
                    {
                        Output("Possible Error.  Please shutdown all other instances of Crystal.exe, then press OK. " + ei.ToString());
                    }
                    try
                    {
                        // The names returned are kept so the same services can be restarted at the
                        // end. Each exception type below shows its own message and returns before
                        // any file is touched.
                        serviceList = StopServices();
                    }
                    catch (System.Security.SecurityException)
                    {
                        Output("The current Windows User does not have enough permissions to start and stop Services.  Try running again as Administrator.");
                        return;
                    }
                    catch (System.UnauthorizedAccessException)
                    {
                        Output("The current Windows User does not have permissions to see Services.  Try running again as Administrator.");
                        return;
                    }
                    catch (System.InvalidOperationException io)
                    {
                        // When the failure wraps a Win32 error, its native code picks the message.
                        // Other codes show the exception text and any inner text.
                        if (io.InnerException != null && io.InnerException is Win32Exception)
                        {
                            var win32 = (Win32Exception)io.InnerException;
                            switch (win32.NativeErrorCode)
                            {
                                case 1058:
                                    Output("Can not install service right now because it is in the process of being removed.  Please reboot your computer to complete the removal process.");
                                    break;
                                case 1053:
                                    // ERROR_SERVICE_REQUEST_TIMEOUT
                                    Output("An error was encountered while starting the service, check Windows Event Log.");
                                    break;
                                default:
                                    // other error, give basic message
                                    Output(io.Message + (io.InnerException != null ? " " + io.InnerException.Message : String.Empty));
                                    break;
                            }
                        }
                        else Output(io.Message + (io.InnerException != null ? " " + io.InnerException.Message : String.Empty));

                        return;
                    }
                    catch (Exception es)
                    {
                        Output(es.Message + (es.InnerException != null ? " " + es.InnerException.Message : String.Empty));
                        return;
                    }

                    // Files are written only after the running instances and the matching services
                    // have been stopped.
                    update(bw, dbConnection, version);
                }
                
                DebugOut("Checking for crystal.exe");
                // Even when the versions match, a missing executable forces an update. Code 30
                // tells the user no valid version is present.
                if (!File.Exists(filename))
                {
                    DebugOut("No Crystal.exe is found");
                    bw.ReportProgress(30);

                    update(bw, dbConnection, version);
                }
        }
            catch (Exception ex)
            {
                Output("Unable to start GarteLix. " + ex);
            }
            // Runs after the try block ends, including when the outer catch handled an exception.
            // The early returns before StopServices leave the list empty, so nothing is restarted
            // then.
            if (serviceList.Length > 0)
                StartServices(serviceList);
            DebugOut("Finished");
        }

        /// <summary>
        /// Alternates the lock check and the file replacement. Either step returning 2 ends the
        /// update: 2 means skip from the lock check, and done or skip from the replacement. A
        /// return of 1 from update_replaceFiles, which is the retry choice, runs the lock check
        /// again. The loop also stops once RensaFen.ApplicationEnding is true.
        /// </summary>
        private static void update(BackgroundWorker bw, object connection, int version)
        {
            do
            {
                if (update_fileLockCheck(bw, connection, version) == 2)
                    return;

                if (update_replaceFiles(bw, connection, version) == 2)
                    return;
            }
            while (!RensaFen.ApplicationEnding);
        }

        /// <summary>
        /// Returns 2 only when the user chooses to run without updating. It returns 1 when no
        /// target file is locked, when the file list is empty, or when the loop ends. After the
        /// user chooses to end locking processes, it lists the files again and repeats the whole
        /// check.
        /// </summary>
        private static int update_fileLockCheck(BackgroundWorker bw, object connection, int version)
        {
            DebugOut("Checking for file locks");
            do
            {
                // The file list is the sorted set of full paths for every name in insight_files,
                // combined with this executable's folder. It is null when the query returns no
                // rows.
                List<String> failedToReplaceFilePaths = null;
                if (connection is MySqlData.MySqlConnection)
                    failedToReplaceFilePaths = getUpdateFilePathList_MySqlData(bw, (MySqlData.MySqlConnection)connection);
                else if(connection is MySqlData687.MySqlConnection)
                    failedToReplaceFilePaths = getUpdateFilePathList_MySqlData687(bw, (MySqlData687.MySqlConnection)connection);

                if (ValneVo.NotNullOrEmpty(failedToReplaceFilePaths))
                {
                    // The loop walks backwards so that RemoveAt does not shift entries that have
                    // not been visited yet.
                    for (int i = failedToReplaceFilePaths.Count - 1; i >= 0; i--)
                    {
                        String failedToReplacefilePathName = failedToReplaceFilePaths[i];
                        String fileName = null;
                        try
                        {
                            fileName = Path.GetFileName(failedToReplacefilePathName);
                        }
                        catch(Exception ex)
                        {
                            // do not let this cause an exception to prevent the update from checking file locks
                            continue; 
                        }

                        // MySql.Data.dll, MySql.Data687.dll and log4net.dll are loaded into this
                        // process through AssemblyResolver, so they are left out of the lock
                        // check. update_replaceFiles ignores their failures as well.
                        if (fileName.Equals("MySql.Data.dll") || fileName.Equals("MySql.Data687.dll") || fileName.Equals("log4net.dll"))
                        {
                            ValneVo.RemoveAt(failedToReplaceFilePaths, i);
                        }
                    }

                    // Stays null when no remaining file is locked. Each locked path is inserted in
                    // sorted order for the dialog.
                    List<String> lockedByOtherProcesses = null;
                    if (ValneVo.NotNullOrEmpty(failedToReplaceFilePaths))
                    {
                        foreach (String filePath in failedToReplaceFilePaths)
                        {
                            if (RennoZa.isFileLocked(filePath))
                                ValneVo.InsertIntoSortedList(ref lockedByOtherProcesses, filePath, NORMETOString.CompareNormal());
                        }
                    }

                    // With nothing locked the loop exits, and the method returns 1 so replacement
                    // can begin.
                    if (!ValneVo.NotNullOrEmpty(lockedByOtherProcesses))
                    {
                        // there are no locked files, so continue to updating
                        break;
                    }

                    // find the applications that match the exes, then let the user confirm to stop locking processes and carry out the update
                    List<RennoZa.File> root_Exe_files = null;
                    NORMETOErrorTracker errorTracker = null;
                    // Lists the .exe files in this executable's folder. Running processes with
                    // those names are offered to the user as the processes likely holding the
                    // locks.
                    RennoZa.File.getListForPath(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "*.exe", true, true, false,
                                                ref root_Exe_files, ref errorTracker, null);
                    List<ProcessContainer> processes_sorted_by_id = null;
                    if (ValneVo.NotNullOrEmpty(root_Exe_files))
                    {
                        foreach (RennoZa.File exeFile in root_Exe_files)
                        {
                            // This launcher's own names are skipped so the kill step cannot target
                            // it. exeFile.name is compared without the extension, matching what
                            // GetProcessesByName expects.
                            if (exeFile.name.Equals("GarteLix") || exeFile.name.Equals("GarteLix.vshost")
                            || exeFile.name.Equals("GarteLixtemp"))
                                continue;

                            // Processes are collected in a list sorted by
                            // ProcessContainer.CompareLockingProcessId. When several exe files map
                            // to running processes, all of them are listed and later killed.
                            Process[] matchingExeProcesses = Process.GetProcessesByName(exeFile.name);
                            if (!NORMETOArray.NotNullOrEmpty(matchingExeProcesses))
                                continue;

                            foreach (Process matchingExeProcess in matchingExeProcesses)
                                ValneVo.InsertIntoSortedList(ref processes_sorted_by_id, new ProcessContainer(matchingExeProcess), ProcessContainer.CompareLockingProcessId());
                        }
                    }

                    // Builds a dialog that lists the locked files and the candidate processes.
                    // When no candidates were found, it tells the user to end the locking programs
                    // by hand.
                    if (ValneVo.NotNullOrEmpty(lockedByOtherProcesses))
                    {
                        StringBuilder fileLocks_message = new StringBuilder();
                        fileLocks_message.Append("The following files are locked by other processes that are still using them.")
                            .Append(Environment.NewLine).Append(Environment.NewLine);
                        fileLocks_message.Append("If you're using an RDP (Remote Desktop Protocol) system to run Crystal, where multiple users run Crystal from the same install folder, ");
                        fileLocks_message.Append("then it's advised that you wait until the end of the day, and all other users are done with their work in Crystal.")
                            .Append(Environment.NewLine).Append(Environment.NewLine);
                        fileLocks_message.Append("In that case, you should click the \"Run Crystal without Updating\" option")
                            .Append(Environment.NewLine).Append(Environment.NewLine);
                        fileLocks_message.Append("Otherwise, if the Crystal install folder you're running Crystal from is only being used by this machine, which is the most likely scenario, ");
                        fileLocks_message.Append("then you can click the \"End Locking Processes and Run Update\" option.")
                            .Append(Environment.NewLine).Append(Environment.NewLine);
                        fileLocks_message.Append("Locked Files:").Append(Environment.NewLine);
                        foreach (String filePath in lockedByOtherProcesses)
                            fileLocks_message.Append("\t").Append(filePath).Append(Environment.NewLine);
                        fileLocks_message.Append("Potentially Locking Processes:").Append(Environment.NewLine);
                        if (!ValneVo.NotNullOrEmpty(processes_sorted_by_id))
                        {
                            fileLocks_message.Append("\t").Append("No programs from the GarteLix install folder are running besides this one.").Append(Environment.NewLine);
                            fileLocks_message.Append("\t").Append("You will have to manually end the process(es) in the Task Bar and/or Task Manager that are locking the files.").Append(Environment.NewLine);
                        }
                        else
                        {
                            foreach (ProcessContainer processContainer in processes_sorted_by_id)
                                fileLocks_message.Append("\t").Append(processContainer.process.ProcessName).Append(Environment.NewLine);
                        }
                        fileLocks_message.Append(Environment.NewLine);
                        fileLocks_message.Append("A program not related to Crystal could be locking a file in the GarteLix install folder as well.").Append(Environment.NewLine);
                        fileLocks_message.Append("For example, you could have a documentation file open in a PDF viewer, when that file is one of the files in the GarteLix install folder being replaced in the update.").Append(Environment.NewLine);
                        fileLocks_message.Append("You will have to manually end the process(es) in the Task Bar and/or Task Manager that are locking the files.").Append(Environment.NewLine);

                        int selection = CustomMessageBox.ShowBox("Warning", fileLocks_message.ToString(), new String[] { "End Locking Processes and Run Update", "Run Crystal without Updating" }, 2);

                        // Selection 2 abandons the update and clears updateSuccess. Selection 1
                        // kills the listed processes only if there are any; with none, the loop
                        // just checks the locks again.
                        if (selection == 2)
                        {
                            updateSuccess = false;
                            return 2;
                        }
                        else if (selection == 1 && ValneVo.NotNullOrEmpty(processes_sorted_by_id))
                        {
                            // Each process is killed by id and then waited on until it exits, so
                            // the next pass of the loop sees the files released.
                            foreach (ProcessContainer processContainer in processes_sorted_by_id)
                            {
                                RennoZa.killProcess(processContainer.process.Id, ref errorTracker);
                                RennoZa.waitForProcessToExit(processContainer.process.Id, ref errorTracker);
                            }
                        }
                    }
                }

                // Reached after the kill or any other selection. When the filtered list is empty,
                // the method returns 1; otherwise the loop lists the files and checks the locks
                // again.
                if (!ValneVo.NotNullOrEmpty(failedToReplaceFilePaths))
                    return 1;
            }
            while (!RensaFen.ApplicationEnding);
            return 1;
        }

        /// <summary>
        /// Writes every insight_files entry to disk through the connector matching the connection.
        /// Returns 1 when the user asks to try again, so update reruns the lock check, and 2
        /// otherwise. CurrentVersion is stored only when replacement counts as successful.
        /// </summary>
        private static int update_replaceFiles(BackgroundWorker bw, object connection, int version)
        {
            DebugOut("Performing update");
            // grab each file from database
            bool attemptedUpdate_filesSuccessfullyReplaced = false;
            List<String> failedFileNamesList = null;
            if (connection is MySqlData.MySqlConnection)
                attemptedUpdate_filesSuccessfullyReplaced = grabUpdate_MySqlData(bw, (MySqlData.MySqlConnection)connection, out failedFileNamesList);
            else if (connection is MySqlData687.MySqlConnection)
                attemptedUpdate_filesSuccessfullyReplaced = grabUpdate_MySqlData687(bw, (MySqlData687.MySqlConnection)connection, out failedFileNamesList);

            // A failure is forgiven when only the three excluded assemblies failed to save. The
            // check uses a copy so that failedFileNamesList still holds every failed name for the
            // message below.
            if (!attemptedUpdate_filesSuccessfullyReplaced)
            {
                if (ValneVo.NotNullOrEmpty(failedFileNamesList))
                {
                    List<String> failedFileNamesToDisplay = ValneVo.getNewList(failedFileNamesList);
                    ValneVo.RemoveAllMatching("MySql.Data.dll", failedFileNamesToDisplay, NORMETOString.CompareNormal());
                    ValneVo.RemoveAllMatching("MySql.Data687.dll", failedFileNamesToDisplay, NORMETOString.CompareNormal());
                    ValneVo.RemoveAllMatching("log4net.dll", failedFileNamesToDisplay, NORMETOString.CompareNormal());
                    // For example, failed names ["log4net.dll"] leave an empty display list, so
                    // the attempt counts as a success.
                    attemptedUpdate_filesSuccessfullyReplaced = !ValneVo.NotNullOrEmpty(failedFileNamesToDisplay);
                }

                if (!attemptedUpdate_filesSuccessfullyReplaced)
                {
                    StringBuilder warningMessage = new StringBuilder();
                    warningMessage.Append("Failed to perform update.")
                        .Append(Environment.NewLine).Append(Environment.NewLine);
                    warningMessage.Append("The update will be attempted again the next time you run GarteLix.exe")
                        .Append(Environment.NewLine).Append(Environment.NewLine);
                    warningMessage.Append("There are two possible reasons.").Append(Environment.NewLine).Append(Environment.NewLine);
                    warningMessage.Append("The files required to be replaced for the update are still in use.").Append(Environment.NewLine);
                    warningMessage.Append("This would mean another instance of Crystal or another Crystal related program (.exe) is still running from the Crystal installation folder.")
                        .Append(Environment.NewLine).Append(Environment.NewLine);
                    warningMessage.Append("A program not related to Crystal could be locking a file in the GarteLix install folder as well.").Append(Environment.NewLine);
                    warningMessage.Append("For example, you could have a documentation file open in a PDF viewer, when that file is one of the files in the GarteLix install folder being replaced in the update.").Append(Environment.NewLine);
                    warningMessage.Append("You will have to manually end the process(es) in the Task Bar and/or Task Manager that are locking the files.").Append(Environment.NewLine);
                    warningMessage.Append("Another possibility is that saving/replacing a file in the Crystal installation folder requires administrator privileges.").Append(Environment.NewLine);
                    warningMessage.Append("To resolve that issue, you would close this window and re-run GarteLix.exe as an administrator.");
                    if (ValneVo.NotNullOrEmpty(failedFileNamesList))
                    {
                        warningMessage.Append(Environment.NewLine).Append(Environment.NewLine);
                        warningMessage.Append("The update failed because the following files were unsuccessfully saved/replaced:").Append(Environment.NewLine);
                        foreach (String failedFileName in failedFileNamesList)
                            warningMessage.Append("\t").Append(failedFileName);
                    }
                    int selection = CustomMessageBox.ShowBox("Warning", warningMessage.ToString(),
                        new String[] { "Try Updating Again", "Run Crystal without Updating" }, 2);
                    // Selection 1 retries through update. Selection 2 clears updateSuccess and
                    // skips the update. Any other value falls through to return 2 without
                    // recording the version.
                    if (selection == 1)
                        return 1;
                    else if (selection == 2)
                    {
                        updateSuccess = false;
                        return 2;
                    }
                }
            }
            // CurrentVersion is written only here. An update abandoned or cut short is attempted
            // again on the next start, because the versions still differ.
            if (attemptedUpdate_filesSuccessfullyReplaced)
            {
                DebugOut("Setting current version to " + version);
                setIniValue("CurrentVersion", version + "");
            }

            // Every path that reaches this line ends the update loop.
            return 2;
        } // end update_replaceFiles

        /// <summary>
        /// Saves the typed server name whenever the box loses focus. The worker picks it up from
        /// the ini file.
        /// </summary>
        public void tb_LF(object sender, EventArgs e)
        {
            setIniValue("DataSource", textBox1.Text);
        }

        /// <summary>
        /// Enables the server-name box and the Connect button. In silent mode the form is not
        /// shown.
        /// </summary>
        public void Show1()
        {
            label1.Text = "Problem Contacting Server.  Please Enter Server Name:";
            textBox1.Enabled = true;
            button1.Enabled = true;
            textBox1.Focus();
            if (!silent)
                Show();
        }

        /// <summary>
        /// Tests a MySql.Data connection with the wrapper's settings. On success, connection holds
        /// a closed connection built from connectionString for later queries. On failure, both ref
        /// values are cleared and the exception is stored on the wrapper. The ssl flag is not used
        /// in this variant.
        /// </summary>
        public static bool checkConnection_MySqlData(ref object connection, ref String connectionString, MySqlConnectionWrapper userConWrap, bool rewriteConnString, bool ssl)
        {
            // A non-empty connectionString passed in builds a connection object first. When
            // rewriteConnString is true, that object is replaced below.
            if (!string.IsNullOrEmpty(connectionString))
                connection = new MySqlData.MySqlConnection(connectionString);

            if (rewriteConnString)
            {
                // isReady requires host, database, userid and password to be non-empty, while port
                // may be empty. A null DataSource therefore fails here without any network call.
                if (userConWrap == null || !userConWrap.isReady())
                    return false;

                connectionString = null;

                // For example, host "db1", database "pm", user "u", password "p" and port "3306"
                // give "Data Source=db1;Database=pm;User ID=u;Password=p;Allow Zero
                // Datetime=true;Connection Lifetime=0;Pooling=false;Port=3306".
                StringBuilder connectionStringBuilder = new StringBuilder()
                .Append("Data Source=").Append(userConWrap.host).Append(";Database=").Append(userConWrap.database).Append(";")
                .Append("User ID=").Append(userConWrap.userid).Append(";Password=").Append(userConWrap.password).Append(";Allow Zero Datetime=true;Connection Lifetime=0;Pooling=false");

                if (!string.IsNullOrEmpty(userConWrap.port))
                    connectionStringBuilder.Append(";Port=").Append(userConWrap.port);

                connectionString = connectionStringBuilder.ToString();
            }

            bool success = false;

            try
            {
                // The connection is opened and closed only to prove that the settings work. The
                // same object is handed back and runQuery opens it again.
                connection = new MySqlData.MySqlConnection(connectionString);
                ((MySqlData.MySqlConnection)connection).Open(); // force a connection to be made
                ((MySqlData.MySqlConnection)connection).Close(); // throw aside the connection, as this check is separate from the database code
                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                // Clearing connectionString stops a later call with rewriteConnString false from
                // reusing settings that failed.
                connection = null;
                connectionString = null;
                if (userConWrap != null)
                    userConWrap.exception = ex;
            }

            if (success)
            {
                Logger.Write(NORMETOStackTrace.getTypeAndMethodStr(true) + "successfully connected to database, MySql");
            }

            return success;
        }

        /// <summary>
        /// Works the same way as checkConnection_MySqlData, but uses the MySql.Data687 connector
        /// and honours the ssl flag.
        /// </summary>
        public static bool checkConnection_MySqlData687(ref object connection, ref String connectionString, MySqlConnectionWrapper userConWrap, bool rewriteConnString, bool ssl)
        {
            if (!string.IsNullOrEmpty(connectionString))
                connection = new MySqlData687.MySqlConnection(connectionString);

            if (rewriteConnString)
            {
                if (userConWrap == null || !userConWrap.isReady())
                    return false;

                connectionString = null;

                StringBuilder connectionStringBuilder = new StringBuilder()
                .Append("Data Source=").Append(userConWrap.host).Append(";Database=").Append(userConWrap.database).Append(";")
                .Append("User ID=").Append(userConWrap.userid).Append(";Password=").Append(userConWrap.password).Append(";Allow Zero Datetime=true;Connection Lifetime=0;Pooling=false");

                // When ssl is set, SSL Mode=Required and the LocalMachine certificate store are
                // added before the port. bw_DoWork uses this as the third variant in each round.
                if (ssl)
                    connectionStringBuilder.Append(";Certificate Store Location=LocalMachine;SSL Mode=Required");

                if (!string.IsNullOrEmpty(userConWrap.port))
                    connectionStringBuilder.Append(";Port=").Append(userConWrap.port);

                connectionString = connectionStringBuilder.ToString();
            }
            
            bool success = false;

            try
            {
                connection = new MySqlData687.MySqlConnection(connectionString);
                ((MySqlData687.MySqlConnection)connection).Open(); // force a connection to be made
                ((MySqlData687.MySqlConnection)connection).Close(); // throw aside the connection, as this check is separate from the database code
                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                connection = null;
                connectionString = null;
                if (userConWrap != null)
                    userConWrap.exception = ex;
            }

            if (success)
            {
                Logger.Write(NORMETOStackTrace.getTypeAndMethodStr(true) + "successfully connected to database, MySql687");
            }

            return success;
        }

        /// <summary>
        /// Chosen from the MySqlConnectorVersion ini value. A null choice means every variant is
        /// tried.
        /// </summary>
        public enum ConnectorType { MySql, MySql687 }

        /// <summary>
        /// Holds the connection settings as public mutable fields. bw_DoWork swaps the credentials
        /// between rounds and checkConnection records the last exception here.
        /// </summary>
        [Serializable]
        public class MySqlConnectionWrapper
        {
            public String host, database, userid, password, port;
            public Exception exception;

            public MySqlConnectionWrapper(String host, String database, String userid, String password, String port)
            {
                this.host = host;
                this.database = database;
                this.userid = userid;
                this.password = password;
                this.port = port;
            }

            /// <summary>
            /// The port is deliberately left out of this check. checkConnection appends it only
            /// when it is non-empty.
            /// </summary>
            public bool isReady()
            {
                return !string.IsNullOrEmpty(host) && !string.IsNullOrEmpty(database)
                        && !string.IsNullOrEmpty(userid) && !string.IsNullOrEmpty(password);
            }
        }

        /// <summary>
        /// Returns the full path of each name in insight_files, sorted. It returns null when the
        /// query fails or returns no rows, and update_fileLockCheck treats null as nothing to
        /// check.
        /// </summary>
        private static List<String> getUpdateFilePathList_MySqlData(BackgroundWorker bw, MySqlData.MySqlConnection con)
        {
            List<String> filePathList = null;
            String assemblyCurDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            String qName = "select name from insight_files";

            MySqlData.MySqlDataReader drName = runQuery_MySqlData(qName, con);
            if ((drName != null) && drName.Read())
            {
                do
                {
                    String filename = drName.GetString(0);
                    // The name from the database is combined with this assembly's folder, the same
                    // folder saveFile writes into.
                    ValneVo.InsertIntoSortedList(ref filePathList, Path.Combine(assemblyCurDir, filename), NORMETOString.CompareNormal());
                }
                while (drName.Read());
            }

            return filePathList;
        }

        private static List<String> getUpdateFilePathList_MySqlData687(BackgroundWorker bw, MySqlData687.MySqlConnection con)
        {
            List<String> filePathList = null;
            String assemblyCurDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            String qName = "select name from insight_files";

            MySqlData687.MySqlDataReader drName = runQuery_MySqlData687(qName, con);
            if ((drName != null) && drName.Read())
            {
                do
                {
                    String filename = drName.GetString(0);
                    ValneVo.InsertIntoSortedList(ref filePathList, Path.Combine(assemblyCurDir, filename), NORMETOString.CompareNormal());
                }
                while (drName.Read());
            }

            return filePathList;
        }

        /// <summary>
        /// Reads every name first, then fetches each blob with a separate query and writes it
        /// through saveFile. Returns true when every save worked, including when no rows come back.
        /// Failed names go to failedFileNamesList in sorted order, and that list stays null when
        /// nothing failed.
        /// </summary>
        private static bool grabUpdate_MySqlData(BackgroundWorker bw, MySqlData.MySqlConnection con, out List<String> failedFileNamesList)
        {
            /*** FILES ***/                   
            failedFileNamesList = null;
            bool success = true;
            StringBuilder q = new StringBuilder();
            q.Append("select name from insight_files");
            String qName = q.ToString();
            MySqlData.MySqlDataReader drName = runQuery_MySqlData(qName, con);

            // Despite its name, this list holds every file name in insight_files. It is filled
            // completely before any data query runs.
            List<String> failedFileNamesList_INTERNAL = new List<String>();

            if ((drName != null) && drName.Read())
            {
                //Collect filenames (load into list) This is done so that the actual select that pulls all the bytes doesnt leak memory.
                //We should have the connection time be 0 with no pooling but this doesnt seem to work with the blob call so i wrote this
                do
                {
                    String filename = drName.GetString(0);
                    failedFileNamesList_INTERNAL.Add(filename);
                    DebugOut("Saving " + filename);
                }
                while (drName.Read());
                for (int i = 0; i < failedFileNamesList_INTERNAL.Count; i++)
                {
                    String filename = failedFileNamesList_INTERNAL[i];

                    // The name is passed through MySqlHelper.EscapeString before being placed in
                    // the quoted literal. Each file gets its own query.
                    qName = "select data from insight_files where name ='" + MySqlData.MySqlHelper.EscapeString(filename) + "'";
                    drName = runQuery_MySqlData(qName, con);
                    drName.Read();
                    DebugOut("Saving for real: " + filename);
                    byte[] bytes = getBlob_MySqlData(drName, 0);
                    // A failed save does not stop the loop. The rest of the files are still
                    // written and every failure is collected.
                    if (!saveFile(filename, bytes, bw))
                    {
                        ValneVo.InsertIntoSortedList(ref failedFileNamesList, filename, NORMETOString.CompareNormal());
                        success = false;
                    }
                }
            }
            return success;
        } // end grabUpdate_MySqlData

        /// <summary>
        /// Same flow as grabUpdate_MySqlData, but uses the MySql.Data687 connector types.
        /// </summary>
        private static bool grabUpdate_MySqlData687(BackgroundWorker bw, MySqlData687.MySqlConnection con, out List<String> failedFileNamesList)
        {
            failedFileNamesList = null;
            bool success = true;
            StringBuilder q = new StringBuilder();
            q.Append("select name from insight_files");
            String qName = q.ToString();
            MySqlData687.MySqlDataReader drName = runQuery_MySqlData687(qName, con);

            //Store the names in a local collection first, then pull it by name since we have a connection pool bug.
            List<String> failedFileNamesList_INTERNAL = new List<String>();
            if ((drName != null) && drName.Read())
            {
                //Collect filenames (load into list) This is done so that the actual select that pulls all the bytes doesnt leak memory.
                //We should have the connection time be 0 with no pooling but this doesnt seem to work with the blob call so i wrote this
                do
                {
                    String filename = drName.GetString(0);
                    failedFileNamesList_INTERNAL.Add(filename);
                    DebugOut("Saving " + filename);
                }
                while (drName.Read());
                for (int i = 0; i < failedFileNamesList_INTERNAL.Count; i++)
                {
                    String filename = failedFileNamesList_INTERNAL[i];

                    // The name is escaped with the MySql.Data687 helper for this connector.
                    qName = "select data from insight_files where name ='" + MySqlData687.MySqlHelper.EscapeString(filename) + "'";
                    drName = runQuery_MySqlData687(qName, con);
                    drName.Read();
                    DebugOut("Saving for real: " + filename);
                    byte[] bytes = getBlob_MySqlData687(drName, 0);
                    if (!saveFile(filename, bytes, bw))
                    {
                        ValneVo.InsertIntoSortedList(ref failedFileNamesList, filename, NORMETOString.CompareNormal());
                        success = false;
                    }
                }
            }
            return success;
        } // end grabUpdate_MySqlData687

        /// <summary>
        /// Deletes any existing file, then writes the bytes with File.OpenWrite. A failed delete is
        /// ignored, so the write decides the result. Any exception, including a null bytes array
        /// from getBlob, is logged and returns false.
        /// </summary>
        private static bool saveFile(String filename, byte[] bytes, BackgroundWorker bw)
        {
            try
            {
                // Progress code 60 asks the UI to show displayFilename. The field is updated on
                // the next line.
                bw.ReportProgress(60);
                displayFilename = filename;
                FileStream New;
                String currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                try
                {
                    if (File.Exists(currentDir + "\\" + filename))
                        File.Delete(currentDir + "\\" + filename);
                }
                catch (Exception es) { }
                // Files are always written to this assembly's folder under the name stored in the
                // database.
                New = File.OpenWrite(currentDir + "\\" + filename);
                New.Write(bytes, 0, bytes.Length);
                New.Close();
                return true;
            }
            catch (Exception e)
            {
                Logger.Write(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error:" + NORMETO_System_Exception.printMessage(e));
            }
            return false;
        } // end saveFile

        /// <summary>
        /// Columns of type "text" are read as strings and encoded with Windows code page 1252. Any
        /// other column type is cast directly to byte[]. Errors are shown through Output and return
        /// null, which saveFile then treats as a failed write.
        /// </summary>
        private static byte[] getBlob_MySqlData(MySqlData.MySqlDataReader dr, int colnum)
        {
            try
            {
                if (dr.GetDataTypeName(colnum).Equals("text"))
                {
                    String val_str = dr.GetString(colnum);
                    Encoding codepage = Encoding.GetEncoding(1252);
                    return codepage.GetBytes(val_str);
                }
                else
                    return (byte[])dr.GetValue(colnum);
            }
            catch (Exception e)
            {
                Output(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error:" + NORMETO_System_Exception.printMessage(e));
            }
            return null;
        } // end getBlob_MySqlData

        /// <summary>
        /// Same conversion as getBlob_MySqlData, for the MySql.Data687 reader.
        /// </summary>
        private static byte[] getBlob_MySqlData687(MySqlData687.MySqlDataReader dr, int colnum)
        {
            try
            {
                if (dr.GetDataTypeName(colnum).Equals("text"))
                {
                    String val_str = dr.GetString(colnum);
                    Encoding codepage = Encoding.GetEncoding(1252);
                    return codepage.GetBytes(val_str);
                }
                else
                    return (byte[])dr.GetValue(colnum);
            }
            catch (Exception e)
            {
                Output(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error:" + NORMETO_System_Exception.printMessage(e));
            }
            return null;
        } // end getBlob_MySqlData687

        /// <summary>
        /// Tries Open up to maxRetryCount times, closing the connection after each failure. With
        /// the default of 2: the first failure retries silently, the second shows the error and
        /// returns false. A count of 0 or less returns false without trying.
        /// </summary>
        private static bool openConnection_MySqlData(MySqlData.MySqlConnection con, int maxRetryCount = 2)
        {
            if (con == null)
            {
                Output(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: con is null");
                return false;
            }

            int j = 0;
            while (j < maxRetryCount)
            {
                try
                {
                    con.Open();
                    return true;
                }
                catch (Exception e)
                {
                    try { con.Close(); }
                    catch (Exception ex) { }

                    // Only the last failed attempt is reported, so a single transient error stays
                    // silent.
                    if (j >= maxRetryCount - 1)
                    {
                        Output(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error:" + NORMETO_System_Exception.printMessage(e));
                        return false;
                    }
                }
                j++;                
            }
            return false;
        }

        /// <summary>
        /// Same retry logic as openConnection_MySqlData, for MySql.Data687 connections.
        /// </summary>
        private static bool openConnection_MySqlData687(MySqlData687.MySqlConnection con, int maxRetryCount = 2)
        {
            if (con == null)
            {
                Output(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: con is null");
                return false;
            }

            int j = 0;
            while(j < maxRetryCount)
            {
                try
                {
                    con.Open();
                    return true;
                }
                catch (Exception e)
                {
                    try { con.Close(); }
                    catch (Exception ex) { }

                    if(j >= maxRetryCount - 1)
                    {
                        Output(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error:" + NORMETO_System_Exception.printMessage(e));
                        return false;
                    }                    
                }
                j++;
            }
            return false;
        }

        /// <summary>
        /// Opens the connection and runs the query, returning a reader to the caller. It returns
        /// null for an empty query, when the connection cannot be opened, or when every attempt
        /// fails. Callers check for null before calling Read.
        /// </summary>
        private static MySqlData.MySqlDataReader runQuery_MySqlData(String query, MySqlData.MySqlConnection con, int maxRetryCount = 2)
        {
            if (string.IsNullOrEmpty(query))
            {
                Output(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: query is null or empty");
                return null;
            }

            // Opening is tried twice here, separately from maxRetryCount, which only limits the
            // command attempts below.
            if (!openConnection_MySqlData(con, 2))
                return null;

            for (int i = 0; i < maxRetryCount; i++)
            {                    
                MySqlData.MySqlCommand comm = null;
                MySqlData.MySqlDataReader dr = null;

                try
                {
                    comm = new MySqlData.MySqlCommand(query, con);
                    dr = comm.ExecuteReader();
                    return dr;
                }
                catch (Exception e)
                {
                    try { dr.Close(); }
                    catch (Exception ex) { }
                    try { con.Close(); }
                    catch (Exception ex) { }

                    // On the last allowed attempt, the error is shown together with the query text
                    // and null is returned.
                    if (i >= maxRetryCount - 1)
                    {
                        Output(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error:" + NORMETO_System_Exception.printMessage(e) + "\r\n\r\nQuery: " + query);
                        return null;
                    }                        
                }
                finally
                {
                    // The finally block also runs on the success path, just before the reader is
                    // returned. Errors while detaching or disposing the command are ignored.
                    try
                    {
                        comm.Connection = null;
                    }
                    catch (Exception econ) { }
                    try
                    {
                        comm.Dispose(); ;
                    }
                    catch (Exception ec) { }
                }
            }
            return null;
        } // end runQuery_MySqlData

        /// <summary>
        /// Same flow as runQuery_MySqlData, for the MySql.Data687 connector.
        /// </summary>
        private static MySqlData687.MySqlDataReader runQuery_MySqlData687(String query, MySqlData687.MySqlConnection con, int maxRetryCount = 2)
        {
            if (string.IsNullOrEmpty(query))
            {
                Output(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: query is null or empty");
                return null;
            }

            if (!openConnection_MySqlData687(con, 2))
                return null;

            for (int i = 0; i < maxRetryCount; i++)
            {
                MySqlData687.MySqlCommand comm = null;
                MySqlData687.MySqlDataReader dr = null;

                try
                {
                    comm = new MySqlData687.MySqlCommand(query, con);
                    dr = comm.ExecuteReader();
                    return dr;
                }
                catch (Exception e)
                {
                    try { dr.Close(); }
                    catch (Exception ex) { }
                    try { con.Close(); }
                    catch (Exception ex) { }

                    if(i >= maxRetryCount - 1)
                    {
                        Output(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error:" + NORMETO_System_Exception.printMessage(e) + "\r\n\r\nQuery: " + query);
                        return null;
                    }                        
                }
                finally
                {
                    try
                    {
                        comm.Connection = null;
                    }
                    catch (Exception econ) { }
                    try
                    {
                        comm.Dispose(); ;
                    }
                    catch (Exception ec) { }
                }
            }
            return null;
        } // end runQuery_MySqlData687

        /// <summary>
        /// A missing key gives false. Any present value other than "0" gives true, including an
        /// empty one.
        /// </summary>
        public static bool getBoolIniVal(String name)
        {
            String val = getIniValue(name);
            if (val == null)
                return false;
            return !string.Equals(val, "0");
        }

        /// <summary>
        /// A missing, empty or unparsable value gives 0. For example, "CurrentVersion=abc" reads as
        /// 0.
        /// </summary>
        public static int getIntIniValue(String value)
        {
            String val = getIniValue(value);
            if (val == null || val.Equals(""))
                return 0;
            try
            {
                return int.Parse(val);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Uses the main ini file chosen by the static constructor.
        /// </summary>
        public static String getIniValue(String value)
        {
            return getIniValue(value, inifile);
        }

        /// <summary>
        /// Returns the text after "key=" on the first line that starts with it, or null when no
        /// line matches or the file cannot be read. For example, the line "DataSource=db1" with key
        /// "DataSource" gives "db1". Matching is case-sensitive and the key must start at column 0.
        /// </summary>
        public static String getIniValue(String value, String fileloc)
        {
            try
            {
                StreamReader reader = new StreamReader(fileloc);
                try
                {
                    String line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.StartsWith(value + "="))
                            return line.Substring(value.Length + 1);
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Rewrites the whole ini file. The first "key=" line gets the new value, later duplicates
        /// of the key are dropped, and the key is appended at the end if it was absent. When the
        /// file cannot be read or written, Output shows the error.
        /// </summary>
        public static void setIniValue(String pattern, String value)
        {
            try
            {
                StreamReader reader = new StreamReader(inifile);
                ArrayList lines = new ArrayList();
                String line;
                bool found = false;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith(pattern + "="))
                    {
                        // keep only the first occurrence of the key
                        if (found)
                            continue;
                        found = true;
                        lines.Add(pattern + "=" + value);
                    }
                    else
                        lines.Add(line);
                }
                reader.Close();
                // A key with no existing line is added once, after all other lines.
                if (!found)
                    lines.Add(pattern + "=" + value);

                // The file is fully read and closed before it is reopened for writing, because
                // StreamWriter truncates it.
                StreamWriter writer = new StreamWriter(inifile);
                String[] lineArray = (String[])lines.ToArray(typeof(String));
                foreach (String outLine in lineArray)
                    writer.WriteLine(outLine);
                writer.Flush();
                writer.Close();
            }
            catch (Exception e)
            {
                Output(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error:" + NORMETO_System_Exception.printMessage(e));
            }
        }

        /// <summary>
        /// Disposes the designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The text box and Connect button start disabled until Show1 enables
        /// them, and button1 is the AcceptButton, so pressing Enter triggers Connect.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Bootstrap));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(136, 240);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(208, 26);
            this.textBox1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 216);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(456, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Connecting to Server...";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Enabled = false;
            this.button1.Location = new System.Drawing.Point(196, 268);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(88, 30);
            this.button1.TabIndex = 2;
            this.button1.Text = "Connect";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(78, 192);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(321, 19);
            this.label2.TabIndex = 7;
            this.label2.Text = "Copyright 2002-2022, Solvator Solutions Inc.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(106, -1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(282, 190);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // Bootstrap
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(472, 301);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Bootstrap";
            this.Text = "Crystal Practice Management";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Entry point. It sets up assembly resolution, parses the arguments and chooses between
        /// the form and the silent run.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Calling the resolver directly with the bare log4net name writes the embedded
            // log4net.dll next to the executable if it is missing and loads it, before anything
            // needs it.
            AssemblyResolver.CurrentDomain_AssemblyResolve(null, new ResolveEventArgs(AssemblyResolver.Log4NetAssemblyName));
            AssemblyResolver.CurrentDomain_AssemblyResolve(null, new ResolveEventArgs(AssemblyResolver.FastCompressAssemblyName));
            // Registers the resolver so that MySql.Data and MySql.Data687 are extracted and loaded
            // the first time they are needed.
            AssemblyResolver.SetEvent();

            // "silent" suppresses dialogs. Both "runtest" and "debug" turn on debug output, and
            // any other argument is ignored.
            if (args != null && args.Length > 0)
            {
                foreach (String arg in args)
                {
                    if (arg.Equals("silent"))
                        silent = true;
                    if (arg.Equals("runtest"))
                        debug = true;
                    if (arg.Equals("debug"))
                        debug = true;
                }
            }

            // A non-interactive session, such as a service, is forced into silent mode even
            // without the argument.
            if (!silent)
                silent = !Environment.UserInteractive;

            // In silent mode bw_DoWork runs on this thread with a null sender. No completion
            // handler runs, so the executable is not launched afterwards.
            if (!silent)
                Application.Run(new Bootstrap());
            else
                bw_DoWork(null, null);
        }

        /// <summary>
        /// Disables the prompt and starts the same worker as the constructor. The server name
        /// reaches the worker through the ini file.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            textBox1.Enabled = false;
            button1.Enabled = false;
            label1.Text = "Connecting to Database...";
            try
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.DoWork += new DoWorkEventHandler(bw_DoWork);
                bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.RunWorkerAsync();
            }
            catch (Exception)
            {
                Show1();
            }
        }

        /// <summary>
        /// Stops each running service whose name starts with CrystalEpp or TrClientService, or
        /// equals GarteLixUpdate. It returns the stopped names so StartServices can restart exactly
        /// those. Services that were not running are left alone and not returned.
        /// </summary>
        public static String[] StopServices()
        {
            List<String> stoppedServices = new List<String>();
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                if (service.Status == ServiceControllerStatus.Running)
                {
                    if (service.ServiceName.StartsWith("CrystalEpp") || service.ServiceName.Equals("GarteLixUpdate")
                        || service.ServiceName.StartsWith("TrClientService"))
                    {
                        service.Stop();
                        stoppedServices.Add(service.ServiceName);
                    }
                }
            }
            return stoppedServices.ToArray();
        }

        /// <summary>
        /// Starts each named service in turn. Any exception from the service controller propagates
        /// to the caller.
        /// </summary>
        public static void StartServices(String[] serviceNames)
        {
            foreach (String serviceName in serviceNames)
            {
                ServiceController service = new ServiceController(serviceName);
                service.Start();
            }
        }

        /// <summary>
        /// Prints only when debug was enabled by an argument or by the ini file.
        /// </summary>
        public static void DebugOut(String msg)
        {
            if (debug)
                Output(msg);
        }

        /// <summary>
        /// Silent mode writes to the console. Otherwise a message box is shown with an empty title.
        /// </summary>
        public static void Output(String msg)
        {
            if (silent)
                Console.WriteLine(msg);
            else
                CustomMessageBox.ShowBox(string.Empty, msg, true);
        }

        /// <summary>
        /// Behaves the same as Output(String). The owner argument does not affect where the message
        /// goes.
        /// </summary>
        public static void Output(IWin32Window owner, String msg)
        {
            if (silent)
                Console.WriteLine(msg);
            else
                CustomMessageBox.ShowBox(string.Empty, msg, true);
        }

        /// <summary>
        /// Same as Output(String), but the message box shows the given title.
        /// </summary>
        public static void Output(String msg, String title)
        {
            if (silent)
                Console.WriteLine(msg);
            else
                CustomMessageBox.ShowBox(title, msg, true);
        }

        /// <summary>
        /// Supplies MySql.Data, MySql.Data687 and log4net from embedded resources. Each one is
        /// written to the application base directory when it is missing and then loaded from disk.
        /// </summary>
        public class AssemblyResolver
        {
            private static readonly string MySqlDataFileName = "MySql.Data";
            private static readonly string MySqlDataFullFileName = MySqlDataFileName + ".dll";
            /// <summary>
            /// This is the extraction target. AssemblyResolve loads from the folder of the
            /// executing assembly's CodeBase.
            /// </summary>
            private static readonly string MySqlDataFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MySqlDataFullFileName);

            private static readonly string MySqlData687FileName = "MySql.Data687";
            private static readonly string MySqlData687FullFileName = MySqlData687FileName + ".dll";
            private static readonly string MySqlData687FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MySqlData687FullFileName);

            public static readonly string Log4NetAssemblyName = "log4net";
            private static readonly string Log4NetFileName = Log4NetAssemblyName;
            private static readonly string Log4NetFullFileName = Log4NetFileName + ".dll";
            private static readonly string Log4NetFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Log4NetFullFileName);

            public static readonly string FastCompressAssemblyName = "FastCompress";
            private static readonly string FastCompressFileName = FastCompressAssemblyName + "_2";
            private static readonly string FastCompressFullFileName = FastCompressFileName + ".dll";
            private static readonly string FastCompressFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FastCompressFullFileName);

            // http://stackoverflow.com/questions/5406288/how-to-reference-a-dll-located-in-a-bin-subfolder-from-vsto-add-in

            /// <summary>
            /// Sets the events for the domain used.
            /// </summary>
            public static void SetEvent()
            {
                // AssemblyResolve fires only for assemblies the runtime cannot find by itself.
                AppDomain currentDomain = AppDomain.CurrentDomain;
                currentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                currentDomain.AssemblyLoad += new AssemblyLoadEventHandler(CurrentDomain_AssemblyLoad);
            }

            public static void CurrentDomain_AssemblyLoad(Object sender, AssemblyLoadEventArgs args)
            {
            }

            /// <summary>
            /// Returns the loaded assembly for the three known names and null for any other name,
            /// so the runtime keeps its normal failure. The bare name "log4net" is also accepted,
            /// which is how Main calls it.
            /// </summary>
            public static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
            {
                NORMETOErrorTracker errorTracker = null;
                // The trailing comma keeps the two MySql names apart. For example, "MySql.Data687,
                // Version=..." does not start with "MySql.Data,", so it falls through to the next
                // branch.
                if (args.Name.StartsWith(MySqlDataFileName + ",", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!File.Exists(MySqlDataFilePath))
                    {
                        // Extraction happens only when the file is absent, so an existing copy on
                        // disk is never overwritten here.
                        Byte[] bytes = Properties.Resources.MySql_Data;
                        RennoZa.saveFile(MySqlDataFilePath, bytes, ref errorTracker, null);
                    }

                    return AssemblyResolve(MySqlDataFileName);
                }

                else if (args.Name.StartsWith(MySqlData687FileName + ",", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!File.Exists(MySqlData687FilePath))
                    {
                        Byte[] bytes = Properties.Resources.MySql_Data687;
                        RennoZa.saveFile(MySqlData687FilePath, bytes, ref errorTracker, null);
                    }

                    return AssemblyResolve(MySqlData687FileName);
                }

                else if (args.Name.Equals(Log4NetAssemblyName) || args.Name.StartsWith(Log4NetAssemblyName + ",", StringComparison.InvariantCultureIgnoreCase))
                {
                    // log4net is handled like the two MySql assemblies: extracted if missing, then
                    // loaded.
                    if (!File.Exists(Log4NetFilePath))
                    {
                        Byte[] bytes = Properties.Resources.Log4Net;
                        RennoZa.saveFile(Log4NetFilePath, bytes, ref errorTracker, null);
                    }

                    return AssemblyResolve(Log4NetFileName);
                }

                return null;
            }

            // http://stackoverflow.com/questions/2261641/load-the-right-dll-in-appdomain-assemblyresolve/5772537#5772537
            private static Assembly AssemblyResolve(String baseLibraryFileName)
            {
                // Load order: a -32 or -64 variant is used first if it exists, chosen by
                // IntPtr.Size (4 means a 32-bit process); otherwise the plain .dll is loaded. For
                // example, "log4net" in a 64-bit process first looks for log4net-64.dll.
                try
                {
                    // figure out location of the executing assembly
                    string dllLocation = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                    // try to find a 32 bit or 64 bit variant of the library we're trying to assemblyresolve, whichever is appropriate
                    string platformDependentLibraryFile = Path.Combine(dllLocation, baseLibraryFileName + string.Format("-{0}.dll", IntPtr.Size == 4 ? "32" : "64"));
                    Assembly assembly = null;
                    if (File.Exists(platformDependentLibraryFile))
                    {
                        assembly = Assembly.LoadFrom(platformDependentLibraryFile);
                        return assembly;
                    }
                    // try to find a nonspecific platform variant, like AForge.dll
                    platformDependentLibraryFile = Path.Combine(dllLocation, baseLibraryFileName + ".dll");
                    assembly = Assembly.LoadFrom(platformDependentLibraryFile);
                    return assembly;
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    // The error is written to standard error and then rethrown to the runtime.
                    throw;
                }
            }
        }
    }    
}
