using System;
using System.Collections.Generic;
using System.Globalization;

using App.Strings;

namespace Taldelor.Key.Utilities
{
    /// <summary>
    /// Verifiable common functions.
    /// </summary>
    public static class Verifiable
    {
        #region FIELDS

        /// <summary>
        /// Error messages.
        /// </summary>
        private static Dictionary<string, string> errorMessage = new Dictionary<string, string>()
        {
            { StringTable.fD(), StringTable.fd() },
            { StringTable.fE(), StringTable.fe() },
            { StringTable.fF(), StringTable.ff() },
            { StringTable.fG(), StringTable.fg() },
            { StringTable.fH(), StringTable.fh() },
            { StringTable.fI(), StringTable.fi() },
        };

        #endregion FIELDS

        #region PRIVATE METHODS

        #region Exception

        /// <summary>
        /// Internal exception type.
        /// </summary>
        internal sealed class VerificationException: ApplicationException
        {
            /// <summary>
            /// Initializes a new instance of this class with a specified error message.
            /// Initializa una nova instància d'aquesta classe amb un missatge d'error especificat.
            /// Inicializa una nueva instancia de esta clase con un mensaje de error especificado.
            /// Initialise une nouvelle instance de cette classe avec un message d'erreur specifie.
            /// </summary>
            /// <param name="message">Message of exception. Missatge de l'excepció. Mensaje de la excepción. Message de l'exception.</param>
            public VerificationException(String message) : base(message) { }

            /// <summary>
            /// Initializes a new instance of this class with a specified error message and inner exception.
            /// Initializa una nova instància d'aquesta classe amb un missatge d'error i una excepció interna especificats.
            /// Inicializa una nueva instancia de esta clase con un mensaje de error y una excepción interna especificados.
            /// Initialise une nouvelle instance de cette classe avec un message d'erreur et l'exception interne specifies.
            /// </summary>
            /// <param name="message">Message of exception. Missatge de l'excepció. Mensaje de la excepción. Message de l'exception.</param>
            /// <param name="inner">Inner exception object. Objecte d'excepció interna. Objeto de excepción interna. Objet d'exception interne.</param>
            public VerificationException(String message, System.Exception inner) : base(message, inner) { }
        }

        /// <summary>
        /// Throws the invalid assembly exception.
        /// </summary>
        internal static void ThrowInvalidAssembly()
        {
            // Create an exception
            throw new VerificationException(GetMessage(StringTable.ov()));
        }

        #endregion Exception

        #endregion PRIVATE METHODS

        #region PUBLIC METHODS

        /// <summary>
        /// Gets a message for a given identifier and the current language.
        /// </summary>
        /// <param name="message">Identifier of message (local variable).</param>
        public static string GetMessage(
            string message)
        {
            // Se for carregar la cadena específica segons el idioma de l'usuari.
            if (errorMessage.ContainsKey(message + StringTable.GetString154() + CultureInfo.CurrentUICulture.Name))
                return errorMessage[message + StringTable.GetString154() + CultureInfo.CurrentUICulture.Name];
            else if(CultureInfo.CurrentUICulture.Parent != null && errorMessage.ContainsKey(message + StringTable.GetString154() + CultureInfo.CurrentUICulture.Parent.Name))
                return errorMessage[message + StringTable.GetString154() + CultureInfo.CurrentUICulture.Parent.Name];
            else if (errorMessage.ContainsKey(message + StringTable.PU()))
                return errorMessage[message + StringTable.PU()];
            else
                return string.Empty;
        }

        /// <summary>
        /// Generates key and data.
        /// </summary>
        /// <param name="key">Encrypted key.</param>
        /// <param name="data">Encrypted data.</param>
        public static void GenerateKeyData(
            out string key,
            out string data)
        {
            // Get random string.
            var randomString = Crypto.GetRandomString();

            // Encrypt random string.
            key = Crypto.EncryptString(randomString);

            // Encrypt data with random string.
            data = Crypto.EncryptString(StringTable.Pu(), randomString);
        }

        /// <summary>
        /// Verifies IVerifiable object.
        /// </summary>
        /// <param name="assembly">IVerifiable object.</param>
        public static void VerifyAssembly(
            IVerifiable assembly)
        {
            // Generate random string.
            var randomString = Crypto.GetRandomString();

            // Encrypt it with default password.
            var key = Crypto.EncryptString(randomString);

            // Encrypt default data with random string.
            var data = Crypto.EncryptString(StringTable.Pu(), randomString);

            // Get prover encrypted response with generated key and data.
            assembly.VerifyAssembly(data, key, out string responseKey, out string responseData);

            // Decrypt prover response key, it is necessary to use it for decrypting prover response data.
            randomString = Crypto.DecryptString(responseData);

            // Decrypt prover response data using unencrypted key.
            // If response is not valid or decryption is not possible it throw an exception.
            if (!Crypto.DecryptString(responseKey, randomString).Equals(StringTable.Pu()))
                ThrowInvalidAssembly();
        }

        #endregion PUBLIC METHODS
    }
}
