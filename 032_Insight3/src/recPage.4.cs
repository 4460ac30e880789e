/*
 * Builds the data and behaviour behind a record page's fields. It fills pick lists from sorted
 * SelectableItem arrays, keeps FieldPage lists ordered by page and index, and lays out history
 * buttons. It maps billing modifier text to modifiers and links contact lens manufacturer and
 * series fields through external link data, which is loaded once from admin INI data and cached in
 * externalCLlink and noexternalLink. It reformats prescription entries when the user leaves them,
 * copies ratio values into fixed field ids, opens the medication order form, and rebuilds older
 * record tabs from a template as read-only pages. The changing_mod flag guards the billing handler
 * while it sets modifiers, and contM is kept with one context menu per button in panel3.
 */
using normeto.libs;
using normeto.opti.utilities;
using Callaren;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Insight3
{

    public partial class recPage : mainPage_win, I_AuditLog_Control, CNI_Interface.IRecPage
    {
        /// <summary>
        /// Returns the pick-list data for a field id. Known ids get a single row that starts with
        /// an empty string and then holds each SelectableItem's Text in the order of its sorted
        /// source array. For example, if the smoking-status array holds items "A" and "B", fid -165
        /// gives {{"", "A", "B"}}. Any id without a case returns the caller's f9 unchanged,
        /// including null.
        /// </summary>
        public static string[][] getF9sFromSelectableItemsARRATab(int fid, string[][] f9)
        {
            List<string> f9s = new List<string>();
            // This blank first entry comes before the items in every list built here, so each list
            // offers an empty choice first.
            f9s.Add(string.Empty);
            switch (fid)
            {
                case -191:
                    List<SelectableItem> collectionSI7 = null;

                    // Some cases pass the array through ValneVo.AddRange into a list that starts
                    // as null and read Text from that list; other cases read the array directly.
                    // Either way, one Text per item is appended.
                    ValneVo.AddRange(ref collectionSI7, CNIArray.ToList(SelectableItem.getMedicalReasonDescSortedArr(), false));

                    foreach (SelectableItem sig in collectionSI7)
                        f9s.Add(sig.Text);
                    // The list built so far becomes the one and only row of the returned jagged
                    // array.
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                // Several ids share one source array; -190 and -191 both list the medical reason
                // items, for instance.
                case -190:
                    List<SelectableItem> collectionSI6 = null;

                    ValneVo.AddRange(ref collectionSI6, CNIArray.ToList(SelectableItem.getMedicalReasonDescSortedArr(), false));

                    foreach (SelectableItem sig in collectionSI6)
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -189:
                    foreach (SelectableItem sig in SelectableItem.getMacularEdemaFindingsPresentDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -188:
                    foreach (SelectableItem sig in SelectableItem.getSeverityOfRetinopathyDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -187:
                    foreach (SelectableItem sig in SelectableItem.getMedicalAndPatientReasonTextSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -186:
                    foreach (SelectableItem sig in SelectableItem.getMedicalAndPatientReasonTextSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -185:
                    List<SelectableItem> collectionSI22 = null;
                    ValneVo.AddRange(ref collectionSI22, CNIArray.ToList(SelectableItem.getMoreGranularRaceDescSortedArr(), false));
                    foreach (SelectableItem sig in collectionSI22)
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -184:
                    List<SelectableItem> collectionSI18 = null;
                    ValneVo.AddRange(ref collectionSI18, CNIArray.ToList(SelectableItem.getMoreGranularEthnicityArr(), false));
                    foreach (SelectableItem sig in collectionSI18)
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -183:
                    foreach (SelectableItem sig in SelectableItem.getMacularEdemaFindingsAbsentDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -182:
                    foreach (SelectableItem sig in SelectableItem.getMacularEdemaFindingsAbsentDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -181:
                    foreach (SelectableItem sig in SelectableItem.getNutritionCounselingDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -180:
                    foreach (SelectableItem sig in SelectableItem.getCounselingForPhysicalActivityDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -179:
                    foreach (SelectableItem sig in SelectableItem.getNegativeFindingDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -178:
                    foreach (SelectableItem sig in SelectableItem.getReasonCurrentMedicationsNotDocumentedAoaDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -177:
                    foreach (SelectableItem sig in SelectableItem.getMedicalReasonDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -176:
                    foreach (SelectableItem sig in SelectableItem.getMedicalReasonDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -175:
                    foreach (SelectableItem sig in SelectableItem.getMedicalOrOtherReasonNotDoneTextSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -174:
                    foreach (SelectableItem sig in SelectableItem.getPatientReasonRefusedDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -173:
                    foreach (SelectableItem sig in SelectableItem.getMedicalReasonDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -172:
                    foreach (SelectableItem sig in SelectableItem.getMacularEdemaFindingsAbsentDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -171:
                    foreach (SelectableItem sig in SelectableItem.getMacularEdemaFindingsPresentDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -170:
                    foreach (SelectableItem sig in SelectableItem.getTobaccoUserDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -169:
                    foreach (SelectableItem sig in SelectableItem.getDetailDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -168:
                    // The race array is read once into a local and then goes through the same list
                    // step as the other ValneVo cases.
                    SelectableItem[] scourceArray = SelectableItem.getRaceDescSortedArr();
                    List<SelectableItem> collectionSI = null;
                    ValneVo.AddRange(ref collectionSI, CNIArray.ToList(scourceArray, false));
                    

                    foreach (SelectableItem sig in collectionSI)
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -167:
                    foreach (SelectableItem sig in SelectableItem.getGenderIdentityDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -166:
                    foreach (SelectableItem sig in SelectableItem.getSexOrientationDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -165:
                    foreach (SelectableItem sig in SelectableItem.getSmokingStatusDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -164:
                    foreach (SelectableItem sig in SelectableItem.getNutritionCounselingDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -163:
                    foreach (SelectableItem sig in SelectableItem.getRetinalOrDilatedEyeExamAoaDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -162:
                    foreach (SelectableItem sig in SelectableItem.getDetailDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -161:
                    foreach (SelectableItem sig in SelectableItem.getTobaccoUserDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -160:
                    foreach (SelectableItem sig in SelectableItem.getDetailDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -159:
                    foreach (SelectableItem sig in SelectableItem.getDetailDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -158:
                    foreach (SelectableItem sig in SelectableItem.getDetailDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -157:
                    foreach (SelectableItem sig in SelectableItem.getDetailDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -156:
                    foreach (SelectableItem sig in SelectableItem.getRetinalOrDilatedEyeExamDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -155:
                    foreach (SelectableItem sig in SelectableItem.getCounselingForPhysicalActivityDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -154:
                    foreach (SelectableItem sig in SelectableItem.getTobaccoUseCessationCounselingDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -153:
                    foreach (SelectableItem sig in SelectableItem.getTobaccoNonUserDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -152:
                    foreach (SelectableItem sig in SelectableItem.getDetailDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -151:
                    foreach (SelectableItem sig in SelectableItem.getDetailDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -150:
                    foreach (SelectableItem sig in SelectableItem.getNutritionCounselingDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -149:
                    foreach (SelectableItem sig in SelectableItem.getLanguageArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -148:
                    foreach (SelectableItem sig in SelectableItem.getMedicalAndPatientReasonTextSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -147:
                    foreach (SelectableItem sig in SelectableItem.getTobaccoUserDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -146:
                    List<SelectableItem> collectionSI4 = null;

                    ValneVo.AddRange(ref collectionSI4, CNIArray.ToList(SelectableItem.getMedicalReasonDescSortedArr(), false));

                    foreach (SelectableItem sig in collectionSI4)
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -145:
                    List<SelectableItem> collectionSI3 = null;

                    ValneVo.AddRange(ref collectionSI3, CNIArray.ToList(SelectableItem.getMedicalReasonDescSortedArr(), false));

                    foreach (SelectableItem sig in collectionSI3)
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -144:
                    SelectableItem[] sourceArray = SelectableItem.getReferralTypeTextSortedArray();
                    foreach (SelectableItem sig in sourceArray)
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -143:
                    foreach (SelectableItem sig in SelectableItem.getConsultationReportTypeDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -142:
                    List<SelectableItem> collectionSI2 = null;

                    ValneVo.AddRange(ref collectionSI2, CNIArray.ToList(SelectableItem.getMedicalReasonDescSortedArr(), false));

                    foreach (SelectableItem sig in collectionSI2)
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -141:
                    foreach (SelectableItem sig in SelectableItem.getMedicalReasonDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -140:
                    foreach (SelectableItem sig in SelectableItem.getConsultationNoteTitleDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -139:
                    foreach (SelectableItem sig in SelectableItem.getTobaccoUseScreeningDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -138:
                    foreach (SelectableItem sig in SelectableItem.getRetinalOrDilatedEyeExamAoaDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                // These ids lie outside the -191 to -138 run. Because a switch matches on value,
                // their position after the others does not matter.
                case -44: 
                    foreach (SelectableItem sig in SelectableItem.getLanguageArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -30:
                    foreach (SelectableItem sig in SelectableItem.getEthnicityArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -29:
                    foreach (SelectableItem sig in SelectableItem.getRaceDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -31:
                    foreach (SelectableItem sig in SelectableItem.getSmokingStatusDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break;
                case -35:                       
                    foreach (SelectableItem sig in SelectableItem.getSeverityOfRetinopathyDescSortedArr())
                        f9s.Add(sig.Text);
                    f9 = new string[][] { f9s.ToArray() };
                    break; 
                // Ids that are not listed hand back the f9 that came in, so a caller can pass its
                // current lists and keep them.
                default:
                    return f9;
            }

            return f9;
        }
        #region LIUC_ProblemListV2_QA
        /// <summary>
        /// Inserts with bottomMost false, so only an index of 0 is moved to the end of its page.
        /// </summary>
        private static void AddFieldPageToAL(List<normeto.libs.FieldPage> al, normeto.libs.FieldPage fp)
        {
            AddFieldPageToAL(al, fp, false);
        }

        /// <summary>
        /// Inserts fp before the first entry that has a higher page, or the same page and an index
        /// at least as large as fp's. A list already sorted by page then index therefore stays
        /// sorted, and fp lands ahead of entries with an equal index. This method writes to
        /// fp.index. Example: list [(page 1, index 5), (page 2, index 3)] and fp (page 1, index 0)
        /// gives index 9999. That skips (1, 5) and inserts at position 1, before (2, 3).
        /// </summary>
        private static void AddFieldPageToAL(List<normeto.libs.FieldPage> al, normeto.libs.FieldPage fp, bool bottomMost)
        {
            // An index of 0 counts as unset, and 9999 moves such fields after the indexed fields
            // on the same page.
            if (fp.index == 0)
            {
                fp.index = 9999;
            }

            // bottomMost overrides any index, even a set one, so the field sorts after the 9999
            // entries too.
            if (bottomMost)
            {
                fp.index = 99999;
            }

            for (int i = 0; i < al.Count; i++)
            {
                normeto.libs.FieldPage fpnow = al[i];

                if ((fpnow.page > fp.page) || ((fpnow.page == fp.page) && (fp.index <= fpnow.index)))
                {
                    al.Insert(i, fp);
                    return;
                }
            }
            // No entry sorts after fp, so it goes at the end; an empty list simply receives fp.
            al.Add(fp);
        }
        #endregion

        /// <summary>
        /// Applies a billing modifier when the user edits a modifier or description box. The
        /// changing_mod flag is raised around each setBillingModifier call, so any TextChanged
        /// raised while it runs stops at this check instead of running again.
        /// </summary>
        private void billMod_TextChanged(object sender, EventArgs e)
        {
            if (!changing_mod)
            {
                normeto.libs.NORMETOTextBox billTb = (normeto.libs.NORMETOTextBox)sender;
                int i = tabControl1.SelectedIndex;
                // Any accepted edit marks the current tab's entry in names as needing to be saved.
                names[i].save = true;
                // The field id comes from the control name after its first three characters; a
                // name ending in "12" gives fid 12.
                int fid = int.Parse(billTb.Name.Substring(3));
                normeto.libs.Field f = getField(fields, fid);
                string text = billTb.Text;
                int linkId = f.link;
                // Text that is empty or only whitespace clears the modifier on the linked item.
                if (string.IsNullOrEmpty(text.Trim()))
                {
                    changing_mod = true;
                    this.setBillingModifier(null, linkId);
                    changing_mod = false;
                }
                else
                {
                    // A field with link_row 3 matches the modifier code and one with link_row 4
                    // matches the description. Matching is an exact, case-sensitive Equals, and
                    // the first match wins. With no match, setBillingModifier is not called.
                    for (int j = 0; j < billmods.Length; j++)
                    {
                        if ((f.link_row == 3 && billmods[j].modifier.Equals(text))
                            || (f.link_row == 4 && billmods[j].description.Equals(text)))
                        {
                            changing_mod = true;
                            this.setBillingModifier(billmods[j], linkId);
                            changing_mod = false;
                            break;
                        }
                    }
                }
                // Runs whether or not a modifier matched, so the normal field-change handling
                // always follows an edit.
                fieldTextChanged(billTb, null);
            }
        }

        /// <summary>
        /// Links contact lens fields through the external series and manufacturer list. In
        /// singleF9First mode the control holds a manufacturer, and the next list box in tab order
        /// gets that manufacturer's series as its pick list. In singleF9Next mode the control holds
        /// a series, and an empty list box before it in tab order gets that series' manufacturer.
        /// </summary>
        private void linkCLtoExternal(Object sender, EventArgs e)
        {
            // Set after an earlier load produced no data, so later calls return here without
            // reading INI data again.
            if (noexternalLink)
                return;
            try
            {

                Control thisControl = (Control)sender;
                if (externalCLlink == null)
                {
                    // Loaded only on first use and then reused by later calls.
                    externalCLlink = NORMETOAdmin.Deserialize<ExternalContactLens[]>(admin.getINIData(NORMETOAdmin.INI_FID_Types.ExternalContactLensLink));

                    // The rest of this call still runs with null, which gives an empty series list
                    // and an empty manufacturer.
                    if (externalCLlink == null)
                        noexternalLink = true;
                }


                // Controls named cl_ follow a fixed layout: cl_3 and cl_4 act as series fields and
                // every other cl_ name acts as a manufacturer field. Other controls take the mode
                // from their field's default F9 setting and stop if there is none.
                MedComp.defaultF9sLinking defF9Type = MedComp.defaultF9sLinking.singleF9First;
                bool isCL = false;
                if (thisControl.Name.StartsWith("cl_"))
                {
                    isCL = true;
                    if (thisControl.Name.Equals("cl_3") || thisControl.Name.Equals("cl_4"))
                        defF9Type = MedComp.defaultF9sLinking.singleF9Next;
                }
                else
                {
                    int currFID = int.Parse(thisControl.Name.Substring(3));
                    Field currField = getField(fields, currFID);
                    if (!currField.hasDefaultsF9())
                        return;
                    defF9Type = currField.getDefaultF9Type();
                }


                if (defF9Type == MedComp.defaultF9sLinking.singleF9First) // change F9 on the rest of the items.
                {
                    Control nextControl = GetNextControlTabStop(thisControl, true);
                    // The length check keeps the Substring(3) calls below from running on names
                    // that are too short.
                    if (nextControl == null || nextControl.Name.Length < 3)
                        return;


                    if (!isCL)
                    {
                        int nextFID = int.Parse(nextControl.Name.Substring(3));
                        Field nextField = getField(fields, nextFID);
                        // Outside the cl_ controls, the next field must be set up as the opposite
                        // side of the pair (singleF9Next), or nothing changes.
                        if (!nextField.hasDefaultsF9() || nextField.getDefaultF9Type() != MedComp.defaultF9sLinking.singleF9Next)
                            return;
                    }

                    // GetNextControlTabStop returns only NORMETOListTextBox controls, so this cast
                    // holds for any control it found.
                    NORMETOListTextBox clTB = (NORMETOListTextBox)nextControl;
                    // An empty manufacturer text gives every series in the link data, and
                    // otherwise only that manufacturer's series.
                    object[][] f9arr = new string[][] { getSeriesFromLink(externalCLlink, thisControl.Text) };
                    clTB.f9s = f9arr;   //ok to directly pass pointer

                }
                else if (defF9Type == MedComp.defaultF9sLinking.singleF9Next)
                {
                    // An empty series has no manufacturer to look up.
                    if (string.IsNullOrEmpty(thisControl.Text))
                        return;

                    Control nextControl = GetNextControlTabStop(thisControl, false);
                    // The search runs backward, and a previous field that already has text is left
                    // as it is, so a typed manufacturer is never overwritten.
                    if (nextControl == null || nextControl.Name.Length < 3 || !string.IsNullOrEmpty(nextControl.Text))
                        return;


                    if (!isCL)
                    {
                        int nextFID = int.Parse(nextControl.Name.Substring(3));
                        Field nextField = getField(fields, nextFID);
                        if (!nextField.hasDefaultsF9() || nextField.getDefaultF9Type() != MedComp.defaultF9sLinking.singleF9First)
                            return;
                        // For record fields the value is stored through setFieldVal as well as
                        // shown in the control; cl_ controls only get their text set.
                        setFieldVal(nextFID, getManFromLink(externalCLlink, thisControl.Text));
                    }
                    nextControl.Text = getManFromLink(externalCLlink, thisControl.Text);

                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Neither the starting control nor the controls skipped along the way are changed.
        /// </summary>
        public Control GetNextControlTabStop(Control c, bool forward)
        {
            int j = 0;
            // Walks the tab order at most six steps from c and returns the first NORMETOListTextBox it
            // finds. It returns null after six other controls, at the end of the order, or once
            // the application is ending.
            while (!RensaFen.ApplicationEnding)
            {
                j++;
                if (j > 6)
                    return null;
                // Each step asks the parent of the current control, so after a move the next step
                // uses the new control's parent.
                Control ctrlParent = c.Parent;
                Control ctrlNext = ctrlParent.GetNextControl(c, forward);

                if (ctrlNext == null)
                    return null;
                else if (ctrlNext is NORMETOListTextBox)
                    return ctrlNext;

                c = ctrlNext;
            }
            return null;
        }
        /// <summary>
        /// Returns the manufacturer of the first entry whose series name equals text, ignoring
        /// case. For example, with entries (manufacturer "M", series "S1"), text "s1" returns "M".
        /// A null array or no match returns an empty string.
        /// </summary>
        private static string getManFromLink(ExternalContactLens[] excl, string text)
        {
            if (excl != null)
            {
                for (int i = 0; i < excl.Length; i++)
                {
                    if (excl[i].seriesName.ToLower().Equals(text.ToLower()))
                        return excl[i].manufacturerName;
                }
            }
            return "";
        }
        /// <summary>
        /// Collects the series names whose manufacturer equals text, ignoring case, or every series
        /// when text is null or empty. The result is sorted, and a null array gives an empty array.
        /// </summary>
        private static string[] getSeriesFromLink(ExternalContactLens[] excl, string text)
        {
            List<string> series = new List<string>();
            if (excl == null)
                return new string[0];

            for (int i = 0; i < excl.Length; i++)
            {
                if (string.IsNullOrEmpty(text) || text.ToLower().Equals(excl[i].manufacturerName.ToLower()))
                    series.Add(excl[i].seriesName);
            }
            // Sorts with the default string comparison, so the pick list comes out in alphabetical
            // order whatever order the link data used.
            series.Sort();
            return series.ToArray();
        }

        /// <summary>
        /// Reformats a prescription field when focus leaves it, using the field's text type. Blank
        /// text returns before anything is written, so whitespace the user typed stays in place.
        /// </summary>
        private void textFieldLeaveRX(object sender, EventArgs e)
        {
            // Skipped while the page is being disposed, when leave events can still fire.
            if (Disposing)
                return;

            Control ctrl = (Control)sender;
            string text = ctrl.Text.Trim();
            if (string.IsNullOrEmpty(text))
                return;
            int fid = int.Parse(ctrl.Name.Substring(3));
            Field f = getField(fields, fid);
            ctrl.Text = MedComp.getFieldTypeData(f.getTextFieldType(), text);
        }
        /// <summary>
        /// Reformats fields by the number at the end of their name: 1 and 11 are sphere, 2 and 12
        /// cylinder, 3 and 13 prism, and 6 and 16 prism base. Any other number falls back to
        /// sphere. The text is passed untrimmed, even when empty.
        /// </summary>
        private void leaveSPRX(object sender, EventArgs e)
        {
            if (Disposing)
                return;
            // A true FixRXFormat INI setting turns this formatting off completely.
            if (NORMETOAdmin.getBoolIniVal("FixRXFormat"))
                return;

            Control ctrl = (Control)sender;
            int c = int.Parse(ctrl.Name.Substring(3));
            MedComp.textFieldType tft = MedComp.textFieldType.SPHERE;
            if (c == 1 || c == 11)
                tft = MedComp.textFieldType.SPHERE;
            else if (c == 2 || c == 12)
                tft = MedComp.textFieldType.CYLINDER;
            else if (c == 3 || c == 13)
                tft = MedComp.textFieldType.PRISM;
            else if (c == 6 || c == 16)
                tft = MedComp.textFieldType.PRISM_BASE;
            ctrl.Text = MedComp.getFieldTypeData(tft, ctrl.Text);
        }
        /// <summary>
        /// Parses with decimal.TryParse and returns 0 on failure, so "abc", "" and "0" all compare
        /// as equal to zero.
        /// </summary>
        private decimal getDecimal(string val)
        {
            decimal outval;
            if (decimal.TryParse(val, out outval))
                return outval;

            return 0;
        }

        /// <summary>
        /// Copies each non-empty argument into its fixed field: cdhod into -43, cdvod into -51,
        /// cdhos into -50 and cdvos into -52. A field is written only when the values differ as
        /// decimals, so "0.3" against a stored "0.30" causes no write. Null or empty arguments
        /// leave their field alone.
        /// </summary>
        private void linkCDratio(string cdhod, string cdvod, string cdhos, string cdvos)
        {

            if (cdhod != null && !cdhod.Equals(""))
            {
                string cdr = getFieldVal(-43);
                if (getDecimal(cdr).CompareTo(getDecimal(cdhod)) != 0)
                {
                    setField(-43, 0, true, cdhod);
                }
            }
            if (cdvod != null && !cdvod.Equals(""))
            {
                string cdr = getFieldVal(-51);
                if (getDecimal(cdr).CompareTo(getDecimal(cdvod)) != 0)
                {
                    setField(-51, 0, true, cdvod);
                }
            }
            if (cdhos != null && !cdhos.Equals(""))
            {
                string cdr = getFieldVal(-50);
                if (getDecimal(cdr).CompareTo(getDecimal(cdhos)) != 0)
                {
                    setField(-50, 0, true, cdhos);
                }
            }
            if (cdvos != null && !cdvos.Equals(""))
            {
                string cdr = getFieldVal(-52);
                if (getDecimal(cdr).CompareTo(getDecimal(cdvos)) != 0)
                {
                    setField(-52, 0, true, cdvos);
                }
            }

        }
        /// <summary>
        /// Adds a history button and lays it out in a grid inside panel3. Each button's context
        /// menu has the button text as its Tag, and contM is kept with one menu per button.
        /// </summary>
        private void addHistoryButton(string buttonText)
        {
            ContextMenu cm = new ContextMenu();
            System.Windows.Forms.Button b = new System.Windows.Forms.Button();
            cm.Tag = buttonText;
            b.Text = buttonText;
            b.ContextMenu = cm;
            // Clicking any history button goes to bottomCM_click.
            b.Font = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            b.Click += new EventHandler(bottomCM_click);
            panel3.Controls.Add(b);
            Control.ControlCollection cc = panel3.Controls;
            // n counts every control in panel3 after the add, and the new button's slot and
            // position come from that count.
            int n = cc.Count;
            int px = 15;
            int sy = 20;
            int mx = 110;
            int mn = 18;
            int yo = 5;
            // While the buttons fit within names.Length, the width is panel3.Width / names.Length
            // capped at 110. Below 18 the width becomes 18, the height 15 and the top offset 3;
            // otherwise the height is 20 and the offset 5. Example: a width of 440 with 4 names
            // gives 110-wide buttons, 4 per row, so the third button goes to (220, 5).
            if (n <= names.Length)
            {
                contM[n - 1] = cm;
                int width = panel3.Width / names.Length <= mx ? panel3.Width / names.Length : mx;
                int wy = sy;
                if (width < mn)
                {
                    width = mn;
                    wy = px;
                    yo = 3;
                }
                // c is the number of buttons per row. Buttons fill a row left to right and then
                // start the next row one button-height lower.
                int c = panel3.Width / width;
                b.Location = new System.Drawing.Point(((n - 1) % c) * width, (wy) * ((n - 1) / c) + yo);
                b.Size = new System.Drawing.Size(width, wy);
            }
            else
            {
                // Past names.Length, contM is copied into an array one slot longer so the new menu
                // can be stored at the end.
                int cl = contM.Length + 1;
                ContextMenu[] C = new ContextMenu[cl];

                for (int i = 0; i < contM.Length; i++)
                {
                    C[i] = contM[i];
                }
                C[contM.Length] = cm;

                contM = C;

                // The width is now based on n, so it can shrink with each extra button. Every
                // control in panel3 is resized and moved, not only the new one.
                int width = panel3.Width / n <= mx ? panel3.Width / n : mx;
                int wy = sy;
                if (width < mn)
                {
                    width = mn;
                    wy = px;
                    yo = 3;
                }
                int count = panel3.Width / width;
                for (int i = 0; i < n; i++)
                {
                    System.Windows.Forms.Control ct = cc[i];
                    ct.Location = new System.Drawing.Point((i % count) * width, (wy) * (i / count) + yo);
                    ct.Size = new System.Drawing.Size(width, wy);
                }

            }
        }
        /// <summary>
        /// Opens the medication order form for one drug slot. A Button sender supplies the slot
        /// number from its Tag, and any other sender, including null, gives slot 0. drugnum is a
        /// field, so the chosen slot remains set after this call.
        /// </summary>
        private void addMedicationOrderToField(object o, System.EventArgs e)
        {

            if (o == null || !(o is System.Windows.Forms.Button))
            {
                drugnum = 0;
            }
            else
            {
                drugnum = int.Parse(((System.Windows.Forms.Button)o).Tag.ToString());
            }
            // An order already saved under "drugf" plus the slot is opened for editing; without
            // one, the form starts a new order from editDate.
            string order = CNIcomponent.getStrFromXML(drug_med_xml, "drugf" + drugnum);
            if (order != null)
            {
                recPage_formulary med = new recPage_formulary(medicationOrderWrappper.Deserialize<MedicationOrder>(order), new System.EventHandler(updateMedication), drugnum);
            }
            else
            {
                recPage_formulary med = new recPage_formulary(editDate, new System.EventHandler(updateMedication), drugnum);
            }
        }
        /// <summary>
        /// Rebuilds the tabs of an earlier record from template as read-only pages in tabControl2.
        /// It reads a count "numst" and names "st0", "st1" and so on from the record's "sts" XML.
        /// Each name is matched to the first template tab with the same name, and its fields are
        /// recreated, filled and locked. A name with no matching tab is logged and skipped.
        /// </summary>
        private void addOldFields(MedRecTemplate template, System.Windows.Forms.TabControl tabcontrol2, MedComp mc, List<RecTabPage> lrtp)
        {
            string sts = CNIcomponent.getStrFromXML(mc.xml, "sts");
            int numt = CNIcomponent.getIntFromXML(sts, "numst");
            int numst = numt;
            string[] st = new string[numst];
            for (int i = 0; i < numt; i++)
                st[i] = CNIcomponent.getStrFromXML(sts, "st" + i);
            RecTabPage[] oldrecpage = new RecTabPage[numst];
            int[] nf = new int[numst];
            // The code pick lists are fetched once and shared by every page built below.
            string[][] diadata = getDiagCodesF9s();
            string[][] bildata = getBillingF9s();
            object[][] drudata = getDrugF9s();
            string[][] aldata = getAllergyF9s();
            System.Windows.Forms.TabPage[] page = new System.Windows.Forms.TabPage[numst];
            var fieldpg = template.FieldPageArray;
            var fieldarr = template.FieldArray;
            var f9sarr = template.F9sArray;
            var rectabpage = template.RecTabPageArray;
            for (int i = 0; i < st.Length; i++)
            {
                for (int j = 0; j < rectabpage.Length; j++)
                {
                    if (string.Equals(st[i], rectabpage[j].name))
                    {
                        oldrecpage[i] = new RecTabPage(false, false, false, rectabpage[j].drug, rectabpage[j].sc_name,
                            rectabpage[j].name, rectabpage[j].backColor, false);
                        // Each rebuilt tab is marked for saving and added to lrtp, the caller's
                        // list, in record order.
                        oldrecpage[i].save = true;
                        lrtp.Add(oldrecpage[i]);
                        page[i] = new System.Windows.Forms.TabPage(rectabpage[j].sc_name);
                        // The tab's Tag holds the record start date in MM/dd/yyyy form.
                        page[i].Tag = NORMETOAdmin.displayDate(mc.startDateTime, "MM/dd/yyyy");
                        page[i].AutoScroll = true;
                        // Layout is suspended while controls are added and resumed before values
                        // are filled in.
                        page[i].SuspendLayout();
                        if (oldrecpage[i].drug && company.useNewDrugRX)
                        {
                            // Drug tabs get a single medication list for field -5 when the company
                            // uses the new drug RX. The template's field is used only when its
                            // type is DRUGSIG; otherwise a new field definition takes its place.
                            normeto.libs.Field f = getField(fieldarr, -5);

                            if (f == null || f.type != Field.FieldType.DRUGSIG)
                                f = new normeto.libs.Field(-5, true, 14, 0, 0, "Drug RX", false);

                            nf[i]++; 
                            CNIMedList drug = (CNIMedList)addField(admin, f, new normeto.libs.FieldPage(i, -5, 0, 0, 0, 0, 750, 0, 0, 0, null, null, 0, 0),
                                page[i], false, null, nf[i], true, false, System.Windows.Forms.BorderStyle.None, null, null, null, null, null, null, null, null,
                                null, null, null, new System.EventHandler(updateProblemList), null, null, null, null, readOnly, ref fieldWrapFidSortedList,
                                ref fieldWrapTypeSortedList, null, 0, true);
                            drug.AcctID = acctid;
                        }
                        else
                        {
                            for (int j1 = 0; j1 < fieldpg.Length; j1++)
                            {
                                try
                                {
                                    FieldPage fp = fieldpg[j1];
                                    // FieldPage entries are numbered by the template tab position
                                    // j, not by the position i in the record.
                                    if (fp.page == j)
                                    {
                                        Field f = getField(fieldarr, fp.fid);
                                        if (f != null && f.visible == true)
                                        {
                                            // nf[i] counts the controls added to this page, and
                                            // each count is passed to addField.
                                            nf[i]++;

                                            var bstyle = System.Windows.Forms.BorderStyle.Fixed3D;
                                            if (Utilities.recPage_hidebox)
                                                bstyle = System.Windows.Forms.BorderStyle.None;

                                            Control c = addField(admin, f, fp, page[i], oldrecpage[i].show_old, getF9s(f9sarr, fp.fid), nf[i], true, false,
                                                bstyle,
                                               null, null, diadata, null, bildata, null, drudata, aldata, null,
                                               null, null, new System.EventHandler(updateProblemList), null, null, null, null, readOnly, ref fieldWrapFidSortedList, ref fieldWrapTypeSortedList,
                                               null, 0, true);

                                        }
                                    }
                                }
                                catch (Exception b)
                                {
                                    Logger.WriteError(b);
                                }
                            }
                        }
                        page[i].ResumeLayout();
                        // Values are filled only after all controls exist, so each value has a
                        // control to land in.
                        addTextValuesToOldPage(mc, page[i], template.getFields().ToArray());
                        this.addAddendum(page[i], rectabpage[j].name, mc);
                        tabControl2.TabPages.Add(page[i]);
                        // Stops at the first template tab with this name.
                        break;
                    }
                }
                if (page[i] != null)
                {
                    // Only the page's direct children are visited. Group boxes go behind the
                    // fields, buttons go in front but disabled, and editable controls become
                    // read-only or disabled.
                    Control.ControlCollection cc = page[i].Controls;
                    for (int n = 0; n < cc.Count; n++)
                    {
                        System.Windows.Forms.Control c = cc[n];
                        if (c is System.Windows.Forms.GroupBox)
                        {
                            c.SendToBack();
                        }
                        else if (c is System.Windows.Forms.Button)
                        {
                            c.BringToFront();
                            c.Enabled = false;
                        }
                        else if (c is System.Windows.Forms.TextBox)
                        {
                            ((System.Windows.Forms.TextBox)c).ReadOnly = true;
                        }
                        else if (c is System.Windows.Forms.DataGridView)
                        {
                            ((System.Windows.Forms.DataGridView)c).ReadOnly = true;
                        }
                        else if (c is BillingGridControl) {
                            BillingGridControl bp = (BillingGridControl)c;
                            bp.ReadOnly = true;
                        }
                        else if (c is CodeUserCtrl) {
                            CodeUserCtrl cuser = (CodeUserCtrl)c;
                            cuser.ReadOnly = true;
                        }
                        else if (c is ParticipantCtrl) {
                            ParticipantCtrl partic = (ParticipantCtrl)c;
                            partic.ReadOnly = true;
                        }
                        else if (c is CareTeamCtrl) {
                            CareTeamCtrl cteam = (CareTeamCtrl)c;
                            cteam.ReadOnly = true;
                        }
                        else if (c is System.Windows.Forms.CheckBox)
                        {
                            c.Enabled = false;
                        }
                        else if (c is ProcedureCtrl) {
                            ProcedureCtrl pCtrl = (ProcedureCtrl)c;
                            pCtrl.ReadOnly = true;
                        }
                        else if (c is InterventionCtrl) {
                            InterventionCtrl iCtrl = (InterventionCtrl)c;
                            iCtrl.ReadOnly = true;
                        }
                        else if (c is VitalSignCtrl) {
                            VitalSignCtrl VSCtrl = (VitalSignCtrl)c;
                            VSCtrl.ReadOnly = true;                            
                        }
                        else if (c is SmokingStatusCtrl) {
                            SmokingStatusCtrl VSCtrl = (SmokingStatusCtrl)c;
                            VSCtrl.ReadOnly = true;
                        }
                        else if (c is ImplantableDeviceCtrl)
                        {
                            ImplantableDeviceCtrl VSCtrl = (ImplantableDeviceCtrl)c;
                            VSCtrl.ReadOnly = true;
                        }
                    }

                }
                else
                {
                    // Reached when no template tab matched, since page[i] is set only inside a
                    // match.
                    Logger.Write(LoggingLevel.WARN, "Old tab " + st[i] + " not found in old template " + template.templateid);
                }
            }
        }

        /// <summary>
        /// Merges two value lists stored as XML. If either input is null or empty, the other is
        /// returned as it is. Otherwise the old entries are kept in order, then the added entries
        /// not already in old are appended, and every entry is renumbered from 0. Example: old [a,
        /// b] and add [b, c] give [a, b, c] under keys "0", "1" and "2".
        /// </summary>
        private string addRslipVal(string old, string add)
        {
            if (old == null || string.Equals(old, ""))
            {
                return add;
            }
            else if (add == null || string.Equals(add, ""))
            {
                return old;
            }
            else
            {
                string[] oldlist = getDatFromXML(old);
                string[] addlist = getDatFromXML(add);
                List<string> re = new List<string>(oldlist);
                System.Text.StringBuilder sb;
                for (int i = 0; i < addlist.Length; i++)
                {
                    // isnew is set when the entry already exists in old, and only entries left
                    // false are appended. The check is against old only, so a value that repeats
                    // within add is appended each time.
                    bool isnew = false;
                    for (int j = 0; j < oldlist.Length; j++)
                    {
                        if (string.Equals(addlist[i], oldlist[j]))
                        {
                            isnew = true;
                            break;
                        }
                    }
                    if (!isnew)
                    {
                        re.Add(addlist[i]);
                    }
                }
                sb = new System.Text.StringBuilder();
                for (int i = 0; i < re.Count; i++)
                {
                    // Each kept entry is written back with makexml, keyed by its new position.
                    sb.Append(re[i].makexml(i + ""));
                }
                return sb.ToString();
            }
        }

    }
}
