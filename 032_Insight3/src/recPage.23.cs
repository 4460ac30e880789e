/*
 * Exchanges patient data with outside programs through the file system. sendDigitalOpto writes a
 * patient and history XML file, filling history tags from field queries resolved by
 * getDigitalOptValue and escaped by makevalidxml. noahTimerCheck polls for an import file named by
 * the account id and hands it to noahImportFile_Changed, which turns embedded images and audiogram
 * or impedance JSON into page fields through setFields and picture boxes through
 * createImageSetFid. returnLux files away the images, PDFs and XML returned by the rl window. The
 * account id, the comps array, the noah timer, watcher and running flag, and the noahFids layout
 * string are the state these paths share.
 */
namespace Insight3
{
    using normeto.audio.himsa;
    using normeto.libs;
    using normeto.opti.cooldoc;
    using normeto.opti.utilities;
    using CNI_Interface;
    using Callaren;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
    {
        /// <summary>
        /// Account id used to name the import and export files and to attach every imported image
        /// or file to the patient.
        /// </summary>
        private int acctid;
        /// <summary>
        /// Read by hasPreviousMedComp, which compares each entry's date with today.
        /// </summary>
        private MedComp[] comps;
        /// <summary>
        /// Diagnosis code cache, loaded on the first getDiagCodes call and reused for every later
        /// search.
        /// </summary>
        private DiagCode[] dc;
        /// <summary>
        /// Holds the parsed values of the lux XML file being processed; returnLux resets it to a
        /// single entry per matched field and clears it when the import ends.
        /// </summary>
        private List<MachineFieldsMemory> listMachineFieldsMemory;
        private static System.Drawing.Point p;
        /// <summary>
        /// Only its InvokeRequired is read here, to decide whether noahImportFile_Changed must
        /// re-run itself on the UI thread.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;

        /// <summary>
        /// Resolved lazily in noahTimerCheck from the ini value, with a fixed folder used when that
        /// value is empty.
        /// </summary>
        private string noahDir;
        /// <summary>
        /// Initialization vector applied to the AES instance in Encrypt, together with BlockSize.
        /// </summary>
        private readonly byte[] IV;
        private readonly int BlockSize;

        /// <summary>
        /// Number of retries noahTimerCheck has already scheduled; once it exceeds 5 the polling
        /// stops with a message.
        /// </summary>
        private int noahcount;
        /// <summary>
        /// One-shot retry timer; each check disposes the previous one, and noahImportFile_Changed
        /// disposes it once the file is being handled so no retry fires afterwards.
        /// </summary>
        private System.Threading.Timer noahTimer;
        private recPage_lux rl;
        /// <summary>
        /// Semicolon-separated groups of comma-separated field ids; index 0 holds image targets, 1
        /// tympanogram image targets, and 2 to 11 audiogram and impedance targets, as decoded in
        /// noahImportFile_Changed.
        /// </summary>
        private string noahFids;
        /// <summary>
        /// Checks only proceed while this is non-null; a completed import disables and clears it,
        /// which also ends the polling.
        /// </summary>
        private FileSystemWatcher noahImportFile;
        /// <summary>
        /// Re-entry guard so that watcher events or timer checks arriving during an import are
        /// ignored.
        /// </summary>
        private bool noahrunning;
        /// <summary>
        /// Part of the temp image name built in createImageSetFid.
        /// </summary>
        private int imagecount;

        /// <summary>
        /// Returns the Base64 of the AES encryption of the UTF-16 bytes of text; the key is the MD5
        /// hash of the UTF-16 passcode, 16 bytes, so AES-128 is used. An empty or null passcode
        /// gives an empty string.
        /// </summary>
        private string Encrypt(string text, string passcode)
        {
            if (string.IsNullOrEmpty(passcode)) return string.Empty;
            var clearBytes = System.Text.Encoding.Unicode.GetBytes(text);
            var cryptor = Aes.Create();
            var p = MD5.Create();
            cryptor.BlockSize = this.BlockSize;
            cryptor.Key = p.ComputeHash(System.Text.Encoding.Unicode.GetBytes(passcode));
            cryptor.IV = this.IV;

            using (var ms = new MemoryStream())
            {
                // The CryptoStream must be disposed before ms.ToArray so the final padded block is
                // flushed into ms; reading inside this using block would drop it.
                using (var cs = new CryptoStream(ms, cryptor.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(clearBytes, 0, clearBytes.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Each call replaces the previous timer. When the watcher exists and the file is missing
        /// it schedules itself again two seconds later. Starting from a count of 0, seven checks
        /// run before the message is shown.
        /// </summary>
        private void noahTimerCheck()
        {
            if (noahTimer != null) noahTimer.Dispose();
            noahTimer = null;
            var debug = NORMETOAdmin.getBoolIniVal("NoahDebug");

            if (debug) CustomMessageBox.ShowBox("Debug Noah", "Noah Timer Hit " + (noahcount + 1).ToString());
            if (noahDir == null)
            {
                noahDir = NORMETOAdmin.getIniValue("NoahDir");
                // Default listener folder used when no NoahDir ini value is set.
                if (string.IsNullOrEmpty(noahDir)) noahDir = "C:/RALNEDORListener";
            }
            // Expected file is <noahDir>/out/<acctid>.gpat, so account 42 waits for "out/42.gpat".
            var fileName = noahDir + "/out/" + acctid.ToString() + ".gpat";
            // With no watcher there is nothing to wait for and the check does nothing. When the
            // file already exists it is passed to noahImportFile_Changed with a synthesized
            // Changed event instead of waiting for the watcher.
            if (noahImportFile != null)
            {
                if (!System.IO.File.Exists(fileName))
                {
                    if (debug) CustomMessageBox.ShowBox("Debug Noah", "Waiting on File:" + fileName);
                    if (noahcount > 5)
                    {
                        CustomMessageBox.ShowBox("No Noah File Found, Please make sure RALNEDORListener is running.", "No File Created");
                        return;
                    }
                    noahcount++;
                    // A period of TimeSpan.Zero makes the timer fire once. The callback runs on a
                    // thread-pool thread, which is why noahImportFile_Changed marshals itself onto
                    // the UI thread.
                    noahTimer = new System.Threading.Timer(d => noahTimerCheck(), null, TimeSpan.FromSeconds(2), TimeSpan.Zero);
                }
                else noahImportFile_Changed(null, new FileSystemEventArgs(WatcherChangeTypes.Changed, Path.GetDirectoryName(fileName), Path.GetFileName(fileName)));
            }
        }

        /// <summary>
        /// Builds the whole document in memory, then writes it to a .tmp name and moves it onto
        /// path, so a program watching path only sees the finished file.
        /// </summary>
        private void sendDigitalOpto(string path, string fieldInfo)
        {
            // A failed delete is logged and shown to the user, and the method then carries on
            // building the file.
            if (System.IO.File.Exists(path))
            {
                try
                {
                    System.IO.File.Delete(path);
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                    MessageBox.Show("unable to delete.  " + path + "\r\n" + ex, "delete file error");
                }
            }
            FileInfo fi = new FileInfo(path);

            // Creates the target folder, including missing parents, before anything is written
            // there.
            if (!Directory.Exists(fi.Directory.FullName)) Directory.CreateDirectory(fi.Directory.FullName);

            var sb = new StringBuilder();
            AuditLog_RecordAction.AddWrapper passi = null;
            var pat = this.getPat(out passi);

            sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.AppendLine("<DocumentStart>");
            sb.AppendLine("<PAT>");
            sb.AppendLine("<PersonalInfo>");
            // A location id of 0 is changed to 1 on the patient object before it is written into
            // the Group and ExamSite tags.
            if (pat.locid == 0) pat.locid = 1;
            // f1 and v1 are parallel arrays of 15 entries each; tag f1[i] receives value v1[i], so
            // an insertion in one must be matched in the other. A missing birthday becomes
            // DateTime.MinValue and is written as 00010101; any sex other than M or F writes an
            // empty Gender.
            var f1 = new[] { "FirstName", "MiddleName", "LastName", "DateOfBirth", "Gender", "PreferredLanguage", "Group", "ExamSite", "SocialSecurityNumber", "DriversLicense", "Race", "Occupation", "Employer", "ReferredBy", "ExternalPatientId" };
            var v1 = new[] { pat.patient_first_name, pat.patient_middle_name, pat.patient_last_name, pat.birthday.GetValueOrDefault().ToString("yyyyMMdd"), pat.patient_sex == 'M' ? "Male" : pat.patient_sex == 'F' ? "Female" : "", getFieldVal(-44), pat.locid.ToString(), "Location " + pat.locid.ToString(), pat.getLast4SSN(), pat.getValue(Patient.pfields.drivers_license), this.getFieldVal(-29), pat.getValue(Patient.pfields.referral), pat.getValue(Patient.pfields.imported_id), pat.getReferral(), pat.acctid.ToString() };

            for (int i = 0; i < f1.Length; i++)
                sb.AppendLine(makevalidxml(v1[i], f1[i]));

            sb.AppendLine("</PersonalInfo>");
            sb.AppendLine("<HomeAddress>");
            sb.AppendLine(makevalidxml(pat.patient_address1 + " " + pat.patient_address2, "Address"));
            sb.AppendLine(makevalidxml(pat.patient_zip, "ZipCode"));
            sb.AppendLine(makevalidxml(pat.patient_city, "City"));
            sb.AppendLine(makevalidxml(pat.patient_state, "State"));
            sb.AppendLine("</HomeAddress><ContactInfo>");
            sb.AppendLine(makevalidxml(pat.getCellPhone(), "MobilePhone"));
            sb.AppendLine(makevalidxml(pat.patient_home_phone, "HomePhone"));
            sb.AppendLine(makevalidxml(pat.patient_work_phone, "WorkPhone"));
            sb.AppendLine(makevalidxml(pat.getEmailAddress(), "Email"));
            // Emergency contact tags are written only when the patient's is_responsible value is
            // exactly "1".
            if (pat.getValue(Patient.pfields.is_responsible) == "1")
            {
                AuditLog_RecordAction.AddWrapper records = null;
                sb.AppendLine(makevalidxml(pat.getBillName(ref records), "EmergencyContactName"));
                sb.AppendLine(makevalidxml(pat.getBillPhoneNum(), "EmergencyContactPhone"));
            }
            sb.AppendLine("</ContactInfo>");
            sb.AppendLine("</PAT><HIS><VisionHistoryDetails>");

            // Starts at index 1, so DigitalOptoFields[0] is never written. Indexes 1 to 14 fall in
            // VisionHistoryDetails and 15 onward in PersonalFamilyMedicalHistory.
            for (int i = 1; i < MedComp.DigitalOptoFields.Length; i++)
            {
                // The section switch happens before field 15 is written, and the LastExam tag goes
                // at the end of the vision section.
                if (i == 15)
                {
                    if (hasPreviousMedComp())
                    {
                        string filePath = exportPreviousMedRec(fi.Directory.FullName);
                        // Removes the export folder followed by "//" from the returned location; a
                        // location in any other form is written unchanged.
                        if (!string.IsNullOrEmpty(filePath)) sb.AppendLine("<LastExam>" + filePath.Replace(fi.Directory.FullName + "//", "") + "</LastExam>");
                    }
                    sb.AppendLine("</VisionHistoryDetails>");
                    sb.AppendLine("<PersonalFamilyMedicalHistory>");
                }
                // Index 34 takes the patient's race value directly instead of a field query.
                if (i == 34)
                {
                    sb.AppendLine(makevalidxml(pat.getValue(Patient.pfields.race), MedComp.DigitalOptoFields[i]));
                    continue;
                }
                // The query for each tag is read from fieldInfo under the same tag name; a tag
                // with no query, or a query that resolves to empty text, is written as a
                // self-closing element.
                string query = normeto.libs.CNIcomponent.getStrFromXML(fieldInfo, MedComp.DigitalOptoFields[i]);
                if (string.IsNullOrEmpty(query))
                {
                    sb.Append('<').Append(MedComp.DigitalOptoFields[i]).Append(" />").AppendLine();
                    continue;
                }
                var select = this.getDigitalOptValue(query);
                sb.AppendLine(string.IsNullOrEmpty(select) ? string.Concat("<", MedComp.DigitalOptoFields[i], " />") : this.makevalidxml(select, MedComp.DigitalOptoFields[i]));
            }
            sb.AppendLine("</PersonalFamilyMedicalHistory></HIS>").AppendLine();
            sb.AppendLine("</DocumentStart>").AppendLine();
            // Write-then-move step: the temp name is path with ".xml" replaced by ".tmp".
            System.IO.File.WriteAllText(path.Replace(".xml", ".tmp"), sb.ToString());
            System.IO.File.Move(path.Replace(".xml", ".tmp"), path);
        }

        /// <summary>
        /// True as soon as any entry's date differs from today's date; false when comps is null or
        /// empty or every entry is dated today. Each entry's date must have a value, since Value is
        /// read.
        /// </summary>
        private bool hasPreviousMedComp()
        {
            if (comps != null)
            {
                foreach (var comp in comps)
                {
                    System.DateTime compDate = System.DateTime.Today;
                    if (!compDate.Equals(comp.date.Value.Date)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Exports records through printAllMedRecsToPDF into folder and returns the first result's
        /// file location, or null when nothing was exported. top_click runs only after a successful
        /// export.
        /// </summary>
        private string exportPreviousMedRec(string folder)
        {
            var lastMedwithPath = this.printAllMedRecsToPDF(folder, true);
            if (lastMedwithPath == null || lastMedwithPath.Length == 0) return null;
            top_click(null, null);
            return lastMedwithPath[0].fileLocation;
        }

        /// <summary>
        /// look up the query and return the value associate to the row to provide the digital opto xml
        /// </summary>
        /// <param name="query">the pattern to match, found in the field xml of each item</param>
        /// <returns>the value that correlates to the xml query passed in</returns>
        private string getDigitalOptValue(string query)
        {
            // Example: with field 12 "YES", field 15 "daily" and field 20 "none", the query
            // "*12,Glasses;!15,Drops;20" gives "Glasses, Drops: daily, none".
            if (string.IsNullOrEmpty(query)) return "";
            string[] queries = query.Split(';');
            List<string> s = new List<string>();
            for (int i = 0; i < queries.Length; i++)
            {
                //if the yes/no is set to Yes, then add the contents after the comma
                if (queries[i].StartsWith("*"))
                {
                    //remove the *
                    queries[i] = queries[i].Substring(1);
                    // An entry with no comma carries no condition and is skipped.
                    int index = queries[i].IndexOf(',');
                    if (index == -1) continue;

                    int mid = -1;
                    if (int.TryParse(queries[i].Substring(0, index), out mid))
                    {
                        //check to see if it is yes
                        string val = getFieldVal(mid);
                        // The comparison is case-sensitive, so "Yes" or "yes" does not add
                        // anything.
                        if (val == "YES")
                        {
                            //add either the constant or the yes/no value
                            string sub = queries[i].Substring(index + 1);
                            int subid = 0;
                            if (int.TryParse(sub, out subid))
                                s.Add(getFieldVal(subid));
                            else s.Add(sub);
                        }
                    }
                    continue;
                }
                else if (queries[i].StartsWith("!"))
                {
                    //remove the !
                    queries[i] = queries[i].Substring(1);
                    int index = queries[i].IndexOf(',');
                    if (index == -1) continue;

                    int mid = -1;
                    if (int.TryParse(queries[i].Substring(0, index), out mid))
                    {
                        //check to see if it has a value
                        string val = getFieldVal(mid);
                        if (!string.IsNullOrEmpty(val.Trim()))
                        {
                            //add the description
                            s.Add(queries[i].Substring(index + 1) + ": " + val);
                        }
                    }
                    continue;
                }

                //just add the value
                int id = 0;
                // A plain entry that is not an integer is ignored.
                if (int.TryParse(queries[i], out id))
                    s.Add(getFieldVal(id));
            }
            // Joins the collected parts with ", "; no matches give an empty string, which
            // sendDigitalOpto writes as a self-closing tag.
            var values = new StringBuilder();
            foreach (var p in s)
            {
                if (values.Length > 0) values.Append(", ");
                values.Append(p);
            }

            return values.ToString();
        }

        /// <summary>
        /// fix a string to be xml acceptable
        /// </summary>
        /// <param name="value">value to fix</param>
        /// <param name="pattern">xml start tag to be appended to the beginning of the string</param>
        /// <returns>a string that is xml acceptable</returns>
        private string makevalidxml(string value, string pattern)
        {
            // Escapes first and wraps second, so the tag produced by makexml is never escaped
            // itself.
            return normeto.libs.CNIcomponent.makexml(EscapeXml(value), pattern);
        }

        /// <summary>
        /// Null or empty input is returned unchanged.
        /// </summary>
        public static string EscapeXml(string s)
        {
            string toxml = s;
            if (!string.IsNullOrEmpty(toxml))
            {
                // replace literal values with entities
                toxml = toxml.Replace("&", "&amp;");
                toxml = toxml.Replace("'", "&apos;");
                toxml = toxml.Replace("\"", "&quot;");
                toxml = toxml.Replace(">", "&gt;");
                toxml = toxml.Replace("<", "&lt;");
            }
            return toxml;
        }

        //move the APH to the front
        private string[] reOrderLuxFiles(string[] files)
        {
            // Works on a copy and returns a new array. Each name containing "APH" is moved to the
            // front. A move only shifts items that were already visited, so the next index is
            // still unvisited. Several APH names end up in reverse order: [a, APH1, b, APH2]
            // becomes [APH2, APH1, a, b].
            List<string> ar = new List<string>();
            ar.AddRange(files);
            for (int i = 0; i < ar.Count; i++)
                if (ar[i].Contains("APH"))
                {
                    var name = ar[i];
                    ar.RemoveAt(i);
                    ar.Insert(0, name);
                }
            return ar.ToArray();
        }
        /// <summary>
        /// Does nothing unless rl is set. Counts imported JPGs (fa), PDFs (fp) and processed XML
        /// files (fx), then closes the window and clears rl.
        /// </summary>
        private void returnLux(object sender, EventArgs e)
        {
            if (rl != null)
            {
                int fa = 0;
                int fx = 0;
                int fp = 0;

                string[] files = rl.getFiles();
                files = reOrderLuxFiles(files);
                for (int i = 0; i < files.Length; i++)
                {
                    if (files[i].ToLower().EndsWith(".jpg"))
                    {
                        //images
                        System.Nullable<System.DateTime> now = new System.Nullable<System.DateTime>(System.DateTime.Now);
                        // Each image becomes its own file record on the account, titled with
                        // today's display date.
                        normeto.libs.File importedFile = new normeto.libs.File(0, 0, acctid, 0, normeto.libs.NORMETOAdmin.displayDate(now) + " - Imported From Machine", "", now, string.Empty, 0, null);
                        importedFile.filename = files[i];
                        admin.createMedRecImage(importedFile);
                        fa++;
                    }
                    else if (files[i].ToLower().EndsWith(".pdf"))
                    {
                        System.Nullable<System.DateTime> now = new System.Nullable<System.DateTime>(System.DateTime.Now);
                        normeto.libs.File importedFile = new normeto.libs.File(0, 0, acctid, 0, normeto.libs.NORMETOAdmin.displayDate(now) + " - Imported From Machine", "", now, string.Empty, 0, null);
                        importedFile.filePath = files[i];
                        importedFile.filename = new System.IO.FileInfo(files[i]).Name;
                        // PDFs keep their full path and use the bare file name as the record name.
                        admin.createOtherFile(importedFile, false);
                        fp++;
                    }
                    else if (files[i].ToLower().EndsWith(".xml"))
                    {
                        //xml
                        int buttons = 0;
                        //get the lux definition
                        Machine org = admin.getMachine(60);
                        if (org != null)
                        {
                            System.IO.TextReader tr = new System.IO.StreamReader(new MemoryStream(org.data));
                            tr.ReadLine();//first line is fields
                            string[] temp = tr.ReadLine().Split(',');//second line is column widths

                            // A value such as "a,b,12" passes 12; a second line with fewer than
                            // three values throws.
                            string[][] vals = readFileXML(files[i], Int32.Parse(temp[2]), tr);

                            string fn = System.IO.Path.GetFileName(files[i]);

                            foreach (string f in normeto.libs.MedComp.LuxFields)
                            {
                                // A file matches a field when its name contains that field's tag,
                                // and the ATNC tag also matches names containing "TONO".
                                if (fn.Contains(f) || (f.Equals("ATNC") && fn.Contains("TONO")))
                                {
                                    // The memory list is reset so it holds only this file's values
                                    // while that field's button commands run.
                                    if (listMachineFieldsMemory == null) listMachineFieldsMemory = new List<MachineFieldsMemory>();
                                    else listMachineFieldsMemory.Clear();

                                    listMachineFieldsMemory.Add(new MachineFieldsMemory(org.macid, vals));

                                    string buttonsToRun = CNIcomponent.getStrFromXML(rl.buttonCommands, f);
                                    if (!string.IsNullOrEmpty(buttonsToRun))
                                    {
                                        // Each comma-separated integer is run as a button command;
                                        // entries that are not integers are skipped. buttons
                                        // counts the commands run for this file across all matched
                                        // fields.
                                        string[] butts = buttonsToRun.Split(',');
                                        int pid = 0;
                                        foreach (string b in butts)
                                        {
                                            if (int.TryParse(b, out pid))
                                            {
                                                buttons++;
                                                runButtonCommands(new string[] { pid.ToString(), "RBC", pid.ToString() }, 0, null);
                                            }
                                        }
                                    }
                                }
                            }
                            // fx counts an XML file only when the machine definition was found.
                            fx++;
                            // When no button command ran for this file, the parsed values are
                            // shown for manual import instead.
                            if (buttons == 0) displayImportData(vals, "ESSILOR", System.IO.Path.GetDirectoryName(files[i]));
                        }
                    }

                    // Every file, whatever its type, is moved into the temp folder afterwards; a
                    // failed move is ignored and the file stays where it was.
                    try
                    {
                        System.IO.File.Move(files[i], normeto.libs.NORMETOAdmin.rootDir + "/temp/" + System.IO.Path.GetFileName(files[i]));
                    }
                    catch (Exception)
                    {
                        //can't move the file
                    }
                }

                rl.Close();
                rl = null;
                if (listMachineFieldsMemory != null)
                    listMachineFieldsMemory.Clear();
                // The summary appears when any of the three counts is non-zero; for example, two
                // JPGs and nothing else still show it.
                if ((!(fa == 0 && fx == 0)) || fp != 0) CustomMessageBox.ShowBox("Imported Images, Files,  and XML", "Imported Images Count:" + fa.ToString() + "\r\nImported PDF Files Count:" + fp.ToString() + "\r\nImported Files Count:" + fx.ToString());
            }
        }

        private void loadSaveFile(object sender, EventArgs e)
        {
            // sender must be a FileData. The path returned by saveFile replaces the requested one
            // and is used to open the file and for the add-file prompt.
            var an = (FileData)sender;
            var path = NORMETOAdmin.rootDir + "/temp/" + an.filename;
            Logger.Write("Saving file " + path);
            path = normeto.libs.File.saveFile(path, an.data);
            Logger.Write("Running file " + path);
            NORMETOAdmin.runThread(path, null);
            Logger.Write("Prompt Add file " + path);
            new add_file_pu(admin, acctid, 0, path, "EyeCareLive", true, true, false, false, false, null);
        }

        private void noahImportFile_Changed(object sender, FileSystemEventArgs e)
        {
            // While an import runs, further events are dropped. The only exception is the "test"
            // sender, which this method passes to itself when it re-runs on the UI thread after
            // the outer call has already set the flag.
            if (noahrunning && (string)sender != "test") return;
            try
            {
                noahrunning = true;
                var debug = NORMETOAdmin.getBoolIniVal("NoahDebug");
                if (debug) CustomMessageBox.ShowBox("Debug Noah", "Noah File changed " + e.FullPath);

                // Stops any pending retry so noahTimerCheck does not start the import a second
                // time.
                if (noahTimer != null)
                {
                    try
                    {
                        noahTimer.Dispose();
                        noahTimer = null;
                    }
                    catch (Exception)
                    {
                    }
                }

                if (!System.IO.File.Exists(e.FullPath)) return;

                // Watcher and timer callbacks arrive on other threads; the work is re-run
                // synchronously on the UI thread, because it touches page controls.
                if (tabControl1.InvokeRequired)
                {
                    var d = new SetNoahImportFile(noahImportFile_Changed);
                    this.Invoke(d, new object[] { "test", e });
                }
                else
                {
                    var fileContents = System.IO.File.ReadAllText(e.FullPath);
                    if (debug) CustomMessageBox.ShowBox("Debug Noah", "using file: " + e.FullPath);
                    byte[][] imgs = null;
                    // A file beginning with that serialized byte-array header is read directly as
                    // images; any other content is read as an AudioPatient, and every session
                    // action's PublicData is turned into image bytes.
                    if (fileContents.StartsWith("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfBase64Binary"))
                    {
                        if (debug) CustomMessageBox.ShowBox("Debug Noah", "Files has images...");
                        imgs = Utilities.Deserialize<byte[][]>(fileContents);
                        if (debug) if (imgs == null) CustomMessageBox.ShowBox("Debug Noah", "no images:"); else CustomMessageBox.ShowBox("Debug Noah", "number of images:" + imgs.Length.ToString());
                    }
                    else
                    {
                        if (debug) CustomMessageBox.ShowBox("Debug Noah", "Files has patient data...");
                        AudioPatient ap = normeto.opti.utilities.Utilities.Deserialize<AudioPatient>(fileContents);
                        List<byte[]> images = new List<byte[]>();
                        foreach (PatientSessionsSession pss in ap.Sessions)
                        {
                            foreach (PatientSessionsSessionAction pssa in pss.Action)
                                if (pssa.PublicData != null)
                                    images.Add(normeto.libs.File.GetBytes(pssa.PublicData));
                        }
                        imgs = images.ToArray();
                        if (debug) if (imgs == null) CustomMessageBox.ShowBox("Debug Noah", "no images:"); else CustomMessageBox.ShowBox("Debug Noah", "number of images:" + imgs.Length.ToString());
                    }

                    int[] fids = new int[0];
                    // All field setting, image placement and the file deletion happen only when
                    // noahFids is set; without it the file is read and nothing is applied.
                    if (noahFids != null)
                    {
                        if (debug) CustomMessageBox.ShowBox("Debug Noah", "Images set to " + noahFids);
                        string[] fidstrs = noahFids.Split(';');
                        string folder = System.IO.Path.GetDirectoryName(e.FullPath);
                        Image imgur = null, imgll = null;
                        int[] impid = null;
                        // Index 1 gives the picture box ids for tympanogram images: one id
                        // collects every drawn curve into a single image, and two ids split the
                        // first curve from the later ones.
                        if (fidstrs.Length > 1) impid = Utilities.getIntsFromCSV(fidstrs[1]);
                        //0 is images
                        //1 is the image fids
                        //2,3,4,5,6,7,8,9,10,11 are the audiogram and impedence
                        foreach (int i in new int[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }) if (fidstrs.Length > i)
                            {
                                DateTime date = DateTime.Today;
                                string file = null;
                                //<Id>345;323;312;22;2;242;554465</Id>
                                if (i == 2 || i == 10) file = folder + "/RALNEDOR" + acctid.ToString() + ".ImpedanceRight";
                                else if (i == 3 || i == 11) file = folder + "/RALNEDOR" + acctid.ToString() + ".ImpedanceLeft";
                                else file = folder + "/RALNEDOR" + acctid.ToString() + ".Audiogram";
                                if (System.IO.File.Exists(file))
                                {
                                    // Indexes 2 and 10 read the right impedance file, 3 and 11 the
                                    // left, and 4 to 9 the audiogram file. Each index is applied
                                    // only when its file exists and parses.
                                    if (i == 2 || i == 3 || i == 10 || i == 11)
                                    {
                                        var id = ImpedData.fromJSON(System.IO.File.ReadAllText(file));
                                        if (id != null)
                                        {
                                            int[] fidss = Utilities.getIntsFromCSV(fidstrs[i]);
                                            if (i < 10)
                                            {
                                                // Indexes 2 and 3 set volume, compliance, pressure
                                                // and gradient, and add a curve when points exist.
                                                // Indexes 10 and 11 set the three ipsilateral and
                                                // three contralateral reflex values.
                                                setFields(fidss, new[] { id.Volume, id.Compliance, id.Pressure, id.Gradient });
                                                if (id.Points != null && id.Points.Length > 0)
                                                    if (impid != null && impid.Length > 0)
                                                        if (impid.Length == 1 || imgur == null) imgur = ImpedData.getTypanogramImage(imgur, id, i == 2); else imgll = ImpedData.getTypanogramImage(imgll, id, i == 2);
                                            }
                                            else setFields(fidss, new[] { id.reflexI500, id.reflexI1000, id.reflexI2000, id.reflexC500, id.reflexC1000, id.reflexC2000 });
                                        }
                                    }
                                    else
                                    {
                                        var ad = AudioData.fromJSON(System.IO.File.ReadAllText(file));
                                        if (ad != null)
                                        {
                                            int[] fidss = Utilities.getIntsFromCSV(fidstrs[i]);
                                            // Index 4 sets 17 right-ear values and index 5 the
                                            // same 17 for the left: masked PTA, then MCL, UCL, SRT
                                            // and SISI from the D set and then the R set at
                                            // position 0, then the same eight at position 1.
                                            // Indexes 6 to 9 set masked right, masked left,
                                            // unmasked right and unmasked left frequency values.
                                            if (i == 4) setFields(fidss, new[] {
                                        ad.getPTA(AudioData.Ear.Right, AudioData.Masking.masked),
                                        AudioData.getField(ad.RSD,AudioData.AudioTestType.MCL,0),
                                        AudioData.getField(ad.RSD,AudioData.AudioTestType.UCL,0),
                                        AudioData.getField(ad.RSD,AudioData.AudioTestType.SRT,0),
                                        AudioData.getField(ad.RSD,AudioData.AudioTestType.SISI,0),
                                        AudioData.getField(ad.RSR,AudioData.AudioTestType.MCL,0),
                                        AudioData.getField(ad.RSR,AudioData.AudioTestType.UCL,0),
                                        AudioData.getField(ad.RSR,AudioData.AudioTestType.SRT,0),
                                        AudioData.getField(ad.RSR,AudioData.AudioTestType.SISI,0),
                                        AudioData.getField(ad.RSD,AudioData.AudioTestType.MCL,1),
                                        AudioData.getField(ad.RSD,AudioData.AudioTestType.UCL,1),
                                        AudioData.getField(ad.RSD,AudioData.AudioTestType.SRT,1),
                                        AudioData.getField(ad.RSD,AudioData.AudioTestType.SISI,1),
                                        AudioData.getField(ad.RSR,AudioData.AudioTestType.MCL,1),
                                        AudioData.getField(ad.RSR,AudioData.AudioTestType.UCL,1),
                                        AudioData.getField(ad.RSR,AudioData.AudioTestType.SRT,1),
                                        AudioData.getField(ad.RSR,AudioData.AudioTestType.SISI,1)
                                    });
                                            else if (i == 5) setFields(fidss, new[] {
                                        ad.getPTA(AudioData.Ear.Left, AudioData.Masking.masked),
                                        AudioData.getField(ad.LSD,AudioData.AudioTestType.MCL,0),
                                        AudioData.getField(ad.LSD,AudioData.AudioTestType.UCL,0),
                                        AudioData.getField(ad.LSD,AudioData.AudioTestType.SRT,0),
                                        AudioData.getField(ad.LSD,AudioData.AudioTestType.SISI,0),
                                        AudioData.getField(ad.LSR,AudioData.AudioTestType.MCL,0),
                                        AudioData.getField(ad.LSR,AudioData.AudioTestType.UCL,0),
                                        AudioData.getField(ad.LSR,AudioData.AudioTestType.SRT,0),
                                        AudioData.getField(ad.LSR,AudioData.AudioTestType.SISI,0),
                                        AudioData.getField(ad.LSD,AudioData.AudioTestType.MCL,1),
                                        AudioData.getField(ad.LSD,AudioData.AudioTestType.UCL,1),
                                        AudioData.getField(ad.LSD,AudioData.AudioTestType.SRT,1),
                                        AudioData.getField(ad.LSD,AudioData.AudioTestType.SISI,1),
                                        AudioData.getField(ad.LSR,AudioData.AudioTestType.MCL,1),
                                        AudioData.getField(ad.LSR,AudioData.AudioTestType.UCL,1),
                                        AudioData.getField(ad.LSR,AudioData.AudioTestType.SRT,1),
                                        AudioData.getField(ad.LSR,AudioData.AudioTestType.SISI,1)
                                    });
                                            else if (i == 6) setFields(fidss, ad.getMaskingFreq(AudioData.Ear.Right, AudioData.Masking.masked));
                                            else if (i == 7) setFields(fidss, ad.getMaskingFreq(AudioData.Ear.Left, AudioData.Masking.masked));
                                            else if (i == 8) setFields(fidss, ad.getMaskingFreq(AudioData.Ear.Right, AudioData.Masking.unmasked));
                                            else if (i == 9) setFields(fidss, ad.getMaskingFreq(AudioData.Ear.Left, AudioData.Masking.unmasked));
                                        }
                                    }
                                }
                            }
                        // The combined tympanogram images go to the first and second ids from
                        // index 1.
                        if (imgur != null) createImageSetFid(imgur, impid[0], debug);
                        if (imgll != null) createImageSetFid(imgll, impid[1], debug);

                        // Images pair with index 0's ids by position; when there are fewer ids
                        // than images, the extra images get 0 and are saved without being placed.
                        // For example, three images with "101,102" leave the third unplaced.
                        if (imgs == null || imgs.Length == 0)
                            CustomMessageBox.ShowBox("No Audiograms Found.", "None Found");
                        else
                        {
                            //0
                            fids = Utilities.getIntsFromCSV(fidstrs[0]);
                            for (int i = 0; i < imgs.Length; i++)
                            {
                                Image im = Image.FromStream(new MemoryStream(imgs[i]));
                                if (im != null)
                                {
                                    createImageSetFid(im, fids.Length <= i ? 0 : fids[i], debug);
                                }
                            }
                        }
                        // In debug mode the import file is kept so it can be inspected.
                        if (!debug) System.IO.File.Delete(e.FullPath);

                        // Disabling and clearing the watcher ends this import cycle;
                        // noahTimerCheck does nothing while it is null.
                        if (noahImportFile != null) noahImportFile.EnableRaisingEvents = false;
                        noahImportFile = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the finally block still clears the running flag.
                Logger.WriteError(ex);
            }
            finally { noahrunning = false; }
        }

        /// <summary>
        /// Saves the image as a JPG in the temp folder, with a name built from the account id and
        /// imagecount, and records it as a patient image. When fid is non-zero and a picture box
        /// exists for it, the box is pointed at the new record and shows the stored image.
        /// importedFile's fid and table are read after createMedRecImage.
        /// </summary>
        private void createImageSetFid(Image im, int fid, bool debug = false)
        {
            if (!Directory.Exists(NORMETOAdmin.rootDir + "/temp")) Directory.CreateDirectory(NORMETOAdmin.rootDir + "/temp");
            var file = NORMETOAdmin.rootDir + "/temp/noah" + acctid.ToString() + "imp" + imagecount.ToString() + ".jpg";
            if (debug) MessageBox.Show("creating image.. " + file + " to " + fid.ToString());

            normeto.libs.File importedFile = new normeto.libs.File(0, 0, acctid, 0, NORMETOAdmin.displayDate(DateTime.Now) + " - Imported From NOAH", "", DateTime.Now, string.Empty, 0, null);
            im.Save(file);
            importedFile.filename = file;
            admin.createMedRecImage(importedFile);
            if (fid != 0)
            {
                //set the image to the med rec control
                CNIPictureBox cbox = getPBMedCompControl(fid);
                if (cbox != null)
                {
                    cbox.setImg(importedFile.fid, importedFile.table);
                    cbox.SizeMode = PictureBoxSizeMode.StretchImage;
                    cbox.BackgroundImage = null;
                    AuditLog_RecordAction.AddWrapper passi = null;
                    cbox.Image = getImage(importedFile.fid, out passi);
                    cbox.Text = importedFile.fid.ToString();
                    cbox.Focus();
                }
            }
        }

        /// <summary>
        /// Replace or append passed in values to a certain field on the rec page
        /// </summary>
        /// <param name="fids">The fields on the rec page that needs its value replaced or appended to</param>
        /// <param name="vals">Values to either replace or append to the input fields</param>
        private void setFields(int[] fids, string[] vals)
        {
            // Pairs ids and values by position up to the shorter array, and skips id 0. For
            // example, fids [5, 0, 7] and values [a, b, c] set field 5 to a and field 7 to c.
            if (fids == null || vals == null) return;
            for (int i = 0; i < fids.Length && i < vals.Length; i++)
            {
                //skip the appending field
                if (fids[i] == 0) continue;

                setField(fids[i], 0, true, vals[i]);
            }
        }

        private void cm_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var cm = (ContextMenuStrip)sender;
            int sfid = 0;
            if (cm.Tag is int) sfid = (int)cm.Tag;
            // Keeps the item text before " : " and sends it as "code~sfid", with sfid taken from
            // the menu's integer Tag or 0. For example, "ABC : text" with Tag 12 gives "ABC~12".
            var text = e.ClickedItem.Text.Substring(0, e.ClickedItem.Text.IndexOf(" : "));
            addDiagCode(text + "~" + sfid.ToString(), null);
        }

        /// <summary>
        /// Wraps p in &lt;pattern&gt;...&lt;/pattern&gt; without escaping it; null becomes an empty
        /// element, so "1.5" with "SPH" gives "&lt;SPH&gt;1.5&lt;/SPH&gt;".
        /// </summary>
        private string validateReichert(string p, string pattern)
        {
            if (p == null) p = "";
            return new StringBuilder().Append('<').Append(pattern).Append('>').Append(p).Append("</").Append(pattern).Append('>').ToString();
        }

        /// <summary>
        /// Matches p case-insensitively as a substring of either the code or the description, and
        /// returns at most 100 matches in cache order. An empty p matches every code.
        /// </summary>
        private DiagCode[] getDiagCodes(string p)
        {
            if (dc == null)
            {
                dc = admin.getAllDiagCodes(NORMETOAdmin.codeType, false, true, null);
            }
            List<DiagCode> diagCodetemp = new List<DiagCode>();
            p = p.ToLower();
            for (int i = 0; i < dc.Length && diagCodetemp.Count < 100; i++)
            {
                if ((dc[i].code.ToLower().Contains(p) || dc[i].diag.ToLower().Contains(p)))
                {
                    diagCodetemp.Add(dc[i]);
                }
            }

            return diagCodetemp.ToArray();
        }

        /// <summary>
        /// Quotes each element and joins them with single spaces, substituting missingval for null
        /// or empty entries; ["a", "", "c"] with "x" gives "a" "x" "c", each in its own quotes.
        /// </summary>
        private string createArgsWithQuotes(string[] p, string missingval)
        {
            StringBuilder args = new StringBuilder();
            for (int i = 0; i < p.Length; i++)
            {
                if (i != 0) args.Append(' ');
                if (string.IsNullOrEmpty(p[i])) args.Append('"').Append(missingval).Append('"');
                else args.Append('"').Append(p[i]).Append('"');
            }
            return args.ToString();
        }
    }
}
