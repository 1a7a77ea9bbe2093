/*
 * Loads and decrypts a key file the same way KeyVerifier does, but under its own file pattern. A
 * validation level stored in the key selects one of three ILicenseOptions checkers, and a config
 * flag turns on detailed diagnostic logging when the checker rejects the machine. The constructor
 * loads the key, picks the checker, runs the checker gates and the date check, and then reads the
 * stamp and package. Every failure goes through DisplayErrorAndQuit, which logs the message before
 * passing it to ThrowLicenseState. Snapshot builds the module registry, filtering dependencies
 * through ConfigFileVerifier, and runs the virtual machine and embedded checks unless module 1812
 * is allowed.
 */
using App.Strings;
using Taldelor.Key.Utilities;
using Licensing;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace Licensing3 {
    internal sealed class LicenseManager : IVerifiable, ILicenseState {
        private const String LOG_FILE_NAME = "Key.log";

        private const String REGISTRY_KEY = "KeyAccess";

        private const String REGISTRY_KEY_LOGGING = "EnableLogging";

        /// <summary>
        /// These values match the short that GetKeyType parses: 0 picks ProductKeyChecker, 1 picks
        /// PlatformKeyChecker and 2 picks RegistryLicenseReader.
        /// </summary>
        private enum ValidationLevel : short { Strict = 0, Relaxed = 1, Disabled = 2 }

        private const Int32 FORMAT = 1;

        private const Int32 UNRESTRICTED_MODULE = 1812;

        /// <summary>
        /// Stays -1 until CheckLicensePackage runs. Generation uses -1 to decide whether to reload.
        /// </summary>
        private Int32 _licensePackage = -1;

        private Int32 _codesStamp = -1;

        /// <summary>
        /// Set from the code that IsCurrentDateValid leaves behind. Tag returns it.
        /// </summary>
        private String _serverName = String.Empty;

        private XmlDocument _doc;

        private static readonly ReaderWriterLock writerLock = new ReaderWriterLock();

        /// <summary>
        /// Assigned once in the constructor from the key's validation level. All of
        /// CheckMachineCode's gates query it.
        /// </summary>
        private readonly ILicenseOptions _pc;

        /// <summary>
        /// Read from config under the key location. When true, a failed IsEnabled check logs which
        /// platform or registry condition caused the failure.
        /// </summary>
        private readonly Boolean _duplicateKey;

        #region Constructor

        public LicenseManager() {
            string keyLocation = CommonConfig.GetKeyLocation();

            string keyFile = String.Empty;
            string[] files = System.IO.Directory.GetFiles(keyLocation, StringTable.GetString1855(), System.IO.SearchOption.TopDirectoryOnly);
            if (files.Length == 0) {
                this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.MISSING_KEY_FILE)
                    + StringTable.GetString141() + keyLocation + StringTable.GetString1593());
            }
            else {
                keyFile = files[0];
            }
            // The config value is read before the key is loaded, so the diagnostics flag does not
            // depend on the key's contents.
            String s = CommonConfig.Get(keyLocation + StringTable.GetString1677(), StringTable.GetString1856());
            this._duplicateKey = CommonStrings.ToBool(s);


            // GetKeyType reads _doc, so the key must be loaded before the checker is chosen.
            this.LoadPCKey(keyFile);

            // Casting a short to an enum does not validate it. A stored "3" matches no case and
            // leaves _pc null, which is reported as KEY_TYPE. A non-numeric value makes
            // Convert.ToInt16 throw FormatException first.
            switch (this.GetKeyType()) {
                case ValidationLevel.Strict:
                    this._pc = new ProductKeyChecker();
                    break;
                case ValidationLevel.Relaxed:
                    this._pc = new PlatformKeyChecker();
                    break;
                case ValidationLevel.Disabled:
                    this._pc = new RegistryLicenseReader();
                    break;
            }

            if (this._pc == null) {
                this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE)
                    + StringTable.GetString141() + keyLocation + StringTable.GetString1593());
            }

            // The checker gates run first, then the trial and date check, and only then are the
            // stamp and package parsed.
            this.CheckMachineCode();

            this.CheckForKeyMachineCodeChange();

            this.CheckCodesStamp();

            this.CheckLicensePackage();
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// The package is parsed in the constructor, so this reloads the key file only when the
        /// stored package value is negative.
        /// </summary>
        public Int32 Generation() {

            if (this._licensePackage > -1) {
                return this._licensePackage;
            }
            else {
                var keyLocation = CommonConfig.GetKeyLocation();

                var keyFile = String.Empty;
                string[] files = System.IO.Directory.GetFiles(keyLocation, StringTable.GetString1855(), System.IO.SearchOption.TopDirectoryOnly);
                if (files.Length == 0) {
                    this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.MISSING_KEY_FILE)
                        + StringTable.GetString141() + keyLocation + StringTable.GetString1593());
                }
                else {
                    keyFile = files[0];
                }
                this.LoadPCKey(keyFile);

                this.CheckLicensePackage();

                return this._licensePackage;
            }

        }

        public Int32 Limit() {
            return this._codesStamp;
        }

        public String Tag() {
            return this._serverName;
        }

        /// <summary>
        /// This manager reads no status attribute, so the value is fixed at 0.
        /// </summary>
        public Int32 Status() {
            return 0;
        }

        /// <summary>
        /// Module 1812 exempts the registry from both the virtual machine check and the embedded
        /// platform check.
        /// </summary>
        public LicenseRegistry Snapshot() {
            LicenseRegistry registry = this.BuildRegistry();
            if (!registry.IsModuleAllowed(UNRESTRICTED_MODULE)) {
                this.CheckVirtualMachine();
                this.CheckEmbedded();
            }
            return registry;
        }

        public Boolean Apply(Int32 moduleId, LicenseRegistry registry) {
            return registry.IsModuleAllowed(moduleId);
        }

        public void Activate() {
        }

        public void Deactivate() {
        }

        public void Reload() {
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// There are four gates in order: IsEnabled, AllowOffline, AllowCache, and then a match of
        /// the key's name and number against the checker's Endpoint and Timeout.
        /// </summary>
        private void CheckMachineCode() {
            if (!this._pc.IsEnabled()) {
                // The diagnostics only add log lines. The MACHINE_CODE_FORMAT error below is
                // reported whether or not the flag is set.
                if (this._duplicateKey) {
                    // GetPlatformKind reflects the branch that the IsEnabled call above just took.
                    // If no Windows version branch matched, it is still ExtendedAlt and lands in
                    // the default case.
                    if (this._pc is PlatformKeyChecker) {
                        switch (((PlatformKeyChecker)this._pc).GetPlatformKind()) {
                            case PlatformKeyChecker.PlatformKind.Standard:
                                KeyUtilities.LogService.LogInformation(StringTable.GetString1838());
                                break;

                            case PlatformKeyChecker.PlatformKind.Compact:
                                KeyUtilities.LogService.LogInformation(StringTable.GetString1839());
                                break;

                            case PlatformKeyChecker.PlatformKind.StandardAlt:
                                KeyUtilities.LogService.LogInformation(StringTable.GetString1840());
                                break;

                            case PlatformKeyChecker.PlatformKind.CompactAlt:
                                KeyUtilities.LogService.LogInformation(StringTable.GetString1841());
                                break;

                            case PlatformKeyChecker.PlatformKind.Extended:
                                KeyUtilities.LogService.LogInformation(StringTable.GetString1842());
                                break;

                            default:
                                KeyUtilities.LogService.LogInformation(StringTable.GetString1843());
                                break;

                        }
                    }
                    else if (this._pc is RegistryLicenseReader) {
                        // These flags were set during the IsEnabled call above. Each true flag
                        // logs its own line, and a closing line is always logged.
                        RegistryLicenseReader k = (RegistryLicenseReader)this._pc;

                        if (k.IsRegistryFound()) {
                            KeyUtilities.LogService.LogInformation(StringTable.GetString1844());
                        }

                        if (k.HasKeyValueFlag()) {
                            KeyUtilities.LogService.LogInformation(StringTable.GetString1845());
                        }

                        if (k.IsKeyMatched()) {
                            KeyUtilities.LogService.LogInformation(StringTable.GetString1846());
                        }

                        KeyUtilities.LogService.LogInformation(StringTable.GetString1847());

                    }
                    else {
                        // ProductKeyChecker.IsEnabled always returns false, so this line is
                        // reached whenever the level is Strict and diagnostics are on.
                        KeyUtilities.LogService.LogInformation(StringTable.GetString1848());
                    }

                    if (PlatformHelper.Is64BitProcess()) {
                        KeyUtilities.LogService.LogInformation(StringTable.GetString1849());
                    }
                    else {
                        KeyUtilities.LogService.LogInformation(StringTable.GetString1850());
                    }
                }

                this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.MACHINE_CODE_FORMAT));
            }

            // All three checkers answer this from RegistryKeyReader.ReadKeyFlag.
            if (!this._pc.AllowOffline()) {
                KeyUtilities.LogService.LogInformation(StringTable.GetString1851());

                this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.MACHINE_CODE_FORMAT));
            }

            // ProductKeyChecker and RegistryLicenseReader always return true here. Only
            // PlatformKeyChecker depends on the config file existing, so only it gets the extra
            // log line.
            if (!this._pc.AllowCache()) {
                if (this._pc is PlatformKeyChecker) {
                    KeyUtilities.LogService.LogInformation(StringTable.GetString1852());
                }

                this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.MACHINE_CODE_FORMAT));
            }

            String keyName = this._doc.DocumentElement.GetAttribute(StringTable.GetString1824());
            Int32 keyNumber = Convert.ToInt32(this._doc.DocumentElement.GetAttribute(StringTable.GetString1853()));
            // Endpoint returns null when its registry subkey is missing, and Equals(null) is
            // false, so a missing subkey is reported as SERVER_CHANGED. For example, a key number
            // of "7" passes only when Timeout also returns 7.
            if (!keyName.Equals(this._pc.Endpoint()) || keyNumber != this._pc.Timeout()) {
                this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.SERVER_CHANGED));
            }
        }

        private void CheckVirtualMachine() {
            var w = new PlatformHelper.VirtualMachineDetector();
            if (!w.IsConnected()) {
                this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.WMI_NOT_ACCESSIBLE));
            }

            if (w.IsVirtual()) {
                this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.VIRTUAL_MACHINE));
            }
        }

        /// <summary>
        /// Reports NON_EMBEDDED when HasSuiteMask64 returns false.
        /// </summary>
        private void CheckEmbedded() {
            if (!PlatformHelper.HasSuiteMask64()) {
                this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.NON_EMBEDDED));
            }
        }

        private void CheckLicensePackage() {
            this._licensePackage = Convert.ToInt32(this._doc.DocumentElement.GetAttribute(StringTable.GetString1825()));
        }

        private ValidationLevel GetKeyType() {
            // The attribute must parse as a 16-bit integer.
            return (ValidationLevel)Convert.ToInt16(this._doc.DocumentElement.GetAttribute(StringTable.GetString1854()));
        }

        /// <summary>
        /// This matches KeyVerifier's trial and date check, but the rewritten code is kept as the
        /// server name.
        /// </summary>
        private void CheckForKeyMachineCodeChange() {
            if (PlatformHelper.CheckTrialRegistry()) {
                this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.KEY_FORMAT));
            }

            String keyCode = this._doc.DocumentElement.GetAttribute(StringTable.GetString1606());

            Boolean hasChanged = PlatformHelper.IsCurrentDateValid(ref keyCode);

            this._serverName = keyCode;

            if (hasChanged) {
                this.DisplayErrorAndQuit(CommonStrings.GetExtendedMessage(CommonStrings.KEY_FORMAT));
            }
        }

        /// <summary>
        /// This differs from KeyVerifier's version. A fresh ConfigFileVerifier is created per
        /// module, and a dependency it rejects for that module's description is dropped rather than
        /// kept. Accepted dependencies still go through MapScanCode, with -1 meaning the raw id is
        /// kept.
        /// </summary>
        private LicenseRegistry BuildRegistry() {
            LicenseRegistry registry = new LicenseRegistry();
            XmlNode modulesNode = this._doc.GetElementsByTagName(StringTable.GetString1609())[0];
            if (modulesNode != null) {
                foreach (XmlNode moduleNode in ((XmlElement)modulesNode).GetElementsByTagName(StringTable.GetString1610())) {
                    String dependencies = moduleNode.Attributes[StringTable.GetString1612()].Value;
                    String id = moduleNode.Attributes[StringTable.GetString1828()].Value;
                    String description = moduleNode.Attributes[StringTable.GetString1769()].Value;
                    String count = moduleNode.Attributes[StringTable.GetString1829()].Value;

                    ConfigFileVerifier verifier = new ConfigFileVerifier();
                    LicenseInfo info = new LicenseInfo();
                    info.Description = description;
                    info.ModuleId = Convert.ToInt32(id);
                    info.MinCount = this._licensePackage;
                    info.MaxCount = Convert.ToInt32(count);
                    info.CurrentCount = Convert.ToInt32(count);
                    info.DependentModules = new List<int>();
                    if (!String.IsNullOrEmpty(dependencies)) {
                        foreach (Int32 dependency in CommonStrings.ToIntegerArray(dependencies)) {
                            if (verifier.IsAllowed(description, dependency)) {
                                Int32 mapped = ScanCodeTable.MapScanCode(dependency);
                                if (mapped != -1) {
                                    info.DependentModules.Add(mapped);
                                }
                                else {
                                    info.DependentModules.Add(dependency);
                                }
                            }
                        }
                    }
                    registry.AddModule(info);
                }
            }
            return registry;
        }

        /// <summary>
        /// The message is logged first, so it reaches the log before ThrowLicenseState handles it.
        /// </summary>
        private void DisplayErrorAndQuit(String s) {
            KeyUtilities.LogService.LogInformation(s);
            ExceptionThrower.ThrowLicenseState(s);
        }

        private void LoadPCKey(String keyFile) {
            // Two-line format: line one, decrypted with the default key, is the key for decrypting
            // line two into XML.
            string[] lines = System.IO.File.ReadAllLines(keyFile);
            string key = Crypto.DecryptString(lines[0]);
            string data = Crypto.DecryptString(lines[1], key);

            this._doc = new XmlDocument();
            this._doc.LoadXml(data);
        }

        private void CheckCodesStamp() {
            this._codesStamp = Convert.ToInt32(this._doc.DocumentElement.GetAttribute(StringTable.GetString1605()));
        }

        /// <summary>
        /// The decrypted password unlocks the challenge, which must equal the expected table
        /// string. The reply pairs a fresh random password with the same expected text encrypted
        /// under it.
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

        #endregion Private Methods

    }
}
