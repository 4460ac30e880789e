/*
 * Holds where one field sits on one page and how it is styled, and moves that data between a
 * seven-value comma line, an XML element and edit-mode text boxes. Colors are stored as ARGB
 * integers and fonts may be null; zero or null means the shared static default, which the color
 * and font properties substitute and writeXML uses to leave unchanged attributes out.
 * addEditModeTextBox links a field control and its hidden text box through each other's Tag, and
 * setBackColor and getBackColor keep a label back color inside that box's text as a bracketed
 * number. A lazily created shared comparer orders instances by page.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using normeto.opti.utilities;
using normeto.opti.uts;

namespace normeto.libs
{
	public class FieldPage : IDisposable {
		/// <summary>
		/// Shared fallbacks for unset fonts and colors; writeXML compares against them, so changing
		/// one at run time changes which attributes get written.
		/// </summary>
		public static Font DefaultLabelFont = new Font("Arial", 8f, FontStyle.Bold, GraphicsUnit.Point);
		public static Font DefaultFieldFont = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point);
		public static Color DefaultTxtForeColor = Color.Black;
		public static Color DefaultLabelForeColor = Color.FromArgb(0, 0, 192);
		public static Color DefaultTxtBackColor = Color.White;
		public static Color DefaultLabelBackColor = Color.FromArgb(240, 240, 240);

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<FieldPage> PageComparer = null;
		
		public int fid, index, loc_x, loc_y;
		public int page;
		public int width, height;
		public int tb_loc_x, tb_loc_y;

		/// <summary>
		/// ARGB values where 0 means unset, so transparent black (ARGB 0) can't be kept as an
		/// explicit color.
		/// </summary>
		private int labelBackColor, labelForeColor;
		private Font labelFont;
		private Font txtFont;
		private int txtBackColor, txtForeColor;

		public FieldPage() { }

		public FieldPage(int page, int fid, int loc_x, int loc_y, int tb_loc_x, int tb_loc_y, int width, int height, int labelbc, int labelfc, Font _labelFont, Font _txtFont, int txtbc, int txtfc){
			this.page = page;
			this.fid = fid;
			this.loc_x = loc_x;
			this.loc_y = loc_y;
			this.tb_loc_x = tb_loc_x;
			this.tb_loc_y = tb_loc_y;
			this.width = width;
			this.height = height;
			this.labelBackColor = labelbc;
			this.labelForeColor = labelfc;
			this.labelFont = _labelFont;
			this.txtFont = _txtFont;
			this.txtBackColor = txtbc;
			this.txtForeColor = txtfc;
		}

		public void Dispose(){
		}

		public override string ToString() {
			return fid.ToString();
		}

		/// <summary>
		/// Reads page, fid, loc_x, loc_y, tb_loc_x, tb_loc_y and width in that order, leaving
		/// height, colors and fonts unset; extra parts are ignored. Fewer than seven parts or any
		/// non-integer part lands in the catch and returns null, e.g. "1,5,10,20,60,20,100" parses
		/// but "1,5,x" gives null.
		/// </summary>
		public static FieldPage readINI(String line){
			try{
				char[] c = { ',' };
				string[] s = line.Split(c);
				return new FieldPage(int.Parse(s[0]), int.Parse(s[1]), int.Parse(s[2]), int.Parse(s[3]), int.Parse(s[4]), int.Parse(s[5]), int.Parse(s[6]), 0, 0, 0, null, null, 0, 0);
			} catch(Exception) { }
			return null;
		}
	
		/// <summary>
		/// Mirror of readINI with the same seven values in the same order, so height and styling
		/// are lost on an INI round trip.
		/// </summary>
		public virtual String writeINI(){
			StringBuilder sb = new StringBuilder();
			sb.Append(page).Append(',');
			sb.Append(fid).Append(',');
			sb.Append(loc_x).Append(',');
			sb.Append(loc_y).Append(',');
			sb.Append(tb_loc_x).Append(',');
			sb.Append(tb_loc_y).Append(',');
			sb.Append(width);
			return sb.ToString();
		}

		/// <summary>
		/// Attribute names match the ones writeXML writes; what an absent attribute yields is up to
		/// Field.getAttribInt and Field.getAttribFont.
		/// </summary>
		public static FieldPage parseXML(XmlElement element){
			int p = Field.getAttribInt(element, "p");
			int f = Field.getAttribInt(element, "f");
			int x = Field.getAttribInt(element, "x");
			int y = Field.getAttribInt(element, "y");
			int tx = Field.getAttribInt(element, "tx");
			int ty = Field.getAttribInt(element, "ty");
			int s = Field.getAttribInt(element, "s");
			int h = Field.getAttribInt(element, "h");
			
			int lbc = Field.getAttribInt(element, "lbc");
			int lfc = Field.getAttribInt(element, "lfc");
			int tbc = Field.getAttribInt(element, "tbc");
			int tfc = Field.getAttribInt(element, "tfc");

			Font fid = Field.getAttribFont(element, "lf");
			Font ff = Field.getAttribFont(element, "tf");

			return new FieldPage(p, f, x, y, tx, ty, s, h, lbc, lfc, fid, ff, tbc, tfc);
		}

		/// <summary>
		/// doc must already have a root element, because the new fp element is appended to
		/// DocumentElement.
		/// </summary>
		public static void writeXML(XmlDocument doc, FieldPage f){
			XmlElement element = doc.CreateElement("fp");
			Field.setAttribInt(element, "p", f.page);
			Field.setAttribInt(element, "f", f.fid);
			Field.setAttribInt(element,"x", f.loc_x);
			Field.setAttribInt(element, "y", f.loc_y);
			Field.setAttribInt(element, "tx", f.tb_loc_x);
			Field.setAttribInt(element, "ty", f.tb_loc_y);
			Field.setAttribInt(element, "s", f.width);
			Field.setAttribInt(element, "h", f.height);
			
			// The properties turn 0 into the default, so an unset color compares equal and its
			// attribute is left out, e.g. labelBackColor 0 writes no lbc.
			if(f.LabelBackColor != DefaultLabelBackColor)
				Field.setAttribInt(element, "lbc", f.labelBackColor);
			if(f.LabelForeColor != DefaultLabelForeColor)
				Field.setAttribInt(element, "lfc", f.labelForeColor);
			
			if(f.TextBackColor != DefaultTxtBackColor)
				Field.setAttribInt(element, "tbc", f.txtBackColor);
			if(f.TextForeColor != DefaultTxtForeColor)
				Field.setAttribInt(element, "tfc", f.txtForeColor);
			
			// Null fonts and fonts equal to the default are both omitted.
			if(f.txtFont != null && !f.txtFont.Equals(DefaultFieldFont))
				Field.setAttrib(element, "tf", f.txtFont);
			if(f.labelFont != null && !f.labelFont.Equals(DefaultLabelFont))
				Field.setAttrib(element, "lf", f.labelFont);
			
			doc.DocumentElement.AppendChild(element);
		}

		/// <summary>
		/// Text shows tab order, fid in parentheses and, when set, the raw label back color in
		/// brackets, e.g. tabOrder 3, fid 17, color 255 gives "3   (17) [255]". The box starts
		/// hidden at (loc_x, loc_y).
		/// </summary>
		public static void addEditModeTextBox(Control c, TabPage tp, int tabOrder, FieldPage fp){
			TextBox tb = new TextBox();
			tb.Text = tabOrder.ToString() + "   (" + fp.fid.ToString() + ")";
			if(fp.labelBackColor != 0)
				tb.Text += " [" + fp.labelBackColor + "]";
			tb.Location = new Point(fp.loc_x, fp.loc_y);
			tb.Visible = false;
			tb.Name = "tb_" + fp.fid.ToString();
			// The two Tags point at each other, which setBackColor and getBackColor use to reach
			// the box from the field control.
			c.Tag = tb;
			
			tp.Controls.Add(tb);
			tb.Tag = c;
			tb.TabIndex = tabOrder;
		}

		/// <summary>
		/// Given the field control, hops through its Tag to the text box, cuts the text at the
		/// first '[' and appends the new bracketed value. For bc 0 nothing is appended and the
		/// spaces before the cut stay.
		/// </summary>
		public static void setBackColor(Control c, int bc){
			if(c.Tag is Control)
				c = (Control)c.Tag;
			int ind = c.Text.IndexOf('[');
			if(ind != -1)
				c.Text = c.Text.Substring(0, ind);
			if(bc == 0)
				return;
			c.Text = c.Text.Trim() + " [" + bc + "]";
		}

		public static int getBackColor(Control c){
			// A text box's Tag also holds a control (its field), so the TextBox check keeps the
			// lookup on the box itself.
			if(c is TextBox == false && c.Tag is Control)
				c = (Control)c.Tag;
			string s = c.Text;
			int ind = s.IndexOf('[');
			if(ind == -1)
				return 0;
			// Takes what lies between the first '[' and the next ']'; "3   (17) [255]" gives 255,
			// while a missing bracket or non-integer content gives 0, the same as unset.
			int ind2 = s.IndexOf(']', ind + 1);
			if(ind2 == -1)
				return 0;
			string s2 = s.Substring(ind + 1, ind2 - ind - 1);
			int bc;
			if(int.TryParse(s2, out bc))
				return bc;
			return 0;
		}

		public Font LabelFont{
			get{
				if(labelFont != null)
					return labelFont;
				return DefaultLabelFont;
			}
		}

		public Font TextFont{
			get{
				if(txtFont != null)
					return txtFont;
				return DefaultFieldFont;
			}
		}

		public Color LabelBackColor{
			get{
				if(labelBackColor != 0)
					return Color.FromArgb(labelBackColor);
				return DefaultLabelBackColor;
			}
		}
		
		public Color LabelForeColor{
			get{
				if(labelForeColor != 0)
					return Color.FromArgb(labelForeColor);
				return DefaultLabelForeColor;
			}
		}

		/// <summary>
		/// True only for nonzero stored values, letting callers tell an explicit color from the
		/// substituted default.
		/// </summary>
		public bool IsTextBackColorSet { get { return txtBackColor != 0; } }
		public bool IsLabelBackColorSet { get { return labelBackColor != 0; } }

		public Color TextBackColor{
			get{
				if(txtBackColor != 0)
					return Color.FromArgb(txtBackColor);
				return DefaultTxtBackColor;
			}
		}
		
		public Color TextForeColor{
			get{
				if(txtForeColor != 0)
					return Color.FromArgb(txtForeColor);
				return DefaultTxtForeColor;
			}
		}

        /// <summary>
        /// Creates the comparer on the first call and returns that same instance afterwards.
        /// </summary>
        public static IComparer<FieldPage> ComparePage()
        {
            if (PageComparer == null) PageComparer = new ComparerClasses.ComparePage();
            return PageComparer;
        }

        public class ComparerClasses
        {
            public class ComparePage : IComparer<FieldPage>
            {
                public int Compare(FieldPage a, FieldPage b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Orders by page number only, so entries on the same page compare equal whatever
                /// their fid.
                /// </summary>
                public static int CompareStatic(FieldPage a, FieldPage b)
                {
                    return NORMETOInt.CompareNormal().Compare(a.page, b.page);
                }
            }
        }
    }
}
