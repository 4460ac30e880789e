/*
 * Loads brivador.dll from the process's working directory, creates a BrivaDor.RALNEDORInterface
 * object, and calls its createPatient method once by reflection with fixed sample values, printing
 * each stage to the console. The two try blocks separate the failures. A load or construction
 * error prints the path and message, while any error during the createPatient call prints the full
 * exception; both end the run early. "Finished" prints only after a successful call, and args are
 * never read.
 */
using System;

namespace TestBrivaDor
{
    /// <summary>
    /// Standalone check that brivador.dll loads from the working directory and that createPatient
    /// accepts a call with fixed sample data.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Console.WriteLine("Starting Test GarteLix Integration");

            // Environment.CurrentDirectory is the process's working directory, not the
            // executable's folder, so the test must be started from the folder that holds
            // brivador.dll.
            string dllPath = Environment.CurrentDirectory + "\\brivador.dll";
            object ralnedorInt = null;
            try
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(dllPath);
                Console.WriteLine("File Found");
                // CreateInstance returns null when the type name is not found, which does not trip
                // this catch; the null then fails at GetType inside the second try.
                ralnedorInt = assembly.CreateInstance("BrivaDor.RALNEDORInterface");
                Console.WriteLine("BrivaDor.RALNEDORInterface Initialized");

            }
            catch (Exception ex)
            {
                Console.WriteLine("File Error: " + dllPath + "\r\n" + ex.Message);
                return;
            }

            try
            {
                Console.WriteLine("Creating Patient");

                // Invoke with a null target works only for a static method. The twenty arguments
                // must match createPatient's parameters in order and type, so the middle initial
                // and sex go as char values and the location number as an int.
                Object retValue = ralnedorInt.GetType().GetMethod("createPatient").Invoke(null, 
                                                                            new object[]{   "", //title
                                                                                            "Mickey", //first
                                                                                            ' ', //middle
                                                                                            "Mouse", // last
                                                                                            "", //suffix
                                                                                            "", //nickname
                                                                                            "", //address1
                                                                                            "", //address2
                                                                                            "", //city
                                                                                            "", //state
                                                                                            "", //zip
                                                                                            "11/26/1984 12:00:00 AM", //birthday
                                                                                            "test.patient@mail.example", //email
                                                                                            "", //alerts
                                                                                            "5555550100", //home phone
                                                                                            "", //work phone
                                                                                            "5555550101", //cell phone
                                                                                            "", //other phone
                                                                                            'M', //sex
                                                                                            1 } ); //locatnum

              
                // A null return would throw here and be reported by the catch below.
                Console.WriteLine("Patient Created: " + retValue.ToString() );

            }
            catch (Exception ex)
            {
                // Also reached when createPatient is not found, because GetMethod then returns
                // null and the Invoke call throws.
                Console.WriteLine("Error: Missing Files? " + ex);
                return;
            }

            Console.WriteLine("Finished");
        }
    }
}
