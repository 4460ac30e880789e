/*
 * Client for a remote frame-inventory service reached at two URLs. Listing, the change feed and
 * marking items sold go to the base URL, and each of these first logs in with a form post to get a
 * session cookie. deleteFrame and sendFrame go to the probe URL and share one cookie container per
 * instance, which LoginProbe fills on first use. The static helpers read credentials, zone and
 * last sync time from a user XML string, build an instance, and return the parsed result along
 * with the raw reply text.
 */
using System;
using System.Net;
using normeto.libs;
using System.Collections.Generic;
using normeto.opti.utilities;
using normeto.opti.aims;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using System.Xml;

namespace normeto.opti.aims
{
    public class SimplyRfid
    {
        public string userId;
        public string password;
        public class searchClass { public int pageLimit; public string zone; public string searchField; }
        
        public const string url = "https://inventory.framestock.example";
        /// <summary>
        /// Probe session cookies, created by LoginProbe and kept for the instance's lifetime;
        /// deleteFrame and sendFrame log in only while this is null.
        /// </summary>
        CookieContainer ccProbe;

        public string probeurl = "https://www.framestock.example/api";

       
        
        public SimplyRfid(string _userId, string _password) {
            userId = _userId;
            password = _password;
        }
        
        /// <summary>
        /// Posts the credentials as a form to the login path using a new container. When the reply
        /// is empty or no cookie was stored for that path, it sets cc to null and returns false.
        /// </summary>
        public bool login(out CookieContainer cc) {
            string[][] parms = { new string[] { "userId", "password" }, new string[] { userId, password } };
            cc = new CookieContainer();
            string result = Utilities.sendWebData(url + @"/login-post", "POST", Utilities.getPostDataIn2Arrays(parms), "application/x-www-form-urlencoded", null, null, true, cc);
            if(string.IsNullOrEmpty(result)){
                cc = null;
                return false;
            }

            CookieCollection rc = cc.GetCookies(new Uri(url + @"/login-post"));

            if (rc.Count < 1) {
                cc = null;
                return false;
            }
            // Re-registers the first returned cookie against the base URL so that requests to
            // other paths under it carry the session; only that first cookie is copied.
            cc.SetCookies(new Uri(url), rc[0].ToString());
            return true;
        }

        /// <summary>
        /// Reads the XML entries "a", "b" and "c" as user id, password and zone, logs in, then
        /// posts one search. outstr receives the raw reply, or "Bad Login" with a null result when
        /// login fails.
        /// </summary>
        public static List<RFIDFrame> getInventory( string userxml, out string outstr, string _search = null)
        {
            string userId = CNIcomponent.getStrFromXML(userxml, "a");
            string password = CNIcomponent.getStrFromXML(userxml, "b");
            string zone = CNIcomponent.getStrFromXML(userxml, "c");


            SimplyRfid sr = new SimplyRfid(userId, password);
            CookieContainer cc;
            if (!sr.login(out cc))
            {
                outstr = "Bad Login";
                return null;
            }

            searchClass sc = new searchClass();
            sc.pageLimit = 50000;
            sc.zone = zone;
            sc.searchField = _search;
            // A search term limits the request to 10 results instead of the 50000 used for a full
            // listing.
            if (!string.IsNullOrEmpty(_search))
            {
                sc.pageLimit = 10;
            }

            string result = Utilities.sendWebData(url + @"/optix-inventory-search", "POST", Utilities.obj2json(sc), "application/json", null, null, true, cc);
            outstr = result;
            InventoryList invlist = Utilities.json2obj<InventoryList>(result);
            return invlist.RFIDframes;
        }

        /// <summary>
        /// Posts a get-items request to the probe URL without cookies. Returns an empty list, never
        /// null, when the reply holds no items.
        /// </summary>
        public List<SearchFrame> searchInventory(string upc)
        {
            string result = Utilities.sendWebData(probeurl, "POST", "{\"op\":\"get-items\", \"search\":\"" + upc + "\"}", "application/json", null, null, true, null);
            InventorySearch invlist = Utilities.json2obj<InventorySearch>(result);

           
            if (invlist.RFIDframes == null || invlist.RFIDframes.Count == 0)
            {
                return new List<SearchFrame>(); 
            }
            return invlist.RFIDframes;
        }




        /// <summary>
        /// Returns true only when a user id is present and the stored last sync time (entry "f")
        /// does not fall on today's local date. A missing or unparsable time counts as never
        /// synced.
        /// </summary>
        public static bool shouldDailySync(string userxml)
        {
            
           
            if (string.IsNullOrEmpty(userxml)) return false;
            string userId = CNIcomponent.getStrFromXML(userxml, "a");
            if (string.IsNullOrEmpty(userId)) return false;
            string lastsync = CNIcomponent.getStrFromXML(userxml, "f");
            DateTime dt = DateTime.MinValue;
            // On failure TryParse leaves dt at DateTime.MinValue, whose date is never today, so a
            // sync goes ahead.
            DateTime.TryParse(lastsync, out dt);
            if (dt.Date == DateTime.Today) return false;
            
            return true;
        }

        /// <summary>
        /// Takes the window start from entry "f" and passes it to getChanges, which does its own
        /// login. old returns that parsed start, or DateTime.MinValue when the entry is unparsable.
        /// </summary>
        public static InvChanges syncData(string userxml, out string outstr, out DateTime old)
        {
            string userId = CNIcomponent.getStrFromXML(userxml, "a");
            string password = CNIcomponent.getStrFromXML(userxml, "b");
            string zone = CNIcomponent.getStrFromXML(userxml, "c");
            string lastsync = CNIcomponent.getStrFromXML(userxml, "f");

            SimplyRfid sr = new SimplyRfid(userId, password);

            old = DateTime.MinValue;
            DateTime.TryParse(lastsync, out old);

            return sr.getChanges(out outstr, zone, old);
            
        }


        public class AimsResponse
        {
            public string message { get; set; }
            public string response { get; set; }
        }

       
        public class SoldItem { public string rep { get; set; } public string tagId { get; set; } }

        /// <summary>
        /// Logs in anew on every call, posts the tag and rep, and returns true only when the
        /// reply's response field is exactly "OK". A failed login, any other value or an unparsable
        /// reply gives false.
        /// </summary>
        public bool markAsSold( string tagId, string rep)
        {
            CookieContainer cc;
            if (!login(out cc)) { return false; }
            SoldItem item = new SoldItem();
            item.tagId = tagId;
            item.rep = rep;
            string data = JsonConvert.SerializeObject(item);

            string result = Utilities.sendWebData(url + @"/move-item-to-sold", "POST",data, "application/json",null, null, true, cc);
            try
            {
                AimsResponse resp = Utilities.json2obj<AimsResponse>(result);
                if(string.Equals("OK",resp.response))
                {  return true; }




            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Builds the JSON body first, then logs in and posts it to the change feed. fromDate is
        /// always written, and toDate only when end is given. Any exception is caught, its message
        /// is placed in outstr, and null is returned.
        /// </summary>
        public InvChanges getChanges(out string outstr, string _zone, DateTime? start = null, DateTime? end = null)
        {
            try
            {
                StringBuilder sbout = new StringBuilder();
                using (JsonWriter writer = new JsonTextWriter(new StringWriter(sbout)))
                {
                    writer.Formatting = Newtonsoft.Json.Formatting.Indented;
                    writer.WriteStartObject();
                    writer.WritePropertyName("zone");
                    writer.WriteValue(_zone);
                    writer.WritePropertyName("fromDate");
                    // In this custom format "/" is replaced by the current culture's date
                    // separator, and HH gives 24-hour time.
                    writer.WriteValue(start.Value.ToString("yyyy/MM/dd HH:mm:ss"));
                    if (end.HasValue)
                    {
                        writer.WritePropertyName("toDate");
                        writer.WriteValue(end.Value.ToString("yyyy/MM/dd HH:mm:ss"));
                    }
                    writer.WriteEndObject();
                }
                CookieContainer cc = new CookieContainer();
                if (!login(out cc))
                {
                    outstr = "Bad Login";
                    return null;
                }
                string result = Utilities.sendWebData(url + @"/optix-inventory-changes", "POST", sbout.ToString(), "application/json", null, null, true, cc);
                outstr = result;
                InvChanges invlist = Utilities.json2obj<InvChanges>(result);
                return invlist;
            }
            catch (Exception ex)
            {
                outstr = ex.Message; 
            }
            return null;
        }

        /// <summary>
        /// Logs in to the probe URL only while ccProbe is null, then posts a delete-crystal-order
        /// request. Returns the raw reply text, or "Unable to Login" when the login fails.
        /// </summary>
        public string deleteFrame(string uniquecpmid, string rfid)
        {
    
            if (ccProbe == null)
            {
                if (!LoginProbe())
                {
                    return "Unable to Login";
                }
            }

            string s = Utilities.obj2json(new DeleteFrame() { op = "delete-crystal-order", crystal_unique_identifier = uniquecpmid, rfid = rfid });
            
            string result = Utilities.sendWebData(probeurl, "POST", s, "application/json", null, null, true, ccProbe);
            return result;
        }


        public class LoginProbeReq
        {
            public string op { get; set; }
            public string password { get; set; }
            public string userId { get; set; }
        }

     


        /// <summary>
        /// Posts a user-get request with the stored credentials. Succeeds only when a cookie was
        /// stored for the probe URL and the reply is non-empty.
        /// </summary>
        public bool LoginProbe()
        {
            // This local hides the class constant url, so the request goes to probeurl.
            string url = probeurl;

            // ccProbe is assigned before the request and stays non-null even when login fails, so
            // deleteFrame and sendFrame will not call this again on the same instance.
            if (ccProbe == null) { ccProbe = new CookieContainer(); }

            string data = JsonConvert.SerializeObject(new LoginProbeReq() { op = "user-get", password = password, userId = userId });

           


            string result = Utilities.sendWebData(url, "POST", data, "application/json", null, null, true, ccProbe);
            
            CookieCollection rc = ccProbe.GetCookies(new Uri(url));

            if (rc.Count < 1)
            {
                return false;
            }
            // Stores the first cookie again under the probe URL before the reply is checked, so
            // the cookie remains in the container even when false is returned.
            ccProbe.SetCookies(new Uri(url), rc[0].ToString());
            if (string.IsNullOrEmpty(result))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same lazy probe login as deleteFrame, posts the whole order object as the
        /// request body, and returns the raw reply.
        /// </summary>
        public string sendFrame(SimplyRFIDOrder so)
        {
            if (ccProbe == null)
            {
                if (!LoginProbe())
                {
                    return "Unable to Login";
                }
            }
            string jsonstring = Utilities.obj2json(so);
            string result = Utilities.sendWebData(probeurl, "POST", jsonstring, "application/json", null, null, true, ccProbe);
            return result;
        }


    }

    public class InvResp
    {
        public string message { get; set; }
        public List<RFIDFrame> data { get; set; }
        public string response { get; set; }
    }

    /// <summary>
    /// Change feed split by the JSON keys New, Updated, Sold, Missing and Removed; any of these may
    /// be absent and stay null.
    /// </summary>
    public class InvChanges
    {
        [JsonProperty(PropertyName = "New")]
        public InvResp @new { get; set; }
        [JsonProperty(PropertyName = "Updated")]
        public InvResp updated { get; set; }
        [JsonProperty(PropertyName = "Sold")]
        public InvResp sold { get; set; }
        [JsonProperty(PropertyName = "Missing")]
        public InvResp missing { get; set; }
        [JsonProperty(PropertyName = "Removed")]
        public InvResp removed { get; set; }

        /// <summary>
        /// Builds one line per non-empty category; for example, 3 new and 1 sold frames give "NEW:
        /// 3" and "Sold: 1" on separate lines. Null or empty categories are skipped, and "No
        /// updates" is returned when none remain.
        /// </summary>
        public string summary
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (@new!=null && @new.data != null && @new.data.Count > 0)
                {
                    sb.Append("NEW: " + @new.data.Count.ToString()).AppendLine();
                }
                if (updated != null && updated.data != null && updated.data.Count > 0)
                {
                    sb.Append("Updated: " + updated.data.Count.ToString()).AppendLine();
                }
                if (sold != null && sold.data != null && sold.data.Count > 0)
                {
                    sb.Append("Sold: " + sold.data.Count.ToString()).AppendLine();
                }
                if (missing != null && missing.data != null && missing.data.Count > 0)
                {
                    sb.Append("Missing: " + missing.data.Count.ToString()).AppendLine();
                }
                if (removed != null && removed.data != null && removed.data.Count > 0)
                {
                    sb.Append("Removed: " + removed.data.Count.ToString()).AppendLine();
                }
                if (sb.Length == 0) return "No updates";
                return sb.ToString();
            }
        }

        /// <summary>
        /// True exactly when summary found no non-empty category, because any other summary begins
        /// with a category label.
        /// </summary>
        public bool isBlank()
        {
            return summary.Equals("No updates");
        }
    }
}
