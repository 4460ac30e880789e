/*
 * Draws DateVal series as charts on bitmap-backed picture boxes and shows up to four of them in a
 * form tiled two by two. displayGraph places each value in a plot area that runs from x=40 to
 * width-20 and from y=20 to height-40, then draws axes, 11 labelled ticks per axis and a light
 * grid; dots joined by lines are drawn only for the line type. Each value's pixel point is stored
 * on the DateVal. The values, together with zero-valued DateVals for the x-axis ticks, go into the
 * picture box Tag, where the mouse-move handler finds the nearest one and shows it as a tooltip.
 * Time mode lays values across a single day instead of a date range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DORSAREN;

namespace normeto.libs {
  public class drawGraph {
    private static int Radius=6;
    /// <summary>
    /// Describes one chart: fid selects which MedComp values to plot, min and max bound the y axis,
    /// and title and gtype set the caption and style; arrays of these round-trip through
    /// NORMETOAdmin's XML serializer.
    /// </summary>
    public class graphHelp {
      public int fid;
      public decimal min;
      public decimal max;
      public graphType gtype;
      public string title;
      public graphHelp() { }
      public graphHelp(string _title, int _fid, decimal _min, decimal _max, graphType _gtype) {
        fid=_fid;
        min=_min;
        max=_max;
        gtype=_gtype;
        title=_title;
      }
      public static string serial(graphHelp[] helps) {
        return NORMETOAdmin.XmlSerializeToString(helps);
      }
      public static graphHelp[] deserial(string val) {
        return NORMETOAdmin.Deserialize<graphHelp[]>(val, true);
      }

    }
    public enum graphType {bar, line };
    public static PictureBox displayGraph(string title, graphType type, Size s, decimal min, decimal max, DateVal[] dvals, bool time) {
      NORMETOPictureBox pb = new NORMETOPictureBox();      
      pb.Size=s;
      Image bmap = new Bitmap(s.Width, s.Height);      
      pb.Image=bmap;
      pb.SizeMode=PictureBoxSizeMode.StretchImage;
      DateTime minDate, maxDate;
      minDate=DateTime.Today;
      maxDate=DateTime.Today;
      List<Point> pts = new List<Point>();
      // Date mode sorts the values and spans the x axis from the first date to the last.
      if (!time) {
        if (dvals.Length > 0) {
          dvals=DateVal.sortDateVal(dvals);
          minDate=dvals[0].date;
          maxDate=dvals[dvals.Length-1].date;
        }
        // Spans under ten days are widened to ten, so the ten x intervals are at least one day
        // each; an empty series plots today to today plus ten days.
        if (maxDate.Subtract(minDate).TotalDays < 10)
          maxDate=minDate.AddDays(10);
        for (int i=0; i<dvals.Length; i++) {
          // getX and getY get the plot size less the 60-pixel margins, and the left (40) and top
          // (20) offsets are added afterwards.
          int x = dvals[i].getX(minDate, maxDate, s.Width - 60, false) + 40;
          int y = dvals[i].getY(min, max, s.Height - 60) + 20;
          Point p = new Point(x, y);
          dvals[i].p=p;
          pts.Add(p);
        }
        Graphics g = Graphics.FromImage(bmap);
        StringFormat sf = new StringFormat();
        sf.Alignment=StringAlignment.Center;
        g.FillRectangle(Brushes.White, 0, 0, s.Width, s.Height);
        // Points are computed first but drawn after the table, so the lines and dots sit on top of
        // the grid.
        DateVal[] newVals = drawTable(g, s, min, max, minDate, maxDate,true,false);
        // Axis tick DateVals are appended so hovering over a tick also shows its date.
        dvals=addValues(dvals, newVals);
        if (type==graphType.line)
          drawLineGraph(g, pts);
        if (title!=null)
          g.DrawString(title, new Font(FontFamily.GenericSerif, 10), Brushes.DarkBlue, s.Width/2, 2, sf);
      }else { //time graph, x axis covers one whole day
        dvals=DateVal.sortTimeVal(dvals);
        // The x axis runs from DateTime.MinValue to 23:59 on that day, giving one day in ten ticks
        // of 2h23m54s each.
        minDate=DateTime.MinValue;
        maxDate=minDate.AddHours(23).AddMinutes(59);
        for (int i=0; i<dvals.Length; i++) {
          int x = dvals[i].getX(minDate, maxDate, s.Width - 60, true) + 40;
          int y = dvals[i].getY(min, max, s.Height - 60) + 20;
          Point p = new Point(x, y);
          dvals[i].p=p;
          pts.Add(p);
        }
        Graphics g = Graphics.FromImage(bmap);
        StringFormat sf = new StringFormat();
        sf.Alignment=StringAlignment.Center;
        g.FillRectangle(Brushes.White, 0, 0, s.Width, s.Height);
        DateVal[] newVals = drawTable(g, s, min, max, minDate, maxDate, true,true);        
        dvals=addValues(dvals, newVals);
        if (type==graphType.line)
          drawLineGraph(g, pts);
        if (title!=null)
          g.DrawString(title, new Font(FontFamily.GenericSerif, 10), Brushes.DarkBlue, s.Width/2, 2, sf);
      }
      pb.MouseMove+=new MouseEventHandler(pb_MouseMove);
      pb.Tag=dvals;
      return pb;
    }
    
    private static T[] addValues<T>(T[] d1, T[] d2){
      T[] arr = new T[d1.Length + d2.Length];
      Array.Copy(d1, arr, d1.Length);
      Array.Copy(d2, 0, arr, d1.Length, d2.Length);
      return arr;
    }
    /// <summary>
    /// Gets one DateVal series per chart from the MedComps by fid and records a View audit entry
    /// before drawing.
    /// </summary>
    public static void displayGraphs(graphHelp[] helps, Icon ico, int width, int height, MedComp[] mcArr, AuditLog_RecordAction.AddWrapper alAddWrapMcArr) {
      List<DateVal[]> dvals = new List<DateVal[]>();
      for (int i=0; i<helps.Length; i++) {
        dvals.Add(MedComp.getDVals(mcArr, helps[i].fid));
      }
      AuditLog_RecordAction.convertAndAdd(alAddWrapMcArr, NORMETOAdmin.DataActionType.View, "Displaying graphs from MedComps");
      displayGraphs(helps, ico, width, height, dvals.ToArray());
    }
    public static void displayGraphs(graphHelp[] helps, Icon ico, int width, int height, DateVal[][] dvals) {
      displayGraphs(helps, ico, width, height, dvals, false);
    }
    /// <summary>
    /// An empty helps array only shows a message. A missing or null series is drawn as an empty
    /// chart. Only the first four picture boxes are added to the form, even when more are built.
    /// </summary>
    public static void displayGraphs(graphHelp[] helps, Icon ico, int width, int height, DateVal[][] dvals, bool time) {
      if (helps.Length==0) {
        MessageBox.Show("No images avail");
      }else {
        Form f = new Form();
        f.Text="MEDICAL RECORDS GRAPHS";
        f.Icon=ico;
        f.Resize+=new EventHandler(f_Resize);
        List<PictureBox> pbs = new List<PictureBox>();
        for (int i=0; i<helps.Length; i++) {
          DateVal[] vals = new DateVal[0];
          if (dvals.Length>i && dvals[i]!=null) vals=dvals[i];
          PictureBox pb = displayGraph(helps[i].title, helps[i].gtype, new Size(width, height), helps[i].min, helps[i].max, vals,time);
          pbs.Add(pb);
        }
        if (helps.Length==1) {
          f.Controls.Add(pbs[0]);
          f.Height=height+50;
          // A lone chart is anchored on all sides so it stretches with the form, because resize
          // lays out only forms with two or more controls.
          pbs[0].Anchor=((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
        }
        if (helps.Length > 1) {
          f.Controls.Add(pbs[0]);
          f.Controls.Add(pbs[1]);
          f.Size=new Size(width*2+10, height+50);
        }
        if (helps.Length > 2) {
          f.Controls.Add(pbs[2]);
          f.Size=new Size(width*2+10, (height*2)+50);
        }
        if (helps.Length > 3) {
          f.Controls.Add(pbs[3]);
          f.Size=new Size(width*2+10, (height*2)+50);
        }
        resize(f);
        f.Show();

      }
    }
    private static void f_Resize(object sender, EventArgs e) {
      Form f=(Form)sender;
      resize(f);
    }
    /// <summary>
    /// Tiles the charts in a two-column grid: each cell is (Width-10)/2 wide, and the height is
    /// halved once there are more than two charts. Example: a 610×650 form with four charts gives
    /// 300×300 cells at (0,0), (300,0), (0,300) and (300,300).
    /// </summary>
    private static void resize(Form f) {
      if (f.Controls.Count > 1) {
        int width=(f.Width-10)/2;
        int height=(f.Controls.Count > 2?(f.Height-50)/2:f.Height-50);
        if (f.Controls.Count==2) {
          f.Controls[0].Location=new Point(0, 0);
          f.Controls[0].Width=width;
          f.Controls[0].Height=height;
          f.Controls[1].Location=new Point(width, 0);
          f.Controls[1].Width=width;
          f.Controls[1].Height=height;
        }
        if (f.Controls.Count > 2) {
          f.Controls[0].Location=new Point(0, 0);
          f.Controls[0].Width=width;
          f.Controls[0].Height=height;
          f.Controls[1].Location=new Point(width, 0);
          f.Controls[1].Width=width;
          f.Controls[1].Height=height;
          f.Controls[2].Location=new Point(0, height);
          f.Controls[2].Width=width;
          f.Controls[2].Height=height;
          if (f.Controls.Count==4) {
            f.Controls[3].Location=new Point(width, height);
            f.Controls[3].Width=width;
            f.Controls[3].Height=height;
          }
        }
      }
    }
    private static void pb_MouseMove(object sender, MouseEventArgs e) {
      if(!(sender is NORMETOPictureBox)) return;
      NORMETOPictureBox pb = (NORMETOPictureBox)sender;
      int w = pb.Width, h = pb.Height;
      DateVal[] arr = (DateVal[])((PictureBox)sender).Tag;
      string val = "";
      for (int i=0; i<arr.Length; i++) {
        // Stored points are in bitmap pixels, and they are scaled by w/300 and h/300, which
        // matches the stretched display when the bitmap is 300 pixels on each side; e.g. X=100 in
        // a 600-wide box becomes 200. A hit needs to be within 12 pixels on both axes, and the
        // first hit wins.
        if (Math.Abs(e.X-arr[i].p.X*w/300) < Radius*2 && Math.Abs(e.Y-arr[i].p.Y*h/300) < Radius*2) {
          val=arr[i].ToString();          
          break;
        }
      }
      // When nothing is hit, the tooltip keeps whatever text it had before.
      if (val.Equals("")) return;
      if (pb.toolTip==null) pb.toolTip=new ToolTip();      
      pb.toolTip.SetToolTip((PictureBox)sender, val);
    }
    private static DateVal[] drawTable(Graphics g, Size s, decimal min, decimal max, DateTime minDate, DateTime maxDate, bool displayGrid, bool time) {
      g.DrawLine(Pens.DarkBlue, new Point(40, 20), new Point(40, s.Height-40));
      g.DrawLine(Pens.DarkBlue, new Point(40, s.Height-40), new Point(s.Width-20, s.Height-40));
      // Example: min 0, max 200 and height 300 give a step of 20 and a ystep of 24, so the label
      // 20 sits at y=236 and 200 at y=20. Integer division can leave the top tick a few pixels
      // below y=20.
      double step=(decimal.ToDouble(max)-decimal.ToDouble(min))/10.0;
      StringFormat sf = new StringFormat();
      sf.Alignment=StringAlignment.Center;
      sf.LineAlignment=StringAlignment.Center;
      int ystep=(s.Height-60)/10;
      int xstep=(s.Width-60)/10;
      List<DateVal> dates = new List<DateVal>();
      for (int i=0; i<11; i++) {
        double val = Math.Round(decimal.ToDouble(min)+((double)i*step), 2);
        int y=(s.Height-40)-(ystep*i);
        g.DrawString(val.ToString(), new Font(FontFamily.GenericSansSerif, 10), Brushes.Black, new Point(15, y), sf);
        g.DrawLine(Pens.Black, new Point(40, y), new Point(42, y));
        // i=0 is skipped because that line is the axis itself.
        if (displayGrid && i!=0) g.DrawLine(Pens.Gainsboro, new Point(42, y), new Point(s.Width-20, y));
      }
      TimeSpan t = maxDate.Subtract(minDate);
      DateTime date=minDate;
      // Dates advance by a tenth of the span in ticks, so the 11 labels run from minDate to
      // maxDate.
      long step2=t.Ticks/10;
      StringFormat strformat = new StringFormat(StringFormatFlags.DirectionVertical);
      for (int i=0; i<11; i++) {
        int x = 40+(xstep*i);
        if (!time)
          g.DrawString(date.ToString("M/d/yy"), new Font(FontFamily.GenericSansSerif, 8), Brushes.Black, new PointF(x-8, s.Height-40), strformat);
        else g.DrawString(date.ToString("hh:mm tt"), new Font(FontFamily.GenericSansSerif, 8), Brushes.Black, new PointF(x-8, s.Height-40), strformat);
        DateVal dateV = new DateVal(date, decimal.Zero);
        dateV.p=new Point(x, s.Height-40);
        dates.Add(dateV);
        g.DrawLine(Pens.Black, new Point(x, s.Height-42), new Point(x, s.Height-40));
        if (displayGrid && i!=0) g.DrawLine(Pens.Gainsboro, new Point(x, s.Height-42), new Point(x, 20));
        date=date.AddTicks(step2);
      }
      
      return dates.ToArray();
    }
    private static void drawLineGraph(Graphics g, List<Point> pts) {
      for (int i=0; i<pts.Count; i++) {
        g.FillEllipse(Brushes.DarkBlue, pts[i].X-Radius, pts[i].Y-Radius, Radius*2, Radius*2);
        // Each point is joined to the previous one, so the line follows the order of pts, which is
        // the sorted order of the values.
        if (i!=0) g.DrawLine(Pens.Blue, pts[i], pts[i-1]);
      }
    }
  }
}
