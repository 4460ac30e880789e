/*
 * Builds audit-log views. Most classes here are AuditLogControl subclasses, and each one rebuilds
 * one data-entry form for a logged record. AuditLog.Process holds static helpers that pass task
 * data to the viewer control at procWrap.ctrlIndex. In a subclass, initOriginalControl builds the
 * form, mostly from dataObj after a type check; dataObj is often a File whose bytes are
 * deserialized. Where a class has initSub, it walks nested values of reflGroupObj by field path
 * and starts a child audit control on the matching sub-control of that form through setAndInit or
 * setAndInit2. A false from any child makes initSub return false at once, and where cancellation
 * is checked, a cancelled bwWrap ends it early with true.
 */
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
    public partial class AbeoLibsExtend
    {
        /// <summary>
        /// Groups the static callbacks that operate on audit-log task data. It holds no state of
        /// its own.
        /// </summary>
        public class AuditLog
        {
            /// <summary>
            /// Each helper here finds the control at procWrap.ctrlList[procWrap.ctrlIndex], casts
            /// it to the viewer type it expects, and forwards the task data or form to it. A
            /// control of another type throws InvalidCastException, and an index outside the list
            /// throws ArgumentOutOfRangeException.
            /// </summary>
            public class Process
            {
                /// <summary>
                /// Returns true only when procWrap exists, its err flag is clear, it has an
                /// auditLog, its ctrlList is non-empty and the first entry is an
                /// AuditLog_ChangesViewer. Any one failed condition gives false. The check looks at
                /// index 0, while auditLogChangesViewer_load3 reads the entry at ctrlIndex.
                /// </summary>
                public static bool rebuildCheckProcWrap(AuditLog_RecordAction.Task.TaskData procWrap)
                {
                    if (procWrap == null || procWrap.err || procWrap.auditLog == null || !procWrap.ctrlList.NotNullOrEmpty() || !(procWrap.ctrlList[0] is AuditLog_ChangesViewer)){ return false; }
                    return true;
                }
                /// <summary>
                /// Hands the record-action task data to the changes viewer's load3. The task data
                /// carries both the control list and the index used to find that viewer.
                /// </summary>
                public static void auditLogChangesViewer_load3( AuditLog_RecordAction.Task.TaskData procWrap){
                    AuditLog_ChangesViewer auditLogChangesViewer = (AuditLog_ChangesViewer)procWrap.ctrlList[procWrap.ctrlIndex];
                    auditLogChangesViewer.load3(procWrap);
                }
                /// <summary>
                /// Same lookup as above, but for the base task data type and an AuditLog_Viewer
                /// target, which then runs load2 with the whole task data.
                /// </summary>
                public static void auditLogViewer_load2(AuditLog_Base.Task.TaskData procWrap)
                {
                    AuditLog_Viewer auditLogViewer = (AuditLog_Viewer)procWrap.ctrlList[procWrap.ctrlIndex];
                    auditLogViewer.load2(procWrap);
                }
                /// <summary>
                /// Looks up the AuditLog_Viewer in the same way and passes it the given form
                /// through addSubForm. The task data is used only to find the viewer.
                /// </summary>
                public static void auditLogViewer_addSubForm(AuditLog_Base.Task.TaskData procWrap, Form form)
                {
                    AuditLog_Viewer auditLogViewer = (AuditLog_Viewer)procWrap.ctrlList[procWrap.ctrlIndex];
                    auditLogViewer.addSubForm(form);
                }
                /// <summary>
                /// Status variant: the control at ctrlIndex must be an adminPage_comp, which then
                /// loads the audit-log status from the task data.
                /// </summary>
                public static void adminPageComp_loadAuditLogStatus(AuditLog_Status.Task.TaskData procWrap)
                {
                    adminPage_comp adminPageComp = (adminPage_comp)procWrap.ctrlList[procWrap.ctrlIndex];
                    adminPageComp.loadAuditLogStatus(procWrap);
                }
            }
        }
        /// <summary>
        /// Audit view for a recall record: builds recall_pu for the logged account.
        /// </summary>
        public class RecallPu_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                PatRecall patRecall = null;
                // dataObj is used only when it is a PatRecall. Any other type, or null, leaves
                // patRecall null, and the form is still built with no record.
                if (dataObj != null && dataObj is PatRecall)
                {
                    patRecall = (PatRecall)dataObj;
                }
                // The account comes from auditLog.acctid rather than from the recall object, so
                // the form opens under the logged account even when patRecall is null.
                return new recall_pu(NORMETOAdmin.Admin, auditLog.acctid, null, null, patRecall, false, true);
            }
        }
        /// <summary>
        /// Audit view for an alert: builds patPage_viewAlert around the logged Alert, or around
        /// null when dataObj holds something else.
        /// </summary>
        public class PatPageAlert_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                Alert alert = null;
                if (dataObj != null && dataObj is Alert)
                {
                    alert = (Alert)dataObj;
                }
                // The alert type is fixed to insurance here, whatever the logged alert contains.
                return new patPage_viewAlert(NORMETOAdmin.Admin, alert, false, patPage_viewAlert.AlertType.insurance, null, false, false, true);
            }
        }
        /// <summary>
        /// Audit view for an invoice, shown through billPage for the logged account.
        /// </summary>
        public class BillPageInvoice_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                // Any exception thrown while building the billPage is caught, and the method then
                // returns null instead of a control.
                try
                {
                    Invoice invoice = null;
                    if (dataObj != null && dataObj is Invoice) { invoice = (Invoice)dataObj; }
                    return new billPage(NORMETOAdmin.Admin, null, auditLog.acctid, invoice, true);
                }
                catch (Exception e){ }
                return null;
            }
        }
        /// <summary>
        /// Audit view for a new-patient record. The logged Patient, if any, fills the addPatient
        /// form; no admin instance or account id is passed.
        /// </summary>
        public class PatientAdd_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                Patient patPopulate = null;
                if (dataObj != null && dataObj is Patient) { patPopulate = (Patient)dataObj; }
                return new Callaren.addPatient(null, false, patPopulate, true, null);
            }
        }
        /// <summary>
        /// Audit view for a comment. Besides the logged Comment, it loads the patient defaults
        /// table to supply the relation types the form lists.
        /// </summary>
        public class ViewCom_ALC : AuditLogControl
        {
           protected override Control initOriginalControl()
            {
                Comment comment = null;
                if (dataObj != null && dataObj is Comment){ comment = (Comment)dataObj; }
                string[][] selPatDefaults = NORMETOAdmin.Admin.readPatientDefaults();
                string[] relTypes = null;
                // Row 15 of the defaults holds the relation types. It is read only when the table
                // has at least 16 rows; a table of 10 rows leaves relTypes null, and the form gets
                // no list.
                if (selPatDefaults.NotNullOrEmpty() && selPatDefaults.Length > 15){relTypes = selPatDefaults[15];}
                return new Callaren.viewCom(NORMETOAdmin.Admin, comment, relTypes, false, true);
            }
        }
        /// <summary>
        /// Audit view for a professional referral, built from the logged ProfessionalReferral or
        /// from null.
        /// </summary>
        public class ProfessionalReferral_ALC: AuditLogControl
        {
           protected override Control initOriginalControl()
            {
               ProfessionalReferral professionalReferral = null;
               if (dataObj != null && dataObj is ProfessionalReferral){ professionalReferral = (ProfessionalReferral)dataObj;}
               return new Callaren.patPage_referral(NORMETOAdmin.Admin, professionalReferral, true);
            }
        }
        /// <summary>
        /// Audit view for a schedule entry, built with employee and location lists taken from the
        /// collection's UISettings.
        /// </summary>
        public class SchedPageMA_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                // ctrlWrapColl.uiSettings is cast to UISettings without a check, so this needs the
                // collection's settings to be of that type.
                schedPage_ma.Settings settings = new schedPage_ma.Settings(
                    ((UISettings)ctrlWrapColl.uiSettings).empList,
                    ((UISettings)ctrlWrapColl.uiSettings).locList);

                Schedule schedule = null;
                if (dataObj != null && dataObj is Schedule){ schedule = (Schedule)dataObj; }

                // An account id above zero is passed as a nullable int, and 0 or less becomes
                // null. The flag after the two nulls is true when there is no schedule or its
                // schedid is below 1: schedid 0 gives true, schedid 42 gives false.
                return new schedPage_ma(NORMETOAdmin.Admin, schedule, null, null, ((auditLog.acctid > 0) ? (int?)auditLog.acctid : null), (schedule == null || schedule.schedid < 1), null, null, false, true, settings);
            }
        }
        /// <summary>
        /// Audit view for an observation. It can take its data from a reflection group or from
        /// dataObj, and in initSub it adds note controls.
        /// </summary>
        public class RepPageObsAdd_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                Observation observation = null;
                // The reflection group wins when it is set. Only an ObservationResult inside it is
                // used; it is converted to an Observation. If reflGroupObj is set but holds
                // another type, dataObj is not consulted and observation stays null.
                if (reflGroupObj != null)
                {
                    IxdeLor.ObjectReflection.Group objReflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;
                    if (objReflGroup.dataIsOfType(typeof(ObservationResult)))
                    {
                        // Picks the reflection that matches this control's dataVersionType. A null
                        // result leaves observation null.
                        IxdeLor.ObjectReflection objReflection = objReflGroup.getObjReflForDataVersionType(dataVersionType);
                        if (objReflection != null)
                        {
                            ObservationResult obsResult = (ObservationResult)objReflection.obj;
                            Observation.ConvertObsResultToObs(obsResult, out observation);
                        }
                    }
                }
                else if (dataObj != null)
                {
                    // With no reflection group, a logged File is read as serialized text of an
                    // Observation, while a plain Observation is used directly.
                    if (dataObj is normeto.libs.File)
                    {
                        normeto.libs.File file = (normeto.libs.File)dataObj;
                        observation = NORMETOAdmin.Deserialize<Observation>(Wrapper.ByteArrayToStr(file.data));
                    }
                    else if (dataObj is Observation){ observation = (Observation)dataObj; }
                }
                // ctrlWrap is handed to the form; initSub later reaches the form through
                // ctrlWrap.originalCtrl.
                return new Callaren.repPage_obsAdd(null, null, null, observation, 0, true, ctrlWrap);
            }
            /// <summary>
            /// Adds one NoteForm_ALC per note found in the reflection group. It returns true when
            /// there is nothing to walk.
            /// </summary>
            protected override bool initSub(){
                if (reflGroupObj == null){ return true; }

                IxdeLor.ObjectReflection.Group objReflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;

                object obj = null;
                // The notes path depends on what the group holds: a File stores them under obj
                // then noteList, an Observation under noteList, and an ObservationResult under
                // notesField. Any other type finds no notes.
                if (objReflGroup.dataIsOfType(typeof(File))){ obj = objReflGroup.getFromPath(new List<string> { "obj", "noteList" }); }
                else if (objReflGroup.dataIsOfType(typeof(Observation))){ obj = objReflGroup.getFromPath(new List<string> { "noteList" }); }
                else if (objReflGroup.dataIsOfType(typeof(ObservationResult))){ obj = objReflGroup.getFromPath(new List<string> { "notesField" }); }

                if (obj != null)
                {
                    IxdeLor.ObjectField.Group objFieldGroup = (IxdeLor.ObjectField.Group)obj;
                    // Notes are walked through objFieldGroupList, so each note passed on is an
                    // ObjectField.Group and not a reflection group.
                    if (objFieldGroup.objFieldGroupList.NotNullOrEmpty())
                    {
                        for (int i = 0; i < objFieldGroup.objFieldGroupList.Count; i++)
                        {
                            IxdeLor.ObjectField.Group objFieldGroup_subject = objFieldGroup.objFieldGroupList[i];
                            Callaren.AbeoLibsExtend.NoteForm_ALC noteFormAuditLog = new Callaren.AbeoLibsExtend.NoteForm_ALC();
                            // Each note is anchored on the notes list view of the repPage_obsAdd
                            // built above, with its position i as index. The first failing note
                            // stops the loop and makes initSub return false.
                            if (!noteFormAuditLog.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                , ctrlWrapColl, ctrlWrap, ((Callaren.repPage_obsAdd)ctrlWrap.originalCtrl).NotesListCtrl.ItemLV, objFieldGroup_subject, null, i)){ return false; }
                        }
                    }
                }

                return true;
            }
        }
        /// <summary>
        /// Audit view for an immunization record. It adds six provider or organization controls
        /// and, from the reflection group, one observation control per related observation.
        /// </summary>
        public class RepPageImmzAdd_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                Immunization immunization = null;
                // Only a File is accepted: its bytes are turned into a string and deserialized as
                // an Immunization. Any other dataObj gives a form with no immunization.
                if (dataObj != null && dataObj is File)
                {
                    File file = (File)dataObj;
                    immunization = NORMETOAdmin.Deserialize<Immunization>(Wrapper.ByteArrayToStr(file.data));
                }
                return new Callaren.repPage_immzAdd(immunization, NORMETOAdmin.Admin, 0, null, null, true, ctrlWrap);
            }

            /// <summary>
            /// Deserializes the File again to get the values for each provider-type control. The
            /// same File in dataObj yields the same immunization that the form was built from.
            /// </summary>
            protected override bool initSub()
            {
                File file = null;
                Immunization immunization = null;
                if (dataObj != null && dataObj is File)
                {
                    file = (File)dataObj;
                    immunization = NORMETOAdmin.Deserialize<Immunization>(Wrapper.ByteArrayToStr(file.data));
                }
                // Each block from here on follows one pattern: fresh settings naming the provider
                // type and data type, a new RepPageProviderAdd_ALC, the value taken from the
                // immunization (or null), and the form's matching button as anchor. A false from
                // setAndInit ends with false.
                repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
                settings.type = Provider.Type.HD;
                Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                HierarchicalDesignator placerOrderNumberHD = null;
                if (immunization != null){ placerOrderNumberHD = immunization.PlacerOrderNumberHD; }
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.repPage_immzAdd)ctrlWrap.originalCtrl).PlacerOrderNumberHdSetBtn, null, placerOrderNumberHD, null)){ return false; }
                // Cancellation ends the method with true, the same value as success, so remaining
                // blocks are skipped without reporting failure. Only a failed setAndInit gives
                // false.
                if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                // The filler order number uses the same hierarchical-designator settings as the
                // placer order number, anchored on its own button.
                settings = new repPage_providerAdd.Settings();
                settings.type = Provider.Type.HD;
                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                HierarchicalDesignator fillerOrderNumberHD = null;
                if (immunization != null){ fillerOrderNumberHD = immunization.FillerOrderNumberHD; }
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.repPage_immzAdd)ctrlWrap.originalCtrl).FillerOrderNumberHdSetBtn, null, fillerOrderNumberHD, null)){ return false; }
                if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                // For person-type providers the dataType field tells the three buttons apart:
                // EnteredBy, OrderingProvider and AdminProvider.
                settings = new repPage_providerAdd.Settings();
                settings.type = Provider.Type.Provider;
                settings.dataType = Provider.DataType.EnteredBy;
                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                Provider provChr = null;
                if (immunization != null){ provChr = immunization.EnteredBy; }
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.repPage_immzAdd)ctrlWrap.originalCtrl).EnteredByBtn, null, provChr, null)){ return false; }
                if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                settings = new repPage_providerAdd.Settings();
                settings.type = Provider.Type.Provider;
                settings.dataType = Provider.DataType.OrderingProvider;
                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                Provider provDoc = null;
                if (immunization != null){ provDoc = immunization.OrderingProvider; }
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.repPage_immzAdd)ctrlWrap.originalCtrl).OrderingProviderBtn, null, provDoc, null)){ return false; }
                if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                settings = new repPage_providerAdd.Settings();
                settings.type = Provider.Type.Provider;
                settings.dataType = Provider.DataType.AdminProvider;
                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                Provider provAdm = null;
                if (immunization != null){ provAdm = immunization.AdministeringProvider; }
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.repPage_immzAdd)ctrlWrap.originalCtrl).AdminProviderBtn, null, provAdm, null)){ return false; }
                if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                //Entering Organization
                settings = new repPage_providerAdd.Settings();
                // The entering organization is an HL7_CE value and not a Provider, so the settings
                // use the CE type with ENTERING_ORG.
                settings.type = Provider.Type.CE;
                settings.dataType = Provider.DataType.ENTERING_ORG;
                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                HL7_CE enterOrgEnteredBy = null;
                if (immunization != null){ enterOrgEnteredBy = immunization.EnteringOrganization; }
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.repPage_immzAdd)ctrlWrap.originalCtrl).EnteringOrgSetBtn, null, enterOrgEnteredBy, null)){ return false; }
                if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                //Administering Org
                settings = new repPage_providerAdd.Settings();
                // The administering location is a Facility, marked with the Location type and the
                // AdminLocation data type.
                settings.type = Provider.Type.Location;
                settings.dataType = Provider.DataType.AdminLocation;
                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                Facility admOrgEnteredBy = null;
                if (immunization != null){ admOrgEnteredBy = immunization.AdministeringLocation; }
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.repPage_immzAdd)ctrlWrap.originalCtrl).AdminLocationBtn, null, admOrgEnteredBy, null)){ return false; }
                if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                // Related observations are only available through the reflection group, at path
                // obj then relatedObs. Without a group, only the provider controls above are
                // created.
                if (reflGroupObj != null)
                {
                    IxdeLor.ObjectReflection.Group objReflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;
                    object obj = objReflGroup.getFromPath(new List<string> { "obj", "relatedObs" });
                    if (obj != null)
                    {
                        IxdeLor.ObjectField.Group objFieldGroup = (IxdeLor.ObjectField.Group)obj;
                        if (objFieldGroup.objReflGroupList.NotNullOrEmpty())
                        {
                            for (int i = 0; i < objFieldGroup.objReflGroupList.Count; i++)
                            {
                                // Cancellation is checked before each observation, so a long list
                                // can stop part way and still return true.
                                if (ThreadWrapper.cancelled(bwWrap)){ return true; }
                                IxdeLor.ObjectReflection.Group objReflGroup_sub = objFieldGroup.objReflGroupList[i];
                                // Each related observation gets a nested RepPageObsAdd_ALC on the
                                // immunization form's observation list, which in turn adds its own
                                // note controls in its initSub.
                                RepPageObsAdd_ALC objAddAuditLog = new RepPageObsAdd_ALC();
                                if (!objAddAuditLog.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                    , ctrlWrapColl, ctrlWrap
                                    , ((Callaren.repPage_immzAdd)ctrlWrap.originalCtrl).ObsListView, objReflGroup_sub, null, i)){ return false; }
                            }
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Audit view for a medical component record shown in recPage. In initSub it adds care-plan
        /// and family-history controls.
        /// </summary>
        public class RecPage_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                // Any exception while building recPage is caught and the method returns null. The
                // settings here come from ctrlWrap.parentColl, not from ctrlWrapColl.
                try
                {
                    MedComp medComp = null;
                    if (dataObj != null){
                        if (dataObj is MedComp) { medComp = (MedComp)dataObj; } 
                    }
                    return new recPage(null, null, NORMETOAdmin.Admin, 0, null, medComp, true, ctrlWrap, (UISettings)ctrlWrap.parentColl.uiSettings);
                }
                catch (Exception e){ }
                return null;
            }
            /// <summary>
            /// Does nothing and reports success when there is no reflection group or when no
            /// recPage was built.
            /// </summary>
            protected override bool initSub()
            {
                if (reflGroupObj == null || ctrlWrap.originalCtrl == null){ return true; }

                IxdeLor.ObjectReflection.Group reflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;
                object obj = null;
                // Only MedComp data is examined, through its xml member. Any other type leaves obj
                // null, and the method returns true.
                if (reflGroup.dataIsOfType(typeof(MedComp))){ obj = reflGroup.getFromPath(new List<string> { "xml" }); }

                if (obj != null && obj is IxdeLor.ObjectField.Group)
                {
                    IxdeLor.ObjectField.Group objFieldGroup = (IxdeLor.ObjectField.Group)obj;

                    //Care Plan
                    if (objFieldGroup.xmlPattValGroupListPattSorted.NotNullOrEmpty()
                        && ((UISettings)ctrlWrap.parentColl.uiSettings).fieldListTypeSorted.NotNullOrEmpty())
                    {
                        if (!initCarePlan(objFieldGroup)){ return false; }

                        //Family History
                        if (!initFamilyHistory(objFieldGroup)){ return false; }
                    }
                }
                return true;
            }
            /// <summary>
            /// Finds every plan-of-care field. For each one that has an XML pattern entry in this
            /// record and a CarePlan control on the page, it builds pre and post lists of
            /// CarePlanData and starts one typed child control per care-plan item.
            /// </summary>
            private bool initCarePlan(IxdeLor.ObjectField.Group objFieldGroup)
            {
                Field fieldComp = new Field();
                fieldComp.type = Field.FieldType.planOfCare;

                // Gets all fields whose type equals planOfCare from the type-sorted list. An empty
                // or null result skips the loop, and the method returns true.
                List<Field> fields = ValneVo.SearchList_GetAllMatching(fieldComp, ((UISettings)ctrlWrap.parentColl.uiSettings).fieldListTypeSorted, Field.CompareType());

                if (fields.NotNullOrEmpty())
                {
                    foreach (Field field in fields)
                    {
                        if (ThreadWrapper.cancelled(bwWrap)){ return true; }
                        XmlPatternAndValue.Group packComp = new XmlPatternAndValue.Group();
                        // A search key whose pre pattern is the field id as text. Field id 12
                        // looks for the pattern "12" in the record's pattern-sorted list.
                        packComp.xmlPattValPre = new XmlPatternAndValue(field.fid.ToString(), null);

                        XmlPatternAndValue.Group pack = ValneVo.SearchList_GetFirstMatching(packComp, objFieldGroup.xmlPattValGroupListPattSorted, XmlPatternAndValue.Group.ComparePattern());

                        // A field with no stored pattern in this record has nothing to compare and
                        // is skipped.
                        if (pack == null){
                            continue;
                        }

                        recPage recPageForm = (recPage)ctrlWrap.originalCtrl;
                        FieldWrapper fieldWrap = null;
                        // Finds the control for this field id on the page's TabControl1. Only a
                        // CarePlan user control is used; a missing wrapper or any other control
                        // skips the field.
                        MedComp.getFieldWrap(((UISettings)ctrlWrap.parentColl.uiSettings).fieldArr, recPageForm.TabControl1, Field.FieldType.planOfCare, field.fid, null, null, true, null, out fieldWrap);
                        if (fieldWrap == null || fieldWrap.ctrl == null || !(fieldWrap.ctrl is Callaren.CarePlan)){
                            continue;
                        }

                        Callaren.CarePlan carePlanUserCtrl = (Callaren.CarePlan)fieldWrap.ctrl;
                        // Points the care-plan control at this audit wrapper before the child
                        // controls are attached to its grid.
                        carePlanUserCtrl.CtrlWrap = ctrlWrap;

                        // CarePlan field group and reflection groups
                        bool formChecked = false;
                        List<CarePlanData> carePlanDataPre = null;
                        // The pre value must be a string. getStrFromXML cuts out the part stored
                        // under the field id, which is then deserialized as a CarePlanData list. A
                        // missing or non-string value leaves the list null.
                        if (objFieldGroup.objFieldPre != null && objFieldGroup.objFieldPre.value != null && objFieldGroup.objFieldPre.value is string)
                        {
                            string infoPre = (string)objFieldGroup.objFieldPre.value;
                            string strCarePlanXmlParcel = CNIcomponent.getStrFromXML(infoPre, field.fid.ToString());
                            carePlanDataPre = Utilities.Deserialize<List<CarePlanData>>(strCarePlanXmlParcel);
                        }
                        List<CarePlanData> carePlanDataPost = null;
                        // Same extraction for the post value, so the pre and post lists come from
                        // the same field id in the two versions.
                        if (objFieldGroup.objFieldPost != null && objFieldGroup.objFieldPost.value != null && objFieldGroup.objFieldPost.value is string)
                        {
                            string infoPost = (string)objFieldGroup.objFieldPost.value;
                            string strCarePlanXmlParcel = CNIcomponent.getStrFromXML(infoPost, field.fid.ToString());
                            carePlanDataPost = Utilities.Deserialize<List<CarePlanData>>(strCarePlanXmlParcel);
                        }
                        IxdeLor.ObjectField objFieldPre = new IxdeLor.ObjectField((IxdeLor.ObjectReflection)null, null, null, carePlanDataPre, null, null);
                        IxdeLor.ObjectField objFieldPost = new IxdeLor.ObjectField((IxdeLor.ObjectReflection)null, null, null, carePlanDataPost, null, null);
                        // Wraps the two lists as fields with no parent reflection and pairs them
                        // in a group; the group supplies objReflGroupList, one entry per item.
                        // formChecked is filled by the constructor.
                        IxdeLor.ObjectField.Group carePlanCollectionsGroup = new IxdeLor.ObjectField.Group((IxdeLor.ObjectField.Group)null, objFieldPre, objFieldPost, out formChecked);

                        // init carePlanData auditLogControls
                        if (carePlanCollectionsGroup.objReflGroupList.NotNullOrEmpty())
                        {
                            for (int i = 0; i < carePlanCollectionsGroup.objReflGroupList.Count; i++)
                            {
                                if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                                IxdeLor.ObjectReflection.Group objReflGroup = carePlanCollectionsGroup.objReflGroupList[i];

                                //Data Type check
                                CarePlanData carePlanData = null;
                                // The post version decides the type when it exists, otherwise the
                                // pre version. An item only in pre is still shown, and an entry
                                // with neither is skipped.
                                if (objReflGroup.objReflPost != null && objReflGroup.objReflPost.obj != null){ carePlanData = (CarePlanData)objReflGroup.objReflPost.obj; }
                                else if (objReflGroup.objReflPre != null && objReflGroup.objReflPre.obj != null){ carePlanData = (CarePlanData)objReflGroup.objReflPre.obj; }
                                if (carePlanData == null){ continue; }

                                AuditLogControl auditLogControl = null;
                                // One control class per care-plan type, nine in all: Reason,
                                // HealthConcern, Goal, Imaging, Instructions, Lab, Procedure,
                                // Referral and Medication.
                                if (carePlanData.type.Equals(Utilities.CarePlanType.Reason)){ auditLogControl = new Callaren.AbeoLibsExtend.CarePlan_ReasonUserCtrl_ALC(); }
                                else if (carePlanData.type.Equals(Utilities.CarePlanType.HealthConcern)){ auditLogControl = new Callaren.AbeoLibsExtend.CarePlan_HealthConcernUserCtrl_ALC(); }
                                else if (carePlanData.type.Equals(Utilities.CarePlanType.Goal)){ auditLogControl = new Callaren.AbeoLibsExtend.CarePlan_GoalsUserCtrl_ALC(); }
                                else if (carePlanData.type.Equals(Utilities.CarePlanType.Imaging)){ auditLogControl = new Callaren.AbeoLibsExtend.CarePlan_ImagingUserCtrl_ALC(); }
                                else if (carePlanData.type.Equals(Utilities.CarePlanType.Instructions)){ auditLogControl = new Callaren.AbeoLibsExtend.CarePlan_InstructionsUserCtrl_ALC(); }
                                else if (carePlanData.type.Equals(Utilities.CarePlanType.Lab)){ auditLogControl = new Callaren.AbeoLibsExtend.CarePlan_LabUserCtrl_ALC(); }
                                else if (carePlanData.type.Equals(Utilities.CarePlanType.Procedure)){ auditLogControl = new Callaren.AbeoLibsExtend.CarePlan_ProcedureUserCtrl_ALC(); }
                                else if (carePlanData.type.Equals(Utilities.CarePlanType.Referral)){ auditLogControl = new Callaren.AbeoLibsExtend.CarePlan_ReferralUserCtrl_ALC(); }
                                else if (carePlanData.type.Equals(Utilities.CarePlanType.Medication)){ auditLogControl = new Callaren.AbeoLibsExtend.CarePlan_MedicationUserCtrl_ALC(); }

                                // A type not listed above makes the whole method return false,
                                // which stops initSub.
                                if (auditLogControl == null){ return false; }
                                // Every care-plan item is anchored on the same carePlanGF grid,
                                // and its position in the group list is the index.
                                if (!auditLogControl.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                    , ctrlWrapColl, ctrlWrap, carePlanUserCtrl.carePlanGF, objReflGroup, null, i)){ return false; }
                            }
                        }
                    }
                }
                return true;
            }
            /// <summary>
            /// Builds the family-history tree on three levels: the history itself, each relative,
            /// and each relative's conditions. Every level is a RecPageFamilyHistory_ALC with a
            /// different mode, nested under the wrapper of the level above.
            /// </summary>
            private bool initFamilyHistory(IxdeLor.ObjectField.Group objFieldGroup)
            {
                // Get Data  Field
                Field fieldComp = new Field();
                fieldComp.type = Field.FieldType.familyHistory;
                // Only the first field of type familyHistory is used. With none, or with no
                // pattern entry for its id, there is nothing to show, and the method returns true.
                Field field = ValneVo.SearchList_GetFirstMatching(fieldComp, ((UISettings)ctrlWrap.parentColl.uiSettings).fieldListTypeSorted, Field.CompareType());
                XmlPatternAndValue.Group pack = null;
                if (field == null){ return true; }
                if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                XmlPatternAndValue.Group packComp = new XmlPatternAndValue.Group();
                packComp.xmlPattValPre = new XmlPatternAndValue(field.fid.ToString(), null);
                pack = ValneVo.SearchList_GetFirstMatching(packComp, objFieldGroup.xmlPattValGroupListPattSorted, XmlPatternAndValue.Group.ComparePattern());
                if (pack == null){ return true; }

                // Get Edit Button Form
                Button editBtn = null;
                // A search key for the F9s list: id 0 and one value row of an empty string, "CP"
                // and "Family History", compared by values against the sorted list from the UI
                // settings.
                F9s f9Comp0 = new F9s(0, new string[][] { new string[] { "", "CP", "Family History" } });
                F9s f9 = ValneVo.SearchList_GetFirstMatching(f9Comp0, ((UISettings)ctrlWrap.parentColl.uiSettings).f9sListValsSorted, F9s.CompareVals());
                if (f9 != null)
                {                
                    recPage recPageForm = (recPage)ctrlWrap.originalCtrl;
                    FieldWrapper fieldWrap = null;
                    // Looks up the control of the matching entry's field id with the "bt"
                    // argument. Only a Button is kept. If nothing matches, editBtn stays null and
                    // is still passed on as the anchor.
                    MedComp.getFieldWrap(((UISettings)ctrlWrap.parentColl.uiSettings).fieldArr, recPageForm.TabControl1, null, f9.fid, null, null, null, "bt", out fieldWrap);
                    if (fieldWrap != null && fieldWrap.ctrl != null && fieldWrap.ctrl is Button){ editBtn = (Button)fieldWrap.ctrl; }
                }

                bool formChecked = false;
                POCG_MT000040UV01FamilyHistory familyHistoryDataPre = null;
                // The pre and post strings are cut by field id and deserialized as
                // POCG_MT000040UV01FamilyHistory. A side that is missing or not a string stays
                // null.
                if (objFieldGroup.objFieldPre != null && objFieldGroup.objFieldPre.value != null && objFieldGroup.objFieldPre.value is string)
                {
                    string infoPre = (string)objFieldGroup.objFieldPre.value;
                    string strCarePlanXmlParcel = CNIcomponent.getStrFromXML(infoPre, field.fid.ToString());
                    familyHistoryDataPre = Utilities.Deserialize<POCG_MT000040UV01FamilyHistory>(strCarePlanXmlParcel);
                }
                POCG_MT000040UV01FamilyHistory familyHistoryDataPost = null;
                if (objFieldGroup.objFieldPost != null && objFieldGroup.objFieldPost.value != null && objFieldGroup.objFieldPost.value is string)
                {
                    string infoPost = (string)objFieldGroup.objFieldPost.value;
                    string strCarePlanXmlParcel = CNIcomponent.getStrFromXML(infoPost, field.fid.ToString());
                    familyHistoryDataPost = Utilities.Deserialize<POCG_MT000040UV01FamilyHistory>(strCarePlanXmlParcel);
                }
                IxdeLor.ObjectReflection objReflPre = new IxdeLor.ObjectReflection((IxdeLor.ObjectReflection)null, null, null, familyHistoryDataPre, null, out formChecked);
                IxdeLor.ObjectReflection objReflPost = new IxdeLor.ObjectReflection((IxdeLor.ObjectReflection)null, null, null, familyHistoryDataPost, null, out formChecked);
                // Pairs the pre and post reflections into one group; the later getFromPath walks
                // this group.
                IxdeLor.ObjectReflection.Group fhReflGroup = new IxdeLor.ObjectReflection.Group(objReflPre, objReflPost, out formChecked);

                // Mode 1 builds the top-level family-history view from the POCG object, anchored
                // on the edit button with no index.
                RecPageFamilyHistory_ALC recPageFamilyHistoryChangesViewer = new RecPageFamilyHistory_ALC(1);
                if (!recPageFamilyHistoryChangesViewer.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap, editBtn, fhReflGroup, null, null)){ return false; }

                // Relatives sit four levels down: subjectField, patientField, patientPersonField,
                // relativeField. If the path is missing or not a field group, only the top view
                // exists, and the method returns true.
                object obj = fhReflGroup.getFromPath(new List<string> { "subjectField", "patientField", "patientPersonField", "relativeField" });
                if (obj == null || !(obj is IxdeLor.ObjectField.Group) ){ return true; }
                // The top view's form is read back through its own CtrlWrap. Its RelativeList is
                // the anchor for every relative.
                recPage_FamilyHistory recPage_FamilyHistory = (recPage_FamilyHistory)recPageFamilyHistoryChangesViewer.CtrlWrap.originalCtrl;

                IxdeLor.ObjectField.Group subjFieldGroup = (IxdeLor.ObjectField.Group)obj;
                if (!subjFieldGroup.objReflGroupList.NotNullOrEmpty()){ return true; }

                for (int i = 0; i < subjFieldGroup.objReflGroupList.Count; i++)
                {
                    IxdeLor.ObjectReflection.Group reflGroup = subjFieldGroup.objReflGroupList[i];
                    // Mode 2 shows one relative. It is nested under the top view's wrapper and
                    // placed at index i in the relative list.
                    RecPageFamilyHistory_ALC recPageFamilyHistoryChangesViewerMember = new RecPageFamilyHistory_ALC(2);
                    if (!recPageFamilyHistoryChangesViewerMember.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                        , ctrlWrapColl, recPageFamilyHistoryChangesViewer.CtrlWrap, recPage_FamilyHistory.RelativeList, reflGroup, null, i)){ return false; }

                    object objForFamHis = reflGroup.getFromPath(new List<string> { "subjectOf2Field" });
                    // A relative without a subjectOf2Field group, or with an empty one, has no
                    // conditions and the loop moves to the next relative.
                    if (objForFamHis == null || !(objForFamHis is IxdeLor.ObjectField.Group)){ continue; }
                    IxdeLor.ObjectField.Group subjectOf2FieldGroup = (IxdeLor.ObjectField.Group)objForFamHis;
                    if (!subjectOf2FieldGroup.objReflGroupList.NotNullOrEmpty()){ continue; }
                    recPage_FamilyHistory recPage_FamilyHistoryMember = (recPage_FamilyHistory)recPageFamilyHistoryChangesViewerMember.CtrlWrap.originalCtrl;
                    for (int i2 = 0; i2 < subjectOf2FieldGroup.objReflGroupList.Count; i2++)
                    {
                        IxdeLor.ObjectReflection.Group reflGroup2 = subjectOf2FieldGroup.objReflGroupList[i2];
                        // Mode 3 shows one condition of this relative. It is nested under the
                        // relative's wrapper and placed at index i2 in that relative's
                        // ConditionList.
                        RecPageFamilyHistory_ALC recPageFamilyHistoryChangesCondition = new RecPageFamilyHistory_ALC(3);
                        if (!recPageFamilyHistoryChangesCondition.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                            , ctrlWrapColl, recPageFamilyHistoryChangesViewerMember.CtrlWrap, recPage_FamilyHistoryMember.ConditionList, reflGroup2, null, i2)){ return false; }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// One form class covers four views of family history. readOnlyMode picks which dataObj
        /// type is accepted and is also passed to recPage_FamilyHistory.
        /// </summary>
        public class RecPageFamilyHistory_ALC : AuditLogControl
        {
            public int readOnlyMode;
            public RecPageFamilyHistory_ALC(int readOnlyMode){
                this.readOnlyMode = readOnlyMode;
            }
            protected override Control initOriginalControl()
            {
                FamilyHistory familyHistory = null;
                POCG_MT000040UV01Relative relative = null;
                POCG_MT000040UV01Subject subject = null;
                // Mode 0 accepts either a FamilyHistory or a POCG family history, which is
                // converted to a FamilyHistory. Mode 1 accepts only the POCG form. Mode 2 takes a
                // relative, mode 3 a subject, and any other number leaves all three inputs null.
                if (readOnlyMode == 0)
                {
                    if (dataObj != null)
                    {
                        if (dataObj is FamilyHistory){ familyHistory = (FamilyHistory)dataObj;}
                        if (dataObj is POCG_MT000040UV01FamilyHistory)
                        {
                            POCG_MT000040UV01FamilyHistory obj = (POCG_MT000040UV01FamilyHistory)dataObj;
                            familyHistory = new FamilyHistory(obj);
                        }
                    }
                }
                else if (readOnlyMode == 1)
                {
                    if (dataObj != null && dataObj is POCG_MT000040UV01FamilyHistory)
                    {
                        POCG_MT000040UV01FamilyHistory obj = (POCG_MT000040UV01FamilyHistory)dataObj;
                        familyHistory = new FamilyHistory(obj);
                    }
                }
                else if (readOnlyMode == 2)
                {
                    if (dataObj != null && dataObj is POCG_MT000040UV01Relative){ relative = (POCG_MT000040UV01Relative)dataObj; }
                }
                else if (readOnlyMode == 3)
                {
                    if (dataObj != null && dataObj is POCG_MT000040UV01Subject){ subject = (POCG_MT000040UV01Subject)dataObj; }
                }
                // At most one of familyHistory, relative and subject is non-null, depending on the
                // mode and the type of dataObj.
                return new recPage_FamilyHistory(familyHistory, null, relative, subject, true, readOnlyMode, ctrlWrap);
            }
        }
        /// <summary>
        /// Audit view for a procedure record: the File is deserialized and shown as one row of a
        /// procedure grid.
        /// </summary>
        public class Procedure_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                procedureWrapper procWrapper = null;
                if (dataObj != null && dataObj is File)
                {
                    File file = (File)dataObj;
                    MedRecProcedure procedure = NORMETOAdmin.Deserialize<MedRecProcedure>(Wrapper.ByteArrayToStr(file.data));
                    // The wrapper takes the logged account id. Its third argument is null.
                    procWrapper = new procedureWrapper(procedure, auditLog.acctid, null);
                }
                List<procedureWrapper> procedureArrPrintList = null;
                // The list starts null and gets the wrapper through ValneVo.Add only when a record
                // was built. Otherwise the grid receives null.
                if (procWrapper != null){ ValneVo.Add(ref procedureArrPrintList, procWrapper); }
                return new Callaren.ProcedureGridField(auditLog.acctid, procedureArrPrintList, true);
            }
        }
        /// <summary>
        /// Audit view for an intervention record, built the same way as the procedure view: one
        /// deserialized record in a single-row grid.
        /// </summary>
        public class Intervention_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                interventionWrapper intWrapper = null;
                if (dataObj != null && dataObj is File)
                {
                    File file = (File)dataObj;
                    MedRecIntervention intervention = NORMETOAdmin.Deserialize<MedRecIntervention>(Wrapper.ByteArrayToStr(file.data));
                    intWrapper = new interventionWrapper(intervention, auditLog.acctid, null);
                }
                List<interventionWrapper> interventionArrPrintList = null;
                if (intWrapper != null){ ValneVo.Add(ref interventionArrPrintList, intWrapper);}
                return new Callaren.InterventionGridField(auditLog.acctid, interventionArrPrintList, true);
            }
        }
        /// <summary>
        /// Audit view for a smoking-status record. Unlike the procedure and intervention views, the
        /// wrapper also gets the File's date.
        /// </summary>
        public class SmokingStatus_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                smokingStatusWrapper smkWrapper = null;
                if (dataObj != null && dataObj is File)
                {
                    File file = (File)dataObj;
                    MedRecSmokingStatus smoking = NORMETOAdmin.Deserialize<MedRecSmokingStatus>(Wrapper.ByteArrayToStr(file.data));
                    smkWrapper = new smokingStatusWrapper(smoking, auditLog.acctid,null, file.date);
                }
                List<smokingStatusWrapper> smokingArrPrintList = null;
                if (smkWrapper != null){ ValneVo.Add(ref smokingArrPrintList, smkWrapper);}
                return new Callaren.SmokingStatusGridField(auditLog.acctid, smokingArrPrintList, true);
            }
        }
        /// <summary>
        /// Audit view for an implantable device. The wrapper takes the account id stored on the
        /// File itself rather than auditLog.acctid.
        /// </summary>
        public class ImplantableDevice_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                implantableDeviceWrapper implDevWrapper = null;
                if (dataObj != null && dataObj is File)
                {
                    File file = (File)dataObj;
                    MedRecImplantableDevice impDevice = NORMETOAdmin.Deserialize<MedRecImplantableDevice>(Wrapper.ByteArrayToStr(file.data));
                    implDevWrapper = new implantableDeviceWrapper(impDevice, file.acctid,null);
                }
                return new Callaren.implantableDevice_Add(implDevWrapper, true);
            }
        }
        /// <summary>
        /// Audit view for an order group or result group shown in ItemizedGroupForm. The group's
        /// notes and items become child controls in initSub.
        /// </summary>
        public class ItemizedGroupForm_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                ItemizedGroup itemizedGroup = null;
                string title = null;
                Callaren.ItemizedGroupForm.Settings.DataType dataType = Callaren.ItemizedGroupForm.Settings.DataType.Order;
                // OrderGroup gives the title "Order Group Edit" with the Order data type.
                // ResultGroup gives "Result Group Edit" with the Result data type. Any other data
                // type keeps a null title and the Order default.
                if (auditLog.dataType.Equals(NORMETOAdmin.DataType.OrderGroup))
                {
                    title = "Order Group Edit";
                }
                else if (auditLog.dataType.Equals(NORMETOAdmin.DataType.ResultGroup))
                {
                    title = "Result Group Edit";
                    dataType = Callaren.ItemizedGroupForm.Settings.DataType.Result;
                }
                // The form is built in ReadOnly mode and gets a null group object, since
                // itemizedGroup is not filled here.
                return new Callaren.ItemizedGroupForm(new Callaren.ItemizedGroupForm.Settings(
                    title, Callaren.ItemizedGroupForm.Settings.Mode.ReadOnly, dataType), null, itemizedGroup, true, ctrlWrap);
            }
            /// <summary>
            /// Adds note controls from patNoteList and item controls from itemInfoList. It returns
            /// true when there is no reflection group.
            /// </summary>
            protected override bool initSub()
            {
                if (reflGroupObj == null){ return true; }
                IxdeLor.ObjectReflection.Group objReflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;

                object obj = objReflGroup.getFromPath(new List<string> { "patNoteList" });
                if (obj != null)
                {
                    IxdeLor.ObjectField.Group objFieldGroup = (IxdeLor.ObjectField.Group)obj;
                    if (objFieldGroup.objReflGroupList.NotNullOrEmpty())
                    {
                        for (int i = 0; i < objFieldGroup.objReflGroupList.Count; i++)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)){ return true; }
                            IxdeLor.ObjectReflection.Group objReflGroup_sub = objFieldGroup.objReflGroupList[i];
                            // Each patient note is anchored on the form's patient-notes list view,
                            // with its position as index.
                            Callaren.AbeoLibsExtend.NoteForm_ALC noteFormAuditLog = new Callaren.AbeoLibsExtend.NoteForm_ALC();
                            if (!noteFormAuditLog.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                , ctrlWrapColl, ctrlWrap, ((Callaren.ItemizedGroupForm)ctrlWrap.originalCtrl).PatientNotesListCtrl.ItemLV, objReflGroup_sub, null, i)){ return false; }
                        }
                    }
                }

                // The same obj variable is reused for the second path, so the item loop does not
                // depend on the notes lookup.
                obj = objReflGroup.getFromPath(new List<string> { "itemInfoList" });
                if (obj != null)
                {
                    IxdeLor.ObjectField.Group objFieldGroup = (IxdeLor.ObjectField.Group)obj;
                    if (objFieldGroup.objReflGroupList.NotNullOrEmpty())
                    {
                        for (int i = 0; i < objFieldGroup.objReflGroupList.Count; i++)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)){ return true; }
                            IxdeLor.ObjectReflection.Group objReflGroup_sub = objFieldGroup.objReflGroupList[i];
                            AuditLogControl auditLogControl = null;
                            // Items of an order group open as OrdersWindow_ALC, and items of a
                            // result group as LabResultDetail_ALC. Both are anchored on the item
                            // list view.
                            if (auditLog.dataType.Equals(NORMETOAdmin.DataType.OrderGroup)){ auditLogControl = new OrdersWindow_ALC(); }
                            else if (auditLog.dataType.Equals(NORMETOAdmin.DataType.ResultGroup)){ auditLogControl = new LabResultDetail_ALC(); }
                            if (!auditLogControl.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                , ctrlWrapColl, ctrlWrap, ((Callaren.ItemizedGroupForm)ctrlWrap.originalCtrl).ItemListCtrl.ItemLV, objReflGroup_sub, null, i)){ return false; }
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Audit view for one order. Its initSub adds ordering-physician and entered-by controls,
        /// notes, and the results of each observation request.
        /// </summary>
        public class OrdersWindow_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                orderWrapper order = null;
                if (dataObj != null && dataObj is File)
                {
                    File file = (File)dataObj;
                    BasicOrder basicOrder = NORMETOAdmin.Deserialize<BasicOrder>(Wrapper.ByteArrayToStr(file.data));
                    // The order is deserialized from the File and wrapped for the logged account.
                    // The wrapper's fid is then set to the File's fid.
                    order = new orderWrapper(3, basicOrder, auditLog.acctid, null);
                    order.fid = file.fid;
                }
                return new Callaren.OrdersWindow(order, null, null, true, ctrlWrap);
            }
            /// <summary>
            /// Each provider value is taken from dataObj when it is a BasicOrder, and otherwise
            /// from the reflection group for the current dataVersionType. The value is then
            /// converted to a Provider for the shared provider control.
            /// </summary>
            protected override bool initSub()
            {
                repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
                settings.type = Provider.Type.ORC_OrderingProvider;
                settings.dataType = Provider.DataType.XCN_Physician;

                Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                Provider docChr = null;
                ProviderType provTypeChr = null;
                if (dataObj != null && dataObj is BasicOrder){
                    BasicOrder basicOrder = (BasicOrder)dataObj;
                    provTypeChr = basicOrder.Provider;
                }else if (reflGroupObj != null){
                    IxdeLor.ObjectReflection.Group objReflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;
                    // Path obj then providerField gives a reflection group; the entry for
                    // dataVersionType holds the ProviderType. A missing path or object leaves
                    // provTypeChr null.
                    object temp = objReflGroup.getFromPath(new List<string> { "obj", "providerField" });
                    if (temp != null){
                        IxdeLor.ObjectReflection.Group objReflGroup_provider = (IxdeLor.ObjectReflection.Group)temp;
                        IxdeLor.ObjectReflection objRefl_Provider = objReflGroup_provider.getObjReflForDataVersionType(dataVersionType);
                        if (objRefl_Provider != null && objRefl_Provider.obj != null){ provTypeChr = (ProviderType)objRefl_Provider.obj; }
                    }
                }
                // Copies employee id, identifier, identifier type and, when a name is present,
                // family name, given name, second name or initial, prefix and suffix into a new
                // Provider. With no ProviderType, null is passed on, and the control still gets
                // created.
                if (provTypeChr != null){
                    docChr = new Provider(Provider.Type.ORC_OrderingProvider, Provider.DataType.XCN_Physician);
                    docChr.empid = provTypeChr.Empid;
                    docChr.Person = new ExtendedCompositePerson(docChr);
                    docChr.Person.IdNumber = provTypeChr.Provider.ID;
                    docChr.Person.IdType = provTypeChr.Provider.IDType;

                    if (provTypeChr.Provider.Name != null){
                        docChr.Person.LastName = new FamilyName(provTypeChr.Provider.Name.FamilyName, docChr);
                        docChr.Person.FirstName = provTypeChr.Provider.Name.GivenName;
                        docChr.Person.GivenNamesOther = provTypeChr.Provider.Name.SecondNameOrInitial;
                        docChr.Person.Prefix = provTypeChr.Provider.Name.Prefix;
                        docChr.Person.Suffix = provTypeChr.Provider.Name.Suffix;
                    }
                }
                // The ordering physician control sits on the form's ordering-physician text box
                // and has no index.
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.OrdersWindow)ctrlWrap.originalCtrl).OrderingPhysicianValueTB, null, docChr, null)){ return false; }
                if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                // Entered-by uses the plain XCN data type, while the ordering physician uses
                // XCN_Physician.
                settings = new repPage_providerAdd.Settings();
                settings.type = Provider.Type.ORC_OrderingProvider;
                settings.dataType = Provider.DataType.XCN;

                // EnteredBy
                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                Provider enteredByDoc = null;
                provTypeChr = null;
                if (dataObj != null && dataObj is BasicOrder){
                    BasicOrder basicOrder = (BasicOrder)dataObj;
                    provTypeChr = basicOrder.EnteredBy;
                }else if (reflGroupObj != null){
                    IxdeLor.ObjectReflection.Group objReflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;
                    object temp = objReflGroup.getFromPath(new List<string> { "obj", "enteredByField" });
                    if (temp != null){
                        IxdeLor.ObjectReflection.Group objReflGroup_enteredBy = (IxdeLor.ObjectReflection.Group)temp;
                        IxdeLor.ObjectReflection objRefl_Provider = objReflGroup_enteredBy.getObjReflForDataVersionType(dataVersionType);
                        // Here the reflected object is type-checked before the cast. A
                        // non-ProviderType value leaves enteredByDoc null.
                        if (objRefl_Provider != null && objRefl_Provider.obj != null && objRefl_Provider.obj is ProviderType){
                            provTypeChr = (ProviderType)objRefl_Provider.obj;
                        }
                    }
                }
                if (provTypeChr != null){
                    enteredByDoc = new Provider(Provider.Type.ORC_OrderingProvider, Provider.DataType.XCN);
                    enteredByDoc.empid = provTypeChr.Empid;
                    enteredByDoc.Person = new ExtendedCompositePerson(enteredByDoc);
                    enteredByDoc.Person.IdNumber = provTypeChr.Provider.ID;
                    enteredByDoc.Person.IdType = provTypeChr.Provider.IDType;

                    if (provTypeChr.Provider.Name != null){
                        enteredByDoc.Person.LastName = new FamilyName(provTypeChr.Provider.Name.FamilyName, enteredByDoc);
                        enteredByDoc.Person.FirstName = provTypeChr.Provider.Name.GivenName;
                        enteredByDoc.Person.GivenNamesOther = provTypeChr.Provider.Name.SecondNameOrInitial;
                        enteredByDoc.Person.Prefix = provTypeChr.Provider.Name.Prefix;
                        enteredByDoc.Person.Suffix = provTypeChr.Provider.Name.Suffix;
                    }
                }
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.OrdersWindow)ctrlWrap.originalCtrl).EnteredByValueTB, null, enteredByDoc, null)){ return false; }
                if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                object objArr = null;
                if (reflGroupObj != null)
                {
                    IxdeLor.ObjectReflection.Group objReflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;
                    // Notes are looked for only when the group holds a File, at obj then
                    // notesField. They are walked as field groups, like the observation view's
                    // notes.
                    if (objReflGroup.dataIsOfType(typeof(File))){ objArr = objReflGroup.getFromPath(new List<string> { "obj", "notesField" }); }
                }
                if (objArr != null)
                {
                    IxdeLor.ObjectField.Group objFieldGroup = (IxdeLor.ObjectField.Group)objArr;
                    if (objFieldGroup.objFieldGroupList.NotNullOrEmpty())
                    {
                        for (int i = 0; i < objFieldGroup.objFieldGroupList.Count; i++)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                            IxdeLor.ObjectField.Group objFieldGroup_subject = objFieldGroup.objFieldGroupList[i];
                            Callaren.AbeoLibsExtend.NoteForm_ALC noteFormAuditLog = new Callaren.AbeoLibsExtend.NoteForm_ALC();
                            if (!noteFormAuditLog.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                , ctrlWrapColl, ctrlWrap, ((Callaren.OrdersWindow)ctrlWrap.originalCtrl).NoteListCtrl.ItemLV, objFieldGroup_subject, null, i)){ return false; }
                        }
                    }
                }
                objArr = null;
                if (reflGroupObj != null)
                {
                    IxdeLor.ObjectReflection.Group objReflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;
                    // Observation requests are read at obj then obsRequestsField, whatever the
                    // data type. Each request's results sit under its own resultsField.
                    objArr = objReflGroup.getFromPath(new List<string> { "obj", "obsRequestsField" });
                }
                if (objArr != null)
                {
                    IxdeLor.ObjectField.Group objFieldGroup = (IxdeLor.ObjectField.Group)objArr;
                    if (objFieldGroup.objReflGroupList.NotNullOrEmpty())
                    {
                        for (int i = 0; i < objFieldGroup.objReflGroupList.Count; i++)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)){ return true; }
                            IxdeLor.ObjectReflection.Group objReflGroup_subject = objFieldGroup.objReflGroupList[i];
                            object obj = objReflGroup_subject.getFromPath(new List<string> { "resultsField" });
                            if (obj != null)
                            {
                                IxdeLor.ObjectField.Group objFieldGroup_sub = (IxdeLor.ObjectField.Group)obj;
                                if (objFieldGroup_sub.objReflGroupList.NotNullOrEmpty())
                                {
                                    for (int i2 = 0; i2 < objFieldGroup_sub.objReflGroupList.Count; i2++)
                                    {
                                        if (ThreadWrapper.cancelled(bwWrap)){ return true; }

                                        IxdeLor.ObjectReflection.Group objReflGroup_sub = objFieldGroup_sub.objReflGroupList[i2];
                                        RepPageObsAdd_ALC objAddAuditLog = new RepPageObsAdd_ALC();
                                        // setAndInit2 takes an index path instead of one index.
                                        // The second result of the first request gets { 0, 1 }.
                                        // All results go on the same AOE observation list view.
                                        if (!objAddAuditLog.setAndInit2(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                            , ctrlWrapColl, ctrlWrap, ((Callaren.OrdersWindow)ctrlWrap.originalCtrl).AoeObsListCtrl.ItemLV, objReflGroup_sub, null, new List<int> { i, i2 })){ return false; }
                                    }
                                }
                            }
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Audit view for a lab result detail. It adds provider-type controls for the order request
        /// and, from the reflection group, notes, per-request fields and result tests.
        /// </summary>
        public class LabResultDetail_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                File file = null;
                if (dataObj != null && dataObj is File)
                {
                    file = (File)dataObj;
                }
                // Only a File is passed to the form. A LabResult in dataObj is read in initSub,
                // not here.
                return new Callaren.LabResultDatail(file, auditLog.acctid, null, true, ctrlWrap);
            }
            protected override bool initSub()
            {
                // The order-request values are read from dataObj only when it is a LabResult.
                // Otherwise every value below is null, and each control is still created.
                LabResult labResult = null;
                if (dataObj != null && dataObj is LabResult)
                {
                    labResult = (LabResult)dataObj;
                }
                HL7_EI OrderRequestPlacerGroupNumber = null;
                if (labResult != null && labResult.OrderRequest!=null){ OrderRequestPlacerGroupNumber = labResult.OrderRequest.PlacerGroupNumber; }
                // The placer group number is an HL7_EI record, anchored on its text box.
                repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
                settings.type = Provider.Type.ORC_PlacerGroupNumber;
                settings.dataType = Provider.DataType.HL7_Record;

                Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.LabResultDatail)ctrlWrap.originalCtrl).PlacerGroupNumberValueTB, null, OrderRequestPlacerGroupNumber, null)){ return false; }

                Provider ordProvider = null;
                // Built only when the order request has a provider. The fields are copied the same
                // way as in OrdersWindow_ALC, and the settings also get the employee list.
                if (labResult != null && labResult.OrderRequest != null && labResult.OrderRequest.Provider != null)
                {
                    ordProvider = new Provider(Provider.Type.ORC_OrderingProvider, Provider.DataType.XCN_Physician);
                    ordProvider.empid = labResult.OrderRequest.Provider.Empid;
                    ordProvider.Person = new ExtendedCompositePerson(ordProvider);
                    ordProvider.Person.IdNumber = labResult.OrderRequest.Provider.Provider.ID;
                    ordProvider.Person.IdType = labResult.OrderRequest.Provider.Provider.IDType;

                    if (labResult.OrderRequest.Provider.Provider.Name != null)
                    {
                        ordProvider.Person.LastName = new FamilyName(labResult.OrderRequest.Provider.Provider.Name.FamilyName, ordProvider);
                        ordProvider.Person.FirstName = labResult.OrderRequest.Provider.Provider.Name.GivenName;
                        ordProvider.Person.GivenNamesOther = labResult.OrderRequest.Provider.Provider.Name.SecondNameOrInitial;
                        ordProvider.Person.Prefix = labResult.OrderRequest.Provider.Provider.Name.Prefix;
                        ordProvider.Person.Suffix = labResult.OrderRequest.Provider.Provider.Name.Suffix;
                    }
                }
                settings = new repPage_providerAdd.Settings();
                settings.type = Provider.Type.ORC_OrderingProvider;
                settings.dataType = Provider.DataType.XCN_Physician;
                settings.empList = ((UISettings)ctrlWrapColl.uiSettings).empList;

                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.LabResultDatail)ctrlWrap.originalCtrl).OrderingPhysicianValueTB2, null, ordProvider, null)){ return false; }


                Provider enteredBy = null;
                // The order request's EnteredBy is already a Provider, so it is passed as is.
                if (labResult != null && labResult.OrderRequest != null){ enteredBy = labResult.OrderRequest.EnteredBy; }

                settings = new repPage_providerAdd.Settings();
                settings.type = Provider.Type.ORC_OrderingProvider;
                settings.dataType = Provider.DataType.XCN;
                settings.empList = ((UISettings)ctrlWrapColl.uiSettings).empList;

                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.LabResultDatail)ctrlWrap.originalCtrl).EnteredByValueTB, null, enteredBy, null)){ return false; }


                HL7_PL enteredByLocation = null;
                if (labResult != null && labResult.OrderRequest != null)
                {
                    enteredByLocation = labResult.OrderRequest.EnteredByLocation;
                }

                // The enterer's location is an HL7_PL value, under the ORC_EnterersLocation type.
                settings = new repPage_providerAdd.Settings();
                settings.type = Provider.Type.ORC_EnterersLocation;
                settings.dataType = Provider.DataType.HL7_PL;

                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.LabResultDatail)ctrlWrap.originalCtrl).EnterersLocationValueTB, null, enteredByLocation, null)){ return false; }

                if (reflGroupObj != null)
                {
                    IxdeLor.ObjectReflection.Group objReflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;

                    //Notes
                    object obj = objReflGroup.getFromPath(new List<string> { "obj", "orderRequestField", "notesField" });
                    if (obj != null)
                    {
                        IxdeLor.ObjectField.Group objFieldGroup = (IxdeLor.ObjectField.Group)obj;
                        if (objFieldGroup.objReflGroupList.NotNullOrEmpty())
                        {
                            for (int i = 0; i < objFieldGroup.objReflGroupList.Count; i++)
                            {
                                IxdeLor.ObjectReflection.Group objReflGroup_subject = objFieldGroup.objReflGroupList[i];
                                Callaren.AbeoLibsExtend.NoteForm_ALC noteFormAuditLog = new Callaren.AbeoLibsExtend.NoteForm_ALC();
                                if (!noteFormAuditLog.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                    , ctrlWrapColl, ctrlWrap, ((Callaren.LabResultDatail)ctrlWrap.originalCtrl).NotesListCtrl.ItemLV
                                    , objReflGroup_subject, null, i)){ return false; }
                            }
                        }
                    }

                    // Obs Requests
                    obj = objReflGroup.getFromPath(new List<string> { "obj", "observationRequestsField" });
                    if (obj != null)
                    {
                        IxdeLor.ObjectField.Group objFieldGroup = (IxdeLor.ObjectField.Group)obj;
                        if (objFieldGroup.objReflGroupList.NotNullOrEmpty())
                        {
                            for (int i = 0; i < objFieldGroup.objReflGroupList.Count; i++)
                            {
                                IxdeLor.ObjectReflection.Group objReflGroup_subject = objFieldGroup.objReflGroupList[i];

                                settings = new repPage_providerAdd.Settings();
                                settings.type = Provider.Type.ORC_OrderingProvider;
                                settings.dataType = Provider.DataType.XCN_Physician;
                                settings.empList = ((UISettings)ctrlWrapColl.uiSettings).empList;

                                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                                Provider provChr = null;
                                ProviderType provType = null;
                                // The same obj variable is reused for each lookup, so each path
                                // result replaces the previous one. This includes the outer
                                // observationRequestsField group, which is no longer needed once
                                // the loop has started.
                                obj = objReflGroup_subject.getFromPath(new List<string> { "providerField" });
                                if (obj != null)
                                {
                                    IxdeLor.ObjectReflection.Group objReflGroup_provider = (IxdeLor.ObjectReflection.Group)obj;
                                    IxdeLor.ObjectReflection objRefl_Provider = objReflGroup_provider.getObjReflForDataVersionType(dataVersionType);
                                    if (objRefl_Provider != null && objRefl_Provider.obj != null){ provType = (ProviderType)objRefl_Provider.obj; }
                                }
                                if (provType != null)
                                {
                                    provChr = new Provider(Provider.Type.ORC_OrderingProvider, Provider.DataType.XCN_Physician);
                                    provChr.empid = provType.Empid;
                                    provChr.Person = new ExtendedCompositePerson(provChr);
                                    provChr.Person.IdNumber = provType.Provider.ID;
                                    provChr.Person.IdType = provType.Provider.IDType;

                                    if (provType.Provider.Name != null)
                                    {
                                        provChr.Person.LastName = new FamilyName(provType.Provider.Name.FamilyName, provChr);
                                        provChr.Person.FirstName = provType.Provider.Name.GivenName;
                                        provChr.Person.GivenNamesOther = provType.Provider.Name.SecondNameOrInitial;
                                        provChr.Person.Prefix = provType.Provider.Name.Prefix;
                                        provChr.Person.Suffix = provType.Provider.Name.Suffix;
                                    }
                                }
                                // Every request's ordering physician goes to the single
                                // ObrOrderingPhysicianValueTB, with no index.
                                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                    , ctrlWrapColl, ctrlWrap
                                    , ((Callaren.LabResultDatail)ctrlWrap.originalCtrl).ObrOrderingPhysicianValueTB, null, provChr, null)){ return false; }

                                // technicians
                                obj = objReflGroup_subject.getFromPath(new List<string> { "collectersField" });
                                if (obj != null)
                                {
                                    IxdeLor.ObjectField.Group objFieldGroupCollecters = (IxdeLor.ObjectField.Group)obj;
                                    if (objFieldGroupCollecters.objReflGroupList.NotNullOrEmpty())
                                    {
                                        for (int j = 0; j < objFieldGroupCollecters.objReflGroupList.Count; j ++)
                                        {
                                            IxdeLor.ObjectReflection.Group reflGroupCol = objFieldGroupCollecters.objReflGroupList[j];
                                            settings = new repPage_providerAdd.Settings();
                                            settings.type = Provider.Type.ORC_OrderingProvider;
                                            settings.dataType = Provider.DataType.XCN;
                                            settings.empList = ((UISettings)ctrlWrapColl.uiSettings).empList;

                                            Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC rep_pageProviderAdd2 = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);

                                            Provider provTech = null;
                                            ProviderType provTypeTech = null;
                                            // Each collector's ProviderType comes from the
                                            // reflection for dataVersionType. A collector whose
                                            // Provider is null is skipped entirely, with no
                                            // control created.
                                            IxdeLor.ObjectReflection objReflTech = reflGroupCol.getObjReflForDataVersionType(dataVersionType);
                                            if (objReflTech != null && objReflTech.obj != null){ provTypeTech = (ProviderType)objReflTech.obj; }
                                            if (provTypeTech != null)
                                            {
                                                if (provTypeTech.Provider == null) { continue; }
                                                provTech = new Provider(Provider.Type.ORC_OrderingProvider, Provider.DataType.XCN);
                                                provTech.Person = new ExtendedCompositePerson(provTech);
                                                provTech.Person.IdNumber = provTypeTech.Provider.ID;
                                                provTech.Person.IdType = provTypeTech.Provider.IDType;

                                                if (provTypeTech.Provider.Name != null)
                                                {
                                                    // The last name is set only for a non-empty family
                                                    // name, through a FamilyName built without an owner.
                                                    // The empid copied in the other provider builds is
                                                    // not set here.
                                                    if (!String.IsNullOrEmpty(provTypeTech.Provider.Name.FamilyName))
                                                    {
                                                        provTech.Person.LastName = new FamilyName();
                                                        provTech.Person.LastName.Surname = provTypeTech.Provider.Name.FamilyName;
                                                    }
                                                    provTech.Person.FirstName = provTypeTech.Provider.Name.GivenName;
                                                    provTech.Person.GivenNamesOther = provTypeTech.Provider.Name.SecondNameOrInitial;
                                                    provTech.Person.Prefix = provTypeTech.Provider.Name.Prefix;
                                                    provTech.Person.Suffix = provTypeTech.Provider.Name.Suffix;
                                                }
                                            }

                                            // The index path { i, j } is request position then
                                            // collector position. The third collector of the
                                            // second request gets { 1, 2 }.
                                            if (!rep_pageProviderAdd2.setAndInit2(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                                , ctrlWrapColl, ctrlWrap
                                                , ((Callaren.LabResultDatail)ctrlWrap.originalCtrl).TechniciansListCtrl.ItemLV, null, provTech
                                                , new List<int> { i, j })){ return false; }
                                        }
                                    }
                                }
                                // Technicians are HL7_CM_NDL records and go to the same
                                // TechniciansListCtrl list view as the collectors above, with the
                                // same { i, j } form of index.
                                obj = objReflGroup_subject.getFromPath(new List<string> { "techniciansField" });
                                if (obj != null)
                                {
                                    IxdeLor.ObjectField.Group objFieldGroupTechnicians = (IxdeLor.ObjectField.Group)obj;
                                    if (objFieldGroupTechnicians.objReflGroupList.NotNullOrEmpty())
                                    {
                                        for (int j = 0; j < objFieldGroupTechnicians.objReflGroupList.Count; j++)
                                        {
                                            IxdeLor.ObjectReflection.Group reflGroupCol = objFieldGroupTechnicians.objReflGroupList[j];
                                            settings = new repPage_providerAdd.Settings();
                                            settings.type = Provider.Type.OBR29_Technician;
                                            settings.dataType = Provider.DataType.HL7_Record;
                                            settings.empList = ((UISettings)ctrlWrapColl.uiSettings).empList;

                                            Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC rep_pageProviderAdd2 = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);

                                            HL7_CM_NDL provTypeTech = null;
                                            IxdeLor.ObjectReflection objReflTech = reflGroupCol.getObjReflForDataVersionType(dataVersionType);
                                            if (objReflTech != null && objReflTech.obj != null){ provTypeTech = (HL7_CM_NDL)objReflTech.obj; }

                                            if (!rep_pageProviderAdd2.setAndInit2(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                                , ctrlWrapColl, ctrlWrap
                                                , ((Callaren.LabResultDatail)ctrlWrap.originalCtrl).TechniciansListCtrl.ItemLV, null, provTypeTech
                                                , new List<int> { i, j })){ return false; }
                                        }
                                    }
                                }

                                //diagServiceSectionID
                                HL7_ID diagServiceSectionID = null;
                                // The section id is taken from the reflection for dataVersionType;
                                // a null object leaves it null.
                                obj = objReflGroup_subject.getFromPath(new List<string> { "diagServSectIdField" });
                                if (obj != null)
                                {
                                    IxdeLor.ObjectReflection.Group objReflGroup_diagServSectIdField = (IxdeLor.ObjectReflection.Group)obj;
                                    IxdeLor.ObjectReflection objRefl = objReflGroup_diagServSectIdField.getObjReflForDataVersionType(dataVersionType);
                                    if (objRefl.obj != null){ diagServiceSectionID = (HL7_ID)objRefl.obj; }
                                }

                                settings = new repPage_providerAdd.Settings();
                                settings.type = Provider.Type.OBR24_DiagnosticServSectId;
                                settings.dataType = Provider.DataType.HL7_Record;

                                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                    , ctrlWrapColl, ctrlWrap
                                    , ((Callaren.LabResultDatail)ctrlWrap.originalCtrl).DiagServSecIdSetBtn, null, diagServiceSectionID, null)){ return false; }


                                //parent
                                HL7_CM_EIP parent = null;
                                // The parent is an HL7_CM_EIP value, read the same way as the
                                // section id.
                                obj = objReflGroup_subject.getFromPath(new List<string> { "parentField" });
                                if (obj != null)
                                {
                                    IxdeLor.ObjectReflection.Group objReflGroup_parent = (IxdeLor.ObjectReflection.Group)obj;
                                    IxdeLor.ObjectReflection objRefl = objReflGroup_parent.getObjReflForDataVersionType(dataVersionType);
                                    if (objRefl.obj != null){ parent = (HL7_CM_EIP)objRefl.obj; }
                                }
                                settings = new repPage_providerAdd.Settings();
                                settings.type = Provider.Type.OBR29_ParentItem;
                                settings.dataType = Provider.DataType.HL7_Record;

                                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                    , ctrlWrapColl, ctrlWrap
                                    , ((Callaren.LabResultDatail)ctrlWrap.originalCtrl).DiagServSecIdSetBtn, null, parent, null)){ return false; }
                            }
                        }

                        //Results
                        obj = objReflGroup.getFromPath(new List<string> { "resultsField" });
                        if (obj != null)
                        {
                            IxdeLor.ObjectField.Group objFieldGroupResults = (IxdeLor.ObjectField.Group)obj;
                            if (objFieldGroupResults.objReflGroupList.NotNullOrEmpty())
                            {
                                for (int i = 0; i < objFieldGroupResults.objReflGroupList.Count; i++)
                                {
                                    IxdeLor.ObjectReflection.Group objReflGroup_subject = objFieldGroupResults.objReflGroupList[i];
                                    LabResultTest_ALC objAddAuditLog = new LabResultTest_ALC();
                                    if (!objAddAuditLog.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                        , ctrlWrapColl, ctrlWrap, ((Callaren.LabResultDatail)ctrlWrap.originalCtrl).ResultsListView, objReflGroup_subject, null, i)){ return false; }
                                }
                            }
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Audit view for one observation result. It adds abnormal-flag, nature-of-test, producer,
        /// responsible-observer and note controls.
        /// </summary>
        public class LabResultTest_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                ObservationResult obsResult = null;
                if (dataObj != null && dataObj is ObservationResult)
                {
                    obsResult = (ObservationResult)dataObj;
                }
                // A non-ObservationResult dataObj gives a test form built with null.
                return new Callaren.LabResultTest(obsResult, true, ctrlWrap);
            }
            protected override bool initSub()
            {
                if (reflGroupObj != null)
                {
                    IxdeLor.ObjectReflection.Group objReflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;
                    // A single settings object, with the flag type as its selectable items, is
                    // shared by every abnormal-flag control below.
                    repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
                    settings.type = Provider.Type.ABNORMALFLAG;
                    settings.dataType = Provider.DataType.HL7_CE;
                    settings.selectableItemArr = SelectableItem.flagtype;
                    object obj = objReflGroup.getFromPath(new List<string> { "abnormalFlagsField" });
                    if (obj != null)
                    {
                        IxdeLor.ObjectField.Group objFieldGroup = (IxdeLor.ObjectField.Group)obj;
                        if (objFieldGroup.objReflGroupList.NotNullOrEmpty())
                        {
                            for (int i = 0; i < objFieldGroup.objReflGroupList.Count; i++)
                            {
                                IxdeLor.ObjectReflection.Group objReflGroup_subject = objFieldGroup.objReflGroupList[i];
                                // Each flag is an HL7_ID taken from the reflection for
                                // dataVersionType. It is placed at index i on the abnormal-flags
                                // list control.
                                IxdeLor.ObjectReflection objRefl = objReflGroup_subject.getObjReflForDataVersionType(dataVersionType);
                                HL7_ID obj_rep = null;
                                if (objRefl != null && objRefl.obj != null){ obj_rep = (HL7_ID)objRefl.obj; }

                                Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC repPageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                                if (!repPageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                    , ctrlWrapColl, ctrlWrap
                                    , ((Callaren.LabResultTest)ctrlWrap.originalCtrl).AbnormalFlagsListCtrl, null, obj_rep, i)){ return false; }
                            }
                        }
                    }
                }

                // The remaining single values come from dataObj as an ObservationResult, so they
                // are null when dataObj holds another type.
                ObservationResult obsResult = null;
                if (dataObj != null && dataObj is ObservationResult)
                {
                    obsResult = (ObservationResult)dataObj;
                }
                repPage_providerAdd.Settings settings2 = new repPage_providerAdd.Settings();
                settings2.type = Provider.Type.NATUREOFABNORMALTEST;
                settings2.dataType = Provider.DataType.HL7_CE;
                HL7_ID nature = null;
                if (obsResult != null){ nature = obsResult.NatureOfAbnormalTest; }
                Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings2);
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.LabResultTest)ctrlWrap.originalCtrl).NatureOfAbnormalTestSetBtn, null, nature, null)){ return false; }

                settings2 = new repPage_providerAdd.Settings();
                settings2.type = Provider.Type.PRODUCERSREFERENCE;
                settings2.dataType = Provider.DataType.HL7_CE;
                HL7_CE producersId = null;
                if (obsResult != null){ producersId = obsResult.ProducersId; }
                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings2);
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.LabResultTest)ctrlWrap.originalCtrl).ProducersReferenceSetBtn, null, producersId, null)){ return false; }

                // Only the responsible observer's settings carry the employee list.
                settings2 = new repPage_providerAdd.Settings();
                settings2.type = Provider.Type.RESPONSIBLEOBSERVER;
                settings2.dataType = Provider.DataType.HL7_CE;
                settings2.empList = ((UISettings)ctrlWrapColl.uiSettings).empList;
                Provider responsibleObserver = null;
                if (obsResult != null){ responsibleObserver = obsResult.ResponsibleObserver; }
                rep_pageProviderAdd = new Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC(settings2);
                if (!rep_pageProviderAdd.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                    , ctrlWrapColl, ctrlWrap
                    , ((Callaren.LabResultTest)ctrlWrap.originalCtrl).ResponsibleObserverSetBtn, null, responsibleObserver, null)){ return false; }

                //Notes
                if (reflGroupObj != null)
                {
                    IxdeLor.ObjectReflection.Group objReflGroup = (IxdeLor.ObjectReflection.Group)reflGroupObj;
                    // Notes are found at notesField directly under the result group. Each is
                    // anchored on NotesListCtrl itself, not on an inner list view.
                    object obj = objReflGroup.getFromPath(new List<string> { "notesField" });
                    if (obj != null)
                    {
                        IxdeLor.ObjectField.Group objFieldGroup = (IxdeLor.ObjectField.Group)obj;
                        if (objFieldGroup.objReflGroupList.NotNullOrEmpty())
                        {
                            for (int i = 0; i < objFieldGroup.objReflGroupList.Count; i++)
                            {
                                IxdeLor.ObjectReflection.Group objReflGroup_subject = objFieldGroup.objReflGroupList[i];
                                IxdeLor.ObjectReflection objRefl = objReflGroup_subject.getObjReflForDataVersionType(dataVersionType);
                                Callaren.AbeoLibsExtend.NoteForm_ALC noteFormAuditLog = new Callaren.AbeoLibsExtend.NoteForm_ALC();
                                if (!noteFormAuditLog.setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType
                                    , ctrlWrapColl, ctrlWrap, ((Callaren.LabResultTest)ctrlWrap.originalCtrl).NotesListCtrl
                                    , objReflGroup_subject, null, i)){ return false; }
                            }
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Audit view for a stored file: a FileData in dataObj is shown in FileUserCtrl, otherwise
        /// null is passed. The form gets false as its second argument.
        /// </summary>
        public class File_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                FileData file = null;
                if (dataObj != null && dataObj is FileData)
                {
                    file = (FileData)dataObj;
                }
                return new Callaren.FileUserCtrl(file, false);
            }
        }
    }
}
