/*
 * Builds the header of an HL7 CDA document for a CQM report from company, location, patient and
 * encounter data, then initialises measure, reporting-parameters and patient-data sections through
 * the shared sectionColl. generateHeader first settles provider, npi and tin, because the author,
 * the legal authenticator taken from the informant and the performer entries read them, then fills
 * the remaining header fields in document order. Unlike the AOAMORE wrappers, it searches for the
 * provider on every call, keeps the base date formats, uses its own four template identifiers and
 * returns eng as the patient language.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs
{
	public class ccdWrapper_qrdaCat1_MU3 : ccdWrapper_qrdaCat1
	{
		public ccdWrapper_qrdaCat1_MU3( int acctid, Employee doc, CQM.Calculator_ValvaRel cqmCalc, bool debug ) : base( acctid, doc, cqmCalc, debug )
		{
		}

		/// <summary>
		/// Creates the three MU3 sections blank; generateBody later looks up the same types to
		/// initialise them.
		/// </summary>
		protected override void createBlankSections()
		{
			var sect1 = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat1_MU3>( null );
			sect1.createBlank();
			var sect2 = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat1_MU3>( null );
			sect2.createBlank();
			var sect3 = this.sectionColl.getSection<ccdWrapper.patientDataSection_MU3>( null );
			sect3.createBlank();
		}

		/// <summary>
		/// Resets alAddWrap, resolves company and location, picks provider, npi and tin, then
		/// writes the header fields, record target, author, custodian, legal authenticator and
		/// documentationOf onto this.ccd.
		/// </summary>
		protected override void generateHeader()
		{
			this.alAddWrap = null;
			Company company = cqmCalc.AppDataCont.getCompany(false);
			List<NORMETOLocation> ls = NORMETOAdmin.Admin.AppDataCont.getLocations(false);
			// Location whose locid matches the admin locid under CompareLocid; the as cast gives
			// null for any other result type.
			NORMETOLocation loc = ValneVo.SearchList_GetFirstMatching<NORMETOLocation>( new NORMETOLocation( NORMETOAdmin.Admin.locid ), ls, NORMETOLocation.CompareLocid() ) as NORMETOLocation;
			List<MedComp> meds = cqmCalc.PatientDataCont.mcs_dateTimeSorted_list;
			// getLastDoctorWithValidNpi scans the reversed list, while meds keeps its sorted order
			// for meds[0] below.
			List<MedComp> medsReverse = ValneVo.getNewList<MedComp>( meds );
			ValneVo.reverse<MedComp>( medsReverse );
			// Any provider set before this call is overwritten here; the chain goes from the last
			// doctor with a valid npi over the reversed encounters, to the first employee doctor
			// with one, to the first doctor at all.
			this.provider = MedComp.getLastDoctorWithValidNpi( medsReverse, cqmCalc.AppDataCont.getEmployees(), out this.npi, out this.tin );
			if ( this.provider == null )
				this.provider = Employee.getFirstDoctorWithValidNpi( cqmCalc.AppDataCont.getEmployees(), out this.npi, out this.tin );
			// getFirstDoctor sets no npi or tin, so these still hold what the two earlier out
			// calls returned.
			if ( this.provider == null )
				this.provider = Employee.getFirstDoctor( cqmCalc.AppDataCont.getEmployees() );
			// Blank values fall back to the company's group NPI and tax id for the admin location.
			if ( String.IsNullOrEmpty( this.npi ) )
				this.npi = cqmCalc.AppDataCont.getCompany(false).getPlainGroupNPI( NORMETOAdmin.Admin.locid );
			if ( String.IsNullOrEmpty( this.tin ) )
				this.tin = cqmCalc.AppDataCont.getCompany(false).getPlainTaxId( NORMETOAdmin.Admin.locid );
			// After reduction with getNumericStr, an npi that is not 10 characters long or a tin
			// that is not 9 becomes null.
			this.npi = NORMETOString.getNumericStr( this.npi );
			if ( NORMETOString.getLength( this.npi ) != 10 )
				this.npi = null;
			this.tin = NORMETOString.getNumericStr( this.tin );
			if ( NORMETOString.getLength( this.tin ) != 9 )
				this.tin = null;

			MedComp current_medComp = null;
			if ( ValneVo.NotNullOrEmpty<MedComp>( meds ) )
				current_medComp = meds[0];
			DateTime now = NORMETOClock.getNow();
			// Debug mode zeroes the seconds and fraction, e.g. 09:05:59.900 becomes 09:05:00, and
			// the rebuilt value has DateTimeKind.Unspecified.
			if ( this.debug )
				now = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0 );

			// templateId, code and title are taken from overridable methods; setId and
			// versionNumber below are fixed literals.
			this.ccd.realmCode = new CCD_SDTC.CS[] { ccdWrapper.usRealmCode() };
			this.ccd.typeId = ccdWrapper.createRootTypeId();
			this.ccd.templateId = generateHeader_templateId();
			this.ccd.id = ccdWrapper.createUniqueId();
			this.ccd.code = generateHeader_code();
			this.ccd.title = generateHeader_title();
			this.ccd.effectiveTime = ccdWrapper.createTimestamp( now, this.HeaderEffectiveTimeDateFormat, false );
			this.ccd.confidentialityCode = ccdWrapper.confidentialityCode();
			this.ccd.languageCode = ccdWrapper.englishLanguage_sdtc();
			this.ccd.setId = new CCD_SDTC.II();
			this.ccd.setId.extension = "111199021";
			this.ccd.setId.root = "2.16.840.1.113883.19";
			this.ccd.versionNumber = new CCD_SDTC.INT();
			this.ccd.versionNumber.value = "1";

			CCD_SDTC.POCD_MT000040RecordTarget recordTarget = new CCD_SDTC.POCD_MT000040RecordTarget();
			recordTarget.typeCode = null;
			recordTarget.contextControlCode = null;
			AuditLog_RecordAction.AddWrapper outalAddWrap;
			Patient patient = this.cqmCalc.PatientDataCont.PatientProp;
			// The patient role reports its audit data through outalAddWrap, which is then merged
			// into alAddWrap.
			recordTarget.patientRole = this.createPatientRole( patient, company, loc, true, null, out outalAddWrap );
			AuditLog_RecordAction.AddWrapper.addDataTypesFromOther( ref this.alAddWrap, outalAddWrap );
			this.ccd.recordTarget = new CCD_SDTC.POCD_MT000040RecordTarget[] { recordTarget };

			// Author time reuses the header effectiveTime object; legal.time below points to the
			// same object.
			CCD_SDTC.POCD_MT000040Author author = this.createAuthor( this.ccd.effectiveTime, company, loc, this.provider );
			this.ccd.author = new CCD_SDTC.POCD_MT000040Author[] { author };
			CCD_SDTC.POCD_MT000040AssignedCustodian custody = new CCD_SDTC.POCD_MT000040AssignedCustodian();
			custody.classCode = null;
			custody.representedCustodianOrganization = this.createCustodianOrg( company, loc );

			this.ccd.custodian = new CCD_SDTC.POCD_MT000040Custodian();
			this.ccd.custodian.typeCode = null;
			this.ccd.custodian.assignedCustodian = custody;
			// A single informant is built from provider, company and loc only so its Item can
			// become the legal authenticator's assignedEntity; the as cast yields null if Item is
			// another type.
			List<CCD_SDTC.POCD_MT000040Informant12> inforList = null;
			ValneVo.Add<CCD_SDTC.POCD_MT000040Informant12>( ref inforList, this.createInformant( provider, company, loc ) );
			this.ccd.informant = ValneVo.ToArray<CCD_SDTC.POCD_MT000040Informant12>( inforList );

			CCD_SDTC.POCD_MT000040LegalAuthenticator legal = new CCD_SDTC.POCD_MT000040LegalAuthenticator();
			this.ccd.legalAuthenticator = legal;
			legal.typeCode = null;
			legal.contextControlCode = null;
			legal.time = this.ccd.effectiveTime;
			legal.signatureCode = ccdWrapper.createCodeS( "S" );
			legal.assignedEntity = this.ccd.informant[0].Item as CCD_SDTC.POCD_MT000040AssignedEntity;
			// informant must be read before this line clears it, which leaves the header without
			// an informant.
			this.ccd.informant = null;

			// Start and end default to today and now and are replaced by the first sorted
			// encounter's start and end when meds has entries.
			DateTime? effectiveDate = DateTime.Today;
			DateTime? effectiveEndDate = DateTime.Now;
			if ( current_medComp != null )
			{
				effectiveDate = current_medComp.startDateTime;
				effectiveEndDate = current_medComp.endDateTime;
			}
			if ( this.debug ) {
				if ( effectiveDate.HasValue )
					effectiveDate = new DateTime( effectiveDate.Value.Year, effectiveDate.Value.Month, effectiveDate.Value.Day, effectiveDate.Value.Hour, effectiveDate.Value.Minute, 0 );
				if ( effectiveEndDate.HasValue )
					effectiveEndDate = new DateTime( effectiveEndDate.Value.Year, effectiveEndDate.Value.Month, effectiveEndDate.Value.Day, effectiveEndDate.Value.Hour, effectiveEndDate.Value.Minute, 0 );
			}
			CCD_SDTC.IVL_TS timeInter = ccdWrapper.createTimeIntervalWithDateTime( effectiveDate, effectiveEndDate );
			// documentationOf holds one PCPR service event whose low and high are both now
			// formatted as yyyyMMdd, so both ends name the same day.
			CCD_SDTC.POCD_MT000040DocumentationOf docu = new CCD_SDTC.POCD_MT000040DocumentationOf();
			this.ccd.documentationOf = new CCD_SDTC.POCD_MT000040DocumentationOf[] { docu };
			docu.typeCode = "DOC";
			docu.serviceEvent = new CCD_SDTC.POCD_MT000040ServiceEvent();
			docu.serviceEvent.classCode = "PCPR";
			docu.serviceEvent.moodCode = null;
			docu.serviceEvent.effectiveTime = new CCD_SDTC.IVL_TS();
			docu.serviceEvent.effectiveTime.ItemsElementName = new CCD_SDTC.ItemsChoiceType2[2];
			docu.serviceEvent.effectiveTime.ItemsElementName[0] = CCD_SDTC.ItemsChoiceType2.low;
			docu.serviceEvent.effectiveTime.ItemsElementName[1] = CCD_SDTC.ItemsChoiceType2.high;
			docu.serviceEvent.effectiveTime.Items = new CCD_SDTC.QTY[2];
			// The same xm instance is placed in four slots, service event low and high and
			// performer low and high, so one change to it shows in all of them.
			CCD_SDTC.IVXB_TS xm = new CCD_SDTC.IVXB_TS();
			xm.value = now.ToString( "yyyyMMdd" );
			docu.serviceEvent.effectiveTime.Items[0] = xm;
			docu.serviceEvent.effectiveTime.Items[1] = xm;
			CCD_SDTC.POCD_MT000040Performer1 perfomer1 = new CCD_SDTC.POCD_MT000040Performer1();
			perfomer1.time = new CCD_SDTC.IVL_TS();
			perfomer1.time.ItemsElementName = new CCD_SDTC.ItemsChoiceType2[2];
			perfomer1.time.ItemsElementName[0] = CCD_SDTC.ItemsChoiceType2.low;
			perfomer1.time.ItemsElementName[1] = CCD_SDTC.ItemsChoiceType2.high;
			perfomer1.time.Items = new CCD_SDTC.QTY[2];
			perfomer1.time.Items[0] = xm;
			perfomer1.time.Items[1] = xm;
			perfomer1.assignedEntity = new CCD_SDTC.POCD_MT000040AssignedEntity();
			perfomer1.assignedEntity.classCode = null;
			// npi goes on the performer's assigned entity and tin on its represented organization,
			// each under its own fixed root, with nullFlavor NA when the value was blanked above.
			CCD_SDTC.II npiInd = new CCD_SDTC.II();
			npiInd.root = "2.16.840.1.113883.4.6";
			if ( !String.IsNullOrEmpty( this.npi ) )
				npiInd.extension = this.npi;
			else
				npiInd.nullFlavor = "NA";
			perfomer1.assignedEntity.id = new CCD_SDTC.II[] { npiInd };
			perfomer1.assignedEntity.representedOrganization = new CCD_SDTC.POCD_MT000040Organization();
			npiInd = new CCD_SDTC.II();
			npiInd.root = "2.16.840.1.113883.4.2";
			if ( !String.IsNullOrEmpty( this.tin ) )
				npiInd.extension = this.tin;
			else
				npiInd.nullFlavor = "NA";
			perfomer1.assignedEntity.representedOrganization.id = new CCD_SDTC.II[] { npiInd };
			perfomer1.assignedEntity.representedOrganization.name = new CCD_SDTC.ON[1];
			perfomer1.assignedEntity.representedOrganization.name[0] = new CCD_SDTC.ON();
			// Organization name is the company name from a fresh getCompany(false) call.
			perfomer1.assignedEntity.representedOrganization.name[0].Text = new string[] { cqmCalc.AppDataCont.getCompany(false).name };
			docu.serviceEvent.performer = new CCD_SDTC.POCD_MT000040Performer1[1];
			docu.serviceEvent.performer[0] = perfomer1;
		}

		protected override CCD_SDTC.ST generateHeader_title()
		{
			return ccdWrapper.createString( "eCQM, CQM Reporting" );
		}

		/// <summary>
		/// Four template identifiers; the fourth root and its extension differ from the AOAMORE
		/// 2017 list.
		/// </summary>
		protected override CCD_SDTC.II[] generateHeader_templateId()
		{
			List<CCD_SDTC.II> ids = new List<CCD_SDTC.II>();
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.22.1.1", null, "2015-08-01" ) );
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.24.1.1", null, "2016-02-01" ) );
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.24.1.2", null, "2016-02-01" ) );
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.24.1.3", null, "2016-03-01" ) );
			return ids.ToArray();
		}

		/// <summary>
		/// Ignores si and always returns eng.
		/// </summary>
		public override CCD_SDTC.CS createPatientLanguageCode( SelectableItem si )
		{
			return ccdWrapper.createCodeS( "eng" );
		}

		/// <summary>
		/// Initialises the three MU3 sections with cqmCalc in the order createBlankSections created
		/// them.
		/// </summary>
		protected override void generateBody()
		{
			ccdWrapper.measureSection_qrdaCat1_MU3 sect1 = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat1_MU3>( null );
			sect1.init( this.cqmCalc );
			ccdWrapper.reportingParametersSection_qrdaCat1_MU3 sect2 = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat1_MU3>( null );
			sect2.init( this.cqmCalc );
			ccdWrapper.patientDataSection_MU3 sect3 = this.sectionColl.getSection<ccdWrapper.patientDataSection_MU3>( null );
			sect3.init( this.cqmCalc );
		}

	}
}
