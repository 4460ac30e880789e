namespace normeto.libs
{
  /// <summary>
  /// One big class with parameters instead of multiple methods in HL7AcctFullDataCollection
  /// to make it easier to search for acctids or patids
  /// </summary>
  public class HL7DataParameters
  {
    #region patPrompt Parameters
    public int? reportingPeriodStartYear;
    public int? reportingPeriodEndYear;
    #endregion

    #region patPrompt Constructors
    public HL7DataParameters() { }
    public HL7DataParameters(int? reportingPeriodStartYear, int? reportingPeriodEndYear) : this()
    {
      this.reportingPeriodStartYear = reportingPeriodStartYear;
      this.reportingPeriodEndYear = reportingPeriodEndYear;
    }
    #endregion

    #region Public methods
    public HL7DataParameters clone()
    {
      // A shallow copy; because the fields are all nullable ints, the clone does not share state
      // with the original.
      return (HL7DataParameters)MemberwiseClone();
    }
    #endregion
  }
}
