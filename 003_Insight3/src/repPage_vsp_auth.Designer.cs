using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NORMETO.VSP;
using normeto.libs;
using static normeto.libs.AuditLog_RecordAction;
using normeto.opti.utilities;
using normeto.word;
using Callaren;

using System.Linq;
using System.Text;
using VelteRix;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3 {
    public class repPage_vsp_auth : System.Windows.Forms.Form, NORMETO.VSP.Interface.IForm {
        #region Leftover Variables
        private NORMETOAdmin admin;
        private Insurance[] vspInsurances;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView1;
        private List<Patient> patientList;
        private Dictionary<int, Dictionary<string, VSP_Eligibility_Wrapper>> savedEligibility;
        private AuditLog_RecordAction.AddWrapper alAddWrapPatientList;
        private string officePhoneID;
        public Insurance[] ins2 = null;
        public string[][] pro_refs = null;

        private System.ComponentModel.BackgroundWorker reloadbw = null;
        private int load_count = 0;

        private System.ComponentModel.IContainer components = null;

        private TextBox textBox1;
        private Button button3;
        private Label label3;
        private ComboBox cmbLocation;
        private Label label56;
        private ComboBox comboDoc;
        private Button button2;
        private Label label1;
        private ProgressBar progressBar1;
        private Button printButton;
        private NORMETOListView listView1;
        private Label label2;
        private Panel panel1;
        private NumericUpDown numericUpDown2;
        private NumericUpDown numericUpDown1;
        private Label label5;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private Label label4;
        private Label label39;
        private Button btnRefresh;
        #endregion

        #region Constructor
        public repPage_vsp_auth () {
            
            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "start" ) );

            admin = NORMETOAdmin.Admin;
            vspInsurances = NORMETOAdmin.Admin.getInsurances().Where( i => i.IsVSPInsurance ).ToArray();

            InitializeComponent ();

            CrystalGUI.updateGUIcolors( this );
            label39.Text = "Date: " + DateTime.Today.ToShortDateString ();
            label2.Text += "\n\r\n\rIn order to render this report quickly the member information will be cached for " + VSP_Eligibility_Wrapper.daysToExpire.ToString () + " days.";
            label2.Text += "\n\rAfter that time, it will be retrieved again from VSP.";

            addColumnHeader ( "Plan", 100, false );
            addColumnHeader ( "Benefit", 100, false );
            addColumnHeader ( "Name", 200, true );
            addColumnHeader ( "Pref Type", 100, true );
            addColumnHeader ( "Pref Contact", 100, true );
            addColumnHeader ( "Street", 200, false );
            addColumnHeader ( "City,St,Zip", 200, false );
            addColumnHeader ( "Email", 150, true );

            Show ();
            run();

            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "end" ) );
        }

        protected override void Dispose ( bool disposing ) {
            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "start" ) );

            if( disposing && ( components != null ) ) {
                components.Dispose ();
            }
            base.Dispose ( disposing );

            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "end" ) );
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent () {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( repPage_vsp_auth ) );
            this.textBox1 = new System.Windows.Forms.TextBox ();
            this.button3 = new System.Windows.Forms.Button ();
            this.label3 = new System.Windows.Forms.Label ();
            this.cmbLocation = new System.Windows.Forms.ComboBox ();
            this.label56 = new System.Windows.Forms.Label ();
            this.comboDoc = new System.Windows.Forms.ComboBox ();
            this.button2 = new System.Windows.Forms.Button ();
            this.label1 = new System.Windows.Forms.Label ();
            this.progressBar1 = new System.Windows.Forms.ProgressBar ();
            this.printButton = new System.Windows.Forms.Button ();
            this.listView1 = new normeto.libs.NORMETOListView ();
            this.label2 = new System.Windows.Forms.Label ();
            this.panel1 = new System.Windows.Forms.Panel ();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown ();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown ();
            this.label5 = new System.Windows.Forms.Label ();
            this.radioButton2 = new System.Windows.Forms.RadioButton ();
            this.radioButton1 = new System.Windows.Forms.RadioButton ();
            this.label4 = new System.Windows.Forms.Label ();
            this.label39 = new System.Windows.Forms.Label ();
            this.btnRefresh = new System.Windows.Forms.Button ();
            this.panel1.SuspendLayout ();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDown2 ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDown1 ) ).BeginInit ();
            this.SuspendLayout ();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.textBox1.Location = new System.Drawing.Point ( 894, 452 );
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size ( 100, 20 );
            this.textBox1.TabIndex = 528;
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Enabled = false;
            this.button3.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point ( 673, 9 );
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size ( 184, 24 );
            this.button3.TabIndex = 526;
            this.button3.Text = "Send to Office";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler ( this.button3_Click );
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point ( 621, 39 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size ( 39, 13 );
            this.label3.TabIndex = 525;
            this.label3.Text = "Doctor";
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.Location = new System.Drawing.Point ( 400, 37 );
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size ( 189, 21 );
            this.cmbLocation.TabIndex = 523;
            this.cmbLocation.Visible = false;
            this.cmbLocation.SelectedIndexChanged += new System.EventHandler ( this.comboBox2_SelectedIndexChanged );
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point ( 334, 40 );
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size ( 48, 13 );
            this.label56.TabIndex = 524;
            this.label56.Text = "Location";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label56.Visible = false;
            // 
            // comboDoc
            // 
            this.comboDoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDoc.Enabled = false;
            this.comboDoc.Location = new System.Drawing.Point ( 673, 36 );
            this.comboDoc.Name = "comboDoc";
            this.comboDoc.Size = new System.Drawing.Size ( 184, 21 );
            this.comboDoc.TabIndex = 522;
            this.comboDoc.SelectedIndexChanged += new System.EventHandler ( this.comboBox2_SelectedIndexChanged );
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.Enabled = false;
            this.button2.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point ( 882, 32 );
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size ( 112, 24 );
            this.button2.TabIndex = 521;
            this.button2.Text = "Print to File";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler ( this.button2_Click );
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font ( "Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.label1.Location = new System.Drawing.Point ( 318, 9 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size ( 215, 24 );
            this.label1.TabIndex = 520;
            this.label1.Text = "VSP Eligible Members";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point ( 6, 453 );
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size ( 806, 23 );
            this.progressBar1.TabIndex = 518;
            // 
            // printButton
            // 
            this.printButton.BackColor = System.Drawing.Color.Navy;
            this.printButton.Enabled = false;
            this.printButton.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.printButton.ForeColor = System.Drawing.Color.White;
            this.printButton.Location = new System.Drawing.Point ( 882, 8 );
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size ( 112, 24 );
            this.printButton.TabIndex = 515;
            this.printButton.Text = "Print";
            this.printButton.UseVisualStyleBackColor = false;
            this.printButton.EnabledChanged += new System.EventHandler ( this.printButton_EnabledChanged );
            this.printButton.Click += new System.EventHandler ( this.printButton_Click );
            // 
            // listView1
            // 
            this.listView1.AllowSortByColumn = true;
            this.listView1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.listView1.Font = new System.Drawing.Font ( "Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point ( 6, 63 );
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size ( 989, 383 );
            this.listView1.TabIndex = 517;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            this.listView1.DoubleClick += new System.EventHandler ( this.listView1_DoubleClick );
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.label2.Location = new System.Drawing.Point ( 238, 140 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size ( 584, 90 );
            this.label2.TabIndex = 519;
            this.label2.Text = "Retrieving VSP Member information ...  this will take a while ...  ";
            // 
            // panel1
            // 
            this.panel1.Controls.Add ( this.numericUpDown2 );
            this.panel1.Controls.Add ( this.numericUpDown1 );
            this.panel1.Controls.Add ( this.label5 );
            this.panel1.Controls.Add ( this.radioButton2 );
            this.panel1.Controls.Add ( this.radioButton1 );
            this.panel1.Controls.Add ( this.label4 );
            this.panel1.Enabled = false;
            this.panel1.Location = new System.Drawing.Point ( 10, 34 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size ( 298, 33 );
            this.panel1.TabIndex = 527;
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new System.Drawing.Point ( 187, 4 );
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size ( 78, 20 );
            this.numericUpDown2.TabIndex = 519;
            this.numericUpDown2.Value = new decimal ( new int[] {
            5,
            0,
            0,
            0} );
            this.numericUpDown2.ValueChanged += new System.EventHandler ( this.comboBox2_SelectedIndexChanged );
            this.numericUpDown2.Click += new System.EventHandler ( this.numericUpDown2_Click );
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point ( 67, 4 );
            this.numericUpDown1.Maximum = new decimal ( new int[] {
            500000,
            0,
            0,
            0} );
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size ( 94, 20 );
            this.numericUpDown1.TabIndex = 514;
            this.numericUpDown1.Value = new decimal ( new int[] {
            1000,
            0,
            0,
            0} );
            this.numericUpDown1.ValueChanged += new System.EventHandler ( this.comboBox2_SelectedIndexChanged );
            this.numericUpDown1.Click += new System.EventHandler ( this.numericUpDown1_Click );
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point ( 13, 5 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size ( 29, 13 );
            this.label5.TabIndex = 518;
            this.label5.Text = "Top:";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point ( 167, 9 );
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size ( 14, 13 );
            this.radioButton2.TabIndex = 516;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler ( this.radioButton2_CheckedChanged );
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point ( 47, 9 );
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size ( 14, 13 );
            this.radioButton1.TabIndex = 515;
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler ( this.radioButton1_CheckedChanged );
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point ( 271, 6 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size ( 15, 13 );
            this.label4.TabIndex = 513;
            this.label4.Text = "%";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.label39.Location = new System.Drawing.Point ( 12, 9 );
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size ( 50, 19 );
            this.label39.TabIndex = 516;
            this.label39.Text = "Date:";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font ( "Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point ( 818, 452 );
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size ( 70, 24 );
            this.btnRefresh.TabIndex = 529;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler ( this.btnRefresh_Click );
            // 
            // repPage_vsp_auth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF ( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size ( 1007, 484 );
            this.Controls.Add ( this.btnRefresh );
            this.Controls.Add ( this.progressBar1 );
            this.Controls.Add ( this.listView1 );
            this.Controls.Add ( this.textBox1 );
            this.Controls.Add ( this.button3 );
            this.Controls.Add ( this.label3 );
            this.Controls.Add ( this.cmbLocation );
            this.Controls.Add ( this.label56 );
            this.Controls.Add ( this.comboDoc );
            this.Controls.Add ( this.button2 );
            this.Controls.Add ( this.label1 );
            this.Controls.Add ( this.printButton );
            this.Controls.Add ( this.panel1 );
            this.Controls.Add ( this.label39 );
            this.Controls.Add ( this.label2 );
            this.Icon = ( ( System.Drawing.Icon )( resources.GetObject ( "$this.Icon" ) ) );
            this.Name = "repPage_vsp_auth";
            this.Text = "VSP Members Eligible for Authorization";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler ( this.repPage_vsp_auth_FormClosing );
            this.panel1.ResumeLayout ( false );
            this.panel1.PerformLayout ();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDown2 ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDown1 ) ).EndInit ();
            this.ResumeLayout ( false );
            this.PerformLayout ();
        }
        #endregion

        #region Override Default Methods
        private void addColumnHeader ( String text, Int32 size, Boolean alignL ) {
            var a = HorizontalAlignment.Left;
            if( alignL == false ) {
                a = HorizontalAlignment.Right;
            }

            listView1.Columns.Add ( text, size, a );
        }

        #endregion
        #region Button & User Action Methods
        private void printButton_Click ( Object sender, EventArgs e ) {
            try {
                this.AutoScrollPosition = new Point ( 0, 0 );

                CNIPrinter pr;
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument ();
                PrintPreviewDialog pp = new PrintPreviewDialog ();
                var oldComparerThatDoesEverythingInReverseItB0rkedMyPrinting = listView1.ListViewItemSorter;
                listView1.ListViewItemSorter = null;
                List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;

                if( listView1.Visible ) {
                    pr = new CNIPrinter( null, 0.90f );
                    pr.ct.Add ( listView1 );
                    pr.ct.Add ( label1 );
                    pr.ct.Add ( label39 );
                    ValneVo.Add ( ref alAddWrapList, alAddWrapListView1 );
                } else {
                    pr = new CNIPrinter( this, 0.90f );
                }

                pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler ( pr.print_PrintPage );
                pp.Document = pd;
                pp.FormBorderStyle = FormBorderStyle.Fixed3D;
                pp.SetBounds ( 20, 20, this.Width, this.Height ); ;

                System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings ();
                if( ps != null ) {
                    AuditLog_RecordAction.convertAndAdd2 ( alAddWrapList, NORMETOAdmin.DataActionType.Print, "Printing", "to page" );
                    pd.PrinterSettings = ps;
                    pd.DefaultPageSettings = ps.DefaultPageSettings;

                    CNIPrinter.FixFPU ();
                    if( admin.getPrintPreview () ) {
                        pp.ShowDialog ();
                    } else {
                        pd.Print ();
                    }
                    listView1.ListViewItemSorter = oldComparerThatDoesEverythingInReverseItB0rkedMyPrinting;
                }
            } catch( System.Drawing.Printing.InvalidPrinterException ) {
                Utilities.showInvalidPrinterMessageBox ();
            } catch( Exception ) {
            }
        }

        private void printButton_EnabledChanged ( Object sender, EventArgs e ) {
            button2.Enabled = printButton.Enabled;
            cmbLocation.Enabled = printButton.Enabled;
            comboDoc.Enabled = printButton.Enabled;
            button3.Enabled = printButton.Enabled;
            panel1.Enabled = printButton.Enabled;
        }

        private void button2_Click ( Object sender, EventArgs e ) {
            Utilities2.printToFile ( listView1, "eligiblePats", null, this.alAddWrapListView1 );
        }

        private void comboBox2_SelectedIndexChanged ( Object sender, EventArgs e ) {
            reload ();
        }

        public virtual void doWork ( Object sender, System.ComponentModel.DoWorkEventArgs e ) {
            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "start" ) );

            NORMETOLocation normetoLocction = NORMETOAdmin.Admin.getLocs(false).FirstOrDefault( l => l.locid == getLocationID() );

            patientList = admin.getPatientsByIns ( vspInsurances.Select( i => i.insid ).ToArray() , out alAddWrapPatientList );
            ValneVo.Sort ( ref patientList, new patComparer () );
            savedEligibility = admin.getVSP_SavedEligibility();

            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "end" ) );
        }

        private delegate int threadForMethod ();

        public int getEmployeeID () {
            if( comboDoc.InvokeRequired ) {
                Int32 res = ( Int32 )comboDoc.Invoke ( new threadForMethod ( getEmployeeID ) );
                return res;
            } else {
                if( comboDoc.SelectedIndex != 0 && comboDoc.SelectedItem is Employee ) {
                    return ( ( Employee )comboDoc.SelectedItem ).empid;
                } else {
                    return 0;
                }
            }
        }

        private int getLocationID () {
            if( cmbLocation.InvokeRequired ) {
                return ( int )cmbLocation.Invoke ( new threadForMethod ( getLocationID ) );
            } else {
                if( admin.multiLocation == false || cmbLocation.SelectedIndex == -1 ) {
                    return 1;
                } else {
                    return ( ( NORMETOLocation )cmbLocation.SelectedItem ).locid;
                }
            }
        }

        private string getOfficePhoneID () {
            int id = getEmployeeID ();
            if( id != 0 ) {
                foreach( object o in comboDoc.Items ) {
                    if( o is Employee ) {
                        Employee e = ( Employee )o;
                        if( e.empid == id ) {
                            if( string.IsNullOrEmpty ( e.vspPhone ) ) {
                                throw new ApplicationException ( "VSP Login credentials are missing for " + e.getProName () );
                            }
                            return e.vspPhone;
                        }
                    }
                }
            }
            if( admin.multiLocation && cmbLocation.Visible ) {
                try {
                    return ( ( NORMETOLocation )cmbLocation.SelectedItem ).PhoneNumber;
                } catch( Exception ) {
                }
            }
            if( string.IsNullOrEmpty ( officePhoneID ) == false ) return officePhoneID;
            Company c = admin.getComp ();
            if( string.IsNullOrEmpty ( c.phone ) == false ) {
                String[] phones = c.phone.Split ( new string[] { "\n", "\r", Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries );
                if( phones.Length > 0 ) {
                    officePhoneID = phones[0];
                    return officePhoneID;
                }
            }
            throw new ApplicationException ( "No VSP credentials found" );
        }

        private void listView1_DoubleClick ( Object sender, EventArgs e ) {
            try {
                int acctid = int.Parse ( listView1.SelectedItems[0].SubItems[listView1.Columns.Count].Text );
                admin.loadMainEH ( null, new loadMainEventArgs ( Utilities.mwtype.Patient, acctid ) );
            } catch( NORMETOException ex ) {
                Logger.MessageBoxShow ( ex );
            }
        }

        private void progChanged2 ( object sender, System.ComponentModel.ProgressChangedEventArgs e ) {
            if( e.UserState == null ) {
                if( e.ProgressPercentage > 100 ) progressBar1.Value = 100;
                else progressBar1.Value = e.ProgressPercentage;
            }
        }

        private void reload () {
            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "start" ) );

            listView1.Visible = true;
            alAddWrapListView1 = null;
            listView1.Items.Clear ();
            progressBar1.Visible = true;

            if( reloadbw == null ) {
                reloadbw = new System.ComponentModel.BackgroundWorker ();
                reloadbw.WorkerReportsProgress = true;
                reloadbw.WorkerSupportsCancellation = true;
                reloadbw.DoWork += new System.ComponentModel.DoWorkEventHandler ( doReloadWork );
                reloadbw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler ( progChanged2 );
                reloadbw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler ( workReloadCompleted );
            }

            if( reloadbw.IsBusy == false ) {
                reloadbw.RunWorkerAsync ();
            }
            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "end" ) );
        }

        public virtual void doReloadWork ( Object sender, System.ComponentModel.DoWorkEventArgs e ) {
            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "start" ) );

            int loc_id = getLocationID ();
            int doc_id = getEmployeeID ();
            load_count = 0;
            int max_load_count = 0;
            int max_pats_with_doc = patientList.Count;

            if( doc_id != 0 || loc_id != 0 ) {
                max_pats_with_doc = 0;
                for( int i = 0; i < patientList.Count; i++ ) {
                    if( ( loc_id != 0 && loc_id != patientList[i].locid ) ) {
                        continue;
                    }
                    if( doc_id != 0 && doc_id != patientList[i].getPrimaryDrEmpid () ) {
                        continue;
                    }
                    max_pats_with_doc++;
                }
            }
            if( radioButton1.Checked )
                max_load_count = Decimal.ToInt32 ( numericUpDown1.Value );
            else if( radioButton2.Checked )
                max_load_count = max_pats_with_doc * Decimal.ToInt32 ( numericUpDown2.Value ) / 100;
            if( max_load_count == 0 ) max_load_count = 1;

            // Get unique acctID list
            List<int> acctIDs = null;

            List<string> subscriberCIDs = new List<string> ();
            for( int pat_idx = 0; pat_idx < patientList.Count && load_count < max_load_count; pat_idx++ ) {
                try {
                    reloadbw.ReportProgress ( pat_idx * 100 / ( patientList.Count > max_load_count ? max_load_count + 1 : patientList.Count ) );
                    Patient pat = patientList[pat_idx];

                    if( loc_id != 0 && loc_id != pat.locid ) {
                        continue;
                    }
                    if( doc_id != 0 && doc_id != pat.getPrimaryDrEmpid () ) {
                        continue;
                    }                                
                    foreach( int insid in vspInsurances.Select ( ins => ins.insid ) ) {
                        try {
                            for( int ix = 0; ix < 12; ix++ ) {
                                if( insid.ToString () != pat.getPatientInsValue ( Patient.ifields.insid, ix ) ) {
                                    continue;
                                } else {
                                    //VSP Member ID
                                    string vspid = pat.getVspId ( ix );
                                    //Mbr Insurance Policy
                                    string memid = pat.getMemberID ( ix );
                                    if( string.IsNullOrEmpty ( memid ) == false && memid != vspid )
                                        vspid = memid;
                                    if( vspid == "" )
                                        vspid = memid;
                                    if( string.IsNullOrEmpty ( vspid ) == false )
                                        vspid = vspid.Replace ( "-", "" ).Trim ();
                                    //SSN
                                    string SSN = pat.getPatientInsValue ( Patient.ifields.p_ssn, ix );
                                    List<VSP_Member> memberList = new List<VSP_Member> ();
                                    List<VSP_Member> memberList2 = null;
                                    Patient ins_pat = null;
                                    Dictionary<string, VSP_Eligibility_Wrapper> vspeligMap = null;

                                    if( pat.getIsPrimary ( ix ) == false ) {
                                        AuditLog_RecordAction.AddWrapper alAddWrapGetPatient = null;
                                        string ins_acctid = pat.getInsuredAcctid ( ix );
                                        if( ins_acctid != "" ) {
                                            ins_pat = admin.getPatient ( int.Parse ( ins_acctid ), out alAddWrapGetPatient );
                                        }
                                    } else {
                                        ins_pat = pat;
                                    }
                                    string last4ssn = string.Empty;
                                    if( string.IsNullOrEmpty ( vspid ) == false && vspid.Length == 4 ) last4ssn = vspid;
                                    
                                    if( this.savedEligibility.ContainsKey ( pat.acctid ) ) {
                                        if ( this.savedEligibility.TryGetValue( pat.acctid, out vspeligMap ) ) {
                                            foreach ( VSP_Eligibility_Wrapper elig in vspeligMap.Values ) {
                                                int total = 0;
                                                if ( elig.isRecent() == false ) {
                                                    VSP_Eligibility vse = NORMETOWebRequest.getVSPEligibility ( this, getOfficePhoneID(), elig.clientId, elig.divisionId, elig.membership.consumerId, elig.membership.memberPolicyKey.subscriberConsumerId  );
                                                    total = addToListView ( vse, ins_pat, pat );
                                                } else {
                                                    total = addToListView ( elig, ins_pat, pat );
                                                }
                                                if( total > 0 ) {
                                                    load_count += total;
                                                    ValneVo.Add ( ref acctIDs, pat.acctid );
                                                }
                                            }
                                        }
                                    }else{
                                        //Otherwise, we have to query VSP
                                        if( string.IsNullOrEmpty ( SSN ) == false ) {
                                            VSP_Member res = MemberInformation.getVSP_Member ( this, getOfficePhoneID (), SSN );
                                            if( res != null ) memberList.Add ( res );
                                        } else {
                                            try {
                                                if( ins_pat == null ) {
                                                    //Patient is a dependent and ins_pat not found in database
                                                    AuditLog_RecordAction.AddWrapper addWrap = null;
                                                    string fullname = pat.getInsuredName ( ix, out addWrap );
                                                    InsName insName = null;
                                                    if( fullname != null && fullname.ToCharArray().Contains(',') )
                                                       insName = NORMETOAdmin.parseName( fullname, NORMETOAdmin.NameSplitOption.LastCommaFirstMiddleCommaSuffix );
                                                    else
                                                       insName = NORMETOAdmin.parseName( fullname, NORMETOAdmin.NameSplitOption.FirstMiddleLastSuffix );
                                                    last4ssn = targ_just4 ( pat.getInsuredSSN ( ix ) );
                                                    if( string.IsNullOrEmpty ( last4ssn ) == false )
                                                        memberList2 = MemberInformation.getVSP_Members ( this, getOfficePhoneID (),
                                                                                                         insName.First, insName.Last, DateTime.MinValue, "", last4ssn );
                                                    else {
                                                        string DOB = pat.getInsuredDOB ( ix );
                                                        DateTime dob;
                                                        if(DateTime.TryParse(DOB, out dob) 
                                                            && ( dob <= DateTime.Today.AddDays( 1 ) ) 
                                                            && ( dob >= DateTime.Today.AddYears( -150 ) ) )
                                                        {
                                                            memberList2 = MemberInformation.getVSP_Members( this, getOfficePhoneID(),
                                                                                                             insName.First, insName.Last, dob, "", string.Empty );
                                                        }
                                                    }
                                                } else {
                                                    if( object.ReferenceEquals( ins_pat, pat) == false  ) { //dependent but ins_pat found in database
                                                        memberList2 = MemberInformation.getVSP_Members ( this, getOfficePhoneID (), ins_pat.patient_first_name,
                                                                                                         ins_pat.patient_last_name, ins_pat.birthday, "", last4ssn);
                                                    } else {
                                                        memberList2 = MemberInformation.getVSP_Members ( this, getOfficePhoneID (), pat.patient_first_name,
                                                                                                         pat.patient_last_name, pat.birthday, "", last4ssn);
                                                    }
                                                }
                                            } catch( ApplicationException ) {
                                                continue; //skip this one
                                            }
                                            if( memberList2 == null || memberList2.Count == 0 ) {
                                                continue;
                                            }
                                            memberList.AddRange ( memberList2 );
                                        }
                                        if( memberList.Count < 1 ) {
                                            continue;
                                        }
                                        foreach( VSP_Member vm in memberList ) {
                                            if( vm.isValid ( DateTime.Today ) == false ) {
                                                continue;
                                            }
                                            String subscriberConsumerID = string.Empty;
                                            Boolean addedToDate = false;
                                            foreach( VSP_Membership vp in vm.memberships ) {
                                                if( subscriberCIDs.Contains ( vp.memberPolicyKey.subscriberConsumerId ) == true ) {
                                                    continue;
                                                }
                                                subscriberConsumerID = vp.memberPolicyKey.subscriberConsumerId;

                                                VSP_Eligibility vsp_el = null;
                                                if( vspeligMap != null ) {
                                                    VSP_Eligibility_Wrapper vse = null;
                                                    vspeligMap.TryGetValue(vp.consumerId, out vse);
                                                    vsp_el = vse;
                                                } else {
                                                    vsp_el = NORMETOWebRequest.getVSPEligibility(this, getOfficePhoneID(), vp.memberPolicyKey.clientId, vp.memberPolicyKey.divisionId, vp.consumerId, vp.memberPolicyKey.subscriberConsumerId);
                                                    if( vsp_el != null && vsp_el.FaultException == null && vsp_el.membership != null ) {
                                                        admin.saveVSP_Eligibility( vsp_el, pat.acctid );
                                                    }
                                                }
                                                if( vsp_el != null && vsp_el.FaultException == null && vsp_el.membership != null ) {
                                                    int total = 0;
                                                    if( ins_pat == null ) total = addToListView( vsp_el, pat, vp );
                                                    else total = addToListView( vsp_el, ins_pat, vp );
                                                    addedToDate = total > 0;
                                                    if( addedToDate ) load_count += total;
                                                }
                                            }
                                            if( string.IsNullOrEmpty ( subscriberConsumerID ) == false ) subscriberCIDs.Add ( subscriberConsumerID );
                                            if( addedToDate ) ValneVo.Add(ref acctIDs, pat.acctid);
                                        }
                                    }
                                }
                            }
                        } catch( Exception ) {
                        }
                    }
                } catch( Exception ) {
                }
            }

            if( AuditLog_Status.auditLogIsEnabled () && ValneVo.NotNullOrEmpty(acctIDs) ) {
                AuditLog_RecordAction alRec = new AuditLog_RecordAction ( 0, acctIDs, false, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.None );
                alRec.dataTypeList = new List<NORMETOAdmin.DataType> () { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.HcfaData };
                alRec.subDataTypeList = new List<NORMETOAdmin.SubDataType> () { NORMETOAdmin.SubDataType.Demographics };
                alRec.description = "Patient demographics and VSP Eligibility details";
                alAddWrapListView1 = new AuditLog_RecordAction.AddWrapper ( alRec );
                AuditLog_RecordAction.convertAndAdd2 ( alAddWrapListView1, NORMETOAdmin.DataActionType.View, "Displaying", "in list" );
            }

            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "end" ) );
        }

        //Gets last 4 digits of last4ssn 
        private string targ_just4(string s) {
            if( string.IsNullOrEmpty ( s ) ) return string.Empty;
            else{
                string tmp = NORMETOAdmin.formatRemoveNonDigits(s);
                if( tmp.Length < 4 ) return string.Empty;
                else return s.Substring ( s.Length - 4 );
            }
        }

        private string getBenefits ( VSP_EligibleItem[] items ) {
            if( items == null ) return string.Empty;
            StringBuilder benefits = new StringBuilder ();
            foreach( VSP_EligibleItem b in items ) {
                if( b.isAvailable() == true ) benefits.Append ( b.businessName ).Append(',');
            }
            if(benefits.Length > 0 ) benefits.Remove(benefits.Length - 1, 1).ToString ();
            return benefits.ToString ();
        }

        private string getInsuranceName ( int insid ) {
            string name = string.Empty;
            foreach( Insurance ins in vspInsurances ) {
                if( ins.insid == insid ) name = ins.Name;
            }
            return name;
        }

        #region Write ListView Columns
        private delegate void addToListViewDelegate ( ListViewItem lvi );
        private void addToListView ( ListViewItem lvi ) {
            // If a second thread modifies the dispay you can get an error
            if( listView1.InvokeRequired ) {
                listView1.Invoke ( new addToListViewDelegate ( addToListView ), lvi );
            } else
                listView1.Items.Add ( lvi );
        }
        private int addToListView ( VSP_Eligibility memberbenefits, Patient primaryMember, VSP_Membership vsppatient ) {
            try {
                int count = 0;
                if( memberbenefits == null || memberbenefits.packages == null ) return count;
                foreach ( VSP_Package packge in memberbenefits.packages ) {
                    string benefits = getBenefits ( packge.eligibleItems );
                    if ( string.IsNullOrEmpty( benefits ) ) continue;
                    string fullname = string.Empty;
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    if ( primaryMember != null ) fullname = primaryMember.getName ( true, true, out alAddWrap );
                    if (vsppatient.relationToSubscriber.Equals("MEMBER", StringComparison.InvariantCultureIgnoreCase) == false)
                        fullname = "* " + vsppatient.name.ToString();
                    var items = new string[] {packge.businessName,
                                              benefits,
                                              fullname,
                                              primaryMember.getPrefType ( false ),
                                              primaryMember.getPrefInfo ( false, false ),
                                              primaryMember.patient_address1 + " " + primaryMember.patient_address2,
                                              primaryMember.patient_city + ", " + primaryMember.patient_state + " " + primaryMember.patient_zip,
                                              primaryMember.getEmailAddress(),
                                              primaryMember.acctid.ToString ()
                                          };

                    var lvi = new ListViewItem ( items );
                    lvi.Tag = memberbenefits;
                    addToListView ( lvi );
                    count++;
                }
                return count;
            } catch( Exception ) {
                return 0;
            }
        }

        private int addToListView ( VSP_Eligibility memberbenefits, Patient primaryMember, Patient patient ) {
            try {
                int count = 0;
                if( memberbenefits == null || memberbenefits.packages == null ) return count;

                foreach( VSP_Package packge in memberbenefits.packages ) {
                    string benefits = getBenefits( packge.eligibleItems );
                    if( string.IsNullOrEmpty( benefits ) ) continue;
                    string fullname = string.Empty;
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    if( primaryMember == null ) {
                        return addToListView( memberbenefits, patient, memberbenefits.membership );
                    } else {
                        fullname = primaryMember.getName( true, true, out alAddWrap );
                        if( NORMETOAdmin.areEqual(primaryMember, patient) == false) 
                            fullname = patient.getName( true, true, out alAddWrap );
                        var items = new string[] {packge.businessName,
                                              benefits,
                                              fullname,
                                              primaryMember.getPrefType ( false ),
                                              primaryMember.getPrefInfo ( false, false ),
                                              primaryMember.patient_address1 + " " + primaryMember.patient_address2,
                                              primaryMember.patient_city + ", " + primaryMember.patient_state + " " + primaryMember.patient_zip,
                                              primaryMember.getEmailAddress(),
                                              primaryMember.acctid.ToString ()
                                          };

                        var lvi = new ListViewItem ( items );
                        addToListView ( lvi );
                        count++;
                    }
                }
                return count;
            } catch( Exception ) {
                return 0;
            }
        }
        #endregion

        public virtual void workReloadCompleted ( Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e ) {
            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "start" ) );

            textBox1.Text = load_count.ToString ();
            progressBar1.Visible = false;
            listView1.Visible = true;
            printButton.Enabled = true;

            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "end" ) );
        }
        #region Create Output & Close Form
        protected override void OnClosing ( System.ComponentModel.CancelEventArgs e ) {

            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "start" ) );

            if( reloadbw != null && reloadbw.IsBusy == true ) {
                TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "reloadbw.CancelAsync();" ) );
                reloadbw.CancelAsync ();
            }
            base.OnClosing ( e );

            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "end" ) );
        }

        private void removeColumnHeader ( String text ) {
            for( int i = 0; i < listView1.Columns.Count; i++ ) {
                if( text.Equals ( listView1.Columns[i].Text ) ) {
                    listView1.Columns.RemoveAt ( i );
                    return;
                }
            }
        }
        private class patComparer : IComparer<Patient> {
            public int Compare ( Patient x, Patient y ) {
                return string.Compare ( x.patient_last_name + x.patient_first_name, y.patient_last_name + y.patient_first_name );
            }
        }

        private void repPage_vsp_auth_FormClosing ( object sender, FormClosingEventArgs e ) {
            if( reloadbw != null && reloadbw.IsBusy ) reloadbw.CancelAsync();
        }
        public virtual void run () {
            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "start" ) );

            System.ComponentModel.BackgroundWorker bw;
            bw = new System.ComponentModel.BackgroundWorker ();
            bw.WorkerReportsProgress = true;
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler ( doWork );
            bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler ( progChanged2 );
            bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler ( workCompleted );
            bw.RunWorkerAsync ();

            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "end" ) );
        }

        public virtual void workCompleted ( Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e ) {

            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "start" ) );

            try {
                ComboBox.ObjectCollection cobj = comboDoc.Items;

                object[] employees = admin.getAllDrs();
                cobj.AddRange ( employees );
                comboDoc.Sorted = true;
                comboDoc.Sorted = false;
                comboDoc.Items.Insert ( 0, "All Doctors" );
                comboDoc.SelectedIndex = 0;

                if( admin.multiLocation ) {
                    cmbLocation.Visible = true;
                    admin.setLocs ( cmbLocation, true, false, -1 );
                    cmbLocation.SelectedIndexChanged += new System.EventHandler ( comboBox2_SelectedIndexChanged );
                }
            } catch( Exception ex ) {
                Logger.WriteError ( ex );
            }
          
            TempLog.addToList( new TempLog( NORMETOStackTrace.getTypeAndMethodStr( false ), "end" ) );
        }

        private void button3_Click ( object sender, EventArgs e ) {
            string filename = admin.getOfficeFilePrompt ( false );
            bool getPortal = false;

            if( string.IsNullOrEmpty ( filename ) ) return;
            if( filename.StartsWith ( "*" ) ) {
                filename = filename.Substring ( 1 );
                getPortal = true;
            }
            try {
                AuditLog_RecordAction.AddWrapper addWrap = null;
                if( filename.EndsWith ( "odt", StringComparison.CurrentCultureIgnoreCase ) || filename.EndsWith ( "ott", StringComparison.CurrentCultureIgnoreCase ) ) {
                    string[][] portalLetterValues = getPatValues ( getPortal, out addWrap );
                    AuditLog_RecordAction.convertAndAdd2 ( addWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to OpenOffice via Mail Merge" );
                    new ExportToOpenOffice ().sendToWord_mailMerge ( filename, LinkedFields.getPatCols (), portalLetterValues, NORMETOAdmin.rootDir );
                } else {
                    string[][] portalLetterValues = getPatValues ( getPortal, out addWrap );
                    AuditLog_RecordAction.convertAndAdd2 ( addWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to Word via Mail Merge" );
                    new ExportToWord ().sendToWord_mailMerge ( filename, LinkedFields.getPatCols (), portalLetterValues, NORMETOAdmin.rootDir );
                }
            } catch( System.Exception ex ) {
                Logger.MessageBoxShow ( "Error Sending office document.  Make sure the latest version of Microsoft Word or OpenOffice is properly installed on this computer" );
                Logger.WriteError ( ex );
            }
        }

        private string[][] getPatValues ( bool getPortal, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
            List<int> acctidList = new List<int> ();
            for( int j = 0; j < this.listView1.Items.Count; j++ ) {
                int xacctid = int.Parse ( this.listView1.Items[j].SubItems[listView1.Columns.Count].Text );
                acctidList.Add ( xacctid );
            }
            int[] acctidArr = acctidList.ToArray ();
            return getPatValues ( acctidArr, getPortal, out alAddWrap );
        }

        private string[][] getPatValues ( int[] acctids, bool getPortalInfo, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
            alAddWrap = null;
            List<string[]> l = new List<string[]> ();
            for( int pCounter = 0; pCounter < acctids.Length; pCounter++ ) {
                Patient p = getPat ( acctids[pCounter] );
                AuditLog_RecordAction.AddWrapper alAddWrapLoop = null;
                l.Add ( LinkedFields.getPatValues ( p, getDoctor ( p.getIntValue ( "u" ) ), null, getInsurance ( p.getInsuranceNameWithPlan(0) ), getInsurance(p.getInsuranceNameWithPlan(1)),
                                        getInsurance(p.getInsuranceNameWithPlan(2)), getProRef ( p.acctid, p.getReferral (), out alAddWrapLoop ), admin, getInsurance(p.getInsuranceNameWithPlan(3)), getInsurance(p.getInsuranceNameWithPlan(4)), getInsurance(p.getInsuranceNameWithPlan(5)),
                                        getPrimRef ( p.acctid, p.getValue ( Patient.pfields.source ), out alAddWrapLoop ), getPortalInfo, null, out alAddWrapLoop ) );
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther ( ref alAddWrap, alAddWrapLoop );
            }
            return l.ToArray ();
        }

        private Employee getDoctor ( int empid ) {
            if( empid != 0 ) {
                for( int i = 0; i < comboDoc.Items.Count; i++ ) {
                    if( comboDoc.Items[i] is Employee && ( ( Employee )comboDoc.Items[i] ).empid == empid ) {
                        return ( Employee )comboDoc.Items[i];
                    }
                }
            }
            return null;
        }

        public virtual Patient getPat ( int acctid ) {
            for( int i = 0; i < this.patientList.Count; i++ ) {
                if( patientList[i].acctid == acctid )
                    return patientList[i];
            }
            return null;
        }

        private Insurance getInsurance ( int insid ) {
            if( insid == 0 ) {
                return null;
            } else {
                if( this.ins2 == null ) {
                    this.ins2 = admin.getInsurances ();
                }
                for( int i = 0; i < this.ins2.Length; i++ ) {
                    if( insid == this.ins2[i].insid ) {
                        return this.ins2[i];
                    }
                }
                return null;
            }
        }

        public virtual String[] getProRef ( int acctid, String referal, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
            if( this.pro_refs == null ) {
                this.pro_refs = admin.readPatientDefaults ();
            }
            return LinkedFields.getProRefInfo ( acctid, referal, this.pro_refs, true, out alAddWrap );
        }

        public virtual String[] getPrimRef ( int acctid, String referal, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
            if( this.pro_refs == null ) {
                this.pro_refs = admin.readPatientDefaults ();
            }
            return LinkedFields.getProRefInfo ( acctid, referal, this.pro_refs, false, out alAddWrap );
        }

        private void radioButton1_CheckedChanged ( object sender, EventArgs e ) {
            if( radioButton1.Checked ) reload ();
        }

        private void radioButton2_CheckedChanged ( object sender, EventArgs e ) {
            if( radioButton2.Checked ) reload ();
        }

        private void numericUpDown1_Click ( object sender, EventArgs e ) {
            radioButton1.Checked = true;
        }

        private void numericUpDown2_Click ( object sender, EventArgs e ) {
            radioButton2.Checked = true;
        }
        #endregion

        private void btnRefresh_Click ( object sender, EventArgs e ) {
            repPage_vsp_auth r = new repPage_vsp_auth();
            this.Close();
        }

        #region DORSAREN Focus Implementation
        public void normetoBringToFront () {

            UIHelper.UIThreadInvokeSync ( this, new MethodInvoker ( () => {
                this.Activate ();
            } ) );
        }
        #endregion
        #endregion
    }
}
