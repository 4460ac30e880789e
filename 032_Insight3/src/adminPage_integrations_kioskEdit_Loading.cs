/*
 * Fills the editor's controls from the Kiosk_v2 held in returnThis. Each stored button becomes one
 * list item, with its tooltip and label, and then the splash, end, warning, color and font
 * settings are set. firstLoad stays true for the whole fill. A small lookup also gives help text
 * for each sign-in module.
 */
using normeto.libs;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Insight3
{
    public partial class adminPage_integrations_kioskEdit : Form
    {

        /// <summary>
        /// This loads the form from previous stored information and makes changes visible as well
        /// </summary>
        private void loadFormFromDictionary()
        {


            //so you dont start saving while the form is being built
            firstLoad = true;

            // List order follows the dictionary's enumeration order. addSideTips finds items
            // through button.index, so each index must point at an item already added by this
            // point.
            foreach (KioskButtonLink kbl in returnThis.mainButtonDictionary.Keys)
            {
                KioskCustomButton button = returnThis.mainButtonDictionary[kbl];

                ListViewItem lvi = new ListViewItem(button.name);
                lvi.Tag = button;
                listViewCustomButtonsAdded.Items.Add(lvi);

                addTipToListViewButton((KioskCustomButton)lvi.Tag);
            }

            chkSplashUseComp.Checked = returnThis.splashUseCompLogo;
            // The stored splash image is decoded only when the company logo is off and an image
            // exists. With the logo on, the logo is loaded instead. With the logo off and no
            // stored image, the picture box is left as it was.
            if (!(returnThis.splashUseCompLogo || returnThis.splashImage == null)) pictureBoxSplash.Image = Kiosk_v2.Base64ToImage(returnThis.splashImage);
            else if (returnThis.splashUseCompLogo) loadCompLogoIntoPictureBox();
            textBoxSplashTopText.Text = returnThis.splashText;
            textBoxSplashBottomText.Text = returnThis.splashBottomText;

            textBoxEndSuccess.Text = returnThis.successText;
            textBoxEndNotFound.Text = returnThis.notFoundText;
            textBoxEndError.Text = returnThis.errorText;

            chkWarningWarningText.Checked = returnThis.warningTextExists;
            textBoxWarningTopText.Text = returnThis.warningTitleText;
            textBoxWarningButtonText.Text = returnThis.warningButtonText;
            textBoxWarningWarningText.Text = returnThis.warningTextBoxText;

            btnColorsBGGeneral.BackColor = returnThis.colorGeneralBack;
            // Like the other color buttons, the text-color button shows its color as ForeColor.
            btnColorsText.ForeColor = returnThis.colorGeneralText;
            btnColorsFont.Font = returnThis.fontTypeToUse;

            btnColorsButtonsBG.BackColor = returnThis.colorButtonBack;
            btnColorsButtonsText.ForeColor = returnThis.colorButtonText;

            btnColorsBoxesBG.BackColor = returnThis.colorBoxBack;
            // The box text color goes to both back and fore color, matching how the color handler
            // paints this button.
            btnColorsBoxesText.BackColor = returnThis.colorBoxText;
            btnColorsBoxesText.ForeColor = returnThis.colorBoxText;

            pictureBoxColorsBGImage.BackColor = returnThis.colorGeneralBack;

            chkColorsUseBGImage.Checked = returnThis.usingBackgroundImage;
            // Without a background image the picture box is cleared, so no image from an earlier
            // load remains.
            if (returnThis.usingBackgroundImage) pictureBoxColorsBGImage.Image = Kiosk_v2.Base64ToImage(returnThis.backgroundImage);
            else pictureBoxColorsBGImage.Image = null;

            firstLoad = false;

        }


        #region loading helpers


        /// <summary>
        /// Help text by sign-in step; a step without an entry has none.
        /// </summary>
        private System.Collections.Generic.KeyValuePair<KioskSignInModules, string>[] moduleHelp = new System.Collections.Generic.KeyValuePair<KioskSignInModules, string>[0];

        /// <summary>
        /// The array is scanned in order and the first matching entry wins. With no match,
        /// including with the empty array the field starts with, the result is null.
        /// </summary>
        private string getModuleHelp(KioskSignInModules module)
        {
            for (int i = 0; i < moduleHelp.Length; i++)
            {
                if (moduleHelp[i].Key == module) return moduleHelp[i].Value;
            }
            return null;
        }

        #endregion

    }
}
