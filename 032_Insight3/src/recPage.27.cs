/*
 * Runs clinical decision support checks on the record page and shows allergy and drug interaction
 * warnings. When decisions are loaded, Leave handlers are attached to the medical-component,
 * clinical Rx and specialty Rx controls. When the user leaves one of those controls, finishes a
 * diagnosis edit, imports data or reaches a lifecycle point, clinicalD_TextChanged works out what
 * changed. It then loads patient allergies, medications, problems, labs and codes into cached
 * fields and passes them to runClinicalDecision. That method fires the notifications of each
 * matching decision. A notification can change fields and so start another check; the shared flags
 * runningCD and runningButton then queue those decisions in buttonClinicalDFields, and they run
 * once the current pass ends. fixForInifiiteLoopCD keeps any decision from being queued twice in
 * one chain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, CNI_Interface.IRecPage
    {
        /// <summary>
        /// Colours the box with the required colour, then reacts by severity. The severity is
        /// compared by its index in SelectableItem.problemseverity, so later entries count as more
        /// severe. At or above "Severe" it focuses the box, clears updating_med and calls
        /// updateMedication(null, null). At or above "Mild" but below "Severe" it only shows a
        /// message box naming the severity, the allergen and the box text. Below "Mild", or when
        /// the severity is not in the list, only the colour changes.
        /// </summary>
        private void showAllergyWarning(NORMETOTextBox text, Medication conflict, String severity)
        {
            normeto.opti.utilities.SelectableItem[] severities = normeto.opti.utilities.SelectableItem.problemseverity;

            int mild = normeto.opti.utilities.SelectableObject.getIndexFromData(severities, "Mild");
            int moderate = normeto.opti.utilities.SelectableObject.getIndexFromData(severities, "Moderate");
            int severe = normeto.opti.utilities.SelectableObject.getIndexFromData(severities, "Severe");
            int patientseverity = normeto.opti.utilities.SelectableObject.getIndex(severities, severity);
            string patientseveritytext = normeto.opti.utilities.SelectableItem.getText(severities, severity);
            text.BackColor = RecForProc.requiredColor;
            if (patientseverity >= severe)
            {
                text.Focus();
                updating_med = false;
                updateMedication(null, null);
            }
            else if (patientseverity >= mild)
            {
                MessageBox.Show("Patient has " + patientseveritytext + " allergy to " + conflict.ToString()
                    + " which conflicts with " + text.Text + ".");
            }
        }

        /// <summary>
        /// Keeps a DEA number box in step with the prescriber. The field number is parsed from the
        /// sender's name after its first three characters, and the DEA control is the field three
        /// numbers higher under the same parent. For example, a box whose name ends in "120" after
        /// the prefix updates field 123. Any exception, such as a name that does not parse, is
        /// logged and swallowed.
        /// </summary>
        private void showDea(Object o, System.EventArgs e)
        {
            try
            {
                NORMETOTextBox tb = (NORMETOTextBox)o;
                int fid = int.Parse(tb.Name.Substring(3));
                Control control = findControl(fid + 3, 0, null, tb.Parent, null);
                // An empty box clears both the DEA control and the stored data object. Otherwise
                // the DEA number is copied only when the provider combo holds an Employee.
                if (tb.Text.Equals(""))
                {
                    control.Text = "";
                    tb.setDataObject("");
                }
                else
                    if (providerCmbBx.SelectedItem is Employee)
                    {
                        control.Text = ((Employee)this.providerCmbBx.SelectedItem).dea;
                    }
                // Runs after either branch, so a cleared box no longer holds an order here and
                // skips the update.
                if (tb.getDataObject() is MedicationOrder)
                {
                    updateMedication(tb.getDataObject(), null);
                }
            }
            catch (System.Exception ex)
            {
                Logger.WriteError(ex);
            }
        }
        
        /// <summary>
        /// Converts the interaction's severity text into its index in problemseverity and forwards
        /// it, with both drug names, to the overload below.
        /// </summary>
        private void showDrugWarning(NORMETOTextBox text, drugInteractionWrapper conflict)
        {
            DrugInteraction conf = conflict.interaction;
            showDrugWarning(text, normeto.opti.utilities.SelectableItem.getIndex(normeto.opti.utilities.SelectableItem.problemseverity, conf.Severity), conf.DrugA.ToString(), conf.DrugB.ToString());
        }
        /// <summary>
        /// Whether anything is shown depends on three flags in Utilities. recPage_alert_low only
        /// colours the box. The else belongs to the severe test, so the medium message is reachable
        /// only when recPage_alert_high is set and the severity is below "Severe". In that case
        /// recPage_alert_medium must also be set and the severity must be at least "Mild". A severe
        /// interaction focuses the box and calls updateMedication(null, null) without showing any
        /// message.
        /// </summary>
        private void showDrugWarning(NORMETOTextBox text, int patientseverity, string drugA, string drugB)
        {
            normeto.opti.utilities.SelectableItem[] severities = normeto.opti.utilities.SelectableItem.problemseverity;
            int mild = normeto.opti.utilities.SelectableObject.getIndexFromData(severities, "Mild");
            int moderate = normeto.opti.utilities.SelectableObject.getIndexFromData(severities, "Moderate");
            int severe = normeto.opti.utilities.SelectableObject.getIndexFromData(severities, "Severe");

            // patientseverity is used directly as an array index, so callers must pass a valid
            // position in problemseverity.
            string patientseveritytext = severities[patientseverity].Text;

            if (normeto.opti.utilities.Utilities.recPage_alert_low)
                text.BackColor = RecForProc.requiredColor;
            if (normeto.opti.utilities.Utilities.recPage_alert_high)
                if (patientseverity >= severe)
                {
                    text.Focus();
                    updateMedication(null, null);
                }
                else if (normeto.opti.utilities.Utilities.recPage_alert_medium)
                    if (patientseverity >= mild)
                    {
                        MessageBox.Show("Potential Drug-Drug interaction between " + drugA + " and " + drugB + " conflicts with " + text.Text + "!");
                    }
        }
        /// <summary>
        /// Toggles the procedure list: the menu check state and the list's visibility always match
        /// after the call.
        /// </summary>
        private void showProc(Object o, System.EventArgs e)
        {
            menuItem21.Checked = !menuItem21.Checked;
            this.listView2.Visible = this.menuItem21.Checked;
            listView2.BringToFront();
        }
        /// <summary>
        /// Only one decision support window exists at a time: an open one is brought forward
        /// instead of creating another. A new window gets the cached decisions, or freshly loaded
        /// ones when the cache is empty. Its close handler, cdClose, refreshes the handlers.
        /// </summary>
        private void clinicalD(Object o, System.EventArgs e)
        {
            if (cdsupport != null)
                cdsupport.BringToFront();
            else
            {
                ClinicalDecision[] cdstemp = cds;
                if (cdstemp.Length == 0)
                    cdstemp = admin.getClinicalDecisions();
                cdsupport = new clinicalDecisionSupport(admin, fields, cdstemp);
                cdsupport.setCloseEH(new System.EventHandler(cdClose));
                cdsupport.Show();
            }
        }

        /// <summary>
        /// Runs when the support window closes, since decisions may have been edited there. It
        /// reloads all decisions, rewires the field handlers through addClinicalDecisionToFields
        /// and clears cdsupport so the next clinicalD call opens a new window.
        /// </summary>
        private void cdClose(object sender, System.EventArgs e)
        {
            if (sender != null)
            {
                cdsupport = (clinicalDecisionSupport)sender;
                cds = admin.getClinicalDecisions();
                addClinicalDecisionToFields(cds, fields);
                cdsupport = null;
            }
        }
        /// <summary>
        /// Maps active decisions to the controls that should trigger them, then hooks each
        /// control's Leave event to run clinicalD_TextChanged with only that control's decisions.
        /// medComp criteria are grouped by field number in ClinicalHelpMC. Specialty and clinical
        /// Rx criteria are grouped by the matching "sp_" or "cl_" control found in their group box;
        /// a criterion whose control is missing is dropped. Diagnosis criteria are skipped here
        /// because diagLeave handles them. A decision with two criteria on the same field is added
        /// to that field's list twice.
        /// </summary>
        private void addClinicalDecisionToFields(ClinicalDecision[] cds, Field[] fs)
        {
            // ClinicalHelpMC is rebuilt from scratch on each call so that decisions that were
            // removed or made inactive no longer map to any field.
            if (ClinicalHelpMC != null)
                ClinicalHelpMC.Clear();
            else
                ClinicalHelpMC = new Dictionary<int, List<ClinicalDecision>>();

            Dictionary<Control, List<ClinicalDecision>> finalLoopUpdate = new Dictionary<Control, List<ClinicalDecision>>();

            for (int i = 0; i < cds.Length; ++i)
            {
                if (!cds[i].active) continue;

                Criteria[] crit = cds[i].getCriteria();
                for (int j = 0; j < crit.Length; ++j)
                {
                    if (crit[j].type == Criteria.alertCriteria.medComp)
                    {
                        int curfid = crit[j].getFieldNumeric();
                        if (!ClinicalHelpMC.ContainsKey(curfid))
                            ClinicalHelpMC.Add(curfid, new List<ClinicalDecision>());
                        ClinicalHelpMC[curfid].Add(cds[i]);
                    }
                    else
                    if (crit[j].type == Criteria.alertCriteria.diagnosis)
                    {
                        continue;
                    }
                    else
                    if (crit[j].type == Criteria.alertCriteria.SpecialityRx)
                    {
                        int curfid = crit[j].getFieldNumeric();
                        Control two = MedComp.findItem("sp_" + curfid, gbSPrx);
                        if (two != null)
                        {
                            if (!finalLoopUpdate.ContainsKey(two))
                                finalLoopUpdate.Add(two, new List<ClinicalDecision>());
                            finalLoopUpdate[two].Add(cds[i]);
                        }

                    }
                    else
                    if (crit[j].type == Criteria.alertCriteria.ClinicalRx)
                    {
                        Control one = MedComp.findItem("cl_" + crit[j].getFieldNumeric(), gbCLrx);
                        if (one != null)
                        {
                            if (!finalLoopUpdate.ContainsKey(one))
                                finalLoopUpdate.Add(one, new List<ClinicalDecision>());
                            finalLoopUpdate[one].Add(cds[i]);
                        }

                    }
                }
            }

            foreach (var kvp in finalLoopUpdate)
            {
                // Each lambda captures the list for its own control. Because a new delegate is
                // built every time, the -= line matches only a handler with equal target and
                // method.
                EventHandler h = (sender, e) => clinicalD_TextChanged(sender, e, kvp.Value);
                kvp.Key.Leave -= h;
                kvp.Key.Leave += h;
            }
            foreach (var kvp in ClinicalHelpMC)
            {
                // get the control for this fid..
                Control[] cons = getMedCompControls(kvp.Key);

                if (cons != null)
                {
                    EventHandler h = (sender, e) => clinicalD_TextChanged(sender, e, kvp.Value);
                    foreach (Control c in cons)
                    {
                        c.Leave -= h;
                        c.Leave += h;
                    }
                }
            }

            finalLoopUpdate.Clear();
        }

        /// <summary>
        /// Remembers the text on entry so diagLeave can tell whether the diagnosis actually
        /// changed.
        /// </summary>
        private void diagEnter(object sender, EventArgs e)
        {
            currentDiagText = ((TextBox)sender).Text;
        }
        /// <summary>
        /// Remembers the bill code text on entry, the counterpart of diagEnter for bill code boxes.
        /// </summary>
        private void billEnter(object sender, EventArgs e)
        {
            currentBillText = ((TextBox)sender).Text;
        }

        /// <summary>
        /// Runs diagnosis decisions when a diagnosis box is left with changed text. Clearing the
        /// box first removes the old code from the routing slip, and this happens even when no
        /// decisions are loaded. The field number comes from the name after its first three
        /// characters; a name that does not parse gives 0 and ends the check.
        /// </summary>
        private void diagLeave(object sender, EventArgs e)
        {
            if (this.Disposing)
                return;

            string txt = ((TextBox)sender).Text;
            if (currentDiagText != null && txt.Equals(currentDiagText))
                return;

            if (txt.Equals(""))
            {
                removeRslipDiag(currentDiagText);
            }
            if (cds == null || cds.Length == 0)
                return;

            Control con = (Control)sender;

            if (con.Name.Length < 3)
                return;

            int fid = 0;
            int.TryParse(con.Name.Substring(3), out fid);

            if (fid == 0)
                return;

            Field f = getField(fields, fid);

            // A row-1 diagnosis field is swapped for the row-0 field with the same link whose
            // default_page is not -1. The medical-component control is then looked up by that
            // field's number. If no such field exists, the original field is kept.
            if (f.type == Field.FieldType.diagnosis && f.link_row == 1)
            {
                for (int i = 0; i < fields.Length; ++i)
                {
                    if (fields[i].type == Field.FieldType.diagnosis && fields[i].link_row == 0 && fields[i].link == f.link)
                    {
                        int dop = fields[i].default_page;
                        if (dop != -1)
                        {
                            f = fields[i];
                            break;
                        }
                    }
                }
            }
            Control foundcon = getMedCompControl(f.fid);

            if (foundcon != null)
            {
                // Collects every active decision that has at least one diagnosis criterion,
                // whatever field that criterion names; runClinicalDecision filters further by the
                // diagnosis text.
                List<ClinicalDecision> intCDS = new List<ClinicalDecision>();
                foreach (ClinicalDecision cd in cds)
                {
                    if (!cd.active) continue;

                    Criteria[] tempcrit = cd.getCriteria();
                    foreach (Criteria cr in tempcrit)
                        if (cr.type == Criteria.alertCriteria.diagnosis)
                        {
                            intCDS.Add(cd);
                            break;
                        }
                }

                if (System.Linq.Enumerable.Count(intCDS) > 0)
                    clinicalD_TextChanged(foundcon, null, intCDS);
            }
        }

        /// <summary>
        /// Removes a diagnosis from the routing slip and from the cached
        /// already_added_to_rslip_diag list. Each parsed entry whose first or second column equals
        /// the old text has its code removed, and the slip is saved again. All other entries are
        /// rebuilt into a new list from columns 0, 1 and 5. If the account has no slip, the method
        /// returns early and the cached list is left unchanged.
        /// </summary>
        private void removeRslipDiag(String currentDiagText)
        {
            string strRslip = already_added_to_rslip_diag;
            string[][] rslipVals = Rslip.getVals(strRslip);
            AuditLog_RecordAction.AddWrapper alaw = null;
            Rslip rslip = admin.getRslip(acctid, out alaw);
            if (null == rslip) return;

            string newstr = "";
            for (int i = 0; i < rslipVals.Length; ++i)
            {
                if ((rslipVals[i][0] != null && rslipVals[i][0].Equals(currentDiagText)) || (rslipVals[i][1] != null && rslipVals[i][1].Equals(currentDiagText)))
                {
                    rslip.removeDiagCode(rslipVals[i][0]);
                    admin.createRslip( rslip);
                }
                else
                    newstr = Rslip.addToList(admin, newstr, rslipVals[i][0], rslipVals[i][1], rslipVals[i][5]);
            }
            already_added_to_rslip_diag = newstr;
        }


        /// <summary>
        /// Same as removeRslipDiag but for bill codes. An entry also matches when the Billing found
        /// for its first column has a procid equal to the old text, so clearing a procedure code
        /// removes the bill it maps to.
        /// </summary>
        private void removeRslipBill(String currentBillText)
        {
            string strRslip = already_added_to_rslip_bill;
            string[][] rslipVals = Rslip.getVals(strRslip);
            AuditLog_RecordAction.AddWrapper alaw = null;
            Rslip rslip = admin.getRslip(acctid, out alaw);
            if (null == rslip) return;

            string newstr = "";
            for (int i = 0; i < rslipVals.Length; ++i)
            {
                Billing bill = getBill(rslipVals[i][0]);
                if ((rslipVals[i][0] != null && rslipVals[i][0].Equals(currentBillText))
                    ||
                    (rslipVals[i][1] != null && rslipVals[i][1].Equals(currentBillText))
                    ||
                    (bill != null &&
                    bill.procid != null && string.Equals(bill.procid, currentBillText)))
                {
                    rslip.removeBillCode(rslipVals[i][0]);
                    admin.createRslip( rslip);
                }
                else
                    newstr = Rslip.addToList(admin, newstr, rslipVals[i][0], rslipVals[i][1], rslipVals[i][5]);
            }
            already_added_to_rslip_bill = newstr;
        }

        /// <summary>
        /// Main trigger for decision support. The sender tells what happened: a
        /// Notification.whenNot for lifecycle events, a Control for a field edit, or a string
        /// "med", "allergy", "lab" or "problem" for an import. When _cds is null, all decisions are
        /// candidates and every data set may be loaded. Otherwise only the data that the listed
        /// decisions' criteria types need is fetched.
        /// </summary>
        private void clinicalD_TextChanged(object sender, EventArgs e, List<ClinicalDecision> _cds = null)
        {
            try
            {
                if (readOnly) return;
                // Re-entrancy guard: while a button command or another check is running, decisions
                // are only queued. Each decision records its sender in obj so the later pass can
                // rebuild its trigger. A decision already in fixForInifiiteLoopCD is not queued
                // again, which stops notifications from re-triggering each other without end.
                if (runningButton || runningCD)
                {
                    if (_cds != null)
                    {
                        foreach (ClinicalDecision cds in _cds)
                        {
                            cds.obj = sender; // important to fire proper notification event
                            if (buttonClinicalDFields == null)
                                buttonClinicalDFields = new List<ClinicalDecision>();
                            if (fixForInifiiteLoopCD == null)
                                fixForInifiiteLoopCD = new List<ClinicalDecision>();

                            if (!fixForInifiiteLoopCD.Contains(cds))
                            {
                                if (!buttonClinicalDFields.Contains(cds))
                                    buttonClinicalDFields.Add(cds);
                                fixForInifiiteLoopCD.Add(cds);
                            }
                        }
                    }
                    return;
                }

                runningCD = true;
                Notification.whenNot when = Notification.whenNot.Now;
                int fid = 0;
                bool medImported = false, allergyImported = false, labImported = false, problemImported = false, sprxchanged = false, clrxchanged = false;
                String diag = null, bcode = null;
                // For a lifecycle event with no explicit list, picks active decisions that have at
                // least one notification flagged for that event; for example, whenNot.Close picks
                // decisions with n.close set.
                if (sender is Notification.whenNot)
                {
                    when = (Notification.whenNot)sender;
                    if(_cds == null)
                    {
                        List<ClinicalDecision> cds_ = new List<ClinicalDecision>();
                        foreach (var cds in this.cds)
                        {
                            if (cds.active)
                            {
                                Notification[] theseNots = cds.getNotifications();
                                foreach (Notification n in theseNots)
                                {
                                    if ((n.init && when == Notification.whenNot.Init) ||
                                        (n.close && when == Notification.whenNot.Close) ||
                                        (n.ccd && when == Notification.whenNot.Ccd) ||
                                        (n.now && when == Notification.whenNot.Now))
                                    {
                                        cds_.Add(cds);
                                        break;
                                    }
                                }
                            }
                        }

                        _cds = cds_;
                    }
                }
                else
                if (sender is System.Windows.Forms.Control)
                {
                    Control control = (Control)sender;
                    // Only "mc_" names give a field number. Its text becomes the single diagnosis
                    // or bill code when the field is of that type. "cl_" and "sp_" names only mark
                    // which Rx section changed.
                    if (control.Name.Length > 3)
                        if (control.Name.StartsWith("mc_"))
                        {
                            int.TryParse(control.Name.Substring(3), out fid);
                            if (fid != 0)
                            {
                                Field field = getField(fields, fid);
                                if (field != null && field.type == Field.FieldType.diagnosis)
                                    diag = control.Text;
                                else
                                    if (field != null && field.type == Field.FieldType.billCode)
                                        bcode = control.Text;
                            }
                        }
                        else if (control.Name.StartsWith("cl_"))
                            clrxchanged = true;
                        else if (control.Name.StartsWith("sp_"))
                            sprxchanged = true;
                }
                else
                    if (sender is String)
                    {
                        medImported = object.Equals("med", (string)sender);
                        allergyImported = object.Equals("allergy", (string)sender);
                        labImported = object.Equals("lab", (string)sender);
                        problemImported = object.Equals("problem", (string)sender);
                    }
                MedComp mc = getMedComp("", false);
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                Patient p = getPat(out alAddWrap);
                // Allergies, medications, problems and labs are cached in fields across calls.
                // Each is reloaded only when the cache is null or the matching import just
                // happened. runClinicalDecisionImportCCD clears the caches to force a full reload.
                if (((_cds == null) || ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.allergy)) && (allergies == null || allergyImported))
                    allergies = drugallergyWrapper.getAllAllergyCodes(acctid, out alAddWrap);


                if (((_cds == null) || ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.med)) && (meds == null || medImported))
                {
                    String[] oms = orderWrapper.getRxNorm(acctid, admin, out alAddWrap);
                    String[] mcs = mc.getRxNorms(out alAddWrap);
                    List<String> rxs = new List<string>();
                    rxs.AddRange(oms);
                    rxs.AddRange(mcs);
                    meds = rxs.ToArray();
                }

                // && binds tighter than ||, so the allergy scan runs when cds is null, or when
                // decisions exist and a medication or allergy import triggered the call. A warning
                // box appears for each medication RxNorm code equal to an allergy code.
                if (cds == null || cds.Length > 0 && (medImported || allergyImported))
                    for (int i = 0; i < meds.Length; i++)
                        for (int j = 0; j < allergies.Length; j++)
                            if (meds[i] == allergies[j])
                            {
                                CustomMessageBox.ShowBox("WARNING DRUG ALLERGY INTERACTION", "This Patient has a DRUG-ALLERGY Interaction. [RXNORM : " + meds[i] + "]");
                            }

                if (((_cds == null) || ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.problem)) && (probs == null || problemImported))
                    probs = getProblemsSnomed(out alAddWrap);

                // A diagnosis edit checks only the edited code. If the candidate decisions need no
                // diagnosis criteria, an empty array avoids loading the codes. Otherwise all
                // diagnosis codes come from the medical component. Bill codes below follow the
                // same pattern.
                string[] diagcodes = null;
                if(diag != null) diagcodes = new string[] { diag };
                else
                    if (_cds != null && !ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.diagnosis)) 
                      diagcodes = new string[0];
                    else
                        diagcodes = mc.getDiagCodes(fields, true, out alAddWrap);
                string[] bcodes = null;
                if (bcode != null) bcodes = new string[] { bcode };
                else
                    if (_cds != null && !ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.bill))
                        bcodes = new string[0];
                    else
                        bcodes = mc.getBillCodes(fields);

                // Pending Rx edits are saved first so that editCLxml and editSPxml, used to build
                // thiscomp next, hold the current values.
                if (sprxchanged) saveEditSPrx();
                if (clrxchanged) saveEditCLRX(false);

                MedComp thiscomp = new MedComp(acctid, getMedRecDate(), empid, null);
                thiscomp.xml = normeto.libs.CNIcomponent.makexml(editCLxml, "CL") + normeto.libs.CNIcomponent.makexml(editSPxml, "SP");



                if (useCodeSafe)
                {
                    // CodeSafe always gets the complete diagnosis and bill lists even when only
                    // one code changed, since the edited code is passed separately.
                    if (bcode != null || diag != null)
                        runCodeSafe(diag, (diag != null ? mc.getDiagCodes(fields, true, out alAddWrap) : diagcodes), bcode, bcode != null ? mc.getBillCodes(fields) : bcodes);
                }

                if (((_cds == null) || ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.lab)) && (labs == null || labImported))
                    labs = LabResult.GetLoincCodeVals(acctid, admin, true, true);


                // An explicit but empty list means no decision matched the lifecycle event, so
                // evaluation is skipped.
                if (_cds == null || System.Linq.Enumerable.Count(_cds) != 0)
                {
                    runClinicalDecision(when, fid, medImported, allergyImported, labImported, problemImported, sprxchanged, clrxchanged, diag, mc, allergies, meds, diagcodes, labs, probs, bcode, bcodes, _cds, thiscomp, p);


                }

            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }


            // Reset after the catch so that a failed run still unblocks later calls. Queued
            // decisions are then drained in one pass: they are first added to fixForInifiiteLoopCD
            // so they cannot re-queue during that pass. When nothing is queued, the guard list is
            // discarded so the next user action starts a new chain. Errors here are swallowed.
            runningCD = false;
            try
            {
                if (buttonClinicalDFields != null && buttonClinicalDFields.Count > 0)
                {
                    List<ClinicalDecision> nlist = new List<ClinicalDecision>();
                    nlist.AddRange(buttonClinicalDFields);
                    fixForInifiiteLoopCD.AddRange(buttonClinicalDFields);
                    buttonClinicalDFields.Clear();
                    runClinicalDecision(nlist);
                }
                else
                    if (fixForInifiiteLoopCD != null)
                {
                    fixForInifiiteLoopCD.Clear();
                    fixForInifiiteLoopCD = null;
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Problems come from the grid registered as medical-component field -100; if that control
        /// is absent, null is returned and problem criteria get no data. alAddWrap is always null
        /// on return.
        /// </summary>
        private string[] getProblemsSnomed(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            Control m = getMedCompControl(-100);
            if (m == null) return null;
            else
                return ((Callaren.ProblemGridField)m).getActiveProblems(alAddWrap);
        }

        /// <summary>
        /// Maps bill codes to procedure ids for CodeSafe. thisproc is the non-empty procid of the
        /// Billing whose billid equals the edited code. procs holds the distinct non-empty procids
        /// of all bill codes in order. For example, bills A→P1, B→P1 and C→P2 with bill B edited
        /// give thisproc P1 and procs [P1, P2].
        /// </summary>
        private void runCodeSafe(string diag, string[] diags, string bill, string[] bills)
        {
            List<string> procs = new List<string>();
            string thisproc = null;
            for (int i = 0; i < bills.Length; ++i)
            {
                Billing bill_c = getBill(bills[i]);
                if (bill_c != null && string.Equals(bill_c.billid, bill))
                    if(!string.IsNullOrEmpty(bill_c.procid))
                    thisproc = bill_c.procid;
                if (bill_c != null && !string.IsNullOrEmpty(bill_c.procid) && !procs.Contains(bill_c.procid))
                    procs.Add(bill_c.procid);
            }

            cspanel.runCodeSafe(diag, diags, thisproc, procs.ToArray());
        }

        /// <summary>
        /// Clears the allergy, problem and medication caches so all of them reload, then runs the
        /// decisions flagged for the CCD event.
        /// </summary>
        public void runClinicalDecisionImportCCD()
        {
            allergies = null;
            probs = null;
            meds = null;
            clinicalD_TextChanged(Notification.whenNot.Ccd, null);
        }

        /// <summary>
        /// Passing the string "lab" marks labs as imported, which reloads lab results and checks
        /// lab criteria.
        /// </summary>
        public void runClinicalDecisionImportLab(object sender, EventArgs e)
        {
            clinicalD_TextChanged("lab", null);
        }

        /// <summary>
        /// Runs in two stages. First, a decision is considered only when at least one criterion
        /// relates to the trigger: Init, Close and Ccd always qualify, and otherwise the criterion
        /// must match the field number or the type of data that changed. Second, every criterion's
        /// getStatus must return true for the decision to fire, and the loop stops at the first
        /// failure. Inactive decisions and those the current employee may not use are skipped, and
        /// so is a decision with no criteria.
        /// </summary>
        private void runClinicalDecision(Notification.whenNot when, int fid, bool medImported, bool allergyImported, bool labImported, bool problemImported,
            bool sprxchanged, bool clrxchanged, String diag, MedComp mc, string[] allergies, string[] meds, string[] diagcodes, normeto.libs.LOINC_Code_Val[] labs,
            string[] probs, String bcode, string[] bcodes, List<ClinicalDecision> _cds, MedComp mcrx, Patient p)
        {
            ClinicalDecision[] new_cds = cds;
            if (_cds != null)
                new_cds = _cds.ToArray();

            if (new_cds == null)
                return;
            for (int nc = 0; nc < new_cds.Length; ++nc)
            {
                if (!new_cds[nc].active || !new_cds[nc].isUserAllowed(admin.currentEmp))
                    continue;

                // check to see if these fields are on this cd
                Criteria[] crits = new_cds[nc].getCriteria();
                bool passCriteriaCRand = false;
                for (int c = 0; c < crits.Length; ++c)
                {
                    if (when == Notification.whenNot.Init ||
                        when == Notification.whenNot.Close ||
                        (fid != 0 && crits[c].getFieldNumeric() == fid) ||
                        (medImported && crits[c].type == Criteria.alertCriteria.med) ||
                        (allergyImported && crits[c].type == Criteria.alertCriteria.allergy) ||
                        (diag != null && crits[c].type == Criteria.alertCriteria.diagnosis) ||
                        (sprxchanged && crits[c].type == Criteria.alertCriteria.SpecialityRx) ||
                        (clrxchanged && crits[c].type == Criteria.alertCriteria.ClinicalRx) ||
                        (labImported && labs != null && crits[c].type == Criteria.alertCriteria.lab) ||
                        (problemImported && probs != null && crits[c].type == Criteria.alertCriteria.problem) ||
                        (bcode != null && crits[c].type == Criteria.alertCriteria.bill) ||
                        when == Notification.whenNot.Ccd
                        )
                    {
                        passCriteriaCRand = true;
                        break;
                    }
                }

                if (!passCriteriaCRand) continue;


                bool passCriteriaEvals = false;
                for (int c = 0; c < crits.Length; ++c)
                {
                    if (crits[c].getStatus(mc, mcrx, p, diagcodes, allergies, meds, labs, probs, admin, bcodes))
                        passCriteriaEvals = true;
                    else
                    {
                        passCriteriaEvals = false;
                        break;
                    }
                }
                if (passCriteriaEvals)
                {
                    // The notification gets callbacks for every action it may take. Several of
                    // them edit fields or run button commands, which can re-enter
                    // clinicalD_TextChanged and queue further decisions.
                    new_cds[nc].runNotification(when, new System.EventHandler(addBillCode), new System.EventHandler(addDiagCode),
                            new System.EventHandler(infoButton), new System.EventHandler(printPostLetter),
                            new System.EventHandler(setMedRecField), new System.EventHandler(sendEmail), new System.EventHandler(removeDiagCode),
                            new System.EventHandler(promptDiagList), new System.EventHandler(appendMedRecField), new System.EventHandler(sendMSWord),
                            new System.EventHandler(runButtonCommand), new System.EventHandler(removeBillCode));
                }
            }
        }

        /// <summary>
        /// Clears every row-0 bill code field whose value equals the code passed as sender; an
        /// empty or non-string sender does nothing.
        /// </summary>
        private void removeBillCode(object sender, EventArgs e)
        {
            if (sender is string && !string.IsNullOrEmpty((string)sender))
            {
                for (int i = 0; i < fields.Length; ++i)
                {
                    if (fields[i].type == Field.FieldType.billCode && fields[i].link_row == 0)
                    {
                        String val = getFieldVal(fields[i].fid);
                        if (string.Equals(val, (string)sender))
                        {
                            setFieldVal(fields[i].fid, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sender must be the button's field number as text, such as "42", which runs that
        /// button with arguments {"42", "RBC", "42"}. Text that does not parse is ignored.
        /// </summary>
        private void runButtonCommand(object sender, EventArgs e)
        {
            if (sender is string)
            {
                int fid = 0;
                if (int.TryParse((string)sender, out fid))
                    runButtonCommands(new string[] { fid.ToString(), "RBC", fid.ToString() }, 0, null);
            }
        }

        /// <summary>
        /// Runs queued decisions, with the same re-entrancy queueing as clinicalD_TextChanged. Data
        /// is loaded without type filtering. The import flags are still false at the loading step,
        /// so only caches that are null are refreshed. Diagnosis and bill codes are always the full
        /// lists.
        /// </summary>
        private void runClinicalDecision(List<ClinicalDecision> list)
        {
            if (list == null || list.Count == 0)
                return;
            bool medImported = false, allergyImported = false, labImported = false, problemImported = false;

            if (runningButton || runningCD)
            {
                if (list != null)
                {
                    foreach (ClinicalDecision cds in list)
                    {
                        if (buttonClinicalDFields == null)
                            buttonClinicalDFields = new List<ClinicalDecision>();

                        if (fixForInifiiteLoopCD == null)
                            fixForInifiiteLoopCD = new List<ClinicalDecision>();

                        if (!fixForInifiiteLoopCD.Contains(cds))
                        {
                            if (!buttonClinicalDFields.Contains(cds))
                                buttonClinicalDFields.Add(cds);
                            fixForInifiiteLoopCD.Add(cds);
                        }
                    }
                }
                return;
            }

            runningCD = true;
            saveEditSPrx();
            saveEditCLRX(false);
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            Notification.whenNot when = Notification.whenNot.Now;
            #region getmedcomp and setup data for clinical d
            MedComp mc = getMedComp("", false);

            if (allergies == null || allergyImported)
                allergies = drugallergyWrapper.getAllAllergyCodes(
                    acctid, out alAddWrap);


            if (meds == null || medImported)
            {
                String[] oms = orderWrapper.getRxNorm(acctid, NORMETOAdmin.Admin, out alAddWrap);
                String[] mcs = mc.getRxNorms(out alAddWrap);
                List<String> rxs = new List<string>();
                rxs.AddRange(oms);
                rxs.AddRange(mcs);
                meds = rxs.ToArray();

            }

            if (probs == null || problemImported)
                probs = problemWrapper.getProblemSnomed(
                    acctid, NORMETOAdmin.Admin, out alAddWrap);

            string[] diagcodes = mc.getDiagCodes(fields, true, out alAddWrap);
            string[] bcodes = mc.getBillCodes(fields);

            if (labs == null || labImported)
                labs = LabResult.GetLoincCodeVals(acctid, admin, true, true);

            #endregion getmedcomp and setup data for clinical d

            int fid = 0;

            MedComp thiscomp = new MedComp(acctid, getMedRecDate(), empid, null);
            thiscomp.xml = normeto.libs.CNIcomponent.makexml(editCLxml, "CL") + normeto.libs.CNIcomponent.makexml(editSPxml, "SP");

            Patient p = getPat(out alAddWrap);
             // Decisions are grouped by the trigger object stored in obj. Each group's trigger is
             // rebuilt from its first entry, exactly as clinicalD_TextChanged reads its sender.
             // That way, one evaluation per group sees the right field, code or event.
             List<List<ClinicalDecision>> brokenDown = breakDownByObj(list);
            foreach (List<ClinicalDecision> listByObj in brokenDown)
            {
                
                string diag = null, bcode = null;
                bool clrxc = false, sprxc = false;
                object obj = listByObj[0].obj;
                if (obj is Notification.whenNot)
                    when = (Notification.whenNot)obj;
                else
                    if (obj is Control)
                    {
                        Control control = (Control)obj;
                        if (control.Name.Length > 3)
                            if (control.Name.StartsWith("mc_"))
                            {
                                int.TryParse(control.Name.Substring(3), out fid);
                                if (fid != 0)
                                {
                                    Field field = getField(fields, fid);
                                    if (field != null && field.type == Field.FieldType.diagnosis)
                                        diag = control.Text;
                                    else
                                        if (field != null && field.type == Field.FieldType.billCode)
                                            bcode = control.Text;
                                }
                            }
                            else if (control.Name.StartsWith("cl_"))
                                clrxc = true;
                            else if (control.Name.StartsWith("sp_"))
                                sprxc = true;
                    }
                    else
                        if (obj is String)
                        {
                            medImported = object.Equals("med", (string)obj);
                            allergyImported = object.Equals("allergy", (string)obj);
                            labImported = object.Equals("lab", (string)obj);
                            problemImported = object.Equals("problem",(string) obj);
                        }
                if (useCodeSafe)
                {
                    if (bcode != null || diag != null)
                        runCodeSafe(diag, diagcodes, bcode, bcodes);
                }
                runClinicalDecision(when, fid, medImported, allergyImported, labImported, problemImported, sprxc, clrxc, diag, mc, allergies, meds, diagcodes, labs, probs, bcode, bcodes, listByObj, thiscomp, p);
                // Clearing obj drops the reference to the triggering control or value once its
                // group has run.
                foreach (var v in listByObj)
                    v.obj = null;
                listByObj.Clear();
            }
            list.Clear();
            runningCD = false;
            // Decisions queued during this pass run recursively. The guard list is discarded only
            // when that nested pass leaves the queue empty.
            if (buttonClinicalDFields != null && buttonClinicalDFields.Count > 0)
            {
                List<ClinicalDecision> nlist = new List<ClinicalDecision>();
                nlist.AddRange(buttonClinicalDFields);
                buttonClinicalDFields.Clear();
                runClinicalDecision(nlist);
                if(buttonClinicalDFields.Count == 0)
                fixForInifiiteLoopCD = null;
            }
        }
    }
}
