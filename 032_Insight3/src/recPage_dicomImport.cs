/*
 * Lists the top-level files of an import folder in a modal dialog, together with patient first and
 * last name, birth date, notes and account id for each file. In Dicom mode these details come from
 * DICOM headers. In ZeissFORUM mode they can also come from XML files, whose details are then
 * copied onto the file each XML references. FileInfoContainer holds one file's details, and its
 * lowercased name parts feed the shared comparers used for sorting and lookups. The constructor
 * builds the form, calls reload and then blocks in ShowDialog; import and delete act on checked
 * rows through each row's Tag and then call reload to reread the folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using DicomImageViewer;
using Callaren;
using System.Xml;

namespace Insight3
{
    /// <summary>
    /// One file found during reload: its FileInfo, the patient details read for it, and in
    /// ZeissFORUM mode the parsed XML entry in obj.
    /// </summary>
    public class FileInfoContainer
    {
        public string firstName;
        public string lastName;
        public string dob;
        public string notes;
        /// <summary>
        /// Null and values below 1 both display as "NA" through AcctidStr.
        /// </summary>
        public int? acctid;
        public object obj;

        /// <summary>
        /// The getter gives "NA" for null or values below 1, so 0 and -3 both show "NA" and 42
        /// shows "42"; the reload pre-check compares against this string.
        /// </summary>
        public string AcctidStr
        {
            get
            {
                if (!acctid.HasValue)
                    return "NA";
                else
                    if (acctid.Value < 1)
                        return "NA";
                    else
                        return acctid.Value.ToString();
            }
            set
            {
                // An empty or null string clears the id rather than storing 0.
                if (String.IsNullOrEmpty(value))
                {
                    acctid = null;
                }
                else
                {
                    // Convert.ToInt32 throws FormatException on non-numeric text such as "A12";
                    // "0" or "-5" parse but are stored as null by the next check.
                    int? tempInt = Convert.ToInt32(value);
                    if (tempInt < 1)
                    {
                        acctid = null;
                    }
                    else
                        acctid = tempInt;
                }
            }
        }

        string fileName;
        /// <summary>
        /// The getter shows "NA" for an empty name, but the comparers read the raw fileName field,
        /// so an unnamed container sorts first rather than as "NA".
        /// </summary>
        public string FileName
        {
            get
            {
                if (String.IsNullOrEmpty(fileName))
                    return "NA";
                else
                    return fileName;
            }
            set { fileName = value; }
        }
        public string fileNameNoExtension;
        public string fileExtension;
        FileInfo fileInfo;
        public FileInfo FileInfo
        {
            get { return fileInfo; }
            // Setting FileInfo also fills the lowercased name and extension fields, so set it
            // before using CompareFileNameNoExtension or CompareFileExtension.
            set
            {
                fileInfo = value;
                if (fileInfo != null)
                {
                    // Replace removes every occurrence of the extension text, not just the
                    // trailing one, so "Scan.dcm.dcm" gives "scan".
                    fileNameNoExtension = fileInfo.Name.Replace(fileInfo.Extension, string.Empty).ToLower();
                    fileExtension = fileInfo.Extension.ToLower();
                }
            }
        }

        public FileInfoContainer () { }

        /// <summary>
        /// Comparer instances are created lazily on first request and then shared by every caller
        /// in the process.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<FileInfoContainer> FileNameComparer = null;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<FileInfoContainer> FileNameNoExtensionComparer = null;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<FileInfoContainer> FileExtensionComparer = null;

        /// <summary>
        /// Returns the cached CompareFileName instance, creating it on the first call.
        /// </summary>
        public static IComparer<FileInfoContainer> CompareFileName()
        {
            if (FileNameComparer == null)
                FileNameComparer = new ComparerClasses.CompareFileName();
            return FileNameComparer;
        }
        public static IComparer<FileInfoContainer> CompareFileNameNoExtension()
        {
            if (FileNameNoExtensionComparer == null)
                FileNameNoExtensionComparer = new ComparerClasses.CompareFileNameNoExtension();
            return FileNameNoExtensionComparer;
        }
        public static IComparer<FileInfoContainer> CompareFileExtension()
        {
            if (FileExtensionComparer == null)
                FileExtensionComparer = new ComparerClasses.CompareFileExtension();
            return FileExtensionComparer;
        }

        public class ComparerClasses
        {
            public ComparerClasses() { }
            /// <summary>
            /// All three comparers order empty or null keys before non-empty ones and treat two
            /// empty keys as equal. Non-empty keys use culture-sensitive string.CompareTo.
            /// </summary>
            public class CompareFileName : IComparer<FileInfoContainer>
            {
                public int Compare(FileInfoContainer ficA,FileInfoContainer ficB)
                {
                    if (String.IsNullOrEmpty(ficA.fileName))
                    {
                        if (String.IsNullOrEmpty(ficB.fileName))
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(ficB.fileName))
                            return 1;
                        else
                            return ficA.fileName.CompareTo(ficB.fileName);
                    }
                }
            }
            public class CompareFileNameNoExtension : IComparer<FileInfoContainer>
            {
                public int Compare(FileInfoContainer ficA, FileInfoContainer ficB)
                {
                    if (String.IsNullOrEmpty(ficA.fileNameNoExtension))
                    {
                        if (String.IsNullOrEmpty(ficB.fileNameNoExtension))
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(ficB.fileNameNoExtension))
                            return 1;
                        else
                            return ficA.fileNameNoExtension.CompareTo(ficB.fileNameNoExtension);
                    }
                }
            }
            public class CompareFileExtension : IComparer<FileInfoContainer>
            {
                public int Compare(FileInfoContainer ficA, FileInfoContainer ficB)
                {
                    if (String.IsNullOrEmpty(ficA.fileExtension))
                    {
                        if (String.IsNullOrEmpty(ficB.fileExtension))
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(ficB.fileExtension))
                            return 1;
                        else
                            return ficA.fileExtension.CompareTo(ficB.fileExtension);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Dialog that lists the importable files in importFolder and imports or deletes the checked
    /// ones.
    /// </summary>
    public class recPage_DicomImport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Dicom accepts only .dcm and .dicom files; ZeissFORUM also accepts .xml, .jpg and .pdf.
        /// </summary>
        public enum Mode { Dicom, ZeissFORUM };
        normeto.libs.NORMETOAdmin admin;
        string importFolder;
        /// <summary>
        /// Rows whose account id text equals this number start out checked.
        /// </summary>
        int cacctid;
        /// <summary>
        /// Rebuilt on every reload; each container here is also the Tag of one list row.
        /// </summary>
        List<FileInfoContainer> fileInfoContList;
        public recPage_DicomImport(normeto.libs.NORMETOAdmin _admin, string folder,int currentPat)
            : this(_admin, folder, currentPat, Mode.Dicom)
        {
        }
        Mode mode = Mode.Dicom;
        /// <summary>
        /// Order matters: InitializeComponent must create the controls before they are recoloured,
        /// relabelled or filled, and reload must fill the list before ShowDialog. The constructor
        /// does not return until the dialog closes.
        /// </summary>
        public recPage_DicomImport(normeto.libs.NORMETOAdmin _admin, string folder, int currentPat,Mode mode)
        {
            admin = _admin;
            cacctid = currentPat;
            importFolder = folder;
            this.mode = mode;
            InitializeComponent();
            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
            // The double-click detail view only handles DICOM files, so its hint is hidden in
            // other modes.
            doubleClickNoteLbl.Visible = Mode.Dicom.Equals(this.mode);
            if (!Mode.Dicom.Equals(this.mode))
            {
                btnImport.Text = "Import Files";
                btnDelete.Text = "Delete Files";
            }
            reload();
            ShowDialog();
        }

        /// <summary>
        /// Clears the container list and list view, scans the folder, keeps files by extension and
        /// mode, reads patient details, links XML details in ZeissFORUM mode, then adds one list
        /// row per kept file.
        /// </summary>
        void reload()
        {
            if (fileInfoContList == null)
                fileInfoContList = new List<FileInfoContainer>();
            if (fileInfoContList.Count > 0)
                fileInfoContList.Clear();
            fileLV.Items.Clear();
            // Only files directly in the folder are read, not subfolders.
            string[] files = Directory.GetFiles(importFolder);
            for (int i = 0; i < files.Length; i++)
            {
                FileInfoContainer fiCont = new FileInfoContainer();
                FileInfo fi = new FileInfo(files[i]);
                fiCont.FileInfo = fi;
                // The name is lowercased so the suffix checks below match regardless of case, e.g.
                // "SCAN.DCM" ends with ".dcm".
                fiCont.FileName = fi.Name.ToLower();
                if (fiCont.FileName.EndsWith(".dcm") || fiCont.FileName.EndsWith(".dicom"))
                {

                    try
                    {
                        DicomImageViewer.DicomDecoder dd = new DicomDecoder();
                        dd.DicomFileName = files[i];
                        // Each header line is read as a prefix followed by a value after its first
                        // colon. Lines that are null, have no colon or start with one are skipped.
                        List<string> dicomInfo = dd.dicomInfo;
                        foreach (string s in dicomInfo)
                        {
                            if (s == null)
                                continue;
                            int index = s.IndexOf(':');
                            if (index <= 0)
                                continue;
                            string temp = s.Substring(index + 1);
                            // The value under this prefix is split on '^': the first part becomes
                            // lastName and the second firstName, so "DOE^JANE" gives last "DOE"
                            // and first "JANE".
                            if (s.StartsWith("00100010"))
                            {
                                string[] tempArray = temp.Split(new char[] { '^' });
                                if (tempArray.Length > 0) fiCont.lastName = tempArray[0];
                                if (tempArray.Length > 1)
                                    fiCont.firstName = tempArray[1];
                            }
                            else if (s.StartsWith("00100030"))
                                fiCont.dob = temp;
                            else if (s.StartsWith("00100020"))
                                fiCont.AcctidStr = temp;
                            else if (s.StartsWith("00080070"))
                                fiCont.notes = temp;

                        }
                    }
                    catch (SystemException e)
                    {
                        // After the message, the file is still added with whatever fields were
                        // read before the failure, including when the account id text was not
                        // numeric.
                        MessageBox.Show("Not a valid Image - " + e.Message, "This image is not a valid format.");
                    }

                }
                else if (fiCont.FileName.EndsWith(".xml"))
                {
                    // XML files are dropped entirely in Dicom mode.
                    if (Mode.Dicom.Equals(mode))
                        continue;
                    if (Mode.ZeissFORUM.Equals(mode))
                    {
                        string xmlText = null;
                        EMR_XML_Storage xmlObj = null;
                        try
                        {
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.Load(Path.Combine(fiCont.FileInfo.DirectoryName, fiCont.FileInfo.Name));
                            xmlText = xmlDoc.InnerXml;
                            // Every ":EMR_XML" occurrence is removed from the markup before it is
                            // deserialized into EMR_XML_Storage.
                            xmlText = xmlText.Replace(":EMR_XML", string.Empty);
                            xmlObj = normeto.libs.NORMETOAdmin.Deserialize<EMR_XML_Storage>(xmlText);
                        }
                        catch (Exception) { continue; }
                        if (xmlObj == null) continue;
                        // Only the first item is used, and it must have both a patient_id and a
                        // file_reference or the XML file is skipped.
                        if (!CNIArray.NotNullOrEmpty(xmlObj.Items)) continue;
                        if (xmlObj.Items[0] == null) continue;
                        EMR_XMLReport_storage_entry entryList = xmlObj.Items[0];
                        if (string.IsNullOrEmpty(entryList.patient_id) ||
                            string.IsNullOrEmpty(entryList.file_reference)) continue;
                        int? acctid = null;
                        // The account id is looked up from the entry's patient_id and returned
                        // through the ref argument.
                        normeto.libs.ZeissForum.getAcctid(entryList.patient_id, ref acctid);
                        // The parsed entry is kept in obj so the linking pass after the scan can
                        // find the file it references.
                        fiCont.obj = entryList;
                        fiCont.acctid = acctid.Value;
                        fiCont.dob = entryList.patients_birth_date;
                        if (CNIArray.NotNullOrEmpty(entryList.patients_name))
                        {
                            if (entryList.patients_name[0] != null)
                            {
                                EMR_XMLReport_storage_entryPatients_name pName = entryList.patients_name[0];
                                fiCont.firstName = pName.given_name;
                                fiCont.lastName = pName.family_name;
                            }
                        }

                    }
                }
                else if (fiCont.FileName.EndsWith(".jpg"))
                {
                    if (Mode.Dicom.Equals(mode))
                        continue;
                }
                else if (fiCont.FileName.EndsWith(".pdf"))
                {
                    if (Mode.Dicom.Equals(mode))
                        continue;
                }
                else
                {
                    continue;
                }
                fileInfoContList.Add(fiCont);
            }
            if (ValneVo.NotNullOrEmpty(fileInfoContList))
            {
                if (Mode.ZeissFORUM.Equals(mode))
                {

                    // Probe container with only its extension set, used to find every ".xml" row
                    // through the extension comparer.
                    FileInfoContainer fiCont = new FileInfoContainer();
                    fiCont.fileExtension = ".xml";
                    // The list is sorted with the same comparer that the search after it uses.
                    ValneVo.Sort(ref fileInfoContList, FileInfoContainer.CompareFileExtension());
                    List<FileInfoContainer> fiContList = ValneVo.SearchList_GetAllMatching(fiCont, fileInfoContList, FileInfoContainer.CompareFileExtension());
                    if (ValneVo.NotNullOrEmpty(fiContList))
                    {
                        // Re-sorted by full file name for the name lookups below; in ZeissFORUM
                        // mode this is also the order the rows are displayed in.
                        ValneVo.Sort(ref fileInfoContList, FileInfoContainer.CompareFileName());
                        foreach (FileInfoContainer fiCont2 in fiContList)
                        {
                            if (fiCont2.obj == null)
                                continue;
                            if (!(fiCont2.obj is EMR_XMLReport_storage_entry))
                                continue;
                            EMR_XMLReport_storage_entry entryList = (EMR_XMLReport_storage_entry)fiCont2.obj;
                            if (String.IsNullOrEmpty(entryList.file_reference))
                                continue;
                            // The referenced path is cut to its lowercased file name so it matches
                            // the lowercased FileName values, e.g. "D:\\exp\\IMG01.JPG" gives
                            // "img01.jpg".
                            string tempFilename = Path.GetFileName(entryList.file_reference).ToLower();
                            string tempFile = Path.GetFileNameWithoutExtension(entryList.file_reference).ToLower();
                            FileInfoContainer fiSearchCont = new FileInfoContainer();
                            fiSearchCont.FileName = tempFilename;
                            // A reference to a file that is not in the folder is ignored.
                            FileInfoContainer fiExistingCont = ValneVo.SearchList_GetFirstMatching(fiSearchCont, fileInfoContList, FileInfoContainer.CompareFileName());
                            if (fiExistingCont == null)
                                continue;
                            // The referenced file takes over the XML's account id, names and birth
                            // date. The XML row itself also stays in the list.
                            fiExistingCont.acctid = fiCont2.acctid;
                            fiExistingCont.firstName = fiCont2.firstName;
                            fiExistingCont.lastName = fiCont2.lastName;
                            fiExistingCont.dob = fiCont2.dob;
                            fiExistingCont.notes = fiCont2.notes;
                        }
                    }
                }
                // Row cells follow the column order set in InitializeComponent: date, name, first,
                // last, DOB, notes, account id.
                foreach (FileInfoContainer fiCont in fileInfoContList)
                {
                    ListViewItem item = new ListViewItem(new string[] {
                            NORMETOAdmin.displayDate(fiCont.FileInfo.LastWriteTime,"MM/dd/yyyy hh:mm tt"),
                            fiCont.FileInfo.Name,
                            fiCont.firstName,
                            fiCont.lastName,
                            fiCont.dob,
                            fiCont.notes,
                            fiCont.AcctidStr
                        });
                    // The handlers read the container back from Tag rather than from the cell
                    // text.
                    item.Tag = fiCont;
                    fileLV.Items.Add(item);
                    // With cacctid 7, a row showing "7" is checked. A cacctid of 0 or below never
                    // matches, because AcctidStr is either "NA" or a positive number.
                    if (fiCont.AcctidStr == cacctid.ToString())
                        item.Checked = true;
                }
            }
        }

        /// <summary>
        /// Deletes the checked files after a Yes, No or Cancel prompt; only Yes deletes.
        /// </summary>
        void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (fileLV.CheckedItems.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No files selected");
                return;
            }
            if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete " + fileLV.CheckedItems.Count.ToString() + " items?", "Confirm?", System.Windows.Forms.MessageBoxButtons.YesNoCancel) == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    // The first failing delete ends the loop, so later checked files remain. The
                    // message is shown and the list is still reloaded.
                    for (int i = 0; i < fileLV.CheckedItems.Count; i++)
                    {
                        if (fileLV.CheckedItems[i].Tag == null)
                            continue;
                        if (!(fileLV.CheckedItems[i].Tag is FileInfoContainer))
                            continue;
                        FileInfoContainer tempStruct = (FileInfoContainer)fileLV.CheckedItems[i].Tag;
                        File.Delete(Path.Combine(tempStruct.FileInfo.DirectoryName, tempStruct.FileInfo.Name));
                    }
                }
                catch (Exception exp)
                {
                    System.Windows.Forms.MessageBox.Show("Unable to delete " + exp.Message);
                }
                reload();
            }
        }

        /// <summary>
        /// For a DICOM row, decodes the file again and shows every header line, with NUL characters
        /// turned into spaces and trimmed, in a viewCom window. Other file types and decode errors
        /// do nothing.
        /// </summary>
        void listView1_DoubleClick(object sender, System.EventArgs e)
        {
            if (fileLV.SelectedItems[0].Tag == null)
                return;
            if (!(fileLV.SelectedItems[0].Tag is FileInfoContainer))
                return;
            FileInfoContainer tempStruct = (FileInfoContainer)fileLV.SelectedItems[0].Tag;
            string fname = tempStruct.FileName;
            if (fname.EndsWith(".dcm") || fname.EndsWith(".dicom"))
            {

                try
                {
                    DicomImageViewer.DicomDecoder dd = new DicomDecoder();
                    dd.DicomFileName = Path.Combine(tempStruct.FileInfo.DirectoryName, tempStruct.FileInfo.Name);
                    List<string> dicomInfo = dd.dicomInfo;
                    StringBuilder sb = new StringBuilder();
                    foreach (string s in dicomInfo)
                    {
                        sb.Append(s.Replace('\0', ' ').Trim()).AppendLine();
                    }
                    new viewCom(admin, "Additional Dicom Info", sb.ToString(), "OK");
                }
                catch (Exception)
                {
                }

            }
        }

        /// <summary>
        /// For each checked row, hands the file to recPage_pic or add_file_pu under the row's
        /// account id, then reloads the folder.
        /// </summary>
        void btnImport_Click(object sender, System.EventArgs e)
        {
            if (fileLV.CheckedItems.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No files selected");
                return;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < fileLV.CheckedItems.Count; i++)
            {
                if (fileLV.CheckedItems[i].Tag == null)
                    continue;
                if (!(fileLV.CheckedItems[i].Tag is FileInfoContainer))
                    continue;
                FileInfoContainer tempStruct = (FileInfoContainer)fileLV.CheckedItems[i].Tag;
                // Rows with no extension recorded are skipped.
                if (String.IsNullOrEmpty(tempStruct.fileExtension))
                    continue;
                // DICOM and JPEG files go to recPage_pic with only the lowercased file name. PDF
                // and XML files go to add_file_pu with the full path.
                if (tempStruct.fileExtension.Equals(".dcm") || tempStruct.fileExtension.Equals(".dicom") || tempStruct.fileExtension.Equals(".jpg"))
                    new recPage_pic(admin, tempStruct.acctid.Value, tempStruct.FileName);
                else
                {
                    new add_file_pu(admin, tempStruct.acctid.Value, Path.Combine(tempStruct.FileInfo.DirectoryName, tempStruct.FileInfo.Name), null);
                }
            }
            reload();
        }

        /// <summary>
        /// Rebuilds the list from the folder on any event routed to it.
        /// </summary>
        void patientFiles_target(object sender, EventArgs e)
        {
            reload();
        }
        /// <summary>
        /// Column-header clicks are passed unchanged to Utilities.columnClick.
        /// </summary>
        void fileLV_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            Utilities.columnClick(sender, e);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created resources and is disposed only on an explicit
            // Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A checkbox list view: checks choose files for import and delete, and selection drives
        /// the double-click detail view.
        /// </summary>
        private System.Windows.Forms.ListView fileLV;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Label doubleClickNoteLbl;
        /// <summary>
        /// Designer setup: wires the list's DoubleClick and ColumnClick events and the two button
        /// handlers. It also sets btnImport as AcceptButton, so pressing Enter runs an import.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_DicomImport));
            this.fileLV = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.doubleClickNoteLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // fileLV
            // 
            this.fileLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileLV.CheckBoxes = true;
            this.fileLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.fileLV.FullRowSelect = true;
            this.fileLV.Location = new System.Drawing.Point(12, 12);
            this.fileLV.Name = "fileLV";
            this.fileLV.Size = new System.Drawing.Size(683, 247);
            this.fileLV.TabIndex = 0;
            this.fileLV.UseCompatibleStateImageBehavior = false;
            this.fileLV.View = System.Windows.Forms.View.Details;
            this.fileLV.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.fileLV.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.fileLV_ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 127;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "File Name";
            this.columnHeader2.Width = 114;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "First";
            this.columnHeader3.Width = 94;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Last";
            this.columnHeader4.Width = 88;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "DOB";
            this.columnHeader5.Width = 76;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Notes";
            this.columnHeader6.Width = 101;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Acct ID";
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.BackColor = System.Drawing.Color.Navy;
            this.btnImport.ForeColor = System.Drawing.Color.White;
            this.btnImport.Location = new System.Drawing.Point(548, 265);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(104, 23);
            this.btnImport.TabIndex = 1;
            this.btnImport.Text = "Import Images";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Location = new System.Drawing.Point(430, 265);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(96, 23);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete Images";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // doubleClickNoteLbl
            // 
            this.doubleClickNoteLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.doubleClickNoteLbl.AutoSize = true;
            this.doubleClickNoteLbl.Location = new System.Drawing.Point(12, 265);
            this.doubleClickNoteLbl.Name = "doubleClickNoteLbl";
            this.doubleClickNoteLbl.Size = new System.Drawing.Size(279, 13);
            this.doubleClickNoteLbl.TabIndex = 3;
            this.doubleClickNoteLbl.Text = "Double Click Row For Additional Dicom Image Information";
            // 
            // recPage_DicomImport
            // 
            this.AcceptButton = this.btnImport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(708, 300);
            this.Controls.Add(this.doubleClickNoteLbl);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.fileLV);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "recPage_DicomImport";
            this.Text = "Dicom Import";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
