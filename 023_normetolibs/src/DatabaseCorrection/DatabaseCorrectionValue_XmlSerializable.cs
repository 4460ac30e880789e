/*
 * XML-serializable form of a correction record: the correction type as element cti and the applied
 * version as element cvn, under the element name dcv. The correction task keeps a list of these in
 * DatabaseCorrectionData to record what has run, and DatabaseCorrectionCollection uses the same
 * type to list the corrections and their target versions. Lookups and sorted inserts in both lists
 * go through CompareCorrectionType, which matches on the type alone, so each list is handled as
 * one entry per correction type.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs.DatabaseCorrection
{
    [Serializable]
    [XmlRoot("dcv")]
    [XmlType("dcv")]
    public class DatabaseCorrectionValue_XmlSerializable
    {
        #region members

        /// <summary>
        /// Raw enum number, the same value that DatabaseCorrectionValue stores in its type column.
        /// </summary>
        [XmlElement(ElementName = "cti")]
        public int correctionTypeInt = 0;
        [XmlElement(ElementName = "cvn")]
        public int correctionVersionNumber = 0;

        #endregion

        #region static members

        /// <summary>
        /// Created lazily by CompareCorrectionType and reused after that.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private static IComparer<DatabaseCorrectionValue_XmlSerializable> CorrectionTypeComparer = null;

        #endregion

        #region properties

        /// <summary>
        /// XmlIgnore keeps this out of the XML because cti already holds the same value.
        /// </summary>
        [XmlIgnore]
        public DatabaseCorrectionValue.CorrectionType correctionType
        {
            get { return (DatabaseCorrectionValue.CorrectionType)correctionTypeInt; }
            set { correctionTypeInt = (int)value; }
        }

        #endregion
        #region constructors and destructors

        public DatabaseCorrectionValue_XmlSerializable()
        {

        }

        public DatabaseCorrectionValue_XmlSerializable(DatabaseCorrectionValue.CorrectionType correctionType, int correctionVersionNumber)
        {
            this.correctionType = correctionType;
            this.correctionVersionNumber = correctionVersionNumber;
        }

        #endregion
        #region static functions

        /// <summary>
        /// Returns the shared comparer. Versions are ignored, so searching with any value of a
        /// given type finds the stored entry for that type.
        /// </summary>
        public static IComparer<DatabaseCorrectionValue_XmlSerializable> CompareCorrectionType()
        {
            if (CorrectionTypeComparer == null)
                CorrectionTypeComparer = new ComparerClasses.CompareCorrectionType();
            return CorrectionTypeComparer;
        }

        #endregion
        #region comparer classes

        public class ComparerClasses
        {
            #region constructor and destructor

            public ComparerClasses()
            {

            }

            #endregion
            #region compare classes

            public class CompareCorrectionType : IComparer<DatabaseCorrectionValue_XmlSerializable>
            {
                public int Compare(DatabaseCorrectionValue_XmlSerializable a, DatabaseCorrectionValue_XmlSerializable b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Orders by correctionTypeInt only, as an int.
                /// </summary>
                public static int CompareStatic(DatabaseCorrectionValue_XmlSerializable a, DatabaseCorrectionValue_XmlSerializable b)
                {
                    return NORMETOInt.CompareNormal().Compare(a.correctionTypeInt, b.correctionTypeInt);
                }
            }

            #endregion
        }

        #endregion
    }
}
