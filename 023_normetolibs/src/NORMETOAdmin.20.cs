/*
 * Gathers static helpers and instance methods for the admin class. It covers BinaryFormatter round
 * trips between objects and bytes or strings, and lookups over billing modifiers and bill groups.
 * It also has routines that bring billing codes, employees, insurances and contact-lens data from
 * optional external suppliers into the local store. Many instance methods forward straight to Data
 * or to the object returned by getCbean. The billing refresh runs on a BackgroundWorker, which
 * gets the admin and the code list packed into an object array and reads them back by position.
 * The serialization helpers log failures and return null or default instead of throwing.
 */
using NORMETO.VSP.Interface;
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Windows.Forms;
using static normeto.opti.utilities.NORMETOLog;
using static normeto.opti.utilities.CustomMessageBox;
#pragma warning disable 660, 661

namespace normeto.libs
{
	public partial class NORMETOAdmin : IAdmin
	{
		/// <summary>
		/// Returns null for a null object and also on any serialization failure, after logging the
		/// type and message. MemoryStream.GetBuffer returns the stream's whole internal array,
		/// whose length can be larger than the bytes written, so the string is built from that full
		/// buffer and not only the serialized bytes.
		/// </summary>
		public static string BinarySerializeToString<T>(T obj)
		{
			if (obj == null)
				return null;

			try
			{
				using (var ms = new MemoryStream())
				{
					var bf = new BinaryFormatter();
					bf.Serialize(ms, obj);
					ms.Position = 0;
					var dataBuffer = ms.GetBuffer();
					var str = ByteArrayToStr(dataBuffer);
					// Every UTF-16 surrogate char is dropped, so the result can be shorter than
					// the string ByteArrayToStr produced.
					str = new string(str.Where(x => !char.IsSurrogate(x)).ToArray());
					return str;
				}
			}
			catch (Exception e)
			{
				Logger.Write("Failed to serialize to string of type " + typeof(T) + ": " + e.Message);
				return null;
			}
		}

		//deserialize to object from byte array
		public static T BinaryDeserializeFromByteArr<T>(byte[] byteArr)
		{
			// A null or empty array skips straight to default(T), and so does any failure,
			// including a payload whose runtime type cannot be cast to T.
			if (byteArr.NotNullOrEmpty())
				try
				{
					using (var ms = new MemoryStream(byteArr))
					{
						var bf = new BinaryFormatter();
						return (T)bf.Deserialize(ms);
					}
				}
				catch (Exception e)
				{
					Logger.Write("Failed to deserialize from string of type " + typeof(T) + ": " + e.Message);
					return default(T);
				}

			return default(T);
		}

		//deserialize to object from byte array
		public static object BinaryDeserializeFromByteArr(byte[] byteArr)
		{
			// Non-generic form: null or empty input, or any deserialization error, gives null
			// instead of an exception.
			if (!byteArr.NotNullOrEmpty())
				return null;

			try
			{
				using (var ms = new MemoryStream(byteArr))
				{
					var bf = new BinaryFormatter();
					return bf.Deserialize(ms);
				}
			}
			catch (Exception e)
			{
				Logger.Write("Failed to deserialize from string - Exception.Message:" + e.Message);
			}

			return null;
		}

		//deserialize to object from string
		public static T BinaryDeserializeFromString<T>(string str)
		{
			if (string.IsNullOrEmpty(str))
				return default(T);

			try
			{
				// The string goes back to bytes through StrToByteArray, and an empty or null
				// result returns default(T) without touching the formatter.
				var byteArr = StrToByteArray(str);
				if (!byteArr.NotNullOrEmpty())
					return default(T);

				using (var ms = new MemoryStream(byteArr))
				{
					var bf = new BinaryFormatter();
					return (T)bf.Deserialize(ms);
				}
			}
			catch (Exception e)
			{
				Logger.Write("Failed to deserialize from string of type " + typeof(T) + ": " + e.Message);
				return default(T);
			}
		}

		//deserialize to object from string
		public static object BinaryDeserializeFromString(string str, ProgressTracker progTrack = null, NORMETOErrorTracker errorTracker = null)
		{
			// Same flow as the generic string version, but a failure is reported three ways: a
			// dark-red log line, the optional progress tracker and the optional error tracker.
			// Both trackers are passed on as given.
			if (string.IsNullOrEmpty(str))
				return null;

			try
			{
				var byteArr = StrToByteArray(str);

				if (!byteArr.NotNullOrEmpty())
					return null;
				using (var ms = new MemoryStream(byteArr))
				{
					var bf = new BinaryFormatter();
					return bf.Deserialize(ms);
				}
			}
			catch (Exception e)
			{
				var errStr = NORMETOStackTrace.getTypeAndMethodStr(true)
					+ "Failed to deserialize from string"
					+ NORMETO_System_Exception.printMessage(e);
				printToLog(errStr, Color.DarkRed);
				ProgressTracker.addLog(progTrack, errStr);
				// errorTracker is passed by ref, so addStr may replace this method's parameter.
				// The caller's own variable does not change, because this method receives it by
				// value.
				NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
			}

			return null;
		}

		public int getLocationID(ComboBox cmbLocation)
		{
			// Returns location 1 when multi-location is off or nothing is selected. Otherwise the
			// selected item must be a NORMETOLocation, or the cast throws.
			if (!multiLocation || cmbLocation.SelectedIndex == -1)
				return 1;
			return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
		}

		public bool checkForAcctid(int acctid)
		{
			return Data.checkForAcctid(acctid);
		}

		public Email[] getDirectSettingsFromWeb()
		{
			return getCbean(true).getDirectSettingsFromWeb();
		}

		public virtual bool updateICD10(BackgroundWorker bw, icd10runType type, List<string> returnList = null)
		{
			return getCbean(false).updateICD10(bw, type, returnList);
		}

		public string getICD10Info(icd10runType type)
		{
			return getCbean(false).getICD10Info(type);
		}

		public static string getLastScanned()
		{
			// Reads the first line of the scanner file and returns it only when it names a file
			// that exists. A missing scanner file, an empty file or a stale path all give null.
			var filename = File.getScannerFile();

			if (!System.IO.File.Exists(filename))
			{
				return null;
			}

			// The reader is opened before the try, so it is closed in finally whether the read
			// succeeds or fails. Read errors are swallowed and end in null.
			var sr = new StreamReader(filename);
			try
			{
				var tmp = sr.ReadLine();
				if (tmp != null && System.IO.File.Exists(tmp))
					return tmp;
				return null;
			}
			catch (Exception)
			{
			}
			finally
			{
				sr.Close();
			}

			return null;
		}

		public static bool setPrinterFile(string file)
		{
			var id = WindowsIdentity.GetCurrent();
			var parts = id.Name.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
			var fileName = rootDir + "\\pdf" + parts[1] + ".ini";
			try
			{
				if (System.IO.File.Exists(fileName))
				{
					System.IO.File.Delete(fileName);
				}

				// Any delete or write error is shown in a message box with the path and the full
				// exception, and the method then returns false.
				System.IO.File.WriteAllText(fileName, file);
				return true;
			}
			catch (Exception ex)
			{
				ShowBox("Error Saving File " + fileName, "Error:" + ex.ToString());
				return false;
			}
		}

		//PDF functions
		public static bool isPDFprinterInstalled()
		{
			try
			{
				// Compares each installed printer name with Utilities.pdfPrinter using exact,
				// case-sensitive equality. Finding it returns true straight away.
				for (var i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
					if (string.Equals(PrinterSettings.InstalledPrinters[i], Utilities.pdfPrinter))
					{
						return (true);
					}
			}
			catch (System.Exception ex)
			{
				// An enumeration error shows a "currently adding printers" message only for one
				// application source type. The method then returns false in every case.
				if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
					ShowBox("Currently adding printers, please try again later", "Error: currently adding printers, please try again later.\r\n" + ex.Message);
			}

			return false;
		}

		public int[] checkForWebFile(int acctid, string filename)
		{
			return getCbean(false).checkForWebFile(acctid, filename);
		}

		public DiagCode[] convertDiagCode10(DiagCode dc)
		{
			return Data.convertDiagCode10(dc);
		}

		public DiagCode[] getDiagCodesSearchText(string text, diagsearchtype dtype = diagsearchtype.both, bool searchAll = false, DiagCode.diagType? type = null)
		{
			return Data.getDiagCodesSearchText(text, dtype, searchAll, type ?? codeType);
		}

		/// <summary>
		/// Maps a category name to a bill-group index in al. Null or empty maps to 0, "discounts"
		/// to 8 and "none" to 0, ignoring case. Any other name is looked up without regard to case.
		/// An unknown name is appended and the method calls itself to find it. For example, with an
		/// empty list and "Frames", " NONE" is seeded at 0, "Frames" is added at 1, and the
		/// recursive call returns 1.
		/// </summary>
		public static short getBillType(List<string> al, string cat)
		{
			if (cat == null || cat.Equals(""))
			{
				return (0);
			}
			else if (cat.ToLower().Equals("discounts"))
			{
				return (8);
			}
			else if (cat.ToLower().Trim().Equals("none"))
			{
				return (0);
			}
			else
			{
				if (al.Count == 0)
				{
					al.Add(" NONE");
				}

				for (var i = 0; i < al.Count; i++)
				{
					// Null entries are turned into "" in place, so the lowercase comparison cannot
					// hit a null.
					if (al[i] == null)
						al[i] = "";
					if (al[i].ToLower().Equals(cat.ToLower()))
					{
						return ((short)i);
					}
				}

				al.Add(cat);
				// When the eighth entry (index 7) has just been added, "Discounts" is placed at
				// index 8. This keeps the list index in line with the fixed value 8 returned for
				// discounts.
				if (al.Count == 8)
				{
					al.Add("Discounts");
				}

				return (getBillType(al, cat));
			}
		}

		// billing modifier
		public static Billing_Mod getBillModForCode(Billing_Mod[] billModArr, string code)
		{
			// Returns the first modifier whose modifier text equals code exactly (case-sensitive).
			// A null array, empty code, empty array or no match gives null.
			if (billModArr == null || string.IsNullOrEmpty(code))
				return null;
			if (billModArr.Length < 1)
				return null;

			foreach (var item in billModArr)
			{
				if (item.modifier.Equals(code))
					return (item);
			}

			return null;
		}

		public static void refreshExternalBillCodes(NORMETOAdmin admin)
		{
			// Does nothing without a billing-code supplier. The code list is fetched on the
			// calling thread, and only the database rewrite runs on the worker.
			if (admin.getExternalBillingCodeSupplier() != null)
			{
				var bw = new BackgroundWorker();
				bw.WorkerReportsProgress = true;
				bw.DoWork += refreshExternalBillCodes;
				// The handler below reads this array by position: index 0 must be the admin and
				// index 1 the List<ExternalBillingCode>.
				bw.RunWorkerAsync(new object[] { admin, admin.getExternalBillingCodeSupplier().getExternalBillCodes() });
			}
		}

		public static void refreshExternalBillCodes(object sender, DoWorkEventArgs e)
		{
			try
			{
				var bw = (BackgroundWorker)sender;

				var parameters = e.Argument as object[];
				var externalBillingCodes = (List<ExternalBillingCode>)parameters[1];
				var cAdmin = (NORMETOAdmin)parameters[0];

				string oldBillingCodeId = null;

				var billingGroups = new List<string>();
				// Every row in billing is deleted first, so after the run the table holds only the
				// codes written by the loop.
				cAdmin.runUpdate("delete from billing");

				for (var a = 0; a < externalBillingCodes.Count; a++)
				{
					try
					{
						var h = externalBillingCodes[a];
						var billingCode = h.billingCode;
						// billingGroups starts empty and grows as categories appear. Each
						// category's index becomes the item class, and the finished list is
						// written as the group defaults at the end.
						var itemClass = getBillType(billingGroups, h.category);

						var procedureCode = h.procedureCode.Trim();

						var description = h.description.Trim();
						var duration = h.duration ?? 0;
						var taxable = h.isTaxed ?? false;
						var showOpti = h.showOpti ?? false;

						var showSlip = h.showRoutingSlip ?? false;
						var fullExam = h.isFullExam ?? false;
						var isFrame = h.isFrame ?? false;
						var misc = h.isMisc ?? false;
						var billPlace = h.place;
						var billType = h.type;
						// A missing fee counts as 0. The value goes through its string form to
						// getMoneyValue, and the result is stored as fee XML.
						var fee = getMoneyValue(h.fee.GetValueOrDefault().ToString());

						// Billing codes longer than 20 characters are cut to their first 20
						// characters before the Billing is built.
						if (billingCode.Length > 20)
						{
							billingCode = billingCode.Substring(0, 20);
						}

						var hl7 = h.includeHL7 ?? false;

						var bill = new Billing(billingCode, procedureCode, description, itemClass, taxable, showSlip,
							duration, "", itemClass, showOpti, fullExam, isFrame, misc, billPlace, billType,
							"", false, "", 1, false, hl7, false);

						bill.feexml = CNIcomponent.makexml(fee, 0.ToString());

						// Only the code just before this one is remembered, so only back-to-back
						// duplicates get a new id. An id longer than 15 characters is cut to 10,
						// then " " plus the previous loop index is appended. For example, at a = 5
						// a duplicate with id "V2020" becomes "V2020 4".
						if (oldBillingCodeId != null && oldBillingCodeId.Equals(billingCode))
						{
							if (bill.billid.Length > 15)
							{
								bill.billid = bill.billid.Substring(0, 10);
							}

							bill.billid = $"{bill.billid} {(a - 1)}";
						}

						oldBillingCodeId = billingCode;

						// A failed update is tried once more. A second failure reports progress 20
						// with the original code, and a first-time success reports 10 with the id
						// and description. Exceptions for a single entry are caught, so the loop
						// goes on to the next code.
						if (!cAdmin.updateBill(bill, bill.billid))
						{
							if (!cAdmin.updateBill(bill, bill.billid))
							{
								bw.ReportProgress(20, $"Failed: {h.billingCode}");
							}
						}
						else
						{
							bw.ReportProgress(10, $"{bill.billid} {bill.description}");
						}
					}
					catch (Exception)
					{
					}
				}

				if (billingGroups.Count != 0)
				{
					// Each group becomes an "index,name" line, such as "0, NONE" or "1,Frames", so
					// the stored defaults keep the indexes used as item classes.
					var j = new string[billingGroups.Count];
					for (var h = 0; h < j.Length; h++)
						j[h] = h + "," + billingGroups[h];
					cAdmin.writeBillGroupDefaults(j);
				}
			}
			catch (Exception)
			{
			}
		}

		public static void refreshExternalEmployeeList(NORMETOAdmin admin)
		{
			// Reconciles local employees with the supplier's list by empid. A matched external
			// record is written over the local one and taken off the pending list. Active local
			// employees with no match are deactivated. Whatever is left on the list is created as
			// new employees.
			var externalEmployeeSupplier = admin.getExternalEmployeeSupplier();
			if (externalEmployeeSupplier == null)
				return;
			var crystalEmps = admin.getAllEmps();
			var externalEmps = externalEmployeeSupplier.getExternalList(crystalEmps);
			if (externalEmps == null)
				return;
			foreach (var crystalEmp in crystalEmps)
			{
				var found = false;
				// Loops over a copy so that removing from externalEmps inside the loop does not
				// disturb the enumeration.
				foreach (var externalEmp in externalEmps.ToArray())
					if (crystalEmp.empid.Equals(externalEmp.empid))
					{
						admin.updateEmp(externalEmp, false);
						found = true;
						externalEmps.Remove(externalEmp);
						break;
					}

				if (!found)
				{
					if (crystalEmp.active)
					{
						crystalEmp.active = false;
						admin.updateEmp(crystalEmp);
					}
				}
			}

			foreach (var externalEmp in externalEmps)
			{
				admin.createEmp(externalEmp);
			}
		}

		public static void refreshExternalInsuranceList(NORMETOAdmin admin)
		{
			// The supplier's areEqual decides which local and external insurances match. A matched
			// local record that was deleted is reactivated, and its name is updated only when it
			// differs. Unmatched local records that are not yet deleted get deleted. Unmatched
			// external ones are created at the end, and each gets the insid returned by createIns.
			var externalInsuranceSupplier = admin.getExternalInsuranceSupplier();
			if (externalInsuranceSupplier == null)
				return;
			var visionInsurances = externalInsuranceSupplier.getExternalInsurance();
			var localInsurances = admin.getInsurances();
			foreach (var localInsurance in localInsurances)
			{
				var found = false;
				foreach (var visionInsurance in visionInsurances.ToArray())
					if (externalInsuranceSupplier.areEqual(localInsurance, visionInsurance))
					{
						var updateRequired = false;

						if (localInsurance.deleted)
						{
							admin.activateIns(localInsurance.insid);
						}

						if (!localInsurance.Name.Equals(visionInsurance.Name))
						{
							localInsurance.Name = visionInsurance.Name;
							updateRequired = true;
						}

						if (updateRequired)
						{
							admin.updateIns(localInsurance);
						}

						found = true;
						visionInsurances.Remove(visionInsurance);
						break;
					}

				if (!found)
				{
					if (!localInsurance.deleted)
					{
						admin.deleteIns(localInsurance.insid);
					}
				}
			}

			foreach (var visionInsurance in visionInsurances.ToArray())
			{
				visionInsurance.insid = (admin.createIns(visionInsurance));
			}
		}

		public static string[][] refreshExternalContactsList(NORMETOAdmin admin)
		{
			var externalContactsSupplier = admin.getExternalContactsSupplier();
			// With no supplier or no contacts, the method returns five null slots and changes
			// nothing stored.
			if (externalContactsSupplier == null)
				return new string[5][];

			var externalContacts = externalContactsSupplier.getContactInfo();
			if (externalContacts == null || externalContacts.Count < 1)
				return new string[5][];

			var companies = new List<string>();
			var series = new List<string>();
			var materials = new List<string>();
			foreach (var externalContact in externalContacts)
			{
				// Builds three lists of distinct, non-null manufacturer, series and material
				// names, each sorted before it is stored.
				if (externalContact.manufacturerName != null && !companies.Contains(externalContact.manufacturerName))
					companies.Add(externalContact.manufacturerName);
				if (externalContact.seriesName != null && !series.Contains(externalContact.seriesName))
					series.Add(externalContact.seriesName);
				if (externalContact.material != null && !materials.Contains(externalContact.material))
					materials.Add(externalContact.material);
			}

			var companySeriesArray = admin.readCLDefaults();
			companies.Sort();
			series.Sort();
			materials.Sort();
			// Only slots 0 to 2 of the stored defaults are replaced. Any other slots keep the
			// values read from readCLDefaults.
			companySeriesArray[0] = companies.ToArray();
			companySeriesArray[1] = series.ToArray();
			companySeriesArray[2] = materials.ToArray();
			admin.writeCLDefaults(companySeriesArray);
			// The full contact list is also stored as XML in the ContactLensLinking INI field,
			// beside the name lists.
			admin.writeINIData(INI_FID_Types.ContactLensLinking, XmlSerializeToString(externalContacts.ToArray()));
			return companySeriesArray;
		}

		public static void refreshExternalDiagnosticCodes(NORMETOAdmin admin)
		{
			// The supplier is handed the admin and does the import itself. The supplier is used
			// without a null check.
			admin.getExternalDiagnosisCodeSupplier().getExternalDiagCodes(admin);
		}

		public void sendExternalEmail(string p)
		{
			throw new System.ApplicationException("The method or operation is not implemented.");
		}

		public static Billing_Mod getBillModForDesc(Billing_Mod[] billModArr, string desc)
		{
			if (billModArr == null || string.IsNullOrEmpty(desc))
				return null;
			if (billModArr.Length < 1)
				return (null);

			foreach (var item in billModArr)
			{
				// Same search as getBillModForCode, but matches on the exact description text.
				if (item.description.Equals(desc))
					return (item);
			}

			return null;
		}

		/// <summary>
		/// Returns every descendant control of c, not c itself, in depth-first order with each
		/// parent listed before its children.
		/// </summary>
		public static List<Control> getSubControlsList(Control c)
		{
			var retList = new List<Control>();
			foreach (Control sc in c.Controls)
			{
				retList.Add(sc);
				if (sc.Controls != null)
					if (sc.Controls.Count > 0)
						retList.AddRange(getSubControlsList(sc));
			}

			return retList;
		}

		internal Patient[] getPatientCountRemindersStage2(DateTime dateTime, DateTime? endDate, int doctorID,
			out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			return Data.getPatientCountRemindersStage2(dateTime, endDate, doctorID, out alAddWrap);
		}

		internal string[] getBillingCPTcodes(int acctid, DateTime? date,
			out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			return Data.getBillingCPTcodes(acctid, date, out alAddWrap);
		}

		public static Type GetType(string typeName)
		{
			// Try Type.GetType() first. This will work with types defined
			// in the same assembly as the caller, etc.
			var type = Type.GetType(typeName);

			// If it worked, then we're done here
			if (type != null)
				return type;

			// If we still haven't found the proper type, we can enumerate all of the 
			// loaded assemblies and see if any of them define the type
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				// See if that assembly defines the named type
				type = assembly.GetType(typeName);
				if (type != null)
					return type;
			}

			// The type just couldn't be found...
			return null;
		}

		public Billing_Mod[] getBillMods()
		{
			return Data.getBillMods();
		}

		public bool deleteBillMod(string modid)
		{
			return Data.deleteBillMod(modid);
		}

		public bool createBillMod(string modifier, string descr)
		{
			// An empty modifier returns false without calling Data.
			if (string.IsNullOrEmpty(modifier))
				return false;
			return Data.createBillMod(modifier, descr);
		}

		public bool updateBillMod(string old_mod, string modifier, string descr)
		{
			// Both the old and the new modifier must be non-empty, or the update is refused before
			// it reaches Data.
			if (string.IsNullOrEmpty(old_mod) || string.IsNullOrEmpty(modifier))
				return false;
			return Data.updateBillMod(old_mod, modifier, descr);
		}

		public long? getMedCompCount(string tableName, bool? complete)
		{
			return Data.getMedCompCount(tableName, complete);
		}

		public bool closeMedRec(int acctid, DateTime? date)
		{
			return Data.closeMedRec(acctid, date);
		}

		public bool registerNovaPDF()
		{
			// With the PDF printer not installed, the method reports success without doing
			// anything.
			if (!isPDFprinterInstalled())
				return true;
			try
			{
				var guid = new Guid("{0fab2d9d-dc57-4c4f-939c-38c5382d71ba}");
				var t = System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(guid);
				// The COM object is created from a fixed CLSID and kept in the pNova field for
				// later use.
				pNova = (Interop.novapiLib.NovaPdfOptions)Activator.CreateInstance(t);

				var newInstallation = false;
				try
				{
					(pNova).Initialize2(Utilities.pdfPrinter, "Solvator Solutions, Inc",
						"NOVAPDF-LICENSE-KEY-PLACEHOLDER",
						"Crystal Practice Management");
				}
				catch (Exception)
				{
					// When Initialize2 throws, the plain Initialize call is tried with the same
					// arguments.
					newInstallation = true;
				}

				if (newInstallation)
					(pNova).Initialize(Utilities.pdfPrinter, "Solvator Solutions, Inc",
						"NOVAPDF-LICENSE-KEY-PLACEHOLDER",
						"Crystal Practice Management");
				// Three executable names are licensed in turn, and any failure jumps to the catch
				// below.
				pNova.LicenseApplication("SPLWOW64.EXE");
				pNova.LicenseApplication("Crystal.exe");
				pNova.LicenseApplication("Crystal_temp.exe");
			}
			catch (Exception)
			{
				// A registration error asks the user whether to reinstall. A result of 1 runs
				// createPDFPrinter_Click and returns false, and any other answer falls through to
				// return true.
				var result = ShowBox("Error with GarteLix PDF Printer", "There was an error registering GarteLix Printer. A reinstall of the NovaPDF software is most likely required. Would you like this reinstalled now?", new[] { "Yes", "No" }, 2);
				if (result == 1) { createPDFPrinter_Click(new object(), null); return false; }
			}

			return true;
		}
	}
}
