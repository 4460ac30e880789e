using normeto.libs;

namespace Insurance837
{
	/// <summary>
	/// 5010 claims for E-Claims Inc: the generic 5010 file with the sender and receiver of the
	/// company's billing settings.
	/// </summary>
	public class Ins837_5010_E_Claim : Ins837_5010
	{
		public Ins837_5010_E_Claim(IInsuranceDataSource[] data) : base(data)
		{
		}
	}
}
