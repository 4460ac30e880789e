/*
 * Runs the console uploader as a separate process against a one-shot HTTP listener on a free
 * loopback port. It checks what the uploader sent and that it removed the claim file. Everything
 * lives in a fresh temp folder holding a copied executable and a config written beside it, which
 * points the upload URL at the listener; the finally block removes the folder and closes the
 * listener.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009: OneTouchSimpleConsole.exe uploads a claim file with the account's user name and password and, when the clearing
    // house answers "Upload Successful!", deletes the file it sent. Its config points it at a stand-in clearing house on
    // 127.0.0.1.
    public class OneTouchTests
    {
        [Fact]
        public void UploadedClaimFileIsDeleted()
        {
            string dir = Path.Combine(Path.GetTempPath(), "onetouch-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            System.IO.File.Copy(Path.Combine(NORMETOAdmin.rootDir, "OneTouchSimpleConsole.exe"), Path.Combine(dir, "OneTouchSimpleConsole.exe"));
            // Binding to port 0 lets the system choose a free port; the socket is stopped at once
            // so the HttpListener below can take that number.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string url = "http://127.0.0.1:" + port + "/secure/OneTouchAPI.asmx/Upload";
            System.IO.File.WriteAllText(Path.Combine(dir, "OneTouchSimpleConsole.exe.config"),
                "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"OneTouchUploadUrl\" value=\"" + url + "\" /></appSettings></configuration>");
            string claim = Path.Combine(dir, "claim.837");
            System.IO.File.WriteAllText(claim, "ISA*00*TEST CLAIM~");

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Serves exactly one request on a worker thread and returns its query string and body
            // joined by a newline, so the asserts can find fields in either part.
            Task<string> received = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                string query = context.Request.Url.Query;
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                byte[] answer = System.Text.Encoding.ASCII.GetBytes("<?xml version=\"1.0\"?><string>Upload Successful!</string>");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
                return query + "\n" + body;
            });
            try
            {
                Process process = Process.Start(new ProcessStartInfo(Path.Combine(dir, "OneTouchSimpleConsole.exe"), "\"" + claim + "\" office1 secret true true") { UseShellExecute = false });
                Assert.True(process.WaitForExit(60000));
                Assert.True(received.Wait(5000));
                Assert.Contains("username=office1", received.Result);
                Assert.Contains("ISA*00*TEST CLAIM~", received.Result);
                // The listener answered with the success text, so the uploader must have deleted
                // the file it sent.
                Assert.False(System.IO.File.Exists(claim));
            }
            finally
            {
                listener.Close();
                Directory.Delete(dir, true);
            }
        }
    }
}
