/*
 * Fills a record page's tabs with controls for its fields. Visible fields go to an expando matched
 * by date or a newly created one. Outside edit mode the z-order flag is also set. Then either only
 * the current tab is built from its list of pending controls, or every tab is built and each new
 * tab page gets its z-order.
 */
using normeto.libs;
using normeto.opti.utilities;
using NORMETO_Interface;
using Callaren;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Insight3
{
public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
{
private void addFields(Field[] fs, F9s[] f9s, FieldPage[] p, int curTab,
        TabPage[] newtps = null, RecTabPage[] names = null)
{
    bool recPage_edit_mode = Utilities.recPage_edit_mode;
    bool zindex = false;
    if (fs != null && fs.Length > 0 && p != null && p.Length > 0)
    {
        if (mcExpando == null || recPage_edit_mode)
        {
            // Reuses the expando whose component date has the same day as editDate; with no
            // editDate, the default date is compared.
            if (mcExpandos.NotNullOrEmpty()) mcExpando = mcExpandos.Cast<recPage.MedCompExpando>().Where(m => m.medComp.date.Value.Date == editDate.GetValueOrDefault().Date).FirstOrDefault();
            // Edit mode always gets a fresh expando, discarding any match found above.
            if (mcExpando == null || recPage_edit_mode) mcExpando = new MedCompExpando(this, null);
            mcExpando.addFields(fs.Where(f => f.visible).ToArray<Field>(), p, f9s, recPage_edit_mode);
            if (!recPage_edit_mode) zindex = true;
            else zindex = false;
            // Dropping the pending lists makes the per-tab path below rebuild one empty list per
            // tab page.
            controlsToAdd = null;
        }

        if (!LoadAllTabs && !recPage_edit_mode && !readOnly)
        {
            if (controlsToAdd == null)
            {
                controlsToAdd = new List<List<Control>>();
                for (int i = 0; i < tabControl1.TabPages.Count; i++)
                {
                    controlsToAdd.Add(new List<Control>());
                }
            }

            TabPage tb = tabControl1.TabPages[curTab];
            tb.SuspendLayout();
            // Counts are taken before building so that setOldCLsSPs is called only when either
            // list's size changed.
            int l = clod == null ? 0 : clod.Count;
            int e = clos == null ? 0 : clos.Count;
            addFieldsByTab(null, recPage_edit_mode, tb, curTab, null, zindex);

            SetZIndex_List(p, controlsToAdd[curTab], curTab);

            tb.Controls.AddRange(controlsToAdd[curTab].ToArray());
            // Cleared so that a later load of this tab does not add the same controls again.
            controlsToAdd[curTab].Clear();
            if ((clod != null && l != clod.Count) || (clos != null && clos.Count != e)) setOldCLsSPs();
            // The first tab stays enabled even when the page is disabled.
            if (curTab > 0 && disabled) NORMETOAdmin.set_enableAll(tb, false);
            prevTabLoaded.Add(curTab);
            tb.ResumeLayout();
        }
        else
        {
            addFieldsByTab(null, recPage_edit_mode, null, null, null, false);
            // This path needs newtps to be non-null, and it is indexed alongside p by tab
            // position.
            for (int i = 0; i < newtps.Length; i++)
            {
                SetZIndex(p, newtps[i], i);
                newtps[i].ResumeLayout();
            }
        }
    }
}
}
}
