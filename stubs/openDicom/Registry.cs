// Stand-in for openDicom's registry: the data element and UID dictionaries the callers load.
using System;
using System.Collections.Generic;
using System.IO;
using openDicom.DataStructure;

namespace openDicom.Registry {
    public enum DictionaryFileFormat {
        BinaryFormat
    }

    public class DataElementDictionaryEntry {
        public Tag Tag;
        public string VR;
        public string Description;

        public DataElementDictionaryEntry(Tag tag, string vr, string description) {
            Tag = tag;
            VR = vr;
            Description = description;
        }
    }

    // Entries are read one a line: the tag "(gggg,eeee)", the value representation and the description,
    // separated by tabs; lines of another form are passed over.
    internal static class DictionaryReader {
        internal static IEnumerable<string[]> Read(string fileName) {
            foreach (string line in System.IO.File.ReadAllLines(fileName)) {
                string[] fields = line.Split('\t');

                if (fields.Length >= 2 && fields[0].Trim().Length > 0) {
                    yield return fields;
                }
            }
        }
    }

    public class DataElementDictionary {
        private static DataElementDictionary global;
        private readonly Dictionary<uint, DataElementDictionaryEntry> entries = new Dictionary<uint, DataElementDictionaryEntry>();

        /// <summary>
        /// The format argument is ignored, and the file is always read as the tab-separated text
        /// above, whereas openDicom's BinaryFormat reads its binary dictionary files.
        /// </summary>
        public void LoadFrom(string fileName, DictionaryFileFormat fileFormat) {
            foreach (string[] fields in DictionaryReader.Read(fileName)) {
                Tag tag;

                if (!Tag.TryParse(fields[0].Trim(), out tag)) {
                    continue;
                }

                string vr = fields[1].Trim();
                string description = fields.Length > 2 ? fields[2].Trim() : "";
                entries[tag.Key] = new DataElementDictionaryEntry(tag, vr, description);
            }

            global = this;
        }

        internal static DataElementDictionaryEntry Find(Tag tag) {
            DataElementDictionaryEntry entry = null;

            if (global != null) {
                global.entries.TryGetValue(tag.Key, out entry);
            }

            return entry;
        }
    }

    public class UidDictionary {
        private readonly Dictionary<string, string> entries = new Dictionary<string, string>();

        /// <summary>
        /// As in DataElementDictionary, the format argument is ignored here, and lines are read as
        /// tab-separated text.
        /// </summary>
        public void LoadFrom(string fileName, DictionaryFileFormat fileFormat) {
            foreach (string[] fields in DictionaryReader.Read(fileName)) {
                entries[fields[0].Trim()] = fields[1].Trim();
            }
        }
    }
}
