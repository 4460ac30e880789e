/*
 * Reads and writes the settings stored as numbered INI records through `Data`. It turns them into
 * typed values: option groups, dates, fields, pages, F9s and medical-record templates. Most option
 * readers go through `readIniFile`, which splits each record line on its leading number into one
 * string array per group. Template readers share the cached `currentTemplate` and `arraTemplate`
 * fields. `getTemplate(type, templateid)` fills these caches, `saveTemplate` sets
 * `currentTemplate` to the saved template, and `resetTemplates` clears both. The file ends with
 * pass-through query and update calls to the main database handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using normeto.opti.utilities;
using NORMETO.VSP.Interface;
using System.Linq;
using System.Data;

namespace normeto.libs
{
	public partial class NORMETOAdmin: IAdmin
	{
		/// <summary>
		/// Only the first of the one group that `readIniFile` returns is used, so every other index
		/// in the record is dropped.
		/// </summary>
		public string[] readBillGroupDefaults()
		{
			return readIniFile(INI_FID_Types.BillGroupDefaults, 1)[0];
		}
		/// <summary>
		/// Reads eleven option groups and fills groups 1, 2 and 5 through 10 with built-in lists
		/// when the stored record has no lines for them; groups 0, 3 and 4 stay as read, even when
		/// empty.
		/// </summary>
		public string[][] readBillingDefaults()
		{
			string[][] billingDefaults = readIniFile(INI_FID_Types.BillingDefaults, 11);
			// This indexing relies on `readIniFile` having succeeded; its outer catch returns an
			// array whose entries are null, so `.Length` would throw here.
			if(billingDefaults[1].Length == 0)
				billingDefaults[1] = new string[] { "*Patient Amount", "Total Amount (Pat and Ins)" };
			if(billingDefaults[2].Length == 0)
				billingDefaults[2] = new string[] { "VISA", "Mastercard", "American Express", "Dinner's Club", "Discover" };
			if (billingDefaults[5].Length == 0)
				billingDefaults[5] = new string[] { "*Yes", "No" };
			if (billingDefaults[6].Length == 0)
				billingDefaults[6] = new string[] { "*Yes", "No" };
			if (billingDefaults[7].Length == 0)
				billingDefaults[7] = new string[] { "*No", "Yes" };
			if (billingDefaults[8].Length == 0)
				billingDefaults[8] = new string[] { "Coupon", "Friends and Family discount", "Courtesy Discount" };
            if (billingDefaults[9].Length == 0)
                billingDefaults[9] = new string[] { "*No", "Yes" };
            if (billingDefaults[10].Length == 0)
                billingDefaults[10] = new string[] { "*No", "Yes" };
			return billingDefaults;
		}
		public string[][] readCLDefaults()
		{
			return readIniFile(INI_FID_Types.CLDefaults, 7);
		}
		public string[][] readCLOrderDefaults()
		{
			return readIniFile(INI_FID_Types.CLOrderDefaults, 10);
		}
		public string[][] readCLPresDefaults()
		{
			return readIniFile(INI_FID_Types.CLRXDefaults, 6);
		}
		public string[][] readExamDefaults()
		{
			return readIniFile(INI_FID_Types.ExamDefaults, 4);
		}
		/// <summary>
		/// Returns null for null or empty text, otherwise the first successful parse of two
		/// attempts, or null if both fail.
		/// </summary>
		public static DateTime? readDate(string temp)
		{
			if (temp == null || temp.Equals("")) return null;
			// The initial value is overwritten by each TryParse call through `out`.
			DateTime dt = DateTime.Today;
			//THIS IS A HACK TO FORCE DATE TO BE US-FIRST IN CITY WHERE DATE IS EURO-FIRST
			if(DateTime.TryParseExact(temp, "MM/dd/yyyy", new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out dt))
				return dt;
			else if (DateTime.TryParse(temp, out dt))
				return dt;
			else
				return null;
		}
		/// <summary>
		/// Same two-step parse as `readDate` but for a 12-hour clock, so "02:30 PM" matches the
		/// exact format. The format has no date part, so the result carries the current date.
		/// </summary>
		public static DateTime? readTime (string temp)
		{
			if (temp == null || temp.Equals("")) return null;
			DateTime dt = DateTime.Today;
			// The exact en-US pattern is tried first; only text it rejects falls through to the
			// current-culture parse.
			if (DateTime.TryParseExact (temp, "hh:mm tt", new System.Globalization.CultureInfo ("en-US"), System.Globalization.DateTimeStyles.None, out dt))
				return dt;
			else if (DateTime.TryParse (temp, out dt))
				return dt;
			else
				return null;
		}
        public string[][] readDrugRXDefaults()
        {
            return readIniFile(INI_FID_Types.DrugRxDefaults, 7);
        }
        private string[][] condense(List<List<string>> list)
        {
            string[][] final = new string[list.Count][];
            for (int i = 0; i < list.Count; i++) {
                final[i] = list[i].ToArray();
            }
            return final;
        }
		/// <summary>
		/// The F9s XML comes from INI record 55 when the company has `newArra` set. It falls back
		/// to record 34 when that flag is off, `company` is null, or record 55 is null or empty.
		/// </summary>
		public F9s[] readF9sArraFile()
		{
			string xml = null;
			if(company != null && company.newArra)
			{
				xml = Data.getINIdata(55);
			}
			if(string.IsNullOrEmpty(xml))
			{
				xml = Data.getINIdata(34);
			}
			return CompShared.readF9sFile(xml);
		}
		/// <summary>
		/// Serves the cached template when its id matches, otherwise loads the template from `Data`
		/// without caching it.
		/// </summary>
		private F9s[] readF9sFile(string templateid)
		{
			if(currentTemplate != null && currentTemplate.templateid.Equals(templateid)) return currentTemplate.F9sArray;

			MedRecTemplate template = Data.getTemplate(templateid);
			return template.F9sArray;
		}
		/// <summary>
		/// For `All` the local F9s come first and the Arra F9s are appended after them; any other
		/// enum value returns null.
		/// </summary>
		public F9s[] readF9sFile(MedRecDataType mrdt, string templateid)
		{
            switch (mrdt)
            {
                case MedRecDataType.Local:
					return readF9sFile(templateid);
                case MedRecDataType.Arra:
					return readF9sArraFile();
                case MedRecDataType.All:
                    List<F9s> list = new List<F9s>();
					list.AddRange(readF9sFile(templateid));
					list.AddRange(readF9sArraFile());
					return list.ToArray();
                default:
					return null;
            }
		}
        /// <summary>
        /// An empty string yields an empty array without parsing. Otherwise each `f9` element
        /// anywhere under the root becomes one `F9s`, in document order.
        /// </summary>
        private F9s[] readF9sXml(string xml)
        {
            if (xml.Equals(""))
                return new F9s[0];

            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            XmlNodeList list = document.DocumentElement.GetElementsByTagName("f9");
            F9s[] fields = new F9s[list.Count];
            for (int i = 0; i < list.Count; i++)
                fields[i] = F9s.parseXML((XmlElement)list[i]);
            return fields;
        }
		/// <summary>
		/// Builds the local pages from the FieldPages INI record and the Arra pages from their own
		/// record. The Arra pages are appended after the local ones with their `page` set to
		/// `arratab`.
		/// </summary>
		public FieldPage[] readFieldPagesFile(MedRecDataType mrdt, int arratab)
		{
			FieldPage[] pages = null;

            if(mrdt == MedRecDataType.Local || mrdt == MedRecDataType.All) pages = readFieldPagesFile(INI_FID_Types.FieldPages);
			else pages = new FieldPage[0];

			FieldPage[] pagesArra = null;
			if(mrdt == MedRecDataType.Arra || mrdt == MedRecDataType.All) pagesArra = readFieldPagesArraFile();
            else pagesArra = new FieldPage[0];

			// With no Arra pages the local array is returned as is; for `Arra` alone this can be
			// the empty array created on the else branch.
			if(pagesArra.Length == 0) return pages;

            FieldPage[] ret = new FieldPage[pages.Length + pagesArra.Length];
            System.Array.Copy(pages, ret, pages.Length);
            // For example, three local pages and two Arra pages give a five-element result. The
            // last two carry `page` equal to `arratab`, and that value is written onto the Arra
            // page objects themselves.
            for(int i = 0; i < pagesArra.Length; i++)
            {
                pagesArra[i].page = arratab;
                ret[pages.Length + i] = pagesArra[i];
            }
			return ret;
		}
		/// <summary>
		/// Unlike the overload above, local pages come from the template rather than the INI
		/// record, and in the `Arra` case the page numbers are left as loaded.
		/// </summary>
		public FieldPage[] readFieldPagesFile(MedRecDataType mrdt, int arratab, string templateid)
		{
            switch (mrdt)
            {
                case MedRecDataType.Local:
                    FieldPage[] list = readFieldPagesFile(templateid);
                    return list;
                case MedRecDataType.Arra:
                    return readFieldPagesArraFile();
                case MedRecDataType.All:
                    List<FieldPage> list2 = new List<FieldPage>();
                    list2.AddRange(readFieldPagesFile(templateid));
                    FieldPage[] arra = readFieldPagesArraFile();
                    foreach (FieldPage page in arra)
                        page.page = arratab;
                    list2.AddRange(arra);
                    return list2.ToArray();
                default:
                    return null;
            }
		}
		private FieldPage[] readFieldPagesFile(INI_FID_Types ift)
		{
			string xml = Data.getINIdata((int)ift);
			return CompShared.readFieldPagesFile(xml);
		}
		private FieldPage[] readFieldPagesFile(string templateid)
		{
			if(currentTemplate != null && currentTemplate.templateid.Equals(templateid)) return currentTemplate.FieldPageArray;

			MedRecTemplate template = Data.getTemplate(templateid);
			return template.FieldPageArray;
		}
		/// <summary>
		/// Uses the same record-choosing rule as `readF9sArraFile`, with records 56 and 35.
		/// </summary>
		private FieldPage[] readFieldPagesArraFile()
		{
			string xml = null;
			if(company != null && company.newArra)
			{
				xml = Data.getINIdata(56);
			}
			if(string.IsNullOrEmpty(xml))
			{
				xml = Data.getINIdata(35);
			}
			return CompShared.readFieldPagesFile(xml);
		}
		/// <summary>
		/// Loads or reuses the cached template for the current template id and returns its field
		/// array.
		/// </summary>
		public Field[] readCurrentFieldsFile(MedRecDataType mrdt)
		{
			MedRecTemplate template = getTemplate(mrdt);
			return template.FieldArray;
		}
		public Field[] readFieldsFile(MedRecDataType mrdt, string templateid)
		{
			switch(mrdt)
			{
				case MedRecDataType.Local:
					return readFieldsFile(INI_FID_Types.Fields, templateid);
				case MedRecDataType.Arra:
					return readFieldsArraFile();
				case MedRecDataType.All:
					List<Field> list = new List<Field>();
					list.AddRange(readFieldsFile(INI_FID_Types.Fields, templateid));
					list.AddRange(readFieldsArraFile());
					return list.ToArray();
				default:
					return null;
			}
		}
		private Field[] readFieldsFile(INI_FID_Types ift)
		{
			string xml = Data.getINIdata((int)ift);
			return CompShared.readFieldsFile(xml);
		}
		/// <summary>
		/// Uses the cached template when ids match. Otherwise it loads `templateid`, then falls
		/// back to the id stored as current, and returns an empty array only when both loads give
		/// null.
		/// </summary>
		public Field[] readFieldsFile(INI_FID_Types ift, string templateid)
		{
			if(currentTemplate != null && currentTemplate.templateid != null && currentTemplate.templateid.Equals(templateid))
				return currentTemplate.FieldArray;

			MedRecTemplate template = Data.getTemplate(templateid);
			if(template == null) template = Data.getTemplate(getCurrentTemplateID());

			if(template == null) return new Field[0];

			return template.FieldArray;
		}
		/// <summary>
		/// Uses the same record-choosing rule as `readF9sArraFile`, with records 54 and 33.
		/// </summary>
		private Field[] readFieldsArraFile()
		{
			string xml = null;
			if(company != null && company.newArra)
			{
				xml = Data.getINIdata(54);
			}
			if(string.IsNullOrEmpty(xml))
			{
				xml = Data.getINIdata(33);
			}
			return CompShared.readFieldsFile(xml);
		}
        /// <summary>
        /// Uses the caller's container when given, otherwise the shared `Admin.AppDataCont`. It
        /// returns null, not an empty array, when settings, the sorted field list or the matches
        /// are missing.
        /// </summary>
        public Field[] readCurrentDiagFields(AppDataContainer_ValvaRel appDataCont = null)
        {
            DataBean.MedRecSettings settings = null;
            if (appDataCont != null)
                settings = appDataCont.getMedRecSettings(false, false);
            else
                settings = Admin.AppDataCont.getMedRecSettings(false, false);
            if (settings == null || !ValneVo.NotNullOrEmpty(settings.fieldListTypeSorted)) return null;

            Field searchField = new Field();
			searchField.type = Field.FieldType.diagCode;
			// The search runs over `fieldListTypeSorted` with the type comparer, so only `type` is
			// set on the probe field and every field of type `diagCode` is returned.
			List<Field> list = ValneVo.SearchList_GetAllMatching(searchField, settings.fieldListTypeSorted, Field.CompareType());
            if (!ValneVo.NotNullOrEmpty(list)) return null;
            // The loop walks backwards so that removing an invisible field does not shift the
            // fields not yet checked.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                Field f = list[i];
                if (f.visible) continue;
                ValneVo.RemoveAt(list, i);
            }
            return ValneVo.ToArray(list);
        }
		/// <summary>
		/// Starts from the merged local and Arra fields of the current template and keeps the
		/// visible ones of type `diagCode` or `drugrx`, in their original order.
		/// </summary>
		public Field[] readCurrentDiagAndDrugFields()
		{
			Field[] allfields = readCurrentFieldsFile(MedRecDataType.All);
			List<Field> list = new List<Field>();
			for(int i = 0; i < allfields.Length; i++)
			{
				if(allfields[i].visible && (allfields[i].type == Field.FieldType.diagCode ||
				                          allfields[i].type == Field.FieldType.drugrx))
					list.Add(allfields[i]);
			}
			return list.ToArray();
		}
		public Field[] readCurrentBillFields()
		{
			Field[] allfields = readCurrentFieldsFile(MedRecDataType.All);
			List<Field> list = new List<Field>();
			for(int i = 0; i < allfields.Length; i++)
				if(allfields[i].type == Field.FieldType.billCode && allfields[i].visible)
					list.Add(allfields[i]);
			return list.ToArray();
		}
		public string[][] readFramesPageDefaults()
		{
			return readIniFile(INI_FID_Types.FramesPageDefaults, 29);
		}
        public string[][] readDVIDefaults()
        {
            return readIniFile(INI_FID_Types.DVISetting, 10);
        }
		public string[][] readHCFADefaults()
		{
			return readIniFile(INI_FID_Types.HCFADefaults, 6);
		}
		/// <summary>
		/// Deserializes the marketing XML. Null or empty text and any deserialization exception
		/// both give null, so callers cannot tell a missing record from a malformed one.
		/// </summary>
		public MarketCollection readMarketingDefaults()
		{
			string xml = readINIString(INI_FID_Types.MarketingDefaults);
            if (string.IsNullOrEmpty(xml))
                return null;
            try { return XmlDeserializeFromString<MarketCollection>(xml); }
            catch (Exception e) {}
            return null;
		}
        /// <summary>
        /// A missing or unreadable PQRS record counts as disabled.
        /// </summary>
        public bool pqrsEnabled()
        {
            PqrsDefault pqrs = readPqrsDefault();
            if (pqrs == null) return false;
            return pqrs.enabled;
        }
        public PqrsDefault readPqrsDefault()
        {
            string xml = readINIString(INI_FID_Types.PQRS);
            if (string.IsNullOrEmpty(xml))
                return null;
            try { return XmlDeserializeFromString<PqrsDefault>(xml); }
            catch (Exception e) { }
            return null;
        }
		public MarketPresetBundle readMarketPresets()
		{
			string xml = readINIString(INI_FID_Types.MarketingPresets);
			if(string.IsNullOrEmpty(xml)) return null;
			try		
				{ return XmlDeserializeFromString<MarketPresetBundle>(xml); }
			catch (Exception e)
				{ }
			return null;
		}
		/// <summary>
		/// Parses a record whose lines look like "index,value" into `num_fields` groups. For
		/// example, "3,VISA" adds "VISA" to group 3, and "12,abc" adds "abc" to group 12. Groups
		/// with no lines become empty arrays. An exception outside the per-line handler is logged,
		/// and the method then returns an array of `num_fields` null entries.
		/// </summary>
		private string[][] readIniFile(INI_FID_Types fid, int num_fields)
		{
			try {
				string filedata = Data.getINIdata((int)fid);
				if(filedata == null)
					filedata = "";
				StringReader reader = new StringReader(filedata);
				List<string>[] list = new List<string> [num_fields];
				string temp = string.Empty;
				while((temp = reader.ReadLine()) != null)
				{
					try
					{
						if(string.IsNullOrEmpty(temp)) continue;
						// The index is the text before the first comma. A line without a comma or
						// with a non-numeric prefix throws, and the inner catch handles it.
						int index = int.Parse(temp.Substring(0, temp.IndexOf(',')));
						// When the index is outside the requested group count, the following line
						// is also read here and dropped before the loop reads again.
						if(index >= list.Length) temp = reader.ReadLine();
						else
						{
							// In the patient-default record a group-6 value that begins with "<"
							// may span lines. Lines are joined with CRLF until one ends with ">"
							// or the input runs out.
							if(fid == INI_FID_Types.PatientDefaults && temp != null && temp.StartsWith("6,<"))
							{
								while(!temp.EndsWith(">"))
								{
									string temp2 = reader.ReadLine();
									if(temp2 == null) break;
									temp += "\r\n" + temp2;
								}
							}
						}
						if(index < list.Length)
						{
							if(list[index] == null) list[index] = new List<string>();
							// The value starts after "N," for one-digit indexes and after "NN,"
							// for two-digit ones. Indexes of 100 or more would need a longer cut
							// than these two cases.
							if (index<10) list[index].Add(temp.Substring(2));
							else list[index].Add(temp.Substring(3));
						}
					}
					catch(Exception ex)
					{Logger.WriteError (ex);
						// After a failed line has been logged, one more line is read here, and the
						// loop header then reads the next, so the line after a bad one is skipped.
						temp = reader.ReadLine();
					}
				}
				reader.Close();
				string[][] final = new string[num_fields][];
				for(int i = 0; i < num_fields; i++)
				{
					if(list[i] == null)
						final[i] = new string[0];
					else
						final[i] = list[i].ToArray();
				}
				return final;
			}
			catch(Exception ex)
			{Logger.WriteError (ex);
			}
			return new string[num_fields][];
		}
		public INIFile getINIFile(int fid)
		{ return Data.getINIFile(fid); }
		public string[][] readInventoryDefaults()
		{ return readIniFile(INI_FID_Types.InventoryDefaults, 1); }
		/// <summary>
		/// Record 42 holds XML that `Rslip` turns into flags; `writeRslipDefaults` stores the XML
		/// it produces back into the same record.
		/// </summary>
		public bool[] readRslipDefaults()
		{
			string xml = Data.getINIdata(42);
			return Rslip.parseDefaultsXML(xml);
		}
		public bool writeRslipDefaults(bool[] vals)
		{
			return Data.updateINIFile(42, 1, Rslip.writeDefaultsXML(vals));
		}

        /// <summary>
        /// The record id is offset by the type, so type 2 reads INI record 19.
        /// </summary>
        public string readInventoryLabelDefaults(int type)
        {
            return Data.getINIdata(17 + type);
        }

        /// <summary>
        /// Any exception from reading the page names, including a null template, is logged and
        /// gives an empty array.
        /// </summary>
        public RecTabPage[] readPageNames()
		{
			MedRecTemplate template = getTemplate(MedRecDataType.Local);
			try
			{
				return template.RecTabPageArray;
			}
			catch(Exception ex)
			{Logger.WriteError (ex);
			}
			return new RecTabPage[0];
		}
		/// <summary>
		/// Uses the cached template when ids match, otherwise loads the template from `Data`
		/// without caching it.
		/// </summary>
		public RecTabPage[] readPageNames(string templateid)
		{
			if(currentTemplate != null && currentTemplate.templateid.Equals(templateid)) return currentTemplate.RecTabPageArray;

			MedRecTemplate template = Data.getTemplate(templateid);
			return template.RecTabPageArray;
		}
		public void resetMedCompTemplateIds()
		{
			Data.fixMedCompTemplateIds();
		}
		/// <summary>
		/// Record 44 holds the current template id; when it is null or empty the id "BASE" is used.
		/// </summary>
		public string getCurrentTemplateID()
		{
			string templateid = Data.getINIdata(44);
			if(string.IsNullOrEmpty(templateid)) return "BASE";
			return templateid;
		}
		public MedRecTemplate getTemplate(MedRecDataType type)
		{
			string templateid = getCurrentTemplateID();
			return getTemplate(type, templateid);
		}
		/// <summary>
		/// Clears both caches so the next `getTemplate` call reloads from `Data`.
		/// </summary>
		public void resetTemplates()
		{
			currentTemplate = null;
			arraTemplate = null;
		}
		/// <summary>
		/// Returns the local template, the Arra template, or a merge of both. The local template is
		/// reloaded only when `templateid` differs from the cached one, falling back to "BASE" and
		/// then to a new empty template. Reading `company.newArra` needs `company` to be set.
		/// </summary>
		public MedRecTemplate getTemplate(MedRecDataType type, string templateid)
		{
			if(currentTemplate == null || !templateid.Equals(currentTemplate.templateid))
			{
				currentTemplate = Data.getTemplate(templateid);
				if(currentTemplate == null) currentTemplate = Data.getTemplate("BASE");
				if(currentTemplate == null) currentTemplate = new MedRecTemplate();
			}
			// A change in the company's `newArra` flag since the last call drops the cached Arra
			// template, so it is rebuilt from the other set of records.
			if(company.newArra != newArra)
			{
				newArra = company.newArra;
				arraTemplate = null;
			}
			// The Arra template is loaded lazily and only for non-Local requests. The 54/55/56 set
			// is preferred when `newArra` is on, and 33/34/35 is used when that gives no template
			// or no field XML.
			if(arraTemplate == null && type != MedRecDataType.Local)
			{
				if(company.newArra)
				{
					arraTemplate = Data.getARRATemplate(54, 55, 56);
				}
				if(arraTemplate == null || string.IsNullOrEmpty(arraTemplate.FieldXML))
				{
					arraTemplate = Data.getARRATemplate(33, 34, 35);
				}
			}
			switch(type)
			{
				case MedRecDataType.Local:
					return currentTemplate;
				case MedRecDataType.Arra:
					return arraTemplate;
				case MedRecDataType.All:
                    MedRecTemplate all = new MedRecTemplate();
					List<Field> fld = new List<Field>();
					fld.AddRange(currentTemplate.getFields());
					fld.AddRange(arraTemplate.getFields());
					all.FieldArray = fld.ToArray();
                    // Arra tab names are appended only when the first Arra name is not already in
                    // the local list, which prevents a second copy on repeated merges.
                    all.names = new List<RecTabPage>(currentTemplate.names ?? new List<RecTabPage>());
                    if (!all.names.Contains(arraTemplate.names[0]))
                    {
                        all.names.AddRange(arraTemplate.names);
                    }
                    all.pages = new List<FieldPage>(currentTemplate.pages ?? new List<FieldPage>());
                    all.templateid = currentTemplate.templateid;
                    if(arraTemplate != null && arraTemplate.pages != null)
                    {
                        // Every Arra page is set to the last tab index. For example, four local
                        // names plus one Arra name give 5 names, so Arra pages get `page` 4. These
                        // are the cached Arra page objects, so the change persists.
                        foreach (FieldPage page in arraTemplate.pages)
                            page.page = all.names.Count - 1;
                        all.pages.AddRange(arraTemplate.pages);
                    }
					all.f9s = new List<F9s>(currentTemplate.f9s ?? new List<F9s>());
					if(arraTemplate.f9s != null) all.f9s.AddRange(arraTemplate.f9s);
					return all;
				// `Edit` merges fields and F9s, but pages, names and template id come from the
				// local template alone. `pages` and `names` are the local template's own lists,
				// not copies.
				case MedRecDataType.Edit:
					MedRecTemplate all2 = new MedRecTemplate();
					List<Field> fld2 = new List<Field>();
					fld2.AddRange(currentTemplate.getFields());
					if (arraTemplate!=null)
					fld2.AddRange(arraTemplate.getFields());
					all2.FieldArray = fld2.ToArray();
					all2.pages = currentTemplate.pages;
					all2.names = currentTemplate.names;
					all2.templateid = currentTemplate.templateid;
					all2.f9s = new List<F9s>(currentTemplate.f9s ?? new List<F9s>());
					if(arraTemplate != null && arraTemplate.f9s != null) all2.f9s.AddRange(arraTemplate.f9s);
					return all2;
				default: return new MedRecTemplate();
			}
		}
        /// <summary>
        /// Builds the same views as `getTemplate` without reading or writing the two template
        /// caches; its local variables shadow those fields. It returns null when `templateid` is
        /// empty or no company can be loaded. A missing `company` field is filled from
        /// `Data.getComp()`.
        /// </summary>
        public MedRecTemplate getTemplate_2(MedRecDataType type, string templateid)
        {
            bool somethingIsNull = false;
            if (string.IsNullOrEmpty(templateid))
            {
                normeto.opti.utilities.NORMETOLog.printToLog("NORMETOAdmin.getTemplate: ERROR: templateid is null or empty");
                somethingIsNull = true;
            }
            if (company == null)
            {
                company = Data.getComp();
                if (company == null)
                {
                    normeto.opti.utilities.NORMETOLog.printToLog("NORMETOAdmin.getTemplate: ERROR: company is null");
                    somethingIsNull = true;
                }
            }
            if (somethingIsNull)
                return null;
            
			MedRecTemplate currentTemplate = null;
            MedRecTemplate arraTemplate = null;
            currentTemplate = Data.getTemplate(templateid);
            if (currentTemplate == null)
                currentTemplate = Data.getTemplate("BASE");
            // The record set is chosen by `newArra` alone, with no fallback to the older set when
            // the newer one is empty.
            if (company.newArra)
                arraTemplate = Data.getARRATemplate(54, 55, 56);
            else
                arraTemplate = Data.getARRATemplate(33, 34, 35);
            if (currentTemplate == null)
                normeto.opti.utilities.NORMETOLog.printToLog("NORMETOAdmin.getTemplate: ERROR: currentTemplate is null");
            if (arraTemplate == null)
                normeto.opti.utilities.NORMETOLog.printToLog("NORMETOAdmin.getTemplate: ERROR: arraTemplate is null");
            switch (type)
            {
                case MedRecDataType.Local:
                    return currentTemplate;
                case MedRecDataType.Arra:
                    return arraTemplate;
                // This merge checks each template for null before use, so a missing local or Arra
                // template still yields a result built from whichever was loaded.
                case MedRecDataType.All:
                    MedRecTemplate all = new MedRecTemplate();
                    List<Field> fld = new List<Field>();
                    if(currentTemplate != null)
                        fld.AddRange(currentTemplate.getFields());
                    if(arraTemplate != null)
                        fld.AddRange(arraTemplate.getFields());
                    all.FieldArray = fld.ToArray();
                    all.names = new List<RecTabPage>();
                    if(currentTemplate != null)
                        ValneVo.AddRange(
                            ref all.names,
                            currentTemplate.names);
                    // Arra names are added only when present and the first one is not already
                    // listed, matching the rule in `getTemplate`.
                    if (arraTemplate != null && ValneVo.NotNullOrEmpty(arraTemplate.names) && !ValneVo.Contains(all.names, arraTemplate.names[0]))
                    {
                        ValneVo.AddRange(
                            ref all.names,
                            arraTemplate.names);
                    }
                    all.pages = new List<FieldPage>();
                    if (currentTemplate != null)
                        ValneVo.AddRange(
                            ref all.pages,
                            currentTemplate.pages);
                    if (currentTemplate != null)
                        all.templateid = currentTemplate.templateid;
                    if (arraTemplate != null && ValneVo.NotNullOrEmpty(arraTemplate.pages))
                    {
                        foreach (FieldPage page in arraTemplate.pages)
                            page.page = all.names.Count - 1;
                        ValneVo.AddRange(
                            ref all.pages,
                            arraTemplate.pages);
                    }
                    all.f9s = new List<F9s>();
                    if (currentTemplate != null)
                        ValneVo.AddRange(
                            ref all.f9s,
                            currentTemplate.f9s);
                    if (arraTemplate != null)
                        ValneVo.AddRange(
                            ref all.f9s,
                            arraTemplate.f9s);
                    return all;
                case MedRecDataType.Edit:
                    MedRecTemplate all2 = new MedRecTemplate();
                    List<Field> fld2 = new List<Field>();
                    fld2.AddRange(currentTemplate.getFields());
                    if (arraTemplate != null)
                        fld2.AddRange(arraTemplate.getFields());
                    all2.FieldArray = fld2.ToArray();
                    all2.pages = currentTemplate.pages;
                    all2.names = currentTemplate.names;
                    all2.templateid = currentTemplate.templateid;
                    all2.f9s = new List<F9s>(currentTemplate.f9s);
                    if (arraTemplate != null && arraTemplate.f9s != null)
                        all2.f9s.AddRange(arraTemplate.f9s);
                    return all2;
                default:
                    return new MedRecTemplate();
            }
        }
		/// <summary>
		/// Returns the cached template when ids match, otherwise loads from `Data` without touching
		/// the cache.
		/// </summary>
		public MedRecTemplate getTemplate(string templateid)
		{
			if(currentTemplate != null && currentTemplate.templateid.Equals(templateid)) return currentTemplate;
			return Data.getTemplate(templateid);
		}
		/// <summary>
		/// Clears the cache before saving, so a failed save leaves nothing cached. On success the
		/// saved template becomes the cached one and its id is stored as the current template id.
		/// </summary>
		public bool saveTemplate(MedRecTemplate template)
		{
			currentTemplate = null;
			if(template.templateid == null)
			{
				// A template without an id is given a timestamp id. When that id is taken, the
				// loop retries with today's date string plus a counter starting at 0 until
				// `getTemplate` finds no template with that id.
				template.templateid = DateTime.Now.ToString("yyyyMMddhhmm");
				for(int i = 0; getTemplate(template.templateid) != null; template.templateid = DateTime.Today.ToString("yyyyMMddhhmm") + i++);
			}
			addUserLog(42, 0, "templateid:" + template.templateid, 3, 0);
			if(Data.saveTemplate(template))
			{
				currentTemplate = template;
				return writeINIData(INI_FID_Types.Current_Template, template.templateid);
			}
			else return false;
		}
		/// <summary>
		/// Reads 36 patient option groups and replaces some with built-in lists. Groups 26, 28, 30,
		/// 34 and 35 are replaced unless they hold exactly two entries, group 32 unless it holds
		/// nine, and groups 27 and 33 when they are empty.
		/// </summary>
		public string[][] readPatientDefaults()
		{
			string[][] final = readIniFile(INI_FID_Types.PatientDefaults, 36);
			string[] subarr = null;
			subarr = NORMETOArray.getItemAtIndex(final, 26);
			if(NORMETOArray.getLength(subarr, false) != 2) final[26] = new string[]{"*No", "Yes"};
			subarr = NORMETOArray.getItemAtIndex(final, 27);
			if(NORMETOArray.getLength(subarr, false) == 0)
				final[27] = new string[]{"1000.00", "1500.00", "2000.00", "2500.00", "3000.00"};
			subarr = NORMETOArray.getItemAtIndex(final, 28);
			if(NORMETOArray.getLength(subarr, false) != 2) final[28] = new string[]{"*Auto", "None"};
			subarr = NORMETOArray.getItemAtIndex(final, 30);
			if(NORMETOArray.getLength(subarr, false) != 2) final[30] = new string[]{"*No Prompt", "Yes Prompt"};
			if(final[32].Length != 9)
			{
				final[32] = new string[] { "*3 hours", "1 day", "1 week", "2 weeks", "1 month", "3 months", "6 months", "Never Expire", "Remove from website" };
			}
			if(final[33].Length == 0) final[33] = new string[] {"", "he/him/his", "she/her/hers", "they/them/theirs"};
            if (final[34].Length != 2) final[34] = new string[] { "*Show Count", "Hide Count" };
            if (NORMETOArray.getLength(final[35], false) != 2) final[35] = new string[] { "*No", "Yes" };
			return final;
		}
		/// <summary>
		/// The result type depends on the stored text: text containing "ApptTypes" is returned
		/// whole, other non-empty text is split on commas into a string array, and empty or null
		/// text gives null.
		/// </summary>
		public object readSchedColors()
		{
			string s = data.getINIdata(7);
			if(!string.IsNullOrEmpty(s))
			{
				if(s.Contains("ApptTypes"))
					return s;
				else
					return s.Split(new char[] {','});
			}
			else
				return null;
		}
		/// <summary>
		/// A null record becomes an empty string, so callers always get text.
		/// </summary>
		public string readSchedPageDefs()
		{
			string temp = Data.getINIdata(14);
			if(temp != null)
			{
				return temp;
			}
			return "";
		}
		public string[][] readFilesDefaults()
		{ return readIniFile(INI_FID_Types.File_Types, 3); }
		public string[][] readSPDefaults()
		{ return readIniFile(INI_FID_Types.SPDefaults, 15); }
		public string readTaskPageDefs()
		{
			string temp = Data.getINIdata(22);
			if(temp != null)
			{
				return temp;
			}
			return "";
		}
		/// <summary>
		/// Passing null makes the overload below use this machine's `hostname`.
		/// </summary>
		public bool removeCon()
		{
			return removeCon(null);
		}
		/// <summary>
		/// Clears locks held under `hostname` when an external record locker exists, then removes
		/// the connection entry for `comp`. Any exception is logged and reported as false.
		/// </summary>
		public bool removeCon(string comp)
		{
			try
			{
				if(comp == null) comp = hostname;

				if(getExternalRecordLocker() != null)
				{
					Admin.getExternalRecordLocker().removeLocks(hostname);
				}
			
				return Data.removeCon(comp);
			}
			catch(Exception ex)
			{Logger.WriteError (ex);
			}
			return false;
		}
		public bool removeFromBatch(HCFA_data hcfa)
		{
			addUserLog(15, 5, hcfa.invoiceid.ToString(), 3, 0);
			return Data.removeFromBatch(hcfa);
		}
		public void clearInsightFiles()
		{Data.clearInsightFiles();}
		public void removeInsightFile(string filename)
		{ Data.removeInsightFile(filename); }
		/// <summary>
		/// Logs the removal under the patient's name and account id, then changes the patient's
		/// status through the bean rather than deleting the record.
		/// </summary>
		public bool removePatient(WebPat wp)
		{
			AuditLog_RecordAction.AddWrapper wrapper;
			addUserLog(50, 2, wp.getName(out wrapper), 3, wp.acctid);
			return getCbean(false).changePatientStatus(wp, true);
		}
		public void replaceInsightFile(string filename, byte[] bytes)
		{
			addUserLog(13, 10, filename, 2, 0);
			Data.replaceInsightFile(filename, bytes);
		}
		/// <summary>
		/// The reset is logged before anything changes, and this host's external locks are cleared
		/// before all connections are reset.
		/// </summary>
		public bool resetCons()
		{
			addUserLog(13, 4, null, 3, 0);
			if(Admin.getExternalRecordLocker() != null)
			{
				getExternalRecordLocker().removeLocks(hostname);
			}
			return Data.resetCons(); 
		}

        /// <summary>
        /// Uses the default database location and no external database.
        /// </summary>
        public string[][] runQueryWithHeaders(string query)
        {
            return runQueryWithHeaders(query, default(RensaFen.DatabaseLocation), null);
        }

        public string[][] runQueryWithHeaders(string query, RensaFen.DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb)
		{
			return Data.runQueryWithHeaders(query, dbLoc, externalDb);
		}

        public DataTable runQueryWithDataTableResult(string query, RensaFen.DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb)
        {
            return Data.runQueryWithDataTableResult(query, dbLoc, externalDb);
        }

        /// <summary>
        /// These calls go straight to the main database handler and pass `false` for its boolean
        /// flag.
        /// </summary>
        public DatabaseReader runQuery2(string query)
        {
            return SqlHandler.MainDatabaseHandler().runQuery(query, false);
        }

        public DataTable runQuery_GetDataTable(String query)
        {
            DataTable dReturn = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(query, false, null);

            return dReturn;
        }

        public int runUpdate(string text)
		{
			return SqlHandler.MainDatabaseHandler().runUpdate(text, false);
		}

        public int runUpdate(string text, SqlQueryConditionCollection queryCondColl, out bool exceptionCaught, out string mySqlErr)
        {
            return SqlHandler.MainDatabaseHandler().runUpdate(text, queryCondColl, false, out exceptionCaught, out mySqlErr);
        }
	}
}
