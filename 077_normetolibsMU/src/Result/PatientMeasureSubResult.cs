/*
 * Holds one typed value from a patient's measure outcome and turns it into display text. valueType
 * decides which field the constructor fills from the default value, and dataType decides how
 * getStrValue reads and formats it. The two are set independently of each other.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.MU.Result
{
    public class PatientMeasureSubResult
    {
        public int resultType;
        public ResultDataType dataType;
        public ResultValueType valueType;
        public object value;
        public int? intValue;
        public bool? boolValue;

        public List<DateTime> dateTimeValueList;

        /// <summary>
        /// The casts unbox defaultValue, so it must hold an int, a bool or a List&lt;DateTime&gt;
        /// that matches valueType; otherwise an InvalidCastException is thrown. A null default
        /// leaves every typed field null, and the value field is not set here.
        /// </summary>
        public PatientMeasureSubResult(int resultType, ResultDataType dataType, ResultValueType valueType, object defaultValue)
        {
            this.resultType = resultType;
            this.dataType = dataType;
            this.valueType = valueType;

            if (defaultValue != null)
            {
                if (valueType.Equals(ResultValueType.Int))
                    intValue = (int?)defaultValue;
                else if (valueType.Equals(ResultValueType.Bool))
                    boolValue = (bool?)defaultValue;
                else if (valueType.Equals(ResultValueType.DateTimeList))
                    dateTimeValueList = (List<DateTime>)defaultValue;
            }
        }

        public string getStrValue()
        {
            // A Count whose object was built with valueType Bool has a null intValue, so it shows
            // 0.
            if (dataType.Equals(ResultDataType.Count))
            {
                if (intValue.HasValue)
                    return intValue.Value.ToString();
                else
                    return 0.ToString();
            }
            else if (dataType.Equals(ResultDataType.EncounterOcurrence))
            {
                // intValue 2 gives #2. Zero, a negative value or null gives Not Seen.
                if (intValue.HasValue && intValue.Value > 0)
                    return "#" + intValue.ToString();
                else
                    return "Not Seen";
            }
            else if (dataType.Equals(ResultDataType.EncounterType))
            {
                // Passes the EncounterType enum type and the stored int to
                // MeldeVo.GetEnumDescription. A null value gives No.
                if (intValue.HasValue)
                    return MeldeVo.GetEnumDescription(typeof(EncounterType), intValue.Value);
                else
                    return "No";
            }
            else if (dataType.Equals(ResultDataType.YesNo))
            {
                // Null shows NA, which keeps an unknown answer separate from No.
                if (boolValue.HasValue)
                {
                    if (boolValue.Value)
                        return "Yes";
                    else
                        return "No";
                }
                else
                    return "NA";
            }
            else if (dataType.Equals(ResultDataType.Available))
            {
                if (boolValue.HasValue)
                {
                    if (boolValue.Value)
                        return "Available";
                    else
                        return "Unavailable";
                }
                else
                    return "NA";
            }
            else if (dataType.Equals(ResultDataType.DateTimeList))
            {
                // Formats the dates with NORMETOString.getStrFromList, joined by a comma and a
                // space, using the pattern yyyy/MM/dd h:mm:ss tt.
                if (dateTimeValueList != null && dateTimeValueList.Count > 0)
                    return NORMETOString.getStrFromList(dateTimeValueList, ", ", false, false, "yyyy/MM/dd h:mm:ss tt");
                else
                    return "NA";
            }

            // Reached only for a dataType value outside the six named members.
            return string.Empty;
        }

        /// <summary>
        /// Selects which display rule getStrValue applies.
        /// </summary>
        public enum ResultDataType
        {
            Count,
            EncounterOcurrence,
            EncounterType,
            YesNo,
            Available,
            DateTimeList
        }

        /// <summary>
        /// Selects which typed field the constructor fills.
        /// </summary>
        public enum ResultValueType
        {
            Int,
            Bool,
            DateTimeList
        }

        /// <summary>
        /// Used as the enum type whose description is looked up for intValue when dataType is
        /// EncounterType.
        /// </summary>
        public enum EncounterType
        {
            No,
            New,
            Transitioned,
            Referred
        }
    }
}
