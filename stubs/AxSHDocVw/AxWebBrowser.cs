// Stand-in for AxSHDocVw: the Internet Explorer ActiveX control exists only on Windows.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AxSHDocVw
{
    public class DWebBrowserEvents2_NewWindow2Event
    {
        public object ppDisp;
        public bool cancel;
    }

    public class DWebBrowserEvents2_NavigateComplete2Event
    {
        public object pDisp;
        public object uRL;

        public DWebBrowserEvents2_NavigateComplete2Event(object pDisp, object uRL)
        {
            this.pDisp = pDisp;
            this.uRL = uRL;
        }
    }

    public delegate void DWebBrowserEvents2_NewWindow2EventHandler(object sender, DWebBrowserEvents2_NewWindow2Event e);
    public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object sender, DWebBrowserEvents2_NavigateComplete2Event e);

    /// <summary>
    /// The browser control: with no Internet Explorer on this system it shows the address it was
    /// asked for and loads nothing, so no document is ever there and no page event is raised.
    /// </summary>
    public class AxWebBrowser : Control, System.ComponentModel.ISupportInitialize
    {
        private string location = string.Empty;

        public bool Silent { get; set; }
        public AxHost.State OcxState { get; set; }
        public object Document { get { return null; } }
        public object Application { get { return null; } }
        public string LocationURL { get { return location; } }

        public event EventHandler DownloadComplete;
        public event DWebBrowserEvents2_NewWindow2EventHandler NewWindow2;
        public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;

        public void Navigate(string URL, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
        {
            location = URL ?? string.Empty;
            Invalidate();
        }

        public void Navigate(string URL)
        {
            object none = null;
            Navigate(URL, ref none, ref none, ref none, ref none);
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, "No web browser is available on this system." + Environment.NewLine + location,
                Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
