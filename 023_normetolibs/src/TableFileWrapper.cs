/*
 * Pairs a numbered table, named in the same base-name-plus-suffix form as SqlTableWrapper, with a
 * list of RennoZa.File entries and an optional minimum and maximum date. The suffix comes from
 * SqlTableWrapper.getTableNumberStr. Its own parseFromTableName splits a full name the same way,
 * except that it has no rule for digits after _v and sets the number to 0 when none can be read.
 */
using static normeto.libs.NORMETOAdmin;
using normeto.opti.utilities;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace normeto.libs
{
    public class TableFileWrapper //#NORMETO_CODE.BLOCK_1 1C START
    {
        public long? tableNumber;
        
        public string tableName;

        public string tableNameRaw;

        public List<RennoZa.File> fileList;

        public DateTime? minDate;

        public DateTime? maxDate;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<TableFileWrapper> TableNameRawComparer;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<TableFileWrapper> TableNumberComparer;

        public TableFileWrapper() { }
        public TableFileWrapper(long? tableNumber, string tableName, string tableNameRaw = null) 
            : this()
        {
            this.tableNumber = tableNumber;
            this.tableName = tableName;
            this.tableNameRaw = tableNameRaw;

            // A tableNameRaw passed in is kept as it is; it is built from base name and number
            // only when missing, so (3, "orders") gives orders_tn3.
            if (string.IsNullOrEmpty(this.tableNameRaw) && !string.IsNullOrEmpty(this.tableName))
                this.tableNameRaw = this.tableName + SqlTableWrapper.getTableNumberStr(null, this.tableNumber);
        }

        public SqlTableWrapper clone() { return (SqlTableWrapper)this.MemberwiseClone(); }

        /// <summary>
        /// Same suffix rules as SqlTableWrapper: empty for a null or non-positive number, with the
        /// _tn prefix only when no tableInfoFid is given.
        /// </summary>
        public string getTableNumberStr(INI_FID_Types? tableInfoFid)
        { return SqlTableWrapper.getTableNumberStr(tableInfoFid, this.tableNumber); }

        /// <summary>
        /// Returns null with success false when there is no base name; otherwise the base name plus
        /// suffix.
        /// </summary>
        public string getTableName(INI_FID_Types? tableInfoFid, out bool success)
        {
            success = false;

            if (string.IsNullOrEmpty(tableName))
                return null;

            StringBuilder sb = new StringBuilder(tableName);
            sb.Append(getTableNumberStr(tableInfoFid));
            success = true;

            return sb.ToString();
        }


        public static TableFileWrapper parseFromTableName(string tableNameRaw)
        {
            if (string.IsNullOrEmpty(tableNameRaw))
                return null;


            TableFileWrapper t = new TableFileWrapper();

            // Kept whole, as in SqlTableWrapper, because their trailing digits are part of the
            // name.
            if (tableNameRaw.Equals("bill_mod2") || tableNameRaw.Equals("diag_code_icd10"))
            {
                t.tableNameRaw = t.tableName = tableNameRaw;
                return t;
            }

            t.tableNameRaw = tableNameRaw;


            int lastIndexOf_tn = tableNameRaw.LastIndexOf("_tn");

            int? firstNumIndex = null;

            string tableNum = null;

            if (lastIndexOf_tn > -1)
                tableNum = tableNameRaw.Substring(lastIndexOf_tn + 3, tableNameRaw.Length - lastIndexOf_tn - 3);
            else
            {
                StringBuilder tableNumSb = new StringBuilder();
                // Only the final run of digits counts, and unlike SqlTableWrapper, digits after _v
                // are not skipped, so orders_v2 gives base name orders_v and number 2.
                for (int i = 0; i < tableNameRaw.Length; i++)
                {
                    if (Char.IsDigit(tableNameRaw[i]))
                    {
                        tableNumSb.Append(tableNameRaw[i]);
                        if (!firstNumIndex.HasValue)
                            firstNumIndex = i;
                    }
                    else
                    {
                        tableNumSb = new StringBuilder();
                        firstNumIndex = null;
                    }
                }
                tableNum = tableNumSb.ToString();
            }

            long temp = -1;
            // Unlike SqlTableWrapper, an unreadable number becomes 0 rather than null, and
            // getTableNumberStr turns 0 into an empty suffix; a plain name such as orders also
            // ends up with 0.
            if (long.TryParse(tableNum, out temp))
                t.tableNumber = temp;
            else
                t.tableNumber = 0;
            
            // With neither _tn nor a trailing digit run, the whole name is the base name.
            if (lastIndexOf_tn < 0 && !firstNumIndex.HasValue)
            {
                t.tableNameRaw = t.tableName = tableNameRaw;
                return t;
            }

            if (lastIndexOf_tn > -1)
                t.tableName = tableNameRaw.Substring(0, lastIndexOf_tn);
            else
                t.tableName = tableNameRaw.Substring(0, firstNumIndex.Value);

            t.tableNameRaw = tableNameRaw;

            return t;
        }


        //#NORMETO_CODE.BLOCK_2 2A START
        #region Comparer
        #region Compare
        public static IComparer<TableFileWrapper> CompareTableNameRaw()
        {
            if (TableNameRawComparer == null)
                TableNameRawComparer = new ComparerClasses.CompareTableNameRaw();

            return TableNameRawComparer;
        }

        public static IComparer<TableFileWrapper> CompareTableNumber()
        {
            if (TableNumberComparer == null)
                TableNumberComparer = new ComparerClasses.CompareTableNumber();

            return TableNumberComparer;
        }

        public class ComparerClasses
        {
            public class CompareTableNameRaw : IComparer<TableFileWrapper>
            {
                public int Compare(TableFileWrapper indexA, TableFileWrapper indexB)
                { return CompareStatic(indexA, indexB); }
                public static int CompareStatic(TableFileWrapper indexA, TableFileWrapper indexB)
                { return NORMETOString.CompareNormal().Compare(indexA.tableNameRaw, indexB.tableNameRaw); }
            }

            public class CompareTableNumber : IComparer<TableFileWrapper>
            {
                public int Compare(TableFileWrapper indexA, TableFileWrapper indexB)
                { return CompareStatic(indexA, indexB); }
                /// <summary>
                /// Because parsing stores 0 instead of null, parsed tables without a number compare
                /// as number 0.
                /// </summary>
                public static int CompareStatic(TableFileWrapper indexA, TableFileWrapper indexB)
                { return NORMETOLong.CompareNullable().Compare(indexA.tableNumber, indexB.tableNumber); }
            }
        }
        #endregion
        #endregion
        //#NORMETO_CODE.BLOCK_2 2A END
    }
}
