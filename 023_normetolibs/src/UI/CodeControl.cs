/*
 * Gives combo boxes a balloon tooltip that describes the selected code once the mouse rests over
 * the box. init_ComboBox stores a timer and a tooltip in the box's ControlTag and hooks MouseMove.
 * Each mouse move restarts the 600 ms timer. When it ticks, the caption is built from the selected
 * SelectableItem or Code, or from the matching column of a DataTable data source, and the tooltip
 * is shown or turned off. The timer's Tag points back to the combo box, which is how the tick
 * handler finds the box and its ControlTag.
 */
using normeto.opti.utilities;
using DORSAREN;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace normeto.libs.UI {
    public class CodeControl {
        /// <summary>
        /// Must be called before the tooltip works. The timer and tooltip are created here, and
        /// both event handlers check that they exist before using them.
        /// </summary>
        public static void init_ComboBox(ComboBox cmbBx) {
            if (cmbBx == null) return;
            // A Tag that holds some other kind of object is left alone, and no tooltip is
            // attached.
            if (cmbBx.Tag != null && !(cmbBx.Tag is NORMETOControl.ControlTag)) return;
            NORMETOControl.ControlTag cntrlTag; 
            if (cmbBx.Tag != null && cmbBx.Tag is NORMETOControl.ControlTag) cntrlTag = (NORMETOControl.ControlTag)cmbBx.Tag;
            else cmbBx.Tag = cntrlTag = new NORMETOControl.ControlTag();
            cntrlTag.toolTip_timer = new Timer();
            // The timer carries its combo box in Tag, so the shared static tick handler knows
            // which box to describe.
            cntrlTag.toolTip_timer.Tag = cmbBx;
            cntrlTag.toolTip_timer.Interval = 600;
            cntrlTag.toolTip = new ToolTip();
            cntrlTag.toolTip_timer.Tick += comboBox_ControlTag_Timer_Tick;
            cntrlTag.toolTip.UseFading = true;
            cntrlTag.toolTip.UseAnimation = true;
            cntrlTag.toolTip.IsBalloon = true;
            cntrlTag.toolTip.ShowAlways = true;
            // The balloon stays for 5 seconds, waits 1 second before showing, and has no delay
            // before it reappears.
            cntrlTag.toolTip.AutoPopDelay = 5000;
            cntrlTag.toolTip.InitialDelay = 1000;
            cntrlTag.toolTip.ReshowDelay = 0;
            cmbBx.MouseMove += comboBox_MouseMove;
        }

        /// <summary>
        /// Fires once the mouse has paused for 600 ms. The timer is stopped at the end, so it fires
        /// once per pause.
        /// </summary>
        private static void comboBox_ControlTag_Timer_Tick(object sender, EventArgs e) {
            if (sender == null || !(sender is Timer)) return;
            Timer t = (Timer)sender;
            if (t.Tag == null || !(t.Tag is ComboBox)) return;
            ComboBox cmbBx = (ComboBox)t.Tag;
            if (cmbBx.Tag == null || !(cmbBx.Tag is NORMETOControl.ControlTag)) return;
            NORMETOControl.ControlTag cntrlTag = (NORMETOControl.ControlTag)cmbBx.Tag;
            if (cntrlTag.toolTip == null) return;
            string title = null, caption = null;
            comboBox_Get_ToolTipText(cmbBx, out title, out caption);
            // With no caption the tooltip is turned off, so an empty selection shows nothing.
            if (!String.IsNullOrEmpty(caption)) {
                cntrlTag.toolTip.Active = true;
                cntrlTag.toolTip.ToolTipTitle = title;
                cntrlTag.toolTip.SetToolTip(cmbBx, caption);
            }else cntrlTag.toolTip.Active = false;
            cntrlTag.toolTip_timer.Stop();
        }

        /// <summary>
        /// Both outputs start as null and stay null when nothing describes the selection.
        /// </summary>
        private static void comboBox_Get_ToolTipText(ComboBox cmbBx, out string title, out string caption) {
            title = null; caption = null;
            if (cmbBx == null) return;
            SelectableItem si = null;
            Code cd = null;
            // The checks run in order: a selected SelectableItem, then a selected Code, then a
            // non-empty DataTable data source.
            if (cmbBx.SelectedItem != null && cmbBx.SelectedItem is SelectableItem) 
                si = (SelectableItem)cmbBx.SelectedItem;
            else if (cmbBx.SelectedItem != null && cmbBx.SelectedItem is Code) 
                cd = (Code)cmbBx.SelectedItem;
            else if (cmbBx.DataSource != null && cmbBx.DataSource is DataTable && ((DataTable)cmbBx.DataSource).NotNullOrEmpty()) {
                DataColumn dC_SelectableItem = null, dC_Code = null;
                DataTable dT_combBxDS = (DataTable)cmbBx.DataSource;
                // Only the first column whose type is SelectableItem or Code is used. The loop
                // stops at the first match of either type.
                foreach (DataColumn dC in dT_combBxDS.Columns) {
                    if (dC.DataType.Equals(typeof(SelectableItem))) {
                        dC_SelectableItem = dC;
                        break; 
                    } else if (dC.DataType.Equals(typeof(Code))) {
                        dC_Code = dC;
                        break; 
                    }
                }
                // Gets the value in the found column for the current selection through
                // NORMETOComboBox.getDataRowValueForSelectedItem.
                if (dC_SelectableItem != null) si = DORSAREN.NORMETOComboBox.getDataRowValueForSelectedItem<SelectableItem>(cmbBx, dC_SelectableItem.ColumnName);
                else if (dC_Code != null) cd = DORSAREN.NORMETOComboBox.getDataRowValueForSelectedItem<Code>(cmbBx, dC_Code.ColumnName);
            }
            StringBuilder sb_title = new StringBuilder(), sb_caption = new StringBuilder();
            // The caption lists only the non-empty parts, one per line. For example, code "A1" and
            // text "Example" with no system give "Code: A1", a newline, then "Description:
            // Example".
            if (si != null) {
                if (!String.IsNullOrEmpty(((SelectableObject)si).Code)) sb_caption.Append("Code: ").Append(((SelectableObject)si).Code);
                if (!String.IsNullOrEmpty(si.Text)) {
                    if (sb_caption.Length > 0) sb_caption.Append(Environment.NewLine);
                    sb_caption.Append("Description: ").Append(si.Text);
                }
                if (!String.IsNullOrEmpty(((SelectableObject)si).CodingSystem)) {
                    if (sb_caption.Length > 0) sb_caption.Append(Environment.NewLine);
                    sb_caption.Append("Code System: ").Append(((SelectableObject)si).CodingSystem);
                }
            } else if (cd != null) {
                if (!String.IsNullOrEmpty(cd.CodeStr)) sb_caption.Append("Code: ").Append(cd.CodeStr);
                if (!String.IsNullOrEmpty(cd.Description)) {
                    if (sb_caption.Length > 0) sb_caption.Append(Environment.NewLine);
                    sb_caption.Append("Description: ").Append(cd.Description);
                }
                if (!String.IsNullOrEmpty(cd.CodeSystem)) {
                    if (sb_caption.Length > 0) sb_caption.Append(Environment.NewLine);
                    sb_caption.Append("Code System: ").Append(cd.CodeSystem);
                }
            }
            if (sb_title.Length > 0) title = sb_title.ToString();
            if (sb_caption.Length > 0) caption = sb_caption.ToString();
        }

        /// <summary>
        /// Restarts the countdown on every move, so the tooltip only updates after the pointer
        /// stops.
        /// </summary>
        private static void comboBox_MouseMove(object sender, MouseEventArgs e) {
            if (sender == null || !(sender is ComboBox)) return;
            ComboBox cmbBx = (ComboBox)sender;
            if (cmbBx.Tag == null || !(cmbBx.Tag is NORMETOControl.ControlTag)) return;
            NORMETOControl.ControlTag cntrlTag = (NORMETOControl.ControlTag)cmbBx.Tag;
            if (cntrlTag.toolTip == null || cntrlTag.toolTip_timer == null) return;
            // Stop followed by Start resets the timer, so the full 600 ms starts again from this
            // move.
            cntrlTag.toolTip_timer.Stop();
            cntrlTag.toolTip_timer.Start();
        }
    }
}
