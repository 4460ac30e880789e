using System;
using System.Collections.Generic;

namespace normeto.libs.Inventory
{
    /// <summary>
    /// A named, dated copy of the inventory.
    /// </summary>
    public interface ISnapshot
    {
        DateTimeOffset DateTime { get; set; }
        string Name { get; set; }
    }

    /// <summary>
    /// Where inventory snapshots are taken, kept and read back.
    /// </summary>
    public interface ISnapshotProvider
    {
        IList<ISnapshot> GetAllSnapshots();
        ISnapshot CaptureSnapshot(string name);
        ISnapshot LoadSnapshot(DateTimeOffset dateTime);
        bool SaveSnapshot(ISnapshot snapshot);
        bool DeleteSnapshot(ISnapshot snapshot);
        bool SnapshotExists(DateTimeOffset dateTime);
        bool SnapshotExists(string name);
    }
}
