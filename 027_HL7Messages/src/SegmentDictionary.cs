/*
 * Builds a static map from segment code to SegmentType in one pass over FieldDictionary.fieldDict.
 * Keys containing "_PHIN" are grouped by their first eight characters and the others by their
 * first three. A new SegmentType starts whenever that prefix differs from the previous key's
 * prefix, and each entry is then added to the current one. SetupSegmentDictionary must run after
 * fieldDict is filled and before the SegmentType(string) constructor, which reads from sDict.
 */
using System;
using System.Collections.Generic;

namespace HL7_Messages
{
    public static class SegmentDictionary
    {
        public static Dictionary<String, SegmentType> sDict;

        public static void SetupSegmentDictionary()
        {
            createSegmentDictionary();
        }

        private static void createSegmentDictionary()
        {
            // Grouping relies on each segment's keys being contiguous, because a prefix that
            // reappears later makes sDict.Add throw on the duplicate key.
            String prevSeg = "";
            sDict = new Dictionary<string, SegmentType>();
            SegmentType segType = new SegmentType();

            foreach (KeyValuePair<String, FieldType> entry in FieldDictionary.fieldDict)
            {
                if (entry.Key.ToString().Contains("_PHIN"))
                {
                    if (!entry.Key.ToString().Substring(0, 8).ToUpper().Equals(prevSeg))
                    {
                        prevSeg = entry.Key.ToString().ToUpper().Substring(0, 8);
                        segType = new SegmentType(prevSeg, entry.Value.numOfComponents);
                        sDict.Add(prevSeg, segType);
                    }

                }
                else if (!entry.Key.ToString().Substring(0, 3).ToUpper().Equals(prevSeg))
                {
                    prevSeg = entry.Key.ToString().ToUpper().Substring(0, 3);
                    segType = new SegmentType(prevSeg, entry.Value.numOfComponents);
                    sDict.Add(prevSeg, segType);
                }
                segType.addFieldType(entry);
            }
        }
    }

    public class SegmentType
    {
        public string segType;
        public Dictionary<string, FieldType> fieldTypes;
        public int numOfFields;

        public SegmentType() { }
        
        // constructor to dynamically create segment types from dictionary
        public SegmentType(string _segType)
        {
            fieldTypes = new Dictionary<string, FieldType>();
            numOfFields = 0;
            // The code is uppercased so it matches the uppercased keys stored in sDict.
            segType = _segType.ToUpper();

            SegmentType resultSD;

            SegmentDictionary.sDict.TryGetValue(segType, out resultSD);

            // The dictionary is shared with the sDict entry rather than rebuilt.
            fieldTypes = resultSD.fieldTypes;

        }

        // constructor to dynamically create segment types to add to dictionary
        public SegmentType(string _segType, int _numOfFields)
        {
            fieldTypes = new Dictionary<string, FieldType>();
            numOfFields = _numOfFields;
            segType = _segType;
        }

        /// <summary>
        /// Also increments numOfFields, so the count grows by one per added field.
        /// </summary>
        public void addFieldType(KeyValuePair<string, FieldType> _fieldType)
        {
            fieldTypes.Add(_fieldType.Key, _fieldType.Value);
            numOfFields++;
        }

    }
}
