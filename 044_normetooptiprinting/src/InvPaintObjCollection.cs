/*
 * Holds the PaintObj items of one printable layout, together with colData, a header XML string
 * that carries page settings under "misc" and column definitions under c0, c1 and onward. Items
 * come from serialized strings through Add(string), which picks the type from the "t" key, and
 * when a ListBox is given it is kept in step by adding names on Add and removing the same index in
 * OnRemove. getXMLPOC and getPOFromString write and read the same header/fields/num/f{i}
 * structure. The column helpers turn the per-column order and width keys into display order,
 * names, start offsets and widths for a transaction table.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using normeto.opti.utilities;

namespace normeto.opti.printing
{
	public class InvPaintObjCollection:System.Collections.CollectionBase
	{
		ListBox lb = null;
		public String colData;
		public InvPaintObjCollection()
		{
		}
		public InvPaintObjCollection(ListBox _lb){
			lb = _lb;
		}
		public bool getDiagHidden(){
			// Each misc getter returns a fixed default when the header has no misc block;
			// otherwise it reads its numbered key.
			string xml = PaintObj.getStrFromXML(this.colData,"misc");
			if(string.IsNullOrEmpty(xml))return false;
			return PaintObj.getIntFromXML(xml,"7") == 1;
		}
		public int getDiagX(){
			string xml = PaintObj.getStrFromXML(this.colData,"misc");
			if(string.IsNullOrEmpty(xml))return 10;
			return PaintObj.getIntFromXML(xml,"5");
		}
		public int getDiagY(){
			string xml = PaintObj.getStrFromXML(this.colData,"misc");
			if(string.IsNullOrEmpty(xml))return 250;
			return PaintObj.getIntFromXML(xml,"4");
		}
		public int getTransX(){
			string xml = PaintObj.getStrFromXML(this.colData,"misc");
			if(string.IsNullOrEmpty(xml))return 10;
			return PaintObj.getIntFromXML(xml,"1");
		}
		public int getTransHeight(){
			string xml = PaintObj.getStrFromXML(this.colData,"misc");
			if(string.IsNullOrEmpty(xml))return 540;
			else{
				int t = PaintObj.getIntFromXML(xml,"12");
				// A stored height of 0 is treated the same as a missing one.
				if(t == 0)return 540;
				return t;
			}
		}
		public int getTransY(){
			string xml = PaintObj.getStrFromXML(this.colData,"misc");
			if(string.IsNullOrEmpty(xml))return 300;
			return PaintObj.getIntFromXML(xml,"2");
		}
		public bool getPrintPrevBal(){
			string xml = PaintObj.getStrFromXML(this.colData,"misc");
			if(string.IsNullOrEmpty(xml))return false;
			return PaintObj.getIntFromXML(xml,"9") == 1;
		}
		public bool getShowLogo(){
			string xml = PaintObj.getStrFromXML(this.colData,"misc");
			if(string.IsNullOrEmpty(xml))return false;
			return PaintObj.getIntFromXML(xml,"8") == 1;
		}
		public Point getLogoLoc(){
			string xml = PaintObj.getStrFromXML(this.colData,"misc");
			if(string.IsNullOrEmpty(xml))return new Point(180,4);
			else{
				int x = PaintObj.getIntFromXML(xml,"10");
				int y = PaintObj.getIntFromXML(xml,"11");
				return new Point(x,y);
			}
		}
		public bool printLogo(object o,Byte[] logo){
			if(!getShowLogo())return false;
			if(logo == null || logo.Length == 0)return false;
			try{
				Point p = getLogoLoc();
				// The logo position is scaled by 1/0.6 like other printed items, but its size is
				// fixed at 185x85. The default (180,4) lands at (300,6).
				if(o is Graphics)((Graphics)o).DrawImage(Image.FromStream(new MemoryStream(logo)),(int)(p.X/0.6f),(int)(p.Y/0.6f),185,85);
				else if(o is pdfHelper)((pdfHelper)o).DrawImage(Image.FromStream(new MemoryStream(logo)),new Rectangle((int)(p.X/0.6f),(int)(p.Y/0.6f),185,85));
				return true;
			}catch(Exception){
				return false;
			}
		}
		public Font getTransFont(float IHscale){
			try{
				string xml = PaintObj.getStrFromXML(this.colData,"misc");
				int sz = 9;
				FontFamily fm = FontFamily.GenericSansSerif;
				if(!string.IsNullOrEmpty(xml)){
					sz = PaintObj.getIntFromXML(xml,"3");
					fm = new FontFamily(PaintObj.getStrFromXML(xml,"6"));
				}
				// The size is divided by IHscale. Any failure, such as an unknown family name,
				// drops to 10-point GenericSansSerif.
				return new Font(fm,sz/IHscale);
			}catch(Exception){}
			return	new Font(FontFamily.GenericSansSerif,10);
		}
		
		public void Add(string temp){
			// Tags 1 to 4 select Line, Rect, Alpha or Picture; any other tag adds nothing.
			int typ = PaintObj.getIntFromXML(temp,"t");
			if(typ==1)Add(Line.readPaintObj(temp));
			else if(typ == 2)Add(Rect.readPaintObj(temp));
			else if(typ == 3)Add(Alpha.readPaintObj(temp));
			else if(typ == 4)Add(Picture.readPaintObj(temp));
		}
		public string[] getCols(){
			int[] order  = getColOrder();
			string[] names = getVals("2");
			string[] retval = new string[NORMETOArray.getLength(names,false)];
			if(NORMETOArray.NotNullOrEmpty(order) && NORMETOArray.NotNullOrEmpty(names) && NORMETOArray.NotNullOrEmpty(retval)){
				for(int i = 0 ; i < retval.Length ; i++){
					for(int j = 0 ; j < retval.Length ; j++){
						// Column i in display order takes the name of the column whose index is
						// order[i]; a value of order[i] outside the range leaves that slot null.
						if(order[i] == j){
							retval[i] = names[j];
							break;
						}
					}
				}
			}
			return retval;
		}
		public int[]getColOrder(){
			string[] vals = getVals("1");
			int[] retval;
			if(vals == null){
				retval = new int[defaultTab.Length];
				for(int i = 0 ; i < retval.Length ; i++)retval[i] = i;
			}else{
				retval = new int[vals.Length];
				for(int i = 0 ; i < vals.Length ; i++){
					for(int j = 0 ; j < vals.Length ; j++)
						if(vals[j].Equals(i+"")){
							retval[i] = j;
							break;
						}
				}
			}
			return retval;
		}
		public ColumnHeader[]getColHeaders(){
			// One header is made for each defaultTab row (15), whatever "num" says. A column with
			// no c{i} entry takes its default text and a width of 0.
			ColumnHeader[] cols = new ColumnHeader[defaultTab.Length];
			int nnn = getIntFromXML(this.colData,"num");
			for(int i = 0 ; i < cols.Length ; i++){
				string temp = getStrFromXML(this.colData,"c"+i);
				cols[i] = new ColumnHeader();
				if(temp != null && !(temp.Equals(""))){
					cols[i].DisplayIndex = getIntFromXML(temp,"1");
					cols[i].Text = getStrFromXML(temp,"2");
					cols[i].Width = getIntFromXML(temp,"3");
				}else{
					cols[i].DisplayIndex = i;
					cols[i].Text = defaultTab[i][1];
					cols[i].Width = 0;
				}
			}
			return cols;
		}
		string[] getVals(string pattern){
			if(this.colData == null || this.colData.Equals(""))return null;
			ArrayList ar = new ArrayList();
			int nnn = PaintObj.getIntFromXML(this.colData,"num");
			for(int i = 0 ; i < nnn; i++){
				try{
				string temp = PaintObj.getStrFromXML(this.colData,"c"+i);
				// A failed entry is reported and skipped, so the returned array can be shorter
				// than "num".
				ar.Add(PaintObj.getStrFromXML(temp,pattern));
				}catch(Exception e){
					MessageBox.Show("File may be corrupted: "+e);
				}
			}
			return (string[])ar.ToArray(Type.GetType("System.String"));
		}
		public int[] getStarts(float scale){
			string[] starts = getVals("3");
			int[] order = getColOrder();
			if(starts == null) return new int[0];
			int[] retval = new int[starts.Length];
			for(int i = 0 ; i < starts.Length-1 ; i++){
				for(int j = 0 ; j < starts.Length ; j++)
					if(order[i]==j){
					// Gives running start offsets. retval[0] stays 0 and each next start adds the
					// scaled width of the column shown before it, so widths {50,150} in order
					// {0,1} at scale 1 give {0,50}.
					retval[i+1] = ((int)(int.Parse(starts[order[i]])/scale)) + retval[i];
					break;
				}
			}
			return retval;
		}
		public int[] getWidths(float scale){
			string[] starts = getVals("3");
			int[] order  = getColOrder();
			if(starts == null) return new int[0];
			int[] retval = new int[starts.Length];
			for(int i = 0 ; i < starts.Length;i++){
				for(int j = 0 ; j < starts.Length ; j++)
				if(order[i]==j){
					retval[i] =((int)(int.Parse(starts[order[i]])/scale));
					break;
				}
			}
			return retval;
		}
		public void Add(PaintObj o)
		{
			// The ListBox line is added at the same index as the item, which OnRemove relies on
			// when it removes by index.
			if(lb!=null)lb.Items.Add(o.getName());
			List.Add(o);
		}

		public PaintObj this[int index]{
			get{
				return (PaintObj)List[index];
			}
			set{
				List[index] = value;
			}
		}
		protected override void OnRemove(int index,	object value)	{
			if(lb!=null)lb.Items.RemoveAt(index);
			base.OnRemove (index, value);
		}

		public void print(object g,string[][][] data)
		{
			// Items are drawn in layers: pictures, then filled rects, then unfilled rects, then
			// lines, then text. Rect appears twice and fill flips after each Rect pass, so the
			// first pass draws filled rects and the second unfilled ones.
			Type[] types = new Type[]{typeof(Picture),typeof(Rect),typeof(Rect),typeof(Line),typeof(Alpha)};
			bool fill  = true;
			if(g is pdfHelper){
				// A pdfHelper target gets only pictures and text.
				types = new Type[]{typeof(Picture),typeof(Alpha)};
				fill = false;
			}
			for(int i = 0 ; i < types.Length ; i++){
				Type t = types[i];
				for(int j = 0 ; j < Count ; j++)
					if(this[j].GetType() == t)
				{
					if(t == typeof(Rect)){
						if((fill && ((Rect)this[j]).fill) || (!fill && ((Rect)this[j]).fill == false))this[j].draw(g,data,true);
					}
					else this[j].draw(g,data,true);
				}
				if(t==typeof(Rect))fill = !fill;
			}
		}
		public void clearSelect(){
			for(int i = 0;i < this.Count; i++)this[i].selected = false;
		}
		public String syntax()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int i = 0 ; i < Count ; i++)
				sb.Append(this[i].syntax()+"\r\n");
			return sb.ToString();
		}
		public Byte[] getFile(String columnData)
		{
			MemoryStream m = new	MemoryStream();
			StreamWriter sr = new StreamWriter(m);
			if(columnData!=null){
				// columnData is written raw, without the <header> wrapper that getXMLPOC adds.
				sr.Write(columnData);
			}
			sr.Write("<fields>");
			sr.Write(PaintObj.makexml(Count+"","num"));
			for(int i =0 ; i < Count ; i++){
				string text = this[i].ToString();
				sr.Write(PaintObj.makexml(text,"f"+i));
			}
			sr.Write("</fields>");
			sr.Flush();
			sr.Close();
			// ToArray still returns the bytes after the writer has closed the MemoryStream.
			return m.ToArray();
		}
		/// <summary>
		/// The makexml overloads leave out a zero, false, null or blank value entirely, and write
		/// true as 1.
		/// </summary>
		public static string makexml(int value,string pattern){
			if(value == 0)return "";
			return "<"+pattern+">"+value+"</"+pattern+">";
		}
		public string getXMLPOC(){
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			if(this.colData != null){
				sb.Append("<header>");
				sb.Append(this.colData);
				sb.Append("</header>");
			}
			sb.Append("<fields>");
			sb.Append(PaintObj.makexml(Count+"","num"));
			for(int i =0 ; i < Count ; i++){
				string text = this[i].ToString();
				sb.Append(PaintObj.makexml(text,"f"+i));
			}
			sb.Append("</fields>");
			return sb.ToString();
		}
		public static string makexml(bool value,string pattern){
			if(!value)return "";
			return "<"+pattern+">"+1+"</"+pattern+">";
		}
		public static string makexml(float value,string pattern){
			if(value == 0.0f)return "";
			return "<"+pattern+">"+value+"</"+pattern+">";
		}
		public static string makexml(string value,string pattern){
			if(value == null)return "";
			value = value.Trim();
			if(value.Equals(""))return "";
			return "<"+pattern+">"+value+"</"+pattern+">";
		}
		public static int getIntFromXML(string xml,string pattern){
			try{
				string st = getStrFromXML(xml,pattern);
				int a;
				if(int.TryParse(st,out a))return a;
				return 0;
			}catch(Exception){
				return 0;
			}
		}
		public PaintObj[] getSelectedItems(Rectangle r){
			List<PaintObj> lst = new List<PaintObj>();
			for(int i = 0 ; i < Count ; i++){
				PaintObj pt = this[i];
				if(r.IntersectsWith(new Rectangle(pt.p,pt.s))){
					lst.Add(pt);
				}
			}
			return lst.ToArray();
		}
		public static string getStrFromXML(string xml,string pattern){
			if(xml==null)return "";
			int start = xml.IndexOf("<"+pattern+">");
			if(start == -1)return "";
			// Finds the first opening and the first closing tag, so nested tags of the same name
			// are not handled. Given "<a>5</a>" and "a", start moves from 0 to 3 and to is 4,
			// which gives "5". A literal "null" is returned as "".
			int to = xml.IndexOf("</"+pattern+">");
			if(to == -1)return "";
			start = start+pattern.Length+2;
			int length = to - start ;
			string temp = xml.Substring(start,length);
			if(temp.Equals("null"))return "";
			return temp;
		}
		public static InvPaintObjCollection getPOFromString(string str){
			string head = PaintObj.getStrFromXML(str,"header");
			string str2 = PaintObj.getStrFromXML(str,"fields");
			int num = PaintObj.getIntFromXML(str2,"num");
			InvPaintObjCollection col = new InvPaintObjCollection();
			for(int i = 0; i < num ;  i++)col.Add(PaintObj.getStrFromXML(str2,"f"+i));
			// The header is set only after all items are added; Add(string) does not read it.
			col.colData = head;
			return col;
		}
		public void displayColHeader(ListBox listBox2){
			listBox2.Items.Clear();
			ColumnHeader[] header = getColHeaders();
			for(int i = 0 ; i < header.Length ; i++){
				listBox2.Items.Add(header[i].DisplayIndex+" "+header[i].Text+" "+header[i].Width);
			}
		}
		/// <summary>
		/// Each row is {index, header text, default width}. Its length sets the header count and
		/// the default column order.
		/// </summary>
		public static String[][] defaultTab =
		new String[][]
		{	new String[]{"0","BILL CODE","0"},
			new String[]{"1","CPT CODE","50"},
			new String[]{"2","TRANSACTION DESCRIPTION","150"},
			new String[]{"3","EMP","30"},
			new String[]{"4","EMPLOYEE","0"},
			new String[]{"5","INS","40"},
			new String[]{"6","INSURANCE","0"},
			new String[]{"7","AMOUNT","50"},
			new String[]{"8","PENDING \r\nINSURANCE","50"},
			new String[]{"9","ADJ","60"},
			new String[]{"10","PATIENT \r\nBALANCE","70"},
			new String[]{"11","DIAGS","0"},
			new String[]{"12","INS TOT","0"},
			new String[]{"13","PAT TOT","0"},
			new String[]{"14","DATE","0"}
			
		};
	}	
}
