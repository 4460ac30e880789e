using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Data;
using System.Buffers;

namespace normeto.opti.utilities
{
    public class MeldeVo
    {
        /// <summary>
        /// Gets the an enum type as a List of its values for that enum type.
        /// </summary>
        /// <typeparam name="T">An enum type.</typeparam>
        /// <returns>A List<T> containing its values.</returns>
        public static List<T> GetValues<T>()
        {
            // Enum.GetValues throws for a non-enum T. An enum with no members gives null, not an
            // empty list. Values come back sorted by their underlying value, not in declaration
            // order.
            Array values = Enum.GetValues(typeof(T));
            if (values == null || values.Length < 1)
                return null;

            List<T> valueList = new List<T>();
            for (int i = 0; i < values.Length; i++)
            {
                valueList.Add((T)values.GetValue(i));
            }

            return valueList;
        }

        public static int[] GetIntArrFromArr<T>(T[] arr)
        {
            if (arr == null || arr.Length < 1)
                return null;

            int[] newArr = new int[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                // Converts through the enum's underlying value. An underlying value outside the
                // int range, such as a long or a uint above int.MaxValue, throws
                // OverflowException.
                newArr[i] = Convert.ToInt32(arr[i]);
            }

            return newArr;
        }

        public static int[] GetIntArrFromArr<T>(T[] arr, ArrayPool<int> arrayPool)
        {
            if (arr == null || arr.Length < 1 || arrayPool == null)
                return null;

            // Rent returns an array at least arr.Length long, often longer, so only the first
            // arr.Length slots are filled and callers must not rely on newArr.Length. The caller
            // owns the rented array and should hand it back to the same pool.
            int[] newArr = arrayPool.Rent(arr.Length);
            for (int i = 0; i < arr.Length; i++)
            {
                newArr[i] = Convert.ToInt32(arr[i]);
            }

            return newArr;
        }

        public static int[] GetIntArrFromList<T>(List<T> list)
        {
            if (list == null || list.Count < 1)
                return null;

            int[] newArr = new int[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                newArr[i] = Convert.ToInt32(list[i]);
            }

            return newArr;
        }

        public static int[] GetIntArrFromList<T>(List<T> list, ArrayPool<int> arrayPool)
        {
            if (list == null || list.Count < 1 || arrayPool == null)
                return null;

            // As with the array overload, the rented array may be longer than list.Count, and only
            // the first list.Count entries are written.
            int[] newArr = arrayPool.Rent(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                newArr[i] = Convert.ToInt32(list[i]);
            }

            return newArr;
        }

        /// <summary>
        /// Gets the description of an enum value using the DescriptionAttribute of that value.
        /// </summary>
        /// <param name="value">An enum value with or without DescriptionAttribute</param>
        /// <returns>The description in DescriptionAttribute, if it has one.  Otherwise, the name of the enum value.</returns>
        public static string GetEnumDescription(Enum value)
        {
            Type type = value.GetType();
            FieldInfo fi = type.GetField(value.ToString());

            // The value must be a single defined member. A combined or undefined value has no
            // field of that name, so fi is null here.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// Gets the category of an enum value using the CategoryAttribute of that value.
        /// </summary>
        /// <param name="value">An enum value with or without CategoryAttribute</param>
        /// <returns>The category in CategoryAttribute, if it has one.  Otherwise, the name of the enum value.</returns>
        public static string GetEnumCategory(Enum value)
        {
            Type type = value.GetType();
            FieldInfo fi = type.GetField(value.ToString());

            CategoryAttribute[] attributes = (CategoryAttribute[])fi.GetCustomAttributes(typeof(CategoryAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Category;
            else
                return value.ToString();
        }

        /// <summary>
        /// Gets the description of an enum value using the DescriptionAttribute of the value, using int value as input
        /// </summary>
        /// <param name="type">An enum type.</param>
        /// <param name="intValue">The int value of an enum value with or without DescriptionAttribute</param>
        /// <returns>The description in DescriptionAttribute, if it has one.  Otherwise, the name of the enum value.</returns>
        public static string GetEnumDescription(Type type, int intValue)
        {
            if (type == null)
                return null;

            object value = null;
            DescriptionAttribute[] attributes = null;
            try
            {
                // An undefined number still gives an enum object whose ToString is the digits, so
                // GetField returns null and the result is the number, e.g. 7 gives "7". A non-enum
                // type makes ToObject throw, which is swallowed, so the result is also intValue as
                // text.
                value = Enum.ToObject(type, intValue);
                attributes = null;
                if (value != null)
                {
                    FieldInfo fi = type.GetField(value.ToString());
                    if (fi != null)
                        attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

                }
            }
            catch (Exception ex)
            {

            }

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else if (value != null)
                return value.ToString();
            else
                return intValue.ToString();
        }

        /// <summary>
        /// Gets the name of an enum that has the description of its DescriptionAttribute, or the name of that enum if no DescriptionAttribute is present.
        /// </summary>
        /// <typeparam name="T">An enum type.</typeparam>
        /// <param name="description">
        /// A string from a DescriptionAttribute of an enum or the name of that enum when there is no DescriptionAttribute.
        /// This is the input that must be present for the return of this enum.
        /// Used when you want to get an enum from the text entered in a combo box.
        /// </param>
        /// <returns>The enum whose DescriptionAttribute value or name (if no DescriptionAttribute) equals the description input.</returns>
        public static T GetValueFromDescription<T>(string description)
        {
            var type = typeof(T);
            if (!type.IsEnum) throw new InvalidOperationException();

            // Fields are checked in order and the first match wins. Comparison is case-sensitive.
            // A field that has a DescriptionAttribute is matched only by its description, never by
            // its name.
            foreach (var field in type.GetFields())
            {
                var attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            throw new ArgumentException("Not found.", "description");
        }

        public static string GetBinding(Enum value)
        {
            Type type = value.GetType();
            FieldInfo fi = type.GetField(value.ToString());

            // With no BindingAttribute, the member name is used as the binding path.
            BindingAttribute[] attributes = (BindingAttribute[])fi.GetCustomAttributes(typeof(BindingAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].BindingPath;
            else
                return value.ToString();
        }

        /// <summary>
        /// Takes a specific enum type and putting all of its values into a DataTable
        /// </summary>
        /// <param name="enumType">An enum type.</param>
        /// <returns>
        /// A DataTable containing a Description column, with the enum Value's description/name,
        /// an EnumObj column with the actual enum value, and has a primary of EnumObj.
        /// </returns>
        public static DataTable enumToDataTable(Type enumType, bool addNone)
        {
            DataTable dataTable = new DataTable();

            DataColumn enumDescColumn = new DataColumn("EnumDesc", typeof(string));
            DataColumn enumObjColumn = new DataColumn("EnumObj", Enum.GetUnderlyingType(enumType));
            dataTable.Columns.Add(enumDescColumn);
            dataTable.Columns.Add(enumObjColumn);
            DataColumn[] key ={ enumObjColumn };
            // EnumObj is the primary key, so two names sharing one underlying value make Rows.Add
            // throw a ConstraintException.
            dataTable.PrimaryKey = key;

            string[] enumNames = Enum.GetNames(enumType);
            foreach (string enumName in enumNames)
            {
                // Only a name spelled exactly "None" is skipped, compared case-sensitively.
                if(!addNone && enumName.Equals("None"))
                {
                    continue;
                }

                object enumObj = Enum.Parse(enumType, enumName);
                string enumDesc = GetEnumDescription((Enum) enumObj);

                // GetEnumDescription already falls back to the name, so underscores are replaced
                // only when a DescriptionAttribute holds an empty string. For example, Not_Set
                // with [Description("")] shows "Not Set", while Not_Set with no attribute stays
                // "Not_Set".
                dataTable.Rows.Add(!string.IsNullOrEmpty(enumDesc) ? enumDesc : enumName.Replace('_', ' '), enumObj);
            }

            return dataTable;
        }

        /// <summary>
        /// Takes a specific enum type and putting all of its values into a DataTable
        /// </summary>
        /// <param name="list">A list of an enum type.</param>
        /// <returns>
        /// A DataTable containing a Description column, with the enum Value's description/name,
        /// an EnumObj column with the actual enum value, and has a primary of EnumObj.
        /// </returns>
        public static DataTable enumToDataTable<T>(List<T> list, bool addNone)
        {
            // Unlike the Type overload, a non-enum type, a null list or an empty list gives null
            // instead of a table.
            if (!typeof(T).IsEnum || list == null || list.Count < 1)
                return null;

            DataTable dataTable = new DataTable();

            DataColumn enumDescColumn = new DataColumn("EnumDesc", typeof(string));
            DataColumn enumObjColumn = new DataColumn("EnumObj", Enum.GetUnderlyingType(typeof(T)));
            dataTable.Columns.Add(enumDescColumn);
            dataTable.Columns.Add(enumObjColumn);
            DataColumn[] key ={ enumObjColumn };
            dataTable.PrimaryKey = key;

            // Duplicate entries in the list break the primary key on EnumObj just as aliased
            // values do.
            foreach (T enumTemp in list)
            {
                if (!addNone && enumTemp.ToString().Equals("None"))
                {
                    continue;
                }

                object enumObj = enumTemp;
                string enumDesc = GetEnumDescription((Enum)enumObj);

                dataTable.Rows.Add(!string.IsNullOrEmpty(enumDesc) ? enumDesc : enumTemp.ToString().Replace('_', ' '), enumObj);
            }

            return dataTable;
        }
    }

    public static class EnumExtensions
    {
        public static TAttribute GetAttribute<TAttribute>(this Enum value)
                where TAttribute : Attribute
        {
            var type = value.GetType();
            var name = Enum.GetName(type, value);
            // Returns null when the field has no TAttribute and throws if it has more than one. An
            // undefined value gives a null name, so GetField cannot be used.
            return type.GetField(name)
                .GetCustomAttributes(false)
                .OfType<TAttribute>()
                .SingleOrDefault();
        }
    }

    public class BindingAttribute : Attribute
    {
        public string BindingPath { get; private set; }

        public BindingAttribute(string bindingPath)
        {
            BindingPath = bindingPath;
        }
    }

    public class StringFormatAttribute : Attribute
    {
        public string StringFormat { get; private set; }

        public StringFormatAttribute(string stringFormat)
        {
            StringFormat = stringFormat;
        }
    }

    public class FieldTypeAttribute : Attribute
    {
        public Enum FieldType { get; private set; }

        public FieldTypeAttribute(object fieldType)
        {
            // The argument is typed object so an enum constant can be passed in the attribute.
            // Anything that is not an enum leaves FieldType null.
            FieldType = fieldType as Enum;
        }
    }

    public class IniRegionAttribute : Attribute
    {
        public Enum Region { get; private set; }

        public IniRegionAttribute(object region)
        {
            // As with FieldTypeAttribute, a non-enum argument leaves Region null.
            Region = region as Enum;
        }
    }
}
