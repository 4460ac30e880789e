/*
 * Imports employees and insurance plans from pipe-delimited text files chosen in a file dialog,
 * and greys out and hides WinForms controls. Each import reads the file one line at a time, splits
 * the line on '|' and passes the fields to a private create method that calls NORMETOAdmin.Admin.
 * A false result turns that line into an ApplicationException whose message is shown, and the
 * import ends there. formatHidden walks controls, recursing into group boxes, and attaches three
 * static Paint handlers that redraw labels, check boxes and radio buttons in light gray.
 */
namespace normeto.opti.renlato
{
    using normeto.libs;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    public class Utility
    {
        /// <summary>
        /// Each row is saved as soon as it is read, so rows before a failing one stay created; the
        /// loop stops at the first rejected row.
        /// </summary>
        public static void importEmployeeFile()
        {
            OpenFileDialog lDialog = new OpenFileDialog();
            lDialog.InitialDirectory = @"C:\";
            lDialog.Title = "Open File";
            lDialog.DefaultExt = "dat";
            lDialog.Filter = String.Format("{0} files (*.{0})|*.{0}|All files (*.*)|*.*", lDialog.DefaultExt);
            // FilterIndex is 1-based, so 2 preselects the 'All files (*.*)' entry rather than the
            // .dat filter. With DefaultExt 'dat', the format above yields 'dat files
            // (*.dat)|*.dat|All files (*.*)|*.*'.
            lDialog.FilterIndex = 2;
            lDialog.CheckFileExists = true;
            lDialog.CheckPathExists = true;
            if (lDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var sr = new StreamReader(lDialog.FileName);
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        var record = line.Split('|');
                        // A false return becomes an ApplicationException carrying the whole line,
                        // which the first catch shows so the user sees the rejected row.
                        if (!createEmployee(record)) throw new ApplicationException(line);

                    }
                    sr.Close();
                }
                catch (ApplicationException ex)
                {
                    MessageBox.Show(ex.Message);
                }
                catch (Exception)
                {
                    // Any other failure lands here with a generic message. For example, an empty
                    // line splits into one empty field, so createEmployee reads past the end of
                    // the array at fields[2].
                    MessageBox.Show("This Is Not A Valid Import File.");
                }
            }

        }

        /// <summary>
        /// Expects the fields in the order id, last name, first name. For example, '12|Smith|Ann'
        /// gives eppointid 12, first 'Ann' and last 'Smith'. A non-numeric id is not an error;
        /// eppointid is simply left unassigned. The returned bool is whatever createEmp reports.
        /// </summary>
        private static bool createEmployee(string[] fields)
        {
            Employee lEmp = new Employee();
            //doc.id,doc.lastname,doc.firstname
            int epPointId = 0;
            if (Int32.TryParse(fields[0], out epPointId)) lEmp.eppointid = epPointId;
            lEmp.first = fields[2];
            lEmp.last = fields[1];
            // Every imported employee is marked active, because the file has no status column.
            lEmp.active = true;
            return NORMETOAdmin.Admin.createEmp(lEmp);
        }

        /// <summary>
        /// Uses the same dialog and loop as importEmployeeFile, but sends rows to createInsurance.
        /// For a non-numeric plan number, the first handler catches createInsurance's own
        /// ApplicationException, so the message shown is that bad plan number rather than the whole
        /// line.
        /// </summary>
        public static void importInsuranceFile()
        {
            OpenFileDialog lDialog = new OpenFileDialog();
            lDialog.InitialDirectory = @"C:\";
            lDialog.Title = "Open File";
            lDialog.DefaultExt = "dat";
            lDialog.Filter = String.Format("{0} files (*.{0})|*.{0}|All files (*.*)|*.*", lDialog.DefaultExt);
            lDialog.FilterIndex = 2;
            lDialog.CheckFileExists = true;
            lDialog.CheckPathExists = true;
            if (lDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var sr = new StreamReader(lDialog.FileName);
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        var record = line.Split('|');
                        if (!createInsurance(record)) throw new ApplicationException(line);

                    }
                    sr.Close();
                }
                catch (ApplicationException ex)
                {
                    MessageBox.Show(ex.Message);
                }
                catch (Exception)
                {
                    MessageBox.Show("This Is Not A Valid Import File.");
                }
            }
        }

        /// <summary>
        /// Unlike createEmployee, the first field is required, and a non-integer plan number throws
        /// at once. The name is passed through CNIcomponent.makexml with 'b' before the Insurance
        /// is built. Success means createIns returned a positive value, so a result of 0 or below
        /// rejects the row. A line with fewer than two fields fails at fields[1] and falls through
        /// to the generic message.
        /// </summary>
        private static bool createInsurance(string[] fields)
        {
            int planNumber = 0;
            if (!Int32.TryParse(fields[0], out planNumber))
            {
                throw new ApplicationException(fields[0]);
            }
            string name = string.Empty;
            name = CNIcomponent.makexml(fields[1], "b");
            Insurance lIns = new Insurance(planNumber, name);
            return (NORMETOAdmin.Admin.createIns(lIns) > 0);
        }

        /// <summary>
        /// Both collection overloads apply the single-control formatHidden to each element.
        /// </summary>
        public static void formatHidden(Control[] cs)
        {
            foreach (Control l in cs) formatHidden(l);
        }

        public static void formatHidden(Control.ControlCollection cs)
        {
            foreach (Control l in cs) formatHidden(l);
        }

        /// <summary>
        /// The type checks are separate ifs, but in WinForms CheckBox and RadioButton derive from
        /// ButtonBase, not Button, so each control gets at most one styling branch. Whatever its
        /// type, the control ends up hidden and disabled.
        /// </summary>
        public static void formatHidden(Control c)
        {
            if (c is Label)
            {
                c.ForeColor = Color.LightGray;
                // Because the control is hidden below, these Paint handlers only run if other code
                // later makes it visible again.
                c.Paint += label_Paint;
            }
            if (c is CheckBox)
            {
                c.ForeColor = Color.LightGray;
                c.Paint += checkbox_Paint;
            }
            if (c is RadioButton)
            {
                c.ForeColor = Color.LightGray;
                c.Paint += radio_Paint;
            }
            if (c is Button)
            {
                c.BackColor = SystemColors.Control;
                c.ForeColor = SystemColors.GrayText;
            }
            // Only group boxes recurse into their children; other containers such as panels do
            // not.
            if (c is GroupBox) formatHidden(c.Controls);
            c.Visible = false;
            c.Enabled = false;
        }

        /// <summary>
        /// Redraws a check box in a disabled look. It places the glyph by CheckAlign, shifts the
        /// text rectangle past the glyph, and draws the text in light gray.
        /// </summary>
        static void checkbox_Paint(object sender, PaintEventArgs e)
        {
            CheckBox lCB = sender as CheckBox;
            if (lCB != null)
            {
                // Paint is raised after the control's own drawing, so clearing first stops the
                // standard glyph and text from showing beneath.
                e.Graphics.Clear(lCB.BackColor);
                Int32 x = 0;
                Int32 y = 0;
                var lTextPos = new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Y,
                    e.ClipRectangle.Width, e.ClipRectangle.Height);
                // The glyph size is measured once in the unchecked disabled state and reused for
                // both the checked and unchecked drawing.
                var lCBSize = CheckBoxRenderer.GetGlyphSize(e.Graphics, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
                StringFormat lSF = StringFormat.GenericDefault;
                lSF.Alignment = StringAlignment.Center;
                // All nine ContentAlignment values have a case, and positions come from the clip
                // rectangle's size. For example, MiddleLeft with height 17 and a 13-pixel glyph
                // gives y = floor(8.5 - 6) = 2, because 13 / 2 is integer division. The text then
                // starts 13 plus the padding width to the right.
                switch (lCB.CheckAlign)
                {
                    case ContentAlignment.BottomLeft:
                        x = 0;
                        y = e.ClipRectangle.Height - lCBSize.Height;
                        lTextPos.X = lTextPos.X + (lCBSize.Width + lCB.Padding.Size.Width);
                        // With the glyph on the left, the text goes to the far edge of the
                        // rectangle; the right-hand cases use Near to mirror this.
                        lSF.Alignment = StringAlignment.Far;
                        break;

                    case ContentAlignment.MiddleLeft:
                        x = 0;
                        y = (Int32)Math.Floor(e.ClipRectangle.Height / 2.00 - (lCBSize.Height / 2));
                        lTextPos.X = lTextPos.X + (lCBSize.Width + lCB.Padding.Size.Width);
                        lSF.Alignment = StringAlignment.Far;
                        break;


                    case ContentAlignment.TopLeft:
                        x = 0;
                        y = 0;
                        lTextPos.X = lTextPos.X + (lCBSize.Width + lCB.Padding.Size.Width);
                        lTextPos.Y = lTextPos.Y + (lCBSize.Height + lCB.Padding.Size.Height);
                        lSF.Alignment = StringAlignment.Far;
                        break;

                    case ContentAlignment.BottomRight:
                        x = e.ClipRectangle.Width - lCBSize.Width;
                        y = e.ClipRectangle.Height - lCBSize.Height;
                        lSF.Alignment = StringAlignment.Near;
                        break;

                    case ContentAlignment.MiddleRight:
                        x = e.ClipRectangle.Width - lCBSize.Width;
                        y = (Int32)Math.Floor(e.ClipRectangle.Height / 2.00 - (lCBSize.Height / 2));
                        lSF.Alignment = StringAlignment.Near;
                        break;

                    case ContentAlignment.TopRight:
                        x = e.ClipRectangle.Width - lCBSize.Width;
                        y = 0;
                        lTextPos.Y = lTextPos.Y + (lCBSize.Height + lCB.Padding.Size.Height);
                        lSF.Alignment = StringAlignment.Near;
                        break;

                    case ContentAlignment.BottomCenter:
                        x = (Int32)Math.Floor(e.ClipRectangle.Width / 2.00 - lCBSize.Height / 2);
                        y = e.ClipRectangle.Height - lCBSize.Height;
                        // Center cases keep the Center alignment set before the switch and also
                        // center the text vertically.
                        lSF.LineAlignment = StringAlignment.Center;
                        break;

                    case ContentAlignment.MiddleCenter:
                        x = (Int32)Math.Floor(e.ClipRectangle.Width / 2.00 - lCBSize.Height / 2);
                        y = (Int32)Math.Floor(e.ClipRectangle.Height / 2.00 - (lCBSize.Height / 2));
                        lSF.LineAlignment = StringAlignment.Center;
                        break;

                    case ContentAlignment.TopCenter:
                        x = (Int32)Math.Floor(e.ClipRectangle.Width / 2.00 - lCBSize.Height / 2);
                        y = 0;
                        lTextPos.Y = lTextPos.Y + (lCBSize.Height + lCB.Padding.Size.Height);
                        lSF.LineAlignment = StringAlignment.Center;
                        break;
                }
                // An indeterminate check box reports Checked as true, so it is drawn with the
                // checked disabled glyph.
                CheckBoxRenderer.DrawCheckBox(e.Graphics,
                    new Point(x, y), lCB.Checked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedDisabled :
                    System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);

                // The text color is fixed light gray regardless of the control's ForeColor.
                e.Graphics.DrawString(lCB.Text, lCB.Font, new SolidBrush(Color.LightGray), lTextPos, lSF);
            }
        }

        /// <summary>
        /// Follows the same layout rules as checkbox_Paint, using RadioButtonRenderer glyph sizes
        /// and disabled radio states.
        /// </summary>
        static void radio_Paint(object sender, PaintEventArgs e)
        {
            RadioButton lRB = sender as RadioButton;
            if (lRB != null)
            {
                e.Graphics.Clear(lRB.BackColor);
                Int32 x = 0;
                Int32 y = 0;
                var lTextPos = new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width,
                    e.ClipRectangle.Height);
                var lRBSize = RadioButtonRenderer.GetGlyphSize(e.Graphics,
                    System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedDisabled);
                StringFormat lSF = StringFormat.GenericDefault;
                lSF.Alignment = StringAlignment.Center;
                switch (lRB.CheckAlign)
                {
                    case ContentAlignment.BottomLeft:
                        x = 0;
                        y = e.ClipRectangle.Height - lRBSize.Height;
                        lTextPos.X = lTextPos.X + (lRBSize.Width + lRB.Padding.Size.Width);
                        lSF.Alignment = StringAlignment.Far;
                        break;

                    case ContentAlignment.MiddleLeft:
                        x = 0;
                        y = (Int32)Math.Floor(e.ClipRectangle.Height / 2.00 - (lRBSize.Height / 2));
                        lTextPos.X = lTextPos.X + (lRBSize.Width + lRB.Padding.Size.Width);
                        lSF.Alignment = StringAlignment.Far;
                        break;


                    case ContentAlignment.TopLeft:
                        x = 0;
                        y = 0;
                        lTextPos.X = lTextPos.X + (lRBSize.Width + lRB.Padding.Size.Width);
                        lTextPos.Y = lTextPos.Y + (lRBSize.Height + lRB.Padding.Size.Height);
                        lSF.Alignment = StringAlignment.Far;
                        break;

                    case ContentAlignment.BottomRight:
                        x = e.ClipRectangle.Width - lRBSize.Width;
                        y = e.ClipRectangle.Height - lRBSize.Height;
                        lSF.Alignment = StringAlignment.Near;
                        break;

                    case ContentAlignment.MiddleRight:
                        x = e.ClipRectangle.Width - lRBSize.Width;
                        y = (Int32)Math.Floor(e.ClipRectangle.Height / 2.00 - (lRBSize.Height / 2));
                        lSF.Alignment = StringAlignment.Near;
                        break;

                    case ContentAlignment.TopRight:
                        x = e.ClipRectangle.Width - lRBSize.Width;
                        y = 0;
                        lTextPos.Y = lTextPos.Y + (lRBSize.Height + lRB.Padding.Size.Height);
                        lSF.Alignment = StringAlignment.Near;
                        break;

                    case ContentAlignment.BottomCenter:
                        x = (Int32)Math.Floor(e.ClipRectangle.Width / 2.00 - lRBSize.Height / 2);
                        y = e.ClipRectangle.Height - lRBSize.Height;
                        lSF.LineAlignment = StringAlignment.Center;
                        break;

                    case ContentAlignment.MiddleCenter:
                        x = (Int32)Math.Floor(e.ClipRectangle.Width / 2.00 - lRBSize.Height / 2);
                        y = (Int32)Math.Floor(e.ClipRectangle.Height / 2.00 - (lRBSize.Height / 2));
                        lSF.LineAlignment = StringAlignment.Center;
                        break;

                    case ContentAlignment.TopCenter:
                        x = (Int32)Math.Floor(e.ClipRectangle.Width / 2.00 - lRBSize.Height / 2);
                        y = 0;
                        lTextPos.Y = lTextPos.Y + (lRBSize.Height + lRB.Padding.Size.Height);
                        lSF.LineAlignment = StringAlignment.Center;
                        break;
                }
                RadioButtonRenderer.DrawRadioButton(e.Graphics, new Point(x, y),
                    lRB.Checked ? System.Windows.Forms.VisualStyles.RadioButtonState.CheckedDisabled :
                    System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedDisabled);

                e.Graphics.DrawString(lRB.Text, lRB.Font, new SolidBrush(Color.LightGray), lTextPos, lSF);
            }
        }

        /// <summary>
        /// Accepts any Control as sender and clears it to its back color. It draws the text in
        /// light gray from the top-left corner with no layout rectangle, so the label's alignment,
        /// padding and wrapping are not applied.
        /// </summary>
        static void label_Paint(object sender, PaintEventArgs e)
        {
            Control lL = sender as Control;
            if (lL != null)
            {
                e.Graphics.Clear(lL.BackColor);
                e.Graphics.DrawString(lL.Text, lL.Font, new SolidBrush(Color.LightGray), 0, 0);
            }
        }
    }
}
