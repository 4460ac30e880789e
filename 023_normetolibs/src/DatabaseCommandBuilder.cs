/*
 * Empty common base that groups connector-specific command builders under DatabaseUtilBase.
 */
namespace normeto.libs
{
    public abstract class DatabaseCommandBuilder : DatabaseUtilBase
    {
    }
}
