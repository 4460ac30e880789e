using normeto.libs.CQM;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public class reportingParametersSection_qrdaCat1_MU3 : reportingParametersSection_qrdaCat1
        {
            public reportingParametersSection_qrdaCat1_MU3()
                : base()
            {         
            }

            public reportingParametersSection_qrdaCat1_MU3(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            {
            }   
        }
    }
}
