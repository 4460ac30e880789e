/*
 * Collects the result of an order or claim submission: authorization number, order type and
 * status, message, two report strings, a transaction date and a list of errors. The list
 * constructor reads ordered name/value pairs in a single pass and copies known names to
 * properties. It builds Error objects the same way CalculateOrderInfoForVSP does, by peeking at
 * the next pair for "Eid". The empty constructor only creates an empty error list.
 */
using System;
using System.Collections.Generic;

namespace NORMETO.VSP
{
    [Serializable]
	public class SubmitOrderClaim
    {

		public List<Error> Errors 
		{
			get { return this._submitOrderClaimErrors; }
			set { this._submitOrderClaimErrors = value; }
		}

		public string AuthorizationNumber
		{
			get { return this._authorizationNumber; }
			set { this._authorizationNumber = value; }
		}

		public string OrderType
		{
			get { return this._orderType; }
			set { this._orderType = value; }
		}

		public string OrderStatus
		{
			get { return this._orderStatus; }
			set { this._orderStatus = value; }
		}

		public string Message
		{
			get { return this._message; }
			set { this._message = value; }
		}

        public string DoctorServiceReport
        {
            get { return this._doctorServiceReport; }
            set { this._doctorServiceReport = value; }
        }

        public string PackingSlipReport
        {
            get { return this._packingSlipReport; }
            set { this._packingSlipReport = value; }
        }
        
        public DateTime TransactionDate
        {
            get { return this._date; }
            set { this._date = value; }
        }

        private List<Error> _submitOrderClaimErrors;
		private string _authorizationNumber;
		private string _orderType;
		private string _orderStatus;
		private string _message;
		private string _doctorServiceReport;
		private string _packingSlipReport;
        private DateTime _date;
		

		/// <summary>
		/// Errors starts empty here. The parsing constructor creates it only when the first value
		/// is not "0000".
		/// </summary>
		public SubmitOrderClaim()
		{
			this.Errors = new List<Error>();
		}

		public SubmitOrderClaim(List<VSPNameValue> values)
		{
			this.parseNameValue(values);
		}

		private void parseNameValue(List<VSPNameValue> values)
		{
			if(values == null || values.Count == 0)
				return;

            if (values[0].Value != "0000")
            {
                this.Errors = new List<Error>();

                // Pre-creates an error when index 1 is a message, since the lookahead only starts
                // errors at "Eid".
                if (values[1].Name.Equals("Eld"))
                    this.Errors.Add(new Error());	
            }

		    var createNextError = false;

            for (int i = 0; i < values.Count; i++)
            {
                if (createNextError)
                {
                    this.Errors.Add(new Error());
                    createNextError = false;
                }

                // Scalar names overwrite their property, so a repeated "ORs" keeps its last value.
                // Names not listed here, and TransactionDate, are left untouched by parsing.
                switch (values[i].Name)
                {
                    case "ORid":
                        this.AuthorizationNumber = values[i].Value;
                        break;
                    case "ORtyp":
                        this.OrderType = values[i].Value;
                        break;
                    case "ORs":
                        this.OrderStatus = values[i].Value;
                        break;
                    case "Msg":
                        this.Message = values[i].Value;
                        break;
                    case "DSpl":
                        this.DoctorServiceReport = values[i].Value;
                        break;
                    case "PSpl":
                        this.PackingSlipReport = values[i].Value;
                        break;
                    // Error fields go to the last Error added. For example, "Eid" E1 followed by
                    // "Eld" text puts both on the same Error, and a second "Eid" starts the next
                    // one.
                    case "Eid":
                        this.Errors[this.Errors.Count - 1].ErrorCode = values[i].Value;
                        break;
                    case "Eld":
                        this.Errors[this.Errors.Count - 1].ErrorMessage = values[i].Value;
                        break;
                    case "Fid":
                        this.Errors[this.Errors.Count - 1].FieldId = values[i].Value;
                        break;
                    case "Fnm":
                        this.Errors[this.Errors.Count - 1].FieldName = values[i].Value;
                        break;
                }

                if (i == values.Count - 1) continue;

                // Set one step early so the new Error exists by the time the "Eid" pair itself is
                // processed.
                if (values[i + 1].Name == "Eid")
                    createNextError = true;
            }
        }
	}
}
