/*
 * Sets position, size, tab order and text for procedure rows, diagnosis, prescription, lens and
 * contact controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using NORMETO.VSP.Interface;

namespace normeto.opti
{
    public partial class frmVSP_Tools : Form, IForm
    {
        private void InitializeComponentPart3()
        {
            this.comboPOS5.TabIndex = 51;
            // 
            // dtpServiceToDate5
            // 
            this.dtpServiceToDate5.Format = DateTimePickerFormat.Short;
            this.dtpServiceToDate5.Location = new System.Drawing.Point(118, 153);
            this.dtpServiceToDate5.Name = "dtpServiceToDate5";
            this.dtpServiceToDate5.Size = new System.Drawing.Size(83, 21);
            this.dtpServiceToDate5.TabIndex = 50;
            // 
            // dtpServiceFromDate5
            // 
            this.dtpServiceFromDate5.Format = DateTimePickerFormat.Short;
            this.dtpServiceFromDate5.Location = new System.Drawing.Point(29, 153);
            this.dtpServiceFromDate5.Name = "dtpServiceFromDate5";
            this.dtpServiceFromDate5.Size = new System.Drawing.Size(83, 21);
            this.dtpServiceFromDate5.TabIndex = 49;
            // 
            // labelProc5
            // 
            this.labelProc5.AutoSize = true;
            this.labelProc5.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProc5.Location = new System.Drawing.Point(7, 154);
            this.labelProc5.Name = "labelProc5";
            this.labelProc5.Size = new System.Drawing.Size(16, 18);
            this.labelProc5.TabIndex = 65;
            this.labelProc5.Text = "5";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(588, 130);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(14, 15);
            this.label44.TabIndex = 64;
            this.label44.Text = "$";
            // 
            // checkEPSDT4
            // 
            this.checkEPSDT4.AutoSize = true;
            this.checkEPSDT4.Location = new System.Drawing.Point(759, 129);
            this.checkEPSDT4.Name = "checkEPSDT4";
            this.checkEPSDT4.Size = new System.Drawing.Size(15, 14);
            this.checkEPSDT4.TabIndex = 48;
            this.checkEPSDT4.UseVisualStyleBackColor = true;
            // 
            // checkEMG4
            // 
            this.checkEMG4.AutoSize = true;
            this.checkEMG4.Location = new System.Drawing.Point(269, 129);
            this.checkEMG4.Name = "checkEMG4";
            this.checkEMG4.Size = new System.Drawing.Size(15, 14);
            this.checkEMG4.TabIndex = 40;
            this.checkEMG4.UseVisualStyleBackColor = true;
            // 
            // txtUnits4
            // 
            this.txtUnits4.Location = new System.Drawing.Point(678, 126);
            this.txtUnits4.Name = "txtUnits4";
            this.txtUnits4.Size = new System.Drawing.Size(66, 21);
            this.txtUnits4.TabIndex = 47;
            // 
            // txtCharges4
            // 
            this.txtCharges4.Location = new System.Drawing.Point(601, 126);
            this.txtCharges4.Name = "txtCharges4";
            this.txtCharges4.Size = new System.Drawing.Size(66, 21);
            this.txtCharges4.TabIndex = 46;
            // 
            // txtDiagCode2_4
            // 
            this.txtDiagCode2_4.Location = new System.Drawing.Point(498, 126);
            this.txtDiagCode2_4.Name = "txtDiagCode2_4";
            this.txtDiagCode2_4.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode2_4.TabIndex = 43;
            // 
            // txtDiagCode3_4
            // 
            this.txtDiagCode3_4.Location = new System.Drawing.Point(526, 126);
            this.txtDiagCode3_4.Name = "txtDiagCode3_4";
            this.txtDiagCode3_4.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode3_4.TabIndex = 44;
            // 
            // txtDiagCode4_4
            // 
            this.txtDiagCode4_4.Location = new System.Drawing.Point(554, 126);
            this.txtDiagCode4_4.Name = "txtDiagCode4_4";
            this.txtDiagCode4_4.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode4_4.TabIndex = 45;
            // 
            // txtDiagCode1_4
            // 
            this.txtDiagCode1_4.Location = new System.Drawing.Point(470, 126);
            this.txtDiagCode1_4.Name = "txtDiagCode1_4";
            this.txtDiagCode1_4.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode1_4.TabIndex = 42;
            // 
            // comboProcedure4
            // 
            this.comboProcedure4.FormattingEnabled = true;
            this.comboProcedure4.Location = new System.Drawing.Point(294, 126);
            this.comboProcedure4.Name = "comboProcedure4";
            this.comboProcedure4.Size = new System.Drawing.Size(95, 23);
            this.comboProcedure4.TabIndex = 41;
            // 
            // comboPOS4
            // 
            this.comboPOS4.FormattingEnabled = true;
            this.comboPOS4.Location = new System.Drawing.Point(207, 126);
            this.comboPOS4.Name = "comboPOS4";
            this.comboPOS4.Size = new System.Drawing.Size(49, 23);
            this.comboPOS4.TabIndex = 39;
            // 
            // dtpServiceToDate4
            // 
            this.dtpServiceToDate4.Format = DateTimePickerFormat.Short;
            this.dtpServiceToDate4.Location = new System.Drawing.Point(118, 126);
            this.dtpServiceToDate4.Name = "dtpServiceToDate4";
            this.dtpServiceToDate4.Size = new System.Drawing.Size(83, 21);
            this.dtpServiceToDate4.TabIndex = 38;
            // 
            // dtpServiceFromDate4
            // 
            this.dtpServiceFromDate4.Format = DateTimePickerFormat.Short;
            this.dtpServiceFromDate4.Location = new System.Drawing.Point(29, 126);
            this.dtpServiceFromDate4.Name = "dtpServiceFromDate4";
            this.dtpServiceFromDate4.Size = new System.Drawing.Size(83, 21);
            this.dtpServiceFromDate4.TabIndex = 37;
            // 
            // labelProc4
            // 
            this.labelProc4.AutoSize = true;
            this.labelProc4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProc4.Location = new System.Drawing.Point(7, 127);
            this.labelProc4.Name = "labelProc4";
            this.labelProc4.Size = new System.Drawing.Size(16, 18);
            this.labelProc4.TabIndex = 51;
            this.labelProc4.Text = "4";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(588, 103);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(14, 15);
            this.label42.TabIndex = 50;
            this.label42.Text = "$";
            // 
            // checkEPSDT3
            // 
            this.checkEPSDT3.AutoSize = true;
            this.checkEPSDT3.Location = new System.Drawing.Point(759, 102);
            this.checkEPSDT3.Name = "checkEPSDT3";
            this.checkEPSDT3.Size = new System.Drawing.Size(15, 14);
            this.checkEPSDT3.TabIndex = 36;
            this.checkEPSDT3.UseVisualStyleBackColor = true;
            // 
            // checkEMG3
            // 
            this.checkEMG3.AutoSize = true;
            this.checkEMG3.Location = new System.Drawing.Point(269, 102);
            this.checkEMG3.Name = "checkEMG3";
            this.checkEMG3.Size = new System.Drawing.Size(15, 14);
            this.checkEMG3.TabIndex = 28;
            this.checkEMG3.UseVisualStyleBackColor = true;
            // 
            // txtUnits3
            // 
            this.txtUnits3.Location = new System.Drawing.Point(678, 99);
            this.txtUnits3.Name = "txtUnits3";
            this.txtUnits3.Size = new System.Drawing.Size(66, 21);
            this.txtUnits3.TabIndex = 35;
            // 
            // txtCharges3
            // 
            this.txtCharges3.Location = new System.Drawing.Point(601, 99);
            this.txtCharges3.Name = "txtCharges3";
            this.txtCharges3.Size = new System.Drawing.Size(66, 21);
            this.txtCharges3.TabIndex = 34;
            // 
            // txtDiagCode2_3
            // 
            this.txtDiagCode2_3.Location = new System.Drawing.Point(498, 99);
            this.txtDiagCode2_3.Name = "txtDiagCode2_3";
            this.txtDiagCode2_3.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode2_3.TabIndex = 31;
            // 
            // txtDiagCode3_3
            // 
            this.txtDiagCode3_3.Location = new System.Drawing.Point(526, 99);
            this.txtDiagCode3_3.Name = "txtDiagCode3_3";
            this.txtDiagCode3_3.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode3_3.TabIndex = 32;
            // 
            // txtDiagCode4_3
            // 
            this.txtDiagCode4_3.Location = new System.Drawing.Point(554, 99);
            this.txtDiagCode4_3.Name = "txtDiagCode4_3";
            this.txtDiagCode4_3.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode4_3.TabIndex = 33;
            // 
            // txtDiagCode1_3
            // 
            this.txtDiagCode1_3.Location = new System.Drawing.Point(470, 99);
            this.txtDiagCode1_3.Name = "txtDiagCode1_3";
            this.txtDiagCode1_3.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode1_3.TabIndex = 30;
            // 
            // comboProcedure3
            // 
            this.comboProcedure3.FormattingEnabled = true;
            this.comboProcedure3.Location = new System.Drawing.Point(294, 99);
            this.comboProcedure3.Name = "comboProcedure3";
            this.comboProcedure3.Size = new System.Drawing.Size(95, 23);
            this.comboProcedure3.TabIndex = 29;
            // 
            // comboPOS3
            // 
            this.comboPOS3.FormattingEnabled = true;
            this.comboPOS3.Location = new System.Drawing.Point(207, 99);
            this.comboPOS3.Name = "comboPOS3";
            this.comboPOS3.Size = new System.Drawing.Size(49, 23);
            this.comboPOS3.TabIndex = 27;
            // 
            // dtpServiceToDate3
            // 
            this.dtpServiceToDate3.Format = DateTimePickerFormat.Short;
            this.dtpServiceToDate3.Location = new System.Drawing.Point(118, 99);
            this.dtpServiceToDate3.Name = "dtpServiceToDate3";
            this.dtpServiceToDate3.Size = new System.Drawing.Size(83, 21);
            this.dtpServiceToDate3.TabIndex = 26;
            // 
            // dtpServiceFromDate3
            // 
            this.dtpServiceFromDate3.Format = DateTimePickerFormat.Short;
            this.dtpServiceFromDate3.Location = new System.Drawing.Point(29, 99);
            this.dtpServiceFromDate3.Name = "dtpServiceFromDate3";
            this.dtpServiceFromDate3.Size = new System.Drawing.Size(83, 21);
            this.dtpServiceFromDate3.TabIndex = 25;
            // 
            // labelProc3
            // 
            this.labelProc3.AutoSize = true;
            this.labelProc3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProc3.Location = new System.Drawing.Point(7, 100);
            this.labelProc3.Name = "labelProc3";
            this.labelProc3.Size = new System.Drawing.Size(16, 18);
            this.labelProc3.TabIndex = 37;
            this.labelProc3.Text = "3";
            // 
            // labelDollar2
            // 
            this.labelDollar2.AutoSize = true;
            this.labelDollar2.Location = new System.Drawing.Point(588, 76);
            this.labelDollar2.Name = "labelDollar2";
            this.labelDollar2.Size = new System.Drawing.Size(14, 15);
            this.labelDollar2.TabIndex = 36;
            this.labelDollar2.Text = "$";
            // 
            // checkEPSDT2
            // 
            this.checkEPSDT2.AutoSize = true;
            this.checkEPSDT2.Location = new System.Drawing.Point(759, 75);
            this.checkEPSDT2.Name = "checkEPSDT2";
            this.checkEPSDT2.Size = new System.Drawing.Size(15, 14);
            this.checkEPSDT2.TabIndex = 24;
            this.checkEPSDT2.UseVisualStyleBackColor = true;
            // 
            // checkEMG2
            // 
            this.checkEMG2.AutoSize = true;
            this.checkEMG2.Location = new System.Drawing.Point(269, 75);
            this.checkEMG2.Name = "checkEMG2";
            this.checkEMG2.Size = new System.Drawing.Size(15, 14);
            this.checkEMG2.TabIndex = 16;
            this.checkEMG2.UseVisualStyleBackColor = true;
            // 
            // txtUnits2
            // 
            this.txtUnits2.Location = new System.Drawing.Point(678, 72);
            this.txtUnits2.Name = "txtUnits2";
            this.txtUnits2.Size = new System.Drawing.Size(66, 21);
            this.txtUnits2.TabIndex = 23;
            // 
            // txtCharges2
            // 
            this.txtCharges2.Location = new System.Drawing.Point(601, 72);
            this.txtCharges2.Name = "txtCharges2";
            this.txtCharges2.Size = new System.Drawing.Size(66, 21);
            this.txtCharges2.TabIndex = 22;
            // 
            // txtDiagCode2_2
            // 
            this.txtDiagCode2_2.Location = new System.Drawing.Point(498, 72);
            this.txtDiagCode2_2.Name = "txtDiagCode2_2";
            this.txtDiagCode2_2.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode2_2.TabIndex = 19;
            // 
            // txtDiagCode3_2
            // 
            this.txtDiagCode3_2.Location = new System.Drawing.Point(526, 72);
            this.txtDiagCode3_2.Name = "txtDiagCode3_2";
            this.txtDiagCode3_2.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode3_2.TabIndex = 20;
            // 
            // txtDiagCode4_2
            // 
            this.txtDiagCode4_2.Location = new System.Drawing.Point(554, 72);
            this.txtDiagCode4_2.Name = "txtDiagCode4_2";
            this.txtDiagCode4_2.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode4_2.TabIndex = 21;
            // 
            // txtDiagCode1_2
            // 
            this.txtDiagCode1_2.Location = new System.Drawing.Point(470, 72);
            this.txtDiagCode1_2.Name = "txtDiagCode1_2";
            this.txtDiagCode1_2.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode1_2.TabIndex = 18;
            // 
            // comboProcedure2
            // 
            this.comboProcedure2.FormattingEnabled = true;
            this.comboProcedure2.Location = new System.Drawing.Point(294, 72);
            this.comboProcedure2.Name = "comboProcedure2";
            this.comboProcedure2.Size = new System.Drawing.Size(95, 23);
            this.comboProcedure2.TabIndex = 17;
            // 
            // comboPOS2
            // 
            this.comboPOS2.FormattingEnabled = true;
            this.comboPOS2.Location = new System.Drawing.Point(207, 72);
            this.comboPOS2.Name = "comboPOS2";
            this.comboPOS2.Size = new System.Drawing.Size(49, 23);
            this.comboPOS2.TabIndex = 15;
            // 
            // dtpServiceToDate2
            // 
            this.dtpServiceToDate2.Format = DateTimePickerFormat.Short;
            this.dtpServiceToDate2.Location = new System.Drawing.Point(118, 72);
            this.dtpServiceToDate2.Name = "dtpServiceToDate2";
            this.dtpServiceToDate2.Size = new System.Drawing.Size(83, 21);
            this.dtpServiceToDate2.TabIndex = 14;
            // 
            // dtpServiceFromDate2
            // 
            this.dtpServiceFromDate2.Format = DateTimePickerFormat.Short;
            this.dtpServiceFromDate2.Location = new System.Drawing.Point(29, 72);
            this.dtpServiceFromDate2.Name = "dtpServiceFromDate2";
            this.dtpServiceFromDate2.Size = new System.Drawing.Size(83, 21);
            this.dtpServiceFromDate2.TabIndex = 13;
            // 
            // labelProc2
            // 
            this.labelProc2.AutoSize = true;
            this.labelProc2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProc2.Location = new System.Drawing.Point(6, 72);
            this.labelProc2.Name = "labelProc2";
            this.labelProc2.Size = new System.Drawing.Size(16, 18);
            this.labelProc2.TabIndex = 23;
            this.labelProc2.Text = "2";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(745, 20);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(47, 15);
            this.label39.TabIndex = 22;
            this.label39.Text = "EPSDT";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(696, 20);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(36, 15);
            this.label38.TabIndex = 21;
            this.label38.Text = "Units";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(611, 20);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(55, 15);
            this.label37.TabIndex = 20;
            this.label37.Text = "Charges";
            // 
            // labelDollar1
            // 
            this.labelDollar1.AutoSize = true;
            this.labelDollar1.Location = new System.Drawing.Point(588, 49);
            this.labelDollar1.Name = "labelDollar1";
            this.labelDollar1.Size = new System.Drawing.Size(14, 15);
            this.labelDollar1.TabIndex = 19;
            this.labelDollar1.Text = "$";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(497, 20);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(64, 15);
            this.label35.TabIndex = 18;
            this.label35.Text = "Diagnosis";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(313, 20);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(64, 15);
            this.label34.TabIndex = 17;
            this.label34.Text = "Procedure";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(261, 20);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(33, 15);
            this.label33.TabIndex = 16;
            this.label33.Text = "EMG";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(217, 20);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(32, 15);
            this.label32.TabIndex = 15;
            this.label32.Text = "POS";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(149, 20);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(20, 15);
            this.label31.TabIndex = 14;
            this.label31.Text = "To";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(55, 20);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(36, 15);
            this.label30.TabIndex = 13;
            this.label30.Text = "From";
            // 
            // checkEPSDT1
            // 
            this.checkEPSDT1.AutoSize = true;
            this.checkEPSDT1.Location = new System.Drawing.Point(759, 48);
            this.checkEPSDT1.Name = "checkEPSDT1";
            this.checkEPSDT1.Size = new System.Drawing.Size(15, 14);
            this.checkEPSDT1.TabIndex = 13;
            this.checkEPSDT1.UseVisualStyleBackColor = true;
            // 
            // checkEMG1
            // 
            this.checkEMG1.AutoSize = true;
            this.checkEMG1.Location = new System.Drawing.Point(269, 48);
            this.checkEMG1.Name = "checkEMG1";
            this.checkEMG1.Size = new System.Drawing.Size(15, 14);
            this.checkEMG1.TabIndex = 4;
            this.checkEMG1.UseVisualStyleBackColor = true;
            // 
            // txtUnits1
            // 
            this.txtUnits1.Location = new System.Drawing.Point(678, 45);
            this.txtUnits1.Name = "txtUnits1";
            this.txtUnits1.Size = new System.Drawing.Size(66, 21);
            this.txtUnits1.TabIndex = 12;
            // 
            // txtCharges1
            // 
            this.txtCharges1.Location = new System.Drawing.Point(601, 45);
            this.txtCharges1.Name = "txtCharges1";
            this.txtCharges1.Size = new System.Drawing.Size(66, 21);
            this.txtCharges1.TabIndex = 11;
            // 
            // txtDiagCode2_1
            // 
            this.txtDiagCode2_1.Location = new System.Drawing.Point(498, 45);
            this.txtDiagCode2_1.Name = "txtDiagCode2_1";
            this.txtDiagCode2_1.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode2_1.TabIndex = 8;
            // 
            // txtDiagCode3_1
            // 
            this.txtDiagCode3_1.Location = new System.Drawing.Point(526, 45);
            this.txtDiagCode3_1.Name = "txtDiagCode3_1";
            this.txtDiagCode3_1.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode3_1.TabIndex = 9;
            // 
            // txtDiagCode4_1
            // 
            this.txtDiagCode4_1.Location = new System.Drawing.Point(554, 45);
            this.txtDiagCode4_1.Name = "txtDiagCode4_1";
            this.txtDiagCode4_1.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode4_1.TabIndex = 10;
            // 
            // txtDiagCode1_1
            // 
            this.txtDiagCode1_1.Location = new System.Drawing.Point(470, 45);
            this.txtDiagCode1_1.Name = "txtDiagCode1_1";
            this.txtDiagCode1_1.Size = new System.Drawing.Size(28, 21);
            this.txtDiagCode1_1.TabIndex = 7;
            // 
            // comboProcedure1
            // 
            this.comboProcedure1.FormattingEnabled = true;
            this.comboProcedure1.Location = new System.Drawing.Point(294, 45);
            this.comboProcedure1.Name = "comboProcedure1";
            this.comboProcedure1.Size = new System.Drawing.Size(95, 23);
            this.comboProcedure1.TabIndex = 5;
            // 
            // comboPOS1
            // 
            this.comboPOS1.FormattingEnabled = true;
            this.comboPOS1.Location = new System.Drawing.Point(207, 45);
            this.comboPOS1.Name = "comboPOS1";
            this.comboPOS1.Size = new System.Drawing.Size(49, 23);
            this.comboPOS1.TabIndex = 3;
            // 
            // dtpServiceToDate1
            // 
            this.dtpServiceToDate1.Format = DateTimePickerFormat.Short;
            this.dtpServiceToDate1.Location = new System.Drawing.Point(118, 45);
            this.dtpServiceToDate1.Name = "dtpServiceToDate1";
            this.dtpServiceToDate1.Size = new System.Drawing.Size(83, 21);
            this.dtpServiceToDate1.TabIndex = 2;
            // 
            // dtpServiceFromDate1
            // 
            this.dtpServiceFromDate1.Format = DateTimePickerFormat.Short;
            this.dtpServiceFromDate1.Location = new System.Drawing.Point(29, 45);
            this.dtpServiceFromDate1.Name = "dtpServiceFromDate1";
            this.dtpServiceFromDate1.Size = new System.Drawing.Size(83, 21);
            this.dtpServiceFromDate1.TabIndex = 1;
            // 
            // labelProc1
            // 
            this.labelProc1.AutoSize = true;
            this.labelProc1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProc1.Location = new System.Drawing.Point(6, 45);
            this.labelProc1.Name = "labelProc1";
            this.labelProc1.Size = new System.Drawing.Size(16, 18);
            this.labelProc1.TabIndex = 0;
            this.labelProc1.Text = "1";
            // 
            // groupDiagnosis
            // 
            this.groupDiagnosis.Controls.Add(this.comboSecondaryDiag);
            this.groupDiagnosis.Controls.Add(this.label26);
            this.groupDiagnosis.Controls.Add(this.label29);
            this.groupDiagnosis.Controls.Add(this.comboTertiaryDiag);
            this.groupDiagnosis.Controls.Add(this.label28);
            this.groupDiagnosis.Controls.Add(this.comboQuaternaryDiag);
            this.groupDiagnosis.Controls.Add(this.label27);
            this.groupDiagnosis.Controls.Add(this.comboPrimaryDiag);
            this.groupDiagnosis.Location = new System.Drawing.Point(6, 59);
            this.groupDiagnosis.Name = "groupDiagnosis";
            this.groupDiagnosis.Size = new System.Drawing.Size(430, 60);
            this.groupDiagnosis.TabIndex = 15;
            this.groupDiagnosis.TabStop = false;
            this.groupDiagnosis.Text = "Diagnosis or Nature of Illness";
            // 
            // comboSecondaryDiag
            // 
            this.comboSecondaryDiag.FormattingEnabled = true;
            this.comboSecondaryDiag.Location = new System.Drawing.Point(139, 22);
            this.comboSecondaryDiag.Name = "comboSecondaryDiag";
            this.comboSecondaryDiag.Size = new System.Drawing.Size(75, 23);
            this.comboSecondaryDiag.TabIndex = 14;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(15, 26);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(18, 15);
            this.label26.TabIndex = 7;
            this.label26.Text = "1)";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(122, 26);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(18, 15);
            this.label29.TabIndex = 13;
            this.label29.Text = "2)";
            // 
            // comboTertiaryDiag
            // 
            this.comboTertiaryDiag.FormattingEnabled = true;
            this.comboTertiaryDiag.Location = new System.Drawing.Point(242, 22);
            this.comboTertiaryDiag.Name = "comboTertiaryDiag";
            this.comboTertiaryDiag.Size = new System.Drawing.Size(75, 23);
            this.comboTertiaryDiag.TabIndex = 12;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(220, 26);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(18, 15);
            this.label28.TabIndex = 11;
            this.label28.Text = "3)";
            // 
            // comboQuaternaryDiag
            // 
            this.comboQuaternaryDiag.FormattingEnabled = true;
            this.comboQuaternaryDiag.Location = new System.Drawing.Point(346, 22);
            this.comboQuaternaryDiag.Name = "comboQuaternaryDiag";
            this.comboQuaternaryDiag.Size = new System.Drawing.Size(75, 23);
            this.comboQuaternaryDiag.TabIndex = 10;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(323, 26);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(18, 15);
            this.label27.TabIndex = 9;
            this.label27.Text = "4)";
            // 
            // comboPrimaryDiag
            // 
            this.comboPrimaryDiag.FormattingEnabled = true;
            this.comboPrimaryDiag.Location = new System.Drawing.Point(37, 22);
            this.comboPrimaryDiag.Name = "comboPrimaryDiag";
            this.comboPrimaryDiag.Size = new System.Drawing.Size(75, 23);
            this.comboPrimaryDiag.TabIndex = 8;
            // 
            // checkDilation
            // 
            this.checkDilation.AutoSize = true;
            this.checkDilation.Location = new System.Drawing.Point(727, 63);
            this.checkDilation.Name = "checkDilation";
            this.checkDilation.Size = new System.Drawing.Size(68, 19);
            this.checkDilation.TabIndex = 5;
            this.checkDilation.Text = "Dilation";
            this.checkDilation.UseVisualStyleBackColor = true;
            this.checkDilation.Visible = false;
            // 
            // checkRefraction
            // 
            this.checkRefraction.AutoSize = true;
            this.checkRefraction.Location = new System.Drawing.Point(646, 63);
            this.checkRefraction.Name = "checkRefraction";
            this.checkRefraction.Size = new System.Drawing.Size(82, 19);
            this.checkRefraction.TabIndex = 4;
            this.checkRefraction.Text = "Refraction";
            this.checkRefraction.UseVisualStyleBackColor = true;
            this.checkRefraction.Visible = false;
            // 
            // comboExamType
            // 
            this.comboExamType.FormattingEnabled = true;
            this.comboExamType.Location = new System.Drawing.Point(486, 59);
            this.comboExamType.Name = "comboExamType";
            this.comboExamType.Size = new System.Drawing.Size(123, 23);
            this.comboExamType.TabIndex = 3;
            this.comboExamType.Visible = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(485, 42);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(66, 15);
            this.label24.TabIndex = 2;
            this.label24.Text = "Exam Type";
            this.label24.Visible = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(17, 16);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(91, 15);
            this.label23.TabIndex = 1;
            this.label23.Text = "Date Of Service";
            // 
            // dtpDateOfService
            // 
            this.dtpDateOfService.Format = DateTimePickerFormat.Short;
            this.dtpDateOfService.Location = new System.Drawing.Point(20, 33);
            this.dtpDateOfService.Name = "dtpDateOfService";
            this.dtpDateOfService.Size = new System.Drawing.Size(85, 21);
            this.dtpDateOfService.TabIndex = 0;
            // 
            // tabPrescription
            // 
            this.tabPrescription.Controls.Add(this.tcSP);
            this.tabPrescription.Controls.Add(this.comboRxDates);
            this.tabPrescription.Controls.Add(this.label76);
            this.tabPrescription.Controls.Add(this.label214);
            this.tabPrescription.Controls.Add(this.txtPdMonoLeft);
            this.tabPrescription.Controls.Add(this.label213);
            this.tabPrescription.Controls.Add(this.txtPdMonoRight);
            this.tabPrescription.Controls.Add(this.label217);
            this.tabPrescription.Controls.Add(this.label218);
            this.tabPrescription.Controls.Add(this.label219);
            this.tabPrescription.Controls.Add(this.label220);
            this.tabPrescription.Controls.Add(this.label221);
            this.tabPrescription.Controls.Add(this.label71);
            this.tabPrescription.Controls.Add(this.label72);
            this.tabPrescription.Controls.Add(this.label73);
            this.tabPrescription.Controls.Add(this.label74);
            this.tabPrescription.Controls.Add(this.txtLeftVertPrism);
            this.tabPrescription.Controls.Add(this.txtLeftCylinder);
            this.tabPrescription.Controls.Add(this.txtRightAdd);
            this.tabPrescription.Controls.Add(this.txtLeftHorizPrism);
            this.tabPrescription.Controls.Add(this.txtPdBinDistant);
            this.tabPrescription.Controls.Add(this.txtLeftSphere);
            this.tabPrescription.Controls.Add(this.txtLeftAxis);
            this.tabPrescription.Controls.Add(this.txtRightSegHeight);
            this.tabPrescription.Controls.Add(this.txtPdBinNear);
            this.tabPrescription.Controls.Add(this.txtRightSphere);
            this.tabPrescription.Controls.Add(this.txtLeftSegHeight);
            this.tabPrescription.Controls.Add(this.txtRightHorizPrism);
            this.tabPrescription.Controls.Add(this.txtRightAxis);
            this.tabPrescription.Controls.Add(this.txtRightVertPrism);
            this.tabPrescription.Controls.Add(this.txtRightCylinder);
            this.tabPrescription.Controls.Add(this.txtLeftAdd);
            this.tabPrescription.Controls.Add(this.label216);
            this.tabPrescription.Controls.Add(this.label215);
            this.tabPrescription.Location = new System.Drawing.Point(4, 31);
            this.tabPrescription.Name = "tabPrescription";
            this.tabPrescription.Size = new System.Drawing.Size(867, 437);
            this.tabPrescription.TabIndex = 4;
            this.tabPrescription.Text = "Prescription";
            this.tabPrescription.UseVisualStyleBackColor = true;
            // 
            // tcSP
            // 
            this.tcSP.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tcSP.Controls.Add(this.tabPage10);
            this.tcSP.Controls.Add(this.tabPage11);
            this.tcSP.Controls.Add(this.tabPage12);
            this.tcSP.Controls.Add(this.tabPage13);
            this.tcSP.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tcSP.Location = new System.Drawing.Point(20, 15);
            this.tcSP.Name = "tcSP";
            this.tcSP.SelectedIndex = 0;
            this.tcSP.Size = new System.Drawing.Size(432, 24);
            this.tcSP.TabIndex = 505;
            // 
            // tabPage10
            // 
            this.tabPage10.Location = new System.Drawing.Point(4, 27);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Size = new System.Drawing.Size(424, 0);
            this.tabPage10.TabIndex = 0;
            this.tabPage10.Text = "Spectacle Rx 1";
            // 
            // tabPage11
            // 
            this.tabPage11.Location = new System.Drawing.Point(4, 25);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Size = new System.Drawing.Size(424, 0);
            this.tabPage11.TabIndex = 1;
            this.tabPage11.Text = "Spectacle Rx 2";
            // 
            // tabPage12
            // 
            this.tabPage12.Location = new System.Drawing.Point(4, 25);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Size = new System.Drawing.Size(424, 0);
            this.tabPage12.TabIndex = 2;
            this.tabPage12.Text = "Spectacle Rx 3";
            // 
            // tabPage13
            // 
            this.tabPage13.Location = new System.Drawing.Point(4, 25);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Size = new System.Drawing.Size(424, 0);
            this.tabPage13.TabIndex = 3;
            this.tabPage13.Text = "PL Sun/CL";
            // 
            // comboRxDates
            // 
            this.comboRxDates.FormattingEnabled = true;
            this.comboRxDates.Location = new System.Drawing.Point(691, 3);
            this.comboRxDates.Name = "comboRxDates";
            this.comboRxDates.Size = new System.Drawing.Size(121, 23);
            this.comboRxDates.TabIndex = 504;
            // 
            // label76
            // 
            this.label76.Location = new System.Drawing.Point(660, 99);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(40, 16);
            this.label76.TabIndex = 501;
            this.label76.Text = "NPD:";
            // 
            // label214
            // 
            this.label214.Location = new System.Drawing.Point(467, 52);
            this.label214.Name = "label214";
            this.label214.Size = new System.Drawing.Size(56, 16);
            this.label214.TabIndex = 497;
            this.label214.Text = "Add";
            // 
            // txtPdMonoLeft
            // 
            this.txtPdMonoLeft.Location = new System.Drawing.Point(743, 116);
            this.txtPdMonoLeft.Name = "txtPdMonoLeft";
            this.txtPdMonoLeft.ReadOnly = true;
            this.txtPdMonoLeft.Size = new System.Drawing.Size(69, 21);
            this.txtPdMonoLeft.TabIndex = 489;
            this.txtPdMonoLeft.TabStop = false;
            // 
            // label213
            // 
            this.label213.Location = new System.Drawing.Point(555, 52);
            this.label213.Name = "label213";
            this.label213.Size = new System.Drawing.Size(72, 16);
            this.label213.TabIndex = 498;
            this.label213.Text = "Seg Ht";
            // 
            // txtPdMonoRight
            // 
            this.txtPdMonoRight.Location = new System.Drawing.Point(742, 76);
            this.txtPdMonoRight.Name = "txtPdMonoRight";
            this.txtPdMonoRight.ReadOnly = true;
            this.txtPdMonoRight.Size = new System.Drawing.Size(69, 21);
            this.txtPdMonoRight.TabIndex = 480;
            this.txtPdMonoRight.TabStop = false;
            // 
            // label217
            // 
            this.label217.Location = new System.Drawing.Point(227, 52);
            this.label217.Name = "label217";
            this.label217.Size = new System.Drawing.Size(41, 16);
            this.label217.TabIndex = 494;
            this.label217.Text = "Axis";
            // 
            // label218
            // 
            this.label218.Location = new System.Drawing.Point(139, 52);
            this.label218.Name = "label218";
            this.label218.Size = new System.Drawing.Size(64, 16);
            this.label218.TabIndex = 493;
            this.label218.Text = "Cylinder";
            // 
            // label219
            // 
            this.label219.Location = new System.Drawing.Point(59, 52);
            this.label219.Name = "label219";
            this.label219.Size = new System.Drawing.Size(72, 16);
            this.label219.TabIndex = 492;
            this.label219.Text = "Sphere";
            // 
            // label220
            // 
            this.label220.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label220.Location = new System.Drawing.Point(16, 112);
            this.label220.Name = "label220";
            this.label220.Size = new System.Drawing.Size(40, 24);
            this.label220.TabIndex = 491;
            this.label220.Text = "OS";
            // 
            // label221
            // 
            this.label221.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label221.Location = new System.Drawing.Point(16, 72);
            this.label221.Name = "label221";
            this.label221.Size = new System.Drawing.Size(40, 24);
            this.label221.TabIndex = 490;
            this.label221.Text = "OD";
            // 
            // label71
            // 
            this.label71.Location = new System.Drawing.Point(660, 54);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(40, 14);
            this.label71.TabIndex = 499;
            this.label71.Text = "DPD:";
            // 
            // label72
            // 
            this.label72.Location = new System.Drawing.Point(748, 54);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(64, 16);
            this.label72.TabIndex = 500;
            this.label72.Text = "Mono PD";
            // 
            // label73
            // 
            this.label73.Location = new System.Drawing.Point(727, 76);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(22, 16);
            this.label73.TabIndex = 471;
            this.label73.Text = "R:";
            // 
            // label74
            // 
            this.label74.Location = new System.Drawing.Point(727, 116);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(22, 16);
            this.label74.TabIndex = 470;
            this.label74.Text = "L:";
            // 
            // txtLeftVertPrism
            // 
            this.txtLeftVertPrism.Location = new System.Drawing.Point(302, 116);
            this.txtLeftVertPrism.Name = "txtLeftVertPrism";
            this.txtLeftVertPrism.ReadOnly = true;
            this.txtLeftVertPrism.Size = new System.Drawing.Size(70, 21);
            this.txtLeftVertPrism.TabIndex = 484;
            this.txtLeftVertPrism.TabStop = false;
            // 
            // txtLeftCylinder
            // 
            this.txtLeftCylinder.Location = new System.Drawing.Point(138, 116);
            this.txtLeftCylinder.Name = "txtLeftCylinder";
            this.txtLeftCylinder.ReadOnly = true;
            this.txtLeftCylinder.Size = new System.Drawing.Size(80, 21);
            this.txtLeftCylinder.TabIndex = 482;
            this.txtLeftCylinder.TabStop = false;
            // 
            // txtRightAdd
            // 
            this.txtRightAdd.Location = new System.Drawing.Point(466, 76);
            this.txtRightAdd.Name = "txtRightAdd";
            this.txtRightAdd.ReadOnly = true;
            this.txtRightAdd.Size = new System.Drawing.Size(80, 21);
            this.txtRightAdd.TabIndex = 477;
            this.txtRightAdd.TabStop = false;
            // 
            // txtLeftHorizPrism
            // 
            this.txtLeftHorizPrism.Location = new System.Drawing.Point(379, 116);
            this.txtLeftHorizPrism.Name = "txtLeftHorizPrism";
            this.txtLeftHorizPrism.ReadOnly = true;
            this.txtLeftHorizPrism.Size = new System.Drawing.Size(80, 21);
            this.txtLeftHorizPrism.TabIndex = 485;
            this.txtLeftHorizPrism.TabStop = false;
            // 
            // txtPdBinDistant
            // 
            this.txtPdBinDistant.Location = new System.Drawing.Point(663, 76);
            this.txtPdBinDistant.Name = "txtPdBinDistant";
            this.txtPdBinDistant.ReadOnly = true;
            this.txtPdBinDistant.Size = new System.Drawing.Size(64, 21);
            this.txtPdBinDistant.TabIndex = 479;
            this.txtPdBinDistant.TabStop = false;
            // 
            // txtLeftSphere
            // 
            this.txtLeftSphere.Location = new System.Drawing.Point(62, 116);
            this.txtLeftSphere.Name = "txtLeftSphere";
            this.txtLeftSphere.ReadOnly = true;
            this.txtLeftSphere.Size = new System.Drawing.Size(69, 21);
            this.txtLeftSphere.TabIndex = 481;
            this.txtLeftSphere.TabStop = false;
            // 
            // txtLeftAxis
            // 
            this.txtLeftAxis.Location = new System.Drawing.Point(225, 116);
            this.txtLeftAxis.Name = "txtLeftAxis";
            this.txtLeftAxis.ReadOnly = true;
            this.txtLeftAxis.Size = new System.Drawing.Size(70, 21);
            this.txtLeftAxis.TabIndex = 483;
            this.txtLeftAxis.TabStop = false;
            // 
            // txtRightSegHeight
            // 
            this.txtRightSegHeight.Location = new System.Drawing.Point(553, 76);
            this.txtRightSegHeight.Name = "txtRightSegHeight";
            this.txtRightSegHeight.ReadOnly = true;
            this.txtRightSegHeight.Size = new System.Drawing.Size(80, 21);
            this.txtRightSegHeight.TabIndex = 478;
            this.txtRightSegHeight.TabStop = false;
            // 
            // txtPdBinNear
            // 
            this.txtPdBinNear.Location = new System.Drawing.Point(663, 116);
            this.txtPdBinNear.Name = "txtPdBinNear";
            this.txtPdBinNear.ReadOnly = true;
            this.txtPdBinNear.Size = new System.Drawing.Size(64, 21);
            this.txtPdBinNear.TabIndex = 488;
            this.txtPdBinNear.TabStop = false;
            // 
            // txtRightSphere
            // 
            this.txtRightSphere.Location = new System.Drawing.Point(62, 76);
            this.txtRightSphere.Name = "txtRightSphere";
            this.txtRightSphere.ReadOnly = true;
            this.txtRightSphere.Size = new System.Drawing.Size(69, 21);
            this.txtRightSphere.TabIndex = 472;
            this.txtRightSphere.TabStop = false;
            // 
            // txtLeftSegHeight
            // 
            this.txtLeftSegHeight.Location = new System.Drawing.Point(553, 116);
            this.txtLeftSegHeight.Name = "txtLeftSegHeight";
            this.txtLeftSegHeight.ReadOnly = true;
            this.txtLeftSegHeight.Size = new System.Drawing.Size(80, 21);
            this.txtLeftSegHeight.TabIndex = 487;
            this.txtLeftSegHeight.TabStop = false;
            // 
            // txtRightHorizPrism
            // 
            this.txtRightHorizPrism.Location = new System.Drawing.Point(379, 76);
            this.txtRightHorizPrism.Name = "txtRightHorizPrism";
            this.txtRightHorizPrism.ReadOnly = true;
            this.txtRightHorizPrism.Size = new System.Drawing.Size(80, 21);
            this.txtRightHorizPrism.TabIndex = 476;
            this.txtRightHorizPrism.TabStop = false;
            // 
            // txtRightAxis
            // 
            this.txtRightAxis.Location = new System.Drawing.Point(225, 76);
            this.txtRightAxis.Name = "txtRightAxis";
            this.txtRightAxis.ReadOnly = true;
            this.txtRightAxis.Size = new System.Drawing.Size(70, 21);
            this.txtRightAxis.TabIndex = 474;
            this.txtRightAxis.TabStop = false;
            // 
            // txtRightVertPrism
            // 
            this.txtRightVertPrism.Location = new System.Drawing.Point(302, 76);
            this.txtRightVertPrism.Name = "txtRightVertPrism";
            this.txtRightVertPrism.ReadOnly = true;
            this.txtRightVertPrism.Size = new System.Drawing.Size(70, 21);
            this.txtRightVertPrism.TabIndex = 475;
            this.txtRightVertPrism.TabStop = false;
            // 
            // txtRightCylinder
            // 
            this.txtRightCylinder.Location = new System.Drawing.Point(138, 76);
            this.txtRightCylinder.Name = "txtRightCylinder";
            this.txtRightCylinder.ReadOnly = true;
            this.txtRightCylinder.Size = new System.Drawing.Size(80, 21);
            this.txtRightCylinder.TabIndex = 473;
            this.txtRightCylinder.TabStop = false;
            // 
            // txtLeftAdd
            // 
            this.txtLeftAdd.Location = new System.Drawing.Point(466, 116);
            this.txtLeftAdd.Name = "txtLeftAdd";
            this.txtLeftAdd.ReadOnly = true;
            this.txtLeftAdd.Size = new System.Drawing.Size(80, 21);
            this.txtLeftAdd.TabIndex = 486;
            this.txtLeftAdd.TabStop = false;
            // 
            // label216
            // 
            this.label216.Location = new System.Drawing.Point(299, 52);
            this.label216.Name = "label216";
            this.label216.Size = new System.Drawing.Size(73, 16);
            this.label216.TabIndex = 495;
            this.label216.Text = "Vert Prism";
            // 
            // label215
            // 
            this.label215.Location = new System.Drawing.Point(379, 52);
            this.label215.Name = "label215";
            this.label215.Size = new System.Drawing.Size(80, 16);
            this.label215.TabIndex = 496;
            this.label215.Text = "Hori Prism";
            // 
            // tabLens
            // 
            this.tabLens.Controls.Add(this.groupLens);
            this.tabLens.Controls.Add(this.checkLens);
            this.tabLens.Location = new System.Drawing.Point(4, 31);
            this.tabLens.Name = "tabLens";
            this.tabLens.Padding = new System.Windows.Forms.Padding(3);
            this.tabLens.Size = new System.Drawing.Size(867, 437);
            this.tabLens.TabIndex = 6;
            this.tabLens.Text = "Lens";
            this.tabLens.UseVisualStyleBackColor = true;
            // 
            // groupLens
            // 
            this.groupLens.Controls.Add(this.comboGlass);
            this.groupLens.Controls.Add(this.label45);
            this.groupLens.Controls.Add(this.comboMirror);
            this.groupLens.Controls.Add(this.label43);
            this.groupLens.Controls.Add(this.comboTintOther);
            this.groupLens.Controls.Add(this.label41);
            this.groupLens.Controls.Add(this.comboBevel);
            this.groupLens.Controls.Add(this.label109);
            this.groupLens.Controls.Add(this.label108);
            this.groupLens.Controls.Add(this.txtTintPercent);
            this.groupLens.Controls.Add(this.comboTintSample);
            this.groupLens.Controls.Add(this.label107);
            this.groupLens.Controls.Add(this.comboTintColor);
            this.groupLens.Controls.Add(this.label106);
            this.groupLens.Controls.Add(this.txtBaseCurveLeft);
            this.groupLens.Controls.Add(this.label105);
            this.groupLens.Controls.Add(this.txtBaseCurveRight);
            this.groupLens.Controls.Add(this.label104);
            this.groupLens.Controls.Add(this.label103);
            this.groupLens.Controls.Add(this.comboOther);
            this.groupLens.Controls.Add(this.label48);
            this.groupLens.Controls.Add(this.comboTintType);
            this.groupLens.Controls.Add(this.comboUV);
            this.groupLens.Controls.Add(this.label49);
            this.groupLens.Controls.Add(this.comboLensMaterial);
            this.groupLens.Controls.Add(this.comboSCR);
            this.groupLens.Controls.Add(this.comboAR);
            this.groupLens.Controls.Add(this.comboEdge);
            this.groupLens.Controls.Add(this.comboLensStyle);
            this.groupLens.Controls.Add(this.comboLensType);
            this.groupLens.Controls.Add(this.label50);
            this.groupLens.Controls.Add(this.label51);
            this.groupLens.Controls.Add(this.label52);
            this.groupLens.Controls.Add(this.label53);
            this.groupLens.Controls.Add(this.label54);
            this.groupLens.Controls.Add(this.label55);
            this.groupLens.Controls.Add(this.label56);
            this.groupLens.Location = new System.Drawing.Point(6, 34);
            this.groupLens.Name = "groupLens";
            this.groupLens.Size = new System.Drawing.Size(853, 403);
            this.groupLens.TabIndex = 505;
            this.groupLens.TabStop = false;
            this.groupLens.Text = "Lens Details";
            this.groupLens.Visible = false;
            // 
            // comboGlass
            // 
            this.comboGlass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboGlass.Location = new System.Drawing.Point(494, 135);
            this.comboGlass.Name = "comboGlass";
            this.comboGlass.Size = new System.Drawing.Size(272, 24);
            this.comboGlass.TabIndex = 90;
            // 
            // label45
            // 
            this.label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label45.Location = new System.Drawing.Point(401, 138);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(91, 23);
            this.label45.TabIndex = 91;
            this.label45.Text = "Glass:";
            // 
            // comboMirror
            // 
            this.comboMirror.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboMirror.Location = new System.Drawing.Point(494, 109);
            this.comboMirror.Name = "comboMirror";
            this.comboMirror.Size = new System.Drawing.Size(272, 24);
            this.comboMirror.TabIndex = 88;
            // 
            // label43
            // 
            this.label43.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.Location = new System.Drawing.Point(401, 112);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(91, 23);
            this.label43.TabIndex = 89;
            this.label43.Text = "Mirror/Ski:";
            // 
            // comboTintOther
            // 
            this.comboTintOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboTintOther.Location = new System.Drawing.Point(99, 297);
            this.comboTintOther.Name = "comboTintOther";
            this.comboTintOther.Size = new System.Drawing.Size(272, 24);
            this.comboTintOther.TabIndex = 86;
            // 
            // label41
            // 
            this.label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label41.Location = new System.Drawing.Point(6, 300);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(91, 23);
            this.label41.TabIndex = 87;
            this.label41.Text = "Other:";
            // 
            // comboBevel
            // 
            this.comboBevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBevel.Location = new System.Drawing.Point(99, 197);
            this.comboBevel.Name = "comboBevel";
            this.comboBevel.Size = new System.Drawing.Size(272, 24);
            this.comboBevel.TabIndex = 84;
            // 
            // label109
            // 
            this.label109.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label109.Location = new System.Drawing.Point(6, 201);
            this.label109.Name = "label109";
            this.label109.Size = new System.Drawing.Size(91, 23);
            this.label109.TabIndex = 85;
            this.label109.Text = "Bevel:";
            // 
            // label108
            // 
            this.label108.AutoSize = true;
            this.label108.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label108.Location = new System.Drawing.Point(290, 327);
            this.label108.Name = "label108";
            this.label108.Size = new System.Drawing.Size(20, 16);
            this.label108.TabIndex = 83;
            this.label108.Text = "%";
            // 
            // txtTintPercent
            // 
            this.txtTintPercent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTintPercent.Location = new System.Drawing.Point(222, 324);
            this.txtTintPercent.Name = "txtTintPercent";
            this.txtTintPercent.Size = new System.Drawing.Size(62, 22);
            this.txtTintPercent.TabIndex = 82;
            // 
            // comboTintSample
            // 
            this.comboTintSample.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboTintSample.Location = new System.Drawing.Point(99, 324);
            this.comboTintSample.Name = "comboTintSample";
            this.comboTintSample.Size = new System.Drawing.Size(108, 24);
            this.comboTintSample.TabIndex = 80;
            // 
            // label107
            // 
            this.label107.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label107.Location = new System.Drawing.Point(6, 327);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(91, 23);
            this.label107.TabIndex = 81;
            this.label107.Text = "Tint Sample:";
            // 
            // comboTintColor
            // 
            this.comboTintColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboTintColor.Location = new System.Drawing.Point(99, 271);
            this.comboTintColor.Name = "comboTintColor";
            this.comboTintColor.Size = new System.Drawing.Size(272, 24);
            this.comboTintColor.TabIndex = 78;
            // 
            // label106
            // 
            this.label106.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label106.Location = new System.Drawing.Point(6, 274);
            this.label106.Name = "label106";
            this.label106.Size = new System.Drawing.Size(91, 23);
            this.label106.TabIndex = 79;
            this.label106.Text = "Tint Color:";
            // 
            // txtBaseCurveLeft
            // 
            this.txtBaseCurveLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBaseCurveLeft.Location = new System.Drawing.Point(591, 198);
            this.txtBaseCurveLeft.Name = "txtBaseCurveLeft";
            this.txtBaseCurveLeft.Size = new System.Drawing.Size(34, 22);
            this.txtBaseCurveLeft.TabIndex = 77;
            // 
            // label105
            // 
            this.label105.AutoSize = true;
            this.label105.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label105.Location = new System.Drawing.Point(570, 201);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(15, 16);
            this.label105.TabIndex = 76;
            this.label105.Text = "L";
            // 
            // txtBaseCurveRight
            // 
            this.txtBaseCurveRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBaseCurveRight.Location = new System.Drawing.Point(517, 198);
            this.txtBaseCurveRight.Name = "txtBaseCurveRight";
            this.txtBaseCurveRight.Size = new System.Drawing.Size(35, 22);
            this.txtBaseCurveRight.TabIndex = 75;
            // 
            // label104
            // 
            this.label104.AutoSize = true;
            this.label104.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label104.Location = new System.Drawing.Point(493, 201);
            this.label104.Name = "label104";
            this.label104.Size = new System.Drawing.Size(18, 16);
            this.label104.TabIndex = 74;
            this.label104.Text = "R";
            // 
            // label103
            // 
            this.label103.AutoSize = true;
            this.label103.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label103.Location = new System.Drawing.Point(401, 201);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(81, 16);
            this.label103.TabIndex = 73;
            this.label103.Text = "Base Curve:";
            // 
            // comboOther
            // 
            this.comboOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboOther.Location = new System.Drawing.Point(99, 109);
            this.comboOther.Name = "comboOther";
            this.comboOther.Size = new System.Drawing.Size(272, 24);
            this.comboOther.TabIndex = 71;
            // 
            // label48
            // 
            this.label48.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label48.Location = new System.Drawing.Point(6, 112);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(91, 23);
            this.label48.TabIndex = 72;
            this.label48.Text = "Other:";
            // 
            // comboTintType
            // 
            this.comboTintType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboTintType.Location = new System.Drawing.Point(99, 245);
            this.comboTintType.Name = "comboTintType";
            this.comboTintType.Size = new System.Drawing.Size(272, 24);
            this.comboTintType.TabIndex = 58;
            // 
            // comboUV
            // 
            this.comboUV.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboUV.Location = new System.Drawing.Point(494, 83);
            this.comboUV.Name = "comboUV";
            this.comboUV.Size = new System.Drawing.Size(272, 24);
            this.comboUV.TabIndex = 69;
            // 
            // label49
            // 
            this.label49.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label49.Location = new System.Drawing.Point(401, 86);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(91, 23);
            this.label49.TabIndex = 70;
            this.label49.Text = "Coating UV:";
            // 
            // comboLensMaterial
            // 
            this.comboLensMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboLensMaterial.Location = new System.Drawing.Point(99, 58);
            this.comboLensMaterial.Name = "comboLensMaterial";
            this.comboLensMaterial.Size = new System.Drawing.Size(272, 24);
            this.comboLensMaterial.TabIndex = 56;
            // 
            // comboSCR
            // 
            this.comboSCR.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboSCR.Location = new System.Drawing.Point(494, 58);
            this.comboSCR.Name = "comboSCR";
            this.comboSCR.Size = new System.Drawing.Size(272, 24);
            this.comboSCR.TabIndex = 61;
            // 
            // comboAR
            // 
            this.comboAR.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboAR.Location = new System.Drawing.Point(494, 33);
            this.comboAR.Name = "comboAR";
            this.comboAR.Size = new System.Drawing.Size(272, 24);
            this.comboAR.TabIndex = 60;
            // 
            // comboEdge
            // 
            this.comboEdge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboEdge.Location = new System.Drawing.Point(99, 172);
            this.comboEdge.Name = "comboEdge";
            this.comboEdge.Size = new System.Drawing.Size(272, 24);
            this.comboEdge.TabIndex = 59;
            // 
            // comboLensStyle
            // 
            this.comboLensStyle.Enabled = false;
            this.comboLensStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboLensStyle.Location = new System.Drawing.Point(99, 83);
            this.comboLensStyle.Name = "comboLensStyle";
            this.comboLensStyle.Size = new System.Drawing.Size(272, 24);
            this.comboLensStyle.TabIndex = 57;
            // 
            // comboLensType
            // 
            this.comboLensType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboLensType.Location = new System.Drawing.Point(99, 33);
            this.comboLensType.Name = "comboLensType";
            this.comboLensType.Size = new System.Drawing.Size(272, 24);
            this.comboLensType.TabIndex = 55;
            // 
            // label50
            // 
            this.label50.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label50.Location = new System.Drawing.Point(401, 61);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(91, 23);
            this.label50.TabIndex = 68;
            this.label50.Text = "Coating SCR:";
            // 
            // label51
            // 
            this.label51.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label51.Location = new System.Drawing.Point(401, 36);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(91, 23);
            this.label51.TabIndex = 67;
            this.label51.Text = "Coating AR:";
            // 
            // label52
            // 
            this.label52.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label52.Location = new System.Drawing.Point(6, 174);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(91, 23);
            this.label52.TabIndex = 66;
            this.label52.Text = "Edge:";
            // 
            // label53
            // 
            this.label53.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label53.Location = new System.Drawing.Point(6, 248);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(91, 23);
            this.label53.TabIndex = 65;
            this.label53.Text = "Tint Type:";
            // 
            // label54
            // 
            this.label54.Enabled = false;
            this.label54.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label54.Location = new System.Drawing.Point(6, 84);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(91, 23);
            this.label54.TabIndex = 64;
            this.label54.Text = "Description:";
            // 
            // label55
            // 
            this.label55.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label55.Location = new System.Drawing.Point(6, 36);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(91, 23);
            this.label55.TabIndex = 63;
            this.label55.Text = "Lens Type:";
            // 
            // label56
            // 
            this.label56.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label56.Location = new System.Drawing.Point(6, 59);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(91, 23);
            this.label56.TabIndex = 62;
            this.label56.Text = "Material:";
            // 
            // checkLens
            // 
            this.checkLens.AutoSize = true;
            this.checkLens.Location = new System.Drawing.Point(15, 11);
            this.checkLens.Name = "checkLens";
            this.checkLens.Size = new System.Drawing.Size(97, 19);
            this.checkLens.TabIndex = 504;
            this.checkLens.Text = "Lens Service";
            this.checkLens.UseVisualStyleBackColor = true;
            // 
            // tabFrameContacts
            // 
            this.tabFrameContacts.Controls.Add(this.groupContacts);
            this.tabFrameContacts.Controls.Add(this.checkContacts);
            this.tabFrameContacts.Controls.Add(this.groupFrame);
            this.tabFrameContacts.Controls.Add(this.checkFrame);
            this.tabFrameContacts.Location = new System.Drawing.Point(4, 31);
            this.tabFrameContacts.Name = "tabFrameContacts";
            this.tabFrameContacts.Size = new System.Drawing.Size(867, 437);
            this.tabFrameContacts.TabIndex = 2;
            this.tabFrameContacts.Text = "Frame/Contacts";
            this.tabFrameContacts.UseVisualStyleBackColor = true;
            // 
            // groupContacts
            // 
            this.groupContacts.Controls.Add(this.comboContactService);
            this.groupContacts.Controls.Add(this.label81);
            this.groupContacts.Controls.Add(this.txtPriorAuth);
            this.groupContacts.Controls.Add(this.label80);
            this.groupContacts.Controls.Add(this.comboSupplyProgram);
            this.groupContacts.Controls.Add(this.label79);
            this.groupContacts.Controls.Add(this.comboElectiveReason);
            this.groupContacts.Controls.Add(this.labelElectiveReason);
            this.groupContacts.Controls.Add(this.comboContactType);
            this.groupContacts.Controls.Add(this.label78);
            this.groupContacts.Controls.Add(this.panel5);
            this.groupContacts.Location = new System.Drawing.Point(455, 49);
            this.groupContacts.Name = "groupContacts";
            this.groupContacts.Size = new System.Drawing.Size(398, 321);
            this.groupContacts.TabIndex = 109;
            this.groupContacts.TabStop = false;
            this.groupContacts.Text = "Contact Details";
            this.groupContacts.Visible = false;
            // 
            // comboContactService
            // 
            this.comboContactService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboContactService.DropDownWidth = 200;
            this.comboContactService.FormattingEnabled = true;
            this.comboContactService.Location = new System.Drawing.Point(212, 78);
            this.comboContactService.Name = "comboContactService";
            this.comboContactService.Size = new System.Drawing.Size(169, 23);
            this.comboContactService.TabIndex = 10;
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(209, 62);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(123, 15);
            this.label81.TabIndex = 9;
            this.label81.Text = "Contact Lens Service";
            // 
            // txtPriorAuth
            // 
            this.txtPriorAuth.Enabled = false;
            this.txtPriorAuth.Location = new System.Drawing.Point(20, 172);
            this.txtPriorAuth.Name = "txtPriorAuth";
            this.txtPriorAuth.Size = new System.Drawing.Size(143, 21);
            this.txtPriorAuth.TabIndex = 8;
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Enabled = false;
            this.label80.Location = new System.Drawing.Point(17, 154);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(153, 15);
            this.label80.TabIndex = 7;
            this.label80.Text = "Prior Authorization Number";
            // 
            // comboSupplyProgram
            // 
            this.comboSupplyProgram.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSupplyProgram.DropDownWidth = 200;
            this.comboSupplyProgram.FormattingEnabled = true;
            this.comboSupplyProgram.Location = new System.Drawing.Point(20, 127);
            this.comboSupplyProgram.Name = "comboSupplyProgram";
            this.comboSupplyProgram.Size = new System.Drawing.Size(169, 23);
            this.comboSupplyProgram.TabIndex = 6;
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(17, 110);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(171, 15);
            this.label79.TabIndex = 5;
            this.label79.Text = "Contact Lens Supply Program";
            // 
            // comboElectiveReason
            // 
            this.comboElectiveReason.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboElectiveReason.DropDownWidth = 200;
            this.comboElectiveReason.Enabled = false;
            this.comboElectiveReason.FormattingEnabled = true;
            this.comboElectiveReason.Location = new System.Drawing.Point(212, 126);
            this.comboElectiveReason.Name = "comboElectiveReason";
            this.comboElectiveReason.Size = new System.Drawing.Size(169, 23);
            this.comboElectiveReason.TabIndex = 4;
            // 
            // labelElectiveReason
            // 
            this.labelElectiveReason.AutoSize = true;
            this.labelElectiveReason.Enabled = false;
            this.labelElectiveReason.Location = new System.Drawing.Point(209, 110);
            this.labelElectiveReason.Name = "labelElectiveReason";
            this.labelElectiveReason.Size = new System.Drawing.Size(129, 15);
            this.labelElectiveReason.TabIndex = 3;
            this.labelElectiveReason.Text = "Elective Reason Code";
            // 
            // comboContactType
            // 
            this.comboContactType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboContactType.DropDownWidth = 250;
            this.comboContactType.FormattingEnabled = true;
            this.comboContactType.Location = new System.Drawing.Point(20, 78);
            this.comboContactType.Name = "comboContactType";
            this.comboContactType.Size = new System.Drawing.Size(169, 23);
            this.comboContactType.TabIndex = 2;
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(17, 62);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(108, 15);
            this.label78.TabIndex = 1;
            this.label78.Text = "Contact Lens Type";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rbElectiveContacts);
            this.panel5.Controls.Add(this.rbCoveredContacts);
            this.panel5.Location = new System.Drawing.Point(16, 25);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(141, 27);
            this.panel5.TabIndex = 0;
            // 
            // rbElectiveContacts
            // 
            this.rbElectiveContacts.AutoSize = true;
            this.rbElectiveContacts.Location = new System.Drawing.Point(75, 4);
            this.rbElectiveContacts.Name = "rbElectiveContacts";
            this.rbElectiveContacts.Size = new System.Drawing.Size(67, 19);
            this.rbElectiveContacts.TabIndex = 1;
            this.rbElectiveContacts.Text = "Elective";
            this.rbElectiveContacts.UseVisualStyleBackColor = true;
            // 
            // rbCoveredContacts
            // 
            this.rbCoveredContacts.AutoSize = true;
            this.rbCoveredContacts.Checked = true;
            this.rbCoveredContacts.Location = new System.Drawing.Point(4, 4);
            this.rbCoveredContacts.Name = "rbCoveredContacts";
            this.rbCoveredContacts.Size = new System.Drawing.Size(71, 19);
            this.rbCoveredContacts.TabIndex = 0;
            this.rbCoveredContacts.TabStop = true;
            this.rbCoveredContacts.Text = "Covered";
            this.rbCoveredContacts.UseVisualStyleBackColor = true;
            // 
            // checkContacts
            // 
            this.checkContacts.AutoSize = true;
            this.checkContacts.Location = new System.Drawing.Point(467, 26);
            this.checkContacts.Name = "checkContacts";
            this.checkContacts.Size = new System.Drawing.Size(111, 19);
            this.checkContacts.TabIndex = 108;
            this.checkContacts.Text = "Contact Service";
            this.checkContacts.UseVisualStyleBackColor = true;
            // 
            // groupFrame
            // 
            this.groupFrame.Controls.Add(this.comboFrameShape);
            this.groupFrame.Controls.Add(this.comboFrameType);
        }
    }
}
