using System;

namespace com.wibu.cps.Runtime
{
    public static class UIntFieldValidator
    {
        /// <summary>
        /// Determines whether request is request of type Return.
        /// </summary>
        /// <param name="request">Document to request a ticket</param>
        /// <param name="fieldNo">FieldNo in request to apply filter on</param>
        /// <returns></returns>
        public static bool IsValidUInt32Field(IFieldReader request, UInt32 fieldNo)
        {
            // Body matches IsValidInt32Field exactly; the && chain stops at the first false, so
            // later calls are skipped.
            return request.LR4SJB6ePHGw2r87BtPMJn(fieldNo) && request.ve(fieldNo, 4, 4ul, 4ul, false) && request.TzTm_iQBjAUs4ByfPFKv(fieldNo);
        }
    }
}
