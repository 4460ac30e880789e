/*
 * Holds one part of the admin facade. It has static comparison helpers for rule operators, fuzzy
 * names and dates, and a serialization-based deep clone. Many thin pass-throughs to Data, and
 * raisers for events that other parts of the class subscribe to, are here too. There are also a
 * process launcher and a builder for the enabled payment processors. Most of the code gathers a
 * patient's medications, allergies, immunizations and problems from numbered EHR file types,
 * MedComp records and the database. Each source's audit-log AddWrapper is merged into one out
 * parameter only when auditing is enabled and not ignored.
 */
using NORMETO.VSP.Interface;
using WelneVex;
using DORSAREN;
using normeto.opti.allscript;
using normeto.opti.aims;
using normeto.opti.topconrdx;
using normeto.opti.uts;
using normeto.opti.utilities;
using NHapi.Base.Model;
using NHapi.Base.Parser;
using NHapi.Base.Util;
using NHapi.Model.V251.Datatype;
using NHapi.Model.V251.Group;
using NHapi.Model.V251.Message;
using NHapi.Model.V251.Segment;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using NORMETO.VSP;
using System.Xml.Serialization;

namespace normeto.libs
{
    public partial class NORMETOAdmin : IAdmin
    {
        /// <summary>
        /// Evaluates one textual rule: obj is the field value, op names the operator, val is the
        /// operand. An unknown op, or a parse or other exception, yields false.
        /// </summary>
        public static bool compare(string obj, string op, string val)
        {
            // A null field value fails every operator, including "is empty".
            if (obj == null)
                return false;

            // Both sides map "yes"/"no" to "1"/"0" in any case. This lets a yes/no field match a
            // stored 1 or 0, so "Yes" equals "1" is true.
            if (obj.ToLower() == "yes") obj = "1";
            if (obj.ToLower() == "no") obj = "0";
            if (val != null && val.ToLower() == "yes") val = "1";
            if (val != null && val.ToLower() == "no") val = "0";

            string[] vals;

            try
            {
                switch (op)
                {
                    case "contains":
                        return obj.Contains(val);
                    case "greater than":
                        // Numeric operators need a non-empty obj, and both sides must parse as
                        // decimal. Text such as "abc" throws, the catch logs it, and the result is
                        // false.
                        return (!string.IsNullOrEmpty(obj) && decimal.Parse(obj) > decimal.Parse(val));
                    case "less than":
                        return (!string.IsNullOrEmpty(obj) && decimal.Parse(obj) < decimal.Parse(val));
                    case "inbetween":
                        // val must be "low,high" and the bounds are exclusive. For obj "5" and val
                        // "1, 10" the result is true, but obj "10" gives false. If val has no
                        // comma, vals[1] throws and the result is false.
                        vals = val.Split(',');

                        return (!string.IsNullOrEmpty(obj) && decimal.Parse(obj) > decimal.Parse(vals[0].Trim()) && decimal.Parse(obj) < decimal.Parse(vals[1].Trim()));
                    case "is empty":
                        return string.IsNullOrEmpty(obj);
                    case "has a value":
                        return (!string.IsNullOrEmpty(obj));
                    // "contains" and "equals" are case-sensitive ordinal string checks. "equals"
                    // with a null val is false. "contains" with a null val throws, and the catch
                    // turns that into false.
                    case "equals":
                        return obj.Equals(val);
                }
            }
            catch (Exception excp)
            {
                // Failures are logged, never rethrown, so callers cannot tell a bad operand from a
                // non-match.
                Logger.WriteError(excp);
            }

            return false;
        }

        public string[] getAllTemplateNames()
        {
            return Data.getAllTemplateNames();
        }

        /// <summary>
        /// Returns "" when locid is 0, when multiLocation is off, or when there are no locations.
        /// The first location with a matching locid gives its name. An id with no match falls back
        /// to its number as text, so 42 gives "42".
        /// </summary>
        public string getLocationName(int locid)
        {
            NORMETOLocation[] locs = this.locs;

            if (locid != 0 && multiLocation && locs != null && locs.Length > 0)
            {
                for (int i = 0; i < locs.Length; i++)
                    if (locs[i].locid == locid)
                        return locs[i].name;

                return locid.ToString();
            }

            return "";
        }

        /// <summary>
        /// Generic equality: a null on either side gives false, even when both are null. String
        /// calls pick the non-generic areEqual(string, string) overload instead, because C# prefers
        /// it when both fit.
        /// </summary>
        public static bool areEqual<T>(T a, T b)
        {
            if (a == null || b == null)
                return false;
            else
                return a.Equals(b);
        }

        /// <summary>
        /// Names match when they are equal ignoring case, or when their soundex keys match. Null
        /// and empty count as the same.
        /// </summary>
        public static bool areSimilar(string a, string b)
        {
            // Key example: "Smith" and "SMITH" match at the equality step without reaching
            // soundex.
            if (string.IsNullOrEmpty(a))
                return string.IsNullOrEmpty(b);
            else if (areEqual(a, b))
                return true;
            else if (areEqual(soundex(a), soundex(b)))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds a phonetic key. It lowercases, runs an ordered chain of replacements, collapses
        /// runs of the same letter, drops non-letters and uppercases. Null or empty input returns
        /// an empty string.
        /// </summary>
        public static string soundex(string s)
        {
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(s))
            {
                // The replacements run in sequence, and each works on the previous result, so
                // their order is part of the rule. Trace for "Smith": "th"→"d" gives "smid",
                // "i"→"e" gives "smed", "d"→"t" gives "smet", "m"→"n" gives "snet", and the key is
                // "SNET".
                string sound = s.ToLower();
                // Multi-letter patterns come before the single letters they contain. If "t"→"d"
                // ran first, "tion" and "th" could no longer be found.
                sound = sound.Replace("ough", "uf");
                sound = sound.Replace("tsch", "sh");
                sound = sound.Replace("tion", "shun");
                sound = sound.Replace("pp", "p");
                sound = sound.Replace("ll", "l");
                sound = sound.Replace("mm", "m");
                sound = sound.Replace("nn", "n");
                sound = sound.Replace("ss", "s");
                sound = sound.Replace("rr", "r");
                sound = sound.Replace("tt", "t");
                sound = sound.Replace("ngu", "w");
                sound = sound.Replace("ky", "ki");
                sound = sound.Replace("mp", "m");
                sound = sound.Replace("ch", "k");
                sound = sound.Replace("ck", "k");
                sound = sound.Replace("ph", "f");
                sound = sound.Replace("th", "d");
                // Runs after "th"→"d", so every "t" and "th" has become "d" here. Later "d"→"t"
                // turns them all into "t".
                sound = sound.Replace("t", "d");
                sound = sound.Replace("ps", "s");
                sound = sound.Replace("bj", "j");
                sound = sound.Replace("q", "k");
                sound = sound.Replace("h", "j");
                sound = sound.Replace("age", "aj");
                sound = sound.Replace("oo", "u");
                sound = sound.Replace("oa", "o");
                sound = sound.Replace("ou", "u");
                sound = sound.Replace("oe", "o");
                sound = sound.Replace("ea", "e");
                sound = sound.Replace("ae", "a");
                sound = sound.Replace("au", "o");
                sound = sound.Replace("ue", "u");
                sound = sound.Replace("ei", "e");
                sound = sound.Replace("ee", "e");
                sound = sound.Replace("ie", "e");
                sound = sound.Replace("ey", "e");
                sound = sound.Replace("ay", "a");
                // Every "i" becomes "e" only after the "ie", "ei" and "ci" style pairs above have
                // been handled. That is why the "ci" rule further down never sees an "i".
                sound = sound.Replace("i", "e");
                sound = sound.Replace("y", "j");
                sound = sound.Replace("ce", "se");
                sound = sound.Replace("ci", "si");
                sound = sound.Replace("or", "r");
                sound = sound.Replace("ow", "o");
                sound = sound.Replace("er", "r");
                sound = sound.Replace("ar", "r");
                sound = sound.Replace("z", "s");
                sound = sound.Replace("v", "f");
                sound = sound.Replace("es", "s");
                sound = sound.Replace("ef", "f");
                sound = sound.Replace("c", "k");
                sound = sound.Replace("b", "p");
                // The last merges map voiced letters to one form: "b"→"p", "d"→"t", "m"→"n". This
                // lets "Bart" and "Part" end with the same key.
                sound = sound.Replace("d", "t");
                sound = sound.Replace("m", "n");

                // Collapses runs of the same character, for example "snnet" to "snet". ch2 holds
                // the previous character. ch1 is always one character long, so ch2 is updated on
                // every step.
                StringBuilder sb2 = new StringBuilder();
                string ch1 = string.Empty;
                string ch2 = string.Empty;
                for (int i = 0; i < sound.Length; i++)
                {
                    ch1 = sound.Substring(i, 1);
                    if (!ch1.Equals(ch2))
                        sb2.Append(ch1);

                    if (!string.IsNullOrEmpty(ch1))
                        ch2 = ch1;
                }
                sound = sb2.ToString();

                // Only letters go into the key, so digits, spaces and punctuation are dropped. Two
                // inputs made only of such characters both give an empty key and so count as
                // similar.
                for (int i = 0; i < sound.Length; i++)
                    if (char.IsLetter(sound, i))
                        sb.Append(sound.Substring(i, 1));
            }

            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// String equality: null and empty are equal to each other. Any other pair is compared
        /// exactly first, then with invariant-culture ignore-case.
        /// </summary>
        public static bool areEqual(string a, string b)
        {
            if (string.IsNullOrEmpty(a))
                return string.IsNullOrEmpty(b);
            else if (a.Equals(b))
                return true;
            else if (string.Equals(a, b, StringComparison.InvariantCultureIgnoreCase))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Falls back to comparing what NORMETOString.getAlphaNumericStr returns for each name.
        /// </summary>
        public static bool areSameName(string a, string b)
        {
            // Tries areEqual first, which ignores case and treats null and empty as equal, before
            // the alphanumeric fallback.
            if (areEqual(a, b))
                return true;
            else if (areEqual(NORMETOString.getAlphaNumericStr(a, true), NORMETOString.getAlphaNumericStr(b, true)))
                return true;

            return false;
        }

        /// <summary>
        /// Two nulls are equal. If only b is null, it becomes DateTime.MinValue, so it matches only
        /// an a that the DateTime overload treats as equal to MinValue.
        /// </summary>
        public static bool areEqualDate(DateTime? a, DateTime? b)
        {
            if (!a.HasValue)
                return !b.HasValue;
            else
                return areEqualDate(a.Value, b.GetValueOrDefault());
        }

        /// <summary>
        /// Same null rules as areEqualDate, with the check going on to hours, minutes and seconds.
        /// </summary>
        public static bool areEqualTime(DateTime? a, DateTime? b)
        {
            if (!a.HasValue)
                return !b.HasValue;
            else
                return areEqualTime(a.Value, b.GetValueOrDefault());
        }

        /// <summary>
        /// The calendar day must match through areEqualDate, then hour, minute and second must
        /// match too. Milliseconds are ignored, so 08:15:30.100 and 08:15:30.900 on the same day
        /// are equal.
        /// </summary>
        public static bool areEqualTime(DateTime a, DateTime b)
        {
            if (!areEqualDate(a, b))
                return false;

            if (a.Hour != b.Hour)
                return false;

            if (a.Minute != b.Minute)
                return false;

            if (a.Second != b.Second)
                return false;

            return true;
        }

        /// <summary>
        /// Compares only the calendar day. For example, 08:00 and 17:30 on the same day are equal.
        /// DateTime.MinValue and DateTime.MaxValue both act as "no date" and equal each other.
        /// </summary>
        public static bool areEqualDate(DateTime a, DateTime b)
        {
            // Exactly equal values, including MinValue with MinValue, return true right away.
            if (a == b)
                return true;

            // A real a compares year, month and day with b. If a is MinValue or MaxValue, the
            // result is true only when b is also MinValue or MaxValue.
            if (a < DateTime.MaxValue && a > DateTime.MinValue)
            {
                if (a.Year != b.Year)
                    return false;
                if (a.Month != b.Month)
                    return false;
                if (a.Day != b.Day)
                    return false;
            }
            else
                return (!(b < DateTime.MaxValue && b > DateTime.MinValue));

            return true;
        }

        /// <summary>
        /// Deep-copies source by writing it with BinaryFormatter into memory and reading it back.
        /// Every object in the graph must be serializable, or Serialize throws.
        /// </summary>
        public static T Clone<T>(T source)
        {
            // Checks the static type T before the null check, so a non-serializable T throws even
            // when source is null.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (object.ReferenceEquals(source, null))
            {
                return default(T);
            }

            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();

            using (stream)
            {
                formatter.Serialize(stream, source);
                // Rewinds the stream to the start, so Deserialize reads the bytes just written and
                // not the empty end of the stream.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Builds a date, expanding two-digit years. Any invalid year, month or day combination
        /// returns DateTime.MinValue instead of throwing.
        /// </summary>
        DateTime getDateTime(int year, int month, int day)
        {
            try
            {
                // Years below 100 use the current two-digit year as a pivot. With century 20 and
                // current two-digit year 24, year 15 becomes 2015 and year 30 becomes 1930.
                if (100 > year)
                {
                    int currentCent = int.Parse(DateTime.Today.ToString("yyyy"));
                    currentCent = (int)Math.Floor((decimal)currentCent / (decimal)100);

                    int currentYear = int.Parse(DateTime.Today.ToString("yy"));
                    if (year <= currentYear)
                        year += (currentCent * 100);
                    else
                        year += ((currentCent - 1) * 100);
                }

                return new DateTime(year, month, day);
            }
            catch (Exception)
            {
                // DateTime.MinValue is the failure value, and areEqualDate treats it as "no date".
                return DateTime.MinValue;
            }
        }


        public TabletInfo[] getTabletInfo()
        {
            return Data.getTabletInfo();
        }
        /// <summary>
        /// An id of 0 marks a new record, which is created. Any other id updates the existing
        /// record.
        /// </summary>
        public bool updateTabletInfo(TabletInfo info)
        {
            if (info.id == 0)
                return Data.createTabletInfo(info);
            else
                return Data.updateTabletInfo(info);
        }

        public bool deleteTabletInfo(int id)
        {
            return Data.deleteTabletInfo(id);
        }

        /// <summary>
        /// Raises mainPageUpdateFromWeb with the patient as the sender and no event args. It does
        /// nothing when no handler is attached.
        /// </summary>
        public void updateFromWebsite(Patient p)
        {
            if (mainPageUpdateFromWeb != null)
                mainPageUpdateFromWeb(p, null);
        }

        public void closeMP()
        {
            if (mpCloseMPEH != null)
                mpCloseMPEH(null, null);
        }
        /// <summary>
        /// Returns what the subscribed handler returns, or false when none is attached. With
        /// several handlers, a multicast delegate returns only the last one's result.
        /// </summary>
        public bool loadMainPage(loadMainEventArgs e)
        {
            if (loadMainEH != null)
                return loadMainEH(null, e);

            return false;
        }
        public void stopAutoLogOff()
        {
            if (stopAutoLogOffeh != null)
                stopAutoLogOffeh(null, null);
        }

        public void startAutoLogOff()
        {
            if (startAutoLogOffeh != null)
                startAutoLogOffeh(null, null);
        }

        /// <summary>
        /// The attribute lets this catch block also handle corrupted-state exceptions, such as
        /// access violations from native capture code. All exceptions are swallowed, so the caller
        /// never sees a webcam failure.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public void setWebCam(System.Windows.Forms.PictureBox pb, EventHandler saveEvent)
        {
            try
            {
                // webcamOn picks one of two WebCam dialog classes. Either one opens as a modal
                // dialog with the same PictureBox and save handler.
                if (webcamOn)
                {
                    normeto.webcam.WebCam cam = new normeto.webcam.WebCam(pb, saveEvent);
                    cam.ShowDialog();
                }
                else
                {
                    normeto.webcam2.WebCam cam = new normeto.webcam2.WebCam(pb, saveEvent);
                    cam.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts the command without elevation.
        /// </summary>
        public static void runThread(string command, string args)
        {
            runThread(command, args, false);
        }

        /// <summary>
        /// Starts an external program from inside the program's own directory. Failures show a
        /// message box and are not thrown, and the working directory is always reset to rootDir
        /// afterwards.
        /// </summary>
        public static void runThread(string command, string args, bool admin)
        {
            try
            {
                // Changes the working directory to the command's folder first, so relative paths
                // used by the started program resolve there. If this change fails, the start is
                // still attempted.
                string root = Path.GetDirectoryName(command);

                Logger.Write(LoggingLevel.Verbose, string.Concat("Directory Root=", root));
                if (!string.IsNullOrEmpty(root))
                {
                    try
                    {
                        Directory.SetCurrentDirectory(root);
                    }
                    catch (Exception)
                    {
                    }
                }
                Logger.Write(LoggingLevel.Verbose, string.Concat("Current Dir=", Directory.GetCurrentDirectory()));
                if (command != null)
                {
                    // Elevated starts need UseShellExecute with the "runas" verb, which brings up
                    // the Windows elevation prompt. The other branches call Process.Start
                    // directly.
                    if (admin)
                    {
                        System.Diagnostics.ProcessStartInfo psInfo = new System.Diagnostics.ProcessStartInfo();
                        psInfo.UseShellExecute = true;
                        psInfo.Verb = "runas";
                        psInfo.FileName = command;
                        psInfo.Arguments = args;
                        System.Diagnostics.Process.Start(psInfo);
                    }
                    else if (!string.IsNullOrEmpty(args))
                    {
                        Logger.Write(string.Concat("RUN:", command, " ", args));
                        System.Diagnostics.Process.Start(command, args);
                    }
                    else
                    {
                        Logger.Write(string.Concat("RUN:", command));
                        System.Diagnostics.Process.Start(command);
                    }
                }
            }
            catch (Exception excp)
            {
                Logger.MessageBoxShow(string.Concat("Error when running ", command, args), excp);
            }
            finally
            {
                // Runs on success and on failure, so a launch never leaves the process in the
                // command's directory.
                Directory.SetCurrentDirectory(rootDir);
            }
        }

        public string getSPNotes(int acctid, DateTime? dt, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getSPNotes(acctid, dt, out alAddWrap);
        }

        public string getCLNotes(int acctid, DateTime? dt)
        {
            return Data.getCLNotes(acctid, dt);
        }

        public bool updateSPNotes(int acctid, DateTime? dt, string xml)
        {
            return Data.updateSPNotes(acctid, dt, xml);
        }

        public bool updateCLNotes(int acctid, DateTime? dt, string xml)
        {
            return Data.updateCLNotes(acctid, dt, xml);
        }

        /// <summary>
        /// Reads the credit-card settings XML once. It adds one processor wrapper for each
        /// "_Enabled" flag set, in the order Tsys, USAePay, XpressLink, Wpay. Each wrapper gets the
        /// whole XML. With no flags set, the result is an empty array.
        /// </summary>
        public IPaymentProcessor[] getPaymentProcessors()
        {
            List<IPaymentProcessor> procs = new List<IPaymentProcessor>();

            string ccInfo = getINIData(INI_FID_Types.CreditCardInfo);

            if (CNIcomponent.getBoolFromXML(ccInfo, "Tsys_Enabled"))
            {
                CC_TSYS_Wrapper tsys = new CC_TSYS_Wrapper(ccInfo);

                procs.Add(tsys);
            }
            if (CNIcomponent.getBoolFromXML(ccInfo, "USAePay_Enabled"))
            {
                CC_USAePay_Wrapper usae = new CC_USAePay_Wrapper(ccInfo);

                procs.Add(usae);
            }
            if (CNIcomponent.getBoolFromXML(ccInfo, "XpressLink_Enabled"))
            {
                CC_XpressLink_Wrapper xpr = new CC_XpressLink_Wrapper(ccInfo);

                procs.Add(xpr);
            }
            if (CNIcomponent.getBoolFromXML(ccInfo, "Wpay_Enabled"))
            {
                CC_Wpay_Wrapper wpay = new CC_Wpay_Wrapper(ccInfo);

                procs.Add(wpay);
            }

            return procs.ToArray();
        }

        /// <summary>
        /// Swaps the slots num1 and num2 for one account in two tables. Each table takes three
        /// updates through the holding value 120.
        /// </summary>
        public void switchInsImages(int acctid, int num1, int num2)
        {
            // Without the holding step, moving num2 to num1 would collide with the rows already at
            // num1. With num1=1 and num2=2: rows at 1 go to 120, rows at 2 go to 1, and rows at
            // 120 go to 2.
            string qry = "update ins_card_info set misc=120 where misc=" + num1 + " and acctid=" + acctid;
            int rownum = runUpdate(qry);


            qry = "update ins_card_info set misc=" + num1 + " where misc=" + num2 + " and acctid=" + acctid;
            rownum = runUpdate(qry);

            qry = "update ins_card_info set misc=" + num2 + " where misc=120 and acctid=" + acctid;
            rownum = runUpdate(qry);

            // Same three-step swap for the id column of pat_ins_card, so both tables stay numbered
            // the same way.
            runUpdate("update pat_ins_card set id=120 where id=" + num1 + " and acctid=" + acctid);
            runUpdate("update pat_ins_card set id=" + num1 + " where id=" + num2 + " and acctid=" + acctid);
            runUpdate("update pat_ins_card set id=" + num2 + " where id=120 and acctid=" + acctid);
        }

        public bool checkTemplateIDExists(string templateid)
        {
            return Data.checkTemplateIDExists(templateid);
        }

        public List<Patient> getPatientsByIns(int[] insids, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getPatientsByIns(insids, out alAddWrap);
        }

        public List<Patient> getPatientProfit(DateTime? sdate, DateTime? edate, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return Data.getPatientProfit(sdate, edate, out alAddWrapList);
        }

        public int getUpdaterVersion()
        {
            return Data.getUpdaterVersion();
        }

        /// <summary>
        /// Refreshes the updater through Data, then stores the updater version read back from Data
        /// in the INI setting Updater_Version.
        /// </summary>
        public void refreshUpdater()
        {
            Data.refreshUpdater();

            IniSettings.SetIniValue(IniSettings.Settings.Updater_Version, Data.getUpdaterVersion().ToString());
        }

        /// <summary>
        /// Builds one medication list from up to four sources, in this order: EHR file type 7, EHR
        /// file type 3, MedComp drugs, and external medications. Each audit wrapper is merged into
        /// alAddWrap only when auditing is enabled, ignoreAuditLog is false, and that source added
        /// something. alAddWrap stays null if nothing is recorded.
        /// </summary>
        public List<orderWrapper> getMedications(int acctid, bool medicationHistory, bool orders, bool mcs, bool getExternal, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            List<orderWrapper> orderWrapperList = new List<orderWrapper>();
            bool recordAuditItem;

            // Each type 7 file's bytes are turned into XML text and deserialized as a BasicOrder.
            // A file that fails is logged and skipped, and the rest still load.
            if (medicationHistory)
            {
                AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;

                File[] t7 = Admin.getEHRFiles(acctid, 7, ignoreAuditLog, out alAddWrapTemp);

                recordAuditItem = false;

                for (int i = 0; i < t7.Length; i++)
                {
                    try
                    {
                        BasicOrder order = Deserialize<BasicOrder>(ByteArrayToStr(t7[i].data), true);
                        orderWrapper wrapper = new orderWrapper(order, acctid);

                        orderWrapperList.Add(wrapper);
                        recordAuditItem = true;
                    }
                    catch (Exception excp)
                    {
                        Logger.Write("Could not deserialize BasicOrder (Medication) from EHR_File of type " + 7 + Environment.NewLine + excp.Message);
                    }
                }

                // recordAuditItem is true only if at least one order from this source
                // deserialized, so a source whose files all failed adds no audit entry.
                if (AuditLog_Status.auditLogIsEnabled())
                    if (recordAuditItem && !ignoreAuditLog)
                    {
                        AuditLog_RecordAction.AddWrapper.set(alAddWrapTemp, null, new List<SubDataType>() { SubDataType.Medications });
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
                    }
            }
            // Same steps as for type 7, using EHR file type 3.
            if (orders)
            {
                AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;

                File[] t3 = Admin.getEHRFiles(acctid, 3, ignoreAuditLog, out alAddWrapTemp);

                recordAuditItem = false;

                for (int i = 0; i < t3.Length; i++)
                {
                    try
                    {
                        BasicOrder order = Deserialize<BasicOrder>(ByteArrayToStr(t3[i].data), true);
                        orderWrapper wrapper = new orderWrapper(order, acctid);

                        orderWrapperList.Add(wrapper);
                        recordAuditItem = true;
                    }
                    catch (Exception excp)
                    {
                        Logger.Write("Could not deserialize BasicOrder (Medication) from EHR_File of type " + 3 + Environment.NewLine + excp.Message);
                    }
                }

                if (AuditLog_Status.auditLogIsEnabled())
                    if (recordAuditItem && !ignoreAuditLog)
                    {
                        AuditLog_RecordAction.AddWrapper.set(alAddWrapTemp, null, new List<SubDataType>() { SubDataType.Medications });
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
                    }
            }
            // MedComp drugs are added only if no order already in the list, from any earlier
            // source or earlier MedComp, refers to the same thing.
            if (mcs)
            {
                AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;

                recordAuditItem = false;

                MedComp[] medcomps = getMedComp(acctid, ignoreAuditLog, out alAddWrapTemp);

                for (int i = 0; i < medcomps.Length; i++)
                {
                    AuditLog_RecordAction.AddWrapper alAddWrapTemp2 = null;

                    List<BasicOrder> om = medcomps[i].getMedRecDrugs(out alAddWrapTemp2);

                    foreach (BasicOrder order in om)
                    {
                        // Each MedComp order's Item is cast to MedicationOrder, which assumes
                        // these orders are always medication orders.
                        MedicationOrder o = (MedicationOrder)order.Item;

                        // When a drug is present, a missing Strength is filled with an empty
                        // Amount. Missing Directions become a list with one empty MedOrderSIG, so
                        // later code can read these without null checks.
                        if (o.Drug != null)
                        {
                            if (o.Drug.Strength == null)
                                o.Drug.Strength = new Amount();

                            if (o.Directions == null)
                            {
                                o.Directions = new List<MedOrderSIG>();
                                o.Directions.Add(new MedOrderSIG());
                            }
                        }

                        bool alreadyExists = false;

                        // Duplicate check through RefersToSameAs against every wrapper collected
                        // so far. The first match stops the search.
                        foreach (orderWrapper wrap in orderWrapperList)
                            if (o.RefersToSameAs(wrap.Order.Item))
                            {
                                alreadyExists = true;
                                break;
                            }

                        if (alreadyExists == false)
                        {
                            orderWrapper wrapper = new orderWrapper(order, acctid);

                            orderWrapperList.Add(wrapper);
                            recordAuditItem = true;
                        }
                    }
                }

                if (AuditLog_Status.auditLogIsEnabled())
                    if (recordAuditItem && !ignoreAuditLog)
                    {
                        AuditLog_RecordAction.AddWrapper.set(alAddWrapTemp, null, new List<SubDataType>() { SubDataType.Medications });
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
                    }
            }
            // External medications are appended without the duplicate check. Their audit wrapper
            // is merged whenever the list is non-empty.
            if (getExternal)
            {
                AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;

                List<orderWrapper> omExt = getMedicationsExternal(acctid, ignoreAuditLog, out alAddWrapTemp);

                if (ValneVo.NotNullOrEmpty(omExt))
                {
                    for (int i = 0; i < omExt.Count; i++)
                        orderWrapperList.Add(omExt[i]);

                    if (AuditLog_Status.auditLogIsEnabled())
                        if (!ignoreAuditLog)
                        {
                            AuditLog_RecordAction.AddWrapper.set(alAddWrapTemp, null, new List<SubDataType>() { SubDataType.Medications });
                            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
                        }
                }
            }

            return orderWrapperList;
        }

        public List<orderWrapper> getMedicationsExternal(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedicationsExternal(acctid, false, out alAddWrap);
        }

        /// <summary>
        /// Loads medications from EHR file type 14. Each is marked as an External source and keeps
        /// its file id, so it can be traced back to its file. There is no try/catch, so a file that
        /// fails to deserialize throws to the caller.
        /// </summary>
        public List<orderWrapper> getMedicationsExternal(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<orderWrapper> orderWrapperList = new List<orderWrapper>();

            // Label "Medications (External)" and the Medications data type are set on the audit
            // wrapper before deserializing, whether or not any file then loads.
            File[] files = Admin.getEHRFiles(acctid, 14, ignoreAuditLog, out alAddWrap);

            if (AuditLog_Status.auditLogIsEnabled())
                if (!ignoreAuditLog)
                    AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Medications (External)", new List<SubDataType>() { SubDataType.Medications });

            for (int i = 0; i < files.Length; i++)
            {
                BasicOrder order = Deserialize<BasicOrder>(ByteArrayToStr(files[i].data), true);
                orderWrapper wrapper = new orderWrapper(order, acctid);

                wrapper.sourceType = orderWrapper.SourceType.External;
                wrapper.fid = files[i].fid;
                orderWrapperList.Add(wrapper);
            }

            return orderWrapperList;
        }

        public List<drugallergyWrapper> getAllergies(int acctid, bool getExternal, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getAllergies(acctid, getExternal, false, out alAddWrap);
        }

        /// <summary>
        /// Database allergies come first, then, if asked, external ones from EHR file type 15.
        /// Audit wrappers from both are merged into alAddWrap, which starts as null.
        /// </summary>
        public List<drugallergyWrapper> getAllergies(int acctid, bool getExternal, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            List<drugallergyWrapper> allergyWrapperList = new List<drugallergyWrapper>();

            AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;

            // Each source's wrapper is merged only while auditing is enabled and not ignored.
            List<drugallergyWrapper> dmal = drugallergyWrapper.retrieveFromDatabaseForAcctid(acctid, ignoreAuditLog, out alAddWrapTemp);

            if (AuditLog_Status.auditLogIsEnabled())
                if (!ignoreAuditLog)
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);

            foreach (drugallergyWrapper wrap in dmal)
                allergyWrapperList.Add(wrap);

            // External allergies are appended without any duplicate check against the database
            // ones.
            if (getExternal)
            {
                allergyWrapperList.AddRange(getAllergiesExternal(acctid, ignoreAuditLog, out alAddWrapTemp));

                if (AuditLog_Status.auditLogIsEnabled())
                    if (!ignoreAuditLog)
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
            }

            return allergyWrapperList;
        }

        public List<drugallergyWrapper> getAllergiesExternal(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getAllergiesExternal(acctid, false, out alAddWrap);
        }

        /// <summary>
        /// Deserializes each EHR file of type 15 as a DrugAllergy and wraps it with its file id.
        /// Deserialization errors are not caught here.
        /// </summary>
        public List<drugallergyWrapper> getAllergiesExternal(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<drugallergyWrapper> allergyWrapperList = new List<drugallergyWrapper>();

            File[] files = getEHRFiles(acctid, 15, ignoreAuditLog, out alAddWrap);

            if (AuditLog_Status.auditLogIsEnabled())
                if (!ignoreAuditLog)
                    AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Drug Allergies (External)");

            foreach (File file in files)
            {
                string xml = ByteArrayToStr(file.data);
                DrugAllergy order = Deserialize<DrugAllergy>(xml, true);
                drugallergyWrapper wrapper = new drugallergyWrapper(order, acctid);

                wrapper.fid = file.fid;
                allergyWrapperList.Add(wrapper);
            }

            return allergyWrapperList;
        }

        public List<Immunization> getImmunizations(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getImmunizations(acctid, false, out alAddWrap);
        }

        /// <summary>
        /// Loads immunizations from EHR file type 2 and stores each file's id on the record it came
        /// from.
        /// </summary>
        public List<Immunization> getImmunizations(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<Immunization> immunList = new List<Immunization>();

            File[] immunFiles = getEHRFiles(acctid, 2, ignoreAuditLog, out alAddWrap);

            if (AuditLog_Status.auditLogIsEnabled())
                if (!ignoreAuditLog)
                    AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Immunizations");

            foreach (File file in immunFiles)
            {
                // A file that fails to read or deserialize is skipped with no log, so the list
                // holds only the records that parsed.
                try
                {
                    string xml = ByteArrayToStr(file.data);
                    Immunization immun = Deserialize<Immunization>(xml, true);

                    immun.Fid = file.fid;
                    immunList.Add(immun);
                }
                catch (Exception)
                {
                }
            }

            return immunList;
        }

        /// <summary>
        /// Makes one DiagInfo for each MedComp diagnosis. Each one carries that MedComp's start
        /// time, drug list and drug summary, so all problems from one MedComp share them. There is
        /// no ignoreAuditLog setting: the three per-MedComp wrappers are merged whenever auditing
        /// is enabled.
        /// </summary>
        public List<DiagInfo> getDiags(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            List<DiagInfo> retVal = new List<DiagInfo>();
            Field[] medRecFields = Admin.readCurrentDiagFields(null); // Get Diag Fields which contain info to save problems "Code System"


            // Medication Composition stuff
            AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;

            // Each MedComp must have a startDateTime, because startDateTime.Value below throws
            // InvalidOperationException when it is null.
            MedComp[] medCompList = Admin.getMedComp(acctid, out alAddWrapTemp);

            foreach (MedComp medComp in medCompList)
            {
                AuditLog_RecordAction.AddWrapper alAddWrapTemp2 = null;

                List<BasicOrder> om = medComp.getMedRecDrugs(out alAddWrapTemp2);

                if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp2);

                // The same alAddWrapTemp2 variable is reused for each call. It is merged right
                // after each call, before the next call overwrites it.
                string orderSummary = medComp.getMedRecDrugSummary(out alAddWrapTemp2);

                if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp2);

                List<MedRecProblem> md = medComp.getMedRecDiags(medRecFields, out alAddWrapTemp2);

                if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp2);

                foreach (MedRecProblem mrp in md)
                {
                    DiagInfo dInfo = new DiagInfo(mrp, medComp.startDateTime.Value, om, orderSummary);

                    retVal.Add(dInfo);
                }
            }

            return retVal;
        }

        public List<problemWrapper> getMedRecDiags(int acctid, bool getFromEHRFile, bool getExternal, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedRecDiags(acctid, getFromEHRFile, getExternal, null, null, appDataCont, out alAddWrap);
        }

        public List<problemWrapper> getMedRecDiags(int acctid, bool getFromEHRFile, bool getExternal, DateTime? startDate, DateTime? endDate, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedRecDiags(acctid, getFromEHRFile, getExternal, startDate, endDate, null, null, appDataCont, out alAddWrap);
        }

        public List<problemWrapper> getMedRecDiags(int acctid, bool getFromEHRFile, bool getExternal, DateTime? startDate, DateTime? endDate, MedComp[] medComps, AuditLog_RecordAction.AddWrapper alAddWrapMedComps, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedRecDiags(acctid, getFromEHRFile, getExternal, startDate, endDate, medComps, alAddWrapMedComps, false, appDataCont, out alAddWrap);
        }

        /// <summary>
        /// Gathers problems in this order: EHR file problems, MedComp problems (skipping codes
        /// already present), the database problem_list, then external problems. The shorter
        /// overloads pass null dates, null medComps, a null alAddWrapMedComps and ignoreAuditLog
        /// false.
        /// </summary>
        public List<problemWrapper> getMedRecDiags(int acctid, bool getFromEHRFile, bool getExternal, DateTime? startDate, DateTime? endDate, MedComp[] medComps, AuditLog_RecordAction.AddWrapper alAddWrapMedComps, bool ignoreAuditLog, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            List<problemWrapper> problemWrapperList = new List<problemWrapper>();
            AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;

            // EHR File problems
            if (getFromEHRFile)
            {
                // EHR file problems go in first, so later MedComp problems with the same code are
                // dropped in their favour.
                List<problemWrapper> pwapper = getEHRFileDiags(acctid, ignoreAuditLog, out alAddWrapTemp);

                if (AuditLog_Status.auditLogIsEnabled())
                    if (!ignoreAuditLog)
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);

                problemWrapperList.AddRange(pwapper);
            }

            // Medication Composition stuff
            Field[] medRecFields = Admin.readCurrentDiagFields(appDataCont); // Get Diag Fields which contain info to save problems "Code System"
            List<MedRecProblem> medRecProbList = new List<MedRecProblem>();

            // Combines diagnoses taken from the given MedComps with those from getMedCompProblems
            // into one list, before the duplicate check.
            ValneVo.AddRange<MedRecProblem>(ref medRecProbList, MedComp.getMedRecDiags(medRecFields, medComps, ignoreAuditLog, out alAddWrapTemp));
            ValneVo.AddRange<MedRecProblem>(ref medRecProbList, getMedCompProblems(acctid, null, null, medComps, appDataCont, out alAddWrapTemp));

            if (AuditLog_Status.auditLogIsEnabled())
                if (!ignoreAuditLog)
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);

            // A MedComp problem is added only if no wrapper already in the list has an equal code.
            // This includes MedComp problems added earlier in this loop, so two problems with the
            // same code give one wrapper.
            foreach (MedRecProblem mrp in medRecProbList)
            {
                bool alreadyExists = false;

                foreach (problemWrapper pwap in problemWrapperList)
                    if (pwap.Problem.code.Equals(mrp.code))
                    {
                        alreadyExists = true;
                        break;
                    }

                if (alreadyExists == false)
                {
                    problemWrapper pwapper = new problemWrapper(mrp, acctid);

                    problemWrapperList.Add(pwapper);
                }
            }

            // Database problems (DB->problem_list)
            List<problemWrapper> problemsFromDB = problemWrapper.retrieveProblemsFromDatabase(acctid, out alAddWrap);

            // Database problems are appended without the code check, so a code can appear both
            // from a MedComp and from the database.
            problemWrapperList.AddRange(problemsFromDB);

            // When the list is non-empty and auditing applies, the result of BasicUtilities.clone
            // on alAddWrapMedComps is tagged ProblemList and merged into alAddWrap.
            if (AuditLog_Status.auditLogIsEnabled())
                if (!ignoreAuditLog)
                    if (problemWrapperList.Count > 0)
                    {
                        alAddWrapTemp = VelteRix.BasicUtilities.clone(alAddWrapMedComps, true, true);

                        AuditLog_RecordAction.AddWrapper.set(alAddWrapTemp, null, new List<SubDataType>() { SubDataType.ProblemList });
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
                    }

            // External problems are appended last, without the code check.
            if (getExternal)
            {
                List<problemWrapper> dpws = getMedRecDiagsExternal(acctid, ignoreAuditLog, out alAddWrapTemp);

                if (AuditLog_Status.auditLogIsEnabled())
                    if (!ignoreAuditLog)
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);

                foreach (problemWrapper pw in dpws)
                    problemWrapperList.Add(pw);
            }

            return problemWrapperList;
        }

    }
}
