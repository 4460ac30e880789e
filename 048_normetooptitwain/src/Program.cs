using System;
using System.Windows.Forms;

namespace normeto.opti.twain
{
	static class Program
	{
		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// The constructor has already read the arguments and started work before this loop
			// runs.
			Application.Run(new RALNEDORTwain());
		}
	}
}
