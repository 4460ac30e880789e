/*
 * Writes the kiosk's sign-in answers into the current patient. Both setters read the same cursor:
 * patients[currentPatientIndex], currentModules[currentModuleIndex] and currentModuleSubStage.
 * They must therefore run before the caller advances that cursor. The sub-stage selects which
 * field of a module an answer fills. In the Insurance module, currentInsuranceField selects the
 * field and the sub-stage indexes the insurance slot. The Not Listed handler stores an empty
 * choice, redirects or skips, moves the cursor and redraws with reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2 : Form
    {
        /// <summary>
        /// Stores a choice (text, and the row's Tag where it has one) into the current patient, in
        /// the field getConfirmEntryForThisModuleAndSubStage asked for. "" stores an empty answer.
        /// </summary>
        private void handleSettingForSelection(string text, object tag)
        {
            Patient p = patients[currentPatientIndex];
            int s = currentModuleSubStage;
            switch (currentModules[currentModuleIndex])
            {
                case KioskSignInModules.ConfirmContactInfoPatientAddress:
                    // Address sub-stages 1 to 3 are state, city and zip. Sub-stage 4 holds the
                    // typed lines, which the standard-input setter stores. Any other sub-stage
                    // stores nothing.
                    if (s == 1) p.Patient_State = text;
                    else if (s == 2) p.patient_city = text;
                    else if (s == 3) p.Patient_Zip = text;
                    break;
                case KioskSignInModules.ConfirmDemographics:
                    // The rows' Tags are the SelectableItems; the keys are those the getter reads.
                    KioskMedCompDatapoints[] keys = { KioskMedCompDatapoints.LanguageSpokenHomeOID, KioskMedCompDatapoints.RaceHistoryOID, KioskMedCompDatapoints.EthnicityHistoryOID, KioskMedCompDatapoints.SmokingStatusOID };
                    // The sub-stage picks the key: 1 language, 2 race, 3 ethnicity, 4 smoking. A
                    // row without a SelectableItem Tag, such as the "" choice with a null tag,
                    // adds nothing. Each choice appends a new pair.
                    if (tag is SelectableItem && s >= 1 && s <= keys.Length)
                        medCompList[currentPatientIndex].Add(new KeyValuePair<int, SelectableItem>((int)keys[s - 1], (SelectableItem)tag));
                    break;
                case KioskSignInModules.ConfirmEmployment:
                    if (s == 1)
                    {
                        // All three flags are set from one answer, so at most one is true. Any
                        // other text, such as "", leaves all three false.
                        p.setPatValue(Patient.pfields.chkEmployed, text == "Employed");
                        p.setPatValue(Patient.pfields.chkFulltime, text == "Full-Time Student");
                        p.setPatValue(Patient.pfields.chkParttime, text == "Part-Time Student");
                    }
                    else if (s == 2) p.setPatValue(Patient.pfields.Employer, text);
                    break;
                case KioskSignInModules.ConfirmPatientInfo:
                    if (s == 1) p.patient_title = text;
                    break;
                case KioskSignInModules.MaritalStatus: p.setPatValue(Patient.pfields.marital_status, text); break;
                case KioskSignInModules.Referral: p.setPatValue(Patient.pfields.source, text); break;
                case KioskSignInModules.PrefContact: p.setPatValue(Patient.pfields.pref_contact, text); break;
                // Only the first character is kept, so "Female" gives 'F'. An empty answer gives a
                // space.
                case KioskSignInModules.Sex: p.patient_sex = string.IsNullOrEmpty(text) ? ' ' : text[0]; break;
                case KioskSignInModules.Insurance:
                    if (currentInsuranceField == Patient.ifields.insid)
                    {
                        // The chosen name is matched exactly against the insurances. No match,
                        // typed text or "" gives 0, which is stored in the patient as "". This
                        // keeps currentInsIDList[s] in step with the patient.
                        Insurance ins = allInsurances == null ? null : allInsurances.FirstOrDefault(i => i.Name == text);
                        currentInsIDList[s] = ins == null ? 0 : ins.insid;
                        p.setPatientInsValue(Patient.ifields.insid, s, currentInsIDList[s] == 0 ? "" : currentInsIDList[s].ToString());
                    }
                    else if (currentInsuranceField == Patient.ifields.insplanid)
                    {
                        // The Tag is the plan's id (insPlanListToArrayOfPlanIDs); a typed plan has none.
                        int planId;
                        // A Tag of "42" gives plan 42. A null or non-numeric Tag gives 0, stored
                        // as "".
                        currentInsPlanList[s] = tag is string && int.TryParse((string)tag, out planId) ? planId : 0;
                        p.setPatientInsValue(Patient.ifields.insplanid, s, currentInsPlanList[s] == 0 ? "" : currentInsPlanList[s].ToString());
                    }
                    else if (currentInsuranceField == Patient.ifields.p_sex)
                        p.setPatientInsValue(Patient.ifields.p_sex, s, string.IsNullOrEmpty(text) ? "" : text.Substring(0, 1));
                    else
                        p.setPatientInsValue(currentInsuranceField, s, text);
                    break;
            }
        }

        /// <summary>
        /// Stores typed input into the current patient: a DateTime (or null) for dates, strings for
        /// text and phones (second for twoString), the front and back JPEG bytes for images.
        /// </summary>
        private void handleSettingForStandardInput(object first, object second)
        {
            Patient p = patients[currentPatientIndex];
            int s = currentModuleSubStage;
            // A first value that is not a string, such as a DateTime or image bytes, gives ""
            // here. Those cases read first directly.
            string text = first as string ?? "";
            switch (currentModules[currentModuleIndex])
            {
                case KioskSignInModules.ConfirmContactInfoPatientAddress:
                    // The address arrives as two lines; a null second line is stored as "".
                    if (s == 4) { p.patient_address1 = text; p.patient_address2 = second as string ?? ""; }
                    break;
                // first must be a DateTime or null; any other type makes this cast throw
                // InvalidCastException.
                case KioskSignInModules.Birthday: p.birthday = (DateTime?)first; break;
                case KioskSignInModules.Email: p.setPatValue(Patient.pfields.Email_Address, text); break;
                case KioskSignInModules.ConfirmPatientInfo:
                    // Sub-stage 2 collects the first and last name together.
                    if (s == 2) { p.patient_first_name = text; p.patient_last_name = second as string ?? ""; }
                    else if (s == 3) p.patient_middle_name = text;
                    else if (s == 4) p.patient_suffix = text;
                    else if (s == 5) p.PatientNickname = text;
                    break;
                case KioskSignInModules.ConfirmContactInfoPhone:
                    if (s == 1) p.Patient_Home_Phone = text;
                    else if (s == 2) p.setPatValue(Patient.pfields.cellPhone, text);
                    else if (s == 3) p.Patient_Work_Phone = text;
                    else if (s == 4) p.setPatValue(Patient.pfields.patient_other_phone, text);
                    break;
                case KioskSignInModules.InsuranceLogo:
                    // The images are kept per patient and per slot as [front, back]. A new scan
                    // replaces the slot's earlier pair.
                    insImages[currentPatientIndex][s] = new byte[][] { (byte[])first, (byte[])second };
                    break;
                case KioskSignInModules.Insurance:
                    if (currentInsuranceField == Patient.ifields.SaveImagesRequests)
                        insImages[currentPatientIndex][s] = new byte[][] { (byte[])first, (byte[])second };
                    else if (currentInsuranceField == Patient.ifields.p_bd)
                        p.setPatientInsValue(Patient.ifields.p_bd, s, NORMETOAdmin.displayDate((DateTime?)first));
                    else
                        p.setPatientInsValue(currentInsuranceField, s, text);
                    break;
            }
        }

        /// <summary>
        /// "Not Listed" / "Just Me" / "NONE" under the selection list: an identify list goes on as
        /// when nothing matched, a choice stores an empty answer, anything else moves on.
        /// </summary>
        private void signInSelectBtnNotListed_Click(object sender, EventArgs e)
        {
            // Clicks outside the sign-in page are ignored.
            if (currentPage != KioskPage.signIn) return;
            KioskSignInModules module = currentModules[currentModuleIndex];
            if (module == KioskSignInModules.identify || module == KioskSignInModules.identifyAndAdd || module == KioskSignInModules.signInExamined)
            {
                // The noMatch option sends the patient to the front-desk end page. The return
                // skips reload.
                if (CNIcomponent.getBoolFromXML(moduleOptions[module], "noMatch"))
                {
                    runEndPageRedirectToFrontDesk();
                    return;
                }
                if (module == KioskSignInModules.identify)
                {
                    // identify is replaced in place by signInExamined at sub-stage 0. It is given
                    // identify's options so that later moduleOptions lookups for it succeed. The
                    // ContainsKey check stops Add from throwing on a duplicate key.
                    currentModules[currentModuleIndex] = KioskSignInModules.signInExamined;
                    currentModuleSubStage = 0;
                    if (!moduleOptions.ContainsKey(KioskSignInModules.signInExamined))
                        moduleOptions.Add(KioskSignInModules.signInExamined, moduleOptions[KioskSignInModules.identify]);
                }
                else advanceToNextModule();
            }
            else if (module != KioskSignInModules.whoIsComingIn && module != KioskSignInModules.MoreInsurance
                && (currentModuleSubStage > 0 || module == KioskSignInModules.Insurance))
            {
                // This branch is reached for choice sub-stages past 0, and for Insurance at any
                // stage, but not for whoIsComingIn or MoreInsurance. The empty answer clears the
                // field. Insurance then moves by advanceInsurance, and other modules move to the
                // next sub-stage.
                handleSettingForSelection("", null);
                if (module == KioskSignInModules.Insurance) advanceInsurance();
                else currentModuleSubStage++;
            }
            else advanceToNextModule();
            // Redraws the page for the moved cursor on every path except the noMatch redirect.
            reload();
        }
    }
}
