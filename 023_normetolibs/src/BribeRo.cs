using System;
using System.Xml.Serialization;
namespace normeto.libs
{
	/// <summary>
	/// for helping creating/tracking xml
	/// </summary>
	public class BribeRo
	{
		public BribeRo()
		{
		}
		
		/// <summary>
		/// gets the name that will be used as the root node in an xml serialization/deserialization
		/// of the passed type, by checking for a custom attribute and defaulting to the type name.
		/// </summary>
		/// <param name="serializedObjectType">
		///  The type of object to find the root node name, generally
		///  the passed type will be the type of object being serialized or deserialized.
		///  The type does not have to exactly match, as usually the serialization and deserialization
		///  will happen with one type and then cast (usually implicitly) to a more general type
		///  having the same root node value.  If this is a more general type, in general this value
		///  should be obtained before serialization and then used in conjunction with
		///  GetRootNodeElementNameForType while deserializing to a more general/base type, because while
		///  the root node value will match for deserialization that way, in some cases when deserializing
		///  directly to a more general type the root node value possibly won't match because the
		///  additional data that wasn't serialized in the more general type will be considered not serialized
		///  and so would then override the specific value set in the specific type serialization
		///  (whereas we only want to set this general value if it wasn't specified explicitly in the specific
		///  type serialization).
		/// </param>
		/// <returns>
		///  the root node name for the passed type.
		///  the result will be blank if the passed object type is null or
		///  if the type name is blank, which shouldn't typically happen.
		/// </returns>
		public static string GetRootNodeElementNameForType(Type serializedObjectType)
		{
			// serializedObjectType must not be null, because Attribute.GetCustomAttribute throws
			// ArgumentNullException for a null element.
			XmlRootAttribute rootAtt = Attribute.GetCustomAttribute(serializedObjectType,
			                                                        typeof(XmlRootAttribute)) as XmlRootAttribute;
			// Example: a class Foo marked [XmlRoot("bar")] gives "bar". Foo with no attribute, or
			// with an XmlRoot that sets no ElementName, gives "Foo".
			if (rootAtt != null)
			{
				if (!String.IsNullOrEmpty(rootAtt.ElementName))
				{
					return rootAtt.ElementName;
				}
				else
				{
					return serializedObjectType.Name;
				}
			}
			else
			{
				// Type.Name carries no namespace, and a generic type keeps its arity suffix, such
				// as "List`1".
				return serializedObjectType.Name;
			}
		}
	}
}
