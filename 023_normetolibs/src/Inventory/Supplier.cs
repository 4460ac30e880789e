/*
 * Models a supplier record with contact details, notes, external identifiers, an owned Address and
 * a list of item collections. CopyFrom, Clone, Equals and GetHashCode cover the scalar fields and
 * the address but not Collections. ApplyManufacturer and ToManufacturer convert between this shape
 * and Manufacturer, whose lower-case fields map one to one onto the properties here, with the
 * numeric type code turned into SupplierType on the way in. VisionWebId is serialized by
 * Newtonsoft.Json under the name Vwid.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace normeto.libs.Inventory
{
	public class Supplier : ICloneable, ICopyFrom<Supplier>, IEquatable<Supplier>
	{
		private string _accountNumber;
		/// <summary>
		/// Created with the supplier; CopyFrom and ApplyManufacturer write into this instance
		/// instead of replacing it.
		/// </summary>
		private Address _address = new Address();
		private string _contactEmail;
		private string _contactFax;
		private string _contactName;
		private string _contactPhone1;
		private string _contactPhone2;
		private string _fax;
		private bool _isDeleted;
		/// <summary>
		/// Starts empty and is exposed only through the get-only Collections property; it is never
		/// copied, compared or hashed, so edits to it leave equality unchanged.
		/// </summary>
		private List<ItemCollection> _itemCollections = new List<ItemCollection>();
		private InventoryItemType _itemType;
		private string _name;
		private string _notes;
		private string _notesExternal;
		private string _notesInternal;
		private string _optivisionId;
		private string _phone1;
		private string _phone2;
		private string _publish;
		private string _publishFax;
		private string _publishWatts;
		private string _solidarId;
		private int _supplierId;
		private SupplierType _supplierType;
		private string _url;
		private string _visionWebId;

		/// <summary>
		/// String fields start null; only the address and the collections list are created up
		/// front.
		/// </summary>
		public Supplier()
		{
		}

		public string AccountNumber
		{
			get => _accountNumber;
			set => _accountNumber = value;
		}

		public Address Address
		{
			get => _address;
			private set => _address = value;
		}

		public string ContactEmail
		{
			get => _contactEmail;
			set => _contactEmail = value;
		}

		public string ContactFax
		{
			get => _contactFax;
			set => _contactFax = value;
		}

		public string ContactName
		{
			get => _contactName;
			set => _contactName = value;
		}

		public string ContactPhone1
		{
			get => _contactPhone1;
			set => _contactPhone1 = value;
		}

		public string ContactPhone2
		{
			get => _contactPhone2;
			set => _contactPhone2 = value;
		}

		public List<ItemCollection> Collections
		{
			get => _itemCollections;
		}

		public string Fax
		{
			get => _fax;
			set => _fax = value;
		}

		public bool IsDeleted
		{
			get => _isDeleted;
			set => _isDeleted = value;
		}

		public InventoryItemType ItemType
		{
			get => _itemType;
			set => _itemType = value;
		}

		public string Name
		{
			get => _name;
			set => _name = value;
		}

		public string Notes
		{
			get => _notes;
			set => _notes = value;
		}

		public string NotesExternal
		{
			get => _notesExternal;
			set => _notesExternal = value;
		}

		public string NotesInternal
		{
			get => _notesInternal;
			set => _notesInternal = value;
		}

		public string OptivisionId
		{
			get => _optivisionId;
			set => _optivisionId = value;
		}

		public string Phone1
		{
			get => _phone1;
			set => _phone1 = value;
		}

		public string Phone2
		{
			get => _phone2;
			set => _phone2 = value;
		}

		public string Publish
		{
			get => _publish;
			set => _publish = value;
		}

		public string PublishFax
		{
			get => _publishFax;
			set => _publishFax = value;
		}

		public string PublishWatts
		{
			get => _publishWatts;
			set => _publishWatts = value;
		}

		public string SolidarId
		{
			get => _solidarId;
			set => _solidarId = value;
		}

		public int SupplierId
		{
			get => _supplierId;
			set => _supplierId = value;
		}

		public SupplierType SupplierType
		{
			get => _supplierType;
			set => _supplierType = value;
		}

		public string Url
		{
			get => _url;
			set => _url = value;
		}

		/// <summary>
		/// Newtonsoft.Json reads and writes this property under the JSON name Vwid rather than
		/// VisionWebId.
		/// </summary>
		[JsonProperty(PropertyName = "Vwid")]
		public string VisionWebId
		{
			get => _visionWebId;
			set => _visionWebId = value;
		}

		public override string ToString()
		{
			// Falls back to an empty string, so a supplier with no name never renders as null.
			return Name ?? "";
		}

		#region CopyFrom implementation

		/// <summary>
		/// A null source leaves this supplier unchanged. Address contents are copied into the
		/// existing Address, and Collections keeps its own list untouched, so a clone's Collections
		/// is always empty.
		/// </summary>
		public void CopyFrom(Supplier obj)
		{
			if (obj is null)
			{
				return;
			}

			AccountNumber = obj.AccountNumber;
			Address.CopyFrom(obj.Address);
			ContactEmail = obj.ContactEmail;
			ContactFax = obj.ContactFax;
			ContactName = obj.ContactName;
			ContactPhone1 = obj.ContactPhone1;
			ContactPhone2 = obj.ContactPhone2;
			Fax = obj.Fax;
			IsDeleted = obj.IsDeleted;
			ItemType = obj.ItemType;
			Name = obj.Name;
			Notes = obj.Notes;
			NotesExternal = obj.NotesExternal;
			NotesInternal = obj.NotesInternal;
			OptivisionId = obj.OptivisionId;
			Phone1 = obj.Phone1;
			Phone2 = obj.Phone2;
			Publish = obj.Publish;
			PublishFax = obj.PublishFax;
			PublishWatts = obj.PublishWatts;
			SolidarId = obj.SolidarId;
			SupplierId = obj.SupplierId;
			SupplierType = obj.SupplierType;
			Url = obj.Url;
			VisionWebId = obj.VisionWebId;
		}

		#endregion

		#region Clone implementation

		/// <summary>
		/// Copies through CopyFrom into a new instance, so the copy shares the string references
		/// but not the Address object with this supplier.
		/// </summary>
		public Supplier Clone()
		{
			var snapshot = new Supplier();
			snapshot.CopyFrom(this);
			return snapshot;
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		#endregion

		#region Equality implementation

		/// <summary>
		/// Any argument that is not a Supplier becomes null and compares unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return Equals(obj as Supplier);
		}

		/// <summary>
		/// <see cref="IEquatable{T}"/>
		/// </summary>
		public bool Equals(Supplier other)
		{
			// quick null check:
			if (other is null)
			{
				return false;
			}

			// fast check of references:
			if (ReferenceEquals(other, this))
			{
				return true;
			}

			// Compares every property that CopyFrom copies through static object.Equals, so two
			// null strings match and Address is compared with its own Equals; Collections is left
			// out.
			return
				Equals(other.AccountNumber, AccountNumber) &&
				Equals(other.Address, Address) &&
				Equals(other.ContactEmail, ContactEmail) &&
				Equals(other.ContactFax, ContactFax) &&
				Equals(other.ContactName, ContactName) &&
				Equals(other.ContactPhone1, ContactPhone1) &&
				Equals(other.ContactPhone2, ContactPhone2) &&
				Equals(other.Fax, Fax) &&
				Equals(other.IsDeleted, IsDeleted) &&
				Equals(other.ItemType, ItemType) &&
				Equals(other.Name, Name) &&
				Equals(other.Notes, Notes) &&
				Equals(other.NotesExternal, NotesExternal) &&
				Equals(other.NotesInternal, NotesInternal) &&
				Equals(other.OptivisionId, OptivisionId) &&
				Equals(other.Phone1, Phone1) &&
				Equals(other.Phone2, Phone2) &&
				Equals(other.Publish, Publish) &&
				Equals(other.PublishFax, PublishFax) &&
				Equals(other.PublishWatts, PublishWatts) &&
				Equals(other.SolidarId, SolidarId) &&
				Equals(other.SupplierId, SupplierId) &&
				Equals(other.SupplierType, SupplierType) &&
				Equals(other.Url, Url) &&
				Equals(other.VisionWebId, VisionWebId);
		}

		public override int GetHashCode()
		{
			// Hashes the same properties that Equals compares, so equal suppliers produce equal
			// hashes provided Address hashes consistently with its Equals.
			var hash = new HashCode();
			hash.Add(AccountNumber);
			hash.Add(Address);
			hash.Add(ContactEmail);
			hash.Add(ContactFax);
			hash.Add(ContactName);
			hash.Add(ContactPhone1);
			hash.Add(ContactPhone2);
			hash.Add(Fax);
			hash.Add(IsDeleted);
			hash.Add(ItemType);
			hash.Add(Name);
			hash.Add(Notes);
			hash.Add(NotesExternal);
			hash.Add(NotesInternal);
			hash.Add(OptivisionId);
			hash.Add(Phone1);
			hash.Add(Phone2);
			hash.Add(Publish);
			hash.Add(PublishFax);
			hash.Add(PublishWatts);
			hash.Add(SolidarId);
			hash.Add(SupplierId);
			hash.Add(SupplierType);
			hash.Add(Url);
			hash.Add(VisionWebId);
			return hash.ToHashCode();
		}

		#endregion

		/// <summary>
		/// A null manufacturer is ignored. Otherwise each mapped field is overwritten, and the
		/// address lines are set on the existing Address, so any Address fields not listed here
		/// keep their values. IsDeleted is forced to false and ItemType to Misc, regardless of
		/// their current values.
		/// </summary>
		public void ApplyManufacturer(Manufacturer manufacturer)
		{
			if (manufacturer is null)
			{
				return;
			}

			AccountNumber = manufacturer.acctnum;
			Address.Address1 = manufacturer.address1;
			Address.Address2 = manufacturer.address2;
			Address.City = manufacturer.city;
			Address.State = manufacturer.state;
			Address.ZipCode = manufacturer.zip;
			ContactEmail = manufacturer.email;
			ContactFax = manufacturer.contact_fax;
			ContactName = manufacturer.contact;
			ContactPhone1 = manufacturer.contact_num1;
			ContactPhone2 = manufacturer.contact_num2;
			Fax = manufacturer.fax;
			IsDeleted = false;
			ItemType = InventoryItemType.Misc;
			Name = manufacturer.name;
			Notes = manufacturer.notes;
			NotesExternal = manufacturer.notes_external;
			NotesInternal = manufacturer.notes_internal;
			OptivisionId = manufacturer.optiVisionID;
			Phone1 = manufacturer.phone1;
			Phone2 = manufacturer.phone2;
			Publish = manufacturer.publish;
			PublishFax = manufacturer.publish_fax;
			PublishWatts = manufacturer.publish_watts;
			SolidarId = manufacturer.solidarID;
			SupplierId = manufacturer.manid;
			Url = manufacturer.url;
			VisionWebId = manufacturer.vwid;

			// Type codes 1, 2 and 3 select Manufacturer, Lab and Vendor; any other code, such as 0
			// or 7, becomes Unassigned.
			switch (manufacturer.type)
			{
				case 1:
					SupplierType = SupplierType.Manufacturer;
					break;
				case 2:
					SupplierType = SupplierType.Lab;
					break;
				case 3:
					SupplierType = SupplierType.Vendor;
					break;
				default:
					SupplierType = SupplierType.Unassigned;
					break;
			}
		}

		/// <summary>
		/// Builds a new Manufacturer from the current values. The type field is the numeric value
		/// of SupplierType itself, not passed back through the 1/2/3 mapping used by
		/// ApplyManufacturer, and IsDeleted, ItemType and Collections are not carried over.
		/// </summary>
		public Manufacturer ToManufacturer()
		{
			var manufacturer = new Manufacturer {
				acctnum = AccountNumber,
				address1 = Address.Address1,
				address2 = Address.Address2,
				city = Address.City,
				state = Address.State,
				zip = Address.ZipCode,
				email = ContactEmail,
				contact_fax = ContactFax,
				contact = ContactName,
				contact_num1 = ContactPhone1,
				contact_num2 = ContactPhone2,
				fax = Fax,
				name = Name,
				notes = Notes,
				notes_external = NotesExternal,
				notes_internal = NotesInternal,
				optiVisionID = OptivisionId,
				phone1 = Phone1,
				phone2 = Phone2,
				publish = Publish,
				publish_fax = PublishFax,
				publish_watts = PublishWatts,
				solidarID = SolidarId,
				manid = SupplierId,
				type = (int)SupplierType,
				url = Url,
				vwid = VisionWebId,
			};
			return manufacturer;
		}
	}
}
