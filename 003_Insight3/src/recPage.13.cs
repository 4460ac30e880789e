using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System;

using Callaren;
using ZendeNo;
using NORMETO_Interface;

using normeto.libs;
using Utilities = normeto.opti.utilities.Utilities;

using normeto.opti.utilities;

using normeto.opti.eyecarrot;
using Patient = normeto.libs.Patient;


using static normeto.word.ExportToWord;
using Point = System.Drawing.Point;
using VelteRix;


using System.Windows.Controls.Primitives;
using normeto.opti.allscript;
using normeto.opti.cooldoc;


namespace Insight3 {
	public partial class recPage : Callaren.mainPage_win, I_AuditLog_Control, IRecPage {


		private void displaySpecRXOld(string xml) {
			// Old values are cleared first so fields missing from this xml do not keep earlier
			// values.
			normeto.libs.NORMETOAdmin.clear(oldgbSP, true);
			int[] ids = MedComp.getIntsFromXML(xml);
			for(int i = 0; i < ids.Length; i++)
				MedComp.setOSPValue(ids[i], CNIcomponent.getStrFromXML(xml, ids[i] + "" ), oldgbSP);
		}

		private void displayTabEdit(object sender, EventArgs e) {
			int tabIndex = tabControl1.SelectedIndex;

			if(tabIndex == -1) return;

			// names is indexed in step with tabControl1's pages.
			textBox1.Text = names[tabIndex].name;
			textBox2.Text = names[tabIndex].sc_name;
			checkBox1.Checked = names[tabIndex].show_old;
			checkBox2.Checked = names[tabIndex].show_scs;
			chkSummaryTab.Checked = names[tabIndex].summaryTab;
		}

		/// <summary>
		/// Builds the record's tabs from a template (the one in use when templateid is null):
		/// reads its tabs (names), fields, pick-lists and field places, makes one tab page a tab
		/// (the designer's Prescription and ARRA pages for those tabs, the Drug tab becoming
		/// tp_drug) with its history button below, and adds the fields: to every tab when all tabs
		/// load at once (and in edit mode or read-only), otherwise to the first tab only, the others
		/// as they are chosen. In edit mode the template is read without the ARRA tab.
		/// </summary>
		private void generateFromINI(string templateid) {
			if(string.IsNullOrEmpty(templateid)) templateid = admin.getCurrentTemplateID();
			savetemplatid = templateid;
			NORMETOAdmin.MedRecDataType type = Utilities.recPage_edit_mode ? NORMETOAdmin.MedRecDataType.Edit : NORMETOAdmin.MedRecDataType.All;
			MedRecTemplate template = admin.getTemplate(type, templateid);
			names = template.names == null ? new RecTabPage[0] : template.RecTabPageArray;
			fields = template.FieldArray;
			f9s = template.f9s == null ? new F9s[0] : template.F9sArray;
			pages = template.pages == null ? new FieldPage[0] : template.FieldPageArray;

			// With the ARRA template's tab appended (All), the last tab is the ARRA page.
			string arraName = null;
			if(type == NORMETOAdmin.MedRecDataType.All) {
				MedRecTemplate arra = admin.getTemplate(NORMETOAdmin.MedRecDataType.Arra, templateid);
				if(arra != null && arra.names != null && arra.names.Count > 0) arraName = arra.names[0].name;
			}

			tabControl1.Selecting -= tabControl1_Selecting;
			tabControl1.TabPages.Clear();
			panel3.Controls.Clear();
			contM = new ContextMenu[names.Length];
			if(prevTabLoaded == null) prevTabLoaded = new List<int>();
			prevTabLoaded.Clear();
			controlsToAdd = null;
			tp_drug = null;
			bool allAtOnce = LoadAllTabs || Utilities.recPage_edit_mode || readOnly;
			TabPage[] newtps = new TabPage[names.Length];
			for(int i = 0; i < names.Length; i++) {
				TabPage tp;
				if(names[i].pres) tp = tp_pers;
				else if(arraName != null && i == names.Length - 1 && string.Equals(names[i].name, arraName)) tp = tp_arra;
				else {
					tp = new TabPage();
					tp.AutoScroll = true;
					tp.MouseDown += new MouseEventHandler(MouseDown_TabPage);
					if(names[i].drug && tp_drug == null) tp_drug = tp;
				}
				tp.Text = names[i].name;
				if(allAtOnce) tp.SuspendLayout();
				newtps[i] = tp;
			}
			tabControl1.TabPages.AddRange(newtps);
			tabControl1.Selecting += tabControl1_Selecting;
			for(int i = 0; i < names.Length; i++)
				addHistoryButton(string.IsNullOrEmpty(names[i].sc_name) ? names[i].name : names[i].sc_name);

			if(names.Length == 0) return;
			if(allAtOnce)
				addFields(fields, f9s, pages, 0, newtps, names);
			else {
				int first = Math.Max(0, tabControl1.SelectedIndex);
				addFields(fields, f9s, pages, first, null, null);
			}
		}

		private Employee[] getAllDrs() {
			// Only active doctors, ordered by last name and then first name.
			return allemps.Where(x => x.active && x.doctor).OrderBy(x => x.last).ThenBy(x => x.first).ToArray();
		}

		/// <summary>The dates of the records listed in the visit dropdown, newest first.</summary>
		private class ds {
			public List<DateTime?> list;
		}

		private void displayToday() {

			ds d = new ds();
			currMc = null; // We're setting the current MedRec to null, because this is a new one
			currMcrx = null; // We're setting the current MedRecRX to null, because this is a new one
			initialMcFiColl = null;  // a null fi list
			mcFiColl = null; // a null fi list
			loading = true;

			if(LensFerry) {
				//load in default order tabs
				string[][] defaults = admin.readCLOrderDefaults();
				clOrderPanel1.Visible = true;
				clOrderPanel1.expDate.Value = getMedRecDate().Value.AddYears(1);  //default Expiration date
				clOrderPanel1.setCB(defaults[0]);//set default order rows
			}
			else
				clOrderPanel1.Visible = false;

			initialLoadingOfPageNoLinking = true;
			// "No Doctor Assigned" takes index 0, so doctors start at index 1. A count of 2 later
			// means there is exactly one active doctor.
			providerCmbBx.Items.Add("No Doctor Assigned");
			drs = getAllDrs();
			if(NORMETOArray.NotNullOrEmpty(drs)) {
				providerCmbBx.Items.AddRange(drs);
			}
			AuditLog_RecordAction.AddWrapper aiwr = null;
			top_name.Text = admin.getPatientName(acctid, out aiwr);
			if(!readOnly)
				AuditLog_RecordAction.convertAndAdd2(aiwr, NORMETOAdmin.DataActionType.View, "Displaying", null);

			if(!editDate.HasValue) editDate = DateTime.Now;
			mrStartDateTimeTB.Text = NORMETOAdmin.displayDate(editDate, "MM/dd/yyyy h:mm tt");



			EventHandler EH_bottomCM = bottomCM;



			if(!readOnly || readOnly && readOnlyNum != 0) {
				comps = admin.getMedComp(acctid, out alAddWrapComps);

				mcExpandos = new List<object>();
				if(NORMETOArray.NotNullOrEmpty(comps)) {
					foreach(MedComp mc in comps) {
						mcExpandos.Add(new MedCompExpando(this, mc));
					}
				}
			}


			d.list = new List<DateTime?>();
			List<string> titles = new List<string>();



			if(!readOnly || readOnly && readOnlyNum != 0 && NORMETOArray.NotNullOrEmpty(comps)) {
				// d.list and titles are filled in step, index for index. A title is the doctor's
				// initials followed by the record's tab names separated by spaces.
				for(int x = 0; x < comps.Length; x++) {
					d.list.Add(comps[x].startDateTime);
					string[] tabs = comps[x].getTabs();
					StringBuilder sb = new StringBuilder();
					if(comps[x].empid != 0)
						sb.Append(getEmpInitials(comps[x].empid) + " ");

					if(NORMETOArray.NotNullOrEmpty(tabs)) {
						for(int y = 0; y < tabs.Length; y++) {
							if(y != 0) sb.Append(' ');
							sb.Append(tabs[y]);
						}
					}
					titles.Add(sb.ToString());
				}
			}
			aiwr = null;

			if(!readOnly || readOnly && readOnlyNum != 0)
				compsRX = admin.getMedCompRX(acctid, out aiwr); // I am pulling the current MedrecRX

			if(AuditLog_Status.auditLogIsEnabled() && !readOnly)
				AuditLog_RecordAction.convertAndAdd(aiwr, NORMETOAdmin.DataActionType.View,
							       "Displaying MedCompRX Spectacle and Contact Lens prescription", null, null);

			bool found = false;
			string templateid = null;

			// If several records fall on the edit day, the last one's template id wins.
			if((!readOnly || readOnly && readOnlyNum != 0) && NORMETOArray.NotNullOrEmpty(comps))
				for(int x = 0; x < comps.Length; x++)
					if(comps[x] != null)
						if(comps[x].startDateTime.HasValue
							&& comps[x].startDateTime.Value.Date.ToString() == editDate.Value.Date.ToString())
							templateid = comps[x].templateid;



			generateFromINI(templateid);

			FamilyHistoryUpdatedEventArgs fa = FamilyHistoryUpdatedEventArgs.Empty;
			int arrayLength = names.Length;
			// One save flag per tab, sized after generateFromINI. The flags are copied into
			// names[i].save once loading is done.
			bool[] flagArray = new bool[arrayLength];

			List<MedComp> oldones = new List<MedComp>();
			bool fromWeb = false;

			if(!getComp().hideMedRecComplete) { initalComplete = getComp().defaultMedRecComplete; }

			// In read-only mode with a given record, only that record is shown and no history
			// menus are built.
			if(readOnly && mc != null) {
				setCurrentMedRec(mc, ref found, ref flagArray, ref fa);
			}
			else if((!readOnly || readOnly && readOnlyNum != 0) && NORMETOArray.NotNullOrEmpty(comps)) {

				// A record dated on the edit day becomes the live record. Every other record feeds
				// the history menus and the old-values pass.
				for(int x = 0; x < comps.Length; x++) {
					DateTime dt = comps[x].startDateTime.Value;
					// Medrec equals the live medrec


					if(dt.Year.Equals(editDate.Value.Year) &&
					   dt.Month.Equals(editDate.Value.Month) &&
					   dt.Day.Equals(editDate.Value.Day)) {

						setCurrentMedRec(comps[x], ref found, ref flagArray, ref fa);
						fromWeb = comps[x].isFromWeb();
					}
					else {
						// Summary tabs list every older exam in their history menu, even exams
						// that never used that tab.
						List<string> xTabs = new List<string>();
						xTabs.AddRange(comps[x].getTabs());
						for(int i = 0; i < names.Length; i++)
							if(names[i].summaryTab && !xTabs.Contains(names[i].name)) xTabs.Add(names[i].name);

						for(int t = 0; t < xTabs.Count(); t++) {
							string si = xTabs[t];
							bool customTab = true;

							// A null tab name is compared as "" so it can match neither names nor
							// a menu Tag by accident of null.
							if(si == null) si = "";
							for(int j = 0; j < names.Length; j++) {
								if(string.Equals(names[j].name,
										 si)) {
									customTab = false;

#pragma warning disable CS0618 // Type or member is obsolete
									MenuItem mim = new MenuItem((comps[x].ToString() + " " +
															       getEmpInitials(comps[x].empid)), EH_bottomCM);
									mim.Tag = new MedRecDataPointer(comps[x].ToString() + " " + getEmpInitials(comps[x].empid), comps[x].startDateTime);

									contM[j].MenuItems.Add(mim);

									break;
								}
							}

							// A tab missing from names may still have a history menu. Such menus
							// are matched by their Tag, which holds the tab name.
							if(customTab) {
								for(int j = 0; j < contM.Length; j++) {
									if(contM[j].Tag.Equals(si)) {
										customTab = false;

										MenuItem mim = new MenuItem((comps[x].ToString() + " " + getEmpInitials(comps[x].empid)),
															       EH_bottomCM);
										mim.Tag = new MedRecDataPointer(comps[x].ToString() + " " + getEmpInitials(comps[x].empid), comps[x].startDateTime);

										contM[j].MenuItems.Add(mim);

										break;
									}
								}
							}

							if(company.keepOldTemplates && customTab) {
								// Build a new button
								addHistoryButton(si);
								// Next build a new menu item
								MenuItem mim = new MenuItem((comps[x].ToString() + " " + getEmpInitials(comps[x].empid)),
													       EH_bottomCM);
								mim.Tag = comps[x].startDateTime;
								// The item goes into the last menu, which has to be the one
								// addHistoryButton just appended. Its Tag is the bare start time,
								// not a MedRecDataPointer.
								contM[contM.Length - 1].MenuItems.Add(mim);


							}
						}
						oldones.Add(comps[x]);

					}

					// The family history from the first record in comps replaces fa whenever that
					// field is present, even if a same-day record set fa earlier in this loop.
					if(x == 0) {


						string familyHist = CNIcomponent.getStrFromXML(comps[x].xml, (-76).ToString());
						// this works in situ to pass (or not pass) a family history...
						if(familyHist != null)
							fa = new FamilyHistoryUpdatedEventArgs(new FamilyHistory(familyHist), comps[x]);
					}

				}
			}

			if(oldones.Count() != 0) addTextValuesToNewPage(null, false, null, oldones);

			// When no live record was found, completion tracking starts from empty field-info
			// collections.
			if(!readOnly)
				if(mcFiColl == null) {
					initialMcFiColl = new MedComp_FieldInfo_Collection(); // a blank fi list
					mcFiColl = new MedComp_FieldInfo_Collection(); // a blank fi list
					setMedCompFieldInfoToControls(mcFiColl);
				}

			//1/8/1: Completed event handlers are added here, because we always want the linker to have registered things_changed before they
			//click complete
			if(!getComp().hideMedRecComplete) {

				this.mcsCompleteCB.Enabled = !readOnly;

				// The handler is detached while Checked is set in code, so loading does not count
				// as a user change. The end-time controls below follow the same pattern.
				this.mcsCompleteCB.CheckedChanged -= mcsCompleteCB_CheckedChanged;
				this.mcsCompleteCB.Checked = initalComplete;
				complete = initalComplete;
				colorCompleteCB();
				this.mcsCompleteCB.CheckedChanged += mcsCompleteCB_CheckedChanged;
			}

			//3/14/13:  Dont tamper with the end date time if we don't rewrite it
			endDateTime = initialEndDateTime;

			//1/9/13 we may have different end date time values than what is displayed.
			mrEndDateTimeCB.CheckedChanged -= mrEndDateTimeCB_CheckedChanged;
			mrEndDateTimeCB.Checked = endDateTime.HasValue;
			mrEndDateTimePicker.Enabled = !readOnly && endDateTime.HasValue;
			mrEndDateTimeCB.CheckedChanged += mrEndDateTimeCB_CheckedChanged;

			mrEndDateTimePicker.ValueChanged -= mrEndDateTimePicker_ValueChanged;
			if(endDateTime.HasValue) mrEndDateTimePicker.Value = endDateTime.Value;
			else if(!readOnly && editDate.HasValue) mrEndDateTimePicker.Value = editDate.Value.AddMinutes(15.0);
			mrEndDateTimePicker.ValueChanged += mrEndDateTimePicker_ValueChanged;

			// 2/13/13 End Date TIme related fixes

			//and then we bring the blank screen forward
			panel3.SendToBack();


			// A new exam, or one that came from the web, imports the last exam into tabs marked
			// show_old. It may then be locked until a record is created.
			if((!readOnly || readOnly && readOnlyNum != 0) && (!found || fromWeb)) { // 'found' is true when the mc I am displaying exists

				int i;
				for(i = 0; i < names.Length; i++) if(names[i].show_old) importLastExam(tabControl1.TabPages[i], 0, -1);




				//3.9.6: If the medrec is from the web (or filled out on the proviewer), and we are disabling fields because of setting or whatnot,
				//not disable
				//the field.
				//11/28/15: If the editing user has an empid of 99999, then we don't disable anything--we do need the RFP and provider filled out to do an import
				//but we want to prevent them from only importing things from a live med rec.  I think the old way of filling out the RFP and importing still doesn't
				//work when you're not an admin, but it's still better this way because now admins can correct mistakes if someone else makes them.
				if((!normeto.opti.utilities.Utilities.recPage_edit_mode && company.reqButtNewMedRec && !fromWeb) || (admin.currentEmp != null && admin.currentEmp.empid == 99999)) {
					disabled = true;

					normeto.libs.NORMETOAdmin.set_enableAll(tabControl1, false);
					btnCreateMedRec.Visible = true;

					if(admin.currentEmp != null && admin.currentEmp.empid == 99999) btnCreateMedRec.Visible = false;
				}
				// The default reason for visit is applied only when the fields were not locked.
				if(!disabled && company.defaultRFP != 0) setProcedure(company.defaultRFP);


				// A new exam always starts unchecked, whatever the company default.
				if(!getComp().reqButtNewMedRec && !getComp().hideMedRecComplete) {

					this.mcsCompleteCB.Enabled = !readOnly;

					this.mcsCompleteCB.CheckedChanged -= mcsCompleteCB_CheckedChanged;
					this.mcsCompleteCB.Checked = false;
					colorCompleteCB();
					this.mcsCompleteCB.CheckedChanged += mcsCompleteCB_CheckedChanged;
				}

				mrEndDateTimeCB.CheckedChanged -= mrEndDateTimeCB_CheckedChanged;
				// A new exam starts with no end time, but the picker stays enabled.
				mrEndDateTimeCB.Checked = false; //1/9/13 we lose our end date time if we were to edit the open medrec..we need to carry it around
				mrEndDateTimePicker.Enabled = !readOnly;
				mrEndDateTimeCB.CheckedChanged += mrEndDateTimeCB_CheckedChanged;

				if(!readOnly && editDate.HasValue) {
					mrEndDateTimePicker.ValueChanged -= mrEndDateTimePicker_ValueChanged;
					mrEndDateTimePicker.Value = editDate.Value.AddMinutes(15.0); //3/14/13 changed from 20 minutes to 15 to follow calendar appt examples.
					mrEndDateTimePicker.ValueChanged += mrEndDateTimePicker_ValueChanged;
				}
			}

			int presIndex = -1;
			// presIndex is -1 when no tab is the prescription tab. Every later use is guarded by
			// that check.
			for(int i = 0; i < names.Length; i++) { if(names[i].pres) { presIndex = i; break; } }

			//codeComment:read from DB Section
			// We are going to populate the Spectacle RX and Contact RX here the RX tabs
			bool foo = false;
			editSPxml = "";
			editCLxml = "";

			alAddWrapMcrx = null;
			bool rxauditlog = AuditLog_Status.auditLogIsEnabled();

			if(CrystalGUI.isVision()) {
				if((!readOnly || readOnly && readOnlyNum != 0) && NORMETOArray.NotNullOrEmpty(compsRX)) {
					for(int x = 0; x < compsRX.Length; x++) {
						MedComp tmc = compsRX[x];
						// Today's RX becomes the live one. Its SP and CL sections are edited, and
						// the older ones only go to history.
						DateTime tdt = tmc.startDateTime.Value.Date;
						// this needs to check whether this is today's MEDRECRX
						if(tdt.Equals(editDate.Value.Date)) {
							// we found the live rx
							currMcrx = compsRX[x];
							todayDisplayRX = compsRX[x].xml;
							todayEmpid = compsRX[x].empid;
							//col read from db
							editSPxml = CNIcomponent.getStrFromXML(compsRX[x].xml, "SP");

						//tabname verything
						for (int u = 0; u < tcSP.TabPages.Count; u++) {
			                    // Tab captions are stored as tabName0, tabName1 and so on. A
			                    // missing or empty value keeps the default caption.
			                    string newname = CNIcomponent.getStrFromXML(editSPxml, "tabName" + u);
			                    if(newname != null && !newname.Equals("")) {
			                        tcSP.TabPages[u].Text = newname;
			                    }
			                }

							editCLxml = CNIcomponent.getStrFromXML(compsRX[x].xml, "CL");

							initialclxml = editCLxml;

							if(rxauditlog) {
								AuditLog_RecordAction tempAudAction =
									new AuditLog_RecordAction(acctid, null, false, null, compsRX[x].startDateTime,
												      "mcrx", 0, null, NORMETOAdmin.DataType.MedCompRx,
												      NORMETOAdmin.DataViewType.None,
												      NORMETOAdmin.DataActionType.Update, false, null, null, null);
								this.alAddWrapMcrx = new AuditLog_RecordAction.AddWrapper(tempAudAction);
							}
							//tabname verything
							for (int u = 0; u < tcCL.TabPages.Count; u++) {
			                    string newname = CNIcomponent.getStrFromXML(editCLxml, "tabName" + u);
			                    if(newname != null && !newname.Equals("")) {
			                        tcCL.TabPages[u].Text = newname;
			                    }
			                }

							// The SP tab and the CL panel are redrawn only after editSPxml and
							// editCLxml hold today's values.
							tcSP_SelectedIndexChanged(null, null);
							reDrawCL(null, null);
							empid = compsRX[x].empid;
							foo = true;

							//set flag to save
							if(!(presIndex == -1)) flagArray[presIndex] = true;
						}
						else {
							// Older RXs show their first spectacle set (SP0) as read-only text and
							// add an entry to the prescription tab's menu.
							this.addTextValuesToRXNewPage(this.gbSPrx, CNIcomponent.getStrFromXML(compsRX[x].xml, "SP0"),
											  NORMETOAdmin.displayDate(compsRX[x].startDateTime), "sp");

#pragma warning disable CS0618 // Type or member is obsolete
							MenuItem mitem = new MenuItem((compsRX[x].ToString() + " " + getEmpInitials(compsRX[x].empid)),
												     EH_bottomCM);
							mitem.Tag = new MedRecDataPointer(compsRX[x].ToString()
												    + " " + getEmpInitials(compsRX[x].empid),
												    compsRX[x].startDateTime);
							if(!(presIndex == -1)) contM[presIndex].MenuItems.Add(mitem);


							bool addRXDateTime = false;

							// Dates are compared as full date-time strings. An RX is kept out of
							// the dropdown only when an exam has exactly the same start time.
							string rxDTStr = compsRX[x].startDateTime.ToString();
							for(int y = 0; y < comps.Length; y++) {
								if(string.Equals(rxDTStr, (comps[y].startDateTime.ToString()))) {
									addRXDateTime = true;
									break;
								}

							}
							//this is to add rx to mr list
							if(!addRXDateTime) {
								bool inserted = false;
								// d.list is expected newest first. The RX date goes in before the
								// first exam dated earlier than it. If an exam falls on the same
								// day, " RX" is added to that exam's title instead. Example: exams
								// on 03/10 and 01/05 plus an RX on 02/01 gives 03/10, 02/01 "RX",
								// 01/05.
								for(int y = 0; y < d.list.Count; y++) {
									int dateComparison =
										DateTime.Compare(d.list[y].Value.Date, compsRX[x].startDateTime.Value.Date);
									if(dateComparison == -1) {
										d.list.Insert(y, compsRX[x].startDateTime);
										titles.Insert(y, "RX");
										inserted = true;
										break;
									}
									else if(dateComparison == 0) {
										titles[y] = titles[y] + " RX";
										break;
									}
								} // eof y loop

								// An RX older than every exam goes to the end of the list.
								if(!inserted) {
									d.list.Add(compsRX[x].startDateTime);
									titles.Add("RX");
								}
							} // eof add rx to mr list
						}
					}
				}

				if((!readOnly || readOnly && readOnlyNum != 0) && !foo) reDrawCL(null, null);

			}


			// A history button whose menu is empty is disabled. panel3's controls are expected to
			// line up with contM.
			for(int i = 0; i < contM.Length; i++) if(contM[i].MenuItems.Count == 0) panel3.Controls[i].Enabled = false;

			setOldCLsSPs();


			for(int i = 0; i < names.Length; i++)
				names[i].save = flagArray[i];

			if(names[0].show_scs) btnShiftF8.Visible = true;
			if(!getComp().hideMedRecComplete) this.mcsCompleteCB.Visible = true;

			// Insert the specific doc choices
			List<Schedule> livemrlist = new List<Schedule>();
			// 2/11/12 codeComment: med recs can now have appt types assigned from schedPages.
			// of course, med recs not tied to schedules (walkins/adds, etc) won't have appt types
			if(company.addApptTypeToRecordDropdown) {
				if(sDefs == null) sDefs = admin.readSchedPageDefs();
				if(apptTypes.Count == 0) { apptTypes = ScheduleApptType.getScheduleApptTypes(sDefs).ToList(); }
				livemrlist = admin.getScheds(acctid, out aiwr).ToList();
			}

			for(int i = 0; i < d.list.Count; i++) {

				// Records dated today stay out of the dropdown, even if the edit date is another
				// day.
				if(d.list[i].HasValue && d.list[i].Value.Date == DateTime.Today) continue;

				string titleString = NORMETOAdmin.displayDate(d.list[i], "MM/dd/yyyy");

				if(livemrlist.Count > 0) {
					// If the patient had an appointment on that day, its type is added to the
					// title. The first match wins.
					Schedule bobSchedding = !d.list[i].HasValue ? null : livemrlist.Find(x => x.date.HasValue && x.date.Value.Date.Equals(d.list[i].Value.Date));

					if(bobSchedding != null) {
						ScheduleApptType sat = Schedule.getSchedApptType(apptTypes.ToArray(), bobSchedding.Typec);
						if(sat != null) {
							if(!string.IsNullOrEmpty(sat.text)) titleString += " " + sat.text;
						}
					}
				}

				// The entry reads like "03/10/2015 Comprehensive:JD Exam".
				var mrdp = new MedRecDataPointer(titleString + ":" + titles[i], d.list[i]);

				mrCmbBx.Items.Add(mrdp);
			}

			// The doctor is chosen in this order: the record's empid, then a zero when
			// setMedRecDocToZero is set, then the only doctor, then today's appointment, then the
			// logged-in doctor at access level 1, then the patient's "u" field.
			if(empid != -1 && empid != 0) setDoctor(empid);
			else if(getComp().setMedRecDocToZero) setDoctor(0);
			else if(providerCmbBx.Items.Count == 2) providerCmbBx.SelectedIndex = 1;
			else {

				Schedule schd = admin.getApptToday(acctid);
				if(schd != null) setDoctor(schd.empid);
				else {
					bool didit = false;
					if(admin.getSecurityAccess() == 1) {
						Employee emp = getEmpLoggedIn();
						if(emp != null && emp.doctor) {
							didit = true;
							setDoctor(emp.empid);
						}
					}
					if(!didit) {
						Patient pat = getPat(out aiwr);

						if(pat != null) setDoctor(pat.getIntValue("u"));
					}
				}
			}

			admin.outPutTime("  updating allergy ");
			updateDrugAllergy(this, null);

			admin.outPutTime("  updating drug ");
			updateDrugList(this, null);

			admin.outPutTime("  updating problem ");
			updateProblemList(this, null);

			admin.outPutTime("  updating family hist ");
			updateFamilyHistory(this, fa);

			// Linking stays off until the allergy, drug, problem and family history lists are
			// filled.
			initialLoadingOfPageNoLinking = false;


			// These codes are the baseline that later edits are compared against.
			currentBillList = getBillCodes();
			currentDiagList = getDiagCodes();

			loading = false;

			// With no live record, the freshly built page's xml becomes the starting snapshot.
			if((!readOnly || readOnly && readOnlyNum != 0) && !found) todayDisplayMR = getMedComp(null, false, false).xml;

		}

		bool? _rdxinstalled = null;
		bool rdxinstalled {
			get {
				// The sync flag is read once and cached for the page's life.
				if(!_rdxinstalled.HasValue) {
					if(sdefs == null) sdefs = admin.readSchedPageDefs();
					_rdxinstalled = CNIcomponent.getBoolFromXML(sdefs, "syncRDX");                   
				}
				return _rdxinstalled.Value;
			}
		}

		string _rdxfolder = null;
		string rdxfolder {
			get {
				if(_rdxfolder == null) {

					if(sdefs == null) sdefs = admin.readSchedPageDefs();
					_rdxfolder = CNIcomponent.getStrFromXML(sdefs, "RDX5");
					// An empty setting falls back to an rdx folder under the root directory.
					if(string.IsNullOrEmpty(_rdxfolder)) _rdxfolder = NORMETOAdmin.rootDir + "/rdx/";

					if(!Directory.Exists(_rdxfolder)) Directory.CreateDirectory(_rdxfolder);
					// The folder is created before the separator is added, and the returned path
					// always ends with one.
					if(!_rdxfolder.EndsWith("/") && !_rdxfolder.EndsWith("\\")) _rdxfolder += "/";
				}
				return _rdxfolder;
			}

		}

		private void setCurrentMedRec(MedComp mc, ref bool foundTodayInOldMedRecs,
					      ref bool[] flagArray, ref FamilyHistoryUpdatedEventArgs familyHistoryArgs) {

			currMc = mc; // We save the current MedRec

			//3/14/13 we have to change the edit date to today or it sets the time field back to the start of a segment.
			editDate = mc.startDateTime; // edit old med rec
			mrStartDateTimeTB.Text = NORMETOAdmin.displayDate(editDate, "MM/dd/yyyy h:mm tt");

			if(!getComp().hideMedRecComplete) {
				initalComplete = mc.complete;
			}

			initialEndDateTime = mc.endDateTime; //1/8/13 this is for complete purposes
			initialMcFiColl = mc.McFiColl; //this is a field level completion log of previous med rec version

			if(initialMcFiColl == null) {
				initialMcFiColl = new MedComp_FieldInfo_Collection(); // a blank fi list
				mcFiColl = new MedComp_FieldInfo_Collection(); // a blank fi list
			}
			else {
				// A clone keeps edits on mcFiColl from changing the initial log.
				mcFiColl = (MedComp_FieldInfo_Collection)initialMcFiColl.Clone(true);
			}

			//3/15/13: when you open up a med rec, you clobber the end date time control.
			mrEndDateTimeCB.CheckedChanged -= mrEndDateTimeCB_CheckedChanged;
			mrEndDateTimeCB.Checked = mc.endDateTime.HasValue;
			mrEndDateTimePicker.Enabled = !readOnly && mc.endDateTime.HasValue;
			mrEndDateTimeCB.CheckedChanged += mrEndDateTimeCB_CheckedChanged;

			mrEndDateTimePicker.ValueChanged -= mrEndDateTimePicker_ValueChanged;
			if(mc.endDateTime.HasValue) mrEndDateTimePicker.Value = mc.endDateTime.Value;
			else if(!readOnly && !mc.endDateTime.HasValue) mrEndDateTimePicker.Value = editDate.Value.AddMinutes(15.0);
			mrEndDateTimePicker.ValueChanged += mrEndDateTimePicker_ValueChanged;

			ignorePqrsPrompts = CNIcomponent.getBoolFromXML(mc.xml, "ignorePqrsPrompts");

			addendumData = mc.getAddendum();

			foundTodayInOldMedRecs = true; // found the open MedRec

			todayDisplayMR = mc.xml; // this is the xml of the medrec I am to edit

			//1/2/16: I put the template id if the med rec doc was from the web, so that we can display it.
			todayTemplateid = mc.templateid;
			// Records from the web turn linking on at once.
			if(mc.isFromWeb()) initialLoadingOfPageNoLinking = false;

			todayEmpid = mc.empid;


			addTextValuesToNewPage(mc, true, mcFiColl, null);

			empid = mc.empid;
			setProcedure(CNIcomponent.getIntFromXML(mc.xml, "rfbc"));
			already_added_to_rslip_rfp = CNIcomponent.getBoolFromXML(mc.xml, "rfbc_rslip");
			//problem, family hist, allergies, hpi, meds

			already_added_to_rslip_diag = CNIcomponent.getStrFromXML(mc.xml, "diag_rslip");
			already_added_to_rslip_bill = CNIcomponent.getStrFromXML(mc.xml, "bill_rslip");
			already_added_to_rslip_notes = CNIcomponent.getStrFromXML(mc.xml, "notes_rslip");

			if(already_added_to_rslip_notes == null)
				already_added_to_rslip_notes = "";


			string tpdrug = CNIcomponent.getStrFromXML(mc.xml, "drug_med_xml");

			// New-format drug xml is shown only when useNewDrugRX is on. Otherwise the legacy
			// fields below are read.
			if(tpdrug != null) {

				if(getComp().useNewDrugRX) {

					Control ctrl = findControl(-5, 0, null, getDrugTab(), null);
					var medList = ctrl as CNIMedList;
					if(medList != null) {
						medList.AcctID = acctid;
						ctrl.Text = tpdrug;
					}

				}
			}
			else {
				var cml = (CNIMedList)findControl(-5, 0, null, getDrugTab(), null);
				if(cml != null) {
					cml.AcctID = acctid;
					for(drugnum = 0; drugnum < 4; drugnum++) {

						// Each drug uses five field ids, starting at 43. For example, drug 1 reads
						// name 48, sig 49 and formulary 50.
						string drugName = CNIcomponent.getStrFromXML(mc.xml, (43 + (5 * drugnum)).ToString());
						if(!string.IsNullOrEmpty(drugName)) {
							string sig = CNIcomponent.getStrFromXML(mc.xml, (44 + (5 * drugnum)).ToString());
							if(string.IsNullOrEmpty(sig)) {
								sig = " "; // orderWrapper.createBasicOrder fails with null
							}
							string formulary = CNIcomponent.getStrFromXML(mc.xml, (45 + (5 * drugnum)).ToString());
							if(string.IsNullOrEmpty(formulary)) {
								formulary = " ";
							}
							cml.addOrder(orderWrapper.createBasicOrder(drugName, sig, formulary, mc.startDateTime.Value));
						}
					}
				}
			}

			// sts holds a count under "numst" and tab names under st0, st1 and so on. Each
			// matching tab is flagged to save.
			string sts = CNIcomponent.getStrFromXML(mc.xml, "sts");
			int sts_c = CNIcomponent.getIntFromXML(sts, "numst");
			for(int i = 0; i < sts_c; i++) {
				string sstab = CNIcomponent.getStrFromXML(sts, "st" + i);
				for(int j = 0; j < names.Length; j++) {
					if(string.Equals(names[j].name, sstab)) {
						flagArray[j] = true; // mark save
						break;
					}
				}
			}

			// Here the family history replaces the args only when it is non-empty.
			sts = CNIcomponent.getStrFromXML(mc.xml, (-76).ToString());
			if(!string.IsNullOrEmpty(sts))
				familyHistoryArgs = new FamilyHistoryUpdatedEventArgs(new FamilyHistory(sts), mc);

		}
	}
}
