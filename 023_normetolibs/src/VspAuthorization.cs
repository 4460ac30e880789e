/*
 * Serializable, cloneable record of one authorization for an account: member and group details,
 * benefit, allowance and deductible values, report texts, and status flags and dates. The full
 * constructor copies every argument into the field of the same name. The empty constructor, which
 * it chains to, leaves ints at zero, bools false, and strings and dates null. Clone returns a
 * field-by-field copy.
 */
using System;

namespace normeto.libs
{
	[Serializable]
	public class VspAuthorization : ICloneable
	{
		public int id;

		public int acctid;

		/// <summary>
		/// authId is a string here, while VspAuthorizationService.authId is an int.
		/// </summary>
		public string authId;

		public string memberId;

		public string patientName;

		public string groupId;

		public string groupName;

		public bool tracksDependents;

		public string benefitName;

		/// <summary>
		/// Allowance, retail, maximum and deductible amounts are kept as text, so callers must
		/// parse or format them themselves; no check happens here.
		/// </summary>
		public string benefitAllowanceAmount;

		public string benefitRetailAmount;

		public string benefitAllowanceCode;

		public string maximumAllowableName;

		public string maximumAllowableType;

		public string maximumAllowableAmount;

		public string allowanceDescription;

		public string deductibleName;

		public string deductibleAmount;

		/// <summary>
		/// The dates are nullable, so a missing date stays null instead of becoming
		/// DateTime.MinValue.
		/// </summary>
		public DateTime? deductibleDate;
		
		public string serviceGrid;

		public string benefitCode;

		public string planCode;

		public string gridCode;

		public string commentCode;

		public string commentFlag;

		public string patientRecordReport;

		public string patientCoverageReport;

		public string patientHistoryReport;

		public string wellVisionSS;

		public string groupComments;

		public DateTime? effectiveDate;

		public DateTime? expirationDate;

		public DateTime? transactionDate;

		/// <summary>
		/// Nothing here keeps deleted and deletedDate in step, so a record can be flagged deleted
		/// with a null date, or carry a date while the flag is false.
		/// </summary>
		public bool deleted;

		public DateTime? deletedDate;

		public bool groupStatus;

		public string serviceGridStatus;

		/// <summary>
		/// submitted and submitDate are set independently in the same way; a true flag does not
		/// guarantee a date.
		/// </summary>
		public bool submitted;

		public DateTime? submitDate;

		public VspAuthorization() { }


		/// <summary>
		/// Arguments are positional, and long runs of them share a type, so a call that swaps two
		/// strings or two dates still compiles and puts values in the wrong fields.
		/// </summary>
		public VspAuthorization(int id, int acctid, string authId, string memberId, string patientName, string groupId, string groupName,
			bool tracksDependents, string benefitName, string benefitAllowanceAmount, string benefitRetailAmount, string benefitAllowanceCode, string maximumAllowableName,
			string maximumAllowableType, string maximumAllowableAmount, string allowanceDescription, string deductibleName, string deductibleAmount,
			DateTime? deductibleDate, string serviceGrid, string benefitCode, string planCode, string gridCode, string commentCode,
			string commentFlag, string patientRecordReport, string patientCoverageReport, string patientHistoryReport, string wellVisionSS, string groupComments,
			DateTime? effectiveDate, DateTime? expirationDate, DateTime? transactionDate, bool deleted, DateTime? deletedDate, bool groupStatus, string serviceGridStatus, bool submitted, DateTime? submitDate) : this()
		{
			this.id = id;
			this.acctid = acctid;
			this.authId = authId;
			this.memberId = memberId;
			this.patientName = patientName;
			this.groupId = groupId;
			this.groupName = groupName;
			this.tracksDependents = tracksDependents;
			this.benefitName = benefitName;
			this.benefitAllowanceAmount = benefitAllowanceAmount;
			this.benefitRetailAmount = benefitRetailAmount;
			this.benefitAllowanceCode = benefitAllowanceCode;
			this.maximumAllowableName = maximumAllowableName;
			this.maximumAllowableType = maximumAllowableType;
			this.maximumAllowableAmount = maximumAllowableAmount;
			this.allowanceDescription = allowanceDescription;
			this.deductibleName = deductibleName;
			this.deductibleAmount = deductibleAmount;
			this.deductibleDate = deductibleDate;
			this.serviceGrid = serviceGrid;
			this.benefitCode = benefitCode;
			this.planCode = planCode;
			this.gridCode = gridCode;
			this.commentCode = commentCode;
			this.commentFlag = commentFlag;
			this.patientRecordReport = patientRecordReport;
			this.patientCoverageReport = patientCoverageReport;
			this.patientHistoryReport = patientHistoryReport;
			this.wellVisionSS = wellVisionSS;
			this.groupComments = groupComments;
			this.effectiveDate = effectiveDate;
			this.expirationDate = expirationDate;
			this.transactionDate = transactionDate;
			this.deleted = deleted;
			this.deletedDate = deletedDate;
			this.groupStatus = groupStatus;
			this.serviceGridStatus = serviceGridStatus;
			this.submitted = submitted;
			this.submitDate = submitDate;
		}

		/// <summary>
		/// MemberwiseClone copies each field, and every field is a value type, a nullable value or
		/// an immutable string, so changing a field on the clone leaves the original unchanged. The
		/// result is typed object, so callers must cast it back.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
