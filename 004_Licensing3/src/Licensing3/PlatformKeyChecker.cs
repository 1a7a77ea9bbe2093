/*
 * Implements ILicenseOptions by checking HKLM registry keys whose paths depend on the detected
 * Windows version and on whether the process runs under WOW64. Timeout, Endpoint and AllowOffline
 * come from a RegistryKeyReader. IsEnabled records the branch it took in _platformKind, which
 * LicenseManager reads through GetPlatformKind for its diagnostic log, so that value is only
 * meaningful after IsEnabled has run. AllowCache depends on the config file existing.
 */
using System;
using App.Strings;
using Taldelor.Key.Utilities;
using Licensing;
using Microsoft.Win32;

namespace Licensing3 {
    internal class PlatformKeyChecker : ILicenseOptions, IVerifiable {
        private readonly RegistryKeyReader _reader;

        /// <summary>
        /// Left unchanged when none of the three Windows version checks matches, in which case
        /// IsEnabled returns false.
        /// </summary>
        private PlatformKind _platformKind = PlatformKind.ExtendedAlt;

        public PlatformKeyChecker() {
            this._reader = new RegistryKeyReader();
        }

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
        /// Each branch is tried in order. XP checks the first key. Windows 7 under WOW64 checks
        /// only the second key, while native Windows 7 needs both keys. Windows 10 checks the
        /// second key, with a different kind recorded depending on WOW64. A key that cannot be
        /// opened leaves the result false.
        /// </summary>
        Boolean ILicenseOptions.IsEnabled() {
            Boolean result = false;
            if (PlatformHelper.IsWindowsXp()) {
                this._platformKind = PlatformKind.Standard;
                RegistryKey key = Registry.LocalMachine.OpenSubKey(StringTable.GetString1832());
                if (key != null) {
                    result = HasKeyValues(key);
                }
            }
            else if (PlatformHelper.IsWindows7()) {
                if (PlatformHelper.IsRunningUnderWow64()) {
                    this._platformKind = PlatformKind.Compact;
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(StringTable.GetString1837());
                    if (key != null) {
                        result = HasKeyValues(key);
                    }
                }
                else {
                    this._platformKind = PlatformKind.StandardAlt;
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(StringTable.GetString1832());
                    if (key != null) {
                        result = HasKeyValues(key);
                    }
                    // The second key is checked only after the first passes. If the second key
                    // cannot be opened, the first key's true result stands.
                    if (result) {
                        key = Registry.LocalMachine.OpenSubKey(StringTable.GetString1837());
                        if (key != null) {
                            result = HasKeyValues(key);
                        }
                    }
                }
            }
            else if (PlatformHelper.IsWindows10()) {
                if (PlatformHelper.IsRunningUnderWow64()) {
                    this._platformKind = PlatformKind.Extended;
                }
                else {
                    this._platformKind = PlatformKind.CompactAlt;
                }
                RegistryKey key = Registry.LocalMachine.OpenSubKey(StringTable.GetString1837());
                if (key != null) {
                    result = HasKeyValues(key);
                }
            }
            return result;
        }

        Boolean ILicenseOptions.AllowCache() {
            return ConfigFileVerifier.ConfigFileExists();
        }

        internal PlatformKind GetPlatformKind() {
            return this._platformKind;
        }

        /// <summary>
        /// All four named values must exist with exactly these kinds, and &amp;&amp; stops at the
        /// first mismatch. GetValueKind throws IOException for a value that does not exist, rather
        /// than returning a kind.
        /// </summary>
        private static Boolean HasKeyValues(RegistryKey key) {
            return key.GetValueKind(StringTable.GetString1833()) == RegistryValueKind.DWord
                && key.GetValueKind(StringTable.GetString1834()) == RegistryValueKind.String
                && key.GetValueKind(StringTable.GetString1835()) == RegistryValueKind.String
                && key.GetValueKind(StringTable.GetString1836()) == RegistryValueKind.String;
        }

        /// <summary>
        /// Same challenge handshake as the other IVerifiable types: the decrypted password unlocks
        /// the challenge, and the reply encrypts the expected text under a fresh random password.
        /// </summary>
        void IVerifiable.VerifyAssembly(String key, String password, out String responseKey, out String responsePassword) {
            var p = Crypto.DecryptString(password);

            if (!Crypto.DecryptString(key, p).Equals(StringTable.GetString1601())) {
                ExceptionThrower.ThrowInvalidAssembly();
            }

            var random = Crypto.GetRandomString();
            responsePassword = Crypto.EncryptString(random);
            responseKey = Crypto.EncryptString(StringTable.GetString1601(), random);
        }

        /// <summary>
        /// Assigned by IsEnabled and used only for LicenseManager's diagnostic logging.
        /// </summary>
        internal enum PlatformKind : short {
            Standard = 0,
            StandardAlt = 1,
            Compact = 2,
            CompactAlt = 3,
            Extended = 4,
            ExtendedAlt = 5,
        }
    }
}
