using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;
using normeto.opti.utilities;
using normeto.opti.uts;
using System.Linq;

namespace normeto.libs
{
	[Serializable]
	public class Observation : IUserListItem
	{
		[XmlIgnore] public int fileNumber;
		[XmlIgnore] public int fid;
	
		private ParentType pType;
		private CodeType assignedCodeType;
		private Type valueType;

		// OBX-3
		private HL7DataType identifier; // The default Code Presented for the Observation
		private CodeSelectionType? identifierSelType;

		// OBX-18
		private HL7DataType obsMethodIdentifier;

		// OBX-6
		private HL7DataType units;

		// OBX-11
		private char resultStatus;

		// OBX-14, SNO
		private DateTime? dateTime;

		// OBX-5
		private ObservationValue observationValue;

		// OBX-4
		private int subId;

		// NTE, Comments
		private List<Note> noteList;

		// OBX-7
		private String referenceRange;

		public ParentType PType
		{
			get { return pType; }
			set { pType = value; }
		}

		public CodeType AssignedCodeType
		{
			get { return assignedCodeType; }
			set { assignedCodeType = value; }
		}

		public Type ValueType
		{
			get { return valueType; }
			set { valueType = value; }
		}

		public HL7DataType Identifier
		{
			get { return identifier; }
			set { identifier = value; }
		}
		
		public CodeSelectionType? IdentifierSelType
		{
			get { return identifierSelType; }
			set { identifierSelType = value; }
		}
		
		public HL7DataType ObsMethodIdentifier
		{
			get { return obsMethodIdentifier; }
			set { obsMethodIdentifier = value; }
		}
		
		public HL7DataType Units
		{
			get { return units; }
			set { units = value; }
		}

		public char ResultStatus {
			get { return resultStatus; }
			set { resultStatus = value; }
		}
		
		public DateTime? DateTime {
			get { return dateTime; }
			set { dateTime = value; }
		}

		public ObservationValue ObservationValue {
			get { return observationValue; }
			set { observationValue = value; }
		}

		public int SubId {
			get { return subId; }
			set { subId = value; }
		}

		public List<Note> NoteList
		{
			get { return noteList; }
			set { noteList = value; }
		}
		
		public String ReferenceRange
		{
			get { return referenceRange; }
			set { referenceRange = value; }
		}

		public Observation()
		{
			subId = 0;
		}

		[XmlType("ObservationType")]
		public enum Type {
			None,
			[Description("HD")] HD,
			[Description("TS")] TS,
			[Description("DT")] DT,
			[Description("TX")] TX,
			[Description("NM")] NM,
			[Description("CWE")] CWE,
			[Description("ST")] ST,
			Units,
			Identifier
		}

		public enum ParentType
		{
			None,
			Immunization,
			ObservationRequest,
			ENCOUNTER,
			ESIGNATURE
		}

		public enum CodeSelectionType
		{
			Search,
			ComboBox
		}

		public enum CodeType {
			[Description("None")] None,
			[Description("Progenity")] ELLKAY
		}

		public static bool ConvertObsToObsResult(Observation obs, out ObservationResult obsResult)
		{
			obsResult = null;

			if(obs == null) return false;

			obsResult = new ObservationResult();
			obsResult.ParentType = obs.pType;
			obsResult.AssignedCodeType = obs.assignedCodeType;
			obsResult.IdentifierSelectionType = obs.identifierSelType;

			if(obs.Identifier!=null) {
				obsResult.ObsID = new HL7CodeType();
				obsResult.ObsID.Code = obs.Identifier.Identifier;
				obsResult.ObsID.Name = obs.Identifier.Text;
				obsResult.ObsID.CodingSystem = obs.Identifier.NameOfCodingSystem;
				obsResult.ObsID.AlternateCode = obs.identifier.AlternateIdentifier;
				obsResult.ObsID.AlternateName = obs.identifier.AlternateText;
				obsResult.ObsID.AlternateCodingSystem = obs.identifier.NameOfAlternateCodingSystem;
				obsResult.ObsID.OriginalText = obs.Identifier.OriginalText;
			}

			if(obs.ObservationValue!=null) {
				List<string> l = null;
				
				if(obs.ValueType.Equals(Type.CWE)){
					obsResult.ValueType = "CWE";
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Cwe.Identifier, (int)CWE_TYPE.CODE);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Cwe.Text, (int)CWE_TYPE.NAME);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Cwe.NameOfCodingSystem, (int)CWE_TYPE.CODING_SYSTEM);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Cwe.AlternateIdentifier, (int)CWE_TYPE.ALTERNATE_CODE);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Cwe.AlternateText, (int)CWE_TYPE.ALTERNATE_NAME);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Cwe.NameOfAlternateCodingSystem, (int)CWE_TYPE.ALTERNATE_CODING_SYSTEM);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Cwe.OriginalText, (int)CWE_TYPE.ORIGINAL_TEXT);
				} else if(obs.ValueType.Equals(Type.HD)){
					obsResult.ValueType = "HD";
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Hd.Identifier, (int)CWE_TYPE.CODE);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Hd.Text, (int)CWE_TYPE.NAME);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Hd.NameOfCodingSystem, (int)CWE_TYPE.CODING_SYSTEM);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Hd.AlternateIdentifier, (int)CWE_TYPE.ALTERNATE_CODE);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Hd.AlternateText, (int)CWE_TYPE.ALTERNATE_NAME);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Hd.NameOfAlternateCodingSystem, (int)CWE_TYPE.ALTERNATE_CODING_SYSTEM);
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Hd.OriginalText, (int)CWE_TYPE.ORIGINAL_TEXT);
				} else if(obs.ValueType.Equals(Type.NM)) {
					obsResult.ValueType = "NM";
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Nm.NumericValue.ToString(), (int)CWE_TYPE.CODE);
				} else if(obs.ValueType.Equals(Type.TS)) {
					obsResult.ValueType = "TS";
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Ts.DateValue.ToString("yyyyMMdd"), (int)CWE_TYPE.CODE);
				} else if(obs.ValueType.Equals(Type.TX)) {
					obsResult.ValueType = "TX";
					ValneVo.setValueAtIndex(ref l, obs.ObservationValue.Tx.Narrative, (int)CWE_TYPE.CODE);
				}

				obsResult.Value = NORMETOString.getStrFromList(l, "^", false, false, null);
			}

			if(obs.Units!=null) {
				obsResult.Units = new HL7CodeType();
				obsResult.Units.Code = obs.Units.Identifier;
				obsResult.Units.Name = obs.Units.Text;
				obsResult.Units.CodingSystem = obs.Units.NameOfCodingSystem;

			}

			if(obs.noteList.NotNullOrEmpty()) {
				List<string> l = null;
				foreach(Note note in obs.noteList) {
					if(string.IsNullOrEmpty(note.text)) continue;
					ValneVo.Add(ref l, note.text);
				}
				obsResult.Notes = l;
			}

			return true;
		}

		public static bool ConvertObsResultToObs(ObservationResult obsResult, out Observation obs)
		{
			obs = null;

			if(obsResult==null) return false;

			obs = new Observation();
			obs.pType = obsResult.ParentType;
			obs.assignedCodeType = obsResult.AssignedCodeType;
			obs.identifierSelType = obsResult.IdentifierSelectionType;
			int temp = -1;
			if(int.TryParse(obsResult.ObsSubID, out temp) && temp>-1) {
				obs.SubId = temp;
			}

			if(obsResult.ObsID != null) {
				obs.Identifier = new HL7DataType();
				obs.Identifier.Identifier = obsResult.ObsID.Code;
				obs.Identifier.Text = obsResult.ObsID.Name;
				obs.Identifier.NameOfCodingSystem = obsResult.ObsID.CodingSystem;
				obs.Identifier.OriginalText = obsResult.ObsID.OriginalText;
			}

			obs.ObservationValue = new ObservationValue();
			List<string> l = NORMETOString.Split(obsResult.Value, new string[] { "^" }, StringSplitOptions.None);
			if(string.Equals(obsResult.ValueType,"CWE",StringComparison.Ordinal)) {
				obs.ValueType = Type.CWE;
				obs.ObservationValue.Cwe = new HL7DataType();
				obs.ObservationValue.Cwe.Identifier = l.getStrValueAtIndex((int)CWE_TYPE.CODE);
				obs.ObservationValue.Cwe.Text = l.getStrValueAtIndex((int)CWE_TYPE.NAME);
				obs.ObservationValue.Cwe.NameOfCodingSystem = l.getStrValueAtIndex((int)CWE_TYPE.CODING_SYSTEM); 
				obs.ObservationValue.Cwe.AlternateIdentifier = l.getStrValueAtIndex((int)CWE_TYPE.ALTERNATE_CODE); 
				obs.ObservationValue.Cwe.AlternateText = l.getStrValueAtIndex((int)CWE_TYPE.ALTERNATE_NAME); 
				obs.ObservationValue.Cwe.NameOfAlternateCodingSystem = l.getStrValueAtIndex((int)CWE_TYPE.ALTERNATE_CODING_SYSTEM); 
				obs.ObservationValue.Cwe.OriginalText = l.getStrValueAtIndex((int)CWE_TYPE.ORIGINAL_TEXT); 
			} else if(string.Equals(obsResult.ValueType,"HD",StringComparison.Ordinal)) {
				obs.ValueType = Type.HD;
				obs.ObservationValue.Hd = new HL7DataType();
				obs.ObservationValue.Hd.Identifier = l.getStrValueAtIndex((int)CWE_TYPE.CODE);
				obs.ObservationValue.Hd.Text = l.getStrValueAtIndex((int)CWE_TYPE.NAME);
				obs.ObservationValue.Hd.NameOfCodingSystem = l.getStrValueAtIndex((int)CWE_TYPE.CODING_SYSTEM); 
				obs.ObservationValue.Hd.AlternateIdentifier = l.getStrValueAtIndex((int)CWE_TYPE.ALTERNATE_CODE); 
				obs.ObservationValue.Hd.AlternateText = l.getStrValueAtIndex((int)CWE_TYPE.ALTERNATE_NAME); 
				obs.ObservationValue.Hd.NameOfAlternateCodingSystem = l.getStrValueAtIndex((int)CWE_TYPE.ALTERNATE_CODING_SYSTEM); 
				obs.ObservationValue.Hd.OriginalText = l.getStrValueAtIndex((int)CWE_TYPE.ORIGINAL_TEXT); 
			} else if(string.Equals(obsResult.ValueType,"NM",StringComparison.Ordinal)) {
				obs.ValueType = Type.NM;
				obs.Units = new HL7DataType();
				obs.ObservationValue.Nm = new HL7DataType();

				decimal value;
				if(decimal.TryParse(l.getStrValueAtIndex((int)CWE_TYPE.CODE), out value))
					obs.ObservationValue.Nm.NumericValue = value; 
			} else if(string.Equals(obsResult.ValueType,"TS",StringComparison.Ordinal)) {
				obs.ValueType = Type.TS;
				obs.ObservationValue.Ts = new HL7DataType();
				DateTime? date = DateTimeHelpers.Parse(l.getStrValueAtIndex((int)CWE_TYPE.CODE), "yyyyMMdd");
				if(date.HasValue) obs.ObservationValue.Ts.DateValue = date.Value; 
			} else if(string.Equals(obsResult.ValueType,"TX",StringComparison.Ordinal)) {
				obs.ValueType = Type.TX;
				obs.ObservationValue.Tx = new HL7DataType();
				obs.ObservationValue.Tx.Narrative = l.getStrValueAtIndex((int)CWE_TYPE.CODE); 
			}

			if(obsResult.Units!=null) {
				obs.Units = new HL7DataType();
				obs.Units.Identifier = obsResult.Units.Code;
				obs.Units.Text = obsResult.Units.Name;
				obs.Units.NameOfCodingSystem = obsResult.Units.CodingSystem;
			}

			if(obsResult.Notes.NotNullOrEmpty()) {
				List<Note> l2 = null;
				foreach(string note in obsResult.Notes) {
					if(string.IsNullOrEmpty(note)) continue;
					ValneVo.Add(ref l2, new Note(note));
				}
				obs.NoteList = l2;
			}

			return true;
		}

		public ListViewItem getListViewItem(List<ColumnHeader> columns, List<object> objList)
		{
			if(!columns.NotNullOrEmpty()) return null;

			List<string> rowList = new List<string>();

			// CODE
			string resultCode = String.Empty;
			if(Identifier!=null) {
				List<string> lCode = null;
				ValneVo.setStrValueAtIndex(ref lCode, Identifier.Identifier, (int)CWE_TYPE.CODE);
				ValneVo.setStrValueAtIndex(ref lCode, Identifier.Text, (int)CWE_TYPE.NAME);
				ValneVo.setStrValueAtIndex(ref lCode, Identifier.NameOfCodingSystem, (int)CWE_TYPE.CODING_SYSTEM);
				ValneVo.setStrValueAtIndex(ref lCode, Identifier.AlternateIdentifier, (int)CWE_TYPE.ALTERNATE_CODE);
				ValneVo.setStrValueAtIndex(ref lCode, Identifier.AlternateText, (int)CWE_TYPE.ALTERNATE_NAME);
				ValneVo.setStrValueAtIndex(ref lCode, Identifier.NameOfAlternateCodingSystem, (int)CWE_TYPE.ALTERNATE_CODING_SYSTEM);
				ValneVo.setStrValueAtIndex(ref lCode, Identifier.OriginalText, (int)CWE_TYPE.ORIGINAL_TEXT);

				resultCode = NORMETOString.getStrFromList(lCode, "^", false, false, null);
			}

			// VALUE
			String resultValue = String.Empty;
			if(observationValue!=null) {
				List<string> l = null;

				if(valueType.Equals(Type.CWE) && observationValue.Cwe != null) {
					ValneVo.setStrValueAtIndex(ref l, observationValue.Cwe.Identifier, (int)CWE_TYPE.CODE);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Cwe.Text, (int)CWE_TYPE.NAME);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Cwe.NameOfCodingSystem, (int)CWE_TYPE.CODING_SYSTEM);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Cwe.AlternateIdentifier, (int)CWE_TYPE.ALTERNATE_CODE);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Cwe.AlternateText, (int)CWE_TYPE.ALTERNATE_NAME);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Cwe.NameOfAlternateCodingSystem, (int)CWE_TYPE.ALTERNATE_CODING_SYSTEM);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Cwe.OriginalText, (int)CWE_TYPE.ORIGINAL_TEXT);
				} else if(valueType.Equals(Type.HD) && observationValue.Hd != null) {
					ValneVo.setStrValueAtIndex(ref l, observationValue.Hd.Identifier, (int)CWE_TYPE.CODE);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Hd.Text, (int)CWE_TYPE.NAME);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Hd.NameOfCodingSystem, (int)CWE_TYPE.CODING_SYSTEM);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Hd.AlternateIdentifier, (int)CWE_TYPE.ALTERNATE_CODE);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Hd.AlternateText, (int)CWE_TYPE.ALTERNATE_NAME);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Hd.NameOfAlternateCodingSystem, (int)CWE_TYPE.ALTERNATE_CODING_SYSTEM);
					ValneVo.setStrValueAtIndex(ref l, observationValue.Hd.OriginalText, (int)CWE_TYPE.ORIGINAL_TEXT);
				} else if(valueType.Equals(Type.NM) && observationValue.Nm != null) {
					ValneVo.setStrValueAtIndex(ref l, observationValue.Nm.NumericValue.ToString(), (int)CWE_TYPE.CODE);
				} else if(valueType.Equals(Type.TS) && observationValue.Ts != null) {
					ValneVo.setStrValueAtIndex(ref l, observationValue.Ts.DateValue.ToString("yyyyMMdd"), (int)CWE_TYPE.CODE);
				} else if(valueType.Equals(Type.TX) && observationValue.Tx != null) {
					ValneVo.setStrValueAtIndex(ref l, observationValue.Tx.Narrative, (int)CWE_TYPE.CODE);
				}

				resultValue = NORMETOString.getStrFromList(l, "^", false, false, null);
			}

			rowList.Add(resultCode);
			rowList.Add(resultValue);
			ListViewItem item = new ListViewItem(rowList.ToArray());

			item.Tag = this;

			return item;
		}

		[NonSerialized]
		[XmlIgnore]
		private static IComparer<Observation> IdentifierCodeComparer;
		public static IComparer<Observation> CompareIdentifierCode()
		{
			if (IdentifierCodeComparer == null)
				IdentifierCodeComparer = new ComparerClasses.CompareIdentifierCode();
			return IdentifierCodeComparer;
		}

		public class ComparerClasses
		{
			public class CompareIdentifierCode : IComparer<Observation>
			{
				public int Compare(Observation obsA, Observation obsB) {
					return CompareStatic(obsA, obsB);
				}

				public static int CompareStatic(Observation obsA, Observation obsB) {
					if(obsA.Identifier==null) {
						if(obsB.Identifier == null) return 0;
						else return -1;
					}
					else {
						if(obsB.Identifier == null) return 1;
						else return string.Compare(obsA.Identifier.Identifier, obsB.Identifier.Identifier);
					}
				}
			}
		}

		public class SubUserListItemEdit : UserListItemEdit
		{
			public SubUserListItemEdit(UserListCtrl.Settings listCtrlSettings, UISettings editFormSettings, 
			                           UISettings parentFormSettings)
				: base(listCtrlSettings, editFormSettings, parentFormSettings)
			{

			}

			protected override void showDialogEditForm()
			{

			}

		}
	}

	[Serializable]
	public class ObservationValue
	{
		private HL7DataType hd;
		private HL7DataType dt;
		private HL7DataType ts;
		private HL7DataType tx;
		private HL7DataType nm;
		private HL7DataType cwe;
		private HL7DataType st;

		public HL7DataType Hd {
			get {
				return hd;
			}
			set {
				hd = value;
			}
		}

		public HL7DataType Dt {
			get {
				return dt;
			}
			set {
				dt = value;
			}
		}

		public HL7DataType Ts {
			get {
				return ts;
			}
			set {
				ts = value;
			}
		}

		public HL7DataType Tx {
			get {
				return tx;
			}
			set {
				tx = value;
			}
		}

		public HL7DataType Nm {
			get {
				return nm;
			}
			set {
				nm = value;
			}
		}

		public HL7DataType Cwe {
			get {
				return cwe;
			}
			set {
				cwe = value;
			}
		}

		public HL7DataType St {
			get {
				return st;
			}
			set {
				st = value;
			}
		}
	}

	[Serializable]
	public class HL7DataType
	{
		// NM
		private Decimal numericValue;

		// TS, Time stamp
		public DateTime dateValue;

		// TX, formatted text
		private String narrative;

		// CWE
		private string identifier;
		private string text;
		private string nameOfCodingSystem;
		private string alternateIdentifier;
		private string alternateText;
		private string nameOfAlternateCodingSystem;
		private string originalText;
		private string codeClass;
		private string alternateCodeClass;

		public Decimal NumericValue
		{
			get { return numericValue; }
			set { numericValue = value; }
		}

		public DateTime DateValue
		{
			get { return dateValue; }
			set { dateValue = value; }
		}

		public String Narrative
		{
			get { return narrative; }
			set { narrative = value; }
		}

		public String Identifier
		{
			get { return identifier; }
			set { identifier = value; }
		}

		public String Text
		{
			get { return text; }
			set { text = value; }
		}
		
		public String CodeClass
		{
			get { return codeClass; }
			set { codeClass = value; }
		}

		public String NameOfCodingSystem
		{
			get { return nameOfCodingSystem; }
			set { nameOfCodingSystem = value; }
		}

		public String AlternateIdentifier
		{
			get { return alternateIdentifier; }
			set { alternateIdentifier = value; }
		}

		public String AlternateText
		{
			get { return alternateText; }
			set { alternateText = value; }
		}
		public String AlternateCodeClass
		{
			get { return alternateCodeClass; }
			set { alternateCodeClass = value; }
		}

		public String NameOfAlternateCodingSystem
		{
			get { return nameOfAlternateCodingSystem; }
			set { nameOfAlternateCodingSystem = value; }
		}

		public String OriginalText
		{
			get { return originalText; }
			set { originalText = value; }
		}
	}

    [Serializable]
    [XmlRoot(ElementName = "RESPONSE")]
    public class OGPRESPONSE
    {
        private string tYPEField;

        private string sUCCESSField;

        private string mESSAGEField;

        private string oOGP_ORDER_ID;

        [XmlAttribute()]
        public string TYPE
        {
            get
            {
                return this.tYPEField;
            }
            set
            {
                this.tYPEField = value;
            }
        }

        [XmlAttribute()]
        public string SUCCESS
        {
            get
            {
                return this.sUCCESSField;
            }
            set
            {
                this.sUCCESSField = value;
            }
        }

        [XmlAttribute()]
        public string MESSAGE
        {
            get
            {
                return this.mESSAGEField;
            }
            set
            {
                this.mESSAGEField = value;
            }
        }

        [XmlAttribute()]
        public string OOGP_ORDER_ID
        {
            get
            {
                return this.oOGP_ORDER_ID;
            }
            set
            {
                this.oOGP_ORDER_ID = value;
            }
        }
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.MESSAGE)) return "Uknown: It can take 5 - 30 min for an order to process";
            return (this.SUCCESS != "TRUE" ? "Unknown:" : "") + " " + this.MESSAGE;


        }
    }


    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlType("MESSAGE")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class OGPMESSAGE {
        

        private string pARTNER_IDField;

        private MESSAGEORDER oRDERField;

        private string tYPEField;
        public const string url = "https://oogp.com/oogp/services";

        public const string partnerid = "YOUR_PARTNER_ID";

        public static normeto.opti.utilities.SelectableItem[] ShippingMethods = new normeto.opti.utilities.SelectableItem[] {
            
            new normeto.opti.utilities.SelectableItem("standard","Standard"),
            new normeto.opti.utilities.SelectableItem("Ground","Ground Service"),
            new normeto.opti.utilities.SelectableItem("overnight","Next Day Service"),
            new normeto.opti.utilities.SelectableItem("2nd Day","2nd Day Service"),
            new normeto.opti.utilities.SelectableItem("priority","Priority Mail"),
            new normeto.opti.utilities.SelectableItem("usps-1stclass","USPS 1st Class")
        };

        public string PARTNER_ID {
            get {
                return this.pARTNER_IDField;
            }
            set {
                this.pARTNER_IDField = value;
            }
        }

       
     
        public MESSAGEORDER ORDER {
            get {
                return this.oRDERField;
            }
            set {
                this.oRDERField = value;
            }
        }

       
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TYPE {
            get {
                return this.tYPEField;
            }
            set {
                this.tYPEField = value;
            }
        }

        public static string checkStatus(OGPMESSAGE m) {

            System.Text.StringBuilder b = new System.Text.StringBuilder();

            for (int i = 0; i < m.ORDER.LINE_ITEMS.Length; i++) {
                int lineno = m.ORDER.LINE_ITEMS[i].LINE_NO;
                string name = m.ORDER.LINE_ITEMS[i].PATIENT + " " + m.ORDER.LINE_ITEMS[i].UPC.ToString();
                OGPMESSAGE msg = new OGPMESSAGE();
                msg.TYPE = "PURCHASE_ORDER_STATUS";
                msg.PARTNER_ID = partnerid;

                msg.ORDER = new MESSAGEORDER();
                msg.ORDER.ID = m.ORDER.ID;

                msg.ORDER.LINE_ITEMS = new OGPITEM[] { new OGPITEM() };

                msg.ORDER.LINE_ITEMS[0].LINE_NO = (sbyte)lineno;
                msg.ORDER.LINE_ITEMS[0].LINE_ID = lineno;

                var r = sendMessage(msg);
                b.AppendLine(name + ": " + (r == null ? "" : r.ToString()));
            }
            return b.ToString();
        }

        public static OGPRESPONSE sendMessage(CLRequest r, NORMETOAdmin admin,bool save)
        {
            int oogpreqid = r.reqid;
            if (save) oogpreqid = admin.createCLreq(r.reqid, r.acctid, r.ordernum, 1, r.xml, r.locid, CLProduct.ProductType.OGP);
            else if (oogpreqid == 0)
            {
                return new OGPRESPONSE() { MESSAGE = "RALNEDOR ERROR: The Request ID cannot be 0.", SUCCESS = "FALSE" };
            }
            var rs = sendMessage(r.xml);
            if (rs != null && rs.SUCCESS == "TRUE")
            {
                bool respid = admin.createCLresp(oogpreqid, r.ordernum, rs.OOGP_ORDER_ID, "SUCCESS", NORMETOAdmin.XmlSerializeToString(rs), r.locid, CLProduct.ProductType.OGP);
            }
            return rs;
        }

        private static OGPRESPONSE sendMessage(OGPMESSAGE mess) {
            string xml = NORMETOAdmin.Serialize(mess);

            return sendMessage(xml);
        }

        private static OGPRESPONSE sendMessage(string xml) {
            string xmlstob64 = xml.Substring(xml.IndexOf("<MESSAGE"));
            string postData = normeto.opti.utilities.Utilities.getPostDataIn2Arrays(new string[][] { 
				new string[]{"content"},
				new string[]{xmlstob64}
			});
            byte[] data = System.Text.Encoding.ASCII.GetBytes(postData);
            string contentType = "application/x-www-form-urlencoded";

            System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = contentType;
            req.ContentLength = data.Length;
            req.Referer = "http://www.vendor.example/";
            req.KeepAlive = true;
            req.AllowAutoRedirect = true;
            req.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.7) Gecko/20040707 Firefox/0.9.2";
            try
            {
                System.IO.Stream tmp = req.GetRequestStream();
                tmp.Write(data, 0, data.Length);
                tmp.Close();
            }
            catch (Exception) {
                PopupNotifier.Popup(null, "OGP - Repsonse", "Unable to connect. Please try again.", null, null, null, 5000, true);
                return null;
            }

           

            System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)req.GetResponse();
            System.IO.StreamReader read = new System.IO.StreamReader(response.GetResponseStream());
            string textback = read.ReadToEnd();
            read.Close();
            OGPRESPONSE rsp = NORMETOAdmin.Deserialize<OGPRESPONSE>(textback, true);

            return rsp;
        }
    }
}
