using System;
using System.Collections;
using System.Collections.Generic;
using normeto.opti.utilities;
using static CYDERO.HL7SegmentDictionary;

namespace CYDERO
{
    /** The HL7 segment type class represents an HL7 Segment in 'abstract' with little to no settings specified  */
    public class HL7SegmentType
    {
        /** The enumeration of all segment types */
        public enum SegmentType
        {
            /// <summary>
            /// The comparer orders by the numeric value of these members, so inserting or moving
            /// one changes how segment types sort.
            /// </summary>
            None = 0,
            MSH,
            EVN,
            PID,
            PD1,
            NK1,
            PV1,
            PV2,
            MRG,
            DG1,
            OBX,
            RXA,
            RXR,
            ORC,
            OBR,
            QRD,
            QRF,
            TXA,
            NTE,
            GT1,
            IN1,
            /// <summary>
            /// The explicit 22 leaves 21 unassigned, and AIL and later members count up from 22.
            /// </summary>
            SCH = 22,
            AIL,
            FT1,
            Z01,
            Z02,
            Z03,
            MSA,
            AIP,
            LOC,
            STF,
            // other names of the segments: by content, and in the lower case the message builder uses
            MsgHeader = MSH,
            PATIENT_DEMOGRAPHICS = PID,
            Visit = PV1,
            NextOfKin = NK1,
            GuardianInfo = GT1,
            InsuranceInfo = IN1,
            Appointment = SCH,
            Resource = AIP,
            Location = LOC,
            Practitioner = STF,
            RxInfo = Z01,
            RxOd = Z02,
            RxOs = Z03,
            msh = MSH, evn = EVN, pid = PID, pd1 = PD1, nk1 = NK1, pv1 = PV1, pv2 = PV2, dg1 = DG1,
            obx = OBX, rxa = RXA, rxr = RXR, orc = ORC, obr = OBR, qrd = QRD, qrf = QRF, txa = TXA,
        }

        /** Enumerated segment type */
        public SegmentType? segType;
        /** The segment type specified as a string */
        public string segTypeStr;
        /** The number of fields in this segment type */
        public int numOfFields;

        /** The index of the segment (which index the segment item is at in a full segment list) */
        public int? segIndex;
        /** Whether or not this segment type is a required type in an HL7 message */
        public bool required;
        /** The dictionary of the field types belonging to this segment type, 
         * used as the base framework for message building (segment type > field type > subfield type...)*/
        public Dictionary<string, HL7FieldType> fieldTypes;

        /** A simple comparer for two segment types */
        [NonSerialized]
        private static IComparer<HL7SegmentType> SegmentTypeComparer;

        public HL7SegmentType()
        {
        }

        public HL7SegmentType(SegmentType? segType, string segTypeStr, bool required) : 
            this(segType, segTypeStr, null, null, required, false)
        {
        }

        public HL7SegmentType(SegmentType segType) : 
            this(segType, null, null, null, false, false)
        {
        }

        /// <summary>
        /// Passes setup as true, so field definitions are loaded and segTypeStr must name an entry
        /// in sDict.
        /// </summary>
        public HL7SegmentType(string segTypeStr) : 
            this(null, segTypeStr, null, null, true, true)
        {
        }

        public HL7SegmentType(SegmentType segType, string segTypeStr) :
            this(segType, segTypeStr, null, null, false, false)
        {
        }

        /// <summary>
        /// Starts an empty definition with a preset field count, which addFieldType then raises by
        /// one per call.
        /// </summary>
        public HL7SegmentType(string segTypeStr, int numOfFields):
            this(null, segTypeStr, null, numOfFields, false, false)
        { 
            fieldTypes = new Dictionary<string, HL7FieldType>();
        }

        public HL7SegmentType(SegmentType segType, string segTypeStr, int? segIndex) : 
            this(segType, segTypeStr, segIndex, null, false, false)
        {
        }

        /// <summary>
        /// The HL7SegmentType constructor
        /// </summary>
        /// <param name="segType">The enumerated segment type</param>
        /// <param name="segTypeStr">The string denoting the type of the segment</param>
        /// <param name="required">Whether or not this segment is a required type in an HL7 message</param>
        public HL7SegmentType(SegmentType? segType, string segTypeStr, int? segIndex, int? numOfFields, bool required, bool setup)
        {
            this.segType = segType;
            // Stored upper-cased; a null or empty name leaves segTypeStr null.
            if (!String.IsNullOrEmpty(segTypeStr))
            {
                this.segTypeStr = segTypeStr.ToUpper();
            }
            if(numOfFields != null)
            {
                this.numOfFields = (int)numOfFields;
            }
            else
            {
                this.numOfFields = 0;
            }
            if (setup)
            {
                fieldTypes = new Dictionary<string, HL7FieldType>();
                HL7SegmentType temp;
                // The lookup key is the upper-cased name. fieldTypes becomes the same dictionary
                // instance held by the sDict entry, not a copy, so changes made through it are
                // seen by every segment built from that entry.
                sDict.TryGetValue(this.segTypeStr, out temp);
                fieldTypes = temp.fieldTypes;
            }
        }

        /// <summary>
        /// The HL7SegmentType copy constructor
        /// </summary>
        /// <param name="source">The source instance of the HL7SegmentType being copied</param>
        public HL7SegmentType(HL7SegmentType source)
        {
            // Field definitions and numOfFields are not copied, so the copy starts with fieldTypes
            // null and numOfFields 0.
            this.segType = source.segType;
            this.segTypeStr = source.segTypeStr;
            this.segIndex = source.segIndex;
            this.required = source.required;
        }

        /// <summary>
        /// A comparer method for segment types
        /// </summary>
        /// <returns>The shared comparer for segment types</returns>
        public static IComparer<HL7SegmentType> CompareSegmentType()
        {
            // Created on first request and reused afterwards.
            if (SegmentTypeComparer == null)
            {
                SegmentTypeComparer = new ComparerClasses.CompareSegmentType();
            }

            return SegmentTypeComparer;
        }

        public void addFieldType(KeyValuePair<string,HL7FieldType> fieldType)
        {
            // Requires fieldTypes to exist. A duplicate key throws from Dictionary.Add before
            // numOfFields is incremented, so a failed add leaves the count unchanged.
            fieldTypes.Add(fieldType.Key, fieldType.Value);
            numOfFields++;
        }

        public static HL7SegmentType.SegmentType getSegmentTypeEnumFromStr(string str)
        {
            // Exact, case-sensitive match; null, lower-case or unknown names give None.
            switch (str)
            {
                case "MSH":
                    return SegmentType.MSH;
                case "EVN":
                    return SegmentType.EVN;
                case "PID":
                    return SegmentType.PID;
                case "PD1":
                    return SegmentType.PD1;
                case "NK1":
                    return SegmentType.NK1;
                case "PV1":
                    return SegmentType.PV1;
                case "PV2":
                    return SegmentType.PV2;
                case "MRG":
                    return SegmentType.MRG;
                case "DG1":
                    return SegmentType.DG1;
                case "OBX":
                    return SegmentType.OBX;
                case "RXA":
                    return SegmentType.RXA;
                case "RXR":
                    return SegmentType.RXR;
                case "ORC":
                    return SegmentType.ORC;
                case "OBR":
                    return SegmentType.OBR;
                case "QRD":
                    return SegmentType.QRD;
                case "QRF":
                    return SegmentType.QRF;
                case "TXA":
                    return SegmentType.TXA;
                case "NTE":
                    return SegmentType.NTE;
                case "GT1":
                    return SegmentType.GT1;
                case "IN1":
                    return SegmentType.IN1;
                case "SCH":
                    return SegmentType.SCH;
                case "AIL":
                    return SegmentType.AIL;
                case "FT1":
                    return SegmentType.FT1;
                case "Z01":
                    return SegmentType.Z01;
                case "Z02":
                    return SegmentType.Z02;
                case "Z03":
                    return SegmentType.Z03;
                case "MSA":
                    return SegmentType.MSA;
                case "AIP":
                    return SegmentType.AIP;
                case "LOC":
                    return SegmentType.LOC;
                case "STF":
                    return SegmentType.STF;
                default:
                    return SegmentType.None;
            }
        }

        public class ComparerClasses
        {
            /** A comparer for two HL7SegmentType instance's segment type enumerations, using the simple 'compareTo' method */
            public class CompareSegmentType : IComparer<HL7SegmentType>
            {
                /// <summary>
                /// CompareSegmentType compare (implements IComparer interface)
                /// </summary>
                /// <param name="segTypeA">The first HL7SegmentType to compare</param>
                /// <param name="segTypeB">The second HL7SegmentType to compare</param>
                /// <returns>A negative value if segmentTypeA comes before segmentTypeB, a positive value if 'B' comes first, 0 if the segment types are equivalent</returns>
                public int Compare(HL7SegmentType segTypeA, HL7SegmentType segTypeB)
                {
                    return CompareStatic(segTypeA, segTypeB);
                }

                /// <summary>
                /// CompareSegmentType compare method
                /// </summary>
                /// <param name="segTypeA">The first HL7SegmentType to compare</param>
                /// <param name="segTypeB">The second HL7SegmentType to compare</param>
                /// <returns>A negative value if segmentTypeA comes before segmentTypeB, a positive value if 'B' comes first, 0 if the segment types are equivalent</returns>
                public static int CompareStatic(HL7SegmentType segTypeA, HL7SegmentType segTypeB)
                {
                    // A null type sorts before every set type, and two nulls compare equal.
                    if (segTypeA.segType == null)
                    {
                        if (segTypeB.segType == null)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (segTypeB.segType == null)
                            return 1;
                        else
                            return segTypeA.segType.Value.CompareTo(segTypeB.segType.Value);
                    }
                }
            }
        }
    }
}
