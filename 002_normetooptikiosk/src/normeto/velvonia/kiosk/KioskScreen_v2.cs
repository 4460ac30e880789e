/*
 * Finishes the kiosk sign-in flow and handles the form's navigation buttons. mainBtn_Click looks
 * up the page object linked to a main-menu button. For a content page it fills that page's
 * controls; for a sign-in it resets the per-patient lists, each indexed by patient position, and
 * the module settings the sign-in steps use, then calls reload. runEndPage walks those same lists,
 * packs each patient into a KioskInfoWrapper and sends it either to the admin service or to an
 * encrypted file in a shared folder. For patients with an account it also pushes the patient
 * record, appointments, images, signature and medical data, then shows a thank-you or error
 * screen. Both end pages start timerEndToSplash, which btnHome_Click stops before reloading;
 * btnQuit_Click closes the form only on the fifth click.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Linq;
using System.Threading;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mime;
using System.Net.Security;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2:Form
    {
        /// <summary>
        /// Stores every patient gathered in this sign-in and then shows the end panel. With
        /// skipStraightToEnd true nothing is stored, and startAsHavingNoProblems alone picks the
        /// thank-you or the error text. With both false, the schedules are still fetched, but the
        /// patient loop runs zero times and the error text is shown.
        /// </summary>
        private void runEndPage(bool skipStraightToEnd = false, bool startAsHavingNoProblems = true)
        {
            // This one flag carries every failure: it ends the patient loop early and selects the
            // end-screen wording.
            bool success = startAsHavingNoProblems;

            // if not skip, look through each patient and store into kiosk wrapper objects, then store in
            // database (if wanted). mark patients signed in if that is wanted.
            if (!skipStraightToEnd)
            {
                // The location's schedules are fetched once, before the loop, and the same list is
                // searched for every patient's appointments when signing them in.
                List<normeto.libs.Schedule> allSchedules = new List<normeto.libs.Schedule>(admin.get<normeto.libs.Schedule[]>(out err,
                    normeto.libs.KioskAdminRequests.GetSchedd, localLocID.ToString()));
                quickErrorCheck("Error retrieving schedules for end page");

                // Any exception thrown in the loop is caught below and turns into the error
                // screen. Patients already handled before the exception keep whatever was stored
                // for them.
                try
                {
                    // Index p addresses the same patient in patients, notesStrings,
                    // alertTextSaved, dlFront, insImages, medCompList, authUserDT and signatures,
                    // so these lists must stay aligned. The && success test, like the breaks
                    // below, stops at the first failed patient.
                    for (int p = 0; p < patients.Count && success; p++)
                    {
                        normeto.libs.Patient currentPat = patients[p];

                        // toSet holds the patient's kiosk details, and toStore wraps them with
                        // account and timestamp fields for the database or the shared folder.
                        normeto.libs.KioskInfoWrapper toStore = new normeto.libs.KioskInfoWrapper();
                        normeto.libs.KioskInfo toSet = new normeto.libs.KioskInfo();

                        // add name and xml to kiosk info wrapper object
                        toSet.first = currentPat.patient_first_name;
                        toSet.last = currentPat.patient_last_name;

                        // The notes gathered for this patient are copied into an array;
                        // notesStrings[p] must already exist, or the index throws and the catch
                        // below ends the run.
                        toSet.list = notesStrings[p].ToArray();
                        toSet.phone = currentPat.getPhoneNum();
                        toSet.dob = currentPat.birthday;

                        // This is zero for a patient not yet on file and is overwritten below if
                        // the patient is created.
                        toStore.acctid = currentPat.acctid;
                        toStore.active = true;
                        toStore.createdt = DateTime.Now;
                        toStore.lastmodified = DateTime.Now;

                        // append alert info, if has any
                        if (!string.IsNullOrWhiteSpace(alertTextSaved[p]))
                        {
                            string currVal = currentPat.getValue(normeto.libs.Patient.pfields.alert_comments);
                            if (!string.IsNullOrWhiteSpace(currVal))
                                currVal += " ";
                            if (!currVal.Contains(alertTextSaved[p]))
                                currVal += alertTextSaved[p];
                            currentPat.setPatValue(normeto.libs.Patient.pfields.alert_comments, currVal);
                        }

                        // create patient in database, and set id variable
                        if (storePatientInDatabase && currentPat.acctid == 0)
                        {
                            int newAcctID = 0;
                            admin.set<int>(out err, normeto.libs.KioskAdminRequests.CreatePatient, currentPat, out newAcctID);
                            quickErrorCheck("Error creating patient for end page");
                            currentPat.acctid = newAcctID;
                            toStore.acctid = currentPat.acctid;

                            // also set any insurances that are referenced as 'this patient'
                            for (int so = 0;
                            so < patDefaults[13].Length;
                            so++)
                            {
                                if (currentPat.getPatientInsValue(normeto.libs.Patient.ifields.insid, so).Equals("0"))
                                {
                                    currentPat.setPatientInsValue(
                                            normeto.libs.Patient.ifields.acctid, so, currentPat.acctid.ToString());
                                }
                            }
                        }

                        // set xml with more things
                        if (currentPat.acctid == 0)
                        {
                            // also set any insurances that are referenced as 'this patient'
                            for (int so = 0;
                            so < patDefaults[13].Length;
                            so++)
                            {
                                if (currentPat.getPatientInsValue(normeto.libs.Patient.ifields.insid, so).Equals("0"))
                                {
                                    currentPat.setPatientInsValue(
                                            normeto.libs.Patient.ifields.acctid, so, currentPat.acctid.ToString());
                                }
                            }

                            // patXMLextra starts empty and grows through successive updateXML
                            // calls, one key per collected field. Some keys, such as middle,
                            // address1 and sex, can be written by more than one module block
                            // below, and the blocks run in the order shown.
                            string patXMLextra = "";
                            List<normeto.libs.KioskSignInModules> modulesList = new List<normeto.libs.KioskSignInModules>(currentModules);
                            // Fields read from a scanned licence are added only when the DLScan
                            // module ran and a front image was captured for this patient. Each
                            // field is added only when it holds a value.
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.DLScan) && dlFront[p] != null)
                            {
                                if (currentPat.PatientMiddleInitial != 0)
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "middle", currentPat.PatientMiddleInitial.ToString());

                                if (!string.IsNullOrEmpty(currentPat.patient_address1))
                                {
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "address1", currentPat.patient_address1);
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "address2", currentPat.patient_address2);
                                }
                                if (!string.IsNullOrEmpty(currentPat.patient_city))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "city", currentPat.patient_city);
                                if (!string.IsNullOrEmpty(currentPat.patient_state))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "state", currentPat.patient_state);
                                if (!string.IsNullOrEmpty(currentPat.Patient_Zip))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "zip", currentPat.Patient_Zip);
                                // A sex of '\0' or a whitespace character counts as not captured.
                                if (currentPat.patient_sex != 0 && !Char.IsWhiteSpace(currentPat.patient_sex))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "sex", currentPat.patient_sex.ToString());
                            }
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.ConfirmPatientInfo))
                            {
                                // The Dictionary indexer throws KeyNotFoundException when the
                                // module has no options entry; the outer catch then marks the run
                                // as failed. The options string holds a checkList element whose
                                // boolean children choose which fields to copy.
                                string m = moduleOptions[normeto.libs.KioskSignInModules.ConfirmPatientInfo];
                                string checkList = normeto.libs.CNIcomponent.getStrFromXML(m, "checkList");
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "Title"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "title", currentPat.PatientTitle);
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "Middle"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "middle", currentPat.PatientMiddleInitial.ToString());
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "Suffix"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "suffix", currentPat.PatientSuffix);
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "Nickname"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "nickname", currentPat.PatientNickname);
                            }
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.ConfirmContactInfoPhone))
                            {
                                string m = moduleOptions[normeto.libs.KioskSignInModules.ConfirmContactInfoPhone];
                                string checkList = normeto.libs.CNIcomponent.getStrFromXML(m, "checkList");
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "Cell"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "cell", currentPat.getCellPhone());
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "Home"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "home", currentPat.Patient_Home_Phone);
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "Work"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "work", currentPat.Patient_Work_Phone);
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "Other"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "otherPhone", currentPat.getOtherPhone());
                            }
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.Sex))
                                patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "sex", currentPat.patient_sex.ToString());
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.ConfirmEmployment))
                            {
                                string m = moduleOptions[normeto.libs.KioskSignInModules.ConfirmEmployment];
                                string checkList = normeto.libs.CNIcomponent.getStrFromXML(m, "checkList");
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "employment"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "employment", currentPat.getPatientEmploymentStatus());
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "employer"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "employer", currentPat.getEmployer());
                            }
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.Email))
                            {
                                patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "email", currentPat.getEmailAddress());
                                // declinedEmail is true exactly when the patient has no email
                                // address, so an empty email is recorded as a refusal.
                                patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "declinedEmail", string.IsNullOrEmpty(currentPat.getEmailAddress()));
                            }
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.PrefContact))
                                patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "preferred", currentPat.getPrefType(false));
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.Referral))
                                patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "referral", currentPat.getReferral());
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.ConfirmContactInfoPatientAddress))
                            {
                                string m = moduleOptions[normeto.libs.KioskSignInModules.ConfirmContactInfoPatientAddress];
                                string checkList = normeto.libs.CNIcomponent.getStrFromXML(m, "checkList");
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "Address"))
                                {
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "address1", currentPat.patient_address1);
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "address2", currentPat.patient_address2);
                                }
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "City"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "city", currentPat.patient_city);
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "State"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "state", currentPat.Patient_State);
                                if (normeto.libs.CNIcomponent.getBoolFromXML(checkList, "ZIP"))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "zip", currentPat.Patient_Zip);
                            }
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.Insurance))
                            {
                                if (!string.IsNullOrEmpty(currentPat.Xml))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "insXML", currentPat.Xml);
                            }
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.MaritalStatus))
                            {
                                patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "maritalStatus", currentPat.getMaritalStatus());
                            }
                            // For this module the stored signature texts, the module's configured
                            // title and text, and the captured signature image as Base64 all go
                            // into the XML. The image is added only when the signatures array
                            // reaches index p and holds an image there.
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.custom2ConfirmText))
                            {
                                if (!string.IsNullOrEmpty(currentPat.getSig_On_File()))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "sigOnFile", currentPat.getSig_On_File());
                                if (!string.IsNullOrEmpty(currentPat.getHipaa_Sig()))
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "hipaaSig", currentPat.getHipaa_Sig());

                                string sgm = moduleOptions[normeto.libs.KioskSignInModules.custom2ConfirmText];
                                patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "sigFileTitle", normeto.libs.CNIcomponent.getStrFromXML(sgm, "title"));
                                patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "sigFileText", normeto.libs.CNIcomponent.getStrFromXML(sgm, "text"));

                                if (signatures != null && signatures.Length > p && signatures[p] != null)
                                {
                                    patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "sigFileImage", normeto.libs.Kiosk_v2.ImageToBase64(signatures[p]));
                                }
                            }
                            // Either alert module records this patient's saved alert text under
                            // the same alertNote key.
                            if (modulesList.Contains(normeto.libs.KioskSignInModules.alertsQuestions) ||
                                modulesList.Contains(normeto.libs.KioskSignInModules.alertsAutoSave))
                            {
                                patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "alertNote", alertTextSaved[p]);
                            }

                            // image xml
                            string imageXMLextra = "";
                            // Images are gathered into their own XML string, which is then nested
                            // as one value under imagesXML. Insurance keys are built from the slot
                            // number: slot 1 gives "ins1front" and "ins1back".
                            if (dlFront[p] != null)
                                imageXMLextra = normeto.libs.CNIcomponent.updateXML(imageXMLextra, "dlFront", Convert.ToBase64String(dlFront[p]));
                            for (int so = 0; so < patDefaults[13].Length; so++)
                            {
                                // An insurance slot counts only when it holds exactly two entries,
                                // index 0 being the front and index 1 the back; either side may be
                                // missing.
                                if (insImages[p][so] != null && insImages[p][so].Length == 2)
                                {
                                    if (insImages[p][so][0] != null)
                                        imageXMLextra = normeto.libs.CNIcomponent.updateXML(imageXMLextra, "ins" + so.ToString() + "front", Convert.ToBase64String(insImages[p][so][0]));
                                    if (insImages[p][so][1] != null)
                                        imageXMLextra = normeto.libs.CNIcomponent.updateXML(imageXMLextra, "ins" + so.ToString() + "back", Convert.ToBase64String(insImages[p][so][1]));
                                }
                            }
                            patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "imagesXML", imageXMLextra);


                            // medCompXML
                            if (medCompList[p].Count > 0)
                            {
                                // The medical answers are turned into JSON, taken as ASCII bytes
                                // and then Base64, so the stored value contains only Base64
                                // characters whatever the answers hold.
                                string compiledxml = Convert.ToBase64String(Encoding.ASCII.GetBytes(normeto.opti.utilities.Utilities.obj2json(medCompList[p])));
                                patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "medCompXML", compiledxml);
                            }

                            // authuserXML
                            if (authUserDT[p] != null)
                            {
                                // The authorised-user table is flattened to a string by
                                // getDataTableDataString and Base64-encoded the same way as the
                                // medical answers.
                                string toAdd = Convert.ToBase64String(Encoding.ASCII.GetBytes(
                                    normeto.opti.utilities.Utilities.getDataTableDataString(authUserDT[p])));
                                patXMLextra = normeto.libs.CNIcomponent.updateXML(patXMLextra, "authUserXML", toAdd);
                            }
                            
                            toSet.xml = patXMLextra;
                        }

                        // setKioskInfo must accept the details before anything is written; a
                        // refusal stops the whole run as a failure.
                        if (!toStore.setKioskInfo(toSet)) // must be able to set the wrap to db
                        {
                            success = false;
                            break;
                        }
                        
                        // With a shared folder configured, the wrapper is written as encrypted
                        // JSON to a file instead of being sent to the admin service. A blank
                        // folder path counts as a failure.
                        if (k.useSharedFolder)
                        {
                            try
                            {
                                if (!string.IsNullOrWhiteSpace(sharedFolderPath))
                                {
                                    // The timestamp name is 17 digits: 2 for day, 2 for month, 4
                                    // for year, 2 each for hour, minute and second, and 3 for
                                    // milliseconds.
                                    File.WriteAllText(sharedFolderPath + @"\" + DateTime.Now.ToString("ddMMyyyyHHmmssfff") + ".kioskinfo",
                                        normeto.libs.NORMETOAdmin.encrypt(normeto.opti.utilities.Utilities.obj2json(toStore))); // makes file named <dd><mm><yyyy><hh><mm><ss><fff>.kioskinfo
                                }
                                else
                                {
                                    success = false;
                                    break;
                                }
                            }
                            catch (Exception)
                            {
                                success = false;
                                break;
                            }
                        }
                        else
                        {
                            // Without a shared folder the wrapper is sent through UpdateKioskWrap,
                            // and a false result stops the run.
                            if (!admin.set(out err, normeto.libs.KioskAdminRequests.UpdateKioskWrap, toStore))
                            {
                                quickErrorCheck("Error updating kiosk wrap");
                                success = false;
                                break;
                            }
                        }

                        // mark patient signed in, if wanted and found schedules
                        if (currentPat.acctid != 0)
                        {
                            // Failures in this block go through quickErrorCheck but do not clear
                            // success, so the end screen can still say thank you.
                            admin.set(out err, normeto.libs.KioskAdminRequests.PatientGetOrUpdate, currentPat);
                            quickErrorCheck("Error updating patient");

                            if (authUserDT[p] != null)
                            {
                                admin.set(out err, normeto.libs.KioskAdminRequests.AuthUser, currentPat.acctid, new string[] { normeto.opti.utilities.Utilities.getDataTableDataString(authUserDT[p]) });
                            }

                            // Every appointment for this account that is neither signed in nor
                            // signed out is signed in, not just the first match. Each change is
                            // sent as a pair: the clone after SignIn, followed by the unchanged
                            // original.
                            if (signPatientInIfScheduled)
                            {
                                for (int s = 0; s < allSchedules.Count; s++)
                                {
                                    if (!allSchedules[s].signedin && !allSchedules[s].signedout && allSchedules[s].acctid == currentPat.acctid)
                                    {
                                        // The clone is modified so that allSchedules[s] keeps the
                                        // appointment as it was before sign-in.
                                        normeto.libs.Schedule signedInAppt = allSchedules[s].Clone();

                                        signedInAppt.SignIn();
                                        // The room and its time are set only when the procedure
                                        // named a sign-in room.
                                        if (!string.IsNullOrEmpty(signInRoom))
                                        {
                                            signedInAppt.currentRoom = signInRoom;
                                            signedInAppt.currentRoomTime = DateTime.Now;
                                        }
                                        
                                        admin.set(out err, normeto.libs.KioskAdminRequests.UpdateSched, new normeto.libs.Schedule[] { signedInAppt, allSchedules[s] });
                                        quickErrorCheck("Error updating schedule");
                                    }
                                }
                            }

                            // store image(s)
                            if (dlFront[p] != null)
                            {
                                // The licence front is saved with the account id and "0". The
                                // insurance cards below use "1" for the front and "2" for the
                                // back, plus the slot number.
                                admin.set(out err, normeto.libs.KioskAdminRequests.SavePatPhoto, dlFront[p],
                                    new string[] { currentPat.acctid.ToString(), 0.ToString() }, true);
                                quickErrorCheck("Error updating patient's photo");
                            }
                            for (int so = 0; so < patDefaults[13].Length; so++)
                            {
                                if (insImages[p][so] != null && insImages[p][so].Length == 2)
                                {
                                    if (insImages[p][so][0] != null)
                                        admin.set(out err, normeto.libs.KioskAdminRequests.SavePatInsCard, insImages[p][so][0],
                                        new string[] { currentPat.acctid.ToString(), 1.ToString(), so.ToString() }, true);
                                    if (insImages[p][so][1] != null)
                                        admin.set(out err, normeto.libs.KioskAdminRequests.SavePatInsCard, insImages[p][so][1],
                                        new string[] { currentPat.acctid.ToString(), 2.ToString(), so.ToString() }, true);
                                }
                            }

                            // save signature
                            if (signatures != null && signatures.Length > p && signatures[p] != null && moduleOptions.ContainsKey(normeto.libs.KioskSignInModules.custom2ConfirmText))
                            {
                                string sgm = moduleOptions[normeto.libs.KioskSignInModules.custom2ConfirmText];
                                string title = normeto.libs.CNIcomponent.getStrFromXML(sgm, "title");
                                string text = normeto.libs.CNIcomponent.getStrFromXML(sgm, "text");

                                Image signature = signatures[p];

                                // The name carries the day as MMddyyyy and is written to a temp
                                // folder beside the running assembly. The name without the folder
                                // is what goes into the file record.
                                string fileName = "sig_" + DateTime.Today.ToString("MMddyyyy") + ".pdf";
                                string fileLoc = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\temp\" + fileName;

                                // The PDF text is the title, a line of five equals signs, then the
                                // body text, followed by the signature image.
                                tablet.getSignature.createPDF(title + Environment.NewLine + "=====" + Environment.NewLine + text, fileLoc, false, signature);

                                normeto.libs.File toAdd = new normeto.libs.File(0, 0, currentPat.acctid, 0, fileName, "Kiosk Signature", DateTime.Today, string.Empty, 0, fileLoc);
                                // The new file record is tagged with this kiosk's location id.
                                toAdd.locid = localLocID;

                                admin.set(out err, normeto.libs.KioskAdminRequests.CreateOtherFile, toAdd);
                                quickErrorCheck("Error updating patient signature");
                            }

                            // store med comp(s)
                            if (medCompList[p].Count > 0)
                            {
                                // The latest medical record is updated in place; if there is none,
                                // a new one is started for today with the current template id.
                                normeto.libs.MedComp medComp = admin.get<normeto.libs.MedComp>(out err, normeto.libs.KioskAdminRequests.GetLastMedComp, currentPat.acctid.ToString(), true);
                                quickErrorCheck("Error retrieving medical record for updating");
                                if (medComp == null)
                                {
                                    medComp = new normeto.libs.MedComp(currentPat.acctid, DateTime.Today);
                                    medComp.templateid = normeto.libs.NORMETOAdmin.Admin.getCurrentTemplateID();
                                }

                                // set xml noting key-value
                                for (int n = 0; n < medCompList[p].Count; n++)
                                {
                                    medComp.xml = normeto.libs.CNIcomponent.updateXML(medComp.xml, medCompList[p][n].Key.ToString(), medCompList[p][n].Value.Text);
                                }

                                admin.set(out err, normeto.libs.KioskAdminRequests.UpdateMedComp, medComp, null, true);
                                quickErrorCheck("Error updating medical record");
                            }
                        }
                    } // end for each patient
                }
                catch (Exception)
                {
                    success = false;
                }
            }

            // The timer is started before the texts are set, so the end screen's timeout runs
            // whether storing succeeded or failed.
            timerEndToSplash.Start();
            if (success)
            {
                endScreenLblTopText.Text = "Thank you!";
                // Texts configured on k replace the built-in messages when they are not empty.
                if (!string.IsNullOrEmpty(k.successText))
                    endScreenLblBottomText.Text = k.successText;
                else
                    endScreenLblBottomText.Text = "Your sign-in has been stored." + Environment.NewLine + "You will be attended to shortly.";
            }
            else
            {
                endScreenLblTopText.Text = "Error";
                if (!string.IsNullOrEmpty(k.errorText))
                    endScreenLblBottomText.Text = k.errorText;
                else
                    endScreenLblBottomText.Text = "Don't be alarmed!" + Environment.NewLine + "Please speak to staff at the front desk.";
            }
            // The bottom text is shrunk until it fits: sizes run 64, 62, 60 and so on, and each
            // size is measured against the label's size.
            bool doneAutoSizeText = false;
            for (int fontSize = 64;
            !doneAutoSizeText;
            fontSize -= 2)
            {
                endScreenLblBottomText.Font = new Font(endScreenLblBottomText.Font.FontFamily,
                    fontSize, endScreenLblBottomText.Font.Style);

                // custom test measuring
                Size endTextMeasure = TextRenderer.MeasureText(endScreenLblBottomText.Text,
                    endScreenLblBottomText.Font, endScreenLblBottomText.Size);
                // The text fits only if it is under the label's width and height with 16 pixels to
                // spare on each.
                if (endTextMeasure.Width < endScreenLblBottomText.Size.Width - 16 &&
                    endTextMeasure.Height < endScreenLblBottomText.Size.Height - 16)
                {
                    doneAutoSizeText = true;
                }
            }
            // The panel and the Home and Quit buttons are brought to the front in this order, so
            // both buttons stay clickable above the end panel.
            panelEndScreen.Visible = true;
            panelEndScreen.BringToFront();
            btnHome.BringToFront();
            btnQuit.BringToFront();
        }

        /// <summary>
        /// Shows the end panel with not-found wording and stores nothing, for sign-ins where the
        /// patient could not be matched. The same timer returns the kiosk to the splash screen.
        /// </summary>
        private void runEndPageRedirectToFrontDesk()
        {
            timerEndToSplash.Start();

            endScreenLblTopText.Text = "Not Found";
            // k.notFoundText, when set, replaces the built-in message.
            if (!string.IsNullOrEmpty(k.notFoundText))
                endScreenLblBottomText.Text = k.notFoundText;
            else
                endScreenLblBottomText.Text = "Don't worry, this should be okay." + Environment.NewLine + "Please speak to staff at the front desk to continue.";

            panelEndScreen.Visible = true;
            panelEndScreen.BringToFront();
            btnHome.BringToFront();
            btnQuit.BringToFront();
        }

        

        // called by function to clear out all sign in panels and variables shownbefore. True clear.
        private void resetAllSignInKioskPages()
        {
            // Every sign-in panel is hidden, and the controls on it have their text, list items,
            // Tag and watermark returned to their starting values, so the next patient starts from
            // a clean screen.
            panelSignInNameEntry.Visible = false;

            signInIdentifyComboMonth.Visible = false;
            signInIdentifyBtnDay.Visible = false;
            signInIdentifyBtnYear.Visible = false;
            signInIdentifyLblDOB.Visible = false;
            // The pop-up lists keep state in their Tag as well as their items, so both are
            // cleared.
            signInIdentifyLVpu.Items.Clear();
            signInIdentifyLVpu.Tag = null;
            signInIdentifyLVpu.Visible = false;

            panelSignInSelection.Visible = false;
            signInSelectLV.Clear();
            signInSelectLV.CheckBoxes = false;
            signInSelectBtnSelect.Enabled = false;
            // The select panel's button text and title go back to their defaults.
            signInSelectBtnNotListed.Text = "Not Listed";
            signInSelectLblTitle.Text = "Select Appointment";
            signInSelectBtnNotListed.Visible = true;
            signInSelectBtnNotListed.Enabled = true;

            panelEndScreen.Visible = false;

            panelSignInDL.Visible = false;

            // The automatic scan timer is stopped along with hiding the licence panel, so no scan
            // runs while another page is shown.
            timerAutoScan.Stop();

            panelSignInConfirmYN.Visible = false;
            signInConfirmYNLblIsThisCorrect.Text = "Is This Correct?";

            panelSignInConfirmStuff.Visible = false;
            signInConfirmStuffTextBox1.Visible = false;
            signInConfirmStuffTextBox2.Visible = false;
            signInConfirmStuffTextBox1.ResetText();
            signInConfirmStuffTextBox2.ResetText();
            signInConfirmStuffTextBox1.WaterMarkText = "";
            signInConfirmStuffTextBox2.WaterMarkText = "";
            signInConfirmStuffBtnNONE.Visible = false;
            signInConfirmStuffComboMonth.Visible = false;
            signInConfirmStuffBtnDay.Visible = false;
            signInConfirmStuffBtnYear.Visible = false;
            signInConfirmStuffPhone.Visible = false;
            signInConfirmStuffPhone.Text = "";
            signInConfirmStuffBtnConfirm.Text = "CONFIRM";
            signInConfirmStuffBtnNONE.Text = "NONE";
            signInConfirmStuffLVpu.Items.Clear();
            signInConfirmStuffLVpu.Tag = null;
            signInConfirmStuffLVpu.Visible = false;

            subPanelInsImages.Visible = false;
            insBtnClear.Enabled = false;
            insPictureBoxFront.Image = null;
            insPictureBoxBack.Image = null;
            // The insurance images held between captures and the captured signature are cleared
            // along with their picture boxes.
            currentInsFront = null;
            currentInsBack = null;

            keyboardControl.Visible = false;
            signature = null;

            customTextSignHere.Visible = false;
            customTextBtnSignHere.Visible = false;
            customTextBtnCheck.Visible = false;
        }

        /// <summary>
        /// With WS_EX_COMPOSITED, Windows paints the form and all its child controls bottom to top
        /// with double buffering. This reduces flicker when the kiosk's overlapping panels are
        /// shown and hidden.
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;    // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        // button events
        private void btnQuit_Click(object sender, EventArgs e)
        {
            // The quit timer is restarted on every click, so its interval is measured from the
            // most recent click.
            timerQuitMultiClick.Stop();
            timerQuitMultiClick.Start();
            quitMultiClick++;
            // Only the fifth click closes the form; an embedded browser is removed and disposed
            // first, together with its panel.
            if (quitMultiClick == 5)
            {
                if (web != null)
                {
                    webBrowserPanel.Controls.Remove(web);
                    web.Dispose();
                    webBrowserPanel.Dispose();
                    web = null;
                }
                this.Close();
            }
            else
            {
                // Setting DialogResult to None keeps a form that was opened modally from closing
                // on the first four clicks.
                this.DialogResult = DialogResult.None;
            }
        }
        private void btnHome_Click(object sender, EventArgs e)
        {
            // A confirmation is asked only mid-flow on a real click. Going home is immediate on
            // the splash or main page, while the end timer is running, when the sender is a Timer,
            // or when the call comes from the pop-up panel itself.
            if (currentPage != normeto.libs.KioskPage.Splash && currentPage != normeto.libs.KioskPage.MainPage && !timerEndToSplash.Enabled && !(sender is System.Windows.Forms.Timer) && sender != panelPopUp)
            {
                messagePopUp("Are you sure you would like to return to the home screen?", "Return Home?", MessageBoxButtons.YesNoCancel, kioskPopUpSpecials.HomeAreYouSure);
            }
            else
            {
                // Any embedded browser is torn down before the main page is reloaded.
                currentPage = normeto.libs.KioskPage.MainPage;
                if (web != null)
                {
                    webBrowserPanel.Controls.Remove(web);
                    web.Dispose();
                    webBrowserPanel.Dispose();
                    webBrowserPanel = null;
                    // Disposing a panel also disposes the controls it contains. So the shared
                    // keyboard is taken out of the browser's keyboard panel, undocked and put back
                    // at (0, 386) before that panel is disposed.
                    if (webKeyboardPanel != null)
                    {
                        webKeyboardPanel.Controls.Remove(keyboardControl);
                        keyboardControl.Dock = DockStyle.None;
                        keyboardControl.Location = new Point(0, 386);
                        webKeyboardPanel.Dispose();
                        webKeyboardPanel = null;
                    }
                    web = null;
                }
                // Stopping the end timer prevents it from firing a second return home after this
                // one.
                timerEndToSplash.Stop();
                reload();
            }
        }

        private void mainBtn_Click(object sender, EventArgs e)
        {
            // Each main button's Tag must hold a KioskButtonLink, and that link is the key into
            // k.mainButtonDictionary. The page object found there is cast to the class that
            // matches the link's type.
            normeto.libs.KioskButtonLink buttonClicked = (normeto.libs.KioskButtonLink)((Button)sender).Tag;

            if (buttonClicked.type == normeto.libs.KioskButtonType.JustText)
            {
                currentPage = normeto.libs.KioskPage.customTextOnly;

                normeto.libs.KioskPageJustText page = (normeto.libs.KioskPageJustText)k.mainButtonDictionary[buttonClicked];

                customTextBtnCheck.Visible = false;

                customTextButton.Enabled = true;
                customTextButton.Text = page.buttonText;
                customTextLblTop.Text = page.titleText;
                customTextOnlyTextBox.Text = page.textboxText;

                // Only the font family and the page's text size are kept; the style of the old
                // font is dropped.
                customTextOnlyTextBox.Font = new Font(customTextOnlyTextBox.Font.FontFamily, page.textSize);
            }
            else if (buttonClicked.type == normeto.libs.KioskButtonType.JustImageAndText)
            {
                currentPage = normeto.libs.KioskPage.customWImage;

                normeto.libs.KioskPageJustImageAndText page = (normeto.libs.KioskPageJustImageAndText)k.mainButtonDictionary[buttonClicked];

                customWImageButton.Text = page.buttonText;
                customWImageTextBox.Text = page.textboxText;
                customWImageTextBox.Font = new Font(customWImageTextBox.Font.FontFamily, page.textSize);
                // The page image is stored as Base64 text and decoded into an Image here.
                customWImagePicture.Image = normeto.libs.Kiosk_v2.Base64ToImage(page.image);
            }
            else if (buttonClicked.type == normeto.libs.KioskButtonType.JustLinks)
            {
                currentPage = normeto.libs.KioskPage.customLinks;

                normeto.libs.KioskPageJustLinks page = (normeto.libs.KioskPageJustLinks)k.mainButtonDictionary[buttonClicked];

                // This branch only switches the on-screen keyboard on; it never switches it off.
                if (page.keyboard)
                    onScreenKeyboardIsOn = true;

                customLinksTitleText.Text = page.titleText;
                customLinksButtonText.Text = page.buttonText;
                customLinksListOfLinks.Font = new Font(customLinksListOfLinks.Font.FontFamily, page.textSize);

                customLinksListOfLinks.Items.Clear();
                for (int n = 0;
                n < page.links.Length;
                n++)
                {
                    // Links whose visible flag is false are left out of the list.
                    if (page.links[n].visible)
                    {
                        customLinksListOfLinks.Items.Add(page.links[n]);
                    }
                }
            }
            else if (buttonClicked.type == normeto.libs.KioskButtonType.SignIn)
            {
                // Reset/New info for this sign in
                patients = new List<normeto.libs.Patient>();
                // These lists are indexed by patient position and start with one entry for the
                // first patient; runEndPage later reads them at the same indexes.
                notesStrings = new List<List<string>>();
                insImages = new List<byte[][][]>();
                dlFront = new List<byte[]>();
                dlBack = new List<byte[]>();
                alertTextSaved = new List<string>();
                infoObtainedDicts = new List<Dictionary<normeto.libs.KioskSignInModules, Tuple<bool, string[]>>>();
                useConsolidatedConfirmation = false;
                consolidatedConfirmationUpTo = (normeto.libs.KioskSignInModules)(-1);

                notesStrings.Add(new List<string>());
                // The first note for patient 0 is the sign-in procedure's own note.
                notesStrings[0].Add(((normeto.libs.KioskPageSignInProcedure)k.mainButtonDictionary[buttonClicked]).note);
                moreInsProgress = new List<List<normeto.libs.KioskMoreInsProgress>>();
                moreInsProgress.Add(new List<normeto.libs.KioskMoreInsProgress>(patDefaults[13].Length));
                moreInsProgress[0].Add(normeto.libs.KioskMoreInsProgress.No1stWizard);                
                // The first patient gets twelve insurance slots; each slot is later filled with a
                // two-element front/back array that runEndPage reads.
                insImages.Add(new byte[12][][]);
                dlFront.Add(null);
                dlBack.Add(null);
                alertTextSaved.Add("");

                // Start
                currentPage = normeto.libs.KioskPage.signIn;
                // The sign-in starts at the first module and its first sub-stage.
                currentModuleIndex = 0;
                currentModuleSubStage = 0;
                otherSelectedNowItsTimeToType = false;
                storePatientInDatabase = false; // may be changed later in procedure
                signPatientInIfScheduled = false; // may be changed later in procedure
                signInRoom = "";
                // Options are copied into a new dictionary, so changes made during this sign-in do
                // not alter the configuration held in k.
                currentModules = ((normeto.libs.KioskPageSignInProcedure)k.mainButtonDictionary[buttonClicked]).modules.ToArray();
                moduleOptions = new Dictionary<normeto.libs.KioskSignInModules, string>(((normeto.libs.KioskPageSignInProcedure)k.mainButtonDictionary[buttonClicked]).signInModuleOptions);
                onScreenKeyboardIsOn = ((normeto.libs.KioskPageSignInProcedure)k.mainButtonDictionary[buttonClicked]).onScreenKeyboard;
            }
            
            // reload runs for every button type; for an unknown type, currentPage is left
            // unchanged.
            reload();
        }
    }
}
