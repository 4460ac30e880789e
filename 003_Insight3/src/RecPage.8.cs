/*
 * Supplies the record page with choice lists and edit handlers for its fields. For some negative
 * field ids it builds a choice list from a SelectableItem lookup. It keeps FieldPage lists ordered
 * by page and index. It also handles text events for billing modifier, RX and contact lens boxes.
 * Controls are matched to fields by the field id that follows the first three characters of the
 * control name, which is then looked up in fields. Shared state includes the changing_mod re-entry
 * flag, the lazily loaded externalCLlink table with its noexternalLink latch, and the page save
 * flags in names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using NORMETO_Interface;
using VelteRix;

namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win, I_AuditLog_Control, IRecPage
    {
        /// <summary>
        /// Picks one SelectableItem lookup by fid and returns a single-row jagged array holding a
        /// blank entry followed by each item's Text, in the order the lookup returns them. For
        /// example, fid -29 with three race items gives {{"", t1, t2, t3}}. An unlisted fid, or a
        /// lookup that returns null or an empty array, leaves f9 as passed in, and only the failing
        /// lookup is logged. The caller should therefore pass its current f9 as the fallback.
        /// </summary>
        public static string[][] getF9sFromSelectableItemsARRATab(int fid, string[][] f9)
        {
            System.Collections.Generic.List<string> f9s = new System.Collections.Generic.List<string>();
            // The blank entry sits at index 0 ahead of every lookup text, so a filled row is
            // always one longer than the item count.
            f9s.Add(string.Empty);
            // Stays null for an unlisted fid. Nothing reads it after the switch, so only the case
            // branches matter.
            normeto.opti.utilities.SelectableItem[] items = null;
            switch (fid)
            {
                // Stacked case labels share one lookup. -213, -214 and, further down, -218 all
                // read the same medical-reason-and-patient-declined list.
                case -213:
                case -214:
                    items = SelectableItem.getMedicalReasonAndPatientDeclinedTextSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        // Replaces the caller's array reference with a new one-row array. The
                        // passed-in f9 is not modified in place.
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve medical reason and patient declined codes.");
                    break;

                case -30:
                    items = SelectableItem.getEthnicityArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve ethnicity codes.");
                    break;

                case -29:
                    items = SelectableItem.getRaceDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve race codes.");
                    break;

                case -31:
                    items = SelectableItem.getSmokingStatusDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve smoking status codes.");
                    break;

                case -153:
                    items = SelectableItem.getMoreGranularRaceDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve more granular race codes.");
                    break;

                case -44:
                    items = SelectableItem.getLanguageArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve preferred language codes.");
                    break;

                case -55:
                    items = SelectableItem.getRetinalOrDilatedEyeExamDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve retinal/dilated eye exam codes.");
                    break;

                case -152:
                    items = SelectableItem.getGenderIdentityDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve gender identity codes.");
                    break;

                case -151:
                    items = SelectableItem.getSexOrientationDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve sexual orientation codes.");
                    break;

                case -138:
                    items = SelectableItem.getTobaccoUseScreeningDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve tobacco use screening codes.");
                    break;

                case -140:
                    items = SelectableItem.getRetinalOrDilatedEyeExamAoaDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve retinal/dilated eye exam AOA codes.");
                    break;

                case -180:
                    items = SelectableItem.getNutritionCounselingDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve nutrition counseling codes.");
                    break;

                case -181:
                    items = SelectableItem.getCounselingForPhysicalActivityDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve physical activity codes.");
                    break;

                case -142:
                    items = SelectableItem.getReferralTypeTextSortedArray();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve referral type codes.");
                    break;

                case -143:
                    items = SelectableItem.getConsultationReportTypeDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve consultation report type codes.");
                    break;

                case -144:
                    items = SelectableItem.getTobaccoUseCessationCounselingDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve tobacco use cessation counseling codes.");
                    break;

                case -145:
                    items = SelectableItem.getTobaccoNonUserDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve tobacco non-user codes.");
                    break;

                // Four field ids share the medical reason list. Adding a new id here gives it the
                // same choices with no other change.
                case -191:
                case -176:
                case -175:
                case -146:
                    items = SelectableItem.getMedicalReasonDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve medical reason codes.");
                    break;

                case -147:
                    items = SelectableItem.getTobaccoUserDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve tobacco user codes.");
                    break;

                // Four field ids share the combined medical and patient reason list.
                case -186:
                case -183:
                case -182:
                case -148:
                    items = SelectableItem.getMedicalAndPatientReasonTextSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve medical and patient reason codes.");
                    break;

                case -168:
                    items = SelectableItem.getMoreGranularEthnicityArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve more granular ethnicity codes.");
                    break;

                // -188 and -35 share the retinopathy severity list. The macular edema cases below
                // pair ids the same way.
                case -188:
                case -35:
                    items = SelectableItem.getSeverityOfRetinopathyDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve level of severity of retinopathy codes.");
                    break;

                case -189:
                case -171:
                    items = SelectableItem.getMacularEdemaFindingsPresentDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve macular edema findings present type codes.");
                    break;

                case -190:
                case -179:
                    items = SelectableItem.getMacularEdemaFindingsAbsentDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve macular edema findings absent type codes.");
                    break;

                case -172:
                    items = SelectableItem.getMedicalOrOtherReasonNotDoneTextSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve medical or other reason codes.");
                    break;

                case -173:
                    items = SelectableItem.getReasonCurrentMedicationsNotDocumentedAoaDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve reason current medications not documented AOA codes.");
                    break;

                case -174:
                    items = SelectableItem.getNegativeFindingDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve retinal/dilated exam negative finding codes.");
                    break;

                case -177:
                    items = SelectableItem.getPatientReasonRefusedDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve patient reason refused codes.");
                    break;

                case -215:
                    items = SelectableItem.getFallsScreeningDescSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve patient reason refused codes.");
                    break;

                case -217:
                    items = SelectableItem.getPositiveAndNegativeDepressionScreeningTextSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve patient reason refused codes.");
                    break;

                case -218:
                    items = SelectableItem.getMedicalReasonAndPatientDeclinedTextSortedArr();
                    if (NORMETOArray.NotNullOrEmpty<SelectableItem>(items))
                    {
                        foreach (SelectableItem item in items)
                            f9s.Add(item.Text);
                        f9 = new string[][] { f9s.ToArray() };
                    }
                    else
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to retrieve patient reason refused codes.");
                    break;
            }
            // Returns either the freshly built row or the untouched input, which may be null if
            // the caller passed null.
            return f9;
        }

        /// <summary>
        /// Adds fp in sorted position with no bottom-most override. See the three-argument overload
        /// for the ordering rule.
        /// </summary>
        private static void AddFieldPageToAL(System.Collections.Generic.List<FieldPage> al, FieldPage fp)
        {
            AddFieldPageToAL(al, fp, false);
        }

        /// <summary>
        /// Inserts fp so the list stays ordered by page ascending, then by index ascending. An
        /// index of 0 counts as 9999 and bottomMost forces 99999, and both assignments change fp
        /// itself. Because the test is &lt;=, fp goes ahead of an existing entry with the same page
        /// and index. Example: with [(page 1, index 5), (page 2, index 3)] and fp (1, 0), fp.index
        /// becomes 9999. At i=0, 9999 &lt;= 5 fails. At i=1, page 2 &gt; 1, so fp is inserted at
        /// position 1.
        /// </summary>
        private static void AddFieldPageToAL(System.Collections.Generic.List<FieldPage> al, FieldPage fp, bool bottomMost)
        {
            if (fp.index == 0) fp.index = 9999;
            // Runs after the zero check, so bottomMost wins even when the index was 0.
            if (bottomMost) fp.index = 99999;
            for (int i = 0; i < al.Count; i++)
            {
                FieldPage cp = al[i];
                // The first entry on a later page, or on the same page with an index not below
                // fp's, marks the insert point. The list must already be in this order for the
                // result to stay sorted.
                if (cp.page > fp.page || (cp.page == fp.page && fp.index <= cp.index))
                {
                    al.Insert(i, fp);
                    return;
                }
            }
            // Reached for an empty list, or when fp sorts after every entry.
            al.Add(fp);
        }

        /// <summary>
        /// Handles edits to a billing-modifier box. It resolves the typed text to an entry in
        /// billmods and applies it through setBillingModifier to the field's link.
        /// </summary>
        private void billMod_TextChanged(object sender, EventArgs e)
        {
            // changing_mod is set around each setBillingModifier call. Any TextChanged raised
            // while that call runs returns here at once instead of being processed again.
            if (!changing_mod)
            {
                NORMETOTextBox mod = (NORMETOTextBox)sender;
                int recpageno = tabControl1.SelectedIndex;
                // Marks the page of the currently selected tab as needing a save, even when the
                // text matches no modifier.
                names[recpageno].save = true;
                // The field id is everything after the first three characters of the control name.
                // int.Parse throws if that part is not a number.
                int field_fid = int.Parse(mod.Name.Substring(3));
                Field field = this.getField(fields, field_fid);
                string code = mod.Text;
                int link = field.link;

                // Whitespace-only text counts as empty and clears the modifier for this link by
                // passing null.
                if (string.IsNullOrEmpty(code.Trim()))
                {
                    changing_mod = true;
                    setBillingModifier(null, link);
                    changing_mod = false;
                }
                else
                {
                    for (int i = 0; i < billmods.Length; i++)
                    {
                        // link_row 3 matches the modifier code and link_row 4 matches the
                        // description. Both use exact, case-sensitive Equals, and the first match
                        // wins. Any other link_row value never matches.
                        if ((field.link_row == 3 && billmods[i].modifier.Equals(code))
                                || (field.link_row == 4 && billmods[i].description.Equals(code)))
                        {
                            changing_mod = true;
                            setBillingModifier(billmods[i], link);
                            changing_mod = false;
                            break;
                        }
                    }
                }

                // Always runs after the modifier step, whether or not a match was found.
                fieldTextChanged(mod, null);
            }
        }

        /// <summary>
        /// Fills one contact lens list box from another using the ExternalContactLens table in the
        /// INI data. A series-type control sets the choices of the next list box forward. A
        /// manufacturer-type control fills in the previous list box backward.
        /// </summary>
        private void linkCLtoExternal(object sender, EventArgs e)
        {
            // Once the table has failed to load, every later call returns here without reading the
            // INI data again.
            if (noexternalLink) return;
            try
            {
                Control control = (Control)sender;
                if (externalCLlink == null)
                {
                    // Loaded on first use and cached in externalCLlink for the life of the page.
                    externalCLlink = NORMETOAdmin.Deserialize<ExternalContactLens[]>(admin.getINIData(NORMETOAdmin.INI_FID_Types.ContactLensLinking), true);
                    if (externalCLlink == null)
                    {
                        noexternalLink = true;
                        return;
                    }
                }

                // Series is the default. Controls named "cl_" other than cl_3 and cl_4 keep it.
                // Any other control takes its type from its field's default F9 setting and returns
                // if it has none.
                MedComp.defaultF9sLinking type = MedComp.defaultF9sLinking.CLRX_Series;
                bool isOd_os = false;
                if (control.Name.StartsWith("cl_"))
                {
                    isOd_os = true;
                    if (control.Name.Equals("cl_3") || control.Name.Equals("cl_4"))
                    {
                        type = MedComp.defaultF9sLinking.CLRX_Manufacturer;
                    }
                }
                else
                {
                    int fid = int.Parse(control.Name.Substring(3));
                    Field field = getField(fields, fid);
                    if (!field.hasDefaultsF9()) return;
                    type = field.getDefaultF9Type();
                }

                // The next list box gets the series names whose manufacturerName equals this
                // control's text, ignoring case. Empty text lists every series.
                if (type == MedComp.defaultF9sLinking.CLRX_Series)
                {
                    Control tabNext = GetNextControlTabStop(control, true);
                    // A name of at least three characters is needed before Substring(3) can be
                    // taken below.
                    if (tabNext == null || tabNext.Name.Length < 3) return;
                    // For non-"cl_" controls the link applies only when the next field is set up
                    // as a manufacturer field. The "cl_" boxes skip this check.
                    if (!isOd_os)
                    {
                        int fid = int.Parse(tabNext.Name.Substring(3));
                        Field field = getField(fields, fid);
                        if (!field.hasDefaultsF9() || field.getDefaultF9Type() != MedComp.defaultF9sLinking.CLRX_Manufacturer) return;
                    }
                    // This cast holds because GetNextControlTabStop only ever returns
                    // NORMETOListTextBox instances.
                    NORMETOListTextBox listTextbox = (NORMETOListTextBox)tabNext;
                    listTextbox.f9s = new string[][] { getSeriesFromLink(externalCLlink, control.Text) };
                }
                else if (type == MedComp.defaultF9sLinking.CLRX_Manufacturer)
                {
                    // With no text there is nothing to look up, so the neighbouring box is left
                    // alone.
                    if (string.IsNullOrEmpty(control.Text)) return;
                    Control tabNext = GetNextControlTabStop(control, false);
                    // Only a previous list box that is still empty gets filled. A value the user
                    // already entered is never overwritten.
                    if (!(tabNext != null && tabNext.Name.Length >= 3) || !string.IsNullOrEmpty(tabNext.Text)) return;
                    if (!isOd_os)
                    {
                        int fid = int.Parse(tabNext.Name.Substring(3));
                        Field field = getField(fields, fid);
                        if (!field.hasDefaultsF9() || field.getDefaultF9Type() != MedComp.defaultF9sLinking.CLRX_Series) return;
                        // Stores the manufacturer in the field's value as well as in the box text
                        // below. getManFromLink returns an empty string when no series matches.
                        setFieldVal(fid, getManFromLink(externalCLlink, control.Text));
                    }
                    // For "cl_" boxes only the control text is set, with no field value written.
                    tabNext.Text = getManFromLink(externalCLlink, control.Text);
                }
            }
            catch (Exception)
            {
            }
        }

        /*
          Retrieves the next list text box in the tab order of sibling controls.
          bool forward  true to search forward in the tab order;
                        false to search backward in the tab order.
        */
        public Control GetNextControlTabStop(Control c, bool forward)
        {
            // Counts steps so that at most six controls are examined before giving up with null.
            int i = 0;
            // Stops and returns null once the application is ending.
            while (!RensaFen.ApplicationEnding)
            {
                i++;
                if (i > 6) return null;
                // Each step asks the current control's parent for its neighbour in tab order, so
                // the search follows the chain from control to control.
                Control next = c.Parent.GetNextControl(c, forward);
                if (next == null)
                {
                    return null;
                }
                else if (typeof(NORMETOListTextBox).IsInstanceOfType(next))
                {
                    return next;
                }
                else
                {
                    // Non-list controls are skipped by continuing the walk from them.
                    c = next;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the manufacturerName of the first entry whose seriesName equals text, ignoring
        /// case. A null table or no match gives an empty string.
        /// </summary>
        private static string getManFromLink(ExternalContactLens[] excl, string text)
        {
            if (excl != null)
            {
                int i;
                for (i = 0; i < excl.Length; i++)
                {
                    if (excl[i].seriesName.ToLower().Equals(text.ToLower()))
                    {
                        return excl[i].manufacturerName;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Collects the seriesName of every entry whose manufacturerName equals text, ignoring
        /// case, or of every entry when text is null or empty. It returns them sorted, with
        /// duplicates kept. A null table gives an empty array.
        /// </summary>
        private static string[] getSeriesFromLink(ExternalContactLens[] excl, string text)
        {
            List<string> list = new List<string>();
            if (excl == null) return new string[0];
            foreach (ExternalContactLens cl in excl)
            {
                if (String.IsNullOrEmpty(text) || text.ToLower().Equals(cl.manufacturerName.ToLower()))
                {
                    list.Add(cl.seriesName);
                }
            }
            // List.Sort with no comparer uses the default string comparison for the current
            // culture.
            list.Sort();
            return list.ToArray();
        }

        /// <summary>
        /// On leaving an RX text box, rewrites its trimmed text in the format for the field's text
        /// type, rounded when the round menu item is checked.
        /// </summary>
        private void textFieldLeaveRX(object sender, EventArgs e)
        {
            if (Disposing) return;
            Control control = (Control)sender;
            string text = control.Text.Trim();
            // Empty or whitespace-only text is left as it is, without trimming, and no field
            // lookup happens.
            if (string.IsNullOrEmpty(text)) return;
            int fid = int.Parse(control.Name.Substring(3));
            Field field = getField(fields, fid);

            control.Text = normeto.libs.MedComp.getFieldTypeData(field.getTextFieldType(), text, menuItemRoundRX.Checked);
        }

        /// <summary>
        /// Passes key presses to MedComp.quickKey with the field's text type. This runs when the
        /// quick RX menu item is checked or does not exist.
        /// </summary>
        private void textFieldKeyDownRX(object sender, KeyEventArgs e)
        {
            if (Disposing) return;
            if (menuItemQuickRX != null && !menuItemQuickRX.Checked) return;

            Control control = (Control)sender;
            int fid = int.Parse(control.Name.Substring(3));
            Field field = getField(fields, fid);

            normeto.libs.MedComp.quickKey(control, field.getTextFieldType(), e);
        }

        /// <summary>
        /// Same reformatting as textFieldLeaveRX, but the text type comes from fixed field ids
        /// rather than the field definition. It runs when the fix-format menu item is checked or
        /// absent, and rounds only when the round menu item exists and is checked.
        /// </summary>
        private void leaveSPRX(object sender, EventArgs e)
        {
            if (Disposing) return;
            if (menuItemFixRXFormat != null && !menuItemFixRXFormat.Checked) return;

            Control ctrl = (Control)sender;
            int fid = int.Parse(ctrl.Name.Substring(3));
            // Starts as Sphere, so any fid outside the pairs below is formatted as Sphere. Each
            // pair, such as 1 and 11, maps two fields to one type.
            normeto.libs.MedComp.textFieldType textField = normeto.libs.MedComp.textFieldType.Sphere;
            if (fid == 1 || fid == 11) // Sphere
                textField = normeto.libs.MedComp.textFieldType.Sphere;
            else if (fid == 2 || fid == 12) // Cylinder
                textField = normeto.libs.MedComp.textFieldType.Cylinder;
            else if (fid == 3 || fid == 13) // Axis
                textField = normeto.libs.MedComp.textFieldType.Axis;
            else if (fid == 6 || fid == 16) // Prism
                textField = normeto.libs.MedComp.textFieldType.Decimal;

            // Unlike textFieldLeaveRX this does not skip empty text, so the formatter also sees an
            // empty or whitespace string.
            ctrl.Text = normeto.libs.MedComp.getFieldTypeData(textField, ctrl.Text, menuItemRoundRX == null ? false : menuItemRoundRX.Checked);
        }

        /// <summary>
        /// Key-down handler for the same fixed fid pairs as leaveSPRX, passing the chosen type to
        /// MedComp.quickKey.
        /// </summary>
        private void keyDownSPRX(object sender, KeyEventArgs e)
        {
            if (Disposing) return;
            if (menuItemQuickRX != null && !menuItemQuickRX.Checked) return;

            Control ctrl = (Control)sender;
            int fid = int.Parse(ctrl.Name.Substring(3));
            normeto.libs.MedComp.textFieldType textField = normeto.libs.MedComp.textFieldType.Sphere;
            if (fid == 1 || fid == 11) // Sphere
                textField = normeto.libs.MedComp.textFieldType.Sphere;
            else if (fid == 2 || fid == 12) // Cylinder
                textField = normeto.libs.MedComp.textFieldType.Cylinder;
            else if (fid == 3 || fid == 13) // Axis
                textField = normeto.libs.MedComp.textFieldType.Axis;
            else if (fid == 6 || fid == 16) // Prism
                textField = normeto.libs.MedComp.textFieldType.Decimal;

            normeto.libs.MedComp.quickKey(ctrl, textField, e);
        }

        /// <summary>
        /// Parses val as a decimal with the current culture and returns 0 for null, empty or
        /// unparseable text. So "", "abc" and "0" all compare as equal values.
        /// </summary>
        private decimal getDecimal(string val)
        {
            decimal d = 0;
            if (decimal.TryParse(val, out d))
            {
                return d;
            }
            return 0;
        }

        /// <summary>
        /// Copies four values into fields -43, -51, -50 and -52 in that order. Each value is
        /// skipped when null or empty. A write happens only when its numeric value differs from the
        /// field's current one. Example: field -43 holds "0.30" and cdhod is "0.3", so both parse
        /// to equal decimals and nothing is written. With cdhod "0.4" it calls setField(-43, 0,
        /// true, "0.4").
        /// </summary>
        private void linkCDratio(string cdhod, string cdvod, string cdhos, string cdvos)
        {
            if (cdhod != null && !cdhod.Equals(""))
            {
                string bhod = getFieldVal(-43);
                // Comparing parsed decimals rather than strings avoids rewriting a field that
                // differs only in formatting. A non-numeric value counts as 0, so it is never
                // written over a blank field.
                if (this.getDecimal(bhod).CompareTo(this.getDecimal(cdhod)) != 0)
                {
                    setField(-43, 0, true, cdhod);
                }
            }
            if (cdvod != null && !cdvod.Equals(""))
            {
                string bvod = getFieldVal(-51);
                if (this.getDecimal(bvod).CompareTo(this.getDecimal(cdvod)) != 0)
                {
                    setField(-51, 0, true, cdvod);
                }
            }
            if (cdhos != null && !cdhos.Equals(""))
            {
                string bhos = getFieldVal(-50);
                if (this.getDecimal(bhos).CompareTo(this.getDecimal(cdhos)) != 0)
                {
                    setField(-50, 0, true, cdhos);
                }
            }
            if (cdvos != null && !cdvos.Equals(""))
            {
                string bvos = getFieldVal(-52);
                if (this.getDecimal(bvos).CompareTo(this.getDecimal(cdvos)) != 0)
                {
                    setField(-52, 0, true, cdvos);
                }
            }
        }
    }
}
