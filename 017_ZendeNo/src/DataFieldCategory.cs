namespace ZendeNo
{
    /// <summary>
    /// The groups of the report card's fields: the part of a DataField name before its underscore
    /// (Financial_TotalFramesSold is in Financial).
    /// </summary>
    public enum DataFieldCategory
    {
        Financial,
        Demographics,
        Appointments,
        Records,
        Crossover
    }
}
