/*
 * Holds part of NORMETOAdmin: personal-name splitting and joining, zip archiving, contact-lens
 * request and response handling, patient conversion for the AllScript service, WinForms helpers,
 * and location and user management. Many instance methods just forward to the Data object, which
 * holds the queries, so the logic here is mostly caching, mapping and formatting. Shared state
 * includes the locs array, which is cached and guarded by locs_lockObj; the cbean object, which is
 * created lazily; and the Data.interactive flag. createCLresp first updates the linked contact
 * order through getContOrderFromReq and only then stores the response.
 */
using NORMETO.VSP.Interface;
using System;
using System.Text;
using System.Windows.Forms;
using NORMETO.VSP;
using normeto.opti.utilities;
using System.IO;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using normeto.opti.aims;
using System.ComponentModel;
using normeto.opti.topconrdx;
using normeto.opti.allscript;
using NPOI.HSSF.UserModel;
using System.Web.Services;
using System.Runtime.InteropServices;
using HL7Listener;
using System.Collections.Concurrent;
using System.Drawing;

namespace normeto.libs
{
    public partial class NORMETOAdmin : IAdmin
    {

        /// <summary>
        /// Splits a full name into a five-slot array: 0 prefix, 1 first, 2 middle, 3 last, 4
        /// suffix. The option says which layout the input uses. Slots that are not found stay empty
        /// strings. Prefixes and suffixes are matched against the Ins837 prefix and suffix lists
        /// after dots are removed, so "Jr." matches "Jr".
        /// </summary>
        public static string[] splitName(string name, NameSplitOption option)
        {
            // This blank result is what callers get for empty input, unknown options, or any
            // exception inside the try, so callers never receive null.
            string[] vals = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            // Comma and space both split words in the positional layouts. The PreFirst case,
            // reached by goto or directly, relies on this delimiter still being in place.
            char[] delim = new char[] { ',', ' ' };
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            StringBuilder sb3 = new StringBuilder();
            int start = 0;
            int end1 = 0;
            int end2 = 0;
            int len = 0;


            string[] items;
            bool check;
            string[] items1;
            StringBuilder sb4;
            string[] items2;
            try
            {
                switch (option)
                {
                    case NameSplitOption.FirstMiddleLastSuffix:
                        // A null name throws here. The exception is caught below, and the blank
                        // array is returned.
                        items = name.Trim().Split(delim, StringSplitOptions.RemoveEmptyEntries);
                        check = true;
                        if (items == null) check = false;
                        else if (items.Length < 1) check = false;
                        if (!check) return vals;

                        // If the first word is a known prefix (case-insensitive), the whole name
                        // is re-parsed by the prefix-aware case. That case splits the name again
                        // from scratch, and sb1 to sb3 are still empty at that point.
                        foreach (string prefix in Ins837.nameprefixItems)
                        {
                            if (prefix.Equals(items[0].Replace(".", string.Empty), StringComparison.CurrentCultureIgnoreCase))
                            {
                                goto case NameSplitOption.PreFirstMiddleLastSuffix;
                            }
                        }

                        // len counts the words that remain for first/middle/last. It drops by one
                        // when the last word is a recognised suffix, and that word then only goes
                        // to slot 4.
                        len = items.Length;
                        foreach (string suffix in Ins837.namesuffixItems)
                        {
                            if (suffix.Equals(items[items.Length - 1].Replace(".", string.Empty), StringComparison.CurrentCultureIgnoreCase))
                            {
                                vals[4] = items[items.Length - 1];
                                len--;
                                break;
                            }
                        }

                        start = 0;
                        // len / 3 is integer division, so Floor changes nothing. end1 and end2 are
                        // the cut points between the first, middle and last groups.
                        end1 = (int)Math.Floor((decimal)(len / 3));
                        end2 = 2 * (int)Math.Floor((decimal)(len / 3));
                        // The remainder widens the groups. With 4 words (Mary Ann Lee Smith):
                        // end1=1 and end2=3, giving first "Mary", middle "Ann Lee", last "Smith".
                        // With 5 words: end1=2 and end2=3. With 2 words: end1=end2=1, giving first
                        // and last with no middle. With 1 word: end1=0 and end2=1, so the single
                        // word lands in the middle slot.
                        switch (len % 3)
                        {
                            case 2:
                                end1++;
                                end2++;
                                break;
                            case 1:
                                end2++;
                                break;
                            case 0:
                            default:
                                break;
                        }
                        // Each group is rebuilt with single spaces, and the trailing space is
                        // removed when the slots are filled below.
                        for (int f = start; f < end1; f++)
                            sb1.Append(items[f]).Append(" ");
                        for (int ff = end1; ff < end2; ff++)
                            sb2.Append(items[ff]).Append(" ");
                        for (int fff = end2; fff < len; fff++)
                            sb3.Append(items[fff]).Append(" ");


                        vals[1] = sb1.ToString().TrimEnd();
                        vals[2] = sb2.ToString().TrimEnd();
                        vals[3] = sb3.ToString().TrimEnd();

                        return vals;
                    // Layout "Last, First Middle, Suffix". Commas separate the parts, and the
                    // first and middle names share one comma piece, which is split further on
                    // spaces.
                    case NameSplitOption.LastCommaFirstMiddleCommaSuffix:
                        delim = new char[] { ',' };
                        items1 = name.Trim().Split(delim, StringSplitOptions.RemoveEmptyEntries);
                        sb4 = new StringBuilder();
                        // The number of comma pieces sets the roles. For example, "Smith, John
                        // Paul, Jr" gives last "Smith", the text "John Paul" for first and middle,
                        // and suffix "Jr". Four or more pieces put everything after the last name
                        // into the first/middle text, and no explicit suffix slot is used.
                        switch (items1.Length)
                        {
                            case 0:
                                return vals;
                            case 1: // last only;
                                vals[3] = items1[0].Trim();
                                return vals;
                            case 2: // last, first
                                vals[3] = items1[0].Trim();
                                sb4.Append(items1[1].Trim()); // casting for first middle
                                break;
                            case 3: // last, first, suffix
                                vals[3] = items1[0].Trim();
                                sb4.Append(items1[1].Trim());
                                vals[4] = items1[2].Trim();
                                break;
                            default:
                                vals[3] = items1[0].Trim();
                                for (int x = 1; x < items1.Length; x++)
                                    sb4.Append(items1[x].Trim()).Append(" ");
                                break;
                        }

                        // The first/middle text is split on spaces. Its final word can still be
                        // taken as a suffix, and that match replaces any suffix set from the third
                        // comma piece.
                        delim = new char[] { ' ' };
                        items2 = sb4.ToString().Trim().Split(delim, StringSplitOptions.RemoveEmptyEntries);
                        // With no words left, sb1 takes the empty sb4, so the first and middle
                        // names come out blank.
                        if (items2.Length == 0) sb1 = sb4; // get the first and middle names
                        len = items2.Length;
                        foreach (string suffix in Ins837.namesuffixItems)
                        {
                            if (items2.Length != 0 && suffix.Equals(items2[items2.Length - 1].Replace(".", string.Empty), StringComparison.CurrentCultureIgnoreCase))
                            {
                                vals[4] = items2[items2.Length - 1];
                                len--;
                                break;
                            }
                        }

                        start = 0;
                        // The remaining words are halved, and the odd word goes to the first name.
                        // "John Paul" gives first "John" and middle "Paul"; "John Paul Mark" gives
                        // first "John Paul" and middle "Mark".
                        end1 = (int)Math.Floor((decimal)(len / 2));
                        switch (len % 2)
                        {
                            case 1:
                                end1++;
                                break;
                            case 0:
                            default:
                                break;
                        }
                        for (int x = start; x < end1; x++)
                            sb1.Append(items2[x]).Append(" ");
                        for (int xx = end1; xx < len; xx++)
                            sb2.Append(items2[xx]).Append(" ");

                        vals[1] = sb1.ToString().TrimEnd();
                        vals[2] = sb2.ToString().TrimEnd();
                        return vals;
                    // Layout "Last, First, Middle", with one role per comma piece. Pieces after
                    // the third are ignored.
                    case NameSplitOption.LastCommaFirstCommaMIddle:
                        delim = new char[] { ',' };
                        items1 = name.Trim().Split(delim, StringSplitOptions.RemoveEmptyEntries);
                        sb4 = new StringBuilder();
                        switch (items1.Length)
                        {
                            case 0: return vals;
                            case 1: // last only;
                                vals[3] = items1[0].Trim();
                                return vals;
                            case 2: // last, first
                                vals[3] = items1[0].Trim();
                                vals[1] = items1[1].Trim();
                                break;
                            default: // last, first, middle
                                vals[3] = items1[0].Trim();
                                vals[1] = items1[1].Trim();
                                vals[2] = items1[2].Trim();
                                break;
                        }

                        delim = new char[] { ' ' };
                        // Only the first-name piece is checked for a trailing suffix. For example,
                        // "Smith, John Jr, Paul" gives first "John", suffix "Jr", middle "Paul".
                        items2 = vals[1].Trim().Split(delim, StringSplitOptions.RemoveEmptyEntries);

                        // When the first-name piece is blank, the last (and possibly middle) name
                        // already set is returned as is.
                        if (items2.Length == 0) return vals;

                        foreach (string suffix in Ins837.namesuffixItems)
                        {
                            if (suffix.Equals(items2[items2.Length - 1].Replace(".", string.Empty), StringComparison.CurrentCultureIgnoreCase))
                            {
                                vals[4] = items2[items2.Length - 1];
                                // The suffix text is cut out of the first name at its first
                                // occurrence, and the remaining text is trimmed.
                                vals[1] = vals[1].Remove(vals[1].IndexOf(items2[items2.Length - 1]), items2[items2.Length - 1].Length).Trim();
                                break;
                            }
                        }
                        return vals;
                    // This case runs when a prefix option is given directly, or by goto from the
                    // first/middle/last case. It uses the comma-and-space delimiter that the
                    // method set at the start.
                    case NameSplitOption.PreFirstMiddleLastSuffix:

                        items = name.Trim().Split(delim, StringSplitOptions.RemoveEmptyEntries);
                        len = items.Length;

                        if (len == 0) return vals;

                        // This prefix comparison uses plain string equality. It does not use the
                        // case-insensitive comparison that the suffix loops use.
                        foreach (string prefix in Ins837.nameprefixItems)
                        {
                            if (prefix.Equals(items[0].Replace(".", string.Empty)))
                            {
                                vals[0] = items[0];
                                len--;
                                // The remaining words shift left by one to drop the prefix. The
                                // array keeps its length, so its last element still holds the
                                // original final word for the suffix check below.
                                for (int ctr = 0; ctr < (items.Length - 1); ctr++)
                                    items[ctr] = items[ctr + 1];
                                break;
                            }
                        }
                        // A matched suffix reduces len again. The cut points below then cover only
                        // the words between prefix and suffix.
                        foreach (string suffix in Ins837.namesuffixItems)
                        {
                            if (suffix.Equals(items[items.Length - 1].Replace(".", string.Empty), StringComparison.CurrentCultureIgnoreCase))
                            {
                                vals[4] = items[items.Length - 1];
                                len--;
                                break;
                            }
                        }

                        // Same three-way split as the layout without a prefix. For "Dr John Smith
                        // Jr", once the prefix and suffix are removed, len=2, giving first "John"
                        // and last "Smith".
                        start = 0;
                        end1 = (int)Math.Floor((decimal)(len / 3));
                        end2 = 2 * (int)Math.Floor((decimal)(len / 3));
                        switch (len % 3)
                        {
                            case 2:
                                end1++;
                                end2++;
                                break;
                            case 1:
                                end2++;
                                break;
                            case 0:
                            default:
                                break;
                        }
                        for (int f = start; f < end1; f++)
                            sb1.Append(items[f]).Append(" ");
                        for (int ff = end1; ff < end2; ff++)
                            sb2.Append(items[ff]).Append(" ");
                        for (int fff = end2; fff < len; fff++)
                            sb3.Append(items[fff]).Append(" ");


                        vals[1] = sb1.ToString().TrimEnd();
                        vals[2] = sb2.ToString().TrimEnd();
                        vals[3] = sb3.ToString().TrimEnd();

                        return vals;

                    default:
                        return vals;
                }
            }
            catch (Exception e)
            {
                // Any failure is shown to the user through Logger, and the method continues to the
                // fallback return.
                Logger.MessageBoxShow(e);
            }
            // Reached only after an exception. Slots filled before the failure stay in the
            // returned array.
            return vals;
        }

        /// <summary>
        /// Joins the non-empty entries with div. A blank first entry is skipped without dropping
        /// the divider before the next one, so " " with ["", "John", null, "Smith"] gives " John
        /// Smith". A null array throws.
        /// </summary>
        public static string StringJoin(string div, string[] vals)
        {
            StringBuilder sb = new StringBuilder();
            if (vals.Length != 0 && !string.IsNullOrEmpty(vals[0])) sb.Append(vals[0]);
            for (int ctr = 1; ctr < vals.Length; ctr++)
            {
                if (!string.IsNullOrEmpty(vals[ctr])) sb.Append(div).Append(vals[ctr]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Audit details for the lookup come back through alAddWrap, here and in the other Data
        /// pass-through methods that take that out parameter.
        /// </summary>
        public string getFrameStatusChange(int acctid, int fpid, string status, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFrameStatusChange(acctid, fpid, status, out alAddWrap);
        }
        public Patient getPatientFromInvoiceId(string invoiceid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getPatientFromInvoiceId(invoiceid, out alAddWrap);
        }
        public string getContStatusChange(int acctid, int fpid, string status, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getContStatusChange(acctid, fpid, status, out alAddWrap);
        }

        public DateTime? getExpireDate()
        {
            return Data.getExpireDate();
        }

        public bool updateExpireDate(DateTime? expire_date)
        {
            return Data.updateExpireDate(expire_date);
        }

        /// <summary>
        /// The cbean is created on the first call and then reused, so later calls skip getCbean.
        /// </summary>
        public DateTime? getExpireDateOnline()
        {
            if (cbean == null) cbean = getCbean(false);
            return cbean.getExpireDateOnline();
        }

        /// <summary>
        /// Writes every input file into a single new zip at outputPathAndFile, overwriting an
        /// existing file. Each file is read fully into memory before it is written.
        /// </summary>
        public static void zipFiles(string[] inputPathAndFile, string outputPathAndFile, string password, BackgroundWorker bw)
        {
            /*
             * Depends on 
             *              ICSharpCode.SharpZipLib.Zip
             */
            ZipOutputStream outstream = new ZipOutputStream(System.IO.File.Create(outputPathAndFile));
            // Encryption is applied only for a non-null, non-empty password. Otherwise the archive
            // is written without a password.
            if (password != null)
                if (password != string.Empty)
                    outstream.Password = password;

            for (int ctr = 0; ctr < inputPathAndFile.Length; ctr++)
            {
                // Entries carry the file name only, with no folder. Two inputs with the same name
                // in different folders produce entries with the same name, and each entry is
                // stamped with the current time.
                ZipEntry entry = new ZipEntry(Path.GetFileName(inputPathAndFile[ctr]));
                entry.DateTime = DateTime.Now;
                using (FileStream fi = System.IO.File.OpenRead(inputPathAndFile[ctr]))
                {
                    byte[] buffer = new byte[fi.Length];
                    fi.Read(buffer, 0, buffer.Length);
                    entry.Size = fi.Length;
                    fi.Close();
                    outstream.PutNextEntry(entry);
                    outstream.Write(buffer, 0, buffer.Length);
                }
            }
            // Closing the zip stream finishes the archive's central directory and closes the file
            // created above.
            outstream.Close();
        }

        public CLLink[] getCLLink(CLProduct.ProductType type, string stype)
        {
            return Data.getCLLink(type, stype);
        }

        public bool createCLLink(CLProduct.ProductType type, CLLink link)
        {
            return Data.createCLLink(type, link);
        }

        /// <summary>
        /// Finds the link for a manufacturer and series, and returns the Billing record named by
        /// its bc code.
        /// </summary>
        public Billing getCLLink(CLProduct.ProductType type, string man, string series)
        {
            CLLink cllink = Data.getCLLink(type, man, series);
            // No link, or a link with a null or empty bc, gives null without a billing lookup.
            if (cllink == null || cllink.bc == null || cllink.bc.Equals("")) return null;
            else return Data.getBill(cllink.bc);
        }

        public bool updateCLLinkBC(CLProduct.ProductType type, CLLink cllink)
        {
            return Data.updateCLLinkBC(type, cllink);
        }




        /// <summary>
        /// The updateOnlyifNewer flag is passed straight to Data along with the date.
        /// </summary>
        public bool updatePatLastPaid(int acctid, DateTime? date, bool updateOnlyifNewer)
        {
            return Data.updatePatLastPaid(acctid, date, updateOnlyifNewer);
        }
        public bool updatePatLastFullExam(int acctid, DateTime? date, bool updateOnlyifNewer)
        {
            return Data.updatePatLastFullExam(acctid, date, updateOnlyifNewer);
        }
        public bool updatePatLastFrame(int acctid, DateTime? date, bool updateOnlyifNewer)
        {
            return Data.updatePatLastFrame(acctid, date, updateOnlyifNewer);
        }
        public bool updatePatLastCL(int acctid, DateTime? date, bool updateOnlyifNewer)
        {
            return Data.updatePatLastCL(acctid, date, updateOnlyifNewer);
        }
        /// <summary>
        /// The portal-history date is stored through Data's online-forms history update.
        /// </summary>
        public bool updatePatLastPortalHistory(int acctid, DateTime? date)
        {
            return Data.updatePatLastOnlineFormsHistory(acctid, date);
        }

        public int createCLreq(int reqid, int acctid, string ordernum, int status, string xml, int locid, CLProduct.ProductType cltype)
        {
            return Data.createCLreq(reqid, acctid, ordernum, status, xml, locid, cltype);
        }

        /// <summary>
        /// -1 is passed as the request id, so the lookup goes by order number.
        /// </summary>
        public CLRequest getCLreq(string ordernum, CLProduct.ProductType cltype, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getCLreq(ordernum, -1, cltype, out alAddWrap);
        }

        /// <summary>
        /// Obtains the CLResponse for a request
        /// </summary>
        /// <param name="reqid"></param>
        /// <param name="cltype"></param>
        /// <returns></returns>
        public CLResponse getCLresp(int reqid, CLProduct.ProductType cltype)
        {
            return Data.getCLresp(reqid, cltype);
        }
        public CLResponse[] getCLresps(int reqid, CLProduct.ProductType cltype)
        {
            return Data.getCLresps(reqid, cltype);
        }

        public bool deleteCLreq(int reqid, CLProduct.ProductType cltype)
        {
            return Data.deleteCLreq(reqid, cltype);
        }
        public bool deleteCLreq(string ordernum, CLProduct.ProductType cltype)
        {
            return Data.deleteCLreq(ordernum, cltype);
        }

        /// <summary>
        /// Before the response is stored, the contact order linked to the request is annotated, if
        /// there is one. The response is stored whether or not an order was found or changed.
        /// </summary>
        public bool createCLresp(int reqid, string ordernum, string invoiceid, string status, string xml, int locid, CLProduct.ProductType cltype)
        {

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            ContactOrder cord = getContOrderFromReq(reqid, cltype, out alAddWrap);
            if (cord != null)
            {
                // Orders that are already dispensed, either with a dispensed date or with status
                // "Dispensed", are left unchanged.
                if (!cord.getDispensedDate().HasValue && !string.Equals("Dispensed", cord.status))
                {
                    // The status is overwritten only when a company is loaded and its
                    // do-not-update flag is off. Otherwise, including when company is null, the
                    // status goes into the order's "k" XML text instead.
                    if (company != null && !company.chkCLOrderStatusDoNotUpdate)
                    {
                        cord.status = cltype.ToString() + ":" + status;
                    }
                    else
                    {
                        // The status is written ahead of the existing "k" text with a timestamp,
                        // so the newest status line comes first.
                        cord.xml = CNIcomponent.updateXML(cord.xml, "k", cltype.ToString() + ":" + status + " " + DateTime.Now.ToString() + "\r\n " + cord.getValue("k"));
                    }
                    cord.locid = locid;
                    // An order-number line, plus an invoice when one is given, is written ahead of
                    // "k". For EDR it replaces "k" entirely. For example, ordernum "12340025" with
                    // invoice "INV9" for EDR leaves "k" as "EDR Order Number:12340025
                    // Invoice:INV9".
                    cord.xml = CNIcomponent.updateXML(cord.xml, "k", cltype.ToString() + " Order Number:" + ordernum + (!string.IsNullOrEmpty(invoiceid) ? " Invoice:" + invoiceid : "") + (cltype == CLProduct.ProductType.EDR ? "" : "\r\n" + cord.getValue("k")));
                    updateContOrder(cord);
                }
            }

            return Data.createCLresp(reqid, ordernum, invoiceid, status, xml,
                cltype);
        }

        /// <summary>
        /// Finds the contact order behind a lens request by its request id. The order id is encoded
        /// in the request's order number.
        /// </summary>
        public ContactOrder getContOrderFromReq(int reqid, CLProduct.ProductType cltype, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            AuditLog_RecordAction.AddWrapper alAddWrapCLR = null;
            // The order number is passed as null, so this lookup goes by reqid.
            CLRequest clr = Data.getCLreq(null, reqid, cltype, out alAddWrapCLR);
            if (clr == null) return null;
            else if (!string.IsNullOrEmpty(clr.ordernum) && clr.ordernum.Length > 4)
            {
                // The last four characters are parsed as the order id. For example, "55120037"
                // gives "0037", which is 37. Order numbers of four characters or fewer give null,
                // and a tail that is not numeric makes int.Parse throw to the caller.
                int len = clr.ordernum.Length - 4;
                int orderid = int.Parse(clr.ordernum.Substring(len));
                return Data.getContOrder(clr.acctid, orderid, out alAddWrap);
            }
            return null;
        }

        public CLRequest[] getBatchCLOrders(int locid, CLProduct.ProductType cltype, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getBatchCLOrders(locid, cltype, out alAddWrap);
        }

        public bool removeFromCLBatch(int reqid, CLProduct.ProductType cltype)
        {
            return Data.removeFromCLBatch(reqid, cltype);
        }

        public bool updateCLBatch(int reqid, string xml, CLProduct.ProductType cltype)
        {
            return Data.updateCLBatch(reqid, xml, cltype);
        }

        /// <summary>
        /// Maps a local Patient onto the AllScript patient model. Lisc, weight, language and height
        /// come from the caller, not the patient.
        /// </summary>
        public normeto.opti.allscript.Patient convertNORMETOPatientToASPatient(Patient p, string lisc, string weight, string lang, string height)
        {
            // When audit logging is on, the demographics copy is recorded against the patient's
            // account before any fields are read.
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction ral1 = new AuditLog_RecordAction(p.acctid, null, false, null, null, "patients", 0L, null, DataType.Patient, DataViewType.None, DataActionType.Copy, false, null, null, null);
                ral1.subDataTypeList = new List<SubDataType>(new SubDataType[] { SubDataType.Demographics });

                AuditLog_RecordAction.AddWrapper alAddWrap = new AuditLog_RecordAction.AddWrapper(ral1);

                AuditLog_RecordAction.convertAndAdd(alAddWrap, DataActionType.Copy, "Copying Patient Demographics to AllScript Patient account", new List<SubDataType>(new SubDataType[] { SubDataType.Demographics }), null);
            }

            normeto.opti.allscript.Patient cpat;
            cpat = new normeto.opti.allscript.Patient();
            cpat.Address1 = p.patient_address1;
            cpat.Address2 = p.patient_address2;
            cpat.City = p.patient_city;
            if (p.birthday.HasValue)
                cpat.DateOfBirth = p.birthday.Value;
            cpat.Email = p.getEmailAddress();
            // Text without "@" is cleared to an empty string, while a null email stays null.
            if (cpat.Email != null && !cpat.Email.Contains("@")) cpat.Email = "";
            cpat.FirstName = p.patient_first_name;
            cpat.Gender = p.patient_sex.ToString();
            // A missing sex value is sent as "U".
            if (string.IsNullOrEmpty(cpat.Gender)) cpat.Gender = "U";
            cpat.LastName = p.patient_last_name;
            cpat.LicenseID = lisc;
            // The whole stored middle name is put in the MiddleInitial field.
            cpat.MiddleInitial = p.patient_middle_name;
            cpat.MRN = p.acctid.ToString();
            cpat.PatientGUID = "";
            cpat.PatientID = new normeto.opti.allscript.PatientID();
            cpat.PatientID.LicenseID = lisc;
            cpat.PatientID.Type = PatientIDType.MRN;
            cpat.PatientID.Value = (p.acctid.ToString() ?? "");
            cpat.Phone = p.patient_home_phone;
            // Falls back from the home phone to the preferred contact number, and then to a fixed
            // placeholder, so Phone is never left blank.
            if (Patient.phoneIsBlank(cpat.Phone)) cpat.Phone = p.getPrefInfo(false, true);
            if (Patient.phoneIsBlank(cpat.Phone)) cpat.Phone = "(555) 555-5555";
            cpat.State = p.patient_state;
            cpat.Status = PatientStatus.Unknown;
            cpat.ZIPCode = p.patient_zip;
            // Only the five-digit part of a ZIP+4 is kept, for example "12345-6789" becomes
            // "12345".
            if (cpat.ZIPCode.Contains("-")) cpat.ZIPCode = cpat.ZIPCode.Substring(0, cpat.ZIPCode.IndexOf("-"));
            cpat.Weight = weight;
            cpat.preferredLanguage = lang;
            cpat.Height = height;

            return cpat;

        }


        /// <summary>
        /// Same as the full overload, with starred entries selected and the items treated as plain
        /// text rather than XML.
        /// </summary>
        public static void loadComboBox(string[] data, ComboBox cb)
        {
            loadComboBox(data, cb, true, false);
        }

        /// <summary>
        /// Appends entries to cb without clearing it first. An entry with a leading "*" is added
        /// without the star and, when add is true, becomes the selection, so the last starred entry
        /// wins. For example, ["Red", "*Blue"] adds Red and Blue and selects Blue.
        /// </summary>
        public static void loadComboBox(string[] data, ComboBox cb, bool add, bool xml)
        {
            if (data != null)
            {
                for (int ctr = 0; ctr < data.Length; ctr++)
                {
                    string val = null;
                    // In XML mode the displayed text is element "a". If that is null, the raw
                    // string is used instead.
                    if (xml) val = CNIcomponent.getStrFromXML(data[ctr], "a");
                    if (val == null) val = data[ctr];
                    if (val.StartsWith("*"))
                    {
                        val = val.Substring(1);
                        cb.Items.Add(val);
                        if (add) cb.SelectedItem = val;
                    }
                    else cb.Items.Add(val);
                }
            }
        }

        /// <summary>
        /// Reads the kiosk settings stored as JSON in the INI data. It returns null when nothing is
        /// stored or the JSON cannot be parsed.
        /// </summary>
        public Kiosk_v2 loadKioskFromDatabase()
        {
            Kiosk_v2 ret = null;
            string jsonval = getINIData(INI_FID_Types.Kiosk);
            if (!string.IsNullOrEmpty(jsonval))
            {
                try
                {
                    ret =  normeto.opti.utilities.Utilities.json2obj<Kiosk_v2>(jsonval);
                }
                catch (Exception)
                {
                    // Parse failures are silenced so that a damaged setting acts like a missing
                    // one.
                    ret = null;
                }
            }
            return ret;
        }

        public DateTime? getLastPaid(int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return Data.getLastPaid(acctid, out alAddWrapList);
        }

        /// <summary>
        /// Fits the image into a canvas of size s while keeping its aspect ratio. It draws from the
        /// top-left corner, and any area the image does not fill stays blank.
        /// </summary>
        public static Image resizeImage(Image im, Size s)
        {
            if (im == null)
                return null;
            try
            {
                Image im2 = new Bitmap(s.Width, s.Height);
                Graphics img = Graphics.FromImage(im2);
                // Each ratio is the source size divided by the target size. The larger one sets
                // the scale, so the image fits in both directions.
                float scalex = (float)im.Width / s.Width;
                float scaley = (float)im.Height / s.Height;
                // For example, 200x100 into 100x100 gives scalex=2 and scaley=1, so the image is
                // drawn 100 wide and 100/2=50 high.
                if (scalex == scaley) img.DrawImage(im, new Rectangle(0, 0, s.Width, s.Height), 0, 0, im.Width, im.Height, GraphicsUnit.Pixel);
                else if (scalex > scaley) img.DrawImage(im, new Rectangle(0, 0, s.Width, (int)(im.Height / scalex)), 0, 0, im.Width, im.Height, GraphicsUnit.Pixel);
                else img.DrawImage(im, new Rectangle(0, 0, (int)(im.Width / scaley), s.Height), 0, 0, im.Width, im.Height, GraphicsUnit.Pixel);
                // Only the Graphics object is released. The new bitmap belongs to the caller.
                img.Dispose();
                return im2;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                Logger.MessageBoxShow("Possible error converting image.");
            }
            // On failure, such as a zero target size rejected by Bitmap, the original image is
            // returned, not null.
            return im;
        }


        /// <summary>
        /// Patient defaults are read again on every call, and nothing is cached here.
        /// </summary>
        public int getInsuranceTabNum()
        {
            int tabnum = 3;
            string[][] v = readPatientDefaults();
            // The tab number is the number of entries in slot 13 of the patient defaults; an
            // empty slot falls back to 3. The defaults array must hold at least 14 slots.
            tabnum = v[13].Length;
            // The initial value of 3 is overwritten above, so this check is what actually applies
            // the default.
            if (tabnum == 0) tabnum = 3;
            return tabnum;
        }

        public List<InventoryObject> getInventoryItemsByUpc(InventoryClass Upc, DateTime? shelfDateFrom, DateTime? shelfDateTo, DateTime? warrantyDateFrom
            , DateTime? warrantyDateTo)
        {
            return Data.getInventoryItemsByUpc(Upc, shelfDateFrom, shelfDateTo, warrantyDateFrom, warrantyDateTo);
        }
        public List<InventoryObject> getInventoryItems(DateTime? startDate, DateTime? endDate, DateTime? warrantyDateFrom, DateTime? warrantyDateTo
        , InventoryItemType upcType)
        {
            return Data.getInventoryItems(startDate, endDate, warrantyDateFrom, warrantyDateTo, upcType);
        }

        public List<InventoryTrans> getInventoryTrans(List<InventoryObject> itemList)
        {
            return Data.getInventoryTrans(itemList);
        }

        public bool deleteFramesInventory()
        {
            return Data.deleteFramesInventory();
        }

        public Patient[] getPatientCountReminders(
            DateTime? endDate, int? lowAge, int? highAge, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getPatientCountReminders( endDate, lowAge, highAge, out alAddWrap);

        }
        


        /// <summary>
        /// Read-only and admin accounts differ only in the flag passed to Data.createUser.
        /// </summary>
        public bool createReadOnlyUser(string username, string password)
        {
            return Data.createUser(username, password, true);
        }

        public bool deleteReadOnlyUser(string username)
        {
            return Data.deleteUser(username);
        }

        public bool createAdminUser(string username, string password)
        {
            return Data.createUser(username, password, false);
        }

        /// <summary>
        /// The account named exactly "root" (case-sensitive) is refused with false, and Data is not
        /// called. deleteReadOnlyUser above applies no such check.
        /// </summary>
        public bool deleteUser(string username)
        {
            if (string.Equals(username, "root")) return false;
            else return Data.deleteUser(username);
        }

        /// <summary>
        /// Builds one RichTextBox from the child controls of c and saves it to filename when one is
        /// given. Content is moved through the system clipboard, so the user's clipboard is
        /// overwritten. The clipboard calls need an STA thread.
        /// </summary>
        public static RichTextBox createRTF(Control c, string filename)
        {
            try
            {
                Logger.Write("creating rtf " + filename);
                List<Control> clist = new List<Control>();
                // Children are copied into a list so they can be sorted, and so ListViews can be
                // swapped for TextBoxes without touching c.Controls.
                for (int x = 0; x < c.Controls.Count; x++)
                    clist.Add(c.Controls[x]);
                RichTextBox ret = null;
                // A lone RichTextBox child is used as is, with no copy made, and is saved
                // directly.
                if (clist.Count == 1 && clist[0] is RichTextBox) ret = (RichTextBox)clist[0];
                else
                {
                    ret = new RichTextBox();
                    // Sorting with ControlLocationComparer sets the order in which content is
                    // appended.
                    ValneVo.Sort(ref clist, new ControlLocationComparer());
                    for (int x = 0; x < clist.Count; x++)
                    {
                        // Height adds up over all children, while width is the widest child.
                        ret.Height += clist[x].Height;
                        if (clist[x].Width > ret.Width) ret.Width = clist[x].Width;
                        // A ListView becomes a temporary TextBox holding the first-column text of
                        // each checked item, one per line, between blank lines. The TextBox branch
                        // below then handles it.
                        if (clist[x] is ListView)
                        {
                            ListView listView1 = (ListView)clist[x];
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine();
                            for(int y = 0; y< listView1.CheckedItems.Count; y++)
	                            sb.AppendLine(listView1.CheckedItems[y].SubItems[0].Text);
                            sb.AppendLine();
                            TextBox tmp = new TextBox();
                            tmp.Font = listView1.Font;
                            tmp.Text = sb.ToString();
                            clist[x] = tmp;
                        }
                        // Each non-empty piece starts on a new line and is pasted at the end with
                        // its alignment, and with its font for TextBoxes and Labels.
                        if (clist[x] is RichTextBox)
                        {
                            if (!clist[x].Text.Equals(""))
                            {
                                ret.AppendText("\r\n");
                                ((RichTextBox)clist[x]).SelectAll();
                                ((RichTextBox)clist[x]).Copy();
                                ret.SelectionAlignment = ((RichTextBox)clist[x]).SelectionAlignment;
                                ret.Paste();
                            }
                        }
                        else if (clist[x] is TextBox)
                        {
                            if (!clist[x].Text.Equals(""))
                            {
                                ret.AppendText("\r\n");
                                ret.SelectionFont = clist[x].Font;
                                ret.SelectionAlignment = ((TextBox)clist[x]).TextAlign;
                                ((TextBox)clist[x]).SelectAll();
                                ((TextBox)clist[x]).Copy();
                                ret.Paste();
                            }
                        }
                        else if (clist[x] is Label)
                        {
                            // Labels that contain the end-of-page marker text are left out.
                            if (!clist[x].Text.Equals("") && !clist[x].Text.Contains("_____________________  End of Page"))
                            {
                                ret.AppendText("\r\n");
                                ret.SelectionFont = clist[x].Font;
                                // If the clipboard cannot be set, a message is shown and the paste
                                // still runs with whatever the clipboard held before.
                                try
                                {
                                    Clipboard.SetText(clist[x].Text);
                                }
                                catch (System.Runtime.InteropServices.ExternalException)
                                {
                                    MessageBox.Show("There was a problem copying to your computer's clipboard. Please try again.");
                                }
                                ret.Paste();
                            }
                        }
                        else if (clist[x] is PictureBox)
                        {
                            // Images are pasted only when the PictureBox has one. An empty
                            // PictureBox adds nothing, not even a line break.
                            Image image = ((PictureBox)clist[x]).Image;
                            if (image != null)
                            {
                                Clipboard.SetImage(image);
                                ret.Paste();
                            }
                        }
                    }
                }
                if (filename != null)
                {
                    Logger.Write(filename);
                    // SaveFile with only a path writes in RTF format.
                    ret.SaveFile(filename);
                }
                else Logger.Write("filename is null");

                return ret;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                Logger.MessageBoxShow("Error:" + e);
            }
            // Reached after an error that was logged and shown, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Sets the interactive flag on the shared Data object, which affects all later calls
        /// through Data.
        /// </summary>
        public void setInteractive(bool val)
        {
            Data.interactive = val;
        }

        /// <summary>
        /// The update statement and bytes go to the main database handler, and its integer result
        /// is returned unchanged.
        /// </summary>
        public int runSaveFile(string update, byte[] data)
        {
            return SqlHandler.MainDatabaseHandler().runSaveFile(update, data);
        }

        public ODGOrder[] getODGOrder(string ordernum, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getODGOrder(ordernum, out alAddWrap);
        }

        public List<Billing> getBillsList()
        {
            return Data.getBillsList();
        }
        public List<Billing> getBillsList(int? fullExam)
        {
            return Data.getBillsList(fullExam);
        }


        public bool createLocation(string name)
        {
            return Data.createLocation(name);
        }

        /// <summary>
        /// Returns the shared cached array itself. The database is read only when nothing is cached
        /// yet or getFromDB is true, and the lock stops concurrent callers from loading at the same
        /// time.
        /// </summary>
        public NORMETOLocation[] getLocs(bool getFromDB, bool includeSettings = false)
        {
            lock (locs_lockObj)
            {
                // includeSettings matters only when a load happens. An already cached array is
                // returned whether or not it was loaded with settings.
                if (locs == null || getFromDB)
                    locs = Data.getLocs(includeSettings);
                return locs;
            }
        }

        /// <summary>
        /// Always reads from the database and neither reads nor updates the cache.
        /// </summary>
        public NORMETOLocation[] getLocs2(bool includeSettings = false)
        {
            NORMETOLocation[] locs = Data.getLocs(includeSettings);
            return locs;
        }

        /// <summary>
        /// 
        /// Uses NORMETOAdmin Cache
        /// 
        /// outsideLocList = true will use the given locList and ignore the cache
        /// outsideLocList = false will use cache if locList is null or empty
        /// 
        /// "Cache"
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="alloption"></param>
        /// <param name="setAllLocs"></param>
        /// <param name="clocid"></param>
        /// <param name="outsideLocList"></param>
        public void setLocs(ComboBox cb, bool alloption, bool setAllLocs, int clocid = -1, bool outsideLocList = false, List<NORMETOLocation> locList = null, bool includeGroups = false)
        {
            // The combo is cleared first, so calling this again replaces its list rather than
            // adding to it.
            cb.Items.Clear();
            if (alloption)
                cb.Items.Add(new NORMETOLocation(0, "ALL LOCATIONS"));
            // Cached locations are used unless outsideLocList is set. In that case only the given
            // list is added, and a null or empty list adds nothing.
            if (!outsideLocList)
                cb.Items.AddRange(getLocs(false));
            else if (ValneVo.NotNullOrEmpty(locList))
                cb.Items.AddRange(ValneVo.ToArray(locList));
            // Location groups come from the INI data and are added after the locations.
            if (includeGroups)
            {
                List<NORMETOGroupItem> groups = NORMETOGroupItem.getAllGroups(getINIData(INI_FID_Types.LocationGroups));
                if (groups != null)
                    cb.Items.AddRange(groups.ToArray());
            }
            // Which location is selected: the admin's current locid, replaced by clocid unless
            // that is -1, and by 0 (ALL LOCATIONS) when setAllLocs is set.
            int locid = this.locid;
            if (clocid != -1)
                locid = clocid;
            if (setAllLocs)
                locid = 0;
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (((NORMETOLocation)cb.Items[i]).locid == locid)
                {
                    cb.SelectedIndex = i;
                    break;
                }
            }
            // If nothing matched, for example setAllLocs without the ALL entry, the first item is
            // selected.
            if (cb.SelectedIndex == -1 && cb.Items.Count > 0)
                cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds a new list on each call, with an optional ALL LOCATIONS entry (id 0) first. The
        /// cached locations are used unless forceRefresh reloads them.
        /// </summary>
        public List<NORMETOLocation> getAllLocs(bool allOption, bool forceRefresh = false)
        {
            List<NORMETOLocation> locList = new List<NORMETOLocation>();
            if (allOption)
                locList.Add(new NORMETOLocation(0, "ALL LOCATIONS"));
            locList.AddRange(getLocs(forceRefresh));
            return locList;
        }

        public bool updateLocation(NORMETOLocation loc)
        {
            return Data.updateLocation(loc);
        }

        public bool checkLocationExists(int locid)
        {
            return Data.checkLocationExists(locid);
        }

        /// <summary>
        /// Raises setUserEH with the employee as sender and null event arguments. It returns
        /// whether any handler was attached.
        /// </summary>
        public bool set_User(Employee emp)
        {
            if (setUserEH != null)
            {
                setUserEH(emp, null);
                return true;
            }
            return false;
        }

        public bool removeLocation(int locid)
        {
            return Data.removeLocation(locid);
        }

        public int getLocationIDFromInv(int invoiceid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getLocationIDFromInv(invoiceid, out alAddWrap);
        }
        public int getLocationIDFromAcctid(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getLocationIDFromAcctid(acctid, out alAddWrap);
        }

        /// <summary>
        /// Keeps only characters for which Char.IsDigit is true, for example "(555) 123-4567" gives
        /// "5551234567". Null gives an empty string.
        /// </summary>
        public static string formatRemoveNonDigits(string s)
        {
            StringBuilder ret = new StringBuilder();
            char[] c = notNull(s).ToCharArray();
            for (int ctr = 0; ctr < c.Length; ctr++)
            {
                if (Char.IsDigit(c[ctr])) ret.Append(c[ctr]);
            }
            return ret.ToString();
        }



        /// <summary>
        /// Turns null into string.Empty so callers can call string methods without checking.
        /// </summary>
        public static string notNull(string s)
        {
            if (string.IsNullOrEmpty(s))
                return string.Empty;
            return s;
        }

        /// <summary>
        /// Evaluates a filter condition against a checkbox. "is empty" means unchecked and "has a
        /// value" means checked.
        /// </summary>
        public static bool compare(CheckBox obj, string op, string val)
        {
            switch (op)
            {
                case "is empty": return !obj.Checked;
                case "has a value": return obj.Checked;
                case "equals":
                    // For "equals", checked matches "1" and unchecked matches "0". For example, a
                    // checked box with "equals" and "1" gives true.
                    if (!obj.Checked) return "0".Equals(val);
                    else return "1".Equals(val);
            }
            // Any other operator is evaluated by the string overload of compare, with "yes" or
            // "no" standing in for the checkbox.
            if (!obj.Checked) return compare("no", op, val);
            else return compare("yes", op, val);
        }

    }
}
