/*
 * Nests two comparers that order SelectableItem instances by their Code or Text string, plus an
 * enum of vital-sign categories, inside the partial SelectableItem class.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace normeto.opti.utilities
{
    public partial class SelectableItem : SelectableObject, ICloneable
    {
        public class ComparerClasses
        {
            public class CompareCode : IComparer<SelectableItem>
            {
                /// <summary>
                /// Uses the culture-sensitive string.Compare, so a null Code sorts before any
                /// non-null Code.
                /// </summary>
                public int Compare(SelectableItem a, SelectableItem b)
                {
                    return string.Compare(a.Code, b.Code);
                }
            }
            public class CompareText : IComparer<SelectableItem>
            {
                /// <summary>
                /// Same ordering rule as CompareCode, applied to Text.
                /// </summary>
                public int Compare(SelectableItem a, SelectableItem b)
                {
                    return string.Compare(a.Text, b.Text);
                }
            }
        }

        /// <summary>
        /// No explicit values are given, so members are numbered 0 through 9 in declaration order.
        /// </summary>
        public enum vitalType
        {
            respiratoryRate,
            heartRate,
            oximetry_and_OxygenSaturationConcentration,
            bloodPressure,
            bodyTemperature,
            bodyHeight_and_HeadCirum,
            bodyWeight,
            bmi,
            percentile,
            vitalSignsAll
        }
    }
}
