/*
 * Restarts a fixed list of Windows services on a schedule through one shared monitor and a
 * System.Timers.Timer. start hands startTimer to a task, and startTimer works out the wait until
 * the next 6am, 7pm or midnight slot. The timer's handler runs startup, stops the timer, restarts
 * the services and then calls startTimer again for the following slot. Each lazily created field
 * is built under its own lock with a double-checked flag, so it is created only once.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.Timers;

namespace normeto.libs {
	public class ServiceMonitor {
		private readonly object timer_lockObj = new object();
		private static List<string> serviceNameList;
		private static bool serviceNameList_isInit = false;
		private static readonly object serviceNameList_lockObj = new object();
		private static ServiceMonitor mainServiceMonitor;
		private static bool mainServiceMonitor_isInit = false;
		private static readonly object mainServiceMonitor_lockObj = new object();
		private System.Timers.Timer timer;
		private DateTime? lastStartupDT = null;
		private EventHandlers eventHandlers;
		private bool eventHandlers_isInit = false;
		private readonly object eventHandlers_lockObj = new object();

        public static List<string> ServiceNameList
        {
			get {
				if (!serviceNameList_isInit) {
					lock (serviceNameList_lockObj) {
						if (!serviceNameList_isInit)  {
							// The services restarted on each timer tick, built once and shared by
							// all monitors.
							serviceNameList = new List<string>(new string[] {"RalnedorUpdaterService", "RalnedorLocalHl7Service", "RalnedorRemoteHl7KhieTestingService", "RalnedorRemoteHl7Service", "RalnedorRemoteHl7Service_old"});
							serviceNameList_isInit = true;
						}
					}
				}
				return serviceNameList;
			}
		}
		
		/// <summary>
		/// Double-checked lock, so concurrent first callers of getServiceMonitor share a single
		/// instance.
		/// </summary>
		private static ServiceMonitor MainServiceMonitor {
			get {
				if (!mainServiceMonitor_isInit) {
					lock (mainServiceMonitor_lockObj) {
						if (!mainServiceMonitor_isInit) {
							mainServiceMonitor = new ServiceMonitor();
							mainServiceMonitor_isInit = true;
						}
					}
				}
				return mainServiceMonitor;
			}
		}

		public static ServiceMonitor getServiceMonitor() {
			return MainServiceMonitor;
		}
		
		private EventHandlers EventHandlersProp {
			get {
				if (!eventHandlers_isInit) {
					lock (eventHandlers_lockObj) {
						if (!eventHandlers_isInit)  {
							eventHandlers = new EventHandlers(this);
							eventHandlers_isInit = true;
						}
					}
				}
				return eventHandlers;
			}
		}
		
		public class EventHandlers {
	
			private ServiceMonitor serviceMonitor;
	
			public EventHandlers(ServiceMonitor serviceMonitor) {
				this.serviceMonitor = serviceMonitor;
			}
			
			/// <summary>
			/// The timer is stopped during the restarts so a slow restart cannot overlap the next
			/// tick, and startTimer afterwards sets the interval for the next slot.
			/// </summary>
			public void restartServicesTimer_Elapsed(Object sender, ElapsedEventArgs e) {
				NORMETOLog.printToLog("restartServicesTimer_Elapsed (start)");
				if (serviceMonitor == null) return;
				serviceMonitor.startup();
				serviceMonitor.stopTimer();
				NORMETOWindowsService.restartServices(ServiceNameList);
				serviceMonitor.startTimer();
				NORMETOLog.printToLog("restartServicesTimer_Elapsed (end)");
			}	
		}
    
		public ServiceMonitor() {

		}
		
		/// <summary>
		/// lastStartupDT is set only after the application-location update succeeds, so a failed
		/// update is retried on the next tick instead of waiting 12 hours.
		/// </summary>
		private void startup() {
			if (lastStartupDT != null) {
				if ((DateTime.Now - lastStartupDT.Value).TotalHours < 12) return; //startup once every 12 hours, to minimize the overhead of the time checks
			}
			if (RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.MonitorService)) {
				try {
					normeto.libs.Update.ApplicationLocation.updateAppLoc(false);
				}
				catch (Exception) {
					return; //it's possible that reading/writing the ApplicationLocation config from the registry may give us security exceptions, so don't continue if either fails
				}
			}
			lastStartupDT = DateTime.Now;
		}
        
        
        
        
        
        //
        //threading
        //
        //---------
        
		private readonly object taskLockObj = new object();
        private NORMETOTask task = null;

        public NORMETOTask TaskProp {
			get {
				lock (taskLockObj) {
					if (task == null) task = new NORMETOTask();
	    			return task;
	    		}
    		}
    	}	

		public void start() {
			NORMETOTask task = this.TaskProp;
			// startTimer is the task's work, with async set on the data.
			NORMETOTaskData data = new NORMETOTaskData(existingData => { startTimer(); },
											   null);
			data.async = true;
		    lock (taskLockObj) {
				task.runTask(data, true);
			}
		}
		
		public void startTimer() {
			NORMETOLog.printToLog("startTimer");
			lock (timer_lockObj) {
	            DateTime now = DateTime.Now;
	            DateTime tomorrow = now.AddDays(1);
	            double nextInterval = 1000 * 60 * 60 * 12; //default initial interval set to 12 hours
	            // Example: at 5:00 the 6am slot is 60 minutes away, so the interval is one hour;
	            // at 5:45 it is only 15 minutes away, so the 7pm slot is used, 13 hours 15 minutes
	            // away.
	            if ((new DateTime(now.Year, now.Month, now.Day,  6,  0,  0,   0) - now).TotalMinutes > 30.0) nextInterval = (new DateTime(now.Year, now.Month, now.Day,  6,  0,  0,   0) - now).TotalMilliseconds; //start at 6am if it's at least half an hour before 6am
	            else if ((new DateTime(now.Year, now.Month, now.Day, 19,  0,  0,   0) - now).TotalMinutes > 30.0) nextInterval = (new DateTime(now.Year, now.Month, now.Day, 19,  0,  0,   0) - now).TotalMilliseconds; //start at 7pm if it's at least half an hour before 7pm
	            else if ((new DateTime(now.Year, now.Month, now.Day, 23, 59, 59, 999) - now).TotalMinutes > 30.0) nextInterval = (new DateTime(now.Year, now.Month, now.Day, 23, 59, 59, 999) - now).TotalMilliseconds; //start at midnight if it's at least half an hour before midnight
	            else if ((new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 6, 0, 0, 0) - now).TotalMinutes > 30.0) nextInterval = (new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 6, 0, 0, 0) - now).TotalMilliseconds; //start at 6am tomorrow if it's at least half an hour
	            // On first creation the timer is not started here; the immediate handler call
	            // below reaches the else branch through its own startTimer call, since the timer
	            // is already assigned and the lock can be re-entered on the same thread, and that
	            // call starts it.
	            if (timer == null) {
		            timer = new System.Timers.Timer(nextInterval);
		            timer.Elapsed += new System.Timers.ElapsedEventHandler(EventHandlersProp.restartServicesTimer_Elapsed);
		            EventHandlersProp.restartServicesTimer_Elapsed(null, null); //call immediately (e.g. for when we need to restart a service before reaching the 6am trigger)
	            }
	            else {
		            timer.Interval = nextInterval;
		            timer.Start();
	            }
			}
		}
		
		private void stopTimer() {
			NORMETOLog.printToLog("stopTimer");
			lock (timer_lockObj) {
	            // Nothing to stop before the first startTimer has created the timer.
	            if (timer == null) return;
	            timer.Stop();
            }
		}
		
		public void cancel() {
			NORMETOLog.printToLog("cancel");
			stopTimer();
		}
	}
}
