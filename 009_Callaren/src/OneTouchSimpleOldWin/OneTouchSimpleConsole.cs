/*
 * Uploads one file named on the command line to a web service, with credentials and a claim flag
 * in the query string. Success is judged by text in the reply: the file may then be deleted and a
 * browser opened; otherwise a message is shown and the reply is logged beside the exe.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace OneTouchSimpleOldWin {
	public class OneTouchSimpleConsole {

		public static void Main(string[] args) {

			string logFileName = "log.txt";
			string file = args[0];
			string username = args[1];
			string password = args[2];
			// args[3] and args[4] must exist; TryParse writes false when the text is not a bool.
			bool isClaim = true;
			if (bool.TryParse(args[3], out isClaim)) {
			}

			bool deleteUploadedFiles = false;
			if (bool.TryParse(args[4], out deleteUploadedFiles)) {
			}

			string browserPath = null;
			string browserArguments = null;

			// The open command is read as a quoted exe path: "C:\b\web.exe" -x splits on quotes
			// into "", the path and " -x", so foo[1] is the path.
			if (args.Length >= 6) {
				string regCommand = "htmlfile\\shell\\open\\command";
				Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(regCommand, false);
				if (rKey != null) {
					string[] foo = ((string)rKey.GetValue(null, null)).Split('"');
					if (foo.Length > 1 && System.IO.File.Exists(foo[1])) {
						browserPath = foo[1];
						browserArguments = args[5];
					}
				}
			}

			// A missing file ends the program with no message or log.
			if (System.IO.File.Exists(file)) {
				string exePath = Application.ExecutablePath;
				string exeFolderPath = System.IO.Path.GetDirectoryName(exePath);
				WebClientExtended client = new WebClientExtended(-1);
				client.QueryString.Add("username", username);
				client.QueryString.Add("password", password);
				client.QueryString.Add("isClaim", isClaim.ToString());
				System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);

				try {
					// The exe's config may point the upload at another address (OneTouchUploadUrl).
					string uploadUrl = System.Configuration.ConfigurationManager.AppSettings["OneTouchUploadUrl"] ?? "https://onetouch.apexedi.com/secure/OneTouchAPI.asmx/Upload";
					// Exceptions from the delete or browser start below also reach this catch and
					// are reported as upload errors.
					byte[] responseArray = client.UploadFile(uploadUrl, fileInfo.FullName);

					string xmlResponse = System.Text.Encoding.ASCII.GetString(responseArray);

					// The reply is decoded as ASCII, and success means only that this phrase
					// appears in it.
					bool containsSuccess = xmlResponse.Contains("Upload Successful!");
					if (containsSuccess) {
						if (deleteUploadedFiles) {
							fileInfo.Delete();
						}
						if (browserPath != null && browserArguments != null) {
							Process.Start(browserPath, browserArguments);
						}
					}
					else {
						MessageBox.Show("There was an error sending one or more files");

						System.IO.StreamWriter sw = new System.IO.StreamWriter(exeFolderPath + "\\" + logFileName, true);
						sw.WriteLine(DateTime.Now.ToString() + "\tResponse information = " + xmlResponse);
						sw.Close();
					}
				}
				catch (Exception ex) {
					string message = "There was an error uploading: " + fileInfo.Name + " The server returned this error: " + ex.Message;

					MessageBox.Show(message);

					System.IO.StreamWriter sw = new System.IO.StreamWriter(exeFolderPath + "\\" + logFileName, true);
					sw.WriteLine(DateTime.Now.ToString() + "\t" + message);
					sw.Close();
				}
			}
		}
	}

	public class WebClientExtended : WebClient {
		private int _timeOut = -1;

		/// <summary>
		/// The value goes straight to HttpWebRequest.Timeout, which counts milliseconds; -1
		/// disables the timeout.
		/// </summary>
		public WebClientExtended(int timeOutInSeconds) {
			_timeOut = timeOutInSeconds;
		}

		protected override WebRequest GetWebRequest(Uri address) {
			WebRequest request = base.GetWebRequest(address);
			HttpWebRequest httpRequest = request as HttpWebRequest;
			if (httpRequest != null) {
				httpRequest.Timeout = _timeOut;
			}
			return request;
		}
	}
}
