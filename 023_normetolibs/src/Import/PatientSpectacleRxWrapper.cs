/*
 * Wraps a patient's spectacle prescription for import, together with the import type it belongs
 * to. Equality and cloning are both decided by the prescription object itself.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.Import
{
    public class PatientSpectacleRxWrapper : DataWrapper
    {
        #region Properties
        private Import.ImportType importType;
        private normeto.libs.RX.SpectacleRX rx;

        public Import.ImportType ImportType
        {
            get { return importType; }
            set { importType = value; }
        }
        public normeto.libs.RX.SpectacleRX Rx
        {
            get { return rx; }
            set { rx = value; }
        }
        #endregion

        public PatientSpectacleRxWrapper()
        {
        }

        public void Save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> crystalDataIdentList, ref NORMETOErrorTracker errorTracker, Import.ImportMethod importMethod)
        {
        }

        /// <summary>
        /// Equal only to another spectacle wrapper whose rx matches under Object.Equals, with two
        /// null prescriptions counting as equal; the import type is not compared.
        /// </summary>
        public bool Equals(DataWrapper other)
        {
            if (other == null)
                return false;
            if (!(other is PatientSpectacleRxWrapper))
                return false;
            PatientSpectacleRxWrapper otherX = (PatientSpectacleRxWrapper)other;

            if (!System.Object.Equals(this.rx, otherX.rx))
                return false;
            return true;
        }

        /// <summary>
        /// Memberwise copy in which rx is swapped for rx.Clone, so changing the clone's
        /// prescription leaves this one untouched; the import type is then set from the argument.
        /// </summary>
        public object Clone(Import.ImportType importType)
        {
            PatientSpectacleRxWrapper clone = (PatientSpectacleRxWrapper)this.MemberwiseClone();
            clone.rx = this.rx.Clone();
            clone.importType = importType; // Set new type for clone
            return clone;
        }

    }
}
