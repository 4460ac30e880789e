/*
 * A grid for listing participants: each row holds an Informant flag, name parts, a relationship
 * picked from a sorted list, a phone number split into area code and number, and address columns.
 * Columns are built in setup, which the constructor calls except in the designer. Grid data errors
 * are cancelled instead of reported.
 */
using normeto.libs;
using normeto.opti.utilities;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Callaren
{
    public class ParticipantGridField : GridField
    {
        public ParticipantGridField()
        {
            if (!RensaFen.DesignMode())
                setup();
        }

        public override void setup()
        {
            // Without NORMETOAdmin.Admin no columns are added. Columns appear in the order they are
            // added.
            if (NORMETOAdmin.Admin != null)
            {
                base.setup();

                List<serialDataGridViewColumn> cols = new List<serialDataGridViewColumn>();
                // Informant is a checkbox column; the other columns are text apart from the
                // relationship dropdown.
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CHECKBOX, 75, "Informant", "Informant", "", true));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "Title", "Title"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "First", "First"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "Middle", "Middle"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "Last", "Last"));
                // The relationship choices come from getRelationshipCcdTextSortedList, so the
                // dropdown lists them in sorted order.
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "REL2", "Relation", SelectableItem.getRelationshipCcdTextSortedList().ToArray(), true));
                // The key "Phone" is shown under the text "Area Code", and "Phone2" (below) under
                // "Phone".
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 50, "Phone", "Area Code"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "Phone2", "Phone"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 100, "Address1", "Address1"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 50, "Address2", "Address2"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "City", "City"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "State", "State"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "Zip", "Zip"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "Country", "Country"));
                foreach (serialDataGridViewColumn col in cols)
                    addserialDGVC(col);
            }
        }

        /// <summary>
        /// Cancels data errors without calling the base method, so no DataError event or default
        /// error dialog results, for example when a stored relation is not among the dropdown
        /// items.
        /// </summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }
    }
}
