/*
 * Maps field IDs to the WinForms controls built for them on the record page's tabs, restyles those
 * controls, orders their z-order per page, and exposes lazily loaded settings. Field containers
 * come from the MedCompExpando container list, which is copied under its LockObj before any
 * control is touched. findControl and findControls resolve a container by fid, parsing it from a
 * control name when one is given, and call createField when the container has no controls yet.
 * findControls(pageIndex) calls findControl once per container on that page. The dc and LensFerry
 * properties load once and then return their cached backing field.
 */
using System;
using Callaren;
using System.Collections.Generic;
using ElteVel;
using System.Data;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using System.Linq;
using NORMETO_Interface;
using System.Security.Cryptography;
using Google.Authenticator;

namespace Insight3
{
    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
    {
        /// <summary>
        /// For performance reasons, use this function to enable or disable rec page fields after a setting change.
        /// </summary>
        public void enableFields()
        {
            if (mcExpando != null && ((MedCompExpando)mcExpando).container != null)
            {
                List<FieldContainer> fieldContainers = null;
                // The matching containers are copied into a local list under the lock, so the UI
                // updates below run without holding it.
                lock(((MedCompExpando)mcExpando).container.LockObj)
                {
                    if (ValneVo.NotNullOrEmpty(((MedCompExpando)mcExpando).container.List))
                        fieldContainers = ((MedCompExpando)mcExpando).container.List.Where(c => c.fieldControls.Count > 0).ToList();
                }
                if (ValneVo.NotNullOrEmpty(fieldContainers))
                {
                    foreach (FieldContainer fc in fieldContainers)
                    {
                        foreach (FieldPage fp in fc.pages)
                        {
                            // fieldControls is keyed by page index, so a page that has no control
                            // built yet is skipped.
                            if (!fc.fieldControls.ContainsKey(fp.page))
                                continue;
                            Control c = fc.fieldControls[fp.page];
                            // Only Label and TextBox controls are restyled; any other control type
                            // keeps its colours. A back colour is applied only when its Is...Set
                            // flag is true, otherwise the current one stays.
                            if (c is Label)
                            {
                                c.ForeColor = fp.LabelForeColor;
                                if (fp.IsLabelBackColorSet)
                                    c.BackColor = fp.LabelBackColor;
                            }
                            else if (c is TextBox)
                            {
                                c.ForeColor = fp.TextForeColor;
                                if (fp.IsTextBackColorSet)
                                    c.BackColor = fp.TextBackColor;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Find a TextBox or Label from a Field ID number.  Set name to null and fid to {the fid you need} if you know the fid and want to prioritize that one.
        /// </summary>
        /// <param name="fid"></param>
        /// <param name="name"></param>
        /// <param name="tabPageIndx"></param>
        public Control findControl(int fid, int tabPageIndx = 0, string name = null, Control tab = null, FieldContainer fc = null)
        {
            // A passed container wins: fid, name and tab are then not used to look it up.
            if (fc == null)
            {
                if (name != null)
                {
                    if (name.Trim().Equals(String.Empty))
                        return null;

                    // The fid comes from the first numeric '_' segment: "12_x" gives 12, "mc_34"
                    // gives 34. A failed TryParse still writes 0 to fid, so a name with no numeric
                    // segment looks up fid 0, not the fid passed in.
                    string[] nameArray = name.Split(new char[] { '_' });
                    int nameLength = NORMETOArray.getLength(nameArray, false);
                    if (nameLength > 0 && !int.TryParse(nameArray[0], out fid))
                        if (nameLength > 1)
                            int.TryParse(nameArray[1], out fid);
                }

                if (tab != null)
                {
                    // The index passed in is replaced by the tab's position in tabControl1.
                    tabPageIndx = tabControl1.TabPages.IndexOf(((TabPage)tab));

                    // Special control pages won't exist in tab control
                    if (tabPageIndx == -1)
                    {
                        // Looks the control up by key, "mc_<fid>" when no name is given. The
                        // ControlCollection string indexer gives null when no child has that name.
                        return ((TabPage)tab).Controls[(String.IsNullOrEmpty(name) ? "mc_" + fid.ToString() : name)];
                    }
                }

                if (mcExpando != null)
                {
                    // A probe container carrying only the fid is matched against the list with
                    // CompareFid.
                    FieldContainer f = new FieldContainer();
                    f.fid = fid;
                    fc = ((MedCompExpando)mcExpando).container.search_getFirstMatching(f, FieldContainer.CompareFid());
                }
            }

            // Containers of type label never return a control.
            if (fc != null && fc.type != Field.FieldType.label)
            {
                // Builds the controls on demand in the current edit mode, so a later lookup finds
                // them in fieldControls.
                if (fc.fieldControls == null || (fc.fieldControls != null && fc.fieldControls.Count == 0))
                    createField(fc, null, Utilities.recPage_edit_mode, allemps);

                // A page index of 0 means "any page" and returns the first control in the
                // dictionary. A nonzero index returns only that page's control, or null when the
                // field is not on that page.
                if (tabPageIndx != 0)
                {
                    if (fc.fieldControls.ContainsKey(tabPageIndx))
                        return fc.fieldControls[tabPageIndx];
                }
                else if (fc.fieldControls.Count > 0)
                    return fc.fieldControls.First().Value;
            }

            return null;
        }

        /// <summary>
        /// Find a TextBox or a Label with the specific field ID number
        /// </summary>
        /// <param name="fid"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public Control[] findControls(int fid, string name, FieldContainer fc = null)
        {
            if (fc == null)
            {
                if (name != null)
                {
                    if (name.Trim() == "")
                        return null;

                    // The name must have a numeric first or second '_' segment: with neither,
                    // int.Parse throws, and a name without '_' throws on the index.
                    if (!int.TryParse(name.Split('_')[0], out fid))
                        fid = int.Parse(name.Split('_')[1]);
                }

                FieldContainer f = new FieldContainer();
                f.fid = fid;

                fc = ((MedCompExpando)mcExpando).container.search_getFirstMatching(f, FieldContainer.CompareFid());
            }

            // Field types listed in ignoreFieldTypes get no controls and return null.
            if (fc != null && !ignoreFieldTypes.Contains(fc.field.type))
            {
                if (fc.fieldControls == null || (fc.fieldControls != null && fc.fieldControls.Count == 0))
                    createField(fc, null, Utilities.recPage_edit_mode, allemps);

                // Returns the controls from every page the field appears on, not from one page.
                if (fc.fieldControls.Count > 0)
                    return fc.fieldControls.Values.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Finds and returns all controls for a given pageIndex.
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns>Controls for passed in pageIndex</returns>
        public Control[] findControls(int pageIndex)
        {
            List<Control> controls = new List<Control>();
            List<FieldContainer> fieldContainerList = null;

            // With no expando or container, an empty array is returned rather than null.
            if (mcExpando != null && ((MedCompExpando)mcExpando).container != null)
            {
                lock (((MedCompExpando)mcExpando).container.LockObj)
                {
                    if (ValneVo.NotNullOrEmpty(((MedCompExpando)mcExpando).container.List))
                        fieldContainerList = ((MedCompExpando)mcExpando).container.List.Where(fc => (!ignoreFieldTypes.Contains(fc.field.type) && fc.pages.Any(p => p.page == pageIndex))).ToList();
                }
            }
            else
            {
                return controls.ToArray();
            }

            if (ValneVo.NotNullOrEmpty(fieldContainerList))
            {
                foreach (FieldContainer fc in fieldContainerList)
                    controls.Add(this.findControl(fc.fid, pageIndex, fc: fc));
            }
            return controls.ToArray();
        }

        /// <summary>
        /// Destroy all handles to controls open when the tab control changes.
        /// </summary>
        /// <param name="curTabIndx"></param>
        /// <param name="tabControl"></param>
        public void destroyHandlesToControlsFromPrevTab(int curTabIndx, TabControl tabControl)
        {
            // -1 (no tab selected) is treated as the first tab.
            if (curTabIndx == -1)
                curTabIndx = 0;

            TabPage curTab = tabControl.TabPages[curTabIndx];

            // Only children that implement IControl_Handle have their handles destroyed; other
            // controls on the page are left alone.
            List<IControl_Handle> destroyControls = curTab.Controls.Cast<Control>().ToList().Where(c => c is IControl_Handle).Cast<IControl_Handle>().ToList();
            if (ValneVo.NotNullOrEmpty(destroyControls))
            {
                foreach (IControl_Handle c in destroyControls)
                    c.DestroyHandle();
            }
        }

        /// <summary>
        /// Sets each control's child index on the tab page from the position of its FieldPage among
        /// this page's entries. A control belongs to a field when its name ends in "_&lt;fid&gt;".
        /// Example: entries [A, B], where B has a label and a text box: both get index 1, and the
        /// label gets 2. In WinForms a lower child index draws in front, so a lone label goes
        /// behind its partner. GroupBoxes are then sent to the back, and text boxes and buttons are
        /// brought to the front, overriding the index.
        /// </summary>
        private static void SetZIndex(FieldPage[] fieldPages, TabPage tabPage, int pageIndex)
        {
            List<Control> controls = tabPage.Controls.Cast<Control>().ToList();

            List<FieldPage> fpList = fieldPages.Where(pg => pg.page == pageIndex).ToList();
            foreach (FieldPage page in fpList)
            {
                var everyControl = controls.Where(c => c.Name.EndsWith("_" + page.fid.ToString()));
                foreach (var ec in everyControl)
                {
                    int index = fpList.IndexOf(page);
                    if (ec is Label && everyControl.Count() > 1 && everyControl.Count(c => c is Label) == 1)
                    {
                        index++;
                    }

                    tabPage.Controls.SetChildIndex(ec, index);
                    if (ec is GroupBox)
                        ec.SendToBack();
                    else if (ec is TextBox)
                        ec.BringToFront();
                    else if (ec is Button)
                        ec.BringToFront();
                }
            }
        }

        /// <summary>
        /// Applies the same ordering as SetZIndex to a plain list, with list position standing in
        /// for child index.
        /// </summary>
        private static void SetZIndex_List(FieldPage[] fieldPages, List<Control> controls, int pageIndex)
        {
            List<FieldPage> fpList = fieldPages.Where(pg => pg.page == pageIndex).ToList();
            foreach (FieldPage page in fpList)
            {
                var everyControl = controls.Where(c => c.Name.EndsWith("_" + page.fid.ToString())).ToList();
                foreach (var ec in everyControl)
                {
                    int index = fpList.IndexOf(page);
                    if (ec is Label && everyControl.Count() > 1 && everyControl.Count(c => c is Label) == 1)
                    {
                        index++;
                    }

                    controls.Remove(ec);
                    // Clamps the index to the list end: with index 7 and 5 remaining controls, the
                    // control is inserted at 5.
                    if (index <= controls.Count)
                        controls.Insert(index, ec);
                    else
                    {
                        while (index > controls.Count)
                        {
                            --index;
                        }
                        controls.Insert(index, ec);
                    }
                    // Matches SendToBack for GroupBoxes by moving them to the end of the list, and
                    // BringToFront for text boxes and buttons by moving them to position 0.
                    if (ec is GroupBox)
                    {
                        controls.RemoveAt(index); // Remove the control that we just added.
                        controls.Insert(controls.Count, ec);
                    }
                    else if (ec is TextBox || ec is Button)
                    {
                        controls.RemoveAt(index); // Remove the control that we just added.
                        controls.Insert(0, ec);
                    }
                }
            }
        }

        public int getAcctid()
        {
            return acctid;
        }

        /// <summary>
        /// Reads the ExamDefaults INI data once and caches the boolean for key "a" in a static
        /// field, so every page shares it for the process. With no INI data the value is false.
        /// </summary>
        private static bool LensFerry
        {
            get
            {
                if (_lensferry == null)
                {
                    string mydata = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.ExamDefaults);
                    _lensferry = mydata != null && CNIcomponent.getBoolFromXML(mydata, "a");
                }
                return (bool)_lensferry;
            }
        }

        /// <summary>
        /// A read-only page with uiSettings takes its codes from uiSettings.diagCodeList. An
        /// editable page, or a read-only page with a nonzero readOnlyNum, loads all codes from
        /// admin. Any other case gives an empty array. The empty array is cached as well, so the
        /// load is not retried on later reads.
        /// </summary>
        private normeto.libs.DiagCode[] dc
        {
            get
            {
                if (_dc != null)
                    return _dc;

                if (readOnly && uiSettings != null && _dc == null)
                {
                    _dc = ValneVo.ToArray<normeto.libs.DiagCode>(uiSettings.diagCodeList);
                }
                else if ((!readOnly || (readOnly && readOnlyNum != 0)) && _dc == null)
                {
                    _dc = admin.getAllDiagCodes(normeto.libs.NORMETOAdmin.codeType, normeto.libs.NORMETOAdmin.diagsearch.all, true);
                }
                if (_dc == null)
                    _dc = new DiagCode[0];
                return _dc;
            }
        }
        public DateTime? EditDate
        {
            get { return editDate; }
        }
        public TabControl TabControl1
        {
            get { return tabControl1; }
        }

        #region "Self Pay Discount"
        /// <summary>
        /// These overrides hand this page's self-pay discount menu items to the base class, which
        /// reads and replaces them through these accessors.
        /// </summary>
        protected override MenuItem PpsMI
        {
            get { return ppsMI; }
            set { ppsMI = value; }
        }

        protected override MenuItem PpsOneMI
        {
            get { return ppsOneMI; }
            set { ppsOneMI = value; }
        }

        protected override MenuItem PpsTwoMI
        {
            get { return ppsTwoMI; }
            set { ppsTwoMI = value; }
        }

        protected override MenuItem PpsFourMI
        {
            get { return ppsFourMI; }
            set { ppsFourMI = value; }
        }
        #endregion
    }
}
