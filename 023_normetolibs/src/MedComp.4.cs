/*
 * Extends MedComp with readers that pull structured data out of the record's xml field store, and
 * adds static helpers for control colouring, rewriting xml into OD_/OS_ elements and parsing
 * bracketed code values. The plan-of-care and chief-complaint readers walk the supplied field
 * array and keep visible fields of the matching type. For each such field they look up its stored
 * string in xml by fid, then deserialize it into CarePlanData lists or load it into a DataTable.
 * When anything is found, the audited readers return an AuditLog_RecordAction wrapper through an
 * out parameter; otherwise it stays null, so callers can tell whether anything was read. The
 * fid-based helpers pair codes stored under fid plus "r" with values stored under fid itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;
using System.Xml.Serialization;
using static normeto.opti.utilities.Utilities;
using static normeto.libs.IxdeLor;
using static normeto.opti.utilities.SelectableItem;

namespace normeto.libs
{
    public partial class MedComp : NORMETOObject, IxdeLor.I_ObjectReflection
    {
        /// <summary>
        /// Collects each Referral-typed CarePlanData entry from visible planOfCare fields and casts
        /// its data to MedRecPlanReferral. The audit wrapper is built only when at least one
        /// referral was found, tagged PlanOfCare and Referral. Returns an empty list, not null,
        /// when nothing matches.
        /// </summary>
        public List<MedRecPlanReferral> getMedRecReferrals(Field[] fields, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Assigned first so the out parameter stays null on every path that finds nothing.
            alAddWrap = null;
            List<MedRecPlanReferral> medRecPlanReferrals = new List<MedRecPlanReferral>();
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].type == Field.FieldType.planOfCare && fields[i].visible)
                {
                    // The field's fid, as a string, is the element name under which that field's
                    // serialized care-plan list is stored in this record's xml.
                    string output = getStrFromXML(xml, fields[i].fid.ToString());
                    if (string.IsNullOrEmpty(output))
                        continue;
                    var carePlanDataList = Utilities.Deserialize<List<CarePlanData>>(output);
                    // A null deserialization result is skipped, so one unreadable field does not
                    // stop the scan of the remaining fields.
                    if (carePlanDataList != null)
                    {
                        foreach (CarePlanData data in carePlanDataList)
                            if (data.type == CarePlanType.Referral)
                                medRecPlanReferrals.Add((MedRecPlanReferral)data.data);
                    }
                }
            }
            if (ValneVo.NotNullOrEmpty<MedRecPlanReferral>(medRecPlanReferrals))
            {
                // The audit entry takes this record's account and startDateTime rather than the
                // current time.
                var auditLog = new AuditLog_RecordAction(acctid, null, false, null, this.startDateTime, "mcs", 0, DataType.MedComp);
                // The sub-type list is assigned outright here, whereas getMedRecPlanItems appends
                // to the list already on the new audit object.
                auditLog.subDataTypeList = new List<SubDataType>() { SubDataType.PlanOfCare, SubDataType.Referral };
                auditLog.description = "Plan of Care - Referral";
                alAddWrap = new AuditLog_RecordAction.AddWrapper(auditLog);
            }
            return medRecPlanReferrals;
        }
        public List<MedRecPlanReason> getMedrecPlanReason(Field[] fields)
        {
            return null;
        }

       

        /// <summary>
        /// The five wrappers below differ only in the CarePlanType filter. Each casts matching
        /// entries to MedRecPlanProcedure, so an entry of that type carrying a payload of another
        /// class makes the cast throw.
        /// </summary>
        public List<MedRecPlanProcedure> getMedRecPlanImaging(Field[] fields, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            var list = getMedRecPlanItems<MedRecPlanProcedure>(fields, CarePlanType.Imaging, out alAddWrap);
            return list;
        }
        public List<MedRecPlanProcedure> getMedRecPlanLab(Field[] fields , out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedRecPlanItems<MedRecPlanProcedure>(fields, CarePlanType.Lab, out alAddWrap);
        }
        public List<MedRecPlanProcedure> getMedRecPlanProcedure(Field[] fields, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedRecPlanItems<MedRecPlanProcedure>(fields, CarePlanType.Procedure, out alAddWrap);
        }
        public List<MedRecPlanProcedure> getMedRecPlanGoal(Field[] fields, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedRecPlanItems<MedRecPlanProcedure>(fields, CarePlanType.Goals, out alAddWrap);
        }
        public List<MedRecPlanProcedure> getMedRecPlanHealthConcern(Field[] fields, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedRecPlanItems<MedRecPlanProcedure>(fields, CarePlanType.HealthConcern, out alAddWrap);
        }

        /// <summary>
        /// Generic form of the referral reader: scans visible planOfCare fields in array order,
        /// keeps entries whose type equals the requested one, and casts their payload to T without
        /// testing it first. Audit tagging appends PlanOfCare and, when getCarePlanTypeSubDateType
        /// has a mapping, the matching sub-type. For example, Lab adds SubDataType.Lab, while an
        /// unmapped type adds only PlanOfCare.
        /// </summary>
        List<T> getMedRecPlanItems<T>(Field[] fields,CarePlanType type , out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<T> collection = new List<T>();
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].type == Field.FieldType.planOfCare && fields[i].visible)
                {
                    string output = getStrFromXML(xml, fields[i].fid.ToString());
                    if (string.IsNullOrEmpty(output))
                        continue;
                    var carePlanDataList = Utilities.Deserialize<List<CarePlanData>>(output);
                    if (ValneVo.NotNullOrEmpty(carePlanDataList))
                    {
                        foreach (CarePlanData data in carePlanDataList)
                        {
                            if (type == data.type)
                                collection.Add((T)data.data);
                        }
                    }
                }
            }
            if (ValneVo.NotNullOrEmpty(collection))
            {
                var auditLog = new AuditLog_RecordAction(acctid, null, false, null, this.startDateTime, "mcs", 0, DataType.MedComp);
                auditLog.subDataTypeList.Add(SubDataType.PlanOfCare);
                SubDataType? subtype = getCarePlanTypeSubDateType(type);
                if (subtype != null)
                    auditLog.subDataTypeList.Add((SubDataType)subtype);
                auditLog.description = "Plan of Care";
                alAddWrap = new AuditLog_RecordAction.AddWrapper(auditLog);
            }
            return collection;
        }

        /// <summary>
        /// Static variant that works on one raw serialized string instead of on field ids. A null
        /// or empty string returns null; otherwise the deserialized list goes to the overload below
        /// with sorted left false, so it gets sorted there.
        /// </summary>
        public static List<MedRecType> getMedRecPlanData<CarePlanDataType, MedRecType>(CarePlanType type, string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            var carePlanDataList = Utilities.Deserialize<List<CarePlanData>>(xml);

            return getMedRecPlanData<CarePlanDataType, MedRecType>(type, carePlanDataList);
        }

        /// <summary>
        /// Returns null rather than an empty list when the input is empty, when no entry has the
        /// requested type, or when no matching entry passes both type tests. This is because
        /// collection starts null and only grows through ValneVo.Add.
        /// </summary>
        public static List<MedRecType> getMedRecPlanData<CarePlanDataType, MedRecType>(CarePlanType type, List<CarePlanData> carePlanDataList , bool sorted = false )
        {
            if (!ValneVo.NotNullOrEmpty(carePlanDataList))
                return null;
            List<MedRecType> collection = null;
            if (!sorted) // if list is already sorted in another order this could cause incorrect order. list alphebetizes or orders on comparetype, which could be overridden.
                ValneVo.Sort(ref carePlanDataList, CarePlanData.CompareType());
            // A probe with only type set is matched using the same CompareType comparer the sort
            // step uses, so the search key and the list order agree.
            CarePlanData data = new CarePlanData();
            data.type = type;
            List<CarePlanData> list = ValneVo.SearchList_GetAllMatching<CarePlanData>(data, carePlanDataList, CarePlanData.CompareType());
            if (!ValneVo.NotNullOrEmpty(list))
                return null;

            foreach (CarePlanData item in list)
            {
                // Both the CarePlanData subclass and the payload class are tested. Entries that
                // fail either test, or that have null data, are dropped instead of throwing.
                if (item is CarePlanDataType && item.data != null && item.data is MedRecType)
                    ValneVo.Add(ref collection, (MedRecType)item.data);
            }


            return collection;

        }
        
        /// <summary>
        /// Instance overload over fields. Unlike getMedRecPlanItems, it type-tests both the entry
        /// and its payload, so mismatched entries are skipped rather than causing an
        /// InvalidCastException. The audit wrapper is built the same way, with PlanOfCare plus any
        /// mapped sub-type.
        /// </summary>
        public List<MedRecType> getMedRecPlanData<CarePlanDataType, MedRecType>(Field[] fields, CarePlanType type, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<MedRecType> collection = new  List<MedRecType>();
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].type == Field.FieldType.planOfCare && fields[i].visible)
                {
                    string output = getStrFromXML(xml, fields[i].fid.ToString());
                    if (string.IsNullOrEmpty(output))
                        continue;
                    var carePlanDataList = Deserialize<List<CarePlanData>>(output);
                    if (ValneVo.NotNullOrEmpty(carePlanDataList))
                    {
                        foreach (CarePlanData data in carePlanDataList)
                        {
                            if (type == data.type && data is CarePlanDataType && data.data != null && data.data is MedRecType)
                            {
                                collection.Add((MedRecType)data.data);
                            }
                        }
                    }
                }
            }
            if (ValneVo.NotNullOrEmpty(collection))
            {
                var auditLog = new AuditLog_RecordAction(acctid, null, false, null, this.startDateTime, "mcs", 0, DataType.MedComp);
                auditLog.subDataTypeList.Add(SubDataType.PlanOfCare);
                SubDataType? subtype = getCarePlanTypeSubDateType(type);
                if (subtype != null)
                    auditLog.subDataTypeList.Add((SubDataType)subtype);
                auditLog.description = "Plan of Care";
                alAddWrap = new AuditLog_RecordAction.AddWrapper(auditLog);
            }
            return collection;

        }
        /// <summary>
        /// Returns Subdatatype based on input care plan type. not exhaustive list 2.20.23 
        /// </summary>
        public SubDataType? getCarePlanTypeSubDateType(CarePlanType type)
        {
            // Each type is checked in turn. Any CarePlanType not listed falls through to null,
            // which the audited readers treat as no extra sub-type.
            if (type.Equals(CarePlanType.Appointments))
                return SubDataType.Appointment; 
            if (type.Equals(CarePlanType.Goals))
                return SubDataType.Goal;
            if (type.Equals(CarePlanType.HealthConcern))
                return SubDataType.HealthConcern;
            if (type.Equals(CarePlanType.Imaging))
                return SubDataType.Imaging;
            if (type.Equals(CarePlanType.Instructions))
                return SubDataType.Instructions;
            if (type.Equals(CarePlanType.Lab))
                return SubDataType.Lab;
            if (type.Equals(CarePlanType.Medication))
                return SubDataType.Medications;
            if (type.Equals(CarePlanType.Procedure))
                return SubDataType.Procedure;
            if (type.Equals(CarePlanType.Reason))
                return SubDataType.Reason;
            if (type.Equals(CarePlanType.Referral))
                return SubDataType.Referral;
            return null;
        }
        /// <summary>
        /// Each visible chiefcomplaint field's stored string is loaded into a DataTable, and every
        /// row becomes one MedRecComplaint. The audit wrapper is set only when at least one row was
        /// read.
        /// </summary>
        public List<MedRecComplaint> getMedRecComplaints(Field[] fields, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<MedRecComplaint> complaints = new List<MedRecComplaint>();
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].type == Field.FieldType.chiefcomplaint && fields[i].visible)
                {
                    string recOut = getStrFromXML(xml, fields[i].fid.ToString());
                    if (recOut == null || recOut == "")
                        continue;
                    DataTable dt = new DataTable();
                    loadDataTable(recOut, ref dt, false);
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Every value starts empty, so a missing column or a failed read passes an
                        // empty string to toArray below.
                        string compVal = string.Empty, timeVal = string.Empty, qualVal = string.Empty, positionVal = string.Empty
                            , outonVal = string.Empty, eventVal = string.Empty, healthissuesVal = string.Empty, thingsVal = string.Empty, symptomVal = string.Empty;
                        // Each column is read under its own guard, so a failure clears only that
                        // value. The local names differ from the columns: timeVal holds Location,
                        // positionVal Severity, outonVal Duration, eventVal Timing,
                        // healthissuesVal Context, thingsVal Modifying Factors.
                        try { if (dt.Columns.Contains("Complaint")) compVal = dr["Complaint"].ToString(); } catch (Exception ) { }
                        try { if (dt.Columns.Contains("Location")) timeVal = dr["Location"].ToString(); } catch (Exception ) { }
                        try { if (dt.Columns.Contains("Quality")) qualVal = dr["Quality"].ToString(); } catch (Exception ) { }
                        try { if (dt.Columns.Contains("Severity")) positionVal = dr["Severity"].ToString(); } catch (Exception ) { }
                        try { if (dt.Columns.Contains("Duration")) outonVal = dr["Duration"].ToString(); } catch (Exception ) { }
                        try { if (dt.Columns.Contains("Timing")) eventVal = dr["Timing"].ToString(); } catch (Exception ) { }
                        try { if (dt.Columns.Contains("Context")) healthissuesVal = dr["Context"].ToString(); } catch (Exception ) { }
                        // _x0020_ is the XML name escape for a space, so these two columns are
                        // Modifying Factors and Associated Signs and Symptoms.
                        try { if (dt.Columns.Contains("Modifying_x0020_Factors")) thingsVal = dr["Modifying_x0020_Factors"].ToString(); } catch (Exception ) { }
                        try { if (dt.Columns.Contains("Associated_x0020_Signs_x0020_and_x0020_Symptoms")) symptomVal = dr["Associated_x0020_Signs_x0020_and_x0020_Symptoms"].ToString(); } catch (Exception ) { }

                        // Each raw value goes through toArray and is then looked up with
                        // getItemArray against the sorted code list for its own category, giving
                        // one SelectableItem list per category.
                        List<SelectableItem> chiefcPosition = getItemArray(getChiefClocationsCodeSortedList(), toArray(timeVal)), chiefcQualitylist = getItemArray(getPainqualityCodeSortedList(), toArray(qualVal)),
                            chiefCseveritylist = getItemArray(getProblemseverityCodeSortedList(), toArray(positionVal)), chiefcDurationlist = getItemArray(getchiefCdurationsCodeSortedList(), toArray(outonVal)),
                                chiefcTiminglist = getItemArray(getChiefCtimingsCodeSortedList(), toArray(eventVal)), chiefcContextlist = getItemArray(getChiefCcontextsCodeSortedList(), toArray(healthissuesVal)),
                                    chiefCmodifiers = getItemArray(getChiefCmodifiersCodeSortedList(), toArray(thingsVal)), chiefCsymptoms = getItemArray(getChiefCsymptomsCodeSortedList(), toArray(symptomVal));
                        // Complaint text goes in unchanged. The argument order must match
                        // MedRecComplaint's constructor: complaint, location, quality, severity,
                        // duration, timing, context, modifiers, symptoms.
                        complaints.Add(new MedRecComplaint(compVal, chiefcPosition , chiefcQualitylist , chiefCseveritylist, 
                            chiefcDurationlist , chiefcTiminglist , chiefcContextlist , chiefCmodifiers , chiefCsymptoms));
                    }
                }
            }
            if (ValneVo.NotNullOrEmpty<MedRecComplaint>(complaints))
            {
                var auditLog = new AuditLog_RecordAction(acctid, null, false, null, this.startDateTime, "mcs", 0, DataType.MedComp);
                auditLog.subDataTypeList = new List<SubDataType>() { SubDataType.ChiefComplaint };
                auditLog.description = "Chief Complaint";
                alAddWrap = new AuditLog_RecordAction.AddWrapper(auditLog);
            }
            return complaints;
        }

        /// <summary>
        /// Same scan and type tests as the audited overload, without audit logging. Returns an
        /// empty list, not null, when nothing matches.
        /// </summary>
        public List<MedRecType> getMedRecPlanData<CarePlanDataType, MedRecType>(Field[] fields, CarePlanType type)
        {
            List<MedRecType> collection = new List<MedRecType>();
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].type == Field.FieldType.planOfCare && fields[i].visible)
                {
                    string output = getStrFromXML(xml, fields[i].fid.ToString());
                    if (string.IsNullOrEmpty(output))
                        continue;
                    var carePlanDataList = Deserialize<List<CarePlanData>>(output);
                    if (ValneVo.NotNullOrEmpty(carePlanDataList))
                    {
                        foreach (CarePlanData data in carePlanDataList)
                        {
                            if (type == data.type && data is CarePlanDataType && data.data != null && data.data is MedRecType)
                            {
                                collection.Add((MedRecType)data.data);
                            }
                        }
                    }
                }
            }
            return collection;
        }

        /// <summary>
        /// A CheckBox counts as filled when checked; any other control counts as filled when its
        /// Text is not the empty string.
        /// </summary>
        public static bool getFilled(Control c)
        {
            if (c is CheckBox)
                return ((CheckBox)c).Checked;
            return (!c.Text.Equals(""));
        }

        /// <summary>
        /// Colours a control by status and returns the status that still applies. A filled control
        /// with nonzero status gets filledColor and returns 0, so a filled required field (2)
        /// reports 0. Unfilled: 0 gives White, 1 suggestedColor, 2 requiredColor. Any other value
        /// leaves the colour unchanged and returns 0.
        /// </summary>
        public static short setStatus(Control c, int status)
        {
            bool filled = getFilled(c);
            if (status != 0 && filled)
            {
                c.BackColor = RecForProc.filledColor;
                return 0;
            }
            switch (status)
            {
                case 0:
                    c.BackColor = System.Drawing.Color.White; return 0;
                case 1:
                    c.BackColor = RecForProc.suggestedColor; return 1;
                case 2: c.BackColor = RecForProc.requiredColor; return 2;
            }
            return 0;
        }

        /// <summary>
        /// With a non-negative index, writes the status and the local time to two keys derived from
        /// the index. For example, index 2 gives 43 + 2*5 = 53, so the keys are "53s" and "53d";
        /// consecutive drugs are 5 apart. A negative index re-serializes drugs into drugMedXML when
        /// drugs is set. In every case the record is then saved through Admin.updateMC and that
        /// result is returned.
        /// </summary>
        public bool updateDrugStatus(int drugIndex, string status)
        {
            if (drugIndex >= 0)
            {
                xml = CNIcomponent.updateXML(xml, (43 + (drugIndex * 5)) + "s", status);
                xml = CNIcomponent.updateXML(xml, (43 + (drugIndex * 5)) + "d", System.DateTime.Now.ToString());
            }
            else if (this.drugs != null)
            {
                xml = CNIcomponent.updateXML(xml, drugMedXML, XmlSerializeToString(this.drugs));
            }
            return Admin.updateMC(this);
        }


        /// <summary>
        /// Shorthand for the two-argument overload with onlyFinalValues false, so the full
        /// rewritten xml is returned.
        /// </summary>
        public static string getCLFieldXML(string xml)
        {
            return getCLFieldXML(xml, false);
        }


        /// <summary>
        /// Sets the flag when any CatalogTypes name appears in xml as an element holding exactly
        /// "1", stopping at the first match. Passing -1 for both indexes makes the five-argument
        /// overload read them from i1 and i2 in the xml.
        /// </summary>
        public static string getCLFieldXML(string xml, bool onlyFinalValues)
        {
            bool type_present_in_xml = false;
            string[] types = Enum.GetNames(typeof(CatalogTypes));
            for (int i = 0; i < types.Length; i++)
                if ("1".Equals(CNIcomponent.getStrFromXML(xml, types[i])))
                {
                    type_present_in_xml = true;
                    break;
                }
            return getCLFieldXML(xml, type_present_in_xml, -1, -1, onlyFinalValues);
        }
        /// <summary>
        /// Copies one element's value under a new element name. An absent or empty value yields "",
        /// so the caller appends nothing for it.
        /// </summary>
        static string getValFromXMLAndCreateNewXML(string xml, string oldpattern, string newpattern)
        {
            string val = CNIcomponent.getStrFromXML(xml, oldpattern);
            if (val == null || val.Equals(""))
                return "";
            return CNIcomponent.makexml(val, newpattern);
        }
        /// <summary>
        /// Writes the id into the rfbc element of the in-memory xml only; nothing is saved here.
        /// </summary>
        public void setRecForProc(int rfpid)
        {
            xml = CNIcomponent.updateXML(xml, "rfbc", rfpid.ToString());
        }

        /// <summary>
        /// Finds the first CatalogTypes name flagged "1" and copies its per-eye sub-elements into
        /// flat elements. For example, MAN inside the element OD plus that name becomes
        /// OD_MANUFACTURER. With no flagged name it falls back to getCLFieldXML.
        /// </summary>
        public static string converToFieldXML(string xml)
        {
            string rawtype = null;
            string[] types = Enum.GetNames(typeof(CatalogTypes));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < types.Length; i++)
                if ("1".Equals(CNIcomponent.getStrFromXML(xml, types[i])))
                {
                    rawtype = types[i];
                    break;
                }
            if (rawtype != null)
            {
                // The flag element is written first, so the output still records which
                // CatalogTypes name it came from.
                sb.Append("<" + rawtype + ">1</" + rawtype + ">");
                // Pass 0 handles OD and pass 1 handles OS. An eye with no element is skipped, so
                // the output may hold only one eye.
                for (int i = 0; i < 2; i++)
                {
                    string eye, partstr;
                    bool od = true;
                    eye = "OD";
                    partstr = "";
                    if (i != 0)
                    {
                        od = false;
                        eye = "OS";
                    }
                    partstr = CNIcomponent.getStrFromXML(xml, eye + rawtype);
                    if (partstr == null || partstr.Equals(""))
                        continue;
                    // The source element names are fixed; a value stored under any other name is
                    // not copied.
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "MAN", eye + "_MANUFACTURER"));
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "SERIES", eye + "_SERIES"));
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "STYPE", eye + "_TYPE"));
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "UNITS", eye + "_UNITS"));
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "BC", eye + "_BASE_CURVE"));
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "DIAM", eye + "_DIAMETER"));
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "ADD", eye + "_ADD"));
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "AXIS", eye + "_AXIS"));
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "COLOR", eye + "_TINT"));
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "CYL", eye + "_CYLINDER"));
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "SPH", eye + "_SPHERE"));
                    sb.Append(getValFromXMLAndCreateNewXML(partstr, "DESC", eye + "_DESC"));
                }
                return sb.ToString();
            }
            else
                return getCLFieldXML(xml);
        }

        /// <summary>
        /// Maps numbered elements onto named OD_/OS_ elements using the clrx layout. Returns xml
        /// unchanged when it is null or empty, when it starts with &lt;OS_, or when useABB is false
        /// and it does not start with &lt;OD_.
        /// </summary>
        public static string getCLFieldXML(string xml, bool useABB, int lastclindex1, int lastclindex2, bool onlyFinal)
        {
            if (xml == null || xml.Equals(""))
                return xml;
            if ((!useABB && !xml.StartsWith("<OD_")) || xml.StartsWith("<OS_"))
            {
                return xml;
            }
            string fxml = "";
            // In final-only mode the result is built in a separate string seeded with getExtraInfo
            // and element "0"; otherwise the named values are written into xml itself, and xml is
            // returned.
            if (onlyFinal)
            {
                fxml = getExtraInfo(xml);
                fxml += CNIcomponent.makexml(CNIcomponent.getStrFromXML(xml, "0"), "0");
            }
            // If either index is -1, both are read from i1 and i2, so a single valid caller index
            // is discarded.
            if (lastclindex1 == -1 || lastclindex2 == -1)
            {
                lastclindex1 = CNIcomponent.getIntFromXML(xml, "i1");
                lastclindex2 = CNIcomponent.getIntFromXML(xml, "i2");
            }
            int index = -1;
            int li2 = lastclindex2;
            // Second-index values above 2 are shifted down by one before indexing clrx. For
            // example, 3 selects row 2, so stored values 2 and 3 reach the same row.
            if (li2 > 2)
                li2--;
            // index counts only entries that do not start with ^, in row order. Each counted entry
            // takes its OD value from element index*2+1 and its OS value from index*2+2, so the
            // first entry reads "1" and "2" and the second reads "3" and "4".
            for (int i = 0; i < clrx[lastclindex1][li2].Length; i++)
            {
                for (int j = 0; j < clrx[lastclindex1][li2][i].Length; j++)
                    if (!clrx[lastclindex1][li2][i][j].StartsWith("^"))
                    {
                        index++;
                        string rtuple = clrx[lastclindex1][li2][i][j];
                        // One leading %, !, #, or & is stripped. The name is then uppercased and
                        // trimmed, and spaces become underscores; for example, "base curve" gives
                        // BASE_CURVE.
                        if (rtuple.StartsWith("%") || rtuple.StartsWith("!") || rtuple.StartsWith("#") || rtuple.StartsWith("&"))
                            rtuple = rtuple.Substring(1);
                        string rtuple1 = rtuple.ToUpper().Trim().Replace(' ', '_');
                        string rtuple2 = rtuple.ToUpper().Trim().Replace(' ', '_');
                        // A $ entry gives each eye its own name: "$a/b" produces OD_A and OS_B,
                        // uppercased but not trimmed. The entry must contain a slash, or splt[1]
                        // throws.
                        if (rtuple.StartsWith("$"))
                        {
                            string[] splt = rtuple.Substring(1).Split('/');
                            rtuple1 = splt[0].ToUpper();
                            rtuple2 = splt[1].ToUpper();
                        }

                        if (onlyFinal)
                        {
                            fxml = CNIcomponent.updateXML(fxml, "OD_" + rtuple1, CNIcomponent.getStrFromXML(xml, (index * 2 + 1) + ""));
                            fxml = CNIcomponent.updateXML(fxml, "OS_" + rtuple2, CNIcomponent.getStrFromXML(xml, (index * 2 + 2) + ""));
                        }
                        else
                        {
                            xml = CNIcomponent.updateXML(xml, "OD_" + rtuple1, CNIcomponent.getStrFromXML(xml, (index * 2 + 1) + ""));
                            xml = CNIcomponent.updateXML(xml, "OS_" + rtuple2, CNIcomponent.getStrFromXML(xml, (index * 2 + 2) + ""));
                        }
                    }
            }
            if (onlyFinal) return fxml;
            return xml;
        }

        /* this gets the screen position of a Control */
        public static Point findScreenPos(Control c)
        {
            // Adds each ancestor's Location recursively. The control with no parent contributes
            // its own Location, which for a top-level Form is in screen coordinates.
            Point col = c.Location;
            if (c.Parent == null)
                return col;
            Point p = findScreenPos(c.Parent);
            return new Point(col.X + p.X, col.Y + p.Y);
        }
        /// <summary>
        /// Strips every square bracket, splits on ", " dropping empty pieces, and builds one Code
        /// per piece with a null second argument. For example, "[A, B]" gives codes A and B.
        /// Returns null for empty input or when no pieces remain.
        /// </summary>
        public static List<Code> getCodeListForCodeXmlValue(string codeValue)
        {
            if (string.IsNullOrEmpty(codeValue))
                return null;
            codeValue = codeValue.Replace("[", string.Empty).Replace("]", string.Empty);
            // http://stackoverflow.com/questions/12055712/convert-string-to-int-list
            // http://www.dotnetperls.com/split
            List<string> vals = NORMETOString.Split(codeValue, new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (!ValneVo.NotNullOrEmpty(vals))
                return null;
            List<Code> fillmeout = null;
            for (int i = 0; i < vals.Count; i++)
            {
                string val = vals[i];
                Code nc = new Code(val,null);
                ValneVo.Add(ref fillmeout, nc);
            }

            return fillmeout; 
        }
        /// <summary>
        /// Same parsing as the list version, but returns only the first non-empty piece as a Code,
        /// or null.
        /// </summary>
        public static Code getCodeForCodeXmlValue(string codeValue)
        {
            if (string.IsNullOrEmpty(codeValue))
                return null;
            codeValue = codeValue.Replace("[", string.Empty).Replace("]", string.Empty);
            // http://stackoverflow.com/questions/12055712/convert-string-to-int-list
            // http://www.dotnetperls.com/split
            List<string> vals = NORMETOString.Split(codeValue, new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (!ValneVo.NotNullOrEmpty(vals))
                return null;
            for (int i = 0; i < vals.Count; i++)
            {
                var val = vals[i];
                if (string.IsNullOrEmpty(val))
                    continue;
                Code nc = new Code(val, null);
                return nc;
            }

            return null;
        }
        /// <summary>
        /// Same parsing as getCodeListForCodeXmlValue, producing SelectableItem objects instead of
        /// Code.
        /// </summary>
        public static List<SelectableItem> getSelectableItemListForCodeXmlValue(string codeValue)
        {
            if (string.IsNullOrEmpty(codeValue))
                return null;
            codeValue = codeValue.Replace("[", string.Empty).Replace("]", string.Empty);
            // http://stackoverflow.com/questions/12055712/convert-string-to-int-list
            // http://www.dotnetperls.com/split
            List<string> vals = NORMETOString.Split(codeValue, new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (!ValneVo.NotNullOrEmpty(vals))
                return null;
            List<SelectableItem> fillmeout = null;
            for (int i = 0; i < vals.Count; i++)
            {
                string val = vals[i];
                SelectableItem nc = new SelectableItem(val, null);
                ValneVo.Add(ref fillmeout, nc);
            }

            return fillmeout;
        }
        /// <summary>
        /// Returns only the first non-empty piece, as a SelectableItem, or null.
        /// </summary>
        public static SelectableItem getSelectableItemForCodeXmlValue(string codeValue)
        {
            if (string.IsNullOrEmpty(codeValue))
                return null;
            codeValue = codeValue.Replace("[", string.Empty).Replace("]", string.Empty);
            // http://stackoverflow.com/questions/12055712/convert-string-to-int-list
            // http://www.dotnetperls.com/split
            List<string> vals = NORMETOString.Split(codeValue, new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (!ValneVo.NotNullOrEmpty(vals))
                return null;
            for (int i = 0; i < vals.Count; i++)
            {
                var val = vals[i];
                if (string.IsNullOrEmpty(val))
                    continue;
                SelectableItem nc = new SelectableItem(val, null);
                return nc;
            }

            return null;
        }
        /// <summary>
        /// Pairs two parallel lists for a field: values stored under fid, split on " | ", and codes
        /// under fid plus "r", split on ", ". Items are built index by index up to the longer
        /// list's length, so the lists may differ in length. Positions where both sides are empty
        /// are skipped. Returns null when both lists are empty.
        /// </summary>
        public List<SelectableItem> getSelectableItemListForFid(int fid)
        {
            string val = getValue(fid.ToString());
            List<string> fidVals = NORMETOString.Split(val, new string[] { " | " }, StringSplitOptions.RemoveEmptyEntries);
            string rval = getValue(fid.ToString() + "r");
            List<string> rvals = NORMETOString.Split(rval, new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (!ValneVo.NotNullOrEmpty(rvals) && !ValneVo.NotNullOrEmpty(fidVals))
                return null;
            int rvalCount = ValneVo.getCount(rvals);
            int valCount = ValneVo.getCount(fidVals);
            int totalCount = 0;
            // This picks the larger count; for example, 3 codes and 2 values loop 3 times.
            if (rvalCount > valCount || rvalCount == valCount)
                totalCount = rvalCount;
            else
                totalCount = valCount;
            List<SelectableItem> fillmeout = null;
            for (int i = 0; i < totalCount; i++)
            {
                string rv = ValneVo.getValueAtIndex(rvals, i);
                string v = ValneVo.getValueAtIndex(fidVals, i);
                if (string.IsNullOrEmpty(rv) && string.IsNullOrEmpty(v))
                    continue;
                SelectableItem nc = new SelectableItem(rv, v);
                ValneVo.Add(ref fillmeout, nc);
            }

            return fillmeout;
        }
        /// <summary>
        /// Same pairing as the list version, except that brackets are first removed from the r
        /// value. Returns the first pair with either side non-empty, or null.
        /// </summary>
        public SelectableItem getSelectableItemForFid(int fid)
        {
            string val = getValue(fid.ToString());
            List<string> fidVals = NORMETOString.Split(val, new string[] { " | " }, StringSplitOptions.RemoveEmptyEntries);
            string rval = getValue(string.Concat(fid.ToString(),"r"));
            // The null check is needed because Replace is an instance call on rval.
            if (rval != null)
            {
                rval = rval.Replace("[", string.Empty);
                rval = rval.Replace("]", string.Empty);
            }
            List<string> rvals = NORMETOString.Split(rval, new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (!ValneVo.NotNullOrEmpty(rvals) && !ValneVo.NotNullOrEmpty(fidVals))
                return null;
            int rvalCount = ValneVo.getCount(rvals);
            int valCount = ValneVo.getCount(fidVals);
            int totalCount = 0;
            if (rvalCount > valCount || rvalCount == valCount)
                totalCount = rvalCount;
            else
                totalCount = valCount;

            for (int i = 0; i < totalCount; i++)
            {
                var rv = ValneVo.getValueAtIndex(rvals, i);
                var v = ValneVo.getValueAtIndex(fidVals, i);

                if (string.IsNullOrEmpty(rv) && string.IsNullOrEmpty(v))
                    continue;
                var nc = new SelectableItem(rv, v);
                return nc;
            }

            return null;
        }
    }

}
