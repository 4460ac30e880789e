using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace normeto.opti.gateway
{
    /// <remarks/>
    [GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "GatewayEDI.WebServices")]
    public class WSEligibilityResponse
    {

        private string responseAsRawStringField;

        private string responseAsXmlField;

        private ValidationFailureCollection extraProcessingInfoField;

        private SuccessCode successCodeField;

        private WSEligibilityInquiry originalInquiryField;

        /// <remarks/>
        public string ResponseAsRawString
        {
            get
            {
                return this.responseAsRawStringField;
            }
            set
            {
                this.responseAsRawStringField = value;
            }
        }

        /// <remarks/>
        public string ResponseAsXml
        {
            get
            {
                return this.responseAsXmlField;
            }
            set
            {
                this.responseAsXmlField = value;
            }
        }

        /// <remarks/>
        public ValidationFailureCollection ExtraProcessingInfo
        {
            get
            {
                return this.extraProcessingInfoField;
            }
            set
            {
                this.extraProcessingInfoField = value;
            }
        }

        /// <remarks/>
        public SuccessCode SuccessCode
        {
            get
            {
                return this.successCodeField;
            }
            set
            {
                this.successCodeField = value;
            }
        }

        /// <remarks/>
        public WSEligibilityInquiry OriginalInquiry
        {
            get
            {
                return this.originalInquiryField;
            }
            set
            {
                this.originalInquiryField = value;
            }
        }
        /// <summary>
        /// String Value based Success Code.
        /// </summary>
        /// <returns>Success Code</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(SuccessCode);
            if (!string.IsNullOrEmpty(ResponseAsRawString)) sb.Append(' ').Append(':').Append(' ').Append(ResponseAsRawString);
            if (ExtraProcessingInfo != null)
            {
                if (ExtraProcessingInfo.AllMessages != null && ExtraProcessingInfo.AllMessages.Length != 0)
                {
                    sb.AppendLine().Append("Extra Info:").AppendLine();
                    for (int i = 0; i < ExtraProcessingInfo.AllMessages.Length; i++) sb.Append(ExtraProcessingInfo.AllMessages[i].ToString()).AppendLine();
                }
            }
            return sb.ToString();
        }
    }
}
