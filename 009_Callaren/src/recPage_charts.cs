/*
 * Shows a patient's growth or BMI chart as a picture. It picks a sex-specific chart image and
 * draws onto it a table of dated measurements and one dot per measurement. The constructor stores
 * the patient, the medical records and an audit-log wrapper, ticks the menu item for the requested
 * chart type and calls displayPatient, which also adds audit-log view entries when logging is
 * enabled. The Chart Type menu items and the F5 toggle call displayPatient again with the other
 * type while keeping the two check marks exclusive. The drawn image can be saved as a PNG or JPEG
 * file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
	public partial class recPage_charts : Form
	{
		/// <summary>
		/// growth is 1 and bmi is 2; displayPatient compares against both members explicitly.
		/// </summary>
		public enum chartTypes { growth = 1, bmi };


		// Attributes  ----------------------------------------------------------------------------
		private StringFormat center;

		private NORMETOAdmin admin;
		private Patient pat;
		private MedComp[] mcs;
		/// <summary>
		/// Audit wrapper passed in by the caller; displayPatient adds the vitals view entries to
		/// it, separately from the patient-name entry it builds itself.
		/// </summary>
		AuditLog_RecordAction.AddWrapper alAddWrapMcs;


		// Constructor  ---------------------------------------------------------------------------
		public recPage_charts(NORMETOAdmin _admin, chartTypes type, Patient _pat, MedComp[] _mcs, AuditLog_RecordAction.AddWrapper alAddWrapMcs)
		{
			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

			admin = _admin;
			this.alAddWrapMcs = alAddWrapMcs;

			// Must run before the menu items and pictureBox1 are touched below, since they are
			// created there.
			InitializeComponent();


			center = new StringFormat();
			center.Alignment = StringAlignment.Center;

			pat = _pat;
			// pat and mcs must be set before displayPatient runs, as it reads both.
			mcs = _mcs;

			// Any value other than bmi ticks Growth.
			if (type == chartTypes.bmi) bMIToolStripMenuItem.Checked = true;
			else growthToolStripMenuItem.Checked = true;
			displayPatient(type);

			// Shows the form modelessly, so the constructor returns while the window stays open.
			Show();


			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		protected override void Dispose(bool disposing)
		{
			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		// Display Methods	--------------------

		private void displayPatient(chartTypes type)
		{
			// Any sex value other than 'F' gets the boys' charts; for a girl with a type outside
			// the enum the image set in the designer is kept.
			if (pat.patient_sex == 'F') // girl
			{
				if (type == chartTypes.bmi) pictureBox1.Image = Properties.Resources.girls_bmi;
				else if (type == chartTypes.growth) pictureBox1.Image = Properties.Resources.girls_size_weight;
			}
			else // boy
			{
				if (type == chartTypes.bmi) pictureBox1.Image = Properties.Resources.boys_BMI;
				else pictureBox1.Image = Properties.Resources.boy_size_weight;
			}
			Image image = pictureBox1.Image;

			// Draws directly onto the image the picture box shows, so the text and dots become
			// part of the image that Save writes out.
			Graphics gfx = Graphics.FromImage(image);


			// AUDIT LOG SECTION //
			AuditLog_RecordAction.AddWrapper alAddWrap = null;
			bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();


			// Audit Log: Add Record Entry for PATIENT NAME //
			if (auditLogIsEnabled)
			{
				AuditLog_RecordAction alPatient = new AuditLog_RecordAction(pat.acctid, null, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.RecordsPage, NORMETOAdmin.DataActionType.View, false, null, null, null);
				alAddWrap = new AuditLog_RecordAction.AddWrapper(alPatient);
				// Records that the patient's demographics were viewed before the name is drawn.
				AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying Patient name", new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics }, null);
			}

			// The name goes at the top of the chart, centered on x 440 because printText uses the
			// centered format.
			printText(gfx, pat.getName(out alAddWrap), new Point(440, 38));


			if (type == chartTypes.growth)
			{
				int counter = 0;		//used to keep track of how many fields are printed

				if (NORMETOArray.NotNullOrEmpty(mcs))
				{
					// AUDIT LOG: Adding Vitals Fields //
					if (mcs[0] != null && auditLogIsEnabled)
					{
						// Find all fields of interest //
						DataBean.MedRecSettings medSettings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings();
						// The audit entry names blood pressure (systolic and diastolic), weight and height fields,
						// whichever of them get printed.
						List<Field> fieldList = MedComp.getFieldsForFids(new List<int>() { MedComp.FID_BLOOD_SYSTOLIC, MedComp.FID_BLOOD_DIASTOLIC, MedComp.FID_WEIGHT, MedComp.FID_HEIGHT }, medSettings.fieldListFidSorted);

						// Build out a list of field subdatatypes //
						List<NORMETOAdmin.DataType> ignoreList = null;
						// Maps the blood pressure, weight and height fields to audit sub-data
						// types for the view entry.
						List<NORMETOAdmin.SubDataType> subDataList = MedComp.getSubDataTypeListForFids(false, fieldList, null, out ignoreList);

						// Add //
						AuditLog_RecordAction.convertAndAdd(alAddWrapMcs, NORMETOAdmin.DataActionType.View, null, subDataList, null);
					}


					for (int i = 0; i < mcs.Length; ++i)
					{
						// find bmi-value, height,
						int bmi = MedCompARRA.getBMI(mcs[i].xml);
						int height = MedCompARRA.getHeight(mcs[i].xml);
						int weight = MedCompARRA.getWeight(mcs[i].xml);
						int months = NORMETOAdmin.getAgeInMonths(pat.birthday, mcs[i].startDateTime);

						// A record is charted only for ages 24 to 1200 months and only if at least
						// one of bmi, height or weight is nonzero; a zero value means that measure
						// is left out below.
						if (months >= 24 && months <= 240 * 5 && (!(bmi == 0 && height == 0) || weight != 0))
						{
							// Each printed row sits 11 pixels below the previous one, e.g. the
							// third printed row (counter 2) is at y 136; skipped records leave no
							// gap.
							int y = 114 + 11 * counter;
							printText(gfx, NORMETOAdmin.displayDate(mcs[i].startDateTime), new Point(80, y));

							// age
							int years = months / 12;
							// Age text example: 30 months gives "2 yrs 6 mths", while 36 months
							// gives just "3 yrs".
							int months1 = months % 12;

							string str = years + " yrs";
							if (months1 != 0) str += " " + months1 + " mths";

							printText(gfx, str, new Point(132, y));

							// weight
							if (weight != 0) printText(gfx, MedCompARRA.getWeightStr(mcs[i].xml), new Point(185, y));
							// height
							if (height != 0) printText(gfx, MedCompARRA.getHeightStr(mcs[i].xml), new Point(235, y));

							// bmi
							if (bmi != 0) printText(gfx, addDot(bmi), new Point(285, y));


							// should find a better way
							float age1 = months / 12 + (months % 12 / 12f);


							// x grows 21.5 pixels per year from 63, e.g. age 2.5 years gives 63 +
							// 53 = 116; y falls 1.84 pixels per weight unit from 744, e.g. weight
							// 20 gives 744 - 36 = 708. Each dot is 6 by 6 pixels with its corner
							// at that point.
							if (weight != 0) gfx.FillEllipse(Brushes.Red, 63 + (int)(age1 * 21.5f), 744 - (int)(weight * 1.84), 6, 6);
							// Height shares the age axis with weight but is measured up from 881
							// at 10.23 pixels per unit.
							if (height != 0) gfx.FillEllipse(Brushes.Blue, 63 + (int)(age1 * 21.5f), 881 - (int)(height * 10.23), 6, 6);

							counter++;
						}
					}
				}
			}
			else if (type == chartTypes.bmi)
			{
				// The BMI table uses its own origin, row pitch and column positions because it is
				// drawn on a different chart image.
				int counter = 0;

				if (NORMETOArray.NotNullOrEmpty(mcs))
				{
					// AUDIT LOG: Adding Vitals Fields //
					if (mcs[0] != null)
					{
						// Find all fields of interest //
						DataBean.MedRecSettings medSettings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings();
						// Unlike the growth branch, these fields are looked up whenever the first
						// record is present, and only the audit entry depends on logging being
						// enabled.
						List<Field> fieldList = MedComp.getFieldsForFids(new List<int>() { MedComp.FID_BLOOD_SYSTOLIC, MedComp.FID_BLOOD_DIASTOLIC, MedComp.FID_WEIGHT, MedComp.FID_HEIGHT }, medSettings.fieldListFidSorted);

						if (auditLogIsEnabled)
						{
							// Build out a list of field subdatatypes //
							List<NORMETOAdmin.DataType> ignoreList = null;
							List<NORMETOAdmin.SubDataType> subDataList = MedComp.getSubDataTypeListForFids(false, fieldList, null, out ignoreList);

							// Add //
							AuditLog_RecordAction.convertAndAdd(alAddWrapMcs, NORMETOAdmin.DataActionType.View, null, subDataList, null);
						}
					}


					for (int i = 0; i < mcs.Length; ++i)
					{
						// find bmi-value, height,
						int bmi = MedCompARRA.getBMI(mcs[i].xml);
						int height = MedCompARRA.getHeight(mcs[i].xml);
						int weight = MedCompARRA.getWeight(mcs[i].xml);
						int months = NORMETOAdmin.getAgeInMonths(pat.birthday, mcs[i].startDateTime);

						if (months >= 24 && months <= 240 * 5 && (!(bmi == 0 && height == 0) || weight != 0))
						{
							// The 10.8-pixel row pitch is truncated per row, e.g. counter 3 gives
							// 92 + 32 = 124.
							int y = 92 + (int)(10.8 * counter);

							printText(gfx, NORMETOAdmin.displayDate(mcs[i].startDateTime), new Point(63, y));

							// age
							int years = months / 12;
							int months1 = months % 12;

							string str = years + " y";
							if (months1 != 0) str += " " + months1 + " m";

							printText(gfx, str, new Point(103, y));

							// weight
							if (weight != 0) printText(gfx, MedCompARRA.getWeightStr(mcs[i].xml), new Point(144, y));
							// height
							if (height != 0) printText(gfx, MedCompARRA.getHeightStr(mcs[i].xml), new Point(186, y));

							// bmi
							if (bmi != 0) printText(gfx, addDot(bmi), new Point(232, y));

							// bmi comments
							printText(gfx, MedCompARRA.getBMIComment(mcs[i].xml), new Point(310, y));


							// should find a better way
							float age1 = months / 12 + (months % 12 / 12f);

							// Only BMI is plotted here: x is 29 plus 24.56 pixels per year, y is
							// 916 minus 2.275 pixels per stored BMI unit (tenths, as addDot
							// formats them), e.g. 237 gives 916 - 539 = 377.
							if (bmi != 0) gfx.FillEllipse(Brushes.Red, 29 + (int)(age1 * 24.56f), 916 - (int)(bmi * 2.275), 6, 6);

							counter++;
						}
					}
				}
			}
		}

		// Utility Methods	--------------------
		private string addDot(int val)
		{
			// Turns a value stored in tenths into text with one decimal, e.g. 237 becomes 23.7 and
			// 5 becomes 0.5.
			return (val / 10) + "." + (val % 10);
		}

		private void printText(Graphics g, string text, Point loc)
		{
			// Draws in a 6-point serif font, centered horizontally on loc because of the shared
			// center format.
			g.DrawString(text, new Font(FontFamily.GenericSerif, 6), Brushes.Black, loc, center);
		}

		// Control Events Methods	--------------------

		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
		}


		// Toolstrip Methods

		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void printToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.DefaultExt = "png";
			saveFileDialog.Filter = "PNG FILES |*.png|JPEG FILES|*.jpg";
			saveFileDialog.FileName = "img.png";
			saveFileDialog.Title = "Save Chart to a File";
			DialogResult result = saveFileDialog.ShowDialog(this);

			if (result.Equals(DialogResult.OK))
			{
				string filename = saveFileDialog.FileName;
				// The format follows the extension: names ending in .jpg in any letter case are
				// saved as JPEG, and everything else, including .jpeg, as PNG.
				System.Drawing.Imaging.ImageFormat format = filename.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) ? System.Drawing.Imaging.ImageFormat.Jpeg : System.Drawing.Imaging.ImageFormat.Png;
				// Saves the image with the drawn table and dots, not the plain chart resource.
				pictureBox1.Image.Save(filename, format);
			}
		}

		private void changeChartTypeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// F5 toggle that reuses the click handlers, which ignore the null sender and
			// arguments.
			if (bMIToolStripMenuItem.Checked) growthToolStripMenuItem_Click(null, null);
			else bMIToolStripMenuItem_Click(null, null);
		}

		private void bMIToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Clicking the item that is already ticked does nothing, so the chart is not redrawn.
			if (!bMIToolStripMenuItem.Checked)
			{
				bMIToolStripMenuItem.Checked = true;
				growthToolStripMenuItem.Checked = false;

				displayPatient(chartTypes.bmi);
			}
		}

		private void growthToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Same guard as the BMI handler: only a switch of type redraws.
			if (!growthToolStripMenuItem.Checked)
			{
				bMIToolStripMenuItem.Checked = false;
				growthToolStripMenuItem.Checked = true;

				displayPatient(chartTypes.growth);
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{

		}

		private void button5_Click(object sender, EventArgs e)
		{

		}
	}
}// end of namespace
