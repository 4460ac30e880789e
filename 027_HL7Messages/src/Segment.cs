using System;
using System.Collections.Generic;
using System.Text;

namespace HL7_Messages
{
    public class Segment : SegmentType
    {
        private Field[] fields;

        private StringBuilder segBuilder;

        /// <summary>
        /// base(_segtype) runs first. It upper-cases the type and loads that type's field types,
        /// which buildSegment walks in order.
        /// </summary>
        public Segment(string _segtype) : base(_segtype)
        {
            
            segBuilder = new StringBuilder();

            // fields holds one slot per field of this segment, indexed by segIndex - 1, so it has
            // to be sized before any field is added.
            numOfFields = countSegFields();
            fields = new Field[numOfFields];

            if (_segtype.ToString() != "" && _segtype != null && FieldDictionary.fieldDict != null)
            {
                // create base segment
                segBuilder.Append(_segtype.ToString().ToUpper());
                // From here on segType keeps the caller's casing, and the placeholder match below
                // compares keys against it case-sensitively.
                segType = _segtype.ToString();
            }
            else
            {
                Console.WriteLine("HL7 ERROR: Missing segment type.");
            }

            createFieldPlaceholders(FieldDictionary.fieldDict);

        }

        /// <summary>
        /// Picks one of a field's alternative sub-field dictionaries, matched by reference. This
        /// sets subFieldDict on the FieldType held in FieldDictionary, so every later use of that
        /// type sees the change. If the slot is already filled, the existing Field is kept.
        /// </summary>
        public void setFieldValueType(string segType, string fieldKey, Dictionary<string, FieldType> selectedFieldDict)
        {

            FieldType selectedFieldType;

            FieldDictionary.fieldDict.TryGetValue(fieldKey, out selectedFieldType);

            if (selectedFieldType.subFieldDictList != null)
            {
                foreach (Dictionary<string, FieldType> fieldDict in selectedFieldType.subFieldDictList)
                {
                    if (selectedFieldDict == fieldDict)
                    {
                        selectedFieldType.subFieldDict = selectedFieldDict;
                        if(fields[selectedFieldType.segIndex - 1] != null) { break; }
                        selectedFieldType.numOfComponents = countSubFields(selectedFieldDict);
                        fields[selectedFieldType.segIndex - 1] = new Field(selectedFieldType);
                        break;

                    }

                }

            }

        }

        /// <summary>
        /// Will add or update field to a segment. 
        /// 
        /// Note: HL7 message fields are aggregated by the senior field. i.e. when adding to/updating OBX_PHIN.3.1 or OBX_PHIN.3.4, the value for field OBX_PHIN.3 will remain the same. Only sub-fields are updated/added. Put differently, field = OBX_PHIN.3 is the senior field & field = OBX_PHIN.3.1 & field = OBX_PHIN.3.2 are subfields. 
        /// </summary>
        public void addField(String segType, String fieldKey, string subFieldKey, string subSubFieldKey, string value)
        {
            addField(segType, fieldKey, subFieldKey, subSubFieldKey, value, null); 
        }

        /// <summary>
        /// Will add field to a segment. If a field with the same 'index' value exists, it will be overwritten. 
        /// 
        /// Note: HL7 message fields are aggregated by the senior field. i.e. when adding to OBX_PHIN.3.1 or OBX_PHIN.3.4, the value for OBX_PHIN.3 remains the same. Only a sub-field is updated. Put differently, field = OBX_PHIN.3 is the senior field & field = OBX_PHIN.3.1 is a subfield. 
        /// </summary>
        public void addField(String segType, String fieldKey, string subFieldKey, string subSubFieldKey, string value, int? index)
        {

            // escape characters, will affect message & hl7 serponse -> do not clean Enoing Characters
            if (!fieldKey.Equals("MSH Encoding Characters") && !fieldKey.Equals("MSH_PHIN Encoding Characters"))
            {
                value = cleanValue(value);
            }
            else { Console.WriteLine("Test"); }

            FieldType currFieldType;
            FieldDictionary.fieldDict.TryGetValue(fieldKey, out currFieldType);

            // Unknown keys throw instead of being skipped.
            if (currFieldType == null)
            {
                ArgumentException argEx = new ArgumentException(" - " + fieldKey.ToString() + " - Field type not retrieved.");
                throw argEx;
            }

            // REQUIRED firels
            if (currFieldType.status == 'r')
            {
                // The required check applies only when the senior field itself is set. An empty
                // value for a sub-field of a required field passes.
                if (value == null || value == "")
                {
                    if (subFieldKey == null && subSubFieldKey == null)
                    {
                        ArgumentException argEx = new ArgumentException(" - " + fieldKey.ToString() + " is missing, required.");
                        throw argEx;    
                    }
                }
            }

            // if the main field has not been added, initialize index & segment symbol
            if (fields[currFieldType.segIndex - 1] == null) { fields[currFieldType.segIndex - 1] = new Field(currFieldType); }
            
            // if no sub fields are given, set field value
            if (subFieldKey == null && subSubFieldKey == null) { fields[currFieldType.segIndex - 1].value = value; return; }

            // if index is null, then the field has only 1 value - add or update value.
            if (index == null) { fields[currFieldType.segIndex - 1].addField(subFieldKey, subSubFieldKey, value, currFieldType.numOfComponents); }

            // if index is NOT null, then the field has only more than 1 value for the same field (i.e. multiple telephone numbers for a patient)
            else { fields[currFieldType.segIndex - 1].addField(subFieldKey, subSubFieldKey, value, currFieldType.numOfComponents, index); }

        }

        public StringBuilder buildSegment()
        {

            int i = 0;
            // Only the first three characters are written, so "OBX_PHIN" segments come out as
            // "OBX".
            StringBuilder sb = new StringBuilder(segType.ToUpper().Substring(0, 3));

            // fieldTypes is walked in order and paired with fields by position, so both must list
            // the fields in the same order.
            foreach (KeyValuePair<string, FieldType> entry in fieldTypes)
            {

                if (entry.Key.Equals("OBX_PHIN Observation Value")) { Console.WriteLine("test"); }

                // initialize field placeholders 
                if (fields[i] == null) { fields[i] = new Field(entry.Value); }
                // Every field gets its "|" even when empty, which keeps positions: values x,
                // empty, y give "OBX|x||y".
                sb.Append("|");


                if (fieldHasNoValues(fields[i]))
                {

                    i++;
                    continue;
                }

                // desired fields has sub fields
                if (entry.Value.subFieldDict != null)
                {

                    if (entry.Value.subFieldDict.Count > 0)
                    {
                        sb.Append(fields[i].buildField(1));
                    }

                }
                else if (entry.Value.status != 'n')
                {

                    // Reached only for a status other than 'n'. An 'n' field writes nothing after
                    // its delimiter.
                    if (entry.Value.status == 'r')
                    {
                        Console.WriteLine("Required field, i=" + i + " & currFieldType is " + entry.Key);

                        if (String.IsNullOrEmpty(fields[i].value))
                        {
                            continue;
                        }
                        else
                        {
                            sb.Append(fields[i].value);
                        }

                    }
                    else if (fields[i] != null)
                    {
                        sb.Append(fields[i].value);
                    }
                }

                i++;

            }

            return sb;
        }

        // determines the order of the segment, and count of fields -> necessary to compute the Segment.fields size
        int countSegFields()
        {
            // Counts entries whose segType matches. "_PHIN" types compare their first 8 characters
            // and others their first 3, so "OBX" does not count "OBX_PHIN" entries.
            int count = 0;
            foreach (KeyValuePair<string, FieldType> entry in FieldDictionary.fieldDict)
            {

                if (entry.Value.segType.ToString().ToUpper().Contains("_PHIN"))
                {

                    if (segType.ToString().ToUpper() == entry.Value.segType.Substring(0, 8).ToUpper())
                    {
                        count++;
                    }

                }
                else if (segType.ToString().ToUpper() == entry.Value.segType.Substring(0, 3).ToUpper())
                {
                    count++;
                }

            }
            return count;
        }

        // gets count of sub fields
        private int countSubFields(Dictionary<string, FieldType> fieldDict)
        {

            // The result equals fieldDict.Count.
            int count = 0;
            foreach (KeyValuePair<string, FieldType> entry in fieldDict)
            {
                count++;
            }

            return count;
        }

        // recursive method to dynamically find count of sub fields & sub sub fields & so on
        int countSubFields(FieldType field, int count)
        {

            foreach (KeyValuePair<string, FieldType> e in field.subFieldDict)
            {

                if (e.Value.numOfComponents > 1)
                {
                    count += countSubFields(e.Value, count);
                    count++;
                }
                else
                {
                    count++;
                }
            }

            return count;
        }

        // initialize placeholders
        void createFieldPlaceholders(Dictionary<string, FieldType> _FieldDictionary)
        {
            // Slots are filled in dictionary order, one for each key that contains segType.
            int i = 0;
            Field field;

            foreach (KeyValuePair<string, FieldType> entry in _FieldDictionary)
            {
                if (entry.Key.ToString().Contains(segType))
                {

                    field = new Field(entry.Value);
                    fields[i] = field;

                    if (entry.Value.numOfComponents > 1 && entry.Value.subFieldDict != null)
                    {

                        fields[i].subFields = new List<Field[]>();

                        fields[i].createFieldPlaceholders(entry.Value.subFieldDict);

                    }

                    i++;

                }

            }

        }

        /// <summary>
        /// The five delimiter characters are removed rather than escaped, so "A^B|C" becomes "ABC".
        /// Null becomes "".
        /// </summary>
        public static string cleanValue(string value)
        {
            if (value != null)
            {
                var result = new StringBuilder();
                var chars = value.ToCharArray();

                for (var i = 0; i < chars.Length; i++)
                {

                    if (chars[i] != '^' && chars[i] != '~' && chars[i] != '\\' && chars[i] != '&' && chars[i] != '|')
                    {
                        result.Append(chars[i]);
                    }
                }
                return result.ToString();
            }
            else return "";
        }

        /// <summary>
        /// A field is empty when it is null, has no value of its own, and every sub-field in every
        /// repetition is empty, checked recursively. Null entries in the arrays count as empty.
        /// </summary>
        public bool fieldHasNoValues(Field field)
        {
            bool fieldIsNull = true;

            if (field == null) { return true; }

            if (!String.IsNullOrEmpty(field.value)) { return false; }

            if (field.subFields != null && field.subFields.Count >= 1)
            {

                foreach (Field[] fieldArr in field.subFields)
                {

                    foreach (Field subField in fieldArr)
                    {
                        fieldIsNull = fieldHasNoValues(subField);

                        if (fieldIsNull == false) return fieldIsNull;

                    }
                }
            }

            return fieldIsNull;

        }

    }
}
