using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    // Designer code: no copy of adminPage_uc has its InitializeComponent or its control fields.
    // It creates the controls the constructor fills: the installed files, the sharing, email and
    // beta settings, and the release history.
    public partial class adminPage_uc
    {
        private System.ComponentModel.IContainer components;
        public NORMETOAdmin admin;
        private RALNEDORUpdates ralnedor;
        private ListView listView1;
        private ColumnHeader columnHeaderFile;
        private ListView listView2;
        private ColumnHeader columnHeaderRelease;
        private GroupBox groupBoxSettings;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private Label labelNotes;
        private TextBox textBox1;
        private Label labelId;
        private TextBox textBox2;
        private CheckBox checkBox4;
        private CheckBox checkBox5;
        private Label labelEmail;
        private WaterMarkTextBox waterMarkTextBox1;
        private Button button2;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView1 = new ListView();
            this.columnHeaderFile = new ColumnHeader();
            this.listView2 = new ListView();
            this.columnHeaderRelease = new ColumnHeader();
            this.groupBoxSettings = new GroupBox();
            this.checkBox1 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.labelNotes = new Label();
            this.textBox1 = new TextBox();
            this.labelId = new Label();
            this.textBox2 = new TextBox();
            this.checkBox4 = new CheckBox();
            this.checkBox5 = new CheckBox();
            this.labelEmail = new Label();
            this.waterMarkTextBox1 = new WaterMarkTextBox();
            this.button2 = new Button();
            this.groupBoxSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1: installed files
            // 
            this.columnHeaderFile.Text = "Installed Files";
            this.columnHeaderFile.Width = 280;
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.columnHeaderFile });
            this.listView1.Location = new System.Drawing.Point(8, 8);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(300, 260);
            this.listView1.View = View.Details;
            // 
            // listView2: release history, grouped by release
            // 
            this.columnHeaderRelease.Text = "Release History";
            this.columnHeaderRelease.Width = 520;
            this.listView2.Columns.AddRange(new ColumnHeader[] { this.columnHeaderRelease });
            this.listView2.Location = new System.Drawing.Point(320, 8);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(540, 480);
            this.listView2.View = View.Details;
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Controls.Add(this.checkBox1);
            this.groupBoxSettings.Controls.Add(this.checkBox2);
            this.groupBoxSettings.Controls.Add(this.labelNotes);
            this.groupBoxSettings.Controls.Add(this.textBox1);
            this.groupBoxSettings.Controls.Add(this.labelId);
            this.groupBoxSettings.Controls.Add(this.textBox2);
            this.groupBoxSettings.Controls.Add(this.checkBox4);
            this.groupBoxSettings.Controls.Add(this.checkBox5);
            this.groupBoxSettings.Controls.Add(this.labelEmail);
            this.groupBoxSettings.Controls.Add(this.waterMarkTextBox1);
            this.groupBoxSettings.Controls.Add(this.button2);
            this.groupBoxSettings.Location = new System.Drawing.Point(8, 276);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new System.Drawing.Size(300, 212);
            this.groupBoxSettings.Text = "Sharing and Updates";
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(8, 18);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "Share medical records";
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(8, 40);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Text = "Share problem lists";
            this.labelNotes.AutoSize = true;
            this.labelNotes.Location = new System.Drawing.Point(8, 65);
            this.labelNotes.Text = "Notes";
            this.textBox1.Location = new System.Drawing.Point(80, 62);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(210, 20);
            this.labelId.AutoSize = true;
            this.labelId.Location = new System.Drawing.Point(8, 91);
            this.labelId.Text = "Office ID";
            this.textBox2.Location = new System.Drawing.Point(80, 88);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(210, 20);
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(8, 114);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Text = "Send email";
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(8, 136);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Text = "Request beta versions";
            this.labelEmail.AutoSize = true;
            this.labelEmail.Location = new System.Drawing.Point(8, 161);
            this.labelEmail.Text = "Email";
            this.waterMarkTextBox1.Location = new System.Drawing.Point(80, 158);
            this.waterMarkTextBox1.Name = "waterMarkTextBox1";
            this.waterMarkTextBox1.Size = new System.Drawing.Size(210, 20);
            this.button2.Location = new System.Drawing.Point(215, 183);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            // 
            // adminPage_uc
            // 
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.groupBoxSettings);
            this.Name = "adminPage_uc";
            this.Size = new System.Drawing.Size(870, 500);
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxSettings.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
