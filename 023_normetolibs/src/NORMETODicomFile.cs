/*
 * Holds one loaded file: its full path, its name, the decoded frames (null when the file had no
 * pixel data) and all its data element tags. The constructor does not set openDicomFile.
 */
using openDicom.File;
using System.Collections.Generic;

namespace normeto.libs {
    public class NORMETODicomFile {
        public string filePathAndName;
        public string fileName;
        public NORMETODicomImages normetoDicomImages;
        public List<NORMETODicomTag> normetoDicomTagList;
        public AcrNemaFile openDicomFile;

        public NORMETODicomFile(string filePathAndName, string fileName, NORMETODicomImages normetoDicomImages, List<NORMETODicomTag> normetoDicomTagList) {
            this.filePathAndName = filePathAndName;
            this.fileName = fileName;
            this.normetoDicomImages = normetoDicomImages;
            this.normetoDicomTagList = normetoDicomTagList;
        }
    }
}
