/*
 * Builds the header participants of a CDA-style clinical document (patient role, authoring device,
 * authors, custodian, informant, data enterer, legal authenticator, intended recipient) from
 * practice data, and reads dates, frequencies, amounts, medications, addresses and names back out
 * of parsed CDA objects. The builders work in layers: a domain-level overload gathers names,
 * addresses, phones and identifiers, then calls a lower overload that only assembles the CDA
 * object. Most builders use the same precedence: a non-blank location address or phone wins over
 * the company one, while the country always comes from the company. The extractors turn missing or
 * unparsable input into empty or default results rather than exceptions, with the noted exceptions
 * of int.Parse and a few unchecked casts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using CCD = CCD_SDTC;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        #region records
        //<recordTarget typeCode="PRCP">
        public virtual CCD_SDTC.POCD_MT000040PatientRole createPatientRole(Patient p, Company comp, NORMETOLocation loc, bool forcePullDemogFromMcs, List<MedComp> mcDateReverseSortedList, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The out parameter is assigned first so the early return for a null patient still
            // compiles; only createPatient can give it a value.
            alAddWrap = null;
            // A null patient yields an empty role with no id, address, telecom or organization.
            if (p == null) return new CCD_SDTC.POCD_MT000040PatientRole();

            CCD_SDTC.POCD_MT000040Patient patient = createPatient(p, forcePullDemogFromMcs, mcDateReverseSortedList, out alAddWrap);
            InsAddress adr = new InsAddress();
            adr.City = p.patient_city;
            adr.State = p.patient_state;
            adr.Zip = p.patient_zip;
            adr.Street1 = p.patient_address1;
            adr.Street2 = p.patient_address2;
            adr.Country = p.country;
            // The home address is tagged "H", unlike the work addresses ("WP") used for providers
            // and organizations below.
            CCD.AD ccdAdr = createAddress(adr, "H");

            List<CCD.TEL> phones = new List<CCD.TEL>();
            // createTel appends to the shared list, so the telecom order is home, work, mobile,
            // then email, skipping any blank entry.
            if (!string.IsNullOrEmpty(p.Patient_Home_Phone)) createTel(p.Patient_Home_Phone, "HP", ref phones);
            if (!string.IsNullOrEmpty(p.Patient_Work_Phone)) createTel(p.Patient_Work_Phone, "WP", ref phones);
            string cell = p.getCellPhone();
            if (!string.IsNullOrEmpty(cell)) createTel(cell, "MC", ref phones);

            string email = p.getEmailAddress();
            if (!string.IsNullOrEmpty(email))
            {
                // The email entry is built by hand with a mailto: prefix and no use code, unlike
                // the phone entries.
                CCD.TEL telEmail = new CCD.TEL();
                telEmail.value = "mailto:" + email;
                phones.Add(telEmail);
            }

            CCD_SDTC.POCD_MT000040Organization org = createOrganization(comp, loc);
            // The lower overload sets a placeholder id, which is replaced further down once the
            // SSN and record number are known.
            CCD_SDTC.POCD_MT000040PatientRole patientRole = createPatientRole(patient, ccdAdr, phones.ToArray(), org);

            List<CCD_SDTC.II> ccdII = new List<CCD_SDTC.II>();
            // A null SSN is set to an empty string on the patient object itself, so the caller's
            // Patient is changed by this call.
            if (p.ssn == null) p.ssn = "";
            // The stripped copy is used only to test for content. For example "  -  " becomes ""
            // and no SSN identifier is added, while a dashed value is passed on with its dashes as
            // stored.
            string tmpSsn = p.ssn.Replace("-", string.Empty).Trim();
            if (!string.IsNullOrEmpty(tmpSsn)) ccdII.Add(createIdentifier(new SelectableItem(p.ssn, "Social Security Number", "2.16.840.1.113883.4.1")));
            // The record-number identifier is always added and always last, so the id array holds
            // one or two entries.
            ccdII.Add(createIdentifier("1.1.1.1.1.1.1", "Medical Record Number", p.acctid.ToString()));
            // This overwrites the placeholder id array set by the lower overload.
            patientRole.id = ccdII.ToArray();
            return patientRole;
        }
        /// <summary>
        /// Assembles the role from ready-made parts without checking them; a null address still
        /// becomes a one-element array holding null.
        /// </summary>
        public virtual CCD_SDTC.POCD_MT000040PatientRole createPatientRole(CCD_SDTC.POCD_MT000040Patient patient, CCD.AD address, CCD.TEL[] phone, CCD_SDTC.POCD_MT000040Organization provider)
        {
            CCD_SDTC.POCD_MT000040PatientRole patientRole = new CCD_SDTC.POCD_MT000040PatientRole();
            // Placeholder identifier with empty root and extension; the domain-level overload
            // replaces it.
            patientRole.id = new CCD_SDTC.II[] { createIdentifier(string.Empty, string.Empty) };
            patientRole.addr = new CCD.AD[] { address };
            patientRole.telecom = phone;
            patientRole.patient = patient;
            patientRole.providerOrganization = provider;
            return patientRole;
        }

        /// <summary>
        /// Returns a fresh device object each call with a fixed class code, determiner and the same
        /// text for software and model name.
        /// </summary>
        public virtual CCD_SDTC.POCD_MT000040AuthoringDevice createAuthoringDevice()
        {
            CCD_SDTC.POCD_MT000040AuthoringDevice authoringDevice = new CCD_SDTC.POCD_MT000040AuthoringDevice();
            authoringDevice.classCode = CCD_SDTC.EntityClassDevice.DEV;
            authoringDevice.determinerCode = "INSTANCE";
            authoringDevice.softwareName = new CCD_SDTC.SC();
            authoringDevice.softwareName.Text = new string[] { "Crystal Practice Management" };
            authoringDevice.manufacturerModelName = new CCD_SDTC.SC();
            authoringDevice.manufacturerModelName.Text = new string[] { "Crystal Practice Management" };
            return authoringDevice;
        }

        /// <summary>
        /// Wraps the assigned entity from the three-argument builder, so the entity gets no title
        /// override and its code is the "NI" null flavor.
        /// </summary>
        public virtual CCD_SDTC.POCD_MT000040Informant12 createInformant(Employee provider, Company comp, NORMETOLocation loc)
        {
            CCD_SDTC.POCD_MT000040AssignedEntity assignedEntity = createAssignedEntity(provider, comp, loc);
            return createInformant(assignedEntity);
        }
        /// <summary>
        /// The informant's Item holds the assigned entity directly.
        /// </summary>
        protected virtual CCD_SDTC.POCD_MT000040Informant12 createInformant(CCD_SDTC.POCD_MT000040AssignedEntity entity)
        {
            CCD_SDTC.POCD_MT000040Informant12 informant = new CCD_SDTC.POCD_MT000040Informant12();
            informant.Item = entity;
            return informant;
        }
        
        /// <summary>
        /// Convenience overload: no explicit title and no code, so the code falls back to the "NI"
        /// null flavor.
        /// </summary>
        protected virtual CCD_SDTC.POCD_MT000040AssignedEntity createAssignedEntity(Employee provider, Company comp, NORMETOLocation loc)
        {
            return createAssignedEntity(provider, comp, loc, null, null);
        }
        /// <summary>
        /// Same as above for an OtherCompany, which has no location.
        /// </summary>
        protected virtual CCD_SDTC.POCD_MT000040AssignedEntity createAssignedEntity(Employee provider, OtherCompany comp)
        {
            return createAssignedEntity(provider, comp, null, null);
        }
        /// <summary>
        /// Builds an assigned entity from an employee and a company/location; either may be null,
        /// but not both.
        /// </summary>
        protected virtual CCD_SDTC.POCD_MT000040AssignedEntity createAssignedEntity(Employee provider, Company comp, NORMETOLocation loc, string title, SelectableItem code)
        {
            // With neither a person nor an organization, an empty entity is returned with no code,
            // not even the "NI" null flavor.
            if (provider == null && comp == null) 
                return new CCD_SDTC.POCD_MT000040AssignedEntity();
            
            InsName n = null;
            if (provider != null)
            {
                // The title defaults only when none is given: "Dr." for employees flagged as
                // doctors, otherwise empty.
                if (string.IsNullOrEmpty(title)) title = provider.doctor ? "Dr." : string.Empty;
                n = new InsName(title, provider.first, provider.middle, provider.last, provider.postscript);
            }
            CCD_SDTC.POCD_MT000040Person p = null;
            if (n != null) p = createPerson(n, string.Empty);

            // Organization, address and phone stay null when there is no company, so a
            // provider-only entity gets a one-element address array holding null.
            CCD_SDTC.POCD_MT000040Organization org = null;
            CCD.AD ccdAdr = null;
            CCD.TEL[] ccdPhone = null;
            if (comp != null)
            {
                org = createOrganization(comp, loc);
                InsAddress adr = null;
                // Location address wins when non-blank; otherwise the company address string is
                // parsed. The country is always the company's, even for a location address.
                if (loc != null && !String.IsNullOrWhiteSpace(loc.Address))
                    adr = NORMETOAdmin.parseAddress(loc.Address);
                else
                    adr = NORMETOAdmin.parseAddress(comp.address);
                adr.Country = comp.getCountryText();
                ccdAdr = createAddress(adr, "WP");
                // Phone follows the same precedence as the address and is tagged as a work phone.
                if (loc != null && !String.IsNullOrWhiteSpace(loc.PhoneNumber))
                    ccdPhone = createTele(loc.PhoneNumber, "WP");
                else
                    ccdPhone = createTele(comp.phone, "WP");
            }
            CCD_SDTC.POCD_MT000040AssignedEntity assignedEntity = createAssignedEntity(p, org, ccdAdr, ccdPhone);
            // An explicit code is converted; otherwise a CE with nullFlavor "NI" is set, so every
            // entity built past the null check carries a code element.
            if (code != null)
                assignedEntity.code = createCodeE(code);
            else
            {
                assignedEntity.code = new CCD.CE();
                assignedEntity.code.nullFlavor = "NI";
            }
            return assignedEntity;
        }
        /// <summary>
        /// Mirror of the Company version for an OtherCompany: there is no location, so the address
        /// and phone always come from the company record.
        /// </summary>
        protected virtual CCD_SDTC.POCD_MT000040AssignedEntity createAssignedEntity(Employee provider, OtherCompany comp, string title, SelectableItem code)
        {
            if (provider == null && comp == null) 
                return new CCD_SDTC.POCD_MT000040AssignedEntity();
            
            InsName n = null;
            if (provider != null)
            {
                if (string.IsNullOrEmpty(title)) title = provider.doctor ? "Dr." : string.Empty;
                n = new InsName(title, provider.first, provider.middle, provider.last, provider.postscript);
            }
            CCD_SDTC.POCD_MT000040Person p = null;
            if (n != null) p = createPerson(n, string.Empty);

            CCD_SDTC.POCD_MT000040Organization org = null;
            CCD.AD ccdAdr = null;
            CCD.TEL[] ccdPhone = null;
            if (comp != null)
            {
                // Passing null as the location makes createOrganization rely on the company alone.
                org = createOrganization(comp, null);
                InsAddress adr = null;
                adr = NORMETOAdmin.parseAddress(comp.address);
                adr.Country = comp.getCountryText();
                ccdAdr = createAddress(adr, "WP");
                ccdPhone = createTele(comp.phone, "WP");
            }
            CCD_SDTC.POCD_MT000040AssignedEntity assignedEntity = createAssignedEntity(p, org, ccdAdr, ccdPhone);
            if (code != null)
                assignedEntity.code = createCodeE(code);
            else
            {
                assignedEntity.code = new CCD.CE();
                assignedEntity.code.nullFlavor = "NI";
            }
            return assignedEntity;
        }
        
        /// <summary>
        /// Lowest-level assembly shared by both entity builders; it fills fixed header fields and
        /// the parts passed in.
        /// </summary>
        protected virtual CCD_SDTC.POCD_MT000040AssignedEntity createAssignedEntity(CCD_SDTC.POCD_MT000040Person person, CCD_SDTC.POCD_MT000040Organization org, CCD.AD address, CCD.TEL[] phone)
        {
            CCD_SDTC.POCD_MT000040AssignedEntity assignedEntity = new CCD_SDTC.POCD_MT000040AssignedEntity();
            List<CCD_SDTC.II> templateIds = new List<CCD_SDTC.II>();
            // Single placeholder template id and empty realm code; callers do not replace them
            // here.
            templateIds.Add(createIdentifier(string.Empty, string.Empty));
            assignedEntity.templateId = templateIds.ToArray();
            assignedEntity.realmCode = new CCD.CS[] { createCodeS(string.Empty)};
            // The typeId pairs a fixed root with the model class name as extension.
            assignedEntity.typeId = createTypeId("2.16.840.1.113883.1.3", "POCD_MT000040AssignedEntity");
            assignedEntity.assignedPerson = person;
            assignedEntity.addr = new CCD.AD[] { address };
            assignedEntity.representedOrganization = org;
            assignedEntity.telecom = phone;
            // The entity id reuses the organization's id array (the same array reference, not a
            // copy); with no organization the id is null.
            assignedEntity.id = org != null ? org.id : null;
            return assignedEntity;
        }

        /// <summary>
        /// The id is set only when the NPI item has a non-empty code; otherwise assignedAuthor.id
        /// stays unset.
        /// </summary>
        public virtual CCD_SDTC.POCD_MT000040AssignedAuthor createAssignedAuthor(SelectableItem npi, CCD_SDTC.POCD_MT000040Person doc, CCD_SDTC.POCD_MT000040Organization org, CCD.AD address, CCD.TEL[] phone)
        {
            CCD_SDTC.POCD_MT000040AssignedAuthor assignedAuthor = new CCD_SDTC.POCD_MT000040AssignedAuthor();            
            assignedAuthor.addr = new CCD.AD[] { address };
            assignedAuthor.classCode = "ASSIGNED";     
            if (npi != null && !string.IsNullOrEmpty(npi.Code))
                assignedAuthor.id = new CCD_SDTC.II[] { createIdentifier(npi) };
            assignedAuthor.telecom = phone;
            assignedAuthor.representedOrganization = org;
            // Item carries the person, so callers pass the author's person here rather than in a
            // separate field.
            assignedAuthor.Item = doc;
            return assignedAuthor;
        }

        /// <summary>
        /// A null provider yields null rather than an empty recipient, so callers must allow for a
        /// missing element.
        /// </summary>
        protected virtual CCD_SDTC.POCD_MT000040IntendedRecipient createIntendedRecipient(InsProvider p)
        {
            if (p == null) 
                return null;            
            CCD_SDTC.POCD_MT000040IntendedRecipient intRec = new CCD_SDTC.POCD_MT000040IntendedRecipient();
            List<CCD_SDTC.II> ids = new List<CCD_SDTC.II>();
            // Every reference becomes an identifier; with none the id array is empty but not null.
            if (NORMETOArray.NotNullOrEmpty(p.References)) {
                foreach (SelectableItem si in p.References)
                    ids.Add(createIdentifier(si));
            }
            intRec.id = ids.ToArray();
            intRec.informationRecipient = createPerson(p.Name, string.Empty);
            intRec.receivedOrganization = new CCD_SDTC.POCD_MT000040Organization();
            // The organization name is taken from the provider address's first street line, so
            // p.Address must be non-null here.
            intRec.receivedOrganization.name = new CCD_SDTC.ON[] { createNameOrganization(new InsName(p.Address.Street1)) };
            intRec.receivedOrganization.addr = new CCD.AD[] { createAddress(p.Address, "WP") };
            // The taxonomy code is attached only when present, with the NUCC code system and no
            // display name.
            if (!string.IsNullOrEmpty(p.TaxonomyCode))
                intRec.receivedOrganization.standardIndustryClassCode = createCodeE(p.TaxonomyCode,"2.16.840.1.113883.6.101", "NUCC", string.Empty);
            return intRec;
        }
        #endregion

        #region authors
        /// <summary>
        /// Builds a document author; comp must be non-null because its address, phone and country
        /// are read whenever the location lacks them.
        /// </summary>
        public virtual CCD_SDTC.POCD_MT000040Author createAuthor(CCD_SDTC.TS time, Company comp, NORMETOLocation loc, Employee provider)
        {
            
            CCD_SDTC.POCD_MT000040Organization org = createOrganization(comp, loc);
            InsAddress adr = null;
            if (loc != null && !String.IsNullOrWhiteSpace(loc.Address))
                adr = NORMETOAdmin.parseAddress(loc.Address);
            else
                adr = NORMETOAdmin.parseAddress(comp.address);
            adr.Country = comp.getCountryText();
            CCD.AD ccdAdr = createAddress(adr, "WP");
            CCD.TEL[] ccdPhone = null;
            if (loc != null && !String.IsNullOrWhiteSpace(loc.PhoneNumber))
                ccdPhone = createTele(loc.PhoneNumber, "WP");
            else
                ccdPhone = createTele(comp.phone, "WP");
            
            // Only first and last name are used; a null provider gives a person with empty names.
            InsName n = new InsName(string.Empty, provider != null ? provider.first : string.Empty, string.Empty, provider != null ? provider.last : string.Empty, string.Empty);
            CCD_SDTC.POCD_MT000040Person p = createPerson(n, string.Empty);
            // The npi member of this wrapper takes precedence; the provider's NPI is used only
            // when that member is empty.
            string tmpCode = npi;
            if (string.IsNullOrEmpty(tmpCode) && provider != null) tmpCode = provider.npi;
            // Non-digits are stripped and anything that is not exactly 10 digits is dropped. For
            // example "123-456-7890" becomes "1234567890" and is kept, while "12345" becomes null.
            tmpCode = NORMETOString.getNumericStr(tmpCode);
            if (NORMETOString.getLength(tmpCode) != 10) tmpCode = null;

            // An invalid or missing NPI becomes the literal "MISSING", so createAssignedAuthor
            // always receives a non-empty code and always sets the id.
            SelectableItem si = new SelectableItem(!string.IsNullOrEmpty(tmpCode) ? tmpCode : "MISSING", "National Provider Identifier", "2.16.840.1.113883.4.6");
            CCD_SDTC.POCD_MT000040AssignedAuthor assignedAuthor = createAssignedAuthor(si, p, org, ccdAdr, ccdPhone);
            // The provider's taxonomy becomes the author code, with no display name.
            if (provider != null && !string.IsNullOrEmpty(provider.taxonomy)) assignedAuthor.code = createCodeE(new SelectableItem(provider.taxonomy, string.Empty, "2.16.840.1.113883.6.101"));
            CCD_SDTC.POCD_MT000040Author author = new CCD_SDTC.POCD_MT000040Author();
            author.time = time;
            author.assignedAuthor = assignedAuthor;
            return author;
        }
        /// <summary>
        /// Builds an author from ids alone, resolving the employee and location from the
        /// application's cached lists and falling back step by step when they are not found.
        /// </summary>
        public virtual CCD_SDTC.POCD_MT000040Author createAuthor(DateTime date, int empid, int locid)
        {
            CCD_SDTC.POCD_MT000040Author author = new CCD_SDTC.POCD_MT000040Author();
            // Template id only, with no extension.
            author.templateId = new CCD_SDTC.II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.119") };
            // The timestamp includes the UTC offset; the false flag is passed through to
            // createTimestamp unchanged.
            author.time = createTimestamp(date, "yyyyMMddHHmmsszzzz", false);

            author.assignedAuthor = new CCD_SDTC.POCD_MT000040AssignedAuthor();

            // This name is provisional: its text is replaced below by the resolved employee's
            // name.
            InsName n = new InsName(string.Empty, provider != null ? provider.first : string.Empty, string.Empty, provider != null ? provider.last : string.Empty, string.Empty);
            CCD_SDTC.POCD_MT000040Person p = createPerson(n, string.Empty);
            author.assignedAuthor.Item = p;

            List<Employee> employees = NORMETOAdmin.Admin.AppDataCont.getEmployeesAll(false, false);
            Employee emp = null;
            // An empid of zero or less skips the lookup and goes straight to the fallbacks.
            if (empid > 0) emp = ValneVo.SearchList_GetFirstMatching<Employee>(new Employee(empid), employees, NORMETOObject.CompareEmpid());
            // Fallback order: the matching employee, then the first employee flagged as a doctor,
            // then the first employee in the list.
            if (emp == null && ValneVo.NotNullOrEmpty(employees))
            {
                foreach (Employee tmpEmp in employees)
                {
                    if (tmpEmp.doctor)
                    {
                        emp = tmpEmp;
                        break;
                    }
                }
                if (emp == null) emp = employees[0];
            }
            // With no employees at all, a placeholder employee with id 0 and "UNKNOWN" names is
            // used.
            if (emp == null)
            {
                emp = new Employee(0);
                emp.first = "UNKNOWN";
                emp.last = "UNKNOWN";
            }

            // Relies on createPerson having produced at least one name entry; the whole name
            // becomes a single text value from getProName.
            p.name[0].Text = new string[] { emp != null ? emp.getProName() : "NA" };
            string npi = null;
            // validNpi's result is ignored; whatever it writes to the out value, possibly null,
            // becomes the identifier extension.
            emp.validNpi(out npi);
            author.assignedAuthor.id = new CCD_SDTC.II[] { createIdentifier("2.16.840.1.113883.4.6", "NPI", npi) };
            List<NORMETOLocation> locations = NORMETOAdmin.Admin.AppDataCont.getLocations(false, false);
            NORMETOLocation loc = null;
            // Location lookup mirrors the employee lookup: matching id, else the first location,
            // else a placeholder named "UNKNOWN".
            if (locid > 0) loc = ValneVo.SearchList_GetFirstMatching<NORMETOLocation>(new NORMETOLocation(locid), locations, NORMETOLocation.CompareLocid());
            if (loc == null && ValneVo.NotNullOrEmpty(locations)) loc = locations[0];
            if (loc == null)
            {
                loc = new NORMETOLocation(0);
                loc.name = "UNKNOWN";
                loc.Address = "UNKNOWN";
            }

            // The organization uses the comp member together with the resolved location.
            author.assignedAuthor.representedOrganization = createOrganization(comp, loc);
            return author;
        }
        #endregion
        #region custodian
        //<custodian typeCode="CST">
        public virtual CCD_SDTC.POCD_MT000040CustodianOrganization createCustodianOrg(Company comp, NORMETOLocation loc)
        {
            CCD_SDTC.POCD_MT000040CustodianOrganization co = new CCD_SDTC.POCD_MT000040CustodianOrganization();
            // The custodian name prefers a non-blank location company name over the company name.
            if (loc != null && !String.IsNullOrWhiteSpace(loc.CompanyName))
                co.name = createNameOrganization(new InsName(loc.CompanyName));
            else
                co.name = createNameOrganization(new InsName(comp.name));
            // The wrapper's npi member wins; the company's group NPI for the admin's current
            // location is used only when that member is empty, and only if comp is non-null.
            string npi = this.npi;
            if (string.IsNullOrEmpty(npi) && comp != null) npi = comp.getGroupNPI(NORMETOAdmin.Admin.locid);
            npi = NORMETOString.getNumericStr(npi);
            // Same 10-digit rule as the author NPI; a value that fails it falls back to a
            // generated unique id instead of "MISSING".
            if (NORMETOString.getLength(npi) != 10) npi = null;
            if (!string.IsNullOrEmpty(npi))
                co.id = new CCD_SDTC.II[] { createIdentifier(new SelectableItem(npi, "NPI", "2.16.840.1.113883.4.6")) };
            else
                co.id = new CCD_SDTC.II[] { createUniqueId() };
            // comp is dereferenced for the address and country below, so despite the null check
            // above it must be non-null here.
            co.determinerCode = "INSTANCE";

            InsAddress adr = null;
            if (loc != null && !String.IsNullOrWhiteSpace(loc.Address))
                adr = NORMETOAdmin.parseAddress(loc.Address);
            else
                adr = NORMETOAdmin.parseAddress(comp.address);
            adr.Country = comp.getCountryText();
            co.addr = createAddress(adr, "WP");
            // Only the first telecom returned by createTele is kept, so createTele must return at
            // least one element.
            if (loc != null && !String.IsNullOrWhiteSpace(loc.PhoneNumber))
                co.telecom = createTele(loc.PhoneNumber, "WP")[0];
            else
                co.telecom = createTele(comp.phone, "WP")[0];
            
            return co;
        }
        #endregion
        #region dataEnterer
        //<dataEnterer typeCode="ENT">
        protected virtual CCD_SDTC.POCD_MT000040Performer2 createPerformer2(Employee provider, Company comp, NORMETOLocation loc)
        {
            // The data enterer is a Performer2 wrapping an assigned entity with no title override
            // and the "NI" null code.
            CCD_SDTC.POCD_MT000040Performer2 dataEnterer = new CCD_SDTC.POCD_MT000040Performer2();
            dataEnterer.assignedEntity = createAssignedEntity(provider, comp, loc);
            return dataEnterer;
        }
        protected virtual CCD_SDTC.POCD_MT000040Performer2 createPerformer2(Employee provider, OtherCompany comp)
        {
            // OtherCompany variant of the data enterer; no location is involved.
            CCD_SDTC.POCD_MT000040Performer2 dataEnterer = new CCD_SDTC.POCD_MT000040Performer2();
            dataEnterer.assignedEntity = createAssignedEntity(provider, comp);
            return dataEnterer;
        }
        #endregion
        #region legalAuthenticator
        //<legalAuthenticator>
        public virtual CCD_SDTC.POCD_MT000040Performer1 createPerformer1(Employee provider, Company comp, NORMETOLocation loc)
        {
            // The public overload passes no function code, title or code, so the entity gets the
            // default title and the "NI" code.
            return createPerformer1(provider, comp, loc, null, null, null);
        }
        protected virtual CCD_SDTC.POCD_MT000040Performer1 createPerformer1(Employee provider, Company comp, NORMETOLocation loc, SelectableItem functionCode, string title, SelectableItem code)
        {
            // functionCode is set only when given; the title and code are passed through to
            // createAssignedEntity.
            CCD_SDTC.POCD_MT000040Performer1 legalAuth = new CCD_SDTC.POCD_MT000040Performer1();
            if (functionCode != null)
                legalAuth.functionCode = createCodeE(functionCode);
            legalAuth.assignedEntity = createAssignedEntity(provider, comp, loc, title, code);
            return legalAuth;
        }
        #endregion
        #region static
        #region date-time
        /// <summary>
        /// Returns null for a null interval. With no items it parses the interval's own value;
        /// otherwise it returns the first TS item with a non-null value, or null if none has one.
        /// </summary>
        public DateTime? extractDateTime(CCD_SDTC.IVL_TS time)
        {
            if (time == null)
                return null;            
            else if (time.Items == null || time.Items.Length < 1)
            {
                if (!string.IsNullOrEmpty(time.value))
                    return unFormatTime(time.value);
                else
                    return null;
            }
            else
            {
                foreach (object o in time.Items)
                    if (o is CCD_SDTC.TS)
                    {
                        CCD.TS tmpTS = (CCD.TS)o;
                        // A TS with a null value is skipped and the loop moves to the next item; a
                        // parse failure in unFormatTime is not caught here.
                        if (tmpTS.value != null)
                            return unFormatTime(tmpTS.value);
                    }
                return null;
            }
        }
        /// <summary>
        /// Unlike the interval overload, parse failures are swallowed and turn into null.
        /// </summary>
        private DateTime? extractDateTime(CCD_SDTC.TS time)
        {
            if (time != null && time.value != null)
            {
                try
                {
                    return unFormatTime(time.value);
                }
                catch (Exception)
                { }
            }
            return null;
        }
        public TimePeriod extractTimePeriod(CCD_SDTC.IVL_TS time)
        {
            // At least two items are needed; the first two are cast to TS without a type check and
            // treated as low and high.
            if (time != null && time.Items != null && time.Items.Length > 1)
            {
                CCD_SDTC.TS xLow = (CCD_SDTC.TS)time.Items[0];
                CCD_SDTC.TS xHigh = (CCD_SDTC.TS)time.Items[1];
                if (!string.IsNullOrEmpty(xLow.value) && !string.IsNullOrEmpty(xHigh.value))
                {
                    DateTime start = unFormatTime(xLow.value);
                    DateTime end = unFormatTime(xHigh.value);
                    // For example a low of Jan 1 and a high of Jan 11 give 10 "day". A missing low
                    // or high gives an empty period.
                    return extractDuration(start, end);
                }
            }
            return new TimePeriod();
        }
        /// <summary>
        /// Maps an event-related interval code to a frequency abbreviation with one occurrence; a
        /// null event or code leaves the period empty.
        /// </summary>
        private static TimePeriod extractTimePeriod(CCD_SDTC.EIVL_TS time)
        {
            TimePeriod rate = new TimePeriod();
            if (time != null && time.@event != null && time.@event.code != null)
            {
                rate.Occurances = 1;
                switch (time.@event.code)
                {
                    case ("ACM"):
                        rate.Period = "qam";
                        break;
                    case ("ICV"):
                        rate.Period = "qpm";
                        break;
                    case ("HS"):
                        rate.Period = "qhs";
                        break;
                    default:
                        // Unmapped event codes are passed through in lower case, for example "PCM"
                        // becomes "pcm".
                        rate.Period = time.@event.code.ToLower();
                        break;
                }
            }
            return rate;
        }
        /// <summary>
        /// Maps a periodic interval to a frequency. Values are compared as strings, so "12" h gives
        /// "bid" but "12.0" h falls to the default and gives "q12.0h".
        /// </summary>
        private static TimePeriod extractTimePeriod(CCD_SDTC.PIVL_TS time)
        {
            TimePeriod rate = new TimePeriod();
            if (time != null && time.period != null)
            {
                CCD_SDTC.PQ qty = time.period;
                if (!string.IsNullOrEmpty(qty.unit) && !string.IsNullOrEmpty(qty.value))
                {
                    switch (qty.unit)
                    {
                        case ("h"):
                            // Hour periods other than 6, 8 and 12 become "q" + value + unit, for
                            // example 4 h gives "q4h", always with one occurrence.
                            switch (qty.value)
                            {
                                case ("12"):
                                    rate.Period = "bid";
                                    break;
                                case ("6"):
                                    rate.Period = "qid";
                                    break;
                                case ("8"):
                                    rate.Period = "tid";
                                    break;
                                default:
                                    rate.Period = "q" + qty.value + qty.unit;
                                    break;
                            }
                            rate.Occurances = 1;
                            break;
                        case ("d"):
                            // Day periods other than 1 and 2 follow the same pattern, for example
                            // 3 d gives "q3d".
                            switch (qty.value)
                            {
                                case ("2"):
                                    rate.Period = "qod";
                                    break;
                                case ("1"):
                                    rate.Period = "qd";
                                    break;
                                default:
                                    rate.Period = "q" + qty.value + qty.unit;
                                    break;
                            }
                            rate.Occurances = 1;
                            break;
                        // For these units the value is the occurrence count, and int.Parse throws
                        // on non-integer values such as "0.5" because nothing here catches it.
                        case ("s"):
                            rate.Period = "sec";
                            rate.Occurances = int.Parse(qty.value);
                            break;
                        case ("min"):
                            rate.Period = "minute";
                            rate.Occurances = int.Parse(qty.value);
                            break;
                        case ("wk"):
                            rate.Period = "week";
                            rate.Occurances = int.Parse(qty.value);
                            break;
                        case ("mo"):
                            rate.Period = "month";
                            rate.Occurances = int.Parse(qty.value);
                            break;
                        // Any unit not listed leaves the period empty with no error.
                        case ("mo_s"):
                            rate.Period = "lunar month";
                            rate.Occurances = int.Parse(qty.value);
                            break;
                    }
                }
            }
            return rate;
        }
        /// <summary>
        /// Reports only the largest whole unit: 1 day 5 hours gives 1 "day", 90 minutes gives 1
        /// "hour". Spans under a minute and negative spans (end before start) give an empty period.
        /// </summary>
        public static TimePeriod extractDuration(DateTime start, DateTime end)
        {
            TimePeriod timePer = new TimePeriod();
            TimeSpan duration = TimeSpan.FromTicks(end.Ticks - start.Ticks);
            if (duration.Days > 0)
            {
                timePer.Occurances = duration.Days;
                timePer.Period = "day";
                return timePer;
            }
            else if (duration.Hours > 0)
            {
                timePer.Occurances = duration.Hours;
                timePer.Period = "hour";
                return timePer;
            }
            else if (duration.Minutes > 0)
            {
                timePer.Occurances = duration.Minutes;
                timePer.Period = "minute";
                return timePer;
            }
            else return timePer;
        }
        #endregion
        #region amounts/medications
        /// <summary>
        /// Prefers the first item of the interval; with no items it uses the interval's own value
        /// and unit.
        /// </summary>
        private static Amount extractAmount(CCD_SDTC.IVL_PQ quantity)
        {
            Amount amt = new Amount();
            if (quantity != null)
            {
                try
                {
                    if (quantity.Items != null && quantity.Items.Length != 0)
                    {
                        CCD.PQ qty = quantity.Items[0];
                        // Value is parsed before Units is set, so a parse failure leaves both
                        // unset, and the exception is swallowed.
                        amt.Value = decimal.Parse(qty.value);
                        amt.Units = qty.unit;
                    }
                    else
                    {
                        amt.Value = decimal.Parse(quantity.value);
                        amt.Units = quantity.unit;
                    }
                }
                catch (Exception)
                { }
            }
            return amt;
        }

        /// <summary>
        /// Item is cast to a playing entity without a type check; a different item type throws.
        /// </summary>
        private static Medication extractMedication(CCD_SDTC.POCD_MT000040Participant2 prod)
        {
            Medication rx = new Medication();
            if (prod != null && prod.participantRole != null && prod.participantRole.Item != null)
            {
                CCD_SDTC.POCD_MT000040PlayingEntity mat = (CCD_SDTC.POCD_MT000040PlayingEntity)prod.participantRole.Item;
                // The code is kept only when its code system equals this fixed OID; other systems
                // leave RxCode unset, while the name is still copied to FreeText.
                if (mat.code != null && !string.IsNullOrEmpty(mat.code.code) && "2.16.840.1.113883.6.88".Equals(mat.code.codeSystem)) 
                    rx.RxCode = mat.code.code;
                rx.FreeText = displayText(mat.name);
            }
            return rx;
        }
        private static Medication extractMedication(CCD_SDTC.POCD_MT000040Material prod)
        {
            Medication rx = new Medication();
            if (prod != null)
            {
                if (prod.code != null && !string.IsNullOrEmpty(prod.code.code) && "2.16.840.1.113883.6.88".Equals(prod.code.codeSystem)) 
                    rx.RxCode = prod.code.code;
                rx.FreeText = displayText(prod.name);
            }
            return rx;
        }
        /// <summary>
        /// Turns a substance administration entry into a medication order; entry.Item, consumable
        /// and manufacturedProduct must all be present and of the expected types, because they are
        /// cast and dereferenced without checks.
        /// </summary>
        private BasicOrder extractMedication(CCD_SDTC.POCD_MT000040Entry entry)
        {
            BasicOrder order = BasicOrder.create();
            // BasicOrder.create is relied on to supply a MedicationOrder as its Item.
            MedicationOrder rx = (MedicationOrder)order.Item;
            MedOrderSIG sig = new MedOrderSIG();
            CCD_SDTC.POCD_MT000040SubstanceAdministration med = (CCD_SDTC.POCD_MT000040SubstanceAdministration)entry.Item;
            if (med.doseQuantity != null) sig.PeriodicAmount = extractAmount(med.doseQuantity);
            if (med.effectiveTime != null && med.effectiveTime.Length > 0)
                foreach (CCD_SDTC.SXCM_TS time in med.effectiveTime)
                {
                    // An interval time sets the order date from its own value only; when that is
                    // absent or unparsable the date becomes DateTime.MinValue via
                    // GetValueOrDefault.
                    if (time != null && time is CCD_SDTC.IVL_TS)
                        order.Date = extractDateTime((CCD.TS)time).GetValueOrDefault();
                    else if (time != null && time is CCD_SDTC.PIVL_TS)
                        sig.Rate = extractTimePeriod((CCD_SDTC.PIVL_TS)time);
                    else if (time != null && time is CCD_SDTC.EIVL_TS)
                        sig.Rate = extractTimePeriod((CCD_SDTC.EIVL_TS)time);
                }
            CCD_SDTC.POCD_MT000040Material mat = (CCD_SDTC.POCD_MT000040Material)med.consumable.manufacturedProduct.Item;
            Medication drug = extractMedication(mat);
            // Form and route store only the raw code, without code system or display text.
            if (med.administrationUnitCode != null) drug.Form = med.administrationUnitCode.code;
            if (med.routeCode != null) drug.Route = med.routeCode.code;
            // Each entry produces exactly one direction.
            rx.Directions.Add(sig);
            rx.Drug = drug;
            return order;
        }
        #endregion
        #region name-address
        /// <summary>
        /// Expects addr and its Items to be non-null; free text goes into Street1 first, and any
        /// street line part replaces it.
        /// </summary>
        private static InsAddress extractAddress(CCD_SDTC.AD addr)
        {
            InsAddress adr = new InsAddress();
            if (addr.use != null && addr.use.Length != 0)
                adr.Type = String.Join("", addr.use);
            if (addr.Text != null && addr.Text.Length != 0)
                adr.Street1 = string.Join(" ", addr.Text);
            foreach (CCD.ADXP node in addr.Items)
            {
                if (node is CCD_SDTC.adxpdelimiter) continue;
                if (node is CCD_SDTC.adxpcity) adr.City = string.Join(string.Empty, node.Text);
                if (node is CCD_SDTC.adxpcountry) adr.Country = string.Join(string.Empty, node.Text);
                if (node is CCD_SDTC.adxpstate) adr.State = string.Join(string.Empty, node.Text);
                if (node is CCD_SDTC.adxppostalCode) adr.Zip = string.Join(string.Empty, node.Text);
                // Each street line overwrites Street1, so with several lines only the last one is
                // kept and Street2 is never filled.
                if (node is CCD_SDTC.adxpstreetAddressLine) adr.Street1 = string.Join(string.Empty, node.Text);
            }
            return adr;
        }

        /// <summary>
        /// Works like extractAddress: free text becomes the last name unless a family part
        /// overrides it, and Items must be non-null.
        /// </summary>
        private static InsName extractName(CCD_SDTC.EN name)
        {
            InsName nam = new InsName();
            if (name.use != null && name.use.Length != 0)
                nam.Type = String.Join("", name.use);
            if (name.Text != null && name.Text.Length != 0)
                nam.Last = string.Join(" ", name.Text);
            foreach (CCD.ENXP node in name.Items)
            {
                if (node is CCD_SDTC.endelimiter) continue;
                if (node is CCD_SDTC.enfamily) nam.Last = string.Join(string.Empty, node.Text);
                // Repeated given parts overwrite each other, so given "Ann" then "Marie" yields
                // First "Marie"; middle names are not filled.
                if (node is CCD_SDTC.engiven) nam.First = string.Join(string.Empty, node.Text);
                if (node is CCD_SDTC.enprefix) nam.Prefix = string.Join(string.Empty, node.Text);
                if (node is CCD_SDTC.ensuffix) nam.Suffix = string.Join(string.Empty, node.Text);
            }
            return nam;
        }
        #endregion
        #endregion
    }
}
