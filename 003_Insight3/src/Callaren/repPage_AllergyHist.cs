/*
 * Opens a window whose only content is a full-size, gridded list view filled with the account's
 * drug allergies.
 */
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>The patient's allergy history: every drug allergy on file, with its status.</summary>
    public class repPage_AllergyHist : Form
    {
        public repPage_AllergyHist(NORMETOAdmin admin, int acctid)
        {
            Text = "Allergy History";
            ListView allergies = new ListView();
            allergies.Dock = DockStyle.Fill;
            allergies.FullRowSelect = true;
            allergies.GridLines = true;
            Controls.Add(allergies);
            ClientSize = new Size(700, 400);
            StartPosition = FormStartPosition.CenterParent;
            // Filling is left to drugallergyWrapper.populateListView, which receives only the list
            // view and the account id.
            drugallergyWrapper.populateListView(allergies, acctid);
        }
    }
}
