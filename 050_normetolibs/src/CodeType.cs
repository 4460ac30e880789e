/*
 * Classifies a code with a numeric id, a display string, a nullable Type and a nullable SubType,
 * and serializes to XML under short names. Clone is a memberwise copy. Every field is a value
 * type, a nullable enum or a string, so the copy shares nothing that can change. getCodeTypeDT
 * builds a fixed three-row table of Billing, Diagnosis and Modifier types for binding, keyed by
 * id.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

using System.Xml.Serialization;

namespace normeto.libs
{
    [System.Xml.Serialization.XmlRoot("codeType"), System.Xml.Serialization.XmlType("codeType")]
    [Serializable()]
    public class CodeType : ICloneable
    {
        /// <summary>
        /// XML stores these by name, but the underlying int of each member comes from its position,
        /// so reordering changes those numbers.
        /// </summary>
        public enum Type
        {
            None,
            Diagnosis,
            Billing,
            Modifier,
            Progenity,
            Problem,
            System,
            SnomedCoreProblem,
            ICD9_CM,
            Cancellation,
            CPT,
            ICD_10_CM,
            RX_NORM,
            UMLS_IMMUNIZATIONS,
            ALL_IN_UMLS_DB,
            Procedure,
            OBSERVATION_METHOD,
            Longitudinal_Code_Title,
            ICD10_Code_Title
        }
        public enum SubType
        {
            None,
            PqrsMeasure,
            ProfFee
        }
        public enum GarteLix_Db_Code_Tables
        {
            Billing,
            Diag_Code,
            Diag_Code_ICD10
        }

        // ===== MEMBERS ================================

        [System.Xml.Serialization.XmlElement("id")]
        public int id;
        [System.Xml.Serialization.XmlElement("typeStr")]
        public string typeString;

        [System.Xml.Serialization.XmlElement("type")]
        public Nullable<CodeType.Type> type;
        [System.Xml.Serialization.XmlElement("subType")]
        public Nullable<CodeType.SubType> subType;


        // ===== CONSTRUCTORS ===========================
        public CodeType()
        {
            // -1 marks a CodeType with no id. The type-only constructor keeps it through this().
            this.id = -1;
        }
        public CodeType(Nullable<CodeType.Type> type) : this()
        {
            this.type = type;
        }
        /// <summary>
        /// Does not chain to this(), so id comes only from the argument.
        /// </summary>
        public CodeType(int id, string typeString, Nullable<CodeType.Type> type)
        {
            this.id = id;
            this.typeString = typeString;
            this.type = type;
        }

        // ==============================================

        // ===== CLONE ==================================

        public object Clone() { return MemberwiseClone(); }
        
        // ==============================================

        // ===== ToDataTable ============================

        public static System.Data.DataTable getCodeTypeDT()
        {
            List<CodeType> ctList = new List<CodeType>();

            // Ids 0, 1 and 2 are fixed here and become the primary key.
            // CodeRangeCollection.addNone builds its Modifier type with the same id 2.
            ctList.Add(new CodeType(0, "Billing", CodeType.Type.Billing));
            ctList.Add(new CodeType(1, "Diagnosis", CodeType.Type.Diagnosis));
            ctList.Add(new CodeType(2, "Modifier", CodeType.Type.Modifier));

            System.Data.DataTable dt = new System.Data.DataTable("CodeTypes");
            DataColumn dCol0 = new DataColumn("CodeTypeID", System.Type.GetType("System.Int32"));
            DataColumn dCol1 = new DataColumn("CodeTypeObj", System.Type.GetType("normeto.libs.CodeType"));
            DataColumn dCol2 = new DataColumn("CodeType", System.Type.GetType("System.String"));
            // Declared with typeof instead of a type-name lookup. Each row starts this column as
            // null.
            DataColumn dCol3 = new DataColumn("CodeDT", typeof(System.Data.DataTable));

            dt.Columns.Add(dCol0);
            dt.Columns.Add(dCol1);
            dt.Columns.Add(dCol2);
            dt.Columns.Add(dCol3);

            DataColumn[] primaryKeyCols = new DataColumn[1];
            primaryKeyCols[0] = dCol0;

            dt.PrimaryKey = primaryKeyCols;

            foreach (CodeType c in ctList)
            {
                System.Data.DataRow row = dt.NewRow();
                row["CodeTypeID"] = c.id;
                row["CodeTypeObj"] = c;
                row["CodeType"] = c.typeString;
                row["CodeDT"] = null;
                dt.Rows.Add(row);
            }
            return dt;
        }

        // ==============================================
    }
}
