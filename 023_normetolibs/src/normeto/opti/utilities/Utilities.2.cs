namespace normeto.opti.utilities
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    /// <summary>
    /// The helpers of the screens and of the web calls: list sorting and totals, images, money,
    /// tax and date display, the PDF printer's names and plain HTTP requests.
    /// </summary>
    public partial class Utilities
    {
        #region screen state
        /// <summary>
        /// The main window, owner of the dialogs that the libraries open.
        /// </summary>
        public static Form MainForm = null;

        /// <summary>
        /// Whether the record page hides the contact lens boxes (set from the company settings).
        /// </summary>
        public static bool recPage_hidebox = false;

        /// <summary>
        /// Set by a print job that must not be saved to the PDF file of the record.
        /// </summary>
        public static bool ignorepdffile = false;

        /// <summary>
        /// The start of the name of a scanned image's temporary file.
        /// </summary>
        public static string twain_filename = "twain_";

        /// <summary>
        /// The custom print layouts' coordinates are divided by this to get print units.
        /// </summary>
        public static float IHscale = 1.0f;
        #endregion

        #region routing slip
        /// <summary>
        /// The routing slip window open for the patient on screen; one at a time.
        /// </summary>
        private static Form rslipForm = null;

        public static void setRslip(Form f)
        {
            closeRslip();
            rslipForm = f;
            if (f != null) f.Show();
        }

        public static void closeRslip()
        {
            if (rslipForm != null && !rslipForm.IsDisposed) rslipForm.Close();
            rslipForm = null;
        }
        #endregion

        #region PDF printer
        public static string pdfPrinter = "novaPDF";
        public static string pdfPrinterProfile = "RALNEDOR";
        public static string pdfPrinterProfilePrivate = "RALNEDOR_Private";
        public static string pdfPrinterProfilePrivate2 = "RALNEDOR_Private2";
        #endregion

        #region list views
        /// <summary>
        /// The column a list view was last sorted by (-1 for none) and its direction; shared by
        /// the lists that sort through columnClick.
        /// </summary>
        public static int pop_up = -1;
        public static bool ascend = true;

        /// <summary>
        /// Sorts a list view by the clicked column; a second click on the same column reverses
        /// the order.
        /// </summary>
        public static void columnClick(object sender, ColumnClickEventArgs e)
        {
            ListView lv = sender as ListView;
            if (lv == null) return;
            if (pop_up == e.Column)
                ascend = !ascend;
            else
                ascend = true;
            pop_up = e.Column;
            lv.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
            lv.Sort();
        }

        /// <summary>
        /// Adds a "Totals" row that sums each column's numbers (money and plain numbers); the
        /// columns in skipCols (by default the first) and the columns of codes and numbers that
        /// name a thing (bill/procedure codes, CPT, invoice and check numbers) get no sum.
        /// </summary>
        private static readonly string[] idColumns = { "Code", "CPT", "Invoice", "#" };

        public static void generateTotals(ListView lv, List<int> skipCols = null)
        {
            if (lv == null || lv.Columns.Count == 0) return;
            if (skipCols == null) skipCols = new List<int> { 0 };
            int cols = lv.Columns.Count;
            decimal[] sums = new decimal[cols];
            bool[] money = new bool[cols];
            bool[] found = new bool[cols];
            foreach (ListViewItem item in lv.Items)
            {
                for (int c = 0; c < cols && c < item.SubItems.Count; c++)
                {
                    string text = item.SubItems[c].Text.Trim();
                    if (text.StartsWith("$") || text.StartsWith("-$") || text.StartsWith("($")) money[c] = true;
                    decimal val;
                    if (decimal.TryParse(text.Replace("$", "").Replace(",", "").Replace("(", "-").Replace(")", "").Replace("%", ""),
                        NumberStyles.Any, CultureInfo.InvariantCulture, out val))
                    {
                        sums[c] += val;
                        found[c] = true;
                    }
                }
            }
            string[] row = new string[cols];
            for (int c = 0; c < cols; c++)
            {
                if (skipCols.Contains(c) || !found[c] || Array.Exists(idColumns, h => lv.Columns[c].Text.IndexOf(h, StringComparison.OrdinalIgnoreCase) >= 0)) row[c] = "";
                else if (money[c]) row[c] = displayMoney(sums[c], false);
                else row[c] = sums[c].ToString(CultureInfo.InvariantCulture);
            }
            if (!skipCols.Contains(0) || row[0] == "") row[0] = "Totals";
            ListViewItem totals = new ListViewItem(row);
            totals.Font = new Font(lv.Font, FontStyle.Bold);
            lv.Items.Add(totals);
        }

        /// <summary>
        /// Adds a node with the text and colour to the tree; its Tag is the item.
        /// </summary>
        public static TreeNode addTreeViewItem(TreeView tv, object item, object type, string text, Color color)
        {
            TreeNode node = new TreeNode(text);
            node.Tag = item;
            node.ForeColor = color;
            tv.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// Widens a combo box's drop-down to its longest item.
        /// </summary>
        public static void AdjustComboWidthToText(ComboBox cb)
        {
            int width = cb.DropDownWidth;
            using (Graphics g = cb.CreateGraphics())
            {
                foreach (object o in cb.Items)
                {
                    int w = (int)g.MeasureString(cb.GetItemText(o), cb.Font).Width + SystemInformation.VerticalScrollBarWidth;
                    if (w > width) width = w;
                }
            }
            cb.DropDownWidth = width;
        }
        #endregion

        #region values and display
        public static bool IsNullOrEmpty(string s)
        {
            return string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// "1,2, 3" gives {1, 2, 3}; parts that are not numbers are skipped.
        /// </summary>
        public static int[] getIntsFromCSV(string csv)
        {
            List<int> ints = new List<int>();
            if (string.IsNullOrEmpty(csv)) return ints.ToArray();
            foreach (string part in csv.Split(','))
            {
                int i;
                if (int.TryParse(part.Trim(), out i)) ints.Add(i);
            }
            return ints.ToArray();
        }

        /// <summary>
        /// Reads a date and time as the database or a user writes it; DateTime.MinValue when it
        /// cannot be read.
        /// </summary>
        public static DateTime readDateTime(string s)
        {
            DateTime dt;
            string[] formats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd", "yyyyMMddHHmmss", "yyyyMMdd", "MM/dd/yyyy HH:mm:ss", "MM/dd/yyyy hh:mm:ss tt", "MM/dd/yyyy" };
            if (DateTime.TryParseExact(s == null ? "" : s.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)) return dt;
            if (DateTime.TryParse(s, out dt)) return dt;
            return DateTime.MinValue;
        }

        /// <summary>
        /// Money as a plain decimal number ("1234.50"), with or without the thousands commas.
        /// </summary>
        public static string displayMoneyFractional(decimal amount, bool commas)
        {
            return amount.ToString(commas ? "#,##0.00" : "0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A tax rate kept in thousandths of a percent (8250 is 8.25%) as "8.250".
        /// </summary>
        public static string displayTax(long tax)
        {
            return (tax / 1000m).ToString("0.000", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "Monday, the 3rd of June, 2019"; empty for no date.
        /// </summary>
        public static string displayDateLongWContractions(DateTime? date)
        {
            if (date == null) return "";
            DateTime dt = date.Value;
            int d = dt.Day;
            string suffix = (d % 100 >= 11 && d % 100 <= 13) ? "th" : (d % 10 == 1 ? "st" : d % 10 == 2 ? "nd" : d % 10 == 3 ? "rd" : "th");
            return dt.ToString("dddd", CultureInfo.InvariantCulture) + ", the " + d + suffix + " of " + dt.ToString("MMMM", CultureInfo.InvariantCulture) + ", " + dt.Year;
        }

        /// <summary>
        /// Sunday 0 to Saturday 6.
        /// </summary>
        public static sbyte getDayOfWeek(DayOfWeek day)
        {
            return (sbyte)(int)day;
        }

        /// <summary>
        /// The address as text: the lines, then "city, state zip", then the country; on separate
        /// lines or joined with commas. Empty parts are left out; with includeName the name comes
        /// first.
        /// </summary>
        public static string getAddressInfo(string name, string address1, string address2, string city, string state, string zip,
            bool multiLine, string country, bool includeName)
        {
            List<string> parts = new List<string>();
            if (includeName && !string.IsNullOrEmpty(name)) parts.Add(name.Trim());
            if (!string.IsNullOrEmpty(address1)) parts.Add(address1.Trim());
            if (!string.IsNullOrEmpty(address2)) parts.Add(address2.Trim());
            string cityLine = (city ?? "").Trim();
            string stZip = ((state ?? "").Trim() + " " + (zip ?? "").Trim()).Trim();
            if (cityLine.Length > 0 && stZip.Length > 0) cityLine += ", ";
            cityLine += stZip;
            if (cityLine.Length > 0) parts.Add(cityLine);
            if (!string.IsNullOrEmpty(country)) parts.Add(country.Trim());
            if (parts.Count == 0 || (includeName && parts.Count == 1 && !string.IsNullOrEmpty(name))) return "";
            return string.Join(multiLine ? Environment.NewLine : ", ", parts.ToArray());
        }

        private static readonly string[] fipsStates = {
            "AL","01","AK","02","AZ","04","AR","05","CA","06","CO","08","CT","09","DE","10","DC","11","FL","12","GA","13","HI","15",
            "ID","16","IL","17","IN","18","IA","19","KS","20","KY","21","LA","22","ME","23","MD","24","MA","25","MI","26","MN","27",
            "MS","28","MO","29","MT","30","NE","31","NV","32","NH","33","NJ","34","NM","35","NY","36","NC","37","ND","38","OH","39",
            "OK","40","OR","41","PA","42","RI","44","SC","45","SD","46","TN","47","TX","48","UT","49","VT","50","VA","51","WA","53",
            "WV","54","WI","55","WY","56","AS","60","GU","66","MP","69","PR","72","VI","78" };

        /// <summary>
        /// The numeric FIPS code of a state's two-letter code ("MI" gives "26"); the code itself
        /// when it is not a state.
        /// </summary>
        public static string getFIPSNumericFromStateCode(string state)
        {
            if (string.IsNullOrEmpty(state)) return state;
            string st = state.Trim().ToUpperInvariant();
            for (int i = 0; i < fipsStates.Length; i += 2)
                if (fipsStates[i] == st) return fipsStates[i + 1];
            return state;
        }
        #endregion

        #region images
        /// <summary>
        /// The image scaled to fit the size, keeping its proportions.
        /// </summary>
        public static Image resizeImage(Image img, Size size)
        {
            if (img == null || size.Width <= 0 || size.Height <= 0) return img;
            float scale = Math.Min((float)size.Width / img.Width, (float)size.Height / img.Height);
            int w = Math.Max(1, (int)(img.Width * scale));
            int h = Math.Max(1, (int)(img.Height * scale));
            Bitmap b = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(img, 0, 0, w, h);
            }
            return b;
        }
        #endregion

        #region serializing
        /// <summary>
        /// Serialize with the runtime type of the value.
        /// </summary>
        public static string Serialize2<T>(T value)
        {
            if (value == null) return null;
            XmlSerializer xs = new XmlSerializer(value.GetType());
            using (StringWriter sw = new StringWriter())
            {
                xs.Serialize(sw, value);
                return sw.ToString();
            }
        }

        /// <summary>
        /// Serialize that lets the serializer's exception through to the caller.
        /// </summary>
        public static string Serialize_Unsafe<T>(T value)
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));
            using (StringWriter sw = new StringWriter())
            {
                xs.Serialize(sw, value);
                return sw.ToString();
            }
        }

        /// <summary>
        /// A CSV file as a table of text columns; with a header row the columns take its names.
        /// </summary>
        public static DataTable GetDataTableFromCsv(string path, bool isFirstRowHeader)
        {
            DataTable dt = new DataTable();
            string[] lines = System.IO.File.ReadAllLines(path);
            for (int l = 0; l < lines.Length; l++)
            {
                List<string> vals = splitCsvLine(lines[l]);
                if (l == 0)
                    for (int c = 0; c < vals.Count; c++)
                        dt.Columns.Add(isFirstRowHeader && !dt.Columns.Contains(vals[c]) && vals[c] != "" ? vals[c] : "Column" + (c + 1));
                if (l == 0 && isFirstRowHeader) continue;
                while (dt.Columns.Count < vals.Count) dt.Columns.Add("Column" + (dt.Columns.Count + 1));
                dt.Rows.Add(vals.ToArray());
            }
            return dt;
        }

        private static List<string> splitCsvLine(string line)
        {
            List<string> vals = new List<string>();
            StringBuilder cur = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"') { cur.Append('"'); i++; }
                    else if (ch == '"') quoted = false;
                    else cur.Append(ch);
                }
                else if (ch == '"') quoted = true;
                else if (ch == ',') { vals.Add(cur.ToString()); cur.Clear(); }
                else cur.Append(ch);
            }
            vals.Add(cur.ToString());
            return vals;
        }
        #endregion

        #region files
        /// <summary>
        /// Uploads the file to the folder of an SFTP server; false when it could not.
        /// </summary>
        public static bool uploadSFTP(string host, string user, string password, string localFile, string remoteDir)
        {
            try
            {
                using (Renci.SshNet.SftpClient client = new Renci.SshNet.SftpClient(host, user, password))
                {
                    client.Connect();
                    if (!string.IsNullOrEmpty(remoteDir)) client.ChangeDirectory(remoteDir);
                    using (FileStream fs = System.IO.File.OpenRead(localFile))
                        client.UploadFile(fs, Path.GetFileName(localFile));
                    client.Disconnect();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Wakes the mapped drive that holds the folder: reading it makes Windows reconnect a
        /// drive letter that has dropped. Returns whether the folder is there.
        /// </summary>
        public static bool connectMappedDrive(string folder)
        {
            if (string.IsNullOrEmpty(folder)) return false;
            try { return Directory.Exists(folder); }
            catch (Exception) { return false; }
        }
        #endregion

        #region web
        public enum WebMethod { GET, POST }

        /// <summary>
        /// Form data "name1=value1&amp;name2=value2" from {names, values}; with encode the values
        /// are URL-encoded.
        /// </summary>
        public static string getPostData(string[][] data, bool encode = false)
        {
            StringBuilder sb = new StringBuilder();
            if (data == null || data.Length < 2) return "";
            for (int i = 0; i < data[0].Length && i < data[1].Length; i++)
            {
                if (i > 0) sb.Append('&');
                sb.Append(data[0][i]).Append('=').Append(encode ? WebUtility.UrlEncode(data[1][i]) : data[1][i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sends data to a web address and returns the reply's body. A GET adds the data to the
        /// address as its query. When the request fails, the error's message is returned, or,
        /// with returnErrorText false, the error is thrown.
        /// </summary>
        public static string sendWebData(string url, string method, string data, string contentType,
            ICredentials credentials = null, string[][] headers = null, bool returnErrorText = true, CookieContainer cookies = null)
        {
            try
            {
                bool isGet = string.Equals(method, "GET", StringComparison.OrdinalIgnoreCase);
                if (isGet && !string.IsNullOrEmpty(data))
                    url += (url.Contains("?") ? "&" : "?") + data;
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = string.IsNullOrEmpty(method) ? "POST" : method;
                if (credentials != null) req.Credentials = credentials;
                if (cookies != null) req.CookieContainer = cookies;
                if (headers != null)
                    foreach (string[] h in headers)
                        if (h != null && h.Length > 1) req.Headers[h[0]] = h[1];
                if (!string.IsNullOrEmpty(contentType)) req.ContentType = contentType;
                if (!isGet && data != null)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(data);
                    req.ContentLength = bytes.Length;
                    using (Stream s = req.GetRequestStream())
                        s.Write(bytes, 0, bytes.Length);
                }
                using (WebResponse resp = req.GetResponse())
                using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
                    return sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                if (!returnErrorText) throw;
                return ex.Message;
            }
        }

        /// <summary>
        /// Sends data with the given headers and, when no Authorization header is given, the
        /// bearer token; fills responseHeaders with the reply's headers. On an error, fault is set
        /// and the error's message is returned. With urlEncode the data of a GET is URL-encoded.
        /// </summary>
        public static string sendWebData(string url, string method, string data, ref bool fault, ref string[][] responseHeaders,
            string contentType, string token, string[][] headers, bool urlEncode)
        {
            fault = false;
            try
            {
                bool isGet = string.Equals(method, "GET", StringComparison.OrdinalIgnoreCase);
                if (isGet && !string.IsNullOrEmpty(data))
                    url += (url.Contains("?") ? "&" : "?") + (urlEncode ? Uri.EscapeUriString(data) : data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = string.IsNullOrEmpty(method) ? "POST" : method;
                bool hasAuth = false;
                if (headers != null)
                    foreach (string[] h in headers)
                        if (h != null && h.Length > 1)
                        {
                            req.Headers[h[0]] = h[1];
                            if (string.Equals(h[0], "Authorization", StringComparison.OrdinalIgnoreCase)) hasAuth = true;
                        }
                if (!hasAuth && !string.IsNullOrEmpty(token)) req.Headers["Authorization"] = "Bearer " + token;
                if (!string.IsNullOrEmpty(contentType)) req.ContentType = contentType;
                if (!isGet && data != null)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(data);
                    req.ContentLength = bytes.Length;
                    using (Stream s = req.GetRequestStream())
                        s.Write(bytes, 0, bytes.Length);
                }
                using (WebResponse resp = req.GetResponse())
                {
                    List<string[]> rh = new List<string[]>();
                    foreach (string key in resp.Headers.AllKeys)
                        rh.Add(new string[] { key, resp.Headers[key] });
                    responseHeaders = rh.ToArray();
                    using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
                        return sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                fault = true;
                return ex.Message;
            }
        }

        /// <summary>
        /// Reads every page of a paged JSON reply: the address of the next page is found by
        /// following traverseUrlPath in each reply, and the arrays under mergeProperty are joined
        /// into the first reply, which is returned. Stops when the worker is cancelled or a
        /// request fails.
        /// </summary>
        public static Newtonsoft.Json.Linq.JObject sendWebData_TraverseResponse(System.ComponentModel.BackgroundWorker bw, string url, string method, string data,
            string[] traverseUrlPath, string mergeProperty, string contentType, string token, string[][] headers, bool urlEncode)
        {
            Newtonsoft.Json.Linq.JObject first = null;
            Newtonsoft.Json.Linq.JArray merged = new Newtonsoft.Json.Linq.JArray();
            string next = url;
            while (!string.IsNullOrEmpty(next) && (bw == null || !bw.CancellationPending))
            {
                bool fault = false;
                string[][] responseHeaders = null;
                string resp = sendWebData(next, method, data, ref fault, ref responseHeaders, contentType, token, headers, urlEncode);
                if (fault) throw new WebException(resp);
                Newtonsoft.Json.Linq.JObject page = Newtonsoft.Json.Linq.JObject.Parse(resp);
                if (first == null) first = page;
                Newtonsoft.Json.Linq.JArray items = page[mergeProperty] as Newtonsoft.Json.Linq.JArray;
                if (items != null) foreach (Newtonsoft.Json.Linq.JToken t in items) merged.Add(t);
                Newtonsoft.Json.Linq.JToken link = page;
                if (traverseUrlPath != null)
                    foreach (string step in traverseUrlPath)
                        link = link == null ? null : link[step];
                next = (traverseUrlPath == null || link == null || link.Type == Newtonsoft.Json.Linq.JTokenType.Null) ? null : link.ToString();
                if (next == url) break;
            }
            if (first == null) first = new Newtonsoft.Json.Linq.JObject();
            first[mergeProperty] = merged;
            return first;
        }

        /// <summary>
        /// Posts (or with GET, queries) the data and returns the reply; with returnNullOnError an
        /// error gives null instead of its message.
        /// </summary>
        public static string getWebPageData(string url, string data, WebMethod method = WebMethod.POST, bool returnNullOnError = false)
        {
            try
            {
                return sendWebData(url, method.ToString(), data, method == WebMethod.POST ? "application/x-www-form-urlencoded" : null, null, null, false);
            }
            catch (Exception ex)
            {
                return returnNullOnError ? null : ex.Message;
            }
        }
        #endregion
    }
}
