/*
 * Holds a fixed, shared table of help entries, each pairing a display name with a number, a short
 * label and a type code. The first five entries carry type 0 and all later ones type 1. Entries
 * without their own label reuse the name through the shorter constructor, so every entry ends up
 * with a non-null label as long as its name is non-null.
 */
namespace normeto.libs
{
	public class EyeCorHelp
	{
		public string label, name;
		/// <summary>
		/// num is not the entry's array position: nums run 0 to 19, then jump to 38, so the entry
		/// with num 38 sits at index 20.
		/// </summary>
		public int num, type;

		public EyeCorHelp(string _name, int _num, string _label, int _type)
		{
			name = _name;
			label = _label;
			num = _num;
			type = _type;
		}

		/// <summary>
		/// Chains to the four-argument constructor with _name passed twice, so label equals name;
		/// "MDM: low" gets label "MDM: low".
		/// </summary>
		public EyeCorHelp(string _name, int _num, int _type) : this(_name, _num, _name, _type)
		{
		}
		/// <summary>
		/// A single static array shared by all callers; its elements and their public fields can be
		/// changed in place, and any change is seen everywhere. Finding an entry by num requires a
		/// search, because nums 20 to 37 are absent and positions and nums differ from index 20
		/// onward.
		/// </summary>
		public static EyeCorHelp[] eyecorhelps =
		{
			new EyeCorHelp("History of Present Illness", 0, "HPI", 0),
			new EyeCorHelp("Past History", 1, "HxP", 0),
			new EyeCorHelp("Family History", 2, "HxF", 0),
			new EyeCorHelp("Social History", 3, "HxS", 0),
			new EyeCorHelp("Review Of Systems", 4, "ROS", 0),
			new EyeCorHelp("Visual Acuity", 5, "ExamVA", 1),
			new EyeCorHelp("Eyelids and Adnexa", 6, "ExamLid", 1),
			new EyeCorHelp("Conjunctival Inspection", 7, "ExamConj", 1),
			new EyeCorHelp("Pupils / Iris", 8, "ExamPupil", 1),
			new EyeCorHelp("Cornea", 9, "ExamCor", 1),
			new EyeCorHelp("Anterior Chamber", 10, "ExamAnt", 1),
			new EyeCorHelp("Lens", 11, "ExamLens", 1),
			new EyeCorHelp("IOPs", 12, "ExamIOP", 1),
			new EyeCorHelp("Retina", 13, "ExamRet", 1),
			new EyeCorHelp("Optic Disc", 14, "ExamDisc", 1),
			new EyeCorHelp("Ocular Motility", 15, "ExamMotil", 1),
			new EyeCorHelp("Gross Visual Fields", 16, "ExamVF", 1),
			new EyeCorHelp("Mental Status: Orientation to Time, Place and Person", 17, "ExamTPP", 1),
			new EyeCorHelp("Mental Status: Mood and Affect", 18, "ExamMood", 1),
			new EyeCorHelp("Dilation Performed", 19, "Dil", 1),
			new EyeCorHelp("L2 Number: 1 self-limited problem", 38, 1),
			new EyeCorHelp("L3 Number: 2 or more self-limited problems", 39, 1),
			new EyeCorHelp("L3 Number: 1 stable chronic illness", 40, 1),
			new EyeCorHelp("L3 Number: 1 acute illness or injury", 41, 1),
			new EyeCorHelp("L4 Number: 1 or more chronic illness", 42, 1),
			new EyeCorHelp("L4 Number: 2 or more stable chronic illness", 43, 1),
			new EyeCorHelp("L4 Number: 1 undiagnosed new problem", 44, 1),
			new EyeCorHelp("L4 Number: 1 acute illness", 45, 1),
			new EyeCorHelp("L4 Number: 1 acute injury", 46, 1),
			new EyeCorHelp("L5 Number: 1 or more chronic illnesses", 47, 1),
			new EyeCorHelp("L5 Number: 1 acute or chronic illness or injury", 48, 1),
			new EyeCorHelp("L3 Amount: review notes", 49, 1),
			new EyeCorHelp("L3 Amount: review test", 50, 1),
			new EyeCorHelp("L3 Amount: order test", 51, 1),
			new EyeCorHelp("L4 Amount: review notes", 52, 1),
			new EyeCorHelp("L4 Amount: review test", 53, 1),
			new EyeCorHelp("L4 Amount: order test", 54, 1),
			new EyeCorHelp("L4 Amount: assessment", 55, 1),
			new EyeCorHelp("L5 Amount: review notes", 56, 1),
			new EyeCorHelp("L5 Amount: review test", 57, 1),
			new EyeCorHelp("L5 Amount: order test", 58, 1),
			new EyeCorHelp("L5 Amount: assessment", 59, 1),
			new EyeCorHelp("L1 MORB: na", 60, 1),
			new EyeCorHelp("L2 MORB: minimal risk", 61, 1),
			new EyeCorHelp("L3 MORB: low risk", 62, 1),
			new EyeCorHelp("L4 MORB: moderate risk", 63, 1),
			new EyeCorHelp("L5 MORB: high risk", 64, 1),
			new EyeCorHelp("MDM: na", 65, 1),
			new EyeCorHelp("MDM: straightforward", 66, 1),
			new EyeCorHelp("MDM: low", 67, 1),
			new EyeCorHelp("MDM: moderate", 68, 1),
			new EyeCorHelp("MDM: high", 69, 1)
		};
	}
}
