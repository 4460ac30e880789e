/*
 * Groups diagnosis codes for one patient and service date, keyed by POS and EMR patient ids; each
 * nested entry pairs a code with a quantity and id.
 */
namespace normeto.opti.renlato
{
    using System;
    public class InterfaceDiagnosis : WebBase
    {
        public int? patientIdPOS;
        public int? patientIdEMR;
        public DateTime? serviceDate;
        public int? doctorAssociateID;
        public int? associateID;
        public IntDiagCodes[] diagnosisCodes;
        #region Nested type: IntDiagCodes
        public class IntDiagCodes
        {
            public string diagnosisCode;
            public int? quantity;
            public int? diagnosisId;
        }
        #endregion
    }
}
