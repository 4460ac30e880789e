/*
 * Describes one tracked field for change tracking: its name, type, values before and after, the
 * view type and a control path, plus an index when the field holds several values. Collection
 * groups trackers. The two interfaces let a data class fill a collection from a prior object and
 * let a UI focus the control tied to a tracker. Equality compares fieldName and valueIndex.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.Windows.Forms;

namespace normeto.libs
{
    public class NORMETODataTracker
    {
        public int? fieldId;
        public string fieldName;
		public Type dataType;
		public bool preDataExists;
        public Object preData;
        public Object postData;

        public NORMETOAdmin.DataViewType dataViewType;
        public List<string> controlPathList;
		public int? valueIndex = null;

        public NORMETODataTracker()
        { }
        /// <summary>
        /// The constructor stores fieldName and valueIndex, the two fields that equality uses.
        /// </summary>
        public NORMETODataTracker(NORMETOAdmin.DataViewType dataViewType, List<string> controlPathList,
            int? fieldId, string fieldDescription,
            string fieldName, int? valueIndex,
            Type dataType, bool preDataExists, object preData, object postData) : this()
        {
            this.fieldName = fieldName;
            this.valueIndex = valueIndex;
        }

        public enum ActionType { Added, Updated, Deleted }

        public class Collection
        {
            /// <summary>
            /// Starts null; the Collection constructor does not create it.
            /// </summary>
            public List<NORMETODataTracker> list;

            public Collection()
            {
            }
        }

        public interface I_NORMETODataTracker_UI
        { 
            void focusOnAssociatedControl(NORMETODataTracker dataTracker, bool preObjView);
        }

        public interface I_NORMETODataTracker_DataClass<T1>
        {
            void getDataTrackerCollection(ref Collection dataTrackerColl, T1 preObj, NORMETOAdmin.DataViewType dataViewType);
        }

        #region override
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is NORMETODataTracker))
                return false;

            return this.Equals((NORMETODataTracker)obj);
        }
        public bool Equals(NORMETODataTracker other)
        {
            if (other == null)
                return false;

            return Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal. Two trackers match when their fieldName strings are equal and their
        /// valueIndex values are equal, with two null indexes counting as equal.
        /// </summary>
        public static bool Equals(NORMETODataTracker a, NORMETODataTracker b)
        {
            if (a == null && b == null)
                return true;

            if (a == null && b != null)
                return false;

            if (a != null && b == null)
                return false;

            if (!string.Equals(a.fieldName, b.fieldName))
                return false;

            if (!object.Equals(a.valueIndex, b.valueIndex))
                return false;

            return true;
        }
        #endregion
    }
}
