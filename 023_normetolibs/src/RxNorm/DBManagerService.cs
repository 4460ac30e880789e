/*
 * Wraps a handful of RxNorm REST lookups. Each public method builds a sub-path and argument
 * string, sendDataJSON sends a GET to url plus that path plus ".json", and Utilities.json2obj maps
 * the reply onto the nested response classes at the bottom. Every wrapper walks the response chain
 * with null checks and returns null (or an empty string for the version) when any level is
 * missing, because a failed request comes back as an empty string rather than an exception. The
 * related-concept calls turn ConceptGroup lists into RxConceptGroup arrays through
 * ConceptProperty.toRxConcept, and only findRxcuiById caches, in a static dictionary shared by all
 * instances.
 */
using normeto.opti.utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.RxNorm
{
    public class DBManagerService
    {
        /// <summary>
        /// Base address every request is built on; sub paths are appended directly after it, so it
        /// must keep its trailing slash.
        /// </summary>
        public const string url = "https://rxnav.nlm.nih.gov/REST/";

        /// <summary>
        /// For sub_url "version" this requests url + "version.json" and passes args on to
        /// sendWebData unchanged. Any exception is swallowed and turned into "", so callers never
        /// see it and must treat an empty reply as a failure.
        /// </summary>
        public string sendDataJSON(string sub_url, string args = null) {
            string stringData;
            try {
                stringData = Utilities.sendWebData(DBManagerService.url + sub_url + ".json", "GET", args, null, null, null, false, null);
            }
            catch (Exception) {
                stringData = "";
            }
            return stringData;
        }
        #region rest methods wrapper
        /// <summary>
        /// Cache for findRxcuiById keyed by idType + "-" + id, so idType "A" and id "7" give "A-7".
        /// Being static, it lives for the whole process and is shared across instances, and it also
        /// holds empty arrays for lookups that failed or found nothing, so those are never retried.
        /// </summary>
        private static Dictionary<string, string[]> dic = new Dictionary<string, string[]>();
        public string[] getSpellingSuggestions(string text) {
            // The text goes into the argument string as is, after "name="; a reply without the
            // full suggestionGroup, suggestionList, suggestion chain yields null.
            string resp = sendDataJSON("spellingsuggestions", "name=" + text);
            SpellingSuggestionResp json = Utilities.json2obj<SpellingSuggestionResp>(resp);
            if (json != null && json.suggestionGroup != null && json.suggestionGroup.suggestionList != null && json.suggestionGroup.suggestionList.suggestion != null) {
                return json.suggestionGroup.suggestionList.suggestion.ToArray();
            }
            return null;
        }
        /// <summary>
        /// Callers receive the cached array itself rather than a copy, so changing its elements
        /// changes what later calls return for the same key.
        /// </summary>
        public string[] findRxcuiById(string idType, string id) {
            string key = idType + "-" + id;
            if (dic.ContainsKey(key)) return dic[key];
            else {
                try {
                    // The first inner array holds the argument names and the second their values,
                    // matched by position.
                    string[][] args = new string[][] { new string[] { "idtype", "id" }, new string[] { idType, id } };
                    string resp = sendDataJSON("rxcui", Utilities.getPostDataIn2Arrays(args));
                    findByIDResp json = Utilities.json2obj<findByIDResp>(resp);
                    if (json != null && json.idGroup != null && json.idGroup.rxnormId != null) {
                        // A successful result is stored before it is returned; an exception
                        // anywhere in the try falls through to the empty-array entry below.
                        dic.Add(key, json.idGroup.rxnormId.ToArray());
                        return dic[key];
                    }
                }
                catch (Exception) { }
                dic.Add(key, new string[] { });
                return dic[key];
            }
        }
        /// <summary>
        /// Only name is always sent. srclist is added when non-null, and allsrc and search only
        /// when set and non-zero, so passing 0 is the same as omitting them. For name "x", allsrc 1
        /// and search 2, the names are name, allsrc, search and the values x, 1, 2. Unlike
        /// findRxcuiById, this is not cached and returns null rather than an empty array when
        /// nothing comes back.
        /// </summary>
        public string[] findRxcuiByString(string name, string srclist = null, int? allsrc = default(int?), int? search = default(int?)) {
            #region create postdata
            List<string> key_list = new List<string>();
            List<string> val_list = new List<string>();
            key_list.Add("name");
            val_list.Add(name);
            if (srclist != null) {
                key_list.Add("srcList");
                val_list.Add(srclist);
            }
            if (allsrc != null && allsrc != 0) {
                key_list.Add("allsrc");
                val_list.Add(allsrc.ToString());
            }
            if (search != null && search != 0) {
                key_list.Add("search");
                val_list.Add(search.ToString());
            }
            string[][] args = new string[][] { key_list.ToArray(), val_list.ToArray() };
            string resp = sendDataJSON("rxcui", Utilities.getPostDataIn2Arrays(args));
            findByIDResp json = Utilities.json2obj<findByIDResp>(resp);
            if (json != null && json.idGroup != null && json.idGroup.rxnormId != null) {
                return json.idGroup.rxnormId.ToArray();
            }
            return null;
            #endregion
        }
        /// <summary>
        /// Each concept group becomes one RxConceptGroup whose type is the group's tty. A group
        /// without conceptProperties still appears, with an empty rxConcept array, so callers can
        /// index rxConcept without a null check. Null is returned only when the reply lacks
        /// allRelatedGroup or its conceptGroup list.
        /// </summary>
        public RxConceptGroup[] getAllRelatedInfo(string rxnorm) {
            string resp = sendDataJSON("rxcui/" + rxnorm + "/allrelated");
            AllRelatedResp json = Utilities.json2obj<AllRelatedResp>(resp);
            if (json != null && json.allRelatedGroup != null && json.allRelatedGroup.conceptGroup != null) {
                List<RxConceptGroup> list = new List<RxConceptGroup>();
                foreach (ConceptGroup group in json.allRelatedGroup.conceptGroup) {
                    RxConceptGroup rgroup = new RxConceptGroup();
                    rgroup.type = group.tty;
                    if (group.conceptProperties != null) rgroup.rxConcept = ConceptProperty.toRxConcept(group.conceptProperties.ToArray());
                    if (rgroup.rxConcept == null) rgroup.rxConcept = new RxConcept[] { };
                    list.Add(rgroup);
                }
                return list.ToArray();
            }
            return null;
        }
        public string[] getNDCProperties(string id) {
            string resp = sendDataJSON("ndcproperties", "id=" + id);
            Console.WriteLine(resp);
            return null;
        }
        public string[] getDisplayTerms() {
            string resp = sendDataJSON("displaynames");
            DisplayTermsResp json = Utilities.json2obj<DisplayTermsResp>(resp);
            if (json != null && json.displayTermsList != null && json.displayTermsList.term != null) {
                return json.displayTermsList.term.ToArray();
            }
            return null;
        }
        /// <summary>
        /// Term types are joined with "+", so { "A", "B" } becomes "tty=A+B" and an empty array
        /// sends "tty=". The reply is converted the same way as in getAllRelatedInfo.
        /// </summary>
        public RxConceptGroup[] getRelatedByType(string rxncui, string[] properties) {
            string prop = "";
            foreach (string p in properties) {
                if (!string.IsNullOrEmpty(prop)) prop += "+";
                prop += p;
            }
            string resp = sendDataJSON("rxcui/" + rxncui + "/related", "tty=" + prop);
            RelatedResp json = Utilities.json2obj<RelatedResp>(resp);
            if (json != null && json.relatedGroup != null && json.relatedGroup.conceptGroup != null) {
                List<RxConceptGroup> list = new List<RxConceptGroup>();
                foreach (ConceptGroup group in json.relatedGroup.conceptGroup) {
                    RxConceptGroup rgroup = new RxConceptGroup();
                    rgroup.type = group.tty;
                    if (group.conceptProperties != null) rgroup.rxConcept = ConceptProperty.toRxConcept(group.conceptProperties.ToArray());
                    if (rgroup.rxConcept == null) rgroup.rxConcept = new RxConcept[] { };
                    list.Add(rgroup);
                }
                return list.ToArray();
            }
            return null;
        }
        /// <summary>
        /// RXCUI is prefilled with the requested id and then overwritten by the rxcui in the reply.
        /// When the reply has no properties, the prefilled concept is dropped and null is returned.
        /// </summary>
        public RxConcept getRxConceptProperties(string rxnorm) {
            RxConcept concept = new RxConcept();
            concept.RXCUI = rxnorm;
            string resp = sendDataJSON("rxcui/" + rxnorm + "/properties");
            PropResp json = Utilities.json2obj<PropResp>(resp);
            if (json != null && json.properties != null) {
                concept.CUI = json.properties.umlscui;
                concept.LAT = json.properties.language;
                concept.RXCUI = json.properties.rxcui;
                concept.STR = json.properties.name;
                concept.SUPPRESS = json.properties.suppress;
                concept.SY = json.properties.synonym;
                concept.TTY = json.properties.tty;
                return concept;
            }
            return null;
        }
        /// <summary>
        /// Returns string.Empty, never null, when no version can be read.
        /// </summary>
        public string getRxNormVersion() {
            string resp = sendDataJSON("version");
            VersionResp json = Utilities.json2obj<VersionResp>(resp);
            if (json != null && json.version != null) return json.version;
            return string.Empty;
        }
        #endregion
        #region json data wrap classes
        /// <summary>
        /// Response shapes for json2obj, whose property names and nesting follow the keys of the
        /// replies they are read from.
        /// </summary>
        public class VersionResp {
            public string version { get; set; }
        }
        public class Properties {
            public string rxcui { get; set; }
            public string name { get; set; }
            public string synonym { get; set; }
            public string tty { get; set; }
            public string language { get; set; }
            public string suppress { get; set; }
            public string umlscui { get; set; }
        }
        public class PropResp {
            public DBManagerService.Properties properties { get; set; }
        }
        public class ConceptProperty {
            public string rxcui { get; set; }
            public string name { get; set; }
            public string synonym { get; set; }
            public string tty { get; set; }
            public string language { get; set; }
            public string suppress { get; set; }
            public string umlscui { get; set; }

            /// <summary>
            /// Copies each ConceptProperty into an RxConcept field by field: umlscui to CUI,
            /// language to LAT, name to STR and synonym to SY, with rxcui, tty and suppress going
            /// to their namesakes. A null input gives an empty array, not null.
            /// </summary>
            public static RxConcept[] toRxConcept(ConceptProperty[] props) {
                if (props == null) return new RxConcept[] { };
                List<RxConcept> list = new List<RxConcept>();
                foreach (ConceptProperty p in props) {
                    RxConcept r = new RxConcept();
                    r.LAT = p.language;
                    r.RXCUI = p.rxcui;
                    r.STR = p.name;
                    r.SUPPRESS = p.suppress;
                    r.SY = p.synonym;
                    r.TTY = p.tty;
                    r.CUI = p.umlscui;
                    list.Add(r);
                }
                return list.ToArray();
            }
        }
        public class ConceptGroup {
            public string tty { get; set; }
            public List<ConceptProperty> conceptProperties { get; set; }
        }
        public class AllRelatedGroup {
            public string rxcui { get; set; }
            public List<ConceptGroup> conceptGroup { get; set; }
        }
        public class AllRelatedResp {
            public AllRelatedGroup allRelatedGroup { get; set; }
        }
        public class DisplayTermsList {
            public List<string> term { get; set; }
        }
        public class RelatedGroup {
            public string rxcui { get; set; }
            public List<string> termType { get; set; }
            public List<ConceptGroup> conceptGroup { get; set; }
        }
        public class RelatedResp {
            public RelatedGroup relatedGroup { get; set; }
        }
        public class DisplayTermsResp {
            public DisplayTermsList displayTermsList { get; set; }
        }
        public class SuggestionList {
            public List<string> suggestion { get; set; }
        }
        public class SuggestionGroup {
            public string name { get; set; }
            public SuggestionList suggestionList { get; set; }
        }
        public class SpellingSuggestionResp {
            public SuggestionGroup suggestionGroup { get; set; }
        }
        public class IdGroup {
            public string idType { get; set; }
            public string id { get; set; }
            public List<string> rxnormId { get; set; }
        }
        public class findByIDResp {
            public IdGroup idGroup { get; set; }
        }
        #endregion
    }
}
