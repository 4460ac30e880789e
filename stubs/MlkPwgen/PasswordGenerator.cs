// Stand-in for MlkPwgen: random passwords from a cryptographic random source.
using System;
using System.Security.Cryptography;
using System.Text;

namespace MlkPwgen
{
    public static class PasswordGenerator
    {
        /// <summary>
        /// A password of length characters, each drawn uniformly from allowed.
        /// </summary>
        public static string Generate(int length, string allowed)
        {
            if (length < 0) throw new ArgumentOutOfRangeException("length");
            if (string.IsNullOrEmpty(allowed)) throw new ArgumentException("No characters allowed.", "allowed");
            var sb = new StringBuilder(length);
            byte[] buf = new byte[4];
            // Rejection sampling keeps every allowed character equally likely.
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)allowed.Length);
            using (var rng = new RNGCryptoServiceProvider())
            {
                while (sb.Length < length)
                {
                    rng.GetBytes(buf);
                    uint v = BitConverter.ToUInt32(buf, 0);
                    if (v >= limit) continue;
                    sb.Append(allowed[(int)(v % (uint)allowed.Length)]);
                }
            }
            return sb.ToString();
        }
    }
}
