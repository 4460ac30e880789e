/*
 * Wraps a patient's insurance link for import, together with the import type it belongs to. Copies
 * and comparisons are based on the PatientInsurance object, not on the wrapper's other fields.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using normeto.libs.RX;

namespace normeto.libs.Import
{
    public class PatientInsuranceWrapper : DataWrapper
    {
        #region Properties
        private Import.ImportType importType;
        private PatientInsurance patIns;

        public Import.ImportType ImportType
        {
            get { return importType; }
            set { importType = value; }
        }
        public PatientInsurance PatIns
        {
            get { return patIns; }
            set { patIns = value; }
        }
        #endregion

        public PatientInsuranceWrapper()
        {
        }

        /// <summary>
        /// Shallow copy whose PatIns is replaced by PatIns.Clone, so each wrapper owns its own
        /// PatientInsurance; the import type is then overwritten with the argument.
        /// </summary>
        public object Clone(Import.ImportType importType)
        {
            PatientInsuranceWrapper clone = (PatientInsuranceWrapper)this.MemberwiseClone();
            clone.PatIns = this.PatIns.Clone();
            clone.importType = importType; // Set new type for clone
            return clone;
        }

        /// <summary>
        /// Compares only patIns through Object.Equals; two null values are equal, and the import
        /// type plays no part in the result.
        /// </summary>
        public bool Equals(DataWrapper other)
        {
            if (other == null)
                return false;
            if (!(other is PatientInsuranceWrapper))
                return false;
            PatientInsuranceWrapper otherX = (PatientInsuranceWrapper)other;

            if (!System.Object.Equals(this.patIns, otherX.patIns))
                return false;
            return true;
        }

        public void Save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> crystalDataIdentList, ref NORMETOErrorTracker errorTracker, Import.ImportMethod importMethod)
        {
        }
    }
}
