// Stand-in for the CodeMeter runtime's API (outside code: the licence runtime with its
// dongles and licence servers). There is no CodeMeter runtime here, so every request is
// refused: no handle is given, counters read zero and the last error holds a non-zero code.
namespace CodeMeter
{
    public class Api
    {
        public const uint ErrorNoRuntime = 1U;

        private uint lastErrorCode;

        public uint LastErrorCode
        {
            get { return lastErrorCode; }
        }

        public string LastErrorText
        {
            get { return lastErrorCode == 0U ? string.Empty : "No CodeMeter runtime."; }
        }

        /// <summary>
        /// Returns the handle of a licence for the firm and product code, or 0 when refused.
        /// </summary>
        public uint Access(uint firmCode, uint productCode, string licenseServer)
        {
            lastErrorCode = ErrorNoRuntime;
            return 0U;
        }

        public uint ReadUnitCounter(uint handleId)
        {
            lastErrorCode = ErrorNoRuntime;
            return 0U;
        }

        public bool Release(uint handleId)
        {
            lastErrorCode = ErrorNoRuntime;
            return false;
        }
    }
}
