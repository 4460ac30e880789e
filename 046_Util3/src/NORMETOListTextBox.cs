/*
 * A TextBox that offers per-line pick lists: pressing F9, or clicking a small F9 button placed
 * over its right edge while it has focus, opens a context menu built from the row of f9s matching
 * the caret's line, and the chosen text replaces the box's contents. A "Select Multiple F9s" item
 * turns the same menu into a checklist whose checked entries are joined into the text. Return,
 * PageDown and PageUp are also handled for navigation and scrolling of the parent TabPage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
namespace Util3
{
	/// <summary>
	/// Stores list of data into a textbox for context menu and using F9 key
	/// </summary>
	public class NORMETOListTextBox : System.Windows.Forms.TextBox
	{
		private bool show_old;
		/// <summary>
		/// Jagged array indexed first by text line number, then by menu entry; null or empty hides
		/// the F9 button.
		/// </summary>
		public object[][] f9s;
		private ContextMenu cm;
		private Button f9Butt;
		public int status ;
		private bool initialized = false;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="cm_data">data into context menu</param>
		public NORMETOListTextBox(bool show_new, int width, int height, Control parent,
			object[][] cm_data, BorderStyle bs)
		{
			// The F9 button is created per instance here, before focus handling can position it.
			initializeStatic();
			cm = new ContextMenu();
			this.ContextMenu = cm;
			this.BorderStyle = bs;
			
			show_old = !show_new;
			
			this.Width = width;
			// Heights above 23 switch the box to multiline, so that each line can select its own
			// row of f9s.
			if (height > 23)
			{
				this.Multiline = true;
				this.Height = height;
			}

			f9s = cm_data;

			this.KeyDown += new KeyEventHandler(field_kp);
		}


		protected void initializeStatic()
		{
			if(!initialized)
			{
				f9Butt = new Button();
				f9Butt.Text = "F9";
				f9Butt.BackColor = System.Drawing.Color.Navy;
				f9Butt.ForeColor = System.Drawing.Color.White ;
				f9Butt.Size = new Size(20,24);
				f9Butt.Click += new EventHandler(f9click);
				f9Butt.Font = new Font("Arial",5F);
			}
			initialized = true ;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);

			// The button overlaps the box's rightmost 20 pixels, in parent coordinates; Tag lets
			// the shared static click handler find this box.
			f9Butt.Location = new Point( this.Location.X +this.Width -20, this.Location.Y);
			f9Butt.Tag = this ;
			f9Butt.Visible = f9s != null && f9s.Length != 0;
			
			// Requires the parent to be a TabPage, or the cast throws.
			TabPage pg  = (TabPage) this.Parent;
			pg.Controls.Add(f9Butt);
			f9Butt.BringToFront();
		}


		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
		}


		protected static void f9click(Object sender, EventArgs e)
		{
			Button b = (Button) sender ;
			((Control) b.Tag).Focus();
			// Refocuses the box and then synthesizes F9, so the click goes through field_kp and
			// showMenu like a real keypress.
			SendKeys.Send("{F9}");
			SendKeys.Flush();
		}


		protected void field_kp(object sender, KeyEventArgs e)
		{
			NORMETOListTextBox tbf = (NORMETOListTextBox) sender;
			Keys key = e.KeyCode;
			
			if( key.Equals(Keys.F9))
			{
				showMenu(tbf);
			}
			else if( key.Equals(Keys.Return))
			{
				// Return is consumed and replaced by Tab, moving focus to the next control.
				e.Handled = true;
				SendKeys.Send("{TAB}");
				SendKeys.Flush();
			}
			else if( key.Equals(Keys.Next))
			{
				try
				{
					TabPage pg  = (TabPage) tbf.Parent;
					if (pg.AutoScroll)
					{
						// AutoScrollPosition reads back negative offsets, so negating gives the
						// current scroll y; adding the page height scrolls down one page.
						int newy = - pg.AutoScrollPosition.Y + pg.Height; 
						pg.AutoScrollPosition = new Point(0,newy);
					}
				}
				catch (Exception)
				{
				}
			}
			else if( key.Equals(Keys.Prior))
			{
				try
				{
					TabPage pg  = (TabPage) tbf.Parent;
					if (pg.AutoScroll)
					{
						int newy = - pg.AutoScrollPosition.Y - pg.Height; 
						// Clamps at the top, e.g. scroll y 100 with height 300 gives -200, then 0.
						if( newy < 0 ) newy = 0;
						pg.AutoScrollPosition = new Point(0,newy);
					}
				}
				catch (Exception)
				{
				}
			}
		}


		[System.Runtime.InteropServices.DllImport("user32", EntryPoint="SendMessageA")]  
		public static extern int SendMessage (int hwnd, int wMsg, int wParam, 
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.AsAny)] 
			Object lParam);
		private const int _LINEFROMCHAR = 201;


		protected void showMenu(NORMETOListTextBox tb)
		{
			// Any caret line with no matching row, as when it is at or beyond f9s.Length, yields
			// an empty menu and nothing is shown.
			int num = getNumLine(tb);
			
			cm.MenuItems.Clear();
			MenuItem mi;
			Point pt ;


			if(tb.f9s != null && num < tb.f9s.Length )
			{
				for(int i = 0 ; i < tb.f9s[num].Length ; i++)
				{
					mi = new MenuItem(tb.f9s[num][i].ToString() , new EventHandler(setMI));
					// Non-string entries keep the original object in Tag; only ToString text is
					// displayed.
					if( !(tb.f9s[num][i] is String ) )
					{
						mi.Tag = tb.f9s[num][i] ;
					}
					cm.MenuItems.Add(mi);
				}
			}
				
				
			if(cm.MenuItems.Count == 0)
				return;

			// Long lists get the multi-select item at the top as well as at the bottom, so it is
			// reachable without scrolling.
			if(cm.MenuItems.Count > 9)
			{				
				cm.MenuItems.Add(0 , new MenuItem( "Select Multiple F9s", new EventHandler(addMulti)));
				cm.MenuItems.Add(1 , new MenuItem( "-" ));
			}
			cm.MenuItems.Add(new MenuItem( "-" ));
			cm.MenuItems.Add(new MenuItem( "Select Multiple F9s", new EventHandler(addMulti)));
			
			pt = findScreenPos(tb);
			// Moves the mouse pointer near the box before opening the menu under it.
			Cursor.Position = new Point(pt.X +30 , pt.Y +80);
			cm.Show(tb , new Point(0,20));
		}


		private static int getNumLine(NORMETOListTextBox tb)
		{
			// With wParam -1 the edit control returns the line index holding the start of the
			// current selection.
			return SendMessage(tb.Handle.ToInt32(), _LINEFROMCHAR, -1, null);
		}


		/// <summary>
		/// Sums Location up the parent chain; the top-level control's Location is in screen
		/// coordinates.
		/// </summary>
		public static Point findScreenPos(Control c )
		{
			Control par = c.Parent ;
			Point p = c.Location ;
			if (par == null )
				return p;

			Point p2 = findScreenPos (par);
			return new Point (p.X + p2.X , p.Y + p2.Y);
		}



		private static void addMulti(object sender, EventArgs e)
		{			
			MenuItem m = (MenuItem) sender;
			ContextMenu cm2 = (ContextMenu) m.Parent;
			
			EventHandler event2 = new EventHandler(addMulti2EH);
			EventHandler evenchec = new EventHandler(checkEH);
			// Excludes the trailing separator and multi-select item; e.g. with a top pair and 5
			// data items Count is 9, num is 7, so items 2 to 6 are converted.
			int num = cm2.MenuItems.Count-2;

			int i0 = 0;
			if(cm2.MenuItems.Count> 2 &&
				cm2.MenuItems[0].Text.Equals(normeto.libs.MedComp.selectmultipleStr))
			{
				i0 = 2 ;
				
				MenuItem mi = cm2.MenuItems[0];
				mi.Text = MedComp.sendF9sToFieldStr ;
				mi.Click -= new EventHandler(addMulti);
				mi.Click += event2;
			}

			for(int i = i0 ; i < num ; i++)
			{
				MenuItem mi  = cm2.MenuItems[i];
				cm2.MenuItems.Remove(mi);
				// Replacements keep only the text and toggle checks; any Tag is not carried over.
				MenuItem minew = new MenuItem(mi.Text , evenchec);
				cm2.MenuItems.Add(i , minew);
			}
			m = cm2.MenuItems[cm2.MenuItems.Count-1];
			m.Text = MedComp.sendF9sToFieldStr ;
			m.Click -= new EventHandler(addMulti);
			m.Click += event2;

			Point pt = findScreenPos(cm2.SourceControl);
			Cursor.Position = new Point(pt.X +30 , pt.Y +80);
			cm2.Show(cm2.SourceControl , new Point(0,20));
		}

		private static void addMulti2EH(object sender, EventArgs e)
		{
			MenuItem m = (MenuItem) sender;
			ContextMenu cm = (ContextMenu) m.Parent ;
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int i = 0 ; i < cm.MenuItems.Count ; i++)
				if( cm.MenuItems[i].Checked )
					sb.Append(cm.MenuItems[i].Text+", ");
			
			// Drops the trailing ", "; with nothing checked the box becomes empty.
			if( sb.Length > 2 )
				sb.Length = sb.Length-2 ;

			cm.SourceControl.Text = sb.ToString();
		}

		private static void checkEH(object sender, EventArgs e)
		{
			MenuItem m = (MenuItem) sender;
			m.Checked = ! m.Checked ;
			
			ContextMenu cm = (ContextMenu) m.Parent ;
			// Reopens the menu after each toggle so several entries can be checked in one session.
			cm.Show(cm.SourceControl , new Point(0,20));
		}

		
		private static void setMI(object sender, EventArgs e)
		{
			MenuItem m = (MenuItem) sender;
			ContextMenu cmp = (ContextMenu) m.Parent ;
			cmp.SourceControl.Text = m.Text;
		}


		public short setStatus(int _status)
		{
			status = _status;
			// Any non-empty text forces white and NONE, whatever status was passed; unknown status
			// values leave the colour unchanged.
			if( ! this.Text.Equals(""))
			{
				this.BackColor = System.Drawing.Color.White ;
				return RecForProc.NONE ;
			}
			
			switch(status)
			{
				case RecForProc.NONE:
					this.BackColor = System.Drawing.Color.White ;
					return RecForProc.NONE ;
				case RecForProc.SUGGESTED:
					this.BackColor = RecForProc.suggestedColor ;
					return RecForProc.SUGGESTED ;
				case RecForProc.REQUIRED:
					this.BackColor = RecForProc.requiredColor ;
					return RecForProc.REQUIRED ;
			}
			return RecForProc.NONE ;
		}
	}
}
