/*
 * Reads an optional encrypted test file from the key location into a map from program name to its
 * enabled protection IDs, which IsAllowed then queries. When the file is absent, IsAllowed permits
 * every program and protection. The class also implements the IVerifiable handshake. It decrypts
 * the incoming data with the incoming key and checks it against the expected description. It then
 * returns that description re-encrypted under a fresh random key, together with that key encrypted
 * by the one-argument EncryptString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Licensing;
using Taldelor.Key.Utilities;

namespace Licensing3
{
    /// <summary>
    /// Represents the protections enabled in the test file.
    /// </summary>
    internal class ConfigFileVerifier : IVerifiable
    {
        /// <summary>
        /// Stays false when the test file is missing, and in that case IsAllowed answers true for
        /// every query.
        /// </summary>
        private readonly bool is_file = false;
        /// <summary>
        /// Holds each program name and its distinct enabled IDs. It remains null when there is no
        /// file.
        /// </summary>
        private readonly Dictionary<String, List<int>> protections_file;
        private const String KEY = "KEY_PLACEHOLDER";
        private const String CONFIG_FILE = "config.key";

        #region Constructor

        public ConfigFileVerifier()
        {
            string filePath = Path.Combine(CommonConfig.GetKeyLocation(), Constants.TEST_FILE_NAME);
            if (File.Exists(filePath))
            {
                this.is_file = true;
                string[] fileText = System.IO.File.ReadAllLines(filePath);
                string dataKey = Crypto.DecryptString(fileText[0]);
                string plainData = Crypto.DecryptString(fileText[1], dataKey);
                XmlDocument xmlDoc = new XmlDocument();
                // A null resolver keeps LoadXml from fetching external DTDs or entities.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(plainData);
                this.protections_file = new Dictionary<String, List<int>>();
                // Each child of the root element is one program, named by its PROGRAM_TAG
                // attribute. Repeated elements for the same program merge into one list.
                foreach (XmlNode program in xmlDoc.DocumentElement.ChildNodes)
                {
                    string nameProgram = program.Attributes[Constants.PROGRAM_TAG].Value;
                    if (!this.protections_file.ContainsKey(nameProgram))
                    {
                        this.protections_file[nameProgram] = new List<int>();
                    }
                    // Only the first child of the program element is read as the list of
                    // protections.
                    foreach (XmlNode protection in program.ChildNodes[0].ChildNodes)
                    {
                        if (protection.Attributes[Constants.ENABLED_TAG].Value == Constants.YES_TAG)
                        {
                            // The ID is kept only when ENABLED_TAG equals YES_TAG. A non-numeric
                            // ID makes int.Parse throw FormatException.
                            int value = int.Parse(protection.Attributes[Constants.ID_TAG].Value);
                            if (!this.protections_file[nameProgram].Contains(value))
                            {
                                this.protections_file[nameProgram].Add(value);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Protected Methods
        public bool IsAllowed(string program, int protection)
        {
            // && binds tighter than ||. Example: if the file lists program A with IDs {3, 7}, then
            // IsAllowed("A", 7) is true, ("A", 4) is false and ("B", 3) is false; with no file,
            // every call is true.
            return !this.is_file || this.protections_file.ContainsKey(program) && this.protections_file[program].Contains(protection);
        }
        #endregion

        #region Static Methods
        public static bool ConfigFileExists()
        {
            // Checks the same path as the constructor without reading or decrypting the file.
            return System.IO.File.Exists(Path.Combine(CommonConfig.GetKeyLocation(), Constants.TEST_FILE_NAME));
        }
        #endregion

        #region IVerifiable Members

        /// <summary>
        /// Exchange key.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="key">The key.</param>
        /// <returns>String Exchanged.</returns>
        void IVerifiable.VerifyAssembly(string data, string key, out string output, out string output2)
        {
            string decryptedKey = Crypto.DecryptString(key);

            if (!Crypto.DecryptString(data, decryptedKey).Equals(Constants.DESCRIPTION_LKEY))
            {
                ExceptionThrower.ThrowInvalidAssembly();
            }

            // A new random key is made on every call. Decrypting output2 recovers tempKey, which
            // in turn decrypts output back to DESCRIPTION_LKEY.
            string tempKey = Crypto.GetRandomString();
            output2 = Crypto.EncryptString(tempKey);
            output = Crypto.EncryptString(Constants.DESCRIPTION_LKEY, tempKey);
        }

        #endregion
    }
}
