/*
 * Keeps an equipment record id together with one configuration string that packs an account, a
 * lab, an xml line and a use-old flag under the tags "a" to "d", and reads those values back from
 * it; it also holds the option lists offered for lens and frame fields.
 */
using System;


using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Xml.Schema;

using normeto.opti.utilities;
using System.IO.Ports;
using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// DVI class : used for Digital Vision Lens Transmission
    /// </summary>
    public class Dvi
    {
        public int manid; // of the equipment record
        public string xml; // the xml configuration
        
        /// <summary>
        /// Stores the configuration string unchanged, so the getters only find values if it uses
        /// the same tags.
        /// </summary>
        public Dvi(int manid, string xml) {
            this.manid = manid;
            this.xml = xml;
        }

        /// <summary>
        /// Each value is wrapped under its own tag and the pieces are joined, so getAcct, getLab
        /// and getUseOld must keep reading "a", "b" and "d".
        /// </summary>
        public Dvi(int manid, string acct, string lab,  string xmlline, bool useOld = false) {
            this.manid = manid;
            xml = acct.makexml("a")+ lab.makexml("b") + xmlline.makexml("c") + useOld.makexml("d");
        }

        public string getAcct() {
            // A missing tag gives null, which becomes an empty string so callers never see null.
            string rtn = xml.getStrFromXML("a");
            return rtn == null ? "" : rtn;
        }
        public string getLab() {
            string rtn = xml.getStrFromXML("b");
            return rtn == null ? "" : rtn;
        }
        public Boolean getUseOld() {
            return xml.getBoolFromXML("d");
        }

        // initialize to use include empty item
        public static string[] edgeOptions = { " ", "E = Edge and Mount", "U = Uncut", "M = Mount only", "N = Edge, no mount" };
        /// <summary>
        /// Like edgeOptions above, these lists start with a single-space entry, so index 0 means
        /// nothing chosen.
        /// </summary>
        public static string[] formOptions = { " ", "M = Monocular", "B = Binocular", "D = Decentration", "H = PH (edge of frame)", "I = Inset", "T = Total Inset" };
        public static string[] frameStatusOptions = { " ", "L = Lenses only", "S = Supply", "O = Order", "F = Front only", "E = Frame Enclosed", "R = Supplied from branch", "D = To come", "N = To come, suppress edger set", "X = Exchange" };
        /// <summary>
        /// Unlike the option arrays above, listOptions has no leading blank entry.
        /// </summary>
        public static string[] listOptions = {"Lens Type", "Description", "Material", "Tint", "Edge", "Coating 1", "Coating 2", "Coating 3", "Other", "Status", "Service Tag1", "Service Tag2", "Service Tag3", "Frame Material",
            "Frame Edge", "Form", "Status", "Frame Style (Rim)", "Lens Color" };

    }
}
