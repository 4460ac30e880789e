/*
 * Turns VSP member and authorization replies into grid rows and handles the form's member search
 * and authorization buttons. The member search button checks the input and finds a VSP member,
 * either by authorization number or by name and birthdate. It stores that member in
 * chosenInsurance and the membership matching the current patient in chosenPatient. The submit
 * button then uses those two fields to create, fetch or delete service requests, keeping the
 * result in chosenPatientServiceRequests before passing it to loadPulledServiceRequests. The two
 * grid fillers each build a new related DataSet, bind it to dgAuthorization with AuthorBenefit as
 * the shown member, reset the patientReports field and append "View" link columns for reports.
 */
namespace normeto.opti
{
	using System;
	
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Text;
	using System.Windows.Forms;

	using NORMETO.VSP;


	using normeto.libs;
	using normeto.opti.utilities;

	public partial class frmVSP_Tools : System.Windows.Forms.Form, NORMETO.VSP.Interface.IForm
	{
			/// <summary>
			/// Builds a five-table DataSet (member, benefit, services, service grid, comment flags)
			/// from a single AuthorizeMember reply and binds it to dgAuthorization. When the reply
			/// is null or carries errors, a message box is shown instead and the grid is left
			/// empty.
			/// </summary>
			public virtual void AuthorizationFillGrid(AuthorizeMember authorizeMember)
			{
				// The previous DataSet and its columns are cleared first, so an early return or an
				// error reply leaves an empty grid instead of rows from the last lookup. The cast
				// expects the grid to be bound to a DataSet.
				if (this.dgAuthorization.DataSource != null)
					((System.Data.DataSet) this.dgAuthorization.DataSource).Clear();
				if (this.dgAuthorization.Columns.Count > 0)
					this.dgAuthorization.Columns.Clear();

				string errorString = string.Empty;

				DataTable memberTable = new DataTable("Member");
				DataTable authorBenefitTable = new DataTable("AuthorBenefit");
				DataTable servicesTable = new DataTable("Services");
				DataTable serviceGridTable = new DataTable("ServiceGrid");
				DataTable commentFlagTable = new DataTable("CommentFlag");
				DataSet dataSet = new DataSet();
				dataSet.Tables.Add(memberTable);
				dataSet.Tables.Add(authorBenefitTable);
				dataSet.Tables.Add(servicesTable);
				dataSet.Tables.Add(serviceGridTable);
				dataSet.Tables.Add(commentFlagTable);
				DataColumn[] PrimaryKeyColumns;

				memberTable.Columns.Add("MemberID");
				memberTable.Columns.Add("MemberName");
				// MemberID becomes the Member table's primary key, so a second row with the same
				// ID would throw; this method adds only one member row.
				PrimaryKeyColumns = new DataColumn[1];
				PrimaryKeyColumns[0] = memberTable.Columns["MemberID"];
				memberTable.PrimaryKey = PrimaryKeyColumns;
				memberTable.Columns.Add("MemberDOB");
				memberTable.Columns.Add("MemberStatus");
				memberTable.Columns.Add("GroupID");
				memberTable.Columns.Add("GroupName");
				memberTable.Columns.Add("GroupVisionCode");
				memberTable.Columns.Add("TracksDependent");
				memberTable.Columns.Add("PatientName");
				memberTable.Columns.Add("PatientDOB");
				memberTable.Columns.Add("PatientRelation");
				memberTable.Columns.Add("PatientPrc");
				memberTable.Columns.Add("PlanCode");
				memberTable.Columns.Add("GridCode");
				memberTable.Columns.Add("CommentCode");

				commentFlagTable.Columns.Add("MemberID");
				commentFlagTable.Columns.Add("CommentFlag");

				authorBenefitTable.Columns.Add("MemberID");
				authorBenefitTable.Columns.Add("AuthorizationIdentifier");
				authorBenefitTable.Columns.Add("AuthorizationEffectiveDate");
				authorBenefitTable.Columns.Add("AuthorizationExpireDate");
				authorBenefitTable.Columns.Add("BenefitName");
				authorBenefitTable.Columns.Add("Services");

				servicesTable.Columns.Add("BenefitName");
				servicesTable.Columns.Add("ServiceName");
				servicesTable.Columns.Add("ServiceAvailableDate");
				servicesTable.Columns.Add("ServiceAvailableText");
				servicesTable.Columns.Add("ServiceStatus");

				serviceGridTable.Columns.Add("MemberID");
				serviceGridTable.Columns.Add("ServiceGridName");
				serviceGridTable.Columns.Add("ServiceGridStatus");
				serviceGridTable.Columns.Add("OptionCodeID");
				serviceGridTable.Columns.Add("OptionCodeName");
				serviceGridTable.Columns.Add("OptionCodeMultiCost");
				serviceGridTable.Columns.Add("OptionCodeSingleCost");

				// These relations are added to the DataSet only after every row exists. Adding a
				// relation with default settings creates a unique constraint on the parent column
				// and a foreign key on the child, both checked against the rows already present.
				DataRelation relBenefits = new DataRelation("Benefits", memberTable.Columns["MemberID"], authorBenefitTable.Columns["MemberID"]);
				DataRelation relServices = new DataRelation("Services", authorBenefitTable.Columns["BenefitName"], servicesTable.Columns["BenefitName"]);
				DataRelation relServiceGrid = new DataRelation("ServiceGrid", memberTable.Columns["MemberID"], serviceGridTable.Columns["MemberID"]);
				DataRelation relCommentFlag = new DataRelation("CommentFlag", memberTable.Columns["MemberID"], commentFlagTable.Columns["MemberID"]);

				if (authorizeMember != null && authorizeMember.Errors == null)
				{
					// The generic-response check runs before any row is built; when it matches, a
					// generic message is shown and the grid stays empty.
					if (Utils.isGenericVSPResponse(authorizeMember.Errors))
					{
						Logger.MessageBoxShow(Utils.genericVSPAnswer());
						return;
					}

					DataRow memberRow = memberTable.NewRow();
					// DataRow lookups by name ignore case when there is no exact match, so
					// "MemberId" writes the "MemberID" column; the same holds for "GroupId" and
					// "serviceName" below.
					memberRow["MemberId"] = authorizeMember.MemberID;
					memberRow["MemberName"] = authorizeMember.MemberName;

					// Only the first group is used; when getValueAtIndex returns null, the group
					// columns stay DBNull.
					Group _group = ValneVo.getValueAtIndex<Group>(authorizeMember.Groups, 0);
					if (_group != null)
					{
						memberRow["GroupId"] = _group.GroupId;
						memberRow["GroupName"] = _group.GroupName;
						memberRow["GroupVisionCode"] = _group.GroupVisionCode;
						memberRow["TracksDependent"] = _group.TracksDependent;
					}
					memberRow["PatientName"] = authorizeMember.Patients.PatientName;
					memberRow["PatientDOB"] = authorizeMember.Patients.PatientDOB;
					memberRow["PatientRelation"] = authorizeMember.Patients.PatientRelation;
					memberRow["PatientPrc"] = authorizeMember.Patients.PatientPrc;
					if (authorizeMember.AuthorizeBenefit != null)
					{
						DataRow authorBenefitRow = authorBenefitTable.NewRow();
						authorBenefitRow["AuthorizationIdentifier"] = authorizeMember.AuthorizationIdentifier ;
						authorBenefitRow["AuthorizationEffectiveDate"] = authorizeMember.AuthorizationEffectiveDate ;
						authorBenefitRow["AuthorizationExpireDate"] = authorizeMember.AuthorizationExpireDate ;
						authorBenefitRow["MemberId"] = authorizeMember.MemberID;
						authorBenefitRow["BenefitName"] = authorizeMember.AuthorizeBenefit.BenefitName;
						// Services starts empty and collects the name of each service whose
						// ServiceAvailableText is exactly "YES", with a space on each side. For
						// example, A (YES), B (NO) and C (YES) give " A  C ".
						authorBenefitRow["Services"] = "";
						authorBenefitTable.Rows.Add(authorBenefitRow);
						if (authorizeMember.AuthorizeBenefit.Services != null)
						{
							IEnumerator serviceEnumerator = authorizeMember.AuthorizeBenefit.Services.GetEnumerator();
							while (serviceEnumerator.MoveNext())
							{
								Service service = (Service) serviceEnumerator.Current;
								DataRow serviceRow = servicesTable.NewRow();
								serviceRow["BenefitName"] = authorizeMember.AuthorizeBenefit.BenefitName;
								serviceRow["serviceName"] = service.Name;
								if (service.ServiceAvailableText == "YES")
									authorBenefitRow["Services"] = authorBenefitRow["Services"].ToString() + " " + service.Name + " ";

								serviceRow["ServiceAvailableDate"] = service.ServiceAvailableDate;
								serviceRow["ServiceAvailableText"] = service.ServiceAvailableText;
								serviceRow["ServiceStatus"] = service.ServiceStatus;

								servicesTable.Rows.Add(serviceRow);
							}
						}

						// Service grids are read only inside the AuthorizeBenefit branch; a grid
						// with no OptionCodes still gets a row, with its option code columns left
						// empty.
						if (authorizeMember.Grids != null)
						{
							IEnumerator gridEnumerator = authorizeMember.Grids.GetEnumerator();
							while (gridEnumerator.MoveNext())
							{
								Grid grid = (Grid) gridEnumerator.Current;
								DataRow gridRow = serviceGridTable.NewRow();
								gridRow["MemberId"] = authorizeMember.MemberID;
								gridRow["ServiceGridName"] = grid.ServiceGridName;
								gridRow["ServiceGridStatus"] = grid.ServiceGridStatus;
								if (grid.OptionCodes != null)
								{
									gridRow["OptionCodeID"] = grid.OptionCodes.OptionCodeID ;
									gridRow["OptionCodeName"] = grid.OptionCodes.OptionCodeName;
									gridRow["OptionCodeMultiCost"] = grid.OptionCodes.OptionCodeMultiCost;
									gridRow["OptionCodeSingleCost"] = grid.OptionCodes.OptionCodeSingleCost;
								}
								serviceGridTable.Rows.Add(gridRow);
							}
						}
					}
					memberRow["PlanCode"] = authorizeMember.PlanCode;
					memberRow["GridCode"] = authorizeMember.GridCode;
					memberRow["CommentCode"] = authorizeMember.CommentCode;
					// Each comment flag becomes its own row, converted with ToString and linked to
					// the member by MemberID.
					if (authorizeMember.CommentFlag != null)
					{
						IEnumerator commentFlagEnumerator = authorizeMember.CommentFlag.GetEnumerator();
						while (commentFlagEnumerator.MoveNext())
						{
							string commentFlagString = commentFlagEnumerator.Current.ToString();
							DataRow commentFlagRow = commentFlagTable.NewRow();
							commentFlagRow["MemberId"] = authorizeMember.MemberID;
							commentFlagRow["CommentFlag"] = commentFlagString;
							commentFlagTable.Rows.Add(commentFlagRow);
						}
					}

					// The member row is added last, after all child rows are in place, and the
					// relations follow it.
					memberTable.Rows.Add(memberRow);
					dataSet.Relations.Add(relBenefits);
					dataSet.Relations.Add(relServices);
					dataSet.Relations.Add(relServiceGrid);
					dataSet.Relations.Add(relCommentFlag);

					// patientReports is rebuilt on every call and holds the report values behind
					// the link columns.
					patientReports = new DataTable();
					patientReports.Columns.Add("PatientCoverageReport");
					patientReports.Columns.Add("PatientHistoryReport");
					patientReports.Columns.Add("PatientRecordReport");
					patientReports.Columns.Add("WellVisionSavingsStatement");
					patientReports.Columns.Add("AuthorizeMember");


					// With DataMember set to AuthorBenefit, the grid shows benefit rows; their
					// first column, MemberID, is hidden.
					dgAuthorization.DataSource = dataSet;
					dgAuthorization.DataMember = "AuthorBenefit";
					dgAuthorization.Columns[0].Visible = false;

					// UseColumnTextForLinkValue makes every cell show the fixed text "View"
					// instead of a bound value. The clones below copy these settings, and each is
					// appended only when its report exists.
					DataGridViewLinkColumn reportColumn = new DataGridViewLinkColumn();
					dgAuthorization.Columns.Add(reportColumn);
					reportColumn.HeaderText = "Patient Record Report";
					reportColumn.DataPropertyName = "PatientRecordReport";
					reportColumn.UseColumnTextForLinkValue = true;
					reportColumn.Text= "View";
					reportColumn.LinkBehavior = LinkBehavior.AlwaysUnderline;
					reportColumn.LinkColor = System.Drawing.Color.Black;
					reportColumn.VisitedLinkColor = System.Drawing.Color.Black;

					DataRow patientReportsRow = patientReports.NewRow();
					patientReportsRow["AuthorizeMember"] = authorizeMember;
					if (authorizeMember.PatientRecordReport != null)
					{
						patientReportsRow["PatientRecordReport"] = authorizeMember.PatientRecordReport;
					}
					if (authorizeMember.PatientCoverageReport != null)
					{
						patientReportsRow["PatientCoverageReport"] = authorizeMember.PatientCoverageReport;
						DataGridViewLinkColumn reportColumn1 = (DataGridViewLinkColumn) reportColumn.Clone();
						reportColumn1.HeaderText = "Patient Coverage Report";
						reportColumn1.DataPropertyName = "PatientCoverageReport";
						dgAuthorization.Columns.Insert(dgAuthorization.ColumnCount, reportColumn1);
					}
					if (authorizeMember.PatientHistoryReport != null)
					{
						patientReportsRow["PatientHistoryReport"] = authorizeMember.PatientHistoryReport;
						DataGridViewLinkColumn reportColumn2 = (DataGridViewLinkColumn) reportColumn.Clone();
						reportColumn2.HeaderText = "Patient History Report";
						reportColumn2.DataPropertyName = "PatientHistoryReport";
						dgAuthorization.Columns.Insert(dgAuthorization.ColumnCount, reportColumn2);
					}
					if (authorizeMember.WellVisionSavingsStatement != null)
					{
						patientReportsRow["WellVisionSavingsStatement"] = authorizeMember.WellVisionSavingsStatement;
						DataGridViewLinkColumn reportColumn3 = (DataGridViewLinkColumn) reportColumn.Clone();
						reportColumn3.HeaderText = "WellVision Savings Statement";
						reportColumn3.DataPropertyName = "WellVisionSavingsStatement";
						dgAuthorization.Columns.Insert(dgAuthorization.ColumnCount, reportColumn3);
					}

					if (authorizeMember.PatientRecordReport != null || authorizeMember.PatientCoverageReport != null || authorizeMember.PatientHistoryReport != null)
					{
						patientReports.Rows.Add(patientReportsRow);
					}
				}
				else
				{
					// This branch runs when the reply is null or has errors; a null reply or a
					// generic response gets the generic message.
					if (authorizeMember == null || Utils.isGenericVSPResponse(authorizeMember.Errors))
					{
						Logger.MessageBoxShow(Utils.genericVSPAnswer());
					}
					else
					{
						// Only the first error's code and message are shown; because errorString
						// starts empty, the text begins with a newline.
						errorString = errorString + "\n" + "ErrorCode :" + authorizeMember.Errors[0].ErrorCode;
						Logger.MessageBoxShow(errorString + "\n" + "Error Message :" + authorizeMember.Errors[0].ErrorMessage);
					}
				}
			}
			/// <summary>
			/// An authorization number alone is enough. Otherwise the prompt is shown and false
			/// returned when either name box is empty, the birthdate picker holds
			/// DateTime.MinValue, or txtAuthMemberID contains any text.
			/// </summary>
			private bool checkInputValues()
			{
				if (!string.IsNullOrEmpty(this.txtAuthNum.Text))
					return true;
				if ((this.txtFirstName.Text == "" || this.txtLastName.Text == "") || (this.dtpMemberDOB.Value.Equals(DateTime.MinValue) || !string.IsNullOrEmpty(this.txtAuthMemberID.Text)))
				{
					Logger.MessageBoxShow("Please enter required fields. Auth Number or First and Last and either Birthdate or MemberID");
					return false;
				}
			    return true;
			}

			/// <summary>
			/// Looks up the VSP member, stores it in chosenInsurance, fills the member grid and
			/// picks the membership that matches the current patient into chosenPatient.
			/// </summary>
			private void btnShowVSP_MemberInfo_Click(object sender, System.EventArgs e)
			{
				try
				{
					string currentState = string.Empty;
					int officePhone_ID = this.getLocationID();

					// Validation runs before the wait cursor is set; the finally block restores
					// the arrow on every path anyway.
					if (!checkInputValues())
						return;

					this.Cursor = Cursors.WaitCursor;
				
					DataTable memberTable = new DataTable("Member");
					DataTable groupTable = new DataTable("Group");
					DataTable patientTable = new DataTable("Patient");
					DataSet groupDataSet = new DataSet();
					groupDataSet.Tables.Add(memberTable);
					groupDataSet.Tables.Add(groupTable);
					groupDataSet.Tables.Add(patientTable);

					List<VSP_Member> vspMembers = null;
					// With an authorization number, a single lookup is made; chosenInsurance is
					// replaced only when a member comes back, otherwise the earlier value is kept
					// and used below.
					if (!string.IsNullOrEmpty(this.txtAuthNum.Text))
					{
						VSP_Member member = MemberInformation.getVSP_Member(this, this.getOfficePhoneID(), this.txtAuthNum.Text);
						if (member != null)
							this.chosenInsurance = member;
					}
					else
					{
// do not search from CoverageId (AuthNum) this is an insurance service, 
// and the arg must remain empty string ""
// the MemberID is used to designate the last 4 digits of the patient/subscribers Soc Sec number
// a 4 digit number with or without leading zeros.
					
						string memberID = string.Empty;
						// Only an entry of exactly four characters is sent; any other length sends
						// an empty string.
						if (!string.IsNullOrEmpty(this.txtMemberID.Text) && this.txtMemberID.Text.Length == 4)
							memberID = this.txtMemberID.Text;

						// When a primary member other than the patient is set, the search uses
						// that member's name and birthday instead of the form's text boxes.
						if (this.primaryMember != null && !object.ReferenceEquals(this.primaryMember, this.patient))
						{
							vspMembers = MemberInformation.getVSP_Members(this, this.getOfficePhoneID(), primaryMember.patient_first_name, primaryMember.patient_last_name, primaryMember.birthday, "", memberID	, true, false);
						}
						else
							vspMembers = MemberInformation.getVSP_Members(this, this.getOfficePhoneID(), this.txtFirstName.Text, this.txtLastName.Text, this.dtpMemberDOB.Value	, "", memberID, true, false);

 
						// A null or empty result shows the spelling/SSN hint and stops without
						// touching chosenInsurance.
						if (vspMembers == null || vspMembers.Count == 0)
						{
							Logger.MessageBoxShow("Eyefinity returned no member information for the searched for subscriber.  Please check the spelling of the member first and last name as they must match Eyefinity exactly.  Also consider doing a search with exactly the last 4 digits of the member's SSN in 'MemberID'.");
							return;
						}

						// When selectFromList returns null, the previous chosenInsurance stays in
						// place.
						VSP_Member member = Utils.selectFromList(vspMembers);
						if (member != null)
						{
							this.chosenInsurance = member;
						}
					}

					// After filling the grid, the first membership that areEqual matches with the
					// patient becomes chosenPatient; the break keeps later matches from replacing
					// it.
					if (this.chosenInsurance != null)
					{
						this.FillVSP_MemberGrid(this.chosenInsurance);
						foreach(VSP_Membership mem in chosenInsurance.memberships)
							if (frmVSP_Claim.areEqual(mem, this.patient))
							{
								this.chosenPatient = mem;
								break;
							}

						// With no match, the message lists the patient's birthdate and name next
						// to those of every VSP membership, so the user can see which field
						// differs.
						if (this.chosenPatient == null)
						{
							string receivedPatientInfo = "No Patient";
							// GetValueOrDefault turns a null birthday into DateTime's default
							// value before formatting.
							if (this.patient != null)
								receivedPatientInfo= "Patient Birth:[" + Utils.formatCHWEBDate(patient.birthday.GetValueOrDefault()) + "]\tPatient First:[" + patient.patient_first_name + "]\tPatient Last:[" + patient.patient_last_name + "]";
							StringBuilder memberInfoBuilder = new StringBuilder();
							foreach(VSP_Membership mem in chosenInsurance.memberships)
								memberInfoBuilder.Append("Birth:[").Append(mem.dateOfBirth).Append("]\tFirst:[").Append(mem.name.firstName).Append("]\tLast:[").Append(mem.name.lastName).AppendLine("]");

							Logger.MessageBoxShow("No VSP members exactly match Patient's name and birthdate.\r\n\r\n" + receivedPatientInfo + "\r\n\r\nVSP\r\n" + memberInfoBuilder.ToString() + "\r\n\r\nTry changing the name or adding a nickname to the patient record that matches the name in Eyefinity.  Also consider doing a search with exactly the last 4 digits of the member's SSN in 'MemberID'.");
						}
					}
				}
				catch (ApplicationException apex)
				{
					// ApplicationExceptions whose message is "NoTokenByUser" or "NoShowMessage"
					// are swallowed silently; every other exception is shown.
					if ("NoTokenByUser".Equals(apex.Message))
					{
					}
					else if ("NoShowMessage".Equals(apex.Message))
					{
					}
					else
						Logger.MessageBoxShow(apex);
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
			/// Acts on the selected radio option: create a service request, fetch existing ones or
			/// delete one, then shows whatever chosenPatientServiceRequests holds.
			/// </summary>
			private void btnVSP_Submit_Click(object sender, System.EventArgs e)
			{
				// The wait cursor is set outside the try, and the finally block resets it,
				// including after the early returns.
				this.Cursor = Cursors.WaitCursor ;
				int departmentID = this.getLocationID();
				try
				{
					if (this.rbGetAuthorization.Checked)
					{
						if (! checkVSP_AuthInputs())
						{
							return;
						}
						// The effective date is today unless back-dating is checked, in which case
						// the picker value is used; it is sent as year-month-day with dashes.
						DateTime effectiveDate = DateTime.Today;
						if (checkBackDated.Checked)
							effectiveDate = dateBackDate.Value;

						List<VSP_EligibleItem> servicesRequested = new List<VSP_EligibleItem>();
						// With split service checked, only the selected services are requested;
						// otherwise every item in the list is sent.
						if (checkSplitService.Checked && listServices.SelectedItems != null)
						{
							for (int cntr = 0; cntr < listServices.SelectedItems.Count; cntr++)
							{
								servicesRequested.Add((VSP_EligibleItem) listServices.SelectedItems[cntr]);
							}
						}
						else
						{
							for (int cntr = 0; cntr < listServices.Items.Count; cntr++)
							{
								servicesRequested.Add((VSP_EligibleItem) listServices.Items[cntr]);
							}
						}

						VSP_Criteria_ServiceRequest criteria = new VSP_Criteria_ServiceRequest(this.chosenPatient, (VSP_Package) this.comboBenefit.SelectedItem, servicesRequested.ToArray());
						criteria.effectiveDate = effectiveDate.ToString("yyyy-MM-dd");

						VSP_ServiceRequest serviceRequestReply = NORMETOWebRequest.createVSPServiceRequest(this, this.getOfficePhoneID(), criteria);
						// A reply carrying a FaultException only shows the error; nothing is
						// saved.
						if (serviceRequestReply != null && serviceRequestReply.FaultException != null)
						{
							Logger.MessageBoxShow(Utils.getErrorString(serviceRequestReply.FaultException));
						}
						else
						{
							// The request is saved under the patient's account, and a clone taken
							// before the change lets updatePatient compare the old and new
							// patient. The new authorization number and expiration date go into
							// the insurance slot at insuranceIndex.
							this.admin.saveVSP_ServiceRequest(((NORMETOObject) this.patient).acctid, serviceRequestReply, DateTime.Now);
							Patient oldPatient = this.patient.Clone();
							this.patient.setPatientInsValue(Patient.ifields.auth_number, this.insuranceIndex, serviceRequestReply.vsrNumber);
							this.patient.setPatientInsValue(Patient.ifields.auth_expire_date, this.insuranceIndex, serviceRequestReply.expirationDate);
							admin.updatePatient(this.patient, oldPatient);

							// The reply is appended by copying into an array one element longer;
							// two existing requests give a three-element array with the new one at
							// index 2, and none gives a one-element array.
							VSP_ServiceRequest[] temp = new VSP_ServiceRequest[1];
							if (this.chosenPatientServiceRequests != null)
							{
								temp = new VSP_ServiceRequest[this.chosenPatientServiceRequests.Length +1];
								for (int j = 0; j < this.chosenPatientServiceRequests.Length; j++)
									temp[j] = this.chosenPatientServiceRequests[j];
							}
							temp[temp.Length - 1] = serviceRequestReply;
							this.chosenPatientServiceRequests = temp;
						}
					}

					// This check is separate from the create branch above, so it is evaluated
					// after that branch on every click.
					if (this.rbGetExistingAuth.Checked)
					{
						// Without a chosen patient, the member search runs first when no insurance
						// is known; here there is no break, so the last matching membership wins.
						if (this.chosenPatient == null)
						{
							if (this.chosenInsurance == null)
								this.btnShowVSP_MemberInfo_Click(sender, e);
							if (chosenInsurance != null)
							{
								foreach(VSP_Membership mem in chosenInsurance.memberships)
									if (frmVSP_Claim.areEqual(mem, this.patient))
										this.chosenPatient = mem;
							}
						}

						if (chosenInsurance == null || chosenPatient == null)
						{
							Logger.MessageBoxShow("VSP Membership for patient not found.");
							return;
						}
						// The fetched list replaces whatever chosenPatientServiceRequests held
						// before.
						this.chosenPatientServiceRequests = NORMETOWebRequest.getVSPServiceRequests(this, this.getOfficePhoneID(), this.chosenPatient, chosenInsurance);
					}
					else if (this.rbDeleteAuth.Checked)
					{
		
						// The request named by the combo box text is deleted; on success the list
						// is fetched again when both insurance and patient are known.
						if (NORMETOWebRequest.deleteVSPServiceRequest(this, this.getOfficePhoneID(), this.comboExistingAuth.Text))
						{
							Logger.MessageBoxShow(this.comboExistingAuth.Text + " deleted.");
							if (this.chosenInsurance != null && this.chosenPatient != null)
								this.chosenPatientServiceRequests = NORMETOWebRequest.getVSPServiceRequests(this, this.getOfficePhoneID(), this.chosenPatient, chosenInsurance);
						}
						// Whenever a list exists, the grid's DataSet and the combo box are emptied
						// before the reload below repopulates them.
						if (chosenPatientServiceRequests != null)
						{
							((DataSet) this.dgAuthorization.DataSource).Clear();
							this.comboExistingAuth.Items.Clear();
						}
					}

					// An empty or null list ends with the "No Authorizations found." message
					// instead of a reload.
					if (this.chosenPatientServiceRequests != null && this.chosenPatientServiceRequests.Length > 0)
					{
						loadPulledServiceRequests();
					}
					else
					{
						Logger.MessageBoxShow("No Authorizations found.");
					}

				}
				catch (ApplicationException apex)
				{
					if ("NoTokenByUser".Equals(apex.Message))
					{
					}
					else if ("NoShowMessage".Equals(apex.Message))
					{
					}
					else
						Logger.MessageBoxShow(apex);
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
			/// Builds a four-table DataSet from a list of service requests, numbering the requests
			/// 1, 2, 3 … in a running Index that links member, benefit, service and coverage rows.
			/// </summary>
			public virtual void FillGrid_VSP_Authorizations(VSP_ServiceRequest[] authorizationList)
			{
				if (this.dgAuthorization.DataSource != null)
					((System.Data.DataSet) this.dgAuthorization.DataSource).Clear();
				if (this.dgAuthorization.Columns.Count > 0)
					this.dgAuthorization.Columns.Clear();

				string errorString = string.Empty;

				DataTable memberTable = new DataTable("Member");
				DataTable authorBenefitTable = new DataTable("AuthorBenefit");
				DataTable servicesTable = new DataTable("Services");
				DataTable serviceGridTable = new DataTable("ServiceGrid");
				DataSet dataSet = new DataSet();
				dataSet.Tables.Add(memberTable);
				dataSet.Tables.Add(authorBenefitTable);
				dataSet.Tables.Add(servicesTable);
				dataSet.Tables.Add(serviceGridTable);

				memberTable.Columns.Add("Index");
				memberTable.Columns.Add("SubscriberID");//subscriberConsumerId
				memberTable.Columns.Add("SubscriberName");
				memberTable.Columns.Add("PatientName");
				memberTable.Columns.Add("ConsumerID");//patient.consumerId
				memberTable.Columns.Add("PatientRelation");

				authorBenefitTable.Columns.Add("Index");
				authorBenefitTable.Columns.Add("ConsumerID");
				authorBenefitTable.Columns.Add("PatientName");
				authorBenefitTable.Columns.Add("AuthorizationIdentifier");
				authorBenefitTable.Columns.Add("AuthorizationEffectiveDate");
				authorBenefitTable.Columns.Add("AuthorizationExpireDate");
				authorBenefitTable.Columns.Add("BenefitName");
				authorBenefitTable.Columns.Add("Services");

				servicesTable.Columns.Add("Index");
				servicesTable.Columns.Add("BenefitName");
				servicesTable.Columns.Add("ServiceName");
				servicesTable.Columns.Add("Availability");
				servicesTable.Columns.Add("NextAvailableDate");
				servicesTable.Columns.Add("ServiceStatus");

				serviceGridTable.Columns.Add("Index");
				serviceGridTable.Columns.Add("ConsumerID");
				serviceGridTable.Columns.Add("Type");
				serviceGridTable.Columns.Add("Name");
				serviceGridTable.Columns.Add("Description");
				serviceGridTable.Columns.Add("Amount");

				// Relations are added before any rows here, so each child row must find its parent
				// when added. For that reason the member row for an Index goes in before its
				// benefit, service and coverage rows.
				DataRelation relBenefits = new DataRelation("Benefits", memberTable.Columns["Index"], authorBenefitTable.Columns["Index"]);
				// The services relation uses BenefitName together with Index, so services attach
				// to the benefit of the same request even when two requests share a package name.
				DataRelation relServices = new DataRelation("Services", new DataColumn[] { authorBenefitTable.Columns["BenefitName"], authorBenefitTable.Columns["Index"]}, new DataColumn[] { servicesTable.Columns["BenefitName"],servicesTable.Columns["Index"]} );
				DataRelation relServiceGrid = new DataRelation("ServiceGrid", memberTable.Columns["Index"], serviceGridTable.Columns["Index"]);
				int patientNum = 0;
				dataSet.Relations.Add(relBenefits);
				dataSet.Relations.Add(relServices);
				dataSet.Relations.Add(relServiceGrid);

				if (authorizationList != null)
				{
					foreach  (VSP_ServiceRequest elg in authorizationList)
					{
						patientNum++;
						// Missing subscriber and consumer IDs are filled from the chosen
						// subscriber and patient, which changes the request objects passed in.
						if (string.IsNullOrEmpty(elg.patient.subscriberConsumerId))
							elg.patient.subscriberConsumerId =  this.chosenInsurance.getSubscriber().consumerId;
						if (string.IsNullOrEmpty(elg.patient.consumerId))
							elg.patient.consumerId = this.chosenPatient.consumerId;

						DataRow memberRow = memberTable.NewRow();
						memberRow["Index"] = patientNum;
						memberRow["SubscriberID"] = elg.patient.subscriberConsumerId;
						memberRow["SubscriberName"] = getFormattedName(elg.patient.subscriberName);
						memberRow["PatientName"] = getFormattedName(elg.patient.name);
						memberRow["ConsumerID"] = elg.patient.consumerId;
						memberRow["PatientRelation"] = elg.patient.relationToSubscriber;
						// Any exception from adding the member row is ignored and the loop
						// continues.
						try { memberTable.Rows.Add(memberRow); } 
						catch (Exception) { }
						DataRow authorBenefitRow = authorBenefitTable.NewRow();
						authorBenefitRow["Index"] = patientNum;
						authorBenefitRow["AuthorizationIdentifier"] = elg.vsrNumber;
						authorBenefitRow["AuthorizationEffectiveDate"] = elg.effectiveDate;
						authorBenefitRow["AuthorizationExpireDate"] = elg.expirationDate;
						authorBenefitRow["PatientName"] = getFormattedName(elg.patient.name);
						authorBenefitRow["BenefitName"] = elg.productPackageName;
						authorBenefitRow["Services"] = "";
						// The services summary is built only when there are more than one
						// authorized items. For example, Exam and Lens "Authorized" with Frame
						// "Denied" give "Exam,Lens"; the status check ignores case.
						if (elg.appliedEligibility != null && elg.appliedEligibility.authorizedItems != null && elg.appliedEligibility.authorizedItems.Length > 1)
						{
							List<string> services = new List<string>();
							foreach (VSP_AuthorizedItem authorized in elg.appliedEligibility.authorizedItems)
							{
								if ("Authorized".Equals(authorized.status, StringComparison.InvariantCultureIgnoreCase))
									services.Add(authorized.name);
							}
							if (services.Count > 0)
								authorBenefitRow["Services"] = string.Join(",", services);
						}
						authorBenefitTable.Rows.Add(authorBenefitRow);

						VSP_AppliedEligibility  appliedEligibility   = elg.appliedEligibility;
						if (appliedEligibility != null )
						{
							if (appliedEligibility.authorizedItems != null)
							{
								// Every authorized item becomes a services row, whatever its
								// status.
								foreach	(VSP_AuthorizedItem authorizedItem	in	appliedEligibility.authorizedItems)
								{
									DataRow serviceRow = servicesTable.NewRow();
									serviceRow["Index"] = patientNum;
									serviceRow["BenefitName"] = elg.productPackageName;
									serviceRow["ServiceName"] = authorizedItem.name;
									serviceRow["Availability"] = authorizedItem.availability;
									serviceRow["NextAvailableDate"] = authorizedItem.nextAvailableDate;
									serviceRow["ServiceStatus"] = authorizedItem.status;
									servicesTable.Rows.Add(serviceRow);
								}
							}
						}
						// Copays, allowances and lens enhancements share the grid table and are
						// told apart by Type. Allowance and lens names join type and criteria with
						// a space, and the lens Amount holds the coverageDescription text.
						if (elg.coverage != null)
						{
							if (elg.coverage.copaySummary != null)
							{
								foreach(Vsp_Coverage_Copay copay in elg.coverage.copaySummary)
								{
									DataRow gridRow = serviceGridTable.NewRow();
									gridRow["Index"] = patientNum;
									gridRow["ConsumerID"] = elg.patient.consumerId;
									gridRow["Type"] = "Copay";
									gridRow["Name"] = copay.type;
									gridRow["Description"] = copay.description;
									gridRow["Amount"] = copay.amount.ToString();
									serviceGridTable.Rows.Add(gridRow);
								}
							}
							if (elg.coverage.allowanceSummary != null)
							{
								foreach(Vsp_Coverage_Allowance allowance in elg.coverage.allowanceSummary)
								{
									DataRow gridRow = serviceGridTable.NewRow();
									gridRow["Index"] = patientNum;
									gridRow["ConsumerID"] = elg.patient.consumerId;
									gridRow["Type"] = "Allowance";
									gridRow["Name"] = allowance.type + " " + allowance.criteria;
									gridRow["Description"] = allowance.description;
									gridRow["Amount"] = allowance.amount.ToString();
									serviceGridTable.Rows.Add(gridRow);
								}
							}
							if (elg.coverage.lensEnhancementSummary != null)
							{
								foreach(Vsp_Coverage_LensEnhancement lensEnhancement in elg.coverage.lensEnhancementSummary)
								{
									DataRow gridRow = serviceGridTable.NewRow();
									gridRow["Index"] = patientNum;
									gridRow["ConsumerID"] = elg.patient.consumerId;
									gridRow["Type"] = "LensOption";
									gridRow["Name"] = lensEnhancement.type + " " + lensEnhancement.criteria;
									gridRow["Description"] = lensEnhancement.description;
									gridRow["Amount"] = lensEnhancement.coverageDescription;
									serviceGridTable.Rows.Add(gridRow);
								}
							}
						}
					}
				}

				// patientReports gets its columns but no rows in this method.
				patientReports = new DataTable();
				patientReports.Columns.Add("PatientCoverageReport");
				patientReports.Columns.Add("PatientHistoryReport");
				patientReports.Columns.Add("PatientRecordReport");
				patientReports.Columns.Add("WellVisionSavingsStatement");
				patientReports.Columns.Add("AuthorizeMember");

				// The AuthorBenefit rows are shown, and their first column, Index, is hidden.
				dgAuthorization.DataSource = dataSet;
				dgAuthorization.DataMember = "AuthorBenefit";
				dgAuthorization.Columns[0].Visible = false;

				// Unlike AuthorizationFillGrid, this method appends all four report link columns
				// without checking for reports.
				DataGridViewLinkColumn reportColumn = new DataGridViewLinkColumn();
				dgAuthorization.Columns.Add(reportColumn);
				reportColumn.HeaderText = "Patient Record Report";
				reportColumn.DataPropertyName = "PatientRecordReport";
				reportColumn.UseColumnTextForLinkValue = true;
				reportColumn.Text= "View";
				reportColumn.LinkBehavior = LinkBehavior.AlwaysUnderline;
				reportColumn.LinkColor = System.Drawing.Color.Black;
				reportColumn.VisitedLinkColor = System.Drawing.Color.Black;

				DataGridViewLinkColumn reportColumn1 = (DataGridViewLinkColumn) reportColumn.Clone();
				reportColumn1.HeaderText = "Patient Coverage Report";
				reportColumn1.DataPropertyName = "PatientCoverageReport";
				dgAuthorization.Columns.Insert(dgAuthorization.ColumnCount, reportColumn1);

				DataGridViewLinkColumn reportColumn2 = (DataGridViewLinkColumn) reportColumn.Clone();
				reportColumn2.HeaderText = "Patient History Report";
				reportColumn2.DataPropertyName = "PatientHistoryReport";
				dgAuthorization.Columns.Insert(dgAuthorization.ColumnCount, reportColumn2);

				DataGridViewLinkColumn reportColumn3 = (DataGridViewLinkColumn) reportColumn.Clone();
				reportColumn3.HeaderText = "WellVision Savings Statement";
				reportColumn3.DataPropertyName = "WellVisionSavingsStatement";
				dgAuthorization.Columns.Insert(dgAuthorization.ColumnCount, reportColumn3);
			}

	}
}
