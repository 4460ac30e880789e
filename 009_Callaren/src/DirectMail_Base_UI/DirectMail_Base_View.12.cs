/*
 * Part of the form class holding static per-process state and the helpers that bind its grids and
 * combo box to backing collections. Two static form fields each pair with their own lock object,
 * and the attachments grid can be bound to and unbound from the attachment list separately from
 * the other bindings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using Newtonsoft.Json.Linq;
using Kno2.ApiTestClient.Core;
using Newtonsoft.Json;
using normeto.opti.printing;
using System.Data.Common;
using normeto.libs.DirectMail_Base;
using normeto.libs.Kno2;
using CNI_Interface;
using static normeto.libs.DirectMail_Base.DirectMail_Base_Message;
using static normeto.libs.NORMETODataGridView;


namespace Callaren.DirectMail_Base_UI
{
    public partial class DirectMail_Base_View : Form, IDirectMail_Base_View
    {
        /// <summary>
        /// Static, so this lock and the field it pairs with are shared by every instance of the
        /// form.
        /// </summary>
        private static readonly object mainForm_directMail_lockObj = new object();
        private static DirectMail_Base_View mainForm_directMail = null;
        private static readonly object mainForm_kno2_lockObj = new object();
        private static DirectMail_Base_View mainForm_kno2 = null;
        /// <summary>
        /// Static and not readonly, so any code in the class can change it for all instances.
        /// </summary>
        private static int maxMsgDisplayCount = 100;
        private static List<Type> ctrlTypeList = new List<Type>(new Type[]
        {
            typeof(TabControl),
            typeof(ComboBox),
            typeof(ListView),
            typeof(TextBox),
            typeof(Button),
            typeof(CheckBox),
            typeof(RadioButton),
            typeof(DateTimePicker)
        });

        private void assignDataSources()
        {
            this.from_existingMsg_dgv.DataSource = this.from_dgv_dt;
            this.to_existingMsg_dgv.DataSource = this.to_dgv_dt;
            this.subject_cmbBx.DataSource = this.releaseTypeList;
        }

        private void assignAttachmentsDgv_DataSource()
        {
            this.attachments_dgv.DataSource = this.composeTp_messageAttachmentList;
        }

        /// <summary>
        /// Setting null detaches the grid from the attachment list until it is assigned again.
        /// </summary>
        private void unassignAttachmentsDgv_DataSource()
        {
            this.attachments_dgv.DataSource = null;
        }

        /// <summary>
        /// The date may be null, and the method hands back the written location through the out
        /// parameter.
        /// </summary>
        public delegate void PrintRecPageToPath(int acctid, DateTime? date, string fileOutputDirectory, out string path);
    }
}
