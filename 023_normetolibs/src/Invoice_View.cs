/*
 * Holds the settings for an invoice layout: four text blocks, display flags, four fonts, and the
 * portal-access and online-forms message text. It also turns those settings into a tagged XML
 * string and back. The XML constructor reads each tag through the CNIcomponent helpers and first
 * chains to the private constructor for the basic fields. getXML writes the same tags again, so
 * tag names must stay in step between the two. Portal text passes through fixBadURL on every read,
 * and a shared comparer orders views by locid.
 */
using System;
using System.Collections.Generic;
using normeto.opti.printing;

using System.Drawing;
using System.Text;

namespace normeto.libs {
    public class Invoice_View {
        /// <summary>
        /// The four text blocks, in the same order as the names in ivvals: lbox, rbox, footer,
        /// header.
        /// </summary>
        public string
            left_box,
            right_box,
            footer,
            header;
        public bool show_logo, show_taxid;
        public bool show_details_create;
        /// <summary>
        /// Unlike the other show flags this is an int; it is stored under tag "d" and read back
        /// with getIntFromXML and a cast.
        /// </summary>
        public int show_details_print;
        public bool paddr_left;
        public bool importDiag;
        public int pdtype;
        /// <summary>
        /// Field names filled by the private constructor; the leading *, ! or ^ on some names is
        /// part of the string itself.
        /// </summary>
        public string[] pvals;

        public string[] ivvals;

        public string[] comp_vals;

        public string[] invals;

        public string[] miscvals;

        string xml;

        /// <summary>
        /// Four slots: 0 is the left box, 1 the right box, 2 the footer, 3 the header. A slot stays
        /// null when its tag is missing or the font cannot be created, and getXML then writes
        /// nothing for it.
        /// </summary>
        public Font[] fonts;

        public bool hideDiag;
        public int diagOffset;
        public int locid;
        public bool addPortalAccess;
        public string clinicalSummary;
        string priv_accessWebsite;

        /// <summary>
        /// The raw value is stored, but every read goes through fixBadURL, so getXML also saves the
        /// corrected text.
        /// </summary>
        public string accessWebsite { get { return fixBadURL(priv_accessWebsite); } set { priv_accessWebsite = value; } }
        string priv_sendEmail;

        /// <summary>
        /// When no value is stored, the getter copies the already-corrected accessWebsite into
        /// priv_sendEmail, so later changes to accessWebsite no longer reach it. It then appends
        /// sendEmail2 after a CRLF; for example "A" plus "B" gives "A\r\nB".
        /// </summary>
        public string sendEmail {
            get {
                if (string.IsNullOrEmpty(priv_sendEmail)) { priv_sendEmail = accessWebsite; }
                var res = priv_sendEmail;
                if (!string.IsNullOrEmpty(sendEmail2)) {
                    res += "\r\n" + sendEmail2;
                }
                return fixBadURL(res);
            }
            set {
                priv_sendEmail = value;
            }
        }
        /// <summary>
        /// Has no public accessor; only the constructors set it, and it is read by sendEmail and
        /// getXML.
        /// </summary>
        string sendEmail2;

        /// <summary>
        /// A portal id of 1 or 0 is matched only when followed by a space, CR or LF. This keeps ids
        /// such as 10 from matching on their own. A URL at the very end of the text has no such
        /// character and is left unchanged. Example: "...portalid=0\r\n" becomes "...portalid=" +
        /// gartelixid + "\r\n".
        /// </summary>
        private static string fixBadURL(string temp) //required because a few patient portals were messed up from client random clicking of selecting 1 or 0
        {
            // A null input is returned unchanged.
            if (temp != null) {

                if (temp.Contains("https://portal.example/PatientPortal.jsp?portalid=1 ") ||
                    temp.Contains("https://portal.example/PatientPortal.jsp?portalid=1\r") ||
                    temp.Contains("https://portal.example/PatientPortal.jsp?portalid=1\n"))
                    temp = temp.Replace("https://portal.example/PatientPortal.jsp?portalid=1",
                                        "https://portal.example/PatientPortal.jsp?portalid=" +
                                        NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid);


                // This runs on the text already rewritten by the id 1 step, so both bad ids can be
                // corrected in one call.
                if (temp.Contains("https://portal.example/PatientPortal.jsp?portalid=0 ") ||
                    temp.Contains("https://portal.example/PatientPortal.jsp?portalid=0\r") ||
                    temp.Contains("https://portal.example/PatientPortal.jsp?portalid=0\n"))
                    temp = temp.Replace("https://portal.example/PatientPortal.jsp?portalid=0",
                                        "https://portal.example/PatientPortal.jsp?portalid=" +
                                        NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid);
            }
            return temp;
        }
        
        string _onlineFormsEmail;
        public string onlineFormsEmail {
            get {
                // An empty or null value is replaced by this template on first read. The template
                // holds <compName>, <url> and <passCode> placeholders, so getXML never writes an
                // empty onlineFormsEmail.
                if (string.IsNullOrEmpty(_onlineFormsEmail)) _onlineFormsEmail = "<html><body><p>Please update your Patient Profile on the Online Forms from <compName>.\r\n<br> Go To URL: <a href=\"<url>\"><url></a><br>\r\n and enter the passcode: <b><passCode></b>\r\n\r\n<br><br>  Thanks and we look forward to seeing you soon. </p></body></html>";
                return _onlineFormsEmail;
            }
            set {
                _onlineFormsEmail = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default, including null name arrays and a null fonts array;
        /// getXML checks fonts for null.
        /// </summary>
        public Invoice_View() {

        }

        /// <summary>
        /// The chained constructor runs first and reads tags a, showTaxID and c to g; the rest is
        /// read from the same string afterward.
        /// </summary>
        public Invoice_View(int _locid, string _left_box, string _right_box, string _footer, string _header, string xml)
            : this(_locid, _left_box, _right_box, _footer, _header, CNIcomponent.getBoolFromXML(xml, "a"), CNIcomponent.getBoolFromXML(xml, "showTaxID"), CNIcomponent.getBoolFromXML(xml, "c"), (int)CNIcomponent.getIntFromXML(xml, "d"),
                    CNIcomponent.getBoolFromXML(xml, "e"), CNIcomponent.getBoolFromXML(xml, "f"), CNIcomponent.getIntFromXML(xml, "g")) {
            this.xml = xml;
            // Each slot i is built from three tags: fn i for the family, fs i for the size and fb
            // i for the style as an int.
            fonts = new System.Drawing.Font[4];
            for(int i = 0; i < 4; i++) { 
                string fam = CNIcomponent.getStrFromXML(this.xml, "fn" + i);
                // A missing or empty family name skips the slot and leaves it null.
                if(fam == null || fam == "") continue;
                float size = CNIcomponent.getFloatFromXML(this.xml, "fs" + i);
                int style = CNIcomponent.getIntFromXML(this.xml, "fb" + i);
                // The exception is swallowed, so a font that cannot be created leaves only its own
                // slot null and the other slots still load.
                try {
                    fonts[i] = new Font(fam, size, (FontStyle)style); //this function causes errors when a font isn't installed.
                } catch(Exception) {
                }
            }
            
            hideDiag = CNIcomponent.getBoolFromXML(this.xml, "h");
            diagOffset = CNIcomponent.getIntFromXML(this.xml, "i");

            addPortalAccess = CNIcomponent.getBoolFromXML(xml, "j");
            clinicalSummary = CNIcomponent.getStrFromXML(xml, "k");
            // Only null brings in the default summary; an empty string is kept as it is.
            if(clinicalSummary == null) {
                clinicalSummary = printStatic.defaultClinicalSummary;
            }
            accessWebsite = CNIcomponent.getStrFromXML(xml, "l");
            // The default portal text carries <username> and <password> placeholders and the
            // current gartelixid. It goes through the setter, so reads still pass through
            // fixBadURL.
            if (accessWebsite == null) accessWebsite = "To login to the Patient Portal visit the website: https://portal.example/PatientPortal.jsp?portalid=" + NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid + "\r\n username: <username>\r\n password: <password>\r\nPortal allows access to view/download/transmit medical records and gives ability to send secure messages to our office.";
            // If this is null or empty, the sendEmail getter later falls back to accessWebsite.
            sendEmail = CNIcomponent.getStrFromXML(xml, "m");
            sendEmail2 = CNIcomponent.getStrFromXML(xml, "n");

            // A null or empty value here falls back to the built-in template when the property is
            // read.
            onlineFormsEmail = CNIcomponent.getStrFromXML(xml, "o");
        }

        /// <summary>
        /// Fills the name arrays and basic fields only. Fonts and portal text stay unset, so each
        /// public constructor sets them after this runs.
        /// </summary>
        Invoice_View(int _locid, string _left_box, string _right_box, string _footer, string _header, bool _show_logo, bool _show_taxid, bool _show_details_create, int _show_details_print,
                            bool _paddr_left, bool _importDiag, int _pdtype) {
            locid = _locid;
            pvals = new string[] {"Last", "First", "Middle", "Address1", "Address2", "City", "State", "ZipCode","sex",
                                "Suffix", "Title", "Home", "Work", "NickName", "SSN", "Bday", "Other", "MStatus", "eSchool", "Occupation", "Email",
                                "patReferral", "Referral", "proReferral", "doctor", "sendStat", "newsLetter", "courtDisc", "Alerts", "sigOnFile", "insNotes",
                                "*employed", "*fulltime", "*parttime", "misc", "misc2", "^hippa", "cardshape", "*billDiff",
                                "bTitle", "bLast", "bFirst", "bMiddle", "bSuffix", "bAddress1", "bAddress2", "bCity", "bState", "bZipCode", "bHome", "bWork",
                                "ins1_name", "ins1_id", "ins1_pg", "ins1_copay", "ins1_not_primary", "ins1_p_name", "ins1_p_addr", "ins1_p_city", "ins1_p_state", "ins1_p_zip", "ins1_p_ph", "ins1_p_bd", "!ins1_p_sex", "ins1_p_emp", "*ins1_p_rel", "ins1_p_sig",
                                "ins2_name", "ins2_id", "ins2_pg", "ins2_copay", "ins2_not_primary", "ins2_p_name", "ins2_p_addr", "ins2_p_city", "ins2_p_state", "ins2_p_zip", "ins2_p_ph", "ins2_p_bd", "!ins2_p_sex", "ins2_p_emp", "*ins2_p_rel", "ins2_p_sig",
                                "ins3_name", "ins3_id", "ins3_pg", "ins3_copay", "ins3_not_primary", "ins3_p_name", "ins3_p_addr", "ins3_p_city", "ins3_p_state", "ins3_p_zip", "ins3_p_ph", "ins3_p_bd", "!ins3_p_sex", "ins3_p_emp", "*ins3_p_rel", "ins3_p_sig"};
            ivvals = new string[] {"lbox", "rbox", "footer", "header"};
            comp_vals = new string[] {"name", "taxid", "phones", "logo"};
            invals = new string[] {"invoiceid", "date_service", "tot_bal", "adj_bal", "inv_pat_bal", "inv_ins_bal", "provider", "provider_initials", "notes", "diags", "trans"};
            miscvals = new string[] {"tot_bal", "tot_ins_bal", "tot_pat_bal", "tot_adj_bal", "past0",
                                    "past30", "past60", "past90", "past120"};
            left_box = _left_box;
            right_box = _right_box;
            footer = _footer;
            header = _header;
            show_logo = _show_logo;
            show_taxid = _show_taxid;
            show_details_create = _show_details_create;
            show_details_print = _show_details_print;
            paddr_left = _paddr_left;
            importDiag = _importDiag;
            pdtype = _pdtype;
            locid = _locid;
        }

        public Invoice_View(int _locid, string _left_box, string _right_box, string _footer, string _header, bool _show_logo, bool _show_taxid, bool _show_details_create, int _show_details_print,
                            bool _paddr_left, bool _importDiag, int _pdtype, Font leftBoxFont, Font rightBoxFont, Font headerFont, Font footerFont, bool hideDiag, int diagOffset,
                            bool _addPortalAccess,
                            string _clinicalSummary, string _accessWebsite, string _sendEmail1, string _sendEmail2, string _onlineFormsEmail)
            : this(_locid, _left_box, _right_box, _footer, _header, _show_logo, _show_taxid, _show_details_create, _show_details_print,
                            _paddr_left, _importDiag, _pdtype) {
            // Footer comes before header here, unlike the parameter order, so that indices 2 and 3
            // match the fn2 and fn3 tags that getXML writes.
            fonts = new Font[] { leftBoxFont, rightBoxFont, footerFont, headerFont };
            this.hideDiag = hideDiag;
            this.diagOffset = diagOffset;
            addPortalAccess = _addPortalAccess;
            clinicalSummary = _clinicalSummary;
            accessWebsite = _accessWebsite;
            sendEmail = _sendEmail1;
            sendEmail2 = _sendEmail2;
            onlineFormsEmail = _onlineFormsEmail;
        }

        /// <summary>
        /// Writes the flags, the non-null fonts, then the diagnosis, portal and email fields, using
        /// the same tag names the XML constructor reads.
        /// </summary>
        public virtual string getXML() {
            var sb = new StringBuilder();
            sb.Append(CNIcomponent.makexml(show_logo, "a")).Append(CNIcomponent.makexml(show_taxid, "showTaxID")).Append(CNIcomponent.makexml(show_details_create, "c")).Append(CNIcomponent.makexml(show_details_print, "d")).Append(CNIcomponent.makexml(
                    paddr_left, "e")).Append(CNIcomponent.makexml(importDiag, "f")).Append(CNIcomponent.makexml(pdtype, "g"));
            if(fonts != null) {
                for(int i = 0; i < 4; i++) {
                    // Only non-null slots are written. The style is saved as the int value of
                    // FontStyle flags; for example Bold plus Italic is 1 + 2 = 3.
                    if(fonts[i] != null)
                        sb.Append(CNIcomponent.makexml(fonts[i].Name, "fn" + i)).Append(CNIcomponent.makexml(fonts[i].Size, "fs" + i)).Append(CNIcomponent.makexml((int)fonts[i].Style, "fb" + i));
                }
            }
            sb.Append(CNIcomponent.makexml(hideDiag, "h")).Append(CNIcomponent.makexml(diagOffset, "i")).Append(CNIcomponent.makexml(addPortalAccess, "j")).Append(CNIcomponent.makexml(clinicalSummary, "k")).Append(CNIcomponent.makexml(accessWebsite, "l"));
            sb.Append(CNIcomponent.makexml(sendEmail, "m")).Append(CNIcomponent.makexml(sendEmail2, "n")).Append(CNIcomponent.makexml(onlineFormsEmail, "o"));
            return sb.ToString();
        }

        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static IComparer<Invoice_View> LocidComparer;
        /// <summary>
        /// Created on the first call and the same instance is returned on every later call.
        /// </summary>
        public static IComparer<Invoice_View> CompareLocid() { if(LocidComparer == null) LocidComparer = new ComparerClasses.CompareLocid(); return LocidComparer; }

        public class ComparerClasses {
            public class CompareLocid : IComparer<Invoice_View> {
                public int Compare(Invoice_View a, Invoice_View b) { return CompareStatic(a, b); }
                /// <summary>
                /// Sorts in ascending order of locid; a null argument throws NullReferenceException
                /// because locid is read directly.
                /// </summary>
                public static int CompareStatic(Invoice_View a, Invoice_View b) { return a.locid.CompareTo(b.locid); }
            }
        }       
    }
}
