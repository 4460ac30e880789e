/*
 * Groups procedure codes recorded for one patient and service date, keyed by POS and EMR patient
 * ids; each nested entry adds a quantity, an id and a modifiers string.
 */
namespace normeto.opti.renlato
{
    using System;
    public class InterfaceProcedure : WebBase
    {
        public int? patientIdPOS;
        public int? patientIdEMR;
        public DateTime? serviceDate;
        public int? doctorAssociateID;
        public int? associateID;
        public IntProcCodes[] procedureCodes;
        #region Nested type: IntProcCodes
        public class IntProcCodes
        {
            public string procedureCode;
            public int? quantity;
            public int? procedureId;
            public string procedureCodeModifiers;
        }
        #endregion
    }
}
