namespace normeto.opti
{
    /// <summary>Encrypts the text the program stores for itself (the scheduled C-CDA export's arguments file) with a key.</summary>
    public static class Encode
    {
        public static string Encrypt(string text, string key) { return new normeto.libs.RijndaelEnhanced(key).Encrypt(text); }
        public static string Decrypt(string text, string key) { return new normeto.libs.RijndaelEnhanced(key).Decrypt(text); }
    }
}
