/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace normeto.libs 
{
    public class VspAdmin
    {
        public VspAdmin()
        {
        }
    }
}
