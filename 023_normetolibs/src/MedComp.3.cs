/*
 * Turns the field values stored in a MedComp's XML into clinical record lists: problems,
 * medications, allergies, vital signs, decision-aid education text and care-plan instructions.
 * Each getter reads fields by fid through CNIcomponent.getStrFromXML or getValue, matches stored
 * codes or text against SelectableItem option lists, and stamps items with startDateTime, so that
 * must have a value before most of these are called. Most getters also return an audit-log
 * AddWrapper through an out parameter, which is left null when nothing was found. getMedRecDrugs
 * caches its list and wrapper in fields, so later calls, including getMedRecDrugSummary, share the
 * same BasicOrder objects. getMedRecDecisionAids fills a caller-owned results cache so repeated
 * lookups can be reused.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Text;
using normeto.opti.allscript;
using normeto.opti.utilities;
using static normeto.libs.IxdeLor;
using normeto.opti.aims;
using NHapi.Model.V23.Datatype;
namespace normeto.libs
{
    public partial class MedComp : NORMETOObject, I_ObjectReflection
    {
        /// <summary>
        /// Get the problemlist of the Mcs comp
        /// </summary>
        public List<MedRecProblem> getMedRecProblems(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<MedRecProblem> mrpList = new List<MedRecProblem>();
            // The problem grid is stored as one serialized table under the FID_PROBLEM_GRID field.
            // A null or empty value returns the empty list at once, with a null wrapper, so
            // callers get an empty list here rather than null.
            string strProblems = CNIcomponent.getStrFromXML(this.xml, FID_PROBLEM_GRID + "");
            if (strProblems == null || strProblems == "") return mrpList;

            DataTable problemTable = new DataTable();
            // loadDataTable fills problemTable from the stored text. Rows are then handled one at
            // a time, and a row can yield several problems when it has no code.
            Utilities.loadDataTable(strProblems, ref problemTable, false);
            if (EvvoNixTable.NotNullOrEmpty(problemTable))
            {
                foreach (DataRow dr in problemTable.Rows)
                {
                    // Adding the Problem column when it is absent keeps dr["Problem"] below from
                    // throwing for tables saved without it. After the first row the check does
                    // nothing.
                    if (!problemTable.Columns.Contains("Problem")) problemTable.Columns.Add("Problem");
                    string code = EvvoNixRow.getStringValueForColumn(dr, "Code");
                    string problem = dr["Problem"].ToString();
                    // A code found in the code-sorted problem option list replaces the stored
                    // Problem text with that option's Text, so the list's wording wins over what
                    // was saved.
                    SelectableItem diagSelectableSearchItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem(code, null),
                        SelectableItem.getProblemlistoptionsCodeSortedList(), SelectableItem.CompareCode());
                    if (diagSelectableSearchItem != null) problem = diagSelectableSearchItem.Text;
                    string problemType = EvvoNixRow.getStringValueForColumn(dr, "Type");
                    // Type and Status codes are looked up the same way. A miss leaves the item
                    // null, and it is passed on as it is.
                    SelectableItem problemTypeItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(problemType, null),
                        SelectableItem.getProblemTypeCodeSortedList(), SelectableItem.CompareCode());
                    string primaryDiagnosis = EvvoNixRow.getStringValueForColumn(dr, "Primary");
                    string status = EvvoNixRow.getStringValueForColumn(dr, "Status");
                    SelectableItem statusSelectableSearchItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem(status, null),
                        SelectableItem.getProblemStatusCodeSortedList(), SelectableItem.CompareCode());
                    string codeSystem = EvvoNixRow.getStringValueForColumn(dr, "CodeSystem");
                    SelectableItem diag = new SelectableItem(code, problem, codeSystem);
                    bool isCodingSchemaName = false;
                    // diag was built with the raw stored CodeSystem value. It is only overwritten
                    // when getCodeSystemForCodeSystemName reports that the value was a known
                    // schema name, and then the mapped system is used.
                    codeSystem = Code.getCodeSystemForCodeSystemName(codeSystem, out isCodingSchemaName);
                    if(isCodingSchemaName)
                    {
                        diag.CodingSystem = codeSystem;
                    }
                    string strDate = EvvoNixRow.getStringValueForColumn(dr, "StartDate");
                    // Dates are parsed with the pattern MM/dd/yyyy h:mm tt. When Parse gives null,
                    // mrp.startDate keeps its default and endDate is set to null.
                    DateTime? startDate = DateTimeHelpers.Parse(strDate, "MM/dd/yyyy h:mm tt");
                    string strEndDate = EvvoNixRow.getStringValueForColumn(dr, "EndDate");
                    DateTime? endDate = DateTimeHelpers.Parse(strEndDate, "MM/dd/yyyy h:mm tt");
                    MedRecProblem mrpOld = null;
                    // The row may carry a serialized MedRecProblem from an earlier save. Any
                    // failure to read it is swallowed so the row still loads, only without
                    // carried-over translation codes.
                    try
                    {
                        string xml = EvvoNixRow.getStringValueForColumn(dr, "MedRecProblem");
                        mrpOld = NORMETOAdmin.Deserialize<MedRecProblem>(xml, true);
                    }
                    catch (Exception) { }
                    // Coded rows become one problem each. Rows without a code fall to the else
                    // branch, which matches the Problem text against option lists instead.
                    if (!String.IsNullOrEmpty(code))
                    {
                        // The problem is tied to FID_PROBLEM_GRID and this visit's startDateTime,
                        // whose Value throws when it is null, and is marked with the RALNEDOR
                        // import type.
                        MedRecProblem mrp = new MedRecProblem(this.startDateTime.Value, MedComp.FID_PROBLEM_GRID, diag, statusSelectableSearchItem, MedRecProblem.importDiagType.RALNEDOR);
                        mrp.medRecDate = this.startDateTime;
                        mrp.type = problemTypeItem;
                        if(startDate.HasValue) mrp.startDate = startDate.Value;
                        mrp.endDate = endDate;
                        // Primary counts only when the cell reads "true" or "primary" in any
                        // letter case. Values such as "yes" or "1" give false.
                        mrp.primaryDiagnosis = !String.IsNullOrEmpty(primaryDiagnosis) && (primaryDiagnosis.Equals("true", StringComparison.InvariantCultureIgnoreCase) || primaryDiagnosis.Equals("primary", StringComparison.InvariantCultureIgnoreCase));
                        if (mrpOld != null) mrp.TranslationCodeList = mrpOld.TranslationCodeList;
                        // Contains relies on MedRecProblem equality, so a row equal to one already
                        // added adds nothing.
                        if (!mrpList.Contains(mrp)) mrpList.Add(mrp);
                    }
                    else
                    {
                        // The Problem text is split by Utilities.toArray and each piece is matched
                        // on its own, so one uncoded row can produce several problems.
                        String[] sa = Utilities.toArray(problem);
                        foreach (String s in sa)
                        {
                            try
                            {

                                SelectableItem p = null;

                                SelectableObject[] list;
                                list = SelectableItem.problemlistoptions;
                                // Each piece is looked up first in problemlistoptions, then in
                                // functionalstatus. A piece found in neither is skipped by
                                // continue, and p is taken from whichever list matched, so index
                                // refers to that list.
                                int index = SelectableObject.getIndex(list, s);
                                if (index < 0)
                                {
                                    list = SelectableItem.functionalstatus;
                                    index = SelectableObject.getIndex(list, s);
                                    if (index < 0)
                                    {
                                        continue;
                                    }
                                    else
                                        p = SelectableItem.functionalstatus[index];
                                }
                                else
                                    p = SelectableItem.problemlistoptions[index];
                                // Status falls back to the problemStatus entry whose data is
                                // "Active" when the column is missing or its text has no match.
                                // Type falls back the same way to the "Problem" entry below.
                                int ps = -1;
                                if (problemTable.Columns.Contains("Status"))
                                {
                                    list = SelectableItem.problemStatus;
                                    ps = SelectableObject.getIndex(list, dr["Status"].ToString());
                                }
                                if (ps < 0)
                                {
                                    list = SelectableItem.problemStatus;
                                    ps = SelectableObject.getIndexFromData(list, "Active");
                                }
                                int pt = -1;
                                if (problemTable.Columns.Contains("Type"))
                                {
                                    list = SelectableItem.problemType;
                                    pt = SelectableObject.getIndex(list, dr["Type"].ToString());
                                }
                                if (pt < 0)
                                {
                                    list = SelectableItem.problemType;
                                    pt = SelectableObject.getIndexFromData(list, "Problem");
                                }
                                // Unlike the coded branch, status and type here come from the
                                // static problemStatus and problemType arrays by index, not from
                                // the sorted code lookups.
                                SelectableItem ss = SelectableItem.problemStatus[ps];
                                MedRecProblem mrp = new MedRecProblem(this.startDateTime.Value, MedComp.FID_PROBLEM_GRID, p, ss, MedRecProblem.importDiagType.RALNEDOR);
                                mrp.medRecDate = this.startDateTime;
                                if (startDate.HasValue)  mrp.startDate = startDate.Value;
                                mrp.endDate = endDate;
                                mrp.type = SelectableItem.problemType[pt];
                                // In this branch any non-empty Primary cell marks the problem
                                // primary. This is a looser rule than the true/primary check used
                                // for coded rows.
                                if (problemTable.Columns.Contains("Primary")) if (!String.IsNullOrEmpty(dr["Primary"].ToString())) mrp.primaryDiagnosis = true;
                                if (mrpOld != null) mrp.TranslationCodeList = mrpOld.TranslationCodeList;
                                if (!mrpList.Contains(mrp))  mrpList.Add(mrp);
                            }
                            catch (ArgumentException)
                            {
                                // An ArgumentException skips only the current piece. For the
                                // GarteLix source type the user also sees a message box about
                                // changed grid columns.
                                if (RensaFen.getAppInfo().AppSourceType == RensaFen.ApplicationSourceType.GarteLix)
                                    Logger.MessageBoxShow("Old Data May not show properly since the ProblemGridView columns have changed.");
                            }
                        }
                    }
                }
            }
            // The audit wrapper is built only when at least one problem was found, and it is
            // tagged with the ProblemList sub data type.
            if (ValneVo.NotNullOrEmpty(mrpList))
            {
                AuditLog_RecordAction la = new AuditLog_RecordAction(acctid, null, false, null, this.startDateTime,
                    "mcs", 0, NORMETOAdmin.DataType.MedComp);
                la.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.ProblemList };
                la.description = "Problem";
                alAddWrap = new AuditLog_RecordAction.AddWrapper(la);
            }
            return mrpList;
        }

        public List<BasicOrder> getMedRecDrugs(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The first call fills this.drugs and this.alAddWrapDrugs, and every later call
            // returns that same list and wrapper, so edits to the returned orders are seen by all
            // callers. An empty but non-null list is cached too, and then the wrapper stays null.
            alAddWrap = null;
            if(this.drugs != null)
            {
                alAddWrap = this.alAddWrapDrugs;
                return this.drugs; //we've already parsed this MedComp's records, reuse the list so references stay in Sync
            }
            this.alAddWrapDrugs = null;
            bool gotFromEPrescribe = false;
            // Orders saved under drugMedXML are a serialized List<BasicOrder>. Each deserialized
            // order is given this component's empid as its provider, and a non-empty result marks
            // the Prescription source for the audit entry.
            string str = CNIcomponent.getStrFromXML(this.xml,drugMedXML);
            if (str != null && !string.Empty.Equals(str))
            {
                 
                drugs = NORMETOAdmin.Deserialize<List<BasicOrder>>(str, true);
                gotFromEPrescribe = ValneVo.NotNullOrEmpty(drugs);
                if(drugs != null)
                {
                    foreach(BasicOrder bo in drugs)
                        bo.ProviderEmpID = empid;
                }
            }
            // Up to four free-text medication slots follow, five fids apart starting at 43. Slot i
            // uses fid 43+5i for the drug text, +1 for the sig, +2 for wq, and the drug fid plus
            // "s" for status; for i = 2 that is 53, 54, 55 and "53s".
            int med_fid = 43;

            if (drugs == null)
                drugs = new List<BasicOrder>();

            bool gotFromMedRec = false;
            for (int i = 0; i < 4; i++)
            {
                string rx = CNIcomponent.getStrFromXML(this.xml, (med_fid + i * 5) + "");
                // A slot counts only when its drug text is non-empty. The sig, wq and status
                // values may be empty and are passed on as they were read.
                if (rx != null && rx != "") { 
                {
                    string sig = CNIcomponent.getStrFromXML(this.xml, (med_fid + 1 + i * 5) + "");
                    string wq = CNIcomponent.getStrFromXML(this.xml, (med_fid + 2 + i * 5) + "");
                    string status = CNIcomponent.getStrFromXML(this.xml, (med_fid + i * 5) + "s");
                    // Slot orders use startDateTime as their date and this component's empid as
                    // provider. They are appended after any deserialized orders, so the cached
                    // list holds both sources.
                    BasicOrder bo = orderWrapper.createBasicOrder(rx, sig, wq,this.startDateTime.Value);
                    bo.Status = status;
                    bo.ProviderEmpID = this.empid;
                    drugs.Add(bo);
                    gotFromMedRec = true;
                }
            }
            }
            if (drugs == null)
                drugs = new List<BasicOrder>();
            // Sub data types record where the orders came from: Prescription for the deserialized
            // list, Medications for the field slots, or both.
            if (ValneVo.NotNullOrEmpty(drugs))
            {
                List<NORMETOAdmin.SubDataType> subs = null;
                if (gotFromEPrescribe) ValneVo.Add<NORMETOAdmin.SubDataType>(ref subs, NORMETOAdmin.SubDataType.Prescription);
                if (gotFromMedRec) ValneVo.Add<NORMETOAdmin.SubDataType>(ref subs, NORMETOAdmin.SubDataType.Medications);
                // The wrapper is created only when audit logging is enabled. With logging off, the
                // out value and the cached wrapper stay null even when drugs exist.
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction la = new AuditLog_RecordAction(acctid, null, false, null, this.startDateTime,
                    "mcs", 0, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataActionType.None);
                    la.subDataTypeList = subs;
                    alAddWrapDrugs = alAddWrap = new AuditLog_RecordAction.AddWrapper(la);
                }
            }
            return drugs;
        }

        public String getMedRecDrugSummary(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Goes through getMedRecDrugs, so it shares that method's cached list and wrapper.
            // Each order's ToString becomes one line, and when there are no drugs the result is an
            // empty string.
            List<BasicOrder> medRecDrugList = getMedRecDrugs(out alAddWrap);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < medRecDrugList.Count; i++)
                sb.AppendLine(medRecDrugList[i].ToString());
            return sb.ToString();
        }
        public List<MedRecAllergy> getMedRecAllergies()
        {
            List<MedRecAllergy> list = new List<MedRecAllergy>();
            // Allergies sit in triples of negative fids: the allergy at i, severity at i-1 and
            // reaction at i-2. i starts at -1 and steps by -3 (-1, -4, -7, ...) while it stays
            // above FID_NOTES; slots with empty allergy text are skipped, and no audit wrapper is
            // produced here.
            for (int i = -1; i > FID_NOTES; i -= 3)
            {
                string allergy = CNIcomponent.getStrFromXML(this.xml, i + "");
                if (allergy != null && allergy != "")
                {
                    string severity = CNIcomponent.getStrFromXML(this.xml, (i - 1) + "");
                    string reaction = CNIcomponent.getStrFromXML(this.xml, (i - 2) + "");
                    list.Add(new MedRecAllergy( allergy, severity, reaction));

                }
            }
            return list;
        }

        /// <summary>
        /// Get the vital signs of the Mcs comp
        /// </summary>
        public List<MedRecVitals> getMedRecVitals(out AuditLog_RecordAction.AddWrapper alAddWrap) 
        {
            // mrvList starts null. InsertIntoSortedList receives it by ref and keeps the
            // single-field vitals ordered by MedRecVitals.CompareType.
            alAddWrap = null;
            List<MedRecVitals> mrvList = null;
        
            //lets check if there is Vital Signs in the MCS
            string str = this.getValue(FID_WEIGHT);
            if (!String.IsNullOrEmpty(str))
            {
                var mrv1 = new MedRecVitals();
                mrv1.time = this.startDateTime.Value;
                // Weight is found by the data value "Weight Measured" in the vitalsign list, while
                // the other fixed fields below search the text-sorted list by display text. Each
                // fixed field is stamped with startDateTime and a fixed unit.
                mrv1.type = SelectableItem.vitalsign[SelectableItem.getIndexFromData(SelectableItem.vitalsign, "Weight Measured")];
                mrv1.value = str;
                mrv1.units = "lbs";
                ValneVo.InsertIntoSortedList(ref mrvList, mrv1, MedRecVitals.CompareType());

            }

            //ok now look for blood pressures
            str = this.getValue(FID_BLOOD_SYSTOLIC);
            if (!String.IsNullOrEmpty(str))
            {
                var mrv1 = new MedRecVitals();
                mrv1.time = this.startDateTime.Value;
                mrv1.type = ValneVo.SearchList_GetFirstMatching(new SelectableItem(null, "Systolic blood pressure"),
                    SelectableItem.getVitalsignTextSortedList(), SelectableItem.CompareText());
                mrv1.value = str;
                mrv1.units = "mmHg";
                ValneVo.InsertIntoSortedList(ref mrvList, mrv1, MedRecVitals.CompareType());
            }
            str = this.getValue(FID_BLOOD_DIASTOLIC);
            if (!String.IsNullOrEmpty(str))
            {
                var mrv1 = new MedRecVitals();
                mrv1.time = this.startDateTime.Value;
                mrv1.type = ValneVo.SearchList_GetFirstMatching(new SelectableItem(null, "Diastolic blood pressure"),
                    SelectableItem.getVitalsignTextSortedList(), SelectableItem.CompareText());
                mrv1.value = str;
                mrv1.units = "mmHg";
                ValneVo.InsertIntoSortedList(ref mrvList, mrv1, MedRecVitals.CompareType());
            }

            //now look for height
            str = this.getValue(FID_HEIGHT);
            if (!String.IsNullOrEmpty(str))
            {
                var mrv1 = new MedRecVitals();
                mrv1.time = this.startDateTime.Value;
                mrv1.type = ValneVo.SearchList_GetFirstMatching(new SelectableItem(null, "Body height"),
                    SelectableItem.getVitalsignTextSortedList(), SelectableItem.CompareText());
                mrv1.units = "inches";
                // Height is stored as feet in FID_HEIGHT and inches in FID_HEIGHT2, and it is
                // reported in inches: 5 and 10 give 5*12+10 = 70. A value that does not parse
                // counts as 0, so a bad inches field still yields the whole feet.
                int ft = 0;
                int inches = 0;
                int.TryParse(str, out ft);
                int.TryParse(this.getValue(FID_HEIGHT2), out inches);
                mrv1.value = ((ft * 12) + inches).ToString();
                ValneVo.InsertIntoSortedList(ref mrvList, mrv1, MedRecVitals.CompareType());
            }

            //and finally look for bmi
            str = this.getValue(FID_BMI);
            if (!String.IsNullOrEmpty(str))
            {
                var mrv1 = new MedRecVitals();
                mrv1.time = this.startDateTime.Value;
                mrv1.type = ValneVo.SearchList_GetFirstMatching(new SelectableItem(null, "Body Mass Index"),
                    SelectableItem.getVitalsignTextSortedList(), SelectableItem.CompareText());
                mrv1.value = str;
                mrv1.units = "BMI";
                ValneVo.InsertIntoSortedList(ref mrvList, mrv1, MedRecVitals.CompareType());
            }

            //include grid vital signs next
            List<MedRecVitals> gridMrvList = null;
            // Grid rows add vitals with their own code, unit and time. Rows missing code, value or
            // unit are skipped, and a date that Parse cannot read falls back to startDateTime.
            str = this.getValue(FID_VITAL_SIGN_GRID);
            if (!String.IsNullOrEmpty(str))
            {
                DataTable dt = new DataTable();
                Utilities.loadDataTable(str, ref dt, false);
                foreach (DataRow dr in dt.Rows)
                {
                    string cod = EvvoNixRow.getStringValueForColumn(dr, "Code");
                    string vl = EvvoNixRow.getStringValueForColumn(dr, "Value");
                    string unit = EvvoNixRow.getStringValueForColumn(dr, "Unit");
                    string dt1 = EvvoNixRow.getStringValueForColumn(dr, "Date");
                    if (String.IsNullOrEmpty(cod) || String.IsNullOrEmpty(vl) || String.IsNullOrEmpty(unit)) continue;
                    var mrv1 = new MedRecVitals();
                    mrv1.type = ValneVo.SearchList_GetFirstMatching(new SelectableItem(cod, null),
                    SelectableItem.getVitalsignCodeSortedList(), SelectableItem.CompareCode());
                    mrv1.value = vl;
                    mrv1.units = unit;
                    DateTime? dts = DateTimeHelpers.Parse(dt1, "MM/dd/yyyy h:mm tt");
                    mrv1.time = dts.HasValue? dts.Value : this.startDateTime.Value;
                    // Grid items are appended unsorted; consolidateVitalSigns puts them in type
                    // order when it merges.
                    ValneVo.Add<MedRecVitals>(ref gridMrvList, mrv1);
                }
            }
            
            //now consolidate and order based on type order
            List<MedRecVitals> newMRVList = MedComp.consolidateVitalSigns(mrvList, gridMrvList);
          
            // newMRVList is null when neither source had a value, so this method can return null,
            // and the wrapper is then left null too.
            if (ValneVo.NotNullOrEmpty(newMRVList))
            {
                AuditLog_RecordAction la = new AuditLog_RecordAction(acctid, null, false, null, this.startDateTime,
                    "mcs", 0, NORMETOAdmin.DataType.MedComp);
                la.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.VitalSigns };
                la.description = "MedComp Vital Signs";
                alAddWrap = new AuditLog_RecordAction.AddWrapper(la);
            }

            return newMRVList;
        }
        /// <summary>
        /// consolidate vitalsignlists
        /// </summary>
        public static List<MedRecVitals> consolidateVitalSigns(List<MedRecVitals> fieldMrvListTypeSorted, List<MedRecVitals> gridMrvList)
        {
            // When only one list has items, that same list object is returned, and null is
            // returned when neither has any. With both, each grid vital removes the first item of
            // the same type found by CompareType and is then inserted in type order. For example,
            // a field weight and systolic pressure merged with a grid weight leave the grid weight
            // and the field systolic.
            if (!ValneVo.NotNullOrEmpty(fieldMrvListTypeSorted) && !ValneVo.NotNullOrEmpty(gridMrvList)) return null;
            else if (ValneVo.NotNullOrEmpty(fieldMrvListTypeSorted) && !ValneVo.NotNullOrEmpty(gridMrvList)) return fieldMrvListTypeSorted;
            else if (!ValneVo.NotNullOrEmpty(fieldMrvListTypeSorted) && ValneVo.NotNullOrEmpty(gridMrvList)) return gridMrvList;
            else
            {
                List<MedRecVitals> newMrvList = ValneVo.getNewList(fieldMrvListTypeSorted);
                foreach (MedRecVitals mrv in gridMrvList)
                {
                    int? foundIndex = null;
                    MedRecVitals fieldMRV = ValneVo.SearchList_GetFirstMatching(mrv, newMrvList, MedRecVitals.CompareType(), false, out foundIndex);
                    if (fieldMRV != null && foundIndex.HasValue)
                    {
                        ValneVo.RemoveAt(newMrvList, foundIndex.Value);
                    }
                    // Because grid items are inserted into newMrvList as they are merged, a later
                    // grid item of a type already taken from the grid replaces that earlier grid
                    // item as well.
                    ValneVo.InsertIntoSortedList(ref newMrvList, mrv, MedRecVitals.CompareType());
                }
                return newMrvList;
            }
        }
        public List<MedRecClinicalInstruction> getMedRecDecisionAids(normeto.libs.Field[] fields, normeto.opti.medlineplus.MedLinePlus.language language, char sex, DateTime? bday, BackgroundWorker bw, int bwPercentage, ref List<onlnineSearchResults> results, bool displayall , out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Progress is reported before each gathering step and each lookup. A pending
            // cancellation returns mrciList, which is still empty at that point because it is
            // filled only after all lookups finish.
            alAddWrap = null;
            List<MedRecClinicalInstruction> mrciList = new List<MedRecClinicalInstruction>();
            if (bw != null) bw.ReportProgress(0, bwPercentage + "% gathering rxnorms");
            if (bw != null && bw.CancellationPending) return mrciList;
            AuditLog_RecordAction.AddWrapper _alAddWrap;
            string[] rxnorms = getRxNorms(out _alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, _alAddWrap);
            if (bw != null) bw.ReportProgress(0, bwPercentage + "% gathering diagcodes");
            if (bw != null && bw.CancellationPending) return mrciList;
            string[] diagcodes = getDiagCodes(fields,true,out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, _alAddWrap);
            if (bw != null) bw.ReportProgress(0, bwPercentage + "% gathering allergies");
            if (bw != null && bw.CancellationPending) return mrciList;
            // results is a caller-owned cache of lookups keyed by catalog and code. It is created
            // when null and grows with every code not yet cached, so passing the same list back
            // skips repeat MedLinePlus calls.
            if(results == null)
                 results = new List<onlnineSearchResults>();
            string[] diagAlergies = drugallergyWrapper.getAllAllergyCodes(this.acctid, out _alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, _alAddWrap);
            if (bw != null) bw.ReportProgress(0, bwPercentage + "% gathering problems");
            if (bw != null && bw.CancellationPending) return mrciList;
            string[] diagProblems = problemWrapper.getProblemSnomed(this.acctid, NORMETOAdmin.Admin, out alAddWrap);
            LOINC_Code[] loinccodes = LabResult.GetLoincCodes(acctid, NORMETOAdmin.Admin, true, true, out alAddWrap).ToArray();
            List<string> allresults = new List<string>();
            normeto.opti.medlineplus.MedLinePlus.catalogSearch catsearch = normeto.opti.medlineplus.MedLinePlus.catalogSearch.ICD10CM;
            // Diagnosis codes are searched in the ICD10CM catalog for visits on or after the
            // cutoff in the code, and in the ICD9 catalog before it. A null startDateTime makes
            // the comparison false and so picks ICD9.
            if (startDateTime >= new DateTime(2015, 10, 1))
                catsearch = normeto.opti.medlineplus.MedLinePlus.catalogSearch.ICD10CM;
            else
                catsearch = normeto.opti.medlineplus.MedLinePlus.catalogSearch.ICD9;
            if (diagcodes != null)
            {

                // For each code, a cached hit adds its stored entries only when displayall is
                // true, so by default only codes new to this call contribute text. A miss queries
                // MedLinePlus.getEntries and caches the result even when it is null or empty.
                for (int i = 0; i < diagcodes.Length; i++)
                {
                    if (bw != null) bw.ReportProgress(0, bwPercentage + "% diag " + diagcodes[i]);
                    if (bw != null && bw.CancellationPending) return mrciList;
                    Boolean found = false;
                    for (Int32 j = 0; j < results.Count; j++)
                        if (results[j].cat == catsearch && results[j].code == diagcodes[i])
                        {
                            if (displayall && results[j].results != null && results[j].results.Length > 0) allresults.AddRange(results[j].results);
                            found = true;
                        }
                    if (!found)
                    {
                        string[] entries = normeto.opti.medlineplus.MedLinePlus.getEntries(catsearch, diagcodes[i], "", language, sex, bday, language);
                        if (entries != null && entries.Length > 0) allresults.AddRange(entries);
                        results.Add(new onlnineSearchResults(catsearch, diagcodes[i], entries));
                    }
                }
            }
            // Medication codes use the same cache-or-query pattern against the RXNORM catalog.
            if (rxnorms != null)
            {
                for (int i = 0; i < rxnorms.Length; i++)
                {
                    if (bw != null) bw.ReportProgress(0, bwPercentage + "% rxnorm " + rxnorms[i]);
                    if (bw != null && bw.CancellationPending) return mrciList;
                    Boolean found = false;
                    for (int j = 0; j < results.Count; j++)
                        if (results[j].cat == normeto.opti.medlineplus.MedLinePlus.catalogSearch.RXNORM && results[j].code == rxnorms[i])
                        {
                            if (displayall && results[j].results != null && results[j].results.Length > 0) allresults.AddRange(results[j].results);
                            found = true;
                        }

                    if (!found)
                    {
                        string[] entries = normeto.opti.medlineplus.MedLinePlus.getEntries(normeto.opti.medlineplus.MedLinePlus.catalogSearch.RXNORM, rxnorms[i], "", language, sex, bday, language);
                        if (entries != null && entries.Length > 0) allresults.AddRange(entries);
                        results.Add(new onlnineSearchResults(normeto.opti.medlineplus.MedLinePlus.catalogSearch.RXNORM, rxnorms[i], entries));
                    }

                }
            }
            // Allergy codes are also searched under RXNORM, so an allergy code equal to a
            // medication code already looked up reuses that cached entry.
            if (diagAlergies != null)
            {
                for (int i = 0; i < diagAlergies.Length; i++)
                {
                    if (bw != null) bw.ReportProgress(0, bwPercentage + "% allergy " + diagAlergies[i]);
                    if (bw != null && bw.CancellationPending) return mrciList;
                    Boolean found = false;
                    for (int j = 0; j < results.Count; j++)
                        if (results[j].cat == normeto.opti.medlineplus.MedLinePlus.catalogSearch.RXNORM && results[j].code == diagAlergies[i])
                        {
                            if (displayall && results[j].results != null && results[j].results.Length > 0) allresults.AddRange(results[j].results);
                            found = true;
                        }

                    if (!found)
                    {
                        string[] entries = normeto.opti.medlineplus.MedLinePlus.getEntries(normeto.opti.medlineplus.MedLinePlus.catalogSearch.RXNORM, diagAlergies[i], "", language, sex, bday, language);
                        if (entries != null && entries.Length > 0) allresults.AddRange(entries);
                        results.Add(new onlnineSearchResults(normeto.opti.medlineplus.MedLinePlus.catalogSearch.RXNORM, diagAlergies[i], entries));
                    }
                }
            }
            // LOINC lookups pass the code's Description as extra search text and cache the result
            // under the LOINC code alone.
            if (loinccodes != null)
            {
                for (int i = 0; i < loinccodes.Length; i++)
                {
                    if (bw != null) bw.ReportProgress(0, bwPercentage + "% loinc " + loinccodes[i]);
                    if (bw != null && bw.CancellationPending) return mrciList;
                    Boolean found = false;
                    for (int j = 0; j < results.Count; j++)
                        if (results[j].cat == normeto.opti.medlineplus.MedLinePlus.catalogSearch.LIONC && results[j].code == loinccodes[i].Code)
                        {
                            if (displayall && results[j].results != null && results[j].results.Length > 0) allresults.AddRange(results[j].results);
                            found = true;
                        }

                    if (!found)
                    {
                        string[] entries = normeto.opti.medlineplus.MedLinePlus.getEntries(normeto.opti.medlineplus.MedLinePlus.catalogSearch.LIONC, loinccodes[i].Code, loinccodes[i].Description, language, sex, bday, language);
                        if (entries != null && entries.Length > 0) allresults.AddRange(entries);
                        results.Add(new onlnineSearchResults(normeto.opti.medlineplus.MedLinePlus.catalogSearch.LIONC, loinccodes[i].Code, entries));
                    }
                }
            }
            // Problem codes follow the same pattern in the SNOMED catalog.
            if (diagProblems != null)
            {
                for (int i = 0; i < diagProblems.Length; i++)
                {
                    if (bw != null) bw.ReportProgress(0, bwPercentage + "% problem " + diagProblems[i]);
                    if (bw != null && bw.CancellationPending) return mrciList;
                    Boolean found = false;
                    for (int j = 0; j < results.Count; j++)
                        if (results[j].cat == normeto.opti.medlineplus.MedLinePlus.catalogSearch.SNOMED && results[j].code == diagProblems[i])
                        {
                            if (displayall && results[j].results != null && results[j].results.Length > 0) allresults.AddRange(results[j].results);
                            found = true;
                        }
                    if (!found)
                    {
                        string[] entries = normeto.opti.medlineplus.MedLinePlus.getEntries(normeto.opti.medlineplus.MedLinePlus.catalogSearch.SNOMED, diagProblems[i], "", language, sex, bday, language);
                        if (entries != null && entries.Length > 0) allresults.AddRange(entries);
                        results.Add(new onlnineSearchResults(normeto.opti.medlineplus.MedLinePlus.catalogSearch.SNOMED, diagProblems[i], entries));
                    }
                }
            }
            string[] array = allresults.ToArray();
            // Every collected entry becomes one clinical instruction of the Patient Education
            // type. Order follows the order in which codes were searched, and duplicate entries
            // are kept.
            SelectableItem edcssi = new SelectableItem("311401005", "Patient Education", "2.16.840.1.113883.6.96");

            foreach (String blurb in array)
            {
                MedRecClinicalInstruction mrci = new MedRecClinicalInstruction();
                mrci.type = edcssi;
                mrci.instructions = blurb;
                mrciList.Add(mrci);
            }
            return mrciList;
        }
        public List<MedRecClinicalInstruction> getMedRecInstructions(normeto.libs.Field[] fields, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Only visible planOfCare fields are read. Each one holds a serialized
            // List<CarePlanData>, and empty fields or a null deserialization are skipped.
            alAddWrap = null;
            SelectableItem changesType = new SelectableItem("409073007", "Instruction", "2.16.840.1.113883.6.96");
            List<MedRecClinicalInstruction> mrciList = new List<MedRecClinicalInstruction>();
            for (int i = 0; i < fields.Length; i++ )
            {
                if (fields[i].type == Field.FieldType.planOfCare && fields[i].visible)
                {
                    String strxml = CNIcomponent.getStrFromXML(this.xml, fields[i].fid + "");
                    if (String.IsNullOrEmpty(strxml)) continue;
                    List<CarePlanData> cpdlist = Utilities.Deserialize<List<CarePlanData>>(strxml,true);
                    if (cpdlist != null)
                    {
                        foreach (CarePlanData cpd in cpdlist)
                            if (cpd.type == Utilities.CarePlanType.Instruction)
                            {
                                // Instruction items carry a MedRecClinicalInstruction in data. Its
                                // type is overwritten with the Instruction item on that
                                // deserialized object before it is added.
                                MedRecClinicalInstruction mrci = (MedRecClinicalInstruction)cpd.data;
                                mrci.type = changesType;

                                mrciList.Add(mrci);
                            }
                    }
                }
            }
            // The wrapper is tagged PlanOfCare and Instructions and, as in the other getters, it
            // stays null when no instruction was found.
            if (ValneVo.NotNullOrEmpty(mrciList))
            {
                AuditLog_RecordAction la = new AuditLog_RecordAction(acctid, null, false, null, this.startDateTime,
                    "mcs", 0, NORMETOAdmin.DataType.MedComp);
                la.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.PlanOfCare,NORMETOAdmin.SubDataType.Instructions };
                alAddWrap = new AuditLog_RecordAction.AddWrapper(la);
            }
            return mrciList;
        }
    }
}
