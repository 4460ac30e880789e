/*
 * Compares two Windows Forms control trees, an A side and a B side, to find which input controls
 * hold different values, and then helps show those differences. getChanges wraps the two root
 * controls in ControlWrapper objects, pairs them in a ControlWrapperChange and calls init. init
 * checks the value of each editable control, recurses into container controls by pairing their
 * children, and appends every visited pair to one shared list. getChanges then expands
 * state-change controls such as tab controls and grids by cloning pairs and stepping their state
 * index, and keeps only modified pairs. ControlComponent and ControlComponentChange describe and
 * highlight grid rows, cells and list view items, ControlWrapper builds readable location text,
 * the nested comparers order results, and the static helpers walk parent and child chains, toggle
 * enabled state, move focus and marshal calls to the UI thread.
 */
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using static normeto.libs.NORMETOControl;

namespace normeto.libs {
    public class NORMETOControl {
        /// <summary>
        /// Object stored in a control's Tag. setControlDescription takes its description ahead of
        /// any nearby label or the control's own text, and origTagObj keeps whatever the Tag held
        /// before. Dispose passes the tool tip and its timer to helper dispose calls whether or not
        /// they were ever assigned.
        /// </summary>
        public class ControlTag : IDisposable {
            public string description;
            public object origTagObj;
            public ToolTip toolTip;
            public System.Windows.Forms.Timer toolTip_timer;
            public ControlTag() { }
            public ControlTag(string description) {
                this.description = description;
            }
            public ControlTag(string description, object origTagObj) : this() {
                this.description = description;
                this.origTagObj = origTagObj;
            }
            public void Dispose() {
                NORMETOToolTip.Dispose(toolTip, null);
                BasicUtilities.Dispose(toolTip_timer);
            }
        }
        /// <summary>
        /// Comparers over Control used to sort child lists and to find a matching control in
        /// another list. Each Compare forwards to a static CompareStatic, so the same logic can be
        /// called without an instance.
        /// </summary>
        public class ComparerClasses {
            public class CompareName : IComparer<Control> {
                public int Compare(Control a, Control b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Control a, Control b) {
                    // Equal names compare as 0. init uses this comparer to find, for each A child,
                    // the B child to compare it with, so a control renamed between the two trees
                    // is not paired.
                    return NORMETOString.CompareNormal().Compare(a.Name, b.Name);
                }
            }
            public class CompareText : IComparer<Control> {
                public int Compare(Control a, Control b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Control a, Control b) {
                    return NORMETOString.CompareNormal().Compare(a.Text, b.Text);
                }
            }
            public class ComparePath : IComparer<Control> {
                public int Compare(Control a, Control b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Control a, Control b) {
                    // Controls are compared by the whole '-' joined ancestor path from
                    // getPathString. Two controls therefore match only when every ancestor carries
                    // the same name (or, for an unnamed tab page, the same text). translateChanges
                    // relies on this to find the same control in a different tree instance.
                    string pathStrA = getPathString(a);
                    string pathStrB = getPathString(b);
                    return NORMETOString.CompareNormal().Compare(pathStrA, pathStrB);
                }
            }
            /// <summary>
            /// Declared over Object. Because IComparer is contravariant, an instance can still be
            /// stored in the IComparer&lt;Control&gt; field ComparerLocation and returned by
            /// CompareLocation().
            /// </summary>
            public class CompareLocation : IComparer<Object> {
                public int Compare(Object a, Object b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Object a, Object b) {
                    // Arguments that are not controls compare as equal instead of throwing.
                    if (!(a is Control)) return 0;
                    if (!(b is Control)) return 0;
                    Control ctrlA = (Control) a;
                    Control ctrlB = (Control) b;
                    // Two tab pages of the same TabControl are ordered by their index in TabPages
                    // rather than by Location, so the order follows the tab strip.
                    if (a is TabPage && b is TabPage
                        && ctrlA.Parent != null && ctrlB.Parent != null
                        && ctrlA.Parent is TabControl && ctrlB.Parent is TabControl && ctrlA.Parent == ctrlB.Parent) {
                        TabPage tabA = (TabPage) a;
                        TabPage tabB = (TabPage) b;
                        TabControl tabCtrl = (TabControl) ctrlB.Parent;
                        return NORMETOInt.CompareNormal().Compare(tabCtrl.TabPages.IndexOf(tabA), tabCtrl.TabPages.IndexOf(tabB));
                    } else {
                        // Both differences are computed first. Equal location in both axes means
                        // equal, and equal Y falls through to the X order.
                        int locationYDiff = NORMETOInt.CompareNormal().Compare(ctrlA.Location.Y, ctrlB.Location.Y);
                        int locationXDiff = NORMETOInt.CompareNormal().Compare(ctrlA.Location.X, ctrlB.Location.X);
                        if (locationYDiff == 0 && locationXDiff == 0) return 0;
                        if (locationYDiff != 0) {
                            // Rows are detected loosely. If A lies left of B and A's top falls
                            // inside B's vertical span, or the reverse, the two are treated as on
                            // one line and ordered by X; otherwise they are ordered by Y. Example:
                            // A at (10,50), B at (100,40) with height 20. Y differs, but 50 lies
                            // within 40..60 and 10 < 100, so the X result puts A first.
                            if (((ctrlA.Location.X < ctrlB.Location.X && (ctrlA.Location.Y >= ctrlB.Location.Y && ctrlA.Location.Y <= (ctrlB.Location.Y + ctrlB.Size.Height))) || (ctrlB.Location.X < ctrlA.Location.X && (ctrlB.Location.Y >= ctrlA.Location.Y && ctrlB.Location.Y <= (ctrlA.Location.Y + ctrlA.Size.Height))))) {
                                return locationXDiff;
                            } else {
                                return locationYDiff;
                            }
                        } else {
                            return locationXDiff;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Cached comparer instances returned by CompareName, CompareText, ComparePath and
        /// CompareLocation further down. Each is created on its first request, without locking.
        /// </summary>
        private static IComparer<Control> ComparerName;
        private static IComparer<Control> ComparerText;
        private static IComparer<Control> ComparerPath;
        private static IComparer<Control> ComparerLocation;
        /// <summary>
        /// Pairs the A-side and B-side wrappers of one control and records the result of comparing
        /// them. a is null when the control exists only in B, and b is null when it exists only in
        /// A. clone, incrementStateCtrlIndex and setState require b to be set. ctrlCompChangeList
        /// holds row and cell level differences for grids and list views.
        /// </summary>
        public class ControlWrapperChange {
            public NORMETOControl.ControlWrapper a;
            public NORMETOControl.ControlWrapper b;
            public List<ControlComponentChange> ctrlCompChangeList;
            /// <summary>
            /// Flags set by init. isStateChangeCtrl is set when the state-change interface claims
            /// either side. canDetectChange is set when B's control is one of the compared input
            /// types. isParentTypeCtrl is set when children were recursed. dataModified is set when
            /// values differ. display is copied from dataModified, and getChanges uses it to keep
            /// entries.
            /// </summary>
            public bool isStateChangeCtrl;
            public bool canDetectChange;
            public bool isParentTypeCtrl;
            public bool dataModified;
            public bool display;
            /// <summary>
            /// Starts with every flag false and no component changes; init fills them in as it
            /// compares.
            /// </summary>
            public ControlWrapperChange(NORMETOControl.ControlWrapper a, NORMETOControl.ControlWrapper b, List<ControlComponentChange> ctrlCompChangeList) : this(a, b, ctrlCompChangeList, false, false, false, false, false) { }
            public ControlWrapperChange(NORMETOControl.ControlWrapper a, NORMETOControl.ControlWrapper b, List<ControlComponentChange> ctrlCompChangeList, bool isStateChangeCtrl, bool canDetectChange, bool isParentTypeCtrl, bool dataModified, bool display) {
                this.a = a;
                this.b = b;
                this.ctrlCompChangeList = ctrlCompChangeList;
                this.isStateChangeCtrl = isStateChangeCtrl;
                this.canDetectChange = canDetectChange;
                this.isParentTypeCtrl = isParentTypeCtrl;
                this.dataModified = dataModified;
                this.display = display;
            }
            public override string ToString() {
                // Shows the A control's path when there is one, otherwise B's. The fixed text is
                // returned only when neither wrapper holds a control.
                if ((a == null || a.ctrl == null) && (b == null || b.ctrl == null)) return "No Controls Set";
                if (a != null && a.ctrl != null) {
                    return a.ToString();
                } else {
                    return b.ToString();
                }
            }
            /// <summary>
            /// Copies both wrappers but not the flags or the component change list. The clone has
            /// to go through init again, which is what getChanges does after stepping its state
            /// index.
            /// </summary>
            public ControlWrapperChange clone() {
                NORMETOControl.ControlWrapper cloneA = null;
                if (a != null) cloneA = a.clone();
                NORMETOControl.ControlWrapper cloneB = b.clone();
                return new NORMETOControl.ControlWrapperChange(cloneA, cloneB, null);
            }
            /// <summary>
            /// Steps the state index on both sides, but only B's result is returned. getChanges
            /// ends its expansion loop when that result is false.
            /// </summary>
            public bool incrementStateCtrlIndex() {
                if (a != null) a.incrementStateCtrlIndex();
                return b.incrementStateCtrlIndex();
            }
            public void setState() {
                if (a != null) a.setState();
                b.setState();
            }
            /// <summary>
            /// Convenience overload for callers that do not need the flat list of visited pairs.
            /// </summary>
            public void init(bool getSub, NORMETOControl.ControlWrapper parentACtrlWrap, NORMETOControl.ControlWrapper parentBCtrlWrap, Control ctrlAParentCtrl, Control ctrlBParentCtrl, Control ctrlAOriginalParentCtrl, Control ctrlBOriginalParentCtrl, I_AuditLog_StateChangeControl stateChangeCtrl, ThreadWrapper bwWrap) {
                List<ControlWrapperChange> changeList = null;
                init(getSub, parentACtrlWrap, parentBCtrlWrap, ctrlAParentCtrl, ctrlBParentCtrl, ctrlAOriginalParentCtrl, ctrlBOriginalParentCtrl, stateChangeCtrl, ref changeList, bwWrap);
            }
            public void init(bool getSub, NORMETOControl.ControlWrapper parentACtrlWrap, NORMETOControl.ControlWrapper parentBCtrlWrap, Control ctrlAParentCtrl, Control ctrlBParentCtrl, Control ctrlAOriginalParentCtrl, Control ctrlBOriginalParentCtrl, I_AuditLog_StateChangeControl stateChangeCtrl, ref List<ControlWrapperChange> changeList, ThreadWrapper bwWrap) {
                // A cancelled worker stops the walk before this pair is recorded, so its children
                // are never visited either.
                if (ThreadWrapper.cancelled(bwWrap)) return;
                // Every visited pair is appended to the shared list, modified or not, in
                // depth-first order with each parent before its children. getChanges later
                // searches this list for state controls and then filters it.
                ValneVo.Add(ref changeList, this);
                // Component differences from an earlier pass are dropped before the comparison is
                // redone.
                ctrlCompChangeList = null;
                isStateChangeCtrl = false;
                // With no interface, as when getChanges re-checks cloned pairs, isStateChangeCtrl
                // stays false and the wrappers keep the state fields they already hold.
                if (stateChangeCtrl != null) {
                    isStateChangeCtrl = ((a != null && a.ctrl != null && stateChangeCtrl.isStateChangeCtrl(a)) || (b != null && b.ctrl != null && stateChangeCtrl.isStateChangeCtrl(b)));
                    if (a != null && a.ctrl != null) stateChangeCtrl.setStateChangeCtrl(a);
                    if (b != null && b.ctrl != null) stateChangeCtrl.setStateChangeCtrl(b);
                }
                // The comparison is driven by the type of B's control. Without a B control the
                // pair is recorded, but nothing is compared and nothing is recursed.
                if (b == null || b.ctrl == null) return;
                // Read-only text boxes are never marked modified. With no matching A text box, any
                // non-empty B text counts as a change: a new field holding "x" is modified, while
                // an empty one is not.
                if (b.ctrl is TextBoxBase) {
                    canDetectChange = true;
                    TextBoxBase txtBaseB = (TextBoxBase) b.ctrl;
                    if (!txtBaseB.ReadOnly) {
                        if (a != null && a.ctrl != null && a.ctrl is TextBoxBase) {
                            TextBoxBase txtBaseA = (TextBoxBase) a.ctrl;
                            dataModified = !(txtBaseA.Text.Equals(txtBaseB.Text));
                        } else {
                            dataModified = !txtBaseB.Text.Equals(string.Empty);
                        }
                    }
                } else if (b.ctrl is ComboBox) {
                    canDetectChange = true;
                    ComboBox txtBaseB = (ComboBox) b.ctrl;
                    if (a != null && a.ctrl != null && a.ctrl is ComboBox) {
                        ComboBox txtBaseA = (ComboBox) a.ctrl;
                        // Selected item text is compared when both sides have plain (non
                        // DataRowView) items and at least one is selected. A DataRowView on either
                        // side, or no selection on both, falls back to SelectedValue, and then to
                        // Text when both values are null. Example: A selects "Red" and B selects
                        // nothing; neither item is a DataRowView and they are not both null, so
                        // dataModified becomes true.
                        if (!((txtBaseA.SelectedItem == null && txtBaseB.SelectedItem == null) || (txtBaseA.SelectedItem != null && txtBaseA.SelectedItem is DataRowView) || (txtBaseB.SelectedItem != null && txtBaseB.SelectedItem is DataRowView))) {
                            if (txtBaseA.SelectedItem != null && txtBaseB.SelectedItem != null) {
                                dataModified = !txtBaseA.SelectedItem.ToString().Equals(txtBaseB.SelectedItem.ToString());
                            } else {
                                dataModified = true;
                            }
                        } else if (txtBaseA.SelectedValue != null || txtBaseB.SelectedValue != null) {
                            dataModified = !object.Equals(txtBaseA.SelectedValue, txtBaseB.SelectedValue);
                        } else {
                            dataModified = !txtBaseA.Text.Equals(txtBaseB.Text);
                        }
                    } else {
                        // With no A combo box, B counts as changed when it has any text or any
                        // selected item.
                        dataModified = !txtBaseB.Text.Equals(string.Empty) || txtBaseB.SelectedItem != null;
                    }
                } else if (b.ctrl is CheckBox) {
                    canDetectChange = true;
                    CheckBox checkBoxB = (CheckBox) b.ctrl;
                    if (a != null && a.ctrl != null && a.ctrl is CheckBox) {
                        CheckBox checkBoxA = (CheckBox) a.ctrl;
                        dataModified = !(checkBoxA.Checked.Equals(checkBoxB.Checked));
                    } else {
                        dataModified = checkBoxB.Checked;
                    }
                } else if (b.ctrl is DateTimePicker) {
                    canDetectChange = true;
                    DateTimePicker dTPB = (DateTimePicker) b.ctrl;
                    if (a != null && a.ctrl != null && a.ctrl is DateTimePicker) {
                        DateTimePicker dTPA = (DateTimePicker) a.ctrl;
                        dataModified = !(dTPA.Text.Equals(dTPB.Text) && dTPA.Checked.Equals(dTPB.Checked));
                    }
                } else if (b.ctrl is NumericUpDown) {
                    canDetectChange = true;
                    NumericUpDown numUpDnB = (NumericUpDown) b.ctrl;
                    if (a != null && a.ctrl != null && a.ctrl is NumericUpDown) {
                        NumericUpDown numUpDnA = (NumericUpDown) a.ctrl;
                        dataModified = !(numUpDnA.Value.Equals(numUpDnB.Value));
                    } else {
                        dataModified = !numUpDnB.Value.Equals(numUpDnB.Minimum);
                    }
                } else if (b.ctrl is RadioButton) {
                    canDetectChange = true;
                    RadioButton radioBtnB = (RadioButton) b.ctrl;
                    if (a != null && a.ctrl != null && a.ctrl is RadioButton) {
                        RadioButton radioBtnA = (RadioButton) a.ctrl;
                        dataModified = !(radioBtnA.Checked.Equals(radioBtnB.Checked));
                    }
                } else if (b.ctrl is DataGridView) {
                    canDetectChange = true;
                    DataGridView dataGridViewB = (DataGridView) b.ctrl;
                    DataGridView dataGridViewA = null;
                    if (a != null && a.ctrl != null && a.ctrl is DataGridView) dataGridViewA = (DataGridView) a.ctrl;
                    NORMETODataGridView.getChanges(dataGridViewA, dataGridViewB, this, ref this.ctrlCompChangeList, bwWrap);
                    dataModified = ValneVo.NotNullOrEmpty(ctrlCompChangeList);
                } else if (b.ctrl is ListView) {
                    canDetectChange = true;
                    ListView listViewB = (ListView) b.ctrl;
                    ListView listViewA = null;
                    if (a != null && a.ctrl != null && a.ctrl is ListView) listViewA = (ListView) a.ctrl;
                    NORMETOListView.getChanges(listViewA, listViewB, this, ref this.ctrlCompChangeList, bwWrap);
                    dataModified = ValneVo.NotNullOrEmpty(ctrlCompChangeList);
                }
                // display mirrors dataModified here. Only getChanges decides later which entries
                // survive.
                this.display = dataModified;
                // Containers are recursed only when getSub is true. getChanges passes false when
                // it re-checks cloned pairs, so their subtrees are not added a second time.
                if (getSub && ((b.ctrl is Form || b.ctrl is UserControl || b.ctrl is Panel || b.ctrl is GroupBox || b.ctrl is TabControl || b.ctrl is TabPage || b.ctrl is SplitContainer))) {
                    isParentTypeCtrl = true;
                    bool hasSplitContainer = false;
                    // Children are paired by Text inside a TabControl (its tab pages) and by Name
                    // in other containers. When either side is a SplitContainer, comp stays null
                    // and children are paired by their position in the gathered lists.
                    IComparer<Control> comp = null;
                    Control firstCtrl = null;
                    if (a != null && a.ctrl != null) {
                        firstCtrl = a.ctrl;
                        if (a.ctrl is TabControl) {
                            comp = CompareText();
                        } else if (a.ctrl is SplitContainer) {
                            hasSplitContainer = true;
                        }
                    }
                    Control secondCtrl = null;
                    if (b != null && b.ctrl != null) {
                        secondCtrl = b.ctrl;
                        if (comp == null && b.ctrl is TabControl) {
                            comp = CompareText();
                        }
                        if(!hasSplitContainer && b.ctrl is SplitContainer) {
                            hasSplitContainer = true;
                        }
                    }
                    if (comp == null && !hasSplitContainer) comp = CompareName();
                    List<Control> firstSubCtrlList = null;
                    // Only direct children of the listed types are gathered, because noSub is
                    // true. Deeper levels are reached by the recursive init calls at the end.
                    // SplitterPanel derives from Panel, so the two halves of a SplitContainer are
                    // gathered as children.
                    getAllSubControls(firstCtrl, getChangesCtrlTypeList, ref firstSubCtrlList, true, bwWrap);
                    ValneVo.Sort(ref firstSubCtrlList, comp);
                    List<Control> secondSubCtrlList = null;
                    getAllSubControls(secondCtrl, getChangesCtrlTypeList, ref secondSubCtrlList, true, bwWrap);
                    ValneVo.Sort(ref secondSubCtrlList, comp);
                    List<ControlWrapperChange> subCtrlWrapChangeList = null;
                    // With both lists filled, each A child gets a pair whose B side is its match,
                    // or null. B children not matched by reference are then added as B-only pairs.
                    // Example: A has txtName and txtAge, and B has txtName and txtCity. The pairs
                    // are (txtName, txtName), (txtAge, null) and (null, txtCity).
                    if (ValneVo.NotNullOrEmpty(firstSubCtrlList) && ValneVo.NotNullOrEmpty(secondSubCtrlList)) {
                        List<Control> tempSecondSubCtrlList = null;
                        for (int i = 0; i < firstSubCtrlList.Count; i++) {
                            Control subCtrlA = firstSubCtrlList[i];
                            // Child wrappers reuse the parent wrapper and parent controls passed
                            // into the top-level call, not this pair's own wrappers, so every
                            // level of the walk shares the same parentCtrlWrap and parentCtrl.
                            NORMETOControl.ControlWrapper subCtrlAWrap = new NORMETOControl.ControlWrapper(a != null ? a.parentColl : null, parentACtrlWrap, subCtrlA, null, ctrlAParentCtrl, ctrlAOriginalParentCtrl, null, null);
                            NORMETOControl.ControlWrapper subCtrlBWrap = null;
                            Control subCtrlB = null;
                            if (comp != null) subCtrlB = ValneVo.SearchList_GetFirstMatching(subCtrlA, secondSubCtrlList, comp);
                            else if (comp == null && i < ValneVo.getCount(secondSubCtrlList)) subCtrlB = secondSubCtrlList[i];
                            if (subCtrlB != null) {
                                subCtrlBWrap = new NORMETOControl.ControlWrapper(b != null ? b.parentColl : null, parentBCtrlWrap, subCtrlB, null, ctrlBParentCtrl, ctrlBOriginalParentCtrl, null, null);
                                ValneVo.Add(ref tempSecondSubCtrlList, subCtrlB);
                            }
                            ControlWrapperChange subCtrlWrapChange = new NORMETOControl.ControlWrapperChange(subCtrlAWrap, subCtrlBWrap, null);
                            ValneVo.Add(ref subCtrlWrapChangeList, subCtrlWrapChange);
                        }
                        // Reference checks against the matched list find the B children that no A
                        // child claimed.
                        foreach (Control tempSubCtrl in secondSubCtrlList) {
                            if (ValneVo.ContainsReference(tempSecondSubCtrlList, tempSubCtrl)) continue;
                            NORMETOControl.ControlWrapper tempSubCtrlWrap = new NORMETOControl.ControlWrapper(b != null ? b.parentColl : null, parentBCtrlWrap, tempSubCtrl, null, ctrlBParentCtrl, ctrlBOriginalParentCtrl, null, null);
                            NORMETOControl.ControlWrapperChange subCtrlWrapChange = new NORMETOControl.ControlWrapperChange(null, tempSubCtrlWrap, null);
                            ValneVo.Add(ref subCtrlWrapChangeList, subCtrlWrapChange);
                        }
                    } else if (ValneVo.NotNullOrEmpty(firstSubCtrlList)) {
                        foreach (Control tempSubCtrl in firstSubCtrlList) {
                            NORMETOControl.ControlWrapper subCtrlAWrap = new NORMETOControl.ControlWrapper(a != null ? a.parentColl : null, parentACtrlWrap, tempSubCtrl, null, ctrlAParentCtrl, ctrlAOriginalParentCtrl, null, null);
                            NORMETOControl.ControlWrapperChange subCtrlWrapChange = new NORMETOControl.ControlWrapperChange(subCtrlAWrap, null, null);
                            ValneVo.Add(ref subCtrlWrapChangeList, subCtrlWrapChange);
                        }
                    } else if (ValneVo.NotNullOrEmpty(secondSubCtrlList)) {
                        foreach (Control tempSubCtrl in secondSubCtrlList) {
                            NORMETOControl.ControlWrapper subCtrlBWrap = new NORMETOControl.ControlWrapper(b != null ? b.parentColl : null, parentBCtrlWrap, tempSubCtrl, null, ctrlBParentCtrl, ctrlBOriginalParentCtrl, null, null);
                            NORMETOControl.ControlWrapperChange subCtrlWrapChange = new NORMETOControl.ControlWrapperChange(null, subCtrlBWrap, null);
                            ValneVo.Add(ref subCtrlWrapChangeList, subCtrlWrapChange);
                        }
                    }
                    // Children are initialised only after all pairs at this level exist. Each
                    // child and its whole subtree are therefore appended before the next sibling.
                    if (ValneVo.NotNullOrEmpty(subCtrlWrapChangeList)) {
                        foreach (ControlWrapperChange subCtrlWrapChange in subCtrlWrapChangeList) {
                            subCtrlWrapChange.init(true, parentACtrlWrap, parentBCtrlWrap, ctrlAParentCtrl, ctrlBParentCtrl, ctrlAOriginalParentCtrl, ctrlBOriginalParentCtrl, stateChangeCtrl, ref changeList, bwWrap);
                        }
                    }
                }
            }
            /// <summary>
            /// Types gathered as children during recursion: the compared input types plus the
            /// container types init recurses into. getAllSubControls tests membership with
            /// IsAssignableFrom, so subclasses such as TextBox, RichTextBox or a derived Panel also
            /// qualify.
            /// </summary>
            private static List<Type> getChangesCtrlTypeList = new List<Type>() { typeof(TextBoxBase), typeof(ComboBox), typeof(CheckBox), typeof(DateTimePicker), typeof(NumericUpDown), typeof(RadioButton), typeof(DataGridView), typeof(ListView), typeof(TabControl), typeof(Form), typeof(UserControl), typeof(Panel), typeof(GroupBox), typeof(TabControl), typeof(TabPage), typeof(SplitContainer) };
            private static IComparer<ControlWrapperChange> ComparerLocationAndStateCtrl = null;
            /// <summary>
            /// Each accessor creates its comparer on first use and returns the cached instance
            /// afterwards.
            /// </summary>
            public static IComparer<ControlWrapperChange> CompareLocationAndStateCtrl() {
                if (ComparerLocationAndStateCtrl == null) ComparerLocationAndStateCtrl = new ControlWrapperChange.ComparerClasses.CompareLocationAndStateCtrl();
                return ComparerLocationAndStateCtrl;
            }
            private static IComparer<ControlWrapperChange> ComparerParentControlName = null;
            public static IComparer<ControlWrapperChange> CompareParentControlName() {
                if (ComparerParentControlName == null) ComparerParentControlName = new ControlWrapperChange.ComparerClasses.CompareParentControlName();
                return ComparerParentControlName;
            }
            public class ComparerClasses {
                /// <summary>
                /// Orders change pairs by their B wrappers only, so every pair being sorted needs a
                /// B wrapper.
                /// </summary>
                public class CompareLocationAndStateCtrl : IComparer<ControlWrapperChange> {
                    public int Compare(ControlWrapperChange a, ControlWrapperChange b) {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(ControlWrapperChange a, ControlWrapperChange b) {
                        return NORMETOControl.ControlWrapper.CompareLocationAndStateCtrl().Compare(a.b, b.b);
                    }
                }
                /// <summary>
                /// Orders change pairs by the name of the B wrapper's parent control, with pairs
                /// that have no parent control first.
                /// </summary>
                public class CompareParentControlName : IComparer<ControlWrapperChange> {
                    public int Compare(ControlWrapperChange a, ControlWrapperChange b) {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(ControlWrapperChange a, ControlWrapperChange b) {
                        return NORMETOControl.ControlWrapper.CompareParentControlName().Compare(a.b, b.b);
                    }
                }
            }
        }
        /// <summary>
        /// Groups components that belong to one wrapped control, together with the highlight panel
        /// and the location and description text shown for them.
        /// </summary>
        public class ControlComponentCollection {
            public NORMETOControl.ControlWrapper parentCtrlWrap;
            public List<ControlComponent> list;
            public Panel highlightPanel;
            public string location;
            public string description;
            public ControlComponentCollection(NORMETOControl.ControlWrapper parentCtrlWrap, List<ControlComponent> list) : this(parentCtrlWrap, list, null, null, null) { }
            public ControlComponentCollection(NORMETOControl.ControlWrapper parentCtrlWrap, List<ControlComponent> list, Panel highlightPanel, string location, string description) {
                this.parentCtrlWrap = parentCtrlWrap;
                this.list = list;
                this.highlightPanel = highlightPanel;
                this.location = location;
                this.description = description;
            }
        }
        /// <summary>
        /// One sub-element of a grid or list view. component holds a DataGridViewRow, a
        /// DataGridViewCell, a ListViewItem, or, for a list view sub item, a Point whose X is the
        /// column and Y the item index. index keeps the row or column position, so highlight can
        /// find the element again after the stored row or cell has left its grid.
        /// </summary>
        public class ControlComponent {
            public enum ComponentType {
                None = 0,
                DataGridViewRow = 1,
                DataGridViewCell = 2,
                ListViewItem = 3,
                ListViewSubItem = 4
            }
            public NORMETOControl.ControlWrapper parentCtrlWrap;
            /// <summary>
            /// Row component that owns a cell component. highlight uses its index to find the live
            /// row when the stored cell has left its grid.
            /// </summary>
            public ControlComponent parentCtrlComp;
            public ComponentType componentType;
            public object component;
            public int index;
            public bool isHighlighted;
            /// <summary>
            /// Colour saved by highlight(true) and written back by highlight(false).
            /// </summary>
            public Color originalBackColor;
            private static IComparer<ControlComponent> ComparerIndex;
            public ControlComponent(NORMETOControl.ControlWrapper parentCtrlWrap, ComponentType componentType, object component, int index) {
                this.parentCtrlWrap = parentCtrlWrap;
                this.componentType = componentType;
                this.component = component;
                this.index = index;
            }
            /// <summary>
            /// The new component refers to the same row, cell, item or point. parentCtrlComp,
            /// isHighlighted and originalBackColor are not carried over.
            /// </summary>
            public ControlComponent clone() {
                return new ControlComponent(parentCtrlWrap, componentType, component, index);
            }
            /// <summary>
            /// Appends a short token such as Row3 or Cell2 to sb, joined by '-' to anything already
            /// there. ControlComponentChange asks parent components first, so the result reads like
            /// Row3-Cell2. A null component adds nothing and leaves sb unchanged.
            /// </summary>
            public void getDescriptionStr(ref StringBuilder sb) {
                if (component == null) return;
                if (sb == null) sb = new StringBuilder();
                if (!sb.ToString().Equals(string.Empty)) sb.Append("-");
                if (componentType.Equals(ComponentType.DataGridViewRow)) {
                    DataGridViewRow row = (DataGridViewRow) component;
                    sb.Append("Row").Append(row.Index);
                } else if (componentType.Equals(ComponentType.DataGridViewCell)) {
                    DataGridViewCell cell = (DataGridViewCell) component;
                    sb.Append("Cell").Append(cell.ColumnIndex);
                } else if (componentType.Equals(ComponentType.ListViewItem)) {
                    ListViewItem lvi = (ListViewItem) component;
                    string str = null;
                    // The item's Index is read inside UIHelper.UIThreadInvokeSync on the owning
                    // list view, and only a non-empty result is appended.
                    UIHelper.UIThreadInvokeSync(lvi.ListView, () => {
                        str = new StringBuilder().Append("Row").Append(lvi.Index).ToString();
                    });
                    if (!string.IsNullOrEmpty(str)) sb.Append(str);
                } else if (componentType.Equals(ComponentType.ListViewSubItem)) {
                    Point lvsi = (Point) component;
                    sb.Append("Cell").Append(lvsi.X);
                }
            }
            /// <summary>
            /// Colours the component red, or restores its saved colour, and scrolls it into view. A
            /// row or cell that no longer belongs to a grid is looked up again by index in the
            /// wrapper's grid, and the stored component is replaced so later calls work on the live
            /// object.
            /// </summary>
            public void highlight(bool highlight) {
                if (component == null) return;
                if (componentType.Equals(ComponentType.DataGridViewRow)) {
                    DataGridViewRow row = (DataGridViewRow) component;
                    // A row still attached to a grid is scrolled to by its first cell. Otherwise
                    // the stored index is tried against the wrapper's grid.
                    if (row.DataGridView != null) row.DataGridView.FirstDisplayedCell = row.Cells[0];
                    else if (index > -1 && parentCtrlWrap != null && parentCtrlWrap.ctrl != null && parentCtrlWrap.ctrl is DataGridView) {
                        DataGridView dataGridView = (DataGridView) parentCtrlWrap.ctrl;
                        // The index must be in range. Example: index 5 with 3 rows fails this
                        // check, so the detached row itself is recoloured and nothing is scrolled.
                        if (dataGridView.Rows != null && dataGridView.Rows.Count > 0 && index < dataGridView.Rows.Count) {
                            row = dataGridView.Rows[index];
                            component = row;
                            dataGridView.FirstDisplayedCell = row.Cells[0];
                        }
                    }
                    foreach (DataGridViewCell cell in row.Cells) {
                        if (highlight) {
                            originalBackColor = cell.Style.BackColor;
                            cell.Style.BackColor = Color.Red;
                        } else cell.Style.BackColor = originalBackColor;
                    }
                } else if (componentType.Equals(ComponentType.DataGridViewCell)) {
                    DataGridViewCell cell = (DataGridViewCell) component;
                    // A cell still in a grid is scrolled to directly. Otherwise the parent row
                    // component's index picks the row and this component's index picks the column.
                    if (cell.DataGridView != null) cell.DataGridView.FirstDisplayedCell = cell;
                    else if (parentCtrlWrap != null && parentCtrlWrap.ctrl != null && parentCtrlWrap.ctrl is DataGridView && parentCtrlComp != null && parentCtrlComp.index > -1 && parentCtrlComp.component != null && parentCtrlComp.component is DataGridViewRow) {
                        DataGridView dataGridView = (DataGridView) parentCtrlWrap.ctrl;
                        if (dataGridView.Rows != null && dataGridView.Rows.Count > 0 && parentCtrlComp.index < dataGridView.Rows.Count) {
                            DataGridViewRow row = dataGridView.Rows[parentCtrlComp.index];
                            parentCtrlComp.component = row;
                            if (index > -1 && index < row.Cells.Count) {
                                cell = row.Cells[index];
                                component = cell;
                                dataGridView.FirstDisplayedCell = cell;
                            }
                        }
                    }
                    // Only this one cell is coloured, not the rest of its row.
                    if (highlight) {
                        originalBackColor = cell.Style.BackColor;
                        cell.Style.BackColor = Color.Red;
                    } else cell.Style.BackColor = originalBackColor;
                } else if (componentType.Equals(ComponentType.ListViewItem)) {
                    ListViewItem lvi = (ListViewItem) component;
                    // Sub items take their own colours only while UseItemStyleForSubItems is off.
                    lvi.UseItemStyleForSubItems = false;
                    for (int i = 0; i < lvi.SubItems.Count; i++) {
                        if (highlight) {
                            originalBackColor = lvi.SubItems[i].BackColor;
                            lvi.SubItems[i].BackColor = Color.Red;
                            lvi.Selected = true;
                            lvi.EnsureVisible();
                        } else lvi.SubItems[i].BackColor = originalBackColor;
                    }
                    // Selection is used to bring the item into view, and afterwards every selected
                    // item in the list is deselected, leaving the colour as the only mark.
                    if (lvi.ListView != null && lvi.ListView.SelectedItems != null && lvi.ListView.SelectedItems.Count > 0) {
                        foreach (ListViewItem lvi2 in lvi.ListView.SelectedItems) lvi2.Selected = false;
                    }
                } else if (componentType.Equals(ComponentType.ListViewSubItem)) {
                    // Requires the wrapper's control to be a ListView. Point.Y indexes Items and
                    // Point.X indexes that item's SubItems.
                    ListView listView = (ListView) parentCtrlWrap.ctrl;
                    Point lvsi = (Point) component;
                    listView.Items[lvsi.Y].UseItemStyleForSubItems = false;
                    if (highlight) {
                        listView.Items[lvsi.Y].SubItems[lvsi.X].BackColor = Color.Red;
                        listView.Items[lvsi.Y].Selected = true;
                        listView.Items[lvsi.Y].EnsureVisible();
                    } else listView.Items[lvsi.Y].SubItems[lvsi.X].BackColor = originalBackColor;
                    if (listView.SelectedItems != null && listView.SelectedItems.Count > 0) {
                        foreach (ListViewItem lvi in listView.SelectedItems) lvi.Selected = false;
                    }
                }
                // Recorded for every component type, including when the component was left
                // unchanged because no live row or cell was found.
                isHighlighted = highlight;
            }
            public class ComparerClasses {
                public class CompareIndex : IComparer<ControlComponent> {
                    public int Compare(ControlComponent a, ControlComponent b) {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(ControlComponent a, ControlComponent b) {
                        return NORMETOInt.CompareNormal().Compare(a.index, b.index);
                    }
                }
            }
            public static IComparer<ControlComponent> CompareIndex() {
                if (ComparerIndex == null) ComparerIndex = new ControlComponent.ComparerClasses.CompareIndex();
                return ComparerIndex;
            }
        }
        /// <summary>
        /// Pairs the A-side and B-side components of one grid or list view difference.
        /// parentCtrlWrapChange is the control-level pair it belongs to, parentCtrlCompChange links
        /// a cell change to its row change, and subCtrlCompChangeList holds nested changes.
        /// </summary>
        public class ControlComponentChange {
            public ControlComponent a;
            public ControlComponent b;
            public ControlWrapperChange parentCtrlWrapChange;
            public ControlComponentChange parentCtrlCompChange;
            public List<ControlComponentChange> subCtrlCompChangeList;
            public bool hidden;
            private static IComparer<ControlComponentChange> ComparerIndex;
            public ControlComponentChange(ControlComponent a, ControlComponent b, ControlWrapperChange parentCtrlWrapChange, ControlComponentChange parentCtrlCompChange, bool hidden) {
                this.a = a;
                this.b = b;
                this.parentCtrlWrapChange = parentCtrlWrapChange;
                this.parentCtrlCompChange = parentCtrlCompChange;
                this.hidden = hidden;
            }
            /// <summary>
            /// The components are copied, but the parent links are shared with the original, so a
            /// clone still reports the same location and ancestor tokens.
            /// </summary>
            public ControlComponentChange clone() {
                ControlComponent cloneA = null;
                if (a != null) cloneA = a.clone();
                ControlComponent cloneB = null;
                if (b != null) cloneB = b.clone();
                return new ControlComponentChange(cloneA, cloneB, this.parentCtrlWrapChange, this.parentCtrlCompChange, this.hidden);
            }
            /// <summary>
            /// Highlights or restores whichever sides exist.
            /// </summary>
            public void highlight(bool highlight) {
                if (a != null) a.highlight(highlight);
                if (b != null) b.highlight(highlight);
            }
            /// <summary>
            /// Builds the text from the B wrapper of the owning control change after refreshing it
            /// with setControlDescription. Example: location "Details - Address" and description
            /// "Street" give "Details - Address-Street". When a parent change is set, its b must be
            /// non-null.
            /// </summary>
            public string getLocationStr() {
                StringBuilder descrip = new StringBuilder();
                if (parentCtrlWrapChange != null) {
                    int? stateCtrlIndex = null;
                    if (parentCtrlWrapChange.b.stateCtrl != null) stateCtrlIndex = parentCtrlWrapChange.b.stateCtrlIndex;
                    parentCtrlWrapChange.b.setControlDescription();
                    if (parentCtrlWrapChange.b.location != null) descrip.Append(parentCtrlWrapChange.b.location);
                    if (parentCtrlWrapChange.b.description != null) {
                        if (!descrip.ToString().Equals(string.Empty)) descrip.Append("-");
                        descrip.Append(parentCtrlWrapChange.b.description);
                    }
                }
                return descrip.ToString();
            }
            /// <summary>
            /// Joins both sides as "A:Row2-Cell1, B:Row2-Cell1". A side with no tokens is left out
            /// together with its prefix and the comma.
            /// </summary>
            public string getDescriptionStr() {
                StringBuilder aStr = new StringBuilder();
                getDescriptionStr(ref aStr, 0);
                if (!aStr.ToString().Equals(string.Empty)) aStr.Insert(0, "A:");
                StringBuilder bStr = new StringBuilder();
                getDescriptionStr(ref bStr, 1);
                if (!bStr.ToString().Equals(string.Empty)) bStr.Insert(0, "B:");
                StringBuilder sb = new StringBuilder();
                sb.Append(aStr.ToString());
                if (!aStr.ToString().Equals(string.Empty) && !bStr.ToString().Equals(string.Empty)) sb.Append(", ");
                sb.Append(bStr.ToString());
                return sb.ToString();
            }
            /// <summary>
            /// Recurses through parentCtrlCompChange first, so ancestor tokens come before this
            /// one. index 0 selects the A side and 1 the B side; any other value adds nothing at
            /// this level.
            /// </summary>
            public void getDescriptionStr(ref StringBuilder sb, int index) {
                if (sb == null) sb = new StringBuilder();
                if (parentCtrlCompChange != null) parentCtrlCompChange.getDescriptionStr(ref sb, index);
                if (index == 0 && a != null) a.getDescriptionStr(ref sb);
                else if (index == 1 && b != null) b.getDescriptionStr(ref sb);
            }
            public class ComparerClasses {
                public class CompareIndex : IComparer<ControlComponentChange> {
                    public int Compare(ControlComponentChange a, ControlComponentChange b) {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(ControlComponentChange a, ControlComponentChange b) {
                        // Orders changes by the index of their B components, so both changes being
                        // compared need a B component.
                        return NORMETOControl.ControlComponent.CompareIndex().Compare(a.b, b.b);
                    }
                }
            }
            public static IComparer<ControlComponentChange> CompareIndex() {
                if (ComparerIndex == null) ComparerIndex = new ControlComponentChange.ComparerClasses.CompareIndex();
                return ComparerIndex;
            }
        }
        /// <summary>
        /// Wraps one control with its context. parentColl is the collection it is shown in,
        /// parentCtrlWrap is the wrapper of the control being compared as a whole, and parentCtrl
        /// bounds the parent walks. stateCtrl with stateCtrlIndex names the tab, row or item that
        /// must be selected for ctrl to show a given record. linkCtrlWrap supplies a location
        /// prefix that, together with index, separates repeated instances.
        /// </summary>
        public class ControlWrapper {
            /// <summary>
            /// Owning collection. Its containingUserCtrl serves as the stop control when
            /// CompareLocationAndStateCtrl searches parents.
            /// </summary>
            public Collection parentColl;
            public NORMETOControl.ControlWrapper parentCtrlWrap;
            public Control ctrl;
            public Control originalCtrl;
            // TabControl, DataGridView, ListView
            public Control stateCtrl;
            /// <summary>
            /// Zero-based tab page, row or item number within stateCtrl; setControlDescription
            /// shows it one-based.
            /// </summary>
            public int stateCtrlIndex;
            /// <summary>
            /// Upper bound for parent walks: setState stops focusing there and
            /// setControlDescription stops collecting ancestor names there.
            /// </summary>
            public Control parentCtrl;
            public Control originalParentCtrl;
            public NORMETOControl.ControlWrapper linkCtrlWrap;
            public ControlComponentCollection childCtrlCompColl;
            public Panel highlightPanel;
            public string location;
            public string description;
            public Object dataObj;
            /// <summary>
            /// Position among repeated instances. setControlDescription shows it one-based, and
            /// CompareLocationAndStateCtrl orders by it when two wrappers share a link control.
            /// </summary>
            public int index;
            private static IComparer<ControlWrapper> ComparerName;
            private static IComparer<ControlWrapper> ComparerLocation;
            private static IComparer<ControlWrapper> ComparerStateCtrlIndex;
            private static IComparer<ControlWrapper> ComparerLocationAndStateCtrl;
            private static IComparer<ControlWrapper> ComparerParentControlName;
            public ControlWrapper() { }
            /// <summary>
            /// The state control, its index and the text fields start empty (null and 0).
            /// </summary>
            public ControlWrapper(NORMETOControl.ControlWrapper.Collection parentColl, NORMETOControl.ControlWrapper parentCtrlWrap, Control ctrl, Control originalCtrl, Control parentCtrl, Control originalParentCtrl, NORMETOControl.ControlWrapper linkCtrlWrap = null, ControlComponentCollection childCtrlCompColl = null) : this(parentColl, parentCtrlWrap, ctrl, originalCtrl, parentCtrl, originalParentCtrl, linkCtrlWrap, childCtrlCompColl, null, 0, null, null) { }
            public ControlWrapper(NORMETOControl.ControlWrapper.Collection parentColl, NORMETOControl.ControlWrapper parentCtrlWrap, Control ctrl, Control originalCtrl, Control parentCtrl, Control originalParentCtrl, NORMETOControl.ControlWrapper linkCtrlWrap, ControlComponentCollection childCtrlCompColl, Control stateCtrl, int stateCtrlIndex, string location, string description) : this() {
                this.parentColl = parentColl;
                this.parentCtrlWrap = parentCtrlWrap;
                this.ctrl = ctrl;
                this.originalCtrl = originalCtrl;
                this.parentCtrl = parentCtrl;
                this.originalParentCtrl = originalParentCtrl;
                this.linkCtrlWrap = linkCtrlWrap;
                this.childCtrlCompColl = childCtrlCompColl;
                this.stateCtrl = stateCtrl;
                this.stateCtrlIndex = stateCtrlIndex;
                this.location = location;
                this.description = description;
            }
            /// <summary>
            /// Reassigns every field the constructors set, so an existing wrapper can be reused.
            /// dataObj and index keep their values.
            /// </summary>
            public void setMembers(NORMETOControl.ControlWrapper.Collection parentColl, NORMETOControl.ControlWrapper parentCtrlWrap, Control ctrl, Control originalCtrl, Control parentCtrl, Control originalParentCtrl, NORMETOControl.ControlWrapper linkCtrlWrap = null, ControlComponentCollection childCtrlCompColl = null) {
                setMembers(parentColl, parentCtrlWrap, ctrl, originalCtrl, parentCtrl, originalParentCtrl, linkCtrlWrap, childCtrlCompColl, null, 0, null, null);
            }
            public void setMembers(NORMETOControl.ControlWrapper.Collection parentColl, NORMETOControl.ControlWrapper parentCtrlWrap, Control ctrl, Control originalCtrl, Control parentCtrl, Control originalParentCtrl, NORMETOControl.ControlWrapper linkCtrlWrap, ControlComponentCollection childCtrlCompColl, Control stateCtrl, int stateCtrlIndex, string location, string description) {
                this.parentColl = parentColl;
                this.parentCtrlWrap = parentCtrlWrap;
                this.ctrl = ctrl;
                this.originalCtrl = originalCtrl;
                this.parentCtrl = parentCtrl;
                this.originalParentCtrl = originalParentCtrl;
                this.linkCtrlWrap = linkCtrlWrap;
                this.childCtrlCompColl = childCtrlCompColl;
                this.stateCtrl = stateCtrl;
                this.stateCtrlIndex = stateCtrlIndex;
                this.location = location;
                this.description = description;
            }
            /// <summary>
            /// Shallow copy sharing the same controls, collection and parent wrapper. dataObj and
            /// index are not copied, so a clone starts with index 0.
            /// </summary>
            public NORMETOControl.ControlWrapper clone() {
                return new NORMETOControl.ControlWrapper(parentColl, parentCtrlWrap, ctrl, originalCtrl, parentCtrl, originalParentCtrl, linkCtrlWrap, childCtrlCompColl, stateCtrl, stateCtrlIndex, location, description);
            }
            public override string ToString() {
                // A wrapper with a control shows that control's '-' joined ancestor path.
                if (ctrl == null) return "No Control";
                else return getPathString(ctrl);
            }
            /// <summary>
            /// Advances to the next tab page or grid row and reports whether it moved. On the last
            /// one it returns false and keeps the index: index 2 with 3 rows stays 2. A ListView
            /// state control, or none at all, always returns false, which ends the expansion loop
            /// in getChanges.
            /// </summary>
            public bool incrementStateCtrlIndex() {
                if (stateCtrl == null) return false;
                if (stateCtrl is TabControl) {
                    TabControl stateTabCtrl = (TabControl) stateCtrl;
                    if (!(stateTabCtrl.TabPages != null && stateTabCtrl.TabPages.Count >= 1 && (stateCtrlIndex + 1) < stateTabCtrl.TabPages.Count)) return false;
                    stateCtrlIndex++;
                    return true;
                } else if (stateCtrl is DataGridView) {
                    DataGridView stateDataGridView = (DataGridView) stateCtrl;
                    if (!(stateDataGridView.Rows != null && stateDataGridView.Rows.Count >= 1 && (stateCtrlIndex + 1) < stateDataGridView.Rows.Count)) return false;
                    stateCtrlIndex++;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Brings the state control into view with focusOnControl, stopping at parentCtrl, then
            /// selects the tab, list item or grid row at stateCtrlIndex. An index past the end is
            /// ignored; for a list view the existing selection is still cleared first. A tab that
            /// is already selected is left as it is.
            /// </summary>
            public void setState() {
                if (stateCtrl == null || stateCtrlIndex < 0) return;
                focusOnControl(stateCtrl, parentCtrl);
                if (stateCtrl is TabControl) {
                    TabControl stateTabCtrl = (TabControl) stateCtrl;
                    if (!(stateTabCtrl.TabPages != null && stateTabCtrl.TabPages.Count >= 1 && stateCtrlIndex != stateTabCtrl.SelectedIndex && stateCtrlIndex < stateTabCtrl.TabPages.Count)) return;
                    stateTabCtrl.SelectedIndex = stateCtrlIndex;
                }
                if (stateCtrl is ListView) {
                    ListView stateListView = (ListView) stateCtrl;
                    if (!(stateListView.Items != null && stateListView.Items.Count >= 1)) return;
                    if (stateListView.SelectedItems != null && stateListView.SelectedItems.Count > 0) {
                        foreach (ListViewItem lvi in stateListView.SelectedItems) lvi.Selected = false;
                    }
                    if (stateCtrlIndex > (stateListView.Items.Count - 1)) return;
                    stateListView.Items[stateCtrlIndex].Selected = true;
                }
                if (stateCtrl is DataGridView) {
                    DataGridView stateDataGridView = (DataGridView) stateCtrl;
                    if (!(stateDataGridView.Rows != null && stateDataGridView.Rows.Count >= 1)) return;
                    if (stateCtrlIndex > (stateDataGridView.Rows.Count - 1)) return;
                    // Needed to set the selected cell/row (required for dataGridView.BeginEdit to be able to edit the cell)
                    stateDataGridView.CurrentCell = stateDataGridView.Rows[stateCtrlIndex].Cells[0];
                    stateDataGridView.BeginEdit(false);
                    // After the row is put into edit mode, a parent control that implements
                    // I_AuditLog_StateChangeControl can apply its own state step for this wrapper,
                    // but only when useCustomStateChange returns true.
                    if (parentCtrlWrap != null && parentCtrlWrap.ctrl != null && parentCtrlWrap.ctrl is I_AuditLog_StateChangeControl) {
                        I_AuditLog_StateChangeControl i_stateChangeCtrl = (I_AuditLog_StateChangeControl) parentCtrlWrap.ctrl;
                        if (i_stateChangeCtrl.useCustomStateChange(this)) i_stateChangeCtrl.customStateChange(this);
                    }
                }
            }
            /// <summary>
            /// Rebuilds location and description from scratch each call. Both stay null when there
            /// is no control.
            /// </summary>
            public void setControlDescription() {
                location = null;
                description = null;
                if(ctrl == null) return;
                if (ctrl != null) {
                    Control tempCtrl = ctrl;
                    StringBuilder locationSB = new StringBuilder();
                    // Ancestors are listed outermost first and stop below parentCtrl, so group box
                    // and tab page names read from outside in.
                    List<Control> parentControlList = getParentControlList(tempCtrl, parentCtrl);
                    // When the parent wrapper has a link wrapper, that link's own location and
                    // description come first, followed by the parent's one-based index. Example:
                    // link location "Orders", link description "Order" and index 1 give "Orders -
                    // Order[2]". The link's setControlDescription may itself climb further links.
                    if (parentCtrlWrap != null && parentCtrlWrap.ctrl != null && parentCtrlWrap.linkCtrlWrap != null && parentCtrlWrap.linkCtrlWrap.ctrl != null) {
                        parentCtrlWrap.linkCtrlWrap.setControlDescription();
                        if (!string.IsNullOrEmpty(parentCtrlWrap.linkCtrlWrap.location)) locationSB.Append(parentCtrlWrap.linkCtrlWrap.location);
                        if (!string.IsNullOrEmpty(parentCtrlWrap.linkCtrlWrap.description)) {
                            if (locationSB.Length > 0) locationSB.Append(" - ");
                            locationSB.Append(parentCtrlWrap.linkCtrlWrap.description);
                        }
                        locationSB.Append("[").Append(parentCtrlWrap.index + 1).Append("]");
                    }
                    // Add the name of each group box and tab page up the parent chain to build the full location string
                    if (ValneVo.NotNullOrEmpty(parentControlList)) {
                        // Indicates if at least one valid name has been added to the list 
                        // so that a '-' can be appended between appending the names if need be
                        bool firstAdded = false;
                        foreach (Control parentControl in parentControlList) {
                            // Only group boxes and tab pages that have text contribute, joined by
                            // " - "; panels and other containers are passed over.
                            if (parentControl is GroupBox || parentControl is TabPage) {
                                if (!string.IsNullOrEmpty(parentControl.Text)) {
                                    if (firstAdded) locationSB.Append(" - ");
                                    locationSB.Append(parentControl.Text);
                                    firstAdded = true;
                                }
                            }
                        }
                    }
                    // Give the control a description, in the form of either its tag description or the nearest label 
                    // that is up and to the left of it.
                    Control minDistCtrl = null;
                    bool addCtrlText = false;
                    // A check box or radio button that has its own text describes itself. Any
                    // other control with at least one sibling looks for the nearest Label or
                    // RadioButton with text among its siblings. A control without a parent, or
                    // with no sibling, falls back to its own Text.
                    if (!((tempCtrl is CheckBox || tempCtrl is RadioButton) && !tempCtrl.Text.Equals(string.Empty)) && tempCtrl.Parent != null && tempCtrl.Parent.Controls != null && tempCtrl.Parent.Controls.Count >= 2) {
                        List<Control> ctrlList = getSubControlList(tempCtrl.Parent);
                        int? minDist = null;
                        int? minDistX = null;
                        int? minDistY = null;
                        foreach (Control auxCtrl in ctrlList) {
                            if (auxCtrl == tempCtrl) continue;
                            bool useLabelAndRadioButtonText = false;
                            if (auxCtrl is Label || auxCtrl is RadioButton) {
                                if (auxCtrl.Text.Equals(string.Empty)) continue;
                                useLabelAndRadioButtonText = true;
                            }
                            if (useLabelAndRadioButtonText) {
                                // A candidate must start left of the control's right edge and
                                // above its bottom edge. It is dropped when it lies more than 10
                                // pixels both left of and above the control. A label directly left
                                // of or directly above the control qualifies; one diagonally up
                                // and to the left does not.
                                if (auxCtrl.Location.X >= (tempCtrl.Location.X + tempCtrl.Size.Width) || auxCtrl.Location.Y >= (tempCtrl.Location.Y + tempCtrl.Size.Height) || (auxCtrl.Location.X < (tempCtrl.Location.X - 10) && auxCtrl.Location.Y < (tempCtrl.Location.Y - 10))) continue;
                                int distX = 0;
                                // The horizontal gap runs from the label's right edge to the
                                // control's left edge, or is the overlap when they overlap; the
                                // vertical gap is the difference of their tops. Example: control
                                // at (120,40) and label at (20,42) with width 90 give distX
                                // 120-110 = 10, distY 2 and dist 12.
                                if (tempCtrl.Location.X >= (auxCtrl.Location.X + auxCtrl.Size.Width)) distX = tempCtrl.Location.X - (auxCtrl.Location.X + auxCtrl.Size.Width);
                                else distX = auxCtrl.Location.X + auxCtrl.Size.Width - tempCtrl.Location.X;
                                int distY = 0;
                                if (tempCtrl.Location.Y >= auxCtrl.Location.Y) distY = tempCtrl.Location.Y - auxCtrl.Location.Y;
                                else distY = auxCtrl.Location.Y - tempCtrl.Location.Y;
                                int dist = distX + distY;
                                // A strictly smaller sum replaces the current best, so on a tie
                                // the first sibling in the parent's Controls order wins.
                                if (minDistCtrl == null || !minDist.HasValue || dist < minDist.Value) {
                                    minDistCtrl = auxCtrl;
                                    minDist = dist;
                                    minDistX = distX;
                                    minDistY = distY;
                                }
                                continue;
                            }
                        }
                    } else {
                        addCtrlText = true;
                    }
                    StringBuilder descriptionSB = new StringBuilder();
                    // Description sources in order: the ControlTag description, the nearest
                    // label's text, the control's own text when it labels itself, and otherwise
                    // the control's Name.
                    if (tempCtrl.Tag != null && tempCtrl.Tag is ControlTag) {
                        ControlTag tempCtrlTag = (ControlTag) tempCtrl.Tag;
                        descriptionSB.Append(tempCtrlTag.description);
                    } else if (minDistCtrl != null) {
                        descriptionSB.Append(minDistCtrl.Text);
                    } else if (addCtrlText) {
                        descriptionSB.Append(tempCtrl.Text).ToString();
                    } else {
                        descriptionSB.Append(tempCtrl.Name).ToString();
                    }
                    // State controls get the one-based record number appended, for example "(3)"
                    // for stateCtrlIndex 2.
                    if (stateCtrl != null) descriptionSB.Append("(").Append(stateCtrlIndex + 1).Append(")");
                    // Colons are stripped from both strings, so label text such as "Name:" becomes
                    // "Name".
                    locationSB = locationSB.Replace(":", string.Empty);
                    descriptionSB = descriptionSB.Replace(":", string.Empty);
                    location = locationSB.ToString();
                    description = descriptionSB.ToString();
                }
            }
            public class ComparerClasses {
                public class CompareName : IComparer<ControlWrapper> {
                    public int Compare(ControlWrapper a, ControlWrapper b) {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(ControlWrapper a, ControlWrapper b) {
                        // Delegates to the Control name comparer on the wrapped controls.
                        return NORMETOControl.CompareName().Compare(a.ctrl, b.ctrl);
                    }
                }
                public class CompareLocation : IComparer<ControlWrapper> {
                    public int Compare(ControlWrapper a, ControlWrapper b) {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(ControlWrapper a, ControlWrapper b) {
                        // Delegates to the reading-order location comparer on the wrapped
                        // controls.
                        return NORMETOControl.CompareLocation().Compare(a.ctrl, b.ctrl);
                    }
                }
                public class CompareStateCtrlIndex : IComparer<ControlWrapper> {
                    public int Compare(ControlWrapper a, ControlWrapper b) {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(ControlWrapper a, ControlWrapper b) {
                        // Orders by raw stateCtrlIndex only, whatever state control each wrapper
                        // has.
                        return NORMETOInt.CompareNormal().Compare(a.stateCtrlIndex, b.stateCtrlIndex);
                    }
                }
                public class CompareLocationAndStateCtrl : IComparer<ControlWrapper> {
                    public int Compare(ControlWrapper a, ControlWrapper b) {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(ControlWrapper a, ControlWrapper b) {
                        // The link-chain walk runs only when exactly one side has a linked parent
                        // wrapper, or both do but with different link controls or different
                        // indexes. When neither has one, or both share the same link control and
                        // index, comparison goes straight to the common-parent step below.
                        if (!((a.parentCtrlWrap == null || a.parentCtrlWrap.linkCtrlWrap == null || a.parentCtrlWrap.linkCtrlWrap.ctrl == null) || (b.parentCtrlWrap != null && b.parentCtrlWrap.linkCtrlWrap != null && b.parentCtrlWrap.linkCtrlWrap.ctrl != null)) || !((b.parentCtrlWrap == null || b.parentCtrlWrap.linkCtrlWrap == null || b.parentCtrlWrap.linkCtrlWrap.ctrl == null) || (a.parentCtrlWrap != null && a.parentCtrlWrap.linkCtrlWrap != null && a.parentCtrlWrap.linkCtrlWrap.ctrl != null)) || ((a.parentCtrlWrap != null && a.parentCtrlWrap.linkCtrlWrap != null && a.parentCtrlWrap.linkCtrlWrap.ctrl != null) && (b.parentCtrlWrap != null && b.parentCtrlWrap.linkCtrlWrap != null && b.parentCtrlWrap.linkCtrlWrap.ctrl != null) && ((a.parentCtrlWrap.linkCtrlWrap.ctrl != b.parentCtrlWrap.linkCtrlWrap.ctrl) || ((a.parentCtrlWrap.linkCtrlWrap.ctrl == b.parentCtrlWrap.linkCtrlWrap.ctrl) && !(a.parentCtrlWrap.index == b.parentCtrlWrap.index))))) {
                            ControlWrapper A = a;
                            ControlWrapper B = b;
                            bool checkForLinkMatchA = false;
                            bool checkForLinkMatchB = false;
                            // First pass. For A and then each of A's link ancestors, B climbs its
                            // own link chain. The same link control with different indexes decides
                            // the order at once. B's link lying inside A's parent control, or both
                            // links having the same parent control, replaces a and b with the
                            // matched wrappers and stops the search.
                            do {
                                while (true) {
                                    if (A.parentCtrlWrap != null && A.parentCtrlWrap.ctrl != null && A.parentCtrlWrap.linkCtrlWrap != null && A.parentCtrlWrap.linkCtrlWrap.ctrl != null && B.parentCtrlWrap != null && B.parentCtrlWrap.ctrl != null && B.parentCtrlWrap.linkCtrlWrap != null && B.parentCtrlWrap.linkCtrlWrap.ctrl != null && A.parentCtrlWrap.linkCtrlWrap.ctrl == B.parentCtrlWrap.linkCtrlWrap.ctrl && !(A.parentCtrlWrap.index == B.parentCtrlWrap.index)) {
                                        // End comparison because link controls are the same object and their indexes are not
                                        return NORMETOInt.CompareNormal().Compare(A.parentCtrlWrap.index, B.parentCtrlWrap.index);
                                    } else if (A.parentCtrlWrap != null && B.parentCtrlWrap != null) {
                                        // The stop control for isParentOf is B's collection user
                                        // control, so B must have a collection when this test is
                                        // reached.
                                        if (A.parentCtrlWrap.ctrl != null && B.parentCtrlWrap.linkCtrlWrap != null && B.parentCtrlWrap.linkCtrlWrap.ctrl != null && NORMETOControl.isParentOf(A.parentCtrlWrap.ctrl, B.parentCtrlWrap.linkCtrlWrap.ctrl, B.parentColl.containingUserCtrl)) {
                                            // Match continue inside the tabControl of B not A
                                            a = A;
                                            b = B.parentCtrlWrap.linkCtrlWrap;
                                            checkForLinkMatchA = true;
                                            break;
                                        } else if (A != a && (A.parentCtrlWrap.linkCtrlWrap != null && A.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap != null && A.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap.ctrl != null && B.parentCtrlWrap.linkCtrlWrap != null && B.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap != null && B.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap.ctrl != null && A.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap.ctrl == B.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap.ctrl)) {
                                            // Match and stop inside the same tabControl
                                            a = A.parentCtrlWrap.linkCtrlWrap;
                                            b = B.parentCtrlWrap.linkCtrlWrap;
                                            checkForLinkMatchA = true;
                                            break;
                                        }
                                    }
                                    if (B.parentCtrlWrap != null && B.parentCtrlWrap.linkCtrlWrap != null && B.parentCtrlWrap.linkCtrlWrap.ctrl != null) B = B.parentCtrlWrap.linkCtrlWrap;
                                    else B = null;
                                    if (B == null) break;
                                }
                                if (checkForLinkMatchA) break;
                                // No match at this A level: B restarts from the current b and A
                                // climbs one link. The pass ends when A runs out of links.
                                B = b;
                                if (A.parentCtrlWrap != null && A.parentCtrlWrap.linkCtrlWrap != null && A.parentCtrlWrap.linkCtrlWrap.ctrl != null) A = A.parentCtrlWrap.linkCtrlWrap;
                                else A = null;
                                if (A == null) break;
                            } while(true);
                            A = a;
                            B = b;
                            // The second pass mirrors the first with A and B swapped, and runs
                            // only when the first pass matched nothing.
                            if (!checkForLinkMatchA) {
                                do {
                                    while (true) {
                                        if (A.parentCtrlWrap != null && A.parentCtrlWrap.ctrl != null && A.parentCtrlWrap.linkCtrlWrap != null && A.parentCtrlWrap.linkCtrlWrap.ctrl != null && B.parentCtrlWrap != null && B.parentCtrlWrap.ctrl != null && B.parentCtrlWrap.linkCtrlWrap != null && B.parentCtrlWrap.linkCtrlWrap.ctrl != null && A.parentCtrlWrap.linkCtrlWrap.ctrl == B.parentCtrlWrap.linkCtrlWrap.ctrl && !(A.parentCtrlWrap.index == B.parentCtrlWrap.index)) {
                                            // End comparison because link controls are the same object and their indexes are not
                                            return NORMETOInt.CompareNormal().Compare(A.parentCtrlWrap.index, B.parentCtrlWrap.index);
                                        } else if (B.parentCtrlWrap != null && A.parentCtrlWrap != null) {
                                            if (B.parentCtrlWrap.ctrl != null && A.parentCtrlWrap.linkCtrlWrap != null && A.parentCtrlWrap.linkCtrlWrap.ctrl != null && NORMETOControl.isParentOf(B.parentCtrlWrap.ctrl, A.parentCtrlWrap.linkCtrlWrap.ctrl, A.parentColl.containingUserCtrl)) {
                                                // Match continue inside the tabControl of A not B
                                                b = B;
                                                a = A.parentCtrlWrap.linkCtrlWrap;
                                                checkForLinkMatchB = true;
                                                break;
                                            } else if (B != b && (B.parentCtrlWrap.linkCtrlWrap != null && B.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap != null && B.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap.ctrl != null && A.parentCtrlWrap.linkCtrlWrap != null && A.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap != null && A.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap.ctrl != null && B.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap.ctrl == A.parentCtrlWrap.linkCtrlWrap.parentCtrlWrap.ctrl)) {
                                                // Match and stop inside the same tabControl
                                                b = B.parentCtrlWrap.linkCtrlWrap;
                                                a = A.parentCtrlWrap.linkCtrlWrap;
                                                checkForLinkMatchB = true;
                                                break;
                                            }
                                        }
                                        if (A.parentCtrlWrap != null && A.parentCtrlWrap.linkCtrlWrap != null && A.parentCtrlWrap.linkCtrlWrap.ctrl != null) A = A.parentCtrlWrap.linkCtrlWrap;
                                        else A = null;
                                        if (A == null) break;
                                    }
                                    if (checkForLinkMatchB) break;
                                    A = a;
                                    if (B.parentCtrlWrap != null && B.parentCtrlWrap.linkCtrlWrap != null && B.parentCtrlWrap.linkCtrlWrap.ctrl != null) B = B.parentCtrlWrap.linkCtrlWrap;
                                    else B = null;
                                    if (B == null) break;
                                } while (true);
                            }
                            // When the matched wrappers end on the same control, the pass that
                            // matched fixes the order: 1 after a match in the second pass and -1
                            // after one in the first. Otherwise the common-parent step decides.
                            if (a.ctrl == b.ctrl) {
                                if (checkForLinkMatchB) return 1;
                                if (checkForLinkMatchA) return -1;
                            }
                        }
                        // At this point the two controls do not have the same link control or the links do not reveal indexes
                        // so now go up the parents of each control until they share a control in common, and compare 
                        // the children of that common parent.
                        Control parentCtrlA = null;
                        Control parentCtrlB = null;
                        // The stop control is B's collection user control when there is one,
                        // otherwise B's parentCtrl. getControlsInsideCommonParent throws when it
                        // cannot find two children of a common ancestor, and so does the check
                        // that follows.
                        getControlsInsideCommonParent(a.ctrl, b.ctrl, (b.parentColl != null && b.parentColl.containingUserCtrl != null) ? b.parentColl.containingUserCtrl : b.parentCtrl, out parentCtrlA, out parentCtrlB);
                        if (parentCtrlA == null || parentCtrlB == null) throw new Exception();
                        // Make clones of the wrappers and insert the found child controls of the common parent into them.
                        NORMETOControl.ControlWrapper oldACtrlWrap = a.clone();
                        NORMETOControl.ControlWrapper oldBCtrlWrap = b.clone();
                        oldACtrlWrap.ctrl = parentCtrlA;
                        oldBCtrlWrap.ctrl = parentCtrlB;
                        // If the state controls are equal then use the index to determine which control to show first.
                        // Otherwise the location comparison at the end of this method is used.
                        if (oldACtrlWrap.stateCtrl != null && oldBCtrlWrap.stateCtrl != null && oldACtrlWrap.stateCtrl.Name.Equals(oldBCtrlWrap.stateCtrl.Name) && oldACtrlWrap.stateCtrl.GetType().Equals(oldBCtrlWrap.stateCtrl.GetType())) {
                            int compareStateCtrlResult = NORMETOControl.ControlWrapper.CompareStateCtrlIndex().Compare(oldACtrlWrap, oldBCtrlWrap);
                            if (compareStateCtrlResult != 0) return compareStateCtrlResult;
                        }
                        // Falls back to reading order between the two children of the common
                        // ancestor, using CompareLocation's same-line rule.
                        return NORMETOControl.ControlWrapper.CompareLocation().Compare(oldACtrlWrap, oldBCtrlWrap);
                    }
                }
                public class CompareParentControlName : IComparer<ControlWrapper> {
                    public int Compare(ControlWrapper a, ControlWrapper b) {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(ControlWrapper a, ControlWrapper b) {
                        // Wrappers without a parent control sort first; two without one are equal.
                        // Otherwise they are ordered by the parent control's Name.
                        if (a.parentCtrl == null) {
                            if (b.parentCtrl == null) return 0;
                            return -1;
                        } else {
                            if (b.parentCtrl == null) return 1;
                            return NORMETOString.CompareNormal().Compare(a.parentCtrl.Name, b.parentCtrl.Name);
                        }
                    }
                }
            }
            /// <summary>
            /// Each accessor creates its comparer on first use and returns the cached instance
            /// afterwards, without locking.
            /// </summary>
            public static IComparer<ControlWrapper> CompareName() {
                if (ComparerName == null) ComparerName = new ControlWrapper.ComparerClasses.CompareName();
                return ComparerName;
            }
            public static IComparer<ControlWrapper> CompareLocation() {
                if (ComparerLocation == null) ComparerLocation = new ControlWrapper.ComparerClasses.CompareLocation();
                return ComparerLocation;
            }
            public static IComparer<ControlWrapper> CompareStateCtrlIndex() {
                if (ComparerStateCtrlIndex == null) ComparerStateCtrlIndex = new ControlWrapper.ComparerClasses.CompareStateCtrlIndex();
                return ComparerStateCtrlIndex;
            }
            public static IComparer<ControlWrapper> CompareLocationAndStateCtrl() {
                if (ComparerLocationAndStateCtrl == null) ComparerLocationAndStateCtrl = new ControlWrapper.ComparerClasses.CompareLocationAndStateCtrl();
                return ComparerLocationAndStateCtrl;
            }
            public static IComparer<ControlWrapper> CompareParentControlName() {
                if (ComparerParentControlName == null) ComparerParentControlName = new ControlWrapper.ComparerClasses.CompareParentControlName();
                return ComparerParentControlName;
            }
            public delegate void CorrectControls(Object ctrl);
            /// <summary>
            /// Holds the wrappers shown inside one user control, with currCtrlWrap the one on
            /// display. setup places them all, and setCtrlWrap switches which one is shown.
            /// </summary>
            public class Collection {
                public UserControl containingUserCtrl;
                public List<ControlWrapper> ctrlWrapList;
                public ControlWrapper currCtrlWrap;
                public IxdeLor.DataVersionType dataVersionType;
                public UISettings uiSettings;
                public Collection(UserControl containingUserCtrl, IxdeLor.DataVersionType dataVersionType, UISettings uiSettings) {
                    this.containingUserCtrl = containingUserCtrl;
                    this.dataVersionType = dataVersionType;
                    this.uiSettings = uiSettings;
                }
                /// <summary>
                /// Requires containingUserCtrl and a non-empty wrapper list, and throws otherwise
                /// unless the worker was cancelled. Docks the user control into parent and adds
                /// every wrapped control at the origin. Each UI change runs through
                /// UIHelper.UIThreadInvokeSync on invokeCtrl, one call per control.
                /// </summary>
                public void setup(Control invokeCtrl, Control parent, ThreadWrapper bwWrap) {
                    if ((containingUserCtrl == null || !ValneVo.NotNullOrEmpty(ctrlWrapList)) && !ThreadWrapper.cancelled(bwWrap)) throw new Exception();
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    UIHelper.UIThreadInvokeSync(invokeCtrl, () => {
                        containingUserCtrl.Dock = DockStyle.Fill;
                        containingUserCtrl.AutoScroll = true;
                        parent.Controls.Add(containingUserCtrl);
                    });
                    if (!ValneVo.NotNullOrEmpty(ctrlWrapList)) return;
                    for (int i = 0; i < ctrlWrapList.Count; i++) {
                        ControlWrapper ctrlWrap = ctrlWrapList[i];
                        if (ctrlWrap.ctrl != null) {
                            Control ctrl = ctrlWrap.ctrl;
                            UIHelper.UIThreadInvokeSync(invokeCtrl, () => {
                                ctrl.Location = new Point(0, 0);
                                containingUserCtrl.Controls.Add(ctrl);
                            });
                        }
                    }
                }
                /// <summary>
                /// Shows one wrapper's control as the only child of the user control. Nothing
                /// happens when that control is the user control itself, or when it is already the
                /// first child. A null wrapper or control just clears the user control. Otherwise
                /// the children are cleared, the wrapper becomes current and is added to the list
                /// once, and its control is placed at the origin, shown and brought to the front.
                /// </summary>
                public void setCtrlWrap(ControlWrapper ctrlWrap) {
                    if (ctrlWrap != null && ctrlWrap.ctrl != null && ctrlWrap.parentColl != null && ctrlWrap.ctrl == ctrlWrap.parentColl.containingUserCtrl) return;
                    if (!(ctrlWrap != null && ctrlWrap.ctrl != null) || (containingUserCtrl.Controls.Count > 0 && containingUserCtrl.Controls[0] != ctrlWrap.ctrl)) containingUserCtrl.Controls.Clear();
                    if (!(ctrlWrap != null && ctrlWrap.ctrl != null) || (containingUserCtrl.Controls.Count > 0 && containingUserCtrl.Controls[0] == ctrlWrap.ctrl)) return;
                    currCtrlWrap = ctrlWrap;
                    if (!ValneVo.ContainsReference(ctrlWrapList, currCtrlWrap)) ValneVo.Add(ref ctrlWrapList, currCtrlWrap);
                    currCtrlWrap.ctrl.Location = new Point(0, 0);
                    containingUserCtrl.Controls.Add(currCtrlWrap.ctrl);
                    Control ctrl = currCtrlWrap.ctrl;
                    ctrl.Visible = true;
                    ctrl.BringToFront();
                }
            }
        }


        /// <summary>
        /// A null control counts as disposed.
        /// </summary>
        public static bool isDisposed(Control ctrl) {
            if (ctrl == null) return true;
            return ctrl.IsDisposed;
        }
        /// <summary>
        /// Builds a '-' joined path from the top-level parent down, using each control's Name, or
        /// the Text of an unnamed TabPage. Example: MainForm &gt; pnl &gt; txtCity gives
        /// "MainForm-pnl-txtCity". An unnamed panel in the middle still adds its separator, giving
        /// "MainForm--txtCity".
        /// </summary>
        public static string getPathString(Control ctrl) {
            StringBuilder sb = null;
            return getPathString(ctrl, ref sb);
        }
        public static string getPathString(Control ctrl, ref StringBuilder sb) {
            if (sb == null) sb = new StringBuilder();
            // The recursion ends at the top-level control, whose Parent is null.
            if (ctrl == null) return sb.ToString();
            if (ctrl.Parent != null) {
                getPathString(ctrl.Parent, ref sb);
                if (sb.Length > 0) sb.Append("-");
            }
            if (!(string.IsNullOrEmpty(ctrl.Name))) sb.Append(ctrl.Name);
            else if (!string.IsNullOrEmpty(ctrl.Text) && ctrl is TabPage) sb.Append(ctrl.Text);
            return sb.ToString();
        }
        /// <summary>
        /// Shifts siblings vertically by the control's height plus offset, downward or upward. A
        /// sibling moves when it overlaps the control or when its top lies below the control's top;
        /// siblings listed in ignoreControlList are skipped. Example: control at y 100 with height
        /// 30 and offset 5, moving down: a sibling at y 150 moves to 185.
        /// </summary>
        public static void moveControlsBelow(Control control, bool moveDown, int offset, List<Control> ignoreControlList) {
            if (offset == 0 || control == null || control.Parent == null || control.Parent.Controls == null || control.Parent.Controls.Count < 1) return;
            Rectangle controlRect = getControlRectangle(control);
            foreach (Control tempCtrl in control.Parent.Controls) {
                if (tempCtrl == control || ValneVo.Contains(ignoreControlList, tempCtrl)) continue;
                Rectangle tempRect = getControlRectangle(tempCtrl);
                Rectangle intersectRect = Rectangle.Intersect(controlRect, tempRect);
                // Rectangle.Intersect gives an empty rectangle when the two do not intersect, so
                // comparing with new Rectangle() detects the no-overlap case.
                bool containsIntersection = !(intersectRect.Equals(new Rectangle()));
                bool aboveTempCtrl = !(tempRect.Top > controlRect.Top);
                if (!containsIntersection && aboveTempCtrl) continue;
                if (moveDown) tempCtrl.Location = new Point(tempCtrl.Location.X, tempCtrl.Location.Y + control.Size.Height + offset);
                else tempCtrl.Location = new Point(tempCtrl.Location.X, tempCtrl.Location.Y - control.Size.Height - offset);
            }
        }
        /// <summary>
        /// A null control yields an empty rectangle at the origin.
        /// </summary>
        public static Rectangle getControlRectangle(Control control) {
            if (control == null) return new Rectangle();
            return new Rectangle(control.Location, control.Size);
        }   
        /// <summary>
        /// Checks only direct children. A focused control nested deeper is not found, and null is
        /// returned then.
        /// </summary>
        public static Control FindFocusedControl(Control control) {
            if (control == null) return null;
            if (control.Controls.Count < 1) return null;
            foreach (Control cntrl in control.Controls) {
                if (cntrl.Focused)
                    return cntrl;
            }
            return null;
        }

        // Search the parent for its immediate child of type T
        public static T getControlFromParentOfType<T>(Control parent) where T : Control {
            if (parent == null) return default(T);
            if (parent.Controls == null) return default(T);
            if (parent.Controls.Count < 1) return default(T);
            foreach (Control child in parent.Controls) {
                if (child == null) continue;
                // The runtime type must equal T exactly, so a subclass of T does not match.
                if (child.GetType().Equals(typeof(T))) return (T) child;
            }
            return default(T);
        }

        /// <summary>
        /// Returns null rather than an empty list when ctrl has no children or the worker is
        /// cancelled.
        /// </summary>
        public static List<Control> getAllSubControls(Control ctrl) { return getAllSubControls(ctrl, null); }
        public static List<Control> getAllSubControls(Control ctrl, ThreadWrapper bwWrap) {
            if (!(ctrl != null && ctrl.Controls != null && ctrl.Controls.Count >= 1) || ThreadWrapper.cancelled(bwWrap)) return null;
            List<Control> ctrlList = null;
            getAllSubControls(ctrl, ref ctrlList);
            return ctrlList;
        }
        public static bool getAllSubControls(Control ctrl, ref List<Control> ctrlList) { return getAllSubControls(ctrl, ref ctrlList, null); }
        public static bool getAllSubControls(Control ctrl, ref List<Control> ctrlList, ThreadWrapper bwWrap) { return getAllSubControls(ctrl, null, ref ctrlList, bwWrap); }
        public static bool getAllSubControls(Control ctrl, List<Type> typeList, ref List<Control> ctrlList, ThreadWrapper bwWrap) { return getAllSubControls(ctrl, typeList, ref ctrlList, false, bwWrap); }
        /// <summary>
        /// Depth-first, each child added before its own descendants. With typeList set, only
        /// children assignable to one of its types are added, but every child is still descended
        /// into unless noSub is set. Controls inside an UpDownBase are never visited. The result
        /// reports whether the list holds anything, including entries from before the call.
        /// </summary>
        public static bool getAllSubControls(Control ctrl, List<Type> typeList, ref List<Control> ctrlList, bool noSub, ThreadWrapper bwWrap) {
            if (!(ctrl != null && ctrl.Controls != null && ctrl.Controls.Count >= 1 && !ThreadWrapper.cancelled(bwWrap)) || ctrl is UpDownBase) return false;
            if (ctrlList == null) ctrlList = new List<Control>();
            foreach (Control subCtrl in ctrl.Controls) {
                if (ThreadWrapper.cancelled(bwWrap)) return false;
                bool addControl = true;
                if (ValneVo.NotNullOrEmpty(typeList)) {
                    addControl = false;
                    foreach (Type type in typeList) {
                        if (!type.IsAssignableFrom(subCtrl.GetType())) continue;
                        addControl = true;
                        break;
                    }
                }
                if (addControl) ctrlList.Add(subCtrl);
                if (!noSub) getAllSubControls(subCtrl, typeList, ref ctrlList, bwWrap);
            }
            return ValneVo.NotNullOrEmpty(ctrlList);
        }

        // Readonly
        public static void setReadOnly(bool readOnly, List<Control> ctrlList) {
            if (!ValneVo.NotNullOrEmpty(ctrlList)) return;
            foreach (Control ctrl in ctrlList) {
                if (ctrl is TextBox) {
                    TextBox textBox = (TextBox) ctrl;
                    textBox.ReadOnly = readOnly;
                } else if (ctrl is DataGridView) {
                    DataGridView dataGridView = (DataGridView) ctrl;
                    dataGridView.ReadOnly = readOnly;
                }
            }
        }
        // Enabled
        public static void enable(bool enabled, bool? readOnly, List<Type> typeList, Control ctrl) {
            if (ctrl == null) return;
            enable(enabled, readOnly, typeList, new List<Control>() { ctrl });
        }
        public static void enable(bool enabled, List<Type> typeList, List<Control> ctrlList) { enable(enabled, null, typeList, ctrlList); }
        public static void enable(bool enabled, bool? readOnly, List<Type> typeList, List<Control> ctrlList) { enable(enabled, readOnly, typeList, ctrlList, null); }
        /// <summary>
        /// A control is changed only when it is of the branch's type and that same type is listed,
        /// and the first matching branch wins. Example: a TextBox with typeList {TextBox} reaches
        /// the TextBox branch and honours readOnly, but with {TextBoxBase, TextBox} it takes the
        /// TextBoxBase branch and only Enabled changes.
        /// </summary>
        public static void enable(bool enabled, bool? readOnly, List<Type> typeList, List<Control> ctrlList, ThreadWrapper bwWrap) {
            if (!ValneVo.NotNullOrEmpty(ctrlList) || !ValneVo.NotNullOrEmpty(typeList)) return;
            foreach (Control ctrl in ctrlList) {
                if (ctrl is TextBoxBase && typeList.Contains(typeof(TextBoxBase))) {
                    TextBoxBase textBoxBase = (TextBoxBase) ctrl;
                    textBoxBase.Enabled = enabled;
                } else if (ctrl is UpDownBase && typeList.Contains(typeof(UpDownBase))) {
                    UpDownBase upDownBase = (UpDownBase) ctrl;
                    upDownBase.Enabled = enabled;
                } else if (ctrl is ButtonBase && typeList.Contains(typeof(ButtonBase))) {
                    ButtonBase buttonBase = (ButtonBase) ctrl;
                    buttonBase.Enabled = enabled;
                } else if (ctrl is ComboBox && typeList.Contains(typeof(ComboBox))) {
                    ComboBox comboBox = (ComboBox) ctrl;
                    comboBox.Enabled = enabled;
                } else if (ctrl is Button && typeList.Contains(typeof(Button))) {
                    Button button = (Button) ctrl;
                    button.Enabled = enabled;
                } else if (ctrl is DataGridView && typeList.Contains(typeof(DataGridView))) {
                    // Grids are never disabled. Disabling attaches the handler that cancels every
                    // cell edit and enabling detaches it. Event subscriptions add up, so two
                    // disables need two enables before editing returns.
                    DataGridView dataGridView = (DataGridView) ctrl;
                    try {
                        if (enabled) dataGridView.CellBeginEdit -= dataGridView_CellBeginEdit;
                        else dataGridView.CellBeginEdit += dataGridView_CellBeginEdit;
                    } catch (Exception) { }
                } else if (ctrl is NumericUpDown && typeList.Contains(typeof(NumericUpDown))) {
                    NumericUpDown numUpDn = (NumericUpDown) ctrl;
                    // When readOnly has a value, ReadOnly is set and Enabled is left untouched.
                    if (!readOnly.HasValue) numUpDn.Enabled = enabled;
                    else numUpDn.ReadOnly = readOnly.Value;
                } else if (ctrl is TextBox && typeList.Contains(typeof(TextBox))) {
                    TextBox textBox = (TextBox) ctrl;
                    if (!readOnly.HasValue) textBox.Enabled = enabled;
                    else textBox.ReadOnly = readOnly.Value;
                } else if (ctrl is RichTextBox && typeList.Contains(typeof(RichTextBox))) {
                    RichTextBox richTextBox = (RichTextBox) ctrl;
                    if (!readOnly.HasValue) richTextBox.Enabled = enabled;
                    else richTextBox.ReadOnly = readOnly.Value;
                } else if (ctrl is CheckBox && typeList.Contains(typeof(CheckBox))) {
                    CheckBox chkBox = (CheckBox) ctrl;
                    chkBox.Enabled = enabled;
                } else if (ctrl is ListView && typeList.Contains(typeof(ListView))) {
                    ListView listView = (ListView) ctrl;
                    listView.Enabled = enabled;
                } else if (ctrl is DateTimePicker && typeList.Contains(typeof(DateTimePicker))) {
                    DateTimePicker dTP = (DateTimePicker) ctrl;
                    dTP.Enabled = enabled;
                } else if (ctrl is LinkLabel && typeList.Contains(typeof(LinkLabel))) {
                    LinkLabel linkLbl = (LinkLabel) ctrl;
                    linkLbl.Enabled = enabled;
                }
            }
        }

        // DateTimePickers
        public static void setDateTimePickerValuesToMin(Control parentCtrl) {
            if (parentCtrl == null) return;
            List<Control> ctrlList = null;
            if (getAllSubControls(parentCtrl, new List<Type>() { typeof(DateTimePicker) }, ref ctrlList, null)) {
                foreach (Control ctrl in ctrlList) {
                    DateTimePicker dTP = (DateTimePicker) ctrl;
                    dTP.Checked = true;
                    dTP.Value = dTP.MinDate;
                    dTP.Value = new DateTime(2000, 01, 01);
                }
            }
        }

        /// <summary>
        /// Used by enable to block editing in a grid: every attempt to begin a cell edit is
        /// cancelled.
        /// </summary>
        public static void dataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            e.Cancel = true;
        }

        // Note: if this function is called with forceSynchronous = false 
        // and you are in a senario where you are populating the an instance of opening a form 
        // in a background worker and then you close the form before uiElements that were setup 
        // in SafeInvoke occur synchronously (this only matters for assigning values to controls 
        // in updater, which could be partially completed when forceSynchronous is false and the 
        // form is closed) then upon trying to assign a value to the UI component you will get an 
        // error becase the UI component will now be null because the form was closed.
        public static void SafeInvoke(Control uiElement, MethodInvoker updater, bool forceSynchronous) {
            // Off the UI thread the call re-enters itself through Invoke, which blocks, or
            // BeginInvoke, which queues. Once on the UI thread it throws if the control is already
            // disposed, and otherwise runs updater.
            if (uiElement == null) {
                throw new ArgumentNullException("uiElement");
            }
            if (uiElement.InvokeRequired) {
                if (forceSynchronous) {
                    uiElement.Invoke((Action) (() => { SafeInvoke(uiElement, updater, forceSynchronous); }));
                } else {
                    uiElement.BeginInvoke((Action) (() => { SafeInvoke(uiElement, updater, forceSynchronous); }));
                }
            } else {
                if (uiElement.IsDisposed) {
                    throw new ObjectDisposedException("Control is already disposed.");
                }
                updater();
            }
        }



        /// <summary>
        /// Makes a control reachable and focused by walking up its parents. Containers are shown
        /// and moved to the front of their parent's z-order, tab controls select the tab page on
        /// the path, and reaching stopParentCtrl counts as success.
        /// </summary>
        public static bool focusOnControl(object ctrl) { return focusOnControl2(ctrl, null, null); }
        public static bool focusOnControl(object ctrl, object stopParentCtrl) {
            return focusOnControl2(ctrl, null, stopParentCtrl);
        }
        private static bool focusOnControl2(object ctrl, object childCtrl, object stopParentCtrl) {
            if (ctrl == null) return false;
            bool tabSelectionOccurred = false;
            bool dontFocus = false;
            if (stopParentCtrl != null && ctrl == stopParentCtrl) return true;
            if (ctrl is Control) {
                Control uiCtrl = (Control) ctrl;
                if (uiCtrl is Panel || uiCtrl is GroupBox || uiCtrl is UserControl) {
                    if (uiCtrl.Parent != null) {
                        if (!uiCtrl.Visible) uiCtrl.Visible = true;
                        // SplitterPanels are made visible but keep their position among their
                        // parent's children.
                        if (!(uiCtrl is SplitterPanel)) uiCtrl.Parent.Controls.SetChildIndex(uiCtrl, 0);
                        return focusOnControl2(uiCtrl.Parent, uiCtrl, stopParentCtrl);
                    }
                    return false;
                } else {
                    // Arriving at a TabControl from one of its tab pages selects that page. The
                    // tab control is then focused, if it can be, and the walk up stops here.
                    if (uiCtrl is TabControl && childCtrl != null && childCtrl is TabPage) {
                        TabControl tabCtrl = (TabControl) uiCtrl;
                        TabPage tabPage = (TabPage) childCtrl;
                        tabCtrl.SelectedTab = tabPage;
                        tabSelectionOccurred = true;
                    } else if (!uiCtrl.CanFocus && !uiCtrl.CanSelect) {
                        if (uiCtrl.Parent == null) return false;
                        // I suppose this only needs to be done once, because if CanFocus/CanSelect is non zero for a parent it will also be non-zero for all of its children
                        focusOnControl2(uiCtrl.Parent, uiCtrl, stopParentCtrl);
                    }
                    if (!uiCtrl.CanFocus && !uiCtrl.CanSelect && !tabSelectionOccurred) return false;
                    // AutoCheck is turned off around focusing, so giving a radio button focus does
                    // not change its Checked state.
                    if (uiCtrl is RadioButton) {
                        RadioButton radioBtn = (RadioButton) uiCtrl;
                        radioBtn.AutoCheck = false;
                    }
                    if (!dontFocus) {
                        if (uiCtrl.CanFocus) uiCtrl.Focus();
                        else if (uiCtrl.CanSelect) uiCtrl.Select();
                    }
                    if (uiCtrl is RadioButton) {
                        RadioButton radioBtn = (RadioButton) uiCtrl;
                        radioBtn.AutoCheck = true;
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when parent is an ancestor of ctrl at any depth. The walk gives false once it
        /// reaches a control whose parent is parentStopCtrl, so the stop control and anything above
        /// it never count.
        /// </summary>
        public static bool isParentOf(Control parent, Control ctrl, Control parentStopCtrl) {
            if (parent == null || ctrl == null) return false;
            List<Control> parentList = new List<Control>() { parent };
            return isParentOf(parentList, ctrl, parentStopCtrl);
        }
        public static bool isParentOf(List<Control> parentList, Control ctrl, Control parentStopCtrl) {
            if (!(ValneVo.NotNullOrEmpty(parentList) && ctrl != null && ctrl.Parent != null) || (parentStopCtrl != null && ctrl.Parent == parentStopCtrl)) return false;
            foreach (Control parent in parentList) if (parent == ctrl.Parent) return true;
            if (ctrl.Parent.Parent != null) return isParentOf(parentList, ctrl.Parent, parentStopCtrl);
            else return false;
        }
        /// <summary>
        /// Returns the nearest ancestor whose type equals parentType exactly. It returns null when
        /// ctrl itself has that type, even if an ancestor also does, and when no ancestor matches.
        /// </summary>
        public static Control getParentOfType(object ctrl, Type parentType) {
            if (ctrl == null || parentType == null) return null;
            if (ctrl is Control) {
                Control uiCtrl = (Control) ctrl;
                if (ctrl.GetType().Equals(parentType) || uiCtrl.Parent == null) return null;
                if (!uiCtrl.Parent.GetType().Equals(parentType)) return getParentOfType(uiCtrl.Parent, parentType);
                return uiCtrl.Parent;
            }
            return null;
        }

        // Form
        public static UserControl convertFormToUserControl(System.Windows.Forms.Form form, ThreadWrapper bwWrap = null) {
            if (!(form != null && form.Controls != null && form.Controls.Count >= 1) || ThreadWrapper.cancelled(bwWrap)) return null;
            // Creates a userControl with the same format of the form
            UserControl userCtrl = new UserControl();
            userCtrl.Size = form.Size;
            userCtrl.MinimumSize = form.MinimumSize;
            userCtrl.MaximumSize = form.MaximumSize;
            userCtrl.AutoScaleMode = form.AutoScaleMode;
            // loop the Controls in the form and put them in the userControl, position does not matter
            // as it will be replaced when it is needed
            do {
                if (ThreadWrapper.cancelled(bwWrap)) return null;
                // Always takes index 0, because each Remove shifts the remaining children down.
                Control tempCtrl = form.Controls[0];
                form.Controls.Remove(tempCtrl);
                userCtrl.Controls.Add(tempCtrl);
            } while (form.Controls.Count > 0);
            return userCtrl;
        }
        /// <summary>
        /// Places ctrl at the origin, fills it into a new user control that also fills its own
        /// parent, and returns the wrapper.
        /// </summary>
        public static UserControl convertCtrlToUserControlContainingCtrl(Control ctrl) {
            if (ctrl == null) return null;
            ctrl.Location = new Point(0, 0);
            ctrl.Dock = DockStyle.Fill;
            UserControl userCtrl = new UserControl();
            userCtrl.Dock = DockStyle.Fill;
            userCtrl.Controls.Add(ctrl);
            return userCtrl;
        }

        /// <summary>
        /// Adds a red panel to ctrl's parent, 10 pixels larger in each dimension and shifted 5
        /// pixels up and left. Example: ctrl at (20,30) with size 100x20 gives a panel at (15,25)
        /// with size 110x30. Controls.Add puts it last in the z-order, behind ctrl, so it shows as
        /// a red border.
        /// </summary>
        public static void highlightControl(Control ctrl, out Panel highlightCtrl) {
            highlightCtrl = null;
            if (ctrl == null) return;
            Control uiCtrl = ctrl;
            if (uiCtrl.Parent == null) return;
            highlightCtrl = new Panel();
            int space = 10;
            highlightCtrl.BackColor = Color.Red;
            highlightCtrl.Size = new Size(uiCtrl.Size.Width + space, uiCtrl.Size.Height + space);
            highlightCtrl.Location = new Point(uiCtrl.Location.X - (space / 2), uiCtrl.Location.Y - (space / 2));
            uiCtrl.Parent.Controls.Add(highlightCtrl);
        }

        /// <summary>
        /// Returns ctrl's ancestors outermost first, excluding ctrl, stopParentCtrl and everything
        /// above it. The result is null when ctrl has no parent or is itself the stop control.
        /// Example: Form &gt; Panel &gt; GroupBox &gt; TextBox with stop Panel gives [GroupBox].
        /// Without a stop control the list runs to the top-level parent.
        /// </summary>
        public static List<Control> getParentControlList(Control ctrl, object stopParentCtrl) {
            if (!(ctrl != null && ctrl.Parent != null) || (stopParentCtrl != null && ctrl == stopParentCtrl)) return null;
            List<Control> parentCtrlList = null;
            getParentControlList2(ctrl.Parent, stopParentCtrl, ref parentCtrlList);
            return parentCtrlList;
        }
        private static void getParentControlList2(Control ctrl, object stopParentCtrl, ref List<Control> parentCtrlList) {
            if (ctrl == null || (stopParentCtrl != null && ctrl == stopParentCtrl)) return;
            // Recursing before adding puts the outermost ancestor at index 0.
            getParentControlList2(ctrl.Parent, stopParentCtrl, ref parentCtrlList);
            ValneVo.Add(ref parentCtrlList, ctrl);
        }

        /// <summary>
        /// Direct children only, in Controls order; null when there are none.
        /// </summary>
        public static List<Control> getSubControlList(Control ctrl) {
            if (!(ctrl != null && ctrl.Controls != null) || ctrl.Controls.Count < 1) return null;
            List<Control> subCtrlList = null;
            foreach (Control subCtrl in ctrl.Controls) ValneVo.Add(ref subCtrlList, subCtrl);
            return subCtrlList;
        }

        /// <summary>
        /// Walks up to the nearest ancestor whose type is T, derives from T or implements T as an
        /// interface, and returns default when there is none.
        /// </summary>
        public static T getFirstParentControlOfType<T>(Control ctrl) where T : Control {
            if (ctrl == null || ctrl.Parent == null) return default(T);
            if (ctrl.Parent.GetType().Equals(typeof(T)) || ctrl.Parent.GetType().IsSubclassOf(typeof(T)) || ctrl.Parent.GetType().IsAssignableFrom(typeof(T)) || NORMETOArray.Contains(ctrl.Parent.GetType().GetInterfaces(), typeof(T)))
                return (T) ctrl.Parent;
            else
                return getFirstParentControlOfType<T>(ctrl.Parent);
        }
        /// <summary>
        /// Returns object so T can be an interface or another non-Control type, and adds an is-T
        /// test to the type checks.
        /// </summary>
        public static object getFirstParentControlOfType2<T>(Control ctrl) {
            if (ctrl == null || ctrl.Parent == null) return default(T);
            if (ctrl.Parent is T || ctrl.Parent.GetType().Equals(typeof(T)) || ctrl.Parent.GetType().IsSubclassOf(typeof(T)) || ctrl.Parent.GetType().IsAssignableFrom(typeof(T)) || NORMETOArray.Contains(ctrl.Parent.GetType().GetInterfaces(), typeof(T)))
                return ctrl.Parent;
            else
                return getFirstParentControlOfType2<T>(ctrl.Parent);
        }
        /// <summary>
        /// Same walk as the generic version, with the type given at run time.
        /// </summary>
        public static Control getFirstParentControlOfType(Control ctrl, Type parentType) {
            if (ctrl == null || ctrl.Parent == null) return null;
            if (ctrl.Parent.GetType().Equals(parentType) || ctrl.Parent.GetType().IsSubclassOf(parentType) || ctrl.Parent.GetType().IsAssignableFrom(parentType) || NORMETOArray.Contains(ctrl.Parent.GetType().GetInterfaces(), parentType))
                return ctrl.Parent;
            else
                return getFirstParentControlOfType(ctrl.Parent, parentType);
        }
        /// <summary>
        /// Returns the Name of a Control, and null for null or for any other object.
        /// </summary>
        public static string getControlName(object ctrl) {
            if (ctrl == null) return null;
            if (ctrl is Control) {
                Control uiCtrl = (Control) ctrl;
                return uiCtrl.Name;
            }
            return null;
        }

        /// <summary>
        /// For two controls inside parentStopCtrl, finds their own controls or ancestors that are
        /// siblings under their lowest common ancestor, so the location comparer can order them.
        /// Controls that are equal or already siblings are returned as they are. Every failed
        /// precondition throws a plain Exception.
        /// </summary>
        public static void getControlsInsideCommonParent(Control ctrlA, Control ctrlB, Control parentStopCtrl, out Control ctrlAOut, out Control ctrlBOut) {
            ctrlAOut = ctrlBOut = null;
            // Shouldn't occur
            if (ctrlA == null || ctrlB == null) throw new Exception();
            if (ctrlA != null && ctrlB != null) {
                Control tempCtrlA = ctrlA;
                Control tempCtrlB = ctrlB;
                if (tempCtrlA.Parent == null || tempCtrlB.Parent == null) throw new Exception();
                // If controls are the same return them or if they have the same parent, return the controls
                // This shouldn't happen but it is a failsafe.
                if (tempCtrlA == tempCtrlB || tempCtrlA.Parent == tempCtrlB.Parent) {
                    ctrlAOut = tempCtrlA;
                    ctrlBOut = tempCtrlB;
                    return;
                }
                // Can't continue without a parentStopCtrl because it is impossible to determine how far up the tree to go to get controls that have the same parent otherwise
                if (parentStopCtrl == null) throw new Exception();
                // Neither control may be the parentStopCtrl itself, and both must be inside it
                if (tempCtrlA == parentStopCtrl) throw new Exception();
                if (!isParentOf(parentStopCtrl, tempCtrlA, parentStopCtrl.Parent)) throw new Exception();
                if (tempCtrlB == parentStopCtrl) throw new Exception();
                if (!isParentOf(parentStopCtrl, tempCtrlB, parentStopCtrl.Parent)) throw new Exception();
                // When A's parent contains B, A is paired with the ancestor of B that sits
                // directly in A's parent; the next branch does the reverse.
                if (isParentOf(tempCtrlA.Parent, tempCtrlB, parentStopCtrl)) {
                    // if controlA.Parent is a parent of controlB then use controlA and the parent control of controlB that has a common parent with controlA (controlA.Parent)
                    ctrlAOut = tempCtrlA;
                    ctrlBOut = getParentControlInsideTargetParent(tempCtrlA.Parent, tempCtrlB, parentStopCtrl);
                    if (ctrlBOut == null) throw new Exception();
                } else if (isParentOf(tempCtrlB.Parent, tempCtrlA, parentStopCtrl)) {
                    // if controlB.Parent is a parent of controlA then use controlB and the parent control of controlA that has a common parent with controlB (controlB.Parent)
                    ctrlBOut = tempCtrlB;
                    ctrlAOut = getParentControlInsideTargetParent(tempCtrlB.Parent, tempCtrlA, parentStopCtrl);
                    if (ctrlAOut == null) throw new Exception();
                } else {
                    // Neither tempCtrlA.Parent nor tempCtrlB.Parent is the parent of the other
                    List<Control> tempCtrlAParentList = getParentControlList(tempCtrlA, parentStopCtrl);
                    List<Control> tempCtrlBParentList = getParentControlList(tempCtrlB, parentStopCtrl);
                    if (!(ValneVo.NotNullOrEmpty(tempCtrlAParentList) && ValneVo.NotNullOrEmpty(tempCtrlBParentList))) throw new Exception();
                    // The stop control is put in front of both lists, so they share a first entry
                    // before the two are compared.
                    ValneVo.Insert(ref tempCtrlAParentList, parentStopCtrl, 0);
                    ValneVo.Insert(ref tempCtrlBParentList, parentStopCtrl, 0);
                    Control highestCtrl = null;
                    // The lists are walked in step from the top. highestCtrl ends at the last
                    // position where both hold the same control, and a mismatch at the very first
                    // position throws.
                    for (int i = 0; (i < tempCtrlAParentList.Count) && (i < tempCtrlBParentList.Count); i++) {
                        if (tempCtrlAParentList[i] == tempCtrlBParentList[i]) highestCtrl = tempCtrlBParentList[i];
                        else if (highestCtrl == null) throw new Exception();
                    }
                    if (highestCtrl == null) throw new Exception();
                    ctrlAOut = getParentControlBetweenHigherParentAndChildControl(highestCtrl, tempCtrlA, parentStopCtrl);
                    ctrlBOut = getParentControlBetweenHigherParentAndChildControl(highestCtrl, tempCtrlB, parentStopCtrl);
                }
            }
            if (ctrlAOut == null || ctrlBOut == null) throw new Exception();
        }
        /// <summary>
        /// Climbs lowerCtrl's parents until one sits directly in targetParentCtrl, and throws on
        /// reaching the stop control or running out of parents.
        /// </summary>
        private static Control getParentControlInsideTargetParent(Control targetParentCtrl, Control lowerCtrl, object parentStopCtrl) {
            if (!(targetParentCtrl != null && lowerCtrl != null) || (parentStopCtrl != null && lowerCtrl == parentStopCtrl)) throw new Exception();
            if (lowerCtrl.Parent == targetParentCtrl) return lowerCtrl;
            return getParentControlInsideTargetParent(targetParentCtrl, lowerCtrl.Parent, parentStopCtrl);
        }
        /// <summary>
        /// Returns the child of targetParentCtrl on the path down to childCtrl. It throws unless
        /// targetParentCtrl is a proper ancestor found below stopParentCtrl.
        /// </summary>
        public static Control getParentControlBetweenHigherParentAndChildControl(Control targetParentCtrl, Control childCtrl, Control stopParentCtrl) {
            if (!(targetParentCtrl != null && childCtrl != null && targetParentCtrl != childCtrl) || !isParentOf(targetParentCtrl, childCtrl, stopParentCtrl)) throw new Exception();
            List<Control> parentCtrlList = getParentControlList(childCtrl, targetParentCtrl);
            if (!ValneVo.NotNullOrEmpty(parentCtrlList)) throw new Exception();
            return parentCtrlList[0];
        }
        /// <summary>
        /// Assigns dateTime to every DateTimePicker at any depth below ctrl.
        /// </summary>
        public static void setAllDateTimePickersInControl(Control ctrl, DateTime dateTime) {
            List<Control> subCtrlList = null;
            getAllSubControls(ctrl, new List<Type>() { typeof(DateTimePicker) }, ref subCtrlList, null);
            if (ValneVo.NotNullOrEmpty(subCtrlList)) {
                foreach (Control subCtrl in subCtrlList) {
                    DateTimePicker dtp = (DateTimePicker) subCtrl;
                    dtp.Value = dateTime;
                }
            }
        }

        public static IComparer<Control> CompareName() {
            if (ComparerName == null) ComparerName = new ComparerClasses.CompareName();
            return ComparerName;
        }
        public static IComparer<Control> CompareText() {
            if (ComparerText == null) ComparerText = new ComparerClasses.CompareText();
            return ComparerText;
        }
        public static IComparer<Control> ComparePath() {
            if (ComparerPath == null) ComparerPath = new ComparerClasses.ComparePath();
            return ComparerPath;
        }
        /// <summary>
        /// Returns the location comparer through its IComparer&lt;Control&gt; field, relying on
        /// IComparer's contravariance.
        /// </summary>
        public static IComparer<Control> CompareLocation() {
            if (ComparerLocation == null) ComparerLocation = new ComparerClasses.CompareLocation();
            return ComparerLocation;
        }
        /// <summary>
        /// Entry point of the comparison. It needs a B control and, when an A control is given, the
        /// same runtime type; otherwise it does nothing. The state-change interface comes from A's
        /// original parent when that parent implements I_AuditLog_StateChangeControl, and otherwise
        /// from B's.
        /// </summary>
        public static void getChanges(Control ctrlA, Control ctrlB, Control ctrlAParentCtrl, Control ctrlBParentCtrl, Control ctrlAOriginalParentCtrl, Control ctrlBOriginalParentCtrl, NORMETOControl.ControlWrapper ctrlAParentCtrlWrap, NORMETOControl.ControlWrapper ctrlBParentCtrlWrap, ref List<ControlWrapperChange> ctrlWrapChangeList, ThreadWrapper bwWrap) {
            if (!(ctrlB != null && (ctrlA == null || ctrlA.GetType().Equals(ctrlB.GetType()))) || ThreadWrapper.cancelled(bwWrap)) return;
            NORMETOControl.ControlWrapper ctrlAWrap = null;
            I_AuditLog_StateChangeControl i_StateChangeCtrl = null;
            if (ctrlA != null) {
                ctrlAWrap = new NORMETOControl.ControlWrapper(ctrlAParentCtrlWrap != null ? ctrlAParentCtrlWrap.parentColl : null, ctrlAParentCtrlWrap, ctrlA, null, ctrlAParentCtrl, ctrlAOriginalParentCtrl, null, null);
                if (ctrlAOriginalParentCtrl != null && ctrlAOriginalParentCtrl is I_AuditLog_StateChangeControl) i_StateChangeCtrl = (I_AuditLog_StateChangeControl) ctrlAOriginalParentCtrl;
            }
            NORMETOControl.ControlWrapper ctrlBWrap = null;
            if (ctrlB != null) {
                ctrlBWrap = new NORMETOControl.ControlWrapper(ctrlBParentCtrlWrap != null ? ctrlBParentCtrlWrap.parentColl : null, ctrlBParentCtrlWrap, ctrlB, null, ctrlBParentCtrl, ctrlBOriginalParentCtrl, null, null);
                if (ctrlBOriginalParentCtrl != null && ctrlBOriginalParentCtrl is I_AuditLog_StateChangeControl && i_StateChangeCtrl == null) i_StateChangeCtrl = (I_AuditLog_StateChangeControl) ctrlBOriginalParentCtrl;
            }
            NORMETOControl.ControlWrapperChange ctrlWrapChange = new NORMETOControl.ControlWrapperChange(ctrlAWrap, ctrlBWrap, null);
            List<NORMETOControl.ControlWrapperChange> changeList = null;
            // init walks both trees and fills changeList with every visited pair, parents before
            // children.
            ctrlWrapChange.init(true, ctrlAParentCtrlWrap, ctrlBParentCtrlWrap, ctrlAParentCtrl, ctrlBParentCtrl, ctrlAOriginalParentCtrl, ctrlBOriginalParentCtrl, i_StateChangeCtrl, ref changeList, bwWrap);
            if (ValneVo.NotNullOrEmpty(changeList)) {
                // Find all generated controlWrapperChange objects that are state change controls
                List<ControlWrapperChange> generatedCtrlToAddWrapList = null;
                // Pairs flagged as state-change controls are collected before filtering, because
                // the filter below may remove them.
                foreach (ControlWrapperChange ctrlWrapChg in changeList) {
                    if (!ctrlWrapChg.isStateChangeCtrl) continue;
                    ValneVo.Add(ref generatedCtrlToAddWrapList, ctrlWrapChg);
                }
                if (ValneVo.NotNullOrEmpty(generatedCtrlToAddWrapList)) {
                    // Remove all generated controlWrapperChange objects that have no changes in them recording and are not display ctrls
                    for (int i = changeList.Count - 1; i >= 0; i--) {
                        ControlWrapperChange ctrlWrapChg = changeList[i];
                        if (ctrlWrapChg.display || ctrlWrapChg.dataModified || (ctrlWrapChg.a != null && ctrlWrapChg.a.stateCtrl != null) || (ctrlWrapChg.b != null && ctrlWrapChg.b.stateCtrl != null)) continue;
                        changeList.RemoveAt(i);
                    }
                    foreach (ControlWrapperChange generatedCtrlToAddWrap in generatedCtrlToAddWrapList) {
                        List<ControlWrapperChange> ctrlWrapChangeAndParentWrapList = null;
                        int a = 0;
                        // Gathers, in list order, every remaining pair whose state control on
                        // either side is the control of this state-change pair.
                        for (; a < changeList.Count; a++) {
                            ControlWrapperChange selectedCWW = changeList[a];
                            if ((generatedCtrlToAddWrap.a != null && generatedCtrlToAddWrap.a.ctrl != null && selectedCWW.a != null && selectedCWW.a.stateCtrl != null && selectedCWW.a.stateCtrl == generatedCtrlToAddWrap.a.ctrl) || (generatedCtrlToAddWrap.b != null && generatedCtrlToAddWrap.b.ctrl != null && selectedCWW.b != null && selectedCWW.b.stateCtrl != null && selectedCWW.b.stateCtrl == generatedCtrlToAddWrap.b.ctrl)) {
                                ValneVo.Add(ref ctrlWrapChangeAndParentWrapList, selectedCWW);
                            }
                        }
                        if (ValneVo.NotNullOrEmpty(ctrlWrapChangeAndParentWrapList)) {
                            // Using ctrlWrapChangeAndParentWrapList[ctrlWrapChangeAndParentWrapList.Count - 1] because the last item in the list will
                            // always be the last ControlWrapper object on the same child tree as the generatedCtrlToAddWrap object
                            int? generatedCtrlToAddWrapInsertIndexInChangeList = null;
                            // The expanded copies are inserted into changeList at the index where
                            // the last gathered pair was found.
                            if (ValneVo.ContainsReference(changeList, ctrlWrapChangeAndParentWrapList[ctrlWrapChangeAndParentWrapList.Count - 1], out generatedCtrlToAddWrapInsertIndexInChangeList)) {
                                List<NORMETOControl.ControlWrapperChange> clonedCtrlWrapChangeAndParentWrapList = null;
                                for (int i = 0; i < ctrlWrapChangeAndParentWrapList.Count; i++) ValneVo.Add(ref clonedCtrlWrapChangeAndParentWrapList, ctrlWrapChangeAndParentWrapList[i].clone());
                                List<ControlWrapperChange> incrementedNewList = null;
                                bool loop = false;
                                // Each round clones every gathered pair, steps its state index and
                                // re-runs init without recursion, collecting the results. Only the
                                // first pair of a round calls setState, moving the shared state
                                // control to the new record. Example: a grid with 3 rows at index
                                // 0 yields copies for rows 1 and 2; then the step fails and the
                                // loop ends.
                                do {
                                    for (int i = 0; i < clonedCtrlWrapChangeAndParentWrapList.Count; i++) {
                                        NORMETOControl.ControlWrapperChange selectedClonedCtrlWrapChgParent = clonedCtrlWrapChangeAndParentWrapList[i];
                                        selectedClonedCtrlWrapChgParent = selectedClonedCtrlWrapChgParent.clone();
                                        clonedCtrlWrapChangeAndParentWrapList[i] = selectedClonedCtrlWrapChgParent;
                                        loop = selectedClonedCtrlWrapChgParent.incrementStateCtrlIndex();
                                        if (!loop) {
                                            break;
                                        }
                                        if (i == 0) selectedClonedCtrlWrapChgParent.setState();
                                        selectedClonedCtrlWrapChgParent.init(false, ctrlAParentCtrlWrap, ctrlBParentCtrlWrap, ctrlAParentCtrl, ctrlBParentCtrl, ctrlAOriginalParentCtrl, ctrlBOriginalParentCtrl, null, bwWrap);
                                        ValneVo.Add(ref incrementedNewList, selectedClonedCtrlWrapChgParent);
                                    }
                                } while (loop == true);
                                ValneVo.InsertRange(ref changeList, incrementedNewList, generatedCtrlToAddWrapInsertIndexInChangeList.Value);
                            }
                        }
                    }
                }
                // Final filter keeps only pairs that are modified or flagged for display. Because
                // init sets display equal to dataModified, this leaves the modified pairs.
                for (int i = changeList.Count - 1; i >= 0; i--) {
                    ControlWrapperChange ctrlWrapChg = changeList[i];
                    if (ctrlWrapChg.display || ctrlWrapChg.dataModified) continue;
                    changeList.RemoveAt(i);
                }
            }
            // The filtered pairs are appended to the caller's list, which is passed by ref and may
            // start as null.
            ValneVo.AddRange(ref ctrlWrapChangeList, changeList);
        }

        /// <summary>
        /// Rebuilds changes found on one pair of trees against another pair by matching controls on
        /// their full path. Source pairs whose parent wrapper control has a different name from the
        /// target parent's are skipped, and so are pairs whose B control has no match in targetB.
        /// Flags, state index, location and description are copied from the source.
        /// </summary>
        public static void translateChanges(Control targetA, Control targetB, NORMETOControl.ControlWrapper targetAParentCtrlWrap, NORMETOControl.ControlWrapper targetBParentCtrlWrap, List<ControlWrapperChange> sourceCtrlChangeWrapList, ref List<ControlWrapperChange> ctrlChangeWrapList, ThreadWrapper bwWrap) {
            if (!ValneVo.NotNullOrEmpty(sourceCtrlChangeWrapList)) return;
            // Only input controls and tab controls are collected as targets, both as the controls
            // to match and as their state controls.
            List<Type> typeList = new List<Type>() { typeof(TextBoxBase), typeof(ComboBox), typeof(CheckBox), typeof(DateTimePicker), typeof(NumericUpDown), typeof(RadioButton), typeof(DataGridView), typeof(ListView), typeof(TabControl) };
            List<Control> targetASubCtrlList = null;
            getAllSubControls(targetA, typeList, ref targetASubCtrlList, bwWrap);
            // Both target lists are sorted with the same path comparer that is later used to
            // search them.
            ValneVo.Sort(ref targetASubCtrlList, ComparePath());
            List<Control> targetBSubCtrlList = null;
            getAllSubControls(targetB, typeList, ref targetBSubCtrlList, bwWrap);
            ValneVo.Sort(ref targetBSubCtrlList, ComparePath());
            foreach (ControlWrapperChange sourceCtrlChangeWrap in sourceCtrlChangeWrapList) {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                Control targetACtrl = null;
                Control targetACtrlStateCtrl = null;
                if (sourceCtrlChangeWrap.a != null) {
                    // A named target parent and a named source parent must agree; when either name
                    // is missing the pair is still translated.
                    if (targetAParentCtrlWrap != null && targetAParentCtrlWrap.ctrl != null && getControlName(targetAParentCtrlWrap.ctrl) != null && sourceCtrlChangeWrap.a.parentCtrlWrap != null && sourceCtrlChangeWrap.a.parentCtrlWrap.ctrl != null && getControlName(sourceCtrlChangeWrap.a.parentCtrlWrap.ctrl) != null && !(getControlName(targetAParentCtrlWrap.ctrl).Equals(getControlName(sourceCtrlChangeWrap.a.parentCtrlWrap.ctrl)))) {
                        continue;
                    }
                    if (sourceCtrlChangeWrap.a.ctrl != null) {
                        string pathStr = NORMETOControl.getPathString(sourceCtrlChangeWrap.a.ctrl);
                        targetACtrl = ValneVo.SearchList_GetFirstMatching(sourceCtrlChangeWrap.a.ctrl, targetASubCtrlList, ComparePath());
                    }
                    if (sourceCtrlChangeWrap.a.stateCtrl != null) targetACtrlStateCtrl = ValneVo.SearchList_GetFirstMatching(sourceCtrlChangeWrap.a.stateCtrl, targetASubCtrlList, ComparePath());
                }
                NORMETOControl.ControlWrapper targetACtrlWrap = null;
                // The new wrapper takes targetA as its parent control. The state index and text
                // come from the source side, since the A source is set whenever a target A control
                // was found.
                if (targetACtrl != null) targetACtrlWrap = new NORMETOControl.ControlWrapper(targetAParentCtrlWrap != null ? targetAParentCtrlWrap.parentColl : null, targetAParentCtrlWrap, targetACtrl, null, targetA, null, null, null, targetACtrlStateCtrl, sourceCtrlChangeWrap.a.stateCtrlIndex, sourceCtrlChangeWrap.a.location, sourceCtrlChangeWrap.a.description);
                Control targetBCtrl = null;
                Control targetBCtrlStateCtrl = null;
                if (sourceCtrlChangeWrap.b != null) {
                    if (targetBParentCtrlWrap != null && targetBParentCtrlWrap.ctrl != null && getControlName(targetBParentCtrlWrap.ctrl) != null && sourceCtrlChangeWrap.b.parentCtrlWrap != null && sourceCtrlChangeWrap.b.parentCtrlWrap.ctrl != null && getControlName(sourceCtrlChangeWrap.b.parentCtrlWrap.ctrl) != null && !(getControlName(targetBParentCtrlWrap.ctrl).Equals(getControlName(sourceCtrlChangeWrap.b.parentCtrlWrap.ctrl)))) {
                        continue;
                    }
                    if (sourceCtrlChangeWrap.b.ctrl != null) targetBCtrl = ValneVo.SearchList_GetFirstMatching(sourceCtrlChangeWrap.b.ctrl, targetBSubCtrlList, ComparePath());
                    if (sourceCtrlChangeWrap.b.stateCtrl != null) targetBCtrlStateCtrl = ValneVo.SearchList_GetFirstMatching(sourceCtrlChangeWrap.b.stateCtrl, targetBSubCtrlList, ComparePath());
                }
                NORMETOControl.ControlWrapper targetBCtrlWrap = null;
                if (targetBCtrl != null) targetBCtrlWrap = new NORMETOControl.ControlWrapper(targetBParentCtrlWrap != null ? targetBParentCtrlWrap.parentColl : null, targetBParentCtrlWrap, targetBCtrl, null, targetB, null, null, null, targetBCtrlStateCtrl, sourceCtrlChangeWrap.b.stateCtrlIndex, sourceCtrlChangeWrap.b.location, sourceCtrlChangeWrap.b.description);
                // A pair is kept only when its B control exists in the target tree; a missing A
                // control leaves an A-less pair.
                if (targetBCtrlWrap == null) continue;
                ControlWrapperChange targetChangeCtrlWrap = new NORMETOControl.ControlWrapperChange(targetACtrlWrap, targetBCtrlWrap, null, sourceCtrlChangeWrap.isStateChangeCtrl, sourceCtrlChangeWrap.canDetectChange, sourceCtrlChangeWrap.isParentTypeCtrl, sourceCtrlChangeWrap.dataModified, sourceCtrlChangeWrap.display);
                // Row and cell changes are translated by the grid and list view helpers, which
                // write the new list straight into the target pair's ctrlCompChangeList through
                // the out argument.
                if (ValneVo.NotNullOrEmpty(sourceCtrlChangeWrap.ctrlCompChangeList)) {
                    if (targetChangeCtrlWrap.b.ctrl is DataGridView) {
                        DataGridView targetADGV = null;
                        if (targetChangeCtrlWrap.a != null && targetChangeCtrlWrap.a.ctrl != null && targetChangeCtrlWrap.a.ctrl is DataGridView) targetADGV = (DataGridView) targetChangeCtrlWrap.a.ctrl;
                        DataGridView targetBDGV = (DataGridView) targetChangeCtrlWrap.b.ctrl;
                        NORMETODataGridView.translateChanges(targetADGV, targetBDGV, targetChangeCtrlWrap, null, sourceCtrlChangeWrap.ctrlCompChangeList, out targetChangeCtrlWrap.ctrlCompChangeList, bwWrap);
                    } else if (targetChangeCtrlWrap.b.ctrl is ListView) {
                        ListView targetALV = null;
                        if (targetChangeCtrlWrap.a != null && targetChangeCtrlWrap.a.ctrl != null && targetChangeCtrlWrap.a.ctrl is ListView) targetALV = (ListView) targetChangeCtrlWrap.a.ctrl;
                        ListView targetBLV = (ListView) targetChangeCtrlWrap.b.ctrl;
                        NORMETOListView.translateChanges(targetALV, targetBLV, targetChangeCtrlWrap, sourceCtrlChangeWrap.ctrlCompChangeList, out targetChangeCtrlWrap.ctrlCompChangeList, bwWrap);
                    }
                }
                ValneVo.Add(ref ctrlChangeWrapList, targetChangeCtrlWrap);
            }
        }
    }
}
