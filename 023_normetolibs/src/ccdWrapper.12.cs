/*
 * Builds sections of a CCD/CDA clinical document as classes nested in ccdWrapper: medication
 * administered, problems, encounters, admission diagnoses and procedures. Each section class
 * supplies a section code and template identifiers. Its add method turns domain objects into
 * POCD_MT000040 entries and hands them to initSection. Where present, generateHtml reads
 * section.entry back to build the readable table in section.text. Shared pieces such as
 * quantities, problem acts, encounters and participants come from builders on parentCcdWrap, the
 * owning wrapper, whose Version decides whether a second, versioned template id is added.
 */
using System;
using System.Collections.Generic;

using normeto.opti.utilities;

using VelteRix;

namespace normeto.libs
    {
    using CCD_SDTC;

    public partial class ccdWrapper:Wrapper
        {

        #region ccd sections

        public partial class medicationAdministeredSection:medicationSection
            { 
            /// <summary>
            /// Flattens a MedicationOrder into the primitive overload: the drug's RxCode, its
            /// brand-first display text, and the order's directions and free text. When the drug
            /// has no strength, empty strings are passed for both the value and the units.
            /// </summary>
            public void addMedicationAdministered(MedicationOrder order, DateTime time,DateTime authoredDate,int providerEmpid, int providerLocid)
                {
                Medication drug=order.Drug;
                Amount strength=drug.Strength;
                addMedicationAdministered(drug.RxCode,drug.ToString(Medication.DisplayText.BrandFirst),order.Directions,(strength!=null?strength.Value.ToString():""),(strength!=null?strength.Units:""),order.FreeText,time,authoredDate,providerEmpid,providerLocid);
                }

            /// <summary>
            /// Builds one substance administration entry per direction (SIG) and passes the whole
            /// list to initSection. Every entry shares the same drug product, strength quantity and
            /// fill-instruction list. Example: an order with two SIGs yields two entries with the
            /// same drug but their own route, dose, frequency and time interval.
            /// </summary>
            public void addMedicationAdministered(string rxnormcode,string drugname, List<MedOrderSIG> directions, string drugstrength,string drugstrengthunits, string freetext,DateTime start,DateTime authoredDate,int providerEmpid, int providerLocid)
                {
                CD drugcode=createCode(rxnormcode,"2.16.840.1.113883.6.88","RxNorm",drugname);
                IVL_PQ drugstr=parentCcdWrap.createCCDquantity(drugstrength,drugstrengthunits);
                // The drug product wraps the RxNorm code built with createCodeE, using the same
                // code, OID and name as the code above.
                POCD_MT000040ManufacturedProduct drugProd=parentCcdWrap.createCCDdrug(createCodeE(rxnormcode,"2.16.840.1.113883.6.88","RxNorm",drugname),drugname,null,null);

                //assemble directions
                List<POCD_MT000040Act> directs=new List<POCD_MT000040Act>();
                // Free text becomes a single fill-instruction act, and that act is shared by every
                // entry built below. With null or empty text the list stays empty.
                if (!String.IsNullOrEmpty(freetext))
                    {
                    POCD_MT000040Act fillinstr=createCCDMedFillIntructions(freetext);
                    directs.Add(fillinstr);
                    }

                // Guarantees at least one entry. An empty directions list gets a blank SIG
                // appended to the list the caller passed in, so the loop runs once.
                if (directions.Count == 0)
                    directions.Add(MedOrderSIG.createBlank()); 

                List<POCD_MT000040Entry> entries=new List<POCD_MT000040Entry>();
                foreach(MedOrderSIG sig in directions)
                    {
                    // The route starts as a bare code holding the raw route text, with empty
                    // system and name. If that text is found in the CCD route list, the fully
                    // coded list item replaces it.
                    CE route=createCodeE(sig.Route,String.Empty,String.Empty,String.Empty);
                    int index=SelectableObject.getIndex(SelectableItem.medroutesccd,sig.Route);
                    if (index>-1)
                        route=createCodeE(SelectableItem.medroutesccd[index]);

                    // Dose per administration is only set when the SIG has a periodic amount;
                    // otherwise null is passed on to createCCDMedication.
                    IVL_PQ dosePer=null;
                    if (sig.PeriodicAmount!=null)
                        dosePer=parentCcdWrap.createCCDquantity(sig.PeriodicAmount.Value.ToString(),sig.PeriodicAmount.Units);
                    // A missing duration is replaced by an empty TimePeriod so getTimeSpan can
                    // still be called. When no span results, the interval has a start and no end.
                    // Example: a start of 10:00 with a three-day span gives an end three days
                    // later at 10:00.
                    TimePeriod dur=sig.Duration;
                    if (dur==null) dur=new TimePeriod();
                    TimeSpan? durspan=dur.getTimeSpan();
                    DateTime? end=null;
                    if (durspan!=null) end=start.Add(durspan.Value);
                    IVL_TS time=createTimeIntervalWithDateTime(start,end);
                    SXCM_TS freq=createCCDMedicationFrequency(sig.Rate);
                    POCD_MT000040SubstanceAdministration sa=createCCDMedication(null,freq,time,route,drugstr,dosePer,drugProd,directs,sig,null,authoredDate,providerEmpid,providerLocid);
                    // The SIG's long text is stored on the entry, so the directions stay readable
                    // next to the coded values.
                    ED orgdt=new ED();
                    orgdt.Text=new string[1] {sig.ToLongString(true)};
                    sa.text=orgdt;
                    POCD_MT000040Entry entry=new POCD_MT000040Entry();
                    entry.Item=sa;

                    entries.Add(entry);
                    }
                //add section
                initSection(entries,null,null,false);
                }
            }

        public class problemSection:ccdSection
            {
            /// <summary>
            /// Static reference list shared by every problem section. generateHtml clones it for
            /// each row before setting that row's index on it.
            /// </summary>
            private static List<Reference> referenceList=new List<Reference>(new Reference[] {new Reference(2, "problem")});
            protected override string SectionCode{get {return "11450-4";}}
            protected override List<Reference> ReferenceList{get {return referenceList;}}

            public problemSection():base() {}
            public problemSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap){}

            /// <summary>
            /// A blank problem section has no entries, fixed narrative text and the final flag set
            /// to true.
            /// </summary>
            protected override void generateBlank()
                {
                StrucDocText text=new StrucDocText();
                text.Text=new string[1] {"Patient has no known problems"};
                List<POCD_MT000040Entry> entries=new List<POCD_MT000040Entry>();
                initSection(entries,null,text,true);
                }

            /// <summary>
            /// Rebuilds the narrative table from the stored entries. Each entry is read as a
            /// problem act whose entry relationships hold observations, and each CD value of an
            /// observation becomes one row. A negated observation valued "55607006", the form
            /// setBlank writes, marks the section negative instead of adding a row.
            /// </summary>
            protected override void generateHtml()
                {
                if (section==null) return;
                bool negative=false;
                StrucDocThead head=createHTMLTableHeader(new string[]{"Date","Type","Problem code","Description","Status"});
                List<StrucDocTr> rows=new List<StrucDocTr>();
                // refIndex counts every CD value in the section, including a skipped negative one.
                // Row references therefore follow the position of the value across all
                // observations.
                int refIndex=0;
                if (NORMETOArray.NotNullOrEmpty<POCD_MT000040Entry>(section.entry))
                    {
                    for(int i=0;i<section.entry.Length;i++)
                        {
                        POCD_MT000040Entry entry=section.entry[i];
                        POCD_MT000040Act pact=(POCD_MT000040Act)entry.Item;

                        if (pact!=null && pact.entryRelationship!=null)
                            {
                            for(int e=0;e<pact.entryRelationship.Length;e++)
                                {
                                POCD_MT000040EntryRelationship entryrel=pact.entryRelationship[e];
                                POCD_MT000040Observation obs=(POCD_MT000040Observation)entryrel.Item;
                                string code=String.Empty;
                                // The Type column shows the problem-type list text for the code.
                                // If the lookup returns the code unchanged and the code has a
                                // display name, the display name is shown instead.
                                if (obs.code!=null)
                                    {
                                    CD cd=obs.code;
                                    code=SelectableObject.ToString(SelectableItem.problemType,cd.code);
                                    if (cd.code.Equals(code) && !String.IsNullOrEmpty(cd.displayName))
                                        code=cd.displayName;
                                    }
                                DateTime? datetime=parentCcdWrap.extractDateTime(obs.effectiveTime);
                                string date=String.Empty;
                                if (datetime.HasValue)
                                    date=datetime.Value.ToShortDateString();
                                string status=String.Empty;
                                if (obs.entryRelationship!=null)
                                    {
                                    foreach(POCD_MT000040EntryRelationship rel in obs.entryRelationship)
                                        {
                                        POCD_MT000040Observation relobs=(POCD_MT000040Observation)rel.Item;
                                        // Only related observations carrying this template id are
                                        // read as the status. The status text falls back from the
                                        // display name, to the problem-status list text, to the
                                        // raw code.
                                        if (hasRoot("2.16.840.1.113883.10.20.1.50",relobs.templateId))
                                            {
                                            if (relobs.value.Length>0)
                                                {
                                                CE ce2=(CE)relobs.value[0];
                                                if (ce2!=null && !String.IsNullOrEmpty(ce2.code))
                                                    {
                                                    status=ce2.displayName;
                                                    if (String.IsNullOrEmpty(status))
                                                        status=SelectableObject.ToString(SelectableItem.problemStatus,ce2.code);
                                                        
                                                    if (String.IsNullOrEmpty(status))
                                                        status=ce2.code;
                                        
                                                    // Finds the code of the item whose text is
                                                    // "Resolved" in the sorted problem-status list. For
                                                    // a resolved problem, the high bound of the
                                                    // observation's effective time is appended, giving
                                                    // text like "Resolved [date]".
                                                    string resolved=ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(null,"Resolved"),SelectableItem.getProblemStatusTextSortedList(),SelectableItem.CompareText()).Code;
                                                    if (ce2.code.Equals(resolved))
                                                        {
                                                        IVL_TS tsv=obs.effectiveTime;
                                                        if (tsv!=null && tsv.Items!=null)
                                                            {
                                                            for (int x=0;x<tsv.Items.Length;x++)
                                                                {
                                                                if (tsv.Items[x] is TS)
                                                                    {
                                                                    TS tsv2=(TS)tsv.Items[x];
                                                                    // ItemsElementName runs parallel to Items and names
                                                                    // which bound each time value is; only the value
                                                                    // named "high" is used.
                                                                    if (tsv2.value!=null && tsv.ItemsElementName[x].ToString().Equals("high"))
                                                                        status=status+" ["+parentCcdWrap.unFormatTime(tsv2.value).ToShortDateString()+"]";
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                for (int p=0;p<obs.value.Length;p++)
                                    {
                                    ANY any=obs.value[p];
                                    if (any is CD)
                                        {
                                        // Each row gets its own copy of the reference list, with
                                        // the current refIndex set on every reference in it.
                                        List<Reference> rowreflist=BasicUtilities.cloneList<Reference>(ReferenceList,true,false,true,null);
                                        Reference.SetIndexForAll(rowreflist,refIndex);
                                        CD cd3=(CD)any;
                                        // The negated marker value produces no row; it only sets
                                        // the flag.
                                        if (obs.negationInd && cd3.code.Equals("55607006"))
                                            negative=true;
                                        else
                                            rows.Add(createHTMLTableRow(new string[]{date,code,displayCode(cd3,!String.IsNullOrEmpty(cd3.codeSystemName)),cd3.displayName,status},rowreflist));
                                        refIndex++;
                                        }
                                    }
                                }
                            }
                        }
                    // The null flavor is cleared only when entries were read; a section with no
                    // entries keeps its null flavor.
                    section.nullFlavor=null;
                    }
                // The negative flag wins over any rows collected from other entries, and the
                // narrative becomes the no-known-problems text.
                if (negative)
                    {
                    StrucDocText stext=new StrucDocText();
                    stext.Text=new string[1] {"Patient has no known problems"};
                    section.text=stext;
                    }
                else
                    section.text=createHtmlWithTable(head,rows);
                }

            /// <summary>
            /// The first template id is always written; the second, versioned copy is added only
            /// when the wrapper's Version equals "R2.1".
            /// </summary>
            protected override void generateSectionHeader()
                {
                List<II> ids=new List<II>();
                ids.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.5.1",null));
                if (parentCcdWrap.Version.Equals("R2.1"))
                    ids.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.5.1",null,"2015-08-01"));
                section.templateId=ids.ToArray();
                }

            /// <summary>
            /// Adds one problem: it picks a code, builds the time interval and status, attaches a
            /// LOINC translation to the type, and wraps the observation in a problem act passed to
            /// initSection. A null mrProblem adds nothing.
            /// </summary>
            public void addProblem(MedRecProblem mrProblem,SelectableItem type,SelectableItem status,DateTime date, SelectableItem code,POCD_MT000040Informant12 author,
                DateTime? startDateTime, DateTime? endDateTime,DateTime authoredDate,int providerEmpid, int providerLocid)
                {
                if (mrProblem==null) return;

                //get code
                bool encrypted=false;

                // Codes are tried in this order: the problem's own code when its system is the OID
                // that is paired with SNOMED_CT below, then its snomedCode, then its own code in
                // any system. Only the first two choices set encrypted.
                Code probcode=null;
                if (mrProblem.code!=null && !String.IsNullOrEmpty(mrProblem.code.Code) && mrProblem.code.CodingSystem.Equals("2.16.840.1.113883.6.96"))
                    { 
                    probcode=SelectableItem.getFromSelectableItem(mrProblem.code);
                    encrypted=true;
                    }
                else
                    {
                    if (mrProblem.snomedCode!=null && !String.IsNullOrEmpty(mrProblem.snomedCode.CodeStr))
                        {
                        probcode=new Code(mrProblem.snomedCode.CodeStr,mrProblem.snomedCode.Description, null,"2.16.840.1.113883.6.96","SNOMED_CT");
                        encrypted=true;
                        }
                    else
                        {
                        if (mrProblem.code!=null && !String.IsNullOrEmpty(mrProblem.code.Code))
                            probcode=SelectableItem.getFromSelectableItem(mrProblem.code);
                        }
                    }

                // For this one parent wrapper subclass, a problem without one of the first two
                // kinds of code is dropped before any entry is built.
                if (parentCcdWrap is summaryOfEpisodeNoteCcd_oneHealthPort && !encrypted) return;

                // The start falls back to the date argument. An end earlier than the start is
                // dropped, so the interval never runs backwards. Example: a start of 5 March with
                // an end of 1 March gives an open interval from 5 March.
                DateTime? starttime=null;
                if (startDateTime.HasValue) starttime=startDateTime;
                else starttime=date;

                DateTime? endtime=null;
                if (endDateTime.HasValue && (!starttime.HasValue || endDateTime.Value>=starttime.Value))  endtime=endDateTime;

                // The interval is written with the day-precision pattern yyyyMMdd.
                IVL_TS time=parentCcdWrap.createTimeIntervalWithLowHigh(starttime,endtime,true,1,true,false,"yyyyMMdd");

                // The status is Completed, except for that same wrapper subclass when no end is
                // set; then it becomes Active.
                entryStatus estatus=entryStatus.Completed;
                //if not finished, set active status code
                if (!endtime.HasValue && (parentCcdWrap is summaryOfEpisodeNoteCcd_oneHealthPort))
                    estatus=entryStatus.Active; 

                // A missing type, or one with an empty code, defaults to SNOMED item "282291009"
                // with the text Diagnosis.
                if (type==null || String.IsNullOrEmpty(type.Code))
                    type=new SelectableItem("282291009","Diagnosis","2.16.840.1.113883.6.96");
                CD type2=createCode(type);

                
                // Each listed type code maps to one LOINC code, attached as the type's only
                // translation. Any other code gets the Diagnosis LOINC code. Example: type
                // 409586006 gets 75322-8 "Complaint".
                CD lstype=null;
                if (type.Code.Equals("404684003"))
                    lstype=createCode("75321-0","2.16.840.1.113883.6.1","LOINC","Clinical Finding");
                else if (type.Code.Equals("409586006"))
                    lstype=createCode("75322-8","2.16.840.1.113883.6.1","LOINC","Complaint");
                else if (type.Code.Equals("64572001"))
                    lstype=createCode("75323-6","2.16.840.1.113883.6.1","LOINC","Condition");
                else if (type.Code.Equals("418799008"))
                    lstype=createCode("75325-1","2.16.840.1.113883.6.1","LOINC","Symptom");
                else if (type.Code.Equals("55607006") || type.Code.Equals("248536006"))
                    lstype=createCode("75326-9","2.16.840.1.113883.6.1","LOINC","Problem");
                else if (type.Code.Equals("373930000"))
                    lstype=createCode("75275-8","2.16.840.1.113883.6.1","LOINC","Cognitive Function");
                else
                    lstype=createCode("29308-4","2.16.840.1.113883.6.1","LOINC","Diagnosis");
                type2.translation=new CD[1] {lstype};
            

                //status
                POCD_MT000040Observation status2=createCCDProblemStatus(status);
                List<POCD_MT000040Observation> statuses=new List<POCD_MT000040Observation>();
                statuses.Add(status2);

                // Preconditions, comments and participants are passed on as empty lists; the
                // informant list holds only the author argument.
                List<POCD_MT000040Observation> preconds=new List<POCD_MT000040Observation>();
                List<POCD_MT000040Observation> comms=new List<POCD_MT000040Observation>();
                List<POCD_MT000040Informant12> informants=new List<POCD_MT000040Informant12>();
                informants.Add(author);
                List<POCD_MT000040Participant2> parts=new List<POCD_MT000040Participant2>();
                CD codeToUse=createCodeD(probcode);
                List<ANY> codes=new List<ANY>();
                codes.Add(codeToUse);

                // entryCount+1 is passed before entryCount is increased, so successive problems
                // are numbered 1, 2, 3 in the order they are added.
                POCD_MT000040Observation problem=parentCcdWrap.createCCDProblem(type2,estatus,time,statuses,preconds,comms,informants,parts,codes,entryCount+1,false,authoredDate,providerEmpid, providerLocid);
                List<POCD_MT000040Observation> probs=new List<POCD_MT000040Observation>();
                probs.Add(problem);
                List<POCD_MT000040Entry> entries=new List<POCD_MT000040Entry>();
                POCD_MT000040Entry entry=new POCD_MT000040Entry();
                // DRIV is set on the entry, and the problem act shares the observation's time
                // interval and status.
                entry.typeCode=x_ActRelationshipEntry.DRIV;
                POCD_MT000040Act pact=parentCcdWrap.createCCDProblemAct(time,probs,estatus,false,authoredDate,providerEmpid, providerLocid);
                entry.Item=pact;
                entries.Add(entry);
                entryCount++;
                initSection(entries,null,null,false);
                }
        
            /// <summary>
            /// Writes a single problem act whose observation is the negated "55607006" Problem
            /// value, which generateHtml turns into the no-known-problems text. Both template ids
            /// are added here whatever the wrapper's Version is.
            /// </summary>
            public void setBlank(IVL_TS time)
                {
                POCD_MT000040Entry entry=new POCD_MT000040Entry();
                entry.typeCode=x_ActRelationshipEntry.DRIV;
                POCD_MT000040Act pact=new POCD_MT000040Act();
                entry.Item=pact;
                pact.classCode=x_ActClassDocumentEntryAct.ACT;
                pact.moodCode=x_DocumentActMood.EVN;
                List<II> ids=new List<II>();
                ids.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.3"));
                ids.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.3",null,"2015-08-01"));
                pact.templateId=ids.ToArray();
                II[] pid=new II[1]{createUniqueId()};
                pact.id=pid;
                // The act is coded CONC in that code system and given the passed time and an
                // Active status, with the observation attached through a SUBJ relationship.
                pact.code=createCode("CONC","2.16.840.1.113883.5.6",null,null);
                pact.effectiveTime=time;
                pact.statusCode=createStatusCode(entryStatus.Active);
                POCD_MT000040EntryRelationship rel=new POCD_MT000040EntryRelationship();
                pact.entryRelationship=new POCD_MT000040EntryRelationship[1] {rel};
                rel.typeCode=x_ActRelationshipEntryRelationship.SUBJ;
                // The observation type is the SNOMED Disease code with the LOINC Condition code as
                // its translation, the same pair addProblem uses for type 64572001.
                CD type=createCode("64572001","2.16.840.1.113883.6.96","SNOMED CT","Disease");
                type.translation=new CD[] {createCode("75323-6","2.16.840.1.113883.6.1","LOINC","Condition")};
                List<II> ids2=new List<II>();
                ids2.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.4"));
                ids2.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.4",null,"2015-08-01"));
                POCD_MT000040Observation obs=createCCDObservation(ids2,type,new List<ANY>(new ANY[1]{createCode("55607006","2.16.840.1.113883.6.96","SNOMED CT","Problem")}),time);
                // Under XmlSerializer's Specified convention, negationInd is written out only when
                // negationIndSpecified is true, so both are set.
                obs.negationInd=true;
                obs.negationIndSpecified=true;
                rel.Item=obs;
                List<POCD_MT000040Entry> entries=new List<POCD_MT000040Entry>();
                entries.Add(entry);
                initSection(entries,null,null,false);
                }
            }

        public class encounterSection:ccdSection
            {
            protected override string SectionCode{get {return "46240-8";}}

            public encounterSection():base(){}
            public encounterSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap){}

            /// <summary>
            /// Builds one row per encounter entry and skips entries whose item is not an encounter.
            /// The Performed column gets the encounter code's display text, and the Diagnosis
            /// column gets the first value of a problem observation.
            /// </summary>
            protected override void generateHtml()
                {
                if (section==null) return;
                StrucDocThead head=createHTMLTableHeader(new string[]{"Date","Diagnosis","Performed","Performer"});
                List<StrucDocTr> rows=new List<StrucDocTr>();
                    if (NORMETOArray.NotNullOrEmpty<POCD_MT000040Entry>(section.entry))
                    {
                    foreach(POCD_MT000040Entry entry in section.entry)
                        {
                        POCD_MT000040Encounter enc=entry.Item as POCD_MT000040Encounter;
                        if (enc==null)
                            continue;

                        DateTime? date=parentCcdWrap.extractDateTime(enc.effectiveTime);
                        string date2=String.Empty;
                        if (date.HasValue)
                            date2=date.Value.ToShortDateString();

                        // The code's text is used only when the code has a display name; otherwise
                        // the column stays empty.
                        string type=String.Empty;
                        if (enc.code!=null && !String.IsNullOrEmpty(enc.code.displayName))
                            type=displayText(enc.code);

                        // Each performer with a named person overwrites the text, so with several
                        // performers the last one is shown.
                        string performer=String.Empty;
                        if (enc.performer!=null && enc.performer.Length>0)
                            {
                            foreach(POCD_MT000040Performer2 performer1 in enc.performer)
                                {
                                if (performer1.assignedEntity!=null && performer1.assignedEntity.assignedPerson!=null && performer1.assignedEntity.assignedPerson.name!=null)
                                    {
                                    EN[] name=performer1.assignedEntity.assignedPerson.name;
                                    performer=displayText(name);
                                    }
                                }
                            }

                        //diagnosis
                        string diagnosis=String.Empty;

                        // A diagnosis is read either from an observation directly under the
                        // encounter or from observations nested in an act. Each match overwrites
                        // the earlier one, so the last found wins.
                        if (enc.entryRelationship!=null)
                            {
                            foreach(POCD_MT000040EntryRelationship rel in enc.entryRelationship)
                                {
                                if (rel.Item is POCD_MT000040Observation)
                                    {
                                    POCD_MT000040Observation problemobs11=(POCD_MT000040Observation)rel.Item;
                                    if (problemobs11.value!=null && problemobs11.value.Length>0)
                                        {
                                        CD probcode11=(CD)problemobs11.value[0];
                                        diagnosis=displayText(probcode11);
                                        }
                                    }
                                else if (rel.Item is POCD_MT000040Act)
                                    {
                                    POCD_MT000040Act probact=(POCD_MT000040Act)rel.Item;
                                    if (probact.entryRelationship!=null)
                                        {
                                        foreach(POCD_MT000040EntryRelationship rel2 in probact.entryRelationship)
                                            {
                                            if (rel2.Item is POCD_MT000040Observation)
                                                {
                                                POCD_MT000040Observation problemobs=(POCD_MT000040Observation)rel2.Item;
                                                if (problemobs.value!=null && problemobs.value.Length>0)
                                                    {
                                                    CD probcode=(CD)problemobs.value[0];
                                                    diagnosis=displayText(probcode);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }


                        //add row
                        rows.Add(createHTMLTableRow(new string[]{date2,diagnosis,type,performer},null));
                        }

                    // As in the problem section, the null flavor is cleared only when there were
                    // entries to read.
                    section.nullFlavor=null;
                    }
                section.text=createHtmlWithTable(head,rows);
                }

            /// <summary>
            /// The Encounter Section id is always written; its versioned variant with the extra
            /// ".1" is added only for Version "R2.1".
            /// </summary>
            protected override void generateSectionHeader()
                {
                List<II> ids=new List<II>();
                ids.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.22","Encounter Section"));
                if (parentCcdWrap.Version.Equals("R2.1"))
                    ids.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.22.1","Encounter Section","2015-08-01"));
                section.templateId=ids.ToArray();
                }

            /// <summary>
            /// Virtual, so subclasses can replace it. Wraps the single encounter built by the
            /// wrapper's createCCDEncounter in one entry and passes it to initSection.
            /// </summary>
            public virtual void addEncounter(DateTime date,Patient pat, Employee prov, Company comp, NORMETOLocation loc, Trans trans,MedRecProblem diag,Code encounterCode)
                {
                POCD_MT000040Encounter enc=parentCcdWrap.createCCDEncounter(date,prov,comp,loc,trans,diag,encounterCode);
                List<POCD_MT000040Entry> entries=new List<POCD_MT000040Entry>();
                POCD_MT000040Entry entry=new POCD_MT000040Entry();
                entry.Item=enc;
                entries.Add(entry);
                initSection(entries,null,null,false);
                }
            }

        public class admissionDiagnosisSection:ccdSection
            {
            protected override string SectionCode{get {return "46241-6";}}
            protected override string SectionTranslationCode {get { return "42347-5"; }}

            public admissionDiagnosisSection():base() {}
            public admissionDiagnosisSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap){}

            protected override void generateSectionHeader()
                {
                List<II> ids=new List<II>();
                ids.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.43"));
                section.templateId=ids.ToArray();
                }

            /// <summary>
            /// Builds one diagnosis entry. The act code comes from the section's own code item and
            /// the participant from the company and location. The act's interval runs from date to
            /// endDateTime, and the observation's interval runs from startDateTime to endDateTime.
            /// </summary>
            public void addDiagnosis(Company comp,NORMETOLocation loc,SelectableItem type, SelectableItem code, DateTime? date,DateTime? startDateTime, DateTime? endDateTime)
                {
                POCD_MT000040Entry entry=getDiagnosisEntry((new POCD_MT000040Participant2[]{parentCcdWrap.createParticipant(comp,loc)}),createCode(SectionCodeItem),( new ANY[]{createCode(code)}),createTimeIntervalWithDateTime(date,endDateTime),createTimeIntervalWithDateTime(startDateTime,endDateTime),createCode(type));
                // entries starts as null and is filled through the ref call before being passed to
                // initSection.
                List<POCD_MT000040Entry> entries=null;
                ValneVo.Add<POCD_MT000040Entry>(ref entries,entry);
                initSection(entries,null,null,false);
                }

            /// <summary>
            /// Static, so no section instance is needed. Builds an EVN act with a fresh unique id,
            /// one entry relationship, and an observation carrying three template ids, the typeCode
            /// as its code and the given values. The relationship's typeCode is not set here.
            /// </summary>
            public static POCD_MT000040Entry getDiagnosisEntry(POCD_MT000040Participant2[] parts,CD selectCode, ANY[] code, IVL_TS effTime,IVL_TS diagTime,CD typeCode)
                {
                POCD_MT000040Entry entry=new POCD_MT000040Entry();
                POCD_MT000040Act pact=new POCD_MT000040Act();
                entry.Item=pact;
                pact.classCode=x_ActClassDocumentEntryAct.ACT;
                pact.moodCode=x_DocumentActMood.EVN;
                pact.id=new II[1] {createUniqueId()};
                pact.code=selectCode;
                pact.effectiveTime=effTime;
                pact.participant=parts;
                POCD_MT000040EntryRelationship rel2=new POCD_MT000040EntryRelationship();
                pact.entryRelationship=new POCD_MT000040EntryRelationship[1] {rel2};

                List<II> ids2=new List<II>(new II[1] {createIdentifier("2.16.840.1.113883.10.20.22.4.4")});
                ids2.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.80",null,"2015-08-01"));
                ids2.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.80"));
                IVL_TS obstime=diagTime;
                POCD_MT000040Observation obs=createCCDObservation(ids2,typeCode,new List<ANY>(code),obstime);
                rel2.Item=obs;
                return entry;
                }
            }

        public partial class procedureSection:ccdSection
            {
            protected override string SectionCode {get { return "47519-4";}}

            public procedureSection() : base() {}
            public procedureSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) {}

            /// <summary>
            /// A blank procedure section passes null entries, fixed narrative text and the final
            /// flag set to true to initSection.
            /// </summary>
            protected override void generateBlank()
                {
                StrucDocText text=new StrucDocText();
                text.Text=new string[1] {"No procedures performed"};
                initSection(null,null,text,true);
                }
            }

        #endregion
        }
    }
