/*
 * Names a list of Supplier objects; it adds no members to List.
 */
#nullable enable

using System.Collections.Generic;

namespace normeto.libs.Inventory
{
	public class SupplierCollection : List<Supplier>
	{
	} //supplier list
}
