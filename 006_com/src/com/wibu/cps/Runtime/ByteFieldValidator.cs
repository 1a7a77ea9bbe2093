using System;

namespace com.wibu.cps.Runtime
{
    public static class ByteFieldValidator
    {
        public static bool IsValid(IFieldReader request, UInt32 fieldNo) => IsValidByteField(request, fieldNo);

        /// <summary>
        /// Determines whether request is request of type Update.
        /// </summary>
        /// <param name="request">Document to request a ticket</param>
        /// <param name="fieldNo">FieldNo in request to apply filter on</param>
        /// <returns></returns>
        public static bool IsValidByteField(IFieldReader request, UInt32 fieldNo)
        {
            // Differs from the 32-bit validators only in passing 1 instead of 4 as the third and
            // fourth arguments to ve.
            return request.LR4SJB6ePHGw2r87BtPMJn(fieldNo) && request.ve(fieldNo, 4, 1ul, 1ul, false) && request.TzTm_iQBjAUs4ByfPFKv(fieldNo);
        }
    }
}
