/*
 * Holds one positioned text item of a printable layout. It is built from a WinForms Label, from
 * the numbered-key XML that ToString writes, or from explicit values, and it turns back into a
 * Label for editing. draw fills placeholders from the data table into the text, places it by its
 * alignment, scales it for printing, and wraps it at an 800-unit right edge. readPaintObj reads
 * the same keys 1 to 12 that ToString writes, so a change to one side must be made on the other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace normeto.opti.printing{
public class Alpha:PaintObj{
	public new string text = null;
	/// <summary>
	/// Only 1 and 2 are checked anywhere; any other value is treated as left.
	/// </summary>
	public int align = 0;//0-left 1-Center 2-Right
	new Font font = null;
	public Alpha(Point _p, Size _s, Color _c,float _f, string _text, Font _font, int _align):base(_p,_s,_c,_f){
		font = _font;text = _text;align =_align;
	}
	public Alpha(Label lbl){
		p = lbl.Location;s = lbl.Size;c = lbl.ForeColor;
		text = lbl.Text;
		FontStyle fStyle = FontStyle.Regular;
		if(lbl.Font.Bold)fStyle |= FontStyle.Bold;
		if(lbl.Font.Italic)fStyle |= FontStyle.Italic;
		if(lbl.Font.Underline)fStyle |= FontStyle.Underline;
		// The font is rebuilt in pixel units so that readPaintObj, which also uses
		// GraphicsUnit.Pixel, gives the same size back.
		font = new Font(lbl.Font.FontFamily,lbl.Font.Size, fStyle,GraphicsUnit.Pixel);
		align = 0;
		// Only MiddleCenter and MiddleRight are mapped; every other Label alignment becomes left
		// (0).
		if(lbl.TextAlign.Equals(ContentAlignment.MiddleCenter))align = 1;
		else if(lbl.TextAlign.Equals(ContentAlignment.MiddleRight))align = 2;
	}
	public static new Alpha readPaintObj(string xml){
		int x = getIntFromXML(xml,"1");
		int y = getIntFromXML(xml,"2");
		int w = getIntFromXML(xml,"3");
		int h = getIntFromXML(xml,"4");
		int c = getIntFromXML(xml,"5");
		float f = getFloatFromXML(xml,"6");
		string family = getStrFromXML(xml,"7");
		string t = getStrFromXML(xml,"8");
		int a = getIntFromXML(xml,"9");
		Point p = new Point(x,y);
		FontStyle fStyle = FontStyle.Regular;
		if(getIntFromXML(xml,"10") == 1)fStyle |= FontStyle.Bold;
		if(getIntFromXML(xml,"11") == 1)fStyle |= FontStyle.Italic;
		if(getIntFromXML(xml,"12") == 1)fStyle |= FontStyle.Underline;
		// The pen width is not stored in the XML, so the object is rebuilt with 0.
		Font font = new Font(getFontFamily(family),f, fStyle,GraphicsUnit.Pixel);
		Size s = new Size(w,h);
		Color cl = Color.FromArgb(c);
		return new Alpha(p,s,cl,(float)0.0,t,font,a);
	}
	static string getFontFamily(string val){
		if(val == null)return "";
		else if(val.StartsWith("[FontFamily: Name=")) return val.Substring(18,val.Length-19);
		else return val;
	}
	public override Control getControl(){
		Label lb = new Label();
		lb.ForeColor = c;
		lb.Font = font;
		lb.Text = text;
		lb.Location = p;
		lb.AutoSize = true;
		lb.TextAlign = ContentAlignment.MiddleLeft;
		lb.BackColor = Color.Transparent;
		if(align == 1)lb.TextAlign = ContentAlignment.MiddleCenter;
		else if(align == 2)lb.TextAlign = ContentAlignment.MiddleRight;
		return lb;
	}
	/// <summary>
	/// Without a Graphics target, for example with a pdfHelper, the text is measured on a temporary
	/// 1x1 bitmap.
	/// </summary>
	public static SizeF MeasureString(String s,Font font,object o){
		if(o is Graphics)return ((Graphics)o).MeasureString(s,font);
		else{
			using(Image image = new Bitmap(1,1)){
				using(Graphics g = Graphics.FromImage(image)){
					return g.MeasureString(s,font);
				}
			}
		}
	}
	public override void draw(object o,string[][][] data, bool printing){
		try{
			if(text == null)return;
			string t = text;
			int yy = p.Y;
			int xx = p.X;
			Font ff = font;
			StringFormat format = new StringFormat();
			if(align == 0)format.Alignment = StringAlignment.Near;
			else if(align == 1){
				// The anchor is moved by half the text width and then drawn centred, so the text
				// still starts at p.X. The width is measured with the unscaled font, before the
				// print scaling below.
				xx += ((int)MeasureString(t,font,o).Width/2);
				format.Alignment = StringAlignment.Center;
			}
			else if(align == 2){
				xx +=((int)MeasureString(t,font,o).Width);
				format.Alignment=StringAlignment.Far;
			}
			if(printing){
				// Printing divides by 0.6, so x=120 becomes 200.
				yy = (int)(yy/0.6f);
				xx = (int)(xx/0.6f);
				ff = convertFont(ff,0.6f);
			}
			Point pp = new Point(xx,yy);
			for(int i = 0 ;i < data.Length ; i++){
				for(int j = 0 ;j <data[i].Length ; j++){
					try{
						// Each entry is {?, token, replacement}. Entries with fewer than three
						// elements are skipped, and any failure on a single entry is ignored so
						// the other entries still apply.
						if(data[i][j].Length >2 && t.IndexOf(data[i][j][1]) != -1)
							t = t.Replace(data[i][j][1],data[i][j][2]);
					}catch(Exception){}
				}
			}
			Color cc = c;
			if(selected) cc = Color.Red;
			float len = MeasureString(t,ff,o).Width;
			// Left or centred text that would pass x=800 is drawn into a rectangle so it wraps.
			// For example, xx=700 and len=150 gives 850, so the box is 100 wide.
			if(align != 2 && len + xx > 800){
				if(o is Graphics)((Graphics)o).DrawString(t,ff,new SolidBrush(cc),new RectangleF(xx,yy,800-xx,yy),format);
				else if(o is pdfHelper)((pdfHelper)o).DrawString(t,ff,cc,new RectangleF(xx,yy,800-xx,yy),format);
			}
			else{
				if(o is Graphics)((Graphics)o).DrawString(t,ff,new SolidBrush(cc),xx,yy,format);
				else if(o is pdfHelper)((pdfHelper)o).DrawString(t,ff,cc,xx,yy,format);
			}
		}catch(Exception){}
	}
	public override string syntax(){
		return "g.DrawString(\""+text+"\", font, new SolidBrush(c), "+p.X+", "+p.Y+");";
	}
	public override string ToString(){
		return makexml(3+"","t") //3 -> for text
		+makexml(p.X+"","1")
		+makexml(p.Y+"","2")
		+makexml(s.Width+"","3")
		+makexml(s.Height+"","4")
		+makexml(c.ToArgb()+"","5")
		+makexml(font.Size+"","6")
		+makexml(font.FontFamily.Name,"7")
		+makexml(text,"8")
		+makexml(align+"","9")
		+makexml(font.Bold,"10")
		+makexml(font.Italic,"11")
		+makexml(font.Underline,"12");
	}
	/// <summary>
	/// Undoes the placeholders: each vals[i][1] is replaced by vals[i][0], the reverse of the
	/// substitution done in draw.
	/// </summary>
	public string replaceText(string[][] vals){
		string st = text;
		for(int i = 0 ; i < vals.Length ; i++){
			st =st.Replace(vals[i][1],vals[i][0]);
		}
		return st;
	}
}//EOF
}//EON
