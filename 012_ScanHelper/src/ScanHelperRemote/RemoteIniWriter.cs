/*
 * Writes each command-line argument as a line to a per-user ini file beside the executable,
 * echoing everything to the console, then waits for Enter.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;

namespace ScanHelperRemote
{
	class RemoteIniWriter
	{
		[STAThread]
		static void Main(string[] args)
		{
			String destFile = Path.Combine(AppDomain.
				CurrentDomain.BaseDirectory, "pdf"+WindowsIdentity.
				GetCurrent().Name.Split(new Char[] {'\\'}, StringSplitOptions.
				RemoveEmptyEntries).Last()+".ini");
			Console.WriteLine("path ="+destFile);
			Console.WriteLine("dir="+Environment.CurrentDirectory);
			if(File.Exists(destFile))File.Delete(destFile);
			StreamWriter sw=new StreamWriter(destFile);
			for(int i=0;i<args.Length;i++)
			{
				Console.WriteLine(args[i]);
				sw.WriteLine(args[i]);
			}
			sw.Flush();
			sw.Close();
			Console.ReadLine();
		}
	}
}
