/*
 * AOA-MORE 2018 reporting-parameters section that adds only its two constructors, so the template
 * ids, narrative, init and the "yyyyMMdd" date format all come unchanged from the 2017 class.
 */
using normeto.libs.CQM;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public class reportingParametersSection_qrdaCat1_AOAMORE_2018 : reportingParametersSection_qrdaCat1_AOAMORE_2017
        {
            public reportingParametersSection_qrdaCat1_AOAMORE_2018()
                : base()
            {         
            }

            public reportingParametersSection_qrdaCat1_AOAMORE_2018(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            {
            }
        }
    }
}
