using System.Xml.Serialization;

namespace normeto.cc.worldpay {
	// The parts of an Express transaction reply that TransResponse reads (written from its use).
	[XmlRoot(ElementName="Transaction",Namespace="https://transaction.elementexpress.com")]
	public class Transaction {
		[XmlElement(ElementName="TransactionID",Namespace="https://transaction.elementexpress.com")]
		public string TransactionID { get; set; }
		[XmlElement(ElementName="ApprovalNumber",Namespace="https://transaction.elementexpress.com")]
		public string ApprovalNumber { get; set; }
		[XmlElement(ElementName="ApprovedAmount",Namespace="https://transaction.elementexpress.com")]
		public string ApprovedAmount { get; set; }
		[XmlElement(ElementName="TransactionStatus",Namespace="https://transaction.elementexpress.com")]
		public string TransactionStatus { get; set; }
		/// <summary>
		/// The code is a separate string from TransactionStatus, so a caller can test the code
		/// without reading the status text.
		/// </summary>
		[XmlElement(ElementName="TransactionStatusCode",Namespace="https://transaction.elementexpress.com")]
		public string TransactionStatusCode { get; set; }
	}
	/// <summary>
	/// XmlRoot applies only when Batch is itself the document root. HostBatchID is the one element
	/// read from it.
	/// </summary>
	[XmlRoot(ElementName="Batch",Namespace="https://transaction.elementexpress.com")]
	public class Batch {
		[XmlElement(ElementName="HostBatchID",Namespace="https://transaction.elementexpress.com")]
		public string HostBatchID { get; set; }
	}
	/// <summary>
	/// Only the masked number and BIN are mapped, never a full card number.
	/// </summary>
	[XmlRoot(ElementName="Card",Namespace="https://transaction.elementexpress.com")]
	public class Card {
		[XmlElement(ElementName="CardNumberMasked",Namespace="https://transaction.elementexpress.com")]
		public string CardNumberMasked { get; set; }
		[XmlElement(ElementName="CardLogo",Namespace="https://transaction.elementexpress.com")]
		public string CardLogo { get; set; }
		[XmlElement(ElementName="BIN",Namespace="https://transaction.elementexpress.com")]
		public string BIN { get; set; }
		/// <summary>
		/// Month and year stay strings, so a leading zero such as "05" is kept.
		/// </summary>
		[XmlElement(ElementName="ExpirationMonth",Namespace="https://transaction.elementexpress.com")]
		public string ExpirationMonth { get; set; }
		[XmlElement(ElementName="ExpirationYear",Namespace="https://transaction.elementexpress.com")]
		public string ExpirationYear { get; set; }
	}
}
