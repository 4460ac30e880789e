using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace normeto.opti.gateway
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("eligibilityresponse", Namespace = "", IsNullable = false)]
    public class GatewayEligibilityResponse
    {

        private object[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("inforeceiver", typeof(eligibilityresponseInforeceiver), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("infosource", typeof(eligibilityresponseInfosource), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("subscriber", typeof(eligibilityresponseSubscriber), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
        /// <summary>
        /// Combines benefits matching service codes into array. If nothing found, empty array.
        /// </summary>
        /// <param name="service_codes">Service codes to match.</param>
        /// <returns>Array of matching benefits.</returns>
        public eligibilityresponseSubscriberBenefit[] getBenefits(string[] service_codes)
        {
            List<eligibilityresponseSubscriberBenefit> found_benefits = new List<eligibilityresponseSubscriberBenefit>(10);
            for (int i = 0; i < service_codes.Length; i++)
            {
                eligibilityresponseSubscriberBenefit[] bens = getBenefit(service_codes[i]);
                if (bens != null && bens.Length > 0) found_benefits.AddRange(bens);
            }
            return found_benefits.ToArray();
        }
        /// <summary>
        /// Finds benefits in response
        /// </summary>
        /// <param name="service_code">The service code to match.</param>
        /// <returns>Array of matching benefits. If nothing found, empty array.</returns>
        public eligibilityresponseSubscriberBenefit[] getBenefit(string service_code)
        {
            List<eligibilityresponseSubscriberBenefit> found_benefits = new List<eligibilityresponseSubscriberBenefit>(10);
            for (int i = 0; i < Items.Length; i++)
                if (Items[i] is eligibilityresponseSubscriber)
                {
                    eligibilityresponseSubscriberBenefit[] bens = ((eligibilityresponseSubscriber)Items[i]).benefit;
                    if (bens != null)
                    {
                        for (int j = 0; j < bens.Length; j++)
                        {
                            if (bens[j].servicetypecode != null && bens[j].servicetypecode.Equals(service_code))
                            {
                                found_benefits.Add(bens[j]);
                            }
                        }
                    }
                }
            return found_benefits.ToArray();
        }
        /// <summary>
        /// Gets all the benefits
        /// </summary>
        /// <returns>Array of all benefits</returns>
        public eligibilityresponseSubscriberBenefit[] getBenefits()
        {
            for (int i = 0; i < Items.Length; i++)
                if (Items[i] is eligibilityresponseSubscriber)
                {
                    return ((eligibilityresponseSubscriber)Items[i]).benefit;
                }
            return null;
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class eligibilityresponseSubscriberBenefit
    {

        private string infoField;

        private string coveragelevelField;

        private string servicetypeField;

        private string servicetypecodeField;

        private string time_period_qualifierField;

        private string quantityqualifierField;

        private string quantityField;

        private string benefitamountField;

        private string percentField;

        private string yes_no_response_codeField;

        private string plannetworkindicatorField;

        private string plancoveragedescriptionField;

        private eligibilityresponseSubscriberBenefitBenefitentity[] benefitentityField;

        private eligibilityresponseSubscriberBenefitMessage[] messageField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string info
        {
            get
            {
                return this.infoField;
            }
            set
            {
                this.infoField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string coveragelevel
        {
            get
            {
                return this.coveragelevelField;
            }
            set
            {
                this.coveragelevelField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicetype
        {
            get
            {
                return this.servicetypeField;
            }
            set
            {
                this.servicetypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicetypecode
        {
            get
            {
                return this.servicetypecodeField;
            }
            set
            {
                this.servicetypecodeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string time_period_qualifier
        {
            get
            {
                return this.time_period_qualifierField;
            }
            set
            {
                this.time_period_qualifierField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string quantityqualifier
        {
            get
            {
                return this.quantityqualifierField;
            }
            set
            {
                this.quantityqualifierField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string benefitamount
        {
            get
            {
                return this.benefitamountField;
            }
            set
            {
                this.benefitamountField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string percent
        {
            get
            {
                return this.percentField;
            }
            set
            {
                this.percentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string yes_no_response_code
        {
            get
            {
                return this.yes_no_response_codeField;
            }
            set
            {
                this.yes_no_response_codeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string plannetworkindicator
        {
            get
            {
                return this.plannetworkindicatorField;
            }
            set
            {
                this.plannetworkindicatorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string plancoveragedescription
        {
            get
            {
                return this.plancoveragedescriptionField;
            }
            set
            {
                this.plancoveragedescriptionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("benefitentity", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public eligibilityresponseSubscriberBenefitBenefitentity[] benefitentity
        {
            get
            {
                return this.benefitentityField;
            }
            set
            {
                this.benefitentityField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("message", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public eligibilityresponseSubscriberBenefitMessage[] message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }
        /// <summary>
        /// Displays service type.
        /// </summary>
        /// <returns>Service type that the benefit applies to.</returns>
        public override string ToString()
        {
            if (servicetypecode != null || servicetype != null) return servicetypecode + " " + servicetype;
            else if (info != null) return info;
            return "No Info";
        }
        public string getText()
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(plannetworkindicator))
                sb.Append("Plan Network:").Append(plannetworkindicator).AppendLine();
            if (!string.IsNullOrEmpty(plancoveragedescription))
                sb.Append("Plan Coverage Desc:").Append(plancoveragedescription).AppendLine();
            if (!string.IsNullOrEmpty(coveragelevel))
                sb.Append("Coverage Level:").Append(coveragelevel).AppendLine();
            if (!string.IsNullOrEmpty(info))
                sb.Append("Info:").Append(info).AppendLine();
            if (message != null && message.Length > 0)
            {
                sb.Append("Message:");
                for (int i = 0; i < message.Length; i++)
                {
                    if (message[i] == null || string.IsNullOrEmpty(message[i].Value)) continue;
                    if (i != 0) sb.Append(", ");
                    sb.Append(message[i].Value);
                }
                sb.AppendLine();
            }
            if (!string.IsNullOrEmpty(percent))
                sb.Append("Percentage:").Append(percent).AppendLine();
            if (!string.IsNullOrEmpty(time_period_qualifier))
                sb.Append("Time Period:").Append(time_period_qualifier).AppendLine();
            if (!string.IsNullOrEmpty(quantity))
                sb.Append("Quantity:").Append(quantity).AppendLine();
            if (!string.IsNullOrEmpty(quantityqualifier))
                sb.Append("Quantity Qualifier:").Append(quantityqualifier).AppendLine();
            if (!string.IsNullOrEmpty(benefitamount))
                sb.Append("Benefit Amt:").Append(benefitamount).AppendLine();
            if (!string.IsNullOrEmpty(yes_no_response_code))
                sb.Append("Response Code:").Append(yes_no_response_code).AppendLine();
            if (benefitentity != null && benefitentity.Length > 0)
            {
                sb.Append("Benefit Entities:").AppendLine();
                for (int i = 0; i < benefitentity.Length; i++)
                {
                    sb.Append("Entity ").Append(i + 1).Append(':').AppendLine().Append(benefitentity[i].getText()).AppendLine();
                }
            }
            return sb.ToString();
        }

        public string getRichText()
        {
            return getRichText(false);
        }
        public string getRichText(bool title)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}").AppendLine();
            sb.Append(@"{\colortbl ;\red0\green77\blue187;}").AppendLine();
            if (title) sb.Append(@"\pard\b\fs17 " + ToString() + @" \par").AppendLine();
            sb.Append(@"\viewkind4\uc1\pard\b\fs17 Insurance Details \b0 \par").AppendLine();
            if (!string.IsNullOrEmpty(plannetworkindicator))
                sb.Append(@"\b\cf1 ").Append("PLAN NETWORK: ").Append(@"\b0\cf0 ").Append(plannetworkindicator).Append(@"\par").AppendLine();
            if (!string.IsNullOrEmpty(plancoveragedescription))
                sb.Append(@"\b\cf1 ").Append("PLAN COVERAGE DESC: ").Append(@"\b0\cf0 ").Append(plancoveragedescription).Append(@"\par").AppendLine();
            if (!string.IsNullOrEmpty(coveragelevel))
                sb.Append(@"\b\cf1 ").Append("COVERAGE LEVEL: ").Append(@"\b0\cf0 ").Append(coveragelevel).Append(@"\par").AppendLine();
            if (!string.IsNullOrEmpty(info))
                sb.Append(@"\b\cf1 ").Append("INFO: ").Append(@"\b0\cf0 ").Append(info).Append(@"\par").AppendLine();
            if (message != null && message.Length > 0)
            {
                sb.Append(@"\b\cf1 ").Append("MESSAGE: ").Append(@"\b0\cf0 ");
                for (int i = 0; i < message.Length; i++)
                {
                    if (message[i] == null || string.IsNullOrEmpty(message[i].Value)) continue;
                    sb.Append(message[i].Value);
                    sb.Append(@"\par").AppendLine();
                }
            }
            if (!string.IsNullOrEmpty(percent))
                sb.Append(@"\b\cf1 ").Append("PERCENTAGE: ").Append(@"\b0\cf0 ").Append(percent).Append(@"\par").AppendLine();
            if (!string.IsNullOrEmpty(time_period_qualifier))
                sb.Append(@"\b\cf1 ").Append("TIME PERIOD: ").Append(@"\b0\cf0 ").Append(time_period_qualifier).Append(@"\par").AppendLine();
            if (!string.IsNullOrEmpty(quantity))
                sb.Append(@"\b\cf1 ").Append("QUANTITY: ").Append(@"\b0\cf0 ").Append(quantity).Append(@"\par").AppendLine();
            if (!string.IsNullOrEmpty(quantityqualifier))
                sb.Append(@"\b\cf1 ").Append("QUANTITY QUALIFIER: ").Append(@"\b0\cf0 ").Append(quantityqualifier).Append(@"\par").AppendLine();
            if (!string.IsNullOrEmpty(benefitamount))
                sb.Append(@"\b\cf1 ").Append("BENEFIT AMT: ").Append(@"\b0\cf0 ").Append(benefitamount).Append(@"\par").AppendLine();
            if (!string.IsNullOrEmpty(yes_no_response_code))
                sb.Append(@"\b\cf1 ").Append("RESPONSE CODE: ").Append(@"\b0\cf0 ").Append(yes_no_response_code).Append(@"\par").AppendLine();
            if (benefitentity != null && benefitentity.Length > 0)
            {
                sb.Append(@"\b\cf1 ").Append("BENEFIT ENTITIES: ").Append(@"\b0\cf0 ").Append(@"\par").AppendLine();
                for (int i = 0; i < benefitentity.Length; i++)
                {
                    sb.Append(@"\b\cf1 ").Append("ENTITY ").Append(i + 1).Append(':').Append(@"\b0\cf0 ").Append(@"\par").AppendLine().Append(benefitentity[i].getRichText()).Append(@"\par").AppendLine();
                }
            }

            sb.Append(@"\fs22\lang9\par").AppendLine().Append('}');
            return sb.ToString();
        }

        /// <summary>
        /// Gets all the Eligibility Benefits in the Tag
        /// </summary>
        /// <param name="tc">The Tab Control</param>
        /// <returns></returns>
        public static eligibilityresponseSubscriberBenefit[] getBenefits(System.Windows.Forms.TabControl tc)
        {
            if (tc == null || !(tc.Tag is eligibilityresponseSubscriberBenefit[])) return null;
            eligibilityresponseSubscriberBenefit[] bens = (eligibilityresponseSubscriberBenefit[])tc.Tag;
            return bens;
        }
        /// <summary>
        /// Gets the Benefit for the given Name. Should be the Service Code
        /// </summary>
        /// <param name="tc">The Tab Control</param>
        /// <param name="name">The Name of the Benefit</param>
        /// <returns></returns>
        public static eligibilityresponseSubscriberBenefit getBenefit(System.Windows.Forms.TabControl tc, string name)
        {
            eligibilityresponseSubscriberBenefit[] bens = getBenefits(tc);
            if (bens == null) return null;
            for (int i = 0; i < bens.Length; i++)
                if (string.Equals(bens[i].ToString(), name)) return bens[i];
            return null;
        }
        /// <summary>
        /// Makes Tab Control with Rich Text Boxes for each Benefit.
        /// </summary>
        /// <param name="tc">Tab Control to make it</param>
        /// <param name="cb">ComboBox to Populate</param>
        /// <param name="bens">Array of Benefitss</param>
        public static void makeTabControl(System.Windows.Forms.TabControl tc, System.Windows.Forms.ComboBox cb, eligibilityresponseSubscriberBenefit[] bens)
        {
            if (tc == null || tc.Disposing || tc.IsDisposed || cb == null || cb.Disposing || cb.IsDisposed) return;
            tc.TabPages.Clear();
            cb.Items.Clear();
            tc.Tag = bens;
            for (int i = 0; i < bens.Length; i++)
            {
                string name = bens[i].ToString();
                if (!tc.TabPages.ContainsKey(name))
                {
                    cb.Items.Add(name);
                    tc.TabPages.Add(name, name);
                    System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();
                    rtb.Multiline = true;
                    rtb.Location = new System.Drawing.Point(3, 3);
                    rtb.Size = new System.Drawing.Size(tc.TabPages[0].Size.Width - 6, tc.TabPages[0].Size.Height - 6);
                    rtb.Rtf = bens[i].getRichText();
                    rtb.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                    rtb.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
                    tc.TabPages[name].Controls.Add(rtb);
                }
                else
                {
                    System.Windows.Forms.Clipboard.SetData(System.Windows.Forms.DataFormats.Rtf, bens[i].getRichText());
                    ((System.Windows.Forms.RichTextBox)tc.TabPages[name].Controls[0]).Paste();
                }
            }
            cb.Enabled = cb.Items.Count > 0;
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class eligibilityresponseSubscriberBenefitBenefitentity
    {

        private string nameField;

        private string benefit_related_entity_address_1Field;

        private string benefit_related_entity_address_2Field;

        private string benefit_related_entity_cityField;

        private string benefit_related_entity_stateField;

        private string benefit_related_entity_zipField;

        private string communicationnumberqualifierField;

        private string communicationnumberField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string benefit_related_entity_address_1
        {
            get
            {
                return this.benefit_related_entity_address_1Field;
            }
            set
            {
                this.benefit_related_entity_address_1Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string benefit_related_entity_address_2
        {
            get
            {
                return this.benefit_related_entity_address_2Field;
            }
            set
            {
                this.benefit_related_entity_address_2Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string benefit_related_entity_city
        {
            get
            {
                return this.benefit_related_entity_cityField;
            }
            set
            {
                this.benefit_related_entity_cityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string benefit_related_entity_state
        {
            get
            {
                return this.benefit_related_entity_stateField;
            }
            set
            {
                this.benefit_related_entity_stateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string benefit_related_entity_zip
        {
            get
            {
                return this.benefit_related_entity_zipField;
            }
            set
            {
                this.benefit_related_entity_zipField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string communicationnumberqualifier
        {
            get
            {
                return this.communicationnumberqualifierField;
            }
            set
            {
                this.communicationnumberqualifierField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string communicationnumber
        {
            get
            {
                return this.communicationnumberField;
            }
            set
            {
                this.communicationnumberField = value;
            }
        }
        /// <summary>
        /// Displays the entity name if found
        /// </summary>
        /// <returns>Entity name</returns>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(name)) return name;
            return "";
        }
        /// <summary>
        /// Creates String of Text Formatted to Display With Address
        /// </summary>
        /// <returns>Formatted String</returns>
        public string getText()
        {
            StringBuilder sb = new StringBuilder();
            string address = normeto.opti.utilities.Utilities.getAddressInfo(ToString(), benefit_related_entity_address_1, benefit_related_entity_address_2, benefit_related_entity_city, benefit_related_entity_state, benefit_related_entity_zip, true, null, true);
            if (!string.IsNullOrEmpty(address)) sb.Append(address).AppendLine();
            if (!string.IsNullOrEmpty(communicationnumber))
            {
                long phone_test;
                if (long.TryParse(communicationnumber, out phone_test))
                    sb.Append(normeto.opti.utilities.Utilities.displayPhone(communicationnumber, normeto.opti.utilities.Utilities.DisplayPhoneType.Generic)).AppendLine();
                else
                    sb.Append(communicationnumber).AppendLine();
            }
            if (!string.IsNullOrEmpty(communicationnumberqualifier)) sb.Append("Comm Type:").Append(communicationnumberqualifier).AppendLine();
            return sb.ToString();
        }

        public string getRichText()
        {
            return getText().Replace("\r", "\\par \r");
        }
    }
}
