using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    /// <summary>
    /// The program's log: lines at or below CurrentLevel go, in order, to a dated text file in
    /// LogFolderPath, written by one background thread (ThreadPool) so callers do not wait on
    /// the disk.
    /// </summary>
    public static class Logger
    {
        public static LoggingLevel CurrentLevel = LoggingLevel.INFO;

        private static string logFolderPath;
        public static string LogFolderPath
        {
            get
            {
                if (logFolderPath == null)
                    logFolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                return logFolderPath;
            }
            set { logFolderPath = value; }
        }

        public static string LogFilePath
        {
            get { return Path.Combine(LogFolderPath, "log_" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt"); }
        }

        public static readonly LogWriter ThreadPool = new LogWriter();

        /// <summary>
        /// Reads the ini's "debug" value: above 0 logs every level.
        /// </summary>
        public static void LoadIniFile(string inifile)
        {
            try
            {
                if (string.IsNullOrEmpty(inifile) || !File.Exists(inifile)) return;
                foreach (string line in File.ReadAllLines(inifile))
                {
                    string[] pair = line.Split(new char[] { '=' }, 2);
                    if (pair.Length == 2 && pair[0].Trim().Equals("debug", StringComparison.OrdinalIgnoreCase))
                    {
                        int debug;
                        if (int.TryParse(pair[1].Trim(), out debug) && debug > 0) CurrentLevel = LoggingLevel.ALL;
                    }
                }
            }
            catch (Exception) { }
        }

        public static void Write(string message)
        {
            Write(LoggingLevel.INFO, message, false, false);
        }

        public static void Write(string message, bool includeStackTrace)
        {
            Write(LoggingLevel.INFO, message, includeStackTrace, false);
        }

        /// <summary>
        /// showMessageBox also shows the message to the user.
        /// </summary>
        public static void Write(LoggingLevel level, string message, bool includeStackTrace = false, bool showMessageBox = false)
        {
            if (level > CurrentLevel || level == LoggingLevel.OFF) return;

            StringBuilder sb = new StringBuilder();
            sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")).Append(" [").Append(level).Append("] ").Append(message);
            if (includeStackTrace)
                sb.Append(Environment.NewLine).Append(Environment.StackTrace);
            ThreadPool.enqueue(sb.ToString());

            if (showMessageBox) MessageBoxShow(message);
        }

        /// <summary>
        /// The values are appended to the message, separated by commas.
        /// </summary>
        public static void Write(LoggingLevel level, string message, params object[] values)
        {
            StringBuilder sb = new StringBuilder(message);
            if (values != null)
                for (int i = 0; i < values.Length; i++)
                    sb.Append(i > 0 ? ", " : string.Empty).Append(values[i]);
            Write(level, sb.ToString(), false, false);
        }

        public static void WriteError(Exception ex)
        {
            Write(LoggingLevel.ERROR, ExceptionString(ex, true), false, false);
        }

        public static void WriteError(Exception ex, object extraInfo)
        {
            Write(LoggingLevel.ERROR, extraInfo + Environment.NewLine + ExceptionString(ex, true), false, false);
        }

        public static void WriteError(string message)
        {
            Write(LoggingLevel.ERROR, message, false, false);
        }

        /// <summary>
        /// The exception's type and message only.
        /// </summary>
        public static void WriteShortError(Exception ex)
        {
            Write(LoggingLevel.ERROR, ExceptionString(ex, false), false, false);
        }

        /// <summary>
        /// Type and message of the exception and of each inner exception, with their stack traces
        /// when includeStackTrace is set.
        /// </summary>
        public static string ExceptionString(Exception ex, bool includeStackTrace = true)
        {
            if (ex == null) return string.Empty;
            StringBuilder sb = new StringBuilder();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (e != ex) sb.Append(Environment.NewLine).Append("Inner: ");
                sb.Append(e.GetType().FullName).Append(": ").Append(e.Message);
                if (includeStackTrace && !string.IsNullOrEmpty(e.StackTrace))
                    sb.Append(Environment.NewLine).Append(e.StackTrace);
            }
            return sb.ToString();
        }

        public static DialogResult MessageBoxShow(string message)
        {
            return MessageBoxShow(message, string.Empty, MessageBoxButtons.OK);
        }

        public static DialogResult MessageBoxShow(string message, string caption)
        {
            return MessageBoxShow(message, caption, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Logs the message, then shows it; the user's answer is returned.
        /// </summary>
        public static DialogResult MessageBoxShow(string message, string caption, MessageBoxButtons buttons)
        {
            Write(LoggingLevel.INFO, "MessageBox: " + message, false, false);
            return MessageBox.Show(message, caption, buttons);
        }

        public static DialogResult MessageBoxShow(Exception ex)
        {
            WriteError(ex);
            return MessageBox.Show(ex == null ? string.Empty : ex.Message);
        }

        public static DialogResult MessageBoxShow(string message, Exception ex)
        {
            WriteError(ex, message);
            return MessageBox.Show(ex == null ? message : message + Environment.NewLine + ex.Message);
        }

        /// <summary>
        /// The one thread that writes the queued lines to the log file in order.
        /// </summary>
        public class LogWriter
        {
            private readonly object lockObj = new object();
            private readonly Queue<string> queue = new Queue<string>();
            private Thread thread;
            private bool stopped;
            private bool exitHandlersSet;

            public void enqueue(string line)
            {
                lock (lockObj)
                {
                    queue.Enqueue(line);
                    if (thread == null && !stopped)
                    {
                        // Lines still queued are written when the process ends or crashes. The
                        // crash handler is added after the program's own (GlobalExceptionHandling),
                        // so the crash report it logs is written too.
                        if (!exitHandlersSet)
                        {
                            exitHandlersSet = true;
                            AppDomain.CurrentDomain.ProcessExit += (sender, e) => flush();
                            AppDomain.CurrentDomain.UnhandledException += (sender, e) => flush();
                        }
                        thread = new Thread(run);
                        thread.IsBackground = true;
                        thread.Name = "Logger";
                        thread.Start();
                    }
                    Monitor.PulseAll(lockObj);
                }
                if (stopped) flush();
            }

            /// <summary>
            /// Blocks until every line queued so far is in the file.
            /// </summary>
            public void flush()
            {
                writeQueued();
            }

            // Taking the lines and writing them under one lock keeps the file in queue order.
            private void writeQueued()
            {
                lock (writeLock)
                {
                    List<string> lines = new List<string>();
                    lock (lockObj)
                    {
                        while (queue.Count > 0) lines.Add(queue.Dequeue());
                    }
                    writeLines(lines);
                }
            }

            /// <summary>
            /// force false writes the lines still queued before the thread ends; force true drops
            /// them. Later lines are written straight away by the caller.
            /// </summary>
            public void stop(bool force)
            {
                Thread t;
                lock (lockObj)
                {
                    stopped = true;
                    if (force) queue.Clear();
                    t = thread;
                    Monitor.PulseAll(lockObj);
                }
                if (t != null && t != Thread.CurrentThread) t.Join(5000);
                flush();
            }

            private void run()
            {
                while (true)
                {
                    lock (lockObj)
                    {
                        while (queue.Count == 0 && !stopped) Monitor.Wait(lockObj);
                        if (queue.Count == 0 && stopped) { thread = null; return; }
                    }
                    writeQueued();
                }
            }

            private readonly object writeLock = new object();

            private void writeLines(List<string> lines)
            {
                if (lines.Count == 0) return;
                lock (writeLock)
                {
                    try
                    {
                        Directory.CreateDirectory(LogFolderPath);
                        File.AppendAllText(LogFilePath, string.Join(Environment.NewLine, lines) + Environment.NewLine);
                    }
                    catch (Exception) { }
                }
            }
        }
    }
}
