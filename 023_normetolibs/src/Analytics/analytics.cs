/*
 * Holds XML-serializable records of file trees, database tables and drives, and uses short element
 * names such as "p" or "szB" to keep the XML compact. FileAnalytics nodes form a tree through
 * SubLst, which convert and convertList build recursively from RennoZa.File objects. Three wrapper
 * classes carry the top-level lists. Most classes copy their lists through
 * VelteRix.BasicUtilities.cloneList, passing on the partial flag, while DatabaseTableInfoAnalytics
 * and DriveAnalytics copy themselves with MemberwiseClone. Equality, where overridden, compares
 * field by field and sends lists to ValneVo.ListEquals, while GetHashCode stays the base object
 * version.
 */
using System;
using System.Collections.Generic;
namespace normeto.libs.Analytics {
    /// <summary>
    /// Root record "FlAnltColl" that pairs a path and a byte size with a list of file entries;
    /// unlike the other collections here it defines no equality and no cloning.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute("FlAnltColl")]
    [System.Xml.Serialization.XmlRootAttribute("FlAnltColl")]
    public class FileAnalyticsCollection {
        private string path;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "p")]
        public string Path {
            get { return path; }
            set { path = value; }
        }

        private Nullable<long> sizeInBytes;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "szB")]
        public Nullable<long> SizeInBytes {
            get { return sizeInBytes; }
            set { sizeInBytes = value; }
        }

        /// <summary>
        /// May be null; serialized as a "lst" array whose items are named "FlAnlt", the same name
        /// FileAnalytics uses at every nesting level.
        /// </summary>
        private List<FileAnalytics> lst;
        [System.Xml.Serialization.XmlArrayAttribute("lst")]
        [System.Xml.Serialization.XmlArrayItemAttribute("FlAnlt")]
        public List<FileAnalytics> Lst {
            get { return lst; }
            set { lst = value; }
        }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; it leaves every field null.
        /// </summary>
        public FileAnalyticsCollection() {
        }
        /// <summary>
        /// Stores the given list reference as it is, without copying, so later changes by the
        /// caller show through Lst.
        /// </summary>
        public FileAnalyticsCollection(string path, Nullable<long> sizeInBytes, List<FileAnalytics> lst) {
            this.path = path;
            this.sizeInBytes = sizeInBytes;
            this.lst = lst;
        }
    }
    /// <summary>
    /// One file or directory node; SubLst holds its children, so a tree of any depth nests as
    /// repeated "subLst"/"FlAnlt" elements.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute("FlAnlt")]
    [System.Xml.Serialization.XmlRootAttribute("FlAnlt")]
    public class FileAnalytics : VelteRix.ICloneable_Custom, ICloneable {
        private string path;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "p")]
        public string Path {
            get { return path; }
            set { path = value; }
        }

        private string fileName;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "n")]
        public string FileName {
            get { return fileName; }
            set { fileName = value; }
        }

        private string fileExtension;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "e")]
        public string FileExtension {
            get { return fileExtension; }
            set { fileExtension = value; }
        }

        private Nullable<DateTime> createdDateTime;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "cd")]
        public Nullable<DateTime> CreatedDateTime {
            get { return createdDateTime; }
            set { createdDateTime = value; }
        }

        private Nullable<DateTime> lastModifiedDateTime;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ld")]
        public Nullable<DateTime> LastModifiedDateTime {
            get { return lastModifiedDateTime; }
            set { lastModifiedDateTime = value; }
        }

        private Nullable<long> sizeInBytes;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "szB")]
        public Nullable<long> SizeInBytes {
            get { return sizeInBytes; }
            set { sizeInBytes = value; }
        }

        private Nullable<bool> isDirectory;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "d")]
        public Nullable<bool> IsDirectory {
            get { return isDirectory; }
            set { isDirectory = value; }
        }

        /// <summary>
        /// Stays null when convertList gets no children, so a directory with no entries and a plain
        /// file look alike in this field; IsDirectory tells them apart.
        /// </summary>
        private List<FileAnalytics> subLst;
        [System.Xml.Serialization.XmlArrayAttribute("subLst")]
        [System.Xml.Serialization.XmlArrayItemAttribute("FlAnlt")]
        public List<FileAnalytics> SubLst {
            get { return subLst; }
            set { subLst = value; }
        }

        public FileAnalytics() {
        }
        /// <summary>
        /// All arguments are stored directly; subLst is kept by reference.
        /// </summary>
        public FileAnalytics(string path, string fileName, string fileExtension, Nullable<DateTime> createdDateTime, Nullable<DateTime> lastModifiedDateTime, Nullable<long> sizeInBytes, Nullable<bool> isDirectory, List<FileAnalytics> subLst) {
            this.path = path;
            this.fileName = fileName;
            this.fileExtension = fileExtension;
            this.createdDateTime = createdDateTime;
            this.lastModifiedDateTime = lastModifiedDateTime;
            this.sizeInBytes = sizeInBytes;
            this.isDirectory = isDirectory;
            this.subLst = subLst;
        }

        /// <summary>
        /// Returns the reference-based hash of object, which does not depend on any field that
        /// Equals compares.
        /// </summary>
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// Rejects null and other types before handing off to the typed overload.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (!(obj is FileAnalytics)) return false;
            return this.Equals((FileAnalytics)obj);
        }
        public bool Equals(FileAnalytics other) {
            if (other == null) return false;
            return FileAnalytics.Equals(this, other);
        }
        /// <summary>
        /// Two nulls count as equal and one null as unequal; after that each field is checked in
        /// order and the first mismatch returns false. Example: two nodes with the same path, name
        /// and extension but sizes 10 and null differ at the sizeInBytes check.
        /// </summary>
        public static bool Equals(FileAnalytics a, FileAnalytics b) {
            if (a == null && b == null) return true;
            if (a == null && b != null) return false;
            if (a != null && b == null) return false;

            // The static String.Equals compares ordinally and case-sensitively, and it treats two
            // null strings as equal.
            if (!String.Equals(a.path, b.path)) return false;
            if (!String.Equals(a.fileName, b.fileName)) return false;
            if (!String.Equals(a.fileExtension, b.fileExtension)) return false;
            // Nullables are boxed, so two unset values both become null and match; DateTime
            // equality compares ticks only, so values that differ only in Kind count as equal.
            if (!Object.Equals(a.createdDateTime, b.createdDateTime)) return false;
            if (!Object.Equals(a.lastModifiedDateTime, b.lastModifiedDateTime)) return false;
            if (!Object.Equals(a.sizeInBytes, b.sizeInBytes)) return false;
            if (!Object.Equals(a.isDirectory, b.isDirectory)) return false;
            // Child lists go through ValneVo.ListEquals, so how deeply the nested tree is
            // compared rests on that helper.
            if (!normeto.opti.utilities.ValneVo.ListEquals<FileAnalytics>(a.subLst, b.subLst)) return false;

            return true;
        }

        /// <summary>
        /// A full copy, equivalent to Clone(false).
        /// </summary>
        public object Clone() {
            FileAnalytics clone = new FileAnalytics();
            this.Clone(clone, false);
            return clone;
        }
        public object Clone(Boolean partial) {
            FileAnalytics clone = new FileAnalytics();
            this.Clone(clone, partial);
            return clone;
        }
        /// <summary>
        /// Copies each field into the supplied object; if it is null or not a FileAnalytics,
        /// nothing happens and the caller's object stays as it was. Strings and nullable values are
        /// copied by assignment, and the child list goes to cloneList with partial, !partial,
        /// partial, so how deep the copy goes depends on that helper.
        /// </summary>
        public void Clone(object clone, Boolean partial) {
            if (clone == null || !(clone is FileAnalytics)) return;
            FileAnalytics f = (FileAnalytics)clone;
            f.path = this.path;
            f.fileName = this.fileName;
            f.fileExtension = this.fileExtension;
            f.createdDateTime = this.createdDateTime;
            f.lastModifiedDateTime = this.lastModifiedDateTime;
            f.sizeInBytes = this.sizeInBytes;
            f.isDirectory = this.isDirectory;
            f.subLst = VelteRix.BasicUtilities.cloneList<FileAnalytics>(this.subLst, partial, !partial, partial, null);
        }

        /// <summary>
        /// Maps one RennoZa.File field for field (path, name, extension, createdDT, lastModifiedDT,
        /// size, isDirectory) and converts its subList recursively; a null file gives null.
        /// </summary>
        public static FileAnalytics convert(normeto.opti.utilities.RennoZa.File file) {
            if (file == null) return null;
            List<FileAnalytics> subLst = FileAnalytics.convertList(file.subList);
            FileAnalytics fa = new FileAnalytics(file.path, file.name, file.extension, file.createdDT, file.lastModifiedDT, file.size, file.isDirectory, subLst);
            return fa;
        }
        /// <summary>
        /// Returns null when ValneVo.NotNullOrEmpty rejects the input, so an empty list converts to
        /// null rather than to an empty list. lst starts as null and is passed by ref to
        /// ValneVo.Add, which is the only place it can become a list. Unlike convert, the loop
        /// dereferences each element directly, so elements must not be null. Each nesting level
        /// adds one recursive call, so stack depth grows with tree depth.
        /// </summary>
        public static List<FileAnalytics> convertList(List<normeto.opti.utilities.RennoZa.File> fileList) {
            if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(fileList)) return null;
            List<FileAnalytics> lst = null;
            foreach (normeto.opti.utilities.RennoZa.File file in fileList) {
                List<FileAnalytics> subLst = FileAnalytics.convertList(file.subList);
                FileAnalytics fa = new FileAnalytics(file.path, file.name, file.extension, file.createdDT, file.lastModifiedDT, file.size, file.isDirectory, subLst);
                normeto.opti.utilities.ValneVo.Add<FileAnalytics>(ref lst, fa);
            }
            return lst;
        }
    }

    /// <summary>
    /// Wraps the table list; it overrides neither Equals nor GetHashCode, so instances compare by
    /// reference.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute("DbTbIfAnltColl")]
    [System.Xml.Serialization.XmlRootAttribute("DbTbIfAnltColl")]
    public class DatabaseTableInfoAnalyticsCollection : VelteRix.ICloneable_Custom, ICloneable {
        private List<DatabaseTableInfoAnalytics> lst;
        [System.Xml.Serialization.XmlArrayAttribute("lst")]
        [System.Xml.Serialization.XmlArrayItemAttribute("DbTbIfAnlt")]
        public List<DatabaseTableInfoAnalytics> Lst {
            get { return lst; }
            set { lst = value; }
        }

        public DatabaseTableInfoAnalyticsCollection() {
        }
        public DatabaseTableInfoAnalyticsCollection(List<DatabaseTableInfoAnalytics> lst) {
            this.lst = lst;
        }

        public object Clone() {
            DatabaseTableInfoAnalyticsCollection clone = new DatabaseTableInfoAnalyticsCollection();
            this.Clone(clone, false);
            return clone;
        }
        public object Clone(Boolean partial) {
            DatabaseTableInfoAnalyticsCollection clone = new DatabaseTableInfoAnalyticsCollection();
            this.Clone(clone, partial);
            return clone;
        }
        /// <summary>
        /// Same pattern as the other collections: a target of the wrong type is ignored, and
        /// otherwise the list is copied through cloneList with the partial flags.
        /// </summary>
        public void Clone(object clone, Boolean partial) {
            if (clone == null || !(clone is DatabaseTableInfoAnalyticsCollection)) return;
            DatabaseTableInfoAnalyticsCollection dtiac = (DatabaseTableInfoAnalyticsCollection)clone;
            dtiac.lst = VelteRix.BasicUtilities.cloneList<DatabaseTableInfoAnalytics>(this.lst, partial, !partial, partial, null);
        }
    }
    /// <summary>
    /// Describes one database table; the source is stored as a plain int so that it serializes as a
    /// number in element "s".
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute("DbTbIfAnlt")]
    [System.Xml.Serialization.XmlRootAttribute("DbTbIfAnlt")]
    public class DatabaseTableInfoAnalytics : ICloneable {
        private Nullable<int> infoSource;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "s")]
        public Nullable<int> InfoSource {
            get { return infoSource; }
            set { infoSource = value; }
        }
        /// <summary>
        /// The constructor writes only these two values, 0 and 1, but XML deserialization can load
        /// any int into InfoSource.
        /// </summary>
        public enum InfoSourceEnum {
            TableInfo = 0,
            INI_Files = 1
        }

        private string tableName;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "n")]
        public string TableName {
            get { return tableName; }
            set { tableName = value; }
        }

        private Nullable<long> tableNumber;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "num")]
        public Nullable<long> TableNumber {
            get { return tableNumber; }
            set { tableNumber = value; }
        }

        public DatabaseTableInfoAnalytics() {
        }
        /// <summary>
        /// Casts the enum to its int value, so INI_Files is stored as 1; a null argument leaves
        /// infoSource null, and the "s" element then holds no value.
        /// </summary>
        public DatabaseTableInfoAnalytics(Nullable<DatabaseTableInfoAnalytics.InfoSourceEnum> infoSource, string tableName, Nullable<long> tableNumber) {
            if (infoSource != null) this.infoSource = (int)infoSource.Value;
            this.tableName = tableName;
            this.tableNumber = tableNumber;
        }

        /// <summary>
        /// A shallow copy is enough here because every field is a string or a nullable value type.
        /// </summary>
        public object Clone() {
            return this.MemberwiseClone();
        }
    }


    /// <summary>
    /// Wraps the drive list; equality is delegated to the list comparison, and the hash stays
    /// reference-based.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute("DrvAnltColl")]
    [System.Xml.Serialization.XmlRootAttribute("DrvAnltColl")]
    public class DriveAnalyticsCollection : VelteRix.ICloneable_Custom, ICloneable {
        private List<DriveAnalytics> lst;
        [System.Xml.Serialization.XmlArrayAttribute("lst")]
        [System.Xml.Serialization.XmlArrayItemAttribute("DrvAnlt")]
        public List<DriveAnalytics> Lst {
            get { return lst; }
            set { lst = value; }
        }

        public DriveAnalyticsCollection() {
        }
        public DriveAnalyticsCollection(List<DriveAnalytics> lst) {
            this.lst = lst;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (!(obj is DriveAnalyticsCollection)) return false;
            return this.Equals((DriveAnalyticsCollection)obj);
        }
        public bool Equals(DriveAnalyticsCollection other) {
            if (other == null) return false;
            return DriveAnalyticsCollection.Equals(this, other);
        }
        /// <summary>
        /// Null handling matches the other Equals methods; the lists are then compared only by
        /// ValneVo.ListEquals, so order sensitivity and null-list handling rest on that helper.
        /// </summary>
        public static bool Equals(DriveAnalyticsCollection a, DriveAnalyticsCollection b) {
            if (a == null && b == null) return true;
            if (a == null && b != null) return false;
            if (a != null && b == null) return false;

            if (!normeto.opti.utilities.ValneVo.ListEquals<DriveAnalytics>(a.lst, b.lst)) return false;

            return true;
        }

        public object Clone() {
            DriveAnalyticsCollection clone = new DriveAnalyticsCollection();
            this.Clone(clone, false);
            return clone;
        }
        public object Clone(Boolean partial) {
            DriveAnalyticsCollection clone = new DriveAnalyticsCollection();
            this.Clone(clone, partial);
            return clone;
        }
        /// <summary>
        /// A target that is null or of another type is left untouched; otherwise the list is copied
        /// through cloneList.
        /// </summary>
        public void Clone(object clone, Boolean partial) {
            if (clone == null || !(clone is DriveAnalyticsCollection)) return;
            DriveAnalyticsCollection diac = (DriveAnalyticsCollection)clone;
            diac.lst = VelteRix.BasicUtilities.cloneList<DriveAnalytics>(this.lst, partial, !partial, partial, null);
        }
    }
    /// <summary>
    /// Describes one drive, with its letter, label, format, numeric type code and three byte
    /// counts.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute("DrvAnlt")]
    [System.Xml.Serialization.XmlRootAttribute("DrvAnlt")]
    public class DriveAnalytics : ICloneable {
        private string driveLetter;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ltr")]
        public string DriveLetter {
            get { return driveLetter; }
            set { driveLetter = value; }
        }

        private string driveLabel;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "lbl")]
        public string DriveLabel {
            get { return driveLabel; }
            set { driveLabel = value; }
        }

        private string driveFormat;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "fmt")]
        public string DriveFormat {
            get { return driveFormat; }
            set { driveFormat = value; }
        }

        /// <summary>
        /// Stored as a raw int; this class defines no names for the codes.
        /// </summary>
        private Nullable<int> driveType;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "t")]
        public Nullable<int> DriveType {
            get { return driveType; }
            set { driveType = value; }
        }

        private Nullable<long> driveCapacityInBytes;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "capB")]
        public Nullable<long> DriveCapacityInBytes {
            get { return driveCapacityInBytes; }
            set { driveCapacityInBytes = value; }
        }

        private Nullable<long> driveSpaceAvailableInBytes;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "spcAvlB")]
        public Nullable<long> DriveSpaceAvailableInBytes {
            get { return driveSpaceAvailableInBytes; }
            set { driveSpaceAvailableInBytes = value; }
        }

        /// <summary>
        /// Capacity, available and used are stored independently; nothing here checks that
        /// available plus used equals capacity. For example, values of 100, 40 and 70 are kept
        /// exactly as given.
        /// </summary>
        private Nullable<long> driveSpaceUsedInBytes;
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "spcUseB")]
        public Nullable<long> DriveSpaceUsedInBytes {
            get { return driveSpaceUsedInBytes; }
            set { driveSpaceUsedInBytes = value; }
        }

        public DriveAnalytics() {
        }
        public DriveAnalytics(string driveLetter, string driveLabel, string driveFormat, Nullable<int> driveType, Nullable<long> driveCapacityInBytes, Nullable<long> driveSpaceAvailableInBytes, Nullable<long> driveSpaceUsedInBytes) {
            this.driveLetter = driveLetter;
            this.driveLabel = driveLabel;
            this.driveFormat = driveFormat;
            this.driveType = driveType;
            this.driveCapacityInBytes = driveCapacityInBytes;
            this.driveSpaceAvailableInBytes = driveSpaceAvailableInBytes;
            this.driveSpaceUsedInBytes = driveSpaceUsedInBytes;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (!(obj is DriveAnalytics)) return false;
            return this.Equals((DriveAnalytics)obj);
        }
        public bool Equals(DriveAnalytics other) {
            if (other == null) return false;
            return DriveAnalytics.Equals(this, other);
        }
        /// <summary>
        /// Compares all seven fields in order: strings ordinally and case-sensitively, nullable
        /// numbers through boxing, so two unset values match.
        /// </summary>
        public static bool Equals(DriveAnalytics a, DriveAnalytics b) {
            if (a == null && b == null) return true;
            if (a == null && b != null) return false;
            if (a != null && b == null) return false;

            if (!String.Equals(a.driveLetter, b.driveLetter)) return false;
            if (!String.Equals(a.driveLabel, b.driveLabel)) return false;
            if (!String.Equals(a.driveFormat, b.driveFormat)) return false;
            if (!Object.Equals(a.driveType, b.driveType)) return false;
            if (!Object.Equals(a.driveCapacityInBytes, b.driveCapacityInBytes)) return false;
            if (!Object.Equals(a.driveSpaceAvailableInBytes, b.driveSpaceAvailableInBytes)) return false;
            if (!Object.Equals(a.driveSpaceUsedInBytes, b.driveSpaceUsedInBytes)) return false;

            return true;
        }

        /// <summary>
        /// As in DatabaseTableInfoAnalytics, a memberwise copy is complete because no field refers
        /// to a mutable object.
        /// </summary>
        public object Clone() {
            return this.MemberwiseClone();
        }
    }
}
