namespace normeto.libs
{
    /// <summary>
    /// An object that builds its data object from its stored bytes on request.
    /// </summary>
    public interface I_NORMETOReflection_SetDataObj
    {
        void setDataObj();
    }
}
