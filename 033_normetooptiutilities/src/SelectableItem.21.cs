/*
 * Holds class-wide lookup data for SelectableItem: code-system identifier strings, two fixed
 * mapping tables built from array initializers, and a long run of caches for coded value sets.
 * Most caches come as a trio: a bool flag that starts false, a distinct readonly lock object, and
 * a storage field (list, array, nested list or DataTable) that starts null. Nothing here fills
 * that storage, so each cache stays empty until other code assigns it. The two mapping tables, by
 * contrast, are allocated when the type's static fields are initialized, together with every lock
 * object. Every field is static, so all instances and all threads share one copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using normeto;


namespace normeto.opti.utilities
{
    public partial class SelectableItem : SelectableObject, ICloneable
    {

        /// <summary>
        /// Code-system identifiers are public static fields, not const, so callers read the value
        /// from this class at run time. A const would instead be copied into each calling assembly
        /// when it is compiled. Any code can also assign a new value here, and because a static
        /// field has one copy per type, every later reader in the process sees that change. Nothing
        /// in these declarations saves a changed value, so it lasts only as long as the process.
        /// </summary>
        public static string adminSiteSystem = "HL70163";
        /// <summary>
        /// Stored exactly as written, with no prefix, version or padding. In C#, == and
        /// string.Equals without options compare ordinally and by case. A value that differs only
        /// in letter case or has trailing spaces is therefore a different string, and it will not
        /// match this identifier.
        /// </summary>
        public static string immzObservationSystem = "LN";
        /// <summary>
        /// Declared beside the other system names, so its initializer runs during the same static
        /// initialization. That happens before any of these fields is first read, so a reader never
        /// sees it null unless some code assigns null later.
        /// </summary>
        public static string immzInfSourceSystem = "NIP001";
        /// <summary>
        /// Each identifier is an independent field, even where two values look alike in form.
        /// Assigning one leaves the others unchanged, because nothing in these declarations ties
        /// them together or derives one from another.
        /// </summary>
        public static string refusalSystem = "NIP002"; 
        /// <summary>
        /// Matching is by exact spelling. With ordinal comparison, an upper-case and a lower-case
        /// form of this literal are distinct strings, so any new sibling identifier must use the
        /// same casing as the text it is compared with.
        /// </summary>
        public static string relationshipSystem = "HL70063";
        /// <summary>
        /// Named for UCUM, the units-of-measure code system. The unit caches further down (ucumDt,
        /// ucumArr and the two ucum sorted lists) are separate fields, and no declaration here
        /// links their contents to this identifier. A change to one is not reflected in the others.
        /// </summary>
        public static string ucumSystem = "UCUM";
        /// <summary>
        /// The value contains a space and a hyphen, and both are part of the string that any
        /// equality test will compare. ISO 639-2 is the standard whose three-letter language codes
        /// fill the first column of langLinking below, while that table's second column holds the
        /// two-letter codes.
        /// </summary>
        public static string languageCodeSystem = "ISO 639-2";

        /// <summary>
        /// Private static and null at first, so one comparer serves every caller once it is
        /// assigned. List&lt;T&gt;.Sort(IComparer&lt;T&gt;) given a null comparer falls back to
        /// Comparer&lt;SelectableItem&gt;.Default. That default throws InvalidOperationException if
        /// SelectableItem does not implement IComparable, so a sort that goes through this field
        /// needs the field assigned first.
        /// </summary>
        private static IComparer<SelectableItem> CodeComparer = null;
        /// <summary>
        /// A separate field from CodeComparer, so assigning one does not set the other. Sorting the
        /// same items by text therefore depends on this field being set on its own. Both are
        /// static, so a comparer assigned once affects every later sort that reads it, on any
        /// thread.
        /// </summary>
        private static IComparer<SelectableItem> TextComparer = null;

        /// <summary>
        /// First of many cache trios: a bool flag, a lock object and the storage field. The flag
        /// starts false and the list starts null, so no facility-type data exists when the type
        /// loads. The flag and the list are two separate fields, so a thread can see one change
        /// before the other. Reads and writes of the pair only line up when they happen under the
        /// same lock.
        /// </summary>
        private static bool facilityTypeCodeSortedList_isInit = false;
        /// <summary>
        /// One object per type. readonly means the reference can never be replaced, so every lock
        /// statement on this field uses the same monitor. It is a distinct new object, so locking
        /// it blocks only code that locks this exact object, and never code filling any other
        /// cache.
        /// </summary>
        private static readonly object facilityTypeCodeSortedList_lockObj = new object();
        /// <summary>
        /// Null until assigned, not an empty list. A reader that tests only Count before assignment
        /// gets a NullReferenceException, so null and empty are two different states here. Once
        /// assigned, the list stays reachable for the life of the process, because static fields
        /// are garbage-collection roots.
        /// </summary>
        private static List<SelectableItem> facilityTypeCodeSortedList = null;

        /// <summary>
        /// Same trio shape, for the observation-identifier list. Each list has its own lock, so
        /// filling this list never waits on the facility-type list, and the reverse is also true.
        /// Its flag and its storage start false and null on their own.
        /// </summary>
        private static bool obsIdentCodeSortedList_isInit = false;
        private static readonly object obsIdentCodeSortedList_lockObj = new object();
        private static List<SelectableItem> obsIdentCodeSortedList = null;

        /// <summary>
        /// Two-column table in which each row is {three-letter code, two-letter code}. Rows run
        /// mostly in alphabetical order by the first column, but 'fre' is followed by 'fra', and
        /// both map to 'fr'. The first column is therefore not strictly sorted, and a binary search
        /// over it can miss one of these two rows. A top-to-bottom search for 'ger' returns 'de'. A
        /// reverse search for 'fr' meets 'fre' first. The array and its rows are allocated during
        /// static initialization.
        /// </summary>
        public static string[][] langLinking = new string[][]
        {
            new string[] {"aar", "aa"},
            new string[] {"abk", "ab"},
            new string[] {"afr", "af"},
            new string[] {"aka", "ak"},
            new string[] {"alb", "sq"},
            new string[] {"amh", "am"},
            new string[] {"ara", "ar"},
            new string[] {"arg", "an"},
            new string[] {"arm", "hy"},
            new string[] {"asm", "as"},
            new string[] {"ava", "av"},
            new string[] {"ave", "ae"},
            new string[] {"aym", "ay"},
            new string[] {"aze", "az"},
            new string[] {"bak", "ba"},
            new string[] {"bam", "bm"},
            new string[] {"baq", "eu"},
            new string[] {"bel", "be"},
            new string[] {"ben", "bn"},
            new string[] {"bih", "bh"},
            new string[] {"bis", "bi"},
            new string[] {"bos", "bs"},
            new string[] {"bre", "br"},
            new string[] {"bul", "bg"},
            new string[] {"bur", "my"},
            new string[] {"cat", "ca"},
            new string[] {"cha", "ch"},
            new string[] {"che", "ce"},
            new string[] {"chi", "zh"},
            new string[] {"chu", "cu"},
            new string[] {"chv", "cv"},
            new string[] {"cor", "kw"},
            new string[] {"cos", "co"},
            new string[] {"cre", "cr"},
            new string[] {"cze", "cs"},
            new string[] {"dan", "da"},
            new string[] {"div", "dv"},
            new string[] {"dut", "nl"},
            new string[] {"dzo", "dz"},
            new string[] {"eng", "en"},
            new string[] {"epo", "eo"},
            new string[] {"est", "et"},
            new string[] {"ewe", "ee"},
            new string[] {"fao", "fo"},
            new string[] {"fij", "fj"},
            new string[] {"fin", "fi"},
            new string[] {"fre", "fr"},
            new string[] {"fra", "fr"},
            new string[] {"fry", "fy"},
            new string[] {"ful", "ff"},
            new string[] {"geo", "ka"},
            new string[] {"ger", "de"},
            new string[] {"gla", "gd"},
            new string[] {"gle", "ga"},
            new string[] {"glg", "gl"},
            new string[] {"glv", "gv"},
            new string[] {"gre", "el"},
            new string[] {"grn", "gn"},
            new string[] {"guj", "gu"},
            new string[] {"hat", "ht"},
            new string[] {"hau", "ha"},
            new string[] {"heb", "he"},
            new string[] {"her", "hz"},
            new string[] {"hin", "hi"},
            new string[] {"hmo", "ho"},
            new string[] {"hrv", "hr"},
            new string[] {"hun", "hu"},
            new string[] {"ibo", "ig"},
            new string[] {"ice", "is"},
            new string[] {"ido", "io"},
            new string[] {"iii", "ii"},
            new string[] {"iku", "iu"},
            new string[] {"ile", "ie"},
            new string[] {"ina", "ia"},
            new string[] {"ind", "id"},
            new string[] {"ipk", "ik"},
            new string[] {"ita", "it"},
            new string[] {"jav", "jv"},
            new string[] {"jpn", "ja"},
            new string[] {"kal", "kl"},
            new string[] {"kan", "kn"},
            new string[] {"kas", "ks"},
            new string[] {"kau", "kr"},
            new string[] {"kaz", "kk"},
            new string[] {"khm", "km"},
            new string[] {"kik", "ki"},
            new string[] {"kin", "rw"},
            new string[] {"kir", "ky"},
            new string[] {"kom", "kv"},
            new string[] {"kon", "kg"},
            new string[] {"kor", "ko"},
            new string[] {"kua", "kj"},
            new string[] {"kur", "ku"},
            new string[] {"lao", "lo"},
            new string[] {"lat", "la"},
            new string[] {"lav", "lv"},
            new string[] {"lim", "li"},
            new string[] {"lin", "ln"},
            new string[] {"lit", "lt"},
            new string[] {"ltz", "lb"},
            new string[] {"lub", "lu"},
            new string[] {"lug", "lg"},
            new string[] {"mac", "mk"},
            new string[] {"mah", "mh"},
            new string[] {"mal", "ml"},
            new string[] {"mao", "mi"},
            new string[] {"mar", "mr"},
            new string[] {"may", "ms"},
            new string[] {"mlg", "mg"},
            new string[] {"mlt", "mt"},
            new string[] {"mon", "mn"},
            new string[] {"nau", "na"},
            new string[] {"nav", "nv"},
            new string[] {"nbl", "nr"},
            new string[] {"nde", "nd"},
            new string[] {"ndo", "ng"},
            new string[] {"nep", "ne"},
            new string[] {"nno", "nn"},
            new string[] {"nob", "nb"},
            new string[] {"nor", "no"},
            new string[] {"nya", "ny"},
            new string[] {"oci", "oc"},
            new string[] {"oji", "oj"},
            new string[] {"ori", "or"},
            new string[] {"orm", "om"},
            new string[] {"oss", "os"},
            new string[] {"pan", "pa"},
            new string[] {"per", "fa"},
            new string[] {"pli", "pi"},
            new string[] {"pol", "pl"},
            new string[] {"por", "pt"},
            new string[] {"pus", "ps"},
            new string[] {"que", "qu"},
            new string[] {"roh", "rm"},
            new string[] {"rum", "ro"},
            new string[] {"run", "rn"},
            new string[] {"rus", "ru"},
            new string[] {"sag", "sg"},
            new string[] {"san", "sa"},
            new string[] {"sin", "si"},
            new string[] {"slo", "sk"},
            new string[] {"slv", "sl"},
            new string[] {"sme", "se"},
            new string[] {"smo", "sm"},
            new string[] {"sna", "sn"},
            new string[] {"snd", "sd"},
            new string[] {"som", "so"},
            new string[] {"sot", "st"},
            new string[] {"spa", "es"},
            new string[] {"srd", "sc"},
            new string[] {"srp", "sr"},
            new string[] {"ssw", "ss"},
            new string[] {"sun", "su"},
            new string[] {"swa", "sw"},
            new string[] {"swe", "sv"},
            new string[] {"tah", "ty"},
            new string[] {"tam", "ta"},
            new string[] {"tat", "tt"},
            new string[] {"tel", "te"},
            new string[] {"tgk", "tg"},
            new string[] {"tgl", "tl"},
            new string[] {"tha", "th"},
            new string[] {"tib", "bo"},
            new string[] {"tir", "ti"},
            new string[] {"ton", "to"},
            new string[] {"tsn", "tn"},
            new string[] {"tso", "ts"},
            new string[] {"tuk", "tk"},
            new string[] {"tur", "tr"},
            new string[] {"twi", "tw"},
            new string[] {"uig", "ug"},
            new string[] {"ukr", "uk"},
            new string[] {"urd", "ur"},
            new string[] {"uzb", "uz"},
            new string[] {"ven", "ve"},
            new string[] {"vie", "vi"},
            new string[] {"vol", "vo"},
            new string[] {"wel", "cy"},
            new string[] {"wln", "wa"},
            new string[] {"wol", "wo"},
            new string[] {"xho", "xh"},
            new string[] {"yid", "yi"},
            new string[] {"yor", "yo"},
            new string[] {"zha", "za"},
            new string[] {"zul", "zu"}
        };
        public static string[][] linking = new string[][]
        {
            new string[] {"1000-9", "R"},
            new string[] {"1002-5", "R1"},
            new string[] {"2028-9", "R2"},
            new string[] {"2054-5", "R3"},
            new string[] {"2076-8", "R4"},
            new string[] {"2106-3", "R5"},
            new string[] {"2131-1", "R9"},
            new string[] {"2133-7", "E"},
            new string[] {"2135-2", "E1"},
            new string[] {"2186-5", "E2"},
            new string[] {"ASKU", "E3"},
            new string[] {"U", "E4"},
            new string[] {"1004-1", "R1.01"},
            new string[] {"1006-6", "R1.01.001"},
            new string[] {"1008-2", "R1.01.002"},
            new string[] {"1010-8", "R1.01.003"},
            new string[] {"1011-6", "R1.01.003.001"},
            new string[] {"1012-4", "R1.01.003.002"},
            new string[] {"1013-2", "R1.01.003.003"},
            new string[] {"1014-0", "R1.01.003.004"},
            new string[] {"1015-7", "R1.01.003.005"},
            new string[] {"1016-5", "R1.01.003.006"},
            new string[] {"1017-3", "R1.01.003.007"},
            new string[] {"1018-1", "R1.01.003.008"},
            new string[] {"1019-9", "R1.01.003.009"},
            new string[] {"1021-5", "R1.01.004"},
            new string[] {"1022-3", "R1.01.004.001"},
            new string[] {"1023-1", "R1.01.004.002"},
            new string[] {"1024-9", "R1.01.004.003"},
            new string[] {"1026-4", "R1.01.005"},
            new string[] {"1028-0", "R1.01.006"},
            new string[] {"1030-6", "R1.01.007"},
            new string[] {"1031-4", "R1.01.007.001"},
            new string[] {"1033-0", "R1.01.008"},
            new string[] {"1035-5", "R1.01.009"},
            new string[] {"1037-1", "R1.01.010"},
            new string[] {"1039-7", "R1.01.011"},
            new string[] {"1041-3", "R1.01.012"},
            new string[] {"1042-1", "R1.01.012.001"},
            new string[] {"1044-7", "R1.01.013"},
            new string[] {"1045-4", "R1.01.013.001"},
            new string[] {"1046-2", "R1.01.013.002"},
            new string[] {"1047-0", "R1.01.013.003"},
            new string[] {"1048-8", "R1.01.013.004"},
            new string[] {"1049-6", "R1.01.013.005"},
            new string[] {"1050-4", "R1.01.013.006"},
            new string[] {"1051-2", "R1.01.013.007"},
            new string[] {"1053-8", "R1.01.014"},
            new string[] {"1054-6", "R1.01.014.001"},
            new string[] {"1055-3", "R1.01.014.002"},
            new string[] {"1056-1", "R1.01.014.003"},
            new string[] {"1057-9", "R1.01.014.004"},
            new string[] {"1058-7", "R1.01.014.005"},
            new string[] {"1059-5", "R1.01.014.006"},
            new string[] {"1060-3", "R1.01.014.007"},
            new string[] {"1061-1", "R1.01.014.008"},
            new string[] {"1062-9", "R1.01.014.009"},
            new string[] {"1063-7", "R1.01.014.010"},
            new string[] {"1064-5", "R1.01.014.011"},
            new string[] {"1065-2", "R1.01.014.012"},
            new string[] {"1066-0", "R1.01.014.013"},
            new string[] {"1068-6", "R1.01.015"},
            new string[] {"1069-4", "R1.01.015.001"},
            new string[] {"1070-2", "R1.01.015.002"},
            new string[] {"1071-0", "R1.01.015.003"},
            new string[] {"1072-8", "R1.01.015.004"},
            new string[] {"1073-6", "R1.01.015.005"},
            new string[] {"1074-4", "R1.01.015.006"},
            new string[] {"1076-9", "R1.01.016"},
            new string[] {"1078-5", "R1.01.017"},
            new string[] {"1080-1", "R1.01.018"},
            new string[] {"1082-7", "R1.01.019"},
            new string[] {"1083-5", "R1.01.019.001"},
            new string[] {"1084-3", "R1.01.019.002"},
            new string[] {"1086-8", "R1.01.020"},
            new string[] {"1088-4", "R1.01.021"},
            new string[] {"1089-2", "R1.01.021.001"},
            new string[] {"1090-0", "R1.01.021.002"},
            new string[] {"1091-8", "R1.01.021.003"},
            new string[] {"1092-6", "R1.01.021.004"},
            new string[] {"1093-4", "R1.01.021.005"},
            new string[] {"1094-2", "R1.01.021.006"},
            new string[] {"1095-9", "R1.01.021.007"},
            new string[] {"1096-7", "R1.01.021.008"},
            new string[] {"1097-5", "R1.01.021.009"},
            new string[] {"1098-3", "R1.01.021.010"},
            new string[] {"1100-7", "R1.01.022"},
            new string[] {"1102-3", "R1.01.023"},
            new string[] {"1103-1", "R1.01.023.001"},
            new string[] {"1104-9", "R1.01.023.002"},
            new string[] {"1106-4", "R1.01.024"},
            new string[] {"1108-0", "R1.01.025"},
            new string[] {"1109-8", "R1.01.025.001"},
            new string[] {"1110-6", "R1.01.025.002"},
            new string[] {"1112-2", "R1.01.026"},
            new string[] {"1114-8", "R1.01.027"},
            new string[] {"1115-5", "R1.01.027.001"},
            new string[] {"1116-3", "R1.01.027.002"},
            new string[] {"1117-1", "R1.01.027.003"},
            new string[] {"1118-9", "R1.01.027.004"},
            new string[] {"1119-7", "R1.01.027.005"},
            new string[] {"1120-5", "R1.01.027.006"},
            new string[] {"1121-3", "R1.01.027.007"},
            new string[] {"1123-9", "R1.01.028"},
            new string[] {"1124-7", "R1.01.028.001"},
            new string[] {"1125-4", "R1.01.028.002"},
            new string[] {"1126-2", "R1.01.028.003"},
            new string[] {"1127-0", "R1.01.028.004"},
            new string[] {"1128-8", "R1.01.028.005"},
            new string[] {"1129-6", "R1.01.028.006"},
            new string[] {"1130-4", "R1.01.028.007"},
            new string[] {"1131-2", "R1.01.028.008"},
            new string[] {"1132-0", "R1.01.028.009"},
            new string[] {"1133-8", "R1.01.028.010"},
            new string[] {"1134-6", "R1.01.028.011"},
            new string[] {"1135-3", "R1.01.028.012"},
            new string[] {"1136-1", "R1.01.028.013"},
            new string[] {"1137-9", "R1.01.028.014"},
            new string[] {"1138-7", "R1.01.028.015"},
            new string[] {"1139-5", "R1.01.028.016"},
            new string[] {"1140-3", "R1.01.028.017"},
            new string[] {"1141-1", "R1.01.028.018"},
            new string[] {"1142-9", "R1.01.028.019"},
            new string[] {"1143-7", "R1.01.028.020"},
            new string[] {"1144-5", "R1.01.028.021"},
            new string[] {"1145-2", "R1.01.028.022"},
            new string[] {"1146-0", "R1.01.028.023"},
            new string[] {"1147-8", "R1.01.028.024"},
            new string[] {"1148-6", "R1.01.028.025"},
            new string[] {"1150-2", "R1.01.029"},
            new string[] {"1151-0", "R1.01.029.001"},
            new string[] {"1153-6", "R1.01.030"},
            new string[] {"1155-1", "R1.01.031"},
            new string[] {"1156-9", "R1.01.031.001"},
            new string[] {"1157-7", "R1.01.031.002"},
            new string[] {"1158-5", "R1.01.031.003"},
            new string[] {"1159-3", "R1.01.031.004"},
            new string[] {"1160-1", "R1.01.031.005"},
            new string[] {"1162-7", "R1.01.032"},
            new string[] {"1163-5", "R1.01.032.001"},
            new string[] {"1165-0", "R1.01.033"},
            new string[] {"1167-6", "R1.01.034"},
            new string[] {"1169-2", "R1.01.035"},
            new string[] {"1171-8", "R1.01.036"},
            new string[] {"1173-4", "R1.01.037"},
            new string[] {"1175-9", "R1.01.038"},
            new string[] {"1176-7", "R1.01.038.001"},
            new string[] {"1178-3", "R1.01.039"},
            new string[] {"1180-9", "R1.01.040"},
            new string[] {"1182-5", "R1.01.041"},
            new string[] {"1184-1", "R1.01.042"},
            new string[] {"1186-6", "R1.01.043"},
            new string[] {"1187-4", "R1.01.043.001"},
            new string[] {"1189-0", "R1.01.044"},
            new string[] {"1191-6", "R1.01.045"},
            new string[] {"1193-2", "R1.01.046"},
            new string[] {"1194-0", "R1.01.046.001"},
            new string[] {"1195-7", "R1.01.046.002"},
            new string[] {"1196-5", "R1.01.046.003"},
            new string[] {"1197-3", "R1.01.046.004"},
            new string[] {"1198-1", "R1.01.046.005"},
            new string[] {"1199-9", "R1.01.046.006"},
            new string[] {"1200-5", "R1.01.046.007"},
            new string[] {"1201-3", "R1.01.046.008"},
            new string[] {"1202-1", "R1.01.046.009"},
            new string[] {"1203-9", "R1.01.046.010"},
            new string[] {"1204-7", "R1.01.046.011"},
            new string[] {"1205-4", "R1.01.046.012"},
            new string[] {"1207-0", "R1.01.047"},
            new string[] {"1209-6", "R1.01.048"},
            new string[] {"1211-2", "R1.01.049"},
            new string[] {"1212-0", "R1.01.049.001"},
            new string[] {"1214-6", "R1.01.050"},
            new string[] {"1215-3", "R1.01.050.001"},
            new string[] {"1216-1", "R1.01.050.002"},
            new string[] {"1217-9", "R1.01.050.003"},
            new string[] {"1218-7", "R1.01.050.004"},
            new string[] {"1219-5", "R1.01.050.005"},
            new string[] {"1220-3", "R1.01.050.006"},
            new string[] {"1222-9", "R1.01.051"},
            new string[] {"1223-7", "R1.01.051.001"},
            new string[] {"1224-5", "R1.01.051.002"},
            new string[] {"1225-2", "R1.01.051.003"},
            new string[] {"1226-0", "R1.01.051.004"},
            new string[] {"1227-8", "R1.01.051.005"},
            new string[] {"1228-6", "R1.01.051.006"},
            new string[] {"1229-4", "R1.01.051.007"},
            new string[] {"1230-2", "R1.01.051.008"},
            new string[] {"1231-0", "R1.01.051.009"},
            new string[] {"1233-6", "R1.01.052"},
            new string[] {"1234-4", "R1.01.052.001"},
            new string[] {"1235-1", "R1.01.052.002"},
            new string[] {"1236-9", "R1.01.052.003"},
            new string[] {"1237-7", "R1.01.052.004"},
            new string[] {"1238-5", "R1.01.052.005"},
            new string[] {"1239-3", "R1.01.052.006"},
            new string[] {"1240-1", "R1.01.052.007"},
            new string[] {"1241-9", "R1.01.052.008"},
            new string[] {"1242-7", "R1.01.052.009"},
            new string[] {"1243-5", "R1.01.052.010"},
            new string[] {"1244-3", "R1.01.052.011"},
            new string[] {"1245-0", "R1.01.052.012"},
            new string[] {"1246-8", "R1.01.052.013"},
            new string[] {"1247-6", "R1.01.052.014"},
            new string[] {"1248-4", "R1.01.052.015"},
            new string[] {"1250-0", "R1.01.053"},
            new string[] {"1252-6", "R1.01.054"},
            new string[] {"1254-2", "R1.01.055"},
            new string[] {"1256-7", "R1.01.056"},
            new string[] {"1258-3", "R1.01.057"},
            new string[] {"1260-9", "R1.01.058"},
            new string[] {"1262-5", "R1.01.059"},
            new string[] {"1264-1", "R1.01.060"},
            new string[] {"1265-8", "R1.01.060.001"},
            new string[] {"1267-4", "R1.01.061"},
            new string[] {"1269-0", "R1.01.062"},
            new string[] {"1271-6", "R1.01.063"},
            new string[] {"1272-4", "R1.01.063.001"},
            new string[] {"1273-2", "R1.01.063.002"},
            new string[] {"1275-7", "R1.01.064"},
            new string[] {"1277-3", "R1.01.065"},
            new string[] {"1279-9", "R1.01.066"},
            new string[] {"1281-5", "R1.01.067"},
            new string[] {"1282-3", "R1.01.067.001"},
            new string[] {"1283-1", "R1.01.067.002"},
            new string[] {"1285-6", "R1.01.068"},
            new string[] {"1286-4", "R1.01.068.001"},
            new string[] {"1287-2", "R1.01.068.002"},
            new string[] {"1288-0", "R1.01.068.003"},
            new string[] {"1289-8", "R1.01.068.004"},
            new string[] {"1290-6", "R1.01.068.005"},
            new string[] {"1291-4", "R1.01.068.006"},
            new string[] {"1292-2", "R1.01.068.007"},
            new string[] {"1293-0", "R1.01.068.008"},
            new string[] {"1294-8", "R1.01.068.009"},
            new string[] {"1295-5", "R1.01.068.010"},
            new string[] {"1297-1", "R1.01.069"},
            new string[] {"1299-7", "R1.01.070"},
            new string[] {"1301-1", "R1.01.071"},
            new string[] {"1303-7", "R1.01.072"},
            new string[] {"1305-2", "R1.01.073"},
            new string[] {"1306-0", "R1.01.073.001"},
            new string[] {"1307-8", "R1.01.073.002"},
            new string[] {"1309-4", "R1.01.074"},
            new string[] {"1310-2", "R1.01.074.001"},
            new string[] {"1312-8", "R1.01.075"},
            new string[] {"1313-6", "R1.01.075.001"},
            new string[] {"1314-4", "R1.01.075.002"},
            new string[] {"1315-1", "R1.01.075.003"},
            new string[] {"1317-7", "R1.01.076"},
            new string[] {"1319-3", "R1.01.077"},
            new string[] {"1321-9", "R1.01.078"},
            new string[] {"1323-5", "R1.01.079"},
            new string[] {"1325-0", "R1.01.080"},
            new string[] {"1326-8", "R1.01.080.001"},
            new string[] {"1327-6", "R1.01.080.002"},
            new string[] {"1328-4", "R1.01.080.003"},
            new string[] {"1329-2", "R1.01.080.004"},
            new string[] {"1331-8", "R1.01.081"},
            new string[] {"1332-6", "R1.01.081.001"},
            new string[] {"1333-4", "R1.01.081.002"},
            new string[] {"1334-2", "R1.01.081.003"},
            new string[] {"1335-9", "R1.01.081.004"},
            new string[] {"1336-7", "R1.01.081.005"},
            new string[] {"1337-5", "R1.01.081.006"},
            new string[] {"1338-3", "R1.01.081.007"},
            new string[] {"1340-9", "R1.01.082"},
            new string[] {"1342-5", "R1.01.083"},
            new string[] {"1344-1", "R1.01.084"},
            new string[] {"1345-8", "R1.01.084.001"},
            new string[] {"1346-6", "R1.01.084.002"},
            new string[] {"1348-2", "R1.01.085"},
            new string[] {"1350-8", "R1.01.086"},
            new string[] {"1352-4", "R1.01.087"},
            new string[] {"1354-0", "R1.01.088"},
            new string[] {"1356-5", "R1.01.089"},
            new string[] {"1358-1", "R1.01.090"},
            new string[] {"1359-9", "R1.01.090.001"},
            new string[] {"1360-7", "R1.01.090.002"},
            new string[] {"1361-5", "R1.01.090.003"},
            new string[] {"1363-1", "R1.01.091"},
            new string[] {"1365-6", "R1.01.092"},
            new string[] {"1366-4", "R1.01.092.001"},
            new string[] {"1368-0", "R1.01.093"},
            new string[] {"1370-6", "R1.01.094"},
            new string[] {"1372-2", "R1.01.095"},
            new string[] {"1374-8", "R1.01.096"},
            new string[] {"1376-3", "R1.01.097"},
            new string[] {"1378-9", "R1.01.098"},
            new string[] {"1380-5", "R1.01.099"},
            new string[] {"1382-1", "R1.01.100"},
            new string[] {"1383-9", "R1.01.100.001"},
            new string[] {"1384-7", "R1.01.100.002"},
            new string[] {"1385-4", "R1.01.100.003"},
            new string[] {"1387-0", "R1.01.101"},
            new string[] {"1389-6", "R1.01.102"},
            new string[] {"1391-2", "R1.01.103"},
            new string[] {"1392-0", "R1.01.103.001"},
            new string[] {"1393-8", "R1.01.103.002"},
            new string[] {"1394-6", "R1.01.103.003"},
            new string[] {"1395-3", "R1.01.103.004"},
            new string[] {"1396-1", "R1.01.103.005"},
            new string[] {"1397-9", "R1.01.103.006"},
            new string[] {"1398-7", "R1.01.103.007"},
            new string[] {"1399-5", "R1.01.103.008"},
            new string[] {"1400-1", "R1.01.103.009"},
            new string[] {"1401-9", "R1.01.103.010"},
            new string[] {"1403-5", "R1.01.104"},
            new string[] {"1405-0", "R1.01.105"},
            new string[] {"1407-6", "R1.01.106"},
            new string[] {"1409-2", "R1.01.107"},
            new string[] {"1411-8", "R1.01.108"},
            new string[] {"1412-6", "R1.01.108.001"},
            new string[] {"1413-4", "R1.01.108.002"},
            new string[] {"1414-2", "R1.01.108.003"},
            new string[] {"1416-7", "R1.01.109"},
            new string[] {"1417-5", "R1.01.109.001"},
            new string[] {"1418-3", "R1.01.109.002"},
            new string[] {"1419-1", "R1.01.109.003"},
            new string[] {"1420-9", "R1.01.109.004"},
            new string[] {"1421-7", "R1.01.109.005"},
            new string[] {"1422-5", "R1.01.109.006"},
            new string[] {"1423-3", "R1.01.109.007"},
            new string[] {"1424-1", "R1.01.109.008"},
            new string[] {"1425-8", "R1.01.109.009"},
            new string[] {"1426-6", "R1.01.109.010"},
            new string[] {"1427-4", "R1.01.109.011"},
            new string[] {"1428-2", "R1.01.109.012"},
            new string[] {"1429-0", "R1.01.109.013"},
            new string[] {"1430-8", "R1.01.109.014"},
            new string[] {"1431-6", "R1.01.109.015"},
            new string[] {"1432-4", "R1.01.109.016"},
            new string[] {"1433-2", "R1.01.109.017"},
            new string[] {"1434-0", "R1.01.109.018"},
            new string[] {"1435-7", "R1.01.109.019"},
            new string[] {"1436-5", "R1.01.109.020"},
            new string[] {"1437-3", "R1.01.109.021"},
            new string[] {"1439-9", "R1.01.110"},
            new string[] {"1441-5", "R1.01.111"},
            new string[] {"1442-3", "R1.01.111.001"},
            new string[] {"1443-1", "R1.01.111.002"},
            new string[] {"1445-6", "R1.01.112"},
            new string[] {"1446-4", "R1.01.112.001"},
            new string[] {"1448-0", "R1.01.113"},
            new string[] {"1450-6", "R1.01.114"},
            new string[] {"1451-4", "R1.01.114.001"},
            new string[] {"1453-0", "R1.01.115"},
            new string[] {"1454-8", "R1.01.115.001"},
            new string[] {"1456-3", "R1.01.116"},
            new string[] {"1457-1", "R1.01.116.001"},
            new string[] {"1458-9", "R1.01.116.002"},
            new string[] {"1460-5", "R1.01.117"},
            new string[] {"1462-1", "R1.01.118"},
            new string[] {"1464-7", "R1.01.119"},
            new string[] {"1465-4", "R1.01.119.001"},
            new string[] {"1466-2", "R1.01.119.002"},
            new string[] {"1467-0", "R1.01.119.003"},
            new string[] {"1468-8", "R1.01.119.004"},
            new string[] {"1469-6", "R1.01.119.005"},
            new string[] {"1470-4", "R1.01.119.006"},
            new string[] {"1471-2", "R1.01.119.007"},
            new string[] {"1472-0", "R1.01.119.008"},
            new string[] {"1474-6", "R1.01.120"},
            new string[] {"1475-3", "R1.01.120.001"},
            new string[] {"1476-1", "R1.01.120.002"},
            new string[] {"1478-7", "R1.01.121"},
            new string[] {"1479-5", "R1.01.121.001"},
            new string[] {"1480-3", "R1.01.121.002"},
            new string[] {"1481-1", "R1.01.121.003"},
            new string[] {"1482-9", "R1.01.121.004"},
            new string[] {"1483-7", "R1.01.121.005"},
            new string[] {"1484-5", "R1.01.121.006"},
            new string[] {"1485-2", "R1.01.121.007"},
            new string[] {"1487-8", "R1.01.122"},
            new string[] {"1489-4", "R1.01.123"},
            new string[] {"1490-2", "R1.01.123.001"},
            new string[] {"1491-0", "R1.01.123.002"},
            new string[] {"1492-8", "R1.01.123.003"},
            new string[] {"1493-6", "R1.01.123.004"},
            new string[] {"1494-4", "R1.01.123.005"},
            new string[] {"1495-1", "R1.01.123.006"},
            new string[] {"1496-9", "R1.01.123.007"},
            new string[] {"1497-7", "R1.01.123.008"},
            new string[] {"1498-5", "R1.01.123.009"},
            new string[] {"1499-3", "R1.01.123.010"},
            new string[] {"1500-8", "R1.01.123.011"},
            new string[] {"1501-6", "R1.01.123.012"},
            new string[] {"1502-4", "R1.01.123.013"},
            new string[] {"1503-2", "R1.01.123.014"},
            new string[] {"1504-0", "R1.01.123.015"},
            new string[] {"1505-7", "R1.01.123.016"},
            new string[] {"1506-5", "R1.01.123.017"},
            new string[] {"1507-3", "R1.01.123.018"},
            new string[] {"1508-1", "R1.01.123.019"},
            new string[] {"1509-9", "R1.01.123.020"},
            new string[] {"1510-7", "R1.01.123.021"},
            new string[] {"1511-5", "R1.01.123.022"},
            new string[] {"1512-3", "R1.01.123.023"},
            new string[] {"1513-1", "R1.01.123.024"},
            new string[] {"1514-9", "R1.01.123.025"},
            new string[] {"1515-6", "R1.01.123.026"},
            new string[] {"1516-4", "R1.01.123.027"},
            new string[] {"1518-0", "R1.01.124"},
            new string[] {"1519-8", "R1.01.124.001"},
            new string[] {"1520-6", "R1.01.124.002"},
            new string[] {"1521-4", "R1.01.124.003"},
            new string[] {"1522-2", "R1.01.124.004"},
            new string[] {"1523-0", "R1.01.124.005"},
            new string[] {"1524-8", "R1.01.124.006"},
            new string[] {"1525-5", "R1.01.124.007"},
            new string[] {"1526-3", "R1.01.124.008"},
            new string[] {"1527-1", "R1.01.124.009"},
            new string[] {"1528-9", "R1.01.124.010"},
            new string[] {"1529-7", "R1.01.124.011"},
            new string[] {"1530-5", "R1.01.124.012"},
            new string[] {"1531-3", "R1.01.124.013"},
            new string[] {"1532-1", "R1.01.124.014"},
            new string[] {"1533-9", "R1.01.124.015"},
            new string[] {"1534-7", "R1.01.124.016"},
            new string[] {"1535-4", "R1.01.124.017"},
            new string[] {"1536-2", "R1.01.124.018"},
            new string[] {"1537-0", "R1.01.124.019"},
            new string[] {"1538-8", "R1.01.124.020"},
            new string[] {"1539-6", "R1.01.124.021"},
            new string[] {"1541-2", "R1.01.125"},
            new string[] {"1543-8", "R1.01.126"},
            new string[] {"1545-3", "R1.01.127"},
            new string[] {"1547-9", "R1.01.128"},
            new string[] {"1549-5", "R1.01.129"},
            new string[] {"1551-1", "R1.01.130"},
            new string[] {"1552-9", "R1.01.130.001"},
            new string[] {"1553-7", "R1.01.130.002"},
            new string[] {"1554-5", "R1.01.130.003"},
            new string[] {"1556-0", "R1.01.131"},
            new string[] {"1558-6", "R1.01.132"},
            new string[] {"1560-2", "R1.01.133"},
            new string[] {"1562-8", "R1.01.134"},
            new string[] {"1564-4", "R1.01.135"},
            new string[] {"1566-9", "R1.01.136"},
            new string[] {"1567-7", "R1.01.136.001"},
            new string[] {"1568-5", "R1.01.136.002"},
            new string[] {"1569-3", "R1.01.136.003"},
            new string[] {"1570-1", "R1.01.136.004"},
            new string[] {"1571-9", "R1.01.136.005"},
            new string[] {"1573-5", "R1.01.137"},
            new string[] {"1574-3", "R1.01.137.001"},
            new string[] {"1576-8", "R1.01.138"},
            new string[] {"1578-4", "R1.01.139"},
            new string[] {"1579-2", "R1.01.139.001"},
            new string[] {"1580-0", "R1.01.139.002"},
            new string[] {"1582-6", "R1.01.140"},
            new string[] {"1584-2", "R1.01.141"},
            new string[] {"1586-7", "R1.01.142"},
            new string[] {"1587-5", "R1.01.142.001"},
            new string[] {"1588-3", "R1.01.142.002"},
            new string[] {"1589-1", "R1.01.142.003"},
            new string[] {"1590-9", "R1.01.142.004"},
            new string[] {"1591-7", "R1.01.142.005"},
            new string[] {"1592-5", "R1.01.142.006"},
            new string[] {"1593-3", "R1.01.142.007"},
            new string[] {"1594-1", "R1.01.142.008"},
            new string[] {"1595-8", "R1.01.142.009"},
            new string[] {"1596-6", "R1.01.142.010"},
            new string[] {"1597-4", "R1.01.142.011"},
            new string[] {"1598-2", "R1.01.142.012"},
            new string[] {"1599-0", "R1.01.142.013"},
            new string[] {"1600-6", "R1.01.142.014"},
            new string[] {"1602-2", "R1.01.143"},
            new string[] {"1603-0", "R1.01.143.001"},
            new string[] {"1604-8", "R1.01.143.002"},
            new string[] {"1605-5", "R1.01.143.003"},
            new string[] {"1607-1", "R1.01.144"},
            new string[] {"1609-7", "R1.01.145"},
            new string[] {"1610-5", "R1.01.145.001"},
            new string[] {"1611-3", "R1.01.145.002"},
            new string[] {"1612-1", "R1.01.145.003"},
            new string[] {"1613-9", "R1.01.145.004"},
            new string[] {"1614-7", "R1.01.145.005"},
            new string[] {"1615-4", "R1.01.145.006"},
            new string[] {"1616-2", "R1.01.145.007"},
            new string[] {"1617-0", "R1.01.145.008"},
            new string[] {"1618-8", "R1.01.145.009"},
            new string[] {"1619-6", "R1.01.145.010"},
            new string[] {"1620-4", "R1.01.145.011"},
            new string[] {"1621-2", "R1.01.145.012"},
            new string[] {"1622-0", "R1.01.145.013"},
            new string[] {"1623-8", "R1.01.145.014"},
            new string[] {"1624-6", "R1.01.145.015"},
            new string[] {"1625-3", "R1.01.145.016"},
            new string[] {"1626-1", "R1.01.145.017"},
            new string[] {"1627-9", "R1.01.145.018"},
            new string[] {"1628-7", "R1.01.145.019"},
            new string[] {"1629-5", "R1.01.145.020"},
            new string[] {"1630-3", "R1.01.145.021"},
            new string[] {"1631-1", "R1.01.145.022"},
            new string[] {"1632-9", "R1.01.145.023"},
            new string[] {"1633-7", "R1.01.145.024"},
            new string[] {"1634-5", "R1.01.145.025"},
            new string[] {"1635-2", "R1.01.145.026"},
            new string[] {"1636-0", "R1.01.145.027"},
            new string[] {"1637-8", "R1.01.145.028"},
            new string[] {"1638-6", "R1.01.145.029"},
            new string[] {"1639-4", "R1.01.145.030"},
            new string[] {"1640-2", "R1.01.145.031"},
            new string[] {"1641-0", "R1.01.145.032"},
            new string[] {"1643-6", "R1.01.146"},
            new string[] {"1645-1", "R1.01.147"},
            new string[] {"1647-7", "R1.01.148"},
            new string[] {"1649-3", "R1.01.149"},
            new string[] {"1651-9", "R1.01.150"},
            new string[] {"1653-5", "R1.01.151"},
            new string[] {"1654-3", "R1.01.151.001"},
            new string[] {"1655-0", "R1.01.151.002"},
            new string[] {"1656-8", "R1.01.151.003"},
            new string[] {"1657-6", "R1.01.151.004"},
            new string[] {"1659-2", "R1.01.152"},
            new string[] {"1661-8", "R1.01.153"},
            new string[] {"1663-4", "R1.01.154"},
            new string[] {"1665-9", "R1.01.155"},
            new string[] {"1667-5", "R1.01.156"},
            new string[] {"1668-3", "R1.01.156.001"},
            new string[] {"1670-9", "R1.01.157"},
            new string[] {"1671-7", "R1.01.157.001"},
            new string[] {"1672-5", "R1.01.157.002"},
            new string[] {"1673-3", "R1.01.157.003"},
            new string[] {"1675-8", "R1.01.158"},
            new string[] {"1677-4", "R1.01.159"},
            new string[] {"1679-0", "R1.01.160"},
            new string[] {"1680-8", "R1.01.160.001"},
            new string[] {"1681-6", "R1.01.160.002"},
            new string[] {"1683-2", "R1.01.161"},
            new string[] {"1685-7", "R1.01.162"},
            new string[] {"1687-3", "R1.01.163"},
            new string[] {"1688-1", "R1.01.163.001"},
            new string[] {"1689-9", "R1.01.163.002"},
            new string[] {"1690-7", "R1.01.163.003"},
            new string[] {"1692-3", "R1.01.164"},
            new string[] {"1694-9", "R1.01.165"},
            new string[] {"1696-4", "R1.01.166"},
            new string[] {"1697-2", "R1.01.166.001"},
            new string[] {"1698-0", "R1.01.166.002"},
            new string[] {"1700-4", "R1.01.167"},
            new string[] {"1702-0", "R1.01.168"},
            new string[] {"1704-6", "R1.01.169"},
            new string[] {"1705-3", "R1.01.169.001"},
            new string[] {"1707-9", "R1.01.170"},
            new string[] {"1709-5", "R1.01.171"},
            new string[] {"1711-1", "R1.01.172"},
            new string[] {"1712-9", "R1.01.172.001"},
            new string[] {"1713-7", "R1.01.172.002"},
            new string[] {"1715-2", "R1.01.173"},
            new string[] {"1717-8", "R1.01.174"},
            new string[] {"1718-6", "R1.01.174.001"},
            new string[] {"1719-4", "R1.01.174.002"},
            new string[] {"1720-2", "R1.01.174.003"},
            new string[] {"1722-8", "R1.01.175"},
            new string[] {"1724-4", "R1.01.176"},
            new string[] {"1725-1", "R1.01.176.001"},
            new string[] {"1726-9", "R1.01.176.002"},
            new string[] {"1727-7", "R1.01.176.003"},
            new string[] {"1728-5", "R1.01.176.004"},
            new string[] {"1729-3", "R1.01.176.005"},
            new string[] {"1730-1", "R1.01.176.006"},
            new string[] {"1731-9", "R1.01.176.007"},
            new string[] {"1732-7", "R1.01.177"},
            new string[] {"1733-5", "R1.01.177.001"},
            new string[] {"1735-0", "R1.02"},
            new string[] {"1737-6", "R1.02.001"},
            new string[] {"1739-2", "R1.02.001.001"},
            new string[] {"1740-0", "R1.02.001.001.001"},
            new string[] {"1741-8", "R1.02.001.001.002"},
            new string[] {"1742-6", "R1.02.001.001.003"},
            new string[] {"1743-4", "R1.02.001.001.004"},
            new string[] {"1744-2", "R1.02.001.001.005"},
            new string[] {"1745-9", "R1.02.001.001.006"},
            new string[] {"1746-7", "R1.02.001.001.007"},
            new string[] {"1747-5", "R1.02.001.001.008"},
            new string[] {"1748-3", "R1.02.001.001.009"},
            new string[] {"1749-1", "R1.02.001.001.010"},
            new string[] {"1750-9", "R1.02.001.001.011"},
            new string[] {"1751-7", "R1.02.001.001.012"},
            new string[] {"1752-5", "R1.02.001.001.013"},
            new string[] {"1753-3", "R1.02.001.001.014"},
            new string[] {"1754-1", "R1.02.001.001.015"},
            new string[] {"1755-8", "R1.02.001.001.016"},
            new string[] {"1756-6", "R1.02.001.001.017"},
            new string[] {"1757-4", "R1.02.001.001.018"},
            new string[] {"1758-2", "R1.02.001.001.019"},
            new string[] {"1759-0", "R1.02.001.001.020"},
            new string[] {"1760-8", "R1.02.001.001.021"},
            new string[] {"1761-6", "R1.02.001.001.022"},
            new string[] {"1762-4", "R1.02.001.001.023"},
            new string[] {"1763-2", "R1.02.001.001.024"},
            new string[] {"1764-0", "R1.02.001.001.025"},
            new string[] {"1765-7", "R1.02.001.001.026"},
            new string[] {"1766-5", "R1.02.001.001.027"},
            new string[] {"1767-3", "R1.02.001.001.028"},
            new string[] {"1768-1", "R1.02.001.001.029"},
            new string[] {"1769-9", "R1.02.001.001.030"},
            new string[] {"1770-7", "R1.02.001.001.031"},
            new string[] {"1771-5", "R1.02.001.001.032"},
            new string[] {"1772-3", "R1.02.001.001.033"},
            new string[] {"1773-1", "R1.02.001.001.034"},
            new string[] {"1774-9", "R1.02.001.001.035"},
            new string[] {"1775-6", "R1.02.001.001.036"},
            new string[] {"1776-4", "R1.02.001.001.037"},
            new string[] {"1777-2", "R1.02.001.001.038"},
            new string[] {"1778-0", "R1.02.001.001.039"},
            new string[] {"1779-8", "R1.02.001.001.040"},
            new string[] {"1780-6", "R1.02.001.001.041"},
            new string[] {"1781-4", "R1.02.001.001.042"},
            new string[] {"1782-2", "R1.02.001.001.043"},
            new string[] {"1783-0", "R1.02.001.001.044"},
            new string[] {"1784-8", "R1.02.001.001.045"},
            new string[] {"1785-5", "R1.02.001.001.046"},
            new string[] {"1786-3", "R1.02.001.001.047"},
            new string[] {"1787-1", "R1.02.001.001.048"},
            new string[] {"1788-9", "R1.02.001.001.049"},
            new string[] {"1789-7", "R1.02.001.001.050"},
            new string[] {"1790-5", "R1.02.001.001.051"},
            new string[] {"1791-3", "R1.02.001.001.052"},
            new string[] {"1792-1", "R1.02.001.001.053"},
            new string[] {"1793-9", "R1.02.001.001.054"},
            new string[] {"1794-7", "R1.02.001.001.055"},
            new string[] {"1795-4", "R1.02.001.001.056"},
            new string[] {"1796-2", "R1.02.001.001.057"},
            new string[] {"1797-0", "R1.02.001.001.058"},
            new string[] {"1798-8", "R1.02.001.001.059"},
            new string[] {"1799-6", "R1.02.001.001.060"},
            new string[] {"1800-2", "R1.02.001.001.061"},
            new string[] {"1801-0", "R1.02.001.001.062"},
            new string[] {"1802-8", "R1.02.001.001.063"},
            new string[] {"1803-6", "R1.02.001.001.064"},
            new string[] {"1804-4", "R1.02.001.001.065"},
            new string[] {"1805-1", "R1.02.001.001.066"},
            new string[] {"1806-9", "R1.02.001.001.067"},
            new string[] {"1807-7", "R1.02.001.001.068"},
            new string[] {"1808-5", "R1.02.001.001.069"},
            new string[] {"1809-3", "R1.02.001.001.070"},
            new string[] {"1811-9", "R1.02.001.002"},
            new string[] {"1813-5", "R1.02.001.002.001"},
            new string[] {"1814-3", "R1.02.001.002.001.001"},
            new string[] {"1815-0", "R1.02.001.002.001.002"},
            new string[] {"1816-8", "R1.02.001.002.001.003"},
            new string[] {"1817-6", "R1.02.001.002.001.004"},
            new string[] {"1818-4", "R1.02.001.002.001.005"},
            new string[] {"1819-2", "R1.02.001.002.001.006"},
            new string[] {"1820-0", "R1.02.001.002.001.007"},
            new string[] {"1821-8", "R1.02.001.002.001.008"},
            new string[] {"1822-6", "R1.02.001.002.001.009"},
            new string[] {"1823-4", "R1.02.001.002.001.010"},
            new string[] {"1824-2", "R1.02.001.002.001.011"},
            new string[] {"1825-9", "R1.02.001.002.001.012"},
            new string[] {"1826-7", "R1.02.001.002.001.013"},
            new string[] {"1827-5", "R1.02.001.002.001.014"},
            new string[] {"1828-3", "R1.02.001.002.001.015"},
            new string[] {"1829-1", "R1.02.001.002.001.016"},
            new string[] {"1830-9", "R1.02.001.002.001.017"},
            new string[] {"1831-7", "R1.02.001.002.001.018"},
            new string[] {"1832-5", "R1.02.001.002.001.019"},
            new string[] {"1833-3", "R1.02.001.002.001.020"},
            new string[] {"1834-1", "R1.02.001.002.001.021"},
            new string[] {"1835-8", "R1.02.001.002.001.022"},
            new string[] {"1837-4", "R1.02.001.002.002"},
            new string[] {"1838-2", "R1.02.001.002.002.001"},
            new string[] {"1840-8", "R1.02.002"},
            new string[] {"1842-4", "R1.02.002.001"},
            new string[] {"1844-0", "R1.02.002.002"},
            new string[] {"1845-7", "R1.02.002.002.001"},
            new string[] {"1846-5", "R1.02.002.002.002"},
            new string[] {"1847-3", "R1.02.002.002.003"},
            new string[] {"1848-1", "R1.02.002.002.004"},
            new string[] {"1849-9", "R1.02.002.002.005"},
            new string[] {"1850-7", "R1.02.002.002.006"},
            new string[] {"1851-5", "R1.02.002.002.007"},
            new string[] {"1852-3", "R1.02.002.002.008"},
            new string[] {"1853-1", "R1.02.002.002.009"},
            new string[] {"1854-9", "R1.02.002.002.010"},
            new string[] {"1855-6", "R1.02.002.002.011"},
            new string[] {"1856-4", "R1.02.002.002.012"},
            new string[] {"1857-2", "R1.02.002.002.013"},
            new string[] {"1858-0", "R1.02.002.002.014"},
            new string[] {"1859-8", "R1.02.002.002.015"},
            new string[] {"1860-6", "R1.02.002.002.016"},
            new string[] {"1861-4", "R1.02.002.002.017"},
            new string[] {"1862-2", "R1.02.002.002.018"},
            new string[] {"1863-0", "R1.02.002.002.019"},
            new string[] {"1864-8", "R1.02.002.002.020"},
            new string[] {"1865-5", "R1.02.002.002.021"},
            new string[] {"1866-3", "R1.02.002.002.022"},
            new string[] {"1867-1", "R1.02.002.002.023"},
            new string[] {"1868-9", "R1.02.002.002.024"},
            new string[] {"1869-7", "R1.02.002.002.025"},
            new string[] {"1870-5", "R1.02.002.002.026"},
            new string[] {"1871-3", "R1.02.002.002.027"},
            new string[] {"1872-1", "R1.02.002.002.028"},
            new string[] {"1873-9", "R1.02.002.002.029"},
            new string[] {"1874-7", "R1.02.002.002.030"},
            new string[] {"1875-4", "R1.02.002.002.031"},
            new string[] {"1876-2", "R1.02.002.002.032"},
            new string[] {"1877-0", "R1.02.002.002.033"},
            new string[] {"1878-8", "R1.02.002.002.034"},
            new string[] {"1879-6", "R1.02.002.002.035"},
            new string[] {"1880-4", "R1.02.002.002.036"},
            new string[] {"1881-2", "R1.02.002.002.037"},
            new string[] {"1882-0", "R1.02.002.002.038"},
            new string[] {"1883-8", "R1.02.002.002.039"},
            new string[] {"1884-6", "R1.02.002.002.040"},
            new string[] {"1885-3", "R1.02.002.002.041"},
            new string[] {"1886-1", "R1.02.002.002.042"},
            new string[] {"1887-9", "R1.02.002.002.043"},
            new string[] {"1888-7", "R1.02.002.002.044"},
            new string[] {"1889-5", "R1.02.002.002.045"},
            new string[] {"1891-1", "R1.02.002.003"},
            new string[] {"1892-9", "R1.02.002.003.001"},
            new string[] {"1893-7", "R1.02.002.003.002"},
            new string[] {"1894-5", "R1.02.002.003.003"},
            new string[] {"1896-0", "R1.02.002.004"},
            new string[] {"1897-8", "R1.02.002.004.001"},
            new string[] {"1898-6", "R1.02.002.004.002"},
            new string[] {"1899-4", "R1.02.002.004.003"},
            new string[] {"1900-0", "R1.02.002.004.004"},
            new string[] {"1901-8", "R1.02.002.004.005"},
            new string[] {"1902-6", "R1.02.002.004.006"},
            new string[] {"1903-4", "R1.02.002.004.007"},
            new string[] {"1904-2", "R1.02.002.004.008"},
            new string[] {"1905-9", "R1.02.002.004.009"},
            new string[] {"1906-7", "R1.02.002.004.010"},
            new string[] {"1907-5", "R1.02.002.004.011"},
            new string[] {"1908-3", "R1.02.002.004.012"},
            new string[] {"1909-1", "R1.02.002.004.013"},
            new string[] {"1910-9", "R1.02.002.004.014"},
            new string[] {"1911-7", "R1.02.002.004.015"},
            new string[] {"1912-5", "R1.02.002.004.016"},
            new string[] {"1913-3", "R1.02.002.004.017"},
            new string[] {"1914-1", "R1.02.002.004.018"},
            new string[] {"1915-8", "R1.02.002.004.019"},
            new string[] {"1916-6", "R1.02.002.004.020"},
            new string[] {"1917-4", "R1.02.002.004.021"},
            new string[] {"1918-2", "R1.02.002.004.022"},
            new string[] {"1919-0", "R1.02.002.004.023"},
            new string[] {"1920-8", "R1.02.002.004.024"},
            new string[] {"1921-6", "R1.02.002.004.025"},
            new string[] {"1922-4", "R1.02.002.004.026"},
            new string[] {"1923-2", "R1.02.002.004.027"},
            new string[] {"1924-0", "R1.02.002.004.028"},
            new string[] {"1925-7", "R1.02.002.004.029"},
            new string[] {"1926-5", "R1.02.002.004.030"},
            new string[] {"1927-3", "R1.02.002.004.031"},
            new string[] {"1928-1", "R1.02.002.004.032"},
            new string[] {"1929-9", "R1.02.002.004.033"},
            new string[] {"1930-7", "R1.02.002.004.034"},
            new string[] {"1931-5", "R1.02.002.004.035"},
            new string[] {"1932-3", "R1.02.002.004.036"},
            new string[] {"1933-1", "R1.02.002.004.037"},
            new string[] {"1934-9", "R1.02.002.004.038"},
            new string[] {"1935-6", "R1.02.002.004.039"},
            new string[] {"1936-4", "R1.02.002.004.040"},
            new string[] {"1937-2", "R1.02.002.004.041"},
            new string[] {"1938-0", "R1.02.002.004.042"},
            new string[] {"1939-8", "R1.02.002.004.043"},
            new string[] {"1940-6", "R1.02.002.004.044"},
            new string[] {"1941-4", "R1.02.002.004.045"},
            new string[] {"1942-2", "R1.02.002.004.046"},
            new string[] {"1943-0", "R1.02.002.004.047"},
            new string[] {"1944-8", "R1.02.002.004.048"},
            new string[] {"1945-5", "R1.02.002.004.049"},
            new string[] {"1946-3", "R1.02.002.004.050"},
            new string[] {"1947-1", "R1.02.002.004.051"},
            new string[] {"1948-9", "R1.02.002.004.052"},
            new string[] {"1949-7", "R1.02.002.004.053"},
            new string[] {"1950-5", "R1.02.002.004.054"},
            new string[] {"1951-3", "R1.02.002.004.055"},
            new string[] {"1952-1", "R1.02.002.004.056"},
            new string[] {"1953-9", "R1.02.002.004.057"},
            new string[] {"1954-7", "R1.02.002.004.058"},
            new string[] {"1955-4", "R1.02.002.004.059"},
            new string[] {"1956-2", "R1.02.002.004.060"},
            new string[] {"1957-0", "R1.02.002.004.061"},
            new string[] {"1958-8", "R1.02.002.004.062"},
            new string[] {"1959-6", "R1.02.002.004.063"},
            new string[] {"1960-4", "R1.02.002.004.064"},
            new string[] {"1961-2", "R1.02.002.004.065"},
            new string[] {"1962-0", "R1.02.002.004.066"},
            new string[] {"1963-8", "R1.02.002.004.067"},
            new string[] {"1964-6", "R1.02.002.004.068"},
            new string[] {"1966-1", "R1.02.003"},
            new string[] {"1968-7", "R1.02.003.001"},
            new string[] {"1969-5", "R1.02.003.001.001"},
            new string[] {"1970-3", "R1.02.003.001.002"},
            new string[] {"1972-9", "R1.02.003.002"},
            new string[] {"1973-7", "R1.02.003.002.001"},
            new string[] {"1974-5", "R1.02.003.002.002"},
            new string[] {"1975-2", "R1.02.003.002.003"},
            new string[] {"1976-0", "R1.02.003.002.004"},
            new string[] {"1977-8", "R1.02.003.002.005"},
            new string[] {"1978-6", "R1.02.003.002.006"},
            new string[] {"1979-4", "R1.02.003.002.007"},
            new string[] {"1980-2", "R1.02.003.002.008"},
            new string[] {"1981-0", "R1.02.003.002.009"},
            new string[] {"1982-8", "R1.02.003.002.010"},
            new string[] {"1984-4", "R1.02.003.003"},
            new string[] {"1985-1", "R1.02.003.003.001"},
            new string[] {"1986-9", "R1.02.003.003.002"},
            new string[] {"1987-7", "R1.02.003.003.003"},
            new string[] {"1988-5", "R1.02.003.003.004"},
            new string[] {"1990-1", "R1.02.003.004"},
            new string[] {"1992-7", "R1.02.003.005"},
            new string[] {"1993-5", "R1.02.003.005.001"},
            new string[] {"1994-3", "R1.02.003.005.002"},
            new string[] {"1995-0", "R1.02.003.005.003"},
            new string[] {"1996-8", "R1.02.003.005.004"},
            new string[] {"1997-6", "R1.02.003.005.005"},
            new string[] {"1998-4", "R1.02.003.005.006"},
            new string[] {"1999-2", "R1.02.003.005.007"},
            new string[] {"2000-8", "R1.02.003.005.008"},
            new string[] {"2002-4", "R1.02.003.006"},
            new string[] {"2004-0", "R1.02.003.007"},
            new string[] {"2006-5", "R1.02.003.008"},
            new string[] {"2007-3", "R1.02.003.008.001"},
            new string[] {"2008-1", "R1.02.003.008.002"},
            new string[] {"2009-9", "R1.02.003.008.003"},
            new string[] {"2010-7", "R1.02.003.008.004"},
            new string[] {"2011-5", "R1.02.003.008.005"},
            new string[] {"2012-3", "R1.02.003.008.006"},
            new string[] {"2013-1", "R1.02.003.008.007"},
            new string[] {"2014-9", "R1.02.003.008.008"},
            new string[] {"2015-6", "R1.02.003.008.009"},
            new string[] {"2016-4", "R1.02.003.008.010"},
            new string[] {"2017-2", "R1.02.003.008.011"},
            new string[] {"2018-0", "R1.02.003.008.012"},
            new string[] {"2019-8", "R1.02.003.008.013"},
            new string[] {"2020-6", "R1.02.003.008.014"},
            new string[] {"2021-4", "R1.02.003.008.015"},
            new string[] {"2022-2", "R1.02.003.008.016"},
            new string[] {"2023-0", "R1.02.003.008.017"},
            new string[] {"2024-8", "R1.02.003.008.018"},
            new string[] {"2025-5", "R1.02.003.008.019"},
            new string[] {"2026-3", "R1.02.003.008.020"},
            new string[] {"2029-7", "R2.01"},
            new string[] {"2030-5", "R2.02"},
            new string[] {"2031-3", "R2.03"},
            new string[] {"2032-1", "R2.04"},
            new string[] {"2033-9", "R2.05"},
            new string[] {"2034-7", "R2.06"},
            new string[] {"2035-4", "R2.07"},
            new string[] {"2036-2", "R2.08"},
            new string[] {"2037-0", "R2.09"},
            new string[] {"2038-8", "R2.10"},
            new string[] {"2039-6", "R2.11"},
            new string[] {"2040-4", "R2.12"},
            new string[] {"2041-2", "R2.13"},
            new string[] {"2042-0", "R2.14"},
            new string[] {"2043-8", "R2.15"},
            new string[] {"2044-6", "R2.16"},
            new string[] {"2045-3", "R2.17"},
            new string[] {"2046-1", "R2.18"},
            new string[] {"2047-9", "R2.19"},
            new string[] {"2048-7", "R2.20"},
            new string[] {"2049-5", "R2.21"},
            new string[] {"2050-3", "R2.22"},
            new string[] {"2051-1", "R2.23"},
            new string[] {"2052-9", "R2.24"},
            new string[] {"2056-0", "R3.01"},
            new string[] {"2058-6", "R3.02"},
            new string[] {"2060-2", "R3.03"},
            new string[] {"2061-0", "R3.03.001"},
            new string[] {"2062-8", "R3.03.002"},
            new string[] {"2063-6", "R3.03.003"},
            new string[] {"2064-4", "R3.03.004"},
            new string[] {"2065-1", "R3.03.005"},
            new string[] {"2066-9", "R3.03.006"},
            new string[] {"2067-7", "R3.04"},
            new string[] {"2068-5", "R3.05"},
            new string[] {"2069-3", "R3.06"},
            new string[] {"2070-1", "R3.07"},
            new string[] {"2071-9", "R3.08"},
            new string[] {"2072-7", "R3.09"},
            new string[] {"2073-5", "R3.10"},
            new string[] {"2074-3", "R3.11"},
            new string[] {"2075-0", "R3.12"},
            new string[] {"2078-4", "R4.01"},
            new string[] {"2079-2", "R4.01.001"},
            new string[] {"2080-0", "R4.01.002"},
            new string[] {"2081-8", "R4.01.003"},
            new string[] {"2082-6", "R4.01.004"},
            new string[] {"2083-4", "R4.01.005"},
            new string[] {"2085-9", "R4.02"},
            new string[] {"2086-7", "R4.02.001"},
            new string[] {"2087-5", "R4.02.002"},
            new string[] {"2088-3", "R4.02.003"},
            new string[] {"2089-1", "R4.02.004"},
            new string[] {"2090-9", "R4.02.005"},
            new string[] {"2091-7", "R4.02.006"},
            new string[] {"2092-5", "R4.02.007"},
            new string[] {"2093-3", "R4.02.008"},
            new string[] {"2094-1", "R4.02.009"},
            new string[] {"2095-8", "R4.02.010"},
            new string[] {"2096-6", "R4.02.011"},
            new string[] {"2097-4", "R4.02.012"},
            new string[] {"2098-2", "R4.02.013"},
            new string[] {"2100-6", "R4.03"},
            new string[] {"2101-4", "R4.03.001"},
            new string[] {"2102-2", "R4.03.002"},
            new string[] {"2103-0", "R4.03.003"},
            new string[] {"2104-8", "R4.03.004"},
            new string[] {"2500-7", "R4.04"},
            new string[] {"2108-9", "R5.01"},
            new string[] {"2109-7", "R5.01.001"},
            new string[] {"2110-5", "R5.01.002"},
            new string[] {"2111-3", "R5.01.003"},
            new string[] {"2112-1", "R5.01.004"},
            new string[] {"2113-9", "R5.01.005"},
            new string[] {"2114-7", "R5.01.006"},
            new string[] {"2115-4", "R5.01.007"},
            new string[] {"2116-2", "R5.01.008"},
            new string[] {"2118-8", "R5.02"},
            new string[] {"2119-6", "R5.02.001"},
            new string[] {"2120-4", "R5.02.002"},
            new string[] {"2121-2", "R5.02.003"},
            new string[] {"2122-0", "R5.02.004"},
            new string[] {"2123-8", "R5.02.005"},
            new string[] {"2124-6", "R5.02.006"},
            new string[] {"2125-3", "R5.02.007"},
            new string[] {"2126-1", "R5.02.008"},
            new string[] {"2127-9", "R5.02.009"},
            new string[] {"2129-5", "R5.03"},
            new string[] {"2137-8", "E1.01"},
            new string[] {"2138-6", "E1.01.001"},
            new string[] {"2139-4", "E1.01.002"},
            new string[] {"2140-2", "E1.01.003"},
            new string[] {"2141-0", "E1.01.004"},
            new string[] {"2142-8", "E1.01.005"},
            new string[] {"2143-6", "E1.01.006"},
            new string[] {"2144-4", "E1.01.007"},
            new string[] {"2145-1", "E1.01.008"},
            new string[] {"2146-9", "E1.01.009"},
            new string[] {"2148-5", "E1.02"},
            new string[] {"2149-3", "E1.02.001"},
            new string[] {"2150-1", "E1.02.002"},
            new string[] {"2151-9", "E1.02.003"},
            new string[] {"2152-7", "E1.02.004"},
            new string[] {"2153-5", "E1.02.005"},
            new string[] {"2155-0", "E1.03"},
            new string[] {"2156-8", "E1.03.001"},
            new string[] {"2157-6", "E1.03.002"},
            new string[] {"2158-4", "E1.03.003"},
            new string[] {"2159-2", "E1.03.004"},
            new string[] {"2160-0", "E1.03.005"},
            new string[] {"2161-8", "E1.03.006"},
            new string[] {"2162-6", "E1.03.007"},
            new string[] {"2163-4", "E1.03.008"},
            new string[] {"2165-9", "E1.04"},
            new string[] {"2166-7", "E1.04.001"},
            new string[] {"2167-5", "E1.04.002"},
            new string[] {"2168-3", "E1.04.003"},
            new string[] {"2169-1", "E1.04.004"},
            new string[] {"2170-9", "E1.04.005"},
            new string[] {"2171-7", "E1.04.006"},
            new string[] {"2172-5", "E1.04.007"},
            new string[] {"2173-3", "E1.04.008"},
            new string[] {"2174-1", "E1.04.009"},
            new string[] {"2175-8", "E1.04.010"},
            new string[] {"2176-6", "E1.04.011"},
            new string[] {"2178-2", "E1.05"},
            new string[] {"2180-8", "E1.06"},
            new string[] {"2182-4", "E1.07"},
            new string[] {"2184-0", "E1.08"},
            new string[] {"2186-5", "E2.01"},
            new string[] {"ASKU", "E3.01"},
            new string[] {"U", "E4.01"}
        };

        /// <summary>
        /// Unlike the other caches, this field holds a list of lists: each element is itself a
        /// List&lt;SelectableItem&gt;. Checking Count on the outer list shows how many inner lists
        /// there are, not whether any of them holds items, and an inner element can itself be null.
        /// It has the usual flag, lock and null storage.
        /// </summary>
        private static bool vitalSignsUcumTextSortedList_isInit = false;
        private static readonly object vitalSignsUcumTextSortedList_lockObj = new object();
        private static List<List<SelectableItem>> vitalSignsUcumTextSortedList = null;

        /// <summary>
        /// The name puts ucumList first and TextSorted second, the reverse of the xTextSortedList
        /// pattern most fields use, so search for the exact name. It is a separate field from
        /// ucumListCodeSorted, so the two orderings of the unit items are assigned, and locked,
        /// independently of each other.
        /// </summary>
        private static bool ucumListTextSorted_isInit = false;
        private static readonly object ucumListTextSorted_lockObj = new object();
        private static List<SelectableItem> ucumListTextSorted = null;

        /// <summary>
        /// Code-ordered companion to ucumListTextSorted, with its own flag and lock. Nothing in
        /// these declarations makes the two lists hold the same items. Code that expects them to
        /// match must fill both from one source, and it takes two separate locks to do so.
        /// </summary>
        private static bool ucumListCodeSorted_isInit = false;
        private static readonly object ucumListCodeSorted_lockObj = new object();
        private static List<SelectableItem> ucumListCodeSorted = null;

        /// <summary>
        /// A System.Data DataTable rather than a list. A DataTable supports concurrent reads, but
        /// writes such as adding rows or columns or changing values need outside synchronization.
        /// Because this static table is shared, any such change done without that synchronization
        /// can conflict with concurrent readers. The table's own lock object below is the natural
        /// point to hold during writes.
        /// </summary>
        private static bool ucumDt_isInit = false;
        private static readonly object ucumDt_lockObj = new object();
        private static DataTable ucumDt = null;

        /// <summary>
        /// Array form of the unit items, fixed in length once created. Every reader of this static
        /// field gets the same array instance, so writing to one of its slots changes what all
        /// other readers see. Array.Sort on it would also reorder it in place for everyone.
        /// </summary>
        private static bool ucumArr_isInit = false;
        private static readonly object ucumArr_lockObj = new object();
        private static SelectableItem[] ucumArr = null;



        /// <summary>
        /// Relationship items are cached in four forms: plain code and text orderings, and
        /// Ccd-named code and text orderings. Each form has its own flag and lock, so building one
        /// ordering never blocks readers or builders of another. A true flag on one form says
        /// nothing about the other three.
        /// </summary>
        private static bool relationshipCodeSortedList_isInit = false;
        private static readonly object relationshipCodeSortedList_lockObj = new object();
        private static List<SelectableItem> relationshipCodeSortedList = null;

        /// <summary>
        /// Text-ordered relationship list. Its storage is a distinct field from the code-ordered
        /// list above, so sorting either list in place affects the other only if both fields hold
        /// the same List instance.
        /// </summary>
        private static bool relationshipTextSortedList_isInit = false;
        private static readonly object relationshipTextSortedList_lockObj = new object();
        private static List<SelectableItem> relationshipTextSortedList = null;

        /// <summary>
        /// The Ccd relationship lists are separate fields from the plain ones. A caller holding a
        /// filled plain list cannot infer that the Ccd list has been assigned, since this flag
        /// starts false and changes only when its own field is assigned.
        /// </summary>
        private static bool relationshipCcdCodeSortedList_isInit = false;
        private static readonly object relationshipCcdCodeSortedList_lockObj = new object();
        private static List<SelectableItem> relationshipCcdCodeSortedList = null;

        /// <summary>
        /// Fourth relationship cache. Its lock is distinct from the other three, so two threads
        /// filling the Ccd text list and the Ccd code list at the same time do not wait on each
        /// other.
        /// </summary>
        private static bool relationshipCcdTextSortedList_isInit = false;
        private static readonly object relationshipCcdTextSortedList_lockObj = new object();
        private static List<SelectableItem> relationshipCcdTextSortedList = null;


        /// <summary>
        /// A vaccine Ndc list whose name carries no sort word, declared next to a code-ordered one
        /// below. The two are separate static fields, so sorting the list in one field in place
        /// changes the other field's order only when both fields refer to the same List instance.
        /// </summary>
        private static bool vaccineNdcList_isInit = false;
        private static readonly object vaccineNdcList_lockObj = new object();
        private static List<SelectableItem> vaccineNdcList = null;

        /// <summary>
        /// Code-ordered Ndc cache with its own flag. That flag is independent of
        /// vaccineNdcList_isInit, so either one can be true while the other is still false, and
        /// readers have to check the flag for the field they actually use.
        /// </summary>
        private static bool vaccineNdcCodeSortedList_isInit = false;
        private static readonly object vaccineNdcCodeSortedList_lockObj = new object();
        private static List<SelectableItem> vaccineNdcCodeSortedList = null;

        /// <summary>
        /// Start of a run of single-form caches: medforms, route of administration (Ncit),
        /// medroutesccd, medstatus, laborderlist and ccdSections. Each is declared with one
        /// ordering, one flag and one lock. None of them shares storage or synchronization with any
        /// other field.
        /// </summary>
        private static bool medformsCodeSortedList_isInit = false;
        private static readonly object medformsCodeSortedList_lockObj = new object();
        private static List<SelectableItem> medformsCodeSortedList = null;

        /// <summary>
        /// The Ncit-named route list and the medroutesccd text list on the next trio are separate
        /// fields with separate locks. A single lock acquisition can never cover filling both, and
        /// each one's flag reflects only its own field.
        /// </summary>
        private static bool routeOfAdministrationNcitCodeSortedList_isInit = false;
        private static readonly object routeOfAdministrationNcitCodeSortedList_lockObj = new object();
        private static List<SelectableItem> routeOfAdministrationNcitCodeSortedList = null;

        /// <summary>
        /// Here 'ccd' is lower case inside medroutesccd, unlike the Ccd spelling in the
        /// relationship and ethnicity fields. C# identifiers are case-sensitive, so code referring
        /// to this field must use this exact spelling.
        /// </summary>
        private static bool medroutesccdTextSortedList_isInit = false;
        private static readonly object medroutesccdTextSortedList_lockObj = new object();
        private static List<SelectableItem> medroutesccdTextSortedList = null;

        /// <summary>
        /// Starts null like the rest. A foreach over it before assignment throws
        /// NullReferenceException rather than iterating zero times, so a reader that is not sure
        /// assignment has happened needs a null check.
        /// </summary>
        private static bool medstatusCodeSortedList_isInit = false;
        private static readonly object medstatusCodeSortedList_lockObj = new object();
        private static List<SelectableItem> medstatusCodeSortedList = null;

        /// <summary>
        /// Once assigned, this list lives until the process ends or the field is set again, because
        /// static fields keep their objects reachable. List&lt;T&gt; allows many concurrent readers
        /// but not concurrent modification, so adding to it while others enumerate it throws or
        /// corrupts state.
        /// </summary>
        private static bool laborderlistCodeSortedList_isInit = false;
        private static readonly object laborderlistCodeSortedList_lockObj = new object();
        private static List<SelectableItem> laborderlistCodeSortedList = null;

        /// <summary>
        /// The last single-form list in this run. The next declaration starts a DataTable cache, so
        /// the storage type changes from List to DataTable even though the flag and lock shape
        /// stays the same.
        /// </summary>
        private static bool ccdSectionsCodeSortedList_isInit = false;
        private static readonly object ccdSectionsCodeSortedList_lockObj = new object();
        private static List<SelectableItem> ccdSectionsCodeSortedList = null;
        /// <summary>
        /// A DataTable-backed cache like ucumDt. Its rows can be changed through the Rows
        /// collection, so an edit made through one reference is seen by every other reader of this
        /// shared table. Writes therefore need the same care as any other write to shared state.
        /// </summary>
        private static bool nullflavorDt_isInit = false;
        private static readonly object nullflavorDt_lockObj = new object();
        private static DataTable nullflavorDt = null;

        /// <summary>
        /// Smoking status is cached in five forms, a layout repeated for many value sets below: an
        /// array, an unordered list, a code-ordered list, a description-ordered list and a
        /// description-ordered array. Each form has its own flag and lock. Assigning the array does
        /// not mark any list as ready, because each flag tracks only its own field.
        /// </summary>
        private static bool smokingStatusArr_isInit = false;
        private static readonly object smokingStatusArr_lockObj = new object();
        private static SelectableItem[] smokingStatusArr = null;
        private static bool smokingStatusList_isInit = false;
        private static readonly object smokingStatusList_lockObj = new object();
        private static List<SelectableItem> smokingStatusList = null;
        private static bool smokingStatusCodeSortedList_isInit = false;
        private static readonly object smokingStatusCodeSortedList_lockObj = new object();
        private static List<SelectableItem> smokingStatusCodeSortedList = null;
        private static bool smokingStatusDescSortedList_isInit = false;
        private static readonly object smokingStatusDescSortedList_lockObj = new object();
        private static List<SelectableItem> smokingStatusDescSortedList = null;
        private static bool smokingStatusDescSortedArr_isInit = false;
        private static readonly object smokingStatusDescSortedArr_lockObj = new object();
        private static SelectableItem[] smokingStatusDescSortedArr = null;

        /// <summary>
        /// Tobacco-user items follow the same five-form layout. The array and the list are separate
        /// fields, so one being non-null does not mean the other is. A reader that wants indexing
        /// without copying uses the array form, and one that needs to add items uses a list form.
        /// </summary>
        private static bool tobaccoUserArr_isInit = false;
        private static readonly object tobaccoUserArr_lockObj = new object();
        private static SelectableItem[] tobaccoUserArr = null;
        private static bool tobaccoUserList_isInit = false;
        private static readonly object tobaccoUserList_lockObj = new object();
        private static List<SelectableItem> tobaccoUserList = null;
        private static bool tobaccoUserCodeSortedList_isInit = false;
        private static readonly object tobaccoUserCodeSortedList_lockObj = new object();
        private static List<SelectableItem> tobaccoUserCodeSortedList = null;
        private static bool tobaccoUserDescSortedList_isInit = false;
        private static readonly object tobaccoUserDescSortedList_lockObj = new object();
        private static List<SelectableItem> tobaccoUserDescSortedList = null;
        private static bool tobaccoUserDescSortedArr_isInit = false;
        private static readonly object tobaccoUserDescSortedArr_lockObj = new object();
        private static SelectableItem[] tobaccoUserDescSortedArr = null;

        /// <summary>
        /// Another five-form group. These groups use Desc, not Text, for the description ordering,
        /// and that word is part of every matching flag, lock and storage name, so search for Desc
        /// when tracing it.
        /// </summary>
        private static bool tobaccoUseScreeningArr_isInit = false;
        private static readonly object tobaccoUseScreeningArr_lockObj = new object();
        private static SelectableItem[] tobaccoUseScreeningArr = null;
        private static bool tobaccoUseScreeningList_isInit = false;
        private static readonly object tobaccoUseScreeningList_lockObj = new object();
        private static List<SelectableItem> tobaccoUseScreeningList = null;
        private static bool tobaccoUseScreeningCodeSortedList_isInit = false;
        private static readonly object tobaccoUseScreeningCodeSortedList_lockObj = new object();
        private static List<SelectableItem> tobaccoUseScreeningCodeSortedList = null;
        private static bool tobaccoUseScreeningDescSortedList_isInit = false;
        private static readonly object tobaccoUseScreeningDescSortedList_lockObj = new object();
        private static List<SelectableItem> tobaccoUseScreeningDescSortedList = null;
        private static bool tobaccoUseScreeningDescSortedArr_isInit = false;
        private static readonly object tobaccoUseScreeningDescSortedArr_lockObj = new object();
        private static SelectableItem[] tobaccoUseScreeningDescSortedArr = null;

        /// <summary>
        /// Each of the five locks here guards only its own field. Code that fills the array and
        /// then the description-sorted array takes two separate locks one after the other, and
        /// another thread can see the first form assigned while the second is still null.
        /// </summary>
        private static bool tobaccoUseCessationCounselingArr_isInit = false;
        private static readonly object tobaccoUseCessationCounselingArr_lockObj = new object();
        private static SelectableItem[] tobaccoUseCessationCounselingArr = null;
        private static bool tobaccoUseCessationCounselingList_isInit = false;
        private static readonly object tobaccoUseCessationCounselingList_lockObj = new object();
        private static List<SelectableItem> tobaccoUseCessationCounselingList = null;
        private static bool tobaccoUseCessationCounselingCodeSortedList_isInit = false;
        private static readonly object tobaccoUseCessationCounselingCodeSortedList_lockObj = new object();
        private static List<SelectableItem> tobaccoUseCessationCounselingCodeSortedList = null;
        private static bool tobaccoUseCessationCounselingDescSortedList_isInit = false;
        private static readonly object tobaccoUseCessationCounselingDescSortedList_lockObj = new object();
        private static List<SelectableItem> tobaccoUseCessationCounselingDescSortedList = null;
        private static bool tobaccoUseCessationCounselingDescSortedArr_isInit = false;
        private static readonly object tobaccoUseCessationCounselingDescSortedArr_lockObj = new object();
        private static SelectableItem[] tobaccoUseCessationCounselingDescSortedArr = null;

        /// <summary>
        /// The non-user forms mirror the tobacco-user forms in shape but are entirely separate
        /// fields. Nothing declared here shares storage, flags or locks between the user and
        /// non-user groups.
        /// </summary>
        private static bool tobaccoNonUserArr_isInit = false;
        private static readonly object tobaccoNonUserArr_lockObj = new object();
        private static SelectableItem[] tobaccoNonUserArr = null;
        private static bool tobaccoNonUserList_isInit = false;
        private static readonly object tobaccoNonUserList_lockObj = new object();
        private static List<SelectableItem> tobaccoNonUserList = null;
        private static bool tobaccoNonUserCodeSortedList_isInit = false;
        private static readonly object tobaccoNonUserCodeSortedList_lockObj = new object();
        private static List<SelectableItem> tobaccoNonUserCodeSortedList = null;
        private static bool tobaccoNonUserDescSortedList_isInit = false;
        private static readonly object tobaccoNonUserDescSortedList_lockObj = new object();
        private static List<SelectableItem> tobaccoNonUserDescSortedList = null;
        private static bool tobaccoNonUserDescSortedArr_isInit = false;
        private static readonly object tobaccoNonUserDescSortedArr_lockObj = new object();
        private static SelectableItem[] tobaccoNonUserDescSortedArr = null;

        /// <summary>
        /// This group uses Text instead of Desc for its second ordering and adds a sixth form, a
        /// DataTable. The DataTable flag sits directly after the text-sorted array, and its lock
        /// and storage follow after a blank line. The three still form one trio by name.
        /// </summary>
        private static bool medicalOrOtherReasonNotDoneArr_isInit = false;
        private static readonly object medicalOrOtherReasonNotDoneArr_lockObj = new object();
        private static SelectableItem[] medicalOrOtherReasonNotDoneArr = null;
        private static bool medicalOrOtherReasonNotDoneList_isInit = false;
        private static readonly object medicalOrOtherReasonNotDoneList_lockObj = new object();
        private static List<SelectableItem> medicalOrOtherReasonNotDoneList = null;
        private static bool medicalOrOtherReasonNotDoneCodeSortedList_isInit = false;
        private static readonly object medicalOrOtherReasonNotDoneCodeSortedList_lockObj = new object();
        private static List<SelectableItem> medicalOrOtherReasonNotDoneCodeSortedList = null;
        private static bool medicalOrOtherReasonNotDoneTextSortedList_isInit = false;
        private static readonly object medicalOrOtherReasonNotDoneTextSortedList_lockObj = new object();
        private static List<SelectableItem> medicalOrOtherReasonNotDoneTextSortedList = null;
        private static bool medicalOrOtherReasonNotDoneTextSortedArr_isInit = false;
        private static readonly object medicalOrOtherReasonNotDoneTextSortedArr_lockObj = new object();
        private static SelectableItem[] medicalOrOtherReasonNotDoneTextSortedArr = null;
        private static bool medicalOrOtherReasonNotDoneDt_isInit = false;

        private static readonly object medicalOrOtherReasonNotDoneDt_lockObj = new object();
        private static DataTable medicalOrOtherReasonNotDoneDt = null;
        // Begin: medasscompl lists
        private static bool reasonCurrentMedicationsNotDocumentedAoaArr_isInit = false;
        /// <summary>
        /// Lock for the array form of the Aoa-named group opened by the Begin marker above. The
        /// group follows the five-form Desc layout, and the End marker closes it after the
        /// description-sorted array. Its flag is the line just above, which sits between the marker
        /// and this lock.
        /// </summary>
        private static readonly object reasonCurrentMedicationsNotDocumentedAoaArr_lockObj = new object();
        private static SelectableItem[] reasonCurrentMedicationsNotDocumentedAoaArr = null;
        private static bool reasonCurrentMedicationsNotDocumentedAoaList_isInit = false;
        private static readonly object reasonCurrentMedicationsNotDocumentedAoaList_lockObj = new object();
        private static List<SelectableItem> reasonCurrentMedicationsNotDocumentedAoaList = null;
        private static bool reasonCurrentMedicationsNotDocumentedAoaCodeSortedList_isInit = false;
        private static readonly object reasonCurrentMedicationsNotDocumentedAoaCodeSortedList_lockObj = new object();
        private static List<SelectableItem> reasonCurrentMedicationsNotDocumentedAoaCodeSortedList = null;
        private static bool reasonCurrentMedicationsNotDocumentedAoaDescSortedList_isInit = false;
        private static readonly object reasonCurrentMedicationsNotDocumentedAoaDescSortedList_lockObj = new object();
        private static List<SelectableItem> reasonCurrentMedicationsNotDocumentedAoaDescSortedList = null;
        private static bool reasonCurrentMedicationsNotDocumentedAoaDescSortedArr_isInit = false;
        private static readonly object reasonCurrentMedicationsNotDocumentedAoaDescSortedArr_lockObj = new object();
        private static SelectableItem[] reasonCurrentMedicationsNotDocumentedAoaDescSortedArr = null;
        // End: medasscompl lists

        // Begin: diabetic eye ex lists
        private static bool retinalOrDilatedEyeExamArr_isInit = false;
        /// <summary>
        /// Lock for the eye exam array. In this group the array and the unordered list use the
        /// usual _lockObj suffix, while the three sorted forms that follow switch to a different
        /// spelling.
        /// </summary>
        private static readonly object retinalOrDilatedEyeExamArr_lockObj = new object();
        private static SelectableItem[] retinalOrDilatedEyeExamArr = null;
        private static bool retinalOrDilatedEyeExamList_isInit = false;
        private static readonly object retinalOrDilatedEyeExamList_lockObj = new object();
        private static List<SelectableItem> retinalOrDilatedEyeExamList = null;
        private static bool retinalOrDilatedEyeExamCodeSortedList_isInit = false;
        /// <summary>
        /// Spelled _lockobj with a lower-case o, unlike the _lockObj on the array and list two
        /// trios up. C# treats these as different identifiers, so writing the usual suffix from
        /// habit will not compile against this lock.
        /// </summary>
        private static readonly object retinalOrDilatedEyeExamCodeSortedList_lockobj = new object();
        private static List<SelectableItem> retinalOrDilatedEyeExamCodeSortedList = null;
        private static bool retinalOrDilatedEyeExamDescSortedList_isInit = false;
        private static readonly object retinalOrDilatedEyeExamDescSortedList_lockobj = new object();
        private static List<SelectableItem> retinalOrDilatedEyeExamDescSortedList = null;
        private static bool retinalOrDilatedEyeExamDescSortedArr_isInit = false;
        private static readonly object retinalOrDilatedEyeExamDescSortedArr_lockobj = new object();
        private static SelectableItem[] retinalOrDilatedEyeExamDescSortedArr = null;

        /// <summary>
        /// The Aoa variant of the eye exam group starts with its unordered list rather than an
        /// array. Its locks use a third suffix, _lockObject, within the same commented block, so
        /// the three spellings have to be matched exactly.
        /// </summary>
        private static bool retinalOrDilatedEyeExamAoaList_isInit = false;
        /// <summary>
        /// The _lockObject suffix plays the same role as _lockObj elsewhere: a private static
        /// readonly object that serializes only code locking this exact instance.
        /// </summary>
        private static readonly object retinalOrDilatedEyeExamAoaList_lockObject = new object();
        private static List<SelectableItem> retinalOrDilatedEyeExamAoaList = null;
        private static bool retinalOrDilatedEyeExamAoaCodeSortedList_isInit = false;
        private static readonly object retinalOrDilatedEyeExamAoaCodeSortedList_lockObject = new object();
        private static List<SelectableItem> retinalOrDilatedEyeExamAoaCodeSortedList = null;
        private static bool retinalOrDilatedEyeExamAoaDescSortedList_isInit = false;
        private static readonly object retinalOrDilatedEyeExamAoaDescSortedList_lockObject = new object();
        private static List<SelectableItem> retinalOrDilatedEyeExamAoaDescSortedList = null;
        private static bool retinalOrDilatedEyeExamAoaDescSortedArr_isInit = false;
        private static readonly object retinalOrDilatedEyeExamAoaDescSortedArr_lockObject = new object();
        private static SelectableItem[] retinalOrDilatedEyeExamAoaDescSortedArr = null;
        //End: diabetic eye exam lists

        private static bool referralTypeCodeSortedList_isInit = false;
        /// <summary>
        /// Referral type items appear as a code-ordered list, a text-ordered list, a text-ordered
        /// array spelled Array in full, and a plain array declared last. The first three use the
        /// _lockObject suffix and the last uses _lockObj.
        /// </summary>
        private static readonly object referralTypeCodeSortedList_lockObject = new object();
        private static List<SelectableItem> referralTypeCodeSortedList = null;
        private static bool referralTypeTextSortedList_isInit = false;

        /// <summary>
        /// Lock for the text-ordered referral list. Its flag is declared just above, with a blank
        /// line in between, but the flag, this lock and the storage on the next line still belong
        /// together by name.
        /// </summary>
        private static readonly object referralTypeTextSortedList_lockObject = new object();
        private static List<SelectableItem> referralTypeTextSortedList = null;
        /// <summary>
        /// Spelled Array, not Arr. referralTypeArr, three lines down, is a different field, so the
        /// two arrays can be assigned separately and can hold different contents or orders.
        /// </summary>
        private static bool referralTypeTextSortedArray_isInit = false;
        private static readonly object referralTypeTextSortedArray_lockObject = new object();
        private static SelectableItem[] referralTypeTextSortedArray = null;
        /// <summary>
        /// Unordered referral array using the usual _lockObj suffix. It has its own flag, so
        /// assigning the text-sorted array above leaves this flag false.
        /// </summary>
        private static bool referralTypeArr_isInit = false;
        private static readonly object referralTypeArr_lockObj = new object();
        private static SelectableItem[] referralTypeArr = null;

        /// <summary>
        /// Five-form group for consultation report types. The description-ordered list in this
        /// group breaks the usual naming, as noted at its flag.
        /// </summary>
        private static bool consultationReportTypeArr_isInit = false;
        private static readonly object consultationReportTypeArr_lockObj = new object();
        private static SelectableItem[] consultationReportTypeArr = null;
        private static bool consultationReportTypeList_isInit = false;
        private static readonly object consultationReportTypeList_lockObj = new object();
        private static List<SelectableItem> consultationReportTypeList = null;
        private static bool consultationReportTypeCodeSortedList_isInit = false;
        private static readonly object consultationReportTypeCodeSortedList_lockObj = new object();
        private static List<SelectableItem> consultationReportTypeCodeSortedList = null;
        /// <summary>
        /// The flag is consultationReportTypeDescSorted_isInit, without List, and the lock is
        /// consultationReportTypeDescSorted_listLockObj, yet the storage is
        /// consultationReportTypeDescSortedList. The three still act as one trio, so search for
        /// each exact spelling when tracing this cache.
        /// </summary>
        private static bool consultationReportTypeDescSorted_isInit = false;
        private static readonly object consultationReportTypeDescSorted_listLockObj = new object();
        private static List<SelectableItem> consultationReportTypeDescSortedList = null;
        private static bool consultationReportTypeDescSortedArr_isInit = false;
        private static readonly object consultationReportTypeDescSortedArr_lockObj = new object();
        private static SelectableItem[] consultationReportTypeDescSortedArr = null;

        /// <summary>
        /// Vital signs are cached in two orderings, code and text, and only as lists. These fields
        /// are separate from vitalSignsUcumTextSortedList, which holds nested lists and spells its
        /// prefix vitalSigns rather than vitalsign.
        /// </summary>
        private static bool vitalsignCodeSortedList_isInit = false;
        private static readonly object vitalsignCodeSortedList_lockObj = new object();
        private static List<SelectableItem> vitalsignCodeSortedList = null;
        /// <summary>
        /// Text-ordered vital sign list with its own flag and lock. Filling it does not change
        /// vitalsignCodeSortedList_isInit, so each of the two can be ready while the other is not.
        /// </summary>
        private static bool vitalsignTextSortedList_isInit = false;
        private static readonly object vitalsignTextSortedList_lockObj = new object();
        private static List<SelectableItem> vitalsignTextSortedList = null;

        /// <summary>
        /// A single code-ordered list with its own trio. No other cache shares its lock, so filling
        /// it blocks nothing else.
        /// </summary>
        private static bool painqualityCodeSortedList_isInit = false;
        private static readonly object painqualityCodeSortedList_lockObj = new object();
        private static List<SelectableItem> painqualityCodeSortedList = null;

        /// <summary>
        /// Code-ordered imaging procedure list. As a List it can still grow after it is first
        /// assigned, and every holder of the reference sees added items; an item added at the end
        /// is not placed by code order unless the list is sorted again.
        /// </summary>
        private static bool imagingProceduresCodeSortedList_isInit = false;
        private static readonly object imagingProceduresCodeSortedList_lockObj = new object();
        private static List<SelectableItem> imagingProceduresCodeSortedList = null;

        /// <summary>
        /// Like every storage field here, this starts null. A reader that sees the flag still false
        /// should expect null rather than a partly filled list, unless other code assigns the field
        /// before setting the flag.
        /// </summary>
        private static bool problemlistoptionsCodeSortedList_isInit = false;
        private static readonly object problemlistoptionsCodeSortedList_lockObj = new object();
        private static List<SelectableItem> problemlistoptionsCodeSortedList = null;

        /// <summary>
        /// Falls screening uses the Desc five-form layout: array, unordered list, code-ordered
        /// list, description-ordered list and description-ordered array.
        /// </summary>
        private static bool fallsScreeningArr_isInit = false;
        private static readonly object fallsScreeningArr_lockObj = new object();
        private static SelectableItem[] fallsScreeningArr = null;
        private static bool fallsScreeningList_isInit = false;
        private static readonly object fallsScreeningList_lockObj = new object();
        private static List<SelectableItem> fallsScreeningList = null;
        private static bool fallsScreeningCodeSortedList_isInit = false;
        private static readonly object fallsScreeningCodeSortedList_lockObj = new object();
        private static List<SelectableItem> fallsScreeningCodeSortedList = null;
        private static bool fallsScreeningDescSortedList_isInit = false;
        private static readonly object fallsScreeningDescSortedList_lockObj = new object();
        private static List<SelectableItem> fallsScreeningDescSortedList = null;
        private static bool fallsScreeningDescSortedArr_isInit = false;
        private static readonly object fallsScreeningDescSortedArr_lockObj = new object();
        private static SelectableItem[] fallsScreeningDescSortedArr = null;

        /// <summary>
        /// Positive and negative depression screening each have their own five forms, and a third
        /// group declared after them combines the two. That combined group has its own fields,
        /// flags and locks, so filling either side group does not set the combined flags.
        /// </summary>
        private static bool positiveDepressionScreeningArr_isInit = false;
        private static readonly object positiveDepressionScreeningArr_lockObj = new object();
        private static SelectableItem[] positiveDepressionScreeningArr = null;
        private static bool positiveDepressionScreeningList_isInit = false;
        private static readonly object positiveDepressionScreeningList_lockObj = new object();
        private static List<SelectableItem> positiveDepressionScreeningList = null;
        private static bool positiveDepressionScreeningCodeSortedList_isInit = false;
        private static readonly object positiveDepressionScreeningCodeSortedList_lockObj = new object();
        private static List<SelectableItem> positiveDepressionScreeningCodeSortedList = null;
        private static bool positiveDepressionScreeningDescSortedList_isInit = false;
        private static readonly object positiveDepressionScreeningDescSortedList_lockObj = new object();
        private static List<SelectableItem> positiveDepressionScreeningDescSortedList = null;
        private static bool positiveDepressionScreeningDescSortedArr_isInit = false;
        private static readonly object positiveDepressionScreeningDescSortedArr_lockObj = new object();
        private static SelectableItem[] positiveDepressionScreeningDescSortedArr = null;

        /// <summary>
        /// Negative screening forms, matching the positive group in shape, with every flag and lock
        /// separately named. Their locks are distinct objects from the positive group's, so the two
        /// groups can be filled at the same time.
        /// </summary>
        private static bool negativeDepressionScreeningArr_isInit = false;
        private static readonly object negativeDepressionScreeningArr_lockObj = new object();
        private static SelectableItem[] negativeDepressionScreeningArr = null;
        private static bool negativeDepressionScreeningList_isInit = false;
        private static readonly object negativeDepressionScreeningList_lockObj = new object();
        private static List<SelectableItem> negativeDepressionScreeningList = null;
        private static bool negativeDepressionScreeningCodeSortedList_isInit = false;
        private static readonly object negativeDepressionScreeningCodeSortedList_lockObj = new object();
        private static List<SelectableItem> negativeDepressionScreeningCodeSortedList = null;
        private static bool negativeDepressionScreeningDescSortedList_isInit = false;
        private static readonly object negativeDepressionScreeningDescSortedList_lockObj = new object();
        private static List<SelectableItem> negativeDepressionScreeningDescSortedList = null;
        private static bool negativeDepressionScreeningDescSortedArr_isInit = false;
        private static readonly object negativeDepressionScreeningDescSortedArr_lockObj = new object();
        private static SelectableItem[] negativeDepressionScreeningDescSortedArr = null;
        /// <summary>
        /// The combined positive-and-negative group has three forms: a code-ordered list, a
        /// text-ordered list and a text-ordered array. It uses Text where the two groups it
        /// combines use Desc.
        /// </summary>
        private static bool positiveAndNegativeDepressionScreeningCodeSortedList_isInit = false;
        private static readonly object positiveAndNegativeDepressionScreeningCodeSortedList_lockObj = new object();
        private static List<SelectableItem> positiveAndNegativeDepressionScreeningCodeSortedList = null;
        private static bool positiveAndNegativeDepressionScreeningTextSortedList_isInit = false;
        private static readonly object positiveAndNegativeDepressionScreeningTextSortedList_lockObj = new object();
        private static List<SelectableItem> positiveAndNegativeDepressionScreeningTextSortedList = null;
        /// <summary>
        /// Text-ordered array for the combined group. As an array, its length is fixed once
        /// created, so adding an item to either side group later does not change it.
        /// </summary>
        private static bool positiveAndNegativeDepressionScreeningTextSortedArr_isInit = false;
        private static readonly object positiveAndNegativeDepressionScreeningTextSortedArr_lockObj = new object();
        private static SelectableItem[] positiveAndNegativeDepressionScreeningTextSortedArr = null;

        /// <summary>
        /// Diagnostic study options in three forms: a code-ordered list, a description-ordered list
        /// and a description-ordered array spelled Array in full, as in the referral group.
        /// </summary>
        private static bool diagnosticStudyOptionsCodeSortedList_isInit = false;
        private static readonly object diagnosticStudyOptionsCodeSortedList_lockObj = new object();
        private static List<SelectableItem> diagnosticStudyOptionsCodeSortedList = null;
        private static bool diagnosticStudyOptionsDescSortedList_isInit = false;
        private static readonly object diagnosticStudyOptionsDescSortedList_lockObj = new object();
        private static List<SelectableItem> diagnosticStudyOptionsDescSortedList = null;
        private static bool diagnosticStudyOptionsDescSortedArray_isInit = false;
        private static readonly object diagnosticStudyOptionsDescSortedArray_lockObj = new object();
        private static SelectableItem[] diagnosticStudyOptionsDescSortedArray = null;

        // Chief Complaint Helpers
        private static bool chiefCsymptomsCodeSortedList_isInit = false;
        /// <summary>
        /// Lock for the first of six chief complaint helper lists: symptoms, modifiers, contexts,
        /// timings, durations and locations. Each is a single code-ordered list. The chiefC prefix
        /// is kept as written in all of them.
        /// </summary>
        private static readonly object chiefCsymptomsCodeSortedList_lockObj = new object();
        private static List<SelectableItem> chiefCsymptomsCodeSortedList = null;
        private static bool chiefCmodifiersCodeSortedList_isInit = false;
        private static readonly object chiefCmodifiersCodeSortedList_lockObj = new object();
        private static List<SelectableItem> chiefCmodifiersCodeSortedList = null;
        /// <summary>
        /// Each chief complaint list has its own lock, so filling the contexts list while another
        /// thread fills the timings list does not block either thread.
        /// </summary>
        private static bool chiefCcontextsCodeSortedList_isInit = false;
        private static readonly object chiefCcontextsCodeSortedList_lockObj = new object();
        private static List<SelectableItem> chiefCcontextsCodeSortedList = null;
        private static bool chiefCtimingsCodeSortedList_isInit = false;
        private static readonly object chiefCtimingsCodeSortedList_lockObj = new object();
        private static List<SelectableItem> chiefCtimingsCodeSortedList = null;
        private static bool chiefCdurationsCodeSortedList_isInit = false;
        private static readonly object chiefCdurationsCodeSortedList_lockObj = new object();
        private static List<SelectableItem> chiefCdurationsCodeSortedList = null;
        private static bool chiefClocationsCodeSortedList_isInit = false;
        private static readonly object chiefClocationsCodeSortedList_lockObj = new object();
        private static List<SelectableItem> chiefClocationsCodeSortedList = null;
        // End chief complaint helpers

        private static bool ethnicityArr_isInit = false;
        /// <summary>
        /// Lock for the ethnicity array. This group ends with a Ccd code-ordered list, where most
        /// five-form groups end with a description-ordered array.
        /// </summary>
        private static readonly object ethnicityArr_lockObj = new object();
        private static SelectableItem[] ethnicityArr = null;
        private static bool ethnicityList_isInit = false;
        private static readonly object ethnicityList_lockObj = new object();
        private static List<SelectableItem> ethnicityList = null;
        private static bool ethnicityCodeSortedList_isInit = false;
        private static readonly object ethnicityCodeSortedList_lockObj = new object();
        private static List<SelectableItem> ethnicityCodeSortedList = null;
        private static bool ethnicityDescSortedList_isInit = false;
        private static readonly object ethnicityDescSortedList_lockObj = new object();
        private static List<SelectableItem> ethnicityDescSortedList = null;
        /// <summary>
        /// The Ccd ethnicity list is a separate cache from ethnicityCodeSortedList. Its flag starts
        /// false independently, so one being ready says nothing about the other.
        /// </summary>
        private static bool ethnicityCcdCodeSortedList_isInit = false;
        private static readonly object ethnicityCcdCodeSortedList_lockObj = new object();
        private static List<SelectableItem> ethnicityCcdCodeSortedList = null;

        /// <summary>
        /// Race uses the full five-form Desc layout: array, unordered list, code-ordered list,
        /// description-ordered list and description-ordered array.
        /// </summary>
        private static bool raceArr_isInit = false;
        private static readonly object raceArr_lockObj = new object();
        private static SelectableItem[] raceArr = null;
        private static bool raceList_isInit = false;
        private static readonly object raceList_lockObj = new object();
        private static List<SelectableItem> raceList = null;
        private static bool raceCodeSortedList_isInit = false;
        private static readonly object raceCodeSortedList_lockObj = new object();
        private static List<SelectableItem> raceCodeSortedList = null;
        private static bool raceDescSortedList_isInit = false;
        private static readonly object raceDescSortedList_lockObj = new object();
        private static List<SelectableItem> raceDescSortedList = null;
        private static bool raceDescSortedArr_isInit = false;
        private static readonly object raceDescSortedArr_lockObj = new object();
        private static SelectableItem[] raceDescSortedArr = null;

        /// <summary>
        /// More granular race starts with an array trio and an unordered-list trio. The next three
        /// declarations after them pair only flags and locks, for the code-ordered,
        /// description-ordered and description-array forms.
        /// </summary>
        private static bool moreGranularRaceArr_isInit = false;
        private static readonly object moreGranularRaceArr_lockObj = new object();
        private static SelectableItem[] moreGranularRaceArr = null;
        private static bool moreGranularRaceList_isInit = false;
        private static readonly object moreGranularRaceList_lockObj = new object();
        private static List<SelectableItem> moreGranularRaceList = null;
        /// <summary>
        /// Flag and lock for the code-ordered granular race form, declared back to back. The
        /// description-ordered flag and lock follow at once.
        /// </summary>
        private static bool moreGranularRaceCodeSortedList_isInit = false;
        private static readonly object moreGranularRaceCodeSortedList_lockObj = new object();
        private static bool moreGranularRaceDescSortedList_isInit = false;
        private static readonly object moreGranularRaceDescSortedList_lockObj = new object();
        private static bool moreGranularRaceDescSortedArr_isInit = false;
        private static readonly object moreGranularRaceDescSortedArr_lockObj = new object();

        /// <summary>
        /// More granular ethnicity has all five forms, each as a complete trio of flag, lock and
        /// storage.
        /// </summary>
        private static bool moreGranularEthnicityArr_isInit = false;
        private static readonly object moreGranularEthnicityArr_lockObj = new object();
        private static SelectableItem[] moreGranularEthnicityArr = null;
        private static bool moreGranularEthnicityList_isInit = false;
        private static readonly object moreGranularEthnicityList_lockObj = new object();
        private static List<SelectableItem> moreGranularEthnicityList = null;
        private static bool moreGranularEthnicityCodeSortedList_isInit = false;
        private static readonly object moreGranularEthnicityCodeSortedList_lockObj = new object();
        private static List<SelectableItem> moreGranularEthnicityCodeSortedList = null;
        private static bool moreGranularEthnicityDescSortedList_isInit = false;
        private static readonly object moreGranularEthnicityDescSortedList_lockObj = new object();
        private static List<SelectableItem> moreGranularEthnicityDescSortedList = null;
        private static bool moreGranularEthnicityDescSortedArr_isInit = false;
        private static readonly object moreGranularEthnicityDescSortedArr_lockObj = new object();
        private static SelectableItem[] moreGranularEthnicityDescSortedArr = null;

        /// <summary>
        /// Gender identity uses the five-form Desc layout. Its locks guard only their own fields,
        /// like every lock here.
        /// </summary>
        private static bool genderIdentityArr_isInit = false;
        private static readonly object genderIdentityArr_lockObj = new object();
        private static SelectableItem[] genderIdentityArr = null;
        private static bool genderIdentityList_isInit = false;
        private static readonly object genderIdentityList_lockObj = new object();
        private static List<SelectableItem> genderIdentityList = null;
        private static bool genderIdentityCodeSortedList_isInit = false;
        private static readonly object genderIdentityCodeSortedList_lockObj = new object();
        private static List<SelectableItem> genderIdentityCodeSortedList = null;
        private static bool genderIdentityDescSortedList_isInit = false;
        private static readonly object genderIdentityDescSortedList_lockObj = new object();
        private static List<SelectableItem> genderIdentityDescSortedList = null;
        private static bool genderIdentityDescSortedArr_isInit = false;
        private static readonly object genderIdentityDescSortedArr_lockObj = new object();
        private static SelectableItem[] genderIdentityDescSortedArr = null;

        /// <summary>
        /// A single code-ordered marital status list with its own trio.
        /// </summary>
        private static bool maritalstatusCodeSortedList_isInit = false;
        private static readonly object maritalstatusCodeSortedList_lockObj = new object();
        private static List<SelectableItem> maritalstatusCodeSortedList = null;

        /// <summary>
        /// Language caches come in four forms: array, unordered list, code-ordered list and
        /// description-ordered list. They are separate from langLinking and languageCodeSystem near
        /// the top, and nothing in these declarations fills one from the other.
        /// </summary>
        private static bool languageArr_isInit = false;
        private static readonly object languageArr_lockObj = new object();
        private static SelectableItem[] languageArr = null;
        private static bool languageList_isInit = false;
        private static readonly object languageList_lockObj = new object();
        private static List<SelectableItem> languageList = null;
        private static bool languageCodeSortedList_isInit = false;
        private static readonly object languageCodeSortedList_lockObj = new object();
        private static List<SelectableItem> languageCodeSortedList = null;
        private static bool languageDescSortedList_isInit = false;
        private static readonly object languageDescSortedList_lockObj = new object();
        private static List<SelectableItem> languageDescSortedList = null;

        /// <summary>
        /// Sex orientation uses five forms, with locks ending in _lockObject like the eye exam Aoa
        /// and referral groups.
        /// </summary>
        private static bool sexOrientationArr_isInit = false;
        private static readonly object sexOrientationArr_lockObject = new object();
        private static SelectableItem[] sexOrientationArr = null;
        private static bool sexOrientationList_isInit = false;
        private static readonly object sexOrientationList_lockObject = new object();
        private static List<SelectableItem> sexOrientationList = null;
        private static bool sexOrientationCodeSortedList_isInit = false;
        private static readonly object sexOrientationCodeSortedList_lockObject = new object();
        private static List<SelectableItem> sexOrientationCodeSortedList = null;
        private static bool sexOrientationDescSortedList_isInit = false;
        private static readonly object sexOrientationDescSortedList_lockObject = new object();
        private static List<SelectableItem> sexOrientationDescSortedList = null;
        private static bool sexOrientationDescSortedArr_isInit = false;
        private static readonly object sexOrientationDescSortedArr_lockObject = new object();
        private static SelectableItem[] sexOrientationDescSortedArr = null;

        /// <summary>
        /// Macular edema findings are split into a present group and an absent group, five forms
        /// each. The split is by field, so code that needs both kinds reads two separate caches
        /// under two sets of locks.
        /// </summary>
        private static bool macularEdemaFindingsPresentArr_isInit = false;
        private static readonly object macularEdemaFindingsPresentArr_lockObj = new object();
        private static SelectableItem[] macularEdemaFindingsPresentArr = null;
        private static bool macularEdemaFindingsPresentList_isInit = false;
        private static readonly object macularEdemaFindingsPresentList_lockObj = new object();
        private static List<SelectableItem> macularEdemaFindingsPresentList = null;
        private static bool macularEdemaFindingsPresentCodeSortedList_isInit = false;
        private static readonly object macularEdemaFindingsPresentCodeSortedList_lockObj = new object();
        private static List<SelectableItem> macularEdemaFindingsPresentCodeSortedList = null;
        private static bool macularEdemaFindingsPresentDescSortedList_isInit = false;
        private static readonly object macularEdemaFindingsPresentDescSortedList_lockObj = new object();
        private static List<SelectableItem> macularEdemaFindingsPresentDescSortedList = null;
        private static bool macularEdemaFindingsPresentDescSortedArr_isInit = false;
        private static readonly object macularEdemaFindingsPresentDescSortedArr_lockObj = new object();
        private static SelectableItem[] macularEdemaFindingsPresentDescSortedArr = null;

        /// <summary>
        /// The absent-findings group. Its flags start false independently of the present group, so
        /// either group can be ready alone.
        /// </summary>
        private static bool macularEdemaFindingsAbsentArr_isInit = false;
        private static readonly object macularEdemaFindingsAbsentArr_lockObj = new object();
        private static SelectableItem[] macularEdemaFindingsAbsentArr = null;
        private static bool macularEdemaFindingsAbsentList_isInit = false;
        private static readonly object macularEdemaFindingsAbsentList_lockObj = new object();
        private static List<SelectableItem> macularEdemaFindingsAbsentList = null;
        private static bool macularEdemaFindingsAbsentCodeSortedList_isInit = false;
        private static readonly object macularEdemaFindingsAbsentCodeSortedList_lockObj = new object();
        private static List<SelectableItem> macularEdemaFindingsAbsentCodeSortedList = null;
        private static bool macularEdemaFindingsAbsentDescSortedList_isInit = false;
        private static readonly object macularEdemaFindingsAbsentDescSortedList_lockObj = new object();
        private static List<SelectableItem> macularEdemaFindingsAbsentDescSortedList = null;
        private static bool macularEdemaFindingsAbsentDescSortedArr_isInit = false;
        private static readonly object macularEdemaFindingsAbsentDescSortedArr_lockObj = new object();
        private static SelectableItem[] macularEdemaFindingsAbsentDescSortedArr = null;

        /// <summary>
        /// Severity of retinopathy uses the five-form Desc layout.
        /// </summary>
        private static bool severityOfRetinopathyArr_isInit = false;
        private static readonly object severityOfRetinopathyArr_lockObj = new object();
        private static SelectableItem[] severityOfRetinopathyArr = null;
        private static bool severityOfRetinopathyList_isInit = false;
        private static readonly object severityOfRetinopathyList_lockObj = new object();
        private static List<SelectableItem> severityOfRetinopathyList = null;
        private static bool severityOfRetinopathyCodeSortedList_isInit = false;
        private static readonly object severityOfRetinopathyCodeSortedList_lockObj = new object();
        private static List<SelectableItem> severityOfRetinopathyCodeSortedList = null;
        private static bool severityOfRetinopathyDescSortedList_isInit = false;
        private static readonly object severityOfRetinopathyDescSortedList_lockObj = new object();
        private static List<SelectableItem> severityOfRetinopathyDescSortedList = null;
        private static bool severityOfRetinopathyDescSortedArr_isInit = false;
        private static readonly object severityOfRetinopathyDescSortedArr_lockObj = new object();
        private static SelectableItem[] severityOfRetinopathyDescSortedArr = null;

        /// <summary>
        /// A second severity group named with Old. Its declarations here stop at the
        /// description-ordered list, and it shares no field or lock with the group above.
        /// </summary>
        private static bool severityOfRetinopathyOldArr_isInit = false;
        private static readonly object severityOfRetinopathyOldArr_lockObj = new object();
        private static SelectableItem[] severityOfRetinopathyOldArr = null;
        private static bool severityOfRetinopathyOldList_isInit = false;
        private static readonly object severityOfRetinopathyOldList_lockObj = new object();
        private static List<SelectableItem> severityOfRetinopathyOldList = null;
        private static bool severityOfRetinopathyOldCodeSortedList_isInit = false;
        private static readonly object severityOfRetinopathyOldCodeSortedList_lockObj = new object();
        private static List<SelectableItem> severityOfRetinopathyOldCodeSortedList = null;
        private static bool severityOfRetinopathyOldDescSortedList_isInit = false;
        private static readonly object severityOfRetinopathyOldDescSortedList_lockObj = new object();
        private static List<SelectableItem> severityOfRetinopathyOldDescSortedList = null;

        /// <summary>
        /// Nutrition counseling uses the five-form Desc layout, and every form has its own lock.
        /// </summary>
        private static bool nutritionCounselingArr_isInit = false;
        private static readonly object nutritionCounselingArr_lockObj = new object();
        private static SelectableItem[] nutritionCounselingArr = null;
        private static bool nutritionCounselingList_isInit = false;
        private static readonly object nutritionCounselingList_lockObj = new object();
        private static List<SelectableItem> nutritionCounselingList = null;
        private static bool nutritionCounselingCodeSortedList_isInit = false;
        private static readonly object nutritionCounselingCodeSortedList_lockObj = new object();
        private static List<SelectableItem> nutritionCounselingCodeSortedList = null;
        private static bool nutritionCounselingDescSortedList_isInit = false;
        private static readonly object nutritionCounselingDescSortedList_lockObj = new object();
        private static List<SelectableItem> nutritionCounselingDescSortedList = null;
        private static bool nutritionCounselingDescSortedArr_isInit = false;
        private static readonly object nutritionCounselingDescSortedArr_lockObj = new object();
        private static SelectableItem[] nutritionCounselingDescSortedArr = null;

        /// <summary>
        /// Physical activity counseling uses five forms, separate from nutrition counseling in
        /// every field, flag and lock.
        /// </summary>
        private static bool counselingForPhysicalActivityArr_isInit = false;
        private static readonly object counselingForPhysicalActivityArr_lockObj = new object();
        private static SelectableItem[] counselingForPhysicalActivityArr = null;
        private static bool counselingForPhysicalActivityList_isInit = false;
        private static readonly object counselingForPhysicalActivityList_lockObj = new object();
        private static List<SelectableItem> counselingForPhysicalActivityList = null;
        private static bool counselingForPhysicalActivityCodeSortedList_isInit = false;
        private static readonly object counselingForPhysicalActivityCodeSortedList_lockObj = new object();
        private static List<SelectableItem> counselingForPhysicalActivityCodeSortedList = null;
        private static bool counselingForPhysicalActivityDescSortedList_isInit = false;
        private static readonly object counselingForPhysicalActivityDescSortedList_lockObj = new object();
        private static List<SelectableItem> counselingForPhysicalActivityDescSortedList = null;
        private static bool counselingForPhysicalActivityDescSortedArr_isInit = false;
        private static readonly object counselingForPhysicalActivityDescSortedArr_lockObj = new object();
        private static SelectableItem[] counselingForPhysicalActivityDescSortedArr = null;

        /// <summary>
        /// A code-ordered discharge disposition list. The array declared next is a separate cache
        /// with its own flag and lock.
        /// </summary>
        private static bool dischargeDispositionCodeSortedList_isInit = false;
        private static readonly object dischargeDispositionCodeSortedList_lockObj = new object();
        private static List<SelectableItem> dischargeDispositionCodeSortedList = null;

        /// <summary>
        /// A SelectableItem[] whose name has no Arr suffix. It is still a fixed-length array shared
        /// by every reader, and it is distinct from the code-ordered list above.
        /// </summary>
        private static bool dischargeDispositionSnomed_isInit = false;
        private static readonly object dischargeDispositionSnomed_lockObj = new object();
        private static SelectableItem[] dischargeDispositionSnomed = null;

        /// <summary>
        /// Medical reason uses the five-form Desc layout. The medical-and-patient combined groups
        /// further down have their own storage, not this.
        /// </summary>
        private static bool medicalReasonArr_isInit = false;
        private static readonly object medicalReasonArr_lockObj = new object();
        private static SelectableItem[] medicalReasonArr = null;
        private static bool medicalReasonList_isInit = false;
        private static readonly object medicalReasonList_lockObj = new object();
        private static List<SelectableItem> medicalReasonList = null;
        private static bool medicalReasonCodeSortedList_isInit = false;
        private static readonly object medicalReasonCodeSortedList_lockObj = new object();
        private static List<SelectableItem> medicalReasonCodeSortedList = null;
        private static bool medicalReasonDescSortedList_isInit = false;
        private static readonly object medicalReasonDescSortedList_lockObj = new object();
        private static List<SelectableItem> medicalReasonDescSortedList = null;
        private static bool medicalReasonDescSortedArr_isInit = false;
        private static readonly object medicalReasonDescSortedArr_lockObj = new object();
        private static SelectableItem[] medicalReasonDescSortedArr = null;

        /// <summary>
        /// Patient reason is declared here as only an array and an unordered list. Patient declined
        /// follows with the same two forms.
        /// </summary>
        private static bool patientReasonArr_isInit = false;
        private static readonly object patientReasonArr_lockObj = new object();
        private static SelectableItem[] patientReasonArr = null;
        private static bool patientReasonList_isInit = false;
        private static readonly object patientReasonList_lockObj = new object();
        private static List<SelectableItem> patientReasonList = null;
        /// <summary>
        /// Patient declined is kept apart from patient reason. A combined group further down pairs
        /// it with medical reason.
        /// </summary>
        private static bool patientDeclinedArr_isInit = false;
        private static readonly object patientDeclinedArr_lockObj = new object();
        private static SelectableItem[] patientDeclinedArr = null;
        private static bool patientDeclinedList_isInit = false;
        private static readonly object patientDeclinedList_lockObj = new object();
        private static List<SelectableItem> patientDeclinedList = null;
        /// <summary>
        /// Declared without private. Class members in C# default to private, so these fields have
        /// the same access as the explicitly private ones around them.
        /// </summary>
        static bool medicalAndPatientReasonCodeSortedList_isInit = false;
        static readonly object medicalAndPatientReasonCodeSortedList_lockObj = new object();
        static List<SelectableItem> medicalAndPatientReasonCodeSortedList = null;
        /// <summary>
        /// The text-ordered combined list. With the code-ordered list above and the text-ordered
        /// array below, it forms a group separate from the medicalReason and patientReason fields.
        /// </summary>
        static bool medicalAndPatientReasonTextSortedList_isInit = false;
        static readonly object medicalAndPatientReasonTextSortedList_lockObj = new object();
        static List<SelectableItem> medicalAndPatientReasonTextSortedList = null;
        /// <summary>
        /// The combined text-ordered array. As an array it is fixed in length, so items added to
        /// any list form later do not appear in it.
        /// </summary>
        private static bool medicalAndPatientReasonTextSortedArr_isInit = false;
        private static readonly object medicalAndPatientReasonTextSortedArr_lockObj = new object();
        private static SelectableItem[] medicalAndPatientReasonTextSortedArr = null;

        /// <summary>
        /// A second combined group, pairing medical reason with patient declined instead of patient
        /// reason. It has the same three forms and the same default-private flag, lock and list
        /// declarations.
        /// </summary>
        static bool medicalReasonAndPatientDeclinedCodeSortedList_isInit = false;
        static readonly object medicalReasonAndPatientDeclinedCodeSortedList_lockObj = new object();
        static List<SelectableItem> medicalReasonAndPatientDeclinedCodeSortedList = null;
        static bool medicalReasonAndPatientDeclinedTextSortedList_isInit = false;
        static readonly object medicalReasonAndPatientDeclinedTextSortedList_lockObj = new object();
        static List<SelectableItem> medicalReasonAndPatientDeclinedTextSortedList = null;
        private static bool medicalReasonAndPatientDeclinedTextSortedArr_isInit = false;
        private static readonly object medicalReasonAndPatientDeclinedTextSortedArr_lockObj = new object();
        private static SelectableItem[] medicalReasonAndPatientDeclinedTextSortedArr = null;

        /// <summary>
        /// Patient reason refused uses the five-form Desc layout, separate from both the patient
        /// reason and patient declined fields.
        /// </summary>
        private static bool patientReasonRefusedArr_isInit = false;
        private static readonly object patientReasonRefusedArr_lockObj = new object();
        private static SelectableItem[] patientReasonRefusedArr = null;
        private static bool patientReasonRefusedList_isInit = false;
        private static readonly object patientReasonRefusedList_lockObj = new object();
        private static List<SelectableItem> patientReasonRefusedList = null;
        private static bool patientReasonRefusedCodeSortedList_isInit = false;
        private static readonly object patientReasonRefusedCodeSortedList_lockObj = new object();
        private static List<SelectableItem> patientReasonRefusedCodeSortedList = null;
        private static bool patientReasonRefusedDescSortedList_isInit = false;
        private static readonly object patientReasonRefusedDescSortedList_lockObj = new object();
        private static List<SelectableItem> patientReasonRefusedDescSortedList = null;
        private static bool patientReasonRefusedDescSortedArr_isInit = false;
        private static readonly object patientReasonRefusedDescSortedArr_lockObj = new object();
        private static SelectableItem[] patientReasonRefusedDescSortedArr = null;

        /// <summary>
        /// A single array cache whose name has no Arr suffix, like dischargeDispositionSnomed.
        /// </summary>
        private static bool reasonDone_isInit = false;
        private static readonly object reasonDone_lockObj = new object();
        private static SelectableItem[] reasonDone = null;

        /// <summary>
        /// Negative finding uses the five-form Desc layout.
        /// </summary>
        private static bool negativeFindingArr_isInit = false;
        private static readonly object negativeFindingArr_lockObj = new object();
        private static SelectableItem[] negativeFindingArr = null;
        private static bool negativeFindingList_isInit = false;
        private static readonly object negativeFindingList_lockObj = new object();
        private static List<SelectableItem> negativeFindingList = null;
        private static bool negativeFindingCodeSortedList_isInit = false;
        private static readonly object negativeFindingCodeSortedList_lockObj = new object();
        private static List<SelectableItem> negativeFindingCodeSortedList = null;
        private static bool negativeFindingDescSortedList_isInit = false;
        private static readonly object negativeFindingDescSortedList_lockObj = new object();
        private static List<SelectableItem> negativeFindingDescSortedList = null;
        private static bool negativeFindingDescSortedArr_isInit = false;
        private static readonly object negativeFindingDescSortedArr_lockObj = new object();
        private static SelectableItem[] negativeFindingDescSortedArr = null;

        /// <summary>
        /// Payer types come as an unordered list, a code-ordered list and a description-ordered
        /// list, each with its own flag and lock.
        /// </summary>
        private static bool payerTypeList_isInit = false;
        private static readonly object payerTypeList_lockObj = new object();
        private static List<SelectableItem> payerTypeList = null;
        private static bool payerTypeCodeSortedList_isInit = false;
        private static readonly object payerTypeCodeSortedList_lockObj = new object();
        private static List<SelectableItem> payerTypeCodeSortedList = null;
        private static bool payerTypeDescSortedList_isInit = false;
        private static readonly object payerTypeDescSortedList_lockObj = new object();
        private static List<SelectableItem> payerTypeDescSortedList = null;
        /// <summary>
        /// CMS payer grouping is a single code-ordered list, separate from the payer type lists
        /// above.
        /// </summary>
        private static bool cmsPayerGroupingCodeSortedList_isInit = false;
        private static readonly object cmsPayerGroupingCodeSortedList_lockObj = new object();
        private static List<SelectableItem> cmsPayerGroupingCodeSortedList = null;

        /// <summary>
        /// Three code-ordered lists for answers, questions and ethnicity under the obvovik prefix,
        /// each a single-form cache with its own lock.
        /// </summary>
        private static bool obvovikAnswerCodeSortedList_isInit = false;
        private static readonly object obvovikAnswerCodeSortedList_lockObj = new object();
        private static List<SelectableItem> obvovikAnswerCodeSortedList = null;
        private static bool obvovikQuestionsCodeSortedList_isInit = false;
        private static readonly object obvovikQuestionsCodeSortedList_lockObj = new object();
        private static List<SelectableItem> obvovikQuestionsCodeSortedList = null;
        /// <summary>
        /// This ethnicity list is a separate field from ethnicityCodeSortedList and
        /// ethnicityCcdCodeSortedList. The three are distinct fields with three distinct locks.
        /// </summary>
        private static bool obvovikEthnicityCodeSortedList_isInit = false;
        private static readonly object obvovikEthnicityCodeSortedList_lockObj = new object();
        private static List<SelectableItem> obvovikEthnicityCodeSortedList = null;


        /// <summary>
        /// Provider taxonomy codes in a single code-ordered list. It sits apart from the
        /// participation function list below, which has its own flag and lock.
        /// </summary>
        private static bool healthCareProviderTaxonomyCodeSortedList_isInit = false;
        private static readonly object healthCareProviderTaxonomyCodeSortedList_lockObj = new object();
        private static List<SelectableItem> healthCareProviderTaxonomyCodeSortedList = null;
        /// <summary>
        /// Participation function codes in a single code-ordered list with its own trio.
        /// </summary>
        private static bool participationFunctionCodeSortedList_isInit = false;
        private static readonly object participationFunctionCodeSortedList_lockObj = new object();
        private static List<SelectableItem> participationFunctionCodeSortedList = null;



        /// <summary>
        /// The last cache trio. Like the rest it is static, so one copy exists for the whole
        /// process and every SelectableItem instance shares it.
        /// </summary>
        private static bool clinicalNoteTypeCodeSortedList_isInit = false;
        private static readonly object clinicalNoteTypeCodeSortedList_lockObj = new object();
        private static List<SelectableItem> clinicalNoteTypeCodeSortedList = null;
    }
}
