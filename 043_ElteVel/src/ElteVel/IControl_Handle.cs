/*
 * Defines a one-method contract for implementers to destroy their handle.
 */
namespace ElteVel
{
	public interface IControl_Handle
	{
		void DestroyHandle();
	}
}
