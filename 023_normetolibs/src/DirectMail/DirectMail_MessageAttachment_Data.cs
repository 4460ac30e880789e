using System;

using System.Xml.Serialization;

using NORMETO_Interface;
using normeto.opti.utilities;
using VelteRix;
using normeto.libs;
using normeto.libs.DirectMail_Base;

namespace normeto.libs.DirectMail
{
	/// <summary>
	/// Raw attachment bytes kept in their own table, directmail_message_attachment_data. Apart from
	/// the table name, all behavior comes from the base.
	/// </summary>
	[System.Serializable]
	public class DirectMail_MessageAttachment_Data
		: DirectMail_Base_MessageAttachment_Data
    {
		#region Constructors

		public DirectMail_MessageAttachment_Data() {}

		#endregion

		#region NORMETOObject Methods

		/// <summary>
		/// A null source, or one of another type, is ignored without error, and the copy includes
		/// the id.
		/// </summary>
		public sealed override void Copy(NORMETOObject source) {
			if (source == null || !(source is DirectMail_MessageAttachment_Data)) return;
			Copy((DirectMail_MessageAttachment_Data)source, true, false);
		}

		public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
			if (source == null || !(source is DirectMail_MessageAttachment_Data)) return;
			Copy((DirectMail_MessageAttachment_Data)source, copyId, partialClone);
		}

		/// <summary>
		/// Sets this object to be a copy of the specified object
		/// </summary>
		/// <param name="source">The object whose properties are copied</param>
		/// <param name="copyId">If true, then the ID (if available) will also be copied</param>
		/// <param name="partialClone">If true, you are only copying the core properties that are need for the Equals method</param>
		public virtual void Copy(DirectMail_MessageAttachment_Data source, bool copyId, bool partialClone) {
			if (source == null) return;
			base.Copy(source, copyId, partialClone);
		}

		// Object Methods

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override bool Equals(object obj) {
			if (obj == null || !(obj is DirectMail_MessageAttachment_Data)) return false;
			else return this.Equals((DirectMail_MessageAttachment_Data)obj);
		}

		public bool Equals(DirectMail_MessageAttachment_Data other) {
			if (other == null) return false;
			else return Equals(this, other);
		}

		/// <summary>
		/// Determines whether the specified two objects are value equal
		/// </summary>
		/// <param name="a">Object to compare to b</param>
		/// <param name="b">Object to compare to a</param>
		/// <returns>True if the specified objects are equal, False otherwise</returns>
		public static bool Equals(DirectMail_MessageAttachment_Data a, DirectMail_MessageAttachment_Data b) {
			// Equality and hashing rest entirely on the base, because this class adds no fields.
			if (a == null && b == null)
				return true;
			else if ((a != null && b == null) || (a == null && b != null))
				return false;
				
			return DirectMail_Base_MessageAttachment_Data.Equals(a, b);
		}

		#endregion

		#region SQL Database Methods

		/// <summary>
		/// This table name is the only thing that tells this record apart from the base data
		/// record.
		/// </summary>
		[XmlIgnore]
		public override string TableName {get{return "directmail_message_attachment_data";}}

		/// <summary>
		/// Utility class for performing SQL table operations and transaction on a sequence of objects
		/// </summary>
		public class ObjSqlHandler : DirectMail_Base_MessageAttachment_Data.ObjSqlHandler<DirectMail_MessageAttachment_Data>
		{	
			public ObjSqlHandler() {}
		}

		/// <summary>
		/// Utility class for performing SQL table operations and transaction on a sequence of objects - doesn't get nested message data so things run faster (like creating list selectors)
		/// </summary>
		public class ListContainer : DirectMail_Base_MessageAttachment_Data.ListContainer<DirectMail_MessageAttachment_Data>
		{
			public ListContainer() {}
		}

		#endregion
	}
}
