using System;

using System.Xml.Serialization;
using System.Collections.Generic;

using NORMETO_Interface;
using normeto.opti.utilities;
using VelteRix;
using normeto.libs;
using normeto.libs.DirectMail_Base;

namespace normeto.libs.DirectMail
{
	/// <summary>
	/// A log entry for a message in directmail_message_log. It adds no fields, only its own table
	/// name and cached column list.
	/// </summary>
	[System.Serializable]
	public class DirectMail_Message_Log
		: DirectMail_Base_Message_Log
	{
		// Note: Fields need to be set in the SqlColumnListStatic property
		[NonSerialized]
		[XmlIgnore]
		static List<SqlColumn> sqlColumnList = null;
		[NonSerialized]
		[XmlIgnore]
		static bool sqlColumnList_isInit = false;
		[NonSerialized]
		[XmlIgnore]
		static readonly object sqlColumnList_lockObj = new object();

		#region Constructors

		public DirectMail_Message_Log() {}

		/// <summary>
		/// All arguments go straight to the base constructor.
		/// </summary>
		public DirectMail_Message_Log(long? message_tableNumber, long? message_id, int empid, int acctid, string log_message)
			: base(message_tableNumber, message_id, empid, acctid, log_message)
			{}
		#endregion

		#region NORMETOObject Methods

		/// <summary>
		/// A null source, or one of another type, is ignored without error, and the copy includes
		/// the id.
		/// </summary>
		public sealed override void Copy(NORMETOObject source) {
			if (source == null || !(source is DirectMail_Message_Log)) return;
			Copy((DirectMail_Message_Log)source, true, false);
		}

		public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
			if (source == null || !(source is DirectMail_Message_Log)) return;
			Copy((DirectMail_Message_Log)source, copyId, partialClone);
		}

		/// <summary>
		/// Sets this object to be a copy of the specified object
		/// </summary>
		/// <param name="source">The object whose properties are copied</param>
		/// <param name="copyId">If true, then the ID (if available) will also be copied</param>
		/// <param name="partialClone">If true, you are only copying the core properties that are need for the Equals method</param>
		public virtual void Copy(DirectMail_Message_Log source, bool copyId, bool partialClone) {
			if (source == null) return;
			base.Copy(source, copyId, partialClone);
		}

		// Object Methods

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override bool Equals(object obj) {
			if (obj == null || !(obj is DirectMail_Message_Log)) return false;
			else return this.Equals((DirectMail_Message_Log)obj);
		}

		public bool Equals(DirectMail_Message_Log other) {
			if (other == null) return false;
			else return Equals(this, other);
		}

		/// <summary>
		/// Determines whether the specified two objects are value equal
		/// </summary>
		/// <param name="a">Object to compare to b</param>
		/// <param name="b">Object to compare to a</param>
		/// <returns>True if the specified objects are equal, False otherwise</returns>
		public static bool Equals(DirectMail_Message_Log a, DirectMail_Message_Log b) {
			// Two nulls count as equal and one null counts as unequal. Otherwise only the base
			// fields are compared.
			if (a == null && b == null)
				return true;
			else if ((a != null && b == null) || (a == null && b != null))
				return false;
				
			return DirectMail_Base_Message_Log.Equals(a, b);
		}

		#endregion

		#region SQL Database Methods

		[XmlIgnore]
		public override string TableName {get{return "directmail_message_log";}}

		[XmlIgnore]
		public static List<SqlColumn> SqlColumnListStatic { 
			get {
				// Double-checked lazy initialization. The list is a new sorted copy of the base
				// columns, so sorting it never reorders the base list.
				if (!sqlColumnList_isInit) {
					lock (sqlColumnList_lockObj) {
						if (!sqlColumnList_isInit) {
							sqlColumnList = new List<SqlColumn>();
							sqlColumnList.AddRange(DirectMail_Base_Message_Log.SqlColumnListStatic);
							ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
							sqlColumnList_isInit = true;
						}
					}
				}
				return sqlColumnList;
			}
		}

		[XmlIgnore]
		public override List<SqlColumn> SqlColumnList { 
			get { return SqlColumnListStatic; }
		}

		/// <summary>
		/// Utility class for performing SQL table operations and transaction on a sequence of objects
		/// </summary>
		public class ObjSqlHandler : DirectMail_Base_Message_Log.ObjSqlHandler<DirectMail_Message_Log>
		{	
			public ObjSqlHandler() {}
		}

		/// <summary>
		/// Utility class for performing SQL table operations and transaction on a sequence of objects - doesn't get nested message data so things run faster (like creating list selectors)
		/// </summary>
		public class ListContainer : DirectMail_Base_Message_Log.ListContainer<DirectMail_Message_Log>
		{
			public ListContainer() {}
		}

		#endregion
	}
}
