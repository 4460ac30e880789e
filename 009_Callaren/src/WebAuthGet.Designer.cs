namespace Callaren
{
    partial class WebAuthGet : global::System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebAuthGet));
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.authEmail = new normeto.opti.utilities.WaterMarkTextBox();
            this.authNotes = new normeto.opti.utilities.WaterMarkTextBox();
            this.listView12 = new System.Windows.Forms.ListView();
            this.columnHeader70 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader71 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader72 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader73 = new System.Windows.Forms.ColumnHeader();
            this.button1 = new System.Windows.Forms.Button();
            this.authUser = new normeto.opti.utilities.WaterMarkTextBox();
            this.button75 = new System.Windows.Forms.Button();
            this.authUserRB = new System.Windows.Forms.RadioButton();
            this.patAccessRB = new System.Windows.Forms.RadioButton();
            this.button14 = new System.Windows.Forms.Button();
            this.groupBox18.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox18
            // 
            this.groupBox18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.groupBox18.Controls.Add(this.button14);
            this.groupBox18.Controls.Add(this.authEmail);
            this.groupBox18.Controls.Add(this.authNotes);
            this.groupBox18.Controls.Add(this.listView12);
            this.groupBox18.Location = new System.Drawing.Point(3, 1);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(488, 144);
            this.groupBox18.TabIndex = 21;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "Authorized Users";
            this.groupBox18.Visible = false;
            // 
            // authEmail
            // 
            this.authEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.authEmail.Location = new System.Drawing.Point(9, 43);
            this.authEmail.Name = "authEmail";
            this.authEmail.Size = new System.Drawing.Size(123, 20);
            this.authEmail.TabIndex = 3;
            this.authEmail.WaterMarkColor = System.Drawing.Color.Gray;
            this.authEmail.WaterMarkText = "Email";
            // 
            // authNotes
            // 
            this.authNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.authNotes.Location = new System.Drawing.Point(9, 91);
            this.authNotes.Name = "authNotes";
            this.authNotes.Size = new System.Drawing.Size(123, 20);
            this.authNotes.TabIndex = 4;
            this.authNotes.Visible = false;
            this.authNotes.WaterMarkColor = System.Drawing.Color.Gray;
            this.authNotes.WaterMarkText = "Notes";
            // 
            // listView12
            // 
            this.listView12.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader70,
            this.columnHeader71,
            this.columnHeader72,
            this.columnHeader73});
            this.listView12.FullRowSelect = true;
            this.listView12.GridLines = true;
            this.listView12.HideSelection = false;
            this.listView12.Location = new System.Drawing.Point(140, 21);
            this.listView12.Name = "listView12";
            this.listView12.Size = new System.Drawing.Size(349, 96);
            this.listView12.TabIndex = 2;
            this.listView12.UseCompatibleStateImageBehavior = false;
            this.listView12.View = System.Windows.Forms.View.Details;
            this.listView12.Visible = false;
            // 
            // columnHeader70
            // 
            this.columnHeader70.Text = "Date";
            this.columnHeader70.Width = 72;
            // 
            // columnHeader71
            // 
            this.columnHeader71.Text = "Username";
            this.columnHeader71.Width = 78;
            // 
            // columnHeader72
            // 
            this.columnHeader72.Text = "Password";
            this.columnHeader72.Width = 75;
            // 
            // columnHeader73
            // 
            this.columnHeader73.Text = "Notes";
            this.columnHeader73.Width = 95;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button1.Location = new System.Drawing.Point(12, 89);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "Clear";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // authUser
            // 
            this.authUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.authUser.Location = new System.Drawing.Point(12, 22);
            this.authUser.Name = "authUser";
            this.authUser.Size = new System.Drawing.Size(123, 20);
            this.authUser.TabIndex = 0;
            this.authUser.WaterMarkColor = System.Drawing.Color.Gray;
            this.authUser.WaterMarkText = "Username";
            // 
            // button75
            // 
            this.button75.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button75.BackColor = System.Drawing.Color.Navy;
            this.button75.ForeColor = System.Drawing.Color.White;
            this.button75.Location = new System.Drawing.Point(12, 112);
            this.button75.Name = "button75";
            this.button75.Size = new System.Drawing.Size(97, 23);
            this.button75.TabIndex = 5;
            this.button75.Text = "Add Access";
            this.button75.UseVisualStyleBackColor = false;
            this.button75.Click += new System.EventHandler(this.button75_Click);
            // 
            // authUserRB
            // 
            this.authUserRB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.authUserRB.AutoSize = true;
            this.authUserRB.Location = new System.Drawing.Point(224, 128);
            this.authUserRB.Name = "authUserRB";
            this.authUserRB.Size = new System.Drawing.Size(105, 17);
            this.authUserRB.TabIndex = 5;
            this.authUserRB.Text = "Authorized Users";
            this.authUserRB.UseVisualStyleBackColor = false;
            this.authUserRB.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // patAccessRB
            // 
            this.patAccessRB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.patAccessRB.AutoSize = true;
            this.patAccessRB.Checked = true;
            this.patAccessRB.Location = new System.Drawing.Point(120, 127);
            this.patAccessRB.Name = "patAccessRB";
            this.patAccessRB.Size = new System.Drawing.Size(96, 17);
            this.patAccessRB.TabIndex = 4;
            this.patAccessRB.TabStop = true;
            this.patAccessRB.Text = "Patient Access";
            this.patAccessRB.UseVisualStyleBackColor = false;
            this.patAccessRB.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // button14
            // 
            this.button14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button14.Font = new System.Drawing.Font("Cambria", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.button14.Location = new System.Drawing.Point(6, 64);
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size(97, 21);
            this.button14.TabIndex = 36;
            this.button14.Text = "Email Reset Pass";
            this.button14.UseVisualStyleBackColor = false;
            this.button14.Click += new System.EventHandler(this.button14_Click);
            // 
            // WebAuthGet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 147);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button75);
            this.Controls.Add(this.authUserRB);
            this.Controls.Add(this.authUser);
            this.Controls.Add(this.patAccessRB);
            this.Controls.Add(this.groupBox18);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WebAuthGet";
            this.Text = "Add Online Access";
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private global::System.Windows.Forms.GroupBox groupBox18;
        private global::System.Windows.Forms.ListView listView12;
        private global::System.Windows.Forms.ColumnHeader columnHeader70;
        private global::System.Windows.Forms.ColumnHeader columnHeader71;
        private global::System.Windows.Forms.ColumnHeader columnHeader72;
        private global::System.Windows.Forms.ColumnHeader columnHeader73;
        private global::System.Windows.Forms.Button button75;
        private global::normeto.opti.utilities.WaterMarkTextBox authNotes;
        private global::normeto.opti.utilities.WaterMarkTextBox authUser;
        private global::System.Windows.Forms.RadioButton authUserRB;
        private global::System.Windows.Forms.RadioButton patAccessRB;
        private global::System.Windows.Forms.Button button1;
        private normeto.opti.utilities.WaterMarkTextBox authEmail;
        private System.Windows.Forms.Button button14;

    }
}

namespace Callaren.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Callaren.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   The named image, or a blank white placeholder when the image is not among the
        ///   embedded resources.
        /// </summary>
        private static object getObject(string name) {
            object obj = null;
            try {
                obj = ResourceManager.GetObject(name, resourceCulture);
            }
            catch (global::System.Resources.MissingManifestResourceException) {
            }
            if (obj == null) {
                System.Drawing.Bitmap blank = new System.Drawing.Bitmap(850, 1100);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(blank))
                    g.Clear(System.Drawing.Color.White);
                obj = blank;
            }
            return obj;
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap boy_size_weight {
            get {
                object obj = getObject("boy_size_weight");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap boys_BMI {
            get {
                object obj = getObject("boys_BMI");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RALNEDOR_logo_small2 {
            get {
                object obj = getObject("RALNEDOR_logo_small2");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap girls_bmi {
            get {
                object obj = getObject("girls_bmi");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap girls_size_weight {
            get {
                object obj = getObject("girls_size_weight");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap inscard_b {
            get {
                object obj = getObject("inscard_b");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap inscard_f {
            get {
                object obj = getObject("inscard_f");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OHIP_logo {
            get {
                object obj = getObject("OHIP_logo");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PDF_1500_claim_form_2012_02_100dpi {
            get {
                object obj = getObject("PDF_1500_claim_form_2012_02_100dpi");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PDF_1500_claim_form_2012_02_600dpi {
            get {
                object obj = getObject("PDF_1500_claim_form_2012_02_600dpi");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

namespace Callaren.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14" +
        ".0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
