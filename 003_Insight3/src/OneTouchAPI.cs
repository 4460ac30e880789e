using System;
using System.Collections.Specialized;
using System.Net;
using System.Xml;

namespace Insight3
{
	/// <summary>
	/// Client of Apex EDI's OneTouch web service (OneTouchAPI.asmx), called through its HTTP POST binding, as
	/// OneTouchSimpleConsole posts its uploads.
	/// </summary>
	public class OneTouchAPI
	{
		public string Url = "https://onetouch.apexedi.com/secure/OneTouchAPI.asmx";

		/// <summary>
		/// The ERA files not viewed yet, as the service's file list ("&lt;fileList /&gt;" when there are none).
		/// </summary>
		public string GetUnviewedERAMFiles(string username, string password)
		{
			using (WebClient client = new WebClient())
			{
				NameValueCollection values = new NameValueCollection();
				values.Add("username", username);
				values.Add("password", password);
				byte[] response = client.UploadValues(Url + "/GetUnviewedERAMFiles", "POST", values);

				// The service wraps its string result in a <string> element.
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(System.Text.Encoding.UTF8.GetString(response));
				return doc.DocumentElement.InnerText;
			}
		}
	}
}
