using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs.Import
{
    /// <summary>
    /// What every import wrapper (patient, insurance, appointment, location, employee...) offers, so
    /// that they can be paired, shown and saved alike.
    /// </summary>
    public interface DataWrapper
    {
        Import.ImportType ImportType { get; set; }

        /// <summary>
        /// A copy of the wrapper marked with importType.
        /// </summary>
        object Clone(Import.ImportType importType);

        bool Equals(DataWrapper other);

        /// <summary>
        /// Writes the wrapper's record (newData: the imported side, existing: the stored side) and
        /// records what was written in crystalDataIdentList.
        /// </summary>
        void Save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> crystalDataIdentList,
            ref NORMETOErrorTracker errorTracker, Import.ImportMethod importMethod);
    }
}
