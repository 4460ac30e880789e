/*
 * Gathers one combined DataWrapper list from a set of patient containers plus wrappers tied to no
 * patient. dataWrapList starts null and is passed by ref to ValneVo.AddRange, which appends each
 * container's dataWrapListIdSorted in list order and then the unassociated wrappers last. The
 * new() constraint requires TPatientDataContainer to have a public parameterless constructor.
 */
using normeto.libs.MU;
using normeto.opti.utilities;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace normeto.libs.MU
{
    public class PatientDataContainerCollection<TPatientDataContainer> where TPatientDataContainer : PatientDataContainer, new()
    {
        public List<TPatientDataContainer> list;
        public List<DataWrapper> dataWrapList;

        public PatientDataContainerCollection(List<TPatientDataContainer> list, List<DataWrapper> dataWrapList_noPatAssoc) : base()
        {
            this.list = list;

            // A null or empty container list skips the loop, but the unassociated wrappers below
            // are still added.
            if (ValneVo.NotNullOrEmpty(this.list))
            {
                foreach (PatientDataContainer patDataWrap in this.list)
                {
                    ValneVo.AddRange(ref dataWrapList, patDataWrap.dataWrapListIdSorted);
                }
            }

            ValneVo.AddRange(ref dataWrapList, dataWrapList_noPatAssoc);
        }
    }
}
