using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs {
	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/Orders.xsd")]
	public class MedOrderSIG {
		private TimePeriod rateField;
		private string routeField;
		private string route2Field;
		private TimePeriod durationField;
		private Amount periodicAmountField;
		private string siteField;
		private string freeTextField;
		public override string ToString() {
			if (FreeText != null && !string.Empty.Equals(FreeText) ) return FreeText;
			return this.ToLongString();
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		/// <summary>
		/// Returns the long string, or if an override is set to true, returns the freeText value like the standard ToString
		/// Basically a function to give back what is set in Erx
		/// </summary>
		public string ToLongString(Boolean overrideEnabled) {
			if (!overrideEnabled) return this.ToLongString();
			return this.ToString();
		}
		public string ToLongString() {
			string retval = "";
			retval += MedicationOrder.amountString(this.PeriodicAmount);
			if (Site != null && !string.Empty.Equals(Site)) retval += " to " + SelectableObject.ToString(SelectableItem.sites, Site);
			if (Rate != null && !string.Empty.Equals(Rate.Period)) retval += " " + MedicationOrder.rateString(this.Rate);
			if (Duration != null && !string.Empty.Equals(Duration.Period)) retval += " " + MedicationOrder.timeString(this.Duration);
			return retval;
		}
		/// <summary>
		/// A short direction sig similar to the phone version
		/// </summary>
		public string ToShortString(Boolean overrideEnabled) {
			if (!overrideEnabled) return this.ToShortString();
			if (FreeText != null && !string.Empty.Equals(FreeText)) return FreeText;
			return this.ToShortString();
		}
		public string ToShortString() {
			string retval = "";
			if (PeriodicAmount != null && PeriodicAmount.Value != 0) retval += PeriodicAmount.Value.ToString() + " " + PeriodicAmount.Units;
			if (Site != null && !string.Empty.Equals(Site)) retval += " " + Site;
			if (Rate != null && !string.Empty.Equals(Rate.Period))
				retval += " " + MedicationOrder.medRateString(this.Rate);
			if (Duration != null && !string.Empty.Equals(Duration.Period)) retval += " " + this.Duration.ToShortString();
			return retval;
		}
		/// <summary>
		/// Override for Equals()
		/// </summary>
		public override Boolean Equals(Object obj) {
			if (obj == null || !(obj is MedOrderSIG)) return false;
			return Equals((MedOrderSIG)obj);
		}
		public bool Equals(MedOrderSIG other) {
			if (other == null) return false;
			return MedOrderSIG.Equals(this, other);
		}
		public static bool Equals(MedOrderSIG a, MedOrderSIG b) {
			if (a == null && b == null) return true;
			if (a == null && b != null || a != null && b == null) return false;
			if (!TimePeriod.Equals(a.rateField, b.rateField)) return false;
			if (!string.Equals(a.routeField, b.routeField)) return false;
			if (!string.Equals(a.route2Field, b.route2Field)) return false;
			if (!TimePeriod.Equals(a.durationField, b.durationField)) return false;
			if (!Amount.Equals(a.periodicAmountField, b.periodicAmountField)) return false;
			if (!string.Equals(a.siteField, b.siteField)) return false;
			if (!string.Equals(a.freeTextField, b.freeTextField)) return false;
			return true;
		}
		public static MedOrderSIG createBlank() {
			MedOrderSIG retval = new MedOrderSIG();
			retval.Duration = new TimePeriod();
			retval.FreeText = String.Empty;
			retval.PeriodicAmount = new Amount();
			retval.Rate = new TimePeriod();
			retval.Route = String.Empty;
			retval.Site = String.Empty;
			return retval;
		}
		public static bool Equals(List<MedOrderSIG> a, List<MedOrderSIG> b) {
			if (a == null || b == null) return false;
			if (!a.Count.Equals(b.Count)) return false;
			if (a.Count == 0) return true;
			var aArr = a.ToArray();
			var bArr = b.ToArray();
			for (int i = 0; i < a.Count; i++) {
				if (!aArr[i].Equals(bArr[i])) return false;
			}
			return true;
		}

		public TimePeriod Rate {
			get {
				return this.rateField;
			}
			set {
				this.rateField = value;
			}
		}

		public string Route {
			get {
				return this.routeField;
			}
			set {
				this.routeField = value;
			}
		}

		public string Route2 {
			get {
				return this.route2Field;
			}
			set {
				this.route2Field = value;
			}
		}

		public TimePeriod Duration {
			get {
				return this.durationField;
			}
			set {
				this.durationField = value;
			}
		}

		public Amount PeriodicAmount {
			get {
				return this.periodicAmountField;
			}
			set {
				this.periodicAmountField = value;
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

		public string FreeText {
			get {
				return this.freeTextField;
			}
			set {
				this.freeTextField = value;
			}
		}
	}
}
