/*
 * Loads employee groups from the EmpGroups INI data and narrows them by the employees that each
 * group's ids refer to. filterGroups removes entries in place from the list it is given and
 * returns that same list. When all four flags are null it returns the list untouched without
 * reading employees. Groups whose ids are null are skipped, not removed.
 */
using System;
using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;
using VelteRix;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs
{
    [XmlIncludeAttribute(typeof(NORMETOGroupItem))]
    public class EmployeeGroup : NORMETOGroupItem
    {
        #region Static Methods


        #region Static Get
        /// <summary>
        /// Retrieves all Employee Groups from INI
        /// </summary>
        static public List<NORMETOGroupItem> getAllGroups( bool? active = null, bool? doctors = null, bool? schedule = null, bool? doctorsOrOpticians = null)
        {
            // Delegates parsing of the INI data to NORMETOGroupItem.getAllGroups, then applies the
            // optional filters.
            List<NORMETOGroupItem> groups = NORMETOGroupItem.getAllGroups(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.EmpGroups));

            return filterGroups(groups, active, doctors, schedule, doctorsOrOpticians);
        }

        static public List<NORMETOGroupItem> filterGroups(List<NORMETOGroupItem> filterThis, bool? active = null, bool? doctors = null, bool? schedule = null, bool? doctorsOrOpticians = null)
        {
            if (active == null && doctors == null && schedule == null && doctorsOrOpticians == null) return filterThis;

            //get employees
            Employee[] emps = NORMETOAdmin.Admin.getAllEmps();
            IEnumerable<Employee> IEempsShareID;
            for (int i = 0; i < filterThis.Count; i++)
            {
                //filter out bad groups
                if (filterThis[i].ids == null) continue;
                // The query is lazy, so each Count() call re-runs it against emps during this same
                // iteration.
                IEempsShareID = emps.Where(e => filterThis[i].ids.Contains(e.empid));
                //remove group if no matches
                if (IEempsShareID.Count() == 0) {
                    // Stepping i back after RemoveAt makes the loop look next at the group that
                    // has just shifted into index i, instead of skipping it.
                    filterThis.RemoveAt(i);
                    i--;
                    continue;
                }
                else
                {
                    // Each flag is tested only for null, so passing false applies the same filter
                    // as true. Set filters combine: with active and doctors both set, a group
                    // survives only if at least one of its employees is both active and a doctor.
                    if (active != null) IEempsShareID = IEempsShareID.Where(e => e.active);
                    if (doctors != null) IEempsShareID = IEempsShareID.Where(e => e.doctor);
                    if (schedule != null) IEempsShareID = IEempsShareID.Where(e => e.schedAppts);
                    if (doctorsOrOpticians != null) IEempsShareID = IEempsShareID.Where(e => e.doctor || e.optician);

                    if (IEempsShareID.Count() == 0)
                    {
                        filterThis.RemoveAt(i);
                        i--;
                        continue;
                    }
                }
            }
            
            return filterThis;
        }
        #endregion Static Get

        #endregion Static Methods

    }
}
