/*
 * Describes the layout of one HL7 field or component: where it sits in its parent (segType and a
 * 1-based segIndex), how many component slots an HL7Field of this type allocates, its usage
 * status, and the child types, keyed by name, that HL7Field uses to resolve keys and to order its
 * output. HL7Field derives from it, so every node carries its own type.
 */
using System.Collections.Generic;

namespace CYDERO
{
    public class HL7FieldType
    {
        /// <summary>
        /// Size of each repetition array that HL7Field allocates; a value above 1 also makes
        /// buildField recurse into the component.
        /// </summary>
        public int numOfComponents;
        public string segType;
        public int segIndex;
        public char status; // max size 1, possible values r (required), o (optional), c (conditional), n (not used)
        /// <summary>
        /// The enumeration order of this dictionary decides component order in HL7Field.buildField
        /// and in the prefilling HL7Field constructor.
        /// </summary>
        public Dictionary<string, HL7FieldType> subFieldDict;

        public bool multipleSubOptions;
        /// <summary>
        /// Set only by the last constructor, which also sets multipleSubOptions and leaves
        /// subFieldDict null.
        /// </summary>
        public List<Dictionary<string, HL7FieldType>> subFieldDictList;


        #region Constructors

        public HL7FieldType()
        {

        }

        /// <summary>
        /// Shares the subFieldDict reference of _type; multipleSubOptions and subFieldDictList are
        /// not copied.
        /// </summary>
        public HL7FieldType(HL7FieldType _type)
        {
            if (_type != null)
            {
                this.subFieldDict = _type.subFieldDict;
                this.numOfComponents = _type.numOfComponents;
                this.segType = _type.segType;
                this.segIndex = _type.segIndex;
                this.status = _type.status;
            }
        }

        public HL7FieldType(string _segType, int _segIndex, int _numOfComponents)
        {
            this.numOfComponents = _numOfComponents;
            this.segType = _segType;
            this.segIndex = _segIndex;
        }

        public HL7FieldType(string _segType, int _segIndex, int _numOfComponents, char _status)
        {
            this.numOfComponents = _numOfComponents;
            this.segType = _segType;
            this.segIndex = _segIndex;
            this.status = _status;
        }

        public HL7FieldType(string _segType, int _segIndex, int _numOfComponents, char _status, Dictionary<string,HL7FieldType> _subFieldDict)
        {
            this.numOfComponents = _numOfComponents;
            this.segType = _segType;
            this.segIndex = _segIndex;
            this.status = _status;
            this.subFieldDict = _subFieldDict;
        }

        public HL7FieldType(string _segType, int _segIndex, int _numOfComponents, char _status, List<Dictionary<string, HL7FieldType>> _subFieldDictList)
        {
            this.numOfComponents = _numOfComponents;
            this.segType = _segType;
            this.segIndex = _segIndex;
            this.status = _status;
            this.subFieldDictList = _subFieldDictList;
            this.multipleSubOptions = true;
        }

        #endregion

        #region Methods

        private void getNumOfComponents()
        {
            if(this.multipleSubOptions)
            {
                foreach(var subDict in this.subFieldDictList)
                {
                    foreach(var pair in this.subFieldDict)
                    {
                    }
                }
            }
            else
            {
                // With a single dictionary, the number of child types becomes numOfComponents.
                this.numOfComponents = this.subFieldDict.Count;
            }
        }

        #endregion
    }
}
