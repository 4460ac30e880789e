/*
 * Moves exam data between the record page and outside programs and files. It writes lens-meter and
 * patient-history XML files for other programs to pick up, and it reads images, PDFs, XML
 * measurements, batches and saved files back into the current account identified by acctid.
 * Exports get their values through getFieldVal, getValueTopcon and getDigitalOptValue, which turn
 * stored field ids into the page's current field values. Imports either create file and image
 * records through admin or write values into fields with setField and setFieldVal. The polling
 * state for one import (noahTimer, noahcount, noahDir) and the machine data list
 * listMachineFieldsMemory are fields shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using ZendeNo;
using Google.Authenticator;
using Callaren;
using Microsoft.Win32;
using normeto.libs;
using normeto.opti.cooldoc;
using normeto.opti.utilities;
using NORMETO_Interface;
using VelteRix;
using NORMETOAdmin = normeto.libs.NORMETOAdmin;
using CNIcomponent = normeto.libs.CNIcomponent;
using DataActionType = normeto.libs.NORMETOAdmin.DataActionType;
using File = normeto.libs.File;
using Image = System.Drawing.Image;
using IRecPage = NORMETO_Interface.IRecPage;
using MenuItem = System.Windows.Controls.MenuItem;
using orderMod = System.Linq.Expressions.UnaryExpression;
using Path = System.IO.Path;
using Patient = normeto.libs.Patient;
using Label = System.Windows.Controls.Label;
using BasicUtilities = VelteRix.BasicUtilities;
using TextBox = System.Windows.Controls.TextBox;
using TextReader = System.IO.TextReader;
using NORMETO_WPF_UI;
using IxdaVo;
using dialog_result=System.Windows.Forms.DialogResult;
using Kno2.ApiTestClient.Core;
using Utilities = normeto.opti.utilities.Utilities;
using Batch = normeto.opti.Batch;

namespace Insight3 {
	public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, IRecPage {
		/// <summary>
		/// Builds a lens-meter measurement document for the current account and writes it to the
		/// folder stored in fieldxml. If no location is stored, it shows a message and writes
		/// nothing. Header values (model, machine number, versions, lens settings) are fixed text,
		/// patient names and details are left empty, and acctid fills both the patient No. and ID.
		/// </summary>
		private void writeTopconExport(string fieldxml) {
			string location = getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.LocationPath);
			if(string.IsNullOrEmpty(location)) {
				CustomMessageBox.ShowBox("Missing location", "Missing location: " + fieldxml);
				return;
			}
			StringBuilder sb = new StringBuilder();
			// The pieces are appended without line breaks, so the whole document ends up on one
			// line, and the tabs remain only as text between elements.
			sb.Append("<?xml version =\"1.0\" encoding=\"UTF-8\" standalone=\"no\" ?>");
			sb.Append(
				"<Ophthalmology xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:nsCommon=\"http://www.joia.or.jp/standardized/namespaces/Common\" xmlns:nsLM=\"http://www.joia.or.jp/standardized/namespaces/LM\" xsi:schemaLocation=\"http://www.joia.or.jp/standardized/namespaces/Common Common_schema.xsd http://www.joia.or.jp/standardized/namespaces/LM LM_schema.xsd\">");
			sb.Append("\t<nsCommon:Common>");
			sb.Append("\t\t<nsCommon:Company>TOPCON</nsCommon:Company>");
			sb.Append("\t\t<nsCommon:ModelName>CL-300</nsCommon:ModelName>");
			sb.Append("\t\t<nsCommon:MachineNo>00</nsCommon:MachineNo>");
			sb.Append("\t\t<nsCommon:ROMVersion>1.05.00</nsCommon:ROMVersion>");
			sb.Append("\t\t<nsCommon:Version>1.2</nsCommon:Version>");
			// "h:mm:ss" is a 12-hour clock with no AM/PM marker, so 14:05:09 is written as
			// 2:05:09; the file name below uses "hh" the same way.
			sb.Append("\t\t<nsCommon:Date>" + DateTime.Now.ToString("yyyy-MM-dd") + "</nsCommon:Date>");
			sb.Append("\t\t<nsCommon:Time>" + DateTime.Now.ToString("h:mm:ss") + "</nsCommon:Time>");
			sb.Append("\t\t<nsCommon:Patient>");
			sb.Append("\t\t\t<nsCommon:No.>" + acctid.ToString() + "</nsCommon:No.>");
			sb.Append("\t\t\t<nsCommon:ID>" + acctid.ToString() + "</nsCommon:ID>");
			sb.Append("\t\t\t<nsCommon:FirstName></nsCommon:FirstName>");
			sb.Append("\t\t\t<nsCommon:MiddleName></nsCommon:MiddleName>");
			sb.Append("\t\t\t<nsCommon:LastName></nsCommon:LastName>");
			sb.Append("\t\t\t<nsCommon:Sex></nsCommon:Sex>");
			sb.Append("\t\t\t<nsCommon:Age></nsCommon:Age>");
			sb.Append("\t\t\t<nsCommon:DOB></nsCommon:DOB>");
			sb.Append("\t\t\t<nsCommon:NameJ1></nsCommon:NameJ1>");
			sb.Append("\t\t\t<nsCommon:NameJ2></nsCommon:NameJ2>");
			sb.Append("\t\t</nsCommon:Patient>");
			sb.Append("\t\t<nsCommon:Operator>");
			sb.Append("\t\t\t<nsCommon:No.></nsCommon:No.>");
			sb.Append("\t\t\t<nsCommon:ID></nsCommon:ID>");
			sb.Append("\t\t</nsCommon:Operator>");
			sb.Append("\t</nsCommon:Common>");
			sb.Append("\t<nsLM:Measure type=\"LM\">");
			sb.Append("\t\t<nsLM:DiopterStep unit=\"D\">0.25</nsLM:DiopterStep>");
			sb.Append("\t\t<nsLM:AxisStep unit=\"deg\">1</nsLM:AxisStep>");
			sb.Append("\t\t<nsLM:PrismStep unit=\"D\">0.25</nsLM:PrismStep>");
			sb.Append("\t\t<nsLM:CylinderMode>-</nsLM:CylinderMode>");
			sb.Append("\t\t<nsLM:LensType>glass</nsLM:LensType>");
			sb.Append("\t\t<nsLM:AbbeNumber></nsLM:AbbeNumber>");
			sb.Append("\t\t<nsLM:Wavelength>d</nsLM:Wavelength>");
			sb.Append("\t\t<nsLM:LM>");
			sb.Append("\t\t\t<nsLM:R>");
			// Each eye's values come from getValueTopcon, which resolves the mapping stored in
			// fieldxml; a missing or unmapped value gives an empty element.
			sb.Append("\t\t\t\t<nsLM:Sphere unit=\"D\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.RightSphere) + "</nsLM:Sphere>");
			sb.Append("\t\t\t\t<nsLM:Cylinder unit=\"D\">" +
								getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.RightCylinder) + "</nsLM:Cylinder>");
			sb.Append("\t\t\t\t<nsLM:Axis unit=\"deg\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.RightAxis) +
								"</nsLM:Axis>");
			sb.Append("\t\t\t\t<nsLM:Add1 unit=\"D\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.RightAdd1) +
								"</nsLM:Add1>");
			sb.Append("\t\t\t\t<nsLM:Add2 unit=\"D\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.RightAdd2) +
								"</nsLM:Add2>");
			sb.Append("\t\t\t\t<nsLM:H Prism=\"P\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.RightHorizontalPrism) +
								"</nsLM:H>");
			sb.Append("\t\t\t\t<nsLM:V Prism=\"P\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.RightVerticalPrism) +
								"</nsLM:V>");
			sb.Append("\t\t\t</nsLM:R>");
			sb.Append("\t\t\t<nsLM:L>");
			sb.Append("\t\t\t\t<nsLM:Sphere unit=\"D\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.LeftSphere) + "</nsLM:Sphere>");
			sb.Append("\t\t\t\t<nsLM:Cylinder unit=\"D\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.LeftCylinder) +
								"</nsLM:Cylinder>");
			sb.Append("\t\t\t\t<nsLM:Axis unit=\"deg\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.LeftAxis) +
								"</nsLM:Axis>");
			sb.Append("\t\t\t\t<nsLM:Add1 unit=\"D\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.LeftAdd1) +
								"</nsLM:Add1>");
			sb.Append("\t\t\t\t<nsLM:Add2 unit=\"D\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.LeftAdd2) +
								"</nsLM:Add2>");
			sb.Append("\t\t\t\t<nsLM:H Prism=\"P\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.LeftHorizontalPrism) +
								"</nsLM:H>");
			sb.Append("\t\t\t\t<nsLM:V Prism=\"P\">" + getValueTopcon(fieldxml, (int)normeto.opti.topconrdx.Ophthalmology.Fields.LeftVerticalPrism) +
								"</nsLM:V>");
			sb.Append("\t\t\t</nsLM:L>");
			sb.Append("\t\t</nsLM:LM>");
			sb.Append("\t</nsLM:Measure>");
			sb.Append("</Ophthalmology>");
			// The file name is a prefix, the current timestamp and a fixed suffix, so two exports
			// in the same second use the same name and the later one replaces the earlier.
			System.IO.File.WriteAllText(
				location + "/" + "M-Serial_" + DateTime.Now.ToString("yyyyMMdd_hhmmss") + "_TOPCON_CL-300_00.xml", sb.ToString());
		}

		/// <summary>
		/// Looks up the entry at position num of the LensMeter name table inside xml, and returns
		/// "" when num is negative or too large or the entry is absent. A value that parses as an
		/// integer is treated as a field id and replaced by that field's current value; any other
		/// value is returned as written. For example, "215" returns getFieldVal(215), while "-1.25"
		/// fails int.TryParse and comes back unchanged.
		/// </summary>
		private string getValueTopcon(string xml, int num) {
			if(num < 0 || num > normeto.opti.topconrdx.Ophthalmology.LensMeter.Length)
				return "";
			string _val = CNIcomponent.getStrFromXML(xml, normeto.opti.topconrdx.Ophthalmology.LensMeter[num]);
			if(_val == null)
				return "";
			int intVal = 0;
			if(int.TryParse(_val, out intVal))
				return getFieldVal(intVal);
			else
				return _val;
		}

		/// <summary>
		/// Handles a list of education resources passed as sender, which must be a string[][] whose
		/// rows hold a name at [0] and content at [1]. The education resource field is first set to
		/// "1". Then one file record per row is created for acctid, with the name used for both
		/// file names.
		/// </summary>
		private void saveEduResource(object sender, EventArgs e) {
			setField(MedComp.FID_EDUCATION_RESOURCE, 0, false, "1");
			string[][] sentValue = (string[][])sender;
			for(int i = 0; i < sentValue.Length; i++)
				admin.createOtherFile(new File(0, acctid, 0, sentValue[i][0], sentValue[i][0], DateTime.Today, "Education Resource",
					0, null) { data = Encoding.ASCII.GetBytes(sentValue[i][1]) }, false);
		}


		/// <summary>
		/// Stores im as a medical-record image for the current account and, when a picture box is
		/// bound to fid, shows it there. A null image does nothing.
		/// </summary>
		private void setImageFid(Image im, int fid) {
			if(im != null) {
				DateTime? d;
				File f;

				d = DateTime.Now;
				f = new File(0, 0, acctid, 0, NORMETOAdmin.displayDate(d) + " - Imported From Photo", "", d, String.Empty);

				string path;
				// The temp path depends only on acctid, so each call overwrites the account's
				// previous temp image before it is passed to createMedRecImage.
				path = NORMETOAdmin.rootDir + "/temp/pat" + acctid.ToString() + ".jpg";
				im.Save(path);

				f.filename = path;

				admin.createMedRecImage(f);

				CNIPictureBox pb = getPBMedCompControl(fid);

				if(pb != null) {
					// The box is pointed at the new record through f.fid and f.table, which are
					// read after createMedRecImage has run on f.
					pb.setImg(f.fid, f.table);
					AuditLog_RecordAction.AddWrapper awPgR = null;
					pb.BackgroundImage = null;
					// The image is read back through getImage instead of reusing im. The view is
					// then written to the audit log through the wrapper that getImage returned.
					pb.Image = Utilities.resizeImage(getImage(f.fid, out awPgR), pb.Size);
					AuditLog_RecordAction.convertAndAdd2(awPgR, DataActionType.View, "Displaying", null);
					pb.Text = fid.ToString();
				}
			}
		}


		/// <summary>
		/// Expects sender to be an object[] holding the mapping XML at [0] and a Batch at [1]; any
		/// other sender is ignored. For each name in Batch.MMFields, the XML gives a field id.
		/// Names whose entry is not an integer, and batch values that are null or empty, are
		/// skipped, so those fields keep their current values.
		/// </summary>
		private void loadMagicMirrorData(object sender, EventArgs e) {
			if(!(sender is object[]))
				return;
			object[] o = (object[])sender;
			string xml = (string)o[0];
			Batch mmData = (Batch)o[1];
			string[] fields = Batch.MMFields;
			for(int i = 0; i < fields.Length; i++) {
				string fieldData = CNIcomponent.getStrFromXML(xml, fields[i]);
				int fieldID = 0;
				if(int.TryParse(fieldData, out fieldID)) {
					string val = mmData.getValue(fields[i]);
					if(!string.IsNullOrEmpty(val)) {
						setFieldVal(fieldID, val);
					}
				}

			}
		}

		/// <summary>
		/// Fills a grid field from the same field in an earlier record chosen by date. The control
		/// name carries the field id after "mc_", so "mc_412" targets field 412; a name that does
		/// not parse ends the method at once.
		/// </summary>
		public void CLGridField_ImportValues(object clGridField) {
			if(clGridField == null || !(clGridField is normeto.libs.CLGridField))
				return;
			normeto.libs.CLGridField impField = null;
			try {
				normeto.libs.CLGridField clgf = (normeto.libs.CLGridField)clGridField;
				string fid = clgf.Name.Replace("mc_", String.Empty);
				int _fid = 0;
				if(!int.TryParse(fid, out _fid))
					return;
				MedRecDataPointer[] selected = normeto.libs.NORMETOSimpleSelect.showDialog<MedRecDataPointer>(mrCmbBx.Items.OfType<MedRecDataPointer>().ToArray(), "Select Date To Pull", true);
				// Any result other than exactly one selected date, including a cancelled dialog,
				// falls back to DateTime.MinValue.
				if(selected == null || selected.Length != 1)
					customDatePullFrom = DateTime.MinValue;
				else
					customDatePullFrom = selected[0].dateTime;
				DateTime? pullFrom = customDatePullFrom;
				if (pullFrom.HasValue)
				    pullFrom = pullFrom.Value.Date;
				MedCompExpando mc = null;
				// Only the date part is compared, and the first expando whose medComp starts on
				// the chosen day is used. Expandos without a start time are skipped, and if none
				// match the method returns.
				foreach(MedCompExpando temp in mcExpandos.Select(o => (MedCompExpando)o)) {
				    if (temp.medComp?.startDateTime == null || DateTimeHelpers.CompareDate()
				                .Compare(temp.medComp.startDateTime.Value.Date, pullFrom.Value.Date) != 0)
				        continue;
				    mc = temp;
				    break;
				}
				if(mc == null)
					return;
				string PullXml = normeto.libs.CNIcomponent.getStrFromXML(mc.medComp.xml, _fid.ToString());
				if(string.IsNullOrEmpty(PullXml)) {
					CustomMessageBox.ShowBox("Warning", "The record did not contain any data for this field.");
					return;
				}
				// The pulled XML is loaded into a temporary grid only to count and read its rows;
				// the finally block disposes it on every path.
				impField = new normeto.libs.CLGridField();
				impField.setData(clgf.getData());
				impField.Text = PullXml;
				if(impField.MyTable.Rows.Count == 0) {
					CustomMessageBox.ShowBox("Warning", "The record did not contain any data for this field.");
					return;
				}
				// method holds the dialog's 1-based answer: 1 replaces the field text with the
				// pulled XML, 2 appends rows, and 3 cancels. An empty target skips the questions
				// and takes the replace path.
				int method = 1;
				bool confirmDuplicates = false;
				if(clgf.MyTable.Rows.Count > 0) {
					method = CustomMessageBox.ShowBox("Warning",
						"The field already contains data. Would you like clear out the current data and add this data to it, or just add the data?",
						new string[] { "Clear and Add", "Add", "Cancel" }, 3);
					if(method == 3)
						return;
					confirmDuplicates =
						CustomMessageBox.ShowBox("Warning", "Do you want to avoid adding duplicate rows?", new[] { "Yes", "No" }, 2) == 1;
				}
				if(method == 1)
					clgf.Text = PullXml;
				if(method == 2) {
					foreach(DataRow dr in impField.MyTable.Rows) {
						// A pulled row counts as a duplicate only when every column of the target
						// table holds an equal value by object.Equals, read through
						// EvvoNixRow.getValueForColumn. Columns that exist only in the pulled
						// table are not compared.
						if(confirmDuplicates) {
							bool exists = false;
							for(int row = 0; row < clgf.MyTable.Rows.Count; row++) {
								bool rowExists = true;
								for(int col = 0; col < clgf.MyTable.Columns.Count; col++) {
									object val1 = EvvoNixRow.getValueForColumn(clgf.MyTable.Rows[row], clgf.MyTable.Columns[col].ColumnName);
									object val2 = EvvoNixRow.getValueForColumn(dr, clgf.MyTable.Columns[col].ColumnName);
									if(!object.Equals(val1, val2)) {
										rowExists = false;
										break;
									}
								}
								if(rowExists) {
									exists = true;
									break;
								}
							}
							if(exists) {
								continue;
							}
						}
						clgf.MyTable.ImportRow(dr);
					}
					// After appending, the field text is rebuilt from the table so the control's
					// stored XML includes the imported rows.
					clgf.Text = clgf.getTableXML();

				}
			} finally {
				BasicUtilities.Dispose(impField);
			}
		}


		/// <summary>
		/// Returns text encrypted with AES as Base64, or an empty string when passcode is null or
		/// empty. The key is the MD5 hash of the passcode's UTF-16 bytes, which is 16 bytes long
		/// and so selects a 128-bit key. Block size and IV come from the BlockSize and IV fields,
		/// so decryption needs the same values.
		/// </summary>
		private string Encrypt(string text, string passcode) {
			if(string.IsNullOrEmpty(passcode))
				return string.Empty;
			byte[] text_bytes = Encoding.Unicode.GetBytes(text);
			SymmetricAlgorithm rijn = Aes.Create();
			HashAlgorithm hash = MD5.Create();

			rijn.BlockSize = BlockSize;
			rijn.Key = hash.ComputeHash(Encoding.Unicode.GetBytes(passcode));
			rijn.IV = IV;
			using(MemoryStream ms = new MemoryStream()) {
				using(CryptoStream cs = new CryptoStream(ms, rijn.CreateEncryptor(), CryptoStreamMode.Write)) {
					cs.Write(text_bytes, 0, text_bytes.Length);
				}
				// ms.ToArray is read only after the inner using block ends, because disposing the
				// CryptoStream writes the final padded block; reading earlier would miss that
				// block.
				return Convert.ToBase64String(ms.ToArray());
			}
		}

		/// <summary>
		/// Polls for the reply file acctid.gpat in the out folder under noahDir while an import is
		/// pending in noahImportFile. Each miss increments noahcount and schedules another check
		/// two seconds later on a one-shot timer, whose callback runs on a thread-pool thread. Once
		/// noahcount is above 5, a message is shown and polling stops. When the file exists,
		/// noahImportFile_Changed is called as if a watcher had reported a change.
		/// </summary>
		private void noahTimerCheck() {
			// Any earlier timer is disposed first, so only one check is pending at a time.
			if(noahTimer != null)
				noahTimer.Dispose();
			noahTimer = null;
			bool debug = normeto.libs.IniSettings.GetIniValue<bool>(IniSettings.Settings.Debug_Noah);
			if(debug)
				CustomMessageBox.ShowBox("Debug Noah", "Noah Timer Hit " + ((noahcount + 1).ToString()));
			// The folder is read from the settings once and cached in noahDir; an empty setting
			// falls back to a fixed folder.
			if(noahDir == null) {
				noahDir = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Noah_Directory);
				if(string.IsNullOrEmpty(noahDir))
					noahDir = "C:/RALNEDORListener";
			}
			var outFile = noahDir + "/out/" + acctid.ToString() + ".gpat";
			if(noahImportFile != null && !System.IO.File.Exists(outFile)) {
				if(debug)
					CustomMessageBox.ShowBox("Debug Noah", "Waiting on File:" + outFile);
				if(noahcount > 5) {
					CustomMessageBox.ShowBox("No Noah File Found, Please make sure RALNEDORListener is running.", "No File Created");
					return;
				}
				noahcount++;
				// A period of TimeSpan.Zero makes the timer fire only once; the callback's own
				// call then creates the next timer if one is needed.
				noahTimer = new System.Threading.Timer(o => noahTimerCheck(), null, TimeSpan.FromSeconds(2), TimeSpan.Zero);
			} else if(noahImportFile != null)
				noahImportFile_Changed(null, new FileSystemEventArgs(WatcherChangeTypes.Changed, Path.GetDirectoryName(outFile), Path.GetFileName(outFile)));
		}

		/// <summary>
		/// Writes a patient and history XML document to path for another program, built from the
		/// current patient record and the field mapping in fieldInfo. An existing file is deleted
		/// first, and the folder is created if it is missing. A failed delete is logged and shown,
		/// and the method carries on.
		/// </summary>
		private void sendDigitalOpto(string path, string fieldInfo) {
			if(System.IO.File.Exists(path)) {
				try {
					System.IO.File.Delete(path);
				} catch(Exception ex) {
					Logger.WriteError(ex);
					System.Windows.Forms.MessageBox.Show("unable to delete.  " + path + "\r\n" + ex, "delete file error");
				}
			}
			FileInfo fileinfo = new FileInfo(path);
			if(!Directory.Exists(fileinfo.Directory.FullName))
				Directory.CreateDirectory(fileinfo.Directory.FullName);
			StringBuilder sb = new StringBuilder();
			AuditLog_RecordAction.AddWrapper userWrapper;
			Patient _pat = getPat(out userWrapper);
			sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
			sb.AppendLine("<DocumentStart>");
			sb.AppendLine("<PAT>");
			sb.AppendLine("<PersonalInfo>");
			// A location id of 0 is changed to 1 on the loaded patient object before it fills
			// Group and ExamSite, so "Location 1" is written instead of "Location 0".
			if(_pat.locid == 0)
				_pat.locid = 1;

			// The two arrays are parallel: element names are in the first row and values in the
			// second at the same index, so adding a tag means adding its value at the same
			// position.
			string[][] pat_attributes = {
				new string[] {
					"FirstName", "MiddleName", "LastName", "DateOfBirth", "Gender", "PreferredLanguage", "Group", "ExamSite",
					"SocialSecurityNumber", "DriversLicense", "Race", "Occupation", "Employer", "ReferredBy", "ExternalPatientId"
				},
				new string[] {
					_pat.patient_first_name, _pat.patient_middle_name, _pat.patient_last_name,
					_pat.birthday.GetValueOrDefault().ToString("yyyyMMdd"),
					(_pat.patient_sex == 'M') ? "Male" : (_pat.patient_sex == 'F') ? "Female" : "", getFieldVal(MedComp.FID_PREFERRED_LANGUAGE),
					_pat.locid.ToString(), "Location " + _pat.locid, _pat.getLast4SSN(),
					_pat.getValue(Patient.pfields.dl), getFieldVal((int)MedComp.FID_PREFERRED_LANGUAGE),
					_pat.getValue(Patient.pfields.occupation), _pat.getValue(Patient.pfields.Employer),
					_pat.getReferral(), _pat.acctid.ToString()
				}
			};

			for(int i = 0; i < pat_attributes[0].Length; i++)
				sb.AppendLine(makevalidxml(pat_attributes[1][i], pat_attributes[0][i]));
			sb.AppendLine("</PersonalInfo>");
			sb.AppendLine("<HomeAddress>");
			sb.AppendLine(makevalidxml(_pat.patient_address1 + " " + _pat.patient_address2, "Address"));
			sb.AppendLine(makevalidxml(_pat.patient_zip, "ZipCode"));
			sb.AppendLine(makevalidxml(_pat.patient_city, "City"));
			sb.AppendLine(makevalidxml(_pat.patient_state, "State"));
			sb.AppendLine("</HomeAddress><ContactInfo>");
			sb.AppendLine(makevalidxml(_pat.getCellPhone(), "MobilePhone"));
			sb.AppendLine(makevalidxml(_pat.patient_home_phone, "HomePhone"));
			sb.AppendLine(makevalidxml(_pat.patient_work_phone, "WorkPhone"));
			sb.AppendLine(makevalidxml(_pat.getEmailAddress(), "Email"));
			// Emergency contact elements, taken from the billing name and phone, are written only
			// when the patient's addressSame value is "1".
			if(_pat.getValue(Patient.pfields.addressSame) == "1") {
				AuditLog_RecordAction.AddWrapper aw = null;
				sb.AppendLine(makevalidxml(_pat.getBillName(out aw), "EmergencyContactName"));
				sb.AppendLine(makevalidxml(_pat.getBillPhoneNum(), "EmergencyContactPhone"));
			}

			sb.AppendLine("</ContactInfo>");
			sb.AppendLine("</PAT><HIS><VisionHistoryDetails>");
			// Index 0 of DigitalOptoFields is skipped, and the order of that array decides the
			// layout. Reaching the PreviousMedRec index closes VisionHistoryDetails, may add a
			// LastExam element, and opens PersonalFamilyMedicalHistory. Every field before that
			// index lands in the first section, and every field from it on lands in the second.
			for(int i = 1; i < MedComp.DigitalOptoFields.Length; i++) {
				if(i == (int)MedComp.MedCompFields.PreviousMedRec) {
					if(hasPreviousMedComp()) {
						string prevRecFile = exportPreviousMedRec(fileinfo.Directory.FullName);
						if(!string.IsNullOrEmpty(prevRecFile))
							sb.AppendLine("<LastExam>" + prevRecFile.Replace(fileinfo.Directory.FullName + "//", "") + "</LastExam>");
					}
					sb.AppendLine("</VisionHistoryDetails>");
					sb.AppendLine("<PersonalFamilyMedicalHistory>");
				}

				// At the PatientImmune_HIV index, the element is filled from the patient's
				// primaryCareDoc value instead of from fieldInfo.
				if(i == (int)MedComp.MedCompFields.PatientImmune_HIV) {
					sb.AppendLine(makevalidxml(_pat.getValue(Patient.pfields.primaryCareDoc), MedComp.DigitalOptoFields[i]));
					continue;
				}

				// A field with no mapping, or whose mapping resolves to an empty string in
				// getDigitalOptValue, is written as an empty self-closing element so the tag is
				// still present.
				string val = CNIcomponent.getStrFromXML(fieldInfo, MedComp.DigitalOptoFields[i]);
				if(string.IsNullOrEmpty(val))
					sb.Append("<").Append(MedComp.DigitalOptoFields[i]).Append(" />").AppendLine();
				else {
					string v = getDigitalOptValue(val);
					if(string.IsNullOrEmpty(v))
						sb.Append("<").Append(MedComp.DigitalOptoFields[i]).Append(" />").AppendLine();
					else
						sb.AppendLine(makevalidxml(v, MedComp.DigitalOptoFields[i]));
				}
			}
			sb.AppendLine("</PersonalFamilyMedicalHistory></HIS>");
			sb.AppendLine();
			sb.AppendLine("</DocumentStart>");
			sb.AppendLine();
			// The text is written under a .tmp name and then renamed to path, so the file appears
			// under its final name only once it is complete. The earlier delete matters here
			// because File.Move does not overwrite an existing file.
			System.IO.File.WriteAllText(path.Replace(".xml", ".tmp"), sb.ToString());
			System.IO.File.Move(path.Replace(".xml", ".tmp"), path);
		}

		/// <summary>
		/// Returns true when comps holds at least one entry dated on a day other than today,
		/// meaning there is an earlier record to export.
		/// </summary>
		private bool hasPreviousMedComp() {
			if(comps != null && comps.Any(ta => !DateTime.Now.Date.Equals(ta.date.Value.Date)))
				return true;
			return false;
		}

		/// <summary>
		/// Prints the account's records to PDF files in folder and returns the location of the
		/// first one, or null when nothing was produced. top_click is called after printing and
		/// before returning.
		/// </summary>
		private string exportPreviousMedRec(string folder) {
			UploadInfo[] info = printAllMedRecsToPDF(folder, true);
			if(info == null || info.Length == 0)
				return null;
			top_click(null, null);
			return info[0].fileLocation;
		}

		/// <summary>
		/// Turns a semicolon-separated rule into text joined with ", ". A plain number adds that
		/// field's value. "*a,b" adds field b's value, or b itself if it is not a number, only when
		/// field a equals "YES". "!a,label" adds "label: value" when field a is not blank. Entries
		/// without a comma or with a non-numeric id are skipped. With field 5 = "YES", 6 = "Dry
		/// eye" and 7 = "2 years", the rule "*5,6;!7,Since" gives "Dry eye, Since: 2 years".
		/// </summary>
		private string getDigitalOptValue(string query) {
			if(string.IsNullOrEmpty(query))
				return "";
			string[] splits = query.Split(';');
			List<string> vals = new List<string>();
			for(int i = 0; i < splits.Length; i++) {
				if(splits[i].StartsWith("*")) {
					splits[i] = splits[i].Substring(1);
					int index = splits[i].IndexOf(',');
					if(index == -1)
						continue;
					int fid;
					if(int.TryParse(splits[i].Substring(0, index), out fid)) {
						if(getFieldVal(fid) == "YES") {
							string s = splits[i].Substring(index + 1);
							int fid2 = 0;
							if(int.TryParse(s, out fid2))
								vals.Add(getFieldVal(fid2));
							else
								vals.Add(s);
						}
					}

				} else if(splits[i].StartsWith("!")) {
					splits[i] = splits[i].Substring(1);
					int index = splits[i].IndexOf(',');
					if(index == -1)
						continue;
					int fid = 0;
					if(int.TryParse(splits[i].Substring(0, index), out fid)) {
						string val = getFieldVal(fid);
						if(!string.IsNullOrEmpty(val.Trim())) {
							vals.Add(splits[i].Substring(index + 1) + ": " + val);
						}
					}
				} else {
					int fid;
					if(int.TryParse(splits[i], out fid))
						vals.Add(getFieldVal(fid));
				}
			}
			StringBuilder sb = new StringBuilder();
			foreach(string v in vals) {
				if(sb.Length > 0)
					sb.Append(", ");
				sb.Append(v);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Escapes value and wraps it in an element named by pattern through CNIcomponent.makexml.
		/// </summary>
		private string makevalidxml(string value, string pattern) {
			return CNIcomponent.makexml(EscapeXml(value), pattern);
		}

		/// <summary>
		/// Replaces the five XML special characters. "&amp;" is replaced first so the entities
		/// added afterwards are not escaped again; for example, "a&lt;b &amp; c" becomes
		/// "a&amp;lt;b &amp;amp; c". Null or empty input is returned unchanged.
		/// </summary>
		public static string EscapeXml(string s) {
			string xmlEscapedString = s;
			if(!string.IsNullOrEmpty(xmlEscapedString)) {
				xmlEscapedString = xmlEscapedString.Replace("&", "&amp;");
				xmlEscapedString = xmlEscapedString.Replace("'", "&apos;");
				xmlEscapedString = xmlEscapedString.Replace("\"", "&quot;");
				xmlEscapedString = xmlEscapedString.Replace(">", "&gt;");
				xmlEscapedString = xmlEscapedString.Replace("<", "&lt;");
			}
			return xmlEscapedString;
		}

		/// <summary>
		/// Returns a copy of files with every name containing "APH" moved to the front. After a
		/// move, the names before it shift one place, so the loop does not revisit anything, and
		/// later matches end up ahead of earlier ones: [a, APH1, b, APH2] becomes [APH2, APH1, a,
		/// b].
		/// </summary>
		private string[] reOrderLuxFiles(string[] files) {
			List<string> temp = new List<string>();
			temp.AddRange(files);
			for(int i = 0; i < temp.Count; i++) {
				if(temp[i].Contains("APH")) {
					string t = temp[i];
					temp.RemoveAt(i);
					temp.Insert(0, t);
				}
			}
			return temp.ToArray();
		}

		/// <summary>
		/// Imports the files collected by rl, then closes rl and sets it to null. JPG files become
		/// record images, PDF files become other files, and XML files are parsed with the
		/// definition returned by admin.getMachine(60).
		/// </summary>
		private void returnLux(object sender, EventArgs e) {
			if(rl != null) {
				int imagesCount = 0;
				int xmlCount = 0;
				int filesCount = 0;
				string[] files = rl.getFiles();
				files = reOrderLuxFiles(files);
				for(int i = 0; i < files.Length; i++) {
					if(files[i].ToLower().EndsWith(".jpg")) {
						DateTime? d = DateTime.Now;
						File f = new File(0, 0, acctid, 0, NORMETOAdmin.displayDate(d) + " - Imported From Machine", "", d, String.Empty);
						f.filename = files[i];

						admin.createMedRecImage(f);
						imagesCount++;
					} else if(files[i].ToLower().EndsWith(".pdf")) {
						DateTime? d = DateTime.Now;
						var f = new File(0, 0, acctid, 0, NORMETOAdmin.displayDate(d) + " - Imported From Machine", "", d, string.Empty) { filePath = files[i], filename = new FileInfo(files[i]).Name };
						admin.createOtherFile(f, false);
						filesCount++;
					} else if(files[i].ToLower().EndsWith(".xml")) {
						int countXml = 0;
						Machine m = admin.getMachine(60);
						if(m != null) {
							// The definition's first line is skipped. The third comma-separated
							// value on its second line is the integer passed to readFileXML, which
							// reads the rest of the definition from tr.
							System.IO.TextReader tr = new StreamReader(new MemoryStream(m.data));
							tr.ReadLine();
							string[] temp = tr.ReadLine().Split(new[] { ',' });
							string[][] importedLuxXml = readFileXML(files[i], int.Parse(temp[2]), tr);
							string filename = Path.GetFileName(files[i]);
							foreach(string fileString in MedComp.LuxFields) {
								// A tag in MedComp.LuxFields matches when the file name contains
								// it; "ATNC" also matches names containing "TONO".
								if(filename.Contains(fileString) || (fileString.Equals("ATNC") && filename.Contains("TONO"))) {
									// The list is emptied so that, before the button commands run,
									// it holds only this file's imported data for the machine.
									if(listMachineFieldsMemory == null)
										listMachineFieldsMemory = new List<MachineFieldsMemory>();
									else
										listMachineFieldsMemory.Clear();
									listMachineFieldsMemory.Add(new MachineFieldsMemory(m.macid, importedLuxXml));
									string buttonCommands = CNIcomponent.getStrFromXML(rl.buttonCommands, fileString);
									if(!string.IsNullOrEmpty(buttonCommands)) {
										string[] rbc = buttonCommands.Split(',');
										int fid = 0;
										foreach(string s in rbc)
											if(int.TryParse(s, out fid)) {
												countXml++;
												runButtonCommands(new[] { fid.ToString(), "RBC", fid.ToString() }, 0);
											}
									}
								}
							}
							xmlCount++;
							// When no button command ran for the file, the data is shown through
							// displayImportData instead.
							if(countXml == 0)
								displayImportData(importedLuxXml, "ESSILOR", Path.GetDirectoryName(files[i]));
						}
					}
					// Every file, whatever its type, is then moved into the temp folder. A failed
					// move is ignored, and the file stays where it was.
					try {
						System.IO.File.Move(files[i], NORMETOAdmin.rootDir + "/temp/" + Path.GetFileName(files[i]));
					} catch(Exception) {
					}
				}
				rl.Close();
				rl = null;
				if(listMachineFieldsMemory != null)
					listMachineFieldsMemory.Clear();
				// The third count shown is the number of XML files read, which includes only files
				// for which the machine definition was found.
				if((imagesCount != 0 || xmlCount != 0) || filesCount != 0)
					CustomMessageBox.ShowBox("Imported Images, Files,  and XML",
						"Imported Images Count:" + imagesCount + "\r\nImported PDF Files Count:" + filesCount +
						"\r\nImported Files Count:" + xmlCount);
			}
		}

		/// <summary>
		/// Saves the file carried in sender, which must be a FileData, into the temp folder, opens
		/// it with NORMETOAdmin.runThread, and then offers to add it to the account.
		/// </summary>
		private void loadSaveFile(object sender, EventArgs e) {
			if(sender == null || !(sender is FileData)) {
				CustomMessageBox.ShowBox("Error", "Failed to load file data.", true);
				return;
			}
			FileData fd = (FileData)sender;
			StringBuilder sb = new StringBuilder();
			if(string.IsNullOrEmpty(fd.filename))
				sb.Append("File data doesn't have a file name.").Append(Environment.NewLine);
			if(!NORMETOArray.NotNullOrEmpty(fd.data))
				sb.Append("File data doesn't have any data to save.").Append(Environment.NewLine);
			if(sb.Length > 0) {
				sb.Insert(0, "Failed to load file data." + Environment.NewLine);
				CustomMessageBox.ShowBox("Error", sb.ToString(), true);
			}
			// Path.GetFileName keeps only the last part of fd.filename, so the file always lands
			// directly in the temp folder. File.saveFile may return a different name, and that
			// returned name is the one used from here on.
			string filename = NORMETOAdmin.rootDir + "/temp/" + Path.GetFileName(fd.filename);
			Logger.Write("Saving file " + filename);
			filename = File.saveFile(filename, fd.data);
			Logger.Write("Running file " + filename);
			NORMETOAdmin.runThread(filename, null);
			Logger.Write("Prompt Add file " + filename);
			// The add dialog is offered only for data under 8,388,608 bytes, which is 8 × 1024 ×
			// 1024.
			if(fd.data != null && fd.data.Length < 8388608)
				new add_file_pu(admin, acctid, 0, filename, "EyeCareLive", true, true, false, false, false, null);
		}
	}
}
