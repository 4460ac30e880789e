using System;
using System.Net;
using System.Text;
using System.Threading;

namespace NORMETO.VSP
{
    /// <summary>
    /// Small HTTP listener for the login redirect: every request on the prefixes is handed to the
    /// responder, whose text goes back as the HTML page.
    /// </summary>
    public class AuthWebListener
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Func<HttpListenerRequest, string> responder;

        public AuthWebListener(Func<HttpListenerRequest, string> responder, string[] prefixes)
        {
            if (responder == null) throw new ArgumentNullException("responder");
            if (prefixes == null || prefixes.Length == 0) throw new ArgumentException("prefixes");
            this.responder = responder;
            foreach (string prefix in prefixes)
                listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            listener.Start();
        }

        /// <summary>Serves requests on a pool thread until Stop.</summary>
        public void Run()
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (Exception) { break; }
                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        try
                        {
                            byte[] buf = Encoding.UTF8.GetBytes(responder(ctx.Request));
                            ctx.Response.ContentType = "text/html; charset=utf-8";
                            ctx.Response.ContentLength64 = buf.Length;
                            ctx.Response.OutputStream.Write(buf, 0, buf.Length);
                        }
                        catch (Exception) { }
                        finally
                        {
                            try { ctx.Response.OutputStream.Close(); } catch (Exception) { }
                        }
                    });
                }
            });
        }

        public void Stop()
        {
            try
            {
                listener.Stop();
                listener.Close();
            }
            catch (ObjectDisposedException) { }
        }
    }
}
