namespace normeto.libs
{
  /// <summary>
  /// This handles a manufacturer being edited.
  /// </summary>
  public class ManufacturerEditArgs : System.EventArgs
  {
    public enum Action { Renamed, Deleted, Added }

    public Action action;
    public bool itemsUpdated;

    /// <summary>
    /// Both values are stored exactly as given; nothing checks that itemsUpdated matches the
    /// action.
    /// </summary>
    public ManufacturerEditArgs(Action action, bool itemsUpdated)
    {
      this.action = action;
      this.itemsUpdated = itemsUpdated;
    }
  }
}
