using System;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    // Members that the recPage pieces use and that no copy declares.
    public partial class recPage
    {
        /// <summary>The action getPermission asks the employee's rights for.</summary>
        public enum getpermission
        {
            editMedRec,
            editMedRecTemplates,
            changeMedRecInfoDate,
            changeMedRecInfoAcctid,
            deleteMedRecs,
            deleteAddednum
        }

        /// <summary>Which code list of the routing slip addCodesToRslip adds the codes to.</summary>
        public enum RslipAddType
        {
            diag,
            bill
        }

        /// <summary>What a mouse press on a picture does: select a drawn object or draw a new one.</summary>
        public enum EditMode
        {
            Select,
            Draw
        }

        /// <summary>
        /// With readOnly set, which read-only use the page serves (the constructor's readOnlyNum);
        /// 0 is a plain read-only view.
        /// </summary>
        private int readOnlyNum;

        /// <summary>
        /// With readOnly set for the audit-log viewer: the wrapper of this page in the viewer's
        /// control collection; null otherwise.
        /// </summary>
        private NORMETOControl.ControlWrapper ctrlWrap;

        /// <summary>True for the page the main window shows (built with its host form), which owns the shared EHR state.</summary>
        private bool wasSetToMain;

        /// <summary>
        /// The page for the patient acctid, opened on the record of editDate (today when null).
        /// mp is the main window the page is shown in and mh its menus; both are null for a
        /// hidden page. With readOnly set and _mc given, only that record is shown.
        /// </summary>
        public recPage(Form _f, MenuHolder _mh, NORMETOAdmin _admin, int _acctid, DateTime? _editDate, MedComp _mc, bool _readOnly, NORMETOControl.ControlWrapper _ctrlWrap, UISettings _uiSettings, int _readOnlyNum = 0)
            : base(_admin ?? NORMETOAdmin.Admin, _mh)
        {
            mp = _f;
            wasSetToMain = _f != null;
            acctid = _acctid;
            editDate = _editDate;
            mc = _mc;
            readOnly = _readOnly;
            ctrlWrap = _ctrlWrap;
            uiSettings = _uiSettings;
            readOnlyNum = _readOnlyNum;
            pageType = Utilities.mwtype.PtMr;
            savable = !_readOnly;
            InitializeComponent();
            // The auto-save timer that save() pauses and saveAuto restarts; it runs while the
            // page's "Autosave Every Min." item is checked.
            everyMin = new Timer(components);
            everyMin.Interval = 60000;
            everyMin.Tick += new EventHandler(saveAuto);
            init();
            if (menuItem28 != null && menuItem28.Checked) everyMin.Start();
        }
    }
}
