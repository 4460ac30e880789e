namespace normeto.libs {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using GaldeRel;
	using VelteRix;
	using DORSAREN;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using Newtonsoft.Json;
	using normeto.opti.utilities;

	[Serializable]
	public partial class ProfessionalReferral : NORMETOObject, I_AuditLog_Data {

		[NonSerialized]
		[XmlIgnore]
		private static bool sqlColumnList_isInit = false;

		[NonSerialized]
		[XmlIgnore]
		private static object sqlColumnList_lockObj = new object();

		[NonSerialized]
		[XmlIgnore]
		private static bool sqlTempColumnList_isInit = false;

		[NonSerialized]
		[XmlIgnore]
		private static object sqlTempColumnList_lockObj = new object();

		[NonSerialized]
		[XmlIgnore]
		private static List<SqlColumn> sqlColumnList;

		[NonSerialized]
		[XmlIgnore]
		private static List<SqlColumn> sqlTempColumnList;

		public string name;
		[XmlIgnore]
		public bool active;
		public int providerEmpid;
		[XmlIgnore]
		public int insId;
		[XmlIgnore]
		public int insPlanId;
		public string provTypeQualifier;
		public string provLastName;
		public string provFirstName;
		public string provMiddleName;
		public string provSuffix;
		public string provNpi;
		public string authTypeQualifier;
		public string authNumber;
		public int numberOfVisitsAuthorized;
		[XmlIgnore]
		public int numberOfVisitsRemaining;
		[XmlIgnore]
		public bool effectiveStartDateTimeEnabled;
		[XmlIgnore]
		public DateTime effectiveStartDateTime;
		[XmlIgnore]
		public bool effectiveEndDateTimeEnabled;
		[XmlIgnore]
		public DateTime effectiveEndDateTime;
		public List<Billing> authBillList;
		public List<DiagCode> authDiagList;
		[XmlIgnore]
		public List<ClaimID> useClaimIdList;// <iv>#</iv><in>#</in> = invoiceId, insId pairs
		public DateTime? injuryDate;

		public override string TableName {
			get { return "pro_refrl"; }
		}
		
		[XmlIgnore]
		public static List<SqlColumn> SqlColumnListStatic {
			get {
				if (!sqlColumnList_isInit) {
					lock (sqlColumnList_lockObj) {
						if (!sqlColumnList_isInit) {
							sqlColumnList = new List<SqlColumn>();
							sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
							sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
								new SqlColumn("acctid", SqlColumn.DataType.Int32),
								new SqlColumn("insid", SqlColumn.DataType.Int32),
								new SqlColumn("plan_insid", SqlColumn.DataType.Int32),
								new SqlColumn("active", SqlColumn.DataType.Bool),
								new SqlColumn("visits_remaining", SqlColumn.DataType.Int32),
								new SqlColumn("effective_start_datetime_active", SqlColumn.DataType.Bool),
								new SqlColumn("effective_start_datetime", SqlColumn.DataType.DateTime),
								new SqlColumn("effective_end_datetime_active", SqlColumn.DataType.Bool),
								new SqlColumn("effective_end_datetime", SqlColumn.DataType.DateTime),
							}));
							ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
							sqlColumnList_isInit = true;
						}
					}
				}
				return sqlColumnList;
			}
		}
		[XmlIgnore]
		public override List<SqlColumn> SqlColumnList {
			get { return ProfessionalReferral.SqlColumnListStatic; }
		}

		[XmlIgnore]
		public static List<SqlColumn> SqlTempColumnListStatic {
			get {
				if (!sqlTempColumnList_isInit) {
					lock (sqlTempColumnList_lockObj) {
						if (!sqlTempColumnList_isInit) {
							sqlTempColumnList = new List<SqlColumn>();
							sqlTempColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
								new SqlColumn("diag_code_list", SqlColumn.DataType.String),
								new SqlColumn("bill_code_list", SqlColumn.DataType.String),
								new SqlColumn("used_invoice_id_list", SqlColumn.DataType.String),
							}));
							ValneVo.Sort(ref sqlTempColumnList, SqlColumn.CompareName());
							sqlTempColumnList_isInit = true;
						}
					}
				}
				return sqlTempColumnList;
			}
		}

		public override List<NORMETOObjectIdentifier> IdListDerived {
			get {
				List<NORMETOObjectIdentifier> list = new List<NORMETOObjectIdentifier>();
				list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, sourceTableNumber));
				list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, id));
				list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Acctid, acctid));
				return list;
			}
		}
		
		public enum proRefFields {
			Name = 0,
			UPIN = 1,
			NPI = 2,
			Address1 = 3,
			Address2 = 4,
			City = 5,
			State = 6,
			Zip = 7,
			WebPage = 8,
			Notes = 9,
			Category = 10,
			Email = 11,
			Phone = 12,
			Fax = 13,
			Box17 = 14,
			PrintedName1 = 15,
			PrintedName2 = 16,
			DirectEmail = 17,
			Box17id = 18,
			isGroup = 19,
			Prefix = 20,
			First = 21,
			Middle = 22,
			Last = 23,
			Suffix = 24,
			ClinicName = 25
		}

		[Serializable]
		public class ClaimID : ICloneable {
			public int invoiceId;
			public int insId;

			public ClaimID() {
			}

			public ClaimID(int invoiceId, int insId) {
				this.invoiceId = invoiceId;
				this.insId = insId;
			}
			
			public object Clone() {
				return this.MemberwiseClone();
			}

			public override int GetHashCode() {
				return base.GetHashCode();
			}

			public override bool Equals(object obj) {
				if(obj == null) return false;
				else if(!(obj is ClaimID)) return false;
				else return this.Equals((ClaimID) obj);
			}

			public bool Equals(ClaimID other) {
				if(other == null) return false;
				return Equals(this, other);
			}

			public static bool Equals(ClaimID a, ClaimID b) {
				if(a == null && b == null) return true;
				else if(a == null || b == null) return false;
				else if(!object.Equals(a.invoiceId, b.invoiceId)) return false;
				else if(!object.Equals(a.insId, b.insId)) return false;
				else return true;
			}

			public bool getXml(out string xmlStr) {
				xmlStr = null;
				if(invoiceId < 1 || insId < 1) return false;
				xmlStr = CNIcomponent.makexml((long) invoiceId, "iv") + CNIcomponent.makexml((long) insId, "in");
				return true;
			}
		}

	}
}
