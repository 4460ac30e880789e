/*
 * Lets the user choose employee schedules from a ListBox and print them with the company
 * schedule's print settings, then closes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using NORMETO_WPF_UI.Method_Classes;
using NORMETO_WPF_UI.ViewModels;

namespace IxraRio.ViewModels
{
    public class PrintSelectionViewModel : ViewModelBase
    {
        private CompanySchedule _companySchedule;

        public PrintSelectionViewModel()
        {

        }

        /// <summary>
        /// Supplied by the owner of this view model. It is invoked only if set.
        /// </summary>
        public System.Action CloseAction { get; set; }

        public CompanySchedule CompanySchedule
        {
            get { return _companySchedule; }
            set { SetField(ref _companySchedule, value); }
        }

        public ObservableCollection<EmployeeSchedule> EmployeeSchedules { get; } = new ObservableCollection<EmployeeSchedule>();

        /// <summary>
        /// A new RelayCommand is created on every read of this property.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand(parameter =>
                {
                    CloseAction?.Invoke();
                });
            }
        }

        public ICommand PrintCommand
        {
            get
            {
                return new RelayCommand(parameter =>
                {
                    // The command parameter is expected to be the ListBox of employee schedules.
                    ListBox listBox = parameter as ListBox;

                    if (listBox != null)
                    {
                        SchedulePrinter printer = new SchedulePrinter(CompanySchedule);

                        // When nothing is selected, every item is selected, so the print covers
                        // all schedules.
                        if (listBox.SelectedItems.Count == 0)
                        {
                            listBox.SelectAll();
                        }

                        // The display-view flag and font size are read from
                        // CompanySchedule.Settings at print time.
                        printer.PrintSchedule(CompanySchedule.Settings.IsPrintInDisplayViewEnabled, listBox.SelectedItems.Cast<EmployeeSchedule>().ToList(), CompanySchedule.Settings.PrintFontSize);
                    }
                    // This runs even when the parameter was not a ListBox, so the window closes
                    // whether or not anything was printed.
                    CloseCommand.Execute(null);
                });
            }
        }
    }
}
