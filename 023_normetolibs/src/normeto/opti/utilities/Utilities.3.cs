namespace normeto.opti.utilities
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using normeto.libs;

    public partial class Utilities
    {
        // Exports to a CSV file through Utilities2, with no audit entries of their own.

        public static void printToFile(ListView lv, string name)
        {
            Utilities2.printToFile(lv, name, (AuditLog_RecordAction.AddWrapper)null, (List<AuditLog_RecordAction.AddWrapper>)null);
        }

        public static void printToFile(DataGridView dgv, string name)
        {
            Utilities2.printToFile(dgv, name, null, null);
        }

        public static void printToFile(string[] title, string[][] data, string name, bool autoSave)
        {
            Utilities2.printToFile(title, data, name, autoSave);
        }

        /// <summary>
        /// Writes the text to the file.
        /// </summary>
        public static void printToFile(string text, string fileName)
        {
            System.IO.File.WriteAllText(fileName, text);
        }
    }
}
