/*
 * XmlSerializer mappings for two kinds of XML reply, each bound to its own namespace. One is a
 * reporting reply whose Item records nest under ReportingData and Items. The other is a
 * transaction reply with Transaction, Batch, Card and PaymentAccount parts. Item and the response
 * headers keep every value as a plain string. Only TransResponse has behaviour: toSaleResponse
 * parses the approved amount, joins the date, time and zone fields into one DateTime, decides
 * approval, and fills the rest of the SaleResponse with fixed values.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace normeto.cc.worldpay {
	/// <summary>
	/// The XmlRoot only matters when an Item is serialized as a document on its own. Inside Items,
	/// the element name comes from the XmlElement on the list.
	/// </summary>
	[XmlRoot(ElementName="Item",Namespace="https://reporting.elementexpress.com")]
	public class Item {
		/// <summary>
		/// Every Item field, including amounts, dates and times, is kept as raw text. Callers parse
		/// values themselves, and an unparseable value cannot break deserialization.
		/// </summary>
		[XmlElement(ElementName="TransactionID",Namespace="https://reporting.elementexpress.com")]
		public string TransactionID { get; set; }
		[XmlElement(ElementName="AcceptorID",Namespace="https://reporting.elementexpress.com")]
		public string AcceptorID { get; set; }
		[XmlElement(ElementName="AccountID",Namespace="https://reporting.elementexpress.com")]
		public string AccountID { get; set; }
		[XmlElement(ElementName="TerminalID",Namespace="https://reporting.elementexpress.com")]
		public string TerminalID { get; set; }
		[XmlElement(ElementName="ApplicationID",Namespace="https://reporting.elementexpress.com")]
		public string ApplicationID { get; set; }
		[XmlElement(ElementName="ExpirationMonth",Namespace="https://reporting.elementexpress.com")]
		public string ExpirationMonth { get; set; }
		[XmlElement(ElementName="ExpirationYear",Namespace="https://reporting.elementexpress.com")]
		public string ExpirationYear { get; set; }
		[XmlElement(ElementName="ExpressResponseCode",Namespace="https://reporting.elementexpress.com")]
		public string ExpressResponseCode { get; set; }
		[XmlElement(ElementName="ExpressResponseMessage",Namespace="https://reporting.elementexpress.com")]
		public string ExpressResponseMessage { get; set; }
		[XmlElement(ElementName="HostBatchID",Namespace="https://reporting.elementexpress.com")]
		public string HostBatchID { get; set; }
		[XmlElement(ElementName="HostResponseCode",Namespace="https://reporting.elementexpress.com")]
		public string HostResponseCode { get; set; }
		[XmlElement(ElementName="ReferenceNumber",Namespace="https://reporting.elementexpress.com")]
		public string ReferenceNumber { get; set; }
		[XmlElement(ElementName="TrackingID",Namespace="https://reporting.elementexpress.com")]
		public string TrackingID { get; set; }
		[XmlElement(ElementName="TerminalType",Namespace="https://reporting.elementexpress.com")]
		public string TerminalType { get; set; }
		[XmlElement(ElementName="TransactionAmount",Namespace="https://reporting.elementexpress.com")]
		public string TransactionAmount { get; set; }
		[XmlElement(ElementName="TransactionStatus",Namespace="https://reporting.elementexpress.com")]
		public string TransactionStatus { get; set; }
		[XmlElement(ElementName="TransactionStatusCode",Namespace="https://reporting.elementexpress.com")]
		public string TransactionStatusCode { get; set; }
		[XmlElement(ElementName="TransactionType",Namespace="https://reporting.elementexpress.com")]
		public string TransactionType { get; set; }
		[XmlElement(ElementName="CardNumberMasked",Namespace="https://reporting.elementexpress.com")]
		public string CardNumberMasked { get; set; }
		[XmlElement(ElementName="CardLogo",Namespace="https://reporting.elementexpress.com")]
		public string CardLogo { get; set; }
		[XmlElement(ElementName="CardType",Namespace="https://reporting.elementexpress.com")]
		public string CardType { get; set; }
		[XmlElement(ElementName="TrackDataPresent",Namespace="https://reporting.elementexpress.com")]
		public string TrackDataPresent { get; set; }
		[XmlElement(ElementName="HostTransactionID",Namespace="https://reporting.elementexpress.com")]
		public string HostTransactionID { get; set; }
		[XmlElement(ElementName="ExpressTransactionDate",Namespace="https://reporting.elementexpress.com")]
		public string ExpressTransactionDate { get; set; }
		[XmlElement(ElementName="ExpressTransactionTime",Namespace="https://reporting.elementexpress.com")]
		public string ExpressTransactionTime { get; set; }
		[XmlElement(ElementName="TimeStamp",Namespace="https://reporting.elementexpress.com")]
		public string TimeStamp { get; set; }
		[XmlElement(ElementName="LaneNumber",Namespace="https://reporting.elementexpress.com")]
		public string LaneNumber { get; set; }
		[XmlElement(ElementName="SystemTraceAuditNumber",Namespace="https://reporting.elementexpress.com")]
		public string SystemTraceAuditNumber { get; set; }
		[XmlElement(ElementName="RetrievalReferenceNumber",Namespace="https://reporting.elementexpress.com")]
		public string RetrievalReferenceNumber { get; set; }
		[XmlElement(ElementName="MerchantCategoryCode",Namespace="https://reporting.elementexpress.com")]
		public string MerchantCategoryCode { get; set; }
		[XmlElement(ElementName="CardInputCode",Namespace="https://reporting.elementexpress.com")]
		public string CardInputCode { get; set; }
		[XmlElement(ElementName="ApprovalNumber",Namespace="https://reporting.elementexpress.com")]
		public string ApprovalNumber { get; set; }
		[XmlElement(ElementName="ApprovedAmount",Namespace="https://reporting.elementexpress.com")]
		public string ApprovedAmount { get; set; }
		[XmlElement(ElementName="HostItemID",Namespace="https://reporting.elementexpress.com")]
		public string HostItemID { get; set; }
		[XmlElement(ElementName="OriginalAuthorizedAmount",Namespace="https://reporting.elementexpress.com")]
		public string OriginalAuthorizedAmount { get; set; }
		[XmlElement(ElementName="SettlementFinishTime",Namespace="https://reporting.elementexpress.com")]
		public string SettlementFinishTime { get; set; }
		[XmlElement(ElementName="CardLevelResults",Namespace="https://reporting.elementexpress.com")]
		public string CardLevelResults { get; set; }
	}
	[XmlRoot(ElementName="Items",Namespace="https://reporting.elementexpress.com")]
	public class Items {
		/// <summary>
		/// XmlElement on a list makes each Item a direct repeated child of Items, with no extra
		/// wrapper element around them.
		/// </summary>
		[XmlElement(ElementName="Item",Namespace="https://reporting.elementexpress.com")]
		public List<Item> Item { get; set; }
	}
	[XmlRoot(ElementName="ReportingData",Namespace="https://reporting.elementexpress.com")]
	public class ReportingData {
		[XmlElement(ElementName="Items",Namespace="https://reporting.elementexpress.com")]
		public Items Items { get; set; }
	}
	/// <summary>
	/// ReportingResponse and TransResponse share the root name Response and differ only by
	/// namespace. A serializer built for one rejects a document in the other's namespace.
	/// </summary>
	[XmlRoot(ElementName="Response",Namespace="https://reporting.elementexpress.com")]
	public class ReportingResponse {
		[XmlElement(ElementName="ExpressResponseCode",Namespace="https://reporting.elementexpress.com")]
		public string ExpressResponseCode { get; set; }
		[XmlElement(ElementName="ExpressResponseMessage",Namespace="https://reporting.elementexpress.com")]
		public string ExpressResponseMessage { get; set; }
		[XmlElement(ElementName="ExpressTransactionDate",Namespace="https://reporting.elementexpress.com")]
		public string ExpressTransactionDate { get; set; }
		[XmlElement(ElementName="ExpressTransactionTime",Namespace="https://reporting.elementexpress.com")]
		public string ExpressTransactionTime { get; set; }
		[XmlElement(ElementName="ExpressTransactionTimezone",Namespace="https://reporting.elementexpress.com")]
		public string ExpressTransactionTimezone { get; set; }
		/// <summary>
		/// Report records sit two levels down, so reaching them means walking
		/// ReportingData.Items.Item.
		/// </summary>
		[XmlElement(ElementName="ReportingData",Namespace="https://reporting.elementexpress.com")]
		public ReportingData ReportingData { get; set; }
		[XmlElement(ElementName="ReportingID",Namespace="https://reporting.elementexpress.com")]
		public string ReportingID { get; set; }
	}
	/// <summary>
	/// Every element name carries the transaction namespace. An element in any other namespace is
	/// skipped, and its property stays null.
	/// </summary>
	[XmlRoot(ElementName="Response",Namespace="https://transaction.elementexpress.com")]
	public class TransResponse {
		[XmlElement(ElementName="ExpressResponseCode",Namespace="https://transaction.elementexpress.com")]
		public string ExpressResponseCode { get; set; }
		[XmlElement(ElementName="ExpressResponseMessage",Namespace="https://transaction.elementexpress.com")]
		public string ExpressResponseMessage { get; set; }
		[XmlElement(ElementName="ExpressTransactionDate",Namespace="https://transaction.elementexpress.com")]
		public string ExpressTransactionDate { get; set; }
		[XmlElement(ElementName="ExpressTransactionTime",Namespace="https://transaction.elementexpress.com")]
		public string ExpressTransactionTime { get; set; }
		[XmlElement(ElementName="ExpressTransactionTimezone",Namespace="https://transaction.elementexpress.com")]
		public string ExpressTransactionTimezone { get; set; }
		/// <summary>
		/// toSaleResponse reads Transaction without a null check, so a reply must contain it to be
		/// converted.
		/// </summary>
		[XmlElement(ElementName="Transaction",Namespace="https://transaction.elementexpress.com")]
		public Transaction Transaction { get; set; }
		/// <summary>
		/// Binding goes by the ElementName text, not the property name.
		/// </summary>
		[XmlElement(ElementName="HostRespnseCode",Namespace="https://transaction.elementexpress.com")]
		public string HostResponseCode { get; set; }
		[XmlElement(ElementName="Batch",Namespace="https://transaction.elementexpress.com")]
		public Batch Batch { get; set; }
		[XmlElement(ElementName="Card",Namespace="https://transaction.elementexpress.com")]
		public Card Card { get; set; }
		[XmlElement(ElementName="PaymentAccount",Namespace="https://transaction.elementexpress.com")]
		public PaymentAccount PaymentAccount { get; set; }
		/// <summary>
		/// Builds a SaleResponse from this reply. Card fields come from Card, and the approval
		/// number, amount, status and id come from Transaction. The time comes from the three
		/// Express date fields, and the rest are set to fixed defaults. The approved amount doubles
		/// as both subtotal and total.
		/// </summary>
		public SaleResponse toSaleResponse() {
			var r=new SaleResponse();
			// A reply without Card still converts, but it is flagged through _hasErrors and its
			// card fields stay null.
			if (Card!=null) {
				r.accountNumber=Card.CardNumberMasked;
				r.cardLogo=Card.CardLogo;
				r.binValue=Card.BIN;
				r.expirationMonth=Card.ExpirationMonth;
				r.expirationYear=Card.ExpirationYear;
			} else {
				r._hasErrors=true;
			}
			r.approvalNumber=Transaction.ApprovalNumber;
			// An empty or unparseable amount leaves approvedAmount at 0 instead of throwing;
			// "12.50" gives 12.50. Parsing follows the current culture.
			if(!string.IsNullOrEmpty(Transaction.ApprovedAmount)) {
				decimal dec=0;
				if(decimal.TryParse(Transaction.ApprovedAmount,out dec)) {
					r.approvedAmount=dec;
				}
			}
			// These fields have no source in the XML reply, so they are set explicitly to zero,
			// null or false. Currency is fixed to "Usd" and entry mode to "Token".
			r.balanceAmount=0;
			r.balanceCurrencyCode=null;
			r.cardHolderName=null;
			r.cashbackAmount=0;
			r.convenienceFeeAmount=0;
			r.currencyCode="Usd";
			r.debitSurchargeAmount=0;
			r.emv=null;
			r.entryMode="Token";
			r.fsaCard=null;
			r.isCardInserted=false;
			r.isOffline=false;
			r.merchantId=null;
			r.paymentType=null;
			r.pinVerified=false;
			r.signature=null;
			r.statusCode=Transaction.TransactionStatusCode;
			// Subtotal and total copy the approved amount after it is parsed, so with no parseable
			// amount all three are 0.
			r.subTotalAmount=r.approvedAmount;
			r.terminalId=null;
			r.tokenxml=null;
			r.totalAmount=r.approvedAmount;
			// getDateTime throws on null or too-short date, time or zone text, and that makes the
			// whole conversion throw.
			r.transactionDateTime=getDateTime(ExpressTransactionDate,ExpressTransactionTime,ExpressTransactionTimezone);
			r.transactionId=Transaction.TransactionID;
			r._links=null;
			// The log entry is the XML text of this whole reply from MakePayment.obj2xml, so the
			// source data is kept alongside the mapped fields.
			r._logs=new List<object>{MakePayment.obj2xml(this,false)};
			r._processor=null;
			r._type=null;
			r._warnings=null;
			// Approval needs any one of three things: a non-empty approval number, status code
			// "1", or status "Approved". For example, a reply with no approval number but
			// TransactionStatusCode "1" still counts as approved.
			r.isApproved=!string.IsNullOrEmpty(r.approvalNumber)||(string.Equals(r.statusCode,"1")||string.Equals(Transaction.TransactionStatus,"Approved"));
			return r;
		}
		/// <summary>
		/// Joins yyyyMMdd date text and HHmmss time text into ISO 8601 text. The offset is cut from
		/// the zone string between index 3 and the last colon, so "UTC-05:00:00" yields "-05:00"
		/// and the result reads yyyy-MM-ddTHH:mm:ss-05:00. DateTime.Parse then converts that moment
		/// to local time.
		/// </summary>
		private static DateTime getDateTime(string date,string time,string offset) {
			return DateTime.Parse(date.Substring(0,4)+"-"+date.Substring(4,2)+"-"+date.Substring(6)+"T"+time.Substring(0,2)+":"+time.Substring(2,2)+":"+time.Substring(4)+offset.Substring(3,(offset.LastIndexOf(':')-3)));
		}
	}
	/// <summary>
	/// Only the account identifier is mapped, and XmlSerializer ignores other child elements of
	/// PaymentAccount.
	/// </summary>
	[XmlRoot(ElementName="PaymentAccount",Namespace="https://transaction.elementexpress.com")]
	public class PaymentAccount {
		[XmlElement(ElementName="PaymentAccountID",Namespace="https://transaction.elementexpress.com")]
		public string PaymentAccountID { get; set; }
	}
}
