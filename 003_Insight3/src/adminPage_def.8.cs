/*
 * Holds the per-page setting labels for an admin control, plus a few supporting types. A static
 * jagged array gives one row of labels per settings page. An enum numbers those pages from 0, with
 * a sentinel of -1. The enum members follow the same order as the rows, so CBO_EXAMS (13) lines up
 * with the last row. A small helper class and a delegate round out the declarations.
 */
using Callaren;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Media;
using System.Windows.Forms;
namespace Insight3 {
    public partial class adminPage_def : AdminUserControl {
        /// <summary>
        /// Each inner array is the list of labels for one page, so the table is ragged: the first
        /// row has 36 labels, while the inventory and exams rows have one each. Some labels carry
        /// bracketed notes such as "[in days]" or "(loc-x)" as part of the text itself.
        /// </summary>
        public static string[][] page_values = new string[][]{new string[]{"Title", "City", "State", "Marital Status (ignore [uses gov])", "Occupation", "Employer", "Pro Referral", "Other Referral", "Recall Type", "Prim Doctor", "Statements", "News Letter", "Apply Finance", "Ins Tabs", "Photo Scanning", "Comments", "Required Fields", "Separate CL and SP Dates", "Prim Care Provider", "Validate Addr Btn", "ZipCode", "Prompt Update Appts", "Mask SSN when Printing/Sending", "Require Passcode for SSN", "Auto Validate Addr", "Alerts", "Show Alott", "Alott Amts", "Auto Correct Ins", "Intake Form", "Prompt if open tasks", "Autofill City by Zip", "Online Forms", "Pronoun", "Appointment Count", "Set Auth Exp 30 days" }, new string[]{"Frame Order", "Lens Type", "Description", "Material", "Tint", "Edge", "Coating 1", "Coating 2", "Coating 3", "Other", "Status", "Check Show Balances", "Use Prev Order PD (if rx blank)", "Display Wholesale Frame Price", "Expected [in days]", "Always Show VSP option", "Require PD for prescriptions", "Require Seg Ht. if Add Present", "Require Authorization", "Require Lab", "Require Frame Parameters", "If Sph. > +3 / < -3, Require OC", "Print Options Box", "Packages", "Remake F9s", "Print Header", "RX Specific Defaults", "Show DVI", "Ship Patient" },
        new string[]{"Notes", "Material", "Options", "RX Type", "Lens Type", "Expiration Default", "Hide RX Notes", "Hide Seg Ht and PD Info", "NJ Printing Name (loc-x)", "NJ Printing Name (loc-y)", "NJ Printing Dates (loc-x)", "NJ Printing Dates (loc-y)", "Show Patient Address", "General Notes", "Tab Names" }, new string[]{"Manufacturer", "Series", "Material", "Notes", "Add CL Inventory in F9", "RX Names" }, new string[]{"Quantity of Product", "Product", "Status", "Print Status", "Show Balances", "Print Invoice Header", "Always Use Most Recent Contact Information", "Patient Info On Left", "Show Patient Date of Birth", "Expected [in days]" }, new string[]{"Quantity", "Disinfection Method", "Replacement Interval", "Expiration Default", "Show Patient Address", "Default Footer" }, new string[]{"Other - Types", "Sales Tax on", "Credit Card Types", "Alerts After Visit", "Routing Slip Notes", "Add Emp and Date to Notes", "Auto-Assign Staff", "Split RSlip", "Discount Types", "Require Inventory Details", "Prompt year out appt" }, new string[]{"Selection Type", "Removed" }, new string[]{"Outside Lab (20)", "Accept Assignment (27)", "Printer Margin Left", "Printer Margin Top", "Scale X", "Scale Y" }, new string[]{"Sales Price Equation" },
            new string[]{"Text above Doctor's Name", "Drug-Drug Warnings", "Systemic Med List (F9s)", "Formulary List (F9)", "SIG directions (F9)", "Severity List", "Enable Severity Warnings" }, new string[]{"Lens Type", "Lens Material", "Lens Styles", "Tint", "Edge", "AR Coating", "SCR Coating", "UV Coating", "Mirror Coating" }, new string[]{"File Types", "File Descriptions", "Display TreeView" }, new string[]{"Capture Rate" }
        };
        /// <summary>
        /// Pairs an XML string with an integer location; the constructor only copies both arguments
        /// into the public fields.
        /// </summary>
        class LVIhelper {
            public string xml;
            public int numloc;
            public LVIhelper(string _xml, int _numloc) {
                xml = _xml;
                numloc = _numloc;
            }
        }
        /// <summary>
        /// Takes the same parameters as a FileSystemWatcher event handler, (object,
        /// FileSystemEventArgs), so any method with that shape can be wrapped by it.
        /// </summary>
        private delegate void addInfoDel(object sender, FileSystemEventArgs e);
        /// <summary>
        /// The members after None are numbered implicitly from 0, so CBO_PATIENTS_PAGE is 0,
        /// CBO_BILLING is 6 and CBO_EXAMS is 13. These values match row positions in page_values.
        /// </summary>
        enum cboPages  {
            /// <summary>
            /// At -1, None falls outside the bounds of page_values and cannot be used directly as
            /// an index into it.
            /// </summary>
            None = -1,
            CBO_PATIENTS_PAGE,
            CBO_FRAMES_PAGE,
            CBO_SPECTACLE_RX,
            CBO_CONTACT_RX,
            CBO_CONTACT_ORDER,
            CBO_CONTACT_PRESCRIPTION_PAGE,
            CBO_BILLING,
            CBO_MARKETING,
            CBO_CMS_FORM,
            CBO_INVENTORY,
            CBO_DRUG_RX,
            CBO_FRAMES_PAGE_VSP,
            CBO_FILES,
            CBO_EXAMS
        }
    }
}
