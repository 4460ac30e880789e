/*
 * Defines a serializable key for one imported record, made of a data type plus an optional table
 * number, patient id, id and date. In XML the fields are written under short element names, and
 * the data type is written as its integer value. Four comparers order keys by data type, by table
 * number, by id, or by all three in turn. Each comparer is built on first request and then reused
 * through a static field. The data wrappers' save methods build these keys and use the combined
 * comparer to replace matching entries in a shared list, so patient id and date never decide
 * whether two keys match.
 */
namespace normeto.libs.Import
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    using normeto.opti.utilities;

    /// <summary>
    /// The XML root and type name are both "cdi", so serialized keys stay short; every public
    /// property except DataType maps to a one- or two-letter element.
    /// </summary>
    [Serializable]
    [XmlType("cdi")]
    [XmlRootAttribute("cdi")]
    public class CrystalDataIdentifier
    {
        /// <summary>
        /// The backing fields are read directly by the nested comparers, so an ordering can be
        /// changed here without going through the properties.
        /// </summary>
        Import.CrystalDataType dataType;
        long? patTableNumber;
        long? patId;
        long? tableNumber;
        long? id;
        DateTime? date;

        #region extra properties

        /// <summary>
        /// DataType is excluded from XML; the enum crosses serialization only through DataTypeInt.
        /// </summary>
        [XmlIgnore]
        public Import.CrystalDataType DataType { get { return dataType; } set { dataType = value; } }
        /// <summary>
        /// Casts in both directions, so an integer read from XML becomes the enum even if it names
        /// no defined member, and writing always emits the underlying number.
        /// </summary>
        [XmlElement(ElementName = "dt")]
        public int DataTypeInt { get { return (int)dataType; } set { dataType = (Import.CrystalDataType)value; } }
        [XmlElement(ElementName = "ptn")]
        public long? PatTableNumber { get { return patTableNumber; } set { patTableNumber = value; } }
        [XmlElement(ElementName = "pid")]
        public long? PatId { get { return patId; } set { patId = value; } }
        [XmlElement(ElementName = "tn")]
        public long? TableNumber { get { return tableNumber; } set { tableNumber = value; } }
        [XmlElement(ElementName = "id")]
        public long? Id { get { return id; } set { id = value; } }
        /// <summary>
        /// A null date is allowed, and the wrappers' patient, employee and location keys pass null
        /// here; only MedComp and MedCompRx keys carry a start date time.
        /// </summary>
        [XmlElement(ElementName = "d")]
        public DateTime? Date { get { return date; } set { date = value; } }

        #endregion extra properties

        #region constructors

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public CrystalDataIdentifier() : base() { }

        /// <summary>
        /// Parameters map one-to-one onto the fields in the order type, patient table number,
        /// patient id, table number, id, date.
        /// </summary>
        public CrystalDataIdentifier(Import.CrystalDataType dataType
            , long? patTableNumber
            , long? patId
            , long? tableNumber
            , long? id
            , DateTime? date)
            : this()
        {
            this.dataType = dataType;
            this.patTableNumber = patTableNumber;
            this.patId = patId;
            this.tableNumber = tableNumber;
            this.id = id;
            this.date = date;
        }

        #endregion constructors

        #region static comparison sorters

        /// <summary>
        /// This is a lazily created shared comparer, kept out of both binary and XML serialization.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        static IComparer<CrystalDataIdentifier> DataTypeComparer;

        /// <summary>
        /// The first call creates the comparer, and every later call returns that same instance.
        /// </summary>
        public static IComparer<CrystalDataIdentifier> CompareDataType()
        {
            if (DataTypeComparer == null)
                DataTypeComparer = new ComparerClasses.CompareDataType();
            return DataTypeComparer;
        }

        [NonSerialized]
        [XmlIgnore]
        static IComparer<CrystalDataIdentifier> TableNumberComparer;

        public static IComparer<CrystalDataIdentifier> CompareTableNumber()
        {
            if (TableNumberComparer == null)
                TableNumberComparer = new ComparerClasses.CompareTableNumber();
            return TableNumberComparer;
        }

        [NonSerialized]
        [XmlIgnore]
        static IComparer<CrystalDataIdentifier> IdComparer;

        public static IComparer<CrystalDataIdentifier> CompareId()
        {
            if (IdComparer == null)
                IdComparer = new ComparerClasses.CompareId();
            return IdComparer;
        }

        [NonSerialized]
        [XmlIgnore]
        static IComparer<CrystalDataIdentifier> DataTypeAndTableNumberAndIdComparer;

        /// <summary>
        /// This is the comparer the data wrappers pass when replacing entries in the import
        /// identifier list.
        /// </summary>
        public static IComparer<CrystalDataIdentifier> CompareDataTypeAndTableNumberAndId()
        {
            if (DataTypeAndTableNumberAndIdComparer == null)
                DataTypeAndTableNumberAndIdComparer = new ComparerClasses.CompareDataTypeAndTableNumberAndId();
            return DataTypeAndTableNumberAndIdComparer;
        }

        #endregion static comparison sorters

        #region classes

        /// <summary>
        /// Each comparer also exposes a static CompareStatic, so the combined comparer can chain
        /// the single-field orderings without creating instances.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareDataType : IComparer<CrystalDataIdentifier>
            {
                #region IComparer (CrystalDataIdentifier) Members

                public int Compare(CrystalDataIdentifier a, CrystalDataIdentifier b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(CrystalDataIdentifier a, CrystalDataIdentifier b)
                {
                    // Compares the enum's integer values through the library's integer comparer.
                    // Both arguments must be non-null, because their fields are read directly.
                    return NORMETOInt.CompareNormal().Compare((int)a.dataType, (int)b.dataType);
                }
                #endregion IComparer (CrystalDataIdentifier) Members
            }

            public class CompareTableNumber : IComparer<CrystalDataIdentifier>
            {
                #region IComparer (CrystalDataIdentifier) Members

                public int Compare(CrystalDataIdentifier a, CrystalDataIdentifier b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(CrystalDataIdentifier a, CrystalDataIdentifier b)
                {
                    // A missing table number sorts before any value, and two missing ones are
                    // equal. For example, null vs 5 gives -1, 5 vs null gives 1, and 3 vs 7 gives
                    // a negative result from long.CompareTo.
                    if (!a.tableNumber.HasValue)
                    {
                        if (!b.tableNumber.HasValue)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (!b.tableNumber.HasValue)
                            return 1;
                        else
                            return a.tableNumber.Value.CompareTo(b.tableNumber.Value);
                    }
                }
                #endregion IComparer (CrystalDataIdentifier) Members
            }

            public class CompareId : IComparer<CrystalDataIdentifier>
            {
                #region IComparer (CrystalDataIdentifier) Members

                public int Compare(CrystalDataIdentifier a, CrystalDataIdentifier b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(CrystalDataIdentifier a, CrystalDataIdentifier b)
                {
                    // Uses the same null-first rule as the table-number comparer. For example, ids
                    // null and null compare as 0, and 12 vs 4 compares positive.
                    if (!a.id.HasValue)
                    {
                        if (!b.id.HasValue)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (!b.id.HasValue)
                            return 1;
                        else
                            return a.id.Value.CompareTo(b.id.Value);
                    }
                }
                #endregion IComparer (CrystalDataIdentifier) Members
            }

            public class CompareDataTypeAndTableNumberAndId : IComparer<CrystalDataIdentifier>
            {
                #region IComparer (CrystalDataIdentifier) Members

                public int Compare(CrystalDataIdentifier a, CrystalDataIdentifier b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(CrystalDataIdentifier a, CrystalDataIdentifier b)
                {
                    // Orders by data type first, then table number, then id, stopping at the first
                    // difference. For example, two Patient keys with null table number and null id
                    // compare as 0 even when their patient ids differ.
                    int comparison = CompareDataType.CompareStatic(a, b);
                    if (comparison != 0)
                        return comparison;

                    comparison = CompareTableNumber.CompareStatic(a, b);
                    if (comparison != 0)
                        return comparison;

                    return CompareId.CompareStatic(a, b);
                }
                #endregion IComparer (CrystalDataIdentifier) Members
            }
        }

        #endregion
    }

}
