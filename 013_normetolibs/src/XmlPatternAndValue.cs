/*
 * Parses XML text by hand into a tree of XmlPatternAndValue nodes. Each node holds an element or
 * attribute name (pattern), its text value, its attributes, its child elements and a combined
 * subList, and repeated sibling names are numbered through a counter kept on the parent.
 * getXmlPatternAndValueList scans the text with string searches and calls itself for each
 * element's content; the nested call reports back through stopIndex where the closing tag starts.
 * The resulting lists can then be sorted, searched by a template path, tested for emptiness and
 * compared, and empty items count as equal to missing ones. The nested Group pairs pre and post
 * node lists by pattern and index into a tree that reports changed values and builds paths up to
 * its root, using comparers that are created lazily and shared through static fields.
 */
namespace normeto.libs {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using normeto.opti.utilities;

    [Serializable]
    public class XmlPatternAndValue
    {
        //Public
        public IxdeLor.ObjectField parentObjectField;
        /// <summary>
        /// Set by the parser on each child returned for a non-self-closing element, after the
        /// nested parse ends. Name reads its collItemName to decide whether to add a position
        /// suffix. Top-level parsed nodes keep null here.
        /// </summary>
        public XmlPatternAndValue parentXmlPattVal;
        /// <summary>
        /// Element or attribute name as read from the tag. For the XML declaration it keeps its
        /// leading "?", as in "?xml".
        /// </summary>
        public string pattern;
        /// <summary>
        /// The parser never sets this field. When it is present, Name and ToString show it in place
        /// of pattern.
        /// </summary>
        public string description;
        public string value;
        /// <summary>
        /// The parser sets this on the parent to the first child name seen twice. Later repeats of
        /// other names do not change it, but they still share collIndex.
        /// </summary>
        public string collItemName;//Used to determine static CollectionX names
        /// <summary>
        /// One counter per parent, incremented for every repeated child whatever its name. Its new
        /// value becomes that child's index.
        /// </summary>
        public int collIndex;
        /// <summary>
        /// Position among same-named siblings: the first keeps 0 and each repeat takes the parent's
        /// next collIndex. For example,
        /// &lt;p&gt;&lt;a&gt;1&lt;/a&gt;&lt;a&gt;2&lt;/a&gt;&lt;b&gt;3&lt;/b&gt;&lt;b&gt;4&lt;/b&gt;&lt;/p&gt;
        /// gives the indexes a=0, a=1, b=0, b=2.
        /// </summary>
        public int index;
        /// <summary>
        /// Element or Attribute. The parser sets it on every node it creates.
        /// </summary>
        public Type type;
        public List<XmlPatternAndValue> attbList;//Attributes (attributes and childElements attributes
        public List<XmlPatternAndValue> childList;//Child elements.
        /// <summary>
        /// getAtPath, sortListAndSub and Group pairing walk this list, not attbList or childList.
        /// </summary>
        public List<XmlPatternAndValue> subList;//Attributes of this element combined with childElements and their attributes.

        /// <summary>
        /// Display name built from description, or from pattern when description is empty.
        /// </summary>
        public string Name
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(description))
                    sb.Append(description);
                else if (!string.IsNullOrEmpty(pattern))
                    sb.Append(pattern);
                // A 1-based position is added only when the parent's collItemName equals this
                // pattern. For example, index 2 under a parent whose collItemName is "item" shows
                // as "item[3]". Indexed siblings with any other name get no suffix.
                if (parentXmlPattVal != null && parentXmlPattVal.collItemName != null && string.Equals(parentXmlPattVal.collItemName, pattern)) {
                    sb.Append("[").Append(index + 1).Append("]");
                }
                return sb.ToString();
            }
        }
        public string Value
        {
            get
            {
                // Display form of the value: line breaks are dropped and the text is cut at 50
                // characters, so a 60-character value comes back as 50 characters plus "...".
                return getValue(true, 50);
            }
        }

        //Constructor
        public XmlPatternAndValue()
        {
        }
        public XmlPatternAndValue(string pattern, string value)
        {
            this.pattern = pattern;
            this.value = value;
        }
        public XmlPatternAndValue(Type type, string pattern)
        {
            this.type = type;
            this.pattern = pattern;
        }
        public XmlPatternAndValue(Type type, string pattern, string value)
        {
            this.type = type;
            this.pattern = pattern;
            this.value = value;
        }
        /// <summary>
        /// attbList and childList stay null here. Because isEmpty and Equals read only those two
        /// lists, they judge such a node by its value alone and ignore subList.
        /// </summary>
        public XmlPatternAndValue(Type type, string pattern, List<XmlPatternAndValue> subList)
        {
            this.type = type;
            this.pattern = pattern;
            this.subList = subList;
        }

        //Methods
        public void set(XmlPatternAndValue.Type type, string pattern, string value)
        {
            this.type = type;
            this.pattern = pattern;
            this.value = value;
        }
        /// <summary>
        /// Shows which field is used, for example "Patt: a, Val: 1", or just the value part when
        /// both description and pattern are empty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(description))
                sb.Append("Desc: ").Append(description);
            else if (!string.IsNullOrEmpty(pattern))
                sb.Append("Patt: ").Append(pattern);
            if (!string.IsNullOrEmpty(value))
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append("Val: ").Append(value);
            }
            return sb.ToString();
        }
        /// <summary>
        /// A null value gives an empty string.
        /// </summary>
        public string getValue(bool removeEndOfLines, int? lengthLimit)
        {
            if (value == null)
                return string.Empty;
            else
            {
                string val = value.ToString();
                // CR and LF are removed rather than replaced, so "a\r\nb" becomes "ab".
                if (removeEndOfLines)
                {
                    val = val.Replace("\r", string.Empty);
                    val = val.Replace("\n", string.Empty);
                }
                // A null lengthLimit means no truncation. Otherwise the result can be up to three
                // characters longer than the limit because of the appended "...".
                if (lengthLimit != null && val.Length > lengthLimit)
                {
                    val = val.Substring(0, (int)lengthLimit);
                    val += "...";
                }
                return val;
            }
        }

        //-Sorted list
        public static void sortListAndSub(ref List<XmlPatternAndValue> list, IComparer<XmlPatternAndValue> comparer)
        {
            // Sorts this level first, then recurses into every item's subList with the same
            // comparer; attbList and childList are not reordered. The list is passed by ref, so
            // the sort helper may assign the caller's variable.
            ValneVo.Sort(ref list, comparer);
            if (ValneVo.NotNullOrEmpty(list)) {
                foreach (XmlPatternAndValue xmlPattValRow in list)
                    sortListAndSub(ref xmlPattValRow.subList, comparer);
            }
        }

        /// <summary>
        /// pathList is a template walked one entry per level. Entry 0 is matched in list by type
        /// and pattern, entry 1 in the subLists of those matches, and so on; the matches for the
        /// last entry across all branches are returned together.
        /// </summary>
        public static List<XmlPatternAndValue> getAtPath(List<XmlPatternAndValue> list, List<XmlPatternAndValue> pathList)
        {
            return getAtPath(list, pathList, 0);
        }
        private static List<XmlPatternAndValue> getAtPath(List<XmlPatternAndValue> list, List<XmlPatternAndValue> pathList, int pathIndex)
        {
            // Null or empty inputs and an index past pathList end the search. The recursion also
            // stops here when a matched item has no subList.
            if (!ValneVo.NotNullOrEmpty(list) || !ValneVo.NotNullOrEmpty(pathList) || pathIndex < 0 || pathIndex > ValneVo.getCount(pathList) - 1)
                return null;
            XmlPatternAndValue item = pathList[pathIndex];
            // Index is ignored by this comparer, so every same-named sibling at this level is a
            // candidate.
            List<XmlPatternAndValue> matchingItemList = ValneVo.SearchList_GetAllMatching(item, list, CompareTypeAndPattern());
            if (!ValneVo.NotNullOrEmpty(matchingItemList))
                return null;
            //Trim matchingItemList by sublist
            if (ValneVo.NotNullOrEmpty(item.subList))
            {
                // Walks backwards so that removing index i leaves the unchecked lower indexes
                // where they were. A candidate survives only if every entry in the template's
                // subList has a type-and-pattern match in the candidate's own subList; values are
                // not compared.
                for (int i = matchingItemList.Count - 1; i >= 0; i--)
                {
                    XmlPatternAndValue matchingItem = matchingItemList[i];
                    XmlPatternAndValue subMatchingItem = null;
                    foreach (XmlPatternAndValue sub_item in item.subList)
                    {
                        subMatchingItem = ValneVo.SearchList_GetFirstMatching(sub_item, matchingItem.subList, CompareTypeAndPattern());
                        if (subMatchingItem == null)
                        {
                            //Remove this matching item
                            ValneVo.RemoveAt(matchingItemList, i);
                            break;//Move on to matchingItem at previous index
                        }
                    }
                }
            }

            // At the last path entry the filtered matches are the result. Otherwise each match's
            // subList is searched for the next entry, and the results are concatenated in match
            // order.
            if (pathIndex == ValneVo.getCount(pathList) - 1)
                return matchingItemList;
            else {
                List<XmlPatternAndValue> atPath = null;
                foreach (XmlPatternAndValue matchingItem in matchingItemList) {
                    ValneVo.AddRange(ref atPath, getAtPath(matchingItem.subList, pathList, pathIndex + 1));
                }
                return atPath;
            }
        }

        //-Empty
        //isEmpty returns true if the value is empty or null, and all of the children have empty values or are null.
        public static bool isEmpty(XmlPatternAndValue item, List<string> emptyValueList = null)
        {
            // A null item counts as empty, which lets Equals treat a missing counterpart like a
            // blank node.
            if (item == null)
                return true;
            return item.isEmpty(emptyValueList);
        }
        public bool isEmpty(List<string> emptyValueList = null)
        {
            // Tabs and line breaks are stripped before the whitespace test. The stripped text is
            // also what is looked up in emptyValueList, so "none\r\n" matches an entry "none".
            string value = NORMETOString.replace(this.value, new List<string> { "\r", "\n", "\t" }, string.Empty);
            bool valueIsWhitespace = NORMETOString.containsOnlyWhitespace(value, null);
            // A node is empty only if its own value is blank or listed and every attribute and
            // child element is empty in turn. subList is not read; for parsed nodes it repeats
            // those two lists.
            return (
                    (valueIsWhitespace || ValneVo.SearchList_GetFirstMatching(value, emptyValueList, NORMETOString.CompareNormal()) != null) &&
                    XmlPatternAndValue.isEmpty(attbList, emptyValueList) &&
                    XmlPatternAndValue.isEmpty(childList, emptyValueList)
                   );
        }
        public static bool isEmpty(List<XmlPatternAndValue> list, List<string> emptyValueList = null)
        {
            // A null or empty list is empty; a single non-empty item is enough to make the list
            // non-empty.
            if (!ValneVo.NotNullOrEmpty(list))
                return true;
            foreach (XmlPatternAndValue item in list)
                if (!item.isEmpty(emptyValueList))
                    return false;
            return true;
        }

        //-Equals
        public static bool ListEquals(List<XmlPatternAndValue> listA, List<XmlPatternAndValue> listB, List<string> emptyValueList = null)
        {
            // Emptiness is decided first, so two lists holding only blank nodes are equal even
            // when their names differ, and a blank list never equals one with content.
            bool listA_isEmpty = XmlPatternAndValue.isEmpty(listA, emptyValueList);
            bool listB_isEmpty = XmlPatternAndValue.isEmpty(listB, emptyValueList);
            if (listA_isEmpty && listB_isEmpty) {
                return true;
            } else if ((!listA_isEmpty && listB_isEmpty) || (listA_isEmpty && !listB_isEmpty))
                return false;
            //Check that all of pre is in post
            if (!ListEquals2(listA, listB, emptyValueList))
                return false;
            //Check that all of post is in pre
            if (!ListEquals2(listB, listA, emptyValueList))
                return false;
            return true;
        }
        /// <summary>
        /// Each item of listA is paired with the first item in listB that has the same pattern and
        /// index; type is not part of that key. An item with no partner is compared against null,
        /// which succeeds only when the item is empty. Running this both ways therefore lets either
        /// side carry extra blank items but no extra content.
        /// </summary>
        private static bool ListEquals2(List<XmlPatternAndValue> listA, List<XmlPatternAndValue> listB, List<string> emptyValueList = null)
        {
            foreach (XmlPatternAndValue itemA in listA) {
                XmlPatternAndValue itemB = ValneVo.SearchList_GetFirstMatching(itemA, listB, ComparePatternAndIndex());
                if (!Equals(itemA, itemB, emptyValueList))
                    return false;
            }
            return true;
        }
        public static bool Equals(XmlPatternAndValue a, XmlPatternAndValue b, List<string> emptyValueList = null)//Compares type, pattern, description, and value.
        {
            // Emptiness is checked before any field. Two empty nodes are equal whatever their
            // names, and a null node equals an empty one.
            bool a_isEmpty = XmlPatternAndValue.isEmpty(a, emptyValueList);
            bool b_isEmpty = XmlPatternAndValue.isEmpty(b, emptyValueList);
            if (a_isEmpty && b_isEmpty) {
                return true;
            } else if ((!a_isEmpty && b_isEmpty) || (a_isEmpty && !b_isEmpty))
                return false;
            if (a == null && b == null)
                return true;
            if ((a != null && b == null) || (a == null && b != null))
                return false;
            // Besides the fields named above, collItemName, collIndex and index must also agree,
            // and attbList and childList are compared recursively through ListEquals. subList and
            // the parent links are not compared.
            if (!object.Equals(a.pattern, b.pattern))
                return false;
            if (!object.Equals(a.description, b.description))
                return false;
            if (!object.Equals(a.value, b.value))
                return false;
            if (!object.Equals(a.collItemName, b.collItemName))
                return false;
            if (!object.Equals(a.collIndex, b.collIndex))
                return false;
            if (!object.Equals(a.index, b.index))
                return false;
            if (!object.Equals(a.type, b.type))
                return false;
            if (!ListEquals(a.attbList, b.attbList, emptyValueList))
                return false;
            if (!ListEquals(a.childList, b.childList, emptyValueList))
                return false;
            return true;
        }

        //-Get     
        public static List<XmlPatternAndValue> getXmlPatternAndValueList(string xml, bool patternAndIndexSorted = false)
        {
            string parentValue;
            int stopIndex;
            // Parses from the first character with no parent, so duplicate top-level names are not
            // numbered and all keep index 0. The list is in document order unless
            // patternAndIndexSorted is set.
            return getXmlPatternAndValueList(null, xml, false, 0, patternAndIndexSorted, out parentValue, out stopIndex);
        }
        /// <summary>
        /// Parses the sibling elements that start at startIndex and calls itself for every element
        /// that has content. With isInternal true it stops at the first closing tag at its level
        /// and returns that tag's start in stopIndex for the caller to check; parentValue carries
        /// the first text found right after a closing tag at this level. Without sorting, list
        /// keeps document order and patternSortedList is a sorted companion used for duplicate
        /// lookups; with sorting, list itself is ordered by type, pattern and index.
        /// </summary>
        public static List<XmlPatternAndValue> getXmlPatternAndValueList(XmlPatternAndValue parentXmlPattVal, string xml, bool isInternal, int startIndex, bool typeAndPatternAndIndexSorted, out string parentValue, out int stopIndex)
        {
            parentValue = null;
            stopIndex = -1;
            // The whole text must start with '<' (the check reads xml[0], not xml[startIndex]) and
            // must contain at least one "</". Otherwise the result is null, so a document made
            // only of self-closing tags yields nothing.
            if (string.IsNullOrEmpty(xml) || startIndex < 0 || startIndex > xml.Length - 1 || !xml[0].Equals('<') || !xml.Contains("</"))
                return null;
            List<XmlPatternAndValue> list = null, patternSortedList = null;

            //Iterate through xml
            for (int i = startIndex; i < xml.Length; i++)
            {
                //-Check if the i index is still in xml
                if (i > xml.Length - 1)
                    return list;
                //-Get pattern start and end
                int patternStart = xml.IndexOf("<", i);
                // Three searches from i: the next tag of any kind, the next declaration and the
                // next closing tag. When the next tag is a declaration, internalEnd is moved to
                // its "?>" so the declaration is not taken for a closing tag.
                int prologStart = xml.IndexOf("<?", i);
                int internalEnd = xml.IndexOf("</", i);

                //<?xml version="1.0" encoding="utf-8"?> patch
                if (prologStart != -1 && prologStart == patternStart)
                    internalEnd = xml.IndexOf("?>", i);
                //-Validate pattern starting occurs
                if (patternStart == -1 || ((!isInternal && patternStart != -1) && patternStart == internalEnd))
                    return list;
                //-Validate internal ending occurs
                if (isInternal && patternStart == internalEnd) {
                    // A closing tag at a nested level ends that level, and its '<' position goes
                    // back to the caller, which reads the name there. At the top level the same
                    // situation stops parsing with what has been collected.
                    stopIndex = internalEnd;
                    return list;
                }

                //-Get pattern end
                int patternEnd = xml.IndexOf(">", patternStart);

                //<?xml version="1.0" encoding="utf-8"?> patch
                int prologEnd = xml.IndexOf("?>", patternStart);
                // For a tag ending in "?>", the tag end is moved from '>' back to '?', so the tag
                // text excludes that trailing '?'.
                if (prologEnd != -1 && patternEnd - 1 == prologEnd)
                    patternEnd = prologEnd;

                //-Validate pattern ending occurs
                if (patternEnd == -1 || (patternEnd - patternStart) < 2)
                    return list;
                // Tag text between '<' and '>'; an empty "<>" already stopped the loop above. For
                // <root a="1"> the text is root a="1" until the split below.
                string pattern = xml.Substring(patternStart + 1, patternEnd - patternStart - 1);

                //Get attributes
                List<XmlPatternAndValue> attributeList = null;
                // Everything after the first space is attribute text, and the name is cut to what
                // precedes that space.
                int attributeStartIndex = pattern.IndexOf(" ", 0);
                if (attributeStartIndex != -1)
                {
                    string attString = pattern.Substring(attributeStartIndex + 1, pattern.Length - attributeStartIndex - 1);
                    pattern = pattern.Substring(0, attributeStartIndex);
                    // Splitting on a quote followed by a space keeps spaces inside values: a="1"
                    // b="x y" gives the pieces a="1 and b="x y".
                    List<string> attSplit = NORMETOString.Split(attString, new string[] { "\" " }, StringSplitOptions.RemoveEmptyEntries);
                    if (ValneVo.NotNullOrEmpty(attSplit))
                    {
                        for (int j = 0; j < attSplit.Count; j++)
                        {
                            string att = attSplit[j];
                            if (!att.Contains("=\""))
                                continue;
                            //Get att value
                            int attEqualsIndex = att.IndexOf("=\"", 0);
                            if (attEqualsIndex == -1)
                                continue;

                            string attPattern = att.Substring(0, attEqualsIndex);
                            int attQuoteIndex1 = attEqualsIndex + 1;
                            // length is the index of the closing quote, or the piece length when
                            // the split already removed that quote. For a="1 the value starts at 3
                            // and length falls back to 4, giving "1"; for b="x y" the quote is at
                            // 6, giving "x y".
                            int length = att.IndexOf("\"", attQuoteIndex1 + 1);
                            if (length == -1)
                                length = att.Length;
                            string attValue = att.Substring(attQuoteIndex1 + 1, length - attQuoteIndex1 - 1);
                            // Character entities are decoded, so &amp; becomes &. Element values
                            // are decoded the same way below.
                            attValue = System.Net.WebUtility.HtmlDecode(attValue);
                            XmlPatternAndValue attPatternAndValue = new XmlPatternAndValue(attPattern, attValue);
                            // Attributes get type Attribute and keep index 0; repeated attribute
                            // names are not numbered.
                            attPatternAndValue.type = XmlPatternAndValue.Type.Attribute;
                            ValneVo.Add(ref attributeList, attPatternAndValue);
                        }
                    }
                }

                //Create XmlPatternAndValue
                XmlPatternAndValue xmlPattValConstructed = new XmlPatternAndValue();
                // The element node exists before its content is read, so the nested call can
                // update this node's collItemName and collIndex as it meets repeated children.
                xmlPattValConstructed.type = XmlPatternAndValue.Type.Element;
                xmlPattValConstructed.pattern = pattern;

                //Set index
                XmlPatternAndValue foundSameSameTypeAndPattern = null;
                // Looks for an earlier sibling with the same type and name. In unsorted mode, list
                // holds document order, so the lookup runs over the sorted companion
                // patternSortedList.
                if (!typeAndPatternAndIndexSorted)
                    foundSameSameTypeAndPattern = ValneVo.SearchList_GetFirstMatching(xmlPattValConstructed, patternSortedList, CompareTypeAndPattern());
                else
                    foundSameSameTypeAndPattern = ValneVo.SearchList_GetFirstMatching(xmlPattValConstructed, list, CompareTypeAndPattern());

                //-Index
                if (foundSameSameTypeAndPattern != null && parentXmlPattVal != null)
                {
                    // Numbering happens only below a parent. The parent's collItemName is set once
                    // to the first repeated name, and collIndex is a single counter for all names.
                    if (parentXmlPattVal.collItemName == null)
                        parentXmlPattVal.collItemName = xmlPattValConstructed.pattern;//Set constant collection name
                    parentXmlPattVal.collIndex++;
                    xmlPattValConstructed.index = parentXmlPattVal.collIndex;
                }

                //Get element node value
                string value = null;

                //-Get value start
                int valueStartStrings = xml.IndexOf("<", patternEnd + 1);
                // Only text that directly follows the start tag, up to the next '<', becomes the
                // value here; <a>hi<b>x</b></a> gives "hi". When '<' follows the tag at once,
                // value stays null and may be filled later from the nested call's parentValue.
                if (valueStartStrings != -1 && patternStart != internalEnd && patternEnd + 1 < xml.Length && !xml.Substring(patternEnd + 1, 1).Equals("<"))
                    value = xml.Substring(patternEnd + 1, valueStartStrings - patternEnd - 1);//Get first text

                // First "/>" at or after this tag. It may belong to a later tag, which is why the
                // test below checks its position. internalEndSub is the expected distance from the
                // end marker to the next '<'.
                int internalEndSingle = xml.IndexOf("/>", patternStart);
                int internalEndSub = 2;//Determines EndStringLength

                //<?xml version="1.0" encoding="utf-8"?> patch
                if (!string.IsNullOrEmpty(pattern) && pattern.StartsWith("?") && pattern.Length > 1) //<?xml version="1.0" encoding="utf-8"?>
                {                   
                    // For the declaration the earlier of "?>" and "/>" is used, and the distance
                    // becomes 3, so one character such as a newline may sit between "?>" and the
                    // next tag.
                    int internalEndSingle2 = xml.IndexOf("?>", patternStart);
                    if (internalEndSingle2 != -1 && ((internalEndSingle == -1 || internalEndSingle2 < internalEndSingle) || internalEndSingle == -1))
                    {
                        internalEndSingle = internalEndSingle2;
                        internalEndSub = 3;
                    }
                }

                //-Get value (self ending element node)
                if (internalEndSingle != -1 && ((internalEndSingle + 1 == xml.Length - 1 || (valueStartStrings != -1 && internalEndSingle == valueStartStrings - internalEndSub)) ||
                    (patternEnd - 1 == internalEndSingle)))
                {
                    // This branch handles a tag treated as self-closing: its end marker closes the
                    // text, sits right before the next tag, or ends this tag itself. Such nodes
                    // get their attributes, but the value found above is not stored and no closing
                    // tag is read.
                    if (!typeAndPatternAndIndexSorted)
                    {
                        ValneVo.AddRange(ref xmlPattValConstructed.attbList, attributeList);
                        ValneVo.AddRange(ref xmlPattValConstructed.subList, attributeList);
                    }
                    else
                    {
                        ValneVo.InsertListIntoSortedList(ref xmlPattValConstructed.attbList, attributeList, CompareTypeAndPatternAndIndex(), true);
                        ValneVo.InsertListIntoSortedList(ref xmlPattValConstructed.subList, attributeList, CompareTypeAndPatternAndIndex(), true);
                    }
                    //-Add xmlPattValConstructed to list(s)
                    if (!typeAndPatternAndIndexSorted) {
                        ValneVo.Add(ref list, xmlPattValConstructed);
                        ValneVo.InsertIntoSortedList(ref patternSortedList, xmlPattValConstructed, CompareTypeAndPatternAndIndex());
                    } else
                        ValneVo.InsertIntoSortedList(ref list, xmlPattValConstructed, CompareTypeAndPatternAndIndex());
                    // Resumes just past the end marker. With "/>" at 2 in <a/><b/>, i becomes 3
                    // and the loop increment reaches the '<' at 4.
                    i = internalEndSingle + 1;
                }
                else//Get value (child element nodes)
                {
                    //-Get value
                    string internalValue = null;
                    // The nested call parses this element's content from just after its start tag
                    // and reports in stopIndex the start of the closing tag that ended that
                    // content.
                    List<XmlPatternAndValue> childList = getXmlPatternAndValueList(xmlPattValConstructed, xml, true, patternEnd + 1, typeAndPatternAndIndexSorted, out internalValue, out stopIndex);
                    if (ValneVo.NotNullOrEmpty(childList))
                    {
                        foreach (XmlPatternAndValue xmlPattValChild in childList)
                            xmlPattValChild.parentXmlPattVal = xmlPattValConstructed;
                    }
                    // A stop position not past this tag's start, or beyond the text, means the
                    // content could not be closed, so parsing ends with what has been collected.
                    if (stopIndex <= i || stopIndex > xml.Length - 1)//Unable to read any further
                        return list;
                    // Text after a child's closing tag is used as the value when none came before
                    // the first child, so <a><b>1</b>tail</a> gives a the value "tail".
                    if (string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(internalValue))
                        value = internalValue;
                    //-Validate internal ending occurs
                    internalEnd = xml.IndexOf("</", stopIndex);
                    // The nested call must have stopped exactly on a "</". pattern2 is the name
                    // inside that tag, and a bare "?" is accepted as closing a name that starts
                    // with "?".
                    if (internalEnd == -1 || !(stopIndex == internalEnd))
                        return list;
                    int patternStart2 = xml.IndexOf(">", internalEnd);
                    string pattern2 = xml.Substring(internalEnd + 2, patternStart2 - internalEnd - 2);
                    //<?xml version="1.0" encoding="utf-8"?> patch
                    if (!string.IsNullOrEmpty(pattern2) && !string.IsNullOrEmpty(pattern) &&
                        pattern2.StartsWith("?") && pattern.StartsWith("?") &&
                        pattern2.Length == 1 && pattern.Length > 1)
                        pattern2 = pattern;
                    // A closing name that differs from this element's name ends this level. If it
                    // names the parent, this node is kept without value, attributes or children,
                    // its children are appended after it as siblings, and stopIndex still points
                    // at the parent's closing tag for the caller.
                    if (patternStart2 == -1 || !string.Equals(pattern, pattern2))
                    {
                        //<person><firstname></firstname><city></city></person>, collection to null, firstname string.Empty, city string.Empty
                        if (!string.IsNullOrEmpty(pattern2) && parentXmlPattVal != null && !string.IsNullOrEmpty(parentXmlPattVal.pattern) && string.Equals(pattern2, parentXmlPattVal.pattern))
                        {
                            //Add array element
                            if (!typeAndPatternAndIndexSorted) {
                                ValneVo.Add(ref list, xmlPattValConstructed);
                                ValneVo.InsertIntoSortedList(ref patternSortedList, xmlPattValConstructed, CompareTypeAndPatternAndIndex());
                            } else
                                ValneVo.InsertIntoSortedList(ref list, xmlPattValConstructed, CompareTypeAndPatternAndIndex());
                            ValneVo.AddRange(ref list, childList);
                        }
                        return list;
                    }

                    // At a nested level, the first text after a closing tag is passed up as
                    // parentValue; later texts are ignored.
                    if (isInternal && string.IsNullOrEmpty(parentValue) && patternStart2 != -1 && patternStart2 + 1 < xml.Length)
                    {
                        int valueStart2 = xml.IndexOf("<", patternStart2 + 1);
                        if (valueStart2 != -1)
                            parentValue = xml.Substring(patternStart2 + 1, valueStart2 - patternStart2 - 1);
                    }

                    //Set value
                    xmlPattValConstructed.value = System.Net.WebUtility.HtmlDecode(value);
                    //Add to element node
                    if (!typeAndPatternAndIndexSorted)
                    {
                        // subList receives the attributes first and then the child elements. In
                        // sorted mode each list is instead ordered by type, pattern and index,
                        // which puts elements before attributes because Element is 0.
                        ValneVo.AddRange(ref xmlPattValConstructed.attbList, attributeList);
                        ValneVo.AddRange(ref xmlPattValConstructed.subList, attributeList);
                        ValneVo.AddRange(ref xmlPattValConstructed.childList, childList);
                        ValneVo.AddRange(ref xmlPattValConstructed.subList, childList);
                        ValneVo.Add(ref list, xmlPattValConstructed);
                        ValneVo.InsertIntoSortedList(ref patternSortedList, xmlPattValConstructed, CompareTypeAndPatternAndIndex());
                    } else {
                        ValneVo.InsertListIntoSortedList(ref xmlPattValConstructed.attbList, attributeList, CompareTypeAndPatternAndIndex(), true);
                        ValneVo.InsertListIntoSortedList(ref xmlPattValConstructed.subList, attributeList, CompareTypeAndPatternAndIndex(), true);
                        ValneVo.InsertListIntoSortedList(ref xmlPattValConstructed.childList, childList, CompareTypeAndPatternAndIndex(), true);
                        ValneVo.InsertListIntoSortedList(ref xmlPattValConstructed.subList, childList, CompareTypeAndPatternAndIndex(), true);
                        ValneVo.InsertIntoSortedList(ref list, xmlPattValConstructed, CompareTypeAndPatternAndIndex());
                    }
                    // Resumes at the '>' of the closing tag, and the loop increment moves past it
                    // to the next sibling.
                    i = patternStart2;
                }
            }
            return list;
        }

        //-Comparer
        public static IComparer<XmlPatternAndValue> ComparePattern()
        {
            // Each getter creates its comparer on first use and then returns the same instance
            // from the matching static field below.
            if (PatternComparer == null) { PatternComparer = new ComparerClasses.ComparePattern(); } return PatternComparer;
        }
        public static IComparer<XmlPatternAndValue> CompareIndex()
        {
            if (IndexComparer == null) { IndexComparer = new ComparerClasses.CompareIndex(); } return IndexComparer;
        }
        public static IComparer<XmlPatternAndValue> ComparePatternAndIndex()
        {
            if (PatternAndIndexComparer == null) { PatternAndIndexComparer = new ComparerClasses.ComparePatternAndIndex(); } return PatternAndIndexComparer;
        }
        public static IComparer<XmlPatternAndValue> CompareTypeAndPatternAndIndex()
        {
            if (TypeAndPatternAndIndexComparer == null) { TypeAndPatternAndIndexComparer = new ComparerClasses.CompareTypeAndPatternAndIndex(); } return TypeAndPatternAndIndexComparer;
        }
        public static IComparer<XmlPatternAndValue> CompareValue()
        {
            if (ValueComparer == null) { ValueComparer = new ComparerClasses.CompareValue(); } return ValueComparer;
        }
        public static IComparer<XmlPatternAndValue> CompareType()
        {
            if (TypeComparer == null) { TypeComparer = new ComparerClasses.CompareType(); } return TypeComparer;
        }
        public static IComparer<XmlPatternAndValue> CompareTypeAndPattern()
        {
            if (TypeAndPatternComparer == null) { TypeAndPatternComparer = new ComparerClasses.CompareTypeAndPattern(); } return TypeAndPatternComparer;
        }
        public static IComparer<XmlPatternAndValue> CompareTypeAndPatternAndValue()
        {
            if (TypeAndPatternAndValueComparer == null) { TypeAndPatternAndValueComparer = new ComparerClasses.CompareTypeAndPatternAndValue(); } return TypeAndPatternAndValueComparer;
        }
        [NonSerialized]
        private static IComparer<XmlPatternAndValue> PatternComparer;
        [NonSerialized]
        private static IComparer<XmlPatternAndValue> IndexComparer;
        [NonSerialized]
        private static IComparer<XmlPatternAndValue> PatternAndIndexComparer;
        [NonSerialized]
        private static IComparer<XmlPatternAndValue> TypeAndPatternAndIndexComparer;
        [NonSerialized]
        private static IComparer<XmlPatternAndValue> ValueComparer;
        [NonSerialized]
        private static IComparer<XmlPatternAndValue> TypeComparer;
        [NonSerialized]
        private static IComparer<XmlPatternAndValue> TypeAndPatternComparer;
        [NonSerialized]
        private static IComparer<XmlPatternAndValue> TypeAndPatternAndValueComparer;

        //Nested
        public class Group
        {
            //-Public
            public IxdeLor.ObjectField.Group parentObjFieldGroup;
            /// <summary>
            /// Parent in the group tree. getPathList and getPathString climb through it before
            /// falling back to parentObjFieldGroup.
            /// </summary>
            public XmlPatternAndValue.Group parentXmlPattValGroup;
            /// <summary>
            /// Either side may be null, but the constructor refuses a group where both are.
            /// </summary>
            public XmlPatternAndValue xmlPattValPre;
            public XmlPatternAndValue xmlPattValPost;
            /// <summary>
            /// Groups for the pre and post subLists, built in the constructor, so building one
            /// group builds its whole subtree.
            /// </summary>
            public List<XmlPatternAndValue.Group> subXmlPattValGroupList;
            /// <summary>
            /// Set only when a parent group holds both sides. A pair at the root stays false even
            /// if its values differ.
            /// </summary>
            public bool valueChange;

            //-Constructor
            public Group()
            { }
            /// <summary>
            /// success reports whether a group was built. With both nodes null it stays false, the
            /// fields are left unset, and callers skip the object.
            /// </summary>
            public Group(IxdeLor.ObjectField.Group parentObjFieldGroup, XmlPatternAndValue.Group parentXmlPattValGroup, XmlPatternAndValue xmlPattValPre, XmlPatternAndValue xmlPattValPost, out bool success)
            {
                success = false;
                if (xmlPattValPre == null && xmlPattValPost == null)
                    return;
                success = true;
                this.parentObjFieldGroup = parentObjFieldGroup;
                this.parentXmlPattValGroup = parentXmlPattValGroup;
                this.xmlPattValPre = xmlPattValPre;
                this.xmlPattValPost = xmlPattValPost;
                // A change is recorded only beneath a parent whose two sides both exist. There, a
                // missing side counts as a change; otherwise the raw values are compared with
                // ordinal equality, so "1" and "1 " differ.
                if ((this.parentObjFieldGroup != null && this.parentObjFieldGroup.objFieldPre != null && this.parentObjFieldGroup.objFieldPost != null) ||
                    (this.parentXmlPattValGroup != null && this.parentXmlPattValGroup.xmlPattValPre != null && this.parentXmlPattValGroup.xmlPattValPost != null))
                {
                    if ((xmlPattValPre != null && xmlPattValPost == null) || (xmlPattValPre == null && xmlPattValPost != null))
                        valueChange = true;
                    else
                        valueChange = !string.Equals(xmlPattValPre.value, xmlPattValPost.value);
                }
                // The recursion happens here: getList builds a Group for each paired sub-node, and
                // each of those builds its own children in turn.
                subXmlPattValGroupList = getList(null, this, xmlPattValPre != null ? xmlPattValPre.subList : null, xmlPattValPost != null ? xmlPattValPost.subList : null);
            }

            //-Methods
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                if (xmlPattValPre != null)
                    sb.Append(xmlPattValPre.ToString());
                if (xmlPattValPost != null) {
                    if (sb.Length > 0)
                        sb.Append("; ");
                    sb.Append(xmlPattValPost.ToString());
                }
                return sb.ToString();
            }

            /// <summary>
            /// Prefers the pre side's name. When pre is missing or has an empty pattern, post is
            /// used, and it must then be non-null.
            /// </summary>
            public string getPattern()
            {
                if (xmlPattValPre != null && !string.IsNullOrEmpty(xmlPattValPre.pattern))
                    return xmlPattValPre.pattern;
                else
                    return xmlPattValPost.pattern;
            }
            /// <summary>
            /// True if this group or any descendant recorded a change. Descendants are checked
            /// first, and the search stops at the first change.
            /// </summary>
            public bool getValueChanged()
            {
                if (ValneVo.NotNullOrEmpty(subXmlPattValGroupList)) {
                    foreach (XmlPatternAndValue.Group group in subXmlPattValGroupList) {
                        bool valueChanged = group.getValueChanged();
                        if (valueChanged)
                            return true;
                    }
                }
                return valueChange;
            }

            //Static
            #region Rev 1
            public static List<XmlPatternAndValue.Group> getList(IxdeLor.ObjectField.Group parentObjFieldGroup, XmlPatternAndValue.Group parentXmlPattValGroup, List<XmlPatternAndValue> xmlPattValPreList, List<XmlPatternAndValue> xmlPattValPostList)
            {
                ////WARNING: will not handle change of element pattern type. EX: ListStringX -> CollectionStringX, type Attribute -> type Element

                if (!ValneVo.NotNullOrEmpty(xmlPattValPreList) && !ValneVo.NotNullOrEmpty(xmlPattValPostList))
                    return null;
                List<XmlPatternAndValue.Group> xmlPattValGroupList = null;
                // Each pre item is paired with the first post item of equal pattern and index,
                // found in a sorted copy so the post list keeps its order. Post items never chosen
                // are added afterwards as post-only groups, so the result holds pre order first
                // and then unmatched post items in their original order.
                if (ValneVo.NotNullOrEmpty(xmlPattValPreList) && ValneVo.NotNullOrEmpty(xmlPattValPostList)) {
                    List<int> indexList = null;
                    List<XmlPatternAndValue> xmlPattValPostSortedList = ValneVo.getNewList(xmlPattValPostList); ValneVo.Sort(ref xmlPattValPostSortedList, XmlPatternAndValue.ComparePatternAndIndex());
                    for (int i = 0; i < xmlPattValPreList.Count; i++)
                    {
                        XmlPatternAndValue xmlPattValPre = xmlPattValPreList[i];
                        XmlPatternAndValue xmlPattValPost = ValneVo.SearchList_GetFirstMatching(xmlPattValPre, xmlPattValPostSortedList, XmlPatternAndValue.ComparePatternAndIndex());
                        bool success = false;//If xmlPattValPre and xmlPattValPost are both null, no group to be made.
                        XmlPatternAndValue.Group xmlPattValGroup = new XmlPatternAndValue.Group(parentObjFieldGroup, parentXmlPattValGroup, xmlPattValPre, xmlPattValPost, out success);
                        if (!success)
                            continue;
                        ValneVo.Add(ref xmlPattValGroupList, xmlPattValGroup);
                        //-Catch objectsPostList objects that have already been used
                        if (xmlPattValPost == null)
                            continue;
                        int? index = null;
                        // The matched item is located in the original post list by reference, and
                        // its position is recorded as used.
                        if (ValneVo.ContainsReference(xmlPattValPostList, xmlPattValPost, out index))
                            ValneVo.Add(ref indexList, (int)index);
                    }
                    //-Get objectsPost objects that have not already been used
                    for (int i = 0; i < xmlPattValPostList.Count; i++)
                    {
                        if (ValneVo.Contains(indexList, i))
                            continue;
                        XmlPatternAndValue xmlPattValPost = xmlPattValPostList[i];
                        bool success = false;//If xmlPattValPre and xmlPattValPost are both null, no group to be made.
                        XmlPatternAndValue.Group xmlPattValGroup = new XmlPatternAndValue.Group(parentObjFieldGroup, parentXmlPattValGroup, null, xmlPattValPost, out success);
                        if (!success)
                            continue;
                        ValneVo.Add(ref xmlPattValGroupList, xmlPattValGroup);
                    }
                } else if (ValneVo.NotNullOrEmpty(xmlPattValPreList)) {
                    // With only one side present, every item becomes a one-sided group. Its
                    // valueChange is then true only when the parent group has both sides.
                    foreach (XmlPatternAndValue xmlPattValPre in xmlPattValPreList)
                    {
                        bool success = false;//If xmlPattValPre and xmlPattValPost are both null, no group to be made.
                        XmlPatternAndValue.Group xmlPattValGroup = new XmlPatternAndValue.Group(parentObjFieldGroup, parentXmlPattValGroup, xmlPattValPre, null, out success);
                        if (!success)
                            continue;
                        ValneVo.Add(ref xmlPattValGroupList, xmlPattValGroup);
                    }
                } else if (ValneVo.NotNullOrEmpty(xmlPattValPostList)) {
                    foreach (XmlPatternAndValue xmlPattValPost in xmlPattValPostList)
                    {
                        bool success = false;//If xmlPattValPre and xmlPattValPost are both null, no group to be made.
                        XmlPatternAndValue.Group xmlPattValGroup = new XmlPatternAndValue.Group(parentObjFieldGroup, parentXmlPattValGroup, null, xmlPattValPost, out success);
                        if (!success)
                            continue;
                        ValneVo.Add(ref xmlPattValGroupList, xmlPattValGroup);
                    }
                }
                return xmlPattValGroupList;
            }
            /// <summary>
            /// Null when either side is missing, otherwise 1 for identical values and 0 for
            /// different ones; children are not counted.
            /// </summary>
            public int? getMatchingCount()
            {
                if (xmlPattValPre == null || xmlPattValPost == null)
                    return null;
                return string.Equals(xmlPattValPre.value, xmlPattValPost.value) ? 1 : 0;
            }
            public List<object> getPathList(IxdeLor.DataVersionType dataVersionType, List<object> objList)
            {
                // Prepends this group's pre or post node, and the parent then does the same, so
                // the finished list runs from the outermost ancestor down to this node. Any other
                // version value adds nothing at this level. Without an XML parent, the climb
                // continues through parentObjFieldGroup.
                if (dataVersionType.Equals(IxdeLor.DataVersionType.Pre))
                    ValneVo.Insert(ref objList, xmlPattValPre, 0);
                else if (dataVersionType.Equals(IxdeLor.DataVersionType.Post))
                    ValneVo.Insert(ref objList, xmlPattValPost, 0);
                if (parentXmlPattValGroup != null)
                    return parentXmlPattValGroup.getPathList(dataVersionType, objList);
                else if (parentObjFieldGroup != null)
                    return parentObjFieldGroup.getPathList(dataVersionType, objList);
                else {
                    return objList;
                }
            }
            /// <summary>
            /// Builds the path by prepending names while climbing through the parents. The first
            /// call passes start true, which skips this group's own name; the parent is then called
            /// with first true and adds its name without a separator, and every later ancestor adds
            /// its name followed by "-". For leaf L under P under G, with no object field group
            /// above G, the result is "G-P".
            /// </summary>
            public string getPathString(IxdeLor.DataVersionType dataVersionType, bool start, bool first, ref StringBuilder pathSb)
            {
                if (pathSb == null)
                    pathSb = new StringBuilder();
                if (!start) {
                    StringBuilder itemSB = new StringBuilder();
                    bool hasItem = false;
                    if (dataVersionType.Equals(IxdeLor.DataVersionType.Pre) && xmlPattValPre != null) {
                        itemSB.Append(xmlPattValPre.Name);
                        hasItem = true;
                    }
                    else if (dataVersionType.Equals(IxdeLor.DataVersionType.Post) && xmlPattValPost != null) {
                        itemSB.Append(xmlPattValPost.Name);
                        hasItem = true;
                    }
                    if (!first & hasItem)
                        itemSB.Append("-");
                    pathSb.Insert(0, itemSB.ToString());
                }
                //Continue
                if (parentXmlPattValGroup != null)
                    return parentXmlPattValGroup.getPathString(dataVersionType, false, start, ref pathSb);
                else if (parentObjFieldGroup != null)
                    return parentObjFieldGroup.getPathString(dataVersionType, false, start, ref pathSb);
                else
                    return pathSb.ToString();
            }
            #endregion

            //-Comparers
            public static IComparer<XmlPatternAndValue.Group> ComparePattern()
            {
                if (PatternComparer == null) { PatternComparer = new ComparerClasses.ComparePattern(); } return PatternComparer;
            }
            [NonSerialized]
            private static IComparer<XmlPatternAndValue.Group> PatternComparer;

            //-Nested
            public class ComparerClasses
            {
                public class ComparePattern : IComparer<XmlPatternAndValue.Group>
                {
                    public int Compare(XmlPatternAndValue.Group a, XmlPatternAndValue.Group b)
                    {
                        return ComparePattern.CompareStatic(a, b);
                    }
                    public static int CompareStatic(XmlPatternAndValue.Group a, XmlPatternAndValue.Group b)
                    {
                        // Orders groups by the pattern of their pre node, or of the post node when
                        // pre is missing or has no name.
                        XmlPatternAndValue aPatt = (a.xmlPattValPre != null && !string.IsNullOrEmpty(a.xmlPattValPre.pattern)) ? a.xmlPattValPre : a.xmlPattValPost;
                        XmlPatternAndValue bPatt = (b.xmlPattValPre != null && !string.IsNullOrEmpty(b.xmlPattValPre.pattern)) ? b.xmlPattValPre : b.xmlPattValPost;
                        return XmlPatternAndValue.ComparePattern().Compare(aPatt, bPatt);
                    }
                }
            }
        }

        //Enum
        public enum Type
        {
            /// <summary>
            /// Element is 0 and Attribute is 1. CompareType compares these numbers, so sorted lists
            /// place elements before attributes.
            /// </summary>
            Element,
            Attribute
        }

        //Nested
        public class ComparerClasses
        {
            public class ComparePattern : IComparer<XmlPatternAndValue>
            {
                public int Compare(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return ComparePattern.CompareStatic(a, b);
                }
                public static int CompareStatic(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return NORMETOString.CompareNormal().Compare(a.pattern, b.pattern);
                }
            }
            public class CompareIndex : IComparer<XmlPatternAndValue>
            {
                public int Compare(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return NORMETOInt.CompareNormal().Compare(a.index, b.index);
                }
            }
            public class ComparePatternAndIndex : IComparer<XmlPatternAndValue>
            {
                public int Compare(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    // Used for pairing in ListEquals2 and Group.getList: two nodes match when name
                    // and index agree, whatever their type.
                    int patternCompare = XmlPatternAndValue.ComparePattern().Compare(a, b);
                    if (patternCompare != 0)
                        return patternCompare;
                    return XmlPatternAndValue.CompareIndex().Compare(a, b);
                }
            }
            public class CompareTypeAndPatternAndIndex : IComparer<XmlPatternAndValue>
            {
                public int Compare(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    // Key for the parser's sorted inserts: type first, then name, then index.
                    int typeCompare = XmlPatternAndValue.CompareType().Compare(a, b);
                    if (typeCompare != 0)
                        return typeCompare;
                    int pattCompare = XmlPatternAndValue.ComparePattern().Compare(a, b);
                    if (pattCompare != 0)
                        return pattCompare;
                    return XmlPatternAndValue.CompareIndex().Compare(a, b);
                }
            }
            public class CompareValue : IComparer<XmlPatternAndValue>
            {
                public int Compare(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return NORMETOString.CompareNormal().Compare(a.value, b.value);
                }
            }
            public class CompareType : IComparer<XmlPatternAndValue>
            {
                public int Compare(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return NORMETOInt.CompareNormal().Compare((int)a.type, (int)b.type);
                }
            }
            /// <summary>
            /// Key for duplicate detection in the parser and for getAtPath. Because index is
            /// ignored, every same-named sibling compares equal.
            /// </summary>
            public class CompareTypeAndPattern : IComparer<XmlPatternAndValue>
            {
                public int Compare(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    int typeCompare = ComparerClasses.CompareType.CompareStatic(a, b);
                    if (typeCompare != 0)
                        return typeCompare;
                    return ComparerClasses.ComparePattern.CompareStatic(a, b);
                }
            }
            public class CompareTypeAndPatternAndValue : IComparer<XmlPatternAndValue>
            {
                public int Compare(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(XmlPatternAndValue a, XmlPatternAndValue b)
                {
                    // Orders by type, then by pattern, then by value text.
                    int typeCompare = ComparerClasses.CompareType.CompareStatic(a, b);
                    if (typeCompare != 0)
                        return typeCompare;
                    int pattCompare = ComparerClasses.ComparePattern.CompareStatic(a, b);
                    if (pattCompare != 0)
                        return pattCompare;
                    return ComparerClasses.CompareValue.CompareStatic(a, b);
                }
            }
        }
    }
}
