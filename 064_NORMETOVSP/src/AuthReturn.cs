/*
 * Runs a short-lived local HTTP listener for a login redirect and, separately, a desktop entry
 * point that opens saved claim reports in the browser. StartRedirect1 creates an AuthWebListener
 * with ReceiveResponse as its callback, then starts a timeout timer. When a request arrives,
 * ReceiveResponse passes it to the handler given to the constructor and returns the page body.
 * When the timer fires, StopRedirect1 shuts down both the listener and the timer. Main does not
 * use the listener: it reads a chosen file line by line, pulls JSON out of matching lines and
 * shows two unzipped HTML reports.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

namespace NORMETO.VSP
{
    /// <summary>
    /// Waits for a login redirect on the address from NORMETOWebRequest.localRedirect and passes it
    /// to the handler. Also holds an entry point that opens saved claim reports.
    /// </summary>
    public class AuthReturn
    {
        /// <summary>
        /// Created by StartRedirect1 and null until then, which is why StopRedirect1 checks it
        /// before stopping.
        /// </summary>
        public AuthWebListener wl1;
        /// <summary>
        /// Timeout timer whose Elapsed event calls StopRedirect1, so whichever instance is held
        /// here is the one that ends listening.
        /// </summary>
        private System.Timers.Timer longenough;
        private EventHandler eh;

        [STAThread]
        public static void Main(string[] args)
        {
          
                try
                {

                    OpenFileDialog fileDialog = new OpenFileDialog();
                    fileDialog.InitialDirectory = @"C:\";

                    fileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
                    // FilterIndex is 1-based, so 2 preselects the second pair in Filter, All files
                    // (*.*), rather than the xml filter.
                    fileDialog.FilterIndex = 2;
                    fileDialog.RestoreDirectory = true;

                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        //Read the contents of the file into a stream
                        try
                        {
                            using (Stream fileStream = fileDialog.OpenFile())
                            {
                                using (StreamReader reader = new StreamReader(fileStream))
                                {
                                    string s = String.Empty;

                                    while (!reader.EndOfStream)
                                    {
                                        s = reader.ReadLine();

                                        // Only lines holding a report field are parsed, and the
                                        // JSON is taken from the first {"trackingNumber" to the
                                        // end of the line. If that marker is missing, IndexOf
                                        // gives -1 and Substring throws. The catch below then
                                        // shows the message box and the rest of the file is not
                                        // read.
                                        if(s.Contains("doctorServiceReportHtml"))
                                        {
                                            int  cabPos = s.IndexOf("{\"trackingNumber\"");
                                            String s2 = s.Substring(cabPos);
                                            VSP_Claim x = normeto.opti.utilities.Utilities.json2obj<VSP_Claim>(s2);
                                            // Both report fields hold compressed HTML. Each is
                                            // unzipped and opened as its own browser page, the
                                            // doctor report first.
                                            Utils.launchBrowser(Utils.unzip(x.doctorServiceReportHtml));
                                            Utils.launchBrowser(Utils.unzip(x.packingSlipReportHtml));
                                        }
                                    }
                                }//fileStream should automatically get disposed
                            }

                        }
                        catch (Exception ea)
                        {
                            MessageBox.Show("Error: Could not read file from disk. Original error: " + ea.Message);
                        }
                    }

                    System.Console.WriteLine("Complete");
                }
                catch (ApplicationException e)
                {
                    // Only an ApplicationException reaches here, because read and parse failures
                    // are handled by the inner catch.
                    System.Console.WriteLine(e.Message);
                }
        }

        public AuthReturn(EventHandler _eh)
        {
            eh = _eh;
            // 30000 ms is 30 seconds. The timer is created stopped and only starts in
            // StartRedirect1, after the listener is running.
            longenough = new System.Timers.Timer(30000);
            longenough.Elapsed += new ElapsedEventHandler(ListenerTimeout_Elapsed);
        }
        private void ListenerTimeout_Elapsed(object sender, ElapsedEventArgs e)
        {
            StopRedirect1();
        }

		public string ReceiveResponse(HttpListenerRequest request)
        {
            // The request is passed as sender, so the handler gets the redirect as it arrived. The
            // handler runs before the timer is replaced.
            if (eh != null) eh(request, new EventArgs());
            longenough.Stop();
            longenough.Dispose();
            // The 30-second timer is disposed and replaced by a 300 ms one wired to the same stop
            // handler. StopRedirect1 later stops and disposes this new instance.
            longenough = new System.Timers.Timer(300);
            longenough.Elapsed += new ElapsedEventHandler(ListenerTimeout_Elapsed);
            // The string returned here is the page body sent back through the delegate given to
            // AuthWebListener. {0} is filled with the current local time.
            return String.Format("<HTML><BODY>You are seeing this page because GarteLix asked for authorization to perform functions with Eyefinity.<br>A special authorization code was given to GarteLix {0}.  You can close this window at any time. </BODY></HTML>", System.DateTime.Now);
               
        }

        public void StartRedirect1()
        {
            try
            {
                wl1 = new AuthWebListener(this.ReceiveResponse, new string[] { NORMETOWebRequest.localRedirect() });
                wl1.Run();
                // Started only after Run returns. On HttpListenerException the timer is never
                // started, and StopRedirect1 cleans up at once.
                longenough.Start();
            }
            catch (HttpListenerException e)
            {
                normeto.opti.utilities.Logger.WriteError(e);
                StopRedirect1();
            }
        }
        public void StopRedirect1()
        {
            if (wl1 != null)
                wl1.Stop();
            longenough.Stop();
            longenough.Dispose();
        }
    }
}
