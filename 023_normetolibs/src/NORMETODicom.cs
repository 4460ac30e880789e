/*
 * Loads DICOM and ACR-NEMA files from disk into NORMETODicomFile objects that hold their data
 * element tags and decoded frame bitmaps. The constructor loads the data element and UID
 * dictionaries and records whether that worked, and later loads refuse to run if it did not. Each
 * public getDicom overload clears the shared error buffer. The private batch getDicom then calls
 * importDicom for each path: it reads the tags, finds the transfer syntax in tag (0002,0010), maps
 * it to a FileType with getFileType, and decodes every pixel data frame through getDicomImages and
 * getBitmap. Bitmap frames go straight to System.Drawing, while the other types are decoded by
 * Magick.NET, which is loaded by reflection and downloaded on request if absent.
 */
using normeto.opti.utilities;
using openDicom.DataStructure.DataSet;
using openDicom.File;
using openDicom.Registry;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using static normeto.libs.NORMETODicomImage;

namespace normeto.libs {
    public class NORMETODicom {
        /// <summary>
        /// Holds the list built by the most recent batch load. The list returned through the out
        /// parameters is this same instance, and each load replaces it with a new list.
        /// </summary>
        public List<NORMETODicomFile> normetoDicomFileList;
        /// <summary>
        /// Error buffer shared by all loads. The public getDicom overloads clear it and hand out
        /// this same instance, so the next call empties a reference the caller kept. Messages from
        /// skipped files remain in it even when the call succeeds.
        /// </summary>
        private StringBuilder errSb;
        /// <summary>
        /// Set only by the constructor from the dictionary load; the private getDicom refuses to
        /// run while it is false.
        /// </summary>
        private bool ready;
        private DataElementDictionary dataElementDictionary;
        private UidDictionary uidDictionary;
        /// <summary>
        /// Reports through success whether the dictionaries loaded. errSb is null on success and is
        /// the internal error buffer on failure.
        /// </summary>
        public NORMETODicom(out bool success, out StringBuilder errSb) {
            success = ready = true;
            errSb = null;
            this.errSb = new StringBuilder();

            if (!loadDictionaries()) {
                ready = false;
                errSb = this.errSb;
            }

            success = ready;
        }

        /// <summary>
        /// Reads both dictionaries, in binary format, from the Dicom folder next to the running
        /// executable. Any exception from locating or reading them becomes one message and a false
        /// result.
        /// </summary>
        private bool loadDictionaries() {
            dataElementDictionary = new DataElementDictionary();
            uidDictionary = new UidDictionary();

            try {
                // Built with a trailing backslash; Path.Combine then appends each dictionary file
                // name to it.
                string applicationDirectory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\Dicom\\";

                dataElementDictionary.LoadFrom(Path.Combine(applicationDirectory, "dicom-elements-2007.dic.txt"), DictionaryFileFormat.BinaryFormat);
                uidDictionary.LoadFrom(Path.Combine(applicationDirectory, "dicom-uids-2007.dic.txt"), DictionaryFileFormat.BinaryFormat);

            } catch (Exception ex) {
                errSb.Append("Problems processing dictionaries.").Append(Environment.NewLine);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Batch entry point that resets the error buffer and then delegates. On success the out
        /// list holds only the files that loaded, so it can be shorter than the input arrays.
        /// </summary>
        public bool getDicom(string[] filePathAndNames, string[] fileNames, out StringBuilder errSb, out List<NORMETODicomFile> normetoDicomFileList) {
            normetoDicomFileList = null;
            this.errSb.Length = 0;
            errSb = this.errSb;

            return getDicom(filePathAndNames, fileNames, out normetoDicomFileList);
        }

        /// <summary>
        /// Single-file entry point that wraps the path and name into one-element arrays. The batch
        /// call only succeeds when at least one file loaded, so element 0 exists whenever this
        /// returns true.
        /// </summary>
        public bool getDicom(string filePathAndName, string fileName, out StringBuilder errSb, out NORMETODicomFile normetoDicomFile) {
            normetoDicomFile = null;
            this.errSb.Length = 0;
            errSb = this.errSb;

            if (string.IsNullOrEmpty(filePathAndName) || string.IsNullOrEmpty(fileName)) {
                errSb.Append("File path and name were not provided").Append(Environment.NewLine);

                return false;
            }

            List<NORMETODicomFile> normetoDicomFileList = null;

            if (!getDicom(new string[] { filePathAndName }, new string[] { fileName }, out normetoDicomFileList)) {
                return false;
            }

            normetoDicomFile = normetoDicomFileList[0];

            return true;
        }

        /// <summary>
        /// Checks readiness and the two parallel arrays (non-empty, equal length), then imports
        /// each pair by index. A failing file is skipped and its reason stays in errSb. The result
        /// is true if at least one file loaded: for example, three paths with one unreadable give
        /// true and a list of two.
        /// </summary>
        private bool getDicom(string[] filePathAndNames, string[] fileNames, out List<NORMETODicomFile> normetoDicomFileList) {
            normetoDicomFileList = null;

            if (!ready) {
                errSb.Append("Dicom is not ready.").Append(Environment.NewLine);

                return false;
            }

            // Pairs are matched by position, so fileNames[j] is taken as the name for
            // filePathAndNames[j].
            if (!NORMETOArray.NotNullOrEmpty<string>(filePathAndNames) || !NORMETOArray.NotNullOrEmpty<string>(fileNames)) {
                errSb.Append("File paths and names were not provided").Append(Environment.NewLine);

                return false;
            }

            if (filePathAndNames.Length != fileNames.Length) {
                errSb.Append("File paths and names were not provided correctly.").Append(Environment.NewLine);

                return false;
            }

            this.normetoDicomFileList = new List<NORMETODicomFile>();

            bool fileDownloaded = false;

            for (int j = 0; j < filePathAndNames.Length; j++) {
                NORMETODicomFile normetoDicomFile = null;

                bool fileLoaded = importDicom(filePathAndNames[j], fileNames[j], out normetoDicomFile);

                if (!fileLoaded) {
                    continue;
                }

                this.normetoDicomFileList.Add(normetoDicomFile);
                fileDownloaded = true;
            }

            // When no file loaded, the out list stays null while the field holds an empty list.
            if (!fileDownloaded) {
                return false;
            }

            normetoDicomFileList = this.normetoDicomFileList;

            return true;
        }

        /// <summary>
        /// Opens the file as DICOM first and ACR-NEMA second, reads its tags, derives the frame
        /// type from the transfer syntax and decodes the frames. Every failure returns false with
        /// normetoDicomFile null, and most add a message to errSb.
        /// </summary>
        private bool importDicom(string filePathAndName, string fileName, out NORMETODicomFile normetoDicomFile) {
            normetoDicomFile = null;

            if (string.IsNullOrEmpty(filePathAndName) || string.IsNullOrEmpty(fileName)) {
                return false;
            }

            AcrNemaFile file = null;

            try {
                // A DicomFile is kept in the AcrNemaFile variable, so the rest of the method works
                // on either kind of file.
                if (DicomFile.IsDicomFile(filePathAndName)) {
                    file = new DicomFile(filePathAndName, false);
                } else if (AcrNemaFile.IsAcrNemaFile(filePathAndName)) {
                    file = new AcrNemaFile(filePathAndName, false);
                } else {
                    errSb.Append("Selected file is not a DICOM nor an ACR-NEMA file.").Append(Environment.NewLine);

                    return false;
                }
            } catch (Exception ex) {
                errSb.Append("Problems processing DICOM file.").Append(Environment.NewLine);

                return false;
            }

            List<NORMETODicomTag> normetoDicomTagList = null;

            if (!getDicomTags(file, out normetoDicomTagList)) {
                errSb.Append("Could not retrieve DICOM tags, one of which contains the transfer syntax.").Append(Environment.NewLine);

                return false;
            }

            bool tagFound = false;
            string transferSyntax = null;

            foreach (NORMETODicomTag normetoDicomTag in normetoDicomTagList) {
                // Tag strings come from DataElement.Tag.ToString() in getDicomTags, so this match
                // depends on that text having exactly this form. Only the first matching element
                // is examined; if its value list is empty, the search stops as not found.
                if (!normetoDicomTag.tag.Equals("(0002,0010)")) {
                    continue;
                }

                if (!NORMETOArray.NotNullOrEmpty<object>(normetoDicomTag.valueArr)) {
                    break;
                }

                transferSyntax = normetoDicomTag.valueArr[0].ToString();
                tagFound = true;

                break;
            }

            if (!tagFound) {
                errSb.Append("Could not find the DICOM tag that contains the transfer syntax.").Append(Environment.NewLine);

                return false;
            }

            if (string.IsNullOrEmpty(transferSyntax)) {
                errSb.Append("Could not retrieve DICOM transfer syntax.").Append(Environment.NewLine);

                return false;
            }

            FileType? fileType;

            // getFileType returns false only for an empty syntax or a component that is not an
            // integer. For an unsupported syntax it returns true with fileType null after writing
            // its own reason to errSb, and the HasValue check below then returns false with no
            // further message.
            if (!getFileType(transferSyntax, out fileType, ref errSb)) {
                errSb.Append("Could not retrieve file type for DICOM transfer syntax.").Append(Environment.NewLine);

                return false;
            }

            if (!fileType.HasValue) {
                return false;
            }

            NORMETODicomImages normetoDicomImages = null;

            // The result is not checked. A file without pixel data still yields an entry whose
            // normetoDicomImages is null, and frames that fail to decode are left out of its list.
            getDicomImages(file, fileType.Value, out normetoDicomImages);

            normetoDicomFile = new NORMETODicomFile(filePathAndName, fileName, normetoDicomImages, normetoDicomTagList);

            return true;
        }

        /// <summary>
        /// Classifies a transfer syntax UID by how many dot-separated integer components it has and
        /// by the values at positions 6 and 7; the leading components are not compared. An
        /// unsupported syntax adds a reason to errMsgSb and leaves fileType null.
        /// </summary>
        private static bool getFileType(string transferSyntax, out FileType? fileType, ref StringBuilder errMsgSb) {
            fileType = null;

            if (string.IsNullOrEmpty(transferSyntax)) {
                return false;
            }

            string[] diffOneDigitStrArr = transferSyntax.Split('.');

            if (!NORMETOArray.NotNullOrEmpty<string>(diffOneDigitStrArr)) {
                return false;
            }

            int[] diffOneDigitIntArr = new int[diffOneDigitStrArr.Length];

            for (int j = 0; j < diffOneDigitStrArr.Length; j++) {
                int diffOneDigitInt = -1;

                if (!int.TryParse(diffOneDigitStrArr[j], out diffOneDigitInt)) {
                    return false;
                }

                diffOneDigitIntArr[j] = diffOneDigitInt;
            }

            string badFileStr = "We do not support the image format contained in this DICOM file.\n",
                mediaNotSupportStr = " media contained in DICOM file not supported\n",
                retiredStr = "We do not support retired DICOM file versions.\n";

            // Six components map to Bitmap with no further check. With seven components, component
            // 6 decides: 1 or 2 gives Bitmap, and 5 adds the RLE Lossless message.
            if (diffOneDigitIntArr.Length == 6) {
                fileType = FileType.Bitmap;
            } else if (diffOneDigitIntArr.Length == 7) {
                if (diffOneDigitIntArr[6] == 1 || diffOneDigitIntArr[6] == 2) {
                    fileType = FileType.Bitmap;
                } else if (diffOneDigitIntArr[6] == 5) {
                    errMsgSb.Append("RLE Lossless").Append(mediaNotSupportStr);
                } else {
                    errMsgSb.Append(badFileStr);
                }
            } else if (diffOneDigitIntArr.Length == 8) {
                if (diffOneDigitIntArr[6] == 1) {
                    if (diffOneDigitIntArr[7] == 99) {
                        fileType = FileType.Bitmap;
                    } else {
                        errMsgSb.Append(badFileStr);
                    }
                } else if (diffOneDigitIntArr[6] == 4) {
                    // Under component 6 equal to 4, ranges of component 7 select the JPEG
                    // variants. 52–56 and 58–66 get the retired message, and values between the
                    // ranges, such as 67, fall to the generic message.
                    if (diffOneDigitIntArr[7] >= 50 && diffOneDigitIntArr[7] <= 51) {
                        fileType = FileType.Jpeg;
                    } else if (diffOneDigitIntArr[7] >= 52 && diffOneDigitIntArr[7] <= 56) {
                        errMsgSb.Append(retiredStr);
                    } else if (diffOneDigitIntArr[7] == 57) {
                        errMsgSb.Append("Lossless JPEG").Append(mediaNotSupportStr);
                    } else if (diffOneDigitIntArr[7] >= 58 && diffOneDigitIntArr[7] <= 66) {
                        errMsgSb.Append(retiredStr);
                    } else if (diffOneDigitIntArr[7] == 70) {
                        errMsgSb.Append("Lossless JPEG").Append(mediaNotSupportStr);
                    } else if (diffOneDigitIntArr[7] >= 80 && diffOneDigitIntArr[7] <= 81) {
                        fileType = FileType.JpegLS;
                    } else if (diffOneDigitIntArr[7] >= 90 && diffOneDigitIntArr[7] <= 93) {
                        fileType = FileType.Jpeg2000;
                    } else if (diffOneDigitIntArr[7] >= 94 && diffOneDigitIntArr[7] <= 95) {
                        fileType = FileType.JPIP;
                    } else if (diffOneDigitIntArr[7] == 100) {
                        errMsgSb.Append("MPEG2").Append(mediaNotSupportStr);
                    } else if (diffOneDigitIntArr[7] >= 102 && diffOneDigitIntArr[7] <= 103) {
                        errMsgSb.Append("MPEG-4").Append(mediaNotSupportStr);
                    } else {
                        errMsgSb.Append(badFileStr);
                    }
                } else if (diffOneDigitIntArr[6] == 6) {
                    if (diffOneDigitIntArr[7] == 1) {
                        errMsgSb.Append("RCF").Append(mediaNotSupportStr);
                    } else {
                        errMsgSb.Append(badFileStr);
                    }
                } else {
                    errMsgSb.Append(badFileStr);
                }
            } else {
                errMsgSb.Append(badFileStr);
            }

            // Reaching this point always returns true, so callers must test fileType.HasValue to
            // tell a supported syntax from a rejected one.
            return true;
        }

        /// <summary>
        /// Splits the pixel data into one byte array per frame and decodes each by index. Failed
        /// frames are skipped, so a frame's index field, not its list position, gives its place in
        /// the file. Returns false with null output when there is no file, no pixel data or no
        /// frames.
        /// </summary>
        private bool getDicomImages(AcrNemaFile file, FileType fileType, out NORMETODicomImages normetoDicomImages) {
            normetoDicomImages = null;

            if (file == null) {
                return false;
            }

            if (file.PixelData == null) {
                return false;
            }

            byte[][] fileArr = file.PixelData.ToBytesArray();

            if (fileArr.Length < 1) {
                return false;
            }

            normetoDicomImages = new NORMETODicomImages();

            for (int j = 0; j < fileArr.Length; j++) {
                NORMETODicomImage normetoDicomImage = null;

                if (!getDicomImage(fileArr, fileType, j, out normetoDicomImage)) {
                    continue;
                }

                normetoDicomImages.normetoDicomImageList.Add(normetoDicomImage);
            }

            return true;
        }

        /// <summary>
        /// The two overloads feed the shared worker either the file, whose pixel data is then split
        /// on demand, or an already split frame array.
        /// </summary>
        private bool getDicomImage(AcrNemaFile file, FileType fileType, int index, out NORMETODicomImage normetoDicomImage) {
            return getDicomImage(file, null, fileType, index, out normetoDicomImage);
        }

        private bool getDicomImage(byte[][] fileArr, FileType fileType, int index, out NORMETODicomImage normetoDicomImage) {
            return getDicomImage(null, fileArr, fileType, index, out normetoDicomImage);
        }

        private bool getDicomImage(AcrNemaFile file, byte[][] fileArr, FileType fileType, int index, out NORMETODicomImage normetoDicomImage) {
            normetoDicomImage = null;

            // Because && binds tighter than ||, this rejects when both sources are null, or when
            // the array holds the requested index and that frame is empty.
            if (file == null && fileArr == null || fileArr != null && fileArr.Length > index && fileArr[index].Length == 0) {
                return false;
            }

            if (fileArr == null) {
                if (file.PixelData == null) {
                    return false;
                }

                fileArr = file.PixelData.ToBytesArray();
            }

            if (fileArr == null) {
                return false;
            }

            if (fileArr.Length < 1) {
                return false;
            }

            // An index past the last frame returns false; with three frames, index 3 fails here.
            if (index > fileArr.Length - 1) {
                return false;
            }

            System.Drawing.Bitmap bitmap = null;

            if (!getBitmap(fileType, fileArr[index], out bitmap)) {
                return false;
            }

            normetoDicomImage = new NORMETODicomImage(fileType, index, bitmap);

            return true;
        }

        /// <summary>
        /// Decodes one frame: Bitmap frames through System.Drawing and every other type through
        /// Magick.NET. Frames of four bytes or fewer are rejected before any decoding.
        /// </summary>
        private bool getBitmap(FileType fileType, byte[] fileArr, out System.Drawing.Bitmap bitmap) {
            bitmap = null;

            if (fileArr == null) {
                return false;
            }

            if (fileArr.Length <= 4) {
                return false;
            }

            // The stream wraps the frame bytes read-only and exposes its buffer. It is left open,
            // because a Bitmap built from a stream reads from it for the bitmap's lifetime.
            Stream stream = new MemoryStream(fileArr, 0, fileArr.Length, false, true);

            if (fileType.Equals(FileType.Bitmap)) {
                try {
                    bitmap = new System.Drawing.Bitmap(stream);
                } catch (Exception ex) {
                    return false;
                }

                return true;
            }

            // checkMagick may show dialogs and download the library; if the user declines, this
            // frame returns false.
            if (!checkMagick()) {
                return false;
            }

            try {
                string magickPathAndName = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\Magick.NET-Q16-AnyCPU.dll";

                if (!File.fileExists(magickPathAndName)) {
                    return false;
                }

                // Loaded by reflection from the executable's folder. The MagickImage type is
                // resolved by name and built from the frame stream through its constructor.
                Assembly magickAssembly = Assembly.LoadFrom(magickPathAndName);

                Type magickImageType = magickAssembly.GetType("ImageMagick.MagickImage", true, false);

                object magickImage = Activator.CreateInstance(magickImageType, new object[] { stream });

                // Picks the ToByteArray overload that has one parameter named format and converts
                // the image to bytes in the format given by the integer 16. System.Drawing then
                // reads those bytes back as the bitmap.
                foreach (MethodInfo methodInfo in magickImageType.GetMethods()) {
                    if (methodInfo.Name != "ToByteArray" || methodInfo.GetParameters().Length != 1 || methodInfo.GetParameters()[0].Name != "format") {
                        continue;
                    }

                    byte[] imageArr = (byte[])methodInfo.Invoke(magickImage, new object[] { 16 });

                    bitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(new MemoryStream(imageArr));

                    break;
                }
            } catch (Exception ex) {
                // Any reflection or decoding failure is passed to Logger.MessageBoxShow, and the
                // frame is skipped.
                Logger.MessageBoxShow(ex);

                return false;
            }

            return true;
        }

        /// <summary>
        /// When the Magick.NET library is missing from the executable's folder, asks the user
        /// whether to download it along with its core library. Answering No, or an exception during
        /// the download, returns false. After a download it returns true without checking again;
        /// getBitmap then tests for the file itself.
        /// </summary>
        private bool checkMagick() {
            string applicationDirectory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\Magick.NET-Q16-AnyCPU.dll";

            if (!File.fileExists(applicationDirectory)) {
                DialogResult result = MessageBox.Show("A support file needs to be downloaded to decode the image contained in the DICOM. Would like to download this file and continue opening the image?", "Warning", MessageBoxButtons.YesNo);

                if (result.Equals(DialogResult.No)) {
                    return false;
                }

                try {
                    fileDownload.downloadFiles(new string[] { "Magick.NET-Q16-AnyCPU.dll", "Magick.NET.Core.dll" }, true, false, true, null, null);
                } catch (Exception ange) {
                    MessageBox.Show("There was an error while downloading the support file.", "Error");

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Flattens the file's joint data sets into data elements and records each element's tag
        /// text, dictionary description and values. Returns false with null output when the file is
        /// null or has no elements.
        /// </summary>
        private static bool getDicomTags(AcrNemaFile file, out List<NORMETODicomTag> normetoDicomTagList) {
            normetoDicomTagList = null;

            if (file == null) {
                return false;
            }

            Sequence dataSets = (Sequence)file.GetJointDataSets();

            Sequence sequences = dataSets.GetJointSubsequences();

            if (sequences == null) {
                return false;
            }

            if (sequences.Count < 1) {
                return false;
            }

            normetoDicomTagList = new List<NORMETODicomTag>();

            foreach (DataElement sequence in sequences) {
                string tag = sequence.Tag.ToString();

                string description = sequence.VR.Tag.GetDictionaryEntry().Description;

                object[] valueArr = sequence.Value.ToArray();

                normetoDicomTagList.Add(new NORMETODicomTag(tag, description, valueArr));
            }

            return true;
        }
    }
}
