/*
 * Describes one positioned control, read from comma-separated text or given as explicit values,
 * and builds a Windows Forms control whose kind depends on the numeric type. Two static helpers
 * move ListView items to and from an element string through CNIcomponent.makexml and
 * getStrFromXML, tagging items a, b, c and so on in order. setListViewText reads the same tags
 * that getListViewXML writes. ToString writes the six fields that the string constructor parses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace normeto.libs 
{
    public class WizControl
    {
        public int fid;
        public int height;
        public int letter_num;
        public string text;
        public int type;
        public int width;
        public int x;
        public int y;
        /// <summary>
        /// Expects at least six comma-separated integers in the order fid,type,x,y,width,height,
        /// for example "3,2,10,20,100,30". Extra fields are ignored, and letter_num and text stay
        /// unset. A missing field throws from the array index, and a non-numeric field throws from
        /// int.Parse.
        /// </summary>
        public WizControl(string line)
        {
            char[] separator = new char[]
            {
                ','
            };
            string[] array = line.Split(separator);
            this.fid = int.Parse(array[0]);
            this.type = int.Parse(array[1]);
            this.x = int.Parse(array[2]);
            this.y = int.Parse(array[3]);
            this.width = int.Parse(array[4]);
            this.height = int.Parse(array[5]);
        }
        public WizControl(int _letter_num, int _fid, int _type, int _x, int _y, int _width, int _height, string _text)
        {
            this.letter_num = _letter_num;
            this.fid = _fid;
            this.type = _type;
            this.x = _x;
            this.y = _y;
            this.width = _width;
            this.height = _height;
            this.text = _text;
        }
        /// <summary>
        /// Types 2, 3 and 5 give text boxes with different fonts, type 4 gives a checkbox ListView
        /// and type 6 a rich text box. Type 1, any other value, or a failed type-6 construction
        /// falls back to a centered bold text box.
        /// </summary>
        public virtual Control getControl(bool all)
        {
            Control control = null;
            switch (this.type)
            {
                case 1:
                    break;
                case 2:
                    control = new TextBox();
                    control.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold | FontStyle.Underline);
                    break;
                case 3:
                    control = new TextBox();
                    ((TextBox)control).Multiline = true;
                    ((TextBox)control).ScrollBars = ScrollBars.Vertical;
                    control.Font = new Font(FontFamily.GenericSansSerif, 10f);
                    break;
                case 4:
                    {
                        ListView listView = new NORMETOListView();
                        listView.GridLines = true;
                        listView.View = View.Details;
                        listView.View = View.Details;
                        listView.CheckBoxes = true;
                        listView.HeaderStyle = ColumnHeaderStyle.None;
                        // The single column is 24 pixels narrower than the control, so a width of
                        // 200 gives a 176-pixel column.
                        listView.Columns.Add("", this.width - 24, HorizontalAlignment.Left);
                        listView.FullRowSelect = true;
                        control = listView;
                        break;
                    }
                case 5:
                    control = new TextBox();
                    control.Font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Underline);
                    break;
                case 6:
                    // Any exception from creating the rich text box is swallowed, which leaves
                    // control null so the fallback below applies.
                    try
                    {
                        control = new normeto.opti.utilities.NORMETORichTextBox();
                    }
                    catch (Exception)
                    {
                    }
                    break;
                default:
                    break;
            }
            if (control == null)
            {
                control = new TextBox();
                control.Font = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold);
                ((TextBox)control).TextAlign = HorizontalAlignment.Center;
            }
            control.Text = this.text;
            control.Height = this.height;
            // Height and width are raised to at least 5, so zero or negative sizes still give a
            // control of visible size.
            if (control.Height < 5)
            {
                control.Height = 5;
            }
            control.Width = this.width;
            if (control.Width < 5)
            {
                control.Width = 5;
            }
            // With all set, y is used unchanged; otherwise y is taken modulo 910, so y = 1000
            // places the control at 90.
            if (all)
            {
                control.Location = new Point(this.x, this.y);
                return control;
            }
            control.Location = new Point(this.x, this.y % 910);
            return control;
        }
        /// <summary>
        /// Each item's first-column text goes under the next letter, with a leading '*' when the
        /// item is checked. A second column, if present, goes under that letter plus "id". For
        /// example, a checked first item "Red" with id "7" yields tag a holding "*Red" and tag aid
        /// holding "7".
        /// </summary>
        public static string getListViewXML(ListView lv)
        {
            char c = 'a';
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < lv.Items.Count; i++)
            {
                string text = lv.Items[i].SubItems[0].Text;
                if (lv.Items[i].Checked)
                {
                    text = new System.Text.StringBuilder().Append('*').Append(text).ToString();
                }
                stringBuilder.Append(CNIcomponent.makexml(text, c.ToString()));
                if (lv.Items[i].SubItems.Count > 1)
                    stringBuilder.Append(CNIcomponent.makexml(lv.Items[i].SubItems[1].Text, c.ToString() + "id"));
                c += '\u0001';
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Adds items to lv without clearing it. It reads tags a, b, c and so on, stopping at the
        /// first letter that has no closing tag, so a gap in the letters ends the read. A leading
        /// '*' is stripped and marks the item checked, and a non-empty letter+"id" value becomes
        /// the second column. A null xml adds nothing.
        /// </summary>
        public static void setListViewText(ListView lv, string xml)
        {
            char value = 'a';
            if (xml != null)
            {
                while (!(xml.IndexOf(new System.Text.StringBuilder().Append("</").Append(value).Append('>').ToString()) == -1))
                {
                    string strFromXML = CNIcomponent.getStrFromXML(xml, value.ToString());
                    ListViewItem listViewItem = null;
                    if (strFromXML.StartsWith("*"))
                    {
                        listViewItem = new ListViewItem(strFromXML.Substring(1));
                        listViewItem.Checked = true;
                    }
                    else
                    {
                        listViewItem = new ListViewItem(strFromXML);
                    }
                    lv.Items.Add(listViewItem);
                    string strFromXML2 = CNIcomponent.getStrFromXML(xml, value.ToString() + "id");
                    if (!string.IsNullOrEmpty(strFromXML2))
                        listViewItem.SubItems.Add(strFromXML2);
                    value += '\u0001';
                }
            }
        }
        public override string ToString()
        {
            return new System.Text.StringBuilder().Append(this.fid).Append(",").Append(this.type).Append(',').Append(this.x).Append(',').Append(this.y).Append(',').Append(this.width).Append(',').Append(this.height).ToString();
        }

    }
}
