/*
 * Holds an ordered list of HL7FieldValue entries and finds entries by a path of names.
 * searchForFieldValue matches the first name at this level, narrows the matches by segment index
 * and, at the last name, by repetition index, then recurses into the matches' child collections
 * for the rest of the path. Every hit is collected into a list the caller supplies. Searching
 * sorts fieldValueList in place by name.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CYDERO
{
    public class HL7FieldValueCollection
    {
        /// <summary>
        /// Created on the first add; stays null in a new collection.
        /// </summary>
        public List<HL7FieldValue> fieldValueList;

        #region Construction/Destruction
        public HL7FieldValueCollection()
        {
        }

        public void addFieldValue(HL7FieldValue fieldValue)
        {
            if (this.fieldValueList == null)
            {
                this.fieldValueList = new List<HL7FieldValue>();
            }

            this.fieldValueList.Add(fieldValue);
        }

        /// <summary>
        /// returns the new HL7FieldValue
        /// </summary>
        /// <returns></returns>
        public HL7FieldValue addFieldValue()
        {
            if (this.fieldValueList == null)
            {
                this.fieldValueList = new List<HL7FieldValue>();
            }

            // Unlike HL7FieldValue.addFieldValue(), this sets no parent link on the new entry.
            HL7FieldValue newFieldValue = new HL7FieldValue();

            this.fieldValueList.Add(newFieldValue);

            return newFieldValue;
        }

        /// <summary>
        /// Example: fieldArr {"A", "B"} with segIndex 2 keeps entries named A whose segIndex is 2,
        /// then searches each one's children for B, filtering by index there; segIndex is not
        /// passed down. Matches are appended to matchingFieldValueList, which is created if null
        /// and never cleared.
        /// </summary>
        public bool searchForFieldValue(string[] fieldArr, int? segIndex, int? index, ref List<HL7FieldValue> matchingFieldValueList)
        {
            if (!NORMETOArray.NotNullOrEmpty(fieldArr)) { return false; }
            if (ValneVo.NotNullOrEmpty(this.fieldValueList))
            {
                if (!string.IsNullOrEmpty(fieldArr[0]))
                {
                    List<HL7FieldValue> returnList = null;

                    HL7FieldValue searchField = new HL7FieldValue(
                        fieldArr[0],
                        segIndex,
                        index);

                    // Sorting reorders the list the caller sees; the same comparer then drives the
                    // match, so both agree on order.
                    ValneVo.Sort(ref this.fieldValueList, CYDERO.HL7FieldValue.CompareFieldName());
                    returnList = ValneVo.SearchList_GetAllMatching(searchField, this.fieldValueList, CYDERO.HL7FieldValue.CompareFieldName());

                    if (!ValneVo.NotNullOrEmpty(returnList)) { return false; }

                    if (segIndex.HasValue)
                    {
                        // The narrower filters sort and match only the subset already matched by
                        // name.
                        ValneVo.Sort(ref returnList, CYDERO.HL7FieldValue.CompareSegIndex());
                        returnList = ValneVo.SearchList_GetAllMatching(searchField, returnList, CYDERO.HL7FieldValue.CompareSegIndex());
                        if (!ValneVo.NotNullOrEmpty(returnList)) { return false; }
                    }

                    if (fieldArr.Length == 1)
                    {
                        if (index.HasValue)
                        {
                            ValneVo.Sort(ref returnList, CYDERO.HL7FieldValue.CompareIndex());
                            returnList = ValneVo.SearchList_GetAllMatching(searchField, returnList, CYDERO.HL7FieldValue.CompareIndex());
                            if (!ValneVo.NotNullOrEmpty(returnList)) { return false; }
                        }

                        if (matchingFieldValueList == null)
                        {
                            matchingFieldValueList = new List<HL7FieldValue>();
                        }

                        matchingFieldValueList.AddRange(returnList.ToArray());
                        return true;
                    }
                    else
                    {
                        string[] subFieldArr = new string[fieldArr.Length - 1];
                        for (int i = 0; i < subFieldArr.Length; i++)
                        {
                            subFieldArr[i] = fieldArr[i + 1];
                        }

                        foreach (HL7FieldValue hl7FieldValue in returnList)
                        {
                            if (hl7FieldValue.subFieldValueColl != null)
                            {
                                List<HL7FieldValue> subMatchList = null;
                                // A fresh list per match, so each child's hits are added only when
                                // its own search succeeds.
                                if (hl7FieldValue.subFieldValueColl.searchForFieldValue(subFieldArr, null, index, ref subMatchList))
                                {
                                    if (matchingFieldValueList == null)
                                    {
                                        matchingFieldValueList = new List<HL7FieldValue>();
                                    }

                                    matchingFieldValueList.AddRange(subMatchList.ToArray());
                                }
                            }
                        }

                        // True when the list holds anything, including entries it already held
                        // before the call.
                        return ValneVo.NotNullOrEmpty(matchingFieldValueList);
                    }
                }

            }

            return false;
        }

        #endregion
    }
}
