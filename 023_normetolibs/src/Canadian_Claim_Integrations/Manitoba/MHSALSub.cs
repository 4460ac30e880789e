/*
 * Turns invoice transactions into Manitoba claim transactions and writes their data as fixed-width
 * text records. The nested classes of MHSAL each hold one record type; getRecordString pads every
 * field to its column width and ends the line with CRLF. createMhsalClaim checks each invoice
 * transaction with verifyTrans, collects the ones that pass into a five-column HealthServiceCodes
 * table, and fills the claim's base segment and a person segment from the patient, the invoice,
 * the stored settings and employee values. verifyFields reports missing or invalid claim values.
 * setRecs maps the base segment, the first person segment and the table rows into a RecordCol, so
 * it needs PersonSegments[0] and HealthServiceCodes to be set first.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Linq;

namespace normeto.libs.Canadian_Claim_Integrations.Manitoba
{
    /// <summary>
    /// Every record class writes exactly 80 characters plus CRLF, since its field widths add up to
    /// 80 (file header: 1+5+40+25+9). PadRight only adds spaces, so a longer value is written in
    /// full and shifts every later column right. A null string field throws when it is padded.
    /// Fillers default to "" so they come out as blanks.
    /// </summary>
    public class MHSAL
    {
        /// <summary>
        /// Holds one submission file: the file header, one batch header, the claim transactions,
        /// one batch trailer and the file trailer. BatchHeader and BatchTrailer start as null,
        /// while the file header and trailer are created with the object.
        /// </summary>
        public class Submission_File
        {
            public FileExchangeHeader_Record FileHeader = new FileExchangeHeader_Record();
            public BatchHeader BatchHeader;
            public BatchTrailer_Record BatchTrailer;
            public List<MHSALTransaction> transactions = new List<MHSALTransaction>();
            public FileExchangeTrailer_Record FileTrailer = new FileExchangeTrailer_Record();
            
        }

        public class FileExchangeHeader_Record
        {
            /// <summary>
            /// The record code is private and fixed, so the first column of each line identifies
            /// its type; the classes here use codes "1" through "9".
            /// </summary>
            private string RecordCode = "1";
            public string UserSiteNum;
            public string UserSiteName;
            public string Filler ="";
            public string FirstClaimNum;

            public string getRecordString()
            {
                // FirstClaimNum fills the last 9 columns, the same position that ClaimNum takes in
                // the claim-level records.
                return String.Format("{0}{1}{2}{3}{4}\r\n",
                   RecordCode.PadRight(1, ' '), UserSiteNum.PadRight(5, ' '), UserSiteName.PadRight(40, ' '), Filler.PadRight(25, ' '),FirstClaimNum.PadRight(9,' '));
            }
        }

        public class BatchHeader
        {
            private string RecordCode = "2";
            public string ProvNum;
            public string ProvName;
            public string Filler = "";
            public string getRecordString()
            {
                // ProvNum and ProvName take columns 2 to 46, and 34 filler spaces complete the
                // 80-character line.
                return String.Format("{0}{1}{2}{3}\r\n",
                   RecordCode.PadRight(1, ' '), ProvNum.PadRight(5, ' '), ProvName.PadRight(40, ' '), Filler.PadRight(34,' '));               
            }
        }

        public class Sociological_Record
        {
            private string RecordCode = "3";
            public string ProvNum;
            public string MHSAL_RegNum;
            public string Surname;
            public string GivenName;
            public DateTime? DOB;
            public string Gender;
            public string InternalRecordedNumber;
            public string Tot_PatAmt_Billed;
            public string PreAuthIndicator;
            public string OnCallIndicator;
            public string WorkCompIndicator;
            public string Filler = "";
            public string ClaimNum;
            public string getRecordString()
            {
                // DOB.Value throws when DOB is null. A birthdate in March 1985 is written as
                // "8503". Tot_PatAmt_Billed has its decimal point removed before padding, so
                // "12.50" becomes "1250" followed by two spaces.
                return String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}\r\n",
                    RecordCode.PadRight(1, ' '), ProvNum.PadRight(5, ' '), MHSAL_RegNum.PadRight(6,' '), 
                    Surname.PadRight(20,' '),GivenName.PadRight(15,' '),DOB.Value.ToString("yyMM").PadRight(4,' '),
                    Gender.PadRight(1,' '), InternalRecordedNumber.PadRight(7,' '),
                    Tot_PatAmt_Billed.ToString().Replace(".","").PadRight(6, ' '), PreAuthIndicator.PadRight(1, ' '), OnCallIndicator.PadRight(1, ' '), WorkCompIndicator.PadRight(1,' '),
                    Filler.PadRight(3,' '),ClaimNum.PadRight(9, ' '));
            }
        }

        public class Address_Record
        {
            private string RecordCode = "4";
            public string ProvNum;
            public string MHSAL_RegNum;
            public string RegAddrLine1;
            public string RegAddrLine2;
            public string PostalCode;
            public string PHIN;
            public string filler = "";
            public string ClaimNum;
            public string getRecordString()
            {
                // PHIN receives the recipient health number in setRecs, and the 4-character filler
                // sits between it and the claim number.
                return String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}\r\n",
                    RecordCode.PadRight(1, ' '), ProvNum.PadRight(5, ' '), MHSAL_RegNum.PadRight(6, ' '), RegAddrLine1.PadRight(20,' '),
                   RegAddrLine2.PadRight(20,' '),PostalCode.PadRight(6,' '),PHIN.PadRight(9,' '),filler.PadRight(4,' '),ClaimNum.PadRight(9,' '));
            }
        }

        public class Remarks_Record
        {
            private string RecordCode = "5";
            public string ProvNum;
            public string Remarks;
            public int RemarkSeqNum;
            public string ClaimNum;

            public string getRecordString()
            {
                // RemarkSeqNum is formatted with at least two digits, so 1 becomes "01"; a number
                // above 99 would take three characters and shift ClaimNum.
                return String.Format("{0}{1}{2}{3}{4}\r\n",
                    RecordCode.PadRight(1, ' '), ProvNum.PadRight(5, ' '), Remarks.PadRight(63, ' '), RemarkSeqNum.ToString("D2").PadRight(2,' '),ClaimNum.PadRight(9, ' '));
            }
        }

        public class Service_Record
        {
            private string RecordCode = "6";
            public string IncIndicator;
            private string provNum;
            public string RefProvNum = "00000";
            public string FacilityNum = "00000";
            public string HospitalCode = "000";
            public DateTime? ServiceDate;
            public string Prefix;
            private string tariff;
            public int Services;
            public string AnesthUnits;
            public int FeeSubmitted;
            public string ConfidentialCode;
            public string ICD9_Code;
            public string OptometricReasonCode;
            public string ChiroServiceCode;
            public string ServiceLocation;
            public string ThirdPartyLiability;
            public string SpecCircumIndicator;
            public string InterpRadiologNum;
            public string LocationOfService;
            public string NumberOfPats;
            public string StartTime;
            public string StopTime;
            public string BilateralIndicator;
            public string ClaimNum;

            /// <summary>
            /// ProvNum is written in a 4-character column, unlike the 5-character provider columns
            /// in the other records.
            /// </summary>
            public string ProvNum
            {
                get
                {
                    return provNum;
                }
                set
                {
                    // A 5-character value loses its first character, so "12345" is stored as
                    // "2345"; any other length is kept as it is, and null throws on Length.
                    if (value.Length == 5)
                        provNum = value.Substring(1, 4);
                    else
                        provNum = value;
                }
            }
            /// <summary>
            /// Tariff goes through the same 5-to-4 trim, so a 5-digit service code such as "80123"
            /// is written as "0123".
            /// </summary>
            public string Tariff
            {
                get
                {
                    return tariff;
                }
                set
                {
                    // A 4-character code passes through unchanged; verifyTrans only lets through
                    // codes of 4 or 5 digits.
                    if (value.Length == 5)
                        tariff = value.Substring(1, 4);
                    else
                        tariff = value;
                }
            }

            public string getRecordString()
            {

                // Numeric fields are zero-padded by their format: Services 3 gives "03" and
                // FeeSubmitted 1250 gives "001250". ServiceDate.Value throws when the date is
                // null. The 26 fields add up to 80 columns.
                return String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}{14}{15}{16}{17}{18}{19}{20}{21}{22}{23}{24}{25}\r\n",
                    RecordCode.PadRight(1, ' '), IncIndicator.PadRight(1, ' '), ProvNum.PadRight(4, ' '), RefProvNum.PadRight(5, ' '), FacilityNum.PadRight(5, ' '),
                    HospitalCode.PadRight(3, ' '), ServiceDate.Value.ToString("yyMMdd").PadRight(6, ' '), Prefix.PadRight(1, ' '), Tariff.PadRight(4, ' '),
                    Services.ToString("D2").PadRight(2, ' '), AnesthUnits.PadRight(2, ' '), FeeSubmitted.ToString("D6").PadRight(6, ' '), ConfidentialCode.PadRight(1, ' '),
                    ICD9_Code.PadRight(5, ' '), OptometricReasonCode.PadRight(2, ' '), ChiroServiceCode.PadRight(3, ' '), ServiceLocation.PadRight(1, ' '),
                    ThirdPartyLiability.PadRight(1, ' '), SpecCircumIndicator.PadRight(1, ' '), InterpRadiologNum.PadRight(5, ' '), LocationOfService.PadRight(1, ' '),
                    NumberOfPats.PadRight(2, ' '), StartTime.PadRight(4, ' '), StopTime.PadRight(4, ' '), BilateralIndicator.PadRight(1, ' '), ClaimNum.PadRight(9, ' '));
                //ClaimNum = 9 digits
            }

        }

        public class NonResident_Record
        {
            private string RecordCode = "7";
            public string ProvNum;
            public string HealthIdNum;
            public string ProvinceCode;
            public string Filler1 = "", Filler2 = "";
            public DateTime? DOB;
            public string ClaimNum;

            public string getRecordString()
            {
                // Unlike the other records, this one writes DOB with a four-digit year, so 15
                // March 1985 becomes "19850315". Filler1 and Filler2 default to blanks.
                return String.Format("{0}{1}{2}{3}{4}{5}{6}{7}\r\n",
                    RecordCode.PadRight(1, ' '), ProvNum.PadRight(5, ' '), HealthIdNum.PadRight(12, ' '), ProvinceCode.PadRight(2, ' '),
                    Filler1.PadRight(6, ' '),DOB.Value.ToString("yyyyMMdd").PadRight(8, ' '),Filler2.PadRight(37,' '),ClaimNum.PadRight(9,' '));
            }
        }

        public class BatchTrailer_Record
        {
            private string RecordCode = "8";
            public string ProvNum;
            public int NumOfSocialRecs;
            public int NumOfAddrRecs;
            public int NumOfRemarkRecs;
            public int NumOfServRecs;
            public int TotFeeSubmitted;
            public int NumOfNonResRecs;
            public string Filler = "";

            public string getRecordString()
            {
                // Each count is written as ten zero-padded digits, so 3 becomes "0000000003". A
                // negative value would gain a minus sign and take 11 characters.
                return String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}\r\n", RecordCode.PadRight(1, ' '), ProvNum.PadRight(5, ' '),
                    NumOfSocialRecs.ToString("D10").PadRight(10, ' '), NumOfAddrRecs.ToString("D10").PadRight(10, ' '), NumOfRemarkRecs.ToString("D10").PadRight(10, ' '),
                    NumOfServRecs.ToString("D10").PadRight(10, ' '), TotFeeSubmitted.ToString("D10").PadRight(10,' '), NumOfNonResRecs.ToString("D10").PadRight(10,' '),
                    Filler.PadRight(14,' '));
            }
        }

        public class FileExchangeTrailer_Record
        {
            private string RecordCode = "9";
            public string UserSiteNum;
            public int NumOfSocialRecs;
            public int NumOfAddrRecs;
            public int NumOfRemarkRecs;
            public int NumOfServRecs;
            public int TotFeeSubmitted;
            public int NumOfNonResRecs;
            public string Filler = "";
            public string LastClaimNum;

            public string getRecordString()
            {
                // Uses the same ten-digit count columns as the batch trailer, but ends with 5
                // filler spaces and the last claim number instead of 14 spaces.
                return String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}\r\n", RecordCode.PadRight(1, ' '), UserSiteNum.PadRight(5, ' '),
                       NumOfSocialRecs.ToString("D10").PadRight(10, ' '), NumOfAddrRecs.ToString("D10").PadRight(10, ' '), NumOfRemarkRecs.ToString("D10").PadRight(10, ' '),
                       NumOfServRecs.ToString("D10").PadRight(10, ' '),TotFeeSubmitted.ToString("D10").PadRight(10,' '), NumOfNonResRecs.ToString("D10").PadRight(10,' '),
                       Filler.PadRight(5,' '),LastClaimNum.PadRight(9,' '));
            }
        }
    }

    /// <summary>
    /// Represents one claim. Its data lives in an MhsalBaseSegment plus person segments, and
    /// setRecs turns that data into record objects.
    /// </summary>
    public class MHSALTransaction : hLinkTransaction
    {
        #region Properties
        /// <summary>
        /// XmlSerializer skips Records, so the record objects are not part of the serialized claim.
        /// </summary>
        [XmlIgnore]
        public RecordCol Records;

        string claimNum;
        public string ClaimNum
        {
            get { return claimNum; }
            set { claimNum = value; }
        }
       

        /// <summary>
        /// The base-class property and BaseSegmentMHSAL share one backing field. Setting it to any
        /// other hLinkBaseSegment type throws InvalidCastException; null passes the cast.
        /// </summary>
        public override hLinkBaseSegment BaseSegment
        {
            get
            {
                
                return baseSegment;
            }
            set
            {
                baseSegment = (MhsalBaseSegment)value;
            }
        }
        MhsalBaseSegment baseSegment;

        public MhsalBaseSegment BaseSegmentMHSAL
        {
            get { return baseSegment; }
            set { baseSegment = value; }
        }

        /// <summary>
        /// XmlSerializer calls ShouldSerialize followed by the property name, and false means
        /// BaseSegmentMHSAL is never written. The same object is still reachable through
        /// BaseSegment.
        /// </summary>
        public bool ShouldSerializeBaseSegmentMHSAL()
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Starts a claim as Pending, with an empty MhsalBaseSegment and empty person and
        /// cross-reference lists.
        /// </summary>
        public MHSALTransaction()
        {
            this.PersonSegments = new List<hLinkPersonSegment>();
            SupportingTextCrossReferenceNumbers = new List<string>();
            CreateDate = DateTime.Now;

            baseSegment = new MhsalBaseSegment();
            Status = TransStatus.Pending;

            // Only the public properties that typeof(hLinkTransaction) exposes are scanned, so
            // ClaimNum, which this subclass declares, stays null. Any string property still null
            // at this point is set to "".
            Type type = typeof(hLinkTransaction);
            System.Reflection.PropertyInfo[] properties = type.GetProperties();
            foreach (System.Reflection.PropertyInfo prop in properties)
            {
                if (prop.PropertyType == System.Type.GetType("System.String"))
                    if (prop.GetValue(this, null) == null)
                    {
                        prop.SetValue(this, "", null);
                    }
            }

        }

        /// <summary>
        /// Sets all the record objects for this transaction
        /// </summary>
        public void setRecs()
        {
            // Each call rebuilds Records from scratch. The sociological and address records use
            // the first person segment, so an empty PersonSegments list throws here.
            Records = new RecordCol();
            Records.Socialogical = new MHSAL.Sociological_Record();
            // The sociological and address records take ProviderULI as a plain field, so a
            // 5-character ULI stays at 5 characters there, while the service record's ProvNum
            // setter trims it to 4.
            Records.Socialogical.ProvNum = baseSegment.ProviderULI;
            Records.Socialogical.MHSAL_RegNum = baseSegment.RegistrationNumber;
            Records.Socialogical.Surname = this.PersonSegments[0].Surname;
            Records.Socialogical.GivenName = this.PersonSegments[0].FirstName;
            Records.Socialogical.DOB = this.PersonSegments[0].Birthdate;
            Records.Socialogical.Gender = this.PersonSegments[0].Gender;
            Records.Socialogical.InternalRecordedNumber = baseSegment.InternalInstanceNumber ;
            // The billed amount string goes through the Ontario helper before it is stored;
            // getRecordString then strips any decimal point that is left.
            Records.Socialogical.Tot_PatAmt_Billed = Ontario.OhipTransaction.SetAmountToNum(baseSegment.Tot_PatAmt_Billed);
            Records.Socialogical.PreAuthIndicator =  baseSegment.preAuthStr;
            Records.Socialogical.OnCallIndicator = baseSegment.onCallStr;
            Records.Socialogical.WorkCompIndicator = baseSegment.workCompStr;
            Records.Socialogical.ClaimNum = ClaimNum;

            Records.Address = new MHSAL.Address_Record();
            Records.Address.ProvNum = baseSegment.ProviderULI;
            Records.Address.MHSAL_RegNum = baseSegment.RegistrationNumber;
            Records.Address.RegAddrLine1 = this.PersonSegments[0].Address1;
            Records.Address.RegAddrLine2 = this.PersonSegments[0].Address2;
            Records.Address.PostalCode = this.PersonSegments[0].PostalCode;
            Records.Address.PHIN = baseSegment.RecipientULI;
            Records.Address.ClaimNum = ClaimNum;

            // Column 4 holds the remark. Only rows with a non-empty remark produce a record, and
            // the records are numbered in table order, so remarks on rows 1 and 3 get sequence
            // numbers 1 and 2.
            foreach (DataRow hsc in baseSegment.HealthServiceCodes.Rows)
            {
                if (!String.IsNullOrEmpty(hsc[4].ToString()))
                {
                    MHSAL.Remarks_Record R = new MHSAL.Remarks_Record();
                    R.ProvNum =baseSegment.ProviderULI;
                    R.Remarks =  hsc[4].ToString();
                    R.RemarkSeqNum = Records.Remarks.Count() + 1;
                    R.ClaimNum = ClaimNum;
                    Records.Remarks.Add(R);
                }
            }

            //service records
            foreach (DataRow hsc in baseSegment.HealthServiceCodes.Rows)
            {
                // One service record is made for every table row, whether or not that row has a
                // remark.
                MHSAL.Service_Record srvRec = new MHSAL.Service_Record();

                srvRec.IncIndicator = "0";
                srvRec.ProvNum = baseSegment.ProviderULI;
                srvRec.RefProvNum = baseSegment.ReferralULI;
                // Assigning "" replaces the "00000" default, so FacilityNum is written as five
                // spaces.
                srvRec.FacilityNum = "";
                srvRec.HospitalCode = baseSegment.HospitalCode;
                srvRec.ServiceDate = baseSegment.ServiceStartDate;
                srvRec.Prefix = baseSegment.ServicePrefix.Value;
                // Column 0 is the service code, and the Tariff setter trims a 5-character code to
                // 4.
                srvRec.Tariff = hsc[0].ToString();
                // Every service record gets the total row count, so a claim with three rows writes
                // "03" in each of its three service records.
                srvRec.Services = baseSegment.HealthServiceCodes.Rows.Count;
                srvRec.AnesthUnits = "00";
                // Column 3 holds an amount such as "$12.50". int.Parse throws if the converted
                // text is not a plain integer.
                srvRec.FeeSubmitted = int.Parse(Ontario.OhipTransaction.SetAmountToNum( hsc[3].ToString()));
                srvRec.ConfidentialCode = baseSegment.confidentialIndicStr;
                // Column 1 holds the first diagnosis code chosen in createMhsalClaim.
                srvRec.ICD9_Code = hsc[1].ToString();
                srvRec.OptometricReasonCode = baseSegment.OptometricReasonCode.Value;
                srvRec.ChiroServiceCode = "";
                srvRec.ServiceLocation =  baseSegment.ServiceLocation.Value;
                srvRec.ThirdPartyLiability = baseSegment.ThirdPartyLiability.Value;
                srvRec.SpecCircumIndicator = baseSegment.SpecialCircumstance.Value;
                srvRec.InterpRadiologNum = "";
                srvRec.LocationOfService = baseSegment.LocationOfService.Value;
                srvRec.NumberOfPats = "";
                srvRec.StartTime = "";
                srvRec.StopTime = "";
                srvRec.BilateralIndicator = "";
                srvRec.ClaimNum = this.claimNum;

                Records.Services.Add(srvRec);
            }

            //nonresident records
            if (baseSegment.IsNonResident)
            {
                // The non-resident record is built only when the base segment marks the patient as
                // a non-resident; otherwise NonResident stays null.
                Records.NonResident = new MHSAL.NonResident_Record();
                Records.NonResident.ProvNum = baseSegment.ProviderULI;
                Records.NonResident.HealthIdNum = baseSegment.RecipientULI;
                Records.NonResident.ProvinceCode = this.PersonSegments[0].ProvinceCode;
                Records.NonResident.DOB = this.PersonSegments[0].Birthdate;
                Records.NonResident.ClaimNum = claimNum;
            }

        }


        /// <summary>
        /// Copies the claim by serializing it to text and deserializing that text into a new
        /// MHSALTransaction.
        /// </summary>
        public override hLinkTransaction Clone()
        {
            string serial = NORMETOAdmin.Serialize(this);
            return NORMETOAdmin.Deserialize<MHSALTransaction>(serial, true);
        }

        /// <summary>
        /// Returns null after showing a message when settings are missing, when any transaction
        /// fails verification, or when nothing can be claimed. Otherwise it returns a new Pending
        /// claim with one person segment and the table of claimable lines.
        /// </summary>
        public static MHSALTransaction createMhsalClaim(NORMETOAdmin admin, Patient pat, Invoice selectedItem)
        {
            DataTable HealthServiceCodes = new DataTable();
            HealthServiceCodes.TableName = "HealthServiceCodes";
            // Add returns the new column, which is then renamed. setRecs reads the columns by
            // index, so the order of columns 0 to 4 (code, diagnosis, fee mods, amount, remark)
            // must stay as it is.
            HealthServiceCodes.Columns.Add("Service_Code", typeof(string)).ColumnName = "Service Code";
            HealthServiceCodes.Columns.Add("Diag_Code", typeof(string)).ColumnName = "Diagnosis Code";
            HealthServiceCodes.Columns.Add("Fee_Mods", typeof(string)).ColumnName = "Fee Mods";
            HealthServiceCodes.Columns.Add("Charge_Amt", typeof(string)).ColumnName = "Charge Amount";
            HealthServiceCodes.Columns.Add("Remark", typeof(string)).ColumnName = "Remarks";
            bool erMsgFound=false;
            string erMsgs="";

            long insTotal = 0;
            long refund = selectedItem.getPaidPat();
            int insid = admin.getCADInsid(NORMETOAdmin.CadType.Mhsal);
            
            // When no patient is passed in, the patient is loaded from the invoice's account id.
            if (pat == null)
            {
				AuditLog_RecordAction.AddWrapper wrapper;
                pat = admin.getPatient(selectedItem.acctid, out wrapper);
            }

            int transNum = admin.getCanadaTransNumber(NORMETOAdmin.CadType.Mhsal);

            MhsalBaseSegment settings = (MhsalBaseSegment)admin.getCanadaSettings(NORMETOAdmin.CadType.Mhsal);
            //need to setup Preference
            if (settings == null)
            {
                MessageBox.Show("Missing settings requirements within Admin->E-Claims->Manage Canadian Claims");
                return null;
            }

            // Hyphens are removed from the first member id, so "123-456-789" becomes "123456789".
            string patHealthNum = pat.getMemberID(0).Replace("-", "");
            string versionCode = pat.getPolGroupNum(0);

            Employee emp = admin.getEmployee(selectedItem.empid);

            // Lines are collected only from invoices that are neither voided nor already sent for
            // this claim type.
            if (!selectedItem.isVoided() && !selectedItem.SentToCAD(NORMETOAdmin.CadType.Mhsal))       
            {
                for (int i = 0; i < selectedItem.trans.Count; i++)
                {
                    string[] transRow = new string[5];
                    Trans mi = selectedItem.trans[i];
                    string[] diagCodes = mi.getDiagCodes(selectedItem);
                    // Lines that fail the check are skipped. After the first error, erMsgFound
                    // stays true, so every later line also returns false, but its own problems are
                    // still added to the message.
                    if (!verifyTrans(mi, diagCodes, insid, ref erMsgFound, ref erMsgs))
                        continue;

                    transRow[0] = mi.Code;
                    transRow[1] = diagCodes[0];
                    transRow[2] = mi.getValue("j");
                    // ins_bal is an amount in cents turned into dollar text: a decimal point goes
                    // before the last two digits and "$" in front, so 1250 becomes "$12.50" and 50
                    // becomes "$.50".
                    transRow[3] = mi.ins_bal.ToString().Insert(mi.ins_bal.ToString().Length-2,".").Insert(0,"$");
                    // The remark column starts empty, so setRecs makes remark records only for
                    // rows that get a remark later.
                    transRow[4] = "";
                    HealthServiceCodes.Rows.Add(transRow);
                    insTotal += mi.ins_bal;
                }
            }
            // All problems found across the invoice are shown in one message, and no claim is
            // created.
            if (erMsgFound)
            {
                MessageBox.Show(erMsgs);
                return null;
            }

            MHSALTransaction newClaim = null;
            if (!selectedItem.SentToCAD(NORMETOAdmin.CadType.Mhsal) && (HealthServiceCodes.Rows.Count > 0))
            {
                newClaim = new MHSALTransaction();
                // The claim number comes from the transaction counter, and TransID parses it, so
                // it must be numeric.
                newClaim.claimNum = MhsalBaseSegment.generateClaimNum(transNum.ToString());
                newClaim.TransID = int.Parse(newClaim.claimNum);
                newClaim.Acctid = selectedItem.acctid;
                newClaim.ActionCode = "Add";
                newClaim.CreateDate = DateTime.Now;
                newClaim.Id = 0;
                newClaim.Status = TransStatus.Pending;
                transNum++;

                newClaim.BaseSegmentMHSAL.ChartNumber = selectedItem.invoice.ToString();
                hLinkPersonSegment hPersonSegmnet = new hLinkPersonSegment();
                hPersonSegmnet.Address1 = pat.patient_address1;
                hPersonSegmnet.Address2 = pat.patient_address2;
                // When the patient has no birthday, Birthdate keeps its default value.
                if (pat.birthday != null)
                    hPersonSegmnet.Birthdate = (DateTime)pat.birthday;
                hPersonSegmnet.City = pat.patient_city;
                hPersonSegmnet.FirstName = pat.patient_first_name;
                hPersonSegmnet.Gender = pat.patient_sex.ToString();
                hPersonSegmnet.MiddleName = pat.patient_middle_name;
                hPersonSegmnet.PostalCode = pat.patient_zip;
                hPersonSegmnet.ProvinceCode = pat.patient_state;
                hPersonSegmnet.Surname = pat.patient_last_name;
                newClaim.PersonSegments.Add(hPersonSegmnet);
                
                if (settings != null)
                {
                    // Facility, location code and location of service come from the stored
                    // settings first; the employee values below can replace them.
                    newClaim.BaseSegmentMHSAL.FacilityNum = settings.FacilityNum;
                    newClaim.BaseSegmentMHSAL.LocationCode = settings.LocationCode.ToUpper();
                    newClaim.BaseSegmentMHSAL.LocationOfService = settings.LocationOfService;
                    newClaim.BaseSegmentMHSAL.Locid = selectedItem.locid;
                }
                // A district code is looked up in ProvinceLocations by Value; FirstOrDefault gives
                // null when no location matches it.
                if (!String.IsNullOrEmpty(admin.getCadEmpValue(emp.CAD_DistrictCode, NORMETOAdmin.CadType.Mhsal)))
                    newClaim.BaseSegmentMHSAL.LocationOfService = SelectionDefaults.ProvinceLocations.FirstOrDefault(p => p.Value == admin.getCadEmpValue(emp.CAD_DistrictCode, NORMETOAdmin.CadType.Mhsal));
                if (!String.IsNullOrEmpty(admin.getCadEmpValue(emp.CAD_FacilityNum, NORMETOAdmin.CadType.Mhsal)))
                    newClaim.BaseSegmentMHSAL.FacilityNum = admin.getCadEmpValue(emp.CAD_FacilityNum, NORMETOAdmin.CadType.Mhsal);
                if (!String.IsNullOrEmpty(admin.getCadEmpValue(emp.CAD_ProviderNum, NORMETOAdmin.CadType.Mhsal)))
                    newClaim.BaseSegmentMHSAL.ProviderULI = admin.getCadEmpValue(emp.CAD_ProviderNum, NORMETOAdmin.CadType.Mhsal);
                newClaim.baseSegment.ProviderEmpID = emp.empid;
                newClaim.BaseSegmentMHSAL.ServiceStartDate = (DateTime)selectedItem.date;
                newClaim.BaseSegmentMHSAL.RecipientULI = patHealthNum;
                newClaim.BaseSegmentMHSAL.RegistrationNumber = versionCode;
                newClaim.BaseSegmentMHSAL.Calls = 1;
                newClaim.BaseSegmentMHSAL.EncounterNum = 1;
                newClaim.BaseSegmentMHSAL.HealthServiceCodes = HealthServiceCodes;
                // ClaimedAmount is the sum of the claimed lines' ins_bal; Tot_PatAmt_Billed comes
                // from the invoice's patient-paid amount.
                newClaim.BaseSegmentMHSAL.ClaimedAmount = NORMETOAdmin.displayMoney(insTotal, false);
                newClaim.baseSegment.Tot_PatAmt_Billed = NORMETOAdmin.displayMoney(refund, false);
            }
            // This is reached when the invoice was already sent, was voided, or had no line for
            // this insurer.
            if (newClaim == null && !erMsgFound)
            {
                MessageBox.Show("Either claims has already been submitted, or no able transactions to claim.");
                return null;
            }

            return newClaim;
        }

        /// <summary>
        /// Returns false without a message for lines of another insurer and for voided or returned
        /// lines. For format problems it adds a message to erMsgs, sets erMsgFound and returns
        /// false.
        /// </summary>
        public static bool verifyTrans(Trans trans, string[] diags,int cadInsid, ref bool erMsgFound, ref string erMsgs)
        {
            if (trans.insid != cadInsid) return false;
            if (trans.isVoid())
            {
                return false;
            }
            if (trans.isReturn())
            {
                return false;
            }
            if (trans.ins_bal == 0)
            {
                erMsgs = erMsgs + trans.Code + ": Insurance Balance cannot be Zero \n";
                erMsgFound = true;
            }
            // A valid procedure code has 4 or 5 characters and parses as an int. For example
            // "8012" passes, while "801" and "80A2" each add a message.
            if (trans.Code.Length < 4 || trans.Code.Length > 5)
            {
                erMsgs = erMsgs + trans.Code + ": Procedure Code does not meet the necessary format requirements \n";
                erMsgFound = true;
            }
            else
            {
                int codeNum;
                if (!int.TryParse(trans.Code, out codeNum))
                {
                    erMsgs = erMsgs + trans.Code + ": Procedure Code does not meet the necessary format requirements \n";
                    erMsgFound = true;
                }
            }
            // At least one diagnosis code is required, because createMhsalClaim writes
            // diagCodes[0] into the row.
            if (diags.Length == 0)
            {
                erMsgs = erMsgs + trans.Code + ": Diagnosis Code with a Pointer is needed \n";
                erMsgFound = true;
            }
            // This tests the shared flag rather than this line's own checks, so any earlier error
            // makes the result false.
            if (erMsgFound) return false;
            return true;
        }

        /// <summary>
        /// Collects every problem into one message. When saveToErrField is true, the claim is
        /// marked Error and the text goes to InterceptReason instead of a dialog; the version-code
        /// question still shows a dialog in both modes.
        /// </summary>
        public bool verifyFields(bool saveToErrField)
        {
            string errorMsg = "";



            if (baseSegment.RegistrationNumber == "")
            {
                // Answering No stores a single space, which then passes this check and is padded
                // into the registration column; answering Yes records an error.
                DialogResult res = MessageBox.Show("Does the Patient have a Version Code?", "", MessageBoxButtons.YesNo);
                if (res == DialogResult.No)
                    baseSegment.RegistrationNumber = " ";
                if (res == DialogResult.Yes)
                    errorMsg += "Please correct missing Version Code\n";
            }

            hLinkPersonSegment ps_patient = PersonSegments[0];
            // A birthdate equal to today's date is treated as missing.
            if (ps_patient.Birthdate == DateTime.Today)
                errorMsg += "Missing Patient Date of Birth\n";

            if (!MhsalBaseSegment.verifyPatHealthNum(baseSegment.RecipientULI))
                errorMsg += "Invalid Recipient Health Number\n";
            if (!MhsalBaseSegment.verifyProvNum(baseSegment.ProviderULI))
                errorMsg += "Invalid Provider ULI\n";
            // A referral ULI is optional, but when one is present it must pass the same check as
            // the provider ULI.
            if (!String.IsNullOrEmpty(baseSegment.ReferralULI))
            {
                if (!MhsalBaseSegment.verifyProvNum(baseSegment.ReferralULI))
                    errorMsg += "Invalid Referral ULI\n";
            }
            if (baseSegment.FacilityNum == "")
                errorMsg += "Missing Facility Number.\n";
            // When HealthServiceCodes is null, the procedure-code count check is skipped.
            if (baseSegment.HealthServiceCodes != null)
            {
                if (baseSegment.HealthServiceCodes.Rows.Count <= 0)
                {
                    errorMsg += "There must be one or more Procedure Codes apart of the Claim.\n";
                }
            }
            try
            {
                // The check passes when EncounterNum is between 1 and Calls, inclusive; with the
                // values createMhsalClaim sets (Calls 1, EncounterNum 1), it passes.
                if (baseSegment.EncounterNum == 0 || baseSegment.EncounterNum > baseSegment.Calls)
                    errorMsg += "Encounter number should be greater than 0 and less than number of Calls.\n";
            }
            catch (Exception )
            {
            }

            // Returns false whenever any problem was found, and true only when the message is
            // empty.
            if (errorMsg.Trim() != "")
            {
                if (!saveToErrField)
                    MessageBox.Show(errorMsg);
                else
                {
                    Status = TransStatus.Error;
                    BaseSegmentMHSAL.InterceptReason = errorMsg;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Holds the records built by setRecs for one claim. The remark and service lists start
        /// empty, and NonResident stays null unless the patient is a non-resident.
        /// </summary>
        public class RecordCol
        {
            public MHSAL.Sociological_Record Socialogical;
            public MHSAL.Address_Record Address;
            public List<MHSAL.Remarks_Record> Remarks = new List<MHSAL.Remarks_Record>();
            public List<MHSAL.Service_Record> Services = new List<MHSAL.Service_Record>();
            public MHSAL.NonResident_Record NonResident;
        }
    }
}
