/*
 * Adds a nested enum of three search types to DataBean, numbered 0 to 2.
 */
namespace normeto.libs
{
    public partial class DataBean
    {
        public enum invSearchTypes
        {
            Quote = 0,
            Void = 1,
            Edit = 2
        }
    }
}
