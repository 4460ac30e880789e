/*
 * Builds a multi-line text report of an exception and its chain of inner exceptions. printMessage
 * writes the outer exception's type and message, its stack trace split into tab-indented lines, a
 * frame-by-frame listing with module, type, method and IL offset, and any StackTrace stored under
 * "CallingStackTrace" in the exception's Data. It then hands the same StringBuilder to
 * printMessage2, which appends each inner exception in turn with a plainer layout. addData
 * attaches string entries to an exception's Data, but only the "CallingStackTrace" entry is ever
 * read back into the report.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace VelteRix
{
    public class NORMETO_System_Exception
    {
        public static string printMessage(Exception ex, bool includeQueryData = false)
        {
            // A null exception yields an empty string rather than a report.
            if (ex == null) return string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.Append("\r\n");
            sb.Append(ex.GetType().ToString() + ":");
            sb.Append("\r\n");
            sb.Append("\t");

            // An exception with an empty message gets only "No message" after its type, and its
            // stack traces and inner exceptions are then left out entirely.
            if (!string.IsNullOrEmpty(ex.Message))
            {
                sb.Append(ex.Message);

                if (!string.IsNullOrEmpty(ex.StackTrace))
                {
                    sb.Append("\r\n");
                    sb.Append("\r\n");
                    sb.Append("StackTrace:");
                    sb.Append("\r\n");
                    // Splitting on the three-space indent and on line breaks leaves one entry per
                    // frame, e.g. "   at A.B()\r\n   at C.D()" gives ["at A.B()", "at C.D()"], and
                    // each is then written after a single tab.
                    List<string> strList = NORMETOString.Split(ex.StackTrace, new string[] { "\r\n   ", "   ", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (ValneVo.NotNullOrEmpty(strList))
                    {
                        for (int i = 0; i < strList.Count; i++)
                        {
                            sb.Append("\t");
                            sb.Append(strList[i]);
                            sb.Append("\r\n");
                        }
                    }
                    sb.Append("\r\n");
                    sb.Append("StackTrace (Detailed):");
                    sb.Append("\r\n");
                    // If reading any frame throws, the detailed listing stops at that frame, but
                    // the lines already appended are kept.
                    try
                    {
                        StackTrace st = new StackTrace(ex);
                        foreach (StackFrame frame in st.GetFrames())
                        {
                            // ToString("x") writes the IL offset in lowercase hex, so an offset of
                            // 26 appears as "0x1a".
                            sb.Append("\tat " + frame.GetMethod().Module.Name + "." + frame.GetMethod().ReflectedType.Name + "." + frame.GetMethod().Name + "  (IL offset: 0x" + frame.GetILOffset().ToString("x") + ")\r\n");
                        }
                    }
                    catch (Exception) { }

                    try
                    {
                        // Only a value under "CallingStackTrace" that really is a StackTrace is
                        // printed; any other value under that key, or any other Data entry, is
                        // skipped.
                        if (ex.Data != null && ex.Data.Count > 0)
                        {
                            if (ex.Data.Contains("CallingStackTrace") && ex.Data["CallingStackTrace"] != null && ex.Data["CallingStackTrace"] is StackTrace)
                            {
                                StackTrace callingStackTrace = (StackTrace)ex.Data["CallingStackTrace"];

                                sb.Append("\r\n");
                                sb.Append("\r\n");
                                sb.Append("CallingStackTrace:");
                                sb.Append("\r\n");
                                strList = NORMETOString.Split(callingStackTrace.ToString(), new string[] { "\r\n   ", "   ", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                                if (ValneVo.NotNullOrEmpty(strList))
                                {
                                    for (int i = 0; i < strList.Count; i++)
                                    {
                                        sb.Append("\t");
                                        sb.Append(strList[i]);
                                        sb.Append("\r\n");
                                    }
                                }
                                sb.Append("\r\n");
                                sb.Append("CallingStackTrace (Detailed):");
                                sb.Append("\r\n");
                                try
                                {
                                    foreach (StackFrame frame in callingStackTrace.GetFrames())
                                    {
                                        sb.Append("\tat " + frame.GetMethod().Module.Name + "." + frame.GetMethod().ReflectedType.Name + "." + frame.GetMethod().Name + "  (IL offset: 0x" + frame.GetILOffset().ToString("x") + ")\r\n");
                                    }
                                }
                                catch (Exception) { }
                            }
                        }
                    }
                    catch (Exception) { }
                }

                // Inner exceptions are reached only after an outer exception that has a message,
                // and the chain then continues recursively through printMessage2.
                printMessage2(sb, ex.InnerException, includeQueryData);
            }
            else sb.Append("No message");

            return sb.ToString();
        }

        /// <summary>
        /// Appends one inner exception and then recurses into that exception's InnerException, so a
        /// chain A→B→C adds B and then C. The recursion stops at the first exception that is null
        /// or has an empty message. Here the stack traces are appended whole after a tab rather
        /// than split into lines, and the detailed frame lines end with "\n" only.
        /// </summary>
        private static void printMessage2(StringBuilder sb, Exception ex, bool includeQueryData)
        {
            if (sb == null || ex == null || string.IsNullOrEmpty(ex.Message)) return;

            sb.Append(Environment.NewLine);
            sb.Append("InnerException(\"").Append(ex.GetType().ToString()).Append("):");
            sb.Append(Environment.NewLine);
            sb.Append("\t");
            sb.Append(ex.Message);

            if (!string.IsNullOrEmpty(ex.StackTrace))
            {
                sb.Append(Environment.NewLine);
                sb.Append("StackTrace:");
                sb.Append(Environment.NewLine);
                sb.Append("\t");
                sb.Append(ex.StackTrace);
                sb.Append(Environment.NewLine);
                sb.Append("StackTrace (Detailed):");
                sb.Append(Environment.NewLine);
                sb.Append("\t");
                try
                {
                    StackTrace st = new StackTrace(ex);
                    foreach (StackFrame frame in st.GetFrames())
                    {
                        sb.Append("at " + frame.GetMethod().Module.Name + "." + frame.GetMethod().ReflectedType.Name + "." + frame.GetMethod().Name + "  (IL offset: 0x" + frame.GetILOffset().ToString("x") + ")\n");
                    }
                }
                catch (Exception) { }


                try
                {
                    if (ex.Data != null && ex.Data.Count > 0)
                    {
                        if (ex.Data.Contains("CallingStackTrace") && ex.Data["CallingStackTrace"] != null && ex.Data["CallingStackTrace"] is StackTrace)
                        {
                            StackTrace callingStackTrace = (StackTrace)ex.Data["CallingStackTrace"];
                            sb.Append(Environment.NewLine);
                            sb.Append("CallingStackTrace:");
                            sb.Append(Environment.NewLine);
                            sb.Append("\t");
                            // Append(object) writes callingStackTrace.ToString() as a single
                            // unsplit block.
                            sb.Append(callingStackTrace);
                            sb.Append(Environment.NewLine);
                            sb.Append("CallingStackTrace (Detailed):");
                            sb.Append(Environment.NewLine);
                            sb.Append("\t");
                            try
                            {
                                foreach (StackFrame frame in callingStackTrace.GetFrames())
                                {
                                    sb.Append("at " + frame.GetMethod().Module.Name + "." + frame.GetMethod().ReflectedType.Name + "." + frame.GetMethod().Name + "  (IL offset: 0x" + frame.GetILOffset().ToString("x") + ")\n");
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                }
                catch (Exception) { }
            }

            printMessage2(sb, ex.InnerException, includeQueryData);
        }

        /// <summary>
        /// Adds one string entry to the exception's Data. An empty key or value, or a null
        /// exception, is ignored. If Add throws, for instance because the key is already present,
        /// the exception is swallowed and the earlier value stays.
        /// </summary>
        public static void addData(string key, string value, Exception ex)
        {
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value) || ex == null || ex.Data == null) return;

            try
            {
                ex.Data.Add(key, value);
            }
            catch (Exception) { }
        }
    }
}
