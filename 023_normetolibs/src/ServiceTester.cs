/*
 * A form that drives one of three background services, picked by the ServiceType given to the
 * constructor: the service monitor, the app updater or the HL7 sync. The constructor sends
 * NORMETOLog output to the form's text box, gets the matching service object, shows the
 * application mode and displays the form. Start, Stop and closing the form each pass the same
 * choice on to that object's start or cancel call. Clear All does work only in HL7 mode, where it
 * blanks stored HL7 XML and drops both sets of HL7 entity tables.
 */
using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.libs
{
	public partial class ServiceTester : Form
	{
		private ServiceMonitor serviceMonitor;
		private normeto.libs.Update.UpdateSync updateSync;
		private HL7Sync hl7Sync;
		/// <summary>
		/// Only the field that matches this value is assigned, and every handler branches on it in
		/// the same order, so the other two fields stay null.
		/// </summary>
		private RensaFen.ServiceType serviceType;

		public ServiceTester(RensaFen.ServiceType serviceType)
		{
			InitializeComponent();
			this.FormClosing += this_FormClosing;
			this.serviceType = serviceType;
			// Sends log output into outputRTB, so messages printed through NORMETOLog show up on
			// this form.
			NORMETOLog.outputRtb = outputRTB;
			// If serviceType matches none of the three cases, no service field is set and the
			// buttons and form closing do nothing.
			if (this.serviceType.Equals(RensaFen.ServiceType.ServiceMonitor))
				this.serviceMonitor = ServiceMonitor.getServiceMonitor();
			else if (this.serviceType.Equals(RensaFen.ServiceType.Updater))
				this.updateSync = normeto.libs.Update.UpdateSync.getUpdateSync();
			else if (this.serviceType.Equals(RensaFen.ServiceType.Hl7))
				this.hl7Sync = HL7Sync.Hl7Sync_all;
			mode2Lbl.Text = MeldeVo.GetEnumDescription(RensaFen.getAppInfo().ApplicationProp);
			this.Show();
		}

		/// <summary>
		/// Makes the same calls as stopBtn_Click, so closing the window cancels the service just as
		/// Stop does.
		/// </summary>
		private void this_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.serviceType.Equals(RensaFen.ServiceType.ServiceMonitor))
				this.serviceMonitor.cancel();
			else if (this.serviceType.Equals(RensaFen.ServiceType.Updater))
				this.updateSync.cancelUpdateApps(bwsStopped);
			else if (this.serviceType.Equals(RensaFen.ServiceType.Hl7))
				this.hl7Sync.cancelSyncAll(bwsStopped);
		}

		private void startBtn_Click(object sender, EventArgs e)
		{
			if (this.serviceType.Equals(RensaFen.ServiceType.ServiceMonitor))
				this.serviceMonitor.start();
			else if (this.serviceType.Equals(RensaFen.ServiceType.Updater))
				this.updateSync.startUpdateApps();
			else if (this.serviceType.Equals(RensaFen.ServiceType.Hl7))
				this.hl7Sync.startSyncAll();
		}

		private void clearAllBtn_Click(object sender, EventArgs e)
		{
			// The ServiceMonitor and Updater branches are empty, so only HL7 mode clears anything.
			if (this.serviceType.Equals(RensaFen.ServiceType.ServiceMonitor))
			{
			}
			else if (this.serviceType.Equals(RensaFen.ServiceType.Updater))
			{
			}
			else if (this.serviceType.Equals(RensaFen.ServiceType.Hl7))
			{
				int a;
				// Clears the stored HL7 XML on every patient row before the entity tables are
				// removed.
				a = NORMETOAdmin.Admin.runUpdate("update patients set patient_hl7_xml = null");
				List<SqlTableWrapper> tables;

				//Instead of checking if the HL7BaseEntities because the INIDATA might be incorrect instead check just getTables
				tables = SqlHandler.getTables(
						HL7BaseEntity.tableName,
						NORMETOAdmin.INI_FID_Types.HL7Entity_Count,
						RensaFen.DatabaseLocation.Local
					);
				// Each table that getTables returns is truncated and then dropped; a null or empty
				// result skips straight to resetting the count.
				if (tables != null && tables.Count > 0)
				{
					foreach (SqlTableWrapper table in tables)
					{
						a = NORMETOAdmin.Admin.runUpdate("truncate table " + table.tableNameRaw);
						a = NORMETOAdmin.Admin.runUpdate("drop table " + table.tableNameRaw);
					}
				}
				// Blanks the stored HL7Entity_Count, so it no longer describes the tables that
				// were just dropped.
				NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.HL7Entity_Count, string.Empty);

				// Repeats the same steps for the second set of tables, keyed by tableName2 and
				// HL7Entity2_Count.
				tables = SqlHandler.getTables(
						HL7BaseEntity.tableName2,
						NORMETOAdmin.INI_FID_Types.HL7Entity2_Count,
						RensaFen.DatabaseLocation.Local
					);
				if (tables != null && tables.Count > 0)
				{
					foreach (SqlTableWrapper table in tables)
					{
						a = NORMETOAdmin.Admin.runUpdate("truncate table " + table.tableNameRaw);
						a = NORMETOAdmin.Admin.runUpdate("drop table " + table.tableNameRaw);
					}
				}
				NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.HL7Entity2_Count, string.Empty);
			}
		}

		private void stopBtn_Click(object sender, EventArgs e)
		{
			if (this.serviceType.Equals(RensaFen.ServiceType.ServiceMonitor))
				this.serviceMonitor.cancel();
			else if (this.serviceType.Equals(RensaFen.ServiceType.Updater))
				this.updateSync.cancelUpdateApps(bwsStopped);
			else if (this.serviceType.Equals(RensaFen.ServiceType.Hl7))
				this.hl7Sync.cancelSyncAll(bwsStopped);
		}

		private void outputRTB_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+C passes through so text can still be copied, and every other key press is
			// suppressed, which stops the user from typing into the log.
			if (e.Control && e.KeyCode == Keys.C)
			{
				//no need for any special actions, so just exit
				return;
			}
			else
			{
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Callback handed to the Updater and HL7 cancel calls; it only writes its own name to the
		/// log.
		/// </summary>
		private void bwsStopped(object sender, ThreadCanceler_EventArgs e)
		{
			NORMETOLog.printToLog("normeto.libs.ServiceTester.bwsStopped(...)");
		}
	}
}
