/*
 * Holds one client's OAuth tokens with their expiry times, and converts token strings to and from
 * a Base64 form of their UTF-16 bytes for storage.
 */
using VelteRix;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace normeto.libs.QuickBooks.Web
{
    /// <summary>
    /// Holds the QuickBooks Online (QBO) OAuth tokens of a client
    /// and encodes/decodes token values for storage
    /// </summary>
    public class ClientToken
    {
        public int ralnedorId;
        public string realmId;
        public string refresh_Token;
        public DateTime? refresh_Expiration;
        public string access_token;
        public DateTime? access_Expiration;

        public ClientToken() { }

        /// <summary>
        /// This constructor leaves ralnedorId at its default of 0.
        /// </summary>
        public ClientToken(string _realmId, string _refresh_Token, DateTime? _refresh_Expiration, string _access_Token, DateTime? _access_Expiration)
        {
            realmId = _realmId;
            refresh_Token = _refresh_Token;
            refresh_Expiration = _refresh_Expiration;
            access_token = _access_Token;
            access_Expiration = _access_Expiration;
        }

        /// <summary>
        /// Null or empty gives "". Otherwise the string's UTF-16 little-endian bytes are Base64
        /// encoded and passed through DataBean.validateStr; for example, "A" becomes bytes 41 00
        /// and then "QQA=" before that call.
        /// </summary>
        public static string encodeToken(string val)
        {
            if (string.IsNullOrEmpty(val)) return "";

            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(val);
            string newVal = Convert.ToBase64String(bytes);
            return DataBean.validateStr(newVal);
        }

        /// <summary>
        /// Strips at most one leading and one trailing single quote, then reverses encodeToken; for
        /// example, "'QQA='" returns "A". Null or empty returns "", and text that is not valid
        /// Base64 makes Convert.FromBase64String throw a FormatException.
        /// </summary>
        public static string decodeToken(string val)
        {
            if (string.IsNullOrEmpty(val)) return "";
            if (val.StartsWith("'"))
                val = val.Remove(0,1);
            if (val.EndsWith("'"))
                val = val.Remove(val.Length-1,1);
            byte[] bytes = Convert.FromBase64String(val);
            string s = System.Text.Encoding.Unicode.GetString(bytes);
            return s;
        }
    }
}
