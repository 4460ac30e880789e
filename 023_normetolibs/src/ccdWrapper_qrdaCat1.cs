namespace normeto.libs
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using normeto.libs.CQM;
  using static IxdeLor;
  using normeto.opti.utilities;
  using CCD_SDTC;

  /// <summary>
  /// Created: 5/8/2012.
  /// 
  /// This wraps the XML CCD (based on Release 2.1) file and provides a direct//object interface to access/update the supporting values.
  /// </summary>
  public class ccdWrapper_qrdaCat1 : ccdWrapper_R21, I_ObjectReflection
  {
    /// <summary>
    /// Supplies the standard list checked by init and the race and ethnicity data. It may be null,
    /// in which case race and ethnicity fall back to UNK.
    /// </summary>
    protected normeto.libs.CQM.Calculator_ValvaRel cqmCalc;

    /// <summary>
    /// Picks the wrapper by program and year. Meaningful Use (MU3) V5_7 and v2022 share one class, and
    /// MIPS (AOA MORE) 2021 and 2022 reuse the 2020 class. Adding a year means adding a branch here.
    /// </summary>
    static public ccdWrapper_qrdaCat1 getForStandard(EnumTypes_CQM.CqmStandard standard, EnumTypes_CQM.CqmVersion version, int acctid, Employee doc, normeto.libs.CQM.Calculator_ValvaRel cqmCalc, bool debug)
    {
      if (standard.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse))
      {
        if (version.Equals(EnumTypes_CQM.CqmVersion.V5_7))  return new ccdWrapper_qrdaCat1_MU3(acctid, doc, cqmCalc, debug);
        if (version.Equals(EnumTypes_CQM.CqmVersion.v2022)) return new ccdWrapper_qrdaCat1_MU3(acctid, doc, cqmCalc, debug);
      }
      else if (standard.Equals(EnumTypes_CQM.CqmStandard.MIPS))
      {
        if (version.Equals(EnumTypes_CQM.CqmVersion.v2017))   return new ccdWrapper_qrdaCat1_AOAMORE_2017(acctid, doc, cqmCalc, debug);
        if (version.Equals(EnumTypes_CQM.CqmVersion.v2018))   return new ccdWrapper_qrdaCat1_AOAMORE_2018(acctid, doc, cqmCalc, debug);
        if (version.Equals(EnumTypes_CQM.CqmVersion.v2019))   return new ccdWrapper_qrdaCat1_AOAMORE_2019(acctid, doc, cqmCalc, debug);
        if (version.Equals(EnumTypes_CQM.CqmVersion.v2020))   return new ccdWrapper_qrdaCat1_AOAMORE_2020(acctid, doc, cqmCalc, debug);
        if (version.Equals(EnumTypes_CQM.CqmVersion.v2021))   return new ccdWrapper_qrdaCat1_AOAMORE_2020(acctid, doc, cqmCalc, debug);
        if (version.Equals(EnumTypes_CQM.CqmVersion.v2022))   return new ccdWrapper_qrdaCat1_AOAMORE_2020(acctid, doc, cqmCalc, debug);
      }
      // Any other standard/version pair ends here, including Meaningful Use with an unlisted version. The
      // exception carries no message.
      throw new Exception();
    }

        // HeaderEffectiveTimeDateFormat (used in ccdWrapper_R21.cs)
        // Effective time of when the file was created. REQUIRED IN QRDA CAT1.
        public override string HeaderEffectiveTimeDateFormat
        {
            // Four z's format like "zzz", so the offset includes a colon. Local 14:30 at UTC-5
            // ends in "1430-05:00", and minutes are the finest precision written.
            get { return "yyyyMMddHHmmzzzz"; }
        }

        // BodyEffectiveTimeLongDateFormat (used in ccdWrapper_R21.cs)
        // Effective Time of when the effective time actually occurred. REQUIRED IN QRDA CAT1.
        public override string BodyEffectiveTimeLongDateFormat
        {
            // Uses the same minute-precision format with offset as the header time, so body and
            // header times line up.
            get { return "yyyyMMddHHmmzzzz"; }
        }

        public ccdWrapper_qrdaCat1(int acctid, Employee doc, normeto.libs.CQM.Calculator_ValvaRel cqmCalc, bool debug)
            : base(acctid, doc, debug)
        {
            this.cqmCalc = cqmCalc;
        }

        /////////////
        // HEADER
        //---------
        // generateHeader_code (used in ccdWrapper_R21.cs)
        // The code for the header (typically LOINC)
        //REQUIRED IN CAT1
        protected override CE generateHeader_code()
        {
            // Fixed LOINC document code, using the LOINC system OID. Every variant uses it unless
            // a subclass overrides this.
            return createCodeE("55182-0", "2.16.840.1.113883.6.1", "LOINC", "Quality Measure Report");
        }


        ////////////////////////////////
        // GENERATE
        //-----------------------------
        // init
        public void init()
        {
            // Generation only happens when a calculator exists and its standard list is non-empty.
            // Otherwise init does nothing and no document is built.
            if (this.cqmCalc != null && this.cqmCalc.cqmStandardColl != null && cqmCalc.cqmStandardColl.list.NotNullOrEmpty())
            {
                generate();
            }
        }


        ////////////////////////////////
        // PATIENT ROLE (common to record target, data enterer etc)
        //--------------------------------
        // createPatientRole
        //Used from ccdWrapper_R21 for what you would expect - the patient role for the ccd.
        //Subclasses override the printing of the .XML for this.
        public override POCD_MT000040PatientRole createPatientRole(Patient p, Company comp, NORMETOLocation loc, bool forcePullDemogFromMcs, List<MedComp> mcDateReverseSortedList, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The out parameter must be assigned before the early return. A null patient yields an
            // empty role and no audit record.
            alAddWrap = null;
            if (p == null)
                return new POCD_MT000040PatientRole();
            //--
            POCD_MT000040Patient patient = createPatient(p, forcePullDemogFromMcs, mcDateReverseSortedList, out alAddWrap);
            // NOTE: Clarify: setting address as home - this is patient's address.
            InsAddress address = new InsAddress();
            address.City = p.patient_city;
            address.State = p.patient_state;
            address.Zip = p.patient_zip;
            address.Street1 = p.patient_address1;
            address.Street2 = p.patient_address2;
            address.Country = p.country;
            AD patientAddy = createAddress(address, "HP");
            List<TEL> tels = null;
            createTel(p.patient_home_phone, "HP", ref tels);
            createTel(p.patient_work_phone, "WP", ref tels);
            TEL[] tel = createTelArr(tels);
            POCD_MT000040Organization provider = createOrganization(comp, loc);
            POCD_MT000040PatientRole patRole = createPatientRole(patient, patientAddy, tel, provider);
            List<II> idList = new List<II>();
            // This replaces the placeholder id that the four-argument overload set. The patient is
            // identified by the account id under this root.
            idList.Add(createIdentifier("2.16.840.1.113883.4.572", null, p.acctid.ToString())); // Patient Identifier Id (patient: more unique this than acctid?)
            patRole.id = idList.ToArray();
            return patRole;
        }
        //useful for qrda wrappers which need a simpler wrapper op.
        public override POCD_MT000040PatientRole createPatientRole(POCD_MT000040Patient patient, AD address, TEL[] phone, POCD_MT000040Organization provider)
        {
            POCD_MT000040PatientRole pr = new POCD_MT000040PatientRole();
            pr.classCode = null;
            // This is a placeholder id with empty root and extension. The six-argument
            // createPatientRole always overwrites it, so it only survives when this overload is
            // called directly.
            pr.id = new II[] { createIdentifier(String.Empty, String.Empty) };
            pr.addr = new AD[] { address };
            pr.telecom = phone;
            pr.patient = patient;
            pr.providerOrganization = provider;
            return pr;
        }

        //----------------
        // createPatient
        //qrda wrappers will use this as a path to create .XML file for qrda header.
        //subclasses override the .XML easily, because this method returns an in-memory object (POCD_MT000040Patient).
        protected override POCD_MT000040Patient createPatient(Patient pat, bool forcePullDemogFromMcs, List<MedComp> mcDateReverseSortedList, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (pat == null)
                return new POCD_MT000040Patient();
            //--
            AuditLog_RecordAction alAdd = new AuditLog_RecordAction(pat.acctid, null, false, null, null, "patients", 0, NORMETOAdmin.DataType.Patient);
            // The demographics audit record is handed back to the caller through alAddWrap.
            alAdd.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
            alAdd.description = "Patient Demographics";
            alAddWrap = new AuditLog_RecordAction.AddWrapper(alAdd);
            //--
            //NAME
            InsName name = new InsName();
            name.Suffix = pat.patient_suffix;
            name.Middle = pat.patient_middle_name;
            name.Last = pat.patient_last_name;
            name.First = pat.patient_first_name;
            List<PN> names = null;
            PN n1 = createNamePerson(name, "L");
            ValneVo.Add<PN>(ref names, n1);
            // GENDER
            CE gender = createCodeE(String.Empty, String.Empty, String.Empty, String.Empty);
            if (char.IsLetter(pat.patient_sex))
            {
                // ToUpper lets lowercase m or f match. Any other letter gets nullFlavor NA rather
                // than an empty code.
                switch (pat.patient_sex.ToString().ToUpper())
                {
                    case "M":
                        gender = createCodeE("M", "2.16.840.1.113883.18.2", null, "Male");
                        break;
                    case "F":
                        gender = createCodeE("F", "2.16.840.1.113883.18.2", null, "Female");
                        break;
                    default:
                        gender = new CE();
                        gender.nullFlavor = "NA";
                        break;
                }
            }
            //DOB
            TS dobTime = null;
            DateTime? dob = pat.birthday;
            // Time of birth is only included when both date and time are present. That gives a
            // 14-digit value with seconds; otherwise only the 8-digit date is written.
            if (dob != null && pat.birthTime != null)
            {
                dob = new DateTime(dob.Value.Year, dob.Value.Month, dob.Value.Day, pat.birthTime.Value.Hour, pat.birthTime.Value.Minute, pat.birthTime.Value.Second);
                dobTime = createTimestamp(dob, "yyyyMMddHHmmss");
            }
            else dobTime = createTimestamp(dob, "yyyyMMdd");
            // LANGUAGE / COMMUNICATION MADE
            CS lang = createPatientLanguageCode(null);
            //--------------
            // RACE
            CE race = null;
            if (cqmCalc != null && cqmCalc.PatientDataCont != null && cqmCalc.PatientDataCont.raceSiList != null)
            {
                // Only the first race entry is used, and an empty list would throw at index 0.
                // raceMoreGranular is passed as null below, so further races are not written.
                race = createCodeE(cqmCalc.PatientDataCont.raceSiList[0]);
                race.codeSystemName = "Race &amp; Ethnicity - CDC";
            }
            else
            {
                race = new CE();
                // UNK is used whenever the calculator or its patient data has no race list.
                race.nullFlavor = "UNK";
            }
            //ETHNICITY
            CE ethnicity = null;
            if (cqmCalc != null && cqmCalc.PatientDataCont != null && cqmCalc.PatientDataCont.ethnicitySi != null)
            {
                ethnicity = createCodeE(cqmCalc.PatientDataCont.ethnicitySi);
                ethnicity.codeSystemName = "Race &amp; Ethnicity - CDC";
            }
            else
            {
                ethnicity = new CE();
                // Same rule as race: no calculator data means UNK.
                ethnicity.nullFlavor = "UNK";
            }
            //--------------
            //PATIENT
            POCD_MT000040Patient patient = createPatient(names, gender, dobTime, race, null, ethnicity, lang);
            //MARITAL STATUS
            String mStatus = pat.getValue(Patient.pfields.marital_status);
            // Looks up the stored marital value by code in the code-sorted list. An unmatched or
            // empty value falls to nullFlavor NI.
            SelectableItem maritalSI = ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(mStatus), SelectableItem.getMaritalstatusCodeSortedList(), SelectableItem.CompareCode());
            if (maritalSI != null)
            {
                patient.maritalStatusCode = createCodeE(maritalSI);
                patient.maritalStatusCode.codeSystemName = "MaritalStatusCode";
            }
            else
            {
                patient.maritalStatusCode = new CE();
                patient.maritalStatusCode.nullFlavor = "NI";
            }
            //--
            return patient;
        }

        //-------
        //createPatient (sub-method)
        protected override POCD_MT000040Patient createPatient(List<PN> nameList, CE gender, TS birthdate, CE race, CE[] raceMoreGranular, CE ethnicity, CS language)
        {
            POCD_MT000040Patient patient = new POCD_MT000040Patient();
            patient.classCode = null;
            patient.determinerCode = null;
            patient.name = ValneVo.ToArray<PN>(nameList);
            patient.administrativeGenderCode = gender;

            patient.birthTime = birthdate;
            patient.raceCode = race;
            //Granular sub-code within race, if applicable.
            patient.raceCode1 = raceMoreGranular;
            patient.ethnicGroupCode = ethnicity;
            POCD_MT000040LanguageCommunication li = createLanguageCommunication(language);
            // There is always exactly one language entry, even when lang is null.
            patient.languageCommunication = new POCD_MT000040LanguageCommunication[] { li };
            return patient;
        }
        //----------------
        // createLanguageCommunication
        // (used in sub-method createLanguageCommunication in ccdWrapper_R21.cs)
        protected override POCD_MT000040LanguageCommunication createLanguageCommunication(CS lang)
        {
            POCD_MT000040LanguageCommunication lComm = new POCD_MT000040LanguageCommunication();
            lComm.languageCode = lang;
            // XmlSerializer writes value only when valueSpecified is true. Without it the
            // preference flag would be dropped.
            lComm.preferenceInd = new BL();
            lComm.preferenceInd.value = true;
            lComm.preferenceInd.valueSpecified = true;
            lComm.modeCode = createCodeE("RWR", "2.16.840.1.113883.5.60", "LanguageAbilityMode", "Receive Written");
            return lComm;
        }


        ////////////////////////////////
        // AUTHOR
        //---------------------------
        // createAuthor
        // (used in ccdWrapper_R21.cs)
        //REQUIRED IN QRDA CAT1
        public override POCD_MT000040Author createAuthor(TS time, Company comp, NORMETOLocation loc, Employee provider)
        {
            // ORGANIZATION w.r.t. assignedAuthor
            POCD_MT000040Organization org = createOrganization(comp, loc);
            // ADDRESS w.r.t. assignedAuthor
            InsAddress address = null;
            // Location address wins when non-blank, else the company address is used. On that
            // branch comp must not be null.
            if (loc != null && !String.IsNullOrWhiteSpace(loc.Address))
                address = NORMETOAdmin.parseAddress(loc.Address);
            else address = NORMETOAdmin.parseAddress(comp.address);
            // Country is forced to US, overwriting anything the parser produced.
            address.Country = "US";
            AD add = createAddress(address, null);
            //PHONE
            TEL[] phone = null;
            // Phone follows the same precedence: location first, then company.
            if (loc != null && !String.IsNullOrWhiteSpace(loc.PhoneNumber))
                phone = createTele(loc.PhoneNumber, "WP");
            else
                phone = createTele(comp.phone, "WP");
            //Assigned Author
            //ASSIGNED AUTHOR (necessary even in cat1 even if all others are not used)
            InsName personName = new InsName(String.Empty, provider != null ? provider.first : String.Empty, String.Empty, provider != null ? provider.last : String.Empty, String.Empty);
            POCD_MT000040Person doc = createPerson(personName, String.Empty);
            // createAssignedAuthor in this class reads this.npi directly rather than npiSI. The
            // "MISSING" fallback therefore never reaches the identifier written here.
            SelectableItem npiSI = new SelectableItem(!String.IsNullOrEmpty(this.npi) ? this.npi : "MISSING", "National Provider Identifier", "2.16.840.1.113883.4.6");
            POCD_MT000040AssignedAuthor aAuthor = createAssignedAuthor(npiSI, doc, org, add, phone);
            //AUTHOR
            POCD_MT000040Author author = new POCD_MT000040Author();
            author.typeCode = null;//specified='false'
            author.contextControlCode = null;//specified='false'
            author.time = time;
            author.assignedAuthor = aAuthor;
            return author;
        }
        //----------
        // createAssignedAuthor
        // (sub-method and used in ccdWrapper_R21.cs)
        //assigned author may be a person, not an org.
        public override POCD_MT000040AssignedAuthor createAssignedAuthor(SelectableItem npiSI, POCD_MT000040Person doc, POCD_MT000040Organization org, AD address, TEL[] phone)
        {
            POCD_MT000040AssignedAuthor author = new POCD_MT000040AssignedAuthor();
            author.classCode = null;//specified='false'
            author.addr = new AD[] { address };
            II authorId = createIdentifier("2.16.840.1.113883.4.6", null, null);
            // The root is always the NPI system. Without an NPI the extension is left out and
            // nullFlavor UNK marks it.
            if (!String.IsNullOrEmpty(npi))
                authorId.extension = this.npi;
            else authorId.nullFlavor = "UNK";
            author.id = new II[] { authorId };

            author.telecom = phone;
            //AUTHORING DEVICE
            author.Item = createAuthoringDevice();
            return author;
        }
        //----------
        // createAuthoringDevice
        // (sub-method and used by ccdWrapper_R21.cs)
        public override POCD_MT000040AuthoringDevice createAuthoringDevice()
        {
            POCD_MT000040AuthoringDevice device = new POCD_MT000040AuthoringDevice();
            device.determinerCode = null;
            device.softwareName = new SC();
            // Software name and model are fixed strings, the same for every practice.
            device.softwareName.Text = new String[] { "MORE EHR" };
            device.manufacturerModelName = new SC();
            device.manufacturerModelName.Text = new String[] { "MORE EHR" };
            return device;
        }


        ////////////////////////////////
        // CUSTODIAN
        //-------------------------------
        //Used by ccdWrapper_sdtc_R21.cs
        //REQUIRED IN QRDA CAT1
        public override POCD_MT000040CustodianOrganization createCustodianOrg(Company comp, NORMETOLocation loc)
        {
            POCD_MT000040CustodianOrganization cOrg = new POCD_MT000040CustodianOrganization();
            cOrg.determinerCode = null;
            cOrg.classCode = null;
            // The custodian name prefers the location's company name over the company record.
            if (loc != null && !String.IsNullOrWhiteSpace(loc.CompanyName))
                cOrg.name = createNameOrganization(new InsName(loc.CompanyName));
            else cOrg.name = createNameOrganization(new InsName(comp.name));

            List<II> lii = null;
            // Identifiers are always written in this order: CLIA, TIN, then the last one. Each is
            // always present, even without data.
            ValneVo.Add<II>(ref lii, ccdWrapper.createIdentifier("2.16.840.1.113883.4.336", null, "111111"));//CLIA
            II tid = new II();
            // tid is added to the list before its root and extension are set. II is a reference
            // type, so the assignments below still show up in the stored entry.
            ValneVo.Add<II>(ref lii, tid);
            tid.root = "2.16.840.1.113883.4.2"; //TIN
            if (!String.IsNullOrEmpty(tin))
                tid.extension = tin;
            else tid.nullFlavor = "NA";//not applicable

            //MAY BE too similar to speciality currently NPI code.
            ValneVo.Add<II>(ref lii, ccdWrapper.createIdentifier("1.3.6.1.4.1.33895", null, "111111"));//issued by AMA - Ins plans, and other, can use.
            cOrg.id = ValneVo.ToArray<II>(lii);

            InsAddress add = null;
            if (loc != null && !String.IsNullOrWhiteSpace(loc.Address))
                add = NORMETOAdmin.parseAddress(loc.Address);
            else add = NORMETOAdmin.parseAddress(comp.address);
            add.Country = "US";
            //createAddress
            cOrg.addr = createAddress(add, "WP");//WP = work place from https://www.hl7.org/implement/standards/product_brief.cfm?product_id=300
            if (loc != null && !String.IsNullOrWhiteSpace(loc.PhoneNumber))
                cOrg.telecom = createTele(loc.PhoneNumber, "WP")[0];
            else cOrg.telecom = createTele(comp.phone, "WP")[0];
            return cOrg;
        }


        ////////////////////////////
        // FROM CCDWRAPPER
        //---------------------
        public override AD createAddress(InsAddress address, String type)
        {
            AD ad = new AD();
            // With a null or empty type, no use attribute is written. The author and organization
            // addresses pass null.
            if (!String.IsNullOrEmpty(type))
                ad.use = new String[] { type };
            //HOME, WORK, PHYSICAL string because we're treating the strings below are set. 
            #region ADXP sub-categories
            List<ADXP> addList = new List<ADXP>();
            adxpstreetAddressLine stAdd = new adxpstreetAddressLine();
            // NI is set only when both street lines are empty. Otherwise the two lines are joined
            // with a space into one line.
            if ((String.IsNullOrEmpty(address.Street1) && String.IsNullOrEmpty(address.Street2)))
                stAdd.nullFlavor = "NI";
            else
            {
                String line = NORMETOString.combineArray(new String[] { address.Street1, address.Street2 }, " ", true);
                stAdd.Text = new String[] { line };
            }
            addList.Add(stAdd);
            //CITY
            adxpcity city = new adxpcity();
            if (String.IsNullOrEmpty(address.City))
                city.nullFlavor = "NI";
            else city.Text = new String[] { address.City };
            addList.Add(city);
            //STATE
            adxpstate state = new adxpstate();
            if (String.IsNullOrEmpty(address.State))
                state.nullFlavor = "NI";
            else state.Text = new String[] { address.State };
            addList.Add(state);
            //ZIP
            adxppostalCode zip = new adxppostalCode();
            if (String.IsNullOrEmpty(address.Zip))
                zip.nullFlavor = "NI";
            else zip.Text = new String[] { address.Zip };
            addList.Add(zip);
            //COUNTRY
            adxpcountry country = new adxpcountry();
            // An empty country defaults to US. Only the patient address can arrive here without US
            // already set.
            if (String.IsNullOrEmpty(address.Country))
                country.Text = new String[] { "US" };
            else country.Text = new String[] { address.Country };
            addList.Add(country);
            #endregion
            //Represent Missing Fields With NI
            foreach (ADXP a in addList)
            {
                if (a.Text == null || a.Text.Length < 1)
                    a.nullFlavor = "NI";
            }
            ad.Items = addList.ToArray();
            return ad;
        }
        #region From ccdWrapper_sdtc_R21.cs

        // createOrganization for <author> (v. generic organization for <recordTarget>)
        //REQUIRED IN QRDA CAT1
        protected override POCD_MT000040Organization createOrganization(Company comp, NORMETOLocation loc)
        {
            POCD_MT000040Organization org = new POCD_MT000040Organization();
            if (loc != null && !String.IsNullOrWhiteSpace(loc.CompanyName))
                org.name = new ON[] { createNameOrganization(new InsName(loc.CompanyName)) };
            else org.name = new ON[] { createNameOrganization(new InsName(comp.name)) };
            // The NPI is used as the organization id when present. Otherwise a generated id from
            // createUniqueId is used.
            if (!String.IsNullOrEmpty(npi))
                org.id = new II[] { createIdentifier("2.16.840.1.113883.4.6", null, npi) }; // The "NPI" Identifier
            else org.id = new II[] { createUniqueId() };
            // INSTANCE is the only determiner written for organizations built here.
            org.determinerCode = "INSTANCE";
            InsAddress address = null;
            if (loc != null && !String.IsNullOrWhiteSpace(loc.Address))
                address = NORMETOAdmin.parseAddress(loc.Address);
            else address = NORMETOAdmin.parseAddress(comp.address);
            address.Country = "US";
            AD addy = createAddress(address, null); //not specifed to be a ccdWrapper thing
            TEL[] phone = null;
            if (loc != null && !String.IsNullOrWhiteSpace(loc.PhoneNumber))
                phone = createTele(loc.PhoneNumber, "WP");
            else phone = createTele(comp.phone, "WP");
            org.addr = new AD[] { addy };
            org.telecom = phone;
            return org;
        }
        //For ccdWrapper_sdtc_r21 (has extra 'type' parameter vs ccdWrapper_r21 createPerson).
        //
        //NOTE: Clarify: addresses are currently not mapped from legacy MORE objects into new CCD output.
        //REQUIRED IN QRDA CAT1
        protected override POCD_MT000040Person createPerson(InsName name, String type)
        {
            POCD_MT000040Person p = new POCD_MT000040Person();
            p.classCode = null;
            p.determinerCode = null;
            // The type argument is ignored. Only the name is mapped, with no address or telecom.
            p.name = new PN[] { createNamePerson(name) };
            return p;
        }

        //createAssignedEntity (overload for ccdWrapper ccdWrapper_sdtc_r21 class)
        //separate from createAssignedAuthor because providers that do not author entries still go in CCD...
        //many entries are LOINC section definitions which will require data enterer to be a provider
        //even if they are not authoring anything in the CCD.
        //REQUIRED IN QRDA CAT1
        protected override POCD_MT000040AssignedEntity createAssignedEntity(Employee provider, Company comp, NORMETOLocation loc, String title, SelectableItem code)
        {
            // With neither provider nor company, an empty entity is returned. With a provider
            // only, address and phone stay null.
            if (provider == null && comp == null)
                return new POCD_MT000040AssignedEntity();
            InsName provName = null;
            if (provider != null)
            {
                if (String.IsNullOrEmpty(title))
                    title = provider.doctor ? "Dr." : String.Empty;
                provName = new InsName(title, provider.first, provider.middle, provider.last, provider.postscript);
            }
            POCD_MT000040Person person = null;
            if (provName != null)
                person = createPerson(provName, String.Empty);
            POCD_MT000040Organization org = null;
            AD addy = null;
            TEL[] phone = null;
            if (comp != null)
            {
                org = createOrganization(comp, loc);
                InsAddress address = null;
                if (loc != null && !String.IsNullOrWhiteSpace(loc.Address))
                    address = NORMETOAdmin.parseAddress(loc.Address);
                else address = NORMETOAdmin.parseAddress(comp.address);
                address.Country = "US";
                addy = createAddress(address, null);
                if (loc != null && !String.IsNullOrWhiteSpace(loc.PhoneNumber))
                    phone = createTele(loc.PhoneNumber, "WP");
                else phone = createTele(comp.phone, "WP");
            }
            POCD_MT000040AssignedEntity aEntity = createAssignedEntity(person, org, addy, phone);
            return aEntity;
        }
        //For ccdWrapper_sdtc_r21 (has no 'type' parameter).
        //Overriding in order to set the classCode's value.
        //REQUIRED IN QRDA CAT1
        protected override POCD_MT000040AssignedEntity createAssignedEntity(POCD_MT000040Person person, POCD_MT000040Organization org, AD address, TEL[] phone)
        {
            POCD_MT000040AssignedEntity aEntity = new POCD_MT000040AssignedEntity();
            aEntity.classCode = null; //specified='false'
            aEntity.assignedPerson = person;
            // When comp was null, this is a one-element array holding null.
            aEntity.addr = new AD[] { address };
            aEntity.telecom = phone;
            // This shares the organization's id array, so both carry the same NPI or generated id.
            aEntity.id = org != null ? org.id : null; //uses same npi id as org.
            return aEntity;
        }

        // createNamePerson (for <assignedPerson> & <personalRelationship1>)
        // (uses sub-method createNameParts)
        //REQUIRED IN QRDA CAT1
        protected override PN createNamePerson(InsName name)
        {
            PN n = new PN();
            n.Items = createNameParts(name);
            return n;
        }
        //sub-method of createNamePerson
        //REQUIRED IN QRDA CAT1
        protected override ENXP[] createNameParts(InsName name)
        {
            List<ENXP> xpLi = new List<ENXP>();
            if (!String.IsNullOrEmpty(name.Prefix))
            {
                enprefix prefix = new enprefix();
                prefix.Text = new string[] { name.Prefix };
                xpLi.Add(prefix);
            }
            if (!String.IsNullOrEmpty(name.First))
            {
                engiven first = new engiven();
                // The given part holds first, a space, and middle. The middle is only written when
                // a first name exists, and a missing middle still leaves the space.
                first.Text = new string[] { name.First, " ", name.Middle };
                xpLi.Add(first);
            }
            if (!String.IsNullOrEmpty(name.Last))
            {
                enfamily last = new enfamily();
                last.Text = new string[] { name.Last };
                xpLi.Add(last);
            }
            if (!String.IsNullOrEmpty(name.Suffix))
            {
                ensuffix suffix = new ensuffix();
                suffix.Text = new string[] { name.Suffix };
                xpLi.Add(suffix);
            }
            //Represent Missing Fields With NI
            foreach (ENXP x in xpLi)
            {
                if (x.Text == null || x.Text.Length < 1)
                    x.nullFlavor = "NI";
            }
            return xpLi.ToArray();
        }
        #endregion

        public void correctObjectReflection(ObjectReflection objReflection)
        {
            base.correctObjectReflection(objReflection);
        }

        public bool dontGenerateSubForXmlField()
        {
            return true;
        }

        public List<string> getIgnoreFieldNameList()
        {
            List<String> ignoreList = base.getIgnoreFieldNameList();
            // Adds cqmCalc to the base ignore list, so the calculator is not walked along with the
            // wrapper.
            ValneVo.Add<String>(ref ignoreList, "cqmCalc");
            return ignoreList;
        }
    }
}
