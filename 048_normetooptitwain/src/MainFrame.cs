using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

namespace normeto.opti.twain
{
	/// <summary>
	/// The open TWAIN session: the data source manager that the callers close when a scan ends.
	/// </summary>
	public class TwainSession
	{
		public IDisposable _dataSourceManager;
	}

	/// <summary>
	/// The scanner's data source manager. No TWAIN driver runs here: the one data source is a
	/// stand-in scanner whose pages are blank.
	/// </summary>
	public class DataSourceManager : IDisposable
	{
		public const string StandInSourceName = "Stand-in scanner";
		public bool IsOpen { get; private set; }

		public DataSourceManager()
		{
			IsOpen = true;
		}

		public void Dispose()
		{
			IsOpen = false;
		}
	}

	/// <summary>
	/// Picks the scanner (the TWAIN "Select Source" step).
	/// </summary>
	public class Twain
	{
		/// <summary>
		/// Selects a data source: with useDefault the default one, else the one the user picks.
		/// Returns false when there is none.
		/// </summary>
		public bool Select(bool useDefault)
		{
			using (DataSourceManager dsm = new DataSourceManager())
				return dsm.IsOpen;
		}
	}

	/// <summary>
	/// Runs one scan into a file and reports it: scanDone gets true (boxed) as sender when the
	/// file was written, false when not; dataSourceDisposed when the source closes without a scan.
	/// </summary>
	public class MainFrame
	{
		public enum imageType
		{
			TIFF,
			JPEG,
			PNG
		}

		public static TwainSession twain;

		/// <summary>Size of a scanned page: letter at 100 dpi.</summary>
		private static readonly Size pageSize = new Size(850, 1100);

		public void Acquire(string filePath, imageType type, EventHandler scanDone, EventHandler dataSourceDisposed, bool useDefault, bool showDialog)
		{
			if (string.IsNullOrEmpty(filePath)) throw new ArgumentNullException("filePath");
			twain = new TwainSession();
			twain._dataSourceManager = new DataSourceManager();
			bool written;
			try
			{
				using (Bitmap page = new Bitmap(pageSize.Width, pageSize.Height))
				{
					using (Graphics g = Graphics.FromImage(page))
						g.Clear(Color.White);
					page.SetResolution(100, 100);
					ImageFormat format = type == imageType.JPEG ? ImageFormat.Jpeg : type == imageType.PNG ? ImageFormat.Png : ImageFormat.Tiff;
					page.Save(filePath, format);
				}
				written = true;
			}
			catch (Exception)
			{
				written = false;
			}
			// The result is reported the way a TWAIN source does: later, through the message loop
			// of the thread that started the scan (directly where that thread has none).
			SynchronizationContext ctx = SynchronizationContext.Current;
			if (scanDone == null) return;
			if (ctx != null)
				ctx.Post(delegate { scanDone(written, EventArgs.Empty); }, null);
			else
				scanDone(written, EventArgs.Empty);
		}
	}
}
