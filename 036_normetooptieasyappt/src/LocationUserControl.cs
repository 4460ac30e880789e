/*
 * Builds an editor for a location: five labelled text rows (address, phone, office hours,
 * lat/long, logo URL) plus a checkable list of providers that belong to it. When an address is
 * present but lat/long is empty, the address is geocoded through a web request and the result
 * fills the lat/long row, both in the constructor and on demand in locateAddress. The provider
 * list is filled from a JSON id list, read back as integer ids, and serialized after the base
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using static normeto.opti.easyappt.SortablePanel;
using BRIBERO;
using System.Net.NetworkInformation;
using System.Net;
using System.Web;


namespace normeto.opti.easyappt
{
    public class LocationUserControl : OverrideControl6, ISortableControl
    {
        /// <summary>
        /// Created in the constructor from the employee list; it holds the check state for each
        /// provider at this location.
        /// </summary>
        private One2Many providers;

        private System.ComponentModel.IContainer components = null;

        public LocationUserControl(bool enabled, int sort, int id, List<One2Many.ManyItem> emps, string name, string displayName, string display2, string display3, string display4, string display5, string display6) :
            base(enabled, sort, id, name, displayName, display2, "Address", display3, "Phone", display4, "Office Hours", display5, "Lat/Long", display6, "Logo URL")
        {
            
            InitializeComponent();

            floatPanel.SuspendLayout();
            // Geocoding runs only when an address exists and lat/long is empty, so a stored
            // coordinate is never overwritten. The call is a synchronous web request made during
            // construction, and any exception it raises leaves the constructor.
            if (!string.IsNullOrEmpty(display2))
            {
                if (string.IsNullOrEmpty(display5))
                {
                    DisplayText5 = getLatLong(display2);
                }
            }

            providers = new One2ManyListView(emps);
            int paddingLeft = 30;
            providers.Location = new System.Drawing.Point(paddingLeft, 0);
            // The width leaves 30 pixels on the left and room for a vertical scroll bar: a
            // 400-pixel panel with a 17-pixel scroll bar gives 353.
            providers.Size = new System.Drawing.Size(floatPanel.Size.Width - paddingLeft - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth, 150);
            providers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            providers.Margin = new System.Windows.Forms.Padding(3);
            addToFloatPanel(providers);
            floatPanel.ResumeLayout(true);
        }

        private void Providers_SizeChanged(object sender, EventArgs e)
        {

        }

        public void loadProviderInfo(String xml)
        {
            // The text is passed to One2Many.loadItems as a JSON id list; a null or empty value
            // checks every provider.
            providers.loadItems(xml);
        }

        public bool notDefaults()
        {
            OverrideControl6 box = (OverrideControl6)this;
            One2Many o2m = providers;

            // Unlike the insurance control, the default sort order here is 0, and a single
            // unchecked provider is enough to count as changed.
            if (box.Activated || !String.IsNullOrEmpty(box.DisplayText) ||
                box.SortOrder != 0 ||
                !String.IsNullOrEmpty(box.DisplayText2) ||
                !String.IsNullOrEmpty(box.DisplayText3) ||
                !String.IsNullOrEmpty(box.DisplayText4)
                || !string.IsNullOrEmpty(box.DisplayText5)
                || !string.IsNullOrEmpty(box.DisplayText6)
                ||
                o2m.anyUnChecked()
                )
                return true;
            return false;
        }

        public List<int> getProviders()
        {
            List<int> provs = new List<int>();
            // Each enabled item's id must parse as an integer; Int32.Parse throws on an id that
            // does not.
            foreach (One2Many.ManyItem mi in providers.Items)
                if (mi.enabled)
                    provs.Add( Int32.Parse(mi.id) );

            return provs;
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(base.ToString());
            // The provider list is serialized as JSON of the enabled ids and wrapped as a
            // "providers" element after the base fields.
            sb.Append(normeto.libs.CNIcomponent.makexml(providers.ToString(), "providers"));

            return sb.ToString();
        }

        public static string getLatLong(string address)
        {
            // The address is URL-encoded so that spaces, commas and similar characters survive the
            // query string.
            string url = "https://maps.google.com/maps/api/geocode/xml?address=" + System.Web.HttpUtility.UrlEncode(address) + "&sensor=false&key=YOUR_API_KEY";

            WebRequest req = WebRequest.Create(url);
            using (WebResponse resp = (HttpWebResponse)req.GetResponse())
            using (System.IO.StreamReader webResponse =
                                   new System.IO.StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                string json = webResponse.ReadToEnd();

                // The response body is read as UTF-8 text, and its lat and lng element values are
                // pulled out by name.
                string lat = normeto.libs.CNIcomponent.getStrFromXML(json, "lat");
                string lng = normeto.libs.CNIcomponent.getStrFromXML(json, "lng");

                // Both parts must be present to produce a result such as "12.5,-3.25"; otherwise
                // an empty string is returned and the lat/long row stays blank.
                if (!string.IsNullOrEmpty(lat) && !string.IsNullOrEmpty(lng))
                    return lat + "," + lng;
            }

            return String.Empty;
        }

        public void locateAddress()
        {
            // Applies the constructor's rule again after the address has been edited: geocode only
            // when an address exists and lat/long is still empty.
            if (!string.IsNullOrEmpty(DisplayText2))
            {
                if (string.IsNullOrEmpty(DisplayText5))
                {
                    DisplayText5 = getLatLong(DisplayText2);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            // 
            // LocationUserControl
            // 
            this.Name = "LocationUserControl";
        }
    }
}
