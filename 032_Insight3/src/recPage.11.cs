/*
 * Handles several jobs for a tabbed patient-record page. It copies a field edit to every
 * same-named control on other tabs and flags tabs for saving. It fills contact-lens and spectacle
 * prescription fields from search results, and it splits a typed spectacle Rx into sphere,
 * cylinder and axis and joins them back. It draws a drag-selection box in edit mode and checks how
 * well the procedure requirements are filled. It also gathers bill and diagnosis codes for the
 * routing slip. The parts share state: the per-tab `names` entries, the static `textchanging`
 * guard, the lazily loaded `billing` and `billmods` caches, and `current_rbc`, which
 * `generateBillCode` sets and `generateRSLIP` later reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Windows.Forms;

using Callaren;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.eyecarrot;
using NORMETO_Interface;

namespace Insight3
{
   public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
   {
      private RadioButton useEdr;
      private RadioButton useDiv;
      private int acctid;
      private RadioButton useCLX;
      /// <summary>
      /// Cache returned by getAllergyF9s; nothing in this part of the class assigns it a value.
      /// </summary>
      private string[][] allergyF9s;
      private Button alphaBold;
      private Button alphaColor;
      private Button alphaItalic;
      /// <summary>
      /// Routing-slip code text that isAlreadyAdded checks in generateRSLIP, so bill codes already
      /// on the slip are left out of the missing-requirements prompt.
      /// </summary>
      private string already_added_to_rslip_bill;
      private string already_added_to_rslip_diag;
      private Button backColor;
      private Billing[] billing;
      private Company company;
      /// <summary>
      /// The procedure whose requirements generateBillCode last showed in listView2; the next call
      /// clears its field colours and removes its codes from the routing slip before it is
      /// replaced.
      /// </summary>
      private RecForProc current_rbc;
      /// <summary>
      /// Static, so the rubber-band mouse handlers, which are static too, can see whether the page
      /// is in Select mode.
      /// </summary>
      private static EditMode currentMode;
      private F9s[] f9s;
      private Field[] fields;
      /// <summary>
      /// The drag-selection box while a drag is in progress; gb_MouseUp sets it back to null.
      /// </summary>
      private static GroupBox gb;
      private GroupBox gbCLrx;
      private GroupBox gbSPrx;
      private ListViewRFP listView2;
      /// <summary>
      /// Per-tab state, indexed the same way as tabControl1's tabs, holding save, status, pres and
      /// summaryTab flags.
      /// </summary>
      private RecTabPage[] names;
      private bool onTop;
      /// <summary>
      /// Anchor point of the drag-selection box, in the client coordinates of the control being
      /// dragged over.
      /// </summary>
      private static Point p;
      private TabControl tabControl1;
      /// <summary>
      /// Re-entrancy guard: writing Text on the mirrored controls fires TextChanged again, and this
      /// flag makes those nested calls return at once.
      /// </summary>
      private static bool textchanging;
      private TabPage tp_drug;
      private RadioButton useABBConcise;
      private RadioButton useWIS;
      private RadioButton useOGP;
      private Billing_Mod[] billmods;
      /// <summary>
      /// Every contact-lens product picked through the three search callbacks, appended in the
      /// order chosen.
      /// </summary>
      private List<CLProduct> previousfoundCL;
      /// <summary>
      /// When set, fieldTextChanged recolours edited controls red if their value differs from the
      /// remembered past value.
      /// </summary>
      private bool highlitepast;
      private static List<Control> editRecsSelectedFields;
      /// <summary>
      /// TextChanged handler shared by record fields. Passing a null sender only marks the selected
      /// tab for saving. Edits inside the two prescription group boxes mark the first tab with pres
      /// set and stop there. Any other edit marks the current tab for saving and then pushes the
      /// new value into the control with the same name on every other tab.
      /// </summary>
      private void fieldTextChanged(object sender, EventArgs e)
      {
         if (!textchanging && !Utilities.recPage_edit_mode)
         {
            try
            {
               textchanging = true;
               // The null-sender path must clear the guard itself, because the shared reset at the
               // end of the method is skipped by the early return.
               if(sender == null)
               {
                  if(onTop && tabControl1.SelectedIndex != -1)
                     names[tabControl1.SelectedIndex].save = true;
                  textchanging = false;
                  return;
               }
               // Controls in the spectacle and contact-lens Rx boxes are not mirrored. The first
               // tab flagged pres is marked for saving and the method returns.
               if ((sender as Control).Parent != null &&
                   ((sender as Control).Parent.Equals(gbSPrx) || (sender as Control).Parent.Equals(gbCLrx)))
               {
                  for (int i = 0; i < names.Length; i++)
                  {
                     if (names[i].pres)
                     {
                        names[i].save = true;
                        textchanging = false;
                        return;
                     }
                  }
               }
               bool hightlited = false;
               bool past = false;
               if(highlitepast)
               {
                  if(sender is NORMETOListTextBox)
                  {
                     NORMETOListTextBox clob = (NORMETOListTextBox)sender;
                     // The text counts as changed when it differs from the first F9 entry, the
                     // value the highlight is compared against. Multiline boxes and boxes with no
                     // F9 data are not coloured.
                     if(!string.IsNullOrEmpty(clob.Text) && !clob.Multiline && clob.f9s != null && clob.f9s.Length > 0 && clob.f9s[0].Length > 0 && clob.f9s[0][0] != null)
                     {
                        hightlited = true;
                        past = (((object[][])clob.f9s)[0][0].ToString() != clob.Text);
                        if(past)
                           clob.ForeColor = Color.Red;
                        else
                           clob.ForeColor = Color.Black;
                     }
                  }
                  else if(sender is CheckBox)
                  {
                     CheckBox cb = (CheckBox)sender;
                     // A checkbox has no past value to compare, so ticking it alone turns it red.
                     cb.ForeColor = cb.Checked ? Color.Red : Color.Black;
                  }
                  else if(sender is NORMETONumericUpDown)
                  {
                     NORMETONumericUpDown normeto = (NORMETONumericUpDown)sender;
                     // Numeric fields compare their value, as text, with f8val on the
                     // MedCompControlHelp tag; a missing tag or a null f8val leaves the control
                     // black.
                     if(normeto.Tag != null && normeto.Tag is MedCompControlHelp && ((MedCompControlHelp)normeto.Tag).f8val != null && !((MedCompControlHelp)normeto.Tag).f8val.ToString().Equals(normeto.Value.ToString()))
                        normeto.ForeColor = Color.Red;
                     else
                        normeto.ForeColor = Color.Black;
                  }
               }
               string ctrlname = ((Control)sender).Name;
               string text = ((Control)sender).Text;
               int savedTab = tabControl1.SelectedIndex;
               //进入下方if条件为true时就不需要标记当前页面需要保存了
               //因为EditRecsSelectedFields 类型的指标存储在另一个表，
               //单纯的保存病历是不会保存这些字段的
               bool mustSkipSetMarkSaved = false;
               if (sender != null && (sender is ProcedureGridField ||
                   sender is InterventionGridField ||
                   sender is SmokingStatusGridField ||
                   sender is ImplantableDeviceGridField))//排除必需指标类型
                   mustSkipSetMarkSaved = true;
               if (!mustSkipSetMarkSaved && names != null)
                   names[savedTab].save = true;
               // Each tab is searched by control name (the id argument is ignored). A grid field
               // of a special type is reloaded instead of given the text. A summary tab is flagged
               // for saving only when its control was written rather than reloaded.
               for (int i = 0; i < tabControl1.TabCount; i++)
               {
                  bool reloaded = false;
                  Control c = findControl(0, i, ctrlname, null, null);//0 is id, but we are searching for name so doesn't matter
                  // The sender itself is skipped, because findControl also finds it on its own
                  // tab.
                  if (c != null && !c.Equals(sender))
                  {
                     if (c is CheckBox)
                     {
                        ((CheckBox)c).Checked = ((CheckBox)sender).Checked;
                     }
                     else if (c is PictureBox)
                     {
                        ((PictureBox)c).Image = ((PictureBox)sender).Image;
                        if (c is NORMETOPictureBox)
                        {
                           ((NORMETOPictureBox)c).setImg(((NORMETOPictureBox)sender).getImg_id());
                           ((NORMETOPictureBox)c).Text = ((NORMETOPictureBox)sender).Text;
                        }
                     }
                     else if (c is ProcedureGridField)
                     {
                        ProcedureGridField i_c = (ProcedureGridField)c;
                        i_c.reload();
                        reloaded = true;
                     }
                     else if (c is InterventionGridField)
                     {
                        InterventionGridField i_c = (InterventionGridField)c;
                        i_c.reload();
                        reloaded = true;
                     }
                     else if (c is SmokingStatusGridField)
                     {
                        SmokingStatusGridField i_c = (SmokingStatusGridField)c;
                        i_c.reload();
                        reloaded = true;
                     }
                     else if (c is ImplantableDeviceGridField)
                     {
                        ImplantableDeviceGridField i_c = (ImplantableDeviceGridField)c;
                        i_c.reload(false);
                        reloaded = true;
                     }
                     else if (c is GridField)
                     {
                        c.Text = text;
                        // This nested call runs while textchanging is still true, so it returns
                        // without doing anything.
                        fieldTextChanged(c, null);
                     }
                     else
                     {
                        c.Text = text;
                        // The past/changed colour worked out for the sender is copied to each
                        // mirror, so every tab highlights the same way.
                        if (hightlited)
                           if (past)
                              c.ForeColor = Color.Red;
                           else
                              c.ForeColor = Color.Black;
                     }
                     if (names != null && i < names.Length && names[i].summaryTab && !reloaded)
                        names[i].save = true;
                  }
               }
            }
            catch(Exception x)
            {
               Logger.WriteError(x);
            }
            // Reached after a normal finish or a caught exception, so a failed edit does not leave
            // the guard set and block all later edits.
            textchanging = false;
         }
      }

      /// <summary>
      /// Search callback for the main contact-lens area: fills the product, records it, checks the
      /// radio button for the catalogue type the result came from, then redraws the contact-lens
      /// display.
      /// </summary>
      private void fillContact(object sender, searchEventArgs sa)
      {
         if (sender is CLProduct)
         {
            setCLProduct(sa, (CLProduct)sender);
            if (previousfoundCL == null)
               previousfoundCL = new List<CLProduct>();
            previousfoundCL.Add((CLProduct)sender);
            if (sa.type.Equals(CLProduct.ProductType.eyecarrot_abb))
               useABBConcise.Checked = true;
            else if (sa.type.Equals(CLProduct.ProductType.WIS))
               useWIS.Checked = true;
            else if (sa.type.Equals(CLProduct.ProductType.OGP))
               useOGP.Checked = true;
            else if (sa.type == CLProduct.ProductType.Divine_Data)
               useDiv.Checked = true;
            else if (sa.type == CLProduct.ProductType.EDR)
               useEdr.Checked = true;
            else if (sa.type == CLProduct.ProductType.CLX)
               useCLX.Checked = true;
            reDrawCL(null, null);
         }
      }

      /// <summary>
      /// Search callback for a contact-lens grid: the cltag in the event carries the grid field and
      /// the row the chosen product is written into.
      /// </summary>
      private void fillContactGF(object sender, searchEventArgs sa)
      {
         if (sender is CLProduct && sa.tag != null && sa.tag is cltag)
         {
            cltag c = (cltag)sa.tag;
            CLProduct cl = (CLProduct)sender;
            if (previousfoundCL == null)
               previousfoundCL = new List<CLProduct>();
            previousfoundCL.Add(cl);
            c.field.setCLProduct(cl, c.current_row);
         }
      }

      /// <summary>
      /// Search callback where the event tag is an XML string. Under each CLInputFields name it
      /// holds a comma-separated list of field ids to fill with that input's value from the
      /// product.
      /// </summary>
      private void fillContactCP(object sender, searchEventArgs sa)
      {
         if (sender is CLProduct && sa.tag != null && sa.tag is string)
         {
            string traces = (string)sa.tag;
            CLProduct cl = (CLProduct)sender;
            if (previousfoundCL == null)
               previousfoundCL = new List<CLProduct>();
            previousfoundCL.Add(cl);
            List<int[]> fids = new List<int[]>();
            for (int i = 0; i < CLProduct.CLInputFields.Length; i++)
            {
               //if we select OD and have an OS fid or vice versa we should not add it to the list of crossrefs
               if ((CLProduct.CLInputFields[i].StartsWith("OD") && sa.eyeFlag == searchEventArgs.eyeType.OS)
                   ||
                   (CLProduct.CLInputFields[i].StartsWith("OS") && sa.eyeFlag == searchEventArgs.eyeType.OD))
                  continue;
               string crossrefs = CNIcomponent.getStrFromXML(traces, CLProduct.CLInputFields[i]);
               if (string.IsNullOrEmpty(crossrefs))
                  continue;
               string[] crossrefs_array = crossrefs.Split(',');
               foreach (string cr in crossrefs_array)
               {
                  int fid = 0;
                  // Entries that cannot be parsed, and explicit zeros, both leave fid at 0 and are
                  // dropped. For example "12,x,0" gives only field 12.
                  int.TryParse(cr, out fid);
                  if (fid != 0)
                  {
                     fids.Add(new int[] {
                        fid, i
                     });
                     // The first pass empties every target field. The second pass then writes the
                     // values, so one field listed under several inputs ends up with the last
                     // input's value.
                     setField(fid, 0, true, "");
                  }
               }
            }
            for (int i = 0; i < fids.Count; i++)
               setField(fids[i][0], 0, false, CLProduct.getCLInputVal(cl, fids[i][1]));
         }
      }

      private static string findcl(string xml, int num, string date) {
          return normeto.libs.MedComp.findcl(xml, num, date);
      }

      /// <summary>
      /// Builds a slash-joined string of nine readings from numbered XML elements, with the date in
      /// parentheses when one is given. For num 0 it reads elements 1 to 9; num 1 is shifted to 11,
      /// so it reads 12 to 20. A missing element adds an empty slot, so the count of slashes stays
      /// the same.
      /// </summary>
      private static string findsp(string xml, int num, string date) {
          string readings = "";
          if(num == 1)    //if 1 that means OD, move over to UL
             num += 10;
          for (int i = 1 + num; i < 10 + num; i++) {
              string reading = normeto.libs.CNIcomponent.getStrFromXML(xml, i.ToString());
              if (reading == null) {
                  reading = "";
              }
              readings = readings + reading + "/";
          }
          // The loop leaves a trailing slash after the ninth reading; it is cut off here.
          if (readings.EndsWith("/")) {
              readings = readings.Substring(0, readings.Length - 1);
          }
          if (date != null) {
              readings = readings + " (" + date + ")";
          }
          return readings;
      }

      /// <summary>
      /// Resizes the drag-selection box between the anchor and the current mouse position. Min and
      /// Abs keep the size positive when dragging up or left: anchor (50,40) and mouse (20,60) give
      /// location (20,40) and size 30x20.
      /// </summary>
      private static void gb_MouseMove(object sender, MouseEventArgs e) {
          Point po = ((Control)sender).PointToClient(Control.MousePosition);
          int x = Math.Min(po.X, recPage.p.X);
          int y = Math.Min(po.Y, recPage.p.Y);
          int width = Math.Abs(po.X - recPage.p.X);
          int height = Math.Abs(po.Y - recPage.p.Y);
          recPage.gb.Location = new Point(x, y);
          recPage.gb.Size = new System.Drawing.Size(width, height);
      }

      /// <summary>
      /// Ends a drag. Both handlers are detached, so the next drag must attach them again. In
      /// Select mode the box is removed and the previous selection cleared, then each visible child
      /// that overlaps the box is selected, shaded dark grey and focused.
      /// </summary>
      private static void gb_MouseUp(object sender, MouseEventArgs e) {
         ((Control)sender).MouseMove -= new MouseEventHandler(gb_MouseMove);
         ((Control)sender).MouseUp -= new MouseEventHandler(gb_MouseUp);
         if (currentMode.Equals(EditMode.Select))
         {
            ((Control)sender).Controls.Remove(gb);
            while (editRecsSelectedFields.Count != 0)
            {
               removeEditRecsSelected(0);
            }

            for (int i = 0; i < ((Control)sender).Controls.Count; i++)
            {
               Control con = ((Control)sender).Controls[i];

               if (!con.Visible)
                  continue;
               // Rectangle.Intersect returns Rectangle.Empty when the rectangles don't overlap, so
               // only touching or overlapping controls are selected.
               if (gb != null && !Rectangle.Intersect(gb.Bounds, con.Bounds).Equals(Rectangle.Empty))
               {
                  addEditRecsSelected(con);
                  con.BackColor = Color.DarkGray;
                  con.Focus();
               }
            }
         }
         gb = null;
      }

      /// <summary>
      /// Replaces the procedure shown in listView2. First it undoes the previous one: clears the
      /// status of its fields and tabs, and removes its bill and diagnosis codes from the routing
      /// slip. Then, for each category of the new procedure, it counts the filled fields and adds a
      /// row of name, pair count, required count and filled count.
      /// </summary>
      private void generateBillCode(RecForProc rbc)
      {
         listView2.Items.Clear();
         Rslip r = null;
         //unset color of field
         if (current_rbc != null)
         {
            for (int i = 0; i < current_rbc.cats.Length; i++)
               for (int j = 0; j < current_rbc.cats[i].pairs.Length; j++)
               {
                  setFieldStatus(current_rbc.cats[i].pairs[j], 0); //clear previous status
                  if (current_rbc.cats[i].pairs[j].tab < names.Length)
                     names[current_rbc.cats[i].pairs[j].tab].status = 0;
               }
            AuditLog_RecordAction.AddWrapper outref = null;
            // The slip is loaded only when a previous procedure exists; its codes are removed from
            // the object, and Utilities.closeRslip is called at the end on every path.
            r = admin.getRslip(acctid, ref outref);
            if (r != null && (current_rbc.bill_codes != null || current_rbc.diag_codes != null))
            {
               if (current_rbc.bill_codes != null)
               {
                  string[][] vals = Rslip.getVals(current_rbc.bill_codes);
                  for (int i = 0; i < vals.Length; i++)
                     r.removeBillCode(vals[i][0]);
               }
               if (current_rbc.diag_codes != null)
               {
                  string[][] vals = Rslip.getVals(current_rbc.diag_codes);
                  for (int i = 0; i < vals.Length; i++)
                     r.removeDiagCode(vals[i][0]);
               }
            }
         }
         for (int i = 0; i < names.Length; i++)
            names[i].status = 0;
         current_rbc = rbc;
         if (current_rbc != null)
         {
            for (int i = 0; i < current_rbc.cats.Length; i++)
            {
               int size = 4;
               string[] item = new string[size];
               RFCat rfcat = current_rbc.cats[i];
               item[0] = rfcat.name;
               int filled = 0;
               item[1] = rfcat.pairs.Length.ToString();
               for(int j = 0; j < rfcat.pairs.Length; j++)
               {
                  Pair pa = rfcat.pairs[j];
                  // Pairs pointing past the last tab are ignored, so they count neither as filled
                  // nor as an error.
                  if(pa.tab < tabControl1.TabCount)
                  {
                     Control ctrl = findControl(pa.fid, pa.tab, null, null, null);
                     if(ctrl != null)
                     {
                        if(MedComp.getFilled(ctrl))
                        filled++;
                     }
                  }
               }
               // Status 1 means the requirement is met and status 2 means it is not. For example,
               // 3 pairs with 2 required and 1 filled gives status 2 and a red row.
               short status = 2;
               if (filled >= rfcat.required)
               {
                  status = 1;
               }

               
               
               item[2] = rfcat.required.ToString();
               item[3] = filled.ToString();
               for (int j = 0; j < rfcat.pairs.Length; j++)
               {
                  setFieldStatus(current_rbc.cats[i].pairs[j], status);
                  if (current_rbc.cats[i].pairs[j].tab < names.Length)
                  {
                     // A tab shared by several categories keeps the status of the last category
                     // that touches it.
                     names[current_rbc.cats[i].pairs[j].tab].status = status;
                  }
               }
               ListViewItem lvi = new ListViewItem(item);
               if (status == 2)
               {
                  lvi.ForeColor = Color.Red;
               }
               listView2.Items.Add(lvi);
            }
         }
         Utilities.closeRslip();
         // Forces the tabs to repaint, so their status colours match the new statuses.
         tabControl1.Invalidate();
      }

      private void tab_Click(object sender, EventArgs e) {
          // Hides the drop-down list shared by all NORMETOListTextBox controls when a tab is
          // clicked.
          NORMETOListTextBox.lb.Visible = false;
      }

      private void printPopUp(object sender, EventArgs e) {
         // Sends an F4 keypress to the active window, so whatever handles F4 there runs.
         SendKeys.Send("{F4}");
      }

      /// <summary>
      /// Adds to the routing slip the diagnosis and bill codes taken from the record fields and the
      /// linked fields. Then it adds the codes of the current procedure. It relies on listView2
      /// having been filled by generateBillCode, because the red rows there are what mark
      /// requirements as missing.
      /// </summary>
      private void generateRSLIP(Rslip rs)
      {
         addCodesToRslip(rs, RslipAddType.diag, getDiagCodesFromMedRecs(false));
         string bills = getBillCodesFromMedRecs();
         addCodesToRslip(rs, RslipAddType.bill, bills);
         addLinkedFieldsToRslip(rs);
         if (current_rbc != null)
         {
            bool missing = false;
            for (int i = 0; i < listView2.Items.Count; i++)
            {
               //if a red(not filled) requirement item is in the list
               if (listView2.Items[i].ForeColor.Equals(Color.Red))
               {
                  missing = true;
                  break;
               }
            }

            bool fill = false;//don't fill by default
            //always fill if all requirements are met
            if (!missing)
               fill = true;

            // With requirements missing, the prompt lists only codes not already on the slip. If
            // every code is already there, no prompt appears and nothing more is added. Any answer
            // but Yes also adds nothing.
            if (missing)
            {
               string[] bcstr = getDatFromXML(current_rbc.bill_codes);
               string[] dcstr = getDatFromXML(current_rbc.diag_codes);
               StringBuilder sbAlert = new StringBuilder();
               for (int j = 0; j < dcstr.Length; j++)
               {
                  if (!isAlreadyAdded(CNIcomponent.getStrFromXML(dcstr[j], "a"), already_added_to_rslip_diag))
                  {
                     sbAlert.Append("   ").Append(CNIcomponent.getStrFromXML(dcstr[j], "a")).Append(": ").Append(CNIcomponent.getStrFromXML(dcstr[j], "b")).Append("\r\n");
                  }
               }
               for (int j = 0; j < bcstr.Length; j++)
               {
                  if (!isAlreadyAdded(CNIcomponent.getStrFromXML(bcstr[j], "a"), already_added_to_rslip_bill))
                  {
                     sbAlert.Append("   ").Append(CNIcomponent.getStrFromXML(bcstr[j], "a")).Append(": ").Append(CNIcomponent.getStrFromXML(bcstr[j], "b")).Append("\r\n");
                  }
               }
               if (sbAlert.Length > 0 && DialogResult.Yes.Equals(
                   MessageBox.Show("Requirements for Procedure have not been met.  Would you still like to add the following to the routing slip?\r\n" + sbAlert.ToString(),"Procedure Requirements Missing", MessageBoxButtons.YesNoCancel)))
               {
                  fill = true;
               }
            }

            if (fill)
            {
               addCodesToRslip(rs, RslipAddType.diag, current_rbc.diag_codes);
               addCodesToRslip(rs, RslipAddType.bill, current_rbc.bill_codes);
            }
         }
      }

      /// <summary>
      /// Splits a full spectacle Rx typed into field sp_N into sphere, cylinder and axis fields
      /// sp_N+1, sp_N+2 and sp_N+3. For example "-2.00-1.25x090" gives "-2.00", "-1.25" and "090":
      /// each part ends two characters after its decimal point, and one character (the x) is
      /// skipped before the axis.
      /// </summary>
      public static void genPers(object sender, EventArgs e)
      {
         string text = ((Control)sender).Text;
         try
         {
            int i = int.Parse(((Control)sender).Name.Substring(3));
            // "plano" or "pl" at the start becomes 0.00, and "DS" alone becomes a zero Rx. After
            // the first replacement the text starts with "0.00", so the "pl" check does not fire
            // again.
            if (text.ToLower().StartsWith("plano"))
               text = "0.00" + text.Substring(5);
            if (text.ToLower().StartsWith("pl"))
               text = "0.00" + text.Substring(2);
            if (text.ToUpper().StartsWith("DS"))
               text = "+0.00-0.00x000";
            else if (text.ToUpper().EndsWith("DS"))
            {
               text = text.Substring(0, text.ToUpper().IndexOf("DS")).Trim();
               int len = text.Length;
               // A sphere typed before "DS" is padded to two decimals: "-2" becomes "-2.00" and
               // "-2.0" becomes "-2.00"; empty text becomes "-0.00". A zero cylinder and axis are
               // then added.
               if (len < 5)
               {
                  if (len == 4)
                     text = text + "0";
                  else if (len == 3)
                     text = text + "00";
                  else if (len == 2)
                     text = text + ".00";
                  else if (len == 1)
                     text = text + "0.00";
                  else
                     text = "-0.00";
               }
               text = text + "-0.00x000";
            }
            int pointIndex = text.IndexOf('.');
            // With no decimal point the whole text goes to the sphere and the cylinder and axis
            // are cleared.
            if (pointIndex == -1)
            {
               Control c = MedComp.findItem("sp_" + (i + 1), (((Control)sender).Parent));
               c.Text = text;
               c = MedComp.findItem("sp_" + (i + 2), (((Control)sender).Parent));
               c.Text = "";
               c = MedComp.findItem("sp_" + (i + 3), (((Control)sender).Parent));
               c.Text = "";
               return;
            }
            Control con = MedComp.findItem("sp_" + (i + 1), (((Control)sender).Parent));
            int len1 = text.Length;
            // If the text stops before two digits after the point, nothing is changed, so the
            // split fields keep their values while the user is still typing.
            if (len1 < pointIndex + 3)
               return;
            con.Text = text.Substring(0, pointIndex + 3);
            con = MedComp.findItem("sp_" + (i + 2), (((Control)sender).Parent));
            int nextPoint = text.IndexOf('.', pointIndex + 1);
            if (nextPoint == -1)
            {
               con.Text = "";
               con = MedComp.findItem("sp_" + (i + 3), (((Control)sender).Parent));
               con.Text = "";
               return;
            }
            if (len1 < nextPoint + 3)
               return;
            con.Text = text.Substring(pointIndex + 3, nextPoint + 3 - pointIndex - 3);
            con = MedComp.findItem("sp_" + (i + 3), (((Control)sender).Parent));
            try
            {
               if (len1 < nextPoint + 4)
                  return;
               con.Text = text.Substring(nextPoint + 4);
            }
            catch (Exception ex1) {
                Logger.WriteError(ex1);
               con.Text = "";
            }

         }
         catch (Exception ex2)
         {
             Logger.WriteError(ex2);
         }
      }

      /// <summary>
      /// Joins sphere, cylinder and axis back into the full-Rx field. Integer division rounds the
      /// field number down to its group: sp_12 gives group 1, so it reads sp_11 to sp_13 and writes
      /// sp_10.
      /// </summary>
      private static void genPersBack(object sender, EventArgs e)
      {
         try
         {
            Control c = (Control)sender;
            int control = int.Parse(c.Name.Substring(3));
            control = control / 10;
            Control pers = MedComp.findItem("sp_" + control*10, c.Parent);
            // genPers is detached while the full field is written, so the write does not split the
            // text back into the parts; it is attached again afterwards.
            pers.TextChanged -= genPers;
            Control sph = MedComp.findItem("sp_" + (control*10 + 1), c.Parent);
            Control cyl = MedComp.findItem("sp_" + (control*10 + 2), c.Parent);
            Control axis = MedComp.findItem("sp_" + (control*10 + 3), c.Parent);
            // When the cylinder or axis is empty, only the sphere is shown, with no dangling "x".
            if (String.Equals(cyl.Text, "") ||
                String.Equals(axis.Text, ""))
            {
               pers.Text = sph.Text;
            }
            else
            {
               string perscanned = sph.Text + cyl.Text + "x" + axis.Text;
               pers.Text = perscanned;
            }
            pers.TextChanged += genPers;
         }
         catch (Exception ex)
         {
             Logger.WriteError(ex);
         }
      }

      /// <summary>
      /// Returns the text of field -1 when it is not empty; otherwise it returns the fixed "No
      /// Allergies Reported" text, whatever field -60 holds.
      /// </summary>
      private string getAllergiesStr()
      {
         string allergies = getFieldVal(-1);
         if (!allergies.Equals(""))
            return allergies;
         else if (getFieldVal(-60).Equals("Yes"))
            return "No Allergies Reported";
         else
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
         return getLVShortStr(-1, -60);
      }

      /// <summary>
      /// Without the new drug Rx setting, returns the drug notes one per line. With it, formats the
      /// medication list control (field -5 on the drug tab) as text.
      /// </summary>
      private string getAssignedDrugs()
      {
         if (!company.useNewDrugRX)
         {
            StringBuilder sb1 = new StringBuilder();
            string[] notes = getDrugNotes();
            for (int i = 0; i < notes.Length; i++)
            {
               sb1.Append(notes[i]);
               sb1.AppendLine();
            }
            return sb1.ToString();
         }
         const int fid = -5;
         NORMETOMedList carList = (NORMETOMedList)findControl(fid, 0, null, tp_drug, null);
         return listViewToString(carList.getListView());
      }

      /// <summary>
      /// Sets the formatting toolbar to match the clicked control. A bold or italic button whose
      /// FlatStyle (Popup for on, Standard for off) disagrees with the control's font is toggled by
      /// calling the click handler.
      /// </summary>
      private void getBackground(object sender, EventArgs e)
      {
         Control c = (Control)sender;
         backColor.BackColor = Color.FromArgb(FieldPage.getBackColor(c));
         alphaColor.BackColor = c.ForeColor;
         if ((c.Font.Bold && alphaBold.FlatStyle == FlatStyle.Standard) || (!c.Font.Bold && alphaBold.FlatStyle == FlatStyle.Popup))
            alphaBold_Click(alphaBold, null);
         if ((c.Font.Italic && alphaItalic.FlatStyle == FlatStyle.Standard) || (!c.Font.Italic && alphaItalic.FlatStyle == FlatStyle.Popup))
            alphaBold_Click(alphaItalic, null);
         alphaSize_ValueChanged(null, null);
      }

      /// <summary>
      /// Gathers Billing objects for link numbers 0 to 99. For each link, the first row-0
      /// I_BILLCODE field that sits on a page and has text is used; the break stops the other
      /// fields for that link. Bills from the billing grid, if there is one, are added after these.
      /// </summary>
      private List<Billing> getBillCodes()
      {
         List<Billing> bills = new List<Billing>();
         for (int i = 0; i < 100; i++)
         {
            for (int j = 0; j < fields.Length; j++)
            {
               if (fields[j].type.Equals(Field.FieldType.I_BILLCODE) && fields[j].link_row == 0 && fields[j].link == i)
               {
                   int pageIndex = fields[j].default_page;
                   if (pageIndex == -1)
                   {
                       continue;
                   }
                   NORMETOTextBox ctb = (NORMETOTextBox)findControl(fields[j].fid, pageIndex, null, null, null);
                   string val = ctb.Text;
                   if (!string.IsNullOrEmpty(ctb.Text))
                   {
                       // Pipe-separated text holds several bill ids; each is looked up first in
                       // the cached billing list and then through admin. A single id goes straight
                       // to admin. Ids that are not found are skipped.
                       string[] values = val.Split('|');
                       if (values.Length > 1)
                       {
                           foreach (string currBillid in values)
                           {
                               Billing b = billing.FirstOrDefault(bill => bill.BillID == currBillid); //linq
                               if (b == null)
                                   b = admin.getBill(currBillid);
                               if (b != null) 
                                   bills.Add(b);
                           }
                       }
                       else
                       {
                           Billing b = admin.getBill(val);
                           if (b != null)
                               bills.Add(b);
                       }
                       break;
                   }
               }
            }
         }
         FieldWrapper gridReference = null;
         if (MedComp.getFieldWrap(fields, tabControl1, Field.FieldType.I_BILLING_GRID, null, null, null, true, null, ref gridReference))
         {
            BillingGridControl bCon =(BillingGridControl) gridReference.ctrl;
            List<BillingWrapper> bw_list=null;
            if (bCon.getBillWrapList(ref bw_list))
            {
               if(bw_list.NotNullOrEmpty()){
                  foreach (BillingWrapper bw in bw_list)
                     bills.Add(bw.bill);
               }
            }
         }
         return bills;
      }

      /// <summary>
      /// Builds the routing-slip bill list text from the same link scan as getBillCodes, adding a
      /// description and modifier for each entry. It returns null rather than an empty string when
      /// nothing is found.
      /// </summary>
      private string getBillCodesFromMedRecs()
      {
         string s = "";
         for (int i = 0; i < 100; i++)
         {
            if (fields != null)
            {
               for (int j = 0; j < fields.Length; j++)
               {
                  if (fields[j].type.Equals(Field.FieldType.I_BILLCODE) && fields[j].link_row == 0 && fields[j].link == i)
                  {
                     int pageIndex = fields[j].default_page;
                     if (pageIndex == -1)
                     {
                         continue;
                     }
                     NORMETOTextBox ctb = (NORMETOTextBox)findControl(fields[j].fid, pageIndex, null, null, null);
                     string val = "";
                     if (ctb != null)
                        val = ctb.Text;
                     if (!string.IsNullOrEmpty(val))
                     {
                         string[] values = val.Split('|');
                         if (values.Length > 1)
                         {
                             foreach (string currBillid in values)
                             {
                                 Billing b = admin.getBill(currBillid);
                                 // The modifier comes from the row-3 field of the same link, so
                                 // every id in a piped list shares one modifier.
                                 string modcode = getBillModCodeField(fields[j].link);
                                 if (b != null)
                                     s = Rslip.addToList(admin, s, currBillid, b.description, modcode);
                             }
                         }
                         else
                         {
                             // The row-2 field of the same link supplies the description; when
                             // that link has no such field, the description is looked up by code
                             // in the billing list.
                             string desc = getBillDescField(fields[j].link);
                             if (desc == null)
                             {
                                 desc = getBillDescFromCode(val);
                             }
                             string modcode = getBillModCodeField(fields[j].link);
                             s = Rslip.addToList(admin, s, val, desc, modcode);
                         }
                         break;
                     }
                  }
               }
            }
         }
         FieldWrapper gridReference = null;
         if (MedComp.getFieldWrap(fields, tabControl1, Field.FieldType.I_BILLING_GRID, null, null, null, true, null, ref gridReference))
         {
            if (gridReference != null)
            {
               BillingGridControl bCon = (BillingGridControl)gridReference.ctrl;
               List<BillingWrapper> bw_list = null;
               if (bCon.getBillWrapList(ref bw_list))
               {
                  if (bw_list.NotNullOrEmpty()){
                     foreach (BillingWrapper bw in bw_list)
                        s = Rslip.addToList(admin, s, bw.bill.billid, bw.bill.description, bw.modReady()? bw.mod.modifier : String.Empty);
                  }
               }
            }
         }
         if (s.Equals(""))
         {
            return null;
         }
         return s;
      }

      /// <summary>
      /// Returns the procid of the bill with the given billid, or "" when none matches. The billing
      /// list is loaded on first use: from uiSettings in read-only mode when it is empty, otherwise
      /// from admin when it is null.
      /// </summary>
      private string getBillCPTFromCode(string code)
      {
         if (readOnly && uiSettings != null && !billing.NotNullOrEmpty())
            billing = uiSettings.billCodeList.ToArray<Billing>();
         else if (!readOnly && billing == null)
            billing = admin.getBills(false);
         // An empty array stands in for a list that failed to load, so the loop below simply finds
         // nothing.
         if (billing == null)
             billing = new Billing[0];
         for (int i = 0; i < billing.Length; i++)
         {
            if (billing[i].billid.Equals(code))
            {
               return billing[i].procid;
            }
         }
         return "";
      }

      /// <summary>
      /// Text of the row-2 (description) field for link num, or null when no such field sits on a
      /// page.
      /// </summary>
      private string getBillDescField(int num)
      {
         for (int j = 0; j < fields.Length; j++)
         {
            if (fields[j].type.Equals(Field.FieldType.I_BILLCODE) && fields[j].link_row == 2 && fields[j].link == num)
            {
                int pageIndex = fields[j].default_page;
                if (pageIndex == -1)
                {
                    continue;
                }
                NORMETOTextBox ctb = (NORMETOTextBox)findControl(fields[j].fid, pageIndex, null, null, null);
                return ctb.Text;
            }
         }
         return null;
      }

      /// <summary>
      /// Same lazy load and lookup as getBillCPTFromCode, returning the description instead of the
      /// procid.
      /// </summary>
      private string getBillDescFromCode(string code)
      {
          if (readOnly && uiSettings != null && !billing.NotNullOrEmpty())
              billing = uiSettings.billCodeList.ToArray<Billing>();
          else if (!readOnly && billing == null)
              billing = admin.getBills(false);
         for (int i = 0; i < billing.Length; i++)
         {
            if (billing[i].billid.Equals(code))
            {
               return billing[i].description;
            }
         }
         return "";
      }

      /// <summary>
      /// Text of the row-3 (modifier) field for link num, or null when no such field sits on a
      /// page.
      /// </summary>
      private string getBillModCodeField(int num)
      {
         for (int j = 0; j < fields.Length; j++)
         {
            if (fields[j].type.Equals(Field.FieldType.I_BILLCODE) && fields[j].link_row == 3 && fields[j].link == num)
            {
                int pageIndex = fields[j].default_page;
                if (pageIndex == -1)
                {
                    continue;
                }
                NORMETOTextBox ctb = (NORMETOTextBox)findControl(fields[j].fid, pageIndex, null, null, null);
                return ctb.Text;
            }
         }
         return null;
      }

      /// <summary>
      /// Looks up a modifier's description; the modifier list is fetched from admin only once, then
      /// reused.
      /// </summary>
      private string getBillModDescFromCode(string code)
      {
         if (billmods == null)
         {
            billmods = admin.getBillMods();
         }
         for (int i = 0; i < billmods.Length; i++)
         {
            if (billmods[i].modifier.Equals(code))
               return billmods[i].description;
         }
         return "";
      }

      /// <summary>
      /// Builds the F9 pick list as three parallel columns: billid, procid and description. Index 0
      /// of each column is a blank entry, so bill i sits at index i+1; two bills give arrays of
      /// length 3.
      /// </summary>
      private string[][] getBillingF9s()
      {
         if (readOnly && uiSettings != null && !billing.NotNullOrEmpty())
            billing = uiSettings.billCodeList.ToArray<Billing>();
         else if (!readOnly && billing == null)
            billing = admin.getBills(false);
         string[][] f9 = new string[3][];
         f9[0] = new string[billing.Length + 1];
         f9[1] = new string[billing.Length + 1];
         f9[2] = new string[billing.Length + 1];
         f9[0][0] = "";
         f9[1][0] = "";
         f9[2][0] = "";
         for (int i = 0; i < billing.Length; i++)
         {
            f9[0][i + 1] = billing[i].billid;
            f9[1][i + 1] = billing[i].procid;
            f9[2][i + 1] = billing[i].description;
         }
         return f9;

      }
   }
}
