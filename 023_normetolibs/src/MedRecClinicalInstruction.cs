/*
 * Pairs a SelectableItem instruction type with free text; ToString returns only the text, so
 * string displays never show the type.
 */
using normeto.opti.utilities;

namespace normeto.libs
{
	public class MedRecClinicalInstruction
	{
		public SelectableItem type;
		public string instructions;

		public MedRecClinicalInstruction()
		{
		}
		public MedRecClinicalInstruction(SelectableItem type, string instructions)
		{
			this.type = type;
			this.instructions = instructions;
		}

		public override string ToString()
		{
			return instructions;
		}
	}
}
