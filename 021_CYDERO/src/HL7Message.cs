using normeto.opti.utilities;
using normeto.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static CYDERO.HL7SegmentDictionary;

namespace CYDERO
{
    /// <summary>
    /// Represents an individual HL7 Message composed of multiple segments and fields
    /// </summary>
    public class HL7Message
    { 
        /// <summary>
        /// The field separator character
        /// ASCII 124 Character |
        /// </summary>
        public const String separatorLvl1 = "|"; //[ | ] // 124 Character Pipe
        /// <summary>
        /// The subfield separator character
        /// ASCII 94 Character ^
        /// </summary>
        public const String separatorLvl2 = "^";//[ ^ ] // 94 Character Accent //HAT
        /// <summary>
        /// The subsubfield separator character
        /// ASCII 38 Character &
        /// </summary>
        public const String separatorLvl3 = "&"; //[ & ] //38 Character Ampersand
        /// <summary>
        /// The separator for repeated values in a field
        /// ASCII 126 Character ~
        /// </summary>
        public const String separatorRepeat = "~";//[ ~ ] //126 Character
        /// <summary>
        /// The 'escape' character used for special character sequences
        /// ASCII 92 Character \
        /// </summary>
        public const String separatorEscape = "\\";//[ \ ] //92 Character BackSlash //ESCAPE

        /// <summary>
        /// Only ADT, SIU and ZMS are ever produced by getMessageTypeFromStr. VXU, ORM, MDM and QRY
        /// are declared, but parsing maps them to None.
        /// </summary>
        public enum MessageType { None = 0, ADT, VXU, ORM, MDM, QRY, ZMS, SIU, DFT, ACK,
            // the names with an event stand for the message type that carries the event
            ADT_A01 = ADT, ADT_A08 = ADT, SIU_S12 = SIU, EHR_VXU = VXU }

        /// <summary>
        /// Each name joins the MSH.9.1 and MSH.9.2 values, e.g. "SIU" with "S12" gives SIU_S12. Any
        /// pair not listed in getSubMessageTypeFromStr gives None.
        /// </summary>
        public enum SubMessageType { None = 0, ADT_A04, ADT_A08, ZMS_Z01, ZMS_Z02, SIU_S12, SIU_S13, SIU_S14, SIU_S15, SIU_S17,
            SIU_S16, ADT_A15, ZMS_201, ZMS_104,
            // other names of the same events
            A15 = ADT_A15, ZMS201 = ZMS_201, ZMS104 = ZMS_104,
            S12 = SIU_S12, S13 = SIU_S13, S14 = SIU_S14, S15 = SIU_S15, S16 = SIU_S16, S17 = SIU_S17,
            Register_New_Patient = ADT_A04, Update_Patient_Data = ADT_A08,
            New_Prescription = ZMS_Z01, Update_Prescription = ZMS_Z02,
            Appt_Booking = SIU_S12, Appt_Rescheduling = SIU_S13, Appt_Modification = SIU_S14,
            Appt_Cancellation = SIU_S15, Appointment_Deletion = SIU_S17 }

        /// <summary>
        /// The HL7 Message Type (MSH.9.1)
        /// Ex. ADT
        /// </summary>
        public MessageType msgType;
        /// <summary>
        /// The HL7 Sub-Message Type (MSH.9.2)
        /// Ex. ADT_A04
        /// </summary>
        public SubMessageType subMsgType;
        /// <summary>
        /// The string denoting the HL7 Message Type
        /// Ex. ADT
        /// </summary>
        public string msgTypeStr;
        /// <summary>
        /// The string denoting the HL7 Sub-Message Type
        /// Ex. ADT_A04
        /// </summary>
        public string subMsgTypeStr;

        /// <summary>
        /// The list of HL7 segments contained in this HL7 Message
        /// </summary>
        List<HL7Segment> segList = new List<HL7Segment>();

        /// <summary>
        /// Selects what getValue returns. The wrappers below expect an int for SegmentCount,
        /// SegmentIndex and FieldCount, a List&lt;int&gt; for SegmentIndexes, and a string for
        /// FieldValue. Any other result comes back from them as null or 0.
        /// </summary>
        public enum ValueType { SegmentCount, SegmentIndex, SegmentIndexes, FieldValue, FieldCount }

        /// <summary>
        /// Constructor for HL7Message
        /// </summary>
        public HL7Message()
        {
        }

        /// <summary>
        /// Adds the specified HL7Segment to this HL7Message
        /// </summary>
        /// <param name="seg">The HL7Segment to add to this HL7Message</param>
        public void addSegment(HL7Segment seg)
        {
            ValneVo.Add(ref segList, seg);
        }
        /// <summary>
        /// Adds the specified list of HL7Segments to this HL7Message
        /// </summary>
        /// <param name="segList">The list of HL7Segments to add to this HL7Message</param>
        public void addSegments(List<HL7Segment> segList)
        {
            ValneVo.AddRange(ref this.segList, segList);
        }
        /// <summary>
        /// Builds and returns the HL7Message as a single string
        /// </summary>
        /// <returns>The HL7Message as a single StringBuilder object</returns>
        public StringBuilder buildMsg()
        {
            // An empty message, or one whose segments all fail to build, yields an empty builder
            // rather than null.
            StringBuilder outputMsgBuilder = new StringBuilder();

            if (ValneVo.NotNullOrEmpty(segList))
            {
                foreach (HL7Segment seg in segList)
                {
                    string segment = null;
                    // Segments that buildSeg reports as not built are left out entirely, so they
                    // leave no blank line behind.
                    bool isSegCreated = seg.buildSeg(out segment);
                    if (isSegCreated == true)
                    {
                        // Every segment, the last one included, is followed by
                        // Environment.NewLine, which is "\r\n" on Windows.
                        outputMsgBuilder.Append(segment).Append(Environment.NewLine);
                    }
                }
            }

            return outputMsgBuilder;
        }

        /// <summary>
        /// An HL7 parsing mechanism which takes a full HL7 message in the form of a string as input, then
        /// dissects the string and populates the necessary features of an HL7Message instance
        /// </summary>
        /// <param name="msgStr">A single string containing an HL7 message</param>
        public void parse(string msgStr)
        {
            // Null or empty input leaves the instance untouched, so the type fields keep any
            // earlier values.
            if (String.IsNullOrEmpty(msgStr))
            {
                return;
            }
            /** A list of strings, containing the segments of the HL7 message */
            List<string> strSegList = null;
            // Text with no line break at all is treated as a single segment.
            if((msgStr.Contains("\r") || msgStr.Contains("\n")))
            {
                // Empty entries are removed, so blank lines and CRLF pairs do not create empty
                // segments.
                strSegList = NORMETOString.Split(msgStr, new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                strSegList = new List<string> { msgStr };
            }
            
            if (!ValneVo.NotNullOrEmpty(strSegList))
            {
                return;
            }

            foreach (string strSeg in strSegList)
            {
                HL7Segment seg = new HL7Segment();
                seg.parse(strSeg, 1);
                // New segments are appended to any already present. Parsing twice into one
                // instance accumulates segments, and the type fields below still come from the
                // first MSH.
                ValneVo.Add(ref segList, seg);
            }

            // With no segment number the lookup uses the first MSH. A message without MSH leaves
            // both strings null and both enums None.
            msgTypeStr = getFieldValue(HL7SegmentType.SegmentType.MSH, null, new int?[] { 9, 1 }, null);

            subMsgTypeStr = getFieldValue(HL7SegmentType.SegmentType.MSH, null, new int?[] { 9, 2 }, null);

            msgType = getMessageTypeFromStr(msgTypeStr);

            // Both strings are passed because a sub-type only has meaning with its type; "A04"
            // with a null type gives None.
            subMsgType = getSubMessageTypeFromStr(msgTypeStr, subMsgTypeStr);
        }

        /// <summary>
        /// Retrieves the field value of the field in the specified segment and at the specified indexes
        /// </summary>
        /// <param name="segmentType">The type of segment that the desired field is contained in</param>
        /// <param name="segmentNum">The segment occurence number (specifies which of multiple occurences of the specified segment type)</param>
        /// <param name="indexArr">The index array for navigating to the desired field</param>
        /// <param name="numArr">The number array for selecting the repeat occurence number of the case where the desired field is a repeating field</param>
        /// <returns>The string value of the field in the specified segment and at the specified indexes</returns>
        public string getFieldValue(HL7SegmentType.SegmentType segmentType, int? segmentNum, int?[] indexArr, int?[] numArr = null)
        {
            // A non-string result, including null for a missing segment or field, is returned as
            // null.
            object val = getValue(ValueType.FieldValue, segmentType, segmentNum, null, indexArr, numArr);

            if (val != null && val is string)
            {
                return (string)val;
            }

            return null;
        }

        /// <summary>
        /// Retrieves the field value of the field in the specified segment and at the specified indexes
        /// </summary>
        /// <param name="segmentType">The type of segment that the desired field is contained in</param>
        /// <param name="segIndex">The segment index (the position of the segment in this message's list of segments)</param>
        /// <param name="indexArr">The index array for navigating to the desired field</param>
        /// <param name="numArr">The number array for selecting the repeat occurence number of the case where the desired field is a repeating field</param>
        /// <returns>The string value of the field in the specified segment and at the specified indexes</returns>
        public string getFieldValue_bySegIndex(HL7SegmentType.SegmentType segmentType, int? segIndex, int?[] indexArr, int?[] numArr)
        {
            object val = getValue(ValueType.FieldValue, segmentType, null, segIndex, indexArr, numArr);

            if (val != null && val is string)
            {
                return (string)val;
            }

            return null;
        }

        /// <summary>
        /// Retrieves the field count of the field in the specified segment and at the specified indexes
        /// </summary>
        /// <param name="segmentType">The type of segment that the desired field is contained in</param>
        /// <param name="segmentNum">The segment occurence number (specifies which of multiple occurences of the specified segment type)</param>
        /// <param name="indexArr">The index array for navigating to the desired field</param>
        /// <param name="numArr">The number array for selecting the repeat occurence number of the case where the desired field is a repeating field</param>
        /// <returns>The number of subfields in the specified field</returns>
        public int getFieldCount(HL7SegmentType.SegmentType segmentType, int? segmentNum, int?[] indexArr, int?[] numArr)
        {
            // Returns 0 both when the field is absent and when it has no subfields, so callers
            // cannot tell those cases apart.
            object val = getValue(ValueType.FieldCount, segmentType, segmentNum, null, indexArr, numArr);
            if (val != null && val is int)
            {
                return (int)val;
            }
            return 0;
        }

        /// <summary>
        /// Retrieves the count of the number of segments of the specified type present in the HL7Message
        /// </summary>
        /// <param name="segmentType">The type of segment to find the count of</param>
        /// <returns>The integer count of the specified segment type in the list of segments of this message</returns>
        public int getSegmentCount(HL7SegmentType.SegmentType segmentType)
        {
            object val = getValue(ValueType.SegmentCount, segmentType,
                null, null, null, null);

            if (val != null && val is int)
            {
                return (int)val;
            }
            return 0;
        }

        /// <summary>
        /// Retrieves the index of the specified segment
        /// </summary>
        /// <param name="segmentType">The type of segment to find the index of (Ex. OBX)</param>
        /// <param name="segmentNum">The occurence number of the specified segment type to find the index of</param>
        /// <returns>The integer index of the segment in this HL7Message's list of segments</returns>
        public int? getSegmentIndex(HL7SegmentType.SegmentType segmentType, int? segmentNum)
        {
            // The result is the 0-based position in the whole segment list, not the occurrence
            // number. For example, the second OBX in MSH, PID, OBX, OBX is index 3.
            object val = getValue(ValueType.SegmentIndex, segmentType,
                segmentNum, null, null, null);

            if (val != null && val is int)
            {
                return (int)val;
            }
            return null;
        }

        /// <summary>
        /// Retrieves the indexes of the all segments of the specified type
        /// </summary>
        /// <param name="segmentType">The type of segment to find the indexes of (Ex. OBX)</param>
        /// <returns>The list of integer indexes of the specified segment type in this HL7Message's list of segments</returns>
        public List<int> getSegmentIndexes(HL7SegmentType.SegmentType segmentType)
        {
            object val = getValue(ValueType.SegmentIndexes, segmentType,
                null, null, null, null);

            // The result is null, not an empty list, when no segment of the type exists.
            if (val != null && val is List<int>)
            {
                return (List<int>)val;
            }
            return null;
        }

        /// <summary>
        /// The generic 'getValue' method, responsible for retrieving values from the associated segments and fields that this object manages
        /// </summary>
        /// <param name="valueType">The type of 'value' which being retrieved from the associated HL7 segments and fields</param>
        /// <param name="segmentType">The desired segment type to retrieve values from</param>
        /// <param name="segmentNum">The occurrence number of the segment, if this HL7Message contains multiple segments of the same type</param>
        /// <param name="segIndex">The position of the segment in this HL7Message's list of segments</param>
        /// <param name="indexArr">The detailed index specifier to navigate to the specific desired field</param>
        /// <param name="numArr">The detailed number specifier to navigate a field which can contain multiple values (either overall or within sub-fields)</param>
        /// <returns>The retrieved value specified by all input parameters, as an object </returns>
        public object getValue(ValueType valueType, HL7SegmentType.SegmentType segmentType, int? segmentNum, int? segIndex, int?[] indexArr, int?[] numArr)
        {
            // With no segments, or a segment type of None, the result is always null before any
            // search.
            if (!ValneVo.NotNullOrEmpty(segList) ||
                segmentType.Equals(HL7SegmentType.SegmentType.None) ||
                ((valueType.Equals(ValueType.FieldValue) || valueType.Equals(ValueType.FieldCount)) &&
                (!NORMETOArray.NotNullOrEmpty(indexArr) && (!segIndex.HasValue || (segIndex.Value >= 0 && segIndex.Value < segList.Count)))))
            {
                return null;
            }

            int segmentTypeOccurenceCounter = 0;
            List<int> segIndexes = null;

            HL7Segment requestedSeg = null;

            // The occurrence search runs only when no explicit position was given. With segIndex
            // set, segmentNum is ignored.
            if (!segIndex.HasValue)
            {
                /** Iterate through the list of all segments in this document */
                for (int i = 0; i < segList.Count; i++)
                {
                    /** The HL7Segment instance at the position in the segList i */
                    HL7Segment currentSeg = segList[i];
                    // Segments whose type is null or None, such as lines with an unrecognized
                    // name, are never counted or matched.
                    if (currentSeg.segType != null)
                    {
                        if (!currentSeg.segType.Value.Equals(HL7SegmentType.SegmentType.None))
                        {
                            /** When we match a segment by type within the segList... */
                            if (currentSeg.segType.Value.Equals(segmentType))
                            {
                                /** We increment our counter for the number of times we have encountered the specified HL7Segment Type in this message */
                                segmentTypeOccurenceCounter++;
                                if (!valueType.Equals(ValueType.SegmentCount))
                                {
                                    if (segmentNum != null && segIndex == null)
                                    {
                                        /** If we encounter a specific occurrence number for the segment, we can skip it if it is not the right occurrence */
                                        if (!segmentTypeOccurenceCounter.Equals(segmentNum.Value))
                                        {
                                            // segmentNum is 1-based, because the counter is
                                            // incremented before this test. A value of 0, or one
                                            // past the last occurrence, never matches and ends in
                                            // null.
                                            continue;
                                        }
                                        /** If we are looking for the segment index, we can return the current 'i' index (because we have iterated starting with '0' for the beginning of the segList) */
                                        if (valueType.Equals(ValueType.SegmentIndex))
                                        {
                                            return i;
                                        }
                                        /** Otherwise, we will set the requestedSeg to the current segment, so we can retrieve the desired field value, and break the loop because we have now found the desired segment */
                                        requestedSeg = currentSeg;
                                        break;
                                    }
                                    /** If we are ONLY looking for the segment index         
                                     * (and the segment type & occurrence number is not specified) */
                                    else if (valueType.Equals(ValueType.SegmentIndex))
                                    {
                                        // Without segmentNum, this returns the first occurrence.
                                        return i;
                                    }
                                    else if (valueType.Equals(ValueType.SegmentIndexes))
                                    {
                                        // Collecting continues through the whole list, so the
                                        // indexes come out in ascending order.
                                        ValneVo.Add(ref segIndexes, i);
                                        continue;
                                    }
                                    else
                                    {
                                        /** Lastly, if we are looking for the field value, but we have not specified the specific segment occurrence number,
                                        /* we will simply select the first occurrence of the specified segment type and stop at that point */
                                        requestedSeg = currentSeg;
                                        // The first occurrence is used for field lookups when no
                                        // occurrence number is given.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // An out-of-range position gives null instead of throwing.
                if (segIndex.Value < 0 || segIndex.Value >= segList.Count)
                {
                    return null;
                }
                HL7Segment currentSeg = segList[segIndex.Value];
                // The segment at that position must be of the requested type. A mismatch gives
                // null rather than a search elsewhere.
                if(currentSeg.segType == null || 
                    currentSeg.segType.Value.Equals(HL7SegmentType.SegmentType.None) ||
                    !currentSeg.segType.Value.Equals(segmentType))
                {
                    return null;
                }
                requestedSeg = currentSeg;
            }

            /** Once the loop is complete, if we are looking for the segment count, return the found count value */
            if (valueType.Equals(ValueType.SegmentCount))
            {
                // When segIndex was given the loop is skipped, so this returns 0.
                return segmentTypeOccurenceCounter;
            }
            /** if we were only looking for the actual segment index, we should not continue with the segment retrieval
             * , so we return null, we should have returned already earlier in the loop once we found a match */
            else if (valueType.Equals(ValueType.SegmentIndex))
            {
                // Reached only when no occurrence matched.
                return null;
            }
            /** if we were only looking for the actual segment indexes, we return the collected indexes
             * (if there were any matches), otherwise the segIndexes list will be null */
            else if (valueType.Equals(ValueType.SegmentIndexes))
            {
                return segIndexes;
            }
            else if (requestedSeg != null)
            {
                /** Else, we were not expecting just the count or the segment index, so we proceed to do the expected 'getValue' using the requested segment,
                 * with all other input parameters remaining the same */
                return requestedSeg.getValue(valueType, indexArr, numArr);
            }

            // Also reached when no matching segment was found for a field request.
            return null;
        }

        /// <summary>
        /// Takes any string designating a particular HL7 Message type, and compares it to the known message types,
        /// returning the enumerated type corresponding to the designated input string
        /// </summary>
        /// <param name="messageTypeStr">The type of HL7 Message (ex. 'ADT', 'SIU', 'ZMS')</param>
        /// <returns></returns>
        public static MessageType getMessageTypeFromStr(string messageTypeStr)
        {
            if(String.IsNullOrEmpty(messageTypeStr))
            {
                return MessageType.None;
            }

            // Matching is exact and case-sensitive, so "adt" or " ADT" gives None.
            if (messageTypeStr.Equals("ADT"))
            {
                return MessageType.ADT;
            }
            else if (messageTypeStr.Equals("SIU"))
            {
                return MessageType.SIU;
            }
            else if (messageTypeStr.Equals("ZMS"))
            {
                return MessageType.ZMS;
            }

            return MessageType.None;
        }

        /// <summary>
        /// Takes any string designating a particular HL7 Sub-Message type, and compares it to the known message types,
        /// returning the enumerated type corresponding to the designated input string
        /// </summary>
        /// <param name="messageTypeStr">The type of HL7 Message (ex. 'ADT', 'SIU', 'ZMS')</param>
        /// <param name="subMessageTypeStr">The type of HL7 Sub-Message (ex. 'A04', 'S13', 'Z01')</param>
        /// <returns></returns>
        public static SubMessageType getSubMessageTypeFromStr(string messageTypeStr, string subMessageTypeStr)
        {
            if (String.IsNullOrEmpty(messageTypeStr) || String.IsNullOrEmpty(subMessageTypeStr))
            {
                return SubMessageType.None;
            }

            // A sub-type not listed under its type, such as ADT with "A01", falls through to None.
            if (messageTypeStr.Equals("ADT"))
            {
                if (subMessageTypeStr.Equals("A04"))
                {
                    return SubMessageType.ADT_A04;
                }
                else if (subMessageTypeStr.Equals("A08"))
                {
                    return SubMessageType.ADT_A08;
                }
                else if (subMessageTypeStr.Equals("A15"))
                {
                    return SubMessageType.ADT_A15;
                }
            }
            else if (messageTypeStr.Equals("SIU"))
            { 
                if (subMessageTypeStr.Equals("S12"))
                {
                    return SubMessageType.SIU_S12;
                }
                else if (subMessageTypeStr.Equals("S13"))
                {
                    return SubMessageType.SIU_S13;
                }
                else if (subMessageTypeStr.Equals("S14"))
                {
                    return SubMessageType.SIU_S14;
                }
                else if (subMessageTypeStr.Equals("S15"))
                {
                    return SubMessageType.SIU_S15;
                }
                else if (subMessageTypeStr.Equals("S16"))
                {
                    return SubMessageType.SIU_S16;
                }
                else if (subMessageTypeStr.Equals("S17"))
                {
                    return SubMessageType.SIU_S17;
                }
            }
            else if (messageTypeStr.Equals("ZMS"))
            {
                if (subMessageTypeStr.Equals("Z01"))
                {
                    return SubMessageType.ZMS_Z01;
                }
                else if (subMessageTypeStr.Equals("Z02"))
                {
                    return SubMessageType.ZMS_Z02;
                }
                else if (subMessageTypeStr.Equals("201"))
                {
                    return SubMessageType.ZMS_201;
                }
                else if (subMessageTypeStr.Equals("104"))
                {
                    return SubMessageType.ZMS_104;
                }
            }
            
            return SubMessageType.None;
        }
    }
}
