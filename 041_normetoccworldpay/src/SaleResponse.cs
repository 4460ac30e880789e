/*
 * Holds the outcome of a sale: decimal amounts, masked card details, approval state and nested
 * processor, signature and chip data, plus links and untyped error, log and warning lists.
 * TransResponse.toSaleResponse fills one from an XML transaction reply and sets many of these
 * fields to fixed defaults.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace normeto.cc.worldpay {
	public class SaleResponse {
		/// <summary>
		/// tokenxml is a public field, not a property. Json.NET still serializes public fields by
		/// default.
		/// </summary>
		public string tokenxml;
		/// <summary>
		/// Money values are decimal, so amounts avoid binary floating-point rounding.
		/// </summary>
		public decimal cashbackAmount { get; set; }
		public decimal debitSurchargeAmount { get; set; }
		public decimal approvedAmount { get; set; }
		public decimal convenienceFeeAmount { get; set; }
		public decimal subTotalAmount { get; set; }
		public decimal tipAmount { get; set; }
		public string fsaCard { get; set; }
		public bool isCardInserted { get; set; }
		public string accountNumber { get; set; }
		public string binValue { get; set; }
		public string cardHolderName { get; set; }
		public string cardLogo { get; set; }
		public string currencyCode { get; set; }
		public string entryMode { get; set; }
		public string expirationYear { get; set; }
		public string expirationMonth { get; set; }
		public string paymentType { get; set; }
		public bool pinVerified { get; set; }
		public Signature signature { get; set; }
		public string terminalId { get; set; }
		public decimal totalAmount { get; set; }
		public decimal balanceAmount { get; set; }
		public string balanceCurrencyCode { get; set; }
		public string approvalNumber { get; set; }
		public bool isApproved { get; set; }
		public Processor _processor { get; set; }
		public string statusCode { get; set; }
		public DateTime transactionDateTime { get; set; }
		public string transactionId { get; set; }
		public string merchantId { get; set; }
		public bool isOffline { get; set; }
		/// <summary>
		/// Errors, logs and warnings are untyped lists. toSaleResponse puts the response XML text
		/// into _logs.
		/// </summary>
		public List<object> _errors { get; set; }
		public bool _hasErrors { get; set; }
		public List<Link> _links { get; set; }
		public List<object> _logs { get; set; }
		public string _type { get; set; }
		public List<object> _warnings { get; set; }
		public Emv emv { get; set; }
	}
}
