/*
 * Describes, as a sync object, a job that ports messages once from an older store format. Its
 * scheduling values are constants, and XmlIgnore keeps them out of the serialized "so" element. A
 * single shared instance is available through Template.
 */
using System;
using normeto.libs.Sync;
using System.Xml.Serialization;

namespace normeto.libs.Messaging {
	[Serializable]
	[XmlType("so")]
	[XmlRoot("so")]
	public class RALNEDORMessage_PortMessagesFromOldVersion_SyncObj : SyncObject {
		private static bool templateIsInit = false;
		private static readonly object templateLockObj = new object();
		private static RALNEDORMessage_PortMessagesFromOldVersion_SyncObj template = null;

		/// <summary>
		/// Builds the shared instance lazily with a check, a lock and a second check. Concurrent
		/// first calls therefore create only one instance, and later calls skip the lock.
		/// </summary>
		public static RALNEDORMessage_PortMessagesFromOldVersion_SyncObj Template {
			get {
				if(!templateIsInit) {
					lock(templateLockObj) {
						if(!templateIsInit) {
							template = new RALNEDORMessage_PortMessagesFromOldVersion_SyncObj();
							templateIsInit = true;
						}
					}
				}

				return template;
			}
		}

		[XmlIgnore]
		public override bool PerformOnce {
			// Together with PerformedCurrentVersion returning 1, the job is meant to run once for
			// version 1 rather than repeatedly, since Continuous is false.
			get { return true; }
		}

		[XmlIgnore]
		public override int? PerformedCurrentVersion {
			get { return 1; }
		}

		[XmlIgnore]
		public override IntervalType RetryIntervalTypeProp {
			// A failed attempt is retried after one hour (Hours with value 1).
			get { return IntervalType.Hours; }
		}

		[XmlIgnore]
		public override int RetryIntervalValue {
			get { return 1; }
		}

		[XmlIgnore]
		public override bool Continuous {
			get { return false; }
		}

		[XmlIgnore]
		public override bool Retry_StatusUpdate {
			get { return true; }
		}

		[XmlIgnore]
		public override IntervalType Retry_StatusUpdate_IntervalType {
			// While the job runs, its status is updated every 1 minute and checked every 5
			// minutes.
			get { return IntervalType.Minutes; }
		}

		[XmlIgnore]
		public override int Retry_StatusUpdate_IntervalValue {
			get { return 1; }
		}

		[XmlIgnore]
		public override IntervalType Retry_StatusCheck_IntervalType {
			get { return IntervalType.Minutes; }
		}

		[XmlIgnore]
		public override int Retry_StatusCheck_IntervalValue {
			get { return 5; }
		}
	}
}
