/*
 * Turns typed prescription values (sphere, cylinder, axis, add, decimal, prism) into one display
 * form, builds the dropdown choices for those fields, applies vertex-distance conversion, and
 * rewrites keyword(value) tokens inside text through getFieldTypeData. Instance methods read the
 * record's xml string through getStrFromXML and the field lists to find an Rx block by id, gather
 * bill and CPT codes, and report which configured fields hold data. Other helpers locate a field
 * and its on-screen control, pick a provider with a 10-digit NPI, lay out panel controls left to
 * right, and lazily build a shared sub-data-type list under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NORMETO_Interface;

using normeto.opti.utilities;
using static normeto.opti.utilities.Utilities;

namespace normeto.libs
{
	public partial class MedComp : NORMETOObject, IxdeLor.I_ObjectReflection
	{
		/// <summary>
		/// Uppercases the text, drops "BASE" and then any "B", shortens direction words to one
		/// letter, then keeps what precedes the first space or drops one trailing direction letter.
		/// For example, "2 base up" becomes "2  U" and yields "2", and "3BU" becomes "3U" and
		/// yields "3".
		/// </summary>
		public static string getPrismVal(string text)
		{
			if (string.IsNullOrEmpty(text)) return "";

			// "BASE" must be removed before the lone "B" is stripped, or "ASE" would be left
			// behind.
			text = text.ToUpper().Replace("BASE", "").Replace("B", "").Replace("DOWN", "D").ToUpper().Replace("UP", "U").ToUpper().Replace("IN", "I").ToUpper().Replace("OUT", "O");

			int x = text.IndexOf(' ');
			if (x != -1)
			{
				return text.Substring(0, x);
			}
			else
			{
				if (text.ToLower().EndsWith("u") || text.ToLower().EndsWith("d") || text.ToLower().EndsWith("i") || text.ToLower().EndsWith("o")) return text.Substring(0, text.Length - 1);
				return text;
			}
		}

		/// <summary>
		/// Looks in the SP group and then the CL group for child elements named group plus 0 to 3
		/// (such as "SP0" to "SP3"). It returns the xml of the first child in which any element
		/// named after an ExtraInfo member equals rxid as text. It returns null when xml is empty
		/// or nothing matches.
		/// </summary>
		public string getRXID(int rxid)
		{

			if (string.IsNullOrEmpty(xml)) return null;

			string[] rxFields = Enum.GetNames(typeof(ExtraInfo));
			string[] medCompGroupings = new string[] { "SP", "CL" };
			string rxIdStr = rxid.ToString();

			for (int i = 0; i < medCompGroupings.Length; i++)
			{
				string medCompGroup = getStrFromXML(xml, medCompGroupings[i]);
				if (!string.IsNullOrEmpty(medCompGroup))
				{
					for (int j = 0; j < 4; j++)
					{
						string rxIdElemStr = getStrFromXML(medCompGroup, medCompGroupings[i] + j.ToString());
						if (string.IsNullOrEmpty(rxIdElemStr)) continue;
						for (int k = 0; k < rxFields.Length; k++) if (string.Equals(rxIdStr, getStrFromXML(rxIdElemStr, rxFields[k]))) return rxIdElemStr;

					}
				}
			}
			return null;
		}

		/// <summary>
		/// The sign is recorded before it is stripped, so each case can apply its own sign rule to
		/// the bare digits. Short or dotted input goes through getMoneyValue and displayMoney.
		/// Input of three or more digits with no point, such as "125", is parsed as an int and
		/// passed to displayMoney. If that parse fails, returnValue stays the raw input with its
		/// sign.
		/// </summary>
		public static string getFieldTypeData(textFieldType textFieldType, string textData, bool round)
		{
			string returnValue = textData;
			if (string.IsNullOrEmpty(returnValue)) return "";

			bool negAdd = textData.Contains("-");
			bool posAdd = textData.Contains("+");

			textData = textData.Replace("-", "").Replace("+", "");

			switch (textFieldType)
			{
				// A missing sign defaults to "+". Any zero form becomes "Plano". With round set,
				// the value snaps to the nearest 0.25 and only positive results get a "+".
				case textFieldType.Sphere:
					if (textData.Contains(".") || textData.Length < 3)
					{ //can't have fractions, can't be 2 digits => they just typed "1" or "2" or someting
						long valInInt = NORMETOAdmin.getMoneyValue(textData);
						// need to have "25" be "25.00"
						textData = NORMETOAdmin.displayMoney(valInInt);

						// add "+-" to the string
						returnValue = (negAdd ? "-" : "+") + textData;
					}
					else if (!textData.Contains("."))
					{ // came in 125, 25, 150, etc.	=> these are all quarter based anyway, so I'm safe
						int val = 0;
						if (int.TryParse(textData, out val))
						{
							textData = NORMETOAdmin.displayMoney(val);
							returnValue = (negAdd ? "-" : "+") + textData;
						}
					}
					if (returnValue.Equals("0") || returnValue.ToLower().Equals("plano") || returnValue.Equals("+0.00") || returnValue.Equals("-0.00")) returnValue = "Plano";
					else if (round)
					{
						decimal returnVal = getRound(returnValue);
						if (returnVal == 0) return "Plano";
						return (returnVal > 0 ? "+" : "") + returnVal.ToString("F2");

					}
					break;

				case textFieldType.Cylinder:
					// "DS" passes through as is, checked on the sign-stripped text.
					if (string.Equals(textData.ToUpper().Trim(), "DS")) return "DS";

					if (textData.Contains(".") || textData.Length < 3)
					{ //can't have fractions, can't be 2 digits => they just typed "1" or "2" or someting
						long valInInt = NORMETOAdmin.getMoneyValue(textData);
						// need to have "25" be "25.00"
						textData = NORMETOAdmin.displayMoney(valInInt);

						// add "+-" to the string
						if (posAdd)
							returnValue = "+" + textData;
						else
							returnValue = "-" + textData;
					}
					else if (!textData.Contains(".")) { // came in 125, 25, 150, etc.	=> these are all quarter based anyway, so I'm safe
						int val = 0;
						if (int.TryParse(textData, out val))
						{
							textData = NORMETOAdmin.displayMoney(val);
							if (posAdd)
								returnValue = "+" + textData;
							else
								returnValue = "-" + textData;
						}
					}
					// Zero comes back as " 0.00" with a leading space, not "Plano". The rounded
					// path adds no "+" to positive results.
					if (returnValue.Equals("0") || returnValue.Equals("-0.00") || returnValue.Equals("+0.00")) return " 0.00";
					else if (round)
					{
						decimal val = getRound(returnValue);
						if (val == 0) return " 0.00";
						return val.ToString("F2");
					}
					break;

				case textFieldType.Axis:
					// Left-pads to three characters, so "5" gives "005" and "90" gives "090";
					// longer text is returned as is.
					if (textData.Length == 1) return "00" + textData;
					if (textData.Length == 2) return "0" + textData;
					return textData;

				case textFieldType.Add:
					// Any letter, as in the "pl" choice, returns the text without its sign.
					if (textData.Where(x => char.IsLetter(x)).Any()) return textData;
					if (textData.Contains(".") || textData.Length < 3)
					{ //can't have fractions, can't be 2 digits => they just typed "1" or "2" or someting
						long valInInt = NORMETOAdmin.getMoneyValue(textData);
						// need to have "25" be "25.00"
						textData = NORMETOAdmin.displayMoney(valInInt);

						// add "+-" to the string
						if (string.Equals(textData, "0.00"))
							returnValue = "0.00";
						else
							returnValue = "+" + textData;
					}
					else if (!textData.Contains("."))
					{ // came in 125, 25, 150, etc.	=> these are all quarter based anyway, so I'm safe
						int val = 0;
						if (int.TryParse(textData, out val))
						{
							textData = NORMETOAdmin.displayMoney(val);
							if (string.Equals(textData, "0.00"))
								returnValue = "0.00";
							else
								returnValue = "+" + textData;
						}
					}
					// Rounding here has no zero check; a zero result prints "0.00" without a sign.
					if (round)
					{
						decimal val = getRound(returnValue);
						return (val > decimal.Zero ? "+" : "") + val.ToString("F2");
					}

					break;

				// Decimal carries only a "-" for negatives and never a "+".
				case textFieldType.Decimal:
					if (textData.Contains(".") || textData.Length < 3)
					{ //can't have fractions, can't be 2 digits => they just typed "1" or "2" or someting
						long valInInt = NORMETOAdmin.getMoneyValue(textData);
						// need to have "25" be "25.00"
						textData = NORMETOAdmin.displayMoney(valInInt);

						// add "+-" to the string
						returnValue = (negAdd ? "-" : "") + textData;
					}
					else if (!textData.Contains(".")) { // came in 125, 25, 150, etc.	=> these are all quarter based anyway, so I'm safe
						int val = 0;
						if (int.TryParse(textData, out val))
						{
							textData = NORMETOAdmin.displayMoney(val);
							returnValue = (negAdd ? "-" : "") + textData;
						}
					}
					if (returnValue.Equals("0") || returnValue.ToLower().Equals("plano") || returnValue.Equals("+0.00") || returnValue.Equals("-0.00")) returnValue = "0.00";
					else if (round)
					{
						return getRound(returnValue).ToString("F2");
					}
					break;

				case textFieldType.Staff:
				case textFieldType.Providers:
				case textFieldType.Provider_Staff:
				case textFieldType.Employees:
					// These list-backed types return the input unchanged, including any sign.
					return returnValue;
			}

			return returnValue;
		}

		/// <summary>
		/// Strips a leading "+", treats unparsable text as 0, and rounds to the nearest quarter,
		/// with midpoints going to the even quarter. For example, 1.13 × 4 = 4.52, which rounds to
		/// 5 and gives 1.25, while 1.125 × 4 = 4.5 rounds to 4 and gives 1.00.
		/// </summary>
		private static decimal getRound(string textData)
		{
			if (textData.StartsWith("+")) textData = textData.Substring(1);

			decimal val;
			val = 0;
			decimal.TryParse(textData, out val);

			return Math.Round(val * 4, MidpointRounding.ToEven) / 4;
		}
		/// <summary>
		/// Keeps the first row of f9s and appends choices for the field type, returning them as a
		/// single row. The amount (i/4)*100 + (i%4)*25 equals i*25, so i = 5 gives 125.
		/// </summary>
		public static object[][] getTextFieldTypeF9s(object[][] f9s, textFieldType ftype, Employee[] emps)
		{
			List<object> retL = new List<object>();
			if (f9s != null && f9s.Length > 0 && f9s[0].Length > 0) retL.AddRange(f9s[0]);

			if (ftype == textFieldType.Sphere)
			{
				retL.Add("0.00");
				// Sphere offers 0.00, then plus steps up to i = 32 (800), then minus steps up to i
				// = 40 (1000).
				for (int i = 1; i < 33; i++) retL.Add("+" + NORMETOAdmin.displayMoney((i / 4) * 100 + (i % 4) * 25, false));
				for (int i = 1; i < 41; i++) retL.Add("-" + NORMETOAdmin.displayMoney((i / 4) * 100 + (i % 4) * 25, false));
			}
			else if (textFieldType.Cylinder == ftype)
			{
				retL.Add("DS");
				retL.Add("0.00");
				for (int i = 1; i < 25; i++) retL.Add("-" + NORMETOAdmin.displayMoney((i / 4) * 100 + (i % 4) * 25, false));
			}
			else if (textFieldType.Axis == ftype)
			{
				// Axis offers 0 to 180 in steps of 5, which is 37 entries.
				for (int i = 0; i < 37; i++) retL.Add((i * 5).ToString() ?? "");

			}
			else if (textFieldType.Add == ftype)
			{
				retL.Add("pl");
				// Add starts at i = 3 (75) and ends at i = 12 (300), after a "pl" entry.
				for (int i = 3; i < 13; i++) retL.Add("+" + NORMETOAdmin.displayMoney((i / 4) * 100 + (i % 4) * 25, false));

			}
			else if (textFieldType.Decimal == ftype)
			{
				retL.Add("0.00");
				for (int i = 1; i < 20; i++) retL.Add(NORMETOAdmin.displayMoney((i / 4) * 100 + (i % 4) * 25, false));
				for (int i = 1; i < 20; i++) retL.Add("-" + NORMETOAdmin.displayMoney((i / 4) * 100 + (i % 4) * 25, false));
			}
			else if (textFieldType.Providers == ftype || textFieldType.Provider_Staff == ftype || textFieldType.Employees == ftype || textFieldType.Staff == ftype)
			{
				// When no employees are passed, all of them are loaded from the admin object. A
				// blank entry is added first so the choice can be cleared.
				if (emps == null)
					emps = NORMETOAdmin.Admin.getAllEmps();
				retL.Add("");
				foreach (Employee e in emps)
				{
					if (e.active)
					{
						// Only active employees qualify. Employees takes every active employee,
						// Providers takes doctors, Staff takes opticians, and Provider_Staff takes
						// anyone who is either.
						if (textFieldType.Employees == ftype || (textFieldType.Providers == ftype || textFieldType.Provider_Staff == ftype) && e.doctor || (textFieldType.Staff == ftype || textFieldType.Provider_Staff == ftype) && e.optician)
							retL.Add(e);
					}
				}
			}
			return (new object[][] { retL.ToArray() });
		}

		/// <summary>
		/// First collects xml values of billCode fields whose link_row is 0, then appends the
		/// billids from the first visible billing grid field. getFieldWrap is asked to ignore
		/// controls, so no tab control is needed.
		/// </summary>
		public string[] getBillCodes(Field[] fields)
		{
			List<string> retL = new List<string>();
			if (fields != null)
			{
				for (int i = 0; i < fields.Length; i++)
				{
					if (fields[i].type == Field.FieldType.billCode && fields[i].link_row == 0)
					{
						string text = getStrFromXML(xml, fields[i].fid.ToString());
						if (!string.IsNullOrEmpty(text) && text != "")
						{
							retL.Add(text);
							continue;
						}
					}
				}
			}

			FieldWrapper gridFieldWrap = null;
			if (getFieldWrap(fields, null, true, Field.FieldType.billingGridField, null, null, null, true, null, out gridFieldWrap))
			{
				List<BillingWrapper> gridBillWrapList = null;
				if (BillingGridControl.getBillWrapList(gridFieldWrap, xml, out gridBillWrapList))
				{
					foreach (BillingWrapper gridBillWrap in gridBillWrapList)
						retL.Add(gridBillWrap.bill.billid);
				}
			}
			return retL.ToArray();
		}

		/// <summary>
		/// Builds one BillingWrapper per billing group. Each group is the set of billCode fields
		/// that share a link, and link_row tells which part of the bill each field holds. Wrappers
		/// read from every billingGridField are appended afterwards. billWrapList starts null and
		/// is filled only through the ref calls to ValneVo.
		/// </summary>
		public List<BillingWrapper> getBillWrapList(DataBean.MedRecSettings medRecSettings)
		{
			if (medRecSettings == null || !ValneVo.NotNullOrEmpty(medRecSettings.fieldListTypeSorted)) return null;

			List<BillingWrapper> billWrapList = null;

			Field searchField = new Field();
			searchField.type = Field.FieldType.billCode;
			List<Field> matchedFieldList = ValneVo.SearchList_GetAllMatching(searchField, medRecSettings.fieldListTypeSorted, Field.CompareType());
			ValneVo.Sort(ref matchedFieldList, Field.CompareLink());
			if (ValneVo.NotNullOrEmpty(matchedFieldList))
			{
				List<int> matchedFieldLinkList = null;
				foreach (Field field in matchedFieldList)
					ValneVo.InsertIntoSortedList(ref matchedFieldLinkList, field.link, NORMETOInt.CompareNormal());

				if (ValneVo.NotNullOrEmpty(matchedFieldLinkList))
				{
					foreach (int link in matchedFieldLinkList)
					{
						searchField = new Field();
						searchField.link = link;
						List<Field> sameBillingFieldList = ValneVo.SearchList_GetAllMatching(searchField, matchedFieldList, Field.CompareLink());
						ValneVo.Sort<Field>(ref sameBillingFieldList, Field.CompareLinkRow());
						if (ValneVo.NotNullOrEmpty(sameBillingFieldList))
						{
							BillingWrapper bill = new BillingWrapper();
							bill.bill = new Billing();
							searchField = new Field();
							searchField.link_row = (int)Billing.MemberType.procId;
							Field procField = ValneVo.SearchList_GetFirstMatching(searchField, sameBillingFieldList, Field.CompareLinkRow());
							if (procField != null)
							{
								string procid = getStrFromXML(xml, procField.fid.ToString());
								// A group without a non-empty procedure id is skipped entirely.
								// The code, description and modifier parts are optional.
								if (string.IsNullOrEmpty(procid))
									continue;
								bill.bill.procid = procid;
							}
							else continue;

							searchField = new Field();
							searchField.link_row = (int)Billing.MemberType.code;
							Field billingIdField = ValneVo.SearchList_GetFirstMatching(searchField, sameBillingFieldList, Field.CompareLinkRow());
							if (billingIdField != null)
							{
								string billingid = getStrFromXML(xml, billingIdField.fid.ToString());
								bill.bill.billid = billingid;

							}
							searchField = new Field();
							searchField.link_row = (int)Billing.MemberType.description;
							Field descriptionField = ValneVo.SearchList_GetFirstMatching(searchField, sameBillingFieldList, Field.CompareLinkRow());
							if (descriptionField != null)
							{
								string billingDescription = getStrFromXML(xml, descriptionField.fid.ToString());
								bill.bill.description = billingDescription;
							}
							searchField = new Field();
							searchField.link_row = (int)Billing_Mod.MemberType.modifier;
							Field modField = ValneVo.SearchList_GetFirstMatching(searchField, sameBillingFieldList, Field.CompareLinkRow());
							bool useMod = false;
							if (modField != null)
							{
								string modifier = getStrFromXML(xml, modField.fid.ToString());
								// A Billing_Mod is created only for a non-empty modifier, so the
								// modifier description is read only when that mod exists.
								if (!string.IsNullOrEmpty(modifier))
								{
									bill.mod = new Billing_Mod();
									bill.mod.modifier = modifier;
									useMod = true;
								}
							}

							if (useMod)
							{
								searchField = new Field();
								searchField.link_row = (int)Billing_Mod.MemberType.description;
								Field modDescriptionField = ValneVo.SearchList_GetFirstMatching(searchField, sameBillingFieldList, Field.CompareLinkRow());
								if (modDescriptionField != null)
								{
									string modifierDescription = getStrFromXML(xml, modDescriptionField.fid.ToString());
									bill.mod.description = modifierDescription;
								}
							}
							ValneVo.Add(ref billWrapList, bill);
						}
					}
				}
			}

			searchField = new Field();
			searchField.type = Field.FieldType.billingGridField;
			matchedFieldList = ValneVo.SearchList_GetAllMatching(searchField, medRecSettings.fieldListTypeSorted, Field.CompareType());
			if (ValneVo.NotNullOrEmpty(matchedFieldList))
			{
				foreach (Field field in matchedFieldList)
				{
					List<BillingWrapper> billWrapList_sub = null;
					if (BillingGridControl.getBillWrapList(field, xml, out billWrapList_sub)) ValneVo.AddRange(ref billWrapList, billWrapList_sub);
				}
			}

			return billWrapList;
		}

		/// <summary>
		/// Expects p as [sphere, cylinder, p[2], vertex distance in mm]. Any other length, or null,
		/// comes back untouched. Values that fail to parse count as 0. The array is changed in
		/// place and returned.
		/// </summary>
		public static string[] calcVertex(string[] p, vertType type)
		{
			if (p == null || p.Length != 4) return p;

			decimal sphVal;
			sphVal = 0;
			decimal.TryParse(p[0], out sphVal);

			decimal cylVal;
			cylVal = 0;
			decimal.TryParse(p[1], out cylVal);

			decimal vertDistVal;
			vertDistVal = 0;
			decimal.TryParse(p[3], out vertDistVal);

			if (type == vertType.spherical)
			{
				// Converts the spherical equivalent and clears the cylinder and p[2]. For example,
				// sphere -5, cylinder -1 and 12 mm give -5.5 / (1 + 0.066) ≈ -5.16.
				decimal newSph = sphVal + cylVal / 2;
				if (newSph != 0) sphVal = newSph / (1 - vertDistVal / 1000 * newSph); //adjusted power = power(v)/(1-(d/1000)power(v))

				p[1] = "";
				p[2] = "";

			}
			else if (type == vertType.toric)
			{
				// Converts the two principal meridians separately and takes their difference as
				// the new cylinder. For sphere -5, cylinder -1 and 12 mm, the sphere becomes
				// -5/1.06 ≈ -4.717, the other meridian becomes -6/1.072 ≈ -5.597, and the cylinder
				// is about -0.88.
				decimal newSph = sphVal / (1 - vertDistVal / 1000 * sphVal); //adjusted power = power(v)/(1-(d/1000)power(v))
				cylVal = (sphVal + cylVal) / (1 - vertDistVal / 1000 * (sphVal + cylVal)) - newSph;
				sphVal = newSph;

				p[1] = cylVal.ToString("F");
			}

			p[0] = sphVal.ToString("F");
			return p;
		}


		/// <summary>
		/// For each keyword in turn, replaces every "keyword(value)" with the unrounded
		/// getFieldTypeData result for the matching type. For example, "sph(-2)" becomes
		/// getFieldTypeData(Sphere, "-2", false). Matching is case-sensitive. On any exception, the
		/// text is returned as far as it was rewritten; null input comes back null.
		/// </summary>
		public static string fixRxString(string rxText)
		{
			try
			{
				string[] patterns = new string[] { "add", "axis", "cyl", "sph", "dec" };
				textFieldType[] types = new textFieldType[] { textFieldType.Add, textFieldType.Axis, textFieldType.Cylinder, textFieldType.Sphere, textFieldType.Decimal };
				for (int n = 0; n < patterns.Length; n++)
				{
					int matchIndex = -1;
					while ((matchIndex = rxText.IndexOf(patterns[n] + "(")) != -1)
					{
						int begin = rxText.IndexOf(')', matchIndex);
						// Without a closing ")", the last character is treated as the closer and
						// is dropped from the output.
						if (begin == -1) begin = rxText.Length - 1;
						string sline = rxText.Substring(matchIndex + patterns[n].Length + 1, begin - (matchIndex + patterns[n].Length + 1));
						rxText = rxText.Substring(0, matchIndex) + getFieldTypeData(types[n], sline, false) + rxText.Substring(begin + 1);
					}
				}
			}
			catch (Exception) { }
			return rxText;
		}

		/// <summary>
		/// Same lookup as the overload below, but a control must be found for a field to count.
		/// </summary>
		public static bool getFieldWrap(Field[] fields, TabControl recPageTabControl, Field.FieldType? type, int? fid, int? link, int? linkRow, bool? visible, string ctrlNamePrefix, out FieldWrapper fieldWrap)
		{
			fieldWrap = null;
			return getFieldWrap(fields, recPageTabControl, false, type, fid, link, linkRow, visible, ctrlNamePrefix, out fieldWrap);
		}
		/// <summary>
		/// Returns the first field that passes every given filter. At least one of type, fid, link
		/// or linkRow must be set, since visible alone is not enough. Unless ignoreCtrl is set, a
		/// tab control is needed and the field only counts when its control is found; otherwise the
		/// search moves to the next match. On false, fieldWrap is null.
		/// </summary>
		public static bool getFieldWrap(Field[] fields, TabControl recPageTabControl, bool ignoreCtrl, Field.FieldType? type, int? fid, int? link, int? linkRow, bool? visible, string ctrlNamePrefix, out FieldWrapper fieldWrap)
		{
			fieldWrap = null;
			if (!NORMETOArray.NotNullOrEmpty(fields) || ((recPageTabControl == null && !ignoreCtrl) || !(type.HasValue || fid.HasValue || link.HasValue || linkRow.HasValue))) return false;

			Field field = null;
			Control ctrl = null;
			if (string.IsNullOrEmpty(ctrlNamePrefix)) ctrlNamePrefix = "mc";
			for (int i = 0; i < fields.Length; i++)
			{
				field = null;
				ctrl = null;

				if (type.HasValue && !fields[i].type.Equals(type.Value)) continue;
				if (fid.HasValue && !fields[i].fid.Equals(fid.Value)) continue;
				if (link.HasValue && !fields[i].link.Equals(link.Value)) continue;
				if (linkRow.HasValue && !fields[i].link_row.Equals(linkRow.Value)) continue;
				if (visible.HasValue && !fields[i].visible.Equals(visible.Value)) continue;
				field = fields[i];
				if (!ignoreCtrl)
				{
					// A negative default_page means the field lives on the last tab page. The
					// control is looked up by name as prefix_fid, such as "mc_12".
					int pgInd = fields[i].default_page > -1 ? fields[i].default_page : recPageTabControl.TabPages.Count - 1;
					ctrl = findItem(ctrlNamePrefix + "_" + field.fid, recPageTabControl.TabPages[pgInd]) as Control;
					if (ctrl == null && recPageTabControl != null)
					{
						//maybe the MC record is in a spec tab or something => need to search throughout the entire RecordPage
						object recPage = NORMETOControl.getFirstParentControlOfType2<IRecPage>(recPageTabControl);
						IRecPage iRecPage = null;
						if (recPage != null && recPage is IRecPage) iRecPage = (IRecPage)recPage;
						if (iRecPage != null) ctrl = iRecPage.getMedCompControl(field.fid);
					}
					if (ctrl == null) continue;
					if (fieldWrap == null) fieldWrap = new FieldWrapper();
					fieldWrap.ctrl = ctrl;
				}
				if (fieldWrap == null) fieldWrap = new FieldWrapper();
				fieldWrap.field = field;
				return true;
			}
			return false;
		}

		#region I_ObjectReflection Members

		/// <summary>
		/// Makes one Record per MedComp from its start time, the object itself and its account id.
		/// Null or empty input gives an empty list.
		/// </summary>
		public static List<Record> ToRecords(MedComp[] medCompArr)
		{
			List<Record> recordList = new List<Record>();

			if (NORMETOArray.NotNullOrEmpty(medCompArr))
			{
				foreach (MedComp medComp in medCompArr)
					recordList.Add(new Record(medComp.startDateTime, medComp, medComp.acctid));

			}
			return recordList;
		}

		#endregion


		/// <summary>
		/// Lines up controls left to right at y = 0 in collection order with 8-pixel gaps; for
		/// example, widths of 100 and 50 give x = 0 and x = 108. A Tag of true keeps a slot even
		/// when Visible reads false. Other controls keep their position and take no space.
		/// </summary>
		public static void reOrderExternalCLPanel(Panel gbUseCLRX)
		{
			int xPos = 0;
			for (int i = 0; i < gbUseCLRX.Controls.Count; i++)
			{
				try
				{
					if (gbUseCLRX.Controls[i].Tag is bool && (bool)gbUseCLRX.Controls[i].Tag || gbUseCLRX.Controls[i].Visible)
					{
						gbUseCLRX.Controls[i].Location = new System.Drawing.Point(xPos, 0);
						xPos += gbUseCLRX.Controls[i].Width + 8;
					}
				}
				catch (Exception) { }
			}
		}

		/// <summary>
		/// Reads four fixed CPT fields in order, skipping empty ones, then appends the codes parsed
		/// from the billing grid value.
		/// </summary>
		public List<string> getCPTCodes()
		{
			List<string> retList = new List<string>();
			int[] cptFids_1D = new int[] { -81, -84, -87, -90 };
			foreach (int fid in cptFids_1D)
			{
				string value = getValue(fid);
				if (!string.IsNullOrEmpty(value)) retList.Add(value);
			}

			string data = getValue(MedComp.FID_BILLING_GRID);
			if (!string.IsNullOrEmpty(data))
			{
				string[] cpts = BillingGridField.getCPTcodes(data);
				if (cpts != null)
					retList.AddRange(cpts);
			}

			return retList;
		}

		/// <summary>
		/// Walks the records in list order and checks each empid once. Ids below 1, unknown
		/// employees and NPIs without exactly 10 digits are skipped. The first qualifying employee
		/// is returned. tin is set only when the tax id has exactly 9 digits; otherwise it stays
		/// null while the employee is still returned.
		/// </summary>
		public static Employee getLastDoctorWithValidNpi(List<MedComp> mcStartDateTimeSortedRevList, List<Employee> empIdSortedList, out string npi, out string tin)
		{
			npi = null;
			tin = null;
			if (ValneVo.NotNullOrEmpty(mcStartDateTimeSortedRevList) && ValneVo.NotNullOrEmpty(empIdSortedList))
			{
				List<Employee> foundEmpList = null;
				foreach (MedComp mc in mcStartDateTimeSortedRevList)
				{
					if (mc.empid < 1) continue;

					Employee tmp = new Employee(mc.empid);

					Employee retEmp = ValneVo.SearchList_GetFirstMatching(tmp, foundEmpList, Employee.CompareEmpid());
					// foundEmpList remembers every provider already tried, whether or not the NPI
					// passed.
					if (retEmp != null) continue; //we've already gone through this provider

					retEmp = ValneVo.SearchList_GetFirstMatching(tmp, empIdSortedList, Employee.CompareEmpid());
					if (retEmp == null)
						continue;
					ValneVo.InsertIntoSortedList(ref foundEmpList, retEmp, Employee.CompareEmpid());

					if (string.IsNullOrEmpty(retEmp.npi) || !NORMETOString.containsNumeric(retEmp.npi))
						continue;

					string retStr = NORMETOString.getNumericStr(retEmp.npi);
					if (string.IsNullOrEmpty(retStr))
						continue;
					if (retStr.Length != 10)
						continue;

					npi = retStr;

					if (!string.IsNullOrEmpty(retEmp.taxid) && NORMETOString.containsNumeric(retEmp.taxid))
					{
						string tmpTin = NORMETOString.getNumericStr(retEmp.taxid);
						if (!string.IsNullOrEmpty(tmpTin) && tmpTin.Length == 9)
							tin = tmpTin;
					}

					return retEmp;
				}
			}

			return null;
		}


		#region methods for using the fields in the database

		/// <summary>
		/// Splits xml into pattern/value pairs and maps each pattern to a fid and then to its
		/// Field. Values that are empty or "[]" count as unused. The result follows xml order and
		/// is null when nothing matches.
		/// </summary>
		public List<Field> getUsedFieldList(List<Field> fieldListFidSorted)
		{
			if (string.IsNullOrEmpty(xml) || !ValneVo.NotNullOrEmpty(fieldListFidSorted)) return null;

			List<XmlPatternAndValue> xmlPatternAndValues = XmlPatternAndValue.getXmlPatternAndValueList(xml, false);
			if (!ValneVo.NotNullOrEmpty(xmlPatternAndValues)) return null;


			List<Field> retList = null;
			foreach (XmlPatternAndValue xmlPatternAndValue in xmlPatternAndValues)
			{
				if (string.IsNullOrEmpty(xmlPatternAndValue.value) || xmlPatternAndValue.value.Equals("[]")) continue;

				int? fid = CNIcomponent.getFidFromPattern(xmlPatternAndValue.pattern);
				if (!fid.HasValue) continue;

				Field searchField = new Field();
				searchField.fid = fid.Value;
				Field matchedField = ValneVo.SearchList_GetFirstMatching(searchField, fieldListFidSorted, Field.CompareFid());
				if (matchedField == null) continue;
				ValneVo.Add(ref retList, matchedField);
			}
			return retList;
		}

		/// <summary>
		/// Looks up each fid and skips unknown ones. The result is kept sorted by fid, or null when
		/// none match.
		/// </summary>
		public static List<Field> getFieldsForFids(List<int> fidList, List<Field> fieldListFidSorted)
		{
			if (!ValneVo.NotNullOrEmpty(fidList) || !ValneVo.NotNullOrEmpty(fieldListFidSorted)) return null;

			List<Field> retList = null;
			foreach (int fid in fidList)
			{
				Field tmp = new Field();
				tmp.fid = fid;
				Field retField = ValneVo.SearchList_GetFirstMatching(tmp, fieldListFidSorted, Field.CompareFid());
				if (retField == null) continue;
				ValneVo.InsertIntoSortedList(ref retList, retField, Field.CompareFid());
			}
			return retList;
		}
		#endregion


		/// <summary>
		/// Double-checked locking builds the shared list once. The flag is set only after the list
		/// is assigned. Callers get the result of ValneVo.getNewList rather than the shared list
		/// itself.
		/// </summary>
		public static List<NORMETOAdmin.SubDataType> getSubDataTypeList()
		{
			if (!subDataTypeList_isInit)
			{
				lock (subDataTypeList_lockObj)
				{
					if (!subDataTypeList_isInit)
					{
						subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics, NORMETOAdmin.SubDataType.SmokingStatus, NORMETOAdmin.SubDataType.ProblemList, NORMETOAdmin.SubDataType.FamilyHealthHistory, NORMETOAdmin.SubDataType.DiagnosisCodes, NORMETOAdmin.SubDataType.BillingCodes, NORMETOAdmin.SubDataType.VitalSigns, NORMETOAdmin.SubDataType.PlanOfCare, NORMETOAdmin.SubDataType.ChiefComplaint, NORMETOAdmin.SubDataType.CareTeam, NORMETOAdmin.SubDataType.Participants, NORMETOAdmin.SubDataType.Prescription });
						subDataTypeList_isInit = true;
					}
				}
			}
			return ValneVo.getNewList(subDataTypeList);
		}

		public bool isFromWeb()
		{
			// True only when xml holds the import-web-page flag; empty xml is never from the web.
			if (string.IsNullOrEmpty(xml)) return false;
			return xml.Contains(MedComp.importWebPageFlag);
		}

	}
}
