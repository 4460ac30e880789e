/*
 * Draws pie and bar charts into an off-screen bitmap that is shown in a PictureBox, and can fill a
 * ListView legend with each entry's colour, label and value. It also shows hover tooltips for the
 * drawn shapes. Each draw call checks its input, redraws the whole bitmap through the shared
 * Graphics, and stores the labels, values and computed geometry in fields. Box_MouseMove reads
 * those fields, choosing a path by graphType, to find the slice or bar under the cursor, so hover
 * text describes the last chart drawn. The string overloads parse the values and delegate to the
 * double versions.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using normeto.opti.utilities;

namespace RennoZo
{
    //More efficient to only have to draw the graph once

    public class RennoZo: IDisposable
    {
        /// <summary>
        /// The constructor assigns its members. backgroundColor is used by every g.Clear, so a
        /// change takes effect on the next draw.
        /// </summary>
        public RennoZoColors colors;
        /// <summary>
        /// The box size at draw time sets the chart geometry and the minimum-size checks.
        /// </summary>
        public PictureBox box;
        public normeto.libs.NORMETOListView listViewGrid;
        public bool valuesAreMoney;
        /// <summary>
        /// g draws into i for the object's lifetime. i is created once at the box's size in the
        /// constructor, and each draw assigns it to box.Image.
        /// </summary>
        private Graphics g;
        private Image i;

        /// <summary>
        /// These hold the last drawn chart for the tooltip code. currentDegrees holds each slice's
        /// percent share, and radianPlacements holds each slice's start angle in radians.
        /// </summary>
        private string[] currentLabels;
        private double[] currentValues;
        private double[] currentDegrees;
        private double[] radianPlacements;

        /// <summary>
        /// Centre of the pie, which also serves as its two radii because the pie fills the whole
        /// box.
        /// </summary>
        private double centerX;
        private double centerY;

        /// <summary>
        /// Bar geometry from the last bar draw, in pixels: starts run along the category axis and
        /// heights along the value axis. Hit testing reuses these values.
        /// </summary>
        private int[] barStartingPlaces;
        private int[] barHeights;
        private double barWidth;
        private bool verticalBars;
        private string theValueHeader;

        private ToolTip tTip;

        /// <summary>
        /// Stays None until a chart is drawn, and the mouse handler does nothing while it is None.
        /// </summary>
        public RennoZoType graphType;
        /// <summary>
        /// Last cursor position, used so that repeated MouseMove events at the same point do not
        /// rebuild the tooltip.
        /// </summary>
        private Point _lastMove = new Point();

        /// <summary>
        /// The 23 colours are used in order and the index wraps by modulo, so entry index 23 reuses
        /// Red.
        /// </summary>
        public Color[] contentColors = { Color.Red, Color.DarkGreen, Color.Blue, Color.Yellow, Color.DarkGray, Color.Brown, Color.Purple, Color.DarkRed, Color.Orange, Color.DarkBlue, Color.Magenta, Color.Gray, 
            Color.LightGreen, Color.Aquamarine, Color.Olive, Color.DarkOrange, Color.Lavender, Color.IndianRed, Color.LightBlue, Color.Green, Color.LightSalmon, Color.LightYellow, Color.LightSlateGray};

        /// <summary>
        /// Pixel margin kept at the left and bottom for axis labels and headers. The mouse handler
        /// reads the current value, so changing it after a draw moves the hit areas away from the
        /// drawn bars.
        /// </summary>
        public int BAR_AXIS_OFFSET = 40;

        public RennoZo(PictureBox pictureBox, normeto.libs.NORMETOListView normetoListView = null)
        {
            box = pictureBox;
            listViewGrid = normetoListView;
            // The legend code fills the grid only while View is Details.
            if(listViewGrid != null)
            {
                listViewGrid.View = View.Details;
                listViewGrid.AllowSortByColumn = true;
            }

            centerX = box.Width / 2d;
            centerY = box.Height / 2d;

            graphType = RennoZoType.None;
            colors.axisColor = Color.Black;
            colors.intervalLineColor = Color.DarkGray;
            colors.labelColor = Color.Black;
            colors.borderColor = Color.Black;
            colors.backgroundColor = box.BackColor;
            valuesAreMoney = false;

            tTip = new ToolTip();
            tTip.ForeColor = Color.Black;
            tTip.BackColor = Color.White;
            tTip.IsBalloon = true;

            // Removing before adding keeps this instance's handler subscribed at most once per
            // event.
            box.MouseLeave -= Box_MouseLeave;
            box.MouseLeave += Box_MouseLeave;

            box.MouseMove -= Box_MouseMove;
            box.MouseMove += Box_MouseMove;

            // The bitmap is sized once here, from the box's size at construction.
            i = new Bitmap(box.Width, box.Height);
            g = Graphics.FromImage(i);
            g.Clear(colors.backgroundColor);
        }

        /// <summary>
        /// Draws the slices clockwise from the +x axis, which is GDI+'s angle convention, and fills
        /// the legend. Returns each slice's percent share.
        /// </summary>
        public double[] drawPieGraph(string labelHeader, string[] labels, double[] values)
        {
            g.Clear(colors.backgroundColor);

            if (box.Size.Height < 20 || box.Size.Width < 20) throw new ArgumentException("PictureBox not large enough for a Pie Graph");
            if (values.Length == 0 || labels.Length == 0) throw new ArgumentException("Nothing in provided arrays for a Pie Graph");
            if (values.Length != labels.Length) throw new ArgumentException("Array lengths are not equal for a Pie Graph");

            // Using Width - 1 and Height - 1 keeps the right and bottom border lines inside the
            // bitmap.
            g.DrawLine(new Pen(colors.borderColor, 1), 0, 0, box.Width - 1, 0);
            g.DrawLine(new Pen(colors.borderColor, 1), box.Width - 1, 0, box.Width - 1, box.Height - 1);
            g.DrawLine(new Pen(colors.borderColor,1), box.Width - 1, box.Height - 1, 0, box.Height - 1);
            g.DrawLine(new Pen(colors.borderColor,1), 0, box.Height - 1, 0, 0);

            currentLabels = labels;
            currentValues = values;
            currentDegrees = new double[values.Length];
            radianPlacements = new double[values.Length];
            
            // The centre is recomputed on every pie draw because the mouse hit test reads it.
            centerX = box.Width / 2d;
            centerY = box.Height / 2d;

            double[] pieDegreeArr = new double[values.Length];
            // Each slice is a share of this sum.
            double totals = 0;
            for (int i = 0; i < values.Length; i++) //for each value, add up a come up with totals
            {
                totals += values[i];
            }

            double startingDegree = 0;
            // Example with values {1, 3}: the total is 4. Slice 0 starts at 0°, sweeps 90° and is
            // 25%. Slice 1 starts at 90° (stored as π/2) and sweeps 270°, giving 75%.
            for (int i = 0; i < values.Length; i++)
            {
                radianPlacements[i] = (Math.PI / 180) * startingDegree;
                Color colorToUse = getContentColorToUse(i);
                Brush brushToUse = new SolidBrush(colorToUse);
                pieDegreeArr[i] = values[i] / totals * 100;
                currentDegrees[i] = pieDegreeArr[i];
                // The bounding rectangle is the full box, so a non-square box gives an elliptical
                // pie.
                g.FillPie(brushToUse, 0, 0, box.Size.Width, box.Size.Height, (float)startingDegree, (float)(values[i] / totals * 360));
                startingDegree += (values[i] / totals * 360);
            }

            //clear and reset grid
            try
            {
                // Legend errors are logged and swallowed, so the chart is still shown and
                // graphType is still set.
                if(listViewGrid != null)
                {
                    if (listViewGrid.View == View.Details)
                    {
                        if (labels != null && labels.Length == values.Length)
                        {
                            // ListView.Clear removes the columns as well as the items, so the
                            // columns are rebuilt on each draw.
                            listViewGrid.Clear();
                            listViewGrid.Sorting = SortOrder.None;
                            // Sorting is set to None first, so the comparer is built for column 0
                            // with the ascending flag false.
                            listViewGrid.ListViewItemSorter = new ListViewItemComparer(0, listViewGrid.Sorting == SortOrder.Ascending, listViewGrid.ignoreFont);
                            listViewGrid.Columns.Add("Color", listViewGrid.Size.Width / 9, HorizontalAlignment.Left);
                            listViewGrid.Columns.Add(labelHeader, listViewGrid.Size.Width / 2, HorizontalAlignment.Left);
                            listViewGrid.Columns.Add("Percent", listViewGrid.Size.Width / 3, HorizontalAlignment.Right);

                            for (int i = 0; i < values.Length; i++)
                            {
                                string[] itemsForEntry = new string[3];
                                itemsForEntry[1] = labels[i];
                                itemsForEntry[2] = Math.Round(pieDegreeArr[i], 2).ToString() + "%";
                                listViewGrid.Items.Add(new ListViewItem(itemsForEntry));
                                // Calling getContentColorToUse with the same index gives the
                                // legend swatch the same colour as the slice.
                                listViewGrid.Items[i].SubItems[0].BackColor = getContentColorToUse(i);
                                itemsForEntry[0] = listViewGrid.Items[i].SubItems[0].BackColor.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception exce) { Logger.WriteError(exce); }

            graphType = RennoZoType.Pie;
            // Assigning the finished bitmap to the box displays the chart.
            box.Image = i;
            return pieDegreeArr;
        }


        /// <summary>
        /// double.Parse uses the current culture. A value that fails to parse throws before
        /// anything is drawn.
        /// </summary>
        public double[] drawPieGraph(string labelHeader, string[] labels, string[] values)
        {
            double[] dblArr = new double[values.Length];

            for (int i = 0; i < dblArr.Length; i++)
                dblArr[i] = double.Parse(values[i]);

            return drawPieGraph(labelHeader, labels, dblArr);
        }

        /// <summary>
        /// With barsAreVertical false, the bars run horizontally and the value axis lies along x.
        /// An interval of zero or less makes the method choose one.
        /// </summary>
        public void drawBarGraph(string labelHeader, string valueHeader, string[] labels, double[] values, bool barsAreVertical = true, double interval = -1)
        {
            g.Clear(colors.backgroundColor);

            // The box must exceed the axis margin by at least 10 pixels in each direction.
            if (box.Size.Height < BAR_AXIS_OFFSET + 10 || box.Size.Width < BAR_AXIS_OFFSET + 10) throw new ArgumentException("PictureBox not large enough for a Bar Graph");
            if(values.Length == 0 || labels.Length == 0) throw new ArgumentException("Nothing in provided arrays for a Bar Graph");
            if(values.Length != labels.Length) throw new ArgumentException("Array lengths are not equal for a Bar Graph");

            // Negative values are rejected because the bars grow only away from the axis.
            foreach (double d in values)
            {
                if (d < 0) throw new ArgumentException("Bar Graph cannot utilize negative values");
            }

            currentLabels = labels;
            currentValues = values;
            verticalBars = barsAreVertical;
            theValueHeader = valueHeader;

            // height is the length of the value axis and width the length of the category axis;
            // they swap for horizontal bars. One pixel is left for the border.
            int height = box.Size.Height - BAR_AXIS_OFFSET - 1;
            if (!barsAreVertical) height = box.Size.Width - BAR_AXIS_OFFSET - 1;
            int width = box.Size.Width - BAR_AXIS_OFFSET - 1;
            if (!barsAreVertical) width = box.Size.Height - BAR_AXIS_OFFSET - 1;
            double max = values[0];
            for (int i = 1; i < values.Length; i++)
            {
                if (values[i] > max) max = values[i];
            }
            // spacing is the number of tick steps: height / 20, capped at 10.
            int spacing = height / 20; if (spacing > 10) spacing = 10;
            // Example: max 445 and height 300 give spacing min(15, 10) = 10. 10^ceil(log10 445) =
            // 1000, so powers = 1000 / 100 = 10, and totalToShow climbs in steps of 10 to 450.
            double powers = Math.Pow(10, Math.Ceiling(Math.Log10(max))) / (10 * spacing);
            double totalToShow = powers;
            while (totalToShow < max)
                totalToShow += powers;

            // Adds half a tick step of headroom: 450 + 450/20 = 472.5 is mapped to the full
            // height, so the tallest bar stays below the top.
            double leftoverSpace = totalToShow + totalToShow / (2 * spacing);
            // With the example numbers, the default interval is 450 / 10 = 45.
            if (interval <= 0)
                interval = totalToShow / (1.0 * (spacing));

            //calculate bars on graph through width
            barWidth = ((double) width) / values.Length;
            // Each bar gets a slot of width/n pixels. It starts barWidth/12 into the slot and is
            // drawn 5/6 of the slot wide, leaving a 1/12 gap on each side. Example: width 300 with
            // 3 values gives barWidth 100, starts 48, 148 and 248 (offset 40), and bars 83 px
            // wide.
            barStartingPlaces = new int[values.Length];
            double stepSize = BAR_AXIS_OFFSET + barWidth * (1.0 / 12.0);
            for (int i = 0; i < barStartingPlaces.Length; i++)
            {
                barStartingPlaces[i] = (int) Math.Round(stepSize);
                stepSize += barWidth;
            }

            //calculate bar heights, out of available height
            barHeights = new int[values.Length];
            // Continuing the example: 300 × 445 / 472.5 ≈ 282.5, which rounds to 283 px.
            for (int i = 0; i < barHeights.Length; i++)
                barHeights[i] = (int) Math.Round(height * (values[i] / leftoverSpace));

            //basic value bar graph construction - x axis outline, y axis outline, ticks and labels, draw bars
            double tickTotal = 0;
            // Ticks start at the axis, and each interval step moves interval / leftoverSpace ×
            // height pixels (45 / 472.5 × 300 ≈ 28.6). The loop runs until tickTotal reaches
            // leftoverSpace, and labels are rounded to whole numbers.
            double tickPixelCurrent = BAR_AXIS_OFFSET;
            double tickPixelAmount = (interval / leftoverSpace) * height;
            while (tickTotal < leftoverSpace)
            {
                if (barsAreVertical)
                {
                    // For vertical bars, the grid line is measured up from the box bottom, and its
                    // label sits in the left margin just above the line.
                    g.DrawLine(new Pen(colors.intervalLineColor, 1), new Point(0, box.Height - (int)Math.Round(tickPixelCurrent)), new Point(box.Width - 1, box.Height - (int)Math.Round(tickPixelCurrent)));
                    g.DrawString(Math.Round(tickTotal).ToString(), new Font(FontFamily.GenericMonospace, 8.5f), new SolidBrush(colors.labelColor), new RectangleF(0, box.Height - (float)tickPixelCurrent - 12, BAR_AXIS_OFFSET - 1, 16));
                }
                else
                {
                    // For horizontal bars, the grid lines are vertical, and their labels are drawn
                    // as vertical text in the bottom margin.
                    g.DrawLine(new Pen(colors.intervalLineColor, 1), new Point((int)Math.Round(tickPixelCurrent), box.Height), new Point((int)Math.Round(tickPixelCurrent), 0));
                    g.DrawString(Math.Round(tickTotal).ToString(), new Font(FontFamily.GenericMonospace, 8.5f), new SolidBrush(colors.labelColor), new RectangleF((float)tickPixelCurrent - 3, box.Height - BAR_AXIS_OFFSET + 1, box.Width - (float)tickPixelCurrent, BAR_AXIS_OFFSET - 1), new StringFormat(StringFormatFlags.DirectionVertical));
                }
                tickTotal += interval;
                tickPixelCurrent += tickPixelAmount;
            }

            // The category header goes below the x axis for vertical bars, and in the left margin
            // as vertical text for horizontal bars.
            if (barsAreVertical)
            {
                g.DrawString(labelHeader, new Font(FontFamily.GenericSansSerif, 12f), new SolidBrush(colors.labelColor), new RectangleF(BAR_AXIS_OFFSET, box.Height - BAR_AXIS_OFFSET + 1, box.Width - BAR_AXIS_OFFSET - 1, BAR_AXIS_OFFSET - 2));
            }
            else
            {
                g.DrawString(labelHeader, new Font(FontFamily.GenericSansSerif, 12f), new SolidBrush(colors.labelColor), new RectangleF(0, 0, BAR_AXIS_OFFSET - 2, box.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft | StringFormatFlags.DirectionVertical));
            }


            for (int i = 0; i < barStartingPlaces.Length; i++)
            {
                // Vertical bars rise from the x axis at Height - BAR_AXIS_OFFSET. Horizontal bars
                // start at the y axis, with y = start - BAR_AXIS_OFFSET, so the first bar begins
                // barWidth/12 below the top.
                if (barsAreVertical)
                    g.FillRectangle(new SolidBrush(contentColors[i % contentColors.Length]), new Rectangle(new Point(barStartingPlaces[i], box.Height - BAR_AXIS_OFFSET - barHeights[i]), new Size((int) Math.Round(barWidth * (5.0 / 6)), barHeights[i])));
                else
                    g.FillRectangle(new SolidBrush(contentColors[i % contentColors.Length]), new Rectangle(new Point(BAR_AXIS_OFFSET, barStartingPlaces[i] - BAR_AXIS_OFFSET), new Size(barHeights[i], (int)Math.Round(barWidth * (5.0 / 6)))));
            }

            // The border and axes are drawn after the bars so that they stay on top.
            g.DrawLine(new Pen(colors.borderColor, 1), 0, 0, box.Width - 1, 0);
            g.DrawLine(new Pen(colors.borderColor, 1), box.Width - 1, 0, box.Width - 1, box.Height - 1);
            g.DrawLine(new Pen(colors.borderColor, 1), box.Width - 1, box.Height - 1, 0, box.Height - 1);
            g.DrawLine(new Pen(colors.borderColor, 1), 0, box.Height - 1, 0, 0);

            // The two 3 px axes meet at (BAR_AXIS_OFFSET, Height - BAR_AXIS_OFFSET).
            Point borderY = new Point(BAR_AXIS_OFFSET, 0);
            Point borderOXY = new Point(BAR_AXIS_OFFSET, box.Height - BAR_AXIS_OFFSET);
            Point borderOX = new Point(box.Width, box.Height - BAR_AXIS_OFFSET);

            g.DrawLine(new Pen(colors.axisColor, 3f), borderOXY, borderY);
            g.DrawLine(new Pen(colors.axisColor, 3f), borderOXY, borderOX);

            //clear and reset grid
            try
            {
                // As with the pie, legend errors are logged and do not stop the chart.
                if(listViewGrid != null)
                {
                    if (listViewGrid.View == View.Details)
                    {
                        if (labels != null && labels.Length == values.Length)
                        {
                            listViewGrid.Clear();
                            listViewGrid.Sorting = SortOrder.None;
                            listViewGrid.ListViewItemSorter = new ListViewItemComparer(0, listViewGrid.Sorting == SortOrder.Ascending, listViewGrid.ignoreFont);
                            listViewGrid.Columns.Add("Color", listViewGrid.Size.Width / 9, HorizontalAlignment.Left);
                            listViewGrid.Columns.Add(labelHeader, listViewGrid.Size.Width / 2, HorizontalAlignment.Left);
                            listViewGrid.Columns.Add(valueHeader, listViewGrid.Size.Width / 3, HorizontalAlignment.Right);

                            for (int i = 0; i < values.Length; i++)
                            {
                                string[] itemsForEntry = new string[3];
                                itemsForEntry[0] = "";
                                itemsForEntry[1] = labels[i];
                                itemsForEntry[2] = values[i].ToString();
                                listViewGrid.Items.Add(new ListViewItem(itemsForEntry));
                                // This must be false for the first cell's own BackColor to show;
                                // while it is true, every cell uses the item's style.
                                listViewGrid.Items[i].UseItemStyleForSubItems = false;
                                listViewGrid.Items[i].SubItems[0].BackColor = getContentColorToUse(i);
                            }
                        }
                    }
                }
            }
            catch (Exception exce) { Logger.WriteError(exce); }

            // Setting Bar makes the mouse handler use the bar fields stored above.
            graphType = RennoZoType.Bar;
            box.Image = i;
        }


        /// <summary>
        /// Parses with double.Parse in the current culture, then delegates with the same
        /// orientation and interval.
        /// </summary>
        public void drawBarGraph(string labelHeader, string valueHeader, string[] labels, string[] values, bool barsAreVertical = true, double interval = -1)
        {
            double[] dblArr = new double[values.Length];

            for (int i = 0; i < dblArr.Length; i++)
                dblArr[i] = double.Parse(values[i]);

            drawBarGraph(labelHeader, valueHeader, labels, dblArr, barsAreVertical, interval);
        }

        private void Box_MouseMove(object sender, MouseEventArgs e)
        {
            Point thisMove = e.Location;
            if (_lastMove != thisMove)
            {
                _lastMove = thisMove;

                //show appropriate toolTip
                if (graphType == RennoZoType.Pie)
                {
                    // Ellipse test: (dx / centerX)² + (dy / centerY)² ≤ 1. Example: a 200×100 box
                    // has its centre at (100, 50), and the point (180, 50) gives 0.64, so it is
                    // inside.
                    if ((e.X - centerX) * (e.X - centerX) / (centerX * centerX) + (e.Y - centerY) * (e.Y - centerY) / (centerY * centerY) <= 1) //if mouse in circle
                    {
                        // Because screen y grows downward, Atan2 gives a clockwise angle from +x,
                        // the same direction FillPie sweeps. Negative results are shifted into [0,
                        // 2π).
                        double angle = Math.Atan2(e.Y - centerY, e.X - centerX);
                        if (angle < 0)
                            angle += 2 * Math.PI;

                        // Slice i covers angles strictly between its start and the next slice's
                        // start. The last slice has no stored end, so falling out of the loop
                        // leaves the last index. Example {1, 3}: the starts are 0 and π/2, and an
                        // angle of π ends on index 1 through that fall-through.
                        int placeInArrays = 0;
                        for (; placeInArrays < radianPlacements.Length - 1; placeInArrays++)
                        {
                            if (angle > radianPlacements[placeInArrays] && angle < radianPlacements[placeInArrays + 1])
                                break;
                        }

                        // The tooltip shows the label, then the value with an optional "$", then
                        // the share rounded to 2 decimals.
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine(currentLabels[placeInArrays]);
                        if (valuesAreMoney)
                            sb.Append("$");
                        sb.AppendLine(currentValues[placeInArrays].ToString());
                        sb.AppendLine(Math.Round(currentDegrees[placeInArrays], 2).ToString() + "%");
                        tTip.SetToolTip(box, sb.ToString());
                    }
                    else
                        tTip.Hide(box);
                }
                else if(graphType == RennoZoType.Bar)
                {
                    // Rebuilds each bar's rectangle with the same formulas used for drawing, and
                    // the first hit wins.
                    int pickedBar = -1;
                    for (int i = 0; i < currentValues.Length && pickedBar < 0; i++)
                    {
                        Rectangle r;
                        if (verticalBars)
                            r = new Rectangle(new Point(barStartingPlaces[i], box.Height - BAR_AXIS_OFFSET - barHeights[i]), new Size((int)Math.Round(barWidth * (5.0 / 6)), barHeights[i]));
                        else
                            r = new Rectangle(new Point(BAR_AXIS_OFFSET, barStartingPlaces[i] - BAR_AXIS_OFFSET), new Size(barHeights[i], (int)Math.Round(barWidth * (5.0 / 6))));
                        if (r.Contains(e.Location))
                            pickedBar = i;
                    }

                    if (pickedBar != -1)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine(currentLabels[pickedBar]);
                        if (valuesAreMoney)
                            sb.Append("$");
                        sb.AppendLine(currentValues[pickedBar].ToString());
                        tTip.SetToolTip(box, sb.ToString());
                    }
                    else
                    {
                        // With no bar hit, the value-axis label area shows theValueHeader. That
                        // area is the left margin above the x axis for vertical bars, or the
                        // bottom margin right of the y axis for horizontal bars.
                        bool isOX = false;
                        if (verticalBars)
                        {
                            if (e.X < BAR_AXIS_OFFSET && e.Y < box.Height - BAR_AXIS_OFFSET) isOX = true;
                        }
                        else
                        {
                            if (e.X > BAR_AXIS_OFFSET && e.Y > box.Height - BAR_AXIS_OFFSET) isOX = true;
                        }

                        if (isOX)
                            tTip.SetToolTip(box, theValueHeader);
                        else
                            tTip.Hide(box);
                    }
                }
            }
        }

        private void Box_MouseLeave(object sender, EventArgs e)
        {
            // Hides the tooltip so it does not linger after the cursor leaves the box.
            tTip.Hide(box);
        }

        /// <summary>
        /// The same wrap-around colour mapping serves the pie slices and both legends.
        /// </summary>
        private Color getContentColorToUse(int index)
        {
            return contentColors[index % contentColors.Length];
        }

        /// <summary>
        /// Only the tooltip is passed on here; this method does not touch g or i.
        /// </summary>
        public void Dispose()
        {
            NORMETOToolTip.Dispose(tTip, null);
        }
    }
}
