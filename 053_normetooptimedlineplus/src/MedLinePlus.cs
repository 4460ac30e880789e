/*
 * Builds infobutton-style query strings for a clinical code, sends them to the MedlinePlus Connect
 * service and turns the returned XML feed entries into HTML or plain text. The getPostData
 * overloads assemble the parameters from fixed lookup tables indexed by enum ordinals and by
 * position. The getResults overloads send those parameters by POST and return the response
 * together with the equivalent GET URL. getEntries parses that response, and getCDSEntry pulls
 * seven fields out of one "entry" element for getHTML and getTextEntry to format. printDocs joins
 * several HTML pages into one and prints them through a WebBrowser once it has loaded.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Web;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.opti.medlineplus
{
    public class MedLinePlus
    {
        // Basic fixed parameters
        public const String medlineurl = @"https://connect.medlineplus.gov/service";
        public const String utahedu = @"http://service.oib.utah.edu:8080/infobutton-service/infoRequest";
        /// <summary>
        /// The ordinal of each value indexes the catalogs array, so adding or reordering members
        /// must be matched there.
        /// </summary>
        public enum catalogSearch { ICD10CM, ICD10, SNOMED, RXNORM, NDC, LIONC, ICD9, MeSH, CPT };
        /// <summary>
        /// The ordinal indexes the languages array, so English gives "en" and Spanish gives "es".
        /// </summary>
        public enum language { English, Spanish };
        private enum argumentHelp { catalog, code, language, drugname };
        /// <summary>
        /// Entries follow the argumentHelp order: catalog, code, language, then display name, and
        /// the short getPostData relies on these positions.
        /// </summary>
        private static String[] arguments = { "mainSearchCriteria.v.cs", "mainSearchCriteria.v.c",
                                           "informationRecipient.languageCode.c","mainSearchCriteria.v.dn" };
        /// <summary>
        /// getPostData reads these names by position 0 to 13, so inserting or reordering entries
        /// changes which value goes with which name.
        /// </summary>
        private static String[] allargs = { "patientPerson.administrativeGenderCode.c", "ageGroup.v.c",
                                          "encounter.c.c", "performer.languageCode.c","informationRecipient.languageCode.c",
                                          "performer.healthCareProvider.c.c","mainSearchCriteria.v.cs",
                                          "mainSearchCriteria.v.c","mainSearchCriteria.v.dn","age.v.v","age.v.u",
                                          "taskContext.c.c","informationRecipient", "performer" };

// required args to getURL: catalog = mainSearchCriteria.v.c 
// concept code = mainSearchCriteria.v.cs
//  language = informationRecipient.languageCode.c = English or Spanish
// title = "mainSearchCriteria.v.dn" = what is diagnosis
//U.S. gender codes only
//Age group codes     gender codes        age

// encounterdType    =encounter.c.c    = Ambulatory (AMB)
// informationRecipientrole = informationRecipient = PATDOC      
// patientperson   = performer = PAT
// perofmer.hc.code = performer.healthCareProvider.c.c = 
// senderrole = informationSender = PROV
        private static String[] catalogs = { "2.16.840.1.113883.6.90", "2.16.840.1.113883.6.3", "2.16.840.1.113883.6.96", 
                                    "2.16.840.1.113883.6.88", "2.16.840.1.113883.6.69",  "2.16.840.1.113883.6.1",
                                    "2.16.840.1.113883.6.103" ,"2.16.840.1.113883.6.177" , "2.16.840.1.113883.6.12" };
        /// <summary>
        /// Indexed by the language enum ordinal, so the two must stay the same length and order.
        /// </summary>
        private static String[] languages = { "en", "es" };

        //Optional outputs for getResults
        public static string getAgeGroup(DateTime? dt)
        {
            // A missing birth date gives an empty code. Otherwise the date is compared with
            // thresholds from 2 to 80 years back, and the first threshold it falls after picks the
            // ageGroup slot. For example, someone born four years ago is older than 2 years but
            // younger than 6, so slot 1 is used. Anyone born 80 or more years ago falls through to
            // slot 8.
            if (!dt.HasValue)
                return "";
            else
                if (DateTime.Compare(DateTime.Now.AddYears(-2), dt.Value) == -1)
                    return ((SelectableObject)SelectableItem.ageGroup[0]).Code;
                else
                if (DateTime.Compare(DateTime.Now.AddYears(-6), dt.Value) == -1)
                    return ((SelectableObject)SelectableItem.ageGroup[1]).Code;
                else
                    if (DateTime.Compare(DateTime.Now.AddYears(-13), dt.Value) == -1)
                    return ((SelectableObject)SelectableItem.ageGroup[2]).Code;
                else
                    if (DateTime.Compare(DateTime.Now.AddYears(-25), dt.Value) == -1)
                    return ((SelectableObject)SelectableItem.ageGroup[3]).Code;
                else
                    if (DateTime.Compare(DateTime.Now.AddYears(-45), dt.Value) == -1)
                    return ((SelectableObject)SelectableItem.ageGroup[4]).Code;
                else
                    if (DateTime.Compare(DateTime.Now.AddYears(-57), dt.Value) == -1)
                    return ((SelectableObject)SelectableItem.ageGroup[5]).Code;
                else
                    if (DateTime.Compare(DateTime.Now.AddYears(-65), dt.Value) == -1)
                    return ((SelectableObject)SelectableItem.ageGroup[6]).Code;
                else
                    if (DateTime.Compare(DateTime.Now.AddYears(-80), dt.Value) == -1)
                    return ((SelectableObject)SelectableItem.ageGroup[7]).Code;
                else
                    return ((SelectableObject)SelectableItem.ageGroup[8]).Code;
        }

        /// <summary>
        /// Builds the full fourteen-parameter query in allargs order. Only code and desc are
        /// URL-encoded. The other values come from fixed strings or lookup tables, so they are used
        /// as they are.
        /// </summary>
        public static string getPostData(catalogSearch search, string code, String desc, language dr_lan, char sex, DateTime? bday, language pat_lan)
        {
            StringBuilder builder = new StringBuilder();

            // patientPerson.administrativeGenderCode.c=M&ageGroup.v.c=x_GeriatricAge&
            // encounter.c.c=AMB&performer.languageCode.c=en&
            // informationRecipient.languageCode.c=en&performer.healthCareProvider.c.c=152W00000X&
            // mainSearchCriteria.v.cs=2.16.840.1.113883.6.90&mainSearchCriteria.v.c=M54.9&
            // mainSearchCriteria.v.dn=Acute+left+diverticulitis&age.v.v=72&age.v.u=a&
            // taskContext.c.c=PATDOC&informationRecipient=PAT&performer=PROV&

            builder.Append(allargs[0]).Append('=').Append(sex=='M'?"M":sex=='F'?"F":"UN");
            // Sex is written as "M" or "F", and any other character becomes "UN".
            builder.Append('&').Append(allargs[1]).Append('=').Append(getAgeGroup(bday));
            builder.Append('&').Append(allargs[2]).Append('=').Append("AMB");
            builder.Append('&').Append(allargs[3]).Append('=').Append(languages[(int)dr_lan]);
            builder.Append('&').Append(allargs[4]).Append('=').Append(languages[(int)pat_lan]);
            builder.Append('&').Append(allargs[5]).Append('=').Append("152W00000X"); //Physician U.S. only
            builder.Append('&').Append(allargs[6]).Append('=').Append(catalogs[(int)search]);
            builder.Append('&').Append(allargs[7]).Append('=').Append(HttpUtility.UrlEncode(code));
            builder.Append('&').Append(allargs[8]).Append('=').Append(HttpUtility.UrlEncode(desc));
            // The age is sent in whole years, with "a" as its unit on the next line, and is 0 when
            // no birth date is given.
            builder.Append('&').Append(allargs[9]).Append('=').Append(getAge(bday));
            builder.Append('&').Append(allargs[10]).Append('=').Append("a");
            builder.Append('&').Append(allargs[11]).Append('=').Append("PATDOC");
            builder.Append('&').Append(allargs[12]).Append('=').Append("PAT");
            builder.Append('&').Append(allargs[13]).Append('=').Append("PROV");

            return builder.ToString();
        }

        /// <summary>
        /// Subtracts the birth year from the current year, then takes one off if this year's
        /// birthday has not come yet. For example, with a birth month of June, a current month of
        /// March and a year difference of 24, the result is 23. On the birthday itself the month
        /// and day are equal, so no year is subtracted.
        /// </summary>
        private static int getAge(DateTime? birthDate)
        {
            if (!birthDate.HasValue)
                return 0;

            DateTime now = DateTime.Now;
            int age = now.Year - birthDate.Value.Year;

            if (now.Month < birthDate.Value.Month ||
                (now.Month == birthDate.Value.Month && now.Day < birthDate.Value.Day))
                age--;

            return age;
        }
        /// <summary>
        /// Builds only the four required parameters, reading their names from arguments by position
        /// 0 to 3.
        /// </summary>
        private static string getPostData(catalogSearch search, string code, String desc, language lan)
        {
            //Required for POST normally
            StringBuilder builder = new StringBuilder();
            builder.Append(arguments[0]).Append('=').Append(catalogs[(int)search]);
            builder.Append('&').Append(arguments[1]).Append('=').Append(HttpUtility.UrlEncode(code));
            builder.Append('&').Append(arguments[2]).Append('=').Append(languages[(int)lan]);
            builder.Append('&').Append(arguments[3]).Append('=').Append(HttpUtility.UrlEncode(desc));
            return builder.ToString();
        }
        /// <summary>
        /// Returns the full parameter set as a GET URL on the service address, without sending any
        /// request.
        /// </summary>
        public static string getURL(catalogSearch search, string code, String desc, language lan, char sex, DateTime? bday, language pat_lan)
        {
            return medlineurl + @"?" + getPostData(search, code, desc, lan, sex, bday, pat_lan);
        }
        /// <summary>
        /// Element 0 is the body returned by the POST and element 1 is the same request written as
        /// a GET URL, which callers can show or open.
        /// </summary>
        public static string[] getResults(catalogSearch search, string code, String desc, language lan)
        {
            string data = getPostData(search, code, desc, lan);
            return new string[] { Utilities.getWebPageData(medlineurl, data, Utilities.WebMethod.POST),
                                                                        medlineurl + "?" + data };

        }
        /// <summary>
        /// Uses the full parameter set. Apart from that it differs from the short overload only by
        /// the extra true argument passed to getWebPageData.
        /// </summary>
        public static string[] getResults(catalogSearch search, string code, String desc, language dr_lan, char sex,
            DateTime? bday, language pat_lan)
        {
            string data = getPostData(search, code, desc, dr_lan, sex, bday, pat_lan);
            return new string[] { Utilities.getWebPageData(medlineurl, data, Utilities.WebMethod.POST, true),
                                medlineurl + "?" + data };
        }
        /// <summary>
        /// Formats one entry as an HTML fragment, wrapped in html, title and body tags when headers
        /// is true. Every field is HTML-encoded except values[4].
        /// </summary>
        public static string getHTML(XmlDocument doc, int entryIndex, bool headers)
        {
            StringBuilder builder = new StringBuilder();
            string[] values = getCDSEntry(doc, entryIndex);
            XmlNodeList nodes = doc.GetElementsByTagName("entry");

            if (headers)
            {
                builder.Append("<html><title>");
                builder.Append(HttpUtility.HtmlEncode(values[0]));
                builder.Append("</title><body>");
            }
            builder.Append("<h1>").Append(HttpUtility.HtmlEncode(values[0])).Append("</h1>");
            string url = HttpUtility.HtmlEncode(values[1]);
            builder.Append("Citation <a href='").Append(url).Append("'>").Append(url).Append("</a><br>");
            builder.Append("Author: ").Append("<br>").Append(HttpUtility.HtmlEncode(values[2]));
            builder.Append("<br>").Append(HttpUtility.HtmlEncode(values[6]));
            builder.Append("<br>Funding Source: <br>" + HttpUtility.HtmlEncode(values[5]) + "</br>");
            builder.Append("<br><i>").Append("Updated: ").Append(HttpUtility.HtmlEncode(values[3])).Append("</i></p>");

            // The summary is appended without encoding, so any markup it holds is rendered as
            // markup.
            builder.Append(values[4]);

            if (headers)
                builder.Append("</body></html>");

            return builder.ToString();
        }
        /// <summary>
        /// Formats one entry as labelled plain-text lines, and adds the summary text only when
        /// summary is true.
        /// </summary>
        public static string getTextEntry(XmlDocument doc, int entryIndex, bool summary)
        {
            StringBuilder builder = new StringBuilder();
            string[] values = getCDSEntry(doc, entryIndex);
            builder.AppendLine("TITLE: \"" + values[0] + "\"");
            string url = values[1];
            builder.AppendLine("URL: " + url);
            builder.AppendLine("Author: " + values[2]);
            builder.AppendLine("      : " + values[6]);
            builder.AppendLine("Updated: " + values[3]);
            if (summary)
                builder.AppendLine(values[4]);

            return builder.ToString();
        }
        /// <summary>
        /// Searches the whole document, not a single entry, for the first element named data and
        /// returns the text of its first direct child named data2. It returns "" when either one is
        /// missing.
        /// </summary>
        private static string getXMLData(XmlDocument doc, string data, string data2)
        {
            XmlNodeList nodes = doc.GetElementsByTagName(data);
            if (nodes == null || nodes.Count == 0)
                return "";
            return getChildNode(nodes[0], data2);
        }

        /// <summary>
        /// Looks only at direct children and compares names exactly, including case. The first
        /// match wins.
        /// </summary>
        private static string getChildNode(XmlNode node, string childName)
        {
            foreach (XmlNode node2 in node.ChildNodes)
                if (String.Equals(node2.Name, childName))
                    return node2.InnerText;

            return "";
        }
        /// <summary>
        /// Returns the attribute from the first same-named child that has it. A child without the
        /// attribute is skipped, so a later sibling with the same name can still supply it.
        /// </summary>
        private static string getChildNodeAttrib(XmlNode node, string childName, string attrib)
        {
            foreach (XmlNode node2 in node.ChildNodes)
                if (String.Equals(node2.Name, childName))
                {
                    XmlAttribute attr = node2.Attributes[attrib];
                    if (attr != null)
                        return attr.Value;
                }

            return "";
        }
        /// <summary>
        /// Sends the full request and returns one plain-text block per "entry" element, without
        /// summaries.
        /// </summary>
        public static String[] getEntries(catalogSearch search, string code, String desc, language dr_lan, char sex,
            DateTime? bday, language pat_lan)
        {
            string[] result_xml = getResults(search, code, desc, dr_lan, sex, bday, pat_lan);
            XmlDocument doc = new XmlDocument();
            // An empty response leaves the document empty, so no entries are found and an empty
            // array is returned. A non-empty response that is not well-formed XML makes LoadXml
            // throw.
            if (!String.IsNullOrEmpty(result_xml[0]))
                doc.LoadXml(result_xml[0]);
            XmlNodeList nodes = doc.GetElementsByTagName("entry");
            List<String> data = new List<String>();
            for (int x = 0; x < nodes.Count; x++)
            {
                data.Add(getTextEntry(doc, x, false));
            }
            return data.ToArray();
        }
        /// <summary>
        /// Joins element 1 of each inner array into a single HTML string. A null argument does
        /// nothing.
        /// </summary>
        public static void printDocs(string[][] data)
        {
            if (data == null)
                return;

            StringBuilder builder = new StringBuilder();

            for (int x = 0; x < data.Length; x++)
            {
                // Every string except the last has its closing body and html tags removed. The
                // last one, when there is more than one, loses everything up to and including its
                // first "<body>" tag, because 6 is the length of that tag.
                string doc = data[x][1];
                if (x != data.Length - 1)
                    doc = doc.Replace("</body></html>", "");
                else
                    if (x != 0)//get the body if not first
                    doc = doc.Substring(doc.IndexOf("<body>")+6);
                builder.Append(doc);

            }
            // Printing cannot happen until the browser has finished loading the assigned text, so
            // it is started from the DocumentCompleted handler.
            WebBrowser myWebBrowser = new WebBrowser();
            myWebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(myWebBrowser_DocumentCompleted);
            myWebBrowser.DocumentText = builder.ToString();
        }
        static void myWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            ((WebBrowser)sender).Print();
        }
        /// <summary>
        /// Returns title, link href, author text, updated and summary from the chosen entry in
        /// slots 0 to 4. entryIndex must be below the number of "entry" elements.
        /// </summary>
        public static string[] getCDSEntry(XmlDocument doc, int entryIndex)
        {
            StringBuilder builder = new StringBuilder();
            XmlNodeList nodes = doc.GetElementsByTagName("entry");

            string[] values = new string[7];

            values[0] = getChildNode(nodes[entryIndex], "title");
            values[1] = getChildNodeAttrib(nodes[entryIndex], "link", "href");
            values[2] = getChildNode(nodes[entryIndex], "author");
            values[3] = getChildNode(nodes[entryIndex], "updated");
            values[4] = getChildNode(nodes[entryIndex], "summary");
            // Slots 5 and 6 come from the first author element anywhere in the document, so they
            // are the same for every entry index.
            values[5] = getXMLData(doc, "author", "name");
            values[6] = getXMLData(doc, "author", "uri");
            // An entry whose author child is missing or empty is credited to "MedlinePlus".
            if (String.IsNullOrEmpty(values[2]))
                values[2] = "MedlinePlus";
            return values;
        }
    }
}
