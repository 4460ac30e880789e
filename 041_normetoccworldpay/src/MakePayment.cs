using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using normeto.libs;

namespace normeto.cc.worldpay {
	/// <summary>
	/// connectWpay.exe's window: runs one payment through the card processor, then writes the
	/// reply for CC_Wpay_Wrapper to standard output, after the marker "alexRules:", as encrypted
	/// SaleResponse JSON, and closes.
	/// </summary>
	public class MakePayment : Form {
		/// <summary>
		/// The card processor: the payment and the previous reference (voids and returns) in, the
		/// processor's reply out. The processor is an outside service that is not reached from
		/// here: the default answers declined. A test sets its own.
		/// </summary>
		public static Func<PaymentInfo,string,SaleResponse> Processor=declined;

		private readonly PaymentInfo info;
		private readonly string previousReference;
		private Label statusLabel;

		public MakePayment(PaymentInfo info,string previousReference) {
			this.info=info;
			this.previousReference=previousReference;
			statusLabel=new Label();
			statusLabel.Dock=DockStyle.Fill;
			statusLabel.TextAlign=ContentAlignment.MiddleCenter;
			statusLabel.Text="Processing payment...";
			Controls.Add(statusLabel);
			ClientSize=new Size(320,90);
			FormBorderStyle=FormBorderStyle.FixedDialog;
			StartPosition=FormStartPosition.CenterScreen;
			Text="Worldpay";
		}

		protected override void OnShown(EventArgs e) {
			base.OnShown(e);
			SaleResponse r;
			try {
				r=info==null?declined(null,previousReference,"No payment information was given"):Processor(info,previousReference);
			} catch(Exception ex) {
				r=declined(info,previousReference,ex.Message);
			}
			Console.Write("alexRules:"+NORMETOAdmin.encrypt(JsonConvert.SerializeObject(r)));
			Console.Out.Flush();
			Close();
		}

		private static SaleResponse declined(PaymentInfo info,string previousReference) {
			return declined(info,previousReference,"The card processor declined the transaction");
		}

		private static SaleResponse declined(PaymentInfo info,string previousReference,string message) {
			SaleResponse r=new SaleResponse();
			r.statusCode="DECLINE";
			r.isApproved=false;
			r.approvedAmount=0;
			r.currencyCode="Usd";
			r.transactionDateTime=DateTime.Now;
			r._hasErrors=true;
			r._errors=new List<object>{message};
			return r;
		}

		/// <summary>
		/// The object as XML text; clean leaves out the XML declaration and the namespace
		/// declarations.
		/// </summary>
		public static string obj2xml(object o,bool clean) {
			if(o==null) return null;
			XmlSerializer serializer=new XmlSerializer(o.GetType());
			XmlWriterSettings settings=new XmlWriterSettings();
			settings.OmitXmlDeclaration=clean;
			StringBuilder sb=new StringBuilder();
			using(XmlWriter writer=XmlWriter.Create(sb,settings)) {
				if(clean) {
					XmlSerializerNamespaces ns=new XmlSerializerNamespaces();
					ns.Add("","");
					serializer.Serialize(writer,o,ns);
				} else serializer.Serialize(writer,o);
			}
			return sb.ToString();
		}
	}
}
