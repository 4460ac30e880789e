/*
 * Gathers helper operations for the admin object: static utilities that parse and clamp UI values,
 * resolve types by name and read host, network, folder-permission and OS facts, plus instance
 * members that mostly forward to the data layer (Data, data) or to the remote bean returned by
 * getCbean. Two flows do most of the work. Patient sync to the external record service runs on
 * BackgroundWorker threads: it reads connection values into the _allscriptsPaid array, looks each
 * patient up by MRN, then saves a new record or updates the found one. syncAims pulls RFID
 * inventory changes and merges them into an in-memory map of frames keyed by UPC, writing
 * inventory items as it goes. At the end it saves only the frames flagged should_update_flag and
 * stamps the sync start time back into the stored settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Web;
using System.Windows.Forms;
using NORMETO.VSP.Interface;
using normeto.opti.aims;
using normeto.opti.allscript;
using normeto.opti.cooldoc;
using normeto.opti.utilities;
using static System.AppDomain;
using static System.DateTime;
using ImportZenvedexUPCCD;

namespace normeto.libs
{
    /// <summary>
    ///
    /// </summary>
    public partial class NORMETOAdmin : IAdmin
    {
        /// <summary>
        /// Default String for setting controls
        /// </summary>
        /// <param name="strArr"></param>
        /// <returns></returns>
        public static string getDefaultString(string[] strArr)
        {
            // A null or empty array yields null, and so does an array in which no entry is marked.
            // Otherwise the first entry that starts with an asterisk wins, and the asterisk is
            // stripped: {"a","*b","*c"} gives "b".
            if (!strArr.NotNullOrEmpty()) return null;
            for (int i = 0; i < strArr.Length; i++)
                if (strArr[i].StartsWith("*")) return strArr[i].Remove(0, 1);
            return null;
        }

        /// <summary>
        /// Converts a string to a Type but returns null if not found
        /// </summary>
        /// <param name="valueType"></param>
        /// <returns></returns>
        public static Type GetTypeFrom(string valueType)
        {
            // Null or empty input is the only case that returns null. A name that no search below
            // can resolve ends in an exception, so callers that expect null for an unknown name
            // must catch.
            Type type;
            if (string.IsNullOrEmpty(valueType)) return null;
            // Type.GetType without an assembly-qualified name only searches the calling assembly
            // and the core library, so most plain names fall through to the assembly scans below.
            type = Type.GetType(valueType);
            if (type != null) return type;
            try
            {
                // Get all assemblies in the current AppDomain and attempt to resolve the type
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                // Scans the assemblies already loaded, in the order the AppDomain returns them;
                // the first assembly that defines the full name wins.
                foreach (var assembly in assemblies)
                {
                    type = assembly.GetType(valueType);
                    if (type != null)
                    {
                        break;
                    }
                }
                if (type != null)
                    return type;

                // Get all the assemblies that are referenced and attempt to resolve the type
                var loadedAssemblies = assemblies.ToList<Assembly>();
                foreach (var assembly in assemblies)
                {
                    AssemblyName[] referencedAssemblies = assembly.GetReferencedAssemblies();
                    for (int i = 0; i < referencedAssemblies.Length; i++)
                    {
                        AssemblyName referencedAssemblyName = referencedAssemblies[i];
                        bool isNotLoaded = loadedAssemblies.All(x => x.GetName() != referencedAssemblyName);
                        if (!isNotLoaded)
                        {
                            try
                            {
                                var asm = Assembly.Load(referencedAssemblyName);
                                type = asm.GetType(valueType);
                                if (type != null)
                                    break;

                                loadedAssemblies.Add(asm);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure outside the per-reference try becomes a bare Exception, so the
                // original message and type are not passed on to the caller.
                throw new Exception();
            }

            if (type == null)
                throw new Exception();
            return type;
        }

        #region CoolDoc Specific

        public string[] downloadFrameBillCat(int cversion, int nversion, System.ComponentModel.BackgroundWorker bw)
        {
            // Forwards to the remote bean with its flag false. The worker is passed through so the
            // bean can use it while it runs.
            return getCbean(false).downloadFrameBillCat(cversion, nversion, bw);
        }

        public CoolDoc getCoolDoc(int empid)
        {
            // The CoolDoc settings are stored as JSON text per employee in the cooldoc third-party
            // table, the same storage that getThirdPartyEmployee reads.
            string json = Data.get3rdParty(ThirdPartyEmpTable.cooldoc, empid);
            if (string.IsNullOrEmpty(json)) return null;
            try
            {
                // Missing text and JSON that fails to parse both give null, so a caller cannot
                // tell "never saved" from "unreadable".
                return CoolDoc.fromJson<CoolDoc>(json);
            }
            catch (Exception) { return null; }
        }

        public bool saveCoolDoc(int empid, CoolDoc cd)
        {
            // Serializes the whole object and replaces the stored JSON for that employee, the
            // counterpart of getCoolDoc.
            return Data.save3rdParty(ThirdPartyEmpTable.cooldoc, empid, cd.ToJson());
        }

        #endregion

        #region Allscripts Interface

        public void sendPatientToAllscripts(Patient p)
        {
            string name = p.getName(out _);
            Logger.Write("Sending " + name + " to Allscripts");
            // First name, last name, birthday and ZIP must all be present. When any is missing the
            // call only logs and returns, and nothing is queued.
            if (p==null || string.IsNullOrEmpty(p.patient_first_name) || string.IsNullOrEmpty(p.patient_last_name) || !p.birthday.HasValue || string.IsNullOrEmpty(p.patient_zip))
            {
                Logger.Write("Sending " + name + " to Allscripts Failed.. Missing Required Field [Name,DOB,Zip,Gender]");
                return;
            }

            // The send runs on a new worker thread and this method returns at once. Success or
            // failure is only reported through Logger, never to the caller.
            System.ComponentModel.BackgroundWorker bw
                = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_sendPatientToAllscripts);
            bw.RunWorkerAsync(p);
        }

        public void sendApptsToAllscripts()
        {
            System.ComponentModel.BackgroundWorker bw
                = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_sendApptsToAllscripts);
            bw.RunWorkerAsync();
        }

        private void bw_sendPatientToAllscripts(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // _allscriptsPaid is a shared field filled on first use. Entry 4 is the license id;
            // when it is empty the sync is treated as not configured and the worker exits
            // silently.
            if (_allscriptsPaid == null) readAllScriptPaid();
            if (string.IsNullOrEmpty(_allscriptsPaid[4])) return;

            // Connection values come from entries 1, 2, 0 and 3 of the array, and three more from
            // allscriptsInfoHelp, each passed through IPv6String. The appointment worker builds
            // its client the same way.
            ASWebServices asw = new ASWebServices(rootDir, _allscriptsPaid[1], _allscriptsPaid[2], _allscriptsPaid[0], _allscriptsPaid[3], IPv6String(allscriptsInfoHelp[0]),
                IPv6String(allscriptsInfoHelp[1]), IPv6String(allscriptsInfoHelp[2]));

            Patient p = (Patient)e.Argument;
            if (p == null) return;

            // The remote patient is keyed by MRN, and the local acctid is used as the MRN value.
            // Both workers depend on this mapping to find existing records.
            PatientID pid = new PatientID();
            pid.LicenseID = _allscriptsPaid[4];
            pid.Type = PatientIDType.MRN;
            pid.Value = p.acctid.ToString();
            resultsPat resa = asw.getPatientObj(pid);

            AuditLog_RecordAction.AddWrapper aw = null;
            // A failed lookup is taken to mean the patient does not exist yet, so a new record is
            // saved; otherwise the found remote record is updated. In both paths a failure is only
            // logged.
            if (!resa.pass)
            {
                results r = asw.savePatient(convertNORMETOPatientToASPatient(p, _allscriptsPaid[4], "", "", ""));
                if (!r.pass)
                {
                    string name = p.getName(out aw);
                    Logger.Write("Unable to sync Patient to Allscripts." + r.text + " " + name);
                }
            }
            else
            {
                results r = asw.updatePatientResults(resa.p, convertNORMETOPatientToASPatient(p, _allscriptsPaid[4], "", "", ""));
                if (!r.pass)
                {
                    string name = p.getName(out aw);
                    Logger.Write("Error updating Patient to Allscripts." + r.text + " " + name);
                }
            }


            
            // This final log line is written whether the save or update passed or failed.
            string nametoWrite = p.getName(out aw);
            Logger.Write("Sent to Allscripts " + nametoWrite);
        }

        private void bw_sendApptsToAllscripts(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            AuditLog_RecordAction.AddWrapper aw = null;
            // Unlike the single-patient worker, this reads the settings into a local array on
            // every run and leaves the shared field untouched.
            string[] _allscriptsPaid = readAllScriptPaid();
            if (string.IsNullOrEmpty(_allscriptsPaid[4])) return;

            ASWebServices asw = new ASWebServices(rootDir, _allscriptsPaid[1], _allscriptsPaid[2], _allscriptsPaid[0], _allscriptsPaid[3], IPv6String(allscriptsInfoHelp[0]),
                IPv6String(allscriptsInfoHelp[1]), IPv6String(allscriptsInfoHelp[2]));

            // Fetches every schedule for today with both filter arguments 0, and then syncs each
            // distinct patient once.
            Schedule[] ss = admin.getAllScheds(Today, Today, 0, 0, out aw);
            List<int> holdsupdated = new List<int>();
            for (int i = 0; i < ss.Length; i++)
            {
                // Account ids below 2 are skipped. holdsupdated makes sure a patient with several
                // appointments today is only sent once.
                if (ss[i].acctid < 2 || holdsupdated.Contains(ss[i].acctid)) continue;
                holdsupdated.Add(ss[i].acctid);
                Patient tempPat = admin.getPatient(ss[i].acctid, out aw);

                // A schedule whose patient cannot be loaded is skipped without a log entry.
                if (tempPat == null) continue;

                // The progress counter is zero-based against Length-1. For 5 schedules it reads "0
                // out of 4" through "4 out of 4", and skipped rows leave gaps in the sequence.
                Logger.Write((i).ToString() + " out of " + (ss.Length-1).ToString() + " Uploading to Allscripts " + tempPat.getName(out aw));
                PatientID pid = new PatientID();
                pid.LicenseID = _allscriptsPaid[4];
                pid.Type = PatientIDType.MRN;
                pid.Value = ss[i].acctid.ToString();
                resultsPat resa = asw.getPatientObj(pid);

                // Same rule as the single-patient worker: a failed MRN lookup leads to a save, a
                // found record leads to an update.
                if (!resa.pass)
                {
                    results r = asw.savePatient(convertNORMETOPatientToASPatient(tempPat, _allscriptsPaid[4], "", "", ""));
                    if (!r.pass)
                    {
                        string _name = tempPat.getName(out aw);
                        Logger.Write("Unable to sync Patient to Allscripts." + r.text + " " + _name);
                    }
                }
                else
                {
                    results r = asw.updatePatientResults(resa.p, convertNORMETOPatientToASPatient(tempPat, _allscriptsPaid[4], "", "", ""));
                    if (!r.pass)
                    {
                        string _name = tempPat.getName(out aw);
                        Logger.Write("Error updating Patient to Allscripts." + r.text + " " + _name);
                    }
                }
            }

            // Logged after the loop ends, whatever the individual results were.
            Logger.Write("completed sending to allscripts");
        }

        #endregion Allscripts Interface

        #region ThirdPartySpecific

        public string getThirdPartyEmployee(ThirdPartyEmpTable tp, int empid)
        {
            // Returns the raw stored text for the employee (or location id) in the given table.
            // syncAims reads its XML settings through this method.
            return Data.get3rdParty(tp, empid);
        }

        public bool saveThirdPartyEmployee(ThirdPartyEmpTable tp, int empid, string info)
        {
            // Replaces the stored text for that key and returns the data layer's success flag.
            return Data.save3rdParty(tp, empid, info);
        }

        #endregion

        public static string get_cqmDocFilePath() {
            // The path is built once from the AppDomain base directory and cached in a static
            // field. Later calls return the cached value even if cqmDocFileName changes.
            if (cqmDocFilePath == null) cqmDocFilePath = System.IO.Path.Combine(CurrentDomain.BaseDirectory, cqmDocFileName);
            return cqmDocFilePath;

        }

        public static string get_muMeasuresDocFilePath() {
            // Same build-once caching as get_cqmDocFilePath, for the measures document.
            if (muMeasuresDocFilePath == null) muMeasuresDocFilePath = System.IO.Path.Combine(CurrentDomain.BaseDirectory, muMeasuresDocFileName);
            return muMeasuresDocFilePath;
        }

        public static string get_myHealthDocFilePath()
        {
            // Same build-once caching, for the health document.
            if (myHealthDocFilePath == null) myHealthDocFilePath = System.IO.Path.Combine(CurrentDomain.BaseDirectory, myHealthDocFileName);
            return myHealthDocFilePath;
        }

        #region PatientPortalSpecific

        public bool emailPortalAccess(Patient patient, bool prompts, Invoice_View iv = null, Company c = null)
        {
            try
            {
                // The checks run in order (email, invoice template, portal login). Each missing
                // item returns false and, only when prompts is true, shows a message saying what
                // to fill in.
                string email = patient.getValue(Patient.pfields.Email_Address);
                if (string.IsNullOrEmpty(email))
                {
                    if (prompts)
                        normeto.opti.utilities.CustomMessageBox.ShowBox("Email Missing", "Patient does not have an email on file.  Enter an Email under the Patient's Page to proceed.");
                    return false;
                }

                // If no invoice view is passed, the patient's own location is used when locid is
                // positive, else the admin's location.
                if(iv==null) iv = getInvoiceView(patient.locid > 0 ? patient.locid : admin.locid);
                // Blanking footer changes the view object itself, including one passed in by the
                // caller.
                iv.footer = "";
                if (string.IsNullOrEmpty(iv.sendEmail))
                {
                    if (prompts)
                        normeto.opti.utilities.CustomMessageBox.ShowBox("Missing Email information", "Missing portal access email information.  Please enter portal information at Admin->Invoice->Default Web Portal Information");
                    return false;
                }

                // A patient needs an existing portal login; the username is placed in both the
                // email body and the reset link.
                AuthorizedUser au = getWebInfo(patient.acctid);
                if (au == null)
                {
                        if (prompts)
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Patient does not have a username", "Please Create a Username Prior to Sending an Email with Portal Access.");
                        return false;
                }

                // The username is URL-encoded so characters such as spaces or "&" cannot break the
                // query string of the reset link.
                string resetPWLink = "https://portal.example/PatientPortal.jsp?gartelixid=" + AppDataCont.getRALNEDORUpdates(false, false).gartelixid + "&action=resetpassword" +
                    "&username=" + HttpUtility.UrlEncode(au.username);

                if (c == null) c = getComp();
                // The audit entry is written before sending, so it is recorded even if sendEmail
                // then throws.
                admin.addUserLog((int)AuditLog_RecordAction.types.EmailPortal, 6, null, 1, patient.acctid);

                // The template's <username> placeholder gets the login name. <password> never
                // receives a password; it is replaced with text pointing to the reset link.
                admin.sendEmail(email, "Portal Access to " + c.name,
                                iv.sendEmail.Replace("<username>", au.username)
                                            .Replace("<password>", "Password is hidden. Click here to receive an additional email on how to reset your password: " + resetPWLink + "\r\n"),
                                            null, null, false, true, null);
                return true;

            }
            catch (Exception ex) { normeto.opti.utilities.Logger.MessageBoxShow("Error: " + ex?.ToString()); }
            // Reached only after an exception, which has already been shown in a message box.
            return false;
        }

        #endregion

        #region KioskSpecific

        public bool createSignInData(KioskInfo info, bool signin)
        {
            //Try To Get the User First.
            AuditLog_RecordAction.AddWrapper aw;
            int tmppatid = 0;
            // The name and birth date are tried with one flag pair first, and the reversed pair
            // only when the first search finds nobody.
            Pat[] tmppats = getPatients(info.last, info.first, true, false, info.dob, out aw);

            Schedule[] ss = null;

            if (tmppats.Length == 0) tmppats = getPatients(info.last, info.first, false, true, info.dob, out aw);

            // One match gives that account. Several matches start at -1 and take the first patient
            // with a schedule today, whose schedules are reused below. No match leaves 0.
            if (tmppats.Length == 1) tmppatid = tmppats[0].acctid;

            else if (tmppats.Length > 0)
            {
                tmppatid = -1;
                for (int i = 0; i < tmppats.Length; i++)
                {
                    Schedule[] found = admin.getScheds(tmppats[i].acctid, DateTime.Today, out aw);
                    if (found != null && found.Length != 0)
                    {
                        ss = found;
                        tmppatid = tmppats[i].acctid;
                        break;
                    }
                }
            }

            // Sign-in only changes appointments that are neither signed in nor signed out. Each
            // one is cloned before SignIn so updateSched gets both the old and the new state.
            if (signin)
            {
                if (tmppatid != 0 && ss == null)
                    ss = admin.getScheds(tmppatid, DateTime.Today, out aw);
                if (ss != null)
                {
                    for (int i = 0; i < ss.Length; i++)
                    {
                        if (!ss[i].signedin && !ss[i].signedout)
                        {
                            Schedule oldSch = ss[i].Clone();
                            ss[i].SignIn();
                            admin.updateSched(ss[i], oldSch, false, false, false);
                        }
                    }
                }
            }

            // The audit entry and the kiosk record are written whether or not sign-in was
            // requested. wrap.acctid holds 0, -1 or the matched account, as chosen above.
            addUserLog((int)AuditLog_RecordAction.types.ClinikIn, 1, string.Empty, 1, tmppatid);
            KioskInfoWrapper wrap = new KioskInfoWrapper();
            wrap.acctid = tmppatid;
            wrap.active = true;
            wrap.setKioskInfo(info);
            // The return value reflects only the kiosk record save, not the schedule updates.
            return data.updateKioskInfo(wrap);
        }

        public KioskInfoWrapper[] getKioskInfo(NORMETOAdmin.KioskQuery kq)
        {
            // Passes the query straight to the data layer.
            return data.getKioskInfo(kq);
        }

        public bool updateKioskWrap(KioskInfoWrapper wrapper)
        {
            // Saves the given wrapper as is; createSignInData also ends with this same data call.
            return data.updateKioskInfo(wrapper);
        }

        public bool deleteKioskWrap(KioskInfoWrapper wrapper)
        {
            // Removes the wrapper through the data layer and returns its success flag.
            return data.deleteKioskInfo(wrapper);
        }
        #endregion

        #region SettingSpecific

        public bool uploadSettings()
        {
            // Unlike the other bean calls in this file, this one asks getCbean for its instance
            // with true.
            return getCbean(true).uploadSettings();
        }

        /// <summary>
        /// The getter creates an empty list on demand, so it never returns null. Setting null is
        /// allowed; the next get then replaces it with a new empty list.
        /// </summary>
        public List<HCFA> OpenHCFAList
        {
            get {
                if (openHCFAList == null) openHCFAList = new List<HCFA>();
                return openHCFAList;
            }
            set {
                openHCFAList = value;
            }
        }
        /// <summary>
        /// Same lazy creation as OpenHCFAList, for the HCFA data list.
        /// </summary>
        public List<HCFA_data> OpenHcfaDlist
        {
            get {
                if (openHcfaDList == null) openHcfaDList = new List<HCFA_data>();
                return openHcfaDList;
            }
            set {
                openHcfaDList = value;
            }
        }

        #endregion

        public static void setDateTimePickerSafely(ref DateTimePicker dtp, DateTime value)
        {
            // Assigning a Value outside MinDate..MaxDate throws, so out-of-range values are
            // clamped to the nearest bound instead.
            if (value > dtp.MaxDate) dtp.Value = dtp.MaxDate;
            else if (value < dtp.MinDate) dtp.Value = dtp.MinDate;
            else dtp.Value = value;
        }

        public static void setNumericUpDownSafely(ref NumericUpDown nud, decimal value)
        {
            // Clamps like the date version: with Minimum 0 and Maximum 100, 150 becomes 100 and -5
            // becomes 0.
            if (value > nud.Maximum) nud.Value = nud.Maximum;
            else if (value < nud.Minimum) nud.Value = nud.Minimum;
            else nud.Value = value;
        }

        public Employee getRandomDoc()
        {
            // Forwards to the data layer; which doctor comes back is decided there.
            return data.getRandomDoc();
        }

        public static string replaceHookedQuotesWithGenericQuotes(string toReplace)
        {
            if (toReplace == null) return null;
            // Curly double quotes (U+201C, U+201D) become a straight double quote and curly single
            // quotes (U+2018, U+2019) become an apostrophe, so “Hi” becomes "Hi". Null passes
            // through as null.
            return toReplace.Replace('\u201C', '"').Replace('\u201D', '"').Replace('\u2018', '\'').Replace('\u2019', '\'');
        }

        public static bool IsAbleToReadFromDirectory(string folderPath)
        {
            // True when DirectoryRuleAllowed finds a rule for exactly Read or for FullControl.
            return DirectoryRuleAllowed(folderPath, FileSystemRights.Read);
        }

        public static bool IsAbleToWriteToDirectory(string folderPath)
        {
            // Same check, for Write.
            return DirectoryRuleAllowed(folderPath, FileSystemRights.Write);
        }

        public static bool IsAbleToDeleteFromDirectory(string folderPath)
        {
            // Same check, for Delete.
            return DirectoryRuleAllowed(folderPath, FileSystemRights.Delete);
        }

        private static bool DirectoryRuleAllowed(string folderPath, FileSystemRights accessRight)
        {
            try
            {
                DirectorySecurity security = Directory.GetAccessControl(folderPath);
                // Both explicit and inherited rules are read, with identities resolved as
                // NTAccount names.
                AuthorizationRuleCollection rules = security.GetAccessRules(true, true, typeof(NTAccount));
                foreach (FileSystemAccessRule rule in rules)
                {
                    // The first rule whose rights equal the requested value or FullControl returns
                    // true. Rules are not filtered by identity here.
                    if (rule.FileSystemRights == accessRight || rule.FileSystemRights == FileSystemRights.FullControl) return true;
                }
                return false;
            }
            catch (UnauthorizedAccessException) { return false; }
        }

        public static string getTextOfComboBoxSafely(ref ComboBox cb)
        {
            // A null or disposed box gives an empty string, so callers can read it during form
            // teardown without an exception.
            if (cb == null || cb.IsDisposed) return string.Empty;
            return cb.Text;
        }

        #region Updates For Invoice In-General

        public bool updateAMA(AMA ama)
        {
            // The full AMA is stored as JSON in the audit log before the bean is asked to save it.
            addUserLog((int)AuditLog_RecordAction.types.AMAUpdates, 1, normeto.opti.utilities.Utilities.obj2json(ama), 2, 0);
            return getCbean(false).updateAMA(ama);
        }

        public AMA[] getAMAs(bool fromweb)
        {
            // Demo and data-evaluation builds never contact the server and get one placeholder
            // record stamped with the current time.
            if (NORMETOAdmin.demoVersion == NORMETOAdmin.CPMversion.Demo || NORMETOAdmin.demoVersion == NORMETOAdmin.CPMversion.DataEval)
            {
                AMA a = new AMA();
                a.date = DateTime.Now;
                a.start_date = DateTime.Now;
                a.paid = DateTime.Now;
                a.employee = "DEMO";
                return new AMA[] { a };
            }

            //If its not from web then try to get it from the INI.sys
            if (!fromweb)
            {
                //Try to get it First
                string info = getINIData(INI_FID_Types.AMA_CPT);
                // The cached JSON in AMA_CPT is used when it exists and parses. A parse failure
                // falls through to the web fetch instead of returning nothing.
                if (!string.IsNullOrEmpty(info))
                {
                    try
                    {
                        AMA[] amas = normeto.opti.utilities.Utilities.json2obj<AMA[]>(info);
                        return amas;
                    }
                    catch (Exception) { }
                }
            }
            //From the web, try the internet. At least We tried!
            addUserLog((int)AuditLog_RecordAction.types.AMAUpdates, 2);
            // The fetch time is recorded before the request, so it is updated even when the fetch
            // returns nothing.
            writeINIData(INI_FID_Types.AMA_CPT_Version, DateTime.Now.ToString());
            AMA[] arr = admin.getCbean(false).getAMAs();
            // When the server has no records, one blank record dated now is saved through
            // updateAMA, and the list is fetched again only if that save succeeds.
            if (arr == null || arr.Length == 0)
            {
                AMA ama = new AMA();
                ama.date = DateTime.Now;
                ama.start_date = DateTime.Now;
                if (updateAMA(ama)) arr = admin.getCbean(false).getAMAs();
            }
            // Any non-null result, even an empty array, replaces the INI cache. A null result
            // leaves the old cache in place and is returned as null.
            if (arr != null)
                writeINIData(INI_FID_Types.AMA_CPT, normeto.opti.utilities.Utilities.obj2json(arr));
            //Return either null, empty or whatever from web!! Does Not Matter
            return arr;
        }

        public bool setEditInvoiceDate(int invoiceid, DateTime? date = null)
        {
            // A null date is passed on to the data layer as is.
            return data.setEditInvoiceDate(invoiceid, date);
        }

        #endregion

        public bool saveAIMSLog(string info)
        {
            // Each log entry is tagged with the current employee id and this machine's host name.
            return data.saveAIMSLog(info, getCurrentEmpid(), hostname);
        }

        public void syncAims(int locid = 1, bool prompts = false)
        {
            // The sync settings are XML stored per location in the simplyrfid third-party table.
            // Without them there is nothing to log in with, so the method stops.
            string aimData = getThirdPartyEmployee(ThirdPartyEmpTable.simplyrfid, locid);
            if (string.IsNullOrEmpty(aimData))
            {
                if (prompts)
                    CustomMessageBox.ShowBox("Missing Settings", "Please Enter UserId/Password in Admin->Integrations");
                return;
            }
            // When "j" is true, existing frames only take the sale price from the feed, not the
            // wholesale price or descriptive fields.
            bool takeAll = CNIcomponent.getBoolFromXML(aimData, "j");

            // now is taken in UTC before the sync starts; it is what gets written back as the last
            // sync time at the end.
            DateTime now = DateTime.UtcNow;

            DateTime dt; string log;
            // dt comes back as the previous sync time. A null InvChanges means the remote login or
            // fetch failed.
            InvChanges ic = SimplyRfid.syncData(aimData, out log, out dt);
            admin.saveAIMSLog("Syncing " + dt.ToString() + " - " + now.ToString());
            saveAIMSLog(log);
            if (ic == null)
            {
                if (prompts)
                    CustomMessageBox.ShowBox("Unable to login to Probe.", "Unable to login to Probe.  Please Verify Internet connection, and verify username and password.");
            }
            else
            {
                // dt is converted to local time only for display. DateTime.MinValue is shown as
                // "Never".
                dt = TimeZone.CurrentTimeZone.ToLocalTime(dt);
                // Returning here also skips the final write of the "f" timestamp, so the stored
                // sync time stays as it was.
                if (ic.isBlank())
                {
                    if (prompts)
                        CustomMessageBox.ShowBox("No Changes Found.", "No changes found since " + (dt.Equals(DateTime.MinValue) ? "Never" : displayDate(dt) + " " + displayTime(dt)));
                    return;
                }

                // Without prompts, result stays 2 and the update proceeds; only a returned 1 stops
                // it.
                int result = 2;
                if (prompts)
                    result = CustomMessageBox.ShowBox("Inventory Changes", "Last Sync with PROBE " + (dt.Equals(DateTime.MinValue) ? " Never\r\n" : displayDate(dt) + " " + displayTime(dt))
                                    + "\r\n" + ic.summary + "  This will update your current inventory.  Are you sure?"
                                    , new string[] { "Cancel", "Update" }, 1);
                if (result == 1)
                    return;

                // The map is keyed by UPC and the first frame seen for a UPC wins. Frames from the
                // false call are added first, then frames from the true call fill in only UPCs not
                // yet present.
                Dictionary<long, Frame> frames = new Dictionary<long, Frame>();
                Frame[] temp = getAllFrames(false);
                foreach (Frame f in temp)
                    if (!frames.ContainsKey(f.UpcNum))
                        frames.Add(f.UpcNum, f);
                temp = getAllFrames(true);
                foreach (Frame f in temp)
                    if (!frames.ContainsKey(f.UpcNum))
                    {
                        // Frames added from the second list start at quantity 0, at location 1 for
                        // a single-location setup or at every location otherwise, before any
                        // changes are applied.
                        if (!admin.multiLocation)
                            f.setQuant(1, 0);
                        else
                            foreach (NORMETOLocation loc in admin.locs)
                                f.setQuant(loc.locid, 0);
                        frames.Add(f.UpcNum, f);
                    }

                var sb = new System.Text.StringBuilder();

                // First pass: i = 0 handles sold tags and i = 1 handles removed tags; both are
                // treated the same way.
                for (int i = 0; i < 2; i++)
                {
                    InvResp rfframes = ic.sold;
                    if (i == 1) rfframes = ic.removed;
                    if (rfframes == null || rfframes.data == null) continue;

                    foreach (RFIDFrame thisFrame in rfframes.data)
                    {
                        // A tag with no inventory item is only collected in sb for the "Sold but
                        // not found" message.
                        InventoryObject io = admin.getInventoryItem(thisFrame.tag_id);
                        if (io == null)
                        {
                            sb.Append(thisFrame.tag_id).AppendLine();
                            continue;
                        }

                        // The item is made inactive and saved before the frame check, so it is
                        // deactivated even when its UPC has no frame.
                        io.Status = InventoryItemStatus.Inactive;
                        admin.updateInventoryItem(io);
                        
                        if (!frames.ContainsKey(io.UpcNum))
                        {
                            sb.Append(thisFrame.Manufacture + " " + thisFrame.Collection + " " + thisFrame.Model + " " + thisFrame.tag_id).AppendLine();
                            continue;
                        }

                        // The count drops by one at the locid passed in. For example, a frame with
                        // 3 on hand and one sold tag ends at 2, and the flag marks it for saving
                        // at the end.
                        frames[io.UpcNum].addQuant(locid, -1);
                        frames[io.UpcNum].should_update_flag = true;
                    }
                }

                // Second pass: i = 0 handles new tags and i = 1 handles updated tags. A tag
                // already active in inventory is skipped, so it is not counted twice.
                for (int i = 0; i < 2; i++)
                {
                    InvResp rfframes = ic.@new;
                    if (i == 1) rfframes = ic.updated;
                    if (rfframes == null || rfframes.data == null) continue;

                    foreach (RFIDFrame thisFrame in rfframes.data)
                    {
                        InventoryObject io = getInventoryItem(thisFrame.tag_id);
                        if (io != null && (io.Status == InventoryItemStatus.Active)) continue;

                        //we have to create the frame
                        long upc = 0;
                        // The UPC is parsed from external_id. If parsing fails, upc stays 0, and
                        // such frames all share key 0 in the map.
                        long.TryParse(thisFrame.external_id, out upc);

                        if (!frames.ContainsKey(upc))
                        {
                            //otherwise create it here
                            Frame temp2 = new Frame(0, 0, 0, getMoneyValue(thisFrame.Wholesale), getMoneyValue(thisFrame.Sale),
                                         upc, thisFrame.Manufacture, thisFrame.Collection, thisFrame.Model, thisFrame.Color, "", "", thisFrame.Eye, thisFrame.dbl, thisFrame.temple, thisFrame.a, thisFrame.b, thisFrame.ed, 
                                         addnote("Added:",thisFrame.added) + addnote("Bridge:",thisFrame.Bridge) + addnote("Image:",thisFrame.image) + addnote("Image FB:",thisFrame.image_fallback)
                                         + addnote("Shape:", thisFrame.Shape) + addnote("Rim:", thisFrame.Rim) + addnote("Country:", thisFrame.Country), "", "", false, thisFrame.Gender);
                             // A frame missing from the map is created right away, not at the end,
                             // so the inventory item below can refer to its cniframeid. Extra feed
                             // fields go into the notes through addnote.
                             admin.createFrame(temp2);
                            frames.Add(upc, temp2);
                        }
                        else
                        {
                            //we need to update or frame
                            frames[upc].should_update_flag = true;
                            // A matched frame is flagged for saving and restored if deleted. A
                            // sale price of 0 from the feed leaves the stored price unchanged.
                            if (frames[upc].isDeleted) frames[upc].isDeleted = false;
                            long ll = getMoneyValue(thisFrame.Sale);
                            if (ll != 0) frames[upc].sprice = ll;
                            if (!takeAll) {
                                ll = getMoneyValue(thisFrame.Wholesale);
                                if (ll != 0) frames[upc].bbprice = ll;
                                // Descriptive fields are overwritten only with non-empty values
                                // other than the literal "NA".
                                string dontUpdateThis = "NA";
                                if (!string.IsNullOrEmpty(thisFrame.Manufacture) && !dontUpdateThis.Equals(thisFrame.Manufacture)) frames[upc].manufacturer = thisFrame.Manufacture;
                                if (!string.IsNullOrEmpty(thisFrame.Collection) && !dontUpdateThis.Equals(thisFrame.Collection)) frames[upc].collection = thisFrame.Collection;
                                if (!string.IsNullOrEmpty(thisFrame.Model) && !dontUpdateThis.Equals(thisFrame.Model)) frames[upc].name = thisFrame.Model;
                                if (!string.IsNullOrEmpty(thisFrame.Color) && !dontUpdateThis.Equals(thisFrame.Color)) frames[upc].color = thisFrame.Color;
                                if (!string.IsNullOrEmpty(thisFrame.Eye) && !dontUpdateThis.Equals(thisFrame.Eye)) frames[upc].eye = thisFrame.Eye;
                                if (!string.IsNullOrEmpty(thisFrame.dbl) && !dontUpdateThis.Equals(thisFrame.dbl)) frames[upc].dbl = thisFrame.dbl;
                                if (!string.IsNullOrEmpty(thisFrame.temple) && !dontUpdateThis.Equals(thisFrame.temple)) frames[upc].tmpls = thisFrame.temple;
                                if (!string.IsNullOrEmpty(thisFrame.a) && !dontUpdateThis.Equals(thisFrame.a)) frames[upc].A = thisFrame.a;
                                if (!string.IsNullOrEmpty(thisFrame.b) && !dontUpdateThis.Equals(thisFrame.b)) frames[upc].B = thisFrame.b;
                                if (!string.IsNullOrEmpty(thisFrame.ed) && !dontUpdateThis.Equals(thisFrame.ed)) frames[upc].ED = thisFrame.ed;
                                if (!string.IsNullOrEmpty(thisFrame.Gender) && !dontUpdateThis.Equals(thisFrame.Gender)) frames[upc].gender = thisFrame.Gender;
                            }
                        }
                        DateTime addDate = DateTime.Now;
                        // The added date falls back to now when it is missing. A failed TryParse
                        // sets MinValue, which is then replaced by now as well.
                        if (!string.IsNullOrEmpty(thisFrame.added)) DateTime.TryParse(thisFrame.added, out addDate);
                        if (addDate == DateTime.MinValue) addDate = DateTime.Now;
                        InventoryObject io2 = getInventoryItem(thisFrame.tag_id);
                        // Only a tag that is not already active gets a new active inventory item,
                        // linked to the frame id and UPC, and adds one to that frame's count at
                        // locid.
                        if (io2 == null || io2.Status != InventoryItemStatus.Active)
                        {
                            updateInventoryItem(new InventoryObject(0, InventoryItemType.Frame, frames[upc].cniframeid, upc, addDate, DateTime.Now, thisFrame.tag_id, InventoryItemStatus.Active));
                            frames[upc].addQuant(locid, 1);
                            frames[upc].should_update_flag = true;
                        }
                    }
                }

                // Tags and frames that could not be matched in the first pass are reported only
                // when prompts is true; otherwise they are dropped.
                if (sb.Length > 0)
                {
                    if (prompts) MessageBox.Show("Sold but not found. " + sb.ToString());
                }
               
                // Only frames changed during this run are saved: created, undeleted, repriced or
                // with a quantity change.
                foreach (var kv in frames)
                {
                    if (kv.Value.should_update_flag)
                    {
                        admin.createFrame(kv.Value);
                    }
                }

                // The "f" value gets the UTC start time and is saved under admin.locid. The
                // settings were loaded under the locid argument, so the two keys match only when
                // those ids are equal.
                aimData = CNIcomponent.updateXML(aimData, "f", now); 
                saveThirdPartyEmployee(ThirdPartyEmpTable.simplyrfid, admin.locid, aimData);
            }
        }

        private string addnote(string pattern, string val)
        {
            // Empty values add nothing. Otherwise a new line is prefixed, so ("Bridge:", "18")
            // gives "\r\nBridge:18" and the notes stack one per line.
            if (string.IsNullOrEmpty(val)) return "";
            return "\r\n" + pattern + val;
        }

        #region Data That Does not Update

        public string getAdminSecretKey()
        {
            // The key from the remote bean is preferred. getCrystalIPv6 is used only when the bean
            // returns null or empty.
            string key = getCbean(false).getAdminKey();
            if (!string.IsNullOrEmpty(key)) return key;
            return getCrystalIPv6("adminSecretKey");
        }

        #endregion

        #region InI_Functions

        public static bool isServer()
        {
            //Check to see if running on the appliance
            string ip = getIP();
            // A machine with no usable IPv4-style address is never treated as the server.
            if (string.IsNullOrEmpty(ip)) return false;

            string dbsource = IniSettings.GetIniValue<string>(IniSettings.Settings.DB_Source, null, null);
            // No configured DB_Source, or a loopback source, means the database is local and this
            // machine counts as the server.
            if (string.IsNullOrEmpty(dbsource)) return true;
            if (dbsource.Equals("127.0.0.1") || dbsource.Equals("localhost") || dbsource.Equals("LocalHost")) return true;
            // Otherwise the configured source must match this machine's address text exactly.
            return ip.Equals(dbsource);
        }

        public static string getHostName()
        {
            return getHostName(false);
        }

        public static string getHostName(bool toUpper)
        {
            // The name is looked up once and cached in the static hostName. toUpper returns an
            // uppercase copy and leaves the cached value unchanged.
            if (string.IsNullOrEmpty(hostName))
                hostName = System.Net.Dns.GetHostName();
            if (toUpper) return hostName.ToUpper();
            else return hostName;
        }

        public static string getIP()
        {
            // Dns.GetHostName can return null on some systems..
            string hostName = System.Net.Dns.GetHostName();

            // Find host by name
            System.Net.IPAddress[] iphostentry = System.Net.Dns.GetHostAddresses(hostName);
            if (!iphostentry.NotNullOrEmpty()) return null;
            // Enumerate IP addresses
            if (iphostentry == null) return null;
            if (iphostentry.Length < 0) return null;

            for (int i = iphostentry.Length - 1; i >= 0; i--)
            {
                string thisip = iphostentry[i].ToString();
                if (string.IsNullOrEmpty(thisip)) continue;
                if (thisip.Length > 15) continue;
                return iphostentry[i].ToString();
            }
            return null;
        }
        #endregion

        public static string getOS()
        {
            try
            {
                // The Visual Basic ComputerInfo full OS name is preferred. The version table below
                // is used only if reading it throws.
                return new Microsoft.VisualBasic.Devices.ComputerInfo().OSFullName;
            }
            catch (Exception)
            {
                // Platform and version numbers map to short labels; for example, Win32NT 6.1 gives
                // "Win7-Win2008Server R2". Any unlisted combination breaks out to "Unknown".
                switch (Environment.OSVersion.Platform)
                {
                    case PlatformID.Win32S:
                        return "Win 3.1";
                    case PlatformID.Win32Windows:
                        switch (Environment.OSVersion.Version.Minor)
                        {
                            case 0:
                                return "Win95";
                            case 10:
                                return "Win98";
                            case 90:
                                return "WinME";
                        }
                        break;
                    case PlatformID.Win32NT:
                        switch (Environment.OSVersion.Version.Major)
                        {
                            case 3:
                                return "NT 3.51";
                            case 4:
                                return "NT 4.0";
                            case 5:
                                switch (Environment.OSVersion.Version.Minor)
                                {
                                    case 0:
                                        return "Win2000";
                                    case 1:
                                        return "WinXP";
                                    case 2:
                                        return "Win2003";
                                }
                                break;
                            case 6:
                                switch (Environment.OSVersion.Version.Minor)
                                {
                                    case 0:
                                        return "Vista-Win2008Server";
                                    case 1:
                                        return "Win7-Win2008Server R2";
                                    case 2:
                                        return "Win8-Win2012Server";
                                    case 3:
                                        return "Win8.1-Win2012Server R2";
                                }
                                break;
                            case 10:
                                return "Win10-WinServer";
                        }
                        break;
                    case PlatformID.WinCE:
                        return "Win CE";
                }
                return "Unknown";
            }
        }
    }
}
