using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using normeto.opti.utilities;
using normeto.opti;

namespace normeto.opti
{
	/**********************************************************************
	* Custom ListView for compatibility with Windows XP
	* 
	* 1. Resolves issue on Windows XP with vertical scrollbar. When scrolling with the scrollbar
	*    there is left scrollbar artifacts that remains on the left.
	* 2. #1 is not an issue on Windows Vista.
	 *********************************************************************/
	public class NORMETOListView : ListView
	{
		const int WM_HSCROLL = 0x0114;
		const int WM_VSCROLL = 0x0115;
		
		/// <summary>
		/// Below major version 6, the list is repainted on every vertical scroll message before
		/// default handling.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (Environment.OSVersion.Version.Major < 6 && m.Msg == WM_VSCROLL )
			{
				base.Refresh();
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Copies only font, location, size, view, column headers and item clones. Colors, handlers
		/// and other settings are not carried over.
		/// </summary>
		public NORMETOListView Clone()
		{
			NORMETOListView nlv = new NORMETOListView();
			nlv.Font = this.Font;
			nlv.Location = this.Location;
			nlv.Width = this.Width;
			nlv.Height = this.Height;
			nlv.View = this.View;
			for (int i = 0; i < this.Columns.Count; i++)
			{
				ColumnHeader ch = new ColumnHeader();
				ch.Text = this.Columns[i].Text;
				ch.TextAlign = this.Columns[i].TextAlign;
				ch.Width = this.Columns[i].Width;
				nlv.Columns.Add(ch);
			}
			for (int i = 0; i < this.Items.Count; i++)
			{
				nlv.Items.Add((ListViewItem)this.Items[i].Clone());
			}
			return nlv;
		}
	}
}
