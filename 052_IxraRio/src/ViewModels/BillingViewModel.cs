/*
 * Copies the four fields of a Billing once, at construction. Later changes to that Billing do not
 * reach the view model, and edits here go through SetField rather than back to the Billing.
 */
using normeto.libs;
using NORMETO_WPF_UI.ViewModels;

namespace IxraRio.ViewModels
{
    /// <summary>
    /// A bill code as the bill-code search lists it: its code (billid), description,
    /// duration in minutes (time) and procedure code (procid).
    /// </summary>
    public class BillingViewModel : ViewModelBase
    {
        private string _code;
        private string _description;
        private int _duration;
        private string _procedureCode;

        public BillingViewModel(Billing billing)
        {
            // With no Billing, the code strings stay null and Duration stays 0.
            if (billing == null)
                return;
            _code = billing.billid;
            _description = billing.description;
            _duration = billing.time;
            _procedureCode = billing.procid;
        }

        public string Code
        {
            get { return _code; }
            set { SetField(ref _code, value); }
        }

        public string Description
        {
            get { return _description; }
            set { SetField(ref _description, value); }
        }

        public int Duration
        {
            get { return _duration; }
            set { SetField(ref _duration, value); }
        }

        public string ProcedureCode
        {
            get { return _procedureCode; }
            set { SetField(ref _procedureCode, value); }
        }
    }
}
