/*
 * Defines the instruction section's code and its blank form. The blank form has no entries, and
 * its narrative is one fixed sentence. The constructor that takes a ccdWrapper passes the owning
 * wrapper to the base section.
 */
using System.Xml.Serialization;
using System.Xml.Schema;


using CCD_SDTC;

using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {     
		#region instructionSection

        public partial class instructionSection : ccdSection
        {
            override protected string SectionCode
            {
                get { return "69730-0"; }
            }

            public instructionSection()
            { }
            override protected void generateBlank()
            {
                // This local shadows the section field, and it is only the narrative text handed
                // to initSection.
                StrucDocText section = new StrucDocText(); 
                section.Text = new string[1] { "Instructions Unknown" };
                initSection(null, null, section, true);
            }
            public instructionSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }
        }
        #endregion instructionSection
    }
}
