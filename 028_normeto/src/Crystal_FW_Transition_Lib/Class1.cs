/*
 * Declares an empty public class, Class1, with no members.
 */
namespace Crystal_FW_Transition_Lib
{
    public class Class1
    {
    }
}
