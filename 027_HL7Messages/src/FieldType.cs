/*
 * Describes the shape of one HL7 field: the segment type it belongs to, its index there, how many
 * components it has, a status character, and the FieldType of each named sub-field. Sub-fields are
 * held either in one dictionary or, when multipleSubOptions is set, in a list of dictionaries, so
 * types can nest to any depth.
 */
using System.Collections.Generic;

namespace HL7_Messages {
    // Holds the type of a field, that is the number of components it holds, the corresponding segment type, their index, and a dictionary to their subfield type
    public class FieldType {
        public int numOfComponents;
        public string segType;
        public int segIndex;
        public char status;
        public Dictionary<string,FieldType> subFieldDict;

        public bool multipleSubOptions;
        public List<Dictionary<string, FieldType>> subFieldDictList;
 
        public FieldType() {}
        /// <summary>
        /// Takes over the given type's values, but subFieldDict is shared rather than copied, so
        /// edits to that dictionary show through both objects. A null argument leaves every field
        /// at its default.
        /// </summary>
        public FieldType(FieldType _type) {
            if(_type != null) {
                this.subFieldDict = _type.subFieldDict;
                this.numOfComponents = _type.numOfComponents;
                this.segType = _type.segType;
                this.segIndex = _type.segIndex;
                this.status = _type.status;
            }
        }
        /// <summary>
        /// Leaves status as '\0' and both sub-field holders null.
        /// </summary>
        public FieldType(string _segType, int _segIndex, int _numOfComponents) {
            numOfComponents = _numOfComponents;
            segType = _segType;
            segIndex = _segIndex;
        }
        public FieldType(string _segType, int _segIndex, int _numOfComponents, char _status) {
            numOfComponents = _numOfComponents;
            segType = _segType;
            segIndex = _segIndex;
            status = _status;
        }
        public FieldType(string _segType, int _segIndex, int _numOfComponents, char _status, Dictionary<string, FieldType> _subFieldDict) {
            numOfComponents = _numOfComponents;
            segType = _segType;
            segIndex = _segIndex;
            status = _status;
            subFieldDict = _subFieldDict;
        }

        /// <summary>
        /// Only this constructor sets multipleSubOptions, which getNumOfComponents checks to decide
        /// which holder to read.
        /// </summary>
        public FieldType(string _segType, int _segIndex, int _numOfComponents, char _status, List<Dictionary<string, FieldType>> _subFieldDictList) {
            numOfComponents = _numOfComponents;
            segType = _segType;
            segIndex = _segIndex;
            status = _status;
            subFieldDictList = _subFieldDictList;
            multipleSubOptions = true;
        }

        private void getNumOfComponents() {
            if (multipleSubOptions){
                foreach (var subDict in subFieldDictList) {
                    foreach (var SubFieldType in subFieldDict) {
                    }
                }
            }
            else { 
                // Counts the keyed sub-fields, so a dictionary with three entries gives 3. A null
                // subFieldDict throws NullReferenceException here.
                numOfComponents = subFieldDict.Count;
            }
        }
    }
} 
