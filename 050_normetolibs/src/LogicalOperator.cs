/*
 * Wraps a nullable Operator with an int id that copies the enum's value when an operator is given
 * and stays -1 otherwise. ToString shows And and Or by name and every other case, including no
 * value, as "None". getLogicalOperatorDT builds a binding table keyed by that id, with a "None"
 * row first and then And and Or.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

using System.Xml.Serialization;

namespace normeto.libs
{
    [System.Xml.Serialization.XmlRoot("lop"), System.Xml.Serialization.XmlType("lop")]
    [Serializable()]
    public class LogicalOperator : ICloneable
    {
        /// <summary>
        /// Ids come from position: And 0, Or 1, None 2, inclusive 3. The id is written to XML as an
        /// int, so reordering shifts what a stored id means.
        /// </summary>
        public enum Operator
        {
            And,
            Or,
            None,
            inclusive
        }

        // ===== MEMBERS ================================

        [System.Xml.Serialization.XmlElement("id")]
        public int id;

        [System.Xml.Serialization.XmlElement("opType")]
        public Nullable<LogicalOperator.Operator> opType;

        // ===== CONSTRUCTORS ===========================
        public LogicalOperator()
        {
            // -1 means no operator. The nullable constructor uses the same value when given null.
            id = -1;
        }
        public LogicalOperator(Nullable<Operator> op)
        {
            id = -1;
            opType = op;
            // Example: Operator.Or gives id 1, while null keeps id -1 and opType stays null.
            if (op.HasValue)
                id = (int)opType.Value;
        }
        // ==============================================

        // ===== CLONE ==================================

        public object Clone() { return MemberwiseClone(); }
        
        // ==============================================

        // ===== TO STRING ==============================
        
        public override string ToString()
        {
            // Both None and inclusive fall through to "None", just like a missing value.
            if (!this.opType.HasValue)
                return "None";
            else
            {
                if (this.opType.Value.Equals(Operator.And))
                    return "And";
                else if (this.opType.Value.Equals(Operator.Or))
                    return "Or";
                else
                    return "None";
            }
        }
        
        // ==============================================

        // ===== ToDataTable ============================

        public static System.Data.DataTable getLogicalOperatorDT()
        {
            List<LogicalOperator> lopList = new List<LogicalOperator>();

            LogicalOperator opAnd = new LogicalOperator(Operator.And);
            LogicalOperator opOr = new LogicalOperator(Operator.Or);

            lopList.Add(opAnd);
            lopList.Add(opOr);

            System.Data.DataTable dt = new System.Data.DataTable("LogicalOperators");
            DataColumn dCol0 = new DataColumn("OpID", System.Type.GetType("System.Int32"));
            DataColumn dCol1 = new DataColumn("OpObj", System.Type.GetType("normeto.libs.LogicalOperator"));
            DataColumn dCol2 = new DataColumn("Op", System.Type.GetType("System.String"));
            DataColumn dCol3 = new DataColumn("CodeDescription", System.Type.GetType("System.String"));

            dt.Columns.Add(dCol0);
            dt.Columns.Add(dCol1);
            dt.Columns.Add(dCol2);
            dt.Columns.Add(dCol3);

            DataColumn[] primaryKeyCols = new DataColumn[1];
            primaryKeyCols[0] = dCol0;

            dt.PrimaryKey = primaryKeyCols;

            foreach (LogicalOperator lop in lopList)
            {
                System.Data.DataRow row = dt.NewRow();
                row["OpID"] = lop.id;
                row["OpObj"] = lop;
                row["Op"] = lop.ToString();
                dt.Rows.Add(row);
            }
            // Add a Null Literal row
            System.Data.DataRow row2 = dt.NewRow();
            // -1 is the id that LogicalOperator(null) produces, and it does not clash with the
            // keys 0 and 1 of the And and Or rows.
            row2["OpID"] = -1;
            row2["OpObj"] = new LogicalOperator(null);
            row2["Op"] = "None";
            // Inserted at index 0 so "None" comes first in row order, ahead of And and Or.
            dt.Rows.InsertAt(row2, 0);

            return dt;
        }
        
        // ==============================================

    }
}
