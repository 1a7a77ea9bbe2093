using System;
using Taldelor.Key.Utilities;
using Taldelor.Key.WarnMessages;
using App.Strings;

namespace Licensing
{
    /// <summary>
    /// Every method always throws. Callers in methods that return a value still need a return or
    /// throw after the call, since the compiler does not know control never comes back.
    /// </summary>
    internal static class ExceptionThrower
    {
        /// <summary>
        /// Código a ejecutar al lanzar una excepción InvalidAssemblyException.
        /// </summary>
        public static void ThrowInvalidAssembly()
        {
            // Uses a fixed extended message rather than a caller-supplied one.
            throw new InvalidAssemblyException(CommonStrings.GetExtendedMessage(CommonStrings.INVALID_ASSEMBLY));
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción SecurityCheckException.
        /// </summary>
        public static void ThrowSecurityCheck(string message)
        {
            throw new SecurityCheckException(message);
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción KeyFileException.
        /// </summary>
        public static void ThrowKeyFile(string message)
        {
            throw new KeyFileException(message);
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción RegistryException.
        /// </summary>
        public static void ThrowRegistry(string message)
        {
            throw new RegistryException(message);
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción RegistryException con excepción interna.
        /// </summary>
        public static void ThrowWithInner(string message, Exception inner)
        {
            // Always builds a RegistryException, whatever the inner exception is.
            throw new RegistryException(message, inner);
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción HardwareException.
        /// </summary>
        public static void ThrowHardware(string message)
        {
            throw new HardwareException(message);
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción ValidationException.
        /// </summary>
        public static void ThrowValidation(string message)
        {
            throw new ValidationException(message);
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción LicenseExpiredException.
        /// </summary>
        public static void ThrowLicenseExpired(string message)
        {
            throw new LicenseExpiredException(message);
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción ProductException.
        /// </summary>
        public static void ThrowProduct(string message)
        {
            throw new ProductException(message);
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción ModuleException.
        /// </summary>
        public static void ThrowModule(string message)
        {
            throw new ModuleException(message);
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción NetworkException.
        /// </summary>
        public static void ThrowNetwork(string message)
        {
            throw new NetworkException(message);
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción LicenseStateException.
        /// </summary>
        public static void ThrowLicenseState(string message)
        {
            throw new LicenseStateException(message);
        }

        /// <summary>
        /// Código a ejecutar al lanzar una excepción NoLicensesException.
        /// </summary>
        public static void ThrowNoLicenses(string message)
        {
            throw new NoLicensesException(message);
        }
    }

    /// <summary>
    /// Reads mail and message options from the settings file in the key location and reports
    /// warnings through them.
    /// </summary>
    internal static class LicenseSettings
    {
        /// <summary>
        /// Lee las opciones de correo del fichero de configuración e indica si el envío está habilitado.
        /// </summary>
        private static bool getMailOptions(out string strPassword, out int iRetries, out bool bNSLayer, out string strStaticHost, out string strHost, out string strFrom, out string strTo)
        {
            // Plain concatenation; the separator literal sits between the folder and the file
            // name.
            string file = CommonConfig.GetKeyLocation() + StringTable.GetString4() + SettingsFileName;
            bool bEnabled = CommonStrings.ToBool(CommonConfig.Get(file, EnabledKey));
            strFrom = CommonConfig.Get(file, FromKey);
            strTo = CommonConfig.Get(file, ToKey);
            strPassword = CommonConfig.Get(file, PasswordKey);
            // A missing or unparsable value leaves iRetries at 0.
            int.TryParse(CommonConfig.Get(file, RetriesKey), out iRetries);
            bNSLayer = CommonStrings.ToBool(CommonConfig.Get(file, NsLayerKey));
            try
            {
                // Host values are stored encrypted; a missing value or a failed decryption gives
                // an empty host.
                strStaticHost = Crypto.DecryptString(CommonConfig.Get(file, StaticHostKey));
            }
            catch
            {
                strStaticHost = string.Empty;
            }
            try
            {
                strHost = Crypto.DecryptString(CommonConfig.Get(file, HostKey));
            }
            catch
            {
                strHost = string.Empty;
            }
            return bEnabled;
        }

        /// <summary>
        /// Indica si están habilitados los mensajes.
        /// </summary>
        /// <returns></returns>
        private static bool renewalAlert()
        {
            bool bAlert = CommonStrings.ToBool(CommonConfig.Get(CommonConfig.GetKeyLocation() + StringTable.GetString4() + SettingsFileName, ShowMessageKey));
            // Non-interactive sessions never show messages, whatever the setting says.
            return Environment.UserInteractive & bAlert;
        }

        /// <summary>
        /// Envía un aviso por correo con el error indicado.
        /// </summary>
        internal static void SendWarning(string strMessage, string error)
        {
            try
            {
                string strPassword;
                int iRetries;
                bool bNSLayer;
                string strStaticHost;
                string strHost;
                string strFrom;
                string strTo;

                if (getMailOptions(out strPassword, out iRetries, out bNSLayer, out strStaticHost, out strHost, out strFrom, out strTo))
                {
                    // The instance is not kept; only its construction is needed here.
                    SendMail send = new SendMail(strMessage, error, strPassword, iRetries, bNSLayer, strStaticHost,
                                                strHost, strFrom, strTo);
                }
            }
            catch (Exception e)
            {
                // Any failure while mailing is shown on screen instead, and only if messages are
                // enabled.
                ShowWarning(e.ToString());
            }
        }

        /// <summary>
        /// Muestra un aviso si los mensajes están habilitados.
        /// </summary>
        internal static void ShowWarning(string strMessage)
        {
            try
            {
                // Failures while showing are swallowed so a warning never raises an error.
                if (renewalAlert())
                {
                    new ShowMessage(strMessage);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Names and keys come from the string table at type initialisation.
        /// </summary>
        private static string SettingsFileName = StringTable.GetString70();
        private static string EnabledKey = StringTable.GetString71();
        private static string ShowMessageKey = StringTable.GetString72();
        private static string PasswordKey = StringTable.GetString73();
        private static string RetriesKey = StringTable.GetString74();
        private static string StaticHostKey = StringTable.GetString75();
        private static string HostKey = StringTable.GetString76();
        private static string ToKey = StringTable.GetString77();
        private static string FromKey = StringTable.GetString78();
        private static string NsLayerKey = StringTable.GetString79();
    }
}
