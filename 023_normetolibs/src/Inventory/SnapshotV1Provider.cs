/*
 * Implements the snapshot provider interface by handing each request to the Admin member brought
 * in from NORMETOAdmin. Save and delete accept only SnapshotV1 instances and report false for any
 * other snapshot type.
 */
using System;
using System.Collections.Generic;
using normeto.libs;
using static normeto.libs.NORMETOAdmin;

namespace normeto.libs.Inventory {
  public class SnapshotV1Provider : ISnapshotProvider {
    public IList<ISnapshot> GetAllSnapshots() {
      var v1Snapshot = new List<ISnapshot>();
      // The snapshots are copied into a new list, so callers can change the returned list without
      // touching the list Admin returned.
      var allSnaps = Admin.GetSnapshotsList();
      foreach(var snap in allSnaps) v1Snapshot.Add(snap);
      return v1Snapshot;
    }
    public ISnapshot CaptureSnapshot(string name) {return new SnapshotV1(DateTimeOffset.UtcNow, name, Admin.getAllFrames(true), Admin.getAllContacts(), Admin.getAllInventoryItems(normeto.libs.InventoryItemType.Misc));}
    public ISnapshot LoadSnapshot(DateTimeOffset dateTime) {return Admin.LoadSnapshot(dateTime);}
    public bool SaveSnapshot(ISnapshot snapshot) {
      var v1Snapshot = snapshot as SnapshotV1;
      if(v1Snapshot != null) return Admin.SaveSnapshot(v1Snapshot);
      return false;
    }
    public bool DeleteSnapshot(ISnapshot snapshot) {
      var v1Snapshot = snapshot as SnapshotV1;
      if(v1Snapshot != null) return Admin.DeleteSnapshot(v1Snapshot);
      return false;
    }
    public bool SnapshotExists(DateTimeOffset dateTime) {
      var allSnaps = Admin.GetSnapshotsList();
      // Comparing UtcDateTime makes the same instant match even when the offsets differ.
      foreach(var snap in allSnaps) if(snap.DateTime.UtcDateTime == dateTime.UtcDateTime) return true;
      return false;
    }
    public bool SnapshotExists(string name) {
      var allSnaps = Admin.GetSnapshotsList();
      // Names match after trimming, with case-sensitive ordinal comparison. A null name equals a
      // null snapshot name.
      foreach(var snap in allSnaps) if(String.Equals(snap.Name?.Trim(), name?.Trim(), StringComparison.Ordinal)) return true;
      return false;
    }
  }
}
