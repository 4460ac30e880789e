using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using NORMETO_WPF_UI;
using NORMETO_WPF_UI.Method_Classes;
using NORMETO_WPF_UI.ViewModels;

namespace ZendeNo.ViewModels
{
	/// <summary>
	/// A named group of criteria. IsAllSelected is kept in step with the IsSelected value of every
	/// criterion.
	/// </summary>
	public class CriteriaGroup : ViewModelBase
	{
		public ObservableCollection<Criterion> Criteria { get; } = new ObservableCollection<Criterion>();

		bool _isAllSelected = false;
		string  _name;

		bool _isExpanded = true;

		//***********************************************************************

		public CriteriaGroup()
		{
			// Subscribing here means criteria added at any later time are also tracked.
			Criteria.CollectionChanged += Criteria_CollectionChanged;
		}

		//***********************************************************************

		public bool IsAllSelected
		{
			get => _isAllSelected;
			// Private: the value is only ever derived from the criteria.
			private set => SetField(ref _isAllSelected, value);
		}

		public bool IsExpanded
		{
			get => _isExpanded;
			set => SetField(ref _isExpanded, value);
		}

		public string Name
		{
			get => _name;
			set => SetField(ref _name, value);
		}

		//***********************************************************************

		public override string ToString()
		{
			return _name ?? string.Empty;
		}

		//***********************************************************************

		// Determine whether all of the criteria are selected.
		bool CalcIsAllSelected()
		{
			// An empty group counts as all selected.
			bool retVal = true;

			foreach (var criterion in Criteria) {
				if (!criterion.IsSelected) {
					retVal = false;
					break;
				}
			}

			return retVal;
		}

		//***********************************************************************

		public ICommand SetSelectionCommand
		{
			get => new RelayCommand((parameter) => {
				// Stops Criterion_PropertyChanged from recalculating once per criterion; the
				// result is worked out once afterwards.
				IsChangeProcessingEnabled = false; // Need to suspend so we update properties below while in the foreach.
				// A parameter that is not a bool changes nothing, but IsAllSelected is still
				// recalculated.
				if (parameter is bool) {
					bool isSelected = (bool)parameter;

					// Set all of the children to be selected or unselected depending on the input parameter.
					foreach (var criterion in Criteria) {
						criterion.IsSelected = isSelected;
					}
				}
				IsChangeProcessingEnabled = true;

				IsAllSelected = CalcIsAllSelected();
			});
		}

		public ICommand ToggleSelectionCommand
		{
			get => new RelayCommand((parameter) => {
				IsChangeProcessingEnabled = false; // Need to suspend so we update the IsSelected property below while in the foreach.

				// The parameter is the current state to invert: true deselects everything. Without
				// a parameter, a fully selected group is cleared, and anything else selects all.
				bool isSelected;
				// Inverse the existing selection either based on the parameter or the value calculated.
				if (parameter is bool) {
					bool b = (bool)parameter;
					isSelected = b;
				}
				else {
					isSelected = CalcIsAllSelected();
				}

				foreach (var criterion in Criteria) {
					criterion.IsSelected = !isSelected;
				}
				// Set directly before processing is turned back on, because the handler is
				// ignoring changes at this point.
				IsAllSelected = !isSelected;

				IsChangeProcessingEnabled = true;
			});
		}

		//***********************************************************************
		// Events handlers

		void Criteria_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Removed criteria are unhooked so they no longer update this group.
			if (e.OldItems != null) {
				foreach (Criterion item in e.OldItems) {
					item.PropertyChanged -= Criterion_PropertyChanged;
				}
			}

			if (e.NewItems != null) {
				foreach (Criterion item in e.NewItems) {
					item.PropertyChanged += Criterion_PropertyChanged;
				}
			}
		}

		void Criterion_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!IsChangeProcessingEnabled) return;

			if (e.PropertyName == nameof(Criterion.IsSelected)) {
				// Update and notify.
				IsAllSelected = CalcIsAllSelected();
				OnPropertyChanged(nameof(IsAllSelected));
			}
		}

		//***********************************************************************

	}
}
