using System;
using System.IO;

using App.Strings;
using Taldelor.Key.Utilities;
using Microsoft.Win32;


namespace Licensing
{
    internal static class Settings
    {
        /// <summary>
        /// Returns the whole file text, or null when the file cannot be opened or read for any
        /// reason, access denied included.
        /// </summary>
        private static string ReadFile(
            string path)
        {
            string result = null; // Result value.

            try
            {
                // Read license info from file.
                using (StreamReader reader = new StreamReader(path))
                {
                    result = reader.ReadToEnd();
                }
            }
            catch { result = null; }

            // Return.
            return result;
        }

        /// <exception cref="System.Security.SecurityException">The user does not have the permissions required to access the key.</exception>
        /// <exception cref="ObjectDisposedException">The RegistryKey is closed (closed keys cannot be accessed).</exception>
        /// <exception cref="UnauthorizedAccessException">The user does not have the necessary registry rights.</exception>
        private static string GetLocation(
            ConfigSource source)
        {
            // Every registry source opens its key read-only and reads the same value name; a
            // missing key or value leaves the result null.
            string result = null; // Result value.
            RegistryKey key;

            // Read based on source.
            switch (source)
            {
                case ConfigSource.RegistryPrimaryAlt:
                    key = PlatformHelper.OpenLocalMachineKey(StringTable.PM(), false);
                    if (key != null && key.GetValue(StringTable.Pm()) != null)
                        result = key.GetValue(StringTable.Pm()).ToString();
                    break;
                case ConfigSource.RegistrySecondary:
                    key = PlatformHelper.OpenLocalMachineKey(StringTable.PN(), false);
                    if (key != null && key.GetValue(StringTable.Pm()) != null)
                        result = key.GetValue(StringTable.Pm()).ToString();
                    break;
                case ConfigSource.RegistrySecondaryAlt:
                    key = PlatformHelper.OpenLocalMachineKey(StringTable.Pn(), false);
                    if (key != null && key.GetValue(StringTable.Pm()) != null)
                        result = key.GetValue(StringTable.Pm()).ToString();
                    break;
                case ConfigSource.RegistryPrimary:
                    key = PlatformHelper.OpenLocalMachineKey(StringTable.PO(), false);
                    if (key != null && key.GetValue(StringTable.Pm()) != null)
                        result = key.GetValue(StringTable.Pm()).ToString();
                    break;
                case ConfigSource.RegistryUserAlt:
                    key = PlatformHelper.OpenLocalMachineKey(StringTable.Po(), false);
                    if (key != null && key.GetValue(StringTable.Pm()) != null)
                        result = key.GetValue(StringTable.Pm()).ToString();
                    break;
                // InstallDirectory lands here and is built from the main location plus a fixed
                // folder; an empty main location stays empty and nothing is combined.
                default:
                    result = CommonConfig.GetMainLocation();
                    if (!string.IsNullOrEmpty(result))
                        result = Path.Combine(result, StringTable.PP());
                    break;
            }

            // Return.
            return result;
        }

        private static string FormatVersion(
            ConfigSource source,
            string content)
        {
            string result; // Result value.

            // Only the first three enum members (RegistryPrimary, RegistryPrimaryAlt,
            // InstallDirectory) take this branch, so content must hold at least 7 characters. For
            // example, "ABCDEFG" becomes "AB" + "FG" + the fixed suffix.
            if (source <= ConfigSource.InstallDirectory) result = content.Substring(0, 2) + content.Substring(5, 2) + StringTable.GetString157();
            else result = content;

            // Return.
            return result;
        }

        /// <exception cref="System.Security.SecurityException">The user does not have the permissions required to access the key.</exception>
        /// <exception cref="ObjectDisposedException">The RegistryKey is closed (closed keys cannot be accessed).</exception>
        /// <exception cref="UnauthorizedAccessException">The user does not have the necessary registry rights.</exception>
        public static string ResolveSettings()
        {
            // Stays empty when no candidate file exists at any source.
            string result = string.Empty; // Result value.
            string filePath;
            // Sources are tried in a fixed order: install directory, primary, user alternative,
            // primary alternative, secondary, secondary alternative. The first existing file wins
            // and later sources are never read. Install, primary and primary alternative use one
            // file name; the other three use another. File.Exists returns false for a null path,
            // so a source with no location simply falls through to the next.
            string location;

            // Search Taldelor key location in install directory.
            location = GetLocation(ConfigSource.InstallDirectory);

            // If location is found.
            if (!string.IsNullOrEmpty(location))
                filePath = Path.Combine(location, StringTable.Pp());
            // If not, clean path.
            else
                filePath = null;

            // Read version from file. Access denied can be returned!
            if (File.Exists(filePath))
                // Return.
                result = FormatVersion(ConfigSource.InstallDirectory, ReadFile(filePath));
            else
            {
                // Read from primary registry.
                location = GetLocation(ConfigSource.RegistryPrimary);

                // If is read from primary registry.
                if (!string.IsNullOrEmpty(location))
                    filePath = Path.Combine(location, StringTable.Pp());
                // If not, clean path.
                else
                    filePath = null;

                // Read version from file. Access denied can be returned!
                if (File.Exists(filePath))
                    // Return.
                    result = FormatVersion(ConfigSource.RegistryPrimary, ReadFile(filePath));
                else
                {
                    // Read from user alternative registry.
                    location = GetLocation(ConfigSource.RegistryUserAlt);

                    // If is read from user alternative registry.
                    if (!string.IsNullOrEmpty(location))
                        filePath = Path.Combine(location, StringTable.PQ());
                    // If not, clean path.
                    else
                        filePath = null;

                    // Read version from file. Access denied can be returned!
                    if (File.Exists(filePath))
                        // Return.
                        result = FormatVersion(ConfigSource.RegistryUserAlt, ReadFile(filePath));
                    else
                    {
                        // Read from primary alternative registry.
                        location = GetLocation(ConfigSource.RegistryPrimaryAlt);

                        // If is read from primary alternative registry.
                        if (!string.IsNullOrEmpty(location))
                            filePath = Path.Combine(location, StringTable.Pp());
                        // If not, clean path.
                        else
                            filePath = null;

                        // Read version from file. Access denied can be returned!
                        if (File.Exists(filePath))
                            // Return.
                            result = FormatVersion(ConfigSource.RegistryPrimaryAlt, ReadFile(filePath));
                        else
                        {
                            // Read from secondary registry.
                            location = GetLocation(ConfigSource.RegistrySecondary);

                            // If is read from secondary registry.
                            if (!string.IsNullOrEmpty(location))
                                filePath = Path.Combine(location, StringTable.PQ());
                            // If not, clean path.
                            else
                                filePath = null;

                            // Read version from file. Access denied can be returned!
                            if (File.Exists(filePath))
                                // Return.
                                result = FormatVersion(ConfigSource.RegistrySecondary, ReadFile(filePath));
                            else
                            {
                                // Read from secondary alternative registry.
                                location = GetLocation(ConfigSource.RegistrySecondaryAlt);

                                // If is read from secondary alternative registry.
                                if (!string.IsNullOrEmpty(location))
                                    filePath = Path.Combine(location, StringTable.PQ());
                                // If not, clean path.
                                else
                                    filePath = null;

                                // Read version from file. Access denied can be returned!
                                if (File.Exists(filePath))
                                    // Return.
                                    result = FormatVersion(ConfigSource.RegistrySecondaryAlt, ReadFile(filePath));
                            }
                        }
                    }
                }
            }

            // Return.
            return result;
        }

        /// <summary>
        /// Null, empty or UnsetMarker always loses. If only one side contains the marker text, that
        /// side wins. Otherwise the numbers before the first space and first hyphen are compared,
        /// with an unparsable number counting as 0. On equal numbers, a side with no hyphen part
        /// wins, and the first side wins when both lack one. Otherwise the side whose hyphen part
        /// compares greater wins, with ties going to second. For example, "12-b" against "12-a"
        /// returns first.
        /// </summary>
        public static string NewerVersion(
            string first,
            string second)
        {
            string result = null; // Result value.
            string[] firstParts;
            string[] secondParts;
            int firstNumber;
            int secondNumber;

            // Check if are same.
            if (string.IsNullOrEmpty(first) || first == UnsetMarker)
                result = second;
            else if (string.IsNullOrEmpty(second) || second == UnsetMarker)
                result = first;
            else if (first.Contains(StringTable.GetString141()) && !second.Contains(StringTable.GetString141()))
                result = first;
            else if (!first.Contains(StringTable.GetString141()) && second.Contains(StringTable.GetString141()))
                result = second;
            else
            {
                // Split first.
                firstParts = first.Split(' ')[0].Split('-');

                // Split second.
                secondParts = second.Split(' ')[0].Split('-');

                // Parse first,
                _ = int.TryParse(firstParts[0].Replace(StringTable.Pq(), StringTable.GetString8()), out firstNumber);

                // Parse second.
                _ = int.TryParse(secondParts[0].Replace(StringTable.Pq(), StringTable.GetString8()), out secondNumber);

                // Check first.
                if (firstNumber > secondNumber) result = first;
                else if (firstNumber < secondNumber) result = second;

                else if (firstParts.Length == 1) result = first;
                else if (secondParts.Length == 1) result = second;

                else if (firstParts[1].CompareTo(secondParts[1]) <= 0) result = second;
                else result = first;
            }

            // Return.
            return result;
        }

        /// <summary>
        /// Declaration order is relied on by the &lt;= comparison in FormatVersion, so reordering
        /// members changes which sources are reformatted.
        /// </summary>
        public enum ConfigSource: short
        {
            RegistryPrimary,
            RegistryPrimaryAlt,
            InstallDirectory,
            RegistryUserAlt,
            RegistrySecondary,
            RegistrySecondaryAlt,
        }

        /// <summary>
        /// Loaded once at type initialisation; NewerVersion treats it like an empty value.
        /// </summary>
        public static string UnsetMarker = StringTable.PR();
    }
}
