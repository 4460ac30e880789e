/*
 * Reuses the whole 2017 header, including its provider fallbacks, date formats and en-US language
 * code, and changes only the section types that are created and initialised, plus one template
 * identifier. createBlankSections and generateBody fetch the same three 2018 section types from
 * sectionColl, so the two must be changed together.
 */
using System.Collections.Generic;

namespace normeto.libs
{
	public class ccdWrapper_qrdaCat1_AOAMORE_2018 : ccdWrapper_qrdaCat1_AOAMORE_2017
	{
		public ccdWrapper_qrdaCat1_AOAMORE_2018( int acctid, Employee doc, CQM.Calculator_ValvaRel cqmCalc, bool debug ) : base( acctid, doc, cqmCalc, debug )
		{
		}

		protected override void createBlankSections()
		{
			var sect1 = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat1_AOAMORE_2018>( null );
			sect1.createBlank();
			var sect2 = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2018>( null );
			sect2.createBlank();
			var sect3 = this.sectionColl.getSection<ccdWrapper.patientDataSection_AOAMORE_2018>( null );
			sect3.createBlank();
		}

		/// <summary>
		/// Same four roots as the 2017 list; only the third identifier's extension differs.
		/// </summary>
		protected override CCD_SDTC.II[] generateHeader_templateId()
		{
			List<CCD_SDTC.II> ids = new List<CCD_SDTC.II>();
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.22.1.1", null, "2015-08-01" ) );
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.24.1.1", null, "2016-02-01" ) );
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.24.1.2", null, "2016-08-01" ) );
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.3.6167.1.1.1", null, "2017-03-01" ) );
			return ids.ToArray();
		}

		/// <summary>
		/// Initialises the three 2018 sections with cqmCalc in the order createBlankSections made
		/// them.
		/// </summary>
		protected override void generateBody()
		{
			ccdWrapper.measureSection_qrdaCat1_AOAMORE_2018 sect1 = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat1_AOAMORE_2018>( null );
			sect1.init( this.cqmCalc );
			ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2018 sect2 = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2018>( null );
			sect2.init( this.cqmCalc );
			ccdWrapper.patientDataSection_AOAMORE_2018 sect3 = this.sectionColl.getSection<ccdWrapper.patientDataSection_AOAMORE_2018>( null );
			sect3.init( this.cqmCalc );
		}

	}
}
