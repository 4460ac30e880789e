/*
 * Reads weight and height integers out of component XML by fixed keys, and derives display strings
 * and an integer BMI from them.
 */
namespace normeto.libs {
	public static class MedCompARRA {
		public static int getWeight(string xml) {
			int weight = CNIcomponent.getIntFromXML(xml, (-16).ToString());
			return weight;
		}
		public static string getWeightStr(string xml) {
			int weight = CNIcomponent.getIntFromXML(xml, (-16).ToString());
			return weight.ToString() + " lbs";
		}
		public static int getHeight(string xml) {
			int ft = CNIcomponent.getIntFromXML(xml, (-14).ToString());
			int inc = CNIcomponent.getIntFromXML(xml, (-15).ToString());
			// Returns total inches, e.g. 5 ft and 5 in gives 5*12+5 = 65.
			return ft*12 + inc;
		}
		public static string getHeightStr(string xml) {
			int ft = CNIcomponent.getIntFromXML(xml, (-14).ToString());
			int inc = CNIcomponent.getIntFromXML(xml, (-15).ToString());
			return ft.ToString() + " ft " + inc.ToString() + " in";
		}
		public static int getBMI(string xml) {
			int weight = CNIcomponent.getIntFromXML(xml, (-16).ToString());
			int totHeight = getHeight(xml);
			return getBMI(weight, totHeight);
		} 
		public static int getBMI(int weight_lbs, int totHeight_in) {
			// Returns 0 when either input is zero, which also keeps a zero height out of the
			// divisions below.
			if (weight_lbs == 0 || totHeight_in == 0) return 0;
			// Integer math truncates at each division, e.g. 150 lbs and 65 in gives 7030*150 =
			// 1054500, then /65 = 16223, then /65 = 249.
			return  7030 * weight_lbs / totHeight_in / totHeight_in;
		} 
		public static string getBMIComment(string xml) {
			return CNIcomponent.getStrFromXML(xml, "0");
		}
	}
}
