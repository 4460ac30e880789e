namespace normeto.libs
{
    /// <summary>
    /// Positions of the HL7 CWE (coded with exceptions) components, zero-based: component n of
    /// the data type is index n - 1.
    /// </summary>
    public enum CWE_TYPE
    {
        CODE = 0,
        NAME = 1,
        CODING_SYSTEM = 2,
        ALTERNATE_CODE = 3,
        ALTERNATE_NAME = 4,
        ALTERNATE_CODING_SYSTEM = 5,
        ORIGINAL_TEXT = 8,
    }
}
