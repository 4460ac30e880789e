/*
 * Shows one ResultDataWrapper. A Value item appears as a single line of text. A Graph item appears
 * as a summary line, a pie chart or a legend, chosen by three toggle buttons. Changes to Data and
 * to SelectedGraphDataView both run Refresh, which sets visibilities and check states and builds
 * the pie chart and legend lazily, then keeps and reuses them. A toggle click only sets
 * SelectedGraphDataView, and the property change then drives Refresh. The chart rows are cached on
 * the wrapper itself in dataObsColl, so they are built once per wrapper.
 */
using normeto.libs;
using normeto.opti.utilities;
using ScottLogic.Controls.PieChart;
using ScottLogic.ScottLogic.PieChart;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using WPFPieChart;

namespace ZendeNo.Controls
{
    /// <summary>
    /// Interaction logic for ReportDataPresenter.xaml
    /// </summary>
    public partial class ReportDataPresenter : UserControl
    {
        #region Inner types

        /// <summary>
        /// Selects which view of a Graph item is shown. It has no effect on Value items.
        /// </summary>
        public enum GraphDataView
        {
            Chart,
            Legend,
            Summary
        }

        #endregion Inner types

        #region Constants

        /// <summary>
        /// Text shown when there is nothing to display: Data is null, its type is neither Graph nor
        /// Value, or a graph has no categories.
        /// </summary>
        public const string NoDataText = "—";

        #endregion Constants

        #region Fields (Dependency properties)

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data",
                                        typeof(ResultDataWrapper),
                                        typeof(ReportDataPresenter),
                                        new FrameworkPropertyMetadata(OnDataPropertyChanged));

        /// <summary>
        /// Defaults to Summary, so a graph first shows only its summary line until a toggle click
        /// or an outside setter picks Chart or Legend.
        /// </summary>
        public static readonly DependencyProperty SelectedGraphDataViewProperty =
            DependencyProperty.Register("SelectedGraphDataView",
                                        typeof(GraphDataView),
                                        typeof(ReportDataPresenter),
                                        new FrameworkPropertyMetadata(defaultValue: GraphDataView.Summary,
                                                                      propertyChangedCallback: OnDataViewPropertyChanged));

        #endregion Fields (Dependency properties)

        #region Fields (Statics)

        /// <summary>
        /// A single static palette shared by every instance. The same selector is handed to both
        /// the chart and the legend of each presenter.
        /// </summary>
        private static readonly IndexedColourSelector PieChartColorSelector = new IndexedColourSelector()
        {
            Brushes = new Brush[]
            {
                                        Brushes.Tomato,
                                        Brushes.Goldenrod,
                                        Brushes.MediumTurquoise,
                                        Brushes.MediumSeaGreen,
                                        Brushes.DarkSlateBlue,
                                        Brushes.Peru,
                                        Brushes.Gray
            }
        };

        #endregion Fields (statics)


        #region Fields

        /// <summary>
        /// These three stay null until the first Chart or Legend view that has data to show creates
        /// them. After that they are reused and only shown or hidden.
        /// </summary>
        private Viewbox PieChartViewbox = null;
        private PiePlotter PieChart = null;
        private Legend PieChartLegend = null;

        /// <summary>
        /// Tracks whether the click handlers are attached. This keeps ConnectEvents from adding
        /// them twice or removing handlers that are not attached.
        /// </summary>
        private bool eventsConnected = false;

        #endregion Fields

        #region Regular properties and properties overriding the dependency properties

        public ResultDataWrapper Data
        {
            get { return (ResultDataWrapper)this.GetValue(DataProperty); }
            set { this.SetValue(DataProperty, value); }
        }
        public GraphDataView SelectedGraphDataView
        {
            get { return (GraphDataView)this.GetValue(SelectedGraphDataViewProperty); }
            set { this.SetValue(SelectedGraphDataViewProperty, value); }
        }

        #endregion Regular properties and properties overriding the dependency properties

        #region Constructors

        public ReportDataPresenter()
        {
            this.InitializeComponent();
            this.ConnectEvents(true);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Attaches or detaches the same handler on all three toggle buttons. Repeated calls with
        /// the same argument do nothing after the first.
        /// </summary>
        private void ConnectEvents(Boolean connected)
        {
            if (connected && !this.eventsConnected)
            {
                this.SummaryToggleButton.Click += this.GraphDataViewToggleButton_Click;
                this.PieChartToggleButton.Click += this.GraphDataViewToggleButton_Click;
                this.PieChartLegendToggleButton.Click += this.GraphDataViewToggleButton_Click;

                this.eventsConnected = true;
            }
            else if (!connected && this.eventsConnected)
            {
                this.SummaryToggleButton.Click -= this.GraphDataViewToggleButton_Click;
                this.PieChartToggleButton.Click -= this.GraphDataViewToggleButton_Click;
                this.PieChartLegendToggleButton.Click -= this.GraphDataViewToggleButton_Click;

                this.eventsConnected = false;
            }
        }

        /// <summary>
        /// Rebuilds the displayed state from Data and SelectedGraphDataView. It ends in one of
        /// three states: the graph branch, the value branch, or the no-data text when neither
        /// branch sets displayed.
        /// </summary>
        private void Refresh()
        {
            Boolean displayed = false;

            ResultDataWrapper resData = this.Data;
            GraphDataView graphDataView = this.SelectedGraphDataView;

            // The click handlers stay detached while the toggle buttons are changed below. They
            // are reattached at the end, whichever branch ran.
            this.ConnectEvents(false);

            if ((resData != null) &&
                (resData.dataType == ResultDataWrapper.DataType.Graph))
            {
                this.SummaryToggleButton.Visibility = Visibility.Visible;
                this.PieChartToggleButton.Visibility = Visibility.Visible;
                this.PieChartLegendToggleButton.Visibility = Visibility.Visible;
                this.DisplayValueTextBlock.Visibility = Visibility.Hidden;

                // A Graph item whose category list is null or empty skips this block. displayed
                // stays false, so the no-data text is shown.
                if (resData.categoryData_sorted_list.NotNullOrEmpty())
                {
                    // The chart collection is built only on the first refresh for this wrapper.
                    // Later refreshes, and any other presenter given the same wrapper, reuse it.
                    if (resData.dataObsColl == null)
                    {
                        resData.dataObsColl = new System.Collections.ObjectModel.ObservableCollection<AssetClass>();
                        foreach (CategoryData categoryData in resData.categoryData_valueDescSorted_list)
                        {
                            // Each category becomes one chart entry: its name as Class, its
                            // numeric value as Fund and its formatted text as FundStr.
                            AssetClass chartAssetClass = new AssetClass()
                            {
                                Class = categoryData.name,
                                Fund = categoryData.getDoubleValue(resData),
                                FundStr = categoryData.getFormattedValueString(resData)
                            };
                            resData.dataObsColl.Add(chartAssetClass);
                        }
                    }

                    switch (graphDataView)
                    {
                        case GraphDataView.Chart:

                            this.SummaryToggleButton.IsChecked = false;
                            this.PieChartToggleButton.IsChecked = true;
                            this.PieChartLegendToggleButton.IsChecked = false;

                            // The chart is created only when there are at least two entries. With
                            // a single category the Chart view checks its button but shows no pie.
                            if ((this.PieChartViewbox == null) && resData.dataObsColl.NotNullOrEmpty() && resData.dataObsColl.Count > 1)
                            {
                                this.PieChartViewbox = new Viewbox()
                                {
                                    Stretch = System.Windows.Media.Stretch.Uniform,
                                    StretchDirection = StretchDirection.Both,
                                    MaxWidth = 100,
                                    MaxHeight = 100,
                                    Margin = new Thickness(10),
                                    HorizontalAlignment = HorizontalAlignment.Center,
                                    VerticalAlignment = VerticalAlignment.Top,
                                    Child = new PiePlotter()
                                    {
                                        Width = 100,
                                        Height = 100,
                                        HoleSize = 0.3
                                    }
                                };
                                // The chart and the legend both go into row 1 of LayoutRoot. The
                                // view cases toggle their Visibility instead of removing either
                                // one.
                                System.Windows.Controls.Grid.SetRow(this.PieChartViewbox, 1);
                                this.LayoutRoot.Children.Add(this.PieChartViewbox);

                                this.PieChart = this.PieChartViewbox.Child as PiePlotter;
                            }

                            if (this.PieChartViewbox != null)
                            {
                                this.PieChartViewbox.Visibility = Visibility.Visible;
                            }
                            if (this.PieChartLegend != null)
                            {
                                this.PieChartLegend.Visibility = Visibility.Hidden;
                            }

                            break;

                        case GraphDataView.Legend:

                            this.SummaryToggleButton.IsChecked = false;
                            this.PieChartToggleButton.IsChecked = false;
                            this.PieChartLegendToggleButton.IsChecked = true;

                            // Unlike the chart, the legend is created for any non-empty
                            // collection, including a single entry.
                            if ((this.PieChartLegend == null) && resData.dataObsColl.NotNullOrEmpty())
                            {
                                this.PieChartLegend = new Legend()
                                {
                                    HorizontalAlignment = HorizontalAlignment.Stretch,
                                    VerticalAlignment = VerticalAlignment.Stretch,
                                    Margin = new Thickness(3)
                                };
                                System.Windows.Controls.Grid.SetRow(this.PieChartLegend, 1);
                                this.LayoutRoot.Children.Add(this.PieChartLegend);
                            }

                            if (this.PieChartViewbox != null)
                            {
                                this.PieChartViewbox.Visibility = Visibility.Hidden;
                            }
                            if (this.PieChartLegend != null)
                            {
                                this.PieChartLegend.Visibility = Visibility.Visible;
                            }

                            break;

                        case GraphDataView.Summary:

                            this.SummaryToggleButton.IsChecked = true;
                            this.PieChartToggleButton.IsChecked = false;
                            this.PieChartLegendToggleButton.IsChecked = false;

                            if (this.PieChartViewbox != null)
                            {
                                this.PieChartViewbox.Visibility = Visibility.Hidden;
                            }
                            if (this.PieChartLegend != null)
                            {
                                this.PieChartLegend.Visibility = Visibility.Hidden;
                            }

                            break;
                    }

                    // Without a DataName the summary shows the entry count. For example, four
                    // categories give "4 Item(s)".
                    if (String.IsNullOrEmpty(resData.DataName))
                    {
                        this.SummaryTextBlock.Text = resData.dataObsColl.Count.ToString() + " Item(s)";
                    }
                    else
                    {
                        this.SummaryTextBlock.Text = resData.DataName;
                    }

                    // Evaluates to "Fund", the AssetClass property whose numbers the chart and
                    // legend read.
                    const String plottedPropertyPath = nameof(AssetClass.Fund);

                    // The palette, property and data are reassigned on every refresh. Controls
                    // created for an earlier view therefore always show the current wrapper's
                    // collection.
                    if (this.PieChart != null)
                    {
                        this.PieChart.ColorSelector = PieChartColorSelector;
                        this.PieChart.PlottedProperty = plottedPropertyPath;
                        this.PieChart.DataContext = resData.dataObsColl;
                    }
                    if (this.PieChartLegend != null)
                    {
                        this.PieChartLegend.ColorSelector = PieChartColorSelector;
                        this.PieChartLegend.PlottedProperty = plottedPropertyPath;
                        this.PieChartLegend.DataContext = resData.dataObsColl;
                    }

                    displayed = true;
                }
            }
            else if ((resData != null) &&
                     (resData.dataType == ResultDataWrapper.DataType.Value))
            {
                // A Value item has no alternate views, so the toggle buttons are hidden and only
                // the text line is shown.
                this.SummaryToggleButton.Visibility = Visibility.Hidden;
                this.PieChartToggleButton.Visibility = Visibility.Hidden;
                this.PieChartLegendToggleButton.Visibility = Visibility.Hidden;
                this.DisplayValueTextBlock.Visibility = Visibility.Visible;

                String displayValueStr = String.Empty;
                // Builds the text line. A description of "Total" with a value gives "Total: "
                // followed by the formatted value. With no description only the value appears.
                // With a null value only the description appears, without the colon.
                if (!String.IsNullOrEmpty(resData.DataDescription))
                {
                    displayValueStr = resData.DataDescription;
                    if (resData.value != null)
                    {
                        displayValueStr += ": ";
                    }
                }
                displayValueStr += (resData.value != null) ? resData.getFormattedValueString() : String.Empty;
                this.DisplayValueTextBlock.Text = displayValueStr;

                displayed = true;
            }

            // Hides the toggles and shows the dash for anything neither branch displayed.
            if (!displayed)
            {
                this.SummaryToggleButton.Visibility = Visibility.Hidden;
                this.PieChartToggleButton.Visibility = Visibility.Hidden;
                this.PieChartLegendToggleButton.Visibility = Visibility.Hidden;

                this.DisplayValueTextBlock.Text = NoDataText;
                this.DisplayValueTextBlock.Visibility = Visibility.Visible;
            }

            this.ConnectEvents(true);
        }

        #endregion Methods

        #region Handling the Dependency properties changed events  

        /// <summary>
        /// Both callbacks ignore the old and new values and simply rerun Refresh on the owning
        /// presenter.
        /// </summary>
        private static void OnDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs property)
        {
            ReportDataPresenter presenter = sender as ReportDataPresenter;
            if (presenter != null)
                presenter.Refresh();
        }
        private static void OnDataViewPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs property)
        {
            ReportDataPresenter presenter = sender as ReportDataPresenter;
            if (presenter != null)
                presenter.Refresh();
        }

        #endregion Handling the Dependency properties changed events  

        #region Events handling

        /// <summary>
        /// A ToggleButton flips IsChecked on click, so it is forced back to true. Clicking the
        /// button already selected leaves the property unchanged, WPF raises no change callback,
        /// and Refresh does not run to restore the check mark.
        /// </summary>
        private void GraphDataViewToggleButton_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton toggleButton = sender as ToggleButton;
            if (toggleButton != null)
            {
                toggleButton.IsChecked = true;
                // Matches on the element name against the field names, which are the x:Name values
                // of the buttons. Another sender name falls to default and changes nothing.
                switch (toggleButton.Name)
                {
                    case nameof(this.SummaryToggleButton):

                        this.SelectedGraphDataView = GraphDataView.Summary;
                        break;

                    case nameof(this.PieChartToggleButton):

                        this.SelectedGraphDataView = GraphDataView.Chart;
                        break;

                    case nameof(this.PieChartLegendToggleButton):

                        this.SelectedGraphDataView = GraphDataView.Legend;
                        break;

                    default:
                        break;
                }
            }
        }

        #endregion Events handling
    }
}
