/*
 * Message participants (an employee by id or a machine by computer name) are modelled here,
 * together with how each one is addressed (to, carbon copy, blind carbon copy). The all-fields
 * constructor works out the entity type from whichever identifier is present. Equality and hashing
 * cover the same four fields, so entities can be used as keys and deduplicated. Static helpers
 * change the sending type across a list, pull out employee ids or computer names, and build a
 * comma-separated display string, using the employee list for readable names. Cached comparers let
 * callers sort by any single field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.uts;
using normeto.opti.utilities;

namespace normeto.libs.Messaging
{
	[Serializable]
	public class RALNEDORMessageEntity
	{
		#region *o* enums

		/// <summary>
		/// Tags what a list of entities stands for: sender, recipients or deleted entries.
		/// </summary>
		public enum EntityListPurpose
		{
			From,
			Receiving,
			Deleted
		}

		/// <summary>
		/// Underlying values follow declaration order, so CompareEntityType sorts None, then
		/// Employee, then Machine.
		/// </summary>
		public enum EntityType
		{
			None,
			Employee,
			Machine
		}

		public enum SendingType
		{
			None,
			To,
			CarbonCopy,
			BlindCarbonCopy
		}

		#endregion enums

		#region *o* common properties

		/// <summary>
		/// Set by the all-fields constructor from the identifiers, but it is a public field and can
		/// be changed independently of them afterwards.
		/// </summary>
		public EntityType entityType;
		public int? empid;
		public string computerName;
		public SendingType sendingType;

		#endregion common properties

		#region *o* public RALNEDORMessageEntity()

		public RALNEDORMessageEntity() : base ()
		{
		}

		/// <summary>
		/// Sets only the type; empid, computerName and sendingType keep their defaults (null, null,
		/// None).
		/// </summary>
		public RALNEDORMessageEntity(EntityType entityType) : this()
		{
			this.entityType = entityType;
		}

		public RALNEDORMessageEntity(int? empid) : this(empid, null, SendingType.None)
		{
		}

		public RALNEDORMessageEntity(string computerName) : this(null, computerName, SendingType.None)
		{
		}

		public RALNEDORMessageEntity(SendingType sendingType) : this(null, null, sendingType)
		{
		}

		public RALNEDORMessageEntity(int? empid, SendingType sendingType) : this(empid, null, sendingType)
		{
		}

		public RALNEDORMessageEntity(string computerName, SendingType sendingType) : this(null, computerName, sendingType)
		{
		}

		/// <summary>
		/// The entity type comes from the identifiers, and empid takes precedence: (7, "host", To)
		/// becomes Employee, (null, "host", To) becomes Machine, and (null, "", To) becomes None
		/// because an empty name counts as missing.
		/// </summary>
		public RALNEDORMessageEntity(int? empid, string computerName, SendingType sendingType) : this()
		{
			this.empid = empid;
			this.computerName = computerName;
			this.sendingType = sendingType;

			if(empid.HasValue)
				entityType = EntityType.Employee;
			else if(!string.IsNullOrEmpty(computerName))
				entityType = EntityType.Machine;
			else
				entityType = EntityType.None;
		}

		#endregion public RALNEDORMessageEntity()

		#region *o* GetHashCode()

		/// <summary>
		/// Mixes the same four fields that Equals compares, so equal entities hash alike. For
		/// Employee (underlying value 1) the second step gives 17*23+1 = 392; a null empid and a
		/// null name each add 0 at their step.
		/// </summary>
		public override int GetHashCode()
		{
			// [...] if two objects are equal, they must have the same hash
			// code.
			unchecked
			{
				int hash = 17;
				hash = hash * 23 + entityType.GetHashCode();
				hash = hash * 23 + empid.GetHashCode();
				hash = hash * 23 + (computerName == null ? 0 : computerName.GetHashCode());
				hash = hash * 23 + sendingType.GetHashCode();
				return hash;
			}
		}

		#endregion GetHashCode()

		#region *o* equatable

		/// <summary>
		/// Rejects null and other types, then hands off to the typed overload.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj == null)
				return false;
			else if(!(obj is RALNEDORMessageEntity))
				return false;
			else
				return Equals((RALNEDORMessageEntity) obj);
		}

		/// <summary>
		/// Fields are compared in declaration order, and the first difference ends the check;
		/// computerName uses ordinal string equality, where two nulls count as equal.
		/// </summary>
		public bool Equals(RALNEDORMessageEntity other)
		{
			if(other == null)
				return false;
			else if(!entityType.Equals(other.entityType))
				return false;
			else if(!empid.Equals(other.empid))
				return false;
			else if(!string.Equals(computerName, other.computerName))
				return false;
			else if(!sendingType.Equals(other.sendingType))
				return false;
			else
				return true;
		}

		#endregion equatable

		#region *o* other functions

		/// <summary>
		/// A null sendingType leaves every entry as it is; otherwise each entry in the list is
		/// changed in place.
		/// </summary>
		public static void setListOf(List<RALNEDORMessageEntity> ralnedorMsgEntList, SendingType? sendingType, bool read)
		{
			if(!ValneVo.NotNullOrEmpty(ralnedorMsgEntList)) return;

			foreach(RALNEDORMessageEntity ralnedorMsgEnt in ralnedorMsgEntList)
			{
				if(sendingType.HasValue)
					ralnedorMsgEnt.sendingType = sendingType.Value;
			}
		}

		/// <summary>
		/// Keeps ids only from entries that are typed Employee and actually hold an id. When the
		/// input is rejected or no id survives the filter, it returns null rather than an empty
		/// list, so callers must check for null.
		/// </summary>
		public static List<int> getListOfEmpids(List<RALNEDORMessageEntity> ralnedorMsgEntityList)
		{
			if(!ValneVo.NotNullOrEmpty(ralnedorMsgEntityList)) return null;

			List<int> aList = new List<int>();
			foreach(RALNEDORMessageEntity ralnedorMsgEntity in ralnedorMsgEntityList)
			{
				if(!ralnedorMsgEntity.entityType.Equals(EntityType.Employee))
					continue;
				else if(!ralnedorMsgEntity.empid.HasValue)
					continue;

				aList.Add(ralnedorMsgEntity.empid.Value);
			}

			if(!ValneVo.NotNullOrEmpty(aList)) return null;

			return aList;
		}

		/// <summary>
		/// Filters on the Machine type only and does not check the name itself. As with the id
		/// helper, it returns null instead of an empty list.
		/// </summary>
		public static List<string> getListOfComputerNames(List<RALNEDORMessageEntity> ralnedorMsgEntityList)
		{
			if(!ValneVo.NotNullOrEmpty(ralnedorMsgEntityList)) return null;

			List<string> aList = new List<string>();
			foreach(RALNEDORMessageEntity ralnedorMsgEntity in ralnedorMsgEntityList)
			{
				if(!ralnedorMsgEntity.entityType.Equals(EntityType.Machine))
					continue;

				aList.Add(ralnedorMsgEntity.computerName);
			}

			if(!ValneVo.NotNullOrEmpty(aList)) return null;

			return aList;
		}

		public static string printListOf(List<RALNEDORMessageEntity> ralnedorMsgEmpList)
		{
			return printListOf(ralnedorMsgEmpList, null);
		}

		/// <summary>
		/// Builds a display string such as "name, name, host". Employees appear under the
		/// employee's getProName text when found, or under their bare id otherwise. Entries with no
		/// usable identifier, and type None, are skipped without adding a separator.
		/// </summary>
		public static string printListOf(List<RALNEDORMessageEntity> ralnedorMsgEntityList, EntityType? entityType)
		{
			List<Employee> emps = NORMETOAdmin.Admin.AppDataCont.getEmployeesAll(false, false);
			if(!ValneVo.NotNullOrEmpty(ralnedorMsgEntityList))
				return string.Empty;

			StringBuilder sb = new StringBuilder();

			// The employee list is sorted by empid before the lookup below, which searches it with
			// the same comparer.
			ValneVo.Sort(ref emps, Employee.CompareEmpid());
			bool flag = false;

			foreach(RALNEDORMessageEntity ralnedorMsgEntity in ralnedorMsgEntityList)
			{
				if(entityType.HasValue)
					if(!ralnedorMsgEntity.entityType.Equals(entityType.Value))
						continue;

				switch(ralnedorMsgEntity.entityType)
				{
					case EntityType.Employee:
						if(!ralnedorMsgEntity.empid.HasValue)
							break;

						// The probe Employee carries only the id, so the match is made on empid
						// alone.
						Employee findEmp = ValneVo.SearchList_GetFirstMatching(new Employee(ralnedorMsgEntity.empid.Value, null, true), emps, Employee.CompareEmpid(), false);

						// flag records that something has already been written, so a separator
						// goes only between items and never at the start.
						if(flag)
							sb.Append(", ");

						if(findEmp != null)
							sb.Append(findEmp.getProName());
						else
							sb.Append(ralnedorMsgEntity.empid.Value);

						flag = true;
						break;

					case EntityType.Machine:
						if(string.IsNullOrEmpty(ralnedorMsgEntity.computerName))
							break;

						if(flag)
							sb.Append(", ");

						sb.Append(ralnedorMsgEntity.computerName);

						flag = true;
						break;

					case EntityType.None:
						break;
				}
			}

			return sb.ToString();
		}

		#endregion other functions

		#region *o* comparer functions

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<RALNEDORMessageEntity> EntityTypeComparer;

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<RALNEDORMessageEntity> EmpidComparer;

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<RALNEDORMessageEntity> ComputerNameComparer;

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<RALNEDORMessageEntity> SendingTypeComparer;

		/// <summary>
		/// Each comparer accessor creates its instance on first use and then returns the same
		/// static instance.
		/// </summary>
		public static IComparer<RALNEDORMessageEntity> CompareEntityType()
		{
			if(EntityTypeComparer == null)
				EntityTypeComparer = new ComparerClasses.CompareEntityType();

			return EntityTypeComparer;
		}

		public static IComparer<RALNEDORMessageEntity> CompareEmpid()
		{
			if(EmpidComparer == null)
				EmpidComparer = new ComparerClasses.CompareEmpid();

			return EmpidComparer;
		}

		public static IComparer<RALNEDORMessageEntity> CompareComputerName()
		{
			if(ComputerNameComparer == null)
				ComputerNameComparer = new ComparerClasses.CompareComputerName();

			return ComputerNameComparer;
		}

		public static IComparer<RALNEDORMessageEntity> CompareSendingType()
		{
			if(SendingTypeComparer == null)
				SendingTypeComparer = new ComparerClasses.CompareSendingType();

			return SendingTypeComparer;
		}

		private class ComparerClasses
		{
			public class CompareEntityType : IComparer<RALNEDORMessageEntity>
			{
				public int Compare(RALNEDORMessageEntity ralnedorMsgEmpA, RALNEDORMessageEntity ralnedorMsgEmpB)
				{
					return CompareStatic(ralnedorMsgEmpA, ralnedorMsgEmpB);
				}

				public static int CompareStatic(RALNEDORMessageEntity ralnedorMsgEmpA, RALNEDORMessageEntity ralnedorMsgEmpB)
				{
					return ralnedorMsgEmpA.entityType.CompareTo(ralnedorMsgEmpB.entityType);
				}
			}

			public class CompareEmpid : IComparer<RALNEDORMessageEntity>
			{
				public int Compare(RALNEDORMessageEntity ralnedorMsgEmpA, RALNEDORMessageEntity ralnedorMsgEmpB)
				{
					return CompareStatic(ralnedorMsgEmpA, ralnedorMsgEmpB);
				}

				/// <summary>
				/// Entries with a null empid sort before those with a value; two nulls are equal.
				/// </summary>
				public static int CompareStatic(RALNEDORMessageEntity ralnedorMsgEmpA, RALNEDORMessageEntity ralnedorMsgEmpB)
				{
					if(!ralnedorMsgEmpA.empid.HasValue)
					{
						if(!ralnedorMsgEmpB.empid.HasValue)
							return 0;

						return -1;
					}
					else
					{
						if(!ralnedorMsgEmpB.empid.HasValue)
							return 1;

						return ralnedorMsgEmpA.empid.Value.CompareTo(ralnedorMsgEmpB.empid.Value);
					}
				}
			}

			public class CompareComputerName : IComparer<RALNEDORMessageEntity>
			{
				public int Compare(RALNEDORMessageEntity ralnedorMsgEmpA, RALNEDORMessageEntity ralnedorMsgEmpB)
				{
					return CompareStatic(ralnedorMsgEmpA, ralnedorMsgEmpB);
				}

				/// <summary>
				/// Null names sort first. Non-null names use string.CompareTo, which is
				/// culture-sensitive rather than ordinal.
				/// </summary>
				public static int CompareStatic(RALNEDORMessageEntity ralnedorMsgEmpA, RALNEDORMessageEntity ralnedorMsgEmpB)
				{
					if(ralnedorMsgEmpA.computerName == null)
					{
						if(ralnedorMsgEmpB.computerName == null)
							return 0;

						return -1;
					}
					else
					{
						if(ralnedorMsgEmpB.computerName == null)
							return 1;

						return ralnedorMsgEmpA.computerName.CompareTo(ralnedorMsgEmpB.computerName);
					}
				}
			}

			public class CompareSendingType : IComparer<RALNEDORMessageEntity>
			{
				public int Compare(RALNEDORMessageEntity ralnedorMsgEmpA, RALNEDORMessageEntity ralnedorMsgEmpB)
				{
					return CompareStatic(ralnedorMsgEmpA, ralnedorMsgEmpB);
				}

				/// <summary>
				/// Orders by declared enum value: None, To, CarbonCopy, BlindCarbonCopy.
				/// </summary>
				public static int CompareStatic(RALNEDORMessageEntity ralnedorMsgEmpA, RALNEDORMessageEntity ralnedorMsgEmpB)
				{
					return ralnedorMsgEmpA.sendingType.CompareTo(ralnedorMsgEmpB.sendingType);
				}
			}
		}

		#endregion comparer functions
	}
}
