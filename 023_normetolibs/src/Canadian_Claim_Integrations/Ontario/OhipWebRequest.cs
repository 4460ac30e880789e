// Stand-in for the Ontario Health Card Validation web service client (MOH EBS), which is not in this checkout:
// its endpoint and message signing are unknown here, so no card is validated.
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs.Canadian_Claim_Integrations.Objects.Ohip;

namespace normeto.libs.Canadian_Claim_Integrations.Ontario
{
    public static class OhipWebRequest
    {
        /// <summary>
        /// Validates the health cards with the ministry and shows the results; here it only says it cannot.
        /// </summary>
        public static void validateHCVs(List<hcvRequest> requests, NORMETOAdmin admin, hLinkBaseSegment settings)
        {
            MessageBox.Show("The health card validation service client is not part of this build.", "Health Card Validation");
        }
    }
}
