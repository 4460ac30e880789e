namespace ZendeNo
{
    /// <summary>
    /// How the report card splits its chosen date ranges: not at all, or into days, weeks, months
    /// or years.
    /// </summary>
    public enum TimePeriod
    {
        None,
        Day,
        Week,
        Month,
        Year
    }
}
