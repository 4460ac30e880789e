/*
 * Parses command-line flags, loads brivador.dll by reflection, and turns one command into a call
 * on the BrivaDor.RALNEDORInterface type, printing the result for a calling process. Main makes
 * two passes over args. The first sets logging, output-file and verbose options, handles help and
 * the self-test, and checks the passcode through the library. The second runs the first command it
 * meets, and only if the passcode passed. Results go through output to the console and, with -o,
 * to an appended file, while log sends diagnostics to the console under -v and to a timestamped
 * file under -l. Every Environment.Exit call passes 0, so callers must read the printed text
 * rather than the exit code.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TestBrivaDor
{
	/// <summary>
	/// Command-line bridge to brivador.dll. Every library call is matched by method name and
	/// argument list through reflection, so a renamed method or a changed parameter list fails only
	/// at run time, inside the catch at the end of Main.
	/// </summary>
	static class TestProgram
	{
        /// <summary>
        /// Path given after -o; while it is null or empty, output writes to the console only.
        /// Output lines are appended, which is why the file is deleted when -o is parsed.
        /// </summary>
        private static string outfile;
        /// <summary>
        /// Shown only by the -? help.
        /// </summary>
        private static string version = "1.5";

        /// <summary>
        /// Null means no file logging. It is set by -l and reset to null after the first failed
        /// write, so later log calls stop trying the file.
        /// </summary>
        private static string logFile;
        /// <summary>
        /// Set by -v; it gates only the console copy of log messages, not output.
        /// </summary>
        private static bool verbose = false;
        /// <summary>
        /// Flags take effect in the order the first pass meets them, so a -v or -l placed after
        /// -passcode or -t misses the messages logged by those steps.
        /// </summary>
        private static void log(string data)
        {
            if ( verbose )
            {
                Console.WriteLine(data);
            }
            // A failed append prints one notice and clears logFile, so logging never aborts a
            // command.
            try
            {
                if (logFile != null)
                    File.AppendAllText(logFile, data + "\r\n");
            }
            catch (Exception)
            {
                Console.WriteLine("unable to access log " + logFile);
                logFile = null;
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
		public static void Main( string[] args )
		{
            if (args != null)
            {
                try
                {
                    // Set only in the first pass. A rejected passcode exits before the second
                    // pass, and with no -passcode at all the second pass runs nothing and the
                    // process ends without output.
                    bool passcodeValidated = false;

                    // The first pass examines every token, including values meant for commands, so
                    // a note or name equal to a flag such as "-t" is acted on as that flag here.
                    for (int i = 0; i < args.Length; i++)
                    {
                        if (args[i]=="-v")
                        {
                            verbose = true;
                        }
                        else if (args[i] == "-l")
                        {
                            // The name joins the executable's folder, "/brivador", the local time
                            // as month_day_year_hour_minute_ followed by seconds with hundredths
                            // attached directly ("ssff"), and ".txt". Each run therefore gets its
                            // own file unless two start within the same hundredth of a second.
                            logFile = Path.GetDirectoryName(Application.ExecutablePath)
                                       + "/brivador"
                                       + DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ssff")
                                       + ".txt";
                        }
                        else if ( args[i]=="-o")
                        {
                            // Consumes the next token as the path. When -o is the last token, the
                            // index error is caught here and the run continues without an output
                            // file.
                            try
                            {
                                outfile = args[++i];
                                // outfile is assigned before this call, so it stays set even if
                                // the delete fails. File.Delete does not throw for a file that
                                // does not exist.
                                File.Delete(outfile);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine( "Error with OutFile " + ex.Message );
                            }
                        }
                        else if (args[i] == "-t")
                        {
                            // The self-test ignores all later arguments, including -v and -l,
                            // because this return ends the first pass.
                            test();
                            return;
                        }
                        else if (args[i] == "-?")
                        {
                            Console.WriteLine( "GarteLix Integration EXE" );
                            Console.WriteLine( "version " + version );
                            Console.WriteLine( "-l [log]");
                            Console.WriteLine( "-o <filename> [outfile]" );
                            Console.WriteLine( "-t [test]" );
                            Console.WriteLine("-v [verbose]");
                            Console.WriteLine( "-? [help]" );
                            Console.WriteLine( "All Other functions require a passcode");
                            Console.WriteLine( "-passcode <passcode>" );
                            Console.WriteLine("-cancelappt <*apptid> <*acctid> <name> <cancelDate>");
                            Console.WriteLine("-changeframestatus <*acctid> <*fpid> <status>");
                            Console.WriteLine("-changecontstatus <*acctid> <*fpid> <status>");
                            Console.WriteLine("-confirmappt <*apptid> <*acctid> <name> <confirmedDate>");
                            Console.WriteLine("-createappt <*acctid> <*empid> <*locid> <*duration> <@datetime> <!confirmed> <!leftmessage> <notes> <*type>");
                            Console.WriteLine("-createpat <title> <first> <middle_initial> <last> <suffix> <nickname> <address1> <address2> <city> <state> <zip> <&birthday> <email> <alerts> <homeph> <workph> <cellph> <otherph> <sex> <*locid>");
                            Console.WriteLine("-getappttypes");
                            Console.WriteLine("-leftmessageappt <*apptid> <*acctid> <name> <leftMessageDate>");
                            Console.WriteLine("-writenote <*acctid> <text>");
                            Console.WriteLine( "-writemu <*acctid>" );
                            Console.WriteLine("");
                            Console.WriteLine(" Date format MM/DD/YYYY");
                            Console.WriteLine(" Boolean format 0 for false, 1 for true");
                            Console.WriteLine(" DateTime Format MM/DD/YYYY HH:MM [hour in 24]");
                            Console.WriteLine(" * = integer, nothing = string, ! = Boolean, @ = DateTime, & = Date");
                            Console.WriteLine("Example:");
                            Console.WriteLine("BrivaDor.exe -v -passcode 1234567 -createappt 10000 1 1 45 \"06/24/2016 14:30\" 1 0 \"From OnlineScheduling Website\" 3" );
                            Console.WriteLine("BrivaDor.exe -o test.txt  -passcode blah12345 -getappttypes");
                        }
                        else if ( args[i]=="-passcode")
                        {
                            // Consumes the following token as the passcode and has the library
                            // check it. The check loads the DLL, so an unloadable library counts
                            // as a rejected passcode.
                            if ( validatePasscode( args[++i] ))
                            {
                                passcodeValidated = true;
                            }
                            else
                            {
                                // Ends the process silently, without reaching the second pass or
                                // printing anything through output.
                                Environment.Exit( 0 );
                            }
                        }
                    }

                    // Every handler ends with Environment.Exit, so only the first command token
                    // found runs even if several are given. Tokens a handler consumed are skipped
                    // by advancing i.
                    for (int i = 0; i < args.Length; i++)
                    {
                        if ( passcodeValidated )
                        {
                            if ( args[i]=="-createappt")
                            {
                                log( "create appt" );
                                // getInt, getDateTime and getBool throw on a bad value, which
                                // lands in the outer catch. A missing token raises
                                // IndexOutOfRangeException, which lands there too.
                                int acctid = getInt( args[++i], "acctid" );
                                int empid = getInt( args[++i], "empid" );
                                int locid = getInt( args[++i], "locid" );
                                int duration = getInt( args[++i], "duration" );
                                DateTime datetime = getDateTime( args[++i], "DateTime" );
                                bool confirmed = getBool( args[++i], "confirmed" );
                                bool leftmessage = getBool( args[++i], "leftmessage" );
                                string notes = args[++i];
                                int type = 0;
                                // The type is optional, and any token after notes is parsed as the
                                // type. With the command at index k, notes sits at k+8, so the
                                // type is read only when args.Length is at least k+10. A trailing
                                // flag such as "-v" in that position fails getInt with "Bad
                                // Parameter".
                                if ( args.Length > i + 1 )
                                    type = getInt( args[++i], "type" );

                                object ralnedorInt = getRALNEDORIntObject();

                                // Invoke with a null target works only for a static method, so
                                // createScheduleWithType must be static. Each boxed argument must
                                // suit its parameter type, or Invoke throws ArgumentException.
                                Object retValue = ralnedorInt.GetType().GetMethod("createScheduleWithType").Invoke(null, 
                                                                            new Object[]{ acctid,
                                                                                          empid,
                                                                                          locid,
                                                                                          duration,
                                                                                          datetime,
                                                                                          confirmed,
                                                                                          leftmessage,
                                                                                          notes,
                                                                                          type } );

                                log("Appt Created: " + retValue.ToString() + " on " + datetime.ToString() + " with Employee " + empid.ToString());

                                int acctId = 0;
                                // int.TryParse leaves 0 when the returned text is not an integer,
                                // so a non-numeric result prints as 0.
                                int.TryParse( retValue.ToString(), out acctId );

                                output( acctId.ToString() );
                                Environment.Exit( 0 );

                            }
                            else if ( args[i]=="-confirmappt")
                            {
                                log("confirm appt");
                                // At least two tokens must follow the command. With the command at
                                // index i, apptid and acctid sit at i+1 and i+2, so a length of
                                // i+2 or less only logs and then exits with no output.
                                if (args.Length <= i + 2)
                                    log("Not enough arguments");
                                else
                                {
                                    int apptId = getInt(args[++i], "apptid");
                                    int acctId = getInt(args[++i], "acctid");
                                    string name = "";
                                    // Name and date are optional and default to empty strings;
                                    // each is taken only while another token remains.
                                    if ( args.Length > i + 1 )
                                        name = args[++i];
                                    string confirmedDate = "";
                                    if ( args.Length > i + 1 )
                                        confirmedDate = args[++i];

                                    object ralnedorInt = getRALNEDORIntObject();
                                    Object retValue = ralnedorInt.GetType().GetMethod("confirmAppointment").Invoke(null,
                                                                                new Object[] { apptId,
                                                                                          acctId,
                                                                                          name,
                                                                                          confirmedDate});
                                    bool confirmed = false;
                                    // bool.TryParse accepts only "True" or "False" in any letter
                                    // case, with surrounding spaces allowed. A library result of
                                    // "1" is therefore read as false and prints 0.
                                    bool.TryParse(retValue.ToString(), out confirmed);
                                    log("Appointment confirmation is " + confirmed.ToString());

                                    if ( confirmed )
                                        output("1");
                                    else
                                        output("0");
                                }
                                // The process exits here whether or not enough arguments were
                                // given.
                                Environment.Exit(0);
                            }
                            else if (args[i] == "-leftmessageappt")
                            {
                                log("leftmessage appointment");
                                // Same two-token minimum as -confirmappt.
                                if (args.Length <= i + 2)
                                    log("Not enough arguments");
                                else
                                {
                                    int apptId = getInt(args[++i], "apptid");
                                    int acctId = getInt(args[++i], "acctid");
                                    string name = "";
                                    if (args.Length > i + 1)
                                        name = args[++i];
                                    string leftMessageDate = "";
                                    if (args.Length > i + 1)
                                        leftMessageDate = args[++i];

                                    object ralnedorInt = getRALNEDORIntObject();
                                    Object retValue = ralnedorInt.GetType().GetMethod("leftMessageAppointment").Invoke(null,
                                                                                new Object[] { apptId,
                                                                                          acctId,
                                                                                          name,
                                                                                          leftMessageDate});
                                    bool messageLeft = false;
                                    bool.TryParse(retValue.ToString(), out messageLeft);
                                    log("Appointment left message is " + messageLeft.ToString());

                                    if (messageLeft)
                                        output("1");
                                    else
                                        output("0");
                                }
                                Environment.Exit(0);
                            }
                            else if (args[i] == "-cancelappt")
                            {
                                log("cancel appt");
                                // All four values are required here. A missing one throws
                                // IndexOutOfRangeException into the outer catch, which prints the
                                // error instead of 0.
                                int apptId = getInt(args[++i], "apptid");
                                int acctId = getInt(args[++i], "acctid");
                                string name = args[++i];
                                string confirmedDate = args[++i];

                                object ralnedorInt = getRALNEDORIntObject();
                                Object retValue = ralnedorInt.GetType().GetMethod("cancelAppointment").Invoke(null,
                                                                            new Object[] { apptId,
                                                                                          acctId,
                                                                                          name,
                                                                                          confirmedDate});
                                bool confirmed = false;
                                bool.TryParse(retValue.ToString(), out confirmed);
                                log("Appointment confirmation is " + confirmed.ToString());

                                if ( confirmed )
                                    output("1");
                                else
                                    output("0");

                                Environment.Exit(0);
                            }
                            else if ( args[i]=="-changeframestatus" )
                            {
                                log("Change Frame Status");
                                int acctid = getInt(args[++i], "acctid");
                                int fpid = getInt(args[++i], "fpid");
                                // The status is passed as raw text, with no parsing or checking.
                                string status = args[++i];

                                object ralnedorInt = getRALNEDORIntObject();
                                Object retValue = ralnedorInt.GetType().GetMethod("changeStatusFrameOrder").Invoke(null,
                                                                            new Object[] { acctid,
                                                                                          fpid,
                                                                                          status});
                                bool result = false;
                                bool.TryParse(retValue.ToString(), out result);
                                log("Frame Status is " + result.ToString());

                                if ( result )
                                    output("1");
                                else
                                    output("0");

                                Environment.Exit(0);
                            }
                            else if (args[i] == "-changecontstatus")
                            {
                                log("Change Frame Status");
                                int acctid = getInt(args[++i], "acctid");
                                int fpid = getInt(args[++i], "fpid");
                                string status = args[++i];

                                object ralnedorInt = getRALNEDORIntObject();
                                Object retValue = ralnedorInt.GetType().GetMethod("changeStatusContOrder").Invoke(null,
                                                                            new Object[] { acctid,
                                                                                          fpid,
                                                                                          status});
                                bool result = false;
                                bool.TryParse(retValue.ToString(), out result);
                                log("Contact Status is " + result.ToString());

                                if (result)
                                    output("1");
                                else
                                    output("0");

                                Environment.Exit(0);
                            }
                            else if ( args[i]=="-writemu")
                            {
                                log("Write Meaningful USe");
                                // Only the account id is read; the Boolean result is printed as 1
                                // or 0, like the other status commands.
                                int acctid = getInt( args[++i], "acctid");
                                object ralnedorInt = getRALNEDORIntObject();

                                Object retValue = ralnedorInt.GetType().GetMethod("writeMeaningfulUseMeasure").Invoke(null,
                                                                                new Object[] { acctid});
                                bool result = false;
                                bool.TryParse(retValue.ToString(), out result);
                                log("Write Meaningful use acctid=" + acctid.ToString() + " " + result.ToString() );

                                if ( result )
                                    output("1");
                                else
                                    output("0");

                                Environment.Exit( 0 );
                            }
                            else if ( args[i]=="-createpat" )
                            {
                                log("create patient ");
                                string title=args[++i];
                                string firstName=args[++i];
                                // getChar demands exactly one character, so an empty middle
                                // initial must be passed as a quoted single space rather than "".
                                char middleInitial=getChar( args[++i], "Middle Initial" );
                                string lastName=args[++i];
                                string suffix=args[++i];
                                string nickName=args[++i];
                                string address1=args[++i];
                                string address2=args[++i];
                                string city=args[++i];
                                string state=args[++i];
                                string zip=args[++i];
                                // getDate yields a DateTime; stored in DateTime?, it is boxed back
                                // as a plain DateTime when passed to Invoke.
                                DateTime? birthday=getDate( args[++i], "birthday" );
                                string email=args[++i];
                                string alerts=args[++i];
                                string homePhone=args[++i];
                                string workPhone=args[++i];
                                string cellPhone=args[++i];
                                string otherPhone=args[++i];
                                // The sex field must also be exactly one character.
                                Char sex=getChar(args[++i], "Sex");
                                // The twenty values are read in the fixed order shown by the -?
                                // help, and none is optional, so a short list throws into the
                                // outer catch.
                                int locationID=getInt(args[++i], "LocID");

                                object ralnedorInt = getRALNEDORIntObject();
                                object retValue = ralnedorInt.GetType().GetMethod("createPatient").Invoke(null,
                                                                                new object[] { title,
                                                                                               firstName,
                                                                                               middleInitial,
                                                                                               lastName,
                                                                                               suffix,
                                                                                               nickName,
                                                                                               address1,
                                                                                               address2,
                                                                                               city,
                                                                                               state,
                                                                                               zip,
                                                                                               birthday,
                                                                                               email,
                                                                                               alerts,
                                                                                               homePhone,
                                                                                               workPhone,
                                                                                               cellPhone,
                                                                                               otherPhone,
                                                                                               sex,
                                                                                               locationID });
                                int acctId = 0;
                                int.TryParse( retValue.ToString(), out acctId );
                                log("Created Patient=" + acctId.ToString());

                                // Zero, negative and non-numeric results (the last parsed as 0)
                                // all print as "0".
                                if ( acctId > 0 )
                                    output(acctId.ToString());
                                else
                                    output( "0" );

                                Environment.Exit( 0 );
                            }
                            else if ( args[i]=="-getappttypes" )
                            {
                                object ralnedorInt = getRALNEDORIntObject();
                                // An empty argument array matches a method that takes no
                                // parameters.
                                object retValue = ralnedorInt.GetType().GetMethod("getApptTypes").Invoke( null, new object[]{ });

                                // The cast throws InvalidCastException unless the library returns
                                // a string[]. Each type name is printed on its own line, and this
                                // command writes nothing to the log.
                                string[] types = (string[])retValue;
                                for (int j = 0; j < types.Length; j++) output(types[j]);

                                Environment.Exit(0);
                            }
                            else if (args[i] == "-writenote")
                            {
                                log("Write Communication Note");
                                int acctid = getInt(args[++i], "acctid");
                                // The note text is passed unchanged; the library's Boolean result
                                // is printed as 1 or 0.
                                string note = args[++i];

                                object ralnedorInt = getRALNEDORIntObject();

                                Object retValue = ralnedorInt.GetType().GetMethod("createCommunicationNote").Invoke(null,
                                                                                new Object[] { acctid,
                                                                                               note });
                                bool result = false;
                                bool.TryParse(retValue.ToString(), out result);
                                log("Write Communication Note acctid=" + acctid.ToString() + " " + note + " " + result.ToString());

                                if (result)
                                    output("1");
                                else
                                    output("0");

                                Environment.Exit(0);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // ex.ToString includes the type, message and stack trace. Exceptions thrown
                    // inside the library arrive wrapped in TargetInvocationException, with the
                    // original as the inner exception. After a parser failure, the caller sees the
                    // "Bad Parameter" line followed by this one, and both also go to the -o file.
                    output("Error: " + ex);
                    Environment.Exit( 0 );
                }
            }
            // Reached when no command ran, for example with no -passcode, with no command token,
            // or after -? alone.
            Environment.Exit(0);
        }

        /// <summary>
        /// Always writes to the console, regardless of -v. A failure while appending to outfile is
        /// not caught here and propagates to the caller.
        /// </summary>
        private static void output(string text)
        {
            Console.WriteLine(text);
            if (!string.IsNullOrEmpty(outfile))
                File.AppendAllText(outfile, text + "\r\n");
        }

        /// <summary>
        /// Only the exact strings "1" and "0" are accepted. Values such as "true" or " 1" print a
        /// "Bad Parameter" line naming the field from p_2, then throw.
        /// </summary>
        private static bool getBool(string p, string p_2)
        {
            if (string.Equals("1", p))
                return true;
            if (string.Equals("0", p))
                return false;
            output("Bad Parameter: " + p_2 + " " + p);
            throw new Exception("Bad Field");
        }

        /// <summary>
        /// A string of length one returns its only character, so "M" gives 'M' while "MM" or an
        /// empty string fails.
        /// </summary>
        private static char getChar(string p, string p_2)
        {
            if (p.Length == 1)
                return p[0];
            output("Bad Parameter: " + p_2 + " " + p);
            throw new Exception("Bad Field");
        }

        /// <summary>
        /// An exact format with a null provider uses the current culture, whose date and time
        /// separators stand in for "/" and ":". Month, day and minute need two digits, while the
        /// hour may have one, so "9:05" parses but "9:5" does not.
        /// </summary>
        private static DateTime getDateTime(string p, string p_2)
        {
            DateTime result;
            if (DateTime.TryParseExact(p, "MM/dd/yyyy H:mm", null, System.Globalization.DateTimeStyles.None, out result))
                return result;
            output("Bad Parameter: " + p_2 + " " + p);
            throw new Exception("Bad Field");
        }

        /// <summary>
        /// Same rules as getDateTime without a time part, so a value that carries a time fails.
        /// </summary>
        private static DateTime getDate(string p, string p_2)
        {
            DateTime result;
            if (DateTime.TryParseExact(p, "MM/dd/yyyy", null, System.Globalization.DateTimeStyles.None, out result))
                return result;
            output("Bad Parameter: " + p_2 + " " + p);
            throw new Exception("Bad Field");
        }

        /// <summary>
        /// int.TryParse accepts a leading sign and surrounding whitespace but no decimals or group
        /// separators, and values outside the Int32 range fail just as text does.
        /// </summary>
        private static int getInt(string p, string p_2)
        {
            int result = 0;
            if (int.TryParse(p, out result))
                return result;
            output("Bad Parameter: " + p_2 + " " + p);
            throw new Exception("Bad Field");
        }

        /// <summary>
        /// Returns true only when the library's validatePasscode result reads as Boolean true. Any
        /// exception, from loading the DLL to a missing method, is logged and treated as a rejected
        /// passcode.
        /// </summary>
        private static bool validatePasscode(string passcode)
        {
            try
            {
                object ralnedorInt = getRALNEDORIntObject();
                Object retValue = ralnedorInt.GetType().GetMethod("validatePasscode").Invoke( null, new Object[]{ passcode });
                bool validated = false; ;
                bool.TryParse( retValue.ToString(), out validated );
                log("Passcode is " + validated.ToString());
                return validated;
            }
            catch (Exception ex)
            {
                log("Passcode Invalid Error: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Loads the library from the working directory rather than the executable's folder, so the
        /// process must be started where brivador.dll sits. The object serves only to supply the
        /// type for GetMethod, since every call passes a null target. CreateInstance returns null
        /// for an unknown type name, and the caller's GetType then throws NullReferenceException.
        /// </summary>
        private static object getRALNEDORIntObject()
        {
            string dllPath = Environment.CurrentDirectory + "\\brivador.dll";
            // LoadFile needs an absolute path, which CurrentDirectory provides.
            System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(dllPath);
            object ralnedorInt = assembly.CreateInstance("BrivaDor.RALNEDORInterface");
            log("BrivaDor.RALNEDORInterface Initialized");
            return ralnedorInt;
        }

        /// <summary>
        /// Runs a fixed sequence against the library: refresh logins, create an appointment for
        /// today, confirm it, then cancel it. A failing step logs and returns to Main, which ends
        /// normally. Messages appear only if -v or -l came before -t.
        /// </summary>
        private static void test()
        {

            string dllPath = Environment.CurrentDirectory + "\\brivador.dll";
            object ralnedorInt = null;
            try
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(dllPath);
                log("BrivaDor.dll Found");
                ralnedorInt = assembly.CreateInstance("BrivaDor.RALNEDORInterface");
                log("BrivaDor.RALNEDORInterface Initialized");

            }
            catch (Exception ex)
            {
                log("File Error: " + dllPath + "\r\n" + ex.Message);
                return;
            }

              try
            {
                Object retValue = ralnedorInt.GetType().GetMethod("refresh3rdPartyLogins").Invoke(null, new Object[]{ });
                log("Refreshed Logins: " + retValue.ToString() );

            }
            catch (Exception ex)
            {
                log("File Error: " + dllPath + "\r\n" + ex.Message);
                return;
            }

             int acctid = 0;
            try
            {
                log("Creating Appointment");
                // Sample values in createSchedule's parameter order: account 0, employee 1,
                // location 1, 30 minutes, today at midnight, confirmed true, left message false,
                // and the note text.
                Object retValue = ralnedorInt.GetType().GetMethod("createSchedule").Invoke(null, 
                                                                            new Object[]{0, 
                                                                                          1, 
                                                                                          1, 
                                                                                          30, 
                                                                                          DateTime.Today, 
                                                                                          true, 
                                                                                          false, 
                                                                                          "TEST GarteLix" } );

                log("Appt Created: " + retValue.ToString() + " on " + DateTime.Today.ToString() + " with Employee 1");
                // The returned value is parsed into acctid. confirmAppointment then receives it in
                // its first slot, the apptid position in the -? help, with 0 as the account id.
                int.TryParse( retValue.ToString(), out acctid );

            }
            catch (Exception ex)
            {
                log("Error: Missing Files? " + ex);
                return;
            }

            try
            {
                log("Confirm Appointment");

                Object retValue = ralnedorInt.GetType().GetMethod("confirmAppointment").Invoke(null,
                                                                            new Object[] { acctid,
                                                                                          0,
                                                                                          "TEST GarteLix",
                                                                                          DateTime.Today.ToShortDateString()});

                log("Appt Confirmed: " + retValue.ToString());
                // acctid is overwritten with the parsed confirmation result, or with 0 when that
                // text is not an integer, and cancelAppointment receives this value.
                int.TryParse(retValue.ToString(), out acctid);
            }
            catch (Exception ex)
            {
                log("Error: Missing Files? " + ex);
                return;
            }

            try
            {
                log("Cancelling Appointment");
                // The cancel result is discarded; only an exception counts as failure.
                ralnedorInt.GetType().GetMethod("cancelAppointment").Invoke(null,
                                                                            new Object[] { acctid,
                                                                                          0,
                                                                                          "TEST GarteLix",
                                                                                          DateTime.Today.ToShortDateString()});
            }
            catch (Exception ex)
            {
                log("Error: Cancelling Appointments " + ex);
                return;
            }

            log("Finished");
            // Reached only when every step succeeded.
            Environment.Exit(0);

        }
	}
}
