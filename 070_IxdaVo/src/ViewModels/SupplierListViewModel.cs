/*
 * Edits the suppliers of one SupplierType. The constructor reads names and ids from
 * NORMETOAdmin.Admin into Suppliers. Filter then copies the matching ones into SuppliersFiltered
 * and must be re-run after Suppliers or FilterText changes. Edits are tracked per item through
 * IsModified. Deleting a saved supplier only flags it, and SaveAllSuppliersCommand later deletes
 * flagged items, saves modified ones and closes. A supplier's details load on its first selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using normeto.opti.utilities;
using NORMETO_WPF_UI;
using NORMETO_WPF_UI.Method_Classes;
using NORMETO_WPF_UI.ViewModels;
using normeto.libs;
using static normeto.libs.NORMETOAdmin;
using normeto.libs.Inventory;

namespace IxdaVo.ViewModels
{
    public class SupplierListViewModel : ViewModelBase
    {
        private bool _isSupplierViewEnabled;
        private SupplierViewModel _supplierSelected;
        private SupplierType _supplierType;
        private string _filterText;
        private string _title;

        /// <summary>
        /// Master list, which keeps deleted-flagged items until the save command runs.
        /// </summary>
        public ObservableCollection<SupplierViewModel> Suppliers { get; } = new ObservableCollection<SupplierViewModel>();
        public ObservableCollection<SupplierViewModel> SuppliersFiltered { get; } = new ObservableCollection<SupplierViewModel>();

        /// <summary>
        /// Flags are cleared after filling so the list starts with no pending changes and closing
        /// does not ask to discard anything.
        /// </summary>
        public SupplierListViewModel(SupplierType supplierType)
        {
            _supplierType = supplierType;
            FillInitialSuppliers(_supplierType);
            CalcDependentProperties();
            ClearIsModified();
            Filter();
        }

        public Action CloseAction { get; set; }

        public bool IsSupplierViewEnabled
        {
            get { return _isSupplierViewEnabled; }
            private set { SetField(ref _isSupplierViewEnabled, value); }
        }

        public SupplierViewModel SupplierSelected
        {
            get { return _supplierSelected; }
            set { SetField(ref _supplierSelected, value); }
        }
        public SupplierType SupplierType
        {
            get { return _supplierType; }
            private set { SetField(ref _supplierType, value); }
        }

        public string FilterText
        {
            get { return _filterText; }
            set { SetField(ref _filterText, value); }
        }
        public string Title
        {
            get { return _title; }
            private set { SetField(ref _title, value); }
        }

        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    // With unsaved changes the user must confirm; only a result of 1 from the box
                    // goes on to close.
                    if (GetIsModified())
                    {
                        int result = CustomMessageBox.ShowBox("Unsaved Changes",
                        "There are changes that will be lost without saving. Are you sure you want to continue and close this window?",
                        new string[] { "Yes", "No" }, 2);

                        if (result != 1) { return; }

                        CloseAction?.Invoke();
                    }
                    else
                    { CloseAction?.Invoke(); }
                });
            }
        }
        public ICommand NewSupplierCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {

                    // The new supplier is marked new and modified, so it is saved later, or simply
                    // dropped if deleted before saving.
                    SupplierViewModel svm = new SupplierViewModel()
                    {
                        IsModified = true,
                        IsNew = true,
                        SupplierType = SupplierType
                    };

                    // Clearing FilterText refilters through OnPropertyChanged so the blank new
                    // entry is not hidden. Filter runs again after the insert so the entry shows
                    // at the top, selected.
                    SupplierSelected = null;
                    FilterText = null;
                    Suppliers.Insert(0, svm);
                    SupplierSelected = svm;
                    Filter();

                });
            }
        }
        public ICommand DeleteSelectedSupplierCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    if (SupplierSelected != null)
                    {
                        // An unsaved supplier is removed outright. A saved one is only flagged and
                        // stays in the list until SaveAllSuppliersCommand deletes it.
                        if (SupplierSelected.IsNew)
                        {
                            Suppliers.Remove(SupplierSelected);
                            SupplierSelected = null;
                            Filter();
                        }
                        else
                        {
                            SupplierSelected.IsDeleted = true;
                        }
                    }
                });
            }
        }
        public ICommand SaveAllSuppliersCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    // IsDeleted takes precedence over IsModified, and a deleted new supplier is
                    // skipped without any call. The window closes after the loop, whatever was
                    // saved.
                    foreach (var svm in Suppliers)
                    {
                        if (svm.IsDeleted)
                        {
                            if (!svm.IsNew)
                            {
                                svm.Delete();
                            }
                        }
                        else if (svm.IsModified)
                        {
                            svm.Save();
                        }
                    }

                    CloseAction?.Invoke();
                });
            }
        }
        public ICommand PrintShippingLabelCommand
        {
            get
            {
                return new RelayCommand((parameter) =>
                {
                    var svm = parameter as SupplierViewModel;
                    if (svm != null)
                    {
                        // The printer name comes from the Label_Printer INI setting and the
                        // preview choice from Admin. A parameter that is not a SupplierViewModel
                        // does nothing.
                        InventoryPrinter.PrintSupplierLabel(svm.ToSupplier(), IniSettings.GetIniValue<string>(IniSettings.Settings.Label_Printer, null, null), Admin.getPrintPreview());
                    }
                });
            }
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            if (!IsChangeProcessingEnabled) { return; }

            if (propertyName == nameof(SupplierSelected))
            {
                // Details load lazily on the first selection of each supplier.
                if (SupplierSelected != null && !SupplierSelected.IsLoaded)
                {
                    SupplierSelected.Load();
                }
            }
            CalcDependentProperties();
            // Any change recomputes IsSupplierViewEnabled and Title; only FilterText refilters.
            if (propertyName == nameof(FilterText))
            {
                Filter();
            }

            base.OnPropertyChanged(propertyName);
        }
        protected override void CalcDependentProperties()
        {
            IsSupplierViewEnabled = (SupplierSelected != null);

            switch (SupplierType)
            {
                case SupplierType.Lab: { Title = "Labs"; break; }
                case SupplierType.Manufacturer: { Title = "Manufacturers"; break; }
                case SupplierType.Vendor: { Title = "Vendors"; break; }
                default: { Title = "Suppliers"; break; }
            }
        }
        /// <summary>
        /// Uses a case-insensitive substring match on Name or AccountNumber: filter "ab" keeps a
        /// supplier named "Labco" because "LABCO" contains "AB". A blank filter shows every
        /// supplier.
        /// </summary>
        private void Filter()
        {
            // Preserve SupplierSelected through the filter by storing it in a temp variable
            SupplierViewModel selected = SupplierSelected;
            if (string.IsNullOrWhiteSpace(_filterText))
            {
                Suppliers.ApplyTo(SuppliersFiltered);
            }
            else
            {
                SuppliersFiltered.Clear();
                string filter = _filterText.ToUpperInvariant();
                for (int i = 0; i < Suppliers.Count; i++)
                {
                    SupplierViewModel svm = Suppliers[i];
                    if ((svm.Name != null &&
                        svm.Name.ToUpperInvariant().Contains(filter)) ||
                        (svm.AccountNumber != null &&
                        svm.AccountNumber.ToUpperInvariant().Contains(filter))
                        )
                    {
                        SuppliersFiltered.Add(svm);
                    }
                }
            }

            // Rebuilding SuppliersFiltered can make a bound list drop its selection, so the
            // earlier selection is reassigned when it is still visible; when it was filtered out,
            // nothing is reassigned.
            if (SuppliersFiltered.Contains(selected))
            { SupplierSelected = selected; }
        }
        public void ClearIsModified()
        {
            foreach (var vm in Suppliers)
            { vm.IsModified = false; }
        }
        /// <summary>
        /// Stops at the first modified supplier; an empty list returns false.
        /// </summary>
        public bool GetIsModified()
        {
            foreach (var vm in Suppliers)
            {
                if (vm.IsModified)
                { return true; }
            }
            return false;
        }
        /// <summary>
        /// Selects the first supplier whose name matches ignoring case and reports whether one was
        /// found; a null or empty name or no match returns false. Filter is not applied, so the
        /// match may be hidden by the current filter.
        /// </summary>
        public bool SelectByName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                foreach (var vm in Suppliers)
                {
                    if (string.Equals(vm.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        SupplierSelected = vm;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Each returned string is read as XML, with the name taken from tag "a" and the id from
        /// tag "b". A type with no branch here, or a null list, leaves Suppliers empty.
        /// </summary>
        private void FillInitialSuppliers(SupplierType supplierType)
        {
            string[] supplierStrings = null;

            Suppliers.Clear();
            switch (supplierType)
            {
                case SupplierType.Lab: { supplierStrings = Admin.getLabs(); break; }
                case SupplierType.Manufacturer: { supplierStrings = Admin.getManufacturers(); break; }
                case SupplierType.Vendor: { supplierStrings = Admin.getVens(); break; }
            }

            if (supplierStrings != null)
            {
                foreach (var suppString in supplierStrings)
                {
                    var supplier = new SupplierViewModel()
                    {
                        Name = CNIcomponent.getStrFromXML(suppString, "a"),
                        SupplierId = CNIcomponent.getIntFromXML(suppString, "b"),
                        SupplierType = supplierType
                    };

                    Suppliers.Add(supplier);
                }
            }
        }
    }
}
