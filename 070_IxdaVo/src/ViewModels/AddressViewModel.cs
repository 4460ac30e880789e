/*
 * Holds the six fields of a normeto.libs.Address as properties a WPF view can bind to. The
 * constructor reads them from an address, and every setter passes its new value through SetField.
 * CopyFrom brings in another model's values through those same setters, and ToAddress builds a
 * fresh Address from whatever the fields hold at that moment.
 */
using NORMETO_WPF_UI.ViewModels;

namespace IxdaVo.ViewModels
{
    /// <summary>
    /// Editable, bindable form of a normeto.libs.Address. Each change raises PropertyChanged.
    /// </summary>
    public class AddressViewModel : ViewModelBase
    {
        private string _address;
        private string _address2;
        private string _city;
        private string _country;
        private string _state;
        private string _zipCode;

        public AddressViewModel()
        {
        }

        /// <summary>
        /// A null address leaves every field empty.
        /// </summary>
        public AddressViewModel(normeto.libs.Address address)
        {
            // The fields are written directly rather than through the setters, so building the
            // model announces no change.
            if (address == null)
                return;
            // The library's Address1 becomes the Address property here, while the other five names
            // match one to one.
            _address = address.Address1;
            _address2 = address.Address2;
            _city = address.City;
            _country = address.Country;
            _state = address.State;
            _zipCode = address.ZipCode;
        }

        /// <summary>
        /// The first address line.
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { SetField(ref _address, value); }
        }

        public string Address2
        {
            get { return _address2; }
            set { SetField(ref _address2, value); }
        }

        public string City
        {
            get { return _city; }
            set { SetField(ref _city, value); }
        }

        public string Country
        {
            get { return _country; }
            set { SetField(ref _country, value); }
        }

        public string State
        {
            get { return _state; }
            set { SetField(ref _state, value); }
        }

        public string ZipCode
        {
            get { return _zipCode; }
            set { SetField(ref _zipCode, value); }
        }

        /// <summary>
        /// Takes over every field of other through the setters, so a change is announced. A null
        /// other does nothing.
        /// </summary>
        public void CopyFrom(AddressViewModel other)
        {
            if (other == null)
                return;
            // The fields are assigned one after another, so a listener woken by an earlier setter
            // can still see old values in the later ones. Null values in other are copied as null.
            Address = other.Address;
            Address2 = other.Address2;
            City = other.City;
            Country = other.Country;
            State = other.State;
            ZipCode = other.ZipCode;
        }

        public normeto.libs.Address ToAddress()
        {
            // Each call returns a new Address, so later edits of this model leave an address
            // already returned unchanged.
            return new normeto.libs.Address()
            {
                Address1 = Address,
                Address2 = Address2,
                City = City,
                Country = Country,
                State = State,
                ZipCode = ZipCode
            };
        }
    }
}
