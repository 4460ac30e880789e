using VelteRix;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace ElteVel
{
    /// <summary>
    /// class to initialize and store a UI child with properties to access, update, and store information about specific UI elements if desired.
    /// </summary>
    public class ControlSettings
    {
        #region Data

        protected readonly object ctrlStngsListLockObj = new object();
        /// <summary>
        /// The lock covers only reading or swapping the reference. Callers enumerate the returned
        /// list without it.
        /// </summary>
        public List<ControlSettings> CtrlStngsList {
            get
            {
                lock (ctrlStngsListLockObj)
                {
                    return ctrlStngsList;
                }
            }
            set
            {
                lock (ctrlStngsListLockObj)
                {
                    ctrlStngsList = value;
                }
            }
        }

        //this is a list containing child nodes of type ControlSettings; same as this class. this is so this ControlSettings can act as a UI tree with all control settings being nested within the this class as a tree structure.
        //you can build out a structure for your UI elements with the proper children by setting this.
        protected List<ControlSettings> ctrlStngsList;


        public string name;
        public object control;
        public bool? enabled, visible;

        protected ControlSettings() { }

        public ControlSettings(string name)
            : this(name, null)
        {
            this.name = name;
        }

        public ControlSettings(string name, object control)
            : this(name, control, null, null)
        { }

        public ControlSettings(string name, bool? enabled, bool? visible)
            : this(name, null, enabled, visible)
        { }

        ControlSettings(string name, object control, bool? enabled, bool? visible)
            : this()
        { this.name = name; this.control = control; this.enabled = enabled; this.visible = visible; }
        #endregion

        #region Init

        /// <summary>
        /// Merges other's tree into this one by name, recursing into each match. Children of other
        /// with no match here are skipped and nothing is added. This node's lock is taken before
        /// other's.
        /// </summary>
        protected void setFromOther(ControlSettings other)
        {
            if (other == null || object.ReferenceEquals(this, other)) return;

            lock (ctrlStngsListLockObj)
            {
                if (!ValneVo.NotNullOrEmpty(ctrlStngsList)) return;

                lock (other.ctrlStngsListLockObj)
                {
                    if (!ValneVo.NotNullOrEmpty(other.ctrlStngsList)) return;

                    foreach (ControlSettings child in other.ctrlStngsList)
                    {
                        ControlSettings matched = ValneVo.SearchList_GetFirstMatching(child, ctrlStngsList, CompareName());

                        if (matched == null) { continue; }

                        // Null is copied too, so an unset flag in other clears the matched node's
                        // flag.
                        matched.enabled = child.enabled;
                        matched.visible = child.visible;
                        matched.setFromOther(child);
                    }
                }
            }
        }
        #endregion

        #region Update UI

        /// <summary>
        /// Applies each child's flags to its control and then recurses. A null flag leaves the
        /// control's current value. Any other kind of control object is skipped, but its children
        /// are still processed. The lock is held across the whole subtree.
        /// </summary>
        protected void baseUpdateUI()
        {
            lock (ctrlStngsListLockObj)
            {
                if (!ValneVo.NotNullOrEmpty(ctrlStngsList)) return;

                foreach (ControlSettings child in ctrlStngsList)
                {
                    if (child.control != null)
                    {
                        if (child.control is Control)
                        {
                            Control ctrl = (Control)child.control;
                            if (child.enabled.HasValue)
                                ctrl.Enabled = child.enabled.Value;
                            if (child.visible.HasValue)
                                ctrl.Visible = child.visible.Value;
                        }

                        // ToolStripMenuItem is not a Control, so it needs its own branch.
                        if (child.control is ToolStripMenuItem)
                        {
                            ToolStripMenuItem mnuItem = (ToolStripMenuItem)child.control;
                            if (child.enabled.HasValue)
                                mnuItem.Enabled = child.enabled.Value;
                            if (child.visible.HasValue)
                                mnuItem.Visible = child.visible.Value;
                        }
                    }

                    child.baseUpdateUI();
                }
            }
        }
        #endregion

        #region Other
        static IComparer<ControlSettings> NameComparer;
        public static IComparer<ControlSettings> CompareName()
        {
            if (NameComparer == null)
                NameComparer = new ComparerClasses.CompareName();

            return NameComparer;
        }

        /// <summary>
        /// Each child is sorted while this node's lock is held. Lookups and sorted inserts rely on
        /// every level being in name order.
        /// </summary>
        protected void sort()
        {
            lock (ctrlStngsListLockObj)
            {
                ValneVo.Sort<ControlSettings>(ref ctrlStngsList, CompareName());

                if (ValneVo.NotNullOrEmpty(ctrlStngsList))
                {
                    //if this list has child nodes, sort each
                    foreach (var child in ctrlStngsList)
                        child.sort();
                }
            }
        }

        private ControlSettings getMatchingControlSettings(ControlSettings controlSettings)
        {
            if (controlSettings == null) return null;
            if (string.IsNullOrEmpty(controlSettings.name)) return null;

            ControlSettings matchingControlSettings = null;

            lock (ctrlStngsListLockObj)
            {
                matchingControlSettings = ValneVo.SearchList_GetFirstMatching(controlSettings, ctrlStngsList, CompareName());
            }

            return matchingControlSettings;
        }

        /// <summary>
        /// A node whose name already exists at this level is ignored. New nodes are inserted in
        /// name order so the list stays sorted.
        /// </summary>
        public void addControlSettings(ControlSettings controlSettings)
        {
            if (controlSettings == null || getMatchingControlSettings(controlSettings) != null)
                return;
    

            lock (ctrlStngsListLockObj)
            {
                ValneVo.InsertIntoSortedList(ref ctrlStngsList, controlSettings, CompareName());
            }
        }

        /// <summary>
        /// Null fields in the argument leave the match unchanged. The same argument is then passed
        /// to the match's children, which look for a grandchild with that name. Returns null when
        /// no child has the name.
        /// </summary>
        public ControlSettings setControlSettings(ControlSettings controlSettings)
        {
            ControlSettings matchedControlSettings = getMatchingControlSettings(controlSettings);
            if (matchedControlSettings == null)
                return null;

            if (controlSettings.control != null)
                matchedControlSettings.control = controlSettings.control;

            if (controlSettings.enabled != null)
                matchedControlSettings.enabled = controlSettings.enabled;

            if (controlSettings.visible != null)
                matchedControlSettings.visible = controlSettings.visible;

            if (!(ValneVo.NotNullOrEmpty(matchedControlSettings.CtrlStngsList)))
                return matchedControlSettings;

            lock (matchedControlSettings.ctrlStngsListLockObj)
            {
                foreach (ControlSettings child in matchedControlSettings.ctrlStngsList)
                    child.setControlSettings(controlSettings);
            }

            return matchedControlSettings;
        }
        #endregion

        #region Get
        public ControlSettings getControlSettings(string controlName)
        {
            if (string.IsNullOrEmpty(controlName)) return null;

            return getControlSettings(new List<string> { controlName });
        }

        /// <summary>
        /// path lists names from this node downward. For example, {"File", "Save"} finds child
        /// "File", then its child "Save". Any missing or empty name gives null.
        /// </summary>
        public ControlSettings getControlSettings(List<string> path)
        {
            if (!(ValneVo.NotNullOrEmpty(path))) return null;

            return getControlSettings(path, 0);
        }

        private ControlSettings getControlSettings(List<string> path, int pathIndex)
        {
            // A negative or past-the-end index gives null.
            if (!(ValneVo.NotNullOrEmpty(path) && (pathIndex >= 0)) || pathIndex > (path.Count - 1)) return null;

            string controlName = path[pathIndex];
            if (string.IsNullOrEmpty(controlName)) return null;



            //search this list of control settings for the next node of the path
            ControlSettings controlSettings
                = ValneVo.SearchList_GetFirstMatching(new ControlSettings(controlName), ctrlStngsList, CompareName());
            //if there was no match, return null; nothing on the specified path exists.
            if (controlSettings == null)
                return null;

            //otherwise...
            //since an appropriate node of the path was found:
            if (pathIndex == path.Count - 1) //if the node is the last node of the path, return it. job done.
            {
                return controlSettings;
            }
            else //otherwise...
            {   //if the specified node was NOT the last node of the path...

                //just in case, do the range checks...
                //if the current node is at the second to last index of the specified path, this will still work because it will return null if not found. because it's out of range.
                if (pathIndex + 1 > (path.Count - 1)) return null;
                //if the current node is between the second node and the second to last node, just search it's child list.
                if (pathIndex >= 0 && pathIndex < path.Count - 1)
                    return controlSettings.getControlSettings(path, (pathIndex + 1));
                else
                    return null;
            }
        }
        #endregion
        
        #region UI helper methods
        //returns true if a UI object is visible and enabled.
        public static bool IsEnabledAndVisible(ControlSettings controlSettings)
        {
            // Null settings and unset flags both count as enabled and visible.
            if (controlSettings == null) return true;

            bool enabled = true;
            if (controlSettings.enabled != null)
                enabled = (bool)controlSettings.enabled;

            bool visible = true;
            if (controlSettings.visible != null)
                visible = (bool)controlSettings.visible;

            return (enabled && visible);
        }
        #endregion

        #region Other

        public class ComparerClasses
        {
            public class CompareName : IComparer<ControlSettings>
            {
                /// <summary>
                /// A null name sorts before any string. A null node throws.
                /// </summary>
                public int Compare(ControlSettings a, ControlSettings b)
                { return string.Compare(a.name, b.name); }
            }
        }
        #endregion
    }
}
