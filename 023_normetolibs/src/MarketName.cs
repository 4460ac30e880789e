using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs {
	/// <summary>
	/// Name object for Market. This has to be its own class, because objects can't be serialized to XML with special characters, while strings can.
	/// </summary>
	[Serializable]
	[XmlType("mkn")]
	[XmlRoot("mkn")]
	public class MarketName {
		private string name;
		private long id;

		#region IComparer stuff

		/// <summary>
		/// Created on the first call to CompareID and reused by every later caller.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private static System.Collections.Generic.IComparer<MarketName> IdComparer;

		#endregion

		#region Constructor & Accessors & ToString
		public string Name {
			get { return name; }
			set { name = value; }
		}
		public long Id {
            get { return id; }
            set { id = value; }
		}
		public MarketName() {
        }
        /// <summary>
        /// Connstructor is for sorting and searching. With just the id, it can have its own market names.
        /// </summary>
        /// <param name="id"></param>
        public MarketName(long id) {
			Id = id;
		}
		public MarketName(string name, long id) {
			this.name = name;
			this.Id = id;
		}
		public override string ToString() {
			return name;
		}
		/// <summary>
		/// Orders by id only and ignores the name.
		/// </summary>
		public static IComparer<MarketName> CompareID() {
            if (IdComparer == null) IdComparer = new ComparerClasses.CompareID_Helper();
            return IdComparer;
        }
        public class ComparerClasses {
			public class CompareID_Helper : IComparer<MarketName> {
                public int Compare(MarketName marketA, MarketName marketB) {
                    // A null sorts before any instance, and two nulls compare equal.
                    if (marketA == null) {
                        if (marketB == null) return 0;
                        else return -1;
                    }
                    else {
                        if (marketB == null) return 1;
                        else return marketA.id.CompareTo(marketB.id);
                    }
                }
            }
        }
		
		#endregion
		#region Mode enum

		/// <summary>
		/// Mode of how to handle a add/edit window.
		/// </summary>
		public enum Mode { Add, Edit }
		#endregion

	}

	public class MarketNameAddEditArgs : System.EventArgs {
		/// <summary>
		/// MarketName to be edited or added from UI.
		/// </summary>
        public MarketName marketName;
		/// <summary>
		/// Mode the add/edit form needs to be in.
		/// </summary>
		public MarketName.Mode mode;
		
		public MarketNameAddEditArgs(MarketName marketName, MarketName.Mode mode) {
			this.marketName = marketName;
			this.mode = mode;
		}
	}
}
