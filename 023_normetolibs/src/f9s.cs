/*
 * F9s pairs a field id with a grid of text values and converts it to and from an "f9" XML element
 * whose "row" children each hold "l" cells. parseXML reads that shape and writeXML produces it.
 * CompareVals orders instances by their first row joined into one string.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Data.Sql;
using System.Collections.Generic;

using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// The constructor stores the given array reference as is.
    /// </summary>
    public class F9s
    {
        public int fid;
        /// <summary>
        /// Rows of cells, which may differ in length. Row 0 is the one CompareVals uses.
        /// </summary>
        public string[][] vals;
        [NonSerialized]
        private static IComparer<F9s> ValsComparer;

        /// <summary>
        /// Record fields whose pick-list holds codes: SmartTextGroup is the preferred language
        /// field, whose codes are shown with the language names.
        /// </summary>
        public enum midcodes
        {
            SmartTextGroup = MedComp.FID_PREFERRED_LANGUAGE
        }

        public F9s(int _fid, string[][] _vals)
        {
            fid = _fid;
            vals = _vals;
        }
        #region static xml functions
        /// <summary>
        /// Reads fid from the attribute. Every child node becomes a row and every grandchild's
        /// InnerText becomes a cell, in document order; element names are not checked.
        /// </summary>
        public static F9s parseXML(XmlElement xml)
        {
            int fid = Field.getAttribInt(xml, "fid");
            List<string[]> vals = new List<string[]>();
            XmlNodeList rowList = xml.ChildNodes;
            for (int i = 0; i < rowList.Count; i++)
            {
                List<string> valslist = new List<string>();
                XmlNodeList colList = rowList[i].ChildNodes;
                for (int j = 0; j < colList.Count; j++)
                {
                    valslist.Add(colList[j].InnerText);
                }
                vals.Add(valslist.ToArray());
            }
            string[][] valsArr = vals.ToArray();
            return new F9s(fid, valsArr);
        }
        /// <summary>
        /// Writes nothing when vals is null or empty. Rows of length zero are skipped, and the
        /// element is appended only if at least one cell was written. So {{}, {}} produces nothing,
        /// while {{"a","b"}} gives one row with two l cells.
        /// </summary>
        public static void writeXML(XmlDocument doc, F9s f)
        {
            if (f.vals == null || f.vals.Length == 0)
                return;
            XmlElement f9 = doc.CreateElement("f9");
            bool any_nonblank = false;
            Field.setAttribInt(f9, "fid", f.fid);
            for (int j = 0; j < f.vals.Length; j++)
            {
                if (f.vals[j].Length == 0) continue;
                XmlElement row = doc.CreateElement("row");
                f9.AppendChild(row);
                for (int i = 0; i < f.vals[j].Length; i++)
                {
                    XmlElement l = doc.CreateElement("l");
                    l.InnerText = f.vals[j][i];
                    row.AppendChild(l);
                    any_nonblank = true;
                }
            }

            if (any_nonblank)
                doc.DocumentElement.AppendChild(f9);
        }
        #endregion static xml functions
        #region Comparers

        /// <summary>
        /// Shared comparer, created on the first call and reused after that.
        /// </summary>
        public static IComparer<F9s> CompareVals()
        {
            if (ValsComparer == null)
                ValsComparer = new ComparerClasses.CompareVals();
            return ValsComparer;
        }

        public class ComparerClasses
        {
            public class CompareVals : IComparer<F9s>
            {
                /// <summary>
                /// Joins each side's first row with NORMETOString.getStrFromList and compares the
                /// two strings. Both instances need at least one row.
                /// </summary>
                public int Compare(F9s recA, F9s recB)
                {
                    string valstrA = NORMETOString.getStrFromList(NORMETOArray.ToList<string>(recA.vals[0]));
                    string valstrB = NORMETOString.getStrFromList(NORMETOArray.ToList<string>(recB.vals[0]));
                    return NORMETOString.CompareNormal().Compare(valstrA, valstrB);
                }
            }
        }
        #endregion Comparers
    }
}
