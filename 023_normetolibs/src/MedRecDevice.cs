/*
 * Describes one device entry by fid, a primary code, optional translation codes and three nullable
 * times, and serializes to XML as MedRecDevice with short element names. Clone() and
 * Clone(partial) each build a fresh instance and pass it to Clone(object, partial), which does the
 * copying. Equality is by value, and Equals2 can leave out the translation list. Three static
 * comparers are each created on first request and then shared; they sort by code, by applied time,
 * or by applied time then code.
 */
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs
{
	[Serializable]
	[XmlType("MedRecDevice")]
	[XmlRootAttribute("MedRecDevice")]
	public class MedRecDevice : ICloneable_Custom
	{
		/// <summary>
		/// Cached comparer, created by CompareCode on its first call and returned on every later
		/// call. The two fields below are cached the same way by their own methods.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private static IComparer<MedRecDevice> CodeComparer;

		[NonSerialized]
		[XmlIgnore]
		private static IComparer<MedRecDevice> AppliedDateComparer;
		[NonSerialized]
		[XmlIgnore]
		private static IComparer<MedRecDevice> AppliedDateAndCodeComparer;

		[XmlElement("fid")]
		public int? fid;
		[XmlElement("code")]
		public Code code;
		private List<Code> translationCodeList;
		[XmlElement("date")]
		public DateTime? date;
		[XmlElement("orderedDate")]
		public DateTime? orderedDateTime;
		[XmlElement("appliedDate")]
		public DateTime? appliedDateTime;

		/// <summary>
		/// XML reads and writes the private translation list only through this property, as a
		/// transCodeL element that holds one code element per entry.
		/// </summary>
		[XmlArray("transCodeL")]
		[XmlArrayItem("code")]
		public List<Code> TranslationCodeList
		{
			get { return translationCodeList; }
			set { translationCodeList = value; }
		}

		public MedRecDevice()
		{
		}
		public MedRecDevice(int? fid, Code code, List<Code> translationCodeList, DateTime? date, DateTime? orderedDateTime, DateTime? appliedDateTime)
		{
			this.fid = fid;
			this.code = code;
			this.translationCodeList = translationCodeList;
			this.date = date;
			this.orderedDateTime = orderedDateTime;
			this.appliedDateTime = appliedDateTime;
		}

		public object Clone()
		{
			MedRecDevice d = new MedRecDevice();
			Clone(d, false);

			return d;
		}
		public object Clone(bool partial)
		{
			MedRecDevice d = new MedRecDevice();
			Clone(d, partial);

			return d;
		}
		/// <summary>
		/// Fills an existing object, and a null or non-MedRecDevice target is left alone with no
		/// error. code and the translation list go through BasicUtilities.clone with partial passed
		/// for both of its flags. The three nullable times are value types and copy as they are.
		/// </summary>
		public void Clone(object clone, bool partial)
		{
			if (clone == null || !(clone is MedRecDevice)) return;
			MedRecDevice d = (MedRecDevice)clone;

			d.code = BasicUtilities.clone<Code>(code, partial, partial);
			d.translationCodeList = BasicUtilities.clone<List<Code>>(translationCodeList, partial, partial);
			d.date = date;
			d.orderedDateTime = orderedDateTime;
			d.appliedDateTime = appliedDateTime;
		}

		#region override object
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Checks code with its own Equals, the translation list with ValneVo.ListEquals, then the
		/// three times, and stops at the first difference. fid is not compared, so entries alike in
		/// everything but fid are equal.
		/// </summary>
		public bool Equals(MedRecDevice other)
		{
			if (other == null) return false;
			if (!Equals(code, other.code)) return false;
			if (!ValneVo.ListEquals(translationCodeList, other.translationCodeList)) return false;
			if (!Equals(date, other.date)) return false;
			if (!Equals(orderedDateTime, other.orderedDateTime)) return false;
			if (!Equals(appliedDateTime, other.appliedDateTime)) return false;

			return true;
		}

		public override bool Equals(object obj)
		{
			// null and objects of other types fail the is test and return false.
			if (!(obj is MedRecDevice)) return false;
			return Equals((MedRecDevice) obj);
		}

		public bool Equals2(MedRecDevice other)
		{
			return Equals2(other, false);
		}
		/// <summary>
		/// Runs the same steps as Equals(MedRecDevice). Passing true skips only the translation
		/// list, so entries that differ just in translation codes match.
		/// </summary>
		public bool Equals2(MedRecDevice other, bool ignoreTranslationCodeList)
		{
			if (other == null) return false;

			if (!Equals(code, other.code)) return false;
			if (!ignoreTranslationCodeList)
			{
				if (!ValneVo.ListEquals(translationCodeList, other.translationCodeList)) return false;
			}
			if (!Equals(date, other.date)) return false;
			if (!Equals(orderedDateTime, other.orderedDateTime)) return false;
			if (!Equals(appliedDateTime, other.appliedDateTime)) return false;

			return true;
		}
		#endregion override object

		#region Comparer
		public static IComparer<MedRecDevice> CompareCode()
		{
			if (CodeComparer == null)
				CodeComparer = new ComparerClasses.CompareCode();

			return CodeComparer;
		}

		public static IComparer<MedRecDevice> CompareAppliedDate()
		{
			if (AppliedDateComparer == null)
				AppliedDateComparer = new ComparerClasses.CompareAppliedDate();

			return AppliedDateComparer;
		}
		public static IComparer<MedRecDevice> CompareAppliedDateAndCode()
		{
			if (AppliedDateAndCodeComparer == null)
				AppliedDateAndCodeComparer = new ComparerClasses.CompareAppliedDateAndCode();

			return AppliedDateAndCodeComparer;
		}

		#region Comparer Classes
		public class ComparerClasses
		{
			public class CompareCode : IComparer<MedRecDevice>
			{
				public int Compare(MedRecDevice a, MedRecDevice b)
				{
					return CompareStatic(a, b);
				}
				public static int CompareStatic(MedRecDevice a, MedRecDevice b)
				{
					int c;
					c = Code.CompareCode().Compare(a.code, b.code);
					if (c != 0) return c;

					return c;
				}
			}
			public class CompareAppliedDate : IComparer<MedRecDevice>
			{
				public int Compare(MedRecDevice a, MedRecDevice b)
				{
					return CompareStatic(a, b);
				}
				public static int CompareStatic(MedRecDevice a, MedRecDevice b)
				{
					return DateTimeHelpers.CompareDateTimeNullable().Compare(a.appliedDateTime, b.appliedDateTime);
				}
			}
			public class CompareAppliedDateAndCode : IComparer<MedRecDevice>
			{
				public int Compare(MedRecDevice a, MedRecDevice b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Applied time decides first, and code only breaks ties. For example, two devices
				/// with equal appliedDateTime fall through to Code.CompareCode, while devices whose
				/// applied times differ are ordered by time alone, whatever their codes.
				/// </summary>
				public static int CompareStatic(MedRecDevice a, MedRecDevice b)
				{
					int c;
					c = CompareAppliedDate.CompareStatic(a, b);
					if (c != 0) return c;

					c = CompareCode.CompareStatic(a, b);
					if (c != 0) return c;

					return c;
				}
			}
		}
		#endregion Comparer Classes
		#endregion Comparer
	}
}
