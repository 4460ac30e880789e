/*
 * Settings and environment helpers: finding a file under the program directory, naming the Windows
 * version and .NET Framework level, and reading and writing name=value lines in an INI file.
 * inifile looks for that file in the program directory, the system directory and two fixed Program
 * Files paths, and stores the result in insight. If none exists, it creates an empty file in the
 * program directory. getIniValue and setIniValue read and rewrite the file line by line, and
 * setIniValue skips the write when the value is already stored.
 */
using System;
using System.Collections.Generic;
using System.IO;

using normeto.opti.utilities;

using Microsoft.Win32;
using System.Globalization;

namespace normeto.opti.utilities
{
    public partial class Utilities
    {
        static private string insight = null;
        /// <summary>
        /// Directory of the running assembly, computed once when the class is first used, so paths
        /// built from it do not depend on the current directory.
        /// </summary>
        public static string rootDir=Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        public static bool fileExists(string filename){
			if(filename==null)return false;
			// Changes the process-wide current directory to rootDir, which affects every relative
			// path the program resolves afterwards.
			Directory.SetCurrentDirectory(rootDir);
			string fileNAME=null;
			// A name containing a slash or backslash is checked as given; a bare name such as
			// "a.txt" is looked up as rootDir\temp\a.txt.
			if(filename.Contains("\\")||filename.Contains("/"))
				fileNAME=filename;
			else
				fileNAME=rootDir+"\\temp\\"+filename;
			return File.Exists(fileNAME);
		}
        public static string getOS()
        {
            // Maps the platform and version numbers to a label; version pairs not listed, such as
            // 6.4, fall through to "Unknown".
            switch (System.Environment.OSVersion.Platform)
            {
                case PlatformID.Win32S:
                    return "Win 3.1";
                case PlatformID.Win32Windows:
                    switch (System.Environment.OSVersion.Version.Minor)
                    {
                        case 0: return "Win95";
                        case 10: return "Win98";
                        case 90: return "WinME";
                    }
                    break;
                case PlatformID.Win32NT:
                    switch (System.Environment.OSVersion.Version.Major)
                    {
                        case 3: return "NT 3.51";
                        case 4: return "NT 4.0";
                        case 5:
                            switch (System.Environment.OSVersion.Version.Minor)
                            {
                                case 0: return "Win2000";
                                case 1: return "WinXP";
                                case 2: return "Win2003";
                            }
                            break;
                        case 6:
                            switch (System.Environment.OSVersion.Version.Minor)
                            {
                                case 0: return "Vista-Win2008Server";
                                case 1: return "Win7-Win2008Server R2";
                                case 2: return "Win8-Win2012Server";
                                case 3: return "Win8.1-Win2012Server R2";
                            }
                            break;
                        case 10: return "Win10-WinServer";
                    }
                    break;
                case PlatformID.WinCE: return "Win CE";
            }
            return "Unknown";
            
        }
        /// <summary>
        /// The same registry lookup as BasicUtilities.getFramework: the number from the last NDP
        /// subkey, or a label for a listed v4 Release value, which is also passed out in
        /// dwordValue.
        /// </summary>
        public static string getFramework(out string dwordValue)
        {
            dwordValue = null;
            double framework = 0;
            try
            {
                RegistryKey installed_versions = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP");
                string[] version_names = installed_versions.GetSubKeyNames();
                //version names start with 'v', eg, 'v3.5' which needs to be trimmed off before conversion
                framework = Convert.ToDouble(version_names[version_names.Length - 1].Remove(0, 1), CultureInfo.InvariantCulture);
                int SP = Convert.ToInt32(installed_versions.OpenSubKey(version_names[version_names.Length - 1]).GetValue("SP", 0));
                bool has4=false;
                for (int i = 0; i < version_names.Length; i++)
                {
                    if (version_names[i].Equals("v4"))
                    {
                        has4 = true; break;
                    }
                }
                if (has4)
                {
                    RegistryKey v4full_versions = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\");
                    string[] valueNames = v4full_versions.GetValueNames();
                    bool has_release = false;
                    for (int i = 0; i < valueNames.Length; i++)
                    {
                        if (valueNames[i].Equals("Release"))
                        {
                            has_release = true; break;
                        }
                    }
                    if (has_release)
                    {
                        object version = v4full_versions.GetValue("Release", null, RegistryValueOptions.None);
                        if (version != null)
                        {
                            string strVersion = version.ToString();
                            if (!string.IsNullOrEmpty(strVersion))
                            {
                                dwordValue = strVersion;
                                switch (strVersion)
                                {
                                    case "378389": return "4.5";
                                    case "378675": case "378758": return "4.5.1";
                                    case "379893": return "4.5.2";
                                    case "393273": return "4.6 RC";
                                    default:
                                        // Unlisted Release values are parsed as numbers; text that
                                        // is not a number throws and goes to the catch below,
                                        // which returns the subkey-based number.
                                        long versionInt = long.Parse(strVersion);
                                        if (versionInt > 393273)
                                            return "4.6 or greater";
                                        break;
                                }
                            }
                        }
                    }
                }
                return framework.ToString();
            }
            catch (Exception)
            {
                return framework.ToString();
            }
        }


        /// <summary>
        /// The candidates are checked in a fixed order and the first existing file wins; once
        /// insight holds a path, later reads return it without touching the disk.
        /// </summary>
        public static string inifile{
            get
            {
                if (insight != null) return insight;
                //if current directory/insight.ini file exists use it
                string temp;
                // insight is assigned before each check so that the log messages and the return
                // value report the candidate just tried.
                insight = temp=rootDir+"\\insight.ini";
                if(File.Exists(insight))
                {
                    Logger.Write(LoggingLevel.INFO, "Using information from current directory " + insight);
                    return insight;
                }
                Logger.Write(LoggingLevel.DEBUG,"Did not find " + insight);
                //otherwise if the system directory holds insight.ini, use it
                string system_directory = System.Environment.SystemDirectory;
                // Assigns through the setter, which stores the system-directory candidate in
                // insight for the check below.
                inifile=system_directory + "\\insight.ini";
                temp=insight;
                if(File.Exists(insight))
                {
                    Logger.Write(LoggingLevel.INFO, "Using information from " + insight);
                    return insight;
                }
                Logger.Write(LoggingLevel.DEBUG,"Did not find " + insight);
                //otherwise if C:\Program Files\GarteLix\insight.ini exists, use it

                insight = temp="c:\\Program Files\\GarteLix\\insight.ini";
                if(File.Exists(insight))
                {
                    Logger.Write(LoggingLevel.INFO, "Using information from " + insight);
                    return temp;
                }
                Logger.Write(LoggingLevel.DEBUG,"Did not find " + insight);
                //otherwise if C:\Program Files(x86)\GarteLix\insight.ini exists, use it
                insight ="c:\\Program Files (x86)\\GarteLix\\insight.ini";
                if (File.Exists(insight))
                {
                    Logger.Write(LoggingLevel.INFO, "Using information from " + insight);
                    return insight;
                }
                Logger.Write(LoggingLevel.DEBUG,"Did not find c:\\Program Files (x86)\\GarteLix\\insight.ini");
                //otherwise use the program directory and create a blank insight.ini file
                temp = insight = rootDir+"\\insight.ini";
                Logger.MessageBoxShow("Server Not Found.", "Missing INI File");
                // File.Create opens a stream, so Close is needed to release the new empty file for
                // the readers and writers below.
                File.Create(insight).Close();
                return temp;
            }
            set
            {
                insight = value;
            }
        }

        public static bool getBoolIniVal(string name)
        {
            string val = getIniValue(name);
            if (val == null) return false;
            // Any stored value other than "0" counts as true, an empty value included; a missing
            // name or an unreadable file gives false.
            return !val.Equals("0");
        }
        public static string getIniValue(string value)
        {
            return getIniValue(value, inifile);
        }
        public static string getIniValue(string value, string location)
        {
            // The first line whose name matches, ignoring case, wins: for value "Port", the line
            // "PORT=8080" gives "8080". The text after '=' is returned without trimming, and a
            // line "Port = 1" with spaces does not match.
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(location)) return null;
            if(File.Exists(location)){
                //read insight.ini
                try
                {
                    StreamReader sr = new StreamReader(location);
                    int i = 0;
                    try
                    {
                        while (!sr.EndOfStream)
                        {
                            string temp = sr.ReadLine();
                            i++;
                            if (!string.IsNullOrEmpty(temp) && temp.ToUpper().StartsWith(value.ToUpper() + "="))
                                return temp.Substring(value.Length + 1);
                        }
                    }
                    finally
                    {
                        // Closing in finally releases the file even when a matching line returns
                        // early, so setIniValue can open it afterwards.
                        sr.Close();
                    }
                }
                catch(Exception e)
                {
                    Logger.WriteError(e);
                }

            }
            return null;
        }

        public static void setBoolIniValue(string pattern, bool value)
        {
            if (value) setIniValue(pattern, "1");
            else setIniValue(pattern, "0");
        }
        public static void setIniValue(string pattern, string value)
        {
            try
            {
                // An unchanged value returns here without rewriting the file; a null value for a
                // name that is not stored also returns here, since getIniValue then gives null.
                if (string.Equals(getIniValue(pattern), value))
                return;
                string tempInput;
                StreamReader reader = new StreamReader(inifile);
                List<string> stringList = new List<string>();
                bool foundPattern = false;
                int i = 0;
                while ((tempInput = reader.ReadLine()) != null)
                {
                    i++;
                    // This match is case-sensitive, unlike the one in getIniValue, so with pattern
                    // "Port" a line "port=1" is kept as an ordinary line.
                    if (tempInput.StartsWith(pattern + '='))
                    {
                        // Only the first matching line is replaced with the new value and later
                        // duplicates are dropped; a null value drops every match, which removes
                        // the setting.
                        if (!foundPattern)
                        {
                            foundPattern = true;
                            if (value != null)
                            {
                                stringList.Add(pattern + '=' + value);
                            }
                        }
                    }
                    else
                    {
                        stringList.Add(tempInput);
                    }

                }
                reader.Close();
                if (!foundPattern && value != null)
                {
                    // A name that was not found is appended as the new last line.
                    stringList.Add(pattern + '=' + value);
                }
                // StreamWriter truncates the file, then the collected lines are written back in
                // their original order.
                StreamWriter writer = new StreamWriter(inifile);
                for (int x = 0; x < stringList.Count; x++)
                {
                    writer.WriteLine(stringList[x]);
                }
                writer.Flush();
                writer.Close();
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                Logger.MessageBoxShow("Saving Default Error:" + e.ToString());

            }
        }
    }
}
