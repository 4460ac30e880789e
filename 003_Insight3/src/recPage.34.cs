/*
 * Wires clinical decision rules to the controls of a record page and runs them when a field is
 * left, a value is imported or the page reaches a notification moment. addClinicalDecisionToFields
 * maps each active rule's criteria to controls and hooks their Leave events to
 * clinicalD_TextChanged. That method works out what changed from the sender, reloads only the
 * cached code lists it needs, and hands the rules to runClinicalDecision. That overload fires a
 * rule's notification only when every criterion passes. The runningCD and runningButton flags plus
 * two shared lists queue rules that arrive during a run, and those rules are replayed afterwards
 * through the list overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NORMETO_Interface;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.codesafe;


namespace Insight3
{
    public partial class recPage : IRecPage
    {
        /// <summary>
        /// Builds ClinicalHelpMC, which maps a field number to the active rules with a MedRecField
        /// criterion on that field, and a local control-to-rules map for RX_Spec and RX_CL
        /// criteria. It then attaches a Leave handler to each mapped control. A rule with two
        /// criteria on the same field is added to that field's list twice, because nothing here
        /// checks for duplicates.
        /// </summary>
        private void addClinicalDecisionToFields(ClinicalDecision[] cds, Field[] fs)
        {
            // The dictionary is reused across calls, so it is emptied first; otherwise rules from
            // an earlier call would stay attached to their field numbers.
            if (ClinicalHelpMC != null)
                ClinicalHelpMC.Clear();
            else
                ClinicalHelpMC = new Dictionary<int, List<ClinicalDecision>>();
            Dictionary<Control, List<ClinicalDecision>> cc = new Dictionary<Control, List<ClinicalDecision>>();
            for (int i = 0; i < cds.Length; i++)
            {
                // Inactive rules are never mapped, so leaving their fields triggers nothing
                // through this method.
                if(!cds[i].active)
                    continue;

                Criteria[] cs = cds[i].getCriteria();
                for (int j = 0; j < cs.Length; j++)
                {
                    if (cs[j].type == Criteria.alertCriteria.MedRecField)
                    {
                        int mcid = cs[j].getFieldNumeric();
                        if (!ClinicalHelpMC.ContainsKey(mcid))
                            ClinicalHelpMC.Add(mcid, new List<ClinicalDecision>());
                        ClinicalHelpMC[mcid].Add(cds[i]);
                    }
                    else if (cs[j].type == Criteria.alertCriteria.RX_Spec)
                    {
                        int fid = cs[j].getFieldNumeric();
                        //check control
                        Control cc1 = MedComp.findItem("sp_" + fid, gbSPrx);
                        if (cc1 != null)
                        {
                            if (!cc.ContainsKey(cc1))
                                cc.Add(cc1, new List<ClinicalDecision>());
                            cc[cc1].Add(cds[i]);
                        }
                    }
                    else if (cs[j].type == Criteria.alertCriteria.RX_CL)
                    {
                        // CL criteria carry a label instead of a number, so getCLFieldFromLabel
                        // turns the label into the suffix of a "cl_" control name. A result of 0
                        // looks up "cl_0", which is skipped when findItem returns null.
                        int field = getCLFieldFromLabel(cs[j].field);
                        //check control
                        Control cc1 = MedComp.findItem("cl_" + field, gbCLrx);
                        if (cc1 != null)
                        {
                            if (!cc.ContainsKey(cc1))
                                cc.Add(cc1, new List<ClinicalDecision>());
                            cc[cc1].Add(cds[i]);
                        }
                    }
                }
            }
            foreach (KeyValuePair<Control, List<ClinicalDecision>> kvp in cc)
            {
                // Each foreach iteration has its own kvp variable, so every handler closes over
                // its own rule list rather than the last one in the loop.
                EventHandler eh = new EventHandler((object sender, EventArgs e) =>
                    {
                        clinicalD_TextChanged(sender, e, kvp.Value);
                    });
                kvp.Key.Leave -= eh;
                kvp.Key.Leave += eh;
            }
            foreach (KeyValuePair<int, List<ClinicalDecision>> kvp in ClinicalHelpMC)
            {
                // One field number can map to several controls. Each control gets the same handler
                // instance, so leaving any of them re-checks that field's rules.
                Control[] cs = getMedCompControls(kvp.Key);
                if (cs != null)
                {
                    EventHandler eh = new EventHandler((object sender, EventArgs e) =>
                    {
                        clinicalD_TextChanged(sender, e, kvp.Value);
                    });
                    foreach (Control c in cs)
                    {
                        c.Leave -= eh;
                        c.Leave += eh;
                    }
                }
            }
            cc.Clear();
        }

        /// <summary>
        /// Maps a CL label such as "CL_OD_X" to a numeric field index. Entries are counted in
        /// pairs: OD gets the odd number and any other side gets the next even one. "NOTES", a
        /// label that is not found, or any exception all give 0.
        /// </summary>
        private int getCLFieldFromLabel(string field)
        {
            try
            {
                // Only the "CL_OD_" prefix is tested. Any other label is treated as the other
                // side, and its first six characters are still cut off as a prefix.
                bool onOD = field.StartsWith("CL_OD_");
                field = field.Substring(6);
                if (field.Equals("NOTES")) return 0;

                int subField = 1;
                // The checkbox picks the abbreviation table. The Crystal branch walks a jagged
                // table chosen by the two radio-button indexes, and the other branch walks
                // MedComp.abbvals.
                if (useCrystalRX.Checked)
                { //Crystal Rx
                    int cl_rad1 = getCLRadioButton1();
                    int cl_rad2 = getCLRadioButton2();
                    // Index values of 3 or more are lowered by one before being used as the second
                    // table index. For example, a radio value of 4 reads clrx[r1][3].
                    if (!(cl_rad2 < 3))
                        cl_rad2--;

                    for (int j = 0; j < MedComp.clrx[cl_rad1][cl_rad2].Length; j++)
                    {
                        for (int k = 0; k < MedComp.clrx[cl_rad1][cl_rad2][j].Length; k++)
                        {
                            string abb = MedComp.clrx[cl_rad1][cl_rad2][j][k];
                            // Entries starting with "^" are skipped without advancing subField, so
                            // they take no slot in the numbering.
                            if (abb.StartsWith("^"))
                                continue;
                            else
                            {
                                // One leading marker character from this set is removed before
                                // comparing. For example, "%AB" matches a label ending in "AB".
                                if (abb.StartsWith("%") || abb.StartsWith("!") || abb.StartsWith("#") || abb.StartsWith("&") || abb.StartsWith("$"))
                                    abb = abb.Substring(1);
                                if (abb.ToUpper().Equals(field))
                                {
                                    if (onOD) return subField;
                                    return subField + 1;
                                }
                                // Each non-skipped entry uses two slots. For example, a match on
                                // the third counted entry gives subField 1+2+2=5, so OD returns 5
                                // and the other side returns 6.
                                subField += 2;
                            }
                        }
                    }
                }
                else //Doctors Choice
                {
                    // Index 0 of abbvals is never compared. Each entry loses its first character
                    // before a case-insensitive comparison, and numbering again starts at 1 and
                    // steps by 2.
                    for (int j = 1; j < MedComp.abbvals.Length; j++)
                    {
                        string abb = MedComp.abbvals[j].Substring(1);
                        if (String.Equals(field.ToUpper(), abb.ToUpper()))
                        {
                            if (onOD) return subField;
                            return subField + 1;
                        }
                        subField += 2;
                    }
                }
            }
            catch (Exception) { }
            return 0;

        }
        /// <summary>
        /// Stores the text a diagnosis box had on entry, so diagLeave can tell whether the user
        /// changed it.
        /// </summary>
        private void diagEnter(object sender, EventArgs e)
        {
            currentDiagText = ((TextBox)sender).Text;
        }
        /// <summary>
        /// Stores the billing box text on entry, for the same before-and-after comparison.
        /// </summary>
        private void billEnter(object sender, EventArgs e)
        {
            currentBillText = ((TextBox)sender).Text;
        }
        /// <summary>
        /// On leaving a diagnosis box, returns early when the text is unchanged. Clearing the box
        /// removes the old code from the Rslip list. The method then runs every active rule that
        /// has a Diagnosis criterion, using the field's record control as the sender.
        /// </summary>
        private void diagLeave(object sender, EventArgs e = null)
        {
            // Leave can fire while the form is being torn down, and in that case nothing is run
            // against its controls.
            if (IsDisposed || Disposing)
                return;
            string tmp_diagtext = ((TextBox)sender).Text;
            if (currentDiagText != null && tmp_diagtext.Equals(currentDiagText))
                return;
            // An emptied box means the previous diagnosis was removed, so its Rslip entry is
            // dropped before any rule checks.
            if (tmp_diagtext.Equals(""))
                removeRslipDiag(currentDiagText);

            if (cds == null || cds.Length == 0)
                return;
            Control cc = (Control)sender;
            // Control names carry a three-character prefix followed by the field number. A name
            // that is too short, or a suffix that is not numeric, leaves fid at 0 and ends the
            // method.
            if (cc.Name.Length < 3)
                return;
            int fid = 0;
            int.TryParse(cc.Name.Substring(3), out fid);
            if (fid == 0)
                return;

            Field f = getField(fields, fid);
            // A single-line box on link row 1 is redirected to the row-0 box with the same link
            // whose default_page is not -1. The first such box found is used, so the rules see the
            // row-0 field.
            if (f.type == Field.FieldType.textBox1line && f.link_row == 1)
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    if (fields[i].type == Field.FieldType.textBox1line && fields[i].link_row == 0 && fields[i].link == f.link)
                    {
                        int pg = fields[i].default_page;
                        if (pg == -1)
                        {
                            continue;
                        }
                        else
                        {
                            f = fields[i];
                            break;
                        }
                    }
                }
            }
            Control mcc = getMedCompControl(f.fid);
            if (mcc != null)
            {
                List<ClinicalDecision> relevant_cd = new List<ClinicalDecision>();
                // Only active rules with at least one Diagnosis criterion are collected. The inner
                // break stops a rule from being added once per matching criterion.
                foreach (ClinicalDecision cd in cds)
                {
                    if (!cd.active)
                        continue;
                    Criteria[] ccs = cd.getCriteria();
                    foreach (Criteria cri in ccs)
                        if (cri.type == Criteria.alertCriteria.Diagnosis)
                        {
                            relevant_cd.Add(cd); break;
                        }
                }
                if (relevant_cd.Count() > 0)
                    clinicalD_TextChanged(mcc, null, relevant_cd);
            }
        }
        /// <summary>
        /// Rebuilds already_added_to_rslip_diag without the rows whose column 0 or column 1 equals
        /// the given text. Each matching row's code is removed from the account's Rslip, and the
        /// Rslip is saved again.
        /// </summary>
        private void removeRslipDiag(string currentDiagText)
        {
            string recList = already_added_to_rslip_diag;
            string[][] rvals = Rslip.getVals(recList);

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            Rslip rslip = admin.getRslip(acctid, out alAddWrap);
            // If the account has no Rslip, the tracked list is left exactly as it was.
            if (rslip == null) return;
            string RslipstoAdd = "";

            for (int i = 0; i < rvals.Length; i++)
            {
                // A null text never matches, because Equals(null) on a non-null string is false,
                // so every row is kept.
                if ((rvals[i][0] != null && rvals[i][0].Equals(currentDiagText)) ||
                    (rvals[i][1] != null && rvals[i][1].Equals(currentDiagText)))
                {
                    rslip.removeDiagCode(rvals[i][0]);
                    // The Rslip is saved once per matching row, not once at the end.
                    admin.createRslip(rslip);
                }
                else
                    RslipstoAdd = Rslip.addToList(admin, RslipstoAdd, rvals[i][0], rvals[i][1], rvals[i][5]);
            }
            already_added_to_rslip_diag = RslipstoAdd;
        }
        /// <summary>
        /// Works the same way as removeRslipDiag for bill codes. A row also matches when the
        /// Billing found for its column 0 has a procid equal to the given text.
        /// </summary>
        private void removeRslipBill(string currentBillText)
        {
            string recList = already_added_to_rslip_bill;
            string[][] rvals = Rslip.getVals(recList);

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            Rslip rslip = admin.getRslip(acctid, out alAddWrap);
            if (rslip == null) return;
            string RslipstoAdd = "";

            for (int i = 0; i < rvals.Length; i++)
            {
                // The Billing lookup runs for every row, before the match test, so that the procid
                // comparison below has something to check.
                Billing b = getBill(rvals[i][0]);

                if ((rvals[i][0] != null && rvals[i][0].Equals(currentBillText)) ||
                    (rvals[i][1] != null && rvals[i][1].Equals(currentBillText)) ||
                    (b != null && b.procid != null && string.Equals(b.procid, currentBillText)))
                {
                    rslip.removeBillCode(rvals[i][0]);
                    admin.createRslip(rslip);
                }
                else
                    RslipstoAdd = Rslip.addToList(admin, RslipstoAdd, rvals[i][0], rvals[i][1], rvals[i][5]);
            }
            already_added_to_rslip_bill = RslipstoAdd;
        }

        /// <summary>
        /// Central entry point for the rules. It reads the sender to learn what changed, then
        /// reloads only the cached lists that the given rules need or that an import replaced.
        /// After that it runs the rules and drains any rules that were queued meanwhile.
        /// </summary>
        private void clinicalD_TextChanged(object sender, EventArgs e, List<ClinicalDecision> _cds = null)
        {
            try
            {
                if (readOnly)
                    return;
                // Guard against re-entry. During a run or a button command, the rules are stamped
                // with the sender in cd.obj and queued in buttonClinicalDFields. A rule already in
                // fixForInifiiteLoopCD is not queued again, so each rule is queued at most once
                // per cycle.
                if (runningButton == true || runningCD == true)
                {
                    if (_cds != null)
                    {
                        foreach (ClinicalDecision cd in _cds)
                        {
                            cd.obj = sender;
                            if (buttonClinicalDFields == null)
                                buttonClinicalDFields = new List<ClinicalDecision>();
                            if (fixForInifiiteLoopCD == null)
                                fixForInifiiteLoopCD = new List<ClinicalDecision>();
                            if (fixForInifiiteLoopCD.Contains(cd))
                                continue;
                            if (!buttonClinicalDFields.Contains(cd))
                                buttonClinicalDFields.Add(cd);
                            fixForInifiiteLoopCD.Add(cd);
                        }
                    }
                    return;
                }
                // Set before any work is done, so that rules fired by notifications during this
                // run are queued rather than run inside it.
                runningCD = true;//24Sept2020
                Notification.whenNot when = Notification.whenNot.now;
                int fid = 0;
                bool medImport = false, allergyImport = false, labImport = false, problemImport = false, sprxchanged = false, clrxchanged = false;
                string diagObj = null;
                string billObj = null;
                // A notification-moment sender with no rule list selects each active rule that has
                // a notification flagged for that moment. Matching one notification is enough, so
                // each rule is added once.
                if (sender is Notification.whenNot)
                {
                    when = (Notification.whenNot)sender;
                    if (_cds == null)
                    {
                        List<ClinicalDecision> _cds1 = new List<ClinicalDecision>();
                        foreach (ClinicalDecision cd in cds)
                        {
                            if (cd.active)
                            {
                                Notification[] ns = cd.getNotifications();
                                foreach (Notification n in ns)
                                    if ((n.init && when == Notification.whenNot.init) ||
                                        (n.close && when == Notification.whenNot.close) ||
                                        (n.ccd && when == Notification.whenNot.ccd) ||
                                        (n.now && when == Notification.whenNot.now))
                                    {
                                        _cds1.Add(cd);
                                        break;
                                    }
                            }
                        }
                        _cds = _cds1;
                    }
                }
                else if (sender is Control)
                {
                    Control c = (Control)sender;
                    // The control name prefix decides the trigger. For "mc_" controls, the text of
                    // a single-line field counts as a diagnosis and the text of a dropdown as a
                    // bill code. "cl_" and "sp_" controls mark the matching edit as changed.
                    if (c.Name.Length > 3)
                    {
                        if (c.Name.StartsWith("mc_"))
                        {
                            int.TryParse(c.Name.Substring(3), out fid);
                            if (fid != 0)
                            {
                                Field f = getField(fields, fid);
                                if (f != null && f.type == Field.FieldType.textBox1line)
                                    diagObj = c.Text;
                                else if (f != null && f.type == Field.FieldType.dropdownlist)
                                    billObj = c.Text;
                            }
                        }
                        else if (c.Name.StartsWith("cl_"))
                            clrxchanged = true;
                        else if (c.Name.StartsWith("sp_"))
                            sprxchanged = true;
                    }
                }
                else if (sender is string)
                {
                    allergyImport = object.Equals("allergy", sender);
                    medImport = object.Equals("med", sender);
                    labImport = object.Equals("lab", sender);
                    problemImport = object.Equals("problem", sender);
                }
                else if (sender is DiagCode)
                {
                    diagObj = ((DiagCode)sender).code;
                }
                else if (sender is Billing)
                    billObj = ((Billing)sender).billid;

                MedComp mc = getMedComp("", false);
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                Patient p = getPat(out alAddWrap);

                //cinictical decison - allergy list
                if ((_cds == null || ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.Allergy)) && (allergies == null || allergyImport))
                    allergies = drugallergyWrapper.getAllAllergyCodes(acctid, out alAddWrap);
                //clincal decision - medication / rxnorm list
                if ((_cds == null || ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.Medication)) && (meds == null || medImport))
                {
                    // The medication list joins the RxNorm codes from orders with those on the
                    // record, in that order, and may contain duplicates.
                    string[] mdb = orderWrapper.getRxNorm(acctid, admin, out alAddWrap);
                    string[] mrx = mc.getRxNorms(out alAddWrap);
                    List<string> mrxlist1 = new List<string>();
                    mrxlist1.AddRange(mdb);
                    mrxlist1.AddRange(mrx);
                    meds = mrxlist1.ToArray();//112617 added rxnorms
                }
                if (cds == null || cds.Length != 0 && (medImport || allergyImport))
                {
                    // Every medication code is compared with every allergy code by exact string
                    // equality, and each match shows its own warning box.
                    for (int i = 0; i < meds.Length; i++)
                        for (int j = 0; j < allergies.Length; j++)
                            if (meds[i] == allergies[j])
                                CustomMessageBox.ShowBox("WARNING DRUG ALLERGY INTERACTION", "This Patient has a DRUG-ALLERGY Interaction. [RXNORM : " + meds[i] + "]");
                }
                //clinical decision - problem list
                if ((_cds == null || ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.Problems)) && (probs == null || problemImport))
                    probs = getProblemsSnomed(out alAddWrap);
                //clinical decision - diagnosis code list
                string[] diagcodes = null;
                // A single changed code is checked on its own. A rule set with no Diagnosis
                // criterion gets an empty array, which avoids reading the codes from the record.
                // Otherwise all current diagnosis codes are read.
                if (diagObj != null)
                    diagcodes = new string[] { diagObj };
                else if (_cds != null && !ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.Diagnosis))
                    diagcodes = new string[0];
                else
                    diagcodes = mc.getDiagCodes(fields, true, out alAddWrap);

                //clinical decision - bill code list
                string[] billcodes = null;
                if (billObj != null)
                    billcodes = new string[] { billObj };
                else if (_cds != null && !ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.Billing_Code))
                    billcodes = new string[0];
                else
                    billcodes = mc.getBillCodes(fields);
                // Pending spec and CL edits are saved before the rules look at them.
                if (sprxchanged)
                    saveEditSPrx();

                if (clrxchanged)
                    saveEditCLRX(false);

                // A separate record object holds the current CL and SP edit XML, so criteria can
                // read the edits.
                MedComp mc2 = new MedComp(acctid, getMedRecDate(), empid, null);
                ((NORMETOObject)mc2).xml = CNIcomponent.makexml(editCLxml, "CL") + CNIcomponent.makexml(editSPxml, "SP");

                //codesafe
                if (useCodeSafe)
                {
                    // CodeSafe runs only when a single diagnosis or bill code triggered this call,
                    // and it is given the full current code lists.
                    if (billObj != null || diagObj != null)
                        runCodeSafe(diagObj, mc.getDiagCodes(fields, true, out alAddWrap), billObj, mc.getBillCodes(fields));
                }
                //clinical decision - lab list
                if ((_cds == null || ClinicalDecision.containsCriteriaType(_cds, Criteria.alertCriteria.LabResults)) && (labs == null || labImport))
                    labs = LabResult.GetLoincCodeVals(acctid, admin, true, true);
                // An empty rule list, such as a moment with no matching notifications, skips the
                // run entirely.
                if ((_cds == null || _cds.Count() > 0))
                    runClinicalDecision(when, fid, medImport, allergyImport, labImport, problemImport, sprxchanged, clrxchanged, diagObj, mc, allergies, meds, diagcodes, labs, probs, billObj, billcodes, _cds, mc2, p);
            }
            catch (Exception e1) { Logger.WriteError(e1); }
            // Cleared outside the try block, so an exception in the rules cannot leave later calls
            // queuing forever.
            runningCD = false; //24Sept2020
            try
            {
                // Rules queued during the run are copied out, marked as handled in
                // fixForInifiiteLoopCD and then replayed through the list overload. If nothing was
                // queued, the loop guard list is dropped so the next cycle starts empty.
                if (buttonClinicalDFields != null && buttonClinicalDFields.Count > 0)
                {
                    List<ClinicalDecision> _tmp_cd_2 = new List<ClinicalDecision>();
                    _tmp_cd_2.AddRange(buttonClinicalDFields);
                    fixForInifiiteLoopCD.AddRange(buttonClinicalDFields);
                    buttonClinicalDFields.Clear();
                    runClinicalDecision(_tmp_cd_2);
                }
                else if (fixForInifiiteLoopCD != null)
                {
                    fixForInifiiteLoopCD.Clear();
                    fixForInifiiteLoopCD = null;
                }
            }
            catch (Exception e2) { }
            
        }

        /// <summary>
        /// Reads active problems from the grid kept under the special control id -100. It returns
        /// null when that control is missing, which lets later problem criteria see no list.
        /// </summary>
        private string[] getProblemsSnomed(out normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            Control c = getMedCompControl(-100);
            if (c == null) return null;
            return ((Callaren.ProblemGridField)c).getActiveProblems(alAddWrap);
        }
        /// <summary>
        /// Collects the distinct non-empty procids of all current bill codes. It also picks out the
        /// procid of the bill whose billid equals the triggering bill, then passes both along with
        /// the diagnosis data to the CodeSafe panel.
        /// </summary>
        private void runCodeSafe(string diag, string[] diags, string bill, string[] bills)
        {
            List<string> procids = new List<string>();
            string procid = null;
            for (int j = 0; j < bills.Length; j++)
            {
                Billing b = getBill(bills[j]);
                // When the triggering bill has no Billing record or no procid, procid stays null.
                if (b != null && string.Equals(b.billid, bill) && !string.IsNullOrEmpty(b.procid))
                    procid = b.procid;
                if (b != null && !string.IsNullOrEmpty(b.procid) && !procids.Contains(b.procid))
                    procids.Add(b.procid);
            }
            
            cspanel.runCodeSafe(diag, diags, procid, procids.ToArray());
        }
        /// <summary>
        /// Clears the allergy, problem and medication caches, because a CCD import only reloads
        /// those lists when they are null. It then fires the rules flagged for the ccd moment.
        /// </summary>
        public void runClinicalDecisionImportCCD()
        {
            allergies = null;
            probs = null;
            meds = null;
            clinicalD_TextChanged(Notification.whenNot.ccd, null);
        }
        /// <summary>
        /// The "lab" sender sets labImport, which forces the lab list to reload and makes lab
        /// criteria relevant.
        /// </summary>
        public void runClinicalDecisionImportLab(object sender, EventArgs e)
        {
            clinicalD_TextChanged("lab", null);
        }
        /// <summary>
        /// Runs each active rule the current employee may use, but only when one of its criteria
        /// relates to the trigger. Init, close and ccd make every rule relevant. A rule's
        /// notification fires only if all its criteria pass getStatus.
        /// </summary>
        private void runClinicalDecision(Notification.whenNot when, int fid, bool medImported, bool allergyImported, bool labImported, bool problemImported, bool sprxchanged, bool clrxchanged, string diag, MedComp mc, string[] allergies, string[] meds, string[] diagcodes, LOINC_Code_Val[] labs, string[] probs, string bcode, string[] bcodes, List<ClinicalDecision> _cds, MedComp mcrx, Patient p)
        {
            // The given subset is used when present; otherwise all loaded rules are used. With
            // neither there is nothing to run.
            ClinicalDecision[] cds2 = cds;
            if (_cds != null)
                cds2 = _cds.ToArray();
            if (cds2 == null)
                return;
            for (int i = 0; i < cds2.Length; i++)
            {
                if (!cds2[i].active || !cds2[i].isUserAllowed(admin.currentEmp))
                    continue;
                Criteria[] cd1c = cds2[i].getCriteria();
                bool hasRelField = false;
                // A criterion is relevant when it is on the triggering field number or when its
                // type matches the trigger. For example, a diagnosis sender makes only rules with
                // a Diagnosis criterion eligible.
                for (int j = 0; j < cd1c.Length; j++)
                {
                    if (when == Notification.whenNot.init ||
                        when == Notification.whenNot.close
                        || (fid != 0 && cd1c[j].getFieldNumeric() == fid)
                        || (medImported && cd1c[j].type == Criteria.alertCriteria.Medication)
                        || (allergyImported && cd1c[j].type == Criteria.alertCriteria.Allergy)
                        || (diag != null && cd1c[j].type == Criteria.alertCriteria.Diagnosis)
                        || (sprxchanged && cd1c[j].type == Criteria.alertCriteria.RX_Spec)
                        || (clrxchanged && cd1c[j].type == Criteria.alertCriteria.RX_CL)
                        || (labImported && labs != null && cd1c[j].type == Criteria.alertCriteria.LabResults)
                        || (problemImported && probs != null && cd1c[j].type == Criteria.alertCriteria.Problems)
                        || (bcode != null && cd1c[j].type == Criteria.alertCriteria.Billing_Code)
                        || when == Notification.whenNot.ccd
                        )
                    {
                        hasRelField = true;
                        break;
                    }
                }
                if (!hasRelField)
                    continue;
                bool rungood = false;
                // All criteria are combined with AND, and the first failure stops the check. A
                // rule with no criteria leaves rungood false and never fires.
                for (int j = 0; j < cd1c.Length; j++)
                    if (cd1c[j].getStatus(mc, mcrx, p, diagcodes, allergies, meds, labs, probs, admin, bcodes))
                        rungood = true;
                    else
                    {
                        rungood = false;
                        break;
                    }
                // The notification is given a handler for each action it may take, such as adding
                // or removing codes, setting fields, printing, sending mail or running a button
                // command.
                if (rungood) cds2[i].runNotification(when, new EventHandler(addBillCode), new EventHandler(addDiagCode), new EventHandler(infoButton), new EventHandler(printPostLetter),
                    new EventHandler(setMedRecField), new EventHandler(sendEmail), new EventHandler(removeDiagCode), new EventHandler(promptDiagList), new EventHandler(appendMedRecField), new EventHandler(sendMSWord), new EventHandler(runButtonCommand), new EventHandler(removeBillCode), new EventHandler(setMedRecF9s));
            }
        }


        /// <summary>
        /// Clears every row-0 dropdown field whose value equals the given bill code. A null or
        /// empty code does nothing.
        /// </summary>
        private void removeBillCode(object sender, EventArgs e = null)
        {
            if (sender is string && !String.IsNullOrEmpty((string)sender))
            {
                for (int i = 0; i < fields.Length; i++)
                    if (fields[i].type == Field.FieldType.dropdownlist && fields[i].link_row == 0)
                    {
                        string val = getFieldVal(fields[i].fid);
                        if (string.Equals(val, (string)sender))
                            setFieldVal(fields[i].fid, "");
                    }
            }
        }

        /// <summary>
        /// Runs a button command by number: for example, "12" becomes { "12", "RBC", "12" }. Text
        /// that is not numeric is ignored.
        /// </summary>
        private void runButtonCommand(object sender, EventArgs e)
        {
            if (sender is string)
            {
                int i = 0;
                if (int.TryParse((string)sender, out i))
                    runButtonCommands(new string[] { i + "", "RBC", i + "" });
            }
        }

        /// <summary>
        /// Replays queued rules. Each rule was stamped in obj with the sender that triggered it,
        /// and the rules are grouped by that sender so each group is run with its own trigger
        /// details. While another run is active, the rules are queued again instead.
        /// </summary>
        private void runClinicalDecision(List<ClinicalDecision> list)
        {
            if (list == null || list.Count == 0)
                return;
            if (runningButton == true || runningCD == true)
            {
                foreach (ClinicalDecision cd in list)
                {
                    if (buttonClinicalDFields == null)
                        buttonClinicalDFields = new List<ClinicalDecision>();
                    if (fixForInifiiteLoopCD == null)
                        fixForInifiiteLoopCD = new List<ClinicalDecision>();
                    if (fixForInifiiteLoopCD.Contains(cd))
                        continue;
                    if (!buttonClinicalDFields.Contains(cd))
                        buttonClinicalDFields.Add(cd);
                    fixForInifiiteLoopCD.Add(cd);
                }
                return;
            }
            runningCD = true;

            // Any pending spec and CL edits are saved before the record data is read, because a
            // queued rule's trigger is not examined until later.
            saveEditSPrx();
            saveEditCLRX(false);

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            Notification.whenNot when = Notification.whenNot.now;
            bool medImported = false, allergyImported = false, labImported = false, problemImported = false, sprxchanged = false, clrxchanged = false;
            string diag = null;
            string bcode = null;
            MedComp mc = getMedComp("", false);

            // Only lists that are still null are loaded here. Unlike the main entry point, nothing
            // is forced to reload because of an import.
            if (allergies == null)
                allergies = drugallergyWrapper.getAllAllergyCodes(acctid, out alAddWrap);
            if (meds == null)
            {
                string[] mdb = orderWrapper.getRxNorm(acctid, NORMETOAdmin.Admin, out alAddWrap);
                string[] mrx = mc.getRxNorms(out alAddWrap);
                List<string> mrxlist1 = new List<string>();
                mrxlist1.AddRange(mdb);
                mrxlist1.AddRange(mrx);
                meds = mrxlist1.ToArray();//112617 added rxnorms
            }
            if (probs == null)
                probs = problemWrapper.getProblemSnomed(acctid, NORMETOAdmin.Admin, out alAddWrap);

            // Diagnosis and bill codes are read once from the record and shared by every group.
            string[] diagcodes = mc.getDiagCodes(fields, true, out alAddWrap);
            string[] billcodes = mc.getBillCodes(fields);
            if (labs == null)
                labs = LabResult.GetLoincCodeVals(acctid, admin, true, true);


            int fid = 0;
            MedComp mc2 = new MedComp(acctid, getMedRecDate(), empid, null);
            ((NORMETOObject)mc2).xml = CNIcomponent.makexml(editCLxml, "CL") + CNIcomponent.makexml(editSPxml, "SP");

            Patient p = getPat(out alAddWrap);

            List<List<ClinicalDecision>> sortedByObj = breakDownByObj(list);
            foreach (List<ClinicalDecision> sortedCDs in sortedByObj)
            {

                diag = null;
                bcode = null;
                sprxchanged = false;
                clrxchanged = false;
                // Every rule in a group has the same obj, so the first rule's obj describes the
                // whole group.
                object obj = sortedCDs[0].obj;
                if (obj is Notification.whenNot)
                {
                    when = (Notification.whenNot)obj;
                }
                else if (obj is Control)
                {
                    Control c = (Control)obj;
                    if (c.Name.Length > 3)
                        if (c.Name.StartsWith("mc_"))
                        {
                            int.TryParse(c.Name.Substring(3), out fid);
                            if (fid != 0)
                            {
                                Field f = getField(fields, fid);
                                if (f != null && f.type == Field.FieldType.textBox1line)
                                    diag = c.Text;
                                else if (f != null && f.type == Field.FieldType.dropdownlist)
                                    bcode = c.Text;
                            }
                        }
                        else if (c.Name.StartsWith("cl_"))
                            clrxchanged = true;
                        else if (c.Name.StartsWith("sp_"))
                            sprxchanged = true;
                }
                else if (obj is string)
                {
                    allergyImported = object.Equals("allergy", obj);
                    medImported = object.Equals("med", obj);
                    labImported = object.Equals("lab", obj);
                    problemImported = object.Equals("problem", obj);
                }
                if (useCodeSafe)
                { //codesafe
                    if (bcode != null || diag != null)
                        runCodeSafe(diag, diagcodes, bcode, billcodes);
                }
                runClinicalDecision(when, fid, medImported, allergyImported, labImported, problemImported, sprxchanged, clrxchanged, diag, mc, allergies, meds, diagcodes, labs, probs, bcode, billcodes, sortedCDs, mc2, p);
                // The sender stamps are cleared after the run so they do not hold on to controls
                // or feed a later grouping.
                foreach (ClinicalDecision cd2 in sortedCDs)
                    cd2.obj = null;
                sortedCDs.Clear();
            }
            list.Clear();
            runningCD = false;
            // Rules queued during this replay are replayed recursively. The loop guard list is
            // dropped only once nothing else is waiting.
            if (buttonClinicalDFields != null && buttonClinicalDFields.Count > 0)
            {
                List<ClinicalDecision> _tmp_cd = new List<ClinicalDecision>();
                _tmp_cd.AddRange(buttonClinicalDFields);
                buttonClinicalDFields.Clear();
                runClinicalDecision(_tmp_cd);
                if (buttonClinicalDFields.Count == 0)
                    fixForInifiiteLoopCD = null;
            }
        }
        /// <summary>
        /// Groups rules by their obj reference, keeping the order each obj is first seen. For
        /// example, A(x), B(y), C(x) gives [[A, C], [B]].
        /// </summary>
        private List<List<ClinicalDecision>> breakDownByObj(List<ClinicalDecision> list)
        {
            List<List<ClinicalDecision>> _tmp = new List<List<ClinicalDecision>>();
            foreach (ClinicalDecision cd in list)
            {
                bool found = false;
                foreach (List<ClinicalDecision> scds in _tmp)
                    if (scds[0].obj == cd.obj)
                    {
                        scds.Add(cd);
                        found = true;
                        break;
                    }
                if (!found)
                {
                    List<ClinicalDecision> scds = new List<ClinicalDecision>();
                    scds.Add(cd);
                    _tmp.Add(scds);
                }
            }
            return _tmp;
        }
        /// <summary>
        /// Takes a comma-separated list of codes. If any of them is already among the current
        /// diagnoses (compared after trimming, ignoring case), it shows a three-second tooltip at
        /// the focused box and stops. Otherwise it runs the diagnosis prompt command with the whole
        /// list.
        /// </summary>
        private void promptDiagList(object sender, EventArgs e)
        {
            if (sender is string && !String.IsNullOrEmpty((string)sender))
            {
                string[] vals = ((string)sender).Split(',');
                List<DiagCode> currDiags = getDiagCodes();
                if (currDiags != null && currDiags.Count > 0)
                {
                    for (int i = 0; i < vals.Length; i++)
                    {
                        foreach (DiagCode dc in currDiags)
                        {
                            if (String.Equals(dc.code.ToLower().Trim(), vals[i].ToLower().Trim()))
                            {
                                // The tooltip is shown only when a box has focus, but the method
                                // returns either way once a match is found.
                                if (normeto.libs.NORMETOTextBox.current_focus != null)
                                {
                                    if (promptDiagList_tt == null)
                                        promptDiagList_tt = new ToolTip();
                                    promptDiagList_tt.Show("Found Diagnosis Code: " + dc.code, normeto.libs.NORMETOTextBox.current_focus, 3000);
                                }
                                return;
                            }
                        }
                    }

                }
                runButtonCommands(new string[] { "FDiag", "PromptDiag", (string)sender });
            }
        }
        /// <summary>
        /// Passes a non-empty bill code to the set-value command for the bill field.
        /// </summary>
        private void addBillCode(object sender, EventArgs e)
        {
            if (sender is string && !String.IsNullOrEmpty((string)sender))
                runButtonCommands(new string[] { "FBill", "STV", (string)sender });
        }

        /// <summary>
        /// Adds a diagnosis code unless the record already has it. A "~n" suffix gives the
        /// position: for example, "X~2" sets "X" through "FDiag:2". If the suffix is not an
        /// integer, the whole text, tilde included, is used with position 0.
        /// </summary>
        public void addDiagCode(object sender, EventArgs e)
        {
            if (sender is string && !String.IsNullOrEmpty((string)sender))
            {
                string diag = ((string)sender);
                int order = 0;
                if (diag.Contains("~"))
                {
                    if (int.TryParse(diag.Substring(diag.IndexOf('~') + 1), out order))
                    {
                        diag = diag.Substring(0, diag.IndexOf('~'));
                    }
                }
                MedComp mc = getMedComp("", false);
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                string[] diagcodes = mc.getDiagCodes(fields, true, out alAddWrap);
                for (int i = 0; i < diagcodes.Length; i++)
                    if (String.Equals(diagcodes[i], diag))
                        return;
                if (order == 0)
                    runButtonCommands(new string[] { "FDiag", "STV", diag });
                else
                    runButtonCommands(new string[] { "FDiag:" + order, "STV", diag });
            }
        }
        /// <summary>
        /// Removes a diagnosis code, but only when it is currently on the record, so a missing code
        /// causes no command.
        /// </summary>
        private void removeDiagCode(object sender, EventArgs e = null)
        {
            if (sender is string && !String.IsNullOrEmpty((string)sender))
            {
                MedComp mc = getMedComp("", false);
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                string[] diagcodes = mc.getDiagCodes(fields, true, out alAddWrap);
                bool found = false;
                for (int i = 0; i < diagcodes.Length; i++)
                    if (String.Equals(diagcodes[i], (string)sender))
                    {
                        found = true;
                        break;
                    }
                if (!found)
                    return;
                runButtonCommands(new string[] { "0", "RemoveDiag", (string)sender });
            }
        }
        /// <summary>
        /// Every call runs the same info button command, whatever the sender.
        /// </summary>
        private void infoButton(object sender, EventArgs e)
        {
            runButtonCommands(new string[] { "", "CP", "InfoButton" });
        }
    }
}
