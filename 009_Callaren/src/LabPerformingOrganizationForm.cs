/*
 * Dialog that edits an OrganizationType in place. The constructor takes the caller's object, or
 * makes a new one when given null, and setBinding ties each text box and combo box to one of that
 * object's properties through a single BindingSource. The bindings write typed values back into
 * that same object, so the caller reads performingOrg after the dialog closes. The Add button
 * closes the form with DialogResult.Yes. Constructor and Dispose each write start and end entries
 * to TempLog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
namespace Callaren
{
	public class LabPerformingOrganizationForm : Form
	{
		#region Global Variables
		/// <summary>Performing organization edited by the form.</summary>
		public OrganizationType performingOrg;
		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox resultTestOrgIDTypeCode;
		private System.Windows.Forms.TextBox resultTestOrgUIDType;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox resultTestOrgUID;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox resultTestOrgNameID;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox resultTestOrgAddressType;
		private System.Windows.Forms.TextBox resultTestOrgZip;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox resultTestOrgState;
		private System.Windows.Forms.TextBox resultTestOrgCity;
		private System.Windows.Forms.ComboBox resultTestOrgNameType;
		private System.Windows.Forms.Label lblTestOrgType;
		private System.Windows.Forms.TextBox resultTestOrgID;
		private System.Windows.Forms.TextBox resultTestOrgName;
		private System.Windows.Forms.Label lblEntity;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox resultTestOrgParish;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox resultTestOrgCountry;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox orderOrgDesignation;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox resultTestOrgStreet;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label lblLabName;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.TextBox resultTestOrgPhone;
		private System.Windows.Forms.Label lblPhone;
		private System.Windows.Forms.TextBox resultTestOrgAreaCode;

		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>Construct an instance of a LabPerformingOrganizationForm.</summary>
		/// <param name="performingOrg">An OrganizationType object.</param>
		public LabPerformingOrganizationForm(OrganizationType performingOrg)
		{
			// Start and end markers bracket the constructor in TempLog, tagged with the calling
			// type and method name.
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

			// InitializeComponent has to run first, because the controls are created there and
			// setBinding below would otherwise find null fields.
			InitializeComponent();
			// A null argument still gives the form an object to bind, so performingOrg is not null
			// after construction; a non-null argument is held by reference, so the caller's object
			// receives the edits.
			if(performingOrg != null)
				this.performingOrg = performingOrg;
			else
				this.performingOrg = new OrganizationType();

			setBinding();

			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>Create an instance of a LabPerformingOrganizationForm.</summary>
		public LabPerformingOrganizationForm() : this(null) { }

		/// <summary>Clean up any resources being used.</summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

			// InitializeComponent never assigns components, so it stays null here unless other
			// code fills it.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>Bind the performing organization data to the form's controls.</summary>
		public void setBinding()
		{
			// One BindingSource serves every control, so all bindings read and write the same
			// performingOrg instance. Existing bindings are not removed first, so a second call to
			// setBinding would add a second Text binding to each control, which WinForms rejects
			// with an ArgumentException.
			BindingSource bs = new BindingSource();
			bs.DataSource = performingOrg;
			resultTestOrgName.DataBindings.Add("Text", bs, "Name");
			resultTestOrgNameType.DataBindings.Add("Text", bs, "TypeCode");
			resultTestOrgID.DataBindings.Add("Text", bs, "ID");
			resultTestOrgIDTypeCode.DataBindings.Add("Text", bs, "IDType");
			// Dotted paths such as AssigningAuthority.NamespaceID go through a sub-object, so each
			// sub-object is created just before the bindings that need it; an existing one is kept
			// with its values.
			if(performingOrg.AssigningAuthority == null) performingOrg.AssigningAuthority = new AssigningAuthority();
			resultTestOrgNameID.DataBindings.Add("Text", bs, "AssigningAuthority.NamespaceID");
			resultTestOrgUID.DataBindings.Add("Text", bs, "AssigningAuthority.UID");
			resultTestOrgUIDType.DataBindings.Add("Text", bs, "AssigningAuthority.UIDType");
			if(performingOrg.Phone == null) performingOrg.Phone = new PhoneType();
			resultTestOrgPhone.DataBindings.Add("Text", bs, "Phone.Number");
			resultTestOrgAreaCode.DataBindings.Add("Text", bs, "Phone.AreaCode");
			if(performingOrg.Address == null) performingOrg.Address = new AddressType();
			resultTestOrgAddressType.DataBindings.Add("Text", bs, "Address.Type");
			resultTestOrgStreet.DataBindings.Add("Text", bs, "Address.Street");
			resultTestOrgCity.DataBindings.Add("Text", bs, "Address.City");
			resultTestOrgState.DataBindings.Add("Text", bs, "Address.State");
			resultTestOrgZip.DataBindings.Add("Text", bs, "Address.Zip");
			resultTestOrgCountry.DataBindings.Add("Text", bs, "Address.Country");
			resultTestOrgParish.DataBindings.Add("Text", bs, "Address.CountyParishCode");
		}

		/// <summary>Add the performing organization.</summary>
		/// <param name="sender">Ignored.</param>
		/// <param name="e">Ignored.</param>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Yes marks the edit as accepted, while closing the form any other way leaves a
			// different DialogResult; Close then ends ShowDialog.
			this.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.Close();
		}

		#region Windows Form Designer generated code
		/// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.resultTestOrgAreaCode = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.resultTestOrgPhone = new System.Windows.Forms.TextBox();
			this.lblPhone = new System.Windows.Forms.Label();
			this.resultTestOrgIDTypeCode = new System.Windows.Forms.ComboBox();
			this.resultTestOrgUIDType = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.resultTestOrgUID = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.resultTestOrgNameID = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.resultTestOrgAddressType = new System.Windows.Forms.ComboBox();
			this.resultTestOrgZip = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.resultTestOrgState = new System.Windows.Forms.TextBox();
			this.resultTestOrgCity = new System.Windows.Forms.TextBox();
			this.resultTestOrgNameType = new System.Windows.Forms.ComboBox();
			this.lblTestOrgType = new System.Windows.Forms.Label();
			this.resultTestOrgID = new System.Windows.Forms.TextBox();
			this.resultTestOrgName = new System.Windows.Forms.TextBox();
			this.lblEntity = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.resultTestOrgParish = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.resultTestOrgCountry = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.orderOrgDesignation = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.resultTestOrgStreet = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.lblLabName = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();

			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.resultTestOrgAreaCode);
			this.groupBox1.Controls.Add(this.btnAdd);
			this.groupBox1.Controls.Add(this.resultTestOrgPhone);
			this.groupBox1.Controls.Add(this.lblPhone);
			this.groupBox1.Controls.Add(this.resultTestOrgIDTypeCode);
			this.groupBox1.Controls.Add(this.resultTestOrgUIDType);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.resultTestOrgUID);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.resultTestOrgNameID);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.resultTestOrgAddressType);
			this.groupBox1.Controls.Add(this.resultTestOrgZip);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.resultTestOrgState);
			this.groupBox1.Controls.Add(this.resultTestOrgCity);
			this.groupBox1.Controls.Add(this.resultTestOrgNameType);
			this.groupBox1.Controls.Add(this.lblTestOrgType);
			this.groupBox1.Controls.Add(this.resultTestOrgID);
			this.groupBox1.Controls.Add(this.resultTestOrgName);
			this.groupBox1.Controls.Add(this.lblEntity);
			this.groupBox1.Controls.Add(this.label18);
			this.groupBox1.Controls.Add(this.resultTestOrgParish);
			this.groupBox1.Controls.Add(this.label17);
			this.groupBox1.Controls.Add(this.resultTestOrgCountry);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.orderOrgDesignation);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.resultTestOrgStreet);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.lblLabName);
			this.groupBox1.Location = new System.Drawing.Point(-1, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(772, 227);
			this.groupBox1.TabIndex = 40;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Performing Organization";

			// 
			// resultTestOrgAreaCode
			// 
			this.resultTestOrgAreaCode.Location = new System.Drawing.Point(58, 40);
			this.resultTestOrgAreaCode.Name = "resultTestOrgAreaCode";
			this.resultTestOrgAreaCode.Size = new System.Drawing.Size(59, 20);
			this.resultTestOrgAreaCode.TabIndex = 1;

			// 
			// btnAdd
			// 
			this.btnAdd.BackColor = System.Drawing.Color.Navy;
			this.btnAdd.ForeColor = System.Drawing.Color.White;
			this.btnAdd.Location = new System.Drawing.Point(568, 194);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 41;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = false;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);

			// 
			// resultTestOrgPhone
			// 
			this.resultTestOrgPhone.Location = new System.Drawing.Point(123, 40);
			this.resultTestOrgPhone.Name = "resultTestOrgPhone";
			this.resultTestOrgPhone.Size = new System.Drawing.Size(148, 20);
			this.resultTestOrgPhone.TabIndex = 2;

			// 
			// lblPhone
			// 
			this.lblPhone.AutoSize = true;
			this.lblPhone.Location = new System.Drawing.Point(6, 41);
			this.lblPhone.Name = "lblPhone";
			this.lblPhone.Size = new System.Drawing.Size(38, 13);
			this.lblPhone.TabIndex = 58;
			this.lblPhone.Text = "Phone";

			// 
			// resultTestOrgIDTypeCode
			// 
			this.resultTestOrgIDTypeCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.resultTestOrgIDTypeCode.DropDownWidth = 400;
			this.resultTestOrgIDTypeCode.FormattingEnabled = true;
			this.resultTestOrgIDTypeCode.Location = new System.Drawing.Point(215, 142);
			this.resultTestOrgIDTypeCode.Name = "resultTestOrgIDTypeCode";
			this.resultTestOrgIDTypeCode.Size = new System.Drawing.Size(131, 21);
			this.resultTestOrgIDTypeCode.TabIndex = 11;

			// 
			// resultTestOrgUIDType
			// 
			this.resultTestOrgUIDType.Location = new System.Drawing.Point(544, 168);
			this.resultTestOrgUIDType.Name = "resultTestOrgUIDType";
			this.resultTestOrgUIDType.Size = new System.Drawing.Size(99, 20);
			this.resultTestOrgUIDType.TabIndex = 14;

			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(446, 171);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(92, 13);
			this.label4.TabIndex = 57;
			this.label4.Text = "Universal ID Type";

			// 
			// resultTestOrgUID
			// 
			this.resultTestOrgUID.Location = new System.Drawing.Point(269, 168);
			this.resultTestOrgUID.Name = "resultTestOrgUID";
			this.resultTestOrgUID.Size = new System.Drawing.Size(171, 20);
			this.resultTestOrgUID.TabIndex = 13;

			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(195, 171);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 13);
			this.label3.TabIndex = 55;
			this.label3.Text = "Universal ID";

			// 
			// resultTestOrgNameID
			// 
			this.resultTestOrgNameID.Location = new System.Drawing.Point(96, 168);
			this.resultTestOrgNameID.Name = "resultTestOrgNameID";
			this.resultTestOrgNameID.Size = new System.Drawing.Size(93, 20);
			this.resultTestOrgNameID.TabIndex = 12;

			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(5, 171);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 13);
			this.label2.TabIndex = 53;
			this.label2.Text = "Namespace ID";

			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(164, 145);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 13);
			this.label1.TabIndex = 51;
			this.label1.Text = "ID Type";

			// 
			// resultTestOrgAddressType
			// 
			this.resultTestOrgAddressType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.resultTestOrgAddressType.DropDownWidth = 400;
			this.resultTestOrgAddressType.FormattingEnabled = true;
			this.resultTestOrgAddressType.Location = new System.Drawing.Point(448, 46);
			this.resultTestOrgAddressType.Name = "resultTestOrgAddressType";
			this.resultTestOrgAddressType.Size = new System.Drawing.Size(135, 21);
			this.resultTestOrgAddressType.TabIndex = 16;

			// 
			// resultTestOrgZip
			// 
			this.resultTestOrgZip.Location = new System.Drawing.Point(269, 116);
			this.resultTestOrgZip.Name = "resultTestOrgZip";
			this.resultTestOrgZip.Size = new System.Drawing.Size(77, 20);
			this.resultTestOrgZip.TabIndex = 7;

			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(366, 49);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 13);
			this.label10.TabIndex = 49;
			this.label10.Text = "Address Type";

			// 
			// resultTestOrgState
			// 
			this.resultTestOrgState.Location = new System.Drawing.Point(198, 116);
			this.resultTestOrgState.Name = "resultTestOrgState";
			this.resultTestOrgState.Size = new System.Drawing.Size(36, 20);
			this.resultTestOrgState.TabIndex = 6;

			// 
			// resultTestOrgCity
			// 
			this.resultTestOrgCity.Location = new System.Drawing.Point(58, 116);
			this.resultTestOrgCity.Name = "resultTestOrgCity";
			this.resultTestOrgCity.Size = new System.Drawing.Size(99, 20);
			this.resultTestOrgCity.TabIndex = 5;

			// 
			// resultTestOrgNameType
			// 
			this.resultTestOrgNameType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.resultTestOrgNameType.DropDownWidth = 400;
			this.resultTestOrgNameType.FormattingEnabled = true;
			this.resultTestOrgNameType.Location = new System.Drawing.Point(448, 16);
			this.resultTestOrgNameType.Name = "resultTestOrgNameType";
			this.resultTestOrgNameType.Size = new System.Drawing.Size(135, 21);
			this.resultTestOrgNameType.TabIndex = 15;

			// 
			// lblTestOrgType
			// 
			this.lblTestOrgType.AutoSize = true;
			this.lblTestOrgType.Location = new System.Drawing.Point(366, 20);
			this.lblTestOrgType.Name = "lblTestOrgType";
			this.lblTestOrgType.Size = new System.Drawing.Size(62, 13);
			this.lblTestOrgType.TabIndex = 33;
			this.lblTestOrgType.Text = "Name Type";

			// 
			// resultTestOrgID
			// 
			this.resultTestOrgID.Location = new System.Drawing.Point(58, 142);
			this.resultTestOrgID.Name = "resultTestOrgID";
			this.resultTestOrgID.Size = new System.Drawing.Size(99, 20);
			this.resultTestOrgID.TabIndex = 10;

			// 
			// resultTestOrgName
			// 
			this.resultTestOrgName.Location = new System.Drawing.Point(58, 16);
			this.resultTestOrgName.Name = "resultTestOrgName";
			this.resultTestOrgName.Size = new System.Drawing.Size(288, 20);
			this.resultTestOrgName.TabIndex = 0;

			// 
			// lblEntity
			// 
			this.lblEntity.AutoSize = true;
			this.lblEntity.Location = new System.Drawing.Point(5, 145);
			this.lblEntity.Name = "lblEntity";
			this.lblEntity.Size = new System.Drawing.Size(47, 13);
			this.lblEntity.TabIndex = 30;
			this.lblEntity.Text = "Identifier";

			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(496, 119);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(74, 13);
			this.label18.TabIndex = 28;
			this.label18.Text = "County/Parish";

			// 
			// resultTestOrgParish
			// 
			this.resultTestOrgParish.Location = new System.Drawing.Point(572, 116);
			this.resultTestOrgParish.Name = "resultTestOrgParish";
			this.resultTestOrgParish.Size = new System.Drawing.Size(71, 20);
			this.resultTestOrgParish.TabIndex = 9;

			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(353, 119);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(43, 13);
			this.label17.TabIndex = 26;
			this.label17.Text = "Country";

			// 
			// resultTestOrgCountry
			// 
			this.resultTestOrgCountry.Location = new System.Drawing.Point(408, 116);
			this.resultTestOrgCountry.Name = "resultTestOrgCountry";
			this.resultTestOrgCountry.Size = new System.Drawing.Size(78, 20);
			this.resultTestOrgCountry.TabIndex = 8;

			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(244, 119);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(22, 13);
			this.label16.TabIndex = 24;
			this.label16.Text = "Zip";

			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(163, 119);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(32, 13);
			this.label15.TabIndex = 22;
			this.label15.Text = "State";

			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(5, 119);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(24, 13);
			this.label14.TabIndex = 20;
			this.label14.Text = "City";

			// 
			// orderOrgDesignation
			// 
			this.orderOrgDesignation.Location = new System.Drawing.Point(58, 90);
			this.orderOrgDesignation.Name = "orderOrgDesignation";
			this.orderOrgDesignation.Size = new System.Drawing.Size(288, 20);
			this.orderOrgDesignation.TabIndex = 4;

			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(5, 93);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(33, 13);
			this.label13.TabIndex = 17;
			this.label13.Text = "Other";

			// 
			// resultTestOrgStreet
			// 
			this.resultTestOrgStreet.Location = new System.Drawing.Point(58, 64);
			this.resultTestOrgStreet.Name = "resultTestOrgStreet";
			this.resultTestOrgStreet.Size = new System.Drawing.Size(288, 20);
			this.resultTestOrgStreet.TabIndex = 3;

			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(5, 67);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(45, 13);
			this.label12.TabIndex = 15;
			this.label12.Text = "Address";

			// 
			// lblLabName
			// 
			this.lblLabName.AutoSize = true;
			this.lblLabName.Location = new System.Drawing.Point(5, 19);
			this.lblLabName.Name = "lblLabName";
			this.lblLabName.Size = new System.Drawing.Size(35, 13);
			this.lblLabName.TabIndex = 13;
			this.lblLabName.Text = "Name";

			// 
			// LabPerformingOrganizationForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(660, 257);
			this.Controls.Add(this.groupBox1);
			this.Name = "LabPerformingOrganizationForm";
			this.Text = "LabPerformingOrganization";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
