using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using normeto.opti;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.twain;

namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2 : Form
    {
        #region Methods

        #region "What to ask the kiosk to ask the patient"
        /// <summary>
        /// Gets the current screen substage -- what do you want the kiosk to ask the patient to enter
        /// </summary>
        /// <returns>the wrapper that describes what to ask for</returns>
        private KioskConfirmDataEntryWrapper getConfirmEntryForThisModuleAndSubStage() {
            // if we have no patients in the list, we don't know what we're entering for
            if (this.patients.Count == 0) return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.NULL, "Error", (object)null);

            // get this patient
            Patient currentPatient = this.patients[this.currentPatientIndex];

            // if we are on the address module, fetch the current state, city, zip, or address1 + address2
            if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.ConfirmContactInfoPatientAddress) {
                // Substages start at 1 and run state, city, zip, then both address lines. Any
                // other value falls through to the error wrapper at the end.
                switch (this.currentModuleSubStage) {
                    case 1: // state
                        // The offered choices are the office defaults for this field passed
                        // through fixUpDefaultChoices together with the patient's current value.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choiceWithOther, "Input Your State", new KeyValuePair<string, string[]>(currentPatient.Patient_State, this.fixUpDefaultChoices(this.patDefaults[(int)Patient.fields.Patient_State], currentPatient.Patient_State)));
                    case 2: // city
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choiceWithOther, "Input Your City", new KeyValuePair<string, string[]>(currentPatient.patient_city, this.fixUpDefaultChoices(this.patDefaults[(int)Patient.fields.patient_city], currentPatient.patient_city)));
                    case 3: // zip
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choiceWithOther, "Input Your ZIP Code", new KeyValuePair<string, string[]>(currentPatient.Patient_Zip, this.fixUpDefaultChoices(this.patDefaults[(int)Patient.fields.Patient_Zip], currentPatient.Patient_Zip)), true, new string[] {"Zip Code"});
                    case 4: // address1 + address2
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.twoString, "Input Your Address", new string[] {currentPatient.patient_address1, currentPatient.patient_address2}, true, new string[] {"Address 1", "Address 2"});
                }
            }

            // if we are on the Meaningful Use module
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.ConfirmDemographics) {
                // Starts empty so a patient whose acctid is 0 skips the lookup, and every question
                // in this module then opens with a null preselected answer.
                Dictionary<int, string> i = new Dictionary<int,string>();
                if (currentPatient.acctid != 0) {
                    // The lookup runs again on every call, so each of the four substages fetches
                    // the same records afresh.
                    i = filterMedCompXMLsForARRA(this.admin.get<List<string>>(out this.err, KioskAdminRequests.GetMedCompXMLs, currentPatient.acctid.ToString()));
                    quickErrorCheck("Error retrieving medical records for ARRA");
                }

                switch (this.currentModuleSubStage) {
                    case 1: // language
                        // Keys -44, -29, -30 and -31 are read as they stand. The empty check only
                        // protects a patient with no lookup. Once the dictionary holds any entry
                        // it must hold the key asked for here, or the indexer throws
                        // KeyNotFoundException.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Preferred Language?", new KeyValuePair<string, List<SelectableItem>>(i.Count == 0 ? null : i[-44], SelectableItem.getLanguageList()));
                    case 2: // race
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Input Your Race", new KeyValuePair<string, List<SelectableItem>>(i.Count == 0 ? null : i[-29], SelectableItem.getRaceList()));
                    case 3: // ethnicity
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Input Your Ethnicity", new KeyValuePair<string, List<SelectableItem>>(i.Count == 0 ? null : i[-30], SelectableItem.getEthnicityList()));
                    case 4: // smoking status
                        // Items are dropped by substring match, so any option whose text contains
                        // "Current every day smoker" is never offered.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Input Smoking Status", new KeyValuePair<string, List<SelectableItem>>(i.Count == 0 ? null : i[-31], SelectableItem.getSmokingStatusList().FindAll(si => !si.Text.Contains("Current every day smoker"))));
                }
            }

            // if we are on the Birthday module
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.Birthday) {
                switch (this.currentModuleSubStage) {
                    case 1: // birthday
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.date, "Input Your Birthday", currentPatient.birthday);
                }
            }

            // if we are on the Email address module
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.Email) {
                switch (this.currentModuleSubStage) {
                    case 1: // Email address
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.oneString, "Input Your E-Mail Address", currentPatient.getEmailAddress(), true, new string[] {"E-Mail Address"});
                }
            }

            // if we are on the Employment module
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.ConfirmEmployment) {
                switch (this.currentModuleSubStage) {
                    case 1: // employement status
                        // A fixed list without an Other entry, so the stored status must match one
                        // of these four strings to show as selected.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Select Employment Status", new KeyValuePair<string, string[]>(currentPatient.getPatientEmploymentStatus(), new string[] {"Employed", "Full-Time Student", "Part-Time Student", "Other"}));
                    case 2: // employer/school name
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choiceWithOther, "Input Your Employer/School", new KeyValuePair<string, string[]>(currentPatient.getEmployer(), this.fixUpDefaultChoices(this.patDefaults[(int)Patient.fields.employer], currentPatient.getEmployer())));
                }
            }
            
            // if we are on the Patient Info Check module
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.ConfirmPatientInfo) {
                switch (this.currentModuleSubStage) {
                    case 1: // title
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choiceWithOther, "Select Title", new KeyValuePair<string, string[]>(currentPatient.patient_title, this.fixUpDefaultChoices(this.patDefaults[(int)Patient.fields.patTitle], currentPatient.patient_title)));
                    case 2: // first + last
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.twoString, "First Name and Last Name", new string[] {currentPatient.patient_first_name, currentPatient.patient_last_name}, true, new string[] {"First Name", "Last Name"});
                    case 3: // middle
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.oneString, "Middle Initial", currentPatient.patient_middle_name, true, new string[] {"Middle"});
                    case 4: // suffix
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.oneString, "Suffix (Jr., Sr., etc.)", currentPatient.patient_suffix, true, new string[] {"Suffix"});
                    case 5: // nickname
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.oneString, "Nickname", currentPatient.PatientNickname, true, new string[] {"Nickname"});
                }
            }

            // if we are on the Patient Marital Status module
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.MaritalStatus) {
                switch (this.currentModuleSubStage) {
                    case 1: // marital status
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choiceWithOther, "Select Marital Status", new KeyValuePair<string, string[]>(currentPatient.getMaritalStatus(), this.fixUpDefaultChoices(this.patDefaults[(int)Patient.fields.maritalStatus], currentPatient.getMaritalStatus())));
                }
            }

            // if we are on the Method of Referrral Module
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.Referral) {
                switch (this.currentModuleSubStage) {
                    case 1: // method of referral
                        // Choices come from getDefaultReferrals, which merges two default lists,
                        // instead of from one patDefaults entry.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choiceWithOther, "How Did You Find Us?", new KeyValuePair<string, string[]>(currentPatient.getReferral(), this.fixUpDefaultChoices(this.getDefaultReferrals(), currentPatient.getReferral())));
                }
            }

            // if we are on the Phone module
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.ConfirmContactInfoPhone) {
                switch (this.currentModuleSubStage) {
                    case 1: // home
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.phone, "Input Home Number", currentPatient.Patient_Home_Phone);
                    case 2: // cell
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.phone, "Input Cell Number", currentPatient.getCellPhone());
                    case 3: // work
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.phone, "Input Work Number", currentPatient.Patient_Work_Phone);
                    case 4: // other
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.phone, "Input Other Number", currentPatient.getOtherPhone());
                }
            }

            // if we are on the Preferred Contact Type Module
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.PrefContact) {
                switch (this.currentModuleSubStage) {
                    case 1: // asking for the preferred contact type
                        // A fixed list with no free-text entry. The stored type from
                        // getPrefType(false) is preselected only if it equals one of these
                        // strings.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Preferred Way To Contact You?", new KeyValuePair<string, string[]>(currentPatient.getPrefType(false), new string[] {"Home Phone", "Cell Phone", "Text Message", "Email", "Work Phone", "Other Phone"}));
                }
            }

            // if we are on the Sex module
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.Sex) {
                switch (this.currentModuleSubStage) {
                    case 1: // physical sex
                        // Male, Female and Other are offered. The current value is preselected
                        // only if its ToString() text matches one of them.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Select Physical Sex", new KeyValuePair<string, string[]>(currentPatient.patient_sex.ToString(), new string[] {"Male", "Female", "Other"}));
                }
            }
            #endregion

            #region insurance modules

            #region PT_INSPC_WHICH_SCREEN
            // if we are on the Insurance Picture Module
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.InsuranceLogo) {
                // Unlike the other modules, this substage is 0-based and indexes the
                // insPicWhichScreen defaults directly. A substage at or past their length skips
                // this block and ends at the error wrapper below.
                if (this.currentModuleSubStage < this.patDefaults[(int)Patient.fields.insPicWhichScreen].Length) {
                    // The substage goes to the image request as a string next to the acctid, so
                    // image slot N belongs to default entry N.
                    return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.insImages, this.patDefaults[(int)Patient.fields.insPicWhichScreen][this.currentModuleSubStage] + " Insurance", this.admin.get<Image[]>(out this.err, KioskAdminRequests.GetInsCard, new string[] {currentPatient.acctid.ToString(), this.currentModuleSubStage.ToString()}));
                }
            }
            #endregion

            #region Get all the insurance info (dev's gift to you!)
            // final boss of the insurances: loop through every insurance field to get all the insurance info!
            else if (this.currentModules[this.currentModuleIndex] == KioskSignInModules.Insurance) {
                // This module switches on currentInsuranceField rather than the substage. Here the
                // substage picks which of the patient's insurances is meant: it indexes
                // currentInsIDList and currentInsPlanList and is passed to getPatientInsValue, so
                // it must stay below both lists' lengths.
                switch (this.currentInsuranceField) {
                    case Patient.ifields.insid: // name of insurance -- easy
                        // An insurance id of 0 yields an empty name without a request, so
                        // quickErrorCheck below then only sees errors from earlier calls.
                        string curInsName = this.currentInsIDList[this.currentModuleSubStage] == 0 ? "" : this.admin.get<Insurance>(out this.err, KioskAdminRequests.GetInsurance, this.currentInsIDList[this.currentModuleSubStage].ToString()).Name;
                        quickErrorCheck("Error retrieving insurance for insid");
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Select Insurance", new KeyValuePair<string, string[]>(curInsName, this.fixUpDefaultChoices(this.insListToStringArray(this.allInsurances, true), curInsName)));

                    case Patient.ifields.insplanid:  // insurance plan name -- also easy, but we need insurance ID to know which plans to look for!
                        // Stays empty when no insurance is chosen (id 0). Otherwise it holds only
                        // the plans whose ParentId equals that insurance id, in allInsPlans order.
                        List<Insurance> plansForIns = new List<Insurance>();
                        if (this.currentInsIDList[this.currentModuleSubStage] != 0) {
                            foreach (Insurance insp in this.allInsPlans) {
                                if (insp.ParentId == this.currentInsIDList[this.currentModuleSubStage]) plansForIns.Add(insp);
                            }
                        }
                        // The plan name is fetched only when both the insurance id and the plan id
                        // are non-zero. Otherwise it is "" and no request is made.
                        string curInsPlanName = this.currentInsIDList[this.currentModuleSubStage] == 0 || this.currentInsPlanList[this.currentModuleSubStage] == 0 ? "" : this.admin.get<Insurance>(out this.err, KioskAdminRequests.GetInsurance, this.currentInsPlanList[this.currentModuleSubStage].ToString()).PlanName;
                        quickErrorCheck("Error retrieving insurance for plan name");
                        // The id array is built from the same plansForIns list, in the same order,
                        // as the name list handed to fixUpDefaultChoices. A chosen name is mapped
                        // back to its plan id by position.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Select Insurance Plan", new KeyValuePair<string, KeyValuePair<string[], string[]>>(curInsPlanName, new KeyValuePair<string[], string[]>(this.fixUpDefaultChoices(this.insListToStringArray(plansForIns, false), curInsPlanName), this.insPlanListToArrayOfPlanIDs(plansForIns))));

                    case Patient.ifields.patient_id: // patient's insurance ID -- easy
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.oneString, "Insurance Patient ID?", currentPatient.getPatientInsValue(Patient.ifields.patient_id, this.currentModuleSubStage, true));

                    case Patient.ifields.policy_group: //group -- easy
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.oneString, "Input Policy Group", currentPatient.getPatientInsValue(Patient.ifields.policy_group, this.currentModuleSubStage, true));

                    case Patient.ifields.copay: // copay -- easy but need to format
                        string rawCopay = currentPatient.getPatientInsValue(Patient.ifields.copay, this.currentModuleSubStage, true);
                        // A null or empty stored copay is shown as "0.00", so the field never
                        // opens blank.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.oneString, "Input Copay", !string.IsNullOrEmpty(rawCopay) && rawCopay != "" ? rawCopay : "0.00");
                      
                    case Patient.ifields.acctid: // primary holder -- easy, array is the same at every field
                        // The preselected answer is always "", so an earlier answer is not shown
                        // again. The option list does not depend on which insurance is being asked
                        // about.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Who is the Primary holder?", new KeyValuePair<string, string[]>("", this.primaryHolderQuestionStringArray()), false);

                    case Patient.ifields.p_name: // name of primary holder -- easy
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.oneString, "Name of Primary Holder?", currentPatient.getPatientInsValue(Patient.ifields.p_name, this.currentModuleSubStage, true));

                    case Patient.ifields.p_address: // address of primary holder -- easy
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.oneString, "Address of Holder?", currentPatient.getPatientInsValue(Patient.ifields.p_address, this.currentModuleSubStage, true));

                    case Patient.ifields.p_city: // city of primary holder -- easy
                        // The holder's city reuses the patient-city defaults. State and employer
                        // below likewise reuse the patient's default lists.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choiceWithOther, "City of Holder?", new KeyValuePair<string,string[]>(currentPatient.getPatientInsValue(Patient.ifields.p_city, this.currentModuleSubStage, true), this.fixUpDefaultChoices(this.patDefaults[(int)Patient.fields.patient_city], currentPatient.getPatientInsValue(Patient.ifields.p_city, this.currentModuleSubStage, true))));

                    case Patient.ifields.p_state: // state of primary holder -- easy
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choiceWithOther, "State of Holder?", new KeyValuePair<string,string[]>(currentPatient.getPatientInsValue(Patient.ifields.p_state, this.currentModuleSubStage, true), this.fixUpDefaultChoices(this.patDefaults[(int)Patient.fields.Patient_State], currentPatient.getPatientInsValue(Patient.ifields.p_state, this.currentModuleSubStage, true))));

                    case Patient.ifields.p_zip: // zip of primary holder -- easy
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.oneString, "ZIP of Holder?", currentPatient.getPatientInsValue(Patient.ifields.p_zip, this.currentModuleSubStage, true));

                    case Patient.ifields.p_ph: // phone of primary holder -- easy
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.phone, "Phone of Holder?", currentPatient.getPatientInsValue(Patient.ifields.p_ph, this.currentModuleSubStage, true));

                    case Patient.ifields.p_bd: // birthday of holder -- easy, but need to parse
                        DateTime parsed;
                        DateTime? temp = null;
                        // TryParse uses the current culture. An empty or unparseable stored value
                        // gives a null date rather than an error.
                        if (DateTime.TryParse(currentPatient.getPatientInsValue(Patient.ifields.p_bd, this.currentModuleSubStage, true), out parsed)) temp = parsed;
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.date, "Birthday of Holder?", temp);
                    
                    case Patient.ifields.p_sex: // sex of holder -- easy
                        // The holder is offered only Male and Female, while the patient's own sex
                        // question also offers Other.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Physical Sex of Holder?", new KeyValuePair<string,string[]>(currentPatient.getPatientInsValue(Patient.ifields.p_sex, this.currentModuleSubStage, true), new string[] {"Male", "Female"}));
                    
                    case Patient.ifields.p_employer: // employer of holder -- easy
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choiceWithOther, "Employer of Holder?", new KeyValuePair<string, string[]>(currentPatient.getPatientInsValue(Patient.ifields.p_employer, this.currentModuleSubStage, true), this.fixUpDefaultChoices(this.patDefaults[(int)Patient.fields.employer], currentPatient.getPatientInsValue(Patient.ifields.p_employer, this.currentModuleSubStage, true))));
                    
                    case Patient.ifields.p_InsRelation: // relation to insured -- easy
                        // Always opens with no preselected relation, whatever was stored before.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.choice, "Relation of Insured?", new KeyValuePair<string,string[]>("", new string[] {"Spouse", "Child", "Other"}));
                    
                    case Patient.ifields.SaveImagesRequests: // save images
                        // Loads the same per-insurance image slot as the insurance picture module,
                        // keyed by acctid and the insurance index.
                        return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.insImages, "Insurance Images", this.admin.get<Image[]>(out this.err, KioskAdminRequests.GetInsCard, new string[] {currentPatient.acctid.ToString(), this.currentModuleSubStage.ToString()}));
                }
            }
            #endregion

            #endregion

            // Reached when the module is not handled above or its switch matched no substage or
            // field. The screen gets the same NULL wrapper as an empty patient list.
            return new KioskConfirmDataEntryWrapper(KioskConfirmDataEntry.NULL, "Error", (object)null);
        }

        #region misc methods
        /// <summary>
        /// gets a default referrals array out of the default list, plus medcomp defaults
        /// </summary>
        /// <returns>an array of default names for medcomp referrals</returns>
        private string[] getDefaultReferrals() {
            // Office referral entries come first, then the referral-type entries, with duplicates
            // kept. Each entry is reduced to its "a" value by getStrFromXML before it is offered.
            return this.patDefaults[(int)Patient.fields.referralFromOffice].Concat(this.patDefaults[(int)Patient.fields.typeReferralFromOffice]).ToList().ConvertAll<string>(new Converter<string, string>((string s) => CNIcomponent.getStrFromXML(s, "a"))).ToArray();
        }

        /// <summary>
        /// converts an insurance plan list to an array of the plan's insurance ids in string form
        /// </summary>
        /// <param name="insurancePlans">the list of insurance plans</param>
        /// <returns>the string array of the plan's ids</returns>
        private string[] insPlanListToArrayOfPlanIDs(List<Insurance> insurancePlans) {
            // if the list is null, return an empty string array
            if (insurancePlans == null) return new string[0];

            // create the string list
            List<string> temp = new List<string>();

            // for every plan
            for (int i = 0; i < insurancePlans.Count; ++i) {
                // add the insurance id to the list as a string
                temp.Add(insurancePlans[i].insid.ToString());
            }

            // return the array
            return temp.ToArray();
        }

        /// <summary>
        /// gets the string array of the Who is the primary holder question
        /// </summary>
        /// <returns>the string array of the Who is the primary holder question at this patient</returns>
        private string[] primaryHolderQuestionStringArray() {
            // make a list to hold the string
            List<string> temp = new List<string>();

            // get the members of the list that aren't the current patient
            if (this.patients != null) {
                // Other patients come first in list order, then the current patient, then
                // "Somebody else is". With patients [A, B, C] and currentPatientIndex 1, the
                // result is [A, C, B, "Somebody else is"].
                for (int i = 0; i < this.patients.Count; ++i) {
                    if (i != this.currentPatientIndex) temp.Add(getPatName(this.patients[i]));
                }
            }

            // add the current patient
            if (this.patients == null) temp.Add("I am");
            else temp.Add(getPatName(this.patients[this.currentPatientIndex]));

            // add the "somebody else" option
            temp.Add("Somebody else is");

            // return the array
            return temp.ToArray();
        }
        #endregion
        #endregion
    }
}
