using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs.Interface;

namespace Callaren
{
    /// <summary>
    /// The main window's menu as the pages see it: a page adds its own menus when it is shown and
    /// removes them when it closes, and finds the main window's menus ("File > Print Options",
    /// "Support", "Import / Export") by their text. The main window derives from it; the pages
    /// check that it is a live Control before they touch its menus.
    /// </summary>
    public class MenuHolder : Form, IMenuHolder
    {
        private Menu menu
        {
            get
            {
                if (this.Menu == null) this.Menu = new MainMenu();
                return this.Menu;
            }
        }

        public MenuHolder()
        {
        }

        public void AddMenuItem(MenuItem mi)
        {
            if (mi != null && !menu.MenuItems.Contains(mi))
                menu.MenuItems.Add(mi);
        }

        public void addMenuItem(MenuItem mi)
        {
            AddMenuItem(mi);
        }

        public void RemoveMenuItem(MenuItem mi)
        {
            if (mi != null)
                menu.MenuItems.Remove(mi);
        }

        public void removeMenuItem(MenuItem mi)
        {
            RemoveMenuItem(mi);
        }

        /// <summary>
        /// The menu item reached by following the texts in path from the top menu, e.g.
        /// { "File", "Print Options" }; null when one of them is not there.
        /// </summary>
        public MenuItem FindMenuItem(List<String> path)
        {
            Menu current = menu;
            MenuItem found = null;
            foreach (String text in path)
            {
                found = null;
                foreach (MenuItem mi in current.MenuItems)
                {
                    if (mi.Text.Replace("&", "") == text)
                    {
                        found = mi;
                        break;
                    }
                }
                if (found == null) return null;
                current = found;
            }
            return found;
        }
    }
}
