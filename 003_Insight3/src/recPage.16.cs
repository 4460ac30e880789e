/*
 * Part of the record page class. It splits a typed prescription-style entry such as
 * "-1.25-0.50x180" across three neighbouring "sp_" boxes, and rejoins them when one of those boxes
 * changes. It gathers billing and diagnosis codes from fields that share a link number, plus any
 * billing grid, and turns them into routing-slip lists, printable text and lookup columns. It also
 * builds and reads contact-lens prescription XML. Several helpers share lazily loaded caches
 * (billing, billmods, company) that depend on whether the page is read-only.
 */
namespace Insight3
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Text;
	using Microsoft.Win32;
	using GARMEMEX;
	using normeto.libs;
	using normeto.opti.utilities;
	using Callaren;
	using System.Collections.Generic;
	using System.Linq;
	using NORMETO_Interface;

    public partial class recPage : Callaren.mainPage_win, I_AuditLog_Control, IRecPage
	{
		/// <summary>
		/// Split handler for a box named "sp_N": the number after the three-character prefix picks
		/// targets sp_N+1, sp_N+2 and sp_N+3. Example: sp_10 holding "-1.25-0.50x180" gives a = 2
		/// and b = 7, so sp_11 gets "-1.25", sp_12 gets "-0.50" and sp_13 gets "180". The character
		/// at b+3 is skipped. Any failure, including a missing target box, is logged and swallowed.
		/// </summary>
		public static void genPers(object sender, System.EventArgs e)
		{
			string str = ((Control)sender).Text;
			try
			{
				int ctrlnum = int.Parse(((Control)sender).Name.Substring(3));
				// A leading "plano" or "pl", in any case, becomes "0.00", so "plano-1.00x090" is
				// split like "0.00-1.00x090". After this replacement the "pl" test below can no
				// longer match.
				if (str.ToLower().StartsWith("plano")) str = "0.00" + str.Substring(5);
				if (str.ToLower().StartsWith("pl")) str = "0.00" + str.Substring(2);
                
                // A value that starts with "DS" becomes a zero prescription. A value that ends
                // with "DS" keeps its sphere and gets a zero cylinder and axis.
                if (str.ToUpper().StartsWith("DS")) str = "+0.00-0.00x000"; else
                if (str.ToUpper().EndsWith("DS"))
                {
                    // The index is found on the upper-cased copy but used on the original; both
                    // have the same length. The lines below pad a short sphere, e.g. "-2" becomes
                    // "-2.00" and "-2.5" becomes "-2.50". An empty sphere becomes "-0.00".
                    str = str.Substring(0, str.ToUpper().IndexOf("DS")).Trim();
                    int len = str.Length;
                    if (len < 5)
                    {
                        if (len == 4) str += "0"; else
                        if (len == 3) str += "00"; else
                        if (len == 2) str += ".00"; else
                        if (len == 1) str += "0.00"; else
                        str = "-0.00";
                    }
                    str += "-0.00x000";
                }

                // With no decimal point, the whole text goes into the first part and the other two
                // parts are cleared.
                int a = str.IndexOf('.');
				if (a == -1) 
				{
					Control cs = MedComp.findItem("sp_" + (ctrlnum + 1), ((Control)sender).Parent);
					cs.Text = str;

					cs = MedComp.findItem("sp_" + (ctrlnum + 2), ((Control)sender).Parent);
					cs.Text = "";
					cs = MedComp.findItem("sp_" + (ctrlnum + 3), ((Control)sender).Parent);
					cs.Text = "";
					return;
				}

				Control c = MedComp.findItem("sp_" + (ctrlnum + 1), ((Control)sender).Parent);
				int length = str.Length;
				// Each early return leaves the remaining boxes unchanged when the text is too
				// short to hold the next part. This happens, for example, while the user is still
				// typing.
				if (length < a+3) return;
				c.Text = str.Substring(0, a + 3);				

				c = MedComp.findItem("sp_" + (ctrlnum + 2), ((Control)sender).Parent);
				// A second '.' marks a cylinder. Without one, only the sphere is kept and the
				// cylinder and axis boxes are cleared.
				int b = str.IndexOf('.', a + 1);
				if (b == -1)
				{
					c.Text = "";
					c = MedComp.findItem("sp_" + (ctrlnum + 3), ((Control)sender).Parent);
					c.Text = "";
					return;
				}
				if (length < b+3) return;
				c.Text = str.Substring(a + 3, b+3 - a - 3);

				c = MedComp.findItem("sp_" + (ctrlnum + 3), ((Control)sender).Parent);
				try
				{
					if (length < b + 4) return;
					c.Text = str.Substring(b+4);
				}
                catch (Exception exc)
                {
                    Logger.WriteError(exc);
					c.Text = "";
				}
			}
			catch (Exception ex)
			{
                Logger.WriteError(ex);
			}
		}

		/// <summary>
		/// Reverse of genPers for a part box. Integer division maps sp_11, sp_12 and sp_13 to base
		/// sp_10. The base box is rebuilt from its parts, e.g. "-1.25" + "-0.50" + 'x' + "180".
		/// </summary>
		private static void genPersBack(object sender, System.EventArgs e)
		{
			try
			{
				Control cs = (Control)sender;
				int num = int.Parse(cs.Name.Substring(3)) / 10;

				Control up = MedComp.findItem("sp_" + (num * 10), cs.Parent);
				// genPers is detached while the base text is written, so the write does not split
				// the text back into the part boxes. It is re-attached afterwards, so the base
				// always ends up subscribed, even if it was not before.
				up.TextChanged -= new EventHandler(genPers);

				Control c = MedComp.findItem("sp_" + (num * 10 + 1), cs.Parent);
				Control c2 = MedComp.findItem("sp_" + (num * 10 + 2), cs.Parent);
				Control c3 = MedComp.findItem("sp_" + (num * 10 + 3), cs.Parent);
				// If either the cylinder or the axis is empty, only the sphere is written and no
				// 'x' is added.
				if (string.Equals(c2.Text, "") || string.Equals(c3.Text, ""))
				{
					up.Text = c.Text;
				}
				else
				{
					string text = c.Text + c2.Text + 'x' + c3.Text;
					up.Text = text;
				}
				up.TextChanged += new EventHandler(genPers);
			}
			catch (Exception ex)
			{
				Logger.WriteError(ex);
			}
		}

		private string getAllergiesStr()
		{
            // Returns the text of field -1 when it is non-empty. Otherwise it falls through to the
            // fixed text.
            string str = getFieldVal(-1);
			if (!"".Equals(str)) return str;

            if (getFieldVal(-60).Equals("Yes")) return "No Allergies Reported";
            return "No Allergies Reported";
		}

		private string[][] getAllergyF9s()
		{
			if (allergyF9s == null)
			{
				allergyF9s = null;
			}
			return allergyF9s;
		}

		private string getAllergyShortStr()
		{
            return getLVShortStr(-1,-60);
        }

		private string getAssignedDrugs()
		{
            // The old drug mode joins the drug notes, each followed by a line break. The new mode
            // formats the list view of the CNIMedList control found as field -5 on the drug tab.
            if (!company.useNewDrugRX)
            {
                StringBuilder sb = new StringBuilder();
                string[] drs = getDrugNotes();
                for (int i = 0; i < drs.Length; i++)
                {
                    sb.Append(drs[i]);
                    sb.AppendLine();
                }
                return sb.ToString();
            }

            int pnum = -5;
            CNIMedList cnim = (CNIMedList)findControl(pnum, 0, null, tp_drug, null);
            return listViewToString(cnim.getListView());
        }

		/// <summary>
		/// Copies the clicked control's colours into the colour swatches, then syncs the bold and
		/// italic buttons. Popup style stands for "on" and Standard for "off". A button is toggled
		/// through alphaBold_Click only when its style disagrees with the control's font. The size
		/// handler runs last to refresh the preview.
		/// </summary>
		private void getBackground(object sender, System.EventArgs e)
		{
			Control c = (Control)sender;
			backColor.BackColor = Color.FromArgb(FieldPage.getBackColor(c));
			alphaColor.BackColor = c.ForeColor;
			// font stuff
			if (c.Font.Bold && alphaBold.FlatStyle == System.Windows.Forms.FlatStyle.Standard || 
                !c.Font.Bold && alphaBold.FlatStyle == System.Windows.Forms.FlatStyle.Popup) alphaBold_Click(alphaBold, null);
			if (c.Font.Italic && alphaItalic.FlatStyle == System.Windows.Forms.FlatStyle.Standard || 
                !c.Font.Italic && alphaItalic.FlatStyle == System.Windows.Forms.FlatStyle.Popup) alphaBold_Click(alphaItalic, null);
			alphaSize_ValueChanged(null, null);
		}

		/// <summary>
		/// Link numbers 0 to 99 are visited in order. For each one, the first row-0 billCode field
		/// with non-empty text supplies the codes, and the break then moves on to the next link.
		/// Fields whose default page is -1 are skipped.
		/// </summary>
		private List<Billing> getBillCodes()
		{
            List<Billing> bills = new List<Billing>();
			if (NORMETOArray.NotNullOrEmpty(fields))
			{
				for (int num = 0; num<100; num++)
				{
					for (int i = 0; i<fields.Length; i++)
					{
						if (fields[i].type.Equals(Field.FieldType.billCode) && fields[i].link_row.Equals(0) && fields[i].link.Equals(num))
						{
							int p = fields[i].default_page;													
							if (p == -1) continue;
							NORMETOTextBox c = (NORMETOTextBox)findControl(fields[i].fid, p, null, null, null);
							string val = c.Text;
							if (!string.IsNullOrEmpty(c.Text))
							{
								// Pipe-separated text such as "A|B" adds one Billing per code,
								// looking first in the cached billing array and then asking admin.
								// Unknown codes are dropped. Single codes go straight to
								// admin.getBill.
								string[] codes = val.Split(new char[]{'|'});
								if (codes.Length>1)
								{
                                    foreach (var currBillid in codes)
                                    {
                                        var foundBill = billing.FirstOrDefault(b => b.BillID == currBillid);
                                        if (foundBill == null)
                                            foundBill = admin.getBill(currBillid);
                                        if (foundBill != null)
                                                bills.Add(foundBill);
                                    }									
								}
								else
								{
                                    Billing bil = admin.getBill(val);
									if (bil != null) bills.Add(bil);
								}
								break;
							}
						}
					}					
				}
			}

            FieldWrapper fw;
            // Entries from a billing grid, if the page has one, are appended after the linked
            // fields. No de-duplication is done.
            if (MedComp.getFieldWrap(fields, tabControl1, Field.FieldType.billingGridField, null, null, null, true, null, out fw))
            {
                BillingGridControl bgc = (BillingGridControl)fw.ctrl;
                List<BillingWrapper> bll;
                if (bgc.getBillWrapList(out bll))
                {
                    if (ValneVo.NotNullOrEmpty(bll))
                    {
                        foreach (BillingWrapper bw in bll)
                            bills.Add(bw.bill);
                    }
                }
            }
            return bills;
        }


        /// <summary>
        /// Builds the routing-slip code list with Rslip.addToList, using the same link scan as
        /// getBillCodes. Returns null rather than an empty string when nothing was found, so
        /// callers can tell "no codes" apart.
        /// </summary>
        private string getBillCodesFromMedRecs()
        {
			// this box must be a standard field in field page 1, where the num is it's link number
			// the length and description are also linked and defined as standard fields with a given link number
			// must exhaust all fields from each page to find all billing code fields with the given link number

			string bills = "";
			if(fields != null)
			{
				for(int num = 0; num < 100; num++)
				{
					for(int i = 0; i < fields.Length; i++)
					{
						if(fields[i].type.Equals(Field.FieldType.billCode) && fields[i].link_row.Equals(0) && fields[i].link.Equals(num))
						{
							int p = fields[i].default_page;
							if(p == -1) continue;
							NORMETOTextBox c = (NORMETOTextBox)findControl(fields[i].fid, p, null, null, null);
							string val = "";
							if(c != null)
								val = c.Text;
							if(!string.IsNullOrEmpty(val))
							{
								string[] codes = val.Split(new char[]{'|'});
								if(codes.Length > 1)
								{
									// Every code from a pipe-separated entry uses its Billing
									// description and shares the modifier from the row-3 field of
									// the same link. Codes unknown to admin are skipped.
									foreach(string code in codes)
									{
										Billing bil = admin.getBill(code);
										string mod = getBillModCodeField(fields[i].link);
                                        if (bil != null) bills = Rslip.addToList(admin, bills, code, bil.description, mod);
									}								
								}
								else
								{
									// For a single code, the description comes from the row-2
									// field of the same link. If no such field or control exists,
									// it falls back to the cached billing list.
									string desc = getBillDescField(fields[i].link);
									if(desc==null)
									{
										desc = getBillDescFromCode(val);
									}
									string mod = getBillModCodeField(fields[i].link);
                                    bills = Rslip.addToList(admin, bills, val, desc, mod);
								}
								break;
							}
						}
					}					
				}
			}

            FieldWrapper fw;
            if (MedComp.getFieldWrap(fields,tabControl1, Field.FieldType.billingGridField, null,null,null,true,null,out fw))
            {
                if (fw != null)
                {
                    BillingGridControl bg = (BillingGridControl)fw.ctrl;
                    List<BillingWrapper> bw;
                    if (bg.getBillWrapList(out bw)) if (ValneVo.NotNullOrEmpty(bw))
                    {
                        foreach (BillingWrapper w in bw)
                            bills = Rslip.addToList(admin, bills, w.bill.billid, w.bill.description, w.modReady() ? w.mod.modifier : String.Empty);
                    }
                }
            }

			if(bills.Equals(""))
			{
				return null;
			}
            return bills;
		}

		private string getBillCPTFromCode(string code)
		{
			// needed for ROUTING SLIP
            if (readOnly && uiSettings != null && !NORMETOArray.NotNullOrEmpty(billing)) billing = ValneVo.ToArray(uiSettings.billCodeList); else
            if ((!readOnly || (readOnly && readOnlyNum != 0)) && billing == null) billing = admin.getBills(false);
			// Guarantees a non-null array, so an unmatched or unloaded code yields "" instead of
			// throwing.
			if(billing == null) billing = new Billing[0];
			for(int i = 0; i < billing.Length; i++)
			{
				// Linear, case-sensitive match on billid. The first match's procid is returned.
				if(billing[i].billid.Equals(code))
				{
					return billing[i].procid;
				}
			}
			return "";
		}

		/// <summary>
		/// Returns the text of the first row-2 billCode field with this link on a page other than
		/// -1. Returns null when there is no such field or no control.
		/// </summary>
		private string getBillDescField(int num)
		{
			for(int i = 0; i < fields.Length; i++)
			{
				if(fields[i].type.Equals(Field.FieldType.billCode) && fields[i].link_row.Equals(2) && fields[i].link.Equals(num))
				{
					int p = fields[i].default_page;
					if(p == -1) continue;
					NORMETOTextBox c = (NORMETOTextBox)findControl(fields[i].fid, p, null, null, null);
					return c != null ? c.Text : null;
				}
			}
			return null;
		}

		private string getBillDescFromCode(string code)
		{
			// needed for ROUTING SLIP
			// or anytime the only thing we have is the bill code and need 
			// to know the description
            if (readOnly && uiSettings != null && !NORMETOArray.NotNullOrEmpty(billing)) billing = ValneVo.ToArray(uiSettings.billCodeList); else
            if ((!readOnly || (readOnly && readOnlyNum != 0)) && billing == null) billing = admin.getBills(false);
			for(int i = 0;i < billing.Length;i++)
			{
				if(billing[i].billid.Equals(code))
				{
					return billing[i].description;
				}
			}
			return "";
		}

        private string getBillModCodeField(int num)
        {
            // Row-3 fields hold the modifier. A field whose control is not found is passed over
            // and the scan continues. Null means no modifier.
            if (NORMETOArray.NotNullOrEmpty(fields)) foreach (Field f in fields)
            {
                if (f.type.Equals(Field.FieldType.billCode) && f.link_row.Equals(3) && f.link.Equals(num))
                {
                    int p = f.default_page;
                    if (p == -1) continue;
                    NORMETOTextBox c = (NORMETOTextBox)findControl(f.fid, p, null, null, null);
                    if (c != null) return c.Text;
                }
            }
            return null;
        }

		private string getBillModDescFromCode(string code)
		{
			// The modifier table is loaded from admin on first use and kept for later calls.
			if(billmods == null) billmods = admin.getBillMods();
			for(int i = 0; i < billmods.Length; i++)
			{
				if(billmods[i].modifier.Equals(code))
					return billmods[i].description;
			}
			return "";
		}

		/// <summary>
		/// Builds three parallel lookup columns: bill id, procid and description. Slot 0 of each is
		/// a blank choice, so two bills give arrays of length 3 with the bills at 1 and 2.
		/// </summary>
		private string[][] getBillingF9s()
		{
            if (readOnly && uiSettings != null && !NORMETOArray.NotNullOrEmpty(billing)) billing = ValneVo.ToArray(uiSettings.billCodeList); else
            if ((!readOnly || (readOnly && readOnlyNum != 0)) && billing == null) billing = admin.getBills(false);
			string[][] bill = new string[3][];
			bill[0] = new string[billing.Length+1];
			bill[1] = new string[billing.Length+1];
			bill[2] = new string[billing.Length+1];
			bill[0][0] = "";
			bill[1][0] = "";
			bill[2][0] = "";
			for(int i = 0; i < billing.Length; i++)
			{
				bill[0][i+1] = billing[i].billid;
				bill[1][i+1] = billing[i].procid;
				bill[2][i+1] = billing[i].description;
			}
			return bill;
		}


		private string getCLFieldXML(string xml)
		{
            // The combined flag is true when any of the six option checkboxes is ticked. It is
            // passed with the last stored lens indices.
            return MedComp.getCLFieldXML(xml, (useABBConcise.Checked || useWIS.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked) || useCLX.Checked, lastclindex1, lastclindex2, false);
        }

		/// <summary>
		/// Maps the first radio group to 0, 1 or 2. Returns 3 when none of the first three buttons
		/// is checked.
		/// </summary>
		private int getCLRadioButton1()
		{
				if(radioButton1.Checked) return 0;
				else if(radioButton2.Checked) return 1;
				else if(radioButton3.Checked) return 2;
				else return 3;
		}

		/// <summary>
		/// Maps the lens design buttons to 0 through 6. With none checked it returns 0, the same as
		/// the first button.
		/// </summary>
		private int getCLRadioButton2()
		{
			if(clrxRadioSph.Checked)
			{
				return 0;
			}
			if(clrxRadioToric.Checked)
			{
				return 1;
			}
			if(clrxRadioBi.Checked)
			{
				return 2;
			}
			if(clrxRadioMulti.Checked)
			{
				return 3;
			}
			if(clrxRadioMultiToric.Checked)
				return 4;
			if(clrxGasPerm.Checked)
				return 5;
			if(clrxScleral.Checked)
				return 6;
			return 0;
		}

		private string getclrx()
		{
			return getCLRXStr(tcCL.SelectedIndex, editCLxml, gbCLrx, getCLRadioButton1(), getCLRadioButton2());
		}

		/// <summary>
		/// Starts from the stored "CL&lt;tab&gt;" section of editCLxml. Each NORMETOTextBox in the
		/// group box writes its text under the number that follows its three-character name prefix.
		/// A name that does not parse is logged and skipped. An order panel, if present, may then
		/// rewrite the XML. The two radio indices are stored last as "i1" and "i2".
		/// </summary>
		private static string getCLRXStr(int tab, string editCLxml, GroupBox gbCLrx, int rb1, int rb2)
		{
            string s = CNIcomponent.getStrFromXML(editCLxml, "CL" + tab);
			for(int i = gbCLrx.Controls.Count - 1; i>=0; i--)
			{
				Control c = gbCLrx.Controls[i];
				if(c is NORMETOTextBox)
				{
					try
					{                        
						int num = int.Parse(c.Name.Substring(3));
                        s = CNIcomponent.updateXML(s, num.ToString(), c.Text);
					}
                    catch (Exception ex)
                    { Logger.WriteError(ex); }
				}
			}
            if (gbCLrx.Controls["clOrderPanel1"] != null)
                s = ((CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).getCLOrderXML(s);
			return CNIcomponent.updateXML(CNIcomponent.updateXML(s, "i1", rb1.ToString()), "i2", rb2.ToString());
		}

		private string getCLVal2(string desc)
		{
			if(compsRX.Length == 0)
			{
				return "";
			}
			MedComp cl = null;
			// Records dated today are passed over by the empty branch. The first earlier record
			// whose XML contains "CL" is used.
			for(int i = 0;i < compsRX.Length; i++)
			{
				if(compsRX[i].startDateTime.Value.Date.ToString().Equals(DateTime.Today.ToString()))
				{					
				}
                else if (compsRX[i].xml.IndexOf("CL") != -1)
                {
                    cl = compsRX[i];
                    break;
                }
			}			
			if(cl == null)
			{
				return "";
			}
			
			// CLTransferField parses desc into page, eye and type. Page p reads section "CL" +
			// (p-1).
			CLTransferField ctf = new CLTransferField(desc, "");

			string xml = CNIcomponent.getStrFromXML(cl.xml, "CL" + (ctf.page-1));
			if(xml == null)
			{
				xml = "";
			}
			// "CLRX 0..." returns the raw element "0" of that section, or "" when it is absent.
			if(desc.StartsWith("CLRX 0"))
			{
                string stg = CNIcomponent.getStrFromXML(xml, "0");
                if (stg == null)
                    return "";
                return stg;                    
            }
			int i1 =  CNIcomponent.getIntFromXML(xml, "i1");
			int i2 =  CNIcomponent.getIntFromXML(xml, "i2");

			// "CLRX T" maps i1 to a lens material name. Any other value falls back to the first
			// name.
			if(desc.Equals("CLRX T"))
			{
				switch(i1)
				{
					case 0:
						return "Disposable";
					case 1:
						return "Soft";
					case 2:
						return "Rigid";
					default:
						return "Disposable";
				}
			}

			// "CLRX T2" names only i2 values 0 to 3. Higher values, such as 4 to 6 from
			// getCLRadioButton2, return "Sphere".
			if(string.Equals(desc, "CLRX T2"))
			{
				switch(i2)
				{
					case 0:
						return "Sphere";
					case 1:
						return "Toric";
					case 2:
						return "Bifocal";
					case 3:
						return "Multifocal";
					default:
						return "Sphere";
				}
			}
			// Other descriptors read a per-eye key, e.g. "OD_" plus the trimmed type.
			desc = (ctf.od ? "OD_" : "OS_") + ctf.type.Trim();

			string val = CNIcomponent.getStrFromXML(xml, desc);	// must recalculate if above is null
            if (val == null)
            {
                // A missing value is recomputed by rebuilding the field XML from the section with
                // the stored i1 and i2, then read again. It is "" if still absent.
                val = CNIcomponent.getStrFromXML(MedComp.getCLFieldXML(xml, false, i1, i2, false), desc);
                if (val == null) return "";
            }
			return val;
		}

		private Company getComp()
		{
            // Read-only pages take the company from uiSettings. Otherwise it is loaded from admin
            // once and cached.
            if (readOnly && uiSettings != null) return uiSettings.comp;
			if(company == null) company = admin.getComp();
			return company;
		}

		private string getCPTStr()
		{
            StringBuilder ret = new StringBuilder();
            // Each routing-slip entry becomes a line of "procid - second value". A row that throws
            // is logged and left out. The result is "" when no lines were produced.
            string[][] s = Rslip.getVals(getBillCodesFromMedRecs());
            for (int i = 0; i < s.Length; i++)
            {
                try
                {
                    ret.Append(getBillCPTFromCode(s[i][0]) + " - " + s[i][1]);
                    ret.AppendLine();
                }
                catch (Exception ex)
                { Logger.WriteError(ex); }
            }
            if (ret.Length == 0) return "";
            return ret.ToString();
		}

		private string getCSVMixedPatternXML(string xml, string data)
		{
			int id;
			string find = CNIcomponent.getStrFromXML(xml, "Find");
			// Without a "Find" element, xml is a colon-separated key path walked through data. For
			// example "A:B" reads element B inside element A. Empty segments are ignored, and any
			// missing step returns "".
			if(find==null)
			{
				 id = 1;
				string[] d2lines = xml.Split(new char[]{':'});
				for(int i = 0; i < d2lines.Length; i++)
				{
					if(d2lines[i].Equals("")) continue;
					data = CNIcomponent.getStrFromXML(data, d2lines[i]);
					if(data==null)	
					{
						return "";
					}
				}
				return data;
			}
			int[] findpat = MedComp.getIntsFromXML(find);
			id = 1;
			// With "Find", each line of data is parsed as CSV. The first line where every listed
			// column index equals the expected value stored under that index's key is the match.
			// Returns null if no line matches.
			string[] d1lines = data.Split(new char[]{'\n'});
			for(int i = 0; i < d1lines.Length; i++)
			{
				string[] columns = CSV.readCSV(d1lines[i]);
				bool st = true;
				for(int j = 0; j < findpat.Length; j++)
				{
					if((columns.Length <= findpat[j])||
						!columns[findpat[j]].Equals(CNIcomponent.getStrFromXML(find, findpat[j].ToString())))
					{
						st = false;
						break;
					}
				}
				if(st)
				{
					string returns = CNIcomponent.getStrFromXML(xml, "Return");
					int[] returnpat = MedComp.getIntsFromXML(returns);
					StringBuilder sb = new StringBuilder();
					for(int u = 0; u < returnpat.Length; u++)
					{
						string fd = CNIcomponent.getStrFromXML(returns, returnpat[u].ToString());
						// A quoted return value is appended literally without its quotes.
						// "[line,col]" reads a column from a line offset from the match, e.g.
						// "[1,2]" takes column 2 of the next line. A column past the end appends
						// nothing, and other forms are ignored.
						if(fd.StartsWith("\"")&&fd.EndsWith("\""))
						{
							sb.Append(fd.Substring(1, fd.Length - 2));
						}
						else if(fd.StartsWith("[")&&fd.EndsWith("]"))
						{
							int num = fd.IndexOf(',');
							int line = int.Parse(fd.Substring(1, num - 1));
							int cols = int.Parse(fd.Substring(num + 1, fd.Length - 1 - num - 1));
							string[] colums = CSV.readCSV(d1lines[i+line]);
							if(cols < colums.Length)
							{
								sb.Append(colums[cols]);
							}
						}

					}
					return sb.ToString();
				}
			}
			return null;
		}

		/// <summary>
		/// Reads elements "0", "1", "2" and so on until the first missing key, so a gap ends the
		/// list. Empty input gives an empty array.
		/// </summary>
		private string[] getDatFromXML(string xml)
		{
			if(string.IsNullOrEmpty(xml)) return new string[0];
			List<string>  l = new List<string>();
			int i = 0;
			for(string s = CNIcomponent.getStrFromXML(xml, i.ToString());s!=null;s = CNIcomponent.getStrFromXML(xml, i.ToString()))
			{
				l.Add(s);
				i++;
			}
			return l.ToArray();
		}

		/// <summary>
		/// Matches case-insensitively against the cached dc array. Returns null when no code
		/// matches.
		/// </summary>
		private DiagCode getDiagCode(string code)
		{
			for(int i = 0; i < dc.Length; i++)
			{
                if (string.Equals(dc[i].code.ToLower(), code.ToLower()))
                {
					return dc[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Builds two lookup columns, code and diagnosis text, with a blank choice in slot 0.
		/// </summary>
		private string[][] getDiagCodesF9s()
		{
			string[][] codes = new string[2][];
			codes[0] = new string[dc.Length + 1];			
			codes[1] = new string[dc.Length + 1];
			codes[0][0] = "";
			codes[1][0] = "";
			for(int i = 0; i < dc.Length; i++)
			{
                codes[0][i + 1] = dc[i].code;
                codes[1][i + 1] = dc[i].diag;
			}
			Array.Sort(codes[0]);
			return codes;
		}

		/// <summary>
		/// Links 0 to 199 are visited. For each link, the first non-empty row-0 diagCode field on a
		/// valid tab is taken. A code not found in dc becomes a new DiagCode using the row-1
		/// description of the same link. An exception is logged and the scan moves on to the next
		/// link.
		/// </summary>
		private List<DiagCode> getDiagCodes()
		{
            List<DiagCode> ret = new List<DiagCode>();
			int maxdcs = 200;
			for(int num = 0; num < maxdcs; num++)
			{
				try
				{
					for(int i = 0; i < fields.Length; i++)
					{
						if(fields[i].type.Equals(Field.FieldType.diagCode) && fields[i].link_row.Equals(0) && fields[i].link.Equals(num))
						{
							int p = fields[i].default_page;					
							if(p == -1||p>=tabControl1.TabCount) continue;
                            NORMETOTextBox c = (NORMETOTextBox)findControl(fields[i].fid, p, null, null, null);
							if(c == null) continue;
							string val = c.Text;
							if(!val.Equals(""))
							{
								DiagCode codes = getDiagCode(val);
                                if (codes == null) codes = new DiagCode(val, getDiagCodeDescription(fields[i].link));
								ret.Add(codes);
								break;
							}
						}
					}
				}
				catch(Exception ex)
				{
                    Logger.WriteError(ex);
				}
			}
			return ret;
		}

		/// <summary>
		/// Reads the row-1 field of the link through getFieldVal. Returns "" when there is none.
		/// </summary>
		private string getDiagCodeDescription(int link)
		{
			for(int i = 0 ; i<fields.Length; i++)
                if (fields[i].type.Equals(Field.FieldType.diagCode) && fields[i].link_row.Equals(1) && fields[i].link.Equals(link))
                    return getFieldVal(fields[i].fid);
			return "";
		}

		/// <summary>
		/// allcode widens the scan from links 0 to 99 up to 0 to 199. Unlike the billing scan there
		/// is no break, so every non-empty row-0 field of a link is added.
		/// </summary>
		private string getDiagCodesFromMedRecs(bool allcode)
		{
			// this box must be a standard field in field page 1, where the num is it's link number
			// the description is also linked and defined as a standard field with a given link number
			// must exhaust all fields from each page to find all diagnosis code fields with the given link number

			string meds = "";
			int max = 100;
			if(allcode)
			{
				max = 200;
			}
			for(int num = 0; num < max; num++)
			{
				try
				{
					for(int i = 0; i < fields.Length; i++)
					{
						if(fields[i].type.Equals(Field.FieldType.diagCode) && fields[i].link_row.Equals(0) && fields[i].link.Equals(num))
						{
							int p = fields[i].default_page;					
							if(p == -1||p>=tabControl1.TabCount) continue;
							NORMETOTextBox c = (NORMETOTextBox)findControl(fields[i].fid, p, null, null, null);				
							if(c!=null)
							{
								string val = c.Text;
								if(!val.Equals(""))
								{
									// The description is taken from the row-1 field first, then
									// from dc by exact code, then "".
									string desc = getDiagDescField(fields[i].link);
									if(desc==null)
									{
										desc = getDiagDescFromCode(val);														
									}
									if(desc==null)
									{
										desc = "";
									}									
                                    meds = Rslip.addToList(admin, meds, val, desc);
								}
							continue;
							}
							continue;
						}
						continue;
					}
				}
				catch(Exception ex)
				{
                    Logger.WriteError(ex);
				}
			}
			if(meds.Equals(""))
			{
				return null;
			}
            return meds;
		}

		/// <summary>
		/// Returns the first row-1 field of the link on a page other than -1. Null means no such
		/// field.
		/// </summary>
		private string getDiagDescField(int num)
		{
			for(int i = 0; i < fields.Length; i++)
			{
				if(fields[i].type.Equals(Field.FieldType.diagCode) && fields[i].link_row.Equals(1) && fields[i].link.Equals(num))
				{
					int p = fields[i].default_page;
					if(p == -1) continue;
					NORMETOTextBox c = (NORMETOTextBox)findControl(fields[i].fid, p, null, null, null);
					return c.Text;
				}
			}
			return null;
		}

		/// <summary>
		/// Exact, case-sensitive match, unlike getDiagCode. Returns "" when no code matches.
		/// </summary>
		private string getDiagDescFromCode(string code)
		{
			for(int i = 0;i < dc.Length;i++)
			{
                if (dc[i].code.Equals(code))
                {
					return dc[i].diag;
				}
			}
			return "";
		}

		private string getDiagnosisStr()
		{
            StringBuilder ret = new StringBuilder();
            // Uses the wide 200-link scan and produces one "code - description" line per entry,
            // with a fixed message when there are none.
            string[][] s = Rslip.getVals(getDiagCodesFromMedRecs(true));
            for (int i = 0; i < s.Length; i++)
            {
                ret.Append(s[i][0] + " - " + s[i][1]);
                ret.AppendLine();
            }
			if(ret.Length == 0) return "No Diagnosis Codes";
			return ret.ToString();
        }

		public string getDoctor()
		{
            try
            {
                // Returns the selected provider's name followed by CRLF. Returns null when nothing
                // is selected or on error.
                Employee emp = providerCmbBx.SelectedItem as Employee;
                if (emp == null) return null;
                return emp.getProName() + "\r\n";
            }
            catch (Exception ex) { Logger.WriteError(ex); }
			return null;
		}

		public int getDoctorID()
		{
			// A page on top reports the selected provider's id, or 0 when the selection is not an
			// Employee. Otherwise it reports the stored empid.
			if(onTop && providerCmbBx.SelectedItem is Employee)
			{
                return ((Employee)providerCmbBx.SelectedItem).empid;
			}
			else if(!onTop)
			{
				return empid;
			}
			return 0;
		}

        private void generateRSLIP(Rslip rs)
        {
            // Diagnosis codes here use the narrower 100-link scan. They are added before billing
            // codes and linked fields.
            addCodesToRslip(rs, RslipAddType.diag, getDiagCodesFromMedRecs(false));
            string bills = getBillCodesFromMedRecs();
            addCodesToRslip(rs, RslipAddType.bill, bills);
            addLinkedFieldsToRslip(rs);

            if (current_rbc != null)
            {
                bool notmet = false;
                // Any red item in listView2 marks the procedure's requirements as not met. When
                // all are met, its codes are added without asking.
                for (int i = 0; i < listView2.Items.Count; i++)
                {
                    if (listView2.Items[i].ForeColor.Equals(Color.Red))
                    {
                        notmet = true;
                        break;
                    }
                }
                bool addAnyway = false;
                if (!notmet)
                {
                    addAnyway = true;
                }
                if (notmet)
                {
                    // Lists each procedure code not already in the slip's diagnosis or billing
                    // tracking lists, showing element "a" and element "b" of each entry.
                    string[] curbillcodes = getDatFromXML(current_rbc.bill_codes);
                    string[] curdiagcodes = getDatFromXML(current_rbc.diag_codes);
                    StringBuilder sb2 = new StringBuilder();
                    for (int i = 0; i < curdiagcodes.Length; i++)
                    {
                        if (!isAlreadyAdded(CNIcomponent.getStrFromXML(curdiagcodes[i], "a"), already_added_to_rslip_diag))
                        {
                            sb2.Append("   ").Append(CNIcomponent.getStrFromXML(curdiagcodes[i], "a"))
                                .Append(": ").Append(CNIcomponent.getStrFromXML(curdiagcodes[i], "b")).Append("\r\n");
                        }
                    }
                    for (int i = 0; i < curbillcodes.Length; i++)
                    {
                        if (!isAlreadyAdded(CNIcomponent.getStrFromXML(curbillcodes[i], "a"), already_added_to_rslip_bill))
                        {
                            sb2.Append("   ").Append(CNIcomponent.getStrFromXML(curbillcodes[i], "a")).Append(": ").Append(CNIcomponent.getStrFromXML(curbillcodes[i], "b")).Append("\r\n");
                        }
                    }
                    // The prompt appears only when something is listed. Only Yes adds the codes;
                    // No or Cancel, or an empty list, adds nothing.
                    if (sb2.Length != 0)
                    {
                        if (DialogResult.Yes.Equals(MessageBox.Show("Requirements for Procedure have not been met.  Would you still like to add the following to the routing slip?\r\n" + sb2.ToString(), "Procedure Requirements Missing", MessageBoxButtons.YesNoCancel)))
                        {
                            addAnyway = true;
                        }
                    }
                }
                if (addAnyway)
                {
                    addCodesToRslip(rs, RslipAddType.diag, current_rbc.diag_codes);
                    addCodesToRslip(rs, RslipAddType.bill, current_rbc.bill_codes);
                }
            }
        }

    }
}
