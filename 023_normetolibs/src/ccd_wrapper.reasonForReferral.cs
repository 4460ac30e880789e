/*
 * Builds the reason for referral section. Its narrative is a single string taken from the first
 * item of itemList with line breaks removed, and it has no entries. generateBlank uses a fixed
 * sentence instead. The header lists the same template id twice, once without and once with an
 * extension.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;


using CCD_SDTC;

using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {     
		#region reasonForReferralSection

        public class reasonForReferralSection : ccdSection
        {
            override protected string SectionCode
            {
                get { return "42349-1"; }
            }

            public reasonForReferralSection() 
            { }
            override protected void generateBlank()
            {
                StrucDocText section = new StrucDocText();
                section.Text = new string[1] { "Reason for Referral Unknown" };
                initSection(null, null, section, true);
            }
            public reasonForReferralSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }
            override protected void generateSectionHeader()
            {
                List<II> templateIds = new List<II>();
                templateIds.Add(createIdentifier("1.3.6.1.4.1.19376.1.5.3.1.3.1", "Reason for referral"));
                templateIds.Add(createIdentifier("1.3.6.1.4.1.19376.1.5.3.1.3.1", "Reason for referral", "2014-06-09"));
                section.templateId = templateIds.ToArray();
            }
            protected override void generateHtml()
            {
                // Only itemList[0] is read, and only when it is a non-empty string; in any other
                // case the section is left untouched.
                if (!ValneVo.NotNullOrEmpty(itemList) || itemList[0] == null || !(itemList[0] is String) || String.IsNullOrEmpty((String)itemList[0]))
                    return;

                // initSection runs with no entries or text and the last flag true, and the text is
                // then set directly on the section.
                initSection(null, null, null, true);

                section.text = new StrucDocText();
                section.text.Text = new string[1];

                string s = (String)itemList[0];
                // Line breaks are removed without a space, so "Chest\npain" becomes "Chestpain".
                s = s.Replace("\r", String.Empty);
                s = s.Replace("\n", String.Empty);
                
                section.text.Text[0] = s;
            }
        }
        #endregion reasonForReferralSection
    }
}
