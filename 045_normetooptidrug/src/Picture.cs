/*
 * Places an image at p, scaled to s, which can be drawn onto Graphics or turned into a PictureBox
 * and is saved as a record tagged "4". ToString encodes the image as JPEG and writes each byte as
 * one character. readPaintObj turns those characters back into bytes and loads the image. When
 * loading fails it shows a message and leaves the image null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace normeto.opti.drug
{
    class Picture:PaintObj
    {
        Image im;
        public Picture(PictureBox pb)
        {
            this.p = pb.Location;
            this.s = pb.Size;
            this.im = pb.Image;
        }

        public Picture(Point _p, Size _s, Image _im)
        {
            this.p = _p;
            this.s = _s;
            this.im = _im;
        }

        public static Picture readPaintObj(String[] data)
        {
            Point p = new Point(int.Parse(data[1]), int.Parse(data[2]));
            Size s = new Size(int.Parse(data[3]), int.Parse(data[4]));
            // data[5] is the byte count written by ToString. The image bytes may include commas,
            // which the split cut apart, so the available length counts every piece plus one comma
            // between pieces. A count that is negative or larger than that is treated as 0, and
            // then no image is loaded.
            int size = int.Parse(data[5]);
            long available = 0;
            for (int i = 6; i < data.Length; i++)
                available += data[i].Length + (i != data.Length - 1 ? 1 : 0);
            if (size < 0 || size > available)
            {
                MessageBox.Show("bad image");
                size = 0;
            }
            byte[] temp1 = new byte[size];
            int t = 0;
            System.Drawing.Image im=null;

            if (temp1.Length != 0)
            {
                try
                {
                    for (int i = 6; i < data.Length; i++)
                    {
                        char[] tempdata = data[i].ToCharArray();
                        for (int j = 0; j < tempdata.Length; j++)
                            temp1[t++] = (byte)tempdata[j];
                        // Puts back the comma that the split removed between pieces.
                        if (i!=data.Length-1) temp1[t++]=(byte)',';
                    }
                    MemoryStream ms = new MemoryStream(temp1, 0, temp1.Length);
                    im = Image.FromStream(ms);
                    ms.Close();
                }
                catch (Exception)
                {
                    MessageBox.Show("bad image");
                }      
            }     
            return new Picture(p,new Size( int.Parse(data[3]),int.Parse(data[4])), im);
        }

        public override System.Windows.Forms.Control getControl()
        {
            if (this.im == null) return null;
            PictureBox pb = new PictureBox();
            pb.BackColor=Color.Transparent;
            pb.Size = this.s;
            pb.Location= this.p;
            pb.Image = im;
            return pb;
            
        }
        
        public override void draw(Graphics g)
        {
            if (im!=null) g.DrawImage(im, new Rectangle(p, s));
        }

        public override string getName()
        {
            return "Image: at (" + p.X + "," + p.Y + ")";
        }
        
        public override string ToString()
        {
            try
            {
                MemoryStream ms=new MemoryStream();
                ((Image)im.Clone()).Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                // GetBuffer returns the stream's whole internal array, which can be longer than
                // the bytes written. Its full length is the count that gets written, so
                // readPaintObj copies back the same number.
                byte[] tempdata = ms.GetBuffer();
                char[] temp = new char[tempdata.Length];
                for (int i = 0; i < tempdata.Length; i++)
                {
                    temp[i] = (char)tempdata[i];
                }
                return "4," + p.X + "," + p.Y + "," + s.Width + "," + s.Height + ","+tempdata.Length+","+new string(temp);
            }
            catch (Exception e)
            {
                MessageBox.Show("Problem saving image file. " + e);	
            }
            // Written when encoding fails, for example when there is no image. On reading, the
            // count 0 means no image is created.
            return "4," + p.X + "," + p.Y + "," + s.Width + "," + s.Height + "," + 0 + ","+ 0;
        }
    }
}
