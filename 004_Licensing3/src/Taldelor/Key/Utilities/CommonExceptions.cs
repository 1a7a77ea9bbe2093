/*
 * Declares the exception types the licensing code raises. Each is a sealed subclass of
 * SecurityException with a message constructor and a message-plus-inner constructor, so a single
 * catch of SecurityException handles any of them. ExceptionThrower wraps each of them in throw
 * helpers. NoLicensesException is the only public one and lives in the utilities namespace, while
 * the rest are internal to Licensing.
 */
using System;
using System.Security;
using Taldelor.Key.Utilities;

namespace Taldelor.Key.Utilities {
    /// <summary>
    /// Excepción lanzada cuando no hay licencias.
    /// </summary>
    public sealed class NoLicensesException : SecurityException {

        #region Constructors
        
        public NoLicensesException(string message) : base(message) { ;}
        public NoLicensesException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

}

namespace Licensing {
    /// <summary>
    /// Excepción lanzada cuando hay cualquier problema con el ensamblado.
    /// </summary>
    internal sealed class InvalidAssemblyException : SecurityException {

        #region Constructors


        /// <summary>
        /// ExceptionThrower.ThrowInvalidAssembly raises this type, with its message taken from
        /// CommonStrings rather than from the caller.
        /// </summary>
        public InvalidAssemblyException(string message) : base(message) { ; }
        public InvalidAssemblyException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

    /// <summary>
    /// Raised by ExceptionThrower.ThrowSecurityCheck with the caller's message.
    /// </summary>
    internal sealed class SecurityCheckException : SecurityException {

        #region Constructors

        public SecurityCheckException(string message) : base(message) { ;}
        public SecurityCheckException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

    internal sealed class KeyFileException : SecurityException {

        #region Constructors

        public KeyFileException(string message) : base(message) { ;}
        public KeyFileException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

    /// <summary>
    /// Raised by both ExceptionThrower.ThrowRegistry and ThrowWithInner. ThrowWithInner is the only
    /// helper that uses an inner-exception constructor.
    /// </summary>
    internal sealed class RegistryException : SecurityException {

        #region Constructors

        public RegistryException(string message) : base(message) { ;}
        public RegistryException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

    internal sealed class HardwareException : SecurityException {

        #region Constructors

        public HardwareException(string message) : base(message) { ;}
        public HardwareException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

    internal sealed class ValidationException : SecurityException {

        #region Constructors

        public ValidationException(string message) : base(message) { ;}
        public ValidationException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

    /// <summary>
    /// BuildFingerprint raises this through ExceptionThrower.ThrowNetwork when neither WMI scope
    /// connects.
    /// </summary>
    internal sealed class NetworkException : SecurityException {

        #region Constructors

        public NetworkException(string message) : base(message) { ;}
        public NetworkException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

    internal sealed class LicenseExpiredException : SecurityException {

        #region Constructors

        public LicenseExpiredException(string message) : base(message) { ;}
        public LicenseExpiredException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

    internal sealed class ProductException : SecurityException {

        #region Constructors

        public ProductException(string message) : base(message) { ;}
        public ProductException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

    internal sealed class ModuleException : SecurityException {

        #region Constructors

        public ModuleException(string message) : base(message) { ;}
        public ModuleException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

    internal sealed class LicenseStateException : SecurityException {

        #region Constructors

        public LicenseStateException(string message) : base(message) { ;}
        public LicenseStateException(string message, Exception inner) : base(message, inner) { ;}

        #endregion
    }

}
