/*
 * Shows a modal dialog with an embedded web browser that posts form-encoded data to a URL, both
 * when the dialog opens and on Refresh. After each download it writes configured values into
 * matching input elements. It also watches the URLs of the main browser and of any popup browser
 * for an ORDER= parameter, and passes its value once to the supplied event handler. A popup is
 * loaded into a new browser control added over the form, and the original browser and Refresh
 * button are hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

namespace Insight3 {
    public class crystalBrowser : Form 
    {
        /// <summary>
        /// Row 0 holds element names or ids and row 1 holds the value for the same index. An entry
        /// in row 0 is set to null once its value has been written.
        /// </summary>
        public string[][] after;
        public AxSHDocVw.AxWebBrowser ax;
        AxSHDocVw.AxWebBrowser axWebBrowser1;
        Button button1;
        public string data;
        public System.EventHandler eh;
        Label label1;
        Label label2;
        Label label3;
        /// <summary>
        /// Set on the first ORDER= match, so the handler fires at most once per form instance.
        /// </summary>
        public bool popped = false;
        public string posturl;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// posturl and data are stored only after the first navigation, and Refresh reuses them.
        /// ShowDialog at the end means the constructor returns only after the dialog closes.
        /// </summary>
        public crystalBrowser( string text, string posturl, string data, string[][] _after, EventHandler _eh, bool silent = true)
        {
            eh = _eh;
            this.InitializeComponent();
            this.axWebBrowser1.Silent = silent;
            if (text != null)
            {
                this.Text = "Browser GarteLix - " + text;
            }
            after = _after;
            this.displayPage(posturl, data);
            this.posturl = posturl;
            this.data = data;
            this.ShowDialog();
        }

        private void axWebBrowser1_DownloadComplete(object sender, EventArgs e)
        {
            checkURL(((mshtml.DispHTMLDocument)this.axWebBrowser1.Document).url);
            if (after != null)
            {
                mshtml.HTMLDocument document = (mshtml.HTMLDocument)axWebBrowser1.Document;
                mshtml.IHTMLElementCollection elements = ((mshtml.DispHTMLDocument)document).all;
                // Assumes after[1] is at least as long as after[0]. Non-input elements, and
                // exceptions from setting a value, are skipped silently, which leaves their names
                // in row 0.
                for (int i = 0; i < after[0].Length; i++)
                {
                    object o = elements.item(after[0][i], null);
                    if (o != null)
                    {
                        try
                        {
                            if (o is mshtml.IHTMLInputElement)
                            {
                                ((mshtml.IHTMLInputElement)o).value = after[1][i];
                                after[0][i] = null;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        private void axWebBrowser1_NewWindow2(object sender, AxSHDocVw.DWebBrowserEvents2_NewWindow2Event e)
        {
            ax = new AxSHDocVw.AxWebBrowser();
            this.ax.Location = new Point(8, 8);
            this.ax.Size = new Size(780, 0x220);
            this.button1.Visible = false;
            this.axWebBrowser1.Visible = false;
            this.ax.NavigateComplete2 += new 
                AxSHDocVw.DWebBrowserEvents2_NavigateComplete2EventHandler(this.poppedUpWin);
            this.Controls.Add(this.ax);
            this.ax.BringToFront();
            // Handing the new control's Application to ppDisp loads the popup into that control
            // instead of a separate window. Its NavigateComplete2 events then reach checkURL
            // through poppedUpWin.
            e.ppDisp = this.ax.Application;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.displayPage(this.posturl, this.data);
        }

        private bool checkURL(string temp)
        {
            int index = temp.IndexOf("ORDER=");
            if ((index != -1) && (this.eh != null) && !this.popped)
            {
                this.popped = true;
                this.ax.Visible = false;
                this.ax.Location = new Point(8, 8);
                this.ax.Size = new Size(780, 0x220);
                // For "...?ORDER=42&x=1", index+6 points just past "ORDER=" and num2 finds the
                // next "&", so the value is "42". With no "&", the value runs to the end of the
                // URL.
                int num2 = temp.IndexOf("&", index + 6);
                if (num2 == -1)
                {
                    num2 = temp.Length;
                }
                string data = temp.Substring(index + 6, (num2 - index) - 6);
                // The popup browser stays hidden while the handler runs and is shown again
                // afterwards.
                this.eh(data, null);
                this.ax.Visible = true;
                return true;
            }
            return false;
        }

        private void displayPage(string url, string postdata)
        {
            try {
                // Encoding.ASCII replaces non-ASCII characters with '?'. The content-type string
                // is passed as the headers argument, with null for the flags and target frame, and
                // any failure is shown in a message box rather than thrown.
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(postdata);
                object o1 = "Content-Type: application/x-www-form-urlencoded";
                object o2 = null;
                object o3 = bytes;
                object o4 = o1;
                axWebBrowser1.Navigate(url, ref o2, ref o2, ref o3, ref o4);
            }
            catch( Exception ex )
            {
                MessageBox.Show( "Error: " + ex );
            }
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(crystalBrowser));
            this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
            this.label1 = new Label();
            this.label2 = new Label();
            this.button1 = new Button();
            this.label3 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
            base.SuspendLayout();
            this.axWebBrowser1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.axWebBrowser1.Enabled = true;
            this.axWebBrowser1.Location = new Point(0, 0x18);
            this.axWebBrowser1.OcxState = ((AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
            this.axWebBrowser1.Size = new Size(0x320, 0x220);
            this.axWebBrowser1.TabIndex = 1;
            this.axWebBrowser1.DownloadComplete += new EventHandler(this.axWebBrowser1_DownloadComplete);
            this.axWebBrowser1.NewWindow2 += new AxSHDocVw.DWebBrowserEvents2_NewWindow2EventHandler(this.axWebBrowser1_NewWindow2);
            this.label1.Anchor = AnchorStyles.Bottom;
            this.label1.Location = new Point(0x34, 0x268);
            this.label1.Name = "label1";
            this.label1.Size = new Size(100, 0x17);
            this.label1.TabIndex = 11;
            this.label1.Text = "Source";
            this.label2.Anchor = AnchorStyles.Bottom;
            this.label2.Location = new Point(0x34, 0x2c8);
            this.label2.Name = "label2";
            this.label2.Size = new Size(100, 0x17);
            this.label2.TabIndex = 12;
            this.label2.Text = "Request";
            this.button1.Location = new Point(0x2e8, 0);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x38, 0x18);
            this.button1.TabIndex = 13;
            this.button1.Text = "Refresh";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.label3.ForeColor = Color.FromArgb(0, 0, 0xc0);
            this.label3.Location = new Point(40, 8);
            this.label3.Name = "label3";
            this.label3.Size = new Size(640, 0x10);
            this.label3.TabIndex = 14;
            this.label3.Text = "Loading a webpage may take several minutes... If the page has not loaded after 3 minutes press the Refresh button.";
            base.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(0x328, 0x236);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.axWebBrowser1);
            base.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            base.Name = "crystalBrowser";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Crystal Browser";
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
            base.ResumeLayout(false);
        }

        private void poppedUpWin(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateComplete2Event e)
        {
            // Checks every URL the popup browser navigates to, not only the final one.
            string temp = e.uRL.ToString();
            checkURL(temp);
        }

        public static void setIEHigh()
        {
            normeto.opti.utilities.WebBrowserHelper.FixBrowserVersion();
            normeto.opti.utilities.WebBrowserHelper.FixBrowserVersion(System.Diagnostics.Process.GetCurrentProcess().ProcessName);
        }
    }
}
