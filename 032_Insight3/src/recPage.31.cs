/*
 * Finds and focuses the on-screen control drawn for a field id, builds the per-field records
 * behind the record page, and tags controls with readable descriptions once they are built.
 * Lookups first search fieldWrapFidSortedList by fid. On a miss they read the shared
 * MedCompExpando container, under its lock object, for the pages the field sits on. They then
 * select each valid tab in turn and search again, so a wrapper that appears once its page is
 * selected is still found. The nested MedCompExpando keeps FieldContainer records in fid order,
 * numbers each page's tab order, and lets dynamic calls run delegates stored against a fid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Dynamic;
using System.Collections.Concurrent;

using CNI_Interface;
using VelteRix;
using normeto.opti.utilities;
using normeto.libs;
using Admin = normeto.libs.NORMETOAdmin.Admin;

namespace Insight3
{
    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
    {
        public static int gridSpacing = 26;
        public static int lineThickness = 1;
        /// <summary>
        /// Static, so this list and the flags below are shared by every recPage instance rather
        /// than held per page.
        /// </summary>
        private static List<Control> editRecsSelectedFields = new List<Control>();
        private static bool sendtobackclicked = false;
        private static int sendToBackTabIndex = 5000;

        /// <summary>
        /// Acts only on Field-type prompts. When the prompt's field maps to a fid, that fid is
        /// located directly. Otherwise chief-complaint prompts either switch to a drug tab or
        /// gather candidate fields. The method ends by focusing the found control, or by warning
        /// when a required field could not be placed.
        /// </summary>
        public void goToHl7PromptLocation(HL7Prompt prompt)
        {
            if (prompt != null && tabControl1 != null && !(tabControl1.TabPages == null && tabControl1.TabPages.Count < 1))
            {
                if (prompt.infoType.Equals(HL7Prompt.InfoType.Field))
                {
                    // Set to true only on paths that actually search for fields. The
                    // chief-complaint sub-info path returns early, and a fid-less field that is
                    // not ChiefComplaint leaves it false, so neither shows the warning.
                    bool fidsNotFoundErrorMsg = false;
                    // move to the fid in the actual drawn pdoc_dpd
                    FieldWrapper searchFW = null;
                    FieldWrapper fw = null;
                    int? fid = HL7Prompt.getFidForField(prompt.field);
                    if (fid != null)
                    {
                        fidsNotFoundErrorMsg = true;
                        searchFW = new FieldWrapper(new Field((int)fid));
                        // The search wrapper carries only a fid, and the fid comparer matches on
                        // that alone.
                        fw = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(searchFW, fieldWrapFidSortedList, FieldWrapper.GetFidComparer());
                        if (fw == null)
                        {
                            FieldContainer fi = null;
                            // The container's list is scanned while holding its LockObj, so the
                            // scan does not overlap other code that takes the same lock.
                            lock (((MedCompExpando)mcExpando).container.LockObj) fi = ((IEnumerable<FieldContainer>)((MedCompExpando)mcExpando).container.List).Where(c => c.fid == fid).FirstOrDefault();
                            if (fi != null && ValneVo.NotNullOrEmpty<FieldPage>(fi.pages))
                            {
                                foreach (FieldPage page in fi.pages)
                                {
                                    // Pages stored with an index outside the current tab count are
                                    // skipped, so only existing tabs get selected.
                                    if (page.page < 0 || page.page >= tabControl1.TabPages.Count)
                                        continue;

                                    // The tab is selected before searching again. The first page
                                    // that yields a wrapper with a control wins, and later pages
                                    // are not tried. If none succeeds, the last valid page tried
                                    // stays selected.
                                    tabControl1.SelectedIndex = page.page;
                                    FieldWrapper fw2 = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(searchFW, fieldWrapFidSortedList, FieldWrapper.GetFidComparer());
                                    if (fw2 != null && fw2.ctrl != null)
                                    {
                                        fw = fw2;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        List<Field> ccFields = null;

                        // For this sub-type the method only switches tabs and never focuses a
                        // control. It returns whether or not a tab matched.
                        if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.ChiefComplaint))
                        {
                            if (tabControl1.TabPages == null || tabControl1.TabPages.Count < 1) return;
                            DataBean.MedRecSettings settings = DataBean.getMedRecSettings();
                            if (!ValneVo.NotNullOrEmpty<RecTabPage>(settings.recTabPageList)) return;
                            System.Windows.Forms.TabPage tabPage = null;
                            for (int i = 0; i < settings.recTabPageList.Count; i++)
                            {
                                RecTabPage rtp = settings.recTabPageList[i];
                                // Only entries flagged drug with a non-negative index are
                                // considered, in settings-list order. For example, with entries A
                                // (drug false) and B (drug true, index 2), only B's name is
                                // matched against tab Name or Text.
                                if (!rtp.drug || rtp.index < 0) continue;
                                for (int j = 0; j < tabControl1.TabPages.Count; j++)
                                {
                                    System.Windows.Forms.TabPage tp = tabControl1.TabPages[j];
                                    if (tp.Name.Equals(rtp.name) || tp.Text.Equals(rtp.name))
                                    {
                                        tabPage = tp;
                                        break;
                                    }
                                }
                                if (tabPage != null)
                                    break;
                            }
                            if (tabPage != null)
                                tabControl1.SelectedTab = tabPage;
                            return;
                        }

                        // Builds ccFields, the candidate chief-complaint fields, for the fid-less
                        // ChiefComplaint prompt.
                        if (prompt.field.Equals(HL7Prompt.Field.ChiefComplaint))
                        {
                            fidsNotFoundErrorMsg = true;
                            bool useCC = false;
                            // useCC becomes true when any service wrapper's XML holds a Settings
                            // element whose UseChiefComplaintTBs flag is true. The loop stops at
                            // the first such wrapper, and wrappers without XML or Settings are
                            // passed over.
                            if (ValneVo.NotNullOrEmpty<HL7PromptServiceWrapper>(prompt.serviceWrapList))
                            {
                                foreach (HL7PromptServiceWrapper hspw in prompt.serviceWrapList)
                                {
                                    if (hspw.hl7Service == null || string.IsNullOrEmpty(hspw.hl7Service.xml)) continue;
                                    string settings = CNIcomponent.getStrFromXML(hspw.hl7Service.xml, "Settings");
                                    if (string.IsNullOrEmpty(settings)) continue;
                                    useCC = CNIcomponent.getBoolFromXML(settings, "UseChiefComplaintTBs");
                                    if (useCC) break;
                                }
                            }
                            DataBean.MedRecSettings settings2 = DataBean.getMedRecSettings();
                            Field compareField = new Field();

                            if (useCC)
                            {
                                // Merges into ccFields, kept in fid order, every field whose text
                                // matches one of the chief-complaint search strings. The next loop
                                // does the same for description matches.
                                List<string> searchText = Field.getChiefComplaintSearchTextList();
                                foreach (var text in searchText)
                                {
                                    compareField.text = text;
                                    ValneVo.InsertListIntoSortedList(ref ccFields, ValneVo.SearchList_GetAllMatching<Field>(compareField, settings2.fieldListTextSorted, Field.CompareText()), Field.CompareFid(), false);
                                }
                                foreach (var text in searchText)
                                {
                                    compareField.desc = text;
                                    ValneVo.InsertListIntoSortedList(ref ccFields, ValneVo.SearchList_GetAllMatching<Field>(compareField, settings2.fieldListDescSorted, Field.CompareDesc()), Field.CompareFid(), false);
                                }
                                // Re-sorted by type because the following loop searches this list
                                // with the type comparer.
                                ValneVo.Sort(ref ccFields, Field.CompareType());
                                List<Field> foundFields = null;
                                // Keeps only candidates whose type is one of the text-box types.
                                // foundFields replaces ccFields, so when none match, ccFields is
                                // left empty and the fallback below runs.
                                List<Field.FieldType> ccTbList = Field.getFieldTypeTextBoxList();
                                foreach (var type in ccTbList)
                                {
                                    compareField.type = type;
                                    ValneVo.InsertListIntoSortedList(ref foundFields, ValneVo.SearchList_GetAllMatching<Field>(compareField, ccFields, Field.CompareType()), Field.CompareFid(), false);
                                }
                                ccFields = foundFields;
                            }
                            // Fallback, reached when useCC is false or no text-box candidate
                            // survived: takes every field whose type is in the chief-complaint
                            // type list from the type-sorted field list.
                            if (!ValneVo.NotNullOrEmpty<Field>(ccFields))
                            {
                                List<Field.FieldType> ccList = Field.getFieldTypeChiefComplaintList();
                                foreach (var type in ccList)
                                {
                                    compareField.type = type;
                                    ValneVo.InsertListIntoSortedList(ref ccFields, ValneVo.SearchList_GetAllMatching<Field>(compareField, settings2.fieldListTypeSorted, Field.CompareType()), Field.CompareFid(), false);
                                }
                            }

                        }
                        // Candidates are tried in fid order, each with the same wrapper-then-page
                        // search as above. The loop stops at the first candidate that yields a
                        // wrapper.
                        if (ValneVo.NotNullOrEmpty<Field>(ccFields))
                        {
                            foreach (Field ccField in ccFields)
                            {
                                searchFW = new FieldWrapper(new Field(ccField.fid));
                                fw = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(searchFW, fieldWrapFidSortedList, FieldWrapper.GetFidComparer());
                                if (fw == null)
                                {
                                    FieldContainer fi = null;
                                    lock (((MedCompExpando)mcExpando).container.LockObj) fi = ((IEnumerable<FieldContainer>)((MedCompExpando)mcExpando).container.List).Where(c => c.fid == ccField.fid).FirstOrDefault();
                                    if (fi != null && ValneVo.NotNullOrEmpty<FieldPage>(fi.pages))
                                    {
                                        foreach (FieldPage page in fi.pages)
                                        {
                                            if (page.page < 0 || page.page >= tabControl1.TabPages.Count)
                                                continue;

                                            tabControl1.SelectedIndex = page.page;
                                            FieldWrapper fw2 = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(searchFW, fieldWrapFidSortedList, FieldWrapper.GetFidComparer());
                                            if (fw2 != null && fw2.ctrl != null)
                                            {
                                                fw = fw2;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (fw != null)
                                    break;
                            }
                        }
                    }

                    // Only a found wrapper is focused. The warning lists the fid only when one was
                    // known, plus the description of the prompt's field.
                    if (fw != null)
                        NORMETOControl.focusOnControl(fw.ctrl);
                    else if (fidsNotFoundErrorMsg)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("The current medical record template is missing a required field.").Append(Environment.NewLine);
                        sb.Append("It is recommended that you contact GarteLix support to correct this issue.").Append(Environment.NewLine);
                        sb.Append("If you feel comfortable editing medical record templates, you can add the field yourself.").Append(Environment.NewLine).Append(Environment.NewLine);
                        sb.Append("--------Field Info--------").Append(Environment.NewLine);
                        if (fid != null) sb.Append("FID: ").Append(fid.Value.ToString()).Append(Environment.NewLine);
                        sb.Append("Field Type: ").Append(MeldeVo.GetEnumDescription(prompt.field)).Append(Environment.NewLine);
                        CustomMessageBox.ShowBox("Warning", sb.ToString());
                    }


                }
            }
        }

        /// <summary>
        /// Looks up one fid the same way as goToHl7PromptLocation, then applies focus, highlight
        /// and scrolling according to the flags. Unlike that method, it always warns when the fid
        /// cannot be placed.
        /// </summary>
        public void focusOnFieldControl(object sender, int fid, bool focus, bool scrollTo, bool highlight)
        {
            if (ValneVo.NotNullOrEmpty<FieldWrapper>(fieldWrapFidSortedList) && tabControl1 != null && !(tabControl1.TabPages == null && tabControl1.TabPages.Count < 1))
            {
                // The previous highlight overlay is detached first; highlightControl then stores
                // the new one through the ref argument.
                if (highlightCtrl != null)
                {
                    if (highlightCtrl.Parent != null)
                        highlightCtrl.Parent.Controls.Remove(highlightCtrl);
                }

                FieldWrapper searchFW = new FieldWrapper(new Field(fid));
                FieldWrapper fw = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(searchFW, fieldWrapFidSortedList, FieldWrapper.GetFidComparer());
                if (fw == null)
                {
                    FieldContainer fi = null;
                    lock (((MedCompExpando)mcExpando).container.LockObj) fi = ((IEnumerable<FieldContainer>)((MedCompExpando)mcExpando).container.List).Where(c => c.fid == fid).FirstOrDefault();
                    if (fi != null && ValneVo.NotNullOrEmpty<FieldPage>(fi.pages))
                    {
                        foreach (FieldPage page in fi.pages)
                        {
                            if (page.page < 0 || page.page >= tabControl1.TabPages.Count)
                                continue;

                            tabControl1.SelectedIndex = page.page;
                            FieldWrapper fw2 = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(searchFW, fieldWrapFidSortedList, FieldWrapper.GetFidComparer());
                            if (fw2 != null && fw2.ctrl != null)
                            {
                                fw = fw2;
                                break;
                            }
                        }
                    }
                }

                if (fw != null)
                {
                    Control ctrl = fw.ctrl;

                    if (focus)
                        NORMETOControl.focusOnControl(ctrl);
                    if (highlight)
                        NORMETOControl.highlightControl(ctrl, ref highlightCtrl);
                    if (scrollTo)
                    {
                        // Scrolling goes through the nearest TabPage ancestor, because that page
                        // is the scrollable container holding the control.
                        System.Windows.Forms.TabPage parentTab = NORMETOControl.getFirstParentControlOfType<System.Windows.Forms.TabPage>(ctrl);
                        if (parentTab != null)
                            parentTab.ScrollControlIntoView(ctrl);
                    }

                    // When the caller passes a Control as sender, focus ends on the sender. This
                    // happens even if focus was requested above, so the target is only highlighted
                    // or scrolled while the sender keeps the keyboard.
                    if (sender != null && typeof(Control).IsAssignableFrom(sender.GetType()))
                    {
                        Control ctrl1 = (Control)sender;
                        ctrl1.Focus();
                    }
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("The current medical record template is missing a required field.").Append(Environment.NewLine);
                    sb.Append("It is recommended that you contact GarteLix support to correct this issue.").Append(Environment.NewLine);
                    sb.Append("If you feel comfortable editing medical record templates, you can add the field yourself.").Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("--------Field Info--------").Append(Environment.NewLine);
                    sb.Append("FID: ").Append(fid).Append(Environment.NewLine);
                    CustomMessageBox.ShowBox("Warning", sb.ToString());
                }
            }
        }

        /// <summary>
        /// Saves the record first, so the summary-of-care task runs after the page's current edits
        /// are stored. It then builds task data from the uploadSummaryOfCareCcd action, the current
        /// location, the current employee, this account, the location's invoice view and the
        /// company, and runs the task.
        /// </summary>
        private void uploadSocCcdMI_Click(object sender, EventArgs e)
        {
            saveAuto(null, null);

            Invoice_View iv = Admin.getInvoiceView(Admin.locid);
            Company comp = Admin.AppDataCont.getCompany(false, false);

            Ccd_Task ccd = new Ccd_Task(false);
            Ccd_Task.TaskData ccdTD = new Ccd_Task.TaskData(
                new NORMETOTaskData.TaskAction(Ccd_Task.uploadSummaryOfCareCcd),
               null, Ccd_Task.TaskTypeEnum.SummaryOfCareCcd, true, null, Admin.locid, Admin.getCurrentEmpid(),
               Admin.currentEmp, Admin.getCurrentEmpid(), acctid, iv, comp);
            ccd.runTask(ccdTD);
        }
        /// <summary>
        /// Loads a picture panel for this account and turns its background image a quarter turn
        /// clockwise. RotateFlip changes the Image object in place, and the image is reassigned and
        /// the panel invalidated so it repaints.
        /// </summary>
        private void rotatePicRight(object sender, EventArgs e)
        {
            NORMETOPicPanel pic = new NORMETOPicPanel();
            pic.Init(acctid);
            Image img = pic.BackgroundImage;
            img.RotateFlip(RotateFlipType.Rotate90FlipNone);
            pic.BackgroundImage = img;
            pic.Invalidate();
        }
        /// <summary>
        /// Same as rotatePicRight, but Rotate270FlipNone turns the image a quarter turn
        /// counter-clockwise.
        /// </summary>
        private void rotatePicLeft(object sender, EventArgs e)
        {
            NORMETOPicPanel pic = new NORMETOPicPanel();
            pic.Init(acctid);
            Image img = pic.BackgroundImage;
            img.RotateFlip(RotateFlipType.Rotate270FlipNone);
            pic.BackgroundImage = img;
            pic.Invalidate();
        }

        /// <summary>
        /// Compares calendar dates only, so 09:00 and 17:30 on the same day match. A null editDate
        /// compares as the default DateTime's date. medComp.date must have a value, because reading
        /// Value on an empty nullable throws.
        /// </summary>
        private bool isMedCompOnEditDate(MedCompExpando m)
        {
            return m.medComp.date.Value.Date == editDate.GetValueOrDefault().Date;
        }

        /// <summary>
        /// True when any of the field's pages has the drug tab's index. If tp_drug is not among the
        /// tabs, IndexOf gives -1 and only a page stored as -1 would match.
        /// </summary>
        private bool isOnDrugPage(FieldContainer fi)
        {
            return fi.pages.Where(p => p.page == TabControl1.TabPages.IndexOf(tp_drug)).Count() > 0;
        }

        public void correctControlsPreProc()
        {

        }

        /// <summary>
        /// A container is drawable only when its field is visible and has controls. Its
        /// default_page must be a real tab: -1 or any value at or above TabCount is rejected. Its
        /// type must also not be in ignoreFieldTypes.
        /// </summary>
        private bool isDrawableFieldContainer(FieldContainer f)
        {
            return f != null && f.field != null && f.fieldControls != null &&
                f.field.visible && f.field.default_page != -1 && f.field.default_page < TabControl1.TabCount &&
                f.fieldControls.Count > 0 && !ignoreFieldTypes.Contains(f.field.type);
        }

        /// <summary>
        /// Matches the timer callback signature, whose state argument is unused, and forwards to
        /// noahTimerCheck.
        /// </summary>
        private void noahTimerCallback(object e)
        {
            noahTimerCheck();
        }

        /// <summary>
        /// Gives the fixed header controls fixed descriptions, then tags every field control with
        /// its field's best description. Finally it enables the button bound to a particular F9s
        /// value entry, if the template has one.
        /// </summary>
        public void correctControlsPostProc()
        {
            mcsCompleteCB.Tag = new NORMETOControl.ControlTag("Record Completed");
            providerCmbBx.Tag = new NORMETOControl.ControlTag("Provider");

            mrStartDateTimeTB.Tag = new NORMETOControl.ControlTag("Start DateTime");
            mrEndDateTimeCB.Tag = new NORMETOControl.ControlTag("End DateTime Set");
            mrEndDateTimePicker.Tag = new NORMETOControl.ControlTag("End DateTime");
            if (CNIArray.NotNullOrEmpty<Field>(fields))
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    Field field = fields[i];

                    // Fields without controls, or with an empty best description, leave their
                    // controls' tags untouched.
                    if (ValneVo.NotNullOrEmpty<Control>(field.ctrlList))
                    {
                        String description = field.getBestDesc();
                        if (String.IsNullOrEmpty(description))
                            continue;
                        for (int j = 0; j < field.ctrlList.Count; j++)
                        {
                            Control c = field.ctrlList[j];
                            NORMETOControl.ControlTag tag = null;
                            object origTag = null;
                            // A foreign tag is kept inside the new ControlTag, and an existing
                            // ControlTag is updated in place. For example, a Tag of "x" becomes
                            // ControlTag(description) with origTagObj "x", and a ControlTag tag
                            // only gets its description replaced.
                            if (c.Tag != null && !(c.Tag is NORMETOControl.ControlTag))
                                origTag = c.Tag;
                            else if (c.Tag != null && c.Tag is NORMETOControl.ControlTag)
                                tag = (NORMETOControl.ControlTag)c.Tag;
                            if (tag != null)
                                tag.description = description;
                            else
                                tag = new NORMETOControl.ControlTag(description);
                            if (origTag != null)
                                tag.origTagObj = origTag;
                            c.Tag = tag;
                        }
                    }
                }
            }

            // Search key for the F9s list sorted by values, matched with the values comparer. The
            // key's contents are used as they stand.
            string[][] multiArray = new string[1][] { new string[] { "", "CP", "Family History" } };
            F9s f9 = new F9s(0, multiArray);
            F9s fs = ValneVo.SearchList_GetFirstMatching(f9, ((UISettings)ctrlWrap.parentColl.uiSettings).f9sListValsSorted, F9s.CompareVals());
            if (fs != null)
            {
                recPage page = (recPage)ctrlWrap.originalCtrl;
                FieldWrapper fw = null;
                // Resolves the "bt" control wrapper for the matched entry's fid on this page's tab
                // control. Only a Button result is enabled and relabelled.
                MedComp.getFieldWrap(((UISettings)ctrlWrap.parentColl.uiSettings).fieldArr, page.TabControl1, null, fs.fid, null, null, null, "bt", ref fw);
                if (fw != null && fw.ctrl != null && fw.ctrl is Button)
                {
                    Button btn = (Button)fw.ctrl;
                    btn.Enabled = true;
                    btn.Tag = new NORMETOControl.ControlTag("Family History");
                }
            }
        }

        private void button14_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Routes this checkbox through the useABBConcise handler with null event args, so both
        /// checkboxes share one update path.
        /// </summary>
        private void useCLX_CheckedChanged(object sender, EventArgs e)
        {
            useABBConcise_CheckedChanged(sender, null);
        }


        /// <summary>
        /// Plain holder for the font, text, colour, position and tab index of a label to be drawn.
        /// </summary>
        public class DrawLabel
        {
            public Font font { get; set; }
            public string text { get; set; }
            public Color foreColor { get; set; }
            public Point location { get; set; }
            public int tabIndex { get; set; }
        }

        /// <summary>
        /// Per-fid record tying a field to its value, previous values, drawn controls keyed by
        /// integer, pages and F9s entry. Instances are ordered by fid inside MedCompExpando.
        /// </summary>
        public class FieldContainer : IDisposable
        {
            public int fid;
            public Field.FieldType type;
            public object value;
            public object oldValues;
            public Dictionary<int, System.Windows.Forms.Control> fieldControls = new Dictionary<int, System.Windows.Forms.Control>();
            public bool draw;
            public Field field;
            public List<FieldPage> pages;
            public F9s f9s;

            [NonSerialized]
            private static IComparer<FieldContainer> FidComparer = null;
            /// <summary>
            /// Created on the first call and reused afterwards.
            /// </summary>
            public static IComparer<FieldContainer> CompareFid()
            {
                if (FidComparer == null)
                    FidComparer = new ComparerClasses.CompareFid();
                return FidComparer;
            }

            /// <summary>
            /// Releases the field, each page and each control together with its subcontrols, then
            /// clears the references.
            /// </summary>
            public void Dispose()
            {
                BasicUtilities.Dispose(field);
                field = null;
                if (ValneVo.NotNullOrEmpty<FieldPage>(pages))
                {
                    foreach (FieldPage page in pages)
                    {
                        BasicUtilities.Dispose(page);
                    }
                }
                pages = null;
                if (fieldControls != null)
                {
                    foreach (var control in fieldControls.Values)
                    {
                        BasicUtilities.Dispose_Control_DisposeSubControls(control);
                        BasicUtilities.Dispose(control);
                    }
                }
                fieldControls = null;
            }

            /// <summary>
            /// Gives "field, type" when the field's text is non-empty and just the type otherwise.
            /// For example, with no field it returns only the type name.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                if (field != null)
                    sb.Append(field);
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(type);
                return sb.ToString();
            }

            public class ComparerClasses
            {
                public class CompareFid : IComparer<FieldContainer>
                {
                    public int Compare(FieldContainer a, FieldContainer b)
                    {
                        return CompareStatic(a, b);
                    }
                    /// <summary>
                    /// Ascending order by fid, for example fid 3 before fid 10. Both insertSorted
                    /// and the searches depend on this order.
                    /// </summary>
                    public static int CompareStatic(FieldContainer a, FieldContainer b)
                    {
                        return a.fid.CompareTo(b.fid);
                    }
                }
            }
        }

        public sealed partial class MedCompExpando : DynamicObject, IDisposable
        {
            private ISynchronizeInvoke syncronzeInvoke;

            public MedComp medComp;
            /// <summary>
            /// Kept in fid order by insertSorted, which the searches in TryInvokeMember and
            /// elsewhere rely on.
            /// </summary>
            public List_ThreadSafe<FieldContainer> container = new List_ThreadSafe<FieldContainer>();

            public MedCompExpando(ISynchronizeInvoke value = null, MedComp mc = null)
            {
                syncronzeInvoke = value;
                medComp = mc;
            }

            /// <summary>
            /// Each call creates and inserts a new container, so repeated calls for one fid add
            /// separate entries. Only non-null arguments are copied onto it.
            /// </summary>
            public void Add(int fid, Field.FieldType? type, object val = null, Field field = null, List<normeto.libs.FieldPage> fps = null, normeto.libs.F9s f9s = null, normeto.libs.FieldPage fp = null)
            {
                FieldContainer fc = null;
                if (fc == null)
                {
                    fc = new FieldContainer();
                    // The fid has to be set before insertSorted, because the sort position is
                    // taken from it.
                    fc.fid = fid;
                    container.insertSorted(fc, FieldContainer.CompareFid());
                }
                if (type != null)
                    fc.type = type.Value;
                if (val != null)
                    fc.value = val;
                if (field != null)
                    fc.field = field;
                if (fps != null)
                    fc.pages = fps;
                // A single page is appended to any list already set by fps; otherwise it starts a
                // new list.
                if (fp != null)
                {
                    if (fc.pages != null)
                        fc.pages.Add(fp);
                    else
                        fc.pages = new List<FieldPage>() { fp };
                }
                if (f9s != null)
                    fc.f9s = f9s;

                // The field's default page becomes the first listed page. For example, pages
                // listed as 2 then 0 give default_page 2. fps must hold at least one entry here.
                if (fps != null && field != null)
                    fc.field.default_page = fps[0].page;
            }

            /// <summary>
            /// Fields with no matching page are skipped. Every other field gets a container holding
            /// its pages and its first matching F9s entry. All fids except FIGURE ones are gathered
            /// before any tab order is assigned.
            /// </summary>
            public void addFields(Field[] fields, FieldPage[] pages, F9s[] f9s)
            {
                ConcurrentBag<int> tbOrderFids = new ConcurrentBag<int>();
                foreach (Field field in fields)
                {
                    List<FieldPage> tmpPagesArr = pages.Where(p => p.fid == field.fid).ToList();
                    if (tmpPagesArr == null || tmpPagesArr.Count() == 0)
                        continue;
                    // Tab indices for all controls except figure boxes
                    if (field.type != Field.FieldType.FIGURE)
                        tbOrderFids.Add(field.fid);

                    F9s f = f9s.FirstOrDefault(x => x.fid == field.fid);
                    Add(field.fid, field.type, null, field, tmpPagesArr, f);
                }
                // Pages are grouped by page number, and each group is numbered in parallel. Every
                // FieldPage falls in exactly one group, so each parallel body writes to different
                // objects. Example: page 0 listing fids 5 (text), 7 (figure), 9 (text) in that
                // order gives 5 index 1 and 9 index 2, and leaves 7 unchanged.
                Parallel.ForEach(pages.GroupBy(fp => fp.page), group => { createTabOrder(group.Where(fp => tbOrderFids.Contains(fp.fid)).ToArray()); });
            }

            /// <summary>
            /// Numbers the given pages 1 to n in array order.
            /// </summary>
            private void createTabOrder(FieldPage[] pages)
            {
                for (int x = 0; x < pages.Count(); x++)
                    pages[x].index = x + 1;
            }

            /// <summary>
            /// Treats the invoked member name as a fid, so the name must parse as an integer or
            /// int.Parse throws. When that fid's container holds a Delegate, the delegate runs with
            /// the call's arguments. Otherwise the base DynamicObject behaviour reports the member
            /// as not handled.
            /// </summary>
            public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
            {
                FieldContainer c1 = new FieldContainer();
                c1.fid = int.Parse(binder.Name);
                FieldContainer c = container.search_getFirstMatching(c1, FieldContainer.CompareFid(), null);
                if (c != null && c.value is Delegate)
                {
                    Delegate del = c.value as Delegate;
                    result = del.DynamicInvoke(args);
                    return true;
                }
                else
                    return base.TryInvokeMember(binder, args, out result);
            }
        }
    }
}
