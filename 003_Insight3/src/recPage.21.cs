using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.Interface;

namespace Insight3
{
	public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage
	{
		void init()
		{
			string[][] sP = admin.readSPDefaults();
			var tmp = new string[1][];
			tmp[0] = sP[0];
			if (sP.Length >= 15 && sP[14].Length >= 4)
			{
				tabPage10.Text = sP[14][0];
				tabPage11.Text = sP[14][1];
				tabPage12.Text = sP[14][2];
				tabPage13.Text = sP[14][3];
			}
			if (prevTabLoaded == null) prevTabLoaded = new List<int>();
			spnotes = tmp;
			if (normeto.opti.utilities.CrystalGUI.isVision()) changePerscriptionToCNITB(tp_pers);
			tabControl1.TabPages.Clear();
			tabControl1.DrawItem += new DrawItemEventHandler(DrawTopTabBox);
			EventHandler tbck = new EventHandler(top_click);
			tabControl1.GotFocus += tbck;
			tabControl1.SelectedIndexChanged += tbck;
			tabControl2.DrawItem += new DrawItemEventHandler(DrawBottomTabBox);
			EventHandler bbck = new EventHandler(bottom_click);
			tabControl2.SelectedIndexChanged += bbck;
			tabControl2.GotFocus += bbck;
			if (!readOnly)
			{
				if (mp != null && mh != null && mh is Control && !(mh as Control).IsDisposed && !(mh as Control).Disposing)
				{
					EHR_SettingsMI = new MenuItem("EHR Settings");
#if !MONO
					this.mp.SuspendLayout();
#endif
					MenuItem commandsMI = new MenuItem("Button Commands");
					EHR_SettingsMI.MenuItems.Add(commandsMI);
					MenuItem machsMI = new MenuItem("Import Machines");
					EHR_SettingsMI.MenuItems.Add(machsMI);
					MenuItem exportMI = new MenuItem("Export Webpage");
					EHR_SettingsMI.MenuItems.Add(exportMI);
					MenuItem recordsMI = new MenuItem("Record Information");
					EHR_SettingsMI.MenuItems.Add(recordsMI);

					#region page_options
					MenuItem pageOptionMI = new MenuItem("Page Options");
					EHR_SettingsMI.MenuItems.Add(pageOptionMI);
					MenuItem consolidate_meds = new MenuItem("Consolidate Medications/Allergies/Problems");
					consolidate_meds.Click += miConsolidate_Click;
					EHR_SettingsMI.MenuItems.Add(consolidate_meds);
					menuItem28 = new MenuItem();
					menuItem28.Text = "Autosave Every Min.";
					menuItem28.Checked = !normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.noAutoSave);
					menuItem28.Click += new EventHandler(autoSaveEveryMin);
					pageOptionMI.MenuItems.Add(menuItem28);
					#endregion

					#region commands
					menuItem16 = new MenuItem();
					menuItem16.Index = 1;
					menuItem16.Shortcut = Shortcut.ShiftF8;
					menuItem16.Text = "All F8 Keys";
					menuItem16.Click += new EventHandler(allF8_Click);
					commandsMI.MenuItems.Add(menuItem16);
					menuItem18 = new MenuItem();
					menuItem18.Shortcut = Shortcut.AltF8;
					menuItem18.Text = "Import from Last Time this Tab was Filled Out";
					menuItem18.Click += new EventHandler(importLastExam_Click);
					commandsMI.MenuItems.Add(menuItem18);
					menuItem31 = new MenuItem();
					menuItem31.Shortcut = Shortcut.AltF10;
					menuItem31.Text = "Import from Last Value [values can be from different dates]";
					menuItem31.Click += new EventHandler(importLastValue_Click);
					commandsMI.MenuItems.Add(menuItem31);
					MenuItem ilrv = new MenuItem();
					ilrv.Shortcut = Shortcut.AltF11;
					ilrv.Text = "Import from Last Record";
					ilrv.Click += new EventHandler(importLastRecordValue_Click);
					commandsMI.MenuItems.Add(ilrv);
					menuItem27 = new MenuItem();
					menuItem27.Text = "Place Time in Current Field";
					menuItem27.Click += new EventHandler(placeTime);
					menuItem27.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
					menuItem27.ShowShortcut = true;
					commandsMI.MenuItems.Add(menuItem27);
					MenuItem sMSWA = new MenuItem();
					sMSWA.Shortcut = Shortcut.Alt0;
					sMSWA.Text = "Send to Office Document";
					sMSWA.Click += new EventHandler(sendMSWord);
					commandsMI.MenuItems.Add(sMSWA);
					MenuItem sMSW = new MenuItem();
					sMSW.Shortcut = Shortcut.Alt1;
					sMSW.Text = "Send All to Office Document (1 for each prev visit)";
					sMSW.Click += new EventHandler(sendMSWord);
					commandsMI.MenuItems.Add(sMSW);
					MenuItem sMSW2 = new MenuItem();
					sMSW2.Shortcut = Shortcut.Alt2;
					sMSW2.Text = "Send Recursive to Office Document (if blank use prev value)";
					sMSW2.Click += new EventHandler(sendMSWord);
					commandsMI.MenuItems.Add(sMSW2);
					#endregion

					#region machine import
					importMachsMI = new List<MenuItem>();
					for (int n = 0; n < numMachines; n++)
					{
						MenuItem temp1 = new MenuItem();
						temp1.Shortcut = (Shortcut)(131121 + n);
						temp1.Text = "Import Machine " + (n + 1) + ": NA";
						temp1.Click += new EventHandler(importMachine);
						machsMI.MenuItems.Add(temp1);
						importMachsMI.Add(temp1);
					}
					for (int n = 0; n < importMachsMI.Count; n++)
					{
						MenuItem temp = importMachsMI[n];
						string set = string.Empty;
						if (n == 0) set = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Machine1);
						if (n == 1) set = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Machine2);
						if (n == 2) set = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Machine3);
						if (n == 3) set = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Machine4);
						if (n == 4) set = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Machine5);
						if (n == 5) set = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Machine6);
						if (n == 6) set = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Machine7);
						if (n == 7) set = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.machine8);
						if (!string.IsNullOrEmpty(set))
						{
							try
							{
								string[] s = set.Split(',');
								int i;
								if (int.TryParse(s[0], out i))
								{
									temp.Tag = new StringBuilder().Append(i).Append(",").Append(s[2]).ToString();
									temp.Text = "Import Machine " + (n + 1) + ": "
										+ s[1];
								}
							}
							catch (Exception e3)
							{
								normeto.opti.utilities.Logger.WriteError(e3);
							}
						}
					}
					#endregion

					#region export_webpage

					menuItem26 = new MenuItem();
					menuItem26.Text = "Export Medical History Webpage";
					menuItem26.Click += new EventHandler(saveMedHis);
					exportMI.MenuItems.Add(menuItem26);
					menuItem29 = new MenuItem();
					menuItem29.Text = "Export Medical History Webpage (method 2)";
					menuItem29.Click += new EventHandler(saveMedHis2);
					exportMI.MenuItems.Add(menuItem29);
					#endregion

					#region recordinformation
					deleteMedRecMI = new MenuItem();
					deleteMedRecMI.Text = "Delete Medical Record";
					deleteMedRecMI.Click += new EventHandler(deleteMedRec);
					recordsMI.MenuItems.Add(deleteMedRecMI);
					MenuItem dAddemdum = new MenuItem();
					dAddemdum.Text = "Delete Addendum";
					dAddemdum.Click += new EventHandler(deleteAddendum);
					recordsMI.MenuItems.Add(dAddemdum);
					changeDateMI = new MenuItem();
					changeDateMI.Text = "Change Medical Record Date";
					changeDateMI.Click += new EventHandler(changeDate);
					recordsMI.MenuItems.Add(changeDateMI);
					changeAcctidMI = new MenuItem();
					changeAcctidMI.Text = "Change Medical Record Patient";
					changeAcctidMI.Click += new EventHandler(changeAcctid);
					recordsMI.MenuItems.Add(changeAcctidMI);
					changeSaveTabsMI = new MenuItem();
					changeSaveTabsMI.Text = "Change Saved Medical Record Tabs";
					changeSaveTabsMI.Click += new EventHandler(changeSaveTabs);
					recordsMI.MenuItems.Add(changeSaveTabsMI);
					changeMedTemplateMI = new MenuItem();
					changeMedTemplateMI.Text = "Change Medical Record Template";
					changeMedTemplateMI.Click += new EventHandler(changeMedRecTemplate);
					recordsMI.MenuItems.Add(changeMedTemplateMI);
					menuItem30 = new MenuItem();
					menuItem30.Text = "Display Change Log";
					menuItem30.Click += new EventHandler(displayChangeLog);
					recordsMI.MenuItems.Add(menuItem30);
					MenuItem search = new MenuItem();
					search.Shortcut = Shortcut.CtrlF;
					search.Text = "Find in Current Field";
					search.Click += new EventHandler(search_Click);
					recordsMI.MenuItems.Add(search);
					#endregion

					menuItem21 = new MenuItem();
					menuItem21.Shortcut = Shortcut.F7;
					menuItem21.Text = "Show Fields for Procedure";
					menuItem21.Click += new EventHandler(showProc);
					pageOptionMI.MenuItems.Add(menuItem21);

					MenuItem highlite;
					highlite = new MenuItem();
					highlite.Text = "Abnormal Findings";
					highlitepast = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.highlitepast);
					if (highlitepast) highlite.Checked = true;
					highlite.Click += new EventHandler(highliteAbnormal_Click);
					highlite.Shortcut = Shortcut.F6;
					highlite.ShowShortcut = true;
					pageOptionMI.MenuItems.Add(highlite);

					if (admin.currentEmp != null && admin.currentEmp.getEditCDS())
					{
						clinicalDmi = new MenuItem();
						clinicalDmi.Text = "Clinical Decision Support";
						clinicalDmi.Click += new EventHandler(clinicalD);
						pageOptionMI.MenuItems.Add(clinicalDmi);
					}
					menuItem13 = new MenuItem();
					menuItem13.Shortcut = Shortcut.F5;
					menuItem13.Text = "Switch Med View";
					menuItem13.Click += new EventHandler(f5_click);
					pageOptionMI.MenuItems.Add(menuItem13);
					menuItem14 = new MenuItem();
					menuItem14.Shortcut = Shortcut.F12;
					menuItem14.Text = "Auto-History";
					menuItem14.Checked = !normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Hide_AutoHistory);
					menuItem14.Click += new EventHandler(f12_click);
					pageOptionMI.MenuItems.Add(menuItem14);
					menuItem19 = new MenuItem();
					menuItem19.Index = 6;
					menuItem19.Text = "Edit Records for Procedure";
					menuItem19.Click += new EventHandler(editRFBC);
					pageOptionMI.MenuItems.Add(menuItem19);
					selectAllMI = new MenuItem();
					selectAllMI.Text = "Select All on Focus";
					selectAllMI.Click += new EventHandler(selectAllFocus);
					selectAllMI.Checked = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Select_All_on_Focus) || normeto.opti.utilities.CrystalGUI.currentVersion == normeto.opti.utilities.CrystalGUI.Version.Opthamology;
					normeto.opti.utilities.Utilities.recPage_selectAll = selectAllMI.Checked;
					pageOptionMI.MenuItems.Add(selectAllMI);
					scrollF9mouseMI = new MenuItem();
					scrollF9mouseMI.Text = "Scroll F9 with Mouse";
					scrollF9mouseMI.Click += new EventHandler(scrollF9mouse);
					scrollF9mouseMI.Checked = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Scroll_F9_with_Mouse);
					normeto.opti.utilities.Utilities.recPage_scrollF9 = scrollF9mouseMI.Checked;
					if (!normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.noHideF9) && !getComp().rec_scroll_f9)
						pageOptionMI.MenuItems.Add(scrollF9mouseMI);

					displayToolTip = new MenuItem();
					displayToolTip.Text = "Display Tool Tip on Mouse Hover for Fields with Scroll Bars";
					displayToolTip.Click += new EventHandler(displayToolTipEh);
					displayToolTip.Checked = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Display_ToolTip);
					normeto.opti.utilities.Utilities.recPage_displaytt = displayToolTip.Checked;
					pageOptionMI.MenuItems.Add(displayToolTip);

					MenuItem displayCode = new MenuItem();
					displayCode.Text = "Display Code Value";
					displayCode.Click += new EventHandler(displayCodeEH);
					displayCode.Shortcut = Shortcut.CtrlQ;
					displayCode.ShowShortcut = true;
					pageOptionMI.MenuItems.Add(displayCode);

					MenuItem displayPos = new MenuItem();
					displayPos.Text = "Display Edit Field";
					displayPos.Click += new EventHandler(displayEditField);
					displayPos.Checked = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.edit_f);
					normeto.opti.utilities.Utilities.recPage_display_edit_field = displayPos.Checked;
					pageOptionMI.MenuItems.Add(displayPos);
					menuItemFixRXFormat = new MenuItem();
					menuItemFixRXFormat.Text = "Fix RX Format";
					menuItemFixRXFormat.Checked = !normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.noRXform);
					menuItemFixRXFormat.Tag = normeto.libs.IniSettings.Settings.noRXform;
					menuItemFixRXFormat.Click += new EventHandler(menuItemSetInINIFlip);
					pageOptionMI.MenuItems.Add(menuItemFixRXFormat);

					menuItemRoundRX = new MenuItem();
					menuItemRoundRX.Text = "Round RX values";
					menuItemRoundRX.Checked = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Records_RoundRX);
					menuItemRoundRX.Tag = normeto.libs.IniSettings.Settings.Records_RoundRX;
					menuItemRoundRX.Click += new EventHandler(menuItemSetInINI);
					menuItemRoundRX.Enabled = menuItemFixRXFormat.Checked;
					pageOptionMI.MenuItems.Add(menuItemRoundRX);

					menuItemQuickRX = new MenuItem();
					menuItemQuickRX.Text = "Quick RX [use direction pad]";
					menuItemQuickRX.Checked = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Records_QuickRX);
					menuItemQuickRX.Tag = normeto.libs.IniSettings.Settings.Records_QuickRX;
					menuItemQuickRX.Click += new EventHandler(menuItemSetInINI);
					pageOptionMI.MenuItems.Add(menuItemQuickRX);

					MenuItem menuItemLoadAllTabs = new MenuItem();
					menuItemLoadAllTabs.Text = "Load All Tabs";
					menuItemLoadAllTabs.Checked = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Records_Load_AllTabs);
					menuItemLoadAllTabs.Tag = normeto.libs.IniSettings.Settings.Records_Load_AllTabs;
					menuItemLoadAllTabs.Click += new EventHandler(menuItemSetInINI);
					pageOptionMI.MenuItems.Add(menuItemLoadAllTabs);
					if (menuItemLoadAllTabs.Checked) LoadAllTabs = true;
					loadonlyFilledFields = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Records_OldRecs_LoadFilledFields);

					MenuItem loadonlyFilledMenu = new MenuItem();
					loadonlyFilledMenu.Text = "Old Records - ONLY Display Previously Filled Fields";
					loadonlyFilledMenu.Checked = loadonlyFilledFields;
					loadonlyFilledMenu.Tag = normeto.libs.IniSettings.Settings.Records_OldRecs_LoadFilledFields;
					loadonlyFilledMenu.Click += new EventHandler(menuItemSetInINI);
					pageOptionMI.MenuItems.Add(loadonlyFilledMenu);

					menuItem15 = new MenuItem();
					menuItem15.Text = "Edit Medical Record Templates";
					menuItem15.Click += new EventHandler(menuItem15_Click);
					EHR_SettingsMI.MenuItems.Add(menuItem15);
					menuItem17 = new MenuItem();
					menuItem17.Index = 7;
					menuItem17.Text = "Close Without Saving";
					menuItem17.Click += new EventHandler(close_NoSave);
					EHR_SettingsMI.MenuItems.Add(menuItem17);

					externalData = new MenuItem();
					externalData.Text = "External Data";
					externalData.Click += new EventHandler(btnSummary_Click);
					EHR_SettingsMI.MenuItems.Add(externalData);


					clinicalNotesMi = new MenuItem();
					clinicalNotesMi.Text = "Clinical Notes";
					clinicalNotesMi.Click += new EventHandler(clinicalNotesMi_Click);
					EHR_SettingsMI.MenuItems.Add(clinicalNotesMi);

					ordersAndResultsMI = new MenuItem();
					ordersAndResultsMI.Text = "Lab Orders && Results";
					ordersAndResultsMI.Click += new EventHandler(ordersAndResultsMI_Click);
					EHR_SettingsMI.MenuItems.Add(ordersAndResultsMI);

					if (admin.currentEmp == null
						|| admin.currentEmp.getPrintRxandMedRec())
					{
						MenuItem printAllToPDFMI = new MenuItem();
						printAllToPDFMI.Text = "Export All Med Recs To Folder";
						printAllToPDFMI.Click += new EventHandler(printAllToPDF);
						EHR_SettingsMI.MenuItems.Add(printAllToPDFMI);
						MenuItem uploadAllToPDFMI = new MenuItem();
						uploadAllToPDFMI.Text = "Upload All Med Recs To Portal";
						uploadAllToPDFMI.Click += new EventHandler(uploadAllToPDF);
						EHR_SettingsMI.MenuItems.Add(uploadAllToPDFMI);
						printToPDFMI = new MenuItem();
						printToPDFMI.Text = "Print to PDF";
						printToPDFMI.Click += new EventHandler(printToPDF);
						EHR_SettingsMI.MenuItems.Add(printToPDFMI);
						printToPDFHideBlanksMI = new MenuItem();
						printToPDFHideBlanksMI.Text = "Print to PDF (remove blanks)";
						printToPDFHideBlanksMI.Click += new EventHandler(printToPDFHideBlanksMI_Click);
						EHR_SettingsMI.MenuItems.Add(printToPDFHideBlanksMI);
						printToPDFHideBlanksARRAMI = new MenuItem();
						printToPDFHideBlanksARRAMI.Text = "Print to PDF (remove blanks and ARRA)";
						printToPDFHideBlanksARRAMI.Click += new EventHandler(printToPDFHideBlanksMI_Click);
						EHR_SettingsMI.MenuItems.Add(printToPDFHideBlanksARRAMI);
						printToXPSMI = new MenuItem();
						printToXPSMI.Text = "Print to XPS";
						printToXPSMI.Click += new EventHandler(printToXPS);
						EHR_SettingsMI.MenuItems.Add(printToXPSMI);
						MenuItem printHeaderMI = new MenuItem();
						printHeaderMI.Text = "Print w/ Invoice Header";
						printHeaderMI.Click += new EventHandler(printHeader);
						EHR_SettingsMI.MenuItems.Add(printHeaderMI);
						MenuItem printlargelandscapeMI = new MenuItem();
						printlargelandscapeMI.Text = "Print Landscape (larger font)";
						printlargelandscapeMI.Click += new EventHandler(printLandscapeLarge_Click);
						EHR_SettingsMI.MenuItems.Add(printlargelandscapeMI);
						MenuItem printlargelandscapeheaderMI = new MenuItem();
						printlargelandscapeheaderMI.Text = "Print Landscape (larger font) w/ Header";
						printlargelandscapeheaderMI.Click += new EventHandler(printLandscapeLarge_Click);
						EHR_SettingsMI.MenuItems.Add(printlargelandscapeheaderMI);
						MenuItem F9insideMI = new MenuItem();
						F9insideMI.Text = "F9 Button Inside Box";
						F9insideMI.Click += new EventHandler(F9insideMI_Click);
						F9insideMI.Checked = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.F9_Inside);
						NORMETOListTextBox.alwaysInside = F9insideMI.Checked;
						pageOptionMI.MenuItems.Add(F9insideMI);
					}
					if (mh != null && mh is Control && !(mh as Control).IsDisposed && !(mh as Control).Disposing)
					{
						(mh as IMenuHolder).AddMenuItem(EHR_SettingsMI);
						// The page's own items in the main window's menus, removed again when the page closes.
						ppsMI = new MenuItem("Pages Per Sheet", new MenuItem[] { ppsOneMI = new MenuItem("1", ppsMI_Click), ppsTwoMI = new MenuItem("2", ppsMI_Click), ppsFourMI = new MenuItem("4", ppsMI_Click) });
						ppsMI_Click(null, null);
						jumpToFieldMI = new MenuItem("Jump to Field", jumpToFieldMI_Click);
						uploadSocCcdMI = new MenuItem("Upload Summary of Care CCD", uploadSocCcdMI_Click);
						mh.FindMenuItem(new List<String>(new String[] { "File", "Print Options" }))?.MenuItems.Add(ppsMI);
						mh.FindMenuItem(new List<String>(new String[] { "Support" }))?.MenuItems.Add(jumpToFieldMI);
						mh.FindMenuItem(new List<String>(new String[] { "Import / Export" }))?.MenuItems.Add(uploadSocCcdMI);
					}
				}
			}
			var coolDoc = admin.getCoolDoc(admin.getCurrentEmpid());
			#region Telehealth
			if (mh != null && mh is Control && !(mh as Control).IsDisposed && !(mh as Control).Disposing
				&& coolDoc != null)
			{
				teleMI = new MenuItem();
				teleMI.Text = "EyeCareLive";
				MenuItem ecl_login = new MenuItem();
				ecl_login.Text = "Login";
				ecl_login.Click += new EventHandler(ECL_Login_Click);
				teleMI.MenuItems.Add(ecl_login);
				MenuItem etl_sendPat = new MenuItem();
				etl_sendPat.Text = "Send Patient";
				etl_sendPat.Click += new EventHandler(ECL_SendPat_Click);
				teleMI.MenuItems.Add(etl_sendPat);
				MenuItem ecl_sendFiles = new MenuItem();
				ecl_sendFiles.Text = "View Files";
				ecl_sendFiles.Click += new EventHandler(ECL_GetPDF_Click);
				teleMI.MenuItems.Add(ecl_sendFiles);
				(mh as IMenuHolder).AddMenuItem(teleMI);
			}
			#endregion
			admin.outPutTime("  Loaded Menu Items");
			loadCLF9s();
			admin.outPutTime("  Loaded CL f9s");
			loadPatF9s();
			admin.outPutTime("  Loaded Pat f9s");
			displayToday();
			admin.outPutTime("  Loaded Today's Data");
#if !MONO
			if (mp != null) this.mp.ResumeLayout();
#endif
		}

		private void ECL_Login_Click(object sender, EventArgs e)
		{
			string[] comArr = new string[3] { "", "CP", "EyeCareLive - Login" };
			runButtonCommands(comArr);
		}

		private void ECL_SendPat_Click(object sender, EventArgs e)
		{
			string[] comArr = new string[3] { "", "CP", "EyeCareLive - Send Patient" };
			runButtonCommands(comArr);
		}

		private void ECL_GetPDF_Click(object sender, EventArgs e)
		{
			string[] comArr = new string[3] { "", "CP", "EyeCareLive - Get PDF" };
			runButtonCommands(comArr);

		}

		/// <summary>Sets the printing pages per sheet to the item chosen (none: as stored) and checks it.</summary>
		void ppsMI_Click(object sender, EventArgs e)
		{
			if (sender is MenuItem) normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.Printer_Pages_Per_Sheet, ((MenuItem)sender).Text);
			int pps = normeto.libs.NORMETOAdmin.getPrintingPagesPerSheet();
			ppsOneMI.Checked = pps == 1; ppsTwoMI.Checked = pps == 2; ppsFourMI.Checked = pps == 4;
		}

		void F9insideMI_Click(object sender, EventArgs e)
		{
			var mi = (MenuItem)sender;
			mi.Checked = !mi.Checked;
			NORMETOListTextBox.alwaysInside = mi.Checked;
			normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.F9_Inside, NORMETOListTextBox.alwaysInside);
		}
		void displayEditField(object sender, EventArgs e)
		{
			var mi = (MenuItem)sender;
			mi.Checked = !mi.Checked;
			normeto.opti.utilities.Utilities.recPage_display_edit_field = mi.Checked;
			normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.edit_f, mi.Checked);
		}
		void displayCodeEH(object sender, EventArgs e)
		{
			var current = NORMETOTextBox.current_focus;
			if (current != null && current.Focused)
			{
				string[] ss = normeto.opti.utilities.SelectableItem.getCodeArrayText(current);
				if (current.Name == "mc_" + ((int)(F9s.midcodes.SmartTextGroup)).ToString())
				{
					ss = normeto.opti.utilities.SelectableItem.getCodeArray(current as TextBox);
					if (ss == null || ss.Length == 0) return;
					for (int i = 0; i < ss.Length; i++)
						ss[i] += " [" + normeto.opti.utilities.SelectableItem.convertLang(ss[i]) + "]";
				}
				if (ss != null && ss.Length > 0)
				{
					ContextMenu cm = new ContextMenu();
					for (int i = 0; i < ss.Length; i++)
						cm.MenuItems.Add(ss[i]);
					cm.Show(current, new Point(0, current.Height));
				}
			}
		}
		void highliteAbnormal_Click(object sender, EventArgs e)
		{
			if (sender != null)
			{
				MenuItem mi = (MenuItem)sender;
				mi.Checked = !mi.Checked;
				highlitepast = mi.Checked;
				normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.highlitepast, highlitepast);
			}
			for (int j = 0; j < tabControl1.TabPages.Count; j++)
			{
				for (int i = 0; i < tabControl1.TabPages[j].Controls.Count; i++)
					if (tabControl1.TabPages[j].Controls[i] is NORMETOListTextBox)
					{
						NORMETOListTextBox cnit = (NORMETOListTextBox)tabControl1.TabPages[j].Controls[i];
						if (highlitepast && !string.IsNullOrEmpty(cnit.Text) && !cnit.Multiline
							&& ((object[][])cnit.f9s) != null && ((object[][])cnit.f9s).Length > 0
							&& ((object[][])cnit.f9s)[0].Length > 0
							&& ((object[][])cnit.f9s)[0][0] != null && ((object[][])cnit.f9s)[0][0].ToString() != cnit.Text)
							cnit.ForeColor = Color.Red;
						else cnit.ForeColor = Color.Black;
					}
					else if (tabControl1.TabPages[j].Controls[i] is NORMETOCheckBox)
					{
						if (highlitepast && ((CheckBox)tabControl1.TabPages[j].Controls[i]).Checked)
							tabControl1.TabPages[j].Controls[i].ForeColor = Color.Red;
						else tabControl1.TabPages[j].Controls[i].ForeColor = Color.Black;
					}
					else if (tabControl1.TabPages[j].Controls[i] is NORMETONumericUpDown)
					{
						if (highlitepast && tabControl1.TabPages[j].Controls[i].Tag is MedCompControlHelp
							&& ((MedCompControlHelp)tabControl1.TabPages[j].Controls[i].Tag).f8val != null
							&& !((((MedCompControlHelp)tabControl1.TabPages[j].Controls[i].Tag).f8val).ToString().Equals(tabControl1.TabPages[j].Controls[i].Text)))
							tabControl1.TabPages[j].Controls[i].ForeColor = Color.Red;
						else tabControl1.TabPages[j].Controls[i].ForeColor = Color.Black;
					}
			}
		}
	}
}
