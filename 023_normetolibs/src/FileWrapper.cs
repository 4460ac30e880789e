using System;

namespace normeto.libs
{
    /// <summary>
    /// One stored file together with the split table it belongs to (patFile, patPhoto, InsCard,
    /// medImages) and, when loaded or about to be saved, its contents.
    /// </summary>
    public class FileWrapper
    {
        public File file;
        public File.splitTableType? type;
        public byte[] data;

        public FileWrapper()
        {
        }
    }

    /// <summary>
    /// The file row kept in the audit log as the before or after image of a file data change.
    /// data is the file's own contents, so clearing it keeps the contents out of the log.
    /// </summary>
    public class FileData
    {
        public File file;
        public long? fid;

        public FileData()
        {
        }
        public FileData(File file, long? fid)
        {
            this.file = file;
            this.fid = fid;
        }

        public byte[] data
        {
            get { return file == null ? null : file.data; }
            set { if (file != null) file.data = value; }
        }

        public string filename
        {
            get { return file == null ? null : file.filename; }
            set { if (file != null) file.filename = value; }
        }
    }
}
