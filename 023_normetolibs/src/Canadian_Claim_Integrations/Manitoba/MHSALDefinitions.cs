/*
 * Static lists pair the label a user sees with the code stored for each Manitoba claim selection
 * option, wrapped in DefaultOption so a bound control shows the label and keeps the code. The
 * DefaultOption properties of MhsalBaseSegment look up their stored code in these lists and, when
 * nothing matches, fall back to entry 0, which is blank in every list. The ServicePrefix property
 * is the exception: an empty stored prefix yields the "7" entry.
 */
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.Canadian_Claim_Integrations.Manitoba
{
    //Default settings for all MHSAL specific selection options
    public static class SelectionDefaults
    {
        /// <summary>
        /// The blank entry and "Non-Optometric" both carry "00". The getter takes the first match,
        /// so a stored "00" shows as the blank entry, never as "Non-Optometric".
        /// </summary>
        public static List<DefaultOption> OptometricReasonCodes = new List<DefaultOption>
        {
            new DefaultOption("", "00"),
            new DefaultOption("Non-Optometric", "00"),
            new DefaultOption("Amblyopia", "15"),
            new DefaultOption("Corneal abrasion or trauma", "16"),
            new DefaultOption("Corneal erosions", "17"),
            new DefaultOption("Systemic disease with ophthalmic manifestations","18"),
            new DefaultOption("Eye infection/inflammation","19"),
            new DefaultOption("Eye muscle imbalance, children (under 19 years of age)","20"),
            new DefaultOption("Glaucoma","21"),
            new DefaultOption("Cataract","22"),
            new DefaultOption("Intra-ocular haemorrhages","23"),
            new DefaultOption("Post-operative eye complications/follow up", "24"),
            new DefaultOption("Significantly changing refractive errors, i.e. changes of + or - 0.5 diopter or greater since the last prescription","25"),
            new DefaultOption("Referral by practitioner (specify condition in remarks (Code 5))","26"),
            new DefaultOption("Children under 19 years of age diagnosed with myopia, hyperopia or astigmatism (one complete eye examination in each calendar year)","27"),
            new DefaultOption("Any other medical condition approved by the Minister (specify condition in remarks (Code 5))","28")
        };

        /// <summary>
        /// Single-digit codes 0 to 9. The blank entry is reached only by an explicit set, because
        /// an empty stored prefix reads back as "7".
        /// </summary>
        public static List<DefaultOption> ServicePrefixes = new List<DefaultOption>
        {
            new DefaultOption("", ""),
            new DefaultOption("Surgical Assistant", "0"),
            new DefaultOption("Post-Operative Fee", "1"),
            new DefaultOption("Surgery", "2"),
            new DefaultOption("Maternity", "3"),
            new DefaultOption("Anesthesia", "4"),
            new DefaultOption("Radiology", "5"),
            new DefaultOption("Second Anesthetist", "6"),
            new DefaultOption("Calls - Special Tests" ,"7"),
            new DefaultOption("Pathology" ,"8"),
            new DefaultOption("Undefined Item - New Procedure" ,"9")
        };

        /// <summary>
        /// The empty code pairs with the blank label, so an unset field and an unknown code both
        /// read back as blank.
        /// </summary>
        public static List<DefaultOption> ServiceLocations = new List<DefaultOption>
        {
            new DefaultOption("",""),
            new DefaultOption("Clinic","C"),
            new DefaultOption("Emergency Department","E"),
            new DefaultOption("Out-Patient Department","O")
        };

        /// <summary>
        /// "O" means Other here and Out-Patient in ServiceLocations. Each property searches only
        /// its own list, so the two do not clash.
        /// </summary>
        public static List<DefaultOption> ProvinceLocations = new List<DefaultOption>
        {
            new DefaultOption("",""),
            new DefaultOption("Brandon","B"),
            new DefaultOption("Northern","N"),
            new DefaultOption("Winnipeg","W"),
            new DefaultOption("Rural","R"),
            new DefaultOption("Other" ,"O"),
        };

        /// <summary>
        /// The labels are the codes themselves.
        /// </summary>
        public static List<DefaultOption> ThirdpartyLiabilities = new List<DefaultOption>
        {
            new DefaultOption("",""),
            new DefaultOption("T", "T"),
            new DefaultOption("W", "W")
        };

        /// <summary>
        /// Single-letter codes, searched by the SpecialCircumstance property.
        /// </summary>
        public static List<DefaultOption> SpecialCircumStances = new List<DefaultOption>
        {
            new DefaultOption("",""),
            new DefaultOption("Admission (complete physical exam for admission to hospital)", "A"),
            new DefaultOption("CTU (complete physical exam billed from CTU facilities)", "C"),
            new DefaultOption("Equal", "E"),
            new DefaultOption("General Anesthetic", "G"),
            new DefaultOption("78520 for supportive care." ,"H"),
            new DefaultOption("Less", "L"),
            new DefaultOption("Split Surgeries", "S"),
            new DefaultOption("Triage", "T")
        };
    }

    //This is a wrapper for easier removal of ugly constants, added bonus is overwriting tostring
    public class DefaultOption
    {
        /// <summary>
        /// Text shown in lists and combo boxes.
        /// </summary>
        public string DisplayMember;
        /// <summary>
        /// Code copied into the segment's serialized string field when this option is assigned.
        /// </summary>
        public string Value;

        /// <summary>
        /// Leaves both fields null.
        /// </summary>
        public DefaultOption() { }

        public DefaultOption(string displayMember, string value)
        {
            DisplayMember = displayMember;
            Value = value;
        }

        /// <summary>
        /// Controls that list these objects call ToString, so they show the label. A null
        /// DisplayMember formats as an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", DisplayMember);
        }
    }
}
