/*
 * Serializable record of one named service with an int authId, an availability date or text, and a
 * status; the constructor copies its six arguments unchanged.
 */
using System;

namespace normeto.libs
{
    [Serializable]
    public class VspAuthorizationService
    {
        public int id;

        public int authId;

        public string name;

        /// <summary>
        /// availableDate is nullable and availableText is separate, so a service can have a date, a
        /// text, both or neither.
        /// </summary>
        public DateTime? availableDate;
        
        public string availableText;

        public string status;
        public VspAuthorizationService() { }
        public VspAuthorizationService(int id, int authId, string name, DateTime? availableDate, string availableText, string status):this()
        {
            this.id = id;
            this.authId = authId;
            this.name = name;
            this.availableDate = availableDate;
            this.availableText = availableText;
            this.status = status;
        }
    }
}
