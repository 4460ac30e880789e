/*
 * Wraps a UI_ComboBox in an ElementHost and exposes WinForms-style members that forward to it. The
 * WPF SelectionChanged is raised again as SelectedIndexChanged, Text prefers the selected item,
 * and PrintableCB copies the current text into a plain WinForms combo box.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using NORMETO_WPF_UI;

namespace CNI_Winforms_WPF_Controls
{
    /// <summary>
    /// A WinForms control showing a UI_ComboBox, with the WinForms combo box members its callers
    /// use. Sorted keeps the items sorted by their text.
    /// </summary>
    public class WPF_UI_ComboBox : ElementHost
    {
        private bool sorted;

        public WPF_UI_ComboBox()
        {
            wpf_CB = new UI_ComboBox();
            // Handlers receive this host as sender and empty EventArgs, not the WPF
            // SelectionChangedEventArgs.
            wpf_CB.SelectionChanged += (s, e) => SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            Child = wpf_CB;
        }

        public UI_ComboBox wpf_CB { get; }

        public event UI_ComboBox.selectedIndexChanged SelectedIndexChanged;

        public IEnumerable ItemsSource
        {
            get { return wpf_CB.ItemsSource; }
            set { wpf_CB.ItemsSource = value; }
        }

        public ItemCollection Items => wpf_CB.Items;

        public object SelectedItem
        {
            get { return wpf_CB.SelectedItem; }
            set { wpf_CB.SelectedItem = value; }
        }

        public int SelectedIndex
        {
            get { return wpf_CB.SelectedIndex; }
            set { wpf_CB.SelectedIndex = value; }
        }

        public override string Text
        {
            // A selected item's ToString() wins over the box's own text; with nothing selected,
            // for example after the user types, the typed text is returned.
            get { return wpf_CB.SelectedItem == null ? wpf_CB.Text : wpf_CB.SelectedItem.ToString(); }
            set { wpf_CB.Text = value; base.Text = value; }
        }

        public bool Sorted
        {
            get { return sorted; }
            set
            {
                sorted = value;
                // Clearing first means setting Sorted to false removes the old sort. The empty
                // property path sorts the items themselves.
                wpf_CB.Items.SortDescriptions.Clear();
                if (sorted)
                    wpf_CB.Items.SortDescriptions.Add(new SortDescription("", ListSortDirection.Ascending));
            }
        }

        /// <summary>
        /// A WinForms combo box showing the same selected text at the same place, for printing.
        /// </summary>
        public System.Windows.Forms.ComboBox PrintableCB()
        {
            System.Windows.Forms.ComboBox cb = new System.Windows.Forms.ComboBox()
            {
                Location = Location,
                Size = Size,
                Font = Font,
                Name = Name
            };
            string text = Text;
            // A null Text leaves the printed box empty; otherwise the text is its only item,
            // selected so that it shows.
            if (text != null)
            {
                cb.Items.Add(text);
                cb.SelectedIndex = 0;
            }
            return cb;
        }
    }
}
