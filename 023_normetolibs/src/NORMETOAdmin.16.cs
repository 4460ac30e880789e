/*
 * Narrows patient account ids for reports and holds helpers for HL7 procedure selection, zip
 * extraction, XML serialization and free-text address and name parsing. The report overloads run a
 * base database query and then apply each extra criterion as a further query whose ids are
 * intersected through getAllPatIdsReportJoin. Each join keeps only ids of its first argument that
 * also appear in its second, in the first argument's order. The medication and allergy searches
 * follow the same pattern, with the matching done in memory over stored XML. The parsers turn
 * loosely formatted address lines into street, city, state and zip fields by splitting on commas
 * and spaces.
 */
using NORMETO.VSP.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Xml.Serialization;
using System.Xml.XPath;
using normeto.opti.utilities;
using normeto.opti.topconrdx;
using static normeto.opti.utilities.Utilities;
using WelneVex;
using static normeto.libs.AuditLog_RecordAction;
using static normeto.opti.utilities.CustomMessageBox;
using ICSharpCode.SharpZipLib.Zip;
using NORMETO;
using System.Windows.Documents;
using static normeto.libs.DataBean;
using HL7Listener;

namespace normeto.libs
{
    public partial class NORMETOAdmin : IAdmin
    {
        /// <summary>
        /// Full report search, including eyeglass and contact lens prescription criteria. A value
        /// above 999 in a power, cylinder, axis, sph, add or second-set field works as "not set":
        /// when every numeric prescription field is above 999 and the contact lens strings are
        /// empty, the prescription queries are skipped.
        /// </summary>
        public List<int> getAllPatIdsReport(int age1, int age2, char sex, char clSpec, string zip, char newsletter, char statements,
            string[] diags, DateTime? d1, DateTime? d2, DateTime? d3, DateTime? d4, char futureAppts, char validAddress,
            int[] withINS, bool withinsOR, int[] withoutINS, DateTime? d5, DateTime? d6, DateTime? d7, DateTime? d8, char spec_only, char valid_email,
            DateTime? d9, DateTime? d10, string[] billids, List<int> empid, int[] notEmpids,
            string employer, string misc, string misc2, DateTime? sinvoice, DateTime? einvoice, DateTime? sadded, DateTime? eadded, DateTime? slastapptDate,
            DateTime? elastapptDate, bool ignoreMissedCanceled, string occupation, decimal power, int pwrgreaterthan,
            decimal cylinder, int cylgreaterthan, decimal axis, int axisgreaterthan, string clmanufacturer, string clseries,
            string cltype, int clrxgt, decimal clSph, int clrxgtCyl, decimal clCyl, int clrxgtAxis, decimal clAxis, int clrxgtAdd,
            decimal clAdd, string clrxBc, string clrxDiam, int _locid, string primaryCarePhy, string profReferral,
            bool andBilling, DateTime? clrxStart, DateTime? clrxEnd, string preferredcontact, activeStatus astatus, deceasedStatus dstatus,
            bool privatePayOnly, decimal power2, int pwrgreaterthan2, decimal cylinder2, int cylgreaterthan2, decimal axis2, int axisgreaterthan2,
            DateTime? dtComs, DateTime? dtCome, char declinedSMS)
        {

            // Base result from the overload that takes no prescription criteria; every step below
            // can only remove ids from it.
            List<int> ret = getAllPatIdsReport(age1, age2, sex, clSpec, zip, newsletter, statements, diags, d1, d2, d3, d4,
                futureAppts, validAddress, withINS, withinsOR, withoutINS, d5, d6, d7, d8, spec_only, valid_email,
                d9, d10, billids, empid, notEmpids, employer, misc, misc2, sinvoice, einvoice, sadded, eadded, slastapptDate,
                elastapptDate, ignoreMissedCanceled, occupation, _locid, primaryCarePhy, profReferral, andBilling, preferredcontact, astatus,
                dstatus, privatePayOnly, dtComs, dtCome, declinedSMS);

            //RX specific
            if (power <= 999 || cylinder <= 999 || axis <= 999 || power2 <= 999 || cylinder2 <= 999 || axis2 <= 999)
            {
                // Any one numeric Rx field at or below 999 sends the whole set of Rx criteria to
                // the query, so fields left above 999 are passed along with it.
                List<int> rxAcctids = Data.getPatIdsRx(power, pwrgreaterthan, cylinder, cylgreaterthan, axis, axisgreaterthan, power2, pwrgreaterthan2, cylinder2, cylgreaterthan2, axis2, axisgreaterthan2);
                // The Rx ids are the first argument, so the result follows the order of the Rx
                // query, not the order of the base result.
                ret = getAllPatIdsReportJoin(rxAcctids, ret);
            }

            //CLRX specific
            if (!string.IsNullOrEmpty(clmanufacturer) || !string.IsNullOrEmpty(clseries) || !string.IsNullOrEmpty(cltype) || clSph <= 999 || clCyl <= 999 || clAxis <= 999
                || clAdd <= 999 || !string.IsNullOrEmpty(clrxBc) || !string.IsNullOrEmpty(clrxDiam))
            {
                List<int> clAcctids = Data.getPatIdsCLRx(clmanufacturer, clseries, cltype, clrxgt, clSph, clrxgtCyl, clCyl, clrxgtAxis, clAxis, clrxgtAdd, clAdd, clrxBc, clrxDiam, clrxStart, clrxEnd);
                // Same intersection for contact lens prescriptions; the result again takes the
                // order of the contact lens query's ids.
                ret = getAllPatIdsReportJoin(clAcctids, ret);
            }

            return ret;
        }

        /// <summary>
        /// Runs the main database query, then narrows the ids in memory. Age bounds become
        /// birth-date bounds: with age1 = 30 and age2 = 40, d12 is today minus 30 years (the latest
        /// birth date, so someone turning 30 today qualifies). d11 is today minus 41 years plus one
        /// day (the earliest birth date, so someone turning 41 tomorrow still counts as 40). A
        /// value of -1 leaves that bound null.
        /// </summary>
        public List<int> getAllPatIdsReport(int age1, int age2, char sex, char clSpec, string zip, char newsletter, char statements,
            string[] diags, DateTime? d1, DateTime? d2, DateTime? d3, DateTime? d4, char futureAppts, char validAddress,
            int[] withINS, bool withinsOR, int[] withoutINS, DateTime? d5, DateTime? d6, DateTime? d7, DateTime? d8, char spec_only,
            char valid_email, DateTime? d9, DateTime? d10, string[] billids, List<int> empid, int[] notEmpids,
            string employer, string misc, string misc2, DateTime? sinvoice, DateTime? einvoice, DateTime? sadded, DateTime? eadded, DateTime? slastapptDate,
            DateTime? elastapptDate, bool ignoreMissedCanceled, string occupation, int _locid, string primaryCarePhy, string profReferral,
            bool andBilling, string preferredcontact, activeStatus astatus, deceasedStatus dstatus, bool privatePayOnly,
            DateTime? dtComs, DateTime? dtCome, char declinedSMS)
        {

            DateTime now = DateTime.Today;
            DateTime? d11 = null;
            if (age2 > -1)
                d11 = convertDTtoSQL(now.AddYears(-age2 - 1).AddDays(1));
            DateTime? d12 = null;
            if (age1 > -1)
                d12 = convertDTtoSQL(now.AddYears(-age1));
            // Only some arguments reach this query; d3/d4, d7/d8, d9/d10, the comment and
            // last-appointment ranges, futureAppts and einvoice are applied below.
            List<int> ids = Data.getAllPatIdsReport(d11, d12, sex, clSpec, zip, newsletter, statements, diags, d1,
                d2, validAddress, withINS, withinsOR, withoutINS, d5, d6, valid_email, empid, notEmpids,
                employer, misc, misc2, sinvoice, einvoice, sadded, eadded, occupation, _locid, primaryCarePhy, 
                profReferral, preferredcontact, astatus, dstatus, privatePayOnly, declinedSMS);

            // On an empty base result every later filter is skipped, because intersecting can only
            // leave the list empty.
            if (ids.Count > 0)
            {
                // Each date-range filter runs only when both of its ends are given; a range with
                // one end set is ignored.
                if (d3 != null && d4 != null)
                {
                    List<int> ids2 = Data.getRecallPatIdsLastExam(d3, d4, false);
                    ids = getAllPatIdsReportJoin(ids, ids2);
                }

                if (d7 != null && d8 != null)
                {
                    int[] ids2 = Data.getRecallPatsLastRX(d7, d8, spec_only);
                    ids = getAllPatIdsReportJoin(ids, ids2);
                }

                if (d9 != null && d10 != null)
                {
                    // With andBilling the ids are intersected once per billing id, so a patient
                    // must match every code in the range. Otherwise one query with all codes keeps
                    // patients matching any of them. An empty billids array under andBilling
                    // applies no billing filter.
                    if (andBilling)
                    {
                        for (int i = 0; i < billids.Length; i++)
                        {
                            int[] ids2 = Data.getAcctidFromBillids(d9, d10, new string[] { billids[i] });
                            ids = getAllPatIdsReportJoin(ids, ids2);
                        }
                    }
                    else
                    {
                        int[] ids2 = Data.getAcctidFromBillids(d9, d10, billids);
                        ids = getAllPatIdsReportJoin(ids, ids2);
                    }
                }
                // Keeps patients returned for the comment date range.
                if (dtComs != null && dtCome != null)
                {
                    int[] ids2 = Data.getAllCommentsBetweenDates(dtComs, dtCome);
                    ids = getAllPatIdsReportJoin(ids, ids2);
                }

                if (slastapptDate != null && elastapptDate != null)
                {
                    // The ignoreMissedCanceled flag is passed on to the last-appointment query.
                    int[] ids3 = Data.getAllLastApptBetweenDates(slastapptDate, elastapptDate, ignoreMissedCanceled);
                    ids = getAllPatIdsReportJoin(ids, ids3);
                }

                // 'B' skips this filter, 'Y' keeps patients with a future exam and 'N' keeps those
                // without. Any other character keeps no ids, because neither condition can hold.
                if (futureAppts != 'B')
                {
                    int[] ids2 = Data.getAllFutureExams();
                    // boolhelp[i] records whether ids[i] appears among the future-exam ids. The
                    // nested loop compares every pair, so its cost grows with the product of both
                    // counts.
                    bool[] boolhelp = new bool[ids.Count];
                    for (int i = 0; i < ids.Count; i++)
                    {
                        for (int j = 0; j < ids2.Length; j++)
                        {
                            if (ids[i] == ids2[j])
                            {
                                boolhelp[i] = true;
                                break;
                            }
                        }
                    }
                    List<int> idhelp = new List<int>();
                    for (int i = 0; i < ids.Count; i++)
                    {
                        if ((futureAppts == 'Y' && boolhelp[i]) || (futureAppts == 'N' && !boolhelp[i]))
                        {
                            idhelp.Add(ids[i]);
                        }
                    }
                    ids = idhelp;
                }

                // Unlike the other steps, this one excludes: patients returned by the invoice
                // query for einvoice are removed, and the rest are kept. sinvoice is used only in
                // the earlier database query.
                if (einvoice != null)
                {
                    int[] ids2 = Data.getAllFutureInvoices(einvoice);
                    bool[] boolhelp = new bool[ids.Count];
                    for (int i = 0; i < ids.Count; i++)
                    {
                        for (int j = 0; j < ids2.Length; j++)
                        {
                            if (ids[i] == ids2[j])
                            {
                                boolhelp[i] = true;
                                break;
                            }
                        }
                    }
                    List<int> idhelp = new List<int>();
                    for (int i = 0; i < ids.Count; i++)
                    {
                        if (!boolhelp[i])
                        {
                            idhelp.Add(ids[i]);
                        }
                    }
                    ids = idhelp;
                }

                
            }

            return ids;
        }

        /// <summary>
        /// Ordered intersection: walks original and keeps each id found in idsToAdd, so duplicates
        /// in original survive. Example: original [5, 3, 5, 9] with idsToAdd [9, 5] gives [5, 5,
        /// 9]. Each lookup uses the collection's own Contains, which for a List is a linear scan.
        /// </summary>
        public static List<int> getAllPatIdsReportJoin(ICollection<int> original, ICollection<int> idsToAdd)
        {
            List<int> ids = new List<int>();
            foreach (int id in original)
            {
                if (idsToAdd.Contains(id))
                    ids.Add(id);
            }
            return ids;
        }

        /// <summary>
        /// Collects distinct account ids in first-seen order; ret.Contains makes each check a
        /// linear scan.
        /// </summary>
        public static List<int> getAcctsIdsFromEHRFileArr(File[] fileArr)
        {
            var ret = new List<int>();
            foreach (var file in fileArr)
            {
                if (!ret.Contains(file.acctid))
                    ret.Add(file.acctid);
            }

            return ret;
        }

        /// <summary>
        /// Ordered difference: keeps each source id, duplicates included, that is not in the ignore
        /// list.
        /// </summary>
        public static List<int> getAcctsIdsNotInList(List<int> sourceAcctIdList, List<int> ignoreAcctIdList)
        {
            var ret = new List<int>();
            foreach (int _org in sourceAcctIdList)
            {
                if (!ignoreAcctIdList.Contains(_org))
                    ret.Add(_org);
            }
            return ret;
        }
    
        /// <summary>
        /// Dictionary form of the intersection: keys come from original and must exist in idsToAdd.
        /// With concatValues, {7:"A"} joined with {7:"B"} gives {7:"A,B"}; without it the value
        /// stays "A".
        /// </summary>
        public static Dictionary<int, string> getAllPatIdsReportJoin(Dictionary<int, string> original, Dictionary<int, string> idsToAdd, bool concatValues)
        {
            Dictionary<int, string> ids = new Dictionary<int, string>();
            foreach (KeyValuePair<int, string> id in original)
            {
                if (idsToAdd.ContainsKey(id.Key))
                {
                    string value = id.Value;
                    if (concatValues)
                        value += "," + idsToAdd[id.Key];
                    ids.Add(id.Key, value);
                }
            }
            return ids;
        }

        /// <summary>
        /// Starts from the database query. Only when drugCriteria is a MedicationOrder are the
        /// results narrowed further, to accounts with a medcomp whose stored XML holds a matching
        /// drug.
        /// </summary>
        public Dictionary<int, string> getPatIdsMedRec(DateTime? drugMedRecStart, DateTime? drugMedRecEnd,
            Object drugCriteria, int medRecField, string medRecFieldValue)
        {

            Dictionary<int, string> retAcctids = Data.getAllPatsDrugMedRec(drugMedRecStart, drugMedRecEnd, drugCriteria, medRecField, medRecFieldValue);

            if (drugCriteria is MedicationOrder)
            {

                Dictionary<int, string> acctids = new Dictionary<int, string>();
                AuditLog_RecordAction.AddWrapper alAddWrap;
                // Loads every medcomp with drugs in the date range; the matching below is done on
                // their XML.
                MedComp[] medOrds = Data.getMedCompWithDrugs(drugMedRecStart, drugMedRecEnd, out alAddWrap);
                for (int i = 0; i < medOrds.Length; i++)//for each medcomp
                {
                    int j = 0;
                    string s = CNIcomponent.getStrFromXML(medOrds[i].xml, "drug_med_xml");
                    // A medcomp is examined only when it has a drug_med_xml section; the slots
                    // drugf0 to drugf3 are then each read as one serialized order.
                    if (s != null)
                        while (j < 4)//for each medication order in the medcomp xml
                        {
                            string drugtext = CNIcomponent.getStrFromXML(medOrds[i].xml, "drugf" + j);
                            if (!String.IsNullOrEmpty(drugtext))
                            {
                                MedicationOrder drug = medicationOrderWrappper.Deserialize<MedicationOrder>(drugtext);
                                // On a match the first drug name found for the account is kept and
                                // the slot loop stops, so later slots of the same medcomp are not
                                // read.
                                if (drug.Drug.Equals(((MedicationOrder)drugCriteria).Drug, false))//if it equals the drug we are looking for
                                {
                                    if (!acctids.ContainsKey(medOrds[i].acctid))
                                    {
                                        acctids.Add(medOrds[i].acctid, drug.Drug.ToString());
                                    }
                                    break;
                                }
                            }
                            j++;
                        }
                }

                // Joined without concatenation, so the values from the database query are kept and
                // the drug names gathered here are dropped.
                retAcctids = getAllPatIdsReportJoin(retAcctids, acctids, false);

            }
            return retAcctids;
        }

        /// <summary>
        /// Returns an empty list on every call.
        /// </summary>
        public List<int> getPatIdsMedRecDiag()
        {
            return new List<int>();
        }

        /// <summary>
        /// Deserializes each EHR file from the query as a DrugAllergy. Accounts whose allergy
        /// RxCode equals the given medication's are added once each, in file order.
        /// </summary>
        public List<int> getPatIdsAllergies(DateTime? start, DateTime? end, Medication allergy)
        {

            List<int> ret = new List<int>();

            AuditLog_RecordAction.AddWrapper wrap;
            File[] files = Data.getEHRFiles(0, 8, start, end, out wrap);

            for (int i = 0; i < files.Length; i++)
            {
                string allergyString = ByteArrayToStr(files[i].data);
                DrugAllergy test = Deserialize<DrugAllergy>(allergyString, true);
                if (allergy.RxCode == test.Drug.RxCode && !ret.Contains(files[i].acctid))
                {
                    ret.Add(files[i].acctid);
                }
            }


            return ret;
        }

        /// <summary>
        /// Adds the current diagnosis field setup from readCurrentDiagFields to the caller's range
        /// and codes.
        /// </summary>
        public List<int> getPatIdsMedRecDiags(DateTime? d1, DateTime? d2, string[] diags)
        {
            return Data.getPatIdsMedRecDiags(d1, d2, diags, readCurrentDiagFields());
        }

        /// <summary>
        /// Returns a patient's transactions that go into HL7. Voids, returns and transactions with
        /// no code are skipped; the rest are kept when their bc matches a billing entry with
        /// includeHL7 set.
        /// </summary>
        public Trans[] getHL7ProceduresForPatient(int acctid, out AddWrapper alAddWrap)
        {
            Trans[] trans = Data.getTransByAcctid(acctid, out alAddWrap);
            Billing[] bills = Data.getBills(true);
            List<Trans> ret = new List<Trans>();
            for (int i = 0; i < trans.Length; i++)
            {
                if (trans[i].isVoid() || trans[i].isReturn())
                {
                    continue;
                }
                else if (trans[i].Code == null || trans[i].Code.Equals(""))
                {
                    continue;
                }
                // The loop does not stop at the first match, so a transaction is added once for
                // every matching billing entry that has includeHL7 set.
                for (int j = 0; j < bills.Length; j++)
                {
                    if (bills[j].billid.Equals(trans[i].bc))
                    {
                        if (bills[j].includeHL7)
                            ret.Add(trans[i]);
                        else
                            continue;
                    }
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Returns null when neither argument is given. When invs is given it replaces trans with
        /// the distinct transactions of all invoices, without voids, returns and empty codes.
        /// Transactions passed only through trans skip that step and get only the billing filter.
        /// </summary>
        public Trans[] getHL7ProceduresFromTrans(Trans[] trans = null, Invoice[] invs = null)
        {
            if (trans == null && invs == null)
                return null;
            else if(invs!=null)
            {
                trans = invs
                    .SelectMany(q => q.trans)
                    .Distinct()
                    .ToArray();
                trans = trans.Where(t => !t.isReturn() && !t.isVoid() && t.Code != null && t.Code != "").ToArray();
            }

            Billing[] bills = data.getBills(true);
            bills = bills.Where(b => b.includeHL7).ToArray();
            // Keeps transactions whose bc equals the billid of a billing entry with includeHL7
            // set; each one appears once however many entries match.
            trans = trans.Where(t => bills.Any(b => b.billid == t.bc)).ToArray();

            return trans;
        }

        /// <summary>
        /// Extracts the entries of a zip file into outputFolder and returns the paths written, in
        /// archive order. Any failure shows a message box and returns the paths written so far.
        /// </summary>
        public static List<string> unZipFiles(string zipPathAndFile, string outputFolder, string password, Boolean deleteZipFile, Boolean keepFolderStructure, BackgroundWorker bw)
        {
            var ret = new List<string>();
            try
            {
                ZipInputStream zipInput = new ZipInputStream(System.IO.File.OpenRead(zipPathAndFile));
                // The password is set only when it is non-empty.
                if (password != null && password != string.Empty) zipInput.Password = password;
                ZipEntry zipEntryZip;
                string entryName = string.Empty;
                while ((zipEntryZip = zipInput.GetNextEntry()) != null)
                {
                    string strDir = outputFolder;
                    string filename = Path.GetFileName(zipEntryZip.Name);
                    // outputFolder is created for each entry when it is not empty; CreateDirectory
                    // does nothing if it exists.
                    if (strDir != "")
                    {
                        Directory.CreateDirectory(strDir);
                    }
                    // Entries with no file name (directory entries) are skipped, as is any entry
                    // whose name contains ".ini" anywhere.
                    if (filename != String.Empty)
                    {
                        if (zipEntryZip.Name.IndexOf(".ini") < 0)
                        {
                            // With keepFolderStructure the entry's whole relative name is
                            // appended; otherwise only the part after its last '/', so files with
                            // the same name in different archive folders overwrite each other.
                            string fullFilePath = strDir + "\\";
                            if (keepFolderStructure)
                                fullFilePath += zipEntryZip.Name;
                            else
                                fullFilePath += zipEntryZip.Name.Substring(zipEntryZip.Name.LastIndexOf('/') + 1);
                            //some paths will have a space after the slash, which will cause it not to unzip. So fix them here
                            fullFilePath = fullFilePath.Replace(@"\ ", @"\");
                            // Entries whose resolved path falls outside the output folder, for
                            // example through "..", are skipped; the comparison ignores case.
                            string basePath = Path.GetFullPath(strDir + "\\");
                            if (!Path.GetFullPath(fullFilePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                                continue;
                            string dirName = Path.GetDirectoryName(fullFilePath);
                            if (!Directory.Exists(dirName))
                                Directory.CreateDirectory(dirName);

                            // bw may be null; progress is reported only through a given worker.
                            if(bw!=null)
                                bw.ReportProgress(0, "Extracting to Folder " + dirName);
                            FileStream streamWriter = System.IO.File.Create(fullFilePath);

                            int size = 2048;
                            byte[] data = new byte[2048];
                            // Copies in 2048-byte chunks until the entry is exhausted. If
                            // RensaFen.ApplicationEnding becomes true the copy stops early, and
                            // the partly written file is still closed and listed.
                            while (!RensaFen.ApplicationEnding)
                            {
                                size = zipInput.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            streamWriter.Close();
                            ret.Add(fullFilePath);
                        }
                    }
                }
                zipInput.Close();

                // The archive is deleted only after its stream is closed. A failed delete is
                // logged and does not affect the returned list.
                if (deleteZipFile)
                {
                    try
                    {
                        System.IO.File.Delete(zipPathAndFile);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteError(ex);
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                ShowBox("File Inaccessible",
                    "The file is unable to be accessed or read. Please make sure another application isn't currently accessing the file.");
                
                return ret;
            }
        }

        /// <summary>
        /// Pass-through to the data layer for contact lens product lists; the same holds for the
        /// two methods below.
        /// </summary>
        public string[] getCLDropDown(CLProduct.ProductType type, CLProduct abb, CLProduct.listvals column)
        {
            return Data.getCLDropDown(type, abb, column);
        }

        public CLProduct[] getCLProduct(CLProduct.ProductType type, CLProduct abb)
        {
            return Data.getCLProduct(type, abb);
        }

        public bool createCLProduct(CLProduct.ProductType type, CLProduct abb)
        {
            return Data.createCLProduct(type, abb);
        }

        /// <summary>
        /// Delegates to the shared utility; attemptFixAndRecurse is passed through unchanged.
        /// </summary>
        public static T Deserialize<T>(string xmlstring, bool attemptFixAndRecurse=true)
        {
            return normeto.opti.utilities.Utilities.Deserialize<T>(xmlstring, attemptFixAndRecurse);
        }

        /// <summary>
        /// Exceptions from XmlSerializer reach the caller.
        /// </summary>
        public static T Deserialize<T>(TextReader reader)
        {
            XmlSerializer xml = new XmlSerializer(typeof(T));
            return (T)xml.Deserialize(reader);
        }

        /// <summary>
        /// Returns default(T) when the file does not exist or when reading or deserializing throws;
        /// the exception is discarded.
        /// </summary>
        public static T DeserializeXmlFromPath<T>(string path)
        {
            try
            {
                if (System.IO.File.Exists(path))
                {
                    using (StreamReader sr = new StreamReader(path))
                    {
                        XmlSerializer xml = new XmlSerializer(typeof(T));
                        return (T)xml.Deserialize(sr);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return default(T);
        }

        public static string Serialize<T>(T value)
        {
            return normeto.opti.utilities.Utilities.Serialize(value);
        }

        public static string Serialize2<T>(T value)
        {
            return normeto.opti.utilities.Utilities.Serialize2<T>(value);
        }

        /// <summary>
        /// Writes the XML string from XmlSerializeToString, replacing any existing file at
        /// pathName.
        /// </summary>
        public static void Serialize<T>(T value, string pathName)
        {
            string xml = XmlSerializeToString(value);
            System.IO.File.WriteAllText(pathName, xml);
        }

        /// <summary>
        /// Serializes with the runtime type of value, so a derived object is written with its own
        /// members; value must not be null.
        /// </summary>
        public static void Serialize2(Object value, string pathName)
        {
            using (TextWriter writer = new StreamWriter(pathName))
            {
                XmlSerializer xml = new XmlSerializer(value.GetType());
                xml.Serialize(writer, value);
            }
        }

        /// <summary>
        /// Disposing the StreamWriter also closes the caller's stream, so savefile cannot be used
        /// after this call.
        /// </summary>
        public static void Serialize<T>(T value, Stream savefile)
        {
            
            using (TextWriter writer = new StreamWriter(savefile))
            {
                XmlSerializer xml = new XmlSerializer(typeof(T));
                xml.Serialize(writer, value);
            }
        }

        /// <summary>
        /// Splits address lines into street1, street2, city, state and zip. An element with a comma
        /// that is not its last character is read as "city, state zip". Example: "Springfield, IL
        /// 62701" has the comma at index 11. The space search starts at 13, past the space after
        /// the comma, and finds 15, giving city "Springfield", state "IL" and zip "62701". Before
        /// any such element, elements 0 and 1 fill street1 and street2; other elements without a
        /// comma are ignored.
        /// </summary>
        public static string[] parseAddr(string[] vals)
        {
            string[] addr = new string[5] { "", "", "", "", "" }; //  0 = street1, 1 = street2, 2 = city, 3 = state, 4 = zip
            bool commaFlag = false;
            for (int i = 0; i < vals.Length; i++)
            {
                try
                {
                    if (vals[i].IndexOf(",") != -1 && !vals[i].EndsWith(","))
                    {
                        commaFlag = true;
                        int temp = vals[i].IndexOf(",");
                        addr[2] = vals[i].Substring(0, temp);
                        int temp2 = vals[i].IndexOf(" ", temp + 2);
                        if (temp2 == -1) addr[3] = vals[i].Substring(temp + 1).Trim();
                        else
                        {
                            addr[3] = vals[i].Substring(temp + 1, temp2 - temp).Trim();
                            addr[4] = vals[i].Substring(temp2 + 1).Trim();
                        }
                    }
                    else if (i == 0 && !commaFlag) addr[0] = vals[i];
                    else if (i == 1 && !commaFlag) addr[1] = vals[i];
                }
                catch (Exception e)
                {
                    // Logs the exception, then runs the same parse again for that element.
                    normeto.opti.utilities.Logger.WriteError(e);
                    //This should never throw an exception now, but keep it here anyway.
                    if (vals[i].IndexOf(",") != -1 && !vals[i].EndsWith(","))
                    {
                        commaFlag = true;
                        int temp = vals[i].IndexOf(",");
                        addr[2] = vals[i].Substring(0, temp);
                        int temp2 = vals[i].IndexOf(" ", temp + 2);
                        if (temp2 == -1)
                            addr[3] = vals[i].Substring(temp + 1).Trim();
                        else
                        {
                            addr[3] = vals[i].Substring(temp + 1, temp2 - temp).Trim();
                            addr[4] = vals[i].Substring(temp2 + 1).Trim();
                        }
                    }
                    else if (i == 0 && !commaFlag) addr[0] = vals[i];
                    else if (i == 1 && !commaFlag) addr[1] = vals[i];
                }
            }
            return addr;
        }

        /// <summary>
        /// Null or empty input gives an empty InsAddress. Splitting on CR and LF with empty entries
        /// removed means "\r\n" breaks produce no blank lines.
        /// </summary>
        public static InsAddress parseAddress(String s)
        {
            if (string.IsNullOrEmpty(s)) return new InsAddress();
            string[] Addresss = s.Split(new String[] { "\r", "\n", Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            InsAddress add = parseAddress(Addresss);
            // Country is set to an empty string when it would otherwise be null or empty.
            if (string.IsNullOrEmpty(add.Country))
                add.Country = string.Empty;
            return add;
        }

        /// <summary>
        /// The last line is read as city, state and zip; earlier lines fill the street fields.
        /// </summary>
        public static InsAddress parseAddress(String[] lines)
        {
            InsAddress add = new InsAddress();

            if (lines.Length > 0)
            {
                string[] csz = lines[lines.Length - 1].Split(',');
                // Without a comma the line is split on spaces. Fewer than three pieces make the
                // whole line the city. Otherwise the last piece is the zip, the one before it the
                // state, and the rest are joined without spaces, so "New York NY 10001" gives City
                // "NewYork".
                if (csz.Length < 2)
                {
                    csz = lines[lines.Length - 1].Split(' ');
                    if (csz.Length < 3) add.City = lines[lines.Length - 1];
                    else
                    {
                        add.Zip = csz[csz.Length - 1];
                        add.State = csz[csz.Length - 2];
                        for (int i = 0; i < csz.Length - 2; i++)
                            add.City += csz[i];
                    }
                }
                else
                {
                    // With commas the city is the second-to-last part. The last part, trimmed, is
                    // split at its first space, so " IL 62701" gives state "IL" and zip "62701".
                    // With several commas, earlier parts are dropped.
                    add.City = csz[csz.Length - 2];
                    int zipInd = csz[csz.Length - 1].Trim().IndexOf(' ');
                    if (zipInd < 0) add.State = csz[csz.Length - 1];
                    else
                    {
                        add.State = csz[csz.Length - 1].Trim().Substring(0, zipInd);
                        add.Zip = csz[csz.Length - 1].Trim().Substring(zipInd + 1).Trim();
                    }
                }

                // A single line is split into three word groups for street1, street2 and city,
                // after every occurrence of the zip and state text is removed.
                if (lines.Length == 1)
                {
                    string fullAddress = lines[0];
                    if (!string.IsNullOrEmpty(add.Zip)) fullAddress = fullAddress.Replace(add.Zip, string.Empty);
                    if (!string.IsNullOrEmpty(add.State)) fullAddress = fullAddress.Replace(add.State, string.Empty);
                    fullAddress = fullAddress.TrimEnd();
                    string[] words = fullAddress.Split(' ');

                    StringBuilder firstStr = new StringBuilder();
                    StringBuilder secondStr = new StringBuilder();
                    StringBuilder thirdStr = new StringBuilder();
                    int wordLength = words.Length;
                    int first = 0;
                    // Integer division already floors, so the base group size is wordLength / 3.
                    // The remainder adds words to the front groups: 7 words give second = 2 and
                    // third = 5 (groups of 2, 3, 2), and 8 words give 3 and 5 (groups of 3, 2, 3).
                    int second = (int)Math.Floor((decimal)(wordLength / 3));
                    int third = 2 * (int)Math.Floor((decimal)(wordLength / 3));

                    switch (wordLength % 3)
                    {
                        case 2:
                            second++;
                            third++;
                            break;
                        case 1:
                            third++;
                            break;
                        case 0:
                            break;
                    }

                    for (int i = first; i < second; i++)
                        firstStr.Append(words[i]).Append(" ");

                    for (int i = second; i < third; i++)
                        secondStr.Append(words[i]).Append(" ");

                    for (int i = third; i < wordLength; i++)
                        thirdStr.Append(words[i]).Append(" ");


                    add.Street1 = firstStr.ToString().TrimEnd();
                    add.Street2 = secondStr.ToString().TrimEnd();
                    add.City = thirdStr.ToString().TrimEnd();
                }
                // With two or more lines the first is street1; from three lines on the second is
                // street2. Lines between the second and the last are not used.
                if (lines.Length > 1)
                    add.Street1 = lines[0];
                if (lines.Length > 2)
                    add.Street2 = lines[1];
                // With four or more lines and a first line that looks like a phone number, the
                // street fields move down one line.
                if (lines.Length > 3 && isPhoneNumber(lines[0]))
                {
                    add.Street1 = lines[1];
                    add.Street2 = lines[2];
                }

            }
            return add;
        }

        /// <summary>
        /// True only for strings of at least seven characters made up entirely of digits, spaces,
        /// hyphens and parentheses; the loop stops at the first other character.
        /// </summary>
        public static bool isPhoneNumber(string s)
        {
            if (s.Length < 7) return false;
            bool retVal = true;
            foreach (char c in s.ToCharArray())
            {
                if (!char.IsDigit(c)) retVal = c.Equals(' ') || c.Equals('-') || c.Equals('(') || c.Equals(')');
                if (!retVal)
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Uses the "Last, First Middle, Suffix" split option.
        /// </summary>
        public static InsName parseName(string s)
        {
            return parseName(s, NameSplitOption.LastCommaFirstMiddleCommaSuffix);
        }

        /// <summary>
        /// splitName's array is read as prefix, first, middle, last and suffix at indexes 0 to 4,
        /// and each part is trimmed.
        /// </summary>
        public static InsName parseName(string s, NameSplitOption option)
        {
            InsName n = new InsName();
            string[] split = splitName(s, option);
            n.Last = split[3].Trim();
            n.First = split[1].Trim();
            n.Middle = split[2].Trim();
            n.Prefix = split[0].Trim();
            n.Suffix = split[4].Trim();
            return n;
        }
    }
}
