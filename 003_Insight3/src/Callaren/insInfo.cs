/*
 * Shows a read-only, scrollable text summary of a patient and the patient's insurances; the text
 * is built once in the constructor.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>The patient's insurance details: the patient and each insurance on file, in order.</summary>
    public class insInfo : Form
    {
        public insInfo(NORMETOAdmin admin, int acctid, Patient pat, Insurance[] insurances)
        {
            Text = "Insurance Details";
            StringBuilder sb = new StringBuilder();
            if (pat != null)
            {
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // A blank line separates the patient text from the insurance list below.
                sb.AppendLine(pat.getPatientInfo(false, true, false, out alAddWrap)).AppendLine();
            }
            // Null and empty arrays both show the no-insurance line. Null entries are skipped but
            // still use up a number, so {A, null, B} lists as "1. A" and "3. B".
            if (insurances == null || insurances.Length == 0)
                sb.AppendLine("No insurance on file.");
            else
                for (int i = 0; i < insurances.Length; i++)
                    if (insurances[i] != null)
                        sb.Append(i + 1).Append(". ").AppendLine(insurances[i].ToString());
            TextBox details = new TextBox();
            details.Multiline = true;
            details.ReadOnly = true;
            details.ScrollBars = ScrollBars.Vertical;
            details.Dock = DockStyle.Fill;
            details.Text = sb.ToString();
            Controls.Add(details);
            ClientSize = new Size(420, 300);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
