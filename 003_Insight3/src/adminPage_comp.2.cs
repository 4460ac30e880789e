/*
 * Backs the company settings admin page: MySQL firewall setup through netsh, location management,
 * the stored permission templates for employee security levels, and the save that builds a Company
 * and sends it to admin.updateComp. Per-location values (tax, tax ID, NPI, box 32/33, ANSI prefix)
 * are kept in strings keyed by location id through Company.setLocVal/getLocVal, and
 * location-specific ANSI addresses in specLocationsANSIString. listView4_SelectedIndexChanged
 * first writes the edits of the previously selected location (last_loc_index, selectedLocation)
 * back into that state, then loads the new selection. save() calls it when lv4_changed is set, so
 * pending location edits reach the Company.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Collections.Generic;
using Google.Authenticator;
using normeto.opti.utilities;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace Insight3
{
	public partial class adminPage_comp : Callaren.AdminUserControl
	{
		private void button4_Click(object sender, System.EventArgs e)
		{
			// Only a Yes answer continues; No and Cancel both leave the firewall untouched.
			if (DialogResult.Yes.Equals(MessageBox.Show("This only needs to be run on the server once, and only if other computers are unable to access the database.", "Add Database Exception", MessageBoxButtons.YesNoCancel)))
			{
				// netsh is started by its full path in the system folder rather than by a PATH
				// lookup.
				String sysDirPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "netsh.exe");

				// Any "3306" in the output of showing the rule named MySQL counts as an existing
				// exception, and nothing is added.
				if (runCommand(sysDirPath, "advfirewall firewall show rule MySQL").IndexOf("3306") != -1)
				{
					MessageBox.Show("There is already an exception for MySQL");
					return;
				}
				// Adds an inbound TCP allow rule on the default MySQL port 3306, and shows netsh's
				// output to the user.
				String args = "advfirewall firewall add rule name=MYSQL dir=in action=allow protocol=TCP localport=3306";

				MessageBox.Show(runCommand(sysDirPath, args));
			}
		}
		private void button5_Click(object sender, System.EventArgs e)
		{
			// Clears every permission control. Unchecking the master box also fires
			// checkBox5_CheckedChanged, which unlocks the individual controls again.
			setAll(false);
			if (checkBox5.Checked)
				checkBox5.Checked = false;
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			// Multi-location is refused unless radioButton4 is selected.
			// radioButton3_CheckedChanged enforces the same pairing from the other side.
			if (!this.radioButton4.Checked)
			{
				MessageBox.Show("System must be set to Security Level 1 for multi-location");
				return;
			}
			// Opens a name prompt. createLocation runs when its button is clicked, and creates the
			// location there.
			normeto.libs.admin_pu.find_admin_pu(admin, "Location Name", "", false, new EventHandler(createLocation), false);
		}

		private void button7_Click(object sender, System.EventArgs e)
		{
			if (listView4.SelectedItems.Count > 0)
			{
				int index = listView4.SelectedIndices[0];
				// Row 0, or the only row, is treated as the primary location and is never removed.
				if (listView4.Items.Count == 1 || index == 0)
				{
					MessageBox.Show("You can not remove the primary location");
					return;
				}
				if (index == -1)
				{
					MessageBox.Show("No Location Selected");
					return;
				}
				// Column 0 holds the locid, as written by reloadLocs. After removal the lists are
				// rebuilt, which also updates multiLocation.
				int locid = int.Parse(listView4.Items[index].SubItems[0].Text);
				admin.removeLocation(locid);

				reloadLocs();

			}
		}

		private void button8_Click(object sender, System.EventArgs e)
		{
			displayHelp(txtTitleInfo);
		}

		private void checkBox10_CheckedChanged(object sender, System.EventArgs e)
		{
			// The date picker is editable only while checkBox10 is ticked. save passes both the
			// flag and the date.
			this.dateTimePicker1.Enabled = checkBox10.Checked;
		}

		private void checkBox19_CheckedChanged(object sender, EventArgs e)
		{
			// The enabled state follows useDefaultRFP. getdefaultRFP reads the same pair when
			// saving.
			this.comboBox2.Enabled = this.useDefaultRFP.Checked;
		}

		private void checkBox4_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBox4.Checked)
			{
				comboBox1.Enabled = true;
				// Preselects the first entry so that save computes auto_tax as SelectedIndex + 1 =
				// 1. With index -1 it would give 0, the same as disabled.
				if ((comboBox1.SelectedIndex == -1) && (comboBox1.Items.Count > 0))
					comboBox1.SelectedIndex = 0;
			}
			else comboBox1.Enabled = false;
		}

		private void checkBox5_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking the master box ticks everything and locks the individual controls.
			// Unchecking unlocks them but leaves them ticked.
			if (checkBox5.Checked)
				setAll(true);
			bool b = !checkBox5.Checked;

			listView1.Enabled = b;
			listView2.Enabled = b;
			listView3.Enabled = b;
			checkBox1.Enabled = b;
			checkBox2.Enabled = b;
			checkBox3.Enabled = b;
			checkBox6.Enabled = b;
			checkBox7.Enabled = b;
			checkBox11.Enabled = b;
			checkBox16.Enabled = b;
			checkBox17.Enabled = b;
			checkBox18.Enabled = b;
			checkBox12.Enabled = b;
		}

		private void checkMUdates_CheckedChanged(object sender, System.EventArgs e)
		{
			panelMUdates.Enabled = chkMUdates.Checked;
		}

		private void createLocation(object sender, System.EventArgs e)
		{
			// sender is the popup's button, so its Parent is the admin_pu whose textBox1 holds the
			// typed name. The text is read before the popup is closed.
			normeto.libs.admin_pu p = (normeto.libs.admin_pu)((Button)sender).Parent;
			String txt = p.textBox1.Text;

			p.Close();
			admin.createLocation(txt);
			reloadLocs();
		}

		private void displayHelp(Control c)
		{
			// Builds pairs of display text and insert token from the patient fields. For example,
			// a field with fid 12 becomes the token "<12>". The pairs and the target control go to
			// adminPage_email_lv, and the instance is not kept.
			List<String[]> emailFieldsList = new List<String[]>();
			normeto.libs.Field[] fs = normeto.libs.LinkedFields.getPatientFields();
			foreach (normeto.libs.Field f in fs)
			{
				String[] s = new String[2];

				s[0] = f.text;
				s[1] = "<" + f.fid.ToString() + ">";
				emailFieldsList.Add(s);
			}
			String[][] emailFields = emailFieldsList.ToArray();
			Insight3.adminPage_email_lv eval = new adminPage_email_lv(c, emailFields, "Insert Fields", 280, (normeto.libs.AuditLog_RecordAction.AddWrapper)null);
		}

		private void displayUser(string temp)
		{
			// Starts from a cleared state. A null template therefore shows no permissions at all.
			panel2.Visible = true;
			setAll(false);
			checkBox5.Checked = false;
			if (temp == null) return;
			normeto.libs.Employee empl = new normeto.libs.Employee(0, temp, true);
			panel2.Visible = true;
			// A master admin template only ticks checkBox5, and its handler ticks every other
			// control.
			if (empl.master_admin)
			{
				checkBox5.Checked = true;
				return;
			}
			// Admin page and report ids are matched against the text of column 1. The inner loop
			// stops at the first matching row.
			int[] perms = empl.getAdminPages();
			for (int i = 0; i < perms.Length; i++)
			{
				for (int b = 0; b < listView3.Items.Count; b++)
				{
					if (listView3.Items[b].SubItems[1].Text.Equals(perms[i].ToString()))
					{
						listView3.Items[b].Checked = true;
						break;
					}
				}
			}

			perms = empl.getReports();
			for (int i = 0; i < perms.Length; i++)
			{
				for (int b = 0; b < listView2.Items.Count; b++)
				{
					if (listView2.Items[b].SubItems[1].Text.Equals(perms[i].ToString()))
					{
						listView2.Items[b].Checked = true;
						break;
					}
				}
			}
			perms = empl.getTabs();
			for (int i = 0; i < perms.Length; i++)
			{
				// Tab ids below listView1's item count index its rows directly. Larger ids map
				// onto checkboxes in the same order that getTabs writes them, for example 13 to
				// checkBox11.
				if (perms[i] < listView1.Items.Count)
					listView1.Items[perms[i]].Checked = true;
				else
				{
					if (perms[i] == 8)
						checkBox1.Checked = true;
					else if (perms[i] == 9)
						checkBox2.Checked = true;
					else if (perms[i] == 10)
						checkBox3.Checked = true;
					else if (perms[i] == 11)
						checkBox6.Checked = true;
					else if (perms[i] == 12)
						checkBox7.Checked = true;
					else if (perms[i] == 13)
						checkBox11.Checked = true;
					else if (perms[i] == 14)
						checkBox16.Checked = true;
					else if (perms[i] == 15)
						checkBox17.Checked = true;
					else if (perms[i] == 16)
						checkBox18.Checked = true;
					else if (perms[i] == 17)
						checkBox12.Checked = true;
				}
			}
		}

		public virtual string getAdminPages()
		{
			// A hidden list contributes nothing. Otherwise the column 1 ids of the checked rows
			// are comma-joined, for example "2,5".
			if (!listView3.Visible) return "";
			List<string> output = new List<string>();

			for (int i = 0; i < listView3.CheckedItems.Count; i++)
			{
				output.Add(listView3.CheckedItems[i].SubItems[1].Text);
			}

			return (String.Join(",", output.ToArray()));
		}

		private int getdefaultRFP()
		{
			// Returns 0 when the default is switched off or the selection isn't a RecForProc.
			// Otherwise returns its rfid.
			if ((!this.useDefaultRFP.Checked) || (!(this.comboBox2.SelectedItem is normeto.libs.RecForProc)))
				return 0;
			return (this.comboBox2.SelectedItem as normeto.libs.RecForProc).rfid;
		}

		/// <summary>
		/// Returns past due multilocation information
		/// </summary>
		private normeto.libs.Company.pastdue_multiloc getPastDueMulti()
		{
			switch (comboBoxMultiLocPtRcRt.SelectedIndex)
			{
				case 1:
					return normeto.libs.Company.pastdue_multiloc.merge_patient_loc;
				case 2:
					return normeto.libs.Company.pastdue_multiloc.merge_last_invoice;
				case 3:
					return normeto.libs.Company.pastdue_multiloc.separate;
				case 4:
					return normeto.libs.Company.pastdue_multiloc.seperate_ignore;
				case 5:
					return normeto.libs.Company.pastdue_multiloc.merge_patient_loc_with_pay_locs;
				case 6:
					return normeto.libs.Company.pastdue_multiloc.merge_last_invoice_with_pay_loc;
			}
			// Index 0 and any index not listed fall back to merge_last_invoice, the same result as
			// index 2.
			return normeto.libs.Company.pastdue_multiloc.merge_last_invoice;
		}

		public virtual string getReports()
		{
			if (!listView2.Visible) return "";
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < listView2.CheckedItems.Count; i++)
				sb.Append(listView2.CheckedItems[i].SubItems[1].Text).Append(",");

			// Drops the trailing comma, so "3,7," becomes "3,7". With nothing checked the result
			// is "".
			if (sb.Length > 0) sb.Length--;
			return sb.ToString();
		}

		public virtual string getTabs()
		{
			StringBuilder temp = new StringBuilder();

			// Tabs 0 through 7 are always written, whatever listView1 shows. Only ids 8 to 17
			// depend on the checkboxes; for example checkBox1 and checkBox12 give
			// "0,1,2,3,4,5,6,7,8,17".
			temp.Append("0,1,2,3,4,5,6,7");
			if (checkBox1.Checked)
				temp.Append(",8");
			if (checkBox2.Checked)
				temp.Append(",9");
			if (checkBox3.Checked)
				temp.Append(",10");
			if (checkBox6.Checked)
				temp.Append(",11");
			if (checkBox7.Checked)
				temp.Append(",12");
			if (checkBox11.Checked)
				temp.Append(",13");
			if (checkBox16.Checked)
				temp.Append(",14");
			if (checkBox17.Checked)
				temp.Append(",15");
			if (checkBox18.Checked)
				temp.Append(",16");
			if (checkBox12.Checked)
				temp.Append(",17");
			return temp.ToString();
		}

		private void label19_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking the label reveals the edit-days control. save reads numericUpDown3
			// whether or not it is visible.
			label19.Text = "Number of Days to Edit Medical Records";
			numericUpDown3.Visible = true;
		}

		private void listView4_DoubleClick(object sender, System.EventArgs e)
		{
			int index = listView4.SelectedIndices[0];
			if (index == -1) return;
			// Remembers the locid for the updateLocation callback and prefills the prompt with the
			// current name from column 1.
			edit_locid = int.Parse(listView4.Items[index].SubItems[0].Text);
			normeto.libs.admin_pu.find_admin_pu(admin, "Location Name", listView4.Items[index].SubItems[1].Text, false, new EventHandler(updateLocation), false);
		}

		private void listView4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Tells save that location fields may hold edits that still need writing back.
			lv4_changed = true;
			// Only locations with id above 1 keep their own billing values. Slot 1 is filled from
			// the company-level fields in save.
			if (last_loc_index > 1)
			{
				// "*" stores "no tax" in place of a number. The load step below turns it back into
				// the checkbox.
				this.staxxml = normeto.libs.Company.setLocVal(staxxml, last_loc_index, (!chkNoTax.Checked) ? normeto.libs.NORMETOAdmin.getNumberValue(locSalesTax.Text).ToString() : "*");
				this.stax2xml = normeto.libs.Company.setLocVal(stax2xml, last_loc_index, (!chkNoTax2.Checked) ? normeto.libs.NORMETOAdmin.getNumberValue(locSalesTax2.Text).ToString() : "*");
				string taxPrefix = "";
				// A "*" prefix on the tax ID marks it as an SSN. Without the prefix it loads as an
				// EIN.
				if (locTaxIDssn.Checked)
				{
					taxPrefix = "*";
				}
				this.taxidxml = normeto.libs.Company.setLocVal(taxidxml, last_loc_index, (taxPrefix + locTaxID.Text));
				this.placeOfServicexml = normeto.libs.Company.setLocVal(placeOfServicexml, last_loc_index, locPlaceOfService.Text);
				this.groupnpixml = normeto.libs.Company.setLocVal(groupnpixml, last_loc_index, locGroupNPI.Text);
				this.locansiprefix = normeto.libs.Company.setLocVal(locansiprefix, last_loc_index, this.textBoxLocANSIprefix.Text);
				this.billgroupnpixml = normeto.libs.Company.setLocVal(billgroupnpixml, last_loc_index, locBillNPI.Text);
				this.box32 = normeto.libs.Company.setLocVal(box32, last_loc_index, locBox32.Text);
				this.box33 = normeto.libs.Company.setLocVal(box33, last_loc_index, locBox33.Text);
				updateSpecificLocationANSIString(last_loc_index);
			}
			// Location info is written back only for fields that differ, and updateLocation is
			// called once if any did. The phone loses dashes and parentheses, so "(555) 123-4567"
			// is stored as "555 1234567".
			if (selectedLocation != null)
			{
				bool save = false;
				// The color button is visible only when the location had a color on load, so a
				// location without one never gets one written here.
				if (this.btn_Loc_Color.Visible)
				{
					selectedLocation.Settings.Color = btn_Loc_Color.BackColor;
					save = true;
				}
				if (this.txtBox_Loc_Info_CompanyName.Text != selectedLocation.CompanyName)
				{
					selectedLocation.CompanyName = this.txtBox_Loc_Info_CompanyName.Text;
					save = true;
				}
				if (this.txtBox_Loc_Info_Phone.Text != selectedLocation.PhoneNumber)
				{
					selectedLocation.PhoneNumber = this.txtBox_Loc_Info_Phone.Text.Replace("-", "").Replace("(", "").Replace(")", "");
					save = true;
				}
				if (this.txtBox_Loc_Info_Email.Text != selectedLocation.Email)
				{
					selectedLocation.Email = this.txtBox_Loc_Info_Email.Text;
					save = true;
				}
				if (this.txtBox_Loc_Info_Address.Text != selectedLocation.Address)
				{
					selectedLocation.Address = this.txtBox_Loc_Info_Address.Text;
					save = true;
				}
				if (save)
					normeto.libs.NORMETOAdmin.Admin.updateLocation(selectedLocation);
			}
			// Clears the previous selection before reading the new one. A selection whose column 0
			// is not a number leaves last_loc_index at 0.
			last_loc_index = -1;
			selectedLocation = null;
			if (listView4.SelectedIndices.Count > 0)
			{
				int.TryParse(listView4.SelectedItems[0].SubItems[0].Text, out last_loc_index);
				if (listView4.SelectedItems[0].Tag is normeto.libs.NORMETOLocation)
					selectedLocation = listView4.SelectedItems[0].Tag as normeto.libs.NORMETOLocation;
			}
			bool b = false;
			// The billing tab and button9 are available only for locations other than the primary
			// ones with id 1 or below.
			if (last_loc_index > 1) b = true;

			button9.Visible = b;
			tabPage_Loc_BillingSettings.Enabled = b;
			groupBox3.Visible = true;

			// Without a selection the fields keep their previous contents.
			if (last_loc_index == -1) return;

			String locTax = normeto.libs.Company.getLocVal(staxxml, last_loc_index);
			long locTax2 = 0;
			// A missing or empty value shows as zero tax. A "*" value fails to parse, so it also
			// shows zero, with chkNoTax ticked.
			if (locTax != null && !locTax.Equals(""))
			{
				long.TryParse(locTax, out locTax2);
			}
			locSalesTax.Text = normeto.opti.utilities.Utilities.displayTax(locTax2);
			chkNoTax.Checked = (locTax != null && locTax.StartsWith("*"));

			locTax = normeto.libs.Company.getLocVal(stax2xml, last_loc_index);
			locTax2 = 0;
			if (locTax != null && !locTax.Equals(""))
			{
				long.TryParse(locTax, out locTax2);
			}
			locSalesTax2.Text = normeto.opti.utilities.Utilities.displayTax(locTax2);
			chkNoTax2.Checked = (locTax != null && locTax.StartsWith("*"));

			String ltaxid = normeto.libs.Company.getLocVal(taxidxml, last_loc_index);

			// Strips the SSN marker before display. locTaxIDein is selected when there is no
			// marker.
			if (ltaxid != null && ltaxid.StartsWith("*"))
			{
				locTaxIDssn.Checked = true;
				ltaxid = ltaxid.Substring(1);
			}
			else locTaxIDein.Checked = true;
			locTaxID.Text = ltaxid;
			locPlaceOfService.Text = normeto.libs.Company.getLocVal(placeOfServicexml, last_loc_index);
			locGroupNPI.Text = normeto.libs.Company.getLocVal(groupnpixml, last_loc_index);
			locBillNPI.Text = normeto.libs.Company.getLocVal(billgroupnpixml, last_loc_index);
			this.textBoxLocANSIprefix.Text = normeto.libs.Company.getLocVal(locansiprefix, last_loc_index);

			// Fills the location-specific ANSI address fields from specLocationsANSIString, if
			// this location has an entry.
			displayTextFromSpecificLocationANSIString(last_loc_index);

			locBox32.Text = normeto.libs.Company.getLocVal(box32, last_loc_index);
			locBox33.Text = normeto.libs.Company.getLocVal(box33, last_loc_index);

			// An empty or missing logo, or one that fails to decode, leaves the picture box with
			// its previous image.
			logo = admin.getCompLogo(last_loc_index);
			if (logo != null && logo.Length != 0)
			{
				try
				{
					pictureBox1.Image = Image.FromStream(new MemoryStream(logo));
				}
				catch (Exception ex)
				{
				}
			}
			// The color button starts hidden and is shown only for a stored non-empty color. This
			// visibility controls the write-back step above.
			btn_Loc_Color.BackColor = Color.Empty;
			btn_Loc_Color.Visible = false;
			if (this.selectedLocation != null)
			{
				txtBox_Loc_Info_CompanyName.Text = this.selectedLocation.CompanyName;
				txtBox_Loc_Info_Phone.Text = this.selectedLocation.PhoneNumber;
				txtBox_Loc_Info_Email.Text = this.selectedLocation.Email;
				txtBox_Loc_Info_Address.Text = this.selectedLocation.Address;
				if (this.selectedLocation.Settings.Color != Color.Empty)
				{
					btn_Loc_Color.BackColor = this.selectedLocation.Settings.Color;
					btn_Loc_Color.Visible = true;
				}
			}
		}

		private void numericUpDown2_Leave(object sender, System.EventArgs e)
		{
			// Clamps the company sales tax to 99.99 when focus leaves the control.
			if (Decimal.ToSingle(salesTax.Value) > 99.99f)
				salesTax.Text = "99.99";

		}

		private void panel3_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click on the panel is the only way shown here to make the useCMS option
			// visible.
			useCMS.Visible = true;
		}

		private void paymentReqCat_CheckedChanged(object sender, System.EventArgs e)
		{
			// Requiring a payment category forces the write-off category on and locks it.
			// Unchecking only unlocks it.
			if (paymentReqCat.Checked)
			{
				writeoffReqCat.Checked = true;
				writeoffReqCat.Enabled = false;
			}
			else
				writeoffReqCat.Enabled = true;
		}

		private void pictureBox1_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// Writes the currently displayed logo to the chosen file. Any failure is reported
				// in a message box.
				SaveFileDialog sf = new SaveFileDialog();
				sf.AddExtension = true;
				sf.FileName = "logo.jpg";
				if (sf.ShowDialog().Equals(DialogResult.OK) && pictureBox1.Image != null)
				{
					pictureBox1.Image.Save(sf.FileName);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("An error occurred while saving." + ex, "Error.");
			}
		}

		private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
		{
			// Multi-location offices are pushed back to radioButton4. The panels are shown only
			// when radioButton3 stays selected.
			if (multiLocation.Checked)
			{
				MessageBox.Show("Multi Location Offices must be security level 1");
				radioButton4.Checked = true;
				return;
			}
			panel1.Visible = radioButton3.Checked;
			panel2.Visible = radioButton3.Checked;
		}

		private void radioButton4_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButton4.Checked)
			{
				// radioButton4 requires at least one employee flagged master_admin. Without one,
				// the selection is moved back to radioButton3.
				normeto.libs.Employee[] emps = admin.getAllEmps();
				for (int i = 0; i < emps.Length; i++)
				{
					if (emps[i].master_admin)
					{
						return;
					}
				}
				MessageBox.Show("At least 1 Employee must be set to Master Admin in order to require user level security.", "Set an employee to master admin first");
				radioButton3.Checked = true;
			}
		}

		private void radioButton5_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each of radioButton5, radioButton6 and radioButton7 edits its own template in the
			// shared permission panel. Selecting one loads its template; deselecting it serializes
			// the panel back into that template.
			if (radioButton5.Checked)
				displayUser(regEmp);
			else
			{
				// Serialization gives "<B>1</B>" for master admin. Otherwise it joins pages,
				// reports and tabs with makexml under the tags x, y and z.
				if (checkBox5.Checked)
					regEmp = "<B>1</B>";
				else regEmp = normeto.libs.CNIcomponent.makexml(getAdminPages(), "x") + normeto.libs.CNIcomponent.makexml(getReports(), "y") + normeto.libs.CNIcomponent.makexml(getTabs(), "z");
			}
		}

		private void radioButton6_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButton6.Checked)
			{
				// The limited-employee template also shows textBox4 and label9. Both are hidden
				// again when it is deselected.
				displayUser(limitedEmp);
				textBox4.Visible = true;
				label9.Visible = true;
			}
			else
			{
				textBox4.Visible = false;
				label9.Visible = false;
				if (checkBox5.Checked)
					limitedEmp = "<B>1</B>";
				else limitedEmp = normeto.libs.CNIcomponent.makexml(getAdminPages(), "x") + normeto.libs.CNIcomponent.makexml(getReports(), "y") + normeto.libs.CNIcomponent.makexml(getTabs(), "z");
			}
		}

		private void radioButton7_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButton7.Checked)
			{
				textBox7.Visible = true;
				label9.Visible = true;
				// The master template always means full rights: the master box is ticked and the
				// panel locked. On deselect mastEmp is forced to "<B>1</B>" whatever the panel
				// shows.
				checkBox5.Checked = true;
				panel2.Enabled = false;
			}
			else
			{
				panel2.Enabled = true;
				textBox7.Visible = false;
				label9.Visible = false;
				mastEmp = "<B>1</B>";
			}
		}

		private void updateSpecificLocationANSIString(int locIndex)
		{
			// Only applies with useIns5010 on and a location id above 1.
			if (useIns5010.Checked && locIndex > 1)
			{
				if (checkBoxDiffANSI.Checked)
				{
					// Any existing entry for this id is removed first, so each id appears once.
					// The fresh entry is then appended at the end.
					if (!String.IsNullOrEmpty(specLocationsANSIString))
					{
						List<int> ids;
						List<string[]> texts;
						normeto.libs.Company.splitSpecLocANSIString(specLocationsANSIString, out ids, out texts);
						if (ids.Contains(locIndex))
						{
							texts.RemoveAt(ids.IndexOf(locIndex));
							ids.Remove(locIndex);
							remakeANSIStringFromLists(ids, texts);
						}
					}
					// Entries are joined by "|^%^|", and each field ends with "|+|". For example,
					// location 3 becomes "3|+|12 Main|+||+|Town|+|ST|+|12345|+|".
					if (String.IsNullOrEmpty(specLocationsANSIString))
					{
						specLocationsANSIString = "";
					}
					else specLocationsANSIString += "|^%^|";
					specLocationsANSIString += locIndex.ToString();
					specLocationsANSIString += "|+|";
                    specLocationsANSIString += textBoxSpecProvAdd1.Text;
					specLocationsANSIString += "|+|";
                    specLocationsANSIString += textBoxSpecProvAdd2.Text;
					specLocationsANSIString += "|+|";
                    specLocationsANSIString += textBoxSpecProvAddCity.Text;
					specLocationsANSIString += "|+|";
                    specLocationsANSIString += textBoxSpecProvAddState.Text;
					specLocationsANSIString += "|+|";
                    specLocationsANSIString += textBoxSpecProvAddZip.Text;
					specLocationsANSIString += "|+|";
				}
				else
				{
					// With the box unchecked, the location's entry is removed and the remaining
					// entries are kept.
					List<int> ids;
					List<string[]> texts;
					normeto.libs.Company.splitSpecLocANSIString(specLocationsANSIString, out ids, out texts);
					if (ids.Contains(locIndex))
					{
						texts.RemoveAt(ids.IndexOf(locIndex));
						ids.Remove(locIndex);
						remakeANSIStringFromLists(ids, texts);
					}
				}
			}
		}

		private void remakeANSIStringFromLists(List<int> ids, List<string[]> texts)
		{
			// Rebuilds in the same layout as updateSpecificLocationANSIString. It reads exactly
			// five fields from each texts entry, and an empty list gives "".
			specLocationsANSIString = "";
			if (ids.Count > 0 && texts.Count > 0)
			{
				specLocationsANSIString = ids[0].ToString()+"|+|";
				for (int i = 0; i < 5; i++) specLocationsANSIString += texts[0][i] + "|+|";
				for (int i = 1; i < ids.Count; i++)
				{
					specLocationsANSIString += "|^%^|" + ids[i].ToString() + "|+|";
					for (int j = 0; j < 5; j++) specLocationsANSIString += texts[i][j] + "|+|";
				}
			}
		}

		private void displayTextFromSpecificLocationANSIString(int locIndex)
		{
			if (useIns5010.Checked && locIndex > 1)
			{
				List<int> ids;
				List<string[]> texts;
				normeto.libs.Company.splitSpecLocANSIString(specLocationsANSIString, out ids, out texts);
				int spot = ids.IndexOf(locIndex);
				if (spot != -1)
				{
					// Setting Checked to its current value does not raise CheckedChanged, so the
					// handler is called directly in that case. Either way it runs once before the
					// fields are filled.
					if (this.checkBoxDiffANSI.Checked) this.checkBoxDiffANSI_CheckedChanged(null, null);
					this.checkBoxDiffANSI.Checked = true;
                    textBoxSpecProvAdd1.Text = texts[spot][0];
                    textBoxSpecProvAdd2.Text = texts[spot][1];
                    textBoxSpecProvAddCity.Text = texts[spot][2];
                    textBoxSpecProvAddState.Text = texts[spot][3];
                    textBoxSpecProvAddZip.Text = texts[spot][4];
				}
				else
				{
					// The same single handler call for the case where the box ends up unchecked.
					if (!this.checkBoxDiffANSI.Checked) this.checkBoxDiffANSI_CheckedChanged(null, null);
					this.checkBoxDiffANSI.Checked = false;
				}
			}
		}

		private void reloadLocs()
		{
            // Both lists are rebuilt from the same locations, with the locid in column 0, the name
            // in column 1 and the NORMETOLocation object in Tag.
            listViewGroups.Items.Clear();
			listView4.Items.Clear();
			normeto.libs.NORMETOLocation[] locs = admin.getLocs(true, true);

			for (int i = 0; i < locs.Length; i++)
			{
				String[] s = new String[2];

				s[0] = locs[i].locid.ToString();
				s[1] = locs[i].name;
                listView4.Items.Add(new ListViewItem(s) { Tag = locs[i] });
				listViewGroups.Items.Add(new ListViewItem(s) { Tag = locs[i] });
			}
			// More than one location turns multiLocation on. One location turns it off.
			this.multiLocation.Checked = listView4.Items.Count > 1;
            displayGroups();
		}

		/// <summary>
		/// Runs a command line command
		/// </summary>
		/// <param name="com">Com. to run as executable</param>
		/// <param name="args">Args, if any for the command</param>
		/// <returns>Returns standard output values after running command</returns>
		public virtual String runCommand(String com, String args)
		{
			// Only standard output is redirected, and it is read after the process has exited.
			// Standard error is not returned.
			ProcessStartInfo procStartInfo = new ProcessStartInfo(com, args);
			procStartInfo.RedirectStandardOutput = true;
			procStartInfo.UseShellExecute = false;
			procStartInfo.CreateNoWindow = true;
			Process proc = Process.Start(procStartInfo);
			proc.WaitForExit();
			return proc.StandardOutput.ReadToEnd();
		}

		/// <summary>
		/// Saves current settings
		/// </summary>
		public override bool save()
		{
			// Deselecting the three template radios fires their handlers, which store the
			// permission panel into its template before the Company is built.
			radioButton5.Checked = radioButton6.Checked = radioButton7.Checked = false;

			// A chosen logo file replaces the logo bytes. If reading it fails, the previous bytes
			// stay.
			if (filename != (null))
			{
				try
				{
					logo = normeto.libs.File.getBytesFromFile(filename, true);
				}
				catch (Exception ex)
				{
				}
			}

			String numberformat = textBox5.Text;
			if (radioButton2.Checked)
				numberformat = "*" + numberformat;

			int multi_disp = 0;
			if (radioButton4.Checked)
				multi_disp = 1;

			// 0 means automatic tax is off. Otherwise the value is the selected index plus one, so
			// index 2 is stored as 3.
			int auto_tax = 0;
			if (checkBox4.Checked)
				auto_tax = comboBox1.SelectedIndex + 1;

			bool MRauto = checkBox8.Checked;

			// Flushes the current location's unsaved edits into the location strings and the
			// location before they are read below.
			if (lv4_changed)
			{
				listView4_SelectedIndexChanged(null, null);
			}

			// The constructor arguments are positional, so their order must match the Company
			// constructor exactly. Slot 1 of stax2XML takes the company-level second sales tax.
			normeto.libs.Company c = new normeto.libs.Company(txtCompanyName.Text,
				txtAddress.Text,
				txtPhone.Text,
				textBox4.Text,
				numberformat,
				txtMedGroup.Text,
				textBox7.Text,
				Decimal.ToInt32(overDisc.Value),
				(int)normeto.libs.NORMETOAdmin.getNumberValue(salesTax.Text),
				regEmp, limitedEmp, mastEmp,
				auto_tax, multi_disp, MRauto, checkPayPlan.Checked, checkBox10.Checked,
				normeto.libs.NORMETOAdmin.convertDTtoSQL(dateTimePicker1.Value),
				Decimal.ToInt32(numericUpDown3.Value),
				txtTitleInfo.Text, txtBarInfo.Text, chkPromptInventory.Checked,
				!this.chkDeleteLocal.Checked, this.chkSetMedRecDocToZero.Checked, this.chkSetNewRSlip.Checked,
				deleteRslip.Checked, ignoreLastExam.Checked, batchSeconday.Checked,
				Decimal.ToInt32(logOutTime.Value), setSigToToday.Checked, transferInvoice.Checked,
				transferLinked.Checked, useNewDrugRX.Checked, Decimal.ToInt32(labelsLeft.Value),
				Decimal.ToInt32(labelsTop.Value), hideUPC.Checked, noEmpidOnInvoice.Checked,
				multiLocation.Checked, useIns5010.Checked, useExternalEditor.Checked, getPastDueMulti(),
				normeto.libs.Company.getSelectedEHIVender(this.comboBoxReceiverName), this.paymentReqCat.Checked, this.writeoffReqCat.Checked,
				normeto.opti.utilities.SelectableItem.getCode(this.comboBoxANSIcurrency), this.textBoxSiteID.Text,
				this.comboBoxReceiverName.Text, this.textBoxReceiverID.Text, this.hideClaimWarn.Checked, getdefaultRFP(), this.useCMS.Checked, this.staxxml, this.taxidxml, this.printNJ.Checked, this.chkAddCorNoteOnPrintRx.Checked,
				this.useTemplateVersions.Checked, this.alwaysDisplayRecall.Checked, this.neverDisplayRecall.Checked, this.allSignedIn.Checked,
				this.reqNewMedRec.Checked, this.useZirMed.Checked, this.textBoxZirMedUser.Text, this.textBoxZirMedPass.Text, rec_scroll_f9.Checked,
				this.promptEditCMS1500.Checked, this.checkBoxAuto.Checked, this.useApex.Checked, this.apexUser.Text, this.apexPass.Text,
				this.useNewArra.Checked, this.promptPQRS.Checked, this.emergencyAccess.Checked, this.npiTextBox.Text, this.placeOfServicexml, this.use0212.Checked,
				this.timeClockCB.Checked, this.enableUpdateLinkedCB.Checked, this.useICD10.Checked, this.promptUploadMR.Checked, this.hideMedRecIncomplete.Checked,
				this.defaultMedRecsComplete.Checked, this.removeRoomAssignment.Checked, this.ralnedorMsgAllowSendEmpCB.Checked,
				this.ralnedorMsgAllowSendCompCB.Checked, renWriteOff.Checked, this.groupnpixml, this.chkSSNonOnlinePatForm.Checked, chkTurnOffMessaging.Checked,
				promptAlerts.Checked, noSTaxOnCopay.Checked, staxOnCMS.Checked, chkExpandMedRecField.Checked, chkPromptClosing.Checked,
				checkTurnOff.Checked, promptNoDiag.Checked, this.box32, this.box33, promptNoCPT.Checked, chkBillFrame.Checked, billgroupnpixml, this.chkTurnOffSignIn.Checked,
				this.chkNoPromptSignOut.Checked, stax2xml, this.chkAllowDayOfServiceDifferent.Checked, this.chkAddApptTypeToRecordDropdown.Checked, this.zirGNPI.Text, this.chkUploadFTC.Checked, this.chkCLSig.Checked,
				this.chkCLRX_SigPrompt.Checked, this.textZirmedFTP.Text, this.chkCLRX_Print2.Checked, this.chkUploadFTCdisplay.Checked, this.chkDispF9FullList.Checked, 
				this.chkCLIntStatus.Checked)
				{
					disableCreditTransferPrompt = this.chkBox_DisableCreditTransferPrompt.Checked,
					stax2XML = normeto.libs.Company.setLocVal(stax2xml, 1, normeto.libs.NORMETOAdmin.getNumberValue(salesTax2.Text).ToString()),
					hLinkEnabled = checkhLink.Checked,
					ohipEnabled = checkOHIP.Checked,
					mhsalEnabled = checkMhsal.Checked,
					ansiprefix = textBoxAnsiPrefix.Text,
					ansiLocPrefix = locansiprefix,
					ansiPayTo = new normeto.libs.InsAddress()
					{
                        Street1 = textBoxProvAdd1.Text,
						Street2 = textBoxProvAdd2.Text,
                        City = textBoxProvAddCity.Text,
                        State = textBoxProvAddSt.Text,
                        Zip = textBoxProvAddZip.Text
					},
					locSpecAnsi = specLocationsANSIString,
				};
			// The date range is set only when it is enabled. Otherwise MUfrom and MUto are left as
			// the constructor set them.
			if (this.chkMUdates.Checked)
			{
				c.MUfrom = this.dtpMUfrom.Value;
				c.MUto = this.dtpMUto.Value;
			}
			c.useTriz = this.useTriz.Checked;
			c.trizUser = this.trizUsername.Text;
			c.trizPassword = this.trizPassword.Text;
			c.trizFTPPassword = this.trizFTPPassword.Text;
			c.useTrizGroupNPI = this.trizGroupNPI.Checked;
			c.trizGroupNPI = this.trizGNPI.Text;
			c.hl7FacilityTypeCode = SelectableItem.getCode(this.hl7FacilityTypeCmbBx);
			c.countryCode = SelectableItem.getCode(this.countryCmbBx);
			c.mailMsgRefreshRate = (int)this.mailMsgRefreshNUD.Value;
			c.imMsgRefreshRate = (int)this.imMsgRefreshNUD.Value;
			c.promptAlerts = this.promptAlerts.Checked;
			c.vspEnabled = hasVSP;

			// Writes only when settings differ from init or a new logo file was chosen. A change
			// in edit-record days is also logged. When nothing changed the method returns true
			// without writing.
			if (!init.Equals(c) || filename != null)
			{
				if (!this.initialnumdays.Equals(c.days_edit_recs))
				admin.addUserLog(normeto.libs.LogClass.Company, normeto.libs.Company_LogAction.Updated, "Edit Rec Days " + c.days_edit_recs.ToString(), normeto.libs.LogRecord.LogLevel.Required, 0);
				// On failure the status label and a message box report it, and save returns false.
				if (admin.updateComp(c))
				{
					label6.Text = "Updated Company Information";
					return true;
				}
				else
				{
					label6.Text = "Unable to Update Company";
					normeto.opti.utilities.Logger.MessageBoxShow("Unable to Update Company");
					return false;
				}
			}
			return true;
		}
	}
}
