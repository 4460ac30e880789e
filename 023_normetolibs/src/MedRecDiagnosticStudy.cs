/*
 * Records one diagnostic study by fid, a primary code with optional translation codes, ordered and
 * performed times, and done/not-done reason codes. Equality is by value and can be loosened to
 * ignore the code's value set or the reason codes. Three static comparers are each created on
 * first request and then shared; they order by code, by performed start time, or by performed
 * start time then code.
 */
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs
{
	[Serializable]
	public class MedRecDiagnosticStudy: IEquatable<MedRecDiagnosticStudy>
	{
		[NonSerialized]
		[XmlIgnore]
		private static IComparer<MedRecDiagnosticStudy> CodeComparer;

		[NonSerialized]
		[XmlIgnore]
		private static IComparer<MedRecDiagnosticStudy> EffectiveStartDateComparer;
		[NonSerialized]
		[XmlIgnore]
		private static IComparer<MedRecDiagnosticStudy> EffectiveStartDateAndCodeAndNullflavorComparer;

		public int? fid;
		public Code code;
		/// <summary>
		/// Private, so XML sees it only through TranslationCodeList, written as a transCodeL
		/// element of code items.
		/// </summary>
		private List<Code> translationCodeList;
		public DateTime? orderedDateTime;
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

		public MedRecDiagnosticStudy()
		{
		}
		/// <summary>
		/// In this short form, date goes into orderedDateTime, and the translation list, performed
		/// times and reason codes stay null.
		/// </summary>
		public MedRecDiagnosticStudy(int? fid, Code code, DateTime? date) : this(fid, code, null, date, null, null, null, null)
		{
		}
		public MedRecDiagnosticStudy(int? fid, Code code, List<Code> translationCodeList, DateTime? orderedDateTime, DateTime? performedStartDateTime, DateTime? performedEndDateTime, string reasonDoneCode, string reasonNotDoneCode)
		{
			this.fid = fid;
			this.code = code;
			this.translationCodeList = translationCodeList;
			this.orderedDateTime = orderedDateTime;
			this.performedStartDateTime = performedStartDateTime;
			this.performedEndDateTime = performedEndDateTime;
			this.reasonDoneCode = reasonDoneCode;
			this.reasonNotDoneCode = reasonNotDoneCode;
		}


		#region override object
		/// <summary>
		/// null and objects of other types return false before the typed overload runs.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is MedRecDiagnosticStudy)) return false;
			return Equals((MedRecDiagnosticStudy) obj);
		}

		public bool Equals(MedRecDiagnosticStudy other)
		{
			return Equals(other, false, false);
		}
		/// <summary>
		/// A code present on one side only makes the studies unequal, while two null codes pass.
		/// With both present, CodeStr and nullFlavor must match, plus ValueSet unless
		/// ignoreCodeValueSet is true. fid, orderedDateTime and lastModifiedDate are never
		/// compared, so two studies ordered at different times but otherwise alike are equal.
		/// </summary>
		public bool Equals(MedRecDiagnosticStudy other, bool ignoreCodeValueSet, bool ignoreReasons)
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
			if (!Equals(performedStartDateTime, other.performedStartDateTime)) return false;
			if (!Equals(performedEndDateTime, other.performedEndDateTime)) return false;
			// With ignoreReasons true, differing reasonDoneCode or reasonNotDoneCode values no
			// longer make the studies unequal.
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

		public static IComparer<MedRecDiagnosticStudy> CompareCode()
		{
			if (CodeComparer == null)
				CodeComparer = new ComparerClasses.CompareCode();

			return CodeComparer;
		}
		public static IComparer<MedRecDiagnosticStudy> CompareEffectiveStartDate()
		{
			if (EffectiveStartDateComparer == null)
				EffectiveStartDateComparer = new ComparerClasses.CompareEffectiveStartDate();

			return EffectiveStartDateComparer;
		}
		public static IComparer<MedRecDiagnosticStudy> CompareEffectiveStartDateAndCodeAndNullflavor()
		{
			if (EffectiveStartDateAndCodeAndNullflavorComparer == null)
				EffectiveStartDateAndCodeAndNullflavorComparer = new ComparerClasses.CompareEffectiveStartDateAndCodeAndNullflavor();

			return EffectiveStartDateAndCodeAndNullflavorComparer;
		}

		#region Comparer Classes
		public class ComparerClasses
		{
			public class CompareCode : IComparer<MedRecDiagnosticStudy>
			{
				public int Compare(MedRecDiagnosticStudy a, MedRecDiagnosticStudy b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Returns the result of Code.CompareCode on the two code fields unchanged.
				/// </summary>
				public static int CompareStatic(MedRecDiagnosticStudy a, MedRecDiagnosticStudy b)
				{
					int c;

					
					c = Code.CompareCode().Compare(a.code, b.code);
					if (c != 0) return c;

				

					return c;
				}
			}
			public class CompareEffectiveStartDate : IComparer<MedRecDiagnosticStudy>
			{
				public int Compare(MedRecDiagnosticStudy a, MedRecDiagnosticStudy b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// The key is performedStartDateTime, compared through
				/// DateTimeHelpers.CompareDateTimeNullable.
				/// </summary>
				public static int CompareStatic(MedRecDiagnosticStudy a, MedRecDiagnosticStudy b)
				{
					return DateTimeHelpers.CompareDateTimeNullable().Compare(a.performedStartDateTime, b.performedStartDateTime);
				}
			}
			public class CompareEffectiveStartDateAndCodeAndNullflavor : IComparer<MedRecDiagnosticStudy>
			{
				public int Compare(MedRecDiagnosticStudy a, MedRecDiagnosticStudy b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Performed start time decides first, and only ties go on to Code.CompareCode; no
				/// step here reads nullFlavor directly. For example, equal start times with
				/// different codes are ordered by code, while different start times settle the
				/// order alone.
				/// </summary>
				public static int CompareStatic(MedRecDiagnosticStudy a, MedRecDiagnosticStudy b)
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
