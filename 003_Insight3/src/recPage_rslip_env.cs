/*
 * Builds a modal routing-slip page from the bfds array. Each entry gets a clickable header, and an
 * entry whose open flag is set also lists its diagnosis rows (checkbox, code and a dotted filler)
 * and its procedure rows under a column heading. display places every control by hand in columns
 * 310 pixels wide, starting a new column when the running y passes the form height minus 80.
 * Clicking a header runs openCloseLink, which flips that entry's open flag, clears every control
 * and calls display again, so the page is always rebuilt whole from bfds.
 */
namespace Insight3
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class recPage_rslip_env : Form
    {
        /// <summary>
        /// Source data for the page; display reads it on every rebuild, and a header's Tag holds
        /// its index into this array.
        /// </summary>
        public BillForDiag[] bfds;
         private Container components = null;
        /// <summary>
        /// Top y of every column, used at the start and again after each column wrap.
        /// </summary>
        private static int initial_height = 10;

        /// <summary>
        /// The form shows itself with ShowDialog, so this constructor does not return until the
        /// user closes the window, and the page is already built by display before it appears.
        /// </summary>
        public recPage_rslip_env()
        {

            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.InitializeComponent();
            this.display();
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "this.ShowDialog();"));
            this.ShowDialog();
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            // The start and end log entries bracket the disposal of components and of the base
            // form.
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Walks bfds in order and adds one header per entry, plus detail rows for open entries,
        /// using a running x (num) and y (num2); every row advances y and then checks it against
        /// the limit num3.
        /// </summary>
        private void display()
        {
            int num = 0;
            int num2 = initial_height;
            // The wrap limit follows the current form height, so a taller window fits more rows
            // per column.
            int num3 = base.Height - 80;
            // font is for headers; font2 and font3 have the same settings and are used for
            // diagnosis and procedure rows respectively.
            System.Drawing.Font font = new System.Drawing.Font(FontFamily.GenericSerif, 12f, FontStyle.Bold);
            System.Drawing.Font font2 = new System.Drawing.Font(FontFamily.GenericSerif, 8f, FontStyle.Regular);
            System.Drawing.Font font3 = new System.Drawing.Font(FontFamily.GenericSerif, 8f, FontStyle.Regular);
            // Used only to measure diagnosis text so each checkbox is wide enough for its label.
            Graphics graphics = base.CreateGraphics();
            for (int i = 0; i < this.bfds.Length; i++)
            {
                string str;
                LinkLabel control = new LinkLabel();
                // The prefix shows the current state: "- " for an open entry, "+ " for a closed
                // one that a click would expand.
                if (this.bfds[i].open)
                {
                    str = "- ";
                }
                else
                {
                    str = "+ ";
                }
                control.Text = str + this.bfds[i].name;
                control.Size = new System.Drawing.Size(300, 20);
                base.Controls.Add(control);
                control.Location = new Point(num, num2);
                control.BackColor = Color.White;
                control.Font = font;
                // The index is stored as text and parsed back in openCloseLink to find the entry
                // that was clicked.
                control.Tag = i.ToString();
                // Headers take 25 pixels. The wrap test runs after the control is placed, so the
                // current control stays in its column and only the next one moves: with a limit of
                // 460, a header at y 450 stays put, y becomes 475, and the next control goes to y
                // 10 at x 310.
                num2 += 0x19;
                if (num2 > num3)
                {
                    num2 = initial_height;
                    num += 310;
                }
                control.Click += new EventHandler(this.openCloseLink);
                // Closed entries show only their header; diagnosis and procedure rows are added
                // only while open is set.
                if (this.bfds[i].open)
                {
                    for (int j = 0; j < this.bfds[i].dc.Length; j++)
                    {
                        CheckBox box = new CheckBox
                        {
                            Text = this.bfds[i].dc[j].diag,
                            Location = new System.Drawing.Point(num + 10, num2)
                        };
                        // The checkbox width is the measured text width plus 20 pixels, leaving
                        // room for the box glyph.
                        System.Drawing.SizeF ef = graphics.MeasureString(box.Text, font2);
                        box.Size = new System.Drawing.Size(((int)ef.Width) + 20, 0x12);
                        box.Font = font2;
                        base.Controls.Add(box);
                        // The diagnosis code sits at a fixed offset of 244 pixels from the
                        // column's left edge.
                        Label label = new Label
                        {
                            Text = this.bfds[i].dc[j].code,
                            AutoSize = true,
                            Font = font2,
                            Location = new System.Drawing.Point(num + 0xf4, num2)
                        };
                        base.Controls.Add(label);
                        // A 150-dot label, clipped to 220 pixels, fills the space between the
                        // diagnosis text and its code.
                        label = new Label();
                        StringBuilder builder = new StringBuilder();
                        for (int k = 0; k < 150; k++)
                        {
                            builder.Append('.');
                        }
                        label.Text = builder.ToString();
                        label.Size = new System.Drawing.Size(220, 0x12);
                        label.Font = font2;
                        label.Location = new System.Drawing.Point(num + 40, num2);
                        base.Controls.Add(label);
                        // Diagnosis rows take 20 pixels, with the same wrap test as headers.
                        num2 += 20;
                        if (num2 > num3)
                        {
                            num2 = initial_height;
                            num += 310;
                        }
                    }
                    for (int m = 0; m < this.bfds[i].b.Length; m++)
                    {
                        Label label2;
                        // The column heading is added once, only before the first procedure of an
                        // entry, and takes 25 pixels.
                        if (m == 0)
                        {
                            label2 = new Label
                            {
                                AutoSize = true,
                                Text = "Procedure                      Code     R  L      FEE   ",
                                BackColor = Color.LightBlue,
                                Location = new System.Drawing.Point(num + 10, num2)
                            };
                            base.Controls.Add(label2);
                            num2 += 0x19;
                            if (num2 > num3)
                            {
                                num2 = initial_height;
                                num += 310;
                            }
                        }
                        // Procedure columns sit at fixed offsets from num: description at 10,
                        // procid at 165, two blank checkboxes at 216 and 234, and the fee at 256,
                        // lining up under the heading text.
                        label2 = new Label
                        {
                            Text = this.bfds[i].b[m].description,
                            AutoSize = true,
                            Location = new System.Drawing.Point(num + 10, num2),
                            Font = font3,
                            ForeColor = Color.Navy
                        };
                        base.Controls.Add(label2);
                        label2 = new Label
                        {
                            Text = this.bfds[i].b[m].procid,
                            AutoSize = true,
                            Location = new System.Drawing.Point(num + 0xa5, num2),
                            Font = font3,
                            ForeColor = Color.Navy
                        };
                        base.Controls.Add(label2);
                        CheckBox box2 = new CheckBox
                        {
                            Text = "",
                            Size = new System.Drawing.Size(0x10, 20),
                            Location = new System.Drawing.Point(num + 0xd8, num2),
                            Font = font3,
                            ForeColor = Color.Navy
                        };
                        base.Controls.Add(box2);
                        box2 = new CheckBox
                        {
                            Text = "",
                            Size = new System.Drawing.Size(0x10, 20),
                            Location = new System.Drawing.Point(num + 0xea, num2),
                            Font = font3,
                            ForeColor = Color.Navy
                        };
                        base.Controls.Add(box2);
                        // The fee label shows the same fixed text on every procedure row.
                        label2 = new Label
                        {
                            Font = font3,
                            Text = "$130.00",
                            AutoSize = true,
                            Location = new System.Drawing.Point(num + 0x100, num2),
                            ForeColor = Color.Navy
                        };
                        base.Controls.Add(label2);
                        num2 += 20;
                        if (num2 > num3)
                        {
                            num2 = initial_height;
                            num += 310;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// AutoScroll lets the user reach columns placed beyond the 942-pixel client width when
        /// display wraps into more columns than fit.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_rslip_env));
            this.SuspendLayout();
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(0x3ae, 500);
            this.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "recPage_rslip_env";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "QUAROVIA Routing Slip";
            this.TopMost = true;
            this.Load += new EventHandler(this.recPage_rslip_env_Load);
            this.ResumeLayout(false);
        }
        
        private void labelClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// Toggles one entry's open flag and rebuilds the whole page so rows below it shift to
        /// their new positions.
        /// </summary>
        private void openCloseLink(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            int index = int.Parse(control.Tag.ToString());
            BillForDiag diag = this.bfds[index];
            diag.open = !diag.open;
            // Clearing removes every control, including all headers, so display can lay out again
            // from x 0 and y initial_height without leftover controls.
            base.Controls.Clear();
            this.display();
        }

        /// <summary>
        /// Attached to Load in InitializeComponent but does nothing; the page is built in the
        /// constructor.
        /// </summary>
        private void recPage_rslip_env_Load(object sender, EventArgs e)
        {
        }
    }
}
