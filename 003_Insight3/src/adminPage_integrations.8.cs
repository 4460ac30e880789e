/*
 * This part of the integrations admin page loads the stored integration settings into the page's
 * controls and handles its list, button and worker events. run() fills everything: labs and DVI
 * data, reminder and bill-code choices, the CLOrderSettings of each product for location 1, tablet
 * documents and the CLLink manufacturer tabs. It keeps initialLoad true while it works so that
 * location-change handlers do not save. The run(type, ...) overloads put their arguments in fields
 * such as runtype, runStatus and runfilename, then start a BackgroundWorker wired to doWork,
 * progChange and workCompleted. progChange shows the worker's text messages, and workCompleted
 * rebuilds the tabs that match runtype. readBillCodes and readDiagCodes import text files line by
 * line and report progress 10 when a line succeeds and 20 when it fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using normeto.libs;
using normeto.opti.utilities;
using System.ComponentModel;
using normeto.opti.aims;
using normeto.opti.allscript;
using normeto.opti.printing;
using normeto.opti.cooldoc;
using normeto.opti.eyecarrot;
using normeto.opti.medlineplus;
using normeto.opti.remidio;
using normeto.opti.renlato;
using normeto.opti.kiosk;

namespace Insight3 {
  public partial class adminPage_integrations : Callaren.AdminUserControl
  {
    /// <summary>
    /// The label's own text holds the state: "+" expands groupBox9 over tabPage5 and sets the label
    /// to "-", and "-" restores the fixed compact bounds 436,291 with size 419x74.
    /// </summary>
    void label31_Click(object sender, EventArgs e)
    {
      if (label31.Text.Equals("+"))
      {
        label31.Text = "-";
        // BringToFront puts the box above its siblings so the enlarged box is not hidden. The
        // 20-pixel reduction leaves a margin, so an 800x600 tab page gives a 780x580 box at 5,5.
        groupBox9.BringToFront();
        groupBox9.Location = new Point(5, 5);
        groupBox9.Size = new Size(tabPage5.Width - 20, tabPage5.Height - 20);
      }
      else
      {
        label31.Text = "+";
        groupBox9.Location = new Point(436, 291);
        groupBox9.Size = new Size(419, 74);
      }
    }
    /// <summary>
    /// Each patient field becomes a pair of display text and a "&lt;fid&gt;" token; a field with
    /// fid 12 and text "Last Name" becomes ["Last Name", "&lt;12&gt;"]. The pairs go to an
    /// adminPage_email_lv tied to the control that raised the event. tablet.getSignature also
    /// receives this handler.
    /// </summary>
    void listVariables(object sender, EventArgs e) {
      Control p_cntrl = (Control)sender;

      ArrayList fields_vals = new ArrayList();
      Field[] patfldvars = LinkedFields.getPatientFields();
      for (int i = 0; i < patfldvars.Length; i++)
      {
        string[] val_txt = new string[2] { patfldvars[i].text, "<" + patfldvars[i].fid + '>' };
        fields_vals.Add(val_txt);
      }
      // ToArray with typeof(string[]) returns a string[][], so the cast works because every
      // element added above is a string[].
      string[][] fields_vals_str = (string[][])fields_vals.ToArray(typeof(string[]));

      new adminPage_email_lv(
        p_cntrl,
        fields_vals_str, "Insert Fields", 280, (AuditLog_RecordAction.AddWrapper)null
      );
    }
    void listView1_DoubleClick(object sender, EventArgs e)
    {
      // The prompt opens only when a row is selected; the entered value is handled by the addItem
      // callback.
      if (listView1.SelectedItems.Count != 0)
      {
        admin_pu.find_admin_pu(admin, "Enter text for DVI:", "New DVI Value:", false,
          new EventHandler(addItem), false);
      }
    }
    /// <summary>
    /// The sender list is mapped to a product type, and an unrecognised list falls back to ABB. The
    /// type goes into the currentCLType field because the bill-code dialog is given only an
    /// EventHandler and passes no type.
    /// </summary>
    void addBillCode_DoubleClick(object sender, EventArgs e) {
      ListView lv = (ListView)sender;
      currentCLType = CLProduct.ProductType.ABB;
      if (lv == listView2)
        currentCLType = CLProduct.ProductType.ABB;
      else if (lv == listView5)
        currentCLType = CLProduct.ProductType.EDR;
      else if (lv == wisLV)
        currentCLType = CLProduct.ProductType.WIS;
      else if (lv == edrLV)
        currentCLType = CLProduct.ProductType.EDR;
      else if (lv == clxLV)
        currentCLType = CLProduct.ProductType.CLX;

      // The bill-code dialog opens only when a row is selected, and addBillCodeCL receives the
      // result.
      if (lv.SelectedItems.Count != 0) {
        new schedPage_ma_bc(admin, null, new EventHandler(addBillCodeCL));
      }
    }
    /// <summary>
    /// The Delete key clears the bill code of the selected link and saves it with the product type
    /// worked out from the sender list, falling back to ABB.
    /// </summary>
    void clLV_KeyUp(object sender, KeyEventArgs e) {
      ListView lv = (ListView)sender;
      CLProduct.ProductType ptype = CLProduct.ProductType.ABB;
      if (lv == listView2)
        ptype = CLProduct.ProductType.ABB;
      else if (lv == listView5)
        ptype = CLProduct.ProductType.EDR;
      else if (lv == wisLV)
        ptype = CLProduct.ProductType.WIS;
      else if (lv == edrLV)
        ptype = CLProduct.ProductType.EDR;
      else if (lv == clxLV)
        ptype = CLProduct.ProductType.CLX;

      // Hidden lists are ignored, and only the first selected row is changed even when several are
      // selected.
      if (lv.Visible && lv.SelectedItems.Count >= 1 && e.KeyCode.Equals(Keys.Delete)) {
        // The row's Tag must hold a CLLink; any other object makes this cast throw.
        CLLink cll = (CLLink)lv.SelectedItems[0].Tag;
        cll.bc = "";
        admin.updateCLLinkBC(ptype, cll);

        // Calling the tab's SelectedIndexChanged handler with null arguments reloads the list, so
        // the cleared code appears at once.
        if (ptype == CLProduct.ProductType.ABB)
          tabControl2_SelectedIndexChanged(null, null);
        else if (ptype == CLProduct.ProductType.EDR)
          tabControl4_SelectedIndexChanged(null, null);
        else if (ptype == CLProduct.ProductType.WIS)
          wisTC_SelectedIndexChanged(null, null);
        else if (ptype == CLProduct.ProductType.EDR)
          edrTC_SelectedIndexChanged(null, null);
        else if (ptype == CLProduct.ProductType.CLX)
          clxTC_SelectedIndexChanged(null, null);
      }
    }
    void listView3_DoubleClick(object sender, EventArgs e)
    {
      // Double-clicking opens tablet.getSignature for the TabletInfo stored in the row's Tag, with
      // createTabletInfo and listVariables given as its handlers.
      if (listView3.SelectedItems.Count != 0)
      {
        TabletInfo ti = (TabletInfo)listView3.SelectedItems[0].Tag;
        new tablet.getSignature(new EventHandler(createTabletInfo), new EventHandler(listVariables), ti);
      }
    }
    void listView3_KeyDown(object sender, KeyEventArgs e)
    {
      // A delete needs a selection, the Delete key and a Yes answer; No or Cancel leaves the
      // document in place.
      if (listView3.SelectedIndices.Count != 0 &&
        e.KeyData.Equals(Keys.Delete) &&
        DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to delete this Document?", "Delete Document?", MessageBoxButtons.YesNoCancel)))
      {
        // The first column holds TabletInfo.id as written by reloadTabletInfo, so int.Parse gets a
        // number, and the list is then rebuilt from the database.
        int id = int.Parse(listView3.SelectedItems[0].SubItems[0].Text);
        admin.deleteTabletInfo(id);
        reloadTabletInfo();
      }
    }
    void listView4_DoubleClick(object sender, EventArgs e)
    {
      if (listView4.SelectedIndices.Count != 0)
      {
        // The row index is kept in doubleClickIndex because tabletDefLetter receives only event
        // arguments; the documents in trs are offered as the choices.
        doubleClickIndex = listView4.SelectedIndices[0];
        admin_pu_cb.find_admin_pu_cb("Which Document To Load By Default?", "Default Document:",
          new EventHandler(tabletDefLetter), trs);
      }
    }
    void ogpLoc_SelectedIndexChanged(object sender, EventArgs e) {
      // While run() is still loading, the location combos can raise this event and nothing is
      // saved. Otherwise saveOGP must run before ogpLocID changes so the fields are stored under
      // the old location before the new location's settings replace them.
      if (!initialLoad) {
        saveOGP();
        ogpLocID = getOGPLocID();
        // ogpdata is the raw OGP INI data read in run(), and CLOrderSettings picks out the entry
        // for the chosen location.
        CLOrderSettings ogps = new CLOrderSettings(ogpdata, ogpLocID);
        ogpCustomer.Text = ogps.customerid;
        ogpName.Text = ogps.name;
        ogpAddr1.Text = ogps.address1;
        ogpAddr2.Text = ogps.address2;
        ogpCity.Text = ogps.city;
        ogpState.Text = ogps.state;
        ogpZip.Text = ogps.zip;
        ogpPhone.Text = ogps.phone ?? "";
        ogpActive.Checked = ogps.active;
        ogInactive.Checked = !ogps.active;
        ogpShipTo.Text = ogps.ponum;

        ogpEmail.Text = ogps.email;

        chkOGPVS.Checked = ogps.useCatalog2;
      }
    }

    /// <summary>
    /// Values are joined with commas, each one passed through Utilities.validateStrCSV, and the
    /// line ends with CRLF. Three values give two commas plus "\r\n", and an empty array gives only
    /// "\r\n".
    /// </summary>
    public virtual string outputResultsCSV(string[] vals)
    {
      StringBuilder resstr = new StringBuilder();
      for (int i = 0; i < vals.Length; i++)
      {
        if (i != 0)
        {
          resstr.Append(',');
        }
        resstr.Append(Utilities.validateStrCSV(vals[i]));
      }
      resstr.Append("\r\n");
      return resstr.ToString();
    }

    void panel1_DoubleClick(object sender, EventArgs e)
    {
      // Double-clicking the panel shows the hidden button22 and button17 and brings them to the
      // front.
      button22.Visible = true;
      button17.Visible = true;
      button22.BringToFront();
      button17.BringToFront();
    }
    void panel1_Paint(object sender, PaintEventArgs e)
    {

    }
    void pictureBox7_DoubleClick(object sender, EventArgs e) {
      // An ObjectDisposedException while the window opens is swallowed silently; any other
      // exception is shown through Logger.MessageBoxShow.
      Logger.Write(LoggingLevel.INFO, "Luxottica Integration picture clicked");
      try {
        new EppointmentWindow.EppointmentWindow(admin).Show();
      }
      catch (ObjectDisposedException) {
      }
      catch (Exception ex) {
        Logger.MessageBoxShow(ex);
      }
    }
    /// <summary>
    /// BackgroundWorker raises ProgressChanged on the UI thread that started it, so the label can
    /// be set here. Only string states are shown, and the percentage (10 or 20) is not displayed.
    /// </summary>
    public virtual void progChange(object sender, ProgressChangedEventArgs e)
    {
      if (e.UserState is string)
      {
        runStatus.Text = (string)e.UserState;
        runStatus.BringToFront();
      }
    }
    void radioButton2_CheckedChanged(object sender, EventArgs e)
    {
    }
    void radioButton3_CheckedChanged(object sender, EventArgs e)
    {
      // textBox4 is editable only while radioButton3 is checked.
      textBox4.ReadOnly = !radioButton3.Checked;
    }
    /// <summary>
    /// Each line is fixed-width: the first six characters are the bill id and the rest is the
    /// description. An exception on one line is shown by the inner catch, and reading goes on with
    /// the next line.
    /// </summary>
    void readBillCodes(string filename, BackgroundWorker bw)
    {
      try
      {
        string line;
        TextReader tr = new StreamReader(filename);
        // The existing bills are read once before the loop and searched linearly for each line.
        Billing[] bils = admin.getBills();

        while ((line = tr.ReadLine()) != null)
        {
          try
          {
            // For "V2020 Frames" this gives id "V2020" and description "Frames". A line shorter
            // than six characters makes Substring throw, which the inner catch handles.
            string bil = line.Substring(0, 6).Trim();
            string description = line.Substring(6).Trim();
            // Lines whose first six characters are blank are skipped.
            if (bil.Equals(""))
            {
              continue;
            }

            Billing bill = null;
            for (int i = 0; i < bils.Length; i++)
            {
              if (bils[i].billid.Equals(bil))
              {
                bill = bils[i];
                break;
              }
            }
            // A bill that already exists keeps all its settings except the description; an unknown
            // id creates a new Billing that uses the id for both of its first two arguments.
            if (bill != null)
            {
              bill.description = description;
              if (admin.updateBill(bill, bil))
              {
                // Progress 10 marks a saved code and 20 a failed one, and the text names the code
                // in both cases.
                bw.ReportProgress(10, bil + " " + description);
              }
              else
              {
                bw.ReportProgress(20, bil + " " + description);
              }
            }
            else
            {
              if (admin.updateBill(new Billing(bil, bil, description, 0, false, false, (byte)0x0f, "", 0, false, false, false, false, "11", "", "", false, "", 1, false, false, false), bil))
              {
                bw.ReportProgress(10, bil + " " + description);
              }
              else
              {
                bw.ReportProgress(20, bil + " " + description);
              }
            }
          }
          catch (Exception e)
          {
            MessageBox.Show("Error:  " + e);
          }
        }
      }
      catch (Exception e)
      {
        MessageBox.Show("Error:  " + e);
      }
    }
    /// <summary>
    /// Each line is a code, one space and a description, split at the first space. Lines that fail
    /// are reported with 20 and the rest with 10.
    /// </summary>
    void readDiagCodes(string filename, BackgroundWorker bw)
    {
      try
      {
        string line;
        TextReader tr = new StreamReader(filename);
        int count = 0;

        while ((line = tr.ReadLine()) != null)
        {
          try
          {
            if (string.IsNullOrEmpty(line)) {
                continue;
            }
            int ind = line.IndexOf(' ');
            // IndexOf returns -1 when there is no space and 0 when the line starts with one, and
            // both lines are skipped. "H40.11 Glaucoma" splits at index 6 into "H40.11" and
            // "Glaucoma".
            if (ind < 1)
            {
              continue;
            }
            string icd10 = line.Substring(0, ind).Trim();
            string description = line.Substring(ind).Trim();

            // Existing ICD-10 codes are deleted only when the first usable line is reached, so a
            // file with no usable lines leaves the current codes in place.
            if (count == 0)
            {
              admin.deleteDiagCodes(DiagCode.diagType.icd10);
            }
            if (!admin.createDiagCode(new DiagCode(icd10, description, false, true, "",
              DiagCode.diagType.icd10)))
            {
              bw.ReportProgress(20, icd10 + " " + description);
            }
            else
            {
              bw.ReportProgress(10, icd10 + " " + description);
            }
            count++;
          }
          catch (Exception e)
          {
            MessageBox.Show("Error:  " + e);
          }
        }
      }
      catch (Exception e)
      {
        MessageBox.Show("Error:  " + e);
      }
    }

    /// <summary>
    /// listView3 is rebuilt from the database and the array is kept in trs, which
    /// listView4_DoubleClick offers as its choices. A null result leaves the list empty.
    /// </summary>
    void reloadTabletInfo()
    {
      listView3.Items.Clear();

      trs = admin.getTabletInfo();
      if (trs != null)
      {
        for (int i = 0; i < trs.Length; i++)
        {
          // The columns are the id, type, legal text and description, then four upper-cased yes/no
          // flags for the signature and save-file settings.
          string[] vals = new string[8]{
          trs[i].id.ToString(),
          trs[i].type,
          trs[i].legal,
          trs[i].desc,
          NORMETOAdmin.displayYesNo(trs[i].sig_on_file).ToUpper(),
          NORMETOAdmin.displayYesNo(trs[i].sig_on_file_hipaa).ToUpper(),
          NORMETOAdmin.displayYesNo(trs[i].sig_on_file_primary).ToUpper(),
          NORMETOAdmin.displayYesNo(trs[i].save_file).ToUpper()
        };
          ListViewItem lvi = new ListViewItem(vals);
          // The Tag keeps the whole TabletInfo so listView3_DoubleClick can open it for editing.
          lvi.Tag = trs[i];
          listView3.Items.Add(lvi);
        }
      }
    }

    public virtual void run()
    {
      // initialLoad stays true until the location combos are filled, so handlers such as
      // ogpLoc_SelectedIndexChanged skip saving while the page is built.
      initialLoad = true;

      // manids and xmls run parallel to comboBox1's items: index i in each belongs to lab i, and
      // each xmls slot starts as an empty string.
      manids = new ArrayList();
      xmls = new System.Collections.Generic.List<string>();
      string[] labs = admin.getLabs();
      for (int i = 0; i < labs.Length; i++)
      {
        comboBox1.Items.Add(CNIcomponent.getStrFromXML(labs[i], "a"));
        manids.Add(CNIcomponent.getStrFromXML(labs[i], "b"));
        xmls.Add("");
      }

      dvis = admin.getDVI();
      for (int i = 0; i < dvis.Length; i++)
      {
        if (dvis[i].manid == 1)
        {
          // The TextChanged handler is removed during the assignment so setting the stored text
          // does not fire it.
          textBox1.TextChanged -= new EventHandler(textBox1_TextChanged);
          textBox1.Text = CNIcomponent.getStrFromXML(dvis[i].xml, "a");
          textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
        }

        // A DVI entry's "c" XML goes into the xmls slot of the lab whose "b" id equals its manid;
        // entries whose manid matches no lab are not kept.
        string xml = CNIcomponent.getStrFromXML(dvis[i].xml, "c");
        if (xml != null)
        {
          for (int j = 0; j < labs.Length; j++)
          {
            if (CNIcomponent.getIntFromXML(labs[j], "b") == dvis[i].manid)
            {
              xmls[j] = xml;
              break;
            }
          }
        }
      }
      // The first lab is selected, and button2 enabled, only when at least one lab exists.
      if (comboBox1.Items.Count > 0)
      {
        comboBox1.SelectedIndex = 0;
        button2.Enabled = true;
      }

      string t4pc = admin.read4PatientCare();
      string t4pcrep = IniSettings.GetIniValue<string>(IniSettings.Settings.RevenueLabsDviRepLocation, null, null);
      // When the INI setting is missing or empty, the report path falls back to a fixed file on
      // C:.
      if (t4pcrep == null || t4pcrep.Equals(""))
      {
        t4pcrep = @"C:\dviremo.xml";
      }
      textBox5.Text = t4pcrep;
      radioButton2.Checked = CNIcomponent.getBoolFromXML(t4pc, "a");   //4PatientCare

      thirdPartyCmbBx.Items.AddRange(new object[] { "None", "Demand Force", "Solution Reach", "Total Recall", "4PatientCare", "WebSystem3", "Weave" });

      // The stored third-party name is applied only when it is not empty, so the selection depends
      // on it matching one of the entries added above.
      string thirdparty = CNIcomponent.getStrFromXML(t4pc, "thirdparty");
      if(!string.IsNullOrEmpty(thirdparty))
        thirdPartyCmbBx.SelectedItem = thirdparty;

      string reminder = CNIcomponent.getStrFromXML(t4pc, "satisfied");
      if(!string.IsNullOrEmpty(reminder))
      {
          // "1" checks Yes and "0" checks No; any other value leaves both radio buttons as they
          // were.
          if (reminder.Equals("1")) satisfiedYesRadBtn.Checked = true;
          else if(reminder.Equals("0")) satisfiedNoRadBtn.Checked = true;
      }

      string[][] defs = admin.readFramesPageDefaults();

      if (defs != null)
      {
        // Entries from defs[0] go to checkedListBox2, and entries from defs[10] go to comboBox4
        // and checkedListBox1. A leading "*" is removed from each, so "*V2020" is listed as
        // "V2020".
        for (int i = 0; i < defs[0].Length; i++)
        {
          string _0 = CNIcomponent.getStrFromXML(defs[0][i], "a");
          if (_0 != null)
          {
            if (_0.StartsWith("*"))
              _0 = _0.Substring(1);
            checkedListBox2.Items.Add(_0);
          }
        }
        string[] bils = defs[10];
        for (int i = 0; i < bils.Length; i++)
        {
          string strBil = CNIcomponent.getStrFromXML(bils[i], "a");
          // If a bill entry has no "a" element, the raw string is used as the code.
          if (strBil == null)
            strBil = bils[i];
          if (strBil.StartsWith("*"))
            strBil = strBil.Substring(1);
          comboBox4.Items.Add(strBil);
          checkedListBox1.Items.Add(strBil);
        }
      }
      // Index 2 of the CL order defaults supplies comboBox5's items, again without a leading "*".
      string[] bils_1 = admin.readCLOrderDefaults()[2];
      for (int i = 0; i < bils_1.Length; i++)
      {
        if (bils_1[i].StartsWith("*"))
        {
          comboBox5.Items.Add(bils_1[i].Substring(1));
        }
        else
        {
          comboBox5.Items.Add(bils_1[i]);   //cl order bill codes
        }
      }
      // The saved "b" code selects the comboBox4 item whose text matches exactly; with no match
      // comboBox4 keeps no selection. The "c" code does the same for comboBox5.
      string bil = CNIcomponent.getStrFromXML(t4pc, "b");
      if (bil != null)
      {
        for (int i = 0; i < comboBox4.Items.Count; i++)
        {
          if (comboBox4.Items[i].ToString().Equals(bil))
          {
            comboBox4.SelectedIndex = i;
            break;
          }
        }
      }
      string sfsbill = CNIcomponent.getStrFromXML(t4pc, "c");

      if (sfsbill != null)
      {
        for (int i = 0; i < comboBox5.Items.Count; i++)
        {
          if (comboBox5.Items[i].ToString().Equals(sfsbill))
          {
            comboBox5.SelectedIndex = i;
            break;
          }
        }
      }

      string eyecorstr = admin.readEyeCor();
      radioButton3.Checked = CNIcomponent.getBoolFromXML(eyecorstr, "a");   //EyeCor
      textBox4.Text = CNIcomponent.getStrFromXML(eyecorstr, "b");
      // An INI path, when present, replaces the "b" value just put in textBox4.
      string path = IniSettings.GetIniValue<string>(IniSettings.Settings.EyeCorAuditLogPath, null, null);
      if (path != null)
      {
        textBox4.Text = path;
      }

      // Each product's raw INI data is kept in a field (abbdata, ogpdata, wisdata, edrdata,
      // clxdata) with its location set to 1. The location-change handlers can then parse another
      // location from the same string without reading it again.
      abbdata = admin.getINIData(NORMETOAdmin.INI_FID_Types.ABBConciseSettings);
      abbLocID = 1;
      CLOrderSettings abbs = new CLOrderSettings(abbdata, abbLocID);
      abb_customerid.Text = abbs.customerid;
      abb_Name.Text = abbs.name;
      abb_address1.Text = abbs.address1;
      abb_address2.Text = abbs.address2;
      abb_city.Text = abbs.city;
      abb_state.Text = abbs.state;
      abb_zipcode.Text = abbs.zip;
      abb_phone.Text = abbs.phone ?? "";
      abb_ponum.Text = abbs.ponum;
      abb_shipto.Text = abbs.password;
      abbActive.Checked = abbs.active;
      abbInactive.Checked = !abbs.active;
      chkAbbVS.Checked = abbs.useCatalog2;

      ogpdata = admin.getINIData(NORMETOAdmin.INI_FID_Types.OGPSettings);
      ogpLocID = 1;
      CLOrderSettings ogps = new CLOrderSettings(ogpdata, ogpLocID);
      ogpCustomer.Text = ogps.customerid;
      ogpName.Text = ogps.name;
      ogpAddr1.Text = ogps.address1;
      ogpAddr2.Text = ogps.address2;
      ogpCity.Text = ogps.city;
      ogpState.Text = ogps.state;
      ogpZip.Text = ogps.zip;
      ogpPhone.Text = ogps.phone ?? "";
      ogpActive.Checked = ogps.active;
      ogpShipTo.Text = ogps.ponum;

      ogpEmail.Text = ogps.email;

      chkOGPVS.Checked = ogps.useCatalog2;

      wisdata = admin.getINIData(NORMETOAdmin.INI_FID_Types.WISSettings);
      wisLocID = 1;
      abbs = new CLOrderSettings(wisdata, wisLocID);
      wisAcct.Text = abbs.customerid;
      wisName.Text = abbs.name;
      wisAddr1.Text = abbs.address1;
      wisAddr2.Text = abbs.address2;
      wisCity.Text = abbs.city;
      wisState.Text = abbs.state;
      wisZip.Text = abbs.zip;
      wisPhone.Text = abbs.phone ?? "";
      wisPass.Text = abbs.password;
      wisActive.Checked = abbs.active;
      wisEmail.Text = abbs.email;
      wisShipTo.Text = abbs.ponum;

      chkWisVS.Checked = abbs.useCatalog2;

      edrdata = admin.getINIData(NORMETOAdmin.INI_FID_Types.EDrSettings);
      edrLocID = 1;
      CLOrderSettings edrs = new CLOrderSettings(edrdata, edrLocID);
      edr_customerid.Text = edrs.customerid;
      edr_name.Text = edrs.name;
      edr_address1.Text = edrs.address1;
      edr_address2.Text = edrs.address2;
      edr_city.Text = edrs.city;
      edr_state.Text = edrs.state;
      edr_zip.Text = edrs.zip;
      edr_po_grp.Text = edrs.ponum;
      edr_phone.Text = edrs.phone ?? "";
      edrActive.Checked = edrs.active;
      edrInactive.Checked = !edrs.active;

      chkEdrVS.Checked = edrs.useCatalog2;

      clxdata = admin.getINIData(NORMETOAdmin.INI_FID_Types.ClxSettings);
      clxLocID = 1;
      CLOrderSettings clxs = new CLOrderSettings(clxdata, clxLocID);
      clxAcct.Text = clxs.customerid;
      clxName.Text = clxs.name;
      clxAddress1.Text = clxs.address1;
      clxAddress2.Text = clxs.address2;
      clxCity.Text = clxs.city;
      clxState.Text = clxs.state;
      clxZip.Text = clxs.zip;
      clxPhone.Text = clxs.phone ?? "";
      clxPassword.Text = clxs.password;
      clxActive.Checked = clxs.active;
      clxEmail.Text = clxs.email;
      clxShipTo.Text = clxs.ponum;
      clxCatalog2.Checked = clxs.useCatalog2;

      // With several locations, the location combos are shown and filled through setLocs.
      // Otherwise the comboBox3 and SRFIDLOC handlers are called directly so the single location's
      // settings still load.
      if (admin.multiLocation)
      {
        label53.Visible = true;
        label39.Visible = true;
        label35.Visible = true;
        label53.Visible = true;
        wisLoc.Visible = true;
        label121.Visible = true;
        abbLoc.Visible = true;
        ogpLoc.Visible = true;
        comboBox2.Visible = true;
        edrLoc.Visible = true;
        M2MLoc.Visible = true;
        SRFID_CMBLoc.Visible = true;
        clxLoc.Visible = true;
        label129.Visible = true;

        admin.setLocs(abbLoc, false, false, 1, false, null, false);
        admin.setLocs(ogpLoc, false, false, 1, false, null, false);
        admin.setLocs(wisLoc, false, false, 1, false, null, false);
        admin.setLocs(edrLoc, false, false, 1, false, null, false);
        admin.setLocs(clxLoc, false, false, 1, false, null, false);
        admin.setLocs(M2MLoc, false, false, 1, false, null, false);
        admin.setLocs(SRFID_CMBLoc, false, false, 1, false, null, false);
        admin.setLocs(comboBox2, false, false, 1, false, null, false);
      }
      else
      {
        comboBox3_SelectedIndexChanged(null, null);
        SRFIDLOC_Changed(null, null);
      }

      LensFerryLoad();
      OptikamLoad();

      // The flag is cleared after the location combos are ready, so later selection changes are
      // saved.
      initialLoad = false;


            //Tabs 
            string ts_ = admin.getINIData(NORMETOAdmin.INI_FID_Types.TabletButtonSettings);
            // Indexes 0 to 3 select each button's setting within the same tablet INI string.
            addTabletSettings("Sig On File", ts_, 0);
            addTabletSettings("HIPAA Sig On File", ts_, 1);
            addTabletSettings("Primary Sig On File", ts_, 2);
            addTabletSettings("Files Tab", ts_, 3);

            reloadTabletInfo();


            // For each product, CLLink.getMans gives the manufacturer names, one tab each, and the
            // tab handler then fills the list for the selected tab. The tabs are added without
            // clearing any that already exist.
            abblink = admin.getCLLink(CLProduct.ProductType.ABB, null);
            labs = CLLink.getMans(abblink);
            for (int i = 0; i < labs.Length; i++)
            {
                tabControl2.TabPages.Add(new TabPage(labs[i]));
            }
            tabControl2_SelectedIndexChanged(null, null);

            ogplink = admin.getCLLink(CLProduct.ProductType.EDR, null);
            labs = CLLink.getMans(ogplink);
            for (int i = 0; i < labs.Length; i++)
            {
                tabControl4.TabPages.Add(new TabPage(labs[i]));
            }
            tabControl4_SelectedIndexChanged(null, null);

            wislink = admin.getCLLink(CLProduct.ProductType.WIS, null);
            labs = CLLink.getMans(wislink);
            for (int i = 0; i < labs.Length; i++)
            {
                wisTC.TabPages.Add(new TabPage(labs[i]));
            }
            wisTC_SelectedIndexChanged(null, null);

            edrlink = admin.getCLLink(CLProduct.ProductType.EDR, null);
            labs = CLLink.getMans(edrlink);
            for (int i = 0; i < labs.Length; i++)
            {
                edrTC.TabPages.Add(new TabPage(labs[i]));
            }
            edrTC_SelectedIndexChanged(null, null);

            clxlink = admin.getCLLink(CLProduct.ProductType.CLX, null);
            labs = CLLink.getMans(clxlink);
            for (int i = 0; i < labs.Length; i++)
            {
                clxTC.TabPages.Add(new TabPage(labs[i]));
            }
            clxTC_SelectedIndexChanged(null, null);
        }

    /// <summary>
    /// Uncommon parameters are set as members instead
    /// </summary>
    void run(int type, string filename)
    {
      runtype = type;
      // Type 4 reports to label5 and type 10 to abbStatus, with every other type using label9. For
      // type 4, the combo texts are copied into fields because WinForms controls must not be read
      // from the worker thread.
      if (runtype == 4)
      {
        runStatus = label5;
        contStatus = comboBox5.Text;
        frameStatus = comboBox4.Text;
      }
      else if (runtype == 10)
        runStatus = abbStatus;
            else
            {
                runStatus = label9;
            }
      runfilename = filename;

      // Each call makes a new worker, but every worker reads the same fields, so doWork and
      // workCompleted see the values from the most recent call.
      BackgroundWorker bw = new BackgroundWorker();
      bw.DoWork += new DoWorkEventHandler(doWork);
      bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
      bw.WorkerReportsProgress = true;
      bw.ProgressChanged += new ProgressChangedEventHandler(progChange);
      bw.RunWorkerAsync();
    }
    void run(int type, string cversion, string nversion, int catalog)
    {
      // This overload always reports to abbStatus and stores the version and catalog values in
      // fields for doWork.
      runtype = type;
      runStatus = abbStatus;
      runCversion = cversion;
      runNversion = nversion;
      runCatalog = catalog;

      BackgroundWorker bw = new BackgroundWorker();
      bw.DoWork += new DoWorkEventHandler(doWork);
      bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
      bw.WorkerReportsProgress = true;
      bw.ProgressChanged += new ProgressChangedEventHandler(progChange);
      bw.RunWorkerAsync();
    }

    /// <summary>
    /// This runs on the UI thread after the worker ends. Types 3, 6, 7 and 9 reload their links and
    /// append one tab per manufacturer, type 10 rebuilds the CLX tabs, and every other type does
    /// nothing.
    /// </summary>
    void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
      if (runtype == 3) {
        abblink = admin.getCLLink(CLProduct.ProductType.ABB, null);
        string[] labs = CLLink.getMans(abblink);
        for (int i = 0; i < labs.Length; i++) {
          tabControl2.TabPages.Add(new TabPage(labs[i]));
        }
        tabControl2_SelectedIndexChanged(null, null);
      }
      else if (runtype == 6) {
        ogplink = admin.getCLLink(CLProduct.ProductType.EDR, null);
        string[] labs = CLLink.getMans(ogplink);
        for (int i = 0; i < labs.Length; i++) {
          tabControl4.TabPages.Add(new TabPage(labs[i]));
        }
        tabControl4_SelectedIndexChanged(null, null);
      }
      else if (runtype == 7) {
        wislink = admin.getCLLink(CLProduct.ProductType.WIS, null);
        string[] labs = CLLink.getMans(wislink);
        for (int i = 0; i < labs.Length; i++) {
          wisTC.TabPages.Add(new TabPage(labs[i]));
        }
        wisTC_SelectedIndexChanged(null, null);
      }
      else if (runtype == 8) {
      }
      else if (runtype == 9) {
        edrlink = admin.getCLLink(CLProduct.ProductType.EDR, null);
        string[] labs = CLLink.getMans(edrlink);
        for (int i = 0; i < labs.Length; i++) {
          edrTC.TabPages.Add(new TabPage(labs[i]));
        }
        edrTC_SelectedIndexChanged(null, null);
      }
      else if (runtype == 10) {
        // The control may have been disposed while the worker ran; its tabs are cleared first so a
        // new catalog replaces the old one.
        if (clxTC != null && !clxTC.IsDisposed) {
                    clxTC.TabPages.Clear();
          clxlink = admin.getCLLink(CLProduct.ProductType.CLX, null);
          // When no links came back, the user is asked to check the account details instead of
          // being shown an empty set of tabs.
          if (clxlink.Length == 0)
            CustomMessageBox.ShowBox("No Catalog was downloaded.", "Please Verify your account information");
          else {
            string[] labs = CLLink.getMans(clxlink);
            for (int i = 0; i < labs.Length; i++) {
              clxTC.TabPages.Add(new TabPage(labs[i]));
            }
          }
          // The handler runs even when there are no tabs, so the CLX list matches the result.
          clxTC_SelectedIndexChanged(null, null);
        }
      }
    }
  }
}
