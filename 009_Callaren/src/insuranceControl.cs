/*
 * Lists an Insurance object's public instance fields by reflection, one line per field in the form
 * "name: value". Fields that are null, not a string or primitive, or empty text are left out. A
 * null object clears the box.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Shows the details of an insurance company, one line a filled-in field.
    /// </summary>
    public class insuranceControl : UserControl
    {
        private TextBox details_tb;

        public insuranceControl()
        {
            details_tb = new TextBox();
            details_tb.Multiline = true;
            details_tb.ReadOnly = true;
            details_tb.ScrollBars = ScrollBars.Vertical;
            details_tb.Dock = DockStyle.Fill;
            Controls.Add(details_tb);
            Size = new System.Drawing.Size(400, 360);
        }

        public void displayIns(Insurance ins)
        {
            StringBuilder sb = new StringBuilder();
            if (ins != null)
            {
                // Only public instance fields are read, so properties never appear.
                foreach (FieldInfo f in ins.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = f.GetValue(ins);
                    // DateTime and decimal are not primitive types, so fields of those types are
                    // skipped along with nested objects.
                    if (value == null || !(value is string || value.GetType().IsPrimitive)) continue;
                    string text = value.ToString();
                    // Empty strings are dropped, but a numeric zero still prints as "0".
                    if (text.Length == 0) continue;
                    sb.Append(f.Name).Append(": ").Append(text).Append(Environment.NewLine);
                }
            }
            details_tb.Text = sb.ToString();
        }
    }
}
