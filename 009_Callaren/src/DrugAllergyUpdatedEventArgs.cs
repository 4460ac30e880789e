using System;

namespace normeto.libs
{
    /// <summary>
    /// Raised after an allergy was saved or removed; carries the allergy concerned.
    /// </summary>
    public class DrugAllergyUpdatedEventArgs : EventArgs
    {
        public drugallergyWrapper drugAllergyWrap;

        public DrugAllergyUpdatedEventArgs(drugallergyWrapper drugAllergyWrap)
        {
            this.drugAllergyWrap = drugAllergyWrap;
        }
    }
}
