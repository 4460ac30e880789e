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

            // Items are added in the dictionary's enumeration order, which Dictionary does not
            // guarantee to be insertion order. addTipToListViewButton finds each item by its
            // button's index, so each index must equal the position its button lands at.
            foreach (KioskButtonLink kbl in returnThis.mainButtonDictionary.Keys)
            {
                KioskCustomButton button = returnThis.mainButtonDictionary[kbl];

                ListViewItem lvi = new ListViewItem(button.name);
                lvi.Tag = button;
                listViewCustomButtonsAdded.Items.Add(lvi);

                addTipToListViewButton((KioskCustomButton)lvi.Tag);
            }

            // Setting Checked runs chkSplashUseComp_CheckedChanged only when the value changes.
            chkSplashUseComp.Checked = returnThis.splashUseCompLogo;
            // The stored image is used only when the logo is off and an image exists. With the
            // logo on, the logo is loaded; with neither, the box is left as it is.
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
            btnColorsText.ForeColor = returnThis.colorGeneralText;
            btnColorsFont.Font = returnThis.fontTypeToUse;

            btnColorsButtonsBG.BackColor = returnThis.colorButtonBack;
            btnColorsButtonsText.ForeColor = returnThis.colorButtonText;

            btnColorsBoxesBG.BackColor = returnThis.colorBoxBack;
            btnColorsBoxesText.BackColor = returnThis.colorBoxText;
            btnColorsBoxesText.ForeColor = returnThis.colorBoxText;

            pictureBoxColorsBGImage.BackColor = returnThis.colorGeneralBack;

            chkColorsUseBGImage.Checked = returnThis.usingBackgroundImage;
            // The assignment after the checkbox settles the picture whichever way its
            // CheckedChanged handler ran.
            if (returnThis.usingBackgroundImage) pictureBoxColorsBGImage.Image = Kiosk_v2.Base64ToImage(returnThis.backgroundImage);
            else pictureBoxColorsBGImage.Image = null;

            firstLoad = false;

        }

        /// <summary>
        /// This gets the login logo and puts it in the splash picture box
        /// </summary>
        private void loadCompLogoIntoPictureBox()
        {

            PictureBox addHere = pictureBoxSplash;
            

            //add the image for default login or splash
            ConfigView saveThis = DAO.ConfigDao.getSaveSetup(LineView.KIOSK);
            // FTP setups fetch the logo as PNG, then as BMP if that fails; other setups use the HQ
            // logo.
            if (saveThis != null && (saveThis.transportMethod == ConfigView.TransportMethods.FTP_LOCAL || saveThis.transportMethod == ConfigView.TransportMethods.FTP_WWW))
            {
                try
                {
                    using (Stream strm = EyeCarrot.ftpFile(admin.eye3Conn(Enums.IntegIDs.NONE, "Insight3.adminPage_integrations_kiosk.loadCompanyLogo()"), EyeCarrot.EntityType.CORPORATION, EyeCarrot.EntityNames.COMPANY, 1, EyeCarrot.FileTypes.IMAGE, EyeCarrot.Serroring.NONE, EyeCarrot.DownOrUp.CP_DOWN, 0, "logoBIG.png", true, false, true))
                    {
                        addHere.Image = new Bitmap(strm);
                    }
                }
                catch (Exception ex)
                {
                    ex.eye3().CallStack = Environment.StackTrace;
                    ex.eye3().GenerateMinidump();
                    try
                    {
                        using (Stream strm = EyeCarrot.ftpFile(admin.eye3Conn(Enums.IntegIDs.NONE, "Insight3.adminPage_integrations_kiosk.loadCompanyLogo()"), EyeCarrot.EntityType.CORPORATION, EyeCarrot.EntityNames.COMPANY, 1, EyeCarrot.FileTypes.IMAGE, EyeCarrot.Serroring.NONE, EyeCarrot.DownOrUp.CP_DOWN, 0, "logoBIG.bmp", true, false, true))
                        {
                            addHere.Image = new Bitmap(strm);
                        }
                    }
                    catch (Exception exx)
                    {
                        exx.eye3().CallStack = Environment.StackTrace;
                        exx.eye3().GenerateMinidump();
                        admin.methodCalledFrom = "Insight3.adminPage_integrations_kiosk.pictureCompanyLogoBIG_Load()";
                        System.Windows.Forms.MessageBox.Show("Could not find company logo to display. This Line will be blank.  " + Environment.NewLine + Environment.NewLine + "This could be due to there being no available logo or your Internet connection is not on" + Environment.NewLine + Environment.NewLine + ex.Message, "No Logo Found", MessageBoxButtons.OK);
                        // Both downloads failing leaves the splash box empty; the message shows
                        // the first failure's text.
                        addHere.Image = null; //no picture
                    }
                }
            }
            else
            {
                try
                {
                    addHere.Image = adminPage_settings_companyInfo_backups_2.getHqLogo();
                }
                catch (Exception lgex)
                {
                    // A failure here is recorded, and the picture keeps whatever it already had.
                    lgex.eye3().GenerateMinidump();
                }
                // The first logo loaded is cached for the image presets, only while the cache is
                // still empty.
                if (adminPage_integrations_kioskEdit_imagePresets.cachedCorpImage == null) adminPage_integrations_kioskEdit_imagePresets.cachedCorpImage = addHere.Image;

            }



     
        }

        #region loading helpers

        /// <summary>
        /// Linear lookup that returns null for a module not in moduleStrings.
        /// </summary>
        private string getModuleString(KioskSignInModules module)
        {
            for (int i = 0; i < moduleStrings.Length; i++)
            {
                if (moduleStrings[i].Key == module) return moduleStrings[i].Value;
            }
            return null;
        }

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
