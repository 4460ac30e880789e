/*
 * Describes the program's reports and decides which of them the current install and user may see.
 * GetReports builds one static catalogue of Report entries on its first call. Each entry is tied
 * to a ReportType and one or more categories, and the catalogue is sorted by display name and
 * cached in Reports. GetViewableReports then drops reports by product version and by the
 * ProfitKeeper ini setting. The per-entry Visibility property applies those same rules and also
 * checks the current employee's report list. The repid/name/xml constructor and
 * getCustomReportType serve saved custom reports, whose settings live in the xml string.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using static normeto.libs.NORMETOAdmin;
using normeto.opti.utilities;

namespace normeto.libs
{
	/// <summary>
	/// One entry in the report list. Built-in entries come from the constructor that takes a
	/// ReportType. Saved custom reports come from the repid/name/xml constructor and keep
	/// reportType at its default, None.
	/// </summary>
	public class Report : INotifyPropertyChanged
	{
		/// <summary>
		/// Identifies a built-in report. Visibility looks up its int value in the employee's
		/// allowed report list, and GetViewableReports filters on it.
		/// </summary>
		public ReportType reportType;
		/// <summary>
		/// GetReports combines categories with |, so one report such as CaptureRate (Product |
		/// Financial) carries more than one category at once.
		/// </summary>
		public ReportCategory.CategoryType categoryType;
		/// <summary>
		/// Backing field for Name and ToString. Null or empty means the display text is taken from
		/// reportType the first time it is read.
		/// </summary>
		private string name;
		/// <summary>
		/// Id of a saved custom report. Only the repid/name/xml constructor sets it.
		/// </summary>
		public int repid;
		/// <summary>
		/// Tag string of a saved custom report. getCustomReportType reads its repType tag through
		/// CNIcomponent.
		/// </summary>
		public string xml;
		/// <summary>
		/// Lazy getter: when no name was given, it asks MeldeVo.GetEnumDescription for the
		/// reportType text and stores the result, so later reads skip that call. Setting an empty
		/// string makes the next read derive the text again.
		/// </summary>
		public string Name { get { if (string.IsNullOrEmpty(name)) name = MeldeVo.GetEnumDescription(reportType); return name; } set { name = value; } }
		/// <summary>
		/// Help text for built-in reports. Only the ReportType constructor sets it.
		/// </summary>
		public string Description { get; set; }
		/// <summary>
		/// Decides, per entry, whether a report is shown. The checks run in order: product version,
		/// then the ProfitKeeper ini flag, then the signed-in employee. The version and ini checks
		/// mirror the exclusion list in GetViewableReports, so the two agree only if both are
		/// changed together.
		/// </summary>
		public Visibility Visibility
		{
			get
			{
				// When CrystalGUI.isVision() is false, these six report types are hidden whatever
				// the employee's rights.
				if (!CrystalGUI.isVision() && (reportType == ReportType.ContactLens || reportType == ReportType.Frames || reportType == ReportType.VisionWebFrames || reportType == ReportType.CriticalCriteria || reportType == ReportType.EmployeeSales || reportType == ReportType.VspEligibleMembers))
					return Visibility.Collapsed;
				// Hearing Aid is shown only in the VisionAudio and Audio versions.
				if (CrystalGUI.currentVersion != CrystalGUI.Version.VisionAudio && CrystalGUI.currentVersion != CrystalGUI.Version.Audio && reportType == ReportType.HearingAid)
					return Visibility.Collapsed;
				// The three ProfitKeeper reports appear only when the Enable_ProfitKeeper ini
				// value reads true. The switch returns for those three cases and falls through for
				// every other type.
				if (!IniSettings.GetIniValue<bool>(IniSettings.Settings.Enable_ProfitKeeper))
					switch (reportType) { case ReportType.ProfitKeeperDetails: case ReportType.ProfitKeeperSummary: case ReportType.ProfitKeeperTotals: return Visibility.Collapsed; }
				// With no signed-in employee, every report that passed the checks above is hidden.
				// This null test must stay before the next line, which dereferences currentEmp.
				if (NORMETOAdmin.Admin.currentEmp == null) return Visibility.Collapsed;
				// A master admin sees every remaining report. Anyone else needs the report's enum
				// value in getReports(). For example, a non-admin sees EmployeeSales only if
				// getReports() contains 36.
				if (!NORMETOAdmin.Admin.currentEmp.master_admin && !NORMETOAdmin.Admin.currentEmp.getReports().ToList().Contains((int)reportType)) return Visibility.Collapsed;
				return Visibility.Visible;
			}
		}

		/// <summary>
		/// Used for saved custom reports. reportType stays None (0), so Name returns the given
		/// name. If that name is null or empty, Name instead asks GetEnumDescription for None.
		/// </summary>
		public Report(int repid, string name, string xml)
		{
			this.repid = repid;
			this.name = name;
			this.xml = xml;
		}
		/// <summary>
		/// Used by GetReports for built-in entries. name stays null here, so Name and ToString
		/// derive it from reportType on first use.
		/// </summary>
		public Report(ReportType reportType, ReportCategory.CategoryType categoryType, string description)
		{
			this.reportType = reportType;
			this.categoryType = categoryType;
			Description = description;
		}

		/// <summary>
		/// Values of a custom report's repType tag: salesReport is 1, and salesPaymentReport
		/// follows implicitly as 2.
		/// </summary>
		public enum CustomReportType { salesReport = 1, salesPaymentReport }
		/// <summary>
		/// Report types with explicit values. Declaration order does not follow the values and does
		/// not affect listing, because GetReports sorts by Name. Visibility compares these values
		/// with the employee's allowed report ids, so renumbering a member changes who can see that
		/// report.
		/// </summary>
		public enum ReportType
		{
			/// <summary>
			/// None has no entry in the GetReports catalogue. It is the value kept by a Report
			/// built from repid/name/xml.
			/// </summary>
			None = 0,
			[Description("Correspondence Report")] Correspondence = 3,
			[Description("Recall Report")] Recall = 13,
			[Description("Referrals Report")] Referrals = 14,
			[Description("Insurance Group Volume Documentation Report")] InsuranceGroupVolumeDoc = 33,
			[Description("Patient Insurance Report")] PatientInsurance = 37,
			[Description("Registry Report")] Registry = 44,
			[Description("Schedule Report")] Schedule = 17,
			[Description("Sign-in/Sign-out Report")] SignInSignOut = 38,
			[Description("ABB Analyze")] ABBAnalyze = 52,
			[Description("Invoice Report")] Invoice = 7,
			[Description("Billing Code Report")] BillingCode = 1,
			[Description("Daily Report")] Daily = 4,
			[Description("Daily Production")] DailyProduction = 24,
			[Description("Multi Day Report")] MultiDay = 10,
			[Description("Multi Day Production")] MultiDayProduction = 25,
			[Description("Insurance Receivable")] InsuranceReceivable = 6,
			[Description("Insurance Receivable (as of Date)")] InsuranceReceivableAsOfDate = 26,
			[Description("Insurance Receivable by Insurance")] InsuranceReceivableByInsurance = 8,
			[Description("Patients Receivable")] PatientReceivable = 11,
			[Description("Patients Receivable (as of Date)")] PatientReceivableAsOfDate = 23,
			[Description("Patients with Credit")] PatientsWithCredit = 12,
			[Description("Sales Report")] Sales = 15,
			[Description("Sales Payment Report")] SalesPayment = 16,
			[Description("Misc Payment Report")] MiscPayment = 20,
			[Description("Claims Report")] Claims = 21,
			[Description("Custom Invoice Report")] CustomInvoice = 22,
			[Description("Highest Revenue Patients Report")] HighestRevenuePatients = 31,
			[Description("Employee Sales Report")] EmployeeSales = 36,
			[Description("Check Number Report")] CheckNumber = 41,
			[Description("Payment Report")] Payment = 48,
			[Description("Billing Service")] BillingService = 50,
			[Description("Contact Lens Report")] ContactLens = 2,
			[Description("Frames Report")] Frames = 5,
			[Description("VisionWeb Frames Report")] VisionWebFrames = 18,
			[Description("Hearing Aid Report")] HearingAid = 49,
			[Description("Orders Upload Report")] OrdersUpload = 51,
			[Description("Medical Records Report")] MedicalRecords = 9,
			[Description("Clinical Quality Measures")] ClinicalQualityMeasures = 27,
			[Description("Diagnosis Report")] Diagnosis = 39,
			[Description("Transforming Clinical Practice Initiative")] TransformingClinicalPracticeInit = 42,
			[Description("HIE Submission")] HIESubmission = 43,
			[Description("Data Completion Report")] DataCompletion = 45,
			[Description("Clinical Quality Measures (MU3/AOA)")] ClinicalQualityMeasuresMU3 = 28,
			[Description("Meaningful Use Measures")] MeaningfulUseMeasures = 30,
			[Description("Meaningful Use Report (MU3)")] MeaningfulUse = 47,
			[Description("Critical Criteria Report")] CriticalCriteria = 34,
			[Description("Capture Rate Report")] CaptureRate = 35,
			[Description("E-Prescribing Meaningful Use Report")] E_PrescribingMuUse = 46,
			[Description("VSP Eligible Members Report")] VspEligibleMembers = 40,
			[Description("Medical Records Change Log")] MedicalRecordsChangeLog = 29,
			[Description("TimeClock Report")] TimeClock = 32,
			[Description("User Log Report")] UserLog = 19,
			/// <summary>
			/// These three ProfitKeeper types are the ones that both Visibility and
			/// GetViewableReports tie to the Enable_ProfitKeeper ini setting.
			/// </summary>
			[Description("PROFIT KEEPER - Details [daily]")] ProfitKeeperDetails = 100,
			[Description("PROFIT KEEPER - Summary [weekly]")] ProfitKeeperSummary = 101,
			[Description("PROFIT KEEPER - Totals [monthly]")] ProfitKeeperTotals = 102,
			[Description("Doctor Report Card")] DoctorReportCard = 103,
			[Description("VSP Claims Report")] VSPClaims = 53,
			[Description("Assigned Invoice Provider Report")] AssignedInvoice = 54
		}

		/// <summary>
		/// Cached catalogue shared by all callers. GetReports fills it only while it is null.
		/// Assigning a list here replaces what GetReports returns, and setting it back to null
		/// makes the next call rebuild it.
		/// </summary>
		static public List<Report> Reports { get; set; }

		/// <summary>
		/// Returns the full catalogue, whatever the version, settings or employee. The list is
		/// created once and sorted alphabetically by Name. Every later call returns that same
		/// instance, so a caller that changes the list changes what later callers get.
		/// </summary>
		static public List<Report> GetReports()
		{
			// Each ReportType except None gets exactly one entry below. OrderBy(r => r.Name) reads
			// each Name, which also fills each entry's name field from its reportType. ToList then
			// materialises the sorted result before it is stored.
			if (Reports == null)
				Reports = new List<Report>
				{
					new Report(ReportType.Correspondence, ReportCategory.CategoryType.Demographics, "A multi-faceted report used for narrowing down patient groups based on varying criteria; ranging from, but not limited to: Patient demographics, diagnosis codes, last exam, glasses/contact orders, prescribed medication, etc. This report is primarily used for marketing."),
					new Report(ReportType.Recall, ReportCategory.CategoryType.Demographics, "A report that generates a list of patients that are due for another appointment. This report has three different reporting methods: Full Recall Report, Confirmation Report, and Contact Old Patients. The Full Recall Report pulls the recall information from the Patients section of Crystal under the Additional Info tab to determine if a patient’s recall date falls within the user defined reporting period. The Confirmation Report uses the schedule section of Crystal to determine if a patient has an appointment during the specified reporting period. The Contact Old Patients Report uses information from the Billing section of Crystal to determine if the patient’s last full exam falls within the specified reporting period. This last report is generally used by practices that do not use the recall functionality of Crystal but still wish to contact patients periodically."),
					new Report(ReportType.Referrals, ReportCategory.CategoryType.Demographics, "This report provides an overview of the number of patients referred to your office by specific referral type and a user specified date range based off when the patient was created. To display a detailed list of patients with a particular type of referral, double-click a line in the listing to display the Referral Report detail screen."),
					new Report(ReportType.InsuranceGroupVolumeDoc, ReportCategory.CategoryType.Demographics, "A report used for Medicare audits. This report shows insurance, date of service, provider NPI, insurance ID, billing TIN, source and invoice number."),
					new Report(ReportType.PatientInsurance, ReportCategory.CategoryType.Demographics, "A report showing the number of patients insured and the number of patients not insured. The report categorizes by the year - however, clicking on the specific year breaks the report down into different months."),
					new Report(ReportType.Registry, ReportCategory.CategoryType.Demographics, "This report displays all non-voided invoices and is for ACI information for MIPS."),
					new Report(ReportType.Schedule, ReportCategory.CategoryType.Schedule, "This report provides an overview of the number of scheduled appointments - by patient type - for a user-defined reporting period. Double-click on an appointment type to display the detailed list of patients for that type. From there you can double-click on a patient name to display the appointment information for that appointment. Many of the buttons on this report allow you to export the file in specific formats needed for various purposes. \"Export File\" allows you to save the file as a .txt file with patient name and appointment day/time. \"Ins Verification\" allows you to save the report as a .csv (Microsoft Excel) file with all the information needed to for Gateway insurance verification. \"WebSystem3\" allows you to save the report as a .csv (Microsoft Excel) file with all of the information needed for Web Systems 3 insurance verification. \"Send to MS Word\" sends the information to a user-created MS Word template."),
					new Report(ReportType.SignInSignOut, ReportCategory.CategoryType.Schedule, "This report displays a list of patients within a user-defined date range. This report displays various criteria ranging from but not limited to: sign-in date, patient name, sign-in time, sign-out time, total time spent, time spent waiting, time being assisted, time with doctor, and the employee who helped the patient. The report also shows the totals and averages of each criteria."),
					new Report(ReportType.ABBAnalyze, ReportCategory.CategoryType.Financial, "ABB Analyze"),
					new Report(ReportType.Invoice, ReportCategory.CategoryType.Financial, "This report displays a list of invoices created within a specified time period. This report shows: Invoice Number, Patient Billed, Patient Payments, Adjustments, etc. Double-clicking on any given name will bring you to the corresponding invoice."),
					new Report(ReportType.BillingCode, ReportCategory.CategoryType.Financial, "Gives a comprehensive breakdown on billing codes used within a user-defined date range. The report can also give a specific breakdown of billing codes used based on Insurance and Doctor. Double-clicking on the billing code displays when, what patient, and what doctor was billed that code."),
					new Report(ReportType.Daily, ReportCategory.CategoryType.Financial, "Similar to the Daily Production Report, but more generalized. The report breakdown is not based on production group but rather by overall monies collected for that day (ex. Cash, Check, Credit Card, etc.) Within this report, you can access a Day Sheet and Transaction Log showing a comprehensive breakdown of what each patient’s charges are. This report will also show how many voided invoices, quotes, open routing slips and open medical records Crystal has."),
					new Report(ReportType.DailyProduction, ReportCategory.CategoryType.Financial, "Gives a comprehensive breakdown on all charges for a particular day. Charges are broken down by production group (ex. Frames, Professional Services, Contact Lenses, etc.) Each production group can be expanded to show patient charges. These production groups are set up by the user in the Admin section of Crystal in the Billing section. This report would be used at the end of the day to balance your deposit."),
					new Report(ReportType.MultiDay, ReportCategory.CategoryType.Financial, "This report provides the same information and options as the Daily Report, except that this report is generated for a user-defined date range rather than a single day."),
					new Report(ReportType.MultiDayProduction, ReportCategory.CategoryType.Financial, "This report provides the same information and options as the Daily Production Report, except that this report is generated for a user-defined date range rather than a single day."),
					new Report(ReportType.InsuranceReceivable, ReportCategory.CategoryType.Financial, "A report giving a comprehensive breakdown on past due insurance balances per patient. The start and end dates are not applicable to this report. This report can be filtered to show specific insurances and their balances. You can also post mass insurance checks in this report either manually or by contacting your clearing house and obtaining an 835 remit file for posting checks automatically."),
					new Report(ReportType.InsuranceReceivableAsOfDate, ReportCategory.CategoryType.Financial, "Similar to the Insurance Receivables Report but with the ability to run the report from a particular starting date."),
					new Report(ReportType.InsuranceReceivableByInsurance, ReportCategory.CategoryType.Financial, " Similar to the two previous reports, this report gives a past due breakdown based on insurance companies. This report can be expanded to show which invoices go with which insurance."),
					new Report(ReportType.PatientReceivable, ReportCategory.CategoryType.Financial, "A report showing a list of all patients with a balance on their account. This report has filters allowing the user to view patients by certain providers and time frames. You are able to view a detailed listing of billings and payments for a selected account and the corresponding invoice."),
					new Report(ReportType.PatientReceivableAsOfDate, ReportCategory.CategoryType.Financial, "This report provides the same information and options as the Patients Receivables Report, except that this report give the user the ability to run the report from a certain starting date."),
					new Report(ReportType.PatientsWithCredit, ReportCategory.CategoryType.Financial, "A report showing a list of all patients with credits on their account. This report has the same functionality as the Patients Receivables Report."),
					new Report(ReportType.Sales, ReportCategory.CategoryType.Financial, "This report shows a recap of billing activities - within a user-defined reporting period - for the billing codes selected during the report setup. The Sales Report shows a list of categories to which billing codes are assigned, the quantity of items for each category, and the billing totals by category. Alternatively, it is possible to select a saved sales report from the Saved Sales Report menu. When a saved sales report is selected, the appropriate billing codes are selected automatically. Saved Sales Reports are created and managed in the Admin section of Crystal under the Reports tab. To view the patient’s invoice in the sales report, click on the desired line in the listing."),
					new Report(ReportType.SalesPayment, ReportCategory.CategoryType.Financial, "This report shows a recap of all payments for a particular category/CPT code. Categories are user-defined and set up when creating billing codes in Crystal. This report has the same functionality as the Sales Report."),
					new Report(ReportType.MiscPayment, ReportCategory.CategoryType.Financial, "A report showing payments made under the miscellaneous billing category. The features and functions of this report are the same as the Sales Report."),
					new Report(ReportType.Claims, ReportCategory.CategoryType.Financial, "Gives a comprehensive breakdown of current and processed claims. Double-clicking on a patient name will display the invoice or the CMS form needed. Open claims can be added to the batch from this report. It is recommended to run this report daily to catch any invoices that may not have been added to the batch. Note: If you select “Invoice” instead of “CMS” before you generate the report, it will give a complete list of all invoices created with insurance for the date range selected, regardless if a CMS Form was generated or not."),
					new Report(ReportType.CustomInvoice, ReportCategory.CategoryType.Financial, "A report used to show a list of already-created invoices within a designated time period. This report can be customized to show the fields you want. Once customized, the same custom report can be returned to any time you wish.  Run the report, then click on “options” to see the variables available."),
					new Report(ReportType.HighestRevenuePatients, ReportCategory.CategoryType.Financial, "A report used to rank patients from the highest revenue to the least. The amount paid is split up between the amount paid by the patient and by insurance, and it also displays the total amount paid. This report can be sorted by a top percentage or by a top number of patients, and can also be sorted by all doctors or each doctor. Double-clicking on the patient displays the billing page for that patient."),
					new Report(ReportType.EmployeeSales, ReportCategory.CategoryType.Financial, "This report lists each employee and the quantity of the following list of items the employee has sold: frames, coatings, lenses, materials, and tints. The report also shows the total amount for the location. The report can be run based on a specific date range selected by the user."),
					new Report(ReportType.CheckNumber, ReportCategory.CategoryType.Financial, "Gives a comprehensive list of check numbers within a user define date range. The report can be specified into either Insurance Payments or Patient Payments. The report displays the check number, the quantity, and the total amount of the checks. Double-clicking on the name opens another list that breaks down each check by displaying the date, patient, invoice, check number, type and balance. Double-clicking again on the specific patient redirects the page to open the billing page of that specific patient."),
					new Report(ReportType.Payment, ReportCategory.CategoryType.Financial, "This report displays payments by both Patients and Insurances. The payments are grouped by Doctor and can be filtered to display by either Payment Location or Invoice Location."),
					new Report(ReportType.BillingService, ReportCategory.CategoryType.Financial, "This report displays the amount of Patient payments on Invoices which contain an Insurance transaction.  Typically only used by offices which use a Billing Service that charges for Non-Private Pay Invoices."),
					new Report(ReportType.ProfitKeeperDetails, ReportCategory.CategoryType.Financial, "A specialized report for Profit Keeper requested offices."),
					new Report(ReportType.ProfitKeeperSummary, ReportCategory.CategoryType.Financial, "A specialized report for Profit Keeper requested offices."),
					new Report(ReportType.ProfitKeeperTotals, ReportCategory.CategoryType.Financial, "A specialized report for Profit Keeper requested offices."),
					new Report(ReportType.CaptureRate, ReportCategory.CategoryType.Product | ReportCategory.CategoryType.Financial, "Displays the Capture Rate (% of Patients that purchased glasses/contact per Comprehensive Exam).  This Report has a Wizard in the Admin Section to assist in the setup of categories from the offices billing codes."),
					new Report(ReportType.ContactLens, ReportCategory.CategoryType.Product, "Gives a breakdown on contact lens orders and sales based on status (Created, Ordered, Delivered, etc.) These statuses are set up by the user in the Admin section of Crystal in the Defaults area under \"Contact Order Defaults.\" This report has a Normal View and a Status Change View. The Normal view gives the overall number based on status. The Status Change View gives a comprehensive breakdown on patient name; current status; date the order was created; ordered, delivered and dispensed."),
					new Report(ReportType.Frames, ReportCategory.CategoryType.Product, "Gives a comprehensive breakdown on frame orders based on status, frame sales and frame orders expected. This report is generated within a user specified time period.  Statuses (ex. Ordered, Pending, Patient Called, Dispensed, etc.) are created by the user in the Admin section of Crystal in the Defaults area then Frame Page Defaults."),
					new Report(ReportType.VisionWebFrames, ReportCategory.CategoryType.Product, "This report show all non-dispensed VisionWeb orders and the current status of each order. Double-click on an item in the list to view the order."),
					new Report(ReportType.HearingAid, ReportCategory.CategoryType.Product, ""),
					new Report(ReportType.OrdersUpload, ReportCategory.CategoryType.Product, "This report provides a comprehensive breakdown of patient demographics based on Frame and Contact Lens Orders within a given date range."),
					new Report(ReportType.MedicalRecords, ReportCategory.CategoryType.MedicalRecords, "A report that can be used to show whether or not the doctor completed the record for that patient. In this report, the date of the exam is shown, as well as the patient name, doctor, prescription the patient has, and exams."),
					new Report(ReportType.ClinicalQualityMeasures, ReportCategory.CategoryType.MedicalRecords | ReportCategory.CategoryType.MeaningFulUse, "Gives a comprehensive breakdown on clinical quality measures and outcomes of patient care, observations, or treatment that relate to one or more quality aims for health care; such as effective, safe, efficient, patient-centered, equitable, and timely care. These results have no bearing on whether you pass or fail your Meaningful Use Attestation, as only the Core and Menu Measures are required."),
					new Report(ReportType.Diagnosis, ReportCategory.CategoryType.MedicalRecords, "Gives a list of all the Diagnosis Codes, the description, and the quantity of patients with each diagnosis based on a user defined date reange. Double clicking on the Diagnosis Code displays a new page with a list of patients diagnosed with that code and the dates of their diagnosis."),
					new Report(ReportType.TransformingClinicalPracticeInit, ReportCategory.CategoryType.MedicalRecords, "This report displays a list employees and the total number of patients they have seen. The list is broken down by ethnicity and how many of those patients have Medicare or Medicaid. This report is used for SNEPTN."),
					new Report(ReportType.HIESubmission, ReportCategory.CategoryType.MedicalRecords, "This report displays the Health Information Exchange Submission Report which shows the ID, HIE, Source, Patient, Submission Sent, Date and Status; and the response received, date, and status. This report can be run based on a specific date-and-time range."),
					new Report(ReportType.DataCompletion, ReportCategory.CategoryType.MedicalRecords, "This report assists offices that utilize HIE (Health Information Exchange) integrations with finding eligible patients whose data is not ready for HIE submission. \r\nThe parameters include a start and end date, whether to include patients set as test patients, the reporting period start and end year, which HIEs to use MIPS, which CQMs (Clinical Quality Measures) to include, and which doctors to include. \r\n\r\nDouble-clicking on a patient listed in the results with missing data will display the traditional HIE data completion prompt for that patient. \r\nA user can also force the triggering of HIE submission for all of the patients listed in the results. \r\nThis report takes advantage of machines with multiple CPU cores. \r\n\r\nClincal Quality Measure Report(2017, AOA / MIPS) \r\n\r\nThis report calculates and displays individual and aggregated patient CQM(Clinical Quality Measure) data for a specified reporting period. \r\nThe parameters include the patients to be included(all or selected), whether to include test patients, doctors to include, the reporting period start and end date, which standard(MU, AOA), which version of a standard(2019), and which measures to include. \r\nUsers can also import patient data for QRDA Category 1 CCDs, and choose to include those imported patients specifically. \r\nUsers can export the aggregated results as a QRDA Category 3 CCD or export individual patient data as QRDA Category 1 CCDs. \r\n\r\nMeaningful Use Report(2018, MU3) \r\n\r\nThis report calculates and displays aggregated patient Meaningful Use data for a specified reporting period. \r\nThe parameters include the patients to be included(all or selected), whether to include test patients, locations to include, doctors to include, the reporting period start and end date, the icentive programs to include(MU Stage, ACI), and the measures to include."),
					new Report(ReportType.ClinicalQualityMeasuresMU3, ReportCategory.CategoryType.MeaningFulUse, "Gives a comprehensive breakdown on clinical quality measures and outcomes of patient care, observations or treatment that relate to one or more quality aims for health care; such as effective, safe, efficient, patient - centered, equitable, and timely care.These results have no bearing on whether you pass or fail your Meaningful Use Attestation as only the Core and Menu Measures are required."),
					new Report(ReportType.MeaningfulUse, ReportCategory.CategoryType.MeaningFulUse, "A report showing the necessary data to provide evidence of Meaningful Use."),
					new Report(ReportType.MeaningfulUseMeasures, ReportCategory.CategoryType.MeaningFulUse, "A report showing the necessary data to provide evidence of Meaningful Use. This report shows core measures and menu items relevant to an Optometry practice. It also shows numerator, denominator, and percent usage for each measure."),
					new Report(ReportType.CriticalCriteria, ReportCategory.CategoryType.MeaningFulUse, "Gives a breakdown of the different types of exams and how many new patients or previous patients had an exam of that specific type within a user defined time period. The report categorizes by the year; however, clicking on the specific year breaks the report down into different months. This report can also be separated by each location, or all locations."),
					new Report(ReportType.E_PrescribingMuUse, ReportCategory.CategoryType.MeaningFulUse, "A report showing Meaningful Use data on E-Prescribing"),
					new Report(ReportType.VspEligibleMembers, ReportCategory.CategoryType.Integrations, "This report can be used by offices with VSP Integration. This report is used to see the patients that have not used their benefits for the year."),
					new Report(ReportType.UserLog, ReportCategory.CategoryType.Logs, "This report shows all activities performed by all users. There are six different criteria to select from when setting up the report. By default all options are selected to include all patients."),
					new Report(ReportType.MedicalRecordsChangeLog, ReportCategory.CategoryType.MedicalRecords | ReportCategory.CategoryType.Logs, "A report that shows every change that has been made to medical records during a user-specified reporting period. This report can display all changes to a medical record, or the user can specify fields that have been changed within the medical record."),
					new Report(ReportType.TimeClock, ReportCategory.CategoryType.Logs, "This report shows a comprehensive breakdown on employees' clock in/clock out times for a user-defined reporting period. You are able to view scheduled times, clocked time, and the difference, if any, between the two. This report can be exported out of Crystal and saved as a .csv file (Microsoft Excel)."),
					new Report(ReportType.DoctorReportCard, ReportCategory.CategoryType.Demographics | ReportCategory.CategoryType.Schedule | ReportCategory.CategoryType.Financial | ReportCategory.CategoryType.Product | ReportCategory.CategoryType.MedicalRecords, "This report compares the demographic, medical record, schedule and financial statistics between different doctors, doctor groups and locations."),
					new Report(ReportType.VSPClaims, ReportCategory.CategoryType.Integrations | ReportCategory.CategoryType.Financial, "Gets List Of VSP Claims between dates."),
					new Report(ReportType.AssignedInvoice, ReportCategory.CategoryType.Financial, "Find Invoices Assigned To Incorrect Provider")
				}.OrderBy(r => r.Name).ToList();
			// Returns the cached instance itself; nothing here copies it.
			return Reports;
		}

		/// <summary>
		/// Narrows the catalogue by product version and the ProfitKeeper setting only. Per-employee
		/// rights are not checked here and are left to each entry's Visibility.
		/// </summary>
		static public List<Report> GetViewableReports()
		{
			// This is the same list instance that GetReports caches in Reports.
			List<Report> reports = GetReports();
			// Built up by three independent checks that match the version and ProfitKeeper checks
			// in Visibility.
			List<ReportType> excludeReports = new List<ReportType>();

			// Outside the vision product, the same six types that Visibility collapses are
			// dropped.
			if (!CrystalGUI.isVision())
			{
				excludeReports.AddRange(new ReportType[] {
					ReportType.ContactLens,
					ReportType.Frames,
					ReportType.VisionWebFrames,
					ReportType.VspEligibleMembers,
					ReportType.CriticalCriteria,
					ReportType.EmployeeSales
				});
			}

			// Hearing Aid is excluded only when both checks hold, so it stays listed for VisionAudio or
			// Audio.
			if (CrystalGUI.currentVersion != CrystalGUI.Version.VisionAudio &&
				CrystalGUI.currentVersion != CrystalGUI.Version.Audio)
			{
				excludeReports.Add(ReportType.HearingAid);
			}

			// ProfitKeeper entries stay only when the ini flag reads true.
			if (!IniSettings.GetIniValue<bool>(IniSettings.Settings.Enable_ProfitKeeper))
			{
				excludeReports.Add(ReportType.ProfitKeeperDetails);
				excludeReports.Add(ReportType.ProfitKeeperSummary);
				excludeReports.Add(ReportType.ProfitKeeperTotals);
			}

			// Removes each entry whose reportType matches any collected type. If no type was
			// collected, no entry is removed.
			reports.RemoveAll(r => excludeReports.Contains(r.reportType));

			return reports;
		}

		/// <summary>
		/// Returns the same text as Name and fills name in the same lazy way, so code that formats
		/// the object as text gets the display name.
		/// </summary>
		public override string ToString()
		{
			if (string.IsNullOrEmpty(name)) name = MeldeVo.GetEnumDescription(reportType);
			return name;
		}
		/// <summary>
		/// Returns the custom report kind as an int taken from the repType tag in xml. A value of 0
		/// yields 1 (salesReport); any other value passes through unchanged. For example, repType 2
		/// gives 2 (salesPaymentReport), and a value with no enum member, such as 7, comes back as
		/// 7.
		/// </summary>
		public int getCustomReportType()
		{
			// The tag is read twice: once for the zero test and once for the result.
			return CNIcomponent.getIntFromXML(this.xml, "repType") == 0 ? (int)CustomReportType.salesReport : CNIcomponent.getIntFromXML(this.xml, "repType");
		}

		/// <summary>
		/// Declared to satisfy INotifyPropertyChanged.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
