/*
 * Writes each command-line argument on its own line to scanner.ini in the current directory, or to
 * the path on the first line of scanHelper.ini, if that line is non-empty.
 */
using System;
using System.IO;

namespace ScanHelper
{
	class ScanArgsWriter
	{
		[STAThread]
		static void Main(string[] args)
		{
			string fileName = Directory.GetCurrentDirectory()+"\\scanner.ini";
			string fileName2 = Directory.GetCurrentDirectory()+"\\scanHelper.ini";
			if(File.Exists(fileName2))
			{
				StreamReader sr = new StreamReader(fileName2);
				string redirected = sr.ReadLine();
				sr.Close();
				// An empty file makes ReadLine return null, so the default path is kept.
				if(!string.IsNullOrEmpty(redirected))
				{
					fileName = redirected;
				}
			}
			if(File.Exists(fileName))
			{
				File.Delete(fileName);
			}
	
			StreamWriter sw = new StreamWriter(fileName);
			for(int i=0; i<args.Length; i++)
			{
				sw.WriteLine(args[i]);
			}
			sw.Flush();
			sw.Close();
		}
	}
}
