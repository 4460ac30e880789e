/*
 * Groups the field definitions in HL7FieldDictionary.fieldDict into segments stored in sDict,
 * keyed by a prefix of each field key; fieldDict must be filled first, and each call replaces
 * sDict.
 */
using System.Collections.Generic;

namespace CYDERO
{
    public static class HL7SegmentDictionary
    {
        public static Dictionary<string, HL7SegmentType> sDict;

        public static void SetupSegmentDictionary()
        {
            createSegmentDictionary();
        }

        private static void createSegmentDictionary()
        {
            // newKey holds the prefix of the segment being filled; a new segment starts only when
            // the prefix changes, so each segment's fields must be enumerated one after another,
            // and a prefix that reappears later makes Add throw on the duplicate key.
            string newKey = "";
            sDict = new Dictionary<string, HL7SegmentType>();
            HL7SegmentType seg = new HL7SegmentType();
            foreach (KeyValuePair<string, HL7FieldType> field in HL7FieldDictionary.fieldDict)
            {
                if (!string.IsNullOrEmpty(field.Key) && field.Key.Length >= 3 && char.IsUpper(field.Key[0]) && char.IsUpper(field.Key[1]))
                {
                    if(char.IsUpper(field.Key[2]) || char.IsDigit(field.Key[2]))
                    {
                        // Keys containing "_PHIN" use an 8-character prefix and all others use 3,
                        // so "PID5" goes to segment "PID".
                        if (field.Key.ToString().Contains("_PHIN"))
                        {
                            if (!field.Key.ToString().Substring(0, 8).ToUpper().Equals(newKey))
                            {
                                newKey = field.Key.ToString().ToUpper().Substring(0, 8);
                                seg = new HL7SegmentType(newKey, field.Value.numOfComponents);
                                sDict.Add(newKey, seg);
                            }
                        }
                        else
                        {
                            if(!field.Key.ToString().Substring(0,3).ToUpper().Equals(newKey))
                            {
                                newKey = field.Key.ToString().ToUpper().Substring(0, 3);
                                seg = new HL7SegmentType(newKey, field.Value.numOfComponents);
                                sDict.Add(newKey, seg);
                            }
                        }
                        // The field joins whichever segment was created most recently.
                        seg.addFieldType(field);
                    }
                }
            }
        }
    }
}
