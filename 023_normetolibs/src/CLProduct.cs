/*
 * Models a contact lens product as seventeen public string fields and converts it between several
 * forms: positional input fields, the listvals enum, database column names, XML fragments and
 * inventory records. Most conversions go through getVal and setVal, which map each listvals member
 * to its field, so XML reading, XML writing and equality all walk the enum in declaration order.
 * XML that holds both eyes is split into sections named by eye plus lowercased product type, and
 * fromXML and getValue extract that section before reading individual tags. searchEventArgs
 * carries a search result's eye, product type and tag, and CLTransferField parses a transfer field
 * name into eye, page and field type.
 */
using System;
using System.Text;

namespace normeto.libs {
	public class CLProduct : ICloneable {
		#region constants and enums
		/// <summary>
		/// Member names are lowercased to build table names and XML section prefixes, so renaming a
		/// member changes those strings.
		/// </summary>
		public enum ProductType { ABB, ODG, OGP, INV, WIS, EDR, DIV, CLX };
		public enum displayType {soft, toric, rigid, all};
		public string upc;
		public string man;
		public string series;
		public string bc;
		public string diam;
		public string color;
		public string sph;
		public string cyl;
		public string axis;
		public string addi;
		public string descr;
		public string stype;
		public string prodid;
		public string units;
		public string unitID;
		public string rd;
		public string seriesid;

		/// <summary>
		/// Declaration order matters: dbname lists column names in the same positions, and toXML,
		/// fromXML and Equals iterate the members in this order, using each member's name as the
		/// XML tag.
		/// </summary>
		public enum listvals {
			ProdID, UPC, MAN, SERIES, STYPE, UNITS, UNIT_ID, BC, DIAM, ADD, AXIS, COLOR, CYL, SPH, DESC, RD, SERIESID
		};

		/// <summary>
		/// Thirteen OD entries followed by the same thirteen for OS; getCLInputVal depends on this
		/// order and indexes by position modulo 13.
		/// </summary>
		public static string[] CLInputFields = {
					"OD_UPC", "OD_MAN", "OD_SERIES", "OD_DESCR", "OD_TYPE",
					"OD_SPH", "OD_CYL", "OD_AXIS", "OD_ADD", "OD_BC",
					"OD_DIAM", "OD_COLOR", "OD_UNITS", 
					"OS_UPC", "OS_MAN", "OS_SERIES", "OS_DESCR", "OS_TYPE",
					"OS_SPH", "OS_CYL", "OS_AXIS", "OS_ADD", "OS_BC",
					"OS_DIAM", "OS_COLOR", "OS_UNITS",
				    };

		/// <summary>
		/// Aligned position for position with listvals, so index (int)val gives the column for val;
		/// both lists must change together.
		/// </summary>
		public static string[] dbname = {
					                // Product ID
						                "prd_id",
						            // UPC
						                "upc", 
						            // Manufacturer
						                "man",
						            // Series
						                "series", 
						            // Type
						                "stype",
						            // Units
						                "units", 
						            // Unit ID
						                "unit_id",
						            // Base Curve
						                "bc",
						            // Diameter
						                "diam", 
						            // Addition
						                "addi",
						            // Axis
						                "axis", 
						            // Color
						                "color", 
						            // Cylinder
						                "cyl",
						            // Sphere
						                "sph", 
						            // Description
						                "descr",
						            // RD
						                "rd",
						            // Series ID
						                "seriesid"
						            }; 
		#endregion
		#region member methods
		public CLProduct() {
		}

		public object Clone() {
			// Shallow copy; every field is an immutable string, so the copy and the original share
			// no mutable state.
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Returns true for null, or when every one of the seventeen fields is null or empty; any
		/// single non-empty field makes the product non-empty.
		/// </summary>
		public static bool isEmpty(CLProduct pro) {
			if(null == pro) return true;
			if(!string.IsNullOrEmpty(pro.addi)) return false;
			if(!string.IsNullOrEmpty(pro.axis)) return false;
			if(!string.IsNullOrEmpty(pro.bc)) return false;
			if(!string.IsNullOrEmpty(pro.color)) return false;
			if(!string.IsNullOrEmpty(pro.cyl)) return false;
			if(!string.IsNullOrEmpty(pro.descr)) return false;
			if(!string.IsNullOrEmpty(pro.diam)) return false;
			if(!string.IsNullOrEmpty(pro.man)) return false;
			if(!string.IsNullOrEmpty(pro.prodid)) return false;
			if(!string.IsNullOrEmpty(pro.rd)) return false;
			if(!string.IsNullOrEmpty(pro.series)) return false;
			if(!string.IsNullOrEmpty(pro.seriesid)) return false;
			if(!string.IsNullOrEmpty(pro.sph)) return false;
			if(!string.IsNullOrEmpty(pro.stype)) return false;
			if(!string.IsNullOrEmpty(pro.unitID)) return false;
			if(!string.IsNullOrEmpty(pro.units)) return false;
			if(!string.IsNullOrEmpty(pro.upc)) return false;
			return true;
		}

		/// <summary>
		/// Maps an index into CLInputFields to a product field, so OD and OS entries read the same
		/// field; for example, 18 (OS_SPH) gives 18 % 13 = 5, which is the sphere. A negative index
		/// leaves a negative remainder and returns an empty string, and pro must not be null.
		/// </summary>
		public static string getCLInputVal(CLProduct pro, int val) {
			int v2 = val%13;
			switch(v2) {
				case 0: { return pro.upc; }
				case 1: { return pro.man; }
				case 2: { return pro.series; }
				case 3: { return pro.descr; }
				case 4: { return pro.stype; }
				case 5: { return pro.sph; }
				case 6: { return pro.cyl; }
				case 7: { return pro.axis; }
				case 8: { return pro.addi; }
				case 9: { return pro.bc; }
				case 10: { return pro.diam; }
				case 11: { return pro.color; }
				case 12: { return pro.units; }
			}
			return "";
		}

		public CLProduct(string prodid, string upc, string man, string series, string stype, string units, string unitID, string bc, string diam, string addi, string axis, string color, string cyl, string sph, string descr, string rd, string seriesid) {
			this.prodid = prodid;
			this.upc = upc;
			this.man = man;
			this.series = series;
			this.stype = stype;
			this.units = units;
			this.unitID = unitID;
			this.bc = bc;
			this.diam = diam;
			this.addi = addi;
			this.axis = axis;
			this.color = color;
			this.cyl = cyl;
			this.sph = sph;
			this.descr = descr;
			this.rd = rd;
			this.seriesid = seriesid;
		}

		/// <summary>
		/// For example, ABB gives "abblink", and the next method gives "abbcat".
		/// </summary>
		public static string getTableNameLink(ProductType type) {
			return type.ToString().ToLower() + "link";
		}
		public static string getTableNameCat(ProductType type) {
			return type.ToString().ToLower() + "cat";
		}

		/// <summary>
		/// Chooses the columns shown for a product type and lens display type. ABB lists end with
		/// UNITS for soft, toric and rigid, while the other group omits it; the all list is the
		/// same for both groups. INV matches neither group and gets an empty array.
		/// </summary>
		public static listvals[] getDisplayList(CLProduct.ProductType type, CLProduct.displayType dt) {
			if (type == ProductType.ABB) {
				switch (dt) {
					case displayType.soft: { return new listvals[] { listvals.MAN, listvals.SERIES, listvals.BC, listvals.DIAM, listvals.SPH, listvals.COLOR, listvals.UNITS }; }
					case displayType.toric: { return new listvals[] { listvals.MAN, listvals.SERIES, listvals.BC, listvals.DIAM, listvals.SPH, listvals.CYL, listvals.AXIS, listvals.COLOR, listvals.UNITS }; }
					case displayType.rigid: { return new listvals[] { listvals.MAN, listvals.SERIES, listvals.BC, listvals.DIAM, listvals.SPH, listvals.CYL, listvals.AXIS, listvals.ADD, listvals.COLOR, listvals.UNITS }; }
					case displayType.all: { return new listvals[] { listvals.UPC, listvals.MAN, listvals.SERIES, listvals.BC, listvals.DIAM, listvals.SPH, listvals.CYL, listvals.AXIS, listvals.ADD, listvals.COLOR }; }
				}
			}
			if(type == ProductType.ODG || type == ProductType.WIS || type == ProductType.OGP || type == ProductType.DIV || type == ProductType.EDR || type == ProductType.CLX) {
				switch (dt) {
					case displayType.soft: { return new listvals[] { listvals.MAN, listvals.SERIES, listvals.BC, listvals.DIAM, listvals.SPH, listvals.COLOR }; }
					case displayType.toric: { return new listvals[] { listvals.MAN, listvals.SERIES, listvals.BC, listvals.DIAM, listvals.SPH, listvals.CYL, listvals.AXIS, listvals.COLOR }; }
					case displayType.rigid: { return new listvals[] { listvals.MAN, listvals.SERIES, listvals.BC, listvals.DIAM, listvals.SPH, listvals.CYL, listvals.AXIS, listvals.ADD, listvals.COLOR }; }
					case displayType.all: { return new listvals[] { listvals.UPC, listvals.MAN, listvals.SERIES, listvals.BC, listvals.DIAM, listvals.SPH, listvals.CYL, listvals.AXIS, listvals.ADD, listvals.COLOR }; }
				}
			}
			return new listvals[0];
		}

		/// <summary>
		/// UNIT_ID has no case here and, like any unmatched value, yields an empty string.
		/// </summary>
		public virtual string getVal(listvals val) {
			switch (val) {
				case listvals.UPC: { return upc; }
				case listvals.MAN: { return man; }
				case listvals.SERIES: { return series; }
				case listvals.BC: { return bc; }
				case listvals.DIAM: { return diam; }
				case listvals.ADD: { return addi; }
				case listvals.AXIS: { return axis; }
				case listvals.COLOR: { return color; }
				case listvals.CYL: { return cyl; }
				case listvals.SPH: { return sph; }
				case listvals.DESC: { return descr; }
				case listvals.STYPE: { return stype; }
				case listvals.ProdID: { return prodid; }
				case listvals.UNITS: { return units; }
				case listvals.RD: { return rd; }
				case listvals.SERIESID: { return seriesid; }
			}
			return "";
		}

		/// <summary>
		/// Compares field by field through getVal, walking every listvals member with string
		/// equality, so two nulls match but null and empty do not.
		/// </summary>
		public override bool Equals(object obj) {
			if(!(obj is CLProduct)) return false;
			else {
				CLProduct p = (CLProduct)obj;
				foreach (listvals val in (listvals[])Enum.GetValues(typeof(listvals))) {
					if(this.getVal(val) != p.getVal(val)) return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Unlike getVal, this handles UNIT_ID; values with no case are ignored.
		/// </summary>
		public virtual void setVal(listvals val, string value) {
			switch (val) {
				case listvals.UPC: { upc = value; break; }
				case listvals.MAN: { man = value; break; }
				case listvals.SERIES: { series = value; break; }
				case listvals.BC: { bc = value; break; }
				case listvals.DIAM: { diam = value; break; }
				case listvals.ADD: { addi = value; break; }
				case listvals.AXIS: { axis = value; break; }
				case listvals.COLOR: { color = value; break; }
				case listvals.CYL: { cyl = value; break; }
				case listvals.SPH: { sph = value; break; }
				case listvals.DESC: { descr = value; break; }
				case listvals.STYPE: { stype = value; break; }
				case listvals.ProdID: { prodid = value; break; }
				case listvals.UNITS: { units = value; break; }
				case listvals.UNIT_ID: { unitID = value; break; }
				case listvals.SERIESID: { seriesid = value; break; }
				case listvals.RD: { rd = value; break; }
			}
		}
		#endregion
		#region conversion methods
		/// <summary>
		/// Builds a Contact with price zero, the stype as material, and the description as both
		/// name and notes. A UPC that parses as a long is stored in UpcNum; otherwise, including a
		/// null UPC, the notes are replaced with "SKU:" plus the raw value.
		/// </summary>
		public InventoryClass toInventoryClass( ) {
			Contact e = new Contact();
			e.bbprice = 0;
			e.itemType = InventoryItemType.Contact;
			e.baseCurve = this.bc;
			e.series = this.series;
			e.sphere = this.sph;
			e.diameter = this.diam;
			e.manufacturer = this.man;
			e.material = this.stype;
			e.name = this.descr;
			e.notes = this.descr;

			long code = 0;
			if (!long.TryParse(upc, out code))
				e.notes = "SKU:" + upc; 
			else e.UpcNum = code;
			return e;
		}

		/// <summary>
		/// Appends CNIcomponent.makexml output for each listvals member in enum order, passing the
		/// field value and the member name.
		/// </summary>
		public string toXML() {
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			foreach (CLProduct.listvals val in (CLProduct.listvals[])Enum.GetValues(typeof(CLProduct.listvals))) {
				b.Append(CNIcomponent.makexml(this.getVal(val), val.ToString()));
			}
			return b.ToString();
		}
		// OD/OS only
		public static CLProduct fromXML(ProductType type, bool od, string xml) {
			// get correct prefix.
			string prefix = null;
			// The section name is the eye followed by the lowercased type; for example, OD with
			// ABB gives "ODabb", and the product is then read from inside that section.
			if(od) prefix = "OD";
			else prefix = "OS";
			prefix += type.ToString().ToLower();
			// get subset of XML as a string.
			xml = CNIcomponent.getStrFromXML(xml, prefix);
			// create product
			CLProduct pro = new CLProduct();
			// Each field is read from the tag named after its listvals member, matching the names
			// toXML writes.
			foreach (CLProduct.listvals val in (CLProduct.listvals[])Enum.GetValues(typeof(CLProduct.listvals))) {
				pro.setVal(val, CNIcomponent.getStrFromXML(xml, val.ToString()));
			}
			return pro;
		}

		// single product
		public static CLProduct fromXML(string xml) {
			// Works like the per-eye overload but reads tags directly from xml, without first
			// extracting a section.
			CLProduct pro = new CLProduct();
			foreach (CLProduct.listvals val in (CLProduct.listvals[])Enum.GetValues(typeof(CLProduct.listvals))) {
				pro.setVal(val, CNIcomponent.getStrFromXML(xml, val.ToString()));
			}
			return pro;
		}

		/// <summary>
		/// Pulls out the OD or OS section for the type, parses it as one product, and returns the
		/// field that getCLOrder picks for text.
		/// </summary>
		public static string getValue(ProductType type, string clxml, string text, bool od) {
			string xml = null;
			string dtype = type.ToString().ToLower();
			if(od) xml = CNIcomponent.getStrFromXML(clxml, "OD" + dtype);
			else xml = CNIcomponent.getStrFromXML(clxml, "OS" + dtype);

			CLProduct pro = CLProduct.fromXML(xml);
			return pro.getVal(getCLOrder(text));
		}

		/// <summary>
		/// Counts the entries of MedComp.abbvals, skipping nulls and entries starting with "^", and
		/// strips one leading "!", "#" or "&amp;" before comparing exactly with text. A match at
		/// counted position i returns clOrder[i], so the first counted name gives MAN and the
		/// second gives SERIES; no match returns MAN.
		/// </summary>
		public static listvals getCLOrder(string text) {
			string[] vals = MedComp.abbvals;
			int i = 0;
			foreach (string dispname in vals) {
				string name = dispname;
				if (name == null || name.StartsWith("^")) continue;
				if(name.StartsWith("!") || name.StartsWith("#") || name.StartsWith("&")) name = name.Substring(1);
				if(text.Equals(name)) return clOrder[i];
				i++;
			}

			return clOrder[0];
		}
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        #endregion
        #region static functions
        // for internal use
        private static listvals[] clOrder = new listvals[] {listvals.MAN, listvals.SERIES, listvals.DESC };

        public static string generateDesc(CLProduct pro) {
			// Joins seven fields with single spaces, with null fields adding nothing, then makes
			// one non-overlapping pass that replaces double spaces. With bc "8.6", diam "14.2",
			// sph "-2.00" and the rest empty, the join ends in four spaces, and the pass reduces
			// them to two.
			return (pro.bc + " " + pro.diam + " " + pro.sph + " " + pro.cyl + " " + pro.axis + " " + pro.color + " " + pro.addi).Replace("  ", " ");
		}

		/// <summary>
		/// Soft gives "S" and toric gives "T"; rigid, all and any other value fall through to "B".
		/// </summary>
		public static string GetSTypeCode(displayType lensType) {
			switch (lensType) {
				case displayType.soft: { return "S"; }
				case displayType.toric: { return "T"; }
				default: { return "B"; }
			}
		} 
        #endregion
		/// <summary>
		/// Labels for listvals members; RD, STYPE and UNIT_ID have no label and return an empty
		/// string.
		/// </summary>
		public static string GetDisplayName(listvals field) {
			switch (field) 
			{
				case listvals.ADD: { return "Addition"; }
				case listvals.AXIS: { return "Axis"; }
				case listvals.BC: { return "Base Curve"; }
				case listvals.COLOR: { return "Color"; }
				case listvals.CYL: { return "Cylinder"; }
				case listvals.DESC: { return "Name"; }
				case listvals.DIAM: { return "Diameter"; }
				case listvals.MAN: { return "Manufacturer"; }
				case listvals.ProdID: { return "Product ID"; }
				case listvals.RD: { return string.Empty; }
				case listvals.SERIES: { return "Series"; }
				case listvals.SERIESID: { return "Series ID"; }
				case listvals.SPH: { return "Sphere"; }
				case listvals.STYPE: { return string.Empty; }
				case listvals.UNITS: { return "Units"; }
				case listvals.UNIT_ID: { return string.Empty; }
				case listvals.UPC: { return "UPC"; }
				default: { return string.Empty; }
			}
		}
	}

	/// <summary>
	/// Receives the product a search found.
	/// </summary>
	public delegate void searchEventHandler(object sender, searchEventArgs e);

	/// <summary>
	/// Event data for searchEventHandler, recording which eye the result is for, the product type,
	/// and a tag supplied by the caller.
	/// </summary>
	public class searchEventArgs : EventArgs {
		public eyeType eyeFlag;
		public CLProduct.ProductType type;

		public object tag;

		public enum eyeType { OD, OS, BOTH };
		public enum mode { EASY, ADVANCED, browse, add, NAME };

		public searchEventArgs(eyeType i, global::normeto.libs.CLProduct.ProductType _type, object _tag) {
			this.eyeFlag = i;
			this.type = _type;
			this.tag = _tag;
		}
	}
	/// <summary>
	/// Holder for a single contact lens transfer field.  Contains (1) The correct prefix for the field (2) the field name (3) the text value of the field
	/// </summary>
	public class CLTransferField {


		/// <summary>
		/// Parses names shaped like "CL_OD_SPH_2": the eye comes from a "CL_OD" prefix, a trailing
		/// _1, _2 or _3 sets the page, and otherwise the page stays 1. Slicing drops the first
		/// three characters and any two-character page suffix, then a leading OD_ or OS_, so
		/// "CL_OS_base curve_1" becomes "base curve" and is stored as "BASE_CURVE". _desc must be
		/// non-null and long enough for these slices.
		/// </summary>
		public CLTransferField(string _desc, string _text) {
			bool _od = _desc.StartsWith("CL_OD");
			// A null text is stored as empty, so text is never null.
			if (_text == null) {
				_text = "";
			}
			int _page = 1;

			string _type;

			if (_desc.EndsWith("_1") || _desc.EndsWith("_2") || _desc.EndsWith("_3")) {
				_page = int.Parse(_desc.Substring(_desc.Length - 1));
				_type = _desc.Substring(3, _desc.Length - 5);
			}
			else {
				_type = _desc.Substring(3);
			}


			od = _od;
			// should not have OD_ or OS_ in the description
			if(_type.StartsWith("OD_") || _type.StartsWith("OS_")) _type = _type.Substring(3);
			type = _type.ToUpper().Trim().Replace(' ', '_');
			page = _page;
			text = _text;
		}
		/// <summary>
		/// (1) if true, this field refers to an od field.
		/// </summary>
		public bool od;
		/// <summary>
		/// Field transfers require breaking large fields down into constituent parts. This identifies which page the split these fields are on, starting from 1.
		/// </summary>
		public int page;
		/// <summary>
		/// The text of the contact lens field.
		/// </summary>
		public string text;
		/// <summary>
		/// The name of the contact lens field, minus any prefixes like OD_ or OS_, trimmed of any spaces.
		/// </summary>
		public string type;

		/// <summary>
		/// Matches eye, type and page but ignores text, so two fields in the same slot compare
		/// equal whatever their values.
		/// </summary>
		public virtual bool Equals(CLTransferField clf) {
			return od == clf.od && this.type.Equals(clf.type) && page == clf.page;
		}
	}
}
