using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace Insight3
{
    /// <summary>
    /// An audiogram that the NOAH import finds beside its file (RALNEDOR&lt;acctid&gt;.Audiogram, JSON):
    /// the pure-tone thresholds of each ear, unmasked and masked, by frequency, and the speech
    /// results of each ear in two rows (SD and SR) of columns per test.
    /// </summary>
    public class AudioData
    {
        public enum Ear { Right, Left }

        public enum Masking { Unmasked, Masked }

        public enum AudioTestType { SRT, WRS, MCL, UCL, SISI }

        /// <summary>The frequencies (Hz) whose thresholds getMaskingFreq returns, in this order.</summary>
        public static readonly int[] Frequencies = new int[] { 250, 500, 1000, 2000, 3000, 4000, 6000, 8000 };

        /// <summary>Thresholds (dB HL) by frequency (Hz).</summary>
        public Dictionary<int, string> RightUnmasked, RightMasked, LeftUnmasked, LeftMasked;

        /// <summary>Speech results: for each test, its values by column.</summary>
        public Dictionary<AudioTestType, string[]> RSD, RSR, LSD, LSR;

        /// <summary>null when the text is not an audiogram.</summary>
        public static AudioData fromJSON(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<AudioData>(json);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The value of a test in a column of one speech row; empty when there is none.</summary>
        public static string getField(Dictionary<AudioTestType, string[]> data, AudioTestType testType, int column)
        {
            string[] values;
            if (data == null || !data.TryGetValue(testType, out values) || values == null || column < 0 || column >= values.Length)
                return string.Empty;
            return values[column] ?? string.Empty;
        }

        private Dictionary<int, string> thresholds(Ear ear, Masking masking)
        {
            if (ear == Ear.Right) return masking == Masking.Masked ? RightMasked : RightUnmasked;
            return masking == Masking.Masked ? LeftMasked : LeftUnmasked;
        }

        /// <summary>The thresholds of one ear at each of Frequencies; empty where none was measured.</summary>
        public string[] getMaskingFreq(Ear ear, Masking masking)
        {
            Dictionary<int, string> t = thresholds(ear, masking);
            string[] values = new string[Frequencies.Length];
            for (int i = 0; i < Frequencies.Length; i++)
            {
                string v;
                values[i] = t != null && t.TryGetValue(Frequencies[i], out v) && v != null ? v : string.Empty;
            }
            return values;
        }

        /// <summary>
        /// The pure-tone average: the mean of the thresholds at 500, 1000 and 2000 Hz, rounded;
        /// empty unless all three were measured.
        /// </summary>
        public string getPTA(Ear ear, Masking masking)
        {
            Dictionary<int, string> t = thresholds(ear, masking);
            if (t == null) return string.Empty;
            double sum = 0;
            foreach (int f in new int[] { 500, 1000, 2000 })
            {
                string v;
                double d;
                if (!t.TryGetValue(f, out v) || !double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return string.Empty;
                sum += d;
            }
            return Math.Round(sum / 3).ToString(CultureInfo.InvariantCulture);
        }
    }
}
