/*
 * Builds the confirmation text a kiosk shows for each sign-in module and works out whether the
 * module's data is complete, partly filled or absent. grabInfoForConfirmation reads the module's
 * option XML from moduleOptions and picks the fields enabled in its checkList. It returns display
 * lines plus two flags, using strOrInfoMissing for the "(Info Missing)" placeholder.
 * filterMedCompXMLsForARRA reduces the medical component records fetched through admin to four
 * datapoints for the demographics branch. advanceToNextModule moves the shared cursor of
 * currentModuleSubStage, currentPatientIndex and currentModuleIndex, so for most modules every
 * patient in the group passes a module before the next module starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using normeto.libs;


using GARMEMEX;

namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2 : Form {

        /// <summary>
        /// Each checked field can clear one flag: a missing field clears allInfoAvailable and a
        /// present field clears allInfoMissing. Both false means partly filled. For example, an
        /// address checkList enabling Address and ZIP, with address1 set and ZIP empty, ends with
        /// both flags false. A module that matches no branch returns an empty array with both flags
        /// still true. This method can also write to the patient, in the MaritalStatus branch.
        /// </summary>
        string[] grabInfoForConfirmation(KioskSignInModules currentModule, Patient p, out bool allInfoAvailable, out bool allInfoMissing) {
            allInfoAvailable = true; //default to info available, set to false in cases where info is missing
            allInfoMissing = true; //default to no info available, set to false in cases where info is available

            List<string> info = new List<string>(); //list for confirmation string
            // The option XML for the module; most branches read its checkList element, whose
            // boolean children name the fields to confirm.
            string xml = moduleOptions[currentModule];

            if (currentModule == KioskSignInModules.ConfirmContactInfoPatientAddress) {
                string checkList = CNIcomponent.getStrFromXML(xml, "checkList");
                // Any enabled address field that is null or empty makes the module not fully
                // available.
                if ((CNIcomponent.getBoolFromXML(checkList, "Address") && string.IsNullOrEmpty(p.patient_address1)) || (CNIcomponent.getBoolFromXML(checkList, "ZIP") && string.IsNullOrEmpty(p.Patient_Zip)) || (CNIcomponent.getBoolFromXML(checkList, "City") && string.IsNullOrEmpty(p.patient_city)) || (CNIcomponent.getBoolFromXML(checkList, "State") && string.IsNullOrEmpty(p.Patient_State)))
                    allInfoAvailable = false;
                // Any enabled address field that has a value means the module is not entirely
                // missing.
                if ((CNIcomponent.getBoolFromXML(checkList, "Address") && !string.IsNullOrEmpty(p.patient_address1)) || (CNIcomponent.getBoolFromXML(checkList, "ZIP") && !string.IsNullOrEmpty(p.Patient_Zip)) || (CNIcomponent.getBoolFromXML(checkList, "City") && !string.IsNullOrEmpty(p.patient_city)) || (CNIcomponent.getBoolFromXML(checkList, "State") && !string.IsNullOrEmpty(p.Patient_State)))
                    allInfoMissing = false;

                if (CNIcomponent.getBoolFromXML(checkList, "Address")) {
                    if (string.IsNullOrWhiteSpace(p.patient_address1))
                        info.Add("(Info Missing)");
                    else {
                        info.Add("Address: " + p.patient_address1);
                        // The second address line is added as its own unlabeled entry with no
                        // placeholder, so it may be empty or null, and it is skipped when the
                        // first line is blank.
                        info.Add(p.patient_address2);
                    }
                }
                if (CNIcomponent.getBoolFromXML(checkList, "City"))
                    info.Add("City: " + strOrInfoMissing(p.patient_city));
                if (CNIcomponent.getBoolFromXML(checkList, "State"))
                    info.Add("State: " + strOrInfoMissing(p.Patient_State));
                if (CNIcomponent.getBoolFromXML(checkList, "ZIP"))
                    info.Add("Zip: " + strOrInfoMissing(p.Patient_Zip));
            }
            else if (currentModule == KioskSignInModules.ConfirmDemographics) {
                string checkList = CNIcomponent.getStrFromXML(xml, "checkList");
                // Fetches all medical component XML records for the account and keeps the
                // language, race, ethnicity and smoking values; err is set by the call and checked
                // by quickErrorCheck just after.
                Dictionary<int, string> fields = filterMedCompXMLsForARRA(admin.get<List<string>>(out err, KioskAdminRequests.GetMedCompXMLs, p.acctid.ToString()));
                quickErrorCheck("Error retrieving medical records for confirming ARRA");

                // Indexing fields by these four keys cannot fail on a missing key, because
                // filterMedCompXMLsForARRA always adds all four, with null for any value not
                // found.
                if ((CNIcomponent.getBoolFromXML(checkList, "language") && string.IsNullOrEmpty(fields[(int)KioskMedCompDatapoints.LanguageSpokenHomeOID])) || (CNIcomponent.getBoolFromXML(checkList, "race") && string.IsNullOrEmpty(fields[(int)KioskMedCompDatapoints.RaceHistoryOID])) || (CNIcomponent.getBoolFromXML(checkList, "ethnicity") && string.IsNullOrEmpty(fields[(int)KioskMedCompDatapoints.EthnicityHistoryOID])) || (CNIcomponent.getBoolFromXML(checkList, "smokingStatus") && string.IsNullOrEmpty(fields[(int)KioskMedCompDatapoints.SmokingStatusOID])))
                {
                    allInfoAvailable = false;
                }
                if ((CNIcomponent.getBoolFromXML(checkList, "language") && !string.IsNullOrEmpty(fields[(int)KioskMedCompDatapoints.LanguageSpokenHomeOID])) || (CNIcomponent.getBoolFromXML(checkList, "race") && !string.IsNullOrEmpty(fields[(int)KioskMedCompDatapoints.RaceHistoryOID])) || (CNIcomponent.getBoolFromXML(checkList, "ethnicity") && !string.IsNullOrEmpty(fields[(int)KioskMedCompDatapoints.EthnicityHistoryOID])) || (CNIcomponent.getBoolFromXML(checkList, "smokingStatus") && !string.IsNullOrEmpty(fields[(int)KioskMedCompDatapoints.SmokingStatusOID])))
                {
                    allInfoMissing = false;
                }
                if (CNIcomponent.getBoolFromXML(checkList, "language"))
                    info.Add("Language: " + strOrInfoMissing(fields[(int)KioskMedCompDatapoints.LanguageSpokenHomeOID]));
                if (CNIcomponent.getBoolFromXML(checkList, "race"))
                    info.Add("Race: " + strOrInfoMissing(fields[(int)KioskMedCompDatapoints.RaceHistoryOID]));
                if (CNIcomponent.getBoolFromXML(checkList, "ethnicity"))
                    info.Add("Ethnicity: " + strOrInfoMissing(fields[(int)KioskMedCompDatapoints.EthnicityHistoryOID]));
                if (CNIcomponent.getBoolFromXML(checkList, "smokingStatus"))
                    info.Add("Smoking?: " + strOrInfoMissing(fields[(int)KioskMedCompDatapoints.SmokingStatusOID]));

            }
            else if (currentModule == KioskSignInModules.Birthday) {
                // Birthday has no checkList: a null birthday is the only missing case and any
                // value counts as present.
                if (p.birthday == null)
                    allInfoAvailable = false;
                else
                    allInfoMissing = false;
                // The date is formatted through NORMETOAdmin.displayDate only when present, so the
                // formatter never receives null.
                info.Add("Birthday: " + (p.birthday == null ? "(Info Missing)" : NORMETOAdmin.displayDate(p.birthday)));
            }
            else if (currentModule == KioskSignInModules.Email) {
                if (string.IsNullOrEmpty(p.getEmailAddress()))
                    allInfoAvailable = false;
                else
                    allInfoMissing = false;
                info.Add("Email Address: " + strOrInfoMissing(p.getEmailAddress()));
            }
            else if (currentModule == KioskSignInModules.ConfirmEmployment) {
                string checkList = CNIcomponent.getStrFromXML(xml, "checkList");
                // The checkList decides only the flags here; both employment lines below are
                // always listed, even when unchecked.
                if ((CNIcomponent.getBoolFromXML(checkList, "employer") && string.IsNullOrEmpty(p.getEmployer())) ||
                    (CNIcomponent.getBoolFromXML(checkList, "employment") && string.IsNullOrEmpty(p.getPatientEmploymentStatus())))
                    allInfoAvailable = false;
                if ((CNIcomponent.getBoolFromXML(checkList, "employer") && !string.IsNullOrEmpty(p.getEmployer())) ||
                    (CNIcomponent.getBoolFromXML(checkList, "employment") && !string.IsNullOrEmpty(p.getPatientEmploymentStatus())))
                    allInfoMissing = false;
                info.Add("Employment Status: " + strOrInfoMissing(p.getPatientEmploymentStatus()));
                info.Add("Employer/School: " + strOrInfoMissing(p.getEmployer()));
            }
            else if (currentModule == KioskSignInModules.ConfirmPatientInfo) {
                string checkList = CNIcomponent.getStrFromXML(xml, "checkList");
                // One FirstLast option covers both first and last name, so either name being empty
                // marks the module not fully available.
                if ((CNIcomponent.getBoolFromXML(checkList, "FirstLast") && string.IsNullOrEmpty(p.patient_first_name)) || (CNIcomponent.getBoolFromXML(checkList, "Middle") && string.IsNullOrEmpty(p.patient_middle_name)) || (CNIcomponent.getBoolFromXML(checkList, "FirstLast") && string.IsNullOrEmpty(p.patient_last_name)) || (CNIcomponent.getBoolFromXML(checkList, "Nickname") && string.IsNullOrEmpty(p.patient_nickname)) || (CNIcomponent.getBoolFromXML(checkList, "Title") && string.IsNullOrEmpty(p.patient_title)) || (CNIcomponent.getBoolFromXML(checkList, "Suffix") && string.IsNullOrEmpty(p.patient_suffix)))
                    allInfoAvailable = false;
                if ((CNIcomponent.getBoolFromXML(checkList, "FirstLast") && !string.IsNullOrEmpty(p.patient_first_name)) || (CNIcomponent.getBoolFromXML(checkList, "Middle") && !string.IsNullOrEmpty(p.patient_middle_name)) || (CNIcomponent.getBoolFromXML(checkList, "FirstLast") && !string.IsNullOrEmpty(p.patient_last_name)) || (CNIcomponent.getBoolFromXML(checkList, "Nickname") && !string.IsNullOrEmpty(p.patient_nickname)) || (CNIcomponent.getBoolFromXML(checkList, "Title") && !string.IsNullOrEmpty(p.patient_title)) || (CNIcomponent.getBoolFromXML(checkList, "Suffix") && !string.IsNullOrEmpty(p.patient_suffix)))
                    allInfoMissing = false;
                // The order of these lines sets the display order (title, first, middle, last,
                // suffix, nickname), not the order of the checks above.
                if (CNIcomponent.getBoolFromXML(checkList, "Title"))
                    info.Add("Title: " + strOrInfoMissing(p.patient_title));
                if (CNIcomponent.getBoolFromXML(checkList, "FirstLast"))
                    info.Add("First: " + strOrInfoMissing(p.patient_first_name));
                if (CNIcomponent.getBoolFromXML(checkList, "Middle"))
                    info.Add("Middle: " + strOrInfoMissing(p.patient_middle_name));
                if (CNIcomponent.getBoolFromXML(checkList, "FirstLast"))
                    info.Add("Last: " + strOrInfoMissing(p.patient_last_name));
                if (CNIcomponent.getBoolFromXML(checkList, "Suffix"))
                    info.Add("Suffix: " + strOrInfoMissing(p.patient_suffix));
                if (CNIcomponent.getBoolFromXML(checkList, "Nickname"))
                    info.Add("Nickname: " + strOrInfoMissing(p.patient_nickname));
            }
            else if (currentModule == KioskSignInModules.MaritalStatus) {
                // An "Unknown" or empty status counts as missing and also stores "U" as the
                // patient's marital status, so the patient record changes while confirming.
                if (p.getMaritalStatus() == "Unknown" || string.IsNullOrEmpty(p.getMaritalStatus())) { //unknown case - patient was passed before being able to submit a value - set the value
                    p.setPatValue(Patient.pfields.marital_status, "U");
                    allInfoAvailable = false;
                }
                else
                    allInfoMissing = false;
                info.Add("Marital Status: " + strOrInfoMissing(p.getMaritalStatus()));
            }
            else if (currentModule == KioskSignInModules.ConfirmContactInfoPhone) {
                string checkList = CNIcomponent.getStrFromXML(xml, "checkList");
                // A phone counts as missing when it is null, empty or starts with "(   )", the
                // blank area-code form; such a value still shows as-is below, since it is not
                // whitespace.
                if ((CNIcomponent.getBoolFromXML(checkList, "Home") && (string.IsNullOrEmpty(p.Patient_Home_Phone) || p.Patient_Home_Phone.StartsWith("(   )"))) ||
                    (CNIcomponent.getBoolFromXML(checkList, "Cell") && (string.IsNullOrEmpty(p.getCellPhone()) || p.getCellPhone().StartsWith("(   )"))) ||
                    (CNIcomponent.getBoolFromXML(checkList, "Other") && (string.IsNullOrEmpty(p.getOtherPhone()) || p.getOtherPhone().StartsWith("(   )"))) ||
                    (CNIcomponent.getBoolFromXML(checkList, "Work") && (string.IsNullOrEmpty(p.Patient_Work_Phone) || p.Patient_Work_Phone.StartsWith("(   )"))))
                    allInfoAvailable = false;
                if ((CNIcomponent.getBoolFromXML(checkList, "Home") && (!string.IsNullOrEmpty(p.Patient_Home_Phone) && !p.Patient_Home_Phone.StartsWith("(   )"))) ||
                    (CNIcomponent.getBoolFromXML(checkList, "Cell") && (!string.IsNullOrEmpty(p.getCellPhone()) && !p.getCellPhone().StartsWith("(   )"))) ||
                    (CNIcomponent.getBoolFromXML(checkList, "Other") && (!string.IsNullOrEmpty(p.getOtherPhone()) && !p.getOtherPhone().StartsWith("(   )"))) ||
                    (CNIcomponent.getBoolFromXML(checkList, "Work") && (!string.IsNullOrEmpty(p.Patient_Work_Phone) && !p.Patient_Work_Phone.StartsWith("(   )"))))
                    allInfoMissing = false;
                if (CNIcomponent.getBoolFromXML(checkList, "Home"))
                    info.Add("Home Phone: " + strOrInfoMissing(p.Patient_Home_Phone));
                if (CNIcomponent.getBoolFromXML(checkList, "Cell"))
                    info.Add("Cell Phone: " + strOrInfoMissing(p.getCellPhone()));
                if (CNIcomponent.getBoolFromXML(checkList, "Work"))
                    info.Add("Work Phone: " + strOrInfoMissing(p.Patient_Work_Phone));
                if (CNIcomponent.getBoolFromXML(checkList, "Other"))
                    info.Add("Other Phone: " + strOrInfoMissing(p.getOtherPhone()));
            }
            else if (currentModule == KioskSignInModules.PrefContact) {
                // The flags use getPrefInfo while the display line uses getPrefType, so the two
                // can differ in what they treat as set.
                if (string.IsNullOrEmpty(p.getPrefInfo(false, false)))
                    allInfoAvailable = false;
                else
                    allInfoMissing = false;
                info.Add("Preferred Form of Contact: " + strOrInfoMissing(p.getPrefType(false)));
            }
            else if (currentModule == KioskSignInModules.Referral) {
                string val = p.getReferral();
                // A referral of exactly "None" counts as missing like a blank one, yet it is still
                // displayed as "None".
                if (string.IsNullOrWhiteSpace(val) || val.Equals("None"))
                    allInfoAvailable = false;
                else
                    allInfoMissing = false;
                info.Add("Referred Here By: " + strOrInfoMissing(p.getReferral()));
            }
            else if (currentModule == KioskSignInModules.Sex) {
                // Only 'F' or 'M' count as present. Any other character is shown as-is, except a
                // whitespace character such as ' ', which shows the placeholder.
                if (p.patient_sex != 'F' && p.patient_sex != 'M')
                    allInfoAvailable = false;
                else
                    allInfoMissing = false;
                info.Add("Physical Sex: " + strOrInfoMissing(p.patient_sex.ToString()));
            }
            else if (currentModule == KioskSignInModules.InsuranceLogo) {
                // This module always reports no info on file and adds no display lines.
                allInfoMissing = true;
                allInfoAvailable = false;
            }
            else if (currentModule == KioskSignInModules.Insurance) {
                // Walks every Patient.ifields index; the checkList keys are the indices as strings
                // ("0", "1", ...). The loop stops early once both flags are false, because the
                // module is then already known to be partly filled.
                for (int i = 0; (allInfoAvailable || allInfoMissing) && i < Enum.GetNames(typeof(Patient.ifields)).Length; i++) {
                    if (CNIcomponent.getBoolFromXML(CNIcomponent.getStrFromXML(xml, "checkList", true), i.ToString())) {
                        bool missing;
                        // For the card images slot the images are checked first. If the image
                        // request returns null, the slot counts as missing and the stored value is
                        // not read.
                        if (i == (int)Patient.ifields.SaveImagesRequests && admin.get<Image[]>(out err, KioskAdminRequests.GetInsCard, new string[] { p.acctid.ToString(), currentModuleSubStage.ToString() }) == null) //insurance card image check
                            missing = true;
                        else
                            missing = string.IsNullOrEmpty(p.getPatientInsValue((Patient.ifields)i, currentModuleSubStage));
                        if (missing)
                            allInfoAvailable = false;
                        else
                            allInfoMissing = false;
                    }
                }
                // Slots whose ID is 0 are skipped. Each other slot yields its plan name, holder,
                // group, copay and a blank separator line.
                for (int i = 0; i < currentInsIDList.Count; i++) {
                    if (currentInsIDList[i] != 0) {
                        Insurance ins = admin.get<Insurance>(out err, KioskAdminRequests.GetInsurance, p.getInsuranceNameWithPlan(i).ToString());
                        quickErrorCheck("Error retrieving insurance for confirmation");
                        if (ins != null) {
                            // Labels come from patDefaults by slot position; when there are fewer
                            // labels than slots, later plans show only their name.
                            if (patDefaults[(int)KioskPatDefaults.insuranceTypes].Length > i)
                                info.Add(patDefaults[(int)KioskPatDefaults.insuranceTypes][i] + ": " + ins.Name);
                            else
                                info.Add(ins.Name);
                            // getInsuredName also sets alAddWrap through its out parameter.
                            info.Add("Primary Holder: " + p.getInsuredName(i, out alAddWrap));
                            info.Add("Policy Group: " + p.getPatientInsValue(Patient.ifields.policy_group, i, true));
                            info.Add("Copay: " + p.getPatientInsValue(Patient.ifields.copay, i, true));
                            info.Add("");
                        }
                    }
                }
                // The placeholder appears only when no slot produced a line, meaning no non-zero
                // ID or no insurance record was found.
                if (info.Count == 0)
                    info.Add("No Insurance On File");
            }

            return info.ToArray();
        }

        /// <summary>
        /// Scans the records in order and keeps the first non-empty value for each of the four
        /// datapoints, reading each as the XML element named by the datapoint's integer value. For
        /// example, if record 0 has only race and record 1 has race and language, race comes from
        /// record 0, language from record 1, and ethnicity and smoking status are null.
        /// </summary>
        Dictionary<int, string> filterMedCompXMLsForARRA(List<string> xmls) {
            Dictionary<int, string> ret = new Dictionary<int, string>();
            string temp;
            // Only these four keys are ever added, so a count of 4 means every datapoint is found
            // and later records need not be read.
            for (int i = 0; ret.Count < 4 && i < xmls.Count; i++) {
                temp = CNIcomponent.getStrFromXML(xmls[i], ((int)KioskMedCompDatapoints.LanguageSpokenHomeOID).ToString());
                // The ContainsKey check keeps an earlier record's value from being replaced by a
                // later one and stops Add from throwing on a duplicate key.
                if (!string.IsNullOrEmpty(temp) && !ret.ContainsKey((int)KioskMedCompDatapoints.LanguageSpokenHomeOID))
                    ret.Add((int)KioskMedCompDatapoints.LanguageSpokenHomeOID, temp);
                temp = CNIcomponent.getStrFromXML(xmls[i], ((int)KioskMedCompDatapoints.RaceHistoryOID).ToString());
                if (!string.IsNullOrEmpty(temp) && !ret.ContainsKey((int)KioskMedCompDatapoints.RaceHistoryOID))
                    ret.Add((int)KioskMedCompDatapoints.RaceHistoryOID, temp);
                temp = CNIcomponent.getStrFromXML(xmls[i], ((int)KioskMedCompDatapoints.EthnicityHistoryOID).ToString());
                if (!string.IsNullOrEmpty(temp) && !ret.ContainsKey((int)KioskMedCompDatapoints.EthnicityHistoryOID))
                    ret.Add((int)KioskMedCompDatapoints.EthnicityHistoryOID, temp);
                temp = CNIcomponent.getStrFromXML(xmls[i], ((int)KioskMedCompDatapoints.SmokingStatusOID).ToString());
                if (!string.IsNullOrEmpty(temp) && !ret.ContainsKey((int)KioskMedCompDatapoints.SmokingStatusOID))
                    ret.Add((int)KioskMedCompDatapoints.SmokingStatusOID, temp);
            }
            // Absent datapoints are added with null so callers can index all four keys;
            // string.IsNullOrEmpty and strOrInfoMissing treat null as missing.
            if (!ret.ContainsKey((int)KioskMedCompDatapoints.LanguageSpokenHomeOID)) ret.Add((int)KioskMedCompDatapoints.LanguageSpokenHomeOID, null);
            if (!ret.ContainsKey((int)KioskMedCompDatapoints.RaceHistoryOID)) ret.Add((int)KioskMedCompDatapoints.RaceHistoryOID, null);
            if (!ret.ContainsKey((int)KioskMedCompDatapoints.EthnicityHistoryOID)) ret.Add((int)KioskMedCompDatapoints.EthnicityHistoryOID, null);
            if (!ret.ContainsKey((int)KioskMedCompDatapoints.SmokingStatusOID)) ret.Add((int)KioskMedCompDatapoints.SmokingStatusOID, null);

            return ret;
        }

        /// <summary>
        /// Same rule as strOrInfoMissing, applied to a value read from XML: a null, empty or
        /// whitespace-only result becomes "(Info Missing)".
        /// </summary>
        string getStrFromXMLOrInfoMissing(string xml, string pattern) {
            string result = "(Info Missing)";
            string value = CNIcomponent.getStrFromXML(xml, pattern);
            if (!string.IsNullOrWhiteSpace(value))
                result = value;
            return result;
        }

        /// <summary>
        /// Whitespace-only input counts as missing here, while many of the flag checks above use
        /// IsNullOrEmpty, which treats it as present.
        /// </summary>
        string strOrInfoMissing(string input) {
            if (string.IsNullOrWhiteSpace(input))
                return "(Info Missing)";
            else
                return input;
        }

        /// <summary>
        /// The sub-stage is reset before the patient and module cursors move, because its checks
        /// look at the module being left. For example, with 3 patients at Email: patient index 1
        /// moves to 2 on the same module, and index 2 wraps to 0 with currentModuleIndex
        /// incremented.
        /// </summary>
        private void advanceToNextModule() {
            if (currentModules[currentModuleIndex] == KioskSignInModules.Insurance) {
                // Clearing insListsMade makes the insurance lists be built again on the next visit
                // to an insurance module.
                insListsMade = false;
            }
            if (currentModules[currentModuleIndex] == KioskSignInModules.ConfirmContactInfoPatientAddress && currentPatientIndex != patients.Count - 1) { //Next patient will go through the module in non-standard way
                currentModuleSubStage = -1;
            }
            else if (currentModules[currentModuleIndex] != KioskSignInModules.Photo) {
                currentModuleSubStage = 0;//called here b/c it applies to either case below
            }
            // Greeting and Seatbelts run once for the whole group, so they go straight to the next
            // module even when more patients remain.
            if (currentPatientIndex < patients.Count - 1 && currentModules[currentModuleIndex] != KioskSignInModules.Greeting && currentModules[currentModuleIndex] != KioskSignInModules.Seatbelts) {//next patient signs in
                currentPatientIndex++;
            }
            else {
                currentPatientIndex = 0;
                currentModuleIndex++;
            }
        }
    }
}
