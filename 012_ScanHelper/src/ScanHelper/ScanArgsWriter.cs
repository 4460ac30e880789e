/*
 * Writes each command-line argument as its own line to a fresh file, by default scanner.ini beside
 * the executable.
 */
using System;
using System.IO;

namespace ScanHelper
{
	public  class ScanArgsWriter
	{
		[STAThread]
		public static void Main(string[] args)
		{
			String destFile = AppDomain.CurrentDomain.
				BaseDirectory + @"\scanner.ini";
			String scanFile = AppDomain.CurrentDomain.
				BaseDirectory + @"\scanHelper.ini";
			// When scanHelper.ini exists, its first line replaces the default destination path.
			if(File.Exists(scanFile))
			{
				StreamReader sr=new StreamReader(scanFile);
				destFile=sr.ReadLine();
				sr.Close();
			}
			if(File.Exists(destFile))File.Delete(destFile);
			StreamWriter sw=new StreamWriter(destFile);
			for(int i=0;i<args.Length;i++)
			{
				sw.WriteLine(args[i]);
			}
			sw.Flush();
			sw.Close();
		}
	}
}
