/*
 * Inventory item that, after InventoryClass's constructor runs, sets manufacturer and
 * manufacturerType from the xml string through CNIcomponent with the keys a and t.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace normeto.libs {
	public class Misc : InventoryClass {
		public Misc() { }
		public Misc(int id, int quant, long upc, string xml, InventoryItemType type)
			: base(id, quant, upc, xml, type) {
			manufacturer = CNIcomponent.getStrFromXML(xml, "a");
			manufacturerType = CNIcomponent.getIntFromXML(xml, "t");
		}
		
	}
}
