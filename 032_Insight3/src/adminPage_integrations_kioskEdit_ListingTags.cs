/*
 * Builds the tooltip text and list label for one kiosk button shown in listViewCustomButtonsAdded.
 * addTipToListViewButton picks a summary builder by page type, and each builder writes a
 * multi-line description of the page. Each builder hands its text to addSideTips, which sets it as
 * the list's tooltip and adjusts the list item at the button's index. getModuleHasXmlForUser tells
 * the sign-in summary which modules collect information from users.
 */
using normeto.libs;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Insight3
{
    public partial class adminPage_integrations_kioskEdit : Form
    {

        /// <summary>
        /// This adds the kiosk listview tip to the kiosk custom button
        /// </summary>
        private void addTipToListViewButton(KioskCustomButton kcb)
        {
            // Page types other than these four get no tooltip and no label change.
            if (kcb is KioskPageJustText) addTextAndImagePageString(kcb);
            else if (kcb is KioskPageJustImageAndText) addTextAndImagePageString(kcb);
            else if (kcb is KioskPageJustLinks) addLinksPageString(kcb);
            else if (kcb is KioskPageSignInProcedure) addSignInProcedureString(kcb);
        }

        private void addTextAndImagePageString(KioskCustomButton kcb)
        {


            // Example result for a text page: the header line "PAGE WITH TEXT", followed by
            // separate Title, Text and Button lines, each value in quotes.
            string returnThis = "PAGE WITH ";
            if (kcb is KioskPageJustText) returnThis += "TEXT";
            else if (kcb is KioskPageJustImageAndText) returnThis += "TEXT & IMAGE";

            if (kcb is KioskPageJustText)
            {
                returnThis += Environment.NewLine + "Title: \"" + ((KioskPageJustText)kcb).titleText + "\"";
                returnThis += Environment.NewLine + "Text: \"" + ((KioskPageJustText)kcb).textboxText + "\"";
                returnThis += Environment.NewLine + "Button: \"" + ((KioskPageJustText)kcb).buttonText + "\"";
            }
            else if (kcb is KioskPageJustImageAndText)
            {
                returnThis += Environment.NewLine + "Text: \"" + ((KioskPageJustImageAndText)kcb).textboxText + "\"";
                // The image-and-text page lists its button line only when the button text is
                // non-empty, and it always ends with "Image: Include".
                if (!String.IsNullOrEmpty(((KioskPageJustImageAndText)kcb).buttonText)) returnThis += Environment.NewLine + "Button: \"" + ((KioskPageJustImageAndText)kcb).buttonText + "\"";
                returnThis += Environment.NewLine + "Image: Include";
            }

            addSideTips(kcb, returnThis);
        }

        private void addLinksPageString(KioskCustomButton kcb)
        {
            string returnThis = "PAGE WITH LINKS";
            returnThis += Environment.NewLine + "Title: \"" + ((KioskPageJustLinks)kcb).titleText + "\"";
            returnThis += Environment.NewLine + "Button: \"" + ((KioskPageJustLinks)kcb).buttonText + "\"";
            // The enabled flag is true only when the links array is non-null and has at least one
            // entry.
            returnThis += Environment.NewLine + "Links Enabled = \"" + (((KioskPageJustLinks)kcb).links != null && ((KioskPageJustLinks)kcb).links.Length > 0) + "\"";
            returnThis += Environment.NewLine + "Links Keyboard = \"" + ((KioskPageJustLinks)kcb).keyboard + "\"";
            // This line reads links.Length directly, so it expects a non-null array.
            returnThis += Environment.NewLine + "Number of links = \"" + ((KioskPageJustLinks)kcb).links.Length + "\"";
            


            addSideTips(kcb, returnThis);
        }

        private void addSignInProcedureString(KioskCustomButton kcb)
        {

            string returnThis = "SIGN-IN PROCEDURE";


            returnThis += Environment.NewLine + "Modules:";
            // This counts modules that keep options filled in by the user, for the closing summary
            // line.
            int totalWithXMl = 0;
            int moduleCnt = ((KioskPageSignInProcedure) kcb).modules.Length;
            for (int i = 0; i < moduleCnt; i++)
            {
                KioskSignInModules kSIM = ((KioskPageSignInProcedure)kcb).modules[i];
                // Modules are numbered from 1 in the text, while i starts at 0.
                returnThis += Environment.NewLine + (i + 1) + ". ";
                // An unset slot, NULLINVALID, is shown as a placeholder rather than a module name.
                if (kSIM != KioskSignInModules.NULLINVALID) returnThis += getModuleString(kSIM);
                else returnThis += "[NO MODULE SELECTED]";
                if (getModuleHasXmlForUser(kSIM)) totalWithXMl++;

                
            }



            // Example: three modules, one of which takes user information, gives "1 of 3 modules
            // require information from users."
            if (totalWithXMl > 0 && totalWithXMl < moduleCnt)
            {
                returnThis += Environment.NewLine + totalWithXMl + " of " + moduleCnt + " modules require information from users.";
            }
            else if (totalWithXMl == moduleCnt)
            {
                // With zero modules both counts are 0, so this branch is taken as well.
                returnThis += Environment.NewLine + "All modules require information from users.";
            }
            else
            {
                returnThis += Environment.NewLine + "No modules require information from users.";
            }

            







            addSideTips(kcb, returnThis);
        }



        /// <summary>
        /// SetToolTip attaches one tooltip to the whole list view control, so the text from the
        /// most recent call is what shows over any item.
        /// </summary>
        private void addSideTips(KioskCustomButton theButton, string tipText)
        {
            toot.SetToolTip(listViewCustomButtonsAdded, tipText);

            //set the image and text to be little
            if (theButton.bv.useBackgroundImage) listViewCustomButtonsAdded.Items[theButton.index].ImageIndex = 0;
            if (theButton.bv.useText)
            {
                // An empty label takes the button text. Otherwise the text is appended in
                // parentheses, so "Page With Links" becomes "Page With Links ([BUTTON TEXT])".
                // Each further call appends another copy.
                if (String.IsNullOrEmpty(listViewCustomButtonsAdded.Items[theButton.index].Text)) listViewCustomButtonsAdded.Items[theButton.index].Text = theButton.bv.text;
                else listViewCustomButtonsAdded.Items[theButton.index].Text = listViewCustomButtonsAdded.Items[theButton.index].Text + " (" + theButton.bv.text + ")";
            }
        }

        /// <summary>
        /// Whether the module keeps options that the user fills in here (the modules
        /// storeCurrentSignInModuleOptions writes an XML for).
        /// </summary>
        private bool getModuleHasXmlForUser(KioskSignInModules module)
        {
            // The listed modules return true. Every other value, including NULLINVALID, returns
            // false.
            switch (module)
            {
                case KioskSignInModules.textWithCheckbox:
                case KioskSignInModules.textAndPhysicalSignature:
                case KioskSignInModules.consentForm:
                case KioskSignInModules.identifyButtonStart:
                case KioskSignInModules.identifyButtonStartNoCalendar:
                case KioskSignInModules.identifyAndScanDL:
                case KioskSignInModules.identifyIntelligently:
                case KioskSignInModules.confirmDLInfo:
                case KioskSignInModules.confirmPhoneNumbers:
                case KioskSignInModules.confirmAddress:
                case KioskSignInModules.CONFIRM_NAME:
                case KioskSignInModules.confirmHowTheyFoundUs:
                case KioskSignInModules.confirmPrefLangNation:
                case KioskSignInModules.confirmDLInfoNoPrivacySettings:
                case KioskSignInModules.confirmDLEyesAddrGenderDOB:
                case KioskSignInModules.confirmOtherDLInfo:
                case KioskSignInModules.confirmEmployment:
                case KioskSignInModules.confirmInsurance:
                case KioskSignInModules.confirmIsPatientOrGuarantor:
                case KioskSignInModules.confirmSmartphonePatientInfo:
                case KioskSignInModules.confirmDateOfBirth:
                    return true;
                default:
                    return false;
            }
        }
    }
}
