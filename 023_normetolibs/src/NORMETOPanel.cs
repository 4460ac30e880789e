/*
 * A panel with double-buffered painting whose ScrollLock switch changes what ScrollToControl
 * returns when a child takes focus.
 */
using System.Windows.Forms;
using System.Drawing;

namespace normeto.libs
{
	public class NORMETOPanel:Panel
	{
		private bool scrollLock = false;

		public NORMETOPanel() : base()
        {
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

		[System.ComponentModel.DefaultValue(false)]
		public bool ScrollLock
		{
			get { return scrollLock; }
			set { scrollLock = value; }
		}

		protected override Point ScrollToControl(Control activeControl)
		{
			
			// When locked, the child's own location is returned instead of the base's computed
			// scroll position.
			if (scrollLock)
			{
				return new Point(activeControl.Location.X, activeControl.Location.Y);
			}
			else
			{
				return base.ScrollToControl(activeControl);
			}
		}
	}
}
