/*
 * Turns CQM calculation results into CCD entries for a patient-data section and turns wrapped
 * entries back into flat RowData rows for display. init stores a calculator and runs
 * generateEntries, which passes every standard's data wrappers to generateEntry, lets a subclass
 * adjust the collected list through generateEntries_post_generateEntry, records entryCount and
 * hands the list to initSection. addEntryWrapperForEntry files an entry into one of three
 * EntryWrapper collections, chosen by the standard and by the measure types whose conditions match
 * the data. getRowDataForEntryWrapList reads wrappers and sorts each clinical statement by its CCD
 * type and template ids. It pulls start and end dates plus a display value and value set into a
 * RowData, and appends any result rows straight after their parent row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CCD_SDTC;
using normeto.opti.aims;
using normeto.libs.CQM;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        #region ccd-patientDataSection


        public abstract partial class patientDataSection : ccdSection
        {
            /// <summary>
            /// Produces one RowData per usable entry, plus extra result rows for diagnostic
            /// studies. Observations and acts whose template ids match none of the listed
            /// combinations are dropped. So are payer or assertion observations with no value
            /// array. Procedure and substance-administration entries are kept whenever the entry
            /// and its Item exist. When ValneVo.NotNullOrEmpty rejects the input, the freshly
            /// created empty list is returned rather than null.
            /// </summary>
            protected virtual List<RowData> getRowDataForEntryWrapList(List<EntryWrapper> entryWrapList)
            {
                // Scratch builders shared by every branch; each use assigns a new instance, so
                // nothing built for one entry leaks into the next.
                StringBuilder sb = null;
                StringBuilder sbV = null;

                List<RowData> rowDataList = new List<RowData>();
                if (ValneVo.NotNullOrEmpty(entryWrapList))
                {
                    foreach (EntryWrapper entryWrap in entryWrapList)
                    {
                        // An entry without a clinical statement produces no row at all, not even
                        // one carrying only its measures string.
                        if (entryWrap.entry == null || entryWrap.entry.Item == null)
                            continue;
                        
                        RowData rowData = new RowData();
                        // Stays null unless a diagnostic study produces result rows; it is still
                        // passed to AddRange at the end in that case.
                        List<RowData> additionalRowDataList = null;

                        // For observations, the template ids pick the dataElement label and,
                        // further down, where the value is read from. The label and the value
                        // source must stay in step if an id is added or moved.
                        if (entryWrap.entry.Item is POCD_MT000040Observation)
                        {
                            POCD_MT000040Observation obs = (POCD_MT000040Observation)entryWrap.entry.Item;
                            // Read once and reused for labelling, for choosing the value source
                            // and for deciding whether result rows are built.
                            List<string> tempIds = ccdWrapper.getTemplateIdRootStrList(obs.templateId);

                            // Branches are tested top to bottom and the first match wins. An
                            // observation carrying both .24.3.55 and .24.3.38 with .22.4.2 is
                            // labelled as payer. Lab test and risk category each need both ids of
                            // their pair; one id alone falls through to the skip.
                            if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.55"))
                                rowData.dataElement = "Patient Characteristic Payer";
                            else if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.103"))
                                rowData.dataElement = "Patient Characteristic Observation Assertion";
                            else if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.22.4.2") && ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.38"))
                                rowData.dataElement = "Laboratory Test, Performed";
                            else if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.22.4.69") && ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.69"))
                                rowData.dataElement = "Risk Category Assessment";
                            // diagnostic study
                            else if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.22.4.13"))
                            {
                                // Inside the .22.4.13 group, a second id picks between physical
                                // exam and diagnostic study. With neither id the entry is skipped,
                                // so no row and no measures are emitted for it.
                                if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.59"))
                                    rowData.dataElement = "Physical Exam, Performed";
                                else if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.18"))
                                    rowData.dataElement = "Diagnostic Study, Performed";
                                else
                                    continue;   // don't need other data
                            }
                            else
                                continue;   // don't need other data


                            // grab start / end dates
                            if (obs.effectiveTime != null && NORMETOArray.NotNullOrEmpty(obs.effectiveTime.ItemsElementName) && NORMETOArray.NotNullOrEmpty(obs.effectiveTime.Items)
                                && NORMETOArray.getLength(obs.effectiveTime.ItemsElementName, false).Equals(NORMETOArray.getLength(obs.effectiveTime.Items, false)))
                            {
                                // ItemsElementName and Items are parallel arrays: element i says
                                // whether Items[i] is the low or the high bound. That is why the
                                // loop only runs when both lengths match. Non-timestamp items and
                                // empty values are skipped. A later low or high overwrites an
                                // earlier one.
                                for (int i = 0; i < obs.effectiveTime.Items.Length; i++)
                                {
                                    ItemsChoiceType2 itemsEToCheck = obs.effectiveTime.ItemsElementName[i];
                                    QTY qtyToCheck = obs.effectiveTime.Items[i];

                                    if (!(qtyToCheck is IVXB_TS))
                                        continue;

                                    IVXB_TS ivxb_ts = (IVXB_TS)qtyToCheck;
                                    if (string.IsNullOrEmpty(ivxb_ts.value))
                                        continue;
                                     
                                    string ivxb_ts_date_str = ivxb_ts.value;
                                    // Whatever Parse returns is stored without a check, so a null
                                    // result clears a date set by an earlier element of the same
                                    // kind.
                                    DateTime? ivxb_ts_date = DateTimeHelpers.Parse(ivxb_ts_date_str, parentCcdWrap.BodyEffectiveTimeLongDateFormat);
                                    // Element kinds other than low and high are parsed but their
                                    // result is discarded.
                                    if (itemsEToCheck.Equals(ItemsChoiceType2.low))
                                    {
                                        rowData.startDate = ivxb_ts_date;
                                    }
                                    else if (itemsEToCheck.Equals(ItemsChoiceType2.high))
                                    {
                                        rowData.endDate = ivxb_ts_date;
                                    }
                                }
                            }




                            // Payer and assertion observations read their value from obs.value;
                            // lab, diagnostic and risk observations read it from obs.code. If a
                            // payer or assertion observation has no value array, the entry is
                            // dropped via continue even though its label and dates were already
                            // filled in.
                            if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.55") || ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.103"))
                            {
                                // PAYER...get value from obs.value [CD]
                                if (NORMETOArray.NotNullOrEmpty(obs.value))
                                {
                                    // Only the first CD with a display name is used, and the break
                                    // ends the scan. Example: value = [PQ, CD with no displayName,
                                    // CD "ABC"] gives "Payer - ABC" under .24.3.55 and plain "ABC"
                                    // under .24.3.103. If no CD qualifies, the row is still kept
                                    // with no value.
                                    for (int i = 0; i < obs.value.Length; i++)
                                    {
                                        ANY anyToCheck = obs.value[i];

                                        if (!(anyToCheck is CD))
                                            continue;

                                        CD cd = (CD)anyToCheck;
                                        if (string.IsNullOrEmpty(cd.displayName))
                                            continue;

                                        sb = new StringBuilder();
                                        // The prefix is added only for the .24.3.55 id; assertion
                                        // observations show the bare display name.
                                        if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.55"))
                                            sb.Append("Payer - ");

                                        sb.Append(cd.displayName);

                                        rowData.value = sb.ToString();

                                        // valueSet is copied only when present, so RowData keeps
                                        // its default value otherwise.
                                        if (!string.IsNullOrEmpty(cd.valueSet))
                                            rowData.valueSet = cd.valueSet;

                                        break;
                                    }
                                }
                                else
                                {
                                    // no data available, so skip this entry
                                    continue;
                                }
                            }
                            else if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.22.4.2") 
                                || ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.22.4.13")
                                || ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.22.4.69"))
                            {
                                // LAB, DIAGNOSTIC, OR RISK ass. ... get code
                                if (obs.code != null && !string.IsNullOrEmpty(obs.code.displayName))
                                {
                                    // When the code is missing or has no display name, the row is
                                    // still added with a label and dates but no value.
                                    rowData.value = obs.code.displayName;

                                    if (!string.IsNullOrEmpty(obs.code.valueSet))
                                        rowData.valueSet = obs.code.valueSet;
                                }
                            }


                            // ------- COMPONENTS
                            if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.22.4.13") && ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.18"))
                            {
                                // Only observations carrying both .22.4.13 and .24.3.18 get result
                                // rows. Each usable CE or CD inside nested observations becomes
                                // its own "Diagnostic Study, Performed: Result" row. After that,
                                // the first displayable CD in the study's own value adds one more
                                // row.
                                if (NORMETOArray.NotNullOrEmpty(obs.entryRelationship))
                                {
                                    foreach (POCD_MT000040EntryRelationship obsEntryRel in obs.entryRelationship)
                                    {
                                        // Nested relationships that are not observations, or have
                                        // no Item, contribute nothing.
                                        if (obsEntryRel.Item == null)
                                            continue;

                                        // Result Observation
                                        if (obsEntryRel.Item is POCD_MT000040Observation)
                                        {
                                            POCD_MT000040Observation obsEntryRelObs = (POCD_MT000040Observation)obsEntryRel.Item;
                                            if (NORMETOArray.NotNullOrEmpty(obsEntryRelObs.value))
                                            {
                                                foreach (ANY ccdAny in obsEntryRelObs.value)
                                                {
                                                    // Values with a nullFlavor or no display name are
                                                    // skipped. Every other CE or CD adds a row, so one
                                                    // nested observation with three coded values yields
                                                    // three result rows.
                                                    if (ccdAny is CE)
                                                    {
                                                        CE ce = (CE)ccdAny;

                                                        if (!string.IsNullOrEmpty(ce.nullFlavor))
                                                            continue;

                                                        if (string.IsNullOrEmpty(ce.displayName))
                                                            continue;

                                                        // Result rows copy the parent's dates, so the date
                                                        // block above must run before this one or the result
                                                        // rows would carry no dates.
                                                        RowData rowDataAdditional = new RowData();
                                                        rowDataAdditional.dataElement = "Diagnostic Study, Performed: Result";
                                                        rowDataAdditional.startDate = rowData.startDate;
                                                        rowDataAdditional.endDate = rowData.endDate;

                                                        sb = new StringBuilder();
                                                        sb.Append(ce.displayName);

                                                        sbV = new StringBuilder();
                                                        if (!string.IsNullOrEmpty(ce.valueSet))
                                                            sbV.Append(ce.valueSet);

                                                        rowDataAdditional.value = sb.ToString();
                                                        // Unlike the parent row, a result row gets an empty
                                                        // string as its valueSet when the source has none,
                                                        // not the RowData default.
                                                        rowDataAdditional.valueSet = sbV.ToString();

                                                        // The list starts out as null and is passed by ref
                                                        // on each add.
                                                        ValneVo.Add(ref additionalRowDataList, rowDataAdditional);
                                                    }
                                                    else if (ccdAny is CD)
                                                    {
                                                        CD cd = (CD)ccdAny;

                                                        if (!string.IsNullOrEmpty(cd.nullFlavor))
                                                            continue;

                                                        if (string.IsNullOrEmpty(cd.displayName))
                                                            continue;

                                                        // Same row shape as the CE branch above, built from
                                                        // a CD instead.
                                                        RowData rowDataAdditional = new RowData();
                                                        rowDataAdditional.dataElement = "Diagnostic Study, Performed: Result";
                                                        rowDataAdditional.startDate = rowData.startDate;
                                                        rowDataAdditional.endDate = rowData.endDate;

                                                        sb = new StringBuilder();
                                                        sb.Append(cd.displayName);

                                                        sbV = new StringBuilder();
                                                        if (!string.IsNullOrEmpty(cd.valueSet))
                                                            sbV.Append(cd.valueSet);

                                                        rowDataAdditional.value = sb.ToString();
                                                        rowDataAdditional.valueSet = sbV.ToString();

                                                        ValneVo.Add(ref additionalRowDataList, rowDataAdditional);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // get result from value
                                if (NORMETOArray.NotNullOrEmpty(obs.value))
                                {
                                    // Unlike the nested loop, this one does not check nullFlavor
                                    // and stops at the first CD with a display name. The study's
                                    // own value therefore adds at most one result row, placed
                                    // after all the nested ones.
                                    for (int i = 0; i < obs.value.Length; i++)
                                    {
                                        ANY anyToCheck = obs.value[i];

                                        if (!(anyToCheck is CD))
                                            continue;

                                        CD cd = (CD)anyToCheck;
                                        if (string.IsNullOrEmpty(cd.displayName))
                                            continue;

                                        {
                                            RowData rowDataAdditional = new RowData();
                                            rowDataAdditional.dataElement = "Diagnostic Study, Performed: Result";
                                            rowDataAdditional.startDate = rowData.startDate;
                                            rowDataAdditional.endDate = rowData.endDate;

                                            sb = new StringBuilder();
                                            sb.Append(cd.displayName);

                                            sbV = new StringBuilder();
                                            if (!string.IsNullOrEmpty(cd.valueSet))
                                                sbV.Append(cd.valueSet);

                                            rowDataAdditional.value = sb.ToString();
                                            rowDataAdditional.valueSet = sbV.ToString();

                                            ValneVo.Add(ref additionalRowDataList, rowDataAdditional);
                                        }
                                        // The break sits outside the block, so the scan ends as
                                        // soon as one qualifying CD has been turned into a row.
                                        break;
                                    }
                                }
                            }
                            // ------- END of [------- COMPONENTS]
                        }
                        else if (entryWrap.entry.Item is POCD_MT000040Procedure)
                        {
                            // Procedures need no template match: every procedure entry that
                            // reaches here yields a "Procedure, Performed" row, even one with no
                            // dates or code.
                            POCD_MT000040Procedure proc = (POCD_MT000040Procedure)entryWrap.entry.Item;

                            rowData.dataElement = "Procedure, Performed";

                            // grab start / end dates
                            if (proc.effectiveTime != null && NORMETOArray.NotNullOrEmpty(proc.effectiveTime.ItemsElementName) && NORMETOArray.NotNullOrEmpty(proc.effectiveTime.Items)
                                && NORMETOArray.getLength(proc.effectiveTime.ItemsElementName, false).Equals(NORMETOArray.getLength(proc.effectiveTime.Items, false)))
                            {
                                // Same parallel-array read of low and high bounds as for
                                // observations. The last non-empty value of each kind wins.
                                for (int i = 0; i < proc.effectiveTime.Items.Length; i++)
                                {
                                    ItemsChoiceType2 itemsEToCheck = proc.effectiveTime.ItemsElementName[i];
                                    QTY qtyToCheck = proc.effectiveTime.Items[i];

                                    if (!(qtyToCheck is IVXB_TS))
                                        continue;

                                    IVXB_TS ivxb_ts = (IVXB_TS)qtyToCheck;
                                    if (string.IsNullOrEmpty(ivxb_ts.value))
                                        continue;

                                    string ivxb_ts_date_str = ivxb_ts.value;
                                    DateTime? ivxb_ts_date = DateTimeHelpers.Parse(ivxb_ts_date_str, parentCcdWrap.BodyEffectiveTimeLongDateFormat);
                                    if (itemsEToCheck.Equals(ItemsChoiceType2.low))
                                    {
                                        rowData.startDate = ivxb_ts_date;
                                    }
                                    else if (itemsEToCheck.Equals(ItemsChoiceType2.high))
                                    {
                                        rowData.endDate = ivxb_ts_date;
                                    }
                                }
                            }


                            // get code
                            if (proc.code != null && !string.IsNullOrEmpty(proc.code.displayName))
                            {
                                // Without a display name on proc.code, the row is kept with only
                                // its label, dates and measures.
                                rowData.value = proc.code.displayName;

                                if (!string.IsNullOrEmpty(proc.code.valueSet))
                                    rowData.valueSet = proc.code.valueSet;
                            }
                        }
                        else if (entryWrap.entry.Item is POCD_MT000040Act)
                        {
                            // For acts, the template ids pick both the label and the place the
                            // value comes from, in the same way as for observations.
                            POCD_MT000040Act act = (POCD_MT000040Act)entryWrap.entry.Item;
                            List<string> tempIds = ccdWrapper.getTemplateIdRootStrList(act.templateId);

                            // An act with no template ids is dropped before any labelling is
                            // tried.
                            if (!ValneVo.NotNullOrEmpty(tempIds))
                                continue;   // no templates...

                            // The first match wins. Diagnosis and intervention-performed each need
                            // both ids of their pair; every other label needs a single id.
                            if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.22.4.3") && ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.137"))
                                rowData.dataElement = "Diagnosis, Active";
                            else if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.22.4.12") && ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.32"))
                                rowData.dataElement = "Intervention, Performed";
                            else if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.31"))
                                rowData.dataElement = "Intervention, Order";
                            else if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.4"))
                                rowData.dataElement = "Communication from Provider to Provider";
                            else if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.133"))
                                rowData.dataElement = "Encounter, Performed";
                            else
                                continue;   // don't need any other sections


                            // grab start / end dates
                            if (act.effectiveTime != null && NORMETOArray.NotNullOrEmpty(act.effectiveTime.ItemsElementName) && NORMETOArray.NotNullOrEmpty(act.effectiveTime.Items)
                                && NORMETOArray.getLength(act.effectiveTime.ItemsElementName, false).Equals(NORMETOArray.getLength(act.effectiveTime.Items, false)))
                            {
                                // These dates come from the act itself. For encounter acts they
                                // can be overwritten below by the nested encounter's own dates.
                                for (int i = 0; i < act.effectiveTime.Items.Length; i++)
                                {
                                    ItemsChoiceType2 itemsEToCheck = act.effectiveTime.ItemsElementName[i];
                                    QTY qtyToCheck = act.effectiveTime.Items[i];

                                    if (!(qtyToCheck is IVXB_TS))
                                        continue;

                                    IVXB_TS ivxb_ts = (IVXB_TS)qtyToCheck;
                                    if (string.IsNullOrEmpty(ivxb_ts.value))
                                        continue;

                                    string ivxb_ts_date_str = ivxb_ts.value;
                                    DateTime? ivxb_ts_date = DateTimeHelpers.Parse(ivxb_ts_date_str, parentCcdWrap.BodyEffectiveTimeLongDateFormat);
                                    if (itemsEToCheck.Equals(ItemsChoiceType2.low))
                                    {
                                        rowData.startDate = ivxb_ts_date;
                                    }
                                    else if (itemsEToCheck.Equals(ItemsChoiceType2.high))
                                    {
                                        rowData.endDate = ivxb_ts_date;
                                    }
                                }
                            }



                            // Diagnosis acts look into nested problem observations and encounter
                            // acts look into nested encounters. Intervention, order and
                            // communication acts fall to the last branch and use the act's own
                            // code.
                            if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.22.4.3") && ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.137"))
                            {
                                // diagnosis..grab code from problem observation
                                if (NORMETOArray.NotNullOrEmpty(act.entryRelationship))
                                {
                                    // Every nested observation carrying both .22.4.4 and .24.3.135
                                    // is examined, and the outer loop has no break. A later
                                    // matching observation therefore overwrites the value set by
                                    // an earlier one. Example: two matching observations with CDs
                                    // "A" and "B" leave value "B".
                                    for (int i = 0; i < act.entryRelationship.Length; i++)
                                    {
                                        POCD_MT000040EntryRelationship entryRel = act.entryRelationship[i];
                                        if (entryRel.Item != null && entryRel.Item is POCD_MT000040Observation)
                                        {
                                            POCD_MT000040Observation entryRelObs = (POCD_MT000040Observation)entryRel.Item;
                                            List<string> entryRelObsTempIds = ccdWrapper.getTemplateIdRootStrList(entryRelObs.templateId);

                                            if (ValneVo.Contains(entryRelObsTempIds, "2.16.840.1.113883.10.20.22.4.4") && ValneVo.Contains(entryRelObsTempIds, "2.16.840.1.113883.10.20.24.3.135"))
                                            {
                                                // diagnosis..grab code from problem observation
                                                if (NORMETOArray.NotNullOrEmpty(entryRelObs.value))
                                                {
                                                    // Within one problem observation, only the first CD
                                                    // with a display name counts.
                                                    for (int j=0; j < entryRelObs.value.Length; j++)
                                                    {
                                                        ANY anyToCheck = entryRelObs.value[j];

                                                        if (!(anyToCheck is CD))
                                                            continue;

                                                        CD cd = (CD)anyToCheck;
                                                        if (string.IsNullOrEmpty(cd.displayName))
                                                            continue;

                                                        rowData.value = cd.displayName;

                                                        if (!string.IsNullOrEmpty(cd.valueSet))
                                                            rowData.valueSet = cd.valueSet;

                                                        // This break leaves only the inner loop over values;
                                                        // the scan of entryRelationship continues.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (ValneVo.Contains(tempIds, "2.16.840.1.113883.10.20.24.3.133"))
                            {
                                // encounter...grab dates and code from the encounter
                                if (NORMETOArray.NotNullOrEmpty(act.entryRelationship))
                                {
                                    // Each nested encounter overwrites what came before, whether
                                    // from the act or from an earlier encounter, but only for the
                                    // fields it supplies. A later encounter with no high bound
                                    // leaves the earlier endDate in place.
                                    for (int i = 0; i < act.entryRelationship.Length; i++)
                                    {
                                        POCD_MT000040EntryRelationship entryRel = act.entryRelationship[i];
                                        if (entryRel.Item != null && entryRel.Item is POCD_MT000040Encounter)
                                        {
                                            POCD_MT000040Encounter entryRelEnc = (POCD_MT000040Encounter)entryRel.Item;

                                            if (entryRelEnc.effectiveTime != null && NORMETOArray.NotNullOrEmpty(entryRelEnc.effectiveTime.ItemsElementName) && NORMETOArray.NotNullOrEmpty(entryRelEnc.effectiveTime.Items)
                                                && NORMETOArray.getLength(entryRelEnc.effectiveTime.ItemsElementName, false).Equals(NORMETOArray.getLength(entryRelEnc.effectiveTime.Items, false)))
                                            {
                                                // The same low/high read as above, applied to the
                                                // nested encounter's effectiveTime.
                                                for (int j = 0; j < entryRelEnc.effectiveTime.Items.Length; j++)
                                                {
                                                    ItemsChoiceType2 itemsEToCheck = entryRelEnc.effectiveTime.ItemsElementName[j];
                                                    QTY qtyToCheck = entryRelEnc.effectiveTime.Items[j];

                                                    if (!(qtyToCheck is IVXB_TS))
                                                        continue;

                                                    IVXB_TS ivxb_ts = (IVXB_TS)qtyToCheck;
                                                    if (string.IsNullOrEmpty(ivxb_ts.value))
                                                        continue;

                                                    string ivxb_ts_date_str = ivxb_ts.value;
                                                    DateTime? ivxb_ts_date = DateTimeHelpers.Parse(ivxb_ts_date_str, parentCcdWrap.BodyEffectiveTimeLongDateFormat);
                                                    if (itemsEToCheck.Equals(ItemsChoiceType2.low))
                                                    {
                                                        rowData.startDate = ivxb_ts_date;
                                                    }
                                                    else if (itemsEToCheck.Equals(ItemsChoiceType2.high))
                                                    {
                                                        rowData.endDate = ivxb_ts_date;
                                                    }
                                                }
                                            }

                                            // An encounter without a displayable code keeps any
                                            // value set by an earlier encounter.
                                            if (entryRelEnc.code != null && !string.IsNullOrEmpty(entryRelEnc.code.displayName))
                                            {
                                                rowData.value = entryRelEnc.code.displayName;

                                                if (!string.IsNullOrEmpty(entryRelEnc.code.valueSet))
                                                    rowData.valueSet = entryRelEnc.code.valueSet;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // get code directly from act
                                if (act.code != null && !string.IsNullOrEmpty(act.code.displayName))
                                {
                                    // If the act's code has no display name, the row keeps its
                                    // label and dates with no value.
                                    rowData.value = act.code.displayName;

                                    if (!string.IsNullOrEmpty(act.code.valueSet))
                                        rowData.valueSet = act.code.valueSet;
                                }
                            }
                        }
                        else if (entryWrap.entry.Item is POCD_MT000040SubstanceAdministration)
                        {
                            // Substance administrations are kept without any template check; only
                            // the label and the value source differ from the other types.
                            POCD_MT000040SubstanceAdministration subAdmin = (POCD_MT000040SubstanceAdministration)entryWrap.entry.Item;

                            sb = new StringBuilder();
                            sb.Append("Medication, ");
                            // Only the RQO mood gives "Medication, Ordered"; every other mood, as
                            // compared by Object.Equals, is labelled "Medication, Active".
                            if (Object.Equals(subAdmin.moodCode, x_DocumentSubstanceMood.RQO))
                                sb.Append("Ordered");
                            else
                                sb.Append("Active");

                            rowData.dataElement = sb.ToString();


                            // start/end dates
                            if (NORMETOArray.NotNullOrEmpty(subAdmin.effectiveTime))
                            {
                                // effectiveTime is an array here, and only IVL_TS intervals are
                                // read. Example: [IVL_TS with no items, IVL_TS with low, IVL_TS
                                // with high] skips the first, takes the start date from the second
                                // and stops there. The third is never read, so endDate stays
                                // unset.
                                for (int i = 0; i < subAdmin.effectiveTime.Length; i++)
                                {
                                    SXCM_TS sxcm_ts = subAdmin.effectiveTime[i];

                                    if (!(sxcm_ts is IVL_TS))
                                        continue;

                                    IVL_TS ivl_ts = (IVL_TS)sxcm_ts;
                                    // Set by a non-empty low or high text even when Parse yields
                                    // null. It marks that bounds were present, not that they
                                    // parsed.
                                    bool foundRangeDate = false;

                                    if (NORMETOArray.NotNullOrEmpty(ivl_ts.ItemsElementName) && NORMETOArray.NotNullOrEmpty(ivl_ts.Items)
                                        && NORMETOArray.getLength(ivl_ts.ItemsElementName, false).Equals(NORMETOArray.getLength(ivl_ts.Items, false)))
                                    {
                                        // Within one interval, both bounds are read before the
                                        // outer loop decides whether to stop.
                                        for (int j = 0; j < ivl_ts.Items.Length; j++)
                                        {
                                            ItemsChoiceType2 itemsEToCheck = ivl_ts.ItemsElementName[j];
                                            QTY qtyToCheck = ivl_ts.Items[j];

                                            if (!(qtyToCheck is IVXB_TS))
                                                continue;

                                            IVXB_TS ivxb_ts = (IVXB_TS)qtyToCheck;
                                            if (string.IsNullOrEmpty(ivxb_ts.value))
                                                continue;

                                            string ivxb_ts_date_str = ivxb_ts.value;
                                            DateTime? ivxb_ts_date = DateTimeHelpers.Parse(ivxb_ts_date_str, parentCcdWrap.BodyEffectiveTimeLongDateFormat);
                                            if (itemsEToCheck.Equals(ItemsChoiceType2.low))
                                            {
                                                foundRangeDate = true;
                                                rowData.startDate = ivxb_ts_date;
                                            }
                                            else if (itemsEToCheck.Equals(ItemsChoiceType2.high))
                                            {
                                                foundRangeDate = true;
                                                rowData.endDate = ivxb_ts_date;
                                            }
                                        }
                                    }

                                    if (foundRangeDate)
                                        break;
                                }
                            }

                            // (section 1.8.4.1.1 Medications template)
                            //  for medications...the rxNorm code belongs in:
                            //  substanceAdministraton->Consumable->manufacturedProduct->manufacturedMaterial

                            if (subAdmin.consumable != null && subAdmin.consumable.manufacturedProduct != null && subAdmin.consumable.manufacturedProduct.Item != null
                                && subAdmin.consumable.manufacturedProduct.Item is POCD_MT000040Material)
                            {
                                // If the product's Item is not a Material, or its code has no
                                // display name, the medication row is kept with no value.
                                POCD_MT000040Material material = (POCD_MT000040Material)subAdmin.consumable.manufacturedProduct.Item;

                                if (material.code != null && !string.IsNullOrEmpty(material.code.displayName))
                                {
                                    rowData.value = material.code.displayName;

                                    if (!string.IsNullOrEmpty(material.code.valueSet))
                                        rowData.valueSet = material.code.valueSet;
                                }
                            }
                        }


                        // measures
                        rowData.measures = entryWrap.getMeasureString();



                        // add to list
                        rowDataList.Add(rowData);
                        // The parent row is added before its result rows, so each block of results
                        // follows the row it belongs to. Only the parent row gets the measures
                        // string; result rows leave measures at its default.
                        ValneVo.AddRange(ref rowDataList, additionalRowDataList);
                    }
                }

                return rowDataList;
            }


            #region Entries
            
            /// <summary>
            /// Returns without storing anything if the calculator, its standard collection or that
            /// collection's list is missing, and generateEntries then does not run. The field is
            /// assigned before generateEntries because that method reads this.cqmCalc, not the
            /// argument.
            /// </summary>
            public virtual void init(Calculator_ValvaRel cqmCalc)
            {
                if (cqmCalc == null || cqmCalc.cqmStandardColl == null || !ValneVo.NotNullOrEmpty(cqmCalc.cqmStandardColl.list))
                    return;

                this.cqmCalc = cqmCalc;
                this.generateEntries();
            }

            protected virtual void generateEntries()
            {
                // The same guard as in init, so a direct call with cqmCalc unset or empty returns
                // before touching the section.
                if (cqmCalc == null || cqmCalc.cqmStandardColl == null || !ValneVo.NotNullOrEmpty(cqmCalc.cqmStandardColl.list))
                    return;

                // ok, let's go through the calculations...got to find all MATCHING datatypes...
                List<POCD_MT000040Entry> entryList = null;

                // Standards are walked in list order and each standard's wrappers in
                // dataWrapListDataTypeIdSorted order. generateEntry receives entryList by ref, so
                // the list is built up across all standards and can still be null when nothing is
                // produced.
                foreach (CqmStandard cqmStandard in cqmCalc.cqmStandardColl.list)
                {
                    foreach (DataWrapper dataTypeDataWrap in cqmStandard.dataWrapListDataTypeIdSorted)
                    {
                        generateEntry(cqmStandard, dataTypeDataWrap, ref entryList);
                    }
                } // END of [foreach (CqmStandard cqmStandard in cqmCalc.cqmStandardColl.list)]

                // The hook runs after every entry has been generated and before counting, so
                // whatever it adds or removes is reflected in both entryCount and the list given
                // to initSection.
                this.generateEntries_post_generateEntry(ref entryList);

                entryCount = ValneVo.getCount(entryList);
                // initSection receives the final list after the hook and the count have been
                // applied.
                this.initSection(entryList, null, null, false);
            }


            /// <summary>
            /// Empty by default. An override can replace or edit the list through the ref parameter
            /// before it is counted and handed to initSection.
            /// </summary>
            protected virtual void generateEntries_post_generateEntry(ref List<POCD_MT000040Entry> entryList)
            {
            }
            
            /// <summary>
            /// Wraps one entry and adds the wrapper to a collection chosen by the standard. Nothing
            /// happens when an argument is null or dataWrap has no logic matches. A standard that
            /// is neither MeaningfulUse nor AHRQ_2011_12 also produces no wrapper.
            /// </summary>
            protected virtual void addEntryWrapperForEntry(CqmStandard cqmStandard, DataWrapper dataWrap, POCD_MT000040Entry entry)
            {
                if (cqmStandard == null || dataWrap == null || entry == null || !ValneVo.NotNullOrEmpty(dataWrap.logicMatchingWrapList))
                    return;

                EntryWrapper entryWrap = null;

                #region pre-filtering
                // Holds the parent measure specs of the matching conditions, kept sorted by
                // CompareMeasureType so the later search can pull every spec of one type.
                List<ClinicalQualityMeasureSpec> cqmMeasureListForEntry = null;
                

                // on any QDM calculations (for BOTH "eCQM" and "CQM" standards)...
                //      skip any "include all" conditions and build the list of measures getting the data...
                if (cqmStandard.stand.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse))
                {
                    List<EnumTypes_CQM.MeasureType> measureTypes = null;

                    // Only DataCondition conditions count, and those with includeAll set true are
                    // skipped. If every condition is skipped, measureTypes stays null, neither
                    // branch below runs and the entry gets no wrapper.
                    foreach (LogicMatchingWrapper logicMatchingWrap in dataWrap.logicMatchingWrapList)
                    {
                        if (logicMatchingWrap.condition == null || !(logicMatchingWrap.condition is DataCondition))
                            continue;

                        DataCondition dataCond = (DataCondition)logicMatchingWrap.condition;

                        // includeAll is nullable, so a null value counts the same as false and the
                        // condition is kept.
                        if (dataCond.includeAll != null && dataCond.includeAll == true)
                            continue;

                        ClinicalQualityMeasureSpec parentMeasInfo = dataCond.getParentMeasureSettings();

                        ValneVo.InsertIntoSortedList(ref cqmMeasureListForEntry, parentMeasInfo, ClinicalQualityMeasureSpec.CompareMeasureType());

                        // eCQM
                        ValneVo.AddValue(ref measureTypes, parentMeasInfo.measureType.Value);
                    }


                    // Used only as a search key: just its measureType is set, and
                    // CompareMeasureType matches on that field.
                    ClinicalQualityMeasureSpec measInfoSearch = new ClinicalQualityMeasureSpec();
                    List<ClinicalQualityMeasureSpec> measInfosForEntry = null;
                    //
                    // EQUAL DATA non-include-all for this data
                    if (ValneVo.Contains(measureTypes, EnumTypes_CQM.MeasureType.Cqm))
                    {
                        measInfoSearch.measureType = EnumTypes_CQM.MeasureType.Cqm;
                        //
                        measInfosForEntry = ValneVo.SearchList_GetAllMatching(measInfoSearch, cqmMeasureListForEntry, ClinicalQualityMeasureSpec.CompareMeasureType());
                        //
                        entryWrap = new EntryWrapper(this.cqmDataEntryWrapColl, measInfosForEntry, entry, dataWrap);
                        // The wrapper is given its owning collection and is also added to that
                        // collection's entryWrapList.
                        ValneVo.Add(ref this.cqmDataEntryWrapColl.entryWrapList, entryWrap);
                    }
                    //
                    // EQUIVALENT DATA non-include-all for this data
                    else if (ValneVo.Contains(measureTypes, EnumTypes_CQM.MeasureType.eCqm))
                    {
                        // Reached only when no kept condition came from a Cqm measure.
                        measInfoSearch.measureType = EnumTypes_CQM.MeasureType.eCqm;
                        //
                        measInfosForEntry = ValneVo.SearchList_GetAllMatching(measInfoSearch, cqmMeasureListForEntry, ClinicalQualityMeasureSpec.CompareMeasureType());
                        //
                        entryWrap = new EntryWrapper(this.eCqmDataEntryWrapColl, measInfosForEntry, entry, dataWrap);
                        ValneVo.Add(ref this.eCqmDataEntryWrapColl.entryWrapList, entryWrap);
                    }
                }
                //
                // AOA-Registry Stand
                else if (cqmStandard.stand.Equals(EnumTypes_CQM.CqmStandard.AHRQ_2011_12))
                {
                    // dont need any measures for this standard for filtering...
                    entryWrap = new EntryWrapper(this.aoaRegistryDataEntryWrapColl, null, entry, dataWrap);
                    // No measure list is passed and includeAll is not consulted, so any entry with
                    // at least one logic match under this standard is wrapped.
                    ValneVo.Add(ref this.aoaRegistryDataEntryWrapColl.entryWrapList, entryWrap);
                }

                #endregion // prefiltering

            }
            #endregion  // Entries

        } // END of [ccd_patientDataSection]
        

        #endregion // ccd-patientDataSection
    }
}
