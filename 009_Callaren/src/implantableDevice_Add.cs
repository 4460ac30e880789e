/*
 * Provides the add/edit form for an implantable device record: status, start and end dates, a
 * device ID, fields that depend on the issuing agency, and the UDI text. load copies a wrapper's
 * values into the controls. save copies the controls back into the shared implantableDeviceWrap
 * and, when asked, generates a UDI, looks it up and parses it, writes to the database and closes
 * the form. Generating a UDI from the fields and parsing fields from a UDI both run on a
 * BackgroundWorker. While they run, the form disables its controls through controlList and
 * typeList, then marshals its UI updates back to the UI thread. The three agency panels sit at the
 * same position, and the agency combo box decides which one is visible.
 */
using ElteVel;
using VelteRix;
using normeto.libs;
using AccessGudidWS = normeto.libs.AccessGudidWS;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// Add / Edit Implantable Device form
    /// </summary>
    public partial class implantableDevice_Add : Form, normeto.libs.I_AuditLog_Control
    {
        /// <summary>
        /// The working copy that load reads from and that save, generateUdiFromFields and
        /// parseFieldsFromUdi write to. Callers read the result through ImplantableDeviceWrap after
        /// the form closes.
        /// </summary>
        implantableDeviceWrapper implantableDeviceWrap;

        /// <summary>
        /// Filled with every sub-control in the parameterless constructor. It is static, so each
        /// instance of this form shares the same list, and NORMETOControl.enable uses it to turn
        /// controls off and on around lookups.
        /// </summary>
        private static List<Control> controlList = null;

        /// <summary>
        /// These control types are passed with controlList to NORMETOControl.enable when the form
        /// switches between busy and idle.
        /// </summary>
        private static List<Type> typeList = new List<Type> { typeof(NumericUpDown), typeof(TextBox), typeof(RichTextBox), 
            typeof(CheckBox), typeof(ListView), typeof(Button), typeof(DateTimePicker), typeof(ComboBox) };

        /// <summary>
        /// Set by the two-argument constructor. When true, the date pickers start at their minimum
        /// values and load writes no audit-log View entry.
        /// </summary>
        private bool readOnly;

        /// <summary>
        /// Read-only access to the edited wrapper, for example after ShowDialog returns OK from a
        /// successful save.
        /// </summary>
        public implantableDeviceWrapper ImplantableDeviceWrap { get { return implantableDeviceWrap; } }

        /// <summary>
        /// Only reachable through the public constructors, which chain to it, so controls, lists
        /// and combo items always exist before load runs.
        /// </summary>
        private implantableDevice_Add()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            InitializeComponent();
            // Collects the controls after InitializeComponent has created them; calling it earlier
            // would collect nothing.
            NORMETOControl.getAllSubControls(this, ref controlList);

            // The combo holds the enum values themselves, so later Equals checks and SelectedItem
            // assignments compare enum values directly rather than display strings.
            iaCmbBx.Items.Add(ImplantableDevice.DeviceIdIssuingAgency.GS1);
            iaCmbBx.Items.Add(ImplantableDevice.DeviceIdIssuingAgency.HIBCC);
            iaCmbBx.Items.Add(ImplantableDevice.DeviceIdIssuingAgency.ICCBBA);

            // Selecting index 0 raises SelectedIndexChanged, which shows the GS1 panel and hides
            // the other two, since all three panels overlap.
            iaCmbBx.SelectedIndex = 0;            

            // Status items come from SelectableItem.status, and save and load map between them and
            // codes with SelectableItem.getCode and setCode.
            statusCmbBx.Items.AddRange(normeto.opti.utilities.SelectableItem.status);
            statusCmbBx.SelectedIndex = 0;

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }
        /// <summary>
        /// Opens the form in editable mode.
        /// </summary>
        public implantableDevice_Add(implantableDeviceWrapper implantableDeviceWrap) : this(implantableDeviceWrap, false) { }
        /// <summary>
        /// Chains to the private constructor first, so every control exists before readOnly
        /// handling and load run.
        /// </summary>
        public implantableDevice_Add(implantableDeviceWrapper implantableDeviceWrap, bool readOnly)
            : this()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            this.readOnly = readOnly;
            // Runs before load, so pickers that load later sets get real values, while the rest
            // stay at their minimum.
            if (this.readOnly) NORMETOControl.setDateTimePickerValuesToMin(this);

            // Keeps the result of BasicUtilities.clone instead of the caller's reference. When the
            // caller passes null, the next lines build an empty wrapper.
            if (implantableDeviceWrap != null) this.implantableDeviceWrap = BasicUtilities.clone(implantableDeviceWrap, true, true);
            // These three checks ensure the wrapper, MrImplantableDevice and implantableDevice are
            // non-null, so load and save can dereference the chain freely.
            if (this.implantableDeviceWrap == null) this.implantableDeviceWrap = new implantableDeviceWrapper();
            if (this.implantableDeviceWrap.MrImplantableDevice == null) this.implantableDeviceWrap.MrImplantableDevice = new MedRecImplantableDevice();
            if (this.implantableDeviceWrap.MrImplantableDevice.implantableDevice == null) this.implantableDeviceWrap.MrImplantableDevice.implantableDevice = new ImplantableDevice();
            // Clears both the top and bottom sections of the form, then fills both from the
            // wrapper.
            load(this.implantableDeviceWrap, true, true, true);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Disposed by Dispose when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        #region event handlers

        /// <summary>
        /// Handle click event of deviceIdSearchBtn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deviceIdSearchBtn_Click(object sender, EventArgs e)
        {
            // Shows the finder modally and copies only the chosen result's deviceId. Cancelling
            // the finder or selecting nothing leaves deviceIdTB unchanged.
            implantableDevice_Finder f = new implantableDevice_Finder();
            if (f.ShowDialog() != DialogResult.OK) return;

            if (f.SelectedResult == null) return;
            deviceIdTB.Text = f.SelectedResult.deviceId;
        }

        /// <summary>
        /// Handle selected index changed event of iaCmbBx
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iaCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All three panels share one location, so the method hides them all first and then
            // shows at most one. An item that matches none of the agencies leaves every panel
            // hidden.
            iaGs1Panel.Visible = false;
            iaHibccPanel.Visible = false;
            iaIccbbaPanel.Visible = false;

            if (ImplantableDevice.DeviceIdIssuingAgency.GS1.Equals(iaCmbBx.SelectedItem)) iaGs1Panel.Visible = true;
            else if (ImplantableDevice.DeviceIdIssuingAgency.HIBCC.Equals(iaCmbBx.SelectedItem)) iaHibccPanel.Visible = true;
            else if (ImplantableDevice.DeviceIdIssuingAgency.ICCBBA.Equals(iaCmbBx.SelectedItem)) iaIccbbaPanel.Visible = true;
        }

        /// <summary>
        /// Handle checked changed event of iaHibccExpirationDaySpecifiedCB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iaHibccExpirationDaySpecifiedCB_CheckedChanged(object sender, EventArgs e)
        {
            // Hour specified depends on day specified. Unchecking Day also unchecks Hour. That
            // change raises the Hour handler, whose condition is then false, so the two handlers
            // do not loop.
            if (!iaHibccExpirationDaySpecifiedCB.Checked && iaHibccExpirationHourSpecifiedCB.Checked) iaHibccExpirationHourSpecifiedCB.Checked = false;
        }

        /// <summary>
        /// Handle checked changed event of iaHibccExpirationHourSpecifiedCB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iaHibccExpirationHourSpecifiedCB_CheckedChanged(object sender, EventArgs e)
        {
            // The reverse rule: checking Hour while Day is unchecked checks Day. For example, if
            // only Hour is clicked, both boxes end up checked.
            if (!iaHibccExpirationDaySpecifiedCB.Checked && iaHibccExpirationHourSpecifiedCB.Checked) iaHibccExpirationDaySpecifiedCB.Checked = true;
        }

        /// <summary>
        /// Handle checked changed event of iaIccbbaBloodBagCB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iaIccbbaBloodBagCB_CheckedChanged(object sender, EventArgs e)
        {
            // A blood bag keeps only the MPHO lot number editable. save and load skip the serial
            // number, distinct identification number and both dates when this box is checked.
            iaIccbbaSerialNumberTB.Enabled = iaIccbbaDistinctIdentificationNumberTB.Enabled = iaIccbbaExpirationDTP.Enabled = iaIccbbaManufacturingDTP.Enabled = !iaIccbbaBloodBagCB.Checked;
        }

        /// <summary>
        /// Handle click event of generateUdiFromFieldsBtn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void generateUdiFromFieldsBtn_Click(object sender, EventArgs e)
        {
            generateUdiFromFields();
        }

        /// <summary>
        /// Handle click event of parseFieldsFromUdiBtn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void parseFieldsFromUdiBtn_Click(object sender, EventArgs e)
        {
            parseFieldsFromUdi();
        }

        /// <summary>
        /// Handle click event of saveBtn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveBtn_Click(object sender, EventArgs e)
        {
            // A fresh tracker per click. With every flag set to true, save looks up the UDI, saves
            // to the database and closes the form when it succeeds.
            NORMETOErrorTracker errTracker = new NORMETOErrorTracker();
            save(true, true, true, true, ref errTracker);
        }

        /// <summary>
        /// Handle click event of clearBtn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clearBtn_Click(object sender, EventArgs e)
        {
            // Resets both the top section (status and dates) and the bottom section (device
            // fields, UDI and result lists).
            clear(true, true);
        }

        /// <summary>
        /// Handle click event of cancelBtn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        /// <summary>
        /// Clear 
        /// </summary>
        /// <param name="clearTop"></param>
        /// <param name="clearBottom"></param>
        private void clear(bool clearTop, bool clearBottom)
        {
            // With both flags false there is nothing to reset.
            if (!clearTop && !clearBottom) return;

            if (clearTop)
            {
                // Resets the status to the first item. Start date becomes today and checked; end
                // date becomes today but unchecked, so save reads it as null.
                statusCmbBx.SelectedIndex = 0;
                startDTP.Checked = true;
                startDTP.Value = DateTime.Today;
                endDTP.Checked = true;
                endDTP.Value = DateTime.Today;
                endDTP.Checked = false;
            }

            if (clearBottom)
            {
                // Clears the text and date fields of all three agency panels, not just the visible
                // one, so switching agency after a clear shows no stale values.
                deviceIdTB.Text = string.Empty;
                
                iaGs1ManufacturingDTP.Checked = true;
                iaGs1ManufacturingDTP.Value = DateTime.Today;
                iaGs1ExpirationDTP.Checked = true;
                iaGs1ExpirationDTP.Value = DateTime.Today;
                iaGs1LotNumberTB.Text = string.Empty;
                iaGs1SerialNumberTB.Text = string.Empty;

                deviceIdTB.Text = string.Empty;

                iaHibccLotNumberTB.Text = string.Empty;
                iaHibccExpirationDTP.Checked = true;
                iaHibccExpirationDTP.Value = DateTime.Today;
                iaHibccExpirationDaySpecifiedCB.Checked = false;
                iaHibccExpirationHourSpecifiedCB.Checked = false;
                iaHibccSerialNumberTB.Text = string.Empty;
                iaHibccManufacturingDTP.Checked = true;
                iaHibccManufacturingDTP.Value = DateTime.Today;

                // Unchecking Blood Bag raises its handler, which re-enables the ICCBBA serial,
                // distinct identification number and date controls.
                iaIccbbaBloodBagCB.Checked = false;
                deviceIdTB.Text = string.Empty;
                
                iaIccbbaSerialNumberTB.Text = string.Empty;
                iaIccbbaDistinctIdentificationNumberTB.Text = string.Empty;
                iaIccbbaExpirationDTP.Checked = true;
                iaIccbbaExpirationDTP.Value = DateTime.Today;
                iaIccbbaManufacturingDTP.Checked = true;
                iaIccbbaManufacturingDTP.Value = DateTime.Today;
                iaIccbbaMphoLotNumberTB.Text = string.Empty;

                // Also empties the UDI box and all three result lists, so earlier lookup output
                // does not remain next to new fields.
                udiRTB.Text = string.Empty;
                lookupResultLV.Items.Clear();
                parsedResultLV.Items.Clear();
                snomedResultLV.Items.Clear();
            }
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="wrap"></param>
        /// <param name="shouldClear"></param>
        /// <param name="loadTop"></param>
        /// <param name="loadBottom"></param>
        private void load(implantableDeviceWrapper wrap, bool shouldClear, bool loadTop, bool loadBottom)
        {
            // Loads the top section (status and dates) and/or the bottom section (device fields,
            // UDI and results) from wrap. With both flags false the method does nothing, not even
            // the clear.
            if (!loadTop && !loadBottom) return;
            // The background workers pass shouldClear false, because they already cleared the
            // bottom section before starting the lookup.
            if (shouldClear) clear(loadTop, loadBottom);

            // A null wrapper or null MrImplantableDevice leaves the controls exactly as the
            // optional clear left them.
            if (wrap == null || wrap.MrImplantableDevice == null) return;

            #region audit log
            // A View entry is written only when audit logging is on, the form is editable, and
            // both acctid and fid are positive. A new wrapper with zero IDs logs nothing.
            if (AuditLog_Status.auditLogIsEnabled()
                && !readOnly
                && wrap.acctid > 0
                && wrap.fid > 0)
            {
                AuditLog_RecordAction ara = new AuditLog_RecordAction(wrap.acctid, null, false, wrap.fid, null, "ehr_file", 0, NORMETOAdmin.DataType.ImplantableDevice, NORMETOAdmin.DataActionType.View);
                ara.description = "Displaying Implantable Device";
                AuditLog_RecordAction.add(ara);
            }
            #endregion

            #region top

            if (loadTop)
            {
                // An empty or null status code falls back to the first status item.
                if (!string.IsNullOrEmpty(wrap.MrImplantableDevice.statusCode)) normeto.opti.utilities.SelectableItem.setCode(statusCmbBx, wrap.MrImplantableDevice.statusCode);
                else statusCmbBx.SelectedIndex = 0;

                // Each date picker is checked before a value is assigned. A missing date is shown
                // as today with the box unchecked, and save turns that back into null.
                startDTP.Checked = true;
                if (wrap.MrImplantableDevice.startDateTime != null && wrap.MrImplantableDevice.startDateTime.HasValue) startDTP.Value = (DateTime)wrap.MrImplantableDevice.startDateTime;
                else
                {
                    startDTP.Value = DateTime.Today;
                    startDTP.Checked = false;
                }

                endDTP.Checked = true;
                if (wrap.MrImplantableDevice.endDateTime != null && wrap.MrImplantableDevice.endDateTime.HasValue) endDTP.Value = (DateTime)wrap.MrImplantableDevice.endDateTime;
                else
                {
                    endDTP.Value = DateTime.Today;
                    endDTP.Checked = false;
                }
            }
            #endregion

            #region bottom
            if (loadBottom)
            {
                if (wrap.MrImplantableDevice.implantableDevice != null)
                {
                    if (wrap.MrImplantableDevice.implantableDevice.udi != null) udiRTB.Text = wrap.MrImplantableDevice.implantableDevice.udi;

                    if (wrap.MrImplantableDevice.implantableDevice.deviceIdIssuingAgency != null && wrap.MrImplantableDevice.implantableDevice.deviceIdIssuingAgency.HasValue)
                    {
                        // Assigning SelectedItem raises SelectedIndexChanged, so the panel for the
                        // stored agency becomes visible before its fields are filled. With no
                        // stored agency, the current selection and panel stay as they are.
                        iaCmbBx.SelectedItem = wrap.MrImplantableDevice.implantableDevice.deviceIdIssuingAgency;

                        // Only the branch for the stored agency copies fields, so the controls of
                        // the other two panels keep whatever clear left in them.
                        if (ImplantableDevice.DeviceIdIssuingAgency.GS1.Equals((ImplantableDevice.DeviceIdIssuingAgency)wrap.MrImplantableDevice.implantableDevice.deviceIdIssuingAgency))
                        {
                            if (wrap.MrImplantableDevice.implantableDevice.deviceIdentifier != null) deviceIdTB.Text = wrap.MrImplantableDevice.implantableDevice.deviceIdentifier;
                            if (wrap.MrImplantableDevice.implantableDevice.manufacturingDate != null && wrap.MrImplantableDevice.implantableDevice.manufacturingDate.HasValue)
                            {
                                iaGs1ManufacturingDTP.Checked = true;
                                iaGs1ManufacturingDTP.Value = wrap.MrImplantableDevice.implantableDevice.manufacturingDate.Value;
                            }
                            else
                            {
                                iaGs1ManufacturingDTP.Checked = true;
                                iaGs1ManufacturingDTP.Value = DateTime.Today;
                                iaGs1ManufacturingDTP.Checked = false;
                            }

                            if (wrap.MrImplantableDevice.implantableDevice.expirationDate != null && wrap.MrImplantableDevice.implantableDevice.expirationDate.HasValue)
                            {
                                iaGs1ExpirationDTP.Checked = true;
                                iaGs1ExpirationDTP.Value = wrap.MrImplantableDevice.implantableDevice.expirationDate.Value;
                            }
                            else
                            {
                                iaGs1ExpirationDTP.Checked = true;
                                iaGs1ExpirationDTP.Value = DateTime.Today;
                                iaGs1ExpirationDTP.Checked = false;
                            }

                            if (wrap.MrImplantableDevice.implantableDevice.lotNumber != null) iaGs1LotNumberTB.Text = wrap.MrImplantableDevice.implantableDevice.lotNumber;
                            if (wrap.MrImplantableDevice.implantableDevice.serialNumber != null) iaGs1SerialNumberTB.Text = wrap.MrImplantableDevice.implantableDevice.serialNumber;
                        }
                        else if (ImplantableDevice.DeviceIdIssuingAgency.HIBCC.Equals((ImplantableDevice.DeviceIdIssuingAgency)wrap.MrImplantableDevice.implantableDevice.deviceIdIssuingAgency))
                        {
                            if (wrap.MrImplantableDevice.implantableDevice.deviceIdentifier != null) deviceIdTB.Text = wrap.MrImplantableDevice.implantableDevice.deviceIdentifier;
                            if (wrap.MrImplantableDevice.implantableDevice.lotNumber != null) iaHibccLotNumberTB.Text = wrap.MrImplantableDevice.implantableDevice.lotNumber;

                            if (wrap.MrImplantableDevice.implantableDevice.expirationDate != null && wrap.MrImplantableDevice.implantableDevice.expirationDate.HasValue)
                            {
                                iaHibccExpirationDTP.Checked = true;
                                iaHibccExpirationDTP.Value = wrap.MrImplantableDevice.implantableDevice.expirationDate.Value;
                            }
                            else
                            {
                                iaHibccExpirationDTP.Checked = true;
                                iaHibccExpirationDTP.Value = DateTime.Today;
                                iaHibccExpirationDTP.Checked = false;
                            }

                            // Set Day before Hour. The checkbox handlers then keep the pair
                            // consistent, so an Hour-only value still ends with Day checked.
                            iaHibccExpirationDaySpecifiedCB.Checked = wrap.MrImplantableDevice.implantableDevice.expirationDateDaySpecified;
                            iaHibccExpirationHourSpecifiedCB.Checked = wrap.MrImplantableDevice.implantableDevice.expirationDateHourSpecified;

                            if (wrap.MrImplantableDevice.implantableDevice.serialNumber != null) iaHibccSerialNumberTB.Text = wrap.MrImplantableDevice.implantableDevice.serialNumber;

                            if (wrap.MrImplantableDevice.implantableDevice.manufacturingDate != null && wrap.MrImplantableDevice.implantableDevice.manufacturingDate.HasValue)
                            {
                                iaHibccManufacturingDTP.Checked = true;
                                iaHibccManufacturingDTP.Value = wrap.MrImplantableDevice.implantableDevice.manufacturingDate.Value;
                            }
                            else
                            {
                                iaHibccManufacturingDTP.Checked = true;
                                iaHibccManufacturingDTP.Value = DateTime.Today;
                                iaHibccManufacturingDTP.Checked = false;
                            }
                        }
                        else if (ImplantableDevice.DeviceIdIssuingAgency.ICCBBA.Equals((ImplantableDevice.DeviceIdIssuingAgency)wrap.MrImplantableDevice.implantableDevice.deviceIdIssuingAgency))
                        {
                            // Set before the other ICCBBA fields, so the handler has already
                            // enabled or disabled the dependent controls.
                            iaIccbbaBloodBagCB.Checked = wrap.MrImplantableDevice.implantableDevice.isBloodBag;

                            if (wrap.MrImplantableDevice.implantableDevice.deviceIdentifier != null) deviceIdTB.Text = wrap.MrImplantableDevice.implantableDevice.deviceIdentifier;
                            if (wrap.MrImplantableDevice.implantableDevice.lotNumber != null) iaIccbbaMphoLotNumberTB.Text = wrap.MrImplantableDevice.implantableDevice.lotNumber;

                            // A blood bag record loads only the device ID and lot number. Its
                            // serial number, distinct identification code and dates are not shown.
                            if (!wrap.MrImplantableDevice.implantableDevice.isBloodBag)
                            {
                                if (wrap.MrImplantableDevice.implantableDevice.serialNumber != null) iaIccbbaSerialNumberTB.Text = wrap.MrImplantableDevice.implantableDevice.serialNumber;
                                if (wrap.MrImplantableDevice.implantableDevice.distinctIdentificationCode != null) iaIccbbaDistinctIdentificationNumberTB.Text = wrap.MrImplantableDevice.implantableDevice.distinctIdentificationCode;

                                if (wrap.MrImplantableDevice.implantableDevice.expirationDate != null && wrap.MrImplantableDevice.implantableDevice.expirationDate.HasValue)
                                {
                                    iaIccbbaExpirationDTP.Checked = true;
                                    iaIccbbaExpirationDTP.Value = wrap.MrImplantableDevice.implantableDevice.expirationDate.Value;
                                }
                                else
                                {
                                    iaIccbbaExpirationDTP.Checked = true;
                                    iaIccbbaExpirationDTP.Value = DateTime.Today;
                                    iaIccbbaExpirationDTP.Checked = false;
                                }

                                if (wrap.MrImplantableDevice.implantableDevice.manufacturingDate != null && wrap.MrImplantableDevice.implantableDevice.manufacturingDate.HasValue)
                                {
                                    iaIccbbaManufacturingDTP.Checked = true;
                                    iaIccbbaManufacturingDTP.Value = wrap.MrImplantableDevice.implantableDevice.manufacturingDate.Value;
                                }
                                else
                                {
                                    iaIccbbaManufacturingDTP.Checked = true;
                                    iaIccbbaManufacturingDTP.Value = DateTime.Today;
                                    iaIccbbaManufacturingDTP.Checked = false;
                                }
                            }
                        }
                    }
                }

                // The three result lists are filled from the stored lookup, parse and SNOMED
                // results, whichever agency is selected.
                AccessGudidWS.Lookup.Helper.populateDetailsLV(lookupResultLV, wrap.MrImplantableDevice.implantableDevice.lookupResult);
                AccessGudidWS.Parse.Helper.populateDetailsLV(parsedResultLV, wrap.MrImplantableDevice.implantableDevice.parsedResult);
                AccessGudidWS.Snomed.Helper.populateDetailsLV(snomedResultLV, wrap.MrImplantableDevice.implantableDevice.snomedResult);
            }
            #endregion
        }

        /// <summary>
        /// Copies the controls into implantableDeviceWrap. lookupAndSave false stops right after
        /// the copy: it returns false when there is a fatal error and promptError is set, otherwise
        /// true. lookupAndSave true disables the form, generates the UDI if the box is empty, runs
        /// the lookup, optionally saves to the database, and closes when closeOnSaveSuccess is set.
        /// Problems are collected in errTracker and shown in one message box at the end.
        /// </summary>
        private bool save(bool lookupAndSave, bool saveToDb, bool closeOnSaveSuccess, bool promptError, ref NORMETOErrorTracker errTracker)
        {
            // Creates a tracker if none was passed, and builds any missing part of the object
            // chain so the assignments below never hit null.
            if (errTracker == null) errTracker = new NORMETOErrorTracker();
            if (implantableDeviceWrap == null) implantableDeviceWrap = new implantableDeviceWrapper();
            if (implantableDeviceWrap.MrImplantableDevice == null) implantableDeviceWrap.MrImplantableDevice = new MedRecImplantableDevice();
            if (implantableDeviceWrap.MrImplantableDevice.implantableDevice == null) implantableDeviceWrap.MrImplantableDevice.implantableDevice = new ImplantableDevice();
            // Clears implantableDevice before copying, so fields from a previously selected
            // agency, or those skipped for a blood bag, are not carried into the new values.
            implantableDeviceWrap.MrImplantableDevice.implantableDevice.clear();

            #region Top ############################################################################
            // The status code comes from the selected combo item through SelectableItem.getCode.
            implantableDeviceWrap.MrImplantableDevice.statusCode = normeto.opti.utilities.SelectableItem.getCode(statusCmbBx);
            
            if (startDTP.Checked) implantableDeviceWrap.MrImplantableDevice.startDateTime = startDTP.Value;
            else implantableDeviceWrap.MrImplantableDevice.startDateTime = null;
            
            if (endDTP.Checked) implantableDeviceWrap.MrImplantableDevice.endDateTime = endDTP.Value;
            else implantableDeviceWrap.MrImplantableDevice.endDateTime = null;

            // A status code of "0" together with a set end date adds a fatal error; the message
            // text calls that status active.
            if (implantableDeviceWrap.MrImplantableDevice.statusCode.Equals("0") && implantableDeviceWrap.MrImplantableDevice.endDateTime != null) errTracker.addStr("The status is set as active, but the end date is set.", true);
            if (implantableDeviceWrap.MrImplantableDevice.startDateTime != null && implantableDeviceWrap.MrImplantableDevice.endDateTime != null && implantableDeviceWrap.MrImplantableDevice.endDateTime > implantableDeviceWrap.MrImplantableDevice.startDateTime) errTracker.addStr("The end date is greater than the start date.", true);
            #endregion

            // The device ID is copied for every agency, outside the agency branches.
            implantableDeviceWrap.MrImplantableDevice.implantableDevice.deviceIdentifier = deviceIdTB.Text;
            #region GS1 ############################################################################
            // Only the selected agency's panel is read. Its fields are written into the same
            // shared properties: lotNumber, serialNumber, expirationDate and manufacturingDate.
            if (ImplantableDevice.DeviceIdIssuingAgency.GS1.Equals(iaCmbBx.SelectedItem))
            {
                implantableDeviceWrap.MrImplantableDevice.implantableDevice.deviceIdIssuingAgency = ImplantableDevice.DeviceIdIssuingAgency.GS1;

                if (iaGs1ManufacturingDTP.Checked) implantableDeviceWrap.MrImplantableDevice.implantableDevice.manufacturingDate = iaGs1ManufacturingDTP.Value;
                else implantableDeviceWrap.MrImplantableDevice.implantableDevice.manufacturingDate = null;

                if (iaGs1ExpirationDTP.Checked) implantableDeviceWrap.MrImplantableDevice.implantableDevice.expirationDate = iaGs1ExpirationDTP.Value;
                else implantableDeviceWrap.MrImplantableDevice.implantableDevice.expirationDate = null;

                implantableDeviceWrap.MrImplantableDevice.implantableDevice.lotNumber = iaGs1LotNumberTB.Text;
                implantableDeviceWrap.MrImplantableDevice.implantableDevice.serialNumber = iaGs1SerialNumberTB.Text;
            }
            #endregion
            #region HIBCC ############################################################################
            else if (ImplantableDevice.DeviceIdIssuingAgency.HIBCC.Equals(iaCmbBx.SelectedItem))
            {
                implantableDeviceWrap.MrImplantableDevice.implantableDevice.deviceIdIssuingAgency = ImplantableDevice.DeviceIdIssuingAgency.HIBCC;

                implantableDeviceWrap.MrImplantableDevice.implantableDevice.lotNumber = iaHibccLotNumberTB.Text;

                if (iaHibccExpirationDTP.Checked) implantableDeviceWrap.MrImplantableDevice.implantableDevice.expirationDate = iaHibccExpirationDTP.Value;
                else implantableDeviceWrap.MrImplantableDevice.implantableDevice.expirationDate = null;

                implantableDeviceWrap.MrImplantableDevice.implantableDevice.expirationDateDaySpecified = iaHibccExpirationDaySpecifiedCB.Checked;
                implantableDeviceWrap.MrImplantableDevice.implantableDevice.expirationDateHourSpecified = iaHibccExpirationHourSpecifiedCB.Checked;
                                
                implantableDeviceWrap.MrImplantableDevice.implantableDevice.serialNumber = iaHibccSerialNumberTB.Text;

                if (iaHibccManufacturingDTP.Checked) implantableDeviceWrap.MrImplantableDevice.implantableDevice.manufacturingDate = iaHibccManufacturingDTP.Value;
                else implantableDeviceWrap.MrImplantableDevice.implantableDevice.manufacturingDate = null;
            }
            #endregion
            #region ICCBBA ############################################################################
            else if (ImplantableDevice.DeviceIdIssuingAgency.ICCBBA.Equals(iaCmbBx.SelectedItem))
            {
                implantableDeviceWrap.MrImplantableDevice.implantableDevice.deviceIdIssuingAgency = ImplantableDevice.DeviceIdIssuingAgency.ICCBBA;

                implantableDeviceWrap.MrImplantableDevice.implantableDevice.isBloodBag = iaIccbbaBloodBagCB.Checked;

                implantableDeviceWrap.MrImplantableDevice.implantableDevice.lotNumber = iaIccbbaMphoLotNumberTB.Text;

                // When Blood Bag is checked, serial number, distinct identification code and dates
                // stay as cleared above.
                if (!iaIccbbaBloodBagCB.Checked)
                {
                    implantableDeviceWrap.MrImplantableDevice.implantableDevice.serialNumber = iaIccbbaSerialNumberTB.Text;

                    implantableDeviceWrap.MrImplantableDevice.implantableDevice.distinctIdentificationCode = iaIccbbaDistinctIdentificationNumberTB.Text;

                    if (iaIccbbaExpirationDTP.Checked) implantableDeviceWrap.MrImplantableDevice.implantableDevice.expirationDate = iaIccbbaExpirationDTP.Value;
                    else implantableDeviceWrap.MrImplantableDevice.implantableDevice.expirationDate = null;

                    if (iaIccbbaManufacturingDTP.Checked) implantableDeviceWrap.MrImplantableDevice.implantableDevice.manufacturingDate = iaIccbbaManufacturingDTP.Value;
                    else implantableDeviceWrap.MrImplantableDevice.implantableDevice.manufacturingDate = null;
                }
            }
            #endregion

            // Whatever is in the UDI box is kept. The lookup path below only calls generateUdi
            // when this is null or empty.
            implantableDeviceWrap.MrImplantableDevice.implantableDevice.udi = udiRTB.Text;

            // The warning box appears only on the field-copy-only path. When lookupAndSave is
            // true, errors recorded so far are reported in the final message box instead.
            if (errTracker.ContainsFatalError && !lookupAndSave && promptError)
            {
                MessageBox.Show(errTracker.ErrorMsg, "Warning");
                return false;
            }

            // The field-copy-only path used by generateUdiFromFields stops here, leaving the form
            // enabled and without a lookup.
            if (!lookupAndSave) return true;

            // Disables every control of the types in typeList and marks the form Busy. Both are
            // reverted below unless the form closes.
            NORMETOControl.enable(false, typeList, controlList);
            statusLbl.Text = "Busy";
            statusLbl.ForeColor = System.Drawing.Color.DarkRed;

            bool success = false;

            bool shouldContinue1 = true;
            // A UDI is generated only when the box was empty. If generation returns false, lookup,
            // database save and close are all skipped.
            if (string.IsNullOrEmpty(implantableDeviceWrap.MrImplantableDevice.implantableDevice.udi)) shouldContinue1 = implantableDeviceWrap.MrImplantableDevice.implantableDevice.generateUdi(ref errTracker);
            if (shouldContinue1)
            {
                string responseString = null;
                // Looks up and parses the UDI, and records any problems in errTracker.
                implantableDeviceWrap.MrImplantableDevice.implantableDevice.lookupByAndParseUdi(out responseString, ref errTracker);

                // Database saving and closing depend only on a UDI having been obtained.
                if (saveToDb) implantableDeviceWrap.save();

                // success becomes true only here, so a path that does not close always reloads the
                // form below.
                if (closeOnSaveSuccess)
                {
                    success = true;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }

            // When the form stays open, the controls are reloaded from the wrapper, which may now
            // hold generated or parsed values, and re-enabled.
            if (!success)
            {
                load(implantableDeviceWrap, true, true, true);
                statusLbl.Text = "Idle";
                statusLbl.ForeColor = System.Drawing.Color.Green;
                NORMETOControl.enable(true, typeList, controlList);
            }
            // Runs even after Close, so warnings from the lookup are still shown. The title is
            // "Error" when a fatal entry exists, otherwise "Warning".
            if (errTracker != null && !string.IsNullOrEmpty(errTracker.ErrorMsg)) MessageBox.Show(errTracker.ErrorMsg, errTracker.ContainsFatalError ? "Error" : "Warning");

            // The lookup path always returns true; callers learn about problems through errTracker
            // and the message box.
            return true;
        }

        /// <summary>
        /// Runs on the UI thread. It copies the fields into the wrapper without a lookup, clears
        /// the bottom controls, then hands UDI generation and lookup to a background worker along
        /// with the same tracker.
        /// </summary>
        private void generateUdiFromFields()
        {
            NORMETOErrorTracker errTracker = new NORMETOErrorTracker();
            // Emptied first, so save stores an empty UDI in the wrapper rather than one left over
            // from earlier.
            udiRTB.Text = string.Empty;
            // Any errors from copying the fields are kept in errTracker and shown by the worker
            // when it finishes.
            bool savedSuccess = save(false, false, false, false, ref errTracker);

            // Only the bottom controls are cleared; the wrapper already holds their values, and
            // the worker reloads them.
            clear(false, true);

            // No RunWorkerCompleted handler is attached; the worker updates the UI itself through
            // UIThreadInvokeSync.
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(generateUdiFromFieldsBw_DoWork);
            bw.RunWorkerAsync(new GenerateUdiArgument(errTracker));
        }

        /// <summary>
        /// Carries the error tracker into the worker, so messages from the field copy and from UDI
        /// generation appear in one message box.
        /// </summary>
        public class GenerateUdiArgument
        {
            public NORMETOErrorTracker errTracker;

            public GenerateUdiArgument(NORMETOErrorTracker errTracker)
            {
                this.errTracker = errTracker;
            }
        }

        /// <summary>
        /// Runs off the UI thread. Every control access goes through UIHelper.UIThreadInvokeSync
        /// with this form; the UDI generation and lookup run in between, on the worker thread.
        /// </summary>
        private void generateUdiFromFieldsBw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            GenerateUdiArgument arg = null;
            if(e != null && e.Argument != null && e.Argument is GenerateUdiArgument) arg = (GenerateUdiArgument)e.Argument;

            // Disables the form but then re-enables Cancel, so the user can still close it while
            // the work runs.
            UIHelper.UIThreadInvokeSync(this, () => {
                NORMETOControl.enable(false, typeList, controlList);
                cancelBtn.Enabled = true;
                statusLbl.Text = "Busy";
                statusLbl.ForeColor = System.Drawing.Color.DarkRed;
            });

            // Rebuilds any missing part of the object chain before it is used off the UI thread.
            if(implantableDeviceWrap == null) implantableDeviceWrap = new implantableDeviceWrapper();
            if (implantableDeviceWrap.MrImplantableDevice == null) implantableDeviceWrap.MrImplantableDevice = new MedRecImplantableDevice();
            if (implantableDeviceWrap.MrImplantableDevice.implantableDevice == null) implantableDeviceWrap.MrImplantableDevice.implantableDevice = new ImplantableDevice();
            
            bool success = false;
            // The lookup runs only when generateUdi succeeds. Either way, the final block reloads
            // the form and shows any errors.
            if (implantableDeviceWrap.MrImplantableDevice.implantableDevice.generateUdi(ref arg.errTracker))
            {
                string responseString = null;
                success = implantableDeviceWrap.MrImplantableDevice.implantableDevice.lookupByAndParseUdi(out responseString, ref arg.errTracker);
            }
            
            // Shows the generated UDI, reloads only the bottom section without clearing, restores
            // Idle and re-enables the controls.
            UIHelper.UIThreadInvokeSync(this, () => {
                if (implantableDeviceWrap.MrImplantableDevice.implantableDevice.udi != null) udiRTB.Text = implantableDeviceWrap.MrImplantableDevice.implantableDevice.udi;

                // Calls the load defined above with shouldClear false, so it fills the result
                // lists and agency fields cleared earlier in generateUdiFromFields.
                load(implantableDeviceWrap, false, false, true);
                                
                statusLbl.Text = "Idle";
                statusLbl.ForeColor = System.Drawing.Color.Green;
                NORMETOControl.enable(true, typeList, controlList);

                // Shows collected errors once, titled by whether any of them is fatal.
                if (!string.IsNullOrEmpty(arg.errTracker.ErrorMsg)) MessageBox.Show(arg.errTracker.ErrorMsg, arg.errTracker.ContainsFatalError ? "Error" : "Warning");
            });
        }
        
        /// <summary>
        /// Starts a background parse of the UDI typed into udiRTB. An empty box gives a message and
        /// starts no worker.
        /// </summary>
        private void parseFieldsFromUdi()
        {
            // Only an exactly empty string is rejected; whitespace still goes on to the lookup.
            if (udiRTB.Text.Equals(string.Empty))
            {
                MessageBox.Show("UDI is not assigned");
                return;
            }

            // Nothing is passed to the worker; it reads udiRTB itself on the UI thread.
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(parseFieldsFromUdiBw_DoWork);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs off the UI thread. It disables the form, resets implantableDevice to hold only the
        /// UDI text, runs lookupByAndParseUdi, then reloads the bottom section from the parsed
        /// values.
        /// </summary>
        private void parseFieldsFromUdiBw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            NORMETOErrorTracker errTracker = new NORMETOErrorTracker();

            // UI updates here are marshalled through NORMETOAdmin.mainPageCntrl rather than this
            // form.
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                NORMETOControl.enable(false, typeList, controlList);
                cancelBtn.Enabled = true;
                statusLbl.Text = "Busy";
                statusLbl.ForeColor = System.Drawing.Color.DarkRed;
            });

            if (implantableDeviceWrap == null) implantableDeviceWrap = new implantableDeviceWrapper();
            if (implantableDeviceWrap.MrImplantableDevice == null) implantableDeviceWrap.MrImplantableDevice = new MedRecImplantableDevice();
            if (implantableDeviceWrap.MrImplantableDevice.implantableDevice == null) implantableDeviceWrap.MrImplantableDevice.implantableDevice = new ImplantableDevice();

            // Clearing the device and copying the UDI happen together on the UI thread, because
            // udiRTB must be read there, and the bottom controls are cleared in the same call.
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                implantableDeviceWrap.MrImplantableDevice.implantableDevice.clear();
                implantableDeviceWrap.MrImplantableDevice.implantableDevice.udi = udiRTB.Text;
                clear(false, true);
            });

            string responseString = null;
            // Fills implantableDevice from the UDI and gives back the raw response in
            // responseString.
            bool success = implantableDeviceWrap.MrImplantableDevice.implantableDevice.lookupByAndParseUdi(out responseString, ref errTracker);
            
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                // The raw response is shown in testOutputRTB only when the lookup returned one.
                if(responseString != null) testOutputRTB.Text = responseString;                
                // Shows the parsed fields, agency panel and result lists without clearing first,
                // then returns the form to Idle.
                load(implantableDeviceWrap, false, false, true);

                statusLbl.Text = "Idle";
                statusLbl.ForeColor = System.Drawing.Color.Green;
                NORMETOControl.enable(true, typeList, controlList);

                if (!string.IsNullOrEmpty(errTracker.ErrorMsg)) MessageBox.Show(errTracker.ErrorMsg, errTracker.ContainsFatalError ? "Error" : "Warning");
            });
        }

        /// <summary>
        /// Has no body; nothing is adjusted before processing.
        /// </summary>
        public void correctControlsPreProc()
        {
        }

        /// <summary>
        /// Gives each main input and result control a ControlTag carrying a readable label.
        /// </summary>
        public void correctControlsPostProc()
        {
            deviceIdTB.Tag = new NORMETOControl.ControlTag("Device ID");
            statusCmbBx.Tag = new NORMETOControl.ControlTag("Status");
            startDTP.Tag = new NORMETOControl.ControlTag("Start Date");
            endDTP.Tag = new NORMETOControl.ControlTag("End Date");
            iaCmbBx.Tag = new NORMETOControl.ControlTag("Device ID Issuing Agency");
            udiRTB.Tag = new NORMETOControl.ControlTag("Unique Device Identifier");            
            lookupResultLV.Tag = new NORMETOControl.ControlTag("Lookup Results");            
            parsedResultLV.Tag = new NORMETOControl.ControlTag("Parsed Results");
            snomedResultLV.Tag = new NORMETOControl.ControlTag("SNOMED Results");
        }
    }
}
