/*
 * Describes which main record screen to open (screen type, account, invoice and date) for handlers
 * of the loadMainEventHandler delegate, optionally carrying an EventHandler, a misc string or the
 * LoadMainWrapper it came from.
 */
using System;
using System.Windows.Forms;
using normeto.opti.utilities;
namespace normeto.libs
{
    /// <summary>
    /// Opens the record screen e describes; returns whether it was opened.
    /// </summary>
    public delegate bool loadMainEventHandler(object sender, loadMainEventArgs e);

    public class loadMainEventArgs : EventArgs
    {
        public Utilities.mwtype type;
        public int acctid;
        public int invoiceid;
        public DateTime? date;
        public String misc;
        public LoadMainWrapper loadMainWrap = null;

        public EventHandler eh;

        /// <summary>
        /// The shorter constructors all pass on to the five-argument one, supplying 0 for invoiceid
        /// and null for date and eh where they are omitted; misc and loadMainWrap stay null.
        /// </summary>
        public loadMainEventArgs(Utilities.mwtype _type, int _acctid) : this(_type, _acctid, 0, null) { }

        public loadMainEventArgs(Utilities.mwtype _type, int _acctid, DateTime? _date)
            : this(_type, _acctid, 0, _date) { }

        public loadMainEventArgs(Utilities.mwtype _type, int _acctid, int _invoiceid) : this(_type, _acctid, _invoiceid, null) { }

        public loadMainEventArgs(Utilities.mwtype _type, int _acctid, int _invoiceid, DateTime? _date)
            : this(_type, _acctid, _invoiceid, _date, null) { }

        public loadMainEventArgs(Utilities.mwtype _type, int _acctid, int _invoiceid, DateTime? _date, EventHandler _eh)
        { 
            type = _type;
            acctid = _acctid;
            invoiceid = _invoiceid;
            date = _date;
            eh = _eh;
        }

        /// <summary>
        /// Copies type, account, invoice and date from the wrapper and keeps a reference to it. A
        /// null wrapper leaves every field at its default, and misc and eh are not set by this
        /// constructor.
        /// </summary>
        public loadMainEventArgs(LoadMainWrapper loadMainWrap)
        {
            if (loadMainWrap == null)
                return;
            type = loadMainWrap.type;
            acctid = loadMainWrap.acctid;
            invoiceid = loadMainWrap.invoiceid;
            date = loadMainWrap.date;
            this.loadMainWrap = loadMainWrap;
        }
    }
}
