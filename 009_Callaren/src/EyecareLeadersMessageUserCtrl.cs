/*
 * Shows one hl7_record in two tabs: a list of the Crystal data items it imported or exported, and
 * the raw text of its first message. A caller passes the record to load, which stores it in hl7Rec
 * and rebuilds the list. Each row is built from one CrystalDataIdentifier and keeps that
 * identifier in its Tag. Double-clicking a row reads the Tag back and asks NORMETOAdmin.Admin to
 * open the matching main page. Changes to dataLv and msgRtb are wrapped in
 * UIHelper.UIThreadInvokeSync.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.Import;
using normeto.opti.utilities;

namespace Callaren
{
    public partial class EyecareLeadersMessageUserCtrl : UserControl
    {
        #region Data
            public EyecareLeadersLog parentForm;
            /// <summary>
            /// Set only by load; dataLv_reload and getCrystalDataIdentifierLvi both read it, so
            /// load must run before either produces rows.
            /// </summary>
            hl7_record hl7Rec;
        #endregion 

        #region Constructors
            public EyecareLeadersMessageUserCtrl()
            {
                InitializeComponent();
            }
        #endregion 

        #region Methods
            #region Public
                public void load(hl7_record hl7Rec)
                {
                    this.hl7Rec = hl7Rec;
                    // The list is rebuilt before the message text is set, so a null record still
                    // clears the old rows.
                    dataLv_reload();
                    // The Rich Text box is written only when there is a first message with text;
                    // otherwise it keeps whatever text it already had.
                    if (hl7Rec != null && ValneVo.NotNullOrEmpty(hl7Rec.msgList) && !string.IsNullOrEmpty(hl7Rec.msgList[0].Message))
                    {
                        UIHelper.UIThreadInvokeSync(this, delegate()
                        {
                            msgRtb.Text = hl7Rec.msgList[0].Message;
                        });
                    }
                }
            #endregion

            #region Private
                #region DataLv
                        private void dataLv_reload()
                        {
                            UIHelper.UIThreadInvokeSync(this, delegate()
                            {
                                // Clearing comes before the null check, so load(null) leaves an
                                // empty list rather than the previous record's rows.
                                dataLv.Items.Clear();
                            });
                            if (hl7Rec == null) return;
                            // Stays null until ValneVo.Add is given its first item, so the range
                            // is added only when NotNullOrEmpty says items were collected.
                            List<ListViewItem> lviList = null;
                            //Build Data Imorts/Exports
                            if (ValneVo.NotNullOrEmpty(hl7Rec.crystalDataIdentList))
                            {
                                foreach (CrystalDataIdentifier f in hl7Rec.crystalDataIdentList) ValneVo.Add(ref lviList, getCrystalDataIdentifierLvi(f));
                            }
                            if (ValneVo.NotNullOrEmpty(lviList)) 
                            {
                                UIHelper.UIThreadInvokeSync(this, delegate()
                                {
                                    dataLv.Items.AddRange(lviList.ToArray());
                                });
                            }
                        }

                        /// <summary>
                        /// Builds a three-cell row: data kind, direction and date. For example, an
                        /// Invoice identifier on an OMP09 record whose time is 14:07 gives
                        /// "Invoice", "Exported" and a date ending in "2:07 PM". Reads hl7Rec.type,
                        /// so it relies on dataLv_reload having returned early for a null record.
                        /// </summary>
                        private ListViewItem getCrystalDataIdentifierLvi(CrystalDataIdentifier dataImportIdent)
                        {
                            if (dataImportIdent == null) return null;
                            string[] temp = new string[3];
                            // Any DataType other than the four tested here is labelled "Unknown".
                            string tempItemText = "Unknown";
                            if (dataImportIdent.DataType.Equals(Import.CrystalDataType.Patient)) tempItemText = "Patient";
                            else if (dataImportIdent.DataType.Equals(Import.CrystalDataType.MedComp)) tempItemText = "MedComp";
                            else if (dataImportIdent.DataType.Equals(Import.CrystalDataType.MedCompRx)) tempItemText = "MedCompRx";
                            else if (dataImportIdent.DataType.Equals(Import.CrystalDataType.Invoice)) tempItemText = "Invoice";
                            temp[0] = tempItemText;
                            // The direction comes from the record's message type, not from the
                            // identifier, so every row of one record shows the same action.
                            tempItemText = "Unknown";
                            if (hl7Rec.type.Equals(hl7_record.hl7_record_type.ORUR01) || hl7Rec.type.Equals(hl7_record.hl7_record_type.OMI23)
                                || hl7Rec.type.Equals(hl7_record.hl7_record_type.MFN) || hl7Rec.type.Equals(hl7_record.hl7_record_type.RQA)) tempItemText = "Imported";
                            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.OMP09)) tempItemText = "Exported";
                            temp[1] = tempItemText;
                            // With "h:mm tt" the hour has no leading zero and ends in AM or PM; an
                            // identifier without a date gets an empty cell.
                            temp[2] = dataImportIdent.Date.HasValue ? dataImportIdent.Date.Value.ToString("MM/dd/yyyy h:mm tt") : string.Empty;
                            ListViewItem tempLvi = new ListViewItem(temp);
                            // The Tag is what dataLv_DoubleClick casts back to find the patient,
                            // date or invoice to open.
                            tempLvi.Tag = dataImportIdent;
                            return tempLvi;
                        }

                        private void dataLv_DoubleClick(object sender, EventArgs e)
                        {
                            // The `is` test also rejects a null Tag, and only the first selected
                            // row is used.
                            if (dataLv.SelectedItems != null && dataLv.SelectedItems.Count >= 1 && dataLv.SelectedItems[0].Tag != null && dataLv.SelectedItems[0].Tag is CrystalDataIdentifier)
                            {
                                CrystalDataIdentifier dataImportIdent = (CrystalDataIdentifier)dataLv.SelectedItems[0].Tag;
                                if (dataImportIdent.DataType.Equals(Import.CrystalDataType.Patient))
                                {
                                    // Each kind needs a patient id; if any value the page needs is
                                    // missing, the double-click does nothing.
                                    if (!dataImportIdent.PatId.HasValue) return;
                                    NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Patient, (int)dataImportIdent.PatId.Value));
                                }
                                else if (dataImportIdent.DataType.Equals(Import.CrystalDataType.MedComp))
                                {
                                    // MedComp and MedCompRx open the same MEDCOMP_CDB page with
                                    // the patient id and the identifier's date.
                                    if (!dataImportIdent.PatId.HasValue || !dataImportIdent.Date.HasValue) return;
                                    NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.MEDCOMP_CDB, (int)dataImportIdent.PatId.Value, dataImportIdent.Date.Value));
                                }
                                else if (dataImportIdent.DataType.Equals(Import.CrystalDataType.MedCompRx))
                                {
                                    if (!dataImportIdent.PatId.HasValue || !dataImportIdent.Date.HasValue) return;
                                    NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.MEDCOMP_CDB, (int)dataImportIdent.PatId.Value, dataImportIdent.Date.Value));
                                }
                                else if (dataImportIdent.DataType.Equals(Import.CrystalDataType.Invoice))
                                {
                                    // An invoice page needs both the patient id and the invoice
                                    // Id.
                                    if (!dataImportIdent.PatId.HasValue || !dataImportIdent.Id.HasValue) return;
                                    NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.Invoice, (int)dataImportIdent.PatId.Value, (int)dataImportIdent.Id.Value));
                                }
                            }
                        }
                #endregion
            #endregion
        #endregion
    }
}
