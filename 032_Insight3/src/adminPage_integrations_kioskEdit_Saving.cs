/*
 * Turns the editor's controls back into a Kiosk_v2 and manages the list of custom buttons.
 * kioskSave first writes the open details panel into the selected item's Tag, then builds a fresh
 * Kiosk_v2 in returnThis from the general controls and from every item's Tag. Selecting a button
 * stores the panel into the previously selected item and loads the new one;
 * currentlySelectedButtonIndex records which item the panel belongs to, with -1 meaning none. The
 * add, delete and move handlers keep each KioskCustomButton.index and KioskLink.index equal to the
 * item's list position. The remaining handlers update the previews, edit links through the links
 * dialog and explain sign-in modules.
 */
using normeto.libs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Insight3
{
    public partial class adminPage_integrations_kioskEdit : Form
    {

        #region helper and saving

        /// <summary>
        /// Gets info from form and prgrams and figures everything out all perty eennit
        /// </summary>
        private void kioskSave()
        {

            //before saving, have to set the button 
            if (currentlySelectedButtonIndex != -1) storeCurrentButtonIntoButtonListView();

            // A new object replaces returnThis, so any field not assigned below keeps whatever a
            // new Kiosk_v2 starts with. For example, splashImage stays unset when the company logo
            // is used.
            returnThis = new Kiosk_v2();


            //set the dictionary mainButtons
            returnThis.mainButtonDictionary = new Dictionary<KioskButtonLink, KioskCustomButton>();

            //all items in the listview will be a KioskCustomButton
            returnThis.splashUseCompLogo = chkSplashUseComp.Checked;
            // The splash picture is encoded only when the company logo is not used.
            if (!returnThis.splashUseCompLogo) returnThis.splashImage = Kiosk_v2.ImageToBase64(pictureBoxSplash.Image);
            returnThis.splashText = textBoxSplashTopText.Text;
            returnThis.splashBottomText = textBoxSplashBottomText.Text;
            returnThis.successText = textBoxEndSuccess.Text;
            returnThis.notFoundText = textBoxEndNotFound.Text;
            returnThis.errorText = textBoxEndError.Text;
            // Whether a warning exists depends only on the warning text being non-empty, not on
            // chkWarningWarningText. The title and button texts are copied only in that case.
            returnThis.warningTextExists = !string.IsNullOrEmpty(textBoxWarningWarningText.Text);
            if (returnThis.warningTextExists)
            {
                returnThis.warningTitleText = textBoxWarningTopText.Text;
                returnThis.warningTextBoxText = textBoxWarningWarningText.Text;
                returnThis.warningButtonText = textBoxWarningButtonText.Text;
            }

            returnThis.colorGeneralBack = btnColorsBGGeneral.BackColor;
            returnThis.colorGeneralText = btnColorsText.ForeColor;
            returnThis.fontTypeToUse = btnColorsFont.Font;
            returnThis.colorButtonBack = btnColorsButtonsBG.BackColor;
            returnThis.colorButtonText = btnColorsButtonsText.ForeColor;
            returnThis.colorBoxBack = btnColorsBoxesBG.BackColor;
            returnThis.colorBoxText = btnColorsBoxesText.ForeColor;
            returnThis.usingBackgroundImage = chkColorsUseBGImage.Checked;
            // The background image is encoded only when the check box is on.
            if (returnThis.usingBackgroundImage) returnThis.backgroundImage = Kiosk_v2.ImageToBase64(pictureBoxColorsBGImage.Image);



            // Each list item becomes one dictionary entry. The key records the page type and
            // index, and the value is the page object from the Tag, so pages follow the current
            // list.
            foreach (ListViewItem lvi in listViewCustomButtonsAdded.Items)
            {
                KioskCustomButton buttonInList = (KioskCustomButton)lvi.Tag;

                KioskButtonLink addThis = new KioskButtonLink();
                // Sign-in is tested first. A page matching none of the four classes keeps the
                // key's default type.
                if (buttonInList is KioskPageSignInProcedure)   addThis.type = KioskButtonType.SignIn;
                else if (buttonInList is KioskPageJustText)     addThis.type = KioskButtonType.JustText;
                else if (buttonInList is KioskPageJustImageAndText) addThis.type = KioskButtonType.JustImageAndText;
                else if (buttonInList is KioskPageJustLinks)    addThis.type = KioskButtonType.JustLinks;
                // The index comes from the page itself, and the add, delete and move handlers keep
                // it equal to the item's position.
                addThis.index = buttonInList.index;

                returnThis.mainButtonDictionary.Add(addThis, buttonInList);
            }


        }


        /// <summary>
        /// Gets button data and stores it into selected button tag
        /// </summary>
        private void storeCurrentButtonIntoButtonListView()
        {

            // The visuals are read back from the details panel, and the button image is encoded
            // from its picture box.
            KioskButtonVisuals addVisuals = new KioskButtonVisuals(btnDetailsBG.ForeColor, btnDetailsText.BackColor,
                chkDetailsUseButtonImage.Checked, chkDetailsStretch.Checked, Kiosk_v2.ImageToBase64(pictureBoxDetailsButtonImage.Image),
                chkDetailsUseText.Checked, textBoxDetailsButtonText.Text, chkDetailsBorder.Checked);
            KioskCustomButton addToTag = null;
            

            // Each branch builds a new page object of the same class as the current Tag. The name
            // comes from the item text, so a rename carries over. The index is
            // currentlySelectedButtonIndex, the item's list position.
            if (listViewCustomButtonsAdded.Items[currentlySelectedButtonIndex].Tag is KioskPageJustText)
            {
                addToTag = new KioskPageJustText(listViewCustomButtonsAdded.Items[currentlySelectedButtonIndex].Text,
                    addVisuals, currentlySelectedButtonIndex, textBoxDetailsPageEditTitleText.Text,
                    textBoxDetailsPageEditTextBoxText.Text, textBoxDetailsPageEditButtonText.Text, (float) numDetailsFontSize.Value);
            }
            else if (listViewCustomButtonsAdded.Items[currentlySelectedButtonIndex].Tag is KioskPageJustImageAndText)
            {
                addToTag = new KioskPageJustImageAndText(listViewCustomButtonsAdded.Items[currentlySelectedButtonIndex].Text, addVisuals,
                    currentlySelectedButtonIndex, textBoxDetailsPageEditTextBoxText.Text,
                    textBoxDetailsPageEditButtonText.Text, Kiosk_v2.ImageToBase64(pictureBoxDetailsPageEdit.Image), (float)numDetailsFontSize.Value);
            }
            else if (listViewCustomButtonsAdded.Items[currentlySelectedButtonIndex].Tag is KioskPageJustLinks)
            {
                // The second text argument is passed as an empty string. The links come from
                // listViewDetailsLinks in display order.
                addToTag = new KioskPageJustLinks(listViewCustomButtonsAdded.Items[currentlySelectedButtonIndex].Text, addVisuals,
                    currentlySelectedButtonIndex, textBoxDetailsLinksTitle.Text, "", textBoxDetailsLinksButton.Text,
                    getArrayOfLinks(), (float) numDetailsLinksTextSize.Value, chkDetailsLinksKeyboard.Checked);
            }
            else if (listViewCustomButtonsAdded.Items[currentlySelectedButtonIndex].Tag is KioskPageSignInProcedure)
            {

                // The selected module's options are stored first, so the wrappers read below hold
                // the latest edits.
                if (listViewAddedModules.SelectedItems.Count > 0) storeCurrentSignInModuleOptions();

                addToTag = new KioskPageSignInProcedure(
                    listViewCustomButtonsAdded.Items[currentlySelectedButtonIndex].Text,
                    addVisuals,
                    currentlySelectedButtonIndex,
                    getArrayOfSignInModules(),
                    getDictionaryForSignInModules(),
                    chkDetailsSignInTouchKeyboard.Checked,
                    textBoxDetailsSignInNote.Text
                    );
                
            }

            // The old Tag is replaced rather than changed in place.
            listViewCustomButtonsAdded.Items[currentlySelectedButtonIndex].Tag = addToTag;


        }

        /// <summary>
        /// Gets the dictionary that stores the xml for modules
        /// </summary>
        private Dictionary<KioskSignInModules, string> getDictionaryForSignInModules()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each module may appear
            // only once in listViewAddedModules. Every Tag there must be a KioskModuleWrapper.
            Dictionary<KioskSignInModules, string> returnThis = new Dictionary<KioskSignInModules, string>();
            for (int i = 0; i < listViewAddedModules.Items.Count; i++)
            {
                KioskModuleWrapper wrapper = (KioskModuleWrapper) listViewAddedModules.Items[i].Tag;
                returnThis.Add(wrapper.module, wrapper.xml);
            }

            return returnThis;
        }

        private KioskSignInModules[] getArrayOfSignInModules()
        {
            // The module order is the list order, which is the order the sign-in steps are stored
            // in.
            KioskSignInModules[] returnThis = new KioskSignInModules[listViewAddedModules.Items.Count];
            for (int i = 0; i < returnThis.Length; i++)
            {
                returnThis[i] = ((KioskModuleWrapper) listViewAddedModules.Items[i].Tag).module;
            }

            return returnThis;

        }


        /// <summary>
        /// Takes the links attached to each kiosk links button and returns in array style for saving
        /// </summary>
        private KioskLink[] getArrayOfLinks()
        {
            // Items whose Tag is not a KioskLink are skipped. The rest keep their list order.
            List<KioskLink> returnThis = new List<KioskLink>();

            foreach (ListViewItem lvi in listViewDetailsLinks.Items)
            {

                if (lvi.Tag is KioskLink) returnThis.Add((KioskLink) lvi.Tag);

            }

            return returnThis.ToArray();

        }

        #endregion











        #region saving and closing

        /// <summary>
        /// Asks if you really want to close without saving if you havent saved the last one made
        /// </summary>
        private void adminPage_integrations_kioskEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Without a save, the user is asked to confirm. Choosing Cancel sets e.Cancel, which
            // keeps the form open.
            if (!savedOnExit)
            {
                DialogResult answer =  MessageBox.Show("Unsaved changes will be lost!" + Environment.NewLine + "Are you sure?", "Leave Without Saving?", MessageBoxButtons.OKCancel);
                if (answer == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        #endregion










        #region add new buttons

        /// <summary>
        /// This adds a new Page With Just Text to the Kiosk button list
        /// </summary>
        private void btnAddJustText_Click(object sender, EventArgs e)
        {
            //create the list view item
            ListViewItem lvi = new ListViewItem("Page With Only Text");

            //create the visuals class
            KioskButtonVisuals visuals = new KioskButtonVisuals(Color.Black, Color.White, false, false,
                null, true, "[BUTTON TEXT]", true);

            //create the kioskpage
            KioskPageJustText returnThis = new KioskPageJustText("Page With Only Text", visuals,
                listViewCustomButtonsAdded.Items.Count, "Top Text", "Text Box Text", "Button At Bottom Text", 12);

            //set the tag of the list view item to the just-text-page
            lvi.Tag = returnThis;

            //add it to the list view and auto select it
            listViewCustomButtonsAdded.Items.Add(lvi);
            // The new page's index was taken as Items.Count before Add, which is the position it
            // lands at. The tip must come after Add, because addSideTips reads Items[index].
            addTipToListViewButton((KioskCustomButton)lvi.Tag); //add tip will get the name and image and text on there
            // Selecting the new item runs the selection handler, which loads the new page into the
            // details panel.
            autoSelectNewlyCreatedButton();
        }

        /// <summary>
        /// This adds a new Page With Just Text &amp; Images to the Kiosk button list
        /// </summary>
        private void btnAddTextAndImage_Click(object sender, EventArgs e)
        {
            //create the list view item
            ListViewItem lvi = new ListViewItem("Page With Text & Image");


            //create the visuals class
            KioskButtonVisuals visuals = new KioskButtonVisuals(Color.Black, Color.White, false, false,
                null, true, "[BUTTON TEXT]", true);

            //create the kioskpage
            KioskPageJustImageAndText returnThis = new KioskPageJustImageAndText("Page With Text & Image", visuals,
                listViewCustomButtonsAdded.Items.Count, "Text Box Text", "Button Text", null, 12);

            
            

            //set the tag of the list view item to the text-and-image-page
            lvi.Tag = returnThis;

            //add it to the list view and auto select it
            listViewCustomButtonsAdded.Items.Add(lvi);
            // As with the text page, the index equals the new position and the tip is added after
            // the item.
            addTipToListViewButton((KioskCustomButton)lvi.Tag); //add tip will get the name and image and text on there
            // Selecting the new item runs the selection handler, which loads the new page into the
            // details panel.
            autoSelectNewlyCreatedButton();
        }

        /// <summary>
        /// This adds a new Page With Links to the Kiosk button list
        /// </summary>
        private void btnAddPageWithLinks_Click(object sender, EventArgs e)
        {

            //create the list view item
            ListViewItem lvi = new ListViewItem("Page With Links");

            //create the visuals class
            KioskButtonVisuals visuals = new KioskButtonVisuals(Color.Black, Color.White, false, false,
                null, true, "[BUTTON TEXT]", true);

            //create the kioskpage
            KioskPageJustLinks returnThis = new KioskPageJustLinks("Page With Links", visuals, listViewCustomButtonsAdded.Items.Count,
                "Top Text", "Text Box Text", "Button Text", new KioskLink[0], 12, false);

            //set the tag of the list view item to the links-page
            lvi.Tag = returnThis;

            //add it to the list view and auto select it
            listViewCustomButtonsAdded.Items.Add(lvi);
            // The links page starts with an empty links array, so its tooltip shows zero links.
            addTipToListViewButton((KioskCustomButton) lvi.Tag); //add tip will get the name and image and text on there
            // Selecting the new item runs the selection handler, which loads the new page into the
            // details panel.
            autoSelectNewlyCreatedButton();
        }

        #endregion























        #region editing the sign ins and their modules

        /// <summary>
        /// Every current selection is cleared before the last item is selected, so exactly one
        /// button ends up selected. Each change raises the list's selection event.
        /// </summary>
        private void autoSelectNewlyCreatedButton()
        {
            foreach (ListViewItem lvi in listViewCustomButtonsAdded.SelectedItems)
            {
                lvi.Selected = false;
            }
            listViewCustomButtonsAdded.Items[listViewCustomButtonsAdded.Items.Count - 1].Selected = true;
        }

        private void listViewCustomButtonsAdded_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (currentlySelectedButtonIndex != -1) //do not store from listview {being in the process of initializing the listview} to itself
            {
                // The panel still holds the previous button, so it is written into that item
                // before currentlySelectedButtonIndex is overwritten below.
                storeCurrentButtonIntoButtonListView();
            }
            else
            {
                // Coming from no selection, this restores the controls that
                // enableDisableButtonSelected(false) turned off.
                enableDisableButtonSelected(true);
            }



            if (listViewCustomButtonsAdded.SelectedItems.Count != 0)
            {
                // From here on the panel belongs to this item, and any earlier module selection no
                // longer applies.
                currentlySelectedButtonIndex = listViewCustomButtonsAdded.SelectedIndices[0];
                currentlySelectedSignInModuleIndex = -1;

                 KioskCustomButton kcb = (KioskCustomButton) listViewCustomButtonsAdded.SelectedItems[0].Tag;

                //write the button values (bv) to the page
                btnDetailsBG.BackColor = kcb.bv.buttonColor;
                // Both detail buttons get the button and text colors, so together they preview the
                // finished button.
                btnDetailsText.BackColor = kcb.bv.buttonColor;
                btnDetailsBG.ForeColor = kcb.bv.textColor;
                btnDetailsText.ForeColor = kcb.bv.textColor;
                pictureBoxDetailsButtonImage.Image = Kiosk_v2.Base64ToImage(kcb.bv.backgroundImage);
                chkDetailsUseButtonImage.Checked = kcb.bv.useBackgroundImage;
                chkDetailsStretch.Checked = kcb.bv.stretchImage;
                chkDetailsBorder.Checked = kcb.bv.useBorder;
                chkDetailsUseText.Checked = kcb.bv.useText;
                // With button text off, the text box is emptied rather than showing the stored
                // text.
                if (chkDetailsUseText.Checked) textBoxDetailsButtonText.Text = kcb.bv.text;
                else textBoxDetailsButtonText.Text = "";

                //if its JUST TEXT OR TEXT & IMAGE then go into those options
                if (kcb is KioskPageJustText || kcb is KioskPageJustImageAndText)
                {
                    groupBoxDetailsPageEdit.Visible = true;
                    groupBoxModules.Visible = false;
                    groupBoxDetailsSignInProcedureEdit.Visible = false;
                    groupBoxDetailsLinks.Visible = false;
                    groupBoxModuleEdit.Visible = false;

                    // A text page shows the title box and hides the image controls. The
                    // image-and-text page does the reverse.
                    if (kcb is KioskPageJustText)
                    {
                        textBoxDetailsPageEditTitleText.Visible = true;
                        pictureBoxDetailsPageEdit.Visible = false;
                        btnDetailsPageEditFindImage.Visible = false;

                        textBoxDetailsPageEditTitleText.Text = ((KioskPageJustText) kcb).titleText;
                        textBoxDetailsPageEditTextBoxText.Text = ((KioskPageJustText)kcb).textboxText;
                        textBoxDetailsPageEditButtonText.Text = ((KioskPageJustText)kcb).buttonText;
                        numDetailsFontSize.Value = (decimal) ((KioskPageJustText)kcb).textSize;
                    }
                    else if (kcb is KioskPageJustImageAndText)
                    {
                        textBoxDetailsPageEditTitleText.Visible = false;
                        pictureBoxDetailsPageEdit.Visible = true;
                        btnDetailsPageEditFindImage.Visible = true;

                        textBoxDetailsPageEditTextBoxText.Text = ((KioskPageJustImageAndText)kcb).textboxText;
                        textBoxDetailsPageEditButtonText.Text = ((KioskPageJustImageAndText)kcb).buttonText;
                        pictureBoxDetailsPageEdit.Image = Kiosk_v2.Base64ToImage(((KioskPageJustImageAndText)kcb).image);
                    }
                }
                else if (kcb is KioskPageJustLinks) //if its JUST LINKS put that option
                {
                    groupBoxDetailsPageEdit.Visible = false;
                    groupBoxModules.Visible = false;
                    groupBoxDetailsLinks.Visible = true;
                    groupBoxDetailsSignInProcedureEdit.Visible = false;
                    groupBoxModuleEdit.Visible = false;

                    textBoxDetailsLinksTitle.Text = ((KioskPageJustLinks) kcb).titleText;
                    textBoxDetailsLinksButton.Text = ((KioskPageJustLinks)kcb).buttonText;
                    numDetailsLinksTextSize.Value = (decimal)((KioskPageJustLinks)kcb).textSize;
                    chkDetailsLinksKeyboard.Checked = ((KioskPageJustLinks)kcb).keyboard;
                    // The links list is rebuilt from the page, each item holding its KioskLink in
                    // Tag for getArrayOfLinks.
                    listViewDetailsLinks.Items.Clear();
                    foreach (KioskLink kl in ((KioskPageJustLinks)kcb).links)
                    {
                        ListViewItem addMe = new ListViewItem(kl.title);
                        addMe.Tag = kl;
                        listViewDetailsLinks.Items.Add(addMe);
                    }
                }
                else if (kcb is KioskPageSignInProcedure) //if its SIGN IN PROCEDURE, put those options 
                {
                    groupBoxDetailsPageEdit.Visible = false;
                    groupBoxModules.Visible = true;
                    groupBoxDetailsLinks.Visible = false;
                    groupBoxDetailsSignInProcedureEdit.Visible = true;
                    groupBoxModuleEdit.Visible = false;

                    textBoxDetailsSignInNote.Text = ((KioskPageSignInProcedure) kcb).note;
                    chkDetailsSignInTouchKeyboard.Checked = ((KioskPageSignInProcedure)kcb).onScreenKeyboard;

                    //reset the listView for Added Module Stuff
                    if (listViewAddedModules.SelectedItems.Count > 0) listViewAddedModules.SelectedItems[0].Selected = false;
                    // Selections are cleared before the lists are emptied, so no module stays
                    // selected from the previous page.
                    if (listViewNOTAddedModules.SelectedItems.Count > 0) listViewNOTAddedModules.SelectedItems[0].Selected = false;
                    listViewAddedModules.Items.Clear();
                    listViewNOTAddedModules.Items.Clear();
                    textBoxModuleExplain.Text = "";

                    //set the lists of Added Module Stuff from the current page being panned to
                    foreach (KioskSignInModules kSIM in ((KioskPageSignInProcedure)kcb).modules) //get the kiosk modules out into the saved list view
                    {
                        // Added modules are listed in their stored order, and each Tag wraps the
                        // module with its options. The dictionary indexer throws
                        // KeyNotFoundException if a module has no entry in signInModuleOptions.
                        ListViewItem addThis = new ListViewItem(getModuleString(kSIM));
                        addThis.Tag = new KioskModuleWrapper(kSIM, ((KioskPageSignInProcedure)kcb).signInModuleOptions[kSIM]);
                        listViewAddedModules.Items.Add(addThis);
                    }

                    // Every module in moduleStrings that is not already added goes to the
                    // not-added list. Its Tag there is the bare enum value, not a wrapper.
                    for (int i = 0; i < moduleStrings.Length; i++) //go through the proper listing to make sure the not saved ones appear in the right list view (not saved list view)
                    {
                        KioskSignInModules kSIM = moduleStrings[i].Key;

                        // NULLINVALID and SAVEPATIENT are never offered as choices.
                        if (kSIM == KioskSignInModules.NULLINVALID || kSIM == KioskSignInModules.SAVEPATIENT) continue;
                        if (!KioskModuleWrapper.listViewContains(listViewAddedModules, kSIM))
                        {
                            ListViewItem addThis = new ListViewItem(moduleStrings[i].Value);
                            addThis.Tag = kSIM;
                            listViewNOTAddedModules.Items.Add(addThis);
                        }
                    }
                }
            }
            else
            {
                //if there is no selection
                currentlySelectedButtonIndex = -1;
                // With nothing selected, the panel belongs to no button, so the next selection
                // only loads and does not store.
                enableDisableButtonSelected(false);
            }
        }

        /// <summary>
        /// This enables all of the controls after one thing is actually selected
        /// </summary>
        private void enableDisableButtonSelected(bool enable)
        {
            // This one flag governs the rename, delete and move buttons together with the detail
            // and module group boxes.
            btnRenameButton.Enabled = enable;
            btnDeleteSelectedButton.Enabled = enable;
            btnMoveUp.Enabled = enable;
            btnMoveDown.Enabled = enable;
            groupBoxEditDetails.Visible = enable;
            groupBoxModules.Visible = enable;
            groupBoxModuleEdit.Visible = enable;
        }
        
        #endregion



        #region settings from editinsg buttons on right

        private void chkDetailsUseButtonImage_CheckedChanged(object sender, EventArgs e)
        {
             btnDetailsFindImage.Enabled = chkDetailsUseButtonImage.Checked;
            chkDetailsStretch.Enabled = chkDetailsUseButtonImage.Checked;
            pictureBoxDetailsButtonImage.Enabled = chkDetailsUseButtonImage.Checked;

            // With no image the preview takes the button's background color, so it still shows the
            // plain button.
            pictureBoxDetailsButtonImage.BackColor = chkDetailsUseButtonImage.Checked ? Color.Transparent : btnDetailsBG.BackColor;

            if (!chkDetailsUseButtonImage.Checked)
            {
                // Unchecking the option discards the chosen image. The next store then encodes an
                // empty picture box.
                pictureBoxDetailsButtonImage.Image = null;
            }
        }

        private void chkDetailsStretch_CheckedChanged(object sender, EventArgs e)
        {
            // Stretch fills the box exactly; otherwise Zoom keeps the aspect ratio.
            pictureBoxDetailsButtonImage.SizeMode = chkDetailsStretch.Checked ? PictureBoxSizeMode.StretchImage : PictureBoxSizeMode.Zoom;
        }

        
        private void chkDetailsUseText_CheckedChanged(object sender, EventArgs e)
        {
            textBoxDetailsButtonText.Enabled = chkDetailsUseText.Checked;

        }

        private void chkSplashUseComp_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSplashUseComp.Checked)
            {
                btnSplashFindImage.Enabled = false;
                loadCompLogoIntoPictureBox();
            }
            else
            {
                btnSplashFindImage.Enabled = true;
                // Unchecking the logo restores the splash image last stored in returnThis, if
                // there is one.
                if (returnThis.splashImage != null) pictureBoxSplash.Image = Kiosk_v2.Base64ToImage(returnThis.splashImage);
            }

        }

        private void chkColorsUseBGImage_CheckedChanged(object sender, EventArgs e)
        {
            btnColorsFindBGImage.Enabled = chkColorsUseBGImage.Checked;
            if (chkColorsUseBGImage.Checked)
            {
                // The stored background image is shown again only if returnThis has one.
                if (returnThis.backgroundImage != null) pictureBoxColorsBGImage.Image = Kiosk_v2.Base64ToImage(returnThis.backgroundImage);
            }
            else
            {
                pictureBoxColorsBGImage.Image = null;
            }
        }






        /// <summary>
        /// This handler is shared by the color buttons, and sender decides which previews change.
        /// For example, picking a color through btnColorsBGGeneral paints six controls: three
        /// buttons and three picture boxes. Each background/text pair shows both colors, so it
        /// previews the combination.
        /// </summary>
        private void buttonsToChangeColors_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.AnyColor = true;
            cd.AllowFullOpen = true;

            
            if (cd.ShowDialog() == DialogResult.OK)

            {
                Color theColor = cd.Color;
                // The color is copied out before Dispose. The else branch also disposes the dialog
                // when it is cancelled.
                cd.Dispose();

                if (sender == btnColorsBGGeneral)
                {
                    btnColorsBGGeneral.BackColor = theColor;
                    btnColorsText.BackColor = theColor;
                    btnColorsFont.BackColor = theColor;
                    pictureBoxColorsBGImage.BackColor = theColor;
                    pictureBoxSplash.BackColor = theColor;
                    pictureBoxDetailsPageEdit.BackColor = theColor;
                }
                else if (sender == btnColorsText) //sender is btnColorsText
                {
                    btnColorsBGGeneral.ForeColor = theColor;
                    btnColorsText.ForeColor = theColor;
                    btnColorsFont.ForeColor = theColor;
                }
                else if (sender == btnColorsBoxesBG)
                {
                    btnColorsBoxesBG.BackColor = theColor;
                    btnColorsBoxesText.BackColor = theColor;
                 }
                else if (sender == btnColorsBoxesText)
                {
                    btnColorsBoxesBG.ForeColor = theColor;
                    btnColorsBoxesText.ForeColor = theColor;
                }
                else if (sender == btnColorsButtonsBG)
                {
                    btnColorsButtonsBG.BackColor = theColor;
                    btnColorsButtonsText.BackColor = theColor;
                }
                else if (sender == btnColorsButtonsText)
                {
                    btnColorsButtonsBG.ForeColor = theColor;
                    btnColorsButtonsText.ForeColor = theColor;
                }
                else if (sender == btnDetailsBG)
                {
                    btnDetailsBG.BackColor = theColor;
                    btnDetailsText.BackColor = theColor;
                    pictureBoxDetailsButtonImage.BackColor = theColor;
                }
                else if (sender == btnDetailsText) //sender is btnDetailsText
                {
                    btnDetailsBG.ForeColor = theColor;
                    btnDetailsText.ForeColor = theColor;
                }
            }
            else cd.Dispose();
        }

   

        private void btnColorsFont_Click(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.FontMustExist = true;
            fd.ShowColor = false;
            fd.ShowEffects = false;
            fd.AllowVerticalFonts = false;
            // With the same minimum and maximum, only a size of 10 can be picked.
            fd.MaxSize = 10;
            fd.MinSize = 10;

            if (fd.ShowDialog() == DialogResult.OK)
            {
                // The new font takes the chosen family and size, but keeps the current style of
                // btnColorsFont.
                btnColorsFont.Font = new Font(fd.Font, btnColorsFont.Font.Style);
            }

            fd.Dispose();
            
        }

        private void buttonToFindImage_Click(object sender, EventArgs e)
        {
            // A null result means nothing was chosen, and every picture box is left unchanged.
            Image retrievMe = adminPage_integrations_kioskEdit_imagePresets.findImage(admin);
            if (retrievMe != null)
            {
                if (sender == btnColorsFindBGImage) pictureBoxColorsBGImage.Image = retrievMe;
                else if (sender == btnDetailsFindImage) pictureBoxDetailsButtonImage.Image = retrievMe;
                else if (sender == btnDetailsPageEditFindImage) pictureBoxDetailsPageEdit.Image = retrievMe;
                else if (sender == btnSplashFindImage) pictureBoxSplash.Image = retrievMe;
            }
        }
       
        #endregion


        #region move buttons
    
        /// <summary>
        /// This will delete a button on the list box from kiosk 
        /// </summary>
        private void btnDeleteSelectedButton_Click(object sender, EventArgs e)
        {
            // Example: deleting index 1 of four buttons moves the later buttons' indices from 2
            // and 3 down to 1 and 2. After Remove, each index again equals its position.
            if (listViewCustomButtonsAdded.SelectedItems.Count == 1)
            {
                int selectedButtonIndex = listViewCustomButtonsAdded.SelectedIndices[0];
                listViewCustomButtonsAdded.SelectedItems[0].Selected = false;

                //reset indexes so that they are correct ONLY after deleting (for placement in the array of buttons)
                for (int i = selectedButtonIndex + 1; i < listViewCustomButtonsAdded.Items.Count; i++)
                {
                    ((KioskCustomButton)listViewCustomButtonsAdded.Items[i].Tag).index--;
                }

                listViewCustomButtonsAdded.Items[selectedButtonIndex].Remove();
                // Clearing the index stops kioskSave from storing the panel into whichever item
                // now sits at the deleted position.
                currentlySelectedButtonIndex = -1;

                // Rebuilding returnThis right away makes the saved kiosk match the shortened list.
                kioskSave();
            }
        }



        /// <summary>
        /// This will rename a button from the 'add a new button'
        /// </summary>
        private void btnRenameButton_Click(object sender, EventArgs e)
        {
            if (listViewCustomButtonsAdded.SelectedItems.Count == 1)
            {
                invPage_snapName invPage_snapName = new invPage_snapName(invPage_snapName.SnapNamePurpose.KioskButtonEdit);
                invPage_snapName.nameBox.Focus();
                invPage_snapName.nameBox.Text = listViewCustomButtonsAdded.SelectedItems[0].Text;
                invPage_snapName.ShowDialog();

                // The dialog reports a cancel by returning the literal "USER CANCELLED", so that
                // exact text cannot be used as a name.
                if (invPage_snapName.returnThis != "USER CANCELLED")
                {
                    // The list text and the page's name are kept equal, since
                    // storeCurrentButtonIntoButtonListView builds the page name from the item
                    // text.
                    listViewCustomButtonsAdded.SelectedItems[0].Text = invPage_snapName.returnThis;
                    ((KioskCustomButton)listViewCustomButtonsAdded.SelectedItems[0].Tag).name = invPage_snapName.returnThis;
                    // The placeholder button text is replaced by the new name; any text the user
                    // typed is kept.
                    if (textBoxDetailsButtonText.Text.Equals("[BUTTON TEXT]")) textBoxDetailsButtonText.Text = invPage_snapName.returnThis;
                }
            }
        }

        private void chkDetailsBorder_CheckedChanged(object sender, EventArgs e)
        {
            // The border preview follows the check box, which storeCurrentButtonIntoButtonListView
            // reads as useBorder.
            pictureBoxDetailsButtonImage.BorderStyle = chkDetailsBorder.Checked ? BorderStyle.FixedSingle : BorderStyle.None;
        }

        /// <summary>
        /// Move the button ontop of the list view (in Kiosk)
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {

            //if it isn't the first item in the list view, move everything up
            int swapThis = listViewCustomButtonsAdded.SelectedIndices[0];
            // SelectedIndices[0] needs a selected button, and the first button cannot move up.
            if (swapThis != 0)
            {
                // If the selection handler is wired to this list, deselecting first stores the
                // panel into this item's Tag before the clone is made.
                listViewCustomButtonsAdded.Items[swapThis].Selected = false;

                ListViewItem moveListYes = (ListViewItem)listViewCustomButtonsAdded.Items[swapThis].Clone();

                listViewCustomButtonsAdded.Items.RemoveAt(swapThis);
                listViewCustomButtonsAdded.Items.Insert(swapThis - 1, moveListYes);
                // Example: moving index 2 up places the clone at 1 and the displaced button at 2.
                // The two index assignments below set 1 and 2 to match.
                listViewCustomButtonsAdded.Items[swapThis - 1].Selected = true;

                ((KioskCustomButton)listViewCustomButtonsAdded.Items[swapThis - 1].Tag).index = swapThis - 1;
                ((KioskCustomButton)listViewCustomButtonsAdded.Items[swapThis].Tag).index = swapThis;


            }



        }


        

        /// <summary>
        /// Move the selected button down in the list view (in Kiosk)
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {

            //if it isnt the last item in the list view, then move things down
            int swapThis = listViewCustomButtonsAdded.SelectedIndices[0];
            // The last button cannot move down. Otherwise the steps mirror moving up, with both
            // affected indices reset to their new positions.
            if (swapThis != listViewCustomButtonsAdded.Items.Count - 1)
            {
                listViewCustomButtonsAdded.Items[swapThis].Selected = false;

                ListViewItem moveListYes = (ListViewItem)listViewCustomButtonsAdded.Items[swapThis].Clone();

                listViewCustomButtonsAdded.Items.RemoveAt(swapThis);
                listViewCustomButtonsAdded.Items.Insert(swapThis + 1, moveListYes);
                listViewCustomButtonsAdded.Items[swapThis + 1].Selected = true;

                
                ((KioskCustomButton)listViewCustomButtonsAdded.Items[swapThis + 1].Tag).index = swapThis + 1;
                ((KioskCustomButton)listViewCustomButtonsAdded.Items[swapThis].Tag).index = swapThis;


            }


        }




        #endregion








        #region editing links items

        /// <summary>
        /// A new link goes to the end, with index equal to its position, and starts enabled and
        /// visible.
        /// </summary>
        private void btnDetailsLinksAdd_Click(object sender, EventArgs e)
        {
            ListViewItem addMe = new ListViewItem("New Link");
            addMe.Tag = new KioskLink();
            ((KioskLink)addMe.Tag).index = listViewDetailsLinks.Items.Count;
            ((KioskLink)addMe.Tag).title = "New Link";
            ((KioskLink)addMe.Tag).enabled = true;
            ((KioskLink)addMe.Tag).visible = true;
            listViewDetailsLinks.Items.Add(addMe);

        }

        private void listViewDetailsLinks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete, edit and move are enabled only when exactly one link is selected.
            bool enable = listViewDetailsLinks.SelectedIndices.Count == 1;
            btnDetailsLinksDelete.Enabled = enable;
            btnDetailsLinksEdit.Enabled = enable;
            btnDetailsLinksMoveDown.Enabled = enable;
            btnDetailsLinksMoveUp.Enabled = enable;
        }

        /// <summary>
        /// Later links have their indices lowered by one before removal, so each index still equals
        /// its position afterwards.
        /// </summary>
        private void btnDetailsLinksDelete_Click(object sender, EventArgs e)
        {
            if (listViewDetailsLinks.SelectedItems.Count == 1)
            {
                int selectedLinkIndex = listViewDetailsLinks.SelectedIndices[0];
                listViewDetailsLinks.SelectedItems[0].Selected = false;

                //reset indexes so that they are correct ONLY after deleting (for placement in the array of buttons)
                for (int i = selectedLinkIndex + 1; i < listViewDetailsLinks.Items.Count; i++)
                {
                    ((KioskLink)listViewDetailsLinks.Items[i].Tag).index--;
                }

                listViewDetailsLinks.Items[selectedLinkIndex].Remove();
            }
        }

        private void btnDetailsLinksMoveUp_Click(object sender, EventArgs e)
        {

            //if it isn't the first item in the list view, move everything up
            int swapThis = listViewDetailsLinks.SelectedIndices[0];
            // Swapping a link with its neighbour resets both indices to their new positions, as
            // with buttons.
            if (swapThis != 0)
            {
                listViewDetailsLinks.Items[swapThis].Selected = false;

                ListViewItem moveListYes = (ListViewItem)listViewDetailsLinks.Items[swapThis].Clone();

                listViewDetailsLinks.Items.RemoveAt(swapThis);
                listViewDetailsLinks.Items.Insert(swapThis - 1, moveListYes);
                listViewDetailsLinks.Items[swapThis - 1].Selected = true;

                ((KioskLink)listViewDetailsLinks.Items[swapThis - 1].Tag).index = swapThis - 1;
                ((KioskLink)listViewDetailsLinks.Items[swapThis].Tag).index = swapThis;
            }

        }

        private void btnDetailsLinksMoveDown_Click(object sender, EventArgs e)
        {
            //if it isnt the last item in the list view, then move things down
            int swapThis = listViewDetailsLinks.SelectedIndices[0];
            // The last link cannot move down. Otherwise the clone goes one place lower and both
            // affected indices are reset.
            if (swapThis != listViewDetailsLinks.Items.Count - 1)
            {
                listViewDetailsLinks.Items[swapThis].Selected = false;

                ListViewItem moveListYes = (ListViewItem)listViewDetailsLinks.Items[swapThis].Clone();

                listViewDetailsLinks.Items.RemoveAt(swapThis);
                listViewDetailsLinks.Items.Insert(swapThis + 1, moveListYes);
                listViewDetailsLinks.Items[swapThis + 1].Selected = true;


                ((KioskLink)listViewDetailsLinks.Items[swapThis + 1].Tag).index = swapThis + 1;
                ((KioskLink)listViewDetailsLinks.Items[swapThis].Tag).index = swapThis;
            }
        }

        private void btnDetailsLinksEdit_Click(object sender, EventArgs e)
        {
            if (listViewDetailsLinks.SelectedItems.Count == 1)
            {

                if (listViewDetailsLinks.SelectedItems[0].Tag is KioskLink)
                {
                    // The dialog changes this same KioskLink, and only when OK is pressed.
                    adminPage_integrations_kioskEdit_Links editLinks = new adminPage_integrations_kioskEdit_Links(admin, (KioskLink) listViewDetailsLinks.SelectedItems[0].Tag);
                    editLinks.ShowDialog();
                    // returnThis is the object that was passed in, so the Tag keeps that instance.
                    listViewDetailsLinks.SelectedItems[0].Tag = editLinks.returnThis;
                    editLinks.Dispose();
                    // With a links page selected, this stores the panel into the page, picking up
                    // the edited link, and reloads the links list so a changed title shows.
                    listViewCustomButtonsAdded_SelectedIndexChanged(null, null);
                }
            }
        }

        #endregion



        #region signin stuff

        private void listViewNOTAddedModules_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewNOTAddedModules.SelectedItems.Count == 1)
            {
                // Tags in the not-added list are bare module values, so the cast goes straight to
                // the enum.
                textBoxModuleExplain.Text = explainModule((KioskSignInModules)listViewNOTAddedModules.SelectedItems[0].Tag);
                groupBoxDetailsPageEdit.Visible = false;
                groupBoxModules.Visible = true;
                groupBoxDetailsLinks.Visible = false;
                groupBoxDetailsSignInProcedureEdit.Visible = true;
                groupBoxModuleEdit.Visible = false;
            }
        }

        #endregion



    }
}
