/*
 * Holds one complaint medical record: the complaint text plus eight lists of SelectableItem
 * entries that describe it, all set at once by the constructor.
 */
using System.Collections.Generic;//to enable access to the List collection
using System.Linq;//to enable Linq queries

using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// Complaint medrec
    /// </summary>
    public class MedRecComplaint
    {
        public string complaint;

        /// <summary>
        /// None of these lists is created in this class, so code that reads them must allow for
        /// null.
        /// </summary>
        public List<SelectableItem> locations;
        public List<SelectableItem> qualities;
        public List<SelectableItem> severities;
        public List<SelectableItem> durations;
        public List<SelectableItem> timings;
        public List<SelectableItem> contexts;
        public List<SelectableItem> factors;
        public List<SelectableItem> signs;

        /// <summary>
        /// Each list argument is stored by reference, so later changes made through the caller's
        /// list also show up here, and a null argument leaves that field null.
        /// </summary>
        public MedRecComplaint(string complaint, List<SelectableItem> locations, List<SelectableItem> qualities, List<SelectableItem> severities, List<SelectableItem> durations, List<SelectableItem> timings, List<SelectableItem> contexts, List<SelectableItem> factors, List<SelectableItem> signs)
        {
            this.complaint = complaint;
            this.locations = locations;
            this.qualities = qualities;
            this.severities = severities;
            this.durations = durations;
            this.timings = timings;
            this.contexts = contexts;
            this.factors = factors;
            this.signs = signs;
        }
    }
}
