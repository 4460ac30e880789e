/*
 * Runs the cloud client end to end against an in-process HTTP listener that answers each API path
 * with canned JSON and one image, then checks what the client sent and what it wrote to disk. The
 * client logs in, takes a gateway token, lists the users and creates the exam for the chosen user.
 * It then fetches the last exam's image paths and downloads each image to a local file. The
 * listener's request log is inspected after the calls, so the assertions rest on the exact
 * targets, bodies and headers the client used.
 */
using System;
using System.IO;
using System.Linq;
using normeto.opti.remidio;
using File = System.IO.File;
using Xunit;

namespace Crystal.Tests
{
    // 058 Remidio fundus-camera cloud: the records page's "Send To Remidio" button (recPage_cleverConverstion ->
    // RemidioForm) sends the patient as a new exam for the ordering user found among the service's users, then
    // fetches the pictures of the patient's last exam. The service's address, which the client normally looks up
    // at the vendor's fixed domain service and keeps in Remidio.url, is a listener on 127.0.0.1.
    public class RemidioTests
    {
        [Fact]
        public void PatientIsSentAndTheLastExamPicturesFetched()
        {
            // Declared before the handler so the lambda can read host.Url when a request arrives,
            // which only happens after the assignment below.
            LocalHttpHost host = null;
            string picture = "\xFF\xD8 fundus OD";
            host = new LocalHttpHost(r =>
            {
                string path = r.Target;
                if (path == "/api/user/loginUser") return LocalHttpHost.Reply(200, "application/json", "{\"status\":{\"statusCode\":\"OK\"},\"data\":\"login-1\"}");
                if (path == "/api/gateway/getAuthToken") return LocalHttpHost.Reply(200, "application/json", "{\"status\":{\"statusCode\":\"OK\"},\"data\":\"gw-1\"}");
                if (path == "/api/gateway/getUsers") return LocalHttpHost.Reply(200, "application/json",
                    "{\"status\":{\"statusCode\":\"OK\"},\"data\":[{\"userId\":11,\"email\":\"tech@clinic.test\",\"firstName\":\"Tom\",\"lastName\":\"Reyes\"},{\"userId\":12,\"email\":\"dr@clinic.test\",\"firstName\":\"Nora\",\"lastName\":\"Diaz\"}]}");
                if (path == "/api/gateway/createPatientExam") return LocalHttpHost.Reply(200, "application/json", "{\"status\":{\"statusCode\":\"OK\"},\"data\":{}}");
                if (path == "/api/gateway/getPatientWithLastExam/5/1042") return LocalHttpHost.Reply(200, "application/json",
                    "{\"status\":{\"statusCode\":\"OK\"},\"data\":{\"images\":{\"fopImages\":{\"STANDARD\":[{\"id\":1,\"path\":\"" + host.Url + "img/od.jpg\"},{\"id\":2,\"path\":null}]}}}}");
                // Each char of the string is at most 0xFF, so casting it to byte gives the same
                // bytes that are compared with the file at the end.
                if (path == "/img/od.jpg") return Tuple.Create(200, "image/jpeg", picture.Select(c => (byte)c).ToArray());
                return LocalHttpHost.Reply(404, "application/json", "{}");
            });
            string[] files = null;
            using (host)
            {
                try
                {
                    // As RemidioForm makes them: user name and password from the button's settings.
                    Remidio remidio = new Remidio() { username = "office@clinic.test", password = "pw" };
                    // host.Url ends with a slash, as the image path built above shows, so it is
                    // trimmed before the client appends its own paths.
                    remidio.url = host.Url.TrimEnd('/');
                    Remidio.Patient patient = new Remidio.Patient()
                    {
                        firstName = "Omar", lastName = "Haddad", mrn = "1042", gender = "MALE", id = 1042,
                        dateOfBirth = Remidio.GetUnixTimeStampMillis(new DateTime(1980, 3, 1, 0, 0, 0, DateTimeKind.Utc))
                    };

                    Remidio.CreatingUser user = remidio.getUsers().Single(u => u.email == "dr@clinic.test");
                    Assert.True(remidio.createPatient(patient, user, new Remidio.OrderingProvider() { firstName = user.firstName, lastName = user.lastName, email = user.email }));
                    files = remidio.getImages(5, "1042");

                    var exam = Newtonsoft.Json.Linq.JObject.Parse(host.Requests.Single(r => r.Target == "/api/gateway/createPatientExam").Body);
                    // 12 is the userId of the user picked from getUsers by email, not the first
                    // user listed.
                    Assert.Equal(12L, (long)exam["creatingUserId"]);
                    Assert.Equal("1042", (string)exam["examCustomId"]);
                    Assert.Equal("Haddad", (string)exam["patient"]["lastName"]);
                    Assert.Equal(1, host.Requests.Count(r => r.Target == "/api/user/loginUser"));
                    // The data value returned by getAuthToken is the token that every other
                    // gateway call must carry in this header.
                    Assert.All(host.Requests.Where(r => r.Target.StartsWith("/api/gateway/") && r.Target != "/api/gateway/getAuthToken"),
                        r => Assert.Equal("gw-1", r.Headers["clientAuthToken"]));
                    Assert.Equal(picture.Select(c => (byte)c).ToArray(), File.ReadAllBytes(files.Single()));
                }
                finally
                {
                    // Fetched images are real files on disk and are removed even when an assertion
                    // above fails.
                    if (files != null) foreach (string f in files) if (File.Exists(f)) File.Delete(f);
                }
            }
        }
    }
}
