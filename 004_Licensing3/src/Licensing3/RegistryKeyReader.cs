/*
 * Reads a number value and a name value from one HKLM subkey, reopening the subkey on every call.
 * When the subkey is absent, the results are -1, null and false respectively.
 */
using System;
using App.Strings;
using Taldelor.Key.Utilities;
using Licensing;
using Microsoft.Win32;

namespace Licensing3 {
    internal class RegistryKeyReader : IVerifiable {
        public RegistryKeyReader() {
        }

        public Int32 ReadKeyNumber() {
            Int32 number = -1;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(StringTable.GetString1778());
            if (key != null) {
                // Once the subkey exists, the value must exist too, or ToString runs on null.
                // TryParse sets number to 0 on failure, so "abc" gives 0, not -1.
                Int32.TryParse(key.GetValue(StringTable.GetString1779()).ToString(), out number);
            }
            return number;
        }

        public String ReadKeyName() {
            String name = null;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(StringTable.GetString1778());
            if (key != null) {
                // Any stored kind is turned into text through ToString. The value must exist once
                // the subkey is open.
                name = key.GetValue(StringTable.GetString1780()).ToString();
            }
            return name;
        }

        public Boolean ReadKeyFlag() {
            Boolean result = false;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(StringTable.GetString1778());
            if (key != null) {
                // True only when the number value is a DWORD and the name value is a String.
                // GetValueKind throws IOException if either value is missing.
                result = key.GetValueKind(StringTable.GetString1779()) == RegistryValueKind.DWord
                    && key.GetValueKind(StringTable.GetString1780()) == RegistryValueKind.String;
            }
            return result;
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
