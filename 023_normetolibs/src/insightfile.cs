/*
 * Describes a file by name, full path and MD5 checksum, plus id and location numbers set through
 * the constructor. getListFromPath scans one directory and returns its files with checksums,
 * ordered by name. getListWithNoMatchOrDiffMd5Checksum compares such a list against an existing
 * name-ordered one and keeps only files that are new or whose checksum differs or is missing.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.IO;

namespace normeto.libs
{
    public class InsightFile
    {
        public string fileName;
        public string filePath;
        public string md5Checksum;
        public int fileid;
        public int loc;

        public InsightFile(string fileName, string filePath = null, string md5Checksum = null, int fileid = 0, int loc = 0)
        {
            this.fileName = fileName;
            this.filePath = filePath;
            this.md5Checksum = md5Checksum;
            this.fileid = fileid;
            this.loc = loc;
        }

        /// <summary>
        /// Returns null, not an empty list, for a null, empty or missing path and for a directory
        /// with no files. Only the directory's top level is listed, and every file is read to
        /// compute its checksum. The list starts null and each file is inserted in file-name order.
        /// </summary>
        public static List<InsightFile> getListFromPath(string path)
        {
            if (String.IsNullOrEmpty(path) || !Directory.Exists(path))
                return null;
            string[] paths = Directory.GetFiles(path);
            if(!NORMETOArray.NotNullOrEmpty(paths))
                return null;
            List<InsightFile> list = null;
            foreach(string p in paths){
                string fname = Path.GetFileName(p);
                string md5 = RennoZa.calculateMd5Checksum(p);
                InsightFile file = new InsightFile(fname, p, md5);
                ValneVo.InsertIntoSortedList(ref list, file, InsightFile.CompareFileName());
            }
            return list;
        }

        /// <summary>
        /// If either list is null or empty, new_list itself is returned. Otherwise a file is
        /// dropped only when a same-named existing file has an equal, non-empty checksum. With
        /// existing a.txt checksum X, a new a.txt X is dropped, while a.txt Y, an a.txt without a
        /// checksum, or b.txt are kept. When every file is dropped, the result is null.
        /// </summary>
        public static List<InsightFile> getListWithNoMatchOrDiffMd5Checksum(List<InsightFile> existing_fileNameSorted_list, List<InsightFile> new_list)
        {
            List<InsightFile> list = null;

            if(!ValneVo.NotNullOrEmpty(existing_fileNameSorted_list) || !ValneVo.NotNullOrEmpty(new_list))
                return new_list;

            foreach (InsightFile file in new_list)
            {
                // The lookup uses the file-name comparer, so existing_fileNameSorted_list must be
                // ordered by that comparer.
                InsightFile match = ValneVo.SearchList_GetFirstMatching(file, existing_fileNameSorted_list, InsightFile.CompareFileName());
                if (!(match != null && !String.IsNullOrEmpty(match.md5Checksum) && 
                    !String.IsNullOrEmpty(file.md5Checksum) && String.Equals(match.md5Checksum, file.md5Checksum)))
                    ValneVo.InsertIntoSortedList(ref list, file, InsightFile.CompareFileName());
            }


            return list;
        }

        private static IComparer<InsightFile> ComparerFileName;

        private static IComparer<InsightFile> ComparerFilePath;

        public static IComparer<InsightFile> CompareFileName() { if (ComparerFileName == null) ComparerFileName = new ComparerClasses.CompareFileName(); return ComparerFileName; }

        public static IComparer<InsightFile> CompareFilePath() { if (ComparerFilePath == null) ComparerFilePath = new ComparerClasses.CompareFilePath(); return ComparerFilePath; }

        public class ComparerClasses
        {
            public class CompareFileName : IComparer<InsightFile>
            {
                public int Compare(InsightFile a, InsightFile b) { return CompareStatic(a, b); }
                /// <summary>
                /// Names compare with NORMETOString.CompareNormal; a null InsightFile argument
                /// throws, since its field is read directly.
                /// </summary>
                public static int CompareStatic(InsightFile a, InsightFile b) {
                    return NORMETOString.CompareNormal().Compare(a.fileName, b.fileName);
                }
            }
            public class CompareFilePath : IComparer<InsightFile>
            {
                public int Compare(InsightFile a, InsightFile b) { return CompareStatic(a, b); }
                public static int CompareStatic(InsightFile a, InsightFile b)
                {
                    return NORMETOString.CompareNormal().Compare(a.filePath, b.filePath);
                }
            }
        }
    }
}
