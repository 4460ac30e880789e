using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using normeto.opti.utilities;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;
using System.Diagnostics.Contracts;
using System.Xml.XPath;
using Ionic.Zip;

namespace normeto.libs.CQM
{
    /// <summary>
    /// Description: Reads qrda xml and populates Importer.
    /// </summary>
    public class QrdaCat1Reader
    {
        /// <summary>
        /// Source file of the document being read; it is passed to the PatientDataImport
        /// constructor and used in error messages.
        /// </summary>
        private RennoZa.File file;
        /// <summary>
        /// Archive entry the document came from, or null when it came from a loose XML file; used
        /// only to name the source in error messages.
        /// </summary>
        private ZipEntry zipEntry;
        /// <summary>
        /// Deserialized document for the current readQrda call; every header and body reader takes
        /// its data from this field and hands it to each wrapper it creates.
        /// </summary>
        private CCD_SDTC.POCD_MT000040ClinicalDocument ccd;
        /// <summary>
        /// Optional progress sink; readQrda writes log lines and advances the action count only
        /// when this is non-null.
        /// </summary>
        private ProgressTracker progressTracker;
        /// <summary>
        /// Task data for the current batch. Besides the error tracker, its DataContainer supplies
        /// the code-range collections that readReason, readResult and readAssessmentPerformed use
        /// to classify codes.
        /// </summary>
        private Task.TaskData procWrap;
        /// <summary>
        /// Import result for the current document. It is created fresh in readQrda and passed as
        /// the owner to every wrapper constructor.
        /// </summary>
        private PatientDataImport patientDataImport;
        /// <summary>
        /// Top-level wrappers of the current document, kept sorted by data type and then id. Nested
        /// wrappers go into a parent wrapper's own lists, not here.
        /// </summary>
        private List<DataWrapper> dataWrapList;

        /// <summary>
        /// Holds no state until readQrda is called; one instance is shared across all documents of
        /// a batch through TaskData.
        /// </summary>
        public QrdaCat1Reader()
        {
        }

        /// <summary>
        /// Copies the inputs of one readQrda call into fields so that the many read methods can
        /// reach them without passing them along each call.
        /// </summary>
        protected void setMembers
        (
            RennoZa.File file,
            ZipEntry zipEntry,
            CCD_SDTC.POCD_MT000040ClinicalDocument ccd,
            ProgressTracker progressTracker,
            Task.TaskData procWrap
        )
        {
            this.file = file;
            this.zipEntry = zipEntry;
            this.ccd = ccd;
            this.progressTracker = progressTracker;
            this.procWrap = procWrap;
        }

        /// <summary>
        /// Nulls the reference fields instead of emptying the list, so a PatientDataImport returned
        /// earlier keeps its own wrapper list when this shared reader moves on to the next
        /// document.
        /// </summary>
        public void clear()
        {
            file = null;
            zipEntry = null;
            ccd = null;
            progressTracker = null;
            procWrap = null;
            patientDataImport = null;
            dataWrapList = null;
        }

        /// <summary>
        /// Entry point for one document. It clears earlier state, stores the inputs, and returns
        /// null when the document is null. Otherwise it reads the header then the body, marks every
        /// top-level wrapper as selected, and returns the new PatientDataImport with that list
        /// attached.
        /// </summary>
        public PatientDataImport readQrda
        (
            RennoZa.File file,
            ZipEntry zipEntry,
            CCD_SDTC.POCD_MT000040ClinicalDocument ccd,
            Task.TaskData procWrap
        )
        {
            // Clearing first is required because the same reader instance processes every document
            // in a batch; without it, wrappers from the previous document would be added to this
            // one's sorted list.
            clear();
            setMembers(file, zipEntry, ccd, progressTracker, procWrap);
            StringBuilder errStr = null;
            bool invalid = false;
            // A null document is the only input that makes the call fail. It is reported to the
            // log, to the task's error tracker if task data is given, and to the progress tracker
            // if one is set.
            if (ccd == null)
            {
                invalid = true;
                errStr = new StringBuilder();
                errStr.Append("normeto.libs.CQM.QrdaCat1Reader.readQrda():Error: ccd is null");
                if (zipEntry != null) errStr.Append(" for ").Append(zipEntry.FileName);
                if (file != null) errStr.Append(" for ").Append(file.fullPath);
                NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
                if (procWrap != null) NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errStr.ToString(), true);
                if (progressTracker != null) progressTracker.addLog(errStr.ToString());
            }
            // Reached only when the document is null, so a null document produces two error
            // entries: the specific one above and this general one. The progress action is still
            // advanced here so the overall count stays in step with the files handled.
            if (invalid)
            {
                invalid = true;
                errStr = new StringBuilder();
                errStr.Append("normeto.libs.CQM.QrdaCat1Reader.readQrda():Error: parameter is missing");
                if (zipEntry != null) errStr.Append(" for ").Append(zipEntry.FileName);
                if (file != null) errStr.Append(" for ").Append(file.fullPath);
                NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
                if (procWrap != null) NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errStr.ToString(), true);
                if (progressTracker != null)
                {
                    progressTracker.addLog(errStr.ToString());
                    progressTracker.incrementAction();
                }
                // Callers get null instead of an exception on a missing document.
                return null;
            }

            // The import is created before reading because every wrapper constructor takes it as
            // its owner.
            patientDataImport = new PatientDataImport(file);
            // One counter for the whole document, passed by reference through header and body, so
            // whatever the wrapper constructors do to it carries over from one wrapper to the next
            // in reading order.
            long lastId = 0;
            // Virtual, so a subclass can change the reading order or add sections while keeping
            // the setup and selection steps here.
            read(ref lastId);
            // Only wrappers in the top-level list are marked selected; children held in a
            // wrapper's nested lists are not touched by this loop.
            if (ValneVo.NotNullOrEmpty(dataWrapList))
            {
                foreach (DataWrapper_ValvaRel dataWrap in dataWrapList)
                {
                    dataWrap.Selected = true;
                }
                
            }
            // Hands over the same list object, which is null if the document produced no wrappers.
            patientDataImport.DataWrapList = dataWrapList;
            // Success is logged only when a progress tracker is set; the action count is advanced
            // once per document, matching the failure path.
            if (progressTracker != null)
            {
                errStr = new StringBuilder();
                errStr.Append("normeto.libs.CQM.QrdaCat1Reader.readQrda(): successfully parsed data from file");
                progressTracker.addLog(errStr.ToString());
                progressTracker.incrementAction();
            }
            return patientDataImport;
        }

        /// <summary>
        /// Header before body. Both share the same counter, so header wrappers are created before
        /// every body wrapper.
        /// </summary>
        protected virtual void read(ref long lastId)
        {
            readHeader(ref lastId);
            readBody(ref lastId);            
        }

        /// <summary>
        /// Builds demographic wrappers from the first recordTarget's patientRole: address parts,
        /// home and work phones, given and family names, gender, birth time, race, ethnicity and
        /// language. Any part that is missing or empty is skipped without error.
        /// </summary>
        protected virtual void readHeader(ref long lastId)
        {
            string str = null;
            // Joins the text fragments of one address part; for example, two fragments of a street
            // line, "12 Main St" and "Apt 3", become "12 Main St, Apt 3".
            string delim = ", ";
		    // Name parts are joined with a space, so two given-name fragments "Mary" and "Ann"
		    // become "Mary Ann".
		    string patientNameDelim = " ";
            Code code = null;
            DataWrapper_ValvaRel dataWrap = null;
            Nullable<EnumTypes_CQM.DataType> dataType = null;



            // Only the first recordTarget is read; any further ones are ignored.
            if (NORMETOArray.NotNullOrEmpty(ccd.recordTarget) && ccd.recordTarget[0].patientRole != null )
            {
                CCD_SDTC.POCD_MT000040PatientRole patientRole =  ccd.recordTarget[0].patientRole;



                //// addresses                
                if (NORMETOArray.NotNullOrEmpty(patientRole.addr))
                {
                    // Only the first address is read, even if the patient has several.
                    CCD_SDTC.AD ad = patientRole.addr[0];
                    if (NORMETOArray.NotNullOrEmpty(ad.Items))
                    {
                        // Each part type is matched by its CLR type; unlisted part types fall
                        // through all branches and add nothing.
                        foreach (CCD_SDTC.ADXP item in ad.Items)
                        {
                            if (item is CCD_SDTC.adxpstreetAddressLine)
                            {
                                CCD_SDTC.adxpstreetAddressLine streetAddressLine = (CCD_SDTC.adxpstreetAddressLine)item;


                                if (NORMETOArray.NotNullOrEmpty(streetAddressLine.Text))
                                {
                                    // The last argument is passed as false to the join helper; if
                                    // the join yields an empty string, no wrapper is created for
                                    // this part.
                                    str = NORMETOString.combineArray(streetAddressLine.Text, delim, false);
                                    if (!String.IsNullOrEmpty(str))
                                    {
                                        // The address part object itself is stored as the source
                                        // element, next to the joined text and the StreetAddress
                                        // data type.
                                        dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, streetAddressLine, str, EnumTypes_CQM.DataType.StreetAddress, ref lastId);
                                        // Sorted insert by data type and id; the list field is
                                        // passed by reference so the helper works on the field
                                        // itself, which starts as null after clear().
                                        ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
                                    }
                                }

                            }
                            else if (item is CCD_SDTC.adxpcity)
                            {
                                CCD_SDTC.adxpcity city = (CCD_SDTC.adxpcity)item;


                                if (NORMETOArray.NotNullOrEmpty(city.Text))
                                {
                                    str = NORMETOString.combineArray(city.Text, delim, false);
                                    if (!String.IsNullOrEmpty(str))
                                    {
                                        dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, city, str, EnumTypes_CQM.DataType.City, ref lastId);
                                        ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
                                    }
                                }

                            }
                            else if (item is CCD_SDTC.adxpstate)
                            {
                                CCD_SDTC.adxpstate state = (CCD_SDTC.adxpstate)item;


                                if (NORMETOArray.NotNullOrEmpty(state.Text))
                                {
                                    str = NORMETOString.combineArray(state.Text, delim, false);
                                    if (!String.IsNullOrEmpty(str))
                                    {
                                        dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, state, str, EnumTypes_CQM.DataType.State, ref lastId);
                                        ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
                                    }
                                }

                            }
                            else if (item is CCD_SDTC.adxppostalCode)
                            {
                                CCD_SDTC.adxppostalCode postalCode = (CCD_SDTC.adxppostalCode)item;


                                if (NORMETOArray.NotNullOrEmpty(postalCode.Text))
                                {
                                    str = NORMETOString.combineArray(postalCode.Text, delim, false);
                                    if (!String.IsNullOrEmpty(str))
                                    {
                                        dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, postalCode, str, EnumTypes_CQM.DataType.ZipCode, ref lastId);
                                        ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
                                    }
                                }

                            }
                            else if (item is CCD_SDTC.adxpcountry)
                            {
                                CCD_SDTC.adxpcountry country = (CCD_SDTC.adxpcountry)item;


                                if (NORMETOArray.NotNullOrEmpty(country.Text))
                                {
                                    str = NORMETOString.combineArray(country.Text, delim, false);
                                    if (!String.IsNullOrEmpty(str))
                                    {
                                        dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, country, str, EnumTypes_CQM.DataType.Country, ref lastId);
                                        ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
                                    }
                                }
                                
                            }
                        
                        }
                    }
                }
                
                //// phone numbers                
                if (NORMETOArray.NotNullOrEmpty(patientRole.telecom))
                {
					// Each telecom entry is checked on its own; a patient can produce several
					// HomePhone or WorkPhone wrappers.
					foreach (CCD_SDTC.TEL telecom in patientRole.telecom) 
					{
                        // Entries without a value are dropped before their use code is looked at.
                        if (String.IsNullOrEmpty(telecom.value)) continue;

						// Reset on each pass so a type found for an earlier telecom cannot carry
						// over to this one.
						dataType = null;
						if (NORMETOArray.NotNullOrEmpty(telecom.use) && !String.IsNullOrEmpty(telecom.use[0]))
						{
                            string type = telecom.use[0];
							// Only the first use code counts, and only "HP" or "WP" exactly; an
							// entry whose first use is anything else, or that has no use, is
							// skipped even when it has a value.
							if (String.Equals(type, "HP")) dataType = EnumTypes_CQM.DataType.HomePhone;
							else if (String.Equals(type, "WP")) dataType = EnumTypes_CQM.DataType.WorkPhone;
						}

						// Non-home, non-work numbers are dropped here.
						if (dataType == null) continue;
						dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, telecom, telecom.value, dataType, ref lastId);
						ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
					}
                }
                
                //// patient				
                if (patientRole.patient != null)
                {
                    CCD_SDTC.POCD_MT000040Patient patient = patientRole.patient;
                    

                    //// names
                    if (NORMETOArray.NotNullOrEmpty(patient.name))
                    {
                        // Only the first name element is read; each given and family part inside
                        // it becomes its own FirstName or LastName wrapper.
                        CCD_SDTC.PN pn = patient.name[0];
                        if (NORMETOArray.NotNullOrEmpty(pn.Items))
                        {
                            foreach (CCD_SDTC.ENXP item in pn.Items)
                            {
                                if (item is CCD_SDTC.engiven)
                                {
                                    CCD_SDTC.engiven given = (CCD_SDTC.engiven)item;
                                    if (NORMETOArray.NotNullOrEmpty(given.Text))
                                    {
                                        // The given-name fragments of one part are joined with a
                                        // space; several given parts still yield separate
                                        // wrappers.
                                        str = NORMETOString.combineArray(given.Text, patientNameDelim, false);
                                        if (!String.IsNullOrEmpty(str))
                                        {
                                            dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, given, str, EnumTypes_CQM.DataType.FirstName, ref lastId);
                                            ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
                                        }
                                    }

                                }
                                else if (item is CCD_SDTC.enfamily)
                                {
                                    CCD_SDTC.enfamily family = (CCD_SDTC.enfamily)item;
                                    if (NORMETOArray.NotNullOrEmpty(family.Text))
                                    {
                                        str = NORMETOString.combineArray(family.Text, patientNameDelim, false);
                                        if (!String.IsNullOrEmpty(str))
                                        {
                                            dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, family, str, EnumTypes_CQM.DataType.LastName, ref lastId);
                                            ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
                                        }
                                    }

                                }
                            }
                        }
                    }


                    //// gender
                    if (patient.administrativeGenderCode != null && !String.IsNullOrEmpty(patient.administrativeGenderCode.code))
                    {
                        // Gender is kept only when a code string is present; the wrapper stores
                        // the raw code string and a Code built from the same element.
                        CCD_SDTC.CE gender = patient.administrativeGenderCode;
						// The third Code argument is null; the other fields come straight from the
						// coded element.
						code = new Code(gender.code, gender.displayName, null, gender.codeSystem, gender.codeSystemName, gender.valueSet);
						dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, gender, gender.code, code, EnumTypes_CQM.DataType.Gender, ref lastId);
						ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());

                    }

                    //// dob
                    if (patient.birthTime != null && !String.IsNullOrEmpty(patient.birthTime.value))
                    {
                        CCD_SDTC.TS birthTime = patient.birthTime;

						Nullable<DateTime> dt = null;
						// Any character other than a digit, such as a sign or a dot in a time-zone
						// offset or fractional seconds, leaves dt null and no birth wrapper is
						// made.
						if (NORMETOString.containsOnlyNumeric(patient.birthTime.value))
						{
							// The parse format is picked by length: 8 digits use yyyyMMdd, 12 add
							// hour and minute, and 14 add seconds. A 10-digit value matches none
							// of these and yields no date.
							if (patient.birthTime.value.Length == 8) dt = DateTimeHelpers.Parse(birthTime.value, "yyyyMMdd");
							else if (patient.birthTime.value.Length == 12) dt = DateTimeHelpers.Parse(birthTime.value, "yyyyMMddHHmm");
							else if (patient.birthTime.value.Length == 14) dt = DateTimeHelpers.Parse(birthTime.value, "yyyyMMddHHmmss");                            
						}
						// Only a parsed value is stored, as a DateTime, not as the raw string.
						if (dt != null)
						{
							dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, birthTime, dt.Value, EnumTypes_CQM.DataType.BirthDateTime, ref lastId);
							ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
						}
                    }

                    //// race
                    if (patient.raceCode != null && !String.IsNullOrEmpty(patient.raceCode.code))
                    {
                        // Race and ethnicity follow the same pattern as gender: kept only when a
                        // code string is present, and stored as the raw code plus a Code object.
                        CCD_SDTC.CE race = patient.raceCode;
						code = new Code(race.code, race.displayName, null, race.codeSystem, race.codeSystemName, race.valueSet);
						dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, race, race.code, code, EnumTypes_CQM.DataType.Race, ref lastId);
						ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
                    }

                    //// ethnicity
                    if (patient.ethnicGroupCode != null && !String.IsNullOrEmpty(patient.ethnicGroupCode.code))
                    {
                        CCD_SDTC.CE ethnicity = patient.ethnicGroupCode;
						code = new Code(ethnicity.code, ethnicity.displayName, null, ethnicity.codeSystem, ethnicity.codeSystemName, ethnicity.valueSet);
						dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, ethnicity, ethnicity.code, code, EnumTypes_CQM.DataType.Ethnicity, ref lastId);
						ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
                    }

					//// language
					if (NORMETOArray.NotNullOrEmpty(patient.languageCommunication) && patient.languageCommunication[0].languageCode != null && 
						!String.IsNullOrEmpty(patient.languageCommunication[0].languageCode.code))
					{
						// Only the language code of the first languageCommunication entry is read.
						CCD_SDTC.CS language = patient.languageCommunication[0].languageCode;
						code = new Code(language.code, language.displayName, null, language.codeSystem, language.codeSystemName, language.valueSet);
						dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, language, language.code, code, EnumTypes_CQM.DataType.Language, ref lastId);
						ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
					}
                }
            }
        }

        /// <summary>
        /// Reads clinical entries from one structured body section: the first component whose
        /// section carries the template root checked below. Other sections are not read.
        /// </summary>
        protected virtual void readBody(ref long lastId)
        {
            // A non-XML body or a missing component ends the body read with no error; header
            // wrappers stay.
            if (ccd.component == null || ccd.component.Item == null || !(ccd.component.Item is CCD_SDTC.POCD_MT000040StructuredBody)) return;

            CCD_SDTC.POCD_MT000040StructuredBody structuredBody = (CCD_SDTC.POCD_MT000040StructuredBody)ccd.component.Item;
            if (!NORMETOArray.NotNullOrEmpty(structuredBody.component)) return;
            
            CCD_SDTC.POCD_MT000040Component3 component3 = null;
            CCD_SDTC.POCD_MT000040Section section = null;
            
            // Stops at the first matching section, so a second section with the same template is
            // never read.
            foreach (CCD_SDTC.POCD_MT000040Component3 x in structuredBody.component)
            {
           		if (x.section == null || !NORMETOArray.NotNullOrEmpty(x.section.templateId)) continue;

				CCD_SDTC.II templateId = null;
				foreach (CCD_SDTC.II y in x.section.templateId) 
				{
					// Exact, case-sensitive comparison of the root; the extension part of the
					// template id is not checked.
					if (String.IsNullOrEmpty(y.root) || !y.root.Equals("2.16.840.1.113883.10.20.17.2.4")) continue;
					templateId = y;
					break;
				}
				// A section without a matching template is skipped and the search moves to the
				// next component.
				if (templateId != null)
				{
					component3 = x;
					section = x.section;
					break;
				}
            }
            
            // No matching section, or a section with no entries, leaves the list with header data
            // only.
            if (section == null || !NORMETOArray.NotNullOrEmpty(section.entry)) return;            
            for (int i = 0; i < section.entry.Length; i++)
            {
                CCD_SDTC.POCD_MT000040Entry entry = section.entry[i];
                // The result is not acted on; an entry that returns false has simply added no
                // wrapper, or only part of its wrappers, and reading continues with the next
                // entry.
                if (!readEntry(entry, ref lastId))
                {
                }
            }
        }

        /// <summary>
        /// Sends an entry to a reader by the CLR type of its item: observation, act, procedure or
        /// substance administration. Top-level observations get no parent wrapper.
        /// </summary>
        protected virtual bool readEntry(CCD_SDTC.POCD_MT000040Entry entry, ref long lastId)
        {
            // A null entry or item counts as not read.
            if (entry == null || entry.Item == null) return false;
            // observation
            else if (entry.Item is CCD_SDTC.POCD_MT000040Observation) return readObservation(null, (CCD_SDTC.POCD_MT000040Observation)entry.Item, ref lastId);
            // act(encounters, diagnosis concern,communication/interventions, communication/provider to provider)
            else if (entry.Item is CCD_SDTC.POCD_MT000040Act) return readAct((CCD_SDTC.POCD_MT000040Act)entry.Item, ref lastId);
            // procedure (device applied)
            else if (entry.Item is CCD_SDTC.POCD_MT000040Procedure) return readProcedure((CCD_SDTC.POCD_MT000040Procedure)entry.Item, ref lastId);
            // medication
            else if (entry.Item is CCD_SDTC.POCD_MT000040SubstanceAdministration) return readSubstanceAdministration((CCD_SDTC.POCD_MT000040SubstanceAdministration)entry.Item, ref lastId);
            // Any other item type, such as an encounter or supply placed directly in an entry, is
            // not read.
            return false;
        }

        // this function is in the body of functions in which it might need to read in an entryRelationship that 
        // isn't known for the base type of the outer function like observation entry relationship
        protected virtual void readEntryRelationshipArr(CCD_SDTC.POCD_MT000040EntryRelationship[] entryRelationshipArr, DataWrapper_ValvaRel dataWrap, ref long lastId)        
        {
            // Children are read with dataWrap as parent, so readers that need a parent (reason,
            // result, encounter diagnosis) can attach to it; a null dataWrap makes those readers
            // return false.
            if (!NORMETOArray.NotNullOrEmpty(entryRelationshipArr)) return;

            foreach (CCD_SDTC.POCD_MT000040EntryRelationship er in entryRelationshipArr)
            {
                // Relationships with no item are skipped; only observations and supplies are
                // followed, and other item types are ignored.
                if (er.Item == null) continue;
                else if (er.Item is CCD_SDTC.POCD_MT000040Observation)
                {
                    CCD_SDTC.POCD_MT000040Observation observation = (CCD_SDTC.POCD_MT000040Observation)er.Item;
                    // The boolean result is discarded; a child that cannot be read does not stop
                    // its siblings.
                    readObservation(dataWrap, observation, ref lastId);
                }
                else if (er.Item is CCD_SDTC.POCD_MT000040Supply)
                {
                    CCD_SDTC.POCD_MT000040Supply supply = (CCD_SDTC.POCD_MT000040Supply)er.Item;
                    // Supplies only become device orders; readSupply returns false for any other
                    // template.
                    readSupply(dataWrap, supply, ref lastId);
                }
            }
        }


        /// <summary>
        /// Selects the observation reader by template root. The checks run in a fixed order and the
        /// first matching root wins, so an observation carrying two known templates is read only by
        /// the earlier branch. Observations with no templateId, or with no known root, return
        /// false.
        /// </summary>
        protected virtual bool readObservation(DataWrapper_ValvaRel parentDataWrap, CCD_SDTC.POCD_MT000040Observation observation, ref long lastId)
        {
            // templateId must be present because all of the routing below depends on it.
            if (observation == null || !NORMETOArray.NotNullOrEmpty(observation.templateId)) return false;

            // The ids are put into a list ordered by root, so each lookup below can search that
            // list with the same root comparer.
            List<CCD_SDTC.II> templateIdList = CCD_Utilities.II.getList(observation.templateId, CCD_Utilities.II.CompareRoot());
            CCD_SDTC.II templateId;
            
            // physical exam (Finding)
            templateId = new CCD_SDTC.II();
           	// Each check builds a probe II with only the root set and looks for a list entry with
           	// an equal root; the probe is rebuilt for every check.
           	templateId.root = "2.16.840.1.113883.10.20.24.3.59";
            if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readPhysicalExam(observation, ref lastId);            
            
			// diagnostic study performed (Result)
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.24.3.18";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readDiagnosticStudyPerformed(observation, ref lastId);
						
			// risk category assessment (diagnosis observation or finding or social history)
			templateId = new CCD_SDTC.II();
           	templateId.root = "2.16.840.1.113883.10.20.24.3.69";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readRiskCategoryAssessment(observation, ref lastId);

            // assessment (encounter diagnosis)
            templateId = new CCD_SDTC.II();
            templateId.root = "2.16.840.1.113883.10.20.24.3.144";
            if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readAssessmentPerformed(observation, ref lastId);            
                      
			// Patient Characteristic Wrap
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.24.3.103";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readPatientCharacteristic(observation, ref lastId);

			// Patient Characteristic Payer
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.24.3.55";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readPatientCharacteristicPayer(observation, ref lastId);
            
			// Reason
			templateId = new CCD_SDTC.II();			
			templateId.root = "2.16.840.1.113883.10.20.24.3.88";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readReason(parentDataWrap, observation, ref lastId);

			// Result
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.22.4.2";
			// This root and the next both go to readResult, so either template makes the
			// observation a result of its parent.
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readResult(parentDataWrap, observation, ref lastId);

			// Result
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.24.3.87";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readResult(parentDataWrap, observation, ref lastId);

			// Encounter Diagnosis
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.24.3.168";
			// Unlike the other parent-taking readers, the encounter diagnosis is stored in the
			// top-level list; the parent only supplies fallback dates.
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readEncounterDiagnosis(parentDataWrap, observation, ref lastId);
			
			// Known-shape observations with an unlisted template produce nothing.
			return false;
        }


        /// <summary>
        /// Supplies are read only as device orders, and only when the device-order template root is
        /// present.
        /// </summary>
        protected virtual bool readSupply(DataWrapper_ValvaRel parentDataWrap, CCD_SDTC.POCD_MT000040Supply supply, ref long lastId)
        {
            if (supply == null || !NORMETOArray.NotNullOrEmpty(supply.templateId)) return false;

            List<CCD_SDTC.II> templateIdList = CCD_Utilities.II.getList(supply.templateId, CCD_Utilities.II.CompareRoot());
            CCD_SDTC.II templateId;

            // device order
            templateId = new CCD_SDTC.II();
            templateId.root = "2.16.840.1.113883.10.20.24.3.9";
            if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readDeviceOrder(parentDataWrap, supply, ref lastId);

            return false;
        }

        /// <summary>
        /// Selects the act reader by template root, with the first match in the order below
        /// winning; an act with no known root returns false.
        /// </summary>
        protected virtual bool readAct(CCD_SDTC.POCD_MT000040Act act, ref long lastId)
        {
            if (act == null || !NORMETOArray.NotNullOrEmpty(act.templateId)) return false;

            List<CCD_SDTC.II> templateIdList = CCD_Utilities.II.getList(act.templateId, CCD_Utilities.II.CompareRoot());
            CCD_SDTC.II templateId;

            // encounter
            templateId = new CCD_SDTC.II();
            // Encounter acts wrap the encounter inside their first entryRelationship;
            // readEncounter takes its data from there.
            templateId.root = "2.16.840.1.113883.10.20.24.3.133";
            if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readEncounter(act, ref lastId);

			// diagnosis concern
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.24.3.137";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readDiagnosisConcern(act, ref lastId);

            // symptom concern
            templateId = new CCD_SDTC.II();
            templateId.root = "2.16.840.1.113883.10.20.24.3.138";
            if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readSymptom(act, ref lastId);

			// intervention performed
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.24.3.32";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readInterventionPerformed(act, ref lastId);

			// intervention order
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.24.3.31";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readInterventionOrder(act, ref lastId);

			// communication from provider to provider
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.24.3.4";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readCommunicationFromProviderToProvider(act, ref lastId);

			// communication performed
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.24.3.156";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readCommunicationPerformed(act, ref lastId);

			// device order
			templateId = new CCD_SDTC.II();
			templateId.root = "2.16.840.1.113883.10.20.24.3.130";
			// This route builds no wrapper for the act itself; it only reads the act's
			// relationships.
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readDeviceOrderAct(act, ref lastId);

			return false;
        }

        /// <summary>
        /// Builds a Procedure wrapper in the top-level list, reads its nested relationships with it
        /// as parent, and, if the procedure also has the device-applied template, adds a
        /// DeviceApplied child as well. In that case the return value is the child's result, even
        /// though the procedure wrapper has already been inserted.
        /// </summary>
        protected virtual bool readProcedure(CCD_SDTC.POCD_MT000040Procedure procedure, ref long lastId)
        {
			// A code is required, but an id is not; unlike most readers, an empty id does not stop
			// a procedure.
			if (procedure == null || !NORMETOArray.NotNullOrEmpty(procedure.templateId) || procedure.code == null) return false;
			
            // The id may be null or empty here and is passed to the wrapper as it is.
            string id = CCD_Utilities.II.getGuid(procedure.id);

			List<Code> translationList = null;
			// Null means no usable code, so the procedure is dropped before any wrapper is
			// created.
			Code code = CCD_Utilities.CD.getCodeWithTranslation(procedure.code, out translationList);
			if (code == null) return false;            
            
			Nullable<DateTime> startDate = null, endDate = null;
			// The start and end come from the effective-time interval; either may stay null when
			// the interval lacks that bound.
			CCD_Utilities.IVL_TS.getStartAndEndDates(procedure.effectiveTime, out startDate, out endDate);			
            
			// The second id argument is null; the translation list from the code lookup is kept
			// next to the main code.
			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, procedure, id, null, code, translationList, EnumTypes_CQM.DataType.Procedure, startDate, endDate, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
			
            // Children are read before the device-applied check, so they get earlier counter
            // values than the DeviceApplied child.
            readEntryRelationshipArr(procedure.entryRelationship, dataWrap, ref lastId);

            List<CCD_SDTC.II> templateIdList = CCD_Utilities.II.getList(procedure.templateId, CCD_Utilities.II.CompareRoot());
            CCD_SDTC.II templateId;

            // device applied
            templateId = new CCD_SDTC.II();
            templateId.root = "2.16.840.1.113883.10.20.24.3.7";
            // readDeviceApplied runs only when this root is present; otherwise the procedure
            // counts as read.
            if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) return readDeviceApplied(dataWrap, procedure, ref lastId);
			            
            // Reached for plain procedures, and for procedures without the device template.
            return true;
        }

		/// <summary>
		/// Builds a DeviceOrder wrapper from a supply's first participant device code. Its date is
		/// the first author's time and it has no end date; it is inserted into the top-level list.
		/// </summary>
		protected virtual bool readDeviceOrder(DataWrapper parentDataWrap, CCD_SDTC.POCD_MT000040Supply supply, ref long lastId)
		{
			if (supply == null || !NORMETOArray.NotNullOrEmpty(supply.templateId) ||
				!NORMETOArray.NotNullOrEmpty(supply.participant) || supply.participant[0].participantRole == null || supply.participant[0].participantRole.Item == null ||
				!(supply.participant[0].participantRole.Item is CCD_SDTC.POCD_MT000040Device) ||
				!NORMETOArray.NotNullOrEmpty(supply.author) || supply.author[0].time == null || String.IsNullOrEmpty(supply.author[0].time.value)) return false;
			
			// Only the first participant is looked at; a device on a later participant is not
			// found.
			CCD_SDTC.POCD_MT000040Device device = (CCD_SDTC.POCD_MT000040Device)supply.participant[0].participantRole.Item;
			if (device.code == null || String.IsNullOrEmpty(device.code.code) || String.IsNullOrEmpty(device.code.codeSystem)) return false;
			
            string id = CCD_Utilities.II.getGuid(supply.id);

			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(device.code, out translationList);
			if (code == null) return false;

			Nullable<DateTime> date = null;
			// The date may remain null if the author time cannot be parsed; the wrapper is still
			// created.
			CCD_Utilities.TS.getDate(supply.author[0].time, out date);
			
			// The supply element, not the device, is recorded as the source, while the code comes
			// from the device.
			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, supply, id, null, code, translationList, EnumTypes_CQM.DataType.DeviceOrder, date, null, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
			return true;
		}
        
		/// <summary>
		/// Adds a DeviceApplied child under the given procedure wrapper, coded from the first
		/// participant's device. A device code and code system are both required, or nothing is
		/// added.
		/// </summary>
		protected virtual bool readDeviceApplied(DataWrapper parentDataWrap, CCD_SDTC.POCD_MT000040Procedure procedure, ref long lastId)
		{
			if (parentDataWrap == null || procedure == null || !NORMETOArray.NotNullOrEmpty(procedure.templateId) || procedure.code == null || !NORMETOArray.NotNullOrEmpty(procedure.participant) ||
				procedure.participant[0].participantRole == null || procedure.participant[0].participantRole.Item == null ||
				!(procedure.participant[0].participantRole.Item is CCD_SDTC.POCD_MT000040Device)) return false;
			
			CCD_SDTC.POCD_MT000040Device device = (CCD_SDTC.POCD_MT000040Device)procedure.participant[0].participantRole.Item;
			if (device.code == null || String.IsNullOrEmpty(device.code.code) || String.IsNullOrEmpty(device.code.codeSystem)) return false;

            string id = CCD_Utilities.II.getGuid(procedure.id);

			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(device.code, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(procedure.effectiveTime, out startDate, out endDate);

			// Only the start date is kept; the end date is passed as null.
			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, procedure, id, null, code, translationList, EnumTypes_CQM.DataType.DeviceApplied, startDate, null, ref lastId);
			// Each child goes into both of the parent's lists, one sorted by data type and id and
			// one by id alone, and every nested reader here keeps the two in step.
			ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
			ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());

			// The procedure's relationships are read again, this time with the device wrapper as
			// parent, so reason and result children attach to the device.
			readEntryRelationshipArr(procedure.entryRelationship, dataWrap, ref lastId);
			return true;
		}

		/// <summary>
		/// Medications take their id from the manufactured product's id, not from the substance
		/// administration's own id. An entry whose product has no id is dropped.
		/// </summary>
		protected virtual bool readSubstanceAdministration(CCD_SDTC.POCD_MT000040SubstanceAdministration substanceAdmin, ref long lastId)
		{
			// A medication needs a template, a consumable with a manufactured product, a product
			// id and a product item; the item must also be a Material, checked next.
			if (substanceAdmin == null || !NORMETOArray.NotNullOrEmpty(substanceAdmin.templateId)
				|| substanceAdmin.consumable == null
				|| substanceAdmin.consumable.manufacturedProduct == null
				|| !NORMETOArray.NotNullOrEmpty(substanceAdmin.consumable.manufacturedProduct.id)
				|| substanceAdmin.consumable.manufacturedProduct.Item == null) return false;
			else if (!(substanceAdmin.consumable.manufacturedProduct.Item is CCD_SDTC.POCD_MT000040Material)) return false;

			// The two template checks below decide the data type; with neither, the entry is
			// dropped.
			List<CCD_SDTC.II> templateIdList = CCD_Utilities.II.getList(substanceAdmin.templateId, CCD_Utilities.II.CompareRoot());
			CCD_SDTC.II templateId;
			Nullable<EnumTypes_CQM.DataType> dataType = null;

			// medication active
			templateId = new CCD_SDTC.II();
			// The active template is checked before the order template. If an entry carries
			// both, it is read as active.
			templateId.root = "2.16.840.1.113883.10.20.24.3.41";
			if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) dataType = EnumTypes_CQM.DataType.MedicationActive;
			if (dataType == null)
			{
				templateId = new CCD_SDTC.II();
				templateId.root = "2.16.840.1.113883.10.20.24.3.47";
				if (ValneVo.SearchList_GetFirstMatching(templateId, templateIdList, CCD_Utilities.II.CompareRoot()) != null) dataType = EnumTypes_CQM.DataType.MedicationOrder;
			}
			// A medication that is neither active nor ordered produces nothing.
			if (dataType == null) return false;

			// Uses the product id, not the administration's id; an empty result drops the entry.
			string id = CCD_Utilities.II.getGuid(substanceAdmin.consumable.manufacturedProduct.id);
			if (String.IsNullOrEmpty(id)) return false;

			// The medication code comes from the material, not from the administration's own code.
			CCD_SDTC.POCD_MT000040Material material = (CCD_SDTC.POCD_MT000040Material)substanceAdmin.consumable.manufacturedProduct.Item;
			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(material.code, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
            List<NumericValue> numericValueList = null;            
			// Effective time can be a list of time elements; the helper fills start and end and
			// may also append numeric values to the list passed by reference.
			CCD_Utilities.SXCM_TS.getStartAndEndDates(substanceAdmin.effectiveTime, out startDate, out endDate, ref numericValueList);
			// The dose is appended to the same list under the label "doseQuantity", after any
			// values from the effective time.
			CCD_Utilities.IVL_PQ.getNumericValues(substanceAdmin.doseQuantity, "doseQuantity", ref numericValueList);

            DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, substanceAdmin, id, null, code, translationList, dataType, startDate, endDate, ref lastId);
            // Values are attached after construction, before the wrapper is inserted into the
            // top-level list.
            dataWrap.numericValueList = numericValueList;
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());

			// Child relationships (reasons, results and the like) attach to this medication
			// wrapper.
			readEntryRelationshipArr(substanceAdmin.entryRelationship, dataWrap, ref lastId);
			return true;
		}

		/// <summary>
		/// Builds a PhysicalExamPerformed wrapper from the observation's code, id and dates. It
		/// also stores numeric and coded results taken from the observation's value, then reads
		/// child relationships with it as parent.
		/// </summary>
		protected virtual bool readPhysicalExam(CCD_SDTC.POCD_MT000040Observation observation, ref long lastId)
		{
			if (observation == null || observation.code == null ||
				!NORMETOArray.NotNullOrEmpty(observation.id)) return false;            
			
			string id = CCD_Utilities.II.getGuid(observation.id);
			if (String.IsNullOrEmpty(id)) return false;
            
            List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(observation.code, out translationList);
			if (code == null) return false;

            Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(observation.effectiveTime, out startDate, out endDate);

            List<NumericValue> numericValueList = null;
            // Numeric and coded values are both taken from the same value array; either may come
            // back null without stopping the read.
            CCD_Utilities.ANY.getNumericValues(observation.value, out numericValueList);

			List<Code> valueTranslationList = null;
			// A missing value code does not drop the exam; ValueCode is then null.
			Code valueCode = CCD_Utilities.ANY.getCodeWithTranslation(observation.value, out valueTranslationList);
			
            DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.PhysicalExamPerformed, startDate, endDate, ref lastId);
            dataWrap.ValueCode = valueCode;
            dataWrap.translationValueCodeList = valueTranslationList;
            dataWrap.numericValueList = numericValueList;
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
			
			readEntryRelationshipArr(observation.entryRelationship, dataWrap, ref lastId);
			return true;
		}

		/// <summary>
		/// Builds a Result-type wrapper for a diagnostic study. It keeps the coded, numeric and
		/// string forms of the value, so text results are stored as well.
		/// </summary>
		protected virtual bool readDiagnosticStudyPerformed(CCD_SDTC.POCD_MT000040Observation observation, ref long lastId)
		{
			if (observation == null || observation.code == null ||
				!NORMETOArray.NotNullOrEmpty(observation.id)) return false;

			string id = CCD_Utilities.II.getGuid(observation.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(observation.code, out translationList);
			if (code == null) return false;

			List<Code> valueTranslationList = null;
			Code valueCode = CCD_Utilities.ANY.getCodeWithTranslation(observation.value, out valueTranslationList);

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(observation.effectiveTime, out startDate, out endDate);

            List<NumericValue> numericValueList = null;
            CCD_Utilities.ANY.getNumericValues(observation.value, out numericValueList);

            List<StringValue> stringValueList = null;
            // Unlike the physical exam reader, string values are also extracted here.
            CCD_Utilities.ANY.getStringValues(observation.value, out stringValueList);

            // The data type is Result, not a diagnostic-study type.
            DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.Result, startDate, endDate, ref lastId);
            dataWrap.ValueCode = valueCode;
            dataWrap.translationValueCodeList = valueTranslationList;
            dataWrap.numericValueList = numericValueList;
            dataWrap.stringValueList = stringValueList;
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
			
			readEntryRelationshipArr(observation.entryRelationship, dataWrap, ref lastId);
			return true;
		}

		/// <summary>
		/// Builds a RiskCategoryAssessment wrapper with its observation code and coded value; no
		/// numeric or string values are kept.
		/// </summary>
		protected virtual bool readRiskCategoryAssessment(CCD_SDTC.POCD_MT000040Observation observation, ref long lastId)
		{
			if (observation == null || observation.code == null ||
				!NORMETOArray.NotNullOrEmpty(observation.id)) return false;

			string id = CCD_Utilities.II.getGuid(observation.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(observation.code, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(observation.effectiveTime, out startDate, out endDate);
            
			List<Code> valueTranslationList = null;
			Code valueCode = CCD_Utilities.ANY.getCodeWithTranslation(observation.value, out valueTranslationList);

			// The observation code is the main code; the coded value is kept on ValueCode.
			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.RiskCategoryAssessment, startDate, endDate, ref lastId);
            dataWrap.ValueCode = valueCode;
            dataWrap.translationValueCodeList = valueTranslationList;
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
			
			readEntryRelationshipArr(observation.entryRelationship, dataWrap, ref lastId);
			return true;
		}

		/// <summary>
		/// Builds an EncounterDiagnosis-typed wrapper for an assessment. When its coded value falls
		/// in the tobacco-user or tobacco-non-user code ranges, it also adds TobaccoUse or
		/// TobaccoNonUser children, then reads child relationships.
		/// </summary>
		protected virtual bool readAssessmentPerformed(CCD_SDTC.POCD_MT000040Observation observation, ref long lastId)
		{
			if (observation == null || observation.code == null ||
				!NORMETOArray.NotNullOrEmpty(observation.id)) return false;

			string id = CCD_Utilities.II.getGuid(observation.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(observation.code, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(observation.effectiveTime, out startDate, out endDate);
            
			List<Code> valueTranslationList = null;
			Code valueCode = CCD_Utilities.ANY.getCodeWithTranslation(observation.value, out valueTranslationList);

			// Inserted before the tobacco checks, so the children are attached to a wrapper that
			// is already in the top-level list.
			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.EncounterDiagnosis, startDate, endDate, ref lastId);
            dataWrap.ValueCode = valueCode;
            dataWrap.translationValueCodeList = valueTranslationList;
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
			
			// Tobacco children are only possible when the value has a non-empty code string.
			if (valueCode != null && !String.IsNullOrEmpty(valueCode.CodeStr))
			{
				// Both range checks run independently; a code in both collections yields both a
				// TobaccoUse and a TobaccoNonUser child.
				if (CodeRangeCollection.codeInRange(procWrap.DataContainer.TobaccoUserCodeRangeColl, valueCode, true, false, true))
				{
					DataWrapper_ValvaRel tobaccoUserDataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, null, null, valueCode, valueTranslationList, EnumTypes_CQM.DataType.TobaccoUse, startDate, null, ref lastId);
                    ValneVo.InsertIntoSortedList(ref dataWrap.dataWrapListDataTypeIdSorted, tobaccoUserDataWrap, DataWrapper.CompareDataTypeAndId());
					ValneVo.InsertIntoSortedList(ref dataWrap.dataWrapListIdSorted, tobaccoUserDataWrap, DataWrapper.CompareId());
				}

				// These children have a null id and no end date, and use the value code as their
				// main code.
				if (CodeRangeCollection.codeInRange(procWrap.DataContainer.TobaccoNonUserCodeRangeColl, valueCode, true, false, true))
				{
                    DataWrapper_ValvaRel tobaccoNonUserDataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, null, null, valueCode, valueTranslationList, EnumTypes_CQM.DataType.TobaccoNonUser, startDate, null, ref lastId);
					ValneVo.InsertIntoSortedList(ref dataWrap.dataWrapListDataTypeIdSorted, tobaccoNonUserDataWrap, DataWrapper.CompareDataTypeAndId());
					ValneVo.InsertIntoSortedList(ref dataWrap.dataWrapListIdSorted, tobaccoNonUserDataWrap, DataWrapper.CompareId());
				}
			}

			readEntryRelationshipArr(observation.entryRelationship, dataWrap, ref lastId);
			return true;
		}

        /// <summary>
        /// Builds a PatientCharacteristic wrapper whose main code comes from the observation's
        /// value, not its code. It reads no child relationships.
        /// </summary>
        protected virtual bool readPatientCharacteristic(CCD_SDTC.POCD_MT000040Observation observation, ref long lastId)
        {
			// The first value must be a coded type, and an id must be present.
			if (observation == null || !NORMETOArray.NotNullOrEmpty(observation.value) ||
				!(observation.value[0] is CCD_SDTC.CD) || !NORMETOArray.NotNullOrEmpty(observation.id)) return false;

			string id = CCD_Utilities.II.getGuid(observation.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			// The value supplies the code; the observation's own code is not read.
			Code code = CCD_Utilities.ANY.getCodeWithTranslation(observation.value, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(observation.effectiveTime, out startDate, out endDate);			
			
			DataWrapper_ValvaRel dataWrap = null;
            dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.PatientCharacteristic, startDate, endDate, ref lastId);

            // Only the top-level list gets this wrapper; nothing is attached as a child.
            ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());            
            return true;
        }

		/// <summary>
		/// Builds a PatientCharacteristicPayer wrapper that needs both the observation code and a
		/// coded value; if either is missing, nothing is added.
		/// </summary>
		protected virtual bool readPatientCharacteristicPayer(CCD_SDTC.POCD_MT000040Observation observation, ref long lastId)
		{
			if (observation == null || !NORMETOArray.NotNullOrEmpty(observation.value) ||
				!(observation.value[0] is CCD_SDTC.CD) || !NORMETOArray.NotNullOrEmpty(observation.id)) return false;

			string id = CCD_Utilities.II.getGuid(observation.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			// The observation code is the main code here, unlike readPatientCharacteristic, which
			// takes its code from the value.
			Code code = CCD_Utilities.CD.getCodeWithTranslation(observation.code, out translationList);
			if (code == null) return false;

			List<Code> valueTranslationList = null;
			Code valueCode = CCD_Utilities.ANY.getCodeWithTranslation(observation.value, out valueTranslationList);
			// Without a payer value the characteristic is dropped.
			if (valueCode == null) return false;            

		    Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(observation.effectiveTime, out startDate, out endDate);            
            
            DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.PatientCharacteristicPayer, startDate, endDate, ref lastId);
            dataWrap.ValueCode = valueCode;
            dataWrap.translationValueCodeList = valueTranslationList;
            ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());            
			return true;
		}

        /// <summary>
        /// Attaches a reason to its parent wrapper. The coded value is tested against several named
        /// code ranges in order, and the first match decides a specific child type dated from the
        /// parent's start. A code that matches none becomes a Diagnosis child with its own dates,
        /// or the parent's dates when it has no start.
        /// </summary>
        protected virtual bool readReason(DataWrapper_ValvaRel parentDataWrap, CCD_SDTC.POCD_MT000040Observation observation, ref long lastId)
        {
			// A parent is required; reasons found under a null parent, as from readDeviceOrderAct,
			// are dropped.
			if (parentDataWrap == null || observation == null || !NORMETOArray.NotNullOrEmpty(observation.value) || !(observation.value[0] is CCD_SDTC.CD)) return false;

            // The id is only used for the fallback Diagnosis child; the matched category children
            // below get a null id.
            string id = CCD_Utilities.II.getGuid(observation.id);

			CCD_SDTC.CD value = (CCD_SDTC.CD)observation.value[0];
			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(value, out translationList);
			if (code == null) return false;
			
			DataWrapper_ValvaRel dataWrap = null;
			if (code != null) 
			{                				
				// A value-set match on the code also counts, so a code not listed in the range
				// collection is still accepted when its value set equals this string.
				if (CodeRangeCollection.codeInRange(procWrap.DataContainer.MacularEdemaFindingsPresentCodeRangeColl, code, true, false, true) || String.Equals(code.ValueSet, "2.16.840.1.113883.3.526.3.1320"))
				{
					if (parentDataWrap == null) return false;
					// Category children take the parent's start date and no end date, ignoring the
					// reason's own effective time.
					dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, null, null, code, translationList, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType, parentDataWrap.startDate, null, ref lastId);
					ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
					ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());                    
					return true;
				}

				// An exact code-string match also counts here, next to the range lookup.
				if (CodeRangeCollection.codeInRange(procWrap.DataContainer.MacularEdemaFindingsAbsentCodeRangeColl, code, true, false, true) || String.Equals(code.CodeStr, "428341000124108"))
				{
					if (parentDataWrap == null) return false;
					dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, null, null, code, translationList, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType, parentDataWrap.startDate, null, ref lastId);
					ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
					ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());                    
					return true;
				}

				// Checked after both macular branches, so a code matching one of those never
				// reaches this one.
				if (CodeRangeCollection.codeInRange(procWrap.DataContainer.LevelOfSeverityOfRetinopathyFindingsCodeRangeColl, code, true, false, true) || String.Equals(code.ValueSet, "2.16.840.1.113883.3.526.3.1283"))
				{
					if (parentDataWrap == null) return false;                    
					dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, null, null, code, translationList, EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsType, parentDataWrap.startDate, null, ref lastId);
					ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
					ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());                    
					return true;
				}

				// Only the range collection decides this branch; there is no value-set or code
				// fallback.
				if (CodeRangeCollection.codeInRange(procWrap.DataContainer.ConsultantReportCodeRangeColl, code, true, false, true))
				{
					if (parentDataWrap == null) return false;                    
					dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, null, null, code, translationList, EnumTypes_CQM.DataType.ConsultationReport, parentDataWrap.startDate, null, ref lastId);
					ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
					ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());
					return true;
				}

				// Any of three weight-related ranges makes a plain Diagnosis child, still dated
				// from the parent's start only.
				if (CodeRangeCollection.codeInRange(procWrap.DataContainer.OverweightCodeRangeColl, code, true, false, true) || CodeRangeCollection.codeInRange(procWrap.DataContainer.UnderweightCodeRangeColl, code, true, false, true) ||
					CodeRangeCollection.codeInRange(procWrap.DataContainer.OverweightOrObeseCodeRangeColl, code, true, false, true))
				{
					if (parentDataWrap == null) return false;
					dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, null, null, code, translationList, EnumTypes_CQM.DataType.Diagnosis, parentDataWrap.startDate, null, ref lastId);
					ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
					ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());					
					return true;
				}
			}

			// Fallback for codes in none of the ranges.
			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(observation.effectiveTime, out startDate, out endDate);
			// Both dates are copied from the parent only when the reason has no start of its own;
			// if it has a start, its own end is kept even when that end is null.
			if (startDate == null)
			{
				startDate = parentDataWrap.startDate;
				endDate = parentDataWrap.endDate;
			}
			
			// Unlike the category children above, this one keeps the reason's id.
			dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.Diagnosis, startDate, endDate, ref lastId);
			ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
			ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());			
            return true;
        }

        /// <summary>
        /// Handles a result under a parent. If the first value is coded and falls in one of four
        /// code ranges, a typed child is added with the result's code and id. Otherwise no wrapper
        /// is made, and the value's numeric and string parts are added to the parent's own value
        /// lists.
        /// </summary>
        protected virtual bool readResult(DataWrapper_ValvaRel parentDataWrap, CCD_SDTC.POCD_MT000040Observation observation, ref long lastId)
        {
			// A parent and a value are both required; no template or id check is made here.
			if (!(parentDataWrap != null && observation != null && NORMETOArray.NotNullOrEmpty(observation.value))) return false;

			string id = CCD_Utilities.II.getGuid(observation.id);
			List<Code> translationList = null;
			// The code is not checked for null, so a child created below may carry a null main
			// code.
			Code code = CCD_Utilities.CD.getCodeWithTranslation(observation.code, out translationList);

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(observation.effectiveTime, out startDate, out endDate);
			// Falls back to the parent's dates only when the result has no start of its own.
			if (startDate == null)
			{
				startDate = parentDataWrap.startDate;
				endDate = parentDataWrap.endDate;
			}

            DataWrapper_ValvaRel dataWrap = null;
            // Non-coded values, such as physical quantities, skip the range checks and go straight
            // to the merge below.
            if (observation.value[0] is CCD_SDTC.CD)
            {
                CCD_SDTC.CD value = (CCD_SDTC.CD)observation.value[0];
                List<Code> valueTranslationList = null;
                Code valueCode = CCD_Utilities.CD.getCodeWithTranslation(value, out valueTranslationList);
                if (valueCode == null) return false;


                if (valueCode != null)
                {
                    // Same ordered checks as readReason, but the typed child keeps the result's id
                    // and code, and stores the coded value on ValueCode.
                    if (CodeRangeCollection.codeInRange(procWrap.DataContainer.MacularEdemaFindingsPresentCodeRangeColl, valueCode, true, false, true) || String.Equals(valueCode.ValueSet, "2.16.840.1.113883.3.526.3.1320"))
                    {
                        if (parentDataWrap == null) return false;
                        dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType, startDate, null, ref lastId);
                        dataWrap.ValueCode = valueCode;
                        dataWrap.translationValueCodeList = valueTranslationList;
                        ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
                        ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());
                        return true;
                    }

                    if (CodeRangeCollection.codeInRange(procWrap.DataContainer.MacularEdemaFindingsAbsentCodeRangeColl, valueCode, true, false, true) || String.Equals(valueCode.CodeStr, "428341000124108"))
                    {
                        if (parentDataWrap == null) return false;
                        dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType, startDate, null, ref lastId);
                        dataWrap.ValueCode = valueCode;
                        dataWrap.translationValueCodeList = valueTranslationList;
                        ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
                        ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());
                        return true;
                    }

                    if (CodeRangeCollection.codeInRange(procWrap.DataContainer.LevelOfSeverityOfRetinopathyFindingsCodeRangeColl, valueCode, true, false, true) || String.Equals(valueCode.ValueSet, "2.16.840.1.113883.3.526.3.1283"))
                    {
                        if (parentDataWrap == null) return false;
                        dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsType, startDate, null, ref lastId);
                        dataWrap.ValueCode = valueCode;
                        dataWrap.translationValueCodeList = valueTranslationList;
                        ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
                        ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());
                        return true;
                    }

                    if (CodeRangeCollection.codeInRange(procWrap.DataContainer.ConsultantReportCodeRangeColl, valueCode, true, false, true))
                    {
                        if (parentDataWrap == null) return false;
                        dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.ConsultationReport, startDate, null, ref lastId);
                        dataWrap.ValueCode = valueCode;
                        dataWrap.translationValueCodeList = valueTranslationList;
                        ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
                        ValneVo.InsertIntoSortedList(ref parentDataWrap.dataWrapListIdSorted, dataWrap, DataWrapper.CompareId());
                        return true;
                    }
                }
            }

            // A coded value that matched no range also reaches here; its numeric and string parts,
            // if any, are merged into the parent.
            List<NumericValue> numericValueList = null;
            CCD_Utilities.ANY.getNumericValues(observation.value, out numericValueList);
            // Appends to the parent's existing list, passed by reference, so several results under
            // one parent build up one list.
            ValneVo.AddRange(ref parentDataWrap.numericValueList, numericValueList);
            
            List<StringValue> stringValueList = null;
            CCD_Utilities.ANY.getStringValues(observation.value, out stringValueList);
            ValneVo.AddRange(ref parentDataWrap.stringValueList, stringValueList);
            return true;
        }


		/// <summary>
		/// Builds a DiagnosisActive wrapper from an encounter-diagnosis observation's value. It is
		/// placed in the top-level list, not under the parent, and uses the parent's dates when it
		/// has no start of its own.
		/// </summary>
		protected virtual bool readEncounterDiagnosis(DataWrapper_ValvaRel parentDataWrap, CCD_SDTC.POCD_MT000040Observation observation, ref long lastId)
		{
			if (!(parentDataWrap != null && observation != null && NORMETOArray.NotNullOrEmpty(observation.value))) return false;
			if (observation.code == null) return false;			
			
			string id = CCD_Utilities.II.getGuid(observation.id);

			List<Code> translationList = null;
			// The value, not the observation code, gives the diagnosis code; the code must still
			// be present.
			Code code = CCD_Utilities.ANY.getCodeWithTranslation(observation.value, out translationList);
			if (code == null) return false;
			
			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(observation.effectiveTime, out startDate, out endDate);
			// The parent is known to be non-null by this point, so only the missing start decides
			// the fallback.
			if (startDate == null && parentDataWrap != null)
			{
				startDate = parentDataWrap.startDate;
				endDate = parentDataWrap.endDate;
			}
			
			// The id may be empty; it is passed to the wrapper as it is.
			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, observation, id, null, code, translationList, EnumTypes_CQM.DataType.DiagnosisActive, startDate, endDate, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());
			return true;
		}

        /// <summary>
        /// Reads the encounter held in the act's first entryRelationship. It builds an Encounter
        /// wrapper whose source is the act, but whose id, code and dates come from the encounter.
        /// It also adds a discharge-disposition child when one is coded, then reads the encounter's
        /// relationships under it.
        /// </summary>
        protected virtual bool readEncounter(CCD_SDTC.POCD_MT000040Act act, ref long lastId)
        {
			// Only the first relationship is checked; an encounter in a later one is not found.
			if (act == null || !NORMETOArray.NotNullOrEmpty(act.entryRelationship) || act.entryRelationship[0].Item == null) return false;
            else if (!(act.entryRelationship[0].Item is CCD_SDTC.POCD_MT000040Encounter)) return false;
			
			// From here on, the act is only used as the wrapper's source element.
			CCD_SDTC.POCD_MT000040Encounter encounter = (CCD_SDTC.POCD_MT000040Encounter)act.entryRelationship[0].Item;
			if (encounter.code == null || !NORMETOArray.NotNullOrEmpty(encounter.id)) return false;

			string id = CCD_Utilities.II.getGuid(encounter.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(encounter.code, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(encounter.effectiveTime, out startDate, out endDate);
			
			// The encounter must have an id and a code, or the whole act is dropped.
			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, act, id, null, code, translationList, EnumTypes_CQM.DataType.Encounter, startDate, endDate, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());


			// stuff in relation to encounter
			if (encounter.dischargeDispositionCode != null && !String.IsNullOrEmpty(encounter.dischargeDispositionCode.code))
			{
				// getCode is used without translations, and the translation list passed next is
				// null.
				code = CCD_Utilities.CD.getCode(encounter.dischargeDispositionCode);

				// The child records the encounter as its source, takes the encounter's start only,
				// and has a null id.
				DataWrapper_ValvaRel encounterSpecific = new DataWrapper_ValvaRel(patientDataImport, ccd, encounter, null, null, code, null, EnumTypes_CQM.DataType.DischargeDisposition, startDate, null, ref lastId);
				ValneVo.InsertIntoSortedList(ref dataWrap.dataWrapListDataTypeIdSorted, encounterSpecific, DataWrapper.CompareDataTypeAndId());
				ValneVo.InsertIntoSortedList(ref dataWrap.dataWrapListIdSorted, encounterSpecific, DataWrapper.CompareId());
			}
			// The encounter's relationships, not the act's, are followed, so diagnoses, reasons
			// and results attach to this encounter.
			readEntryRelationshipArr(encounter.entryRelationship, dataWrap, ref lastId);
			return true;
		}
        
		/// <summary>
		/// Builds a DiagnosisActive wrapper from the observation in the act's first relationship,
		/// coded from that observation's value. The act must have an id, but the id stored comes
		/// from the inner observation.
		/// </summary>
		protected virtual bool readDiagnosisConcern(CCD_SDTC.POCD_MT000040Act act, ref long lastId)
		{
			// The act id is only checked for presence here; it is not used afterwards.
			if (act == null || !NORMETOArray.NotNullOrEmpty(act.entryRelationship) || act.entryRelationship[0].Item == null ||
				!(act.entryRelationship[0].Item is CCD_SDTC.POCD_MT000040Observation) || !NORMETOArray.NotNullOrEmpty(act.id)) return false;
			
			CCD_SDTC.POCD_MT000040Observation encounter = (CCD_SDTC.POCD_MT000040Observation)act.entryRelationship[0].Item;
			if (encounter.code == null) return false;

			// An inner observation without a usable id drops the concern even when the act itself
			// has one.
			string id = CCD_Utilities.II.getGuid(encounter.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			// The inner observation's code is required to be present, yet the diagnosis code comes
			// from its value.
			Code code = CCD_Utilities.ANY.getCodeWithTranslation(encounter.value, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(encounter.effectiveTime, out startDate, out endDate);

			// The act is recorded as the source; no child relationships are read.
			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, act, id, null, code, translationList, EnumTypes_CQM.DataType.DiagnosisActive, startDate, endDate, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());			
			return true;
        }

        /// <summary>
        /// Same shape as readDiagnosisConcern, but the wrapper's type is Symptom.
        /// </summary>
        protected virtual bool readSymptom(CCD_SDTC.POCD_MT000040Act act, ref long lastId)
        {
			if (act == null || !NORMETOArray.NotNullOrEmpty(act.entryRelationship) || act.entryRelationship[0].Item == null ||
				!(act.entryRelationship[0].Item is CCD_SDTC.POCD_MT000040Observation) || !NORMETOArray.NotNullOrEmpty(act.id)) return false;

			CCD_SDTC.POCD_MT000040Observation encounter = (CCD_SDTC.POCD_MT000040Observation)act.entryRelationship[0].Item;
			if (encounter.code == null) return false;

			string id = CCD_Utilities.II.getGuid(encounter.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			Code code = CCD_Utilities.ANY.getCodeWithTranslation(encounter.value, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(encounter.effectiveTime, out startDate, out endDate);

			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, act, id, null, code, translationList, EnumTypes_CQM.DataType.Symptom, startDate, endDate, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());			
			return true;
        }

		/// <summary>
		/// Builds an InterventionPerformed wrapper from the act's own code and id. When the
		/// effective time has no start, it takes the first author time that parses and clears the
		/// end, then reads the act's relationships under it.
		/// </summary>
		protected virtual bool readInterventionPerformed(CCD_SDTC.POCD_MT000040Act act, ref long lastId)
		{
			if (act == null || act.code == null || !NORMETOArray.NotNullOrEmpty(act.id)) return false;

			string id = CCD_Utilities.II.getGuid(act.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(act.code, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(act.effectiveTime, out startDate, out endDate);
			// For example, with no effective start and two authors where only the second time
			// parses, startDate becomes the second author's time and endDate stays null.
			if (startDate == null && NORMETOArray.NotNullOrEmpty(act.author))
			{
				endDate = null;
				foreach (CCD_SDTC.POCD_MT000040Author a in act.author)
				{
					CCD_Utilities.TS.getDate(a.time, out startDate);
					if (startDate != null) break;
				}
			}

			// Created after the date fallback, so the wrapper always gets the final dates.
			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, act, id, null, code, translationList, EnumTypes_CQM.DataType.InterventionPerformed, startDate, endDate, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());			
			readEntryRelationshipArr(act.entryRelationship, dataWrap, ref lastId);
			return true;
		}

		/// <summary>
		/// Same as readInterventionPerformed, with the same author-time fallback, but typed
		/// InterventionOrder.
		/// </summary>
		protected virtual bool readInterventionOrder(CCD_SDTC.POCD_MT000040Act act, ref long lastId)
		{
			if (act == null || act.code == null || !NORMETOArray.NotNullOrEmpty(act.id)) return false;

			string id = CCD_Utilities.II.getGuid(act.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(act.code, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(act.effectiveTime, out startDate, out endDate);
			if (startDate == null && NORMETOArray.NotNullOrEmpty(act.author))
			{
				endDate = null;
				foreach (CCD_SDTC.POCD_MT000040Author a in act.author)
				{
					CCD_Utilities.TS.getDate(a.time, out startDate);
					if (startDate != null) break;
				}
			}

			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, act, id, null, code, translationList, EnumTypes_CQM.DataType.InterventionOrder, startDate, endDate, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());			
			readEntryRelationshipArr(act.entryRelationship, dataWrap, ref lastId);
			return true;
		}

		/// <summary>
		/// Builds a CommunicationFromProviderToProvider wrapper from the act. It attaches the list
		/// taken from the act's inFulfillmentOf entries and reads the act's relationships under it.
		/// </summary>
		protected virtual bool readCommunicationFromProviderToProvider(CCD_SDTC.POCD_MT000040Act act, ref long lastId)
		{
			if (act == null || act.code == null || !NORMETOArray.NotNullOrEmpty(act.id)) return false;

			string id = CCD_Utilities.II.getGuid(act.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(act.code, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(act.effectiveTime, out startDate, out endDate);			

			// The list can be null when the act has no fulfillment entries; it is stored as
			// returned.
			List<Fullfillment>  fullfillmentList = CCD_Utilities.InFullfillmentOf.getInFullfillmentList(act.inFulfillmentOf1);
			
			DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, act, id, null, code, translationList, EnumTypes_CQM.DataType.CommunicationFromProviderToProvider, startDate, endDate, ref lastId);
			dataWrap.fullfillmentList = fullfillmentList;
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());			
			readEntryRelationshipArr(act.entryRelationship, dataWrap, ref lastId);
			return true;
		}

		/// <summary>
		/// Reads a communication-performed act with the same steps as the provider-to-provider
		/// reader.
		/// </summary>
		protected virtual bool readCommunicationPerformed(CCD_SDTC.POCD_MT000040Act act, ref long lastId)
		{
			if (act == null || act.code == null || !NORMETOArray.NotNullOrEmpty(act.id)) return false;

			string id = CCD_Utilities.II.getGuid(act.id);
			if (String.IsNullOrEmpty(id)) return false;

			List<Code> translationList = null;
			Code code = CCD_Utilities.CD.getCodeWithTranslation(act.code, out translationList);
			if (code == null) return false;

			Nullable<DateTime> startDate = null, endDate = null;
			CCD_Utilities.IVL_TS.getStartAndEndDates(act.effectiveTime, out startDate, out endDate);

			List<Fullfillment> fullfillmentList = CCD_Utilities.InFullfillmentOf.getInFullfillmentList(act.inFulfillmentOf1);

            // This wrapper is stored with the CommunicationFromProviderToProvider type, and its
            // translation list is passed as null.
            DataWrapper_ValvaRel dataWrap = new DataWrapper_ValvaRel(patientDataImport, ccd, act, id, null, code, null, EnumTypes_CQM.DataType.CommunicationFromProviderToProvider, startDate, endDate, ref lastId);
			dataWrap.fullfillmentList = fullfillmentList;
			ValneVo.InsertIntoSortedList(ref dataWrapList, dataWrap, DataWrapper.CompareDataTypeAndId());			
			readEntryRelationshipArr(act.entryRelationship, dataWrap, ref lastId);
			return true;
		}

        /// <summary>
        /// Builds no wrapper for the act; only a code is required, and its relationships are read
        /// with no parent.
        /// </summary>
        protected virtual bool readDeviceOrderAct(CCD_SDTC.POCD_MT000040Act act, ref long lastId)
        {
			if (act == null || act.code == null) return false;
			// With a null parent, supplies still become top-level device orders, while reasons,
			// results and encounter diagnoses found here return false.
			readEntryRelationshipArr(act.entryRelationship, null, ref lastId);
            return true;
        }

        /// <summary>
        /// Wraps the batch import as a NORMETOTask: read does the work, and completed hands the
        /// result to the caller's callback.
        /// </summary>
        public class Task : NORMETOTask
        {
            public enum TaskType
            {
                Read
            }

            /// <summary>
            /// Carries the inputs and outputs of one batch: the file list, the shared reader, the
            /// completion callback, the resulting import list and a lazily built DataContainer.
            /// </summary>
            public class TaskData : NORMETOTaskData
            {
                /// <summary>
                /// Only Read is defined; the value is stored but not used by the shown code.
                /// </summary>
                private TaskType task;
                public TaskType TaskProp { get { return task; } }


                private List<RennoZa.File> fileList;
                public List<RennoZa.File> FileList { get { return fileList; } }


                private QrdaCat1Reader qrdaCat1Reader;
                public QrdaCat1Reader QrdaCat1ReaderProp { get { return qrdaCat1Reader; } }

                /// <summary>
                /// Callback that completed invokes with this task data once the batch has run.
                /// </summary>
                public delegate void importQrdaCat1_load(TaskData procWrap);
                private importQrdaCat1_load importQrdaCat1Load1;
                public importQrdaCat1_load ImportQrdaCat1Load1 { 
                    get { return importQrdaCat1Load1; }
                    set { importQrdaCat1Load1 = value; }
                }

                //// used to export to importer consumer
                private List<PatientDataImport> patientDataImportList;                
                /// <summary>
                /// Filled by Task.read at the end of a run, sorted by import id; it remains
                /// unchanged when the run returns early.
                /// </summary>
                public List<PatientDataImport> PatientDataImportList { 
                    get { return patientDataImportList; }
                    set { patientDataImportList = value; }
                }

                private DataContainer dataContainer;
                /// <summary>
                /// Created on first access and reused afterwards, so every document in the batch
                /// uses the same code-range collections.
                /// </summary>
                public DataContainer DataContainer
                {
                    get
                    {
                        if (dataContainer == null) dataContainer = new DataContainer();
                        return dataContainer;
                    }
                }

                /// <summary>
                /// The base constructor receives the action and completion delegates and the
                /// control list; async is also written to the inherited field here.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, TaskType task, List<RennoZa.File> fileList, QrdaCat1Reader qrdaCat1Reader, List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, async, false, ctrlList, false)
                {
                    this.async = async;
                    this.task = task;
                    this.fileList = fileList;
                    this.qrdaCat1Reader = qrdaCat1Reader;
                }               
            }
                        

            public Task() { }


			/// <summary>
			/// Task body. It checks the inputs and finds the first LoadingProgressCtrl for
			/// progress. It reads each file or ZIP archive into PatientDataImport objects, then
			/// matches each import to an existing patient and stores the list on the task data.
			/// Cancellation is checked before validation, after it and before each match; a cancel
			/// returns without storing results.
			/// </summary>
			public static void read(NORMETOTaskData data)
			{
				// Wrong task data throws a plain Exception rather than logging, unlike every other
				// failure in this path.
				if (data == null || !(data is TaskData)) throw new Exception();
				TaskData procWrap = (TaskData)data;
				string str = "normeto.libs.CQM.QrdaCat1Reader.Process.read(): started";
                NORMETOLog.printToLog(str);
				// Checked again after validation, and in the matching loop, but not between files
				// while reading.
				if (ThreadWrapper.cancelled(procWrap.threadWrap)) return;
				normeto.opti.utilities.LoadingProgressCtrl loadingProgressCtrl = null;
				// Only the first control of the right type is used; with none, the tracker is
				// built with a null control.
				if (ValneVo.NotNullOrEmpty(procWrap.ctrlList))
				{
					foreach (object o in procWrap.ctrlList)
					{
						if (!(o is normeto.opti.utilities.LoadingProgressCtrl)) continue;
						loadingProgressCtrl = (normeto.opti.utilities.LoadingProgressCtrl)o;
						break;
					}
				}
				// This tracker is not stored on the reader; readQrda gets only the task data.
				ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl);
				if (loadingProgressCtrl != null) loadingProgressCtrl.initFromProgressTracker(progressTracker, procWrap.threadWrap);
				progressTracker.addLog(str);

				bool invalid = false;
				// Both checks run before stopping, so an empty file list and a missing reader are
				// both reported.
				if (!ValneVo.NotNullOrEmpty(procWrap.FileList))
				{
					invalid = true;
					str = "normeto.libs.CQM.QrdaCat1Reader.Process.read():Error: No files included to import";
					NORMETOErrorTracker.addStr(ref procWrap.errorTracker, str, true);
                    NORMETOLog.printToLog(str, Color.DarkRed);					
				}
				if (procWrap.QrdaCat1ReaderProp == null)
				{
					invalid = true;
					str = "normeto.libs.CQM.QrdaCat1Reader.Process.read():Error: QrdaCat1Importer is null";
					NORMETOErrorTracker.addStr(ref procWrap.errorTracker, str, true);
                    NORMETOLog.printToLog(str, Color.DarkRed);
				}
				// Any failed check ends the run with no imports stored on the task data.
				if (invalid)
				{
					str = "normeto.libs.CQM.QrdaCat1Reader.Process.read():Error: parameter missing, stopping";
					NORMETOErrorTracker.addStr(ref procWrap.errorTracker, str, true);
                    NORMETOLog.printToLog(str, Color.DarkRed);
					return;
				}
				if (ThreadWrapper.cancelled(procWrap.threadWrap)) return;


                //// read and parse the files
				progressTracker.TotalActions = procWrap.FileList.Count;
				// The action count was set to the number of files just before this log line; each
				// file advances it by one, whether it is read or skipped.
				str = "normeto.libs.CQM.QrdaCat1Reader.Process.read(): reading files";
                NORMETOLog.printToLog(str);
				progressTracker.addLog(str);
                               

                // Starts null and is passed by reference into the file readers, which insert each
                // new import in sorted order.
                List<PatientDataImport> patientDataImportList = null;
                for (int i = 0; i < procWrap.FileList.Count; i++)
				{
					str = "normeto.libs.CQM.QrdaCat1Reader.Process.read(): reading files (" +(i+1) + " of " + procWrap.FileList.Count + ")";
					progressTracker.addLog(str);


					RennoZa.File file = procWrap.FileList[i];


                    // A null isDirectory is treated as a file.
                    if (file.isDirectory != null && file.isDirectory.Value)
					{
						str = "normeto.libs.CQM.QrdaCat1Reader.Process.read():Error: " + file.fullPath + " is a directory, not a file, skipping";
						NORMETOErrorTracker.addStr(ref procWrap.errorTracker, str, true);						
						NORMETOLog.printToLog(str, Color.DarkRed);
						progressTracker.addLog(str);
						progressTracker.incrementAction();
						continue;
					}                    
                    
					// An empty extension is reported and skipped before any attempt to open the
					// file.
					if (String.IsNullOrEmpty(file.extension))
					{
						str = "normeto.libs.CQM.QrdaCat1Reader.Process.read():Error: file at " + file.fullPath + " is missing an extension (i.e. .zip, .xml), skipping";
						NORMETOErrorTracker.addStr(ref procWrap.errorTracker, str, true);						
						NORMETOLog.printToLog(str, Color.DarkRed);
						progressTracker.addLog(str);
						progressTracker.incrementAction();
						continue;
					}


					// Exact, case-sensitive comparison, so ".ZIP" or ".Xml" fall into the
					// not-xml-or-zip branch.
					if (String.Equals(file.extension, ".zip")) read_zip(procWrap, file, ref patientDataImportList);
					else if (String.Equals(file.extension, ".xml")) read_xml(procWrap, file, ref patientDataImportList);
					else
					{
						str = "normeto.libs.CQM.QrdaCat1Reader.Process.read():Error: file(" + file.fullPath + ") is not xml or zip file, skipping";
						NORMETOErrorTracker.addStr(ref procWrap.errorTracker, str, true);						
						NORMETOLog.printToLog(str, Color.DarkRed);
						progressTracker.addLog(str); 
					}
                    
                    // Shared by the zip, xml and unsupported branches; the skip branches above
                    // advance and continue on their own.
                    progressTracker.incrementAction();
                }
                

				// With no imports, the matching phase is skipped, and the null list is stored.
				if (ValneVo.NotNullOrEmpty(patientDataImportList))
				{
					// The tracker is reset to count patients, one action per import.
					progressTracker.TotalActions = patientDataImportList.Count;
					str = "normeto.libs.CQM.QrdaCat1Reader.Process.read(): matching imported patients to existing patients";
					progressTracker.addLog(str);
					NORMETOLog.printToLog(str);
					for (int i = 0; i < patientDataImportList.Count; i++)
					{
						// A cancel here leaves PatientDataImportList unassigned, even though files
						// were already read.
						if (ThreadWrapper.cancelled(procWrap.threadWrap)) return;
						str = "normeto.libs.CQM.QrdaCat1Reader.Process.read(): matching imported patients to existing patients (" + (i + 1) + " of " + patientDataImportList.Count + ")";
						progressTracker.addLog(str);
						PatientDataImport patientDataImport = patientDataImportList[i];
						// Matching is done per import after all files are read, so imports from
						// every file are in the list first.
						patientDataImport.matchtoExistingPatient();
						progressTracker.incrementAction();
                    }
				}
                
                // The list is handed over only after matching completes.
                procWrap.PatientDataImportList = patientDataImportList;
            }
            /// <summary>
            /// Opens the archive at the file path and passes all of its entries to read_zip2; an
            /// archive with no entries is reported and skipped.
            /// </summary>
            private static void read_zip(TaskData data, RennoZa.File file, ref List<PatientDataImport> patientDataImportList)
            {
            	StringBuilder errStr = null;
            	bool invalid = false;
            	if (file == null)
            	{
            		invalid = true;
            		errStr = new StringBuilder();
            		errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_zip():Error: file is null");
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
            	}
            	if (invalid)
            	{
            		errStr = new StringBuilder();
            		errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_zip():Error: parameter is missing");
            		if (file != null) errStr.Append(" from ").Append(file.fullPath);
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
            		return;
            	}                

            	// The archive is opened by path; the exception handling in read_zip2 does not
            	// cover this call.
            	ZipFile zip = new ZipFile(file.fullPath);
            	if (!(zip.Entries != null && zip.Entries.Count >= 1))
            	{            		
            		errStr = new StringBuilder();
            		errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_zip():Error: zip file at " + file.fullPath + " contains no files, skipping");
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
            		return;
            	}

            	// Entries are passed as a list, so read_zip2 can also be used on a chosen subset.
            	read_zip2(data, file, zip.Entries.ToList<ZipEntry>(), ref patientDataImportList);
            }
            /// <summary>
            /// Reads every entry of the archive as its own QRDA document; a failure on one entry is
            /// logged and the loop moves on to the next.
            /// </summary>
            private static void read_zip2(TaskData data, RennoZa.File file, List<ZipEntry> zipEntryList, ref List<PatientDataImport> patientDataImportList)
            {
            	StringBuilder errStr = null;
            	bool invalid = false;
            	if (file == null)
            	{
            		invalid = true;
            		errStr = new StringBuilder();
            		errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_zip2():Error: file is null");
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
            	}
            	if (!ValneVo.NotNullOrEmpty(zipEntryList))
            	{
            		invalid = true;
            		errStr = new StringBuilder();
            		errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_zip2():Error: zipEntryList is null or empty");
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
            	}
            	if (invalid)
            	{
            		errStr = new StringBuilder();
            		errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_zip2():Error: parameter is missing");
            		if (file != null) errStr.Append(" for ").Append(file.fullPath);
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
            		return;            	
            	}
                
				// Every entry is tried, including non-XML ones; those fail to deserialize and are
				// logged, not imported.
				foreach (ZipEntry e in zipEntryList)
				{
					try
					{
						// The reader is disposed after each entry, before the next entry is
						// opened.
						using (TextReader txtReader = new StreamReader(e.OpenReader()))
						{
							read_deserializeXml(data, file, e, txtReader, ref patientDataImportList);
						}
					}					
					catch (Exception ex)
					{
						// The exception message is added to the error text when there is one.
						errStr = new StringBuilder();
						errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_zip2():Error: failed to read text");
						if (file != null) errStr.Append(" from ").Append(file.fullPath);
						errStr.Append(", Exception");
						if (ex != null && !String.IsNullOrEmpty(ex.Message)) errStr.Append(":").Append(ex.Message);
						NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                        NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
					}
				}
            }
            /// <summary>
            /// Reads one loose XML file as a QRDA document; any exception while opening or reading
            /// it is logged, not thrown.
            /// </summary>
            private static void read_xml(TaskData data, RennoZa.File file, ref List<PatientDataImport> patientDataImportList)
            {
            	StringBuilder errStr = null;
            	bool invalid = false;
            	if (file == null)
            	{
            		invalid = true;
            		errStr = new StringBuilder();
            		errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_xml():Error: file is null");
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
            	}
            	if (invalid)
            	{
            		errStr = new StringBuilder();
            		errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_xml():Error: parameter is missing");
            		if (file != null) errStr.Append(" from ").Append(file.fullPath);
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
            		return;
            	}

                
            	try
            	{
					// The whole file is read through this reader inside read_deserializeXml, and
					// the reader is disposed when it returns.
					using (TextReader txtReader = new StreamReader(file.fullPath))
					{
              	        read_deserializeXml(data, file, null, txtReader, ref patientDataImportList);
					}
                }
            	catch (Exception ex)
            	{
            		errStr = new StringBuilder();
            		errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_xml():Error: failed to read text");
            		if (file != null) errStr.Append(" from ").Append(file.fullPath);
            		errStr.Append(", Exception");
					if (ex != null && !String.IsNullOrEmpty(ex.Message)) errStr.Append(":").Append(ex.Message);
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
                }
            }
            /// <summary>
            /// Deserializes the full text into a ClinicalDocument and passes it to the shared
            /// reader's readQrda. The result is inserted into the batch list sorted by import id; a
            /// deserialize failure or a null document is logged and nothing is added.
            /// </summary>
            private static void read_deserializeXml(TaskData data, RennoZa.File file, ZipEntry zipEntry, TextReader textReader, ref List<PatientDataImport> patientDataImportList)
            {
                StringBuilder errStr = null;
                // Null inputs return here without logging.
                if (textReader == null || file == null) return;

                bool invalid = false;
                if (textReader == null)
                {
                    invalid = true;
                    errStr = new StringBuilder();
                    errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_deserializeXml():Error: textReader is null");
                    if (zipEntry != null) errStr.Append(" for ").Append(zipEntry.FileName);
                    if (file != null) errStr.Append(" for ").Append(file.fullPath);
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
                }
                if (file == null)
                {
                    invalid = true;
                    errStr = new StringBuilder();
                    errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_deserializeXml():Error: file is null");
                    if (zipEntry != null) errStr.Append(" for ").Append(zipEntry.FileName);
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
                }
                if (invalid)
                {
                    errStr = new StringBuilder();
                    errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_deserializeXml():Error: parameter is missing");
                    if (zipEntry != null) errStr.Append(" for ").Append(zipEntry.FileName);
                    if (file != null) errStr.Append(" for ").Append(file.fullPath);
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);                    
                    return;
                }
                                
                CCD_SDTC.POCD_MT000040ClinicalDocument ccd = null;
                try
                {
                    // The whole text is read into memory at once before deserializing.
                    ccd = NORMETOAdmin.Deserialize<CCD_SDTC.POCD_MT000040ClinicalDocument>(textReader.ReadToEnd(), true);
                }
                catch (Exception ex)
                {
                    errStr = new StringBuilder();
                    errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_deserializeXml():Error: failed to deserialize CCD");
                    if (zipEntry != null) errStr.Append(" from ").Append(zipEntry.FileName);
                    if (file != null) errStr.Append(" from ").Append(file.fullPath);
                    errStr.Append(", Exception");
                    if (ex != null && !string.IsNullOrEmpty(ex.Message)) errStr.Append(":").Append(ex.Message);
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);
                    return;
                }
                // A null result without an exception is reported with the same message, minus the
                // exception text.
                if (ccd == null)
                {
                    errStr = new StringBuilder();
                    errStr.Append("normeto.libs.CQM.QrdaCat1Reader.Process.read_deserializeXml():Error: failed to deserialize CCD");
                    if (zipEntry != null) errStr.Append(" from ").Append(zipEntry.FileName);
                    if (file != null) errStr.Append(" from ").Append(file.fullPath);
					NORMETOErrorTracker.addStr(ref data.errorTracker, errStr.ToString(), true);
                    NORMETOLog.printToLog(errStr.ToString(), Color.DarkRed);                    
                    return;
                }

                // The same reader instance is reused for each document, which is why readQrda
                // clears its fields first; the zip entry is null for loose XML files.
                PatientDataImport	patientDataImport = data.QrdaCat1ReaderProp.readQrda(file, zipEntry, ccd, data);
                // Kept sorted by the import's id comparer as each document is added.
                ValneVo.InsertIntoSortedList(ref patientDataImportList, patientDataImport, normeto.libs.CQM.PatientDataImport.CompareId());
            }            
            
			/// <summary>
			/// Completion hook: it calls the caller's load callback with the same task data, so the
			/// callback can read PatientDataImportList.
			/// </summary>
			public static void completed(NORMETOTaskData data)
			{
				if (data == null || !(data is TaskData)) throw new Exception();
				TaskData procWrap = (TaskData)data;
				// With no callback set, completion does nothing; as in read, wrong task data
				// throws.
				if (procWrap.ImportQrdaCat1Load1 != null) procWrap.ImportQrdaCat1Load1(procWrap);
			}
        }

    }

}
