/*
 * Holds one HL7 field as a tree: a leaf keeps its text in value, while a composite keeps
 * subFields, a list with one array of components per repetition, each slot being another HL7Field.
 * parse fills the tree from text by splitting on '~', '^' and '&'. addField fills it from
 * HL7FieldValue trees or key paths, using the type dictionary inherited from HL7FieldType to place
 * each component at segIndex - 1. buildField writes it back out with the same delimiters, getValue
 * walks it by an index path, and hasValues decides which trailing components buildField can drop.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CYDERO
{
    /// <summary>
    /// Inherits the type metadata (numOfComponents, segIndex, status, subFieldDict), so each node
    /// carries its own layout.
    /// </summary>
    public class HL7Field : HL7FieldType
    {
        /// <summary>
        /// 1-based position of this component among its siblings, set by parse as i + 1; the
        /// constructors here leave it 0.
        /// </summary>
        public int index;
        public string value;
        /// <summary>
        /// One entry per repetition; each array holds the components of that repetition in position
        /// order, with null slots until addField or buildField fill them.
        /// </summary>
        public List<HL7Field[]> subFields;
        /// <summary>
        /// Set by parse when a level-2 string contains '~'.
        /// </summary>
        public bool repeat;

        #region Construction

        /// <summary>
        /// Creates an untyped node: subFieldDict stays null, so buildField writes nothing for it,
        /// and addField needs a type dictionary before it can resolve keys.
        /// </summary>
        public HL7Field()
        {
            this.value = "";
            this.subFields = new List<HL7Field[]>();
        }

        /// <summary>
        /// Copies the type's layout and shares its subFieldDict object rather than copying it, so
        /// nodes of the same type point at one dictionary; subFields starts empty, and addField
        /// adds the first repetition on demand.
        /// </summary>
        public HL7Field(HL7FieldType _type) : base(_type)
        {
            this.value = "";
            this.numOfComponents = _type.numOfComponents;
            this.segType = _type.segType;
            this.segIndex = _type.segIndex;
            this.status = _type.status;
            this.subFieldDict = _type.subFieldDict;
            this.subFields = new List<HL7Field[]>();
        }

        /// <summary>
        /// With a type, prebuilds one repetition of numOfComponents slots and fills them with
        /// placeholders built from each child type, in the order subFieldDict enumerates; the
        /// dictionary must not hold more entries than numOfComponents, or the array write runs past
        /// the end.
        /// </summary>
        public HL7Field(string _value, HL7FieldType _type) : base(_type)
        {
            if(_type != null)
            {
                this.value = _value;
                this.numOfComponents = _type.numOfComponents;
                this.segType = _type.segType;
                this.segIndex = _type.segIndex;
                this.status = _type.status;

                subFields = new List<HL7Field[]>();
                subFields.Add(new HL7Field[this.numOfComponents]);
                if(this.subFieldDict != null)
                {
                    int counter = 0;
                    foreach(var pair in this.subFieldDict)
                    {
                        subFields[0][counter] = new HL7Field(pair.Value);
                        counter++;
                    }
                }
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Starts the check at the first component.
        /// </summary>
        public static bool hasValues(HL7Field[] fieldArr)
        {
            return HL7Field.hasValues(fieldArr, 0);
        }

        /// <summary>
        /// Returns true as soon as a component at or after currentIndex has a non-empty value, or
        /// has a repetition whose components in turn have values; null and empty components are
        /// passed over. buildField uses this to stop writing once only empty components remain: for
        /// components A, B and an empty one, it is false at position 2, so the output ends after B.
        /// </summary>
        public static bool hasValues(HL7Field[] fieldArr, int currentIndex)
        {
            // An empty array, or a start past the end, has nothing to find.
            if (!NORMETOArray.NotNullOrEmpty(fieldArr)) { return false; }
            if (currentIndex >= fieldArr.Length) { return false; }

            bool returnFalse = false;

            for (int i = currentIndex; i < fieldArr.Length; i++)
            {
                if (fieldArr[i] == null)
                {
                    returnFalse = true; // not a problem; continue to check
                }
                else if (string.IsNullOrEmpty(fieldArr[i].value) && !ValneVo.NotNullOrEmpty(fieldArr[i].subFields))
                {
                    returnFalse = true; // not a problem; continue to check
                }
                else if (ValneVo.NotNullOrEmpty(fieldArr[i].subFields))
                {
                    for (int j = 0; j < fieldArr[i].subFields.Count; j++)
                    {
                        // Each repetition is checked recursively from its first component; one
                        // repetition with values settles the answer.
                        returnFalse = !HL7Field.hasValues(fieldArr[i].subFields[j]);
                        if (!returnFalse) // if not returning false
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return true;
                }
            }

            return !returnFalse;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shorthand that targets the first repetition, because a null index is treated as 0.
        /// </summary>
        public void addField(string subFieldKey, string subSubFieldKey, string _value, int numofComponents)
        {
            this.addField(subFieldKey, subSubFieldKey, _value, this.numOfComponents, null);
        }

        /// <summary>
        /// Places _value under the component keyed by subFieldKey, or, when subSubFieldKey is
        /// given, under that key inside the component's own type dictionary, so paths go at most
        /// two keys deep. index selects the repetition, zero-based, and defaults to 0.
        /// </summary>
        public void addField(string subFieldKey, string subSubFieldKey, string _value, int numofComponents, int? index)
        {
            int _index = 0;
            if (index.HasValue)
            {
                _index = index.Value;
            }

            HL7FieldType fieldType;

            // The key must name a child type in this node's subFieldDict; an unknown key leaves
            // fieldType null and throws below.
            this.subFieldDict.TryGetValue(subFieldKey, out fieldType);

            if (fieldType == null)
            {
                throw new System.ArgumentException(" - " + subFieldKey.ToString() + " - Field type not retrieved.");
            }

            if (fieldType.status == 'r')
            {
                if((_value == null || _value == ""))
                {
                    if(subSubFieldKey == null)
                    {
                        new System.ArgumentException(" - " + subFieldKey.ToString() + " - Missing required value.");
                    }
                }
                
            }

            if (fieldType != null)
            {
                // Ensures the repetition list has an array before indexing it; the list grows by
                // only one array per call, so index may exceed the last position by at most one.
                if (this.subFields.Count < 1)
                {
                    this.subFields.Add(new HL7Field[this.numOfComponents]);
                }

                if (_index > this.subFields.Count - 1)
                {
                    this.subFields.Add(new HL7Field[this.numOfComponents]);
                }

                if (this.subFields[_index] == null)
                {
                    this.subFields[_index] = new HL7Field[this.numOfComponents];
                }

                // segIndex is 1-based, so a type with segIndex 3 lives in slot 2; the slot is
                // created from that type once and reused by later calls.
                if (this.subFields[_index][fieldType.segIndex - 1] == null)
                {
                    this.subFields[_index][fieldType.segIndex - 1] = new HL7Field(fieldType);
                }

                if(subSubFieldKey == null)
                {
                    this.subFields[_index][fieldType.segIndex - 1].value = _value;
                }
                else
                {
                    // Recurses into the component with no further key, so the nested call stores
                    // the value directly.
                    this.subFields[_index][fieldType.segIndex - 1].addField(subSubFieldKey, null, _value, fieldType.numOfComponents);
                }
            }
        }
        /// <summary>
        /// Same placement as the key overload, but driven by an HL7FieldValue tree: name selects
        /// the child type, index selects the zero-based repetition, and either strValue is stored
        /// or each child HL7FieldValue is added into the component recursively, to any depth.
        /// </summary>
        public void addField(HL7FieldValue fieldValue)
        {
            // A null value, or a value without a name, is an error; a value with neither text nor
            // children is skipped silently.
            if(fieldValue == null) { throw new Exception(); }
            if(String.IsNullOrEmpty(fieldValue.name)) { throw new Exception(); }
            if (!fieldValue.hasSubFields() && String.IsNullOrEmpty(fieldValue.strValue)) { return; }

            int _index = 0;
            if (fieldValue.index.HasValue)
            {
                _index = fieldValue.index.Value;
            }

            HL7FieldType fieldType;

            this.subFieldDict.TryGetValue(fieldValue.name, out fieldType);

            if (fieldType == null)
            {
                throw new System.ArgumentException(" - " + fieldValue.name + " - Field type not retrieved.");
            }

            if (fieldType.status == 'r')
            {
                if (String.IsNullOrEmpty(fieldValue.strValue) && !fieldValue.hasSubFields())
                {
                    new System.ArgumentException(" - " + fieldValue.name + " - Missing required value.");
                }

            }

            if (fieldType != null)
            {
                if (this.subFields.Count < 1)
                {
                    this.subFields.Add(new HL7Field[this.numOfComponents]);
                }

                // As in the key overload, index may be at most one past the current repetition
                // count.
                if (_index > this.subFields.Count - 1)
                {
                    this.subFields.Add(new HL7Field[this.numOfComponents]);
                }

                if (this.subFields[_index] == null)
                {
                    this.subFields[_index] = new HL7Field[this.numOfComponents];
                }

                if (this.subFields[_index][fieldType.segIndex - 1] == null)
                {
                    this.subFields[_index][fieldType.segIndex - 1] = new HL7Field(fieldType);
                }

                // A leaf value replaces any earlier value in the slot; children are added in list
                // order, each resolving its name against the component's own subFieldDict.
                if (!fieldValue.hasSubFields())
                {
                    this.subFields[_index][fieldType.segIndex - 1].value = fieldValue.strValue;
                }
                else
                {
                    foreach(var fv in fieldValue.subFieldValueColl.fieldValueList)
                    {
                        this.subFields[_index][fieldType.segIndex - 1].addField(fv);
                    }
                }
            }
        }

        /// <summary>
        /// Serialises the field: subLevel 1 joins components with '^', subLevel 2 joins
        /// subcomponents with '&amp;', and any other level throws; repetitions are separated by
        /// '~'. Components are matched to array slots by the order subFieldDict enumerates, so that
        /// order must follow segIndex order.
        /// </summary>
        public StringBuilder buildField(int subLevel)
        {
            char delimiter = ' ';

            switch (subLevel)
            {
                case 1:
                    {
                        delimiter = '^';
                        break;
                    }

                case 2:
                    {
                        delimiter = '&';
                        break;
                    }

                default:
                    {
                        throw new Exception();
                    }
            }

            StringBuilder sb = new StringBuilder("");

            // Without a type dictionary nothing is written, so a tree built by parse alone, whose
            // nodes have no dictionary, yields an empty result.
            if (this.subFieldDict != null)
            {
                int repeatcounter = 0;

                for (int i = 0; i < this.subFields.Count; i++)
                {
                    HL7Field[] currSubFields = this.subFields[i];
                    
                    int fieldCounter = 0;
                    foreach (var subfield in this.subFieldDict)
                    {

                        // Stops writing once no later component carries a value, which drops
                        // trailing delimiters: components A, empty, C give "A^^C", while A, B,
                        // empty give "A^B". fieldCounter only advances inside this branch.
                        if (HL7Field.hasValues(currSubFields, fieldCounter))
                        {

                            HL7Field field = currSubFields[fieldCounter];
                            // An empty slot gets a placeholder written back into the repetition
                            // array, so building changes subFields.
                            if (field == null)
                            {
                                field = new HL7Field(subfield.Value);
                                currSubFields[fieldCounter] = field;
                            }

                            // The delimiter goes before every component except the one with
                            // segIndex 1.
                            if (subfield.Value.segIndex != 1)
                            {
                                sb.Append(delimiter.ToString());
                            }

                            // Types with more than one component recurse one level deeper, which
                            // switches to the subcomponent delimiter.
                            if (subfield.Value.numOfComponents > 1)
                            {
                                sb.Append(field.buildField(subLevel + 1));
                            }
                            else
                            {
                                // Components marked 'n' are never written; required and other
                                // components both write only a non-empty value.
                                if (!subfield.Value.status.ToString().Equals("n"))
                                {
                                    if (subfield.Value.status.ToString().Equals("r"))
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
                            }

                            fieldCounter++;

                        }

                    }

                    // '~' goes between repetitions, not after the last one.
                    if(repeatcounter < this.subFields.Count - 1)
                    {
                        sb.Append("~");
                    }
                    repeatcounter++;

                }
            }

            return sb;
        }

        /// <summary>
        /// subFields must already hold arrays: with an empty repetition list, the inner loop writes
        /// nothing.
        /// </summary>
        public void createFieldPlaceholders(Dictionary<string, HL7FieldType> _dict)
        {
            foreach (var pair in _dict)
            {
                int counter = 0;
                
                foreach (HL7Field[] field in this.subFields)
                {
                    field[counter] = new HL7Field(pair.Value);
                    if (pair.Value.numOfComponents > 1 && pair.Value.subFieldDict != null)
                    {
                        for (int i = 0; i < field[i].subFields.Count; i++)
                        {
                            var test = field[counter].subFields[i];
                            test = new HL7Field[pair.Value.numOfComponents];
                        }
                        field[counter].createFieldPlaceholders(pair.Value.subFieldDict);
                    }

                    counter++;
                }
            }
        }

        /// <summary>
        /// Fills this node from text. Level 2 is a field, split into repetitions on '~' and
        /// components on '^'; level 3 is a component, split on '&amp;'; other levels and empty text
        /// are ignored. For example, "a^b~c" yields subFields [[a, b], [c]] with repeat set.
        /// </summary>
        public void parse(string fieldStr, int lvl = 2)
        {
            if (String.IsNullOrEmpty(fieldStr) || lvl < 2 || lvl > 3) { return; }

            if (lvl == 2 && fieldStr.Contains("~"))
            {
                this.repeat = true;

                List<string> subsets = fieldStr.Split(new string[] { "~" }, StringSplitOptions.None).ToList();

                if (ValneVo.NotNullOrEmpty(subsets))
                {
                    for (int i = 0; i < subsets.Count; i++)
                    {
                        string subset = subsets[i];
                        // Each repetition is parsed at the same level; it no longer contains '~',
                        // so it goes through the component split below.
                        HL7Field field = new HL7Field();
                        field.parse(subset, lvl);

                        List<HL7Field> fieldList = null;

                        // A multi-component repetition contributes its single array; a plain value
                        // contributes the parsed node itself as a one-slot array.
                        if (ValneVo.NotNullOrEmpty(field.subFields))
                        {
                            fieldList = field.subFields[0].ToList();
                        }
                        else
                        {
                            fieldList = new List<HL7Field>() { field };
                        }

                        ValneVo.Add(ref this.subFields, fieldList.ToArray());
                    }
                }

                return;
            }

            string delimiter = null;
            if (lvl == 2) { delimiter = "^"; }
            if (lvl == 3) { delimiter = "&"; }

            List<string> subfields = fieldStr.Split(new string[] { delimiter }, StringSplitOptions.None).ToList();

            if (!ValneVo.NotNullOrEmpty(subfields))
            {
                this.value = string.Empty;
                return;
            }
            else if (subfields.Count == 1)
            {
                this.value = fieldStr;
                return;
            }

            List<HL7Field> newSubFields = null;

            // Each part becomes a child with a 1-based index and is parsed one level down; all
            // parts of this string together form one repetition.
            for (int i = 0; i < subfields.Count; i++)
            {
                HL7Field field = new HL7Field();
                string subfield = subfields[i];
                field.index = i + 1;
                ValneVo.Add(ref newSubFields, field);
                field.parse(subfield, lvl + 1);
            }

            ValneVo.Add(ref this.subFields, newSubFields.ToArray());
        }

        /// <summary>
        /// Walks the tree along a path: indexArr gives the 1-based component position at each
        /// level, and numArr gives the repetition to pick, read one position behind; missing
        /// entries default to 1. At the last level it returns the value (FieldValue) or a count
        /// (FieldCount); otherwise it descends into the chosen component. For example, indexArr {4,
        /// 2} and numArr {3} at position 1 return subFields[2][1].value, the second component of
        /// the third repetition.
        /// </summary>
        public object getValue(HL7Message.ValueType valueType, int?[] indexArr, int?[] numArr, int indexArrPosition) //13%1%1%1^1%1%1^2
        {
            if ((valueType.Equals(HL7Message.ValueType.FieldValue) || valueType.Equals(HL7Message.ValueType.FieldCount))
                    && (NORMETOArray.NotNullOrEmpty(indexArr) && indexArrPosition >= 0 && indexArrPosition <= indexArr.Length))
            {
                int? index = NORMETOArray.getItemAtIndex(indexArr, indexArrPosition);
                if (!index.HasValue)
                {
                    index = 1;
                }

                int? optionIndex = NORMETOArray.getItemAtIndex(numArr, indexArrPosition - 1);
                if (!optionIndex.HasValue)
                {
                    optionIndex = 1;
                }

                if (indexArrPosition >= indexArr.Length - 1)
                {
                    if (valueType.Equals(HL7Message.ValueType.FieldValue))
                    {
                        // Position 1 prefers the node's own text, so a leaf answers with its
                        // value; otherwise both branches fall back to the chosen repetition's
                        // component and return null through the final return when it is out of
                        // range or empty.
                        if (index.Value == 1)
                        {
                            if (!string.IsNullOrEmpty(this.value))
                            {
                                return this.value; // base value
                            }
                            else if (optionIndex.HasValue && optionIndex.Value >= 1 && optionIndex.Value <= ValneVo.getCount(this.subFields) &&
                                index.Value <= NORMETOArray.getLength(this.subFields[optionIndex.Value - 1]) && !String.IsNullOrEmpty(this.subFields[optionIndex.Value - 1][index.Value - 1].value))
                            {
                                return this.subFields[optionIndex.Value - 1][index.Value - 1].value;
                            }
                        }
                        else if (optionIndex.HasValue && optionIndex.Value >= 1 && optionIndex.Value <= ValneVo.getCount(this.subFields) &&
                                index.Value <= NORMETOArray.getLength(this.subFields[optionIndex.Value - 1]) && !String.IsNullOrEmpty(this.subFields[optionIndex.Value - 1][index.Value - 1].value))
                        {
                            return this.subFields[optionIndex.Value - 1][index.Value - 1].value;
                        }
                    }
                    else if (valueType.Equals(HL7Message.ValueType.FieldCount))
                    {
                        // A leaf with text counts as one; otherwise the count is the number of
                        // repetitions.
                        if (!string.IsNullOrEmpty(this.value))
                        {
                            return 1;
                        }
                        else
                        {
                            return ValneVo.getCount(this.subFields);
                        }
                    }

                }
                else if (index.HasValue && optionIndex.Value >= 1 && optionIndex.Value <= ValneVo.getCount(this.subFields)
                    && index.Value <= NORMETOArray.getLength(this.subFields[optionIndex.Value - 1]))
                {
                    // Descends into the selected component and moves to the next path position.
                    return this.subFields[optionIndex.Value - 1][index.Value - 1].getValue(valueType, indexArr, numArr, indexArrPosition + 1);
                }
                else
                {
                    // Out-of-range paths give null for values and 0 for counts.
                    if (valueType.Equals(HL7Message.ValueType.FieldValue))
                    {
                        return null;
                    }
                    else if (valueType.Equals(HL7Message.ValueType.FieldCount))
                    {
                        return 0;
                    }
                }
            }

            return null;
        }
        #endregion
    }
}
