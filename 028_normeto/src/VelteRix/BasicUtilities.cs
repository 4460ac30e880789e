/*
 * Static helpers used across the program: they convert between streams, byte arrays and UTF-8
 * text, copy objects and lists, resolve host names, and dispose controls, menus, wait handles and
 * other disposables while swallowing their exceptions. They also compare dotted version strings,
 * parse money text into hundredths, and read the installed .NET Framework level from the registry.
 * The only shared state is mainThreadId, which IsMainThread reads, and currency_symbol. Many
 * methods turn null input or a caught exception into null, false, zero or default(T) instead of
 * throwing, so callers must check results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;


namespace VelteRix
{
    public static class BasicUtilities
    {
        // Set at startup (RensaFen.setAppInfo) to the id of the UI thread.
        public static int? mainThreadId;
        /// <summary>
        /// False until mainThreadId has been assigned, so before startup sets it every thread, the
        /// UI thread included, reports false.
        /// </summary>
        public static bool IsMainThread
        {
            get { return mainThreadId.HasValue && System.Threading.Thread.CurrentThread.ManagedThreadId == mainThreadId.Value; }
        }
        // The whole stream from its current position.
        public static byte[] convertStreamToByteArr(Stream stream)
        {
            if (stream == null) return null;
            // CopyTo reads until the end and leaves the source stream there, so a caller that
            // reads the stream again must reset its Position first.
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
        public static Stream convertByteArrToStream(byte[] byteArr)
        {
            if (byteArr == null) return null;
            // The MemoryStream wraps the given array instead of copying it, so later changes to
            // the array show through the stream and its length is fixed.
            return new MemoryStream(byteArr);
        }
        public static string currency_symbol = "$";
        /// <summary>
        /// A copy of obj: through ICloneable_Custom (partial), ICloneable_Custom_HasParent
        /// (parentArr, partial) or ICloneable where obj has one, else a member-wise copy. Strings
        /// and values are returned as they are; null gives default(T).
        /// </summary>
        public static T clone<T>(T obj, bool partial = false, bool partialMembers = false, object[] parentArr = null)
        {
            if (obj == null) return default(T);
            object o = obj;
            // Strings are immutable and value types are copied by assignment, so both can be
            // returned unchanged.
            if (o is string || o.GetType().IsValueType) return obj;
            // The custom interfaces are tested before ICloneable, so a type that implements both
            // uses its custom Clone; partial and partialMembers are merged into one flag.
            if (o is ICloneable_Custom) return (T)((ICloneable_Custom)o).Clone(partial || partialMembers);
            if (o is ICloneable_Custom_HasParent) return (T)((ICloneable_Custom_HasParent)o).Clone(parentArr, partial || partialMembers);
            if (o is ICloneable) return (T)((ICloneable)o).Clone();
            // MemberwiseClone is protected on object and is reached here by reflection; the copy
            // is shallow and shares every referenced object with obj.
            MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            return (T)memberwiseClone.Invoke(o, null);
        }
        /// <summary>
        /// A new list, in the same order, of clones of the items (see clone). Null gives null.
        /// copyNullItems false leaves null items out.
        /// </summary>
        public static List<T> cloneList<T>(List<T> list, bool partial = false, bool copyNullItems = true, bool partialMembers = false, object[] parentArr = null)
        {
            if (list == null) return null;
            List<T> cloned = new List<T>(list.Count);
            foreach (T item in list)
            {
                // With copyNullItems false, a list [a, null, b] gives the two-item list [a', b'].
                if (item == null && !copyNullItems) continue;
                cloned.Add(clone(item, partial, partialMembers, parentArr));
            }
            return cloned;
        }
        /// <summary>
        /// The host's addresses; an address string gives itself. Null when none can be found.
        /// </summary>
        public static IPAddress[] getIpAddressesForHostName(string hostName)
        {
            if (string.IsNullOrEmpty(hostName)) return null;
            IPAddress ip;
            if (IPAddress.TryParse(hostName, out ip)) return new IPAddress[] { ip };
            try
            {
                // Any lookup failure, an unknown host included, is swallowed and returned as null,
                // so null covers both empty input and an unresolvable name.
                return Dns.GetHostAddresses(hostName);
            }
            catch (Exception) { return null; }
        }
        public static void writeStringToFile(string str, string filePath)
        {
            // Null text writes an empty file, an existing file is overwritten, and I/O errors
            // reach the caller.
            File.WriteAllText(filePath, str ?? string.Empty);
        }
        public static string ByteArrayToStr(byte[] byteArr)
        {
            if (byteArr == null) return null;
            return Encoding.UTF8.GetString(byteArr);
        }
        /// <summary>
        /// Disposes the control's sub-controls (deepest first); the control itself is left to the
        /// caller, which calls this from its own Dispose or disposes it next.
        /// </summary>
        public static void Dispose_Control_DisposeSubControls(Control control)
        {
            if (control == null) return;
            // The children are first copied to an array because disposing a control removes it
            // from its parent's Controls collection, which would change the collection during the
            // loop.
            Control[] subControls = new Control[control.Controls.Count];
            control.Controls.CopyTo(subControls, 0);
            foreach (Control subControl in subControls)
            {
                // Recursing before Dispose(subControl) means grandchildren are disposed before
                // their parents.
                Dispose_Control_DisposeSubControls(subControl);
                Dispose(subControl);
            }
        }
        public static void Dispose_MenuItem_DisposeSubControls(MenuItem menuItem)
        {
            if (menuItem == null) return;
            // The items are copied to an array for the same reason as in
            // Dispose_Control_DisposeSubControls, but unlike that method this one also disposes
            // menuItem itself once its sub-items are done.
            MenuItem[] subItems = new MenuItem[menuItem.MenuItems.Count];
            menuItem.MenuItems.CopyTo(subItems, 0);
            foreach (MenuItem subItem in subItems)
                Dispose_MenuItem_DisposeSubControls(subItem);
            Dispose(menuItem);
        }
        /// <summary>
        /// Dotted version strings compared part by part as numbers ("1.10" after "1.9"); a
        /// missing part counts 0, a part that is not a number compares as text.
        /// </summary>
        public static int compareVersionStr(string a, string b)
        {
            // Null sorts before any string, and two nulls are equal.
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            string[] partsA = a.Split('.'), partsB = b.Split('.');
            for (int i = 0; i < Math.Max(partsA.Length, partsB.Length); i++)
            {
                // A part missing from the shorter string counts as "0", so "1.2" equals "1.2.0".
                string pa = i < partsA.Length ? partsA[i].Trim() : "0", pb = i < partsB.Length ? partsB[i].Trim() : "0";
                long na, nb;
                // Numeric parts compare by value, so "1.10" against "1.9" compares 10 with 9 and
                // gives 1. If either part is not a number, both compare ordinally, so "2a" against
                // "10" compares '2' with '1' and gives a positive result.
                int result = long.TryParse(pa, out na) && long.TryParse(pb, out nb) ? na.CompareTo(nb) : string.CompareOrdinal(pa, pb);
                if (result != 0) return result;
            }
            return 0;
        }
        public static bool versionNumberGreaterThan(string version, string other)
        {
            return compareVersionStr(version, other) > 0;
        }
        public static IComparer<string> CompareVersionStr()
        {
            // Wraps compareVersionStr for APIs such as List.Sort that take an IComparer; each call
            // creates a new comparer.
            return Comparer<string>.Create(compareVersionStr);
        }
        public static void Dispose_WaitHandle(System.Threading.WaitHandle waitHandle)
        {
            if (waitHandle == null) return;
            try
            {
                // Close releases the operating system handle; any exception it throws is
                // swallowed.
                waitHandle.Close();
            }
            catch (Exception) { }
        }
        public static void Dispose(object obj)
        {
            // Objects that are not IDisposable are ignored, and an exception from Dispose is
            // swallowed, so one failing object does not stop a cleanup sequence.
            if (obj == null || !(obj is IDisposable)) return;
            try
            {
                ((IDisposable)obj).Dispose();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Disposes every item of the array; null items and a null array are skipped.
        /// </summary>
        public static void Dispose<T>(T[] arr) where T : IDisposable
        {
            if (arr == null) return;
            // Each item goes through Dispose(object), so a failing item does not stop the items
            // after it.
            foreach (T item in arr) Dispose(item);
        }
        /// <summary>
        /// Makes a full copy by serializing obj with BinaryFormatter into memory and reading it
        /// back, so every object in the graph must be serializable; any failure gives default(T)
        /// instead of an exception.
        /// </summary>
        public static T DeepClone<T>(T obj)
        {
            if (obj == null) return default(T);
            try
            {
                using (var ms = new MemoryStream())
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(ms, obj);
                    // Rewinds the buffer so Deserialize starts at the first byte written.
                    ms.Position = 0;

                    return (T)formatter.Deserialize(ms);
                }
            }
            catch (Exception) { }
            return default(T);
        }
        public static T SafeCast<T>(object obj)
        {
            // A value of another type gives default(T) instead of an exception; for a value type T
            // that is 0 or its equivalent, which cannot be told apart from a real zero.
            if (obj == null || !(obj is T)) return default(T);
            return (T)(obj);
        }
        // Whether a coding system name (short HL7 form or full name) is one the quality measures use.
        public static bool IsAnyCqmCode(string nameOfCodingSystem)
        {
            if (String.IsNullOrEmpty(nameOfCodingSystem)) return false;
            // Upper-casing first makes the match case-insensitive, so "loinc" and "Loinc" both
            // match.
            switch (nameOfCodingSystem.ToUpperInvariant())
            {
                case "LN": case "LNC": case "LOINC":
                case "SCT": case "SNOMED CT": case "SNOMEDCT": case "SNOMED-CT":
                case "I9CDX": case "ICD9": case "ICD9CM": case "I10C": case "ICD10": case "ICD10CM":
                case "CPT": case "HCPCS": case "RXNORM": case "CVX":
                    return true;
                default:
                    return false;
            }
        }
        public static void WriteToBinaryFile<T>(string filePath, T objectToWrite)
        {
            // FileMode.Create truncates an existing file; serialization and I/O exceptions reach
            // the caller.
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
                // The cast throws InvalidCastException when the file holds an object of another
                // type.
                return (T)binaryFormatter.Deserialize(stream);
            }
        }
        /// <summary>
        /// Returns the amount in hundredths, or 0 when parsing fails, so a failure looks the same
        /// as zero; parseMoneyValue tells the two apart.
        /// </summary>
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
                // Accounting-style negatives drop their first and last characters, so "(12.50)"
                // becomes "-12.50".
                if (temp.StartsWith("(")) { temp = "-" + temp.Substring(1, temp.Length - 2); }
                // A leading '$' is removed, then commas and spaces, so "$1,234" becomes "1234".
                if (temp.StartsWith("$")) { temp = temp.Substring(1); }
                temp = temp.Replace(",", "");
                temp = temp.Replace(" ", "");
                // The branches below move the decimal point two places right: "12" gives "1200",
                // "12." gives "1200", "12.5" gives "1250", "12.34" gives "1234", and "12.345"
                // gives "1234", with digits past the second cut off rather than rounded.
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
                // TryParse rejects leftover text such as letters or a second '.', which leaves
                // money at 0 and returns false.
                if (Int64.TryParse(temp, out money)) return true;
            }
            catch (Exception) { }
            return false;

        }
        /// <summary>
        /// Reads the NDP registry key. By default the result is the number in the last subkey name,
        /// so "v4" gives "4". When a v4\Full Release value exists, that value is also passed out in
        /// dwordValue, and the Release values listed below map to named labels.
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
                                        // Release values not listed above are parsed as numbers
                                        // and compared; a value that is not a number throws here
                                        // and goes to the catch, which returns the subkey-based
                                        // number.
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
                // Any registry failure, such as a missing key that makes OpenSubKey return null,
                // returns whatever framework held at that point, which is "0" if the first lookup
                // failed.
                return framework.ToString();
            }
        }
    }
}
