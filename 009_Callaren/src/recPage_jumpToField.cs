/*
 * Shows a single shared "Jump To Field" window that lists record-page sections as bold header rows
 * with their fields beneath, and moves focus to a field on the attached page when its row is
 * double-clicked. The static show method creates the window on the UI thread on first use and
 * later retargets and raises the same window. A closing handler and the static clear method both
 * drop the shared reference, so the next show builds a fresh window. The header and field rows
 * come from one static list, built lazily under a lock and reused by every instance. Each list
 * entry pairs display text with an optional field id; the id is handed to the page's focus call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using CNI_Interface;
using NORMETO_Interface;
using normeto.libs;
using VelteRix;
using normeto.opti.utilities;

namespace Callaren
{
    /// <summary>
    /// Form holding one details-view list of fields; the page it acts on is set through setMembers,
    /// and the window itself is normally reached through the static show and clear methods.
    /// </summary>
    public class recPage_jumpToField : Form
    {
        #region static private
        /// <summary>
        /// Guards the shared window reference in show and clear, so two callers cannot each see
        /// null and create two windows.
        /// </summary>
        private static readonly object jumpToFieldFormLockObj = new object();
        /// <summary>
        /// The one live window, or null when none exists or the last one was closed or cleared.
        /// </summary>
        private static recPage_jumpToField jumpToFieldForm = null;
        /// <summary>
        /// Guards the lazy build of the shared row list in get_listViewItemWrapList.
        /// </summary>
        private static readonly object listViewItemWrapList_lockObj = new object();
        /// <summary>
        /// Rows shared by every window; null until the first reload builds it, then kept for the
        /// life of the process.
        /// </summary>
        private static List<recPage_jumpToField.ListViewItemWrapper> listViewItemWrapList = null;
        #endregion static private

        #region public class
        /// <summary>
        /// One list row: a Header row carries only text, while a Field row also carries the id
        /// passed to the page's focus call.
        /// </summary>
        public class ListViewItemWrapper
        {
            #region private members
            /// <summary>
            /// Decides both the font used in fieldLv_reload and whether a double-click acts on the
            /// row.
            /// </summary>
            public recPage_jumpToField.ListViewItemWrapper.ItemType itemType;
            public string text;
            /// <summary>
            /// Nullable because header rows have no field; only the two-argument constructor sets
            /// it.
            /// </summary>
            public int? fid;
            #endregion private members



            #region constructor
            /// <summary>
            /// Header constructor: fid stays null, so double-clicking this row does nothing.
            /// </summary>
            public ListViewItemWrapper(string text)
            {
                this.itemType = recPage_jumpToField.ListViewItemWrapper.ItemType.Header;
                this.text = text;
            }
            /// <summary>
            /// Field constructor: the id is stored as given, and the list's ids are all negative.
            /// </summary>
            public ListViewItemWrapper(string text, int fid)
            {
                this.itemType = recPage_jumpToField.ListViewItemWrapper.ItemType.Field;
                this.text = text;
                this.fid = fid;
            }
            #endregion constructor
            #region enum
            /// <summary>
            /// The two row kinds; fieldLv_reload styles only these two values.
            /// </summary>
            public enum ItemType
            {
                Header, Field
            }
            #endregion enum
        }
        #endregion public class

        #region private members
        /// <summary>
        /// Per-window lock taken by the closing handler.
        /// </summary>
        private readonly object lockObj = new object();
        /// <summary>
        /// Page that receives focus requests; a double-click does nothing while it is null.
        /// </summary>
        private IRecPage recPage;
        #endregion private members



        #region constructor
        /// <summary>
        /// Builds the controls only: no page is set, no closing handler is hooked and the list is
        /// not filled, so a window made this way shows no rows.
        /// </summary>
        public recPage_jumpToField()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            InitializeComponent();

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        /// <summary>
        /// Runs the designer setup through this() first, then sets the page, hooks closing and
        /// fills the list, in that order.
        /// </summary>
        public recPage_jumpToField(IRecPage recPage) : this()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            this.setMembers(recPage);

            // Without this hook a window closed by the user would stay in the static reference,
            // and show would try to reuse a closed form.
            this.FormClosing += this_FormClosing;

            // Fills the list once at construction; later show calls only swap the page and do not
            // reload, which is enough because the rows come from a static list that never changes.
            this.init();

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        #endregion constructor

        #region static public
        /// <summary>
        /// Entry point for opening the window; it can be called from any thread because the form
        /// work is marshalled to the main page control's UI thread.
        /// </summary>
        public static void show(IRecPage recPage)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            // A null page is ignored and no window is created or raised.
            if (recPage == null)
            {
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(1)"));
                return;
            }

            // The lock is held across a synchronous UI-thread call, so the check for null and the
            // creation or reuse happen as one step.
            lock (jumpToFieldFormLockObj)
            {
                // First call creates and shows a window bound to this page; later calls point the
                // existing window at the new page, make it visible, restore it if minimized and
                // bring it to front.
                if (jumpToFieldForm == null)
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate { jumpToFieldForm = new recPage_jumpToField(recPage); jumpToFieldForm.Show(); }));
                else UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate { jumpToFieldForm.setMembers(recPage); jumpToFieldForm.Visible = true; if (jumpToFieldForm.WindowState.Equals(FormWindowState.Minimized)) jumpToFieldForm.WindowState = FormWindowState.Normal; jumpToFieldForm.BringToFront(); }));
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(2)"));
        }
        /// <summary>
        /// Closes and forgets the shared window, if any; calling it when no window exists does
        /// nothing.
        /// </summary>
        public static void clear()
        {
            // The whole close runs on the UI thread, and the lock is taken there, inside the
            // invoked delegate.
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
            {
                lock (jumpToFieldFormLockObj)
                {
                    if (jumpToFieldForm == null)
                        return;
                    // The handler is removed before Close so it does not run during this close;
                    // removal matches because a delegate to the same static method compares equal
                    // to the one added in the constructor.
                    jumpToFieldForm.FormClosing -= this_FormClosing;
                    jumpToFieldForm.Close();
                    // Clears the reference here, because the unhooked closing handler no longer
                    // does it.
                    jumpToFieldForm = null;
                }
            }));
        }
        #endregion static public

        #region private instance
        /// <summary>
        /// Static so the static clear method can unsubscribe it; it learns which window is closing
        /// from the sender.
        /// </summary>
        private static void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            // Any sender that is not this form type leaves the shared reference unchanged.
            if (sender == null || !(sender is recPage_jumpToField))
            {
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(1)"));
                return;
            }

            recPage_jumpToField jumpToFieldForm = (recPage_jumpToField)sender;
            // The local name hides the static field, so the static one is reached through the
            // class name below.
            lock (jumpToFieldForm.lockObj)
            {
                // Only the window currently held as shared is forgotten; a different instance
                // closing leaves a newer shared window in place.
                if (jumpToFieldForm == recPage_jumpToField.jumpToFieldForm) recPage_jumpToField.jumpToFieldForm = null;
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(2)"));
        }
        #endregion private instance

        #region private methods
        /// <summary>
        /// Only swaps the page; the rows stay as they are, and later double-clicks go to the new
        /// page.
        /// </summary>
        private void setMembers(IRecPage recPage)
        {
            this.recPage = recPage;
        }
        /// <summary>
        /// Setup step run by the page-taking constructor after the page is set; it only loads the
        /// rows.
        /// </summary>
        private void init()
        {
            fieldLv_reload();
        }

        /// <summary>
        /// Rebuilds the list view from the shared rows: it empties the view, makes one ListViewItem
        /// per row with the row as its Tag, and adds them all in one AddRange call.
        /// </summary>
        private void fieldLv_reload()
        {
            #region get list
            List<recPage_jumpToField.ListViewItemWrapper> listViewItemWrapList = this.get_listViewItemWrapList();
            #endregion get list



            #region clear listview
            // Cleared before the empty check, so an empty or missing row list leaves the view
            // blank instead of keeping stale rows.
            this.fieldLv.Items.Clear();
            #endregion clear listview
            #region build items to add
            // Returns early when the shared list is null or empty.
            if (!ValneVo.NotNullOrEmpty(listViewItemWrapList)) return;
            String[] texts = null;
            ListViewItem item = null;
            ListViewItem.ListViewSubItem listViewSubItem;
            List<ListViewItem> itemList = null;
            foreach (recPage_jumpToField.ListViewItemWrapper listViewItemWrapper in listViewItemWrapList)
            {
                texts = new String[] { listViewItemWrapper.text };
                item = new ListViewItem(texts);
                // Set to false so the font given to the sub-item is drawn, instead of the
                // item-wide style being applied to it.
                item.UseItemStyleForSubItems = false;
                listViewSubItem = item.SubItems[0];
                // Header rows are drawn bold and field rows regular, both Arial 10; a row of any
                // other kind keeps the default font.
                if (listViewItemWrapper.itemType.Equals(ListViewItemWrapper.ItemType.Header)) listViewSubItem.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);
                else if (listViewItemWrapper.itemType.Equals(ListViewItemWrapper.ItemType.Field)) listViewSubItem.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular);
                // The Tag links the visible item back to its row, and the double-click handler
                // reads the kind and id from it.
                item.Tag = listViewItemWrapper;
                ValneVo.Add(ref itemList, item);
            }
            #endregion build items to add
            #region add items
            // itemList starts null and is filled through ValneVo.Add by reference; the range is
            // added only when it ended up with items.
            if (ValneVo.NotNullOrEmpty(itemList)) this.fieldLv.Items.AddRange(ValneVo.ToArray(itemList));
            #endregion add items
        }
        /// <summary>
        /// Acts on the first selected item, so with FullRowSelect a double-click anywhere on a row
        /// targets that row.
        /// </summary>
        private void fieldLv_DoubleClick(Object sender, EventArgs e)
        {
            // Returns when no page is attached or nothing is selected.
            if (this.recPage == null || this.fieldLv.SelectedItems.Count < 1) return;
            ListViewItem item = this.fieldLv.SelectedItems[0];
            if (item.Tag == null || !(item.Tag is recPage_jumpToField.ListViewItemWrapper)) return;
            recPage_jumpToField.ListViewItemWrapper listViewItemWrapper = (recPage_jumpToField.ListViewItemWrapper)item.Tag;
            // Header rows and rows without an id return here, so double-clicking a section title
            // does nothing.
            if (!listViewItemWrapper.itemType.Equals(ListViewItemWrapper.ItemType.Field) || !listViewItemWrapper.fid.HasValue) return;
            // Passes this window, the row's field id and three true flags to the page, which moves
            // focus to that field.
            recPage.focusOnFieldControl(this, listViewItemWrapper.fid.Value, true, true, true);
        }
        /// <summary>
        /// Returns the shared row list, building it on the first call; every later call returns the
        /// same list object.
        /// </summary>
        private List<recPage_jumpToField.ListViewItemWrapper> get_listViewItemWrapList()
        {
            // The lock makes only one caller build the list, while others wait and then get the
            // finished list.
            lock (listViewItemWrapList_lockObj)
            {
                // The build runs once; the list is assigned before it is filled, but other callers
                // cannot see it until the lock is released.
                if (listViewItemWrapList == null)
                {
                    listViewItemWrapList = new List<recPage_jumpToField.ListViewItemWrapper>();
                    #region general
                    // Add order is display order: each header row is followed by the field rows
                    // under it until the next header.
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("General"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Procedure Grid", -163));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Intervention Grid", -184));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Problem Grid", -100));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Vital Sign Grid", -164));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Diagnostic Study Grid", -212));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Device Grid", -219));
                    #endregion general
                    #region Medication
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Medications"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Documentation of Current Medications", -187));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Reason Current Medications Not Documented", -172));
                    #endregion Medication
                    #region Closed Referral Loop
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Closing Referral Loop"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Referral Type", -142));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Consultation Report Type", -143));
                    #endregion Closed Referral Loop
                    #region Tobacco Use
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Tobacco Use"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Smoking Status Grid", -165));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Tobacco Use", -147));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Tobacco Non-User", -145));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Tobacco Use Screening", -138));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Tobacco Use Cessation Counseling", -144));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Tobacco Use Screening - Reason Not Done", -146));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Tobacco Use Cessation Counseling - Reason Not Done", -191));
                    #endregion Tobacco Use
                    #region Macular Edema
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Macular Exam Findings"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Macular Exam Performed", -34));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Physical Findings Of Macula", -36));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Macular Exam Findings Present Type", -171));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Macular Exam Findings Absent Type", -179));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Level Of Severity Of Retinopathy Findings Type", -35));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Macular Exam - Reason Not Done", -148));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Macular Exam - Findings Communicated"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Physical Findings Of Macula Communicated", -38));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Level Of Severity Of Retinopathy Findings Communicated", -39));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Macular Exam Findings Present Type Communicated", -189));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Macular Exam Findings Absent Type Communicated", -190));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Level Of Severity Of Retinopathy Findings Type Communicated", -188));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Reason Macular Edema Findings Present Not Communicated", -182));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Reason Macular Edema Findings Absent Not Communicated", -186));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Reason Level of Severity of Retinopathy Findings Not Communicated", -183));
                    #endregion Macular Edema
                    #region Retinal Eye Exam
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Retinal or Dilated Exam"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Retinal or Dilated Eye Exam Type", -55));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Retinal or Dilated Eye Exam - Negative Finding", -174));
                    #endregion Retinal Eye Exam
                    #region Cup to Disk
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Cup to Disk"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Cup to Disk Ratio - Right Eye", -43));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Cup to Disk Ratio - Left Eye", -50));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Cup to Disc Ratio - Reason Not Done", -175));
                    #endregion Cup to Disk
                    #region Optic Disc Exam for Structural Abnormalities
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Optic Disc Exam for Structural Abnormalities"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Optic Disc Exam for Structural Abnormalities - Right Eye", -93));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Optic Disc Exam for Structural Abnormalities - Right Eye - Result", -170));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Optic Disc Exam for Structural Abnormalities - Left Eye", -92));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Optic Disc Exam for Structural Abnormalities - Left Eye - Result", -169));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Optic Disc Exam for Structural Abnormalities - Reason Not Done", -176));
                    #endregion Optic Disc Exam for Structural Abnormalities
                    #region BMI
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("BMI"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("BMI", -18));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("BMI - Reason Not Done", -177));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("BMI Percentile", -178));
                    #endregion BMI
                    #region Blood Pressure for Adult
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Blood Pressure"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Diastolic Blood Pressure", -20));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Systolic Blood Pressure", -19));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Diastolic Blood Pressure - Reason Not Taken", -213));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Systolic Blood Pressure - Reason Not Taken", -214));
                    #endregion Blood Pressure for Adult
                    #region Counseling
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Counseling"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Counseling for Nutrition", -180));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Counseling for Physical Activity", -181));
                    #endregion Counseling
                    #region HbA1c Lab
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("HbA1c Lab"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("HbA1c Lab Test Result", -192));
                    #endregion HbA1c Lab
                    #region Dental
                    // Same ids as the earlier Blood Pressure group (-20, -19, -213, -214), so
                    // these rows focus the same fields as the ones above.
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Blood Pressure"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Diastolic Blood Pressure", -20));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Systolic Blood Pressure", -19));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Reason Diastolic Blood Pressure Not Taken", -213));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Reason Systolic Blood Pressure Not Taken", -214));
                    #endregion Dental
                    #region Depression 12-18
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Depression"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Depression Screening", -216));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Depression Screening Result", -217));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Reason Depression Screening Not Done", -218));
                    #endregion Depression 12-18
                    #region Older
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Elderly"));
                    listViewItemWrapList.Add(new recPage_jumpToField.ListViewItemWrapper("Fall Screening", -215));
                    #endregion Older

                }
            }
            // Returns the shared list itself, so a caller that changed it would change the rows
            // for every window.
            return listViewItemWrapList;
        }
        #endregion private methods

        #region component

        /// <summary>
        /// Disposes the designer components only when called with disposing true, then lets the
        /// base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            // components is null unless the designer created it, so the check avoids a null
            // dereference.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Method for DESIGNER support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_jumpToField));
            this.fieldLv = new System.Windows.Forms.ListView();
            this.fieldDescCol = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // fieldLv
            // 
            this.fieldLv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fieldLv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fieldDescCol});
            this.fieldLv.FullRowSelect = true;
            this.fieldLv.GridLines = true;
            this.fieldLv.Location = new System.Drawing.Point(0, 0);
            this.fieldLv.Name = "fieldLv";
            this.fieldLv.Size = new System.Drawing.Size(584, 461);
            this.fieldLv.TabIndex = 0;
            this.fieldLv.UseCompatibleStateImageBehavior = false;
            this.fieldLv.View = System.Windows.Forms.View.Details;
            this.fieldLv.DoubleClick += new System.EventHandler(this.fieldLv_DoubleClick);
            // 
            // fieldDescCol
            // 
            this.fieldDescCol.Text = "Field Description";
            this.fieldDescCol.Width = 546;
            // 
            // recPage_jumpToField
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 461);
            this.Controls.Add(this.fieldLv);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(600, 500);
            this.Name = "recPage_jumpToField";
            this.Text = "Jump To Field";
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer container released in Dispose; InitializeComponent never assigns it, so it
        /// stays null here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Single-column details list showing the rows; its double-click is wired to
        /// fieldLv_DoubleClick in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ListView fieldLv;
        private System.Windows.Forms.ColumnHeader fieldDescCol;

        #endregion component
    }
}
