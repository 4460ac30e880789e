/*
 * A WinForms user control for editing one insurance subscriber record and its payer. The record is
 * held in field s. Load, or assigning Value, copies its fields into the text boxes, combo boxes
 * and check boxes. Reading Value copies the controls back into the same object and returns it.
 * Subscriber IDs live in a separate list of code/text pairs: the ID-type combo picks which pair
 * the ID text box shows, and typing in that box updates or adds the pair. Toggling the submit
 * check box raises SubmittingChanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using normeto.libs;
using normeto.opti.utilities;

namespace Insurance837
{
	public class SubscriberControl : UserControl
	{
		/// <summary>
		/// Working list of subscriber ID pairs, recreated on every Load, so it is null until Load
		/// has run.
		/// </summary>
		private List<normeto.opti.utilities.SelectableItem> reflistSubscriber;
		/// <summary>
		/// Record being edited; set by the second constructor or the Value setter, or created empty
		/// by Load when still null.
		/// </summary>
		private normeto.libs.InsSubscriber s = null;

		public event SubmittingChangedHandler SubmittingChanged;

		private  IContainer components = null;

		/// <summary>
		/// Fills the combo boxes with their fixed item lists first, because Load and the ID handler
		/// select items by code and need them present.
		/// </summary>
		public SubscriberControl()
		{
			InitializeComponent();

			comboBoxPtRelationship.Items.AddRange(Ins837_5010.relationshipItems);
			comboBoxSubGender.Items.AddRange(normeto.libs.Ins837.genderItems);
			comboBoxSubID1.Items.AddRange(Ins837_5010.subscriberqualifierItems);
			comboBoxClaimType.Items.AddRange(Ins837_5010.claimtypeItems);
			// Puts an empty placeholder item ahead of the insurance types so that "no type" can be
			// selected.
			addNullItems(comboBoxInsuranceType, normeto.libs.Ins837.insuranceTypeItems);

			// The payer ID box starts empty, so it starts pink; textBoxPayETIN_TextChanged keeps
			// the colour in step afterwards.
			textBoxPayETIN.BackColor = System.Drawing.Color.LightPink;
		}

		public SubscriberControl(normeto.libs.InsSubscriber s) : this()
		{
			this.s = s;
		}

		/// <summary>
		/// Runs on the Load event and again from the Value setter, each time rebuilding the ID list
		/// from s.
		/// </summary>
		public void SubscriberControl_Load(object sender, EventArgs e)
		{
			reflistSubscriber = new List<normeto.opti.utilities.SelectableItem>();

			if (s == null)
			{
				s = new normeto.libs.InsSubscriber();
				// A new record shows today's date, which the Value getter treats as "no date
				// entered".
				dateTimeSubDOB.Value = DateTime.Today;
			}
			else
			{
				try
				{
					textBoxSubNmPre.Text = s.Name.Prefix;
					textBoxSubNmFirst.Text = s.Name.First;
					textBoxSubNmMI.Text = s.Name.Middle;
					textBoxSubNmLast.Text = s.Name.Last;
					textBoxSubNmSuf.Text = s.Name.Suffix;
					textBoxSubAdd1.Text = s.Address.Street1;
					textBoxSubAdd2.Text = s.Address.Street2;
					textBoxSubAddCity.Text = s.Address.City;
					textBoxSubAddSt.Text = s.Address.State;
					textBoxSubAddZip.Text = s.Address.Zip;
					textBoxSubPhone.Text = s.Phone;
					// Skips DateTime.MinValue and DateTime.MaxValue, which DateTimePicker.Value
					// would reject; the picker then keeps its previous date.
					if (s.DOB > DateTime.MinValue && s.DOB < DateTime.MaxValue)
						dateTimeSubDOB.Value = s.DOB;

					checkBoxSubSig.Checked = s.SigOnFile;



					SelectableItem.setCode(comboBoxPtRelationship, s.PtRelationship2Insured);
					SelectableItem.setCode(comboBoxSubGender, s.Gender);
					SelectableItem.setCode(comboBoxClaimType, s.Payer.ClaimFilingType);
					SelectableItem.setCode(comboBoxInsuranceType, s.Payer.InsuranceType);

					foreach (SelectableItem item in s.References)
						reflistSubscriber.Add(item);

					// Selects the first reference's code in the ID-type combo, so its
					// SelectedIndexChanged handler can show that ID's text.
					if (reflistSubscriber.Count > 0)
					{
						SelectableItem item = (SelectableItem)(s.References[0]);
						SelectableItem.setCode(comboBoxSubID1, item.Code);
					}

					textBoxPayAdd1.Text = s.Payer.Address.Street1;
					textBoxPayAdd2.Text = s.Payer.Address.Street2;
					textBoxPayCity.Text = s.Payer.Address.City;
					textBoxPaySt.Text = s.Payer.Address.State;
					textBoxPayZip.Text = s.Payer.Address.Zip;
					textBoxPayGroup.Text = s.Payer.Group;
					textBoxPayETIN.Text = s.Payer.ETIN;
					textBoxPayNm.Text = s.Payer.Name;
					checkBoxSubmit.Checked = s.Submitter;

				}
				catch (Exception ee)
				{
					normeto.opti.utilities.Logger.WriteError(ee); 
				}
			}
		}

		/// <summary>
		/// Event data for SubmittingChanged; Submit() returns the check box state captured when the
		/// event was raised.
		/// </summary>
		public class SubmittingArgs : EventArgs
		{
			protected bool submitthis;
			public SubmittingArgs(bool m)
			{
				submitthis = m;
			}
			public bool  Submit()
			{
				return submitthis;
			}
		}

        public delegate void SubmittingChangedHandler(object sender, SubmittingArgs e);

		/// <summary>
		/// The getter writes every control back into s and returns that same instance, so repeated
		/// reads return one object.
		/// </summary>
		public normeto.libs.InsSubscriber Value
		{
			get
			{
				if (s == null) s = new InsSubscriber();

				s.Name.Prefix = textBoxSubNmPre.Text;
				s.Name.First = textBoxSubNmFirst.Text;
				s.Name.Middle = textBoxSubNmMI.Text;
				s.Name.Last = textBoxSubNmLast.Text;
				s.Name.Suffix = textBoxSubNmSuf.Text;
				s.Address.Street1 = textBoxSubAdd1.Text;
				s.Address.Street2 = textBoxSubAdd2.Text;
				s.Address.City = textBoxSubAddCity.Text;
				s.Address.State = textBoxSubAddSt.Text;
				s.Address.Zip = textBoxSubAddZip.Text;
				s.Phone = textBoxSubPhone.Text;

				// The date is stored only when the picker is not on today's date, so today counts
				// as unset and the old s.DOB stays.
				if (!NORMETOAdmin.areEqualDate(DateTime.Today, dateTimeSubDOB.Value))
					s.DOB = dateTimeSubDOB.Value;
			
				s.Payer.Address.Street1 = textBoxPayAdd1.Text;
				s.Payer.Address.Street2 = textBoxPayAdd2.Text;
				s.Payer.Address.City = textBoxPayCity.Text;
				s.Payer.Address.State = textBoxPaySt.Text;
				s.Payer.Address.Zip = textBoxPayZip.Text;
				s.Payer.Group = textBoxPayGroup.Text;
				s.Payer.ETIN = textBoxPayETIN.Text;
				s.Payer.Name = textBoxPayNm.Text;

				s.PtRelationship2Insured = SelectableItem.getCode(comboBoxPtRelationship);
				s.Gender = SelectableItem.getCode(comboBoxSubGender);
				s.Payer.ClaimFilingType = SelectableItem.getCode(comboBoxClaimType);
				s.Payer.InsuranceType = SelectableItem.getCode(comboBoxInsuranceType);
				s.Submitter = checkBoxSubmit.Checked;
				// References are replaced only after Load has created the list; otherwise
				// s.References is left as it was.
				if (reflistSubscriber != null)
					s.References = reflistSubscriber.ToArray();
				s.SigOnFile = checkBoxSubSig.Checked;

				return s;
			}
			set
			{
				// Replaces the record, then reruns Load to refill the controls from it.
				s = value;
				SubscriberControl_Load(null, null);
			}
		}

		/// <summary>
		/// When the ID type changes, shows the stored text for that code, or blanks the box if
		/// there is none.
		/// </summary>
		private void comboBoxSubID1_SelectedIndexChanged(object sender, EventArgs e)
		{
			string code = SelectableItem.getCode(comboBoxSubID1);
			bool noid = false;

			// Detaches TextChanged so that setting Text here does not write the displayed text
			// back or add an empty pair for the code.
			textBoxSubID1.TextChanged -= new EventHandler(textBoxSubID1_TextChanged);

			foreach (SelectableItem item in reflistSubscriber)
				if (item.Code.Equals(code))
				{
					textBoxSubID1.Text = item.Text;
					noid = true;
					break;
				}
			if (!noid)
				textBoxSubID1.Text = String.Empty;

			textBoxSubID1.TextChanged += new EventHandler(textBoxSubID1_TextChanged);
		}

		/// <summary>
		/// Copies the typed text into the pair whose code matches the selected type, or adds a new
		/// pair. Example: with code "XX" absent, typing "1" adds ("XX","1"), and typing "2" then
		/// updates it to ("XX","12").
		/// </summary>
		private void textBoxSubID1_TextChanged(object sender, EventArgs e)
		{
			string code = SelectableItem.getCode(comboBoxSubID1);
			bool noid = false;
			foreach (SelectableItem item in reflistSubscriber)
				if (item.Code.Equals(code))
				{
					item.Text = textBoxSubID1.Text;
					noid = true;
					break;
				}
			if (!noid)
				reflistSubscriber.Add(new SelectableItem(code, textBoxSubID1.Text));
		}

		/// <summary>
		/// Setting Checked raises CheckedChanged only when the value actually changes, so
		/// SubmittingChanged fires only on a real toggle.
		/// </summary>
		public void SubmitThis(bool flag)
		{
			checkBoxSubmit.Checked = flag;
		}

		private void checkBoxSubmit_CheckedChanged(object sender, EventArgs e)
		{
			SubmittingChanged(this, new SubmittingArgs(checkBoxSubmit.Checked));
		}

		private static void addNullItems(ComboBox c, object[] o)
		{
			// The placeholder's code is the string "null" and its text is empty; it always stays
			// at index 0.
			c.Items.Add(new SelectableItem("null", "")); // not in list, but we can't add null
			c.Items.AddRange(o);
		}

		private void textBoxPayETIN_TextChanged(object sender, EventArgs e)
		{
			// Empty payer ID turns pink, anything else white.
			if (string.IsNullOrEmpty(textBoxPayETIN.Text))
				textBoxPayETIN.BackColor = System.Drawing.Color.LightPink;
			else
				textBoxPayETIN.BackColor = System.Drawing.Color.White;
        }

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container, which owns toolTip1, before base disposal.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer-built layout; it also wires the event handlers above, including Load, and adds
		/// each control to this control or to the payer group.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			this.comboBoxSubID1 = new System.Windows.Forms.ComboBox();
			this.textBoxSubID1 = new System.Windows.Forms.TextBox();
			this.comboBoxSubGender = new System.Windows.Forms.ComboBox();
			this.dateTimeSubDOB = new System.Windows.Forms.DateTimePicker();
			this.textBoxSubNmSuf = new System.Windows.Forms.TextBox();
			this.textBoxSubNmLast = new System.Windows.Forms.TextBox();
			this.textBoxSubNmMI = new System.Windows.Forms.TextBox();
			this.textBoxSubNmFirst = new System.Windows.Forms.TextBox();
			this.textBoxSubPhone = new System.Windows.Forms.TextBox();
			this.textBoxSubNmPre = new System.Windows.Forms.TextBox();
			this.textBoxSubAddCity = new System.Windows.Forms.TextBox();
			this.textBoxSubAddSt = new System.Windows.Forms.TextBox();
			this.textBoxSubAddZip = new System.Windows.Forms.TextBox();
			this.textBoxSubAdd2 = new System.Windows.Forms.TextBox();
			this.textBoxSubAdd1 = new System.Windows.Forms.TextBox();
			this.comboBoxPtRelationship = new System.Windows.Forms.ComboBox();
			this.groupBoxPayer = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxPayETIN = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxPayGroup = new System.Windows.Forms.TextBox();
			this.textBoxPayNm = new System.Windows.Forms.TextBox();
			this.textBoxPayCity = new System.Windows.Forms.TextBox();
			this.textBoxPaySt = new System.Windows.Forms.TextBox();
			this.textBoxPayZip = new System.Windows.Forms.TextBox();
			this.textBoxPayAdd2 = new System.Windows.Forms.TextBox();
			this.textBoxPayAdd1 = new System.Windows.Forms.TextBox();
			this.checkBoxSubSig = new System.Windows.Forms.CheckBox();
			this.comboBoxClaimType = new System.Windows.Forms.ComboBox();
			this.checkBoxSubmit = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.comboBoxInsuranceType = new System.Windows.Forms.ComboBox();
			this.groupBoxPayer.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxSubID1
			// 
			this.comboBoxSubID1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSubID1.DropDownWidth = 600;
			this.comboBoxSubID1.FormattingEnabled = true;
			this.comboBoxSubID1.Location = new System.Drawing.Point(2, 53);
			this.comboBoxSubID1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.comboBoxSubID1.Name = "comboBoxSubID1";
			this.comboBoxSubID1.Size = new System.Drawing.Size(117, 21);
			this.comboBoxSubID1.TabIndex = 6;
			this.toolTip1.SetToolTip(this.comboBoxSubID1, "List of possible IDs");
			this.comboBoxSubID1.SelectedIndexChanged += new System.EventHandler(this.comboBoxSubID1_SelectedIndexChanged);
			// 
			// textBoxSubID1
			// 
			this.textBoxSubID1.Location = new System.Drawing.Point(123, 53);
			this.textBoxSubID1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxSubID1.Name = "textBoxSubID1";
			this.textBoxSubID1.Size = new System.Drawing.Size(93, 20);
			this.textBoxSubID1.TabIndex = 7;
			this.toolTip1.SetToolTip(this.textBoxSubID1, "ID Value");
			this.textBoxSubID1.TextChanged += new System.EventHandler(this.textBoxSubID1_TextChanged);
			// 
			// comboBoxSubGender
			// 
			this.comboBoxSubGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSubGender.DropDownWidth = 100;
			this.comboBoxSubGender.FormattingEnabled = true;
			this.comboBoxSubGender.Location = new System.Drawing.Point(89, 169);
			this.comboBoxSubGender.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.comboBoxSubGender.Name = "comboBoxSubGender";
			this.comboBoxSubGender.Size = new System.Drawing.Size(44, 21);
			this.comboBoxSubGender.TabIndex = 19;
			this.toolTip1.SetToolTip(this.comboBoxSubGender, "Gender");
			// 
			// dateTimeSubDOB
			// 
			this.dateTimeSubDOB.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimeSubDOB.Location = new System.Drawing.Point(136, 169);
			this.dateTimeSubDOB.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.dateTimeSubDOB.Name = "dateTimeSubDOB";
			this.dateTimeSubDOB.Size = new System.Drawing.Size(80, 20);
			this.dateTimeSubDOB.TabIndex = 20;
			this.toolTip1.SetToolTip(this.dateTimeSubDOB, "Date Of Birth");
			// 
			// textBoxSubNmSuf
			// 
			this.textBoxSubNmSuf.Location = new System.Drawing.Point(194, 78);
			this.textBoxSubNmSuf.Margin = new System.Windows.Forms.Padding(1, 2, 2, 2);
			this.textBoxSubNmSuf.Name = "textBoxSubNmSuf";
			this.textBoxSubNmSuf.Size = new System.Drawing.Size(23, 20);
			this.textBoxSubNmSuf.TabIndex = 12;
			this.toolTip1.SetToolTip(this.textBoxSubNmSuf, "Name Suffix");
			// 
			// textBoxSubNmLast
			// 
			this.textBoxSubNmLast.Location = new System.Drawing.Point(112, 78);
			this.textBoxSubNmLast.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
			this.textBoxSubNmLast.Name = "textBoxSubNmLast";
			this.textBoxSubNmLast.Size = new System.Drawing.Size(81, 20);
			this.textBoxSubNmLast.TabIndex = 11;
			this.toolTip1.SetToolTip(this.textBoxSubNmLast, "Last Name");
			// 
			// textBoxSubNmMI
			// 
			this.textBoxSubNmMI.Location = new System.Drawing.Point(86, 78);
			this.textBoxSubNmMI.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
			this.textBoxSubNmMI.Name = "textBoxSubNmMI";
			this.textBoxSubNmMI.Size = new System.Drawing.Size(26, 20);
			this.textBoxSubNmMI.TabIndex = 10;
			this.toolTip1.SetToolTip(this.textBoxSubNmMI, "Middle Name");
			// 
			// textBoxSubNmFirst
			// 
			this.textBoxSubNmFirst.Location = new System.Drawing.Point(26, 78);
			this.textBoxSubNmFirst.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
			this.textBoxSubNmFirst.Name = "textBoxSubNmFirst";
			this.textBoxSubNmFirst.Size = new System.Drawing.Size(60, 20);
			this.textBoxSubNmFirst.TabIndex = 9;
			this.toolTip1.SetToolTip(this.textBoxSubNmFirst, "First Name");
			// 
			// textBoxSubPhone
			// 
			this.textBoxSubPhone.Location = new System.Drawing.Point(2, 169);
			this.textBoxSubPhone.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxSubPhone.Name = "textBoxSubPhone";
			this.textBoxSubPhone.Size = new System.Drawing.Size(84, 20);
			this.textBoxSubPhone.TabIndex = 18;
			this.toolTip1.SetToolTip(this.textBoxSubPhone, "Phone number");
			// 
			// textBoxSubNmPre
			// 
			this.textBoxSubNmPre.Location = new System.Drawing.Point(2, 78);
			this.textBoxSubNmPre.Margin = new System.Windows.Forms.Padding(2, 2, 1, 2);
			this.textBoxSubNmPre.Name = "textBoxSubNmPre";
			this.textBoxSubNmPre.Size = new System.Drawing.Size(23, 20);
			this.textBoxSubNmPre.TabIndex = 8;
			this.toolTip1.SetToolTip(this.textBoxSubNmPre, "Name Prefix");
			// 
			// textBoxSubAddCity
			// 
			this.textBoxSubAddCity.Location = new System.Drawing.Point(2, 146);
			this.textBoxSubAddCity.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxSubAddCity.Name = "textBoxSubAddCity";
			this.textBoxSubAddCity.Size = new System.Drawing.Size(117, 20);
			this.textBoxSubAddCity.TabIndex = 15;
			this.toolTip1.SetToolTip(this.textBoxSubAddCity, "City");
			// 
			// textBoxSubAddSt
			// 
			this.textBoxSubAddSt.Location = new System.Drawing.Point(123, 146);
			this.textBoxSubAddSt.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxSubAddSt.Name = "textBoxSubAddSt";
			this.textBoxSubAddSt.Size = new System.Drawing.Size(27, 20);
			this.textBoxSubAddSt.TabIndex = 16;
			this.toolTip1.SetToolTip(this.textBoxSubAddSt, "State");
			// 
			// textBoxSubAddZip
			// 
			this.textBoxSubAddZip.Location = new System.Drawing.Point(154, 146);
			this.textBoxSubAddZip.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxSubAddZip.Name = "textBoxSubAddZip";
			this.textBoxSubAddZip.Size = new System.Drawing.Size(62, 20);
			this.textBoxSubAddZip.TabIndex = 17;
			this.toolTip1.SetToolTip(this.textBoxSubAddZip, "Zip");
			// 
			// textBoxSubAdd2
			// 
			this.textBoxSubAdd2.Location = new System.Drawing.Point(2, 123);
			this.textBoxSubAdd2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxSubAdd2.Name = "textBoxSubAdd2";
			this.textBoxSubAdd2.Size = new System.Drawing.Size(214, 20);
			this.textBoxSubAdd2.TabIndex = 14;
			this.toolTip1.SetToolTip(this.textBoxSubAdd2, "Street Address Line 2");
			// 
			// textBoxSubAdd1
			// 
			this.textBoxSubAdd1.Location = new System.Drawing.Point(2, 101);
			this.textBoxSubAdd1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxSubAdd1.Name = "textBoxSubAdd1";
			this.textBoxSubAdd1.Size = new System.Drawing.Size(214, 20);
			this.textBoxSubAdd1.TabIndex = 13;
			this.toolTip1.SetToolTip(this.textBoxSubAdd1, "Street Address");
			// 
			// comboBoxPtRelationship
			// 
			this.comboBoxPtRelationship.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPtRelationship.DropDownWidth = 600;
			this.comboBoxPtRelationship.FormattingEnabled = true;
			this.comboBoxPtRelationship.Location = new System.Drawing.Point(86, 193);
			this.comboBoxPtRelationship.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.comboBoxPtRelationship.Name = "comboBoxPtRelationship";
			this.comboBoxPtRelationship.Size = new System.Drawing.Size(130, 21);
			this.comboBoxPtRelationship.TabIndex = 31;
			this.toolTip1.SetToolTip(this.comboBoxPtRelationship, "Relationship to patient");
			// 
			// groupBoxPayer
			// 
			this.groupBoxPayer.Controls.Add(this.textBoxPayETIN);
			this.groupBoxPayer.Controls.Add(this.label1);
			this.groupBoxPayer.Controls.Add(this.textBoxPayGroup);
			this.groupBoxPayer.Controls.Add(this.textBoxPayNm);
			this.groupBoxPayer.Controls.Add(this.textBoxPayCity);
			this.groupBoxPayer.Controls.Add(this.textBoxPaySt);
			this.groupBoxPayer.Controls.Add(this.textBoxPayZip);
			this.groupBoxPayer.Controls.Add(this.textBoxPayAdd2);
			this.groupBoxPayer.Controls.Add(this.textBoxPayAdd1);
			this.groupBoxPayer.Controls.Add(this.label2);
			this.groupBoxPayer.Location = new System.Drawing.Point(0, 218);
			this.groupBoxPayer.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.groupBoxPayer.Name = "groupBoxPayer";
			this.groupBoxPayer.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.groupBoxPayer.Size = new System.Drawing.Size(215, 130);
			this.groupBoxPayer.TabIndex = 39;
			this.groupBoxPayer.TabStop = false;
			this.groupBoxPayer.Text = "Health Care Payer";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(111, 110);
			this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(45, 13);
			this.label2.TabIndex = 28;
			this.label2.Text = "PayerID";
			// 
			// textBoxPayETIN
			// 
			this.textBoxPayETIN.Location = new System.Drawing.Point(156, 108);
			this.textBoxPayETIN.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxPayETIN.Name = "textBoxPayETIN";
			this.textBoxPayETIN.Size = new System.Drawing.Size(56, 20);
			this.textBoxPayETIN.TabIndex = 39;
			this.textBoxPayETIN.TextChanged += new System.EventHandler(this.textBoxPayETIN_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 108);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 13);
			this.label1.TabIndex = 26;
			this.label1.Text = "Group";
			// 
			// textBoxPayGroup
			// 
			this.textBoxPayGroup.Location = new System.Drawing.Point(42, 108);
			this.textBoxPayGroup.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxPayGroup.Name = "textBoxPayGroup";
			this.textBoxPayGroup.Size = new System.Drawing.Size(68, 20);
			this.textBoxPayGroup.TabIndex = 38;
			// 
			// textBoxPayNm
			// 
			this.textBoxPayNm.Location = new System.Drawing.Point(4, 17);
			this.textBoxPayNm.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxPayNm.Name = "textBoxPayNm";
			this.textBoxPayNm.Size = new System.Drawing.Size(207, 20);
			this.textBoxPayNm.TabIndex = 32;
			this.toolTip1.SetToolTip(this.textBoxPayNm, "Payer Name");
			// 
			// textBoxPayCity
			// 
			this.textBoxPayCity.Location = new System.Drawing.Point(4, 85);
			this.textBoxPayCity.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxPayCity.Name = "textBoxPayCity";
			this.textBoxPayCity.Size = new System.Drawing.Size(117, 20);
			this.textBoxPayCity.TabIndex = 35;
			this.toolTip1.SetToolTip(this.textBoxPayCity, "City");
			// 
			// textBoxPaySt
			// 
			this.textBoxPaySt.Location = new System.Drawing.Point(125, 85);
			this.textBoxPaySt.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxPaySt.Name = "textBoxPaySt";
			this.textBoxPaySt.Size = new System.Drawing.Size(27, 20);
			this.textBoxPaySt.TabIndex = 36;
			this.toolTip1.SetToolTip(this.textBoxPaySt, "State");
			// 
			// textBoxPayZip
			// 
			this.textBoxPayZip.Location = new System.Drawing.Point(156, 85);
			this.textBoxPayZip.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxPayZip.Name = "textBoxPayZip";
			this.textBoxPayZip.Size = new System.Drawing.Size(56, 20);
			this.textBoxPayZip.TabIndex = 37;
			this.toolTip1.SetToolTip(this.textBoxPayZip, "Zip");
			// 
			// textBoxPayAdd2
			// 
			this.textBoxPayAdd2.Location = new System.Drawing.Point(4, 63);
			this.textBoxPayAdd2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxPayAdd2.Name = "textBoxPayAdd2";
			this.textBoxPayAdd2.Size = new System.Drawing.Size(207, 20);
			this.textBoxPayAdd2.TabIndex = 34;
			this.toolTip1.SetToolTip(this.textBoxPayAdd2, "Street Address Line 2");
			// 
			// textBoxPayAdd1
			// 
			this.textBoxPayAdd1.Location = new System.Drawing.Point(4, 40);
			this.textBoxPayAdd1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.textBoxPayAdd1.Name = "textBoxPayAdd1";
			this.textBoxPayAdd1.Size = new System.Drawing.Size(207, 20);
			this.textBoxPayAdd1.TabIndex = 33;
			this.toolTip1.SetToolTip(this.textBoxPayAdd1, "Street Address");
			// 
			// checkBoxSubSig
			// 
			this.checkBoxSubSig.AutoSize = true;
			this.checkBoxSubSig.Location = new System.Drawing.Point(2, 195);
			this.checkBoxSubSig.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.checkBoxSubSig.Name = "checkBoxSubSig";
			this.checkBoxSubSig.Size = new System.Drawing.Size(72, 17);
			this.checkBoxSubSig.TabIndex = 30;
			this.checkBoxSubSig.Text = "Sig on file";
			this.checkBoxSubSig.UseVisualStyleBackColor = true;
			// 
			// comboBoxClaimType
			// 
			this.comboBoxClaimType.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.comboBoxClaimType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxClaimType.DropDownWidth = 600;
			this.comboBoxClaimType.FormattingEnabled = true;
			this.comboBoxClaimType.Location = new System.Drawing.Point(2, 28);
			this.comboBoxClaimType.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.comboBoxClaimType.Name = "comboBoxClaimType";
			this.comboBoxClaimType.Size = new System.Drawing.Size(214, 21);
			this.comboBoxClaimType.TabIndex = 5;
			this.toolTip1.SetToolTip(this.comboBoxClaimType, "Claim Filing");
			// 
			// checkBoxSubmit
			// 
			this.checkBoxSubmit.AutoSize = true;
			this.checkBoxSubmit.Location = new System.Drawing.Point(49, 7);
			this.checkBoxSubmit.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.checkBoxSubmit.Name = "checkBoxSubmit";
			this.checkBoxSubmit.Size = new System.Drawing.Size(138, 17);
			this.checkBoxSubmit.TabIndex = 1;
			this.checkBoxSubmit.Text = "Submit to this insurance";
			this.checkBoxSubmit.UseVisualStyleBackColor = true;
			this.checkBoxSubmit.CheckedChanged += new System.EventHandler(this.checkBoxSubmit_CheckedChanged);
			// 
			// comboBoxInsuranceType
			// 
			this.comboBoxInsuranceType.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.comboBoxInsuranceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxInsuranceType.DropDownWidth = 600;
			this.comboBoxInsuranceType.FormattingEnabled = true;
			this.comboBoxInsuranceType.Location = new System.Drawing.Point(2, 352);
			this.comboBoxInsuranceType.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.comboBoxInsuranceType.Name = "comboBoxInsuranceType";
			this.comboBoxInsuranceType.Size = new System.Drawing.Size(214, 21);
			this.comboBoxInsuranceType.TabIndex = 40;
			this.toolTip1.SetToolTip(this.comboBoxInsuranceType, "Type of Insurance");
			// 
			// SubscriberControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.comboBoxInsuranceType);
			this.Controls.Add(this.checkBoxSubmit);
			this.Controls.Add(this.comboBoxClaimType);
			this.Controls.Add(this.checkBoxSubSig);
			this.Controls.Add(this.groupBoxPayer);
			this.Controls.Add(this.comboBoxPtRelationship);
			this.Controls.Add(this.comboBoxSubID1);
			this.Controls.Add(this.textBoxSubAdd1);
			this.Controls.Add(this.textBoxSubAdd2);
			this.Controls.Add(this.textBoxSubID1);
			this.Controls.Add(this.textBoxSubAddZip);
			this.Controls.Add(this.comboBoxSubGender);
			this.Controls.Add(this.textBoxSubAddSt);
			this.Controls.Add(this.dateTimeSubDOB);
			this.Controls.Add(this.textBoxSubAddCity);
			this.Controls.Add(this.textBoxSubNmSuf);
			this.Controls.Add(this.textBoxSubNmPre);
			this.Controls.Add(this.textBoxSubNmLast);
			this.Controls.Add(this.textBoxSubPhone);
			this.Controls.Add(this.textBoxSubNmMI);
			this.Controls.Add(this.textBoxSubNmFirst);
			this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.Name = "SubscriberControl";
			this.Size = new System.Drawing.Size(222, 381);
			this.Load += new System.EventHandler(this.SubscriberControl_Load);
			this.groupBoxPayer.ResumeLayout(false);
			this.groupBoxPayer.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.ComboBox comboBoxSubID1;
		private System.Windows.Forms.TextBox textBoxSubID1;
		private System.Windows.Forms.ComboBox comboBoxSubGender;
		private System.Windows.Forms.DateTimePicker dateTimeSubDOB;
		private System.Windows.Forms.TextBox textBoxSubNmSuf;
		private System.Windows.Forms.TextBox textBoxSubNmLast;
		private System.Windows.Forms.TextBox textBoxSubNmMI;
		private System.Windows.Forms.TextBox textBoxSubNmFirst;
		private System.Windows.Forms.TextBox textBoxSubPhone;
		private System.Windows.Forms.TextBox textBoxSubNmPre;
		private System.Windows.Forms.TextBox textBoxSubAddCity;
		private System.Windows.Forms.TextBox textBoxSubAddSt;
		private System.Windows.Forms.TextBox textBoxSubAddZip;
		private System.Windows.Forms.TextBox textBoxSubAdd2;
		private System.Windows.Forms.TextBox textBoxSubAdd1;
		private System.Windows.Forms.ComboBox comboBoxPtRelationship;
		private System.Windows.Forms.GroupBox groupBoxPayer;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxPayETIN;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxPayGroup;
		private System.Windows.Forms.TextBox textBoxPayNm;
		private System.Windows.Forms.TextBox textBoxPayCity;
		private System.Windows.Forms.TextBox textBoxPaySt;
		private System.Windows.Forms.TextBox textBoxPayZip;
		private System.Windows.Forms.TextBox textBoxPayAdd2;
		private System.Windows.Forms.TextBox textBoxPayAdd1;
		private System.Windows.Forms.CheckBox checkBoxSubSig;
		private System.Windows.Forms.ComboBox comboBoxClaimType;
		private System.Windows.Forms.CheckBox checkBoxSubmit;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ComboBox comboBoxInsuranceType;
		#endregion
	}
}
