namespace normeto.libs
{
    /// <summary>
    /// An object that can take over the values of another of its type.
    /// </summary>
    public interface ICopyFrom<T>
    {
        void CopyFrom(T obj);
    }
}
