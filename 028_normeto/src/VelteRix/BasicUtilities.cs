using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using System.Globalization;


namespace VelteRix
{
    public static class BasicUtilities
    {
        public static void Dispose_WaitHandle(System.Threading.WaitHandle waitHandle)
        {
            if (waitHandle == null) return;
            try
            {
                waitHandle.Close();
            }
            catch (Exception) { }
        }
        public static void Dispose(object obj)
        {
            if (obj == null || !(obj is IDisposable)) return;
            try
            {
                ((IDisposable)obj).Dispose();
            }
            catch (Exception) { }
        }
        public static T DeepClone<T>(T obj)
        {
            if (obj == null) return default(T);
            try
            {
                using (var ms = new MemoryStream())
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(ms, obj);
                    ms.Position = 0;

                    return (T)formatter.Deserialize(ms);
                }
            }
            catch (Exception) { }
            return default(T);
        }
        public static T SafeCast<T>(object obj)
        {
            if (obj == null || !(obj is T)) return default(T);
            return (T)(obj);
        }
        public static void WriteToBinaryFile<T>(string filePath, T objectToWrite)
        {
            using (Stream stream = File.Open(filePath, FileMode.Create))
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(stream, objectToWrite);
            }
        }
        public static T ReadFromBinaryFile<T>(string filePath)
        {
            using (Stream stream = File.Open(filePath, FileMode.Open))
            {
                var binaryFormatter = new BinaryFormatter();
                return (T)binaryFormatter.Deserialize(stream);
            }
        }
        public static long getMoneyValue(string temp)
        {
            long money;
            parseMoneyValue(temp, out money);
            return money;
        }
        public static bool parseMoneyValue(string temp, out long money)
        {
            money = 0;
            try
            {
                if (temp == null) { return false; }
                if (temp.Equals("")) { return false; }
                if (temp.StartsWith("(")) { temp = "-" + temp.Substring(1, temp.Length - 2); }
                if (temp.StartsWith("$")) { temp = temp.Substring(1); }
                temp = temp.Replace(",", "");
                temp = temp.Replace(" ", "");
                int i = temp.IndexOf('.');
                if (i == -1)
                {
                    temp = temp + "00";
                }
                else if (i == temp.Length - 1)
                {
                    temp = temp.Substring(0, i) + "00";
                }
                else if (i == temp.Length - 2)
                {
                    temp = temp.Substring(0, i) + (temp.Substring(i + 1)) + '0';
                }
                else if (i == temp.Length - 3)
                {
                    temp = temp.Substring(0, i) + (temp.Substring(i + 1));
                }
                else if (i < temp.Length - 3)
                {
                    temp = temp.Substring(0, i) + (temp.Substring(i + 1, 2));
                }
                if (Int64.TryParse(temp, out money)) return true;
            }
            catch (Exception) { }
            return false;

        }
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
                bool has4 = false;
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
    }
}
