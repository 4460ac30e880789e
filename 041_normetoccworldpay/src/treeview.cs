using System;
using System.Text;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.cc.worldpay
{
    public partial class treeview : Form
    {
        /// <summary>
        /// Static so the static addNode recursion can append without passing these along;
        /// createMachineData resets both before each walk.
        /// </summary>
        static int fieldnum = 0;
        static StringBuilder machineData = new StringBuilder();

        /// <summary>
        /// opens a tree view dialog and builds a treeview based on xml and root element,  if rootXML is null then it selects all the first nodes
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="rootXML"></param>
        public treeview(String xml, String rootXML)
        {
            InitializeComponent();
            
            // clear is true so this single document replaces any nodes already in the tree.
            loadXML(xml, rootXML, true);
            
            Show();
        }

        /// <summary>
        /// opens a tree view dialog and builds a treeview based on an array of xmlroot documents
        /// </summary>
        /// <param name="xmlroot"></param>
        public treeview(String[][] xmlroot)
        {
            InitializeComponent();
            for (int i = 0; i < xmlroot.Length; i++)
            {
                // Each row is {xml, root tag name or null}; a row with fewer than two entries
                // throws. Rows are loaded without clearing, so every document adds its roots
                // beside the earlier ones.
                loadXML(xmlroot[i][0], xmlroot[i][1], false);
            }
            // loadXML expands everything after each document, so the combined view is collapsed
            // once at the end.
            treeView1.CollapseAll();
            Show();
        }

        /// <summary>
        /// removes the XML header from the string - useful when the xml is unknown if it has been sanitized or not, it avoids a parsing error for the xml declaration being wrongly terminated.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static String removeXMLHeader(String xml)
        {
            // Only these three exact declaration spellings are removed, wherever they occur; any
            // other spelling stays in and goes to the parser.
            xml = xml.Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", "");
            xml = xml.Replace("<?xml version='1.0' encoding='UTF-8'?>", "");
            xml = xml.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "");
            return xml;
        }

        /// <summary>
        /// Check if the xml is valid
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static Boolean checkXML(String xml)
        {
            // Any parse failure gives false, including a null string, whose Replace throws inside
            // the try.
            try
            {
                xml = removeXMLHeader(xml);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                return true;
            }
            catch (Exception)
            {
                // bad xml 
            }
            return false;
        }

        /// <summary>
        /// loads the xml and rootXML - if rootXML is null it finds all elements
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="rootXML"></param>
        /// <param name="clear"></param>
        private void loadXML(String xml, String rootXML, bool clear)
        {
            try
            {

                xml = removeXMLHeader(xml);

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                if (clear)
                {
                    treeView1.Nodes.Clear();
                }

                XmlNodeList nodeList = null;
                if (rootXML != null)
                {
                    // Matches the tag name at any depth, so nested elements with the same name
                    // also become separate top-level entries.
                    nodeList = doc.GetElementsByTagName(rootXML);
                }
                else
                {
                    // Top-level nodes only: the root element plus any top-level comments or
                    // processing instructions.
                    nodeList = doc.ChildNodes;
                }
                for (int j = 0; j < nodeList.Count; j++)
                {
                    treeView1.Nodes.Add(new TreeNode(nodeList[j].Name));

                    // The node just added is always the last one, so its index is Count - 1.
                    int ct = treeView1.Nodes.Count - 1;
                    TreeNode tn = new TreeNode();
                    tn = treeView1.Nodes[ct];

                    // process attributes
                    if (nodeList[j].Attributes != null)
                    {
                        for (int i = 0; i < nodeList[j].Attributes.Count; i++)
                        {
                            TreeNode newnode = new TreeNode();
                            newnode.Text = nodeList[j].Attributes[i].Name + " : " + nodeList[j].Attributes[i].Value+"";

                            // Namespace and xsi attributes are skipped; the label is built for
                            // them but the node is never added.
                            if (!nodeList[j].Attributes[i].Name.StartsWith("xmlns") && !nodeList[j].Attributes[i].Name.StartsWith("xsi"))
                            {
                                newnode.BackColor = Color.Blue;			// make attributes visibly distinct from elements
                                newnode.ForeColor = Color.White;
                                tn.Nodes.Add(newnode);
                            }
                        }

                    }
                    AddNode(nodeList[j], tn);
                }

                treeView1.ExpandAll();
            }
            catch (XmlException XMLEx)
            {
                // On failure the message is shown and any nodes added before the error stay in the
                // tree.
                MessageBox.Show(XMLEx.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Label is the name, then each attribute, then the node value if any; e.g. &lt;Card
        /// id="7"&gt; gives "Card [id:7]". Elements have a null Value, so only non-element nodes
        /// get a value part.
        /// </summary>
        private String getElementVals(XmlNode node)
        {
            StringBuilder sb = new StringBuilder();
            // Display the node first
            sb.Append(node.Name);

            // Show the attributes
            if (node.Attributes != null)
            {
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    sb.Append(' ').Append('[')
                        .Append(node.Attributes[i].Name).Append(':')
                        .Append(node.Attributes[i].Value)
                        .Append(']');
                }
            }
            // And finally the value
            if (!String.IsNullOrEmpty(node.Value))
            {
                sb.Append(' ')
                .Append(node.Value);
            }
            return sb.ToString();
        }

        /// <summary>
        /// recursive function to add nodes in treeview
        /// </summary>
        /// <param name="inXmlNode"></param>
        /// <param name="inTreeNode"></param>
        private void AddNode(XmlNode inXmlNode, TreeNode inTreeNode)
        {
            if (inXmlNode.HasChildNodes)
            {

                XmlNode xnode;
                TreeNode tnode;
                XmlNodeList clist = inXmlNode.ChildNodes;

                for (int ict = 0; ict <= clist.Count - 1; ict++)
                {

                    xnode = inXmlNode.ChildNodes[ict];

                    // An element whose only child is a leaf is shown on one line as "Name: value".
                    // OuterXml keeps escaping, so & shows as &amp;.
                    if (xnode.ChildNodes.Count == 1 && !xnode.ChildNodes[0].HasChildNodes)
                    {
                        inTreeNode.Nodes.Add(new TreeNode(xnode.Name + ": " + xnode.ChildNodes[0].OuterXml.Trim()));
                    }
                    else
                    {
                        tnode = new TreeNode(getElementVals(xnode));
                        inTreeNode.Nodes.Add(tnode);
                        AddNode(xnode, tnode);
                    }

                }
            }
            else
            {
                // Only fills a label that is still empty.
                if (String.IsNullOrEmpty(inTreeNode.Text))
                    inTreeNode.Text = inXmlNode.OuterXml.Trim();
            }
        }

        /// <summary>
        /// One line per text node: a running number, then the ancestor names, each followed by a
        /// colon, starting at "#document". The text itself is left out. e.g.
        /// &lt;A&gt;&lt;B&gt;x&lt;/B&gt;&lt;/A&gt; gives "1:#document:A:B:".
        /// </summary>
        public static String createMachineData(XmlDocument doc)
        {
            fieldnum = 1;
            machineData = new StringBuilder();
            addNode(new StringBuilder(), doc);
            return machineData.ToString();
        }

        static void addNode(StringBuilder parentstring, XmlNode node)
        {
            if (node.HasChildNodes)
            {
                foreach (XmlNode n in node.ChildNodes)
                {
                    // Each child gets its own copy of the path, so sibling segments never
                    // accumulate.
                    addNode(new StringBuilder(parentstring.ToString() + node.Name.Trim() + ":"), n);
                }
            }
            else
            {
                // Only Text nodes produce a line. Empty elements, CDATA and whitespace nodes are
                // skipped, and numbering skips nothing.
                if (node.NodeType == XmlNodeType.Text)
                {
                    machineData.Append(fieldnum++).Append(":").Append(parentstring).AppendLine();
                }
            }

        }
    }
}
