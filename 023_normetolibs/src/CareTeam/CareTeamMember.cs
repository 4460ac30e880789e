/*
 * Reads the care team grid of a MedComp into CareTeamMember objects and formats their names.
 * getListFromMedcomp fetches the grid field values and parses each non-empty value into a
 * DataTable. It turns every row into a member, resolving the employee id and the participation
 * function and taxonomy codes against shared lookup lists. getNameString then joins the row's own
 * name parts, falling back to the linked employee's.
 */
using static normeto.libs.NORMETOAdmin;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace normeto.libs.CareTeam
{
    /// <summary>
    /// The constructor is private, so instances come only from getListFromMedcomp.
    /// </summary>
    public class CareTeamMember
    {
        public int empid;
        public Employee employee;

        public bool isDataEnterer;

        public SelectableItem participationFunctionSI;
        public SelectableItem taxonomySI;

        public string title;
        public string firstName;
        public string middleName;
        public string lastName;
        public DateTime? date;

        private CareTeamMember()
        {
        }

        /// <summary>
        /// Each part is chosen on its own: the member's value when non-empty, otherwise the
        /// employee's, so an explicit first name can sit beside the employee's last name. A space
        /// follows the first and middle steps whenever something has been written, e.g. "Ann", "B",
        /// "Lee" give "Ann B Lee", and a last name on its own gets no leading space.
        /// </summary>
        public string getNameString()
        {
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(firstName)) sb.Append(firstName);
            else if (employee != null && !string.IsNullOrEmpty(employee.first)) sb.Append(employee.first);
            if (sb.Length > 0) sb.Append(" ");

            if (!string.IsNullOrEmpty(middleName)) sb.Append(middleName);
            else if (employee != null && !string.IsNullOrEmpty(employee.middle)) sb.Append(employee.middle);
            if (sb.Length > 0) sb.Append(" ");

            if (!string.IsNullOrEmpty(lastName)) sb.Append(lastName);
            else if (employee != null && !string.IsNullOrEmpty(employee.last)) sb.Append(employee.last);

            return sb.ToString();
        }

        public static List<CareTeamMember> getListFromMedcomp(MedComp medcomp)
        {
            List<CareTeamMember> ret = new List<CareTeamMember>();

            AuditLog_RecordAction.AddWrapper unusedAddWrapper = null;
            // Only the care team grid field of this one MedComp is requested; when nothing comes
            // back, an empty list is returned.
            List<FieldWrapper> fieldWrappers = MedComp.getValues(null, new List<MedComp> { medcomp },
                  null, new List<int> { MedComp.FID_CARE_TEAM_GRID }, null, null, true, true, out unusedAddWrapper);

            if (ValneVo.NotNullOrEmpty(fieldWrappers))
            {
                foreach (FieldWrapper fw in fieldWrappers)
                {
                    if (string.IsNullOrEmpty(fw.value))
                        continue;

                    DataTable dt = null;
                    // Each non-empty field value is a serialized table loaded into dt, and every
                    // row of it becomes one member.
                    Utilities.loadDataTable(fw.value, ref dt, false);

                    if (EvvoNixTable.NotNullOrEmpty(dt))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            CareTeamMember ctm = new CareTeamMember();

                            string employeeString = EvvoNixRow.getStringValueForColumn(dr, "Employee");
                            // Only a positive integer employee id triggers a lookup, which matches
                            // by empid against all employees; text, zero or a negative number
                            // leaves employee null.
                            int empid = 0;
                            if (!string.IsNullOrEmpty(employeeString))
                                if (int.TryParse(employeeString, out empid))
                                    if (empid > 0)
                                        ctm.employee = ValneVo.SearchList_GetFirstMatching(
                                            new Employee(empid),
                                            Admin.AppDataCont.getEmployeesAll(false),
                                        NORMETOObject.CompareEmpid());

                            // Every row from the same field wrapper gets that wrapper's date;
                            // .Value throws if the wrapper has no date.
                            ctm.date = fw.date.Value;
                            ctm.firstName = EvvoNixRow.getStringValueForColumn(dr, "First");
                            ctm.lastName = EvvoNixRow.getStringValueForColumn(dr, "Last");
                            ctm.middleName = EvvoNixRow.getStringValueForColumn(dr, "Middle");
                            ctm.title = EvvoNixRow.getStringValueForColumn(dr, "Title");

                            string dataEntererString = EvvoNixRow.getStringValueForColumn(dr, "DataEnterer");
                            // Any casing of "true" marks the data enterer; anything else gives
                            // false.
                            ctm.isDataEnterer = string.Equals(dataEntererString, "true", StringComparison.InvariantCultureIgnoreCase);

                            // Codes are matched by code against the sorted code lists; an empty
                            // code leaves the item null.
                            string participationFunctionCode = EvvoNixRow.getStringValueForColumn(dr, "ParticipationFunction");
                            if (!string.IsNullOrEmpty(participationFunctionCode))
                                ctm.participationFunctionSI = ValneVo.SearchList_GetFirstMatching(
                                    new SelectableItem(participationFunctionCode, null),
                                    SelectableItem.getParticipationFunctionCodeSortedList(),
                                    SelectableItem.CompareCode());

                            string taxonomyCode = EvvoNixRow.getStringValueForColumn(dr, "Taxonomy");
                            if (!string.IsNullOrEmpty(taxonomyCode))
                                ctm.taxonomySI = ValneVo.SearchList_GetFirstMatching(
                                    new SelectableItem(taxonomyCode, null),
                                    SelectableItem.getHealthCareProviderTaxonomyCodeSortedList(),
                                    SelectableItem.CompareCode());

                            ValneVo.Add(ref ret, ctm);
                        }
                    }
                }
            }
            return ret;
        }
    }
}
