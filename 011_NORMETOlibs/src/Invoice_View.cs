/*
 * Holds invoice layout settings: the text for the left and right boxes, footer and header, seven
 * display options, and fixed lists of field names. The short constructor reads the seven options
 * from XML under keys "a" to "g" and chains to the full one. getXML writes them back under the
 * same keys with the same value types. The name arrays are rebuilt the same way in every instance
 * and depend on no argument.
 */
namespace normeto.libs {
    public class Invoice_View
    {
        public string[] comp_vals;
        public string footer;
        public string header;
        public bool importDiag;
        public string[] invals;
        public string[] ivvals;
        public string left_box;
        public string[] miscvals;
        public bool paddr_left;
        public int pdtype;
        public string[] pvals;
        public string right_box;
        public bool show_details_create;
        public int show_details_print;
        public bool show_logo;
        public bool show_taxid;

        /// <summary>
        /// Keys a, b, c, e and f are read as booleans and d and g as integers, matching the
        /// parameter order of the full constructor.
        /// </summary>
        public Invoice_View(string _left_box, string _right_box, string _footer, string _header, string xml) : this(_left_box, _right_box,
            _footer, _header, CNIcomponent.getBoolFromXML(xml, "a"), CNIcomponent.getBoolFromXML(xml, "b"), CNIcomponent.getBoolFromXML(xml, "c"),
            CNIcomponent.getIntFromXML(xml, "d"), CNIcomponent.getBoolFromXML(xml, "e"), CNIcomponent.getBoolFromXML(xml, "f"), CNIcomponent.getIntFromXML(xml, "g"))
        {
        }
        public Invoice_View(string _left_box, string _right_box, string _footer, string _header, bool _show_logo, bool _show_taxid,
            bool _show_details_create, int _show_details_print, bool _paddr_left, bool _importDiag, int _pdtype)
        {
            // Field names in a fixed order, including three insurance groups that repeat the same
            // suffixes under ins1_, ins2_ and ins3_. Some names carry a leading *, ! or ^ as part
            // of the name.
            this.pvals = new string[] {
                "Last", "First", "Middle", "Address1", "Address2", "City", "State", "ZipCode", "sex", "Suffix",
                "Title", "Home", "Work", "NickName", "SSN", "Bday", "Other", "MStatus", "eSchool", "Occupation",
                "Email", "patReferral", "Referral", "proReferral", "doctor", "sendStat", "newsLetter", "courtDisc", "Alerts", "sigOnFile",
                "insNotes", "*employed", "*fulltime", "*parttime", "misc", "misc2", "^hippa", "cardshape", "*billDiff", "bTitle",
                "bLast", "bFirst", "bMiddle", "bSuffix", "bAddress1", "bAddress2", "bCity", "bState", "bZipCode", "bHome",
                "bWork", "ins1_name", "ins1_id", "ins1_pg", "ins1_copay", "ins1_not_primary", "ins1_p_name", "ins1_p_addr", "ins1_p_city", "ins1_p_state",
                "ins1_p_zip", "ins1_p_ph", "ins1_p_bd", "!ins1_p_sex", "ins1_p_emp", "*ins1_p_rel", "ins1_p_sig", "ins2_name", "ins2_id", "ins2_pg",
                "ins2_copay", "ins2_not_primary", "ins2_p_name", "ins2_p_addr", "ins2_p_city", "ins2_p_state", "ins2_p_zip", "ins2_p_ph", "ins2_p_bd", "!ins2_p_sex",
                "ins2_p_emp", "*ins2_p_rel", "ins2_p_sig", "ins3_name", "ins3_id", "ins3_pg", "ins3_copay", "ins3_not_primary", "ins3_p_name", "ins3_p_addr",
                "ins3_p_city", "ins3_p_state", "ins3_p_zip", "ins3_p_ph", "ins3_p_bd", "!ins3_p_sex", "ins3_p_emp", "*ins3_p_rel", "ins3_p_sig"
            };
            // ivvals, comp_vals, invals and miscvals are likewise constant name lists.
            this.ivvals = new string[] { "lbox", "rbox", "footer", "header" };
            this.comp_vals = new string[] { "name", "taxid", "phones", "logo" };
            this.invals = new string[] {
                "invoiceid", "date_service", "tot_bal", "adj_bal", "inv_pat_bal", "inv_ins_bal",
                "provider", "provider_initials", "notes", "diags", "trans"
            };
            this.miscvals = new string[] {
                "tot_bal", "tot_ins_bal", "tot_pat_bal", "tot_adj_bal",
                "past0", "past30", "past60", "past90", "past120"
            };
            this.left_box = _left_box;
            this.right_box = _right_box;
            this.footer = _footer;
            this.header = _header;
            this.show_logo = _show_logo;
            this.show_taxid = _show_taxid;
            this.show_details_create = _show_details_create;
            this.show_details_print = _show_details_print;
            this.paddr_left = _paddr_left;
            this.importDiag = _importDiag;
            this.pdtype = _pdtype;
        }

        /// <summary>
        /// Concatenates one fragment per option in key order from a to g; the two int options are
        /// widened to long for makexml.
        /// </summary>
        public virtual string getXML()
        {
            return (CNIcomponent.makexml(this.show_logo, "a") + CNIcomponent.makexml(this.show_taxid, "b") + CNIcomponent.makexml(this.show_details_create, "c") + CNIcomponent.makexml(
                (long) this.show_details_print, "d") + CNIcomponent.makexml(this.paddr_left, "e") + CNIcomponent.makexml(this.importDiag, "f") + CNIcomponent.makexml((long) this.pdtype, "g"));
        }
    }
}
