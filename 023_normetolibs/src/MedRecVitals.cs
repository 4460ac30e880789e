/*
 * Holds one vital-sign reading: its type, time, optional end time, and value and units as text,
 * plus a units item kept out of XML. A shared comparer orders readings by type.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.Xml.Serialization;
using VelteRix;

namespace normeto.libs
{
	public class MedRecVitals
    {
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedRecVitals> TypeComparer;
        
        public SelectableItem type;
		public DateTime time;
		public DateTime? endDateTime;
		public string value;
		public string units;

        [NonSerialized]
        [XmlIgnore]
        public SelectableItem unitsSI;


        public MedRecVitals()
		{
		}
		/// <summary>
		/// endDateTime and unitsSI stay null here and must be set separately.
		/// </summary>
		public MedRecVitals(DateTime time, SelectableItem type, string value, string units)
		{
			this.time = time;
            this.type = type;
			this.value = value;
			this.units = units;
		}

        #region Comparer
        public static IComparer<MedRecVitals> CompareType()
        {
            if (TypeComparer == null)
                TypeComparer = new ComparerClasses.CompareType();

            return TypeComparer;
        }
        #region Comparer Classes
        public class ComparerClasses
        {
            public class CompareType : IComparer<MedRecVitals>
            {
                /// <summary>
                /// Delegates to SelectableItem.CompareCode on the type fields, so readings with
                /// equal types compare as 0 whatever their time or value.
                /// </summary>
                public int Compare(MedRecVitals a, MedRecVitals b)
                {
                    return SelectableItem.CompareCode().Compare(a.type,b.type);
                }
            }
        }
        #endregion Comparer Classes
        #endregion Comparer
    }
}
