/*
 * Adds the given fields to the record page. First it reuses or builds the MedCompExpando for the
 * edit date and gives it the visible fields. Then it either builds just the current tab, so tabs
 * are filled one at a time, or rebuilds every tab and reorders the controls on each page in
 * newtps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using System.Media;
using System.Data;
using DicomImageViewer;
using normeto.opti.eyecarrot;
using DrugRXHelper;
using normeto.opti.printing;

namespace Insight3
{
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, CNI_Interface.IRecPage
    {
        private void addFields(Field[] fs, F9s[] f9s, FieldPage[] p, Int32 curTab, TabPage[] newtps = null, RecTabPage[] names = null)
        {
            Boolean recPage_edit_mode = Utilities.recPage_edit_mode;
            Boolean mcExpandSet = false;

            // Null or empty field or page arrays leave the page unchanged.
            if (fs != null && fs.Length != 0 && p != null && p.Length != 0)
            {
                if (mcExpando == null || recPage_edit_mode)
                {
                    // Takes the first stored expando whose medComp date falls on the same calendar
                    // day as editDate; a null editDate compares against DateTime.MinValue.
                    if (ValneVo.NotNullOrEmpty(mcExpandos)) mcExpando = mcExpandos.Cast<MedCompExpando>().Where(m => m.medComp.date.Value.Date == editDate.GetValueOrDefault().Date).FirstOrDefault();
                    if (mcExpando == null || recPage_edit_mode) mcExpando = new MedCompExpando(this, null);
                    // Only fields with visible set are passed on, together with the pages and f9s.
                    mcExpando.addFields(Enumerable.Where(fs, f => f.visible).ToArray(), p, f9s);
                    mcExpandSet = false;
                }
                // Only the tab at curTab is built, and its index goes into prevTabLoaded; edit
                // mode, read-only pages and LoadAllTabs take the full rebuild instead.
                if (!LoadAllTabs && !recPage_edit_mode && !readOnly)
                {
                    //If this is not loading all the tabs, set up individual controls by tab and add fields
                    TabPage tp = tabControl1.TabPages[curTab];
                    tp.SuspendLayout();
                    addFieldsByTab(null, recPage_edit_mode, tp, curTab, null, mcExpandSet);
                    // On a disabled page, every tab except the first gets its controls disabled as
                    // it loads.
                    if (curTab != 0 && disabled) NORMETOAdmin.set_enableAll((Control)tp, false);
                    // Group boxes go to the back and buttons to the front, so buttons are not
                    // hidden behind the boxes.
                    Enumerable.Cast<Control>(tp.Controls).Where(c => c is GroupBox).ToList().ForEach(g => g.SendToBack());
                    Enumerable.Cast<Control>(tp.Controls).Where(c => c is Button).ToList().ForEach(b => b.BringToFront());
                    prevTabLoaded.Add(curTab);
                    tp.ResumeLayout();
                }
                else
                {
                    //If LoadAllTabs is active, Refresh all tabs and sizes
                    addFieldsByTab(null, recPage_edit_mode, null, null, null, false);

                    for (Int32 i = 0; i < newtps.Length; i++)
                    {
                        for (Int32 j = 0; j < newtps[i].Controls.Count; j++)
                        {
                            // Group boxes are sent back only in edit mode, while buttons always
                            // come to the front.
                            if (newtps[i].Controls[j] is System.Windows.Forms.GroupBox) { if (recPage_edit_mode) newtps[i].Controls[j].SendToBack(); }
                            else if (newtps[i].Controls[j] is System.Windows.Forms.Button) { newtps[i].Controls[j].BringToFront(); }

                            if (Utilities.recPage_edit_mode)
                            {
                                // In edit mode, double-clicking any control on these pages calls
                                // getBackground.
                                newtps[i].Controls[j].DoubleClick += new System.EventHandler(getBackground);
                            }
                        }

                        newtps[i].ResumeLayout();
                    }

                }
            }
        }
    }
}
