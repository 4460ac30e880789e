/*
 * Declares the nested types MedComp uses around the data it loads and sorts. ListContainer's
 * select overloads look up column definitions by name in SqlColumnListStatic, build a
 * SqlQueryConditionCollection of filters and an ordering, then pass both to the inherited
 * sqlSelect. The comparer classes order MedComp objects by account, employee and start date or
 * time, and several of them chain one comparison after another to break ties. The enums and small
 * holder classes carry field lists, table names, catalog kinds and search or click results for
 * other code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using normeto.opti.medlineplus;
using normeto.opti.utilities;
using static normeto.opti.utilities.MeldeVo;
using Newtonsoft.Json;

namespace normeto.libs
{
    public partial class MedComp : NORMETOObject, IxdeLor.I_ObjectReflection
    {
        /// <summary>
        /// A list of MedComp objects that its select overloads fill through the base class's
        /// sqlSelect.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<MedComp>
        {
            public ListContainer()
                : base()
            {
            }

            /// <summary>
            /// this() runs the base constructor first, so this assignment overrides whatever
            /// default the base left in ignoreAuditLog.
            /// </summary>
            public ListContainer(bool ignoreAuditLog)
                : this()
            {
                this.ignoreAuditLog = ignoreAuditLog;
            }

            /// <summary> Allows table name other than 'medocs'. E.g. cct 
            /// </summary>
            public ListContainer(bool ignoreAuditLog, string tableName)
                : base(default(RensaFen.DatabaseLocation), null, tableName)
            {
                // The database location is passed as its default value, so only the table name
                // differs from the parameterless constructor.
                this.ignoreAuditLog = ignoreAuditLog;
            }

            /// <summary>
            /// Loads all med comp objects based on the acctid and/or the date.
            /// </summary>
            public bool select(int? acctid, DateTime? date, ThreadWrapper bwWrap, SqlColumnCollection colColl = null)
            {
                // With no column collection given, the select reads every column in
                // SqlColumnListStatic.
                if (colColl == null)
                    colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));

                SqlQueryConditionCollection colConds = new SqlQueryConditionCollection();
                SqlColumn col = null;

                if (acctid.HasValue)
                {
                    #region Acct Id

                    // The column is found by name in SqlColumnListStatic with the CompareName
                    // comparer, so the condition uses that list's column definition, not the new
                    // SqlColumn built only for the lookup.
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
                    // The account filter is added first and with no conjunction, so the conditions
                    // that follow are joined to it.
                    colConds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid.Value)));

                    #endregion Acct Id
                }
                if (date.HasValue)
                {
                    #region Date

                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("medical_record_date"), SqlColumnListStatic, SqlColumn.CompareName());
                    // The date must match exactly (EqualTo) and is joined with And to the account
                    // filter when one was added.
                    colConds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, date.Value), SqlQueryCondition.Operator.EqualTo), SqlQueryCondition.ConjunctionOperator.And);

                    #endregion Date
                }

                #region Sort By Date Modified

                // Ordering by last_updated descending is added whatever filters are present, so
                // with both arguments null every row comes back, newest update first.
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_updated"), SqlColumnListStatic, SqlColumn.CompareName());
                colConds.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>() { col }, "desc"));

                #endregion

                // Query the database
                return sqlSelect(null, colColl, colConds, false, bwWrap);
            }

            /// <summary>
            /// Loads all med comp objects in the acctidList
            /// </summary>
            public bool select(List<int> acctidList, ThreadWrapper bwWrap)
            {
                // A null or empty list returns false before any query is built.
                if (!ValneVo.NotNullOrEmpty(acctidList))
                    return false;

                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));
                SqlQueryConditionCollection colConds = new SqlQueryConditionCollection();
                SqlColumn col = null;

                #region Acct Id

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
                // The ints become a list of objects so one condition can hold every value; for the
                // list 5, 9 the In condition matches rows whose acctid is 5 or 9.
                List<object> objList = ListUtil.convertListToListOfObject<object>(acctidList);
                // Unlike the other overloads, this one adds no ordering.
                colConds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, objList), SqlQueryCondition.Operator.In));

                #endregion Acct Id

                // Query the database
                return sqlSelect(null, colColl, colConds, false, bwWrap);

            }

            /// <param name="startDT">Start date. Do not use time (23:59:59)</param>
            /// <param name="endDT">End date. Do not use time (00:00:00)</param>
            /// <param name="limit"> How many objects to retrieve </param>
            public bool select(int? acctid, DateTime? startDT, DateTime? endDT, DateTime? lastModifiedDT, bool forRefresh, ThreadWrapper bwWrap, SqlColumnCollection colColl = null, string sortColumnName = "last_updated"
                , string sortDirection = "desc", bool dontAddAuditLog = false, int? limit = null)
            {
                // Each filter is added only when its argument has a value, and all of them are
                // joined with And.
                if (colColl == null)
                    colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));

                SqlQueryConditionCollection colConds = new SqlQueryConditionCollection();
                SqlColumn col = null;

                if (acctid.HasValue)
                {
                    #region Acct Id

                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
                    colConds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid.Value)));

                    #endregion Acct Id
                }
                if (startDT.HasValue)
                {
                    #region Date

                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("medical_record_date"), SqlColumnListStatic, SqlColumn.CompareName());
                    // The start date is inclusive (GreaterThanOrEqualTo); with startDT 1 March and
                    // endDT 31 March, a record dated 31 March at midnight is kept.
                    colConds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, startDT.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo), SqlQueryCondition.ConjunctionOperator.And);

                    #endregion Date
                }
                if (endDT.HasValue)
                {
                    #region Date

                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("medical_record_date"), SqlColumnListStatic, SqlColumn.CompareName());
                    // The end bound is inclusive too, so startDT equal to endDT selects that one
                    // date.
                    colConds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, endDT.Value), SqlQueryCondition.Operator.LessThanOrEqualTo), SqlQueryCondition.ConjunctionOperator.And);

                    #endregion Date
                }
                if (lastModifiedDT.HasValue)
                {
                    #region Last Modified

                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_updated"), SqlColumnListStatic, SqlColumn.CompareName());
                    // Keeps only rows whose last_updated is at or after lastModifiedDT, joined
                    // with And to the date range.
                    colConds.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lastModifiedDT.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo), SqlQueryCondition.ConjunctionOperator.And);

                    #endregion Last Modified
                }

                #region Sort By Given Column

                // sortColumnName is matched against SqlColumnListStatic by name, so it has to name
                // a column in that list.
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn(sortColumnName), SqlColumnListStatic, SqlColumn.CompareName());
                // sortDirection also feeds the flag sqlSelect receives, which is true only when
                // the string equals "desc" exactly, case included.
                colConds.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>() { col }, sortDirection));

                #endregion

                // Query the database
                return sqlSelect(null, colColl, colConds, sortDirection.Equals("desc"), limit, dontAddAuditLog, forRefresh, bwWrap);
            }
        }

        /// <summary>
        /// Holds a catalog, a code and the result strings together; the constructor stores each
        /// argument as given, the array included.
        /// </summary>
        public class onlnineSearchResults
        {
            public MedLinePlus.catalogSearch cat;
            public string code;
            public string[] results;

            public onlnineSearchResults(MedLinePlus.catalogSearch _cat, string _code, string[] _results)
            {
                cat = _cat;
                code = _code;
                results = _results;
            }
        }
        /// <summary>
        /// Holds a status string, a number, an object and details, each set straight from the
        /// constructor.
        /// </summary>
        public class statusClick
        {
            public string status;
            public int num;
            public Object o;
            public string details;

            public statusClick(string status, int num, Object o, string details)
            {
                this.status = status;
                this.num = num;
                this.o = o;
                this.details = details;
            }
        }

        /// <summary>
        /// Members take values from 0 in declaration order: OD_Manufacturer is 0, OS_Manufacturer
        /// 22, Notes 44, ID 45 and OD_POWER 46, so inserting a member anywhere but the end shifts
        /// every later value.
        /// </summary>
        public enum CLRXFields
        {
            OD_Manufacturer, OD_Series, OD_Material, OD_Base_Curve, OD_Diameter, OD_Sphere, OD_Cylinder, OD_Axis, OD_Add, OD_Seg_Ht, OD_Prism, OD_BS, OD_OZ, OD_2nd_Curve, OD_2nd_Width, OD_Peri_Curve, OD_Peri_Width, OD_Bevel_Curve, OD_Bevel_Width, OD_Cent_Thick, OD_Blend, OD_Tint,
            OS_Manufacturer, OS_Series, OS_Material, OS_Base_Curve, OS_Diameter, OS_Sphere, OS_Cylinder, OS_Axis, OS_Add, OS_Seg_Ht, OS_Prism, OS_BS, OS_OZ, OS_2nd_Curve, OS_2nd_Width, OS_Peri_Curve, OS_Peri_Width, OS_Bevel_Curve, OS_Bevel_Width, OS_Cent_Thick, OS_DOT, OS_Tint, Notes, ID,
            OD_POWER, OD_OAD, OD_BASE_ECC, OD_FRONT_ECC, OD_COLOR, OS_POWER, OS_OAD, OS_BASE_ECC, OS_FRONT_ECC, OS_COLOR
        }
        /// <summary>
        /// OD_MR through OD_MPD run 0 to 9, OS_MR through OS_MPD 10 to 19 and Notes is 20, while ID
        /// is set to -1 and so lies outside that range.
        /// </summary>
        public enum SPFields
        {
            OD_MR, OD_SPH, OD_CYL, OD_AXIS, OD_VP, OD_HP, OD_ADD, OD_SEG, DPD, OD_MPD,
            OS_MR, OS_SPH, OS_CYL, OS_AXIS, OS_VP, OS_HP, OS_ADD, OS_SEG, NPD, OS_MPD, Notes, ID = -1
        }

        /// <summary>
        /// Each member's Description text is the same as its name and can be read through
        /// DescriptionAttribute.
        /// </summary>
        public enum Table
        {
            [Description("mcs")]
            mcs,
            [Description("mcrx")]
            mcrx
        }

        /// <summary>
        /// Eleven members numbered 0 to 10 in declaration order.
        /// </summary>
        public enum defaultF9sLinking
        {
            CLRX_Manufacturer, CLRX_Series, CLRX_Material, CLRX_Notes, CL_Pres_Num_Lens, CL_Pres_Dis_Method, CL_Pres_Replace, CL_Pres_Expire, Professional_Care_Referral, Other_Referral, Primary_Care_Provider
        }

        /// <summary>
        /// Pairs a MedComp with a TimeSpan; the span is private and is read only by the nested
        /// comparer.
        /// </summary>
        public class MedComp_TimeSpan
        {
            private MedComp mc;
            public MedComp Mc { get { return mc; } }
            private TimeSpan ts;

            #region IComparers
            /// <summary>
            /// The shared comparer is kept in a static field, and the two attributes keep it out of
            /// serialization.
            /// </summary>
            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<MedComp_TimeSpan> TsComparer;

            public MedComp_TimeSpan(MedComp mc, TimeSpan ts)
            {
                this.mc = mc;
                this.ts = ts;
            }
            public static IComparer<MedComp_TimeSpan> CompareTs()
            {
                // The comparer is created on the first call and the same instance is returned
                // afterwards.
                if (TsComparer == null)
                    TsComparer = new ComparerClasses.CompareTs();
                return TsComparer;
            }

            public class ComparerClasses
            {
                public class CompareTs : IComparer<MedComp_TimeSpan>
                {
                    public int Compare(MedComp_TimeSpan a, MedComp_TimeSpan b) { return CompareStatic(a, b); }
                    public static int CompareStatic(MedComp_TimeSpan a, MedComp_TimeSpan b)
                    {
                        // Orders by span, shortest first; both arguments must be non-null because
                        // their ts fields are read directly.
                        return TimeSpan.Compare(a.ts, b.ts);
                    }
                }
            }
            #endregion IComparers

        }

        #region IComparers

        /// <summary>
        /// Comparers for MedComp lists; each Compare forwards to a static CompareStatic so callers
        /// can use either.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareAcctid : IComparer<MedComp>
            {
                public int Compare(MedComp a, MedComp b) { return CompareStatic(a, b); }
                public static int CompareStatic(MedComp a, MedComp b)
                {
                    return NORMETOInt.CompareNormal().Compare(a.acctid, b.acctid);
                }
            }
            public class CompareEmpid : IComparer<MedComp>
            {
                public int Compare(MedComp a, MedComp b) { return CompareStatic(a, b); }
                public static int CompareStatic(MedComp a, MedComp b)
                {
                    return NORMETOInt.CompareNormal().Compare(a.empid, b.empid);
                }
            }
            public class CompareStartDateTime : IComparer<MedComp>
            {
                public int Compare(MedComp a, MedComp b) { return CompareStatic(a, b); }
                public static int CompareStatic(MedComp a, MedComp b)
                {
                    // A missing start time sorts before any set one: null against 3 January
                    // returns -1, and two nulls compare equal.
                    if (!a.startDateTime.HasValue)
                    {
                        if (!b.startDateTime.HasValue)
                            return 0;
                        return -1;
                    }
                    if (!b.startDateTime.HasValue)
                        return 1;
                    return DateTime.Compare(a.startDateTime.Value, b.startDateTime.Value);
                }
            }
            public class CompareStartDateTimeDesc : IComparer<MedComp>
            {
                public int Compare(MedComp a, MedComp b) { return CompareStatic(a, b); }
                public static int CompareStatic(MedComp a, MedComp b)
                {
                    // The reverse of CompareStartDateTime: missing values sort last, and swapping
                    // a and b in the final call puts later times first.
                    if (!a.startDateTime.HasValue)
                    {
                        if (!b.startDateTime.HasValue)
                            return 0;
                        return 1;
                    }
                    if (!b.startDateTime.HasValue)
                        return -1;
                    return DateTime.Compare(b.startDateTime.Value, a.startDateTime.Value);
                }
            }

            public class CompareStartDate : IComparer<MedComp>
            {
                public int Compare(MedComp a, MedComp b) { return CompareStatic(a, b); }
                public static int CompareStatic(MedComp a, MedComp b)
                {
                    if (!a.startDateTime.HasValue)
                    {
                        if (!b.startDateTime.HasValue)
                            return 0;
                        return -1;
                    }
                    if (!b.startDateTime.HasValue)
                        return 1;


                    // The time of day is dropped, so 3 January 08:00 and 3 January 17:30 compare
                    // equal, while missing values still sort first.
                    DateTime dateA = new DateTime(a.startDateTime.Value.Year, a.startDateTime.Value.Month, a.startDateTime.Value.Day, 0, 0, 0, 0);
                    DateTime dateB = new DateTime(b.startDateTime.Value.Year, b.startDateTime.Value.Month, b.startDateTime.Value.Day, 0, 0, 0, 0);

                    return DateTime.Compare(dateA, dateB);
                }
            }
            public class CompareAcctidAndStartDateTime : IComparer<MedComp>
            {
                public int Compare(MedComp a, MedComp b) { return CompareStatic(a, b); }
                public static int CompareStatic(MedComp a, MedComp b)
                {
                    // Sorts by account first and falls back to start date and time only when the
                    // accounts tie.
                    int retVal = NORMETOObject.CompareAcctid().Compare((NORMETOObject)a, (NORMETOObject)b);
                    if (retVal != 0)
                        return retVal;
                    return MedComp.CompareStartDateTime().Compare(a, b);
                }
            }
            public class CompareEmpidAndStartDateTime : IComparer<MedComp>
            {
                public int Compare(MedComp a, MedComp b) { return CompareStatic(a, b); }
                public static int CompareStatic(MedComp a, MedComp b)
                {
                    int retVal = NORMETOObject.CompareEmpid().Compare((NORMETOObject)a, (NORMETOObject)b);
                    if (retVal != 0)
                        return retVal;
                    return MedComp.CompareStartDateTime().Compare(a, b);
                }
            }
            public class CompareCustom1 : IComparer<MedComp>
            {
                public int Compare(MedComp a, MedComp b) { return CompareStatic(a, b); }
                public static int CompareStatic(MedComp a, MedComp b)
                {
                    // Start date and time decide first, and the Id comparer settles ties.
                    int retVal = MedComp.CompareStartDateTime().Compare(a, b);
                    if (retVal != 0)
                        return retVal;
                    return NORMETOObject.CompareId().Compare((NORMETOObject)a, (NORMETOObject)b);
                }
            }
            public class CompareCustom2 : IComparer<MedComp>
            {
                public int Compare(MedComp a, MedComp b) { return CompareStatic(a, b); }
                public static int CompareStatic(MedComp a, MedComp b)
                {
                    // Negating the start comparison reverses its order, while ties are still
                    // broken by Id in the Id comparer's own order.
                    int retVal = MedComp.CompareStartDateTime().Compare(a, b);
                    if (retVal != 0)
                        return retVal * -1;
                    return NORMETOObject.CompareId().Compare((NORMETOObject)a, (NORMETOObject)b);
                }
            }
        }

        #endregion IComparers

        /// <summary>
        /// Delegate that takes a product type and a product and returns an array of products.
        /// </summary>
        public delegate CLProduct[] getCLProduct(CLProduct.ProductType cat, CLProduct pro);
        /// <summary>
        /// Catalog members are numbered 0 to 6 in the order listed.
        /// </summary>
        public enum CatalogTypes { abb, wis, odg, ogp, div,edr,clx};
        public enum ExtraInfo { ODrxid, OSrxid };
        public enum eyeType { OD, OS };
        public enum vertType { spherical, toric };
        /// <summary>
        /// Only the three employee variants carry Description text, for use where a readable label
        /// is needed instead of the member name.
        /// </summary>
        public enum textFieldType { Sphere, Cylinder, Axis, Add, Decimal, Employees, [Description("Employees - Provider Only")] Providers, [Description("Employees - Staff Only")] Staff, [Description("Employees - Provider and Staff")] Provider_Staff}
        /// <summary>
        /// Order-type members are numbered 0 to 2 in the order listed.
        /// </summary>
        public enum CatalogOrderTypes { LensFerry, CLButler, Other };
    }
}
