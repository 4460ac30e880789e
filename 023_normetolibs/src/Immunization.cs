using System;
using System.Web.Services;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs
{
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/Immunization.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/Immunization.xsd", IsNullable=false)]
    public class Immunization {
        
		[XmlIgnore]
        public bool existing;
		[XmlIgnore]
		public int fid;
		
        private bool containsErrors;
        
        private string errorMessage;
        
        private int errorCount;

		private string orderControl;

        private ICodeType placerOrderNumber;

        private HierarchicalDesignator placerOrderNumberHD;

        private ICodeType fillerOrderNumber;

        private HierarchicalDesignator fillerOrderNumberHD;

        private Provider enteredBy;

        private Provider orderingProvider;
        
        private DateTime? startTimeField;
        
        private DateTime? endTimeField;
        
        private ICodeType idField;

        private ICodeType administeredIdField;

        private string amountField;

		private ICodeType unitsField;

        private string notes;

        private ICodeType notesCode;

		private Provider administeringProvider;
		
		private HL7_CE enteringOrganization;

		private Facility administeringLocation;

        private string lotField;

        private DateTime? substanceExpirationDate;

		private ICodeType manufacturerField;

		private ICodeType refusalCode;

		private ICodeType refusal2Code;

		private string completionStatus;

		private string actionCode;

        private ICodeType routeCode;
		
		private ICodeType siteCode;

		private System.Collections.Generic.List<Observation> relatedObs;

		[NonSerialized]
		private System.Collections.Generic.List<Patient> nextOfKin;

		private string nameType;
		
		private int index;

        private bool dateSet;

        private DateTime date;

		[NonSerialized,XmlIgnore]
		private static System.Collections.Generic.IComparer<Immunization> IndexComparer;

		public virtual bool Existing {
			get { return existing; }
			set { existing = value; }
		}

		public virtual int Fid {
			get { return fid; }
			set { fid = value; }
		}

		public virtual bool ContainsErrors {
			get { return containsErrors; }
			set { containsErrors = value; }
		}
		
		public virtual string ErrorMessage {
            get { return errorMessage; }
            set { errorMessage = value; }
		}

		public virtual int ErrorCount {
            get { return errorCount; }
            set { errorCount = value; }
		}

        public virtual string OrderControl
        {
            get { return orderControl; }
            set { orderControl = value; }
        }

        public virtual ICodeType PlaceOrderNumber {
            get { return placerOrderNumber; }
            set { placerOrderNumber = value; }
        }

        public virtual HierarchicalDesignator PlacerOrderNumberHD {
            get { return placerOrderNumberHD; }
            set { placerOrderNumberHD = value; }
        }

        public virtual ICodeType FillerOrderNumber {
            get { return fillerOrderNumber; }
            set { fillerOrderNumber = value; }
        }

        public virtual HierarchicalDesignator FillerOrderNumberHD {
            get { return fillerOrderNumberHD; }
            set { fillerOrderNumberHD = value; }
        }

        public virtual Provider EnteredBy {
            get { return enteredBy; }
            set { enteredBy = value; }
        }

        public virtual Provider OrderingProvider {
            get { return orderingProvider; }
            set { orderingProvider = value; }
        }
		
		public virtual DateTime? StartTime {
			get { return startTimeField; }
			set { startTimeField = value; }
		}
		
		public virtual DateTime? EndTime {
			get { return endTimeField; }
			set { endTimeField = value; }
		}
		
		public virtual ICodeType ID {
			get { return idField; }
			set { idField = value; }
		}

        public ICodeType AdministeredId {
            get { return administeredIdField; }
            set { administeredIdField = value; }
        }

        public virtual string Amount {
			get { return amountField; }
			set { amountField = value; }
		}

		public virtual ICodeType Units {
			get { return unitsField; }
			set { unitsField = value; }
		}

        public virtual string Notes {
            get { return notes; }
            set { notes = value; }
        }

        public virtual ICodeType NotesCode {
            get { return notesCode; }
            set { notesCode = value; }
        }
		
		public virtual Provider AdministeringProvider {
			get { return administeringProvider; }
			set { administeringProvider = value; }
		}

        public virtual HL7_CE EnteringOrganization {
            get { return enteringOrganization; }
            set { enteringOrganization = value; }
        }

        public virtual Facility AdministeringLocation {
            get { return administeringLocation; }
            set { administeringLocation = value; }
        }

        public virtual string Lot {
			get { return lotField; }
			set { lotField = value; }
		}

        public virtual DateTime? SubstanceExpirationDate {
			get { return substanceExpirationDate; }
			set { substanceExpirationDate = value; }
		}

		public virtual ICodeType Manufacturer {
			get { return manufacturerField; }
			set { manufacturerField = value; }
		}
		
		public virtual ICodeType RefusalCode {
			get { return refusalCode; }
			set { refusalCode = value; }
		}
		
		public virtual ICodeType Refusal2Code {
			get { return refusal2Code; }
			set { refusal2Code = value; }
		}

		public virtual string CompletionStatus {
			get { return completionStatus; }
			set { completionStatus = value; }
		}

        public virtual string ActionCode {
			get { return actionCode; }
			set { actionCode = value; }
		}

        public virtual ICodeType RouteCode {
			get { return routeCode; }
			set { routeCode = value; }
		}

        public virtual ICodeType SiteCode {
			get { return siteCode; }
			set { siteCode = value; }
		}

		public virtual System.Collections.Generic.List<Observation> RelatedObs {
			get { return relatedObs; }
			set { relatedObs = value; }
		}

		public virtual System.Collections.Generic.List<Patient> NextOfKin {
			get { return nextOfKin; }
			set { nextOfKin = value; }
		}

		public virtual string NameType {
			get { return nameType; }
			set { nameType = value; }
		}
		
		public virtual int Index {
			get { return index; }
			set { index = value; }
		}

        public bool DateSet {
            get { return dateSet; }
            set { dateSet = value; }
        }

        public DateTime Date {
            get { return date; }
            set { date = value; }
        }
		
		public Immunization() {
			index = 0;
		}

		public virtual void addError(string msg) {
			if (!containsErrors) {
				containsErrors = true;
				errorCount = 0;
				errorMessage = "Error List:\r\n";
			}
			errorCount++;
			errorMessage += errorCount+": "+msg+"\r\n";
		}

		public virtual void clearErrors() {
			containsErrors = false;
			errorCount = 0;
			errorMessage = "";
		}

		public static System.Collections.Generic.IComparer<Immunization> CompareIndex() {
            if (IndexComparer == null)
                IndexComparer = new ComparerClasses.CompareIndex();
            return IndexComparer;
		}

        public class ComparerClasses {
            public class CompareIndex : System.Collections.Generic.IComparer<Immunization> {
                public int Compare(Immunization a, Immunization b) {
                    return NORMETOInt.CompareNormal().Compare(a.index, b.index);
                }
            }
        }

        public class AddedEventArgs : System.EventArgs {
			public Immunization immz;
			public ccrWrapper ccrwrap;

            public AddedEventArgs(Immunization _immz, ccrWrapper _ccrwrap) {
				immz = _immz;
				ccrwrap = _ccrwrap;
			}
        }
    }
}
