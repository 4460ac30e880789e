/*
 * Extends the 2018 wrapper, so the header still comes from the 2017 generateHeader, and swaps in
 * the 2019 measure, reporting-parameters and patient-data section types for both creation and
 * initialisation. Its template identifier list is shorter than the earlier years'.
 */
using System.Collections.Generic;

namespace normeto.libs
{
	public class ccdWrapper_qrdaCat1_AOAMORE_2019 : ccdWrapper_qrdaCat1_AOAMORE_2018
	{
		public ccdWrapper_qrdaCat1_AOAMORE_2019( int acctid, Employee doc, CQM.Calculator_ValvaRel cqmCalc, bool debug ) : base( acctid, doc, cqmCalc, debug )
		{
		}

		protected override void createBlankSections()
		{
			var sect1 = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat1_AOAMORE_2019>( null );
			sect1.createBlank();
			var sect2 = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2019>( null );
			sect2.createBlank();
			var sect3 = this.sectionColl.getSection<ccdWrapper.patientDataSection_AOAMORE_2019>( null );
			sect3.createBlank();
		}

		/// <summary>
		/// Three identifiers instead of four: the last root of the earlier lists is left out, and
		/// the second and third share one extension.
		/// </summary>
		protected override CCD_SDTC.II[] generateHeader_templateId()
		{
			List<CCD_SDTC.II> ids = new List<CCD_SDTC.II>();
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.22.1.1", null, "2015-08-01" ) );
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.24.1.1", null, "2017-08-01" ) );
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.24.1.2", null, "2017-08-01" ) );
			return ids.ToArray();
		}

		/// <summary>
		/// Uses the same three 2019 section types as createBlankSections, in the same order, each
		/// initialised with cqmCalc.
		/// </summary>
		protected override void generateBody()
		{
			ccdWrapper.measureSection_qrdaCat1_AOAMORE_2019 sect1 = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat1_AOAMORE_2019>( null );
			sect1.init( this.cqmCalc );
			ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2019 sect2 = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2019>( null );
			sect2.init( this.cqmCalc );
			ccdWrapper.patientDataSection_AOAMORE_2019 sect3 = this.sectionColl.getSection<ccdWrapper.patientDataSection_AOAMORE_2019>( null );
			sect3.init( this.cqmCalc );
		}

	}
}
