/*
 * Decides whether a scheduled sync job should run and keeps the state that the decision is based
 * on. The public fields are serialized to XML elements and record completion, host, ownership,
 * last run times, the performing instance's id and the version already performed. The virtual
 * properties are excluded from XML and give the scheduling policy: run once per version, a fixed
 * period, continuous runs, and retry periods. shouldRunUpdate compares the elapsed time against
 * these policies. shouldRunUpdate2 filters by ownership and instance. getTimeInMs turns an
 * interval into milliseconds.
 */
namespace normeto.libs.Sync {
    using System;
    using System.Xml.Serialization;
    using normeto.opti.utilities;

    public class SyncObject {
        /// <summary>
        /// Read by the last retry rule in shouldRunUpdate: a job that is not complete keeps
        /// qualifying for retries every RetryIntervalTypeProp/RetryIntervalValue.
        /// </summary>
        [XmlElement(ElementName = "complete")]
        public bool complete;

        [XmlElement(ElementName = "hostName")]
        public string hostName;

        /// <summary>
        /// Null means no run has been recorded. When both this and lastStatusUpdate are null,
        /// shouldRunUpdate returns true without comparing any interval.
        /// </summary>
        [XmlElement(ElementName = "lastUpdate")]
        public DateTime? lastUpdate;

        [XmlElement(ElementName = "ownershipTaken")]
        public bool ownershipTaken;

        /// <summary>
        /// Compared to the ownershipToken argument of shouldRunUpdate2 for non-continuous jobs.
        /// </summary>
        [XmlElement(ElementName = "ownershipToken")]
        public Int64 ownershipToken;

        [XmlElement(ElementName = "lastStatusUpdate")]
        public DateTime? lastStatusUpdate;

        /// <summary>
        /// String unique to each instance of this application which is initialized on first call
        /// </summary>
        [XmlElement(ElementName = "appInstGuid")]
        public string appInstanceGuid2;
        /// <summary>
        /// These three statics support lazy one-time creation of AppInstanceGuid. The flag is
        /// tested both outside and inside the lock.
        /// </summary>
        private static bool appInstanceGuid_isInit = false;
        private static readonly object appInstanceGuid_lockObj = new object();
        private static string appInstanceGuid = null;
        /// <summary>
        /// Every SyncObject in the process gets the same value from this getter. The
        /// appInstanceGuid2 field holds the serialized value from whichever instance registered the
        /// job, and it is compared against this value.
        /// </summary>
        public static string AppInstanceGuid {
            get {
                if (!appInstanceGuid_isInit) {
                    lock (appInstanceGuid_lockObj) {
                        // The second check inside the lock stops two threads that both passed the
                        // outer check from creating two different GUIDs.
                        if (!appInstanceGuid_isInit) {
                            //generate Guid and then remove the dashes (-) to conform to #define GUID_DEFINED in mysql
                            appInstanceGuid = Guid.NewGuid().ToString().Replace("-", String.Empty);
                            // The flag is set only after the value is assigned, so a reader that
                            // sees the flag as true also gets a non-null value.
                            appInstanceGuid_isInit = true;
                        }
                    }
                }
                return appInstanceGuid;
            }
        }

        /// <summary>
        /// Holds the version that was last performed. When PerformOnce is true and this equals
        /// PerformedCurrentVersion, both shouldRunUpdate methods return false at once.
        /// </summary>
        [XmlElement(ElementName = "performedVersion")]
        public int? performedVersion;

        /// <summary>
        /// The policy defaults are: not run-once, run every 28 days, retry every hour while
        /// incomplete, not continuous, and check status every 5 minutes. A subclass changes a
        /// policy by overriding the property.
        /// </summary>
        [XmlIgnore]
        public virtual bool PerformOnce { get { return false; } }
        [XmlIgnore]
        public virtual int? PerformedCurrentVersion { get { return null; } }
        [XmlIgnore]
        public virtual IntervalType PerformIntervalTypeProp { get { return IntervalType.Days; } }
        [XmlIgnore]
        public virtual int PerformIntervalValue { get { return 28; } }
        [XmlIgnore]
        public virtual IntervalType RetryIntervalTypeProp { get { return IntervalType.Hours; } }
        [XmlIgnore]
        public virtual int RetryIntervalValue { get { return 1; } }
        [XmlIgnore]
        public virtual Boolean Retry_StatusUpdate { get { return false; } }
        [XmlIgnore]
        public virtual IntervalType Retry_StatusUpdate_IntervalType { get { return IntervalType.Minutes; } }
        [XmlIgnore]
        public virtual int Retry_StatusUpdate_IntervalValue { get { return 1; } }
        [XmlIgnore]
        public virtual IntervalType Retry_StatusCheck_IntervalType { get { return IntervalType.Minutes; } }
        [XmlIgnore]
        public virtual int Retry_StatusCheck_IntervalValue { get { return 5; } }

        [XmlIgnore]
        public virtual bool Continuous { get { return false; } }

        [XmlIgnore]
        public virtual IntervalType Continuous_StatusUpdate_IntervalType { get { return IntervalType.Minutes; } }
        [XmlIgnore]
        public virtual int Continuous_StatusUpdate_IntervalValue { get { return 1; } }
        [XmlIgnore]
        public virtual IntervalType Continuous_StatusCheck_IntervalType { get { return IntervalType.Minutes; } }
        [XmlIgnore]
        public virtual int Continuous_StatusCheck_IntervalValue { get { return 5; } }

        /// <summary>
        /// The interval checks in shouldRunUpdate only match Seconds, Minutes, Hours and Days, so
        /// an interval of type EveryStartup never passes there, and getTimeInMs returns 0 for it.
        /// </summary>
        public enum IntervalType {
            EveryStartup, Seconds, Minutes, Hours, Days
        }

        public SyncObject() {

        }        

        /// <summary>
        /// Each rule sets performUpdate, and the first rule that matches wins. If no rule matched,
        /// a non-continuous job returns false. A continuous job returns true only when
        /// appInstanceGuid2 equals this process's AppInstanceGuid, so the registering instance runs
        /// it even before its interval has passed. Once any rule has matched, the result is true
        /// whatever the GUIDs are.
        /// </summary>
        public virtual Boolean shouldRunUpdate(DateTime currDateTime) {
            // Object.Equals treats two nulls as equal, so a run-once job with no current version
            // and no recorded version is skipped.
            if(PerformOnce && Object.Equals(PerformedCurrentVersion, performedVersion)) return false;
            Boolean performUpdate = false;

            //if neither update has been recorded always perform this update
            if(lastUpdate == null && lastStatusUpdate == null) performUpdate = true;
            else {
                // Each interval test below reads the Total* property for the configured unit. For
                // example, Minutes with value 1 and 3 minutes elapsed gives TotalMinutes 3 >= 1,
                // which passes.
                TimeSpan diffTS = default(TimeSpan);
                // The elapsed time is measured from lastUpdate when it exists, and from
                // lastStatusUpdate only when lastUpdate is null.
                if(lastUpdate.HasValue) diffTS = (TimeSpan)(currDateTime - lastUpdate.Value);
                else if(lastStatusUpdate.HasValue) diffTS = (TimeSpan)(currDateTime - lastStatusUpdate.Value);

                //if this update is set to continuously update every Continuous_StatusUpdate_IntervalType * Continuous_StatusUpdate_IntervalValue, check to see if a previous update performed
                if(Continuous && ((Continuous_StatusUpdate_IntervalType.Equals(IntervalType.Seconds) && diffTS.TotalSeconds >= Continuous_StatusUpdate_IntervalValue) || (Continuous_StatusUpdate_IntervalType.Equals(IntervalType.Minutes) && diffTS.TotalMinutes >= Continuous_StatusUpdate_IntervalValue) || (Continuous_StatusUpdate_IntervalType.Equals(IntervalType.Hours) && diffTS.TotalHours >= Continuous_StatusUpdate_IntervalValue) || (Continuous_StatusUpdate_IntervalType.Equals(IntervalType.Days) && diffTS.TotalDays >= Continuous_StatusUpdate_IntervalValue))) {
                    performUpdate = true;
                }//if this update is set to retry update every Retry_StatusUpdate_IntervalType * Retry_StatusUpdate_IntervalValue, check to see if a previous update performed
                else if(Retry_StatusUpdate && ((Retry_StatusUpdate_IntervalType.Equals(IntervalType.Seconds) && diffTS.TotalSeconds >= Retry_StatusUpdate_IntervalValue) || (Retry_StatusUpdate_IntervalType.Equals(IntervalType.Minutes) && diffTS.TotalMinutes >= Retry_StatusUpdate_IntervalValue) || (Retry_StatusUpdate_IntervalType.Equals(IntervalType.Hours) && diffTS.TotalHours >= Retry_StatusUpdate_IntervalValue) || (Retry_StatusUpdate_IntervalType.Equals(IntervalType.Days) && diffTS.TotalDays >= Retry_StatusUpdate_IntervalValue))) {
                    // This is reached only when the continuous rule failed. It applies only if
                    // Retry_StatusUpdate has been overridden to true.
                    performUpdate = true;
                } else {
                    //if this update is not set to continuously update or once at startup, it is set to update every PerformIntervalType * PerformIntervalValue
                    //check to see if a previous update needs to be performed
                    if(!Continuous && !PerformOnce && ((PerformIntervalTypeProp.Equals(IntervalType.Seconds) && diffTS.TotalSeconds >= PerformIntervalValue) || (PerformIntervalTypeProp.Equals(IntervalType.Minutes) && diffTS.TotalMinutes >= PerformIntervalValue) || (PerformIntervalTypeProp.Equals(IntervalType.Hours) && diffTS.TotalHours >= PerformIntervalValue) || (PerformIntervalTypeProp.Equals(IntervalType.Days) && diffTS.TotalDays >= PerformIntervalValue))) {
                        // With the defaults (Days, 28), an update 29 days ago gives TotalDays 29
                        // >= 28, so the job runs. Continuous and run-once jobs never take this
                        // path.
                        performUpdate = true;
                    } //if not performUpdate or retryUpdate, check if it should retry updating in RetryIntervalType * RetryIntervalValue minutes
                    else if((!Continuous || PerformOnce) && (!complete || (PerformOnce && !Object.Equals(PerformedCurrentVersion, performedVersion))) && ((RetryIntervalTypeProp.Equals(IntervalType.Seconds) && diffTS.TotalSeconds > RetryIntervalValue) || (RetryIntervalTypeProp.Equals(IntervalType.Minutes) && diffTS.TotalMinutes > RetryIntervalValue) || (RetryIntervalTypeProp.Equals(IntervalType.Hours) && diffTS.TotalHours > RetryIntervalValue) || (RetryIntervalTypeProp.Equals(IntervalType.Days) && diffTS.TotalDays > RetryIntervalValue))) {
                        // Retries an incomplete job, or a run-once job whose version differs. The
                        // comparison is a strict >, so with the defaults an update exactly 1 hour
                        // ago does not retry, while one 90 minutes ago gives TotalHours 1.5 > 1
                        // and does.
                        performUpdate = true;
                    }
                }
            }

            //if a continous update and the appInstanceGuid is the same as the appinstanceguid of the process that originally registered this process
            //go ahead and perform the update, otherwise defer to other process to do so.
            if(!performUpdate && (!Continuous || (Continuous && !appInstanceGuid2.Equals(AppInstanceGuid)))) return false;
            else return true;
        }

        /// <summary>
        /// Applies no timing. It checks whether this process may run the job. A null or empty
        /// argument skips its check, and any argument that is given must match the stored field.
        /// </summary>
        public virtual Boolean shouldRunUpdate2(string hostName = null, bool? ownershipTaken = null, long? ownershipToken = null, string appInstanceGuid = null) {
            if(PerformOnce && Object.Equals(PerformedCurrentVersion, performedVersion)) return false;
            // A continuous job is only run by the instance whose id is stored in appInstanceGuid2.
            // The filter arguments are ignored for continuous jobs.
            if(Continuous && !appInstanceGuid2.Equals(AppInstanceGuid)) return false;

            if(!Continuous) {
                if(!String.IsNullOrEmpty(hostName) && !String.Equals(hostName, this.hostName)) return false;
                if(ownershipTaken != null && !Object.Equals(ownershipTaken, this.ownershipTaken)) return false;
                if(ownershipToken != null && !Object.Equals(ownershipToken.Value, this.ownershipToken)) return false;
                if(!String.IsNullOrEmpty(appInstanceGuid) && !String.Equals(appInstanceGuid, appInstanceGuid2)) return false;
            }
            return true;
        }

        /// <summary>
        /// Each multiplication is done in Int64 because the value is cast first. With the default
        /// 28 days this gives 28 * 86,400,000 = 2,419,200,000, which is larger than int.MaxValue
        /// (2,147,483,647).
        /// </summary>
        public static Int64 getTimeInMs(IntervalType intervalType, int intervalValue) {
            if(intervalType.Equals(IntervalType.Days)) return (Int64)intervalValue * 24 * 60 * 60 * 1000;
            else if(intervalType.Equals(IntervalType.Hours)) return (Int64)intervalValue * 60 * 60 * 1000;
            else if(intervalType.Equals(IntervalType.Minutes)) return (Int64)intervalValue * 60 * 1000;
            else if(intervalType.Equals(IntervalType.Seconds)) return (Int64)intervalValue * 1000;
            else return 0;
        }
    }
}
