/*
 * Wraps a device grid and a title label in a user control that a grid-field container can host.
 * Construction sets the grid's account id and takes the title from the wrapped field's text.
 * ReadOnly switches every sub-control at once, and in edit mode keystrokes are rerouted to the
 * control's own key-down handling.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ElteVel;
using normeto.libs;

namespace Callaren {
    public partial class DeviceCtrl : UserControl, IGridFieldContainerControl {
        public FieldWrapper fieldWrap = null;
        public bool editMode = false;

        /// <summary>
        /// If the sub-controls can't be gathered, nothing changes. Otherwise they are marked
        /// read-only, and enable is called with the opposite flag and DataGridView as the type
        /// list.
        /// </summary>
        public bool ReadOnly {
            set {
                List<Control> subControls = null;
                if (!NORMETOControl.getAllSubControls(this, ref subControls)) return;

                NORMETOControl.setReadOnly(value, subControls);

                List<Type> noEditControlTypes = new List<Type>();
                noEditControlTypes.Add(typeof(DataGridView));

                NORMETOControl.enable(!value, noEditControlTypes, subControls);
            }
        }
        public DeviceGridField DeviceGF {
            get { return deviceGF; }
            set { this.deviceGF = value; }
        }
        
        public override string Text {
            get { return deviceGF.Text; }
            set { deviceGF.Text = value; }
        }

        public DeviceCtrl() {
            InitializeComponent();

        }
        /// <summary>
        /// Passing false skips building the child controls, which init can build later. Until then
        /// deviceGF and titleLbl are null.
        /// </summary>
        public DeviceCtrl(bool initializeComponent) {
            if (initializeComponent) InitializeComponent();
        }
        public DeviceCtrl(FieldWrapper fieldWrap, int acctid, bool initializeComponent = true) : this(initializeComponent) {
            this.fieldWrap = fieldWrap;
            deviceGF.Acctid = acctid;

            // The label keeps its designer text "Title:" unless the field has non-empty text.
            if (fieldWrap != null && fieldWrap.field != null && !String.IsNullOrEmpty(fieldWrap.field.text)) titleLbl.Text = fieldWrap.field.text;
        }
        public void init() {
            InitializeComponent();
        }
        /// <summary>
        /// Outside edit mode this returns false, so the key goes through normal processing. In edit
        /// mode it calls the protected OnKeyDown by reflection with keyData (key plus modifiers),
        /// then returns true to mark the key as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (!editMode) return false;
            System.Reflection.MethodInfo eventMethodInfo = this.GetType().GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            eventMethodInfo.Invoke(this, new object[] { new KeyEventArgs(keyData) });

            return true;
        }
        public void setData(String val) {
            this.deviceGF.setData(val);
        }
    }
}
