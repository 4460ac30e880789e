/*
 * Extends the nested EntryWrapper of patientDataSection with a method that turns its measure
 * settings into display text. It also defines RowData, a plain holder for one printed row.
 * getMeasureString reads the parent collection's standard and measure type, the wrapper's
 * measureSettingsList, and its dataWrap entry type. It emits one segment per measure setting. Only
 * eCQM collections produce text; every other standard gets null.
 */
using System;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using normeto.libs.CQM;
using CCD_SDTC;
using System.Xml.Serialization;

namespace normeto.libs
{
    public partial class ccdWrapper
    {
        public abstract partial class patientDataSection : ccdSection
        {
            #region EntryWrapper

            public partial class EntryWrapper
            {
                #region Fun

                /// <summary>
                /// Throws a plain Exception when there is no parent collection. Inside the eCQM
                /// branch it also throws when the collection has no measure type or when
                /// ValneVo.NotNullOrEmpty rejects the settings list. Callers must set all three up
                /// first.
                /// </summary>
                public string getMeasureString()
                {
                    if (parentEntryWrapColl == null)
                        throw new Exception();
                    if (parentEntryWrapColl.standard.Equals(EnumTypes_CQM.CqmStandard._ECQM))
                    {
                        if (!parentEntryWrapColl.measureType.HasValue || !ValneVo.NotNullOrEmpty(measureSettingsList))
                            throw new Exception();
                        StringBuilder s_Meas = new StringBuilder();
                        // Each setting produces, in order: the measure code, an optional version,
                        // an optional PQRS label, a colon and the title. For example, a PQRS
                        // collection with Cqm131, version 7 and an EncounterPerformed entry gives
                        // "CMS131v7  (PQRS #117 NQF #0055): Diabetes: Eye Exam".
                        for (int i = 0; i < ValneVo.getCount(measureSettingsList); i++)
                        {
                            var measSpec = measureSettingsList[i];
                            // A measure outside the nine listed appends no code here and no title
                            // below. Its segment then reduces to the optional version followed by
                            // ": ".
                            if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm68))
                                s_Meas.Append("CMS68");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm131))
                                s_Meas.Append("CMS131");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm142))
                                s_Meas.Append("CMS142");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm143))
                                s_Meas.Append("CMS143");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm50))
                                s_Meas.Append("CMS50");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm167))
                                s_Meas.Append("CMS167");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm138))
                                s_Meas.Append("CMS138");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm165))
                                s_Meas.Append("CMS165");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm122))
                                s_Meas.Append("CMS122");
                            // The version goes straight after the code with a v prefix; for
                            // example, Cqm68 with version 5 gives CMS68v5.
                            if (measSpec.version.HasValue)
                                s_Meas.Append("v").Append(measSpec.version.Value);
                            // PQRS labels are added only for PQRS collections and only for four
                            // measures, each depending on the entry type. Because .Value is read,
                            // dataWrap and its entryType must be set whenever this branch runs.
                            if (parentEntryWrapColl.measureType.Value.Equals(EnumTypes_CQM.MeasureType.PQRS))
                            {
                                string pqrsMeasure = null;
                                if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm68))
                                {
                                    if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed) || dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed))
                                        pqrsMeasure = "(PQRS #130 NQF #0419)";
                                }
                                else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm131))
                                {
                                    if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed) || dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyPerformed))
                                        pqrsMeasure = "(PQRS #117 NQF #0055)";
                                    else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.Diagnosis))
                                        pqrsMeasure = "(PQRS #130 NQF#0419)";
                                }
                                else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm142))
                                {
                                    if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed) || dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.Diagnosis) || dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed) || dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.CommunicationFromProviderToProvider))
                                        pqrsMeasure = "(PQRS #19 NQF#0089)";
                                }
                                else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm143))
                                {
                                    if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed) || dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.Diagnosis) || dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed))
                                        pqrsMeasure = "(PQRS #12 NQF #0086)";
                                }
                                // When no label matched, pqrsMeasure stays null and nothing is
                                // appended, not even the two spaces.
                                if (!String.IsNullOrEmpty(pqrsMeasure))
                                    s_Meas.Append("  ").Append(pqrsMeasure);
                            }
                            // The colon is written even when no title follows it.
                            s_Meas.Append(": ");
                            if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm68))
                                s_Meas.Append("Documentation of Current Medications in the Medical Record");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm131))
                                s_Meas.Append("Diabetes: Eye Exam");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm142))
                                s_Meas.Append("Diabetic Retinopathy: Communication with the Physician Managing Ongoing Diabetes");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm143))
                                s_Meas.Append("Primary Open-Angle Glaucoma (POAG): Optic Nerve Evaluation");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm50))
                                s_Meas.Append("Closing the Referral Loop: Receipt of Specialist Report");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm167))
                                s_Meas.Append("Diabetic Retinopathy: Documentation of Presence or Absence of Macular Edema and Level of Severity of Retinopathy");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm138))
                                s_Meas.Append("Preventive Care and Screening: Tobacco Use: Screening and Cessation Intervention");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm165))
                                s_Meas.Append("Controlling High Blood Pressure");
                            else if (measSpec.measure.Value.Equals(EnumTypes_CQM.ClinicalQualityMeasureType.Cqm122))
                                s_Meas.Append("Diabetes: Hemoglobin A1c Poor Control");
                            // Writes an HTML break tag plus a newline between settings but not
                            // after the last one. With three settings, separators follow only the
                            // first and second; a single setting gets none.
                            if (i != ValneVo.getCount(measureSettingsList) - 1 &&
                                 ValneVo.getCount(measureSettingsList) > 1
                                )
                                s_Meas.Append("<br />").Append(Environment.NewLine);
                        }
                        return s_Meas.ToString();
                    }
                    // Reached for every standard other than _ECQM, including AOAMORE.
                    return null;
                }
                #endregion
            }
            #endregion

            #region RowData

            /// <summary>
            /// Plain data carrier with public fields and no behaviour; either date may be null.
            /// </summary>
            public class RowData
            {
                #region Data
                public Nullable<DateTime> startDate;
                public Nullable<DateTime> endDate;
                public string dataElement;
                public string value;
                public string valueSet;
                public string measures;
                #endregion
            }
            #endregion
        }
    }
}
