/*
 * Shows one HL7 prompt collection for a patient: header labels for the patient name and account,
 * whether all fields are verified and today's appointment, plus a list view with one or more rows
 * per prompt. set stores the collection and the tab page wrapper that every other method relies
 * on. refresh hands a RefreshCollection task to the form's Proc, passing this control and a
 * loading overlay, and does not call reload itself. reload fills the labels and the list.
 * Double-clicking a row opens the main page for that prompt, and Remove asks the owning form to
 * remove this control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class hl7_promptCtrl : UserControl
    {
        public HL7PromptCollection promptColl;
        public HL7PromptForm.TabPageWrapper tabPageWrap;

        /// <summary>
        /// Write-only; a null value is ignored and the current text is kept.
        /// </summary>
        public string NumberText { set { if ( value == null ) return; numberLbl.Text = value; } }

        public hl7_promptCtrl()
        {
            InitializeComponent();
        }
        public hl7_promptCtrl( HL7PromptCollection promptColl, HL7PromptForm.TabPageWrapper tabPageWrap ) : this()
        {
            set(promptColl, tabPageWrap);
        }
        public void set( HL7PromptCollection promptColl, HL7PromptForm.TabPageWrapper tabPageWrap )
        {
            this.promptColl   = promptColl;
            this.tabPageWrap  = tabPageWrap;
            // The number label is cleared here, so NumberText must be assigned after set for a
            // number to show.
            numberLbl.Text    = string.Empty;
        }
        public void enableControls( bool enable )
        {
            refreshBtn.Enabled = enable;
            removeBtn.Enabled = enable;
            promptLV.Enabled   = enable;
        }

        #region Refresh
        /// <summary>
        /// When the wrapper, form or Proc is missing it returns before disabling anything.
        /// Otherwise the controls stay disabled and the overlay stays in place after this method
        /// returns, since neither is undone here.
        /// </summary>
        public void refresh()
        {
            //check for null object references
            if ( tabPageWrap == null || tabPageWrap.promptForm == null || tabPageWrap.promptForm.Proc == null )
                return;

            //disable buttons so user doesnt press them during the refresh
            enableControls( false );

            //LoadingProgress Ctrl - filler ctrl used as a loading screen
            LoadingProgressCtrl loadingProgressCtrl= new LoadingProgressCtrl();
                // Docked to fill and brought to the front, so the overlay covers the list and both
                // buttons.
                loadingProgressCtrl.Dock=DockStyle.Fill;
                this.Controls.Add( loadingProgressCtrl );
                loadingProgressCtrl.BringToFront();

            //create task data
            HL7PromptBundle.TaskData hl7TaskData = 
                new HL7PromptBundle.TaskData( new List<HL7PromptBundle.TaskData.TaskType> { HL7PromptBundle.TaskData.TaskType.RefreshCollection },
                promptColl, new List<object>{tabPageWrap.promptForm, this, loadingProgressCtrl} );

            //run task
            tabPageWrap.promptForm.Proc.runTask( hl7TaskData, false );
        }
        #endregion

        #region Reload
        public void reload()
        {
            Patient            pat  = null;
            List<AuditLog_RecordAction.AddWrapper> tmpLogWrapperList = null;

            //Patient
            if ( NORMETOAdmin.Admin.patientSelectName( out pat, promptColl.acctid, out tmpLogWrapperList ) )
            {
                
                // Audit entries from the patient lookup are logged only when the lookup succeeds;
                // on failure the name label and tab title keep their previous text.
                AuditLog_RecordAction.convertAndAdd( tmpLogWrapperList, NORMETOAdmin.DataActionType.View, "Displaying Patient name", new List<NORMETOAdmin.SubDataType>{ NORMETOAdmin.SubDataType.Demographics } );
                AuditLog_RecordAction.AddWrapper dummy = null;

                // The audit wrapper from getName is discarded. For account 42 the text reads
                // "<name> (42)".
                StringBuilder sb = new StringBuilder().Append( pat.getName( out dummy ) ).Append(" (").Append( promptColl.acctid ).Append(")");
                patNameLbl.Text  = sb.ToString();

                // The tab title mirrors the patient label so tabs can be told apart.
                if ( tabPageWrap != null && tabPageWrap.tabPage != null )
                    tabPageWrap.tabPage.Text = sb.ToString();
            }

            //All Fields Verified
            int numIncomplete = 0;
            // With 3 incomplete fields the label reads "No, 3 left" in red.
            if ( HL7PromptCollection.isVerified( promptColl, out numIncomplete ) )
            {
                allFieldsVerifiedLbl.Text      = "Yes";
                allFieldsVerifiedLbl.ForeColor = Color.Green;
            }
            else
            {
                allFieldsVerifiedLbl.Text      = "No, " + numIncomplete + " left";
                allFieldsVerifiedLbl.ForeColor = Color.Red;
            }

            //Patient appointment today
            AuditLog_RecordAction.AddWrapper tmpLogWrapperList2 = null;
            Schedule apptToday = NORMETOAdmin.Admin.getApptToday( promptColl.acctid, out tmpLogWrapperList2 );
            if ( apptToday == null )
            {
                patApptLbl.Text = "No";
            }
            else
            {
                // The appointment lookup is audited only when an appointment was found.
                AuditLog_RecordAction.convertAndAdd( tmpLogWrapperList2, NORMETOAdmin.DataActionType.View, "Displayed date and time of Appointment", null, null );

                StringBuilder sb = new StringBuilder();
                    sb.Append( "Yes" );
                    // A time of 14:05 gives "Yes, at 2:05 PM"; with no time the label is just
                    // "Yes".
                    if ( apptToday.time.HasValue )
                        sb.Append(", at ").Append( apptToday.time.Value.ToString("h:mm tt") );
                patApptLbl.Text = sb.ToString();
            }

            reloadLV();
        }
        private void reloadLV()
        {
            // Cleared before the null and readiness checks, so a null or not-ready collection
            // leaves the list empty.
            promptLV.Items.Clear();

            if ( promptColl == null )
                return;

            List<ListViewItem> itemList = null;
            // The collection is locked while it is iterated; numLoop is passed by ref through
            // every prompt, so each prompt continues from the value the previous one left.
            lock( promptColl.lockObj )
            {
                if ( !HL7PromptCollection.isReady( promptColl ) )
                    return;
                
                int numLoop = 0;
                foreach ( HL7Prompt prompt in promptColl.list )
                {
                    List<ListViewItem> tmpList = null;
                    prompt.getListViewItems( ref tmpList, ref numLoop );
                    ValneVo.AddRange( ref itemList, tmpList );
                }
            }

            // The list view is filled only after the lock is released.
            promptLV.Items.AddRange( ValneVo.ToArray( itemList ) );
        }
        #endregion

        private void refreshBtn_Click( object sender, EventArgs e )
        {
            refresh();
        }
        private void removeBtn_Click( object sender, EventArgs e )
        {
            if ( tabPageWrap == null || tabPageWrap.promptForm == null )
                return;

            tabPageWrap.promptForm.removePromptCollCtrl( this );
        }
        private void promptLV_DoubleClick( object sender, EventArgs e )
        {
            // Requires a selected row, a form and a loadMainEH handler; only the first selected
            // row is used.
            if ( tabPageWrap == null || tabPageWrap.promptForm == null || promptLV.SelectedItems.Count < 1 || NORMETOAdmin.Admin.loadMainEH == null )
                return;

            ListViewItem selectedItem = promptLV.SelectedItems[0];
            // Rows whose Tag is not an HL7Prompt are ignored.
            if ( selectedItem.Tag == null || !( selectedItem.Tag is HL7Prompt ) )
                return;

            HL7Prompt prompt = (HL7Prompt)selectedItem.Tag;

            NORMETOAdmin.Admin.loadMainPage( new loadMainEventArgs( new LoadMainWrapper( tabPageWrap.promptForm, this, prompt ) ) );
        }
    }
}
