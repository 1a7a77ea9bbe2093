/*
 * Reads an encrypted key file from the configured key location, decrypts it into an XML document
 * and answers license queries from that document. The constructor runs a fixed chain: it loads the
 * key, compares the key's machine data with the current system fingerprint, and then reads the
 * stamp, package and status attributes into the fields that Limit, Generation and Status return.
 * Snapshot turns the key's module list into a LicenseRegistry and runs the virtual machine check
 * unless module 1812 is allowed. VerifyAssembly answers a key and password challenge with a newly
 * encrypted response pair.
 */
using App.Strings;
using Taldelor.Key.Utilities;
using Licensing;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Licensing3 {
    internal sealed class KeyVerifier : IVerifiable, ILicenseState {
        private const Int32 FORMAT = 1;

        /// <summary>
        /// Module id that, once allowed in the registry, makes Snapshot skip the virtual machine
        /// check.
        /// </summary>
        private const Int32 UNRESTRICTED_MODULE = 1812;

        /// <summary>
        /// Stays -1 until CheckLicensePackage runs. Generation treats any value above -1 as loaded
        /// and returns it without touching the disk.
        /// </summary>
        private Int32 _licensePackage = -1;

        /// <summary>
        /// Stays -1 until CheckCodesStamp runs. Limit returns it.
        /// </summary>
        private Int32 _codesStamp = -1;

        /// <summary>
        /// Set by CheckValidVersion, and 0 when the key has no such attribute.
        /// </summary>
        private Int32 _status;

        /// <summary>
        /// Holds the code as IsCurrentDateValid leaves it after it runs on the key attribute. Tag
        /// returns it.
        /// </summary>
        private String _machineCode = String.Empty;

        /// <summary>
        /// Decrypted key contents. Every Check method and BuildRegistry read from it, so LoadPCKey
        /// must run before any of them.
        /// </summary>
        private XmlDocument _doc;

        #region Constructor

        public KeyVerifier() {

            string keyLocation = CommonConfig.GetKeyLocation();

            string keyFile = String.Empty;
            // Only the top folder is searched. When several files match the pattern, files[0] is
            // used, and .NET does not guarantee the order of GetFiles results.
            string[] files = System.IO.Directory.GetFiles(keyLocation, StringTable.GetString1826(), System.IO.SearchOption.TopDirectoryOnly);
            if (files.Length == 0) {
                ExceptionThrower.ThrowModule(CommonStrings.GetExtendedMessage(CommonStrings.MISSING_KEY_FILE)
                    + StringTable.GetString141() + keyLocation + StringTable.GetString1593());
            }
            else {
                keyFile = files[0];
            }

            // The checks read _doc, so loading must come first. The machine checks run before the
            // stamp and package are read, so a machine mismatch is reported before any license
            // value is parsed.
            this.LoadPCKey(keyFile);

            this.CheckMachineCode();

            this.CheckCodesStamp();

            this.CheckLicensePackage();

            this.CheckValidVersion();

        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// The constructor already parses the package attribute, so the reload branch runs only
        /// when that attribute is negative. For example, an attribute of "3" returns 3 with no I/O,
        /// while "-1" repeats the file search, replaces _doc and reparses on every call.
        /// </summary>
        public Int32 Generation() {

            if (this._licensePackage > -1) {
                return this._licensePackage;
            }
            else {
                string keyLocation = CommonConfig.GetKeyLocation();

                String keyFile = String.Empty;
                var files = System.IO.Directory.GetFiles(keyLocation, StringTable.GetString1826(), System.IO.SearchOption.TopDirectoryOnly);
                if (files.Length == 0) {
                    ExceptionThrower.ThrowModule(CommonStrings.GetExtendedMessage(CommonStrings.MISSING_KEY_FILE)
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
            return this._machineCode;
        }

        public Int32 Status() {
            return this._status;
        }

        /// <summary>
        /// The demo flag is read from the root attribute and handed to BuildRegistry. The virtual
        /// machine check runs only for registries that do not allow module 1812.
        /// </summary>
        public LicenseRegistry Snapshot() {
            LicenseRegistry registry = this.BuildRegistry(this.IsDemo());
            if (!registry.IsModuleAllowed(UNRESTRICTED_MODULE)) {
                this.CheckVirtualMachine();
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

        private void CheckCodesStamp() {
            // GetAttribute returns an empty string for a missing attribute, and
            // Convert.ToInt32("") throws FormatException, so the key must carry this attribute.
            this._codesStamp = Convert.ToInt32(this._doc.DocumentElement.GetAttribute(StringTable.GetString1605()));
        }

        private void CheckMachineCode() {
            // The fingerprint segment comparison runs before the trial and date check.
            this.CheckForKeyMachineTypeChange();

            this.CheckForKeyMachineCodeChange();
        }

        private void CheckLicensePackage() {
            this._licensePackage = Convert.ToInt32(this._doc.DocumentElement.GetAttribute(StringTable.GetString1825()));
        }

        /// <summary>
        /// The detector is checked twice. If it cannot connect, WMI_NOT_ACCESSIBLE is reported. If
        /// it finds a virtual machine, VIRTUAL_MACHINE is reported.
        /// </summary>
        private void CheckVirtualMachine() {
            var w = new PlatformHelper.VirtualMachineDetector();
            if (!w.IsConnected()) {
                ExceptionThrower.ThrowModule(CommonStrings.GetExtendedMessage(CommonStrings.WMI_NOT_ACCESSIBLE));
            }

            if (w.IsVirtual()) {
                ExceptionThrower.ThrowModule(CommonStrings.GetExtendedMessage(CommonStrings.VIRTUAL_MACHINE));
            }
        }

        private void CheckValidVersion() {
            // Unlike the stamp and package, this attribute is optional. A missing or empty value
            // gives status 0 instead of a parse exception.
            String status = this._doc.DocumentElement.GetAttribute(StringTable.GetString1607());
            if (!String.IsNullOrEmpty(status)) {
                this._status = Convert.ToInt32(status);
            }
            else {
                this._status = 0;
            }
        }

        private Boolean IsDemo() {
            return CommonStrings.ToBool(this._doc.DocumentElement.GetAttribute(StringTable.GetString1827()));
        }

        /// <summary>
        /// Every module element must carry all four attributes. A missing one makes the Attributes
        /// indexer return null before .Value is read.
        /// </summary>
        private LicenseRegistry BuildRegistry(Boolean demo) {
            LicenseRegistry registry = new LicenseRegistry();
            // The XmlNodeList indexer returns null when no element matches, so a key without a
            // modules element yields an empty registry. Only the first such element is used.
            XmlNode modulesNode = this._doc.GetElementsByTagName(StringTable.GetString1609())[0];
            if (modulesNode != null) {
                foreach (XmlNode moduleNode in ((XmlElement)modulesNode).GetElementsByTagName(StringTable.GetString1610())) {
                    String dependencies = moduleNode.Attributes[StringTable.GetString1612()].Value;
                    String id = moduleNode.Attributes[StringTable.GetString1828()].Value;
                    String description = moduleNode.Attributes[StringTable.GetString1769()].Value;
                    String count = moduleNode.Attributes[StringTable.GetString1829()].Value;

                    LicenseInfo info = new LicenseInfo();
                    info.Description = description;
                    info.ModuleId = Convert.ToInt32(id);
                    // MinCount takes the key-wide package number, not a per-module value. MaxCount
                    // and CurrentCount both start at the module count. For example, package 2 with
                    // count "5" gives Min 2, Max 5 and Current 5.
                    info.MinCount = this._licensePackage;
                    info.MaxCount = Convert.ToInt32(count);
                    info.CurrentCount = Convert.ToInt32(count);
                    info.DependentModules = new List<int>();
                    if (!String.IsNullOrEmpty(dependencies)) {
                        // Each dependency id is replaced by its MapScanCode result unless that
                        // result is -1, in which case the raw id is kept. For example, if 40 maps
                        // to -1, it is stored as 40.
                        foreach (Int32 dependency in CommonStrings.ToIntegerArray(dependencies)) {
                            Int32 mapped = ScanCodeTable.MapScanCode(dependency);
                            if (mapped != -1) {
                                info.DependentModules.Add(mapped);
                            }
                            else {
                                info.DependentModules.Add(dependency);
                            }
                        }
                    }
                    registry.AddModule(info);
                }
            }
            return registry;
        }

        private void LoadPCKey(String keyFile) {
            // The file needs at least two lines. The first line, decrypted with the default key,
            // yields the key for the second line, which decrypts to the XML text. Any further
            // lines are ignored.
            string[] lines = System.IO.File.ReadAllLines(keyFile);
            string key = Crypto.DecryptString(lines[0]);
            string data = Crypto.DecryptString(lines[1], key);

            this._doc = new XmlDocument();
            this._doc.LoadXml(data);
        }

        private void CheckForKeyMachineCodeChange() {
            // A positive trial registry check is reported as KEY_FORMAT before the key's date code
            // is read.
            if (PlatformHelper.CheckTrialRegistry()) {
                ExceptionThrower.ThrowModule(CommonStrings.GetExtendedMessage(CommonStrings.KEY_FORMAT));
            }

            String keyCode = this._doc.DocumentElement.GetAttribute(StringTable.GetString1606());

            // IsCurrentDateValid may rewrite the code through ref. The rewritten value is stored
            // before the result is acted on, so Tag holds it even when a change is reported. A
            // true result counts as a change.
            Boolean hasChanged = PlatformHelper.IsCurrentDateValid(ref keyCode);

            this._machineCode = keyCode;
            if (hasChanged) {
                ExceptionThrower.ThrowModule(CommonStrings.GetExtendedMessage(CommonStrings.KEY_FORMAT));
            }
        }

        /**
         * This method would detect server changes.
         * **/
        private void CheckForKeyMachineTypeChange() {
            // The key attribute and the decrypted system fingerprint are both dash-separated
            // segment lists. Lists of different lengths are reported as MACHINE_CODE_FORMAT.
            String keyCode = this._doc.DocumentElement.GetAttribute(StringTable.GetString1824());

            String slCode = Crypto.DecryptString(CommonConfig.GetSystemFingerprint(false));

            String[] k = keyCode.Split('-');
            String[] s = slCode.Split('-');

            if (k.Length != s.Length) {
                ExceptionThrower.ThrowModule(CommonStrings.GetExtendedMessage(CommonStrings.MACHINE_CODE_FORMAT));
            }

            Int32 changedCount = 0;

            // Every key segment is compared with every fingerprint segment. A pair counts as
            // changed when the last characters match but the first seven characters differ, so
            // each segment must be at least seven characters long or Substring throws. For
            // example, key "ABCDEFG1-HIJKLMN2" against fingerprint "ABCDEFG1-ZZZZZZZ2" counts 1.
            for (int i = 0; i < k.Length; i++) {
                for (int j = 0; j < s.Length; j++) {
                    if (k[i][k[i].Length - 1] == s[j][s[j].Length - 1] && k[i].Substring(0, 7) != s[j].Substring(0, 7)) {
                        changedCount++;
                    }
                }
            }


            // At most one changed pair is tolerated. Two or more are reported as SERVER_CHANGED.
            if (changedCount > 1) {
                ExceptionThrower.ThrowModule(CommonStrings.GetExtendedMessage(CommonStrings.SERVER_CHANGED));
            }
        }

        /// <summary>
        /// The password, decrypted with the default key, becomes the key for decrypting the
        /// challenge, which must equal the expected table string. The reply encrypts a fresh random
        /// string as the password and the same expected text under that random string, so the
        /// caller can run the same check in reverse.
        /// </summary>
        void IVerifiable.VerifyAssembly(String key, String password, out String responseKey, out String responsePassword) {
            String p = Crypto.DecryptString(password);

            if (!Crypto.DecryptString(key, p).Equals(StringTable.GetString1601())) {
                ExceptionThrower.ThrowInvalidAssembly();
            }

            String random = Crypto.GetRandomString();
            responsePassword = Crypto.EncryptString(random);
            responseKey = Crypto.EncryptString(StringTable.GetString1601(), random);
        }

        #endregion Private Methods

    }
}
