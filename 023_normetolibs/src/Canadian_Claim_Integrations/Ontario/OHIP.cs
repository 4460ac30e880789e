/*
 * Builds the fixed-width text of an Ontario claim batch file. OHIP turns values into records whose
 * field widths add up to 79 characters: a batch header, a claim header, claim item segments and an
 * end-of-batch trailer. It keeps the last values it wrote in public fields, and later calls reuse
 * them. OhipBatch.getBatchStringOHIP sorts its transactions and writes a header whenever the
 * provider changes. It then appends each transaction's text from getTransString, which receives
 * the shared OHIP instance, closes each provider group with a trailer of segment and service row
 * counts, and ends the text with a Ctrl-Z character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;


namespace normeto.libs.Canadian_Claim_Integrations.Ontario
{
    /// <summary>
    /// Fields are grouped by record type and hold the values from the most recent call that set
    /// them; getEndTransString reads ResOOC as the last claim item call left it, so calls on one
    /// instance depend on their order.
    /// </summary>
    public class OHIP
    {

        //TransHeader
        public string TransID;
        public string RecID;
        public string TechId;
        public string MOfficeCode;
        public string BatchID;
        public string OpNum;
        public string FacilityNum;
        public string HealthProv;
        public string specialCode;
        /// <summary>
        /// Starts as null; BatchHeader, ClaimItems and ClaimAddtItem each overwrite it.
        /// </summary>
        public string MohUse = null;

        //Claim1Header
        public string HealthNum;
        public string VersionCode;
        public string patDOB;
        public string AcctNum;
        public string PayProg;
        public string Payee;
        public string ReferProv;
        public string MasterNum;
        public string InPatAdmisDate;
        public string ReferLabNum;
        public string ManReview;
        public string ServLoc;

        //Claim2Item
        public string ServCode;
        public string FeeSubmitAmt;
        public string ServNumCount;
        public string ServDate;
        public string DiagCode;
        public string ResOOC;
        public string ResMOH;

        //End Trans
        public string Hcount;
        public string Tcount;
        public string Rcount;


        /// <summary>
        /// Filler that ClaimItems pads out to fill the rest of its 79-character line.
        /// </summary>
        public string gap;


        /// <summary>
        /// PadRight never shortens, so each field takes at least its width (2, 1, 3, 1, 12, 6, 4,
        /// 6, 2 and 42, 79 in all), and a longer value pushes later fields to the right. Every
        /// string argument is used without a null check, so a null one throws.
        /// </summary>
        public string BatchHeader(string TransId, string RecID, string TechId, string MOfficeCode, string BatchID, string OpNum, string FacilityNum, string HealthProv, string specialCode, string MohUse)
        {
            /* This function is to work with Batch Header info*/

            this.TransID = TransId;
            this.RecID = RecID;
            this.TechId = TechId;
            this.MOfficeCode = MOfficeCode;
            // The batch id is today's date as yyyyMMdd followed by the number zero-filled to four
            // digits, e.g. batch 7 gives the date plus "0007", 12 characters; a number of five or
            // more digits is not cut and makes the field longer.
            this.BatchID = DateTime.Today.ToString("yyyyMMdd") + leadZeros(BatchID.ToString(), 4);
            this.OpNum = OpNum;
            this.FacilityNum = FacilityNum;
            this.HealthProv = HealthProv.ToString();
            this.specialCode = specialCode.ToString();
            this.MohUse = MohUse;

            return
                TransID.PadRight(2, ' ') +
                this.RecID.PadRight(1, ' ') +
                this.TechId.PadRight(3, ' ') +
                this.MOfficeCode.PadRight(1, ' ') +
                this.BatchID.PadRight(12, ' ') +
                this.OpNum.PadRight(6, '0') +
                this.FacilityNum.PadRight(4, '0') +
                this.HealthProv.PadRight(6, ' ') +
                this.specialCode.PadRight(2, ' ') +
                this.MohUse.PadRight(42, ' ');

        }
        /// <summary>
        /// Writes the claim header record, with widths 2, 1, 10, 2, 8, 8, 3, 1, 6, 4, 8, 4, 1 and
        /// 21 adding to 79. Both dates are read through .Value and written as yyyyMMdd, so a null
        /// PatDOB or InPatAdmisDate throws InvalidOperationException.
        /// </summary>
        public string Claim1Header(string TransID, string RecID, string HealthNum, string VersionCode, DateTime? PatDOB, string AcctNum, string PayProg, string Payee, string ReferProv, string MasterNum, DateTime? InPatAdmisDate, string ReferlabNum, string ManReview, string ServLoc)
        {
            /* This function is to work with Claims Headers*/
            this.TransID = TransID;
            this.RecID = RecID;
            this.HealthNum = HealthNum.ToString();
            this.VersionCode = VersionCode;
            this.patDOB = PatDOB.Value.ToString("yyyyMMdd");
            this.AcctNum = AcctNum;
            this.PayProg = PayProg;
            this.Payee = Payee;
            this.ReferProv = ReferProv.ToString();
            this.MasterNum = MasterNum;
            this.InPatAdmisDate = InPatAdmisDate.Value.ToString("yyyyMMdd");
            this.ReferLabNum = ReferlabNum.ToString();
            this.ManReview = ManReview;
            this.ServLoc = ServLoc;
            // Only the exact, case-sensitive string "True" sets the manual review flag to "Y";
            // anything else, including "true", writes a single space.
            if (ManReview.Equals("True"))
            {
                this.ManReview = "Y";
            }
            else
                this.ManReview = " ";

            return
                this.TransID.PadRight(2, ' ') +
                this.RecID.PadRight(1, ' ') +
                this.HealthNum.PadRight(10, ' ') +
                this.VersionCode.PadRight(2, ' ') +
                patDOB.PadRight(8, ' ') +
                this.AcctNum.PadRight(8, ' ') +
                this.PayProg.PadRight(3, ' ') +
                this.Payee.PadRight(1, ' ') +
                this.ReferProv.PadRight(6, ' ') +
                this.MasterNum.PadRight(4, ' ') +
                this.InPatAdmisDate.PadRight(8, ' ') +
                this.ReferLabNum.PadRight(4, ' ') +
                this.ManReview.PadRight(1, ' ') +
                this.ServLoc.PadRight(21, ' ');

        }

        /// <summary>
        /// Writes the first item record of a claim: fields of 2, 1, 5, 2, 6, 2, 8, 4, 10 and 1
        /// characters make 41, and spaces fill the rest of the 79-character line. The ref parameter
        /// l returns how many characters the filler took, 38 when every field fits its width, the
        /// same length as a ClaimAddtItem segment.
        /// </summary>
        public string ClaimItems(string TransID, string RecID, string ServCode, string MoUse, string FeeSubmitAmt, string ServNumCount,
                DateTime? ServDate, string DiagCode, string ResOOC, string ResMOH, bool single, ref int l)
        {
            /* This function is to work with Claim Item Segments*/
            this.TransID = TransID;
            this.RecID = RecID;
            this.ServCode = ServCode;
            this.MohUse = MoUse;
            this.FeeSubmitAmt = FeeSubmitAmt.ToString();
            this.ServNumCount = ServNumCount.ToString();
            this.ServDate = ServDate.Value.ToString("yyyyMMdd");
            // Dots are stripped from the diagnosis code before padding, so "12.3" becomes "123"
            // and then "123 ".
            this.DiagCode = DiagCode.Replace(".", "");
            this.ResOOC = ResOOC;
            this.ResMOH = ResMOH;
            gap = " ";
            string dd = this.TransID.PadRight(2, ' ') +
            this.RecID.PadRight(1, ' ') +
            this.ServCode.PadRight(5, ' ') +
            this.MohUse.PadRight(2, ' ') +
            this.FeeSubmitAmt.PadLeft(6, '0') +
            this.ServNumCount.PadRight(2, ' ') +
            this.ServDate.PadRight(8, ' ') +
            this.DiagCode.PadRight(4, ' ') +
            this.ResOOC.PadRight(10, ' ') +
            this.ResMOH.PadRight(1, ' ');
            // With the nominal 41 characters, l is 38 and the line ends at 79; if the fields run
            // past 79, l is negative and PadRight throws ArgumentOutOfRangeException.
            l = 79 - dd.Length;
            dd = dd + gap.PadRight(l, ' ');
            return dd;

        }

        /// <summary>
        /// Builds a 38-character continuation segment (5, 2, 6, 2, 8, 4, 10 and 1) without the
        /// transaction and record id prefix, and returns its length in l instead of padding it.
        /// MohUse here is the field just set from MoUse.
        /// </summary>
        public string ClaimAddtItem(string ServCode, string MoUse, string FeeSubmitAmt, string ServNumCount,
                DateTime? ServDate, string DiagCode, string ResOOC, ref int l)
        {

            this.ServCode = ServCode;
            this.MohUse = MoUse;
            this.FeeSubmitAmt = FeeSubmitAmt.ToString();
            this.ServNumCount = ServNumCount.ToString();
            this.ServDate = ServDate.Value.ToString("yyyyMMdd");
            this.DiagCode = DiagCode.Replace(".", "");
            this.ResOOC = ResOOC;
            string dd = ServCode.PadRight(5, ' ') +
            MohUse.PadRight(2, ' ') +
            this.FeeSubmitAmt.PadLeft(6, '0') +
            this.ServNumCount.PadRight(2, ' ') +
            this.ServDate.PadRight(8, ' ') +
            this.DiagCode.PadRight(4, ' ') +
            this.ResOOC.PadRight(10, ' ') +
            MohUse.PadRight(1, ' ');
            l = dd.Length;
            return dd;

        }

        /// <summary>
        /// The TransID and Recid arguments are ignored, and "HE" and "E" are written instead,
        /// followed by hCount and rCount zero-filled to four digits, tCount to five, and the ResOOC
        /// field padded to 63, 79 in all. For example, counts "3", "0000" and "12" give
        /// "HEE0003000000012" before the padding.
        /// </summary>
        public string getEndTransString(string TransID, string Recid, string hCount, string rCount, string tCount)
        {
            this.TransID = "HE";
            this.RecID = "E";
            this.Hcount = hCount;
            this.Rcount = rCount;
            this.Tcount = tCount;
            return this.TransID.PadRight(2, ' ') + RecID.PadRight(1, ' ') +
              Hcount.PadLeft(4, '0') + Rcount.PadLeft(4, '0') + Tcount.PadLeft(5, '0') + ResOOC.PadRight(63, ' ');
        }

        /// <summary>
        /// Prepends zeros until the string reaches FidLength characters and leaves longer or equal
        /// strings unchanged, e.g. ("7", 4) gives "0007" and ("12345", 4) gives "12345".
        /// </summary>
        public string leadZeros(string t, int FidLength)
        {
            string nN = "";

            for (int i = t.Length; i < FidLength; i++)
            {
                nN += "0";
            }
            return nN + t;
        }
    }

    /// <summary>
    /// Holds a payment and payee string pair behind plain properties.
    /// </summary>
    public class OhipListTypes
    {
        private string payment;
        private string payee;


        public string Payment
        {
            get { return payment; }
            set { this.payment = value; }
        }
        public string Payee
        {
            get { return payee; }
            set { this.payee = value; }
        }
        public OhipListTypes() { }

    }
    /// <summary>
    /// Holds a batch's OHIP transactions and renders them to file text. One OHIP instance is reused
    /// for every record, so its fields carry over from call to call.
    /// </summary>
    public class OhipBatch : hLinkBatch
    {
        private OhipBaseSegment settings;
        public OhipBatch() : this("") { }

        /// <summary>
        /// Field initializers run before any constructor body, so ohip exists by the time either
        /// constructor runs.
        /// </summary>
        private OHIP ohip = new OHIP();
        /// <summary>
        /// An empty prefix is replaced by hLinkBatch.submitterPrefixDefault.
        /// </summary>
        public OhipBatch(string submitterPrefix)
        {
            TransIDs = new List<long>();
            TransactionsOHIP = new List<OhipTransaction>();
            CreateDate = System.DateTime.Now;
            Status = BatchStatus.Pending;

            if (submitterPrefix == "")
                this.SubmitterPrefix = hLinkBatch.submitterPrefixDefault;
            else this.SubmitterPrefix = submitterPrefix;

            // Each public string property found on OhipBatch, inherited ones included, that is
            // still null after the setup above is set to "". Because typeof(OhipBatch) is used
            // rather than GetType(), a subclass's own properties are not included.
            Type type = typeof(OhipBatch);

            System.Reflection.PropertyInfo[] propertyInfos = type.GetProperties();

            foreach (System.Reflection.PropertyInfo propertyInfo in propertyInfos)
            {
                if (propertyInfo.PropertyType == Type.GetType("System.String")
                  && propertyInfo.GetValue(this, null) == null)
                {
                    propertyInfo.SetValue(this, "", null);
                }
            }
        }

        /// <summary>
        /// TotalTxns counts the transactions before empty ones are dropped. Transactions with no
        /// service code rows are removed from Transactions and TransIDs, and they are reported
        /// together in one Windows Forms message box, one line each, after the text is built.
        /// </summary>
        public string getBatchStringOHIP(NORMETOAdmin admin)
        {
            settings = (OhipBaseSegment)admin.getCanadaSettings(NORMETOAdmin.CadType.Ohip);
            this.TotalTxns = Transactions.Count;
            TransactionsOHIP = opti.utilities.ValneVo.CastListToDerived<hLinkTransaction,OhipTransaction>(Transactions);
            TotalSegments = 0;
            int Hcount = 0;
            StringBuilder sb = new StringBuilder();

            List<OhipTransaction> OhipTransThisListSorted = TransactionsOHIP;
            // The loop opens a new header group each time ProviderULI differs from the previous
            // transaction, so this ordering decides the grouping; transactions of one provider
            // that are not adjacent get separate groups.
            normeto.opti.utilities.ValneVo.Sort(ref OhipTransThisListSorted, OhipTransaction.CompareOhipTransactionLocidAndProvUli());
            TransactionsOHIP = OhipTransThisListSorted;

            string ProvUli = "";
            TotalSegments = 0;
            Hcount = 0;
            string errorMessages = null;
            foreach (OhipTransaction data in TransactionsOHIP.ToList<OhipTransaction>())
            {
                // code to check if there are no transactions
                if (data.BaseSegmentOHIP.HealthServiceCodes == null || data.BaseSegmentOHIP.HealthServiceCodes.Rows.Count == 0)
                {
                    // The message reads the first person segment, so a skipped transaction without
                    // person segments throws here.
                    string toAdd = "Claim Number " + data.TransID.ToString() + " for Patient \"" + data.PersonSegments[0].FirstName + " " + data.PersonSegments[0].Surname +
                        "\" has no transactions and is unable to be batched.";
                    if (string.IsNullOrEmpty(errorMessages))
                        errorMessages = toAdd;
                    else errorMessages += "\r\n" + toAdd;

                    Transactions.Remove(data);
                    TransIDs.Remove(data.Id);
                    continue;
                }
                // An empty submitter prefix defaults to "HE" for this transaction's header.
                if (data.SubmitterPrefix == "") data.SubmitterPrefix = "HE";
                if (ProvUli != data.BaseSegment.ProviderULI)
                {
                    // ProvUli is empty only until the first transaction is written, so the first
                    // group gets just a header; each later provider change first closes the
                    // previous group with a trailer and resets both counters.
                    if (ProvUli == "")
                        sb.Append(ohip.BatchHeader(
                            data.SubmitterPrefix, //TransId,
                            "B", //RcordID
                            "V03", //TechID
                            data.SourceCode, //MOcode
                            this.BatchNumber.ToString(), //BatchId
                            "", //OpID
                            data.BaseSegment.FacilityNum, //FacilityNum
                            data.BaseSegment.ProviderULI, //HealthProv,
                            data.BaseSegment.SkillCode,  //specialCode
                            "")).Append("\r\n");
                    else
                    {
                        //append end Trans here
                        sb.Append(ohip.getEndTransString(data.SubmitterPrefix, "E", TotalSegments.ToString(), "0000", Hcount.ToString())).Append("\r\n");
                        TotalSegments = 0;
                        Hcount = 0;
                        sb.Append(ohip.BatchHeader(data.SubmitterPrefix, "B", "V03", data.SourceCode, this.BatchNumber.ToString(), "",
                            data.BaseSegment.FacilityNum, data.BaseSegment.ProviderULI,
                            data.BaseSegment.SkillCode, "")).Append("\r\n");
                    }

                }
                ProvUli = data.BaseSegment.ProviderULI;
                // Hcount sums service code rows, and TotalSegments sums each transaction's
                // SegmentSeq; getTransString receives the running segment total plus one, e.g. 4
                // after three segments.
                Hcount = Hcount + data.BaseSegmentOHIP.HealthServiceCodes.Rows.Count;
                sb.Append(data.getTransString(TotalSegments + 1, ohip));
                TotalSegments = TotalSegments + data.SegmentSeq;
            }

            // The trailer gets TotalSegments as its four-digit hCount and Hcount as its five-digit
            // tCount, with a fixed "0000" between them. If every transaction was skipped, no
            // header is written and this trailer carries zero counts.
            sb.Append(ohip.getEndTransString("HE", "E", TotalSegments.ToString(), "0000", Hcount.ToString())).Append("\r\n");
            // The text ends with character 26 after the final line break.
            sb.Append((char)26); //SUB char (26) = CRTL-Z.

            if (!string.IsNullOrEmpty(errorMessages)) System.Windows.Forms.MessageBox.Show(errorMessages);
            return sb.ToString();

        }

        #region Transactions

        private System.Collections.Generic.List<OhipTransaction> transactionsFieldOHIP;

        /// <summary>
        /// When serialized, each item of this list is written as a Transaction element of type
        /// OhipTransaction.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Transaction", typeof(OhipTransaction))]
        public System.Collections.Generic.List<OhipTransaction> TransactionsOHIP
        {
            get
            {
                return this.transactionsFieldOHIP;
            }
            set
            {
                this.transactionsFieldOHIP = value;
            }
        }
        #endregion

        public class BatchReport
        {
            public void getReport(NORMETOAdmin admin, OhipBatch batch)
            {
            }
        }
    }
}
