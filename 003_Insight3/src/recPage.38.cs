/*
 * Wires up a medical record page: it tags controls with descriptions, jumps to and highlights a
 * field's control, handles assorted button, tab and timer events, and holds per-field state. Field
 * state lives in FieldContainer objects, kept in fid order inside MedCompExpando's thread-safe
 * list. addFields builds those containers from field, page and F9s arrays and numbers the tab
 * order page by page. focusOnFieldControl first searches fieldWrapFidSortedList; when that fails,
 * it uses the expando's containers to switch to a tab that holds the field and searches again.
 * Several static fields are shared by every recPage instance.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using System.Threading;
using System.Threading.Tasks;

using System.ComponentModel;
using Microsoft.Win32;
using normeto.libs;
using System.Drawing;
using Callaren;
using Google.Authenticator;

using System.Text;
using System.Xml.Serialization;

using System.Dynamic;
using System.Collections.Concurrent;

using normeto.opti.utilities;
using VelteRix;

namespace Insight3
{
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        #region fields ..................................................................

        /// <summary>
        /// These fields are static, like the ones below, so each value is shared by every recPage
        /// instance rather than kept per page; changing one affects all open pages.
        /// </summary>
        public static int gridSpacing = 26;
        public static int lineThickness = 1;
        private static List<Control> editRecsSelectedFields = new List<Control>();

        private static bool sendtobackclicked = false;
        private static int sendToBackTabIndex = 5000;

        #endregion .....................................................................

        #region Form properties ...................................

        public void correctControlsPreProc()
        {
        }

        /// <summary>
        /// Runs once controls exist. It gives the fixed header controls descriptive ControlTags,
        /// then labels every control of each field with that field's best description, and finally
        /// enables and tags a button found through an F9s lookup.
        /// </summary>
        public void correctControlsPostProc()
        {
            this.mcsCompleteCB.Tag = new NORMETOControl.ControlTag("Record Completed");
            providerCmbBx.Tag = new NORMETOControl.ControlTag("Provider");
            mrStartDateTimeTB.Tag = new NORMETOControl.ControlTag("Start DateTime");
            mrEndDateTimeCB.Tag = new NORMETOControl.ControlTag("End DateTime Set");
            mrEndDateTimePicker.Tag = new NORMETOControl.ControlTag("End DateTime");

            if (NORMETOArray.NotNullOrEmpty(fields))
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    Field field = fields[i];
                    if (ValneVo.NotNullOrEmpty(field.ctrlList))
                    {
                        // When a field's best description is empty, its controls are skipped and
                        // keep whatever Tag they already had.
                        string desc = field.getBestDesc();
                        if (string.IsNullOrEmpty(desc))
                            continue;

                        for (int j = 0; j < field.ctrlList.Count; j++)
                        {
                            Control tempCtrl = field.ctrlList[j];
                            NORMETOControl.ControlTag cTag = null;
                            object origTag = null;
                            // A Tag that is not a ControlTag is set aside so it is not lost when
                            // the Tag is replaced. An existing ControlTag is reused and only its
                            // description changes, so its other data is kept.
                            if (tempCtrl.Tag != null && !(tempCtrl.Tag is NORMETOControl.ControlTag))
                            {
                                origTag = tempCtrl.Tag;
                            }
                            else if (tempCtrl.Tag != null && tempCtrl.Tag is NORMETOControl.ControlTag)
                            {
                                cTag = (NORMETOControl.ControlTag)tempCtrl.Tag;
                            }

                            if (cTag != null)
                                cTag.description = desc;
                            else
                                cTag = new NORMETOControl.ControlTag(desc);

                            // After this runs, the original Tag object is reachable only through
                            // origTagObj on the new ControlTag.
                            if (origTag != null)
                                cTag.origTagObj = origTag;

                            tempCtrl.Tag = cTag;
                        }
                    }
                }
            }

            // Builds a search key with fid 0 and the value row "", "CP", "Family History". It then
            // takes the first entry of the sorted f9s list that F9s.CompareVals reports equal to
            // that key; the matching entry's fid is what locates the button.
            F9s f9s = new F9s(0, new string[][] { new string[] { "", "CP", "Family History" } });
            F9s matchingF9s = ValneVo.SearchList_GetFirstMatching(f9s, ((UISettings)ctrlWrap.parentColl.uiSettings).f9sListValsSorted, F9s.CompareVals());
            if(matchingF9s != null)
            {
                recPage fieldParent = (recPage)ctrlWrap.originalCtrl;
                FieldWrapper fieldWrap = null;
                // Looks up the wrapper for that fid inside this page's TabControl1 and returns it
                // through the out parameter; the null check below covers the case where nothing
                // comes back.
                MedComp.getFieldWrap(((UISettings)ctrlWrap.parentColl.uiSettings).fieldArr, fieldParent.TabControl1, null, matchingF9s.fid, null, null, null, "bt", out fieldWrap);
                if(fieldWrap != null)
                {
                    // Only a Button is enabled and tagged; a wrapper holding any other kind of
                    // control is left as it is.
                    if (fieldWrap.ctrl != null && fieldWrap.ctrl is Button)
                    {
                        Button buttonCtrl = (Button)fieldWrap.ctrl;
                        buttonCtrl.Enabled = true;
                        buttonCtrl.Tag = new NORMETOControl.ControlTag("Family History");
                    }
                }
            }
        }

        /// <summary>
        /// Calls saveAuto before building the upload task, so the save runs first. It then gathers
        /// the invoice view for the current location and the company, and runs a Ccd_Task that
        /// uploads the summary-of-care document for this acctid. The current employee id is passed
        /// in two positions of the task data.
        /// </summary>
        private void uploadSocCcdMI_Click(object sender, EventArgs e)
        {
            saveAuto(null, null);
            normeto.libs.NORMETOAdmin cniAdmin = normeto.libs.NORMETOAdmin.Admin;
            Invoice_View invoiceView = cniAdmin.getInvoiceView(cniAdmin.locid);
            normeto.libs.Company company = cniAdmin.AppDataCont.getCompany(false, false);

            Ccd_Task myCCD_Task = new Ccd_Task(false);
            Ccd_Task.TaskData ccdTaskData = new Ccd_Task.TaskData(Ccd_Task.uploadSummaryOfCareCcdToPatientPortal
                                                                  , null, Ccd_Task.TaskTypeEnum.UploadSummaryOfCareCcdToPatientPortal, true, null, normeto.libs.NORMETOAdmin.Admin.locid
                                                                  , normeto.libs.NORMETOAdmin.Admin.getCurrentEmpid(), normeto.libs.NORMETOAdmin.Admin.currentEmp
                                                                  , normeto.libs.NORMETOAdmin.Admin.getCurrentEmpid(), acctid
                                                                  , invoiceView, company
                                                                  );
            myCCD_Task.runTask(ccdTaskData);

        }

        #endregion .................................................
        #region button14_Click_1 ...........................
        private void button14_Click_1(object sender, EventArgs e)
        {
        }
        #endregion .....................................

        #region useCLX_CheckedChanged .............................
        /// <summary>
        /// Calls the concise-option handler with null EventArgs, so both check boxes share one code
        /// path.
        /// </summary>
        private void useCLX_CheckedChanged(object sender, EventArgs e)
        {
            useABBConcise_CheckedChanged(sender,null);
        }
        #endregion ........................................

        #region gbSPrx ParentChanged ...................
        /// <summary>
        /// button12 is shown only while the gbSPrx group box sits directly on a TabPage; moving the
        /// box to any other parent hides the button.
        /// </summary>
        private void gbSPrx_ParentChanged(object sender,EventArgs e)
        {
            button12.Visible = this.gbSPrx.Parent is TabPage;
        }
        #endregion ......................................

        #region
        /// <summary>
        /// Holds a CLGridField together with one of its rows as a single object.
        /// </summary>
        private class cltag
        {
            public CLGridField field;
            public DataGridViewRow current_row;

            public cltag(CLGridField _clgf, DataGridViewRow _current_row)
            {
                field = _clgf;
                current_row = _current_row;
            }
        }

        public class UploadInfo
        {
            public string fileLocation;
            public string description;
            public int empid;
            public int locid;
        }


        /// <summary>
        /// Holds a value table together with the number it belongs to; the constructor stores the
        /// array reference it is given.
        /// </summary>
        public class MachineFieldsMemory
        {
            public int mac_int_num;
            public string[][] vals;

            public MachineFieldsMemory(int _mac_int_num, string[][] _vals)
            {
                mac_int_num = _mac_int_num;
                vals = _vals;
            }
        }
        #endregion

        #region Various clicks ......................
        /// <summary>
        /// Runs the button command whose key row is "", "CP", "Email Portal Info". This is the same
        /// row shape that correctContlsPostProc uses for its family history lookup.
        /// </summary>
        private void btnQKEmail_Click(object sender, EventArgs e)
        {
            runButtonCommands(new string[] { "", "CP", "Email Portal Info" }, 0, null);
        }
        #endregion ..................................

        #region btnNotes_Click ...........................
        /// <summary>
        /// Opens the comments window for the current account without blocking; Show returns at
        /// once, so this handler does not wait for the window.
        /// </summary>
        private void btnNotes_Click(object sender, EventArgs e)
        {
            Callaren.viewComments vc = new Callaren.viewComments(admin, acctid);
            vc.Show();
        }
        #endregion .......................................


        #region tabControl1_MouseDown ...................
        /// <summary>
        /// On a right click, finds the tab whose header rectangle holds the pointer and shows the
        /// context menu of panel3's child at the same index. This relies on tab i matching
        /// panel3.Controls[i]. Other buttons do nothing, and any exception, such as an index past
        /// panel3's child count, is swallowed.
        /// </summary>
        private void tabControl1_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {	// figure out which tab contains the right-click
                    for (int i = 0; i < tabControl1.TabCount; i++)
                    {
                        if (tabControl1.GetTabRect(i).Contains(e.Location))
                        {
                            if (this.panel3.Controls[i].ContextMenu != null)
                            {
                                this.panel3.Controls[i].ContextMenu.Show(tabControl1, e.Location);
                            }
                            // Stops at the first tab that contains the point, whether or not a
                            // menu was shown.
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion .......................................
        /// <summary>
        /// Orders controls in reading order: by top edge first, then by left edge. Example: a
        /// control at (40, 10) sorts before one at (5, 30) because 10 &lt; 30; two controls at the
        /// same point compare equal.
        /// </summary>
        private class ControlSort : IComparer<Control>
        {
            public int Compare(Control a, Control b)
            {
                if (a.Location.Y != b.Location.Y)
                    return (a.Location.Y > b.Location.Y) ? 1 : -1;
                else if (a.Location.X != b.Location.X)
                    return (a.Location.X > b.Location.X) ? 1 : -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Property bag describing a label to draw; every value is set after the parameterless
        /// constructor.
        /// </summary>
        public class DrawLabel
        {
            public System.Drawing.Font font { get; set; }
            public string text { get; set; }
            public System.Drawing.Color foreColor { get; set; }
            public System.Drawing.Point location { get; set; }
            public int tabIndex { get; set; }
            public DrawLabel() { }
        }


        #region medical rec code

        #region Focus

        /// <summary>
        /// Finds the control bound to fid and, depending on the flags, focuses, highlights and
        /// scrolls to it. It returns early when the fid-sorted wrapper list is empty or there is no
        /// tab control. When no control can be found, it shows a warning that names the fid.
        /// </summary>
        public void focusOnFieldControl(object sender, int fid, bool focus, bool scrollTo, bool highlight)
        {
            if (!ValneVo.NotNullOrEmpty(fieldWrapFidSortedList)
                || tabControl1 == null
                || tabControl1.TabPages == null && tabControl1.TabPages.Count < 1)
                return;

            // Removes the previous highlight overlay first, so at most one highlight made here is
            // on screen at a time.
            if (highlightCtrl != null && highlightCtrl.Parent != null)
                highlightCtrl.Parent.Controls.Remove(highlightCtrl);

            // A temporary wrapper around a new Field that carries only the fid serves as the
            // search key for the fid comparer.
            FieldWrapper fieldWrap = new FieldWrapper(new Field(fid));
            FieldWrapper matchingFieldWrap = ValneVo.SearchList_GetFirstMatching(fieldWrap, fieldWrapFidSortedList, FieldWrapper.GetFidComparer());

            // Fallback when the first lookup fails: the expando's container for this fid lists the
            // pages the field is placed on.
            if (matchingFieldWrap == null && mcExpando != null && ((MedCompExpando)mcExpando).container != null)
            {
                FieldContainer fieldContainer = null;
                // The container list is shared and guarded by its LockObj, so the search runs
                // under that lock; only the found reference is used after the lock is released.
                lock (((MedCompExpando)mcExpando).container.LockObj)
                {
                    if (ValneVo.NotNullOrEmpty(((MedCompExpando)mcExpando).container.List))
                    {
                        fieldContainer = ((MedCompExpando)mcExpando).container.List.Where<FieldContainer>((FieldContainer c) => c.fid == fid).FirstOrDefault<FieldContainer>();
                    }
                }

                if (fieldContainer != null && ValneVo.NotNullOrEmpty(fieldContainer.pages))
                {
                    foreach (FieldPage fieldPage in fieldContainer.pages)
                    {
                        // Pages outside the tab range are skipped. Each valid page is selected and
                        // the same fid lookup runs again. The loop stops at the first page where a
                        // wrapper with a non-null control turns up; if none does, the last valid
                        // page stays selected.
                        if (fieldPage.page >= 0 && fieldPage.page < this.tabControl1.TabPages.Count)
                        {
                            this.tabControl1.SelectedIndex = fieldPage.page;
                            FieldWrapper fieldWrapper = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(fieldWrap, this.fieldWrapFidSortedList, FieldWrapper.GetFidComparer());
                            if (fieldWrapper != null && fieldWrapper.ctrl != null)
                            {
                                matchingFieldWrap = fieldWrapper;
                                break;
                            }
                        }
                    }
                }
            }

            if (matchingFieldWrap != null)
            {
                Control control = matchingFieldWrap.ctrl;
                if (focus)
                    NORMETOControl.focusOnControl(control);
                if (highlight)
                    NORMETOControl.highlightControl(control, out highlightCtrl);
                if (scrollTo)
                {
                    // Scrolling is done by the nearest TabPage ancestor; a control with no TabPage
                    // above it is not scrolled.
                    TabPage firstParentControlOfType = NORMETOControl.getFirstParentControlOfType<TabPage>(control);
                    if (firstParentControlOfType != null)
                        firstParentControlOfType.ScrollControlIntoView(control);
                }

                // Focus returns to the caller's control after the field is handled. So with focus
                // set and a Control as sender, the sender ends up focused, and the field keeps
                // only the highlight and scroll position.
                if (sender != null && sender is Control)
                {
                    Control myC = (Control)sender;
                    myC.Focus();
                }
            }
            else
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("The current medical record template is missing a required field.").Append(Environment.NewLine);
                builder.Append("It is recommended that you contact GarteLix support to correct this issue.").Append(Environment.NewLine);
                builder.Append("If you feel comfortable editing medical record templates, you can add the field yourself.").Append(Environment.NewLine).Append(Environment.NewLine);
                builder.Append("--------Field Info--------").Append(Environment.NewLine);
                builder.Append("FID: ").Append(fid).Append(Environment.NewLine);

                CustomMessageBox.ShowBox("Warning", builder.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Per-field state for one fid: its type, current value, earlier values, the Field
        /// definition, the pages it is placed on, its F9s entry, and one control per page index.
        /// Containers are ordered and found by fid through CompareFid.
        /// </summary>
        public class FieldContainer : IDisposable
        {
            public int fid;
            public Field.FieldType type;
            public Dictionary<int, Control> fieldControls = new Dictionary<int, Control>();
            public object value;
            public object oldValues;
            public bool draw;
            public Field field;
            public List<FieldPage> pages;
            public F9s f9s;
            [NonSerialized()]
            private static IComparer<FieldContainer> FidComparer;

            #region public methods ...................................

            /// <summary>
            /// Registers the control shown on a page; Dictionary.Add throws if that page index is
            /// already registered. Any earlier values already collected are copied into the new
            /// control at once, so a control added after AddOldValue calls still gets the history.
            /// </summary>
            public void AddControl(int pageIndex, Control control)
            {
                fieldControls.Add(pageIndex, control);
                if (oldValues != null)
                    AddOldValuesToControl(control);
            }


            /// <summary>
            /// For textBoxCustom fields, only the first value is kept, stored as the raw object
            /// with no date. Every other type builds a list of (date, text) pairs; a value that is
            /// not a string is stored as null text.
            /// </summary>
            public void AddOldValue(DateTime date, object value)
            {
                if (this.type == Field.FieldType.textBoxCustom)
                {
                    if (this.oldValues == null)
                        this.oldValues = value;
                    return;
                }

                if (this.oldValues == null)
                {
                    this.oldValues = new List<Tuple<DateTime, string>>();
                }
                List<Tuple<DateTime, string>> list = (List<Tuple<DateTime, string>>)this.oldValues;
                list.Add(new Tuple<DateTime, string>(date, value as string));
            }

            /// <summary>
            /// Pushes earlier values into a control. A CLGridField receives them only when it is
            /// empty: its Text is set from oldValues as a string. Then a leading row whose first
            /// Date-named column is blank is removed, unless that row is the new-row placeholder.
            /// Other supported controls get one entry per stored pair.
            /// </summary>
            public void AddOldValuesToControl(Control control)
            {
                if (control != null)
                {
                    if (control is CLGridField)
                    {
                        normeto.libs.GridField gridField = (CLGridField)control;
                        if (gridField.isEmpty())
                        {
                            control.Text = oldValues as string;
                            CLGridField gf = (CLGridField)control;
                            
                            foreach (DataGridViewColumn dgvc in gf.Columns)
                            {
                                if (dgvc.Name.Contains("Date"))
                                {
                                    if (gf.Rows.Count > 0)
                                        if (string.IsNullOrEmpty(gf.Rows[0].Cells[dgvc.Name].EditedFormattedValue.ToString()))
                                        {
                                            try
                                            {
                                                if (!gf.Rows[0].IsNewRow)
                                                    gf.Rows.RemoveAt(0);
                                            } 
                                            catch (Exception) { }
                                        }
                                        
                                    // Only the first column whose name contains "Date" is checked,
                                    // whether or not a row was removed.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (Tuple<DateTime, string> item in (oldValues as List<Tuple<DateTime, string>>))
                        {
                            DateTime date = item.Item1;
                            string txt = item.Item2;

                            // List text boxes and numeric up-downs get one line per pair: the date
                            // in month/day/year form, a space, then the stored text.
                            // DatedGridField takes the date and text separately. Any other control
                            // type ignores the history.
                            if (control is NORMETOListTextBox)
                            {
                                ((normeto.libs.NORMETOListTextBox)control).addOldData(new System.Text.StringBuilder().Append(normeto.libs.NORMETOAdmin.displayDate(date, "MM/dd/yyyy")).Append(' ').Append(txt).ToString());
                            }
                            else if (control is normeto.libs.NORMETONumericUpDown)
                            {
                                ((normeto.libs.NORMETONumericUpDown)control).addOldData(new System.Text.StringBuilder().Append(normeto.libs.NORMETOAdmin.displayDate(date, "MM/dd/yyyy")).Append(' ').Append(txt).ToString());
                            }
                            else if (control is normeto.libs.DatedGridField)
                            {
                                ((normeto.libs.DatedGridField)control).addOldData(date, txt);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Releases the field definition, every page entry, and every control along with its
            /// child controls, then sets the references to null.
            /// </summary>
            public void Dispose()
            {
                BasicUtilities.Dispose(field);
                field = null;

                if (ValneVo.NotNullOrEmpty(pages))
                {
                    foreach (FieldPage page in pages)
                    {
                        BasicUtilities.Dispose(page);
                    }
                }
                pages = null;

                if (fieldControls != null)
                {
                    foreach (Control control in fieldControls.Values)
                    {
                        BasicUtilities.Dispose_Control_DisposeSubControls(control);
                        BasicUtilities.Dispose(control);
                    }
                }
                fieldControls = null;
            }

            /// <summary>
            /// Returns the field's text followed by ", " and the type, or just the type when there
            /// is no field.
            /// </summary>
            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();
                if(field != null)
                {
                    builder.Append(field.ToString());
                }

                if (builder.Length > 0)
                    builder.Append(", ");
                builder.Append(type);

                return builder.ToString();
            }
            #region comparers ............................................

            /// <summary>
            /// Creates one comparer on first use and caches it in a static field shared by every
            /// container; it orders containers by fid, ascending, through int.CompareTo.
            /// </summary>
            public static IComparer<FieldContainer> CompareFid()
            {
                if (FidComparer == null)
                {
                    FidComparer = new ComparerClasses.CompareFid();
                }
                return FidComparer;
            }

            public class ComparerClasses
            {
                public class CompareFid : IComparer<FieldContainer>
                {
                    public int Compare(FieldContainer a, FieldContainer b)
                        => CompareStatic(a, b);

                    public static int CompareStatic(FieldContainer a, FieldContainer b)
                    {
                        return a.fid.CompareTo(b.fid);
                    }
                }
            }


            #endregion ...................................................
            #endregion ...............................................
        }





        /// <summary>
        /// Dynamic wrapper over a MedComp whose FieldContainer list is kept sorted by fid in a
        /// thread-safe list, so lookups can use the fid comparer. A delegate stored as a
        /// container's value can be called as a dynamic member named after that fid.
        /// </summary>
        public sealed class MedCompExpando : DynamicObject, IDisposable
        {
            public MedComp medComp;
            public List_ThreadSafe<FieldContainer> container = new List_ThreadSafe<FieldContainer>();

            private ISynchronizeInvoke syncronzeInvoke;

            #region constructor & destructor (dispose) ...............................

            public MedCompExpando(ISynchronizeInvoke value = null, MedComp mc = null)
            {
                this.syncronzeInvoke = value;
                this.medComp = mc;        
            }

            /// <summary>
            /// Disposes every container while holding the list's LockObj, so threads that also take
            /// that lock cannot touch the list during disposal. It then drops the list and the
            /// MedComp reference.
            /// </summary>
            public void Dispose()
            {
                medComp = null;

                if(container != null)
                {
                    lock (container.LockObj)
                    {
                        if (ValneVo.NotNullOrEmpty(container.List))
                        {
                            foreach (FieldContainer fieldContainer in container.List)
                            {
                                BasicUtilities.Dispose(fieldContainer);
                            }
                        }
                    }
                }

                container = null;
            }

            #endregion ...............................................................

            /// <summary>
            /// Creates a new container for fid on every call and inserts it at its sorted position,
            /// so two calls with the same fid give two containers. Only non-null arguments are
            /// stored, and fp is appended to the page list, which may be the fps list itself. When
            /// both fps and field are given, the field's default page becomes the first entry's
            /// page; for example, pages 2 then 5 give default_page 2.
            /// </summary>
            public void Add(int fid, Field.FieldType? type, object val = null, Field field = null, List<FieldPage> fps = null, F9s f9s = null, FieldPage fp = null)
            {
                FieldContainer fieldContainer = null;
                if (fieldContainer == null)
                {
                    fieldContainer = new FieldContainer();
                    fieldContainer.fid = fid;
                    container.insertSorted(fieldContainer, FieldContainer.CompareFid());
                } 
                if (type.HasValue)
                    fieldContainer.type = (Field.FieldType)type;
                if (val != null)
                    fieldContainer.value = val;
                if (field != null)
                    fieldContainer.field = field;
                if (fps != null)
                    fieldContainer.pages = fps;
                if (fp != null)
                {
                    if (fieldContainer.pages != null)
                        fieldContainer.pages.Add(fp);
                    else
                        fieldContainer.pages = new List<FieldPage>() { fp };
                }
                if (f9s != null)
                    fieldContainer.f9s = f9s;
                if (fps != null && field != null)
                    fieldContainer.field.default_page = fps[0].page;
            }

            /// <summary>
            /// Adds a container for each field placed on at least one page, then numbers the tab
            /// order page by page. Fields with no page entry are dropped; picturelist fields get a
            /// container but no tab position.
            /// </summary>
            public void addFields(Field[] fields, FieldPage[] pages, F9s[] f9s, bool editMode)
            {
                // Filled in the loop below before the parallel pass starts, and only read by the
                // workers; Contains on it is a linear scan.
                ConcurrentBag<int> tbOrderFids = new ConcurrentBag<int>();
                foreach (Field field in fields)
                {
                    // Each field's page entries, and its first F9s with the same fid, are found by
                    // linear scans, so the cost grows with fields times pages.
                    List<FieldPage> list = pages.Where((FieldPage p) => p.fid == field.fid).ToList<FieldPage>();
                    if (list != null && list.Count != 0)
                    {
                        if (field.type != Field.FieldType.picturelist)
                        {
                            tbOrderFids.Add(field.fid);
                        }

                        F9s f9s2 = f9s.FirstOrDefault((F9s f) => f.fid == field.fid);

                        Add(field.fid, new Field.FieldType?(field.type), null, field, list, f9s2, null);
                    }
                }
                // The degree of parallelism follows the admin's MaxDegreeOfParallelism when it has
                // a value; otherwise the Parallel default applies.
                ParallelOptions parallelOptions = new ParallelOptions();
                int? maxDegreeOfParallelism = NORMETOAdmin.Admin.MaxDegreeOfParallelism;
                if (maxDegreeOfParallelism != null)
                {
                    parallelOptions.MaxDegreeOfParallelism = maxDegreeOfParallelism.Value;
                }

                // Page entries are grouped by page number, and each group is numbered on its own
                // worker. Example: if page 0 holds fids 10, 11 (picturelist) and 12 in that order,
                // 10 gets index 1 and 12 gets index 2, while 11 keeps its existing index.
                Parallel.ForEach(pages.GroupBy((FieldPage fp) => fp.page), parallelOptions, delegate (IGrouping<int, FieldPage> group)
                {
                    createTabOrder((from fp in @group
                                    where tbOrderFids.Contains(fp.fid)
                                    select fp).ToArray<FieldPage>());
                });
            }

            /// <summary>
            /// Numbers the given entries 1, 2, 3 and so on in array order, writing each position
            /// into the entry's index.
            /// </summary>
            private void createTabOrder(FieldPage[] pages)
            {
                for (int i = 0; i < pages.Count<FieldPage>(); i++)
                {
                    pages[i].index = i + 1;
                }
            }

            /// <summary>
            /// Lets a dynamic call use a field id as the member name. The name is parsed as an int
            /// and the container with that fid is found; if its value is a Delegate, it is invoked
            /// with the call's arguments and its return value becomes the result. A non-numeric
            /// name makes int.Parse throw; any other miss falls back to DynamicObject, which
            /// reports the member as not handled.
            /// </summary>
            public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
            {
                FieldContainer fieldContainer = new FieldContainer();
                fieldContainer.fid = int.Parse(binder.Name);
                FieldContainer fieldContainer2 = this.container.search_getFirstMatching(fieldContainer, FieldContainer.CompareFid(), null);
                if (fieldContainer2 != null && fieldContainer2.value is Delegate)
                {
                    Delegate @delegate = fieldContainer2.value as Delegate;
                    result = @delegate.DynamicInvoke(args);
                    return true;
                }
                return base.TryInvokeMember(binder, args, out result);
            }
        }






        #region Remove any Fields on Current Tab that aren't in current Series


        /// <summary>
        /// True when the MedComp's date falls on the same calendar day as editDate. The time of day
        /// is ignored, and a null editDate is compared against DateTime's default date.
        /// </summary>
        private bool jg(MedCompExpando m)
		{
			return m.medComp.date.Value.Date == editDate.GetValueOrDefault().Date;
		}
		#endregion

		public partial class MedRecDataPointer
		{
			public string str;
			public Nullable<DateTime> dateTime;

			/// <summary>
			/// A pointer built from text alone chains to the two-argument constructor with no date.
			/// </summary>
			public MedRecDataPointer(string str) : this(str, null) { }
		}
        

        #region Timer

        /// <summary>
        /// Shows the time elapsed since startTime as minutes:seconds, folding hours into minutes.
        /// Example: 1 h 5 min 7 s shows as 65:07.
        /// </summary>
        private void jh(object s,EventArgs ev)
        {
            TimeSpan ts = DateTime.Now - this.startTime;
            this.txtPageTimer.Text = string.Format("{0:0}:{1:00}", (ts.Hours * 60) + ts.Minutes, ts.Seconds);
        }
        #endregion Timer

        #region showDetailedForm
        /// <summary>
        /// Decides whether a container can be shown. It needs a visible field whose default page is
        /// not -1 and is below TabCount, at least one control, and a type not listed in
        /// ignoreFieldTypes.
        /// </summary>
        bool jk(FieldContainer f)
        {
            return (f != null
                && f.field != null
                && f.fieldControls != null
                && f.field.visible
                && f.field.default_page != -1
                && f.field.default_page < this.TabControl1.TabCount
                && f.fieldControls.Count > 0
                && !this.ignoreFieldTypes.Contains(f.field.type));
        }
        #endregion

        #region noahTimer_Tick
        /// <summary>
        /// Ignores its argument and runs noahTimerCheck.
        /// </summary>
        void jl(object e)
        {
            noahTimerCheck();
        }
        #endregion
        #endregion
	}
}
