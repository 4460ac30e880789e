/*
 * Property bags that describe a lane and its device details, idle-screen profile, link list and
 * last connection status. They only hold data, apart from the display text that Lane produces.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace normeto.cc.worldpay {
	public class IdleImage {
		public string url { get; set; }
	}
	public class Profile {
		public string idleMessage { get; set; }
		public IdleImage idleImage { get; set; }
	}
	public class Link {
		public string href { get; set; }
		public string method { get; set; }
		public string rel { get; set; }
	}
	public class ConnectionStatus {
		public DateTime timeStamp { get; set; }
		public string status { get; set; }
	}
	public class Lane {
		public int laneId { get; set; }
		public string terminalId { get; set; }
		public string serialNumber { get; set; }
		public string modelNumber { get; set; }
		public string description { get; set; }
		public string applicationVersion1 { get; set; }
		public string applicationVersion2 { get; set; }
		public string operatingSystemVersion { get; set; }
		public string securityVersion { get; set; }
		public string emvKernelVersion { get; set; }
		public string rawDeviceInformation { get; set; }
		public Profile profile { get; set; }
		public List<Link> _links { get; set; }
		public ConnectionStatus connectionStatus { get; set; }
		/// <summary>
		/// When description is null or empty, the text falls back to the numeric id, so laneId 3
		/// with no description shows as "Lane 3". Otherwise the description is returned unchanged.
		/// </summary>
		public override string ToString() {
			if (string.IsNullOrEmpty(description)) {
				return "Lane "+laneId;
			}
			return description;
		}
	}
}
