/*
 * Base class whose only state is a list of DateRangeDataWrapper entries, which stays null until
 * assigned.
 */
using normeto.libs;
using normeto.opti.utilities;
using System.Collections.Generic;

namespace ZendeNo
{
    public class EntityDataWrapper
    {
        public List<DateRangeDataWrapper> dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list;

        public EntityDataWrapper()
        {
        }
    }
}
