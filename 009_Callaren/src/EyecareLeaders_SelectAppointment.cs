/*
 * A modal picker that lists Schedule appointments with a message above them and returns the one
 * the user chooses. The constructor fills the list from the apptList it is given. The caller reads
 * DialogResult and then selectedAppt. Both double-clicking a row and pressing Select run the same
 * check on the first selected row, store its Schedule, set OK and close. Closing any other way
 * leaves DialogResult at Cancel and selectedAppt null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
    public partial class EyecareLeaders_SelectAppointment : Form
    {
        #region Data
            private List<Schedule> apptList = null;
            /// <summary>
            /// The result for the caller; it is meaningful only when DialogResult is OK.
            /// </summary>
            public Schedule selectedAppt = null;
        #endregion 

        #region Constructors
            public EyecareLeaders_SelectAppointment(string message, List<Schedule> apptList)
            {
                TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
                InitializeComponent();
                this.apptList = apptList;
                // Set before any choice can be made, so closing the window without picking a row
                // reports Cancel.
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                // A null message is shown as an empty box.
                msg_rtb.Text = !string.IsNullOrEmpty(message) ? message : string.Empty;
                selectAppt_lv_load();
                TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
            }
            
            protected override void Dispose(bool disposing)
            {
                TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
                // The start and end TempLog entries bracket disposal, just as they bracket
                // construction.
                TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
            }
        #endregion 

        #region Methods
            #region Appointments View
                private void selectAppt_lv_load()
                {
                    selectAppt_lv.Items.Clear();
                    List<ListViewItem> lviList = null;
                    string[] temp = null;
                    ListViewItem tempLvi = null;
                    // A null or empty apptList leaves the list empty, and the user can then only
                    // cancel.
                    if (ValneVo.NotNullOrEmpty(apptList))
                    {
                        foreach (Schedule f in apptList)
                        {
                            temp = new string[3];
                            temp[0] = f.eclImwVisitId;
                            DateTime? tempDt = f.getDateTime();
                            // Appointments without a date and time get an empty cell rather than a
                            // formatted "MM/dd/yyyy h:mm tt" value.
                            temp[1] = tempDt.HasValue ? tempDt.Value.ToString("MM/dd/yyyy h:mm tt") : string.Empty;
                            // Concatenating with "" turns a null value into an empty cell instead
                            // of failing.
                            temp[2] = f.eclImwApptData + "";
                            tempLvi = new ListViewItem(temp);
                            // The Tag carries the Schedule back to the click handlers, which
                            // return it through selectedAppt.
                            tempLvi.Tag = f;
                            ValneVo.Add(ref lviList, tempLvi);
                        }
                    }
                    if (ValneVo.NotNullOrEmpty(lviList)) selectAppt_lv.Items.AddRange(lviList.ToArray());
                }

                private void selectAppt_lv_DoubleClick(object sender, EventArgs e)
                {
                    if (selectAppt_lv.SelectedItems != null && selectAppt_lv.SelectedItems.Count >= 1 && selectAppt_lv.SelectedItems[0].Tag != null && selectAppt_lv.SelectedItems[0].Tag is Schedule)
                    {
                        Schedule tempAppt = (Schedule)selectAppt_lv.SelectedItems[0].Tag;
                        selectedAppt = tempAppt;
                        // Setting OK before Close is what tells the caller that selectedAppt holds
                        // a choice.
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        Close();
                    }
                }

                private void select_btn_Click(object sender, EventArgs e)
                {
                    // A click with no row selected does nothing and the form stays open.
                    if (selectAppt_lv.SelectedItems != null && selectAppt_lv.SelectedItems.Count >= 1 && selectAppt_lv.SelectedItems[0].Tag != null && selectAppt_lv.SelectedItems[0].Tag is Schedule)
                    {
                        Schedule tempAppt = (Schedule)selectAppt_lv.SelectedItems[0].Tag;
                        selectedAppt = tempAppt;
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        Close();
                    }
                }
            #endregion      
        #endregion   
    }
}
