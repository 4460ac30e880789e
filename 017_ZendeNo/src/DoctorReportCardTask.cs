/*
 * Runs the doctor report card task. It checks that the passed task data is the right type, reuses
 * or creates a progress tracker, and validates the required selections. Only then does it call
 * retrieveData followed by generateReportData. Each validation failure is written to both the
 * error tracker and the log, and all failures are recorded before the task stops.
 */
using System;
using normeto.libs;
using System.Drawing;
using ElteVel;
using normeto.opti.utilities;
using NORMETO_WPF_UI.Views;
using ProgressTracker = NORMETO_WPF_UI.Views.ProgressTracker;
using VelteRix;
using System.Security.Cryptography;
using System.Reflection.Emit;

namespace ZendeNo
{
	public partial class DoctorReportCardTask : NORMETOTask
	{
		public DoctorReportCardTask(bool willWaitOn) : base(willWaitOn)
		{
		}


		/// <summary>
		/// Static entry point that takes the base task data type and throws a plain Exception when
		/// it is null or not DoctorReportCardTaskData.
		/// </summary>
		public static void runReport(NORMETOTaskData data)
		{
			if (data == null || !(data is DoctorReportCardTaskData))
			{
				throw new Exception();
			}
			DoctorReportCardTaskData DoctorReportCardData = (DoctorReportCardTaskData)data;

			string logStr = NORMETOStackTrace.getTypeAndMethodStr() + "starting";
			NORMETOLog.printToLog(logStr);
			// Returns before any progress or validation work if the thread wrapper reports
			// cancellation.
			if (ThreadWrapper.cancelled(DoctorReportCardData.threadWrap))
			{
				return;
			}
			ProgressTracker progressTracker = null;
		
			// When no tracker was supplied, a new one is stored back on the data so later steps
			// share it, and the first ProgressView found in ctrlList, if any, is bound to it.
			if ((DoctorReportCardData.progressTracker == null))
			{
				ProgressView progressView = null;
				if (ValneVo.NotNullOrEmpty(DoctorReportCardData.ctrlList))
				{
					foreach (object obj in DoctorReportCardData.ctrlList)
					{
						if (obj is ProgressView)
						{
							progressView = (ProgressView)obj;
							break;
						}
					}
				}
				progressTracker = new ProgressTracker(progressView, 1);
				DoctorReportCardData.progressTracker = progressTracker;
				if ((progressView != null))
				{
					progressView.initFromProgressTracker(progressTracker, DoctorReportCardData.threadWrap);
				}
			}
			else
			{
				progressTracker = (ProgressTracker)DoctorReportCardData.progressTracker;
			}

			progressTracker.addLog(logStr);

			bool hasError = false;
		

			// Employees or locations are enough on their own, so this is an error only when both
			// lists are empty.
			if (!ValneVo.NotNullOrEmpty(DoctorReportCardData.selEmpEntityWrapList) && !ValneVo.NotNullOrEmpty(DoctorReportCardData.selLocList))
			{
				hasError = true;
				logStr = NORMETOStackTrace.getTypeAndMethodStr() + "Error: Employee list and Location list are empty";
				NORMETOErrorTracker.addStr(ref DoctorReportCardData.errorTracker, logStr, true);
				NORMETOLog.printToLog(logStr, Color.DarkRed);
			}

			if (!ValneVo.NotNullOrEmpty(DoctorReportCardData.dateTimeStartEndList))
			{
				hasError = true;
				logStr = NORMETOStackTrace.getTypeAndMethodStr() + "Error: Date Range list is empty";
				NORMETOErrorTracker.addStr(ref DoctorReportCardData.errorTracker, logStr, true);
				NORMETOLog.printToLog(logStr, Color.DarkRed);
			}

			if (!ValneVo.NotNullOrEmpty(DoctorReportCardData.dataCategoryList))
			{
				hasError = true;
				logStr = NORMETOStackTrace.getTypeAndMethodStr() + "Error: Data Category list is empty";
				NORMETOErrorTracker.addStr(ref DoctorReportCardData.errorTracker, logStr, true);
				NORMETOLog.printToLog(logStr, Color.DarkRed);
			}

			// All three checks run before this point, so every missing parameter is recorded
			// rather than just the first.
			if (hasError)
			{
				logStr = NORMETOStackTrace.getTypeAndMethodStr() + "Error: parameter missing or invalid, stopping";
				NORMETOErrorTracker.addStr(ref DoctorReportCardData.errorTracker, logStr, true);
				NORMETOLog.printToLog(logStr, Color.DarkRed);
				return;
			}

			retrieveData(data);
			generateReportData(data);

			logStr = NORMETOStackTrace.getTypeAndMethodStr() + "complete";
			progressTracker.addLog(logStr);
			NORMETOLog.printToLog(logStr);
		}
	}
}
