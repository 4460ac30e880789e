/*
 * Formats an exception as a multi-line text report: its type, its message, its stack trace split
 * into tab-indented lines, a per-frame detailed trace with module, type, method and IL offset, and
 * any StackTrace object stored under "CallingStackTrace" in Data. printMessage writes the outer
 * exception with CRLF breaks, then passes the same StringBuilder to printMessage2. printMessage2
 * recurses down the InnerException chain, using Environment.NewLine and writing each trace as one
 * block. addData attaches string key/value pairs to an exception's Data.
 */
using System;
using System.Diagnostics;
using System.Text;
using normeto.opti.utilities;

namespace VelteRix {
  public class NORMETO_System_Exception {
    public static string printMessage(Exception ex, bool includeQueryData = false) {
      //nothing to print
      if (ex == null) return string.Empty;

      //start printing
      StringBuilder sb = new StringBuilder();

      //print error message
      sb.Append("\r\n");
      sb.Append(ex.GetType().ToString() + ":");
      sb.Append("\r\n");
      sb.Append("\t");
      // An empty message returns straight after "No message", so the stack traces and inner
      // exceptions are not printed, e.g. "\r\nSystem.Exception:\r\n\tNo message".
      if (string.IsNullOrEmpty(ex.Message)) {
        sb.Append("No message");
        return sb.ToString();
      } else {
        sb.Append(ex.Message);
        // An exception that was created but never thrown has no stack trace, so only its message
        // and its inner exceptions appear.
        if (!string.IsNullOrEmpty(ex.StackTrace)) {
          sb.Append("\r\n");
          sb.Append("\r\n");
          sb.Append("StackTrace:");
          sb.Append("\r\n");
          // Splitting on line breaks and on the three-space indent before each "at" removes the
          // runtime's layout, so each entry can be indented again with a single tab below.
          var lines = NORMETOString.Split(ex.StackTrace, new string[] { "\r\n   ", "   ", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
          if (ValneVo.NotNullOrEmpty(lines)) {
            for (int idx = 0; idx < lines.Count; idx++) {
              sb.Append("\t");
              sb.Append(lines[idx]);
              sb.Append("\r\n");
            }
          }
          sb.Append("\r\n");

          //print detailed stack trace
          sb.Append("StackTrace (Detailed):");
          sb.Append("\r\n");
          // If a frame's method or reflected type is null, the dereference throws here and the
          // remaining frames are dropped, but frames already appended stay in the output.
          try {
            StackTrace st = new StackTrace(ex);
            // The offset is written as lowercase hex, e.g. an IL offset of 26 prints as "0x1a".
            foreach (StackFrame stf in st.GetFrames()) sb.Append("\tat " + stf.GetMethod().Module.Name + "." + stf.GetMethod().ReflectedType.Name + "." + stf.GetMethod().Name + "  (IL offset: 0x" + stf.GetILOffset().ToString("x") + ")\r\n");
          } catch (Exception) { }

          //print calling stack trace
          try {
            if (ex.Data != null && ex.Data.Count > 0) {
              // Only a StackTrace object counts here, so a string stored under this key, as
              // addData would store it, is skipped.
              if (ex.Data.Contains("CallingStackTrace") && ex.Data["CallingStackTrace"] != null && ex.Data["CallingStackTrace"] is StackTrace) {
                var callingStackTrace = (StackTrace)ex.Data["CallingStackTrace"];
                sb.Append("\r\n");
                sb.Append("\r\n");
                sb.Append("CallingStackTrace:");
                sb.Append("\r\n");

                lines = NORMETOString.Split(callingStackTrace.ToString(), new string[] { "\r\n   ", "   ", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (ValneVo.NotNullOrEmpty(lines)) {
                  for (int idx = 0; idx < lines.Count; idx++) {
                    sb.Append("\t");
                    sb.Append(lines[idx]);
                    sb.Append("\r\n");
                  }
                }
                sb.Append("\r\n");


                //print detailed stack trace
                sb.Append("CallingStackTrace (Detailed):");
                sb.Append("\r\n");
                try {
                  foreach(StackFrame stf in callingStackTrace.GetFrames()) sb.Append("\tat " + stf.GetMethod().Module.Name + "." + stf.GetMethod().ReflectedType.Name + "." + stf.GetMethod().Name + "  (IL offset: 0x" + stf.GetILOffset().ToString("x") + ")\r\n");
                } catch (Exception) { }
              }// if (ex.Data.Contains("CallingStackTrace"))
            }// if (ex.Data != null)
          } catch (Exception) { }
        }// if (!string.IsNullOrEmpty(ex.StackTrace))

        // Inner exceptions are appended after all of the outer exception's sections, whether or
        // not the outer exception had a stack trace.
        printMessage2(sb, ex.InnerException, includeQueryData);

        return sb.ToString();
      }// else
    }// printMessage()

    /// <summary>
    /// The recursion stops at the first inner exception that is null or has an empty message, so
    /// exceptions nested below that one are not printed.
    /// </summary>
    private static void printMessage2(StringBuilder sb, Exception ex, bool includeQueryData) {
      //nothing to print
      if (sb == null || ex == null || string.IsNullOrEmpty(ex.Message)) return;

      //print error message
      sb.Append(Environment.NewLine);
      sb.Append("InnerException(\"").Append(ex.GetType().ToString()).Append("):");
      sb.Append(Environment.NewLine);
      sb.Append("\t");
      sb.Append(ex.Message);
      if (!string.IsNullOrEmpty(ex.StackTrace)) {
        sb.Append(Environment.NewLine);
        sb.Append("StackTrace:");
        sb.Append(Environment.NewLine);
        sb.Append("\t");
        // Here the runtime's stack trace text is appended unsplit, with its original line breaks
        // and indents, after a single tab.
        sb.Append(ex.StackTrace);
        sb.Append(Environment.NewLine);


        //print detailed stack trace
        sb.Append("StackTrace (Detailed):");
        sb.Append(Environment.NewLine);
        sb.Append("\t");
        try {
          StackTrace st = new StackTrace(ex);
          // Detailed frames follow one leading tab and are separated only by "\n", not by the CRLF
          // used in printMessage.
          foreach (StackFrame stf in st.GetFrames()) sb.Append("at " + stf.GetMethod().Module.Name + "." + stf.GetMethod().ReflectedType.Name + "." + stf.GetMethod().Name + "  (IL offset: 0x" + stf.GetILOffset().ToString("x") + ")\n");
        } catch (Exception) { }

        //print calling stack trace
        try {
          if (ex.Data != null && ex.Data.Count > 0) {
            if (ex.Data.Contains("CallingStackTrace") && ex.Data["CallingStackTrace"] != null && ex.Data["CallingStackTrace"] is StackTrace) {
              StackTrace callingStackTrace = (StackTrace)ex.Data["CallingStackTrace"];
              sb.Append(Environment.NewLine);
              sb.Append("CallingStackTrace:");
              sb.Append(Environment.NewLine);
              sb.Append("\t");
              sb.Append(callingStackTrace);
              sb.Append(Environment.NewLine);

              //print detailed stack trace
              sb.Append("CallingStackTrace (Detailed):");
              sb.Append(Environment.NewLine);
              sb.Append("\t");
              try {
                foreach (StackFrame stf in callingStackTrace.GetFrames()) sb.Append("at " + stf.GetMethod().Module.Name + "." + stf.GetMethod().ReflectedType.Name + "." + stf.GetMethod().Name + "  (IL offset: 0x" + stf.GetILOffset().ToString("x") + ")\n");
              } catch (Exception) { }
            }// if (ex.Data.Contains("CallingStackTrace"))
          }// if (ex.Data != null)
        } catch (Exception) { }
      }// if (!string.IsNullOrEmpty(ex.StackTrace))

      //look for inner exception
      printMessage2(sb, ex.InnerException, includeQueryData);
    }// printMessage2()

    /// <summary>
    /// Empty keys, empty values, a null exception or null Data are ignored. Data.Add rejects a key
    /// that is already present, and that exception is swallowed, so the first value stored under a
    /// key is kept.
    /// </summary>
    public static void addData(string key, string value, Exception ex) {
      if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value) || ex == null || ex.Data == null) return;
      try {
        ex.Data.Add(key, value);
      } catch (Exception) { }
    }// addData()
  } // NORMETO_System_Exception
}// namespace
