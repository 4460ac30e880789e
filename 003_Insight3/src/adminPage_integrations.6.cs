/*
 * Lays out the integration tabs and frame lab group, setting each control's position, size, text
 * and event handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.Xml.Xsl;
using normeto.opti.remidio;
using NORMETO_Interface;
using Google.Authenticator;
using System.Xml.Serialization;

namespace Insight3
{
    public partial class adminPage_integrations : Callaren.AdminUserControl
    {
        /// <summary>
        /// Only sets properties on existing fields, so the controls must already be created;
        /// several list views share one double-click handler and one key-up handler.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_integrations));
            this.abb_state.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abb_state.Location = new System.Drawing.Point(87, 225);
            this.abb_state.Name = "abb_state";
            this.abb_state.Size = new System.Drawing.Size(56, 24);
            this.abb_state.TabIndex = 10;
            //
            // label13
            //
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(7, 260);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(37, 14);
            this.label13.TabIndex = 149;
            this.label13.Text = "Phone";
            //
            // abb_customerid
            //
            this.abb_customerid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.abb_customerid.Location = new System.Drawing.Point(157, 280);
            this.abb_customerid.Name = "abb_customerid";
            this.abb_customerid.Size = new System.Drawing.Size(118, 20);
            this.abb_customerid.TabIndex = 13;
            //
            // button11
            //
            this.button11.Location = new System.Drawing.Point(9, 60);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(133, 23);
            this.button11.TabIndex = 2;
            this.button11.Text = "Update Catalog";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            this.button11.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button11_MouseDown);
            //
            // label14
            //
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(7, 173);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(58, 14);
            this.label14.TabIndex = 148;
            this.label14.Text = "Address 2";
            //
            // label15
            //
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(7, 126);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(34, 14);
            this.label15.TabIndex = 147;
            this.label15.Text = "Name";
            //
            // button12
            //
            this.button12.Location = new System.Drawing.Point(7, 97);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(133, 23);
            this.button12.TabIndex = 4;
            this.button12.Text = "Import From Company";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            //
            // tabPage10
            //
            this.tabPage10.AutoScroll = true;
            this.tabPage10.BackColor = System.Drawing.Color.White;
            this.tabPage10.Controls.Add(this.chkEdrVS);
            this.tabPage10.Controls.Add(this.edr_zip);
            this.tabPage10.Controls.Add(this.edrLoc);
            this.tabPage10.Controls.Add(this.label35);
            this.tabPage10.Controls.Add(this.edr_po_grp);
            this.tabPage10.Controls.Add(this.edr_name);
            this.tabPage10.Controls.Add(this.label36);
            this.tabPage10.Controls.Add(this.edr_phone);
            this.tabPage10.Controls.Add(this.label62);
            this.tabPage10.Controls.Add(this.edr_city);
            this.tabPage10.Controls.Add(this.edrTC);
            this.tabPage10.Controls.Add(this.label70);
            this.tabPage10.Controls.Add(this.edrLV);
            this.tabPage10.Controls.Add(this.edr_address2);
            this.tabPage10.Controls.Add(this.label71);
            this.tabPage10.Controls.Add(this.edr_address1);
            this.tabPage10.Controls.Add(this.label72);
            this.tabPage10.Controls.Add(this.edr_state);
            this.tabPage10.Controls.Add(this.label73);
            this.tabPage10.Controls.Add(this.edr_customerid);
            this.tabPage10.Controls.Add(this.label75);
            this.tabPage10.Controls.Add(this.label77);
            this.tabPage10.Controls.Add(this.button21);
            this.tabPage10.Controls.Add(this.label79);
            this.tabPage10.Controls.Add(this.edrInactive);
            this.tabPage10.Controls.Add(this.edrActive);
            this.tabPage10.Controls.Add(this.button23);
            this.tabPage10.Controls.Add(this.pictureBox9);
            this.tabPage10.Location = new System.Drawing.Point(4, 23);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage10.Size = new System.Drawing.Size(807, 95);
            this.tabPage10.TabIndex = 5;
            this.tabPage10.Text = "E-Dr";
            this.tabPage10.UseVisualStyleBackColor = true;
            //
            // chkEdrVS
            //
            this.chkEdrVS.AutoSize = true;
            this.chkEdrVS.Location = new System.Drawing.Point(152, 64);
            this.chkEdrVS.Name = "chkEdrVS";
            this.chkEdrVS.Size = new System.Drawing.Size(155, 18);
            this.chkEdrVS.TabIndex = 217;
            this.chkEdrVS.Text = "Use Vision Source Catalog";
            this.chkEdrVS.UseVisualStyleBackColor = true;
            //
            // edr_zip
            //
            this.edr_zip.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edr_zip.Location = new System.Drawing.Point(149, 226);
            this.edr_zip.Name = "edr_zip";
            this.edr_zip.Size = new System.Drawing.Size(218, 22);
            this.edr_zip.TabIndex = 202;
            //
            // edrLoc
            //
            this.edrLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.edrLoc.Location = new System.Drawing.Point(204, 98);
            this.edrLoc.Name = "edrLoc";
            this.edrLoc.Size = new System.Drawing.Size(168, 22);
            this.edrLoc.TabIndex = 196;
            this.edrLoc.Visible = false;
            this.edrLoc.SelectedIndexChanged += new System.EventHandler(this.edrloc_SelectedIndexChanged);
            //
            // label35
            //
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(147, 101);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(51, 14);
            this.label35.TabIndex = 216;
            this.label35.Text = "Location:";
            this.label35.Visible = false;
            //
            // edr_po_grp
            //
            this.edr_po_grp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.edr_po_grp.Location = new System.Drawing.Point(157, 306);
            this.edr_po_grp.Name = "edr_po_grp";
            this.edr_po_grp.Size = new System.Drawing.Size(118, 20);
            this.edr_po_grp.TabIndex = 205;
            //
            // edr_name
            //
            this.edr_name.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edr_name.Location = new System.Drawing.Point(88, 126);
            this.edr_name.MaxLength = 20;
            this.edr_name.Name = "edr_name";
            this.edr_name.Size = new System.Drawing.Size(279, 22);
            this.edr_name.TabIndex = 197;
            //
            // label36
            //
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(7, 309);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(110, 14);
            this.label36.TabIndex = 215;
            this.label36.Text = "Location # (0 if none)";
            //
            // edr_phone
            //
            this.edr_phone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edr_phone.HidePromptOnLeave = true;
            this.edr_phone.Location = new System.Drawing.Point(88, 255);
            this.edr_phone.Mask = "(999) 000-0000";
            this.edr_phone.Name = "edr_phone";
            this.edr_phone.Size = new System.Drawing.Size(279, 22);
            this.edr_phone.TabIndex = 203;
            //
            // label62
            //
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(7, 282);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(65, 14);
            this.label62.TabIndex = 214;
            this.label62.Text = "Customer ID";
            //
            // edr_city
            //
            this.edr_city.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edr_city.Location = new System.Drawing.Point(88, 197);
            this.edr_city.Name = "edr_city";
            this.edr_city.Size = new System.Drawing.Size(279, 24);
            this.edr_city.TabIndex = 200;
            //
            // edrTC
            //
            this.edrTC.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.edrTC.Location = new System.Drawing.Point(379, 99);
            this.edrTC.Name = "edrTC";
            this.edrTC.SelectedIndex = 0;
            this.edrTC.Size = new System.Drawing.Size(380, 20);
            this.edrTC.TabIndex = 206;
            this.edrTC.SelectedIndexChanged += new System.EventHandler(this.edrTC_SelectedIndexChanged);
            //
            // label70
            //
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(7, 154);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(58, 14);
            this.label70.TabIndex = 208;
            this.label70.Text = "Address 1";
            //
            // edrLV
            //
            this.edrLV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.edrLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader32,
            this.columnHeader33});
            this.edrLV.FullRowSelect = true;
            this.edrLV.HideSelection = false;
            this.edrLV.Location = new System.Drawing.Point(379, 124);
            this.edrLV.MaximumSize = new System.Drawing.Size(380, 409);
            this.edrLV.MinimumSize = new System.Drawing.Size(380, 202);
            this.edrLV.Name = "edrLV";
            this.edrLV.Size = new System.Drawing.Size(380, 409);
            this.edrLV.TabIndex = 207;
            this.edrLV.UseCompatibleStateImageBehavior = false;
            this.edrLV.View = System.Windows.Forms.View.Details;
            this.edrLV.DoubleClick += new System.EventHandler(this.addBillCode_DoubleClick);
            this.edrLV.KeyUp += new System.Windows.Forms.KeyEventHandler(this.clLV_KeyUp);
            //
            // columnHeader32
            //
            this.columnHeader32.Text = "Series";
            this.columnHeader32.Width = 178;
            //
            // columnHeader33
            //
            this.columnHeader33.Text = "Billing Code";
            this.columnHeader33.Width = 176;
            //
            // edr_address2
            //
            this.edr_address2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edr_address2.Location = new System.Drawing.Point(88, 173);
            this.edr_address2.Name = "edr_address2";
            this.edr_address2.Size = new System.Drawing.Size(279, 22);
            this.edr_address2.TabIndex = 199;
            //
            // label71
            //
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(7, 203);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(25, 14);
            this.label71.TabIndex = 209;
            this.label71.Text = "City";
            //
            // edr_address1
            //
            this.edr_address1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edr_address1.Location = new System.Drawing.Point(88, 149);
            this.edr_address1.Name = "edr_address1";
            this.edr_address1.Size = new System.Drawing.Size(279, 22);
            this.edr_address1.TabIndex = 198;
            //
            // label72
            //
            this.label72.Location = new System.Drawing.Point(7, 230);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(64, 16);
            this.label72.TabIndex = 210;
            this.label72.Text = "State/Zip";
            //
            // edr_state
            //
            this.edr_state.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edr_state.Location = new System.Drawing.Point(87, 225);
            this.edr_state.Name = "edr_state";
            this.edr_state.Size = new System.Drawing.Size(56, 24);
            this.edr_state.TabIndex = 201;
            //
            // label73
            //
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(7, 260);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(37, 14);
            this.label73.TabIndex = 213;
            this.label73.Text = "Phone";
            //
            // edr_customerid
            //
            this.edr_customerid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.edr_customerid.Location = new System.Drawing.Point(157, 280);
            this.edr_customerid.Name = "edr_customerid";
            this.edr_customerid.Size = new System.Drawing.Size(118, 20);
            this.edr_customerid.TabIndex = 204;
            //
            // label75
            //
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(7, 178);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(58, 14);
            this.label75.TabIndex = 212;
            this.label75.Text = "Address 2";
            //
            // label77
            //
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(7, 131);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(34, 14);
            this.label77.TabIndex = 211;
            this.label77.Text = "Name";
            //
            // button21
            //
            this.button21.Location = new System.Drawing.Point(7, 97);
            this.button21.Name = "button21";
            this.button21.Size = new System.Drawing.Size(133, 23);
            this.button21.TabIndex = 195;
            this.button21.Text = "Import From Company";
            this.button21.UseVisualStyleBackColor = true;
            this.button21.Click += new System.EventHandler(this.button21_Click);
            //
            // label79
            //
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(227, 6);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(134, 14);
            this.label79.TabIndex = 193;
            this.label79.Text = "Use E-Dr for CL Ordering?";
            //
            // edrInactive
            //
            this.edrInactive.AutoSize = true;
            this.edrInactive.Location = new System.Drawing.Point(308, 23);
            this.edrInactive.Name = "edrInactive";
            this.edrInactive.Size = new System.Drawing.Size(38, 18);
            this.edrInactive.TabIndex = 191;
            this.edrInactive.Text = "No";
            this.edrInactive.UseVisualStyleBackColor = true;
            //
            // edrActive
            //
            this.edrActive.AutoSize = true;
            this.edrActive.Checked = true;
            this.edrActive.Location = new System.Drawing.Point(249, 23);
            this.edrActive.Name = "edrActive";
            this.edrActive.Size = new System.Drawing.Size(44, 18);
            this.edrActive.TabIndex = 190;
            this.edrActive.TabStop = true;
            this.edrActive.Text = "Yes";
            this.edrActive.UseVisualStyleBackColor = true;
            this.edrActive.CheckedChanged += new System.EventHandler(this.edrActive_CheckedChanged);
            //
            // button23
            //
            this.button23.Location = new System.Drawing.Point(8, 60);
            this.button23.Name = "button23";
            this.button23.Size = new System.Drawing.Size(133, 23);
            this.button23.TabIndex = 192;
            this.button23.Text = "Update Catalog";
            this.button23.UseVisualStyleBackColor = true;
            this.button23.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button23_MouseDown);
            //
            // pictureBox9
            //
            this.pictureBox9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox9.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox9.Image")));
            this.pictureBox9.Location = new System.Drawing.Point(8, 6);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(213, 52);
            this.pictureBox9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox9.TabIndex = 194;
            this.pictureBox9.TabStop = false;
            //
            // tabPage3
            //
            this.tabPage3.AutoScroll = true;
            this.tabPage3.BackColor = System.Drawing.Color.White;
            this.tabPage3.Controls.Add(this.pictureBox15);
            this.tabPage3.Controls.Add(this.chkOGPVS);
            this.tabPage3.Controls.Add(this.ogpZip);
            this.tabPage3.Controls.Add(this.ogpEmail);
            this.tabPage3.Controls.Add(this.label27);
            this.tabPage3.Controls.Add(this.ogpShipTo);
            this.tabPage3.Controls.Add(this.ogpName);
            this.tabPage3.Controls.Add(this.label37);
            this.tabPage3.Controls.Add(this.ogpPhone);
            this.tabPage3.Controls.Add(this.ogpLoc);
            this.tabPage3.Controls.Add(this.label38);
            this.tabPage3.Controls.Add(this.label39);
            this.tabPage3.Controls.Add(this.ogpCity);
            this.tabPage3.Controls.Add(this.label40);
            this.tabPage3.Controls.Add(this.ogpAddr2);
            this.tabPage3.Controls.Add(this.textBox10);
            this.tabPage3.Controls.Add(this.label41);
            this.tabPage3.Controls.Add(this.label42);
            this.tabPage3.Controls.Add(this.ogpAddr1);
            this.tabPage3.Controls.Add(this.tabControl4);
            this.tabPage3.Controls.Add(this.label43);
            this.tabPage3.Controls.Add(this.listView5);
            this.tabPage3.Controls.Add(this.ogpState);
            this.tabPage3.Controls.Add(this.label44);
            this.tabPage3.Controls.Add(this.label45);
            this.tabPage3.Controls.Add(this.ogpCustomer);
            this.tabPage3.Controls.Add(this.ogInactive);
            this.tabPage3.Controls.Add(this.label46);
            this.tabPage3.Controls.Add(this.ogpActive);
            this.tabPage3.Controls.Add(this.button16);
            this.tabPage3.Controls.Add(this.label47);
            this.tabPage3.Controls.Add(this.button20);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(807, 90);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "OOGP";
            this.tabPage3.UseVisualStyleBackColor = true;
            //
            // pictureBox15
            //
            this.pictureBox15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox15.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox15.Image")));
            this.pictureBox15.Location = new System.Drawing.Point(3, 3);
            this.pictureBox15.Name = "pictureBox15";
            this.pictureBox15.Size = new System.Drawing.Size(213, 52);
            this.pictureBox15.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox15.TabIndex = 211;
            this.pictureBox15.TabStop = false;
            this.pictureBox15.DoubleClick += new System.EventHandler(this.pictureBox6_DoubleClick);
            //
            // chkOGPVS
            //
            this.chkOGPVS.AutoSize = true;
            this.chkOGPVS.Location = new System.Drawing.Point(152, 65);
            this.chkOGPVS.Name = "chkOGPVS";
            this.chkOGPVS.Size = new System.Drawing.Size(155, 18);
            this.chkOGPVS.TabIndex = 209;
            this.chkOGPVS.Text = "Use Vision Source Catalog";
            this.chkOGPVS.UseVisualStyleBackColor = true;
            //
            // ogpZip
            //
            this.ogpZip.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ogpZip.Location = new System.Drawing.Point(144, 226);
            this.ogpZip.Name = "ogpZip";
            this.ogpZip.Size = new System.Drawing.Size(218, 22);
            this.ogpZip.TabIndex = 208;
            //
            // ogpEmail
            //
            this.ogpEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ogpEmail.Location = new System.Drawing.Point(244, 304);
            this.ogpEmail.Name = "ogpEmail";
            this.ogpEmail.Size = new System.Drawing.Size(118, 20);
            this.ogpEmail.TabIndex = 206;
            //
            // label27
            //
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(201, 306);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(31, 14);
            this.label27.TabIndex = 207;
            this.label27.Text = "Email";
            //
            // ogpShipTo
            //
            this.ogpShipTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ogpShipTo.Location = new System.Drawing.Point(244, 281);
            this.ogpShipTo.Name = "ogpShipTo";
            this.ogpShipTo.Size = new System.Drawing.Size(118, 20);
            this.ogpShipTo.TabIndex = 204;
            //
            // ogpName
            //
            this.ogpName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ogpName.Location = new System.Drawing.Point(82, 123);
            this.ogpName.Name = "ogpName";
            this.ogpName.Size = new System.Drawing.Size(279, 22);
            this.ogpName.TabIndex = 176;
            //
            // label37
            //
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(201, 283);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(42, 14);
            this.label37.TabIndex = 205;
            this.label37.Text = "Ship To";
            //
            // ogpPhone
            //
            this.ogpPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ogpPhone.HidePromptOnLeave = true;
            this.ogpPhone.Location = new System.Drawing.Point(83, 253);
            this.ogpPhone.Mask = "(999) 000-0000";
            this.ogpPhone.Name = "ogpPhone";
            this.ogpPhone.Size = new System.Drawing.Size(279, 22);
            this.ogpPhone.TabIndex = 182;
            //
            // ogpLoc
            //
            this.ogpLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ogpLoc.Location = new System.Drawing.Point(206, 98);
            this.ogpLoc.Name = "ogpLoc";
            this.ogpLoc.Size = new System.Drawing.Size(168, 22);
            this.ogpLoc.TabIndex = 202;
            this.ogpLoc.Visible = false;
            this.ogpLoc.SelectedIndexChanged += new System.EventHandler(this.ogpLoc_SelectedIndexChanged);
            //
            // label38
            //
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(7, 285);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(72, 14);
            this.label38.TabIndex = 192;
            this.label38.Text = "Account Num";
            //
            // label39
            //
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(149, 101);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(51, 14);
            this.label39.TabIndex = 203;
            this.label39.Text = "Location:";
            this.label39.Visible = false;
            //
            // ogpCity
            //
            this.ogpCity.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ogpCity.Location = new System.Drawing.Point(83, 195);
            this.ogpCity.Name = "ogpCity";
            this.ogpCity.Size = new System.Drawing.Size(279, 24);
            this.ogpCity.TabIndex = 179;
            //
            // label40
            //
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(7, 148);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(58, 14);
            this.label40.TabIndex = 186;
            this.label40.Text = "Address 1";
            //
            // ogpAddr2
            //
            this.ogpAddr2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ogpAddr2.Location = new System.Drawing.Point(83, 171);
            this.ogpAddr2.Name = "ogpAddr2";
            this.ogpAddr2.Size = new System.Drawing.Size(279, 22);
            this.ogpAddr2.TabIndex = 178;
            //
            // textBox10
            //
            this.textBox10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.textBox10.Location = new System.Drawing.Point(83, 302);
            this.textBox10.Name = "textBox10";
            this.textBox10.PasswordChar = '*';
            this.textBox10.Size = new System.Drawing.Size(118, 20);
            this.textBox10.TabIndex = 198;
            this.textBox10.Visible = false;
            //
            // label41
            //
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(7, 203);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(25, 14);
            this.label41.TabIndex = 187;
            this.label41.Text = "City";
            //
            // label42
            //
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(7, 309);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(57, 14);
            this.label42.TabIndex = 199;
            this.label42.Text = "Password";
            this.label42.Visible = false;
            //
            // ogpAddr1
            //
            this.ogpAddr1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ogpAddr1.Location = new System.Drawing.Point(83, 147);
            this.ogpAddr1.Name = "ogpAddr1";
            this.ogpAddr1.Size = new System.Drawing.Size(279, 22);
            this.ogpAddr1.TabIndex = 177;
            //
            // tabControl4
            //
            this.tabControl4.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl4.Location = new System.Drawing.Point(390, 97);
            this.tabControl4.Name = "tabControl4";
            this.tabControl4.SelectedIndex = 0;
            this.tabControl4.Size = new System.Drawing.Size(380, 20);
            this.tabControl4.TabIndex = 197;
            this.tabControl4.SelectedIndexChanged += new System.EventHandler(this.tabControl4_SelectedIndexChanged);
            //
            // label43
            //
            this.label43.Location = new System.Drawing.Point(7, 231);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(64, 16);
            this.label43.TabIndex = 188;
            this.label43.Text = "State/Zip";
            //
            // listView5
            //
            this.listView5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.listView5.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader22,
            this.columnHeader23});
            this.listView5.FullRowSelect = true;
            this.listView5.HideSelection = false;
            this.listView5.Location = new System.Drawing.Point(390, 120);
            this.listView5.MaximumSize = new System.Drawing.Size(380, 409);
            this.listView5.MinimumSize = new System.Drawing.Size(380, 202);
            this.listView5.Name = "listView5";
            this.listView5.Size = new System.Drawing.Size(380, 409);
            this.listView5.TabIndex = 196;
            this.listView5.UseCompatibleStateImageBehavior = false;
            this.listView5.View = System.Windows.Forms.View.Details;
            this.listView5.DoubleClick += new System.EventHandler(this.addBillCode_DoubleClick);
            this.listView5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.clLV_KeyUp);
            //
            // columnHeader22
            //
            this.columnHeader22.Text = "Series";
            this.columnHeader22.Width = 178;
            //
            // columnHeader23
            //
            this.columnHeader23.Text = "Billing Code";
            this.columnHeader23.Width = 176;
            //
            // ogpState
            //
            this.ogpState.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ogpState.Location = new System.Drawing.Point(82, 225);
            this.ogpState.Name = "ogpState";
            this.ogpState.Size = new System.Drawing.Size(56, 24);
            this.ogpState.TabIndex = 180;
            //
            // label44
            //
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(7, 258);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(37, 14);
            this.label44.TabIndex = 191;
            this.label44.Text = "Phone";
            //
            // label45
            //
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(234, 6);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(143, 14);
            this.label45.TabIndex = 195;
            this.label45.Text = "Use OOGP for CL Ordering?";
            //
            // ogpCustomer
            //
            this.ogpCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ogpCustomer.Location = new System.Drawing.Point(82, 278);
            this.ogpCustomer.Name = "ogpCustomer";
            this.ogpCustomer.Size = new System.Drawing.Size(118, 20);
            this.ogpCustomer.TabIndex = 183;
            //
            // ogInactive
            //
            this.ogInactive.AutoSize = true;
            this.ogInactive.Checked = true;
            this.ogInactive.Location = new System.Drawing.Point(318, 26);
            this.ogInactive.Name = "ogInactive";
            this.ogInactive.Size = new System.Drawing.Size(38, 18);
            this.ogInactive.TabIndex = 194;
            this.ogInactive.TabStop = true;
            this.ogInactive.Text = "No";
            this.ogInactive.UseVisualStyleBackColor = true;
            //
            // label46
            //
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(7, 172);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(58, 14);
            this.label46.TabIndex = 190;
            this.label46.Text = "Address 2";
            //
            // ogpActive
            //
            this.ogpActive.AutoSize = true;
            this.ogpActive.Location = new System.Drawing.Point(256, 26);
            this.ogpActive.Name = "ogpActive";
            this.ogpActive.Size = new System.Drawing.Size(44, 18);
            this.ogpActive.TabIndex = 193;
            this.ogpActive.Text = "Yes";
            this.ogpActive.UseVisualStyleBackColor = true;
            //
            // button16
            //
            this.button16.Location = new System.Drawing.Point(7, 97);
            this.button16.Name = "button16";
            this.button16.Size = new System.Drawing.Size(133, 23);
            this.button16.TabIndex = 184;
            this.button16.Text = "Import From Company";
            this.button16.UseVisualStyleBackColor = true;
            this.button16.Click += new System.EventHandler(this.button16_Click);
            //
            // label47
            //
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(7, 128);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(34, 14);
            this.label47.TabIndex = 189;
            this.label47.Text = "Name";
            //
            // button20
            //
            this.button20.Location = new System.Drawing.Point(7, 60);
            this.button20.Name = "button20";
            this.button20.Size = new System.Drawing.Size(133, 23);
            this.button20.TabIndex = 175;
            this.button20.Text = "Update Catalog";
            this.button20.UseVisualStyleBackColor = true;
            this.button20.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button20_MouseDown);
            //
            // tabPage4
            //
            this.tabPage4.AutoScroll = true;
            this.tabPage4.BackColor = System.Drawing.Color.White;
            this.tabPage4.Controls.Add(this.chkWisVS);
            this.tabPage4.Controls.Add(this.wisZip);
            this.tabPage4.Controls.Add(this.wisEmail);
            this.tabPage4.Controls.Add(this.label49);
            this.tabPage4.Controls.Add(this.wisShipTo);
            this.tabPage4.Controls.Add(this.wisName);
            this.tabPage4.Controls.Add(this.label50);
            this.tabPage4.Controls.Add(this.wisPhone);
            this.tabPage4.Controls.Add(this.wisLoc);
            this.tabPage4.Controls.Add(this.label51);
            this.tabPage4.Controls.Add(this.label52);
            this.tabPage4.Controls.Add(this.wisCity);
            this.tabPage4.Controls.Add(this.label54);
            this.tabPage4.Controls.Add(this.wisAddr2);
            this.tabPage4.Controls.Add(this.wisPass);
            this.tabPage4.Controls.Add(this.label55);
            this.tabPage4.Controls.Add(this.label56);
            this.tabPage4.Controls.Add(this.wisAddr1);
            this.tabPage4.Controls.Add(this.wisTC);
            this.tabPage4.Controls.Add(this.label57);
            this.tabPage4.Controls.Add(this.pictureBox16);
            this.tabPage4.Controls.Add(this.wisLV);
            this.tabPage4.Controls.Add(this.wisState);
            this.tabPage4.Controls.Add(this.label58);
            this.tabPage4.Controls.Add(this.label59);
            this.tabPage4.Controls.Add(this.wisAcct);
            this.tabPage4.Controls.Add(this.wisInactive);
            this.tabPage4.Controls.Add(this.label60);
            this.tabPage4.Controls.Add(this.wisActive);
            this.tabPage4.Controls.Add(this.button13);
            this.tabPage4.Controls.Add(this.label61);
            this.tabPage4.Controls.Add(this.button14);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(807, 90);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Wis Vis";
            this.tabPage4.UseVisualStyleBackColor = true;
            //
            // chkWisVS
            //
            this.chkWisVS.AutoSize = true;
            this.chkWisVS.Location = new System.Drawing.Point(152, 63);
            this.chkWisVS.Name = "chkWisVS";
            this.chkWisVS.Size = new System.Drawing.Size(149, 18);
            this.chkWisVS.TabIndex = 236;
            this.chkWisVS.Text = "Use Private Label Catalog";
            this.chkWisVS.UseVisualStyleBackColor = true;
            //
            // wisZip
            //
            this.wisZip.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wisZip.Location = new System.Drawing.Point(144, 226);
            this.wisZip.Name = "wisZip";
            this.wisZip.Size = new System.Drawing.Size(218, 22);
            this.wisZip.TabIndex = 10;
            //
            // wisEmail
            //
            this.wisEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.wisEmail.Location = new System.Drawing.Point(244, 304);
            this.wisEmail.Name = "wisEmail";
            this.wisEmail.Size = new System.Drawing.Size(118, 20);
            this.wisEmail.TabIndex = 17;
            this.wisEmail.Visible = false;
            //
            // label49
            //
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(201, 306);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(31, 14);
            this.label49.TabIndex = 16;
            this.label49.Text = "Email";
            this.label49.Visible = false;
            //
            // wisShipTo
            //
            this.wisShipTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.wisShipTo.Location = new System.Drawing.Point(244, 281);
            this.wisShipTo.Name = "wisShipTo";
            this.wisShipTo.Size = new System.Drawing.Size(118, 20);
            this.wisShipTo.TabIndex = 14;
            //
            // wisName
            //
            this.wisName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wisName.Location = new System.Drawing.Point(82, 123);
            this.wisName.Name = "wisName";
            this.wisName.Size = new System.Drawing.Size(279, 22);
            this.wisName.TabIndex = 5;
            //
            // label50
            //
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(201, 283);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(42, 14);
            this.label50.TabIndex = 13;
            this.label50.Text = "Ship To";
            //
            // wisPhone
            //
            this.wisPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wisPhone.HidePromptOnLeave = true;
            this.wisPhone.Location = new System.Drawing.Point(83, 253);
            this.wisPhone.Mask = "(999) 000-0000";
            this.wisPhone.Name = "wisPhone";
            this.wisPhone.Size = new System.Drawing.Size(279, 22);
            this.wisPhone.TabIndex = 11;
            //
            // wisLoc
            //
            this.wisLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wisLoc.Location = new System.Drawing.Point(206, 98);
            this.wisLoc.Name = "wisLoc";
            this.wisLoc.Size = new System.Drawing.Size(168, 22);
            this.wisLoc.TabIndex = 4;
            this.wisLoc.Visible = false;
            this.wisLoc.SelectedIndexChanged += new System.EventHandler(this.wisLoc_SelectedIndexChanged);
            //
            // label51
            //
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(7, 285);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(72, 14);
            this.label51.TabIndex = 224;
            this.label51.Text = "Account Num";
            //
            // label52
            //
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(149, 101);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(51, 14);
            this.label52.TabIndex = 234;
            this.label52.Text = "Location:";
            this.label52.Visible = false;
            //
            // wisCity
            //
            this.wisCity.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wisCity.Location = new System.Drawing.Point(83, 195);
            this.wisCity.Name = "wisCity";
            this.wisCity.Size = new System.Drawing.Size(279, 24);
            this.wisCity.TabIndex = 8;
            //
            // label54
            //
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(7, 148);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(58, 14);
            this.label54.TabIndex = 218;
            this.label54.Text = "Address 1";
            //
            // wisAddr2
            //
            this.wisAddr2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wisAddr2.Location = new System.Drawing.Point(83, 171);
            this.wisAddr2.Name = "wisAddr2";
            this.wisAddr2.Size = new System.Drawing.Size(279, 22);
            this.wisAddr2.TabIndex = 7;
            //
            // wisPass
            //
            this.wisPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.wisPass.Location = new System.Drawing.Point(83, 302);
            this.wisPass.Name = "wisPass";
            this.wisPass.PasswordChar = '*';
            this.wisPass.Size = new System.Drawing.Size(118, 20);
            this.wisPass.TabIndex = 15;
            this.wisPass.Visible = false;
            //
            // label55
            //
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(7, 202);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(25, 14);
            this.label55.TabIndex = 219;
            this.label55.Text = "City";
            //
            // label56
            //
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(7, 309);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(57, 14);
            this.label56.TabIndex = 231;
            this.label56.Text = "Password";
            this.label56.Visible = false;
            //
            // wisAddr1
            //
            this.wisAddr1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wisAddr1.Location = new System.Drawing.Point(83, 147);
            this.wisAddr1.Name = "wisAddr1";
            this.wisAddr1.Size = new System.Drawing.Size(279, 22);
            this.wisAddr1.TabIndex = 6;
            //
            // wisTC
            //
            this.wisTC.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.wisTC.Location = new System.Drawing.Point(390, 97);
            this.wisTC.Name = "wisTC";
            this.wisTC.SelectedIndex = 0;
            this.wisTC.Size = new System.Drawing.Size(380, 20);
            this.wisTC.TabIndex = 18;
            this.wisTC.SelectedIndexChanged += new System.EventHandler(this.wisTC_SelectedIndexChanged);
            //
            // label57
            //
            this.label57.Location = new System.Drawing.Point(7, 231);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(64, 16);
            this.label57.TabIndex = 220;
            this.label57.Text = "State/Zip";
            //
            // pictureBox16
            //
            this.pictureBox16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox16.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox16.Image")));
            this.pictureBox16.Location = new System.Drawing.Point(3, 3);
            this.pictureBox16.Name = "pictureBox16";
            this.pictureBox16.Size = new System.Drawing.Size(213, 52);
            this.pictureBox16.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox16.TabIndex = 235;
            this.pictureBox16.TabStop = false;
            this.pictureBox16.DoubleClick += new System.EventHandler(this.pictureBox9_DoubleClick);
            //
            // wisLV
            //
            this.wisLV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.wisLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader26,
            this.columnHeader27});
            this.wisLV.FullRowSelect = true;
            this.wisLV.HideSelection = false;
            this.wisLV.Location = new System.Drawing.Point(390, 120);
            this.wisLV.MaximumSize = new System.Drawing.Size(380, 409);
            this.wisLV.MinimumSize = new System.Drawing.Size(380, 202);
            this.wisLV.Name = "wisLV";
            this.wisLV.Size = new System.Drawing.Size(380, 409);
            this.wisLV.TabIndex = 19;
            this.wisLV.UseCompatibleStateImageBehavior = false;
            this.wisLV.View = System.Windows.Forms.View.Details;
            this.wisLV.DoubleClick += new System.EventHandler(this.addBillCode_DoubleClick);
            this.wisLV.KeyUp += new System.Windows.Forms.KeyEventHandler(this.clLV_KeyUp);
            //
            // columnHeader26
            //
            this.columnHeader26.Text = "Series";
            this.columnHeader26.Width = 178;
            //
            // columnHeader27
            //
            this.columnHeader27.Text = "Billing Code";
            this.columnHeader27.Width = 176;
            //
            // wisState
            //
            this.wisState.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wisState.Location = new System.Drawing.Point(82, 225);
            this.wisState.Name = "wisState";
            this.wisState.Size = new System.Drawing.Size(56, 24);
            this.wisState.TabIndex = 9;
            //
            // label58
            //
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(7, 258);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(37, 14);
            this.label58.TabIndex = 223;
            this.label58.Text = "Phone";
            //
            // label59
            //
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(234, 6);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(150, 14);
            this.label59.TabIndex = 227;
            this.label59.Text = "Use Wis Vis for CL Ordering?";
            //
            // wisAcct
            //
            this.wisAcct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.wisAcct.Location = new System.Drawing.Point(82, 278);
            this.wisAcct.Name = "wisAcct";
            this.wisAcct.Size = new System.Drawing.Size(118, 20);
            this.wisAcct.TabIndex = 12;
            //
            // wisInactive
            //
            this.wisInactive.AutoSize = true;
            this.wisInactive.Checked = true;
            this.wisInactive.Location = new System.Drawing.Point(318, 26);
            this.wisInactive.Name = "wisInactive";
            this.wisInactive.Size = new System.Drawing.Size(38, 18);
            this.wisInactive.TabIndex = 1;
            this.wisInactive.TabStop = true;
            this.wisInactive.Text = "No";
            this.wisInactive.UseVisualStyleBackColor = true;
            //
            // label60
            //
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(7, 172);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(58, 14);
            this.label60.TabIndex = 222;
            this.label60.Text = "Address 2";
            //
            // wisActive
            //
            this.wisActive.AutoSize = true;
            this.wisActive.Location = new System.Drawing.Point(256, 26);
            this.wisActive.Name = "wisActive";
            this.wisActive.Size = new System.Drawing.Size(44, 18);
            this.wisActive.TabIndex = 0;
            this.wisActive.Text = "Yes";
            this.wisActive.UseVisualStyleBackColor = true;
            this.wisActive.CheckedChanged += new System.EventHandler(this.wisActive_CheckedChanged);
            //
            // button13
            //
            this.button13.Location = new System.Drawing.Point(7, 97);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(133, 23);
            this.button13.TabIndex = 3;
            this.button13.Text = "Import From Company";
            this.button13.UseVisualStyleBackColor = true;
            this.button13.Click += new System.EventHandler(this.button13_Click);
            //
            // label61
            //
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(7, 128);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(34, 14);
            this.label61.TabIndex = 221;
            this.label61.Text = "Name";
            //
            // button14
            //
            this.button14.Location = new System.Drawing.Point(7, 60);
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size(133, 23);
            this.button14.TabIndex = 2;
            this.button14.Text = "Update Catalog";
            this.button14.UseVisualStyleBackColor = true;
            this.button14.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button14_MouseDown);
            //
            // tabPage12
            //
            this.tabPage12.Controls.Add(this.clxCatalog2);
            this.tabPage12.Controls.Add(this.clxZip);
            this.tabPage12.Controls.Add(this.clxEmail);
            this.tabPage12.Controls.Add(this.label126);
            this.tabPage12.Controls.Add(this.clxShipTo);
            this.tabPage12.Controls.Add(this.clxName);
            this.tabPage12.Controls.Add(this.label127);
            this.tabPage12.Controls.Add(this.clxPhone);
            this.tabPage12.Controls.Add(this.clxLoc);
            this.tabPage12.Controls.Add(this.label128);
            this.tabPage12.Controls.Add(this.label129);
            this.tabPage12.Controls.Add(this.clxCity);
            this.tabPage12.Controls.Add(this.label130);
            this.tabPage12.Controls.Add(this.clxAddress2);
            this.tabPage12.Controls.Add(this.clxPassword);
            this.tabPage12.Controls.Add(this.label131);
            this.tabPage12.Controls.Add(this.label132);
            this.tabPage12.Controls.Add(this.clxAddress1);
            this.tabPage12.Controls.Add(this.clxTC);
            this.tabPage12.Controls.Add(this.label133);
            this.tabPage12.Controls.Add(this.pictureBox22);
            this.tabPage12.Controls.Add(this.clxLV);
            this.tabPage12.Controls.Add(this.clxState);
            this.tabPage12.Controls.Add(this.label134);
            this.tabPage12.Controls.Add(this.label135);
            this.tabPage12.Controls.Add(this.clxAcct);
            this.tabPage12.Controls.Add(this.clxInactive);
            this.tabPage12.Controls.Add(this.label136);
            this.tabPage12.Controls.Add(this.clxActive);
            this.tabPage12.Controls.Add(this.button51);
            this.tabPage12.Controls.Add(this.label137);
            this.tabPage12.Controls.Add(this.button52);
            this.tabPage12.Location = new System.Drawing.Point(4, 22);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage12.Size = new System.Drawing.Size(807, 90);
            this.tabPage12.TabIndex = 6;
            this.tabPage12.Text = "CLX";
            this.tabPage12.UseVisualStyleBackColor = true;
            //
            // clxCatalog2
            //
            this.clxCatalog2.AutoSize = true;
            this.clxCatalog2.Location = new System.Drawing.Point(152, 63);
            this.clxCatalog2.Name = "clxCatalog2";
            this.clxCatalog2.Size = new System.Drawing.Size(155, 18);
            this.clxCatalog2.TabIndex = 268;
            this.clxCatalog2.Text = "Use Vision Source Catalog";
            this.clxCatalog2.UseVisualStyleBackColor = true;
            this.clxCatalog2.Visible = false;
            //
            // clxZip
            //
            this.clxZip.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clxZip.Location = new System.Drawing.Point(144, 226);
            this.clxZip.Name = "clxZip";
            this.clxZip.Size = new System.Drawing.Size(218, 22);
            this.clxZip.TabIndex = 247;
            //
            // clxEmail
            //
            this.clxEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.clxEmail.Location = new System.Drawing.Point(244, 304);
            this.clxEmail.Name = "clxEmail";
            this.clxEmail.Size = new System.Drawing.Size(118, 20);
            this.clxEmail.TabIndex = 254;
            this.clxEmail.Visible = false;
            //
            // label126
            //
            this.label126.AutoSize = true;
            this.label126.Location = new System.Drawing.Point(201, 306);
            this.label126.Name = "label126";
            this.label126.Size = new System.Drawing.Size(31, 14);
            this.label126.TabIndex = 253;
            this.label126.Text = "Email";
            this.label126.Visible = false;
            //
            // clxShipTo
            //
            this.clxShipTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.clxShipTo.Location = new System.Drawing.Point(244, 281);
            this.clxShipTo.Name = "clxShipTo";
            this.clxShipTo.Size = new System.Drawing.Size(118, 20);
            this.clxShipTo.TabIndex = 251;
            //
            // clxName
            //
            this.clxName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clxName.Location = new System.Drawing.Point(82, 123);
            this.clxName.Name = "clxName";
            this.clxName.Size = new System.Drawing.Size(279, 22);
            this.clxName.TabIndex = 242;
            //
            // label127
            //
            this.label127.AutoSize = true;
            this.label127.Location = new System.Drawing.Point(201, 283);
            this.label127.Name = "label127";
            this.label127.Size = new System.Drawing.Size(37, 14);
            this.label127.TabIndex = 250;
            this.label127.Text = "Office";
            //
            // clxPhone
            //
            this.clxPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clxPhone.HidePromptOnLeave = true;
            this.clxPhone.Location = new System.Drawing.Point(83, 253);
            this.clxPhone.Mask = "(999) 000-0000";
            this.clxPhone.Name = "clxPhone";
            this.clxPhone.Size = new System.Drawing.Size(279, 22);
            this.clxPhone.TabIndex = 248;
            //
            // clxLoc
            //
            this.clxLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clxLoc.Location = new System.Drawing.Point(206, 98);
            this.clxLoc.Name = "clxLoc";
            this.clxLoc.Size = new System.Drawing.Size(168, 22);
            this.clxLoc.TabIndex = 241;
            this.clxLoc.Visible = false;
            this.clxLoc.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged_1);
            //
            // label128
            //
            this.label128.AutoSize = true;
            this.label128.Location = new System.Drawing.Point(7, 285);
            this.label128.Name = "label128";
            this.label128.Size = new System.Drawing.Size(45, 14);
            this.label128.TabIndex = 263;
            this.label128.Text = "Client ID";
            //
            // label129
            //
            this.label129.AutoSize = true;
            this.label129.Location = new System.Drawing.Point(149, 101);
            this.label129.Name = "label129";
            this.label129.Size = new System.Drawing.Size(51, 14);
            this.label129.TabIndex = 266;
            this.label129.Text = "Location:";
            this.label129.Visible = false;
            //
            // clxCity
            //
            this.clxCity.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clxCity.Location = new System.Drawing.Point(83, 195);
            this.clxCity.Name = "clxCity";
            this.clxCity.Size = new System.Drawing.Size(279, 24);
            this.clxCity.TabIndex = 245;
            //
            // label130
            //
            this.label130.AutoSize = true;
            this.label130.Location = new System.Drawing.Point(7, 148);
            this.label130.Name = "label130";
            this.label130.Size = new System.Drawing.Size(58, 14);
            this.label130.TabIndex = 257;
            this.label130.Text = "Address 1";
            //
            // clxAddress2
            //
            this.clxAddress2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clxAddress2.Location = new System.Drawing.Point(83, 171);
            this.clxAddress2.Name = "clxAddress2";
            this.clxAddress2.Size = new System.Drawing.Size(279, 22);
            this.clxAddress2.TabIndex = 244;
            //
            // clxPassword
            //
            this.clxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.clxPassword.Location = new System.Drawing.Point(83, 302);
            this.clxPassword.Name = "clxPassword";
            this.clxPassword.Size = new System.Drawing.Size(118, 20);
            this.clxPassword.TabIndex = 252;
            //
            // label131
            //
            this.label131.AutoSize = true;
            this.label131.Location = new System.Drawing.Point(7, 205);
            this.label131.Name = "label131";
            this.label131.Size = new System.Drawing.Size(25, 14);
            this.label131.TabIndex = 258;
            this.label131.Text = "City";
            //
            // label132
            //
            this.label132.AutoSize = true;
            this.label132.Location = new System.Drawing.Point(7, 309);
            this.label132.Name = "label132";
            this.label132.Size = new System.Drawing.Size(53, 14);
            this.label132.TabIndex = 265;
            this.label132.Text = "Employee";
            //
            // clxAddress1
            //
            this.clxAddress1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clxAddress1.Location = new System.Drawing.Point(83, 147);
            this.clxAddress1.Name = "clxAddress1";
            this.clxAddress1.Size = new System.Drawing.Size(279, 22);
            this.clxAddress1.TabIndex = 243;
            //
            // clxTC
            //
            this.clxTC.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.clxTC.Location = new System.Drawing.Point(390, 97);
            this.clxTC.Name = "clxTC";
            this.clxTC.SelectedIndex = 0;
            this.clxTC.Size = new System.Drawing.Size(380, 20);
            this.clxTC.TabIndex = 255;
            this.clxTC.SelectedIndexChanged += new System.EventHandler(this.clxTC_SelectedIndexChanged);
            //
            // label133
            //
            this.label133.Location = new System.Drawing.Point(7, 231);
            this.label133.Name = "label133";
            this.label133.Size = new System.Drawing.Size(64, 16);
            this.label133.TabIndex = 259;
            this.label133.Text = "State/Zip";
            //
            // pictureBox22
            //
            this.pictureBox22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox22.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox22.Image")));
            this.pictureBox22.Location = new System.Drawing.Point(3, 3);
            this.pictureBox22.Name = "pictureBox22";
            this.pictureBox22.Size = new System.Drawing.Size(213, 52);
            this.pictureBox22.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox22.TabIndex = 267;
            this.pictureBox22.TabStop = false;
            this.pictureBox22.DoubleClick += new System.EventHandler(this.pictureBox22_DoubleClick);
            //
            // clxLV
            //
            this.clxLV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.clxLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader37,
            this.columnHeader41});
            this.clxLV.FullRowSelect = true;
            this.clxLV.HideSelection = false;
            this.clxLV.Location = new System.Drawing.Point(390, 120);
            this.clxLV.MaximumSize = new System.Drawing.Size(380, 409);
            this.clxLV.MinimumSize = new System.Drawing.Size(380, 202);
            this.clxLV.Name = "clxLV";
            this.clxLV.Size = new System.Drawing.Size(380, 203);
            this.clxLV.TabIndex = 256;
            this.clxLV.UseCompatibleStateImageBehavior = false;
            this.clxLV.View = System.Windows.Forms.View.Details;
            this.clxLV.DoubleClick += new System.EventHandler(this.addBillCode_DoubleClick);
            this.clxLV.KeyUp += new System.Windows.Forms.KeyEventHandler(this.clLV_KeyUp);
            //
            // columnHeader37
            //
            this.columnHeader37.Text = "Series";
            this.columnHeader37.Width = 178;
            //
            // columnHeader41
            //
            this.columnHeader41.Text = "Billing Code";
            this.columnHeader41.Width = 176;
            //
            // clxState
            //
            this.clxState.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clxState.Location = new System.Drawing.Point(82, 225);
            this.clxState.Name = "clxState";
            this.clxState.Size = new System.Drawing.Size(56, 24);
            this.clxState.TabIndex = 246;
            //
            // label134
            //
            this.label134.AutoSize = true;
            this.label134.Location = new System.Drawing.Point(7, 258);
            this.label134.Name = "label134";
            this.label134.Size = new System.Drawing.Size(37, 14);
            this.label134.TabIndex = 262;
            this.label134.Text = "Phone";
            //
            // label135
            //
            this.label135.AutoSize = true;
            this.label135.Location = new System.Drawing.Point(234, 6);
            this.label135.Name = "label135";
            this.label135.Size = new System.Drawing.Size(133, 14);
            this.label135.TabIndex = 264;
            this.label135.Text = "Use CLX for CL Ordering?";
            //
            // clxAcct
            //
            this.clxAcct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.clxAcct.Location = new System.Drawing.Point(82, 278);
            this.clxAcct.Name = "clxAcct";
            this.clxAcct.Size = new System.Drawing.Size(118, 20);
            this.clxAcct.TabIndex = 249;
            //
            // clxInactive
            //
            this.clxInactive.AutoSize = true;
            this.clxInactive.Checked = true;
            this.clxInactive.Location = new System.Drawing.Point(318, 26);
            this.clxInactive.Name = "clxInactive";
            this.clxInactive.Size = new System.Drawing.Size(38, 18);
            this.clxInactive.TabIndex = 238;
            this.clxInactive.TabStop = true;
            this.clxInactive.Text = "No";
            this.clxInactive.UseVisualStyleBackColor = true;
            //
            // label136
            //
            this.label136.AutoSize = true;
            this.label136.Location = new System.Drawing.Point(7, 172);
            this.label136.Name = "label136";
            this.label136.Size = new System.Drawing.Size(58, 14);
            this.label136.TabIndex = 261;
            this.label136.Text = "Address 2";
            //
            // clxActive
            //
            this.clxActive.AutoSize = true;
            this.clxActive.Location = new System.Drawing.Point(256, 26);
            this.clxActive.Name = "clxActive";
            this.clxActive.Size = new System.Drawing.Size(44, 18);
            this.clxActive.TabIndex = 237;
            this.clxActive.Text = "Yes";
            this.clxActive.UseVisualStyleBackColor = true;
            //
            // button51
            //
            this.button51.Location = new System.Drawing.Point(7, 97);
            this.button51.Name = "button51";
            this.button51.Size = new System.Drawing.Size(133, 23);
            this.button51.TabIndex = 240;
            this.button51.Text = "Import From Company";
            this.button51.UseVisualStyleBackColor = true;
            this.button51.Click += new System.EventHandler(this.button51_Click);
            //
            // label137
            //
            this.label137.AutoSize = true;
            this.label137.Location = new System.Drawing.Point(7, 128);
            this.label137.Name = "label137";
            this.label137.Size = new System.Drawing.Size(34, 14);
            this.label137.TabIndex = 260;
            this.label137.Text = "Name";
            //
            // button52
            //
            this.button52.Location = new System.Drawing.Point(7, 60);
            this.button52.Name = "button52";
            this.button52.Size = new System.Drawing.Size(133, 23);
            this.button52.TabIndex = 239;
            this.button52.Text = "Update Catalog";
            this.button52.UseVisualStyleBackColor = true;
            this.button52.Click += new System.EventHandler(this.button52_Click);
            this.button52.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button52_MouseDown);
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.dviRemoGB);
            this.groupBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(7, 373);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(848, 176);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Frame Lab Ordering";
            //
            // dviRemoGB
            //
            this.dviRemoGB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dviRemoGB.Controls.Add(this.button19);
            this.dviRemoGB.Controls.Add(this.label63);
            this.dviRemoGB.Controls.Add(this.button55);
            this.dviRemoGB.Controls.Add(this.button54);
            this.dviRemoGB.Controls.Add(this.button18);
            this.dviRemoGB.Controls.Add(this.button7);
            this.dviRemoGB.Controls.Add(this.textBox5);
            this.dviRemoGB.Controls.Add(this.button9);
            this.dviRemoGB.Controls.Add(this.label11);
            this.dviRemoGB.Controls.Add(this.button2);
            this.dviRemoGB.Controls.Add(this.button1);
            this.dviRemoGB.Controls.Add(this.textBox3);
            this.dviRemoGB.Controls.Add(this.textBox1);
            this.dviRemoGB.Controls.Add(this.textBox2);
            this.dviRemoGB.Controls.Add(this.label1);
            this.dviRemoGB.Controls.Add(this.label2);
            this.dviRemoGB.Controls.Add(this.comboBox1);
            this.dviRemoGB.Controls.Add(this.label3);
            this.dviRemoGB.Controls.Add(this.label4);
            this.dviRemoGB.Controls.Add(this.tabControl1);
            this.dviRemoGB.Controls.Add(this.listView1);
            this.dviRemoGB.Controls.Add(this.chkDVIuseTint);
            this.dviRemoGB.Location = new System.Drawing.Point(6, 13);
            this.dviRemoGB.Name = "dviRemoGB";
            this.dviRemoGB.Size = new System.Drawing.Size(837, 151);
            this.dviRemoGB.TabIndex = 34;
            this.dviRemoGB.TabStop = false;
            this.dviRemoGB.Text = "DVI Remo";
            //
            // button19
            //
            this.button19.BackColor = System.Drawing.Color.Navy;
            this.button19.ForeColor = System.Drawing.Color.White;
            this.button19.Location = new System.Drawing.Point(253, 83);
            this.button19.Name = "button19";
            this.button19.Size = new System.Drawing.Size(61, 23);
            this.button19.TabIndex = 56;
            this.button19.Text = "Copy";
            this.button19.UseVisualStyleBackColor = false;
            this.button19.Click += new System.EventHandler(this.button19_Click);
            //
            // label63
            //
            this.label63.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(825, 8);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(13, 14);
            this.label63.TabIndex = 51;
            this.label63.Text = "+";
            this.label63.Visible = false;
            this.label63.Click += new System.EventHandler(this.label63_Click);
            //
            // button55
            //
            this.button55.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button55.Location = new System.Drawing.Point(320, 81);
            this.button55.Name = "button55";
            this.button55.Size = new System.Drawing.Size(63, 23);
            this.button55.TabIndex = 55;
            this.button55.Text = "Default";
            this.button55.UseVisualStyleBackColor = false;
            this.button55.Visible = false;
            this.button55.Click += new System.EventHandler(this.button55_Click);
            //
            // button54
            //
            this.button54.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button54.Location = new System.Drawing.Point(320, 125);
            this.button54.Name = "button54";
            this.button54.Size = new System.Drawing.Size(63, 23);
            this.button54.TabIndex = 54;
            this.button54.Text = "Remove";
            this.button54.UseVisualStyleBackColor = false;
        }
    }
}
