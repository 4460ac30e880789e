/*
 * Fetches VSP catalog lists with NORMETOWebRequest.getList, stores them through Data and returns
 * the list as read back by getVSP_List, with an integer list number choosing which list. The same
 * numbers are mapped to download types by convertPMIlist and to upgrade-code maps by getPMImap.
 * Claim status, submission dates and custom labs pass straight to Data. A Google access token is
 * kept as JSON in INI data and refreshed when it has expired. Schedule refreshes go to a handler
 * set by registerExternalAppointmentSync, and the shared Admin instance and AppDataCont are
 * created lazily under locks.
 */
using NORMETO.VSP;
using NORMETO.VSP.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using normeto.opti.utilities;

namespace normeto.libs
{
	public partial class NORMETOAdmin : IAdmin
	{
		/// <summary>
		/// Updates current databases with plans and prices after casereview from iCare web page
		/// </summary>
		public DownloadCollection saveVSP_List(BackgroundWorker bw, IForm form, int num, string phoneID)
		{
			// The list number picks one branch. Most branches download typed items, widen them to
			// VSP_Catalog_Item and pass them to saveRetrieveItems. Numbers 13, 20 to 23 and 29 to
			// 31 call local getList_ methods without using bw, form or phoneID. Any other number,
			// such as 3, 19 or 33, returns an empty DownloadCollection and sends no request.
			if (num == 2)
			{
				List<VSP_Lens_VisionType> list = NORMETOWebRequest.getList<VSP_Lens_VisionType>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_Lens_VisionType, form, phoneID);
				// A List<VSP_Lens_VisionType> cannot be passed where a List<VSP_Catalog_Item> is
				// expected, so a new list sized to the download is filled one element at a time.
				// The same copy step repeats in every typed branch below.
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_Lens_VisionType, list2);
			}
			if (num == 4)
			{
				List<VSP_Lens_MaterialType> list = NORMETOWebRequest.getList<VSP_Lens_MaterialType>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_Lens_MaterialType, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_Lens_MaterialType, list2);
			}
			if (num == 5)
			{
				List<VSP_Lens> list = NORMETOWebRequest.getList<VSP_Lens>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_Lenses, form, phoneID);
				// Only lenses that pass the formulary checks below go into tmp, so num 5 stores
				// fewer lenses than getLensStyles, which saves the download unfiltered.
				List<VSP_Lens> tmp = new List<VSP_Lens>();
				//verify that lenses are valid
				foreach (VSP_Lens v in list) {
					// A lens is kept in two cases: it has no formulary assessment, or it has one
					// and is currently in force. In force means the effective date parses and is
					// earlier than now, and the limit date either starts with "9999" or parses to
					// a time later than now. A lens that became effective yesterday and whose
					// limit date is next month is kept. A lens whose limit date has passed, or
					// whose effective date is empty, unparseable or in the future, is dropped.
					DateTime dt = DateTime.MinValue;
					if (v.spectacleLensFormularyAssessment != null) {
						if (String.IsNullOrEmpty(v.spectacleLensFormularyAssessment.formularyEffectiveDate)) continue;
						// dt is reused by the limit-date parse below, so its value after the
						// effective-date check does not matter.
						if (DateTime.TryParse(v.spectacleLensFormularyAssessment.formularyEffectiveDate, out dt)) {
							if (dt < DateTime.Now) {
								//check expiration
								if (String.IsNullOrEmpty(v.spectacleLensFormularyAssessment.formularyLimitDate)) continue;
								// A limit date that starts with "9999" is accepted without
								// parsing. Any other limit date must parse and be later than now.
								if (v.spectacleLensFormularyAssessment.formularyLimitDate.StartsWith("9999") || (DateTime.TryParse(v.spectacleLensFormularyAssessment.formularyLimitDate, out dt) && dt > DateTime.Now)) {
									tmp.Add(v);
								}
							}
						}

					} else {
						tmp.Add(v);
					}

				}
				// Lenses are saved with saveVSP_ListLenses rather than saveRetrieveItems, then
				// read back with an empty filter, as saveRetrieveItems does.
				Data.saveVSP_ListLenses(tmp);
				return getVSP_List(NORMETOWebRequest.DownloadListType.VSP_Catalog_Lenses, string.Empty);
			}
			if (num == 8)
			{
				List<VSP_Catalog_Lens_Option> list = NORMETOWebRequest.getList<VSP_Catalog_Lens_Option>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Anti_reflective, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Anti_reflective, list2);
			}
			if (num == 9)
			{
				List<VSP_Catalog_Lens_Option> list = NORMETOWebRequest.getList<VSP_Catalog_Lens_Option>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Anti_scratch, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Anti_scratch, list2);
			}
			if (num == 10)
			{
				List<VSP_Catalog_TintSample> list = NORMETOWebRequest.getList<VSP_Catalog_TintSample>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Colored, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Colored, list2);
			}
			if (num == 11)
			{
				List<VSP_Catalog_Lens_Option> list = NORMETOWebRequest.getList<VSP_Catalog_Lens_Option>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Mirror_coat, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Mirror_coat, list2);
			}
			if (num == 12)
			{
				List<VSP_Catalog_Lens_Option> list = NORMETOWebRequest.getList<VSP_Catalog_Lens_Option>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Polarized, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Polarized, list2);
			}
			// No request is made for this number; the result comes only from getList_Thickness.
			if (num == 13) return getList_Thickness();
			if (num == 15)
			{
				List<VSP_CL_MaterialType> list = NORMETOWebRequest.getList<VSP_CL_MaterialType>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_CL_MaterialType, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_CL_MaterialType, list2);
			}
			// These lists are requested directly as VSP_Catalog_Item, so no copy step is needed.
			if (num == 16) return downloadSaveList(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_CL_ColorGroup, form, phoneID);
			if (num == 17) return downloadSaveList(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_CL_BrandName, form, phoneID);
			if (num == 20) return getList_ExamCPT();
			if (num == 21) return getList_FrameSupplier();
			if (num == 22) return getList_FrameType();
			if (num == 23) return getList_FrameShape();
			if (num == 24)
			{
				List<VSP_Catalog_Lens_Option> list = NORMETOWebRequest.getList<VSP_Catalog_Lens_Option>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Aspheric, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Aspheric, list2);
			}
			if (num == 25)
			{
				List<VSP_Catalog_Lens_Option> list = NORMETOWebRequest.getList<VSP_Catalog_Lens_Option>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Oil_Treatment, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Oil_Treatment, list2);
			}
			if (num == 26)
			{
				List<VSP_Catalog_Lens_Option> list = NORMETOWebRequest.getList<VSP_Catalog_Lens_Option>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Ultraviolet, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Ultraviolet, list2);
			}
			if (num == 27)
			{
				List<VSP_Catalog_Lens_Option> list = NORMETOWebRequest.getList<VSP_Catalog_Lens_Option>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Photochromic, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Photochromic, list2);
			}
			if (num == 28)
			{
				List<VSP_Catalog_Lens_Option> list = NORMETOWebRequest.getList<VSP_Catalog_Lens_Option>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Diamond_Hard, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Diamond_Hard, list2);
			}
			if (num == 29) return getList_PressOnPrism();
			if (num == 30) return getList_NosePads();
			if (num == 31) return getList_SlabOff();
			if (num == 32)
			{
				List<VSP_Catalog_Manufacturer> list = NORMETOWebRequest.getList<VSP_Catalog_Manufacturer>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_Lens_Manufacturer, form, phoneID);
				List<VSP_Catalog_Item> list2 = new List<VSP_Catalog_Item>(list.Count);
				foreach (VSP_Catalog_Item c in list) list2.Add(c);
				return saveRetrieveItems(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_Lens_Manufacturer, list2);
			}
			if (num == 34) return downloadSaveList(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_Frame_Color, form, phoneID);
			// Reached for any number not handled above; callers get an empty collection, not an
			// exception.
			return new DownloadCollection();
		}

		/// <summary>
		/// Shared path for lists whose items need no subtype: it downloads as VSP_Catalog_Item and
		/// then saves and re-reads.
		/// </summary>
		DownloadCollection downloadSaveList(BackgroundWorker bw, NORMETOWebRequest.DownloadListType t, IForm form,
			string phoneID)
		{
			var items = NORMETOWebRequest.getList<VSP_Catalog_Item>(bw, t, form, phoneID);
			return saveRetrieveItems(bw, t, items);
		}
		/// <summary>
		/// Saves the items under download type t, then returns getVSP_List for the same type with
		/// an empty filter. The caller therefore gets the stored list, not the raw download.
		/// </summary>
		DownloadCollection saveRetrieveItems(BackgroundWorker bw, NORMETOWebRequest.DownloadListType t, List<VSP_Catalog_Item> items)
		{
			Data.saveVSP_ListCatalogItem(items, t);
			return getVSP_List(t, string.Empty);
		}

		/// <summary>
		/// Refresh current databases for only Lens Styles after casereview from iCare web page
		/// </summary>
		public DownloadCollection getLensStyles(BackgroundWorker bw, IForm form, string phoneID)
		{
			// Same download and save as num 5 in saveVSP_List, but without filtering lenses by
			// formulary dates.
			List<VSP_Lens> list = NORMETOWebRequest.getList<VSP_Lens>(bw, NORMETOWebRequest.DownloadListType.VSP_Catalog_Lenses, form, phoneID);
			Data.saveVSP_ListLenses(list);
			return getVSP_List(NORMETOWebRequest.DownloadListType.VSP_Catalog_Lenses, string.Empty);
		}

		/// <summary>
		/// Adds list to database passed. This is used with the webcam to append labs that can be selected by
		/// optometrists when they are done.
		/// </summary>
		public int saveList_CustomLabs(DownloadCollection collection)
		{
			// Stores the collection under the list name "CustomLabs" and returns the integer that
			// Data.saveList reports.
			return Data.saveList("CustomLabs", collection);
		}
		public int setSubmitted(string authID, DateTime submitDate)
		{
			// Forwards to Data and returns its integer result unchanged.
			return Data.setSubmitted(authID, submitDate);
		}
		public int updateClaimStatus(string authNumber, string status)
		{
			return Data.updateClaimStatus(authNumber, status);
		}

		/// <summary>
		/// converts PMI type lists to vsp lists (which are split up).
		/// </summary>
		public static NORMETOWebRequest.DownloadListType convertPMIlist(int listnum)
		{
			// Maps a list number to its download type. Number 3 gives UPC codes, and 19 and 20
			// give the exam CPT and ICD lists. Number 33 and any unlisted number, such as 6 or 18,
			// throw an ApplicationException("no match") instead of returning a default.
			switch (listnum)
			{
				case 2:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Lens_VisionType;
				case 3:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_UPC_Codes;
				case 4:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Lens_MaterialType;
				case 5:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Lenses;
				case 8:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Anti_reflective;
				case 9:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Anti_scratch;
				case 10:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Colored;
				case 11:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Mirror_coat;
				case 12:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Polarized;
				case 13:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Thickness;
				case 15:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_CL_MaterialType;
				case 16:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_CL_ColorGroup;
				case 17:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_CL_BrandName;
				case 19:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Exams_CPT;
				case 20:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Exams_ICD;
				case 21:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Frame_Supplier;
				case 22:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Frame_Type;
				case 23:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Frame_Shape;
				case 24:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Aspheric;
				case 25:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Oil_Treatment;
				case 26:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Ultraviolet;
				case 27:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Photochromic;
				case 28:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_TreatmentType_Diamond_Hard;
				case 29:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Frame_PressOnPrism;
				case 30:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Frame_NosePads;
				case 31:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Frame_SlabOff;
				case 32:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Lens_Manufacturer;
				case 34:
					return NORMETOWebRequest.DownloadListType.VSP_Catalog_Frame_Color;
				case 33:
				default:
					throw new ApplicationException("no match");
			}
		}

		/// <summary>
		/// gets the given PMI item by id 0 -> n.
		/// </summary>
		public DownloadCollection getPMIList(int num)
		{
			// The index is checked against listsdb, so -1 or listsdb.Length gives an empty
			// collection instead of an index error. A valid index fetches the list whose name is
			// stored at that position.
			if (num < 0 || num >= listsdb.Length)
				return new DownloadCollection();
			return Data.getList(listsdb[num]);
		}

		/// <summary>
		/// gets the given PMI item by ListNum.
		/// </summary>
		public string[][] getPMImap(int listnum)
		{
			// Only list numbers 5, 9, 12, 24, 25, 27 and 28 have upgrade-code maps.
			switch (listnum)
			{
				case 5:
					return Data.getPMIUpgradeCodeMapForLensStyles();
				case 9:
					return Data.getPMIUpgradeCodeMapForTintType();
				case 12:
					return Data.getPMIUpgradeCodeMapForLensEdge();
				case 24:
					return Data.getPMIUpgradeCodeMapForARCoating();
				case 25:
					return Data.getPMIUpgradeCodeMapForScratchCoating();
				case 28:
					return Data.getPMIUpgradeCodeMapForUVCoating();
				case 27:
					return Data.getPMIUpgradeCodeMapForMirrorCoating();
			}
			// Every other number gets an empty jagged array rather than null, so callers can loop
			// over the result without a null check.
			return new string[0][];
		}

		public void clearVspLists()
		{
			Data.clearVspLists();
		}

		public bool getVspActive()
		{
			// The flag is read from whatever company record getComp returns at the time of the
			// call.
			Company comp = getComp();
			return comp.vspEnabled;
		}

		public bool getVSPUserActive()
		{
			// A null result means no stored user, so false. Otherwise the dictionary must hold an
			// "active" entry, and only the exact string "1" counts as active.
			Dictionary<string, string> data = VSP_GetOldUserInfo();
			if (data != null)
			{
				return (data["active"] == "1");
			}
			return false;
		}
		/// <summary>
		/// Returns a usable access token or throws. Any exception on the way is shown through
		/// Logger.MessageBoxShow and then turned into the final ApplicationException.
		/// </summary>
		public string getGoogleAccesToken(string emailAddress)
		{
			try
			{
				var data = getINIData(INI_FID_Types.GoogleSettings);
				// Contains looks for the address anywhere in the stored JSON text. Stored settings
				// for a different address, or no settings at all, lead to new settings from
				// GMailAuthForm, which are written to the GoogleSettings INI entry.
				if (String.IsNullOrEmpty(data) || !data.Contains(emailAddress))
				{
					var g = new normeto.opti.utilities.GMailAuthForm(emailAddress);
					var settings = g.Settings;
					settings.email.address = emailAddress;

					data = Utilities.obj2json(settings);
					this.writeINIData(INI_FID_Types.GoogleSettings, data);
				}
				// The JSON is parsed again even when it was just written, so both paths use the
				// same userSettings object below.
				var userSettings = data.json2obj<normeto.opti.utilities.GoogleSettings>();
				if (userSettings != null && userSettings.email != null)
				{
					// A token with no expiry time is treated as expired. The refresh replaces the
					// whole email section, so the address is set again before the settings are
					// written back.
					if (!userSettings.email.expires.HasValue || DateTime.Now > userSettings.email.expires.Value)
					{
						userSettings.email = normeto.opti.utilities.GMailAuthForm.refreshTokens(userSettings.email.refresh_token);
						userSettings.email.address = emailAddress;
						this.writeINIData(INI_FID_Types.GoogleSettings, Utilities.obj2json(userSettings));
					}
					return userSettings.email.access_token;
				}
			}
			catch (Exception e1)
			{
				Logger.MessageBoxShow(e1);
			}

			// Reached when the settings or their email section are null, or after a logged
			// exception.
			throw new ApplicationException("Google Access token not available");
		}
		public void refreshExternalSchedule()
		{
			// The public method calls the private handler, whose signature matches a DoWork event
			// handler, with a null sender and null arguments.
			refreshExternalSchedule(null, null);
		}
		public void refreshForceExternalSchedule()
		{
			refreshForceExternalSchedule(null, null);
		}
		private void refreshExternalSchedule(object sender, DoWorkEventArgs e)
		{
			// With no handler registered the call does nothing. The non-forced refresh passes
			// false to appointmentDownload, while the forced one below passes true.
			if (schedsync != null)
				schedsync.appointmentDownload(false, reloadSchedule);
		}
		private void refreshForceExternalSchedule(object sender, DoWorkEventArgs e)
		{
			if (schedsync != null)
				schedsync.appointmentDownload(true, reloadSchedule);
		}
		public bool isRefreshingSchedule()
		{
			// Reports false when no handler is registered.
			if (schedsync != null)
				return schedsync.isRefreshingSchedule(reloadSchedule);
			return false;
		}
		public void registerExternalAppointmentSync(IExternalAppointmentSync handler)
		{
			// Registering replaces any earlier handler. Passing null turns the refresh methods
			// into no-ops.
			this.schedsync = handler;
		}
		public IExternalAppointmentSync getExternalAppointmentSync()
		{
			return schedsync;
		}
		public void registerExternalProviderScheduleSync(IExternalProviderScheduleSync handler)
		{
			this.provschedsync = handler;
		}
		public IExternalProviderScheduleSync getExternalProviderScheduleSync()
		{
			return provschedsync;
		}
		public static bool IsNotInstantiated()
		{
			// Reads the static field without taking admin_lockObj and does not trigger creation.
			return NORMETOAdmin.admin == null;
		}
		public static NORMETOAdmin Admin
		{
			get
			{
				bool initialized = false;
				// Only the thread that created the instance sets initialized. initWithDb runs
				// after the lock is released, in that thread only. The error from initNORMETOAdmin
				// is not used here.
				lock (admin_lockObj)
				{
					if (admin == null)
					{                                            
                        Exception ex = null;
						initialized = initNORMETOAdmin(out ex);
					}
				}
				// Admin here goes through this getter again. If initNORMETOAdmin has set admin,
				// the nested call skips creation, leaves its own initialized false, and initWithDb
				// runs only once.
				if (initialized)
					Admin.initWithDb();
				return admin;
			}
			set
			{
				// The setter takes the same lock as the getter, so replacing the instance cannot
				// interleave with creating it.
				lock (admin_lockObj)
				{
					admin = value;
				}
			}
		}
		// no DB check solo version
		public static NORMETOAdmin Admin2
		{
			get
			{
				// Never creates the instance, so it returns null until Admin has been read or set.
				lock (admin_lockObj)
				{
					return admin;
				}
			}
		}
		public AppDataContainer_ValvaRel AppDataCont
		{
			get
			{
				// The first check skips the lock once the container exists. The second check,
				// inside the lock, stops two threads that both passed the first check from each
				// creating a container.
				if (appDataCont_isInit == false)
				{
					lock (appDataCont_lockObj)
					{
						if (appDataCont_isInit == false)
						{
							appDataCont = new AppDataContainer_ValvaRel();
							appDataCont_isInit = true;
						}
					}
				}
				return appDataCont;
			}
		}
	}
}
