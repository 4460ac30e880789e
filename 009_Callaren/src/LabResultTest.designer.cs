using static normeto.libs.NORMETOControl;
using normeto.libs;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.opti.utilities;
using System.Drawing;
using System;


namespace Callaren
{
    public class LabResultTest : Form, I_AuditLog_Control
    {
        private ObservationResult obs;
        private HL7_ID natureOfAbnormalTest;
        private HL7_CE producersReference;
        private Provider responsibleObserver;
        private File containedFile;
        private bool readOnly;

        private normeto.libs.NORMETOControl.ControlWrapper ctrlWrap;
        public ObservationResult ObservationResult
        {
            get { return obs; }
        }

        public string PatientName
        {
            set { patientName.Text = value; }
        }

        public string PatientId
        {
            set { patientId.Text = value; }
        }

        public string ServiceId
        {
            set { serviceId.Text = value; }
        }

        private List<Employee> empList;
        private List<Employee> EmpList
        {
            get
            {
                if (empList == null)
                {
                    empList = new List<Employee>();
                    Employee[] empArr = NORMETOAdmin.Admin.getAllEmps();
                    List<Employee> empList_L = NORMETOArray.ToList<Employee>(empArr, false);
                    ValneVo.AddRange<Employee>(ref empList, empList_L);
                }
                return empList;
            }
        }

        public Button ContainedFileOpenBtn
        {
            get
            {
                return containedFileOpenBtn;
            }
        }

        public UserListCtrl AbnormalFlagsListCtrl
        {
            get
            {
                return abnormalFlagsListCtrl;
            }
        }

        public Button NatureOfAbnormalTestSetBtn
        {
            get
            {
                return natureOfAbnormalTestSetBtn;
            }
        }

        public Button ProducersReferenceSetBtn
        {
            get
            {
                return producersReferenceSetBtn;
            }
        }

        public Button ResponsibleObserverSetBtn
        {
            get
            {
                return responsibleObserverSetBtn;
            }
        }

        public UserListCtrl NotesListCtrl
        {
            get
            {
                return notesListCtrl;
            }
        }

        public LabResultTest(ObservationResult obs) : this(obs, false, null)
        {
        }

        private System.ComponentModel.IContainer components = null;
        public LabResultTest(ObservationResult obs, bool readOnly, normeto.libs.NORMETOControl.ControlWrapper ctrlWrap)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            this.obs = obs;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;
            InitializeComponent();

            resultTestOrgIDTypeCode.Items.AddRange(SelectableItem.typecode);
            resultTestStatus.Items.AddRange(SelectableItem.resultstatus);
            resultTestOrgAddressType.Items.AddRange(SelectableItem.addressType);
            resultTestOrgNameType.Items.AddRange(SelectableItem.nametype);

            List<ColumnHeader> colHeaderList = new List<ColumnHeader>();
            ColumnHeader colHeader = new ColumnHeader();
            colHeader.Name = "value";
            colHeader.Text = "Value";
            colHeaderList.Add(colHeader);

            colHeader = new ColumnHeader();
            colHeader.Name = "desc";
            colHeader.Text = "Description";
            colHeaderList.Add(colHeader);

            repPage_providerAdd.Settings settings3 = new repPage_providerAdd.Settings();
            settings3.type = Provider.Type.ABNORMALFLAG;
            settings3.dataType = Provider.DataType.HL7_CE;
            settings3.selectableItemArr = SelectableItem.flagtype;
            
            HL7_ID.SubUserListItemEdit subIte4 = new HL7_ID.SubUserListItemEdit(new UserListCtrl.Settings(colHeaderList, true, false,
                 new List<object>(new object[] { SelectableItem.flagtype })), settings3);
            subIte4.readOnly = readOnly;
            subIte4.parentCtrlWrap = ctrlWrap;
            abnormalFlagsListCtrl.setup(subIte4);

            colHeaderList = new List<ColumnHeader>();
            colHeader = new ColumnHeader();
            colHeader.Name = "text";
            colHeader.Text = "Note";
            colHeader.Width = 540;
            colHeaderList.Add(colHeader);

            Note.SubUserListItemEdit subIte6 = new Note.SubUserListItemEdit(new UserListCtrl.Settings(colHeaderList, false));
            subIte6.showDialogEditForm2 = new UserListItemEdit.ShowDialogEditForm2(AbeoLibsExtend.Note.SubUserListItemEdit.showDialogEditForm);
            subIte6.readOnly = readOnly;
            subIte6.parentCtrlWrap = ctrlWrap;
            notesListCtrl.setup(subIte6);
            
            load(obs);

            EHRForm.format(this);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void load(ObservationResult o)
        {
            if (o == null)
                return;

            resultObsId.Code = o.ObsID;
            resultUnits.Code = o.Units;
            resultTestSubID.Text = o.ObsSubID;
            resultTestValue.Text = o.Value;
            o.ItemInfoList = ItemInfo.getListFromStr(o.ItemInfoListXml);
            if (ValneVo.NotNullOrEmpty<ItemInfo>(o.ItemInfoList))
            {
                foreach (ItemInfo itemInfo in o.ItemInfoList)
                {
                    if (!itemInfo.parentType.Equals(ItemInfo.ParentType.fileWithData))
                        continue;
                    if (!itemInfo.retrieveItem())
                        break;

                    containedFile = (File)itemInfo.item;
                }
            }

            containedFileOpenBtn.Enabled = containedFile != null;

            if (containedFile != null)
            {
                containedFileStatusLbl.Text = "Set";
                containedFileStatusLbl.ForeColor = Color.Green;
                containedFileValueTB.Text = containedFile.filename;
            }
            else
            {
                containedFileStatusLbl.Text = "Not Set";
                containedFileStatusLbl.ForeColor = Color.Red;
                containedFileValueTB.Text = "None";
            }

            referenceRangeTB.Text = o.ReferenceRange;
            SelectableItem.setCode(resultTestStatus, o.Status);

            resultTestObsTime.Checked = o.ObsTimeSpecified;
            if (o.ObsTimeSpecified && o.ObsTime != DateTime.MinValue)
                resultTestObsTime.Value = o.ObsTime;

            resultTestAnalysisTime.Checked = o.AnalysisTimeSpecified;
            if (o.AnalysisTimeSpecified && o.AnalysisTime != DateTime.MinValue)
                resultTestAnalysisTime.Value = o.AnalysisTime;

            o.AbnormalFlags = o.AllAbnormalFlags;
            abnormalFlagsListCtrl.loadItemList(ValneVo.CastListToBase<HL7_ID, IUserListItem>(o.AbnormalFlags));

            natureOfAbnormalTest = o.NatureOfAbnormalTest;
            HL7_ID.SetStatusLabel(Record.verify(natureOfAbnormalTest), natureOfAbnormalTest, natureOfAbnormalTestStatusLbl, natureOfAbnormalTestValueTB);

            if (o.DataLastObsNormalValues >= lastNormalValuesDTP.MinDate && o.DataLastObsNormalValues <= lastNormalValuesDTP.MaxDate)
            {
                lastNormalValuesDTP.Checked = o.DataLastObsNormalValuesSpecified;
                lastNormalValuesDTP.Value = o.DataLastObsNormalValues;
            }

            producersReference = o.ProducersId;
            HL7_CE.SetStatusLabel(Record.verify(producersReference), producersReference, producersReferenceStatusLbl, producersReferenceValueTB);

            if (o != null)
            {
                responsibleObserver = o.ResponsibleObserver;
            }

            if (responsibleObserver != null && responsibleObserver.Person != null)
            {
                ValneVo.AddValue<string>(ref responsibleObserver.Person.ignoreVerifyFieldNameList, "IdNumber");
                ValneVo.AddValue<string>(ref responsibleObserver.Person.ignoreVerifyFieldNameList, "IdType");
            }
            
            Provider.SetStatusLabel(Record.verify(responsibleObserver), responsibleObserver, responsibleObserverStatusLbl, responsibleObserverValueTB);
            
            if (o.PerformingOrg != null)
            {
                resultTestOrgName.Text = o.PerformingOrg.Name;
                SelectableItem.setCode(resultTestOrgNameType, o.PerformingOrg.TypeCode);
                SelectableItem.setCode(resultTestOrgIDTypeCode, o.PerformingOrg.IDType);
                resultTestOrgID.Text = o.PerformingOrg.ID;

                if (o.PerformingOrg.AssigningAuthority != null)
                {
                    resultTestOrgNameID.Text = o.PerformingOrg.AssigningAuthority.NamespaceID;
                    resultTestOrgUID.Text = o.PerformingOrg.AssigningAuthority.UID;
                    resultTestOrgUIDType.Text = o.PerformingOrg.AssigningAuthority.UIDType;
                }

                if (o.PerformingOrg.Address != null)
                {
                    SelectableItem.setCode(resultTestOrgAddressType, o.PerformingOrg.Address.Type);
                    resultTestOrgStreet.Text = o.PerformingOrg.Address.Street;
                    resultTestOrgCity.Text = o.PerformingOrg.Address.City;
                    resultTestOrgState.Text = o.PerformingOrg.Address.State;
                    resultTestOrgZip.Text = o.PerformingOrg.Address.Zip;
                    resultTestOrgCountry.Text = o.PerformingOrg.Address.Country;
                    resultTestOrgParish.Text = o.PerformingOrg.Address.CountyParishCode;
                }
            }

            if(ValneVo.NotNullOrEmpty<string>(o.Notes))
            {
                List<Note> noteList = null;
                foreach (string noteStr in o.Notes)
                    ValneVo.Add<Note>(ref noteList, new Note(noteStr));
                notesListCtrl.loadItemList(ValneVo.CastListToBase<Note, IUserListItem>(noteList));
            }
        }

        private void btnTestCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnAddTest_Click(object sender, EventArgs e)
        {
            if (obs == null)
                obs = new ObservationResult();

            if (obs.ObsID == null || obs.ObsID.Name == string.Empty)
                obs.ObsID = new HL7CodeType();

            obs.ObsID = resultObsId.Code;
            obs.ObsSubID = resultTestSubID.Text;
            obs.Value = resultTestValue.Text;
            obs.Units = resultUnits.Code;
            obs.ReferenceRange = referenceRangeTB.Text;
            obs.Status = SelectableItem.getCode(resultTestStatus);
            obs.ObsTimeSpecified = resultTestObsTime.Checked;
            obs.ObsTime = resultTestObsTime.Value;
            obs.AnalysisTimeSpecified = resultTestAnalysisTime.Checked;
            obs.AnalysisTime = resultTestAnalysisTime.Value;
            obs.AbnormalFlags = ValneVo.CastListToDerived<IUserListItem, HL7_ID>(abnormalFlagsListCtrl.ItemList);
            obs.NatureOfAbnormalTest = natureOfAbnormalTest;
            obs.DataLastObsNormalValuesSpecified = lastNormalValuesDTP.Checked;
            obs.DataLastObsNormalValues = lastNormalValuesDTP.Value;
            obs.ProducersId = producersReference;
            obs.ResponsibleObserver = responsibleObserver;

            obs.PerformingOrg = new OrganizationType();
            obs.PerformingOrg.Name = resultTestOrgName.Text;
            obs.PerformingOrg.TypeCode = SelectableItem.getCode(resultTestOrgNameType);
            obs.PerformingOrg.AssigningAuthority = new AssigningAuthority();
            obs.PerformingOrg.AssigningAuthority.NamespaceID = resultTestOrgNameID.Text;
            obs.PerformingOrg.AssigningAuthority.UID = resultTestOrgUID.Text;
            obs.PerformingOrg.AssigningAuthority.UIDType = resultTestOrgUIDType.Text;
            obs.PerformingOrg.IDType = SelectableItem.getCode(resultTestOrgIDTypeCode);
            obs.PerformingOrg.ID = resultTestOrgID.Text;
            obs.PerformingOrg.Address = new AddressType();
            obs.PerformingOrg.Address.Type = SelectableItem.getCode(resultTestOrgAddressType);
            obs.PerformingOrg.Address.Street = resultTestOrgStreet.Text;
            obs.PerformingOrg.Address.City = resultTestOrgCity.Text;
            obs.PerformingOrg.Address.State = resultTestOrgState.Text;
            obs.PerformingOrg.Address.Zip = resultTestOrgZip.Text;
            obs.PerformingOrg.Address.Country = resultTestOrgCountry.Text;
            obs.PerformingOrg.Address.CountyParishCode = resultTestOrgParish.Text;

            List<Note> noteList = ValneVo.CastListToDerived<IUserListItem, Note>(notesListCtrl.ItemList);
            List<string> noteStrList = null;

            if(ValneVo.NotNullOrEmpty<Note>(noteList))
            {
                foreach(Note note in noteList)
                {
                    if (string.IsNullOrEmpty(note.text))
                        continue;

                    ValneVo.Add<string>(ref noteStrList, note.text);
                }
            }

            obs.Notes = noteStrList;

            DialogResult = DialogResult.OK;
        }

        private void natureOfAbnormalTestSetBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
            settings.type = Provider.Type.NATUREOFABNORMALTEST;
            settings.dataType = Provider.DataType.HL7_CE;

            if (!readOnly)
            {
                EventHandler<Provider.AddArgs> addCallback = new EventHandler<Provider.AddArgs>(natureOfAbnormalTest_Set);
                repPage_providerAdd providerAddForm = new repPage_providerAdd(settings, natureOfAbnormalTest, addCallback);
                providerAddForm.ShowDialog();
            }
            else if (readOnly && ctrlWrap != null)
            {
                AbeoLibsExtend.RepPageProviderAdd_ALC repPage_providerAdd_ALC = new AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                repPage_providerAdd_ALC.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap,
                    natureOfAbnormalTestValueTB, null, natureOfAbnormalTest, null, true);
            }
        }

        private void natureOfAbnormalTest_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper addWrapper = e.wrap;
            natureOfAbnormalTest = (HL7_ID)e.wrap.item;

            HL7_ID.SetStatusLabel(Record.verify(natureOfAbnormalTest), natureOfAbnormalTest, natureOfAbnormalTestStatusLbl, natureOfAbnormalTestValueTB);
        }

        private void producersReferenceSetBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
            settings.type = Provider.Type.PRODUCERSREFERENCE;
            settings.dataType = Provider.DataType.HL7_CE;

            if (!readOnly)
            {
                EventHandler<Provider.AddArgs> addCallback = new EventHandler<Provider.AddArgs>(producersReference_Set);
                repPage_providerAdd providerAddForm = new repPage_providerAdd(settings, producersReference, addCallback);
                providerAddForm.ShowDialog();
            }
            if (readOnly && ctrlWrap != null)
            {
                AbeoLibsExtend.RepPageProviderAdd_ALC repPage_providerAdd_ALC = new AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                repPage_providerAdd_ALC.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap,
                    producersReferenceValueTB, null, producersReference, null, true);
            }
        }

        private void producersReference_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper addWrapper = e.wrap;
            producersReference = (HL7_CE)e.wrap.item;

            HL7_CE.SetStatusLabel(Record.verify(producersReference), producersReference, producersReferenceStatusLbl, producersReferenceValueTB);
        }

        private void responsibleObserverSetBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings settings = new repPage_providerAdd.Settings();
            settings.type = Provider.Type.RESPONSIBLEOBSERVER;
            settings.dataType = Provider.DataType.HL7_CE;

            if (!readOnly)
            {
                settings.empList = EmpList;
                EventHandler<Provider.AddArgs> addCallback = new EventHandler<Provider.AddArgs>(responsibleObserver_Set);
                repPage_providerAdd providerAddForm = new repPage_providerAdd(settings, responsibleObserver, addCallback);
                providerAddForm.ShowDialog();
            }
            else if(readOnly && ctrlWrap != null && ctrlWrap.parentColl != null && ctrlWrap.parentColl.uiSettings != null && ctrlWrap.parentColl.uiSettings is UISettings)
            {
                UISettings uiSettings = (UISettings)ctrlWrap.parentColl.uiSettings;
                settings.empList = uiSettings.empList;
                AbeoLibsExtend.RepPageProviderAdd_ALC repPage_providerAdd_ALC = new AbeoLibsExtend.RepPageProviderAdd_ALC(settings);
                repPage_providerAdd_ALC.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap,
                    responsibleObserverValueTB, null, responsibleObserver, null, true);
            }
        }

        private void responsibleObserver_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper addWrapper = e.wrap;
            responsibleObserver = (Provider)e.wrap.item;

            if (responsibleObserver != null && responsibleObserver.Person != null)
            {
                ValneVo.AddValue<string>(ref responsibleObserver.Person.ignoreVerifyFieldNameList, "IdNumber");
                ValneVo.AddValue<string>(ref responsibleObserver.Person.ignoreVerifyFieldNameList, "IdType");
            }
            Provider.SetStatusLabel(Record.verify(responsibleObserver), responsibleObserver, responsibleObserverStatusLbl, responsibleObserverValueTB);
        }

        private void containedFileOpenBtn_Click(object sender, EventArgs e)
        {
            if (containedFile == null || containedFile.fid < 1)
                return;

            AuditLog_RecordAction.AddWrapper addWrapper = null;
            byte[] fileContents = NORMETOAdmin.Admin.getPatFile(containedFile, out addWrapper);

            AuditLog_RecordAction.convertAndAdd2(addWrapper, NORMETOAdmin.DataActionType.Copy, "Copying", "for viewing");
            AuditLog_RecordAction.convertAndAdd2(addWrapper, NORMETOAdmin.DataActionType.Copy, "Opening", null);
            File.executeFile(containedFile.filename, fileContents, null);
        }

        #region correctControls Functions
        public void correctControlsPreProc()
        {
            containedFileValueTB.ReadOnly = false;
            natureOfAbnormalTestValueTB.ReadOnly = false;
            producersReferenceValueTB.ReadOnly = false;
            responsibleObserverValueTB.ReadOnly = false;
        }

        public void correctControlsPostProc()
        {
            resultTestStatus.Tag = new ControlTag("Status");
            resultTestObsTime.Tag = new ControlTag("Observation DateTime");
            resultTestAnalysisTime.Tag = new ControlTag("Analysis DateTime");
            resultObsId.CodeTB.Tag = new ControlTag("Observation Code");
            resultObsId.DescriptionTB.Tag = new ControlTag("Observation Code Description");
            resultTestSubID.Tag = new ControlTag("Sub ID");
            resultUnits.CodeTB.Tag = new ControlTag("Units Code");
            resultUnits.DescriptionTB.Tag = new ControlTag("Units Code Description");
            resultTestValue.Tag = new ControlTag("Value");
            containedFileValueTB.Tag = new ControlTag("Contained File");
            referenceRangeTB.Tag = new ControlTag("Reference Range");
            abnormalFlagsListCtrl.ItemLV.Tag = new ControlTag("Abnormal Flags");
            natureOfAbnormalTestValueTB.Tag = new ControlTag("Nature of Abnormal Test");
            lastNormalValuesDTP.Tag = new ControlTag("DateTime of Last Normal Values");
            producersReferenceValueTB.Tag = new ControlTag("Producer's Reference");
            responsibleObserverValueTB.Tag = new ControlTag("Responsible Observer");
            resultTestOrgName.Tag = new ControlTag("Name");
            resultTestOrgNameType.Tag = new ControlTag("Name Type");
            resultTestOrgStreet.Tag = new ControlTag("Street Address");
            resultTestOrgAddressType.Tag = new ControlTag("Address Type");
            orderOrgDesignation.Tag = new ControlTag("Other Street Address");
            resultTestOrgCity.Tag = new ControlTag("City");
            resultTestOrgState.Tag = new ControlTag("State");
            resultTestOrgZip.Tag = new ControlTag("Zip");
            resultTestOrgCountry.Tag = new ControlTag("Country");
            resultTestOrgParish.Tag = new ControlTag("County/Parish Code");
            resultTestOrgID.Tag = new ControlTag("Identifier");
            resultTestOrgIDTypeCode.Tag = new ControlTag("Identifier Type");
            resultTestOrgNameID.Tag = new ControlTag("Namespace ID");
            resultTestOrgUID.Tag = new ControlTag("Universal ID");
            resultTestOrgUIDType.Tag = new ControlTag("Universal ID Type");
            notesListCtrl.ItemLV.Tag = new ControlTag("Notes");

            containedFileOpenBtn.Enabled = true; //Important - this is needed!
            natureOfAbnormalTestSetBtn.Enabled = true; //Important - this is needed!
            producersReferenceSetBtn.Enabled = true; //Important - this is needed!
            responsibleObserverSetBtn.Enabled = true; //Important - this is needed!
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabResultTest));
            this.btnAddTest = new System.Windows.Forms.Button();
            this.btnTestCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.resultTestOrgIDTypeCode = new System.Windows.Forms.ComboBox();
            this.resultTestOrgUIDType = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.resultTestOrgUID = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.resultTestOrgNameID = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.resultTestOrgAddressType = new System.Windows.Forms.ComboBox();
            this.resultTestOrgZip = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.resultTestOrgState = new System.Windows.Forms.TextBox();
            this.resultTestOrgCity = new System.Windows.Forms.TextBox();
            this.resultTestOrgNameType = new System.Windows.Forms.ComboBox();
            this.lblTestOrgType = new System.Windows.Forms.Label();
            this.resultTestOrgID = new System.Windows.Forms.TextBox();
            this.resultTestOrgName = new System.Windows.Forms.TextBox();
            this.lblEntity = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.resultTestOrgParish = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.resultTestOrgCountry = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.orderOrgDesignation = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.resultTestOrgStreet = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.lblLabName = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.containedFileValueTB = new normeto.libs.NORMETOTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.containedFileStatusLbl = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.containedFileOpenBtn = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.responsibleObserverValueTB = new normeto.libs.NORMETOTextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.responsibleObserverStatusLbl = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.responsibleObserverSetBtn = new System.Windows.Forms.Button();
            this.label39 = new System.Windows.Forms.Label();
            this.producersReferenceValueTB = new normeto.libs.NORMETOTextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.producersReferenceStatusLbl = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.producersReferenceSetBtn = new System.Windows.Forms.Button();
            this.label35 = new System.Windows.Forms.Label();
            this.lastNormalValuesDTP = new System.Windows.Forms.DateTimePicker();
            this.label31 = new System.Windows.Forms.Label();
            this.natureOfAbnormalTestValueTB = new normeto.libs.NORMETOTextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.natureOfAbnormalTestStatusLbl = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.natureOfAbnormalTestSetBtn = new System.Windows.Forms.Button();
            this.label29 = new System.Windows.Forms.Label();
            this.abnormalFlagsListCtrl = new normeto.libs.UserListCtrl();
            this.label21 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.resultUnits = new HL7CodeView();
            this.resultObsId = new HL7CodeView();
            this.resultTestObsTime = new System.Windows.Forms.DateTimePicker();
            this.resultTestAnalysisTime = new System.Windows.Forms.DateTimePicker();
            this.lblTestAnalysis = new System.Windows.Forms.Label();
            this.resultTestSubID = new System.Windows.Forms.TextBox();
            this.referenceRangeTB = new System.Windows.Forms.TextBox();
            this.resultTestValue = new System.Windows.Forms.TextBox();
            this.resultTestStatus = new System.Windows.Forms.ComboBox();
            this.lblTestSubID = new System.Windows.Forms.Label();
            this.lblTestObsTime = new System.Windows.Forms.Label();
            this.lblTestStatus = new System.Windows.Forms.Label();
            this.lblTestObs = new System.Windows.Forms.Label();
            this.lblTestUnit = new System.Windows.Forms.Label();
            this.lblTestText = new System.Windows.Forms.Label();
            this.lblTestID = new System.Windows.Forms.Label();
            this.lblTestValue = new System.Windows.Forms.Label();
            this.patientName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.patientId = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.serviceId = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.notesListCtrl = new normeto.libs.UserListCtrl();
            this.panel = new normeto.libs.NORMETOPanel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAddTest
            // 
            this.btnAddTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddTest.Location = new System.Drawing.Point(489, 537);
            this.btnAddTest.Name = "btnAddTest";
            this.btnAddTest.Size = new System.Drawing.Size(85, 23);
            this.btnAddTest.TabIndex = 3;
            this.btnAddTest.Text = "Save Result";
            this.btnAddTest.UseVisualStyleBackColor = true;
            this.btnAddTest.Click += new System.EventHandler(this.btnAddTest_Click);
            // 
            // btnTestCancel
            // 
            this.btnTestCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestCancel.Location = new System.Drawing.Point(580, 537);
            this.btnTestCancel.Name = "btnTestCancel";
            this.btnTestCancel.Size = new System.Drawing.Size(75, 23);
            this.btnTestCancel.TabIndex = 4;
            this.btnTestCancel.Text = "Cancel";
            this.btnTestCancel.UseVisualStyleBackColor = true;
            this.btnTestCancel.Click += new System.EventHandler(this.btnTestCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.resultTestOrgIDTypeCode);
            this.groupBox1.Controls.Add(this.resultTestOrgUIDType);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.resultTestOrgUID);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.resultTestOrgNameID);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.resultTestOrgAddressType);
            this.groupBox1.Controls.Add(this.resultTestOrgZip);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.resultTestOrgState);
            this.groupBox1.Controls.Add(this.resultTestOrgCity);
            this.groupBox1.Controls.Add(this.resultTestOrgNameType);
            this.groupBox1.Controls.Add(this.lblTestOrgType);
            this.groupBox1.Controls.Add(this.resultTestOrgID);
            this.groupBox1.Controls.Add(this.resultTestOrgName);
            this.groupBox1.Controls.Add(this.lblEntity);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.resultTestOrgParish);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.resultTestOrgCountry);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.orderOrgDesignation);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.resultTestOrgStreet);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.lblLabName);
            this.groupBox1.Location = new System.Drawing.Point(3, 649);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(651, 173);
            this.groupBox1.TabIndex = 39;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Performing Organization";
            // 
            // resultTestOrgIDTypeCode
            // 
            this.resultTestOrgIDTypeCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultTestOrgIDTypeCode.DropDownWidth = 400;
            this.resultTestOrgIDTypeCode.FormattingEnabled = true;
            this.resultTestOrgIDTypeCode.Location = new System.Drawing.Point(215, 120);
            this.resultTestOrgIDTypeCode.Name = "resultTestOrgIDTypeCode";
            this.resultTestOrgIDTypeCode.Size = new System.Drawing.Size(131, 21);
            this.resultTestOrgIDTypeCode.TabIndex = 10;
            // 
            // resultTestOrgUIDType
            // 
            this.resultTestOrgUIDType.Location = new System.Drawing.Point(544, 146);
            this.resultTestOrgUIDType.Name = "resultTestOrgUIDType";
            this.resultTestOrgUIDType.Size = new System.Drawing.Size(99, 20);
            this.resultTestOrgUIDType.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(446, 149);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 13);
            this.label4.TabIndex = 57;
            this.label4.Text = "Universal ID Type";
            // 
            // resultTestOrgUID
            // 
            this.resultTestOrgUID.Location = new System.Drawing.Point(269, 146);
            this.resultTestOrgUID.Name = "resultTestOrgUID";
            this.resultTestOrgUID.Size = new System.Drawing.Size(171, 20);
            this.resultTestOrgUID.TabIndex = 12;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(195, 149);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 55;
            this.label3.Text = "Universal ID";
            // 
            // resultTestOrgNameID
            // 
            this.resultTestOrgNameID.Location = new System.Drawing.Point(96, 146);
            this.resultTestOrgNameID.Name = "resultTestOrgNameID";
            this.resultTestOrgNameID.Size = new System.Drawing.Size(93, 20);
            this.resultTestOrgNameID.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 149);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 53;
            this.label2.Text = "Namespace ID";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(164, 123);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 51;
            this.label1.Text = "ID Type";
            // 
            // resultTestOrgAddressType
            // 
            this.resultTestOrgAddressType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultTestOrgAddressType.DropDownWidth = 400;
            this.resultTestOrgAddressType.FormattingEnabled = true;
            this.resultTestOrgAddressType.Location = new System.Drawing.Point(435, 45);
            this.resultTestOrgAddressType.Name = "resultTestOrgAddressType";
            this.resultTestOrgAddressType.Size = new System.Drawing.Size(135, 21);
            this.resultTestOrgAddressType.TabIndex = 3;
            // 
            // resultTestOrgZip
            // 
            this.resultTestOrgZip.Location = new System.Drawing.Point(269, 94);
            this.resultTestOrgZip.Name = "resultTestOrgZip";
            this.resultTestOrgZip.Size = new System.Drawing.Size(77, 20);
            this.resultTestOrgZip.TabIndex = 6;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(353, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(72, 13);
            this.label10.TabIndex = 49;
            this.label10.Text = "Address Type";
            // 
            // resultTestOrgState
            // 
            this.resultTestOrgState.Location = new System.Drawing.Point(198, 94);
            this.resultTestOrgState.Name = "resultTestOrgState";
            this.resultTestOrgState.Size = new System.Drawing.Size(36, 20);
            this.resultTestOrgState.TabIndex = 36;
            // 
            // resultTestOrgCity
            // 
            this.resultTestOrgCity.Location = new System.Drawing.Point(58, 94);
            this.resultTestOrgCity.Name = "resultTestOrgCity";
            this.resultTestOrgCity.Size = new System.Drawing.Size(99, 20);
            this.resultTestOrgCity.TabIndex = 5;
            // 
            // resultTestOrgNameType
            // 
            this.resultTestOrgNameType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultTestOrgNameType.DropDownWidth = 400;
            this.resultTestOrgNameType.FormattingEnabled = true;
            this.resultTestOrgNameType.Location = new System.Drawing.Point(435, 15);
            this.resultTestOrgNameType.Name = "resultTestOrgNameType";
            this.resultTestOrgNameType.Size = new System.Drawing.Size(135, 21);
            this.resultTestOrgNameType.TabIndex = 1;
            // 
            // lblTestOrgType
            // 
            this.lblTestOrgType.AutoSize = true;
            this.lblTestOrgType.Location = new System.Drawing.Point(353, 19);
            this.lblTestOrgType.Name = "lblTestOrgType";
            this.lblTestOrgType.Size = new System.Drawing.Size(62, 13);
            this.lblTestOrgType.TabIndex = 33;
            this.lblTestOrgType.Text = "Name Type";
            // 
            // resultTestOrgID
            // 
            this.resultTestOrgID.Location = new System.Drawing.Point(58, 120);
            this.resultTestOrgID.Name = "resultTestOrgID";
            this.resultTestOrgID.Size = new System.Drawing.Size(99, 20);
            this.resultTestOrgID.TabIndex = 9;
            // 
            // resultTestOrgName
            // 
            this.resultTestOrgName.Location = new System.Drawing.Point(58, 16);
            this.resultTestOrgName.Name = "resultTestOrgName";
            this.resultTestOrgName.Size = new System.Drawing.Size(288, 20);
            this.resultTestOrgName.TabIndex = 0;
            // 
            // lblEntity
            // 
            this.lblEntity.AutoSize = true;
            this.lblEntity.Location = new System.Drawing.Point(5, 123);
            this.lblEntity.Name = "lblEntity";
            this.lblEntity.Size = new System.Drawing.Size(47, 13);
            this.lblEntity.TabIndex = 30;
            this.lblEntity.Text = "Identifier";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(496, 97);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(74, 13);
            this.label18.TabIndex = 28;
            this.label18.Text = "County/Parish";
            // 
            // resultTestOrgParish
            // 
            this.resultTestOrgParish.Location = new System.Drawing.Point(572, 94);
            this.resultTestOrgParish.Name = "resultTestOrgParish";
            this.resultTestOrgParish.Size = new System.Drawing.Size(71, 20);
            this.resultTestOrgParish.TabIndex = 8;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(353, 97);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(43, 13);
            this.label17.TabIndex = 26;
            this.label17.Text = "Country";
            // 
            // resultTestOrgCountry
            // 
            this.resultTestOrgCountry.Location = new System.Drawing.Point(408, 94);
            this.resultTestOrgCountry.Name = "resultTestOrgCountry";
            this.resultTestOrgCountry.Size = new System.Drawing.Size(78, 20);
            this.resultTestOrgCountry.TabIndex = 7;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(244, 97);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(22, 13);
            this.label16.TabIndex = 24;
            this.label16.Text = "Zip";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(163, 97);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(32, 13);
            this.label15.TabIndex = 22;
            this.label15.Text = "State";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(5, 97);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(24, 13);
            this.label14.TabIndex = 20;
            this.label14.Text = "City";
            // 
            // orderOrgDesignation
            // 
            this.orderOrgDesignation.Location = new System.Drawing.Point(58, 68);
            this.orderOrgDesignation.Name = "orderOrgDesignation";
            this.orderOrgDesignation.Size = new System.Drawing.Size(288, 20);
            this.orderOrgDesignation.TabIndex = 4;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(5, 71);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(33, 13);
            this.label13.TabIndex = 17;
            this.label13.Text = "Other";
            // 
            // resultTestOrgStreet
            // 
            this.resultTestOrgStreet.Location = new System.Drawing.Point(58, 42);
            this.resultTestOrgStreet.Name = "resultTestOrgStreet";
            this.resultTestOrgStreet.Size = new System.Drawing.Size(288, 20);
            this.resultTestOrgStreet.TabIndex = 2;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(5, 45);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(45, 13);
            this.label12.TabIndex = 15;
            this.label12.Text = "Address";
            // 
            // lblLabName
            // 
            this.lblLabName.AutoSize = true;
            this.lblLabName.Location = new System.Drawing.Point(5, 19);
            this.lblLabName.Name = "lblLabName";
            this.lblLabName.Size = new System.Drawing.Size(35, 13);
            this.lblLabName.TabIndex = 13;
            this.lblLabName.Text = "Name";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.containedFileValueTB);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.containedFileStatusLbl);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.containedFileOpenBtn);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.responsibleObserverValueTB);
            this.groupBox2.Controls.Add(this.label36);
            this.groupBox2.Controls.Add(this.responsibleObserverStatusLbl);
            this.groupBox2.Controls.Add(this.label38);
            this.groupBox2.Controls.Add(this.responsibleObserverSetBtn);
            this.groupBox2.Controls.Add(this.label39);
            this.groupBox2.Controls.Add(this.producersReferenceValueTB);
            this.groupBox2.Controls.Add(this.label32);
            this.groupBox2.Controls.Add(this.producersReferenceStatusLbl);
            this.groupBox2.Controls.Add(this.label34);
            this.groupBox2.Controls.Add(this.producersReferenceSetBtn);
            this.groupBox2.Controls.Add(this.label35);
            this.groupBox2.Controls.Add(this.lastNormalValuesDTP);
            this.groupBox2.Controls.Add(this.label31);
            this.groupBox2.Controls.Add(this.natureOfAbnormalTestValueTB);
            this.groupBox2.Controls.Add(this.label27);
            this.groupBox2.Controls.Add(this.natureOfAbnormalTestStatusLbl);
            this.groupBox2.Controls.Add(this.label28);
            this.groupBox2.Controls.Add(this.natureOfAbnormalTestSetBtn);
            this.groupBox2.Controls.Add(this.label29);
            this.groupBox2.Controls.Add(this.abnormalFlagsListCtrl);
            this.groupBox2.Controls.Add(this.label21);
            this.groupBox2.Controls.Add(this.label30);
            this.groupBox2.Controls.Add(this.resultUnits);
            this.groupBox2.Controls.Add(this.resultObsId);
            this.groupBox2.Controls.Add(this.resultTestObsTime);
            this.groupBox2.Controls.Add(this.resultTestAnalysisTime);
            this.groupBox2.Controls.Add(this.lblTestAnalysis);
            this.groupBox2.Controls.Add(this.resultTestSubID);
            this.groupBox2.Controls.Add(this.referenceRangeTB);
            this.groupBox2.Controls.Add(this.resultTestValue);
            this.groupBox2.Controls.Add(this.resultTestStatus);
            this.groupBox2.Controls.Add(this.lblTestSubID);
            this.groupBox2.Controls.Add(this.lblTestObsTime);
            this.groupBox2.Controls.Add(this.lblTestStatus);
            this.groupBox2.Controls.Add(this.lblTestObs);
            this.groupBox2.Controls.Add(this.lblTestUnit);
            this.groupBox2.Controls.Add(this.lblTestText);
            this.groupBox2.Controls.Add(this.lblTestID);
            this.groupBox2.Controls.Add(this.lblTestValue);
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(651, 643);
            this.groupBox2.TabIndex = 40;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Result";
            // 
            // containedFileValueTB
            // 
            this.containedFileValueTB.BackColor = System.Drawing.Color.Gainsboro;
            this.containedFileValueTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.containedFileValueTB.Location = new System.Drawing.Point(130, 200);
            this.containedFileValueTB.Name = "containedFileValueTB";
            this.containedFileValueTB.ReadOnly = true;
            this.containedFileValueTB.Size = new System.Drawing.Size(265, 22);
            this.containedFileValueTB.TabIndex = 262;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.ForeColor = System.Drawing.Color.Navy;
            this.label20.Location = new System.Drawing.Point(47, 203);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(77, 16);
            this.label20.TabIndex = 261;
            this.label20.Text = "File Name:";
            // 
            // containedFileStatusLbl
            // 
            this.containedFileStatusLbl.AutoSize = true;
            this.containedFileStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.containedFileStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.containedFileStatusLbl.Location = new System.Drawing.Point(230, 174);
            this.containedFileStatusLbl.Name = "containedFileStatusLbl";
            this.containedFileStatusLbl.Size = new System.Drawing.Size(54, 16);
            this.containedFileStatusLbl.TabIndex = 260;
            this.containedFileStatusLbl.Text = "Not Set";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.Navy;
            this.label11.Location = new System.Drawing.Point(180, 174);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(51, 16);
            this.label11.TabIndex = 259;
            this.label11.Text = "Status:";
            // 
            // containedFileOpenBtn
            // 
            this.containedFileOpenBtn.BackColor = System.Drawing.Color.Navy;
            this.containedFileOpenBtn.Enabled = false;
            this.containedFileOpenBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.containedFileOpenBtn.ForeColor = System.Drawing.Color.White;
            this.containedFileOpenBtn.Location = new System.Drawing.Point(110, 169);
            this.containedFileOpenBtn.Name = "containedFileOpenBtn";
            this.containedFileOpenBtn.Size = new System.Drawing.Size(64, 26);
            this.containedFileOpenBtn.TabIndex = 258;
            this.containedFileOpenBtn.Text = "Open";
            this.containedFileOpenBtn.UseVisualStyleBackColor = false;
            this.containedFileOpenBtn.Click += new System.EventHandler(this.containedFileOpenBtn_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Navy;
            this.label8.Location = new System.Drawing.Point(6, 174);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(105, 16);
            this.label8.TabIndex = 257;
            this.label8.Text = "Contained File:";
            // 
            // responsibleObserverValueTB
            // 
            this.responsibleObserverValueTB.BackColor = System.Drawing.Color.Gainsboro;
            this.responsibleObserverValueTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.responsibleObserverValueTB.Location = new System.Drawing.Point(101, 609);
            this.responsibleObserverValueTB.Name = "responsibleObserverValueTB";
            this.responsibleObserverValueTB.ReadOnly = true;
            this.responsibleObserverValueTB.Size = new System.Drawing.Size(265, 22);
            this.responsibleObserverValueTB.TabIndex = 256;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label36.ForeColor = System.Drawing.Color.Navy;
            this.label36.Location = new System.Drawing.Point(47, 612);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(48, 16);
            this.label36.TabIndex = 255;
            this.label36.Text = "Value:";
            // 
            // responsibleObserverStatusLbl
            // 
            this.responsibleObserverStatusLbl.AutoSize = true;
            this.responsibleObserverStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.responsibleObserverStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.responsibleObserverStatusLbl.Location = new System.Drawing.Point(277, 588);
            this.responsibleObserverStatusLbl.Name = "responsibleObserverStatusLbl";
            this.responsibleObserverStatusLbl.Size = new System.Drawing.Size(64, 16);
            this.responsibleObserverStatusLbl.TabIndex = 254;
            this.responsibleObserverStatusLbl.Text = "NOT SET";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label38.ForeColor = System.Drawing.Color.Navy;
            this.label38.Location = new System.Drawing.Point(225, 587);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(51, 16);
            this.label38.TabIndex = 253;
            this.label38.Text = "Status:";
            // 
            // responsibleObserverSetBtn
            // 
            this.responsibleObserverSetBtn.BackColor = System.Drawing.Color.Navy;
            this.responsibleObserverSetBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.responsibleObserverSetBtn.ForeColor = System.Drawing.Color.White;
            this.responsibleObserverSetBtn.Location = new System.Drawing.Point(158, 583);
            this.responsibleObserverSetBtn.Name = "responsibleObserverSetBtn";
            this.responsibleObserverSetBtn.Size = new System.Drawing.Size(56, 23);
            this.responsibleObserverSetBtn.TabIndex = 252;
            this.responsibleObserverSetBtn.Text = "Set";
            this.responsibleObserverSetBtn.UseVisualStyleBackColor = false;
            this.responsibleObserverSetBtn.Click += new System.EventHandler(this.responsibleObserverSetBtn_Click);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.ForeColor = System.Drawing.Color.Navy;
            this.label39.Location = new System.Drawing.Point(9, 585);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(150, 16);
            this.label39.TabIndex = 251;
            this.label39.Text = "Responsible Observer:";
            // 
            // producersReferenceValueTB
            // 
            this.producersReferenceValueTB.BackColor = System.Drawing.Color.Gainsboro;
            this.producersReferenceValueTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.producersReferenceValueTB.Location = new System.Drawing.Point(101, 546);
            this.producersReferenceValueTB.Name = "producersReferenceValueTB";
            this.producersReferenceValueTB.ReadOnly = true;
            this.producersReferenceValueTB.Size = new System.Drawing.Size(265, 22);
            this.producersReferenceValueTB.TabIndex = 250;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label32.ForeColor = System.Drawing.Color.Navy;
            this.label32.Location = new System.Drawing.Point(47, 549);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(48, 16);
            this.label32.TabIndex = 249;
            this.label32.Text = "Value:";
            // 
            // producersReferenceStatusLbl
            // 
            this.producersReferenceStatusLbl.AutoSize = true;
            this.producersReferenceStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.producersReferenceStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.producersReferenceStatusLbl.Location = new System.Drawing.Point(277, 525);
            this.producersReferenceStatusLbl.Name = "producersReferenceStatusLbl";
            this.producersReferenceStatusLbl.Size = new System.Drawing.Size(64, 16);
            this.producersReferenceStatusLbl.TabIndex = 248;
            this.producersReferenceStatusLbl.Text = "NOT SET";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label34.ForeColor = System.Drawing.Color.Navy;
            this.label34.Location = new System.Drawing.Point(225, 524);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(51, 16);
            this.label34.TabIndex = 247;
            this.label34.Text = "Status:";
            // 
            // producersReferenceSetBtn
            // 
            this.producersReferenceSetBtn.BackColor = System.Drawing.Color.Navy;
            this.producersReferenceSetBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.producersReferenceSetBtn.ForeColor = System.Drawing.Color.White;
            this.producersReferenceSetBtn.Location = new System.Drawing.Point(158, 520);
            this.producersReferenceSetBtn.Name = "producersReferenceSetBtn";
            this.producersReferenceSetBtn.Size = new System.Drawing.Size(56, 23);
            this.producersReferenceSetBtn.TabIndex = 246;
            this.producersReferenceSetBtn.Text = "Set";
            this.producersReferenceSetBtn.UseVisualStyleBackColor = false;
            this.producersReferenceSetBtn.Click += new System.EventHandler(this.producersReferenceSetBtn_Click);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label35.ForeColor = System.Drawing.Color.Navy;
            this.label35.Location = new System.Drawing.Point(9, 522);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(148, 16);
            this.label35.TabIndex = 245;
            this.label35.Text = "Producer\'s Reference:";
            // 
            // lastNormalValuesDTP
            // 
            this.lastNormalValuesDTP.Checked = false;
            this.lastNormalValuesDTP.CustomFormat = "MM/dd/yyyy h:mm:ss tt";
            this.lastNormalValuesDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.lastNormalValuesDTP.Location = new System.Drawing.Point(194, 484);
            this.lastNormalValuesDTP.Name = "lastNormalValuesDTP";
            this.lastNormalValuesDTP.ShowCheckBox = true;
            this.lastNormalValuesDTP.ShowUpDown = true;
            this.lastNormalValuesDTP.Size = new System.Drawing.Size(176, 20);
            this.lastNormalValuesDTP.TabIndex = 244;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.ForeColor = System.Drawing.Color.Navy;
            this.label31.Location = new System.Drawing.Point(9, 484);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(183, 16);
            this.label31.TabIndex = 243;
            this.label31.Text = "Date of Last Normal Values:";
            // 
            // natureOfAbnormalTestValueTB
            // 
            this.natureOfAbnormalTestValueTB.BackColor = System.Drawing.Color.Gainsboro;
            this.natureOfAbnormalTestValueTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.natureOfAbnormalTestValueTB.Location = new System.Drawing.Point(101, 448);
            this.natureOfAbnormalTestValueTB.Name = "natureOfAbnormalTestValueTB";
            this.natureOfAbnormalTestValueTB.ReadOnly = true;
            this.natureOfAbnormalTestValueTB.Size = new System.Drawing.Size(265, 22);
            this.natureOfAbnormalTestValueTB.TabIndex = 242;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.ForeColor = System.Drawing.Color.Navy;
            this.label27.Location = new System.Drawing.Point(47, 451);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(48, 16);
            this.label27.TabIndex = 241;
            this.label27.Text = "Value:";
            // 
            // natureOfAbnormalTestStatusLbl
            // 
            this.natureOfAbnormalTestStatusLbl.AutoSize = true;
            this.natureOfAbnormalTestStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.natureOfAbnormalTestStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.natureOfAbnormalTestStatusLbl.Location = new System.Drawing.Point(293, 424);
            this.natureOfAbnormalTestStatusLbl.Name = "natureOfAbnormalTestStatusLbl";
            this.natureOfAbnormalTestStatusLbl.Size = new System.Drawing.Size(64, 16);
            this.natureOfAbnormalTestStatusLbl.TabIndex = 240;
            this.natureOfAbnormalTestStatusLbl.Text = "NOT SET";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.ForeColor = System.Drawing.Color.Navy;
            this.label28.Location = new System.Drawing.Point(243, 424);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(51, 16);
            this.label28.TabIndex = 239;
            this.label28.Text = "Status:";
            // 
            // natureOfAbnormalTestSetBtn
            // 
            this.natureOfAbnormalTestSetBtn.BackColor = System.Drawing.Color.Navy;
            this.natureOfAbnormalTestSetBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.natureOfAbnormalTestSetBtn.ForeColor = System.Drawing.Color.White;
            this.natureOfAbnormalTestSetBtn.Location = new System.Drawing.Point(180, 421);
            this.natureOfAbnormalTestSetBtn.Name = "natureOfAbnormalTestSetBtn";
            this.natureOfAbnormalTestSetBtn.Size = new System.Drawing.Size(56, 23);
            this.natureOfAbnormalTestSetBtn.TabIndex = 238;
            this.natureOfAbnormalTestSetBtn.Text = "Set";
            this.natureOfAbnormalTestSetBtn.UseVisualStyleBackColor = false;
            this.natureOfAbnormalTestSetBtn.Click += new System.EventHandler(this.natureOfAbnormalTestSetBtn_Click);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.ForeColor = System.Drawing.Color.Navy;
            this.label29.Location = new System.Drawing.Point(9, 424);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(165, 16);
            this.label29.TabIndex = 237;
            this.label29.Text = "Nature of Abnormal Test:";
            // 
            // abnormalFlagsListCtrl
            // 
            this.abnormalFlagsListCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;

            this.abnormalFlagsListCtrl.Location = new System.Drawing.Point(6, 284);
            this.abnormalFlagsListCtrl.Name = "abnormalFlagsListCtrl";

            this.abnormalFlagsListCtrl.Size = new System.Drawing.Size(357, 128);
            this.abnormalFlagsListCtrl.TabIndex = 236;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = System.Drawing.Color.Navy;
            this.label21.Location = new System.Drawing.Point(9, 265);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(112, 16);
            this.label21.TabIndex = 235;
            this.label21.Text = "Abnormal Flags:";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.ForeColor = System.Drawing.Color.Navy;
            this.label30.Location = new System.Drawing.Point(6, 236);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(122, 16);
            this.label30.TabIndex = 221;
            this.label30.Text = "Reference Range:";
            // 
            // resultUnits
            // 
            this.resultUnits.Location = new System.Drawing.Point(76, 114);
            this.resultUnits.MaximumSize = new System.Drawing.Size(374, 21);
            this.resultUnits.MinimumSize = new System.Drawing.Size(374, 21);
            this.resultUnits.Name = "resultUnits";
            this.resultUnits.Size = new System.Drawing.Size(374, 21);
            this.resultUnits.TabIndex = 5;
            // 
            // resultObsId
            // 
            this.resultObsId.Location = new System.Drawing.Point(76, 87);
            this.resultObsId.MaximumSize = new System.Drawing.Size(374, 21);
            this.resultObsId.MinimumSize = new System.Drawing.Size(374, 21);
            this.resultObsId.Name = "resultObsId";
            this.resultObsId.SearchEnabled = true;
            this.resultObsId.Size = new System.Drawing.Size(374, 21);
            this.resultObsId.TabIndex = 3;
            // 
            // resultTestObsTime
            // 
            this.resultTestObsTime.Checked = false;
            this.resultTestObsTime.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.resultTestObsTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.resultTestObsTime.Location = new System.Drawing.Point(296, 44);
            this.resultTestObsTime.Name = "resultTestObsTime";
            this.resultTestObsTime.ShowCheckBox = true;
            this.resultTestObsTime.ShowUpDown = true;
            this.resultTestObsTime.Size = new System.Drawing.Size(161, 20);
            this.resultTestObsTime.TabIndex = 1;
            // 
            // resultTestAnalysisTime
            // 
            this.resultTestAnalysisTime.Checked = false;
            this.resultTestAnalysisTime.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.resultTestAnalysisTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.resultTestAnalysisTime.Location = new System.Drawing.Point(473, 44);
            this.resultTestAnalysisTime.Name = "resultTestAnalysisTime";
            this.resultTestAnalysisTime.ShowCheckBox = true;
            this.resultTestAnalysisTime.ShowUpDown = true;
            this.resultTestAnalysisTime.Size = new System.Drawing.Size(161, 20);
            this.resultTestAnalysisTime.TabIndex = 2;
            // 
            // lblTestAnalysis
            // 
            this.lblTestAnalysis.AutoSize = true;
            this.lblTestAnalysis.Location = new System.Drawing.Point(470, 27);
            this.lblTestAnalysis.Name = "lblTestAnalysis";
            this.lblTestAnalysis.Size = new System.Drawing.Size(71, 13);
            this.lblTestAnalysis.TabIndex = 64;
            this.lblTestAnalysis.Text = "Analysis Time";
            // 
            // resultTestSubID
            // 
            this.resultTestSubID.Location = new System.Drawing.Point(499, 87);
            this.resultTestSubID.Name = "resultTestSubID";
            this.resultTestSubID.Size = new System.Drawing.Size(146, 20);
            this.resultTestSubID.TabIndex = 4;
            // 
            // referenceRangeTB
            // 
            this.referenceRangeTB.Location = new System.Drawing.Point(130, 235);
            this.referenceRangeTB.Name = "referenceRangeTB";
            this.referenceRangeTB.Size = new System.Drawing.Size(211, 20);
            this.referenceRangeTB.TabIndex = 7;
            // 
            // resultTestValue
            // 
            this.resultTestValue.Location = new System.Drawing.Point(76, 141);
            this.resultTestValue.Name = "resultTestValue";
            this.resultTestValue.Size = new System.Drawing.Size(162, 20);
            this.resultTestValue.TabIndex = 6;
            // 
            // resultTestStatus
            // 
            this.resultTestStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultTestStatus.DropDownWidth = 400;
            this.resultTestStatus.FormattingEnabled = true;
            this.resultTestStatus.Location = new System.Drawing.Point(9, 43);
            this.resultTestStatus.Name = "resultTestStatus";
            this.resultTestStatus.Size = new System.Drawing.Size(271, 21);
            this.resultTestStatus.Sorted = true;
            this.resultTestStatus.TabIndex = 0;
            // 
            // lblTestSubID
            // 
            this.lblTestSubID.AutoSize = true;
            this.lblTestSubID.Location = new System.Drawing.Point(456, 90);
            this.lblTestSubID.Name = "lblTestSubID";
            this.lblTestSubID.Size = new System.Drawing.Size(40, 13);
            this.lblTestSubID.TabIndex = 53;
            this.lblTestSubID.Text = "Sub ID";
            // 
            // lblTestObsTime
            // 
            this.lblTestObsTime.AutoSize = true;
            this.lblTestObsTime.Location = new System.Drawing.Point(293, 27);
            this.lblTestObsTime.Name = "lblTestObsTime";
            this.lblTestObsTime.Size = new System.Drawing.Size(90, 13);
            this.lblTestObsTime.TabIndex = 51;
            this.lblTestObsTime.Text = "Observation Time";
            // 
            // lblTestStatus
            // 
            this.lblTestStatus.AutoSize = true;
            this.lblTestStatus.Location = new System.Drawing.Point(6, 27);
            this.lblTestStatus.Name = "lblTestStatus";
            this.lblTestStatus.Size = new System.Drawing.Size(37, 13);
            this.lblTestStatus.TabIndex = 50;
            this.lblTestStatus.Text = "Status";
            // 
            // lblTestObs
            // 
            this.lblTestObs.AutoSize = true;
            this.lblTestObs.Location = new System.Drawing.Point(6, 91);
            this.lblTestObs.Name = "lblTestObs";
            this.lblTestObs.Size = new System.Drawing.Size(64, 13);
            this.lblTestObs.TabIndex = 48;
            this.lblTestObs.Text = "Observation";
            // 
            // lblTestUnit
            // 
            this.lblTestUnit.AutoSize = true;
            this.lblTestUnit.Location = new System.Drawing.Point(6, 117);
            this.lblTestUnit.Name = "lblTestUnit";
            this.lblTestUnit.Size = new System.Drawing.Size(31, 13);
            this.lblTestUnit.TabIndex = 42;
            this.lblTestUnit.Text = "Units";
            // 
            // lblTestText
            // 
            this.lblTestText.AutoSize = true;
            this.lblTestText.Location = new System.Drawing.Point(181, 71);
            this.lblTestText.Name = "lblTestText";
            this.lblTestText.Size = new System.Drawing.Size(28, 13);
            this.lblTestText.TabIndex = 41;
            this.lblTestText.Text = "Text";
            // 
            // lblTestID
            // 
            this.lblTestID.AutoSize = true;
            this.lblTestID.Location = new System.Drawing.Point(76, 71);
            this.lblTestID.Name = "lblTestID";
            this.lblTestID.Size = new System.Drawing.Size(32, 13);
            this.lblTestID.TabIndex = 39;
            this.lblTestID.Text = "Code";
            // 
            // lblTestValue
            // 
            this.lblTestValue.AutoSize = true;
            this.lblTestValue.Location = new System.Drawing.Point(6, 144);
            this.lblTestValue.Name = "lblTestValue";
            this.lblTestValue.Size = new System.Drawing.Size(34, 13);
            this.lblTestValue.TabIndex = 38;
            this.lblTestValue.Text = "Value";
            // 
            // patientName
            // 
            this.patientName.Location = new System.Drawing.Point(367, 3);
            this.patientName.Name = "patientName";
            this.patientName.ReadOnly = true;
            this.patientName.Size = new System.Drawing.Size(170, 20);
            this.patientName.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(290, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 13);
            this.label5.TabIndex = 43;
            this.label5.Text = "Patient Name";
            // 
            // patientId
            // 
            this.patientId.Location = new System.Drawing.Point(574, 3);
            this.patientId.Name = "patientId";
            this.patientId.ReadOnly = true;
            this.patientId.Size = new System.Drawing.Size(79, 20);
            this.patientId.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(545, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(18, 13);
            this.label6.TabIndex = 41;
            this.label6.Text = "ID";
            // 
            // serviceId
            // 
            this.serviceId.Location = new System.Drawing.Point(40, 3);
            this.serviceId.Name = "serviceId";
            this.serviceId.ReadOnly = true;
            this.serviceId.Size = new System.Drawing.Size(244, 20);
            this.serviceId.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(28, 13);
            this.label7.TabIndex = 45;
            this.label7.Text = "Test";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 831);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(38, 13);
            this.label19.TabIndex = 166;
            this.label19.Text = "Notes:";
            // 
            // notesListCtrl
            // 
            this.notesListCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.notesListCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;

            this.notesListCtrl.Location = new System.Drawing.Point(4, 847);
            this.notesListCtrl.MinimumSize = new System.Drawing.Size(553, 127);
            this.notesListCtrl.Name = "notesListCtrl";

            this.notesListCtrl.Size = new System.Drawing.Size(651, 127);
            this.notesListCtrl.TabIndex = 165;
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.AutoScroll = true;
            this.panel.Controls.Add(this.groupBox2);
            this.panel.Controls.Add(this.label19);
            this.panel.Controls.Add(this.groupBox1);
            this.panel.Controls.Add(this.notesListCtrl);
            this.panel.Location = new System.Drawing.Point(0, 29);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(677, 502);
            this.panel.TabIndex = 167;
            // 
            // LabResultTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(676, 565);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.serviceId);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.patientName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.patientId);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnTestCancel);
            this.Controls.Add(this.btnAddTest);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(692, 604);
            this.Name = "LabResultTest";
            this.Text = "Lab Results";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button btnAddTest;
        private Button btnTestCancel;
        private GroupBox groupBox1;
        private Label lblEntity;
        private Label label18;
        private TextBox resultTestOrgParish;
        private Label label17;
        private TextBox resultTestOrgCountry;
        private Label label16;
        private Label label15;
        private Label label14;
        private TextBox orderOrgDesignation;
        private Label label13;
        private TextBox resultTestOrgStreet;
        private Label label12;
        private Label lblLabName;
        private TextBox resultTestOrgID;
        private TextBox resultTestOrgName;
        private TextBox resultTestOrgZip;
        private TextBox resultTestOrgState;
        private TextBox resultTestOrgCity;
        private ComboBox resultTestOrgNameType;
        private Label lblTestOrgType;
        private GroupBox groupBox2;
        private DateTimePicker resultTestObsTime;
        private DateTimePicker resultTestAnalysisTime;
        private Label lblTestAnalysis;
        private TextBox resultTestSubID;
        private TextBox referenceRangeTB;
        private TextBox resultTestValue;
        private ComboBox resultTestStatus;
        private Label lblTestSubID;
        private Label lblTestObsTime;
        private Label lblTestStatus;
        private Label lblTestObs;
        private Label lblTestUnit;
        private Label lblTestText;
        private Label lblTestID;
        private Label lblTestValue;
        private ComboBox resultTestOrgAddressType;
        private Label label10;
        private HL7CodeView resultObsId;
        private HL7CodeView resultUnits;
        private TextBox resultTestOrgUIDType;
        private Label label4;
        private TextBox resultTestOrgUID;
        private Label label3;
        private TextBox resultTestOrgNameID;
        private Label label2;
        private Label label1;
        private ComboBox resultTestOrgIDTypeCode;
        private TextBox patientName;
        private Label label5;
        private TextBox patientId;
        private Label label6;
        private TextBox serviceId;
        private Label label7;
        private Label label19;
        private UserListCtrl notesListCtrl;
        private NORMETOPanel panel;
        private Label label30;
        private NORMETOTextBox responsibleObserverValueTB;
        private Label label36;
        private Label responsibleObserverStatusLbl;
        private Label label38;
        private Button responsibleObserverSetBtn;
        private Label label39;
        private NORMETOTextBox producersReferenceValueTB;
        private Label label32;
        private Label producersReferenceStatusLbl;
        private Label label34;
        private Button producersReferenceSetBtn;
        private Label label35;
        private DateTimePicker lastNormalValuesDTP;
        private Label label31;
        private NORMETOTextBox natureOfAbnormalTestValueTB;
        private Label label27;
        private Label natureOfAbnormalTestStatusLbl;
        private Label label28;
        private Button natureOfAbnormalTestSetBtn;
        private Label label29;
        private UserListCtrl abnormalFlagsListCtrl;
        private Label label21;
        private NORMETOTextBox containedFileValueTB;
        private Label label20;
        private Label containedFileStatusLbl;
        private Label label11;
        private Button containedFileOpenBtn;
        private Label label8;
    }
}
