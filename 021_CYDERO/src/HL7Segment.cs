using normeto.opti.utilities;
using normeto.libs;
using System;
using System.Collections.Generic;
using System.Text;
using static CYDERO.HL7SegmentDictionary;

namespace CYDERO
{
    /// <summary>
    /// Represents an HL7 Segment
    /// </summary>
    public partial class HL7Segment : HL7SegmentType
    {
        /// <summary>
        /// The individual fields of this segment
        /// </summary>
        private HL7Field[] fields;

        /// <summary>
        /// The StringBuilder instance for building state of this HL7 segment
        /// </summary>
        private StringBuilder segBuilder;

        /// <summary>
        /// An empty HL7Segment constructor
        /// </summary>
        public HL7Segment() 
            : base()
        {
        }

        /// <summary>
        /// Constructor for HL7Segment given a specific HL7 segment type enumeration.
        /// </summary>
        /// <param name="type">The Enumerated type of the HL7 Segment</param>
        public HL7Segment(HL7SegmentType type) : 
            this(type, null)
        {
        }

        /// <summary>
        /// Constructor for HL7Segment given a specific HL7 segment type enumeration.
        /// </summary>
        /// <param name="type">The Enumerated type of the HL7 Segment</param>
        /// <param name="fieldValueColl">The field values to add to this segment</param>
        public HL7Segment(HL7SegmentType type, HL7FieldValueCollection fieldValueColl) : 
            base(type.segType, type.segTypeStr, null, null, true, true)
        {
            // init must run first, because it creates the fields array that addFieldValues writes
            // into.
            init();

            addFieldValues(fieldValueColl);
        }

        /// <summary>
        /// Constructor for HL7Segment given a segment type string.
        /// </summary>
        /// <param name="segTypeStr">The string type of the HL7 Segment</param>
        public HL7Segment(string segTypeStr) :
            base(segTypeStr)
        {
            init();
        }

        private void init()
        {
            /** Build out segment start with seg type name  */
            segBuilder = new StringBuilder();
            // init requires segTypeStr to be non-null.
            normeto.libs.NORMETOStringBuilder.Append(ref segBuilder, segTypeStr.ToUpper());

            // Replaces any earlier count with the number of matching entries in
            // HL7FieldDictionary.fieldDict, and that number sizes the fields array.
            numOfFields = countSegFields();

            /** Setup fields */
            fields = new HL7Field[numOfFields];

            createFieldPlaceholders(HL7FieldDictionary.fieldDict);
        }

        /// <summary>
        /// Sets the field value type (i.e. for an MSH 9, 2 this sets whether one would be using the ZMS, ADT or other 
        /// subField dictionaries to use as subField type references)
        /// </summary>
        /// <param name="segType">The HL7 segment name (ex. MSH)</param>
        /// <param name="fieldKey">The field name which one is setting the subField dictionary of (ex. MSH 9)</param>
        /// <param name="selectedFieldDict">The dictionary to set this field's HL7FieldType internal dictionary to</param>
        public void setFieldValueType(string segType, string fieldKey, Dictionary<string, HL7FieldType> selectedFieldDict)
        {
            HL7FieldType fieldType;
            HL7FieldDictionary.fieldDict.TryGetValue(fieldKey, out fieldType);
            if (fieldType != null && fieldType.subFieldDictList != null)
            {
                foreach (Dictionary<string, HL7FieldType> dict in fieldType.subFieldDictList)
                {
                    // This is a reference comparison: the dictionary must be the very instance
                    // listed in subFieldDictList. Any other dictionary leaves the field untouched,
                    // with no error.
                    if (selectedFieldDict == dict)
                    {
                        /** We check that the selected dictionary matches one of the valid sub-field types for this field */
                        fields[fieldType.segIndex - 1] = new HL7Field(fieldType);
                        // numOfComponents equals the number of top-level entries in the chosen
                        // sub-field dictionary.
                        fields[fieldType.segIndex - 1].numOfComponents = countSubFields(selectedFieldDict);
                        fields[fieldType.segIndex - 1].subFieldDict = selectedFieldDict;
                        break;
                    }
                }
            }
        }

        public void addField(string segType, string fieldKey, string subFieldKey, string subSubFieldKey, string value)
        {
            addField(segType, fieldKey, subFieldKey, subSubFieldKey, value, null);
        }

        public void addField(string segType, string fieldKey, string subFieldKey, string subSubFieldKey, string value, int? index)
        {
            // The encoding-characters fields hold the delimiter characters themselves, which
            // cleanValue would strip.
            if (!fieldKey.Equals("MSH Encoding Characters") && !fieldKey.Equals("MSH_PHIN Encoding Characters"))
            {
                // A null value becomes "" here.
                value = cleanValue(value);
            }

            HL7FieldType fieldType;
            HL7FieldDictionary.fieldDict.TryGetValue(fieldKey, out fieldType);
            
            // An unknown field key throws ArgumentException; fieldKey must not be null.
            if (fieldType == null)
            {
                throw new ArgumentException(" - " + fieldKey.ToString() + " - Field type not retrieved.");
            }

            if (fieldType.status == 'r')
            {
                if (value == null || value == "")
                {
                    // An empty required value is accepted when a sub-field or sub-sub-field key is
                    // given, since the value then belongs to a component.
                    if(subFieldKey == null && subSubFieldKey == null)
                    {
                        throw new ArgumentException(" - " + fieldKey.ToString() + " is missing, required.");
                    }
                }
            }

            // Slots are addressed by the definition's 1-based segIndex, e.g. segIndex 5 is
            // fields[4].
            if (fields[fieldType.segIndex - 1] == null)
            {
                fields[fieldType.segIndex - 1] = new HL7Field(fieldType);
            }

            // Without sub keys, the whole field value is overwritten.
            if(subFieldKey == null && subSubFieldKey == null)
            {
                fields[fieldType.segIndex - 1].value = value;
                return;
            }

            fields[fieldType.segIndex - 1].addField(subFieldKey, subSubFieldKey, value, fieldType.numOfComponents, index);
        }

        public void addFieldValues(HL7FieldValueCollection fieldValueColl)
        {
            if(fieldValueColl == null)
            {
                return;
            }

            addFieldValues(fieldValueColl.fieldValueList);
        }

        public void addFieldValues(List<HL7FieldValue> fieldValueList)
        {
            if(!ValneVo.NotNullOrEmpty(fieldValueList))
            {
                return;
            }

            foreach (HL7FieldValue fieldValue in fieldValueList)
            {
                addFieldValue(fieldValue);
            }
        }

        public void addFieldValue(HL7FieldValue fieldValue)
        {
            // A null entry aborts the collection with an exception, leaving values added before it
            // in place.
            if(fieldValue == null)
            {
                throw new Exception();
            }
            if(fieldValue.selectedFieldDict != null)
            {
                // Runs before the name check and before cleaning, so the chosen sub-field
                // dictionary is applied even when the value turns out empty.
                setFieldValueType(segTypeStr, fieldValue.name, fieldValue.selectedFieldDict);
            }
            if (String.IsNullOrEmpty(fieldValue.name))
            {
                throw new Exception();
            }
            // Empty fields without sub-fields are skipped silently, even when the field is
            // required.
            if (!fieldValue.hasSubFields() && String.IsNullOrEmpty(fieldValue.strValue))
            {
                return;
            }

            if (!fieldValue.name.Equals("MSH Encoding Characters") && !fieldValue.name.Equals("MSH_PHIN Encoding Characters"))
            {
                fieldValue.strValue = cleanValue(fieldValue.strValue);
            }

            HL7FieldType fieldType;
            HL7FieldDictionary.fieldDict.TryGetValue(fieldValue.name, out fieldType);

            if (fieldType == null)
            {
                throw new ArgumentException(" - " + fieldValue.name + " - Field type not retrieved.");
            }

            // Reached with an empty value only when cleaning removed every character. For example,
            // "^~" becomes "", which then fails a required field.
            if (fieldType.status == 'r')
            {
                if (String.IsNullOrEmpty(fieldValue.strValue) && !fieldValue.hasSubFields())
                {
                    throw new ArgumentException(" - " + fieldValue.name + " is missing, required.");
                }
            }

            if(ValneVo.NotNullOrEmpty(fieldType.subFieldDictList) && fieldValue.selectedFieldDict != null)
            {
                foreach (Dictionary<string, HL7FieldType> dict in fieldType.subFieldDictList)
                {
                    if (fieldValue.selectedFieldDict == dict)
                    {
                        // This writes to the shared HL7FieldType held in
                        // HL7FieldDictionary.fieldDict, so the selection stays in effect for every
                        // later segment that uses this key.
                        fieldType.subFieldDict = fieldValue.selectedFieldDict;
                        // An existing slot, such as one made by setFieldValueType above, is kept
                        // along with its values.
                        if (fields[fieldType.segIndex - 1] != null)
                        {
                            // Don't need to override.
                            break;
                        }
                        // Not set previously so let's set here as well.
                        fieldType.numOfComponents = countSubFields(fieldValue.selectedFieldDict);

                        // The numOfComponents set just above also lands on the shared definition;
                        // the new field is made from that definition.
                        fields[fieldType.segIndex - 1] = new HL7Field(fieldType);
                        break;
                    }
                }
            }

            /** Check if field has been initted already, if not instantiate object to add field to */
            if (fields[fieldType.segIndex - 1] == null)
            {
                fields[fieldType.segIndex - 1] = new HL7Field(fieldType);
            }

            /** Base case: no sub fields */
            if (!fieldValue.hasSubFields())
            {
                /** Set field's string value */
                fields[fieldType.segIndex - 1].value = fieldValue.strValue;
                return;
            }

            /** Else general case with recursion: sub fields to fill */
            /** Set subfields and their values */
            foreach (HL7FieldValue subFieldValue in fieldValue.subFieldValueColl.fieldValueList)
            {
                fields[fieldType.segIndex - 1].addField(subFieldValue);
            }
        }

        /// <summary>
        /// Built the HL7 segment out to a single string
        /// </summary>
        /// <returns>Whether the segment was built; the built segment is returned in segStr</returns>
        public bool buildSeg(out string segStr)
        {
            segStr = null;
            int segFieldIndex = 0;

            // A segment for which HL7Field.hasValues reports nothing from the first field is left
            // out, and segStr stays null. When it is built, only the first three characters of the
            // name are written, so MSH_PHIN comes out as MSH.
            if (!HL7Field.hasValues(fields, segFieldIndex))
            {
                return false;
            }

            /** Append segment name i.e. "MSH|..." */
            StringBuilder outputSegBuilder = new StringBuilder(segTypeStr.ToUpper().Substring(0, 3));

            /** Append all fields */
            foreach (KeyValuePair<string, HL7FieldType> fieldTypeEntry in fieldTypes)
            {
                // fieldTypes must be set; the parameterless constructor used by HL7Message.parse
                // leaves it null. A field and its leading '|' are written only while hasValues
                // reports values from this index on.
                if (HL7Field.hasValues(fields, segFieldIndex))
                {
                    if (fields[segFieldIndex] == null)
                    {
                        /** Init field if the field is not included in the message */
                        fields[segFieldIndex] = new HL7Field(fieldTypeEntry.Value);
                    }

                    // An empty field still gets its '|', which keeps later positions aligned, e.g.
                    // "PID|a||c" when field 2 is empty.
                    outputSegBuilder.Append("|");

                    /** If the field is blank or has no values (in the full build out of all possible fields)
                     * continue to the next field to add */
                    if (fieldHasNoValues(fields[segFieldIndex]))
                    {
                        /** Increment our counter for the next field to build */
                        segFieldIndex++;
                        continue;
                    }

                    /** Check if the selected field value sub dict is set */
                    if (fieldTypeEntry.Value.subFieldDict != null)
                    {
                        // The definition's sub-field dictionary takes precedence over the field's
                        // own. An empty dictionary writes nothing after the '|'.
                        if (fieldTypeEntry.Value.subFieldDict.Count > 0)
                        {
                            /** If there are sub fields to construct, build it the sub fields */
                            outputSegBuilder.Append(fields[segFieldIndex].buildField(1));
                        }
                    }
                    else
                    {
                        /** Else continue to build the field based on its set value */
                        if(fields[segFieldIndex].subFieldDict != null)
                        {
                            if(fields[segFieldIndex].subFieldDict.Count > 0)
                            {
                                outputSegBuilder.Append(fields[segFieldIndex].buildField(1));
                            }
                        }
                        else if (String.IsNullOrEmpty(fields[segFieldIndex].value))
                        {
                            continue;
                        }
                        else
                        {
                            outputSegBuilder.Append(fields[segFieldIndex].value);
                        }
                    }

                    /** Increment the count of the field finished */
                    segFieldIndex++;
                }
            }

            segStr = outputSegBuilder.ToString();

            return true;
        }

        /// <summary>
        /// Counts the number of fields in this HL7 segment type
        /// </summary>
        /// <returns>The integer count of fields in a given segment type</returns>
        private int countSegFields()
        {
            int count = 0;
            foreach (KeyValuePair<string, HL7FieldType> fieldTypeEntry
                in HL7FieldDictionary.fieldDict)
            {
                // Definitions whose segType contains "_PHIN" are matched on their first 8
                // characters (e.g. "MSH_PHIN"), and all others on their first 3. segType values
                // must be at least that long, or Substring throws. A _PHIN entry that misses its
                // 8-character match is not counted, even when its first 3 characters match.
                if (fieldTypeEntry.Value.segType.ToString().ToUpper().Contains("_PHIN"))
                {
                    if (segTypeStr.ToString().ToUpper() == fieldTypeEntry.Value.segType.Substring(0, 8).ToUpper())
                    {
                        count++;
                        continue;
                    }
                }
                else if (segTypeStr.ToString().ToUpper() == fieldTypeEntry.Value.segType.Substring(0, 3).ToUpper())
                {
                    count++;
                }
            }

            return count;
        }

        private int countSubFields(Dictionary<string, HL7FieldType> fieldDict)
        {
            int count = 0;
            // Counts only top-level entries; nested sub-fields are not included.
            foreach (KeyValuePair<string, HL7FieldType> fieldTypeEntry in fieldDict)
            {
                count++;
            }

            return count;
        }

        private int countSubFields(HL7FieldType field, int count)
        {
            foreach (KeyValuePair<string, HL7FieldType> fieldTypeEntry in field.subFieldDict)
            {
                if (fieldTypeEntry.Value.numOfComponents > 1)
                {
                    count += countSubFields(fieldTypeEntry.Value, count);
                }
                count++;
            }

            return count;
        }

        /// <summary>
        /// Initialize field placeholder objects for a given HL7 field types dictionary
        /// </summary>
        /// <param name="_FieldDictionary">The dictionary of all HL7FieldTypes to create a field placeholder for</param>
        private void createFieldPlaceholders(Dictionary<string, HL7FieldType> _FieldDictionary)
        {
            int fieldDictIndex = 0;
            
            foreach (KeyValuePair<string, HL7FieldType> fieldTypeEntry in _FieldDictionary)
            {
                // Keys match when they contain the name followed by a space, e.g. "PID " in "PID
                // Patient Name"; the match may fall anywhere in the key.
                if (fieldTypeEntry.Key.ToString().Contains(this.segTypeStr + " "))
                {
                    HL7Field field = new HL7Field(fieldTypeEntry.Value);
                    // fields was sized by countSegFields, so the number of keys matched here must
                    // not exceed that count. Slots fill in enumeration order, whereas addField
                    // addresses them by segIndex - 1, so both mean the same slot only when those
                    // two orders agree.
                    fields[fieldDictIndex] = field;
                    // Nested placeholders are built only for multi-component fields that carry a
                    // sub-field dictionary.
                    if (fieldTypeEntry.Value.numOfComponents > 1 && fieldTypeEntry.Value.subFieldDict != null)
                    {
                        fields[fieldDictIndex].subFields = new List<HL7Field[]>();
                        fields[fieldDictIndex].createFieldPlaceholders(fieldTypeEntry.Value.subFieldDict);
                    }
                    fieldDictIndex++;
                }
            }
        }

        /** CLEANING **/

        /// <summary>
        /// Takes a field value as input and removes illegal characters which can break the message
        /// </summary>
        /// <param name="value">The value to be cleaned</param>
        /// <returns>The cleaned string of the given input value</returns>
        public static string cleanValue(string value)
        {
            if (value != null)
            {
                StringBuilder returnStr = new StringBuilder();
                char[] chars = value.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    // The five HL7 delimiters are dropped rather than escaped, e.g. "Smith^John"
                    // becomes "SmithJohn".
                    if (chars[i] != '^' && chars[i] != '~' && chars[i] != '\\' && chars[i] != '&' && chars[i] != '|')
                        returnStr.Append(chars[i]);
                }

                return returnStr.ToString();
            }

            // Null becomes "", so the result is never null.
            return "";
        }

        /// <summary>
        /// A recursive helper method to determine if all sub-fields (and all of their sub-fields)
        /// are all empty of any values or not, returns 'true' if there are no values set for the given field,
        /// but 'false' if there is a value somewhere in a sub-field originating in this field
        /// </summary>
        /// <param name="field">The field object to check if fields or sub-fields contain a value, recursively</param>
        /// <returns></returns>
        public bool fieldHasNoValues(HL7Field field)
        {
            bool noValues = true;

            // A missing field counts as empty.
            if(field == null)
            {
                return noValues;
            }

            if(!String.IsNullOrEmpty(field.value))
            {
                return false;
            }

            if(field.subFields != null && field.subFields.Count >= 1)
            {
                foreach(HL7Field[] subFieldArr in field.subFields)
                {
                    foreach(HL7Field subField in subFieldArr)
                    {
                        // Stops at the first non-empty sub-field found, searching depth first.
                        noValues = fieldHasNoValues(subField);
                        if (!noValues)
                        {
                            return noValues;
                        }
                    }
                }
            }

            return noValues;
        }

        /// <summary>
        /// Parse segment string to setup fields
        /// </summary>
        /// <param name="segStr">The string representation of the segment being parsed</param>
        public void parse(string segStr, int lvl = 1)
        {
            // Only level 1, the split on '|', is handled here; the splitting inside each field is
            // passed to HL7Field.parse.
            if(String.IsNullOrEmpty(segStr) || lvl != 1)
            {
                return;
            }

            string separatorStr = null;
            if (lvl == 1)
            {
                separatorStr = HL7Message.separatorLvl1;
            }

            List<string> segFields = NORMETOString.Split(segStr, new string[] { separatorStr }, StringSplitOptions.None);

            if(!ValneVo.NotNullOrEmpty(segFields))
            {
                return;
            }

            /** Set segment type */
            segTypeStr = segFields[0];
            // The raw first token is kept as segTypeStr without upper-casing, and the enum match
            // is case-sensitive. A "pid" line therefore gets None, and HL7Message lookups skip it.
            segType = HL7SegmentType.getSegmentTypeEnumFromStr(segTypeStr);

            // In MSH, the '|' after the name is itself MSH.1, and the next field holds the
            // encoding characters. Removing "^~\&" turns "MSH|^~\&|A|..." into "MSH||A|...", so
            // index 1 is empty and A stays at index 2. Every occurrence of that sequence in the
            // segment is removed.
            if(segType.Equals(SegmentType.MSH))
            {
                /** The MSH | different behavior for this segment */
                segStr = segStr.Replace("^~\\&", string.Empty);
                segFields = NORMETOString.Split(segStr, new string[] { separatorStr }, StringSplitOptions.None);
            }

            // A line holding only the segment name leaves fields unset, so every field lookup on
            // it gives null.
            if (segFields.Count > 1)
            {
                List<HL7Field> tempFieldList = null;

                if(segType.Equals(SegmentType.MSH))
                {
                    /** The MSH | different behavior for this segment */
                    HL7Field tempFieldMSH1 = new HL7Field();
                    // MSH.1 and MSH.2 are supplied as fixed values, so fields[n-1] is MSH.n just
                    // as for other segments. For example, MSH.9 is fields[8], taken from
                    // segFields[8].
                    tempFieldMSH1.value = "|";
                    ValneVo.Add(ref tempFieldList, tempFieldMSH1);
                    HL7Field tempFieldMSH2 = new HL7Field();
                    tempFieldMSH2.value = "^~\\&";
                    ValneVo.Add(ref tempFieldList, tempFieldMSH2);
                }

                /** Iterate
                 * Skip the index 0 which has the segment identifier */
                for (int i = 1; i < segFields.Count; i++)
                {
                    // Index 1 of MSH is the emptied encoding field, which the fixed MSH.2 entry
                    // already covers.
                    if((!segType.Equals(SegmentType.MSH) || i != 1))
                    {
                        HL7Field tempField = new HL7Field();
                        string fieldValStr = segFields[i];
                        // The position in the split line equals the HL7 field number for every
                        // segment, MSH included.
                        tempField.index = i;
                        ValneVo.Add(ref tempFieldList, tempField);
                        tempField.parse(fieldValStr, lvl+1);
                    }
                }
                fields = ValneVo.ToArray(tempFieldList);
            }
        }

        /// <summary>
        /// Retrieves a value from this segment with the given input parameters denoting
        /// the type of value, and details specifying the field from which to retrieve this value
        /// </summary>
        /// <param name="valueType">The type of 'value' to retrieve (ex. field value, subfield count, etc.)</param>
        /// <param name="indexArr">The detailed index specifier to navigate to the specific desired field</param>
        /// <param name="numArr">The detailed number specifier to navigate a field which can contain multiple values (either overall or within sub-fields)</param>
        /// <returns></returns>
        public object getValue(HL7Message.ValueType valueType, int?[] indexArr, int?[] numArr)
        {
            if (!(valueType.Equals(HL7Message.ValueType.FieldValue) || 
                valueType.Equals(HL7Message.ValueType.FieldCount)) || 
                (!NORMETOArray.NotNullOrEmpty(indexArr) || !NORMETOArray.NotNullOrEmpty(fields)))
            {
                return null; 
            }

            // indexArr[0] is the 1-based field number. The whole indexArr and numArr are passed on
            // to the field at level 1.
            int? index = NORMETOArray.getItemAtIndex(indexArr, 0);

            // A field number of 0, a negative one, or one past the last field gives null.
            if (!index.HasValue || index.Value < 1 || index.Value > fields.Length)
            {
                return null;
            }

            return fields[index.Value-1].getValue(valueType, indexArr, numArr, 1);
        }
    }
}
