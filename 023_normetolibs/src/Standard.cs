namespace normeto.libs
{
	/// <summary>
	/// The incentive program a Stage 1/Stage 2 calculation is made for.
	/// </summary>
	public enum Standard
	{
		Stage1,
		Stage2,
		MIPS,
		HealthITreg
	}
}
