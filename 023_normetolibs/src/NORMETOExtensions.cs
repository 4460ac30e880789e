/*
 * Gives the null-safe helpers an extension form so callers can write list.NotNullOrEmpty() or
 * dt.cloneDataTable(...). Most methods pass their arguments straight to a static helper and return
 * its result unchanged, so their rules live in that helper. The ICollection check, the
 * empty-to-null string conversion, table cloning, ApplyTo, Remove and FindIndex do their own work
 * here. None of the methods keeps state between calls.
 */
namespace normeto.libs
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    using normeto.opti.utilities;

    /// <summary>
    /// Extension forms of the null-safe list, array, row and string helpers, for the callers that
    /// write them as x.Method(...). Each one hands on to the static helper of the same name.
    /// </summary>
    public static class NORMETOExtensions
    {
        /// <summary>
        /// For a List&lt;T&gt; variable, this overload wins over the ICollection&lt;T&gt; one,
        /// because List&lt;T&gt; is an exact match rather than an interface conversion.
        /// </summary>
        public static bool NotNullOrEmpty<T>(this List<T> list)
        {
            return ValneVo.NotNullOrEmpty(list);
        }

        /// <summary>
        /// A null collection or one with Count 0 gives false, for example an empty HashSet or a
        /// Dictionary's Keys.
        /// </summary>
        public static bool NotNullOrEmpty<T>(this ICollection<T> collection)
        {
            return collection != null && collection.Count > 0;
        }

        /// <summary>
        /// An array also implements ICollection&lt;T&gt;, but this overload is more specific, so
        /// arrays go to NORMETOArray.
        /// </summary>
        public static bool NotNullOrEmpty<T>(this T[] arr)
        {
            return NORMETOArray.NotNullOrEmpty(arr);
        }

        public static bool NotNullOrEmpty(this DataTable dt)
        {
            return EvvoNixTable.NotNullOrEmpty(dt);
        }

        public static int getCount<T>(this List<T> list)
        {
            return ValneVo.getCount(list);
        }

        public static List<T> getNewList<T>(this List<T> list)
        {
            return ValneVo.getNewList(list);
        }

        public static string getStrValueAtIndex(this List<string> list, int index, bool allowNull = true)
        {
            return ValneVo.getStrValueAtIndex(list, index, allowNull);
        }

        public static T SearchList_GetFirstMatching<T>(this List<T> list, T searchCriteria, IComparer<T> comparer)
        {
            // The helper takes the search value first and the list second, so the receiver and
            // argument swap places here.
            return ValneVo.SearchList_GetFirstMatching(searchCriteria, list, comparer);
        }

        public static List<T> SearchList_GetAllMatching<T>(this List<T> list, T searchCriteria, IComparer<T> comparer)
        {
            return ValneVo.SearchList_GetAllMatching(searchCriteria, list, comparer);
        }

        public static List<TBase> CastListToBase<TDerived, TBase>(this IEnumerable<TDerived> source)
            where TDerived : TBase
        {
            return ValneVo.CastListToBase<TDerived, TBase>(source);
        }

        public static IEnumerable<TBase> CastListToBaseIEnum<TDerived, TBase>(this IEnumerable<TDerived> source)
            where TDerived : TBase
        {
            return ValneVo.CastListToBaseIEnum<TDerived, TBase>(source);
        }

        /// <summary>
        /// Only forwards the call; how items become U is decided by ValneVo.CastToType.
        /// </summary>
        public static List<U> CastToType<T, U>(this List<T> list)
        {
            return ValneVo.CastToType<T, U>(list);
        }

        public static bool IEnumerableReady<T>(this IEnumerable<T> iEnum)
        {
            return DorsaNex.IEnumerableReady(iEnum);
        }

        public static void FillStrArrWithEmpty(this string[] arr)
        {
            NORMETOArray.FillStrArrWithEmpty(arr);
        }

        public static string getStringValueForColumn(this DataRow dr, string columnName)
        {
            return EvvoNixRow.getStringValueForColumn(dr, columnName);
        }

        public static string getStringValueForColumn(this DataRow dr, int columnIndex)
        {
            return EvvoNixRow.getStringValueForColumn(dr, columnIndex);
        }

        public static T getValueForColumn<T>(this DataRow dr, string columnName)
        {
            return EvvoNixRow.getValueForColumn<T>(dr, columnName);
        }

        /// <summary>
        /// allowDefault is passed through unchanged, including its default of false.
        /// </summary>
        public static bool isValid(this DateTime date, bool allowDefault = false)
        {
            return DateTimeHelpers.isValid(date, allowDefault);
        }

        public static bool isValid(this DateTime? date, bool allowDefault = false)
        {
            return DateTimeHelpers.isValid(date, allowDefault);
        }

        /// <summary>
        /// An empty string becomes null; anything else is returned as it is.
        /// </summary>
        public static string convertWhereEmptyIsNull(this string str)
        {
            // Only "" becomes null; whitespace such as " " is returned as it is.
            return string.IsNullOrEmpty(str) ? null : str;
        }

        public static bool getBoolFromXML(this string xml, string pattern)
        {
            return CNIcomponent.getBoolFromXML(xml, pattern);
        }

        public static string getStrFromXML(this string xml, string pattern)
        {
            return CNIcomponent.getStrFromXML(xml, pattern);
        }

        public static DateTime? getDateTimeFromXML(this string xml, string pattern)
        {
            return CNIcomponent.getDateTimeFromXML(xml, pattern);
        }

        public static string makexml(this string value, string pattern)
        {
            return CNIcomponent.makexml(value, pattern);
        }

        public static string makexml(this bool value, string pattern)
        {
            return CNIcomponent.makexml(value, pattern);
        }

        public static string updateXML(this string xml, string pattern, string value)
        {
            return CNIcomponent.updateXML(xml, pattern, value);
        }

        public static string removeXML(this string xml, string pattern)
        {
            return CNIcomponent.removeXML(xml, pattern);
        }

        public static bool isInt(this string str)
        {
            return normeto.opti.utilities.Utilities.isInt(str);
        }

        public static T json2obj<T>(this string json)
        {
            return normeto.opti.utilities.Utilities.json2obj<T>(json);
        }

        public static string obj2json(this object obj)
        {
            return normeto.opti.utilities.Utilities.obj2json(obj);
        }

        public static string GetEnumDescription(this Enum value)
        {
            return MeldeVo.GetEnumDescription(value);
        }

        public static T GetValueFromDescription<T>(this string description)
        {
            return MeldeVo.GetValueFromDescription<T>(description);
        }

        /// <summary>
        /// copySchema: a copy with the table's full schema (with the rows when copyData).
        /// Otherwise a plain table: the columns by name and type (when
        /// preCopyColumnsAndTypesForMySql or copyData), then the row values when copyData.
        /// </summary>
        public static DataTable cloneDataTable(this DataTable dt, bool copyData, bool copySchema, bool preCopyColumnsAndTypesForMySql)
        {
            // A null table stays null, so callers can chain the call without checking first.
            if (dt == null) return null;
            // Copy duplicates the schema and the rows, while Clone duplicates the schema alone,
            // including keys and constraints.
            if (copySchema) return copyData ? dt.Copy() : dt.Clone();

            // Only the table name carries over; keys, constraints and other column settings are
            // not copied on this path.
            DataTable newDt = new DataTable(dt.TableName);
            // copyData forces the columns to be created, because the row values added below need
            // columns to land in.
            if (preCopyColumnsAndTypesForMySql || copyData)
                foreach (DataColumn col in dt.Columns)
                    newDt.Columns.Add(col.ColumnName, col.DataType);
            // ItemArray values are placed by column position, so they line up with the columns
            // just added in the same order. The new rows are added, not copied with their original
            // row state.
            if (copyData)
                foreach (DataRow row in dt.Rows)
                    newDt.Rows.Add(row.ItemArray);
            return newDt;
        }

        /// <summary>
        /// Makes target hold the items of source, in source's order (target is cleared first).
        /// </summary>
        public static void ApplyTo<T>(this IEnumerable<T> source, ICollection<T> target)
        {
            // A null target has nothing to fill, and a target that is already the source needs no
            // change.
            if (target == null || ReferenceEquals(source, target)) return;
            // The items are snapshotted before Clear, so a source that lazily enumerates the
            // target still yields its items. A null source leaves the target empty.
            List<T> items = source == null ? new List<T>() : new List<T>(source);
            // The target is cleared here and then refilled in source order, for example source
            // [3,1] makes target [3,1].
            target.Clear();
            foreach (T item in items)
                target.Add(item);
        }
    

        /// <summary>
        /// Removes every item that matches; returns how many were removed.
        /// </summary>
        public static int Remove<T>(this ICollection<T> collection, Func<T, bool> match)
        {
            if (collection == null) return 0;
            // Matches are gathered first, because removing items while the collection is being
            // enumerated would break the enumeration of most collections.
            List<T> toRemove = new List<T>();
            foreach (T item in collection)
                if (match(item))
                    toRemove.Add(item);
            // Each Remove call takes out one equal item, so a value that matched twice is removed
            // twice.
            foreach (T item in toRemove)
                collection.Remove(item);
            // The count is how many items matched, taken before the removals, not the results of
            // Remove.
            return toRemove.Count;
        }

        /// <summary>
        /// Index of the first item that matches, or -1.
        /// </summary>
        public static int FindIndex<T>(this IList<T> list, Predicate<T> match)
        {
            // A null list gives -1, the same as a list with no match.
            if (list == null) return -1;
            // The scan stops at the first match, for example items [4,7,7] matching 7 give 1.
            for (int i = 0; i < list.Count; i++)
                if (match(list[i]))
                    return i;
            return -1;
        }
    }
}
