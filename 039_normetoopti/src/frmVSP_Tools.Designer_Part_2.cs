/*
 * Lays out the frame and additional-info controls, wires form events, then resumes the suspended
 * layouts.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace normeto.opti
{
    public partial class frmVSP_Tools : System.Windows.Forms.Form, NORMETO.VSP.Interface.IForm
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVSP_Tools));
            this.groupFrame.Controls.Add(this.comboFrameSource);
            this.groupFrame.Controls.Add(this.comboFrameManu);
            this.groupFrame.Controls.Add(this.comboBox17);
            this.groupFrame.Controls.Add(this.label57);
            this.groupFrame.Controls.Add(this.checkBox2);
            this.groupFrame.Controls.Add(this.txtFrameColor);
            this.groupFrame.Controls.Add(this.txtFrameName);
            this.groupFrame.Controls.Add(this.txtFrameCollection);
            this.groupFrame.Controls.Add(this.txtEDMeas);
            this.groupFrame.Controls.Add(this.txtBMeas);
            this.groupFrame.Controls.Add(this.txtAMeas);
            this.groupFrame.Controls.Add(this.txtTemple);
            this.groupFrame.Controls.Add(this.txtDbl);
            this.groupFrame.Controls.Add(this.txtEyeSize);
            this.groupFrame.Controls.Add(this.label58);
            this.groupFrame.Controls.Add(this.label59);
            this.groupFrame.Controls.Add(this.label60);
            this.groupFrame.Controls.Add(this.label61);
            this.groupFrame.Controls.Add(this.label62);
            this.groupFrame.Controls.Add(this.label63);
            this.groupFrame.Controls.Add(this.label64);
            this.groupFrame.Controls.Add(this.label65);
            this.groupFrame.Controls.Add(this.label66);
            this.groupFrame.Controls.Add(this.label67);
            this.groupFrame.Controls.Add(this.label68);
            this.groupFrame.Controls.Add(this.label69);
            this.groupFrame.Controls.Add(this.label70);
            this.groupFrame.Location = new System.Drawing.Point(12, 49);
            this.groupFrame.Name = "groupFrame";
            this.groupFrame.Size = new System.Drawing.Size(414, 322);
            this.groupFrame.TabIndex = 107;
            this.groupFrame.TabStop = false;
            this.groupFrame.Text = "Frame Details";
            this.groupFrame.Visible = false;
            // 
            // comboFrameShape
            // 
            this.comboFrameShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFrameShape.Location = new System.Drawing.Point(118, 197);
            this.comboFrameShape.Name = "comboFrameShape";
            this.comboFrameShape.Size = new System.Drawing.Size(216, 23);
            this.comboFrameShape.TabIndex = 105;
            // 
            // comboFrameType
            // 
            this.comboFrameType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFrameType.Location = new System.Drawing.Point(118, 173);
            this.comboFrameType.Name = "comboFrameType";
            this.comboFrameType.Size = new System.Drawing.Size(216, 23);
            this.comboFrameType.TabIndex = 104;
            // 
            // comboFrameSource
            // 
            this.comboFrameSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFrameSource.Location = new System.Drawing.Point(118, 54);
            this.comboFrameSource.Name = "comboFrameSource";
            this.comboFrameSource.Size = new System.Drawing.Size(216, 23);
            this.comboFrameSource.TabIndex = 103;
            // 
            // comboFrameManu
            // 
            this.comboFrameManu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFrameManu.Location = new System.Drawing.Point(118, 77);
            this.comboFrameManu.Name = "comboFrameManu";
            this.comboFrameManu.Size = new System.Drawing.Size(216, 23);
            this.comboFrameManu.TabIndex = 77;
            // 
            // comboBox17
            // 
            this.comboBox17.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox17.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox17.ItemHeight = 16;
            this.comboBox17.Location = new System.Drawing.Point(118, 28);
            this.comboBox17.Name = "comboBox17";
            this.comboBox17.Size = new System.Drawing.Size(216, 24);
            this.comboBox17.TabIndex = 74;
            // 
            // label57
            // 
            this.label57.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label57.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label57.Location = new System.Drawing.Point(6, 27);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(117, 23);
            this.label57.TabIndex = 102;
            this.label57.Text = "Frame Order:";
            // 
            // checkBox2
            // 
            this.checkBox2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox2.Location = new System.Drawing.Point(6, 270);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(128, 20);
            this.checkBox2.TabIndex = 101;
            this.checkBox2.Text = "Special Order";
            // 
            // txtFrameColor
            // 
            this.txtFrameColor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFrameColor.Location = new System.Drawing.Point(118, 149);
            this.txtFrameColor.Name = "txtFrameColor";
            this.txtFrameColor.Size = new System.Drawing.Size(216, 22);
            this.txtFrameColor.TabIndex = 82;
            // 
            // txtFrameName
            // 
            this.txtFrameName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFrameName.Location = new System.Drawing.Point(118, 125);
            this.txtFrameName.Name = "txtFrameName";
            this.txtFrameName.Size = new System.Drawing.Size(216, 22);
            this.txtFrameName.TabIndex = 81;
            // 
            // txtFrameCollection
            // 
            this.txtFrameCollection.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFrameCollection.Location = new System.Drawing.Point(118, 101);
            this.txtFrameCollection.Name = "txtFrameCollection";
            this.txtFrameCollection.Size = new System.Drawing.Size(216, 22);
            this.txtFrameCollection.TabIndex = 79;
            // 
            // txtEDMeas
            // 
            this.txtEDMeas.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEDMeas.Location = new System.Drawing.Point(294, 242);
            this.txtEDMeas.Name = "txtEDMeas";
            this.txtEDMeas.Size = new System.Drawing.Size(40, 22);
            this.txtEDMeas.TabIndex = 100;
            // 
            // txtBMeas
            // 
            this.txtBMeas.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBMeas.Location = new System.Drawing.Point(238, 242);
            this.txtBMeas.Name = "txtBMeas";
            this.txtBMeas.Size = new System.Drawing.Size(40, 22);
            this.txtBMeas.TabIndex = 99;
            // 
            // txtAMeas
            // 
            this.txtAMeas.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAMeas.Location = new System.Drawing.Point(182, 242);
            this.txtAMeas.Name = "txtAMeas";
            this.txtAMeas.Size = new System.Drawing.Size(40, 22);
            this.txtAMeas.TabIndex = 98;
            // 
            // txtTemple
            // 
            this.txtTemple.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTemple.Location = new System.Drawing.Point(118, 242);
            this.txtTemple.Name = "txtTemple";
            this.txtTemple.Size = new System.Drawing.Size(48, 22);
            this.txtTemple.TabIndex = 97;
            // 
            // txtDbl
            // 
            this.txtDbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDbl.Location = new System.Drawing.Point(62, 242);
            this.txtDbl.Name = "txtDbl";
            this.txtDbl.Size = new System.Drawing.Size(40, 22);
            this.txtDbl.TabIndex = 96;
            // 
            // txtEyeSize
            // 
            this.txtEyeSize.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEyeSize.Location = new System.Drawing.Point(6, 242);
            this.txtEyeSize.Name = "txtEyeSize";
            this.txtEyeSize.Size = new System.Drawing.Size(40, 22);
            this.txtEyeSize.TabIndex = 95;
            // 
            // label58
            // 
            this.label58.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label58.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label58.Location = new System.Drawing.Point(294, 226);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(40, 16);
            this.label58.TabIndex = 94;
            this.label58.Text = "ED";
            this.label58.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label59
            // 
            this.label59.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label59.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label59.Location = new System.Drawing.Point(238, 226);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(40, 16);
            this.label59.TabIndex = 93;
            this.label59.Text = "B";
            this.label59.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label60
            // 
            this.label60.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label60.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label60.Location = new System.Drawing.Point(182, 226);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(40, 16);
            this.label60.TabIndex = 92;
            this.label60.Text = "A";
            this.label60.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label61
            // 
            this.label61.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label61.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label61.Location = new System.Drawing.Point(118, 226);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(48, 16);
            this.label61.TabIndex = 91;
            this.label61.Text = "Tmpls";
            this.label61.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label62
            // 
            this.label62.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label62.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label62.Location = new System.Drawing.Point(62, 226);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(40, 16);
            this.label62.TabIndex = 90;
            this.label62.Text = "Dbl";
            this.label62.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label63
            // 
            this.label63.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label63.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label63.Location = new System.Drawing.Point(6, 226);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(40, 16);
            this.label63.TabIndex = 89;
            this.label63.Text = "Eye";
            this.label63.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label64
            // 
            this.label64.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label64.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label64.Location = new System.Drawing.Point(6, 195);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(101, 23);
            this.label64.TabIndex = 88;
            this.label64.Text = "Frame Shape:";
            // 
            // label65
            // 
            this.label65.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label65.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label65.Location = new System.Drawing.Point(6, 171);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(93, 23);
            this.label65.TabIndex = 87;
            this.label65.Text = "Frame Type:";
            // 
            // label66
            // 
            this.label66.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label66.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label66.Location = new System.Drawing.Point(6, 147);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(69, 23);
            this.label66.TabIndex = 85;
            this.label66.Text = "Color:";
            // 
            // label67
            // 
            this.label67.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label67.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label67.Location = new System.Drawing.Point(6, 123);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(85, 23);
            this.label67.TabIndex = 83;
            this.label67.Text = "Name:";
            // 
            // label68
            // 
            this.label68.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label68.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label68.Location = new System.Drawing.Point(6, 99);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(93, 23);
            this.label68.TabIndex = 80;
            this.label68.Text = "Collection:";
            // 
            // label69
            // 
            this.label69.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label69.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label69.Location = new System.Drawing.Point(6, 75);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(109, 23);
            this.label69.TabIndex = 76;
            this.label69.Text = "Manufacturer:";
            // 
            // label70
            // 
            this.label70.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label70.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label70.Location = new System.Drawing.Point(6, 51);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(109, 23);
            this.label70.TabIndex = 73;
            this.label70.Text = "Frame Source:";
            // 
            // checkFrame
            // 
            this.checkFrame.AutoSize = true;
            this.checkFrame.Location = new System.Drawing.Point(21, 26);
            this.checkFrame.Name = "checkFrame";
            this.checkFrame.Size = new System.Drawing.Size(105, 19);
            this.checkFrame.TabIndex = 105;
            this.checkFrame.Text = "Frame Service";
            this.checkFrame.UseVisualStyleBackColor = true;
            // 
            // tabAdditional
            // 
            this.tabAdditional.Controls.Add(this.groupBox11);
            this.tabAdditional.Controls.Add(this.groupBox10);
            this.tabAdditional.Controls.Add(this.groupOtherInsured);
            this.tabAdditional.Controls.Add(this.groupBox9);
            this.tabAdditional.Controls.Add(this.groupHospital);
            this.tabAdditional.Controls.Add(this.groupBox8);
            this.tabAdditional.Controls.Add(this.groupUnableToWork);
            this.tabAdditional.Controls.Add(this.groupBox7);
            this.tabAdditional.Location = new System.Drawing.Point(4, 31);
            this.tabAdditional.Name = "tabAdditional";
            this.tabAdditional.Size = new System.Drawing.Size(867, 437);
            this.tabAdditional.TabIndex = 5;
            this.tabAdditional.Text = "Add\'l Info";
            this.tabAdditional.UseVisualStyleBackColor = true;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.txtRepairReason);
            this.groupBox11.Controls.Add(this.label83);
            this.groupBox11.Controls.Add(this.checkRepair);
            this.groupBox11.Location = new System.Drawing.Point(13, 131);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(239, 79);
            this.groupBox11.TabIndex = 23;
            this.groupBox11.TabStop = false;
            // 
            // txtRepairReason
            // 
            this.txtRepairReason.Enabled = false;
            this.txtRepairReason.Location = new System.Drawing.Point(72, 42);
            this.txtRepairReason.Name = "txtRepairReason";
            this.txtRepairReason.Size = new System.Drawing.Size(118, 21);
            this.txtRepairReason.TabIndex = 9;
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Enabled = false;
            this.label83.Location = new System.Drawing.Point(16, 45);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(57, 15);
            this.label83.TabIndex = 8;
            this.label83.Text = "Reason: ";
            // 
            // checkRepair
            // 
            this.checkRepair.AutoSize = true;
            this.checkRepair.Location = new System.Drawing.Point(9, 0);
            this.checkRepair.Name = "checkRepair";
            this.checkRepair.Size = new System.Drawing.Size(161, 19);
            this.checkRepair.TabIndex = 7;
            this.checkRepair.Text = "Repair or Replacement?";
            this.checkRepair.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.dateCurrent);
            this.groupBox10.Controls.Add(this.label87);
            this.groupBox10.Controls.Add(this.label85);
            this.groupBox10.Controls.Add(this.checkSimilar);
            this.groupBox10.Controls.Add(this.checkRelatedIllness);
            this.groupBox10.Controls.Add(this.label86);
            this.groupBox10.Controls.Add(this.dateSimilar);
            this.groupBox10.Location = new System.Drawing.Point(258, 131);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(254, 167);
            this.groupBox10.TabIndex = 22;
            this.groupBox10.TabStop = false;
            // 
            // dateCurrent
            // 
            this.dateCurrent.Enabled = false;
            this.dateCurrent.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateCurrent.Location = new System.Drawing.Point(9, 57);
            this.dateCurrent.Name = "dateCurrent";
            this.dateCurrent.Size = new System.Drawing.Size(91, 21);
            this.dateCurrent.TabIndex = 11;
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.Enabled = false;
            this.label87.Location = new System.Drawing.Point(12, 118);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(36, 15);
            this.label87.TabIndex = 21;
            this.label87.Text = "Date:";
            // 
            // label85
            // 
            this.label85.AutoSize = true;
            this.label85.Enabled = false;
            this.label85.Location = new System.Drawing.Point(6, 41);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(93, 15);
            this.label85.TabIndex = 10;
            this.label85.Text = "Date of Current:";
            // 
            // checkSimilar
            // 
            this.checkSimilar.AutoSize = true;
            this.checkSimilar.Location = new System.Drawing.Point(15, 96);
            this.checkSimilar.Name = "checkSimilar";
            this.checkSimilar.Size = new System.Drawing.Size(162, 19);
            this.checkSimilar.TabIndex = 20;
            this.checkSimilar.Text = "Same or Similar Illness?";
            this.checkSimilar.UseVisualStyleBackColor = true;
            // 
            // checkRelatedIllness
            // 
            this.checkRelatedIllness.AutoSize = true;
            this.checkRelatedIllness.Location = new System.Drawing.Point(15, 20);
            this.checkRelatedIllness.Name = "checkRelatedIllness";
            this.checkRelatedIllness.Size = new System.Drawing.Size(227, 19);
            this.checkRelatedIllness.TabIndex = 19;
            this.checkRelatedIllness.Text = "Related to Illness, Injury, Pregnancy?";
            this.checkRelatedIllness.UseVisualStyleBackColor = true;
            // 
            // label86
            // 
            this.label86.Enabled = false;
            this.label86.Location = new System.Drawing.Point(106, 42);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(137, 51);
            this.label86.TabIndex = 12;
            this.label86.Text = "Illness (First Symptom) OR Injury (Accident) OR Pregnancy (LMP)";
            // 
            // dateSimilar
            // 
            this.dateSimilar.Enabled = false;
            this.dateSimilar.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateSimilar.Location = new System.Drawing.Point(15, 134);
            this.dateSimilar.Name = "dateSimilar";
            this.dateSimilar.Size = new System.Drawing.Size(92, 21);
            this.dateSimilar.TabIndex = 14;
            // 
            // groupOtherInsured
            // 
            this.groupOtherInsured.Controls.Add(this.dateOIDOB);
            this.groupOtherInsured.Controls.Add(this.label101);
            this.groupOtherInsured.Controls.Add(this.panel6);
            this.groupOtherInsured.Controls.Add(this.txtOIPlanName);
            this.groupOtherInsured.Controls.Add(this.label99);
            this.groupOtherInsured.Controls.Add(this.txtOIEmplName);
            this.groupOtherInsured.Controls.Add(this.label98);
            this.groupOtherInsured.Controls.Add(this.txtOIPolicyNum);
            this.groupOtherInsured.Controls.Add(this.label97);
            this.groupOtherInsured.Controls.Add(this.txtOIName);
            this.groupOtherInsured.Controls.Add(this.label96);
            this.groupOtherInsured.Location = new System.Drawing.Point(518, 131);
            this.groupOtherInsured.Name = "groupOtherInsured";
            this.groupOtherInsured.Size = new System.Drawing.Size(343, 167);
            this.groupOtherInsured.TabIndex = 18;
            this.groupOtherInsured.TabStop = false;
            this.groupOtherInsured.Text = "Other Insured Details";
            // 
            // dateOIDOB
            // 
            this.dateOIDOB.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateOIDOB.Location = new System.Drawing.Point(208, 85);
            this.dateOIDOB.Name = "dateOIDOB";
            this.dateOIDOB.Size = new System.Drawing.Size(96, 21);
            this.dateOIDOB.TabIndex = 10;
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(205, 67);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(33, 15);
            this.label101.TabIndex = 9;
            this.label101.Text = "DOB";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.radioButton2);
            this.panel6.Controls.Add(this.radioOIMale);
            this.panel6.Controls.Add(this.label100);
            this.panel6.Location = new System.Drawing.Point(205, 26);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(78, 40);
            this.panel6.TabIndex = 8;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(43, 16);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(32, 19);
            this.radioButton2.TabIndex = 2;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "F";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioOIMale
            // 
            this.radioOIMale.AutoSize = true;
            this.radioOIMale.Location = new System.Drawing.Point(3, 16);
            this.radioOIMale.Name = "radioOIMale";
            this.radioOIMale.Size = new System.Drawing.Size(34, 19);
            this.radioOIMale.TabIndex = 1;
            this.radioOIMale.TabStop = true;
            this.radioOIMale.Text = "M";
            this.radioOIMale.UseVisualStyleBackColor = true;
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Location = new System.Drawing.Point(3, 0);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(30, 15);
            this.label100.TabIndex = 0;
            this.label100.Text = "Sex:";
            // 
            // txtOIPlanName
            // 
            this.txtOIPlanName.Location = new System.Drawing.Point(6, 124);
            this.txtOIPlanName.Name = "txtOIPlanName";
            this.txtOIPlanName.Size = new System.Drawing.Size(129, 21);
            this.txtOIPlanName.TabIndex = 7;
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(6, 108);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(195, 15);
            this.label99.TabIndex = 6;
            this.label99.Text = "Insurance Plan or Program Name:";
            // 
            // txtOIEmplName
            // 
            this.txtOIEmplName.Location = new System.Drawing.Point(205, 124);
            this.txtOIEmplName.Name = "txtOIEmplName";
            this.txtOIEmplName.Size = new System.Drawing.Size(129, 21);
            this.txtOIEmplName.TabIndex = 5;
            // 
            // label98
            // 
            this.label98.AutoSize = true;
            this.label98.Location = new System.Drawing.Point(205, 108);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(149, 15);
            this.label98.TabIndex = 4;
            this.label98.Text = "Employer\'s/School Name:";
            // 
            // txtOIPolicyNum
            // 
            this.txtOIPolicyNum.Location = new System.Drawing.Point(6, 85);
            this.txtOIPolicyNum.Name = "txtOIPolicyNum";
            this.txtOIPolicyNum.Size = new System.Drawing.Size(129, 21);
            this.txtOIPolicyNum.TabIndex = 3;
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Location = new System.Drawing.Point(6, 69);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(141, 15);
            this.label97.TabIndex = 2;
            this.label97.Text = "Policy or Group Number:";
            // 
            // txtOIName
            // 
            this.txtOIName.Location = new System.Drawing.Point(6, 42);
            this.txtOIName.Name = "txtOIName";
            this.txtOIName.Size = new System.Drawing.Size(129, 21);
            this.txtOIName.TabIndex = 1;
            // 
            // label96
            // 
            this.label96.AutoSize = true;
            this.label96.Location = new System.Drawing.Point(6, 26);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(44, 15);
            this.label96.TabIndex = 0;
            this.label96.Text = "Name:";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.txtResubmitNum);
            this.groupBox9.Controls.Add(this.label94);
            this.groupBox9.Controls.Add(this.txtResubmitCode);
            this.groupBox9.Controls.Add(this.label95);
            this.groupBox9.Location = new System.Drawing.Point(13, 216);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(239, 82);
            this.groupBox9.TabIndex = 17;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Medicaid Resubmission";
            // 
            // txtResubmitNum
            // 
            this.txtResubmitNum.Location = new System.Drawing.Point(110, 37);
            this.txtResubmitNum.Name = "txtResubmitNum";
            this.txtResubmitNum.Size = new System.Drawing.Size(109, 21);
            this.txtResubmitNum.TabIndex = 3;
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Location = new System.Drawing.Point(110, 21);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(77, 15);
            this.label94.TabIndex = 2;
            this.label94.Text = "Ref Number:";
            // 
            // txtResubmitCode
            // 
            this.txtResubmitCode.Location = new System.Drawing.Point(6, 37);
            this.txtResubmitCode.Name = "txtResubmitCode";
            this.txtResubmitCode.Size = new System.Drawing.Size(71, 21);
            this.txtResubmitCode.TabIndex = 1;
            // 
            // label95
            // 
            this.label95.AutoSize = true;
            this.label95.Location = new System.Drawing.Point(6, 21);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(40, 15);
            this.label95.TabIndex = 0;
            this.label95.Text = "Code:";
            // 
            // groupHospital
            // 
            this.groupHospital.Controls.Add(this.dateHospitalTo);
            this.groupHospital.Controls.Add(this.label92);
            this.groupHospital.Controls.Add(this.dateHospitalFrom);
            this.groupHospital.Controls.Add(this.label93);
            this.groupHospital.Controls.Add(this.checkHospital);
            this.groupHospital.Location = new System.Drawing.Point(708, 12);
            this.groupHospital.Name = "groupHospital";
            this.groupHospital.Size = new System.Drawing.Size(153, 113);
            this.groupHospital.TabIndex = 16;
            this.groupHospital.TabStop = false;
            // 
            // dateHospitalTo
            // 
            this.dateHospitalTo.Enabled = false;
            this.dateHospitalTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateHospitalTo.Location = new System.Drawing.Point(29, 77);
            this.dateHospitalTo.Name = "dateHospitalTo";
            this.dateHospitalTo.Size = new System.Drawing.Size(93, 21);
            this.dateHospitalTo.TabIndex = 4;
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.Enabled = false;
            this.label92.Location = new System.Drawing.Point(29, 61);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(23, 15);
            this.label92.TabIndex = 3;
            this.label92.Text = "To:";
            // 
            // dateHospitalFrom
            // 
            this.dateHospitalFrom.Enabled = false;
            this.dateHospitalFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateHospitalFrom.Location = new System.Drawing.Point(29, 39);
            this.dateHospitalFrom.Name = "dateHospitalFrom";
            this.dateHospitalFrom.Size = new System.Drawing.Size(93, 21);
            this.dateHospitalFrom.TabIndex = 2;
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Enabled = false;
            this.label93.Location = new System.Drawing.Point(29, 23);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(39, 15);
            this.label93.TabIndex = 1;
            this.label93.Text = "From:";
            // 
            // checkHospital
            // 
            this.checkHospital.AutoSize = true;
            this.checkHospital.Location = new System.Drawing.Point(15, 0);
            this.checkHospital.Name = "checkHospital";
            this.checkHospital.Size = new System.Drawing.Size(142, 19);
            this.checkHospital.TabIndex = 0;
            this.checkHospital.Text = "Patient Hospitalized?";
            this.checkHospital.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.txtReferNPI);
            this.groupBox8.Controls.Add(this.label91);
            this.groupBox8.Controls.Add(this.txtReferDoctor);
            this.groupBox8.Controls.Add(this.label90);
            this.groupBox8.Location = new System.Drawing.Point(518, 12);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(184, 113);
            this.groupBox8.TabIndex = 16;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Physician Referral";
            // 
            // txtReferNPI
            // 
            this.txtReferNPI.Location = new System.Drawing.Point(6, 76);
            this.txtReferNPI.Name = "txtReferNPI";
            this.txtReferNPI.Size = new System.Drawing.Size(138, 21);
            this.txtReferNPI.TabIndex = 3;
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(6, 60);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(30, 15);
            this.label91.TabIndex = 2;
            this.label91.Text = "NPI:";
            // 
            // txtReferDoctor
            // 
            this.txtReferDoctor.Location = new System.Drawing.Point(6, 37);
            this.txtReferDoctor.Name = "txtReferDoctor";
            this.txtReferDoctor.Size = new System.Drawing.Size(138, 21);
            this.txtReferDoctor.TabIndex = 1;
            // 
            // label90
            // 
            this.label90.AutoSize = true;
            this.label90.Location = new System.Drawing.Point(6, 21);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(44, 15);
            this.label90.TabIndex = 0;
            this.label90.Text = "Name:";
            // 
            // groupUnableToWork
            // 
            this.groupUnableToWork.Controls.Add(this.comboDisability);
            this.groupUnableToWork.Controls.Add(this.label102);
            this.groupUnableToWork.Controls.Add(this.dateWorkTo);
            this.groupUnableToWork.Controls.Add(this.label89);
            this.groupUnableToWork.Controls.Add(this.dateWorkFrom);
            this.groupUnableToWork.Controls.Add(this.label88);
            this.groupUnableToWork.Controls.Add(this.checkWork);
            this.groupUnableToWork.Location = new System.Drawing.Point(206, 12);
            this.groupUnableToWork.Name = "groupUnableToWork";
            this.groupUnableToWork.Size = new System.Drawing.Size(306, 113);
            this.groupUnableToWork.TabIndex = 15;
            this.groupUnableToWork.TabStop = false;
            // 
            // comboDisability
            // 
            this.comboDisability.Enabled = false;
            this.comboDisability.FormattingEnabled = true;
            this.comboDisability.Items.AddRange(new object[] {
            "Short Term",
            "Long Term",
            "Permanent/Total",
            "None"});
            this.comboDisability.Location = new System.Drawing.Point(157, 55);
            this.comboDisability.Name = "comboDisability";
            this.comboDisability.Size = new System.Drawing.Size(126, 23);
            this.comboDisability.TabIndex = 6;
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Enabled = false;
            this.label102.Location = new System.Drawing.Point(154, 39);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(88, 15);
            this.label102.TabIndex = 5;
            this.label102.Text = "Disability Type:";
            // 
            // dateWorkTo
            // 
            this.dateWorkTo.Enabled = false;
            this.dateWorkTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateWorkTo.Location = new System.Drawing.Point(6, 77);
            this.dateWorkTo.Name = "dateWorkTo";
            this.dateWorkTo.Size = new System.Drawing.Size(93, 21);
            this.dateWorkTo.TabIndex = 4;
            // 
            // label89
            // 
            this.label89.AutoSize = true;
            this.label89.Enabled = false;
            this.label89.Location = new System.Drawing.Point(6, 61);
            this.label89.Name = "label89";
            this.label89.Size = new System.Drawing.Size(23, 15);
            this.label89.TabIndex = 3;
            this.label89.Text = "To:";
            // 
            // dateWorkFrom
            // 
            this.dateWorkFrom.Enabled = false;
            this.dateWorkFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateWorkFrom.Location = new System.Drawing.Point(6, 39);
            this.dateWorkFrom.Name = "dateWorkFrom";
            this.dateWorkFrom.Size = new System.Drawing.Size(93, 21);
            this.dateWorkFrom.TabIndex = 2;
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Enabled = false;
            this.label88.Location = new System.Drawing.Point(6, 23);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(39, 15);
            this.label88.TabIndex = 1;
            this.label88.Text = "From:";
            // 
            // checkWork
            // 
            this.checkWork.AutoSize = true;
            this.checkWork.Location = new System.Drawing.Point(15, 0);
            this.checkWork.Name = "checkWork";
            this.checkWork.Size = new System.Drawing.Size(151, 19);
            this.checkWork.TabIndex = 0;
            this.checkWork.Text = "Patient Unable to Work";
            this.checkWork.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.radioRelatedNone);
            this.groupBox7.Controls.Add(this.comboBox1);
            this.groupBox7.Controls.Add(this.radioRelatedAuto);
            this.groupBox7.Controls.Add(this.label84);
            this.groupBox7.Controls.Add(this.radioRelatedEmpl);
            this.groupBox7.Controls.Add(this.radioRelatedOther);
            this.groupBox7.Location = new System.Drawing.Point(13, 12);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(187, 113);
            this.groupBox7.TabIndex = 6;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Patient Condition Related To:";
            // 
            // radioRelatedNone
            // 
            this.radioRelatedNone.AutoSize = true;
            this.radioRelatedNone.Checked = true;
            this.radioRelatedNone.Location = new System.Drawing.Point(6, 19);
            this.radioRelatedNone.Name = "radioRelatedNone";
            this.radioRelatedNone.Size = new System.Drawing.Size(55, 19);
            this.radioRelatedNone.TabIndex = 0;
            this.radioRelatedNone.TabStop = true;
            this.radioRelatedNone.Text = "None";
            this.radioRelatedNone.UseVisualStyleBackColor = true;
            // 
            // comboBox1
            // 
            this.comboBox1.Enabled = false;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(123, 58);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(54, 23);
            this.comboBox1.TabIndex = 5;
            // 
            // radioRelatedAuto
            // 
            this.radioRelatedAuto.AutoSize = true;
            this.radioRelatedAuto.Location = new System.Drawing.Point(6, 65);
            this.radioRelatedAuto.Name = "radioRelatedAuto";
            this.radioRelatedAuto.Size = new System.Drawing.Size(97, 19);
            this.radioRelatedAuto.TabIndex = 2;
            this.radioRelatedAuto.Text = "Auto Accident";
            this.radioRelatedAuto.UseVisualStyleBackColor = true;
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Enabled = false;
            this.label84.Location = new System.Drawing.Point(133, 42);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(38, 15);
            this.label84.TabIndex = 4;
            this.label84.Text = "State:";
            // 
            // radioRelatedEmpl
            // 
            this.radioRelatedEmpl.AutoSize = true;
            this.radioRelatedEmpl.Location = new System.Drawing.Point(6, 42);
            this.radioRelatedEmpl.Name = "radioRelatedEmpl";
            this.radioRelatedEmpl.Size = new System.Drawing.Size(94, 19);
            this.radioRelatedEmpl.TabIndex = 1;
            this.radioRelatedEmpl.Text = "Employment";
            this.radioRelatedEmpl.UseVisualStyleBackColor = true;
            // 
            // radioRelatedOther
            // 
            this.radioRelatedOther.AutoSize = true;
            this.radioRelatedOther.Location = new System.Drawing.Point(6, 88);
            this.radioRelatedOther.Name = "radioRelatedOther";
            this.radioRelatedOther.Size = new System.Drawing.Size(103, 19);
            this.radioRelatedOther.TabIndex = 3;
            this.radioRelatedOther.Text = "Other Accident";
            this.radioRelatedOther.UseVisualStyleBackColor = true;
            // 
            // txtAuthorizationId
            // 
            this.txtAuthorizationId.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtAuthorizationId.Location = new System.Drawing.Point(318, 102);
            this.txtAuthorizationId.Name = "txtAuthorizationId";
            this.txtAuthorizationId.Size = new System.Drawing.Size(132, 22);
            this.txtAuthorizationId.TabIndex = 53;
            // 
            // lblAuthrizationId
            // 
            this.lblAuthrizationId.AutoSize = true;
            this.lblAuthrizationId.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblAuthrizationId.Location = new System.Drawing.Point(182, 105);
            this.lblAuthrizationId.Name = "lblAuthrizationId";
            this.lblAuthrizationId.Size = new System.Drawing.Size(118, 16);
            this.lblAuthrizationId.TabIndex = 52;
            this.lblAuthrizationId.Text = "Authorization ID :";
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.cmbLocation.Location = new System.Drawing.Point(422, 17);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(239, 21);
            this.cmbLocation.TabIndex = 531;
            this.cmbLocation.Visible = false;
            this.cmbLocation.SelectedIndexChanged += new System.EventHandler(this.cmbLocation_SelectedIndexChanged);
            // 
            // lblLoc
            // 
            this.lblLoc.AutoSize = true;
            this.lblLoc.Location = new System.Drawing.Point(420, 2);
            this.lblLoc.Name = "lblLoc";
            this.lblLoc.Size = new System.Drawing.Size(51, 13);
            this.lblLoc.TabIndex = 532;
            this.lblLoc.Text = "Location:";
            this.lblLoc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLoc.Visible = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(908, 548);
            this.Controls.Add(this.label118);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.comboDoc);
            this.Controls.Add(this.label117);
            this.Controls.Add(this.lblLoc);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmVSP_Tools";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VSP Information";
            this.Load += new System.EventHandler(this.frmVSP_Tools_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabMemberInfo.ResumeLayout(false);
            this.tabMemberInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgDependents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgMemberInfo)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.tabEligibility.ResumeLayout(false);
            this.tabEligibility.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgServices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgEligibility)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grvMember)).EndInit();
            this.tabGetAuth.ResumeLayout(false);
            this.tabGetAuth.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgAuthorization)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid2)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.grbRequestType.ResumeLayout(false);
            this.grbRequestType.PerformLayout();
            this.grbAuthExisting.ResumeLayout(false);
            this.grbAuthExisting.PerformLayout();
            this.grbGetAuthorization.ResumeLayout(false);
            this.grbGetAuthorization.PerformLayout();
            this.grbRemoveAuth.ResumeLayout(false);
            this.grbRemoveAuth.PerformLayout();
            this.tabStatus.ResumeLayout(false);
            this.tabStatus.PerformLayout();
            this.tabClaimOrder.ResumeLayout(false);
            this.tabClaimOrder.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tabPatient.ResumeLayout(false);
            this.groupInsured.ResumeLayout(false);
            this.groupInsured.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.groupPatient.ResumeLayout(false);
            this.groupPatient.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabDiagnosis.ResumeLayout(false);
            this.tabDiagnosis.PerformLayout();
            this.groupProServ.ResumeLayout(false);
            this.groupProServ.PerformLayout();
            this.groupDiagnosis.ResumeLayout(false);
            this.groupDiagnosis.PerformLayout();
            this.tabPrescription.ResumeLayout(false);
            this.tabPrescription.PerformLayout();
            this.tcSP.ResumeLayout(false);
            this.tabLens.ResumeLayout(false);
            this.tabLens.PerformLayout();
            this.groupLens.ResumeLayout(false);
            this.groupLens.PerformLayout();
            this.tabFrameContacts.ResumeLayout(false);
            this.tabFrameContacts.PerformLayout();
            this.groupContacts.ResumeLayout(false);
            this.groupContacts.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.groupFrame.ResumeLayout(false);
            this.groupFrame.PerformLayout();
            this.tabAdditional.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupOtherInsured.ResumeLayout(false);
            this.groupOtherInsured.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupHospital.ResumeLayout(false);
            this.groupHospital.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupUnableToWork.ResumeLayout(false);
            this.groupUnableToWork.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
