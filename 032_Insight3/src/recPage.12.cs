/*
 * Gathers values from the record page's form controls and turns them into strings, XML, code lists
 * and layout records. It covers contact-lens prescription XML, diagnosis and billing text, field
 * values read according to control type, and per-tab layout. Several lookups cache their result in
 * shared fields on first use: dc, company, drugF9s and the eyeCor paths. When the page is
 * read-only and uiSettings is set, diagnosis codes and the company come from uiSettings instead of
 * admin. Fields are located by fid and default_page through findControl. A diagnosis code field
 * (link_row 0) is paired with a description field (link_row 1) that has the same link number.
 */
using CNI_Interface;
using DORSAREN;
using normeto.opti.utilities;
using ElteVel;
using normeto.libs;
using normeto.opti.allscript;
using normeto.opti.cooldoc;
using normeto.opti.easyappt;
using normeto.opti.eyecarrot;
using normeto.opti.kiosk;
using normeto.opti.printing;
using normeto.opti.medlineplus;
using normeto.opti.renlato;
using GARMEMEX;
using Callaren;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Insight3
{
  public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
  {
    /// <summary>
    /// Passes true as the concise flag when any one of the six format checkboxes is checked,
    /// together with the last selected lens indices, so the field layout follows the current screen
    /// choices.
    /// </summary>
    string getCLFieldXML(string xml) =>
        MedComp.getCLFieldXML(xml, (useABBConcise.Checked || useWIS.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || useCLX.Checked), lastclindex1, lastclindex2, false);

    /// <summary>
    /// Maps the first radio group to 0 to 3. Any state other than buttons 1 to 3, including no
    /// button checked, yields 3.
    /// </summary>
    private int getCLRadioButton1()
    {
        if (radioButton1.Checked)
        {
        return 0;
      }
      else
      {
      if (radioButton2.Checked)
      {
      return 1;
      }
      else
      {
      if (radioButton3.Checked)
      {
      return 2;
      }
      else
      {
      return 3;
      }
      }
      }
      }
      /// <summary>
      /// Maps the lens-design radio buttons to 0 to 6. When none is checked the result is 0, the
      /// same value as sphere.
      /// </summary>
      private int getCLRadioButton2()
      {
      if (clrxRadioSph.Checked)
      {
      return 0;
      }
      else
      {
      if (clrxRadioToric.Checked)
      {
      return 1;
      }
      else
      {
      if (clrxRadioBi.Checked)
      {
      return 2;
      }
      else
      {
      if (clrxRadioMulti.Checked)
      {
      return 3;
      }
      else
      {
      if (clrxRadioMultiToric.Checked)
      {
      return 4;
      }
      else
      {
      if (clrxGasPerm.Checked)
      {
      return 5;
      }
      else
      {
      if (clrxScleral.Checked)
      {
      return 6;
      }
      else
      {
      return 0;
      }
      }
      }
      }
      }
      }
      }
      }
      /// <summary>
      /// Builds the XML for the contact-lens tab that is currently selected, using the edited XML
      /// and the current radio selections.
      /// </summary>
      private string getclrx()
      {
      return getCLRXStr(tcCL.SelectedIndex, editCLxml, gbCLrx, getCLRadioButton1(), getCLRadioButton2());
      }
      /// <summary>
      /// Starts from the CL{tab} element of editCLxml, so tab 1 reads CL1. Each NORMETOTextBox
      /// writes its text under the number parsed from its name after the first three characters: a
      /// box named "txt12" writes key "12". A name whose tail is not an integer throws, and the
      /// exception is logged so only that box is skipped.
      /// </summary>
      private static string getCLRXStr(int tab, string editCLxml, GroupBox gbCLrx, int rb1, int rb2)
      {
      string xml = CNIcomponent.getStrFromXML(editCLxml, $"CL{tab}");
      for (int i = gbCLrx.Controls.Count - 1; i >= 0; i--)
      {
      Control c = gbCLrx.Controls[i];
      if (c is NORMETOTextBox)
      {
      try
      {
      int num = int.Parse(c.Name.Substring(3));
      xml = CNIcomponent.updateXML(xml, num.ToString(), c.Text);
      }
      catch (Exception ex)
      {
      Logger.WriteError(ex);
      }
      }
      }
      // The name indexer returns null when no control has that name, so the order panel's XML is
      // added only when the panel is present.
      if (gbCLrx.Controls["clOrderPanel1"] != null)
      {
      xml = ((CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).getCLOrderXML(xml);
      }
      // Stores the two radio indices as i1 and i2 so that getCLVal2 can later turn them back into
      // lens type and design text.
      return CNIcomponent.updateXML(CNIcomponent.updateXML(xml, "i1", rb1.ToString()), "i2", rb2.ToString());
      }
      /// <summary>
      /// Reads one contact-lens value from an earlier record. It takes the first compsRX entry
      /// whose start date is not today and whose XML contains "CL" anywhere. It returns "" when
      /// there are no records or none qualifies.
      /// </summary>
      private string getCLVal2(string desc)
      {
      if (compsRX.Length == 0)
      {
      return "";
      }
      else
      {
      MedComp medComp = null;
      for (int i = 0; i < compsRX.Length; i++)
      {
      // Both sides are midnight date strings, so they are equal only when the record's date is
      // today.
      if (!compsRX[i].startDateTime.Value.Date.ToString().Equals(DateTime.Today.ToString()) && ((NORMETOObject)compsRX[i]).xml.IndexOf("CL") != -1)
      {
      medComp = compsRX[i];
      break;
      }
      }
      if (medComp == null)
      {
      return "";
      }
      else
      {
      // The CL element read is page minus one, so page 1 reads CL0. The od flag and type from this
      // object build the key used further down.
      CLTransferField cLTransferField = new CLTransferField(desc, "");
      string text = CNIcomponent.getStrFromXML(((NORMETOObject)medComp).xml, $"CL{cLTransferField.page - 1}");
      if (text == null)
      {
      text = "";
      }
      // "CLRX 0" returns the raw element "0" as stored, without any type or design handling.
      if (desc.Equals("CLRX 0"))
      {
      string strFromXML = CNIcomponent.getStrFromXML(text, "0");
      if (strFromXML == null)
      {
      return "";
      }
      return strFromXML;
      }
      // These are the radio indices that getCLRXStr saved as i1 and i2.
      int intFromXML = CNIcomponent.getIntFromXML(text, "i1");
      int intFromXML2 = CNIcomponent.getIntFromXML(text, "i2");
      // i1 0, 1 and 2 map to Disposable, Soft and Rigid. Any other value, including the 3 that
      // getCLRadioButton1 can produce, falls back to Disposable.
      if (desc.Equals("CLRX T"))
      {
      switch (intFromXML)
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
      // i2 values 0 to 3 map to names. Values 4 to 6 from getCLRadioButton2 fall to Sphere.
      if (string.Equals(desc, "CLRX T2"))
      {
      switch (intFromXML2)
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
      // Builds a key such as "OD_" plus the trimmed type when od is true, otherwise "OS_" plus the
      // type.
      desc = ((!cLTransferField.od) ? "OS_" : "OD_") + cLTransferField.type.Trim();
      string text2 = CNIcomponent.getStrFromXML(text, desc);
      // When the stored XML lacks the key, the field XML is derived from the stored indices with
      // the concise flag false and searched again. The method returns "" only if both searches
      // fail.
      if (text2 == null)
      {
      text2 = CNIcomponent.getStrFromXML(MedComp.getCLFieldXML(text, false, intFromXML, intFromXML2, false), desc);
      if (text2 == null)
      {
      return "";
      }
      }
      return text2;
      }
      }
      }
      /// <summary>
      /// In read-only mode with uiSettings, the settings' company is returned each time and is not
      /// cached. Otherwise the company is loaded from admin once and kept in company.
      /// </summary>
      private Company getComp()
      {
      if (base.readOnly && base.uiSettings != null)
      {
      return base.uiSettings.comp;
      }
      if (company == null)
      {
      company = admin.getComp();
      }
      return company;
      }
      /// <summary>
      /// Each row from Rslip.getVals supplies a code in [0], which is mapped through
      /// getBillCPTFromCode, and a description in [1]. A row that throws is logged and left out.
      /// The method returns "" when no row is written.
      /// </summary>
      private string getCPTStr()
      {
      StringBuilder bills = new StringBuilder();
      string[][] valsCPT = Rslip.getVals(getBillCodesFromMedRecs());
      for (int i = 0; i < valsCPT.Length; i++)
      {
      try
      {
      bills.Append($"{getBillCPTFromCode(valsCPT[i][0])} - {valsCPT[i][1]}");
               bills.AppendLine();
            }
            catch (Exception ex)
            {
               Logger.WriteError(ex);
            }
         }
         if (bills.Length == 0)
         {
            return "";
         }
         return bills.ToString();
      }
      /// <summary>
      /// Works in two modes. Without a Find element, xml is a colon-separated path: "a:b" returns
      /// element b inside element a of data. Empty segments are skipped, and a failed step returns
      /// "". With Find, data is treated as CSV lines, and the first line that matches every Find
      /// condition produces the Return output. The method returns null when no line matches.
      /// </summary>
      private string getCSVMixedPatternXML(string xml, string data)
      {
      string strFromXML = CNIcomponent.getStrFromXML(xml, "Find");
      if (strFromXML == null)
      {
      char[] separator = new char[1]
      {
      ':'
      };
      string[] array = xml.Split(separator);
      for (int i = 0; i < array.Length; i++)
      {
      if (!array[i].Equals(""))
      {
      data = CNIcomponent.getStrFromXML(data, array[i]);
      if (data == null)
      {
      return "";
      }
      }
      }
      return data;
      }
      // The integer keys listed in Find. Each one is used both as a column index and as the
      // element name that holds the expected value for that column.
      int[] intsFromXML = MedComp.getIntsFromXML(strFromXML);
      char[] separator2 = new char[1]
      {
      '\n'
      };
      string[] array2 = data.Split(separator2);
      for (int j = 0; j < array2.Length; j++)
      {
      string[] array3 = CSV.readCSV(array2[j]);
      bool flag = true;
      for (int k = 0; k < intsFromXML.Length; k++)
      {
      // A line with too few columns fails the match instead of throwing.
      if (array3.Length <= intsFromXML[k] || !array3[intsFromXML[k]].Equals(CNIcomponent.getStrFromXML(strFromXML, intsFromXML[k].ToString())))
      {
      flag = false;
      break;
      }
      }
      if (!flag)
      {
      continue;
      }
      string strFromXML2 = CNIcomponent.getStrFromXML(xml, "Return");
      int[] intsFromXML2 = MedComp.getIntsFromXML(strFromXML2);
      StringBuilder stringBuilder = new StringBuilder();
      for (int l = 0; l < intsFromXML2.Length; l++)
      {
      string strFromXML3 = CNIcomponent.getStrFromXML(strFromXML2, intsFromXML2[l].ToString());
      // A quoted Return entry is a literal and is appended without its quotes.
      if (strFromXML3.StartsWith("\"") && strFromXML3.EndsWith("\""))
      {
      stringBuilder.Append(strFromXML3.Substring(1, strFromXML3.Length - 2));
      continue;
      }
      // Return entries that are neither quoted nor in "[r,c]" form add nothing.
      if (!strFromXML3.StartsWith("[") || !strFromXML3.EndsWith("]"))
      {
      continue;
      }
      // Parses "[r,c]". For "[2,5]" the comma is at 2, so r = Substring(1,1) = "2" and c =
      // Substring(3,1) = "5". The row r is counted from the matching line, so row 0 is that line
      // itself.
      int num = strFromXML3.IndexOf(',');
      int num2 = int.Parse(strFromXML3.Substring(1, num - 1));
      int num3 = int.Parse(strFromXML3.Substring(num + 1, strFromXML3.Length - 1 - num - 1));
      string[] array4 = CSV.readCSV(array2[j + num2]);
      // A column past the end of the target line is skipped silently.
      if (num3 < array4.Length)
      {
      stringBuilder.Append(array4[num3]);
      }
      }
      return stringBuilder.ToString();
      }
      return null;
      }
      /// <summary>
      /// Reads elements "0", "1", "2" and so on, and stops at the first index that is absent.
      /// Elements 0, 1 and 3 therefore yield two items. Null or empty input yields an empty array.
      /// </summary>
      private string[] getDatFromXML(string xml)
      {
      if (string.IsNullOrEmpty(xml))
      {
      return new string[0];
      }
      List<string> list = new List<string>();
      int num = 0;
      for (string strFromXML = CNIcomponent.getStrFromXML(xml, num.ToString()); strFromXML != null; strFromXML = CNIcomponent.getStrFromXML(xml, num.ToString()))
      {
      list.Add(strFromXML);
      num++;
      }
      return list.ToArray();
      }
      /// <summary>
      /// Loads dc if needed. Read-only pages take it from uiSettings when dc is null or empty, and
      /// editable pages fetch it from admin when dc is null. The code is then matched ignoring
      /// case, and the method returns null when nothing matches.
      /// </summary>
      private DiagCode getDiagCode(string code)
      {
      if (base.readOnly && base.uiSettings != null && !dc.NotNullOrEmpty())
      {
      dc = base.uiSettings.diagCodeList.ToArray();
      }
      else if (!base.readOnly && dc == null)
      {
      dc = admin.getAllDiagCodes(NORMETOAdmin.codeType, get9: false, ordered: true);
      }
      for (int i = 0; i < dc.Length; i++)
      {
      if (string.Equals(dc[i].code.ToLower(), code.ToLower()))
      {
      return dc[i];
      }
      }
      return null;
      }
      /// <summary>
      /// Builds two parallel columns with a blank entry at index 0: codes in [0] and descriptions
      /// in [1]. Only the code column is sorted, and the description column stays in dc order.
      /// </summary>
      private string[][] getDiagCodesF9s()
      {
      if (base.readOnly && base.uiSettings != null && !dc.NotNullOrEmpty())
      {
      dc = base.uiSettings.diagCodeList.ToArray();
      }
      else if (!base.readOnly && dc == null)
      {
      dc = admin.getAllDiagCodes(NORMETOAdmin.codeType, get9: false, ordered: true);
      }
      string[][] array = new string[2][]
      {
      null,
      null
      };
      array[0] = new string[dc.Length + 1];
      array[1] = new string[dc.Length + 1];
      array[0][0] = "";
      array[1][0] = "";
      for (int i = 0; i < dc.Length; i++)
      {
      array[0][i + 1] = dc[i].code;
      array[1][i + 1] = dc[i].diag;
      }
      Array.Sort(array[0]);
      return array;
      }
      /// <summary>
      /// For each link number 0 to 199, takes the first placed code field (link_row 0) whose text
      /// is not blank. The break keeps at most one code per link. A code not found in the list
      /// becomes a new DiagCode with the paired description field's value.
      /// </summary>
      private List<DiagCode> getDiagCodes()
      {
      List<DiagCode> list = new List<DiagCode>();
      for (int i = 0; i < 200; i++)
      {
      try
      {
      for (int j = 0; j < fields.Length; j++)
      {
      if (fields[j].type.Equals(Field.FieldType.cndcs) && fields[j].link_row == 0 && fields[j].link == i)
      {
      int default_page = fields[j].default_page;
      // A default_page of -1 marks a field with no page, and pages at or past the tab count do not
      // exist, so both are skipped.
      if (default_page == -1 || default_page >= tabControl1.TabCount)
      {
      continue;
      }
      // If the control is not a NORMETOTextBox the cast throws, and the catch below drops the rest
      // of that link.
      NORMETOTextBox cNITextBox = (NORMETOTextBox)findControl(fields[j].fid, default_page, null, null, null);
      if (cNITextBox == null)
      {
      continue;
      }
      string text = cNITextBox.Text;
      if (!text.Equals(""))
      {
      DiagCode diagCode = getDiagCode(text);
      if (diagCode == null)
      {
      diagCode = new DiagCode(text, getDiagCodeDescription(fields[j].link));
      }
      list.Add(diagCode);
      break;
      }
      }
      }
      }
      catch (Exception ex)
      {
      Logger.WriteError(ex);
      }
      }
      return list;
      }
      /// <summary>
      /// Returns the value of the first description field (link_row 1) for this link, or "" when
      /// there is none.
      /// </summary>
      private string getDiagCodeDescription(int link)
      {
      for (int i = 0; i < fields.Length; i++)
      {
      if (fields[i].type.Equals(Field.FieldType.cndcs) && fields[i].link_row == 1 && fields[i].link == link)
      {
      return getFieldVal(fields[i].fid);
      }
      }
      return "";
      }
      /// <summary>
      /// Scans links 0 to 99, or 0 to 199 when allcode is set. Unlike getDiagCodes, it adds every
      /// non-blank code of a link through Rslip.addToList. It returns null rather than "" when
      /// nothing is found.
      /// </summary>
      private string getDiagCodesFromMedRecs(bool allcode)
      {
      string text = "";
      int num = 100;
      if (allcode)
      {
      num = 200;
      }
      for (int i = 0; i < num; i++)
      {
      try
      {
      for (int j = 0; j < fields.Length; j++)
      {
      if (!fields[j].type.Equals(Field.FieldType.cndcs) || fields[j].link_row != 0 || fields[j].link != i)
      {
      continue;
      }
      int default_page = fields[j].default_page;
      if (default_page == -1 || default_page >= tabControl1.TabCount)
      {
      continue;
      }
      NORMETOTextBox cNITextBox = (NORMETOTextBox)findControl(fields[j].fid, default_page, null, null, null);
      if (cNITextBox != null)
      {
      string text2 = cNITextBox.Text;
      if (!text2.Equals(""))
      {
      // The description comes from the paired field on the page first, and from the code list only
      // when that field lookup returns null.
      string text3 = getDiagDescField(fields[j].link);
      if (text3 == null)
      {
      text3 = getDiagDescFromCode(text2);
      }
      if (text3 == null)
      {
      text3 = "";
      }
      text = Rslip.addToList(admin, text, text2, text3);
      }
      }
      }
      }
      catch (Exception ex)
      {
      Logger.WriteError(ex);
      }
      }
      if (text.Equals(""))
      {
      return null;
      }
      return text;
      }
      /// <summary>
      /// Returns null only when no placed description field exists for the link. An existing but
      /// empty box returns "", and that stops the caller from falling back to the code list.
      /// </summary>
      private string getDiagDescField(int num)
      {
      for (int i = 0; i < fields.Length; i++)
      {
      if (fields[i].type.Equals(Field.FieldType.cndcs) && fields[i].link_row == 1 && fields[i].link == num)
      {
      int default_page = fields[i].default_page;
      if (default_page != -1)
      {
      NORMETOTextBox cNITextBox = (NORMETOTextBox)findControl(fields[i].fid, default_page, null, null, null);
        return cNITextBox.Text;
      }
      }
      }
      return null;
      }
      /// <summary>
      /// Uses the same lazy loading of dc as getDiagCode, but compares codes case-sensitively. It
      /// returns "" when no code matches.
      /// </summary>
      private string getDiagDescFromCode(string code)
      {
      if (base.readOnly && base.uiSettings != null && !dc.NotNullOrEmpty())
      {
      dc = base.uiSettings.diagCodeList.ToArray();
      }
      else if (!base.readOnly && dc == null)
      {
      dc = admin.getAllDiagCodes(NORMETOAdmin.codeType, get9: false, ordered: true);
      }
      for (int i = 0; i < dc.Length; i++)
      {
      if (dc[i].code.Equals(code))
      {
      return dc[i].diag;
      }
      }
      return "";
      }
      /// <summary>
      /// Lists all 200 links, one "code - description" per line. It returns "No Diagnosis Codes"
      /// when there are none.
      /// </summary>
      private string getDiagnosisStr()
      {
      StringBuilder diags = new StringBuilder();
      string[][] valsDiag = Rslip.getVals(getDiagCodesFromMedRecs(allcode: true));
      for (int i = 0; i < valsDiag.Length; i++)
      {
      diags.Append($"{valsDiag[i][0]} - {valsDiag[i][1]}");
         diags.AppendLine();
      }
      if (diags.Length == 0)
      {
         return "No Diagnosis Codes";
      }
      return diags.ToString();
   }

    /// <summary>
    /// Returns the provider's name followed by CRLF. It returns null when the selection is not an
    /// Employee or an exception is logged.
    /// </summary>
    public string getDoctor()
    {
      try
      {
        return providerCmbBx.SelectedItem is Employee item ? ($"{item.getProName()}\r\n") : null;
      }
      catch (Exception ex)
      {
        Logger.WriteError(ex);
        return null;
      }
    }

    /// <summary>
    /// When onTop is set, the ID comes from the combo selection, and a selection that is not an
    /// Employee gives 0. Otherwise the stored empid field is returned.
    /// </summary>
    public int getDoctorID()
    {
      if (onTop && providerCmbBx.SelectedItem is Employee)
      {
        return ((Employee)providerCmbBx.SelectedItem).empid;
      }
      else if (!onTop)
      {
        return empid;
      }
      else
        return 0;
    }

    /// <summary>
    /// Caches the formulary medications as a single row. A null list is cached as an empty array,
    /// so it is not fetched again.
    /// </summary>
    private object[][] getDrugF9s()
    {
      if (drugF9s == null)
      {
        List<MedicationOrder> list = formularyWrapper.listMedications();
        drugF9s = null == list ? new object[0][] { } : new object[1][] { list.ToArray() };
      }
      return drugF9s;
   }

   /// <summary>
   /// With the new drug RX, no notes are read. Otherwise each of four notes joins fids 43+5i and
   /// 44+5i on the drug tab: i = 2 reads fids 53 and 54. Blank notes are dropped, and a control
   /// that cannot be read is logged and skipped.
   /// </summary>
   private string[] getDrugNotes()
   {
      if (company.useNewDrugRX)
      {
         return new string[0];
      }
      TabPage drugTab = getDrugTab();
      List<string> notes = new List<string>();
      for (int i = 0; i < 4; i++)
      {
         try
         {
            int fid = 43 + i * 5;
            string text = $"{findControl(fid, 0, null, drugTab, null).Text}\r\n{findControl(fid + 1, 0, null, drugTab, null).Text}".Trim();
            if (!text.Equals(""))
            {
               notes.Add(text);
            }
         }
         catch (Exception ex)
         {
            Logger.WriteError(ex);
         }
      }
      if (notes.Count == 0)
      {
         return new string[0];
      }
      return notes.ToArray();
   }

   /// <summary>
   /// Uses the first names entry flagged drug that resolves to a page. In onTop mode its index
   /// selects the tabControl1 page directly. Otherwise the page is the tabControl2 page whose text
   /// equals sc_name, and if no such page exists the next drug entry is tried.
   /// </summary>
   private TabPage getDrugTab()
   {
      if (names != null)
      {
         for (int i = 0; i < names.Length; i++)
         {
            if (!names[i].drug)
            {
               continue;
            }
            if (onTop)
            {
               return tabControl1.TabPages[i];
            }
            for (int j = 0; j < tabControl2.TabCount; j++)
            {
               if (string.Equals(names[i].sc_name, tabControl2.TabPages[j].Text))
               {
                  return tabControl2.TabPages[j];
               }
            }
         }
      }
      return null;
   }

   /// <summary>
   /// Linear search of the help table by num. Returns null when no entry has that number.
   /// </summary>
   private EyeCorHelp getECHelpFromName(int catnum)
   {
      for (int i = 0; i < EyeCorHelp.eyecorhelps.Length; i++)
      {
         if (EyeCorHelp.eyecorhelps[i].num == catnum)
         {
            return EyeCorHelp.eyecorhelps[i];
         }
      }
      return null;
   }

   private Employee getEmp()
   {
      if (providerCmbBx.SelectedItem is Employee)
      {
         return (Employee)providerCmbBx.SelectedItem;
      }
      return null;
   }

   /// <summary>
   /// Returns null when the security access level is 0, otherwise the employee admin reports as
   /// current.
   /// </summary>
   private Employee getEmpLoggedIn()
   {
      if (admin.getSecurityAccess() == 0)
      {
         return null;
      }
      return admin.currentEmp;
   }

   /// <summary>
   /// Reads the ini value "EyeCor" first, then element "b" of admin.readEyeCor(). If both are null
   /// the cache stays null, and the lookup runs again on the next call.
   /// </summary>
   private string getEyeCorDir()
   {
      if (eyeCorDir == null)
      {
         string iniValue = NORMETOAdmin.getIniValue("EyeCor");
         if (iniValue == null)
         {
            iniValue = CNIcomponent.getStrFromXML(admin.readEyeCor(), "b");
         }
         eyeCorDir = iniValue;
      }
      return eyeCorDir;
   }

   /// <summary>
   /// Uses the ini value when it is present, otherwise a fixed executable name. Either way the
   /// result is cached on the first call.
   /// </summary>
   private string getEyeCorExec()
   {
      if (eyeCorExec == null)
      {
         string iniValue = NORMETOAdmin.getIniValue("EyeCorExec");
         if (iniValue == null)
         {
            iniValue = "eyecorstart.exe";
         }
         eyeCorExec = iniValue;
      }
      return eyeCorExec;
   }

   /// <summary>
   /// Uses the ini value when it is present, otherwise a fixed local folder. Either way the result
   /// is cached on the first call.
   /// </summary>
   private string getEyeCorLocal()
   {
      if (eyeCorLocal == null)
      {
         string iniValue = NORMETOAdmin.getIniValue("EyeCorLocal");
         if (iniValue == null)
         {
            iniValue = "c:\\nteon\\Contacts-Resource";
         }
         eyeCorLocal = iniValue;
      }
      return eyeCorLocal;
   }

   /// <summary>
   /// Returns the values of the first entry whose fid matches, or null.
   /// </summary>
   private string[][] getF9s(F9s[] f9s, int fid)
   {
      for (int i = 0; i < f9s.Length; i++)
      {
         if (f9s[i].fid == fid)
         {
            return f9s[i].vals;
         }
      }
      return null;
   }

   /// <summary>
   /// Returns null for a null array or when no field has the fid.
   /// </summary>
   private Field getField(Field[] fs, int fid)
   {
      if (fs != null)
      {
         for (int i = 0; i < fs.Length; i++)
         {
            if (fs[i].fid == fid)
            {
               return fs[i];
            }
         }
      }
      return null;
   }

   /// <summary>
   /// Records the layout of every tab not flagged pres as FieldPage entries. It assumes names runs
   /// parallel to the tabControl1 pages. AutoScroll is turned off while reading and set back to
   /// true afterward, whatever its earlier value.
   /// </summary>
   private FieldPage[] getFieldPages()
   {
      List<FieldPage> list = new List<FieldPage>();
      for (int i = 0; i < tabControl1.TabCount; i++)
      {
         if (names[i].pres)
         {
            continue;
         }
         TabPage tabPage = tabControl1.TabPages[i];
         tabPage.AutoScroll = false;
         for (int j = 0; j < tabPage.Controls.Count; j++)
         {
            try
            {
               Control control = tabPage.Controls[j];
               int backColor = FieldPage.getBackColor(control);
               // The fid is parsed from the name after its first three characters. A name of
               // exactly three characters leaves "", which fails TryParse, so that control is
               // skipped.
               if (control.Name.Length >= 3 && int.TryParse(control.Name.Substring(3), out var result))
               {
                  FieldPage fieldPage = null;
                  if (control is GroupBox || control is Panel)
                  {
                     FieldPage fieldPage2 = new FieldPage(i, result, control.Location.X, control.Location.Y, 0, 0, control.Width, control.Height, backColor, control.ForeColor.ToArgb(), control.Font, null);
                     fieldPage2.index = control.TabIndex;
                     AddFieldPageToAL(list, fieldPage2);
                  }
                  else if (control is Label)
                  {
                     // A label is paired with the control named "mc_{fid}". The partner's
                     // position, size, colours and font are stored next to the label's, with zeros
                     // and null when there is no partner.
                     Control control2 = MedComp.findItem($"mc_{result}", tabPage);
                     Point point = new Point(0, 0);
                     int num = 0;
                     int num2 = 0;
                     int num3 = 0;
                     int num4 = 0;
                     Font font = null;
                     if (control2 != null)
                     {
                        point = control2.Location;
                        num = control2.Width;
                        num3 = control2.Height;
                        num2 = FieldPage.getBackColor(control2);
                        num4 = control2.ForeColor.ToArgb();
                        font = control2.Font;
                     }
                     FieldPage fieldPage3 = new FieldPage(i, result, control.Location.X, control.Location.Y, point.X, point.Y, num, num3, backColor, control.ForeColor.ToArgb(), control.Font, font, num2, num4);
                     fieldPage3.index = control.TabIndex;
                     if (control2 != null)
                     {
                        fieldPage3.index = control2.TabIndex;
                        string text = control2.Text;
                        // A number before the first space of the partner's text overrides the tab
                        // index. Text "12 Visual" gives index 12.
                        int num5 = text.IndexOf(" ");
                        if (num5 != -1 && int.TryParse(text.Substring(0, num5), out var result2))
                        {
                           fieldPage3.index = result2;
                        }
                     }
                     AddFieldPageToAL(list, fieldPage3);
                  }
                  else if (control is CheckBox)
                  {
                     FieldPage fieldPage4 = new FieldPage(i, result, control.Location.X, control.Location.Y, 0, 0, control.Width, control.Height, backColor, control.ForeColor.ToArgb(), control.Font, null);
                     fieldPage4.index = control.TabIndex;
                     // For a checkbox, a TextBox kept in Tag can supply the index the same way.
                     if (control.Tag is TextBox)
                     {
                        string text2 = ((TextBox)control.Tag).Text;
                        int num6 = text2.IndexOf(" ");
                        if (num6 != -1 && int.TryParse(text2.Substring(0, num6), out var result3))
                        {
                           fieldPage4.index = result3;
                        }
                     }
                     AddFieldPageToAL(list, fieldPage4);
                  }
                  else if (control is PictureBox || control is Button || control is ListView || control is DataGridView || control is CarePlan || control is BillingGridControl || control is CodeUserCtrl || control is ParticipantCtrl || control is CareTeamCtrl || control is ProcedureCtrl || control is InterventionCtrl || control is VitalSignCtrl || control is SmokingStatusCtrl || control is ImplantableDeviceCtrl)
                  {
                     FieldPage fieldPage5 = new FieldPage(i, result, control.Location.X, control.Location.Y, control.Height, 0, control.Width, control.Height, backColor, control.ForeColor.ToArgb(), control.Font, null);
                     fieldPage5.index = control.TabIndex;
                     if (control.Tag is TextBox)
                     {
                        string text3 = ((TextBox)control.Tag).Text;
                        int num7 = text3.IndexOf(" ");
                        if (num7 != -1 && int.TryParse(text3.Substring(0, num7), out var result4))
                        {
                           fieldPage5.index = result4;
                        }
                     }
                     AddFieldPageToAL(list, fieldPage5);
                  }
               }
            }
            catch (SystemException ex)
            {
               Logger.WriteError(ex);
            }
         }
         tabPage.AutoScroll = true;
      }
      return list.ToArray();
   }

   /// <summary>
   /// Resolves fid within fields and delegates. An unknown fid ends up as "".
   /// </summary>
   private string getFieldVal(int fid)
   {
      Field field = getField(fields, fid);
      return getFieldVal(field);
   }

   private string getFieldCode(int fid)
   {
      Field field = getField(fields, fid);
      return getFieldCode(field);
   }

   /// <summary>
   /// Text boxes and combo boxes return their SelectableItem code, and other controls return their
   /// Text. A null field, an unplaced field or a control that is not found returns "".
   /// </summary>
   private string getFieldCode(Field field)
   {
      if (field == null)
      {
         return "";
      }
      int default_page = field.default_page;
      if (default_page == -1)
      {
         return "";
      }
      Control control = findControl(field.fid, default_page, null, null, null);
      if (control == null)
      {
         return "";
      }
      if (control is TextBox)
      {
         return SelectableItem.getCode((TextBox)control);
      }
      if (control is ComboBox)
      {
         return SelectableItem.getCode((ComboBox)control);
      }
      return control.Text;
   }

   /// <summary>
   /// Every branch of the conditional calls findControl with the same arguments, so all field types
   /// resolve the same way. Returns null for a null field or page -1.
   /// </summary>
   private Control getFieldBox(Field field)
   {
      if (field == null)
      {
         return null;
      }
      int default_page = field.default_page;
      if (default_page == -1)
      {
         return null;
      }
      Control control = null;
      control = ((!field.type.Equals(Field.FieldType.medline) && !field.type.Equals(Field.FieldType.hwm_patient_link) && !field.type.Equals(Field.FieldType.smokingstatus)) ? findControl(field.fid, default_page, null, null, null) : ((!field.type.Equals(Field.FieldType.meds)) ? findControl(field.fid, default_page, null, null, null) : findControl(field.fid, default_page, null, null, null)));
      return control;
   }

   /// <summary>
   /// Converts a control into text according to its type. A checkbox gives YES or NO. A ListView
   /// goes through listViewToString. Grid and composite controls give the list view of their inner
   /// GridField, formatted by MedComp. Anything else returns its Text.
   /// </summary>
   private string getFieldVal(Field field)
   {
      if (field == null)
      {
         return "";
      }
      Control fieldBox = getFieldBox(field);
      if (fieldBox == null)
      {
         return "";
      }
      if (fieldBox is CheckBox)
      {
         if (((CheckBox)fieldBox).Checked)
         {
            return "YES";
         }
         return "NO";
      }
      if (fieldBox is ListView)
      {
         ListView listV = (ListView)fieldBox;
         return listViewToString(listV);
      }
      if (fieldBox is GridField)
      {
         System.Windows.Forms.ListView listView = ((GridField)fieldBox).getListView();
         return MedComp.listViewToString(listView);
      }
      if (fieldBox is BillingGridControl)
      {
         BillingGridControl billingGridControl = (BillingGridControl)fieldBox;
         System.Windows.Forms.ListView listView2 = ((GridField)billingGridControl.BillGF).getListView();
         return MedComp.listViewToString(listView2);
      }
      if (fieldBox is ParticipantCtrl)
      {
         ParticipantCtrl participantCtrl = (ParticipantCtrl)fieldBox;
         System.Windows.Forms.ListView listView3 = ((GridField)participantCtrl.ParticipantGF).getListView();
         return MedComp.listViewToString(listView3);
      }
      if (fieldBox is CareTeamCtrl)
      {
         CareTeamCtrl careTeamCtrl = (CareTeamCtrl)fieldBox;
         System.Windows.Forms.ListView listView4 = ((GridField)careTeamCtrl.CareTeamGF).getListView();
         return MedComp.listViewToString(listView4);
      }
      if (fieldBox is VitalSignCtrl)
      {
         VitalSignCtrl vitalSignCtrl = (VitalSignCtrl)fieldBox;
         System.Windows.Forms.ListView listView5 = ((GridField)vitalSignCtrl.VitalSignGF).getListView();
         return MedComp.listViewToString(listView5);
      }
      return fieldBox.Text;
   }

   /// <summary>
   /// Searches the tabControl2 pages for the first control whose name ends with "_" plus the fid,
   /// skipping names that start with lb or ot. Because of the underscore, fid 5 matches "cb_5" but
   /// not "cb_15". The match is converted as in getFieldVal, and "" is returned when nothing
   /// matches.
   /// </summary>
   private string getOldFieldVal(int fid)
   {
      for (int i = 0; i < tabControl2.TabCount; i++)
      {
         for (int j = 0; j < tabControl2.TabPages[i].Controls.Count; j++)
         {
            if (tabControl2.TabPages[i].Controls[j].Name.StartsWith("lb") || tabControl2.TabPages[i].Controls[j].Name.StartsWith("ot") || !tabControl2.TabPages[i].Controls[j].Name.EndsWith("_" + fid))
            {
               continue;
            }
            Control control = tabControl2.TabPages[i].Controls[j];
            if (control != null)
            {
               if (control is CheckBox)
               {
                  if (((CheckBox)control).Checked)
                  {
                     return "YES";
                  }
                  return "NO";
               }
               if (control is ListView)
               {
                  ListView listV = (ListView)control;
                  return listViewToString(listV);
               }
               if (control is GridField)
               {
                  System.Windows.Forms.ListView listView = ((GridField)control).getListView();
                  return MedComp.listViewToString(listView);
               }
               if (control is BillingGridControl)
               {
                  BillingGridControl billingGridControl = (BillingGridControl)control;
                  System.Windows.Forms.ListView listView2 = ((GridField)billingGridControl.BillGF).getListView();
                  return MedComp.listViewToString(listView2);
               }
               if (control is ParticipantCtrl)
               {
                  ParticipantCtrl participantCtrl = (ParticipantCtrl)control;
                  System.Windows.Forms.ListView listView3 = ((GridField)participantCtrl.ParticipantGF).getListView();
                  return MedComp.listViewToString(listView3);
               }
               if (control is CareTeamCtrl)
               {
                  CareTeamCtrl careTeamCtrl = (CareTeamCtrl)control;
                  System.Windows.Forms.ListView listView4 = ((GridField)careTeamCtrl.CareTeamGF).getListView();
                  return MedComp.listViewToString(listView4);
               }
               if (control is VitalSignCtrl)
               {
                  VitalSignCtrl vitalSignCtrl = (VitalSignCtrl)control;
                  System.Windows.Forms.ListView listView5 = ((GridField)vitalSignCtrl.VitalSignGF).getListView();
                  return MedComp.listViewToString(listView5);
               }
               return control.Text;
            }
         }
      }
      return "";
   }

   /// <summary>
   /// Uses -1 as the minimum number.
   /// </summary>
   private int getFirstBlankField(Field.FieldType type)
   {
      return getFirstBlankField(type, -1);
   }   
   
   private int getFirstBlankField(Field.FieldType type, int minNum)
   {
      // The four-argument overload receives a null foundIndex by reference. Any index it records
      // there is discarded, and only the returned number is passed back.
      int? foundIndex;
      foundIndex = null;
      return getFirstBlankField(type, null, ref foundIndex, minNum);
   }
  }
}
