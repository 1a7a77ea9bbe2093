using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using App.Strings;

namespace Taldelor.Key.Utilities
{
    /// <summary>
    /// Encryption utility class.
    /// </summary>
    public static class Crypto
    {
        #region FIELDS

        /// <summary>
        /// Key length.
        /// </summary>
        private static int propertyKeyLength = 32;
        /// <summary>
        /// Characters pool.
        /// </summary>
        private static string charPool1 = StringTable.Pr();
        /// <summary>
        /// Characters pool.
        /// </summary>
        private static string charPool2 = StringTable.PS();
        /// <summary>
        /// Characters pool.
        /// </summary>
        private static string charPool3 = StringTable.Ps();
        /// <summary>
        /// Characters pool.
        /// </summary>
        private static string charPool4 = StringTable.PT();
        /// <summary>
        /// Default password.
        /// </summary>
        private static string defaultPassword = StringTable.Pt();
        /// <summary>
        /// Chars.
        /// </summary>
        private static char[][] charPools = new char[4][] { charPool1.ToCharArray(), charPool2.ToCharArray(), charPool3.ToCharArray(), charPool4.ToCharArray() };

        #endregion FIELDS

        #region METHODS

        /// <summary>
        /// Encrypts clear text using default password.
        /// </summary>
        /// <param name="text">Text to encrypt.</param>
        /// <returns></returns>
        public static string EncryptString(
            string text) => EncryptString(text, defaultPassword);

        /// <summary>
        /// Encrypts clear text using a plain text password.
        /// </summary>
        /// <param name="text">Text to encrypt.</param>
        /// <param name="password">Password plain text.</param>
        public static string EncryptString(
            string text,
            string password)
        {
            // Create instance of AES algorithm.
            AesCryptoServiceProvider aesAlg = new AesCryptoServiceProvider();

            // Convert string to bytes.
            byte[] clearBytes = Encoding.Unicode.GetBytes(text);

            // Convert password to bytes.
            byte[] passwordSaltBytes = Encoding.ASCII.GetBytes(password.Length.ToString());

            // Convert password to bytes.
            PasswordDeriveBytes passwordBytes = new PasswordDeriveBytes(password, passwordSaltBytes);

            // Derive the bytes for the encryption key and the initialization vector.
            var encryptor = aesAlg.CreateEncryptor(passwordBytes.GetBytes(propertyKeyLength), passwordBytes.GetBytes(propertyKeyLength >> 1));

            // Encrypt by cryptostream.
            using (MemoryStream ms = new MemoryStream())
            using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
            {
                // Write encrypted bytes.
                cs.Write(clearBytes, 0, clearBytes.Length);
                // Must run before ms.ToArray, or the final padded block is absent from the output.
                cs.FlushFinalBlock();

                // Return encrypted text.
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Decrypts cipher text using default password.
        /// </summary>
        /// <param name="text">Cipher text.</param>
        /// <returns></returns>
        public static string DecryptString(
            string text) => DecryptString(text, defaultPassword);

        /// <summary>
        /// Decrypts cipher text using a plain text password.
        /// </summary>
        /// <param name="text">Cipher text.</param>
        /// <param name="password">Password plain text.</param>
        public static string DecryptString(
            string text,
            string password)
        {
            // Create instance of AES algorithm.
            AesCryptoServiceProvider aesAlg = new AesCryptoServiceProvider();

            // Convert string to bytes.
            byte[] cipherBytes = Convert.FromBase64String(text);

            // Convert password to bytes.
            byte[] passwordSaltBytes = Encoding.ASCII.GetBytes(password.Length.ToString());

            // Convert password to bytes.
            PasswordDeriveBytes passwordBytes = new PasswordDeriveBytes(password, passwordSaltBytes);

            // Key (32 bytes) and IV (16 bytes) are drawn in sequence from one PasswordDeriveBytes,
            // so this order must match EncryptString. The salt is the ASCII form of the password
            // length; an 8-character password gives salt "8".
            var decryptor = aesAlg.CreateDecryptor(passwordBytes.GetBytes(propertyKeyLength), passwordBytes.GetBytes(propertyKeyLength >> 1));

            // Decrypt by cryptostream.
            using (var ms = new MemoryStream(cipherBytes))
            using (var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
            {
                // Padded plaintext is never longer than its ciphertext, so a buffer of cipher
                // length is enough. Read is repeated until it returns 0.
                byte[] plainBytes = new byte[cipherBytes.Length];
                int plainBytesCount = 0;
                int readedBytesCount;

                // Read desencrypted bytes by block.
                do
                {
                    // Read bytes.
                    readedBytesCount = cs.Read(plainBytes, plainBytesCount, plainBytes.Length - plainBytesCount);

                    // Calculate total bytes count.
                    plainBytesCount += readedBytesCount;
                }
                while (readedBytesCount > 0);

                // Return desencrypted text.
                return Encoding.Unicode.GetString(plainBytes, 0, plainBytesCount);
            }
        }

        #endregion METHODS

        #region STATIC METHODS

        #region Get password

        /// <summary>
        /// Genera un password aleatorio de 32 caracteres de longitud.
        /// </summary>
        public static string GetRandomString() =>
            GetRandomString(propertyKeyLength);

        /// <summary>
        /// Genera un password aleatorio de una determinada longitud.
        /// </summary>
        /// <param name="length">Longitud del password.</param>
        public static string GetRandomString(
            int length) =>
            GetRandomString(length, length);

        /// <summary>
        /// Genera un password aleatorio.
        /// </summary>
        /// <param name="minLength">Longitud mínima del password.</param>
        /// <param name="maxLength">Longitud máxima del password.</param>
        public static string GetRandomString(
            int minLength,
            int maxLength)
        {
            // A zero, negative or inverted length range yields null rather than a string.
            if ((minLength <= 0) || (maxLength <= 0) || (minLength > maxLength))
                return null;

            // pools[i] counts the not-yet-used characters at the front of pool i.
            int[] pools = new int[charPools.Length];
            for (int i = 0; i < pools.Length; i++)
                pools[i] = charPools[i].Length;

            int[] poolsLeft = new int[charPools.Length];
            for (int i = 0; i < poolsLeft.Length; i++)
                poolsLeft[i] = i;

            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            char[] rndStr = null;

            // maxValue + 1 because NextInt excludes its upper bound, making the length inclusive
            // of maxLength.
            if (minLength < maxLength)
                rndStr = new char[NextInt(rng, minLength, maxLength + 1)];
            else
                rndStr = new char[minLength];

            // poolsLeft[0..lastPoolLeftIndex] lists pools still eligible in the current round; a
            // used pool is swapped past that range.
            int lastPoolLeftIndex = poolsLeft.Length - 1;
            for (int currOutputIndex = 0; currOutputIndex < rndStr.Length; currOutputIndex++)
            {
                int currPoolLeftIndex;
                if (lastPoolLeftIndex == 0)
                    currPoolLeftIndex = 0;
                else
                    currPoolLeftIndex = NextInt(rng, 0, lastPoolLeftIndex);

                int currPoolIndex = poolsLeft[currPoolLeftIndex];

                int lastCharInPoolIndex = pools[currPoolIndex] - 1;
                int currCharInPoolIndex;
                if (lastCharInPoolIndex == 0)
                    currCharInPoolIndex = 0;
                else
                    currCharInPoolIndex = NextInt(rng, 0, lastCharInPoolIndex + 1);

                rndStr[currOutputIndex] = charPools[currPoolIndex][currCharInPoolIndex];

                // When the last unused character of a pool is taken, the pool's count resets to
                // full length. Otherwise the picked character is swapped to the end of the active
                // range, so no character repeats within a pool until it is exhausted. The static
                // charPools arrays are reordered in place, and that order persists across calls.
                if (lastCharInPoolIndex == 0)
                {
                    pools[currPoolIndex] = charPools[currPoolIndex].Length;
                }
                else
                {
                    if (lastCharInPoolIndex != currCharInPoolIndex)
                    {
                        char tmp = charPools[currPoolIndex][lastCharInPoolIndex];
                        charPools[currPoolIndex][lastCharInPoolIndex] = charPools[currPoolIndex][currCharInPoolIndex];
                        charPools[currPoolIndex][currCharInPoolIndex] = tmp;
                    }
                    pools[currPoolIndex]--;
                }

                // Once one pool remains, the eligible range is restored to all pools for the next
                // round.
                if (lastPoolLeftIndex == 0)
                    lastPoolLeftIndex = poolsLeft.Length - 1;
                else
                {
                    if (lastPoolLeftIndex != currPoolLeftIndex)
                    {
                        int tmp = poolsLeft[lastPoolLeftIndex];
                        poolsLeft[lastPoolLeftIndex] = poolsLeft[currPoolLeftIndex];
                        poolsLeft[currPoolLeftIndex] = tmp;
                    }
                    lastPoolLeftIndex--;
                }
            }

            // Convert to string and return.
            return new string(rndStr);
        }

        /// <summary>
        /// Returns a random integer in [minValue, maxValue) from a cryptographic generator.
        /// </summary>
        private static int NextInt(
            RandomNumberGenerator rng,
            int minValue,
            int maxValue)
        {
            // An empty or inverted range returns minValue without drawing bytes.
            if (maxValue <= minValue)
                return minValue;

            uint range = (uint)(maxValue - minValue);
            // Values at or above limit are redrawn so the modulo is unbiased. For a range of 10,
            // uint.MaxValue % 10 = 5, so limit = 4294967290.
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            byte[] buffer = new byte[4];
            uint value;
            do
            {
                rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            }
            while (value >= limit);

            // Result lies in [minValue, maxValue).
            return minValue + (int)(value % range);
        }

        #endregion Get password

        #endregion STATIC METHODS
    }
}
