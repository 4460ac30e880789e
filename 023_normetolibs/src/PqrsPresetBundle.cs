using System;
using System.Collections.Generic;

namespace normeto.libs {
	public class PqrsPresetBundle {
		/// <summary>
		/// If any of these are modified, they won't apply to any patients.
		/// </summary>
		public List<PqrsPresetCollection> defaultCollList;
		public PqrsPresetBundle() {
			this.defaultCollList = new List<PqrsPresetCollection>();
		}
		public PqrsPresetBundle(List<PqrsPresetCollection> defaultCollList) {
			this.defaultCollList = defaultCollList;
		}
        /// <summary>
        /// Writes the first collection whose active flag is set to activeColl and returns true.
        /// When none is active, activeColl is left unchanged and false is returned.
        /// </summary>
        public bool activeSet(ref PqrsPresetCollection activeColl) {
            if (defaultCollList == null) return false;
            if (defaultCollList.Count < 1) return false;
            foreach (PqrsPresetCollection c1 in defaultCollList) {
                if (c1.active) {
                    activeColl = c1;
                    return true;
                }
            }
            return false;
        }
		#region Runtime Properties
		/// <summary>
		/// Can  be used to make sure the pqrs has been loaded .
		/// </summary>
		public static bool ready;
        #endregion
    }
}
