/*
 * Builds the 2019 AOA MORE patient data section on top of the 2018 one, updating template
 * identifier dates and changing how entry codes and authors are filled. The base generation code
 * calls these overrides while building each entry. entry_code chooses either the real code or a
 * null flavor. entry_author and communicationFromProviderToProvider_author each attach one author
 * whose time comes from the data wrapper's start date. The TemplateId methods supply the
 * identifier lists. The author template list is a separate virtual method, so a subclass can
 * change it without rewriting entry_author.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using normeto.opti.utilities;
using normeto.libs.CQM;
using CCD_SDTC;

using System.Windows.Forms;

namespace normeto.libs
{
    public partial class ccdWrapper
    {
        public partial class patientDataSection_AOAMORE_2019 : patientDataSection_AOAMORE_2018
        {
            #region Constructor

            public patientDataSection_AOAMORE_2019()
                : base()
            {
                // These assignments replace the collections that the chain of base constructors
                // has already assigned.
                eCqmDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard._ECQM, EnumTypes_CQM.MeasureType.CMS);
                cqmDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard._ECQM, EnumTypes_CQM.MeasureType.PQRS);
                aoaRegistryDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard.AOAMORE);
            }
            public patientDataSection_AOAMORE_2019(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            { }
            #endregion
            #region Fun

            #region Generation

            #region Necessities for Printing

            protected override void generateSectionHeader()
            {
                List<II> templateIds = new List<II>();
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.17.2.4"));
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.24.2.1", null, "2017-08-01"));
                section.templateId = templateIds.ToArray();
            }
            #endregion Necessities for Printing

            /// <summary>
            /// Three cases are checked in order. A wrapper with a code yields that code. A wrapper
            /// with no code but marked as a negation yields a CD with null flavor NA and the
            /// wrapper's negation value set. Anything else, including a null wrapper, yields null
            /// flavor NI.
            /// </summary>
            protected override void entry_code(DataWrapper dataWrap, ref CD code)
            {
                if (dataWrap != null && dataWrap.Code != null)
                    code = createCodeD(dataWrap.Code);
                else if (dataWrap != null && dataWrap.negation)
                {
                    code = new CD();
                    code.nullFlavor = "NA";
                    code.valueSet = dataWrap.negationValueSet;
                }
                else
                {
                    code = new CD();
                    code.nullFlavor = "NI";
                }
                // Translations are attempted only when a wrapper exists. They go through
                // setCodeDTranslation, which the 2017 ancestor overrides to return at once.
                if (dataWrap != null)
                    setCodeDTranslation(ref code, dataWrap.translationCodeList);
            }

            /// <summary>
            /// Virtual and kept apart from entry_author, so a subclass can swap the author template
            /// list alone.
            /// </summary>
            protected virtual List<II> entry_author_templateId()
            {
                var templateId = new List<II>();
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.22.4.155", null, "2017-08-01"));
                return templateId;
            }

            /// <summary>
            /// Appends one author to the caller's list on each call. It reads dataWrap.startDate
            /// for the time, so dataWrap must not be null here.
            /// </summary>
            protected override void entry_author(DataWrapper dataWrap, ref List<POCD_MT000040Author> authorList)
            {
                // Author
                POCD_MT000040Author author = new POCD_MT000040Author();
                author.typeCode = null;
                author.contextControlCode = null;
                ValneVo.Add(ref authorList, author);
                author.templateId = ValneVo.ToArray(entry_author_templateId());
                author.assignedAuthor = new POCD_MT000040AssignedAuthor();
                author.assignedAuthor.classCode = null;
                II assignedAuthorId = new II();
                // The author has no real identifier; a single id with null flavor NA takes its
                // place.
                assignedAuthorId.nullFlavor = "NA";
                author.assignedAuthor.id = new II[] { assignedAuthorId };
                author.time = new TS();
                author.time = parentCcdWrap.createTimestamp(dataWrap.startDate);
            }

            protected override List<II> communicationFromProviderToProviderV2TemplateId()
            {
                var templateId = new List<II>();
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.24.3.4", null, "2017-08-01"));
                return templateId;
            }
            /// <summary>
            /// Builds its own one-element author array instead of appending to a caller's list.
            /// Unlike entry_author, it names its template inline and leaves typeCode,
            /// contextControlCode and classCode at their defaults.
            /// </summary>
            protected override POCD_MT000040Author[] communicationFromProviderToProvider_author(DataWrapper dataWrap)
            {
                // Starts null and is passed by ref, so ValneVo.Add may assign the list it creates.
                List<POCD_MT000040Author> authorList = null;
                POCD_MT000040Author author = new POCD_MT000040Author();
                ValneVo.Add(ref authorList, author);
                author.templateId = new II[] { createIdentifier("2.16.840.1.113883.10.20.24.3.155", null, "2017-08-01") };
                author.time = parentCcdWrap.createTimestamp(dataWrap.startDate);
                POCD_MT000040AssignedAuthor assignedAuthor = new POCD_MT000040AssignedAuthor();
                author.assignedAuthor = assignedAuthor;
                II assignedAuthorId = new II();
                assignedAuthorId.nullFlavor = "NA";
                assignedAuthor.id = new II[] { assignedAuthorId };
                return ValneVo.ToArray(authorList);
            }

            protected override List<II> diagnosisActiveConcernActTemplateId()
            {
                List<II> templateId = new List<II>();
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.22.4.3", null, "2015-08-01"));
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.24.3.137", null, "2017-08-01"));
                return templateId;
            }

            protected override CD[] diagnosisActiveCodeTranslation()
            {
                List<CD> codeList = null;
                // Overrides the 2017 ancestor, which returns null here. With this, 2019 diagnosis
                // entries get one translation code built from the given code, system identifier
                // and names.
                CD code = createCode("282291009", "2.16.840.1.113883.6.96", "SNOMED CT", "diagnosis");
                ValneVo.Add(ref codeList, code);
                return ValneVo.ToArray(codeList);
            }

            protected override List<II> diagnosisActiveV2TemplateId()
            {
                List<II> templateId = new List<II>();
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.22.4.4", null, "2015-08-01"));
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.24.3.135", null, "2017-08-01"));
                return templateId;
            }

            protected override List<II> diagnosticStudyPerformedV2TemplateId()
            {
                List<II> templateId = new List<II>();
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.22.4.13", null, "2014-06-09"));
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.24.3.18", null, "2017-08-01"));
                return templateId;
            }
            #endregion Generation
            #endregion
        }
    }
}
