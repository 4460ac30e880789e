/*
 * Builds the Reports tab as a list of visible reports beside a period bar and a description pane,
 * then dispatches Run to the matching report form. runButton_Click handles two reports itself, the
 * WPF report card and the user log. Every other type goes to open along with both picker dates cut
 * to midnight. open maps each report type to a new form, some of which ignore the period, and
 * returns null for a type without a case; the caller turns that null into a message. Capture rate
 * is the one case that reads stored settings first, turning exam defaults into report columns.
 */
using System;
using System.Windows.Forms;
using Callaren;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// The Reports tab: the reports the employee may see, a reporting period, and Run, which opens
    /// the chosen report for that period.
    /// </summary>
    public class repPage : mainPage_win
    {
        /// <summary>
        /// A column of the capture-rate report: its name (a leading "#" counts the bill codes,
        /// "$" sums their amounts, "@" sums what was paid), its bill codes, and the equation or
        /// criteria that combine other columns.
        /// </summary>
        public class reportCategory
        {
            public string category;
            public string[] billcodes;
            public string eqnOrCriteria;
        }

        private ListBox reportList;
        private TextBox descriptionBox;
        private DateTimePicker startPicker;
        private DateTimePicker endPicker;
        private Button runButton;

        public repPage(NORMETOAdmin _admin, MenuHolder _mh) : base(_admin, _mh)
        {
            reportList = new ListBox();
            reportList.Dock = DockStyle.Left;
            reportList.Width = 300;
            // Only reports whose WPF Visibility is Visible are listed, even among the viewable
            // ones.
            foreach (Report report in Report.GetViewableReports())
                if (report.Visibility == System.Windows.Visibility.Visible)
                    reportList.Items.Add(report);
            // The description pane follows the selection and is cleared when the selected item is
            // not a report.
            reportList.SelectedIndexChanged += (s, e) => descriptionBox.Text = reportList.SelectedItem is Report ? ((Report)reportList.SelectedItem).Description : "";
            // A double-click runs the report just as the Run button does.
            reportList.DoubleClick += runButton_Click;

            startPicker = new DateTimePicker();
            startPicker.Format = DateTimePickerFormat.Short;
            // Both ends of the period start at today, so an unchanged Run covers only today.
            startPicker.Value = DateTime.Today;
            endPicker = new DateTimePicker();
            endPicker.Format = DateTimePickerFormat.Short;
            endPicker.Value = DateTime.Today;
            runButton = new Button();
            runButton.Text = "Run";
            runButton.Click += runButton_Click;
            FlowLayoutPanel period = new FlowLayoutPanel();
            period.Dock = DockStyle.Top;
            period.Height = 32;
            period.Controls.Add(new Label { Text = "From:", AutoSize = true });
            period.Controls.Add(startPicker);
            period.Controls.Add(new Label { Text = "To:", AutoSize = true });
            period.Controls.Add(endPicker);
            period.Controls.Add(runButton);

            descriptionBox = new TextBox();
            descriptionBox.Multiline = true;
            descriptionBox.ReadOnly = true;
            descriptionBox.Dock = DockStyle.Fill;

            // Docking lays controls out from the last added to the first. The list takes the left
            // edge, the period bar takes the top of what remains, and the description fills the
            // rest. Adding them in another order changes this layout.
            this.Controls.Add(descriptionBox);
            this.Controls.Add(period);
            this.Controls.Add(reportList);
        }

        private void runButton_Click(object sender, EventArgs e)
        {
            Report report = reportList.SelectedItem as Report;
            if (report == null) return;
            if (report.reportType == Report.ReportType.DoctorReportCard)
            {
                // The report card is created in its own method so that a failure to load its WPF
                // type surfaces at this call, inside the try. If the creation sat in this method
                // instead, the failure would come when this method is compiled, before the try
                // could catch it.
                try { showReportCard(); }
                catch (TypeLoadException ex) { MessageBox.Show("The Doctor Report Card is a WPF window, which cannot be shown here:\r\n" + ex.Message, report.Name); }
                return;
            }
            if (report.reportType == Report.ReportType.UserLog) { AuditLog_Viewer.show(); return; }
            // Date drops the time of day that the pickers carry, so both ends fall at midnight of
            // the chosen days.
            Form form = open(report.reportType, startPicker.Value.Date, endPicker.Value.Date);
            // Some report forms show themselves or close inside their constructor. Show is
            // therefore called only for a form that is neither disposed nor already visible.
            if (form == null)
                MessageBox.Show("This report cannot be run from here.", report.Name);
            else if (!form.IsDisposed && !form.Visible)
                form.Show();
        }

        /// <summary>The Doctor Report Card is 017's WPF window, which asks for its own periods and doctors.</summary>
        private static void showReportCard()
        {
            new ZendeNo.Views.ReportView().Show();
        }

        /// <summary>The form of the report for the period s to e; null for a report it does not know.</summary>
        private Form open(Report.ReportType type, DateTime s, DateTime e)
        {
            switch (type)
            {
                case Report.ReportType.Schedule: return new repPage_sched(admin, s, e, false);
                case Report.ReportType.SignInSignOut: return new repPage_siso(admin, s, e);
                // Daily production passes s as both start and end, so the To date is ignored for
                // it.
                case Report.ReportType.DailyProduction: return new repPage_dp(admin, s, s, true);
                case Report.ReportType.MultiDayProduction: return new repPage_dp(admin, s, e, true);
                // These receivable reports take no period, and their AsOfDate variants take only
                // the start date.
                case Report.ReportType.InsuranceReceivable: return new repPage_ins(admin);
                case Report.ReportType.InsuranceReceivableAsOfDate: return new repPage_ins(admin, s);
                case Report.ReportType.InsuranceReceivableByInsurance: return new repPage_ins_summ(admin);
                case Report.ReportType.PatientReceivable: return new repPage_pd(admin);
                case Report.ReportType.PatientReceivableAsOfDate: return new repPage_pd(admin, (DateTime?)s);
                case Report.ReportType.PatientsWithCredit: return new repPage_pd(admin, true);
                case Report.ReportType.CustomInvoice: return new repPage_lc(admin, s, e);
                case Report.ReportType.Invoice: return new repPage_invoice(admin, s, e);
                case Report.ReportType.BillingCode: return new repPage_bc(admin, s, e);
                case Report.ReportType.MiscPayment: return new repPage_mpr(admin, s, e, repPage_mpr.repType.miscPayment);
                case Report.ReportType.CheckNumber: return new repPage_mpr(admin, s, e, repPage_mpr.repType.checkNum);
                case Report.ReportType.MedicalRecords: return new repPage_MedRec(admin, s, e);
                case Report.ReportType.Diagnosis: return new repPage_diag(admin, s, e);
                case Report.ReportType.ContactLens: return new repPage_cl(admin, s, e, repPage_cl.typeCLReport.ContactOrders);
                case Report.ReportType.VisionWebFrames: return new repPage_vw(admin, s, e);
                case Report.ReportType.TimeClock: return repPage_timeClock.start(admin, s, e);
                case Report.ReportType.HearingAid: return new repPage_hearingaid(admin, s, e);
                // Correspondence and Recall open the same form with Utilities3.printLabel and no
                // period.
                case Report.ReportType.Correspondence:
                case Report.ReportType.Recall: return new repPage_cr(admin, Utilities3.printLabel, null);
                case Report.ReportType.Sales: return new repPage_sr(admin, s, e, null);
                case Report.ReportType.SalesPayment: return new repPage_spr(admin, s, e, null);
                case Report.ReportType.Claims: return new repPage_claimsByDoc(admin, s, e);
                case Report.ReportType.Payment: return new repPage_pay(admin, s, e);
                case Report.ReportType.VSPClaims: return new repPage_vspClaim(admin, s, e);
                case Report.ReportType.Frames: return new repPage_inv(admin, s, e, 1);
                case Report.ReportType.VspEligibleMembers: return new repPage_vsp_auth();
                case Report.ReportType.ClinicalQualityMeasures: return new repPage_CQM(admin, s, e, normeto.libs.Standard.Stage1);
                case Report.ReportType.ClinicalQualityMeasuresMU3: return new repPage_CQM_2017();
                case Report.ReportType.MeaningfulUseMeasures: return new repPage_MeaningfulUse(admin, s, e, normeto.libs.Standard.Stage2);
                case Report.ReportType.MeaningfulUse: return new repPage_MU_2018();
                case Report.ReportType.E_PrescribingMuUse: return new Callaren.EPrescribe.repPage_allscripts_eprescribe_mu();
                case Report.ReportType.HIESubmission: return new repPage_hieSubmission();
                case Report.ReportType.CaptureRate:
                    // The columns are the Capture Rate rows of Admin > Defaults (exam defaults): value, bill codes, equation.
                    System.Collections.Generic.List<reportCategory> cats = new System.Collections.Generic.List<reportCategory>();
                    // Only the first list from readExamDefaults is read. Elements a, b and c of
                    // each entry give the column's name, its bill codes and its equation or
                    // criteria. The bill codes are split on " || " with empty pieces dropped, so
                    // "92004 || 92014" gives two codes.
                    foreach (string x in admin.readExamDefaults()[0])
                        cats.Add(new reportCategory { category = CNIcomponent.getStrFromXML(x, "a"), billcodes = CNIcomponent.getStrFromXML(x, "b").Split(new string[] { " || " }, StringSplitOptions.RemoveEmptyEntries), eqnOrCriteria = CNIcomponent.getStrFromXML(x, "c") });
                    return new repPage_capture2(s, e, cats.ToArray());
            }
            // Any type without a case here falls through to null. This includes the report card
            // and the user log, which are handled before open is called.
            return null;
        }
    }
}
