namespace NORMETO_WPF_UI
{
    /// <summary>
    /// An object that saves its state and loads it back later.
    /// </summary>
    public interface IPersistState<T>
    {
        void SaveState();

        void LoadState();
    }
}
