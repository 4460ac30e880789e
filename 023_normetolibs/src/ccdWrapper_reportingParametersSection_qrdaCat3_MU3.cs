/*
 * MU3 QRDA Category III reporting-parameters section that adds only constructors; init, the
 * narrative and the template ids all come from the base Category III class.
 */
using normeto.opti.utilities;
using normeto.libs.CQM;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public class reportingParametersSection_qrdaCat3_MU3 : reportingParametersSection_qrdaCat3
        {
            public reportingParametersSection_qrdaCat3_MU3()
            {}

            public reportingParametersSection_qrdaCat3_MU3(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            {}
        }
    }
}
