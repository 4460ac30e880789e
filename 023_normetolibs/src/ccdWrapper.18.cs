/*
 * Builds the diagnosis part of a clinical document entry: an event-mood act that wraps one coded
 * observation, overriding the 2019 section's versions of both methods. The act method validates
 * its input, builds the act shell and asks the observation method for its single child, dropping
 * the whole act if none comes back. The file also defines Reference, a copyable record of a table
 * row or column index, a name and an optional link index, with list lookups, and the entryStatus
 * values passed to createStatusCode.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace normeto.libs {
  public partial class ccdWrapper : Wrapper {



    public partial class patientDataSection_AOAMORE_2020 : patientDataSection_AOAMORE_2019 {
      #region "Diagnosis"

      /// <summary>
      /// Returns a REFR relationship whose act nests the observation as its only entryRelationship,
      /// or null when validation fails.
      /// </summary>
      protected override CCD_SDTC.POCD_MT000040EntryRelationship diagnosis_sub_act(CQM.DataWrapper dataWrap) {
        #region Validation
        // A usable record needs a non-empty code string and a start date; the end date may be
        // missing.
        if (!(dataWrap != null && dataWrap.Code != null && !String.IsNullOrEmpty(dataWrap.Code.CodeStr)) || !dataWrap.startDate.HasValue)
          return null;
        #endregion
        CCD_SDTC.POCD_MT000040EntryRelationship retVal = new CCD_SDTC.POCD_MT000040EntryRelationship();
        retVal.typeCode = CCD_SDTC.x_ActRelationshipEntryRelationship.REFR;
        CCD_SDTC.POCD_MT000040Act act = new CCD_SDTC.POCD_MT000040Act();
        retVal.Item = act;
        act.classCode = CCD_SDTC.x_ActClassDocumentEntryAct.ACT;
        act.moodCode = CCD_SDTC.x_DocumentActMood.EVN;

        act.templateId = ValneVo.ToArray(diagnosis_sub_act_templateId());

        act.code = createCode("29308-4", "2.16.840.1.113883.6.1", codeSystemName: "LOINC", displayName: "Diagnosis");
        CCD_SDTC.POCD_MT000040EntryRelationship obs = diagnosis_sub_observation(dataWrap);
        // With no observation the act would be empty, so null is returned and nothing is emitted.
        if (obs == null)
          return null;
        act.entryRelationship = new CCD_SDTC.POCD_MT000040EntryRelationship[] { obs };
        return retVal;
      }

      /// <summary>
      /// Returns a SUBJ relationship carrying the observation; it checks the same conditions as the
      /// act, so it also works when called on its own.
      /// </summary>
      protected override CCD_SDTC.POCD_MT000040EntryRelationship diagnosis_sub_observation(CQM.DataWrapper dataWrap) {
        #region Validation
        if (!(dataWrap != null && dataWrap.Code != null && !String.IsNullOrEmpty(dataWrap.Code.CodeStr)) || !dataWrap.startDate.HasValue)
          return null;
        #endregion
        CCD_SDTC.POCD_MT000040EntryRelationship retVal = new CCD_SDTC.POCD_MT000040EntryRelationship();
        retVal.typeCode = CCD_SDTC.x_ActRelationshipEntryRelationship.SUBJ;
        CCD_SDTC.POCD_MT000040Observation obs = new CCD_SDTC.POCD_MT000040Observation();
        retVal.Item = obs;
        obs.classCode = "OBS";

        obs.moodCode = CCD_SDTC.x_ActMoodDocumentObservation.EVN;
        obs.templateId = ValneVo.ToArray(diagnosis_sub_observation_templateId());

        obs.id = new CCD_SDTC.II[] { createIdForDataWrapGuid(dataWrap) };
        obs.code = createCode("29308-4", "2.16.840.1.113883.6.1");
        // The second code is attached as a translation of the primary code rather than replacing
        // it.
        obs.code.translation = new CCD_SDTC.CD[] { createCode("282291009", codeSystem: "2.16.840.1.113883.6.96") };
        obs.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true);
        obs.statusCode = createStatusCode(entryStatus.Completed);
        // The observed value is the wrapper's own code.
        obs.value = new CCD_SDTC.ANY[] { createCodeD(dataWrap.Code) };

        return retVal;
      }
      #endregion

    }
    [Serializable]
    public class Reference : ICloneable {
      public Int32? tableRowOrColumnIndex;
      public string name;
      public Int32? linkIndex;

      public Reference() { }
      public Reference(int columnIndex, string name)
        : this(columnIndex, name, default(int?)) { }


      public Reference(int tableRowOrColumnIndex, string name, int? linkIndex) {
        this.tableRowOrColumnIndex = tableRowOrColumnIndex;
        this.name = name;
        this.linkIndex = linkIndex;
      }
      /// <summary>
      /// A shallow copy is enough here, since every field is a nullable int or an immutable string.
      /// </summary>
      public Object Clone() {
        return this.MemberwiseClone();
      }
      /// <summary>
      /// Returns the first entry whose index matches, skipping entries without one; for entries
      /// with indexes 2 and 5, asking for 5 returns the second, and asking for 3 returns null.
      /// </summary>
      public static Reference ReferenceForColumnIndex(List<Reference> referenceList, int tableRowOrColumnIndex) {
        if (!ValneVo.NotNullOrEmpty(referenceList) || tableRowOrColumnIndex < 0)
          return null;
        foreach (Reference reference in referenceList)
          if (reference.tableRowOrColumnIndex.HasValue && reference.tableRowOrColumnIndex.Equals(tableRowOrColumnIndex))
            return reference;
        return null;
      }
      /// <summary>
      /// Overwrites linkIndex on every entry; a negative index leaves the list unchanged.
      /// </summary>
      public static void SetIndexForAll(List<Reference> referenceList, int linkIndex) {
        if (!ValneVo.NotNullOrEmpty(referenceList) || linkIndex < 0)
          return;
        foreach (Reference reference in referenceList)
          reference.linkIndex = linkIndex;
      }
      /// <summary>
      /// Unlike the other lookups, a negative index is not rejected; it simply finds no match
      /// unless an entry holds that value.
      /// </summary>
      public static Reference GetForLinkIndex(List<Reference> referenceList, int linkIndex) {
        if (!ValneVo.NotNullOrEmpty(referenceList))
          return null;
        foreach (Reference reference in referenceList)
          if (reference.linkIndex.HasValue && reference.linkIndex.Value.Equals(linkIndex))
            return reference;
        return null;
      }
    }


    #region"Data Wrappers"

    public enum entryStatus { Active, Suspended, Aborted, Completed, Canceled };
    #endregion
  }
}
