using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs {
    /// <summary>
    /// Bundle of MarketPresetCollection, which in and of itself is a bundle of MarketPreset. Each MarketCollIndex is just
    /// an index in the array for the bill, charge, and diag presets.
    /// </summary>
    
	[Serializable]
	[XmlType("mkpb")]
	[XmlRoot("mkpb")]
	public class MarketPresetBundle {
		[XmlArray("mkpcolll")]
		[XmlArrayItem("mkpcoll")]
		public List<MarketPresetCollection> MarketPresetCollList {
			get { return marketPresetCollList; }
			set { marketPresetCollList = value; }
		}
		private List<MarketPresetCollection> marketPresetCollList;
		
		public MarketPresetBundle() {
            marketPresetCollList = new List<MarketPresetCollection>();
        }
		/// <summary>
		/// Keeps the given list reference, and null is stored as it is. XmlSerializer uses the
		/// parameterless constructor, which always starts with an empty list.
		/// </summary>
		public MarketPresetBundle(List<MarketPresetCollection> marketPresetCollList) {
            this.marketPresetCollList = marketPresetCollList;
		}
	}
}
