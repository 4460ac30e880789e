/*
 * Builds a pipe-delimited request from the header pairs, the caller's pairs and a raw tail. It can
 * append that text to a transaction log, then posts it through NORMETOWebRequest and returns
 * whatever name/value list that call produces. Callers such as the terms-acceptance request create
 * one instance, fill a value list and call getResponse once.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NORMETO.VSP
{
    public class RequestMessage
    {
        /// <summary>
        /// Shared by every instance: the log file path is this directory plus
        /// \Logs\VSPTransaction.log, and the same directory and flag are also passed on to the web
        /// request.
        /// </summary>
        public static string logDirectory;
        public static bool logTransactions;
        private const string PMIVer = "1.1";
        private const string FMVer = "1.0";
        private const string Vsv = "4.0";
        private string _rid;
        private string _rpw;
        private List<VSPNameValue> _header;

        private string Rid
        {
            get
            {
                return _rid;
            }

            set
            {
                _rid = value;
            }
        }
        private string Rpw
        {
            get
            {
                return _rpw;
            }

            set
            {
                _rpw = value;
            }
        }
        private List<VSPNameValue> Header
        {
            get
            {
                return _header;
            }

            set
            {
                _header = value;
            }
        }
        public List<VSPNameValue> getResponse(List<VSPNameValue> values, string tail)
        {
            // Example: header [A=1], values [Rt=X] and tail "|Msg=?" give "==|A=1|Rt=X|Msg=?".
            // Each pair gets a leading pipe, but the tail is appended verbatim and must bring its
            // own.
            StringBuilder message = new StringBuilder("==");
            foreach (VSPNameValue val in Header)
            {
                message.Append('|');
                message.Append(val.Name);
                message.Append('=');
                message.Append(val.Value);
            }
            foreach (VSPNameValue val in values)
            {
                message.Append('|');
                message.Append(val.Name);
                message.Append('=');
                message.Append(val.Value);
            }
            message.Append(tail);
            NORMETOWebRequest webRequest = new NORMETOWebRequest();
            if (logTransactions)
            {
                logVSPTransaction transactLog = new logVSPTransaction(logDirectory + @"\Logs\VSPTransaction.log");
                transactLog.saveMessage(message.ToString());
            }
            string vsp_uri = "https://secure.eyefinity.com/servlet/PMIServlet";
            // Only the exact value "crystal" selects the alternate host; any other value keeps the
            // default endpoint.
            if (Vid == "crystal") vsp_uri = "https://pmid1.eyefinity.com/servlet/PMIServlet";

            // Line breaks are stripped only from the text that is sent; the logged copy above
            // keeps them.
            return webRequest.getData(vsp_uri, message.ToString().Replace("\r\n", ""), logTransactions, logDirectory);

        }

        string Vid = "YOUR_VENDOR_ID";
    }
}
