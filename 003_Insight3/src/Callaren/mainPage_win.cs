using System;
using System.Windows.Forms;
using System.Threading;

using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.eyecarrot;

namespace Callaren
{
	public class mainPage_win : System.Windows.Forms.UserControl, normeto.libs.I_AuditLog_Control
	{
		internal System.Windows.Forms.ToolTip toolTip1;
        internal System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer timer2;
		internal System.Windows.Forms.ToolTip toolTip3;
		#region private vars
		#endregion
		#region public vars
		/// <summary>
		/// Held as Object; recPage casts it to MedCompExpando and locks its container's LockObj
		/// before reading the list.
		/// </summary>
		public Object mcExpando;
		public Object msExpando;
		#endregion
	}
}
