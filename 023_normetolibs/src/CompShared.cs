/*
 * Represents a named record keyed by an integer id, holding three medrecs strings, letter entries
 * and notes, and provides static parsers that turn stored text into RecTabPage, FieldPage, Field
 * and F9s arrays. Each parser checks for an XML marker substring first and otherwise reads a line
 * format whose first line is a comma-separated header carrying counts. The tab parsers drop pages
 * whose pres flag is set unless CrystalGUI reports vision mode. Most parse failures are caught and
 * yield an empty array, while readFieldsFile also shows a message box with the failing line index.
 * writeXML and readXML round-trip the whole object through NORMETOAdmin serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class CompShared
    {
        public int gartelixid;
        /// <summary>
        /// The constructor fills three empty strings, and getTabNames reads index 2 as the tab
        /// definition text.
        /// </summary>
        public string[] medrecs;
        public string name;
        /// <summary>
        /// getLetterNames uses the first element of each inner array as a letter name, and a single
        /// empty inner array means there are no letters.
        /// </summary>
        public string[][] letters;
        public string notes;
        public RecForProc[] rfps;
        public override string ToString()
        {
            if (name == null || name.Equals("")) return "No Name Listed";
            else return name;
        }

        /// <summary>
        /// These defaults make getLetterNames and getTabNames return a single empty string instead
        /// of failing on null members.
        /// </summary>
        public CompShared(int _gartelixid, string _name)
        {
            gartelixid = _gartelixid;
            name = _name;
            medrecs = new string[] { "", "", "" };
            notes = "";
            letters = new string[][]{ new string[0] };
        }
        /// <summary>
        /// When letters holds only one empty inner array, a one-element array containing an empty
        /// string is returned. Otherwise entry i is the first element of letters[i], or null if
        /// that inner array is empty; for example {{"A","x"},{},{"B"}} gives {"A", null, "B"}.
        /// </summary>
        public virtual string[] getLetterNames()
        {
            string[] n = new string[letters.Length];
            if (letters.Length == 1 && letters[0].Length == 0)
            {
                string[] s = new string[1];
                s[0] = "";
                return s;
            }
            for (int i = 0; i < letters.Length; i++)
                if (letters[i].Length != 0)
                    n[i] = letters[i][0];
            return n;
        }

        /// <summary>
        /// The text is split on '\r'. The second comma token of the first line is the tab count,
        /// and Substring(1) drops the '\n' that a CRLF split leaves at the start of each later
        /// line. For example, "T,2\r\nP1\r\nP2" reads "P1" and "P2". There is no try block here, so
        /// a bad count or too few lines throws to the caller.
        /// </summary>
        public static string[] getTabNames(string fields)
        {
            string[] temp = fields.Split('\r');
            if (temp.Length == 0) return new string[0];
            int c = int.Parse(temp[0].Split(',')[1]);
            string[] name = new string[c];
            for (int i = 0; i < c; i++)
                name[i] = RecTabPage.readINI(temp[i + 1].Substring(1)).name;
            return name;
        }

        /// <summary>
        /// A null or empty input gives an empty array, and any "fps" substring sends the text to
        /// the XML reader. In the line format the header's second token is the page count. Any
        /// exception, including a failed XML load, returns an empty array.
        /// </summary>
        public static RecTabPage[] getTabsRTP(string xml)
        {
            if (xml == null || xml.Equals("")) return new RecTabPage[0];
            try
            {
                if (xml.Contains("fps"))
                    return readPageNamesXml(xml);
                StringReader sr = new StringReader(xml);
                int num = int.Parse(sr.ReadLine().Split(',')[1]);
                List<RecTabPage> temp = new List<RecTabPage>();
                for (int i = 0; i < num; i++)
                {
                    RecTabPage p = RecTabPage.readINI(sr.ReadLine());
                    if (p.pres && !CrystalGUI.isVision()) continue;
                    temp.Add(p);
                }
                sr.Close();
                return temp.ToArray();


            }
            catch (Exception)
            {
            }
            return new RecTabPage[0];
        }

        /// <summary>
        /// Every "tab" element at any depth under the root is parsed in document order.
        /// </summary>
        private static RecTabPage[] readPageNamesXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            if (xml.Equals("")) return new RecTabPage[0];
            doc.LoadXml(xml);
            XmlNodeList list = doc.DocumentElement.GetElementsByTagName("tab");

            List<RecTabPage> validList = new List<RecTabPage>();
            for (int i = 0; i < list.Count; i++)
            {
                RecTabPage p = RecTabPage.parseXML((XmlElement)list[i]);
                if (p.pres && !CrystalGUI.isVision()) continue;
                validList.Add(p);

            }
            return validList.ToArray();
        }
        /// <summary>
        /// Every "fp" element under the root becomes one FieldPage, in document order, with no
        /// filtering.
        /// </summary>
        private static FieldPage[] readFieldPagesXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            if (xml.Equals("")) return new FieldPage[0];
            doc.LoadXml(xml);
            XmlNodeList list = doc.DocumentElement.GetElementsByTagName("fp");
            FieldPage[] array = new FieldPage[list.Count];
            for (int i = 0; i < list.Count; i++)
                array[i] = FieldPage.parseXML((XmlElement)list[i]);
            return array;
        }

        /// <summary>
        /// The line header "v,rtps,x" gives the number of tab lines to skip and the number of field
        /// pages to read. For example, "v,2,3" skips two lines and then reads up to three pages. If
        /// the text runs out early, the remaining slots stay null. A null input throws on Contains
        /// and is caught, so it returns an empty array.
        /// </summary>
        public static FieldPage[] readFieldPagesFile(string str)
        {
            try
            {
                if (str.Contains("<fps>"))
                    return readFieldPagesXml(str);
                if (str.Equals("")) return new FieldPage[0];
                StringReader sr = new StringReader(str);
                string[] nums = sr.ReadLine().Split(',');
                int rtps = int.Parse(nums[1]);
                int x = int.Parse(nums[2]);
                for (int i = 0; i < rtps; i++) sr.ReadLine();
                FieldPage[] fp = new FieldPage[x];
                string s;
                int j = 0;
                while ((s = sr.ReadLine()) != null && j < fp.Length)
                {
                    fp[j] = FieldPage.readINI(s);
                    j++;
                }
                sr.Close();
                return fp;
            }
            catch (Exception) { }
            return new FieldPage[0];
        }

        /// <summary>
        /// A single empty string is returned when medrecs is null, has fewer than three entries, or
        /// its third entry is empty. Otherwise the third entry is parsed.
        /// </summary>
        public virtual string[] getTabNames()
        {

            if (medrecs == null || medrecs.Length < 3 || string.Equals(medrecs[2], ""))
            {
                string[] n = new string[1];
                n[0] = "";
                return n;
            }
            return getTabNames(medrecs[2]);
        }
        /// <summary>
        /// If loading fails, the text is passed once through Utilities.validateXML and loaded
        /// again. A second failure propagates to readFieldsFile, which catches it.
        /// </summary>
        private static Field[] readFieldsXML(string xml)
        {
            XmlDocument doc = new XmlDocument();
            if (xml.Equals("")) return new Field[0];
            try
            {
                doc.LoadXml(xml);
            }
            catch (Exception)
            {
                xml = Utilities.validateXML(xml);
                doc.LoadXml(xml);
            }
            XmlNodeList list = doc.DocumentElement.GetElementsByTagName("field");
            Field[] array = new Field[list.Count];
            for (int i = 0; i < list.Count; i++)
                array[i] = Field.parseXML((XmlElement)list[i]);
            return array;
        }

        /// <summary>
        /// The header's second token sizes the array, and every later line becomes one Field. More
        /// data lines than the count throws an index error. That error, like any other failure,
        /// shows the index of the line being read and returns an empty array.
        /// </summary>
        public static Field[] readFieldsFile(string str)
        {
            int i = 0;
            try
            {
                if (string.Empty.Equals(str)) return new Field[0];
                if (str.Contains("<fields"))
                    return readFieldsXML(str);
                StringReader sr = new StringReader(str);
                int pages = int.Parse(sr.ReadLine().Split(',')[1]);
                Field[] fields = new Field[pages];
                string s;
                while ((s = sr.ReadLine()) != null)
                {
                    fields[i] = Field.readINI(s);
                    i++;
                }
                sr.Close();
                return fields;
            }
            catch (Exception)
            {
                MessageBox.Show("Error: on line " + (i).ToString());
            }
            return new Field[0];
        }

        /// <summary>
        /// The first line is skipped as a header. Each later line is "fieldId,columnId,value", and
        /// any extra commas are rejoined into the value. Consecutive lines with the same fieldId
        /// form one F9s, so "5,0,a", "5,1,b,c", "6,0,d" give F9s(5,[["a"],["b,c"]]) and
        /// F9s(6,[["d"]]). A fieldId that reappears after a different one starts a separate entry,
        /// and malformed lines are skipped by the inner catch.
        /// </summary>
        public static F9s[] readF9sFile(string str)
        {
            try
            {
                if (str.Contains("<f9s>"))
                    return readF9sXml(str);
                StringReader sr = new StringReader(str);
                List<F9s> f9s = new List<F9s>();
                string s = String.Empty;
                int currentFieldId = -1;
                List<List<string>> currentColumnValList = null;
                bool headerLine = true;
                while ((s = sr.ReadLine()) != null)
                {
                    if (s == null)
                        break;
                    try
                    {
                        if (headerLine)
                        {
                            headerLine = false;
                            continue;
                        }
                        string[] tokens = s.Split(',');
                        int fieldId = int.Parse(tokens[0]);
                        int columnId = int.Parse(tokens[1]);
                        if (fieldId != currentFieldId)
                        {
                            if (currentFieldId != -1)
                                f9s.Add(new F9s(currentFieldId, condense(currentColumnValList)));
                            currentFieldId = fieldId;
                            currentColumnValList = new List<List<string>>();
                        }
                        string val = tokens[2];
                        for (int j = 3; j < tokens.Length; j++)
                        {
                            val = val + "," + tokens[j];
                        }
                        // Column lists are padded so that index columnId exists, and any skipped
                        // column ends up as an empty array.
                        while (columnId >= currentColumnValList.Count)
                        {
                            currentColumnValList.Add(new List<string>());
                        }
                        currentColumnValList[columnId].Add(val);
                    }
                    catch (Exception) { }
                }
                sr.Close();
                // The last group is never followed by a new fieldId, so it is flushed here.
                if (currentFieldId != -1)
                    f9s.Add(new F9s(currentFieldId, condense(currentColumnValList)));
                return f9s.ToArray();
            }
            catch (Exception)
            {
            }
            return new F9s[0];
        }

        /// <summary>
        /// Builds a jagged array that keeps column order, with one row per inner list.
        /// </summary>
        private static string[][] condense(List<List<string>> list)
        {
            string[][] returnVal = new string[list.Count][];
            for (int i = 0; i < list.Count; i++)
            {
                returnVal[i] = list[i].ToArray();
            }
            return returnVal;
        }

        /// <summary>
        /// Every "f9" element under the root becomes one F9s, in document order.
        /// </summary>
        private static F9s[] readF9sXml(string xml)
        {
            if (xml.Equals("")) return new F9s[0];
            XmlDocument doc = new XmlDocument();
            if (xml.Equals("")) return new F9s[0];
            doc.LoadXml(xml);
            XmlNodeList list = doc.DocumentElement.GetElementsByTagName("f9");
            F9s[] array = new F9s[list.Count];
            for (int i = 0; i < list.Count; i++)
                array[i] = F9s.parseXML((XmlElement)list[i]);
            return array;
        }

        public string writeXML()
        {
            return NORMETOAdmin.XmlSerializeToString(this);
        }

        public static CompShared readXML(string xml)
        {
            return NORMETOAdmin.Deserialize<CompShared>(xml, true);
        }
    }
}
