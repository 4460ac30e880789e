/*
 * Binds a TCP listener to port 0 on the loopback address so the system picks a free port, and a
 * background thread accepts connections one after another and hands each stream to Handle. Handle
 * parses the request line, headers and body, records the request, then writes the handler's reply.
 * Tests build the host with a handler, point the code at Url or Port, and read Requests
 * afterwards; the list is appended under its own lock because Serve runs on another thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Crystal.Tests
{
    // A plain HTTP/1.1 listener on 127.0.0.1 that stands in for an outside web service in the tests: each request
    // (method, target as sent, headers, body) is recorded and answered by the test's handler; one request a connection.
    // Given a certificate it also answers as a web proxy's CONNECT tunnel and serves the request inside over TLS.
    public sealed class LocalHttpHost : IDisposable
    {
        /// <summary>
        /// One parsed request; the handler may add lines to ReplyHeaders, and each is written into
        /// that request's reply as given, followed by CRLF.
        /// </summary>
        public class Request
        {
            public string Method, Target, Body;
            /// <summary>
            /// Header names match case-insensitively, and a name sent twice keeps its last value.
            /// </summary>
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public List<string> ReplyHeaders = new List<string>();
        }

        private readonly TcpListener listener;
        private readonly Func<Request, Tuple<int, string, byte[]>> handler;
        private readonly Thread thread;
        private readonly System.Security.Cryptography.X509Certificates.X509Certificate2 tlsCertificate;
        public readonly List<Request> Requests = new List<Request>();

        public LocalHttpHost(Func<Request, Tuple<int, string, byte[]>> handler,
            System.Security.Cryptography.X509Certificates.X509Certificate2 tlsCertificate = null)
        {
            this.handler = handler;
            this.tlsCertificate = tlsCertificate;
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // IsBackground keeps the accept loop from holding the process open once the tests end.
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        public static Tuple<int, string, byte[]> Reply(int status, string contentType, string body)
        {
            return Tuple.Create(status, contentType, Encoding.UTF8.GetBytes(body ?? ""));
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                // After Dispose stops the listener, AcceptTcpClient throws and the loop ends.
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                using (client)
                {
                    // A failure inside one connection, such as a Content-Length that is not a
                    // number, is swallowed; the client is disposed and the next connection is
                    // accepted.
                    try { Handle(client.GetStream()); }
                    catch (Exception) { }
                }
            }
        }

        private static string ReadLine(Stream s)
        {
            var sb = new StringBuilder();
            int b;
            // Reads byte by byte up to LF or end of stream, dropping CR; each byte becomes one
            // char, so only ASCII lines read faithfully, and end of stream yields an empty line,
            // which ends the header loop.
            while ((b = s.ReadByte()) != -1 && b != '\n')
                if (b != '\r') sb.Append((char)b);
            return sb.ToString();
        }

        private void Handle(Stream stream)
        {
            Request req = new Request();
            string[] first = ReadLine(stream).Split(' ');
            req.Method = first[0];
            // A request line with no space leaves Target empty; the target is kept as sent, for
            // example a full URL through a proxy or host:port on CONNECT.
            req.Target = first.Length > 1 ? first[1] : "";
            string line;
            while ((line = ReadLine(stream)).Length > 0)
            {
                int colon = line.IndexOf(':');
                if (colon > 0) req.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            string len;
            // With no Content-Length the body is empty; with Content-Length: 5 exactly five bytes
            // are read, even across several Read calls.
            int length = req.Headers.TryGetValue("Content-Length", out len) ? int.Parse(len) : 0;
            byte[] body = new byte[length];
            for (int read = 0; read < length; )
            {
                int n = stream.Read(body, read, length - read);
                // If the client closes early, the rest of the body buffer stays zero bytes.
                if (n <= 0) break;
                read += n;
            }
            req.Body = Encoding.UTF8.GetString(body);
            if (req.Method == "CONNECT" && tlsCertificate != null)
            {
                byte[] ok = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                stream.Write(ok, 0, ok.Length);
                // leaveInnerStreamOpen is true because the using around the client in Serve
                // disposes the network stream.
                using (var tls = new System.Net.Security.SslStream(stream, true))
                {
                    // No client certificate is asked for, only TLS 1.2 is offered and revocation
                    // is not checked.
                    tls.AuthenticateAsServer(tlsCertificate, false, System.Security.Authentication.SslProtocols.Tls12, false);
                    Handle(tls);
                }
                // The CONNECT request itself never reaches Requests; only the request inside the
                // tunnel is recorded and answered.
                return;
            }
            lock (Requests) Requests.Add(req);

            Tuple<int, string, byte[]> reply = handler(req);
            // Any status other than 200 gets the reason phrase Error; Connection: close matches
            // the one request served per connection.
            string head = "HTTP/1.1 " + reply.Item1 + " " + (reply.Item1 == 200 ? "OK" : "Error") + "\r\n" +
                "Content-Type: " + reply.Item2 + "\r\nContent-Length: " + reply.Item3.Length + "\r\n" +
                string.Concat(req.ReplyHeaders.ConvertAll(h => h + "\r\n")) + "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(reply.Item3, 0, reply.Item3.Length);
            stream.Flush();
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
