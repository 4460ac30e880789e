/*
 * Holds the drawable items in order and, when built with a ListBox, mirrors each item's name into
 * it at the same index. Items come in either as objects or as text records, and print draws them
 * in list order. Saving joins every item's ToString with the "::^^::" separator, and
 * getPOFromString splits that text back into items.
 */
using System;

namespace normeto.opti.drug
{
    public class PaintObjCollection:System.Collections.CollectionBase
    {
        /// <summary>
        /// Right edge in pixels at which Alpha starts wrapping text; every instance shares it.
        /// </summary>
        static public int maxwidth=388; 
        System.Windows.Forms.ListBox lb;

        public PaintObjCollection(System.Windows.Forms.ListBox _lb)
        {
            this.lb = _lb;
        }
        
        public void Add(string temp)
        {
            string[] data = temp.Split(new char[] { ',' });

            // The first field selects the item type, and a record with any other tag is skipped
            // without error.
            if (data[0].Equals("1"))
                this.Add(Line.readPaintObj(data));
            else
            if (data[0].Equals("2"))
                this.Add(Rect.readPaintObj(data));
            else
            if (data[0].Equals("3"))
                this.Add(Alpha.readPaintObj(data));
            else
            if (data[0].Equals("4"))
                this.Add(Picture.readPaintObj(data));
        }

        public void Add(PaintObj o)
        {
            if (lb != null) this.lb.Items.Add(o.getName());
            List.Add(o);
        }

        public PaintObj get(int index)
        {
            return (PaintObj)List[index];
        }

        /// <summary>
        /// Removes the ListBox row at the same index. This only matches while every item was added
        /// through Add, so that both lists share one order.
        /// </summary>
        protected override void OnRemove(int index, object value)
        {
            if (lb != null) this.lb.Items.RemoveAt(index);
            base.OnRemove(index,value); 
        }

        public void print(System.Drawing.Graphics g)
        {
            for (int i = 0; i < this.Count; i++)
            {
                this.get(i).draw(g);
            }
        }

        public byte[] getFile(String misc)
        {
            System.IO.MemoryStream ms=new System.IO.MemoryStream();
            System.IO.StreamWriter sw=new System.IO.StreamWriter(ms);
            // misc is written ahead of the first record, with no separator after it.
            if (!string.IsNullOrEmpty(misc))sw.Write(misc);

            for (int i = 0; i < this.Count; i++)
            {
                String temp = this.get(i).ToString() + "::^^::";
                sw.Write(temp);
            }
            sw.Flush();
            sw.Close();
            return ms.ToArray();
        }

        public void saveFile(string filename, String misc)
        {
            try
            {
                System.IO.StreamWriter sw=new System.IO.StreamWriter(filename);
                if (!string.IsNullOrEmpty(misc))sw.Write(misc);

                for (int i = 0; i < this.Count; i++)
                {
                    String temp = this.get(i).ToString() + "::^^::";
                    sw.Write(temp);
                }
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Unable to Save File.\r\n" + e);
            }
        }

        public static PaintObjCollection getPOFromString(String str)
        {
            // Empty pieces, such as the one after the trailing separator, are dropped. The new
            // collection has no ListBox, so names are not mirrored.
            String[] temp = str.Split(new String[] { "::^^::" }, StringSplitOptions.RemoveEmptyEntries);
            PaintObjCollection retVal = new PaintObjCollection(null);
            for(int i=0;i<temp.Length;i++) retVal.Add(temp[i]);
            return retVal;
        }
    }
}
