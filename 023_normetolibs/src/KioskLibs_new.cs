/*
 * Holds the kiosk's shared data types and its bridge to the back-end admin object. KioskAdmin
 * serves each get or set request in one of two ways: it calls a local NORMETOAdmin directly
 * through utilizeFromStandardAdmin, or it writes an encrypted request file into a shared folder
 * and polls for a matching response file. Kiosk_v2 keeps the screen settings, and its static
 * helpers turn images to and from base64 text. Kiosk buttons and pages become length-prefixed,
 * comma-separated text and are read back from it through TypeConverters, so the page text layout
 * and the parser must change together. Hl7EntityIdentifier supplies reusable comparers over its
 * two numeric keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using NORMETOLibs_Utilities = VelteRix.BasicUtilities;
using opt_utils = normeto.opti.utilities.Utilities;
using NORMETOAdminClass = normeto.libs.NORMETOAdmin;
using System.Windows.Forms;
using System.Drawing;

namespace normeto.libs
{
    /// <summary>
    /// Pairs a table index with an id; its comparers can order a list by either key or by both.
    /// </summary>
    public class Hl7EntityIdentifier
    {
        /// <summary>
        /// First sort key in CompareTableIndexAndId.
        /// </summary>
        public long tableIndex;
        public long id;

        /// <summary>
        /// Each comparer is created on the first request and then reused, so repeated sorts share
        /// one instance.
        /// </summary>
        [NonSerialized]
        private static IComparer<Hl7EntityIdentifier> TableIndexComparer;
        [NonSerialized]
        private static IComparer<Hl7EntityIdentifier> IdComparer;
        [NonSerialized]
        private static IComparer<Hl7EntityIdentifier> TableIndexAndIdComparer;

        public Hl7EntityIdentifier(long tableIndex, long id)
        {
            this.tableIndex = tableIndex;
            this.id = id;
        }

        /// <summary>
        /// Lazily creates the table-index comparer on first call and returns the same instance on
        /// every later call.
        /// </summary>
        public static IComparer<Hl7EntityIdentifier> CompareTableIndex()
        {
            if (TableIndexComparer == null)
                TableIndexComparer = new ComparerClasses.CompareTableIndex();
            return TableIndexComparer;
        }

        /// <summary>
        /// Lazily creates the id comparer on first call and returns the same instance on every
        /// later call.
        /// </summary>
        public static IComparer<Hl7EntityIdentifier> CompareId()
        {
            if (IdComparer == null)
                IdComparer = new ComparerClasses.CompareId();
            return IdComparer;
        }

        /// <summary>
        /// Lazily creates the combined comparer on first call and returns the same instance on
        /// every later call.
        /// </summary>
        public static IComparer<Hl7EntityIdentifier> CompareTableIndexAndId()
        {
            if (TableIndexAndIdComparer == null)
                TableIndexAndIdComparer = new ComparerClasses.CompareTableIndexAndId();
            return TableIndexAndIdComparer;
        }

        /// <summary>
        /// Each nested comparer forwards Compare to a static CompareStatic, so callers can compare
        /// without fetching an instance.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareTableIndex : IComparer<Hl7EntityIdentifier>
            {
                public int Compare(Hl7EntityIdentifier first, Hl7EntityIdentifier second)
                {
                    return CompareStatic(first, second);
                }

                /// <summary>
                /// Compares only tableIndex, using the comparer returned by
                /// NORMETOLong.CompareNormal(); the id is ignored, so equal table indexes tie.
                /// </summary>
                public static int CompareStatic(Hl7EntityIdentifier first, Hl7EntityIdentifier second)
                {
                    return normeto.opti.utilities.NORMETOLong.CompareNormal().Compare(first.tableIndex, second.tableIndex);
                }
            }

            public class CompareId : IComparer<Hl7EntityIdentifier>
            {
                public int Compare(Hl7EntityIdentifier first, Hl7EntityIdentifier second)
                {
                    return CompareStatic(first, second);
                }

                /// <summary>
                /// Compares only id, using the comparer returned by NORMETOLong.CompareNormal();
                /// the table index is ignored.
                /// </summary>
                public static int CompareStatic(Hl7EntityIdentifier first, Hl7EntityIdentifier second)
                {
                    return normeto.opti.utilities.NORMETOLong.CompareNormal().Compare(first.id, second.id);
                }
            }

            public class CompareTableIndexAndId : IComparer<Hl7EntityIdentifier>
            {
                public int Compare(Hl7EntityIdentifier first, Hl7EntityIdentifier second)
                {
                    return CompareStatic(first, second);
                }

                /// <summary>
                /// Orders by tableIndex first and falls back to id only on a tie. For example,
                /// (1,9) against (2,0) is decided by the table indexes 1 and 2, while (1,3) against
                /// (1,5) ties on table index and is decided by ids 3 and 5.
                /// </summary>
                public static int CompareStatic(Hl7EntityIdentifier first, Hl7EntityIdentifier second)
                {
                    int result = CompareTableIndex.CompareStatic(first, second);
                    if (result != 0)
                        return result;
                    else
                        return CompareId.CompareStatic(first, second);
                }
            }
        }
    }

    /// <summary>
    /// Holds the kiosk's appearance and message settings: splash, warning dialog, colours, font and
    /// result texts, plus the main buttons keyed by their KioskButtonLink.
    /// </summary>
    public class Kiosk_v2
    {
        /// <summary>
        /// Keys are KioskButtonLink and values are KioskCustomButton; both types carry
        /// TypeConverters that give them a string form.
        /// </summary>
        public Dictionary<KioskButtonLink, KioskCustomButton> mainButtonDictionary;
        public bool usingBackgroundImage;
        /// <summary>
        /// Image fields such as this are strings; ImageToBase64 and Base64ToImage convert between
        /// them and Image objects.
        /// </summary>
        public string backgroundImage;
        public Color colorGeneralBack;
        public string splashText;
        public bool splashUseCompLogo;
        public string splashImage;
        public string splashBottomText;
        public bool warningTextExists;
        public string warningTitleText;
        public string warningTextBoxText;
        public string warningButtonText;
        public Font fontTypeToUse;
        public Color colorButtonBack;
        public Color colorButtonText;
        public Color colorBoxBack;
        public Color colorBoxText;
        public Color colorGeneralText;
        public string successText;
        public string errorText;
        public string notFoundText;
        public bool useSharedFolder;

        #region UTILITIES
        /// <summary>
        /// Copies the image into a new Bitmap, saves the copy as PNG into memory and returns the
        /// bytes as base64. A null image gives null. If saving throws, the exception is swallowed,
        /// the byte array stays empty and the method also returns null.
        /// </summary>
        public static string ImageToBase64(Image i)
        {
            if (i == null)
                return null;

            // The PNG is written from the Bitmap copy, not from the caller's image.
            Image i_clone = new Bitmap(i);
            byte[] bytes = new byte[0];
            using (var ms = new System.IO.MemoryStream())
            {
                try
                {
                    i_clone.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    bytes = ms.ToArray();
                }
                catch (Exception) { }
            }

            // Zero bytes means either the save failed or nothing was written; both cases are
            // reported as null rather than as an empty string.
            if (bytes.Length == 0)
                return null;
            else
                return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Turns base64 text back into an Image; a null or empty string gives null. Text that is
        /// not valid base64 makes Convert.FromBase64String throw, and the exception reaches the
        /// caller.
        /// </summary>
        public static Image Base64ToImage(string s)
        {
            if (String.IsNullOrEmpty(s))
                return null;

            byte[] bytes = Convert.FromBase64String(s);

            using (var ms = new System.IO.MemoryStream(bytes))
            {
                return Image.FromStream(ms);
            }
        }
        #endregion
    }

    /// <summary>
    /// Sends the kiosk's data requests either to a local NORMETOAdmin or through a shared folder,
    /// as chosen by useSharedFolder at construction.
    /// </summary>
    public class KioskAdmin
    {
        public bool useSharedFolder;
        /// <summary>
        /// Read from kioskSharedFolder.ini and used as the directory for request and response files
        /// in placeRequest.
        /// </summary>
        public string sharedFolderPath;
        /// <summary>
        /// Used only when useSharedFolder is false.
        /// </summary>
        private NORMETOAdmin admin;

        /// <summary>
        /// In shared-folder mode the folder path comes from kioskSharedFolder.ini under
        /// opt_utils.rootDir, with whitespace trimmed. A missing file, or a file holding only
        /// whitespace, leaves the path empty and makes the constructor throw FileNotFoundException.
        /// In direct mode the ini file is never read.
        /// </summary>
        public KioskAdmin(bool _useSharedFolder, NORMETOAdmin _admin)
        {
            useSharedFolder = _useSharedFolder;
            admin = _admin;

            if (useSharedFolder)
            {
                if (System.IO.File.Exists(opt_utils.rootDir + "\\kioskSharedFolder.ini"))
                {
                    sharedFolderPath = System.IO.File.ReadAllText(opt_utils.rootDir + "\\kioskSharedFolder.ini").Trim();
                }

                if (String.IsNullOrEmpty(sharedFolderPath))
                    throw new FileNotFoundException();
            }
        }

        /// <summary>
        /// Convenience overload that wraps a single argument in a one-element array.
        /// </summary>
        public T get<T>(out string err, KioskAdminRequests _kar, string arg, bool longRequest = false)
        {
            return get<T>(out err, _kar, new string[] { arg }, longRequest);
        }
        /// <summary>
        /// Returns the request's result as T, or default(T) when the result is null or of another
        /// type. Failures are returned as Exception objects instead of being thrown; they are
        /// logged here, and when placeRequest left err null the exception's Message fills it.
        /// </summary>
        public T get<T>(out string err, KioskAdminRequests _kar, string[] args = null, bool longRequest = false)
        {
            object o = getty<T>(out err, _kar, args, longRequest);

            if (o as Exception != null)
            {
                normeto.opti.utilities.Logger.WriteShortError((Exception)o);

                if (err == null)
                    err = ((Exception)o).Message;
            }

            if (o != null && o is T)
                return (T)o;
            else
                return default(T);
        }

        /// <summary>
        /// Picks the transport. The shared-folder path may set err; the direct path always leaves
        /// err null and reports failure only as a null result.
        /// </summary>
        private object getty<T>(out string err, KioskAdminRequests _kar, string[] args = null, bool longRequest = false)
        {
            if (useSharedFolder)
            {
                return placeRequest<T>(out err, _kar, false, null, args, longRequest);
            }
            else
            {
                err = null;

                return utilizeFromStandardAdmin(admin, false, null, _kar, args);
            }
        }

        /// <summary>
        /// Accepts the binary payload of a set request either as a byte array or as base64 text,
        /// the form it can take after a JSON round trip. Any other type gives null.
        /// </summary>
        private static byte[] getBinObject(object obj)
        {
            byte[] obj_bin = obj as byte[];
            if (obj_bin != null)
                return obj_bin;
            else
            {
                string obj_str = obj as string;
                if (obj_str != null)
                {
                    return Convert.FromBase64String(obj_str);
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Recovers a typed object from a set value. The value is cast if it already has type T; a
        /// JObject or JArray, as produced when JSON is read into a plain object, is converted with
        /// ToObject&lt;T&gt;; anything else gives default(T).
        /// </summary>
        private static T getObject<T>(object obj)
        {
            if (obj is T)
                return (T)obj;
            else
            {
                Newtonsoft.Json.Linq.JObject obj_jo = obj as Newtonsoft.Json.Linq.JObject;
                if (obj_jo != null)
                    return obj_jo.ToObject<T>();
                else
                {
                    Newtonsoft.Json.Linq.JArray obj_ja = obj as Newtonsoft.Json.Linq.JArray;
                    if (obj_ja != null)
                        return obj_ja.ToObject<T>();
                    else
                        return default(T);
                }
            }
        }

        /// <summary>
        /// Carries out a request on a local NORMETOAdmin. In set mode it returns true, or false if
        /// any step throws; a request type with no set branch also returns true without doing
        /// anything. In get mode it returns the fetched object, or null when the request type has
        /// no get branch or any step throws. The out values templ and tempList from admin calls are
        /// discarded.
        /// </summary>
        public static object utilizeFromStandardAdmin(NORMETOAdmin admin, bool setNotGet, object valueToSetAs, KioskAdminRequests _kar, string[] args = null)
        {
            AuditLog_RecordAction.AddWrapper templ = null;
            List<AuditLog_RecordAction.AddWrapper> tempList = null;
            Console.WriteLine("REQUEST: " + setNotGet.ToString() + " " + _kar.ToString());

            if (setNotGet)
            {
                try
                {
                    // Each set branch expects its own value type and argument layout, for example
                    // an int account id in args[0], so the caller and this dispatch must agree.
                    if (_kar == KioskAdminRequests.MultiLocation)
                        admin.multiLocation = (bool)valueToSetAs;
                    else if (_kar == KioskAdminRequests.LocID)
                        if (valueToSetAs is Int64)
                            admin.locid = (int)((Int64)valueToSetAs);
                        else
                            admin.locid = (int)valueToSetAs;
                    else if (_kar == KioskAdminRequests.PatientGetOrUpdate)
                    {
                        // Loads the stored patient by the incoming patient's account id, then
                        // passes the new and stored records together to updatePatient.
                        Patient temp = getObject<Patient>(valueToSetAs);
                        admin.updatePatient(temp, admin.getPatient(temp.getAcctid(), out templ));
                    }
                    else if (_kar == KioskAdminRequests.UpdateKioskWrap)
                        admin.updateKioskWrap((KioskInfoWrapper)valueToSetAs);
                    else if (_kar == KioskAdminRequests.UpdateSched)
                    {
                        // The value must decode to at least two schedules; element 0 and element 1
                        // are passed as updateSched's first two arguments.
                        Schedule[] schedORActions = getObject<Schedule[]>(valueToSetAs);
                        admin.updateSched(schedORActions[0], schedORActions[1], false, false, true);
                    }
                    else if (_kar == KioskAdminRequests.SavePatPhoto)
                        admin.savePatPhoto(Int32.Parse(args[0]), getBinObject(valueToSetAs), (NORMETOAdmin.picType)Int32.Parse(args[1]));
                    else if (_kar == KioskAdminRequests.SavePatInsCard)
                        admin.savePatInsCard(Int32.Parse(args[0]), getBinObject(valueToSetAs), Int32.Parse(args[1]), Int32.Parse(args[2]));
                    else if (_kar == KioskAdminRequests.CreateOtherFile)
                    {
                        File toSend = getObject<File>(valueToSetAs);
                        admin.createOtherFile(toSend, false);
                    }
                    else if (_kar == KioskAdminRequests.UpdateMedComp)
                        admin.updateMC(getObject<MedComp>(valueToSetAs));
                    else if (_kar == KioskAdminRequests.AuthUser)
                        admin.updateAuthUser((int)valueToSetAs, args[0], null);
                }
                catch (Exception e)
                {
                    // Any failure in set mode, including a bad cast or an index past the end of
                    // args, is reported only as false.
                    return false;
                }
                return true;
            }
            else
            {
                try
                {
                    // Get branches return the admin object unchanged; shared-folder callers
                    // receive it after JSON conversion by placeRequest.
                    if (_kar == KioskAdminRequests.MultiLocation)
                        return admin.multiLocation;
                    else if (_kar == KioskAdminRequests.LocID)
                        return admin.locid;
                    else if (_kar == KioskAdminRequests.GetAllLocs)
                        return admin.getAllLocs(false, false);
                    else if (_kar == KioskAdminRequests.GetCompany)
                        return admin.getComp();
                    else if (_kar == KioskAdminRequests.GetKioskItself)
                        return admin.loadKioskFromDatabase();
                    else if (_kar == KioskAdminRequests.GetPatientDefaults)
                        return admin.readPatientDefaults();
                    else if (_kar == KioskAdminRequests.GetInsurances)
                        return admin.getInsurances();
                    else if (_kar == KioskAdminRequests.GetCompLogo)
                        return admin.getCompLogo(Int32.Parse(args[0]));
                    else if (_kar == KioskAdminRequests.GetSchedd)
                        return admin.getSchedd(DateTime.Today, Int32.Parse(args[0]), out templ);
                    else if (_kar == KioskAdminRequests.PatientGetOrUpdate)
                        return admin.getPatient(Int32.Parse(args[0]), out templ);
                    else if (_kar == KioskAdminRequests.GetPatients)
                    {
                        // args[0] holds a JSON array of account ids. One getPatient call is made
                        // per id and the results keep the array's order, so "[4,9]" yields two
                        // patients, 4 first.
                        int[] acctids = opt_utils.json2obj<int[]>(args[0]);
                        List<Patient> toGo = new List<Patient>();
                        foreach (int acctid in acctids)
                            toGo.Add(admin.getPatient(acctid, out templ));
                        return toGo.ToArray();
                    }
                    else if (_kar == KioskAdminRequests.GetAllPatsTiny)
                        return admin.getAllPatsTiny(out templ);
                    else if (_kar == KioskAdminRequests.GetLinkedPats)
                        return admin.getLinkedPats(Int32.Parse(args[0]), out templ);
                    else if(_kar == KioskAdminRequests.GetLinkedPatients)
                    {
                        // Unlike GetLinkedPats, which returns the Pat entries, this branch loads
                        // the full Patient for each linked acctid.
                        Pat[] pats = admin.getLinkedPats(Int32.Parse(args[0]), out templ);
                        List<Patient> toReturn = new List<Patient>();
                        foreach (Pat p in pats)
                            toReturn.Add(admin.getPatient(p.acctid, out templ));
                        return toReturn.ToArray();
                    }
                    else if (_kar == KioskAdminRequests.GetInsurance)
                        return admin.getInsurance(Int32.Parse(args[0]));
                    else if (_kar == KioskAdminRequests.GetInsCard)
                        return admin.getInsCard(Int32.Parse(args[0]), Int32.Parse(args[1]), out tempList);
                    else if (_kar == KioskAdminRequests.GetInsuranceByName)
                        return admin.getInsurance(args[0]);
                    else if (_kar == KioskAdminRequests.GetLastMedComp)
                        return admin.getLastMedComp(Int32.Parse(args[0]), null, out templ);
                    else if (_kar == KioskAdminRequests.GetPatCardPhotos)
                        return admin.getPatPhotos(Int32.Parse(args[0]), out tempList);
                    else if (_kar == KioskAdminRequests.GetMedCompXMLs)
                        return admin.getMedCompXMLs(Int32.Parse(args[0]));
                    else if (_kar == KioskAdminRequests.AuthUser)
                    {
                        // setupAuthUserGF fills gf through its ref parameter, and only its MyTable
                        // is returned.
                        GridField gf = null;
                        string errMsg = null;
                        normeto.libs.UI.AuthorizedUserGridField.setupAuthUserGF(Int32.Parse(args[0]), ref gf, ref errMsg);
                        return gf.MyTable;
                    }
                }
                catch (Exception e)
                {}
            }

            return null;
        }

        /// <summary>
        /// Sends a set request and reports success as a bool. In shared-folder mode an Exception
        /// returned by placeRequest is logged and gives false, with err filled from its message
        /// when still null; anything thrown also gives false. In direct mode the bool comes from
        /// utilizeFromStandardAdmin.
        /// </summary>
        public bool set(out string err, KioskAdminRequests _kar, object value, string[] args = null, bool longRequest = false)
        {
            err = null;

            if (useSharedFolder)
            {
                try
                {
                    // With T as object, the response payload is turned into a plain object and
                    // then ignored; only whether an Exception came back matters.
                    object toGo = placeRequest<object>(out err, _kar, true, value, args, longRequest);
                    Exception e = toGo as Exception;
                    if (e != null)
                    {
                        normeto.opti.utilities.Logger.WriteShortError(e);

                        if (err == null)
                            err = e.Message;

                        return false;
                    }
                    else
                        return true;
                }
                catch (Exception E)
                {
                    return false;
                }
            }
            else
            {
                return (bool)utilizeFromStandardAdmin(admin, true, value, _kar, args);
            }
        }

        /// <summary>
        /// Set request that also returns a typed result through output. In direct mode only
        /// CreatePatient is carried out: its result is stored in output when it is a T, and every
        /// request type returns true, with output left at default(T) for all others.
        /// </summary>
        public bool set<T>(out string err, KioskAdminRequests _kar, object value, out T output, string[] args = null, bool longRequest = false)
        {
            err = null;
            output = default(T);

            if (useSharedFolder)
            {
                try
                {
                    object toGo = placeRequest<T>(out err, _kar, true, value, args, longRequest);
                    Exception e = toGo as Exception;
                    if (e != null)
                    {
                        normeto.opti.utilities.Logger.WriteShortError(e);

                        if (err == null)
                            err = e.Message;

                        return false;
                    }

                    // The cast runs inside the try, so a result that cannot be cast to T makes the
                    // method return false instead of throwing.
                    output = (T)toGo;
                    return true;
                }
                catch (Exception E)
                {
                    return false;
                }
            }
            else
            {
                object r = null;
                if (_kar == KioskAdminRequests.CreatePatient)
                    r = admin.createPatient((Patient)value);
                if (r != null && r is T)
                    output = (T)r;
                return true;
            }
        }

        /// <summary>
        /// Runs one request through the shared folder: it writes an encrypted request file, waits
        /// for a response file with the same timestamp name, decrypts it and parses the payload
        /// into T. User aborts, a false status flag and parse errors all come back as Exception
        /// objects. A successful call returns the parsed payload, or null when the payload is
        /// empty.
        /// </summary>
        private object placeRequest<T>(out string err, KioskAdminRequests _kar, bool setNotGet, object value = null, string[] args = null, bool longRequest = false)
        {
            Console.WriteLine("Request: " + _kar.ToString());
            object toOut = null;

            // While the folder is unreachable, a dialog repeats. Retry and Ignore both check the
            // folder again; only Abort stops and returns an Exception.
            if (!Directory.Exists(sharedFolderPath))
            {
                bool cont = false;
                while (!cont)
                {
                    System.Windows.Forms.DialogResult res = System.Windows.Forms.MessageBox.Show(
     "The Kiosk's connection to the database has been lost!" + Environment.NewLine +
     "Once the connection is restored, hit \"Retry.\"" + Environment.NewLine +
     "Or, to close the kiosk entirely, hit \"Abort.\"",
     "Shared Folder Connection Lost!", MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Warning);

                    if (res == System.Windows.Forms.DialogResult.Abort)
                    {
                        err = "Kiosk Connection Lost; Kiosk Aborted";
                        normeto.opti.utilities.Logger.Write(err);
                        return new Exception();
                    }

                    if (Directory.Exists(sharedFolderPath))
                        cont = true;
                }
            }

            //do the thing, either get or set
            StringBuilder request = new StringBuilder();

            // Request layout: request id, set flag and argument count, each followed by a comma,
            // then each argument as its length, a comma and its text with no trailing comma, then
            // the JSON value if there is one. A get of request 5 with args ["12","7"] becomes
            // "5,False,2,2,121,7"; the length prefixes are what split "121,7" back into "12" and
            // "7".
            request.Append(((int)_kar).ToString()).Append(',');
            request.Append(setNotGet.ToString()).Append(',');
            if (args == null)
                args = new string[0];
            request.Append(args.Length.ToString()).Append(',');
            for (int i = 0; i < args.Length; i++)
            {
                request.Append(args[i].Length.ToString()).Append(',');
                request.Append(args[i]);
            }


            // Set requests append the value as JSON right after the last argument; get requests
            // end at the arguments.
            if (value != null)
            {
                request.Append(opt_utils.obj2json(value));
            }

            // The same timestamp, down to milliseconds, names both the request file and the
            // expected response file, which is how the reply is matched to this request.
            DateTime now = DateTime.Now;
            System.IO.File.WriteAllText(sharedFolderPath + "\\" + now.ToString("yyyyMMddHHmmssfff") + ".kioskAdminReq", NORMETOAdminClass.encrypt(request.ToString()));

            string outFileName = sharedFolderPath + "\\" + now.ToString("yyyyMMddHHmmssfff") + ".kioskAdminResponse";
            bool responseOcurred = false;
            while (!responseOcurred)
            {
                // Polls every 200 ms, 100 times (about 20 seconds) or 300 times (about 60 seconds)
                // for a long request, before asking the user whether to keep waiting.
                for (int w = longRequest ? 300 : 100, y = 0; y < w && !responseOcurred; y++)
                {
                    if (System.IO.File.Exists(outFileName))
                        responseOcurred = true;
                    else
                        System.Threading.Thread.Sleep(200);
                }

                // Any answer but Abort starts another full polling round.
                if (!responseOcurred)
                {
                    DialogResult res = MessageBox.Show(
     "The Kiosk's connection to the database has timed out!" + Environment.NewLine +
     "To try again, hit \"Retry.\"" + Environment.NewLine +
     "Or, to close the kiosk entirely, hit \"Abort.\"",
     "Shared Folder Connection Timed Out!", MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Warning);

                    if (res == System.Windows.Forms.DialogResult.Abort)
                    {
                        err = "Kiosk Connection Lost (Response Not Found); Kiosk Aborted";
                        normeto.opti.utilities.Logger.Write(err);
                        return new Exception();
                    }
                }
            }

            string toReturn = null;

            try
            {
                // The response file can exist before its writer has released it, so opening is
                // retried on IOException every 200 ms: up to 100 tries (about 20 seconds), or 1000
                // (about 200 seconds) for a long request, before the retry dialog appears.
                bool continueLoop = false;
                while (!continueLoop)
                {
                    int max = longRequest ? 1000 : 100;
                    for (int i = 0; i < max && !continueLoop; i++)
                    {
                        try
                        {
                            using (FileStream fs = new FileStream(outFileName, System.IO.FileMode.Open))
                            {
                                using (StreamReader sr = new StreamReader(fs))
                                {
                                    toReturn = sr.ReadToEnd();
                                    continueLoop = true;
                                }
                            }
                        }
                        catch (IOException e)
                        {
                            System.Threading.Thread.Sleep(200);
                        }
                    }

                    // After the tries run out, any dialog answer but Abort repeats the read loop;
                    // Abort returns an Exception.
                    if (!continueLoop)
                    {
                        DialogResult res = MessageBox.Show(
        "The Kiosk's connection to the database has timed out!" + Environment.NewLine +
        "To try again, hit \"Retry.\"" + Environment.NewLine +
        "Or, to close the kiosk entirely, hit \"Abort.\"",
        "Shared Folder Connection Timed Out!", MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Warning);

                        if (res == System.Windows.Forms.DialogResult.Abort)
                        {
                            err = "Kiosk Connection Lost; Kiosk Aborted";
                            normeto.opti.utilities.Logger.Write(err);
                            return new Exception();
                        }
                    }
                    else if (!String.IsNullOrEmpty(toReturn))
                    {
                        toReturn = NORMETOAdminClass.decrypt(toReturn);
                        // The decrypted response is "<bool>,<payload>"; for example "True,[1,2]"
                        // has status True and payload "[1,2]".
                        var indexOfFirstComma = toReturn.IndexOf(',');

                        // A false status returns an Exception with err cleared, so get fills err
                        // from the exception's default message.
                        if (!bool.Parse(toReturn.Substring(0, indexOfFirstComma)))
                        {
                            err = null;
                            return (new Exception());
                        }

                        toReturn = toReturn.Substring(indexOfFirstComma + 1);

                        // An empty payload after the status leaves toOut null.
                        if (toReturn.Length > 0)
                            if (typeof(T).IsArray && String.Equals(typeof(T).GetElementType().ToString(), "System.Drawing.Image"))
                            {
                                string[] toSwitch = opt_utils.json2obj<string[]>(toReturn);
                                var list = new List<Image>();
                                foreach (string ss in toSwitch)
                                    list.Add(Kiosk_v2.Base64ToImage(ss));
                                toOut = list.ToArray();
                            }
                            else
                                toOut = (T)opt_utils.json2obj<T>(toReturn);
                    }
                }
            }
            catch (Exception e)
            {
                err = null;
                return e;
            }

            // The response file is removed only after a successful read.
            if (System.IO.File.Exists(outFileName))
                System.IO.File.Delete(outFileName);

            err = null;
            return toOut;
        }
    }

    /// <summary>
    /// Looks of one kiosk button: an optional background image, optional text, colours and a border
    /// flag.
    /// </summary>
    public class KioskButtonVisuals
    {
        public bool useBackgroundImage, stretchImage;
        public string backgroundImage;
        public bool useText;
        public string text;
        public Color textColor, buttonColor;
        public bool useBorder;

        /// <summary>
        /// Defaults are a white button with black text and a border, showing text but no background
        /// image; backgroundImage is left null.
        /// </summary>
        public KioskButtonVisuals()
        {
            useBackgroundImage = false;
            stretchImage = false;
            useText = true;
            text = "";
            textColor = Color.Black;
            buttonColor = Color.White;
            useBorder = true;
        }

        /// <summary>
        /// Only the two colours are required; every other setting defaults like the parameterless
        /// constructor.
        /// </summary>
        public KioskButtonVisuals(Color _textColor, Color _buttonColor,
            bool _useBackgroundImage = false, bool _stretchImage = false, string _backgroundImage = null,
            bool _useText = true, string _text = "",
            bool _useBorder = true)
        {
            textColor = _textColor;
            buttonColor = _buttonColor;
            useBackgroundImage = _useBackgroundImage;
            stretchImage = _stretchImage;
            backgroundImage = _backgroundImage;
            useText = _useText;
            text = _text;
            useBorder = _useBorder;
        }
    }

    /// <summary>
    /// Turns a KioskButtonLink into text and back, in the form "&lt;type&gt;$&lt;index&gt;#"; the
    /// text ends with '#'.
    /// </summary>
    public class KioskButtonLinkTypeConverter : System.ComponentModel.TypeConverter
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// The type is read from the text before NORMETOLibs_Utilities.currency_symbol and the
        /// index from between that symbol and '#'. Any parse failure, such as a missing separator,
        /// gives a new KioskButtonLink with default type and index 0 instead of an error.
        /// </summary>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string valString = value as string;

            if (valString != null)
            {
                int breakLoc = valString.IndexOf(NORMETOLibs_Utilities.currency_symbol);
                int endLoc = valString.IndexOf('#');
                try
                {
                    return new KioskButtonLink((KioskButtonType)Convert.ToInt32(((string)value).Substring(0, breakLoc)), Convert.ToInt32(((string)value).Substring(breakLoc + 1, endLoc - breakLoc - 1)));
                }
                catch (Exception e)
                {
                    return new KioskButtonLink();
                }

            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Writes the type's integer value and the index, so type 2 with index 3 gives "2$3#".
        /// </summary>
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                StringBuilder toReturn = new StringBuilder();
                int what = (int)((KioskButtonLink)value).type;
                int howmuch = ((KioskButtonLink)value).index;
                toReturn.Append(what);
                toReturn.Append("$");
                toReturn.Append(howmuch);
                toReturn.Append("#");
                return toReturn.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    /// <summary>
    /// Turns a kiosk page into text and back as "&lt;type&gt;;&lt;page text&gt;", choosing the page
    /// class from the integer type before the first ';'.
    /// </summary>
    public class KioskCustomButtonTypeConverter : System.ComponentModel.TypeConverter
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string valString = value as string;

            if (valString != null)
            {
                // The text must contain ';'; without it, Substring receives a length of -1 and
                // throws.
                int scloc = valString.IndexOf(';');
                KioskButtonType t = (KioskButtonType)(int.Parse(valString.Substring(0, scloc)));
                string remainingTextStore = valString.Substring(scloc + 1);

                // Only the four listed types are decoded here; any other type number falls through
                // to the base converter.
                switch (t)
                {
                    case KioskButtonType.JustText:
                        return new KioskPageJustText(remainingTextStore);
                    case KioskButtonType.JustImageAndText:
                        return new KioskPageJustImageAndText(remainingTextStore);
                    case KioskButtonType.JustLinks:
                        return new KioskPageJustLinks(remainingTextStore);
                    case KioskButtonType.SignIn:
                        return new KioskPageSignInProcedure(remainingTextStore);
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Writes the page's type number, ';', and the page's own toTextStore output. ConvertFrom
        /// uses the number to pick which constructor reads the rest.
        /// </summary>
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value is KioskPageJustText)
                {
                    return ((int)KioskButtonType.JustText).ToString() +
                        ";" + ((KioskPageJustText)value).toTextStore();
                }
                else if (value is KioskPageJustImageAndText)
                {
                    return ((int)KioskButtonType.JustImageAndText).ToString() +
                        ";" + ((KioskPageJustImageAndText)value).toTextStore();
                }
                else if (value is KioskPageJustLinks)
                {
                    return ((int)KioskButtonType.JustLinks).ToString() +
                        ";" + ((KioskPageJustLinks)value).toTextStore();
                }
                else if (value is KioskPageSignInProcedure)
                {
                    return ((int)KioskButtonType.SignIn).ToString() +
                        ";" + ((KioskPageSignInProcedure)value).toTextStore();
                }
            }


            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Links a button to a page by type and index; its TypeConverter gives it the string form
    /// needed when it is a key in mainButtonDictionary.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(KioskButtonLinkTypeConverter))]
    public class KioskButtonLink
    {
        public KioskButtonType type;
        public int index;

        /// <summary>
        /// Leaves type at the enum's default value and index at 0.
        /// </summary>
        public KioskButtonLink()
        { }

        public KioskButtonLink(KioskButtonType _type)
        {
            type = _type;
        }

        public KioskButtonLink(KioskButtonType _type, int _index)
        {
            type = _type;
            index = _index;
        }
    }

    /// <summary>
    /// Base for every kiosk page: a name, button visuals and an index. Each subclass adds its own
    /// fields to the text built by starterTextStoreString.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(KioskCustomButtonTypeConverter))]
    public abstract class KioskCustomButton
    {
        public string name;
        public KioskButtonVisuals bv;
        public int index;

        /// <summary>
        /// Must return the text that the matching KioskCustomButtonTypeConverter branch passes back
        /// into that subclass's text constructor.
        /// </summary>
        public abstract string toTextStore();

        public KioskCustomButton(string _name, KioskButtonVisuals _bv, int _index)
        {
            name = _name;
            bv = _bv;
            index = _index;
        }

        /// <summary>
        /// Builds the shared start of a page's text: the name's length, ',', the name, ',', the
        /// JSON visuals' length, ',', the JSON, ',', then the index and ','. A name "Hi" with index
        /// 3 starts "2,Hi,". The length prefixes let the name and JSON contain commas. Both name
        /// and bv must be non-null.
        /// </summary>
        public StringBuilder starterTextStoreString()
        {
            string bvString = opt_utils.obj2json(bv);

            StringBuilder starterString = new StringBuilder();
            starterString.Append(name.Length).Append(',').Append(name).Append(',')
                .Append(bvString.Length).Append(',').Append(bvString).Append(',')
                .Append(index).Append(',');
            return starterString;
        }
    }

    /// <summary>
    /// Sign-in page holding an ordered list of modules, per-module option strings, a note and an
    /// on-screen keyboard flag.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(KioskCustomButtonTypeConverter))]
    public class KioskPageSignInProcedure : KioskCustomButton
    {
        public string note;
        public bool onScreenKeyboard;
        public KioskSignInModules[] modules;
        /// <summary>
        /// Keys and values are written and read as two separate lists that are matched up by
        /// position.
        /// </summary>
        public Dictionary<KioskSignInModules, string> signInModuleOptions;

        public KioskPageSignInProcedure(string _name, KioskButtonVisuals _bv, int _index,
            KioskSignInModules[] _modules, Dictionary<KioskSignInModules, string> _signInModuleOptions,
            bool _onScreenKeyboard, string _note)
            : base(_name, _bv, _index)
        {
            modules = _modules;
            signInModuleOptions = _signInModuleOptions;
            onScreenKeyboard = _onScreenKeyboard;
            note = _note;
        }

        /// <summary>
        /// Reads the layout written by toTextStore, walking a cursor from comma to comma. Example:
        /// "2,Hi,5,{abc},3,True,1,x,2,4,7,1,4,1,5,hello," gives name "Hi", visuals "{abc}", index
        /// 3, keyboard on, note "x", modules [4,7] and options {4:"hello"}. The base constructor
        /// receives placeholders that these steps overwrite.
        /// </summary>
        public KioskPageSignInProcedure(string textStore)
            : base(null, null, -1)
        {
            int startLoc, endLoc;
            int lengthOfNextSection;

            startLoc = textStore.IndexOf(',');
            lengthOfNextSection = int.Parse(textStore.Substring(0, startLoc));
            name = textStore.Substring(startLoc + 1, lengthOfNextSection);

            // Skips past the name by its length rather than by searching for a comma, since the
            // name may itself contain commas.
            startLoc = textStore.IndexOf(',', startLoc + lengthOfNextSection + 1);
            endLoc = textStore.IndexOf(',', startLoc + 1);
            lengthOfNextSection = int.Parse(textStore.Substring(startLoc + 1, endLoc - startLoc - 1));
            bv = opt_utils.json2obj<KioskButtonVisuals>(textStore.Substring(endLoc + 1, lengthOfNextSection));

            // Skips the JSON by its stated length, then reads the index up to the next comma.
            startLoc = textStore.IndexOf(',', endLoc + lengthOfNextSection + 1);
            endLoc = textStore.IndexOf(',', startLoc + 1);
            index = int.Parse(textStore.Substring(startLoc + 1, endLoc - startLoc - 1));

            startLoc = textStore.IndexOf(',', endLoc + 1);
            onScreenKeyboard = bool.Parse(textStore.Substring(endLoc + 1, startLoc - endLoc - 1));

            endLoc = textStore.IndexOf(',', startLoc + 1);
            lengthOfNextSection = int.Parse(textStore.Substring(startLoc + 1, endLoc - startLoc - 1));
            // The note is also taken by length, so commas inside it do not move the cursor.
            note = textStore.Substring(endLoc + 1, lengthOfNextSection);

            // Moves past the note; the following field is the module count, and each module number
            // is then read up to its comma.
            endLoc = textStore.IndexOf(',', endLoc + 1 + lengthOfNextSection);
            startLoc = textStore.IndexOf(',', endLoc + 1);
            lengthOfNextSection = int.Parse(textStore.Substring(endLoc + 1, startLoc - endLoc - 1));

            modules = new KioskSignInModules[lengthOfNextSection];
            for (int i = 0; i < lengthOfNextSection; i++)
            {
                endLoc = textStore.IndexOf(',', startLoc + 1);
                modules[i] = (KioskSignInModules)int.Parse(textStore.Substring(startLoc + 1, endLoc - startLoc - 1));
                startLoc = endLoc;
            }

            // Reads how many option keys follow and then each key's integer, in the order they
            // were written.
            endLoc = textStore.IndexOf(',', startLoc + 1);
            lengthOfNextSection = int.Parse(textStore.Substring(startLoc + 1, endLoc - startLoc - 1));

            KioskSignInModules[] toDictKeys = new KioskSignInModules[lengthOfNextSection];
            for (int i = 0; i < lengthOfNextSection; i++)
            {
                startLoc = textStore.IndexOf(',', endLoc + 1);
                toDictKeys[i] = (KioskSignInModules)int.Parse(textStore.Substring(endLoc + 1, startLoc - endLoc - 1));
                endLoc = startLoc;
            }

            // Reads how many option values follow; each value is a length, a comma and that many
            // characters.
            endLoc = textStore.IndexOf(',', startLoc + 1);
            lengthOfNextSection = int.Parse(textStore.Substring(startLoc + 1, endLoc - startLoc - 1));

            string[] toDictVals = new string[lengthOfNextSection];
            for (int i = 0; i < toDictVals.Length; i++)
            {
                startLoc = textStore.IndexOf(',', endLoc + 1);
                lengthOfNextSection = int.Parse(textStore.Substring(endLoc + 1, startLoc - endLoc - 1));
                // Each value is passed through replaceHookedQuotesWithGenericQuotes, as
                // toTextStore does when writing.
                toDictVals[i] = NORMETOAdminClass.replaceHookedQuotesWithGenericQuotes(textStore.Substring(startLoc + 1, lengthOfNextSection));
                endLoc = textStore.IndexOf(',', startLoc + lengthOfNextSection + 1);
            }

            // Pairs the i-th key with the i-th value. This works because toTextStore wrote Keys
            // and Values from the same dictionary, whose two collections list entries in the same
            // order.
            signInModuleOptions = new Dictionary<KioskSignInModules, string>();
            for (int i = 0; i < toDictVals.Length; i++)
            {
                signInModuleOptions.Add(toDictKeys[i], toDictVals[i]);
            }
        }

        /// <summary>
        /// Appends to the base text the keyboard flag, the length-prefixed note, the module count
        /// and modules, the option key count and keys, and the value count with each
        /// length-prefixed value, each field ending in a comma. note, modules and
        /// signInModuleOptions must be non-null.
        /// </summary>
        public override string toTextStore()
        {
            StringBuilder starterString = starterTextStoreString();
            starterString.Append(onScreenKeyboard).Append(',');
            starterString.Append(note.Length).Append(',').Append(note).Append(',');

            starterString.Append(modules.Length).Append(',');
            for (int i = 0; i < modules.Length; i++)
            {
                starterString.Append((int)(modules[i])).Append(',');
            }

            starterString.Append(signInModuleOptions.Keys.Count).Append(',');
            foreach (KioskSignInModules k in signInModuleOptions.Keys)
            {
                starterString.Append((int)k).Append(',');
            }

            starterString.Append(signInModuleOptions.Values.Count).Append(',');
            foreach (string s in signInModuleOptions.Values)
            {
                // The length written is that of the value before
                // replaceHookedQuotesWithGenericQuotes, and the reader takes exactly that many
                // characters.
                starterString.Append(s.Length).Append(',').Append(NORMETOAdminClass.replaceHookedQuotesWithGenericQuotes(s)).Append(',');
            }

            return starterString.ToString();
        }
    }
}
