/*
 * Shows whether a FileData holds an attached file and lets the user open it. load sets the status
 * label, the file name box and whether Open is enabled. Open is enabled only when the data bytes
 * and a file name are both present. Clicking Open first writes audit entries when audit logging is
 * on, then hands the name and bytes to File.executeFile. Through I_AuditLog_Control,
 * correctControlsPostProc re-enables sub-controls and then calls load again.
 */
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using System.Collections.Generic;

namespace Callaren
{
    public partial class FileUserCtrl : UserControl, I_AuditLog_Control
    {
        //Data
        private FileData fileData;

        //Constructors
        public FileUserCtrl()
        {
            InitializeComponent();
        }
        public FileUserCtrl(FileData fileData, bool shouldLoad)
            : this()
        {
            this.fileData = fileData;
            // With shouldLoad false the controls keep their designer state ("Not Set", Open
            // disabled) until load is called.
            if (shouldLoad) load();
        }

        //Methods
        public void load()
        {
            // Every part is checked because the click handler later uses fileData.file and
            // fileData.data; a FileData with a name but no bytes still counts as "Not Set".
            if (fileData != null && NORMETOArray.NotNullOrEmpty(fileData.data) && fileData.file != null && !string.IsNullOrEmpty(fileData.file.filename))
            {
                containedFileOpenBtn.Enabled = true;
                containedFileStatusLbl.Text = "Set";
                containedFileStatusLbl.ForeColor = System.Drawing.Color.Green;
                containedFileValueTB.Text = fileData.file.filename;
            }
            else
            {
                containedFileOpenBtn.Enabled = false;
                containedFileStatusLbl.Text = "Not Set";
                containedFileStatusLbl.ForeColor = System.Drawing.Color.Red;
                containedFileValueTB.Text = "None";
            }
        }

        //Events
        private void containedFileOpenBtn_Click(object sender, System.EventArgs e)
        {
            // Runs only when Open is enabled, which load allows only after confirming fileData,
            // its file and its data.
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction t = new AuditLog_RecordAction(
                         fileData.file.acctid        //long          _accountId              
                        , null                        //List<int>     _selectedAcctIdList 
                        , false                       //bool          _isSelectedAcctIdList_acctIdType 
                        , fileData.fid                //long          _fileId                 
                        , null                        //DateTime?     _fileDate               
                        , File.getDataTable((File.splitTableType)(fileData.file.misc)) //string        _dataTable              
                        , 0                           //long          _rowId                  
                        , null                        //string        _rowDate                
                        , File.getFileDataDataType((File.splitTableType)(fileData.file.misc)) //string        _dataType               
                        , NORMETOAdmin.DataViewType.None  //dataViewType  _dataViewType          
                        , NORMETOAdmin.DataActionType.Copy//dataActionType _actionType            
                        , false                       //bool          _addActionTextDefault   
                        , null                        //object        _actionItem             
                        , null                        //object        _dataForm               
                        , null                        //object        _extraData              
                        );
                AuditLog_RecordAction.AddWrapper atw = new AuditLog_RecordAction.AddWrapper(t);

                // The same wrapper gets two entries: a Copy ("Copying ... for viewing") and then a
                // View ("Opening").
                AuditLog_RecordAction.convertAndAdd2(atw, NORMETOAdmin.DataActionType.Copy, "Copying", "for viewing");
                AuditLog_RecordAction.convertAndAdd2(atw, NORMETOAdmin.DataActionType.View, "Opening");
            }

            // The file is opened whether or not audit logging is enabled.
            File.executeFile(fileData.file.filename, fileData.data, null);
        }

        public void correctControlsPreProc() { }
        public void correctControlsPostProc()
        {
            // This enables all sub-controls, including the Open button. Calling load afterwards
            // sets Open back to disabled when there is no file.
            normeto.libs.NORMETOControl.enable(true, AuditLog_Base.disableTypeList, normeto.libs.NORMETOControl.getAllSubControls(this));
            load();
        }
    }
}
