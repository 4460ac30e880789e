// Stand-in for Google.Authenticator: TOTP (RFC 6238 over RFC 4226, HMAC-SHA1, 30-second steps, 6 digits) computed for real.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Google.Authenticator
{
    public class TwoFactorAuthenticator
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Codes of the steps within this much of now are accepted.</summary>
        public static readonly TimeSpan DefaultClockDriftTolerance = TimeSpan.FromMinutes(5);

        public bool ValidateTwoFactorPIN(string accountSecretKey, string twoFactorCodeFromClient, bool secretIsBase32 = false)
        {
            return ValidateTwoFactorPIN(accountSecretKey, twoFactorCodeFromClient, DefaultClockDriftTolerance, secretIsBase32);
        }

        public bool ValidateTwoFactorPIN(string accountSecretKey, string twoFactorCodeFromClient, TimeSpan timeTolerance, bool secretIsBase32 = false)
        {
            if (string.IsNullOrEmpty(accountSecretKey) || string.IsNullOrWhiteSpace(twoFactorCodeFromClient))
                return false;
            string code = twoFactorCodeFromClient.Trim();
            foreach (string pin in GetCurrentPINs(accountSecretKey, timeTolerance, secretIsBase32))
                if (pin == code)
                    return true;
            return false;
        }

        public string GetCurrentPIN(string accountSecretKey, bool secretIsBase32 = false)
        {
            return GeneratePINAtInterval(KeyBytes(accountSecretKey, secretIsBase32), CurrentCounter(DateTime.UtcNow));
        }

        public string GetCurrentPIN(string accountSecretKey, DateTime now, bool secretIsBase32 = false)
        {
            return GeneratePINAtInterval(KeyBytes(accountSecretKey, secretIsBase32), CurrentCounter(now.ToUniversalTime()));
        }

        public string[] GetCurrentPINs(string accountSecretKey, TimeSpan timeTolerance, bool secretIsBase32 = false)
        {
            byte[] key = KeyBytes(accountSecretKey, secretIsBase32);
            long counter = CurrentCounter(DateTime.UtcNow);
            long steps = (long)(timeTolerance.TotalSeconds / 30);
            List<string> pins = new List<string>();
            for (long i = counter - steps; i <= counter + steps; i++)
                pins.Add(GeneratePINAtInterval(key, i));
            return pins.ToArray();
        }

        private static long CurrentCounter(DateTime utcNow)
        {
            return (long)((utcNow - Epoch).TotalSeconds / 30);
        }

        private static byte[] KeyBytes(string secret, bool secretIsBase32)
        {
            return secretIsBase32 ? Base32Decode(secret) : Encoding.UTF8.GetBytes(secret);
        }

        private static string GeneratePINAtInterval(byte[] key, long counter)
        {
            byte[] counterBytes = BitConverter.GetBytes(counter);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(counterBytes);
            byte[] hash;
            using (HMACSHA1 hmac = new HMACSHA1(key))
                hash = hmac.ComputeHash(counterBytes);
            int offset = hash[hash.Length - 1] & 0x0f;
            int binary = ((hash[offset] & 0x7f) << 24) | (hash[offset + 1] << 16) | (hash[offset + 2] << 8) | hash[offset + 3];
            return (binary % 1000000).ToString("000000");
        }

        private static byte[] Base32Decode(string input)
        {
            const string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";
            string s = input.Trim().TrimEnd('=').Replace(" ", "").ToUpperInvariant();
            List<byte> output = new List<byte>();
            int buffer = 0, bits = 0;
            foreach (char c in s)
            {
                int v = alphabet.IndexOf(c);
                if (v < 0)
                    throw new ArgumentException("Invalid base32 character: " + c);
                buffer = (buffer << 5) | v;
                bits += 5;
                if (bits >= 8)
                {
                    output.Add((byte)(buffer >> (bits - 8)));
                    bits -= 8;
                }
            }
            return output.ToArray();
        }
    }
}
