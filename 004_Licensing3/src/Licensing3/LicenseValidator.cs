using App.Strings;
using Taldelor.Key.Utilities;
using Licensing;
using System;

namespace Licensing3 {
    /// <summary>
    /// Licence state over the stored product licence record: the record's type, level, tag and
    /// validity hours are the state's generation, limit, tag and status, and its module ids are
    /// the licensed modules. A missing or expired record is refused.
    /// </summary>
    internal sealed class LicenseValidator : IVerifiable, ILicenseState {
        private const String LICENSE_NAME = "KeyAccess";

        private ProductLicense _license;

        #region Constructor

        public LicenseValidator() {
            this.Reload();
            this.Activate();
        }

        #endregion Constructor

        #region Public Methods

        public Int32 Generation() {
            return this._license.TypeCode();
        }

        public Int32 Limit() {
            return this._license.LevelCode();
        }

        public String Tag() {
            return this._license.ProductTag();
        }

        public Int32 Status() {
            return this._license.ValidityHours();
        }

        public LicenseRegistry Snapshot() {
            LicenseRegistry registry = new LicenseRegistry();
            this._license.Report(registry);
            return registry;
        }

        public Boolean Apply(Int32 moduleId, LicenseRegistry registry) {
            return registry.IsModuleAllowed(moduleId);
        }

        /// <summary>
        /// Checks the record again: it must exist and must not have expired.
        /// </summary>
        public void Activate() {
            if (!this._license.HasStoredLicense()) {
                ExceptionThrower.ThrowNoLicenses(CommonStrings.GetExtendedMessage(CommonStrings.NO_LICENSES_AVAILABLE));
            }

            if (this._license.IsExpired()) {
                ExceptionThrower.ThrowLicenseExpired(CommonStrings.GetExtendedMessage(CommonStrings.KEY_FORMAT));
            }
        }

        public void Deactivate() {
        }

        public void Reload() {
            this._license = new ProductLicense(LICENSE_NAME, 0, 0, String.Empty, 0);
        }

        #endregion Public Methods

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
