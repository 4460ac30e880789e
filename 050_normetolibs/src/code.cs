using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Data;
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs
{
  /// <summary>
  /// Saved with XmlSerializer under short element names. Renaming an XmlElement means saved XML
  /// with the old name no longer fills that field. codeClass and all cached fields are XmlIgnore
  /// and are not written.
  /// </summary>
  [XmlType("code")]
  [XmlRoot("code")]
  [Serializable]
  public class Code : ICloneable_Custom, ICloneable
  {
    #region Variables

      /// <summary>
      /// Guards codeStrAlphaNumeric, codeStrAlphaNumericSet, isNumeric and stringSegColl while
      /// codeInRange builds them. The field is readonly, so every caller locks the same instance.
      /// </summary>
      [NonSerialized]
      [XmlIgnore]
      private readonly object breakdown_lockObj = new object();

      /// <summary>
      /// Guards equalsMatchingCodeStrSortedList, the target code strings already found equal to
      /// this code.
      /// </summary>
      [NonSerialized]
      [XmlIgnore]
      private readonly object equalsMatchingCodeStrSortedList_lockObj = new object();

      /// <summary>
      /// Guards equalsNonMatchingCodeStrSortedList, the target code strings already found not equal
      /// to this code.
      /// </summary>
      [NonSerialized]
      [XmlIgnore]
      private readonly object equalsNonMatchingCodeStrSortedList_lockObj = new object();

      #region Variables - Optional

        /// <summary>
        /// The id attribute is inherited from the ISO-13606 data-type CD (see ISO 13606-1:2008 § 5.3.1) and the HL7 data type CE. No canonical style element is defined.
        /// </summary>
        [XmlElement("id")]
        public string id;

      #endregion

      #region Vriables - Required
        
        /// <summary>
        /// Specifies a code defined by a terminology or code system. 
        /// According to W3C documentation, can only parse properties in an XML object 
        /// if "get" and "set" are defined explicitly.
        /// </summary>
        private string codeStr;
        [XmlElement("c")]
        public string CodeStr
        {
          get { return codeStr; }
          set { codeStr = value; }
        }


        /// <summary>
        /// Certain terminologies provide descriptive names that accompany their codes. This element provides a means of carrying such a name, when it is available.
        /// </summary>
        private string description;
        [XmlElement("d")]
        public string Description
        {
          get { return description; }
          set { description = value; }
        }

        /// <summary>
        /// According to W3C documentation, can only parse properties in an 
        /// XML object if "get" and "set" are defined explicitly.
        /// </summary>
        [XmlIgnore]
        public string codeClass { get; set; }

        /// <summary>
        /// Specifies a terminology or code system in which this code is defined. The value of codeSystem SHALL be able to identify a single terminology or code system.
        /// </summary>
        private string codeSystem;
        [XmlElement("cs")]
        public string CodeSystem
        {
          get { return codeSystem; }
          set { codeSystem = value; }
        }
     

      #endregion

      #region Variables - Optional

        /// <summary>
        /// Specifies the version, as assigned by the codeSystem of the AdministrativeGender code used in this instance.
        /// </summary>
        private string codeSystemVersion;
        [XmlElement("csv")]
        public string CodeSystemVersion
        {
          get { return codeSystemVersion; }
          set { codeSystemVersion = value; }
        }

        /// <summary>
        /// A common human readable rendering of the name associated with the codeSystem, for instance “SNOMED CT” or “SNOMED CT - Terminology Release 2009”.
        /// </summary>
        [XmlElement("csn")]
        public string codeSystemName; 

        /// <summary>
        /// V3/Identifies the ValueSet to which the coded value is constrained.
        /// </summary>
        private string valueSet;
        [XmlElement("vs")]
        public string ValueSet
        {
          get { return valueSet; }
          set { valueSet = value; }
        }
        /// <summary>
        /// V3 / Specifies the version, as assigned by the codeSystem of the ValueSet to which the coded value is constrained, for instance, 2005AB.
        /// </summary>
        [XmlElement("vsv")]       
        public string valueSetVersion;

        /// <summary>
        /// Specifies an exceptional value (ISO 13606: § 5.6; HL7 v3: via the CD data type) that can be placed in place of the code.
        /// 
        /// May be one of the following:
        ///      - Other
        ///      - NullFlavor
        ///      - Original
        ///      --------
        /// </summary>       
        [XmlElement("nf")]
        public string nullFlavor;

        [XmlElement("cType")]
        public CodeType codeType;

        /// <summary>
        /// Not written to XML. It is set by callers and read by setValueSetVersionNotIncluded to
        /// tag codes missing from another version.
        /// </summary>
        [XmlIgnore]
        public int? valueSetVersionEnum;

        [XmlIgnore]
        public List<int> valueSetVersionEnumNotIncludedList;

      #endregion

      #region Variables - Temp - Not in use (Yet?)

      /// <summary>
      /// These caches are filled by codeInRange and isNumericCode and are excluded from both XML
      /// and binary serialization.
      /// </summary>
      [NonSerialized]
      [XmlIgnore]
      public bool codeStrAlphaNumericSet;

      [NonSerialized]
      [XmlIgnore]
      public string codeStrAlphaNumeric;

      [NonSerialized]
      [XmlIgnore]
      public StringSegmentCollection stringSegColl;

      [NonSerialized]
      [XmlIgnore]
      public bool? isNumeric;

      [NonSerialized]
      [XmlIgnore]
      public object originalCode;

      [NonSerialized]
      [XmlIgnore]
      public List<string> equalsMatchingCodeStrSortedList;

      [NonSerialized]
      [XmlIgnore]
      public List<string> equalsNonMatchingCodeStrSortedList;
      
      #endregion

    #endregion

    #region Properties

      /// <summary>
      /// Exposed so that code outside this class can take the same locks before touching the cached
      /// fields.
      /// </summary>
      [XmlIgnore]
      public object Breakdown_lockObj
      {
        get { return breakdown_lockObj; }
      }

      [XmlIgnore]
      public object EqualsMatchingCodeStrSortedList_lockObj
      {
        get { return equalsMatchingCodeStrSortedList_lockObj; }
      }

      [XmlIgnore]
      public object EqualsNonMatchingCodeStrSortedList_lockObj
      {
        get { return equalsNonMatchingCodeStrSortedList_lockObj; }
      }

      /// <summary>
      /// "123" and "Fever" give "123 : Fever". The separator appears only when both parts are
      /// present, so either part alone is returned bare.
      /// </summary>
      public string DisplayCodeAndDescription
      {
        get
        {
          StringBuilder strBuilderCodeAndDesc = new StringBuilder();
          if (!String.IsNullOrEmpty(CodeStr))
            strBuilderCodeAndDesc.Append(CodeStr);

          if (!String.IsNullOrEmpty(Description))
          {
            if (strBuilderCodeAndDesc.Length > 0)
              strBuilderCodeAndDesc.Append(" : ");
            strBuilderCodeAndDesc.Append(Description);
          }

          return strBuilderCodeAndDesc.ToString();
        }
      }

    #endregion
    
    #region Definitions: Equality Comparers

      public class ComparerClasses
      {
        #region CompareCode Definition

        public class CompareCode : IComparer<Code>
        {
          public int Compare(Code codeA, Code codeB)
          {
            return CompareStatic(codeA, codeB);
          }

          public static int CompareStatic(Code codeA, Code codeB)
          {
            // Null sorts before any non-null code, and two nulls compare equal. String.Compare is
            // culture-sensitive and puts a null string before any other string.
            if (codeA == null)
            {
              if (codeB == null)
                return 0;
              else
                return -1;
            }
            else
            {
              if (codeB == null)
                return 1;
              else            
                return String.Compare(codeA.codeStr, codeB.codeStr);
            }
          }
        }

        #endregion

        #region CompareDesc Definition

        public class CompareDesc : IComparer<Code>
        {
          public int Compare(Code codeA, Code codeB)
          {
            return CompareStatic(codeA, codeB);
          }

          public static int CompareStatic(Code codeA, Code codeB)
          {
            if (codeA == null)
            {
              if (codeB == null)
                return 0;
              else
                return -1;
            }
            else
            {
              if (codeB == null)
                return 1;
              else
                return String.Compare(codeA.Description, codeB.Description);
            }
          }
        }
        #endregion

        #region CompareCodeSystem Definition

        public class CompareCodeSystem : IComparer<Code>
        {
          public int Compare(Code codeA, Code codeB)
          {
            return CompareStatic(codeA, codeB);
          }

          public static int CompareStatic(Code codeA, Code codeB)
          {
            if (codeA == null)
            {
              if (codeB == null)
                return 0;
              else
                return -1;
            }
            else
            {
              if (codeB == null)
                return 1;
              else
                return String.Compare(codeA.CodeSystem, codeB.CodeSystem);
            }
          }
        }
        #endregion

        #region CompareValueSet Definition

        public class CompareValueSet : IComparer<Code>
        {
          public int Compare(Code codeA, Code codeB)
          {
            return CompareStatic(codeA, codeB);
          }

          public static int CompareStatic(Code codeA, Code codeB)
          {
            if (codeA == null)
            {
              if (codeB == null)
                return 0;
              else
                return -1;
            }
            else
            {
              if (codeB == null)
                return 1;
              else
                return String.Compare(codeA.valueSet, codeB.valueSet);
            }
          }
        }
        #endregion

        #region CompareCodeAndDescAndSystem Definition

        //We want to compare code, if code is the same, we need to compare description.  If description is the same, we need to compare codeSystem.
        public class CompareCodeAndDescAndSystem : IComparer<Code>
        {
          public int Compare(Code codeA, Code codeB)
          {
            return CompareStatic(codeA, codeB);
          }

          /// <summary>
          /// Orders by code string, then description, then code system. Codes that differ only in
          /// other fields, such as id or valueSet, compare as 0.
          /// </summary>
          public static int CompareStatic(Code a, Code b)
          {
            int result = 0;
            //Compare code
            result = CompareCode.CompareStatic(a, b);
            if (result != 0)
              return result;

            //Compare description
            result = CompareDesc.CompareStatic(a, b);
            if (result != 0)
              return result;

            //Compare CodeSystem
            return CompareCodeSystem.CompareStatic(a, b);
          }
        }

        #endregion
      }

    #region Static Initializers

      [NonSerialized]
      [XmlIgnore]
      private static IComparer<Code> CodeComparer;

      [NonSerialized]
      [XmlIgnore]
      private static IComparer<Code> DescComparer;

      [NonSerialized]
      [XmlIgnore]
      private static IComparer<Code> CodeSystemComparer;

      [NonSerialized]
      [XmlIgnore]
      private static IComparer<Code> ValueSetComparer;

      [NonSerialized]
      [XmlIgnore]
      private static IComparer<Code> CodeAndDescAndSystemComparer;

      /// <summary>
      /// Each accessor creates its comparer on first use and returns the same instance afterwards.
      /// </summary>
      public static IComparer<Code> CompareCode()
      {
        if (CodeComparer == null)
          CodeComparer = new ComparerClasses.CompareCode();
        return CodeComparer;
      }

      public static IComparer<Code> CompareDesc()
      {
        if (DescComparer == null)
          DescComparer = new ComparerClasses.CompareDesc();
        return DescComparer;
      }

      public static IComparer<Code> CompareCodeSystem()
      {
        if (CodeSystemComparer == null)
          CodeSystemComparer = new ComparerClasses.CompareCodeSystem();
        return CodeSystemComparer;
      }

      public static IComparer<Code> CompareValueSet()
      {
        if (ValueSetComparer == null)
          ValueSetComparer = new ComparerClasses.CompareValueSet();
        return ValueSetComparer;
      }

      public static IComparer<Code> CompareCodeAndDescAndSystem()
      {
        if (CodeAndDescAndSystemComparer == null)
          CodeAndDescAndSystemComparer = new ComparerClasses.CompareCodeAndDescAndSystem();
        return CodeAndDescAndSystemComparer;
      }

    #endregion

    #endregion

    #region Constructors

      public Code() { }

      public Code(string id)
      {
        this.id = id;
      }

      public Code(string code, string description)
      {
        CodeStr = code;
        Description = description;
      }

      public Code(string id, string code, string description)
        : this(code, description)
      {
        this.id = id;
      }

      public Code(string id, string code, string description, CodeType codeType)
        : this(code, description)
      {
        this.id = id;
        this.codeType = codeType;
      }

      public Code(string code, string description,
                  string codeClass, string codeSystem)
        : this(code, description,
               codeClass, codeSystem, null)
      { }

      public Code(string code, string description,
                  string codeClass, string codeSystem, string codeSystemName)
        : this(code, description,
               codeClass, codeSystem, codeSystemName, null)
      { }

      public Code(string code, string description,
                  string codeClass, string codeSystem, string codeSystemName,
                  string valueSet)
        : this(code, description,
          codeClass, codeSystem, codeSystemName, valueSet, null)
      { }

      /// <summary>
      /// The fullest overload. The shorter ones pass null for the trailing values, and id and the
      /// version fields stay null.
      /// </summary>
      public Code(string code, string description,
                  string codeClass, string codeSystem, string codeSystemName,
                  string valueSet, string nullFlavor)
        : this(code, description)
      {
        this.codeClass = codeClass;
        this.CodeSystem = codeSystem;
        this.codeSystemName = codeSystemName;
        this.ValueSet = valueSet;
        this.nullFlavor = nullFlavor;
      }    

    #endregion

    #region ICloneable, ICloneable_Custom - Member Functions

    public object Clone()
    {
      Code clone = new Code();
      Clone(clone, false);
      return clone;
    }

    public object Clone(bool partial)
    {
      Code clone = new Code();
      Clone(clone, partial);
      return clone;
    }

    /// <summary>
    /// Copies the persistent fields and the version enums only. The cached segments, alphanumeric
    /// form and Equal caches stay unset on the clone, so they are rebuilt on first use. A null
    /// target or one that is not a Code is left untouched with no error.
    /// </summary>
    public void Clone(object clone, bool partial)
    {

      //Ensure that our object is not null
      if (clone == null)
        return;

      //Ensure that our object is of the same type
      if (!(clone is Code))
        return;

      Code cloneToCast = (Code)clone;

      cloneToCast.id = this.id;
      cloneToCast.codeStr = this.codeStr;
      cloneToCast.description = this.description;
      cloneToCast.codeClass = this.codeClass;
      cloneToCast.codeSystem = this.codeSystem;
      cloneToCast.codeSystemName = this.codeSystemName;
      cloneToCast.codeSystemVersion = this.codeSystemVersion;
      cloneToCast.valueSet = this.valueSet;
      cloneToCast.valueSetVersion = this.valueSetVersion;
      cloneToCast.nullFlavor = this.nullFlavor;
      cloneToCast.codeType = BasicUtilities.clone(this.codeType,
                                                  partial, partial);                                          


      cloneToCast.valueSetVersionEnum = this.valueSetVersionEnum;
      cloneToCast.valueSetVersionEnumNotIncludedList = 
        BasicUtilities.cloneList(this.valueSetVersionEnumNotIncludedList, 
                                partial, !partial, partial);

    }

    #endregion
         
    #region Overrides from base objects

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public override bool Equals(Object obj)
    {
      if (obj == null)
        return false;
      if (!(obj is Code))
        return false;

      return this.Equals((Code)obj);
    }

    public bool Equals(Code other)
    {
      if (other == null)
        return false;

      return Equals(this, other);
    }

    /// <summary>
    /// Helper function.
    /// 
    /// Code - code, description, codeClass, codeSystem, codeSystemName, codeSystemVersion, valueSet, valueSetVersion, codeType
    /// </summary>
    public static bool Equals(Code a, Code b)
    {
      // Compares id, code string, description, codeClass, code system, system name and system
      // version with ordinal String.Equals, where two nulls are equal, then codeType with
      // object.Equals.
      if (a == null && b == null)
        return true;

      if ((a == null && b != null) || (a != null && b == null))
        return false;

      if (!String.Equals(a.id, b.id))
        return false;

      if (!String.Equals(a.CodeStr, b.CodeStr))
        return false;

      if (!String.Equals(a.Description, b.Description))
        return false;

      if (!String.Equals(a.codeClass, b.codeClass))
        return false;

      if (!String.Equals(a.CodeSystem, b.CodeSystem))
        return false;

      if (!String.Equals(a.codeSystemName, b.codeSystemName))
        return false;

      if (!String.Equals(a.CodeSystemVersion, b.CodeSystemVersion))
        return false;

      if (!String.Equals(a.codeSystemName, b.codeSystemName))
        return false;

      if (!String.Equals(a.codeSystemVersion, b.codeSystemVersion))
        return false;

      if (a.codeType == null)
      {
        if (b.codeType != null)
          return false;
      }
      else if (!object.Equals(a.codeType, b.codeType))
        return false;

      return true;
    }

    /// <summary>
    /// A null or empty CodeStr renders as "Empty", which cannot be told apart from a code whose
    /// string is "Empty".
    /// </summary>
    public override string ToString()
    {
      if (this.CodeStr != null)
      {
        if (!this.CodeStr.Equals(String.Empty))
          return this.CodeStr;
      }
      return "Empty";
    }

    #endregion
            
    #region Code Class Member Functions

    /// <summary>
    /// For each code with a valueSetVersionEnum and no counterpart in the other list (same code,
    /// description and system), records the other list's version in
    /// valueSetVersionEnumNotIncludedList. This runs in both directions. If either list is null or
    /// empty, nothing happens.
    /// </summary>
    public static void setValueSetVersionNotIncluded(List<Code> prevValueSetCodeSortedList, List<Code> nextValueSetCodeSortedList)
    {
      if (!ValneVo.NotNullOrEmpty(prevValueSetCodeSortedList) || !ValneVo.NotNullOrEmpty(nextValueSetCodeSortedList))
        return;

      foreach (Code prevCode in prevValueSetCodeSortedList)
      {
        if (!prevCode.valueSetVersionEnum.HasValue)
          continue;

        // The lookup uses CompareCodeAndDescAndSystem, and the parameter names expect both lists
        // sorted in that order.
        Code matchingNextCode = ValneVo.SearchList_GetFirstMatching(prevCode, nextValueSetCodeSortedList,
          Code.CompareCodeAndDescAndSystem());

        if (matchingNextCode != null)
          continue;

        // The version is read from element 0 of the other list, which must have
        // valueSetVersionEnum set; otherwise .Value throws InvalidOperationException.
        ValneVo.InsertIntoSortedList(ref prevCode.valueSetVersionEnumNotIncludedList,
                                     nextValueSetCodeSortedList[0].valueSetVersionEnum.Value, NORMETOInt.CompareNormal());

      }
      foreach (Code nextCode in nextValueSetCodeSortedList)
      {
        if (!nextCode.valueSetVersionEnum.HasValue)
          continue;

        Code matchingPrevCode = ValneVo.SearchList_GetFirstMatching(nextCode, prevValueSetCodeSortedList,
          Code.CompareCodeAndDescAndSystem());

        if (matchingPrevCode != null)
          continue;

        ValneVo.InsertIntoSortedList(ref nextCode.valueSetVersionEnumNotIncludedList,
                                     prevValueSetCodeSortedList[0].valueSetVersionEnum.Value, NORMETOInt.CompareNormal());

      }
    }

    /// <summary>
    /// Members: codeStr, stringSegColl, isNumeric
    /// </summary>
    public static bool isNumericCode(Code code)
    {
      // Splits the code into alternating runs of digits (Number) and non-digits (Other), numbered
      // from 0, and caches them on the code. For example, "A01.9" gives "A" Other 0, "01" Number
      // 1, "." Other 2 and "9" Number 3. Returns true only when at least one Number run exists. A
      // null code returns false with nothing cached, and an empty CodeStr caches false.
      if (code == null)
        return false;

      if (String.IsNullOrEmpty(code.CodeStr))
      {
        code.isNumeric = false;
        return false;
      }

      // A cached false is final. A cached true is reused only while segments exist; otherwise the
      // code is parsed again into the existing collection.
      if (code.isNumeric != null)
      {
        if (!code.isNumeric.Value)
          return false;
        else if (code.isNumeric.Value
          && code.stringSegColl != null
          && ValneVo.NotNullOrEmpty(code.stringSegColl.stringSegList))
            return true;
      }

      // The alphanumeric form is parsed instead of CodeStr when it is already computed and
      // non-empty. So the cached segments depend on whether codeInRange ran on this code before
      // the first call here.
      string codeStr;
      if (code.codeStrAlphaNumericSet && !String.IsNullOrEmpty(code.codeStrAlphaNumeric))
        codeStr = code.codeStrAlphaNumeric;
      else
        codeStr = code.CodeStr;

      char[] codeStrCharArray = codeStr.ToCharArray();

      bool lastCharNumeric = false;
      StringBuilder numeric = new StringBuilder();
      StringBuilder notNumeric = new StringBuilder();

      if (code.stringSegColl == null)
        code.stringSegColl = new StringSegmentCollection();

      int StrSegOrderId = 0;
      for (int i = 0; i < codeStrCharArray.Length; i++)
      {
        if (Char.IsDigit(codeStrCharArray[i]))
        {
          numeric.Append(codeStrCharArray[i]);
          if (!lastCharNumeric)
          {
            if (notNumeric.Length > 0)
            {
              code.stringSegColl.stringSegList.Add(
                new StringSegment(StrSegOrderId,
                                  notNumeric.ToString(),
                                  StringSegment.Type.Other));
              notNumeric = new StringBuilder();
              StrSegOrderId++;
            }
          }

          // A run is flushed when the character type changes, and the last run is flushed at the
          // final character, so no run is dropped.
          if (i == codeStrCharArray.Length - 1)
          {
            code.stringSegColl.stringSegList.Add(
                new StringSegment(StrSegOrderId,
                                  numeric.ToString(),
                                  StringSegment.Type.Number));
          }

          lastCharNumeric = true;
        }
        else
        {
          notNumeric.Append(codeStrCharArray[i]);
          if (lastCharNumeric)
          {
            if (numeric.Length > 0)
            {
              code.stringSegColl.stringSegList.Add(
                new StringSegment(StrSegOrderId,
                                  numeric.ToString(),
                                  StringSegment.Type.Number));

              numeric = new StringBuilder();

              StrSegOrderId++;
            }
          }

          if (i == codeStrCharArray.Length - 1)
          {
            code.stringSegColl.stringSegList.Add(
              new StringSegment(StrSegOrderId,
                                notNumeric.ToString(),
                                StringSegment.Type.Other));
          }

          lastCharNumeric = false;
        }
      }

      if (code.stringSegColl.getNumberSegCount() < 1)
      {
        code.isNumeric = false;
        return false;
      }

      code.isNumeric = true;
      return true;
    }

    /// <summary>
    /// Tells whether endCode sorts after startCode segment by segment. Other segments follow the
    /// same character rules as codeInRange, and Number segments compare their number values without
    /// padding. Identical codes give false. As a side effect, both codes get their segments built
    /// and cached by isNumericCode.
    /// </summary>
    public static bool codesInRange(Code startCode, Code endCode)
    {
      bool startCodeNumeric = Code.isNumericCode(startCode);
      if (startCodeNumeric)
      {
        bool endCodeNumeric = Code.isNumericCode(endCode);
        if (endCodeNumeric)
        {
          bool otherTypeMatched = false;
          bool numberTypeMatched = false;
          bool atLeastOneMatch = false;

          bool? lastMatchedTypeWasNumber = null;

          //Iterate through small
          for (int i = 0; i < startCode.stringSegColl.stringSegList.Count; i++)
          {
            //Return false if we have exceeded the bounds of the big code
            if (i > startCode.stringSegColl.stringSegList.Count - 1
              || i > endCode.stringSegColl.stringSegList.Count - 1)
              return false;

            //Return false if either code segment does not have a type
            if (startCode.stringSegColl.stringSegList[i].type == null
              || endCode.stringSegColl.stringSegList[i].type == null)
              return false;

            //If both code segments are of the same type, continue
            if (startCode.stringSegColl.stringSegList[i].type.Value
              .Equals(endCode.stringSegColl.stringSegList[i].type.Value))
            {
              //If both code segments are "other" types, start from the left and walk the segment until
              //  we reach a point where the two segments are no longer equal

              if (startCode.stringSegColl.stringSegList[i].type.Value
                .Equals(StringSegment.Type.Other))
              {
                string smallStr = startCode.stringSegColl.stringSegList[i].segment;
                string bigStr = endCode.stringSegColl.stringSegList[i].segment;

                //If both segments are equivalent, continue forward
                //  BUT check to see if they were the last segment, and we are not at a terminus exception
                if ((smallStr).Equals(bigStr))
                {
                  //If this one code is the last segment in a code AND this segment is the larger code,
                  //  there is no way the large code falls in this range
                  if (((i == startCode.stringSegColl.stringSegList.Count - 1)))
                    return false;

                  otherTypeMatched = true;

                  atLeastOneMatch = true;
                }
                else //Else, i think they might come after each other
                {
                  bool match = false;
                  bool nextLetterFollows = false;

                  char[] smallArray = smallStr.ToLower().ToCharArray();
                  char[] bigArray = bigStr.ToLower().ToCharArray();

                  //Iterate through the alpha prefix of each code
                  //Continue only if the previous letters matched
                  for (int j = 0; j < smallArray.Length; j++)
                  {
                    if (j > bigArray.Length - 1)
                      break;

                    //If a section or both sections are of some type other than letter
                    if (!Char.IsLetter(smallArray[j])
                      && !Char.IsLetter(bigArray[j]))
                    {
                      //If not equal to one another, stop and return false
                      if (!smallArray[j].Equals(bigArray[j]))
                      {
                        //If not equal, go no further
                        match = false;
                        nextLetterFollows = false;
                        break;
                      }
                        //The other choice is that they both match
                      else
                      {
                        //If so, then carry this forward until it fails
                        match = true;
                        nextLetterFollows = false;
                      }
                    }//If both characters are letters... they may or may not have followed each other in the alphabet
                    else if (Char.IsLetter(smallArray[j])
                      && Char.IsLetter(bigArray[j]))
                    {
                      //Return false if a later letter precedes an earlier letter
                      if (smallArray[j] > bigArray[j])
                      {
                        match = false;
                        nextLetterFollows = false;
                        break;
                      }
                      else if (smallArray[j] < bigArray[j])
                      {
                        //Set this to true until we see an instance where it does not match
                        match = true;
                        nextLetterFollows = true;
                      }
                      else if (smallArray[j] == bigArray[j])
                      {
                        //If so, then carry this forward until it fails
                        match = true;
                        nextLetterFollows = false;
                      }
                    }
                    else //One is a letter, and one is not a letter
                    {
                      match = false;
                      break;
                    }
                  }

                  //If nextLetterFollows and the two letters matched AND THIS IS THE LAST CHARACTER
                  //  in the smaller code, this code falls exactly in the range -
                  //    anything less than this side is NOT in range.
                  //  Anything equal falls on the range. 
                  if (match
                    && nextLetterFollows)
                  {
                    //This IS the last character in the code... otherwise this code would be wrong, and
                    //  would never used in coding
                    if (!(i == startCode.stringSegColl.stringSegList.Count - 1))
                      return false;
                    return true;
                  }
                  else if (match)//If the letters followed each other, and all the previous letters matched, then this code is in between these two codes
                  {
                    otherTypeMatched = true;
                    atLeastOneMatch = true;
                  }
                }

                lastMatchedTypeWasNumber = false;
              }
              //If both code segments are "number" types, start from the left and walk the segment until
              //  we reach a point where the two segments are no longer equal
              else if (startCode.stringSegColl.stringSegList[i].type.Value
                .Equals(StringSegment.Type.Number))
              {
                decimal smallInt = startCode.stringSegColl.stringSegList[i].number.Value;
                decimal bigInt = endCode.stringSegColl.stringSegList[i].number.Value;

                //If the big code is still bigger, return true
                if ((bigInt > smallInt))
                  return true;

                //If these two codes are the same at this level, increment and on
                if ((bigInt == smallInt))
                {
                  //If this is the last character in a code, the large code COULD be in the range
                  //  if the previous characters were a match
                  //Otherwise just continue
                  if ((i == startCode.stringSegColl.stringSegList.Count - 1))
                    return false;

                  numberTypeMatched = true;
                  atLeastOneMatch = true;
                }
                else //Otherwise, this is not in the range and we can return false
                {
                  return false;
                }

                lastMatchedTypeWasNumber = true;
              }
            }
          }
          if (lastMatchedTypeWasNumber != null)
          {
            if (lastMatchedTypeWasNumber.Value)
            {
              if (numberTypeMatched && atLeastOneMatch)
                return true;
            }
            else
            {
              if (atLeastOneMatch && otherTypeMatched)
                return true;
            }
          }
        }
      }

      return false;
    }

    public static bool codeInRange(List<CodeRange> codeRangeList, Code targetCode,
      bool equals, bool startCodeCanBeRange = false, bool codeSystemMatch = false)
    {
      CodeRange codeRange = null;
      return codeInRange(codeRangeList, targetCode, equals, startCodeCanBeRange, codeSystemMatch, out codeRange);
    }

    public static bool codeInRange(List<CodeRange> codeRangeList, Code targetCode, 
      bool equals, bool startCodeCanBeRange, bool codeSystemMatch,
      out CodeRange matchingCodeRange)
    {
      matchingCodeRange = null;

      // Returns false, with matchingCodeRange left null, for an empty list, a null target, an
      // empty code string, or a code string that fails containsOnlyAlphaNumeric with '-' and '.'
      // allowed.
      if (!(ValneVo.NotNullOrEmpty(codeRangeList)
        && (targetCode != null)
        && !String.IsNullOrEmpty(targetCode.CodeStr)
        && NORMETOString.containsOnlyAlphaNumeric(targetCode.CodeStr, new List<char>(new char[] { '-', '.' }))))
        { return false; }

      // Ranges are tried in list order, and the first one that contains the target is returned
      // through matchingCodeRange.
      foreach (CodeRange codeRange in codeRangeList)
      {
        if (codeInRange(codeRange, targetCode, equals, 
          startCodeCanBeRange, codeSystemMatch))
        {
          matchingCodeRange = codeRange;
          return true;
        }
      }

      return false;

    }

    /// <summary>
    /// Tests one range. startCode is required, and endCode may be null only when equals is true.
    /// With equals, landing exactly on either boundary is enough. Otherwise the target must be
    /// strictly greater than startCode and, when endCode is set, strictly less than it. An open end
    /// is accepted only when startCodeCanBeRange is true.
    /// </summary>
    public static bool codeInRange(CodeRange codeRange, Code targetCode,
      bool equals, bool startCodeCanBeRange = false, bool codeSystemMatch = false)
    {
      if ((codeRange != null) 
        && (targetCode != null) 
        && !String.IsNullOrEmpty(targetCode.CodeStr)
        && NORMETOString.containsOnlyAlphaNumeric(targetCode.CodeStr, new List<char>(new char[] { '-', '.' }))
        && (codeRange.startCode != null)
        && ( codeRange.endCode!=null || equals )
        && ( codeRange.startCode!=null || !equals ) )
      {
        //We need to take the code system into account in this terminology version of this function
        if (codeSystemMatch
          && (String.IsNullOrEmpty(targetCode.CodeSystem)
             || String.IsNullOrEmpty(codeRange.startCode.CodeSystem)))
        {
          return false;
        }
        
        // With codeSystemMatch, the target and the start code must name the same system. The only
        // differing pairs accepted are the two ICD 9 identifiers and the two ICD 10 identifiers
        // listed, in either order. The end code's system is not checked.
        if (codeSystemMatch)
        {
          if (!targetCode.CodeSystem.Equals(codeRange.startCode.CodeSystem))
          {
            if (!(targetCode.CodeSystem.Equals("2.16.840.1.113883.6.42")//ICD 9
                  && codeRange.startCode.CodeSystem.Equals("2.16.840.1.113883.6.2"))//ICD 9
                && !(codeRange.startCode.CodeSystem.Equals("2.16.840.1.113883.6.2")//ICD 9
                  && targetCode.CodeSystem.Equals("2.16.840.1.113883.6.42"))//ICD 9
                && !(targetCode.CodeSystem.Equals("2.16.840.1.113883.6.3")//ICD 10
                  && codeRange.startCode.CodeSystem.Equals("2.16.840.1.113883.6.90"))//ICD 10
                && !(codeRange.startCode.CodeSystem.Equals("2.16.840.1.113883.6.90")//ICD 10
                  && targetCode.CodeSystem.Equals("2.16.840.1.113883.6.3"))//ICD 10
                )
              return false;
          }
        }

        Code startCode = codeRange.startCode;
        Code endCode = codeRange.endCode;

        // The Equal checks run first so that a target on a boundary succeeds even though the
        // strict Greater and Less tests below reject it.
        if (equals)
        {
          if (startCode != null)
          {
            if (Code.codeInRange(CodeRange.Condition.Equal, startCode, targetCode))
              return true;
          }

          if (endCode != null)
          {
            if (Code.codeInRange(CodeRange.Condition.Equal, endCode, targetCode))
              return true;
          }
        }

        //Return false if the the case is that the two codes do not overlap and we can't count
        //  for just the start code in the range being in the range
        if (!startCodeCanBeRange
          && startCode != null
          && endCode!=null)
        { 
          //if smaller than startCode, not in range 
          if (!Code.codeInRange(CodeRange.Condition.Greater, startCode, targetCode))
            return false;
            
          //if larger than end code, not in range
          if (!Code.codeInRange(CodeRange.Condition.Less, endCode, targetCode))
            return false;
          //otherwise, in the range
          return true;
        }
        else if( startCodeCanBeRange 
          && startCode != null)//if is equal to the beginning of the range, true
        {
          //if smaller than startCode, not in range 
          if (!Code.codeInRange(CodeRange.Condition.Greater, startCode, targetCode))
            return false;

          //if larger than end code, not in range
          if ((endCode != null) && !Code.codeInRange(CodeRange.Condition.Less, endCode, targetCode))
            return false;
          //otherwise, in the range
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Compares one code against one range boundary, segment by segment. Greater, Less and Equal
    /// mean the target lies strictly after, strictly before or on rangeCode. Both codes are split
    /// into digit and non-digit segments by isNumericCode, so a code with no digit at all never
    /// matches here. Only Equal results are cached, on rangeCode, and they are keyed by the
    /// target's CodeStr alone.
    /// </summary>
    public static bool codeInRange(CodeRange.Condition condition, Code rangeCode, Code targetCode)
    {

      if ((rangeCode != null)
        && (targetCode != null)
        && !String.IsNullOrEmpty(rangeCode.CodeStr)
        && !String.IsNullOrEmpty(targetCode.CodeStr))
      {
        if (condition.Equals(CodeRange.Condition.Equal))
        {
          // The non-matching cache is read before the matching one. Each cache list has its own
          // lock, so lookups and the inserts at the end of this method do not interleave on the
          // same boundary.
          lock (rangeCode.EqualsNonMatchingCodeStrSortedList_lockObj)
          {
            if (ValneVo.SearchList_GetFirstMatching(targetCode.CodeStr, rangeCode.equalsNonMatchingCodeStrSortedList,
              NORMETOString.CompareNormal()) != null)
              return false;
          }

          lock (rangeCode.EqualsMatchingCodeStrSortedList_lockObj)
          {
            if (ValneVo.SearchList_GetFirstMatching(targetCode.CodeStr, rangeCode.equalsMatchingCodeStrSortedList,
              NORMETOString.CompareNormal()) != null)
              return true;
          }
        }

        // The alphanumeric form is computed once per code. The flag is set even when the result is
        // empty, so an empty result is also remembered and every later call returns false at the
        // check below.
        lock (rangeCode.Breakdown_lockObj)
        {
          if (!rangeCode.codeStrAlphaNumericSet)
          {
            rangeCode.codeStrAlphaNumeric =
              NORMETOString.getAlphaNumericStr(rangeCode.CodeStr, true, false, null);
            rangeCode.codeStrAlphaNumericSet = true;
          }
        }

        if (String.IsNullOrEmpty(rangeCode.codeStrAlphaNumeric))
          return false;

        lock (targetCode.Breakdown_lockObj)
        {
          if (!targetCode.codeStrAlphaNumericSet)
          {
            targetCode.codeStrAlphaNumeric =
              NORMETOString.getAlphaNumericStr(targetCode.CodeStr, true, false, null);
            targetCode.codeStrAlphaNumericSet = true;
          }
        }

        if (String.IsNullOrEmpty(targetCode.codeStrAlphaNumeric))
          return false;

        // isNumericCode writes isNumeric and stringSegColl on the code, so it runs under the same
        // lock as the alphanumeric step. codeStrAlphaNumeric was set just above, so the segments
        // built here come from the alphanumeric form. The exception is an earlier isNumericCode
        // call that already cached segments from the raw CodeStr.
        bool rangeCodeIsNumeric = false;
        lock (rangeCode.Breakdown_lockObj)
        {
          rangeCodeIsNumeric = Code.isNumericCode(rangeCode);
        }
        if (!rangeCodeIsNumeric)
          return false;

        bool targetCodeIsNumeric = false;
        lock (targetCode.Breakdown_lockObj)
        {
          targetCodeIsNumeric = Code.isNumericCode(targetCode);
        }
        if (!targetCodeIsNumeric)
          return false;

        StringSegmentCollection rangeColl = rangeCode.stringSegColl;
        StringSegmentCollection targetColl = targetCode.stringSegColl;

        bool otherTypeMatched = false;
        bool numberTypeMatched = false;
        bool atLeastOneMatch = false;

        bool? lastMatchedTypeWasNumber = null;

        bool? completeMatchResult = null;
        //Iterate through small
        for (int i = 0; i < rangeColl.stringSegList.Count; i++)
        {
          // The target ran out of segments first. Greater and Less then succeed exactly when some
          // earlier segment matched, and Equal always fails.
          if (i > targetColl.stringSegList.Count - 1)
          {
            if (!condition.Equals(CodeRange.Condition.Equal))
            {
              completeMatchResult = (atLeastOneMatch);
              break;
            }
            else
            {
              completeMatchResult = false;
              break;
            }
          }

          //Break if either code segment does not have a type
          if (rangeColl.stringSegList[i].type == null
            || targetColl.stringSegList[i].type == null)
          {
            completeMatchResult = false;
            break;
          }

          //If both code segments are of the same type, continue
          if (rangeColl.stringSegList[i].type.Value
            .Equals(targetColl.stringSegList[i].type.Value))
          {
            //If both code segments are "other" types, start from the left and walk the segment until
            //  we reach a point where the two segments are no longer equal

            if (rangeColl.stringSegList[i].type.Value
              .Equals(StringSegment.Type.Other))
            {
              // An exact, case-sensitive equal segment moves on. Otherwise the characters are
              // walked case-insensitively: letters compare by char value, non-letters must be
              // identical, and a letter facing a non-letter is no match. The walk stops at the end
              // of the shorter segment.
              string smallStr = rangeColl.stringSegList[i].segment;
              string bigStr = targetColl.stringSegList[i].segment;

              //If both segments are equivalent, continue forward
              //  BUT check to see if they were the last segment, and we are not at a terminus exception
              if ((smallStr).Equals(bigStr))
              {
                //If this is the last segment of both codes, the codes match
                if (((i == rangeColl.stringSegList.Count - 1))
                  && ((i == targetColl.stringSegList.Count - 1)))
                {
                  completeMatchResult = true;
                  break;
                }

                otherTypeMatched = true;

                atLeastOneMatch = true;
              }
              else //Else, i think they might come after each other
              {
                // These flags describe only the last character pair compared. "ab" against "bb"
                // sets nextLetterFollows on the first pair and clears it on the second, ending
                // with match true and nextLetterFollows false.
                bool match = false;
                bool nextLetterFollows = false;
                bool nextLetterPrecedes = false;

                char[] smallArray = smallStr.ToLower().ToCharArray();
                char[] bigArray = bigStr.ToLower().ToCharArray();

                //Iterate through the alpha prefix of each code
                //Continue only if the previous letters matched
                for (int j = 0; j < smallArray.Length; j++)
                {
                  if (j > bigArray.Length - 1)
                  {
                    break;
                  }

                  //If a section or both sections are of some type other than letter
                  if (!Char.IsLetter(smallArray[j])
                    && !Char.IsLetter(bigArray[j]))
                  {
                    //If not equal to one another, stop and return false
                    if (!smallArray[j].Equals(bigArray[j]) )
                    {
                      //If not equal, go no further
                      match = false;
                      nextLetterFollows = false;
                      nextLetterPrecedes = false;
                      break;
                    }
                      //The other choice is that they both match
                    else
                    {
                      //If so, then carry this forward until it fails
                      match = true;
                      nextLetterFollows = false;
                      nextLetterPrecedes = false;
                    }
                  }//If both characters are letters... they may or may not have followed each other in the alphabet
                  else if (Char.IsLetter(smallArray[j])
                    && Char.IsLetter(bigArray[j]))
                  {
                    //Return false if a later letter precedes an earlier letter
                    if (smallArray[j] > bigArray[j])
                    {
                      match = false;
                      nextLetterFollows = false;
                      nextLetterPrecedes = true;
                      break;
                    }
                    else if (smallArray[j] < bigArray[j])
                    {
                      //Set this to true until we see an instance where it does not match
                      match = true;
                      nextLetterFollows = true;
                      nextLetterPrecedes = false;
                    }
                    else if (smallArray[j] == bigArray[j])
                    {
                      //If so, then carry this forward until it fails
                      match = true;
                      nextLetterFollows = false;
                      nextLetterPrecedes = false;
                    }
                  }
                  else //One is a letter, and one is not a letter
                  {
                    match = false;
                    break;
                  }
                }

                // Under Greater, a later letter in the target decides the result only in the range
                // code's final segment. In an earlier segment it ends the comparison with no match
                // instead of carrying on.
                if (condition.Equals(CodeRange.Condition.Greater))
                {
                  //If nextLetterFollows and the two letters matched AND THIS IS THE LAST CHARACTER
                  //  in the smaller code, this code falls exactly in the range -
                  //    anything less than this side is NOT in range.
                  //  Anything equal falls on the range. 
                  if (match
                      && nextLetterFollows)
                  {
                    //This IS the last character in the code... otherwise this code would be wrong, and
                    //  would never used in coding
                    if (!(i == rangeColl.stringSegList.Count - 1))
                    {
                      completeMatchResult = false;
                      break;
                    }

                    completeMatchResult = true;
                    break;
                  }
                }
                else if (condition.Equals(CodeRange.Condition.Less))
                {
                  if (match
                      && nextLetterPrecedes)
                  {
                    //This IS the last character in the code... otherwise this code would be wrong, and
                    //  would never used in coding
                    if (!(i == rangeColl.stringSegList.Count - 1))
                    {
                      completeMatchResult = false;
                      break;
                    }

                    completeMatchResult = true;
                    break;
                  }
                }
                else if (condition.Equals(CodeRange.Condition.Equal))
                {
                  if (match)
                  {
                    //This IS the last character in the code... otherwise this code would be wrong, and
                    //  would never used in coding
                    if (!(i == rangeColl.stringSegList.Count - 1))
                    {
                      completeMatchResult = false;
                      break;
                    }

                    completeMatchResult = true;
                    break;
                  }
                }

                // Reaching here with match true means every compared character agreed apart from
                // case, for example "A" against "a", and the walk continues. Any other outcome
                // ends with no match.
                if(match)
                {
                  otherTypeMatched = true;
                  atLeastOneMatch = true;
                }
                else 
                {
                  completeMatchResult = false;
                  break;
                }
              }

              lastMatchedTypeWasNumber = false;
            }
              //If both code segments are "number" types, start from the left and walk the segment until
              //  we reach a point where the two segments are no longer equal
            else if (rangeColl.stringSegList[i].type.Value
              .Equals(StringSegment.Type.Number))
            {
              string smallStr = rangeColl.stringSegList[i].segment;
              string bigStr = targetColl.stringSegList[i].segment;

              // Digit runs are right-padded with zeros to the same length before parsing, so they
              // compare like fractional digits. "5" against "45" becomes 50 against 45, and "01"
              // against "1" becomes 01 against 10. A run that fails Decimal.TryParse ends the
              // comparison with no match.
              if (smallStr.Length > bigStr.Length)
              {
                do
                {
                  bigStr += "0";
                }
                while (smallStr.Length > bigStr.Length);
              }
              else if (bigStr.Length > smallStr.Length)
              {
                do
                {
                  smallStr += "0";
                }
                while (bigStr.Length > smallStr.Length);
              }

              decimal smallInt = 0;
              if (!Decimal.TryParse(smallStr, out smallInt))
              {
                completeMatchResult = false;
                break;
              }

              decimal bigInt= 0;
              if (!Decimal.TryParse(bigStr, out bigInt))
              {
                completeMatchResult = false;
                break;
              }

              // Greater and Less are strict. The first digit run that differs in the wanted
              // direction decides true at once, and one that differs the other way reaches the
              // unequal branch below and gives false.
              if (condition.Equals(CodeRange.Condition.Greater))
              {
                //If the big code is still bigger, return true
                if ((bigInt > smallInt))
                {
                  completeMatchResult = true;
                  break;
                }
              }
              else if (condition.Equals(CodeRange.Condition.Less))
              {
                //If the big code is still smaller, return true
                if ((bigInt < smallInt))
                {
                  completeMatchResult = true;
                  break;
                }
              }
              else if (condition.Equals(CodeRange.Condition.Equal))
              {
                //If this is the last segment and both numbers are equal, the codes match
                if (i == rangeColl.stringSegList.Count - 1
                  && bigInt == smallInt)
                {
                  completeMatchResult = true;
                  break;
                }
                //Otherwise carry it forward
              }

              //If these two codes are the same at this level, increment and on
              if ((bigInt == smallInt))
              {
                //If this is the last character in a code, the large code COULD be in the range
                //  if the previous characters were a match
                //Otherwise just continue
                if ((i == rangeColl.stringSegList.Count - 1))
                {
                  completeMatchResult = false;
                  break;
                }

                numberTypeMatched = true;
                atLeastOneMatch = true;
              }
              else //Otherwise, this is not in the range and we can return false
              {
                completeMatchResult = false;
                break;
              }

              lastMatchedTypeWasNumber = true;
            }
          }
          else
          {
            //If no match, go no further
            if (!atLeastOneMatch)
            {
              // Segments of different types are skipped once an earlier segment has matched.
              // Before any match, they end the comparison.
              completeMatchResult = false;
              break;
            }
          }
        }
        
        // The loop ended without a decision. The result is true only when a segment of the type
        // last compared was matched.
        if (completeMatchResult == null)
        {
          if (lastMatchedTypeWasNumber != null)
          {
            if (lastMatchedTypeWasNumber.Value)
            {
              if (numberTypeMatched && atLeastOneMatch)
                completeMatchResult = true;
            }
            else
            {
              if (atLeastOneMatch && otherTypeMatched)
                completeMatchResult = true;
            }
          }
        }

        //Save a record
        if ((completeMatchResult == null)
          || (!completeMatchResult.Value))
        {
          // Only Equal outcomes are cached, and an undecided result is recorded as non-matching
          // too. Greater and Less are recomputed on every call.
          if (condition.Equals(CodeRange.Condition.Equal))
          {
            lock (rangeCode.EqualsNonMatchingCodeStrSortedList_lockObj)
            {
              ValneVo.InsertIntoSortedList(ref rangeCode.equalsNonMatchingCodeStrSortedList,
                targetCode.CodeStr, NORMETOString.CompareNormal());
            }
          }
          return false;
        }
        else
        { 
          if (condition.Equals(CodeRange.Condition.Equal))
          {
            lock (rangeCode.EqualsMatchingCodeStrSortedList_lockObj)
            {
              ValneVo.InsertIntoSortedList(ref rangeCode.equalsMatchingCodeStrSortedList,
                targetCode.CodeStr, NORMETOString.CompareNormal());
            }
          }
          return completeMatchResult.Value;
        }
      }

      return false;
    }

    /// <summary>
    /// Returns null, not an empty collection, when the input is null or holds no codes. Codes
    /// without any digit are skipped. equals is false and startCodeCanBeRange keeps its default, so
    /// the range needs an endCode and both boundaries are excluded. isNumericCode runs before
    /// codeInRange here, so segments are cached from the raw CodeStr.
    /// </summary>
    public static CodeCollection getCodesInRange(CodeRange codeRange, CodeCollection codeColl)
    {
      if (codeColl == null)
        return null;

      if (codeColl.codeList == null)
        return null;

      if (codeColl.codeList.Count < 1)
        return null;

      CodeCollection matchingCodeColl = new CodeCollection();

      foreach (Code code in codeColl.codeList)
      {
        //this function is optimized to use a smaller code as the first
        //  parameter... we don't need to do a check for the return value
        bool isNumericCode = Code.isNumericCode(code);
        if (isNumericCode)
        {
          bool inRange = Code.codeInRange(codeRange, code, false);

          if (inRange)
            matchingCodeColl.codeList.Add(code);
        }
      }
      return matchingCodeColl;
    }
    #endregion

    #region Conversion Methods

    /// <summary>
    /// Tries CodeSystem first, then codeSystemName when CodeSystem gave no match. If neither
    /// matches, the unrecognized codeSystemName is returned, or CodeSystem when there is no name.
    /// </summary>
    public string getCodeSystem()
    {
      string retStr = null;
      bool match = false;

      if (!String.IsNullOrEmpty(codeSystem))
        retStr = Code.getCodeSystemForCodeSystemName(codeSystem, out match);
      if (!match)//if not match and there is another option
        if(!String.IsNullOrEmpty(codeSystemName))
          retStr = Code.getCodeSystemForCodeSystemName(codeSystemName, out match);

      return NORMETOString.convertWhereEmptyIsNull(retStr);
    }

    /// <summary>
    /// A value with four or more dots is taken as an identifier and returned unchanged;
    /// "2.16.840.1.113883.6.96" has seven. Other values are matched by case-insensitive substring
    /// in the order below, and the first hit wins. For example, any name containing "LNC" maps to
    /// LOINC before "NCI" is tried. NDF-RT needs both "NDF" and "RT". Unrecognized values come back
    /// unchanged with match false.
    /// </summary>
    public static string getCodeSystemForCodeSystemName(string codeSystemName, out bool match)
    {
      match = true;
      if (String.IsNullOrEmpty(codeSystemName))
      {
        match = false;
        return null;
      }

      List<int> indexOfList = NORMETOString.AllIndexesOf(codeSystemName, ".");
      int count = ValneVo.getCount(indexOfList);
      if (count >= 4) //it is already valid
      {
        return codeSystemName;
      }
      else if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(
        codeSystemName, "SNOMED", 
        CompareOptions.IgnoreCase) >= 0)
        return "2.16.840.1.113883.6.96";
      else if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(
        codeSystemName, "RxNorm", 
        CompareOptions.IgnoreCase) >= 0)
        return "2.16.840.1.113883.6.88";
      else if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(
        codeSystemName, "LOINC", 
        CompareOptions.IgnoreCase) >= 0
        || CultureInfo.InvariantCulture.CompareInfo.IndexOf(
        codeSystemName, "LNC", 
        CompareOptions.IgnoreCase) >= 0)
        return "2.16.840.1.113883.6.1";
      else if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(
        codeSystemName, "UCUM", 
        CompareOptions.IgnoreCase) >= 0)
        return "2.16.840.1.113883.6.8";
      else if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(
        codeSystemName, "NCI", 
        CompareOptions.IgnoreCase) >= 0)
        return "2.16.840.1.113883.3.26.1.2";
      else if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(
        codeSystemName, "CPT", 
        CompareOptions.IgnoreCase) >= 0)
        return "2.16.840.1.113883.6.12";
      else if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(
        codeSystemName, "NDF", 
        CompareOptions.IgnoreCase) >= 0
        && CultureInfo.InvariantCulture.CompareInfo.IndexOf(
        codeSystemName, "RT", 
        CompareOptions.IgnoreCase) >= 0)
        return "2.16.840.1.113883.6.209";
      else if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(
        codeSystemName, "ICD-10", 
        CompareOptions.IgnoreCase) >= 0)
        return "2.16.840.1.113883.6.90";
      else
      {
        match = false;
        return codeSystemName;
      }
    }

    /// <summary>
    /// Looks up codeSystemName as an identifier first, so a stored name such as "LOINC" is not
    /// recognized here and falls through to CodeSystem. If neither matches, the CodeSystem value is
    /// returned, or codeSystemName when CodeSystem is empty.
    /// </summary>
    public string getCodeSystemName()
    {
      string retStr = null;
      bool match = false;

      if (!String.IsNullOrEmpty(codeSystemName))
        retStr = Code.getCodeSystemNameForCodeSystem(codeSystemName, out match);
      if (!match)//if not match and there is another option
        if (!String.IsNullOrEmpty(codeSystem))
          retStr = Code.getCodeSystemNameForCodeSystem(codeSystem, out match);

      return NORMETOString.convertWhereEmptyIsNull(retStr);
    }

    /// <summary>
    /// Exact, case-sensitive lookup. Several identifiers map to one name, while
    /// getCodeSystemForCodeSystemName returns a single identifier per name. Empty input is returned
    /// as given with match false.
    /// </summary>
    public static string getCodeSystemNameForCodeSystem(string codeSystemOid, out bool match)
    {
      match = true;
      if (String.IsNullOrEmpty(codeSystemOid))
      {
        match = false;
        return codeSystemOid;
      }

      switch (codeSystemOid)
      {
        //Code System Code
        case "2.16.840.1.113883.6.96":
          return "SNOMED CT";
        case "2.16.840.1.113883.6.88":
          return "RxNorm";
        case "2.16.840.1.113883.6.1":
          return "LOINC";
        case "2.16.840.1.113883.6.8":
          return "UCUM";
        case "2.16.840.1.113883.3.26.1.2":
          return "NCI";
        case "2.16.840.1.113883.6.12":
          return "CPT";
        case "2.16.840.1.113883.6.285":
          return "HCPCS";
        case "2.16.840.1.113883.6.209":
          return "NDF-RT";
        case "2.16.840.1.113883.4.9":
          return "UNII";
        case "2.16.840.1.113883.6.69":
          return "NDC";
        case "2.16.840.1.113883.12.292":
          return "CVX";
        case "1.0.3166.1.2.2":
          return "ISO 2";
        case "2.16.840.1.113883.6.301.5":
          return "NUBC";
        case "2.16.840.1.113883.6.256":
          return "RadLex";
        case "2.16.840.1.113883.6.3": //ICD 10
        case "2.16.840.1.113883.6.90": //ICD 10
        case "1.2.276.0.76.5.409": //ICD 10
        case "2.16.840.1.113883.6.3.2": //ICD 10 - https://www.hl7.org/implement/standards/product_brief.cfm?product_id=407
          return "ICD-10";
        case "2.16.840.1.113883.6.4": //ICD 10 - PCS
          return "ICD-10 PCS";
        case "2.16.840.1.113883.6.42": //ICD 9
        case "2.16.840.1.113883.6.2": //ICD 9
        case "2.16.840.1.113883.6.103": //ICD 9
        case "2.16.840.1.113883.6.104": //ICD 9
          return "ICD-9";
        case "2.16.840.1.113883.2.4.4.31.1":
        case "2.16.840.1.113883.6.139":
          return "ICPC";
        case "2.16.840.1.113883.6.254":
          return "ICF";
        case "2.16.840.1.113883.6.24":
          return "ISO 11073-10101";
        case "1.2.840.10008.2.16.4":
          return "DICOM";
      }

      match = false;
      return codeSystemOid;
    }
    #endregion

    #region Data Table

    /// <summary>
    /// Reads columns by position: 0 code, 1 description, 2 codeClass, 3 code system. DBNull becomes
    /// an empty string. A row that throws a SystemException, for example one with fewer than four
    /// columns, is still added with the fields set before the failure. Returns null, not an empty
    /// list, when EvvoNixTable.NotNullOrEmpty fails.
    /// </summary>
    public static List<Code> ConvertDataTableToCodes(System.Data.DataTable dt)
    {
      if(!EvvoNixTable.NotNullOrEmpty(dt))
        return null;

      List<Code> codeList = new List<Code>();
      
      foreach(DataRow row in dt.Rows)
      {
        Code code = new Code();
        try
        {
          code.CodeStr = row[0] != DBNull.Value ? row[0].ToString() : String.Empty;
          code.Description = row[1] != DBNull.Value ? row[1].ToString() : String.Empty;
          code.codeClass = row[2] != DBNull.Value ? row[2].ToString() : String.Empty;
          code.CodeSystem = row[3] != DBNull.Value ? row[3].ToString() : String.Empty;
        }
        catch (SystemException)
        { }
        codeList.Add(code);
      }
      return codeList;
    }

    /// <summary>
    /// Same as above but reads by column name. A SystemException still keeps the partly filled code
    /// in the list.
    /// </summary>
    public static List<Code> ConvertDataTableToCodes2(System.Data.DataTable dt)
    {
      if (!EvvoNixTable.NotNullOrEmpty(dt))
        return null;

      List<Code> codeList = new List<Code>();

      foreach (DataRow row in dt.Rows)
      {
        Code code = new Code();
        try
        {
          code.CodeStr = EvvoNixRow.getStringValueForColumn(row, "code");
          code.Description = EvvoNixRow.getStringValueForColumn(row, "description");
          code.codeSystem = EvvoNixRow.getStringValueForColumn(row, "codeSystem");
          code.codeSystemName = EvvoNixRow.getStringValueForColumn(row, "codeSystemName");
          code.codeSystemVersion = EvvoNixRow.getStringValueForColumn(row, "codeSystemVersion");
          code.valueSet = EvvoNixRow.getStringValueForColumn(row, "valueSet");
        }
        catch (SystemException)
        { }
        codeList.Add(code);
      }
      return codeList;
    }

    public static DataTable ConvertCodesToDataTable(List<Code> codeList)
    {
      return ConvertCodesToDataTable(codeList, true);
    }

    /// <summary>
    /// The primary key is CodeID with useId, and Code without it, so two rows with the same key
    /// make Rows.Add throw ConstraintException. Without useId, codes with an empty code string are
    /// skipped.
    /// </summary>
    public static DataTable ConvertCodesToDataTable(List<Code> codeList, bool useId)
    {
      DataTable dataTableGen = new DataTable("Codes");
      DataColumn dataColumnCodeID = null;
      if (useId)
        dataColumnCodeID = new DataColumn("CodeID", typeof(string));
      DataColumn dataColumnCodeObj = new DataColumn("CodeObj", typeof(Code));
      DataColumn dataColumnCode = new DataColumn("Code", typeof(string));
      DataColumn dataColumnCodeDesc = new DataColumn("CodeDescription", typeof(string));
      DataColumn dataColumnCodeSystem = new DataColumn("CodeSystem", typeof(string));
      DataColumn dataColumnCodeSystemName = new DataColumn("CodeSystemName", typeof(string));
      DataColumn dataColumnDisplay = new DataColumn("Display", typeof(string));

      if (useId)
        dataTableGen.Columns.Add(dataColumnCodeID);
      dataTableGen.Columns.Add(dataColumnCodeObj);
      dataTableGen.Columns.Add(dataColumnCode);
      dataTableGen.Columns.Add(dataColumnCodeDesc);
      dataTableGen.Columns.Add(dataColumnCodeSystem);
      dataTableGen.Columns.Add(dataColumnCodeSystemName);
      dataTableGen.Columns.Add(dataColumnDisplay);

      DataColumn pkCol = null;
      if (useId)
        pkCol = dataColumnCodeID;
      else
        pkCol = dataColumnCode;

      DataColumn[] pkArr =
      {
        pkCol
      };
      dataTableGen.PrimaryKey = pkArr;

      if (ValneVo.NotNullOrEmpty(codeList))
      {
        foreach (Code code in codeList)
        {

          if (!useId && String.IsNullOrEmpty(code.codeStr))
          { /*Don't add this code.  Where is the searchable, display string.*/}
          else
          {
            bool added = false;

            // With useId, a code that shares code, description and system with another code in the
            // list (the count includes itself) gets a Code cell such as "ID: 7 - 123" for id "7"
            // and code "123". This keeps the duplicates apart in the display.
            if (!String.IsNullOrEmpty(code.CodeStr))
            {
              bool first = true;
              List<Code> matchingCodeList = ValneVo.SearchList_GetAllMatching(code, codeList,
              Code.CompareCodeAndDescAndSystem(), ref first);

              if (matchingCodeList != null)
              {
                if (matchingCodeList.Count > 1)
                {
                  added = true;
                }
              }
            }

            DataRow dataRow = dataTableGen.NewRow();

            if(useId)
              dataRow[ "CodeID" ] = code.id;
            dataRow[ "CodeObj" ] = code;
            if (String.IsNullOrEmpty(code.CodeStr) && useId)
              dataRow[ "Code" ] = "ID: " + code.id;
            else
            {
              if (added && useId)
                dataRow[ "Code" ] = "ID: " + code.id + " - " + code.CodeStr;
              else
                dataRow[ "Code" ] = code.CodeStr;
            }
            dataRow[ "CodeDescription" ] = code.Description;
            dataRow[ "CodeSystem" ] = code.CodeSystem;
            dataRow[ "CodeSystemName" ] = code.codeSystemName;

            // Unlike DisplayCodeAndDescription, the separator follows any non-empty code, so "123"
            // without a description gives "123 : ".
            StringBuilder combinedTextStrBuilder = new StringBuilder();
            if(!String.IsNullOrEmpty(code.CodeStr))
            {
              combinedTextStrBuilder.Append(code.CodeStr);
              combinedTextStrBuilder.Append(" : ");
            }
            if (!String.IsNullOrEmpty(code.Description))
              combinedTextStrBuilder.Append(code.Description);
            dataRow[ "Display" ] = combinedTextStrBuilder.ToString();

            dataTableGen.Rows.Add(dataRow);
          }
        }
      }
      // The "None" row is inserted after all others at index 0 so it appears first, and it is
      // added even when codeList is null or empty. Its key, "-1" with useId or "None" without,
      // must not appear on any listed code, or InsertAt throws ConstraintException.
      DataRow clearDataRow = dataTableGen.NewRow();

      if (useId)
        clearDataRow[ "CodeID" ] = "-1";
      // This is the (id, code, description) overload.
      clearDataRow[ "CodeObj" ] = new Code("-1", "None", "None");
      clearDataRow[ "Code" ] = "None";
      clearDataRow[ "CodeDescription" ] = "None";
      dataTableGen.Rows.InsertAt(clearDataRow, 0);

      return dataTableGen;
    }
    #endregion

  }
}
