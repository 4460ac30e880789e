/*
 * Layout elements know their place, size, colour and pen width, draw themselves on a Graphics or a
 * pdfHelper, and save themselves as flat tag text. Saving goes through makexml, which leaves out
 * empty values. Reading goes through getStrFromXML and its int and float wrappers, which return ""
 * or 0 for a missing tag. When printing, Line and Rect enlarge coordinates by 1/0.6 before
 * drawing. Rect reuses Line's scaling, pen and base tags and adds a fill flag.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
namespace normeto.opti.printing{
/// <summary>
/// Base of the layout elements (Line 1, Rect 2, Alpha 3, Picture 4). Each element saves itself as
/// tags "t" (its type code) and "1", "2", ... through makexml, and reads them back through the
/// getXXXFromXML helpers.
/// </summary>
public class PaintObj{
	/// <summary>
	/// Top-left corner, or the start point for a line.
	/// </summary>
	public Point p;
	/// <summary>
	/// Extent from p. A line may use negative values to run up or left.
	/// </summary>
	public Size s;
	public Color c;
	/// <summary>
	/// Pen width. Line and Rect draw it as 1 when it is zero or less.
	/// </summary>
	public float f;
	/// <summary>
	/// Set by the editor. A selected element draws in red instead of c.
	/// </summary>
	public bool selected = false;
	public PaintObj(){
	}
	public PaintObj(Point _p, Size _s, Color _c, float _f){
		p = _p;s = _s;c = _c;f = _f;
	}
	public virtual Control getControl(){
		return null;
	}
	public virtual void draw(object o,string[][][] data, bool printing){
	}
	public virtual string syntax(){
		return "";
	}
	public virtual string getName(){
		return ToString();
	}
	/// <summary>
	/// The same font with its size divided by scale (printing scales the layout up by 1/scale).
	/// </summary>
	public static Font convertFont(Font font,float scale){
		return new Font(font.FontFamily,font.Size/scale,font.Style,font.Unit);
	}
	/// <summary>
	/// Trims the value. A null, empty or blank value yields no tag at all, so reading it back gives
	/// "" or 0.
	/// </summary>
	public static string makexml(string value,string pattern){
		if(value == null)return "";
		value = value.Trim();
		if(value.Equals(""))return "";
		return "<"+pattern+">"+value+"</"+pattern+">";
	}
	/// <summary>
	/// False is not written. True is written as "1", which Rect reads back with == 1.
	/// </summary>
	public static string makexml(bool value,string pattern){
		if(!value)return "";
		return "<"+pattern+">"+1+"</"+pattern+">";
	}
	/// <summary>
	/// Uses the first opening tag and the first closing tag. Example: xml
	/// "&lt;1&gt;5&lt;/1&gt;&lt;2&gt;7&lt;/2&gt;", pattern "1" gives start 0+1+2=3 and to 4, so the
	/// result is "5". The closing "&gt;" in the search keeps "&lt;1&gt;" from matching
	/// "&lt;10&gt;".
	/// </summary>
	public static string getStrFromXML(string xml,string pattern){
		if(xml==null)return "";
		int start = xml.IndexOf("<"+pattern+">");
		if(start == -1)return "";
		int to = xml.IndexOf("</"+pattern+">");
		if(to == -1)return "";
		start = start+pattern.Length+2;
		// A closing tag found before the opening one yields "".
		if(to < start)return "";
		string temp = xml.Substring(start,to-start);
		// The literal text "null" is read as empty.
		if(temp.Equals("null"))return "";
		return temp;
	}
	public static int getIntFromXML(string xml,string pattern){
		int a;
		// A missing or non-numeric tag reads as 0.
		if(int.TryParse(getStrFromXML(xml,pattern),out a))return a;
		return 0;
	}
	public static float getFloatFromXML(string xml,string pattern){
		float a;
		string st = getStrFromXML(xml,pattern);
		// Tries the current culture first, then the invariant culture, which is how baseXml writes
		// the pen width.
		if(float.TryParse(st,NumberStyles.Float,CultureInfo.CurrentCulture,out a))return a;
		if(float.TryParse(st,NumberStyles.Float,CultureInfo.InvariantCulture,out a))return a;
		return 0.0f;
	}
}//EOF
/// <summary>
/// A line from p to p+s (s may be negative), saved under type code 1: "1" x, "2" y, "3" dx, "4" dy,
/// "5" colour (ARGB), "6" pen width.
/// </summary>
public class Line:PaintObj{
	public Line(Point _p, Size _s, Color _c, float _f):base(_p,_s,_c,_f){
	}
	public static Line readPaintObj(string xml){
		return new Line(new Point(getIntFromXML(xml,"1"),getIntFromXML(xml,"2")),
			new Size(getIntFromXML(xml,"3"),getIntFromXML(xml,"4")),
			Color.FromArgb(getIntFromXML(xml,"5")),getFloatFromXML(xml,"6"));
	}
	/// <summary>
	/// When printing, every value is divided by 0.6. Example: p (60,30) and s (120,0) become the
	/// rectangle (100,50,200,0).
	/// </summary>
	protected Rectangle scaled(bool printing){
		if(!printing)return new Rectangle(p,s);
		return new Rectangle((int)(p.X/0.6f),(int)(p.Y/0.6f),(int)(s.Width/0.6f),(int)(s.Height/0.6f));
	}
	protected Pen getPen(){
		return new Pen(selected?Color.Red:c,f<=0?1:f);
	}
	public override void draw(object o,string[][][] data, bool printing){
		Rectangle r = scaled(printing);
		// Far end of the line, p+s after scaling.
		Point p2 = new Point(r.X+r.Width,r.Y+r.Height);
		using(Pen pen = getPen()){
			// Any other target draws nothing.
			if(o is Graphics)((Graphics)o).DrawLine(pen,r.Location,p2);
			else if(o is pdfHelper)((pdfHelper)o).DrawLine(pen,r.Location,p2);
		}
	}
	public override string syntax(){
		// Returns C# call text for the element. Nothing is drawn here.
		return "g.DrawLine(new Pen(c, "+f+"), "+p.X+", "+p.Y+", "+(p.X+s.Width)+", "+(p.Y+s.Height)+");";
	}
	public override string getName(){
		return "Line: at ("+p.X+","+p.Y+")";
	}
	/// <summary>
	/// Writes the pen width with the invariant culture so it parses back the same in any locale.
	/// </summary>
	protected string baseXml(int type){
		return makexml(type+"","t")
		+makexml(p.X+"","1")
		+makexml(p.Y+"","2")
		+makexml(s.Width+"","3")
		+makexml(s.Height+"","4")
		+makexml(c.ToArgb()+"","5")
		+makexml(f.ToString(CultureInfo.InvariantCulture),"6");
	}
	public override string ToString(){
		// ToString gives the saved XML. getName is overridden because the base getName would
		// return this text.
		return baseXml(1);
	}
}//EOF
/// <summary>
/// A box from p to p+s, saved under type code 2 with Line's tags and "7" = filled.
/// </summary>
public class Rect:Line{
	public bool fill = false;
	public Rect(Point _p, Size _s, Color _c, float _f, bool _fill):base(_p,_s,_c,_f){
		fill = _fill;
	}
	/// <summary>
	/// Hides Line.readPaintObj. It reads the same tags plus "7".
	/// </summary>
	public static new Rect readPaintObj(string xml){
		return new Rect(new Point(getIntFromXML(xml,"1"),getIntFromXML(xml,"2")),
			new Size(getIntFromXML(xml,"3"),getIntFromXML(xml,"4")),
			Color.FromArgb(getIntFromXML(xml,"5")),getFloatFromXML(xml,"6"),getIntFromXML(xml,"7") == 1);
	}
	public override void draw(object o,string[][][] data, bool printing){
		Rectangle r = scaled(printing);
		Color cc = selected?Color.Red:c;
		// A filled box uses only the colour. Pen width plays no part.
		if(fill){
			if(o is Graphics){
				using(SolidBrush b = new SolidBrush(cc))((Graphics)o).FillRectangle(b,r);
			}
			else if(o is pdfHelper)((pdfHelper)o).FillRectangle(cc,r);
		}else{
			using(Pen pen = getPen()){
				if(o is Graphics)((Graphics)o).DrawRectangle(pen,r);
				else if(o is pdfHelper)((pdfHelper)o).DrawRectangle(pen,r);
			}
		}
	}
	public override string syntax(){
		return "g."+(fill?"FillRectangle":"DrawRectangle")+"(c, "+p.X+", "+p.Y+", "+s.Width+", "+s.Height+");";
	}
	public override string getName(){
		return "Rect: at ("+p.X+","+p.Y+")";
	}
	public override string ToString(){
		// Appends the fill tag only when fill is true.
		return baseXml(2)+makexml(fill,"7");
	}
}//EOF
}//EON
