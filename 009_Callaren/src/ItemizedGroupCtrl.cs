/*
 * Base user control for itemized-group views. Its nested Settings holds a Mode and an account id.
 * setup stores the settings and registers this control in their object list.
 */
using normeto.libs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Callaren
{
    public class ItemizedGroupCtrl : UserControl
    {
        protected Settings uiSettings;
        public Settings UiSettings
        {
            get { return uiSettings; }
        }

        public enum Mode
        {
            AllPatients, Patient
        }

        private System.ComponentModel.IContainer components = null;



        public ItemizedGroupCtrl() : base()
        {
            InitializeComponent();
        }



        public virtual void setup(Settings settings)
        {
            uiSettings = settings;
            // Replaces any existing objList with a new one-element list that holds only this
            // control. Whatever objList held before setup is discarded.
            uiSettings.objList = new List<object>(new object[] { this });
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }



        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }



        public class Settings : UISettings
        {
            protected Mode mode;

            public Settings(Mode mode, int acctid) : base(acctid)
            {
                this.mode = mode;
            }
        }
    }
}
