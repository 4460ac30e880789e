/*
 * Lists three file-type values, JPG, PDF and CHOOSE, with no explicit numbers assigned.
 */
namespace Callaren
{
	public enum SolbeNexFileType
	{
		JPG,
		PDF,
		CHOOSE
	}
}
