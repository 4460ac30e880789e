/*
 * Plain string holder for an entity identifier with namespace and universal IDs.
 */
namespace CYDERO
{
    public class EntityIdentifier2
    {
        public string entityIdentifier;
        public string namespaceId;
        public string universalId;
        public string universalIdType; 
    }
}
