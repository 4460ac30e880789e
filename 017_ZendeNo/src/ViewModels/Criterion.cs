/*
 * Holds one selectable report field for the criteria screen: its DataField, category, names,
 * description, hint and selection flag. Each setter goes through SetField so the view is notified.
 * CriteriaViewModel fills it in BuildCriteria and reads and writes IsSelected.
 */
using NORMETO_WPF_UI.ViewModels;

namespace ZendeNo.ViewModels {
    public class Criterion : ViewModelBase {
        #region Private Members

        private DataFieldCategory _category;
        private DataField _dataField;
        private string _description;
        private string _displayName;
        private string _hint;
        private bool _isSelected;
        private string _name;
        #endregion Private Members

        #region Public Properties
        public DataFieldCategory Category {
            get => _category;
            set => SetField(ref _category, value, nameof(Category));
        }
        public DataField DataField {
            get => _dataField;
            set => SetField(ref _dataField, value, nameof(DataField));
        }
        public string Description {
            get => _description;
            set => SetField(ref _description, value, nameof(Description));
        }
        public string DisplayName {
            get => _displayName;
            set => SetField(ref _displayName, value, nameof(DisplayName));
        }
        public string Hint {
            get => _hint;
            set => SetField(ref _hint, value, nameof(Hint));
        }
        public bool IsSelected {
            get => _isSelected;
            set => SetField(ref _isSelected, value, nameof(IsSelected));
        }
        public string Name {
            get => _name;
            set => SetField(ref _name, value, nameof(Name));
        }
        #endregion Public Properties

        /// <summary>
        /// Shows the category and display name, falling back to Name when DisplayName is null, as
        /// in Financial | Total frames sold.
        /// </summary>
        public override string ToString() {
            return _category.ToString() + " | " + (_displayName ?? _name);
        }
    }
}
