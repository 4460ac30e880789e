/*
 * Writes text lines into a WPF RichTextBox, either at once or in batches. With dontInvoke set,
 * PrintString prints immediately. Otherwise it queues the line in a ControlTagWrapper, and the
 * wrapper's 500 ms timer drains that queue and prints each batch through the main-thread
 * dispatcher. Both print overloads count lines and wipe the whole document once the count reaches
 * maxLineCount.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Controls;
using normeto.opti.utilities;
using VelteRix;
using System.Windows.Documents;

namespace ElteVel.WPF_
{
	public static class NORMETORtb_Timed
	{
		#region Public static methods

		public static void PrintString( RichTextBox rtb, ControlTagWrapper ctrlTagWrap, Color textColor, string eventText )
		{
			PrintString( rtb, ctrlTagWrap, textColor, eventText, false );
		}

		public static void PrintString( RichTextBox rtb, ControlTagWrapper ctrlTagWrap,
			Color textColor, string eventText, bool dontInvoke )
		{
			// Every exception is swallowed here, including one from a null ctrlTagWrap on the
			// queued path.
			try
			{
				if ( rtb == null || String.IsNullOrEmpty( eventText ) )
					return;

				// The direct path touches rtb on the calling thread, so that caller must already
				// own the control.
				if ( !dontInvoke )
				{
					ctrlTagWrap.addLine( eventText, textColor );
				}
				else
				{
					print( rtb, ctrlTagWrap, eventText, textColor );
				}
			}
			catch ( Exception )
			{ }
		}

		/// <summary>
		/// Batch print, where lineCount is the number of lines in text. The document is cleared
		/// before appending, so a new batch always stays visible. With max 100, count 98 and a
		/// 5-line batch, the batch is appended and the count becomes 103. The next batch then
		/// clears the document first.
		/// </summary>
		public static void print( ControlTagWrapper ctrlTagWrap, String text, int lineCount )
		{
			// Null text also arrives here when a timer tick found the queue empty.
			if ( ctrlTagWrap.rtb == null || String.IsNullOrEmpty( text ) )
				return;

			if ( ctrlTagWrap.printedLineCount >= ctrlTagWrap.maxLineCount )
			{
				var characterRange = new TextRange( ctrlTagWrap.rtb.Document.ContentStart, ctrlTagWrap.rtb.Document.ContentEnd );
				characterRange.Text = String.Empty;
				ctrlTagWrap.printedLineCount = 0;
			}

			ctrlTagWrap.rtb.AppendText( text );
			ctrlTagWrap.printedLineCount += lineCount;
			ctrlTagWrap.rtb.ScrollToEnd();
		}

		/// <summary>
		/// Unlike the batch overload, this one clears after appending. With max 3, the third line
		/// is appended, the count hits 3, and the document, including that line, is erased.
		/// </summary>
		public static void print( RichTextBox rtb, ControlTagWrapper ctrlTagWrap,
			String text, Color textColor )
		{
			if ( rtb == null || String.IsNullOrEmpty( text ) )
				return;

			rtb.AppendText( text + Environment.NewLine );
			ctrlTagWrap.printedLineCount++;

			if ( ctrlTagWrap.printedLineCount >= ctrlTagWrap.maxLineCount )
			{
				var characterRange = new TextRange( rtb.Document.ContentStart, rtb.Document.ContentEnd );
				characterRange.Text = String.Empty;
				ctrlTagWrap.printedLineCount = 0;
			}

			rtb.ScrollToEnd();
		}
		#endregion

		public class Line
		{
			#region Public variables

			public string text;
			public Color textColor;

			#endregion

			#region Constructors

			public Line( string text, Color textColor )
			{
				this.text = text;
				this.textColor = textColor;
			}
			#endregion

			#region Public static methods

			/// <summary>
			/// Every line's text gets a trailing newline, so ["a","b"] gives "a", newline, "b",
			/// newline.
			/// </summary>
			public static String generateStrFromList( List<Line> list )
			{
				if ( !ValneVo.NotNullOrEmpty( list ) )
					return null;

				var strBuilder = new StringBuilder();
				foreach ( Line line in list )
					strBuilder.Append( line.text ).Append( Environment.NewLine );

				return strBuilder.ToString();
			}
			#endregion
		}
		/**
		 * ControlTagWrapper structure is to be associated with a WPF RichTextBox object.
		 * This structure provides a place to store text info for when the main thread
		 * can receive an Action object.
		 */
		public class ControlTagWrapper : IDisposable
		{
			#region Public readonly fields

			/// <summary>
			/// Guards lazy timer creation so concurrent addLine calls start only one timer.
			/// </summary>
			public readonly Object lockObj = new Object();

			#endregion

			#region Public variables

			public RichTextBox rtb;
			public Int64 maxLineCount;
			public Queue_ThreadSafe<Line> lineQueue;
			/// <summary>
			/// Lines written since the last clear.
			/// </summary>
			public Int64 printedLineCount;
			public System.Timers.Timer printTimer;

			#endregion

			#region Constructors

			public ControlTagWrapper()
			{
				lineQueue = new Queue_ThreadSafe<Line>();
			}

			public ControlTagWrapper( RichTextBox rtb, Int64 maxLineCount ) : this()
			{
				this.rtb = rtb;
				this.maxLineCount = maxLineCount;
			}
			#endregion

			#region Implementation of IDisposable

			/// <summary>
			/// Each step is wrapped so that a timer never created by addLine does not abort
			/// disposal.
			/// </summary>
			public void Dispose()
			{
				try
				{
					printTimer.Elapsed -= printTimer_elapsed;
				}
				catch ( Exception ) { }
				try { printTimer.Stop(); }
				catch ( Exception ) { }
				BasicUtilities.Dispose( printTimer );
			}
			#endregion

			#region Public methods

			public void addLine( String text, Color textColor )
			{
				if ( String.IsNullOrEmpty( text ) )
					return;

				lineQueue.Enqueue( new Line( text, textColor ) );
				lock ( lockObj )
				{
					// Once created, the timer keeps firing every 500 ms until Dispose, even when
					// nothing is queued.
					if ( printTimer == null )
					{
						printTimer = new System.Timers.Timer( 500 );
						printTimer.Elapsed += printTimer_elapsed;
						printTimer.Start();
					}
				}
			}

			/// <summary>
			/// Runs on a timer thread. The string is built there, and only the print is marshalled
			/// to the UI thread.
			/// </summary>
			public void printTimer_elapsed( Object sender, System.Timers.ElapsedEventArgs e )
			{
				List<Line> lineList = lineQueue.DequeueAll();
				string text = Line.generateStrFromList( lineList );

				UIHelper.UIThreadInvoke_WPF( UIHelper.MainThreadDispatcher, () =>
				{
					print( this, text, ValneVo.getCount( lineList ) );
				} );
			}
			#endregion
		}
	}
}
