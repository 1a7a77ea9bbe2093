/*
 * Holds one license entry: firm and product codes, an expiration time, credential data, extended
 * protected data and a map from uint keys to string pairs. All properties except ProductCode have
 * private setters, so outside code can only read them.
 */
namespace Valdano.Licensing.Base
{
    using System.Collections.Generic;
    using System.Reflection;

    public sealed class TcLicenseItem : System.IEquatable<TcLicenseItem>
    {
        private System.DateTime expirationTime;
        /// <summary>
        /// Nothing in the class creates this dictionary, so it stays null until it is assigned.
        /// </summary>
        private System.Collections.Generic.Dictionary<uint, System.ValueTuple<string, string>> extendedProtectedDataConversion;
        private TcCredentialData credentialData;
        private TcExtendedData extendedProtectedData;

        private uint firmCode;
        private uint productCode;
        /// <summary>
        /// Until assigned, this is DateTime.MinValue, the default for the field.
        /// </summary>
        public System.DateTime ExpirationTime { get { return this.expirationTime; } private set { this.expirationTime = value; } }
        public TcCredentialData CredentialData { get { return this.credentialData; } private set { this.credentialData = value; } }
        public TcExtendedData ExtendedProtectedData { get { return extendedProtectedData; } private set { this.extendedProtectedData = value; } }
        /// <summary>
        /// The class derives directly from object, so base.Equals compares references. Two items
        /// with identical codes and dates are unequal unless they are the same instance, and null
        /// gives false.
        /// </summary>
        public bool Equals(TcLicenseItem licenseItem) { return base.Equals(licenseItem); }

        #region public properties
        public uint FirmCode { get { return firmCode; } private set { this.firmCode = value; } }
        [Obfuscation(Exclude = true)]
        public System.Collections.Generic.Dictionary<uint, (string, string)> ExtendedProtectedDataConversion { get { return extendedProtectedDataConversion; } private set { this.extendedProtectedDataConversion = value; } }
        /// <summary>
        /// Unlike the other properties, this setter is public, so the product code can be changed
        /// after construction.
        /// </summary>
        public uint ProductCode { get { return productCode; } set { this.productCode = value; } }
        #endregion
    }
}
