/*
 * Holds one benefit's allowance, maximum allowable, deductible, fee rule and program values as
 * plain strings, with only the deductible date typed as a nullable DateTime, plus the list of
 * Service entries under the benefit. Both constructors start with an empty Services list, so
 * callers can add services right away; the full constructor then copies its thirteen arguments
 * into the matching properties. clone builds a copy through the default constructor and gives it
 * its own list holding the same Service objects.
 */
using System;
using System.Collections.Generic;

namespace NORMETO.VSP
{
	[Serializable]
	public class Benefit
	{
		#region Private variable declarations
		private string _benefitName;
		private string _benefitAllowanceAmount;
		private string _frameRetail;
		private string _benefitAllowanceCode;
		private List<Service> _services;
		private string _maximumAllowableName;
		private string _maximumAllowableType;
		private string _maximumAllowableAmount;
		private string _allowanceTypeDescriptor;
		private string _deductibleName;
		private string _deductibleAmount;
		private DateTime? _deductibleDate;
		private string _feeRuleCode;
		private string _programId;
		#endregion

		#region Ctor
		public Benefit()
		{
			this.Services = new List<Service>();
		}

		/// <summary>
		/// Arguments are stored as given, with no checks or parsing; their order differs from the
		/// field order, with allowanceCode before frameRetail, and the d-prefixed arguments fill
		/// DeductibleName, DeductibleAmount and DeductibleDate.
		/// </summary>
		public Benefit(
			string name
			, string allowanceAmount
			, string allowanceCode
			, string frameRetail
			, string maxName
			, string maxType
			, string maxAmount
			, string allowanceDescriptor
			, string dName
			, string dAmount
			, DateTime? dDate
			, string feeRuleCode
			, string programID
			)
		{
			// The list is created before any setter runs, so Services is not null after
			// construction unless a caller later assigns null through the setter.
			this.Services = new List<Service>();
			this.BenefitName = name;
			this.BenefitAllowanceAmount = allowanceAmount;
			this.BenefitAllowanceCode = allowanceCode;
			this.FrameRetail = frameRetail;
			this.MaximumAllowableName = maxName;
			this.MaximumAllowableType = maxType;
			this.MaximumAllowableAmount = maxAmount;
			this.AllowanceTypeDescriptor = allowanceDescriptor;
			this.DeductibleName = dName;
			this.DeductibleAmount = dAmount;
			this.DeductibleDate = dDate;
			this.FeeRuleCode = feeRuleCode;
			this.ProgramID = programID;
		}

        /// <summary>
        /// Scalar properties are copied one at a time, so a new property reaches clones only if a
        /// line for it is added here.
        /// </summary>
        public Benefit clone() {
            Benefit ben = new Benefit();
            ben.AllowanceTypeDescriptor = this.AllowanceTypeDescriptor;
            ben.BenefitAllowanceAmount = this.BenefitAllowanceAmount;
            ben.BenefitAllowanceCode = this.BenefitAllowanceCode;
            ben.BenefitName = this.BenefitName;
            ben.DeductibleAmount = this.DeductibleAmount;
            ben.DeductibleDate = this.DeductibleDate;
            ben.DeductibleName = this.DeductibleName;
            ben.FeeRuleCode = this.FeeRuleCode;
            ben.FrameRetail = this.FrameRetail;
            ben.MaximumAllowableAmount = this.MaximumAllowableAmount;
            ben.MaximumAllowableName = this.MaximumAllowableName;
            ben.MaximumAllowableType = this.MaximumAllowableType;
            ben.ProgramID = this.ProgramID;
            // A new list is built from the current one, so adding or removing services on the
            // clone leaves the original's list unchanged; each Service object is shared, though,
            // so editing one through either benefit shows in both. A null Services here makes the
            // List constructor throw ArgumentNullException.
            ben.Services = new List<Service>(this.Services);
            return ben;
        }
    #endregion

    #region Properties
    public string BenefitName
    {
        get { return _benefitName; }
        set { _benefitName = value; }
    }

    /// <summary>
    /// Amounts are kept as the strings supplied; nothing in this class parses or formats them, so
    /// callers must convert them themselves.
    /// </summary>
    public string BenefitAllowanceAmount
    {
        get { return _benefitAllowanceAmount; }
        set { _benefitAllowanceAmount = value; }
    }

    public string FrameRetail
    {
        get { return _frameRetail; }
        set { _frameRetail = value; }
    }

    public string BenefitAllowanceCode
    {
        get { return _benefitAllowanceCode; }
        set { _benefitAllowanceCode = value; }
    }

    public List<Service> Services
    {
        get { return _services; }
        set { _services = value; }
    }

    public string MaximumAllowableName
    {
        get { return _maximumAllowableName; }
        set { _maximumAllowableName = value; }
    }

    public string MaximumAllowableType
    {
        get { return _maximumAllowableType; }
        set { _maximumAllowableType = value; }
    }

    public string MaximumAllowableAmount
    {
        get { return _maximumAllowableAmount; }
        set { _maximumAllowableAmount = value; }
    }

    public string AllowanceTypeDescriptor
    {
        get { return _allowanceTypeDescriptor; }
        set { _allowanceTypeDescriptor = value; }
    }

    public string DeductibleName
    {
        get { return _deductibleName; }
        set { _deductibleName = value; }
    }

    public string DeductibleAmount
    {
        get { return _deductibleAmount; }
        set { _deductibleAmount = value; }
    }

    public DateTime? DeductibleDate
    {
        get { return _deductibleDate; }
        set { _deductibleDate = value; }
    }

    public string FeeRuleCode
    {
        get { return _feeRuleCode; }
        set { _feeRuleCode = value; }
    }

    public string ProgramID
    {
        get { return _programId; }
        set { _programId = value; }
    }
    #endregion
  }
}
