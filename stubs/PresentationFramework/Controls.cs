// Stand-in for the WPF controls of System.Windows.Controls (Mono run time only): the button, combo box and grid list
// view that the WinForms hosts of the Reminders page (WindowsFormsIntegration's ElementHost) hold, and the types of the
// fields of the WPF scheduler view that the Schedule page names, so that the pages' classes load. Nothing is drawn; the controls keep their items, selection and columns, and a new ItemsSource is copied
// into Items.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
    }

    public struct GridLength
    {
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public Brush Background { get; set; }

        public event MouseButtonEventHandler MouseDoubleClick;
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl
    {
    }

    public class Panel : FrameworkElement
    {
    }

    public class Grid : Panel
    {
    }

    public class ColumnDefinition
    {
    }

    public class GridSplitter : Control
    {
    }

    public class RadioButton : Primitives.ToggleButton
    {
    }

    public class Button : Primitives.ButtonBase
    {
    }

    public class ItemCollection : CollectionView, IList
    {
        private readonly ArrayList items = new ArrayList();

        public object this[int index] { get { return items[index]; } set { items[index] = value; } }

        public override int Count => items.Count;

        public bool IsReadOnly => false;

        public bool IsFixedSize => false;

        public object SyncRoot => items.SyncRoot;

        public bool IsSynchronized => false;

        public int Add(object item) { return items.Add(item); }

        public void Insert(int index, object item) { items.Insert(index, item); }

        public void Remove(object item) { items.Remove(item); }

        public void RemoveAt(int index) { items.RemoveAt(index); }

        public void Clear() { items.Clear(); }

        public override bool Contains(object item) { return items.Contains(item); }

        public override int IndexOf(object item) { return items.IndexOf(item); }

        public void CopyTo(Array array, int index) { items.CopyTo(array, index); }

        protected override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ItemsControl : Control
    {
        private IEnumerable itemsSource;

        public ItemCollection Items { get; } = new ItemCollection();

        /// <summary>
        /// Setting this copies the source's items into Items once, unlike WPF, where Items then
        /// mirrors the source and refuses direct changes; later changes to the source are not seen
        /// here.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                Items.Clear();
                if (value != null)
                    foreach (object item in value)
                        Items.Add(item);
            }
        }
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class ComboBox : Primitives.Selector
    {
        public string Text { get; set; } = "";
    }

    public class ListBox : Primitives.Selector
    {
    }

    public class ListView : ListBox
    {
        public ViewBase View { get; set; }
    }

    public class ViewBase
    {
    }

    public class GridView : ViewBase
    {
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
    }

    public class GridViewColumn : INotifyPropertyChanged
    {
        private double width = double.NaN;

        public object Header { get; set; }

        public double Width
        {
            get { return width; }
            set
            {
                width = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Width"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public BindingBase DisplayMemberBinding { get; set; }
    }

    public class GridViewColumnHeader : Primitives.ButtonBase
    {
        public GridViewColumn Column { get; set; }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        public static readonly RoutedEvent ClickEvent = new RoutedEvent("Click");

        public event RoutedEventHandler Click;
    }

    public class ToggleButton : ButtonBase
    {
    }

    public class Selector : ItemsControl
    {
        private int selectedIndex = -1;

        public event SelectionChangedEventHandler SelectionChanged;

        public int SelectedIndex
        {
            get { return selectedIndex < Items.Count ? selectedIndex : -1; }
            set
            {
                int index = value >= 0 && value < Items.Count ? value : -1;
                if (index == SelectedIndex) return;
                selectedIndex = index;
                // The event args here carry no added or removed items, unlike WPF's, which list
                // them.
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs { Source = this, OriginalSource = this });
            }
        }

        public object SelectedItem
        {
            get { return SelectedIndex >= 0 ? Items[SelectedIndex] : null; }
            set { SelectedIndex = value == null ? -1 : Items.IndexOf(value); }
        }
    }
}

namespace System.Windows.Data
{
    public class CollectionView : IEnumerable
    {
        /// <summary>
        /// The sort descriptions are kept but never applied, unlike WPF, whose view sorts its items
        /// by them.
        /// </summary>
        public virtual SortDescriptionCollection SortDescriptions { get; } = new SortDescriptionCollection();

        public virtual int Count => 0;

        public virtual bool Contains(object item) { return false; }

        public virtual int IndexOf(object item) { return -1; }

        protected virtual IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, Globalization.CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
    }

    public abstract class BindingBase
    {
    }

    public class Binding : BindingBase
    {
        public Binding(string path) { Path = path; }

        public string Path { get; }

        public IValueConverter Converter { get; set; }
    }

    public static class CollectionViewSource
    {
        /// <summary>No views are kept here: the lists stay in the order they were given.</summary>
        public static ICollectionView GetDefaultView(object source)
        {
            // This always returns null, unlike WPF, which returns the default collection view of a
            // non-null source.
            return null;
        }
    }
}

namespace System.Windows.Markup
{
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}
