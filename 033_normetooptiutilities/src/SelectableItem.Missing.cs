using System;

namespace normeto.opti.utilities
{
    public partial class SelectableItem : SelectableObject, ICloneable
    {
        /// <summary>
        /// Only the code is set: callers build a search key for lists sorted with CompareCode.
        /// </summary>
        public SelectableItem(string code)
            : base(code, null)
        {
        }

        #region Problem List Options
        public static SelectableItem[] problemlistoptions
        {
            get
            {
                // The program's own problem list is not in the repository. These are common
                // conditions with their SNOMED-CT codes, the coding system the callers write
                // ("SNOMED CT"). A new array is allocated on every read, as for problemType.
                return new SelectableItem[]
                {
                    new SelectableItem("4855003", "Diabetic retinopathy", "2.16.840.1.113883.6.96"),
                    new SelectableItem("23986001", "Glaucoma", "2.16.840.1.113883.6.96"),
                    new SelectableItem("193570009", "Cataract", "2.16.840.1.113883.6.96"),
                    new SelectableItem("267718000", "Age-related macular degeneration", "2.16.840.1.113883.6.96"),
                    new SelectableItem("42059000", "Retinal detachment", "2.16.840.1.113883.6.96"),
                    new SelectableItem("65636009", "Keratoconus", "2.16.840.1.113883.6.96"),
                    new SelectableItem("22066006", "Strabismus", "2.16.840.1.113883.6.96"),
                    new SelectableItem("387742006", "Amblyopia", "2.16.840.1.113883.6.96"),
                    new SelectableItem("73211009", "Diabetes mellitus", "2.16.840.1.113883.6.96"),
                    new SelectableItem("38341003", "Hypertensive disorder", "2.16.840.1.113883.6.96"),
                    new SelectableItem("13644009", "Hypercholesterolemia", "2.16.840.1.113883.6.96"),
                    new SelectableItem("56265001", "Heart disease", "2.16.840.1.113883.6.96"),
                    new SelectableItem("230690007", "Cerebrovascular accident", "2.16.840.1.113883.6.96"),
                    new SelectableItem("14304000", "Disorder of thyroid gland", "2.16.840.1.113883.6.96"),
                    new SelectableItem("24700007", "Multiple sclerosis", "2.16.840.1.113883.6.96"),
                    new SelectableItem("195967001", "Asthma", "2.16.840.1.113883.6.96"),
                    new SelectableItem("363346000", "Malignant neoplastic disease", "2.16.840.1.113883.6.96")
                };
            }
        }
        #endregion
    }
}
