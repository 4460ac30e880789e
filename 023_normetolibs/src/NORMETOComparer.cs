using System.Collections.Generic;

namespace normeto.opti.utilities
{
    /// <summary>
    /// Comparer helpers for the sorted object lists.
    /// </summary>
    public static class NORMETOComparer
    {
        /// <summary>
        /// Lets a comparer written for a base type sort and search lists of a derived type.
        /// </summary>
        public class ComparerConverter<TBase, T> : IComparer<T> where T : TBase
        {
            private readonly IComparer<TBase> baseComparer;

            public ComparerConverter(IComparer<TBase> baseComparer)
            {
                this.baseComparer = baseComparer;
            }

            public IComparer<T> Comparer
            {
                get { return this; }
            }

            public int Compare(T a, T b)
            {
                return baseComparer.Compare(a, b);
            }
        }
    }
}
