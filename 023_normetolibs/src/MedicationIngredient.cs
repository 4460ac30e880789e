using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace normeto.libs {
	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://tempuri.org/Orders.xsd")]
	public class MedicationIngredient {
		private string nameField;
		private string rxCodeField;
		public override String ToString(){
			if (RxCode != null && !RxCode.Equals("")) return this.Name + " (" + RxCode + ")";
			return this.Name;
		}
		/// <summary>
		/// Override for Equals()
		/// </summary>
		public override Boolean Equals(Object obj) {
			if (obj == null || !(obj is MedicationIngredient)) return false;
			return Equals((MedicationIngredient)obj);
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public bool Equals(MedicationIngredient other) {
			if (other == null) return false;
			return MedicationIngredient.Equals(this, other);
		}
		public static bool Equals(MedicationIngredient a, MedicationIngredient b) {
			if (a == null && b == null) return true;
			if (a == null && b != null || a != null && b==null) return false;
			if (!String.Equals(a.nameField, b.nameField)) return false;
			if (!String.Equals(a.rxCodeField, b.rxCodeField)) return false;
			return true;
		}
		public string Name {
			get { return this.nameField; }
			set { this.nameField = value; }
		}
		public string RxCode {
			get { return this.rxCodeField; }
			set { this.rxCodeField = value; }
		}
	}
}
