/*
 * Describes one computed result, either a single value or a list of category data, labelled with a
 * DataField, a name and a description. getFormattedValueString turns a single value into display
 * text according to valueType. setDategoryDataValueDescSortedList builds a reversed, value-ordered
 * copy of the category list. clone copies the labels and value and clones each category entry.
 * Cached static comparers order results by DataField, by name, or by both.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using WPFPieChart;

namespace ZendeNo
{
    public class ResultDataWrapper
    {
        public DataField DataField;
        public String DataName;
        public String DataDescription;
        public DataType dataType;
        /// <summary>
        /// Inside this class, ValueType names the nested enum below, not System.ValueType.
        /// </summary>
        public ValueType valueType;
        /// <summary>
        /// Filled by the list constructor; the value constructor leaves it null.
        /// </summary>
        public List<CategoryData> categoryData_sorted_list;
        public List<CategoryData> categoryData_valueDescSorted_list;
        /// <summary>
        /// Not set by either constructor or by clone.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<AssetClass> dataObsColl;
        /// <summary>
        /// Holds a boxed number when the value constructor is used. getFormattedValueString expects
        /// a Double for Decimal and Money, and a Double or an int for Number.
        /// </summary>
        public Object value;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<ResultDataWrapper> DataCategoryComparer;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<ResultDataWrapper> DataNameComparer;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<ResultDataWrapper> DataCategoryAndDataNameComparer;

        public ResultDataWrapper()
        {

        }

        public ResultDataWrapper(DataField dataField, String dataName, String dataDescription, DataType dataType, ValueType valueType, List<CategoryData> categoryDataList)
        {
            this.DataField = dataField;
            this.DataName = dataName;
            this.DataDescription = dataDescription;
            this.dataType = dataType;
            this.valueType = valueType;
            this.categoryData_sorted_list = categoryDataList;
        }
        public ResultDataWrapper(DataField dataCategory, String dataName, String dataDescription, DataType dataType, ValueType valueType, Object value)
        {
            this.DataField = dataCategory;
            this.DataName = dataName;
            this.DataDescription = dataDescription;
            this.dataType = dataType;
            this.valueType = valueType;
            this.value = value;
        }

        /// <summary>
        /// Decimal and Money unbox value as Double, which throws if value holds another type such
        /// as an int. Math.Round rounds half to even, so 2.25 becomes 2.2. Money of 1234.5 gives
        /// "$1,234.50" under an en-US culture. Number holding any other type, or an unmatched
        /// valueType, yields an empty string.
        /// </summary>
        public String getFormattedValueString()
        {
            if (this.valueType.Equals(ValueType.Decimal))
            {
                Double temp = Math.Round((Double)this.value, 1);
                return String.Format("{0:N1}", temp);
            }
            else if (this.valueType.Equals(ValueType.Money))
            {
                Double temp = Math.Round((Double)this.value, 2);
                return String.Format("${0:N2}", temp);
            }
            else if (this.valueType.Equals(ValueType.Number))
            {
                if (this.value is Double)
                {
                    Double temp = Math.Round((Double)this.value, 1);
                    return String.Format("{0:N1}", temp);
                }
                else if (this.value is int)
                {
                    // Whole numbers print without group separators, unlike the N1 path for
                    // doubles, so 1234 shows as "1234".
                    return ((int)this.value).ToString();
                }
            }
            return String.Empty;
        }
        /// <summary>
        /// Does nothing when the sorted list is null or empty, so any earlier descending list is
        /// left as it was. Otherwise it copies the list, sorts the copy with
        /// CategoryData.CompareDoubleValue, and reverses it.
        /// </summary>
        public void setDategoryDataValueDescSortedList()
        {
            if (ValneVo.NotNullOrEmpty(this.categoryData_sorted_list) == false)
            {
                return;
            }
            this.categoryData_valueDescSorted_list = ValneVo.getNewList(this.categoryData_sorted_list);
            ValneVo.Sort(ref this.categoryData_valueDescSorted_list, CategoryData.CompareDoubleValue());
            ValneVo.reverse(this.categoryData_valueDescSorted_list);
        }
        /// <summary>
        /// Labels and value are copied by assignment, so a reference-type value is shared between
        /// the two results. An empty source list leaves the clone's list null. The descending list
        /// and dataObsColl are not copied, so the clone needs setDategoryDataValueDescSortedList to
        /// rebuild the descending list.
        /// </summary>
        public ResultDataWrapper clone()
        {
            ResultDataWrapper rdw = new ResultDataWrapper();
            rdw.DataField = this.DataField;
            rdw.DataName = this.DataName;
            rdw.DataDescription = this.DataDescription;
            rdw.dataType = this.dataType;
            rdw.valueType = this.valueType;
            rdw.value = this.value;
            if (ValneVo.NotNullOrEmpty(this.categoryData_sorted_list))
            {
                rdw.categoryData_sorted_list = new List<CategoryData>();
                foreach (CategoryData cd in this.categoryData_sorted_list)
                {
                    CategoryData cdClone = cd.clone();
                    rdw.categoryData_sorted_list.Add(cdClone);
                }
            }
            return rdw;
        }


#region Comparer Class Methods

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<ResultDataWrapper> CompareDataCategory()
        {
            // Comparers are created on first request, stored in the static fields and reused by
            // later calls.
            if (ResultDataWrapper.DataCategoryComparer == null)
            {
                ResultDataWrapper.DataCategoryComparer = new ResultDataWrapper.ComparerClasses.CompareDataCategory();
            }
            return ResultDataWrapper.DataCategoryComparer;
        }

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<ResultDataWrapper> CompareDataName()
        {
            if (ResultDataWrapper.DataNameComparer == null)
            {
                ResultDataWrapper.DataNameComparer = new ResultDataWrapper.ComparerClasses.CompareDataName();
            }
            return ResultDataWrapper.DataNameComparer;
        }

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<ResultDataWrapper> CompareDataCategoryAndDataName()
        {
            if (ResultDataWrapper.DataCategoryAndDataNameComparer == null)
            {
                ResultDataWrapper.DataCategoryAndDataNameComparer = new ResultDataWrapper.ComparerClasses.CompareDataCategoryAndDataName();
            }
            return ResultDataWrapper.DataCategoryAndDataNameComparer;
        }

        #region Comparer Classes
        public class ComparerClasses
        {
            public class CompareDataCategory : IComparer<ResultDataWrapper>
            {
                public int Compare(ResultDataWrapper a, ResultDataWrapper b)
                {
                    return ResultDataWrapper.ComparerClasses.CompareDataCategory.CompareStatic(a, b);
                }
                public static int CompareStatic(ResultDataWrapper a, ResultDataWrapper b)
                {
                    // Orders by the DataField's integer value.
                    return NORMETOInt.CompareNormal().Compare((int)a.DataField, (int)b.DataField);
                }
            }
            public class CompareDataName : IComparer<ResultDataWrapper>
            {
                public int Compare(ResultDataWrapper a, ResultDataWrapper b)
                {
                    return ResultDataWrapper.ComparerClasses.CompareDataName.CompareStatic(a, b);
                }
                public static int CompareStatic(ResultDataWrapper a, ResultDataWrapper b)
                {
                    return NORMETOString.CompareNormal().Compare(a.DataName, b.DataName);
                }
            }
            public class CompareDataCategoryAndDataName : IComparer<ResultDataWrapper>
            {
                public int Compare(ResultDataWrapper a, ResultDataWrapper b)
                {
                    return ResultDataWrapper.ComparerClasses.CompareDataCategoryAndDataName.CompareStatic(a, b);
                }
                public static int CompareStatic(ResultDataWrapper a, ResultDataWrapper b)
                {
                    // DataField decides first, and DataName only orders results within the same
                    // field.
                    int tempCompare = ResultDataWrapper.ComparerClasses.CompareDataCategory.CompareStatic(a, b);
                    if (tempCompare != 0)
                    {
                        return tempCompare;
                    }
                    else
                    {
                        return ResultDataWrapper.ComparerClasses.CompareDataName.CompareStatic(a, b);
                    }
                }
            }
        }
#endregion
#endregion

#region Enum Methods

        public enum DataType { Graph, Value };
        /// <summary>
        /// Selects the branch in getFormattedValueString: one decimal for Decimal and for double
        /// Numbers, and two decimals with a dollar sign for Money.
        /// </summary>
        public enum ValueType { Number, Decimal, Money };
#endregion
    }
}
