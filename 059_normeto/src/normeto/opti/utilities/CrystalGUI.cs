/*
 * Recolors Windows Forms controls for the current edition and owner-draws list views with a dark
 * header and striped rows or columns. A single lazily created instance holds a map from each
 * edition to pairs of original and replacement colors. The static currentVersion picks which map
 * convertColor uses, and an edition with no map keeps every color. updateGUIcolors walks a control
 * tree recursively, converting fore, back and grid colors, and passes each ListView to
 * colorListView, which turns on owner drawing and wires up the header and body handlers below.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    public class CrystalGUI
    {
        public enum Version
        {
            Optometry,
            NonVision,
            RenlaTo,
            Audio,
            Driving,
            VisionAudio,
            Opthamology,
            NursePracticioner,
            BetaRelease,
            VWSowash
        };
        private static Version cversion;
        private static CrystalGUI gui;
        private Dictionary<Version, Dictionary<Color, Color>> colorMap;
        public static Version currentVersion
        {
            get { return cversion; }
            set { cversion = value; }
        }
        /// <summary>
        /// True for Optometry, Opthamology, VisionAudio, RenlaTo and BetaRelease.
        /// </summary>
        public static bool isVision()
        {
            if (currentVersion == CrystalGUI.Version.Optometry || currentVersion == CrystalGUI.Version.Opthamology ||
                currentVersion == CrystalGUI.Version.VisionAudio || currentVersion == CrystalGUI.Version.RenlaTo || 
                currentVersion == Version.BetaRelease)
                return true;
            return false;
        }
        private CrystalGUI()
        {
            // Only NursePracticioner and BetaRelease get a map, and both share the same dictionary
            // instance, so editing one changes the other.
            colorMap = new Dictionary<Version, Dictionary<Color, Color>>();
            Dictionary<Color, Color> pink = new Dictionary<Color, Color>();
            pink.Add(Color.Navy, Color.FromArgb(128, 0, 0));
            pink.Add(Color.Blue, Color.Crimson);
            pink.Add(Color.LightSteelBlue, Color.LightPink);
            pink.Add(Color.SteelBlue, Color.Pink);
            pink.Add(Color.LightBlue, Color.LightCoral);
            pink.Add(Color.White, Color.LightYellow);
            pink.Add(Color.LightSkyBlue, Color.LightPink);
            // LightSkyBlue and LightPink map to each other, so running updateGUIcolors twice on
            // the same control swaps these two colors back.
            pink.Add(Color.LightPink, Color.LightSkyBlue);
            pink.Add(Color.FromArgb(192, 192, 255), Color.FromArgb(255, 192, 192));
            pink.Add(Color.FromArgb(0, 0, 192), Color.FromArgb(192, 0, 0));
            pink.Add(Color.FromArgb(128, 128, 255), Color.FromArgb(255, 128, 128));
            colorMap.Add(Version.NursePracticioner, pink);
            colorMap.Add(Version.BetaRelease, pink);
        }
        /// <summary>
        /// Returns the replacement when both the edition and the color have entries, and otherwise
        /// returns the input unchanged. For example, under BetaRelease Color.Navy becomes
        /// FromArgb(128, 0, 0), while under Optometry it stays Navy. Keys match by
        /// System.Drawing.Color equality, which also compares named-color state, so FromArgb(0, 0,
        /// 128) does not match the Navy key.
        /// </summary>
        private Color convertColor(Color c)
        {
            Dictionary<Color, Color> current = null;
            if (colorMap.TryGetValue(currentVersion, out current))
            {
                Color newColor = Color.Black;
                if (current.TryGetValue(c, out newColor))
                    return newColor;
            }
            return c;
        }
        public static Color navyEquivalent()
        {
            if (gui == null)
                gui = new CrystalGUI();
            return gui.convertColor(Color.Navy);
        }
        /// <summary>
        /// Converts this control's colors and then recurses into every child, so one call on a form
        /// recolors the whole tree once.
        /// </summary>
        public static void updateGUIcolors(Control c)
        {
            if (gui == null)
                gui = new CrystalGUI();
            c.ForeColor = gui.convertColor(c.ForeColor);
            c.BackColor = gui.convertColor(c.BackColor);

            if(c is DataGridView)
            {
                DataGridView dgv = (DataGridView)c;
                dgv.GridColor = gui.convertColor(dgv.GridColor);
            }
            if (c is ListView)
            {
                ListView lv = (ListView)c;
                lv.ForeColor = gui.convertColor(lv.ForeColor);
                colorListView((ListView)c, false);
            }            
            foreach(Control c2 in c.Controls)
                updateGUIcolors(c2);
        }
        static Color[]lvColors = new Color[] { Color.WhiteSmoke, Color.White };
        static Color lvHeaderColor = Color.MidnightBlue;

        /// <summary>
        /// Returns at once if the list view already owner-draws, which also stops handlers from
        /// being added twice. With columns true, stripes run by column through DrawSubItem; with
        /// false, they run by row through DrawItem only.
        /// </summary>
        public static void colorListView (ListView lv, bool columns = true)
        {
            if (lv.OwnerDraw)
                return;
            lv.BackColor = lvColors[1];
            lv.OwnerDraw = true;
            lv.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler((object sender, DrawListViewColumnHeaderEventArgs e) => headerDraw(sender, e));
            if (columns)
            {
                lv.DrawItem += new DrawListViewItemEventHandler(bodyColDraw);
                lv.DrawSubItem += new DrawListViewSubItemEventHandler(bodyColDraw);
            }
            else
            {
                lv.DrawItem += new DrawListViewItemEventHandler(bodyRowDraw);
            }
        }
        /// <summary>
        /// Fills the cell gray, then fills an inset rectangle with MidnightBlue, or LightBlue when
        /// Selected, leaving a one-pixel gray border. For example, bounds of 100 by 20 give a 98 by
        /// 18 inner fill. Cells narrower than 3 pixels get no text.
        /// </summary>
        private static void headerDraw(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            Color c = lvHeaderColor;
            if (e.State == ListViewItemStates.Selected)
                c = Color.LightBlue;
            using(SolidBrush background = new SolidBrush(Color.Gray))
            {
                e.Graphics.FillRectangle(background, e.Bounds);
            }
            using (SolidBrush bg = new SolidBrush(c))
            {
                e.Graphics.FillRectangle(bg, new Rectangle(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width - 2, e.Bounds.Height - 2));
            }
            if (e.Bounds.Width < 3)
                return;
            using (SolidBrush white = new SolidBrush(Color.White))
            {
                StringFormat format = new StringFormat();
                format.FormatFlags = StringFormatFlags.NoWrap;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(e.Header.Text, e.Font, white, e.Bounds, format);
            }
            
        }

        private static void bodyColDraw(object sender, DrawListViewItemEventArgs e)
        {
            // Turning off item style is what lets the BackColor that the subitem handler sets on
            // each subitem show.
            e.Item.UseItemStyleForSubItems = false;
            e.DrawDefault = true;
        }

        /// <summary>
        /// Columns 0, 2 and 4 get WhiteSmoke and columns 1 and 3 get White; bold items keep their
        /// own colors.
        /// </summary>
        private static void bodyColDraw(object sender, DrawListViewSubItemEventArgs e) 
        {
            if(!e.Item.Font.Bold) 
                e.Item.SubItems[e.ColumnIndex].BackColor = lvColors[e.ColumnIndex % lvColors.Length];
            e.DrawDefault = true;
        }
        private static void bodyRowDraw(object sender, DrawListViewSubItemEventArgs e) 
        {
            if(!e.Item.Font.Bold)
                e.Item.BackColor = lvColors[e.ItemIndex % lvColors.Length];
            e.DrawDefault = true;
        }
        /// <summary>
        /// Only items that are not bold and are still White get restriped, so row 0 becomes
        /// WhiteSmoke and row 1 stays White. When back and fore colors are equal, the text turns
        /// White on Navy and Navy otherwise.
        /// </summary>
        private static void bodyRowDraw(object sender, DrawListViewItemEventArgs e) 
        {
            if (!e.Item.Font.Bold && e.Item.BackColor == Color.White)
                e.Item.BackColor = lvColors[e.ItemIndex % lvColors.Length];
            if (e.Item.BackColor == e.Item.ForeColor)
                if (e.Item.BackColor == Color.Navy)
                    e.Item.ForeColor = Color.White;
                else
                    e.Item.ForeColor = Color.Navy;
            e.DrawDefault = true;
        }

    }
}
