/*
 * Event data naming an inventory item and its item type, plus an optional kind of database change:
 * Update, Delete or Undelete.
 */
using System;
using normeto.libs;

namespace ImportZenvedexUPCCD {
    public class ReloadArgs : EventArgs {
        public enum UpdateType { Update, Delete, Undelete };
        public UpdateType? updateType; //specify only if db has been updated
        public InventoryClass upc;
        public InventoryItemType iType;
        public ReloadArgs(UpdateType? updateType, InventoryItemType _iType, InventoryClass upc) {
            this.updateType = updateType;
            this.upc = upc;
            iType = _iType;
        }
    }
}
