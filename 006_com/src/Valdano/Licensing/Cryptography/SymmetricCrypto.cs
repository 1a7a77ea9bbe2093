namespace Valdano.Licensing.Cryptography
{
    /// <summary>
    /// Holds the sizes and built-in key used for symmetric string encryption and decryption.
    /// </summary>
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
    }
}
