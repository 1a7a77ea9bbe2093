/*
 * An ILicenseOptions variant that allows licensing when a specific HKLM subkey holds a string
 * value equal, ignoring case, to an expected table string. IsEnabled records each stage it passes
 * in flags that LicenseManager's diagnostics read through the internal getters afterwards.
 * Timeout, Endpoint and AllowOffline are delegated to RegistryKeyReader, and AllowCache always
 * returns true.
 */
using System;
using App.Strings;
using Taldelor.Key.Utilities;
using Licensing;
using Microsoft.Win32;

namespace Licensing3 {
    internal class RegistryLicenseReader : ILicenseOptions, IVerifiable {
        private readonly RegistryKeyReader _reader;

        /// <summary>
        /// These stage flags are all false until IsEnabled runs. They are never reset, so a later
        /// call in which the subkey is missing keeps any earlier true values.
        /// </summary>
        private Boolean _registryFound;

        private Boolean _hasKeyValue;

        private Boolean _keyMatched;

        private String _registryValue;

        #region Constructor

        public RegistryLicenseReader() {
            this._reader = new RegistryKeyReader();
        }

        #endregion Constructor

        #region Public Virtual Methods

        Int32 ILicenseOptions.Timeout() {
            return this._reader.ReadKeyNumber();
        }

        String ILicenseOptions.Endpoint() {
            return this._reader.ReadKeyName();
        }

        Boolean ILicenseOptions.AllowOffline() {
            return this._reader.ReadKeyFlag();
        }

        /// <summary>
        /// There are three stages: the subkey opens, the value's kind is String, and the text
        /// matches. For example, a DWORD value sets _hasKeyValue to false, skips the match and
        /// returns false.
        /// </summary>
        Boolean ILicenseOptions.IsEnabled() {
            Boolean result = false;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(StringTable.GetString1830());
            if (key != null) {
                this._registryFound = true;
                this._hasKeyValue = key.GetValueKind(StringTable.GetString56()) == RegistryValueKind.String;
                result = this._hasKeyValue;
                if (result) {
                    this._registryValue = key.GetValue(StringTable.GetString56()).ToString();
                    // The comparison is case-insensitive using invariant culture, so differences
                    // only in letter case still match.
                    this._keyMatched = this._registryValue.Equals(StringTable.GetString1831(), StringComparison.InvariantCultureIgnoreCase);
                    result = this._keyMatched;
                }
            }
            return result;
        }

        Boolean ILicenseOptions.AllowCache() {
            return true;
        }

        internal Boolean IsRegistryFound() {
            return this._registryFound;
        }

        internal Boolean HasKeyValueFlag() {
            return this._hasKeyValue;
        }

        internal Boolean IsKeyMatched() {
            return this._keyMatched;
        }

        internal String GetRegistryValue() {
            return this._registryValue;
        }

        #endregion Public Virtual Methods

        #region Private Methods

        void IVerifiable.VerifyAssembly(String key, String password, out String responseKey, out String responsePassword) {
            var p = Crypto.DecryptString(password);

            if (!Crypto.DecryptString(key, p).Equals(StringTable.GetString1601())) {
                ExceptionThrower.ThrowInvalidAssembly();
            }

            var random = Crypto.GetRandomString();
            responsePassword = Crypto.EncryptString(random);
            responseKey = Crypto.EncryptString(StringTable.GetString1601(), random);
        }

        #endregion Private Methods

    }
}
