using System.Collections.Generic;
using Valdano.Licensing.Base;
using Valdano.Licensing.Base.Results;

namespace Valdano.Licensing.LicenseCheck
{
    /// <summary>
    /// Handle manager behind TcLicensing: asks the CodeMeter runtime for handles on licence items,
    /// keeps the handles it holds with their user-defined texts, and releases them.
    /// </summary>
    internal static class esbgqaofsk
    {
        #region Static Fields

        private static readonly CodeMeter.Api codeMeterApi = new CodeMeter.Api();

        private static readonly Dictionary<uint, string> handles = new Dictionary<uint, string>();

        #endregion

        #region Methods

        internal static string pqbqtsfohf(uint handleId)
        {
            return handles.TryGetValue(handleId, out var userDefinedText) ? userDefinedText : string.Empty;
        }

        /// <summary>
        /// Takes a handle for the item only for reading its unit counter; 0 when no handle is given.
        /// </summary>
        internal static uint amdmzouvpu(TcLicenseItem licenseItem, string licenseServer)
        {
            var handleId = codeMeterApi.Access(licenseItem.FirmCode, licenseItem.ProductCode, licenseServer);
            if (handleId == 0U)
                return 0U;
            var unitCounter = codeMeterApi.ReadUnitCounter(handleId);
            codeMeterApi.Release(handleId);
            return unitCounter;
        }

        internal static TcLicensingReleaseResult uuovhsffnr(uint handleId, string userDefinedText)
        {
            if (!codeMeterApi.Release(handleId))
                return new TcLicensingReleaseResult(false, codeMeterApi.LastErrorText, codeMeterApi.LastErrorCode);
            handles.Remove(handleId);
            return new TcLicensingReleaseResult(true, string.Empty, 0U);
        }

        internal static List<uint> fzhrmowxgy()
        {
            return new List<uint>(handles.Keys);
        }

        internal static TcLicensingUserDefinedTextHandleResult gmqkojpblb(TcLicenseItem licenseItem)
        {
            var handleId = codeMeterApi.Access(licenseItem.FirmCode, licenseItem.ProductCode, string.Empty);
            if (handleId == 0U)
                return new TcLicensingUserDefinedTextHandleResult(false, codeMeterApi.LastErrorText, codeMeterApi.LastErrorCode);
            handles[handleId] = licenseItem.CredentialData?.UserDefinedText;
            return new TcLicensingUserDefinedTextHandleResult(true, string.Empty, 0U) { HandleId = handleId };
        }

        /// <summary>
        /// Releases every held handle; the result is the last failed release, or success.
        /// </summary>
        internal static TcLicensingReleaseResult vafgcjqzap()
        {
            var result = new TcLicensingReleaseResult(true, string.Empty, 0U);
            foreach (var handleId in fzhrmowxgy())
            {
                var releaseResult = uuovhsffnr(handleId, null);
                if (!releaseResult.Status)
                    result = releaseResult;
            }
            return result;
        }

        #endregion
    }
}
