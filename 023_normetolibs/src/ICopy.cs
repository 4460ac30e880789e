namespace normeto.libs
{
    /// <summary>
    /// An object that can make a copy of itself.
    /// </summary>
    public interface ICopy<T>
    {
        T Copy();
    }
}
