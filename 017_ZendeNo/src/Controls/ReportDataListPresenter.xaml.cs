/*
 * Lays out a list of ResultDataWrapper items as a vertical stack, one ReportDataPresenter per
 * item, in the rows of LayoutRoot. The list arrives through the Data dependency property. Refresh
 * turns that list into grid rows, and it starts from an empty grid each time it runs.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ZendeNo.Controls
{
    /// <summary>
    /// Interaction logic for ReportDataListPresenter.xaml
    /// </summary>
    public partial class ReportDataListPresenter : UserControl
    {
        #region Fields (Dependency properties)

        /// <summary>
        /// Holds the list of items to stack. It is registered with OnDataPropertyChanged as its
        /// change callback.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data",
                typeof(IList<ResultDataWrapper>),
                typeof(ReportDataListPresenter),
                new FrameworkPropertyMetadata(OnDataPropertyChanged));

        #endregion Fields (Dependency properties)

        #region Regular properties and properties overriding the dependency properties

        public IList<ResultDataWrapper> Data
        {
            get { return (IList<ResultDataWrapper>)this.GetValue(DataProperty); }
            set { this.SetValue(DataProperty, value); }
        }

        #endregion Regular properties and properties overriding the dependency properties

        #region Constructors

        public ReportDataListPresenter()
        {
            this.InitializeComponent();
            // Bindings declared under LayoutRoot resolve against this control's own properties,
            // such as Data. The control itself keeps whatever DataContext it inherits from its
            // parent.
            this.LayoutRoot.DataContext = this;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Clears every child and row definition before rebuilding, so repeated calls never pile up
        /// old rows. A null or empty list leaves the grid empty.
        /// </summary>
        private void Refresh()
        {
            this.LayoutRoot.Children.Clear();
            this.LayoutRoot.RowDefinitions.Clear();

            IList<ResultDataWrapper> resData_list = this.Data;

            if ((resData_list != null) && (resData_list.Count > 0))
            {
                // For a list of three items, this creates rows 0, 1 and 2, each sized Auto. Each
                // row holds one presenter whose Data is the item at the same index.
                for (int index = 0; index < resData_list.Count; index++)
                {
                    ReportDataPresenter dataPresenter = new ReportDataPresenter()
                    {
                        Data = resData_list[index]
                    };
                    // The row index can be set before the row definition exists because the Grid
                    // reads it only at layout time.
                    Grid.SetRow(dataPresenter, index);
                    this.LayoutRoot.RowDefinitions.Add(new RowDefinition()
                    {
                        Height = GridLength.Auto
                    });
                    this.LayoutRoot.Children.Add(dataPresenter);
                }
            }
        } 
        
        #endregion Methods

        #region Handling the Dependency properties changed events  

        private static void OnDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs property)
        {
        } 

        #endregion Handling the Dependency properties changed events  
    }

}
