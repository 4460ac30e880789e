using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Crystal.Tests
{
    // A stand-in for an outside web service: an HTTP listener on 127.0.0.1. The code keeps its own fixed address;
    // the framework's web-request setting (WebRequest.RegisterPrefix, the webRequestModules of an exe's config)
    // points that address at the listener, so no request leaves this machine.
    internal sealed class LocalWebService : IDisposable
    {
        public sealed class Request
        {
            public string Method, Path, Query, Body;
            public NameValueCollection Headers;
            public NameValueCollection Form { get { return System.Web.HttpUtility.ParseQueryString(Body ?? ""); } }
        }

        // The answer to one request: status code and body.
        public delegate string Handler(Request request, out int status);

        private static readonly Dictionary<string, LocalWebService> active = new Dictionary<string, LocalWebService>();
        private readonly HttpListener listener = new HttpListener();
        private readonly Handler handler;
        private readonly string prefix;
        public readonly List<Request> Requests = new List<Request>();
        public readonly string BaseUrl;

        // prefix: the start of the service's address as the code names it, e.g. "https://host/"
        public LocalWebService(string prefix, Handler handler)
        {
            this.prefix = prefix;
            this.handler = handler;
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(serve) { IsBackground = true }.Start();
            if (prefix != null)
                lock (active)
                {
                    if (!active.ContainsKey(prefix)) WebRequest.RegisterPrefix(prefix, new Creator(prefix));
                    active[prefix] = this;
                }
        }

        private sealed class Creator : IWebRequestCreate
        {
            private readonly string prefix;
            public Creator(string prefix) { this.prefix = prefix; }
            public WebRequest Create(Uri uri)
            {
                LocalWebService svc;
                lock (active) active.TryGetValue(prefix, out svc);
                // With no stand-in running the address leads to a closed local port: the call fails as offline.
                string target = svc != null ? svc.BaseUrl : "http://127.0.0.1:9/";
                return WebRequest.CreateDefault(new Uri(target.TrimEnd('/') + uri.PathAndQuery));
            }
        }

        private void serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                Request r = new Request();
                r.Method = ctx.Request.HttpMethod;
                r.Path = ctx.Request.Url.AbsolutePath;
                r.Query = ctx.Request.Url.Query.TrimStart('?');
                r.Headers = new NameValueCollection(ctx.Request.Headers);
                using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) r.Body = sr.ReadToEnd();
                lock (Requests) Requests.Add(r);
                int status = 200;
                string answer;
                try { answer = handler(r, out status); }
                catch (Exception ex) { status = 500; answer = ex.ToString(); }
                byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
                ctx.Response.StatusCode = status;
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            if (prefix != null)
                lock (active) { if (active.ContainsKey(prefix) && active[prefix] == this) active.Remove(prefix); }
            try { listener.Stop(); listener.Close(); } catch (Exception) { }
        }
    }
}
