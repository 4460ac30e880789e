/*
 * Carries work through the queue-based tasks. CalculatePatient_QueueItem brings a patient acctid
 * and its prepared data retrieval container to calculate_patients or
 * patient_calculate_generateQrdaCat1. AddPatientResultToTotal_QueueItem brings the finished
 * PatientResult to calculate_addPatientResultToTotal.
 */
using System.Collections.Concurrent;
using System.Xml.Schema;
using System.Xml.Serialization;

using static normeto.libs.CQM.EnumTypes_CQM;
using static normeto.libs.MassPatientDataQuery;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public partial class Calculator_Task : NORMETOTask
    {
        public class CalculatePatient_QueueItem : QueueItem 
        {
            public int acctid;
            public PatientDataContainer_ValvaRel.PatientDataRetrievalContainer patDataRetrievalCont;

            public CalculatePatient_QueueItem(int acctid, PatientDataContainer_ValvaRel.PatientDataRetrievalContainer patDataRetrievalCont) : base(false)
            {
                this.acctid = acctid;
                this.patDataRetrievalCont = patDataRetrievalCont;
            }
        }

        public class AddPatientResultToTotal_QueueItem : QueueItem
        {
            /// <summary>
            /// May be null when the calculation failed; the totals worker then logs it as an
            /// invalid result.
            /// </summary>
            public PatientResult patResult;

            public AddPatientResultToTotal_QueueItem(PatientResult patResult) : base(false)
            {
                this.patResult = patResult;
            }
        }
    }
}
