using App.Strings;

namespace Taldelor.Key.Utilities
{
    /// <summary>
    /// Plain names, separators and formats shared by the key facade, the log service and the
    /// config file verifier. Paths are appended to the key location by plain concatenation, so
    /// each path constant carries its own leading separator.
    /// </summary>
    public static class Constants
    {
        #region Separators

        public const string EMPTY = "";
        public const string SPACE = " ";
        public const string EQUALS = "=";
        public const string COLON = ":";
        public const string SLASH = "/";
        public const string BACKSLASH = "\\";

        #endregion

        #region Key configuration

        /// <summary>
        /// Settings file of the key access, read by CommonConfig.Get relative to the key location.
        /// </summary>
        public const string KEY_CONFIGFOLDER = "/KeyAccess";
        public const string KEY_CONFIGFOLDER_UNLINK = "/KeyUnlink";
        public const string KEY_CONFIG = "/KeyAccess";
        public const string KEY_TYPE = "KeyType";
        public const string KEY_ENABLE_VERSION_LOGGING = "EnableVersionLogging";
        public const string KEY_VERSION_INFO_FILE = "Version.log";
        public const string KEY_CONFIG_FILE = "/Activation.key";
        public const string KEY_SERVER_NAME = "ServerName";

        /// <summary>
        /// Key types, compared against the upper-cased KeyType setting.
        /// </summary>
        public const string KEY_TYPE_LNK5 = "LNK5";
        public const string KEY_TYPE_SOFTLOK = "SOFTLOK";
        public const string KEY_TYPE_UNLINK = "UNLINK";

        /// <summary>
        /// Name given to the assembly exchange of IVerifiable, the one the other verifiers compare.
        /// </summary>
        public static string DESCRIPTION_LKEY => StringTable.GetString1601();

        #endregion

        #region Version log

        public const string PROGRAM_INFO = " IP=";
        public const string STATION_INFO = " Station=";
        public const string SESSIONS_INFO = " Session=";
        public const string USER_INFO = " Domain=";
        public const string VERSION_INFO = " User=";
        public const string OPTIONS_INFO = " Program=";

        #endregion

        #region Bending application

        public const string TECZONE_MODE = "TecZoneBend";
        public const string TECZONE_PROGRAM = "Taldelor Bend";
        public const string TEC_PROCESSNAME = "Taldelor Bend";
        public const string TECZONE_PATH = "SOFTWARE\\Taldelor\\TecZoneBend";
        public const string CHANGP_PATH = "Path";
        public const string TECZONE_EXE = "/TecZoneBend.exe";
        public const string TECZONE_FILE = "/TecZoneBend.key";
        public const string BEND_EXE = "/TaldelorBend.exe";
        public const string BEND_FILE = "/TaldelorBend.key";
        public const string EXECUTION_FLAG_FOLDER = "/never.dat";

        #endregion

        #region Registry

        public const string COMMON_REGISTRY = "SOFTWARE\\Taldelor";
        public const string MOZART_ACTIVATIONCODE = "ActivationCode";
        public const string MOZART_LICENSETERMINATIONDATE = "LicenseTerminationDate";

        #endregion

        #region Log service

        public const string LOG = "Log";
        public const string LOG_INF_FORMAT = "yyyyMMdd";
        public const string LOG_EXTENSION = ".log";
        public const string ERRORLOG = "Error";
        public const string INFORMATIONLOG = "Information";
        public const string STRING_LOG = "{0} {1}";
        public const string LOG_ERROR = "{0} {1} {2}";

        #endregion

        #region Test file

        public const string TEST_FILE_NAME = "config.key";
        public const string PROGRAM_TAG = "name";
        public const string ENABLED_TAG = "enabled";
        public const string YES_TAG = "yes";
        public const string ID_TAG = "id";

        #endregion
    }
}
