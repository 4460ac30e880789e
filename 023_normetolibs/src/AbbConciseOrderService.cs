// Stand-in for ABB's order web service client (a proxy generated from ABB's service description), which is not in
// this checkout: its address and messages are unknown here, so it refuses every order.
using System;

namespace normeto.libs
{
    public class AbbConciseOrderService
    {
        /// <summary>uat chooses ABB's test system instead of the live one.</summary>
        public AbbConciseOrderService(bool uat)
        {
        }

        /// <summary>
        /// Submits an ABBPORTAL purchase (xml) and gives back ABB's ABBPORTAL reply. Here it always fails, so the
        /// requests stay batched.
        /// </summary>
        public string SubmitOrder(string key, string password, string xml)
        {
            throw new NORMETOException("ABB Integration", "The ABB order service client is not part of this build.");
        }
    }
}
