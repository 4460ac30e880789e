/*
 * The main report window. It creates a ReportViewModel, hands it the progress control and uses it
 * as the DataContext. Status changes from the view model are replayed on the window's dispatcher:
 * an overlay covers the window while a report runs. When the report completes, the grid is bound
 * to the grouped result table and gets a Time Period column plus one column per selected
 * DataField, each cell holding a ReportDataListPresenter. Saved criteria are loaded on Loaded and
 * saved on Closed. Three buttons set the view of every graph cell at once.
 */
using ZendeNo.ViewModels;
using ZendeNo.Controls;
using NORMETO_WPF_UI.Method_Classes;
using normeto.opti.utilities;
using normeto.libs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace ZendeNo.Views
{
    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
    public partial class ReportView : Window
    {
        #region Members

        private ReportViewModel viewModel = null;

        #endregion Members

        #region Constructors and destructors

        public ReportView()
        {
            this.InitializeComponent();

            this.Loaded += this.View_Loaded;
            this.Closed += this.View_Closed;

            this.viewModel = new ReportViewModel()
            {
                ProgressView = this.ProgressView
            };

            this.DataContext = this.viewModel;
            this.viewModel.PropertyChanged += this.ReportViewModel_PropertyChanged;
        }

        #endregion Constructors and destructors

        /// <summary>
        /// Maps the view model's status to the overlay. Only ReportProcessing shows it. A cancelled
        /// report also resets the view model, and a completed one rebinds and rebuilds the grid.
        /// </summary>
        private void UpdateViewForProcessingStatus(ReportViewModel.ProcessingStatus status)
        {
            switch (status)
            {
                #region Others

                case ReportViewModel.ProcessingStatus.Idle:
                case ReportViewModel.ProcessingStatus.ExportCancelled:
                case ReportViewModel.ProcessingStatus.ExportCompleted:
                case ReportViewModel.ProcessingStatus.ExportProcessing:
                    this.ProgressViewOverlayBorder.Visibility = Visibility.Hidden;
                    break;

                case ReportViewModel.ProcessingStatus.ReportProcessing:
                    this.ProgressViewOverlayBorder.Visibility = Visibility.Visible;
                    break;

                case ReportViewModel.ProcessingStatus.ReportCancelled:
                    this.ProgressViewOverlayBorder.Visibility = Visibility.Hidden;
                    this.viewModel.Reset();
                    break;

                #endregion Others

                case ReportViewModel.ProcessingStatus.ReportCompleted:
                    this.ProgressViewOverlayBorder.Visibility = Visibility.Hidden;

                    // Rows are grouped by their "Group" column. If TaskData or its DataTable is
                    // null, the source is null and the grid shows no rows.
                    CollectionViewSource collectionViewSource = new CollectionViewSource();
                    collectionViewSource.GroupDescriptions.Clear();
                    collectionViewSource.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
                    {
                        collectionViewSource.Source = (this.viewModel.TaskData?.DataTable)?.AsDataView();
                    }

                    // Automatic columns are turned off because every column is built explicitly by
                    // BuildDataGridColumns.
                    this.ReportDataGrid.AutoGenerateColumns = false;
                    this.ReportDataGrid.ItemsSource = collectionViewSource.View;
                    BuildDataGridColumns(this.ReportDataGrid);
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Replaces all grid columns. The result is a fixed Time Period column followed by one
        /// template column per currently selected DataField, in the order GetAllSelectedDataFields
        /// returns them.
        /// </summary>
        private void BuildDataGridColumns(DataGrid dataGrid)
        {
            // Every column, including Time Period, is kept between 50 and 300 units wide.
            const double colsMinWidth = 50;
            const double colsMaxWidth = 300;

            List<DataField> selectedDataFields = this.viewModel.CriteriaViewModel.GetAllSelectedDataFields();

            dataGrid.Columns.Clear();

            DataGridTextColumn timePeriodTextBlock = new DataGridTextColumn()
            {
                Header = "Time Period",
                Binding = new Binding()
                {
                    Path = new System.Windows.PropertyPath("TimePeriod"),
                    Mode = System.Windows.Data.BindingMode.OneWay
                },
                MinWidth = colsMinWidth,
                MaxWidth = colsMaxWidth
            };
            dataGrid.Columns.Add(timePeriodTextBlock);



            foreach (DataField dataField in selectedDataFields)
            {
                // Each cell is a ReportDataListPresenter whose Data is bound one way to the row
                // property named after the field. For Financial_TotalFramesSold the path is
                // "Financial_TotalFramesSold".
                DataTemplate dt = new DataTemplate(typeof(TextBlock));
                FrameworkElementFactory reportDataListPresenterFrameworkElement = new FrameworkElementFactory(typeof(ReportDataListPresenter));
                dt.VisualTree = reportDataListPresenterFrameworkElement;
                reportDataListPresenterFrameworkElement.SetBinding(ReportDataListPresenter.DataProperty,
                    new Binding()
                    {
                        Path = new System.Windows.PropertyPath($"{dataField.ToString()}"),
                        Mode = System.Windows.Data.BindingMode.OneWay
                    });

                // The header is the description text after the first colon, trimmed.
                DataGridTemplateColumn valueTemplateColumn = new DataGridTemplateColumn()
                {
                    Header = dataField.GetEnumDescription().Split(':')[1]?.Trim(),
                    CellTemplate = dt,
                    MinWidth = colsMinWidth,
                    MaxWidth = colsMaxWidth
                };
                dataGrid.Columns.Add(valueTemplateColumn);
            }
        }
        /// <summary>
        /// Sets the view of every ReportDataPresenter found in the grid's visual tree. Value items
        /// are skipped, and nothing happens before the grid has an ItemsSource.
        /// </summary>
        private void SetAllGraphDataViews(ReportDataPresenter.GraphDataView graphDataView)
        {
            if ((this.ReportDataGrid != null) && (this.ReportDataGrid.ItemsSource != null))
            {
                var reportDataPresenters = ElteVel.WPF.GetVisualChildren<ReportDataPresenter>(this.ReportDataGrid);
                foreach (ReportDataPresenter presenter in reportDataPresenters)
                {
                    if ((presenter.Data != null) &&
                        (presenter.Data.dataType == ResultDataWrapper.DataType.Graph))
                    {
                        presenter.SelectedGraphDataView = graphDataView;
                    }
                }
            }
        }



        #region Events handling

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            this.viewModel.CriteriaViewModel.LoadState();
        }

        private void View_Closed(object sender, EventArgs e)
        {
            this.viewModel.CriteriaViewModel.SaveState();
        }

        private void ReportViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The update is queued onto the window's dispatcher, so the controls are touched on
            // their own thread whichever thread raised the event. Properties other than Status are
            // ignored.
            this.Dispatcher.InvokeAsync(() =>
            {
                if (e.PropertyName == nameof(this.viewModel.Status))
                {
                    this.UpdateViewForProcessingStatus(this.viewModel.Status);
                }
            });
        }


        /// <summary>
        /// One handler serves three buttons, told apart by name: chart for all, legend for all, or
        /// back to summary for all.
        /// </summary>
        private void SetAllGraphDataViewsButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                switch (button.Name)
                {
                    case nameof(this.ShowAllPieChartsButton):
                        this.SetAllGraphDataViews(ReportDataPresenter.GraphDataView.Chart);
                        break;

                    case nameof(this.ShowAllPieChartLegendsButton):
                        this.SetAllGraphDataViews(ReportDataPresenter.GraphDataView.Legend);
                        break;

                    case nameof(this.HideAllButton):
                        this.SetAllGraphDataViews(ReportDataPresenter.GraphDataView.Summary);
                        break;

                    default:
                        break;
                }
            }
        }


        #endregion Events handling
    }
}
