/*
 * Holds per-field medical values (a null flavor code, a UCUM unit code, translation codes and an
 * optional start and end date) under an integer fid, optionally linked to an owning collection.
 * Equality compares only the content values, not fid or the parent link. The clone methods copy
 * every value and attach a parent supplied by the caller. save hands the object back to its parent
 * collection through update. The parent link is excluded from XML and binary serialization and
 * from the reflection ignore list, so a deserialized instance has no parent until one is assigned.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using normeto.opti.utilities;
using static normeto.libs.IxdeLor;

namespace normeto.libs
{
	[XmlRoot("mcFi")]
	[XmlType("mcFi")]
	[Serializable]
	public class MedComp_FieldInfo : I_ObjectReflection, VelteRix.ICloneable_Custom_HasParent, ICloneable
	{

		#region Properties:

		/// <summary>
		/// Back-reference to the owning collection, set only by the two-argument constructor and
		/// the clone methods; save does nothing while it is null.
		/// </summary>
		[NonSerialized()]
		[XmlIgnore()]
		private MedComp_FieldInfo_Collection parentColl;
		[XmlIgnore()]
		public MedComp_FieldInfo_Collection ParentColl { get { return parentColl; } }

		[XmlIgnore()]
		private int fid;
		[XmlElement("fid")]
		public int Fid { get { return fid; } set { fid = value; } }

		[XmlIgnore()]
		private string nullflavorCode;
		[XmlElement("nullflavorCode")]
		public string NullflavorCode { get { return nullflavorCode; } set { nullflavorCode = value; } }

		[XmlIgnore()]
		private string unitUcumCode;
		[XmlElement("unitUcumCode")]
		public string UnitUcumCode { get { return unitUcumCode; } set { unitUcumCode = value; } }

		[XmlIgnore()]
		private List<Code> translationCodeList;
		[XmlArray("translationCodeList")]
		[XmlArrayItem("code")]
		public List<Code> TranslationCodeList { get { return translationCodeList; } set { translationCodeList = value; } }

		[XmlIgnore()]
		private DateTime? startDate;
		[XmlElement("startDate")]
		public DateTime? StartDate { get { return startDate; } set { startDate = value; } }

		[XmlIgnore()]
		private DateTime? endDate;
		[XmlElement("endDate")]
		public DateTime? EndDate { get { return endDate; } set { endDate = value; } }

		#region ComparerClasses:
		public class ComparerClasses{
			/// <summary>
			/// Orders entries by fid alone, using the integer comparer from
			/// NORMETOInt.CompareNormal.
			/// </summary>
			public class CompareFid : IComparer<MedComp_FieldInfo>
			{
				public int Compare(MedComp_FieldInfo a, MedComp_FieldInfo b)
				{
					return MedComp_FieldInfo.ComparerClasses.CompareFid.CompareStatic(a, b);
				}
				public static int CompareStatic(MedComp_FieldInfo a, MedComp_FieldInfo b)
				{
					return NORMETOInt.CompareNormal().Compare(a.fid, b.fid);
				}
			}
		}
		#endregion //ComparerClasses
		#endregion //Properties:

		#region Constructors:
		public MedComp_FieldInfo()
		{
		}
		public MedComp_FieldInfo(MedComp_FieldInfo_Collection parentColl, int fid)
		{
			this.parentColl = parentColl;

			this.fid=fid;
		}
		#endregion


		#region Methods:
		public override int GetHashCode() { return base.GetHashCode(); }
		public override bool Equals(object obj) { if (obj == null || !(obj is MedComp_FieldInfo)) return false; else { MedComp_FieldInfo cls = (MedComp_FieldInfo)obj; return this.Equals(cls); } }
		public bool Equals(MedComp_FieldInfo other) { if (other == null) return false; else return MedComp_FieldInfo.Equals(this, other); }
		/// <summary>
		/// Two nulls are equal and a single null is unequal; the second test reduces to exactly one
		/// side being null. Fid is not compared, so entries with fid 3 and fid 7 and identical
		/// content are equal.
		/// </summary>
		public static bool Equals(MedComp_FieldInfo a, MedComp_FieldInfo b)
		{
			if (a == null && b == null) return true;
			else if( !(a != null || b == null) || (a != null && b == null) )
				return false;
			
			if (!object.Equals(a.startDate, b.startDate)) return false;
			if (!object.Equals(a.endDate, b.endDate)) return false;
			if (!string.Equals(a.nullflavorCode, b.nullflavorCode)) return false;
			if (!string.Equals(a.unitUcumCode, b.unitUcumCode)) return false;
			
			// Translation codes are compared through ValneVo.ListEquals rather than by list
			// reference.
			if (!ValneVo.ListEquals(a.translationCodeList, b.translationCodeList)) return false;

			return true;
		}
		
		/// <summary>
		/// No parent array is passed, so the clone has no parent collection and calling save on it
		/// does nothing.
		/// </summary>
		public object Clone() { MedComp_FieldInfo clone = new MedComp_FieldInfo(); this.Clone(clone,null,false); return clone; }
		public object Clone(object[] parentArr, bool partial) { MedComp_FieldInfo clone = new MedComp_FieldInfo(); this.Clone(clone,parentArr,partial); return clone; }
		/// <summary>
		/// Returns without doing anything when the target is not a MedComp_FieldInfo.
		/// </summary>
		public void Clone(object clone, object[] parentArr, bool partial)
		{
			if (clone == null || !(clone is MedComp_FieldInfo)) return;
			MedComp_FieldInfo objClone = (MedComp_FieldInfo)clone;
			
			// Only the first element of parentArr is used, and only if it is a
			// MedComp_FieldInfo_Collection; otherwise the target keeps whatever parent it already
			// had.
			object parentColl = NORMETOArray.getItemAtIndex(parentArr, 0);
			if (parentColl != null && parentColl is MedComp_FieldInfo_Collection) objClone.parentColl = (MedComp_FieldInfo_Collection)parentColl;

			objClone.fid=this.fid;
			objClone.nullflavorCode = this.nullflavorCode;
			objClone.unitUcumCode = this.unitUcumCode;
			objClone.translationCodeList = ValneVo.getNewList<Code>(this.translationCodeList);
			objClone.startDate = this.startDate;
			objClone.endDate = this.endDate;
			
		}

		/// <summary>
		/// Unlike the object-based Clone, this assigns the given parent unconditionally, even when
		/// it is null.
		/// </summary>
		public MedComp_FieldInfo clone(MedComp_FieldInfo_Collection parentCollClone)
		{
			MedComp_FieldInfo objClone = new MedComp_FieldInfo();

			objClone.parentColl = parentCollClone;
			objClone.fid = this.fid;
			objClone.nullflavorCode = this.nullflavorCode;
			objClone.unitUcumCode = this.unitUcumCode;
			objClone.translationCodeList = ValneVo.getNewList<Code>(this.translationCodeList);
			objClone.startDate = this.startDate;
			objClone.endDate = this.endDate;

			return objClone;
		}
		
		/// <summary>
		/// Fid is ignored, so an instance built with only a fid, for example 5, counts as empty.
		/// </summary>
		public bool isEmpty()
		{
			return 
				!this.startDate.HasValue && 
				!this.endDate.HasValue && 
				String.IsNullOrEmpty(this.nullflavorCode) && 
				String.IsNullOrEmpty(this.unitUcumCode) && 
				!ValneVo.NotNullOrEmpty(this.translationCodeList);
		}
		
		public void save()
		{
			if (parentColl == null) return;
			parentColl.update(this);
		}
		#endregion
		
		#region I_ObjectReflection Implementation:
		public void correctObjectReflection(ObjectReflection objReflection) { }
		
		public bool dontGenerateSubForXmlField() { return false; }
		
		/// <summary>
		/// Names the back-reference so that reflection-driven processing skips it.
		/// </summary>
		public List<string> getIgnoreFieldNameList() { return new List<string>() { "parentColl", }; }
		
		#endregion
		
		#region Statics:
		[NonSerialized()]
		[XmlIgnore()]
		private static IComparer<MedComp_FieldInfo> FidComparer;
		/// <summary>
		/// Creates the comparer on the first call and returns that same instance on later calls.
		/// </summary>
		public static IComparer<MedComp_FieldInfo> CompareFid() { if (FidComparer == null) FidComparer = new ComparerClasses.CompareFid(); return FidComparer; }
		#endregion
	}

}
