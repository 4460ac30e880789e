namespace VelteRix
{
    /// <summary>
    /// Clone with a partial flag; Clone(target, partial) fills an existing object.
    /// BasicUtilities.clone uses it.
    /// </summary>
    public interface ICloneable_Custom
    {
        object Clone();
        object Clone(bool partial);
        void Clone(object clone, bool partial);
    }

    /// <summary>
    /// Like ICloneable_Custom, for objects whose clone needs its parents (parentArr).
    /// </summary>
    public interface ICloneable_Custom_HasParent
    {
        object Clone();
        object Clone(object[] parentArr, bool partial);
        void Clone(object clone, object[] parentArr, bool partial);
    }
}
