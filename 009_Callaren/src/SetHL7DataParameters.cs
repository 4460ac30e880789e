/*
 * Lets the user edit the reporting-period start and end years held in a shared HL7DataParameters
 * object. The constructor sets both year spinners to the current year, then replaces each with the
 * stored year when that year is positive. Save writes both years back only when the end year is
 * not before the start year. The write happens under the lock object the caller supplies, and the
 * dialog then closes. Other code reading these two fields needs to lock that same object to see
 * them as a consistent pair.
 */
using VelteRix;
using normeto.opti.utilities;
using normeto.libs;
using System;
using System.Windows.Forms;

namespace Callaren
{
    public partial class SetHl7DataParameters : Form
    {
        object dataParameters_lockObj;
        HL7DataParameters dataParameters;

        public SetHl7DataParameters(object dataParameters_lockObj, HL7DataParameters dataParameters)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            // Both arguments are required; a null for either throws before any control is created.
            if (dataParameters_lockObj == null || dataParameters == null)
                throw new Exception();

            InitializeComponent();
            this.dataParameters_lockObj = dataParameters_lockObj;
            this.dataParameters = dataParameters;

            // The spinners only accept 1900–3000 (set in InitializeComponent), and assigning a
            // Value outside that range throws ArgumentOutOfRangeException; this holds for the
            // current year and for any stored year.
            this.reportingPeriodStartYearNud.Value = DateTime.Now.Year;
            this.reportingPeriodEndYearNud.Value = DateTime.Now.Year;

            // A null or non-positive stored year keeps the current-year default, because a null
            // nullable int compares false with > 0.
            if (dataParameters.reportingPeriodStartYear > 0)
                this.reportingPeriodStartYearNud.Value = dataParameters.reportingPeriodStartYear.Value;
            if (dataParameters.reportingPeriodEndYear > 0)
                this.reportingPeriodEndYearNud.Value = dataParameters.reportingPeriodEndYear.Value;

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            NORMETOErrorTracker NORMETOErrorTracker = new NORMETOErrorTracker();

            // Only end < start is rejected, so equal years such as 2019–2019 pass.
            if (this.reportingPeriodEndYearNud.Value < this.reportingPeriodStartYearNud.Value) NORMETOErrorTracker.addStr("Reporting Period Start Year is greater than the Reporting Period End Year.", true);

            // On this error the dialog stays open and nothing in dataParameters changes.
            if (NORMETOErrorTracker.ContainsFatalError)
            {
                CustomMessageBox.ShowBox("Warning", NORMETOErrorTracker.ErrorMsg, true);
            }
            else
            {
                // Both years are assigned inside one lock, so a reader holding the same lock never
                // sees the start year from one save with the end year from another.
                lock (this.dataParameters_lockObj)
                {
                    this.dataParameters.reportingPeriodStartYear = (int) this.reportingPeriodStartYearNud.Value;
                    this.dataParameters.reportingPeriodEndYear = (int)this.reportingPeriodEndYearNud.Value;
                }
                this.Close();
            }
        }



    }
}
