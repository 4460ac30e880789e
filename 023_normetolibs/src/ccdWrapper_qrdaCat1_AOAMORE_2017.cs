/*
 * Fills in the header of an HL7 CDA document (the POCD_MT000040 types) from the CQM calculator's
 * company, location, patient and encounter data, and sets up three body sections through the
 * shared sectionColl. createBlankSections and generateBody look up the same three section types by
 * type, the first calling createBlank and the second init with cqmCalc, so a subclass that swaps
 * section types must change both. generateHeader settles provider, npi and tin first, because the
 * author, informant, legal authenticator and performer entries built later read them. The two
 * format overrides give header and long body timestamps the same pattern ending in an offset
 * specifier.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs
{
	public class ccdWrapper_qrdaCat1_AOAMORE_2017 : ccdWrapper_qrdaCat1
	{
		/// <summary>
		/// Pattern from year down to seconds followed by a zzzz offset specifier; used for the
		/// header effectiveTime, which the author and legal authenticator then share as one object.
		/// </summary>
		override public String HeaderEffectiveTimeDateFormat { get { return "yyyyMMddHHmmsszzzz"; } }
		/// <summary>
		/// Overrides the long body date format with the same pattern as the header format above.
		/// </summary>
		override public String BodyEffectiveTimeLongDateFormat { get { return "yyyyMMddHHmmsszzzz"; } }

		public ccdWrapper_qrdaCat1_AOAMORE_2017( int acctid, Employee doc, CQM.Calculator_ValvaRel cqmCalc, bool debug ) : base( acctid, doc, cqmCalc, debug )
		{
		}

		/// <summary>
		/// Creates empty versions of the measure, reporting-parameters and patient-data sections,
		/// each fetched from sectionColl by its 2017 type; generateBody fetches these same types
		/// again to initialise them.
		/// </summary>
		protected override void createBlankSections()
		{
			var sect1 = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat1_AOAMORE_2017>( null );
			sect1.createBlank();
			var sect2 = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2017>( null );
			sect2.createBlank();
			var sect3 = this.sectionColl.getSection<ccdWrapper.patientDataSection_AOAMORE_2017>( null );
			sect3.createBlank();
		}

		/// <summary>
		/// Builds the header of this.ccd in a fixed order: provider and identifiers first, then
		/// document metadata, record target, author, custodian, legal authenticator and the
		/// documentationOf service event. alAddWrap starts from null before the patient role adds
		/// its audit data.
		/// </summary>
		protected override void generateHeader()
		{
			this.alAddWrap = null;
			Company company = cqmCalc.AppDataCont.getCompany(false);
			List<NORMETOLocation> ls = NORMETOAdmin.Admin.AppDataCont.getLocations(false);
			// Takes the entry of the location list whose locid matches the admin locid, compared
			// with CompareLocid; the as cast leaves loc null if the result is not a
			// NORMETOLocation.
			NORMETOLocation loc = ValneVo.SearchList_GetFirstMatching<NORMETOLocation>( new NORMETOLocation( NORMETOAdmin.Admin.locid ), ls, NORMETOLocation.CompareLocid() ) as NORMETOLocation;
			List<MedComp> meds = cqmCalc.PatientDataCont.mcs_dateTimeSorted_list;
			// The reversed list is what getLastDoctorWithValidNpi scans below, while meds itself
			// is read in its sorted order for meds[0].
			List<MedComp> medsReverse = ValneVo.getNewList<MedComp>( meds );
			ValneVo.reverse<MedComp>( medsReverse );
			// A provider already set on this instance wins and supplies npi and tin directly; the
			// fallbacks below run only while provider is still null: the last doctor with a valid
			// npi over the reversed encounter list, then the first such employee, then the first
			// doctor at all.
			if ( this.provider != null )
			{
				this.npi = this.provider.npi;
				this.tin = this.provider.taxid;
			}
			if ( this.provider == null )
				this.provider = MedComp.getLastDoctorWithValidNpi( medsReverse, cqmCalc.AppDataCont.getEmployees(), out this.npi, out this.tin );
			if ( this.provider == null )
				this.provider = Employee.getFirstDoctorWithValidNpi( cqmCalc.AppDataCont.getEmployees(), out this.npi, out this.tin );
			// getFirstDoctor has no out parameters, so npi and tin keep whatever the earlier out
			// calls wrote into them.
			if ( this.provider == null )
				this.provider = Employee.getFirstDoctor( cqmCalc.AppDataCont.getEmployees() );
			// A blank npi or tin falls back to the company's group NPI or tax id for the admin
			// location.
			if ( String.IsNullOrEmpty( this.npi ) )
				this.npi = cqmCalc.AppDataCont.getCompany(false).getPlainGroupNPI( NORMETOAdmin.Admin.locid );
			if ( String.IsNullOrEmpty( this.tin ) )
				this.tin = cqmCalc.AppDataCont.getCompany(false).getPlainTaxId( NORMETOAdmin.Admin.locid );
			// After reduction with getNumericStr, only a 10-character npi and a 9-character tin
			// survive; any other length becomes null, which later turns the matching performer id
			// into nullFlavor NA.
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
			// Debug mode cuts the seconds and fraction, e.g. 14:32:47.250 becomes 14:32:00, and
			// the rebuilt value has DateTimeKind.Unspecified.
			if ( this.debug )
				now = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0 );

			// templateId, code and title come from overridable methods, so subclasses change them
			// without touching this method.
			this.ccd.realmCode = new CCD_SDTC.CS[] { ccdWrapper.usRealmCode() };
			this.ccd.typeId = ccdWrapper.createRootTypeId();
			this.ccd.templateId = generateHeader_templateId();
			this.ccd.id = ccdWrapper.createUniqueId();
			this.ccd.code = generateHeader_code();
			this.ccd.title = generateHeader_title();
			this.ccd.effectiveTime = ccdWrapper.createTimestamp( now, this.HeaderEffectiveTimeDateFormat, false );
			this.ccd.confidentialityCode = ccdWrapper.confidentialityCode();
			this.ccd.languageCode = ccdWrapper.englishLanguage_sdtc();
			// setId and versionNumber are fixed literal values, the same for every document built
			// here.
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
			recordTarget.patientRole = this.createPatientRole( patient, company, loc, true, null, out outalAddWrap );
			// Merges the audit data the patient role collected into alAddWrap.
			AuditLog_RecordAction.AddWrapper.addDataTypesFromOther( ref this.alAddWrap, outalAddWrap );
			this.ccd.recordTarget = new CCD_SDTC.POCD_MT000040RecordTarget[] { recordTarget };

			// The author's time is the header effectiveTime object itself, as is legal.time below.
			CCD_SDTC.POCD_MT000040Author author = this.createAuthor( this.ccd.effectiveTime, company, loc, this.provider );
			this.ccd.author = new CCD_SDTC.POCD_MT000040Author[] { author };
			CCD_SDTC.POCD_MT000040AssignedCustodian custody = new CCD_SDTC.POCD_MT000040AssignedCustodian();
			custody.classCode = null;
			custody.representedCustodianOrganization = this.createCustodianOrg( company, loc );

			this.ccd.custodian = new CCD_SDTC.POCD_MT000040Custodian();
			this.ccd.custodian.typeCode = null;
			this.ccd.custodian.assignedCustodian = custody;
			// The informant is built only to lend its assigned entity: ValneVo.Add receives the
			// list by ref starting from null, the legal authenticator takes informant[0].Item, and
			// informant is then cleared. If Item is not an AssignedEntity, the as cast leaves the
			// legal authenticator's assignedEntity null.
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
			// Clearing informant has to come after the line above, which still reads informant[0];
			// the finished header carries no informant.
			this.ccd.informant = null;

			// Start and end default to today and now, and are replaced by the first sorted
			// encounter's start and end when meds has entries; debug mode trims their seconds the
			// same way as now.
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
			// documentationOf holds one PCPR service event whose low and high are both the
			// header's now formatted as yyyyMMdd, giving the same day at each end.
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
			// One IVXB_TS instance fills low and high of both the service event and the performer
			// time, so any later change to xm shows in all four slots.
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
			// The npi goes on the performer's own id under this root and the tin on its
			// organization id below; each gets nullFlavor NA when the value was blanked above.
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
			// Organization name is the company's name, fetched again through getCompany(false).
			perfomer1.assignedEntity.representedOrganization.name[0].Text = new string[] { cqmCalc.AppDataCont.getCompany(false).name };
			docu.serviceEvent.performer = new CCD_SDTC.POCD_MT000040Performer1[1];
			docu.serviceEvent.performer[0] = perfomer1;
		}

		protected override CCD_SDTC.ST generateHeader_title()
		{
			return ccdWrapper.createString( "eCQM, CQM Reporting" );
		}

		/// <summary>
		/// Four template identifiers, each a root with an extension string, in this order; the 2018
		/// and 2019 subclasses replace this list.
		/// </summary>
		protected override CCD_SDTC.II[] generateHeader_templateId()
		{
			List<CCD_SDTC.II> ids = new List<CCD_SDTC.II>();
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.22.1.1", null, "2015-08-01" ) );
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.24.1.1", null, "2016-02-01" ) );
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.10.20.24.1.2", null, "2016-02-01" ) );
			ids.Add( ccdWrapper.createIdentifier( "2.16.840.1.113883.3.6167.1.1.1", null, "2017-03-01" ) );
			return ids.ToArray();
		}

		/// <summary>
		/// Ignores si and always returns en-US for the patient language; the MU3 wrapper returns
		/// eng instead.
		/// </summary>
		public override CCD_SDTC.CS createPatientLanguageCode( SelectableItem si )
		{
			return ccdWrapper.createCodeS( "en-US" );
		}

		/// <summary>
		/// Initialises with cqmCalc the same three section types that createBlankSections created,
		/// in the same order.
		/// </summary>
		protected override void generateBody()
		{
			ccdWrapper.measureSection_qrdaCat1_AOAMORE_2017 sect1 = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat1_AOAMORE_2017>( null );
			sect1.init( this.cqmCalc );
			ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2017 sect2 = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2017>( null );
			sect2.init( this.cqmCalc );
			ccdWrapper.patientDataSection_AOAMORE_2017 sect3 = this.sectionColl.getSection<ccdWrapper.patientDataSection_AOAMORE_2017>( null );
			sect3.init( this.cqmCalc );
		}

	}
}
