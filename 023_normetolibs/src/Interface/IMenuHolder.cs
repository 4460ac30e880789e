using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.libs.Interface
{
    /// <summary>
    /// The main window's menu as a page sees it: the page adds its own menus when it is shown,
    /// removes them when it closes, and finds the main window's menus by their texts.
    /// </summary>
    public interface IMenuHolder
    {
        void AddMenuItem(MenuItem mi);

        void RemoveMenuItem(MenuItem mi);

        /// <summary>
        /// The menu item reached by following the texts in path from the top menu, e.g.
        /// { "File", "Print Options" }; null when one of them is not there.
        /// </summary>
        MenuItem FindMenuItem(List<string> path);
    }
}
