/*
 * Builds and sends HTTP requests to a JSON service and returns the reply body as a string. A
 * caller goes through sendWebData or sendWebData2, which builds the request with its matching
 * builder and then reads the whole response stream. Both builders set the same Accept, app,
 * language, bearer-token, content-type and Referer headers. sendRequest2 also adds two fixed
 * headers, and only sendRequest writes a body for PUT. For GET the postdata string becomes the
 * query string; for a body method it is written as ASCII before the response is requested.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace normeto.opti.eyecarrot {
	public partial class EyeCarrot {
		// POST method. pass in post data. token is used as header.
		private static string sendWebData(string url, string method, string postdata, string token, string contentType="application/json") {
			Console.WriteLine(url);
			// Building the request also writes any body, so errors raised there happen outside the
			// try and reach the caller as exceptions.
			HttpWebRequest webrequest = sendRequest(url, method, postdata, token, contentType);
			// From here on, any failure is returned as the exception's message in place of a body,
			// and callers then try to parse that text as JSON. This includes an HTTP error status,
			// which GetResponse raises as a WebException.
			try {
				HttpWebResponse resp = (HttpWebResponse)webrequest.GetResponse();
				StreamReader sr = new StreamReader(resp.GetResponseStream());
				string results = sr.ReadToEnd();
				sr.Close();
				return results;
			} catch (Exception ex) {
			    return ex.Message.ToString();
            }
		}
		/// <summary>
		/// Same flow as sendWebData, but the request is built by sendRequest2, so it carries the
		/// two extra fixed headers and a PUT is sent as a GET.
		/// </summary>
		public static string sendWebData2(string url, string method, string postdata, string token, string contentType="application/json") {
			Console.WriteLine(url);
			HttpWebRequest webrequest = sendRequest2(url, method, postdata, token, contentType);
			try {
				HttpWebResponse resp = (HttpWebResponse)webrequest.GetResponse();
				StreamReader sr = new StreamReader(resp.GetResponseStream());
				string results = sr.ReadToEnd();
				sr.Close();
				return results;
			} catch (Exception ex) {
                return ex.Message.ToString();
            }
		}
		private static HttpWebRequest sendRequest2(string url, string method, string postdata, string token, string contentType="application/json"){
			// Example: a url ending in api/patient with postdata timestamp=0 becomes
			// api/patient?timestamp=0; the data is appended as given, without URL encoding.
			if (method=="GET" && !String.IsNullOrEmpty(postdata)) url = url + "?" + postdata;
			HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(url);
			webrequest.Accept = "application/json";
			webrequest.Headers.Add("X-App", "your-app-id");
			webrequest.Headers.Add(HttpRequestHeader.AcceptLanguage, "en");
			// A null token still yields the header value "Bearer ", because string concatenation
			// treats null as empty.
			webrequest.Headers.Add("Authorization", "Bearer " + token);
			webrequest.Headers.Add("ec-test-id", "0");
			webrequest.Headers.Add("X-App-EC-TZ-Offset", "0");
			webrequest.ContentType = contentType;
			// Set before the body is written: a header set after the request has started is not sent.
			webrequest.Referer = "http://www.practice-vendor.example/";
			// Only POST gets a body here; any other method, including PUT, falls to the else
			// branch and is sent as GET.
			if (method == "POST") {
				webrequest.Method = "POST";
				byte[] bytes = null;
				if (postdata != null) {
					// ASCII encoding gives one byte per character, and characters outside ASCII
					// become '?', so ContentLength equals postdata.Length; a 7-character JSON text
					// sends 7 bytes.
					bytes = System.Text.Encoding.ASCII.GetBytes(postdata);
					webrequest.ContentLength = bytes.Length;
					// ContentLength must be set before GetRequestStream; the body is fully written
					// and the stream closed here, before the caller asks for the response.
					Stream reqstream = webrequest.GetRequestStream();
					reqstream.Write(bytes, 0, bytes.Length);
					reqstream.Close();
				} else webrequest.ContentLength = 0;
				webrequest.AllowAutoRedirect = true;
			} else {
				webrequest.AllowAutoRedirect = true;
				webrequest.Method = "GET";
			}
			webrequest.AllowAutoRedirect = true;
			Console.Write(webrequest);
			return webrequest;
		}
		/// <summary>
		/// Sends the request.
		/// </summary>
		/// <returns>The request.</returns>
		/// <param name="url">URL.</param>
		/// <param name="method">Method.</param>
		/// <param name="postdata">Postdata.</param>
		/// <param name="token">Token.</param>
		/// <param name="contentType">Content type.</param>
		private static HttpWebRequest sendRequest(string url, string method, string postdata, string token, string contentType="application/json"){
			if (method=="GET" && !String.IsNullOrEmpty(postdata)) url = url + "?" + postdata;
			HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(url);
			webrequest.Accept = "application/json";
			webrequest.Headers.Add("X-App", "your-app-id");
			webrequest.Headers.Add(HttpRequestHeader.AcceptLanguage, "en");
			webrequest.Headers.Add("Authorization", "Bearer " + token);
			webrequest.ContentType = contentType;
			// Set before the body is written: a header set after the request has started is not sent.
			webrequest.Referer = "http://www.practice-vendor.example/";
			// POST and PUT both carry a body and keep their own method name; anything else is sent
			// as GET.
			if (method == "POST" || method == "PUT") {
				webrequest.Method = method;
				byte[] bytes = null;
				if (postdata != null) {
					bytes = System.Text.Encoding.ASCII.GetBytes(postdata);
					webrequest.ContentLength = bytes.Length;
					Stream reqstream = webrequest.GetRequestStream();
					reqstream.Write(bytes, 0, bytes.Length);
					reqstream.Close();
				} else webrequest.ContentLength = 0;
				webrequest.AllowAutoRedirect = true;
			} else {
				webrequest.AllowAutoRedirect = true;
				webrequest.Method = "GET";
			}
			webrequest.AllowAutoRedirect = true;
			return webrequest;
		}
	}
}
