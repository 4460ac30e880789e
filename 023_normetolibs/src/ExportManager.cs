/*
 * Exports selected patients to a password-protected zip and imports such a zip back into the
 * database. Export clears a temp folder and writes one PatientN folder per active patient. Each
 * folder holds a patient.xml text of tagged sections and subfolders of files and images, and the
 * whole folder is then zipped and tested. Import first extracts the zip into a separate temp
 * folder after checking that every entry stays inside it. It then walks the PatientN folders by
 * index, matching or creating a patient and adding each chosen section. Both sides share the "~~|"
 * row and "~~^" item separators, read back by Split and GetRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using normeto.opti.utilities;
using System.ComponentModel;
using System.IO;

using normeto.opti.aims;
using ICSharpCode.SharpZipLib.Zip;
using ElteVel;

namespace normeto.libs
{
    /// <summary>
    /// Static holder for the export and import paths; it keeps no state beyond the two lazily built
    /// folder paths, so concurrent exports or imports would share the same temp folders.
    /// </summary>
    public static class ExportManager
    {
        /// <summary>
        /// Cached full path of the export temp folder, built on first read of ExportBaseFolder.
        /// </summary>
        private static string _exportBaseFolder;
        /// <summary>
        /// Cached full path of the import temp folder, built on first read of ImportBaseFolder.
        /// </summary>
        private static string _importBaseFolder;
        /// <summary>
        /// Leaves an empty folder at path by deleting it recursively when present and creating it
        /// again. Any IO error is logged and swallowed, so callers carry on even when the folder
        /// could not be emptied or created.
        /// </summary>
        public static void clearFolder(string path)
        {
            try
            {
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
                Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                // Errors are only logged; a later write into the folder is where a failure would
                // surface.
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Temp-path subfolder that export builds and zips, created lazily and reused for the rest
        /// of the process.
        /// </summary>
        public static string ExportBaseFolder
        {
            get
            {
                if (_exportBaseFolder == null)
                    _exportBaseFolder = Path.Combine(Path.GetTempPath(), "RALNEDOR_Export");
                return _exportBaseFolder;
            }
        }

        /// <summary>
        /// Temp-path subfolder into which ExtractExportFile unpacks and from which every import
        /// helper reads.
        /// </summary>
        public static string ImportBaseFolder
        {
            get
            {
                if (_importBaseFolder == null)
                    _importBaseFolder = Path.Combine(Path.GetTempPath(), "RALNEDOR_Import");
                return _importBaseFolder;
            }
        }
        /// <summary>
        /// Returns false if any step throws; otherwise returns the IsValidZipFile result on the
        /// written archive. Each bool chooses one section, written for every exported patient. bw
        /// may be null; when present it gets a percent per patient.
        /// </summary>
        public static bool ExportPatientsToFile(List<Patient> patList, string exportFileName,
                            bool medicalComments, bool personalComments, bool corresComments, bool rx, bool medRecs, bool alerts, bool patientFiles, bool photos, bool medImages, bool insCards, bool rslip, bool frameOrders, bool CLOrders, bool appts, BackgroundWorker bw)
        {
            // Collects audit entries from the rx and medRecs sections so they can be recorded
            // together after the patient text is built; later sections also assign to it through
            // out arguments.
            List<AuditLog_RecordAction.AddWrapper> exportLogActionEntryList = null;
            try
            {
                Logger.Write(LoggingLevel.TRACE, "ExportPatientsToFile started");

                Logger.Write(LoggingLevel.MESSAGE, "Clearing Export Temp Folder: " + ExportBaseFolder);
                // Emptied first so folders left by an earlier export do not end up in this zip.
                clearFolder(ExportBaseFolder);

                // Counts only exported patients, so folder names run Patient0, Patient1, ...
                // without gaps even when inactive patients are skipped; import relies on that
                // unbroken sequence.
                int patIndex = 0;
                foreach (Patient p in patList)
                {
                    // Inactive patients get no folder and do not advance patIndex.
                    if (p.active == false)
                    {
                        continue;
                    }

                    if (bw != null)
                    {
                        // Percent comes from the patient's position in the full list over the last
                        // position. Example: position 2 of a 5-item list gives 2 / 4 * 100 = 50.
                        int percentComplete = (int)((float)patList.IndexOf(p) / (float)(patList.Count - 1) * 100);
                        bw.ReportProgress(percentComplete, 0);
                    }

                    AuditLog_RecordAction.AddWrapper exportLogActionEntry = null;
                    // getName also hands back the audit entry that the next line records as a copy
                    // action.
                    Logger.Write(LoggingLevel.MESSAGE, "Patient: " + p.getName(out exportLogActionEntry));

                    AuditLog_RecordAction.convertAndAdd2(exportLogActionEntry, NORMETOAdmin.DataActionType.Copy, "Copying", "to log file");

                    // create folder
                    string patFolderPath = Path.Combine(ExportBaseFolder, ("Patient" + patIndex));
                    // Each exported patient gets its own folder, named from patIndex before it is
                    // increased.
                    clearFolder(patFolderPath);
                    // Incremented only after the folder name is built, so the first exported
                    // patient is Patient0.
                    patIndex++;

                    // save patient demographics
                    StringBuilder sb = new StringBuilder();
                    // Row 0 must start with this tag; import reads the demographics from rows[0]
                    // and removes nothing from it.
                    sb.Append("PAT:1:");
                    // The insurance names from GetInsXML are appended right after the demographic
                    // XML, so SetInsXML can find them in the same row on import.
                    sb.Append(WebPat.getWebXML(p) + GetInsXML(p));
                    // "~~|" ends every section row; import splits patient.xml on it to get one
                    // string per section.
                    sb.Append("~~|");

                    // save comments
                    Comment[] medComs, personalComs, correCom;
                    // One call returns all three comment kinds together; the flags below only
                    // choose which of them are written.
                    NORMETOAdmin.Admin.getMedPerCorComs(p.acctid, out exportLogActionEntry, out medComs, out personalComs, out correCom);
                    AuditLog_RecordAction.convertAndAdd2(exportLogActionEntry, NORMETOAdmin.DataActionType.Copy, "Copying", "to file");
                    if (medicalComments)
                    {
                        // Each list section is written as TAG:count, then one "~~^"-terminated
                        // item per record, then "~~|". Example with two comments:
                        // "MED:2~~^d1~t1~~^d2~t2~~^~~|". Import skips item 0, which is the
                        // TAG:count text.
                        sb.Append("MED:" + medComs.Length.ToString() + "~~^");
                        if (medComs != null && medComs.Length != 0)
                        {
                            for (int i = 0; i < medComs.Length; i++)
                                sb.Append(NORMETOAdmin.storeDate(medComs[i].day) + "~" + medComs[i].text + "~~^");
                        }
                        // Closes the MED row even when no comments were written.
                        sb.Append("~~|");
                    }

                    if (personalComments)
                    {
                        sb.Append("PER:" + personalComs.Length.ToString() + "~~^");
                        if (personalComs != null && personalComs.Length != 0)
                        {
                            for (int i = 0; i < personalComs.Length; i++)
                                sb.Append(NORMETOAdmin.storeDate(personalComs[i].day) + "~" + personalComs[i].text + "~~^");
                        }
                        sb.Append("~~|");
                    }

                    if (corresComments)
                    {
                        sb.Append("COR:" + correCom.Length.ToString() + "~~^");
                        if (correCom != null && correCom.Length != 0)
                        {
                            for (int i = 0; i < correCom.Length; i++)
                                sb.Append(NORMETOAdmin.storeDate(correCom[i].day) + "~" + correCom[i].text + "~~^");
                        }
                        sb.Append("~~|");
                    }

                    if (rx)
                    {
                        // Prescription records are written as stored date, "~", then the record's
                        // xml, which import splits at the first "~".
                        MedComp[] mrx = NORMETOAdmin.Admin.getMedCompRX(p.acctid, out exportLogActionEntry);
                        AuditLog_RecordAction.AddWrapper.set(exportLogActionEntry , "Copying all MedCompRXs for Patient to file");
                        ValneVo.Add(ref exportLogActionEntryList, exportLogActionEntry);


                        sb.Append("RXS:" + mrx.Length.ToString() + "~~^");
                        if (mrx != null && mrx.Length != 0)
                        {
                            for (int i = 0; i < mrx.Length; i++)
                                sb.Append(NORMETOAdmin.storeDate(mrx[i].startDateTime) + "~" + mrx[i].xml + "~~^");
                        }
                        sb.Append("~~|");
                    }

                    if (medRecs)
                    {
                        MedComp[] mc = NORMETOAdmin.Admin.getMedComp(p.acctid, out exportLogActionEntry);
                        AuditLog_RecordAction.AddWrapper.set(exportLogActionEntry , "Copying all MedComps for Patient to file");
                        ValneVo.Add(ref exportLogActionEntryList, exportLogActionEntry);

                        sb.Append("MCS:" + mc.Length.ToString() + "~~^");
                        // ValneVo.NotNullOrEmpty gates the loop here, while the other sections
                        // test null and length inline.
                        if (ValneVo.NotNullOrEmpty(mc))
                        {
                            for (int i = 0; i < mc.Length; i++)
                                sb.Append(NORMETOAdmin.storeDate(mc[i].startDateTime) + "~" + mc[i].xml + "~~^");
                        }
                        sb.Append("~~|");

                        // EHR files are exported only when medRecs is set, and import likewise
                        // reads the EHR row only inside its medRecs block.
                        File[] f = NORMETOAdmin.Admin.getEHRFiles(p.acctid, -1, out exportLogActionEntry);
                        AuditLog_RecordAction.convertAndAdd(exportLogActionEntry, NORMETOAdmin.DataActionType.Copy, "Copying all EHR Files to files", null, null);
                        sb.Append("EHR:" + f.Length.ToString() + "~~^");
                        // The whole File array is stored as one XML block after the "~~^" marker,
                        // not as one item per record; import takes everything after the first
                        // "~~^".
                        sb.Append(NORMETOAdmin.XmlSerializeToString(f));
                        sb.Append("~~|");
                    }

                    if (alerts)
                    {
                        Alert[] al = NORMETOAdmin.Admin.getAlerts(p.acctid, out exportLogActionEntry);
                        AuditLog_RecordAction.AddWrapper.set(exportLogActionEntry , "Copying all Alerts for Patient to file");

                        // Alert items hold billPage, patPage, recPage, schedPage and text, in that
                        // order, joined by "~"; import reads them back by these positions.
                        sb.Append("ALT:" + al.Length.ToString() + "~~^");
                        if (al != null && al.Length != 0)
                        {
                            for (int i = 0; i < al.Length; i++)
                                sb.Append(al[i].billPage + "~" + al[i].patPage + "~" + al[i].recPage + "~" + al[i].schedPage + "~" + al[i].text + "~~^");
                        }
                        sb.Append("~~|");
                    }

                    if (rslip)
                    {
                        Rslip rs = NORMETOAdmin.Admin.getRslip(p.acctid, out exportLogActionEntry);
                        AuditLog_RecordAction.convertAndAdd(exportLogActionEntry , NORMETOAdmin.DataActionType.Copy, "Copying Routing Slip to file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.BillingCodes, NORMETOAdmin.SubDataType.DiagnosisCodes });

                        // With no routing slip, no RSP row is written at all, and import then
                        // finds an empty row.
                        if (rs != null)
                        {
                            // The RSP row has no count or item separator: just the tag, a colon
                            // and the serialized slip, which import recovers with Substring(4).
                            sb.Append("RSP:" + NORMETOAdmin.XmlSerializeToString(rs));
                            sb.Append("~~|");
                        }
                    }

                    if (frameOrders)
                    {
                        AuditLog_RecordAction.AddWrapper exportLogActionEntry2 = null;
                        FramePageData[] fpd = NORMETOAdmin.Admin.getFramePageData(p.acctid, out exportLogActionEntry2);
                        // Each frame item carries six "~"-joined fields: day, xml, dispday,
                        // status, expectedDate and locid. Import reads only the first five.
                        sb.Append("FRM:" + fpd.Length.ToString() + "~~^");
                        if (fpd != null && fpd.Length != 0)
                        {
                            for (int i = 0; i < fpd.Length; i++)
                                sb.Append(NORMETOAdmin.storeDate(fpd[i].day) + "~" + fpd[i].xml + "~" + NORMETOAdmin.storeDate(fpd[i].dispday) + "~" + fpd[i].status + "~" + NORMETOAdmin.storeDate(fpd[i].expectedDate) + "~" + fpd[i].locid + "~~^");
                        }
                        sb.Append("~~|");
                    }

                    if (CLOrders)
                    {
                        AuditLog_RecordAction.AddWrapper exportLogActionEntry2 = null;
                        ContactOrder[] lo = NORMETOAdmin.Admin.getContOrders(p.acctid, out exportLogActionEntry2);
                        // Contact-order items carry seven fields, ending with reorderDate; import
                        // reads that seventh field only when it is present.
                        sb.Append("CLO:" + lo.Length.ToString() + "~~^");
                        if (lo.Length != 0)
                        {
                            for (int i = 0; i < lo.Length; i++)
                                sb.Append(NORMETOAdmin.storeDate(lo[i].orderDt) + "~" + NORMETOAdmin.storeDate(lo[i].dueDt) + "~" + lo[i].xml + "~" + NORMETOAdmin.storeDate(lo[i].createDT) + "~" + lo[i].status + "~" + lo[i].locid + "~" + NORMETOAdmin.storeDate(lo[i].reorderDate) + "~~^");
                        }
                        sb.Append("~~|");
                    }

                    if (appts)
                    {
                        AuditLog_RecordAction.AddWrapper exportLogActionEntry2 = null;
                        // The null arguments leave every filter but the account open, so every
                        // schedule of the patient is fetched.
                        Schedule[] saScheds = NORMETOAdmin.Admin.getAllScheds(null, null, p.acctid, null, null, null, out exportLogActionEntry2);
                        // Schedules are written as one JSON array rather than "~~^" items; import
                        // locates it by the first '[' in the row.
                        sb.Append("APP:" + saScheds.Length.ToString() + "~~^");
                        if (saScheds.Length != 0)
                            sb.Append(Utilities.obj2json(saScheds));
                        sb.Append("~~|");
                    }

                    // Records the audit entries gathered in exportLogActionEntryList for this
                    // patient's copy.
                    AuditLog_RecordAction.convertAndAdd(exportLogActionEntryList, NORMETOAdmin.DataActionType.Copy, null, null);
                    
                    // All section rows go into one text file named patient.xml, although only row
                    // 0 holds XML.
                    System.IO.File.WriteAllText(Path.Combine(patFolderPath, "patient.xml"), sb.ToString());

                    // pat files
                    if (patientFiles)
                    {
                        List<File> files = new List<File>(NORMETOAdmin.Admin.getPatFiles(p.acctid, out exportLogActionEntry));
                        AuditLog_RecordAction.convertAndAdd2(exportLogActionEntry, NORMETOAdmin.DataActionType.Copy, "Copying", "to File");
                        // Each file gets a FileN subfolder holding file.xml with the record and
                        // file.bin with its bytes; import treats every subfolder as one file.
                        clearFolder(Path.Combine(patFolderPath, "PatFiles"));
                        for (int i = 0; i < files.Count; i++)
                        {
                            File f = files[i];

                            // create folder
                            string filePath = Path.Combine(patFolderPath, ("PatFiles\\File" + i));
                            // i is the position in the fetched list, so FileN follows the order
                            // getPatFiles returned.
                            clearFolder(filePath);

                            // save record
                            System.IO.File.WriteAllText(Path.Combine(filePath, "file.xml"), NORMETOAdmin.XmlSerializeToString(f));

                            // save file
                            byte[] bytes = NORMETOAdmin.Admin.getPatFile(f, out exportLogActionEntry);
                            AuditLog_RecordAction.convertAndAdd2(exportLogActionEntry, NORMETOAdmin.DataActionType.Copy, "Copying", "to File");
                            // The bytes come from a second call per file, so the file record and
                            // its content are fetched separately.
                            System.IO.File.WriteAllBytes(Path.Combine(filePath, "file.bin"), bytes);
                        }
                    }

                    // photos
                    if (photos)
                    {
                        Logger.Write(LoggingLevel.MESSAGE, "Exporting Photos");
                        clearFolder(Path.Combine(patFolderPath, "Photos"));
                        // The out argument replaces whatever exportLogActionEntryList held with
                        // the photo entries.
                        List<Image> imgs = NORMETOAdmin.Admin.getPatPhotos(p.acctid, out exportLogActionEntryList);
                        AuditLog_RecordAction.convertAndAdd(exportLogActionEntryList, NORMETOAdmin.DataActionType.Copy, "Copying Patient Photo files", null);
                        for (int i = 0; i < imgs.Count; i++)
                        {
                            // Files are numbered in reverse list order: with three images, im0 is
                            // the last image and im2 the first. Import reads im0, im1, ... in turn
                            // until a number is missing.
                            Image img = imgs[imgs.Count - 1 - i]; // reverse order;
                            Bitmap bmp = new Bitmap(img);
                            // Copying into a new Bitmap before saving writes every photo as a .bmp
                            // file regardless of its source format.
                            bmp.Save(Path.Combine(patFolderPath, ("Photos\\im" + i + ".bmp")));
                        }
                    }

                    // medrec image and documents
                    if (medImages)
                    {
                        Logger.Write(LoggingLevel.MESSAGE, "Exporting Medical images");
                        clearFolder(Path.Combine(patFolderPath, "MedRec"));
                        List<File> medRec;

                        // Medical record images come back as File records with their bytes in
                        // data.
                        medRec = new List<File>(NORMETOAdmin.Admin.getMedRecImage(p.acctid, out exportLogActionEntryList));
                        AuditLog_RecordAction.convertAndAdd2(exportLogActionEntryList, NORMETOAdmin.DataActionType.Copy, "Copying", "to files");


                        foreach (File f in medRec)
                        {
                            string filePath = Path.Combine(patFolderPath, string.Format("MedRec\\File{0}", medRec.IndexOf(f)));
                            clearFolder(filePath);
                            // Bytes are written before data is cleared on the next line.
                            System.IO.File.WriteAllBytes(Path.Combine(filePath, "file.bin"), f.data);
                            // Clearing data keeps the bytes out of file.xml, which then carries
                            // only the metadata; import reloads them from file.bin. It also clears
                            // data on the File object in medRec itself.
                            f.data = null;
                            System.IO.File.WriteAllText(Path.Combine(filePath, "file.xml"), NORMETOAdmin.XmlSerializeToString(f));
                        }
                    }

                    // ins cards
                    if (insCards)
                    {
                        Logger.Write(LoggingLevel.MESSAGE, "Exporting  Insurance cards");
                        clearFolder(Path.Combine(patFolderPath, "InsCards"));
                        // Card slots 0 to 11 are each fetched, giving folders Card0 to Card11
                        // before empty ones are removed.
                        for (var i = 0; i < 12; i++)
                        {
                            string cardPath = Path.Combine(patFolderPath, string.Format("InsCards\\Card{0}", i));
                            clearFolder(cardPath);
                            // The out argument replaces exportLogActionEntryList with this slot's
                            // entries on every pass.
                            List<Image> imgs = new List<Image>(NORMETOAdmin.Admin.getInsCard(p.acctid, i, out exportLogActionEntryList));
                            AuditLog_RecordAction.convertAndAdd2(exportLogActionEntryList, NORMETOAdmin.DataActionType.Copy, "Copying", null);
                            bool haveCard = false;// i want to remove leaving this cards folder, if there are no images
                            foreach (Image img in imgs)
                                if (img != null)
                                {
                                    haveCard = true;
                                    Bitmap bmp = new Bitmap(img);
                                    // imgs.IndexOf(img) yields the image's list position, so a
                                    // card's front and back end up as im0 and im1 when both are
                                    // present.
                                    bmp.Save(Path.Combine(cardPath, "im" + imgs.IndexOf(img) + ".bmp"));
                                }
                            // A slot with no non-null image loses its folder again, so only cards
                            // that exist appear in the zip.
                            if (!haveCard) Directory.Delete(cardPath);
                        }
                    }
                }

                // Removes any earlier archive at the target path before FastZip writes a new one.
                System.IO.File.Delete(exportFileName);

                // zip folder
                Logger.Write(LoggingLevel.MESSAGE, "Zipping folder contents to zip file: " + exportFileName);
                // CreateEmptyDirectories keeps folders such as an empty PatFiles in the archive,
                // which the Import* checks test for.
                FastZip fastZip = new FastZip();
                // The same NORMETOAdmin.InitVector value is the password in IsValidZipFile and
                // ExtractExportFile; the three must agree or the archive cannot be tested or read.
                fastZip.Password = NORMETOAdmin.InitVector;
                fastZip.CreateEmptyDirectories = true;
                // Zips the whole export folder recursively with an empty filter, so entry names
                // begin at PatientN.
                fastZip.CreateZip(exportFileName, ExportBaseFolder, true, "");

                // clear folder
                Logger.Write(LoggingLevel.MESSAGE, "Deleting export folder: " + ExportBaseFolder);
                // The temp copy is removed only after zipping succeeds; on an exception it stays
                // until the next export clears it.
                Directory.Delete(ExportBaseFolder, true);

            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                // Any exception in the loop or the zip step aborts the export, without reporting
                // which patient failed.
                return false;
            }

            // Success means the archive exists and passes a full test, not just that writing
            // finished.
            return IsValidZipFile(exportFileName);
        }

        // Check zip file if ok, return true else return false
        public static bool IsValidZipFile(string fileName)
        {
            // Kept outside the try so the finally block can close the archive on every path.
            ZipFile zf = null;
            try
            {
                Logger.Write(LoggingLevel.MESSAGE, "IsValidZipFile: Testing zip file validity -  " + fileName);

                if (!System.IO.File.Exists(fileName))
                    return false;

                zf = new ICSharpCode.SharpZipLib.Zip.ZipFile(fileName);
                // Without the matching password the archive test cannot read the encrypted
                // entries.
                zf.Password = NORMETOAdmin.InitVector;


                // TestArchive(true) reads every entry's data and checks it, so a truncated or
                // corrupt zip returns false.
                return zf.TestArchive(true);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
            finally
            {
                // Closing in finally releases the file handle even when the test throws.
                if (zf != null)
                    zf.Close();
            }
        }

        /// <summary>
        /// Unpacks an export archive into ImportBaseFolder and reports success only when a Patient0
        /// folder results. Any exception, including one from the entry check, yields false.
        /// </summary>
        public static bool ExtractExportFile(string fileName)
        {
            try
            {
                Logger.Write(LoggingLevel.MESSAGE, "ExtractExportFile:  " + fileName);

                // Emptied first, so folders from an earlier import cannot be counted or imported
                // as part of this archive.
                clearFolder(ImportBaseFolder);
                // Extraction happens only after every entry name is checked; one outside entry
                // rejects the whole archive before anything is written.
                if (!EntriesStayInFolder(fileName, ImportBaseFolder))
                {
                    Logger.Write(LoggingLevel.MESSAGE, "ExtractExportFile: archive contains entries outside the import folder - " + fileName);
                    return false;
                }
                FastZip fastZip = new FastZip();
                fastZip.Password = NORMETOAdmin.InitVector;
                fastZip.CreateEmptyDirectories = true;
                // An empty file filter extracts every entry, keeping its folder layout.
                fastZip.ExtractZip(fileName, ImportBaseFolder, "");
                // Patient0 exists only when the archive held at least one exported patient folder.
                return Directory.Exists(Path.Combine(ImportBaseFolder, "Patient0"));
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }
        
        /// <summary>
        /// Returns true only when every entry in the zip resolves to a path under folder. An
        /// exception while reading the zip propagates to the caller.
        /// </summary>
        private static bool EntriesStayInFolder(string zipFileName, string folder)
        {
            string baseFull = Path.GetFullPath(folder);
            // The trailing separator stops a sibling such as "RALNEDOR_Import2" from passing the
            // prefix test for "RALNEDOR_Import".
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            ZipFile zf = null;
            try
            {
                // Opened without a password; only entry names are read here, not entry data.
                zf = new ZipFile(zipFileName);
                foreach (ZipEntry entry in zf)
                {
                    // GetFullPath resolves ".." segments. Example: under
                    // "C:\Temp\RALNEDOR_Import\", "Patient0\patient.xml" stays inside, while
                    // "..\x.txt" becomes "C:\Temp\x.txt" and fails the test below.
                    string target = Path.GetFullPath(Path.Combine(baseFull, entry.Name));
                    // Compared without case, matching how Windows paths are treated.
                    if (!target.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
                        return false;
                }
                return true;
            }
            finally
            {
                if (zf != null)
                    zf.Close();
            }
        }

        /// <summary>
        /// Imports the PatientN folders named by patIndices from the extracted archive. Each
        /// patient is matched against existing records or created, then gets the chosen sections.
        /// mergeExistingPatients decides whether a match is updated. locid and empid, when given,
        /// replace the location and employee on new records.
        /// </summary>
        public static bool ImportPatientsFromFile(List<int> patIndices, bool mergeExistingPatients, bool medicalComments, bool personalComments, bool corresComments, bool rx, bool medRecs, bool alerts, bool patientFiles, bool photos, bool medImages, bool insCards, bool rslip, bool frameOrders, bool CLOrders, bool appts, int? locid, int? empid, BackgroundWorker bw)
        {

            try
            {
                Logger.Write(LoggingLevel.TRACE, "ImportPatientsFromFile started");
                // Each value is a PatientN folder index; a failure inside one patient is caught
                // below, so the loop moves on to the next index.
                foreach (int i in patIndices)
                {
                    try
                    {
                        if (bw != null)
                        {
                            // Uses the folder index itself, not its position in the list. Example:
                            // indices {0, 1, 2} give 0 / 2 = 0, then 50, then 100.
                            int percentComplete = (int)((float)i / (float)(patIndices.Count - 1) * 100);
                            bw.ReportProgress(percentComplete, 0);
                        }
                        Logger.Write(LoggingLevel.MESSAGE, "Importing Patient Demographics #: " + i);
                        // An empty string comes back when the file cannot be read; Split then
                        // returns no rows, rows[0] throws and the inner catch skips this patient.
                        string xml = GetImportedPatientXml(i);

                        // rows[0] is the PAT row with the demographic XML; the other rows are
                        // found by tag through GetRow.
                        string[] rows = Split(xml, "~~|");
                        string last = CNIcomponent.getStrFromXML(rows[0], "Last");
                        string first = CNIcomponent.getStrFromXML(rows[0], "First");
                        // The demographics are parsed from rows[0] with its "PAT:1:" prefix still
                        // attached.
                        Patient newPatData = WebPat.getPatient(0, rows[0]);
                        // Imported patients are always stored as active, whatever flag the export
                        // held.
                        newPatData.active = true;
                        int existingAcctId = 0;


                        AuditLog_RecordAction.AddWrapper wExportLogActionEntry = null;

                        // Candidates are looked up by last and first name only; the checks below
                        // narrow them further.
                        Patient[] existingPat = NORMETOAdmin.Admin.checkUser(last, first, out wExportLogActionEntry);
                        bool foundMatch = false;
                        int matchIndex = -1;
                        if (existingPat != null && existingPat.Length > 0)
                        {
                            for (int j = 0; j < existingPat.Length; j++)
                            {
                                // A candidate matches automatically only when active and either
                                // its SSN is non-empty, not "-  -" and equal to the imported one,
                                // or both birthdays share the same MMddyyyy text. Time of day is
                                // ignored.
                                if (existingPat[j].active &&
                                    ((existingPat[j].ssn != null && !existingPat[j].ssn.Equals("") && !existingPat[j].ssn.Equals("-  -") && existingPat[j].ssn.Equals(newPatData.ssn)) ||
                                    (existingPat[j].birthday.HasValue && newPatData.birthday.HasValue && existingPat[j].birthday.Value.ToString("MMddyyyy").Equals(newPatData.birthday.Value.ToString("MMddyyyy")))))
                                {
                                    // No break, so when several candidates match, the last one in
                                    // the array wins.
                                    matchIndex = j;
                                    foundMatch = true;
                                }
                            }

                            // user thinks patints should already match
                            if (!foundMatch)
                            {
                                bool cancel = false;
                                // Runs only when name candidates exist but none matched
                                // automatically, letting the user step through them.
                                for (int j = 0; j < existingPat.Length; j++)
                                {
                                    // The text lists each field of the imported patient, then "="
                                    // or "<>", then the candidate's value.
                                    string detailsString = "Manually Match Patients "
                                            + "\r\n" + (j + 1).ToString()
                                            + " of " + existingPat.Length.ToString()
                                            + "\r\n    Additional Information:"
                                            + "\r\n"
                                            + "\r\n      Patient First Name:\t" + newPatData.patient_first_name + " " + (newPatData.patient_first_name.Equals(existingPat[j].patient_first_name) ? "=" : "<>") + " " + existingPat[j].patient_first_name
                                            + "\r\n      Patient Last Name:\t" + newPatData.patient_last_name + " " + (newPatData.patient_last_name.Equals(existingPat[j].patient_last_name) ? "=" : "<>") + " " + existingPat[j].patient_last_name
                                            + "\r\n      Patient Middle Name:\t" + newPatData.patient_middle_name + " " + (newPatData.patient_middle_name.Equals(existingPat[j].patient_middle_name) ? "=" : "<>") + " " + existingPat[j].patient_middle_name
                                            + "\r\n      Patient Birthday:\t\t" + NORMETOAdmin.displayDate(newPatData.birthday) + " " + (NORMETOAdmin.displayDate(newPatData.birthday).Equals(NORMETOAdmin.displayDate(existingPat[j].birthday)) ? "=" : "<>") + " " + NORMETOAdmin.displayDate(existingPat[j].birthday)
                                            + "\r\n      Patient Address 1:\t" + newPatData.patient_address1 + " " + (newPatData.patient_address1.Equals(existingPat[j].patient_address1) ? "=" : "<>") + " " + existingPat[j].patient_address1
                                            + "\r\n      Patient Address 2:\t" + newPatData.patient_address2 + " " + (newPatData.patient_address2.Equals(existingPat[j].patient_address2) ? "=" : "<>") + " " + existingPat[j].patient_address2
                                            + "\r\n      Patient City:\t\t" + newPatData.patient_city + " " + (newPatData.patient_city.Equals(existingPat[j].patient_city) ? "=" : "<>") + " " + existingPat[j].patient_city
                                            + "\r\n      Patient State:\t\t" + newPatData.patient_state + " " + (newPatData.patient_state.Equals(existingPat[j].patient_state) ? "=" : "<>") + " " + existingPat[j].patient_state
                                            + "\r\n      Patient Zip:\t\t" + newPatData.patient_zip + " " + (newPatData.patient_zip.Equals(existingPat[j].patient_zip) ? "=" : "<>") + " " + existingPat[j].patient_zip
                                            + "\r\n      Patient Home Ph:\t\t" + newPatData.patient_home_phone + " " + (newPatData.patient_home_phone.Equals(existingPat[j].patient_home_phone) ? "=" : "<>") + " " + existingPat[j].patient_home_phone
                                            + "\r\n      Patient Work Ph:\t\t" + newPatData.patient_work_phone + " " + (newPatData.patient_work_phone.Equals(existingPat[j].patient_work_phone) ? "=" : "<>") + " " + existingPat[j].patient_work_phone
                                            + "\r\n      Patient SSN:\t\t" + newPatData.ssn + " " + (newPatData.ssn.Equals(existingPat[j].ssn) ? "=" : "<>") + " " + existingPat[j].ssn
                                            + "\r\n      Patient Active:\t\t" + (existingPat[j].active ? "Active" : "Inactive")
                                            + "\r\n\r\n"
                                            + "\r\n  Is this the Patient, which you are importing? ";

                                    // The audit entry is pointed at the shown candidate before
                                    // recording a View, so each displayed record is logged under
                                    // its own account.
                                    if (wExportLogActionEntry != null && wExportLogActionEntry.auditLog != null)
                                    {
                                        wExportLogActionEntry.auditLog.acctid = existingPat[j].acctid;
                                        wExportLogActionEntry.auditLog.acctidList = null;
                                        wExportLogActionEntry.auditLog.allPatients = false;
                                        AuditLog_RecordAction.convertAndAdd(wExportLogActionEntry,NORMETOAdmin.DataActionType.View, "Displaying patient demographics in MessageBox", new List<NORMETOAdmin.SubDataType>{ NORMETOAdmin.SubDataType.Demographics });

                                    }

                                    // Next and Prev are offered only when there is more than one
                                    // candidate.
                                    List<string> options = new List<string>();
                                    options.Add("Create New");
                                    options.Add("Merge Data");
                                    if (existingPat.Length > 1)
                                    {
                                        options.Add("Next");
                                        options.Add("Prev");
                                    }
                                    // The chosen code drives j. 2 accepts this candidate, 1 leaves
                                    // without a match, 3 moves forward, 4 moves back, and 0 shows
                                    // the same candidate again. The loop's j++ runs after each
                                    // branch.
                                    int response = CustomMessageBox.ShowBox("Match Patient ", detailsString, options.ToArray(), 0);
                                    // j-- cancels the loop's j++, so the same candidate is shown
                                    // again.
                                    if (response == 0)
                                        j--;
                                    else if (response == 4)
                                    {
                                        // Steps back by one after the loop's j++. From j = 0, j
                                        // becomes -2, is set to -1 and then returns to 0, so the
                                        // first candidate stays shown.
                                        j -= 2;
                                        if (j == -2)
                                            j = -1;
                                    }
                                    else if (response == 3)
                                    {
                                        // At the last candidate, j-- cancels the loop's j++, so
                                        // Next stays on it; elsewhere j++ advances.
                                        if (j + 1 == existingPat.Length)
                                            j--;
                                    }
                                    else if (response == 2)
                                    {
                                        // Accepts the shown candidate; whether it is updated still
                                        // depends on mergeExistingPatients.
                                        foundMatch = true;
                                        matchIndex = j;
                                        break;
                                    }
                                    else if (response == 1)
                                    {
                                        // Leaves with foundMatch false, so a new patient will be
                                        // created.
                                        break;
                                    }
                                }
                            }
                        }

                        // A match counts only when merging is allowed; otherwise even a matched
                        // patient is imported as new.
                        bool doUpdate = mergeExistingPatients && foundMatch;
                        // existingAcctId stays 0 unless an update was chosen, which sends the code
                        // to the create branch.
                        if (doUpdate && matchIndex > -1)
                            existingAcctId = existingPat[matchIndex].acctid;
                        // Fills the insurance keys from the names stored in rows[0] before the
                        // patient is saved by either branch.
                        SetInsXML(newPatData, rows[0]);
                        // From here on existingAcctId is the account every imported section is
                        // attached to.
                        if (existingAcctId != 0)
                        {
                            newPatData.acctid = existingAcctId;
                            Patient patOld = NORMETOAdmin.Admin.getPatient(newPatData.acctid, out wExportLogActionEntry);
                            // The stored record is read first and passed in as patOld.
                            NORMETOAdmin.Admin.updatePatient(newPatData, patOld, true);
                        }
                        else
                        {
                            // locid overrides the imported location only for newly created
                            // patients.
                            if (locid != null) newPatData.locid = (int)locid;
                            // The id returned by createPatient becomes existingAcctId for every
                            // section that follows.
                            existingAcctId = NORMETOAdmin.Admin.createPatient(newPatData);
                        }

                        // import patient data first, since it is in rows[0]
                        if (medicalComments)
                        {
                            // GetRow returns "" when the row is absent; Split then gives no items
                            // and the loop adds nothing.
                            string medComStr = GetRow(rows, "MED");
                            string[] comm = Split(medComStr, "~~^");
                            // Starts at 1 because item 0 is the "MED:count" header.
                            for (int m = 1; m < comm.Length; m++)
                            {
                                // Splits at the first "~": the date is before it, and the rest,
                                // including any further "~", is the comment text.
                                int indx = comm[m].IndexOf('~');
                                DateTime? dt = DateTime.Parse(comm[m].Substring(0, indx));
                                // Every comment is created anew, so importing the same file twice
                                // repeats them.
                                NORMETOAdmin.Admin.createCom(new Comment(0, existingAcctId, dt, comm[m].Substring(indx + 1),
                                    'M'));
                            }
                        }

                        if (personalComments)
                        {
                            string personalComStr = GetRow(rows, "PER");
                            string[] commPer = Split(personalComStr, "~~^");
                            for (int m = 1; m < commPer.Length; m++)
                            {
                                int indx = commPer[m].IndexOf('~');
                                DateTime? dt = DateTime.Parse(commPer[m].Substring(0, indx));
                                NORMETOAdmin.Admin.createCom(new Comment(0, existingAcctId, dt, commPer[m].Substring(indx + 1),
                                'N'));

                            }
                        }

                        if (corresComments)
                        {
                            string correComStr = GetRow(rows, "COR");
                            string[] commCorre = Split(correComStr, "~~^");
                            for (int m = 1; m < commCorre.Length; m++)
                            {
                                int indx = commCorre[m].IndexOf('~');
                                DateTime? dt = DateTime.Parse(commCorre[m].Substring(0, indx));
                                NORMETOAdmin.Admin.createCom(new Comment(0, existingAcctId, dt, commCorre[m].Substring(indx + 1),
                                'X'));
                            }
                        }

                        if (rx)
                        {
                            string rxStr = GetRow(rows, "RXS");
                            string[] mrx = Split(rxStr, "~~^");
                            // Each prescription row is sent to updateMCRX with empid, or 0 when
                            // none is given.
                            for (int m = 1; m < mrx.Length; m++)
                            {
                                int indx = mrx[m].IndexOf('~');
                                DateTime? dt = DateTime.Parse(mrx[m].Substring(0, indx));
                                NORMETOAdmin.Admin.updateMCRX(new MedComp(existingAcctId, dt, (empid ?? 0), mrx[m].Substring(indx + 1), null));
                            }
                        }
                        if (medRecs)
                        {
                            string mrStr = GetRow(rows, "MCS");
                            string[] mcRows = Split(mrStr, "~~^");
                            // One template id is read before the loop and stamped on every
                            // imported record.
                            string templateid = NORMETOAdmin.Admin.getCurrentTemplateID();
                            for (int m = 1; m < mcRows.Length; m++)
                            {
                                int indx = mcRows[m].IndexOf('~');
                                DateTime? dt = DateTime.Parse(mcRows[m].Substring(0, indx));
                                // A record already stored on the same date is merged with the
                                // imported one instead of being duplicated.
                                MedComp mc = NORMETOAdmin.Admin.getMedComp(existingAcctId, dt, out wExportLogActionEntry);
                                if (mc != null)
                                    mc.mergeMC(new MedComp(existingAcctId, dt, (empid ?? 0), mcRows[m].Substring(indx + 1), null));
                                else
                                    mc = new MedComp(existingAcctId, dt, (empid ?? 0), mcRows[m].Substring(indx + 1), null);
                                mc.templateid = templateid;
                                NORMETOAdmin.Admin.updateMC(mc);
                            }
                            // The EHR row is written inside the export's medRecs block, so it is
                            // read here only when medRecs is set.
                            string ehrfiles = GetRow(rows, "EHR");
                            if (ehrfiles == null) ehrfiles = "";
                            // Drops the "EHR:count~~^" header, leaving only the serialized File
                            // array.
                            if (ehrfiles.IndexOf("~~^") != -1)
                                ehrfiles = ehrfiles.Substring(ehrfiles.IndexOf("~~^") + 3);
                            File[] files = NORMETOAdmin.Admin.getEHRFiles(existingAcctId, -1, out wExportLogActionEntry);
                            AuditLog_RecordAction.convertAndAdd(wExportLogActionEntry, NORMETOAdmin.DataActionType.Copy, "Copying EHR files", null, null);
                            if (files == null) files = new File[0];
                            // A null result skips the loop, adding no EHR files.
                            File[] imported = NORMETOAdmin.XmlDeserializeFromString<File[]>(ehrfiles);
                            if (imported != null)
                            {
                                for (int y = 0; y < imported.Length; y++)
                                {
                                    bool contains = false;
                                    // An imported file is saved only when no existing file is
                                    // equal to it under File.Equals.
                                    for (int x = 0; x < files.Length; x++)
                                        if (files[x].Equals(imported[y]))
                                        {
                                            contains = true;
                                            break;
                                        }
                                    if (!contains)
                                        NORMETOAdmin.Admin.saveEhrFile(existingAcctId, imported[y].misc, imported[y].data, NORMETOAdmin.DataViewType.None);

                                }
                            }
                        }
                        if (alerts)
                        {
                            string altStr = GetRow(rows, "ALT");
                            string[] altRows = Split(altStr, "~~^");
                            for (int m = 1; m < altRows.Length; m++)
                            {
                                // Fields follow the export order billPage, patPage, recPage,
                                // schedPage, text; a flag counts as set only when its text is
                                // exactly "1".
                                string[] parts = Split(altRows[m], "~");
                                Alert alert = new Alert(existingAcctId, 0, parts[4], (parts[1].Equals("1")), (parts[0].Equals("1")), (parts[2].Equals("1")),
                                    (parts[3].Equals("1")));
                                NORMETOAdmin.Admin.createAlert(alert, null);
                            }
                        }
                        if (rslip)
                        {
                            string rslipStr = GetRow(rows, "RSP");
                            if (rslipStr != null && !rslipStr.Equals(""))
                            {
                                // Substring(4) removes the "RSP:" prefix before deserializing the
                                // slip.
                                Rslip re = NORMETOAdmin.Deserialize<Rslip>(rslipStr.Substring(4), true);
                                re.acctid = existingAcctId;
                                NORMETOAdmin.Admin.createRslip(re);
                            }
                        }
                        if (frameOrders)
                        {
                            AuditLog_RecordAction.AddWrapper exportLogActionEntry = null;
                            // Existing frame orders are read once, so rows added in this loop are
                            // not compared against each other.
                            FramePageData[] fpdExist = NORMETOAdmin.Admin.getFramePageData(existingAcctId, out exportLogActionEntry);
                            string frmOrderStr = GetRow(rows, "FRM");
                            string[] fpdRows = Split(frmOrderStr, "~~^");
                            for (int k = 1; k < fpdRows.Length; k++)
                            {
                                string[] fpdParts = Split(fpdRows[k], "~");
                                bool equals = false;
                                // A row counts as present when day, dispday, expectedDate, xml and
                                // status all equal an existing record; locid is not compared.
                                for (int w = 0; !equals && w < fpdExist.Length; w++)
                                    if (equalNullableDateTimes(parseDatePossibleNull(fpdParts[0]), fpdExist[w].day) &&
                                        equalNullableDateTimes(parseDatePossibleNull(fpdParts[2]), fpdExist[w].dispday) &&
                                        equalNullableDateTimes(parseDatePossibleNull(fpdParts[4]), fpdExist[w].expectedDate) &&
                                        fpdParts[1] == fpdExist[w].xml &&
                                        fpdParts[3] == fpdExist[w].status)
                                    {
                                        equals = true;
                                    }
                                if (!equals)
                                {
                                    // New frame orders take locid, or 0 when none is given, not
                                    // the exported location.
                                    FramePageData fpd = new FramePageData(existingAcctId, 0, parseDatePossibleNull(fpdParts[0]), fpdParts[1],
                                        parseDatePossibleNull(fpdParts[2]), fpdParts[3], parseDatePossibleNull(fpdParts[4]), (locid ?? 0),false);
                                    NORMETOAdmin.Admin.createFPD(fpd);
                                }
                            }
                        }
                        if (CLOrders)
                        {
                            AuditLog_RecordAction.AddWrapper exportLogActionEntry = null;
                            ContactOrder[] conExists = NORMETOAdmin.Admin.getContOrders(existingAcctId, out exportLogActionEntry);
                            string conOrStr = GetRow(rows, "CLO");
                            string[] conRows = Split(conOrStr, "~~^");
                            for (int k = 1; k < conRows.Length; k++)
                            {
                                string[] conParts = Split(conRows[k], "~");
                                bool equals = false;
                                // Contact orders match on orderDt, dueDt, createDT, xml and
                                // status; the exported locid and reorderDate are not compared.
                                for (int w = 0; !equals && w < conExists.Length; w++)
                                    if (equalNullableDateTimes(parseDatePossibleNull(conParts[0]), conExists[w].orderDt) &&
                                        equalNullableDateTimes(parseDatePossibleNull(conParts[1]), conExists[w].dueDt) &&
                                        equalNullableDateTimes(parseDatePossibleNull(conParts[3]), conExists[w].createDT) &&
                                        conParts[2] == conExists[w].xml &&
                                        conParts[4] == conExists[w].status)
                                    {
                                        equals = true;
                                    }
                                if (!equals)
                                {
                                    // reorderDate is read only when the row has a seventh field;
                                    // otherwise it is null.
                                    ContactOrder con = new ContactOrder(existingAcctId, 0, parseDatePossibleNull(conParts[0]), parseDatePossibleNull(conParts[1]),
                                        conParts[2], parseDatePossibleNull(conParts[3]), conParts[4], (locid ?? 0),
                                        (conParts.Length >= 7 ? (parseDatePossibleNull(conParts[6])) : (null)), false, null);
                                    NORMETOAdmin.Admin.createContOrder(con);
                                }
                            }
                        }
                        if (appts)
                        {
                            AuditLog_RecordAction.AddWrapper exportLogActionEntry = null;
                            string schListStr = GetRow(rows, "APP");
                            // The JSON array starts at the first '['; a row with no '[' held no
                            // schedules.
                            if (!String.IsNullOrEmpty(schListStr) && schListStr.IndexOf('[') != -1)
                            {
                                // Deserialized schedules are compared with those already stored
                                // for the account.
                                Schedule[] scheduleFile = Utilities.json2obj<Schedule[]>(schListStr.Substring(schListStr.IndexOf('[')));
                                Schedule[] exScheds = NORMETOAdmin.Admin.getAllScheds(null, null, existingAcctId, null, null, null, out exportLogActionEntry);
                                for (int j = 0; j < scheduleFile.Length; j++)
                                {
                                    bool exists = false;
                                    // A schedule is skipped when any stored one has the same date
                                    // and time, whatever its other fields.
                                    for (int k = 0; k < exScheds.Length; k++)
                                        if (scheduleFile[j].getDateTime().Value.CompareTo(exScheds[k].getDateTime().Value) == 0)
                                        {
                                            exists = true;
                                            break;
                                        }
                                    if (!exists)
                                    {
                                        if (empid != null) scheduleFile[j].empid = (int)(empid);
                                        if (locid != null) scheduleFile[j].locid = (int)locid;
                                        // schedid 0 and the target account turn each copied
                                        // schedule into a new record for this patient.
                                        scheduleFile[j].schedid = 0;
                                        scheduleFile[j].acctid = existingAcctId;
                                        NORMETOAdmin.Admin.updateSched(scheduleFile[j], null, false, false);
                                    }
                                }
                            }
                        }
                        // The same index i selects both patient.xml and these file folders.
                        string ipFolder = Path.Combine(ImportBaseFolder, "Patient" + i);

                        // The ImportHas* checks look in Patient0, so they tell whether the archive
                        // was exported with this section at all.
                        if (patientFiles && ImportHasPatientFiles())
                        {
                            Logger.Write(LoggingLevel.MESSAGE, "Importing Patient Files");
                            string filePath = Path.Combine(ipFolder, "PatFiles");
                            // Each subfolder is one exported file holding file.xml and file.bin.
                            List<string> folderList = new List<string>(Directory.GetDirectories(filePath));
                            foreach (string folderName in folderList)
                            {
                                Logger.Write(LoggingLevel.MESSAGE, "Importing Patient Files. Path: " + folderName);

                                string xmlPath = Path.Combine(folderName, "file.xml");
                                string binPath = Path.Combine(folderName, "file.bin");

                                string xmlStr = System.IO.File.ReadAllText(xmlPath);
                                File file = NORMETOAdmin.Deserialize<File>(xmlStr, true);

                                // The bytes come from file.bin because the record's XML may not
                                // carry them.
                                file.data = System.IO.File.ReadAllBytes(binPath);
                                file.acctid = existingAcctId;
                                // filePath is set to the extracted file.bin location.
                                file.filePath = binPath;

                                // Only when merging into an existing patient are duplicates
                                // checked; new patients take every file.
                                if (doUpdate)
                                {

                                    File[] existingFiles = NORMETOAdmin.Admin.getPatFiles(newPatData.acctid, out wExportLogActionEntry);
                                    AuditLog_RecordAction.convertAndAdd2(wExportLogActionEntry, NORMETOAdmin.DataActionType.Copy, "Copying", null);

                                    bool duplicate = false;
                                    foreach (File f in existingFiles)
                                    {
                                        // A duplicate has the same filename and either both dates
                                        // null or equal dates.
                                        if (f.filename == file.filename && ((f.date == null && file.date == null) || (f.date != null && file.date != null && f.date.Value == file.date.Value)))
                                        {
                                            Logger.Write(LoggingLevel.MESSAGE, "Duplicate file found: " + f.filename);
                                            duplicate = true;
                                            break;
                                        }
                                    }
                                    // A failed create while merging ends the whole import with
                                    // false at once, before ImportBaseFolder is cleared.
                                    if (!duplicate)
                                        if (!NORMETOAdmin.Admin.createOtherFile(file, false))
                                            return false;
                                }
                                else
                                    NORMETOAdmin.Admin.createOtherFile(file, false);
                            }
                        }
                        // Photos are stored as im0.bmp, im1.bmp, ... with no count file, so the
                        // loop below probes numbers until one is missing.
                        if (photos && ImportHasPhotos())
                        {
                            Logger.Write(LoggingLevel.MESSAGE, "Importing Patient Photos");
                            string photoPath = Path.Combine(ipFolder, "Photos");
                            int index = 0;
                            string path = Path.Combine(photoPath, string.Format("im{0}.bmp", index));
                            List<string> imgPaths = new List<string>();
                            while (System.IO.File.Exists(path))
                            {
                                imgPaths.Add(path);
                                index++;
                                path = Path.Combine(photoPath, string.Format("im{0}.bmp", index));
                            }
                            List<AuditLog_RecordAction.AddWrapper> exportLogActionEntryList = null;
                            // Existing photos are fetched once and compared against every imported
                            // image.
                            List<Image> existingPats = NORMETOAdmin.Admin.getPatPhotos(newPatData.acctid, out exportLogActionEntryList);
                            AuditLog_RecordAction.convertAndAdd(exportLogActionEntryList,NORMETOAdmin.DataActionType.Copy, "Copying Patient Photo files", null);

                            foreach (string s in imgPaths)
                            {
                                try
                                {
                                    Image importedPhoto = Image.FromFile(s);
                                    // insert becomes true when an identical existing photo is
                                    // found, and only then is the import skipped.
                                    bool insert = false;
                                    foreach (Image im in existingPats)
                                    {
                                        // ImageCompareArray compares pixel colours, so only a
                                        // pixel-exact copy counts as already stored.
                                        insert = ImageCompareArray(new Bitmap(im), new Bitmap(importedPhoto));
                                        if (insert) break;
                                    }
                                    // need to see if photo is already in database
                                    if (!insert)
                                        NORMETOAdmin.Admin.savePatPhoto(existingAcctId, importedPhoto, NORMETOAdmin.picType.ptphoto);
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }

                        // Mirrors the patient-file import: one subfolder per record, duplicates
                        // checked only when merging.
                        if (medImages && ImportHasMedRecImages())
                        {
                            Logger.Write(LoggingLevel.MESSAGE, "Importing Patient MedRec Images");
                            string mrPath = Path.Combine(ipFolder, "MedRec");
                            List<string> dir = new List<string>(Directory.GetDirectories(mrPath));
                            foreach (string folder in dir)
                            {
                                Logger.Write(LoggingLevel.MESSAGE, "Importing Patient MedRec Images. Path: " + folder);
                                string filePath = Path.Combine(folder, "file.xml");
                                string binPath = Path.Combine(folder, "file.bin");
                                string xmlData = System.IO.File.ReadAllText(filePath);
                                File imported = NORMETOAdmin.Deserialize<File>(xmlData, true);
                                imported.data = System.IO.File.ReadAllBytes(binPath);
                                imported.acctid = existingAcctId;
                                imported.filePath = binPath;
                                if (doUpdate)
                                {
                                    List<AuditLog_RecordAction.AddWrapper> exportLogActionEntryList = null; 
                                    File[] existingFiles = NORMETOAdmin.Admin.getMedRecImage(newPatData.acctid, out exportLogActionEntryList);
                                    AuditLog_RecordAction.convertAndAdd2(exportLogActionEntryList, NORMETOAdmin.DataActionType.Copy, "Copying", null);

                                    bool duplicate = false;
                                    // Same filename-and-date rule as patient files; the loop keeps
                                    // scanning after a hit, with the same result.
                                    foreach (File f in existingFiles)
                                    {
                                        if (f.filename == imported.filename && ((f.date == null && imported.date == null) || (f.date != null && imported.date != null && f.date.Value == imported.date.Value)))
                                        {
                                            Logger.Write(LoggingLevel.MESSAGE, "Duplicate file found: " + f.filename);
                                            duplicate = true;
                                        }
                                    }
                                    // A failed create while merging ends the whole import with
                                    // false.
                                    if (!duplicate)
                                        if (!NORMETOAdmin.Admin.createMedRecImage(imported))
                                            return false;
                                }
                                else
                                    NORMETOAdmin.Admin.createMedRecImage(imported);
                            }
                        }
                        // Only im0.bmp and im1.bmp are read from each card folder.
                        if (insCards && ImportHasInsCards())
                        {
                            string icPath = Path.Combine(ipFolder, "InsCards");
                            List<string> dir = new List<string>(Directory.GetDirectories(icPath));
                            // Counts card folders in the order Directory.GetDirectories returns
                            // them and is passed as the card's type.
                            int primaryType = 0;
                            foreach (string folder in dir)
                            {
                                string primaryCard = Path.Combine(folder, "im0.bmp");
                                string primaryCard2 = Path.Combine(folder, "im1.bmp");
                                // When merging, existing cards are only fetched; nothing from the
                                // archive is saved.
                                if (doUpdate)
                                {
                                    List<AuditLog_RecordAction.AddWrapper> exportLogActionEntryList = null;
                                    Image[] cards = NORMETOAdmin.Admin.getInsCard(newPatData.acctid, 1, out exportLogActionEntryList);
                                } else
                                {
                                    // im0 is saved as side 1 and im1 as side 2 of the card.
                                    if (System.IO.File.Exists(primaryCard))
                                    {
                                        Bitmap imgPrimary = new Bitmap(primaryCard);
                                        NORMETOAdmin.Admin.savePatInsCard(existingAcctId, imgPrimary, 1, primaryType);
                                    }
                                    if (System.IO.File.Exists(primaryCard2))
                                    {
                                        Bitmap imgPrimary2 = new Bitmap(primaryCard2);
                                        NORMETOAdmin.Admin.savePatInsCard(existingAcctId, imgPrimary2, 2, primaryType);
                                    }
                                }
                                primaryType++;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // bury errors
                    }
                }
                // The import temp folder is emptied after all patients, unless an early return
                // false left it in place.
                clearFolder(ImportBaseFolder);

            }
            catch (Exception ex)
            {
                // Logged only; the method still returns true.
                Logger.WriteError(ex);
            }

            // true is returned even when patients were skipped by the inner catch; only a failed
            // create while merging returns false.
            return true;
        }

        /// <summary>
        /// null or "" maps to a null date; other text goes to DateTime.Parse, which throws when it
        /// cannot be read.
        /// </summary>
        public static DateTime? parseDatePossibleNull(string str)
        {
            if (str == null || str == "")
                return null;
            return DateTime.Parse(str);
        }

        /// <summary>
        /// Two nulls are equal, one null is not, and two values must match to the tick.
        /// </summary>
        public static bool equalNullableDateTimes(DateTime? dt1, DateTime? dt2)
        {
            if (dt1 == null && dt2 == null)
                return true;
            if (dt1 == null || dt2 == null)
                return false;
            return DateTime.Compare((DateTime)dt1, (DateTime)dt2) == 0;
        }

        /// <summary>
        /// Counts PatientN folders from 0 up to the first missing number, so a gap ends the count;
        /// -1 means an IO error.
        /// </summary>
        public static int GetImportedPatientCount()
        {
            try
            {
                int count = 0;
                string xmlPath = Path.Combine(ImportBaseFolder, string.Format("Patient{0}", count));
                // Example: Patient0 and Patient1 present, Patient2 absent, gives 2.
                while (Directory.Exists(xmlPath))
                {
                    count++;
                    xmlPath = Path.Combine(ImportBaseFolder, string.Format("Patient{0}", count));
                }
                return count;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            // Reached only after an exception, as the loop itself always returns.
            return -1;
        }

        /// <summary>
        /// Reads the patient.xml text of folder PatientN; an unreadable file is logged and gives
        /// "".
        /// </summary>
        public static string GetImportedPatientXml(int index)
        {
            try
            {
                return System.IO.File.ReadAllText(Path.Combine(ImportBaseFolder, string.Format("Patient{0}\\patient.xml", index)));
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            return "";
        }

        /// <summary>
        /// Tests only Patient0, since export creates the subfolder for every patient when the
        /// section was chosen.
        /// </summary>
        public static bool ImportHasPatientFiles()
        {
            return Directory.Exists(Path.Combine(ImportBaseFolder, "Patient0\\PatFiles"));
        }

        /// <summary>
        /// Same Patient0 test for the Photos subfolder.
        /// </summary>
        public static bool ImportHasPhotos()
        {
            return Directory.Exists(Path.Combine(ImportBaseFolder, "Patient0\\Photos"));
        }

        /// <summary>
        /// Same Patient0 test for the MedRec subfolder.
        /// </summary>
        public static bool ImportHasMedRecImages()
        {
            return Directory.Exists(Path.Combine(ImportBaseFolder, "Patient0\\MedRec"));
        }

        /// <summary>
        /// Same Patient0 test for the InsCards subfolder.
        /// </summary>
        public static bool ImportHasInsCards()
        {
            return Directory.Exists(Path.Combine(ImportBaseFolder, "Patient0\\InsCards"));
        }


        /// <summary>
        /// compare images pixel by pixel using the GetPixel method in a For loop
        /// </summary>
        public static bool ImageCompareArray(Bitmap firstImage, Bitmap secondImage)
        {
            // Images of different sizes are unequal at once; otherwise one differing pixel makes
            // the result false.
            bool equals = true;
            // Check the images are the same size
            if (firstImage.Width == secondImage.Width && firstImage.Height == secondImage.Height)
            {
                // Loop through each pixel checking for pixel color
                for (int x = 0; x < firstImage.Width; ++x)
                {
                    for (int y = 0; y < firstImage.Height; ++y)
                    {
                        // The string form of each pixel's Color is compared, so two pixels are
                        // equal only when those strings are identical.
                        var firstPixel = firstImage.GetPixel(x, y).ToString();
                        var secondPixel = secondImage.GetPixel(x, y).ToString();
                        // scan each pixel value of 1 comparing to other comparable pixels
                        // if pixels differ , break and do not analyse any other pixel
                        if (firstPixel != secondPixel)
                        {
                            equals = false;
                            break;
                        }
                    }
                }
                if (!equals)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds XML holding the names of up to three insurances from the ids under keys "aa",
        /// "ba" and "ca". An id of 0 or an unknown insurance adds nothing, so the result may be "".
        /// </summary>
        private static string GetInsXML(Patient p)
        {
            StringBuilder sb = new StringBuilder();
            // get the primary insurance
            int insid = p.getIntValue("aa");
            // 0 is treated as no insurance under this key.
            if (insid != 0)
            {
                Insurance ins = NORMETOAdmin.Admin.getInsurance(insid);
                if (ins != null)
                    sb.Append(CNIcomponent.makexml(ins.Name, "in1_name"));
            }

            // get the secondary insurance
            insid = p.getIntValue("ba");
            if (insid != 0)
            {
                Insurance ins = NORMETOAdmin.Admin.getInsurance(insid);
                if (ins != null)
                    sb.Append(CNIcomponent.makexml(ins.Name, "in2_name"));
            }

            // get the Tertiary insurance
            insid = p.getIntValue("ca");
            if (insid != 0)
            {
                Insurance ins = NORMETOAdmin.Admin.getInsurance(insid);
                if (ins != null)
                    sb.Append(CNIcomponent.makexml(ins.Name, "in3_name"));
            }

            return sb.ToString();
        }
        /// <summary>
        /// Reverse of GetInsXML: each exported name is looked up again by name. A known insurance
        /// sets its id under the matching key; an unknown one is appended as a note to the "CC"
        /// value instead.
        /// </summary>
        private static void SetInsXML(Patient p, string xml)
        {
            string name1 = CNIcomponent.getStrFromXML(xml, "in1_name");
            // A missing in1_name tag leaves this insurance slot as parsed from the demographics.
            if (name1 != null)
            {
                Insurance ins = NORMETOAdmin.Admin.getInsurance(name1);
                if (ins != null)
                    p.xml = CNIcomponent.updateXML(p.xml, "aa", ins.insid + "");
                else
                    p.xml = CNIcomponent.updateXML(p.xml, "CC", p.getValue("CC") + "Primary Insurance Imported: " + name1);

            }

            string name2 = CNIcomponent.getStrFromXML(xml, "in2_name");
            if (name2 != null)
            {
                Insurance ins = NORMETOAdmin.Admin.getInsurance(name2);
                if (ins != null)
                    p.xml = CNIcomponent.updateXML(p.xml, "ba", ins.insid + "");
                else
                    p.xml = CNIcomponent.updateXML(p.xml, "CC", p.getValue("CC") + "\r\nSecondary Insurance Imported: " + name2);
            }

            string name3 = CNIcomponent.getStrFromXML(xml, "in3_name");
            if (name3 != null)
            {
                Insurance ins = NORMETOAdmin.Admin.getInsurance(name3);
                if (ins != null)
                    p.xml = CNIcomponent.updateXML(p.xml, "ca", ins.insid + "");
                else
                    p.xml = CNIcomponent.updateXML(p.xml, "CC", p.getValue("CC") + "\r\nTertiary Insurance Imported: " + name3);
            }
        }

        /// <summary>
        /// Splits xml on the whole sep string, keeping empty pieces between separators but not a
        /// trailing empty piece. Example: "a~~|b~~|" with "~~|" gives ["a", "b"], and "" gives an
        /// empty array. A null xml is logged and also gives an empty array.
        /// </summary>
        public static string[] Split(string xml, string sep)
        {
            List<string> ret = new List<string>();
            try
            {
                int lastIndex = 0;

                int currIndex = xml.IndexOf(sep, 0);
                while (currIndex != -1)
                {

                    // Adds the text between the end of the last separator and the start of this
                    // one.
                    ret.Add(xml.Substring(lastIndex, currIndex - lastIndex));
                    lastIndex = currIndex + sep.Length;
                    currIndex = xml.IndexOf(sep, lastIndex);
                }
                // Text after the last separator is added only when some remains.
                if (lastIndex != xml.Length)
                    ret.Add(xml.Substring(lastIndex));
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Maps true to "YES" and false to "NO".
        /// </summary>
        private static string GetTrueStr(bool test)
        {
            if (test)
                return "YES";
            return "NO";
        }

        /// <summary>
        /// Finds the first row whose first three characters equal abv, such as "MED"; "" means no
        /// such row or no rows.
        /// </summary>
        private static string GetRow(string[] vals, string abv)
        {
            if (vals == null) return "";
            for (int i = 0; i < vals.Length; i++)
            {
                // Every row the export writes starts with a three-letter tag, and this reads just
                // that tag.
                string str = vals[i].Substring(0, 3);
                if (str.Equals(abv))
                    return vals[i];
            }
            return "";
        }
    }
}
