/*
 * An ILicenseOptions variant whose IsEnabled always returns false and whose AllowCache always
 * returns true; Timeout, Endpoint and AllowOffline are delegated to RegistryKeyReader. Because
 * LicenseManager's first gate rejects a checker whose IsEnabled is false, selecting this checker
 * always ends in the MACHINE_CODE_FORMAT report. It also answers the shared assembly handshake.
 */
using System;
using App.Strings;
using Taldelor.Key.Utilities;
using Licensing;

namespace Licensing3 {
    internal class ProductKeyChecker : ILicenseOptions, IVerifiable {
        private readonly RegistryKeyReader _reader;

        public ProductKeyChecker() {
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

        Boolean ILicenseOptions.AllowCache() {
            return true;
        }

        Boolean ILicenseOptions.IsEnabled() {
            return false;
        }

        void IVerifiable.VerifyAssembly(String key, String password, out String responseKey, out String responsePassword) {
            var p = Crypto.DecryptString(password);

            if (!Crypto.DecryptString(key, p).Equals(StringTable.GetString1601())) {
                ExceptionThrower.ThrowInvalidAssembly();
            }

            var random = Crypto.GetRandomString();
            responsePassword = Crypto.EncryptString(random);
            responseKey = Crypto.EncryptString(StringTable.GetString1601(), random);
        }
    }
}
