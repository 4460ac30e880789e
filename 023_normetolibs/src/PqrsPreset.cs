/*
 * Stores one preset that is XML-serialized under short element names: measure billing code ranges,
 * an age window, triggering diagnosis and billing code ranges, conflicting billing and modifier
 * ranges, and an effective date span. Clone copies these onto another instance and passes each
 * range collection through BasicUtilities.clone. isReady checks whether enough is filled in for a
 * calculation without performing one. matchingBillCodes and matchingDiagCodes hold working values
 * that both serializations skip.
 */
using DORSAREN;
using VelteRix;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using NORMETO;

namespace normeto.libs
{
    [global::System.Serializable, XmlType("pqrs"), XmlRoot("pqrs")]
    public class PqrsPreset : ICloneable_Custom, ICloneable
    {
        [XmlElement("en")]//enabled
        public bool enabled;

        [XmlElement("measDesc")]//measureDescription
        public string measureDescription;

        [XmlElement("measCRngColl")]//measureBillCodeRangeColl
        public CodeRangeCollection measureBillCodeRangeColl;

        /// <summary>
        /// minimumAge and minimumAge2 are alternative lower age bounds; isReady accepts either one,
        /// and the full constructor fills only minimumAge2.
        /// </summary>
        [XmlElement("mnA")]//minimumAge
        public int? minimumAge;
        [XmlElement("mnA2")]//minimumAge2
        public double? minimumAge2;
        [XmlElement("mxA")]//maximumAge
        public int? maximumAge;

        [XmlElement("diagCRngColl")]//triggerDiagCodeRangeColl
        public CodeRangeCollection triggerDiagCodeRangeColl;

        [XmlElement("billCRngColl")]//triggerBillCodeRangeColl
        public CodeRangeCollection triggerBillCodeRangeColl;

        [XmlElement("conflictBillCRngColl")]//conflictBillCodeRangeColl
        public CodeRangeCollection conflictBillCodeRangeColl;

        [XmlElement("modCRngColl")]//modifierCodeRangeColl
        public CodeRangeCollection modifierCodeRangeColl;

        [XmlElement("effTimeStartEnd")]//effectiveDateStartEnd
        public DateTimeStartEnd effectiveDateStartEnd;

        [NonSerialized, XmlIgnore]
        public CodeCollection matchingBillCodes;
        [NonSerialized, XmlIgnore]
        public CodeCollection matchingDiagCodes;

        /// <summary>
        /// Collections start empty rather than null, so a fresh preset passes the null checks in
        /// isReady but fails because it has no age bound.
        /// </summary>
        public PqrsPreset()
        {
            measureDescription = null;
            measureBillCodeRangeColl = new CodeRangeCollection();

            minimumAge2 = null;
            minimumAge = null;
            maximumAge = null;

            triggerDiagCodeRangeColl = new CodeRangeCollection();
            triggerBillCodeRangeColl = new CodeRangeCollection();

            conflictBillCodeRangeColl = new CodeRangeCollection();

            modifierCodeRangeColl = new CodeRangeCollection();

            effectiveDateStartEnd = null;
        }

        /// <summary>
        /// The minimumAge argument is a double and goes to minimumAge2, leaving minimumAge null;
        /// the collections passed in are stored by reference.
        /// </summary>
        public PqrsPreset(bool enabled, string measureDescription, 
            CodeRangeCollection measureBillCodeList, double? minimumAge, int? maximumAge, 
            CodeRangeCollection triggerDiagCodeList, CodeRangeCollection triggerBillCodeList, 
            CodeRangeCollection conflictBillCodeList, CodeRangeCollection modifierList, 
            DateTimeStartEnd effectiveDateStartEnd)
        {
            this.enabled = enabled;
            this.measureDescription = measureDescription;

            measureBillCodeRangeColl = measureBillCodeList;

            this.minimumAge2 = minimumAge;
            this.minimumAge = null;
            this.maximumAge = maximumAge;

            triggerDiagCodeRangeColl = triggerDiagCodeList;
            triggerBillCodeRangeColl = triggerBillCodeList;
            conflictBillCodeRangeColl = conflictBillCodeList;
            modifierCodeRangeColl = modifierList;

            this.effectiveDateStartEnd = effectiveDateStartEnd;
        }

        /// <summary>
        /// A full clone: partial is false for every nested collection.
        /// </summary>
        public object Clone()
        {
            PqrsPreset clone = new PqrsPreset();
            Clone(clone, false);
            return clone;
        }
        public object Clone(bool partial)
        {
            PqrsPreset clone = new PqrsPreset();
            Clone(clone, partial);
            return clone;
        }
        /// <summary>
        /// A target that is null or not a PqrsPreset is left untouched. Scalars and the description
        /// are assigned directly, and partial is passed as both boolean arguments of
        /// BasicUtilities.clone. The matching code collections are not copied, so a result of
        /// Clone() has them null.
        /// </summary>
        public void Clone(object clone, bool partial)
        {
            if (clone == null || !(clone is PqrsPreset))
                return;

            PqrsPreset thisClone = (PqrsPreset)clone;

            thisClone.enabled = this.enabled;
            thisClone.measureDescription = this.measureDescription;

            thisClone.measureBillCodeRangeColl = BasicUtilities.clone<CodeRangeCollection>(this.measureBillCodeRangeColl, partial, partial);

            thisClone.minimumAge = this.minimumAge;
            thisClone.minimumAge2 = this.minimumAge2;
            thisClone.maximumAge = this.maximumAge;

            thisClone.triggerDiagCodeRangeColl = BasicUtilities.clone<CodeRangeCollection>(this.triggerDiagCodeRangeColl, partial, partial);
            thisClone.triggerBillCodeRangeColl = BasicUtilities.clone<CodeRangeCollection>(this.triggerBillCodeRangeColl, partial, partial);
            thisClone.conflictBillCodeRangeColl = BasicUtilities.clone<CodeRangeCollection>(this.conflictBillCodeRangeColl, partial, partial);
            thisClone.modifierCodeRangeColl = BasicUtilities.clone<CodeRangeCollection>(this.modifierCodeRangeColl, partial, partial);

            thisClone.effectiveDateStartEnd = BasicUtilities.clone<DateTimeStartEnd>(this.effectiveDateStartEnd, partial, partial);
        }

        /// <summary>
        /// Checks what is necessary to do a calculation. Does NOT calculate.
        /// </summary>
        public bool isReady()
        {
            // Fails when there is no minimum age of either kind or when the measure or either
            // trigger collection is null; maximumAge, the conflict and modifier ranges and the
            // date span are not required.
            if (!(minimumAge2.HasValue || minimumAge.HasValue)
                || measureBillCodeRangeColl == null
                || triggerBillCodeRangeColl == null
                || triggerDiagCodeRangeColl == null)
                return false;
            // Measure ranges must be non-empty, and each trigger collection needs ranges unless
            // its allCodes flag is set, so an empty trigger diagnosis list with allCodes true
            // still passes.
            if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(measureBillCodeRangeColl.codeRangeList)
                || (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(triggerBillCodeRangeColl.codeRangeList)
                && !triggerBillCodeRangeColl.allCodes)
                || (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(triggerDiagCodeRangeColl.codeRangeList)
                && !triggerDiagCodeRangeColl.allCodes))
                return false;
            return true;
        }
    }//PqrsPreset
}
