/*
 * Carries a report's inputs and its result. The inputs are admin, the date range, the location,
 * the stat type info and the controls to notify. The result is the list of stats owners, which
 * CaptureRateRep_Task.run fills in for the capture-rate report.
 */
using VelteRix;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;

namespace normeto.libs
{
    public class Report_TaskData : NORMETOTaskData_ValvaRel
    {
        public NORMETOAdmin admin;
        public DateTime startDT;
        public DateTime endDT;

        public List<Control> controlList;
        public List<Stats.Owner> statsOwnerList;
        public int? locid;

        public Stats.StatTypeInfo statTypeInfo;

        // Constructor(s)
        public Report_TaskData(TaskAction taskAction, TaskCompleted taskCompleted,
            NORMETOAdmin admin, DateTime startDT, DateTime endDT, int? locid,
            List<Control> controlList, Stats.StatTypeInfo statTypeInfo)
            : base(taskAction, taskCompleted)
        {
            this.admin = admin;
            this.startDT = startDT;
            this.endDT = endDT;
            this.locid = locid;
            this.controlList = controlList;
            this.statTypeInfo = statTypeInfo;

            // Every report task data is marked to run asynchronously.
            this.async = true;
        }

        /// <summary>
        /// Re-fetches each owner's stats using the given locid rather than the stored one; it does
        /// nothing while statsOwnerList is null or empty.
        /// </summary>
        public virtual void reloadStats(int? locid)
        {
            if (!ValneVo.NotNullOrEmpty(statsOwnerList))
                return;

            foreach (Stats.Owner owner in statsOwnerList)
                owner.retrieveStats(statTypeInfo,locid);
        }
    }
}
