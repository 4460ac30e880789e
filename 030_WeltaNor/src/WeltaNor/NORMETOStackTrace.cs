/*
 * Builds short text labels naming methods on the current call stack, read from a fresh
 * System.Diagnostics.StackTrace, for use in log and error messages. getStackTrace names frame 1,
 * the direct caller of the method that creates the StackTrace, as "Type.Method". It can add a
 * running call counter in parentheses and append further outer frames up to a requested depth.
 * getTypeAndMethodStr gives the full type name plus method name of frame 1, and NORMETOTask uses
 * it when recording queue item failures. Exceptions while reading frames are swallowed, so callers
 * get a partial, empty or null string instead of an exception.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace VelteRix
{
    public class NORMETOStackTrace
    {
        public static string getStackTrace()
        {
            // A count of -1 keeps the "(n)" suffix out, because only counts of zero or more are
            // appended; the increment afterwards only changes this local.
            int callCount = -1;
            return getStackTrace(ref callCount, null);
        }
        public static string getStackTrace(int? deepness)
        {
            // Starting at 0 makes the label end in "(0)", provided NORMETOInt.isReady accepts the
            // value.
            int callCount = 0;
            return getStackTrace(ref callCount, deepness);
        }
        /// <summary>
        /// Because callCount is passed by ref, a caller can keep one counter across calls: a count
        /// of 0 yields "Type.Method(0)" and leaves 1 for the next call. Returns null only when
        /// nothing at all could be built.
        /// </summary>
        public static string getStackTrace(ref int callCount, int? deepness)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                StackTrace st = new StackTrace();
                // Frame 0 is this method itself, so frame 1 is whatever invoked it.
                MethodBase callingMethodBase = st.GetFrame(1).GetMethod();
                string methodName = callingMethodBase.Name;
                string typeName = callingMethodBase.ReflectedType.Name;
                sb.Append(typeName + "." + methodName);

                if (normeto.opti.utilities.NORMETOInt.isReady(callCount, false))
                    if (callCount >= 0)
                        sb.Append("(").Append(callCount.ToString()).Append(")");
                callCount++;

                if (normeto.opti.utilities.NORMETOInt.isReady(deepness, true))
                {
                    // A depth of 1 or less adds no outer frames; for example, a depth of 3 gives
                    // "A.b from C.d -- E.f".
                    if (deepness.Value > 1)
                    {
                        try
                        {
                            for (int i = 2; i <= deepness.Value; i++)
                            {
                                try
                                {
                                    callingMethodBase = st.GetFrame(i).GetMethod();
                                    methodName = callingMethodBase.Name;
                                    typeName = callingMethodBase.ReflectedType.Name;
                                    if (i == 2)
                                        sb.Append(" from ");
                                    else
                                        sb.Append(" -- ");
                                    sb.Append(typeName + "." + methodName);
                                }
                                catch (Exception)
                                {
                                    // GetFrame returns null past the top of the stack, so the
                                    // following dereference throws and the loop stops with
                                    // whatever frames were gathered.
                                    break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                if (sb.Length > 0)
                    return sb.ToString();
            }
            catch (Exception)
            {
            }

            if (sb.Length > 0)
                return sb.ToString();

            return null;
        }
        /// <summary>
        /// Unlike getStackTrace, a failure here yields an empty string, never null.
        /// </summary>
        public static string getTypeAndMethodStr(bool addColon=true)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                StackTrace st = new StackTrace();
                MethodBase callingMethodBase = st.GetFrame(1).GetMethod();
                string methodName = callingMethodBase.Name;
                string classFullName = callingMethodBase.ReflectedType.FullName;
                sb.Append(classFullName + "." + methodName);
                if (addColon)
                    sb.Append(": ");
            }
            catch (Exception)
            {
            }
            return sb.ToString();
        }
    }
}
