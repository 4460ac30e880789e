using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace normeto.libs {
	/// <summary>
	/// Wrapper for Market.mode. This is a hack, because Market.mode cannot be serialized with readonly:ture,
	/// since that field gets changed upon deserialization.
	/// </summary>
	public class MarketWrapper {
		/// <summary>
		/// Carries a Market together with the mode it is handled in. MarketEventArgs passes it as
		/// the event payload.
		/// </summary>
		public Market market;
		public Market.Mode mode;
		public MarketWrapper(Market market, Market.Mode mode) {
			this.market = market;
			this.mode = mode;
		}
	}

	public class MarketEventArgs : System.EventArgs {
		public MarketWrapper marketWrap;
		public MarketEventArgs(MarketWrapper marketWrap) {
			this.marketWrap = marketWrap;
		}
	}
}
