using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace normeto.libs {
	/// <summary>
	/// A collection of markets that each billing, charge, and diagnosis code will have. Markets can control
	/// their own control type for addition, edits, and view. So Market can be a text box, or a checkbox, or a combobox.
	/// Markets need market name too; this is what would be displayed in the grid.
	/// If control type is something else, or markets will be inputted from a combo box, a String[] of names must be inputted into
	/// the market for binding. The String[] can be String.Empty. There are constructors for setting control type to these common types.
	/// </summary>
    [Serializable]
	[XmlType("mkcoll")]
	[XmlRoot("mkcoll")]
	public class MarketCollection {
		/// <summary>
		/// Both constructors start this at 0, and Equals compares it.
		/// </summary>
		[XmlElement("nid")]
		public long nextId;
		[XmlArray("mkl")]
		[XmlArrayItem("mk")]
		public List<Market> marketList;
		/// <summary>
		/// Neither constructor creates this list, so it is null unless deserialization or a caller
		/// fills it.
		/// </summary>
		[XmlArray("mktl")]
		[XmlArrayItem("mk")]
		public List<Market> trashMarketList;

		#region misc fields
		/// <summary>
		/// acctid and sorted are left out of the XML, so after loading they are back at 0 and
		/// false.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		public int acctid;

        [NonSerialized]
        [XmlIgnore]
        public bool sorted;
		#endregion

		#region Constructor & Accessors

		public MarketCollection() {
			nextId = 0;
			this.marketList = new List<Market>();
		}
		/// <summary>
		/// Stores the passed list reference, not a copy. A null list is stored as it is, and
		/// getIdList and convertToDataTable then throw.
		/// </summary>
		public MarketCollection(List<Market> marketList) {
			nextId = 0;
			this.marketList = marketList;
		}
        /// <summary>
        /// Ids come out in marketList order, and duplicates are kept.
        /// </summary>
        public List<long> getIdList() {
            List<long> idList = new List<long>();
            foreach (Market market in marketList) idList.Add(market.Id);
            return idList;
        }
		#endregion

		#region Overrides
		public override bool Equals(object obj) {
			if (obj == null) return false;
			MarketCollection m = obj as MarketCollection;
			return this.Equals(m);
		}
		public bool Equals(MarketCollection m) {
			if (m == null) return false;
			// List.Equals compares references, so two collections are equal only when they share
			// one list instance, whatever the contents.
			if (!(this.marketList.Equals(m.marketList))) return false;			
			if (!(this.nextId.Equals(m.nextId))) return false;
			return true;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		#endregion

		#region Binding
		/// <summary>
        /// Converts this market collection to a DataTable.
        /// </summary>
        /// <returns></returns>
        public DataTable convertToDataTable() {
            DataTable dt = new DataTable("Markets");
            DataColumn colEnable = new DataColumn("Enabled", typeof(bool));//placeholder for compstat.
            DataColumn colId = new DataColumn("MarketID", typeof(long));
            DataColumn colObj = new DataColumn("MarketObj", typeof(Market));
            DataColumn colName = new DataColumn("MarketName", typeof(string));
            DataColumn colControlType = new DataColumn("Control Type", typeof(string));
            DataColumn colValue = new DataColumn("Value", typeof(System.Object));
            dt.Columns.Add(colEnable);
            dt.Columns.Add(colId);
            dt.Columns.Add(colObj);
            dt.Columns.Add(colName);
            dt.Columns.Add(colControlType);
            dt.Columns.Add(colValue);
            // MarketID is the primary key, so two markets with the same id make Rows.Add throw a
            // ConstraintException.
            dt.PrimaryKey = new DataColumn[] { colId };

            int indexCounter = 0;//##COMPSTAT
            foreach (Market market in marketList) {
                DataRow dr = dt.NewRow();
                dr["Enabled"] = true;//##COMPSTAT
                dr["MarketID"] = market.Id;
                dr["MarketObj"] = market;
                dr["MarketName"] = market.Name;
                // The Control Type column is always written empty here.
                dr["Control Type"] = "";
                dr["Value"] = "";

                // ControlType is compared with the full type name,
                // "System.Windows.Forms.ComboBox". ComboBox markets put their name list in Value
                // as a string array, and all other markets put getValue().
                if (market.ControlType.Equals(typeof(System.Windows.Forms.ComboBox).ToString()))
                    dr["Value"] = market.MarketNameList.ToArray();
                else
                    dr["Value"] = market.getValue();

                dt.Rows.Add(dr);
                indexCounter++;
            }
            return dt;
        }
		#endregion
	}
}
