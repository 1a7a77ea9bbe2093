/*
 * Public static front for licensing. The symmetric encrypt and decrypt calls go to
 * SymmetricCrypto, which fails for every input. Handle, counter and user-defined-text calls are
 * passed unchanged to esbgqaofsk. No method here adds checks, state or error handling of its own,
 * so results, defaults and exceptions all come from the calls it forwards to.
 */
using System.Collections.Generic;
using Valdano.Licensing.Base;
using Valdano.Licensing.Base.Results;
using Valdano.Licensing.Cryptography;
using Valdano.Licensing.LicenseCheck;

namespace Valdano.Licensing
{
    public static class TcLicensing
    {
        #region Constants

        private const uint MAX_HANDLES = 999U;

        #endregion

        #region Static Fields

        /// <summary>
        /// Only written through the LicenseTypes setter; nothing here reads it.
        /// </summary>
        private static TeLicenseType[] licenseTypes;

        #endregion

        #region Properties

        /// <summary>
        /// Write-only: it can be set from outside, but there is no getter, so callers cannot read
        /// the array back through this class.
        /// </summary>
        public static TeLicenseType[] LicenseTypes
        {
            set => licenseTypes = value;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Encrypts the string.
        /// </summary>
        /// <param name="plainString">The plain string.</param>
        /// <returns>Returns the result object.</returns>
        public static TcCryptoStringResult EncryptSymmetric(string plainString)
        {
            return SymmetricCrypto.EncryptString(plainString);
        }

        public static string GetUserDefinedTextForHandle(uint handleId)
        {
            return esbgqaofsk.pqbqtsfohf(handleId);
        }

        /// <summary>
        /// The default empty licenseServer is passed on as is; this method does not replace it with
        /// another value.
        /// </summary>
        public static uint GetPayPerUseCounter(TcLicenseItem licenseItem, string licenseServer = "")
        {
            return esbgqaofsk.amdmzouvpu(licenseItem, licenseServer);
        }

        /// <summary>
        /// A null userDefinedText is the default and is forwarded without a check.
        /// </summary>
        public static TcLicensingReleaseResult ReleaseLicense(uint handleId, string userDefinedText = null)
        {
            return esbgqaofsk.uuovhsffnr(handleId, userDefinedText);
        }

        /// <summary>
        ///     Decrypts the string.
        /// </summary>
        /// <param name="encryptedString">The encrypted string.</param>
        /// <returns>Returns the result object.</returns>
        public static TcCryptoStringResult DecryptSymmetric(string encryptedString)
        {
            // Fails for every input, like EncryptSymmetric, because SymmetricCrypto returns the
            // same failed result for both.
            return SymmetricCrypto.DecryptString(encryptedString);
        }

        public static List<uint> GetAllHandles()
        {
            return esbgqaofsk.fzhrmowxgy();
        }

        public static TcLicensingUserDefinedTextHandleResult GetHandleForUserDefinedText(TcLicenseItem licenseItem)
        {
            return esbgqaofsk.gmqkojpblb(licenseItem);
        }

        public static TcLicensingReleaseResult ReleaseAllHandles()
        {
            return esbgqaofsk.vafgcjqzap();
        }

        #endregion
    }
}
