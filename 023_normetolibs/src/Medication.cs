using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text;
using normeto.opti.utilities;

namespace normeto.libs {
	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/Orders.xsd")]
	public class Medication {
		public enum DisplayText { FullInfo, FreeTextEnabled, GenericFirst, BrandFirst, AsClassOfDrug, Printable }
		[NonSerialized]
		[XmlIgnore]
		private static IComparer<Medication> RxCodeComparer;
		private string brandNameField;
		private string rxCodeField;
		private string rxCodeValueSetCodeField;
		private List<MedicationIngredient> ingredientsField;
		private string formField;
		private string routeField;
		private string genericField;
		private Amount strengthField;
		private string freeTextField;
		private Boolean notAClassField;
		/// <summary>
		/// This code interprets whether the class flag is set or not, and sets the return correctly
		/// </summary>
		/// <returns>what to be returned by default when ToString is called</returns>
		private string defaultToStringText() {
			if (!notAClassField) return ToString(DisplayText.AsClassOfDrug);
			return ToString(DisplayText.FullInfo);
		}
		/// <summary>
		/// This is the default ToString function, so if we draw a medication directly
		/// Leave this alone unless you have a really, really good reason, because this happens
		/// All over.
		/// </summary>
		public override String ToString() {
			string retval = ToString(DisplayText.FreeTextEnabled);
			if (BrandName != null && !BrandName.Equals("")) retval += " [" + BrandName + "]";
			return retval;
		}
		/// <summary>
		/// Does the actual work of displaying a string depending on the option requested.
		/// </summary>
		public string ToString(DisplayText display) {
			StringBuilder Display = new StringBuilder();
			switch (display) {
				case DisplayText.FreeTextEnabled:
					if (this.FreeText != null && !string.Empty.Equals(this.FreeText)) return this.FreeText;
					return this.defaultToStringText();
				case DisplayText.BrandFirst:
					this.AddDrugBrandNameFirst(Display, this.notAClassField);
					return Display.ToString();
				case DisplayText.GenericFirst:
					this.AddDrugGenericNameFirst(Display, this.notAClassField);
					return Display.ToString();
				case DisplayText.FullInfo:
					this.AddDrugBrandNameFirst(Display, this.notAClassField);
					return Display.ToString();
				case DisplayText.AsClassOfDrug:
					this.AddDrugGenericNameFirst(Display, !this.notAClassField);
					return Display.ToString();
				case DisplayText.Printable:
					this.AddDrugBrandNameFirst(Display, this.notAClassField);
					Display.Append(" ");
					if (this.Strength != null && this.Strength.Value != 0)
						this.AddDrugStrength(Display);
					Display.Append(" ");
					this.AddDrugForm(Display);
					return Display.ToString();
			}
			return this.ToString(DisplayText.FreeTextEnabled);
		}
		private void AddDrugBrandNameFirst(StringBuilder retval, Boolean includeFreeTextOrGeneric) {
			Boolean addedBrand = false;
			if (!string.IsNullOrEmpty(this.BrandName)) {
				retval.Append(this.BrandName);
				addedBrand = true;
			}
			if (includeFreeTextOrGeneric || !addedBrand) {
				if (!string.IsNullOrEmpty(this.FreeText)) {
					if (addedBrand) retval.Append(' ').Append('(');
					retval.Append(this.FreeText);
					if (addedBrand) retval.Append(')');
				} else if (!string.IsNullOrEmpty(this.Generic)) {
					if (addedBrand) retval.Append(' ').Append('(');
					retval.Append(this.Generic);
					if (addedBrand) retval.Append(')');
				}
			}
		}
		private void AddDrugGenericNameFirst(StringBuilder retval, Boolean includeBrandName) {
			retval.Append(this.Generic);
			if (this.Generic == null || string.Empty.Equals(this.Generic)) retval.Append(BrandName);
            else if (includeBrandName) if (this.BrandName != null && !string.Empty.Equals(this.BrandName)) retval.Append(" [").Append(BrandName).Append("]");
		}
		private void AddDrugStrength(StringBuilder retval) {
			if (this.Strength != null && !string.Empty.Equals(this.Strength))
				retval.Append(MedicationOrder.amountString(this.Strength));
		}
		private void AddDrugForm(StringBuilder retval) {
			if (this.Form != null && !string.Empty.Equals(this.Form))
				retval.Append(SelectableObject.ToString(SelectableItem.medforms, this.Form));
		}
		public Boolean hasSharedIngredients(Medication otherMed) {
			if (otherMed == null || !ValneVo.NotNullOrEmpty(otherMed.Ingredients) || !ValneVo.NotNullOrEmpty(this.Ingredients)) return false;
			foreach (MedicationIngredient mi in otherMed.Ingredients)
				if (this.Ingredients.Find(t => t.RxCode.Equals(mi.RxCode)) != null) return true;
			return false;
		}
		/// <summary>
		/// Equals, given an exactMatch (suspect usage of this forthcoming)
		/// </summary>
		public Boolean Equals(Medication med) {
			if (NotAClass) return this.Equals(med, true);
			return this.Equals(med, true);
		}
		/// <summary>
		/// Equals, given an exactMatch (suspect usage of this forthcoming)
		/// </summary>
		public Boolean Equals(Medication med, Boolean exactMatch) {
			if (this.RxCode == null) return false;
			if (med.RxCode == null) return false;
			if (this.RxCode.Equals(med.RxCode)) return true;
			if (stringEqual(this.BrandName, med.BrandName)) return true;
			if (stringEqual(this.Generic, med.Generic)) return true;
			if (!exactMatch) {
				if (this.hasSharedIngredients(med)) return true;
			}
			return false;
		}
		public Boolean Equals2(Medication other) {
			if (other == null) return false;
			if (!String.Equals(brandNameField, other.brandNameField)) return false;
			if (!String.Equals(rxCodeField, other.rxCodeField)) return false;
			if (!String.Equals(rxCodeValueSetCodeField, other.rxCodeValueSetCodeField)) return false;
			if (!ValneVo.ListEquals(ingredientsField, other.ingredientsField)) return false;
			if (!String.Equals(formField, other.formField)) return false;
			if (!String.Equals(routeField, other.routeField)) return false;
			if (!String.Equals(genericField, other.genericField)) return false;
			if (!(strengthField == null && other.strengthField == null) && !(strengthField != null && other.strengthField != null)) return false;
			if (strengthField != null && other.strengthField != null && !strengthField.Equals(other.strengthField)) return false;
			if (!String.Equals(freeTextField, other.freeTextField)) return false;
			if (!object.Equals(notAClassField, other.notAClassField)) return false;
			return true;
		}
		/// <summary>
		/// Tests whether the brand name or generic name match EXACTLY (ignoring case)
		/// </summary>
		public Boolean nameSearchMatches(String a) { return nameSearchMatches(a, false); }
		/// <summary>
		/// Tests whether the brand name or generic name match EXACTLY (ignoring case)
		/// Optionally test for ingredients too
		/// </summary>
		public Boolean nameSearchMatches(String a, Boolean includeIngredients) {
			if (string.Empty.Equals(a)) return false;
			if (stringEqual(this.BrandName, a)) return true;
			if (stringEqual(this.Generic, a)) return true;
			if (includeIngredients) {
				foreach (MedicationIngredient mi in this.Ingredients) {
					if (stringEqual(mi.Name, a)) return true;
				}
			}
			return false;
		}
		private static Boolean stringEqual(String a, String b) { return stringEqual(a, b, true); }
		private static Boolean stringEqual(String a, String b, Boolean swap) {
			if (a == null || b == null) return false;
			if (String.IsNullOrEmpty(a)) return String.IsNullOrEmpty(b);
			if (String.IsNullOrEmpty(b)) return String.IsNullOrEmpty(a);
			String aL = a.ToUpper(), bL = b.ToUpper();
			if (aL.Equals(bL) || aL.Contains(bL.Trim())) return true;
			if (swap) return stringEqual(b, a, false);
			return false;
		}

		public static IComparer<Medication> CompareRxCode() {
			if (RxCodeComparer == null) RxCodeComparer = new ComparerClasses.CompareRxCode();
			return RxCodeComparer;
		}

		public class ComparerClasses {
			public class CompareRxCode : IComparer<Medication> {
				public int Compare(Medication a, Medication b) {
					return CompareStatic(a, b);
				}
				public static int CompareStatic(Medication a, Medication b) {
					return NORMETOString.CompareNormal().Compare(a.rxCodeField, b.rxCodeField);
				}
			}
		}

		public string BrandName {
			get { return this.brandNameField; }
			set { this.brandNameField = value; }
		}
		public string RxCode {
			get { return this.rxCodeField; }
			set { this.rxCodeField = value; }
		}
		public string RxCodeValueSetCodeField {
			get { return this.rxCodeValueSetCodeField; }
			set { this.rxCodeValueSetCodeField = value; }
		}
		[XmlArrayItemAttribute("Ingredient", IsNullable = false)]
		public List<MedicationIngredient> Ingredients {
			get { return this.ingredientsField; }
			set { this.ingredientsField = value; }
		}
		public string Form {
			get { return this.formField; }
			set { this.formField = value; }
		}
		public string Route {
			get { return this.routeField; }
			set { this.routeField = value; }
		}
		public string Generic {
			get { return this.genericField; }
			set { this.genericField = value; }
		}
		public Amount Strength {
			get { return this.strengthField; }
			set { this.strengthField = value; }
		}
		public string FreeText {
			get { return this.freeTextField; }
			set { this.freeTextField = value; }
		}
		/// <summary>
		/// this means it false, we should use the free text field
		/// </summary>
		public bool NotAClass {
			get { return notAClassField; }
			set { notAClassField = value; }
		}
	}
}
