using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Handles Specific Gui updates for Seek Blue.
/// </summary>

namespace normeto.opti.utilities
{

    /// <summary>
    /// Converts control colours to the palette of the running product edition. Other editions keep
    /// their design colours.
    /// </summary>
    public class CrystalGUI
    {

        /// <summary>
        /// Represents the product version that is currently running.
        /// </summary>
        public enum Version { Optometry, NonVision, RenlaTo, Audio, Driving, VisionAudio, Opthamology, NursePracticioner, BetaRelease, VWVelmerex, Insight, NA, ix, CRYSTAL2, Applications, NIOS, V2016, V3, V4, DoctorsOnly, CBO, PMSX }

        /// <summary>
        /// Static, so it affects every later conversion. The default is Optometry, the first enum
        /// value. Set it before forms are built, because colours are converted when updateGUIcolors
        /// runs, not when controls draw.
        /// </summary>
        public static Version currentVersion
        {
            get { return cversion; }
            set { cversion = value; }
        }

        private static Version cversion;

        /// <summary>
        /// Returns if the current version of SB is a GUI version or not.
        /// </summary>
        /// <returns></returns>
        public static bool isVision()
        {
            // Only the editions listed here count as vision. All others, including VWVelmerex, do
            // not.
            return currentVersion == Version.Opthamology || currentVersion == Version.Optometry || currentVersion == Version.VisionAudio || currentVersion == Version.RenlaTo || currentVersion == Version.BetaRelease;
        }

        //CrystalGUI singleton.
        private static CrystalGUI gui;
        Dictionary<Version, Dictionary<Color, Color>> colorMap;

        //The default list of colors used to identify data in alternating rows.
        static Color[] lvColors = { Color.WhiteSmoke, Color.White };

        //The color used in the display of data while a listview is expanded.
        static Color lvHeaderColor = Color.MidnightBlue;


        CrystalGUI()
        {


            // Only NursePracticioner and BetaRelease get a map, and every other edition returns
            // colours unchanged. Both share one dictionary instance, so changing it affects both.
            colorMap = new Dictionary<Version, Dictionary<Color, Color>>();

            // Keys match by Color equality, which also compares names, so Color.FromArgb(0, 0,
            // 128) does not match the Color.Navy key. Add throws on a duplicate key, so each
            // source colour may appear only once.
            Dictionary<Color, Color> m = new Dictionary<Color, Color>();
            m.Add(Color.Navy, Color.FromArgb(128, 0, 0));
            m.Add(Color.Blue, Color.Crimson);
            m.Add(Color.LightSteelBlue, Color.LightPink);
            m.Add(Color.SteelBlue, Color.Pink);
            m.Add(Color.LightBlue, Color.LightCoral);
            m.Add(Color.White, Color.LightYellow);
            m.Add(Color.LightSkyBlue, Color.LightPink);
            // LightSkyBlue and LightPink swap, so converting the same colour twice restores the
            // original.
            m.Add(Color.LightPink, Color.LightSkyBlue);
            //Nurse Practicioner overrides sapphire blue
            m.Add(Color.FromArgb(192, 192, 255), Color.FromArgb(255, 192, 192));
            //Sapphire Blue
            m.Add(Color.FromArgb(0, 0, 192), Color.FromArgb(192, 0, 0));
            m.Add(Color.FromArgb(128, 128, 255), Color.FromArgb(255, 128, 128));

            //Is converted if Nurse Practiconer Version.
            colorMap.Add(Version.NursePracticioner, m);
            //Is converted if beta release.
            colorMap.Add(Version.BetaRelease, m);
        }

        /// <summary>
        /// Method generally used for basic color updates.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        Color convertColor(Color c)
        {
            Dictionary<Color, Color> map = null;
            if (colorMap.TryGetValue(currentVersion, out map))
            {
                Color toRed = Color.Black;
                if (map.TryGetValue(c, out toRed))
                {
                    return toRed;
                }
            }

            return c;
        }

        public static Color navyEquivalent()
        {
            // Singleton, created on first use.
            if (gui == null) gui = new CrystalGUI();
            return gui.convertColor(Color.Navy);
        }
        public static void updateGUIcolors(Control c)
        {
            if (gui == null) gui = new CrystalGUI();
            // Colours are converted in place. Running this again on the same control converts
            // colours that were already converted.
            c.ForeColor = gui.convertColor(c.ForeColor);
            c.BackColor = gui.convertColor(c.BackColor);

            if (c is DataGridView)
            {

                var dgv = (DataGridView)c;
                dgv.GridColor = gui.convertColor(dgv.GridColor);
            }

            if (c is ListView)
            {

                var lv = (ListView)c;
                lv.ForeColor = gui.convertColor(lv.ForeColor);
                colorListView(((ListView)c), false);
            }

            // Recurses into every child, so one call on a form recolours the whole form.
            foreach (Control sub in c.Controls) updateGUIcolors(sub);
        }

        /// <summary>
        /// Method to override defualt color scheme for VELMEREX.
        /// </summary>
        /// <param name="lv"></param>
        public static void colorListView(ListView lv, bool columns = true)
        {
            // We have to draw the columns ourselves if we want proper alternating row colors.
            if (lv.OwnerDraw) return;
            // A list view that is already owner-drawn was left alone by the check above, so
            // handlers are attached at most once and drawing set up elsewhere is kept.
            lv.BackColor = lvColors[1];
            lv.OwnerDraw = true;
            lv.DrawColumnHeader += (sender, e) => headerDraw(sender, e);

            //Do the column draw or row draw?
            if (columns)
            {
                // Column mode alternates colours by column. Row mode alternates them by row.
                lv.DrawItem += bodyColDraw;
                lv.DrawSubItem += bodyColDraw;
            }
            else
            {
                lv.DrawItem += bodyRowDraw;
            }
        }

        /// <summary>
        /// Draws the default list view color scheme for NORMETO head header
        /// items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void headerDraw(
            object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Find the text bounds.
            Color color = lvHeaderColor;
            // Selected headers use LightBlue instead of the header colour.
            if (e.State == ListViewItemStates.Selected) color = Color.LightBlue;
            // Draw the standard border.
            using (SolidBrush br = new SolidBrush(Color.Gray))
            {
                // The grey fill covers the full bounds. The fill inset by 1 pixel below leaves it
                // visible only as the border.
                e.Graphics.FillRectangle(br, e.Bounds);
            }
            // Draw the background.
            using (SolidBrush br = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(br,
                    new Rectangle(e.Bounds.X + 1, e.Bounds.Y + 1,
                        e.Bounds.Width - 2, e.Bounds.Height - 2));
            }
            // Draw the text.
            if (e.Bounds.Width < 3) return;
            // Reached only when the header is at least 3 pixels wide. Text is white, centred, on
            // one line, and trimmed with an ellipsis.
            using (SolidBrush br = new SolidBrush(Color.White))
            {
                StringFormat string_format = new StringFormat();
                string_format.FormatFlags = StringFormatFlags.NoWrap;
                string_format.Trimming = StringTrimming.EllipsisCharacter;
                string_format.Alignment = StringAlignment.Center;
                string_format.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(e.Header.Text, e.Font, br,
                    e.Bounds, string_format);
            }
        }

        /// <summary>
        /// Draws the default list view color scheme for NORMETO body items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void bodyColDraw(object sender,
            DrawListViewItemEventArgs e)
        {
            // Needed so per-column sub-item back colours take effect instead of the item's own
            // style.
            e.Item.UseItemStyleForSubItems = false;
            e.DrawDefault = true;
        }

        /// <summary>
        /// Draws the default list view color scheme for NORMETO sub items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void bodyColDraw(object sender,
            DrawListViewSubItemEventArgs e)
        {
            // Bold items keep their own colours. Columns alternate: column 0 is WhiteSmoke, column
            // 1 White, column 2 WhiteSmoke.
            if (!e.Item.Font.Bold)
                e.Item.SubItems[e.ColumnIndex].BackColor = lvColors[e.ColumnIndex % lvColors.Length];
            e.DrawDefault = true;
        }

        /// <summary>
        /// Draws the default list view color scheme for NORMETO body items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void bodyRowDraw(object sender,
            DrawListViewSubItemEventArgs e)
        {
            if (!e.Item.Font.Bold) e.Item.BackColor = lvColors[e.ItemIndex % lvColors.Length];
            e.DrawDefault = true;
        }

        /// <summary>
        /// Draws the default list view color scheme for NORMETO body items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void bodyRowDraw(object sender,
            DrawListViewItemEventArgs e)
        {
            // Alternating row colors
            if (!e.Item.Font.Bold && e.Item.BackColor == Color.White && lvColors[e.ItemIndex % lvColors.Length] != Color.White)
                e.Item.BackColor = lvColors[e.ItemIndex % lvColors.Length];


            // When text and background share a colour, the text turns white on navy and navy
            // otherwise, so it stays readable.
            if (e.Item.BackColor == e.Item.ForeColor) if (e.Item.BackColor == Color.Navy) e.Item.ForeColor = Color.White;
                else e.Item.ForeColor = Color.Navy;
            e.DrawDefault = true;
        }

    }
}
