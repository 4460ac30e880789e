// Stand-in for openDicom's data structures: tags, value representations, data elements, values and sequences.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using openDicom.Registry;

namespace openDicom.DataStructure {
    public class Tag {
        public readonly ushort Group;
        public readonly ushort Element;

        public Tag(ushort group, ushort element) {
            Group = group;
            Element = element;
        }

        internal uint Key { get { return ((uint)Group << 16) | Element; } }

        internal static bool TryParse(string s, out Tag tag) {
            tag = null;
            s = s.Trim('(', ')');
            string[] parts = s.Split(',');
            ushort group, element;

            if (parts.Length != 2
                || !ushort.TryParse(parts[0].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out group)
                || !ushort.TryParse(parts[1].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out element)) {
                return false;
            }

            tag = new Tag(group, element);
            return true;
        }

        // The entry of the loaded data element dictionary; a tag it does not hold gets an entry without description.
        public DataElementDictionaryEntry GetDictionaryEntry() {
            DataElementDictionaryEntry entry = DataElementDictionary.Find(this);

            return entry ?? new DataElementDictionaryEntry(this, "UN", Element == 0 ? "Group Length" : "Unknown");
        }

        public override string ToString() {
            return "(" + Group.ToString("X4") + "," + Element.ToString("X4") + ")";
        }
    }

    public class ValueRepresentation {
        public readonly Tag Tag;
        public readonly string Name;

        public ValueRepresentation(string name, Tag tag) {
            Name = name;
            Tag = tag;
        }

        public override string ToString() {
            return Name;
        }
    }
}

namespace openDicom.DataStructure.DataSet {
    public class Value {
        private readonly object[] values;

        public Value(object[] values) {
            this.values = values ?? new object[0];
        }

        public object[] ToArray() {
            return values;
        }
    }

    public class DataElement {
        public readonly Tag Tag;
        public readonly ValueRepresentation VR;
        public readonly Value Value;

        public DataElement(Tag tag, ValueRepresentation vr, Value value) {
            Tag = tag;
            VR = vr;
            Value = value;
        }
    }

    // A list of data elements; the value of a sequence element (VR SQ) holds its items as Sequences.
    public class Sequence : IEnumerable<DataElement> {
        private readonly List<DataElement> elements = new List<DataElement>();

        public int Count { get { return elements.Count; } }

        public DataElement this[int index] { get { return elements[index]; } }

        public void Add(DataElement element) {
            elements.Add(element);
        }

        // Every element of this sequence together with the elements of the items nested in it, in file order.
        public Sequence GetJointSubsequences() {
            Sequence joint = new Sequence();
            AddJoint(joint);

            return joint;
        }

        private void AddJoint(Sequence joint) {
            foreach (DataElement element in elements) {
                joint.Add(element);

                if (element.VR.Name != "SQ") {
                    continue;
                }

                foreach (object item in element.Value.ToArray()) {
                    Sequence itemSequence = item as Sequence;

                    if (itemSequence != null) {
                        itemSequence.AddJoint(joint);
                    }
                }
            }
        }

        public IEnumerator<DataElement> GetEnumerator() {
            return elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
