/*
 * Edits one lab result for a patient account in a dialog. Order-level fields (order control,
 * placer and filler numbers, order status and date, ordering physician, enterer and enterer's
 * location, order notes) live in controls and private fields, and they are copied into the
 * LabResult only when LabObject is read. Each observation request appears as a ListView group
 * whose rows are its results. Selecting a row makes that row's request the currentRequest and
 * fills the lower panel from it, and the panel's Validated and CheckedChanged handlers write each
 * edit straight back into that request. Adding tests, importing orders or files and deleting rows
 * all change the model and then rebuild the list with PopulateResultsListView. Save validates the
 * children, requires at least one request and stores the serialized result as an EHR file; the
 * menus build an HL7 message or show tree and table views.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.uts;
using VelteRix;
using RepPageProviderAdd_ALC = Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC;
using File = normeto.libs.File;
using Note = normeto.libs.Note;

namespace Callaren
{
    public partial class LabResultDatail : Form, I_AuditLog_StateChangeControl, I_AuditLog_Control
    {
        /// <summary>
        /// The LabResult being edited. It stays null until LabObject is set or first read. Once it
        /// exists, its ObservationRequests list is what the results list view shows and what
        /// btnDelete removes from.
        /// </summary>
        private LabResult result;
        /// <summary>
        /// The request that owns the group of the selected results row. Only
        /// resultsListView_SelectedIndexChanged reassigns it. Every panel handler returns early
        /// when it is null, so panel edits made with no row selected are dropped.
        /// </summary>
        private ObservationRequest currentRequest;
        private int acctid;
        /// <summary>
        /// Storage record the form was opened with. On load, its data and misc decide how the
        /// result is deserialized. On save, its fid decides between inserting and updating, and
        /// SaveLabResult writes the saved object and bytes back into it so the caller sees them.
        /// </summary>
        private File file;
        /// <summary>
        /// Employee passed in by the caller. The LabObject getter uses it for the default order
        /// request provider, SendLabResult uses it to build the HL7 message, and btnOrders_Click
        /// uses it to list orders.
        /// </summary>
        private Employee provider;
        private NORMETOAdmin admin;
        /// <summary>
        /// The first four of these fields hold order-level values returned by the Set pickers, and
        /// only the LabObject getter copies them into the order request. The last three mirror the
        /// selected request: they are reset on every row change and written into currentRequest as
        /// soon as the picker returns.
        /// </summary>
        private HL7_EI placerGroupNumber;
        private Provider orderingPhysician;
        private Provider enteredBy;
        private HL7_PL enteredByLocation;
        private Provider obrOrderingPhysician;
        private HL7_ID obrDiagnosticServSectId;
        private HL7_CM_EIP obrParent;

        /// <summary>
        /// When true, the patient view is not audited, the stored file is not loaded, the list
        /// controls are set up read-only, and the Set buttons pass their field to a
        /// RepPageProviderAdd_ALC bound to ctrlWrap instead of opening an editor.
        /// </summary>
        private bool readOnly = false;
        private NORMETOControl.ControlWrapper ctrlWrap;

        /// <summary>
        /// These read-only properties expose inner controls to outside code. None of them sync
        /// anything with the model; they return the designer fields as they are.
        /// </summary>
        public TextBox PlacerGroupNumberValueTB
        {
            get { return placerGroupNumberValueTB; }
        }

        public TextBox OrderingPhysicianValueTB2
        {
            get { return orderingPhysicianValueTB2; }
        }

        public TextBox EnteredByValueTB
        {
            get { return enteredByValueTB; }
        }

        public TextBox EnterersLocationValueTB
        {
            get { return enterersLocationValueTB; }
        }

        public UserListCtrl NotesListCtrl
        {
            get { return notesListCtrl; }
        }

        public NORMETOListView ResultsListView
        {
            get { return resultsListView; }
        }

        public TextBox ObrOrderingPhysicianValueTB
        {
            get { return obrOrderingPhysicianValueTB; }
        }

        public UserListCtrl CollectorsListCtrl
        {
            get { return collectorsListCtrl; }
        }

        public UserListCtrl TechniciansListCtrl
        {
            get { return techniciansListCtrl; }
        }

        public Button DiagServSecIdSetBtn
        {
            get { return diagServSecIdSetBtn; }
        }

        public Button ParentItemSetBtn
        {
            get { return parentItemSetBtn; }
        }

        public NORMETOListView NotesListView
        {
            get { return notesListView; }
        }

        private List<Employee> empList;
        /// <summary>
        /// The employee list is fetched once per form on first use and then reused by every picker.
        /// Callers that filter it, such as the physician Set buttons, first copy it with getNewList
        /// so the cached list keeps every employee.
        /// </summary>
        private List<Employee> EmpList
        {
            get
            {
                if (empList == null)
                {
                    empList = new List<Employee>();
                    Employee[] _empList = NORMETOAdmin.Admin.getAllEmps();
                    List<Employee> _empList_list = _empList.ToList(false);
                    ValneVo.AddRange<Employee>(ref empList, _empList_list);
                }
                return empList;
            }
        }

        /// <summary>
        /// gets the Lab object from the forms' controls
        /// if no lab object has been previously set it will create one
        /// set's the current view to this lab object
        /// </summary>
        public LabResult LabObject
        {
            // Each read rebuilds the order-level part of the result from the controls, so the
            // returned object always reflects what is on screen. Request-level values are not read
            // here, because the panel handlers already wrote them into the selected request.
            get
            {
                // create result if there is none
                if (result == null) result = new LabResult();
                // create order request if there's none
                if (result.OrderRequest == null)
                {
                    // A new order request starts with the form's provider, when one was given, and
                    // the company facility from admin.getComp(). Later reads skip this block
                    // because OrderRequest is then non-null.
                    result.OrderRequest = new LabResultOrderRequest();
                    // set the ordering provider/fac on the order request object
                    if (provider != null) result.OrderRequest.Provider = HL7_251.createProvider(provider);
                    result.OrderRequest.Facility = HL7_251.createFacility(admin.getComp());
                }
                // make sure we have all the components of the order request
                if (result.OrderRequest.Provider == null)
                {
                    // If there is still no provider, an empty one is built with its nested person,
                    // address, name and phone objects, so code that walks Provider.Provider.Name
                    // and the other members does not meet a null. The facility gets the same
                    // treatment below.
                    result.OrderRequest.Provider = new ProviderType();
                    result.OrderRequest.Provider.Provider = new PersonType();
                    result.OrderRequest.Provider.Provider.Address = new AddressType();
                    result.OrderRequest.Provider.Provider.Name = new NameType();
                    result.OrderRequest.Provider.Provider.PhoneNumber = new PhoneType();
                }
                if (result.OrderRequest.Facility == null)
                {
                    result.OrderRequest.Facility = new OrganizationType();
                    result.OrderRequest.Facility.Address = new AddressType();
                    result.OrderRequest.Facility.AssigningAuthority = new AssigningAuthority();
                    result.OrderRequest.Facility.Phone = new PhoneType();
                }
                // make sure we have a observation request list
                if (result.ObservationRequests == null) result.ObservationRequests = new List<ObservationRequest>();

                //set the object values from the controls


                // Order Request Control fields
                result.OrderRequest.OrderControl = new HL7_ID();
                // The order control and order status store only the selected item's code. Placer
                // group number, enteredBy and location are whatever the pickers last returned, and
                // that can be null.
                result.OrderRequest.OrderControl.value = SelectableItem.getCode(orderControlCmbBx);
                result.OrderRequest.PlacerOrderNumber = placerOrderNumberTB.Text;
                result.OrderRequest.FillerOrderNumber = fillerOrderNumberTB.Text;
                result.OrderRequest.PlacerGroupNumber = placerGroupNumber;
                result.OrderRequest.Status = SelectableItem.getCode(statusCmbBx);
                // The picker value is always copied. ShowLabResultInfo puts the current time into
                // the picker when a loaded date is too early for it, so such a result comes back
                // with that time instead.
                result.OrderRequest.Date = dateDTP.Value; 

                // Order Request Provider fields
                if (orderingPhysician != null && orderingPhysician.Person != null)
                {
                    // A chosen physician replaces the whole provider object, dropping any address
                    // or phone in the default skeleton. If no physician with a person was chosen,
                    // the provider from earlier steps stays.
                    result.OrderRequest.Provider = new ProviderType();
                    // A physician with no employee id is stored with Empid 0.
                    // obrOrderingPhysician_Set maps a null id to 0 the same way through
                    // Convert.ToInt32.
                    result.OrderRequest.Provider.Empid = orderingPhysician.empid == null ? 0 : orderingPhysician.empid.Value;
                    result.OrderRequest.Provider.Provider = new PersonType();
                    result.OrderRequest.Provider.Provider.ID = orderingPhysician.Person.IdNumber;
                    result.OrderRequest.Provider.Provider.IDType = orderingPhysician.Person.IdType;
                    result.OrderRequest.Provider.Provider.Name = new NameType(); ;
                    if (orderingPhysician.Person.LastName != null)  
                        result.OrderRequest.Provider.Provider.Name.FamilyName = orderingPhysician.Person.LastName.Surname;
                    result.OrderRequest.Provider.Provider.Name.GivenName = orderingPhysician.Person.FirstName;
                    result.OrderRequest.Provider.Provider.Name.SecondNameOrInitial = orderingPhysician.Person.GivenNamesOther;
                    result.OrderRequest.Provider.Provider.Name.Prefix = orderingPhysician.Person.Prefix;
                    result.OrderRequest.Provider.Provider.Name.Suffix = orderingPhysician.Person.Suffix;
                }

                // enteredBy is written only when it has a person, so an earlier value stays
                // otherwise. The enterer's location is copied unconditionally, so a null location
                // clears it.
                if (enteredBy != null && enteredBy.Person != null)
                    result.OrderRequest.EnteredBy = enteredBy;
                result.OrderRequest.EnteredByLocation = enteredByLocation;
                // Notes are read back from the list control. Notes with null or empty text are
                // skipped, and if none remain, Notes is set to null instead of an empty list. For
                // example, the notes "a", "" and "b" give the list ["a", "b"].
                List<Note> notes = ValneVo.CastListToDerived<IUserListItem, Note>(notesListCtrl.ItemList);

                List<string> objNotes = null;
                if (notes.NotNullOrEmpty())
                {
                    foreach (Note note in notes)
                    {
                        if (String.IsNullOrEmpty(note.text))
                            continue;
                        ValneVo.Add<string>(ref objNotes, note.text);
                    }
                }
                result.OrderRequest.Notes = objNotes;                
                return result;
            }
            set
            {
                // The object is stored before it is shown, and ShowLabResultInfo depends on that
                // order because it reads result.OrderRequest through the field.
                result = value;
                ShowLabResultInfo(value);
            }
        }

        /// <summary>
        /// Opens the form editable and without a control wrapper.
        /// </summary>
        public LabResultDatail(File file, int acctid, Employee provider)
            : this(file, acctid, provider, false, null)
        {
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Fields are assigned before InitializeComponent and setup because setup reads readOnly,
        /// ctrlWrap and EmpList while configuring the list controls. TempLog entries bracket
        /// construction with start and end markers.
        /// </summary>
        public LabResultDatail(File file, int acctid, Employee provider, bool readOnly, NORMETOControl.ControlWrapper ctrlWrap)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.file = file;
            this.acctid = acctid;
            this.admin = NORMETOAdmin.Admin;
            this.provider = provider;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;
            InitializeComponent();
            setup();
            // In read-only mode the load logic runs during construction, so the combo boxes and
            // patient fields are already filled when the constructor returns. Without this, they
            // would be filled only when the Load event fires.
            if (this.readOnly)
                LabResultDatail_Load(null, null);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// 
        /// </summary>
        private void setup()
        {
            // The service code finder is limited to the RxNorm and LOINC code systems.
            serviceCodeUserCtrl.setUmlsCodeSystems(new List<UmlsCodeFinder.CodeSystems>(
                new UmlsCodeFinder.CodeSystems[] {
                    UmlsCodeFinder.CodeSystems.RXNORM
                    ,UmlsCodeFinder.CodeSystems.LOINC}));
            
            // Order status items are added here in setup, while the order-control, result-status
            // and specimen combos are filled later in the load logic.
            System.Windows.Forms.ComboBox.ObjectCollection items = statusCmbBx.Items;
            items.AddRange(SelectableItem.orderstatus);
            
            // Each list control gets its own column list and header object: one "Note" column of
            // width 540 for notes and one "Value" column for collectors and technicians.
            List<ColumnHeader> columns = new List<ColumnHeader>();
            ColumnHeader column = new ColumnHeader();
            column.Name = "text";
            column.Text = "Note";
            column.Width = 540;
            columns.Add(column);

            // Notes use a custom edit dialog from AbeoLibsExtend and inherit the form's read-only
            // flag and control wrapper, so the notes list follows the form's mode.
            notesListCtrl.setup(new Note.SubUserListItemEdit(new UserListCtrl.Settings(
                columns
                , false
            ))
            {
                showDialogEditForm2 = AbeoLibsExtend.Note.SubUserListItemEdit.showDialogEditForm
                , readOnly = readOnly
                , parentCtrlWrap = ctrlWrap
            });

            columns = new List<ColumnHeader>();
            column = new ColumnHeader();
            column.Name = "value";
            column.Text = "Value";
            column.Width = 540;
            columns.Add(column);

            // Collectors are edited as XCN providers picked from EmpList, using the
            // ordering-provider type.
            repPage_providerAdd.Settings multiProviderSettings = new repPage_providerAdd.Settings();
            multiProviderSettings.type = Provider.Type.ORC_OrderingProvider;
            multiProviderSettings.dataType = Provider.DataType.XCN;
            multiProviderSettings.empList = EmpList;

            collectorsListCtrl.setup(new Provider.SubUserListItemEdit(new UserListCtrl.Settings(
                columns
                , false
            ), multiProviderSettings)
            {
                readOnly = readOnly
                , parentCtrlWrap = ctrlWrap
            });

            columns = new List<ColumnHeader>();
            column = new ColumnHeader();
            column.Name = "value";
            column.Text = "Value";
            column.Width = 540;
            columns.Add(column);

            // Technicians use the OBR29_Technician type with the HL7_Record data type and are
            // stored as HL7_CM_NDL items. techniciansListCtrl_Edited casts the list back to that
            // type.
            multiProviderSettings = new repPage_providerAdd.Settings();
            multiProviderSettings.type = Provider.Type.OBR29_Technician;
            multiProviderSettings.dataType = Provider.DataType.HL7_Record;
            multiProviderSettings.empList = EmpList;

            techniciansListCtrl.setup(new HL7_CM_NDL.SubUserListItemEdit(new UserListCtrl.Settings(
                columns
                , false
            ), multiProviderSettings)
            {
                readOnly = readOnly
                , parentCtrlWrap = ctrlWrap
            });
        }

        /// <summary>
        /// Runs from the Load event, or directly from the constructor in read-only mode. The combo
        /// boxes are filled before any stored result is assigned, because ShowLabResultInfo selects
        /// items by code and can only find items that are already in the lists.
        /// </summary>
        private void LabResultDatail_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)//if this.DesignMode is true then designer view is in use and all items are disposed
            {
                //format the form so that the labels line up and everything is readable
                EHRForm.format(this);
                // set order control combobox items
                Object[] items = SelectableItem.orderControl;
                System.Windows.Forms.ComboBox.ObjectCollection c_mbx = this.orderControlCmbBx.Items;
                c_mbx.AddRange(items);
                // "RE" is selected as the default order control. A loaded result with its own
                // order control replaces it in ShowLabResultInfo.
                SelectableItem.setCode(this.orderControlCmbBx, "RE");

                // set result status combobox items
                items = SelectableItem.resultstatus;
                c_mbx = this.resultStatus.Items;
                c_mbx.AddRange(items);

                // set the observation request collection fields
                items = SelectableItem.specimenActionCode;
                c_mbx = this.specimenAction.Items;
                c_mbx.AddRange(items);
                items = SelectableItem.specimenCondition;
                c_mbx = this.specimenCondition.Items;
                c_mbx.AddRange(items);
                items = SelectableItem.specimenRejectReason;
                c_mbx = this.specimenRejectReason.Items;
                c_mbx.AddRange(items);

                //set the patient
                if (admin != null)
                {
                    AuditLog_RecordAction.AddWrapper alAddWrap;
                    // The patient is looked up by account id. The name and id appear only when the
                    // lookup returns a patient, and a patient stored in the result may later
                    // replace them.
                    Patient patient = admin.getPatient(acctid, out alAddWrap);
                    if (patient != null)
                    {
                        // Displaying the name is logged as a demographics view, but only in
                        // editable mode.
                        if (!readOnly)
                            AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying Patient name", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics }); 
                        patientName.Text = patient.getName(true, true, out alAddWrap);
                        patientId.Text = acctid.ToString();
                    }
                }

                //use the stored file if we have one
                if ( !readOnly && file != null && file.data != null)
                {
                    // The audit record is built only while audit logging is enabled. Its data type
                    // is then set from the stored file kind, and it is added after the result has
                    // been deserialized.
                    bool al_v_bl = AuditLog_Status.auditLogIsEnabled();
                    AuditLog_RecordAction al_ra = null;
                    if (al_v_bl)
                    {
                        al_ra = new AuditLog_RecordAction(file.acctid, null, false, Convert.ToInt64(file.fid)
                            , null, "ehr_file", 0, null, NORMETOAdmin.DataType.None, NORMETOAdmin.DataViewType.LabResult, NORMETOAdmin.DataActionType.View
                            , false, null, null, null);
                    }
                    // misc 1 holds an XML-serialized LabResult. Assigning it to LabObject stores
                    // it and fills the form.
                    if (file.misc == 1)
                    {
                        if (al_v_bl)
                            al_ra.dataType = NORMETOAdmin.DataType.LabOrder;
                        LabObject = NORMETOAdmin.Deserialize<LabResult>(Wrapper.ByteArrayToStr(file.data), true);
                    }
                    else if (file.misc == 5)
                    {
                        if (al_v_bl)
                            al_ra.dataType = NORMETOAdmin.DataType.LabResult;
                        // misc 5 holds a CCR result, which ccrWrapper.extractLab turns into a
                        // LabResult before it is shown. Any other misc value loads nothing.
                        CCR.ResultType result = NORMETOAdmin.Deserialize<CCR.ResultType>(Wrapper.ByteArrayToStr(file.data), true);
                        LabObject = ccrWrapper.extractLab(result);
                    }
                    else
                        al_ra = null;
                    if (al_v_bl)
                        AuditLog_RecordAction.add(al_ra);

                }
            }
        }

        /// <summary>
        /// shows all the lab result information on the form 
        /// </summary>
        /// <param name="r"></param>
        private void ShowLabResultInfo(LabResult r)
        {
            // Fills the order-level controls and fields from r and rebuilds the results list. A
            // null r leaves the form unchanged.
            if (r == null) return;
            if (r.Patient != null)
            {
                // Patient fields come from the result when it has a patient, replacing the values
                // from the account lookup in the load logic.
                patientName.Text = r.Patient.Name.ToString();
                patientId.Text = r.Patient.ID;
            }
            //Fill the LabResultOrderRequest details
            if (r.OrderRequest != null)
            {
                // The order control is selected only when present, so the "RE" default stays
                // otherwise. The status is selected by code without that check.
                if (r.OrderRequest.OrderControl != null)
                    SelectableItem.setCode(orderControlCmbBx, r.OrderRequest.OrderControl.value);
                placerOrderNumberTB.Text = r.OrderRequest.PlacerOrderNumber;
                fillerOrderNumberTB.Text = r.OrderRequest.FillerOrderNumber;
                this.placerGroupNumber = r.OrderRequest.PlacerGroupNumber;
                // The status label and value box show whether the placer group number verifies,
                // including when it is null.
                HL7_EI.SetStatusLabel(Record.verify(this.placerGroupNumber), this.placerGroupNumber, this.placerGroupNumberStatusLbl, this.placerGroupNumberValueTB);
                SelectableItem.setCode(statusCmbBx, r.OrderRequest.Status);
                // The picker cannot hold dates earlier than its minimum, so a date that is not
                // after the cutoff in the code, such as an unset DateTime, is shown as the current
                // time. LabObject then saves that time back.
                dateDTP.Value = (r.OrderRequest.Date > new DateTime(1753, 1, 1)) ? r.OrderRequest.Date : DateTime.Now;
                // The physician is rebuilt as an XCN_Physician provider from the stored provider
                // type. Name parts are copied only when a name exists, so a provider without a
                // name verifies on ID fields alone.
                bool verify = false;
                if (result.OrderRequest.Provider != null && result.OrderRequest.Provider.Provider != null)
                {
                    orderingPhysician = new Provider(Provider.Type.ORC_OrderingProvider, Provider.DataType.XCN_Physician);
                    orderingPhysician.empid = result.OrderRequest.Provider.Empid;
                    orderingPhysician.Person = new ExtendedCompositePerson(orderingPhysician);
                    orderingPhysician.Person.IdNumber = result.OrderRequest.Provider.Provider.ID;
                    orderingPhysician.Person.IdType = result.OrderRequest.Provider.Provider.IDType;
                    if (result.OrderRequest.Provider.Provider.Name != null)
                    {
                        orderingPhysician.Person.LastName = new FamilyName(result.OrderRequest.Provider.Provider.Name.FamilyName, orderingPhysician);
                        orderingPhysician.Person.FirstName = result.OrderRequest.Provider.Provider.Name.GivenName;
                        orderingPhysician.Person.GivenNamesOther = result.OrderRequest.Provider.Provider.Name.SecondNameOrInitial;
                        orderingPhysician.Person.Prefix = result.OrderRequest.Provider.Provider.Name.Prefix;
                        orderingPhysician.Person.Suffix = result.OrderRequest.Provider.Provider.Name.Suffix;
                    }
                    // IdNumber and IdType are added to the person's ignore-verify list. Every
                    // place that builds or receives a provider does the same, so status labels are
                    // judged the same way whichever path set the provider.
                    ValneVo.AddValue<string>(ref orderingPhysician.Person.ignoreVerifyFieldNameList, "IdNumber");
                    ValneVo.AddValue<string>(ref orderingPhysician.Person.ignoreVerifyFieldNameList, "IdType");

                    verify = orderingPhysician.verify();
                }
                // When the order has no provider person, verify stays false and the label shows
                // whatever orderingPhysician already held, which may be null.
                Provider.SetStatusLabel(verify, orderingPhysician, this.orderingPhysicianStatusLbl, this.orderingPhysicianValueTB2);
                verify = false;
                // enteredBy is taken as stored, not rebuilt, so it is the same object as in the
                // order request.
                if(result.OrderRequest.EnteredBy != null && result.OrderRequest.EnteredBy.Person != null)
                {
                    if (result.OrderRequest.EnteredBy != null)
                        enteredBy = result.OrderRequest.EnteredBy;
                    ValneVo.AddValue<string>(ref enteredBy.Person.ignoreVerifyFieldNameList, "IdNumber");
                    ValneVo.AddValue<string>(ref enteredBy.Person.ignoreVerifyFieldNameList, "IdType");

                    verify = enteredBy.verify();
                }                
                Provider.SetStatusLabel(verify, enteredBy, this.enteredByStatusLbl, this.enteredByValueTB);
                verify = false;
                // The location is verified and labelled even when it is null.
                this.enteredByLocation = result.OrderRequest.EnteredByLocation;

                verify = HL7_PL.verify(enteredByLocation);
                HL7_PL.SetStatusLabel(verify, this.enteredByLocation, this.enterersLocationStatusLbl, this.enterersLocationValueTB);

                // Notes are loaded only when the order has some. An empty note list leaves the
                // notes control as it was.
                if (r.OrderRequest.Notes.NotNullOrEmpty())
                {
                    List<Note> notes = null;
                    foreach (string str in r.OrderRequest.Notes)
                        ValneVo.Add<Note>(ref notes, new Note(str));
                    notesListCtrl.loadItemList(notes.CastListToBase<Note, IUserListItem>());
                }
            }

            //Populate the list view with the LabResultOrderRequest/LabResultObservationResult details
            PopulateResultsListView(r.ObservationRequests);
            // Selecting the first row raises SelectedIndexChanged, which sets currentRequest and
            // fills the lower panel from that row's request.
            if (resultsListView.Items.Count > 0)
            {
                resultsListView.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddResult_Click( object sender, EventArgs e )
        {
            // A blank ObservationResult is edited in the dialog and is added to the selected
            // request only when the dialog returns OK.
            LabResultTest form = new LabResultTest(new ObservationResult());
            form.PatientName = patientName.Text;
            form.PatientId = patientId.Text;
            
            form.StartPosition = FormStartPosition.CenterParent;            
            if (currentRequest != null)
            {
                try
                {
                    // ServiceID can be null, and any failure reading its name is ignored, so the
                    // dialog simply opens without a service name. resultsListView_DoubleClick
                    // checks for null instead.
                    form.ServiceId = currentRequest.ServiceID.Name;
                }
                catch (Exception) { }
            }
            // AddResult returns without adding anything when no request is selected.
            if (form.ShowDialog(this) == DialogResult.OK)
                AddResult(form.ObservationResult);
        }

        private void btnAddTest_Click(object sender, EventArgs e)
        {
            // A new test is a request named "New Test" whose order number comes from the order id
            // box. It gets one placeholder result with an empty name, so its group has a row that
            // can be selected.
            ObservationRequest request = new ObservationRequest();
            request.OrderNumber = new EntityIdentifier();
            request.OrderNumber.EntityID = orderId.Text;
            request.ServiceID = new HL7CodeType();
            request.ServiceID.Name = "New Test";
            request.Results = new List<ObservationResult>();
            request.Results.Add(new ObservationResult());
            request.Results[0].ObsID = new HL7CodeType();
            request.Results[0].ObsID.Name = string.Empty;
            // The performing organization is set only when that dialog returns OK. The test is
            // added either way.
            LabPerformingOrganizationForm labPerformOrg = new LabPerformingOrganizationForm();
            labPerformOrg.ShowDialog();
            if (labPerformOrg.DialogResult == DialogResult.OK)
            {
                request.PerformingOrg = labPerformOrg.performingOrg;
            }
            // LabObject is read to guarantee that result and its ObservationRequests list exist.
            // The read also refreshes the order-level fields from the controls.
            LabResult r = LabObject;
            r.ObservationRequests.Add(request);
            PopulateResultsListView(r.ObservationRequests);
            // The new request's placeholder is the last row, so selecting it makes the new request
            // current.
            if (resultsListView.Items.Count > 0) resultsListView.Items[resultsListView.Items.Count - 1].Selected = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="or"></param>
        private void AddResult( ObservationResult or )
        {
            // Places a result from the editor into the selected request and keeps the selection in
            // a matching position. Nothing happens when no request is selected.
            if (currentRequest == null)
                return;
            if (currentRequest.Results == null)
            {
                currentRequest.Results = new List<ObservationResult>();
            }
            //remember the old position
            int sindex = -1;
            // The selected row index is kept so the same position can be selected again after the
            // list is rebuilt.
            if ( resultsListView.SelectedIndices.Count > 0 )
            {
                sindex = resultsListView.SelectedIndices[0];
            }
            // An invariant kept by btnAddTest, btnOrders and btnDelete is that a request with no
            // real results holds one placeholder whose ObsID is null or has an empty name. If the
            // last result is such a placeholder, the new result replaces it instead of sitting
            // beside it.
            List<ObservationResult> results = currentRequest.Results;
            //if there's only one (empty) result, overwrite it
            if (results.Count > 0 && (results[results.Count - 1].ObsID == null || results[results.Count - 1].ObsID.Name == string.Empty))
            {
                // Replacing the placeholder keeps the row count the same, so the previously
                // selected index now points at the new result.
                results[results.Count - 1] = or;
            }
            //else if we are editing an existing result, the existing result should already be in the list and we overwrite that one
            else if (!results.Contains(or))
            {
                //if it doesn't already exist we add it
                results.Add(or);
                // The selection moves down one row. The new row is there when the selected row was
                // last in its request: rows 0 and 1 with 1 selected put the new result at row 2. A
                // result already in the list is not added again and keeps its index.
                sindex++;
            }

            // LabObject is read here, which refreshes the order fields from the controls before
            // the list is rebuilt from all requests.
            PopulateResultsListView(LabObject.ObservationRequests);
            //restore the old position            
            if (sindex != -1 && sindex < resultsListView.Items.Count)
            {
                // An index past the end of the rebuilt list is ignored, so nothing is selected.
                resultsListView.Items[sindex].Selected = true;
            }
        }

        /// <summary>
        /// Save the LabResult into the File object
        /// </summary>
        /// <param name="r"></param>
        private void SaveLabResult(LabResult r)
        {
            
            // The result is stored as XML text converted to bytes.
            string xmlString = NORMETOAdmin.XmlSerializeToString(r);
            byte[] data = Wrapper.StrToByteArray( xmlString );
            // A file that came in as a CCR result (misc 5) is not updated in place. Its record is
            // removed and the serialized LabResult is saved as a new record, and this check runs
            // before the fid test.
            if (file.misc == 5)
            {
                admin.removeEHRFile(file.fid, NORMETOAdmin.DataViewType.LabResult);
                admin.saveEhrFile(acctid, 1, data, NORMETOAdmin.DataViewType.LabResult);
            }
            else if (file.fid < 1)
            {
                // A file with an fid below 1 has not been stored yet. saveEhrFile reports the new
                // id through the out parameter, and that id is copied into file.fid.
                int fid = 0;
                admin.saveEhrFile(acctid, 1, data, out fid, NORMETOAdmin.DataViewType.LabResult, 0 );

                file.fid = fid;
                // An empty filler order number defaults to the new fid. For example, a new record
                // given fid 42 gets filler number "42", is serialized again, and the stored record
                // is updated with that XML.
                if (string.IsNullOrEmpty(r.OrderRequest.FillerOrderNumber))
                {
                    r.OrderRequest.FillerOrderNumber = fid.ToString();
                    xmlString = NORMETOAdmin.XmlSerializeToString(r);
                    data = Wrapper.StrToByteArray(xmlString);
                    bool success = admin.updateEhrFile(file.fid, Wrapper.StrToByteArray(xmlString), 1, NORMETOAdmin.DataViewType.LabResult, acctid);
                }
            }
            else
            {
                //we force the Filler Order Number to have the fid 
                if (string.IsNullOrEmpty(r.OrderRequest.FillerOrderNumber))
                {
                    // For an existing record, an empty filler number is likewise forced to the fid
                    // before the record is updated.
                    r.OrderRequest.FillerOrderNumber = file.fid.ToString();
                    xmlString = NORMETOAdmin.XmlSerializeToString(r);
                    data = Wrapper.StrToByteArray(xmlString);
                }
                admin.updateEhrFile(file.fid, Wrapper.StrToByteArray(xmlString), 1, NORMETOAdmin.DataViewType.LabResult, acctid);
            }
            // The in-memory file is updated to match what was written, including any filler number
            // that was filled in.
            file.obj = r;
            file.data = data;
        }

        /// <summary>
        /// handles sending the new lab result object 
        /// </summary>
        /// <param name="r"></param>
        private void SendLabResult(LabResult r, int locid)
        {
            // Builds an HL7 result message from r and offers to save it. Errors from building or
            // writing are reported in a message box and are not rethrown.
            try
            {
                StringBuilder result_sb = null;
                string message = null;
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                
                // When createORU_R01 fails, its error text is shown only if the builder is ready,
                // so a failure with no collected text shows nothing.
                if (HL7_251.createORU_R01(r, acctid, admin, provider, locid, out result_sb, out message, out alAddWrap))
                    SendMessage(message, alAddWrap);
                else if(NORMETOStringBuilder.isReady(result_sb, true))
                    CustomMessageBox.ShowBox("Error", result_sb.ToString());//display result_sb in message box
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to save file", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// saves the lab result message to a file chosen by the user
        /// </summary>
        /// <param name="message"></param>
        private void SendMessage(string message, AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The message is written only after the user confirms a path, and the default name is
            // "message.HL7".
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "message.HL7";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The audit entry for copying the data into the file is recorded before the write
                // starts.
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Query, "Copying", "in HL7 message to file");
                using (TextWriter tw = new StreamWriter(dlg.OpenFile())) 
                {
                    tw.Write(message);
                    tw.Close();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rb_DoubleClick(object sender, EventArgs e)
        {
            // Attached to the table view's browser. A double-click offers to save the page's
            // current HTML to a file.
            ResultBrowser rb = (ResultBrowser)sender;
            Stream s;

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Filter = "htm files (*.htm)|*.htm|All files (*.*)|*.*";
            // FilterIndex is 1-based, so 2 preselects the "All files" filter while the default
            // name still ends in .htm.
            saveFileDialog1.FilterIndex = 2;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.FileName = "LabResult.htm";

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if ((s = saveFileDialog1.OpenFile()) != null)
                {
                    TextWriter tw = new StreamWriter(s);
                    tw.Write(rb.browser.DocumentText);
                    tw.Flush();
                    s.Close();
                }
            }
        }

        /// <summary>
        /// Create ListViewItems from the values in each of the LabResultObservationResults
        /// 
        /// </summary>
        /// <param name="requests"></param>
        private void PopulateResultsListView( List<ObservationRequest> requests )
        {
            // Rebuilds the list from scratch, clearing both items and groups, so any selection is
            // lost. Callers reselect a row afterwards. A null list leaves it empty.
            resultsListView.Items.Clear();
            resultsListView.Groups.Clear();
            if (requests == null) return;
            foreach ( ObservationRequest request in requests )
            {
                // Each request becomes a group whose Tag is the request itself, which is how
                // CurrentRequest finds the request for a selected row. A request without a
                // ServiceID is headed "Test".
                ListViewGroup group = new ListViewGroup(request.ServiceID != null ? request.ServiceID.Name : "Test");
                group.Tag = request;
                resultsListView.Groups.Add(group);

                if (request.Results != null && request.Results.Count > 0)
                {
                    foreach (ObservationResult r in request.Results)
                    {
                        // The seven values follow the designer's columns: observation name, value,
                        // unit code, range, all abnormal flags, status, and observation time,
                        // which is shown only when ObsTimeSpecified is set. A request with no
                        // results adds a group with no rows, and it can never be selected.
                        ListViewItem lvi = new ListViewItem( new string[] {
                            r.ObsID != null ? r.ObsID.Name : string.Empty,
                            r.Value,
                            r.Units != null ? r.Units.Code : string.Empty,
                             r.ReferenceRange,
                             HL7_ID.printListOf(r.AllAbnormalFlags),
                            r.Status,
                            r.ObsTimeSpecified ? r.ObsTime.ToString() : string.Empty}, group );
                        lvi.Tag = r;
                        resultsListView.Items.Add( lvi );
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void resultsListView_DoubleClick(object sender, EventArgs e)
        {
            // The selected row's Tag, the result object itself, is handed to the editor.
            // Placeholder rows open the same way, and AddResult then replaces them.
            if (resultsListView.SelectedItems.Count > 0)
            {
                LabResultTest form = new LabResultTest((ObservationResult)resultsListView.SelectedItems[0].Tag);
                form.PatientName = patientName.Text;
                form.PatientId = patientId.Text;
                form.StartPosition = FormStartPosition.CenterParent;
                if (currentRequest != null)
                {
                    if (currentRequest.ServiceID != null)
                        form.ServiceId = currentRequest.ServiceID.Name;
                }
                if (form.ShowDialog(this) == DialogResult.OK)
                    AddResult(form.ObservationResult);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void resultsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every selection change. It first clears all request-level controls and
            // fields, then fills them from the request of the newly selected row. When nothing is
            // selected it disables the panel and the Add Result and Delete buttons.
            if (resultsListView.SelectedIndices.Count > 0)
                resultsListView.Items[resultsListView.SelectedIndices[0]].EnsureVisible();

            //Clear out request/result items that may have old values
                orderId.Clear();
                // The clearing runs while currentRequest still points at the previous request.
                // Anything that wrote to the model during the clearing would change that previous
                // request.
                serviceCodeUserCtrl.clear();
                // Each checkbox handler is detached while its box is reset. If it stayed attached,
                // unchecking it here would mark the previous request's time as unspecified; the
                // same pattern guards the new values further down.
                resultReportDateTimeCB.CheckedChanged -= resultReportDateTimeCB_CheckedChanged;
                resultReportDateTimeCB.Checked = false;
                resultReportDateTimeCB.CheckedChanged += resultReportDateTimeCB_CheckedChanged;

                resultReportDTP.Enabled = false;
                resultReportDTP.ResetText();

                resultObsDateTimeCB.CheckedChanged -= resultObsDateTimeCB_CheckedChanged;
                resultObsDateTimeCB.Checked = false;
                resultObsDateTimeCB.CheckedChanged += resultObsDateTimeCB_CheckedChanged;

                resultObsDTP.Enabled = false;
                resultObsDTP.ResetText();

                resultObsEndDateTimeCB.CheckedChanged -= resultObsEndDateTimeCB_CheckedChanged;
                resultObsEndDateTimeCB.Checked = false;
                resultObsEndDateTimeCB.CheckedChanged += resultObsEndDateTimeCB_CheckedChanged;

                resultObsEndDTP.Enabled = false;
                resultObsEndDTP.ResetText();

                // SelectedIndex -1 leaves the combo box with no selection.
                specimenAction.SelectedIndex = -1;

                specimenCollectionStartDateTimeCB.CheckedChanged -= specimenCollectionStartDateTimeCB_CheckedChanged;
                specimenCollectionStartDateTimeCB.Checked = false;
                specimenCollectionStartDateTimeCB.CheckedChanged += specimenCollectionStartDateTimeCB_CheckedChanged;
                specimenCollectionStartDTP.Enabled = false;
                specimenCollectionStartDTP.ResetText();

                specimenCollectionEndDateTimeCB.CheckedChanged -= specimenCollectionEndDateTimeCB_CheckedChanged;
                specimenCollectionEndDateTimeCB.Checked = false;
                specimenCollectionEndDateTimeCB.CheckedChanged += specimenCollectionEndDateTimeCB_CheckedChanged;
                specimenCollectionEndDTP.Enabled = false;
                specimenCollectionEndDTP.ResetText();

                specimenIdCode.Clear();
                specimenRejectReason.SelectedIndex = -1;
                specimenAppCode.Clear();
                specimenCondition.SelectedIndex = -1;
                notesListView.Items.Clear();
                textBox1.Clear();
                // The request-level picker values are cleared, and their status labels are forced
                // to unset with a false verify result.
                obrOrderingPhysician = null;
                Provider.SetStatusLabel(false, obrOrderingPhysician, this.obrOrderingPhysicianStatusLbl, this.obrOrderingPhysicianValueTB);
                collectorsListCtrl.clearItemList();
                techniciansListCtrl.clearItemList();
                obrDiagnosticServSectId = null;
                HL7_ID.SetStatusLabel(false, obrDiagnosticServSectId, this.diagServSectIdStatusLbl, this.diagServSecIdValueTB);
                obrParent = null;
                HL7_CM_EIP.SetStatusLabel(false, obrParent, this.parentItemStatusLbl, this.parentItemValueTB);

            // currentRequest switches here, so every later handler writes into the newly selected
            // request.
            currentRequest = CurrentRequest();
            if (currentRequest != null)
            {
                // enable fields based on having a selected result
                
                this.panel2.Enabled = true;
                btnAddResult.Enabled = true;
                btnDelete.Enabled = true;
                
                //standard request fields
                if (currentRequest.OrderNumber != null)
                    orderId.Text = currentRequest.OrderNumber.EntityID;
                // The service code box is filled only when the request has a non-empty code. A
                // name alone, such as "New Test", leaves the box clear.
                if (currentRequest.ServiceID != null && !string.IsNullOrEmpty(currentRequest.ServiceID.Code))
                {
                    Code c = new Code(currentRequest.ServiceID.Code, currentRequest.ServiceID.Name, null, currentRequest.ServiceID.CodingSystem);
                    serviceCodeUserCtrl.setCode(c);
                }
                
                SelectableItem.setCode(resultStatus, currentRequest.Status);
                
                resultReportDateTimeCB.CheckedChanged -= resultReportDateTimeCB_CheckedChanged;
                // The chained assignment sets the checkbox and the picker's Enabled to the same
                // Specified flag, keeping the two in step.
                resultReportDateTimeCB.Checked = resultReportDTP.Enabled = currentRequest.StatusTimeSpecified;
                resultReportDateTimeCB.CheckedChanged += resultReportDateTimeCB_CheckedChanged;

                // Assigning a DateTimePicker value outside MinDate and MaxDate throws, so an
                // out-of-range time, such as an unset one, is skipped and the picker keeps its
                // reset value.
                if (currentRequest.StatusTime >= this.resultReportDTP.MinDate && currentRequest.StatusTime <= this.resultReportDTP.MaxDate)
                    resultReportDTP.Value = currentRequest.StatusTime;
                
                resultObsDateTimeCB.CheckedChanged -= resultObsDateTimeCB_CheckedChanged;
                resultObsDateTimeCB.Checked = resultObsDTP.Enabled = currentRequest.ObsTimeSpecified;
                resultObsDateTimeCB.CheckedChanged += resultObsDateTimeCB_CheckedChanged;

                if (currentRequest.ObsTime >= this.resultObsDTP.MinDate && currentRequest.ObsTime <= resultObsDTP.MaxDate)
                    resultObsDTP.Value = currentRequest.ObsTime;
                
                resultObsEndDateTimeCB.CheckedChanged -= resultObsEndDateTimeCB_CheckedChanged;
                resultObsEndDateTimeCB.Checked = resultObsEndDTP.Enabled = currentRequest.ObsTimeEndSpecified;
                resultObsEndDateTimeCB.CheckedChanged += resultObsEndDateTimeCB_CheckedChanged;
                
                if (currentRequest.ObsTimeEnd >= this.resultObsEndDTP.MinDate && currentRequest.ObsTimeEnd <= this.resultObsEndDTP.MaxDate)
                    resultObsEndDTP.Value = currentRequest.ObsTimeEnd;

                // request specimen fields
                SelectableItem.setCode(specimenAction, currentRequest.SpecimenActionCode);
                // Specimen fields are shown only when the specimen has an ID. Otherwise they stay
                // cleared even if the specimen holds other values.
                if (currentRequest.Specimen != null && currentRequest.Specimen.ID != null)
                {
                    specimenIdCode.Code = currentRequest.Specimen.ID;
                    // Only the first reject reason and the first condition are shown, matching the
                    // single-code lists the Validated handlers write.
                    if (currentRequest.Specimen.RejectReasons != null && currentRequest.Specimen.RejectReasons.Count > 0)
                        SelectableItem.setCode(specimenRejectReason, currentRequest.Specimen.RejectReasons[0].Code);
                    specimenQualityCode.Code = currentRequest.Specimen.Quality;
                    specimenAppCode.Code = currentRequest.Specimen.Appropriateness;
                    if (currentRequest.Specimen.Conditions != null && currentRequest.Specimen.Conditions.Count > 0)
                        SelectableItem.setCode(specimenCondition, currentRequest.Specimen.Conditions[0].Code);
                    
                    specimenCollectionStartDateTimeCB.CheckedChanged -= specimenCollectionStartDateTimeCB_CheckedChanged;
                    // The collection start and end use the same detach, chained assignment and
                    // range guard as the result times above.
                    specimenCollectionStartDateTimeCB.Checked = specimenCollectionStartDTP.Enabled = currentRequest.Specimen.CollectionDateTimeStartSpecified;
                    specimenCollectionStartDateTimeCB.CheckedChanged += specimenCollectionStartDateTimeCB_CheckedChanged;

                    if (currentRequest.Specimen.CollectionDateTimeStart >= specimenCollectionStartDTP.MinDate && currentRequest.Specimen.CollectionDateTimeStart <= specimenCollectionStartDTP.MaxDate)
                        specimenCollectionStartDTP.Value = currentRequest.Specimen.CollectionDateTimeStart;
                    
                    specimenCollectionEndDateTimeCB.CheckedChanged -= specimenCollectionEndDateTimeCB_CheckedChanged;
                    specimenCollectionEndDateTimeCB.Checked = specimenCollectionEndDTP.Enabled = currentRequest.Specimen.CollectionDateTimeEndSpecified;
                    specimenCollectionEndDateTimeCB.CheckedChanged += specimenCollectionEndDateTimeCB_CheckedChanged;

                    if (currentRequest.Specimen.CollectionDateTimeEnd >= specimenCollectionEndDTP.MinDate && currentRequest.Specimen.CollectionDateTimeEnd <= specimenCollectionEndDTP.MaxDate)
                        specimenCollectionEndDTP.Value = currentRequest.Specimen.CollectionDateTimeEnd;
                }

                // The OBR ordering physician is rebuilt from the request's provider type the same
                // way ShowLabResultInfo rebuilds the order physician. With no provider person, it
                // stays null and the label shows "not set".
                bool verify = false;
                if (currentRequest.Provider != null && currentRequest.Provider.Provider != null)
                {
                    obrOrderingPhysician = new Provider(Provider.Type.ORC_OrderingProvider, Provider.DataType.XCN_Physician);
                    obrOrderingPhysician.empid = currentRequest.Provider.Empid;
                    obrOrderingPhysician.Person = new ExtendedCompositePerson(obrOrderingPhysician);
                    obrOrderingPhysician.Person.IdNumber = currentRequest.Provider.Provider.ID;
                    obrOrderingPhysician.Person.IdType = currentRequest.Provider.Provider.IDType;

                    if (currentRequest.Provider.Provider.Name != null)
                    {
                        obrOrderingPhysician.Person.LastName = new FamilyName(currentRequest.Provider.Provider.Name.FamilyName, obrOrderingPhysician);
                        obrOrderingPhysician.Person.FirstName = currentRequest.Provider.Provider.Name.GivenName;
                        obrOrderingPhysician.Person.GivenNamesOther = currentRequest.Provider.Provider.Name.SecondNameOrInitial;
                        obrOrderingPhysician.Person.Prefix = currentRequest.Provider.Provider.Name.Prefix;
                        obrOrderingPhysician.Person.Suffix = currentRequest.Provider.Provider.Name.Suffix;
                    }

                    ValneVo.AddValue<string>(ref obrOrderingPhysician.Person.ignoreVerifyFieldNameList, "IdNumber");
                    ValneVo.AddValue<string>(ref obrOrderingPhysician.Person.ignoreVerifyFieldNameList, "IdType");

                    verify = obrOrderingPhysician.verify();
                    }
                Provider.SetStatusLabel(verify, obrOrderingPhysician, this.obrOrderingPhysicianStatusLbl, this.obrOrderingPhysicianValueTB);
                

                // request multiple field data
                
                if (currentRequest.Collecters.NotNullOrEmpty())
                {
                    // Collector provider types are converted to XCN Provider items for the list
                    // control. Entries without a person are skipped, and collectorsListCtrl_Edited
                    // converts them back.
                    List<Provider> collectors = null;
                    foreach (ProviderType p in currentRequest.Collecters)
                    {
                        if (p.Provider == null) continue;
                        Provider _p = new Provider(Provider.Type.ORC_OrderingProvider, Provider.DataType.XCN);
                        _p.Person = new ExtendedCompositePerson(_p);
                        _p.Person.IdNumber = p.Provider.ID;
                        _p.Person.IdType = p.Provider.IDType;
                        if (p.Provider.Name != null)
                        {
                            if (!string.IsNullOrEmpty(p.Provider.Name.FamilyName))
                            {
                                // A surname is set only when the family name is non-empty, so an
                                // empty name leaves LastName null.
                                _p.Person.LastName = new FamilyName();
                                _p.Person.LastName.Surname = p.Provider.Name.FamilyName;
                            }
                            _p.Person.FirstName = p.Provider.Name.GivenName;
                            _p.Person.GivenNamesOther = p.Provider.Name.SecondNameOrInitial;
                            _p.Person.Prefix = p.Provider.Name.Prefix;
                            _p.Person.Suffix = p.Provider.Name.Suffix;
                        }
                        ValneVo.Add<Provider>(ref collectors, _p);
                    }
                    collectorsListCtrl.loadItemList(collectors.CastListToBase<Provider, IUserListItem>());
                }
                 
                // Technicians are stored as HL7_CM_NDL, which the list control can show directly,
                // so they are cast without conversion.
                techniciansListCtrl.loadItemList(currentRequest.Technicians.CastListToBase<HL7_CM_NDL, IUserListItem>());


                // The diagnostic section id and parent are taken by reference, so their Set
                // callbacks replace them on the request instead of editing them in place.
                obrDiagnosticServSectId = currentRequest.DiagServSectId;
                HL7_ID.SetStatusLabel(Record.verify(obrDiagnosticServSectId), obrDiagnosticServSectId, this.diagServSectIdStatusLbl, this.diagServSecIdValueTB);
                obrParent = currentRequest.Parent;
                HL7_CM_EIP.SetStatusLabel(Record.verify(obrParent), obrParent, this.parentItemStatusLbl, this.parentItemValueTB);
                // A request without notes leaves the note text box read-only until a note is added
                // and selected.
                if (currentRequest.Notes != null)
                {
                    foreach (string note in currentRequest.Notes)
                    {
                        string rep = note;
                        // The list row shows at most 259 characters, while the Tag keeps the full
                        // note. For example, a 300-character note shows its first 259 characters,
                        // and selecting it puts all 300 into the text box.
                        if (note.Length > 259) rep = note.Substring(0, 259);
                        ListViewItem i = new ListViewItem(rep);
                        i.Tag = note;
                        notesListView.Items.Add(i);
                    }
                }
                else textBox1.ReadOnly = true;
            }
            else
            {
                //Disable fields when no results are selected for the request/recults

                this.panel2.Enabled = false;
                // When the user moves from one row to another, this can run once with no
                // selection, which disables the panel, and again for the new row.
                btnAddResult.Enabled = false;
                btnDelete.Enabled = false;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private ObservationRequest CurrentRequest()
        {
            // Returns the request stored in the selected row's group Tag, or null when no row is
            // selected or the row has no group.
            if ( resultsListView.SelectedItems.Count > 0 )
            {
                ListViewGroup g = resultsListView.SelectedItems[0].Group;
                if ( g != null )
                {
                    return g.Tag as ObservationRequest;
                }
            }
            return null;
        }

        private void save_Click(object sender, EventArgs e)
        {
            // ValidateChildren raises validation on the form's child controls, which lets the
            // panel's Validated handlers push pending edits into currentRequest before the result
            // is read.
            if (this.ValidateChildren())
            {
                LabResult r = LabObject;
                NORMETOErrorTracker et = new NORMETOErrorTracker();
                // A result with no observation requests is a fatal error. It is shown to the user
                // and nothing is saved.
                if (!ValneVo.NotNullOrEmpty(r.ObservationRequests))
                    et.addStr("Result does not contain an Observation Request.", true);
                if (et.ContainsFatalError)
                {
                    CustomMessageBox.ShowBox("Error", et.ErrorMsg);
                }
                else
                {
                    SaveLabResult(r);
                    // Setting DialogResult on a modal form closes it with OK. The Cancel button
                    // closes it through its designer-set DialogResult without saving.
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void hL7V251MessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The message is built from the freshly read LabObject with the administrator's
            // location id.
            SendLabResult(LabObject, admin.locid);
        }

        private void treeViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tree view is built from the XML of the current LabObject, including edits in the
            // order fields.
            LabResult r = LabObject;
            string xmlString = NORMETOAdmin.XmlSerializeToString(r);
            normeto.cc.worldpay.treeview tv = new normeto.cc.worldpay.treeview( xmlString, "LabResult" );
            tv.Text = "Lab Result";
        }

        private void hTMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The table view serializes the result field as it is, without the read-back from the
            // controls that the LabObject getter performs.
            ResultBrowser rb = new ResultBrowser();
            // Double-clicking the browser offers to save its HTML through rb_DoubleClick.
            rb.DoubleClick += new EventHandler(rb_DoubleClick);
            rb.Show_Result(NORMETOAdmin.XmlSerializeToString(result));
            Form f = new Form();
            f.Icon = Icon;
            f.Size = rb.Size;
            f.AutoSize = true;
            f.Controls.Add(rb);
            rb.Dock = DockStyle.Fill;
            f.ShowDialog();
        }

        private void fromFile_Click(object sender, EventArgs e)
        {
            // Imports a lab result from an HL7 text file chosen by the user and replaces the whole
            // result shown on the form.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.Title = "Import Lab Results";
            if ( dlg.ShowDialog() == DialogResult.OK )
            {
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    using (TextReader tr = new StreamReader(dlg.OpenFile()))
                    {
                        string text = tr.ReadToEnd();
                        // Text that uses bare LF line endings is converted to CRLF before parsing.
                        // For example, "MSH|...\nPID|..." becomes "MSH|...\r\nPID|...", while text
                        // already containing CRLF is left unchanged.
                        if (text.Contains("\n") && !text.Contains("\r\n"))
                            text = text.Replace("\n", "\r\n");
                        // createLabResult parses the HL7 text. A null return leaves the current
                        // result untouched.
                        LabResult r = HL7_251.createLabResult(text);
                        tr.Close();
                        if (r != null)
                        {
                            // Assigning LabObject replaces the edited result and redraws every
                            // field from the imported one.
                            LabObject = r;
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    // Any failure reading or parsing is ignored, and the cursor is restored either
                    // way.
                    this.Cursor = Cursors.Default;
                }
            }

        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the selected row's result, or the whole request when the row is its
            // placeholder, and then selects a neighbouring row.
            if (result == null)
                return;

            if (resultsListView.SelectedIndices.Count > 0 )
            {
                int index = resultsListView.SelectedIndices[0];
                // The row's Tag is its ObservationResult. A row without one is not deleted, but
                // the list is still rebuilt.
                ObservationResult r = resultsListView.SelectedItems[0].Tag as ObservationResult;
                if (currentRequest != null && r != null)
                {
                    //is this the result that stores an empty request?
                    if (r.ObsID == null || r.ObsID.Name == string.Empty)
                    {
                        // Removing the placeholder removes the request, because the placeholder is
                        // the only row that exposes an empty request.
                        result.ObservationRequests.Remove(currentRequest);
                    }
                    else
                    {
                        // Removing a request's last real result adds a placeholder back, keeping
                        // the rule that every request has at least one row.
                        currentRequest.Results.Remove(r);
                        //if the results list got empty, add an empty result for the UI
                        if (currentRequest.Results.Count == 0)
                        {
                            currentRequest.Results.Add(new ObservationResult());
                            currentRequest.Results[0].ObsID = new HL7CodeType();
                            currentRequest.Results[0].ObsID.Name = string.Empty;
                        }
                    }
                    // The row above the deleted one is selected next. For example, deleting row 2
                    // of rows 0 to 3 selects row 1.
                    index--;
                }
                PopulateResultsListView(result.ObservationRequests);
                if (resultsListView.Items.Count > 0)
                {
                    // Deleting row 0 gives index -1, and an index past the new end is also out of
                    // range, so in both cases the first row is selected.
                    if (index >= 0 && index < resultsListView.Items.Count)
                    {
                        resultsListView.Items[index].Selected = true;
                    }
                    else
                    {
                        resultsListView.Items[0].Selected = true;
                    }
                }
            }
        }

        private void collectorsListCtrl_Edited(object sender, EventArgs e)
        {
            // Called when the collectors list changes. It rebuilds the selected request's
            // collector list from the control's items.
            if (currentRequest == null)
                return;
            List<ProviderType> coll = null;
            List<Provider> colls = ValneVo.CastListToDerived<IUserListItem, Provider>(collectorsListCtrl.ItemList);
            if (colls.NotNullOrEmpty())
            {
                foreach (Provider p in colls)
                {
                    // Items without a person are skipped. Only the ID, ID type and name parts are
                    // copied, so employee ids are not stored.
                    if (p.Person == null) continue;
                    ProviderType pt = new ProviderType();
                    pt.Provider = new PersonType();
                    pt.Provider.Name = new NameType();
                    pt.Provider.ID = p.Person.IdNumber;
                    pt.Provider.IDType = p.Person.IdType;
                    if (p.Person.LastName != null)
                        pt.Provider.Name.FamilyName = p.Person.LastName.Surname;
                    pt.Provider.Name.GivenName = p.Person.FirstName;
                    pt.Provider.Name.SecondNameOrInitial = p.Person.GivenNamesOther;
                    pt.Provider.Name.Prefix = p.Person.Prefix;
                    pt.Provider.Name.Suffix = p.Person.Suffix;

                    ValneVo.Add<ProviderType>(ref coll, pt);
                }
            }
            // An empty control gives a null list, which replaces any earlier collectors.
            currentRequest.Collecters = coll;
        }

        private void techniciansListCtrl_Edited(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            // The control's items are cast straight to HL7_CM_NDL and stored on the selected
            // request.
            currentRequest.Technicians = ValneVo.CastListToDerived<IUserListItem, HL7_CM_NDL>(techniciansListCtrl.ItemList);
        }

        private void notesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selected note makes the text box editable and shows the note's full text from the
            // Tag. With no selection, the box becomes read-only.
            if (notesListView.SelectedItems.Count > 0)
            {
                notesListView.SelectedItems[0].EnsureVisible();
                textBox1.ReadOnly = false;
                // Setting Text raises TextChanged, which writes the same text back to the selected
                // note.
                textBox1.Text = notesListView.SelectedItems[0].Tag.ToString();
            }
            else
            {
                textBox1.ReadOnly = true;
            }
        }

        private void btnAddNote_Click(object sender, EventArgs e)
        {
            // Adds an empty note to both the list view and the request at the end. Keeping both
            // lists in the same order is what lets note edits and deletes use the list index.
            ListViewItem lvi = notesListView.Items.Add(string.Empty);
            lvi.Tag = string.Empty;
            // Selecting the new row happens before the model note is added. TextChanged may then
            // find Notes too short and skip the model write, but the empty note is added right
            // after.
            notesListView.Items[notesListView.Items.Count - 1].Selected = true;
            if (currentRequest != null)
            {
                if (currentRequest.Notes == null) currentRequest.Notes = new List<string>();
                // Notes is created on first use, so a request loaded without notes can take one.
                currentRequest.Notes.Add(string.Empty);
            }
        }

        private void btnDeleteNote_Click(object sender, EventArgs e)
        {
            // Clearing the box first raises TextChanged, which empties the selected note in both
            // lists just before it is removed.
            textBox1.Clear();
            int sel = -1;
            if (notesListView.SelectedItems.Count > 0)
            {
                sel = notesListView.SelectedIndices[0];
                notesListView.Items.RemoveAt(sel);
                // The same index is removed from the request's notes, which relies on the two
                // lists staying aligned.
                if (currentRequest != null)
                    currentRequest.Notes.RemoveAt(sel);
            }
            if (notesListView.Items.Count > 0)
            {
                // The note above the deleted one is selected, and the first note is selected when
                // there is none above.
                sel--;
                if (sel >= 0 && sel < notesListView.Items.Count)
                    notesListView.Items[sel].Selected = true;
                else
                    notesListView.Items[0].Selected = true;
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Mirrors the edited text into the selected note. The row shows at most 259
            // characters, while the request keeps the full text.
            if (notesListView.SelectedIndices.Count > 0)
            {
                int sel = notesListView.SelectedIndices[0];
                string rep = textBox1.Text;
                if (textBox1.Text.Length > 259) rep = textBox1.Text.Substring(0, 259);
                notesListView.SelectedItems[0].Text = rep;
                // The model is written only when Notes has an entry at that index, so an
                // out-of-step list is left alone.
                if (currentRequest != null && currentRequest.Notes != null && currentRequest.Notes.Count > sel)
                {
                    currentRequest.Notes[sel] = textBox1.Text;
                }
            }
        }

        private void resultServiceCodeUserCtrl_Validated(object sender, EventArgs e)
        {
            // Wired to both ValueChanged and Validated of the code control. A code with no code
            // string clears ServiceID to null, and otherwise the code, description and system are
            // copied.
            if (currentRequest != null)
            {
                Code provCode = serviceCodeUserCtrl.getCode();

                HL7CodeType servId = null;
                if (provCode != null && !String.IsNullOrEmpty(provCode.CodeStr))
                {
                    servId = new HL7CodeType();
                    servId.Code = provCode.CodeStr;
                    servId.Name = provCode.Description;
                    servId.CodingSystem = provCode.CodeSystem;
                }
                currentRequest.ServiceID = servId;
            }
            // The selected row's group header follows the service name and falls back to "Test",
            // matching PopulateResultsListView.
            if (resultsListView.SelectedItems.Count > 0 && resultsListView.SelectedItems[0].Group != null)
                resultsListView.SelectedItems[0].Group.Header = currentRequest.ServiceID != null
                    ? currentRequest.ServiceID.Name : "Test";
        }

        private void resultStatus_Validated(object sender, EventArgs e)
        {
            if (currentRequest != null)
            {
                // Only the selected status code is stored on the request.
                currentRequest.Status = SelectableItem.getCode(resultStatus);
            }
        }

        private void resultReportDateTimeCB_CheckedChanged(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            // Ticking the box marks the report time as specified and enables its picker in one
            // assignment. Unticking keeps the stored time but marks it unspecified.
            currentRequest.StatusTimeSpecified = resultReportDTP.Enabled = resultReportDateTimeCB.Checked;
        }

        private void resultReportDTP_Validated(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            // The picker value is stored on validation even while the time is marked unspecified.
            // The Specified flag decides whether it counts.
            currentRequest.StatusTime = resultReportDTP.Value;
        }

        private void resultObsDateTimeCB_CheckedChanged(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            // The observation start and end checkbox and picker handlers below follow the same
            // pattern as the report time.
            currentRequest.ObsTimeSpecified = resultObsDTP.Enabled = resultObsDateTimeCB.Checked;
        }

        private void resultObsDTP_Validated(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            currentRequest.ObsTime = resultObsDTP.Value;
        }

        private void resultObsEndDateTimeCB_CheckedChanged(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            currentRequest.ObsTimeEndSpecified = resultObsEndDTP.Enabled = resultObsEndDateTimeCB.Checked;
        }

        private void resultObsEndDTP_Validated(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            currentRequest.ObsTimeEnd = resultObsEndDTP.Value;
        }

        private void specimenAction_Validated(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;

            // A combo box with no selection stores whatever getCode returns for it.
            currentRequest.SpecimenActionCode =  SelectableItem.getCode(specimenAction);
        }

        private void specimenCollectionStartDateTimeCB_CheckedChanged(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            // A specimen is created on demand, because these fields may be set before any specimen
            // code exists.
            if (currentRequest.Specimen == null)
                currentRequest.Specimen = new LabResultSpecimen();
            currentRequest.Specimen.CollectionDateTimeStartSpecified = specimenCollectionStartDTP.Enabled = specimenCollectionStartDateTimeCB.Checked;
            // The current picker value is copied as soon as the box is ticked, so ticking alone,
            // without touching the picker, still stores a collection time.
            specimenCollectionStartDTP_Validated(null, null);
        }

        private void specimenCollectionStartDTP_Validated(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            // Creating the specimen here as well keeps the picker's Validated handler usable when
            // it is called on its own.
            if (currentRequest.Specimen == null)
                currentRequest.Specimen = new LabResultSpecimen();
            currentRequest.Specimen.CollectionDateTimeStart = specimenCollectionStartDTP.Value;
        }

        private void specimenCollectionEndDateTimeCB_CheckedChanged(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            if (currentRequest.Specimen == null)
                currentRequest.Specimen = new LabResultSpecimen();
            currentRequest.Specimen.CollectionDateTimeEndSpecified = specimenCollectionEndDTP.Enabled = specimenCollectionEndDateTimeCB.Checked;
            specimenCollectionEndDTP_Validated(null, null);
        }

        private void specimenCollectionEndDTP_Validated(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            if (currentRequest.Specimen == null)
                currentRequest.Specimen = new LabResultSpecimen();
            currentRequest.Specimen.CollectionDateTimeEnd = specimenCollectionEndDTP.Value;
        }

        private void specimenIdCode_Validated(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            // Specimen codes are written only when CheckSpecimen finds at least one specimen
            // control with a value.
            if (!CheckSpecimen())
                return;
            currentRequest.Specimen.ID = specimenIdCode.Code;
        }

        private void specimenRejectReason_Validated(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            if (!CheckSpecimen())
                return;
            // The reject reasons are replaced by a single code built from the selection, and no
            // selection clears the list to null.
            if (specimenRejectReason.SelectedIndex != -1)
            {
                currentRequest.Specimen.RejectReasons = new List<HL7CodeType>();
                HL7CodeType code = new HL7CodeType();
                // The coding system is fixed for this combo box. The code and display text come
                // from the selected item.
                code.CodingSystem = "HL70493";
                code.Code = SelectableItem.getCode(specimenRejectReason);
                code.Name = specimenRejectReason.Text;
                currentRequest.Specimen.RejectReasons.Add(code);
            }
            else
                currentRequest.Specimen.RejectReasons = null;
        }

        private void specimenQualityCode_Validated(object sender, EventArgs e)
        {
            if( currentRequest == null )
                return;
            if (!CheckSpecimen())
                return;
            currentRequest.Specimen.Quality = specimenQualityCode.Code;
        }

        private void specimenAppCode_Validated(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            if (!CheckSpecimen())
                return;
            currentRequest.Specimen.Appropriateness = specimenAppCode.Code;
        }

        private void specimenCondition_Validated(object sender, EventArgs e)
        {
            if (currentRequest == null)
                return;
            if (!CheckSpecimen())
                return;
            // The condition combo works the same way, with its own fixed coding system.
            if (specimenCondition.SelectedIndex != -1)
            {
                currentRequest.Specimen.Conditions = new List<HL7CodeType>();
                HL7CodeType code = new HL7CodeType();
                code.CodingSystem = "HL70490";
                code.Code = SelectableItem.getCode(specimenCondition);
                code.Name = specimenCondition.Text;
                currentRequest.Specimen.Conditions.Add(code);
            }
            else
            {
                currentRequest.Specimen.Conditions = null;
            }
        }

        private bool CheckSpecimen()
        {
            // Returns true and creates the specimen on demand when any of the five specimen
            // controls has a value. When all are empty it returns false and the callers leave the
            // model untouched, so emptying the last field keeps that field's earlier stored value.
            if( specimenIdCode.Code != null || specimenCondition.SelectedIndex != -1 ||
                specimenQualityCode.Code != null || specimenAppCode.Code != null || specimenRejectReason.SelectedIndex != -1 )
            {
                if ( currentRequest.Specimen == null )
                {
                    currentRequest.Specimen = new LabResultSpecimen();
                }
                return true;
            }
            else
                return false;
        }

        private void btnOrders_Click(object sender, EventArgs e)
        {
            // Lets the user pick one of the patient's existing orders and adds it as a new test.
            List<BasicOrder> orderList = new List<BasicOrder>();
            AuditLog_RecordAction.AddWrapper alAddWrap;
            List<orderWrapper> orders = orderWrapper.listOrders(acctid, provider, out alAddWrap);
            // Listing the orders is audited as a view only in editable mode.
            if(!readOnly)
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "details in list");
            foreach (orderWrapper w in orders)
            {
                // make sure not a medication 
                if (w.Order.Item is MedicationOrder) continue;
                // Medication orders are left out, so only non-medication orders are offered.
                orderList.Add(w.Order);
            }
            // The search form shows each order's OrderID, Code and Name under the headings ID,
            // Code and Name and returns the chosen ID.
            search_form f = search_form.get_search_form<BasicOrder>(admin, new string[] { "ID", "Code", "Name" },
                new string[] { "OrderID", "Code", "Name" },
                "Orders", "ID", orderList);

            if (f.ShowDialog() == DialogResult.OK)
            {
                this.orderId.Text = f.chosenValue;

                for (int ii = 0; ii < orderList.Count; ii++)
                {
                    // The first order whose ID matches the chosen value is used, and the loop
                    // stops there.
                    if (orderList[ii].OrderID == f.chosenValue)
                    {
                        //make new result and add to appropriate lists etc..
                        ObservationRequest request = new ObservationRequest();
                        // The request copies the order's ID, code, name and performing lab, and
                        // gets the same placeholder result as btnAddTest.
                        request.OrderNumber = new EntityIdentifier();
                        request.OrderNumber.EntityID = orderList[ii].OrderID;
                        request.ServiceID = new HL7CodeType();
                        request.ServiceID.Code = orderList[ii].Code;
                        request.ServiceID.Name = orderList[ii].Name;
                        request.Results = new List<ObservationResult>();
                        request.Results.Add(new ObservationResult());
                        request.Results[0].ObsID = new HL7CodeType();
                        request.Results[0].ObsID.Name = string.Empty;
                        request.PerformingOrg = orderList[ii].PerformingLab;
                        LabResult r = LabObject;
                        r.ObservationRequests.Add(request);
                        PopulateResultsListView(r.ObservationRequests);
                        if (resultsListView.Items.Count > 0)
                        {
                            resultsListView.Items[resultsListView.Items.Count - 1].Selected = true;
                        }
                        break;
                    }
                }
            }
        }

        private void placerGroupNumberSetBtn_Click(object sender, EventArgs e)
        {
            // The placer group number is edited as an HL7 record through the shared provider-add
            // page.
            repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
            settings.type = Provider.Type.ORC_PlacerGroupNumber;
            settings.dataType = Provider.DataType.HL7_Record;
            // In editable mode the picker opens modally with the current value, and
            // placerGroupNumber_Set receives the result. In read-only mode with a wrapper, the
            // value is handed to the audit-log control bound to the value box instead.
            if (!readOnly)
            {
                EventHandler<Provider.AddArgs> addCompleted = placerGroupNumber_Set;
                repPage_providerAdd nwf = new repPage_providerAdd(settings, placerGroupNumber, addCompleted);
                nwf.ShowDialog();
            }
            else if (readOnly && ctrlWrap != null)
            {

                RepPageProviderAdd_ALC op_alc = new RepPageProviderAdd_ALC(settings);
                op_alc.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl,
                    ctrlWrap, placerGroupNumberValueTB, null, placerGroupNumber, null, true); 
            }
        }

        private void placerGroupNumber_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrapper = e.wrap;
            // The picker's item is cast to HL7_EI and labelled with its complete flag. It reaches
            // the order only when LabObject is next read.
            placerGroupNumber = (HL7_EI)e.wrap.item;
            HL7_EI.SetStatusLabel(this.placerGroupNumber.complete, this.placerGroupNumber, this.placerGroupNumberStatusLbl, this.placerGroupNumberValueTB); 
        }

        private void orderingPhysicianSetBtn_Click(object sender, EventArgs e)
        {
            // Doctors are picked from a copy of the cached employees. The copy is sorted with the
            // same comparer the search then uses to collect every employee matching a probe whose
            // doctor flag is true.
            List<Employee> emps = EmpList.getNewList<Employee>();
            ValneVo.Sort<Employee>(ref emps, Employee.CompareIsDoctor());
            Employee r = new Employee();
            r.doctor = true;
            emps = ValneVo.SearchList_GetAllMatching<Employee>(r, emps, Employee.CompareIsDoctor());

            repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
            settings.type = Provider.Type.ORC_OrderingProvider;
            settings.dataType = Provider.DataType.XCN_Physician;
            if (!readOnly)
            {
                // The filtered doctor list is offered only in editable mode. The read-only path
                // uses the employee list from the wrapper's UI settings.
                settings.empList = emps;
                EventHandler<Provider.AddArgs> addCompleted = orderingPhysician_Set;
                repPage_providerAdd nwf = new repPage_providerAdd(settings, orderingPhysician, addCompleted);
                nwf.ShowDialog();
            }
            else if (readOnly && ctrlWrap != null && ctrlWrap.parentColl != null && ctrlWrap.parentColl.uiSettings != null
                && ctrlWrap.parentColl.uiSettings is UISettings)
            {
                // The read-only branch also requires the wrapper's UI settings to be a UISettings.
                // Otherwise the click does nothing.
                UISettings originalSettings = (UISettings)ctrlWrap.parentColl.uiSettings;
                settings.empList = originalSettings.empList;
                RepPageProviderAdd_ALC op_alc = new RepPageProviderAdd_ALC(settings);
                op_alc.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl,
                    ctrlWrap, orderingPhysicianValueTB2, null, orderingPhysician, null, true);
            }
        }

        /// <summary>
        /// add wrapper object to listviewitem tag with appropriate data path
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void orderingPhysician_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrapper = e.wrap;
            // The ID fields are added to the ignore-verify list before the status label is set,
            // matching ShowLabResultInfo. The label uses the complete flag rather than calling
            // verify.
            orderingPhysician = (Provider)e.wrap.item;
            if (orderingPhysician != null && orderingPhysician.Person != null)
            {
                ValneVo.AddValue<string>(ref orderingPhysician.Person.ignoreVerifyFieldNameList, "IdNumber");
                ValneVo.AddValue<string>(ref orderingPhysician.Person.ignoreVerifyFieldNameList, "IdType");
            }
            Provider.SetStatusLabel(orderingPhysician.complete, orderingPhysician, this.orderingPhysicianStatusLbl, this.orderingPhysicianValueTB2); 
        }

        private void enteredBySetBtn_Click(object sender, EventArgs e)
        {
            // The enterer is picked as an XCN provider from all employees, not only doctors.
            repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
            settings.type = Provider.Type.ORC_OrderingProvider;
            settings.dataType = Provider.DataType.XCN;
            
            if (!readOnly)
            {
                settings.empList = EmpList;
                EventHandler<Provider.AddArgs> addCompleted = enteredBy_Set;
                repPage_providerAdd nwf = new repPage_providerAdd(settings, enteredBy, addCompleted);
                nwf.ShowDialog();
            }
            else if (readOnly && ctrlWrap != null && ctrlWrap.parentColl != null && ctrlWrap.parentColl.uiSettings != null
                && ctrlWrap.parentColl.uiSettings is UISettings)
            {
                UISettings originalSettings = (UISettings)ctrlWrap.parentColl.uiSettings;
                settings.empList = originalSettings.empList;
                RepPageProviderAdd_ALC op_alc = new RepPageProviderAdd_ALC(settings);
                op_alc.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl,
                    ctrlWrap, enteredByValueTB, null, enteredBy, null, true); 
            }
        }

        private void enteredBy_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrapper = e.wrap;
            // The returned provider is stored as is and reaches the order only when LabObject is
            // next read.
            enteredBy = (Provider)e.wrap.item;
            if (enteredBy != null && enteredBy.Person != null)
            {
                ValneVo.AddValue<string>(ref enteredBy.Person.ignoreVerifyFieldNameList, "IdNumber");
                ValneVo.AddValue<string>(ref enteredBy.Person.ignoreVerifyFieldNameList, "IdType");
            }
            Provider.SetStatusLabel(enteredBy.complete, enteredBy, this.enteredByStatusLbl, this.enteredByValueTB); 
        }

        private void enterersLocationSetBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
            // The enterer's location is edited as an HL7 place (HL7_PL) through the same page.
            settings.type = Provider.Type.ORC_EnterersLocation;
            settings.dataType = Provider.DataType.HL7_PL;
            if (!readOnly)
            {
                EventHandler<Provider.AddArgs> addCompleted = enterersLocation_Set;
                repPage_providerAdd nwf = new repPage_providerAdd(settings, enteredByLocation, addCompleted);
                nwf.ShowDialog();
            }
            else if (readOnly && ctrlWrap != null)
            {

                RepPageProviderAdd_ALC op_alc = new RepPageProviderAdd_ALC(settings);
                op_alc.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl,
                    ctrlWrap, enterersLocationValueTB, null, enteredByLocation, null, true); 
            }
        }

        private void enterersLocation_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrapper = e.wrap;
            // The returned location replaces enteredByLocation, and its complete flag drives the
            // label.
            enteredByLocation = (HL7_PL)e.wrap.item;
            HL7_PL.SetStatusLabel(enteredByLocation.complete, enteredByLocation, this.enterersLocationStatusLbl, this.enterersLocationValueTB); 
        }

        private void obrOrderingPhysicianSetBtn_Click(object sender, EventArgs e)
        {
            // The OBR physician picker filters the employee list to doctors the same way as the
            // order-level physician button.
            List<Employee> emps = EmpList.getNewList<Employee>();
            ValneVo.Sort<Employee>(ref emps, Employee.CompareIsDoctor());
            Employee r = new Employee();
            r.doctor = true;
            emps = ValneVo.SearchList_GetAllMatching<Employee>(r, emps, Employee.CompareIsDoctor());

            repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
            settings.type = Provider.Type.ORC_OrderingProvider;
            settings.dataType = Provider.DataType.XCN_Physician;
            if (!readOnly)
            {
                settings.empList = emps;
                EventHandler<Provider.AddArgs> addCompleted = obrOrderingPhysician_Set;
                repPage_providerAdd nwf = new repPage_providerAdd(settings, obrOrderingPhysician, addCompleted);
                nwf.ShowDialog();
            }
            else if (readOnly && ctrlWrap != null && ctrlWrap.parentColl != null && ctrlWrap.parentColl.uiSettings != null
                && ctrlWrap.parentColl.uiSettings is UISettings)
            {
                UISettings originalSettings = (UISettings)ctrlWrap.parentColl.uiSettings;
                settings.empList = originalSettings.empList;
                RepPageProviderAdd_ALC op_alc = new RepPageProviderAdd_ALC(settings);
                op_alc.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl,
                    ctrlWrap, obrOrderingPhysicianValueTB, null, obrOrderingPhysician, null, true);
            }
        }

        private void obrOrderingPhysician_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrapper = e.wrap;
            // Unlike the order-level pickers, this callback also writes the provider into the
            // selected request right away.
            obrOrderingPhysician = (Provider)e.wrap.item;
            if (obrOrderingPhysician != null && obrOrderingPhysician.Person != null)
            {
                ValneVo.AddValue<string>(ref obrOrderingPhysician.Person.ignoreVerifyFieldNameList, "IdNumber");
                ValneVo.AddValue<string>(ref obrOrderingPhysician.Person.ignoreVerifyFieldNameList, "IdType");
            }
            Provider.SetStatusLabel(obrOrderingPhysician.complete, obrOrderingPhysician, this.obrOrderingPhysicianStatusLbl, this.obrOrderingPhysicianValueTB); 

            // With no request selected, only the label changes.
            if (currentRequest == null)
                return;
            if ( obrOrderingPhysician != null && obrOrderingPhysician.Person != null)
            {
                currentRequest.Provider = new ProviderType();
                // Convert.ToInt32 turns a null employee id into 0, as the LabObject getter does
                // for the order physician.
                currentRequest.Provider.Empid = Convert.ToInt32(obrOrderingPhysician.empid);
                currentRequest.Provider.Provider = new PersonType();
                currentRequest.Provider.Provider.ID = obrOrderingPhysician.Person.IdNumber;
                currentRequest.Provider.Provider.IDType = obrOrderingPhysician.Person.IdType;
                currentRequest.Provider.Provider.Name = new NameType();
                if (obrOrderingPhysician.Person.LastName != null)
                    currentRequest.Provider.Provider.Name.FamilyName = obrOrderingPhysician.Person.LastName.Surname;
                currentRequest.Provider.Provider.Name.GivenName = obrOrderingPhysician.Person.FirstName;
                currentRequest.Provider.Provider.Name.SecondNameOrInitial = obrOrderingPhysician.Person.GivenNamesOther;
                currentRequest.Provider.Provider.Name.Prefix = obrOrderingPhysician.Person.Prefix;
                currentRequest.Provider.Provider.Name.Suffix = obrOrderingPhysician.Person.Suffix;
            }
        }

        private void btnSetPerformingLab_Click(object sender, EventArgs e)
        {
        }

        private void diagServSecIdSetBtn_Click(object sender, EventArgs e)
        {
            // The diagnostic service section id is edited as an HL7 record and, once set, stored
            // straight on the selected request.
            repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
            settings.type = Provider.Type.OBR24_DiagnosticServSectId;
            settings.dataType = Provider.DataType.HL7_Record;
            if (!readOnly)
            {
                EventHandler<Provider.AddArgs> addCompleted = diagServSecId_Set;
                repPage_providerAdd nwf = new repPage_providerAdd(settings, obrDiagnosticServSectId, addCompleted);
                nwf.ShowDialog();
            }
            else if (readOnly && ctrlWrap != null)
            {
                RepPageProviderAdd_ALC op_alc = new RepPageProviderAdd_ALC(settings);
                op_alc.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl,
                    ctrlWrap, diagServSecIdValueTB, null, obrDiagnosticServSectId, null, true); 
            }
        }

        private void diagServSecId_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrapper = e.wrap;
            // The item is cast to HL7_ID and labelled with verify() rather than the complete flag.
            this.obrDiagnosticServSectId = (HL7_ID)e.wrap.item;
            HL7_ID.SetStatusLabel(this.obrDiagnosticServSectId.verify(), this.obrDiagnosticServSectId, this.diagServSectIdStatusLbl, this.diagServSecIdValueTB);
            if (currentRequest == null)
                return;
            // The value is stored on the selected request only when one exists; otherwise it
            // appears on screen alone.
            currentRequest.DiagServSectId = obrDiagnosticServSectId;
        }

        private void parentItemSetBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
            // The parent item is edited the same way and stored on the selected request as
            // HL7_CM_EIP.
            settings.type = Provider.Type.OBR29_ParentItem;
            settings.dataType = Provider.DataType.HL7_Record;
            if (!readOnly)
            {
                EventHandler<Provider.AddArgs> addCompleted = parentItem_Set;
                repPage_providerAdd nwf = new repPage_providerAdd(settings, obrParent, addCompleted);
                nwf.ShowDialog();
            }
            else if (readOnly && ctrlWrap != null)
            {

                RepPageProviderAdd_ALC op_alc = new RepPageProviderAdd_ALC(settings);
                op_alc.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl,
                    ctrlWrap, parentItemValueTB, null, obrParent, null, true); 
            }
        }

        private void parentItem_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrapper = e.wrap;
            // The parent item's status label also comes from verify().
            this.obrParent = (HL7_CM_EIP)e.wrap.item;
            HL7_CM_EIP.SetStatusLabel(this.obrParent.verify(), this.obrParent, this.parentItemStatusLbl, this.parentItemValueTB);
            if (currentRequest == null)
                return;
            currentRequest.Parent = obrParent;
        }
        #region AuditLogging I_AuditLog_StateChangeControl 


        /// <summary>
        /// Only this form's results list is a state-change control, meaning a control whose
        /// selection decides what the other fields show.
        /// </summary>
        public bool isStateChangeCtrl(NORMETOControl.ControlWrapper ctrlWrap)
        {
            if (ctrlWrap == null || ctrlWrap.ctrl == null || ctrlWrap.originalParentCtrl == null ||
                !(ctrlWrap.originalParentCtrl is LabResultDatail))
                    return false;
            LabResultDatail o_pc = (LabResultDatail)ctrlWrap.originalParentCtrl;
            if (ctrlWrap.ctrl == o_pc.resultsListView)
                return true;
            return false;
        }

        public void setStateChangeCtrl(NORMETOControl.ControlWrapper ctrlWrap)
        {
            // Every control inside the lower panel, but not the panel itself, gets the results
            // list as its state control, because those fields are filled from the selected row's
            // request.
            if (ctrlWrap == null || ctrlWrap.ctrl == null)
                return;
            LabResultDatail o_pc = null;
            Control tempPC = NORMETOControl.getParentOfType(ctrlWrap.ctrl, typeof(LabResultDatail));
            if (tempPC == null)
                return;
            else
                o_pc = (LabResultDatail)tempPC;
            // The containing user control from the wrapper's collection is passed along so
            // isParentOf can trace the parent chain.
            if (NORMETOControl.isParentOf(o_pc.panel2, ctrlWrap.ctrl, ctrlWrap.parentColl.containingUserCtrl) && ctrlWrap.ctrl != o_pc.panel2)
                ctrlWrap.stateCtrl = o_pc.resultsListView;
        }

        /// <summary>
        /// Before audit processing, the order id box becomes read-only and the normally read-only
        /// value boxes become editable.
        /// </summary>
        public void correctControlsPreProc()
        { 
            orderId.ReadOnly = true;
            placerGroupNumberValueTB.ReadOnly = false;
            orderingPhysicianValueTB2.ReadOnly = false;
            enteredByValueTB.ReadOnly = false;
            enterersLocationValueTB.ReadOnly = false;
            obrOrderingPhysicianValueTB.ReadOnly = false;
            diagServSecIdValueTB.ReadOnly = false;
            parentItemValueTB.ReadOnly = false;
        }

        public void correctControlsPostProc()
        {
            // Each audited control gets a display name in its Tag. For list and code controls, the
            // inner list view or text boxes are tagged instead of the container.
            orderControlCmbBx.Tag = new NORMETOControl.ControlTag("Order Control");
            placerOrderNumberTB.Tag = new NORMETOControl.ControlTag("Placer Order Number");
            fillerOrderNumberTB.Tag = new NORMETOControl.ControlTag("Filler Order Number");
            placerGroupNumberValueTB.Tag = new NORMETOControl.ControlTag("Placer Group Number");
            dateDTP.Tag = new NORMETOControl.ControlTag("Order DateTime");
            statusCmbBx.Tag = new NORMETOControl.ControlTag("Order Status");
            orderingPhysicianValueTB2.Tag = new NORMETOControl.ControlTag("Ordering Physician");
            enteredByValueTB.Tag = new NORMETOControl.ControlTag("Entered By");
            enterersLocationValueTB.Tag = new NORMETOControl.ControlTag("Enterer's Location");
            notesListCtrl.ItemLV.Tag = new NORMETOControl.ControlTag("Order Notes");
            resultsListView.Tag = new NORMETOControl.ControlTag("Results");
            resultStatus.Tag = new NORMETOControl.ControlTag("Result Status");
            resultReportDateTimeCB.Tag = new NORMETOControl.ControlTag("Result Report DateTime Set");
            resultReportDTP.Tag = new NORMETOControl.ControlTag("Result Report DateTime");
            resultObsDateTimeCB.Tag = new NORMETOControl.ControlTag("Result Observation Start DateTime Set");
            resultObsDTP.Tag = new NORMETOControl.ControlTag("Result Observation Start DateTime");
            resultObsEndDateTimeCB.Tag = new NORMETOControl.ControlTag("Observation End DateTime Set");
            resultObsEndDTP.Tag = new NORMETOControl.ControlTag("Observation End DateTime");
            serviceCodeUserCtrl.CodeRTB.Tag = new NORMETOControl.ControlTag("Result Service Code");
            serviceCodeUserCtrl.DescriptionRTB.Tag = new NORMETOControl.ControlTag("Result Service Code Description");
            serviceCodeUserCtrl.SystemRTB.Tag = new NORMETOControl.ControlTag("Result Service Code System");
            specimenIdCode.CodeTB.Tag = new NORMETOControl.ControlTag("Specimen Type Code");
            specimenIdCode.DescriptionTB.Tag = new NORMETOControl.ControlTag("Specimen Type Code Description");
            specimenRejectReason.Tag = new NORMETOControl.ControlTag("Specimen Reject Reason");
            specimenQualityCode.CodeTB.Tag = new NORMETOControl.ControlTag("Specimen Quality Code");
            specimenQualityCode.DescriptionTB.Tag = new NORMETOControl.ControlTag("Specimen Quality Code Description");
            specimenAppCode.CodeTB.Tag = new NORMETOControl.ControlTag("Appropriateness Code");
            specimenAppCode.DescriptionTB.Tag = new NORMETOControl.ControlTag("Appropriateness Code Description");
            specimenCondition.Tag = new NORMETOControl.ControlTag("Specimen Condition");
            specimenAction.Tag = new NORMETOControl.ControlTag("Action Code");
            specimenCollectionStartDateTimeCB.Tag = new NORMETOControl.ControlTag("Specimen Collection Start DateTime Set");
            specimenCollectionStartDTP.Tag = new NORMETOControl.ControlTag("Specimen Collection Start DateTime");
            specimenCollectionEndDateTimeCB.Tag = new NORMETOControl.ControlTag("Specimen Collection End DateTime Set");
            specimenCollectionEndDTP.Tag = new NORMETOControl.ControlTag("Specimen Collection End DateTime");
            obrOrderingPhysicianValueTB.Tag = new NORMETOControl.ControlTag("Result Ordering Physician");
            collectorsListCtrl.ItemLV.Tag = new NORMETOControl.ControlTag("Collectors");
            techniciansListCtrl.ItemLV.Tag = new NORMETOControl.ControlTag("Technicians");
            diagServSecIdValueTB.Tag = new NORMETOControl.ControlTag("Diagnostic Service Section ID");
            parentItemValueTB.Tag = new NORMETOControl.ControlTag("Parent Item");
            notesListView.Tag = new NORMETOControl.ControlTag("Result Notes");
        }

        public bool useCustomStateChange(NORMETOControl.ControlWrapper ctrlWrap)
        {
            // No custom state change is used, so customStateChange below is never needed and does
            // nothing.
            return false;
        }

        public void customStateChange(NORMETOControl.ControlWrapper ctrlWrap)
        {
        }

        #endregion
    }
}
