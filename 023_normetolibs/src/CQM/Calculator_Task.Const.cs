/*
 * Lists the kinds of work a Calculator_Task can be given. TaskData carries one of them, and
 * calculate and generateQrdaCat1Ccds set the queue-based kinds for the worker tasks they start.
 */
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;

using normeto.libs;
using normeto.libs.Analytics;
using static normeto.libs.MassPatientDataQuery;
using normeto.opti.utilities;

using static normeto.opti.utilities.RensaFen;
using CYDERO;
using VelteRix;

using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    public partial class Calculator_Task : NORMETOTask
    {
        public enum TaskType
        {
            Calculate,
            Calculate_Patients,
            Calculate_AddPatientResultToTotal,
            GenerateQrdaCat3Ccd,
            GenerateQrdaCat1Ccds,
            GenerateQrdaCat1Ccds_Patient
        }
    }
}
