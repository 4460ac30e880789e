/*
 * Renders an XML string as HTML in the hosted web browser by applying an XSLT stylesheet, and
 * passes double clicks inside the page on as the control's own DoubleClick event. Show_Result
 * supplies the embedded results stylesheet.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

namespace Callaren
{
    public partial class ResultBrowser : UserControl
    {
        public ResultBrowser()
        {
            InitializeComponent();
        }

        public void ShowInWebBrowser(string xml, XmlTextReader xsl)
        {
            XslCompiledTransform xslt = new XslCompiledTransform(true);

            xslt.Load(xsl, XsltSettings.TrustedXslt, new XmlUrlResolver());

            StringWriter sw = new StringWriter();

            StringReader stRead = new StringReader(xml);
            XmlReader xmlRead = XmlReader.Create(stRead);
            try
            {
                xslt.Transform(xmlRead, null, sw);
            }
            catch(XmlException)
            {
            }
            // Setting DocumentText loads a new document, so browser_DocumentCompleted runs again
            // and reattaches the double-click handler to the new body.
            browser.DocumentText = sw.ToString();
        }

        public void Show_Result(string xml)
        {
            ShowInWebBrowser(xml, new XmlTextReader(new StringReader(EHR_Import_Export.Properties.Resources.resultsXSL)));
        }

        private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            //attach event handler to double click within browser body
            browser.Document.Body.AttachEventHandler("ondblclick", browser_DoubleClick);
        }

        private void browser_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }
    }
}
