namespace Insight3 {
  partial class recPage_pic {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_pic));
      this.miImportXml = new System.Windows.Forms.MenuItem();
      this.button8 = new System.Windows.Forms.Button();
      this.miChangeDir = new System.Windows.Forms.MenuItem();
      this.menuItem3 = new System.Windows.Forms.MenuItem();
      this.miChangeDicomDir = new System.Windows.Forms.MenuItem();
      this.miDeleteFiles = new System.Windows.Forms.MenuItem();
      this.linkLabel1 = new System.Windows.Forms.LinkLabel();
      this.button1 = new System.Windows.Forms.Button();
      this.button2 = new System.Windows.Forms.Button();
      this.miExternalEditor = new System.Windows.Forms.MenuItem();
      this.miClear = new System.Windows.Forms.MenuItem();
      this.menuItem1 = new System.Windows.Forms.MenuItem();
      this.miNew = new System.Windows.Forms.MenuItem();
      this.miPrint = new System.Windows.Forms.MenuItem();
      this.miClose = new System.Windows.Forms.MenuItem();
      this.miUndo = new System.Windows.Forms.MenuItem();
      this.menuItem2 = new System.Windows.Forms.MenuItem();
      this.miExternalPicList = new System.Windows.Forms.MenuItem();
      this.menuItem5 = new System.Windows.Forms.MenuItem();
      this.menuItem4 = new System.Windows.Forms.MenuItem();
      this.miSaveAs = new System.Windows.Forms.MenuItem();
      this.radioButtonWhite = new System.Windows.Forms.RadioButton();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.radioTympano = new System.Windows.Forms.RadioButton();
      this.groupBox8 = new System.Windows.Forms.GroupBox();
      this.audioType = new System.Windows.Forms.ComboBox();
      this.rbRightEar = new System.Windows.Forms.RadioButton();
      this.rbLeftEar = new System.Windows.Forms.RadioButton();
      this.circleColor = new System.Windows.Forms.Button();
      this.Circle = new System.Windows.Forms.RadioButton();
      this.fillColor = new System.Windows.Forms.Button();
      this.SolidCircle = new System.Windows.Forms.RadioButton();
      this.lineColor = new System.Windows.Forms.Button();
      this.audioColor = new System.Windows.Forms.Button();
      this.radioButtonAudioGram = new System.Windows.Forms.RadioButton();
      this.spotColor = new System.Windows.Forms.Button();
      this.PenColor = new System.Windows.Forms.Button();
      this.alphaColor = new System.Windows.Forms.Button();
      this.Alpha = new System.Windows.Forms.RadioButton();
      this.FreeHand = new System.Windows.Forms.RadioButton();
      this.Spot = new System.Windows.Forms.RadioButton();
      this.Line = new System.Windows.Forms.RadioButton();
      this.radioButtonGray = new System.Windows.Forms.RadioButton();
      this.radioButtonLightGray = new System.Windows.Forms.RadioButton();
      this.chkEyeLids = new System.Windows.Forms.CheckBox();
      this.radioButtonBlack = new System.Windows.Forms.RadioButton();
      this.button3 = new System.Windows.Forms.Button();
      this.button5 = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.radioButtonDicomFolder = new System.Windows.Forms.RadioButton();
      this.radioButtonDicom = new System.Windows.Forms.RadioButton();
      this.radioButtonAmsler = new System.Windows.Forms.RadioButton();
      this.radioButtonBlank = new System.Windows.Forms.RadioButton();
      this.radioButtonDotMatrix = new System.Windows.Forms.RadioButton();
      this.radioButtonUploadExternal = new System.Windows.Forms.RadioButton();
      this.radioButtonCornea = new System.Windows.Forms.RadioButton();
      this.radioButtonUpload = new System.Windows.Forms.RadioButton();
      this.radioButtonWebCam = new System.Windows.Forms.RadioButton();
      this.radioButtonInternal = new System.Windows.Forms.RadioButton();
      this.radioButtonExternal = new System.Windows.Forms.RadioButton();
      this.radioButtonBoth = new System.Windows.Forms.RadioButton();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.trackBar2 = new System.Windows.Forms.TrackBar();
      this.button10 = new System.Windows.Forms.Button();
      this.button11 = new System.Windows.Forms.Button();
      this.button12 = new System.Windows.Forms.Button();
      this.button14 = new System.Windows.Forms.Button();
      this.button9 = new System.Windows.Forms.Button();
      this.button6 = new System.Windows.Forms.Button();
      this.textBox2 = new System.Windows.Forms.TextBox();
      this.button4 = new System.Windows.Forms.Button();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.trackBar1 = new System.Windows.Forms.TrackBar();
      this.button15 = new System.Windows.Forms.Button();
      this.button16 = new System.Windows.Forms.Button();
      this.button17 = new System.Windows.Forms.Button();
      this.button18 = new System.Windows.Forms.Button();
      this.button19 = new System.Windows.Forms.Button();
      this.button7 = new System.Windows.Forms.Button();
      this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.importPrev = new System.Windows.Forms.Button();
      this.colorDialog1 = new System.Windows.Forms.ColorDialog();
      this.panel9 = new System.Windows.Forms.Panel();
      this.panel6 = new System.Windows.Forms.Panel();
      this.panel5 = new System.Windows.Forms.Panel();
      this.panel7 = new System.Windows.Forms.Panel();
      this.panel8 = new System.Windows.Forms.Panel();
      this.panel3 = new System.Windows.Forms.Panel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.panel4 = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.groupBox6 = new System.Windows.Forms.GroupBox();
      this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
      this.chkCRT = new System.Windows.Forms.CheckBox();
      this.chkBRT = new System.Windows.Forms.CheckBox();
      this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
      this.groupBox7 = new System.Windows.Forms.GroupBox();
      this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
      this.chkCLT = new System.Windows.Forms.CheckBox();
      this.chkBLT = new System.Windows.Forms.CheckBox();
      this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
      this.panel10 = new System.Windows.Forms.Panel();
      this.panel11 = new System.Windows.Forms.Panel();
      this.panel12 = new System.Windows.Forms.Panel();
      this.panelVisionAudio = new System.Windows.Forms.Panel();
      this.radioAudio = new System.Windows.Forms.RadioButton();
      this.radioOpto = new System.Windows.Forms.RadioButton();
      this.groupBox4.SuspendLayout();
      this.groupBox8.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).BeginInit();
      this.groupBox3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
      this.groupBox5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.groupBox6.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
      this.groupBox7.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
      this.panelVisionAudio.SuspendLayout();
      this.SuspendLayout();
      this.miImportXml.Index = 2;
      this.miImportXml.Text = "Import XML to Notes";
      this.miImportXml.Click += new System.EventHandler(this.miImportXml_Click);
      // 
      // button8
      // 
      this.button8.BackColor = System.Drawing.Color.Navy;
      this.button8.ForeColor = System.Drawing.Color.White;
      this.button8.Location = new System.Drawing.Point(361, 3);
      this.button8.Name = "button8";
      this.button8.Size = new System.Drawing.Size(56, 23);
      this.button8.TabIndex = 87;
      this.button8.Text = "Update";
      this.button8.UseVisualStyleBackColor = false;
      this.button8.Visible = false;
      this.button8.Click += new System.EventHandler(this.button8_Click);
      // 
      // miChangeDir
      // 
      this.miChangeDir.Index = 0;
      this.miChangeDir.Text = "Change Directory";
      this.miChangeDir.Click += new System.EventHandler(this.miChangeDir_Click);
      // 
      // menuItem3
      // 
      this.menuItem3.Index = 2;
      this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miChangeDir,
            this.miChangeDicomDir,
            this.miImportXml,
            this.miDeleteFiles});
      this.menuItem3.Text = "Import";
      // 
      // miChangeDicomDir
      // 
      this.miChangeDicomDir.Index = 1;
      this.miChangeDicomDir.Text = "Change Dicom Directory";
      this.miChangeDicomDir.Click += new System.EventHandler(this.miChangeDicomDir_Click);
      // 
      // miDeleteFiles
      // 
      this.miDeleteFiles.Index = 3;
      this.miDeleteFiles.Text = "Delete Files After Import";
      this.miDeleteFiles.Click += new System.EventHandler(this.miDeleteFiles_Click);
      // 
      // linkLabel1
      // 
      this.linkLabel1.AutoSize = true;
      this.linkLabel1.Location = new System.Drawing.Point(14, 35);
      this.linkLabel1.Name = "linkLabel1";
      this.linkLabel1.Size = new System.Drawing.Size(13, 13);
      this.linkLabel1.TabIndex = 83;
      this.linkLabel1.TabStop = true;
      this.linkLabel1.Text = "+";
      this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
      // 
      // button1
      // 
      this.button1.BackColor = System.Drawing.Color.Navy;
      this.button1.ForeColor = System.Drawing.Color.White;
      this.button1.Location = new System.Drawing.Point(419, 3);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(56, 23);
      this.button1.TabIndex = 66;
      this.button1.Text = "Delete";
      this.button1.UseVisualStyleBackColor = false;
      this.button1.VisibleChanged += new System.EventHandler(this.button1_VisibleChanged);
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // button2
      // 
      this.button2.BackColor = System.Drawing.Color.Navy;
      this.button2.ForeColor = System.Drawing.Color.White;
      this.button2.Location = new System.Drawing.Point(477, 3);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(112, 23);
      this.button2.TabIndex = 81;
      this.button2.Text = "Save Image to File";
      this.button2.UseVisualStyleBackColor = false;
      this.button2.Click += new System.EventHandler(this.miSaveAs_Click);
      // 
      // miExternalEditor
      // 
      this.miExternalEditor.Index = 2;
      this.miExternalEditor.Text = "Launch external editor";
      this.miExternalEditor.Click += new System.EventHandler(this.miExternalEditor_Click);
      // 
      // miClear
      // 
      this.miClear.Index = 1;
      this.miClear.Text = "Clear";
      this.miClear.Click += new System.EventHandler(this.miClear_Click);
      // 
      // menuItem1
      // 
      this.menuItem1.Index = 0;
      this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miNew,
            this.miPrint,
            this.miClose});
      this.menuItem1.Text = "File";
      // 
      // miNew
      // 
      this.miNew.Index = 0;
      this.miNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
      this.miNew.Text = "Create New Image";
      this.miNew.Click += new System.EventHandler(this.button4_Click);
      // 
      // miPrint
      // 
      this.miPrint.Index = 1;
      this.miPrint.Shortcut = System.Windows.Forms.Shortcut.F4;
      this.miPrint.Text = "Print";
      this.miPrint.Click += new System.EventHandler(this.miPrint_Click);
      // 
      // miClose
      // 
      this.miClose.Index = 2;
      this.miClose.Shortcut = System.Windows.Forms.Shortcut.AltF4;
      this.miClose.Text = "Close";
      this.miClose.Click += new System.EventHandler(this.miClose_Click);
      // 
      // miUndo
      // 
      this.miUndo.Index = 0;
      this.miUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
      this.miUndo.Text = "Undo";
      this.miUndo.Click += new System.EventHandler(this.miUndo_Click);
      // 
      // menuItem2
      // 
      this.menuItem2.Index = 1;
      this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miUndo,
            this.miClear,
            this.miExternalEditor,
            this.miExternalPicList,
            this.menuItem5});
      this.menuItem2.Text = "Edit";
      // 
      // miExternalPicList
      // 
      this.miExternalPicList.Index = 3;
      this.miExternalPicList.Text = "Picture List";
      this.miExternalPicList.Click += new System.EventHandler(this.miExternalPicList_Click);
      // 
      // menuItem5
      // 
      this.menuItem5.Enabled = false;
      this.menuItem5.Index = 4;
      this.menuItem5.Text = "Rotate";
      this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
      // 
      // menuItem4
      // 
      this.menuItem4.Index = 3;
      this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miSaveAs});
      this.menuItem4.Text = "Export";
      // 
      // miSaveAs
      // 
      this.miSaveAs.Index = 0;
      this.miSaveAs.Text = "Save Image to File";
      this.miSaveAs.Click += new System.EventHandler(this.miSaveAs_Click);
      // 
      // radioButtonWhite
      // 
      this.radioButtonWhite.AutoSize = true;
      this.radioButtonWhite.Location = new System.Drawing.Point(30, 61);
      this.radioButtonWhite.Name = "radioButtonWhite";
      this.radioButtonWhite.Size = new System.Drawing.Size(53, 17);
      this.radioButtonWhite.TabIndex = 48;
      this.radioButtonWhite.Text = "White";
      // 
      // textBox1
      // 
      this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.textBox1.Location = new System.Drawing.Point(29, 303);
      this.textBox1.Multiline = true;
      this.textBox1.Name = "textBox1";
      this.textBox1.ReadOnly = true;
      this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textBox1.Size = new System.Drawing.Size(400, 107);
      this.textBox1.TabIndex = 74;
      // 
      // groupBox4
      // 
      this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox4.Controls.Add(this.radioTympano);
      this.groupBox4.Controls.Add(this.groupBox8);
      this.groupBox4.Controls.Add(this.circleColor);
      this.groupBox4.Controls.Add(this.Circle);
      this.groupBox4.Controls.Add(this.fillColor);
      this.groupBox4.Controls.Add(this.SolidCircle);
      this.groupBox4.Controls.Add(this.lineColor);
      this.groupBox4.Controls.Add(this.audioColor);
      this.groupBox4.Controls.Add(this.radioButtonAudioGram);
      this.groupBox4.Controls.Add(this.spotColor);
      this.groupBox4.Controls.Add(this.PenColor);
      this.groupBox4.Controls.Add(this.alphaColor);
      this.groupBox4.Controls.Add(this.Alpha);
      this.groupBox4.Controls.Add(this.FreeHand);
      this.groupBox4.Controls.Add(this.Spot);
      this.groupBox4.Controls.Add(this.Line);
      this.groupBox4.Enabled = false;
      this.groupBox4.Location = new System.Drawing.Point(446, 250);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(144, 69);
      this.groupBox4.TabIndex = 70;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "Drawing Type";
      // 
      // radioTympano
      // 
      this.radioTympano.AutoSize = true;
      this.radioTympano.Location = new System.Drawing.Point(21, 69);
      this.radioTympano.Name = "radioTympano";
      this.radioTympano.Size = new System.Drawing.Size(84, 17);
      this.radioTympano.TabIndex = 93;
      this.radioTympano.Text = "Typanogram";
      this.radioTympano.Visible = false;
      // 
      // groupBox8
      // 
      this.groupBox8.Controls.Add(this.audioType);
      this.groupBox8.Controls.Add(this.rbRightEar);
      this.groupBox8.Controls.Add(this.rbLeftEar);
      this.groupBox8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
      this.groupBox8.Location = new System.Drawing.Point(-1, 87);
      this.groupBox8.Name = "groupBox8";
      this.groupBox8.Size = new System.Drawing.Size(148, 70);
      this.groupBox8.TabIndex = 92;
      this.groupBox8.TabStop = false;
      this.groupBox8.Text = "Audio Settings";
      this.groupBox8.Visible = false;
      // 
      // audioType
      // 
      this.audioType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.audioType.FormattingEnabled = true;
      this.audioType.Items.AddRange(new object[] {
            "Air Conduction",
            "Bone Conduction",
            "Air Masked",
            "Bone Masked"});
      this.audioType.Location = new System.Drawing.Point(6, 42);
      this.audioType.Name = "audioType";
      this.audioType.Size = new System.Drawing.Size(136, 21);
      this.audioType.TabIndex = 61;
      this.audioType.SelectedIndexChanged += new System.EventHandler(this.audioType_SelectedIndexChanged);
      // 
      // rbRightEar
      // 
      this.rbRightEar.AutoSize = true;
      this.rbRightEar.Location = new System.Drawing.Point(79, 19);
      this.rbRightEar.Name = "rbRightEar";
      this.rbRightEar.Size = new System.Drawing.Size(69, 17);
      this.rbRightEar.TabIndex = 60;
      this.rbRightEar.Text = "Right Ear";
      this.rbRightEar.CheckedChanged += new System.EventHandler(this.rbRightEar_CheckedChanged);
      // 
      // rbLeftEar
      // 
      this.rbLeftEar.AutoSize = true;
      this.rbLeftEar.Checked = true;
      this.rbLeftEar.Location = new System.Drawing.Point(6, 19);
      this.rbLeftEar.Name = "rbLeftEar";
      this.rbLeftEar.Size = new System.Drawing.Size(62, 17);
      this.rbLeftEar.TabIndex = 59;
      this.rbLeftEar.TabStop = true;
      this.rbLeftEar.Text = "Left Ear";
      this.rbLeftEar.CheckedChanged += new System.EventHandler(this.rbLeftEar_CheckedChanged);
      // 
      // circleColor
      // 
      this.circleColor.BackColor = System.Drawing.Color.Black;
      this.circleColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.circleColor.Location = new System.Drawing.Point(82, 22);
      this.circleColor.Name = "circleColor";
      this.circleColor.Size = new System.Drawing.Size(10, 10);
      this.circleColor.TabIndex = 57;
      this.circleColor.UseVisualStyleBackColor = false;
      this.circleColor.Click += new System.EventHandler(this.circleColor_Click);
      // 
      // Circle
      // 
      this.Circle.Location = new System.Drawing.Point(97, 19);
      this.Circle.Name = "Circle";
      this.Circle.Size = new System.Drawing.Size(56, 16);
      this.Circle.TabIndex = 56;
      this.Circle.Text = "Circle";
      // 
      // fillColor
      // 
      this.fillColor.BackColor = System.Drawing.Color.Black;
      this.fillColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.fillColor.Location = new System.Drawing.Point(82, 54);
      this.fillColor.Name = "fillColor";
      this.fillColor.Size = new System.Drawing.Size(10, 10);
      this.fillColor.TabIndex = 57;
      this.fillColor.UseVisualStyleBackColor = false;
      this.fillColor.Click += new System.EventHandler(this.appointmentUpdate_Click);
      // 
      // SolidCircle
      // 
      this.SolidCircle.Location = new System.Drawing.Point(97, 51);
      this.SolidCircle.Name = "SolidCircle";
      this.SolidCircle.Size = new System.Drawing.Size(56, 16);
      this.SolidCircle.TabIndex = 58;
      this.SolidCircle.Text = "Fill";
      // 
      // lineColor
      // 
      this.lineColor.BackColor = System.Drawing.Color.Black;
      this.lineColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.lineColor.Location = new System.Drawing.Point(82, 38);
      this.lineColor.Name = "lineColor";
      this.lineColor.Size = new System.Drawing.Size(10, 10);
      this.lineColor.TabIndex = 54;
      this.lineColor.UseVisualStyleBackColor = false;
      this.lineColor.Click += new System.EventHandler(this.lineColor_Click);
      // 
      // audioColor
      // 
      this.audioColor.BackColor = System.Drawing.Color.Black;
      this.audioColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.audioColor.Location = new System.Drawing.Point(6, 71);
      this.audioColor.Name = "audioColor";
      this.audioColor.Size = new System.Drawing.Size(10, 10);
      this.audioColor.TabIndex = 55;
      this.audioColor.UseVisualStyleBackColor = false;
      this.audioColor.Visible = false;
      this.audioColor.Click += new System.EventHandler(this.eyeLashColor_Click);
      // 
      // radioButtonAudioGram
      // 
      this.radioButtonAudioGram.AutoSize = true;
      this.radioButtonAudioGram.Location = new System.Drawing.Point(21, 68);
      this.radioButtonAudioGram.Name = "radioButtonAudioGram";
      this.radioButtonAudioGram.Size = new System.Drawing.Size(75, 17);
      this.radioButtonAudioGram.TabIndex = 9;
      this.radioButtonAudioGram.Text = "Audiogram";
      this.radioButtonAudioGram.Visible = false;
      this.radioButtonAudioGram.CheckedChanged += new System.EventHandler(this.AudioGram_CheckedChanged);
      // 
      // spotColor
      // 
      this.spotColor.BackColor = System.Drawing.Color.Red;
      this.spotColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.spotColor.Location = new System.Drawing.Point(6, 36);
      this.spotColor.Name = "spotColor";
      this.spotColor.Size = new System.Drawing.Size(10, 10);
      this.spotColor.TabIndex = 52;
      this.spotColor.UseVisualStyleBackColor = false;
      this.spotColor.Click += new System.EventHandler(this.spotColor_Click);
      // 
      // PenColor
      // 
      this.PenColor.BackColor = System.Drawing.Color.Red;
      this.PenColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.PenColor.Location = new System.Drawing.Point(6, 20);
      this.PenColor.Name = "PenColor";
      this.PenColor.Size = new System.Drawing.Size(10, 10);
      this.PenColor.TabIndex = 50;
      this.PenColor.UseVisualStyleBackColor = false;
      this.PenColor.Click += new System.EventHandler(this.penColor_Click);
      // 
      // alphaColor
      // 
      this.alphaColor.BackColor = System.Drawing.Color.Black;
      this.alphaColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.alphaColor.Location = new System.Drawing.Point(6, 52);
      this.alphaColor.Name = "alphaColor";
      this.alphaColor.Size = new System.Drawing.Size(10, 10);
      this.alphaColor.TabIndex = 53;
      this.alphaColor.UseVisualStyleBackColor = false;
      this.alphaColor.Click += new System.EventHandler(this.alphaColor_Click);
      // 
      // Alpha
      // 
      this.Alpha.Location = new System.Drawing.Point(21, 49);
      this.Alpha.Name = "Alpha";
      this.Alpha.Size = new System.Drawing.Size(56, 16);
      this.Alpha.TabIndex = 5;
      this.Alpha.Text = "Alpha";
      this.Alpha.Click += new System.EventHandler(this.alphaColor_Click);
      // 
      // FreeHand
      // 
      this.FreeHand.Checked = true;
      this.FreeHand.Location = new System.Drawing.Point(21, 17);
      this.FreeHand.Name = "FreeHand";
      this.FreeHand.Size = new System.Drawing.Size(56, 16);
      this.FreeHand.TabIndex = 2;
      this.FreeHand.TabStop = true;
      this.FreeHand.Text = "Pen";
      // 
      // Spot
      // 
      this.Spot.Location = new System.Drawing.Point(21, 33);
      this.Spot.Name = "Spot";
      this.Spot.Size = new System.Drawing.Size(56, 16);
      this.Spot.TabIndex = 3;
      this.Spot.Text = "Spot";
      // 
      // Line
      // 
      this.Line.Location = new System.Drawing.Point(97, 35);
      this.Line.Name = "Line";
      this.Line.Size = new System.Drawing.Size(56, 16);
      this.Line.TabIndex = 7;
      this.Line.Text = "Line";
      // 
      // radioButtonGray
      // 
      this.radioButtonGray.AutoSize = true;
      this.radioButtonGray.Location = new System.Drawing.Point(30, 29);
      this.radioButtonGray.Name = "radioButtonGray";
      this.radioButtonGray.Size = new System.Drawing.Size(73, 17);
      this.radioButtonGray.TabIndex = 46;
      this.radioButtonGray.Text = "Dark Gray";
      // 
      // radioButtonLightGray
      // 
      this.radioButtonLightGray.AutoSize = true;
      this.radioButtonLightGray.Location = new System.Drawing.Point(30, 45);
      this.radioButtonLightGray.Name = "radioButtonLightGray";
      this.radioButtonLightGray.Size = new System.Drawing.Size(73, 17);
      this.radioButtonLightGray.TabIndex = 47;
      this.radioButtonLightGray.Text = "Light Gray";
      // 
      // chkEyeLids
      // 
      this.chkEyeLids.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.chkEyeLids.Location = new System.Drawing.Point(452, 407);
      this.chkEyeLids.Name = "chkEyeLids";
      this.chkEyeLids.Size = new System.Drawing.Size(104, 24);
      this.chkEyeLids.TabIndex = 73;
      this.chkEyeLids.Text = "Eye Lids";
      this.chkEyeLids.Visible = false;
      this.chkEyeLids.CheckedChanged += new System.EventHandler(this.chkEyeLids_CheckedChanged);
      // 
      // radioButtonBlack
      // 
      this.radioButtonBlack.AutoSize = true;
      this.radioButtonBlack.Checked = true;
      this.radioButtonBlack.Location = new System.Drawing.Point(30, 13);
      this.radioButtonBlack.Name = "radioButtonBlack";
      this.radioButtonBlack.Size = new System.Drawing.Size(52, 17);
      this.radioButtonBlack.TabIndex = 45;
      this.radioButtonBlack.TabStop = true;
      this.radioButtonBlack.Text = "Black";
      // 
      // button3
      // 
      this.button3.BackColor = System.Drawing.Color.White;
      this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button3.Location = new System.Drawing.Point(13, 66);
      this.button3.Name = "button3";
      this.button3.Size = new System.Drawing.Size(8, 8);
      this.button3.TabIndex = 4;
      this.button3.UseVisualStyleBackColor = false;
      this.button3.Click += new System.EventHandler(this.button3_Click);
      // 
      // button5
      // 
      this.button5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button5.Location = new System.Drawing.Point(13, 50);
      this.button5.Name = "button5";
      this.button5.Size = new System.Drawing.Size(8, 8);
      this.button5.TabIndex = 3;
      this.button5.UseVisualStyleBackColor = false;
      this.button5.Click += new System.EventHandler(this.button5_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.radioButtonDicomFolder);
      this.groupBox1.Controls.Add(this.radioButtonDicom);
      this.groupBox1.Controls.Add(this.radioButtonAmsler);
      this.groupBox1.Controls.Add(this.radioButtonBlank);
      this.groupBox1.Controls.Add(this.radioButtonDotMatrix);
      this.groupBox1.Controls.Add(this.radioButtonUploadExternal);
      this.groupBox1.Controls.Add(this.radioButtonCornea);
      this.groupBox1.Controls.Add(this.radioButtonUpload);
      this.groupBox1.Controls.Add(this.radioButtonWebCam);
      this.groupBox1.Controls.Add(this.radioButtonInternal);
      this.groupBox1.Controls.Add(this.radioButtonExternal);
      this.groupBox1.Controls.Add(this.radioButtonBoth);
      this.groupBox1.Enabled = false;
      this.groupBox1.ForeColor = System.Drawing.Color.Navy;
      this.groupBox1.Location = new System.Drawing.Point(445, 27);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(144, 219);
      this.groupBox1.TabIndex = 69;
      this.groupBox1.TabStop = false;
      this.groupBox1.EnabledChanged += new System.EventHandler(this.groupBox1_EnabledChanged);
      // 
      // radioButtonDicomFolder
      // 
      this.radioButtonDicomFolder.AutoSize = true;
      this.radioButtonDicomFolder.Location = new System.Drawing.Point(8, 145);
      this.radioButtonDicomFolder.Name = "radioButtonDicomFolder";
      this.radioButtonDicomFolder.Size = new System.Drawing.Size(130, 17);
      this.radioButtonDicomFolder.TabIndex = 21;
      this.radioButtonDicomFolder.Text = "Upload Dicom (Folder)";
      this.radioButtonDicomFolder.CheckedChanged += new System.EventHandler(this.radioButtonDicomFolder_CheckedChanged);
      // 
      // radioButtonDicom
      // 
      this.radioButtonDicom.AutoSize = true;
      this.radioButtonDicom.Location = new System.Drawing.Point(8, 127);
      this.radioButtonDicom.Name = "radioButtonDicom";
      this.radioButtonDicom.Size = new System.Drawing.Size(92, 17);
      this.radioButtonDicom.TabIndex = 20;
      this.radioButtonDicom.Text = "Upload Dicom";
      this.radioButtonDicom.CheckedChanged += new System.EventHandler(this.radioButtonDicom_CheckedChanged);
      // 
      // radioButtonAmsler
      // 
      this.radioButtonAmsler.AutoSize = true;
      this.radioButtonAmsler.Location = new System.Drawing.Point(8, 93);
      this.radioButtonAmsler.Name = "radioButtonAmsler";
      this.radioButtonAmsler.Size = new System.Drawing.Size(78, 17);
      this.radioButtonAmsler.TabIndex = 11;
      this.radioButtonAmsler.Text = "Amsler Grid";
      this.radioButtonAmsler.CheckedChanged += new System.EventHandler(this.radioButtonAmsler_CheckedChanged);
      // 
      // radioButtonBlank
      // 
      this.radioButtonBlank.AutoSize = true;
      this.radioButtonBlank.Location = new System.Drawing.Point(8, 196);
      this.radioButtonBlank.Name = "radioButtonBlank";
      this.radioButtonBlank.Size = new System.Drawing.Size(52, 17);
      this.radioButtonBlank.TabIndex = 19;
      this.radioButtonBlank.Text = "Blank";
      this.radioButtonBlank.CheckedChanged += new System.EventHandler(this.radioButtonBlank_CheckedChanged);
      // 
      // radioButtonDotMatrix
      // 
      this.radioButtonDotMatrix.AutoSize = true;
      this.radioButtonDotMatrix.Location = new System.Drawing.Point(8, 76);
      this.radioButtonDotMatrix.Name = "radioButtonDotMatrix";
      this.radioButtonDotMatrix.Size = new System.Drawing.Size(73, 17);
      this.radioButtonDotMatrix.TabIndex = 9;
      this.radioButtonDotMatrix.Text = "Dot Matrix";
      this.radioButtonDotMatrix.CheckedChanged += new System.EventHandler(this.radioButDotMatrix_CheckedChanged);
      // 
      // radioButtonUploadExternal
      // 
      this.radioButtonUploadExternal.AutoSize = true;
      this.radioButtonUploadExternal.Location = new System.Drawing.Point(8, 179);
      this.radioButtonUploadExternal.Name = "radioButtonUploadExternal";
      this.radioButtonUploadExternal.Size = new System.Drawing.Size(128, 17);
      this.radioButtonUploadExternal.TabIndex = 17;
      this.radioButtonUploadExternal.Text = "Upload (External App)";
      this.radioButtonUploadExternal.CheckedChanged += new System.EventHandler(this.radioButtonUploadExternal_CheckedChanged);
      // 
      // radioButtonCornea
      // 
      this.radioButtonCornea.AutoSize = true;
      this.radioButtonCornea.Location = new System.Drawing.Point(8, 59);
      this.radioButtonCornea.Name = "radioButtonCornea";
      this.radioButtonCornea.Size = new System.Drawing.Size(59, 17);
      this.radioButtonCornea.TabIndex = 7;
      this.radioButtonCornea.Text = "Cornea";
      this.radioButtonCornea.CheckedChanged += new System.EventHandler(this.radioButtonCornea_CheckedChanged);
      // 
      // radioButtonUpload
      // 
      this.radioButtonUpload.AutoSize = true;
      this.radioButtonUpload.Location = new System.Drawing.Point(8, 162);
      this.radioButtonUpload.Name = "radioButtonUpload";
      this.radioButtonUpload.Size = new System.Drawing.Size(59, 17);
      this.radioButtonUpload.TabIndex = 15;
      this.radioButtonUpload.Text = "Upload";
      this.radioButtonUpload.CheckedChanged += new System.EventHandler(this.radioButtonUpload_CheckedChanged);
      // 
      // radioButtonWebCam
      // 
      this.radioButtonWebCam.AutoSize = true;
      this.radioButtonWebCam.Location = new System.Drawing.Point(8, 110);
      this.radioButtonWebCam.Name = "radioButtonWebCam";
      this.radioButtonWebCam.Size = new System.Drawing.Size(69, 17);
      this.radioButtonWebCam.TabIndex = 13;
      this.radioButtonWebCam.Text = "WebCam";
      this.radioButtonWebCam.CheckedChanged += new System.EventHandler(this.radioButtonWebCam_CheckedChanged);
      // 
      // radioButtonInternal
      // 
      this.radioButtonInternal.AutoSize = true;
      this.radioButtonInternal.Location = new System.Drawing.Point(8, 25);
      this.radioButtonInternal.Name = "radioButtonInternal";
      this.radioButtonInternal.Size = new System.Drawing.Size(60, 17);
      this.radioButtonInternal.TabIndex = 3;
      this.radioButtonInternal.Text = "Internal";
      this.radioButtonInternal.CheckedChanged += new System.EventHandler(this.radioButtonInternal_CheckedChanged);
      // 
      // radioButtonExternal
      // 
      this.radioButtonExternal.AutoSize = true;
      this.radioButtonExternal.Location = new System.Drawing.Point(8, 42);
      this.radioButtonExternal.Name = "radioButtonExternal";
      this.radioButtonExternal.Size = new System.Drawing.Size(63, 17);
      this.radioButtonExternal.TabIndex = 5;
      this.radioButtonExternal.Text = "External";
      this.radioButtonExternal.CheckedChanged += new System.EventHandler(this.radioButtonExternal_CheckedChanged);
      // 
      // radioButtonBoth
      // 
      this.radioButtonBoth.AutoSize = true;
      this.radioButtonBoth.Checked = true;
      this.radioButtonBoth.Location = new System.Drawing.Point(8, 8);
      this.radioButtonBoth.Name = "radioButtonBoth";
      this.radioButtonBoth.Size = new System.Drawing.Size(47, 17);
      this.radioButtonBoth.TabIndex = 1;
      this.radioButtonBoth.TabStop = true;
      this.radioButtonBoth.Text = "Both";
      this.radioButtonBoth.CheckedChanged += new System.EventHandler(this.radioButtonBoth_CheckedChanged);
      // 
      // groupBox2
      // 
      this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox2.Controls.Add(this.trackBar2);
      this.groupBox2.Controls.Add(this.button10);
      this.groupBox2.Controls.Add(this.button11);
      this.groupBox2.Controls.Add(this.button12);
      this.groupBox2.Controls.Add(this.button14);
      this.groupBox2.Controls.Add(this.button9);
      this.groupBox2.Location = new System.Drawing.Point(519, 325);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(56, 80);
      this.groupBox2.TabIndex = 72;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "    OS    ";
      this.groupBox2.Visible = false;
      // 
      // trackBar2
      // 
      this.trackBar2.LargeChange = 1;
      this.trackBar2.Location = new System.Drawing.Point(8, 16);
      this.trackBar2.Maximum = 3;
      this.trackBar2.Name = "trackBar2";
      this.trackBar2.Orientation = System.Windows.Forms.Orientation.Vertical;
      this.trackBar2.Size = new System.Drawing.Size(45, 48);
      this.trackBar2.TabIndex = 1;
      this.trackBar2.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
      this.trackBar2.Scroll += new System.EventHandler(this.trackBar2_Scroll);
      // 
      // button10
      // 
      this.button10.BackColor = System.Drawing.Color.ForestGreen;
      this.button10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button10.Location = new System.Drawing.Point(32, 64);
      this.button10.Name = "button10";
      this.button10.Size = new System.Drawing.Size(8, 8);
      this.button10.TabIndex = 4;
      this.button10.UseVisualStyleBackColor = false;
      this.button10.Click += new System.EventHandler(this.rightEyeColor);
      // 
      // button11
      // 
      this.button11.BackColor = System.Drawing.Color.SteelBlue;
      this.button11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button11.Location = new System.Drawing.Point(24, 64);
      this.button11.Name = "button11";
      this.button11.Size = new System.Drawing.Size(8, 8);
      this.button11.TabIndex = 3;
      this.button11.UseVisualStyleBackColor = false;
      this.button11.Click += new System.EventHandler(this.rightEyeColor);
      // 
      // button12
      // 
      this.button12.BackColor = System.Drawing.Color.Sienna;
      this.button12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button12.Location = new System.Drawing.Point(8, 64);
      this.button12.Name = "button12";
      this.button12.Size = new System.Drawing.Size(8, 8);
      this.button12.TabIndex = 2;
      this.button12.UseVisualStyleBackColor = false;
      this.button12.Click += new System.EventHandler(this.rightEyeColor);
      // 
      // button14
      // 
      this.button14.BackColor = System.Drawing.Color.Peru;
      this.button14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button14.Location = new System.Drawing.Point(16, 64);
      this.button14.Name = "button14";
      this.button14.Size = new System.Drawing.Size(8, 8);
      this.button14.TabIndex = 44;
      this.button14.UseVisualStyleBackColor = false;
      this.button14.Click += new System.EventHandler(this.rightEyeColor);
      // 
      // button9
      // 
      this.button9.BackColor = System.Drawing.Color.White;
      this.button9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button9.Location = new System.Drawing.Point(40, 64);
      this.button9.Name = "button9";
      this.button9.Size = new System.Drawing.Size(8, 8);
      this.button9.TabIndex = 5;
      this.button9.UseVisualStyleBackColor = false;
      this.button9.Click += new System.EventHandler(this.rightEyeColor);
      // 
      // button6
      // 
      this.button6.BackColor = System.Drawing.Color.Black;
      this.button6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button6.Location = new System.Drawing.Point(13, 17);
      this.button6.Name = "button6";
      this.button6.Size = new System.Drawing.Size(8, 8);
      this.button6.TabIndex = 2;
      this.button6.UseVisualStyleBackColor = false;
      this.button6.Click += new System.EventHandler(this.button6_Click);
      // 
      // textBox2
      // 
      this.textBox2.Location = new System.Drawing.Point(98, 3);
      this.textBox2.Name = "textBox2";
      this.textBox2.Size = new System.Drawing.Size(208, 20);
      this.textBox2.TabIndex = 67;
      this.textBox2.Visible = false;
      // 
      // button4
      // 
      this.button4.BackColor = System.Drawing.Color.Navy;
      this.button4.ForeColor = System.Drawing.Color.White;
      this.button4.Location = new System.Drawing.Point(312, 3);
      this.button4.Name = "button4";
      this.button4.Size = new System.Drawing.Size(47, 23);
      this.button4.TabIndex = 65;
      this.button4.Text = "New";
      this.button4.UseVisualStyleBackColor = false;
      this.button4.Click += new System.EventHandler(this.button4_Click);
      // 
      // groupBox3
      // 
      this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox3.Controls.Add(this.trackBar1);
      this.groupBox3.Controls.Add(this.button15);
      this.groupBox3.Controls.Add(this.button16);
      this.groupBox3.Controls.Add(this.button17);
      this.groupBox3.Controls.Add(this.button18);
      this.groupBox3.Controls.Add(this.button19);
      this.groupBox3.Location = new System.Drawing.Point(446, 325);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(56, 80);
      this.groupBox3.TabIndex = 71;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "    OD    ";
      this.groupBox3.Visible = false;
      // 
      // trackBar1
      // 
      this.trackBar1.LargeChange = 1;
      this.trackBar1.Location = new System.Drawing.Point(8, 16);
      this.trackBar1.Maximum = 3;
      this.trackBar1.Name = "trackBar1";
      this.trackBar1.Orientation = System.Windows.Forms.Orientation.Vertical;
      this.trackBar1.Size = new System.Drawing.Size(45, 48);
      this.trackBar1.TabIndex = 1;
      this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
      this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
      // 
      // button15
      // 
      this.button15.BackColor = System.Drawing.Color.ForestGreen;
      this.button15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button15.Location = new System.Drawing.Point(32, 64);
      this.button15.Name = "button15";
      this.button15.Size = new System.Drawing.Size(10, 8);
      this.button15.TabIndex = 5;
      this.button15.UseVisualStyleBackColor = false;
      this.button15.Click += new System.EventHandler(this.leftEyeColor);
      // 
      // button16
      // 
      this.button16.BackColor = System.Drawing.Color.SteelBlue;
      this.button16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button16.Location = new System.Drawing.Point(24, 64);
      this.button16.Name = "button16";
      this.button16.Size = new System.Drawing.Size(10, 8);
      this.button16.TabIndex = 4;
      this.button16.UseVisualStyleBackColor = false;
      this.button16.Click += new System.EventHandler(this.leftEyeColor);
      // 
      // button17
      // 
      this.button17.BackColor = System.Drawing.Color.Sienna;
      this.button17.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button17.Location = new System.Drawing.Point(8, 64);
      this.button17.Name = "button17";
      this.button17.Size = new System.Drawing.Size(10, 8);
      this.button17.TabIndex = 2;
      this.button17.UseVisualStyleBackColor = false;
      this.button17.Click += new System.EventHandler(this.leftEyeColor);
      // 
      // button18
      // 
      this.button18.BackColor = System.Drawing.Color.Peru;
      this.button18.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button18.Location = new System.Drawing.Point(16, 64);
      this.button18.Name = "button18";
      this.button18.Size = new System.Drawing.Size(10, 8);
      this.button18.TabIndex = 3;
      this.button18.UseVisualStyleBackColor = false;
      this.button18.Click += new System.EventHandler(this.leftEyeColor);
      // 
      // button19
      // 
      this.button19.BackColor = System.Drawing.Color.White;
      this.button19.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button19.Location = new System.Drawing.Point(40, 64);
      this.button19.Name = "button19";
      this.button19.Size = new System.Drawing.Size(8, 8);
      this.button19.TabIndex = 6;
      this.button19.UseVisualStyleBackColor = false;
      this.button19.Click += new System.EventHandler(this.leftEyeColor);
      // 
      // button7
      // 
      this.button7.BackColor = System.Drawing.Color.Gray;
      this.button7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.button7.Location = new System.Drawing.Point(13, 34);
      this.button7.Name = "button7";
      this.button7.Size = new System.Drawing.Size(8, 8);
      this.button7.TabIndex = 44;
      this.button7.UseVisualStyleBackColor = false;
      this.button7.Click += new System.EventHandler(this.button7_Click);
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3,
            this.menuItem4});
      // 
      // comboBox1
      // 
      this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox1.Location = new System.Drawing.Point(10, 3);
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size(296, 21);
      this.comboBox1.TabIndex = 68;
      this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
      // 
      // groupBox5
      // 
      this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox5.Controls.Add(this.radioButtonWhite);
      this.groupBox5.Controls.Add(this.radioButtonGray);
      this.groupBox5.Controls.Add(this.radioButtonLightGray);
      this.groupBox5.Controls.Add(this.radioButtonBlack);
      this.groupBox5.Controls.Add(this.button3);
      this.groupBox5.Controls.Add(this.button5);
      this.groupBox5.Controls.Add(this.button6);
      this.groupBox5.Controls.Add(this.button7);
      this.groupBox5.Location = new System.Drawing.Point(445, 255);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Size = new System.Drawing.Size(145, 86);
      this.groupBox5.TabIndex = 78;
      this.groupBox5.TabStop = false;
      this.groupBox5.Text = "Dot Matrix Tools";
      this.groupBox5.Visible = false;
      // 
      // importPrev
      // 
      this.importPrev.BackColor = System.Drawing.Color.Navy;
      this.importPrev.ForeColor = System.Drawing.Color.White;
      this.importPrev.Location = new System.Drawing.Point(478, 3);
      this.importPrev.Name = "importPrev";
      this.importPrev.Size = new System.Drawing.Size(112, 23);
      this.importPrev.TabIndex = 88;
      this.importPrev.Text = "Import Previous";
      this.importPrev.UseVisualStyleBackColor = false;
      this.importPrev.Visible = false;
      this.importPrev.Click += new System.EventHandler(this.importPrev_Click);
      // 
      // colorDialog1
      // 
      this.colorDialog1.AnyColor = true;
      this.colorDialog1.FullOpen = true;
      // 
      // panel9
      // 
      this.panel9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel9.BackgroundImage")));
      this.panel9.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panel9.ForeColor = System.Drawing.Color.White;
      this.panel9.Location = new System.Drawing.Point(6, 201);
      this.panel9.Name = "panel9";
      this.panel9.Size = new System.Drawing.Size(15, 15);
      this.panel9.TabIndex = 87;
      this.panel9.Visible = false;
      // 
      // panel6
      // 
      this.panel6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel6.BackgroundImage")));
      this.panel6.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panel6.ForeColor = System.Drawing.Color.White;
      this.panel6.Location = new System.Drawing.Point(7, 129);
      this.panel6.Name = "panel6";
      this.panel6.Size = new System.Drawing.Size(16, 19);
      this.panel6.TabIndex = 84;
      this.panel6.Visible = false;
      // 
      // panel5
      // 
      this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
      this.panel5.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panel5.Location = new System.Drawing.Point(5, 107);
      this.panel5.Name = "panel5";
      this.panel5.Size = new System.Drawing.Size(16, 16);
      this.panel5.TabIndex = 82;
      this.panel5.Visible = false;
      // 
      // panel7
      // 
      this.panel7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel7.BackgroundImage")));
      this.panel7.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panel7.ForeColor = System.Drawing.Color.White;
      this.panel7.Location = new System.Drawing.Point(7, 154);
      this.panel7.Name = "panel7";
      this.panel7.Size = new System.Drawing.Size(15, 10);
      this.panel7.TabIndex = 85;
      this.panel7.Visible = false;
      // 
      // panel8
      // 
      this.panel8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel8.BackgroundImage")));
      this.panel8.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panel8.ForeColor = System.Drawing.Color.White;
      this.panel8.Location = new System.Drawing.Point(8, 180);
      this.panel8.Name = "panel8";
      this.panel8.Size = new System.Drawing.Size(13, 15);
      this.panel8.TabIndex = 86;
      this.panel8.Visible = false;
      // 
      // panel3
      // 
      this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
      this.panel3.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panel3.Location = new System.Drawing.Point(5, 59);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(393, 237);
      this.panel3.TabIndex = 77;
      this.panel3.Visible = false;
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.BackColor = System.Drawing.Color.White;
      this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
      this.panel1.Location = new System.Drawing.Point(29, 35);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(400, 266);
      this.panel1.TabIndex = 75;
      this.panel1.TabStop = true;
      this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
      this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
      // 
      // pictureBox1
      // 
      this.pictureBox1.Location = new System.Drawing.Point(29, 35);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(400, 304);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 79;
      this.pictureBox1.TabStop = false;
      this.pictureBox1.Visible = false;
      // 
      // panel4
      // 
      this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
      this.panel4.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panel4.Location = new System.Drawing.Point(5, 83);
      this.panel4.Name = "panel4";
      this.panel4.Size = new System.Drawing.Size(16, 18);
      this.panel4.TabIndex = 80;
      this.panel4.Visible = false;
      // 
      // panel2
      // 
      this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
      this.panel2.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panel2.Location = new System.Drawing.Point(5, 35);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(16, 18);
      this.panel2.TabIndex = 76;
      this.panel2.Visible = false;
      // 
      // groupBox6
      // 
      this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox6.Controls.Add(this.numericUpDown3);
      this.groupBox6.Controls.Add(this.chkCRT);
      this.groupBox6.Controls.Add(this.chkBRT);
      this.groupBox6.Controls.Add(this.numericUpDown1);
      this.groupBox6.Location = new System.Drawing.Point(447, 325);
      this.groupBox6.Name = "groupBox6";
      this.groupBox6.Size = new System.Drawing.Size(56, 106);
      this.groupBox6.TabIndex = 89;
      this.groupBox6.TabStop = false;
      this.groupBox6.Text = "    OD    ";
      this.groupBox6.Visible = false;
      // 
      // numericUpDown3
      // 
      this.numericUpDown3.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.numericUpDown3.Location = new System.Drawing.Point(6, 40);
      this.numericUpDown3.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
      this.numericUpDown3.Minimum = new decimal(new int[] {
            400,
            0,
            0,
            -2147483648});
      this.numericUpDown3.Name = "numericUpDown3";
      this.numericUpDown3.Size = new System.Drawing.Size(44, 20);
      this.numericUpDown3.TabIndex = 76;
      this.numericUpDown3.Visible = false;
      this.numericUpDown3.ValueChanged += new System.EventHandler(this.numericUpDown3_ValueChanged);
      // 
      // chkCRT
      // 
      this.chkCRT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.chkCRT.Location = new System.Drawing.Point(2, 81);
      this.chkCRT.Name = "chkCRT";
      this.chkCRT.Size = new System.Drawing.Size(63, 24);
      this.chkCRT.TabIndex = 75;
      this.chkCRT.Text = "Type C";
      this.chkCRT.Visible = false;
      this.chkCRT.CheckedChanged += new System.EventHandler(this.chkCRT_CheckedChanged);
      // 
      // chkBRT
      // 
      this.chkBRT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.chkBRT.Location = new System.Drawing.Point(2, 60);
      this.chkBRT.Name = "chkBRT";
      this.chkBRT.Size = new System.Drawing.Size(63, 24);
      this.chkBRT.TabIndex = 74;
      this.chkBRT.Text = "Type B";
      this.chkBRT.Visible = false;
      this.chkBRT.CheckedChanged += new System.EventHandler(this.chkBRT_CheckedChanged);
      // 
      // numericUpDown1
      // 
      this.numericUpDown1.DecimalPlaces = 2;
      this.numericUpDown1.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
      this.numericUpDown1.Location = new System.Drawing.Point(6, 19);
      this.numericUpDown1.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDown1.Name = "numericUpDown1";
      this.numericUpDown1.Size = new System.Drawing.Size(44, 20);
      this.numericUpDown1.TabIndex = 0;
      this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
      // 
      // groupBox7
      // 
      this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox7.Controls.Add(this.numericUpDown4);
      this.groupBox7.Controls.Add(this.chkCLT);
      this.groupBox7.Controls.Add(this.chkBLT);
      this.groupBox7.Controls.Add(this.numericUpDown2);
      this.groupBox7.Location = new System.Drawing.Point(519, 325);
      this.groupBox7.Name = "groupBox7";
      this.groupBox7.Size = new System.Drawing.Size(56, 106);
      this.groupBox7.TabIndex = 90;
      this.groupBox7.TabStop = false;
      this.groupBox7.Text = "    OS    ";
      this.groupBox7.Visible = false;
      // 
      // numericUpDown4
      // 
      this.numericUpDown4.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.numericUpDown4.Location = new System.Drawing.Point(6, 40);
      this.numericUpDown4.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
      this.numericUpDown4.Minimum = new decimal(new int[] {
            400,
            0,
            0,
            -2147483648});
      this.numericUpDown4.Name = "numericUpDown4";
      this.numericUpDown4.Size = new System.Drawing.Size(44, 20);
      this.numericUpDown4.TabIndex = 78;
      this.numericUpDown4.Visible = false;
      this.numericUpDown4.ValueChanged += new System.EventHandler(this.numericUpDown4_ValueChanged);
      // 
      // chkCLT
      // 
      this.chkCLT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.chkCLT.Location = new System.Drawing.Point(0, 82);
      this.chkCLT.Name = "chkCLT";
      this.chkCLT.Size = new System.Drawing.Size(63, 24);
      this.chkCLT.TabIndex = 77;
      this.chkCLT.Text = "Type C";
      this.chkCLT.Visible = false;
      this.chkCLT.CheckedChanged += new System.EventHandler(this.chkCLT_CheckedChanged);
      // 
      // chkBLT
      // 
      this.chkBLT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.chkBLT.Location = new System.Drawing.Point(0, 61);
      this.chkBLT.Name = "chkBLT";
      this.chkBLT.Size = new System.Drawing.Size(63, 24);
      this.chkBLT.TabIndex = 76;
      this.chkBLT.Text = "Type B";
      this.chkBLT.Visible = false;
      this.chkBLT.CheckedChanged += new System.EventHandler(this.chkBLT_CheckedChanged);
      // 
      // numericUpDown2
      // 
      this.numericUpDown2.DecimalPlaces = 2;
      this.numericUpDown2.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
      this.numericUpDown2.Location = new System.Drawing.Point(6, 19);
      this.numericUpDown2.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDown2.Name = "numericUpDown2";
      this.numericUpDown2.Size = new System.Drawing.Size(44, 20);
      this.numericUpDown2.TabIndex = 0;
      this.numericUpDown2.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
      // 
      // panel10
      // 
      this.panel10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel10.BackgroundImage")));
      this.panel10.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panel10.ForeColor = System.Drawing.Color.White;
      this.panel10.Location = new System.Drawing.Point(7, 231);
      this.panel10.Name = "panel10";
      this.panel10.Size = new System.Drawing.Size(15, 15);
      this.panel10.TabIndex = 91;
      this.panel10.Visible = false;
      // 
      // panel11
      // 
      this.panel11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel11.BackgroundImage")));
      this.panel11.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panel11.ForeColor = System.Drawing.Color.White;
      this.panel11.Location = new System.Drawing.Point(5, 255);
      this.panel11.Name = "panel11";
      this.panel11.Size = new System.Drawing.Size(15, 15);
      this.panel11.TabIndex = 92;
      this.panel11.Visible = false;
      // 
      // panel12
      // 
      this.panel12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel12.BackgroundImage")));
      this.panel12.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panel12.ForeColor = System.Drawing.Color.White;
      this.panel12.Location = new System.Drawing.Point(5, 285);
      this.panel12.Name = "panel12";
      this.panel12.Size = new System.Drawing.Size(15, 15);
      this.panel12.TabIndex = 93;
      this.panel12.Visible = false;
      // 
      // panelVisionAudio
      // 
      this.panelVisionAudio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.panelVisionAudio.Controls.Add(this.radioAudio);
      this.panelVisionAudio.Controls.Add(this.radioOpto);
      this.panelVisionAudio.Enabled = false;
      this.panelVisionAudio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.panelVisionAudio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
      this.panelVisionAudio.Location = new System.Drawing.Point(29, 412);
      this.panelVisionAudio.Name = "panelVisionAudio";
      this.panelVisionAudio.Size = new System.Drawing.Size(220, 29);
      this.panelVisionAudio.TabIndex = 94;
      this.panelVisionAudio.Visible = false;
      // 
      // radioAudio
      // 
      this.radioAudio.AutoSize = true;
      this.radioAudio.Location = new System.Drawing.Point(132, 4);
      this.radioAudio.Name = "radioAudio";
      this.radioAudio.Size = new System.Drawing.Size(63, 20);
      this.radioAudio.TabIndex = 96;
      this.radioAudio.Text = "Audio";
      this.radioAudio.UseVisualStyleBackColor = true;
      this.radioAudio.CheckedChanged += new System.EventHandler(this.radioAudio_CheckedChanged);
      // 
      // radioOpto
      // 
      this.radioOpto.AutoSize = true;
      this.radioOpto.Checked = true;
      this.radioOpto.Location = new System.Drawing.Point(3, 4);
      this.radioOpto.Name = "radioOpto";
      this.radioOpto.Size = new System.Drawing.Size(92, 20);
      this.radioOpto.TabIndex = 95;
      this.radioOpto.TabStop = true;
      this.radioOpto.Text = "Optometry";
      this.radioOpto.UseVisualStyleBackColor = true;
      // 
      // recPage_pic
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(601, 443);
      this.Controls.Add(this.panelVisionAudio);
      this.Controls.Add(this.button4);
      this.Controls.Add(this.groupBox4);
      this.Controls.Add(this.groupBox6);
      this.Controls.Add(this.groupBox7);
      this.Controls.Add(this.panel12);
      this.Controls.Add(this.panel11);
      this.Controls.Add(this.panel10);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox3);
      this.Controls.Add(this.groupBox5);
      this.Controls.Add(this.panel9);
      this.Controls.Add(this.importPrev);
      this.Controls.Add(this.button8);
      this.Controls.Add(this.panel6);
      this.Controls.Add(this.linkLabel1);
      this.Controls.Add(this.panel5);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.button2);
      this.Controls.Add(this.panel7);
      this.Controls.Add(this.panel8);
      this.Controls.Add(this.panel3);
      this.Controls.Add(this.textBox1);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.chkEyeLids);
      this.Controls.Add(this.panel4);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.textBox2);
      this.Controls.Add(this.comboBox1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Menu = this.mainMenu1;
      this.MinimumSize = new System.Drawing.Size(617, 482);
      this.Name = "recPage_pic";
      this.Text = "Medical Records Picture";
      this.Resize += new System.EventHandler(this.recPage_pic_Resize);
      this.groupBox4.ResumeLayout(false);
      this.groupBox4.PerformLayout();
      this.groupBox8.ResumeLayout(false);
      this.groupBox8.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).EndInit();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
      this.groupBox5.ResumeLayout(false);
      this.groupBox5.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.groupBox6.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
      this.groupBox7.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
      this.panelVisionAudio.ResumeLayout(false);
      this.panelVisionAudio.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private System.Windows.Forms.MenuItem miImportXml;
    private System.Windows.Forms.Button button8;
    private System.Windows.Forms.MenuItem miChangeDir;
    private System.Windows.Forms.Panel panel6;
    private System.Windows.Forms.MenuItem menuItem3;
    private System.Windows.Forms.MenuItem miDeleteFiles;
    private System.Windows.Forms.LinkLabel linkLabel1;
    private System.Windows.Forms.Panel panel5;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.MenuItem miExternalEditor;
    private System.Windows.Forms.Panel panel7;
    private System.Windows.Forms.MenuItem miClear;
    private System.Windows.Forms.Panel panel8;
    private System.Windows.Forms.MenuItem menuItem1;
    private System.Windows.Forms.MenuItem miNew;
    private System.Windows.Forms.MenuItem miPrint;
    private System.Windows.Forms.MenuItem miClose;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.MenuItem miUndo;
    private System.Windows.Forms.MenuItem menuItem2;
    private System.Windows.Forms.MenuItem menuItem4;
    private System.Windows.Forms.MenuItem miSaveAs;
    private System.Windows.Forms.RadioButton radioButtonWhite;
    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.GroupBox groupBox4;
    public System.Windows.Forms.Button lineColor;
    public System.Windows.Forms.Button audioColor;
    private System.Windows.Forms.RadioButton radioButtonAudioGram;
    public System.Windows.Forms.Button spotColor;
    public System.Windows.Forms.Button PenColor;
    public System.Windows.Forms.Button alphaColor;
    private System.Windows.Forms.RadioButton Alpha;
    private System.Windows.Forms.RadioButton Spot;
    private System.Windows.Forms.RadioButton Line;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.RadioButton radioButtonGray;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.RadioButton radioButtonLightGray;
    private System.Windows.Forms.CheckBox chkEyeLids;
    private System.Windows.Forms.RadioButton radioButtonBlack;
    private System.Windows.Forms.Panel panel4;
    public System.Windows.Forms.Button button3;
    public System.Windows.Forms.Button button5;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton radioButtonBlank;
    private System.Windows.Forms.RadioButton radioButtonDotMatrix;
    private System.Windows.Forms.RadioButton radioButtonUploadExternal;
    private System.Windows.Forms.RadioButton radioButtonCornea;
    private System.Windows.Forms.RadioButton radioButtonUpload;
    private System.Windows.Forms.RadioButton radioButtonWebCam;
    private System.Windows.Forms.RadioButton radioButtonInternal;
    private System.Windows.Forms.RadioButton radioButtonExternal;
    private System.Windows.Forms.RadioButton radioButtonBoth;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.TrackBar trackBar2;
    public System.Windows.Forms.Button button10;
    public System.Windows.Forms.Button button11;
    public System.Windows.Forms.Button button12;
    public System.Windows.Forms.Button button14;
    public System.Windows.Forms.Button button9;
    public System.Windows.Forms.Button button6;
    private System.Windows.Forms.TextBox textBox2;
    private System.Windows.Forms.Button button4;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.TrackBar trackBar1;
    public System.Windows.Forms.Button button15;
    public System.Windows.Forms.Button button16;
    public System.Windows.Forms.Button button17;
    public System.Windows.Forms.Button button18;
    public System.Windows.Forms.Button button19;
    public System.Windows.Forms.Button button7;
    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.ComboBox comboBox1;
    private System.Windows.Forms.GroupBox groupBox5;
    private System.Windows.Forms.Button importPrev;
    private System.Windows.Forms.RadioButton radioButtonAmsler;
    private System.Windows.Forms.Panel panel9;
    private System.Windows.Forms.RadioButton radioButtonDicomFolder;
    private System.Windows.Forms.RadioButton radioButtonDicom;
    private System.Windows.Forms.MenuItem miChangeDicomDir;
    private System.Windows.Forms.ColorDialog colorDialog1;
    private System.Windows.Forms.RadioButton FreeHand;
    public System.Windows.Forms.Button circleColor;
    private System.Windows.Forms.RadioButton Circle;
    public System.Windows.Forms.Button fillColor;
    private System.Windows.Forms.RadioButton SolidCircle;
    private System.Windows.Forms.GroupBox groupBox6;
    private System.Windows.Forms.NumericUpDown numericUpDown1;
    private System.Windows.Forms.GroupBox groupBox7;
    private System.Windows.Forms.NumericUpDown numericUpDown2;
    private System.Windows.Forms.MenuItem menuItem5;
    private System.Windows.Forms.Panel panel10;
    private System.Windows.Forms.GroupBox groupBox8;
    private System.Windows.Forms.ComboBox audioType;
    private System.Windows.Forms.RadioButton rbRightEar;
    private System.Windows.Forms.RadioButton rbLeftEar;
    private System.Windows.Forms.Panel panel11;
    private System.Windows.Forms.Panel panel12;
    private System.Windows.Forms.RadioButton radioTympano;
    private System.Windows.Forms.CheckBox chkCRT;
    private System.Windows.Forms.CheckBox chkBRT;
    private System.Windows.Forms.CheckBox chkCLT;
    private System.Windows.Forms.CheckBox chkBLT;
    private System.Windows.Forms.MenuItem miExternalPicList;
    private System.Windows.Forms.NumericUpDown numericUpDown3;
    private System.Windows.Forms.NumericUpDown numericUpDown4;
    private System.Windows.Forms.Panel panelVisionAudio;
    private System.Windows.Forms.RadioButton radioAudio;
    private System.Windows.Forms.RadioButton radioOpto;
  }
}
