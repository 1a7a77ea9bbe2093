/*
 * Gathers facts about the machine and process for licensing checks: the Windows version from
 * GetVersionEx, 32/64-bit state, registry keys, the executable's name and virtual-machine hints
 * from WMI. It also compares yyyyMMdd date strings with today and records trial timestamps in the
 * registry. The private helpers sit behind the internal methods: QueryProperty and
 * GetPropertyValue serve VirtualMachineDetector, and IsDateReached serves both date checks. The
 * only shared state is the product-type constant used by the Windows 7 and 10 tests.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Management;
using App.Strings;
using Taldelor.Key.Utilities;

namespace Licensing
{
    static class PlatformHelper
    {
        /// <summary>
        /// Product type value that the Windows 7 and Windows 10 checks require in
        /// OsVersionInfo.ProductType.
        /// </summary>
        private static byte workstationProductType = 1;

        [DllImport("kernel32.dll", EntryPoint = "GetVersionEx")]
        private static extern bool GetVersionEx(ref OsVersionInfo versionInfo);
        [DllImport("kernel32.dll", EntryPoint = "IsWow64Process")]
        private static extern bool IsWow64Process([In] IntPtr processHandle, out bool isWow64);

        #region Private Methods

        /// <summary>
        /// Type.GetType is called with throwOnError and ignoreCase set, so an unknown name throws
        /// rather than returning null. A non-empty arg wins: the type is built with that one string
        /// and args is ignored. Otherwise args is passed as given, and a null args selects the
        /// parameterless constructor.
        /// </summary>
        private static object CreateObjectCore(string typeName, object[] args, string arg)
        {
            Type type = Type.GetType(typeName, true, true);
            if (string.IsNullOrEmpty(arg))
            {
                return Activator.CreateInstance(type, args);
            }
            return Activator.CreateInstance(type, new object[] { arg });
        }
        /// <summary>
        /// The name match is case-sensitive. Returns the first property with that name whose value
        /// is not null, as text; returns an empty string when there is none.
        /// </summary>
        private static string GetPropertyValue(PropertyDataCollection properties, string propertyName)
        {
            foreach (PropertyData property in properties)
            {
                if (property.Name.Equals(propertyName))
                {
                    if (property.Value != null)
                    {
                        return property.Value.ToString();
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns null when the scope is not connected or the query yields no objects. Returns an
        /// empty string when objects exist but none has a non-empty value. Otherwise it returns the
        /// first non-empty value and stops searching.
        /// </summary>
        private static string QueryProperty(ManagementScope scope, string className, string propertyName)
        {
            string value = null;
            if (scope.IsConnected)
            {
                // The query text is a string-table prefix with the class name appended.
                ObjectQuery query = new ObjectQuery(StringTable.GetString131() + className);
                foreach (ManagementObject managementObject in new ManagementObjectSearcher(scope, query).Get())
                {
                    value = GetPropertyValue(managementObject.Properties, propertyName);
                    if (!string.IsNullOrEmpty(value))
                    {
                        break;
                    }
                }
            }
            return value;
        }
        /// <summary>
        /// date is read as yyyyMMdd: year from characters 0-3, month from 4-5, day from 6-7. A
        /// short or non-numeric string throws. Returns true when the given day is on or after the
        /// stored one. For example, with equal year and month, day 20 against a stored 15 gives
        /// true and day 14 gives false.
        /// </summary>
        private static bool IsDateReached(ref string date, int day, int month, int year)
        {
            bool reached;
            // A matching sentinel value is replaced by another string-table value and is never
            // treated as reached.
            if (date.Equals(StringTable.GetString132()))
            {
                date = StringTable.GetString133();
                return false;
            }
            int dateDay = Convert.ToInt32(date.Substring(6, 2));
            int dateMonth = Convert.ToInt32(date.Substring(4, 2));
            int dateYear = Convert.ToInt32(date.Substring(0, 4));
            // The ref string is rebuilt from the parsed numbers with the string-table formats, so
            // the caller gets the reformatted value back.
            date = dateYear.ToString(StringTable.GetString134()) + dateMonth.ToString(StringTable.GetString135()) + dateDay.ToString(StringTable.GetString135());
            reached = year > dateYear;
            if (!reached)
            {
                if (year == dateYear)
                {
                    reached = month > dateMonth;
                    if (!reached)
                    {
                        if (month == dateMonth)
                        {
                            reached = day >= dateDay;
                        }
                    }
                }
            }
            return reached;
        }
        #endregion Private Methods

        #region Internal Methods

        /// <summary>
        /// Connects to WMI once, in the constructor, and keeps two flags that the accessors below
        /// return. If no connection is made, both stay false.
        /// </summary>
        internal class VirtualMachineDetector
        {
            private readonly bool connected;
            private readonly bool virtualDetected;

            #region Public Constructors

            public VirtualMachineDetector()
            {
                this.connected = false;
                this.virtualDetected = false;
                // If the first namespace path fails to connect, the second path is tried.
                // Connection errors are swallowed so that IsConnected reports the outcome.
                ManagementScope scope = new ManagementScope(StringTable.GetString20());
                try
                {
                    scope.Connect();
                }
                catch
                {
                }
                if (!scope.IsConnected)
                {
                    scope = new ManagementScope(StringTable.GetString21());
                    try
                    {
                        scope.Connect();
                    }
                    catch
                    {
                    }
                }
                this.connected = scope.IsConnected;
                this.virtualDetected = false;
                if (this.connected)
                {
                    // A single property from one class is compared against five known values. An
                    // exact match sets the flag.
                    string value = PlatformHelper.QueryProperty(scope, StringTable.GetString1771(), StringTable.GetString57());
                    if (value == StringTable.GetString1772() || value == StringTable.GetString1773() || value == StringTable.GetString1774() || value == StringTable.GetString1775() || value == StringTable.GetString1776())
                    {
                        this.virtualDetected = true;
                    }
                    // Each following query runs only while nothing has been detected yet. It scans
                    // every property of every returned object for the same upper-cased marker
                    // text.
                    ObjectQuery query = new ObjectQuery(StringTable.GetString22());
                    foreach (ManagementObject managementObject in new ManagementObjectSearcher(scope, query).Get())
                    {
                        foreach (PropertyData property in managementObject.Properties)
                        {
                            this.virtualDetected = property.Value != null && property.Value.ToString().ToUpper().Contains(StringTable.GetString1777());
                        }
                    }
                    if (!this.virtualDetected)
                    {
                        query = new ObjectQuery(StringTable.GetString50());
                        foreach (ManagementObject managementObject in new ManagementObjectSearcher(scope, query).Get())
                        {
                            foreach (PropertyData property in managementObject.Properties)
                            {
                                this.virtualDetected = property.Value != null && property.Value.ToString().ToUpper().Contains(StringTable.GetString1777());
                            }
                        }
                    }
                    if (!this.virtualDetected)
                    {
                        query = new ObjectQuery(StringTable.GetString30());
                        foreach (ManagementObject managementObject in new ManagementObjectSearcher(scope, query).Get())
                        {
                            foreach (PropertyData property in managementObject.Properties)
                            {
                                this.virtualDetected = property.Value != null && property.Value.ToString().ToUpper().Contains(StringTable.GetString1777());
                            }
                        }
                    }
                    if (!this.virtualDetected)
                    {
                        query = new ObjectQuery(StringTable.GetString63());
                        foreach (ManagementObject managementObject in new ManagementObjectSearcher(scope, query).Get())
                        {
                            foreach (PropertyData property in managementObject.Properties)
                            {
                                this.virtualDetected = property.Value != null && property.Value.ToString().ToUpper().Contains(StringTable.GetString1777());
                            }
                        }
                    }
                    if (!this.virtualDetected)
                    {
                        query = new ObjectQuery(StringTable.GetString39());
                        foreach (ManagementObject managementObject in new ManagementObjectSearcher(scope, query).Get())
                        {
                            foreach (PropertyData property in managementObject.Properties)
                            {
                                this.virtualDetected = property.Value != null && property.Value.ToString().ToUpper().Contains(StringTable.GetString1777());
                            }
                        }
                    }
                    if (!this.virtualDetected)
                    {
                        query = new ObjectQuery(StringTable.GetString44());
                        foreach (ManagementObject managementObject in new ManagementObjectSearcher(scope, query).Get())
                        {
                            foreach (PropertyData property in managementObject.Properties)
                            {
                                this.virtualDetected = property.Value != null && property.Value.ToString().ToUpper().Contains(StringTable.GetString1777());
                            }
                        }
                    }
                }
            }

            #endregion Public Constructors

            #region Public Properties

            public bool IsConnected()
            {
                return this.connected;
            }
            internal bool IsVirtual()
            {
                return this.virtualDetected;
            }

            #endregion Public Properties
        }
        /// <summary>
        /// Builds the type with its parameterless constructor.
        /// </summary>
        internal static object CreateObject(string typeName)
        {
            return CreateObjectCore(typeName, null, null);
        }
        internal static object CreateObjectWithArgs(string typeName, object[] args)
        {
            return CreateObjectCore(typeName, args, null);
        }
        internal static object CreateObjectWithArg(string typeName, string arg)
        {
            return CreateObjectCore(typeName, null, arg);
        }
        /// <summary>
        /// IntPtr is 8 bytes only in a 64-bit process.
        /// </summary>
        internal static bool Is64BitProcess()
        {
            return (IntPtr.Size == 8);
        }
        /// <summary>
        /// In a 64-bit process, one string-table fragment of the path is swapped for another before
        /// opening. In a 32-bit process the path is used unchanged. Returns null when the key does
        /// not exist.
        /// </summary>
        internal static RegistryKey OpenLocalMachineKey(string keyPath, bool writable)
        {
            if (Is64BitProcess())
            {
                return Registry.LocalMachine.OpenSubKey(keyPath.Replace(StringTable.GetString136(), StringTable.GetString137()), writable);
            }
            return Registry.LocalMachine.OpenSubKey(keyPath, writable);
        }
        /// <summary>
        /// GetVersionEx needs StructSize set first so that it knows which structure layout to fill.
        /// Any exception is swallowed and gives false.
        /// </summary>
        internal static bool HasSuiteMask64()
        {
            bool result = false;
            try
            {
                OsVersionInfo versionInfo = new OsVersionInfo();
                versionInfo.StructSize = Marshal.SizeOf(typeof(OsVersionInfo));
                GetVersionEx(ref versionInfo);
                // Tests bit 0x40 of the suite mask.
                if ((versionInfo.SuiteMask & 0x40) != 0)
                {
                    result = true;
                }
            }
            catch
            {
            }
            return result;
        }
        internal static bool IsWindowsXp()
        {
            bool result = false;
            try
            {
                OsVersionInfo versionInfo = new OsVersionInfo();
                versionInfo.StructSize = Marshal.SizeOf(typeof(OsVersionInfo));
                GetVersionEx(ref versionInfo);
                // True only for major version 5, minor version 1.
                result = (versionInfo.MajorVersion == 5 && versionInfo.MinorVersion == 1);
            }
            catch
            {
            }
            return result;
        }
        internal static bool IsWindows7()
        {
            bool result = false;
            try
            {
                OsVersionInfo versionInfo = new OsVersionInfo();
                versionInfo.StructSize = Marshal.SizeOf(typeof(OsVersionInfo));
                GetVersionEx(ref versionInfo);
                // Needs major version 6, minor version 1, and the workstation product type.
                result = (versionInfo.MajorVersion == 6 && versionInfo.MinorVersion == 1 && versionInfo.ProductType == workstationProductType);
            }
            catch
            {
            }
            return result;
        }
        internal static bool IsWindows10()
        {
            bool result = false;
            try
            {
                OsVersionInfo versionInfo = new OsVersionInfo();
                versionInfo.StructSize = Marshal.SizeOf(typeof(OsVersionInfo));
                GetVersionEx(ref versionInfo);
                // Needs major version 10, minor version 0, and the workstation product type.
                result = (versionInfo.MajorVersion == 10 && versionInfo.MinorVersion == 0 && versionInfo.ProductType == workstationProductType);
            }
            catch
            {
            }
            return result;
        }
        internal static bool IsRunningUnderWow64()
        {
            bool result = false;
            // The return value of IsWow64Process is ignored, so only the out flag is returned.
            IsWow64Process(Process.GetCurrentProcess().Handle, out result);
            return result;
        }
        /// <summary>
        /// Returns true when the stored timestamp is more than three hours later than the current
        /// clock. The first call on a machine only adds the marker and records the time. Every
        /// later call records the current time unless it returns true. Any exception removes the
        /// stored values and subkey and returns false.
        /// </summary>
        internal static bool CheckTrialRegistry()
        {
            bool result = false;
            RegistryKey settingsKey;
            RegistryKey trialKey;
            try
            {
                settingsKey = OpenLocalMachineKey(StringTable.GetString17(), true);
                // When the settings key is missing, nothing is read or written and the result is
                // false.
                if (settingsKey != null)
                {
                    trialKey = OpenLocalMachineKey(StringTable.GetString138(), true);
                    if (trialKey == null)
                    {
                        // When the trial key is missing, its parent is opened and the subkey
                        // created. A missing parent throws, which leads to the cleanup path.
                        trialKey = OpenLocalMachineKey(StringTable.GetString139(), true);
                        trialKey = trialKey.CreateSubKey(StringTable.GetString140());
                    }
                    if (settingsKey.GetValue(StringTable.GetString8(), RegistryValueKind.String).ToString().EndsWith(StringTable.GetString141()))
                    {
                        object storedTicks = trialKey.GetValue(StringTable.GetString142());
                        object storedCheck = trialKey.GetValue(StringTable.GetString143());
                        TimeSpan tolerance = new TimeSpan(3, 0, 0);
                        // The plain tick count must equal the decrypted copy; otherwise the pair
                        // is ignored. For example, with stored ticks T, a clock at T minus 4 hours
                        // gives true, because T minus 3 hours is still later. A clock at T minus 2
                        // hours gives false.
                        if (storedTicks != null && storedCheck != null && storedTicks.ToString().Equals(Crypto.DecryptString(storedCheck.ToString())))
                        {
                            if (((Convert.ToInt64(storedTicks) - tolerance.Ticks) > DateTime.Now.Ticks))
                            {
                                result = true;
                            }
                        }
                    }
                    else
                    {
                        // Adds the marker to the settings value, so the next call takes the
                        // comparison branch.
                        settingsKey.SetValue(StringTable.GetString8(), settingsKey.GetValue(StringTable.GetString8(), RegistryValueKind.String).ToString() + StringTable.GetString141(), RegistryValueKind.String);
                    }
                    // A true result leaves the old timestamp in place, so later calls keep
                    // comparing against the later time.
                    if (!result)
                    {
                        string ticks = DateTime.Now.Ticks.ToString();
                        trialKey.SetValue(StringTable.GetString142(), ticks, RegistryValueKind.String);
                        trialKey.SetValue(StringTable.GetString143(), Crypto.EncryptString(ticks.ToString()), RegistryValueKind.String);
                    }
                }
            }
            catch
            {
                try
                {
                    trialKey = OpenLocalMachineKey(StringTable.GetString138(), true);
                    trialKey.DeleteValue(StringTable.GetString142());
                    trialKey.DeleteValue(StringTable.GetString143());
                    trialKey = OpenLocalMachineKey(StringTable.GetString139(), true);
                    trialKey.DeleteSubKey(StringTable.GetString140());
                }
                catch
                {
                }
            }
            return result;
        }
        /// <summary>
        /// Parses date as yyyyMMdd. When the local day-of-month is smaller than the UTC one, the
        /// date moves back one day, with DateTime rolling over month and year. The current local
        /// hour, minute and second are then added. DateTime.Now is read separately for each part.
        /// </summary>
        internal static DateTime GetAdjustedDate(string date)
        {
            int day = Convert.ToInt32(date.Substring(6, 2));
            int month = Convert.ToInt32(date.Substring(4, 2));
            int year = Convert.ToInt32(date.Substring(0, 4));
            DateTime now = DateTime.Now;
            int localDay = now.Day;
            now = DateTime.Now;
            now = now.ToUniversalTime();
            if (localDay < now.Day)
            {
                DateTime previousDay = new DateTime(year, month, day);
                previousDay = previousDay.Subtract(new TimeSpan(1, 0, 0, 0));
                day = previousDay.Day;
                month = previousDay.Month;
                year = previousDay.Year;
            }
            int resultYear = year;
            int resultMonth = month;
            int resultDay = day;
            now = DateTime.Now;
            int hour = now.Hour;
            now = DateTime.Now;
            int minute = now.Minute;
            now = DateTime.Now;
            return new DateTime(resultYear, resultMonth, resultDay, hour, minute, now.Second);
        }
        /// <summary>
        /// Checks whether today, in local time, is on or after the stored yyyyMMdd date. It may
        /// reformat date through IsDateReached.
        /// </summary>
        internal static bool IsCurrentDateValid(ref string date)
        {
            DateTime now = DateTime.Now;
            int day = now.Day;
            int month = now.Month;
            int year = now.Year;
            return IsDateReached(ref date, day, month, year);
        }
        /// <summary>
        /// An empty reference means today. Otherwise the reference yyyyMMdd is parsed and moved
        /// back one day under the same local/UTC day condition as GetAdjustedDate. The result is
        /// then compared with date.
        /// </summary>
        internal static bool IsDateValidAgainst(string referenceDate, ref string date)
        {
            int day;
            int month;
            int year;
            if (string.IsNullOrEmpty(referenceDate))
            {
                DateTime now = DateTime.Now;
                day = now.Day;
                month = now.Month;
                year = now.Year;
            }
            else
            {
                day = Convert.ToInt32(referenceDate.Substring(6, 2));
                month = Convert.ToInt32(referenceDate.Substring(4, 2));
                year = Convert.ToInt32(referenceDate.Substring(0, 4));
                DateTime current = DateTime.Now;
                int localDay = current.Day;
                current = DateTime.Now;
                current = current.ToUniversalTime();
                if (localDay < current.Day)
                {
                    DateTime previousDay = new DateTime(year, month, day);
                    previousDay = previousDay.Subtract(new TimeSpan(1, 0, 0, 0));
                    day = previousDay.Day;
                    month = previousDay.Month;
                    year = previousDay.Year;
                }
            }
            return IsDateReached(ref date, day, month, year);
        }
        /// <summary>
        /// Its member names are the strings that GetEditionForProcess returns.
        /// </summary>
        private enum Edition : int
        {
            Basic = 0,
            Standard = 1,
            Professional = 2,
            Enterprise = 3,
            Ultimate = 4
        }
        /// <summary>
        /// Compares the upper-cased file name of the running executable with four string-table
        /// names. The result is the matching edition's name, or an empty string when nothing
        /// matches or the lookup throws.
        /// </summary>
        internal static string GetEditionForProcess()
        {
            string edition = string.Empty;
            try
            {
                string fileName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName).ToUpper();
                if (fileName == StringTable.GetString144())
                {
                    edition = Edition.Basic.ToString();
                }
                else if (fileName == StringTable.GetString145())
                {
                    edition = Edition.Standard.ToString();
                }
                else if (fileName == StringTable.GetString146())
                {
                    edition = Edition.Enterprise.ToString();
                }
                else if (fileName == StringTable.GetString147())
                {
                    edition = Edition.Ultimate.ToString();
                }
            }
            catch
            {
            }
            return edition;
        }
        #endregion Internal Methods

        #region Private Structs

        /// <summary>
        /// Sequential layout that GetVersionEx fills field by field. The order, the types and the
        /// 128-character inline CsdVersion buffer decide the size reported in StructSize.
        /// </summary>
        private struct OsVersionInfo
        {
            public int StructSize;
            public int MajorVersion;
            public int MinorVersion;
            public int BuildNumber;
            public int PlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string CsdVersion;
            public short ServicePackMajor;
            public short ServicePackMinor;
            public short SuiteMask;
            public byte ProductType;
            public byte Reserved;
        }

        #endregion Private Structs
    }
}
