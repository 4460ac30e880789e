/*
 * Couples free-text instructions with an order and renders both as a one-line summary.
 */
using System;
namespace normeto.libs {
	public class MedRecPlanMedication {
		public string instructions;
		public BasicOrder basicOrder;
		public MedRecPlanMedication(){}
		public MedRecPlanMedication(string instructions, BasicOrder basicOrder) {
			this.instructions = instructions;
			this.basicOrder = basicOrder;
		}
		public override string ToString() { 
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("Instructions: ");
			// Output looks like "Instructions: X; Medication: Code:Y, Desc: Z;", with BLANK
			// standing in for any missing piece.
			if (!string.IsNullOrEmpty(instructions)) sb.Append(instructions); else sb.Append("BLANK");
			sb.Append("; ");
			sb.Append("Medication: ");
			sb.Append("Code:");
			// Code and description appear only when the order's item is a MedicationOrder that has
			// a drug; any other item gives BLANK.
			if (basicOrder != null && basicOrder.Item != null && basicOrder.Item is MedicationOrder && ((MedicationOrder)basicOrder.Item).Drug != null && !string.IsNullOrEmpty(((MedicationOrder)basicOrder.Item).Drug.RxCode)) sb.Append(((MedicationOrder)basicOrder.Item).Drug.RxCode); else sb.Append("BLANK");
			sb.Append(", Desc: ");
			if (basicOrder != null && basicOrder.Item != null && basicOrder.Item is MedicationOrder && ((MedicationOrder)basicOrder.Item).Drug != null && (!string.IsNullOrEmpty(((MedicationOrder)basicOrder.Item).Drug.BrandName) || !string.IsNullOrEmpty(((MedicationOrder)basicOrder.Item).Drug.Generic))) {
				String medDesc = null;
				if (!string.IsNullOrEmpty(((MedicationOrder)basicOrder.Item).Drug.BrandName)) medDesc = ((MedicationOrder)basicOrder.Item).Drug.BrandName; else medDesc = ((MedicationOrder)basicOrder.Item).Drug.Generic;
				// Brand name wins over generic, and names over 15 characters are cut, e.g.
				// "Hydrochlorothiazide" becomes "Hydrochlorothia...".
				if (medDesc.Length > 15) medDesc = medDesc.Substring(0, 15) + "...";
				sb.Append(medDesc);
			} else sb.Append("BLANK");
			sb.Append(";");
			return sb.ToString();
		}
	}
}
