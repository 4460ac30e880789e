using System;
using System.Collections.Generic;
using System.Drawing.Printing;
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

		/// <summary>The page the main window shows now; the main window sets it when it switches tabs.</summary>
		public static mainPage_win current;

		public NORMETOAdmin admin;
		/// <summary>The main window's menus; the page adds and removes its own items through it.</summary>
		public MenuHolder mh;
		public Utilities.mwtype pageType;
		/// <summary>True when the page has data that save() writes.</summary>
		public bool savable;
		public bool readOnly;
		public normeto.libs.UISettings uiSettings;
		#endregion

		public mainPage_win()
		{
		}

		public mainPage_win(NORMETOAdmin _admin, MenuHolder _mh)
		{
			admin = _admin;
			mh = _mh;
		}

		#region page actions, overridden by the pages
		public virtual void print()
		{
		}

		public virtual bool save()
		{
			return true;
		}

		public virtual void reload()
		{
		}

		public virtual void set_disabled(bool onOff)
		{
			this.Enabled = !onOff;
		}

		public virtual bool checkReadyToSave()
		{
			return true;
		}

		/// <summary>The page's controls need no correcting before or after an audit-log replay.</summary>
		public virtual void correctControlsPreProc()
		{
		}

		public virtual void correctControlsPostProc()
		{
		}

		protected virtual MenuItem PpsMI { get; set; }
		protected virtual MenuItem PpsOneMI { get; set; }
		protected virtual MenuItem PpsTwoMI { get; set; }
		protected virtual MenuItem PpsFourMI { get; set; }
		#endregion

		/// <summary>
		/// Prints the pages that printPage draws, on the given printer settings, or shows them in a
		/// preview first.
		/// </summary>
		public static void print(PrintPageEventHandler printPage, bool landscape, bool preview, PrinterSettings ps,
			string documentName = null, List<AuditLog_RecordAction.AddWrapper> wrappers = null)
		{
			using (PrintDocument doc = new PrintDocument())
			{
				if (ps != null) doc.PrinterSettings = ps;
				if (documentName != null) doc.DocumentName = documentName;
				doc.DefaultPageSettings.Landscape = landscape;
				doc.PrintPage += printPage;
				if (preview)
				{
					using (PrintPreviewDialog ppd = new PrintPreviewDialog())
					{
						ppd.Document = doc;
						ppd.ShowDialog();
					}
				}
				else doc.Print();
			}
		}
	}
}
