/*
 * Lets the user search billing codes and pick one. The constructor fetches all billings once,
 * sorts them, keeps the raw array for GetBilling, and wraps each one in a BillingViewModel in
 * Billings. BillingsFiltered is the list the view shows. Filter rebuilds it whenever FilterText or
 * FilterType changes, using case-insensitive substring matches, and re-selects the prior selection
 * if it survives. Changing the selection recomputes DurationDisplayed. The view supplies
 * SelectedAction and CloseAction, and the commands call them.
 */
using NORMETO_WPF_UI.Method_Classes;
using NORMETO_WPF_UI.ViewModels;
using normeto.libs;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace IxraRio.ViewModels {
	public class BillCodeSearchViewModel : ViewModelBase {
		private BillingViewModel _billingSelected;
		private string _durationDisplayed;
		private string _filterText;
		private SearchFilterType _filterType;
		/// <summary>
		/// Holds the raw billings for GetBilling. It is an empty array when the fetch returned
		/// null.
		/// </summary>
		private Billing[] cachedDatabaseBillings;


		/// <summary>
		/// Each Description becomes the label FillFilterTypes shows for that member.
		/// </summary>
		public enum SearchFilterType {
			[Description("All")]
			All,
			[Description("Billing Codes")]
			BillingCodes,
			[Description("Description")]
			Description,
			[Description("Procedure Codes")]
			ProcedureCodes
		}


		public ObservableCollection<BillingViewModel> Billings { get; } = new ObservableCollection<BillingViewModel>();
		public ObservableCollection<BillingViewModel> BillingsFiltered { get; } = new ObservableCollection<BillingViewModel>();
		public ObservableCollection<BindableSearchFilterType> FilterTypes { get; } = new ObservableCollection<BindableSearchFilterType>();


		public BillCodeSearchViewModel() {
			// Fill //
			FillBillings();
			FillFilterTypes();

			// Calc //
			CalcDependentProperties();
			Filter();
		}

		public Action SelectedAction { get; set; }
		public BillingViewModel BillingSelected { get { return _billingSelected; } set { SetField(ref _billingSelected, value); } }
		public Action CloseAction { get; set; }
		public string DurationDisplayed { get { return _durationDisplayed; } private set { SetField(ref _durationDisplayed, value); } }
		public string FilterText { get { return _filterText; } set { SetField(ref _filterText, value); } }
		public SearchFilterType FilterType { get { return _filterType; } set { SetField(ref _filterType, value); } }

		public ICommand CloseCommand => new RelayCommand(parameter => {
			CloseAction?.Invoke();
		});

		public ICommand SelectedCommand => new RelayCommand(parameter => {
			SelectedAction?.Invoke();
		});


		/// <summary>
		/// Linear search using ordinal equality. A null or empty id, or no match, returns null.
		/// </summary>
		public Billing GetBilling(string billId) {
			if (cachedDatabaseBillings != null && !string.IsNullOrEmpty(billId)) {
				for (int i = 0; i < cachedDatabaseBillings.Length; i++) {
					if (string.Equals(cachedDatabaseBillings[i].billid, billId)) {
						return cachedDatabaseBillings[i];
					}
				}
			}
			return null;
		}

		protected override void OnPropertyChanged(string propertyName) {
			if (IsChangeProcessingEnabled) {
				base.OnPropertyChanged(propertyName);
			} else {
				return;
			}

			if (propertyName == nameof(BillingSelected)) {
				CalcDependentProperties();
			}

			// Text and filter-type changes re-run the filter, while selection changes only update
			// the duration text.
			if (propertyName == nameof(FilterText) || propertyName == nameof(FilterType)) {
				Filter();
			}
		}

		protected override void CalcDependentProperties() {
			if (BillingSelected != null) {
				// A duration of 30 gives "30 Minutes".
				DurationDisplayed = BillingSelected.Duration.ToString() + " Minutes";
			} else {
				DurationDisplayed = string.Empty;
			}
		}


		private void FillBillings() {
			cachedDatabaseBillings = NORMETOAdmin.Admin.getBills(false);
			if (cachedDatabaseBillings == null) {
				cachedDatabaseBillings = new Billing[0];
			} else {
				// Sorting happens before wrapping, so Billings follows the order returned by
				// sortBilling.
				cachedDatabaseBillings = NORMETOAdmin.Admin.sortBilling(cachedDatabaseBillings);
			}
			Billings.Clear();
			for (int i = 0; i < cachedDatabaseBillings.Length; i++) {
				Billings.Add(new BillingViewModel(cachedDatabaseBillings[i]));
			}
		}

		private void FillFilterTypes() {
			SearchFilterType[] enumTypes = Enum.GetValues(typeof(SearchFilterType)) as SearchFilterType[];

			FilterTypes.Clear();

			foreach (SearchFilterType enumType in enumTypes) {
				// Reads each enum field's first custom attribute as its Description. Every member
				// must carry one first, or the cast yields null and the next line throws.
				DescriptionAttribute enumTypeDescription = enumType.GetType().GetField(enumType.ToString()).GetCustomAttributes(false)[0] as DescriptionAttribute;

				FilterTypes.Add(new BindableSearchFilterType {
					Description = enumTypeDescription.Description,
					Value = enumType
				});
			}
		}

		private void Filter() {
			// Cache Selected Billing //
			BillingViewModel billingSelected = BillingSelected;

			if (string.IsNullOrWhiteSpace(_filterText)) {
				// Blank text shows every billing whatever FilterType is.
				Billings.ApplyTo(BillingsFiltered);
			} else {
				BillingsFiltered.Clear();

				// Both the search text and the fields are upper-cased, so "abc" matches the code
				// "XABC1".
				string searchText = _filterText.ToUpperInvariant();

				switch (FilterType) {
					case SearchFilterType.All:
						for (int i = 0; i < Billings.Count; i++) {
							BillingViewModel billingViewModel = Billings[i];
							if (
								(!string.IsNullOrEmpty(billingViewModel.Code) && billingViewModel.Code.ToUpperInvariant().Contains(searchText)) ||
								(!string.IsNullOrEmpty(billingViewModel.ProcedureCode) && billingViewModel.ProcedureCode.ToUpperInvariant().Contains(searchText)) ||
								(!string.IsNullOrEmpty(billingViewModel.Description) && billingViewModel.Description.ToUpperInvariant().Contains(searchText)) ||
								(billingViewModel.Duration.ToString().ToUpperInvariant().Contains(searchText))
							) {
								BillingsFiltered.Add(billingViewModel);
							}
						}
						break;
					case SearchFilterType.BillingCodes:
						for (int i = 0; i < Billings.Count; i++) {
							BillingViewModel billingViewModel = Billings[i];
							if (!string.IsNullOrEmpty(billingViewModel.Code) && billingViewModel.Code.ToUpperInvariant().Contains(searchText)) {
								BillingsFiltered.Add(billingViewModel);
							}
						}
						break;
					case SearchFilterType.Description:
						for (int i = 0; i < Billings.Count; i++) {
							BillingViewModel billingViewModel = Billings[i];
							if (!string.IsNullOrEmpty(billingViewModel.Description) && billingViewModel.Description.ToUpperInvariant().Contains(searchText)) {
								BillingsFiltered.Add(billingViewModel);
							}
						}
						break;
					case SearchFilterType.ProcedureCodes:
						for (int i = 0; i < Billings.Count; i++) {
							BillingViewModel billingViewModel = Billings[i];
							if (!string.IsNullOrEmpty(billingViewModel.ProcedureCode) && billingViewModel.ProcedureCode.ToUpperInvariant().Contains(searchText)) {
								BillingsFiltered.Add(billingViewModel);
							}
						}
						break;
				}
			}

			// Restore Selected Billing // - THIS IS NEEDED BECAUSE SETTING A NEW OBJECT IN THE LIST PROPERTY CLEARS THE SELECTED
			if (BillingsFiltered.Contains(billingSelected)) {
				BillingSelected = billingSelected;
			}
		}


		/// <summary>
		/// Pairs a display label with its enum value so FilterTypes can be bound to a selector.
		/// </summary>
		public class BindableSearchFilterType {
			public string Description { get; set; }
			public SearchFilterType Value { get; set; }
		}
	}
}
