using System;

namespace normeto.libs
{
    /// <summary>
    /// Page values for the patient alerts. DataBean.getAlerts filters on them: -1 no filter,
    /// 1 patPage, 2 billPage, 3 schedPage, 4 recPage.
    /// </summary>
    public class AlertMask
    {
        public enum page
        {
            none = -1,
            records = 1,
            balance = 2,
            schedule = 3,
            recalls = 4
        }
    }
}
