/*
 * Appends request and response texts to the file at the given path, each under a "Request @" or
 * "Response @" header with the local time and followed by a blank line; every call opens the file
 * in append mode, creating it if it is missing, and closes it again.
 */
using System;
using System.IO;

namespace NORMETO.VSP
{
	public class logVSPTransaction
	{
		private string _fileName;

		public logVSPTransaction(string path)
		{
			_fileName = path;
		}

		public void saveMessage(string text)
		{
			StreamWriter sw = new StreamWriter(_fileName, true);

			sw.WriteLine("Request @ " + DateTime.Now.ToString());
			sw.Write(text);
			sw.WriteLine("");
			sw.WriteLine("");
			sw.Close();
		}

		public void saveResponse(string text)
		{
			StreamWriter sw = new StreamWriter(_fileName, true);

			sw.WriteLine("Response @ " + DateTime.Now.ToString());
			sw.Write(text);
			sw.WriteLine("");
			sw.WriteLine("");
			sw.Close();
		}
	}
}
