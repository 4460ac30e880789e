/*
 * Backs a report-criteria screen. It builds one selectable Criterion per DataField enum value,
 * groups them by category into CriteriaGroups, and keeps the user's chosen date ranges,
 * employee/location pairs, locations and time period in observable collections that the view binds
 * to. The constructor fills the lookup lists before SetDefaultSelections, because the defaults
 * pick the first Employees and Locations entries. The Add commands check the popup picks, skip
 * duplicates and close the Popup passed as parameter. Selections round-trip through the nested
 * State class: ToState snapshots them by id, and ApplyState rebuilds them against the current
 * lookup lists.
 */
using normeto.libs;
using normeto.opti.utilities;
using NORMETO_WPF_UI;
using NORMETO_WPF_UI.Method_Classes;
using NORMETO_WPF_UI.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ZendeNo.ViewModels {
    /// <summary>
    /// IPersistState is met by SaveState and LoadState near the end; both use the same State
    /// snapshot that EndAdjustmentMode uses in memory.
    /// </summary>
    public class CriteriaViewModel : ViewModelBase, IPersistState<CriteriaViewModel> {
        #region Private Members

        #region New

        /// <summary>
        /// Dates picked in the date-range popup; AddDateRangeCommand truncates them to whole days
        /// before adding, and SetDefaultSelections sets them to January 1 of the current year and
        /// now.
        /// </summary>
        private DateTime? _dateRangePopupEndDateSelected;
        private DateTime? _dateRangePopupStartDateSelected;

        /// <summary>
        /// Employee-or-group wrapper and location picked in the employee popup; AddEmployeeCommand
        /// clones the wrapper and pairs the clone with this location.
        /// </summary>
        private EmployeeEntityWrapper _employeePopupEmployeeSelected;
        private NORMETOLocation _employeePopupLocationSelected;

        /// <summary>
        /// Set by BeginAdjustmentMode and cleared by EndAdjustmentMode; only those methods change
        /// it, through the private setter.
        /// </summary>
        private bool _isAdjustmentModeActive;

        /// <summary>
        /// Location picked in the location popup; AddLocationCommand adds this same instance to
        /// LocationsSelected.
        /// </summary>
        private NORMETOLocation _locationPopupLocationSelected;

        /// <summary>
        /// Maps each DataField to a display name (Item1) and a hint (Item2) for BuildCriteria. A
        /// field missing from this table keeps a null DisplayName and Hint, so Criterion.ToString
        /// falls back to Name; an empty Item2 gives an empty, not null, hint.
        /// </summary>
        private static readonly Dictionary<DataField, Tuple<string, string>> CriterionDataDictionary = new Dictionary<DataField, Tuple<string, string>>() {
                { DataField.Financial_TotalBilledOutPerBillingCategory, Tuple.Create(
                    "Total billed out per billing category",
                    "Total amounts billed to patients and insurances for transactions with billing codes that are part of a billing group.")},
                { DataField.Financial_TotalRevenuePerBillingCategory, Tuple.Create(
                    "Total revenue per billing category",
                    "Total amounts paid by patients and insurances for transactions with billing codes that are part of a billing group.")},
                { DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate, Tuple.Create(
                    "Revenue from insurances based on invoice date",
                    "Total amounts paid by insurances.")},
                { DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate, Tuple.Create(
                    "Revenue from insurances based on payment date",
                    "Total amounts paid by insurances.")},
                { DataField.Financial_AverageRevenuePerPatient, Tuple.Create(
                    "Average revenue per patient",
                    "Average amount paid by patients.")},
                { DataField.Financial_TotalFramesSold, Tuple.Create(
                    "Total frames sold", "")},
                { DataField.Financial_TotalContactLensSold, Tuple.Create(
                    "Total contact lens sold", "")},
                { DataField.Financial_NumberOfPatientsInAccountsReceivable, Tuple.Create(
                    "Number of patients in accounts receivable",
                    "Number of patients with an unpaid balance.")},
                { DataField.Financial_NumberOfInsurancesInAccountsReceivable, Tuple.Create(
                    "Number of insurances in accounts receivable",
                    "Number of insurances with an unpaid balance.")},
                { DataField.Financial_TotalForPatientsInAccountsReceivable, Tuple.Create(
                    "Total for patients in accounts receivable",
                    "Total owed by patients with unpaid balances.")},
                { DataField.Financial_TotalForInsurancesInAccountsReceivable, Tuple.Create(
                    "Total for insurances in accounts receivable",
                    "Total owed by insurances with unpaid balances.")},
                { DataField.Demographics_NumberOfPatientsBySex, Tuple.Create(
                    "Number of patients by sex",
                    "Number of patients seen (medical record or invoice) categorized by sex.")},
                { DataField.Demographics_NumberOfPatientsByAgeRange, Tuple.Create(
                    "Number of patients by age range",
                    "Number of patients seen (medical record or invoice) categorized by age range." )},
                { DataField.Demographics_NumberOfPatientsByRace, Tuple.Create(
                    "Number of patients by race",
                    "Number of patients seen (medical record or invoice) categorized by race." )},
                { DataField.Appointments_NumberOfAppointmentSlotsAvailable, Tuple.Create(
                    "Number of appointment slots available",
                    "Appointment slots refer to the total amount of time a doctor is available on the schedule, divided by the schedule slot increment. Open appointment slots are ones that have not been filled by an appointment")},
                { DataField.Appointments_NumberOfAppointmentsOfEachType, Tuple.Create(
                    "Number of appointments of each type",
                    "")},
                { DataField.Appointments_NumberOfAppointmentsBooked, Tuple.Create(
                    "Number of appointments booked",
                    "")},
                { DataField.Appointments_NumberOfAppointmentsOfEachStatus, Tuple.Create(
                    "Number of appointments of each status",
                    "")},
                { DataField.Appointments_NumberOfAppointmentsBookedOnlineSye, Tuple.Create(
                    "Number of appointments booked online (ScheduleYourExam)",
                    "")},
                { DataField.Appointments_NumberOfWalkIns, Tuple.Create(
                    "Number of walk-ins (not booked online, booked same day)",
                    "Number of appointments that were booked the same day that weren't booked online.")},
                { DataField.Appointments_NumberOfAverageDaysBeforeAppointments, Tuple.Create(
                    "Number of average days before appointments",
                    "Average number of days between when an appointment is booked and when it occurs.")},
                { DataField.Records_NumberOfExamsMedComp, Tuple.Create(
                    "Number of exams (Medical Record)",
                    "")},
                { DataField.Records_TopDiagCodesUsedInvoice, Tuple.Create(
                    "Diagnosis codes used (Invoice)",
                    "")},
                { DataField.Records_NumberOfPatientsWithContactLensRxMedComp, Tuple.Create(
                    "Number of patients with CL Rx (Medical Record)",
                    "")},
                { DataField.Records_NumberOfPatientsWithSpectacleRxMedComp, Tuple.Create(
                    "Number of patients with Spectacle Rx (Medical Record)",
                    "")},
                { DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut, Tuple.Create(
                    "Number of appointments vs total billed out",
                    "")},
                { DataField.Crossover_AverageRevenuePerAppointmentSlot, Tuple.Create(
                    "Average revenue per appointment slot",
                    "")},
                { DataField.Crossover_AverageRevenuePerPatientBySex, Tuple.Create(
                    "Average revenue per patient by sex",
                    "")},
                { DataField.Crossover_AverageRevenuePerPatientByRace, Tuple.Create(
                    "Average revenue per patient by race",
                    "")},
            };

        /// <summary>
        /// Backing field of TimePeriodSelected; ToState and ApplyState carry its value.
        /// </summary>
        public TimePeriod _timePeriodSelected;
        #endregion New

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Rebuilt by BuildCriteria; BeginAdjustmentMode prunes it in place down to the selected
        /// criteria.
        /// </summary>
        public ObservableCollection<CriteriaGroup> CriteriaGroups { get; } = new ObservableCollection<CriteriaGroup>();

        /// <summary>
        /// Entries added through AddDateRangeCommand span whole days, from 00:00:00.000 of the
        /// start day to 23:59:59.999 of the end day.
        /// </summary>
        public ObservableCollection<DateTimeStartEnd> DateRangesSelected { get; } = new ObservableCollection<DateTimeStartEnd>();

        #region New

        /// <summary>
        /// Choices for the employee popup: one wrapper per employee flagged as doctor, followed by
        /// one wrapper per employee group.
        /// </summary>
        public ObservableCollection<EmployeeEntityWrapper> Employees { get; } = new ObservableCollection<EmployeeEntityWrapper>();

        /// <summary>
        /// Clones of Employees entries, each carrying its own loc; filled by AddEmployeeCommand and
        /// rebuilt by ApplyState.
        /// </summary>
        public ObservableCollection<EmployeeEntityWrapper> EmployeesSelected { get; } = new ObservableCollection<EmployeeEntityWrapper>();

        /// <summary>
        /// Every location from the app data plus an extra entry with locid -1 named All Locations.
        /// </summary>
        public ObservableCollection<NORMETOLocation> Locations { get; } = new ObservableCollection<NORMETOLocation>();

        public ObservableCollection<NORMETOLocation> LocationsSelected { get; } = new ObservableCollection<NORMETOLocation>();

        /// <summary>
        /// The doctor-flagged Employee objects themselves, sorted by empid.
        /// </summary>
        public ObservableCollection<Employee> Providers { get; } = new ObservableCollection<Employee>();

        public ObservableCollection<TimePeriod> TimePeriods { get; } = new ObservableCollection<TimePeriod>();

        #endregion New

        #endregion Public Members

        #region Constructors

        /// <summary>
        /// Order matters: the Fill methods must run before SetDefaultSelections, which reads
        /// Employees[0] and Locations[0]. BuildCriteria leaves every criterion unselected, since it
        /// never sets IsSelected.
        /// </summary>
        public CriteriaViewModel() {
            FillProviders();
            FillLocations();
            FillTimePeriods();

            BuildCriteria();

            SetDefaultSelections();
        }

        #endregion Constructors

        #region Properties

        public DateTime? DateRangePopupEndDateSelected {
            get => _dateRangePopupEndDateSelected;
            set => SetField(ref _dateRangePopupEndDateSelected, value, nameof(DateRangePopupEndDateSelected));
        }

        public DateTime? DateRangePopupStartDateSelected {
            get => _dateRangePopupStartDateSelected;
            set => SetField(ref _dateRangePopupStartDateSelected, value, nameof(DateRangePopupStartDateSelected));
        }

        public EmployeeEntityWrapper EmployeePopupEmployeeSelected {
            get => _employeePopupEmployeeSelected;
            set => SetField(ref _employeePopupEmployeeSelected, value, nameof(EmployeePopupEmployeeSelected));
        }

        public NORMETOLocation EmployeePopupLocationSelected {
            get => _employeePopupLocationSelected;
            set => SetField(ref _employeePopupLocationSelected, value, nameof(EmployeePopupLocationSelected));
        }

        public bool IsAdjustmentModeActive {
            get => _isAdjustmentModeActive;
            private set => SetField(ref _isAdjustmentModeActive, value, nameof(IsAdjustmentModeActive));
        }

        public NORMETOLocation LocationPopupLocationSelected {
            get => _locationPopupLocationSelected;
            set => SetField(ref _locationPopupLocationSelected, value, nameof(LocationPopupLocationSelected));
        }

        public TimePeriod TimePeriodSelected {
            get => _timePeriodSelected;
            set => SetField(ref _timePeriodSelected, value, nameof(TimePeriodSelected));
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Each read of a command property builds a new RelayCommand around its lambda. A failed
        /// check shows a message box and returns with the popup still open.
        /// </summary>
        public ICommand AddDateRangeCommand => new RelayCommand(parameter => {
            if (!DateRangePopupStartDateSelected.HasValue) {
                CustomMessageBox.ShowBox("Invalid Start Date", "A valid starting date must be selected.");
                return;
            }

            if (!DateRangePopupEndDateSelected.HasValue) {
                CustomMessageBox.ShowBox("Invalid End Date", "A valid ending date must be selected.");
                return;
            }

            // Compares the raw picked values, time of day included, before they are truncated
            // below.
            if (DateRangePopupStartDateSelected.HasValue &&
                DateRangePopupEndDateSelected.HasValue &&
                DateRangePopupStartDateSelected.Value.CompareTo(DateRangePopupEndDateSelected.Value) > 0) {
                CustomMessageBox.ShowBox("Invalid Date Range", "The start date must occur before the end date.");
                return;
            }

            if (DateRangePopupStartDateSelected.HasValue && DateRangePopupEndDateSelected.HasValue) {
                // Widens the range to full days: a start picked at 15:30 becomes 00:00:00.000 that
                // day, and the end becomes 23:59:59.999 of its day, so a one-day range covers that
                // whole day.
                DateTime startSelected = new DateTime(
                    DateRangePopupStartDateSelected.Value.Year,
                    DateRangePopupStartDateSelected.Value.Month,
                    DateRangePopupStartDateSelected.Value.Day,
                    0, 0, 0, 0);

                DateTime endSelected = new DateTime(
                    DateRangePopupEndDateSelected.Value.Year,
                    DateRangePopupEndDateSelected.Value.Month,
                    DateRangePopupEndDateSelected.Value.Day,
                    23, 59, 59, 999);

                DateTimeStartEnd toBeAdded = new DateTimeStartEnd(startSelected, endSelected);

                // don't add a date range that matches a previous one
                foreach (DateTimeStartEnd existing in DateRangesSelected) {
                    if (existing.startTime.Equals(toBeAdded.startTime) &&
                        existing.endTime.Equals(toBeAdded.endTime)) {
                        // Returning here also skips closing the popup below.
                        return;
                    }
                }

                DateRangesSelected.Add(toBeAdded);
            }

            // The view passes its Popup as the command parameter; any other parameter leaves the
            // popup as it is.
            if (parameter is Popup popup) {
                popup.IsOpen = false;
            }
        });

        /// <summary>
        /// Clones the picked wrapper so the same employee or group can be added at several
        /// locations without the entries sharing one loc.
        /// </summary>
        public ICommand AddEmployeeCommand => new RelayCommand(parameter => {
            if (EmployeePopupEmployeeSelected == null) {
                CustomMessageBox.ShowBox("Invalid Employee", "A valid employee or provider must be selected.");
                return;
            }

            if (EmployeePopupLocationSelected == null) {
                CustomMessageBox.ShowBox("Invalid Location", "A valid location must be selected.");
                return;
            }

            if (EmployeePopupEmployeeSelected != null && EmployeePopupLocationSelected != null) {
                EmployeeEntityWrapper toBeAdded = EmployeePopupEmployeeSelected.clone();
                toBeAdded.loc = EmployeePopupLocationSelected;

                // don't add an employee that matches a previous one
                foreach (EmployeeEntityWrapper existing in EmployeesSelected) {
                    // An entry counts as a duplicate only when entity type, locid, employee and
                    // group all match. The employee check passes when both emp are null or both
                    // have the same empid. The group check passes when both empGroup are null or
                    // both share groupName and ids under ValneVo.ListEquals. Any mismatch moves on
                    // to the next entry, so the same provider already added at location 3 is
                    // rejected for location 3 but accepted for location 5.
                    if (existing.entityType.Equals(toBeAdded.entityType)) {
                        if (existing.loc.locid.Equals(toBeAdded.loc.locid)) {
                            if ((existing.emp != null || toBeAdded.emp != null) &&
                                (existing.emp == null || toBeAdded.emp == null ||
                                !existing.emp.empid.Equals(toBeAdded.emp.empid))) {
                                continue;
                            }

                            if ((existing.empGroup != null || toBeAdded.empGroup != null) &&
                                (existing.empGroup == null || toBeAdded.empGroup == null ||
                                !string.Equals(existing.empGroup.groupName, toBeAdded.empGroup.groupName) ||
                                !ValneVo.ListEquals(existing.empGroup.ids, toBeAdded.empGroup.ids))) {
                                continue;
                            }

                            return;
                        }
                    }
                }

                EmployeesSelected.Add(toBeAdded);
            }

            if (parameter is Popup popup) {
                popup.IsOpen = false;
            }
        });

        /// <summary>
        /// Duplicates are found by locid, so picking an already listed location returns without
        /// closing the popup.
        /// </summary>
        public ICommand AddLocationCommand => new RelayCommand(parameter => {
            if (LocationPopupLocationSelected == null) {
                CustomMessageBox.ShowBox("Invalid Location", "A valid location must be selected.");
                return;
            }

            if (LocationPopupLocationSelected != null) {
                // don't add a location that matches a previous one
                foreach (NORMETOLocation existing in LocationsSelected) {
                    if (existing.locid.Equals(LocationPopupLocationSelected.locid)) {
                        return;
                    }
                }

                LocationsSelected.Add(LocationPopupLocationSelected);
            }

            if (parameter is Popup popup) {
                popup.IsOpen = false;
            }
        });

        /// <summary>
        /// Remove uses the collection's default equality and does nothing if the item is absent.
        /// </summary>
        public ICommand RemoveDateRangeCommand => new RelayCommand(parameter => {
            if (parameter is DateTimeStartEnd toBeRemoved) {
                DateRangesSelected.Remove(toBeRemoved);
            }
        });

        public ICommand RemoveEmployeeCommand => new RelayCommand(parameter => {
            if (parameter is EmployeeEntityWrapper toBeRemoved) {
                EmployeesSelected.Remove(toBeRemoved);
            }
        });

        public ICommand RemoveLocationCommand => new RelayCommand(parameter => {
            if (parameter is NORMETOLocation toBeRemoved) {
                LocationsSelected.Remove(toBeRemoved);
            }
        });

        /// <summary>
        /// The Clear commands empty only the selection lists; the lookup lists Employees and
        /// Locations stay unchanged.
        /// </summary>
        public ICommand ClearDateRangesCommand => new RelayCommand(parameter => {
            DateRangesSelected.Clear();
        });

        public ICommand ClearEmployeesCommand => new RelayCommand(parameter => {
            EmployeesSelected.Clear();
        });

        public ICommand ClearLocationsCommand => new RelayCommand(parameter => {
            LocationsSelected.Clear();
        });

        /// <summary>
        /// Passes the current all-selected flag to each group's own ToggleSelectionCommand. The
        /// flag is true only when every criterion is selected. Groups whose command is null are
        /// skipped by the null-conditional call.
        /// </summary>
        public ICommand ToggleSelectionCommand => new RelayCommand(parameter => {
            bool select = CalcIsAllSelected();

            foreach (CriteriaGroup group in CriteriaGroups) {
                group.ToggleSelectionCommand?.Execute(select);
            }
        });

        #endregion Commands

        #region Public Methods

        /// <summary>
        /// Prunes the list to the chosen criteria: unselected criteria are removed, then any group
        /// left empty. Both loops run from the end so RemoveAt never shifts an index not yet
        /// visited. The removed Criterion objects are dropped, so EndAdjustmentMode has to rebuild
        /// them.
        /// </summary>
        public void BeginAdjustmentMode() {
            IsAdjustmentModeActive = true;

            // go to each criteria group (backwards)
            for (int groupIndex = CriteriaGroups.Count - 1; groupIndex >= 0; groupIndex--) {
                // go to each criterion (backwards)
                for (int criterionIndex = CriteriaGroups[groupIndex].Criteria.Count - 1; criterionIndex >= 0; criterionIndex--) {
                    // if the criterion isn't selected, remove it
                    if (!CriteriaGroups[groupIndex].Criteria[criterionIndex].IsSelected) {
                        CriteriaGroups[groupIndex].Criteria.RemoveAt(criterionIndex);
                    }
                }

                // if a criteria group no longer has any criteria, remove it
                if (CriteriaGroups[groupIndex].Criteria.Count == 0) {
                    CriteriaGroups.RemoveAt(groupIndex);
                }
            }
        }

        /// <summary>
        /// Restores the full criteria list after BeginAdjustmentMode. The snapshot must be taken
        /// first, because BuildCriteria replaces every Criterion with a fresh unselected one and
        /// SetDefaultSelections resets the popup picks. ApplyState then reselects the saved fields
        /// and rebuilds the selection lists against the refilled Employees and Locations.
        /// </summary>
        public void EndAdjustmentMode() {
            State state = ToState();

            FillProviders();
            FillLocations();
            BuildCriteria();
            SetDefaultSelections();

            ApplyState(state);

            IsAdjustmentModeActive = false;
        }

        /// <summary>
        /// Returns the criterion's IsSelected, or null when no criterion for the field is currently
        /// listed, as after BeginAdjustmentMode removed it.
        /// </summary>
        public bool? GetIsCriterionSelected(DataField dataField) {
            // go through the criteria groups (Demographics, etc.)
            foreach (CriteriaGroup group in CriteriaGroups) {
                // go through the individual criteria
                foreach (Criterion criterion in group.Criteria) {
                    if (criterion.DataField == dataField) {
                        return criterion.IsSelected;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The result follows the order of CriteriaGroups and of each group's criteria; an empty
        /// list means nothing is selected.
        /// </summary>
        public List<DataField> GetAllSelectedDataFields() {
            List<DataField> selectedDataFields = new List<DataField>();

            // go through the criteria groups (Demographics, etc.)
            foreach (CriteriaGroup group in CriteriaGroups) {
                // go through the individual criteria
                foreach (Criterion criterion in group.Criteria) {
                    // if the data field is selected, add it to the list
                    if (criterion.IsSelected) {
                        selectedDataFields.Add(criterion.DataField);
                    }
                }
            }

            return selectedDataFields;
        }

        #endregion Public Methods

        #region Private Methods

        #region New

        /// <summary>
        /// Only employees with the doctor flag are kept. Each becomes an EmployeeEntityWrapper in
        /// the popup list and stays a plain Employee in Providers.
        /// </summary>
        private void FillProviders() {
            List<Employee> employees = NORMETOAdmin.Admin.AppDataCont.getEmployees();

            List<EmployeeEntityWrapper> theEmployees = new List<EmployeeEntityWrapper>();
            List<Employee> theProviders = new List<Employee>();

            if (ValneVo.NotNullOrEmpty(employees)) {
                for (int i = 0; i < employees.Count; i++) {
                    if (employees[i].doctor) {
                        theEmployees.Add(new EmployeeEntityWrapper(employees[i]));
                        theProviders.Add(employees[i]);
                    }
                }

                ValneVo.Sort(ref employees, Employee.CompareEmpid());
                // Providers is ordered by Employee.CompareEmpid, while the wrappers in
                // theEmployees keep the order that getEmployees returned.
                ValneVo.Sort(ref theProviders, Employee.CompareEmpid());
            }

            // A null result from getAllGroups is treated as no groups; each group is appended
            // after the doctor wrappers as a group wrapper.
            List<NORMETOGroupItem> empGroups = new List<NORMETOGroupItem>(EmployeeGroup.getAllGroups(true, true) ?? new List<NORMETOGroupItem>());
            foreach (NORMETOGroupItem group in empGroups) {
                theEmployees.Add(new EmployeeEntityWrapper(group));
            }

            theEmployees.ApplyTo(Employees);
            theProviders.ApplyTo(Providers);
        }

        /// <summary>
        /// A null result from getLocations is treated as empty. The locid -1 entry is added before
        /// sorting, so its position depends on CompareLocid, and SetDefaultSelections takes
        /// whichever entry sorts first.
        /// </summary>
        private void FillLocations() {
            List<NORMETOLocation> theLocations = new List<NORMETOLocation>(
                NORMETOAdmin.Admin.AppDataCont.getLocations(false) ?? new List<NORMETOLocation>()) {
                new NORMETOLocation(-1, "All Locations")
            };
            theLocations.Sort(NORMETOLocation.CompareLocid());

            theLocations.ApplyTo(Locations);
        }

        private void FillTimePeriods() {
            // Enum.GetValues lists every TimePeriod member, ordered by underlying value.
            new List<TimePeriod>((TimePeriod[])Enum.GetValues(typeof(TimePeriod))).ApplyTo(TimePeriods);
        }

        /// <summary>
        /// Builds one Criterion per DataField member, then regroups them into CriteriaGroups by
        /// category. Every new Criterion starts unselected, so callers reapply state afterwards
        /// when selections must survive.
        /// </summary>
        private void BuildCriteria() {
            // create the list of criteria (e.g. DataField.Financial_TotalFramesSold)
            List<Criterion> criteria = new List<Criterion>();
            foreach (DataField field in Enum.GetValues(typeof(DataField)) as DataField[]) {
                Criterion criterion = new Criterion();

                criterion.DataField = field;

                // A member name with exactly two underscore-separated parts gives the category,
                // parsed case-insensitively, and the Name: Financial_TotalFramesSold gives
                // category Financial and Name TotalFramesSold. The prefix must name a
                // DataFieldCategory member or Enum.Parse throws. Names with any other number of
                // parts leave Category at its default and Name null.
                string[] fieldSplit = field.ToString().Split(new char[] { '_' });
                if (fieldSplit.Length == 2) {
                    criterion.Category = (DataFieldCategory)Enum.Parse(typeof(DataFieldCategory), fieldSplit[0].Trim(), ignoreCase: true);
                    criterion.Name = fieldSplit[1].Trim();
                }

                // Reads the first custom attribute on the enum member and splits its Description
                // on ':'. Exactly two parts set Description to the trimmed right side, so 'Label:
                // text' gives 'text'. Each DataField member must carry a DescriptionAttribute as
                // its first attribute, or the indexing or the null cast result throws.
                string[] nameAndDescription = (field.GetType().GetField(field.ToString()).GetCustomAttributes(inherit: false)[0] as DescriptionAttribute).Description.Split(new char[] { ':' });
                if (nameAndDescription.Length == 2) {
                    criterion.Description = nameAndDescription[1].Trim();
                }

                if (CriterionDataDictionary.ContainsKey(field)) {
                    criterion.DisplayName = CriterionDataDictionary[field].Item1;
                    criterion.Hint = CriterionDataDictionary[field].Item2;
                }

                criteria.Add(criterion);
            }

            // go through each category (Demographics, etc.)
            IEnumerable<IGrouping<DataFieldCategory, Criterion>> groupedByCategory = criteria.GroupBy(c => c.Category);
            CriteriaGroups.Clear();
            foreach (IGrouping<DataFieldCategory, Criterion> group in groupedByCategory) {
                // put them into the criteria group (Demographics, etc.)
                CriteriaGroup criteriaGroup = new CriteriaGroup();

                // The group name is the DataFieldCategory member name, such as Financial.
                criteriaGroup.Name = group.Key.ToString();

                // get the criterion for the current category
                foreach (Criterion c in criteria.Where(c => c.Category == group.Key)) {
                    criteriaGroup.Criteria.Add(c);
                }

                CriteriaGroups.Add(criteriaGroup);
            }
        }
        #endregion New

        /// <summary>
        /// Returns true only when every criterion in every group is selected, and also true when
        /// there are no criteria. The break leaves only the inner loop, but once selected is false
        /// nothing sets it back.
        /// </summary>
        private bool CalcIsAllSelected() {
            bool selected = true;

            // go through each criteria group
            foreach (CriteriaGroup group in CriteriaGroups) {
                // go through each criterion
                foreach (Criterion criterion in group.Criteria) {
                    if (!criterion.IsSelected) {
                        selected = false;
                        break;
                    }
                }
            }

            return selected;
        }

        /// <summary>
        /// Resets the popup pickers. The date range defaults to January 1 of the current year
        /// through now. The employee and location pickers default to the first list entries, or to
        /// null when a list is empty.
        /// </summary>
        private void SetDefaultSelections() {
            DateTime now = DateTime.Now;
            DateRangePopupEndDateSelected = now;
            DateRangePopupStartDateSelected = new DateTime(now.Year, 1, 1);

            EmployeePopupEmployeeSelected = Employees.Count > 0 ? Employees[0] : null;
            EmployeePopupLocationSelected = Locations.Count > 0 ? Locations[0] : null;

            LocationPopupLocationSelected = Locations.Count > 0 ? Locations[0] : null;
        }

        #region Interface Members

        /// <summary>
        /// Writes to LocalApplicationData\GarteLix\State\CriteriaViewModel.json, the same path that
        /// LoadState reads. CreateDirectory does nothing if the folder already exists. Any
        /// exception is swallowed.
        /// </summary>
        public void SaveState() {
            try {
                string persistPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "GarteLix",
                    "State",
                    $"{nameof(CriteriaViewModel)}.json");

                // Serializes the same State snapshot that EndAdjustmentMode uses, via
                // Utilities.obj2json.
                string json = Utilities.obj2json(ToState());

                Directory.CreateDirectory(Path.GetDirectoryName(persistPath));
                System.IO.File.WriteAllText(persistPath, json);
            }
            catch { }
        }

        /// <summary>
        /// Reads the file SaveState writes. A missing file, a read error or JSON that fails to
        /// convert throws inside the try and is ignored; a failure before ApplyState leaves current
        /// selections unchanged, and a null State is ignored by ApplyState.
        /// </summary>
        public void LoadState() {
            try {
                string persistPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "GarteLix",
                "State",
                $"{nameof(CriteriaViewModel)}.json");

                string json = System.IO.File.ReadAllText(persistPath);

                State state = Utilities.json2obj<State>(json);
                ApplyState(state);
            }
            catch { }
        }

        /// <summary>
        /// Replaces every selection from the snapshot; anything the snapshot lacks is cleared, not
        /// kept.
        /// </summary>
        private void ApplyState(State state) {
            if (state == null) {
                return;
            }

            DateRangesSelected.Clear();
            if (state.DateRangesSelected != null) {
                foreach (DateTimeStartEnd dateTimeStartEnd in state.DateRangesSelected) {
                    DateRangesSelected.Add(dateTimeStartEnd);
                }
            }

            // go through the criteria groups (Demographics, etc.)
            foreach (CriteriaGroup group in CriteriaGroups) {
                // go through the individual criteria
                foreach (Criterion criterion in group.Criteria) {
                    // State.CriteriaGroups holds the selected DataField values. A criterion is
                    // selected exactly when its field is listed, so a null list deselects every
                    // criterion.
                    if (state.CriteriaGroups != null && state.CriteriaGroups.Contains(criterion.DataField)) {
                        criterion.IsSelected = true;
                    }
                    else {
                        criterion.IsSelected = false;
                    }
                }
            }

            EmployeesSelected.Clear();
            if (state.EmployeesSelected != null) {
                // Each tuple is (empid, locid). Only wrappers with a matching emp are searched, so
                // group wrappers are never restored. A pair whose employee or location is no
                // longer in the lookup lists is dropped without notice.
                foreach (Tuple<int, int> empLocItem in state.EmployeesSelected) {
                    EmployeeEntityWrapper employee = null;
                    foreach (EmployeeEntityWrapper e in Employees) {
                        if (e.emp != null && e.emp.empid == empLocItem.Item1) {
                            employee = e;
                            break;
                        }
                    }

                    NORMETOLocation location = null;
                    foreach (NORMETOLocation l in Locations) {
                        if (l.locid == empLocItem.Item2) {
                            location = l;
                            break;
                        }
                    }

                    if (employee != null && location != null) {
                        employee.loc = location;
                        EmployeesSelected.Add(employee);
                    }
                }
            }

            LocationsSelected.Clear();
            if (state.LocationsSelected != null) {
                // Locations are restored by locid against the current Locations list; ids no
                // longer present are skipped.
                foreach (int locid in state.LocationsSelected) {
                    NORMETOLocation location = null;
                    foreach (NORMETOLocation l in Locations) {
                        if (l.locid == locid) {
                            location = l;
                            break;
                        }
                    }

                    if (location != null) {
                        LocationsSelected.Add(location);
                    }
                }
            }

            TimePeriodSelected = state.TimePeriodSelected;
        }

        /// <summary>
        /// Captures selections by id and value so they can be reapplied after the lookup lists and
        /// criteria are rebuilt.
        /// </summary>
        private State ToState() {
            State state = new State();

            foreach (DateTimeStartEnd dateTimeStartEnd in DateRangesSelected) {
                // Stores the Clone results rather than the live entries.
                state.DateRangesSelected.Add((DateTimeStartEnd)dateTimeStartEnd.Clone());
            }

            foreach (CriteriaGroup group in CriteriaGroups) {
                foreach (Criterion criterion in group.Criteria) {
                    if (criterion.IsSelected) {
                        state.CriteriaGroups.Add(criterion.DataField);
                    }
                }
            }

            foreach (EmployeeEntityWrapper employee in EmployeesSelected) {
                // Group wrappers have no emp and are not captured, so they are not persisted or
                // kept across EndAdjustmentMode.
                if (employee.emp == null) {
                    continue;
                }

                // Stored as (empid, locid), the pair that ApplyState looks up again.
                state.EmployeesSelected.Add(Tuple.Create(employee.emp.empid, employee.loc.locid));
            }

            foreach (NORMETOLocation location in LocationsSelected) {
                state.LocationsSelected.Add(location.locid);
            }

            state.TimePeriodSelected = TimePeriodSelected;

            return state;
        }

        /// <summary>
        /// Snapshot of the selections as ids and values, serialized to JSON by SaveState. The lists
        /// start empty so ToState can add to them directly. Deserialized lists may be null, which
        /// ApplyState checks.
        /// </summary>
        public class State {
            /// <summary>
            /// Holds the selected DataField values.
            /// </summary>
            public List<DataField> CriteriaGroups { get; set; } = new List<DataField>();

            public List<DateTimeStartEnd> DateRangesSelected { get; set; } = new List<DateTimeStartEnd>();

            /// <summary>
            /// Each item is (empid, locid).
            /// </summary>
            public List<Tuple<int, int>> EmployeesSelected { get; set; } = new List<Tuple<int, int>>();

            public List<int> LocationsSelected { get; set; } = new List<int>();

            public TimePeriod TimePeriodSelected { get; set; }
        }

        #endregion Interface Members

        #endregion Private Methods
    }
}
