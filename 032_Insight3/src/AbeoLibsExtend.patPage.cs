using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;

using normeto.opti.utilities;

using normeto.libs;
using normeto.libs.HL7v3;
using DORSAREN;




namespace Insight3
{
    // The audit-log replays of the newer patient page (9-argument patPage with contact and
    // identifier buttons, HIPAA disclosure and log dialogs), and the
    // employee pop-up: this program's patPage has none of these, and no employee pop-up exists.
    public partial class AbeoLibsExtend
    {
        public class PatPage_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                try
                {
                    // Only patient and medcomp records produce a page. Any other data type falls
                    // through to null.
                    if (auditLog.dataType.Equals(NORMETOAdmin.DataType.Patient))
                    {
                        Patient patient = null;
                        if (dataObj != null && dataObj is Patient){
                            patient = (Patient)dataObj;
                        }
                        // uiSettings must be a UISettings, otherwise the cast throws and the catch
                        // returns null.
                        return new patPage(null, NORMETOAdmin.Admin, auditLog.acctid, patient, null, true, 0, ctrlWrap, (UISettings)ctrlWrap.parentColl.uiSettings);
                    }
                    else if (auditLog.dataType.Equals(NORMETOAdmin.DataType.MedComp))
                    {
                        MedComp medComp = null;
                        if (dataObj != null && dataObj is MedComp){
                            medComp = (MedComp)dataObj;
                        }
                        return new patPage(null, NORMETOAdmin.Admin, auditLog.acctid, null, medComp, true, 1, ctrlWrap, (UISettings)ctrlWrap.parentColl.uiSettings);
                    }
                }
                catch (Exception e){
                }
                // Reached for unsupported data types and for any exception while building the
                // page.
                return null;
            }
            protected override bool initSub(){
                // Only patient records get nested provider lists. A medcomp page has none.
                if (auditLog.dataType.Equals(NORMETOAdmin.DataType.Patient))
                {
                    ContactInfo contactInfo = null;
                    Identification ident = null;

                    if (dataObj != null && dataObj is Patient)
                    {
                        Patient pat = (Patient)dataObj;
                        // Only the first contact and the first identification are shown in the
                        // nested lists.
                        if (pat.contactInfoList.NotNullOrEmpty()){ contactInfo = pat.contactInfoList[0]; }
                        if (pat.identList.NotNullOrEmpty()){ ident = pat.identList[0]; }
                    }

                    repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
                    settings.type = Provider.Type.ContactInfo;
                    settings.dataType = Provider.DataType.None;

                    Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                    // The email entry hangs off AddContactBtn. This needs originalCtrl to be a
                    // patPage, which holds only for the patient branch above.
                    if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                        , ctrlWrapColl, ctrlWrap
                        , ((patPage)ctrlWrap.originalCtrl).AddContactBtn, null, contactInfo)){ return false; }

                    // A cancel between the two lists returns true, so the identification list is
                    // not built.
                    if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                    settings = new repPage_providerAdd.Settings();
                    settings.type = Provider.Type.Identification;
                    settings.dataType = Provider.DataType.None;

                    rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                    if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                        , ctrlWrapColl, ctrlWrap
                        , ((patPage)ctrlWrap.originalCtrl).AddIdentBtn, null, ident)){ return false; }
                }
                return true;
            }
        }
        public class PatPageHippaDisclosure_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                GridField gridField = null;
                string postedInfo = null;
                // setupAuthUserGF fills gridField through ref. The authorized users passed to the
                // disclosure page are read from its table.
                normeto.libs.UI.AuthorizedUserGridField.setupAuthUserGF(auditLog.acctid, ref gridField, ref postedInfo, false, true);
                string[] auths = normeto.libs.UI.AuthorizedUserGridField.getAuths(gridField.MyTable);
                HipaaDisclosure hipaaDisclosure = null;
                if (dataObj != null && dataObj is HipaaDisclosure){ hipaaDisclosure = (HipaaDisclosure)dataObj; }
                return new patPage_hipaaDisclosure(NORMETOAdmin.Admin, auditLog.acctid, auths, null, null, hipaaDisclosure, false, true);
            }
        }
        public class PatPageHippaLog_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                HipaaDisclosure hipaaDisclosure = null;
                if (dataObj != null && dataObj is HipaaDisclosure)
                {
                    hipaaDisclosure = (HipaaDisclosure)dataObj;
                }
                return new patPage_hipaaLog(NORMETOAdmin.Admin, auditLog.acctid, null, hipaaDisclosure, false, true);
            }
        }
        public class PatPageAuthorizedUsers_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                string postedInfo = null;
                // For this record the stored data is the posted string itself, not an object.
                if (dataObj != null && dataObj is string)
                {
                    postedInfo = (string)dataObj;
                }
                GridField gridField = null;
                // postedInfo is passed by ref, so setupAuthUserGF can fill the grid from the
                // recorded string.
                normeto.libs.UI.AuthorizedUserGridField.setupAuthUserGF(auditLog.acctid, ref gridField, ref postedInfo, false, true);
                gridField.Tag = new NORMETOControl.ControlTag("Authorized Users");

                // The grid is passed through patPage's link handler before it is returned.
                patPage.linkLabel5_LinkClicked(null, null, null, null, gridField, null, "+");

                return gridField;
            }
        }
        public class AdminPageEmpPu_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                Employee employee = null;
                if (dataObj != null && dataObj is Employee) { employee = (Employee)dataObj; }
                return new adminPage_emp_pu(NORMETOAdmin.Admin, employee, 2, false, true);
            }
        }
    }
}
