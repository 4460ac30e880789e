/*
 * Supports a records page whose parts cooperate around the selected medical record and its routing
 * slip. A CodeSafe panel is attached once and pinned to the bottom-right corner. Addenda are shown
 * in a read-only box that is built under a tab's existing controls. Text from an addAddendum form
 * is appended to that box and saved into the matching MedComp's XML. Diagnosis codes, bill codes
 * and linked note lines are merged into an Rslip. The already_added_to_rslip_* fields record what
 * was sent, so repeated merges add only new or changed entries. A shared static list tracks
 * selected fields and mirrors their names to the clipboard.
 */
using System;
using Callaren;
using System.Data;
using System.Windows;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.codesafe;
using System.Linq;
using System.Runtime.InteropServices;
using System.Resources;
using sharpPDF;
using NORMETO_Interface;

namespace Insight3
{
    /// <summary>
    /// UserControl for records...
    /// </summary>

    public partial class recPage:mainPage_win,I_AuditLog_Control, IRecPage
    {
        /// <summary>
        /// Delegates to the fuller constructor, passing null for the extra arguments this overload
        /// does not take and forwarding the read-only settings unchanged.
        /// </summary>
        public recPage(Form _f, MenuHolder _mh, NORMETOAdmin _admin, int acctid, DateTime? _editDate, bool readOnly = false, int readOnlyNum = 0)
            : this(_f,_mh,_admin,acctid,_editDate,null,readOnly,null,null,readOnlyNum) {
        }

        private void useCodeSafePanel(String csxml)
        {
           
            // The panel is created only once; later calls are ignored while cspanel is set, even
            // when they pass different XML.
            if (this.cspanel == null)
            {
                // The CodeSafe identifier joins a fixed prefix, the gartelixid from the update
                // data, a hyphen and the location id.
                CodeSafe cs = new normeto.opti.codesafe.CodeSafe("ralnedor" + admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid + "-" + admin.locid, csxml);
                this.cspanel = new normeto.opti.codesafe.CSPanel(cs);
                // The panel is placed 216 px from the right edge and 50 px from the bottom, so on
                // a 1000x700 page it sits at (784, 650). The anchor keeps it in that corner when
                // the page resizes.
                this.cspanel.Location = new System.Drawing.Point(this.Width - 216, this.Height - 50);
               
                this.cspanel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
                this.Controls.Add(this.cspanel);
                // Brings the panel to the front so that controls added earlier cannot cover it.
                this.cspanel.BringToFront();
            }
            
        }
        /// <summary>
        /// GetOldMedRecDate returns the date from the the MedRecDataPointer in the mrCmbBx.SelectedItem,
        /// or null when no such item is selected.
        /// </summary>
        /// <returns></returns>
        private DateTime? getOldMedRecDate(){
            // Guards against an empty list, no selection, or a selected item of another type. Any
            // of these makes the caller treat the page as having no active record.
            if (mrCmbBx.Items.Count < 1 || mrCmbBx.SelectedItem==null || !(mrCmbBx.SelectedItem is MedRecDataPointer))
                return null;
            MedRecDataPointer mrdp = (MedRecDataPointer)mrCmbBx.SelectedItem;
            return mrdp.dateTime;
        }
        /// <summary>
        /// Event handler raised by an addAddendum form. The sender must be that form, because the
        /// cast below throws for any other sender.
        /// </summary>
        private void addAddendum(Object sender, EventArgs e){
            addAddendum aa = (addAddendum)sender;
           
            // Looks for the "ot_-1" box that addAddendum(TabPage, ...) creates. If the selected
            // tab has none, nothing is saved and the form stays open.
            Control tb=MedComp.findItem("ot_-1", tabControl2.SelectedTab);
            if (tb != null){
              
                // An empty box takes the new text directly, so the saved addendum does not start
                // with a blank line.
                if (String.Equals(tb.Text,""))
                    tb.Text = aa.getText();
                else
                    tb.Text = tb.Text + Environment.NewLine + aa.getText();
                   
                try
                {
                    //get the active medical record date.  Pull that mr comp from the comps array
                    MedComp activep = null;
                    DateTime? dt = getOldMedRecDate();
                    // Picks the first comp whose start date falls on the same calendar day as the
                    // selected record, ignoring time of day. If no record is selected, dt is null
                    // and no search runs.
                    if (dt != null) for (int i = 0; i < comps.Length; i++)
                    {
                        if (comps[i].startDateTime.Value.Date.Equals(dt.Value.Date))
                        {
                            activep = comps[i];
                            break;
                        }
                    }

                    // Returns before aa.Close(), so the form stays open and the appended text
                    // remains on screen without being saved.
                    if (activep == null) { CustomMessageBox.ShowBox("Possible Issue", "No Medical Record Found for " + NORMETOAdmin.displayDate(dt) +".  No Medical Record Found to Addendum");return; }

                    // Addenda live in the comp's ADD element, one entry per tab tag. The whole ADD
                    // block is read, this tab's entry is replaced, and the block is written back
                    // into the comp's XML.
                    string addendums = CNIcomponent.getStrFromXML( activep.xml,"ADD");
                    addendums = CNIcomponent.updateXML(addendums,tb.Tag.ToString(), tb.Text);
                    activep.xml=CNIcomponent.updateXML(activep.xml,"ADD",addendums);
                    // Records the user action before the comp is saved through updateMC.
                    this.admin.addUserLog((short)11, (short)8, NORMETOAdmin.displayDate(activep.date), 3, activep.acctid);
                    this.admin.updateMC(activep);
                }
                catch (Exception exc)
                {

                    // Failures are only logged. The form is still closed and focus returns to the
                    // box.
                    Logger.WriteError(exc);
                }
                aa.Close();
                tb.Focus();
            
            }
        }
        
        /// <summary>
        /// Appends an "Addendum:" label and a read-only text box below everything already on the
        /// tab, and fills the box with the comp's saved addendum for this tag.
        /// </summary>
        private void addAddendum(TabPage tp, string tag,MedComp mc) {
            int y = 0;
            for (int ci = 0; ci < tp.Controls.Count; ci++)
            {
                Control c = tp.Controls[ci];
                // Finds the lowest bottom edge among the tab's controls. With bottoms at 300 and
                // 420, y becomes 420 and then 428, so the label sits at 428 and the box at 448.
                if (c.Location.Y + c.Height > y)
                {
                    y = c.Location.Y + c.Height;
                }
                
            }
             y = y + 8;
            Label l = new Label();
            l.AutoSize = true;
            l.Text = "Addendum:";
            l.Location = new System.Drawing.Point(10, y);
            tp.Controls.Add( l);
            normeto.libs.NORMETOScrollTextBox tb = new NORMETOScrollTextBox(false);
            tb.Multiline = true;
            // The box is read-only here; its text changes only through the addAddendum handler,
            // which appends to it.
            tb.ReadOnly = true;
            tb.Size = new System.Drawing.Size(900, 100);
            tb.ScrollBars = ScrollBars.Vertical;
            tb.Location=new System.Drawing.Point(10,y+20);
            // The handler finds the box by this name, so it must stay unique within a tab.
            tb.Name = "ot_-1";
            tb.Tag = tag;
            tb.BackColor = System.Drawing.Color.White;
            tp.Controls.Add( tb);
            // Reads the ADD element first and then this tag's entry inside it, giving the text
            // saved for this tab.
            string oldAddedText = CNIcomponent.getStrFromXML(CNIcomponent.getStrFromXML(mc.xml, "ADD"), tag);
            if (oldAddedText != null)
            {
                tb.Text = oldAddedText;
                // An asterisk in the tab caption marks tabs that already hold an addendum.
                tp.Text = tp.Text + "*";
            }
          
        }

        /// <summary>
        /// Merges the code rows in xml into the slip. It compares them with the rows recorded in
        /// already_added_to_rslip_diag or already_added_to_rslip_bill, depending on type. A null or
        /// empty xml leaves everything unchanged.
        /// </summary>
        private void addCodesToRslip(Rslip rs, RslipAddType type, string xml)
        {
            if (xml != null && !xml.Equals(""))
            {
                string existingXML = null;
                if (type.Equals(RslipAddType.diag))
                {
                    existingXML = already_added_to_rslip_diag;
                }
                else
                {
                    existingXML = already_added_to_rslip_bill;
                }
                // Each row holds the code in column 0; columns 1 and 5 are also stored in the
                // tracking list.
                string[][] newCodes = Rslip.getVals(xml);
                string[][] prevCodes = Rslip.getVals(existingXML);
                for (int i = 0; i < newCodes.Length; i++)
                {
                    bool currentCodeReviewed = false;
                    for (int j = 0; j < prevCodes.Length; j++)
                    {
                        // Rows are matched by their code in column 0 only.
                        if (prevCodes[j][0] != null && prevCodes[j][0].Equals(newCodes[i][0]))
                        {
                            //The currentCode has already been added
                           

                            //Here we do a change-detection to see if the code changed since the last time it was added
                            bool codeChanged = false;
                            // Compares the remaining columns and stops at the first difference.
                            // Two nulls count as equal. For bill rows, columns 2 and 6 are never
                            // compared.
                            for (int k = 1; k < newCodes[i].Length; k++)
                            {
                                if (newCodes[i][k] == null && prevCodes[j][k] == null)
                                {

                                }
                                else
                                {
                                    //If the code is type bill, we don't care if the Mod or Diag fields change for the code
                                    if(type==RslipAddType.bill && (k==6 || k==2)){
                                       
                                    }else{
                                        bool change = false;
                                        if (newCodes[i][k] == null)
                                            change = true;
                                        else
                                            if (!String.Equals(newCodes[i][k], prevCodes[j][k]))
                                                change = true;
                                        if (change)
                                        {
                                            // Updates only the local copy of the previous row; the
                                            // stored record is rebuilt below.
                                            prevCodes[j][k] = newCodes[i][k];
                                            codeChanged = true;
                                            
                                            break;
                                        }
                                    }
                                }
                            }
                            if (codeChanged)
                            {
                                // On a change, the old entry is removed from the slip and the
                                // tracking XML, and the new row is recorded and added again.
                                rs.removeBillCode(prevCodes[j][0]);
                                // Removes the element named by the row index j, which relies on
                                // getVals returning rows in the order of those index-named
                                // elements.
                                existingXML = CNIcomponent.removeXML(existingXML, j.ToString());
                                existingXML = Rslip.addToList(admin, existingXML, newCodes[i][0], newCodes[i][1],newCodes[i][5]);
                                
                                if (type.Equals(RslipAddType.diag))
                                    rs.addDiagCode(newCodes[i]);
                                else
                                    rs.addBillCode(newCodes[i]);
                            }
                            currentCodeReviewed = true;
                            break;
                        }
                    }
                    // A code not recorded before is recorded and added to the slip.
                    if (!currentCodeReviewed)
                    {
                        //The currentCode has not been added to the rslip yet
                       
                        existingXML = Rslip.addToList(admin, existingXML, newCodes[i][0], newCodes[i][1],newCodes[i][5]);
                        if (type.Equals(RslipAddType.diag))
                        {
                            rs.addDiagCode(newCodes[i]);
                        }
                        else
                        {
                            rs.addBillCode(newCodes[i]);
                        }
                    }
                }
                // Saves the tracking XML for the next call. For example, if A and B were sent
                // before and xml now holds A unchanged, B changed and C new, A is left alone, B is
                // replaced and C is added.
                if (type.Equals(RslipAddType.diag))
                {
                    already_added_to_rslip_diag = existingXML;
                }
                else
                {
                    already_added_to_rslip_bill = existingXML;
                }
            }
        }

        /// <summary>
        /// Static, so the selection list is shared by every recPage. A null or already-listed
        /// control is not added, but the clipboard is still rewritten.
        /// </summary>
        private static void addEditRecsSelected(Control c)
        {
            if (!editRecsSelectedFields.Contains(c) && c!=null)
            {
                editRecsSelectedFields.Add(c);
                if(!(c is GroupBox))//if c is a group box, e.g. exam, skip bringing to front
                    c.BringToFront();
            }                
            try {
                System.Windows.Forms.Clipboard.Clear();
                StringBuilder sb = new StringBuilder();
                foreach (Control q in editRecsSelectedFields)
                {
                    // Names of three characters or fewer are skipped, and longer names lose their
                    // first three characters, so "txtSphere" is copied as "Sphere".
                    if(q.Name.Length>3)
                        sb.Append(q.Name.Substring(3)).AppendLine();
                }
                // Copies the text so it remains after the application exits, retrying up to 10
                // times at 100 ms intervals. An ExternalException means the clipboard could not be
                // opened.
                System.Windows.Forms.Clipboard.SetDataObject(sb.ToString(), true, 10, 100);
            }
            catch (ExternalException)
            {
                System.Windows.Forms.MessageBox.Show("It appears another program on your computer is in use of your Clipboard, which is interfering with Crystal." + Environment.NewLine + "Please resolve this before proceeding.");
            }
        }
        /// <summary>
        /// Sends lines from fields whose description contains "RSLIP 0" to the slip's notes,
        /// skipping lines recorded in already_added_to_rslip_notes before this call.
        /// </summary>
        private void addLinkedFieldsToRslip(Rslip rs)
        {
            List<string> tTextToAdd = new List<string>();
            string[] allExistingStrings = already_added_to_rslip_notes.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            IEnumerable<FieldContainer> flds = null;
            if (mcExpando != null && ((MedCompExpando)mcExpando).container != null)
            {
                //This insitutes the double lock designed to keep the thread safe.  
                //After we open the lock, we check if the FieldContainer list is not null
                //Only then do we create a separate list
                lock (((MedCompExpando)mcExpando).container.LockObj)
                {
                    // The filter runs only when the container's list has items; otherwise flds
                    // stays null and only the notes step below runs.
                    if (((MedCompExpando)mcExpando).container.List.NotNullOrEmpty())
                    {
                        flds = ((MedCompExpando)mcExpando).container.List.Where(f => f.field != null && f.field.desc != null && f.field.desc.Contains("RSLIP 0"));
                    }
                }
            }
            if (flds != null)
            {
                foreach (FieldContainer fldC in flds)
                {
                    // Fields without controls are skipped, and only the first control's text is
                    // read.
                    if (fldC.fieldControls.Count == 0)
                        continue;
                    Control tb = fldC.fieldControls.First().Value;
                    
                    //Check to see if current line in textbox has already been added.  if it has, skip it
                    String[] extractedText = tb.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < extractedText.Length; i++)
                    {
                        // Requires an exact, case-sensitive match with a line sent earlier. Any
                        // line not found is queued and recorded.
                        string matchedString = Array.Find<string>(allExistingStrings, s => string.Equals(s, extractedText[i]));
                        if (matchedString == null)
                        {
                            tTextToAdd.Add(extractedText[i]);
                            if (String.IsNullOrEmpty(already_added_to_rslip_notes))
                                already_added_to_rslip_notes = extractedText[i];
                            else
                                already_added_to_rslip_notes = already_added_to_rslip_notes + Environment.NewLine + extractedText[i];
                        }
                    }
                }
            }
            // Adds a line break only when the slip already has notes, so the new lines start on a
            // line of their own.
            if (rs.notes != string.Empty)
            {
                rs.notes += Environment.NewLine;
            }
            rs.notes += String.Join(Environment.NewLine, tTextToAdd.ToArray());
        }

        

        #region MedComp Functionality

        /// <summary>
        /// Based on the defaultF9LInking parameter, either clmans or clmats or clnotes or patProRef or patOthRef is returned
        /// </summary>
        /// <param name="defaultF9sLinking"></param>
        /// <returns></returns>
        private string[][] getDefaultsF9(MedComp.defaultF9sLinking defaultF9sLinking)
        {
            // Maps each linking kind to its list. The contact lens prescription kinds load
            // CLPresDefaults on first use, cache it, and return one of its rows wrapped as a
            // single-row array: 0 for lens count, 1 for dispensing method, 2 for replacement and 3
            // for expiry. Any other kind returns null.
            switch (defaultF9sLinking)
            {
                case MedComp.defaultF9sLinking.CLRX_Manufacturer: return clmans;
                case MedComp.defaultF9sLinking.CLRX_Material: return clmats;
                case MedComp.defaultF9sLinking.CLRX_Notes: return clnotes;
                case MedComp.defaultF9sLinking.CLRX_Series: return clseries;
                case MedComp.defaultF9sLinking.CL_Pres_Dis_Method: if (CLPresDefaults == null) CLPresDefaults = admin.readCLPresDefaults(); return new string[][] { CLPresDefaults[1] };
                case MedComp.defaultF9sLinking.CL_Pres_Expire: if (CLPresDefaults == null) CLPresDefaults = admin.readCLPresDefaults(); return new string[][] { CLPresDefaults[3] };
                case MedComp.defaultF9sLinking.CL_Pres_Num_Lens: if (CLPresDefaults == null) CLPresDefaults = admin.readCLPresDefaults(); return new string[][] { CLPresDefaults[0] };
                case MedComp.defaultF9sLinking.CL_Pres_Replace: if (CLPresDefaults == null) CLPresDefaults = admin.readCLPresDefaults(); return new string[][] { CLPresDefaults[2] };
                case MedComp.defaultF9sLinking.Professional_Care_Referral: return patProRef;
                case MedComp.defaultF9sLinking.Other_Referral: return patOtherRef;
                case MedComp.defaultF9sLinking.Primary_Care_Provider: return patPrimCare;
            }
            return null;
             

        }

        #endregion

    }
}
