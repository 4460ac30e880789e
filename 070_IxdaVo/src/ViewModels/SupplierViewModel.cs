/*
 * Holds one supplier (a lab, manufacturer or vendor) as bindable properties for editing, and moves
 * it to and from the normeto library objects. ApplySupplier fills the properties from a library
 * Supplier, then clears IsModified, IsNew and IsLoaded. Load fetches the record for the current
 * SupplierType and SupplierId and applies it. Save and Delete send the supplier back through Admin
 * calls chosen by the same type. Edits are tracked through OnPropertyChanged and the Address
 * change event, both of which set IsModified, while CalcDependentProperties keeps IsLabInfoVisible
 * and SupplierTypeName in step with SupplierType.
 */
using NORMETO_WPF_UI.ViewModels;
using System.ComponentModel;

namespace IxdaVo.ViewModels
{
    public class SupplierViewModel : ViewModelBase
    {
        /// <summary>
        /// Names the section of supplier details on show; ApplySupplier resets the choice to
        /// Address whenever a supplier is applied.
        /// </summary>
        public enum SupplierInfoType
        {
            Address,
            ContactInfo,
            PhoneInfo
        }

        private string _accountNumber;
        /// <summary>
        /// Created once here and never replaced, since Address has only a getter; the constructor's
        /// subscription to its change event therefore stays valid, and ApplySupplier copies into it
        /// rather than swapping it.
        /// </summary>
        private AddressViewModel _address = new AddressViewModel();
        private string _contactEmail;
        private string _contactFax;
        private string _contactName;
        private string _contactPhone1;
        private string _contactPhone2;
        private string _fax;
        private bool _isLabInfoVisible;
        private bool _isLoaded;
        private bool _isModified;
        private bool _isNew;
        private bool _isDeleted;
        private string _name;
        private string _notes;
        private string _notesExternal;
        private string _notesInternal;
        private string _optivisionId;
        private string _phone1;
        private string _phone2;
        private string _publish;
        private string _publishFax;
        private string _publishWatts;
        private SupplierInfoType _selectedSupplierInfoView;
        private string _solidarId;
        private int _supplierId;
        private normeto.libs.Inventory.SupplierType _supplierType;
        private string _supplierTypeName;
        private string _url;
        private string _visionWebId;

        /// <summary>
        /// Subscribes to Address first so later edits to its fields mark this supplier modified,
        /// then derives IsLabInfoVisible and SupplierTypeName from the default SupplierType.
        /// </summary>
        public SupplierViewModel()
        {
            Address.PropertyChanged += Address_PropertyChanged;
            CalcDependentProperties();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the Address subscription exists before
        /// ApplySupplier runs; a null supplier leaves every field at its default.
        /// </summary>
        public SupplierViewModel(normeto.libs.Inventory.Supplier supplier) : this()
        {
            ApplySupplier(supplier);
        }

        public string AccountNumber
        {
            get { return _accountNumber; }
            set { SetField(ref _accountNumber, value, "AccountNumber"); }
        }

        public AddressViewModel Address
        {
            get { return _address; }
        }

        public string ContactEmail
        {
            get { return _contactEmail; }
            set { SetField(ref _contactEmail, value, "ContactEmail"); }
        }

        public string ContactFax
        {
            get { return _contactFax; }
            set { SetField(ref _contactFax, value, "ContactFax"); }
        }

        public string ContactName
        {
            get { return _contactName; }
            set { SetField(ref _contactName, value, "ContactName"); }
        }

        public string ContactPhone1
        {
            get { return _contactPhone1; }
            set { SetField(ref _contactPhone1, value, "ContactPhone1"); }
        }

        public string ContactPhone2
        {
            get { return _contactPhone2; }
            set { SetField(ref _contactPhone2, value, "ContactPhone2"); }
        }

        public string Fax
        {
            get { return _fax; }
            set { SetField(ref _fax, value, "Fax"); }
        }

        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { SetField(ref _isDeleted, value, "IsDeleted"); }
        }

        /// <summary>
        /// Derived state, set only by CalcDependentProperties: true only when SupplierType is Lab.
        /// </summary>
        public bool IsLabInfoVisible
        {
            get { return _isLabInfoVisible; }
            private set { SetField(ref _isLabInfoVisible, value, "IsLabInfoVisible"); }
        }

        /// <summary>
        /// Set only by Load, which makes it true on success, and by ApplySupplier, which makes it
        /// false.
        /// </summary>
        public bool IsLoaded
        {
            get { return _isLoaded; }
            private set { SetField(ref _isLoaded, value, "IsLoaded"); }
        }

        public bool IsModified
        {
            get { return _isModified; }
            set { SetField(ref _isModified, value, "IsModified"); }
        }

        public bool IsNew
        {
            get { return _isNew; }
            set { SetField(ref _isNew, value, "IsNew"); }
        }

        public string Name
        {
            get { return _name; }
            set { SetField(ref _name, value, "Name"); }
        }

        public string Notes
        {
            get { return _notes; }
            set { SetField(ref _notes, value, "Notes"); }
        }

        public string NotesExternal
        {
            get { return _notesExternal; }
            set { SetField(ref _notesExternal, value, "NotesExternal"); }
        }

        public string NotesInternal
        {
            get { return _notesInternal; }
            set { SetField(ref _notesInternal, value, "NotesInternal"); }
        }

        public string OptivisionId
        {
            get { return _optivisionId; }
            set { SetField(ref _optivisionId, value, "OptivisionId"); }
        }

        public string Phone1
        {
            get { return _phone1; }
            set { SetField(ref _phone1, value, "Phone1"); }
        }

        public string Phone2
        {
            get { return _phone2; }
            set { SetField(ref _phone2, value, "Phone2"); }
        }

        public string Publish
        {
            get { return _publish; }
            set { SetField(ref _publish, value, "Publish"); }
        }

        public string PublishFax
        {
            get { return _publishFax; }
            set { SetField(ref _publishFax, value, "PublishFax"); }
        }

        public string PublishWatts
        {
            get { return _publishWatts; }
            set { SetField(ref _publishWatts, value, "PublishWatts"); }
        }

        public SupplierInfoType SelectedSupplierInfoView
        {
            get { return _selectedSupplierInfoView; }
            set { SetField(ref _selectedSupplierInfoView, value, "SelectedSupplierInfoView"); }
        }

        public string SolidarId
        {
            get { return _solidarId; }
            set { SetField(ref _solidarId, value, "SolidarId"); }
        }

        public int SupplierId
        {
            get { return _supplierId; }
            set { SetField(ref _supplierId, value, "SupplierId"); }
        }

        public normeto.libs.Inventory.SupplierType SupplierType
        {
            get { return _supplierType; }
            set { SetField(ref _supplierType, value, "SupplierType"); }
        }

        /// <summary>
        /// Display text for SupplierType, set only by CalcDependentProperties.
        /// </summary>
        public string SupplierTypeName
        {
            get { return _supplierTypeName; }
            private set { SetField(ref _supplierTypeName, value, "SupplierTypeName"); }
        }

        public string Url
        {
            get { return _url; }
            set { SetField(ref _url, value, "Url"); }
        }

        public string VisionWebId
        {
            get { return _visionWebId; }
            set { SetField(ref _visionWebId, value, "VisionWebId"); }
        }

        /// <summary>
        /// Returns an empty string instead of null when Name is unset, so text built from the
        /// supplier always gets a usable value.
        /// </summary>
        public override string ToString()
        {
            return (Name ?? "");
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // When IsChangeProcessingEnabled is false, none of the notification, the derived
            // values or IsModified is updated.
            if (IsChangeProcessingEnabled)
            {
                base.OnPropertyChanged(propertyName);
                // Recomputed on every change, not only on a SupplierType change, so the derived
                // properties never lag behind.
                CalcDependentProperties();

                //Set IsModified if a property other than those set in CalcDependentProperties() is set.
                if (propertyName != "IsLabInfoVisible" && propertyName != "IsLoaded" && propertyName != "IsModified" &&
                    propertyName != "IsNew" && propertyName != "SelectedSupplierInfoView" && propertyName != "SupplierTypeName")
                {
                    // The excluded names are the view and status flags; without excluding
                    // IsModified, this assignment would re-enter here and set itself again.
                    // IsDeleted is not excluded, so a successful Delete marks the supplier
                    // modified. Example: setting Name arrives here as "Name" and sets IsModified
                    // true, while setting SelectedSupplierInfoView does not.
                    IsModified = true;
                }
            }
        }

        protected override void CalcDependentProperties()
        {
            // Example: SupplierType Lab gives IsLabInfoVisible true and SupplierTypeName "Lab";
            // Vendor gives false and "Vendor".
            IsLabInfoVisible = SupplierType == normeto.libs.Inventory.SupplierType.Lab;

            switch (SupplierType)
            {
                case normeto.libs.Inventory.SupplierType.Lab:
                    SupplierTypeName = "Lab";
                    break;
                case normeto.libs.Inventory.SupplierType.Manufacturer:
                    SupplierTypeName = "Manufacturer";
                    break;
                case normeto.libs.Inventory.SupplierType.Vendor:
                    SupplierTypeName = "Vendor";
                    break;
                // Any SupplierType value other than the three listed falls back to the generic
                // name "Supplier".
                default:
                    SupplierTypeName = "Supplier";
                    break;
            }
        }

        /// <summary>
        /// Returns whether the supplier is loaded. A new supplier has nothing to fetch, so it
        /// counts as loaded without a lookup; otherwise the record is fetched by SupplierId through
        /// the getter that matches SupplierType.
        /// </summary>
        public bool Load()
        {
            if (IsNew)
            {
                IsLoaded = true;
            }
            else
            {
                try
                {
                    normeto.libs.Manufacturer man = null;

                    // A SupplierType outside the three cases leaves man null, so the load fails.
                    switch (SupplierType)
                    {
                        case normeto.libs.Inventory.SupplierType.Lab:
                            man = normeto.libs.NORMETOAdmin.Admin.getLab(SupplierId);
                            break;
                        case normeto.libs.Inventory.SupplierType.Manufacturer:
                            man = normeto.libs.NORMETOAdmin.Admin.getMan(SupplierId);
                            break;
                        case normeto.libs.Inventory.SupplierType.Vendor:
                            man = normeto.libs.NORMETOAdmin.Admin.getVen(SupplierId);
                            break;
                    }

                    if (man != null)
                    {
                        // The fetched Manufacturer is turned into a Supplier so that ApplySupplier
                        // can copy it in.
                        normeto.libs.Inventory.Supplier supplier = new normeto.libs.Inventory.Supplier();
                        supplier.ApplyManufacturer(man);
                        ApplySupplier(supplier);

                        // Must follow ApplySupplier, because ApplySupplier resets IsLoaded to
                        // false.
                        IsLoaded = true;
                    }
                    else
                    {
                        IsLoaded = false;
                    }
                }
                catch
                {
                    // Any exception from the fetch or the copy is reported only as a false result.
                    IsLoaded = false;
                }
            }

            return (IsLoaded);
        }

        /// <summary>
        /// Converts the current values to a library Manufacturer and passes it to the create call
        /// for SupplierType, returning that call's result. The type alone picks the call,
        /// SupplierId and IsNew are not consulted, and an unlisted type returns false without
        /// calling anything. IsModified is left as it was.
        /// </summary>
        public bool Save()
        {
            normeto.libs.Manufacturer man = this.ToSupplier().ToManufacturer();

            switch (SupplierType)
            {
                case normeto.libs.Inventory.SupplierType.Lab:
                    return (normeto.libs.NORMETOAdmin.Admin.createLab(man));

                case normeto.libs.Inventory.SupplierType.Manufacturer:
                    return (normeto.libs.NORMETOAdmin.Admin.createMan(man));

                case normeto.libs.Inventory.SupplierType.Vendor:
                    return (normeto.libs.NORMETOAdmin.Admin.createVen(man));

                default:
                    return (false);
            }
        }

        public bool Delete()
        {
            bool deleted = false;

            // A SupplierId of zero or less returns false without any Admin call; for example, a
            // supplier with SupplierId 0 is never sent to deleteLab.
            if (SupplierId > 0)
            {
                switch (SupplierType)
                {
                    case normeto.libs.Inventory.SupplierType.Lab:
                        deleted = normeto.libs.NORMETOAdmin.Admin.deleteLab(SupplierId);
                        break;
                    case normeto.libs.Inventory.SupplierType.Manufacturer:
                        deleted = normeto.libs.NORMETOAdmin.Admin.deleteMan(SupplierId);
                        break;
                    case normeto.libs.Inventory.SupplierType.Vendor:
                        deleted = normeto.libs.NORMETOAdmin.Admin.deleteVen(SupplierId);
                        break;
                }
            }

            if (deleted)
            {
                // Set only after a successful delete; this also sets IsModified, since IsDeleted
                // is not among the flags that OnPropertyChanged skips.
                IsDeleted = true;
            }

            return (deleted);
        }

        /// <summary>
        /// Copies every stored field from supplier into this view model; a null supplier changes
        /// nothing, including the flags.
        /// </summary>
        public void ApplySupplier(normeto.libs.Inventory.Supplier supplier)
        {
            if (supplier != null)
            {
                AccountNumber = supplier.AccountNumber;
                // Copies into the existing Address, which keeps the change subscription; the
                // events this raises set IsModified until it is cleared below.
                Address.CopyFrom(new AddressViewModel(supplier.Address));
                ContactEmail = supplier.ContactEmail;
                ContactFax = supplier.ContactFax;
                ContactName = supplier.ContactName;
                ContactPhone1 = supplier.ContactPhone1;
                ContactPhone2 = supplier.ContactPhone2;
                Fax = supplier.Fax;
                IsDeleted = supplier.IsDeleted;
                Name = supplier.Name;
                Notes = supplier.Notes;
                NotesExternal = supplier.NotesExternal;
                NotesInternal = supplier.NotesInternal;
                OptivisionId = supplier.OptivisionId;
                Phone1 = supplier.Phone1;
                Phone2 = supplier.Phone2;
                Publish = supplier.Publish;
                PublishFax = supplier.PublishFax;
                PublishWatts = supplier.PublishWatts;
                SelectedSupplierInfoView = SupplierInfoType.Address;
                SolidarId = supplier.SolidarId;
                SupplierId = supplier.SupplierId;
                // Changing SupplierType here also recomputes the derived properties through
                // OnPropertyChanged when change processing is on.
                SupplierType = supplier.SupplierType;
                Url = supplier.Url;
                VisionWebId = supplier.VisionWebId;

                // Called directly so IsLabInfoVisible and SupplierTypeName match the new type even
                // when change processing is off.
                CalcDependentProperties();

                //IsModified is set to false in case setting the properties above set it to true, which we don't want.
                IsLoaded = false;
                // Must come after all the assignments above, each of which may have set IsModified
                // true.
                IsModified = false;
                // Marking the supplier as not new means a later Load fetches by SupplierId instead
                // of skipping the lookup.
                IsNew = false;
            }
        }

        /// <summary>
        /// Builds a new library Supplier from the current values, and Save relies on this
        /// conversion. The view state (SelectedSupplierInfoView, IsLoaded, IsModified, IsNew,
        /// IsLabInfoVisible, SupplierTypeName) is not copied.
        /// </summary>
        public normeto.libs.Inventory.Supplier ToSupplier()
        {
            normeto.libs.Inventory.Supplier supplier = new normeto.libs.Inventory.Supplier();
            
            supplier.AccountNumber = AccountNumber;
            // The address is converted with ToAddress and copied into the Supplier's own Address
            // object.
            supplier.Address.CopyFrom(Address.ToAddress());
            supplier.ContactEmail = ContactEmail;
            supplier.ContactFax = ContactFax;
            supplier.ContactName = ContactName;
            supplier.ContactPhone1 = ContactPhone1;
            supplier.ContactPhone2 = ContactPhone2;
            supplier.Fax = Fax;
            supplier.IsDeleted = IsDeleted;
            supplier.Name = Name;
            supplier.Notes = Notes;
            supplier.NotesExternal = NotesExternal;
            supplier.NotesInternal = NotesInternal;
            supplier.OptivisionId = OptivisionId;
            supplier.Phone1 = Phone1;
            supplier.Phone2 = Phone2;
            supplier.Publish = Publish;
            supplier.PublishFax = PublishFax;
            supplier.PublishWatts = PublishWatts;
            supplier.SolidarId = SolidarId;
            supplier.SupplierId = SupplierId;
            supplier.SupplierType = SupplierType;
            supplier.Url = Url;
            supplier.VisionWebId = VisionWebId;

            return (supplier);
        }

        /// <summary>
        /// Any change inside the address marks the whole supplier modified, whichever address
        /// property changed.
        /// </summary>
        private void Address_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsModified = true;
        }
    }
}
