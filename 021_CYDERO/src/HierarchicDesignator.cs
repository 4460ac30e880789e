/*
 * Plain string holder for a namespace ID, universal ID and its type.
 */
namespace CYDERO
{
    public class HierarchicDesignator
    {
        public string namespaceId;
        public string universalId;
        public string universalIdType;
    }
}
