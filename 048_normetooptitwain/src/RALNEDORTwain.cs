/*
 * Runs a hidden WinForms process that reads its command line to select a TWAIN scanner, start a
 * scan, or both, and reports results as XML on standard output. The constructor calls run
 * synchronously, so argument parsing, selection and the start of acquisition all happen before
 * Application.Run shows the form. Every exit goes through the static kill, which reaches the form
 * through the static _this. MainFrame.twain is shared state: the select-result and scan-result
 * paths dispose its data source manager and clear it before calling kill.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using normeto.libs.Twain;
using normeto.opti.utilities;

namespace normeto.opti.twain
{
	public class RALNEDORTwain : Form
	{
		private System.Windows.Forms.Timer timer;
		private static RALNEDORTwain _this;

		public RALNEDORTwain()
		{
			timer = new System.Windows.Forms.Timer();
			timer.Interval = (90000); // 1m 30sec
			timer.Tick += new EventHandler(Timer_Tick);
			// Only in debug mode does the timer start, so a debug run is ended by Timer_Tick after
			// the interval even if no scan event arrives; otherwise the process ends only through
			// kill from run or the scan handlers.
			var debug = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Debug);
			if(debug)
				timer.Start();
			// _this must be set before run, because run and the static handlers reach the form
			// only through kill.
			_this = this;
			NORMETOLog.printToLog("Timer Started [" + timer.Interval + "] " + DateTime.Now);

			try {
				run();
			} catch(Exception) {
				kill();
			}
			// Reached only when run returns without killing the process, which happens only after
			// Acquire has been called without throwing.
			NORMETOLog.printToLog("Stopping " + DateTime.Now);
		}

		/// <summary>
		/// Same run-then-kill-on-failure sequence as the constructor, in the shape of a
		/// DoWorkEventHandler.
		/// </summary>
		private void Bw_DoWork(object sender, DoWorkEventArgs e)
		{
			
			try {
				run();
			} catch(Exception) {
				kill();
			}
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			NORMETOLog.printToLog("Timer Ended " + DateTime.Now);
			kill();
		}

		/// <summary>
		/// Each of the three steps has its own empty catch, so a throw while closing the form or
		/// killing the process still lets the later steps run.
		/// </summary>
		private static void kill() {
			try { _this.Close(); } catch { }
			try {
				NORMETOLog.printToLog("Killing Process");
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			} catch(Exception) { }
			try { Environment.Exit(0); } catch(Exception) { }
		}

		protected override void OnLoad(EventArgs e)
		{
			// These three settings keep the form out of sight and off the taskbar while it hosts
			// the message loop.
			Visible = false; // Hide form window.
			this.ShowInTaskbar = false; // Remove from taskbar.
			this.Opacity = 0; //hides form
			base.OnLoad(e);
		}
		static void run()
		{
			StringBuilder sbDebug = null;
			// GetCommandLineArgs puts the executable path at index 0; it is logged but never read
			// as a value, because every value check needs i > 0.
			var args = Environment.GetCommandLineArgs();
			sbDebug = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + " args:");
			if(NORMETOArray.NotNullOrEmpty(args))
			{
				foreach(var arg in args)
					sbDebug.Append(" " + arg);
			}
			else
				sbDebug.Append(" EMPTY");
					
			NORMETOLog.printToLog(sbDebug.ToString());
			bool bSelect = false;
			bool bScan = false;
			var imageType = MainFrame.imageType.TIFF;
			string filePath = null;
			bool bDialog = true;
			try {
				if(args != null && args.Length > 0) {
					// Switches are matched by exact, case-sensitive Equals, and a value is the
					// argument right after its switch; /select and /scan are tested first, so a
					// value spelled like one of them counts as that flag. Example: prog.exe /scan
					// /imageType PNG /showDialog 0 gives bScan true, PNG, bDialog false and
					// filePath null.
					for(int i = 0; i < args.Length; i++) {
						string arg = args[i];
						if(arg.Equals("/select"))
							bSelect = true;
						else if(arg.Equals("/scan"))
							bScan = true;
						else if(i > 0 && args[i-1].Equals("/imageType")) {
							// Any value other than exactly JPEG or PNG leaves the TIFF default.
							if(arg.Equals("JPEG"))
								imageType = MainFrame.imageType.JPEG;
							else if(arg.Equals("PNG"))
								imageType = MainFrame.imageType.PNG;
						}
						else if(i > 0 && args[i-1].Equals("/filePath")) {

							filePath = arg;
							// Removes every double quote in the value, not only surrounding ones.
							filePath = filePath.Replace("\"", string.Empty);
						}
						else if(i > 0 && args[i-1].Equals("/showDialog")) {
							// Only the exact value 0 turns the dialog off; any other value leaves
							// it on.
							if(arg.Equals("0"))
								bDialog = false;
						}
					}
				}
			} catch(Exception e) {
				NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to read args" + VelteRix.NORMETO_System_Exception.printMessage(e));
				kill();
			}

			// kill ends the process, so nothing below runs when neither /select nor /scan was
			// given.
			if(bSelect == false && bScan == false) {
				NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "not selecting or scanning, stopping");
				kill();
			}

			if(bSelect) {
				Twain ts = new Twain();
				// Starts true so that Select returning false and Select throwing are both handled
				// as failure.
				bool bMajorFailure = true;
				try {
					if(ts.Select(normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.useDefTwain))) {
						bMajorFailure = false;
						// Records the successful selection in the INI settings.
						normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.twainSelected, "1");
					}
				} catch(Exception e) {
					NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to select scanner" + VelteRix.NORMETO_System_Exception.printMessage(e));
				}

				// On failure two results are printed: this Error message, then
				// SelectComplete with Success false.
				if(bMajorFailure) {
					try {
						TwainOutput twainOutput = new TwainOutput();
						twainOutput.PurposeProp = TwainOutput.Purpose.Error;
						twainOutput.MessageTitle = "No Twain Compliant Devices Found";
						twainOutput.MessageBody = "Please install a Twain compliant device before selecting this option.  This may require a restart of GarteLix.";

						var cliResult = Utilities.XmlSerializeToString(twainOutput);
						NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "twainOutput XML: " + (!string.IsNullOrEmpty(cliResult) ? cliResult : "EMPTY"));
						if(!string.IsNullOrEmpty(cliResult))
							Console.WriteLine(cliResult);
					}
					catch(Exception e) {
						NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to write TwainOutput XML to console" + VelteRix.NORMETO_System_Exception.printMessage(e));
					}
				}

				// With both /select and /scan, a successful select falls through to scanning
				// instead of ending here; a failed select ends the process even when a scan was
				// requested.
				if(bScan == false || bMajorFailure) {
					try {
						if(MainFrame.twain != null) {
							if(MainFrame.twain._dataSourceManager != null) {
								NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "disposing MainFrame.twain._dataSourceManager");
								MainFrame.twain._dataSourceManager.Dispose();
							}
							MainFrame.twain = null;
						}
					} catch(Exception e) {
						NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to dispose MainFrame.twain._dataSourceManager" + VelteRix.NORMETO_System_Exception.printMessage(e));
					}

					try {
						TwainOutput twainOutput = new TwainOutput();
						twainOutput.PurposeProp = TwainOutput.Purpose.SelectComplete;
						// Success is false exactly when the Error message above was printed.
						twainOutput.Success = !bMajorFailure;
						var cliResult = Utilities.XmlSerializeToString(twainOutput);
						NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "twainOutput XML: " + (!string.IsNullOrEmpty(cliResult) ? cliResult : "EMPTY"));
						if(!string.IsNullOrEmpty(cliResult))
							Console.WriteLine(cliResult);
					}
					catch(Exception e) {
						NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to write TwainOutput XML to console" + VelteRix.NORMETO_System_Exception.printMessage(e));
					}

					kill();
				}
			}

			if(bScan) {
				try {
					MainFrame mf = new MainFrame();
					// Acquire is handed the two handlers below; both end the process through kill,
					// and the scan settings come from the parsed arguments and the INI useDefTwain
					// value.
					mf.Acquire(filePath, imageType, new EventHandler(twainScanAF), new EventHandler(DataSource_Dispose), normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.useDefTwain), bDialog);
				} catch(Exception e) {
					NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to initiate scanning" + VelteRix.NORMETO_System_Exception.printMessage(e));
					kill();
				}
			}
		}

		/// <summary>
		/// Ends the process without writing any XML.
		/// </summary>
		private static void DataSource_Dispose(object sender, EventArgs e)
		{
			NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "DataSource Disposal event triggered");
			kill();
		}

		private static void twainScanAF(object sender, EventArgs e)
		{
			NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "TwainScanAF event triggered");
			// sender carries the scan result as a boxed bool. Only true prints ScanComplete.
			// Otherwise no XML is written, so the caller gets no result.
			if(sender != null && sender is bool && ((bool)sender) != false)
			{
				try {
					TwainOutput twainOutput = new TwainOutput();
					twainOutput.PurposeProp = TwainOutput.Purpose.ScanComplete;
					twainOutput.Success = true;
					var rslt = Utilities.XmlSerializeToString(twainOutput);
					NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "twainOutput XML: " + (!string.IsNullOrEmpty(rslt) ? rslt : "EMPTY"));
					if(!string.IsNullOrEmpty(rslt))
						Console.WriteLine(rslt);
				}
				catch(Exception ex) {
					NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to write TwainOutput XML to console" + VelteRix.NORMETO_System_Exception.printMessage(ex));
				}

				// Disposal runs after the XML is written, so the ScanComplete result reaches the
				// console even if disposal throws.
				try {
					if(MainFrame.twain != null) {
						if(MainFrame.twain._dataSourceManager != null) {
							NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "disposing MainFrame.twain._dataSourceManager");
							MainFrame.twain._dataSourceManager.Dispose();
						}
						MainFrame.twain = null;
					}
				} catch(Exception ex) {
					NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to dispose MainFrame.twain._dataSourceManager" + VelteRix.NORMETO_System_Exception.printMessage(ex));
				}
				kill();
			} else {
				NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "sender is null, not bool, or false");
				try {
					if(MainFrame.twain != null) {
						if(MainFrame.twain._dataSourceManager != null) {
							NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "disposing MainFrame.twain._dataSourceManager");
							MainFrame.twain._dataSourceManager.Dispose();
						}
						MainFrame.twain = null;
					}
				} catch(Exception ex) {
					NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "failed to dispose MainFrame.twain._dataSourceManager" + VelteRix.NORMETO_System_Exception.printMessage(ex));
				}
				kill();
			}

			
		}
	}
}
