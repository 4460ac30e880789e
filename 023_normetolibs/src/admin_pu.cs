/*
 * An always-on-top WinForms popup. With its text box shown, it asks for text (masked or multiline
 * as requested) under OK/CANCEL; with the text box hidden, it asks a Yes/No question. Callers go
 * through find_admin_pu. When an admin is given, it reuses a live popup found through Utilities'
 * owned-form helpers and rewrites that popup's caption, label, layout and first-button handler;
 * otherwise it constructs a new popup. The caller's handler is kept in the static field old, so a
 * reused popup can unhook the previous handler before hooking the new one. Dispose clears that
 * field.
 */
namespace normeto.libs
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Xml.Serialization;

  using normeto.opti.utilities;

  public class admin_pu : Form
  {
    
    public Button button1;
    public Button button2;
    public int i;
    public Label label1;
    public NORMETOAdmin admin;
    /// <summary>
    /// Static so that find_admin_pu can detach the handler an earlier call attached before it
    /// attaches a new one.
    /// </summary>
    public static EventHandler old;
    public TextBox textBox1;
    /// <summary>
    /// Set only by the constructor from value. The reuse path in find_admin_pu leaves it unchanged.
    /// </summary>
    public string oldFileName;

    private Container components = null;

    /// <summary>
    /// Private, so instances come from find_admin_pu. The constructor configures the form and shows
    /// it at once; with showDialog true, it returns only after the dialog closes.
    /// </summary>
    private admin_pu(NORMETOAdmin _admin, string caption, string text, bool password, EventHandler f, bool multiLine, bool textBoxVisible, string value, bool showDialog)
    {
      admin = _admin;

      this.InitializeComponent();

      CrystalGUI.updateGUIcolors(this);

      this.Text = caption;

      this.label1.Text = text;

      // '\0' turns masking off and '*' masks every character typed.
      if(!password)
      {
        this.textBox1.PasswordChar = '\0';
      }
      else
      {
        this.textBox1.PasswordChar = '*';
      }

      if(multiLine)
      {
        this.textBox1.Multiline = true;

        this.Size = new Size(480, 208);
      }
      else
      {
        this.textBox1.Multiline = false;

        this.Size = new Size(312, 152);
      }

      if(!textBoxVisible)
      {
        // A hidden text box overrides the size chosen above with a shorter 480x140 form.
        this.Size = new Size(480, 140);
      }

      // f runs alongside button1's designer-set DialogResult of OK, not instead of it.
      if(f != null)
      {
        old = f;

        this.button1.Click += f;
      }

      this.BringToFront();

      this.TopMost = true;

      this.TopLevel = true;

      this.textBox1.Visible = textBoxVisible;

      if(textBoxVisible)
      {
        this.button1.Text = "OK";

        this.button2.Text = "CANCEL";

        this.textBox1.Focus();
      }
      else
      {
        this.button1.Text = "Yes";

        this.button2.Text = "No";
      }

      if(value != null)
      {
        this.textBox1.Text = value;

        this.oldFileName = value;
      }

      this.BringToFront();

      if(showDialog)
      {
        this.TopMost = true;

        this.ShowDialog();
      }
      else
      {
        this.Show();
      }
    }

    private void button2_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Not wired up here, so it runs only if a caller passes it as f. The casts assume the sender
    /// is a Button placed directly on an admin_pu; anything else throws InvalidCastException.
    /// </summary>
    public static void button1_Click(object sender, EventArgs e)
    {
      Button button = (Button)sender;

      admin_pu realAdminPopup = (admin_pu)button.Parent;

      realAdminPopup.DialogResult = DialogResult.OK;

    }

    protected override void Dispose(bool disposing)
    {
      // Clears the shared handler so that no later find_admin_pu call tries to detach it from
      // another popup.
      admin_pu.old = null;

      // Paired with the Utilities.addOwnedForm call in find_admin_pu.
      Utilities.removeOwnedForm(this);

      if(disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    public static admin_pu find_admin_pu(NORMETOAdmin admin, string caption, string text, bool password, EventHandler f, bool multiLine)
    {
      return admin_pu.find_admin_pu(admin, caption, text, password, f, multiLine, true, null);
    }

    public static admin_pu find_admin_pu(NORMETOAdmin admin, string caption, string text, bool password, EventHandler f, bool multiLine, bool textBoxVisible, string value)
    {
      return admin_pu.find_admin_pu(admin, caption, text, password, f, multiLine, textBoxVisible, value, false);
    }

    public static admin_pu find_admin_pu(NORMETOAdmin admin, string caption, string text, bool password, EventHandler f, bool multiLine, bool textBoxVisible, string value, bool showdialog)
    {

      // With no admin, a fresh popup is built and never registered, so later calls cannot reuse
      // it.
      if(admin == null)
      {
        return new admin_pu(admin, caption, text, password, f, multiLine, textBoxVisible, value, showdialog);
      }

      Form form = Utilities.findOwnedForm(typeof(admin_pu));

      admin_pu adminPopup;

      // A found popup that is disposed or being disposed is treated as absent, and a new one is
      // built instead.
      if(form != null && !form.IsDisposed && !form.Disposing)
      {
        form.BringToFront();

        form.Focus();

        adminPopup = (admin_pu)form;

        // The previous handler is detached first so one click does not run both. If f is null, the
        // popup is left with no custom handler.
        if(admin_pu.old != null)
        {
          adminPopup.button1.Click -= admin_pu.old;
        }

        adminPopup.Text = caption;

        adminPopup.label1.Text = text;

        if(!password)
        {
          adminPopup.textBox1.PasswordChar = '\0';
        }
        else
        {
          adminPopup.textBox1.PasswordChar = '*';
        }

        if(f != null)
        {
          admin_pu.old = f;

          adminPopup.button1.Click += f;
        }

        // The text is cleared and then replaced by value when one is given, so a reused popup
        // never keeps earlier input.
        adminPopup.textBox1.Text = "";

        if(multiLine)
        {
          adminPopup.textBox1.Multiline = true;

          adminPopup.Size = new Size(480, 208);
        }
        else
        {
          adminPopup.textBox1.Multiline = false;

          adminPopup.Size = new Size(312, 152);
        }

        if(!textBoxVisible)
        {
          adminPopup.Size = new Size(480, 140);
        }

        if(value != null)
        {
          adminPopup.textBox1.Text = value;
        }
        adminPopup.button1.Enabled = true;

        adminPopup.button2.Enabled = true;

        adminPopup.BringToFront();

        adminPopup.TopMost = true;

        adminPopup.textBox1.Visible = textBoxVisible;

        if(textBoxVisible)
        {
          adminPopup.button1.Text = "OK";

          adminPopup.button2.Text = "CANCEL";

          adminPopup.textBox1.Focus();
        }
        else
        {
          adminPopup.button1.Text = "Yes";

          adminPopup.button2.Text = "No";
        }

        // ShowDialog throws InvalidOperationException on a form that is already visible, so a
        // visible popup is shown modelessly even when showdialog is true.
        if(showdialog && !adminPopup.Visible)
          adminPopup.ShowDialog();
        else
          adminPopup.Show();
      }
      else
      {
        // The constructor shows the form before addOwnedForm registers it. With showdialog true,
        // registration happens only after the dialog has closed.
        adminPopup = new admin_pu(admin, caption, text, password, f, multiLine, textBoxVisible, value, showdialog);

        Utilities.addOwnedForm(adminPopup);
      }

      return adminPopup;

    }

    /// <summary>
    /// Designer-style layout. button1 and button2 carry DialogResult OK and Cancel and serve as
    /// AcceptButton and CancelButton, so Enter and Esc trigger them.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(admin_pu));
      this.label1 = new Label();
      this.textBox1 = new TextBox();
      this.button1 = new Button();
      this.button2 = new Button();
      this.SuspendLayout();

      this.label1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

      this.label1.Location = new Point(0, 0);

      this.label1.Name = "label1";

      this.label1.Size = new Size(304, 56);

      this.label1.TabIndex = 0;

      this.label1.Text = "Please Enter the Administrator Password:";

      this.label1.TextAlign = ContentAlignment.MiddleCenter;

      this.textBox1.AcceptsReturn = true;

      this.textBox1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

      this.textBox1.Location = new Point(40, 54);

      this.textBox1.Name = "textBox1";

      this.textBox1.PasswordChar = '*';

      this.textBox1.Size = new Size(224, 22);

      this.textBox1.TabIndex = 1;

      this.button1.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);

      this.button1.BackColor = Color.Navy;

      this.button1.DialogResult = DialogResult.OK;

      this.button1.ForeColor = Color.White;

      this.button1.Location = new Point(16, 80);

      this.button1.Name = "button1";

      this.button1.Size = new Size(75, 23);

      this.button1.TabIndex = 2;

      this.button1.Text = "OK";

      this.button1.UseVisualStyleBackColor = false;

      this.button2.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);

      this.button2.BackColor = Color.Navy;

      this.button2.DialogResult = DialogResult.Cancel;

      this.button2.ForeColor = Color.White;

      this.button2.Location = new Point(200, 80);

      this.button2.Name = "button2";

      this.button2.Size = new Size(88, 23);

      this.button2.TabIndex = 3;

      this.button2.Text = "Cancel";

      this.button2.UseVisualStyleBackColor = false;

      this.button2.Click += this.button2_Click;

      this.AcceptButton = this.button1;

      this.AutoScaleBaseSize = new Size(6, 15);

      this.CancelButton = this.button2;

      this.ClientSize = new Size(302, 116);

      this.Controls.Add(this.button2);

      this.Controls.Add(this.button1);

      this.Controls.Add(this.textBox1);

      this.Controls.Add(this.label1);

      this.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);

      this.ForeColor = Color.FromArgb(0, 0, 192);

      this.Icon = System.Drawing.SystemIcons.Application; // no .resx holds the form icon

      this.MaximizeBox = false;

      this.MinimizeBox = false;

      this.Name = "admin_pu";

      this.StartPosition = FormStartPosition.CenterScreen;

      this.Text = "Enter the Admin Password";

      this.TopMost = true;

      this.ResumeLayout(false);

      this.PerformLayout();
    }

  }
}
