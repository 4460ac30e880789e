/*
 * Event handlers and helpers for the record page. They export the selected tab as an HTML form,
 * toggle and persist two input preferences, send the visit email, and push billing, diagnosis,
 * contact-lens, provider and read-only values into the page's controls. The billing and diagnosis
 * helpers scan the fields array for entries whose type and link match a slot number, and write
 * each one through setField according to its link_row. Contact-lens values live in editCLxml, one
 * XML fragment per lens tab keyed "CL" plus the tab index. Changes to that XML also set save flags
 * on entries in names whose pres is true.
 */
using normeto.libs;
using normeto.opti.utilities;
using Callaren;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Insight3
{
    public partial class recPage : mainPage_win, I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        /// <summary>
        /// Writes the selected tab to an HTML file, walking its controls in tab order with
        /// GetNextControl. A TextBox whose next control is a Label uses that Label as its caption,
        /// and the walk then skips past the Label. Only TextBoxes and CheckBoxes produce inputs;
        /// every other control is stepped over.
        /// </summary>
        private void saveMedHis(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.CheckPathExists = true;
            dlg.DefaultExt = ".html";
            dlg.FileName = "medhis.html";
            dlg.Title = "Save Medical History File";
            // Nothing is built or written unless the user confirms a file name.
            if (DialogResult.OK.Equals(dlg.ShowDialog()))
            {
                TabPage page = this.tabControl1.SelectedTab;
                if (page != null)
                {
                    StringBuilder buf = new StringBuilder();
                    // A fixed block of script and stylesheet references heads the output, ahead of
                    // any generated field.
                    buf.Append("<script language=\"javascript\" src=\"https://www.vendor.example/scripts/m-x.js\"></script>").AppendLine();
                    buf.Append("<script type=\"text/javascript\" src=\"https://www.vendor.example/scripts/multipleselect.js\"></script>").AppendLine();
                    buf.Append("<script type=\"text/javascript\" src=\"https://www.vendor.example/scripts/multipleselect2.js\"></script>").AppendLine();
                    buf.Append("<script type=\"text/javascript\" src=\"https://www.vendor.example/scripts/multipleselect3.js\"></script>").AppendLine();
                    buf.Append("<link rel=\"stylesheet\" href=\"https://www.vendor.example/scripts/jquery-ui.css\" TYPE=\"text/css\" MEDIA=\"screen\"/>").AppendLine();
                    buf.Append("<link rel=\"stylesheet\" href=\"https://www.vendor.example/scripts/mselectstyle.css\" TYPE=\"text/css\" MEDIA=\"screen\"/>").AppendLine();
                    Control cur = page.GetNextControl(page, true);
                    // A hidden med_tab input records the name of the selected tab, taken from
                    // names at the tab's index, so names must have an entry for every tab.
                    buf.Append("<input type=\"hidden\" name=\"med_tab\"  value=\"" + this.names[this.tabControl1.SelectedIndex].name + "\">");

                    // Starts at 0, so the first control breaks a line unless it sits at Y = 0.
                    Int32 lastyPos = 0;
                    int yPos;
                    while (cur != null)
                    {
                        yPos = cur.Location.Y;
                        // A change in Y starts a new line with <BR>; controls on the same Y are
                        // joined by spaces. For example, controls at Y 10, 10 and 40 give <BR>,
                        // four spaces, then <BR>.
                        if (lastyPos != yPos)
                        {
                            buf.Append("<BR>\r\n");
                            lastyPos = yPos;
                        }
                        else
                        {
                            buf.Append("    ");
                        }
                        if (cur is TextBox)
                        {
                            // The control after the TextBox in tab order is taken as its caption
                            // only if it is a Label; otherwise it becomes the next control
                            // visited.
                            Control label = page.GetNextControl(cur, true);
                            if (label != null && label is Label)
                            {
                                buf.Append("<div class=\"columns\">").AppendLine();
                                buf.Append("<div class=\"column\">").AppendLine();
                                buf.Append("<label class=\"label\">").AppendLine();
                                buf.Append(label.Text);
                                buf.Append("</label>");
                            }

                            // Each 20 pixels of height counts as one text row. Heights from 20 to
                            // 39 give 1 and a single-line field; 60 gives a three-row TEXTAREA.
                            // Any other quotient, including 0 for heights under 20, also takes the
                            // TEXTAREA branch.
                            int height = ((TextBox)cur).Height / 20;

                            if (height == 1)
                            {
                                string[][] f9 = null;
                                if (cur is NORMETOListTextBox)
                                {
                                    // Only a list text box whose f9s really holds a jagged string
                                    // array supplies choices.
                                    if (((NORMETOListTextBox)cur).f9s is string[][]) f9 = (string[][])((NORMETOListTextBox)cur).f9s;
                                }

                                // The choices come from the first row of f9s only, and that row
                                // must be non-empty to produce a select.
                                if ((f9 != null) && (f9.Length != 0) && (f9[0].Length != 0))
                                {
                                    buf.Append("<div class=\"select is-black\">").AppendLine();
                                    buf.Append("<select name=\"").Append(cur.Name);
                                    // The onchange handler swaps the select for the hidden text
                                    // input that follows it when the customOption value is chosen,
                                    // then resets the select to its first entry.
                                    buf.Append("\" onchange=\"if(this.options[this.selectedIndex].value=='customOption'){toggleField(this,this.nextSibling); this.selectedIndex='0';}\">").AppendLine();
                                    // A blank first option lets the exported form start with no
                                    // choice made.
                                    buf.Append("   <option value=\"\"> </option>").AppendLine();
                                    for (var i = 0; i < f9[0].Length; i++)
                                    {
                                        buf.Append("      <option value=\"").Append(f9[0][i]).Append("\">").Append(f9[0][i]).Append("</option>").AppendLine();
                                    }
                                    // This text input shares the select's name and starts hidden
                                    // and disabled; its onblur swaps back to the select when it is
                                    // left empty.
                                    buf.Append("</select><input type=\"text\" class=\"input is-dark\" name=\"" + cur.Name + "\" placeholder=\"Please click here to type in your own text\" style=\"display:none;\" disabled=\"disabled\"");
                                    buf.Append(" onblur=\"if(this.value==''){toggleField(this,this.previousSibling);}\">").AppendLine();
                                    buf.Append("</div>");
                                }
                                else
                                {
                                    // Plain single-line field; its size is the control width
                                    // divided by 10, so a 250-pixel box gives size 25.
                                    buf.Append("<input type=\"text\" name='")
                                     .Append(cur.Name)
                                     .Append("' size='")
                                     .Append(cur.Width / 10)
                                     .Append("' class=\"input is-dark\">\r\n");
                                }
                            }
                            else
                            {
                                buf.Append("<TEXTAREA name=\"").Append(cur.Name).Append("\" COLS=").Append(cur.Width / 10).Append(" ROWS=").Append(height).Append(" class=\"textarea is-info\"></TEXTAREA>\r\n");
                            }
                            buf.Append("</div></div>\r\n");
                            if (label is Label)
                            {
                                // Continues after the caption Label so it is not visited again as
                                // a control of its own.
                                cur = page.GetNextControl(label, true);
                            }
                            else
                            {
                                // The non-Label control, or null at the end of the tab order,
                                // becomes the next control to process.
                                cur = label;
                            }
                        }
                        else if (cur is CheckBox)
                        {
                            // Each CheckBox gets its own column block, with the check box's own
                            // Text as its caption.
                            buf.Append("<div class=\"columns\">\r\n\t<div class=\"column is-2\">\r\n\t\t<p><label class='label'>").AppendLine();
                            buf.Append("\t\t\t<INPUT type=\"checkbox\" name=\"").Append(cur.Name).Append("\">")
                            .Append(cur.Text).AppendLine();
                            buf.Append("\t\t</p>\r\n\t</div>\r\n</div>\r\n").AppendLine();
                            cur = page.GetNextControl(cur, true);
                        }
                        else
                        {
                            cur = page.GetNextControl(cur, true);
                        }
                    }
                    // The whole buffer is written in ASCII, replacing any existing file at the
                    // chosen path.
                    System.IO.File.WriteAllText(dlg.FileName, buf.ToString(), System.Text.Encoding.ASCII);
                }
            }
        }

        /// <summary>
        /// A second HTML export of the selected tab. It iterates the list returned by
        /// recPage_print.reOrder instead of following tab order, adds no script or style header,
        /// and writes Labels as plain text rather than pairing them with boxes.
        /// </summary>
        private void saveMedHis2(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.CheckPathExists = true;
            dlg.DefaultExt = ".html";
            dlg.FileName = "medhis.html";
            dlg.Title = "Save Medical History File";
            if (DialogResult.OK.Equals(dlg.ShowDialog()))
            {
                TabPage page = this.tabControl1.SelectedTab;
                if (page != null)
                {
                    StringBuilder buf = new StringBuilder();
                    // Every entry in the reordered list is cast to Control.
                    ArrayList list = recPage_print.reOrder(page.Controls);
                    int lastyPos = 0;
                    int yPos;
                    buf.Append("<input type=\"hidden\" name=\"med_tab\"  value=\"" + this.names[this.tabControl1.SelectedIndex].name + "\">");
                    for (int ii = 0; ii < list.Count; ii++)
                    {
                        Control cur = (Control)list[ii];
                        yPos = cur.Location.Y;
                        // Same line-break rule as the first export: a new Y value emits <BR>, and
                        // a repeated Y emits spaces.
                        if (lastyPos != yPos)
                        {
                            buf.Append("<BR>\r\n");
                            lastyPos = yPos;
                        }
                        else
                        {
                            buf.Append("    ");
                        }
                        if (cur is TextBox)
                        {
                            // Height divided by 20 decides between a single-line field (quotient
                            // 1) and a TEXTAREA with that many rows.
                            int height = ((TextBox)cur).Height / 20;

                            if (height == 1)
                            {
                                string[][] f9 = null;
                                if (cur is NORMETOListTextBox)
                                {
                                    if (((NORMETOListTextBox)cur).f9s is string[][]) f9 = (string[][])((NORMETOListTextBox)cur).f9s;
                                }

                                // Falls back to a text input when there is no usable first row of
                                // choices; otherwise it builds a one-line select from f9s[0] with
                                // a leading blank option.
                                if ((f9 == null) || (f9.Length == 0) || (f9[0].Length == 0))
                                {
                                    buf.Append("<input type=\"text\" name='" +
                                        cur.Name + "' size='" +
                                        cur.Width / 10 + "'>\r\n");
                                }
                                else
                                {
                                    buf.Append("   <select name=\"" + cur.Name + "\" size=\"1\">\r\n");
                                    buf.Append("   <option value=\"\"> </option>");
                                    for (var i = 0; i < f9[0].Length; i++)
                                    {
                                        buf.Append("      <option value=\"" + f9[0][i] + "\">" + f9[0][i] + "</option>\r\n");
                                    }
                                    buf.Append("</select>");
                                }
                            }
                            else
                            {
                                buf.Append("<TEXTAREA name=\"" + cur.Name + "\" COLS=" + (cur.Width / 10) +
                                    " ROWS=" + height + "></TEXTAREA>\r\n");
                            }
                        }
                        else if (cur is CheckBox)
                        {
                            buf.Append("<INPUT type=\"checkbox\" name=\"" + cur.Name + "\">" + cur.Text);
                        }
                        else if (cur is Label)
                        {
                            // Label text is emitted inline followed by two spaces, so it runs into
                            // whatever control follows on the same line.
                            buf.Append(cur.Text + "  ");
                        }
                    }
                    System.IO.File.WriteAllText(dlg.FileName, buf.ToString(), System.Text.Encoding.ASCII);
                }
            }
        }

        private void scrollF9mouse(object sender, EventArgs e)
        {
            // Flips the menu check mark, copies it into the shared Utilities flag, and persists it
            // to the settings file, so the flag and the stored setting always match the menu
            // state.
            this.scrollF9mouseMI.Checked = !this.scrollF9mouseMI.Checked;
            Utilities.recPage_scrollF9 = scrollF9mouseMI.Checked;
            IniSettings.SetIniValue(IniSettings.Settings.Scroll_F9_with_Mouse, Utilities.recPage_scrollF9, null, null, true);
        }

        private void selectAll(object sender, EventArgs e)
        {
            // Replaces any earlier selection; only the selected tab's direct child controls are
            // added, and each one is greyed to show it is selected.
            editRecsSelectedFields.Clear();
            for (int ct = 0; ct < this.tabControl1.SelectedTab.Controls.Count; ct++)
            {
                Control text = this.tabControl1.SelectedTab.Controls[ct];
                addEditRecsSelected(text);
                text.BackColor = System.Drawing.Color.DarkGray;
            }
        }

        private void selectAllFocus(object sender, EventArgs e)
        {
            // Same toggle-and-persist pattern as scrollF9mouse, applied to the select-all-on-focus
            // preference.
            this.selectAllMI.Checked = !this.selectAllMI.Checked;
            Utilities.recPage_selectAll = selectAllMI.Checked;
            IniSettings.SetIniValue(IniSettings.Settings.Select_All_on_Focus, Utilities.recPage_selectAll, null, null, true);
        }

        /// <summary>
        /// Static handler that can be attached to any Button; sender must be a Button, which takes
        /// the chosen color as its background only when the dialog returns OK.
        /// </summary>
        private static void selectColorButton_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            if (cd.ShowDialog().Equals(DialogResult.OK))
            {
                ((Button)sender).BackColor = cd.Color;
            }
        }

        private void sendEmail(object sender, EventArgs e)
        {
            // The flag is set before the popup is read, so it is true even if sending fails later.
            this.emailsent = true;
            // The sender must sit directly on an admin_pu popup; the address comes from its
            // textBox1, and the popup is closed before the mail goes out.
            admin_pu pu = (admin_pu)((Control)sender).Parent;
            string emailTo = pu.textBox1.Text;
            pu.Close();
            // With an attachment path set, the mail is sent through the configured email settings
            // with a single-element attachment array, using the stored sender, subject and body.
            if (EmailAttachment != null)
            {
                int numAttachments = 1;
                string[] attachments = new string[numAttachments];
                attachments[0] = EmailAttachment;
                admin.getEmailSettingsDirect().sendEmail(this.EmailFromAddr, this.EmailFromName, this.EmailSubject, EmailBody, emailTo, null, attachments, false, false, true, null);
            }
            else
            {
                // Without an attachment, the mailto URI is handed to the shell to open the default
                // mail client with a fixed subject; the stored body and sender are not used on
                // this path.
                string command = "mailto:" + emailTo + "?Subject=Information From Your Optometry Office Visit";
                System.Diagnostics.Process.Start(command);
            }
        }

        public override void set_disabled(bool onOff)
        {
            // Once disabled is set, later calls only hide btnCreateMedRec and leave the tab
            // controls as they are. Only the first call applies onOff to all controls under
            // tabControl1.
            if (disabled)
            {
                btnCreateMedRec.Visible = false;
                return;
            }
            disabled = true;
            normeto.libs.NORMETOAdmin.set_enableAll(this.tabControl1, onOff);
        }

        /// <summary>
        /// Fills the billing-code fields tied to slot num. link_row 0 receives the bill id, 1 the
        /// procedure id and 2 the description. A null bill writes empty strings to clear all three,
        /// and rows above 2 are left untouched.
        /// </summary>
        void setBilling(Billing bill, int num)
        {
            for (int ii = 0; ii < this.fields.Length; ii++)
            {
                if (this.fields[ii].type.Equals(normeto.libs.Field.FieldType.billCode) &&
                    this.fields[ii].link == num)
                {
                    if (this.fields[ii].link_row == 0)
                    {
                        setField(this.fields[ii].fid, 0, true, (bill == null) ? "" : bill.billid);
                    }
                    else if (this.fields[ii].link_row == 1)
                    {
                        setField(this.fields[ii].fid, 0, true, (bill == null) ? "" : bill.procid);
                    }
                    else if (this.fields[ii].link_row == 2)
                    {
                        setField(this.fields[ii].fid, 0, true, (bill == null) ? "" : bill.description);
                    }
                }
            }
        }

        void setBillingFromList(List<Billing> billList, int num)
        {
            // A null or empty list returns without changing any field, unlike setBilling, which
            // clears the fields on null.
            if (billList == null) return;
            if (billList.Count < 1) return;
            for (int ii = 0; ii < fields.Length; ii++)
            {
                if (fields[ii].type.Equals(Field.FieldType.billCode) &&
                    fields[ii].link == num)
                {
                    if (fields[ii].link_row == 0)
                    {
                        // Joins the bill ids with "|" in list order; for example, two bills with
                        // ids A and B give "A|B".
                        StringBuilder sb = new StringBuilder();
                        int j = 0;
                        foreach (Billing b in billList)
                        {
                            if (j > 0) sb.Append("|");
                            sb.Append(b.billid);
                            j++;
                        }
                        setField(fields[ii].fid, 0, true, sb.ToString());
                    }
                    else if (fields[ii].link_row == 1)
                    {
                        StringBuilder sb = new StringBuilder();
                        int j = 0;
                        foreach (Billing b in billList)
                        {
                            if (j > 0) sb.Append("|");
                            sb.Append(b.procid);
                            j++;
                        }
                        setField(fields[ii].fid, 0, true, sb.ToString());
                    }
                    else if (fields[ii].link_row == 2)
                    {
                        // No description is written for a list, so the description row is cleared.
                        setField(fields[ii].fid, 0, true, "");
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of setBilling for modifiers on the same slot: link_row 3 gets the modifier
        /// code and 4 its description, and a null mod clears both.
        /// </summary>
        void setBillingModifier(Billing_Mod mod, int num)
        {
            for (int ii = 0; ii < this.fields.Length; ii++)
            {
                if (this.fields[ii].type.Equals(normeto.libs.Field.FieldType.billCode) &&
                    this.fields[ii].link == num)
                {
                    if (this.fields[ii].link_row == 3)
                    {
                        setField(this.fields[ii].fid, 0, true, (mod == null) ? "" : mod.modifier);
                    }
                    else if (this.fields[ii].link_row == 4)
                    {
                        setField(this.fields[ii].fid, 0, true, (mod == null) ? "" : mod.description);
                    }
                }
            }
        }

        private void setCLProduct(object o, searchEventArgs sa)
        {
            // Ignores anything that is not a contact-lens product.
            if (!(o is CLProduct)) return;
            CLProduct cp = (CLProduct)o;
            searchEventArgs.eyeType eye = sa.eyeFlag;
            // Reads the fragment for the current lens tab, for example "CL1" when currentCLtab is
            // 1. A missing fragment starts empty so updateXML has something to insert into.
            string xmlVal = CNIcomponent.getStrFromXML(this.editCLxml, "CL" + this.currentCLtab);
            if (xmlVal == null)
            {
                xmlVal = "";
            }
            if (eye.Equals(searchEventArgs.eyeType.OD) ||
                eye.Equals(searchEventArgs.eyeType.BOTH))
            {
                // The product XML is stored under an eye prefix plus the lowercased search type,
                // once for OD and once for OS; BOTH matches both checks and writes both keys.
                xmlVal = CNIcomponent.updateXML(xmlVal, "OD" + sa.type.ToString().ToLower(), cp.toXML());
            }
            if (eye.Equals(searchEventArgs.eyeType.OS) ||
                eye.Equals(searchEventArgs.eyeType.BOTH))
            {
                xmlVal = CNIcomponent.updateXML(xmlVal, "OS" + sa.type.ToString().ToLower(), cp.toXML());
            }

            // The updated fragment is written back into editCLxml under the same tab key.
            this.editCLxml = CNIcomponent.updateXML(this.editCLxml, "CL" + this.currentCLtab, xmlVal);
            if (this.names != null)
            {
                for (int ii = 0; ii < this.names.Length; ii++)
                {
                    // Every entry in names with pres set is marked for saving, so the contact-lens
                    // change is kept when the record is saved.
                    if (this.names[ii].pres)
                    {
                        this.names[ii].save = true;
                    }
                }
            }
        }

        private void updateGridRow(int fid, string val, bool? readOnlyStatus)
        {
            // A fid of 0 means there is no field, so nothing is written and read-only is left as
            // it is.
            if (fid == 0) return;
            this.setFieldVal(fid, val);
            this.setFieldReadOnly(fid, readOnlyStatus);
        }

        private string getGridRow(int fid, bool? readOnlyStatus)
        {
            // With fid 0 this returns an empty string and skips the read-only change.
            if (fid == 0) return "";
            this.setFieldReadOnly(fid, readOnlyStatus);
            return this.getFieldVal(fid);
        }

        private void setFieldReadOnly(int fid, bool? readOnlyStatus)
        {
            // A null status leaves read-only state unchanged; only true or false is applied.
            if (readOnlyStatus == null) return;
            for (int ii = 0; ii < this.tabControl1.TabPages.Count; ii++)
            {
                // Looks the field up on every tab page and applies the status wherever it is
                // found. TextBoxes become ReadOnly, CheckBoxes are disabled instead, and other
                // control types are left as they are.
                Control ctrl = findControl(fid, ii, null, null, null);
                if (ctrl == null) continue;
                if (ctrl is TextBox)
                {
                    ((TextBox)ctrl).ReadOnly = readOnlyStatus.Value;
                }
                else if (ctrl is CheckBox)
                {
                    ((CheckBox)ctrl).Enabled = !readOnlyStatus.Value;
                }
            }
        }

        void setCLProductGrid(string xml, string upc)
        {
            CLProduct cp = new CLProduct();
            // The catalog named in the grid XML decides which search key receives the code. ABB
            // and CLX use it as prodid, OGP as upc, and any other catalog searches with an empty
            // product.
            CLProduct.ProductType pt = CLGridField.getCatalog(xml);
            if (pt.Equals(CLProduct.ProductType.ABB))
            {
                cp.prodid = upc;
            }
            else if (pt.Equals(CLProduct.ProductType.OGP))
            {
                cp.upc = upc;
            }
            else if (pt == CLProduct.ProductType.CLX) cp.prodid = upc;
            // The eye comes from the same XML, and only the first product returned is filled in,
            // for that eye and catalog.
            searchEventArgs.eyeType et = CLGridField.getEye(xml);
            CLProduct[] cpa = admin.getCLProduct(pt, cp);
            if ((cpa != null) && (cpa.Length != 0))
            {
                fillContact(cpa[0], new searchEventArgs(et, pt, null));
            }
        }

        /// <summary>
        /// Maps 0 to 3 onto the four lens-type radio buttons, enabling the button before checking
        /// it; any other value changes nothing.
        /// </summary>
        void setCLRadioButton1(int num)
        {
            if (num == 0)
            {
                this.radioButton1.Enabled = true;
                this.radioButton1.Checked = true;
            }
            else if (num == 1)
            {
                this.radioButton2.Enabled = true;
                this.radioButton2.Checked = true;
            }
            else if (num == 2)
            {
                this.radioButton3.Enabled = true;
                this.radioButton3.Checked = true;
            }
            else if (num == 3)
            {
                this.radioButton4.Enabled = true;
                this.radioButton4.Checked = true;
            }
        }

        /// <summary>
        /// Maps 0 to 6 onto the lens-design radio buttons (sphere, toric, bifocal, multifocal,
        /// multifocal toric, gas permeable, scleral), enabling each before checking it; other
        /// values change nothing.
        /// </summary>
        void setCLRadioButton2(int num)
        {
            if (num == 0)
            {
                this.clrxRadioSph.Enabled = true;
                this.clrxRadioSph.Checked = true;
            }
            else if (num == 1)
            {
                this.clrxRadioToric.Enabled = true;
                this.clrxRadioToric.Checked = true;
            }
            else if (num == 2)
            {
                this.clrxRadioBi.Enabled = true;
                this.clrxRadioBi.Checked = true;
            }
            else if (num == 3)
            {
                this.clrxRadioMulti.Enabled = true;
                this.clrxRadioMulti.Checked = true;
            }
            else if (num == 4)
            {
                this.clrxRadioMultiToric.Enabled = true;
                this.clrxRadioMultiToric.Checked = true;
            }
            else if (num == 5)
            {
                this.clrxGasPerm.Enabled = true;
                this.clrxGasPerm.Checked = true;
            }
            else if (num == 6)
            {
                this.clrxScleral.Enabled = true;
                this.clrxScleral.Checked = true;
            }
        }

        /// <summary>
        /// Applies one transferred value to the contact-lens Rx. desc names the target and mrString
        /// is the value; a null desc does nothing.
        /// </summary>
        void setCLVal2(string desc, string mrString)
        {
            if (desc != null)
            {
                // Matching below is on the uppercased, trimmed desc, so targets compare
                // case-insensitively.
                desc = desc.ToUpper().Trim();
                if (desc.Contains("CYLINDER") || desc.Contains("ADD"))
                {
                    // The lens design is adjusted automatically only while the first lens type is
                    // selected.
                    int type = getCLRadioButton1();
                    if (type == 0)
                    {
                        {
                            int type2 = getCLRadioButton2();
                            // In each test, && binds tighter than ||. An ADD value counts when
                            // desc mentions ADD and the value is not empty, "-0.00" or "+0.00", or
                            // when the add fields are already visible; cylinder is tested the same
                            // way.
                            bool addvisible = desc.Contains("ADD") && !(mrString.Equals("") || mrString.Equals("-0.00") || mrString.Equals("+0.00")) || getCLAddVisible();
                            bool cylVisible = desc.Contains("CYLINDER") && !(mrString.Equals("") || mrString.Equals("-0.00") || mrString.Equals("+0.00")) || getCLCylVisible();
                            // Cylinder only selects toric (1), add only selects bifocal (2), and
                            // both select multifocal toric (4). With neither, the design is left
                            // unchanged.
                            if (cylVisible && !addvisible)
                            {
                                setCLRadioButton2(1);
                            }
                            else if (!cylVisible && addvisible)
                            {
                                setCLRadioButton2(2);
                            }
                            else if (cylVisible && addvisible)
                            {
                                setCLRadioButton2(4);
                            }
                        }
                    }
                }

                // field.page is one-based, so page 1 maps to lens tab 0 and to the XML key "CL0".
                CLTransferField field = new CLTransferField(desc, mrString);
                if (this.tcCL.SelectedIndex == field.page - 1)
                {
                    // When the target page is the visible tab, its pending edits are saved first
                    // so the XML read below includes them.
                    this.saveEditCLRX(false);
                }
                for (int jj = 0; jj < this.names.Length; jj++)
                {
                    // Only the first entry in names with pres set is flagged for saving.
                    if (this.names[jj].pres)
                    {
                        this.names[jj].save = true;
                        break;
                    }
                }
                string xmlStr = CNIcomponent.getStrFromXML(this.editCLxml, "CL" + (field.page - 1));
                if (xmlStr == null)
                {
                    xmlStr = "";
                }
                // The "CLRX2" and "CLRX3" prefixes select lens tab 1 or 2 and are rewritten to
                // plain CLRX. For example, "CLRX2 TAB" becomes "CLRX TAB" and renames the second
                // tab.
                if (desc.StartsWith("CLRX2"))
                {
                    this.tcCL.SelectedIndex = 1;
                    desc = desc.Replace("CLRX2", "CLRX");
                }
                else if (desc.StartsWith("CLRX3"))
                {
                    this.tcCL.SelectedIndex = 2;
                    desc = desc.Replace("CLRX3", "CLRX");
                }
                // "CLRX TAB" renames the selected lens tab, and "CLRX 0" writes to the cl_0
                // control inside gbCLrx; neither touches editCLxml.
                if (desc.Equals("CLRX TAB"))
                    this.tcCL.SelectedTab.Text = mrString;
                else if (desc.Equals("CLRX 0"))
                {
                    MedComp.findItem("cl_0", this.gbCLrx).Text = mrString;
                }
                else if (desc.Equals("CLRX T"))
                {
                    // Lens type accepts either its number or a name, compared case-insensitively;
                    // a value matching none of them leaves the selection as it is.
                    if ("1".Equals(mrString) || "DISP".Equals(mrString, StringComparison.OrdinalIgnoreCase) || "DISPOSABLE".Equals(mrString, StringComparison.OrdinalIgnoreCase))
                    {
                        this.radioButton1.Checked = true;
                    }
                    else if ("2".Equals(mrString) || "SOFT".Equals(mrString, StringComparison.OrdinalIgnoreCase))
                    {
                        this.radioButton2.Checked = true;
                    }
                    else if ("3".Equals(mrString) || "RIGID".Equals(mrString, StringComparison.OrdinalIgnoreCase))
                    {
                        this.radioButton3.Checked = true;
                    }
                    else if ("4".Equals(mrString) || "ORTHO-K".Equals(mrString, StringComparison.OrdinalIgnoreCase))
                        this.radioButton4.Checked = true;
                }
                else if ("CLRX T2".Equals(desc))
                {
                    // Lens design uses the same scheme, with numbers 1 to 6 or their names; an
                    // unmatched value changes nothing.
                    if ("1".Equals(mrString) || "sphere".Equals(mrString, StringComparison.OrdinalIgnoreCase) || "sph".Equals(mrString, StringComparison.OrdinalIgnoreCase))
                    {
                        this.clrxRadioSph.Checked = true;
                    }
                    else if ("2".Equals(mrString) || "toric".Equals(mrString, StringComparison.OrdinalIgnoreCase) || "tor".Equals(mrString, StringComparison.OrdinalIgnoreCase))
                    {
                        this.clrxRadioToric.Checked = true;
                    }
                    else if ("3".Equals(mrString) || "bifocal".Equals(mrString, StringComparison.OrdinalIgnoreCase) || "bi".
                        Equals(mrString, StringComparison.OrdinalIgnoreCase) || "scleral".Equals(mrString, StringComparison.OrdinalIgnoreCase))
                    {
                        this.clrxRadioBi.Checked = true;
                    }
                    else if ("4".Equals(mrString) || "multifocal".Equals(mrString, StringComparison.OrdinalIgnoreCase) || "multi".Equals(mrString, StringComparison.OrdinalIgnoreCase))
                    {
                        this.clrxRadioMulti.Checked = true;
                    }
                    else if ("5".Equals(mrString) || "multifocaltoric".Equals(mrString, StringComparison.OrdinalIgnoreCase) ||
                        "multitoric".Equals(mrString, StringComparison.OrdinalIgnoreCase) || "multi-toric".Equals(mrString, StringComparison.OrdinalIgnoreCase))
                    {
                        this.clrxRadioMultiToric.Checked = true;
                    }
                    else if ("6".Equals(mrString) || "gasperm".Equals(mrString, StringComparison.OrdinalIgnoreCase) || "gas-perm".Equals(mrString, StringComparison.OrdinalIgnoreCase) || "gas perm".Equals(mrString, StringComparison.OrdinalIgnoreCase))
                        this.clrxGasPerm.Checked = true;
                }
                else
                {
                    // Any other target is merged into the page's XML by updateCLRX and stored back
                    // into editCLxml.
                    string val = updateCLRX(xmlStr, field);
                    this.editCLxml = CNIcomponent.updateXML(this.editCLxml, "CL" + (field.page - 1), val);
                    // If another tab is showing, it switches to the target page and redraws only
                    // when currentCLtab differs; if the page is already showing, the new XML is
                    // displayed directly.
                    if (this.tcCL.SelectedIndex != field.page - 1)
                    {
                        this.tcCL.SelectedIndex = field.page - 1;
                        if (this.currentCLtab != field.page - 1)
                        {
                            reDrawCL(null, null);
                        }
                    }
                    else
                        displayCL(val, true);
                    // Storing Rx values also checks useCrystalRX when it is not already checked.
                    if (!this.useCrystalRX.Checked)
                    {
                        this.useCrystalRX.Checked = true;
                    }
                }
            }
        }

        void setDaigCode(DiagCode dc, int num)
        {
            // Writes the diagnosis fields linked to slot num: link_row 0 gets the code and every
            // other row the diagnosis text. settingDiag is cleared again after the loop.
            if (settingDiag) return; // Guards against re-entering while the fields are being set.
            settingDiag = true;
            for (int ii = 0; ii < this.fields.Length; ii++)
            {
                if (this.fields[ii].type.Equals(normeto.libs.Field.FieldType.diagCode) &&
                    this.fields[ii].link == num)
                {
                    if (this.fields[ii].link_row == 0)
                    {
                        setField(this.fields[ii].fid, 0, true, dc.code);
                    }
                    else
                    {
                        setField(this.fields[ii].fid, 0, true, dc.diag);
                    }
                }
            }
            settingDiag = false;
        }

        private void setDoctor(int empid)
        {
            // Tag is cleared first; it is set again only when the doctor is shown as free text.
            this.providerCmbBx.Tag = null;
            // An empid of 0 or -1 means no doctor. The placeholder text is added to an empty list,
            // or inserted when the list starts with an Employee, so it is never inserted a second
            // time, and it is then selected.
            if ((empid == 0) || (empid == -1))
            {
                if (this.providerCmbBx.Items.Count == 0)
                {
                    this.providerCmbBx.Items.Add("No Doctor Assigned");
                }
                else if (this.providerCmbBx.Items[0] is Employee)
                {
                    this.providerCmbBx.Items.Insert(0, "No Doctor Assigned");
                }
                this.providerCmbBx.SelectedIndex = 0;
                this.providerCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            else
            {
                bool found = false;
                // Looks for a listed Employee with a matching empid and selects it. An exception
                // on one item is logged and the search goes on.
                for (int ii = 0; ii < this.providerCmbBx.Items.Count; ii++)
                {
                    try
                    {
                        if (this.providerCmbBx.Items[ii] is Employee)
                        {
                            if (empid == ((Employee)this.providerCmbBx.Items[ii]).empid)
                            {
                                found = true;
                                this.providerCmbBx.SelectedIndex = ii;
                                this.providerCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
                                return;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Logger.WriteError(exc);
                    }
                }
                // For a record dated on a day other than today, an unlisted doctor is fetched and
                // added to the list when it has a first name, then selected.
                if (this.editDate != null)
                    if (!found && !((DateTime)editDate).Date.Equals(DateTime.Now.Date))
                    {
                        Employee e = admin.getEmployee(empid);
                        if ((e != null) && (e.first != null)) this.providerCmbBx.Items.Add(e);
                        this.providerCmbBx.SelectedItem = e;
                        return;
                    }
                // When onTop is false, the doctor is shown as editable text, with the Employee
                // kept in Tag instead of being added to the items.
                if (!this.onTop)
                {
                    Employee emp1 = admin.getEmployee(empid);
                    if (emp1 != null && emp1.first != null)
                    {
                        this.providerCmbBx.DropDownStyle = ComboBoxStyle.DropDown;
                        this.providerCmbBx.Text = emp1.ToString();
                        this.providerCmbBx.Tag = emp1;
                        return;
                    }
                }
                // Otherwise it falls back to the first listed item, if there is one.
                this.providerCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
                if (this.providerCmbBx.Items.Count > 0) this.providerCmbBx.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Acts only when the newer drug Rx layout is in use. Each drug uses a block of five field
        /// ids, so drugNum 0 touches 43, 44 and 45, and drugNum 2 touches 53, 54 and 55.
        /// </summary>
        private void setDrugReadOnly(int drugNum, bool readOnly)
        {
            if (this.getComp().useNewDrugRX)
            {
                // this is the drugdose
                ((TextBox)findControl(43 + (drugNum * 5), 0, null, this.tp_drug, null)).ReadOnly = readOnly;
                // this is the drugroute
                ((TextBox)findControl(44 + (drugNum * 5), 0, null, this.tp_drug, null)).ReadOnly = readOnly;
                // this is the drugfrequency
                ((TextBox)findControl(45 + (drugNum * 5), 0, null, this.tp_drug, null)).ReadOnly = readOnly;
            }
        }

        /// <summary>
        /// Shorthand for the fuller setField overload, passing false and true for its two extra
        /// parameters.
        /// </summary>
        void setField(int link, int link_row, bool replace, string data)
        {
            setField(link, link_row, replace, data, false, true);
        }

        /// <summary>
        /// Returns the text after the last dot, or "NA" when the name is null, empty or has no dot.
        /// For example, "scan.v2.jpg" gives "jpg" and "file." gives an empty string.
        /// </summary>
        string getExt(String filename)
        {
            if (string.IsNullOrEmpty(filename) || (!filename.Contains("."))) return "NA";
            return filename.Substring(filename.LastIndexOf('.') + 1);
        }

        /// <summary>
        /// Reads a file's bytes. For the Optometry version, paths containing a specific folder
        /// marker are read while impersonating the vwUser account.
        /// </summary>
        byte[] getByteData(string filename)
        {
            if ((CrystalGUI.currentVersion == normeto.opti.utilities.CrystalGUI.Version.Optometry) && (filename.Contains("DigitalOptometrics")))
            {
                using (normeto.opti.renlato.UserImpersonation ui = new normeto.opti.renlato.UserImpersonation(vwUser, vwDomain, vwPass))
                {
                    // If impersonation fails, a message is shown and the read falls through to the
                    // unimpersonated call below.
                    if (ui.ImpersonateValidUser())
                    {
                        return File.getBytesFromFile(filename, true);
                    }
                    else
                    {
                        MessageBox.Show("User Failed to Authenticate");
                    }
                }
            }
            return File.getBytesFromFile(filename, true);
        }
    }
}
