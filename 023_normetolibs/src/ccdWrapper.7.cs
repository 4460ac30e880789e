/*
 * Builds HL7 CDA objects from the CCD_SDTC types out of practice, company and patient data:
 * addresses, phone entries, names, narrative table and list pieces, organizations, and the patient
 * demographics block. The small builders feed the larger ones. Both createOrganization overloads
 * combine createNameOrganization, createAddress and createTele. The detailed createPatient
 * assembles names through createNamePerson and createNameParts, looks up language, race and
 * ethnicity from medical component field values, and passes everything down the chain of
 * createPatient overloads. Missing values become elements carrying a nullFlavor instead of being
 * left out. The organization builders read the instance field npi first, and the patient builder
 * hands back an audit wrapper through an out parameter.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using normeto.opti.allscript;

namespace normeto.libs
{
    using CCD_SDTC;

    public partial class ccdWrapper : Wrapper
    {
        /// <summary>
        /// Builds one AD with a single use code from the parts of an InsAddress, in a fixed order:
        /// first street line, optional second street line, city, state, postal code, country. Every
        /// part except the second street line is always emitted, with nullFlavor "NI" when its
        /// source is null or empty. So the output has five or six parts.
        /// </summary>
        public virtual AD createAddress(InsAddress address, string type)
        {
            AD a = new AD();
            // isNotOrderedSpecified must be true for the serializer to write isNotOrdered at all,
            // because a false value is otherwise left out under the XmlSerializer Specified
            // pattern.
            a.isNotOrdered = false;
            a.isNotOrderedSpecified = true;
            a.use = new string[] { type };
            List<ADXP> obj = new List<ADXP>();
            adxpstreetAddressLine streetAddress1 = new adxpstreetAddressLine();
            // The first street line is always present; an empty value turns it into a
            // null-flavored element rather than dropping it.
            if (string.IsNullOrEmpty(address.Street1))
            {
                streetAddress1.nullFlavor = "NI";
            }
            else
            {
                streetAddress1.Text = new string[] { address.Street1 };
            }
            obj.Add(streetAddress1);
            // The second street line is added only when it has text, so no null-flavored second
            // line is ever emitted.
            if (!string.IsNullOrEmpty(address.Street2))
            {
                adxpstreetAddressLine streetName = new adxpstreetAddressLine();
                streetName.Text = new string[] { address.Street2 };
                obj.Add(streetName);
            }
            adxpcity city = new adxpcity();
            if (string.IsNullOrEmpty(address.City))
            {
                city.nullFlavor = "NI";
            }
            else
            {
                city.Text = new string[] { address.City };
            }
            obj.Add(city);
            adxpstate state = new adxpstate();
            if (string.IsNullOrEmpty(address.State))
            {
                state.nullFlavor = "NI";
            }
            else
            {
                state.Text = new string[] { address.State };
            }
            obj.Add(state);
            adxppostalCode postalCode = new adxppostalCode();
            if (string.IsNullOrEmpty(address.Zip))
            {
                postalCode.nullFlavor = "NI";
            }
            else
            {
                postalCode.Text = new string[] { address.Zip };
            }
            obj.Add(postalCode);
            adxpcountry country = new adxpcountry();
            if (string.IsNullOrEmpty(address.Country))
            {
                country.nullFlavor = "NI";
            }
            else
            {
                country.Text = new string[] { address.Country };
            }
            obj.Add(country);
            // Second pass over every collected part: any part whose Text is null or empty is
            // marked "NI", whatever branch built it.
            foreach (ADXP adxp in obj)
            {
                if (adxp.Text == null || adxp.Text.Length < 1)
                {
                    adxp.nullFlavor = "NI";
                }
            }
            a.Items = obj.ToArray();
            // The useable period comes from createTimeIntervalWithString called with empty start
            // and end strings.
            a.useablePeriod = new SXCM_TS[] { createTimeIntervalWithString(string.Empty, string.Empty) };
            return a;
        }

        /// <summary>
        /// Static; splits the input into numbers with getPhoneNumberList and returns one TEL per
        /// number, all with the same use code. The result always has at least one element: when no
        /// number is found, the array holds a single TEL with nullFlavor "NI".
        /// </summary>
        public static TEL[] createTele(string phone, string type)
        {
            List<string> phoneNumberList = NORMETOString.getPhoneNumberList(phone);
            TEL tel = null;
            List<TEL> list2 = new List<TEL>();
            if (!ValneVo.NotNullOrEmpty<string>(phoneNumberList))
            {
                tel = new TEL();
                tel.nullFlavor = "NI";
                list2.Add(tel);
                return ValneVo.ToArray<TEL>(list2);
            }
            foreach (string str in phoneNumberList)
            {
                // A number that already starts with "+" keeps its own country code; any other
                // number gets "+1" in front.
                string str2 = str.StartsWith("+") ? string.Empty : "+1";
                tel = new TEL();
                tel.use = new string[] { type };
                // Value is "tel:" + prefix + displayPhone output with spaces turned into hyphens;
                // for example, if displayPhone returns "555 123 4567", the value is
                // "tel:+1555-123-4567".
                tel.value = "tel:" + str2 + Utilities.displayPhone(str, Utilities.DisplayPhoneType.NoCountryNoExt).Replace(" ", "-");
                list2.Add(tel);
            }
            return ValneVo.ToArray<TEL>(list2);
        }

        /// <summary>
        /// Same number formatting as createTele, but appends the entries to a caller-owned list
        /// instead of returning an array, so numbers from several sources can be gathered into one
        /// list. Nothing is added when no number is found; createTelArr then supplies the
        /// placeholder.
        /// </summary>
        protected virtual void createTel(string phone, string type, ref List<TEL> list)
        {
            List<string> phoneNumberList = NORMETOString.getPhoneNumberList(phone);
            if (ValneVo.NotNullOrEmpty<string>(phoneNumberList))
            {
                foreach (string str in phoneNumberList)
                {
                    string str2 = str.StartsWith("+") ? string.Empty : "+1";
                    TEL item = new TEL();
                    item.use = new string[] { type };
                    item.value = "tel:" + str2 + Utilities.displayPhone(str, Utilities.DisplayPhoneType.NoCountryNoExt).Replace(" ", "-");
                    ValneVo.Add<TEL>(ref list, item);
                }
            }
        }

        /// <summary>
        /// Turns a collected TEL list into an array. A null or empty list becomes a one-element
        /// array holding a TEL with nullFlavor "NI", so the result is never empty.
        /// </summary>
        protected virtual TEL[] createTelArr(List<TEL> list)
        {
            if (!ValneVo.NotNullOrEmpty<TEL>(list))
            {
                TEL tel = new TEL();
                tel.nullFlavor = "NI";
                List<TEL> list2 = null;
                ValneVo.Add<TEL>(ref list2, tel);
                return ValneVo.ToArray<TEL>(list2);
            }
            return ValneVo.ToArray<TEL>(list);
        }

        /// <summary>
        /// Emits name parts in the order prefix, given, family, suffix. Prefix and suffix appear
        /// only when non-empty, while given and family are always present.
        /// </summary>
        protected virtual ENXP[] createNameParts(InsName name)
        {
            List<ENXP> obj = new List<ENXP>();
            if (!string.IsNullOrEmpty(name.Prefix))
            {
                enprefix prefix = new enprefix();
                prefix.Text = new string[] { name.Prefix };
                obj.Add(prefix);
            }
            string first = name.First;
            // A null first name becomes an empty string, so the given part always has a
            // one-element Text array. The closing loop therefore does not mark it with a
            // nullFlavor.
            if (first == null)
            {
                first = string.Empty;
            }
            engiven engiven = new engiven();
            engiven.Text = new string[] { first };
            obj.Add(engiven);
            string last = name.Last;
            if (last == null)
            {
                last = string.Empty;
            }
            enfamily family = new enfamily();
            family.Text = new string[] { last };
            obj.Add(family);
            if (!string.IsNullOrEmpty(name.Suffix))
            {
                ensuffix suffix = new ensuffix();
                suffix.Text = new string[] { name.Suffix };
                obj.Add(suffix);
            }
            // Marks "NI" on any part whose Text is null or has no elements.
            foreach (ENXP enxp in obj)
            {
                if (enxp.Text == null || enxp.Text.Length < 1)
                {
                    enxp.nullFlavor = "NI";
                }
            }
            return obj.ToArray();
        }

        /// <summary>
        /// Shortcut that builds a person name with use code "L".
        /// </summary>
        protected virtual PN createNamePerson(InsName name)
        {
            return createNamePerson(name, "L");
        }

        /// <summary>
        /// Wraps the parts from createNameParts in a PN with the given use code, and returns null
        /// when the part array is null or empty.
        /// </summary>
        protected virtual PN createNamePerson(InsName name, string use)
        {
            PN a = new PN();
            a.Items = createNameParts(name);
            if (!NORMETOArray.NotNullOrEmpty<ENXP>(a.Items))
            {
                return null;
            }
            a.use = new string[] { use };
            return a;
        }

        /// <summary>
        /// Only name.Last is written into the organization name; the other InsName fields are
        /// ignored.
        /// </summary>
        protected virtual ON createNameOrganization(InsName name)
        {
            ON on = new ON();
            on.Text = new string[] { name.Last };
            return on;
        }

        /// <summary>
        /// Builds a table head with exactly one row, holding one th cell per argument in argument
        /// order; with no arguments the row has no cells.
        /// </summary>
        public static StrucDocThead createHTMLTableHeader(params string[] tableHeaders)
        {
            StrucDocThead strucDocThead = new StrucDocThead();
            strucDocThead.tr = new StrucDocTr[1]; //just one header
            strucDocThead.tr[0] = new StrucDocTr();
            StrucDocTh[] headers = new StrucDocTh[tableHeaders.Length]; //initialize array of header strings
            for (int i = 0; i < headers.Length; i++)
            {
                headers[i] = new StrucDocTh();
                headers[i].Text = new string[] { tableHeaders[i] };
            }
            strucDocThead.tr[0].Items = headers;
            return strucDocThead;
        }

        /// <summary>
        /// Builds one table row with one td per entry of tableData, in order.
        /// Reference.ReferenceForColumnIndex looks up a reference for each column index.
        /// </summary>
        public static StrucDocTr createHTMLTableRow(string[] tableData, List<Reference> referenceList = null)
        {
            StrucDocTr result = new StrucDocTr();
            StrucDocTd[] row = new StrucDocTd[tableData.Length];
            for (int i = 0; i < row.Length; i++)
            {
                row[i] = new StrucDocTd();
                Reference refx = Reference.ReferenceForColumnIndex(referenceList, i);
                // A referenced cell wraps its text in a content element whose ID is the reference
                // name plus its 1-based link index. For example, name "med" with linkIndex 0 gives
                // "med1". linkIndex must have a value here or .Value throws.
                if (refx != null)
                {
                    StrucDocContent content = new StrucDocContent();
                    content.ID = refx.name + (refx.linkIndex.Value + 1);
                    content.Text = new string[1];
                    content.Text[0] = tableData[i];
                    row[i].Items = new object[1];
                    row[i].Items[0] = content;
                }
                else
                {
                    // A cell without a reference carries its text directly.
                    row[i].Text = new string[] { tableData[i] };
                }
            }
            result.Items = row;
            return result;
        }

        /// <summary>
        /// Builds a row made of a single th cell holding the given header text.
        /// </summary>
        public static StrucDocTr createHTMLRowHeader(string header)
        {
            StrucDocTr result = new StrucDocTr();
            StrucDocTh[] rowArray = new StrucDocTh[1];
            rowArray[0] = new StrucDocTh();
            rowArray[0].Text = new string[] { header };
            result.Items = rowArray;
            return result;
        }

        /// <summary>
        /// Builds a list with one item per string, in order; a null argument is treated as no items
        /// and yields an empty list.
        /// </summary>
        public static StrucDocList createHTMLList(params string[] listItems)
        {
            StrucDocList strucDocList = new StrucDocList();
            if (listItems == null) listItems = new string[0];
            StrucDocItem[] listItem = new StrucDocItem[listItems.Length];
            for (int i = 0; i < listItem.Length; i++)
            {
                listItem[i] = new StrucDocItem();
                listItem[i].Text = new string[] { listItems[i] };
            }
            strucDocList.item = listItem;
            return strucDocList;
        }

        /// <summary>
        /// The person always gets exactly one name, built with use code "L". determinerCode is set
        /// only when type is non-empty.
        /// </summary>
        protected virtual POCD_MT000040Person createPerson(InsName name, string type = null)
        {
            POCD_MT000040Person result = new POCD_MT000040Person();
            result.name = new PN[] { createNamePerson(name) };
            if (!string.IsNullOrEmpty(type))
            {
                result.determinerCode = type;
            }
            return result;
        }

        /// <summary>
        /// Builds the organization element for the practice. Location values win over company
        /// values when they are non-blank: name, address and phone each fall back to the company
        /// separately. Address and phone both use "WP".
        /// </summary>
        protected virtual POCD_MT000040Organization createOrganization(Company comp, NORMETOLocation loc)
        {
            POCD_MT000040Organization pocd = new POCD_MT000040Organization();
            if (loc != null && !string.IsNullOrWhiteSpace(loc.CompanyName)) pocd.name = new ON[] { createNameOrganization(new InsName(loc.CompanyName)) };
            else pocd.name = new ON[] { createNameOrganization(new InsName(comp.name)) };
            // NPI precedence: the wrapper's own npi field, then the company's group NPI for the
            // current admin location. The value is reduced to its digits and kept only if exactly
            // 10 remain. Otherwise a generated unique id replaces it.
            string npi = this.npi;
            if (string.IsNullOrEmpty(npi) && comp != null) npi = comp.getGroupNPI(NORMETOAdmin.Admin.locid);
            npi = normeto.opti.utilities.NORMETOString.getNumericStr(npi);
            if (normeto.opti.utilities.NORMETOString.getLength(npi) != 10) npi = null;
            // The NPI is passed to createIdentifier together with the label "NPI" and a fixed root
            // OID.
            if (!string.IsNullOrEmpty(npi)) pocd.id = new II[] { createIdentifier(new SelectableItem(npi, "NPI", "2.16.840.1.113883.4.6")) };
            else pocd.id = new II[] { createUniqueId() };
            pocd.determinerCode = "INSTANCE";
            InsAddress address = null;
            if (loc != null && !string.IsNullOrWhiteSpace(loc.Address)) address = NORMETOAdmin.parseAddress(loc.Address);
            else address = NORMETOAdmin.parseAddress(comp.address);
            // Country always comes from the company, even when the street address came from the
            // location.
            address.Country = comp.getCountryText();
            AD postalCode = createAddress(address, "WP");
            TEL[] tele = null;
            if (loc != null && !string.IsNullOrWhiteSpace(loc.PhoneNumber)) tele = createTele(loc.PhoneNumber, "WP");
            else tele = createTele(comp.phone, "WP");
            pocd.addr = new AD[] { postalCode };
            pocd.telecom = tele;
            return pocd;
        }

        /// <summary>
        /// Same steps as the Company overload. The only difference is that the NPI fallback is the
        /// OtherCompany's own npi field instead of a location-based group NPI.
        /// </summary>
        protected virtual POCD_MT000040Organization createOrganization(OtherCompany comp, NORMETOLocation loc)
        {
            POCD_MT000040Organization pocd = new POCD_MT000040Organization();
            if (loc != null && !string.IsNullOrWhiteSpace(loc.CompanyName)) pocd.name = new ON[] { createNameOrganization(new InsName(loc.CompanyName)) };
            else pocd.name = new ON[] { createNameOrganization(new InsName(comp.name)) };
            string npi = this.npi;
            if (string.IsNullOrEmpty(npi) && comp != null) npi = comp.npi;
            npi = NORMETOString.getNumericStr(npi);
            // After stripping non-digits, anything other than exactly 10 digits is discarded, and
            // createUniqueId supplies the id instead.
            if (NORMETOString.getLength(npi) != 10) npi = null;
            if (!string.IsNullOrEmpty(npi)) pocd.id = new II[] { createIdentifier(new SelectableItem(npi, "NPI", "2.16.840.1.113883.4.6")) };
            else pocd.id = new II[] { createUniqueId() };
            pocd.determinerCode = "INSTANCE";
            InsAddress address = null;
            if (loc != null && !string.IsNullOrWhiteSpace(loc.Address)) address = NORMETOAdmin.parseAddress(loc.Address);
            else address = NORMETOAdmin.parseAddress(comp.address);
            address.Country = comp.getCountryText();
            AD postalCode = createAddress(address, "WP");
            TEL[] tele = null;
            if (loc != null && !string.IsNullOrWhiteSpace(loc.PhoneNumber)) tele = createTele(loc.PhoneNumber, "WP");
            else tele = createTele(comp.phone, "WP");
            pocd.addr = new AD[] { postalCode };
            pocd.telecom = tele;
            return pocd;
        }

        /// <summary>
        /// Overload without granular ethnicity; passes null for that argument.
        /// </summary>
        protected virtual POCD_MT000040Patient createPatient(List<PN> nameList, CCD_SDTC.CE gender, CCD_SDTC.TS birthdate, CCD_SDTC.CE race, CCD_SDTC.CE[] raceMoreGranular, CCD_SDTC.CE ethnicity, CCD_SDTC.CS language)
        {
            return createPatient(nameList, gender, birthdate, race, raceMoreGranular, null, ethnicity, language);
        }

        /// <summary>
        /// Overload without either granular list; goes through the overload above, so both granular
        /// arguments end up null.
        /// </summary>
        protected virtual POCD_MT000040Patient createPatient(List<PN> nameList, CCD_SDTC.CE gender, CCD_SDTC.TS birthdate, CCD_SDTC.CE race, CCD_SDTC.CE ethnicity, CCD_SDTC.CS language)
        {
            return createPatient(nameList, gender, birthdate, race, null, ethnicity, language);
        }

        /// <summary>
        /// Copies each argument onto the patient object as given; only the language is wrapped,
        /// always as exactly one languageCommunication entry.
        /// </summary>
        protected virtual POCD_MT000040Patient createPatient(List<PN> nameList, CCD_SDTC.CE gender, CCD_SDTC.TS birthdate, CCD_SDTC.CE race, CCD_SDTC.CE[] raceMoreGranular, CCD_SDTC.CE[] ethnicMoreGranular, CCD_SDTC.CE ethnicity, CCD_SDTC.CS language)
        {
            POCD_MT000040Patient result = new POCD_MT000040Patient();
            result.name = ValneVo.ToArray<PN>(nameList);
            result.administrativeGenderCode = gender;
            result.birthTime = birthdate;
            result.raceCode = race;
            result.raceCode1 = raceMoreGranular;
            result.ethnicGroupCode = ethnicity;
            result.ethnicGroupCode1 = ethnicMoreGranular;
            result.languageCommunication = new POCD_MT000040LanguageCommunication[] { createLanguageCommunication(language) };
            return result;
        }

        /// <summary>
        /// Marks the given language as preferred (preferenceInd true, with valueSpecified set so
        /// the serializer writes it). Proficiency is always the "NI" null flavor.
        /// </summary>
        protected virtual POCD_MT000040LanguageCommunication createLanguageCommunication(CS lang)
        {
            POCD_MT000040LanguageCommunication obj = new POCD_MT000040LanguageCommunication();
            obj.languageCode = lang;
            obj.preferenceInd = new BL();
            obj.preferenceInd.value = true;
            obj.preferenceInd.valueSpecified = true;
            obj.proficiencyLevelCode = new CCD_SDTC.CE();
            obj.proficiencyLevelCode.nullFlavor = "NI";
            return obj;
        }

        /// <summary>
        /// Builds the full patient element from a Patient record in several steps: names, gender,
        /// birth date, then language, race and ethnicity taken from medical component fields, then
        /// marital status. It also returns an audit wrapper recording that demographics were read.
        /// </summary>
        protected virtual POCD_MT000040Patient createPatient(Patient pat, bool forcePullDemogFromMcs, List<MedComp> mcDateReverseSortedList, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The out value is assigned first so that the early return below leaves it null.
            alAddWrap = null;
            // A null patient yields an empty patient element and no audit wrapper.
            if (pat == null) return new POCD_MT000040Patient();

            // Audit record for this patient's account, tagged as a Demographics read of the
            // "patients" data.
            AuditLog_RecordAction if_record_all = new AuditLog_RecordAction(pat.acctid, null, false, null, null, "patients", 0L, NORMETOAdmin.DataType.Patient);
            if_record_all.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
            if_record_all.description = "Patient Demographics";
            alAddWrap = new AuditLog_RecordAction.AddWrapper(if_record_all);

            InsName name = new InsName();
            name.Suffix = pat.patient_suffix;
            name.Last = pat.patient_last_name;
            name.First = pat.patient_first_name;
            // Legal name from suffix, last and first. createNameParts orders these given, family,
            // then suffix when present.
            PN patientName = createNamePerson(name, "L");

            engiven first = new engiven();
            first.Text = new string[] { pat.givenNamesOther };
            // Other given names are appended after the parts built above. The element is created
            // before the check but attached only when the value is non-empty.
            if (!string.IsNullOrEmpty(pat.givenNamesOther))
            {
                var l = new List<ENXP>(patientName.Items);
                l.Add(first);
                patientName.Items = l.ToArray();
            }

            engiven mid = new engiven();
            // The middle name is appended last as a given part with qualifier "IN", again only
            // when it is non-empty.
            mid.qualifier = new string[] { "IN" };
            mid.Text = new string[] { pat.patient_middle_name };
            if (!string.IsNullOrEmpty(pat.patient_middle_name))
            {
                var l = new List<ENXP>(patientName.Items);
                l.Add(mid);
                patientName.Items = l.ToArray();
            }

            List<PN> nameList = null;
            ValneVo.Add<PN>(ref nameList, patientName);

            // A nickname becomes a second PN with use "P": a given part with qualifier "CL" plus
            // the patient's last name.
            if (!string.IsNullOrEmpty(pat.patient_nickname))
            {
                engiven nickname = new engiven();
                nickname.qualifier = new string[] { "CL" };
                nickname.Text = new string[] { pat.patient_nickname };

                PN pn = new PN();
                pn.use = new string[] { "P" };

                var a = new List<ENXP>();
                a.Add(nickname);
                enfamily last = new enfamily();
                last.Text = new string[] { pat.patient_last_name };
                a.Add(last);

                pn.Items = a.ToArray();
                ValneVo.Add<PN>(ref nameList, pn);
            }

            // A birth name becomes another PN with no use code. Both its given part and its family
            // part carry qualifier "BR", and the family part is filled from the current last name.
            if (!string.IsNullOrEmpty(pat.birthName))
            {
                engiven birthName = new engiven();
                birthName.qualifier = new string[] { "BR" };
                birthName.Text = new string[] { pat.birthName };

                PN pn = new PN();

                var a = new List<ENXP>();
                a.Add(birthName);
                enfamily last = new enfamily();
                last.qualifier = new string[] { "BR" };
                last.Text = new string[] { pat.patient_last_name };
                a.Add(last);

                pn.Items = a.ToArray();
                ValneVo.Add<PN>(ref nameList, pn);
            }

            // Default gender is a CE built from empty strings. It is replaced only when
            // patient_sex is a letter: M or F in either case map to their codes, and any other
            // letter maps to "UN". A digit, space or symbol keeps the empty default.
            CCD_SDTC.CE gender = createCodeE(string.Empty, string.Empty, string.Empty, string.Empty);
            if (char.IsLetter(pat.patient_sex))
            {
                switch (pat.patient_sex.ToString().ToUpper())
                {
                    case "M":
                        gender = createCodeE("M", "2.16.840.1.113883.5.1", "Administrative Gender", "Male");
                        break;
                    case "F":
                        gender = createCodeE("F", "2.16.840.1.113883.5.1", "Administrative Gender", "Female");
                        break;
                    default:
                        gender = createCodeE("UN", "2.16.840.1.113883.5.1", "Administrative Gender", "Undifferentiated");
                        break;
                }
            }

            // A null birthday passes default(DateTime) to createTimestamp, which formats it with
            // "yyyyMMdd".
            TS birthdate = createTimestamp(pat.birthday.GetValueOrDefault(), "yyyyMMdd", false);
            SelectableItem language = null;
            SelectableItem race = null;
            SelectableItem moreGranularRace = null;
            SelectableItem ethnicity = null;
            SelectableItem moreGranularEthnicity = null;
            // Field ids for the five demographic values read below from medical component data.
            List<int> fidLis = new List<int>();
            fidLis.Add(MedComp.FID_PREFERRED_LANGUAGE);
            fidLis.Add(MedComp.FID_RACE);
            fidLis.Add(MedComp.FID_RACE_MORE_GRANULAR);
            fidLis.Add(MedComp.FID_ETHNICITY);
            fidLis.Add(MedComp.FID_ETHNICITY_GRANULAR);

            AuditLog_RecordAction.AddWrapper alAddWrapMedComp = null;
            List<FieldWrapper> patFieldWrapList = null;
            // Source choice: a non-empty supplied list is used directly. Otherwise the "mcs"
            // values are fetched only when forcePullDemogFromMcs is set. If neither applies, no
            // field values exist and every demographic below falls to its default.
            if (ValneVo.NotNullOrEmpty(mcDateReverseSortedList)) patFieldWrapList = MedComp.getValues(null, mcDateReverseSortedList, null, fidLis, "r", null, false, false, out alAddWrapMedComp);
            else if (forcePullDemogFromMcs) patFieldWrapList = NORMETOAdmin.Admin.getMedCompValues(pat.acctid, "mcs", null, null, 0, null, fidLis, "r", null, false, false, null, out alAddWrapMedComp);

            // Merges the data types recorded by the field lookup into the patient audit wrapper,
            // so that wrapper reflects both reads.
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapMedComp);
            if (ValneVo.NotNullOrEmpty<FieldWrapper>(patFieldWrapList))
            {
                // Sorted with the same fid comparer the searches below use, so each lookup by
                // field id finds its match in this list.
                ValneVo.Sort<FieldWrapper>(ref patFieldWrapList, FieldWrapper.GetFidComparer());

                // Pattern repeated for each field: a probe wrapper carrying only the field id
                // finds the first matching field. Its code is then looked up in the matching
                // sorted code list, and a code that is not listed leaves the value null.
                FieldWrapper fw = new FieldWrapper(new Field(MedComp.FID_PREFERRED_LANGUAGE));
                FieldWrapper langFieldWrap = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(fw, patFieldWrapList, FieldWrapper.GetFidComparer());
                if (langFieldWrap != null && !string.IsNullOrEmpty(langFieldWrap.value))
                {
                    SelectableItem lang = langFieldWrap.getCodeSelectableItem();
                    language = ValneVo.SearchList_GetFirstMatching<SelectableItem>(lang, SelectableItem.getLanguageCodeSortedList(), SelectableItem.CompareCode());
                }

                fw = new FieldWrapper(new Field(MedComp.FID_RACE));
                FieldWrapper raceFieldWrap = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(fw, patFieldWrapList, FieldWrapper.GetFidComparer());
                if (raceFieldWrap != null && !string.IsNullOrEmpty(raceFieldWrap.value))
                {
                    SelectableItem raceSI = raceFieldWrap.getCodeSelectableItem();
                    race = ValneVo.SearchList_GetFirstMatching<SelectableItem>(raceSI, SelectableItem.getRaceCodeSortedList(), SelectableItem.CompareCode());
                }

                fw = new FieldWrapper(new Field(MedComp.FID_RACE_MORE_GRANULAR));
                FieldWrapper moreGranularRaceFieldWrap = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(fw, patFieldWrapList, FieldWrapper.GetFidComparer());
                if (moreGranularRaceFieldWrap != null && !string.IsNullOrEmpty(moreGranularRaceFieldWrap.value))
                {
                    SelectableItem moreGranularRaceSI = moreGranularRaceFieldWrap.getCodeSelectableItem();
                    moreGranularRace = ValneVo.SearchList_GetFirstMatching<SelectableItem>(moreGranularRaceSI, SelectableItem.getMoreGranularRaceCodeSortedList(), SelectableItem.CompareCode());
                }

                fw = new FieldWrapper(new Field(MedComp.FID_ETHNICITY));
                FieldWrapper ethnicityFieldWrap = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(fw, patFieldWrapList, FieldWrapper.GetFidComparer());
                if (ethnicityFieldWrap != null && !string.IsNullOrEmpty(ethnicityFieldWrap.value))
                {
                    string ethnicCode = ethnicityFieldWrap.getCodeStr();
                    SelectableItem ethnicitySI = ethnicityFieldWrap.getCodeSelectableItem();
                    ethnicity = ValneVo.SearchList_GetFirstMatching<SelectableItem>(ethnicitySI, SelectableItem.getEthnicityCodeSortedList(), SelectableItem.CompareCode());
                    // Only the two single-letter codes "H" and "N" get this second lookup with a
                    // fixed code. Any other unmatched value leaves ethnicity null, which becomes
                    // "UNK" below.
                    if (ethnicity == null)
                    {
                        // MCS CQM upload routine needs these.
                        if (ethnicCode.Equals("H")) // Renamed from H in app to "Hispanic or Latino" in MCS
                        {
                            ethnicitySI = new SelectableItem("2135-2", null);
                            ethnicity = ValneVo.SearchList_GetFirstMatching<SelectableItem>(ethnicitySI, SelectableItem.getEthnicityCodeSortedList(), SelectableItem.CompareCode());
                        }
                        else if (ethnicCode.Equals("N")) // Renamed from N in app to "Not Hispanic or Latino" in MCS
                        {
                            ethnicitySI = new SelectableItem("2186-5", null);
                            ethnicity = ValneVo.SearchList_GetFirstMatching<SelectableItem>(ethnicitySI, SelectableItem.getEthnicityCodeSortedList(), SelectableItem.CompareCode());
                        }
                    }
                }

                fw = new FieldWrapper(new Field(MedComp.FID_ETHNICITY_GRANULAR));
                FieldWrapper moreGranularEthnicityFieldWrap = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(fw, patFieldWrapList, FieldWrapper.GetFidComparer());
                if (moreGranularEthnicityFieldWrap != null && !string.IsNullOrEmpty(moreGranularEthnicityFieldWrap.value))
                {
                    SelectableItem moreGranularEthnicitySI = moreGranularEthnicityFieldWrap.getCodeSelectableItem();
                    moreGranularEthnicity = ValneVo.SearchList_GetFirstMatching<SelectableItem>(moreGranularEthnicitySI, SelectableItem.getMoreGranularEthnicityCodeSortedList(), SelectableItem.CompareCode());
                }
            }

            // Language defaults are handled in createPatientLanguageCode.
            CS languageCode = createPatientLanguageCode(language);

            CCD_SDTC.CE raceCode = null;
            // An item whose Text is "Unknown" is treated like a missing one and becomes a CE with
            // nullFlavor "UNK".
            if (race != null && race.Text != "Unknown") raceCode = createCodeE(race);
            else
            {
                raceCode = new CCD_SDTC.CE();
                raceCode.nullFlavor = "UNK"; // "NullFlavor.Unknown"
            }

            CCD_SDTC.CE moreGranularRaceCode = null;
            // Same rule as race. The coding system on the looked-up item is overwritten before the
            // code is built.
            if (moreGranularRace != null && moreGranularRace.Text != "Unknown")
            {
                moreGranularRace.CodingSystem = "2.16.840.1.113883.6.238"; //Override what MCS says
                moreGranularRaceCode = createCodeE(moreGranularRace);
            }
            else
            {
                moreGranularRaceCode = new CCD_SDTC.CE();
                moreGranularRaceCode.nullFlavor = "UNK"; // "NullFlavor.Unknown"
            }

            CCD_SDTC.CE ethnicityCode = null;
            // Same "Unknown"-or-missing rule, giving nullFlavor "UNK".
            if (ethnicity != null && ethnicity.Text != "Unknown") ethnicityCode = createCodeE(ethnicity);
            else
            {
                ethnicityCode = new CCD_SDTC.CE();
                ethnicityCode.nullFlavor = "UNK"; // "NullFlavor.Unknown"
            }

            CCD_SDTC.CE moreGranularEthinicityCode = null;
            // Unlike the other three codes, this branch has no else. When the value is missing or
            // "Unknown", the variable stays null and the array passed below holds a null element.
            if (moreGranularEthnicity != null && moreGranularEthnicity.Text != "Unknown")
            {
                moreGranularEthnicity.CodingSystem = "2.16.840.1.113883.6.238";
                moreGranularEthinicityCode = createCodeE(moreGranularEthnicity);
            }

            // Goes through the full createPatient overload, which wraps the language code in a
            // single preferred languageCommunication.
            var obj = createPatient(nameList, gender, birthdate, raceCode, new CCD_SDTC.CE[] { moreGranularRaceCode }, new CCD_SDTC.CE[] { moreGranularEthinicityCode }, ethnicityCode, languageCode);
            bool maritalStatusSet = false;
            string maritalStatus = pat.getValue(Patient.pfields.marital_status);
            if (!string.IsNullOrEmpty(maritalStatus))
            {
                // Marital status is matched against SelectableItem.maritalstatus; an index of -1
                // means no match.
                int maritalIndex = SelectableObject.getIndex(SelectableItem.maritalstatus, maritalStatus);
                if (maritalIndex > -1)
                {
                    obj.maritalStatusCode = createCodeE(SelectableItem.maritalstatus[maritalIndex]);
                    maritalStatusSet = true;
                }
            }
            // Covers both an empty marital status and one not found in the list, emitting
            // nullFlavor "NI".
            if (!maritalStatusSet)
            {
                obj.maritalStatusCode = new CCD_SDTC.CE();
                obj.maritalStatusCode.nullFlavor = "NI";
            }
            return obj;
        }

        /// <summary>
        /// Turns a language item into a CS, falling back to "en-us" when there is no item, no code,
        /// no created CS, or a created code equal to "eng". For example, "eng" becomes "en-us",
        /// while any other code is passed through createCodeS as given.
        /// </summary>
        public virtual CS createPatientLanguageCode(SelectableItem si)
        {
            CS language = null;
            if (si != null && !string.IsNullOrEmpty(si.Code)) language = createCodeS(si.Code);

            if (language == null || language.code == "eng")
            {
                language = createCodeS("en-us");
            }

            return language;
        }
    }
}
