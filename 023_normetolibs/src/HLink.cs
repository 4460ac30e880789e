using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace normeto.libs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml.Serialization;
    using normeto.opti.utilities;
    using System.Xml;

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [DesignerCategory("code")]
    public class hLinkBatch
    {
        public enum BatchStatus
        {
            Pending = 1,
            Submitted = 2,
            Refused = 3,
            PartiallyAccepted = 4,
            Accepted = 5
        }

        private long batchNumberField;

        private int totalTxnsField;

        private int totalSegmentsField;

        private List<hLinkTransaction> transactionsField;

        private DateTime createDate;

        private List<long> transIDs;

        private long resultsID;

        private BatchStatus status;

        public BatchStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        private string submitterPrefix;


        public long ResultsID
        {
            get
            {
                return resultsID;
            }
            set
            {
                resultsID = value;
            }
        }

        public List<long> TransIDs
        {
            get
            {
                return transIDs;
            }
            set
            {
                transIDs = value;
            }
        }

        public bool HasBeenSubmitted
        {
            get
            {
                return status != BatchStatus.Pending;
            }
        }

        public DateTime CreateDate
        {
            get
            {
                return createDate;
            }
            set
            {
                createDate = value;
            }
        }

        public static int[][] TableA = new[]
                                             {
                                                 new[]
                                                     {
                                                         0, 2, 4, 6, 8, 1, 3, 5, 7, 9
                                                     }
                                                 ,
                                                 new[]
                                                     {
                                                         0, 1, 2, 3, 4, 5, 6, 7, 8, 9
                                                     }
                                             };

        public static int[] TableB = new[]
                                           {
                                               0, 9, 8, 7, 6, 5, 4, 3, 2, 1
                                           };

        public static string submitterPrefixDefault = "HXY";
        public long BatchNumber
        {
            get
            {
                return this.batchNumberField;
            }
            set
            {
                this.batchNumberField = value;
            }
        }

        /// <remarks/>
        public int TotalTxns
        {
            get
            {
                return this.totalTxnsField;
            }
            set
            {
                this.totalTxnsField = value;
            }
        }

        /// <remarks/>
        public int TotalSegments
        {
            get
            {
                return this.totalSegmentsField;
            }
            set
            {
                this.totalSegmentsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Transaction", typeof(hLinkTransaction))]
        public List<hLinkTransaction> Transactions
        {
            get
            {
                return this.transactionsField;
            }
            set
            {
                this.transactionsField = value;
            }
        }

        public string SubmitterPrefix
        {
            get
            {
                return this.submitterPrefix;
            }
            set
            {
                this.submitterPrefix = value;
            }
        }

        /// <remarks/>
        public hLinkBatch() : this("")
        {
        }

        public hLinkBatch(string submitterPrefix)
        {
            // Transaction references
            TransIDs = new List<long>();
            Transactions = new List<hLinkTransaction>();

            this.CreateDate = DateTime.Now;

            this.Status = BatchStatus.Pending;

            if (submitterPrefix == "") this.submitterPrefix = hLinkBatch.submitterPrefixDefault;
            else this.submitterPrefix = submitterPrefix;

            Type type = typeof(hLinkBatch);
            PropertyInfo[] props = type.GetProperties();
            foreach (PropertyInfo prop in props)
            {
                if (prop.PropertyType == Type.GetType("System.String") && prop.GetValue(this, null) == null)
                {
                    prop.SetValue(this, "", null);
                }
            }
        }

        public string getBatchString()
        {
            // header segment
            TotalTxns = Transactions.Count;
            this.TotalSegments = 0;
            StringBuilder retValue = new StringBuilder();

            retValue.Append("2").Append(submitterPrefix).Append(BatchNumber.ToString().PadLeft(6, '0'));
            retValue.Append("".PadRight(244, ' ')).Append("\r\n");

            foreach (hLinkTransaction trans in Transactions)
            {
                retValue.Append(trans.getTransString(TotalSegments + 1));
                TotalSegments += trans.SegmentSeq;
            }

            // footer segment
            retValue.Append("4").Append(submitterPrefix).Append(this.BatchNumber.ToString().PadLeft(6, '0'));
            retValue.Append(this.Transactions.Count.ToString().PadLeft(5, '0')).Append(this.TotalSegments.ToString().PadLeft(8, '0'));
            retValue.Append("".PadRight(231, ' ')).Append("\r\n");

            return retValue.ToString();
        }

        #region Nested type: ScheduleCode

        public class ScheduleCode
        {
            public enum CodeTypes
            {
                CityName = 1,
                DiagCodes = 2,
                FacilityNumbers = 3,
                FunctionalCenters = 4,
                SkillCodes = 5,
                FeeModifiers = 6,
                ExplanatoryCodes = 7,
                HealthServiceCodes = 8,
                PhysicianUli = 9,
                ServicingCode = 10,
                SubmittingProvider = 11
            }

            private string desc;

            private DateTime effectiveEnd;

            private DateTime effectiveStart;

            private string facilityType;

            private CodeTypes type;

            private string code;

            public CodeTypes Type
            {
                get
                {
                    return this.type;
                }
                set
                {
                    this.type = value;
                }
            }

            public string Code
            {
                get
                {
                    return this.code;
                }
                set
                {
                    this.code = value;
                }
            }

            public string Description
            {
                get
                {
                    return this.desc;
                }
                set
                {
                    this.desc = value;
                }
            }

            public DateTime EffectiveStart
            {
                get
                {
                    return this.effectiveStart;
                }
                set
                {
                    this.effectiveStart = value;
                }
            }

            public DateTime EffectiveEnd
            {
                get
                {
                    return this.effectiveEnd;
                }
                set
                {
                    this.effectiveEnd = value;
                }
            }

            public string FacilityType
            {
                get
                {
                    return this.facilityType;
                }
                set
                {
                    this.facilityType = value;
                }
            }

            private bool functionalCentreRequired;

            public bool FunctionalCentreRequired
            {
                get
                {
                    return functionalCentreRequired;
                }
                set
                {
                    functionalCentreRequired = value;
                }
            }

            private bool diagRequired;

            public bool DiagRequired
            {
                get
                {
                    return this.diagRequired;
                }
                set
                {
                    this.diagRequired = value;
                }
            }

            private string genderRestriction;

            public string GenderRestriction
            {
                get
                {
                    return this.genderRestriction;
                }
                set
                {
                    this.genderRestriction = value;
                }
            }

            private int ageFrom;

            public int AgeFrom
            {
                get
                {
                    return this.ageFrom;
                }
                set
                {
                    this.ageFrom = value;
                }
            }

            private int ageTo;

            public int AgeTo
            {
                get
                {
                    return this.ageTo;
                }
                set
                {
                    this.ageTo = value;
                }
            }

            public ScheduleCode()
            { }

            public ScheduleCode(CodeTypes type, string code, string description, string effectiveStart, string effectiveEnd)
                : this(type, code, description, effectiveStart, effectiveEnd, "")
            { }

            public ScheduleCode(CodeTypes type, string code, string description, string effectiveStart, string effectiveEnd, string xml)
            {
                this.type = type;
                this.Code = code;
                this.Description = description;

                this.EffectiveStart = hLinkResult.getDate(effectiveStart);
                this.EffectiveEnd = hLinkResult.getDate(effectiveEnd);

                if (xml != "")
                {
                    this.FacilityType = CNIcomponent.getStrFromXML(xml, "a");
                    this.FunctionalCentreRequired = CNIcomponent.getBoolFromXML(xml, "b");
                    this.diagRequired = CNIcomponent.getBoolFromXML(xml, "c");
                    this.GenderRestriction = CNIcomponent.getStrFromXML(xml, "d");
                    this.AgeFrom = CNIcomponent.getIntFromXML(xml, "e");
                    this.AgeTo = CNIcomponent.getIntFromXML(xml, "f");
                }
            }

            public string getXml()
            {
                return new StringBuilder().Append(CNIcomponent.makexml(this.FacilityType, "a")).Append(CNIcomponent.makexml(this.FunctionalCentreRequired, "b"))
                         .Append(CNIcomponent.makexml(this.DiagRequired, "c")).Append(CNIcomponent.makexml(this.GenderRestriction, "d")).Append(
                             CNIcomponent.makexml(this.ageFrom, "e")).Append(CNIcomponent.makexml(this.ageTo, "f")).ToString();
            }

            public override string ToString()
            {
                return this.Code + " - " + this.Description;
            }
        }

        #endregion
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [DesignerCategory("code")]
    public class hLinkTransaction
    {
        private List<hLinkPersonSegment> personSegmentsField;
        private hLinkBaseSegment baseSegment;
        private int yearField;

        public string Explanation;

        public enum TransStatus
        {
            Pending = 1,
            Submitted = 2,
            Error = 3,
            Refused = 4,
            Applied = 5,
            Acknowledged = 6
        }

        private List<string> supportingTextCrossReferenceNumbers;

        private string sourcecodeField;

        private int seqNumField;

        private int checkDigitField;

        private string transTypeField;

        private int segmentSeqField;

        private string actionCodeField;

        private string supportingText;

        private DateTime createDate;

        private bool is_Deleted;

        private TransStatus status;

        private long id;

        private string submitterPrefix;

        private int acctid;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        public TransStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        public bool Is_Deleted
        {
            get
            {
                return is_Deleted;
            }
            set
            {
                is_Deleted = value;
            }
        }

        public bool HasBeenSubmitted
        {
            get
            {
                return Status != TransStatus.Pending;
            }
        }

        public bool CanSubmit
        {
            get
            {
                return true;
            }
        }

        public DateTime CreateDate
        {
            get
            {
                return createDate;
            }
            set
            {
                createDate = value;
            }
        }

        public static string[] actionTypes = new[]
                                                   {
                                                       "Add", "Delete", "Change",
                                                       "Re-Assess"
                                                   };

        public static string[] actionCodes = new[]
                                                   {
                                                       "A", "D", "C", "R"
                                                   };

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PersonSegment", typeof(hLinkPersonSegment))]
        public List<hLinkPersonSegment> PersonSegments
        {
            get
            {
                return this.personSegmentsField;
            }
            set
            {
                this.personSegmentsField = value;
            }
        }

        /// <remarks/>
        public virtual hLinkBaseSegment BaseSegment
        {
            get
            {
                return this.baseSegment;
            }
            set
            {
                this.baseSegment = value;
            }
        }

        public List<string> SupportingTextCrossReferenceNumbers
        {
            get
            {
                return this.supportingTextCrossReferenceNumbers;
            }
            set
            {
                this.supportingTextCrossReferenceNumbers = value;
            }
        }

        public string SupportingText
        {
            get
            {
                return this.supportingText;
            }
            set
            {
                this.supportingText = value;
            }
        }

        public int Year
        {
            get
            {
                return this.yearField;
            }
            set
            {
                this.yearField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("source code")]
        public string SourceCode
        {
            get
            {
                return this.sourcecodeField;
            }
            set
            {
                this.sourcecodeField = value;
            }
        }

        /// <remarks/>
        public int TransID
        {
            get
            {
                return this.seqNumField;
            }
            set
            {
                this.seqNumField = value;
            }
        }

        /// <remarks/>
        public int CheckDigit
        {
            get
            {
                return this.checkDigitField;
            }
            set
            {
                this.checkDigitField = value;
            }
        }

        /// <remarks/>
        public string TransType
        {
            get
            {
                return this.transTypeField;
            }
            set
            {
                this.transTypeField = value;
            }
        }

        /// <remarks/>
        public int SegmentSeq
        {
            get
            {
                return this.segmentSeqField;
            }
            set
            {
                this.segmentSeqField = value;
            }
        }

        /// <remarks/>
        public string ActionCode
        {
            get
            {
                return this.actionCodeField;
            }
            set
            {
                this.actionCodeField = value;
            }
        }

        public DateTime? getServiceDate()
        {
            if (BaseSegment == null)
                return null;
            return BaseSegment.ServiceStartDate;
        }

        public string getReferral()
        {
            return BaseSegment.ReferralULI;
        }

        public string getDiags()
        {
            string ret = "";
            if (BaseSegment == null)
                return ret;

            if (!string.IsNullOrEmpty(BaseSegment.Diag1))
                ret = BaseSegment.Diag1;
            if (!string.IsNullOrEmpty(BaseSegment.Diag2))
                ret += ";" + BaseSegment.Diag2;
            if (!string.IsNullOrEmpty(BaseSegment.Diag3))
                ret += ";" + BaseSegment.Diag3;

            return ret;
        }

        public string getHSC()
        {
            if (BaseSegment == null)
                return "";

            return BaseSegment.HealthServiceCode;
        }

        public string getFeeMods()
        {
            string ret = "";
            if (!string.IsNullOrEmpty(baseSegment.FeeMod1))
                ret = BaseSegment.FeeMod1;
            if (!string.IsNullOrEmpty(baseSegment.FeeMod2))
                ret += (ret != "" ? "; " : "") + BaseSegment.FeeMod2;
            if (!string.IsNullOrEmpty(baseSegment.FeeMod3))
                ret += (ret != "" ? "; " : "") + BaseSegment.FeeMod3;

            return ret;
        }

        public string getClaimAmount()
        {
            return BaseSegment.ClaimedAmount;
        }

        public static string getActionTypeFromCode(string code)
        {
            for (int i = 0; i < actionCodes.Length; i++)
            {
                if (actionCodes[i] == code) return actionTypes[i];
            }
            return "";
        }

        public string SubmitterPrefix
        {
            get
            {
                return this.submitterPrefix;
            }
            set
            {
                this.submitterPrefix = value;
            }
        }

        public int Acctid
        {
            get
            {
                return this.acctid;
            }
            set
            {
                this.acctid = value;
            }
        }

        /// <remarks/>
        public hLinkTransaction()
        {
            PersonSegments = new List<hLinkPersonSegment>();
            SupportingTextCrossReferenceNumbers = new List<string>();

            this.createDate = DateTime.Now;
            this.baseSegment = new hLinkBaseSegment();

            this.Status = TransStatus.Pending;

            // set all strings in the class to "" to avoid serialization errors
            Type type = typeof(hLinkTransaction);
            PropertyInfo[] props = type.GetProperties();
            foreach (PropertyInfo prop in props)
            {
                if (prop.PropertyType == Type.GetType("System.String") && prop.GetValue(this, null) == null)
                {
                    prop.SetValue(this, "", null);
                }
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < actionCodes.Length; i++)
            {
                if (actionCodes[i] == ActionCode)
                {
                    sb.Append(actionTypes[i]);
                    break;
                }
            }
            return sb.ToString();
        }

        public virtual hLinkTransaction Clone()
        {
            string xml = NORMETOAdmin.XmlSerializeToString(this);
            return NORMETOAdmin.Deserialize<hLinkTransaction>(xml, true);
        }

        private string getBool(bool value)
        {
            return value ? "Y" : "N";
        }

        public string getTransString(int segmentSeq)
        {
            // header segment
            SegmentSeq = 1;
            TransType = "CIP1";

            // convert actionType to actionCode text
            string actionCode = "";
            for (int i = 0; i < actionTypes.Length; i++)
            {
                if (actionTypes[i] == this.ActionCode)
                    actionCode = actionCodes[i];
            }

            // in case the functional centre is wrong, truncate it down
            if (this.BaseSegment.FuncCenter.Length > 4) this.BaseSegment.FuncCenter = this.BaseSegment.FuncCenter.Trim().Substring(0, 4);

            StringBuilder retValue = new StringBuilder();
            retValue.Append(this.getTransHeader(this.SegmentSeq, "CIB1", actionCode));

            retValue.Append(this.BaseSegment.ClaimType).Append(this.BaseSegment.ProviderULI.Replace("-", "").PadLeft(9, '0')).Append(this.BaseSegment.SkillCode.ToUpper().PadRight(4, ' '));
            retValue.Append(this.BaseSegment.RecipientULI.Replace("-", "").PadLeft(9, '0')).Append(this.BaseSegment.RecipientRegNum.PadRight(12, ' '));
            retValue.Append(this.BaseSegment.HealthServiceCode.PadRight(7, ' ')).Append(this.BaseSegment.ServiceStartDate.ToString("yyyyMMdd"));
            retValue.Append(this.BaseSegment.EncounterNum).Append(this.BaseSegment.Diag1.PadRight(6, ' ')).Append(this.BaseSegment.Diag2.PadRight(6, ' '));
            retValue.Append(this.BaseSegment.Diag3.PadRight(6, ' ')).Append(this.BaseSegment.Calls.ToString().PadLeft(3, '0'));
            retValue.Append(this.BaseSegment.FeeMod1.PadRight(6, ' ')).Append(this.BaseSegment.FeeMod2.PadRight(6, ' ')).Append(this.BaseSegment.FeeMod3.PadRight(6, ' '));
            retValue.Append(this.BaseSegment.FacilityNum.PadLeft(6, '0')).Append(this.BaseSegment.FuncCenter.ToUpper().PadRight(4, ' '));
            retValue.Append(this.BaseSegment.LocationCode.PadRight(4, ' ')).Append(this.BaseSegment.OrigFacility.PadLeft(6, '0')).Append(this.BaseSegment.OrigLocation.PadRight(4, ' '));
            retValue.Append(this.BaseSegment.BusinessArrangement.Replace("-", "").PadLeft(7, '0')).Append(this.BaseSegment.PayToCode.PadRight(4, ' ')).Append(this.BaseSegment.PayToULI.Replace("-", "").PadRight(9, ' '));
            retValue.Append(this.BaseSegment.LocumArrangement.Replace("-", "").PadLeft(7, '0')).Append(this.BaseSegment.ReferralULI.Replace("-", "").PadRight(9, ' '));
            retValue.Append(this.getBool(this.BaseSegment.OopReferral)).Append(this.BaseSegment.RecoveryCode.PadRight(4, ' ')).Append(this.BaseSegment.ChartNumber.PadRight(14, ' '));
            retValue.Append(this.BaseSegment.ClaimedAmount.Replace(".", "").PadLeft(9, '0')).Append(this.getBool(this.BaseSegment.ClaimedAmountIndicator)).Append(this.BaseSegment.InterceptReason.PadRight(4, ' '));
            retValue.Append(this.getBool(this.BaseSegment.ConfidentialIndicator)).Append(this.getBool(this.BaseSegment.GoodFaithIndicator)).Append(this.BaseSegment.NewbornCode.PadRight(4, ' '));
            retValue.Append(this.getBool(this.BaseSegment.EmsafIndicator)).Append(this.getBool(this.BaseSegment.PaperSupportIndicator)).Append(this.getOrigEncounterDateString());
            retValue.Append("".PadRight(17, ' ')).Append("\r\n");

            foreach (hLinkPersonSegment person in this.PersonSegments)
            {
                this.SegmentSeq++;
                retValue.Append(this.getTransHeader(this.SegmentSeq, "CPD1", actionCode));
                for (int j = 0; j < hLinkPersonSegment.personTypes.Length; j++)
                {
                    if (hLinkPersonSegment.personTypes[j] == person.PersonType)
                        retValue.Append(hLinkPersonSegment.personCodes[j]);
                }
                retValue.Append(person.Surname.PadRight(30, ' ')).Append(person.MiddleName.PadRight(12, ' '));
                retValue.Append(person.FirstName.PadRight(12, ' ')).Append(person.Birthdate.ToString("yyyyMMdd")).Append(person.Gender);
                retValue.Append(person.Address1.PadRight(25, ' ')).Append(person.Address2.PadRight(25, ' ')).Append(person.Address3.PadRight(25, ' '));
                retValue.Append(person.City.PadRight(30, ' ')).Append(person.PostalCode).Append(person.ProvinceCode.PadRight(2, ' ')).Append(person.CountryCode.PadRight(4, ' '));
                retValue.Append(person.ParentCode.PadLeft(9, '0')).Append(person.ParentRegNum.PadRight(12, ' ')).Append("".PadRight(14, ' '));
                retValue.Append("\r\n");
            }

            if (this.SupportingText != null && this.SupportingText.Length > 0)
            {
                for (int index = 0; index < this.SupportingText.Length / 219 + 1; index++)
                {
                    this.SegmentSeq++;
                    retValue.Append(this.getTransHeader(this.SegmentSeq, "CST1", actionCode));
                    string paddedText = this.SupportingText.PadRight((index + 1) * 219, ' ');
                    retValue.Append(paddedText.Substring(index * 219, 73));
                    retValue.Append(paddedText.Substring(index * 219 + 73, 73));
                    retValue.Append(paddedText.Substring(index * 219 + 146, 73));

                    retValue.Append("\r\n");
                }
            }
            if (this.SupportingTextCrossReferenceNumbers.Count > 0 && this.SupportingText.Length > 0)
            {
                this.SegmentSeq++;
                retValue.Append(this.getTransHeader(this.SegmentSeq, "CTX1", actionCode));
                foreach (string snip in this.SupportingTextCrossReferenceNumbers)
                {
                    retValue.Append(snip).Append("".PadRight(9, ' '));
                }
                retValue.Append("\r\n");
            }

            return retValue.ToString();
        }

        private string getOrigEncounterDateString()
        {
            if (this.BaseSegment.HealthServiceCode.Trim() == "03.03D")
                return this.BaseSegment.OrigEncounterDate.ToString("yyyyMMdd");

            return "".PadLeft(8, ' ');
        }

        private string getTransHeader(int segmentNum, string segmentType, string actionCode)
        {
            StringBuilder retValue = new StringBuilder();
            retValue.Append("3").Append(this.SubmitterPrefix).Append(DateTime.Today.ToString("yy")).Append(this.SourceCode.ToUpper().PadRight(2, 'X'));
            retValue.Append(this.TransID.ToString().PadLeft(7, '0')).Append(calcCheckDigit(this.TransID.ToString().PadLeft(7, '0'))).Append(this.TransType).Append(segmentType);
            retValue.Append(segmentNum.ToString().PadLeft(4, '0')).Append(actionCode).Append("".PadRight(6, ' '));
            return retValue.ToString();
        }

        public static string calcCheckDigit(string numberToCheck)
        {
            int[] digits = new int[numberToCheck.Length];

            int total = 0;
            int i = 0;
            try
            {
                for (int counter = numberToCheck.Length - 1; counter >= 0; counter--)
                {
                    int current = int.Parse(new string(numberToCheck[counter], 1));
                    total += digits[numberToCheck.Length - 1 - counter] = hLinkBatch.TableA[i][current];
                    i = 1 - i;
                }
            }
            catch (Exception)
            {
                CustomMessageBox.ShowBox("This is not a valid Patient ID for H-Link", "Invalid ID");
            }
            int remainder = total % 10;
            return hLinkBatch.TableB[remainder].ToString();
        }

        public static bool isCheckDigitValid(string value)
        {
            value = value.Replace("-", "");
            if (value.Length < 5)
                return false;

            // check digit of the transaction is the 5th char of the ID (based at 0)
            string checkDigit = value.Substring(4, 1);

            string remValue = value.Remove(4, 1);

            return checkDigit == calcCheckDigit(remValue);
        }

        public string getClaimNumber()
        {
            StringBuilder retValue = new StringBuilder();
            retValue.Append(this.submitterPrefix).Append(this.CreateDate.ToString("yy")).Append(this.SourceCode.PadRight(2, 'X'));
            retValue.Append(this.TransID.ToString().PadLeft(7, '0')).Append(calcCheckDigit(this.TransID.ToString().PadLeft(7, '0')));
            return retValue.ToString();
        }
    }
}
