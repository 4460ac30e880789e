/*
 * Loads shared inventory settings and prints supplier address labels. Inventory.Initialize creates
 * one InventorySettings, which fills its employee and location collections from NORMETOAdmin.Admin
 * and places an extra "All Locations" entry with id 0 at the top of the locations.
 * InventoryPrinter turns a supplier's name and address into plain label text. It then either
 * previews or prints that text on the named printer, and shows a message box for a missing printer
 * name, an invalid printer or any other exception.
 */
using normeto.libs;
using normeto.libs.Interface;
using System;
using System.Linq;
using System.Text;

namespace IxdaVo
{
    public static class Inventory
    {
        public static bool IsInitialized { get; private set; }
        public static InventorySettings Settings { get; set; }

        /// <summary>
        /// IsInitialized is cleared before loading and set only after LoadSettings returns. If
        /// loading throws, it stays false while Settings already points at the new, partly filled
        /// instance.
        /// </summary>
        public static void Initialize(IMenuHolder menuHolder)
        {
            IsInitialized = false;
            Settings = new InventorySettings();
            Settings.LoadSettings();
            IsInitialized = true;
        }
    }
    public class InventorySettings:NORMETO_WPF_UI.ObservableObject
    {
        /// <summary>
        /// These collections are get-only: LoadSettings refills them in place, so views bound to
        /// these instances see the new items without rebinding.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Employee> Employees { get; } = new System.Collections.ObjectModel.ObservableCollection<Employee>();
        public System.Collections.ObjectModel.ObservableCollection<NORMETOLocation> Locations { get; } = new System.Collections.ObjectModel.ObservableCollection<NORMETOLocation>();
        public InventorySettings() { }
        

        public void LoadSettings()
        {

            // Employees
            Employee[] emps = NORMETOAdmin.Admin.getAllEmps();
            // Clearing first means a repeated LoadSettings call replaces the list instead of
            // appending duplicates.
            Employees.Clear();
            foreach(var emp in emps) { Employees.Add(emp); }

            // Locations
            NORMETOLocation[] locs = NORMETOAdmin.Admin.getLocs(true, true);
            Locations.Clear();
            for(int i = 0; i < locs.Length; i++) { Locations.Add(locs[i]); }
            // The entry is inserted after the loop so it always lands at index 0. Three loaded
            // locations give four entries, the first being id 0, "All Locations".
            Locations.Insert(0, new NORMETOLocation(0, "All Locations"));
        }


        
    }
   public class InventoryPrinter
    {
        /// <summary>
        /// Builds a label containing the supplier information for printing.
        /// </summary>
        public static void PrintSupplierLabel(normeto.libs.Inventory.Supplier supplier, string printerName, bool showPreview)
        {
            // ContactName wins over Name; if both are empty, the first label line reads "No Name
            // Available".
            string name = (!string.IsNullOrEmpty(supplier.ContactName) ? supplier.ContactName : supplier.Name);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append((string.IsNullOrEmpty(name) ? "No Name Available" : name));
            stringBuilder.AppendLine();

            // Address lines are written only when present, while city and state always print, with
            // quoted placeholders when empty.
            if(!string.IsNullOrEmpty(supplier.Address.Address1))
            { stringBuilder.Append(supplier.Address.Address1).AppendLine(); }

            if(!string.IsNullOrEmpty(supplier.Address.Address2))
            { stringBuilder.Append(supplier.Address.Address2).AppendLine(); }

            stringBuilder.Append((string.IsNullOrEmpty(supplier.Address.City) ? "'No City Found'" : supplier.Address.City));
            stringBuilder.Append(", ");
            stringBuilder.Append((string.IsNullOrEmpty(supplier.Address.State) ? "'No State Found'" : supplier.Address.State));
            stringBuilder.Append(" ");
            // A zip of "0" is treated like an empty one. For City Springfield, State IL and Zip 0,
            // the last line is "Springfield, IL " with a trailing space.
            stringBuilder.Append((string.IsNullOrEmpty(supplier.Address.ZipCode) || supplier.Address.ZipCode == "0" ? "" : supplier.Address.ZipCode));
            string labelText = stringBuilder.ToString();
            try
            {
                //Verify there is a label printer set
                if (string.IsNullOrEmpty(printerName))
                { System.Windows.Forms.MessageBox.Show("This station is not configured for label printing.", "Label Printer Missing"); }
                else
                {
                    //Set up label printing
                    System.Drawing.Printing.PrinterSettings printerSettings = new System.Drawing.Printing.PrinterSettings();
                    printerSettings.PrinterName = printerName;
                    // Page settings come from the same PrinterSettings, so the page matches the
                    // chosen printer.
                    System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument
                    {
                        PrinterSettings = printerSettings,
                        DefaultPageSettings = printerSettings.DefaultPageSettings
                    };
                    //Print a label of the supplier address
                    printDocument.PrintPage += (sender, e) =>
                    {
                        // The handler draws the whole text at once in 10 pt Arial at (5, 10) and
                        // never sets HasMorePages, so each print job is a single page.
                        var font = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                        var stringFormat = new System.Drawing.StringFormat();

                        
                        e.Graphics.DrawString(labelText, font, System.Drawing.Brushes.Black, 5, 10, stringFormat);
                    };

                    // With preview, the modal dialog renders the document and leaves printing to
                    // the user; otherwise Print sends it straight to the printer.
                    if (showPreview)
                    {

                        System.Windows.Forms.PrintPreviewDialog printPreview = new System.Windows.Forms.PrintPreviewDialog()
                        {
                            Document = printDocument,
                            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D,
                            AutoScale = true,
                            Size = new System.Drawing.Size(800, 600),
                            TopMost = true
                        };

 

                        printPreview.BringToFront();
                        printPreview.ShowDialog();
                    }
                    else
                    {
                        //Print!
                        printDocument.Print();
                    }
                }
            }
            catch (System.Drawing.Printing.InvalidPrinterException)
            { normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox(); }
            catch (Exception ex)
            { System.Windows.Forms.MessageBox.Show("error..." + ex); }
        }
    }
}
