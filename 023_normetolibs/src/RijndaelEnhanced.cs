/*
 * Wire layout: EncryptToBytes writes salt (16 bytes), IV (16), AES-CBC ciphertext, then a 32-byte
 * HMAC over everything before it. DecryptToBytes splits data at the same offsets, rederives both
 * keys from the stored salt through DeriveKeys, and checks the MAC before any decryption. Encrypt
 * and Decrypt only add or strip the prefix and Base64 and convert text as UTF-8. An instance keeps
 * no state besides the two strings, so each call stands alone.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace normeto.libs
{
    /// <summary>
    /// AES-256 (Rijndael with a 128-bit block) encryption of text with a pass phrase, for the data
    /// the program encrypts itself. Each message gets a random salt and IV; the key comes from the
    /// pass phrase and the init vector through PBKDF2, and an HMAC-SHA256 guards the message.
    /// Output is "RE1:" followed by Base64. Decrypt accepts only that form and throws a
    /// CryptographicException for anything else.
    /// </summary>
    public class RijndaelEnhanced
    {
        private const string Prefix = "RE1:";
        private const int SaltSize = 16;
        private const int IvSize = 16;
        private const int MacSize = 32;
        private const int Iterations = 10000;

        private readonly string passPhrase;
        private readonly string initVector;

        public RijndaelEnhanced(string passPhrase) : this(passPhrase, null)
        {
        }

        public RijndaelEnhanced(string passPhrase, string initVector)
        {
            // A null pass phrase or init vector counts as empty, so the one-argument constructor
            // matches passing an empty init vector.
            this.passPhrase = passPhrase ?? string.Empty;
            this.initVector = initVector ?? string.Empty;
        }

        private void DeriveKeys(byte[] salt, out byte[] encKey, out byte[] macKey)
        {
            // The NUL between the two parts keeps pairs such as ("ab", "c") and ("a", "bc") from
            // producing the same password bytes.
            byte[] password = Encoding.UTF8.GetBytes(passPhrase + "\u0000" + initVector);
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                // Both keys come from one PBKDF2 stream: the first 32 bytes are the encryption key
                // and the next 32 the MAC key, so swapping these calls would make every existing
                // message fail the MAC check.
                encKey = kdf.GetBytes(32);
                macKey = kdf.GetBytes(32);
            }
        }

        public string Encrypt(string plainText)
        {
            // Null text is encrypted as empty text, so it decrypts to "" and not to null.
            return Prefix + Convert.ToBase64String(EncryptToBytes(Encoding.UTF8.GetBytes(plainText ?? string.Empty)));
        }

        public string Decrypt(string cipherText)
        {
            if (cipherText == null || !cipherText.StartsWith(Prefix, StringComparison.Ordinal))
                throw new CryptographicException("Not a RijndaelEnhanced message.");
            byte[] data;
            try
            {
                data = Convert.FromBase64String(cipherText.Substring(Prefix.Length));
            }
            catch (FormatException e)
            {
                throw new CryptographicException("Not a RijndaelEnhanced message.", e);
            }
            return Encoding.UTF8.GetString(DecryptToBytes(data));
        }

        public byte[] EncryptToBytes(byte[] plainBytes)
        {
            byte[] salt = new byte[SaltSize];
            byte[] iv = new byte[IvSize];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
                rng.GetBytes(iv);
            }
            byte[] encKey, macKey;
            DeriveKeys(salt, out encKey, out macKey);

            byte[] cipher;
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform enc = aes.CreateEncryptor(encKey, iv))
                    cipher = enc.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
            }

            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(salt, 0, salt.Length);
                ms.Write(iv, 0, iv.Length);
                ms.Write(cipher, 0, cipher.Length);
                // body is taken before the MAC is written, so the MAC covers salt, IV and
                // ciphertext only; ms.ToArray below then returns all four parts.
                byte[] body = ms.ToArray();
                byte[] mac;
                using (HMACSHA256 hmac = new HMACSHA256(macKey))
                    mac = hmac.ComputeHash(body);
                ms.Write(mac, 0, mac.Length);
                return ms.ToArray();
            }
        }

        public byte[] DecryptToBytes(byte[] data)
        {
            // 80 bytes at least: PKCS7 always adds padding, so even empty text yields one 16-byte
            // block.
            if (data == null || data.Length < SaltSize + IvSize + MacSize + 16)
                throw new CryptographicException("Not a RijndaelEnhanced message.");
            byte[] salt = new byte[SaltSize];
            byte[] iv = new byte[IvSize];
            Buffer.BlockCopy(data, 0, salt, 0, SaltSize);
            Buffer.BlockCopy(data, SaltSize, iv, 0, IvSize);
            // For empty text: 80 - 16 - 16 - 32 = 16 bytes of ciphertext.
            int cipherLength = data.Length - SaltSize - IvSize - MacSize;

            byte[] encKey, macKey;
            DeriveKeys(salt, out encKey, out macKey);

            byte[] expected;
            using (HMACSHA256 hmac = new HMACSHA256(macKey))
                expected = hmac.ComputeHash(data, 0, data.Length - MacSize);
            // ORs every byte difference instead of returning at the first mismatch, so all 32
            // bytes are compared whatever the input.
            int diff = 0;
            for (int i = 0; i < MacSize; i++)
                diff |= expected[i] ^ data[data.Length - MacSize + i];
            if (diff != 0)
                throw new CryptographicException("The message was not encrypted with this pass phrase.");

            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform dec = aes.CreateDecryptor(encKey, iv))
                    return dec.TransformFinalBlock(data, SaltSize + IvSize, cipherLength);
            }
        }
    }
}
