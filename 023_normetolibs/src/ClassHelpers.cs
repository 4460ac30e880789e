/*
 * Provides two IComparer<Control> orderings for Windows Forms controls, one by Name and one by
 * Text, together with static accessors that create one instance of each on first call and hand
 * back that same instance afterwards. Both orderings put null controls before non-null ones and
 * treat two nulls as equal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.libs
{
    public class ClassHelpers
    {
        public class ControlHelper
        {
            public class ComparerClasses
            {
                /// <summary>
                /// Sorting controls named "b", null and "a" with this comparer gives null, "a",
                /// "b". Names are compared with String.CompareTo, which uses the current culture.
                /// </summary>
                public class CompareName : IComparer<Control>
                {
                    public int Compare(Control ctrlA, Control ctrlB)
                    {
                        if (ctrlA == null)
                        {
                            if (ctrlB == null) return 0;
                            else return -1;
                        }
                        else
                        {
                            if (ctrlB == null) return 1;
                            else return ctrlA.Name.CompareTo(ctrlB.Name);
                        }
                    }
                }

                public class CompareText : IComparer<Control>
                {
                    public int Compare(Control ctrlA, Control ctrlB)
                    {
                        if (ctrlA == null)
                        {
                            if (ctrlB == null) return 0;
                            else return -1;
                        }
                        else
                        {
                            // Same null rule as CompareName; non-null controls are ordered by Text
                            // using String.CompareTo under the current culture.
                            if (ctrlB == null) return 1;
                            else return ctrlA.Text.CompareTo(ctrlB.Text);
                        }
                    }
                }
            }
            /// <summary>
            /// Cached comparer instances, filled by the accessors below on first use.
            /// </summary>
            static private IComparer<Control> NameComparer;
            static private IComparer<Control> TextComparer;

            /// <summary>
            /// Returns the shared CompareName instance, created on the first call and reused after
            /// that.
            /// </summary>
            static public IComparer<Control> CompareName()
            {
                if (NameComparer == null)
                {
                    NameComparer = new ClassHelpers.ControlHelper.ComparerClasses.CompareName();
                }
                return NameComparer;
            }

            /// <summary>
            /// Returns the shared CompareText instance, created lazily the same way.
            /// </summary>
            static public IComparer<Control> Control_Sort_Text_Helper()
            {
                if (TextComparer == null)
                {
                    TextComparer = new ClassHelpers.ControlHelper.ComparerClasses.CompareText();
                }
                return TextComparer;
            }

        }
    }
}
