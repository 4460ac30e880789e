/*
 * Sends coding and billing lookups to a remote SOAP service and turns the XML replies into
 * strings, string arrays or status objects. Each public method packs its arguments as
 * prmiparameter name/value pairs. sendMessage wraps them in a prmi envelope with the client key, a
 * user key, a timestamp and machine details, Base64-encodes it for MainService.fetch, and decodes
 * the UTF-8 reply. The getXMLResult* helpers and getStatusRun then read value text from the
 * reply's prmi/data/rbplus/reply grid rows and columns. Every constructor calls init_account
 * before any other call, and the user_key set at construction decides which key most requests
 * carry.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.Text;
using System.Net;
using BRIBERO;
using ElteVel;

using System.Xml.Serialization;

namespace normeto.opti.codesafe
{
    public class CodeSafe
    {
        /// <summary>
        /// Cache behind IP; null means the address has not been resolved yet.
        /// </summary>
        string IPprivate = null;
        /// <summary>
        /// Resolves the local host name through DNS on first read and keeps the first address as
        /// text. If the address list is empty, the cache stays null and the lookup repeats on every
        /// read. sendMessage sends this value as client_ip on each request.
        /// </summary>
        private string IP
        {
            get
            {
                if (IPprivate == null)
                {
                    string strHostName = string.Empty;
                    strHostName = Dns.GetHostName();
                    IPHostEntry ipEntry = Dns.GetHostEntry(strHostName);
                    if (ipEntry.AddressList.Length > 0)
                        IPprivate = ipEntry.AddressList[0].ToString();
                }
                return IPprivate;
            }
            set { IPprivate = value; }
        }

        string key_client = "YOUR_CLIENT_KEY";
        /// <summary>
        /// Fallback key in sendMessage, and the explicit header key for auto_eula, update_profile
        /// and user_deactivate.
        /// </summary>
        public string ralnedor_user = "YOUR_USER_KEY";
        /// <summary>
        /// Empty until one of the parameterized constructors sets it. While it is empty,
        /// sendMessage falls back to ralnedor_user and deactivateUser returns false without a call.
        /// </summary>
        public string user_key = "";
        /// <summary>
        /// Gates console output of requests, replies and grid sizes. Nothing else changes with it.
        /// </summary>
        bool debug = false;

        /// <summary>
        /// Per-instance cache for ICD10forCPTs, keyed by CPT code and never cleared. It also keeps
        /// a null entry when the reply could not be parsed.
        /// </summary>
        Dictionary<string, string[][]> icd10CodesForCpt = new Dictionary<string, string[][]>();

        /// <summary>
        /// Both requests are sent under ralnedor_user, because user_key is still empty here. The
        /// init result is discarded, and the eula reply is only printed when debug is on.
        /// </summary>
        public CodeSafe()
        {
            string[][] retVals = init_account("55 Main Street", "33111", "", ralnedor_user);
            string sResult = sendMessage("auto_eula", new prmiparameter[] { new prmiparameter("client_key", key_client), new prmiparameter("user_key", ralnedor_user) }, ralnedor_user);
            if (debug) Console.WriteLine(sResult);
        }

        /// <summary>
        /// Chains to the default constructor, so init_account and auto_eula both run twice. The
        /// first pass uses the fixed address under ralnedor_user, and this pass uses the given address
        /// under user_key.
        /// </summary>
        public CodeSafe(string user_key, string address, string zip, string zip4)
            : this()
        {
            this.user_key = user_key;
            // user_key has just been set and no user argument is passed, so this request goes
            // under the caller's key.
            string[][] retVals = init_account(address, zip, zip4);
            if (debug && retVals[0].Length != 0) Console.WriteLine("init:" + retVals[0][0]);

            // ralnedor_user goes only as the user_key parameter. No user argument is passed, so the
            // request header carries this.user_key.
            string sResult = sendMessage("auto_eula", new prmiparameter[] { new prmiparameter("client_key", key_client), new prmiparameter("user_key", ralnedor_user) });
        }

        //makes a new CodeSafe... with the values from the XML
        public CodeSafe(string user_key, string csxml)
        {
            // Does not chain to the default constructor, so only init_account runs and auto_eula
            // is never sent.
            this.user_key = user_key;
            // Parses the digits after the last dash; for example, "ab-3" gives 3. With no dash,
            // LastIndexOf returns -1, so the whole key is parsed. A non-numeric suffix throws
            // FormatException out of the constructor.
            int lastDash = int.Parse(user_key.Substring(user_key.LastIndexOf('-') + 1));
            // The suffix picks the tags, so with 3 the address, zip and plus4 come from "j3", "m3"
            // and "n3" in csxml.
            string addr = BRIBERO.Utilities.getStrFromXML(csxml, "j" + lastDash);
            string zip = BRIBERO.Utilities.getStrFromXML(csxml, "m" + lastDash);
            string zip4 = BRIBERO.Utilities.getStrFromXML(csxml, "n" + lastDash);
            string[][] retVals = init_account(addr, zip, zip4);
        }

        /// <summary>
        /// Overload for calls that take no parameters; the request goes under user_key or
        /// ralnedor_user.
        /// </summary>
        private string sendMessage(string call)
        {
            return sendMessage(call, new prmiparameter[] { });
        }
        /// <summary>
        /// Overload for calls with a single parameter.
        /// </summary>
        private string sendMessage(string call, prmiparameter parameter)
        {
            return sendMessage(call, new prmiparameter[] { parameter });
        }
        private string sendMessage(string call, prmiparameter[] parameters, string user = null)
        {
            try
            {
                // A new proxy is created for each request, so no connection state is kept between
                // calls.
                MainService msSelect = new MainService();
                prmi parm = new prmi();
                parm.key_client = key_client;
                // The request's user key is chosen in order: explicit argument, then
                // this.user_key, then ralnedor_user.
                if (!string.IsNullOrEmpty(user))
                    parm.key_user = user;
                else {
                    parm.key_user = user_key;
                }

                if (string.IsNullOrEmpty(parm.key_user)) {
                    parm.key_user = ralnedor_user;
                }


                // Ticks of local time, so the value depends on the machine's clock and time zone.
                parm.timestamp = DateTime.Now.Ticks;
                parm.client_machine = Environment.MachineName;
                parm.client_os = Environment.OSVersion.VersionString;
                parm.client_ip = IP;
                parm.data = new prmiData();
                parm.data.call = new prmiDataRbplusCall[1];
                parm.data.call[0] = new prmiDataRbplusCall();
                parm.data.call[0].name = call;
                // An empty or null parameter array leaves parameters at its default instead of
                // setting an empty array.
                if (parameters != null && parameters.Length != 0)
                    parm.data.call[0].parameters = parameters;
                string xml = normeto.opti.utilities.Utilities.Serialize(parm);
                if (debug) Console.WriteLine("req:" + xml);
                // Both directions are Base64 over UTF-8 bytes: the serialized envelope goes out
                // encoded, and the returned string is decoded back to XML text.
                string sout = msSelect.fetch(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(xml)));
                byte[] decbuff = Convert.FromBase64String(sout);
                string retVal = System.Text.Encoding.UTF8.GetString(decbuff);
                if(debug) Console.WriteLine("resp:" + retVal);
                return retVal;
            }
            catch (Exception ex)
            {
                // Any failure is printed and turned into a null return, including network errors,
                // SOAP faults and bad Base64. Callers see it as a null reply.
                Console.WriteLine(ex);
            }
            return null;
        }


        /// <summary>
        /// Returns the second column of the first reply row, with getXMLResults' fallbacks.
        /// </summary>
        public string icd9_lookup(string code)
        {
            string icd10 = sendMessage("icd9_lookup", new prmiparameter("icd9code1", code));
            string strRes = getXMLResults(icd10, 0, 1);
            return strRes;
        }

        /// <summary>
        /// Reads one cell, where row and col are zero-based. A reply beginning with the error
        /// prefix is shown in a message box and gives "". A missing row gives the single
        /// returns/value element if there is exactly one, otherwise "". A missing column, or XML
        /// that fails to parse, gives null. Callers such as lookupCPTs rely on null and "" being
        /// different.
        /// </summary>
        string getXMLResults(string xml, int row, int col)
        {
            try
            {
                if (!string.IsNullOrEmpty(xml) && xml.StartsWith("<reply><type>error</type>"))
                {
                    normeto.opti.utilities.CustomMessageBox.ShowBox("Error In CodeSafe",xml);
                    return "";
                }

                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(xml);
                System.Xml.XmlNodeList nl = doc.SelectNodes("prmi/data/rbplus/reply/grid/row");
                if (nl.Count <= row)
                {
                    if (doc.SelectNodes("prmi/data/rbplus/reply/returns/return/value").Count == 1)
                        return doc.SelectNodes("prmi/data/rbplus/reply/returns/return/value")[0].InnerXml;
                    return "";
                }
                if(debug) Console.WriteLine("row " + nl.Count);
                System.Xml.XmlNodeList cols = nl[row].SelectNodes("col");
                if (cols.Count <= col)
                    return null;
                if (debug) Console.WriteLine("col " + cols.Count);
                // Takes the first child element named value in that column and returns its text
                // without markup.
                string txt = cols[col]["value"].InnerText;
                return txt;
            }
            catch (Exception ex)
            {
            }
            return null;
        }
        /// <summary>
        /// With col -1, each row becomes one string with all its columns joined by " | ". Otherwise
        /// each row gives only that column, and rows without it are skipped. Each value drops its
        /// first 9 and last 3 characters; a 15-character value keeps characters 9 to 11. A value
        /// shorter than 12 characters makes Substring throw, and the catch turns the whole result
        /// into null.
        /// </summary>
        string[] getXMLResultStrs(string xml, int col)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(xml);
                System.Xml.XmlNodeList nl = doc.SelectNodes("prmi/data/rbplus/reply/grid/row");
                List<string> retVal = new List<string>();
                foreach (System.Xml.XmlNode nlrow in nl)
                {
                    XmlNodeList cols = nlrow.SelectNodes("col");
                    if (col == -1)
                    {
                        //concats all the elements
                        StringBuilder sb = new StringBuilder();
                        foreach (XmlNode nlcol in cols)
                        {
                            if (sb.Length != 0)
                                sb.Append(" | ");
                            string txt = BRIBERO.Utilities.getStrFromXML(nlcol.InnerXml, "value");
                            sb.Append(txt.Substring(9, txt.Length - 12));
                        }
                        retVal.Add(sb.ToString());
                    }
                    else if (cols.Count > col)
                    {
                        string txt = BRIBERO.Utilities.getStrFromXML(cols[col].InnerXml, "value");
                        retVal.Add(txt.Substring(9, txt.Length - 12));
                    }
                }
                return retVal.ToArray();
            }
            catch (Exception ex)
            {
            }
            return null;
        }
        /// <summary>
        /// Gives one array of exactly numElements entries per reply row. Extra columns are ignored
        /// and missing ones stay null; for example, a row with two columns and numElements 3
        /// becomes [a, b, null]. Unlike getXMLResultStrs, values that are empty or shorter than 12
        /// characters become "" instead of throwing. Values of 12 or more characters lose their
        /// first 9 and last 3.
        /// </summary>
        string[][] getXMLResultStrsArray(string xml, int numElements)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(xml);
                System.Xml.XmlNodeList nl = doc.SelectNodes("prmi/data/rbplus/reply/grid/row");
                List<string[]> retVal = new List<string[]>();
                foreach (System.Xml.XmlNode nlrow in nl)
                {
                    string[] arr = new string[numElements];
                    XmlNodeList cols = nlrow.SelectNodes("col");
                    for (int i = 0; i < cols.Count; i++)
                    {
                        if (i >= numElements) break;
                        string txt = BRIBERO.Utilities.getStrFromXML(cols[i].InnerXml, "value");
                        if (string.IsNullOrEmpty(txt) || txt.Length < 12)
                            arr[i] = "";
                        else
                            arr[i] = txt.Substring(9, txt.Length - 12);
                    }
                    retVal.Add(arr);
                }
                return retVal.ToArray();
            }
            catch (Exception ex)
            {
            }
            return null;
        }
        /// <summary>
        /// Builds a pair from each row, using columns 1 and 2; column 0 is never read. Rows with
        /// fewer than two columns are skipped. The same 9/3 trimming as the other grid readers
        /// applies.
        /// </summary>
        string[][] getXMLResultStrsArrayProps(string xml)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(xml);
                System.Xml.XmlNodeList nl = doc.SelectNodes("prmi/data/rbplus/reply/grid/row");
                List<string[]> retVal = new List<string[]>();
                foreach (System.Xml.XmlNode nlrow in nl)
                {
                    XmlNodeList cols = nlrow.SelectNodes("col");
                    if (cols.Count < 2) continue;
                    string[] arr = new string[2];
                    string txt = BRIBERO.Utilities.getStrFromXML(cols[1].InnerXml, "value");
                    arr[0] = txt.Substring(9, txt.Length - 12);
                    txt = BRIBERO.Utilities.getStrFromXML(cols[2].InnerXml, "value");
                    arr[1] = txt.Substring(9, txt.Length - 12);
                    retVal.Add(arr);
                }
                return retVal.ToArray();
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        public bool checkRequiresZip4(string zipcode)
        {
            string retVal = sendMessage("check_plus4", new prmiparameter("zipcode", zipcode));
            // Third row, second column. "1" means plus4 is required, and so does "", which
            // getXMLResults also returns on an error reply or a missing row. A null result, from a
            // missing column or a parse failure, gives false.
            string val = getXMLResults(retVal, 2, 1);
            return string.Equals(val, "1") || string.Equals(val, "");
        }

        /// <summary>
        /// Sent as oem_version with every update_profile request.
        /// </summary>
        static string oem_version = "1.0";

        /// <summary>
        /// Sends the profile with ismedicare fixed at "1" and reads the status from the third row,
        /// second column. An empty or null status throws with the server's error text. On success
        /// it deactivates under this instance. If that returns false, it builds a second CodeSafe
        /// for the given key and address, whose constructor runs init_account and auto_eula twice,
        /// and deactivates through that one before showing the status.
        /// </summary>
        public string updateProfile(string user_key,string firstname, string lastname, string email, string drfirstname, string drlastname, string dremail, string degree, string specialty, string officename, string address, string city, string state, string zip, string zip4, string phone, string fax, string username, string password,string npi)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("client_key", key_client));
            parms.Add(new prmiparameter("user_key", user_key));

            parms.Add(new prmiparameter("username", username));
            parms.Add(new prmiparameter("accountfirstname", firstname));
            parms.Add(new prmiparameter("accountlastname", lastname));
            parms.Add(new prmiparameter("accountemail", email));
            parms.Add(new prmiparameter("password", password));

            parms.Add(new prmiparameter("physicianfirstname", drfirstname));
            parms.Add(new prmiparameter("physicianlastname", drlastname));
            parms.Add(new prmiparameter("physicianemail", dremail));
            parms.Add(new prmiparameter("ismedicare", "1"));
            parms.Add(new prmiparameter("degree", degree));
            parms.Add(new prmiparameter("specialtyid", specialty));
            parms.Add(new prmiparameter("practicename", officename));
            parms.Add(new prmiparameter("address", address));
            parms.Add(new prmiparameter("city", city));
            parms.Add(new prmiparameter("zip", zip));
            parms.Add(new prmiparameter("plus4", zip4));
            parms.Add(new prmiparameter("phone", phone));
            parms.Add(new prmiparameter("fax", fax));
            parms.Add(new prmiparameter("npi", npi));

            parms.Add(new prmiparameter("oem_version", oem_version));

            // Sent under ralnedor_user. The user_key argument travels only as a parameter and shadows
            // the field inside this method.
            string retVal = sendMessage("update_profile", parms.ToArray(),ralnedor_user);
            string retValues = getXMLResults(retVal, 2, 1);

            if (string.IsNullOrEmpty(retValues)) throw new Exception(getErrorResults(retVal));
            if (!deactivateUser())
            {
                CodeSafe cs = new CodeSafe(user_key, address, zip, zip4);
                cs.deactivateUser();
            }
            normeto.opti.utilities.CustomMessageBox.ShowBox("Update Profile", "Update Profile Status: " + retValues);
            return retValues;
        }

        /// <summary>
        /// Looks for the value element first under the full prmi path, then under a bare reply
        /// root. If neither exists, node is null, and the exception is caught and returned as
        /// "Unknown Error:" followed by its text.
        /// </summary>
        private string getErrorResults(string results)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(results);
                XmlNode node = doc.SelectSingleNode("prmi/data/rbplus/reply/returns/return/value");
                if(node == null)
                    node = doc.SelectSingleNode("reply/returns/return/value");
                return node.InnerText;
            }
            catch (Exception ex)
            {
                return "Unknown Error:" + ex;
            }
        }


        /// <summary>
        /// Each argument is passed through as one list-valued parameter. The reply is not
        /// inspected, so true is returned whether or not the save succeeded.
        /// </summary>
        public bool saveCarriers(string ids, string carriers, string plans, string medicares, string cfs, string works, string expenses, string malpractice)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("lst_ids", ids));
            parms.Add(new prmiparameter("lst_carriers", carriers));
            parms.Add(new prmiparameter("lst_plans", plans));
            parms.Add(new prmiparameter("lst_usemedicares", medicares));
            parms.Add(new prmiparameter("lst_cfs", cfs));

            parms.Add(new prmiparameter("lst_works", works));
            parms.Add(new prmiparameter("lst_practice_expenses", expenses));
            parms.Add(new prmiparameter("lst_malpractices", malpractice));

            string retVal = sendMessage("carriers_save", parms.ToArray());

            return true;
        }
        /// <summary>
        /// The id and fee lists go out as given. As in saveCarriers, the reply is ignored and true
        /// is returned.
        /// </summary>
        public bool saveFees(string ids, string fees)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("lst_cpt_ids", ids));
            parms.Add(new prmiparameter("lst_fees", fees));

            string retVal = sendMessage("cpt_save_fees", parms.ToArray());

            return true;
        }

        /// <summary>
        /// One row per reply row, each holding the first three columns.
        /// </summary>
        public string[][] cptsForICD10(string icd10)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("icd10code1", icd10));

            string retVal = sendMessage("cpts_for_icd10", parms.ToArray());

            return getXMLResultStrsArray(retVal, 3);
        }

        /// <summary>
        /// A single row with nothing in its second column is returned as one row with the first
        /// column moved to the middle. Otherwise each row's columns [id, type, contractor] are
        /// rearranged in place to [contractor, type, id]; for example, [L1, A, X] becomes [X, A,
        /// L1].
        /// </summary>
        public string[][] getDocsForCPT(string cpt)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("cptcode1", cpt));

            string retVal = sendMessage("cpt_lcds", parms.ToArray());

            string[][] description = getXMLResultStrsArray(retVal, 3);
            if (description.Length == 1 && description[0][1] == null)
                return new string[][] { new string[] { "", description[0][0], "" } };
            else
            {
                //switch the order
                for (int i = 0; i < description.Length; i++)
                {
                    string id = description[i][0];
                    string contractor = description[i][2];
                    string type = description[i][1];
                    description[i][0] = contractor;
                    description[i][1] = type;
                    description[i][2] = id;
                }
                return description;
            }
        }
        /// <summary>
        /// Asks for the Brief view and returns the first column of the first row.
        /// </summary>
        public string getDocCPT(string lcd, string contractor)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("lcd_id_number", lcd));
            parms.Add(new prmiparameter("contractor_type", contractor));
            parms.Add(new prmiparameter("view", "Brief"));

            string retVal = sendMessage("lcd_report", parms.ToArray());

            return getXMLResults(retVal, 0, 0);
        }
        /// <summary>
        /// Joins the codes with commas, so ["99213", "99214"] is sent as "99213,99214" and an empty
        /// array as "". Returns the first column of each reply row.
        /// </summary>
        public string[] getCPTids(string[] cpts)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            StringBuilder sb = new StringBuilder();
            foreach (string cpt in cpts)
            {
                if (sb.Length > 0) sb.Append(',');
                sb.Append(cpt);
            }
            parms.Add(new prmiparameter("lst_cpt_codes", sb.ToString()));

            string retVal = sendMessage("get_cpt_ids", parms.ToArray());

            return getXMLResultStrs(retVal, 0);
        }

        public bool activateUser()
        {
            // Activation counts as successful only when the second row, second column is exactly
            // "1".
            string xml = sendMessage("user_activate");
            string results = getXMLResults(xml, 1, 1);
            return string.Equals(results, "1");
        }

        public bool deactivateUser()
        {
            // Returns false without a call when user_key is empty. The request itself is still
            // sent under ralnedor_user.
            if (string.IsNullOrEmpty(user_key)) return false;

            string xml = sendMessage("user_deactivate",new prmiparameter[] {},ralnedor_user);
            // Success means the first row, second column is exactly "success"; a null reply or any
            // other text gives false.
            string results = getXMLResults(xml, 0, 1);
            return string.Equals(results, "success");
        }

        /// <summary>
        /// The two flags are sent as "1" or "0". The calculation reply is discarded, and true is
        /// returned regardless.
        /// </summary>
        public bool getCFS(string cpt, string fee, bool isgpci, bool knowfactor)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("cptcode1", cpt));
            parms.Add(new prmiparameter("max_allow", fee));
            parms.Add(new prmiparameter("isgpci", isgpci?"1":"0"));
            parms.Add(new prmiparameter("knowfactor", knowfactor ? "1" : "0"));

            sendMessage("calculate_cf", parms.ToArray());
            return true;
        }
        
        /// <summary>
        /// Returns the second column of the first row if getXMLResults gives anything non-null, ""
        /// included. On null, an empty reply gives "unknown issue", and otherwise the first column
        /// is tried.
        /// </summary>
        public string lookupCPTs(string cpt)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("cptcode1", cpt));

            string retVal = sendMessage("cpt_lookup", parms.ToArray());

            string strRes = getXMLResults(retVal, 0, 1);

            if (strRes != null) return strRes;
            if (string.IsNullOrEmpty(retVal)) return "unknown issue";
            return getXMLResults(retVal, 0, 0);
        }

        /// <summary>
        /// Returns the third column of the first reply row.
        /// </summary>
        public string lookupICD10(string icd10)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("icd10code1", icd10));

            string retVal = sendMessage("icd10_lookup", parms.ToArray());

            return getXMLResults(retVal, 0, 2);
        }

        public string[][] ICD10forCPTs(string cpt)
        {
            // Checking the cache first means Add below never sees a duplicate key, and a repeated
            // CPT never causes a second request.
            if (icd10CodesForCpt.ContainsKey(cpt)) return icd10CodesForCpt[cpt];

            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("cptcode1", cpt));

            string retVal = sendMessage("icd10s_for_cpt", parms.ToArray());

            string[][] retVal2 = getXMLResultStrsArray(retVal, 3);
            icd10CodesForCpt.Add(cpt, retVal2);
            return retVal2;
        }

        /// <summary>
        /// Returns name/value pairs read from columns 1 and 2 of the calculator reply.
        /// </summary>
        public string[][] getMediCarePrice(string cpt)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("hcpcs_cpt_code", cpt));

            string retVal = sendMessage("calculator_clia", parms.ToArray());

            return getXMLResultStrsArrayProps(retVal);
        }
        /// <summary>
        /// An empty code gives a single empty row without any request. Otherwise the rows are
        /// gathered in order from calculator_clia, cpt_properties_grid1 and cpt_properties_grid2,
        /// using the same parameter list for both grid calls.
        /// </summary>
        public string[][] getProperties(string cpt)
        {
            if (string.IsNullOrEmpty(cpt)) return new string[][] { new string[0] };
            List<string[]> lst = new List<string[]>();
            lst.AddRange(getMediCarePrice(cpt));
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("cptcode1", cpt));

            string retVal = sendMessage("cpt_properties_grid1", parms.ToArray());
            lst.AddRange(getXMLResultStrsArrayProps(retVal));
            
            retVal = sendMessage("cpt_properties_grid2", parms.ToArray());
            lst.AddRange(getXMLResultStrsArrayProps(retVal));

            return lst.ToArray();
        }

        /// <summary>
        /// With user null, sendMessage uses user_key, or ralnedor_user if that is empty. Returns up
        /// to three columns per reply row.
        /// </summary>
        public string[][] init_account(string address, string zip, string zip4, string user=null)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("zipcode", zip));
            parms.Add(new prmiparameter("plus4", zip4));
            parms.Add(new prmiparameter("address", address));

            string retVal = sendMessage("init_account",parms.ToArray(),user);

            string[][] arr = getXMLResultStrsArray(retVal,3);
            return arr;
        }
        /// <summary>
        /// Every result it builds is marked true, and only the text differs. It gives "" when the
        /// CPT has no list or only the placeholder row, and "Allowable" on an exact, case-sensitive
        /// match in the first column. Otherwise it gives a message; for diag E11.9 and cpt 99213
        /// that reads "E11.9 is not on 99213 Allowable List".
        /// </summary>
        internal statusRun crossCheckDiagBill(string diag, string cpt)
        {
            string[][] diags = ICD10forCPTs(cpt);
            if (diags.Length == 0 || (diags.Length == 1 && diags[0][0].StartsWith("No ICD-10s Available for CPT Code"))) return new statusRun(true,"");

            for (int i = 0; i < diags.Length; i++ )
                if (string.Equals(diags[i][0], diag)) return new statusRun(true, "Allowable");
            
            return new statusRun(true, diag + " is not on "+cpt+" Allowable List");
        }

        /// <summary>
        /// Reads the first column of the first row of the last grid through getStatusRun, so it can
        /// return null.
        /// </summary>
        internal statusRun crossCheckBills(string cpt1, string cpt2)
        {
            List<prmiparameter> parms = new List<prmiparameter>();
            parms.Add(new prmiparameter("cptcode1", cpt1));
            parms.Add(new prmiparameter("cptcode2", cpt2));

            string retVal = sendMessage("cci_compare", parms.ToArray());

            return getStatusRun(retVal, 0, 0);

        }

        /// <summary>
        /// grid_count picks which grid to read through a 1-based XPath position; a count of 2
        /// selects grid[2]. If the count is not a number, TryParse leaves 0, grid[0] matches
        /// nothing, and the returns/value fallback below takes over. An error-prefixed reply gives
        /// false with the raw XML as text.
        /// </summary>
        statusRun getStatusRun(string xml, int row, int col)
        {
            try
            {
                if (!string.IsNullOrEmpty(xml) && xml.StartsWith("<reply><type>error</type>"))
                {
                    return new statusRun(false, xml);
                }

                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(xml);
                int gridCount=1;
                XmlNodeList gridCounts = doc.SelectNodes("prmi/data/rbplus/reply/grid_count");
                // No grid_count element means null, not a statusRun, so callers must handle null.
                if (gridCounts == null || gridCounts.Count < 1)
                {
                    return null;
                }
                int.TryParse(gridCounts[0].InnerText, out gridCount);

                System.Xml.XmlNodeList nl = doc.SelectNodes("prmi/data/rbplus/reply/grid[" + gridCount.ToString() + "]/row");
                if (nl.Count <= row)
                {
                    if (doc.SelectNodes("prmi/data/rbplus/reply/returns/return/value").Count == 1)
                        return new statusRun(true, doc.SelectNodes("prmi/data/rbplus/reply/returns/return/value")[0].InnerXml);
                    return new statusRun(false, xml);
                }
                if (debug) Console.WriteLine("row " + nl.Count);
                System.Xml.XmlNodeList cols = nl[row].SelectNodes("col");
                if (cols.Count <= col)
                    return null;
                if (debug) Console.WriteLine("col " + cols.Count);
                // Line breaks in the text become CRLF. The pair counts as success only when the
                // text contains "can be billed together".
                string txt = cols[col]["value"].InnerText.Replace("<br />", "\r\n"); ;
                if (txt.Contains("can be billed together")) return new statusRun(true, txt);
                return new statusRun(false, txt);
            }
            catch (Exception ex)
            {
            }
            return null;
        }
    }
}
