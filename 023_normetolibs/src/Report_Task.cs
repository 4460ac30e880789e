/*
 * Finishes a report task by passing the task data to runComplete on every control in its list that
 * implements IReportForm; other controls are ignored. Data that is null or not a Report_TaskData
 * makes it throw a plain Exception.
 */
using System;
using VelteRix;
using System.Windows.Forms;
using normeto.opti.utilities;
using GaldeRel;

namespace normeto.libs
{
    public class Report_Task : NORMETOTask
    {
        public Report_Task()
            : base()
        {

        }

        public static void taskCompleted(NORMETOTaskData data)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false),"start"));
            if (data == null || !(data is Report_TaskData))
            {
                throw new Exception();
            }
            Report_TaskData _repData = (Report_TaskData)data;

            if (ValneVo.NotNullOrEmpty(_repData.controlList))
            {
                foreach (Control c in _repData.controlList)
                {
                    if (c is IReportForm)
                    {
                        IReportForm rF = (IReportForm)c;
                        rF.runComplete(_repData);
                    }
                }
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
    }
}
