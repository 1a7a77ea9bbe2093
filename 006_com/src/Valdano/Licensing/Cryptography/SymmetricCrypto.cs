/*
 * Internal encrypt and decrypt entry points that ignore their input and return the same failed
 * result with an operation-not-allowed message.
 */
using Valdano.Licensing.Base.Resources;
using Valdano.Licensing.Base.Results;

namespace Valdano.Licensing.Cryptography
{
    internal static class SymmetricCrypto
    {
        #region Constants

        private const uint BufferSize = 64u;
        private const uint KeySize = 32u;
        private const uint IvSize = 16u;

        #endregion

        #region Static Fields

        private static readonly byte[] keyData;

        #endregion

        #region Methods

        internal static TcCryptoStringResult EncryptString(string plainString)
        {
            // The plain string is never read, so every call fails in the same way whatever is
            // passed.
            return NoKeyResult();
        }

        internal static TcCryptoStringResult DecryptString(string encryptedString)
        {
            return NoKeyResult();
        }

        /// <summary>
        /// keyData is never set, so there is no key to encrypt or decrypt with.
        /// </summary>
        private static TcCryptoStringResult NoKeyResult()
        {
            // Only Status and ErrorMessage are set, so callers must check Status before using
            // anything else on the result.
            return new TcCryptoStringResult { Status = false, ErrorMessage = Resources.ErrorOperationNotAllowed };
        }

        #endregion
    }
}
