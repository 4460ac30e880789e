namespace normeto.opti.utilities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Null-safe array helpers, the array counterpart of ValneVo.
    /// </summary>
    public static class NORMETOArray
    {
        public static bool NotNullOrEmpty<T>(T[] arr)
        {
            if (arr == null || arr.Length < 1) return false;
            return true;
        }

        // A null array counts 0. With stopAtNull only the items before the first null count: an
        // array rented from a pool is longer than what was put in it.
        public static int getLength<T>(T[] arr, bool stopAtNull = false)
        {
            if (arr == null) return 0;
            if (stopAtNull)
                for (int i = 0; i < arr.Length; i++)
                    if (arr[i] == null) return i;
            return arr.Length;
        }

        // An index outside the array gives default(T).
        public static T getItemAtIndex<T>(T[] arr, int index)
        {
            if (arr == null || index < 0 || index >= arr.Length) return default(T);
            return arr[index];
        }

        // An index outside the array is ignored.
        public static void setValueAtIndex<T>(T[] arr, int index, T value)
        {
            if (arr == null || index < 0 || index >= arr.Length) return;
            arr[index] = value;
        }

        // -1 when the item is not in the array.
        public static int GetIndex<T>(T[] arr, T item)
        {
            if (arr == null) return -1;
            return Array.IndexOf(arr, item);
        }

        public static bool Contains<T>(T[] arr, T value)
        {
            return GetIndex(arr, value) >= 0;
        }

        public static List<T> ToList<T>(T[] arr)
        {
            return ToList(arr, false);
        }

        // emptyListIfNone true gives an empty list for a null or empty array, false gives null.
        // Also callable as arr.ToList(flag); arr.ToList() stays LINQ's.
        public static List<T> ToList<T>(this T[] arr, bool emptyListIfNone)
        {
            if (!NotNullOrEmpty(arr)) return emptyListIfNone ? new List<T>() : null;
            return new List<T>(arr);
        }

        public static T[] getNew<T>(T[] arr)
        {
            if (arr == null) return null;
            return (T[])arr.Clone();
        }

        public static bool ArrayEquals<T>(T[] a, T[] b)
        {
            return ArrayEquals(a, b, false);
        }

        // Null and empty are equal. ignoreOrder true compares the items as sorted multisets.
        public static bool ArrayEquals<T>(T[] a, T[] b, bool ignoreOrder)
        {
            int lengthA = getLength(a), lengthB = getLength(b);
            if (lengthA != lengthB) return false;
            if (lengthA == 0) return true;

            if (ignoreOrder)
            {
                List<T> rest = new List<T>(b);
                foreach (T item in a)
                {
                    int index = rest.FindIndex(x => EqualityComparer<T>.Default.Equals(x, item));
                    if (index < 0) return false;
                    rest.RemoveAt(index);
                }
                return true;
            }

            for (int i = 0; i < lengthA; i++)
                if (!EqualityComparer<T>.Default.Equals(a[i], b[i])) return false;
            return true;
        }

        public static bool areEqual<T>(T[] a, T[] b)
        {
            return ArrayEquals(a, b, false);
        }

        // The arrays joined in list order; null arrays are skipped.
        public static T[] CombineArrays<T>(List<T[]> arrList)
        {
            List<T> list = new List<T>();
            if (arrList != null)
                foreach (T[] arr in arrList)
                    if (arr != null) list.AddRange(arr);
            return list.ToArray();
        }

        // Copies source into dest from destStart to destEnd, both inclusive.
        public static void CopyRange<T>(T[] dest, T[] source, int destStart, int destEnd)
        {
            if (dest == null || source == null) return;
            int count = Math.Min(destEnd - destStart + 1, Math.Min(source.Length, dest.Length - destStart));
            if (destStart < 0 || count <= 0) return;
            Array.Copy(source, 0, dest, destStart, count);
        }

        // The items from start to end, both inclusive.
        public static T[] CopyRange<T>(T[] source, long start, long end)
        {
            if (source == null) return null;
            if (start < 0) start = 0;
            if (end > source.Length - 1) end = source.Length - 1;
            if (end < start) return new T[0];
            T[] result = new T[end - start + 1];
            Array.Copy(source, start, result, 0, result.Length);
            return result;
        }

        // Pieces of at most maxPieceSize items, in order.
        public static List<T[]> split<T>(T[] arr, long maxPieceSize)
        {
            List<T[]> pieces = new List<T[]>();
            if (arr == null) return pieces;
            if (maxPieceSize < 1) maxPieceSize = arr.Length > 0 ? arr.Length : 1;
            for (long start = 0; start < arr.Length; start += maxPieceSize)
                pieces.Add(CopyRange(arr, start, Math.Min(start + maxPieceSize, arr.Length) - 1));
            return pieces;
        }

        public static T[] merge<T>(List<T[]> pieces)
        {
            return CombineArrays(pieces);
        }

        // Null items become empty strings.
        public static void FillStrArrWithEmpty(string[] arr)
        {
            if (arr == null) return;
            for (int i = 0; i < arr.Length; i++)
                if (arr[i] == null) arr[i] = string.Empty;
        }
    }
}
