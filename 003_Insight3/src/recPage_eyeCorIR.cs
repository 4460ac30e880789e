using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using normeto.libs;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3
{
    /// <summary>
    /// Reads the refractions of an EyeCor exam file (FromEyeCorExam.ini): "key=value" lines in
    /// the form of the file the records page writes for EyeCor (ID, LName, FName ...), with each
    /// refraction's measurements under the keys of Utilities.EyeCorIRpatternCols followed by its
    /// number (OD_Sphere1, OS_Axis2 ...; no number is the first).
    /// </summary>
    public static class recPage_eyeCorIR
    {
        /// <summary>
        /// One row a refraction, its values in the order of EyeCorIRpatternCols ("" where the file
        /// has none). Null when the file is of another patient (after saying so) or can't be read.
        /// </summary>
        public static string[][] getResults(string fileLoc, Patient pat)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                foreach (string line in System.IO.File.ReadAllLines(fileLoc))
                {
                    int eq = line.IndexOf('=');
                    if (eq <= 0) continue;
                    values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            catch (Exception ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
                MessageBox.Show("Unable to read " + fileLoc);
                return null;
            }

            string id;
            if (pat != null && values.TryGetValue("ID", out id) && !string.IsNullOrEmpty(id) && !id.Equals(pat.acctid.ToString()))
            {
                MessageBox.Show("This EyeCor file is for another patient (ID " + id + ").");
                return null;
            }

            List<string[]> rows = new List<string[]>();
            for (int n = 1; ; n++)
            {
                string[] row = new string[Utilities.EyeCorIRpatternCols.Length];
                bool any = false;
                for (int k = 0; k < row.Length; k++)
                {
                    string v;
                    if (!values.TryGetValue(Utilities.EyeCorIRpatternCols[k] + n, out v) && n == 1)
                        values.TryGetValue(Utilities.EyeCorIRpatternCols[k], out v);
                    row[k] = v ?? "";
                    if (row[k].Length > 0) any = true;
                }
                if (!any) break;
                rows.Add(row);
            }
            return rows.ToArray();
        }
    }
}
