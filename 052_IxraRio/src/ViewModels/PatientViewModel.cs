using System.Collections.ObjectModel;
using normeto.libs;
using NORMETO_WPF_UI.ViewModels;

namespace IxraRio.ViewModels
{
    /// <summary>
    /// The patient of an appointment as its side pane shows it. Insurances and the primary
    /// provider are loaded only when the pane asks for them.
    /// </summary>
    public class PatientViewModel : ViewModelBase
    {
        /// <summary>
        /// Line1 holds the street lines, Line2 the city, state and zip.
        /// </summary>
        public class PatientAddress
        {
            public string Line1 { get; set; }

            public string Line2 { get; set; }
        }

        private readonly Patient _patient;
        private string _primaryProvider;

        public PatientViewModel()
        {
        }

        public PatientViewModel(Patient patient)
        {
            _patient = patient;
            if (patient == null)
                return;
            AccountId = patient.acctid;
            Address.Line1 = patient.getAddressLine1();
            Address.Line2 = patient.getAddressLine2();
        }

        public int AccountId { get; }

        public PatientAddress Address { get; } = new PatientAddress();

        public ObservableCollection<Insurance> Insurances { get; } = new ObservableCollection<Insurance>();

        public string PrimaryProvider
        {
            get { return _primaryProvider; }
            private set { SetField(ref _primaryProvider, value); }
        }

        /// <summary>
        /// Fills Insurances with the insurances attached to patient (none for a null patient).
        /// </summary>
        public void LoadInsuranceDetails(Patient patient)
        {
            Insurances.Clear();
            if (patient == null)
                return;
            Insurance[] insurances = NORMETOAdmin.Admin.getPatientIns(patient);
            if (insurances == null)
                return;
            foreach (Insurance insurance in insurances)
                if (insurance != null)
                    Insurances.Add(insurance);
        }

        public void LoadPrimaryProvider()
        {
            if (_patient != null)
                PrimaryProvider = _patient.getValue(Patient.pfields.primaryCareDoc);
        }
    }
}
