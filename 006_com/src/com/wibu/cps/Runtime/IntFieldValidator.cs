/*
 * Accepts a field only when all three IFieldReader checks pass, with && stopping at the first
 * false.
 */
using System;

namespace com.wibu.cps.Runtime
{
    public static class IntFieldValidator
    {
        public static bool IsValidInt32Field(IFieldReader request, UInt32 fieldNo)
        {
            return request.LR4SJB6ePHGw2r87BtPMJn(fieldNo) && request.ve(fieldNo, 4, 4ul, 4ul, false) && request.TzTm_iQBjAUs4ByfPFKv(fieldNo);
        }
    }
}
