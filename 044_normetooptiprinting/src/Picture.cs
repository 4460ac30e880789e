/*
 * Holds one image element of a layout as a positioned, sized PaintObj. It is built from a
 * PictureBox or from XML, and the image bytes travel inside the XML as a string with one char per
 * byte, with the byte count stored beside it. draw places and scales the image on a Graphics or a
 * pdfHelper, and getControl rebuilds an editable PictureBox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
namespace normeto.opti.printing
{
public class Picture:PaintObj
{
	Image im;
	public Picture(PictureBox pb){
		this.p = pb.Location;
		this.s = pb.Size;
		this.im  = pb.Image;
	}
	public Picture(Point _p, Size _s, Image _im){
		this.p = _p;
		this.s = _s;
		this.im = _im;
	}
	public static new Picture readPaintObj(string xml){
		int x = getIntFromXML(xml,"1");
		int y = getIntFromXML(xml,"2");
		int w = getIntFromXML(xml,"3");
		int h = getIntFromXML(xml,"4");
		int count = getIntFromXML(xml,"5");
		string pn = getStrFromXML(xml,"6");
		Point p = new Point(x,y);
		Size s = new Size(w,h);
		// A count of 0 means no image, and the Picture is returned with im null.
		byte[] data = new byte[count];
		int idx = 0;
		Image im = null;
		if(data.Length != 0){
			try{
			char[] ch = pn.ToCharArray();
			// Each char is cast back to one byte, reversing what ToString does. A failure is shown
			// in a message box and leaves im null.
			for(int i = 0 ; i < ch.Length ; i++)data[idx++] = (byte)ch[i];
			using(MemoryStream ms = new MemoryStream(data,0,data.Length)){
				im = Image.FromStream(ms);
				ms.Close();
			}
			}catch(Exception e){MessageBox.Show("bad image "+e);}
		}
		return new Picture(p,s,im);
	}
	public override Control getControl(){
		if(im  == null)return null;
		PictureBox pb = new PictureBox();
		pb.BackColor = Color.Transparent;
		pb.Location = p;
		pb.Size = s;
		pb.SizeMode = PictureBoxSizeMode.StretchImage;
		// A zero width or height gives no control, just as a missing image does.
		if(pb.Size.Width == 0 || pb.Size.Height == 0)return null;
		pb.Location =p;
		pb.Image = im;
		return pb;
	}
	public override void draw(object o,string[][][] data, bool printing){
		if(im != null){
			int yy = p.Y;
			int xx = p.X;
			int w = s.Width;
			int h = s.Height;
			if(printing){
				// Position and size are all divided by 0.6 for printing, so a 60x30 image prints
				// as 100x50.
				yy = (int)(p.Y/0.6f);
				xx = (int)(p.X/0.6f);
				w = (int)(s.Width/0.6f);
				h = (int)(s.Height/0.6f);
			}
			Point pp = new Point(xx,yy);
			Size ss  = new Size(w, h);
			if(o is Graphics)((Graphics)o).DrawImage(im,new Rectangle(pp,ss));
			else if(o is pdfHelper)((pdfHelper)o).DrawImage(im,new Rectangle(pp,ss));
		}
	}
	public override string getName(){
		return "Image: at ("+p.X+","+p.Y+")";
	}
	public override string ToString(){
		if(im == null)return "";
		try{
		MemoryStream ms = new MemoryStream();
		try{
			Bitmap bb = new Bitmap(im);
			// The image is re-encoded as JPEG. If copying or saving it throws, it is redrawn onto
			// a new bitmap that replaces im, and that copy is saved.
			bb.Save(ms,ImageFormat.Jpeg);
		}catch(Exception){
			using(Image oldImage = im){
				im = new Bitmap(im.Width,im.Height);
				Graphics g = Graphics.FromImage(im);
				g.DrawImage(oldImage,new Rectangle(0,0,im.Width,im.Height),0,0,im.Width,im.Height,GraphicsUnit.Pixel);
			}
			im.Save(ms,ImageFormat.Jpeg);
		}
		byte[] data = ms.GetBuffer();
		char[] ch = new char[data.Length];
		// Each byte becomes one char with the same code, which readPaintObj turns back into bytes.
		for(int i = 0 ; i < data.Length ; i++)ch[i] = (char)data[i];
		return makexml(4+"","t") //4 -> for image
		+makexml(p.X+"","1")
		+makexml(p.Y+"","2")
		+makexml(s.Width+"","3")
		+makexml(s.Height+"","4")
		+makexml(data.Length+"","5")
		+makexml(new string(ch),"6");
		}catch(Exception e){
			
			// After any failure the method returns a comma-separated line instead of XML, with
			// zero count and data.
			MessageBox.Show("Problem saving image file. "+e);
		}
		return "4,"+p.X+","+p.Y+","+s.Width+","+s.Height
		+","+"0"+","+"0";
	}
}
}
