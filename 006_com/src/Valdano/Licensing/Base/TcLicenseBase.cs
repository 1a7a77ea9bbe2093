/*
 * Keeps a CodeMeter API reference and a 32-bit option word, each behind an internal property whose
 * setter is private, so only this class can replace either value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using com.wibu.cps.Runtime;

namespace Valdano.Licensing.Base
{
    public class TcLicenseBase
    {
        private readonly List<UInt32> m_fwOptionList = new List<uint>();
        private uint m_fwOption;
        private CodeMeter.Api m_refCMActApi;

        internal CodeMeter.Api CodeMeterApi
        {
            get { return m_refCMActApi; }
            private set { m_refCMActApi = value; }
        }

        /// <summary>
        /// LicenseFlags reads and writes the same m_fwOption field; it is separate from
        /// m_fwOptionList.
        /// </summary>
        internal UInt32 LicenseFlags
        {
            get { return m_fwOption; }
            private set { m_fwOption = value; }
        }

        private static TcLicenseBase _instance = null;
    }
}
