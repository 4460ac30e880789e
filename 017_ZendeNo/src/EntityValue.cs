/*
 * Carries an id, a code, two double values and an id list, and supplies comparers for sorting by
 * id or by code. Each comparer is created on first request, cached in a static field, and hands
 * the actual ordering to NORMETOLong or NORMETOString.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace ZendeNo
{
    public class EntityValue
    {
        public Int64 id;
        public string code;
        public Double doubleValue;
        public Double doubleValue2;
        public List<Int64> idList;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<EntityValue> IdComparer;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<EntityValue> CodeComparer;

        public EntityValue()
        {
        }

        /// <summary>
        /// The id and code constructors set only their own key. The other fields keep their
        /// defaults: 0, null and 0.0.
        /// </summary>
        public EntityValue(Int64 id)
        {
            this.id = id;
        }

        public EntityValue(string code)
        {
            this.code = code;
        }

#region Comparer Class Methods

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<EntityValue> CompareId()
        {
            // The first call creates and stores the comparer, and later calls return the stored
            // instance.
            if (EntityValue.IdComparer == null)
            {
                EntityValue.IdComparer = new EntityValue.ComparerClasses.CompareId();
            }
            return EntityValue.IdComparer;
        }

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<EntityValue> CompareCode()
        {
            if (EntityValue.CodeComparer == null)
            {
                EntityValue.CodeComparer = new EntityValue.ComparerClasses.CompareCode();
            }
            return EntityValue.CodeComparer;
        }

        #region Comparer Classes
        public class ComparerClasses
        {
            public class CompareId : IComparer<EntityValue>
            {
                public int Compare(EntityValue a, EntityValue b)
                {
                    return EntityValue.ComparerClasses.CompareId.CompareStatic(a, b);
                }
                /// <summary>
                /// The ordering of ids is whatever NORMETOLong.CompareNormal defines. Being static,
                /// CompareStatic can be called without a comparer instance.
                /// </summary>
                public static int CompareStatic(EntityValue a, EntityValue b)
                {
                    return NORMETOLong.CompareNormal().Compare(a.id, b.id);
                }
            }
            public class CompareCode : IComparer<EntityValue>
            {
                public int Compare(EntityValue a, EntityValue b)
                {
                    return EntityValue.ComparerClasses.CompareCode.CompareStatic(a, b);
                }
                public static int CompareStatic(EntityValue a, EntityValue b)
                {
                    // An entity built with the id constructor has a null code here. Where it sorts
                    // then depends on how NORMETOString.CompareNormal handles null.
                    return NORMETOString.CompareNormal().Compare(a.code, b.code);
                }
            }
        }
#endregion
        #endregion
    }
}
