/*
 * Holds the settings of one CQM report run for XML serialization: the standard, the version, the
 * submission type and the list of measure types. It uses public fields, has no Equals or Clone,
 * and keeps whatever it is given.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using normeto.opti.utilities;
using VelteRix;

using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.Analytics
{
    [Serializable]
    [XmlType("CqmRepRunData")]
    [XmlRoot("CqmRepRunData")]
    public class CQM_Report_Run_Data
    {
        [XmlElement(ElementName = "stand")]
        public CqmStandard cqmStandard;
        [XmlElement(ElementName = "vers")]
        public CqmVersion cqmVersion;
        [XmlElement(ElementName = "subT")]
        public ClinicalQualityMeasureMips.SubmissionType submissionType;
        /// <summary>
        /// Left null by the parameterless constructor. The other constructor keeps the list
        /// reference it is given.
        /// </summary>
        [XmlArray("mtList")]
        [XmlArrayItem("mt")]
        public List<ClinicalQualityMeasureType> measureTypeList;

        public CQM_Report_Run_Data()
        {
        }

        public CQM_Report_Run_Data(CqmStandard cqmStandard, CqmVersion cqmVersion, ClinicalQualityMeasureMips.SubmissionType submissionType, List<ClinicalQualityMeasureType> measureTypeList)
        {
            this.cqmStandard = cqmStandard;
            this.cqmVersion = cqmVersion;
            this.submissionType = submissionType;
            this.measureTypeList = measureTypeList;
        }
    }
}
