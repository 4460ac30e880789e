using System.Collections.Generic;
namespace normeto.libs
{
  /// <summary>
  /// This collection was created to enclose a collection of manufacturers.
  /// </summary>
  public class ManufacturerCollection
  {
    /// <summary>
    /// This may be the caller's own list rather than a copy; see the list constructor.
    /// </summary>
    public List<Manufacturer> manuList;
    /// <summary>
    /// Starts false and is not updated here, so whoever sorts manuList must set it.
    /// </summary>
    public bool sorted;

    /// <summary>
    /// no argument constructor
    /// </summary>
    public ManufacturerCollection()
    {
      this.manuList = new List<Manufacturer>();
    }

    /// <summary>
    /// ctor with a list passed in
    /// </summary>
    /// <param name="manuList"></param>
    public ManufacturerCollection(List<Manufacturer> manuList)
    {
      // The caller's list is kept itself, so changes on either side are shared. A null argument
      // leaves manuList null.
      this.manuList = manuList;
    }
  }
}
