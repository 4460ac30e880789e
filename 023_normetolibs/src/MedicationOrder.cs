using System;
using System.Xml;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Orders.xsd")]
    public class MedicationOrder {
        
        private int refillsField;
        
        private Amount fillAmountField;
        
        private Medication drugField;
        
        private string idField;
        
        private string typeField;
        
        private string siteField;
        
        private string formField;
        
        private string freeTextField;
        
        private System.Collections.Generic.List<MedOrderSIG> directionsField;
        
        private bool asWrittenField;
        
        private string reasonDoneCodeField;
        
        private string reasonNotDoneCodeField;
        
        private string notesField;
        #region Comparess
        [NonSerialized]
        [XmlIgnore]
        private static System.Collections.Generic.IComparer<MedicationOrder> RxCodeComparer;

        public class ComparerClasses {
            public class CompareRxCode : System.Collections.Generic.IComparer<MedicationOrder> {
                public int Compare(MedicationOrder a, MedicationOrder b) {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(MedicationOrder a, MedicationOrder b) {
                    if (a.drugField == null) {
                        if (b.drugField == null) return 0;
                        else return -1;
                    } else {
                        if (b.drugField == null) return 1;
                        else return Medication.CompareRxCode().Compare(a.drugField, b.drugField);
                    }
                }
            }
        }
        #endregion
        
        public MedicationOrder() {
            this.directionsField = new System.Collections.Generic.List<MedOrderSIG>();
            this.fillAmountField = new Amount();
        }

        public override bool Equals(Object obj) {
            if (!(obj is MedicationOrder)) return false;
            MedicationOrder o = (MedicationOrder)obj;
            bool med=false, direct=false, refills=false, site=false, amount=false, notes=false;
            if (Drug == null && o.Drug == null) med = true;
            else med = Drug != null && Drug.Equals(o.Drug);
            if (Directions == null && o.Directions == null) direct = true;
            else direct = Directions != null && MedOrderSIG.Equals(Directions, o.Directions);
            refills = Refills.Equals(o.Refills);
            if (String.IsNullOrEmpty(Site) && String.IsNullOrEmpty(o.Site)) site = true;
            else site = !String.IsNullOrEmpty(Site) && Site.Equals(o.Site);
            if (FillAmount == null && o.FillAmount == null) amount = true;
            else amount = FillAmount != null && FillAmount.Equals(o.FillAmount);
            if (String.IsNullOrEmpty(FreeText) && String.IsNullOrEmpty(o.FreeText)) notes = true;
            else notes = !String.IsNullOrEmpty(FreeText) && FreeText.Equals(o.FreeText);
            return med && direct && site && amount && notes;
        }
        public bool RefersToSameAs(object obj) {
            if (!(obj is MedicationOrder)) return false;
            MedicationOrder o = (MedicationOrder)obj;
            bool med = false, direct = false, refills = false, site = false, amount = false, notes = false;
            if (Drug == null && o.Drug == null) med = true;
            else med = Drug != null && o.Drug != null && object.Equals(Drug.RxCode, o.Drug.RxCode);
            if (Directions == null && o.Directions == null) direct = true;
            else direct = Directions != null && MedOrderSIG.Equals(Directions, o.Directions);
            refills = Refills.Equals(o.Refills);
            if (String.IsNullOrEmpty(Site) && String.IsNullOrEmpty(o.Site)) site = true;
            else site = !String.IsNullOrEmpty(Site) && Site.Equals(o.Site);
            if (FillAmount == null && o.FillAmount == null) amount = true;
            else amount = FillAmount != null && FillAmount.Equals(o.FillAmount);
            if (String.IsNullOrEmpty(FreeText) && String.IsNullOrEmpty(o.FreeText)) notes = true;
            else notes = !String.IsNullOrEmpty(FreeText) && FreeText.Equals(o.FreeText);
            return med;
        }
        public bool Equals2(MedicationOrder other)
        {
            if (other == null)
                return false;

            if (!object.Equals(this.refillsField, other.refillsField))
                return false;

            if ((this.fillAmountField == null) != (other.fillAmountField == null))
                return false;
            else if (this.fillAmountField != null && other.fillAmountField != null && !this.fillAmountField.Equals(other.fillAmountField))
                return false;

            if ((this.drugField == null) != (other.drugField == null))
                return false;
            else if (this.drugField != null && other.drugField != null && !this.drugField.Equals2(other.drugField))
                return false;

            if (!string.Equals(this.idField, other.idField))
                return false;

            if (!string.Equals(this.typeField, other.typeField))
                return false;

            if (!string.Equals(this.siteField, other.siteField))
                return false;

            if (!string.Equals(this.formField, other.formField))
                return false;

            if (!string.Equals(this.freeTextField, other.freeTextField))
                return false;

            if (!ValneVo.ListEquals<MedOrderSIG>(this.directionsField, other.directionsField))
                return false;

            if (!object.Equals(this.asWrittenField, other.asWrittenField))
                return false;

            if (!object.Equals(this.reasonDoneCodeField, other.reasonDoneCodeField))
                return false;

            if (!object.Equals(this.reasonNotDoneCodeField, other.reasonNotDoneCodeField))
                return false;

            return true;
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public override string ToString() {
            string s = Drug.ToString(Medication.DisplayText.FreeTextEnabled);
            s += ", Sig: " + directionString();
            s += ", " + fillString();
            s += " " + freeTextField;
            return s;
        }
        public string directionString() {
            string s = sigList.ToString(this.Directions);
            return s;
        }
        public string fillString() {
            string s = string.Empty;

            if (!String.IsNullOrEmpty(FreeText))
                if (FreeText.Contains("Refill"))
                    return FreeText;
            
            if (FillAmount != null && !String.Empty.Equals(FillAmount.Value))
                s += "Disp " + amountString(FillAmount);
            if (Refills != 0)
                s += ", " + Refills + " Refills";
            else s += ", No Refills";

            return s;            
        }
        public static string rateString(TimePeriod time) {
            if (time == null) return String.Empty;
            return time.rateString();          
        }
        public static string rateShortString(TimePeriod time) {
            if (time == null) return String.Empty;
            return time.rateShortString();
        }
        public static string timeString(TimePeriod time) {
            if (time == null) return String.Empty;
            return time.ToString();
        }
        public static string timeShortString(TimePeriod time) {
            if (time == null) return String.Empty;
            return time.ToShortString();
        }
        public static string amountString(Amount amount) {
            if (amount == null) return String.Empty;
            return amount.ToString();
        }
        public static string medRateString(TimePeriod time) {
            if (time == null) return String.Empty;
            return time.medRateString();
        }
        public static DateTime? getEntryDate(DateTime? fileDate, BasicOrder bo) {
            if (bo == null) return null;
            if (DateTimeHelpers.isValid(fileDate, false)) return fileDate;
            if (DateTimeHelpers.isValid(bo.Date)) return bo.Date;
            return null;
        }
        public static DateTime? getStartDate(DateTime? fileDate, BasicOrder bo) {
            if (bo == null) return null;
            if (DateTimeHelpers.isValid(bo.Date)) return bo.Date;
            if (DateTimeHelpers.isValid(fileDate, false)) return fileDate;
            return null;
        }
        public static DateTime? getEndDate(DateTime? fileDate, BasicOrder bo) {
            if (bo == null) return null;
            DateTime? start = getStartDate(fileDate, bo);
            if (start == null) return null;
            DateTime? end = null;
            if (DateTimeHelpers.isValid(bo.EndDate) && DateTimeHelpers.isValidRange(start, bo.EndDate, false, false))
                end = bo.EndDate;
            if (end == null && bo.Item != null && bo.Item is MedicationOrder) {
                MedicationOrder mo = (MedicationOrder)bo.Item;
                MedOrderSIG sig = null;
                if (ValneVo.NotNullOrEmpty(mo.Directions))
                    sig = mo.Directions[0];
                if (sig != null && sig.Duration != null && !String.IsNullOrEmpty(sig.Duration.Period) && sig.Duration.Occurances > 0) {
                    DateTime value = start.Value;
                    bool used = true;
                    switch (sig.Duration.Period) {
                        case "minute":
                            value = value.AddMinutes(sig.Duration.Occurances);
                            break;
                        case "hour":
                            value = value.AddHours(sig.Duration.Occurances);
                            break;
                        case "day":
                            value = value.AddDays(sig.Duration.Occurances);
                            break;
                        case "week":
                            value = value.AddDays(sig.Duration.Occurances*7);
                            break;
                        case "month":
                            value = value.AddMonths(sig.Duration.Occurances);
                            break;
                        case "year":
                            value = value.AddYears(sig.Duration.Occurances);
                            break;
                        default:
                            used = false;
                            break;
                    }
                    if (used && DateTimeHelpers.isValid((DateTime?)value, false) && DateTimeHelpers.isValidRange(start, (DateTime?)value, false, false))
                        end = value;
                }
            }
            return end;
        }
        public static System.Collections.Generic.IComparer<MedicationOrder> CompareRxCode()
        {
            if (RxCodeComparer == null)
                RxCodeComparer = new ComparerClasses.CompareRxCode();
            return RxCodeComparer;
        }
        public int Refills {
            get {
                return this.refillsField;
            }
            set {
                this.refillsField = value;
            }
        }
        
        public Amount FillAmount {
            get {
                return this.fillAmountField;
            }
            set {
                this.fillAmountField = value;
            }
        }
        
        public Medication Drug {
            get {
                return this.drugField;
            }
            set {
                this.drugField = value;
            }
        }
        
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string Site {
            get {
                return this.siteField;
            }
            set {
                this.siteField = value;
            }
        }
        
        public string Form {
            get {
                return this.formField;
            }
            set {
                this.formField = value;
            }
        }
        
        public string FreeText {
            get {
                return this.freeTextField;
            }
            set {
                this.freeTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Directions")]
        public System.Collections.Generic.List<MedOrderSIG> Directions {
            get {
                return this.directionsField;
            }
            set {
                this.directionsField = value;
            }
        }
        
        public bool AsWritten {
            get {
                return this.asWrittenField;
            }
            set {
                this.asWrittenField = value;
            }
        }
        
        public string ReasonDoneCode {
            get {
                return this.reasonDoneCodeField;
            }
            set {
                this.reasonDoneCodeField = value;
            }
        }
        
        public string ReasonNotDoneCode {
            get {
                return this.reasonNotDoneCodeField;
            }
            set {
                this.reasonNotDoneCodeField = value;
            }
        }
        
        public string Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
    }
}
