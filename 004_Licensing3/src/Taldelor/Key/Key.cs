/*
 * Lets callers open a license session for a program, query protections, tables, commands and
 * custom items, and close the session. The backend that answers these queries is chosen lazily
 * from the key type in the configuration under the key location. It is either KeyAccessManager or
 * KeyClient, stored in _protectionType and reused for the life of the instance. OpenKey also
 * passes a newly created backend to Verifiable.VerifyAssembly. The Ex query methods and
 * SerialNumber can create the backend themselves, but the plain query methods expect it to be set
 * already. _keyAccess carries the session and user into every backend call. Other methods check
 * activation codes against the serial number, work out a trial period and launch an external
 * executable.
 */
using Licensing;
using Licensing3;
using Taldelor.Key.Access;
using Taldelor.Key.Utilities;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Taldelor.Key
{
    /// <summary>
    /// Taldelor Key Access to protections.
    /// </summary>
    public sealed class Key : IVerifiable
    {
        const String GROUPS_FLAG = "Key";
        const String PROGRAM_VERSION_FLAG = "KeyAccess";
        const String PROTECTIONS_FLAG = "KeyType";

        const String KEY = "KEY_PLACEHOLDER";

        /// <summary>
        /// Static, so every Key instance shares this lock when appending to the version log.
        /// </summary>
        private static ReaderWriterLock rwLog = new ReaderWriterLock();

        const String MMA_SERVICE = "Taldelor Service";
        const String MMA_SERVICE_EXE = "lnkkey_config.dll";
        const String TESYS_SERVICE = "LNKService";
        const String TESYS_SERVICE_EXE = "LNKService.key";
        const String DISABLE_EXECUTION_FLAG_FILE = "never.dat";

        // VERSION LOGGING
        const String VERSION_INFO_LOG_FILE = "Version.log";
        const String ENABLE_VERSION_LOGGING_FLAG = "EnableVersionLogging";
        const String DEFAULT_ENABLE_VERSION_LOGGING_FLAG = "0";
        /// <summary>
        /// When the groups passed to GetSessionId contain this ID, the process session ID is not
        /// used.
        /// </summary>
        const int ENABLE_SESSION_ID = 55;

        const String TECZONE = "TecZoneBend";
        const String TEC_PROCESSNAME = "Taldelor Bend";

        /// <summary>
        /// Created in the constructor and never replaced. OpenKey and the Ex methods fill its
        /// SessionId, and OpenKey also fills its UserName.
        /// </summary>
        private ClientInfo _keyAccess;
        /// <summary>
        /// Null until OpenKey, SerialNumber, an Ex method or Unlink assigns it. Most public queries
        /// dereference it without a null check.
        /// </summary>
        private IKeyStore _protectionType;

        public Key()
        {
            _keyAccess = new ClientInfo();
        }

        /// <summary>
        /// Write a String in the version log
        /// </summary>
        /// <param name="label"></param>
        /// <param name="info"></param>
        private void WriteInfo(string label, string info)
        {
            // Builds SPACE + label + EQUALS + info and writes it through the one-argument
            // overload.
            this.WriteInfo(Constants.SPACE + label + Constants.EQUALS + info);
        }

        /// <summary>
        /// Write a String in the version log
        /// </summary>
        /// <param name="info"></param>
        private void WriteInfo(string info)
        {
            // The flag is reread from the configuration on every call. When it is off, nothing is
            // written and the lock is never taken.
            if (CommonStrings.ToBool(CommonConfig.Get(
                CommonConfig.GetKeyLocation() + Constants.KEY_CONFIGFOLDER,
                Constants.KEY_ENABLE_VERSION_LOGGING)))
            {
                rwLog.AcquireWriterLock(-1);

                StreamWriter autoexec = null;

                try
                {
                    // Appends to the version info file directly under the key location. Any I/O
                    // failure is swallowed.
                    autoexec = new StreamWriter(Path.Combine(CommonConfig.GetKeyLocation(), Constants.KEY_VERSION_INFO_FILE), true);
                    autoexec.WriteLine(DateTime.Now.ToString() + Constants.SPACE + info);
                }
                catch
                {
                    // ignored
                }
                finally
                {
                    // The writer can still be null here if the StreamWriter constructor threw.
                    if (autoexec != null)
                    {
                        autoexec.Close();
                    }

                    rwLog.ReleaseLock();
                }
            }
        }

        private string GetSessionId(System.Collections.Generic.ICollection<int> groups = null)
        {
            // Example: with groups null or {3}, the result is the current process session ID as
            // text, such as "1". With groups {55}, the result is Constants.EMPTY.
            if (groups == null || !groups.Contains(ENABLE_SESSION_ID))
            {
                return Process.GetCurrentProcess().SessionId.ToString();
            }
            return Constants.EMPTY;
        }

        /// <summary>
        /// Opens Taldelor Key.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="user">The user.</param>
        /// <param name="program">The program.</param>
        /// <param name="version">The version.</param>
        private void OpenKey(string session, string user, string program, int versionYear, string version, System.Collections.Generic.ICollection<int> groups, BaseMapper mapper)
        {

            try
            {
                KeyUtilities.LogService.LogInformation(string.Format("OpenKey {0} - {1}", versionYear, version));

                // Replaces TECZONE_MODE with TECZONE_PROGRAM, so the backend is opened under the
                // mapped name.
                program = CheckProgram(program);

                String Location = CommonConfig.GetKeyLocation();
                String keyType = CommonConfig.Get(Location + Constants.KEY_CONFIGFOLDER, Constants.KEY_TYPE);
                // A missing key type is reported through ThrowSecurityCheck, with a message naming
                // the key location and the config file.
                if (keyType == null)
                {
                    ExceptionThrower.ThrowSecurityCheck(
                        CommonStrings.GetExtendedMessage(CommonStrings.MISSING_CONFIG_FILE) +
                        Constants.COLON + Location + Constants.KEY_CONFIG);
                }

                // Only the first OpenKey on an instance creates and verifies the backend. Later
                // calls reuse it as is.
                if (_protectionType == null)
                {
                    // ToUpper makes the match on the configured key type case-insensitive.
                    switch (keyType.ToUpper())
                    {
                        case Constants.KEY_TYPE_LNK5:
                            _protectionType = new KeyAccessManager();
                            break;
                        case Constants.KEY_TYPE_SOFTLOK:
                            KeyUtilities.LogService.LogInformation("KEY: Instancia SOftwLok");
                            _protectionType = new KeyClient();
                            break;
                        default:
                            ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
                            break;
                    }

                    Verifiable.VerifyAssembly(this._protectionType);
                }

                // A non-empty session argument wins. Null or empty falls back to GetSessionId,
                // which also applies the group rule.
                this._keyAccess.SessionId = string.IsNullOrEmpty(session) ? GetSessionId(groups) : session;
                this._keyAccess.UserName = user;

                this.WriteInfo(version, Constants.PROGRAM_INFO + this._keyAccess.IpAddress + Constants.STATION_INFO + this._keyAccess.MachineName + Constants.SESSIONS_INFO + this._keyAccess.SessionId + Constants.USER_INFO + this._keyAccess.Domain + Constants.VERSION_INFO + this._keyAccess.UserName + Constants.OPTIONS_INFO + program);
                // When a mapper is given, StoreMapped is used and groups are ignored. Otherwise
                // Store receives the groups.
                if (mapper != null)
                {

                    this._protectionType.StoreMapped(this._keyAccess, program, versionYear, version, mapper);
                }
                else
                {
                    this._protectionType.Store(this._keyAccess, program, versionYear, version, groups);
                }

            }
            catch (Exception ex)
            {
                // Every failure in opening is only logged, so callers get no exception and learn
                // of the failure only through later queries.
                KeyUtilities.LogService.LogError("OpenKey2 Error: " + ex.StackTrace, ex.Message);
            }

        }

        /// <summary>
        /// Maps the TECZONE_MODE name to TECZONE_PROGRAM and leaves any other name unchanged. A
        /// null program throws NullReferenceException.
        /// </summary>
        private string CheckProgram(string program)
        {
            if (program.Equals(Constants.TECZONE_MODE))
            {
                return Constants.TECZONE_PROGRAM;
            }
            return program;
        }
        /// <summary>
        /// Registers and starts the bending application when it is not already running.
        /// </summary>
        private void Unlock()
        {
            // Records the TECZONE_EXE path in the registry, then starts an executable only when no
            // running process name contains TEC_PROCESSNAME. TECZONE_EXE is preferred and BEND_EXE
            // is the fallback. Each executable is first copied from its file counterpart if it is
            // missing. All failures are swallowed.
            try
            {
                bool processRunning = false;
                String keyPath = CommonConfig.GetKeyLocation();
                try
                {
                    RegistryKey TecWeb = PlatformHelper.OpenLocalMachineKey(Constants.TECZONE_PATH, true);
                    if (TecWeb != null)
                    {
                        // The registry value is the key location plus TECZONE_EXE, with SLASH
                        // replaced by BACKSLASH.
                        TecWeb.SetValue(Constants.CHANGP_PATH, (keyPath + Constants.TECZONE_EXE).Replace(Constants.SLASH, Constants.BACKSLASH));
                        TecWeb.Close();
                    }
                }
                catch
                {

                }
                Process[] processList = Process.GetProcesses();
                foreach (Process process in processList)
                {
                    // This is a substring match, so any process whose name merely contains
                    // TEC_PROCESSNAME counts as running.
                    if (process.ProcessName.Contains(Constants.TEC_PROCESSNAME))
                    {
                        processRunning = true;
                    }
                }

                if (!processRunning)
                {
                    // Copies only when the executable is absent and the source exists, so
                    // File.Copy never meets an existing target.
                    if (!File.Exists(keyPath + Constants.TECZONE_EXE) && File.Exists(keyPath + Constants.TECZONE_FILE))
                    {
                        File.Copy(keyPath + Constants.TECZONE_FILE, keyPath + Constants.TECZONE_EXE);
                    }
                    if (File.Exists(keyPath + Constants.TECZONE_EXE))
                    {
                        Process process = new Process();
                        process.StartInfo.FileName = keyPath + Constants.TECZONE_EXE;
                        process.Start();
                    }
                    else
                    {
                        // Reached only when TECZONE_EXE still does not exist after the copy
                        // attempt.
                        if (!File.Exists(keyPath + Constants.BEND_EXE) && File.Exists(keyPath + Constants.BEND_FILE))
                        {
                            File.Copy(keyPath + Constants.BEND_FILE, keyPath + Constants.BEND_EXE);

                        }
                        if (File.Exists(keyPath + Constants.BEND_EXE))
                        {
                            Process process = new Process();
                            process.StartInfo.FileName = keyPath + Constants.BEND_EXE;
                            process.Start();
                        }
                    }

                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// This method is intended to be used in the construction of the INSTALLER. Checks if a product is activated on this PC, and if not, starts the bending application.
        /// </summary>
        public void CheckProductRegistration()
        {
            try
            {
                // Returns without doing anything unless a backend already exists, so OpenKey,
                // SerialNumber or an Ex method must run first.
                if (_protectionType == null)
                {
                    return;
                }

                // Unlock runs only when the computer is not activated, the execution flag path
                // does not exist, and no trial is active. Any exception is swallowed.
                if (!IsComputerActivated)
                {
                    if (!File.Exists(CommonConfig.GetKeyLocation() + Constants.EXECUTION_FLAG_FOLDER))
                    {
                        if (!OnTrialPeriod())
                        {
                            this.Unlock();
                        }
                    }
                }

            }
            catch
            {

            }
        }

        private bool OnTrialPeriod()
        {
            RegistryKey mozartKey;
            DateTime keyExpires = DateTime.MinValue;
            // The default trial window is 90 days. A trial30 file shortens it to 30.
            int trialDays = 90;

            try
            {
                // If the registry value is missing, version stays empty and the Substring call
                // below throws. The catch then leaves keyExpires at MinValue, and the method
                // returns false.
                String version = String.Empty;
                mozartKey = PlatformHelper.OpenLocalMachineKey(Constants.COMMON_REGISTRY, false);

                if (mozartKey != null)
                {
                    if (mozartKey.GetValue(Constants.MOZART_LICENSETERMINATIONDATE) != null)
                    {
                        version = mozartKey.GetValue(Constants.MOZART_LICENSETERMINATIONDATE).ToString();
                    }
                }

                // Reads the first eight characters as digits: four for the year, two for the month
                // and two for the day. A non-numeric value or an invalid calendar date throws and
                // is caught.
                keyExpires = new DateTime((Int16)(Convert.ToInt16(version.Substring(0, 4))), (Int16)(Convert.ToInt16(version.Substring(4, 2))), (Int16)(Convert.ToInt16(version.Substring(6, 2))));

            }
            catch
            {
                //Error recuperar info trial
            }

            // The file is looked up next to the executing assembly.
            if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"/trial30"))
            {
                trialDays = 30;
            }

            if (keyExpires != DateTime.MinValue)
            {
                // Example: with trialDays 90, the result is true until 90 days after the stored
                // date, then false. With trialDays 30 the window closes after 30 days.
                if (DateTime.Now < keyExpires.AddDays(trialDays))
                {
                    return true;
                }

            }
            return false;
        }

        #region Public Properties
        public int SerialNumber
        {
            get
            {
                // Creates the backend the same way OpenKey does but skips VerifyAssembly, then
                // returns its Count().
                if (_protectionType == null)
                {
                    String Location = CommonConfig.GetKeyLocation();
                    String keyType = CommonConfig.Get(Location + Constants.KEY_CONFIGFOLDER, Constants.KEY_TYPE);
                    if (keyType == null)
                    {
                        ExceptionThrower.ThrowSecurityCheck(
                            CommonStrings.GetExtendedMessage(CommonStrings.MISSING_CONFIG_FILE) +
                            Constants.COLON + Location + Constants.KEY_CONFIG);
                    }

                    switch (keyType.ToUpper())
                    {
                        case Constants.KEY_TYPE_LNK5:
                            _protectionType = new KeyAccessManager();
                            break;
                        case Constants.KEY_TYPE_SOFTLOK:
                            _protectionType = new KeyClient();
                            break;
                        default:
                            ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
                            break;
                    }
                }
                return _protectionType.Count();
            }
        }

        public string ExpirationDate
        {
            get
            {
                // Needs _protectionType to be set already. Otherwise this throws
                // NullReferenceException.
                return _protectionType.Name();
            }
        }

        public bool IsComputerActivated
        {
            get
            {
                try
                {
                    string activationCode = string.Empty;
                    // When no activation file exists yet, a non-empty activation code from the
                    // registry is copied into it, and the file check below then reads it back.
                    if (!File.Exists(CommonConfig.GetKeyLocation() + Constants.KEY_CONFIG_FILE))
                    {
                        RegistryKey keyKey = PlatformHelper.OpenLocalMachineKey(Constants.COMMON_REGISTRY, false);
                        if (keyKey != null)
                        {
                            if (keyKey.GetValue(Constants.MOZART_ACTIVATIONCODE) != null)
                            {
                                activationCode = keyKey.GetValue(Constants.MOZART_ACTIVATIONCODE).ToString();
                                keyKey.Close();
                                if (!string.IsNullOrEmpty(activationCode))
                                {
                                    File.WriteAllText(CommonConfig.GetKeyLocation() + Constants.KEY_CONFIG_FILE, activationCode);
                                }
                            }
                        }
                    }

                    if (File.Exists(CommonConfig.GetKeyLocation() + Constants.KEY_CONFIG_FILE))
                    {
                        activationCode = File.ReadAllText(CommonConfig.GetKeyLocation() + Constants.KEY_CONFIG_FILE);
                        if (string.IsNullOrEmpty(activationCode))
                        {
                            return false;
                        }
                        string hdsn = string.Empty;
                        try
                        {
                            // An undecryptable code leaves hdsn empty, which contains no serial
                            // digits, so the result is false.
                            hdsn = Crypto.DecryptString(activationCode);
                        }
                        catch
                        {
                            //Wrong activation code, no exception
                        }
                        // Example: serial 1234 and decrypted text "X1234Y" give true. SerialNumber
                        // can create the backend here as a side effect.
                        if (hdsn.Contains(SerialNumber.ToString()))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    //Error recuperar activation code
                }
                // Any exception while reading the registry or file, or while getting SerialNumber,
                // ends here as false.
                return false;
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Opens Taldelor Key.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="user">The user.</param>
        /// <param name="program">The program.</param>
        /// <param name="version">The version.</param>
        [Obsolete("Use OpenKey(string session, string user, string program, int versionYear, string version, ICollection<int> groups)")]
        public void OpenKey(string session, string user, string program, int versionYear, System.Collections.Generic.ICollection<int> groups)
        {
            // The obsolete overloads use Settings.ResolveSettings() as the version string.
            OpenKey(session, user, program, versionYear, Settings.ResolveSettings(), groups, null);
        }

        /// <summary>
        /// Opens Taldelor Key.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="user">The user.</param>
        /// <param name="program">The program.</param>
        /// <param name="version">The version.</param>
        [Obsolete("Use OpenKey(string session, string user, string program, int versionYear, string version, BaseMapper mapper)")]
        public void OpenKey(string session, string user, string program, int versionYear, BaseMapper mapper)
        {
            OpenKey(session, user, program, versionYear, Settings.ResolveSettings(), null, mapper);
        }

        /// <summary>
        /// Opens Taldelor Key.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="user">The user.</param>
        /// <param name="program">The program.</param>
        /// <param name="version">The version.</param>
        public void OpenKey(string session, string user, string program, int versionYear, string version, System.Collections.Generic.ICollection<int> groups)
        {
            OpenKey(session, user, program, versionYear, version, groups, null);
        }

        /// <summary>
        /// Opens Taldelor Key.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="user">The user.</param>
        /// <param name="program">The program.</param>
        /// <param name="version">The version.</param>
        public void OpenKey(string session, string user, string program, int versionYear, string version, BaseMapper mapper)
        {
            OpenKey(session, user, program, versionYear, version, null, mapper);
        }

        /// <summary>
        /// Returns a bool which indicates if a protection is set in the key.
        /// </summary>
        /// <param name="protection">ID of the protection</param>
        /// <returns></returns>
        public bool IsProtectionAvailable(int protection)
        {
            try
            {
                // There is no lazy creation here. Without a backend, the NullReferenceException is
                // logged and the result is false.
                return _protectionType.Contains(_keyAccess, protection);
            }
            catch (Exception ex)
            {
                KeyUtilities.LogService.LogError("IsProtectionAvailable Error: " + ex.StackTrace, ex.Message);
                return false;
            }
        }

        public bool IsProtectionAvailableEx(int protection)
        {
            try
            {
                // Unlike IsProtectionAvailable, this creates the backend when it is missing,
                // without VerifyAssembly, and then fills an empty SessionId before asking.
                if (_protectionType == null)
                {
                    String Location = CommonConfig.GetKeyLocation();
                    String keyType = CommonConfig.Get(Location + Constants.KEY_CONFIGFOLDER, Constants.KEY_TYPE);
                    if (keyType == null)
                    {
                        ExceptionThrower.ThrowSecurityCheck(
                            CommonStrings.GetExtendedMessage(CommonStrings.MISSING_CONFIG_FILE) +
                            Constants.COLON + Location + Constants.KEY_CONFIG);
                    }

                    switch (keyType.ToUpper())
                    {
                        case Constants.KEY_TYPE_LNK5:
                            _protectionType = new KeyAccessManager();
                            break;
                        case Constants.KEY_TYPE_SOFTLOK:
                            _protectionType = new KeyClient();
                            KeyUtilities.LogService.LogInformation("KEY: instancia Softlok");
                            break;
                        default:
                            ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
                            break;
                    }
                }
                if (string.IsNullOrEmpty(_keyAccess.SessionId))
                {
                    _keyAccess.SessionId = GetSessionId(null);
                }
                return _protectionType.HasEntry(_keyAccess, protection);
            }
            catch (Exception ex)
            {
                KeyUtilities.LogService.LogError("IsProtectionAvailableEx Error: " + ex.StackTrace, ex.Message);
                return false;
            }
        }

        public bool[] AreProtectionsAvailable(int[] protections)
        {
            try
            {
                // On any failure, the result is an all-false array of the same length. For
                // example, three IDs give [false, false, false]. A null array throws again inside
                // the catch.
                return _protectionType.VerifyAll(_keyAccess, protections);
            }
            catch (Exception ex)
            {
                KeyUtilities.LogService.LogError("IsProtectionAvailable Error: " + ex.StackTrace, ex.Message);
                bool[] result = new bool[protections.Length];
                for (int i = 0; i < protections.Length; i++)
                {
                    result[i] = false;
                }
                return result;
            }
        }

        public bool[] AreProtectionsAvailableEx(int[] protections)
        {
            try
            {
                if (_protectionType == null)
                {
                    String Location = CommonConfig.GetKeyLocation();
                    String keyType = CommonConfig.Get(Location + Constants.KEY_CONFIGFOLDER, Constants.KEY_TYPE);
                    if (keyType == null)
                    {
                        ExceptionThrower.ThrowSecurityCheck(
                            CommonStrings.GetExtendedMessage(CommonStrings.MISSING_CONFIG_FILE) +
                            Constants.COLON + Location + Constants.KEY_CONFIG);
                    }

                    switch (keyType.ToUpper())
                    {
                        case Constants.KEY_TYPE_LNK5:
                            _protectionType = new KeyAccessManager();
                            break;
                        case Constants.KEY_TYPE_SOFTLOK:
                            _protectionType = new KeyClient();
                            break;
                        default:
                            ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
                            break;
                    }
                }
                if (string.IsNullOrEmpty(_keyAccess.SessionId))
                {
                    _keyAccess.SessionId = GetSessionId(null);
                }
                // Ensures the backend and session like IsProtectionAvailableEx, then asks the
                // backend for one answer per ID.
                return _protectionType.VerifyEach(_keyAccess, protections);
            }
            catch (Exception ex)
            {
                KeyUtilities.LogService.LogError("IsProtectionAvailable Error: " + ex.StackTrace, ex.Message);
                bool[] result = new bool[protections.Length];
                for (int i = 0; i < protections.Length; i++)
                {
                    result[i] = false;
                }
                return result;
            }
        }

        /// <summary>
        /// This and the next pass-through methods do not catch exceptions, and they need the
        /// backend set beforehand.
        /// </summary>
        public string IsTableAvailable(string table)
        {
            return _protectionType.Resolve(_keyAccess, table);
        }

        public bool IsCommandAvailable(string name, object parameters)
        {
            return _protectionType.TryMatch(_keyAccess, name, parameters);
        }

        public bool IsCustomAvailable(string custom)
        {
            return _protectionType.Exists(_keyAccess, custom);
        }

        public bool IsCustomAvailable(string type, object item)
        {
            return _protectionType.Matches(_keyAccess, type, item);
        }

        public void VerifyKey()
        {
            // Forwards to the backend's Import with the current client info. This requires an
            // existing backend.
            _protectionType.Import(_keyAccess);
        }

        public void CloseKey(string program)
        {
            // When no backend exists, closing does nothing apart from the name mapping.
            program = CheckProgram(program);
            if (_protectionType != null)
            {
                _protectionType.Export(_keyAccess, program);
            }
        }

        public string GetText(string message)
        {
            return Taldelor.Key.Utilities.CommonStrings.GetExtendedMessage(message);
        }

        public string ActivateComputer(string activationCode)
        {
            //Try to save activation key
            string reportData = string.Empty;
            try
            {
                // The code is saved before it is checked, so even an invalid code replaces the
                // stored activation file.
                File.WriteAllText(CommonConfig.GetKeyLocation() + Constants.KEY_CONFIG_FILE, activationCode);
                string hdsn = string.Empty;
                try
                {
                    hdsn = Crypto.DecryptString(activationCode);
                }
                catch
                {
                    //Wrong activation code, no exception
                }
                // The report holds the decrypted code, which is empty when decryption fails, and
                // then the serial number, one per line. If an exception occurs instead, the report
                // gets its message.
                reportData += hdsn + Environment.NewLine;
                reportData += this.SerialNumber.ToString() + Environment.NewLine;
            }
            catch (Exception ex)
            {
                reportData += ex.Message + Environment.NewLine;
            }
            return reportData;
        }

        public string GetRandomString()
        {
            // Returns CommonConfig.GetSystemFingerprint(true), not a random value from Crypto.
            return CommonConfig.GetSystemFingerprint(true);
        }

        public void Unlink()
        {
            String Location = CommonConfig.GetKeyLocation();
            // Reads the key type from KEY_CONFIGFOLDER_UNLINK instead of KEY_CONFIGFOLDER.
            String keyType = CommonConfig.Get(Location + Constants.KEY_CONFIGFOLDER_UNLINK, Constants.KEY_TYPE);
            if (keyType == null)
            {
                ExceptionThrower.ThrowSecurityCheck(
                    CommonStrings.GetExtendedMessage(CommonStrings.MISSING_CONFIG_FILE) +
                    Constants.COLON + Location + Constants.KEY_CONFIG);
            }

            if (keyType.ToUpper() == Constants.KEY_TYPE_UNLINK)
            {
                // Replaces any existing backend with an unlink-mode KeyAccessManager, whose Reset
                // is then called. Any other key type goes to ThrowSecurityCheck.
                _protectionType = new KeyAccessManager(true);
            }
            else
            {
                ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
            }
            _protectionType.Reset();
        }

        #endregion
        #region Protected Methods
        /// <summary>
        /// Exchange key.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="key">The key.</param>
        /// <returns>String Exchanged.</returns>
        void IVerifiable.VerifyAssembly(string data, string key, out string output, out string output2)
        {
            // Performs the same handshake as ConfigFileVerifier. The decrypted data must equal
            // DESCRIPTION_LKEY, and the reply is that description encrypted under a new random
            // key, sent together with that key.
            string decryptedKey = Crypto.DecryptString(key);

            if (!Crypto.DecryptString(data, decryptedKey).Equals(Constants.DESCRIPTION_LKEY))
            {
                ExceptionThrower.ThrowInvalidAssembly();
            }

            string tempKey = Crypto.GetRandomString();
            output2 = Crypto.EncryptString(tempKey);
            output = Crypto.EncryptString(Constants.DESCRIPTION_LKEY, tempKey);
        }
        #endregion

    }
}
