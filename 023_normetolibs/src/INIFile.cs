using System;


namespace normeto.libs {
	public class INIFile {
		public int fid;
		public int version;
		public DateTime? date;
		public string data;
		public INIFile(int fid, int version, DateTime? date, string data) {
			this.fid = fid;
			this.version = version;
			this.date = date;
			this.data = data;
		}
		/// <summary>
		/// Gets the amount of users that have logged into this system. This is looked at in case the
		/// service is the main inventory. The first user that logs into the service should set
		/// the MainInventory and MainInv_License ini files on this machine.
		/// </summary>
		/// <returns></returns>
		public int getUserLogCount() {
			// Null or empty data counts as zero logins.
			if (!String.IsNullOrEmpty(this.data)) {
				int userLogCount = CNIcomponent.getIntFromXML(this.data, "userLogCount");
				return userLogCount;
			}
			else
				return 0;
		}
		/// <summary>
		/// Increments the amount of users that have ever logged into this system. This is looked at in case the
		/// service is the main inventory. The first user that logs into the service should set
		/// the MainInventory and MainInv_License ini files on this machine.
		/// </summary>
		/// <returns>The amount of users+1</returns>
		public int incrementUserLogCount() {
			// Null data becomes empty, so the append below has a string to extend.
			if (this.data == null) this.data = "";
			int userLogCount = this.getUserLogCount();
			userLogCount++;
			// The first time, a new userLogCount element is appended. After that the existing
			// element is rewritten, so data holds one count, for example 3 becoming 4.
			if (String.IsNullOrEmpty(CNIcomponent.getStrFromXML(this.data, "userLogCount")))
				this.data += CNIcomponent.makexml(userLogCount.ToString(), "userLogCount");
			else 
				this.data = CNIcomponent.updateXML(this.data, "userLogCount", userLogCount.ToString());
			return userLogCount;
		}
	}
}
