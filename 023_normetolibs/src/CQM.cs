/*
 * Models clinical quality measures. An abstract base holds the identifiers, title, description,
 * result list and a Calculate delegate, and three concrete kinds fill those fields in different
 * ways. The stage 1 kind takes every value straight from its constructor. The stage 2 and MIPS
 * kinds parse an HL7 v3 measure document (namespace urn:hl7-org:v3) for the title, ids, version
 * and population criterion ids. Those ids are grouped into PopulationIdSet objects, one per
 * population, and each new set starts as a copy of the one before it. Results come from invoking
 * Calculate with a BackgroundWorker and a CalculateCQMArgument that carries the stage, record
 * fields, employees and date range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;
using normeto.opti.aims;
using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// The base class of a Clinical Quality Measure 
    /// </summary>
    public abstract class ClinicalQualityMeasure
    {
        /// <summary>
        /// Only derived constructors assign these; the base class never does, so any a subclass
        /// does not fill stay null.
        /// </summary>
        protected string _measureId;
        protected string _title;
        protected string _nqfNumber;
        protected string _description;
        /// <summary>
        /// Starts as an empty list, so Results is not null unless a caller assigns null through the
        /// setter.
        /// </summary>
        private List<MeasureResult> _results = new List<MeasureResult>();
        private Dictionary<string, int> _medRecFields = new Dictionary<string, int>();
        /// <summary>
        /// Only the stage 2 document constructor fills these, from the first two stratification
        /// observations; stage 1 and MIPS measures leave both null.
        /// </summary>
        protected string _stratum1Id;
        protected string _stratum2Id;
        /// <summary>
        /// Extra help text that HelpDescription places after the description; null or empty adds
        /// nothing.
        /// </summary>
        public string GarteLixHelp;
        /// <summary>
        /// Assigned by the stage 1, stage 2 and MIPS constructors from their calculate argument;
        /// the protected stage 2 constructor leaves it null until a subclass sets it.
        /// </summary>
        public CalculateResultsFunc Calculate;

        public virtual String MeasureId
        {
            get { return _measureId; }
        }

        public virtual String Title
        {
            get { return _title; }
        }

        public virtual String NQFNumber
        {
            get { return _nqfNumber; }
        }

        public String Stratum1Id
        {
            get { return _stratum1Id; }
        }

        public String Stratum2Id
        {
            get { return _stratum2Id; }
        }

        /// <summary>
        /// Gives the description, a blank line, then GarteLixHelp when set, with trailing
        /// whitespace trimmed. Description "D" with no help text gives "D".
        /// </summary>
        public virtual String HelpDescription
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(_description).AppendLine();
                if (!string.IsNullOrEmpty(GarteLixHelp))
                {
                    sb.AppendLine(GarteLixHelp);
                }
                return sb.ToString().TrimEnd();
            }
        }

        /// <summary>
        /// Returns Title, so anything that displays the measure through ToString shows its title,
        /// or null when no title was set.
        /// </summary>
        public override String ToString()
        {
            return Title;
        }

        /// <summary>
        /// The setter swaps in the caller's list by reference rather than copying its items, so
        /// later edits to that list show up here.
        /// </summary>
        public virtual List<MeasureResult> Results
        {
            get
            {
                return _results;
            }
            set
            {
                _results = value;
            }
        }

        /// <summary>
        /// This contains all of the needed medicalrecord fields to perform the calculations 
        /// for this measure
        /// </summary>
        public virtual Dictionary<String, int> MedRecFields
        {
            get
            {
                return _medRecFields;
            }
            set
            {
                _medRecFields = value;
            }
        }

        //this is used to calculate the Clinical quality measures using one background worker
        public delegate List<MeasureResult> CalculateResultsFunc(BackgroundWorker bw, CalculateCQMArgument argument);
    }

    /// <summary>
    /// Stage 1 measure: its identity comes straight from constructor arguments instead of a measure
    /// document, and its stratum ids stay null.
    /// </summary>
    public class ClinicalQualityMeasureStage1 : ClinicalQualityMeasure
    {
        /// <summary>
        /// Note the argument order: measure id, then NQF number, then title and description.
        /// </summary>
        public ClinicalQualityMeasureStage1(string measureId, string nqfNumber, string title, string description, CalculateResultsFunc calculate)
        {
            _measureId = measureId;
            _title = title;
            _description = description;
            _nqfNumber = nqfNumber;
            Calculate = calculate;
        }
    }

    /// <summary>
    /// This class is used to encapsulate the needed variables and contains info needed to calculate
    /// </summary>
    public class CalculateCQMArgument
    {
        public Dictionary<string, int> MedRecFields;
        public Employee MainEmployee;
        public List<Employee> EmployeeList;
        public DateTime StartDate;
        public DateTime EndDate;

        public Standard Stage;

        public CalculateCQMArgument(Standard stage, Dictionary<string, int> medRecFields, Employee mainEmp, List<Employee> empList, string npi, string tin, DateTime startDate, DateTime endDate)
        {
            MedRecFields = medRecFields;
            MainEmployee = mainEmp;
            EmployeeList = empList;
            StartDate = startDate;
            EndDate = endDate;
            Stage = stage;
        }
    }

    /// <summary>
    /// Used in calculation stages 2+ (An extension of HQMF (HL7 Quality Measures Format))
    /// </summary>
    public class PopulationIdSet
    {
        /// <summary>
        /// Each field holds the root attribute of the matching criterion's h:id element, or null
        /// when neither this population nor any earlier one supplied it.
        /// </summary>
        public string InitialPatientPopulation;
        public string Denominator;
        public string Numerator;
        public string Exclusions;
        public string Exceptions;
        /// <summary>
        /// Filled only by the MIPS parser, with one id per stratifier that carries an SDE measure
        /// attribute; stays null when there is none.
        /// </summary>
        public List<string> Stratrums; //Used in 2015

        /// <summary>
        /// Copies the five criterion id fields into a new set; the parsers use it so that a
        /// population keeps every id the next section does not override.
        /// </summary>
        public PopulationIdSet Copy()
        {
            //make sure you add all fields
            PopulationIdSet pid = new PopulationIdSet();
            pid.InitialPatientPopulation = this.InitialPatientPopulation;
            pid.Denominator = this.Denominator;
            pid.Numerator = this.Numerator;
            pid.Exclusions = this.Exclusions;
            pid.Exceptions = this.Exceptions;
            return pid;
        }
    }
    /// <summary>
    /// Stage 2+ cqm for MIPS 
    /// </summary>
    public class ClinicalQualityMeasureMips : ClinicalQualityMeasureStage2
    {
        public enum SubmissionType
        {
            None,
            MipsIndividual,
            MipsGroup
        }

        /// <summary>
        /// Parses a MIPS-style HQMF document. The title and description come from value attributes,
        /// and the measure id and NQF number come from measureAttribute entries whose original text
        /// matches either of two labels. The protected parameterless stage 2 constructor runs
        /// first, so none of that class's document parsing applies here.
        /// </summary>
        public ClinicalQualityMeasureMips(string measureDocument, CalculateResultsFunc calculate)
        {
            Calculate = calculate;

            XmlDocument measure = new XmlDocument();
            // With XmlResolver set to null, loading does not resolve external entities or DTDs.
            measure.XmlResolver = null;
            measure.LoadXml(measureDocument);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(measure.NameTable);
            // Every XPath below uses the h prefix, so this mapping must exist before any query;
            // elements outside this namespace never match.
            nsmgr.AddNamespace("h", "urn:hl7-org:v3");

            XmlElement rootElement = measure.DocumentElement;

            // Each lookup assumes the element and attribute exist; a missing one yields null and
            // the constructor throws NullReferenceException.
            _title = rootElement.SelectSingleNode("h:title", nsmgr).Attributes["value"].Value;
            _description = rootElement.SelectSingleNode("h:text", nsmgr).Attributes["value"].Value;
            _versionSpecificId = rootElement.SelectSingleNode("h:id", nsmgr).Attributes["root"].InnerText;
            _versionNeutralId = rootElement.SelectSingleNode("h:setId", nsmgr).Attributes["root"].InnerText;
            _version = rootElement.SelectSingleNode("h:versionNumber", nsmgr).Attributes["value"].InnerText;

            // Only measureAttribute entries with a code/originalText child are scanned. The loop
            // stops once both ids are set, and until then a later matching entry overwrites an
            // earlier one.
            XmlNodeList subjects = rootElement.SelectNodes("h:subjectOf/h:measureAttribute[h:code/h:originalText]", nsmgr);
            for (int i = 0; i < subjects.Count; i++)
            {
                string originalText = subjects[i].SelectSingleNode("h:code/h:originalText", nsmgr).Attributes["value"].Value;
                XmlNode value = subjects[i].SelectSingleNode("h:value", nsmgr);

                if (originalText == "eMeasure Identifier" || originalText == "eMeasure Identifier (Measure Authoring Tool)")
                {
                    _measureId = value.Attributes["value"].Value;
                }
                else if (originalText == "NQF ID Number" || originalText == "NQF Number")
                {
                    _nqfNumber = value.Attributes["value"].Value;
                }
                if (_measureId != null && _nqfNumber != null)
                {
                    break;
                }
            }
            // Each populationCriteriaSection whose code is 57026-7 becomes one population set, in
            // document order.
            _populationIds = new List<PopulationIdSet>();
            XmlNodeList nodes = rootElement.SelectNodes("h:component/h:populationCriteriaSection[h:code/@code=\"57026-7\"]", nsmgr);
            if (nodes != null && nodes.Count > 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode n = nodes[i];
                    // Within a section only the first criterion of each kind is used, picked out
                    // by its IPOP, DENOM, DENEX, NUMER or DENEXCEP code.
                    XmlNodeList ips = n.SelectNodes("h:component/h:initialPopulationCriteria[h:code/@code=\"IPOP\"]", nsmgr);
                    XmlNodeList dens = n.SelectNodes("h:component/h:denominatorCriteria[h:code/@code=\"DENOM\"]", nsmgr);
                    XmlNodeList dexs = n.SelectNodes("h:component/h:denominatorExclusionCriteria[h:code/@code=\"DENEX\"]", nsmgr);
                    XmlNodeList nums = n.SelectNodes("h:component/h:numeratorCriteria[h:code/@code=\"NUMER\"]", nsmgr);
                    XmlNodeList dexcs = n.SelectNodes("h:component/h:denominatorExceptionCriteria[h:code/@code=\"DENEXCEP\"]", nsmgr);

                    PopulationIdSet set = new PopulationIdSet();
                    // A new set starts as a copy of the previous one, so criteria missing from
                    // this section keep the earlier ids; e.g. section 1 gives IPOP a, DENOM b,
                    // NUMER c and section 2 gives only NUMER d, so set 2 is a, b, d.
                    if (_populationIds.Count > 0)
                    {
                        set = _populationIds[_populationIds.Count - 1].Copy();
                    }
                    _populationIds.Add(set);

                    // _populationIds[i] is the set just added, because the list was recreated
                    // above and exactly one set is added per section.
                    if (ips != null && ips.Count > 0) _populationIds[i].InitialPatientPopulation = ips[0].SelectSingleNode("h:id", nsmgr).Attributes["root"].Value;
                    if (dens != null && dens.Count > 0) _populationIds[i].Denominator = dens[0].SelectSingleNode("h:id", nsmgr).Attributes["root"].Value;
                    if (dexs != null && dexs.Count > 0) _populationIds[i].Exclusions = dexs[0].SelectSingleNode("h:id", nsmgr).Attributes["root"].Value;
                    if (nums != null && nums.Count > 0) _populationIds[i].Numerator = nums[0].SelectSingleNode("h:id", nsmgr).Attributes["root"].Value;
                    if (dexcs != null && dexcs.Count > 0) _populationIds[i].Exceptions = dexcs[0].SelectSingleNode("h:id", nsmgr).Attributes["root"].Value;

                    // Gathers every stratifier in the section; the next loop then keeps only those
                    // with an SDE measure attribute.
                    XmlNodeList stratFull = n.SelectNodes("h:component/h:stratifierCriteria[h:code/@code=\"STRAT\"]", nsmgr);
                    List<XmlNode> strats = null;
                    if (stratFull != null && stratFull.Count > 0)
                    {
                        foreach (XmlNode s in stratFull) ValneVo.Add(ref strats, s);
                    }
                    if (ValneVo.NotNullOrEmpty(strats))
                    {
                        // Walks backwards so that removing an entry by index does not shift the
                        // positions still to be visited.
                        for (int i1 = strats.Count - 1; i1 >= 0; i1--)
                        {
                            var stratn = strats[i1];
                            XmlNodeList dem = stratn.SelectNodes("h:component/h:measureAttribute[h:code/@code=\"SDE\"]", nsmgr);
                            if (dem != null && dem.Count > 0)
                            {
                                //this is a demographic
                            }
                            else
                            {
                                ValneVo.RemoveAt(strats, i1);
                            }
                        }
                    }
                    if (ValneVo.NotNullOrEmpty(strats))
                    {
                        for (int j = 0; j < strats.Count; j++)
                        {
                            // Each kept stratifier adds the root of its h:id to this population's
                            // Stratrums, in document order.
                            string id = strats[j].SelectSingleNode("h:id", nsmgr).Attributes["root"].Value;
                            ValneVo.Add(ref _populationIds[i].Stratrums, id);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// This allows us to treat Stage2 and Stage3 the same (those are extensions of HQMF (HL7 Quality Measures Format))
    /// </summary>
    public class ClinicalQualityMeasureStage2 : ClinicalQualityMeasure
    {
        /// <summary>
        /// Read from the id, setId and versionNumber elements; objects built through the protected
        /// constructor keep them null until a subclass sets them.
        /// </summary>
        protected string _versionSpecificId;
        protected string _versionNeutralId;
        protected string _version;
        /// <summary>
        /// Initialized empty, so PopulationIds is not null even when a document has no population
        /// criteria section.
        /// </summary>
        protected List<PopulationIdSet> _populationIds = new List<PopulationIdSet>();

        /// <summary>
        /// Lets a subclass such as the MIPS measure run its own parsing without this class's
        /// document parser.
        /// </summary>
        protected ClinicalQualityMeasureStage2()
        {
        }

        /// <summary>
        /// Parses a stage 2 HQMF document. The title, description and eMeasure identifier come from
        /// element text, and the NQF number from the extension attribute of its value. Population
        /// sets and up to two stratum ids are then read from sections found by their codes.
        /// </summary>
        public ClinicalQualityMeasureStage2(string measureDocument, CalculateResultsFunc calculate)
        {
            Calculate = calculate;

            XmlDocument measure = new XmlDocument();
            measure.XmlResolver = null;
            measure.LoadXml(measureDocument);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(measure.NameTable);
            nsmgr.AddNamespace("h", "urn:hl7-org:v3");

            XmlElement rootElement = measure.DocumentElement;

            _title = rootElement.SelectSingleNode("h:title", nsmgr).InnerText;
            _description = rootElement.SelectSingleNode("h:text", nsmgr).InnerText;
            _versionSpecificId = rootElement.SelectSingleNode("h:id", nsmgr).Attributes["root"].InnerText;
            _versionNeutralId = rootElement.SelectSingleNode("h:setId", nsmgr).Attributes["root"].InnerText;
            _version = rootElement.SelectSingleNode("h:versionNumber", nsmgr).Attributes["value"].InnerText;

            XmlNodeList subjects = rootElement.SelectNodes("h:subjectOf/h:measureAttribute[h:code/h:originalText]", nsmgr);
            for (int i = 0; i < subjects.Count; i++)
            {
                string originalText = subjects[i].SelectSingleNode("h:code/h:originalText", nsmgr).InnerText;
                XmlNode value = subjects[i].SelectSingleNode("h:value", nsmgr);

                if (originalText == "eMeasure Identifier")
                {
                    _measureId = value.InnerText;
                }
                else if (originalText == "NQF ID Number")
                {
                    _nqfNumber = value.Attributes["extension"].Value;
                }
                if (_measureId != null && _nqfNumber != null)
                {
                    break;
                }
            }
            // Population criteria here are observations in one section, paired by position: the
            // i-th IPP, DENOM, NUMER and so on together make population i.
            XmlNode populationCriteriaSection = rootElement.SelectSingleNode("h:component/h:section[h:code/@code=\"57026-7\"]", nsmgr);
            if (populationCriteriaSection != null)
            {
                _populationIds = new List<PopulationIdSet>();
                XmlNodeList ipps = populationCriteriaSection.SelectNodes("h:entry/h:observation[h:value/@code=\"IPP\"]", nsmgr);
                // DENOM observations are split by actionNegationInd: missing or false makes a
                // denominator, and true makes a denominator exclusion.
                XmlNodeList dens = populationCriteriaSection.SelectNodes("h:entry/h:observation[(not(@actionNegationInd) or @actionNegationInd=\"false\") and h:value/@code=\"DENOM\"]", nsmgr);
                XmlNodeList dexs = populationCriteriaSection.SelectNodes("h:entry/h:observation[@actionNegationInd=\"true\" and h:value/@code=\"DENOM\"]", nsmgr);
                XmlNodeList nums = populationCriteriaSection.SelectNodes("h:entry/h:observation[h:value/@code=\"NUMER\"]", nsmgr);
                XmlNodeList exps = populationCriteriaSection.SelectNodes("h:entry/h:observation[h:value/@code=\"DENEXCEP\"]", nsmgr);
                // The number of populations is the larger of the IPP and NUMER counts; with 2
                // IPPs, 1 DENOM and 2 NUMERs, set 2 takes IPP 2 and NUMER 2 and keeps DENOM 1
                // copied from set 1.
                for (int i = 0, count = Math.Max(ipps.Count, nums.Count); i < count; i++)
                {
                    PopulationIdSet set = new PopulationIdSet();
                    if (_populationIds.Count > 0)
                    {
                        set = _populationIds[_populationIds.Count - 1].Copy();
                    }
                    _populationIds.Add(set);
                    if (ipps.Count > i)
                    {
                        _populationIds[i].InitialPatientPopulation = ipps[i].SelectSingleNode("h:id", nsmgr).Attributes["root"].Value;
                    }
                    if (dens.Count > i)
                    {
                        _populationIds[i].Denominator = dens[i].SelectSingleNode("h:id", nsmgr).Attributes["root"].Value;
                    }
                    if (dexs.Count > i)
                    {
                        _populationIds[i].Exclusions = dexs[i].SelectSingleNode("h:id", nsmgr).Attributes["root"].Value;
                    }
                    if (nums.Count > i)
                    {
                        _populationIds[i].Numerator = nums[i].SelectSingleNode("h:id", nsmgr).Attributes["root"].Value;
                    }
                    if (exps.Count > i)
                    {
                        _populationIds[i].Exceptions = exps[i].SelectSingleNode("h:id", nsmgr).Attributes["root"].Value;
                    }
                }
            }

            // Only the first two observation ids in the section with code 69669-0 are kept, as
            // stratum 1 and stratum 2; any further ones are ignored.
            XmlNode stratificationSection = rootElement.SelectSingleNode("h:component/h:section[h:code/@code=\"69669-0\"]", nsmgr);
            if (stratificationSection != null)
            {
                XmlNodeList strats = stratificationSection.SelectNodes("h:entry/h:observation/h:id", nsmgr);
                if (strats.Count > 0)
                {
                    _stratum1Id = strats[0].Attributes["root"].Value;
                }
                if (strats.Count > 1)
                {
                    _stratum2Id = strats[1].Attributes["root"].Value;
                }
            }
        }

        public String VersionSpecificId
        {
            get { return _versionSpecificId; }
        }

        public String VersionNeutralId
        {
            get { return _versionNeutralId; }
        }

        public String Version
        {
            get { return _version; }
        }

        /// <summary>
        /// Returns the measure's own list, so changes a caller makes to it change the measure.
        /// </summary>
        public List<PopulationIdSet> PopulationIds
        {
            get { return _populationIds; }
        }
    }
}
