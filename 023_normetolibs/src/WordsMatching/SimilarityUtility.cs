using System;
using System.Collections.Generic;
using System.Linq;

namespace WordsMatching
{
    /// <summary>
    /// Scores how closely each item of a list matches a search item by the text the caller builds for
    /// both (edit distance over the whole text and over its words), and gives the list back best first.
    /// Items are named by a unique id string; the caller turns that id back into a search key.
    /// </summary>
    public static class SimilarityUtility
    {
        public delegate object GetCriteriaValue(SimilarityScoreValuePair arg);
        public delegate string GetUniqueId(object arg);
        public delegate string GetString(object arg);

        public class SimilarityScoreValuePair
        {
            public string key;
            public double score;

            public SimilarityScoreValuePair(string key, double score)
            {
                this.key = key;
                this.score = score;
            }
        }

        public class SimilarityScoreValuePairCollection<T>
        {
            public List<SimilarityScoreValuePair> list = new List<SimilarityScoreValuePair>();
            private GetCriteriaValue getCriteriaValue;

            public SimilarityScoreValuePairCollection(GetCriteriaValue getCriteriaValue)
            {
                this.getCriteriaValue = getCriteriaValue;
            }

            /// <summary>
            /// The items of sortedList (sorted by comparer) in order of falling score; equal scores keep
            /// the order they were scored in. Pairs whose key finds no item are skipped.
            /// </summary>
            public List<T> getScoreSortedList(List<T> sortedList, IComparer<T> comparer)
            {
                List<T> result = new List<T>();
                if (sortedList == null || getCriteriaValue == null) return result;
                foreach (SimilarityScoreValuePair pair in list.OrderByDescending(p => p.score))
                {
                    object criteria = getCriteriaValue(pair);
                    if (!(criteria is T)) continue;
                    int index = sortedList.BinarySearch((T)criteria, comparer);
                    if (index >= 0) result.Add(sortedList[index]);
                }
                return result;
            }
        }

        /// <summary>
        /// Null when there is nothing to compare: no list or no delegates.
        /// </summary>
        public static SimilarityScoreValuePairCollection<T> calculateSimilarity<T>(GetCriteriaValue getCriteriaValue,
            GetUniqueId getUniqueId, GetString getString, T searchCriteria, List<T> list)
        {
            if (list == null || getCriteriaValue == null || getUniqueId == null || getString == null) return null;
            string searchStr = getString(searchCriteria);
            SimilarityScoreValuePairCollection<T> coll = new SimilarityScoreValuePairCollection<T>(getCriteriaValue);
            foreach (T item in list)
            {
                string id = getUniqueId(item);
                if (id == null) continue;
                coll.list.Add(new SimilarityScoreValuePair(id, getSimilarity(searchStr, getString(item))));
            }
            return coll;
        }

        /// <summary>
        /// 0 (nothing alike) to 1 (same text, ignoring case and punctuation): the better of the whole-text
        /// score and the mean, over the search words, of each word's best score against the other words.
        /// </summary>
        public static double getSimilarity(string str1, string str2)
        {
            List<string> words1 = getWords(str1), words2 = getWords(str2);
            if (words1.Count == 0 || words2.Count == 0) return 0;
            double whole = getEditSimilarity(string.Join(" ", words1), string.Join(" ", words2));
            double sum = 0;
            foreach (string w1 in words1)
                sum += words2.Max(w2 => getEditSimilarity(w1, w2));
            return Math.Max(whole, sum / words1.Count);
        }

        private static List<string> getWords(string str)
        {
            if (string.IsNullOrEmpty(str)) return new List<string>();
            return str.ToLowerInvariant().Split((" ,.;:-_/\\()\t\r\n").ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private static double getEditSimilarity(string a, string b)
        {
            int max = Math.Max(a.Length, b.Length);
            if (max == 0) return 1;
            int[] prev = new int[b.Length + 1], cur = new int[b.Length + 1];
            for (int j = 0; j <= b.Length; j++) prev[j] = j;
            for (int i = 1; i <= a.Length; i++)
            {
                cur[0] = i;
                for (int j = 1; j <= b.Length; j++)
                    cur[j] = Math.Min(Math.Min(cur[j - 1] + 1, prev[j] + 1), prev[j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
                int[] t = prev; prev = cur; cur = t;
            }
            return 1.0 - (double)prev[b.Length] / max;
        }
    }
}
