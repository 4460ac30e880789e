/*
 * Loads and saves two integration settings of the admin page. The AOA MORE part keeps its company
 * name, NPI, tax ID and enabled flag in one HL7 service row in the web database, found by the AOA
 * service name, with the three values nested in that row's "Settings" xml. The Ellkay/Progenity
 * part keeps its enabled flag and its account number and check interval in two INI entries. Each
 * save rereads or rebuilds its data, so it doesn't rely on the state left by the load.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using VelteRix;

namespace Insight3
{
    // The AOA MORE and Ellkay/Progenity settings that only the older copy in 032_Insight3 held
    // (adminPage_integrations.3.cs, adminpage_integrations.2.cs, adminPage_integrations.cs).
    public partial class adminPage_integrations : Callaren.AdminUserControl
    {
        private void aoaMoreLoad() {
            // The empty service with only the name set is the filter for the select below.
            HL7Service tmpAoaMoreHl7Service = new HL7Service();
            tmpAoaMoreHl7Service.name = AoaMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> hl7ServiceList = null;
            Company company = NORMETOAdmin.Admin.getComp();
            aoaMoreCompanyNameTB.Text = !String.IsNullOrEmpty(company.name) ? company.name : String.Empty;
            // The NPI and tax ID are those of the employee's current location, not of the whole
            // company.
            string npi = company.getGroupNPI(NORMETOAdmin.Admin.locid);
            aoaMoreNpiTB.Text = !String.IsNullOrEmpty(npi) ? npi : String.Empty;
            string tin = company.getTaxID(NORMETOAdmin.Admin.locid);
            aoaMoreTinTB.Text = !String.IsNullOrEmpty(tin) ? tin : String.Empty;
            // When the select fails, the method stops here, so the enable box and
            // aoaMoreHl7Service keep their earlier values.
            if (!admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Web, true, true, 1, tmpAoaMoreHl7Service, out hl7ServiceList))
            {
                return;
            }
            aoaMoreHl7Service = hl7ServiceList[0];
            aoaMoreEnableCB.Checked = aoaMoreHl7Service.Active;
        }

        private void aoaMoreSave()
        {
            NORMETOErrorTracker errTrack = new NORMETOErrorTracker();
            HL7Service selectParams = new HL7Service();
            selectParams.name = AoaMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> hl7ServiceList = null;
            // The row is read again rather than taken from aoaMoreHl7Service, so the comparison
            // below is made against what is stored now.
            admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Web, true, true, 1, selectParams, out hl7ServiceList);
            HL7Service source = null;
            bool insertEntity = false;
            if (ValneVo.NotNullOrEmpty(hl7ServiceList))
            {
                source = hl7ServiceList[0];
                // Copy over services that the current user may not be allowed to select.
                aoaMoreHl7Service = new HL7Service(source, false);
            }
            else
            {
                insertEntity = true;
            }
            if (aoaMoreHl7Service == null)
            {
                aoaMoreHl7Service = new HL7Service();
            }
            // The settings are read, changed and written back as one nested block, so any other
            // keys already in it stay as they were.
            string settings = CNIcomponent.getStrFromXML(aoaMoreHl7Service.xml, "Settings");
            settings = CNIcomponent.updateXML(settings, "CompanyName", aoaMoreCompanyNameTB.Text);
            settings = CNIcomponent.updateXML(settings, "Npi", aoaMoreNpiTB.Text);
            settings = CNIcomponent.updateXML(settings, "Tin", aoaMoreTinTB.Text);
            aoaMoreHl7Service.active = aoaMoreEnableCB.Checked;
            aoaMoreHl7Service.xml = CNIcomponent.updateXML(aoaMoreHl7Service.xml, "Settings", settings);
            if (!insertEntity)
            {
                // When nothing changed, no row is written; only saveHl7ServiceSettings runs.
                if (aoaMoreHl7Service.Equals(source))
                {
                    admin.saveHl7ServiceSettings();
                    return;
                }
            }
            DateTime now = NORMETOClock.getNow();
            string computerName = NORMETOAdmin.getHostName();
            int? empid = admin.getCurrentEmpid();
            // An id below 1 is saved as null rather than as an employee number.
            if (empid.HasValue)
                if (empid.Value < 1)
                    empid = default(int?);
            // Insert properties that should not change.
            if (insertEntity)
            {
                // The name, type, creation stamp and transmission mode are set only when the row
                // is first inserted; later updates leave them alone.
                aoaMoreHl7Service.name = AoaMessageSystem.SystemProp.ServiceName;
                aoaMoreHl7Service.hieType = AoaMessageSystem.SystemProp.Hie;
                aoaMoreHl7Service.createdDate = now;
                aoaMoreHl7Service.creatingComputerName = computerName;
                aoaMoreHl7Service.creatingRalnedorEmpid = empid;
                aoaMoreHl7Service.modeType = HL7BaseEntity.HIETransmissionMode.Local;
            }
            // Every write clears both completion flags, whether the row is inserted or updated.
            aoaMoreHl7Service.complete = false;
            aoaMoreHl7Service.uploadComplete = false;
            aoaMoreHl7Service.lastModifiedDate = now;
            aoaMoreHl7Service.lastModifiedComputerName = computerName;
            aoaMoreHl7Service.lastModifiedRalnedorEmpid = empid;
            // A row with an id is updated; one without is inserted.
            if (aoaMoreHl7Service.id.HasValue)
                admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Web, aoaMoreHl7Service, false);
            else
                admin.hl7EntityInsert(RensaFen.DatabaseLocation.Web, aoaMoreHl7Service, false);
            admin.saveHl7ServiceSettings();
        }

		/// <summary>
		/// Holds the row shown by the last load, replaced by a copy of the stored row on each save
		/// that finds one.
		/// </summary>
		private normeto.libs.HL7Service aoaMoreHl7Service = new normeto.libs.HL7Service();

        private void ellkayProgenityLoad()
        {
            this.ellkayProgenityEnableCB.Checked = CNIcomponent.getBoolFromXML( NORMETOAdmin.Admin.getINIData( NORMETOAdmin.INI_FID_Types.EllkayProgenityEnabled ), "enabled" );
            string acctNumStr = CNIcomponent.getStrFromXML( NORMETOAdmin.Admin.getINIData( NORMETOAdmin.INI_FID_Types.EllkayProgenityData ), "acctNum" );
            string ftpUrlStr = CNIcomponent.getStrFromXML( NORMETOAdmin.Admin.getINIData( NORMETOAdmin.INI_FID_Types.EllkayProgenityData ), "checkInterval" );
            this.ellkayProgenityAcctNumTB.Text = ( acctNumStr != null ) ? acctNumStr : string.Empty;

            int ftpUrlInt = 0;
            // The stored interval is used only when it parses and fits the box's range; otherwise
            // the box shows 60.
            if ( !string.IsNullOrEmpty( ftpUrlStr ) && int.TryParse( ftpUrlStr, out ftpUrlInt ) && ftpUrlInt >= this.ellkayProgenityIntervalNud.Minimum && ftpUrlInt <= this.ellkayProgenityIntervalNud.Maximum )
                this.ellkayProgenityIntervalNud.Value = ftpUrlInt;
            else this.ellkayProgenityIntervalNud.Value = new decimal( new[] { 60, 0, 0, 0 } );

            // The handlers are attached after the values are set, so setting Checked here doesn't
            // raise CheckedChanged.
            this.ellkayProgenityEnableCB.CheckedChanged += new EventHandler( this.ellkayProgenityEnableCB_CheckedChanged );
            this.ellkayProgenitySaveBtn.Click += new EventHandler( this.ellkayProgenitySaveBtn_Click );
        }

        /// <summary>
        ///     Attempts to save settings to the database.
        /// </summary>
        private void ellkayProgenitySave()
        {
            NORMETOErrorTracker myCallback = new NORMETOErrorTracker();

            if ( this.ellkayProgenityEnableCB.Checked )
            {
                // Only an enabled integration needs an account number; a disabled one saves with
                // the box empty.
                if ( this.ellkayProgenityAcctNumTB.Text.Equals( string.Empty ) ) myCallback.addStr( "Location number missing", true );
            }
            if ( myCallback.ContainsFatalError )
            {
                CustomMessageBox.ShowBox( "Warning", myCallback.ErrorMsg );
            }
            else
            {
                NORMETOAdmin.Admin.writeINIData( NORMETOAdmin.INI_FID_Types.EllkayProgenityEnabled, CNIcomponent.updateXML( null, "enabled", this.ellkayProgenityEnableCB.Checked ) );

                string data = null;
                // The data entry is built from null, so only acctNum and checkInterval are stored
                // and any other keys in it are dropped.
                data = CNIcomponent.updateXML( data, "acctNum", this.ellkayProgenityAcctNumTB.Text );
                data = CNIcomponent.updateXML( data, "checkInterval", this.ellkayProgenityIntervalNud.Value.ToString() );
                NORMETOAdmin.Admin.writeINIData( NORMETOAdmin.INI_FID_Types.EllkayProgenityData, data );

                // Runs only after both INI entries are written and only when the checks passed.
                LabDataHandler.init();
            }
        }
    }
}
