namespace normeto.libs
{
    /// <summary>
    /// Employee ids that stand for no real employee; 0 is what the program records when no one is
    /// logged in.
    /// </summary>
    public enum eSpecialEmpID
    {
        unknown = 0,
    }
}
