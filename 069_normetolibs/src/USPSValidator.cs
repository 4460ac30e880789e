using System;
using System.Collections.Generic;
using System.Windows.Forms;

using normeto.opti.utilities;

namespace normeto.libs
{
    public class USPSValidator
    {
        /// <summary>
        /// Selects the behaviour; only Address is defined, and the constructor hooks events only
        /// for it.
        /// </summary>
        public Type type;
        public enum Type { Address }
        public Control[] ctrlArr;
        /// <summary>
        /// Parallel to ctrlArr: the text each control held when it was entered, or null when that
        /// control should not trigger auto-validation.
        /// </summary>
        public string[] lastValueOfCtrlArr;
        public enum AddressField { Address1, Address2, City, State, Zip, ZipPlus4 };
        /// <summary>
        /// Raised by USPSValidatorForm with a null sender each time it writes a value into a
        /// control.
        /// </summary>
        public EventHandler<USPSValueSetArgs> valueSetForAddressFieldTypeEh;

        /// <summary>
        /// The Cap1st variant makes validateAddress title-case the service's reply; any value other
        /// than None enables auto-validation when a changed field is left.
        /// </summary>
        public enum AutoValidateType { None, AutoValidateCap, AutoValidateCap1st };
        /// <summary>
        /// Any value other than None lets a Validate button appear on entry; YesCap1st also
        /// title-cases the reply.
        /// </summary>
        public enum ValidateButtonVisible { None, YesCap, YesCap1st };

        private static MAX.USPS.USPSManager uspsManager;
        /// <summary>
        /// Created on first use and then reused by every instance and by getCityStateByZip.
        /// </summary>
        private static MAX.USPS.USPSManager getUspsManager()
        {
            if (uspsManager == null)
                uspsManager = new MAX.USPS.USPSManager("YOUR_USPS_USER_ID");
            return uspsManager;
        }

        private AutoValidateType atype;
        private ValidateButtonVisible btnVis;

        /// <summary>
        /// Stores the settings and, for the Address type, subscribes the enter and lost-focus
        /// handlers on each non-null control; a null or empty array leaves nothing hooked.
        /// </summary>
        public USPSValidator(Type type, Control[] ctrlArr
                             , ValidateButtonVisible _btnVis, AutoValidateType _atype,
                             EventHandler<USPSValueSetArgs> valueSetForAddressFieldTypeEh = null)
        {
            this.type = type;
            this.ctrlArr = ctrlArr;
            this.lastValueOfCtrlArr = new string[NORMETOArray.getLength<Control>(this.ctrlArr, false)];
            this.valueSetForAddressFieldTypeEh = valueSetForAddressFieldTypeEh;

            this.btnVis = _btnVis;
            this.atype = _atype;

            if (NORMETOArray.NotNullOrEmpty<Control>(this.ctrlArr))
            {
                for (int i = 0; i < ctrlArr.Length; i++)
                {
                    if (ctrlArr[i] != null)
                    {
                        Control control = ctrlArr[i];
                        if (type.Equals(Type.Address))
                        {
                            control.Enter += addressControl_Enter;
                            control.LostFocus += addressControl_LostFocus;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the control by reference in ctrlArr and returns the text stored at the same index;
        /// returns null for a non-Control argument, an unknown control or an empty array.
        /// </summary>
        public string getLastValueForControl(object control)
        {
            if (control == null || !(control is Control) || !NORMETOArray.NotNullOrEmpty<Control>(this.ctrlArr))
                return null;

            for (int i = 0; i < ctrlArr.Length; i++)
                if (control == ctrlArr[i])
                    return NORMETOArray.getItemAtIndex<string>(this.lastValueOfCtrlArr, i);

            return null;
        }

        /// <summary>
        /// Stores value at the first index whose entry is the same reference; does nothing when the
        /// control is not in ctrlArr.
        /// </summary>
        public void setLastValueForControl(object control, string value)
        {
            if (control == null || !(control is Control) || !NORMETOArray.NotNullOrEmpty<Control>(this.ctrlArr))
                return;

            for (int i = 0; i < ctrlArr.Length; i++)
                if (control == ctrlArr[i])
                {
                    NORMETOArray.setValueAtIndex<string>(this.lastValueOfCtrlArr, i, value);
                    break;
                }
        }

        /// <summary>
        /// Re-entrancy guard: set for the whole run of validateAddress and reset in its finally
        /// block; lost-focus handling is skipped while it is set.
        /// </summary>
        bool validating_address = false;
        /// <summary>
        /// Convenience overload that discards the request to refocus.
        /// </summary>
        public void validateAddress(bool alwaysDisplayPrompt, Control lastFocusControl)
        {
            bool shouldFocusOnLastControl = false;
            validateAddress(alwaysDisplayPrompt, lastFocusControl, out shouldFocusOnLastControl);
        }

        /// <summary>
        /// Works in stages: local checks build a warning text and stop early, then the service
        /// call, then a field-by-field comparison that decides whether to show the dialog. Every
        /// failure path shows a message box and then either focuses lastFocusControl or, when it is
        /// null, sets shouldFocusOnLastControl so the caller can refocus.
        /// </summary>
        public void validateAddress(bool alwaysDisplayPrompt, Control lastFocusControl, out bool shouldFocusOnLastControl)
        {
            shouldFocusOnLastControl = false;
            // With fewer than five controls, or with a run already in progress, this returns
            // without any message.
            if (validating_address || !NORMETOArray.NotNullOrEmpty<Control>(ctrlArr) || ctrlArr.Length < 5)
                return;
            try
            {
                validating_address = true;

                bool hasCity = false;
                bool hasState = false;
                bool hasZipCode = false;

                Control address1_CTRL = ctrlArr[0];
                Control address2_CTRL = null;
                if (ctrlArr[1] != null)
                    address2_CTRL = ctrlArr[1];

                Control city_CTRL = ctrlArr[2];
                Control state_CTRL = ctrlArr[3];
                Control zip_CTRL = ctrlArr[4];

                Control zipPlus4_CTRL = null;
                if (ctrlArr.Length >= 6)
                    if (ctrlArr[5] != null)
                        zipPlus4_CTRL = ctrlArr[5];

                bool shouldDisplayWarning = false;
                System.Text.StringBuilder warningBlder = new System.Text.StringBuilder();
                if (string.IsNullOrEmpty(address1_CTRL.Text))
                {
                    warningBlder.Append("Missing address line 1");
                    shouldDisplayWarning = true;
                }
                if (zip_CTRL.Text == null)
                    zip_CTRL.Text = string.Empty;

                if (address2_CTRL != null)
                    if (address2_CTRL.Text == null)
                        address2_CTRL.Text = string.Empty;

                // Any zip text of at least five characters counts as present; for example
                // "12345-6789" qualifies and "1234" does not.
                if (zip_CTRL.Text.Length >= 5)
                    hasZipCode = true;

                // City and state problems are reported only when no zip is present, because a zip
                // alone is what the request below sends when it has one.
                if (string.IsNullOrEmpty(city_CTRL.Text))
                {
                    if (!hasZipCode)
                    {
                        if (shouldDisplayWarning)
                            warningBlder.Append(Environment.NewLine);
                        warningBlder.Append("Missing city");
                        shouldDisplayWarning = true;
                    }
                }
                else
                    hasCity = true;

                if (string.IsNullOrEmpty(state_CTRL.Text))
                {
                    if (!hasZipCode)
                    {
                        if (shouldDisplayWarning)
                            warningBlder.Append(Environment.NewLine);
                        warningBlder.Append("Missing state");
                        shouldDisplayWarning = true;
                    }
                }
                else if (state_CTRL.Text.Length != 2)
                {
                    if (!hasZipCode)
                    {
                        if (shouldDisplayWarning)
                            warningBlder.Append(Environment.NewLine);
                        warningBlder.Append("State is not in the two letter format");
                        shouldDisplayWarning = true;
                    }
                }
                else
                    hasState = true;
                if (!hasZipCode)
                {
                    if (shouldDisplayWarning)
                        warningBlder.Append(Environment.NewLine);
                    warningBlder.Append("Missing zip");
                    shouldDisplayWarning = true;
                }

                if (!(hasCity && hasState != false && hasZipCode)) if (shouldDisplayWarning)
                    {
                        warningBlder.Append(Environment.NewLine);
                        warningBlder.Append("At a minimum, the address line 1 and zip are required for validation.");
                    }
                if (zipPlus4_CTRL != null)
                    if (zipPlus4_CTRL.Text == null)
                        zipPlus4_CTRL.Text = string.Empty;

                if (shouldDisplayWarning)
                {
                    CustomMessageBox.ShowBox("Address Validation: Warning", warningBlder.ToString(), true);
                    if (lastFocusControl != null)
                        lastFocusControl.Focus();
                    else
                        shouldFocusOnLastControl = true;
                    return;
                }

                MAX.USPS.USPSManager uspsMgr = USPSValidator.getUspsManager();
                MAX.USPS.Address address = new MAX.USPS.Address();
                address.Address1 = address1_CTRL.Text;
                if (address2_CTRL != null)
                    address.Address2 = address2_CTRL.Text;
                else address.Address2 = string.Empty;

                // With a zip, only its first five characters are sent and city and state are left
                // unset; without one, city and state are sent instead.
                if (!hasZipCode)
                {
                    address.City = city_CTRL.Text;
                    address.State = state_CTRL.Text;
                }
                else
                    address.Zip = zip_CTRL.Text.Substring(0, 5);

                if (zipPlus4_CTRL != null)
                    address.ZipPlus4 = zipPlus4_CTRL.Text;
                else address.ZipPlus4 = string.Empty;

                MAX.USPS.Address validatedAddress = null;
                try
                {
                    validatedAddress = uspsMgr.ValidateAddress(address);

                    string temp = validatedAddress.Address1;
                    validatedAddress.Address1 = validatedAddress.Address2;
                    validatedAddress.Address2 = temp;
                }
                catch (Exception ex)
                {
                    // A message containing the name-resolution text is reported as a connection
                    // problem; any other exception gets the generic failure text.
                    if (ex.Message.Contains("remote name could not be resolved"))
                        warningBlder.Append("Cannot connect to the validation web service. Your internet connection could be unavailable.");
                    else
                        warningBlder.Append("Address failed to validate");
                    CustomMessageBox.ShowBox("Address Validation: Warning", warningBlder.ToString(), true);
                    if (lastFocusControl != null)
                        lastFocusControl.Focus();
                    else
                        shouldFocusOnLastControl = true;
                    return;
                }

                if (validatedAddress == null)
                {
                    warningBlder.Append("Address failed to validate");
                    CustomMessageBox.ShowBox("Address Validation: Warning", warningBlder.ToString(), true);
                    if (lastFocusControl != null)
                        lastFocusControl.Focus();
                    else
                        shouldFocusOnLastControl = true;
                    return;
                }

                if (this.btnVis == ValidateButtonVisible.YesCap1st
                    || this.atype == AutoValidateType.AutoValidateCap1st)
                    lowerCase(validatedAddress);

                // Despite its name, this becomes true when any compared field differs from the
                // validated value, ignoring case, and that is what opens the dialog.
                bool addressesAreTheSame = false;
                List<USPSValueSet> uspsValueSetList = new List<USPSValueSet>();
                uspsValueSetList.Add(new USPSValueSet("Address Line 1", USPSValidator.AddressField.Address1, ctrlArr[0], validatedAddress.Address1));
                if (ctrlArr[0] != null && validatedAddress.Address1 != null)
                    if (!string.Equals(ctrlArr[0].Text.ToLower(), validatedAddress.Address1.ToLower()))
                        addressesAreTheSame = true;

                uspsValueSetList.Add(new USPSValueSet("Address Line 2", USPSValidator.AddressField.Address2, address2_CTRL != null ? ctrlArr[1] : null, validatedAddress.Address2));
                if (ctrlArr[1] != null && validatedAddress.Address2 != null)
                    if (!string.Equals(ctrlArr[1].Text.ToLower(), validatedAddress.Address2.ToLower()))
                        addressesAreTheSame = true;

                uspsValueSetList.Add(new USPSValueSet("City", USPSValidator.AddressField.City, ctrlArr[2], validatedAddress.City));
                if (ctrlArr[2] != null && validatedAddress.City != null)
                    if (!string.Equals(ctrlArr[2].Text.ToLower(), validatedAddress.City.ToLower()))
                        addressesAreTheSame = true;

                uspsValueSetList.Add(new USPSValueSet("State", USPSValidator.AddressField.State, ctrlArr[3], validatedAddress.State));
                if (ctrlArr[3] != null && validatedAddress.State != null)
                    if (!string.Equals(ctrlArr[3].Text.ToLower(), validatedAddress.State.ToLower()))
                        addressesAreTheSame = true;

                uspsValueSetList.Add(new USPSValueSet("Zip", USPSValidator.AddressField.Zip, ctrlArr[4], validatedAddress.Zip));
                // The zip+4 row has no control when position 5 is absent; the form then merges its
                // value into the zip control.
                uspsValueSetList.Add(new USPSValueSet("Zip Plus 4", USPSValidator.AddressField.ZipPlus4, zipPlus4_CTRL != null ? ctrlArr[5] : null, validatedAddress.ZipPlus4));
                // The zip control is compared with zip and zip+4 joined by a hyphen. Text "12345"
                // against validated "12345" and "6789" is compared with "12345-6789" and counts as
                // a difference. The zip+4 row is not compared on its own.
                if (ctrlArr[4] != null && !string.IsNullOrEmpty(validatedAddress.Zip))
                {
                    string validationZip = validatedAddress.Zip;
                    if (!string.IsNullOrEmpty(validatedAddress.ZipPlus4))
                        validationZip += "-" + validatedAddress.ZipPlus4;
                    if (!string.Equals(ctrlArr[4].Text.ToLower(), validationZip.ToLower()))
                        addressesAreTheSame = true;
                }
                USPSValidatorForm uspsValidatorForm = new USPSValidatorForm(this, uspsValueSetList);
                // A button click passes alwaysDisplayPrompt as true, so the dialog always appears;
                // auto-validation shows it only when something differs.
                if (addressesAreTheSame || alwaysDisplayPrompt)
                {
                    uspsValidatorForm.ShowDialog();

                    // After the dialog closes, focus moves to the control after zip in tab order,
                    // skipping one Button such as the inserted Validate button.
                    System.Windows.Forms.Control x = ctrlArr[4].Parent.GetNextControl(ctrlArr[4], true);
                    if (x is System.Windows.Forms.Button)
                    {
                        x = x.Parent.GetNextControl(x, true);
                    }

                    if (x != null)
                    {
                        x.Focus();
                    }
                }
            }
            catch (Exception)
            { }
            finally { validating_address = false; }
        }

        /// <summary>
        /// Applies the title-case helper in place to the text fields of the reply.
        /// </summary>
        private void lowerCase(MAX.USPS.Address addr)
        {
            addr.Address1 = lowerCase(addr.Address1);
            addr.Address2 = lowerCase(addr.Address2);
            addr.City = lowerCase(addr.City);
            addr.Contact = lowerCase(addr.Contact);
            addr.FirmName = lowerCase(addr.FirmName);
        }

        /// <summary>
        /// Upper-cases the first letter at the start or after a space and lower-cases every other
        /// letter; non-letters are kept, and only a space starts a new word. Examples: "123 MAIN
        /// ST" becomes "123 Main St", and "O'NEIL" becomes "O'neil" because the apostrophe does not
        /// start a new word.
        /// </summary>
        private string lowerCase(string temp)
        {
            if (string.IsNullOrEmpty(temp))
                return temp;

            bool isFirstLetterOfWord = true;

            char[] tempArr = temp.ToCharArray();

            for (int i = 0; i < tempArr.Length; i++)
            {
                if (char.IsLetter(tempArr[i]))
                    if (isFirstLetterOfWord)
                    {
                        tempArr[i] = char.ToUpper(tempArr[i]);
                        isFirstLetterOfWord = false;
                    }
                    else
                        tempArr[i] = char.ToLower(tempArr[i]);
                else
                {
                    if (tempArr[i] == ' ')
                        isFirstLetterOfWord = true;
                }

            }

            return new string(tempArr);
        }

        /// <summary>
        /// Looks up city and state for a zip through the shared manager; needs no instance.
        /// </summary>
        public static MAX.USPS.Address getCityStateByZip(string zipCode)
        {
            MAX.USPS.USPSManager uspsMgr = USPSValidator.getUspsManager();
            return uspsMgr.GetCityState(zipCode);
        }

        /// <summary>
        /// Links a control with its partner: on a Validate button it holds the address control, and
        /// on the address control it holds the button. Both keep the control's size from before the
        /// button was placed.
        /// </summary>
        public class ControlWrapper
        {
            public System.Drawing.Size orginalSize;
            public Control subControl;
            public ControlWrapper(System.Drawing.Size orginalSize, Control subControl)
            {
                this.orginalSize = orginalSize;
                this.subControl = subControl;
            }
        }

        /// <summary>
        /// Runs on entering an address control: records the text on entry and may add a Validate
        /// button to the right of the control.
        /// </summary>
        public void addressControl_Enter(object sender, EventArgs e)
        {
            if (sender == null || !(sender is Control))
                return;
            Control control = (Control)sender;
            if (ctrlArr != null && ctrlArr.Length > 4 && (control == ctrlArr[0] || control == ctrlArr[2] || control == ctrlArr[3] || control == ctrlArr[4]))
                setLastValueForControl(control, control.Text);
            else
                setLastValueForControl(control, null);
            // The handler is detached during the body and reattached at its end, so an Enter
            // raised again for this control inside the body is not handled.
            control.Enter -= addressControl_Enter;
            if (btnVis != ValidateButtonVisible.None && ctrlArr.Length > 4 && ctrlArr[0] != null
                && ctrlArr[4] != null && (!string.IsNullOrEmpty(ctrlArr[0].Text) || control == ctrlArr[0])
                && (!string.IsNullOrEmpty(ctrlArr[4].Text) || control == ctrlArr[4]))
            {
                Button button = new Button();

                button.TabStop = true;
                button.TabIndex = control.TabIndex + 1;

                button.Text = "Validate";

                System.Drawing.Size originalSize = control.Size;

                int index = NORMETOArray.GetIndex<Control>(ctrlArr, control);

                // A control not found in ctrlArr leaves the button at its default location and
                // size.
                if (index >= 0)
                {
                    System.Drawing.Point loc = new System.Drawing.Point(control.Location.X + control.Size.Width, control.Location.Y);
                    System.Drawing.Size siz = new System.Drawing.Size(70, control.Size.Height);

                    // If the 70-pixel button would pass the parent's right edge, the control
                    // shrinks by 70 and the button sits at its new right edge. Example: parent
                    // width 400 and a control at X 300 with width 120 give 300+120+70 = 490 > 400,
                    // so the control becomes 50 wide and the button is placed at X 350.
                    if ((loc.X + siz.Width > control.Parent.Size.Width))
                    {
                        control.Size = new System.Drawing.Size(control.Size.Width - siz.Width, control.Size.Height);
                        loc = new System.Drawing.Point(control.Location.X + control.Size.Width, control.Location.Y);
                    }

                    button.Location = loc;
                    button.Size = siz;
                }

                button.Cursor = Cursors.Default;
                // Cross-links button and control so the lost-focus handlers can restore the size
                // and remove the button.
                button.Tag = new ControlWrapper(originalSize, control);
                control.Tag = new ControlWrapper(originalSize, button);

                button.Click += validateAddressBtn_Click;
                button.LostFocus += validateAddressBtn_LostFocus;
                control.Parent.Controls.Add(button);
                button.BringToFront();
            }
            control.Enter += addressControl_Enter;
        }

        private void addressControl_LostFocus(object sender, EventArgs e)
        {
            if (sender == null || !(sender is Control) || validating_address)
                return;
            Control control = (Control)sender;
            // Detached while running and reattached afterwards, so a LostFocus raised for this
            // control during validation is not handled again.
            control.LostFocus -= addressControl_LostFocus;
            bool shouldFocusOnLastControl = false;
            if (atype != AutoValidateType.None && getLastValueForControl(control) != null
                && !control.Text.Equals(getLastValueForControl(control))
                && ctrlArr.Length > 3 && ctrlArr[0] != null
                && !string.IsNullOrEmpty(ctrlArr[0].Text)
                && (ctrlArr[4] != null && !string.IsNullOrEmpty(ctrlArr[4].Text)))
                validateAddress(false, null, out shouldFocusOnLastControl);

            setLastValueForControl(control, control.Text);
            Control focusedControl = NORMETOControl.FindFocusedControl(control.Parent);

            bool isLocalFocused = false;
            ControlWrapper controlWrapper = null;
            if (control.Tag != null && control.Tag is ControlWrapper)
            {
                controlWrapper = (ControlWrapper)control.Tag;
                control.Size = controlWrapper.orginalSize;

                if (controlWrapper != null && focusedControl != null && controlWrapper.subControl != null
                    && controlWrapper.subControl == focusedControl)
                    isLocalFocused = true;
            }

            // The button is kept when it has focus so that its click can run;
            // validateAddressBtn_LostFocus removes it later.
            if (!isLocalFocused && controlWrapper != null && control.Parent != null && controlWrapper.subControl != null)
                control.Parent.Controls.Remove(controlWrapper.subControl);

            control.LostFocus += addressControl_LostFocus;

            // Set when validation warned and no focus target was given, so focus returns to the
            // field being edited.
            if (shouldFocusOnLastControl)
                control.Focus();
        }

        /// <summary>
        /// Validates with the dialog always shown and passes the linked address control as the
        /// focus target on failure; the click handler stays detached until validateAddress returns.
        /// </summary>
        public void validateAddressBtn_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            button.Click -= validateAddressBtn_Click;

            Control control = null;
            if (button.Tag != null && button.Tag is ControlWrapper
                && ((ControlWrapper)button.Tag).subControl != null)
                control = ((ControlWrapper)button.Tag).subControl;
            validateAddress(true, control);
            button.Click += validateAddressBtn_Click;
        }

        /// <summary>
        /// Removes the Validate button when it loses focus, and restores the linked control's
        /// original size unless focus went back to that control.
        /// </summary>
        private void validateAddressBtn_LostFocus(object sender, EventArgs e)
        {
            if (sender == null || !(sender is Control))
                return;
            Control button = (Control)sender;
            button.LostFocus -= addressControl_LostFocus;

            Control focusedControl = NORMETOControl.FindFocusedControl(button.Parent);
            bool isLocalFocused = false;
            ControlWrapper controlWrapper = null;
            if (button.Tag != null)
                if (button.Tag is ControlWrapper)
                    controlWrapper = (ControlWrapper)button.Tag;
            Control control = null;
            if (controlWrapper != null)
                if (controlWrapper.subControl != null)
                    control = controlWrapper.subControl;
            if (control != null)
            {
                if (focusedControl != null && control == focusedControl)
                    isLocalFocused = true;
                if (!isLocalFocused)
                    control.Size = controlWrapper.orginalSize;
            }

            if (button.Parent != null)
                button.Parent.Controls.Remove(button);
        }
    }
}
