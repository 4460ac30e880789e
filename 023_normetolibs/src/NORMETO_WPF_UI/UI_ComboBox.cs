using System;
using System.Windows.Controls;

namespace NORMETO_WPF_UI
{
    /// <summary>
    /// The WPF combo box of the WinForms host WPF_UI_ComboBox; SelectedIndexChanged handlers have
    /// the WinForms event form.
    /// </summary>
    public class UI_ComboBox : ComboBox
    {
        public delegate void selectedIndexChanged(object sender, EventArgs e);
    }
}
