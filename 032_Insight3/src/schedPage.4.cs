/*
 * Supplies the data behind the schedule page. It caches patients by account id, and builds the
 * list of employees shown for a schedule day. It gathers per-appointment field values while
 * merging their audit wrappers, and sizes views from the tab page. It also sets up time slots and
 * employee lists. Both getNumDrs and sortAllDrs put employees listed in schedEmpidOrder first, in
 * that order, and then the rest.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using normeto.libs;
using normeto.libs.Interface;

namespace Insight3
{
    public partial class schedPage : Callaren.mainPage_win, ISchedPage
    {
        /// <summary>
        /// Memoizes patients in patList. alAddWrap is non-null only on the first lookup of an
        /// account, when admin.getPatient supplies it; cache hits return it as null. Whatever
        /// admin.getPatient returns is cached.
        /// </summary>
        private Patient getPatient(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (patList == null)
                patList = new Dictionary<int, Patient>();

            if (patList.ContainsKey(acctid))
                return patList[acctid];
            else
            {
                Patient p = admin.getPatient(acctid, out alAddWrap);
                patList.Add(acctid, p);
                return p;
            }
        }

        /// <summary>
        /// Sorts the caller's emps array in place by empid. It keeps entries whose getsTime() is
        /// non-null and resolves each through getDoctor. When the flag is set, it falls back to
        /// admin.getEmployee. Finally it orders the result by schedEmpidOrder.
        /// </summary>
        public virtual Employee[] getNumDrs(EmpSchedDay[] emps, bool show_active_and_inactive_emps)
        {            

            if (emps == null || emps.Length == 0)
            {
                return new Employee[0];
            }
            else
            {
                List<Employee> res = new List<Employee>();

                for (int i = 0; i < emps.Length; i++)
                {
                    EmpSchedDay temp = emps[i];
                    // Swaps any smaller empid into slot i, and temp follows the new occupant.
                    // Example: empids [5,3,4] become [3,5,4] at i=0, then [3,4,5] at i=1.
                    for (int j = i + 1; j < emps.Length; j++)
                        if (emps[j].empid < temp.empid)
                        {
                            emps[i] = emps[j];
                            emps[j] = temp;
                            temp = emps[i];
                        }
                }

                for (int j = 0; j < emps.Length; j++)
                {
                    if (emps[j].getsTime() != null)
                    {
                        Employee td = getDoctor(emps[j].empid);

                        if (td == null && show_active_and_inactive_emps)
                        {
                            td = admin.getEmployee(emps[j].empid);

                            // A fallback employee whose last_updated is earlier than the schedule
                            // day is dropped. This read needs emps[j].day to have a value.
                            if (td != null && td.last_updated.HasValue && DateTime.Compare(td.last_updated.Value, emps[j].day.Value) == -1)
                                td = null;
                        }

                        if (td != null)
                            res.Add(td);
                    }
                }
                if (res.Count == 0)
                {
                    return new Employee[0];
                }

                Employee[] ret = res.ToArray();

                int a = 0;
                // Employees are copied into doclist in two passes, and a counts the slots filled
                // so far.
                Employee[] doclist = new Employee[ret.Length];
                for (int i = 0; i < schedEmpidOrder.Length; i++)
                {
                    for (int j = 0; j < ret.Length; j++)
                    {
                        if (schedEmpidOrder[i] == ret[j].empid)
                        {
                            // schedAppts is borrowed as a "not yet placed" marker, so that the
                            // second pass skips employees already placed by schedEmpidOrder.
                            ret[j].schedAppts = false; ;
                            doclist[a] = ret[j];
                            a++;
                        }
                    }
                }

                // Appends the unplaced employees in empid order, and sets the borrowed flag back
                // to true on the placed ones.
                for (int j = 0; j < ret.Length; j++)
                {
                    if (ret[j].schedAppts)
                    {
                        doclist[a] = ret[j];
                        a++;
                    }
                    else
                    {
                        ret[j].schedAppts = true;  //  Turn back on after this function is called
                    }

                }
                return doclist;
            }
        }

        /// <summary>
        /// Looks up insurance for plan slots 0 to 5, and looks up referral and primary-care info;
        /// the final argument of getProRefInfo is true for the referral and false for the
        /// primary-care info. Each call assigns alAddWrap, so the caller receives the wrapper from
        /// LinkedFields.getPatApptValues.
        /// </summary>
        private string[] getPatApptVals(Patient pat, Schedule s, string[][] pro_ref_defs, bool getportal, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            Insurance ins1 = getInsurance(pat.getInsuranceNameWithPlan(0));
            Insurance ins2 = getInsurance(pat.getInsuranceNameWithPlan(1));
            Insurance ins3 = getInsurance(pat.getInsuranceNameWithPlan(2));
            Insurance ins4 = getInsurance(pat.getInsuranceNameWithPlan(3));
            Insurance ins5 = getInsurance(pat.getInsuranceNameWithPlan(4));
            Insurance ins6 = getInsurance(pat.getInsuranceNameWithPlan(5));
            

            string[] pro_ref_info = LinkedFields.getProRefInfo(pat.acctid, pat.getReferral(), pro_ref_defs, true, out alAddWrap);
            string[] pcp_info = LinkedFields.getProRefInfo(pat.acctid, pat.getValue(Patient.pfields.primaryCareDoc), pro_ref_defs, false, out alAddWrap);

            // The custom-string container is created once and then reused on later calls.
            if (customStringDataCont == null)
                customStringDataCont = new LinkedFields.CustomString_DataContainer();

            string[] ret = LinkedFields.getPatApptValues(pat,
                                                     s,
                                                     activeApptTypes,
                                                     employees,
                                                     null,
                                                     ins1,
                                                     ins2,
                                                     ins3,
                                                     pro_ref_info,
                                                     admin,
                                                     flagText,
                                                     flagText2,
                                                     ins4,
                                                     ins5,
                                                     ins6,
                                                     pcp_info,
                                                     getportal,
                                                     customStringDataCont,
                                                     out alAddWrap, null);

            return ret;
        }

        /// <summary>
        /// Builds one value row per entry in schedArr, in schedArr order. An entry counts only when
        /// its acctid is above 10 and it is neither cancelled nor deleted. When email is true,
        /// patients with an empty email address are skipped.
        /// </summary>
        private string[][] getPatApptValues(bool email, bool getportal, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<string[]> ret = new List<string[]>();
            string[][] pro_ref_defs = admin.readPatientDefaults();

            for (int i = 0; i < schedArr.Length; i++)
            {
                if (schedArr[i].acctid > 10 && !schedArr[i].cancelled && !schedArr[i].deleted)
                {
                    AuditLog_RecordAction.AddWrapper tempWrap;
                    Patient pat = getPatient(schedArr[i].acctid, out tempWrap);

                    if (!email || !pat.getEmailAddress().Equals(""))
                    {
                        ret.Add(getPatApptVals(pat, schedArr[i], pro_ref_defs, getportal, out tempWrap));
                    }
                    // alAddWrap starts as null and collects entries through ref. tempWrap holds
                    // getPatApptVals' wrapper when a row was added, and otherwise the one from
                    // getPatient.
                    AuditLog_RecordAction.AddWrapper.addAcctidsFromOther(ref alAddWrap, tempWrap);
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, tempWrap);
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Subtracts a fixed 1005x581 and then adds a per-view amount. The net result is width-245
        /// and height-21 for the calendar, and full width with height-91 for other views. Example:
        /// a 1200x700 tab gives 955x679 for the calendar and 1200x609 otherwise.
        /// </summary>
        System.Drawing.Size getSize(viewType type)
        {
            int width = tabPage1.Size.Width - 1005;
            int height = tabPage1.Size.Height - 581;
            if (type.Equals(viewType.calendar))
            {
                width += 760;
                height += 560;
            }
            else
            {
                width += 1005;
                height += 490;
            }
            return new System.Drawing.Size(width, height);
        }

        private void Init()
        {
            calDate.MouseDown += new System.Windows.Forms.MouseEventHandler(calDate_MouseDown);
            calDate.DateChanged += new System.Windows.Forms.DateRangeEventHandler(calDate_DateChanged);

            calDate.MaxSelectionCount = 1;

            // Counts the slots between start and end. Example: 8:00 to 17:00 with increment 15
            // gives (1440-480-0-420+0)/15 = 36. Integer division drops any partial slot.
            num_count = (1440 - (start_hour * 60) - start_min - ((24 - end_hour) * 60) + (end_min)) / increment_value;

            // The date part is fixed; only the time of day matters for the labels.
            DateTime beginTime = new DateTime(1900, 1, 1, start_hour, start_min, 0, 0);

            if (num_count < 0)
            {
                num_count = 0;
            }

            times = new string[num_count];

            for (int i = 0; i < num_count; i++)
            {
                // Produces labels such as "8:00 AM", one step of increment_value apart.
                times[i] = beginTime.ToString("h:mm tt");
                beginTime = beginTime.AddMinutes(increment_value);
            }

            employees = admin.getAllEmps();

            List<Employee> temp = new List<Employee>();
            // Only employees with schedAppts set are offered in the combo boxes.
            for (int i = 0; i < employees.Length; i++)
            {
                if (employees[i].schedAppts)
                {
                    temp.Add(employees[i]);
                }
            }


            temp = sortAllDrs(temp, schedEmpidOrder);


            allDrs = temp.ToArray();

            empWeeklyComboBox.Items.AddRange(allDrs);
            empMonthlyComboBox.Items.AddRange(allDrs);
            empSearchComboBox.Items.AddRange(allDrs);

            // The views are drawn only after times, employees and allDrs are filled.
            displayDay();
            displayWeek();
            displayMonth();
            displaySearch();

            // The location selector is shown only in multi-location setups.
            if (admin.multiLocation)
            {
                cmbLocation.Visible = true;
                admin.setLocs(cmbLocation, true, NORMETOAdmin.getBoolIniVal("allLocs"));
            }

            var weekSchedulerDisableWknd = NORMETOAdmin.getIniValue("SchedHideWeekend");
            // "Yes" checks the box and any other non-empty value unchecks it; a missing or empty
            // value leaves it unchanged.
            if (!string.IsNullOrEmpty(weekSchedulerDisableWknd)) checkBoxWeek5.Checked = weekSchedulerDisableWknd.Equals("Yes");
        }

        /// <summary>
        /// Moves the first employee matching each id in schedEmpidOrder out of al and into temp.
        /// Then it appends whatever remains in its original order, and the caller's list is
        /// changed. Example: order [7,2] with al [2,5,7] gives [7,2,5].
        /// </summary>
        static List<Employee> sortAllDrs(List<Employee> al, int[] schedEmpidOrder)
        {
            List<Employee> temp = new List<Employee>();

            for (int i = 0; i < schedEmpidOrder.Length; i++)
            {
                for (int j = 0; j < al.Count(); j++)
                    if (schedEmpidOrder[i] == al[j].empid)
                    {
                        temp.Add(al[j]);
                        al.RemoveAt(j);
                        break;
                    }
            }

            temp.AddRange(al);
            return temp;
        }
    }
}
