/*
 * Request and reply shapes for a token call. The request carries the lane, a reference number, an
 * optional billing and shipping address, and the card expiry. The reply carries errors, warnings,
 * logs, processor results, and card and account details. Every member is a public get/set
 * property, so Json.NET maps them by name in both directions, and anything missing on input stays
 * null or false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace normeto.cc.worldpay {
	public class Address {
		public string billingAddress1 { get; set; }
		public string billingAddress2 { get; set; }
		public string billingCity { get; set; }
		public string billingEmail { get; set; }
		public string billingName { get; set; }
		public string billingPhone { get; set; }
		public string billingPostalCode { get; set; }
		public string billingState { get; set; }
		public string shippingAddress1 { get; set; }
		public string shippingAddress2 { get; set; }
		public string shippingCity { get; set; }
		public string shippingEmail { get; set; }
		public string shippingName { get; set; }
		public string shippingPhone { get; set; }
		public string shippingPostalCode { get; set; }
		public string shippingState { get; set; }
	}
	/// <summary>
	/// laneId and invokeManualEntry are strings, so whatever text is set is written as a JSON
	/// string, not as a number or boolean.
	/// </summary>
	public class TokenRequest {
		public string laneId { get; set; }
		public string paymentAccountReferenceNumber { get; set; }
		public Address address { get; set; }
		public string expirationMonth { get; set; }
		public string expirationYear { get; set; }
		public string invokeManualEntry { get; set; }
	}
	public class Errors {
		public string developerMessage { get; set; }
		public string errorType { get; set; }
		public string exceptionMessage { get; set; }
		public string exceptionTypeFullName { get; set; }
		public string exceptionTypeShortName { get; set; }
		public string userMessage { get; set; }
	}

	/// <summary>
	/// Links has the same members as Link. TokenResponse holds a single Links object, so its _links
	/// must arrive as a JSON object, not an array.
	/// </summary>
	public class Links {
		public string href { get; set; }
		public string method { get; set; }
		public string rel { get; set; }
	}

	public class Processor
	{
		public string expressResponseCode { get; set; }
		public string expressResponseMessage { get; set; }
		public string hostResponseCode { get; set; }
		public string hostResponseMessage { get; set; }
		/// <summary>
		/// Both an array and a list of log lines are accepted, and whichever is missing stays null.
		/// </summary>
		public string[] logs { get; set; }
		public List<string> processorLogs { get; set; }
		public string processorRawResponse { get; set; }
		public string processorReferenceNumber { get; set; }
		public bool processorRequestFailed { get; set; }
		public bool processorRequestWasApproved { get; set; }
		public string processorResponseCode { get; set; }
		public string processorResponseMessage { get; set; }
		public string rawResponse { get; set; }
	}

	public class Warnings
	{
		public string developerMessage { get; set; }
		public string userMessage { get; set; }
	}

	public class TokenResponse
	{
		/// <summary>
		/// The array-typed _errors and _warnings stay null when absent, so test them for null, or
		/// check _hasErrors, before indexing.
		/// </summary>
		public Errors[] _errors { get; set; }
		public bool _hasErrors { get; set; }
		public Links _links { get; set; }
		public string[] _logs { get; set; }
		public Processor _processor { get; set; }
		public string _type { get; set; }
		public Warnings[] _warnings { get; set; }
		public string accountNumber { get; set; }
		public string approvalNumber { get; set; }
		public string binValue { get; set; }
		public string cardHolderName { get; set; }
		public string cardLogo { get; set; }
		public string entryMode { get; set; }
		public string expirationMonth { get; set; }
		public string expirationYear { get; set; }
		public string fsaCard { get; set; }
		public bool isApproved { get; set; }
		public bool isOffline { get; set; }
		public string merchantId { get; set; }
		public string paymentAccountId { get; set; }
		public string paymentAccountReferenceNumber { get; set; }
		public string statusCode { get; set; }
		public string terminalId { get; set; }
		/// <summary>
		/// transactionDateTime is kept as text here, unlike SaleResponse where it is a DateTime, so
		/// nothing is parsed when the reply is read.
		/// </summary>
		public string transactionDateTime { get; set; }
		public string transactionId { get; set; }
	}

}
