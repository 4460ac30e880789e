/*
 * Serializable service-grid row with a name, a status, an option code id and name, multi and
 * single cost texts, and an int authId; the constructor copies each argument unchanged.
 */
using System;

namespace normeto.libs
{
    [Serializable]
    public class VspAuthorizationServiceGrid
    {
        public int id;

        public string name;

        public string status;

        public string optionCodeId;

        public string optionCodeName;

        /// <summary>
        /// Both costs are strings, so nothing here converts them or checks that they are numbers.
        /// </summary>
        public string multiCost;

        public string singleCost;

        public int authId;
        public VspAuthorizationServiceGrid() { }
        public VspAuthorizationServiceGrid(int id, string name, string status, string optionCodeId, string optionCodeName, string multiCost, string singleCost, int authId):this()
        {
            this.id = id;
            this.name = name;
            this.status = status;
            this.optionCodeId = optionCodeId;
            this.optionCodeName = optionCodeName;
            this.multiCost = multiCost;
            this.singleCost = singleCost;
            this.authId = authId;
        }
    }
}
