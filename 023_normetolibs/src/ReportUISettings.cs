/*
 * Holds report UI choices: which period levels the list views show and which default categories
 * become columns. getColumnInfo flattens the enabled defaults of each category into parallel
 * arrays of column names, types, widths and tag objects.
 */
using System;
using System.Collections.Generic;
using VelteRix;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class ReportUISettings
    {
        public List<RecordPeriod.Type> lvTypeList;
        public DefaultReportSettings defaultReportSettings;

        public ReportUISettings(List<RecordPeriod.Type> lvTypeList)
            : this(lvTypeList, null)
        {
        }
        public ReportUISettings(List<RecordPeriod.Type> lvTypeList, DefaultReportSettings defaultReportSettings)
        {
            this.lvTypeList = lvTypeList;

            // A null or empty list falls back to all five levels, from Main down to Day.
            if (!ValneVo.NotNullOrEmpty(this.lvTypeList))
            {
                this.lvTypeList = new List<RecordPeriod.Type>();
                this.lvTypeList.Add(RecordPeriod.Type.Main);
                this.lvTypeList.Add(RecordPeriod.Type.Year);
                this.lvTypeList.Add(RecordPeriod.Type.Month);
                this.lvTypeList.Add(RecordPeriod.Type.Week);
                this.lvTypeList.Add(RecordPeriod.Type.Day);
            }

            this.defaultReportSettings = defaultReportSettings;
        }
    }
    public class DefaultReportSettings
    {
        public List<DefaultCategory> defaultCategoryList;

        public DefaultReportSettings()
            : this(null)
        {
        }
        public DefaultReportSettings(List<DefaultCategory> defaultCategoryList)
        {
            this.defaultCategoryList = defaultCategoryList;

            // defaultCategoryList is non-null after construction, so callers can add to it
            // directly.
            if (this.defaultCategoryList == null)
                this.defaultCategoryList = new List<DefaultCategory>();
        }
        public void getColumnInfo(out string[] columnNames, out string[] columnTypes, out int[] columnLVWidths, out object[] objs)
        {
            //Initialize Out Variables
            columnNames = columnTypes = null;
            columnLVWidths = null;
            objs = null;

            // The outs start null and are set only at the end, so an early return or a list with
            // no enabled defaults leaves all four null.
            List<string> columnNameList = new List<string>();
            List<string> columnTypeList = new List<string>();
            List<int> columnLVWidthList = new List<int>();
            List<object> objList = new List<object>();

            if (!ValneVo.NotNullOrEmpty(defaultCategoryList))
                return;

            for (int i = 0; i < defaultCategoryList.Count; i++)
            {
                DefaultCategory defaultCategory = defaultCategoryList[i];
                if (!ValneVo.NotNullOrEmpty(defaultCategory.defaultList))
                    continue;

                bool hasEnable = false;

                List<string> innerColumnNameList = new List<string>();
                List<string> innerColumnTypeList = new List<string>();
                List<int> innerColumnLVWidthList = new List<int>();
                List<object> innerObjList = new List<object>();

                // Only enabled defaults become columns; a category whose defaults are all disabled
                // adds nothing, not even its header.
                for (int j = 0; j < defaultCategory.defaultList.Count; j++)
                {
                    Default _default = defaultCategory.defaultList[j];
                    if (!_default.enabled)
                        continue;

                    hasEnable = true;

                    innerColumnNameList.Add(_default.defaultName);
                    innerColumnTypeList.Add("long");
                    innerColumnLVWidthList.Add(100);

                    object[] groupingObjArr = new object[]
                        {
                            defaultCategory,
                            _default
                        };
                    innerObjList.Add(groupingObjArr);
                }

                if (!hasEnable)
                    continue;

                // Each category with an enabled default yields a header column followed by its
                // defaults' columns; for example, category A with defaults x (enabled), y
                // (disabled) and z (enabled) adds names [A's name, x, z] and objs [A, {A, x}, {A,
                // z}], each typed "long" and 100 wide.
                columnNameList.Add(Default.getCategoryNameFromCategory(defaultCategory.category));
                columnTypeList.Add("long");
                columnLVWidthList.Add(100);
                objList.Add(defaultCategory);

                columnNameList.AddRange(innerColumnNameList);
                columnTypeList.AddRange(innerColumnTypeList);
                columnLVWidthList.AddRange(innerColumnLVWidthList);
                objList.AddRange(innerObjList);
            }

            // The four lists always grow together, so this check passes exactly when at least one
            // column was added.
            if (ValneVo.NotNullOrEmpty(columnNameList) && ValneVo.NotNullOrEmpty(columnTypeList) && ValneVo.NotNullOrEmpty(columnLVWidthList) && ValneVo.NotNullOrEmpty(objList))
            {
                columnNames = columnNameList.ToArray();
                columnTypes = columnTypeList.ToArray();
                columnLVWidths = columnLVWidthList.ToArray();
                objs = objList.ToArray();
            }
        }
    }
}
