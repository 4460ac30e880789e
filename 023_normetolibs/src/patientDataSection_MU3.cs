/*
 * Builds the MU3 patient data section. It keeps eCQM and PQRS entry collections but has no AOA
 * registry collection. It changes how entry ids are built and switches off some per-entry steps.
 * Id creation flows from createIdForDataWrapGuid into createIdForDataGuid, and both use the same
 * root.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using normeto.libs.CQM;
using CCD_SDTC;
using System.Xml.Serialization;

namespace normeto.libs
{
    public partial class ccdWrapper
    {
        public class patientDataSection_MU3 : patientDataSection
        {
            #region Constructor

                public patientDataSection_MU3()
                    : base()
                {
                    eCqmDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard._ECQM, EnumTypes_CQM.MeasureType.CMS);
                    cqmDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard._ECQM, EnumTypes_CQM.MeasureType.PQRS);
                }

                public patientDataSection_MU3(ccdWrapper parentCcdWrap)
                    : base(parentCcdWrap)
                { }
            #endregion
            #region Fun

                /// <summary>
                /// Empty, so nothing runs after each entry is generated.
                /// </summary>
                protected override void generateEntries_post_generateEntry(ref List<POCD_MT000040Entry> entryList)
                {
                }

                protected override II createIdForDataWrapGuid(DataWrapper dataWrap)
                    
                {
                    // A null wrapper gets a fresh unique id under the root instead of a guid-based
                    // one.
                    if (dataWrap == null)
                        return createUniqueId3("1.3.6.1.4.1.115", true);
                    return createIdForDataGuid(dataWrap.Guid);
                }

                protected override II createIdForDataGuid(string guid)
                {
                    // A null or empty guid falls back to a unique id; otherwise the identifier is
                    // built from the root and the guid.
                    if (String.IsNullOrEmpty(guid))
                        return createUniqueId3("1.3.6.1.4.1.115", true);
                    return createIdentifier("1.3.6.1.4.1.115", null, guid, true);
                }

                /// <summary>
                /// Does nothing, so MU3 substance administrations get no route code from this step.
                /// </summary>
                protected override void setMedicationRouteCode(POCD_MT000040SubstanceAdministration substanceAdmin, MedicationOrder medOrder)
                {
                    return;
                }

                /// <summary>
                /// Likewise sets no administration unit code.
                /// </summary>
                protected override void setMedicationAdministrationUnitCode(POCD_MT000040SubstanceAdministration substanceAdmin, MedicationOrder medOrder)
                {
                    return;
                }
                #endregion
        }
    }
}
