using System;
using System.Windows.Forms;
using System.Drawing;

namespace normeto.libs {
    /// <summary>
    /// RoomInfo is a collection of settings XML2_AMA setting and 8 RoomInfo settings.
	/// Note: it was originally decided that each NORMETODocBase2 registered to the computer would have its own room information, and none
	/// of the users in the system would be able to add or edit room information.
	/// <para>On August 3rd, 2011, it was changed so that the RoomBox can be edited by any user if the
	/// XML2_IsCrystal setting had been set to true.</para>
    /// </summary>
	public class RoomInfo {
		public string name {get; set;}
		/// <summary>
		/// Null means no colour is set, and the getters then fall back to white background and
		/// black text. The parameterless constructor sets 0, not null, and FromArgb(0) gives
		/// transparent black, not those fallbacks.
		/// </summary>
		public int? fore;
		public int? back;
		public int alertTime;
		public string rdxName;

		/// <summary>
		/// Constructor that just sets default parameters with null.
		/// </summary>
		public RoomInfo()
			: this("", 0, 0, 0, "") { }
		public RoomInfo(string _name, int _fore, int _back, int _alertTime, string _rdxName) {
			this.name = _name;
			this.fore = _fore;
			this.back = _back;
			this.alertTime = _alertTime;
			this.rdxName = _rdxName;
		}

		/// <summary>
		/// Gets the back color of this RoomInfo. Returns Color.White if this has no back color.
		/// </summary>
		/// <returns></returns>
		public Color getBackColor() {
			if (this.back != null)
				return Color.FromArgb((int)this.back);
			else
				return Color.White;
		}

		/// <summary>
		/// Gets the fore color of this RoomInfo. Returns Color.Black if this has no fore color.
		/// </summary>
		/// <returns></returns>
		public Color getForeColor() {
			if (this.fore != null)
				return Color.FromArgb((int)this.fore);
			else
				return Color.Black;
		}
		/// <summary>
		/// returns name
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
            return name;
		}
		public static RoomInfo[] getRooms(string roomXML, int currentRoomLoc) {
            // Rooms for one location are stored under "loc" plus its number, for example loc3 for
            // location 3. A missing or empty element gives an empty array, never null.
            string roomDef = CNIcomponent.getStrFromXML(roomXML, "loc" + currentRoomLoc.ToString());
            if (string.IsNullOrEmpty(roomDef)) return new RoomInfo[0];
			return (normeto.opti.utilities.Utilities.Deserialize<RoomInfo[]>(roomDef, true) as RoomInfo[]);
		}
		public static void drawRoom(object sender, DrawItemEventArgs e) {
			string text = "";
			// Index -1 arrives when there is no item to draw, and the text then stays empty.
			if (e.Index != -1)
				text = ((ComboBox)sender).Items[e.Index].ToString();

			// Looks the item up again by exact text, so with duplicate names the first matching
			// room supplies the colours.
			int index = ((ComboBox)sender).FindStringExact(text);

			//Default to white background, black foreground.
			Color textColor = Color.Black;
			Color backColor = Color.White;

			// Tag must hold a RoomInfo[] in the same order as Items, or the cast throws. An index
			// outside the array keeps the default colours.
			if (index > -1 && index < ((RoomInfo[])((ComboBox)sender).Tag).Length) {
				RoomInfo item = ((RoomInfo[])((ComboBox)sender).Tag)[index];

				//Paint the background designated by the user
				backColor = item.getBackColor();
				textColor = item.getForeColor();
			}
			e.Graphics.FillRectangle(new SolidBrush(backColor), e.Bounds);
			e.Graphics.DrawString(text, ((ComboBox)sender).Font, new SolidBrush(textColor), e.Bounds.X, e.Bounds.Y);
		}
	}
}
