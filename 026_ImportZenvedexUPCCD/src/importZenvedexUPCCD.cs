/*
 * Imports fixed-width UPC catalog text files into the MySQL table frameupccd, then can rewrite
 * list and sale prices of existing inventory frames in cniframes. The files can come from a drive,
 * a folder the user browses to, or a zip archive. The constructor builds one MySqlConnection from
 * encrypted defaults, overridden by dbinfo.ini and the DataSource entry of the main ini file.
 * button4_Click collects the numbered catalog files and calls run, whose BackgroundWorker runs
 * doWork off the UI thread; progChange shows its progress text. doWork empties the table, parses
 * each line with getFUCD and inserts it with createFrameUPCD, then matches inventory by UPC,
 * either against an in-memory price map or with one query per frame. A zip import first extracts
 * into an upcdata folder beside the executable through doWork2, then re-enters button4_Click with
 * that folder selected, and workCompleted deletes the folder when the import ends.
 */
using System;
using System.IO;
using MySql.Data.MySqlClient;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using ElteVel;
using VelteRix;
using System.Data;
using normeto.opti.utilities;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;

namespace ImportZenvedexUPCCD {
    public class importZenvedexUPCCD : System.Windows.Forms.Form {
        /// <summary>
        /// Full path of dbinfo.ini in the main ini file's folder. The constructor sets it only when
        /// that file exists; while it is null, the decrypted defaults are used unchanged.
        /// </summary>
        private static string dbinfofile;
        /// <summary>
        /// Maps setting names to encrypted values and is filled by the constructor. Reading any of
        /// the static credential properties before a form is constructed dereferences null, and an
        /// unknown key throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<String, String> dic;
        /// <summary>
        /// Folder of the running assembly; inifile looks here first and also falls back to it.
        /// </summary>
        public static String rootDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// updateInventory, updateSalePrice and equation are copied from the form controls when an
        /// import starts, and doWork reads these copies on the worker thread.
        /// </summary>
        private Boolean updateInventory = false;
        private Boolean updateSalePrice = false;
        /// <summary>
        /// Sale price formula typed or picked in comboBox5. In doWork, "L" is replaced by the new
        /// list price and "P" by the frame's pprice before MySQL evaluates it.
        /// </summary>
        private String equation;
        /// <summary>
        /// Catalog files chosen by button4_Click; doWork does nothing when this is null.
        /// </summary>
        private string[] files;
        /// <summary>
        /// mans_pass counts files read successfully. count_pass counts lines that parsed into a
        /// record, including those whose insert failed. doWork resets both before use.
        /// </summary>
        private int count_pass = 0, mans_pass = 0;
        /// <summary>
        /// Connection shared by runQuery, runUpdate and doWork. Readers from runQuery close it when
        /// they are closed, so runUpdate reopens it whenever it is not open.
        /// </summary>
        private MySqlConnection con;
        /// <summary>
        /// Cached path that backs the inifile property; null until the first lookup or an explicit
        /// set.
        /// </summary>
        private static string pinifile;
        /// <summary>
        /// Consecutive failures of runUpdate, used to stop its retries; reset to 0 after each
        /// successful statement.
        /// </summary>
        private int runcount = 0;
        /// <summary>
        /// Zip archive picked in linkLabel2_LinkClicked and read by doWork2 on the worker thread.
        /// </summary>
        private string zipFile;
        
        /// <summary>
        /// Win32 drive type query. The constructor treats a result of 5, the Win32 CD-ROM drive
        /// type, as the drive to preselect.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetDriveTypeA")]
        public static extern int GetDriveType(string nDrive);

        #region Read Decrypted Data
        /// <summary>
        /// Gets the Database value 
        /// </summary>
        public static string Database {
            // Decrypts the stored value again on every read; nothing is cached.
            get { return getCrystalIPv6("Database"); }
        }
        /// <summary>
        /// Gets the UserID value 
        /// </summary>
        public static string UserID {
            get { return getCrystalIPv6("UserID"); }
        }
        /// <summary>
        /// Gets the Password value 
        /// </summary>
        public static string Password {
            get { return getCrystalIPv6("Password"); }
        }
        /// <summary>
        /// Returns string.Empty for null or empty input. Otherwise it decrypts with a
        /// RijndaelEnhanced built from a fixed pass phrase, passing that phrase doubled as the
        /// second argument.
        /// </summary>
        public static string IPv6String(string encrypted) {
            String passPhrase = "PASSPHRASE_PLACEHOLDER";        // can be any string
            if (string.IsNullOrEmpty(encrypted)) {
                return string.Empty;
            } else {
                normeto.libs.RijndaelEnhanced rijndael = new normeto.libs.RijndaelEnhanced(passPhrase, passPhrase + passPhrase);
                return rijndael.Decrypt(encrypted);
            }
        }
        /// <summary>
        /// Looks the key up in dic and decrypts the stored value, so each property below costs one
        /// dictionary lookup plus one decryption.
        /// </summary>
        public static string getCrystalIPv6(string hostName) {
            return IPv6String(getHostName(hostName));
        }
        private static string getHostName(string name) {
            return dic[name];
        }

        /// <summary>
        /// Gets the PassPhrase value 
        /// </summary>
        public static string PassPhrase {
            get { return getCrystalIPv6("PassPhrase"); }
        }

        /// <summary>
        /// Gets the InitVector value 
        /// </summary>
        public static string InitVector {
            get { return getCrystalIPv6("InitVector"); }
        }

        #endregion Read Decrypted Data

        #region Static Methods
        /// <summary>
        /// Uses the inifile property, which may search several locations and can create an empty
        /// ini file on the first call.
        /// </summary>
        public static string getIniValue(string value) {
            return getIniValue(value, inifile);
        }
        /// <summary>
        /// Scans lines in order and returns the text after "key=" from the first line that starts
        /// with it, untrimmed; for example, "Port=3307" gives "3307". The match is case-sensitive,
        /// and the required "=" keeps "Port" from matching "PortNumber=...". A missing or
        /// unreadable file returns null, the same as an absent key.
        /// </summary>
        public static string getIniValue(string value, string fileloc) {
            try {
                StreamReader sr = new StreamReader(fileloc);
                try {
                    string line = "";
                    while ((line = sr.ReadLine()) != null) {
                        if (line.StartsWith(value + "=")) {
                            return line.Substring(value.Length + 1);
                        }
                    }
                } finally {
                    // Runs in finally so the reader is closed even when the loop returns early
                    // with a match.
                    sr.Close();
                }
            } catch(Exception) {}
            return null;
        }
        #endregion Static Methods

        /// <summary>
        /// Sets up controls, fills the encrypted settings table, preselects a CD drive and builds,
        /// but does not open, the database connection.
        /// </summary>
        public importZenvedexUPCCD() {
            InitializeComponent();
            // dic is static, so creating another form replaces the shared table; the setting keys
            // are spelled out as character arrays.
            dic = new Dictionary<string, string>();
            dic.Add(new string(new char[]{'D','a','t','a','b','a','s','e'}), "ENCRYPTED_DATABASE_PLACEHOLDER");
            dic.Add(new string(new char[]{'I','n','i','t','V','e','c','t','o','r'}), "ENCRYPTED_INITVECTOR_PLACEHOLDER");
            dic.Add(new string(new char[]{'P','a','s','s','P','h','r','a','s','e'}), "ENCRYPTED_PASSPHRASE_PLACEHOLDER");
            dic.Add(new string(new char[]{'U','s','e','r','I','D'}), "ENCRYPTED_USERID_PLACEHOLDER");
            dic.Add(new string(new char[]{'P','a','s','s','w','o','r','d'}), "ENCRYPTED_PASSWORD_PLACEHOLDER");
            dic.Add(new string(new char[]{'e','m','a','i','l'}), "ENCRYPTED_EMAIL_PLACEHOLDER");
            dic.Add(new string(new char[]{'e','p','a','s','s','w','o','r','d'}), "ENCRYPTED_EPASSWORD_PLACEHOLDER");
            dic.Add(new string(new char[]{'s','s','h','s','e','s','s','i','o','n'}), "ENCRYPTED_SSHSESSION_PLACEHOLDER");
            dic.Add(new string(new char[]{'s','s','h','p','a','s','s','w','o','r','d'}), "ENCRYPTED_SSHPASSWORD_PLACEHOLDER");
            dic.Add(new string(new char[]{'v','w','s','s','h','p','a','s','s','w','o','r','d'}), "ENCRYPTED_VWSSHPASSWORD_PLACEHOLDER");
            dic.Add(new string(new char[]{'b','u','_','u','s','e','r'}), "ENCRYPTED_BU_USER_PLACEHOLDER");
            dic.Add(new string(new char[]{'b','u','_','p','a','s','s','w','o','r','d'}), "ENCRYPTED_BU_PASSWORD_PLACEHOLDER");
            // Reading inifile here may show a message box and create an empty ini file if none is
            // found.
            String dir = Path.GetDirectoryName(inifile);
            if (File.Exists(dir + "\\dbinfo.ini")) {
                dbinfofile = dir + "\\dbinfo.ini";
            }
            // Every logical drive is listed. The loop does not stop at a match, so when several
            // drives report type 5 the last one stays selected.
            String[] drives = Directory.GetLogicalDrives();
            comboBox1.Items.AddRange(drives);
            for (int i = 0; i < drives.Length; i++) {
                try {
                    // Errors from querying one drive are swallowed so the remaining drives are
                    // still checked.
                    int? driveType = 0;

                    driveType = GetDriveType(drives[i]);
                    if (driveType == 5) {
                        comboBox1.SelectedIndex = i;
                    }

                } catch (Exception) { };
            }

            // Decrypted defaults come first; each dbinfo.ini entry replaces its default only when
            // present and non-empty. The keys are case-sensitive, so the database entry must be
            // spelled "DataBase".
            String CleanUser = UserID;
            String CleanPass = Password;
            String DBName = Database;
            // 3306 is the standard MySQL port, used unless dbinfo.ini supplies Port.
            String PortNum = "3306";
            if (dbinfofile != null) {
                String cleanText = getIniValue("User", dbinfofile);
                if (cleanText != null && !cleanText.Equals("")) {
                    CleanUser = cleanText;
                }
                cleanText = getIniValue("Password", dbinfofile);
                if (cleanText != null && !cleanText.Equals("")) {
                    CleanPass = cleanText;
                }
                cleanText = getIniValue("DataBase", dbinfofile);
                if (cleanText != null && !cleanText.Equals("")) {
                    DBName = cleanText;
                }
                cleanText = getIniValue("Port", dbinfofile);
                if (cleanText != null && !cleanText.Equals("")) {
                    PortNum = cleanText;
                }
            }
            // The server address comes from the main ini file. If the key is missing, null
            // concatenates as empty text and the connection string gets an empty Data Source.
            String dbip = getIniValue("DataSource");
            // Only the connection object is built here; doWork opens it when an import starts.
            con = new MySqlConnection("Data Source=" + dbip + ";Database=" + DBName + ";User ID=" + CleanUser + ";Password=" + CleanPass + ";Port=" + PortNum);
        }

        /// <summary>
        /// Validates the drive or folder choice, finds the catalog folder, collects numbered files,
        /// snapshots the options and starts the worker. linkLabel1_LinkClicked and workCompleted2
        /// also call it directly with null arguments.
        /// </summary>
        private void button4_Click(object sender, EventArgs e) {
            if (comboBox1.SelectedIndex == -1) {
                MessageBox.Show(this, "You must select the Drive which contains the FRAME UPC CD", "Select Drive First");
                comboBox1.Focus();
                return;
            }
            // Drive entries end with a backslash, for example "D:\", so the catalog folder name is
            // appended directly.
            string dir = comboBox1.Text + "ZenvedexUPC\\";
            Boolean exists = Directory.Exists(dir);
            if (!exists) {// Directory does not exist, or is not selected
                // Fallback for media that wrap everything in one top-level folder: when the
                // selected root has exactly one subdirectory, the catalog folder is looked for
                // inside it. If GetDirectories throws, exists stays false.
                try {
                    string[] subdir = Directory.GetDirectories(comboBox1.Text);
                    if (subdir.Length == 1) {
                        dir = subdir[0] + "\\ZenvedexUPC\\";
                    }
                    exists = Directory.Exists(dir);
                } catch (Exception) {
                }
            }
            if (!exists) {
                // The message depends on the source chosen: drive, folder or zip file.
                MessageBox.Show(this, radioButton1.Checked? "Make sure the FRAME ZENVEDEX CD is in the current drive" : (radioButton2.Checked? "Make Sure Directory is of Zenvedex UPC CD" : "Make sure Zip File is ZENVEDEX UPC CD"), "FRAME ZENVEDEX UPC not Found");
                comboBox1.Focus();
                return;
            }
            // Keeps only files whose name, without its first character and last four, parses as an
            // integer. For "D:\X\M123.UPC", index is the last backslash, the substring starts two
            // characters after it and is 3 long, giving "123". "DISK_DIR.UPC" gives "ISK_DIR" and
            // is skipped. Names too short for the substring throw, and the throw is swallowed.
            string[] coordsnames = Directory.GetFiles(dir);
            ArrayList arr = new ArrayList();
            for (int i = 0; i < coordsnames.Length; i++) {
                if(coordsnames[i].Equals("DISK_DIR.UPC")) {
                    continue;
                }
                try {
                    int index = coordsnames[i].LastIndexOf('\\');
                    if (index == -1) {//invalid name W:X.UPC
                        continue;
                    }
                    Int32 num = -1;
                    if (!Int32.TryParse(coordsnames[i].Substring(index + 2, coordsnames[i].Length - index - 6), out num)) {
                        num = -1;
                    }
                    if (num == -1) {//not a number
                        continue;
                    }
                    arr.Add(coordsnames[i]);
                } catch (Exception) {
                }

            }
            // The file list is stored before the equation checks, so a later import attempt
            // rebuilds it anyway.
            files = (string[])arr.ToArray(typeof(string));
            button4.Enabled = false;
            comboBox1.Enabled = false;
            // The options are copied to fields before run, so the background work uses the values
            // from the moment the import started.
            updateInventory = checkBox1.Checked;
            checkBox1.Enabled = false;
            updateSalePrice = checkBox2.Checked;
            equation = comboBox5.Text;
            checkBox2.Enabled = false;
            comboBox5.Enabled = false;
            // A sale price update needs a non-empty formula that contains "L", so the new sale
            // price is derived from the imported list price.
            if (updateSalePrice && equation.Equals("")) {
                MessageBox.Show("You can not update Sales Price To blank!");
                return;
            }
            if (updateSalePrice && equation.IndexOf("L") == -1) {
                MessageBox.Show("To update the price you must have the List Price 'L' listed in the equation.");
                return;
            }
            run();
        }



        /// <summary>
        /// Disables the whole form while importing. BackgroundWorker raises ProgressChanged and
        /// RunWorkerCompleted on the UI thread that started it, so progChange and workCompleted can
        /// touch controls.
        /// </summary>
        public void run() {
            this.Enabled = false;
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(doWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(progChange);

            bw.RunWorkerAsync();
        }
        /// <summary>
        /// The progress percentage selects the output. 10 replaces the status label, and 20 appends
        /// a line to the log box. Any other value, such as the 0 sent by unZipFiles, is ignored.
        /// </summary>
        public void progChange(object sender, ProgressChangedEventArgs e) {
            int perc = e.ProgressPercentage;
            string text = e.UserState.ToString();
            if (perc == 10) {
                label1.Text = text;
            } else if (perc == 20) {
                textBox1.Text += "\r\n" + text;
            }
        }
        /// <summary>
        /// Shows the final counts, removes the upcdata extraction folder if it exists (ignoring
        /// failures), and re-enables the form. It runs after every import, whatever the source.
        /// </summary>
        public void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
            textBox1.Text += "\r\nNumber of Frames: " + count_pass + "\r\nNumber of Manufacturers: " + mans_pass;
            button4.Enabled = true;
            label1.Text = "Finished Import\r\nTotal Manufacturers: " + mans_pass + " Frames: " + count_pass;
            if (Directory.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\upcdata\\")) {
                try {
                    Directory.Delete(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\upcdata\\", true);
                } catch (Exception) {
                }
            }
            this.Enabled = true;
        }
        /// <summary>
        /// Runs on the worker thread. It has two phases: reload frameupccd from the files, then, if
        /// requested, push changed prices into cniframes.
        /// </summary>
        public void doWork(object sender, DoWorkEventArgs e) {
            con.Open();
            BackgroundWorker bw = (BackgroundWorker)sender;
            bw.ReportProgress(10, "Connecting to  Database");
            if (files != null) {
                bw.ReportProgress(10, "removing old import...");
                // The table is emptied first, so each run replaces the previous import instead of
                // adding to it; the column types of fshape, pg and rt are set before inserting.
                runUpdate("delete from frameupccd");
                runUpdate("alter table frameupccd modify column fshape varchar(15);");
                runUpdate("alter table frameupccd modify column pg varchar(15);");
                runUpdate("alter table frameupccd modify column rt varchar(25);");
                count_pass = 0;
                mans_pass = 0;
                bw.ReportProgress(20, "Number of Files Found: " + files.Length);
                // The price map is built only when checkBox3 is shown and checked. Its key is the
                // upc, or the fpcid when upc is 0. The first price seen for a key is kept, and
                // later duplicates are ignored.
                Dictionary<long, String> upcPriceDictionary = null;
                if (checkBox3.Visible && checkBox3.Checked) {
                    upcPriceDictionary = new Dictionary<long, string>();
                }
                for (int i = 0; i < files.Length; i++) {
                    try {
                        // Each file is read whole. A read or parse exception logs the error and
                        // moves on to the next file. mans_pass counts a file only once it has been
                        // read.
                        string[] lines = File.ReadAllLines(files[i]);
                        mans_pass++;
                        foreach (string line in lines) {
                            FrameUPCCD fric = getFUCD(line);
                            if (fric != null) {
                                count_pass++;
                                if (!createFrameUPCD(fric)) {
                                    bw.ReportProgress(20, "Error: " + files[i] + ": " + line);
                                }
                                // Status text is refreshed every 100 frames rather than per line,
                                // to limit traffic to the UI thread.
                                if (count_pass % 100 == 0) {
                                    bw.ReportProgress(10, "Number of Frames: " + count_pass);
                                }
                                if (upcPriceDictionary != null) {
                                    long value = fric.upc == 0 ? fric.fpcid : fric.upc;
                                    if (!upcPriceDictionary.ContainsKey(value)) {
                                        upcPriceDictionary.Add(value, fric.fcwprice);
                                    }
                                }
                            }
                        }
                    } catch (Exception ex) {
                        bw.ReportProgress(20, "Error:" + ex);
                    }
                }
                // Second phase: load every non-deleted inventory frame and compare its bbprice
                // with the imported price for its UPC.
                if (updateInventory || updateSalePrice) {
                    Frame[] inv = getAllFrames(false);
                    if (inv != null) {
                        bw.ReportProgress(20, "Inventory Items:" + inv.Length);
                        for (int i = 0; i < inv.Length; i++) {
                            long newValue = 0;
                            // Integer division gives a whole percentage; for example, i = 50 of
                            // 200 frames shows "25% 50".
                            bw.ReportProgress(10, "Updating Frames:" + ((i * 100 / inv.Length)) + "% " + (i));
                            if (upcPriceDictionary != null) {
                                // With the map, a frame whose UpcNum is not a key is skipped.
                                // Without it, getFrameFromUPCCD runs one query per frame and
                                // matches either the fpcid or the upc column.
                                if (!upcPriceDictionary.ContainsKey(inv[i].UpcNum)) {
                                    continue;
                                }
                                newValue = VelteRix.BasicUtilities.getMoneyValue(upcPriceDictionary[inv[i].UpcNum]);
                            } else {
                                Frame f = getFrameFromUPCCD(inv[i].UpcNum);
                                if (f == null) {
                                    continue;
                                }
                                newValue = f.bbprice;
                            }
                            // A catalog price of 0 or one equal to the current bbprice leaves the
                            // frame untouched and writes nothing.
                            if (newValue != 0 && newValue != inv[i].bbprice) {
                                inv[i].bbprice = newValue;
                                if (updateSalePrice) {
                                    // Builds the sale price: "L" and "P" are replaced with
                                    // formatted prices, fixEquation strips spaces and checks the
                                    // characters, and getExpr has MySQL evaluate the result.
                                    String str = equation.ToString();
                                    str = str.Replace("L", Utilities.displayMoney(newValue, true));
                                    str = str.Replace("P", Utilities.displayMoney(inv[i].pprice, true));
                                    string txt = getExpr(fixEquation(str));
                                    // An empty result, from a rejected formula or a failed query,
                                    // returns from doWork. Frames not yet processed keep their old
                                    // prices, and frames already written keep their new ones.
                                    if (txt == null || txt.Equals("")) {
                                        return;
                                    }

                                    // Forces exactly two decimals by padding or truncating,
                                    // without rounding: "37" and "37." become "37.00", "37.5"
                                    // becomes "37.50", and "37.456" becomes "37.45".
                                    int lastDex = txt.IndexOf('.');
                                    if (lastDex == -1) {
                                        txt += ".00";
                                    } else if (lastDex == txt.Length - 1) {
                                        txt += "00";
                                    } else if (lastDex == txt.Length - 2) {
                                        txt += "0";
                                    } else if (lastDex < txt.Length - 3) {
                                        txt = txt.Substring(0, lastDex + 3);
                                    }
                                    inv[i].sprice = VelteRix.BasicUtilities.getMoneyValue(txt);
                                }
                                // The frame already has a cniframeid here, so createFrame issues
                                // an update. Its success flag is not checked.
                                createFrame(inv[i]);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first matching catalog row as a Frame. It returns null when the query fails
        /// or no row matches on fpcid or upc.
        /// </summary>
        public Frame getFrameFromUPCCD(long upc) {
            String query = "select upc, fpcid, man, collection, style, color, material,pg,eye, dbl,tmpls, a, b, ed, fcwprice,lcolor,bridge,edangle,circ,gender,age,rt,fshape,country,mansku,year from frameupccd where fpcid=" + upc + " or upc=" + upc;
            MySqlDataReader dr = runQuery(query);
            if (dr == null || !dr.Read()) {
                if (dr != null) {
                    dr.Close();
                }
                return null;
            }
            Frame f = getFrameUPC(dr);
            dr.Close();
            return f;
        }
        /// <summary>
        /// Inserts when cniframeid is 0 and updates by id otherwise. It returns true only when the
        /// statement reports exactly one affected row, and runUpdate returns 0 after its retries
        /// fail.
        /// </summary>
        public bool createFrame(Frame f) {
            string query = null;
            if (f.cniframeid == 0) {
                query = "insert into cniframes (quantity,upc,xml,frame_is_deleted) values (" + f.getQuant(1) + "," + f.UpcNum + "," + validateStr(f.getXML()) + "," + getBool(f.isDeleted) + ")";
            } else {
                query = "update cniframes set quantity=" + f.getQuant(1) + ", upc=" + f.UpcNum + ", xml=" + validateStr(f.getXML()) + ", frame_is_deleted=" + getBool(f.isDeleted) + " where cniframeid=" + f.cniframeid;
            }
            if (runUpdate(query) != 1) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Maps one catalog row to a Frame. The UPC falls back to column 1 when column 0 is zero.
        /// The secondary fields are joined into a notes string such as "Bridge:18, ED:52".
        /// </summary>
        private Frame getFrameUPC(MySqlDataReader dr) {
            long upc = dr.GetInt64(0);
            if (upc == 0) {
                upc = dr.GetInt64(1);
            }
            string man = getString(dr, 2);
            string style = getString(dr, 3);
            string color = getString(dr, 4);
            string lcolor = getString(dr, 5);
            string material = getString(dr, 6);
            string pg = getString(dr, 7);
            string eye = getString(dr, 8);
            string dbl = getString(dr, 9);
            string tmpls = getString(dr, 10);
            string a = getString(dr, 11);
            string b = getString(dr, 12);
            string country = getString(dr, 17);
            // The price text is converted to a whole number of hundredths by getLongFromFloat, the
            // unit doWork compares against inventory bbprice.
            long bbprice = getLongFromFloat(getString(dr, 14));
            string laColor = getString(dr, 15);
            string Bridge = getString(dr, 16);
            string ED = getString(dr, 13);
            string Circ = getString(dr, 18);
            string gender = getString(dr, 19);
            string Age = getString(dr, 20);
            string RT = getString(dr, 21);
            string Fshape = getString(dr, 22);
            string Country = getString(dr, 23);
            string ManSKU = getString(dr, 24);
            string Year = getString(dr, 25);
            StringBuilder sb = new StringBuilder();
            addNotes(sb, "LensColor:", laColor);
            addNotes(sb, "Bridge:", Bridge);
            addNotes(sb, "ED:", ED);
            addNotes(sb, "Circ:", Circ);
            addNotes(sb, "Age:", Age);
            addNotes(sb, "RT:", RT);
            addNotes(sb, "F Shape:", Fshape);
            addNotes(sb, "Country:", Country);
            addNotes(sb, "Man SKU:", ManSKU);
            addNotes(sb, "Year:", Year);
            string notes = sb.ToString();
            // Each added note starts with ", ", so any non-empty result is longer than 2 and loses
            // that leading separator here.
            if(notes.Length > 2) {
                notes = notes.Substring(2);
            }
            return new Frame(0, 0, 0, bbprice, 0, upc, man, style, color, lcolor, material, pg, eye, dbl, tmpls, a, b, country, notes, "", "", false, gender);
        }
        /// <summary>
        /// Null or empty values are left out, so absent fields add no label to the notes.
        /// </summary>
        private void addNotes(StringBuilder sb, String label, String value) {
            if(value != null && !String.Equals(value, "")) {
                sb.Append(", " + label + value);
            }
        }

        #region Else
        /// <summary>
        /// Loads the stored sale price formulas: the ini_files row with fid 15, read as a single
        /// field. checkBox2_CheckedChanged uses field 0.
        /// </summary>
        public string[][] readInventoryDefaults() {
            return readIniFile(15, 1);
        }
        /// <summary>
        /// Returns "" when the query fails or no row exists, and null when the data column itself
        /// is NULL.
        /// </summary>
        public string getINIdata(int fid) {
            string query = "select data from ini_files where fid=" + fid;
            MySqlDataReader dr = runQuery(query);
            if (dr == null || !dr.Read()) {
                if (dr != null) {
                    dr.Close();
                }
                return ""; 
            }
            string data = getString(dr, 0);
            dr.Close();
            return data;
        }
        /// <summary>
        /// Splits the stored text into lines of the form "id,value" and groups values by numeric
        /// id. The value is read at a fixed offset, 2 for one-digit ids and 3 for two-digit ids;
        /// for example, "0,L*2" adds "L*2" to field 0.
        /// </summary>
        private string[][] readIniFile(int fid, int num_fields) {
            //have to watch out when something starts with the integer value that we are looking for, so we set it to the 1 + numbers of chars in the string +, 
            //[1 if 2 digits] and then the correct number will be 5 chars in front of it
            try {
                string inidata = getINIdata(fid);
                if (inidata == null) {
                    inidata = "";
                }
                StringReader sr = new StringReader(inidata);
                List<String>[] values = new List<string>[num_fields];
                string line = string.Empty;
                while ((line = sr.ReadLine()) != null) {
                    try {
                        if (String.IsNullOrEmpty(line)) {
                            continue;
                        }
                        int id = Int32.Parse(line.Substring(0, line.IndexOf(',')));
                        if (id >= values.Length) {
                            //fid does not have a value, read next line
                            line = sr.ReadLine();
                        }
                        if (id < values.Length) {
                            if (values[id] == null) {
                                values[id] = new List<string>();
                            }
                            if (id < 10) {
                                values[id].Add(line.Substring(2));
                            } else {
                                values[id].Add(line.Substring(3));
                            }
                        }
                    } catch (Exception) {
                        line = sr.ReadLine();
                    }
                }
                sr.Close();
                // Fields with no lines get empty arrays rather than null. An exception anywhere
                // instead returns an array whose entries are all null.
                string[][] rtn = new string[num_fields][];
                for (int i = 0; i < num_fields; i++) {
                    if (values[i] == null) {
                        rtn[i] = new string[] { };
                        continue;
                    }
                    rtn[i] = values[i].ToArray();
                }
                return rtn;
            } catch(Exception) {}
            return new string[num_fields][];
        }
        /// <summary>
        /// Turns decimal text into hundredths, truncating extra digits: "12" and "12." become 1200,
        /// "12.5" becomes 1250, and "12.345" becomes 1234. Null or empty gives 0. Non-numeric text
        /// throws FormatException.
        /// </summary>
        public long getLongFromFloat(string fl) {
            if (String.IsNullOrEmpty(fl)) {
                return 0;
            }
            int len = fl.Length;
            int pos = fl.IndexOf('.');
            if (pos == -1) {
                return long.Parse(fl) * 100;
            }
            if (len == pos || len - 1 == pos) {
                return long.Parse(fl.Substring(0, pos)) * 100;
            }
            long dollars = long.Parse(fl.Substring(0, pos)) * 100;
            string cents = fl.Substring(pos + 1);
            if (cents.Length == 1) {
                cents += "0";
            } else if (cents.Length > 2) {
                cents = cents.Substring(0, 2);
            }
            dollars += long.Parse(cents);
            return dollars;
        }
        /// <summary>
        /// Produces the MySQL literal 1 or 0 for boolean columns.
        /// </summary>
        public static char getBool(bool val) {
            if (val)
                return '1';
            return '0';
        }
        /// <summary>
        /// Has MySQL evaluate the text as a SELECT and returns the first column as a string. In
        /// doWork the text has already passed fixEquation. It returns "" when the query fails or
        /// yields no row.
        /// </summary>
        public string getExpr(String text) {
            string query = "select " + text;
            MySqlDataReader dr = runQuery(query);
            if (dr == null || !dr.Read()) {
                if (dr != null) {
                    dr.Close();
                }
                return ""; 
            }
            string something = getString(dr, 0);
            dr.Close();
            return something;
        }
        /// <summary>
        /// Returns every frame, or only those not deleted when getDeleted is false. Rows that fail
        /// to convert are skipped one by one, and any other error returns an empty array rather
        /// than null.
        /// </summary>
        public Frame[] getAllFrames(bool getDeleted) {
            try {
                string query = "select cniframeid, quantity, upc, frame_is_deleted, xml from cniframes";
                if (!getDeleted) {
                    query += " where frame_is_deleted = 0";
                }
                MySqlDataReader dr = runQuery(query);
                if (dr == null || !dr.Read()) {
                    if (dr != null) {
                        dr.Close();
                    }
                    return new Frame[]{};
                }
                List<Frame> frames = new List<Frame>();
                do {
                    try {
                        Frame f = getFrame(dr);
                        f.itemType = normeto.libs.InventoryItemType.Frame;
                        frames.Add(f);
                    } catch(Exception) { }
                } while (dr.Read());
                dr.Close();
                return frames.ToArray();
            } catch (Exception) { }
            return new Frame[]{};
        }
        //runs the query of the set conn
        private MySqlDataReader runQuery(string query) {
            MySqlCommand cmd = new MySqlCommand(query, con);
            try {
                
                con.Close();
                con.Open();
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            } catch (Exception) {
                return null;
            }
        }
        /// <summary>
        /// Maps SQL NULL to a C# null, so callers can test for null instead of DBNull.
        /// </summary>
        public static string getString(MySqlDataReader dr, int i) {
            if (dr[i] == null || dr.IsDBNull(i)) {
                return null;
            }
            return dr.GetString(i); 
        }
        /// <summary>
        /// Reads by position, so the columns must stay in the order of the SELECT in getAllFrames.
        /// </summary>
        public Frame getFrame(MySqlDataReader dr) {
            int cniframeid = dr.GetInt32(0);
            int quantity = dr.GetInt32(1);
            long upc = dr.GetInt64(2);
            bool frame_is_deleted = dr.GetBoolean(3);
            return new Frame(cniframeid, quantity, upc, frame_is_deleted, getString(dr, 4));
        }
        #endregion
        /// <summary>
        /// Strips spaces and allows only digits, the four arithmetic operators, '.', ',',
        /// parentheses and the calls round( and ceil(. Those two calls are swapped for '|' and '@'
        /// during the check so their letters pass, which is why a formula already containing '|' or
        /// '@' is rejected first. For example, "round(24.00 * 2, 0)" passes as "round(24.00*2,0)".
        /// Any rejection shows a message and returns "".
        /// </summary>
        public static string fixEquation(String text) {
            text = text.Replace(" ", "");
            if (text.IndexOf('|') != -1) {
                MessageBox.Show("Invalid Character '|'");
                return "";
            }
            if (text.IndexOf('@') != -1) {
                MessageBox.Show("Invalid Character '@'");
                return "";
            }
            text = text.Replace("round(", "|");
            text = text.Replace("ceil(", "@");
            char[] validChars = text.ToCharArray();
            foreach (char c in validChars) {
                if (!char.IsDigit(c) && c != '+' && c != '-' && c != '*' && c != '/' && c != '.' && c != '|' && c != '(' && c != ')' && c != '@' && c != ',') {
                    MessageBox.Show("Invalid Character '" + c + "'");
                    return "";
                }
            }
            text = text.Replace("|", "round(");
            text = text.Replace("@", "ceil(");
            return text;
        }
        /// <summary>
        /// Builds one insert per catalog record. fpcid and upc go in as bare numbers; every other
        /// field is quoted and escaped by validateStr. It returns true only when exactly one row is
        /// inserted.
        /// </summary>
        private bool createFrameUPCD(FrameUPCCD fu) {
            string insertString = "insert into frameupccd (fpcid,upc,frameid,style,color,color_code,lcolor,lcolor_code,eye,bridge,tmpls,dbl,a,b,edangle,circ,ed,fprice,fthprice,ftpprice,fcwprice,man,brand,collection,gender,age,status,pg,rt,material,fshape,new_fr,pchanged,country,mansku,year) values (" + fu.fpcid + "," + fu.upc + "," + validateStr(fu.frameid) + "," + validateStr(fu.style) + "," + validateStr(fu.color) + "," + validateStr(fu.color_code) + "," + validateStr(fu.lcolor) + "," + validateStr(fu.lcolor_code) + "," + validateStr(fu.eye) + "," + validateStr(fu.bridge) + "," + validateStr(fu.tmpls) + "," + validateStr(fu.dbl) + "," + validateStr(fu.a) + "," + validateStr(fu.b) + "," + validateStr(fu.edangle) + "," + validateStr(fu.circ) + "," + validateStr(fu.ed) + "," + validateStr(fu.fprice) + "," + validateStr(fu.fthprice) + "," + validateStr(fu.ftpprice) + "," + validateStr(fu.fcwprice) + "," + validateStr(fu.man) + "," + validateStr(fu.brand) + "," + validateStr(fu.collection) + "," + validateStr(fu.gender) + "," + validateStr(fu.age) + "," + validateStr(fu.status) + "," + validateStr(fu.pg) + "," + validateStr(fu.rt) + "," + validateStr(fu.material) + "," + validateStr(fu.fshape) + "," + validateStr(fu.new_fr) + "," + validateStr(fu.pchanged) + "," + validateStr(fu.country) + "," + validateStr(fu.mansku) + "," + validateStr(fu.year) + ")";
            if (runUpdate(insertString) != 1) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Finds the main ini file, checking in turn the assembly folder, the Windows system folder
        /// and two fixed Program Files paths. The first existing path is cached in pinifile. If
        /// none exists, it shows a message and creates an empty file in the assembly folder.
        /// </summary>
        public static string inifile {
            set {
                pinifile = value;
            }
            get {
                
                if (pinifile != null) {//save time
                    return pinifile; //value previously saved
                }
                pinifile = rootDir + "\\insight.ini";
                if (!File.Exists(pinifile)) {
                    string systemdir = System.Environment.SystemDirectory;
                    // Assigning through the setter updates pinifile, so the File.Exists check
                    // below tests the system folder path.
                    inifile = systemdir + "\\insight.ini";
                    if (!File.Exists(pinifile)) {
                        //check for place in folder
                        pinifile = "c:\\Program Files\\GarteLix\\insight.ini";
                        if (!File.Exists(pinifile)) {
                            //check for place in folder
                            pinifile = "c:\\Program Files (x86)\\GarteLix\\insight.ini";
                            if (!File.Exists(pinifile)) {
                                //create a new file
                                pinifile = rootDir + "\\insight.ini";
                                Console.WriteLine("Server Not Found. Missing INI File");
                                MessageBox.Show("Server Not Found.", "Missing INI File");
                                File.Create(pinifile);
                            }
                        }
                    }
                }
                return pinifile;
            }
        }
        /// <summary>
        /// Opens the connection if it is not open, runs the statement and returns the rows
        /// affected. On an exception it reopens the connection and calls itself again. runcount
        /// allows five attempts in all before returning 0.
        /// </summary>
        private int runUpdate(String update) {
            try {
                if (con.State != ConnectionState.Open) {
                    try {
                        if (con.State != ConnectionState.Closed) {
                            con.Close();
                        }
                    } catch (Exception) { }
                    con.Open();
                }
                MySqlCommand cmd = new MySqlCommand(update, con);
                int rows_affected = cmd.ExecuteNonQuery();
                runcount = 0;
                return rows_affected;
            } catch (Exception) {
                runcount++;
                con.Close();
                con.Open();
                if (runcount < 5) {
                    return runUpdate(update);
                }
            }
            return 0;
        }
        #region Validate String
        /// <summary>
        /// Default form: trims the text and wraps it in single quotes, with no % wildcards.
        /// </summary>
        public static string validateStr(string test) {
            return validateStr(test, false, false);
        }
        public static string validateStr(string test, bool dontAddQuotes) {
            return validateStr(test, false, false, true, dontAddQuotes);
        }
        public static string validateStr(string test, bool addPercentageBack, bool addPercentageFront) {
            return validateStr(test, addPercentageBack, addPercentageFront, true);
        }
        public static string validateStr(string test, bool addPercentageBack, bool addPercentageFront, bool trim) {
            return validateStr(test, addPercentageBack, addPercentageFront, trim, false);
        }
        /// <summary>
        /// Turns text into a MySQL string literal. Null becomes the bare word null. Backslash,
        /// apostrophe and the two typographic single quotes get a backslash before them. Backslash
        /// is handled first so the escapes added for the others are not doubled. Example: " O'Neil
        /// " becomes 'O\'Neil'. The % options wrap the text for LIKE patterns.
        /// </summary>
        public static string validateStr(string test, bool addPercentageBack, bool addPercentageFront, bool trim, bool dontAddQuotes) {
            if (test == null)
                return "null";
            char[] invalidChars = { '\\', '\'', '’', '‘' };
            for (int i = 0; i < invalidChars.Length; i++) {
                if (test.IndexOf(invalidChars[i]) != -1) {
                    test = test.Replace(invalidChars[i].ToString(), "\\" + invalidChars[i].ToString());
                }
            }
            if (trim) {
                test = test.Trim();
            }
            StringBuilder sb = new StringBuilder(test);
            if (addPercentageFront) {
                sb.Insert(0, '%');
            }
            if (addPercentageBack) {
                sb.Append('%');
            }
            if (!dontAddQuotes) {
                sb.Insert(0, '\'').Append('\'');
            }
            return sb.ToString();
        }
        #endregion
        /// <summary>
        /// getInt and getShort treat blank text as 0 but throw on other unparsable text.
        /// </summary>
        public int getInt(String line) {
            line = line.Trim();
            if (line.Equals("")) {
                return 0;
            }
            return Int32.Parse(line);
        }
        /// <summary>
        /// Unlike getInt, unparsable text also yields 0, because the TryParse result is ignored and
        /// rtn is then 0.
        /// </summary>
        public long getLong(String line) {
            line = line.Trim();
            if (line.Equals("")) {
                return 0;
            }
            long rtn = 0;
            long.TryParse(line, out rtn);
            return rtn;
        }
        public short getShort(String line) {
            line = line.Trim();
            if (line.Equals("")) {
                return 0;
            }
            return short.Parse(line);
        }
        /// <summary>
        /// Parses one fixed-width catalog record into a FrameUPCCD by cutting consecutive fields of
        /// set widths, each trimmed. Lines shorter than 600 characters return null and are not
        /// counted. The fields before year end at character 654, so a line of 600 to 653 characters
        /// throws inside the try and also returns null.
        /// </summary>
        public FrameUPCCD getFUCD(string line) {
            try { 
                if (line.Length < 600) {
                    return null;
                }


                int start = 0;
                int end = 14;
                // start/end advance by each field's width. For example, fpcid is characters 0–13,
                // upc 14–27 and frameid 28–35, so changing one width shifts every later field.
                long fpcid = getLong(line.Substring(start, end - start));
                start = end;
                end += 14;
                long upc = getLong(line.Substring(start, end - start));
                start = end;
                end += 8;
                string frameid = line.Substring(start, end - start).Trim();
                start = end;
                end += 50;
                string man = line.Substring(start, end - start).Trim();
                start = end;
                end += 50;
                string collection = line.Substring(start, end - start).Trim();
                start = end;
                end += 20;
                string style = line.Substring(start, end - start).Trim();
                start = end;
                end += 50;
                string color = line.Substring(start, end - start).Trim();
                start = end;
                end += 20;
                string lcolor = line.Substring(start, end - start).Trim();
                start = end;
                end += 3;
                string eye = line.Substring(start, end - start).Trim();
                start = end;
                end += 10;
                string bridge = line.Substring(start, end - start).Trim();
                start = end;
                end += 10;
                string tmpls = line.Substring(start, end - start).Trim();
                start = end;
                end += 10;
                string dbl = line.Substring(start, end - start).Trim();
                start = end;
                end += 5;
                string a = line.Substring(start, end - start).Trim();
                start = end;
                end += 5;
                string b = line.Substring(start, end - start).Trim();
                start = end;
                end += 5;
                string circ = line.Substring(start, end - start).Trim();
                start = end;
                end += 6;
                string ed = line.Substring(start, end - start).Trim();
                start = end;
                end += 5;
                string edAngle = line.Substring(start, end - start).Trim();
                start = end;
                end += 7;
                string fprice = line.Substring(start, end - start).Trim();
                start = end;
                end += 6;
                string fthprice = line.Substring(start, end - start).Trim();
                start = end;
                end += 6;
                string ftpprice = line.Substring(start, end - start).Trim();
                start = end;
                end += 7;
                string fcwprice = line.Substring(start, end - start).Trim();
                start = end;
                end += 50;
                string material = line.Substring(start, end - start).Trim();
                start = end;
                end += 50;
                string fg = line.Substring(start, end - start).Trim();
                start = end;
                end += 50;
                string rt = line.Substring(start, end - start).Trim();
                start = end;
                end += 10;
                string brand = line.Substring(start, end - start).Trim();
                start = end;
                end += 15;
                string eyewt = line.Substring(start, end - start).Trim();
                start = end;
                end += 1;
                string status = line.Substring(start, end - start).Trim();
                start = end;
                end += 15;
                string pg = line.Substring(start, end - start).Trim();
                start = end;
                end += 25;
                string fshape =  line.Substring(start, end - start).Trim();
                start = end;
                end += 50;
                string new_fr = line.Substring(start, end - start).Trim();
                start = end;
                end += 15;
                string pchanged = line.Substring(start, end - start).Trim();
                start = end;
                end += 1;
                string gender = line.Substring(start, end - start).Trim();
                start = end;

                end += 1;
                string age = line.Substring(start, end - start).Trim();
                start = end;
                end += 30;
                string country = line.Substring(start, end - start).Trim();
                start = end;
                end += 30;
                string mansku = line.Substring(start, end - start).Trim();
                start = end;
                end += 4;
                // year takes the whole rest of the line rather than a fixed width, trimmed.
                string year = line.Substring(start).Trim();

                return new FrameUPCCD(fpcid, upc, frameid, man, collection, style, color, lcolor, eye, bridge, tmpls, dbl, a, b, circ, ed, edAngle, fprice, fthprice, ftpprice, fcwprice, material, fg, rt, brand, eyewt, status, pg, fshape, new_fr, pchanged, gender, age, country, mansku, year);
            } catch (Exception) { }
            return null;
        }
        /// <summary>
        /// Double-clicking the status label reveals the folder browse link.
        /// </summary>
        private void label1_DoubleClick(object sender, EventArgs e) {
            linkLabel1.Visible = true;
        }

        /// <summary>
        /// Adds the chosen folder, with a trailing backslash, to the drive list, selects it and
        /// starts the import at once. Cancelling switches the source back to the drive option.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            DialogResult ok = dlg.ShowDialog();
            if (DialogResult.OK.Equals(ok)) {
                comboBox1.Items.Add(dlg.SelectedPath + "\\");
                comboBox1.SelectedIndex = comboBox1.Items.Count - 1;
                button4_Click(null, null);
            } else {
                radioButton1.Checked = true;
            }
        }

        private void importZenvedexUPCCD_Load(object sender, EventArgs e) {

        }

        /// <summary>
        /// Loads the saved formulas on the first toggle only. An entry starting with "*" becomes
        /// the selection. It then calls checkBox1_CheckedChanged so checkBox3's visibility follows
        /// both update options.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e) {
            if (comboBox5.Items.Count == 0) {
                loadComboBox(readInventoryDefaults()[0], comboBox5, true);
            }
            comboBox5.Enabled = checkBox2.Checked;
            checkBox1_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Extracts the chosen archive on its own worker through doWork2, reusing progChange for
        /// status text. workCompleted2 then starts the import. Cancelling switches back to the
        /// drive option.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "zip files (*.zip)|*.zip|All files (*.*)|*.*";
            DialogResult ok = dlg.ShowDialog();
            if (DialogResult.OK.Equals(ok)) {
                this.Enabled = false;
                zipFile = dlg.FileName;
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(doWork2);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted2);
                bw.WorkerReportsProgress = true;
                bw.ProgressChanged += new ProgressChangedEventHandler(progChange);
                bw.RunWorkerAsync();
            } else {
                radioButton1.Checked = true;
            }
        }
        /// <summary>
        /// Extracts into upcdata beside the executable after deleting any earlier copy. A failed
        /// delete only shows a message, and extraction still runs.
        /// </summary>
        public void doWork2(object sender, DoWorkEventArgs e) {
            BackgroundWorker bw = (BackgroundWorker)sender;
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/upcdata";
            bw.ReportProgress(10, "Creating Folder " + dir);
            if (Directory.Exists(dir)) {
                try {
                    Directory.Delete(dir, true);
                } catch (Exception) {
                    MessageBox.Show("Error Deleting Folder " + dir);
                }
            }
            bw.ReportProgress(10, "Unzipping File " + zipFile);
            // Folder structure is kept, so the archive's catalog folder, or a single wrapping
            // folder around it, is recreated for button4_Click's search.
            unZipFiles(zipFile, dir, null, false, true, bw);
        }
        /// <summary>
        /// Streams each archive entry to disk and returns the paths written. It skips directory
        /// entries, any entry whose name contains ".ini", and entries that would resolve outside
        /// outputFolder. On any exception it shows a message and returns the files written so far.
        /// </summary>
        public static List<string> unZipFiles(string zipPathAndFile, string outputFolder, string password, bool deleteZipFile, bool keepFolderStructure, BackgroundWorker bw) {
            List<string> files = new List<string>();
            try {
                ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(zipPathAndFile));
                if (password != null && password != string.Empty) {
                    s.Password = password;
                }
                ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null) {
                    string directoryName = outputFolder;
                    string fileName = Path.GetFileName(theEntry.Name);
                    if (directoryName != "")
                        Directory.CreateDirectory(directoryName);
                    if (fileName != String.Empty && theEntry.Name.IndexOf(".ini") < 0) {
                        String fileToWrite = directoryName + "\\";

                        if (keepFolderStructure) {
                            fileToWrite += theEntry.Name;
                        } else {
                            fileToWrite += theEntry.Name.Substring(theEntry.Name.LastIndexOf('/') + 1);
                        }
                        // Removes a space that directly follows a path separator, such as in
                        // "upcdata\ M1.UPC".
                        fileToWrite = fileToWrite.Replace("\\ ", "\\");
                        if (!isInsideFolder(fileToWrite, directoryName)) {
                            continue;
                        }
                        string newDirectoryName = Path.GetDirectoryName(fileToWrite);
                        if (!Directory.Exists(newDirectoryName)) {
                            Directory.CreateDirectory(newDirectoryName);
                        }
                        if (bw != null) {
                            bw.ReportProgress(0, "Extracting to Folder " + newDirectoryName);
                        }
                        FileStream streamWriter = File.Create(fileToWrite);

                        // Copies the current entry in 2048-byte chunks until Read returns 0, which
                        // marks the end of that entry.
                        int size = 2048;
                        byte[] data = new byte[2048];
                        while (true) {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0) {
                                streamWriter.Write(data, 0, size);
                            } else {
                                break;
                            }
                        }
                        streamWriter.Close();
                        files.Add(fileToWrite);
                    }
                }
                s.Close();
                if (deleteZipFile) {
                    try {
                        File.Delete(zipPathAndFile);
                    } catch (Exception) { }
                }
                return files;
            } catch (Exception) {
                CustomMessageBox.ShowBox("File Inaccessible", "The file is unable to be accessed or read. Please make sure another application isn't currently accessing the file.");
                return files;
            }
        }
        private static bool isInsideFolder(string path, string folder) {
            try {
                string basePath = Path.GetFullPath(folder + "\\");
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            } catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// Selects the extraction folder and starts the normal import. Whether extraction produced
        /// anything is checked only by button4_Click's directory test.
        /// </summary>
        public void workCompleted2(object sender, RunWorkerCompletedEventArgs e) {
            this.Enabled = true;
            comboBox1.Items.Add(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\upcdata\\");
            comboBox1.SelectedIndex = comboBox1.Items.Count - 1;
            button4_Click(null, null);
        }

        /// <summary>
        /// Choosing the folder source opens the browse dialog immediately.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e) {
            if (radioButton2.Checked) {
                linkLabel1_LinkClicked(sender, null);
            }
        }

        /// <summary>
        /// Choosing the zip source opens the file dialog immediately.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e) {
            if (radioButton3.Checked) {
                linkLabel2_LinkClicked(sender, null);   
            }
        }

        /// <summary>
        /// checkBox3 is shown only when at least one inventory update option is on. doWork builds
        /// the price map only when the box is both visible and checked.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
            checkBox3.Visible = checkBox1.Checked || checkBox2.Checked;
        }

        #region Helper Methods
        public static void loadComboBox(string[] data, System.Windows.Forms.ComboBox cb) {
            loadComboBox(data, cb, true);            
        }
        /// <summary>
        /// Adds each entry to the combo box. An entry with a leading "*" is added without it and,
        /// when add is true, selected; if several are starred, the last one stays selected.
        /// </summary>
        public static void loadComboBox(string[] data, System.Windows.Forms.ComboBox cb, bool add) {
            if (data != null) {
                for (int i = 0; i < data.Length; i++) {
                    string name = data[i];
                    if (name.StartsWith("*")) {
                        name = name.Substring(1);
                        cb.Items.Add(name);
                        if (add) {
                            cb.SelectedItem = name;
                        }
                    } else {
                        cb.Items.Add(name);
                    }
                }
            }
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.CheckBox checkBox3;

        /// <summary>
        /// Disposes the designer container together with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the controls. checkBox1 starts checked, comboBox5 starts disabled, and both
        /// browse links start hidden; the radio handlers call the link handlers directly.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(importZenvedexUPCCD));
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button4 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(21, 93);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(194, 21);
            this.comboBox1.TabIndex = 8;
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.button4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(55, 243);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(160, 29);
            this.button4.TabIndex = 9;
            this.button4.Text = " Import Data";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(1, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(392, 56);
            this.label1.TabIndex = 7;
            this.label1.Text = "Importing a Zenvedex UPC CD will slow down the server.   It is highly recommended to run this utility with no other stations are accessing the database.";
            this.label1.DoubleClick += new System.EventHandler(this.label1_DoubleClick);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(16, 300);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(272, 176);
            this.textBox1.TabIndex = 11;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(268, 85);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(74, 13);
            this.linkLabel1.TabIndex = 12;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Browse Folder";
            this.linkLabel1.Visible = false;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(24, 177);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(191, 17);
            this.checkBox1.TabIndex = 13;
            this.checkBox1.Text = "update Existing Inventory List Price";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(24, 195);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(196, 17);
            this.checkBox2.TabIndex = 14;
            this.checkBox2.Text = "update Existing Inventory Sale Price";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // comboBox5
            // 
            this.comboBox5.Enabled = false;
            this.comboBox5.Location = new System.Drawing.Point(226, 193);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(152, 21);
            this.comboBox5.TabIndex = 35;
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(268, 101);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(79, 13);
            this.linkLabel2.TabIndex = 36;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Browse Zip File";
            this.linkLabel2.Visible = false;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(4, 71);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(227, 17);
            this.radioButton1.TabIndex = 37;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Import ZENVEDEX UPC CD (Select Drive Below)";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(4, 120);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(142, 17);
            this.radioButton2.TabIndex = 38;
            this.radioButton2.Text = "Import ZENVEDEX UPC Folder";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(4, 143);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(147, 17);
            this.radioButton3.TabIndex = 39;
            this.radioButton3.Text = "Import ZENVEDEX UPC Zip File";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(23, 215);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(184, 17);
            this.checkBox3.TabIndex = 40;
            this.checkBox3.Text = "Use Max Memory (faster updates)";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // importZenvedexUPCCD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 284);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.comboBox5);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBox2);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "importZenvedexUPCCD";
            this.Text = "Import Frame Zenvedex UPC CD 2.7";
            this.Load += new System.EventHandler(this.importZenvedexUPCCD_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
