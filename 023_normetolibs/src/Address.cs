using System;
using normeto.libs;

namespace normeto.libs
{
	/// <summary>
	/// class used to store information about a address/location
	/// </summary>
	public class Address : ICloneable, ICopyFrom<Address>, IEquatable<Address>
	{
		/// <summary>
		/// Fields start as empty strings, not null, so getters return "" until a caller assigns
		/// something else. The setters accept null as given.
		/// </summary>
		private string _address1 = string.Empty;
		private string _address2 = string.Empty;
		private string _city = string.Empty;
		private string _country = string.Empty;
		private string _state = string.Empty;
		private string _zipCode = string.Empty;
		
		//Default constructor - Primarialy used for de-serialization
		public Address()
		{
		}
		
		// ========== Address Info
		
		/// <summary>
		/// Address1
		/// </summary>
		public string Address1
		{
			get { return _address1; }
			set{ _address1 = value; }
		}
		
		/// <summary>
		/// Address2
		/// </summary>
		public string Address2
		{
			get { return _address2; }
			set{ _address2 = value; }
		}
		
		/// <summary>
		/// City
		/// </summary>
		public string City
		{
			get { return _city; }
			set{ _city = value; }
		}
		
		/// <summary>
		/// Country
		/// </summary>
		public string Country
		{
			get { return _country; }
			set{ _country = value; }
		}
		
		/// <summary>
		/// State
		/// </summary>
		public string State
		{
			get { return _state; }
			set{ _state = value; }
		}
		
		/// <summary>
		/// ZipCode
		/// </summary>
		public string ZipCode
		{
			get { return _zipCode; }
			set{ _zipCode = value; }
		}
		
		// ========== ICopyFrom and Clone
		
		/// <summary>
		/// copys data into this object from the input object
		/// </summary>
		/// <param name="obj">the object to copy from</param>
		public void CopyFrom(Address obj)
		{
			// A null source leaves every field unchanged.
			if (obj == null)
				return;
			Address1 = obj.Address1;
			Address2 = obj.Address2;
			City = obj.City;
			Country = obj.Country;
			State = obj.State;
			ZipCode = obj.ZipCode;
		}
		
		/// <summary>
		/// returns cloned copy of the current object
		/// </summary>
		public Address Clone()
		{
			// The fields are immutable strings, so copying the references yields a fully
			// independent clone.
			Address c = new Address();
			c.CopyFrom(this);
			return c;
		}
		object ICloneable.Clone()
		{
			return Clone();
		}

		// ========== IEquatable
		
		/// <summary>
		/// Test if this instance is equal to obj.
		/// </summary>
		/// <param name="obj">
		/// A <see cref="System.Object"/>
		/// </param>
		/// <returns>
		/// A <see cref="System.Boolean"/>
		/// </returns>
		public override bool Equals(object obj)
		{
			// Null or any non-Address object compares unequal.
			Address other = obj as Address;
			if(other != null)
			{
				return Equals(other);
			}
			return false;
		}
		
		/// <summary>
		/// Test if this instance is equal to obj.
		/// </summary>
		/// <param name="other">
		/// The object being compared to.
		/// </param>
		public bool Equals(Address other)
		{
			if (other is null)
				return false;
			if (other == this)
				return true;
			
			// These calls resolve to the static object.Equals, so two nulls match and strings
			// compare by ordinal, case-sensitive content.
			if (!(
				Equals(other.Address1, Address1) &&
				Equals(other.Address2, Address2) &&
				Equals(other.City, City) &&
				Equals(other.Country, Country) &&
				Equals(other.State, State) &&
				Equals(other.ZipCode, ZipCode) &&
				true))
				return false;
			
			return true;

		}
		
		/// <summary>
		/// returns a unique hash code based on data in this object
		/// </summary>
		public override int GetHashCode()
		{
			// Hashes exactly the six fields that Equals compares, so equal addresses give equal
			// hashes.
			var hash = new HashCode();
			hash.Add(Address1);
			hash.Add(Address2);
			hash.Add(City);
			hash.Add(Country);
			hash.Add(State);
			hash.Add(ZipCode);
			return hash.ToHashCode();
		}
	}
}
