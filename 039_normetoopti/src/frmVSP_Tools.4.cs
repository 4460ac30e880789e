/*
 * Looks up VSP vision-plan eligibility and service requests through NORMETOWebRequest, saves the
 * results through the admin object, and shows them in the form's grids, tree and list views. The
 * eligibility click fetches a response and passes it to VSP_EligibilityFillGrid, which rebuilds
 * the benefitsSet tables and treeBenefits. Selecting a tree node filters those tables into
 * dgServices, and clicking a service's Action cell copies the patient into the authorization
 * inputs and calls btnVSP_Submit_Click. Entering the status tab loads saved requests from the
 * database, pulls and stores any new requests from the web, and fills listViewAuth. The report
 * button and the grid link cells then fetch one request with a single report flag and open its
 * unzipped HTML in a browser. The methods share chosenPatient, chosenInsurance,
 * chosenPatientServiceRequests and benefitsSet.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.Data;
using normeto.libs;
using NORMETO.VSP;
using NORMETO.VSP.Interface;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.Linq;
using ElteVel;

namespace normeto.opti
{
    /// <summary>
    /// Form that has ability to perform VSP web services. eligibility, get authorization, patient services, and also display reports that were created from those services.
    /// </summary>
    public partial class frmVSP_Tools : Form, IForm
    {
        private void loadPulledServiceRequests()
        {
            // Copies the cached requests into the authorization grid and the
            // existing-authorization combo, then empties listViewAuth. When the array is null or
            // empty it returns at once, so the grid and combo keep their earlier contents.
            if (this.chosenPatientServiceRequests == null || this.chosenPatientServiceRequests.Length == 0)
            {
                return;
            }
            this.FillGrid_VSP_Authorizations(this.chosenPatientServiceRequests);
            // The combo is cleared first so it holds one vsrNumber per request in the array;
            // without this, each reload would append duplicates.
            this.comboExistingAuth.Items.Clear();
            foreach (VSP_ServiceRequest serviceRequest in this.chosenPatientServiceRequests)
            {
                this.comboExistingAuth.Items.Add(serviceRequest.vsrNumber);
            }
            // This empties listViewAuth, and tabVSP_Status_Enter refills it right after calling
            // this method.
            this.clearStatusTab();
        }

        /// <summary>
        /// Fills the grid.
        /// </summary>
        /// <param name="memberBenefit">The member benefit.</param>
        private void VSP_EligibilityFillGrid(VSP_Eligibility memberBenefit)
        {
            // Rebuilds the eligibility view from one response. The Member table gets a single row
            // and is bound to dgEligibility. The Benefits and Services tables stay in benefitsSet
            // for treeBenefits_AfterSelect to filter. The tree gets one root node per package and
            // one child node per eligible item. The old benefitsSet is disposed and replaced here,
            // so a DataView bound from it no longer reflects current data.
            this.benefitsSet.Dispose();
            this.benefitsSet = new DataSet();
            // memberSet is local and stays alive only through dgEligibility.DataSource.
            DataSet memberSet = new DataSet();
            DataTable memberTable = new DataTable("Member");
            DataTable benefitsTable = new DataTable("Benefits");
            DataTable servicesTable = new DataTable("Services");
            // The tree is cleared before the null check below, so a null response, or one without
            // membership, leaves an empty tree and empty Benefits and Services tables. In that
            // case dgEligibility keeps its previous source.
            this.treeBenefits.Nodes.Clear();
            memberSet.Tables.Add(memberTable);
            this.benefitsSet.Tables.Add(benefitsTable);
            this.benefitsSet.Tables.Add(servicesTable);
            memberTable.Columns.Add("ConsumerID");
            memberTable.Columns.Add("GroupName");
            memberTable.Columns.Add("MemberName");
            memberTable.Columns.Add("PatientName");
            memberTable.Columns.Add("PatientDOB");
            memberTable.Columns.Add("PatientRelation");
            memberTable.Columns.Add("SummaryReport");
            // ConsumerID is the key, and this method only ever adds one member row.
            DataColumn[] keyColumns = new DataColumn[1] { memberTable.Columns["ConsumerID"] };
            memberTable.PrimaryKey = keyColumns;
            benefitsTable.Columns.Add("BenefitName");
            benefitsTable.Columns.Add("ConsumerID");
            benefitsTable.Columns.Add("Action");
            benefitsTable.Columns.Add("Enhancements");
            benefitsTable.Columns.Add("Expires");
            servicesTable.Columns.Add("ServiceName");
            servicesTable.Columns.Add("BenefitName");
            servicesTable.Columns.Add("Action");
            servicesTable.Columns.Add("ServiceAvailableDate");
            servicesTable.Columns.Add("PatientCopay");
            servicesTable.Columns.Add("MaximumAllowable");
            servicesTable.Columns.Add("RemainingAllowable");
            servicesTable.Columns.Add("Status");
            // Links each Services row to its Benefits row by BenefitName. The relation is added to
            // the set only after all rows exist. Adding it creates a unique constraint on
            // Benefits.BenefitName, so two packages with the same businessName would make that Add
            // throw.
            DataRelation relation = new DataRelation("Services", benefitsTable.Columns["BenefitName"], servicesTable.Columns["BenefitName"]);
            if (memberBenefit == null || memberBenefit.membership == null)
            {
                return;
            }
            DataRow memberRow = memberTable.NewRow();
            memberRow["ConsumerID"] = memberBenefit.membership.consumerId;
            // MemberName comes from the subscriber of chosenInsurance, while PatientName comes
            // from the returned membership, so a dependent's row shows both people.
            // chosenInsurance must be non-null here or the call throws.
            memberRow["MemberName"] = getFormattedName(this.chosenInsurance.getSubscriber().name);
            memberRow["PatientName"] = getFormattedName(memberBenefit.membership.name);
            memberRow["PatientDOB"] = memberBenefit.membership.dateOfBirth;
            memberRow["PatientRelation"] = memberBenefit.membership.relationToSubscriber;
            memberRow["GroupName"] = this.chosenInsurance.clientName;
            // The report is stored in its packed form; dgVSP_Eligibility_CellContentClick runs it
            // through Utils.unzip before opening it.
            memberRow["SummaryReport"] = memberBenefit.vspPlanSummaryReportHtml;
            if (memberBenefit.packages != null)
            {
                foreach (VSP_Package benefitPackage in memberBenefit.packages)
                {
                    string benefitName = benefitPackage.businessName;
                    // The Tag keeps the package object so dgVSP_Services_CellContentClick can
                    // select it in comboBenefit.
                    TreeNode benefitNode = new TreeNode(benefitName)
                    {
                        Tag = benefitPackage
                    };
                    DataRow benefitRow = benefitsTable.NewRow();
                    benefitRow["BenefitName"] = benefitName;
                    benefitRow["ConsumerID"] = memberBenefit.membership.consumerId;
                    benefitRow["Action"] = "Authorize";
                    // Lens enhancements are shown as JSON text, or as an empty string when the
                    // package has none.
                    benefitRow["Enhancements"] = ((benefitPackage.lensEnhancementSummary != null) ? Utilities.obj2json(benefitPackage.lensEnhancementSummary) : string.Empty);
                    benefitRow["Expires"] = benefitPackage.eligibilityExpirationDate;
                    benefitsTable.Rows.Add(benefitRow);
                    // A package without eligibleItems still gets a root node and a Benefits row,
                    // but no children.
                    if (benefitPackage.eligibleItems != null)
                    {
                        foreach (VSP_EligibleItem eligibleItem in benefitPackage.eligibleItems)
                        {
                            DataRow serviceRow = servicesTable.NewRow();
                            TreeNode treeNode = new TreeNode(eligibleItem.businessName)
                            {
                                Tag = eligibleItem
                            };
                            // The status picks the node colour, compared ignoring case: AVAILABLE
                            // is lime green, AUTHORIZED is yellow and UTILIZED is brown. Any other
                            // value keeps the default colour. A null status throws at this call.
                            if (eligibleItem.status.Equals("AVAILABLE", StringComparison.InvariantCultureIgnoreCase))
                            {
                                treeNode.BackColor = Color.LimeGreen;
                            }
                            if (eligibleItem.status.Equals("AUTHORIZED", StringComparison.InvariantCultureIgnoreCase))
                            {
                                treeNode.BackColor = Color.Yellow;
                            }
                            if (eligibleItem.status.Equals("UTILIZED", StringComparison.InvariantCultureIgnoreCase))
                            {
                                treeNode.BackColor = Color.Brown;
                            }
                            benefitNode.Nodes.Add(treeNode);
                            serviceRow["ServiceName"] = eligibleItem.businessName;
                            serviceRow["BenefitName"] = benefitName;
                            serviceRow["Action"] = "Authorize";
                            // Example: an interval with begin X and end Y is shown as "X - Y".
                            // Items with no interval show "N/A".
                            if (eligibleItem.eligibilityInterval == null)
                            {
                                serviceRow["ServiceAvailableDate"] = "N/A";
                            }
                            else
                            {
                                serviceRow["ServiceAvailableDate"] = eligibleItem.eligibilityInterval.begin + " - " + eligibleItem.eligibilityInterval.end;
                            }
                            // Without a patientResponsibility, the copay, maximum and remaining
                            // columns stay DBNull.
                            if (eligibleItem.patientResponsibility != null)
                            {
                                serviceRow["PatientCopay"] = eligibleItem.patientResponsibility.copayAmount;
                                serviceRow["MaximumAllowable"] = eligibleItem.patientResponsibility.allowance;
                                serviceRow["RemainingAllowable"] = eligibleItem.patientResponsibility.allowanceRemaining;
                            }
                            serviceRow["Status"] = eligibleItem.status;
                            servicesTable.Rows.Add(serviceRow);
                        }
                    }
                    this.treeBenefits.Nodes.Add(benefitNode);
                }
            }
            // The member row is added only after every package is processed, so an exception
            // inside the loop leaves the member table empty.
            memberTable.Rows.Add(memberRow);
            this.benefitsSet.Relations.Add(relation);
            this.dgEligibility.DataSource = memberSet;
            this.dgEligibility.DataMember = "Member";
            // Of the seven bound columns, 0 (ConsumerID) and 6 (SummaryReport) are hidden.
            this.dgEligibility.Columns[0].Visible = false;
            this.dgEligibility.Columns[6].Visible = false;
            // The link column is appended only when exactly the seven bound columns exist, so a
            // repeat fill does not add a second "View" column. On the first fill it lands at index
            // 7, which is the index dgVSP_Eligibility_CellContentClick checks.
            if (7 == this.dgEligibility.Columns.Count)
            {
                DataGridViewLinkColumn dataGridViewLinkColumn = new DataGridViewLinkColumn();
                this.dgEligibility.Columns.Add(dataGridViewLinkColumn);
                dataGridViewLinkColumn.HeaderText = "Plan Summary Report";
                // The column is bound to SummaryReport, but UseColumnTextForLinkValue makes every
                // cell display "View" instead of the stored HTML.
                dataGridViewLinkColumn.DataPropertyName = "SummaryReport";
                dataGridViewLinkColumn.UseColumnTextForLinkValue = true;
                dataGridViewLinkColumn.Text = "View";
                dataGridViewLinkColumn.LinkBehavior = LinkBehavior.AlwaysUnderline;
                dataGridViewLinkColumn.LinkColor = Color.Black;
                dataGridViewLinkColumn.VisitedLinkColor = Color.Black;
            }
            this.treeBenefits.ExpandAll();
        }

        /// <summary>
        /// Handles the Click event of the btnVSP_Eligibility control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        private void btnVSP_Eligibility_Click(object sender, EventArgs e)
        {
            // Fetches eligibility for chosenPatient, falling back to the subscriber of
            // chosenInsurance when no patient is chosen. It displays the result, saves it against
            // the current patient account and resets the authorization inputs.
            // dgVSP_Dependents_CellContentClick also calls it with null arguments after setting
            // chosenPatient.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (this.chosenPatient == null)
                {
                    if (this.chosenInsurance == null)
                    {
                        // Runs the member-info lookup to load chosenInsurance. If chosenInsurance
                        // is still null afterwards, chosenPatient stays null and is passed as null
                        // to getVSPEligibility.
                        this.btnShowVSP_MemberInfo_Click(sender, e);
                    }
                    if (this.chosenPatient == null && this.chosenInsurance != null)
                    {
                        this.chosenPatient = this.chosenInsurance.getSubscriber();
                    }
                }
                VSP_Eligibility eligibility = NORMETOWebRequest.getVSPEligibility(this, this.getOfficePhoneID(), this.chosenPatient);
                // There are three outcomes. No fault with a membership fills the view and saves
                // it. A fault shows its messages. A null result, or one without membership,
                // changes nothing on screen.
                if (eligibility != null && eligibility.FaultException == null)
                {
                    if (eligibility.membership != null)
                    {
                        // The view and chosenBenefits are updated before the save, so when the
                        // save fails the new results still stay on screen.
                        this.VSP_EligibilityFillGrid(eligibility);
                        this.chosenBenefits = eligibility;
                        int savedId = this.admin.saveVSP_Eligibility(eligibility, ((NORMETOObject)this.patient).acctid);
                        // The save returns the new record id; a value below 1 is treated as
                        // failure and skips the reset steps below.
                        if (savedId < 1)
                        {
                            Logger.MessageBoxShow("Could not save results to database.  Please contact support.");
                            this.Cursor = Cursors.Arrow;
                            return;
                        }
                        this.clearStatusTab();
                        this.comboBenefit.Items.Clear();
                        this.listServices.Items.Clear();
                        // loadVSP_Authorization runs only after a successful save and after the
                        // benefit combo and service list are emptied.
                        this.loadVSP_Authorization();
                    }
                }
                else if (eligibility != null && eligibility.FaultException != null)
                {
                    Utils.displayErrorMessages(eligibility.FaultException);
                }
            }
            catch (ApplicationException ex)
            {
                // "NoShowMessage" is a message used to suppress any dialog; the finally block
                // still restores the cursor.
                if ("NoShowMessage".Equals(ex.Message))
                {
                    return;
                }
                // A message containing a 404 Not Found error body leads to VSP_RemoveToken for
                // this office ID. The user then sees the office ID together with advice to clear
                // the browser cache.
                if (ex.Message.Contains("{\"error\":\"404\",\"description\":\"Not Found"))
                {
                    string officePhoneID = this.getOfficePhoneID();
                    this.admin.VSP_RemoveToken(officePhoneID);
                    Logger.MessageBoxShow("There was an error with your token.  It might be for the incorrect doctor.  Please remove your browser cache on your web browser and try again.  Office ID [" + officePhoneID + "]");
                }
                else
                {
                    Logger.MessageBoxShow(ex);
                }
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Handles the Click event of the button1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Closes the form; button3_Click does the same through Close().
            base.Close();
        }

        /// <summary>
        /// Handles the Click event of the button3 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void checkSplitService_CheckedChanged(object sender, EventArgs e)
        {
            // The service list can be edited only while the split-service box is checked.
            this.listServices.Enabled = this.checkSplitService.Checked;
        }

        private void checkBackDated_CheckedChanged(object sender, EventArgs e)
        {
            // The back-date picker is enabled only while back-dating is checked.
            this.dateBackDate.Enabled = this.checkBackDated.Checked;
        }

        private void treeBenefits_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        private void treeBenefits_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Shows in dgServices the rows for the selected node. A root node (level 0) shows its
            // Benefits row, and a child node (level 1) shows its Services row, matched on both the
            // service name and the parent benefit name.
            TreeNode node = e.Node;
            if (node.Level == 0)
            {
                try
                {
                    // Single quotes are doubled to escape them in RowFilter syntax; for example, a
                    // name Kid's becomes the filter BenefitName = 'Kid''s'.
                    this.benefitsSet.Tables["Benefits"].DefaultView.RowFilter = "BenefitName = '" + node.Text.Replace("'", "''") + "'";
                    this.dgServices.DataSource = this.benefitsSet.Tables["Benefits"].DefaultView;
                    for (int i = 0; i < this.dgServices.Rows.Count; i++)
                    {
                        // Column 2 is Action in both the Benefits and Services tables. It is drawn
                        // as a blue underlined link in dgDependents' font, and
                        // dgVSP_Services_CellContentClick responds to clicks in that column.
                        this.dgServices[2, i].Style.Font = new Font(this.dgDependents.DefaultCellStyle.Font.FontFamily, this.dgDependents.DefaultCellStyle.Font.Size, FontStyle.Underline);
                        this.dgServices[2, i].Style.ForeColor = Color.Blue;
                    }
                }
                catch (Exception ex)
                {
                    Logger.MessageBoxShow(ex.Message);
                }
            }
            // Root nodes were handled above; anything other than a child node stops here.
            if (node.Level != 1)
            {
                return;
            }
            try
            {
                // Example: the service "Exam" under the benefit "Plan A" gives ServiceName =
                // 'Exam' AND BenefitName = 'Plan A'. A parentless node would be filtered on an
                // empty benefit name.
                this.benefitsSet.Tables["Services"].DefaultView.RowFilter = "ServiceName = '" + node.Text.Replace("'", "''") + "' AND BenefitName = '" + ((node.Parent != null) ? node.Parent.Text.Replace("'", "''") : "") + "'";
                this.dgServices.DataSource = this.benefitsSet.Tables["Services"].DefaultView;
                for (int j = 0; j < this.dgServices.Rows.Count; j++)
                {
                    this.dgServices[2, j].Style.Font = new Font(this.dgDependents.DefaultCellStyle.Font.FontFamily, this.dgDependents.DefaultCellStyle.Font.Size, FontStyle.Underline);
                    this.dgServices[2, j].Style.ForeColor = Color.Blue;
                }
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex.Message);
            }
        }

        private void comboVSP_Benefit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection leaves the service list unchanged.
            if (-1 == this.comboBenefit.SelectedIndex)
            {
                return;
            }
            this.listServices.Items.Clear();
            // Lists the selected package's items whose isAvailable() is true, and selects each one
            // as it is added, so every available service starts out selected.
            VSP_EligibleItem[] eligibleItems = ((VSP_Package)this.comboBenefit.SelectedItem).eligibleItems;
            foreach (VSP_EligibleItem eligibleItem in eligibleItems)
            {
                if (eligibleItem.isAvailable())
                {
                    this.listServices.Items.Add(eligibleItem);
                    this.listServices.SetSelected(this.listServices.Items.Count - 1, value: true);
                }
                // Items are shown by businessName; the same value is assigned on each pass.
                this.listServices.DisplayMember = "businessName";
            }
        }

        private void tabVSP_Status_Enter(object sender, EventArgs e)
        {
            // Fills two lists. First, listViewSavedAuths gets the requests saved in the database
            // for this patient account. Then, if listViewAuth is empty, requests are pulled from
            // the web service, new ones are stored, and listViewAuth is filled with their current
            // status.
            try
            {
                if (this.admin == null)
                {
                    return;
                }
                List<VSP_ServiceRequest> savedRequests = null;
                // A non-null sender always reloads the saved list; a null sender reloads it only
                // when the list is empty.
                if (this.listViewSavedAuths.Items == null || this.listViewSavedAuths.Items.Count == 0 || sender != null)
                {
                    // The query reports its audit entries through out_actions; they are recorded
                    // only while audit logging is enabled.
                    AuditLog_RecordAction.AddWrapper out_actions = null;
                    savedRequests = this.admin.getVSP_SavedServiceRequests(((NORMETOObject)this.patient).acctid, out out_actions);
                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        AuditLog_RecordAction.convertAndAdd(out_actions, NORMETOAdmin.DataActionType.Query, "Displaying VSP Authorizations in list", (List<NORMETOAdmin.SubDataType>)null, (List<NORMETOAdmin.DataType>)null);
                    }
                    if (savedRequests != null && savedRequests.Count > 0)
                    {
                        foreach (VSP_ServiceRequest savedRequest in savedRequests)
                        {
                            ListViewItem listViewItem = new ListViewItem(savedRequest.effectiveDate);
                            listViewItem.SubItems.Add(savedRequest.vsrNumber);
                            listViewItem.SubItems.Add(savedRequest.productPackageName);
                            listViewItem.SubItems.Add(savedRequest.vsrStatus);
                            listViewItem.Tag = savedRequest;
                            // Joins the descriptions of authorized items whose status is AVAILABLE
                            // in any case, comma-separated; for example, items A and B give "A,
                            // B", and none gives "".
                            int availableCount = 0;
                            string availableItems = "";
                            if (savedRequest.appliedEligibility != null && savedRequest.appliedEligibility.authorizedItems != null)
                            {
                                foreach (VSP_AuthorizedItem authorizedItem in savedRequest.appliedEligibility.authorizedItems)
                                {
                                    if (!string.IsNullOrEmpty(authorizedItem.status) && authorizedItem.status.ToUpper().Equals("AVAILABLE"))
                                    {
                                        if (availableCount != 0)
                                        {
                                            availableItems += ", ";
                                        }
                                        availableItems += authorizedItem.description;
                                        availableCount++;
                                    }
                                }
                            }
                            listViewItem.SubItems.Add(availableItems);
                            if (!this.listViewSavedAuths.Items.Contains(listViewItem))
                            {
                                this.listViewSavedAuths.Items.Add(listViewItem);
                            }
                        }
                    }
                }
                // Once listViewAuth has rows, the web lookups below are skipped; clearStatusTab
                // empties it so that the next entry reloads.
                if (this.listViewAuth.Items.Count != 0)
                {
                    return;
                }
                AuditLog_RecordAction.AddWrapper out_actions_patient = null;
                // The web list is fetched only while chosenPatientServiceRequests is null; later
                // entries reuse the cached array.
                if (this.chosenPatientServiceRequests == null)
                {
                    if (this.chosenPatient == null)
                    {
                        if (this.chosenInsurance == null)
                        {
                            this.btnShowVSP_MemberInfo_Click(sender, e);
                        }
                        if (this.chosenInsurance == null)
                        {
                            return;
                        }
                        // Picks the membership that frmVSP_Claim.areEqual matches to the current
                        // patient; if several match, the last one wins. No match raises an
                        // ApplicationException, which the handler below reports as an unknown
                        // application error.
                        foreach (VSP_Membership membership in this.chosenInsurance.memberships)
                        {
                            if (frmVSP_Claim.areEqual(membership, this.patient))
                            {
                                this.chosenPatient = membership;
                            }
                        }
                        if (this.chosenPatient == null)
                        {
                            throw new ApplicationException("Membership not found for patient");
                        }
                    }
                    this.chosenPatientServiceRequests = NORMETOWebRequest.getVSPServiceRequests(this, this.getOfficePhoneID(), this.chosenPatient, this.chosenInsurance);
                    if (this.chosenPatientServiceRequests != null)
                    {
                        foreach (VSP_ServiceRequest pulledRequest in this.chosenPatientServiceRequests)
                        {
                            if (pulledRequest == null)
                            {
                                continue;
                            }
                            // A pulled request counts as already saved when its vsrNumber equals
                            // that of a saved request. An empty vsrNumber on either side never
                            // matches, so such a request is fetched and saved again.
                            bool alreadySaved = false;
                            foreach (VSP_ServiceRequest savedRequest in savedRequests)
                            {
                                if (!string.IsNullOrEmpty(savedRequest.vsrNumber) && !string.IsNullOrEmpty(pulledRequest.vsrNumber) && savedRequest.vsrNumber.Equals(pulledRequest.vsrNumber))
                                {
                                    alreadySaved = true;
                                }
                            }
                            if (alreadySaved)
                            {
                                continue;
                            }
                            // Fetches the full request with all four report flags set, in the same
                            // order btnShowReport_Click uses (coverage, history, record, savings),
                            // and saves it with its issue date.
                            VSP_ServiceRequest fullRequest = NORMETOWebRequest.getVSPServiceRequest(this, this.getOfficePhoneID(), pulledRequest.vsrNumber, true, true, true, true);
                            // TryParse overwrites issued in every case, so an empty or unparsable
                            // issueTimestamp is saved as DateTime.MinValue.
                            DateTime issued = DateTime.Today;
                            DateTime.TryParse(pulledRequest.issueTimestamp, out issued);
                            this.admin.saveVSP_ServiceRequest(((NORMETOObject)this.patient).acctid, fullRequest, issued);
                        }
                    }
                }
                // With no requests, the report controls are disabled and listViewAuth stays empty.
                if (this.chosenPatientServiceRequests == null || this.chosenPatientServiceRequests.Length == 0)
                {
                    this.btnShowReport.Enabled = false;
                    this.comboReportType.Enabled = false;
                    return;
                }
                this.loadPulledServiceRequests();
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction.convertAndAdd2(out_actions_patient, NORMETOAdmin.DataActionType.Query, "Displaying", "in list");
                }
                foreach (VSP_ServiceRequest pulledRequest in this.chosenPatientServiceRequests)
                {
                    // Fetches each request again with every report flag false, to get its current
                    // status for the list; a null reply skips that request.
                    VSP_ServiceRequest currentRequest = NORMETOWebRequest.getVSPServiceRequest(this, this.getOfficePhoneID(), pulledRequest.vsrNumber, false, false, false, false);
                    if (currentRequest == null)
                    {
                        continue;
                    }
                    ListViewItem requestItem = new ListViewItem(currentRequest.effectiveDate);
                    requestItem.SubItems.Add(currentRequest.vsrNumber);
                    requestItem.SubItems.Add(currentRequest.productPackageName);
                    requestItem.SubItems.Add(currentRequest.vsrStatus);
                    requestItem.Tag = currentRequest;
                    int availableCount = 0;
                    string availableItems = "";
                    if (currentRequest.appliedEligibility != null && currentRequest.appliedEligibility.authorizedItems != null)
                    {
                        foreach (VSP_AuthorizedItem authorizedItem in currentRequest.appliedEligibility.authorizedItems)
                        {
                            if (!string.IsNullOrEmpty(authorizedItem.status) && authorizedItem.status.ToUpper().Equals("AVAILABLE"))
                            {
                                if (availableCount != 0)
                                {
                                    availableItems += ", ";
                                }
                                availableItems += authorizedItem.description;
                                availableCount++;
                            }
                        }
                    }
                    requestItem.SubItems.Add(availableItems);
                    this.listViewAuth.Items.Add(requestItem);
                }
                // The report controls are enabled only after at least one request exists.
                this.btnShowReport.Enabled = true;
                this.comboReportType.Enabled = true;
                NORMETOAdmin.AdjustComboWidthToText(this.comboReportType);
            }
            catch (ApplicationException ex)
            {
                // "NoTokenByUser" and "NoShowMessage" end silently, and other
                // ApplicationExceptions show a dialog. Any other exception is only written to the
                // log.
                if ("NoTokenByUser".Equals(ex.Message))
                {
                    return;
                }
                if (!"NoShowMessage".Equals(ex.Message))
                {
                    Logger.MessageBoxShow("Unknown Application error", ex);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnShowReport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        private void btnShowReport_Click(object sender, EventArgs e)
        {
            try
            {
                // The report type index chooses one report: 0 is patient record, 1 is coverage, 2
                // is history and 3 is well-vision savings. Only the flag for that report is sent,
                // and the returned HTML is unzipped and opened in the browser. Nothing happens
                // when no type is selected.
                if (-1 == this.comboReportType.SelectedIndex)
                {
                    return;
                }
                if (this.listViewAuth.SelectedItems.Count < 1)
                {
                    Logger.MessageBoxShow("Please select an authorization from the list");
                    return;
                }
                // The Tag holds the request stored when listViewAuth was filled.
                VSP_ServiceRequest selectedRequest = (VSP_ServiceRequest)this.listViewAuth.SelectedItems[0].Tag;
                if (selectedRequest != null)
                {
                    VSP_ServiceRequest reportRequest = NORMETOWebRequest.getVSPServiceRequest(this, this.getOfficePhoneID(), selectedRequest.vsrNumber, 1 == this.comboReportType.SelectedIndex, 2 == this.comboReportType.SelectedIndex, this.comboReportType.SelectedIndex == 0, 3 == this.comboReportType.SelectedIndex);
                    if (1 == this.comboReportType.SelectedIndex)
                    {
                        Utils.launchBrowser(Utils.unzip(reportRequest.patientCoverageReportHtml));
                    }
                    if (2 == this.comboReportType.SelectedIndex)
                    {
                        Utils.launchBrowser(Utils.unzip(reportRequest.patientHistoryReportHtml));
                    }
                    if (this.comboReportType.SelectedIndex == 0)
                    {
                        Utils.launchBrowser(Utils.unzip(reportRequest.patientRecordReportHtml));
                    }
                    if (3 == this.comboReportType.SelectedIndex)
                    {
                        Utils.launchBrowser(Utils.unzip(reportRequest.wellVisionSavingsReportHtml));
                    }
                }
            }
            catch (ApplicationException ex)
            {
                if (!"NoTokenByUser".Equals(ex.Message) && !"NoShowMessage".Equals(ex.Message))
                {
                    Logger.MessageBoxShow(ex);
                }
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }

        private void btnWellVisionPlan_Click(object sender, EventArgs e)
        {
            // Loads the eligibility report for mostRecentEligibilityID and shows it in a modal
            // displayHTML dialog, passing along the audit actions from the query.
            AuditLog_RecordAction.AddWrapper out_actions = null;
            string eligReport = this.admin.getEligReport(this.mostRecentEligibilityID, out out_actions);
            new displayHTML(eligReport, out_actions).ShowDialog();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            List<AuditLog_RecordAction.AddWrapper> out_actions = null;
            DataSet allFields = this.admin.getEligibility_AllFields(this.mostRecentEligibilityID, out out_actions);
        }

        private void clearStatusTab()
        {
            // Emptying listViewAuth makes the next status-tab entry rebuild it.
            this.listViewAuth.Items.Clear();
        }

        private void dgVSP_Authorization_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only link cells respond. Columns 8 to 11 map to record, coverage, history and
                // savings, and the comparisons below both set the fetch flags and pick which HTML
                // to open. The row index is used directly on chosenPatientServiceRequests, so the
                // grid rows must stay in that array's order.
                DataGridViewColumn column = this.dgAuthorization.Columns[e.ColumnIndex];
                if (!(column is DataGridViewLinkColumn))
                {
                    return;
                }

                int coverageColumn = 9;
                int historyColumn = 10;
                int recordColumn = 8;
                int savingsColumn = 11;
                // Example: a click in column 10, row 1 fetches the second cached request with only
                // the history flag set and opens its patientHistoryReportHtml.
                VSP_ServiceRequest reportRequest = NORMETOWebRequest.getVSPServiceRequest(this, this.getOfficePhoneID(), this.chosenPatientServiceRequests[e.RowIndex].vsrNumber, coverageColumn == e.ColumnIndex, historyColumn == e.ColumnIndex, recordColumn == e.ColumnIndex, savingsColumn == e.ColumnIndex);
                if (coverageColumn == e.ColumnIndex)
                {
                    Utils.launchBrowser(Utils.unzip(reportRequest.patientCoverageReportHtml));
                }
                if (historyColumn == e.ColumnIndex)
                {
                    Utils.launchBrowser(Utils.unzip(reportRequest.patientHistoryReportHtml));
                }
                if (recordColumn == e.ColumnIndex)
                {
                    Utils.launchBrowser(Utils.unzip(reportRequest.patientRecordReportHtml));
                }
                if (savingsColumn == e.ColumnIndex)
                {
                    Utils.launchBrowser(Utils.unzip(reportRequest.wellVisionSavingsReportHtml));
                }
            }
            catch (IndexOutOfRangeException)
            {
                // A row index outside the array, such as the header row (-1), ends up here.
                Logger.MessageBoxShow("Please select a valid service request (authorization).");
            }
            catch (ApplicationException ex)
            {
                // Errors other than "NoShowMessage" are only logged, with no dialog.
                if (!ex.Message.Equals("NoShowMessage"))
                {
                    Logger.WriteError(ex);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        private void dgVSP_Eligibility_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewColumn column = this.dgEligibility.Columns[e.ColumnIndex];
            // Responds only to the "View" link column at index 7 on a data row.
            if (!(column is DataGridViewLinkColumn) || 7 != e.ColumnIndex || e.RowIndex < 0)
            {
                return;
            }
            if (this.dgEligibility.Rows != null)
            {
                if (1 <= this.dgEligibility.Rows.Count)
                {
                    if (e.RowIndex <= this.dgEligibility.Rows.Count - 1)
                    {
                        // Reads the hidden SummaryReport cell by name, unzips it and opens it in
                        // the browser.
                        Utils.launchBrowser(Utils.unzip(this.dgEligibility.Rows[e.RowIndex].Cells["SummaryReport"].Value.ToString()));
                    }
                }
            }
        }

        private void btnAuthDetails_Click(object sender, EventArgs e)
        {
            // Warns when no authorization is selected; with a selection this handler does nothing
            // further.
            if (this.listViewAuth.SelectedItems.Count < 1)
            {
                Logger.MessageBoxShow("Please select an authorization from the list.");
            }
        }

        private void dgVSP_Dependents_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 6 picks the membership at the clicked row's index, so the dependents grid
            // must list memberships in chosenInsurance's order. Eligibility is then rerun for that
            // member and the form switches to tab 1.
            if (e.ColumnIndex == 6 && e.RowIndex > -1)
            {
                this.chosenPatient = this.chosenInsurance.memberships[e.RowIndex];
                this.btnVSP_Eligibility_Click(null, null);
                this.tabControl1.SelectedIndex = 1;
            }
        }

        private void dgVSP_Services_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores clicks with no chosen patient, no event data or a row index outside the
            // grid.
            if (this.chosenPatient == null || e == null || e.RowIndex >= this.dgServices.Rows.Count || e.RowIndex < 0)
            {
                return;
            }
            // Column 2 is the Action link. The patient's name, ID, date of birth and relation are
            // copied into the authorization inputs, the benefit and service are picked from the
            // selected tree node, and a get-authorization request is submitted.
            if (e.ColumnIndex == 2)
            {
                this.txtAuthPatientName.Text = this.chosenPatient.name.ToString();
                this.txtAuthMemberID.Text = this.chosenPatient.consumerId;
                try
                {
                    if (!string.IsNullOrEmpty(this.chosenPatient.dateOfBirth))
                    {
                        // An unparsable date of birth is swallowed below and leaves the picker
                        // value unchanged.
                        this.dtpAuthPatientDOB.Value = DateTime.Parse(this.chosenPatient.dateOfBirth);
                    }
                }
                catch (Exception)
                {
                }
                foreach (object item in this.cdRelationAuth.Items)
                {
                    // Selects the relation whose Name matches ignoring case; if several match, the
                    // last one wins.
                    if (((DownloadItem)item).Name.Equals(this.chosenPatient.relationToSubscriber, StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.cdRelationAuth.SelectedItem = item;
                    }
                }
                if (this.treeBenefits.SelectedNode == null)
                {
                    return;
                }
                // For a benefit node, the package stored in its Tag is selected; an index of -1
                // means comboBenefit does not hold that package, and nothing is submitted.
                if (this.treeBenefits.SelectedNode.Level == 0)
                {
                    this.comboBenefit.SelectedItem = this.treeBenefits.SelectedNode.Tag;
                    if (-1 == this.comboBenefit.SelectedIndex)
                    {
                        Logger.MessageBoxShow("Benefit not available.", "Error");
                        return;
                    }
                }
                else
                {
                    // For a service node, the parent package is selected and then the item from
                    // the node's Tag. If that item is not in listServices, the benefit selection
                    // is cleared and nothing is submitted.
                    this.comboBenefit.SelectedItem = ((this.treeBenefits.SelectedNode.Parent != null) ? this.treeBenefits.SelectedNode.Parent.Tag : null);
                    this.listServices.SelectedItem = this.treeBenefits.SelectedNode.Tag;
                    if (-1 == this.listServices.SelectedIndex)
                    {
                        Logger.MessageBoxShow("Service not available.", "Error");
                        this.comboBenefit.SelectedIndex = -1;
                        return;
                    }
                    // A single service node is submitted with split service checked; a benefit
                    // node leaves that checkbox as it was.
                    this.checkSplitService.Checked = true;
                }
                // Submits as a get-authorization request, then shows tab 2.
                this.rbGetAuthorization.Checked = true;
                this.btnVSP_Submit_Click(null, null);
                this.tabControl1.SelectedIndex = 2;
            }
        }
    }
}
