/*
 * Holds one HL7 field value and, for composite fields, its components as a list of arrays, with
 * one array per repetition and one slot per component. The constructors copy metadata from a
 * FieldType. addField walks down one or two levels to set a component or sub-component value,
 * creating arrays and placeholder Fields as it goes. buildField then turns the tree back into
 * text, putting '^' between level-1 components, '&' between level-2 parts and '~' between
 * repetitions.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace HL7_Messages
{
    /// <summary>
    /// Because a Field is also a FieldType, each value carries its own status, segIndex,
    /// numOfComponents and subFieldDict.
    /// </summary>
    public class Field : FieldType
    {

        public string value;
        /// <summary>
        /// Each array is one repetition, and slot k holds the component whose segIndex is k+1.
        /// </summary>
        public List<Field[]> subFields;

        public Field() { value = ""; subFields = new List<Field[]>(); }

        /// <summary>
        /// Copies the type metadata but leaves subFields empty, so addField allocates repetition
        /// arrays on demand.
        /// </summary>
        public Field(FieldType _type) : base(_type)
        {
            value = "";
            numOfComponents = _type.numOfComponents;
            segType = _type.segType;
            segIndex = _type.segIndex;
            status = _type.status;
            // Both objects now refer to the same dictionary instance, so an entry added through
            // one is visible through the other.
            subFieldDict = _type.subFieldDict;
            subFields = new List<Field[]>();
        }

        public Field(string _value, FieldType _type) : base(_type)
        {
            // With a null type the body is skipped, which leaves value and subFields unset.
            if (_type != null)
            {
                value = _value;
                numOfComponents = _type.numOfComponents;
                segType = _type.segType;
                segIndex = _type.segIndex;
                status = _type.status;
                subFields = new List<Field[]>();
                // Pre-allocates the first repetition, sized by the component count.
                subFields.Add(new Field[numOfComponents]);

                if (subFieldDict != null)
                {

                    int i = 0;
                    foreach (KeyValuePair<string, FieldType> entry in subFieldDict)
                    {

                        // Slots are filled in dictionary enumeration order, so an entry past
                        // numOfComponents raises IndexOutOfRangeException.
                        subFields[0][i] = new Field(entry.Value);

                        i++;
                    }
                }
            }

        }

        public void addField(string subFieldKey, string subSubFieldKey, string _value, int numofComponents) {
            addField(subFieldKey, subSubFieldKey, _value, numOfComponents, null);
        }

        /// <summary>
        /// index selects the repetition, and null means repetition 0.
        /// </summary>
        public void addField(string subFieldKey, string subSubFieldKey, string _value, int numofComponents, int? index)
        {
            int i = 0;
            if (index != null) { i = (int)index; }

            FieldType subFieldType;
            // TryGetValue leaves subFieldType null when the key is absent, which the next check
            // turns into an ArgumentException.
            subFieldDict.TryGetValue(subFieldKey, out subFieldType);

            // must throw an argumet exception because the HL7 Message might be malformed otherwise!
            if (subFieldType == null)
            {
                ArgumentException argEx = new ArgumentException(" - " + subFieldKey.ToString() + " - Field type not retrieved.");
                throw argEx;
            }

            if (subFieldType.status == 'r')
            {
                if (_value == null || _value == "")
                {
                    if (subSubFieldKey == null)
                    {
                        ArgumentException argEx = new ArgumentException(" - " + subFieldKey.ToString() + " - Missing required value.");
                    }
                }
            }

            if (subFieldType != null)
            {

                // if subfields have not been instaciated, then instaciate
                if (subFields.Count < 1)
                {
                    subFields.Add(new Field[numOfComponents]);
                }
                // Only one array is appended here, so repetitions must be added in order: with one
                // array present, index 1 creates the second.
                if (i > subFields.Count - 1)
                {
                    subFields.Add(new Field[numOfComponents]);
                }
                if (subFields[i] == null)
                {
                    subFields[i] = new Field[numOfComponents];
                }
                // if no placeholders currently exist, initialize at key position
                if (subFields[i][subFieldType.segIndex - 1] == null)
                {
                    subFields[i][subFieldType.segIndex - 1] = new Field(subFieldType);
                }

                if (subSubFieldKey == null)
                {
                    subFields[i][subFieldType.segIndex - 1].value = _value;
                    return;
                }
                else
                {
                    // Recurses one level with a null sub-key, so the nested call assigns the value
                    // directly and stops.
                    subFields[i][subFieldType.segIndex - 1].addField(subSubFieldKey, null, _value, subFieldType.numOfComponents);
                }

            }
        }

        public StringBuilder buildField(int subLevel)
        {

            // Any level other than 1 or 2 keeps a space as the separator.
            char separator = ' ';

            switch (subLevel)
            {

                case 1:
                    separator = '^';
                    break;

                case 2:
                    separator = '&';
                    break;

            }

            StringBuilder sb = new StringBuilder("");

            // Without a subFieldDict this returns an empty builder, and the caller appends plain
            // values itself.
            if (subFieldDict != null)
            {

                int j = 0;
                int k;
                Field field;

                foreach (Field[] fieldArr in subFields)
                {

                    k = 0;
                    foreach (KeyValuePair<string, FieldType> entry in subFieldDict)
                    {

                        // Slot k is paired with the k-th dictionary entry, and an empty slot is
                        // filled in place so later builds reuse it.
                        field = fieldArr[k];
                        if (field == null)
                        {
                            field = new Field(entry.Value);
                            fieldArr[k] = field;
                        }

                        // A separator goes before every component except segIndex 1, so values
                        // "A", "", "C" come out as A^^C.
                        if (entry.Value.segIndex != 1)
                        {
                            sb.Append(separator.ToString());
                        }

                        // A composite component recurses one level down, so its parts are joined
                        // with '&'.
                        if (entry.Value.numOfComponents > 1)
                        {
                            sb.Append(field.buildField(subLevel + 1));
                        }
                        else if (!entry.Value.status.ToString().Equals("n"))
                        {

                            // Status 'n' components add only their separator, and other components
                            // add their value when it is non-empty.
                            if (entry.Value.status.ToString().Equals("r"))
                            {

                                if (!String.IsNullOrEmpty(field.value))
                                {
                                    sb.Append(field.value);
                                }
                            }
                            else
                            {

                                if (!String.IsNullOrEmpty(field.value))
                                {
                                    sb.Append(field.value);
                                }
                            }

                        }

                        k++;

                    }

                    // '~' goes between repetitions, never after the last one.
                    if (j < subFields.Count - 1)
                    {
                        sb.Append("~");
                    }

                    j++;

                }


            }

            return sb;

        }

        /// <summary>
        /// Segment calls this right after giving the field a fresh, empty subFields list; with no
        /// arrays in the list, no slots are written.
        /// </summary>
        public void createFieldPlaceholders(Dictionary<string, FieldType> _dict)
        {
            int i, j;
            foreach (KeyValuePair<string, FieldType> entry in _dict)
            {

                i = 0;
                foreach (Field[] fieldArr in subFields)
                {

                    fieldArr[i] = new Field(entry.Value);

                    if (entry.Value.numOfComponents > 1 && entry.Value.subFieldDict != null)
                    {

                        // loop through all subs
                        for (j = 0; j < fieldArr[j].subFields.Count; j++) {

                            Field[] f = fieldArr[i].subFields[j];
                            int countOfDict = entry.Value.numOfComponents;

                        }

                        // Recurses with the child's own subFieldDict so deeper levels get the same
                        // treatment.
                        fieldArr[i].createFieldPlaceholders(entry.Value.subFieldDict);

                    }

                    i++;

                }


            }

        }

    }
}
