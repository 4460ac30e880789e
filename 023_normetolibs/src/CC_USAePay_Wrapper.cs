/*
 * Adapts the USAePay gateway client to the IPaymentProcessor interface for card sales and refunds.
 * The constructor fixes the billing city, source key and PIN once. Each makePayment or giveRefund
 * call then builds a fresh gateway object from those values and the card data of the
 * IPaymentMaker, submits it, and turns every outcome other than approval into a PaymentException.
 * On an approved sale the maker is told through paymentMade before the reference number is
 * returned, and giveRefund later takes such a reference.
 */
using USAePayAPI;

namespace normeto.libs
{
	public class CC_USAePay_Wrapper : IPaymentProcessor
	{
		private string source;
		private string pin;
		private string billcity;

		public CC_USAePay_Wrapper(string xml)
		{
			Company company = NORMETOAdmin.Admin.getComp();
			billcity = company.city;
			// Falls back to parsing the company's free-form address when no separate city is
			// stored.
			if (string.IsNullOrEmpty(billcity))
			{
				InsAddress address = NORMETOAdmin.parseAddress(company.address);
				billcity = address.City;
			}

			this.source = CNIcomponent.getStrFromXML(xml, "USAePay_SourceKey");
			this.pin = CNIcomponent.getStrFromXML(xml, "USAePay_PIN");
		}

		public string makePayment(IPaymentMaker m)
		{
			return this.makePayment(m, "");
		}

		public string makePayment(IPaymentMaker m, string previousReference)
		{
			USAePay usaePay = getUSAePay(billcity, source, pin, m);
			try
			{
				// Sale returning true only means the gateway answered; whether it approved is
				// decided by ResultCode below.
				if (usaePay.Sale())
				{
					// Sale successfully submitted

					switch (usaePay.ResultCode)
					{
						// Approved: the maker records the payment with the gateway reference, the
						// amount and the label "E-Pay" before that reference goes back to the
						// caller.
						case "A":
							// Transaction was approved
							m.paymentMade(usaePay.ResultRefNum, usaePay.Amount, "E-Pay");
							return usaePay.ResultRefNum;
						case "D":
							// Transaction was Declined
							throw new PaymentException(usaePay.ErrorMesg);
						default:
							throw new PaymentException("ResultCode:[" + usaePay.ResultCode + "] " + usaePay.ErrorMesg);
					}
				}
				else
				{

					// Sale returned false, so the gateway error code picks the message; codes
					// other than 00011 and 00013 get the generic text with the code and the
					// gateway message.
					switch (usaePay.ErrorCode)
					{
						case "00008":
							throw new PaymentException("Transaction Failed [" + usaePay.ErrorCode + "] " + usaePay.ErrorMesg);
						case "00011":
							throw new PaymentException("The card number is missing or invalid.");
						case "00013":
							throw new PaymentException("The card number provided [" + usaePay.CardNumber + "] is invalid.");
						default:
							throw new PaymentException("Transaction Failed [" + usaePay.ErrorCode + "] " + usaePay.ErrorMesg);
					}
				}
			}
			catch (PaymentException pe)
			{
				// Rethrown here so the general catch below does not wrap an existing
				// PaymentException a second time.
				throw pe;
			}
			catch (System.Exception e)
			{
				throw new PaymentException("Transaction Failed", e);
			}
		}

		public void giveRefund(IPaymentMaker m, string reference)
		{
			USAePay usaePay = getUSAePay(billcity, source, pin, m);
			try
			{
				// The refund amount is the maker's current amount as a string, sent together with
				// the reference from an earlier sale.
				if (usaePay.Refund(reference, m.getAmount().ToString()))
				{
					switch (usaePay.ResultCode)
					{
						case "A":
							// Transaction was approved
							return;
						case "D":
							// Transaction was Declined
							throw new PaymentException(usaePay.ErrorMesg);
						default:
							throw new PaymentException("ResultCode:[" + usaePay.ResultCode + "] " + usaePay.ErrorMesg);
					}
				}
				else
				{

					switch (usaePay.ErrorCode)
					{
						case "10105":
							// ToString gives "USAePay", so the message reads "USAePay does not
							// have a record of this transaction."
							throw new PaymentException(this.ToString() + " does not have a record of this transaction.");
						default:
							throw new PaymentException("Transaction Failed [" + usaePay.ErrorCode + "] " + usaePay.ErrorMesg);
					}
				}
			}
			catch (PaymentException pe)
			{
				throw pe;
			}
			catch (System.Exception e)
			{
				throw new PaymentException("Transaction Failed", e);
			}
		}

		public override string ToString()
		{
			return "USAePay";
		}

		public string getGuiString(string reference)
		{
			return "Previous Card";
		}

		private USAePay getUSAePay(string billcity, string source, string pin, IPaymentMaker m)
		{
			USAePay usaePay = new USAePay();
			// Test mode comes from the Credit_Test ini setting and switches the client to the
			// sandbox and a test gateway URL.
			bool testmode = IniSettings.GetIniValue<bool>(IniSettings.Settings.Credit_Test);
			if(testmode)
			{
				usaePay.UseSandbox = true;
				usaePay.GatewayURL = "https://test.completegateway.com/gate.php";
			}
			usaePay.BillingCity = NORMETOAdmin.notNull(billcity);
			usaePay.SourceKey = NORMETOAdmin.notNull(source);
			usaePay.Pin = NORMETOAdmin.notNull(pin);
			usaePay.CardNumber = m.getAccount();
			string e = m.getCardExpiration();
			// Takes the month and the last two year digits; an expiration of any other length
			// leaves CardExp unset.
			if (e.Length == 6)	//We have 2 dates, 012011, want 0111
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append(e.Substring(0, 2));
				sb.Append(e.Substring(4, 2));
				usaePay.CardExp = sb.ToString();
			}
			usaePay.CardHolder = m.getAccountHolderName();
			usaePay.Cvv2 = m.getCardCVV();
			usaePay.OrderID = "";
			usaePay.Amount = m.getAmount();
			return usaePay;
		}
	}
}
