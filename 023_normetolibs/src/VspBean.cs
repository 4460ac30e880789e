/*
 * Declares an internal class with no fields and an empty constructor.
 */
namespace normeto.libs 
{
    class VspBean
    {
        public VspBean()
        {
        }
    }
}
