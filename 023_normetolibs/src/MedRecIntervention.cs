/*
 * Records one intervention by fid, a primary code with optional translation codes, a general date,
 * effective and performed time ranges, and done/not-done reason codes. Equality is by value and
 * can be loosened to skip the code's value set or the reason codes. Three static comparers are
 * each created on first request and then shared; they order by code, by effective start time, or
 * by effective start time then code.
 */
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs
{
	[Serializable]
	public class MedRecIntervention: IEquatable<MedRecIntervention>
	{
		/// <summary>
		/// Cached comparer, created by CompareCode on its first call. The two fields below are
		/// cached the same way by their own methods.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private static IComparer<MedRecIntervention> CodeComparer;

		[NonSerialized]
		[XmlIgnore]
		private static IComparer<MedRecIntervention> EffectiveStartDateComparer;
		[NonSerialized]
		[XmlIgnore]
		private static IComparer<MedRecIntervention> EffectiveStartDateAndCodeAndNullflavorComparer;

		public int? fid;
		public Code code;
		/// <summary>
		/// Private, so XML reaches it only through TranslationCodeList as a transCodeL element of
		/// code items.
		/// </summary>
		private List<Code> translationCodeList;
		public DateTime? date;
		public DateTime? effectiveStartDateTime;
		public DateTime? effectiveEndDateTime;
		public DateTime? performedStartDateTime;
		public DateTime? performedEndDateTime;
		public DateTime? lastModifiedDate;
		public string reasonDoneCode; //satisfaction code
		public string reasonNotDoneCode; //unable to take action code

		[XmlArray("transCodeL")]
		[XmlArrayItem("code")]
		public List<Code> TranslationCodeList
		{
			get { return translationCodeList; }
			set { translationCodeList = value; }
		}

		public MedRecIntervention()
		{
		}
		/// <summary>
		/// In this short form, date is stored as date, and every time range, the translation list
		/// and both reason codes stay null.
		/// </summary>
		public MedRecIntervention(int? fid, Code code, DateTime? date) : this(fid, code, null, date, null, null, null, null, null, null)
		{
		}
		public MedRecIntervention(int? fid, Code code, List<Code> translationCodeList, DateTime? date, DateTime? effectiveStartDateTime, DateTime? effectiveEndDateTime, DateTime? performedStartDateTime, DateTime? performedEndDateTime, string reasonDoneCode, string reasonNotDoneCode)
		{
			this.fid = fid;
			this.code = code;
			this.translationCodeList = translationCodeList;
			this.date = date;
			this.effectiveStartDateTime = effectiveStartDateTime;
			this.effectiveEndDateTime = effectiveEndDateTime;
			this.performedStartDateTime = performedStartDateTime;
			this.performedEndDateTime = performedEndDateTime;
			this.reasonDoneCode = reasonDoneCode;
			this.reasonNotDoneCode = reasonNotDoneCode;
		}


		#region override object
		public override bool Equals(object obj)
		{
			if (!(obj is MedRecIntervention)) return false;
			return Equals((MedRecIntervention) obj);
		}

		/// <summary>
		/// In this strict form, the value set and both reasons count.
		/// </summary>
		public bool Equals(MedRecIntervention other)
		{
			return Equals(other, false, false);
		}
		/// <summary>
		/// Two null codes pass and one null code is unequal. With both codes present, CodeStr and
		/// nullFlavor must match, and ValueSet as well unless ignoreCodeValueSet is true. The
		/// translation list and all four effective and performed times are checked next. fid, date
		/// and lastModifiedDate are never compared, so two interventions that differ only in date
		/// are equal.
		/// </summary>
		public bool Equals(MedRecIntervention other, bool ignoreCodeValueSet, bool ignoreReasons)
		{
			if (other == null) return false;

			if (code == null && other.code != null || code != null && other.code == null) return false;
			if (!ignoreCodeValueSet)
			{
				if (code != null && other.code != null && (!string.Equals(code.CodeStr, other.code.CodeStr) || !string.Equals(code.nullFlavor, other.code.nullFlavor) || !string.Equals(code.ValueSet, other.code.ValueSet)))
					return false;
			}
			else
			{
				if (code != null && other.code != null && (!string.Equals(code.CodeStr, other.code.CodeStr) || !string.Equals(code.nullFlavor, other.code.nullFlavor)))
					return false;
			}
			if (!ValneVo.ListEquals(translationCodeList, other.translationCodeList)) return false;
			if (!Equals(effectiveStartDateTime, other.effectiveStartDateTime)) return false;
			if (!Equals(effectiveEndDateTime, other.effectiveEndDateTime)) return false;
			if (!Equals(performedStartDateTime, other.performedStartDateTime)) return false;
			if (!Equals(performedEndDateTime, other.performedEndDateTime)) return false;
			// Setting ignoreReasons lets interventions whose reasonDoneCode or reasonNotDoneCode
			// differ still compare equal.
			if (!ignoreReasons)
			{
				if (!string.Equals(reasonDoneCode, other.reasonDoneCode)) return false;
				if (!string.Equals(reasonNotDoneCode, other.reasonNotDoneCode)) return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion override object

		#region Comparer

		public static IComparer<MedRecIntervention> CompareCode()
		{
			if (CodeComparer == null)
				CodeComparer = new ComparerClasses.CompareCode();

			return CodeComparer;
		}
		public static IComparer<MedRecIntervention> CompareEffectiveStartDate()
		{
			if (EffectiveStartDateComparer == null)
				EffectiveStartDateComparer = new ComparerClasses.CompareEffectiveStartDate();

			return EffectiveStartDateComparer;
		}
		public static IComparer<MedRecIntervention> CompareEffectiveStartDateAndCodeAndNullflavor()
		{
			if (EffectiveStartDateAndCodeAndNullflavorComparer == null)
				EffectiveStartDateAndCodeAndNullflavorComparer = new ComparerClasses.CompareEffectiveStartDateAndCodeAndNullflavor();

			return EffectiveStartDateAndCodeAndNullflavorComparer;
		}

		#region Comparer Classes
		public class ComparerClasses
		{
			public class CompareCode : IComparer<MedRecIntervention>
			{
				public int Compare(MedRecIntervention a, MedRecIntervention b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Passes the result of Code.CompareCode on the two code fields straight through.
				/// </summary>
				public static int CompareStatic(MedRecIntervention a, MedRecIntervention b)
				{
					int c;

					
					c = Code.CompareCode().Compare(a.code, b.code);
					if (c != 0) return c;
					

					return c;
				}
			}
			public class CompareEffectiveStartDate : IComparer<MedRecIntervention>
			{
				public int Compare(MedRecIntervention a, MedRecIntervention b)
				{
					return CompareStatic(a, b);
				}
				public static int CompareStatic(MedRecIntervention a, MedRecIntervention b)
				{
					// Keyed on effectiveStartDateTime, not the performed times, through
					// DateTimeHelpers.CompareDateTimeNullable.
					return DateTimeHelpers.CompareDateTimeNullable().Compare(a.effectiveStartDateTime, b.effectiveStartDateTime);
				}
			}
			public class CompareEffectiveStartDateAndCodeAndNullflavor : IComparer<MedRecIntervention>
			{
				public int Compare(MedRecIntervention a, MedRecIntervention b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Effective start time decides first; only ties reach Code.CompareCode, and no
				/// step here reads nullFlavor directly. For example, two interventions that start
				/// at the same time sort by code, while different start times settle the order
				/// alone.
				/// </summary>
				public static int CompareStatic(MedRecIntervention a, MedRecIntervention b)
				{
					int c;

					c = CompareEffectiveStartDate.CompareStatic(a, b);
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
