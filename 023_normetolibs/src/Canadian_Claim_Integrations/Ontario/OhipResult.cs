/*
 * Represents one line of an OHIP result file and loads every result line from such a file.
 * getOhipResults discards the first line and any line containing "TRAILER", builds an OhipResult
 * from each remaining line, and keeps those whose hasData flag is true. Two results are equal when
 * claim number, transaction code and tag number all match. The static comparers sort in descending
 * order.
 */
using System;
using System.Collections.Generic;

namespace normeto.libs.Canadian_Claim_Integrations.Ontario
{
    [Serializable]
    public class OhipResult : hLinkResult
    {
        /// <summary>
        /// Starts false; getOhipResults returns only results whose flag is true after construction.
        /// </summary>
        private bool hasData = false;

        /// <summary>
        /// Negating CompareTo reverses the order, so sorting with this comparer puts the latest
        /// assessment date first; CompareByClaimNumber does the same for claim numbers.
        /// </summary>
        public static int CompareByAsessmentDate(OhipResult r1, OhipResult r2)
        {
            return -r1.AssessmentDate.CompareTo(r2.AssessmentDate);
        }

        public static int CompareByClaimNumber(OhipResult r1, OhipResult r2)
        {
            return -r1.ClaimNumber.CompareTo(r2.ClaimNumber);
        }

        public OhipResult() { ExplanationCodes = new List<string>(); FeeModifiers = new List<string>(); }
        /// <summary>
        /// Both lists exist before parseData runs, so parsing can add to them.
        /// </summary>
        public OhipResult(string data) { ExplanationCodes = new List<string>(); FeeModifiers = new List<string>(); parseData(data); }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            OhipResult result = obj as OhipResult;

            if (result == null) return false;

            return ClaimNumber == result.ClaimNumber && TransActionCode == result.TransActionCode && TransTagNumber == result.TransTagNumber;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static OhipResult[] getOhipResults(string fileName)
        {
            List<OhipResult> results = new List<OhipResult>();
            System.IO.StreamReader reader = new System.IO.StreamReader(fileName);

            // The first line is read and discarded as a header.
            string header = reader.ReadLine();

            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();

                // A line containing "TRAILER" anywhere is skipped, not parsed.
                if (line.IndexOf("TRAILER") != -1)
                    continue;

                OhipResult result = new OhipResult(line);

                if (result.hasData)
                    results.Add(result);
            }

            return results.ToArray();
        }
    }
}
