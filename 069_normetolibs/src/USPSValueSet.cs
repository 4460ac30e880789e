/*
 * Holds one row of the validation dialog: the field, its input control, the validated value and,
 * once shown and saved, its list item and the value written.
 */
using System;
using System.Windows.Forms;

namespace normeto.libs
{
    public class USPSValueSet
    {
        public bool enabled;
        public string valueName;
        public USPSValidator.AddressField addressFieldType;
        /// <summary>
        /// Null marks a field without an input control; USPSValidatorForm then merges the value
        /// into another field.
        /// </summary>
        public Control ctrl;
        public string validValue;

        public ListViewItem lvi;
        public string newValue;

        public USPSValueSet(string valueName, USPSValidator.AddressField addressFieldType, Control ctrl, string validValue)
        {
            this.enabled = false;
            this.valueName = valueName;
            this.addressFieldType = addressFieldType;
            this.ctrl = ctrl;
            this.validValue = validValue;
        }
    }

    public class USPSValueSetArgs : EventArgs
    {
        public USPSValueSet uspsValueSet;
        public USPSValueSetArgs(USPSValueSet uspsValueSet)
        {
            this.uspsValueSet = uspsValueSet;
        }
    }
}
