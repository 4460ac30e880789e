/*
 * Drives a catalog search built from cascading criteria fields. UpdateSearchFields creates one
 * SearchField per entry of the catalog's display list and subscribes to each, and
 * SearchField_PropertyChanged reacts as the user works. Opening a drop-down loads that field's
 * choices. In browse mode, choosing a value resets the fields after it, queues loading of the next
 * one on the dispatcher and runs RunSearch once every field has a value. In add mode choices load
 * only on drop-down open, with a blank first entry. FilterCommand pre-fills the series or
 * manufacturer field from a catalog list read at construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using NORMETO_WPF_UI;
using NORMETO_WPF_UI.Method_Classes;
using NORMETO_WPF_UI.ViewModels;
using normeto.libs;
using static normeto.libs.NORMETOAdmin;

namespace IxdaVo.ViewModels
{
    public class SearchContactCatalogViewModel : ViewModelBase
    {
        private string _title = string.Empty;
        private searchEventArgs.eyeType _eyeType;
        private string _filterText;
        private CLProduct.displayType _lensType;
        private searchEventArgs.mode _mode;
        private CLProduct.ProductType _productCatalog;
        /// <summary>
        /// Catalog link list read once by the constructor and used only by FilterCommand for text
        /// matching.
        /// </summary>
        private CLLink[] preloadedCatalog;

        public ObservableCollection<SearchField> SearchFields { get; } = new ObservableCollection<SearchField>();
        public ObservableCollection<SearchResult> SearchResults { get; } = new ObservableCollection<SearchResult>();

        public SearchContactCatalogViewModel()
        {
            // This runs before the parameterized constructor assigns _productCatalog, so the
            // lookup uses the field's value at this point.
            preloadedCatalog = Admin.getCLLink(_productCatalog, null);
        }
        public SearchContactCatalogViewModel(CLProduct.ProductType productCatalog, searchEventArgs.eyeType eyeType = searchEventArgs.eyeType.BOTH, searchEventArgs.mode mode = searchEventArgs.mode.browse) : this()
        {
            // Backing fields are set directly, so no change handling runs; field building and the
            // title are then done explicitly.
            _eyeType = eyeType;
            _mode = mode;
            _productCatalog = productCatalog;
            UpdateSearchFields();
            CalcDependentProperties();
        }
        public Action CloseAction { get; set; }
        

        public searchEventArgs.eyeType EyeType
        {
            get { return _eyeType; }
            set { SetField(ref _eyeType, value); }
        }
        public string FilterText
        {
            get { return _filterText; }
            set { SetField(ref _filterText, value); }
        }
        public CLProduct.displayType LensType
        {
            get { return _lensType; }
            set { SetField(ref _lensType, value); }
        }
        public searchEventArgs.mode Mode
        {
            get { return _mode; }
            set { SetField(ref _mode, value); }
        }
        public CLProduct.ProductType ProductCatalog
        {
            get { return _productCatalog; }
            set { SetField(ref _productCatalog, value); }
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
                // Each getter call returns a new RelayCommand; CloseAction is set by the owner and
                // nothing happens if it is unset.
                return new RelayCommand((parameter) => { CloseAction?.Invoke(); });
            }
        }
        public ICommand SearchCommand
        {
            get
            {
                return new RelayCommand((parameter) => { RunSearch(); });
            }
        } 
        public ICommand FilterCommand
        {
            get
            {
                return new RelayCommand((parameter) => {

                    // The filter is lowercased once; a null or empty filter leaves the fields
                    // untouched.
                    string filterText = _filterText?.ToLowerInvariant();
                    if (string.IsNullOrEmpty(filterText))
                    { return; }

                    List<string> manufacturers = new List<string>();
                    List<string> seriesList = new List<string>();

                    // Filter by Manufacturer and Series
                    foreach (CLLink pl in preloadedCatalog)
                    {
                        if (pl.man.ToLower().Contains(filterText) && !manufacturers.Contains(pl.man))
                        { manufacturers.Add(pl.man); }

                        if (pl.series.ToLower().Contains(filterText) && !seriesList.Contains(pl.series))
                        { seriesList.Add(pl.series); if (!manufacturers.Contains(pl.man)) { manufacturers.Add(pl.man); } }

                    }

                    // With no manufacturer or series match, the fields are left as they were and
                    // only a message is shown.
                    if (manufacturers.Count == 0)
                    { MessageBox.Show("None Found: Filter by Manufacturer or Series"); return; }
                    SearchField sf = null;

                    // Rebuilding discards the current field selections before the matched values
                    // are loaded.
                    UpdateSearchFields();

                    // Series matches take priority over manufacturers; First needs the current
                    // display list to contain the chosen field.
                    if (seriesList.Count > 0)
                    {

                        sf = SearchFields.First(@field => @field.Field == CLProduct.listvals.SERIES);
                        // Passing definedValues skips the catalog lookup. IsValuesLoaded is set
                        // once a value is added, so opening the drop-down later does not reload
                        // it.
                        AddSearchFieldValues(sf, null, seriesList);
                    }
                    else
                    {
                        // Autofill manufacturers
                        sf = SearchFields.First(@field => @field.Field == CLProduct.listvals.MAN);
                        AddSearchFieldValues(sf, null, manufacturers);
                    }

                    // A single match is selected directly, which raises the field's Value change
                    // and enters SearchField_PropertyChanged. In add mode the blank entry makes
                    // the count at least two.
                    if (sf != null && sf.Values.Count == 1)
                    {
                        sf.Value = sf.Values[0];
                    }
                });
            }
        }

        /// <summary>
        /// Every handled change recomputes the title. Mode, ProductCatalog or LensType also rebuild
        /// the fields, and any change other than the two collections empties the results. The
        /// nested call for SearchResults passes that test, so it does not recurse again.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            if (!IsChangeProcessingEnabled) { return; }

            CalcDependentProperties();

            if (propertyName == nameof(Mode) ||
                        propertyName == nameof(ProductCatalog) ||
                        propertyName == nameof(LensType))
            {
                UpdateSearchFields();
            }

            if (propertyName != nameof(SearchFields) &&
                propertyName != nameof(SearchResults))
            {
                SearchResults.Clear();
                OnPropertyChanged(nameof(SearchResults));
            }

            base.OnPropertyChanged(propertyName);
        }
        /// <summary>
        /// Unlisted catalogs fall back to "Search Catalog".
        /// </summary>
        protected override void CalcDependentProperties()
        {
            // Calc Title
            switch (ProductCatalog)
            {
                case CLProduct.ProductType.ABB: { Title = "Search ABB Catalog"; break; }
                case CLProduct.ProductType.ODG: { Title = "Search ODG Catalog"; break; }
                case CLProduct.ProductType.OGP: { Title = "Search OOGP Catalog"; break; }
                case CLProduct.ProductType.WIS: { Title = "Search WVA Catalog"; break; }
                case CLProduct.ProductType.DIV: { Title = "Search Diversified Ophthalmics Catalog"; break; }
                case CLProduct.ProductType.EDR: { Title = "Search E-DR Catalog"; break; }
                case CLProduct.ProductType.CLX: { Title = "Search CLX Catalog"; break; }
                default: { Title = "Search Catalog"; break; }
            }

        }

        /// <summary>
        /// Replaces all fields with a fresh set for the current Mode, ProductCatalog and LensType.
        /// </summary>
        private void UpdateSearchFields()
        {
            //Local method
            void ClearSearchFields()
            {
                // Handlers are detached before clearing so discarded fields no longer call back
                // into this view model.
                for (int i = 0; i < SearchFields.Count; i++)
                { SearchFields[i].PropertyChanged -= SearchField_PropertyChanged; }

                SearchFields.Clear();
            }

            CLProduct.listvals[] displays;

            // Fields for add catalog items
            if (Mode == searchEventArgs.mode.add)
            { displays = CLProduct.getDisplayList(ProductCatalog, CLProduct.displayType.all); }
            else // Fields for browse catalog items
            { displays = CLProduct.getDisplayList(ProductCatalog, LensType); }
            ClearSearchFields();


            // A null display list leaves no fields at all.
            if (displays != null)
            {
                foreach (var d in displays)
                {
                    SearchField searchField = new SearchField(d);
                    searchField.PropertyChanged += SearchField_PropertyChanged;
                    SearchFields.Add(searchField);
                }
            }
        }
        private void UpdateSearchFieldValues(SearchField searchField)
        {
            if (Mode == searchEventArgs.mode.add)
            {
                // Add mode loads lazily, only the first time the drop-down opens, filtered by
                // whatever values the other fields already hold.
                if (searchField.IsValuesDropDownOpen && !searchField.IsValuesLoaded)
                { AddSearchFieldValues(searchField, GetProductFromSearchFields()); }
            }
            else if (Mode == searchEventArgs.mode.browse)
            {
                // Fill this field's values once every field above it has a value
                if (!searchField.IsValuesLoaded)
                {
                    // Browse mode requires every earlier field to be loaded and to hold a
                    // non-blank value; a DESC field is exempt from the loaded test but must still
                    // have text. For a fourth field after MAN, SERIES and DESC, loading happens
                    // only once MAN and SERIES are chosen and DESC has text.
                    int index = SearchFields.IndexOf(searchField);

                    bool dependencyCheck = true;
                    for (int i = 0; i < index; i++)
                    {
                        if (
                            (    // We can't register a change or drop down open event for Text Fields, just load
                                !SearchFields[i].IsValuesLoaded &&
                                SearchFields[i].Field != CLProduct.listvals.DESC
                            )
                        )
                        {
                            dependencyCheck = false; break;
                        }
                        else if (
                            string.IsNullOrWhiteSpace(SearchFields[i].Value)
                        )
                        {
                            dependencyCheck = false; break;
                        }
                    }

                    if (dependencyCheck)
                    { AddSearchFieldValues(searchField, GetProductFromSearchFields()); }

                    // Auto Fill if only 1 possible value
                    if (searchField.Values.Count == 1)
                    {
                        searchField.Value = searchField.Values[0];
                    }
                }
            }
        }

        /// <summary>
        /// Appends choices to searchField.Values without clearing them first and returns whether
        /// any were added; DESC fields and a null field get nothing.
        /// </summary>
        private bool AddSearchFieldValues(SearchField searchField, CLProduct otherFieldValues = null, IEnumerable<string> definedValues = null)
        {
            bool valuesAdded = false;

            if (searchField == null || searchField.Field == CLProduct.listvals.DESC)
            { return valuesAdded; }
            else
            {
                IEnumerable<string> values = null;
                if (definedValues != null)
                {
                    values = definedValues;

                }
                else
                {
                    // Without definedValues, the choices come from the catalog, narrowed by
                    // otherFieldValues.
                    values = Admin.getCLDropDown(ProductCatalog, otherFieldValues, searchField.Field);
                }

                if (values != null)
                {
                    // Add blank for Add mode
                    if (Mode == searchEventArgs.mode.add)
                    {
                        // Add mode puts a blank entry first so a field can be left unset.
                        searchField.Values.Add(string.Empty);
                    }
                    // Add the Actual values
                    foreach (string value in values)
                    {
                        searchField.Values.Add(value);
                        valuesAdded = true;
                    }
                }

                // An empty result leaves IsValuesLoaded false, so a later drop-down open or value
                // change tries again.
                if (valuesAdded) { searchField.IsValuesLoaded = true; }
            }
            return valuesAdded;
        }
        /// <summary>
        /// Builds the query product from every field with a non-blank value. Browse mode also sets
        /// STYPE from LensType; add mode does not.
        /// </summary>
        private CLProduct GetProductFromSearchFields()
        {
            CLProduct clProduct = new CLProduct();
            foreach (SearchField searchField in SearchFields)
            {
                if (!string.IsNullOrWhiteSpace(searchField.Value))
                {
                    clProduct.setVal(searchField.Field, searchField.Value);
                }

            }

            if (Mode == searchEventArgs.mode.browse)
            {
                clProduct.setVal(CLProduct.listvals.STYPE, CLProduct.GetSTypeCode(LensType));
            }
            return clProduct;
        }
        /// <summary>
        /// Replaces the results with a fresh query. Raising the SearchResults change goes through
        /// OnPropertyChanged, which does not clear the collection for that name.
        /// </summary>
        private void RunSearch()
        {
            CLProduct[] cLProducts = Admin.getCLProduct(ProductCatalog, GetProductFromSearchFields());
            SearchResults.Clear();

            if (cLProducts != null)
            {
                foreach (CLProduct clProduct in cLProducts)
                {
                    SearchResults.Add(new SearchResult(clProduct));
                }
            }
            OnPropertyChanged(nameof(SearchResults));

            if (SearchResults.Count == 0)
            { MessageBox.Show("None Found: Try selecting different parameters or update the catalog under Admin -> Integrations -> CL Ordering"); }
        }

        /// <summary>
        /// This is the central reaction to any change on a field. It runs for every property, so
        /// the search check at the end also follows changes to loaded flags and drop-down state.
        /// </summary>
        private void SearchField_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SearchField searchField = sender as SearchField;
            if (e.PropertyName == nameof(SearchField.IsValuesDropDownOpen) && searchField.IsValuesDropDownOpen)
            {
                UpdateSearchFieldValues(searchField);
            }
            if (e.PropertyName == nameof(SearchField.Value))
            {
                if (Mode == searchEventArgs.mode.browse)
                {
                    // Clear Values and Fill Control for remaing SearchFields
                    for (int i = SearchFields.IndexOf(searchField) + 1; i < SearchFields.Count; i++)
                    {
                        SearchField currentSearchField = SearchFields[i];

                        if (
                            !string.IsNullOrWhiteSpace(FilterText) &&
                            (currentSearchField.Field == CLProduct.listvals.SERIES ||
                            currentSearchField.Field == CLProduct.listvals.MAN)
                          )
                        {
                            continue;
                        }
                        else
                        {
                            currentSearchField.Value = null;
                            currentSearchField.Values.Clear();
                            currentSearchField.IsValuesLoaded = false;
                        }
                    }
                }

                if (Mode == searchEventArgs.mode.browse)
                {
                    // Loading the next field is queued on the dispatcher so it runs after the
                    // current change cascade. The index is looked up again inside the callback
                    // because the fields may have changed meanwhile.
                    Application.Current.Dispatcher.InvokeAsync(() =>
                    {
                        int indexOfField = SearchFields.IndexOf(searchField);
                        if (indexOfField < SearchFields.Count - 1) // If there is a next item
                        {
                            SearchField currentSF = SearchFields[indexOfField + 1];
                            UpdateSearchFieldValues(currentSF);
                            if (currentSF.Values.Count == 1)
                            {
                                currentSF.Value = currentSF.Values[0];
                            }
                        }
                    });
                }
            }

            // All Drop Downs Have Closed
            if (Mode == searchEventArgs.mode.browse)
            {
                // The search runs only when every field has a non-blank value and no
                // drop-down-capable field is open; otherwise stale results are cleared.
                bool dependencyCheck = true;

                // Make sure we have all the data we need before searching
                foreach (SearchField sf in SearchFields)
                {
                    if (
                        (sf.IsDropDownSupported && sf.IsValuesDropDownOpen) ||
                        string.IsNullOrWhiteSpace(sf.Value)
                        )
                    { dependencyCheck = false; break; }
                }

                // Search
                if (dependencyCheck)
                { RunSearch(); }
                else
                {
                    SearchResults.Clear();
                    OnPropertyChanged(nameof(SearchResults));
                }
            }
        }

        /// <summary>
        /// One search criterion: the catalog field, its chosen Value, the choices in Values and
        /// whether those choices have been fetched.
        /// </summary>
        public class SearchField : ViewModelBase
        {
            private CLProduct.listvals _field;
            private string _fieldName = string.Empty;
            private bool _isDropDownSupported = true;
            private bool _isValuesDropDownOpen;
            private bool _isValuesLoaded;
            private string _value;

            public ObservableCollection<string> Values { get; } = new ObservableCollection<string>();

            public SearchField(CLProduct.listvals field)
            {
                this.Field = field;
                CalcDependentProperties();
            }
            /// <summary>
            /// Value is set after Field here because assigning Field clears Value when change
            /// handling is enabled.
            /// </summary>
            public SearchField(CLProduct.listvals field, string value)
            {
                Field = field;
                Value = value;
                CalcDependentProperties();
            }
            public CLProduct.listvals Field
            {
                get { return _field; }
                set { SetField(ref _field, value); }
            }
            public string FieldName
            {
                get { return _fieldName; }
                private set { SetField(ref _fieldName, value); }
            }
            public bool IsDropDownSupported
            {
                get { return _isDropDownSupported; }
                private set { SetField(ref _isDropDownSupported, value); }
            }
            public bool IsValuesDropDownOpen
            {
                get { return _isValuesDropDownOpen; }
                set { SetField(ref _isValuesDropDownOpen, value); }
            }
            public bool IsValuesLoaded
            {
                get { return _isValuesLoaded; }
                set { SetField(ref _isValuesLoaded, value); }
            }
            public string Value
            {
                get { return _value; }
                set { SetField(ref _value, value); }
            }

            /// <summary>
            /// A Field change is announced first, then Value and Values are cleared, since choices
            /// for the old field no longer apply; clearing Value raises its own change.
            /// </summary>
            protected override void OnPropertyChanged(string propertyName)
            {
                if (!IsChangeProcessingEnabled) { return; }

                CalcDependentProperties();
                base.OnPropertyChanged(propertyName);

                if (propertyName == nameof(Field))
                {
                    Value = null;
                    Values.Clear();
                }
            }
            protected override void CalcDependentProperties()
            {
                FieldName = CLProduct.GetDisplayName(Field);
                // DESC is the one field without a drop-down; it is filled as free text.
                IsDropDownSupported = (Field != CLProduct.listvals.DESC);
            }
        }

        /// <summary>
        /// Read-only row for one product: the display strings are copied at construction, and the
        /// setters do not write back to Product.
        /// </summary>
        public class SearchResult : ViewModelBase
        {
            private string _description;
            private string _manufacturer;
            private CLProduct _product;
            private string _series;
            private string _units;




            public SearchResult(CLProduct product)
            {
                _description = product.descr;
                _manufacturer = product.man;
                _product = product;
                _series = product.series;
                _units = product.units;
            }
            public string Description
            {
                get { return _description; }
                set { SetField(ref _description, value); }
            }
            public string Manufacturer
            {
                get { return _manufacturer; }
                set { SetField(ref _manufacturer, value); }
            }
            public CLProduct Product
            {
                get { return _product; }
                set { SetField(ref _product, value); }
            }
            public string Series
            {
                get { return _series; }
                set { SetField(ref _series, value); }
            }
            public string Units
            {
                get { return _units; }
                set { SetField(ref _units, value); }
            }

        }
    }
}
