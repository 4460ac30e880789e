/*
 * Shows a modal dialog listing the files in one folder, lets the user check rows, and then imports
 * or deletes the checked files. reload scans the folder and turns each accepted file into a
 * FileInfoContainer. Patient details come from DICOM headers or, in ZeissFORUM mode, from XML
 * reports, whose details are then copied onto the files they reference. It then fills the list
 * view with one row per container, and each row's Tag points back at that container. The import,
 * delete and double-click handlers read those Tags, and import and delete call reload afterwards
 * so the rows match the folder again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    public partial class recPage_DicomImport : Form
    {
        /// <summary>
        /// Handed on to the import and info dialogs opened from this form.
        /// </summary>
        NORMETOAdmin admin;
        /// <summary>
        /// Folder that reload lists with Directory.GetFiles on every call.
        /// </summary>
        string importFolder;
        /// <summary>
        /// Account of the current patient; rows whose account text equals it start checked.
        /// </summary>
        int cacctid;

        /// <summary>
        /// Rebuilt on every reload; the list view rows hold references to these containers through
        /// their Tags.
        /// </summary>
        List<FileInfoContainer> fileInfoContList = null;

        /// <summary>
        /// Opens in Dicom mode, so only .dcm and .dicom files are listed.
        /// </summary>
        public recPage_DicomImport(NORMETOAdmin _admin, string folder, int currentPat) : this(_admin, folder, currentPat, Mode.Dicom) { }

        /// <summary>
        /// Dicom lists only .dcm and .dicom files; ZeissFORUM also lists .xml reports, .jpg and
        /// .pdf files.
        /// </summary>
        public enum Mode
        {
            Dicom,
            ZeissFORUM
        }
        Mode mode = Mode.Dicom;

        /// <summary>
        /// InitializeComponent must run before the label, buttons and list are touched, and reload
        /// fills the list before ShowDialog. Since ShowDialog is called here, the constructor does
        /// not return until the user closes the dialog.
        /// </summary>
        public recPage_DicomImport(NORMETOAdmin _admin, string folder, int currentPat, Mode mode)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.admin = _admin;
            this.cacctid = currentPat;
            this.importFolder = folder;
            this.mode = mode;
            InitializeComponent();
            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
            // Only DICOM rows give extra detail on double-click, so the hint is shown only in
            // Dicom mode.
            doubleClickNoteLbl.Visible = mode.Equals(Mode.Dicom); // Hide when importing Zeiss Forum files.  Just an extra embellishment.
            if (!this.mode.Equals(Mode.Dicom))
            {
                btnImport.Text = "Import Files";
                btnDelete.Text = "Delete Files";
            }
            reload();
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "this.ShowDialog();"));
            this.ShowDialog();
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer components only on an explicit dispose, then lets the base form
            // release its handle; the log entries bracket the call.
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Empties both the container list and the rows first, so repeated calls never show
        /// duplicates. Files whose extension is not accepted for the current mode are skipped with
        /// continue. Everything that reaches the Add at the end of the loop becomes one row.
        /// </summary>
        void reload()
        {
            if (fileInfoContList == null) fileInfoContList = new List<FileInfoContainer>();
            if (fileInfoContList.Count > 0) fileInfoContList.Clear();
            fileLV.Items.Clear();
            string[] files = System.IO.Directory.GetFiles(importFolder);
            for (int i = 0; i < files.Length; i++)
            {
                FileInfoContainer fic = new FileInfoContainer();
                System.IO.FileInfo fi = new System.IO.FileInfo(files[i]);
                fic.FileInfo = fi;
                // Lowercasing the name makes the extension checks below case-insensitive; the
                // FileInfo setter just above has also filled fileExtension and
                // fileNameNoExtension.
                fic.FileName = fi.Name.ToLower();

                // DICOM files are accepted in both modes, and one that fails to decode is still
                // added, with empty patient fields.
                if (fic.FileName.EndsWith(".dcm") || fic.FileName.EndsWith(".dicom"))
                {
                    try
                    {
                        DicomImageViewer.DicomDecoder d = new DicomImageViewer.DicomDecoder();
                        d.DicomFileName = files[i];
                        List<String> l = d.dicomInfo;
                        foreach (String sstr in l)
                        {
                            if (null == sstr) continue;
                            // Each header line is matched by its tag prefix, and the text after
                            // the first colon is the value; a line whose colon is missing or first
                            // is ignored.
                            int colonIndex = sstr.IndexOf(':');
                            if (colonIndex > 0)
                            {
                                string val = sstr.Substring(colonIndex + 1);
                                if (sstr.StartsWith("00100010"))
                                {
                                    // The name value is split on '^': for DOE^JOHN, lastName is
                                    // DOE and firstName is JOHN, and a value without '^' sets only
                                    // lastName.
                                    string[] sarr = val.Split('^');
                                    if (sarr.Length > 0) fic.lastName = sarr[0];
                                    if (sarr.Length > 1) fic.firstName = sarr[1];
                                }
                                else if (sstr.StartsWith("00100030")) fic.dob = val;
                                else if (sstr.StartsWith("00100020")) fic.AcctidStr = val;
                                else if (sstr.StartsWith("00080070")) fic.notes = val;
                            }
                        }
                    }
                    catch (SystemException Mes)
                    {
                        // A non-numeric patient ID makes the AcctidStr setter throw a
                        // FormatException, which is a SystemException and so also lands here.
                        System.Windows.Forms.MessageBox.Show("Not a valid Image - " + Mes.Message, "This image is not a valid format.");
                    }
                }
                else
                {
                    if (fic.FileName.EndsWith(".xml"))
                    {
                        // In Dicom mode XML reports are not listed at all.
                        if (mode.Equals(Mode.Dicom)) continue;
                        if (mode.Equals(Mode.ZeissFORUM))
                        {
                            string str = null;
                            EMR_XML_Storage forumXMLStorage = null;
                            try
                            {
                                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                                // With no resolver, loading does not fetch external resources that
                                // the document refers to.
                                xmldoc.XmlResolver = null;
                                xmldoc.Load(System.IO.Path.Combine(fic.FileInfo.DirectoryName, fic.FileInfo.Name));
                                str = xmldoc.InnerXml;
                                // Every occurrence of the text :EMR_XML is removed from the markup
                                // before it is handed to the deserializer.
                                str = str.Replace(":EMR_XML", string.Empty);
                                forumXMLStorage = NORMETOAdmin.Deserialize<EMR_XML_Storage>(str, true);
                            }
                            catch (Exception)
                            {
                                // An XML file that cannot be read or deserialized is left out of
                                // the list without a message.
                                continue;
                            }
                            if (null == forumXMLStorage) continue;
                            // Only the first report entry is used, and it must carry both a
                            // patient id and a file reference, or the XML file is left out.
                            if (!NORMETOArray.NotNullOrEmpty(forumXMLStorage.Items)) continue;
                            if (null == forumXMLStorage.Items[0]) continue;
                            // The next matching acctid line finds the match using the existing acct id.  
                            EMR_XMLReport_storage_entry entry = forumXMLStorage.Items[0];
                            if (string.IsNullOrEmpty(entry.patient_id) || string.IsNullOrEmpty(entry.file_reference)) continue;
                            int? acctid = null;
                            // The account is filled through the out parameter from the report's
                            // patient id.
                            ZeissForum.getAcctid(entry.patient_id, out acctid);
                            fic.obj = entry;
                            fic.acctid = acctid.Value;
                            fic.dob = entry.patients_birth_date;
                            if (NORMETOArray.NotNullOrEmpty(entry.patients_name))
                            {
                                if (null != entry.patients_name[0])
                                {
                                    EMR_XMLReport_storage_entryPatients_name patient_name = entry.patients_name[0];
                                    fic.firstName = patient_name.given_name;
                                    fic.lastName = patient_name.family_name;
                                }
                            }
                        }
                    }
                    else if (fic.FileName.EndsWith(".jpg"))
                    {
                        if (mode.Equals(Mode.Dicom)) continue;
                    }
                    else if (fic.FileName.EndsWith(".pdf"))
                    {
                        if (mode.Equals(Mode.Dicom)) continue;
                    }
                    else continue;
                }
                // Reached for DICOM files in either mode and, in ZeissFORUM mode, for parsed XML
                // reports, .jpg and .pdf files.
                fileInfoContList.Add(fic);
            }

            if (ValneVo.NotNullOrEmpty(fileInfoContList))
            {
                if (mode.Equals(Mode.ZeissFORUM))
                {
                    // collect all ZeissForum XML files
                    FileInfoContainer fic_xml_test = new FileInfoContainer();
                    fic_xml_test.fileExtension = ".xml";
                    // The list is sorted with the extension comparer before the same comparer
                    // picks out every container whose extension equals .xml.
                    ValneVo.Sort(ref fileInfoContList, FileInfoContainer.CompareFileExtension());
                    List <FileInfoContainer> foundXMLFileInfoContainers = ValneVo.SearchList_GetAllMatching(fic_xml_test, fileInfoContList, FileInfoContainer.CompareFileExtension());
                    if(ValneVo.NotNullOrEmpty(foundXMLFileInfoContainers))
                    {
                        // update all other related files (by the image file_reference name in the xml report) with the acctid, dob, first and last name in the XML report.
                        ValneVo.Sort(ref fileInfoContList, FileInfoContainer.CompareFileName());
                        foreach(FileInfoContainer fic_xml in foundXMLFileInfoContainers)
                        {
                            if (null == fic_xml.obj) continue;
                            if (!(fic_xml.obj is EMR_XMLReport_storage_entry)) continue;
                            EMR_XMLReport_storage_entry entry = (EMR_XMLReport_storage_entry) fic_xml.obj;
                            if (string.IsNullOrEmpty(entry.file_reference)) continue;
                            // Only the file name part of the reference is matched, lowercased like
                            // FileName. For example, a reference ending in IMG001.JPG finds the
                            // container whose FileName is img001.jpg.
                            string fileReferenceName = System.IO.Path.GetFileName(entry.file_reference).ToLower();
                            string fileReferenceNameNoExtension = System.IO.Path.GetFileNameWithoutExtension(entry.file_reference).ToLower();
                            FileInfoContainer fic_file_to_update_test = new FileInfoContainer();
                            fic_file_to_update_test.FileName = fileReferenceName;
                            FileInfoContainer fic_file_to_update = ValneVo.SearchList_GetFirstMatching(fic_file_to_update_test, fileInfoContList, FileInfoContainer.CompareFileName());
                            // A reference to a file that is not in the folder is skipped.
                            if (null == fic_file_to_update) continue;
                            // found the referenced file
                            fic_file_to_update.acctid = fic_xml.acctid;
                            fic_file_to_update.firstName = fic_xml.firstName;
                            fic_file_to_update.lastName=fic_xml.lastName;
                            fic_file_to_update.dob = fic_xml.dob;
                            fic_file_to_update.notes = fic_xml.notes;
                        }
                    }
                }

                foreach (FileInfoContainer f in fileInfoContList)
                {
                    // Values follow the column order set in the designer: date, file name, first,
                    // last, DOB, notes and account. The date is the file's last write time.
                    ListViewItem item1 = new ListViewItem( new string[] { NORMETOAdmin.displayDate(f.FileInfo.LastWriteTime, "MM/dd/yyyy hh:mm tt"), f.FileInfo.Name, f.firstName, f.lastName, f.dob, f.notes, f.AcctidStr });
                    item1.Tag = f;
                    fileLV.Items.Add(item1);
                    // AcctidStr is NA for missing or non-positive accounts, so with a current
                    // account of 0 no row starts checked.
                    if (f.AcctidStr == cacctid.ToString()) item1.Checked = true;
                }
            }
        }


        /// <summary>
        /// Asks for confirmation, and only a Yes answer goes ahead. Deleting files does not change
        /// the checked rows, so the index loop is unaffected.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (fileLV.CheckedItems.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No files selected");
                return;
            }
            if (DialogResult.Yes != System.Windows.Forms.MessageBox.Show("Are you sure you want to delete " + fileLV.CheckedItems.Count.ToString() + " items?", "Confirm?", System.Windows.Forms.MessageBoxButtons.YesNoCancel))
                return;
            // The first delete that throws ends the loop, so later checked files are left in
            // place; reload still runs afterwards.
            try
            {
                for (int i = 0; i < fileLV.CheckedItems.Count; i++)
                {
                    if (null == fileLV.CheckedItems[i].Tag) continue;
                    if (!(fileLV.CheckedItems[i].Tag is FileInfoContainer)) continue;
                    FileInfoContainer f = (FileInfoContainer)fileLV.CheckedItems[i].Tag;
                    // Uses the full path when a FileInfo is set, otherwise the bare FileName.
                    System.IO.File.Delete(null != f.FileInfo ? f.FileInfo.FullName : f.FileName);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Unable to delete " + ex.Message);
            }
            reload();
        }

        /// <summary>
        /// Shows the full DICOM header of the first selected row in a separate dialog; rows of
        /// other file types do nothing.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            if (null == fileLV.SelectedItems[0].Tag) return;
            if (!(fileLV.SelectedItems[0].Tag is FileInfoContainer)) return;
            FileInfoContainer f = (FileInfoContainer)fileLV.SelectedItems[0].Tag;
            string file1 = f.FileName;
            if (file1.EndsWith(".dcm") || file1.EndsWith(".dicom"))
            {
                try
                {
                    DicomImageViewer.DicomDecoder d = new DicomImageViewer.DicomDecoder();
                    d.DicomFileName = null != f.FileInfo ? f.FileInfo.FullName : file1;
                    List<String> l = d.dicomInfo;
                    StringBuilder sb = new StringBuilder();
                    foreach (String sstr in l)
                    {
                        // Null characters in the decoder's lines are turned into spaces and
                        // trimmed before each line is added.
                        sb.Append(sstr.Replace('\0', ' ').Trim()).AppendLine();
                    }
                    new Callaren.viewCom(admin, "Additional Dicom Info", sb.ToString(), "OK");
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Routes each checked file by its lowercased extension. Rows without an extension are
        /// skipped, and a missing account is passed as 0. The list is reloaded at the end.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            if (fileLV.CheckedItems.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No files selected");
                return;
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < fileLV.CheckedItems.Count; i++)
            {
                if (null == fileLV.CheckedItems[i].Tag) continue;
                if (!(fileLV.CheckedItems[i].Tag is FileInfoContainer)) continue;
                FileInfoContainer f = (FileInfoContainer)fileLV.CheckedItems[i].Tag;
                if (string.IsNullOrEmpty(f.fileExtension)) continue;
                if (f.fileExtension.Equals(".dcm") ||
                    f.fileExtension.Equals(".dicom") ||
                    f.fileExtension.Equals(".jpg"))
                {
                    // DICOM and JPEG files go here with only the lowercased file name, not its
                    // folder.
                    new recPage_pic(admin, f.acctid.HasValue?f.acctid.Value:0, f.FileName); // no event target needed
                    continue;
                }
                // All other listed types, XML and PDF in ZeissFORUM mode, go to this dialog with
                // the full path.
                new Callaren.add_file_pu(admin, f.acctid.HasValue ? f.acctid.Value : 0, System.IO.Path.Combine(f.FileInfo.DirectoryName,f.FileInfo.Name), null); // no event target needed
            }
            reload();
        }
        /// <summary>
        /// Has the EventHandler signature so that it can be subscribed to events; it only rebuilds
        /// the list.
        /// </summary>
        void patientFiles_target(object sender, EventArgs e)
        {
            reload();
        }

        private void fileLV_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Hands the clicked column to the shared column-click helper.
            Utilities.columnClick(sender, e);
        }
    }

    /// <summary>
    /// Holds one listed file and the patient details found for it. The FileInfo setter fills the
    /// name-part fields, and the static comparers order containers by those fields.
    /// </summary>
    public class FileInfoContainer
    {
        public string firstName = null;
        public string lastName = null;
        public string dob = null;
        public string notes = null;
        public int? acctid = null;
        /// <summary>
        /// Maps accounts below 1 to NA on read and to null on write. For example, setting 0 stores
        /// null, setting 42 stores 42, and setting non-numeric text throws from Convert.ToInt32.
        /// </summary>
        public string AcctidStr
        {
            get
            {
                if (null == acctid || !acctid.HasValue) return "NA";
                if (acctid.Value < 1) return "NA";
                return acctid.Value.ToString();
            }
            set 
            {
                if (string.IsNullOrEmpty(value))
                {
                    acctid = null;
                    return;
                }
                int i=Convert.ToInt32(value);
                if(i<1)
                {
                    acctid=null;
                    return;
                }
                acctid = i;
            }
        }
        private string fileName=null;
        /// <summary>
        /// The getter returns NA for a null or empty name, but the comparers read the private
        /// field, so empty names sort before all others.
        /// </summary>
        public string FileName
        {
            get
            {
                if (string.IsNullOrEmpty(fileName)) return "NA";
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }
        public string fileNameNoExtension = null;
        public string fileExtension = null;
        private System.IO.FileInfo fileInfo = null;
        public System.IO.FileInfo FileInfo
        {
            get
            {
                return fileInfo;
            }
            set
            {
                fileInfo = value;
                if(null!=fileInfo)
                {
                    // Both fields are lowercased: for scan.JPG, fileNameNoExtension is scan and
                    // fileExtension is .jpg.
                    fileNameNoExtension = fileInfo.Name.Replace(fileInfo.Extension, string.Empty).ToLower();
                    fileExtension = fileInfo.Extension.ToLower();
                }
            }
        }
        /// <summary>
        /// In ZeissFORUM mode holds the XML report entry, which reload later reads back to update
        /// the referenced file.
        /// </summary>
        public object obj = null;

        public FileInfoContainer() { }
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<FileInfoContainer> FileNameComparer;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<FileInfoContainer> FileNameNoExtensionComparer;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<FileInfoContainer> FileExtensionComparer;
        /* Comparer Classes */
        public static IComparer<FileInfoContainer> CompareFileName()
        {
            // Created on first request and then shared by all callers.
            if (null == FileNameComparer) FileNameComparer = new ComparerClasses.CompareFileName();
            return FileNameComparer;
        }
        public static IComparer<FileInfoContainer> CompareFileNameNoExtension()
        {
            if (null == FileNameNoExtensionComparer) FileNameNoExtensionComparer = new ComparerClasses.CompareFileNameNoExtension();
            return FileNameNoExtensionComparer;
        }
        public static IComparer<FileInfoContainer> CompareFileExtension()
        {
            if (null == FileExtensionComparer) FileExtensionComparer = new ComparerClasses.CompareFileExtension();
            return FileExtensionComparer;
        }

        /* Sorters/Comparers */
        public class ComparerClasses
        {
            public ComparerClasses() { }
            public class CompareFileName : IComparer<FileInfoContainer>
            {
                /// <summary>
                /// Empty or null names sort before non-empty ones, and two empty names compare
                /// equal. Other names use string.CompareTo, which compares by the current culture.
                /// </summary>
                public int Compare(FileInfoContainer ficA, FileInfoContainer ficB)
                {
                    if(string.IsNullOrEmpty(ficA.fileName))
                    {
                        if (string.IsNullOrEmpty(ficB.fileName)) return 0;
                        return -1;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(ficB.fileName)) return 1;
                        return ficA.fileName.CompareTo(ficB.fileName);
                    }
                }
            }
            public class CompareFileNameNoExtension : IComparer<FileInfoContainer>
            {
                /// <summary>
                /// Same ordering rule as the name comparer, applied to the name without its
                /// extension.
                /// </summary>
                public int Compare(FileInfoContainer ficA, FileInfoContainer ficB)
                {
                    if (string.IsNullOrEmpty(ficA.fileNameNoExtension))
                    {
                        if (string.IsNullOrEmpty(ficB.fileNameNoExtension)) return 0;
                        return -1;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(ficB.fileNameNoExtension)) return 1;
                        return ficA.fileNameNoExtension.CompareTo(ficB.fileNameNoExtension);
                    }
                }
            }
            public class CompareFileExtension : IComparer<FileInfoContainer>
            {
                /// <summary>
                /// Same ordering rule, applied to the lowercased extension; reload uses it to
                /// gather the .xml entries.
                /// </summary>
                public int Compare(FileInfoContainer ficA, FileInfoContainer ficB)
                {
                    if (string.IsNullOrEmpty(ficA.fileExtension))
                    {
                        if (string.IsNullOrEmpty(ficB.fileExtension)) return 0;
                        return -1;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(ficB.fileExtension)) return 1;
                        return ficA.fileExtension.CompareTo(ficB.fileExtension);
                    }
                }
            }
        }
    }
}
