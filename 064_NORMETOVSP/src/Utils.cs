using System;
using System.Collections.Generic;
using System.Text;
using normeto.opti.utilities;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;

namespace NORMETO.VSP
{
    /// <summary>
    /// All members are static; selectFromList blocks on a modal dialog until the user closes it.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// These names are compared as text with the dispensing fee codes in
        /// getVSPEstimatedPayment, so renaming one stops its fee from being found.
        /// </summary>
        public enum VSP_Plan { Signature, Choice, Value };

        /// <summary>
        /// The minimum size of a VSP ID.
        /// </summary>
        public const int MemberIDMinSize = 8;

        /// <summary>
        /// Formats a date time for vsp.
        /// </summary>
        /// <param name="d">The date time object to convert.</param>
        /// <returns>A formatted CHWEB version of the date.</returns>
        public static string formatCHWEBDate(DateTime d)
        {
            // Gives a four-digit year, then a two-digit month and day; for example, 31 March 2020
            // gives "2020-03-31".
            return d.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Creates an int from a string.
        /// </summary>
        /// <param name="s">The string to convert into an int.</param>
        /// <returns>The converted string into an int.</returns>
        public static int createInt(string s)
        {
            // Whole-number text parses directly. Text with a fraction, such as "12.6", throws
            // FormatException and falls back to the rounded float, 13. Null text and out-of-range
            // text still throw, as ArgumentNullException and OverflowException.
            try
            {
                return Int32.Parse(s);
            }
            catch (FormatException)
            {
                float f = createFloat(s);
                // Math.Round rounds halves to even, so "2.5" gives 2 and "3.5" gives 4.
                return (int)Math.Round(f);
            }
        }

        /// <summary>
        /// Creates a decimal from a string.
        /// </summary>
        /// <param name="s">The string to convert into a decimal.</param>
        /// <returns>A converted string into a decimal.</returns>
        public static decimal createDecimal(string s)
        {
            return Decimal.Parse(s);
        }

        /// <summary>
        /// Creates a float from a string.
        /// </summary>
        /// <param name="s">The string to convert into a float.</param>
        /// <returns>The converted string into a float.</returns>
        public static float createFloat(string s)
        {
            // Parses with the current culture's decimal separator, which createInt's fallback also
            // relies on.
            return float.Parse(s);
        }

        /// <summary>
        /// Gets a date from a vsp formatted date.
        /// </summary>
        /// <param name="value">The VSP formatted date.</param>
        /// <returns>The globally formatted date object.</returns>
        public static DateTime? getDateFromVSP(string value)
        {
            if (value == "99999999")//VSP acts weird with 99999999.  Turn it into null for the nullable date.
                return null;

            // Expects yyyyMMdd with at least eight characters, so "20200331" gives 31 March 2020.
            // Shorter text throws ArgumentOutOfRangeException, and so does an impossible month or
            // day in the DateTime constructor.
            int year = Convert.ToInt32(value.Substring(0, 4));
            int month = Convert.ToInt32(value.Substring(4, 2));
            int day = Convert.ToInt32(value.Substring(6, 2));

            DateTime date = new DateTime(year, month, day);
            return date;
        }

        /// <summary>
        /// Gets a date from a vsp formatted date.
        /// </summary>
        /// <param name="value">The vsp formatted date.</param>
        /// <returns>A globally formatted date.</returns>
        public static DateTime? getDateFromVSP(Int32 value)
        {
            // Reads the number as its decimal digits, so 20200331 gives the same date as
            // "20200331" and 99999999 gives null.
            return getDateFromVSP(value.ToString());
        }

        /// <summary>
        /// Gets a VSP int from a date.
        /// </summary>
        /// <param name="date">The date to convert.</param>
        /// <returns>A VSP formatted date.</returns>
        public static int? getDateInVSP(DateTime date)
        {
            // DateTime.MinValue stands for no date and maps to null.
            if (date.Equals(DateTime.MinValue))
                return null;

            // Month and day are padded to two digits so the digits read as yyyyMMdd; for example,
            // 5 March 2020 gives 20200305 rather than 202035.
            string year = date.Year.ToString();
            string month = date.Month.ToString();
            if (month.Length != 2)
                month = "0" + month;
            string day = date.Day.ToString();
            if (day.Length != 2)
                day = "0" + day;

            return Convert.ToInt32(String.Format("{0}{1}{2}", year, month, day));
        }

        /// <summary>
        /// Gets the estimated payment of VSP.
        /// </summary>
        /// <param name="dispfee">The dispensing fee.</param>
        /// <param name="wholesaleFramePrice">A wholesale frame price.</param>
        /// <param name="wholesaleAllowance">A wholesale frame allowance.</param>
        /// <param name="retailFramePrice">A retail frame price.</param>
        /// <param name="retailFrameAllowance">A retail frame allowance.</param>
        /// <param name="taxrate">The tax rate.</param>
        /// <param name="plantype">A VSP plan type.</param>
        /// <returns>An estimated payment amount.</returns>
        public static decimal getVSPEstimatedPayment(SelectableObject[] dispfee, decimal wholesaleFramePrice, decimal wholesaleAllowance, decimal retailFramePrice, decimal retailFrameAllowance, decimal taxrate, Utils.VSP_Plan plantype)
        {
            // Tax multiplier from a percentage: a taxrate of 8.25 gives 1.0825, and zero leaves 1.
            decimal ret = 1;
            if (taxrate != 0)
                ret = 1 + (taxrate / 100);
            decimal dispfeeamt = 0;
            // The fee is the Data of the first entry whose Code equals the plan's enum name, such
            // as "Signature"; with no match it stays 0. Data must box a decimal or the cast throws
            // InvalidCastException, and a null array throws when enumerated.
            foreach (SelectableObject o in dispfee)
                if (o.Code.Equals(Enum.GetName(typeof(Utils.VSP_Plan), plantype)))
                {
                    dispfeeamt = (Decimal)o.Data;
                    break;
                }
            switch (plantype)
            {
                // Signature and Choice pay the lower of wholesale price and allowance, taxed, plus
                // the fee. With price 60, allowance 50, tax 8 and fee 10, that is 50 × 1.08 + 10 =
                // 64.
                case Utils.VSP_Plan.Signature:
                    if (wholesaleFramePrice > wholesaleAllowance)
                        return (wholesaleAllowance * ret) + dispfeeamt;//payment is capped at the wholesale allowance
                    else
                        return (wholesaleFramePrice * ret) + dispfeeamt;//or based on actual
                case Utils.VSP_Plan.Choice:
                    if (wholesaleFramePrice > wholesaleAllowance)
                        return (wholesaleAllowance * ret) + dispfeeamt;//payment is capped at the wholesale allowance
                    else
                        return (wholesaleFramePrice * ret) + dispfeeamt;//or based on actual
                // Value pays two thirds of the lower of retail price and retail allowance, with no
                // tax or fee. Retail 150 with allowance 120 gives 80.
                case Utils.VSP_Plan.Value:
                    if (retailFramePrice > retailFrameAllowance)
                        return retailFrameAllowance * 2 / 3;//payment based on retail allowance * fixed ratio.
                    else
                        return retailFramePrice * 2 / 3;//payment is based on retail * fixed ratio.
                // Reached by any value outside the three named plans, such as a cast integer.
                default:
                    throw new ApplicationException("Unsupported plan type");
            }
        }


        /// <summary>
        /// Gets the estimated patient payment for VSP.
        /// </summary>
        /// <param name="wholesaleFramePrice">A wholesale frame price.</param>
        /// <param name="wholesaleAllowance">A wholesale frame allowance.</param>
        /// <param name="retailFramePrice">A retail frame price.</param>
        /// <param name="retailFrameAllowance">A retail frame allowance.</param>
        /// <param name="plantype">A VSP plan type.</param>
        /// <returns>An estimated patient payment amount.</returns>
        public static decimal getVSPEstimatedPatientPay(decimal wholesaleFramePrice, decimal wholesaleAllowance, decimal retailFramePrice, decimal retailFrameAllowance, Utils.VSP_Plan plantype)
        {
            // A retail price under the allowance means no patient share for any plan.
            if (retailFramePrice < retailFrameAllowance)
                return 0;
            else switch (plantype)
                {
                    // The patient pays 80% of the retail overage only when the wholesale price
                    // also exceeds its allowance. Retail 200 with allowance 150 gives 40.
                    case Utils.VSP_Plan.Signature:
                        if (wholesaleFramePrice > wholesaleAllowance)
                            return (retailFramePrice - retailFrameAllowance) * (decimal).8;//co pay is based on retail * hardcoded ratio
                        else
                            return 0;
                    case Utils.VSP_Plan.Choice:
                        goto case Utils.VSP_Plan.Signature;//Choice is the same as signature
                    case Utils.VSP_Plan.Value:
                        if (retailFramePrice > retailFrameAllowance)
                            return 0;
                        else
                            return retailFramePrice - retailFrameAllowance;
                    default:
                        throw new ApplicationException("Unsupported plan type");
                }
        }

        /// <summary>
        /// Checks to see if a list of errors contains a generic VSP error.
        /// </summary>
        /// <param name="e">The list of errors to search through.</param>
        /// <returns>True if the list of errors contains a genenric VSP error.</returns>
        public static bool isGenericVSPResponse(List<Error> e)
        {
            // A null list counts as not generic.
            if (e==null)
                return false;

            bool contains3010=false;
            bool contains3002=false;
            bool contains3003=false;
            bool contains3093=false;

             // Codes may come in any order, duplicates are harmless, and other codes are ignored.
             foreach (Error ell in e)
                 switch(ell.ErrorCode)
                 {
                     case "3010":
                         contains3010 = true;
                         break;
                     case "3002":
                         contains3002 = true;
                         break;
                     case "3003":
                         contains3003 = true;
                         break;
                     case "3093":
                         contains3093 = true;
                         break;
                 }

             // True only when all four codes appear; any three are not enough.
             return contains3010 && contains3002 && contains3003 && contains3093;
        }

        /// <summary>
        /// Gets the generic response answer.
        /// </summary>
        /// <returns>A string builder of the answer.</returns>
        public static string genericVSPAnswer() 
        {
            // Returns the finished text, shown to the user as is, so the numbering and indentation
            // are part of the message.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("You have received a VSP error.");
            sb.AppendLine("");
            sb.AppendLine("Please check the following");
            sb.AppendLine("");
            sb.AppendLine("1. Is the member ID correct?");
            sb.AppendLine("   A. Please verify on the Eyefinity website if the member ID is valid.");
            sb.AppendLine("");
            sb.AppendLine("2. Is the members information inputted correctly?");
            sb.AppendLine("   A. If the patient is the Primary. Follow the steps below.");
            sb.AppendLine("      a. Go to Patient->Patient Info.");
            sb.AppendLine("      b. See if the first and last name are spelt correctly.");
            sb.AppendLine("   B. If the patient is not the primary. Follow the steps below.");
            sb.AppendLine("      a. Go to Patient->Insurance.");
            sb.AppendLine("      b. If the \"Not the Primary Box\" is not checked off. Then go forth, and check it. Then proceed to follow the instruction I.");
            sb.AppendLine("      c. If the \"Not the Primary Box\" is checked off. Follow the steps below.");
            sb.AppendLine("         I. Input Primary's last name and then first name with a comma seperating the two and a space.");
            sb.AppendLine("            Example: Smith, John");
            sb.AppendLine("         II. Verify that the Primary's Date of Birth (DOB). Is correctly inputted, and showing up within the Authorization Page (Get VSP Info).");
            sb.AppendLine("         III. Verify that if you are using the last 4 of the SSN. Then proceed to use the Primary's SSN.");
            sb.AppendLine("");
            sb.AppendLine("3. If there is a special eligbility required for this patient?");
            sb.AppendLine("   A. Please verify on the Eyefinity website. That this member is not within having special eligbility. ");
            sb.AppendLine("");
            sb.AppendLine("4. Does your office support this patient?");
            sb.AppendLine("   A. Please verify on the Eyefinity Website. That this member/patient is supported by your office. ");
            return sb.ToString();
        }

        #region Filter Materials
        /// <summary>
        /// Filters the vsp lenses.
        /// </summary>
        /// <param name="lensstyle">The VSP lense type.</param>
        /// <param name="mat">A list of VSP lense materials.</param>
        /// <returns>True when lenses matches materials.</returns>
        public static bool passesFilter(VSP_Lens lensstyle, VSP_Lens_MaterialType mat)
        {
            // A null filter, or a material name not listed below, lets every lens through. Names
            // must match exactly, including case.
            bool ret = true;
            if (mat != null)
            {
                switch (mat.name)
                {
                    case "Glass":
                        if(!lensstyle.glass)
                            ret = false;
                        break;
                    case "Polycarbonate":
                        if (!lensstyle.polycarbonate)
                            ret = false;
                        break;
                    case "Plastic":
                        if (!lensstyle.plastic)
                            ret = false;
                        break;
                    case "Plastic Hi Index":
                        if (!lensstyle.plasticHiIndex)
                            ret = false;
                        break;
                    case "Glass Hi Index":
                        if (!lensstyle.glassHiIndex)
                            ret = false;
                        break;
                    case "Plastic Mid Index":
                        if (!lensstyle.plasticMidIndex)
                            ret = false;
                        break;
                    case "Trivex":
                        if (!lensstyle.trivex)
                            ret = false;
                        break;
                    default:
                        break;
                }
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// Filters the vsp lenses.
        /// </summary>
        /// <param name="lensstyle">The lense style being filtered.</param>
        /// <param name="mat">The materials of the lense.</param>
        /// <returns>True if lenses matches materials.</returns>
        #region Filter Materials
        public static bool passesFilter(VSP_Lens lensstyle, VSP_Lens_VisionType mat)
        {
            // Same rule as the material filter: a null filter or an unlisted name lets every lens
            // through.
            bool ret = true;
            if (mat != null)
            {
                switch (mat.name)
                {
                    case "Single Vision":
                        if (!lensstyle.singleVision)
                            ret = false;
                        break;
                    case "Bifocal":
                        if (!lensstyle.bifocal)
                            ret = false;
                        break;
                    case "Trifocal":
                        if (!lensstyle.trifocal)
                            ret = false;
                        break;
                    case "Double":
                        // "Double" rejects every lens whatever its flags.
                        ret=false;
                        break;
                    case "Progressive":
                        if (!lensstyle.progressive)
                            ret = false;
                        break;
                    case "Lenticular Single Vision":
                        if (!lensstyle.lenticularSv)
                            ret = false;
                        break;
                    case "Lenticular Bifocal":
                        if (!lensstyle.lenticularBf)
                            ret = false;
                        break;
                    case "Near Variable Focus":
                        if (!lensstyle.nearVariableFocus)
                            ret = false;
                        break;
                    default:
                        break;
                }
            }

            return ret;
        }
        #endregion
        /// <summary>
        /// Displays a dialog box with the Eyefinity error messages
        /// </summary>
        /// <param name="r">The result from a VSP API call.</param>
        public static void displayErrorMessages(VSP_Error r)
        {
            Logger.MessageBoxShow("This request was sent to Eyefinity and they returned the following: "+getErrorString(r), "Error from Eyefinity");
        }

        #region Validation Messages
        /// <summary>
        /// Gets the string version of the VSP error.
        /// </summary>
        /// <param name="e">The VSP error.</param>
        /// <returns>The string version of the VSP error.</returns>
        public static string getErrorString(VSP_Error e)
        {
            StringBuilder sb = new StringBuilder();
            // Details come first, then reasons, each on its own line.
            if (e.details != null)
            {
                foreach (VSP_ErrorDetails d in e.details)
                    sb.AppendLine(d.ToString());
            }
            if (e.reasons != null)
            {
                foreach (string s in e.reasons)
                    sb.AppendLine(s.ToString());
            }
            // The builder text already ends with a newline when it has content, so a blank line
            // comes before error. A null error or description becomes an empty line, because
            // String.Join treats null elements as empty.
            string[] strings = { sb.ToString(), e.error, e.description };
            return String.Join(System.Environment.NewLine, strings);
        }
        /// <summary>
        /// Are errors that we want to stop for?
        /// </summary>
        /// <param name="l">The errors and warnings from VSP.</param>
        /// <returns>A bool value of the function.</returns>
        public static bool stopForErrorMessages(List<VSP_Patient_Encounter_Validation_Message> l)
        {
            // True when any message is unacknowledged. An empty list gives false, and a null list
            // throws.
            bool stopfor = false;
            foreach (VSP_Patient_Encounter_Validation_Message m in l)
            {
                if (!m.acknowledged)
                    stopfor = true;
            }
            return stopfor;
        }

        /// <summary>
        /// Shows the VSP error in a message box.
        /// </summary>
        /// <param name="l">The errors and warnings from VSP.</param>
        /// <returns>The message acknoledged.</returns>
        public static List<VSP_Patient_Encounter_Validation_Message> displayErrorMessages(List<VSP_Patient_Encounter_Validation_Message> l)
        {
            // Shows each message without a line number and returns new copies in the same order;
            // the input messages are left unchanged.
            List<VSP_Patient_Encounter_Validation_Message> ret = new List<VSP_Patient_Encounter_Validation_Message>();
            foreach (VSP_Patient_Encounter_Validation_Message m in l)
                ret.Add(displayErrorMessages(m, 0));
            return ret;
        }

        /// <summary>
        /// Shows the exact message for the object.
        /// </summary>
        /// <param name="s">The VSP item object.</param>
        /// <param name="l">The Errors and warnings from VSP.</param>
        /// <returns>The message acknoledged.</returns>
        public static List<VSP_Patient_Encounter_Validation_Message> displayErrorMessages(VSP_Claim_ServiceLine s, List<VSP_Patient_Encounter_Validation_Message> l)
        {
            List<VSP_Patient_Encounter_Validation_Message> ret = new List<VSP_Patient_Encounter_Validation_Message>();
            // A null list gives an empty result instead of throwing.
            if (l != null)
            {
                foreach (VSP_Patient_Encounter_Validation_Message m in l)
                    ret.Add(displayErrorMessages(s, m));
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Shows the exact message for the object.
        /// </summary>
        /// <param name="m">The validation messages.</param>
        /// <param name="linenum">The number of the service line in VSP.</param>
        /// <returns>The message acknoledged.</returns>
        public static VSP_Patient_Encounter_Validation_Message displayErrorMessages(VSP_Patient_Encounter_Validation_Message m, int linenum = 0)
        {
            // The copy keeps the number, level and fields but not the description or category. Its
            // acknowledged flag records the outcome.
            VSP_Patient_Encounter_Validation_Message ret = new VSP_Patient_Encounter_Validation_Message();
            ret.errorNumber = m.errorNumber;
            ret.levelCode = m.levelCode;
            ret.fieldIds = m.fieldIds;
            switch (m.levelCode)
            {
                // "E" is a hard error: it is shown and never acknowledged, so stopForErrorMessages
                // will stop on it.
                case "E":
                    ret.acknowledged = false;
                    StringBuilder sb = new StringBuilder();
                    // A line number of 0 or less leaves out the service-line prefix.
                    if(linenum>0)
                        sb.Append("Service Line ").Append(linenum).Append(" => ");
                    sb.Append(m.errorNumber).Append(" => ").Append(m.description).Append(" ").AppendLine(m.category);
                    if (m.fieldIds != null && m.fieldIds.Length>0)
                    {
                        foreach (string s in m.fieldIds)
                            sb.AppendLine(s);
                    }
                    Logger.MessageBoxShow(sb.ToString());
                    break;
                case "I":
                    // "I" is a warning the user may accept; only a Yes answer acknowledges it.
                    ret.acknowledged = System.Windows.Forms.DialogResult.Yes.Equals(Logger.MessageBoxShow("Eyefinity has this concern:"+Environment.NewLine+m.errorNumber + "=> " + m.description + Environment.NewLine+ "Please press NO and correct this issue, or press YES if this is already correct.","Are you sure??",MessageBoxButtons.YesNo));
                    break;
                default:
                    // An unknown level code is treated like an error and is never acknowledged.
                    ret.acknowledged = false;
                    Logger.MessageBoxShow("Eyefinity sent an unexpected level code: "+m.levelCode + Environment.NewLine + m.errorNumber + "=> " + m.description +m.category);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Shows the exact message for the object.
        /// </summary>
        /// <param name="s">The VSP item object.</param>
        /// <param name="m">The validation messages.</param>
        /// <returns>The message acknoledged.</returns>
        public static VSP_Patient_Encounter_Validation_Message displayErrorMessages(VSP_Claim_ServiceLine s,VSP_Patient_Encounter_Validation_Message m)
        {
            // s must not be null; its lineNumber becomes the message prefix.
            return displayErrorMessages(m, s.lineNumber);
        }

        /// <summary>
        /// Convert NORMETO relational codes to VSP specific codes
        /// </summary>
        /// <param name="normetoRelation">The NORMETO relation code.</param>
        /// <returns>The Member object.</returns>
        public static string convertToVSPRelation(string normetoRelation)
        {
            string vspRelation = "Member";  // use member as default value
            VSP_Catalog_Item[] relations = VSP_Catalog_Item.getMemberRelations();
            int intrelation = relations.Length + 1;
            // The code is used as an index into the catalog relations, so "0" gives the first
            // entry's description. A non-numeric, negative or too-large code falls back to
            // "Member".
            if (Int32.TryParse(normetoRelation, out intrelation))
                if (intrelation < relations.Length && intrelation > -1)
                    return relations[intrelation].description;
            return vspRelation;
        }

        /// <summary>
        /// Unzips the gzipped VSP.
        /// </summary>
        /// <param name="s">A gzipped VSP string.</param>
        /// <returns>The unzipped VSP string.</returns>
        public static string unzip(string s)
        {
            // Null or empty input gives an empty string instead of an error.
            if (string.IsNullOrEmpty(s))
                return string.Empty;

            // Input is Base64 text of gzip data. Bad Base64 throws FormatException, and bad gzip
            // data throws InvalidDataException while reading.
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(s));
            GZipStream gz = new GZipStream(ms, CompressionMode.Decompress);
            StringBuilder sb = new StringBuilder();
            int octet = gz.ReadByte();
            while (octet > -1)
            {
                // Each byte becomes one char with the same code (0–255), so text comes out as
                // intended only when it uses one byte per character.
                sb.Append((char)octet);
                octet = gz.ReadByte();
            }
            gz.Close();
            ms.Close();
            gz.Dispose();
            ms.Dispose();
            return sb.ToString();
        }
        /// <summary>
        /// Launches the browser to print the html.
        /// </summary>
        /// <param name="html">The HTML content to print template.</param>
        public static void launchBrowserPrint(string html)
        {
            // The script comes after the content, so the print dialog opens once the page has been
            // parsed.
            launchBrowser(html + "<script type=\"text/javascript\"> window.print(); </script>");
        }
        /// <summary>
        /// Launchs the browser with html.
        /// </summary>
        /// <param name="html">The HTML printed out in the browser.</param>
        public static void launchBrowser(string html)
        {
            string tempfile = String.Empty;
            // GetTempFileName creates an empty .tmp file, and adding ".html" names a separate file
            // that the shell opens with the browser. It throws IOException when no unique name is
            // free, so the call is tried once more.
            try { tempfile = Path.GetTempFileName() + ".html"; }
            catch (IOException) { tempfile = Path.GetTempFileName() + ".html"; }
            File.WriteAllText(tempfile, html);
            try
            {
                // Starting a file path opens it with whatever program is associated with .html.
                System.Diagnostics.Process.Start(tempfile);
            }
            catch (Exception)
            {
                // The path is shown so the user can still open the file by hand.
                CustomMessageBox.ShowBox("Unable To Load Default Browser", "Please set a default browser for this user" + Environment.NewLine + Environment.NewLine +"["+tempfile+"]");
            }
        }

        /// <summary>
        /// Choses the member from a list of members.
        /// </summary>
        /// <param name="members">The limited patient list of VSP members.</param>
        /// <returns>The chosen VSP member.</returns>
        public static VSP_Member selectFromList(List<VSP_Member> members)
        {
            // A null or empty list gives null without showing a dialog.
            if (members == null || members.Count == 0)
                return null;

            // A single member is returned even if it is not valid today.
            if (members.Count == 1)
            {
				return members[0];
            }

            VSP_Member ret = null;
            int i = 0;
            foreach (VSP_Member m in members)
            {
                // Counts the members valid today and remembers the last one found.
                if (m.isValid(DateTime.Today))
                {
                    ret = m;
                    i++;
                }
            }

            // Exactly one valid member is chosen without asking.
            if (1 == i)
            {
				return ret;
            }

			// With no valid members, or several, the user picks from the whole list. If nothing is
			// picked, the result is the last valid member found, or null if there was none.
			selectForm sf = new selectForm(members, "Query returned multiple members.", "Please select a member:");
            sf.ShowDialog();
            if (sf.selectedMember != null)
                ret = (VSP_Member)sf.selectedMember;
            sf.Close();

            return ret;
        }
    }
}
