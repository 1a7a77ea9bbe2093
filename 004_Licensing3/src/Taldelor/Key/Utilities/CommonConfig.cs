/*
 * Gathers configuration and machine data for the licensing code. Get and Set read and write named
 * entries in XML settings files. Get caches each file's entries in a dictionary keyed by full path
 * and guards that cache with one ReaderWriterLock. GetKeyLocation picks the folder that holds the
 * settings and fingerprint files, preferring a path recorded in the registry. BuildFingerprint
 * queries WMI and, through CheckMSDM, the ACPI firmware tables. It hashes each value found with
 * CreateHash into an 8-character token and joins six token slots into an encrypted device string,
 * optionally saving a report file as well.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Management;
using System.Xml;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using Taldelor.Key.Utilities;
using Licensing;
using App.Strings;

namespace Taldelor.Key.Utilities {
    public static class CommonConfig {

        #region Constants

        private const string REQUESTS_FILE = "license_request.rtc";

        #endregion

        #region Win32 Methods

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern uint EnumSystemFirmwareTables(uint FirmwareTableProviderSignature, IntPtr pFirmwareTableBuffer, uint BufferSize);  
   
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern uint GetSystemFirmwareTable(uint FirmwareTableProviderSignature, uint FirmwareTableID, IntPtr pFirmwareTableBuffer, uint BufferSize);

        #endregion

        #region Private Methods

        /// <summary>
        /// One lock shared by every settings file. Readers hold it together, while loading a file
        /// into the cache or writing a file takes it exclusively.
        /// </summary>
        private static System.Threading.ReaderWriterLock SettingFileLocker = new System.Threading.ReaderWriterLock();
        /// <summary>
        /// Cache of parsed settings, keyed first by the full file path including the appended
        /// extension, then by setting name. Only Get adds entries, and nothing here removes them.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> SettingFileConfig = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Takes the assembly's CodeBase URI string and strips the StringTable prefix if the string
        /// starts with it, compared case-insensitively. It then returns the directory part of what
        /// remains.
        /// </summary>
        private static string GetApplicationLocation(Assembly assembly)
        {
            string strPath = assembly.CodeBase;

            if (strPath.StartsWith(StringTable.GetString10(), StringComparison.OrdinalIgnoreCase))
                strPath = strPath.Remove(0, StringTable.GetString10().Length);

            return Path.GetDirectoryName(strPath);
        }

        /// <summary>
        /// Returns, as a string, the value of the first property whose name matches exactly
        /// (case-sensitive) and whose value is non-null, skipping a matching property whose value
        /// is null. When nothing matches it returns an empty string rather than null, which the
        /// fingerprint code tests with IsNullOrEmpty.
        /// </summary>
        private static string getEnrtyFromPropertyDataCollection(PropertyDataCollection pdc, string strName)
        {
            foreach (PropertyData pd in pdc)
            {
                if (pd.Name.Equals(strName))
                {
                    if (pd.Value != null)
                    {
                        return pd.Value.ToString();
                    }
                }
            }
            return string.Empty;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the hex digits of the MD5 hash of the input, or of the SHA-1 hash if MD5.Create
        /// throws, with each byte formatted by the StringTable format string. The input is encoded
        /// as ASCII, so every non-ASCII character becomes '?' before hashing, and two inputs that
        /// differ only in such characters hash alike. BuildFingerprint keeps only the first 8
        /// characters of the result.
        /// </summary>
        public static string CreateHash(string input)
        {
            MD5 md5 = null;
            string hashDigits = string.Empty;
            try
            {
                md5 = MD5.Create();
            }
            catch
            { ;}
            if (md5 != null)
            {
                byte[] inputBytes = Encoding.ASCII.GetBytes(input);
                byte[] hash = md5.ComputeHash(inputBytes);

                // Convert the byte array to hexadecimal string
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString(StringTable.GetString11()));
                }
                hashDigits = sb.ToString();
            }
            else
            {
                SHA1 sha1 = new SHA1CryptoServiceProvider();
                byte[] inputBytes = Encoding.ASCII.GetBytes(input);
                byte[] hash = sha1.ComputeHash(inputBytes);

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString(StringTable.GetString11()));
                }
                hashDigits = sb.ToString();
            }

            return hashDigits;
        }

        /// <summary>
        /// Looks up one ACPI table by the signature that StringTable.GetString12() returns. Each
        /// Win32 call is made twice: first with a null buffer and size 0 to learn the size needed,
        /// then with unmanaged memory of that size, which is copied into buffer and freed. On
        /// success buffer holds the table's raw bytes and the method returns true. Otherwise it
        /// returns false and buffer holds the list of table IDs.
        /// </summary>
        public static bool CheckMSDM(ref byte[] buffer)
        {
            uint AcpiId = 0x41435049; // "ACPI"

            // with a buffer size of 0, calling the gets the actual correct size
            uint realSize = EnumSystemFirmwareTables(AcpiId, IntPtr.Zero, 0);
            IntPtr outBuf = Marshal.AllocHGlobal((int)realSize);

            buffer = new byte[realSize];

            EnumSystemFirmwareTables(AcpiId, outBuf, realSize);
            Marshal.Copy(outBuf, buffer, 0, buffer.Length);
            Marshal.FreeHGlobal(outBuf);

            // Code page 1252 turns each byte into exactly one char, so char index i matches byte
            // index i and the string can be cut into 4-character signatures.
            Encoding latin1 = Encoding.GetEncoding(1252);


            string sFXT = latin1.GetString(buffer);

            ArrayList SM = new ArrayList();

            // Splits the enumeration into 4-byte table IDs; a 12-byte buffer, for example, yields
            // chunks starting at 0, 4 and 8.
            for (int i = 0; i <= sFXT.Length - 1; i = i + 4)
            {
                SM.Add(sFXT.Substring(i, 4));

            }

            if (SM.Contains(StringTable.GetString12()))
            {
                // The chunk's index times 4 is its byte offset. The ID read here is therefore the
                // same 4 bytes as the matched signature, taken as a uint in machine byte order.
                uint id = BitConverter.ToUInt32(buffer, SM.IndexOf(StringTable.GetString12())*4);
                realSize = GetSystemFirmwareTable(AcpiId, id, IntPtr.Zero, 0);
                
                buffer = new byte[realSize];
                outBuf = Marshal.AllocHGlobal((int)realSize);

                GetSystemFirmwareTable(AcpiId, id, outBuf, realSize);
                Marshal.Copy(outBuf, buffer, 0, buffer.Length);
                Marshal.FreeHGlobal(outBuf);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Shuffles the list in place with the Fisher-Yates method. It walks n down from the last
        /// index and swaps each slot with a random slot at or before it. Lists of 0 or 1 items are
        /// left unchanged. A new Random is created on each call, so the caller cannot reproduce the
        /// resulting order.
        /// </summary>
        public static void Shuffle(List<string> list)
        {
            Random rng = new Random();

            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = rng.Next(n + 1);
                string value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        /// <summary>
        /// Same as the three-argument Get with a null default, so a missing setting comes back as
        /// null.
        /// </summary>
        public static string Get(string file, string setting )
        {
            return Get(file, setting, null);
        }

        /// <summary>
        /// Appends the settings file extension from StringTable to file, then answers from the
        /// cache if that file was loaded before. On a cache miss it upgrades to the writer lock,
        /// parses the whole file once, stores every entry under its name attribute and returns the
        /// requested one. Any exception, such as a missing or malformed file, makes the method
        /// return null rather than defaultValue.
        /// </summary>
        public static string Get(string file, string setting, string defaultValue)
        {
            try
            {
                file =  file + StringTable.GetString13();
                SettingFileLocker.AcquireReaderLock(-1);
                try
                {
                    if (SettingFileConfig.ContainsKey(file) == true)
                    {
                        if (SettingFileConfig[file].ContainsKey(setting) == true)
                            return SettingFileConfig[file][setting];
                        else
                            return defaultValue;
                    }
                    else
                    {
                        SettingFileLocker.UpgradeToWriterLock(-1);
                        // Another thread may have filled the cache while the reader lock was released.
                        if (SettingFileConfig.ContainsKey(file) == true)
                            return SettingFileConfig[file].ContainsKey(setting) ? SettingFileConfig[file][setting] : defaultValue;
                        XmlDocument xmlDoc = new XmlDocument();
                        XmlTextReader xmlReader = new XmlTextReader(file);
                        // With a null XmlResolver the reader does not fetch external resources
                        // such as DTDs while loading.
                        xmlReader.XmlResolver = null;
                        xmlDoc.Load(xmlReader);
                        System.Xml.XmlNodeList lst = xmlDoc.GetElementsByTagName(StringTable.GetString14());
                        // The cache entry is created before the entries are read, so a file with
                        // no matching elements still gets an empty entry, and later calls return
                        // defaultValue without reading the file again. Two entries with the same
                        // name make Add throw, which ends the call with null.
                        SettingFileConfig.Add(file, new Dictionary<string, string>());

                        string returnValue = defaultValue;
                        foreach (XmlNode item in lst)
                        {
                            if (item.LocalName == StringTable.GetString14())
                            {
                                foreach (XmlNode settingItem in item.ChildNodes)
                                {
                                    SettingFileConfig[file].Add(settingItem.Attributes[StringTable.GetString15()].Value, settingItem.Attributes[StringTable.GetString16()].Value);
                                    if (settingItem.Attributes[StringTable.GetString15()].Value == setting)
                                        returnValue = settingItem.Attributes[StringTable.GetString16()].Value;
                                }
                            }
                        }
                        xmlReader.Close();
                        return returnValue;
                    }
                }
                finally
                {
                    // ReleaseLock frees whatever lock the thread holds, covering both the plain
                    // reader lock and the upgraded writer lock.
                    SettingFileLocker.ReleaseLock();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Under the writer lock, rewrites the value attribute of every entry whose name equals
        /// setting in an existing file, then saves the file. Nothing changes when the file does not
        /// exist or when no entry matches, because a missing entry is not added. Every exception is
        /// swallowed.
        /// </summary>
        public static void Set(string file, string setting, string value)
        {
            try
            {
                file =  file + StringTable.GetString13();
                SettingFileLocker.AcquireWriterLock(-1);
                try
                {
                    if (File.Exists(file))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        XmlTextReader xmlReader = new XmlTextReader(file);
                        xmlReader.XmlResolver = null;
                        xmlDoc.Load(xmlReader);
                        System.Xml.XmlNodeList lst = xmlDoc.GetElementsByTagName(StringTable.GetString14());
                        foreach (XmlNode item in lst)
                        {
                            if (item.LocalName == StringTable.GetString14())
                            {
                                foreach (XmlNode settingItem in item.ChildNodes)
                                {
                                    if (settingItem.Attributes[StringTable.GetString15()].Value.Equals(setting))
                                    {
                                        settingItem.Attributes[StringTable.GetString16()].Value = value;
                                    }
                                }
                            }
                        }
                        // The reader is closed before Save so that its file handle is released
                        // before the same path is written.
                        xmlReader.Close();
                        xmlDoc.Save(file);
                    }
                }
                finally
                {
                    SettingFileLocker.ReleaseLock();
                }
            }
            catch
            {
            }
        }
        
        public static string GetAssemblyLocation()
        {
            return GetApplicationLocation(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Reads the install path from a local-machine registry value and returns null if the key
        /// or the value is missing.
        /// </summary>
        public static string GetMainLocation()
        {
            string location = null;
            RegistryKey reg = PlatformHelper.OpenLocalMachineKey(StringTable.GetString17(), false);
            if (reg != null && reg.GetValue(StringTable.GetString18()) != null)
                location = reg.GetValue(StringTable.GetString18()).ToString();
            return location;
        }

        /// <summary>
        /// Uses the registry install path plus a StringTable subfolder when that folder exists.
        /// Otherwise it falls back to the folder of this assembly.
        /// </summary>
        public static string GetKeyLocation()
        {
            string strPath = GetMainLocation();

            if (!string.IsNullOrEmpty(strPath) && Directory.Exists(strPath + StringTable.GetString19()))
                strPath = strPath + StringTable.GetString19();
            else
                strPath = GetAssemblyLocation();

            return strPath;
        }

        /// <summary>
        /// Full fingerprint: the token order is shuffled and the peripheral entry is included.
        /// </summary>
        internal static string GetSystemFingerprint(bool saveFile)
        {
            return BuildFingerprint(saveFile, true, true);
        }

        /// <summary>
        /// Connects to WMI, trying a second scope if the first fails and throwing NetworkException
        /// if neither connects. Each source below is queried in turn. Its raw value goes as a line
        /// into the report str, and, if non-empty, its first 8 hash characters plus a per-source
        /// tag go into list. Only the first six tokens collected are kept, so the order of the
        /// blocks decides which sources count when more than six are found.
        /// </summary>
        internal static string BuildFingerprint(bool saveFile, bool shuffle, bool peripherals)
        {
            List<string> list = new List<string>();
            StringBuilder str = new StringBuilder();
            ManagementScope mgmtScope = new ManagementScope(StringTable.GetString20());
            try
            {
                mgmtScope.Connect();
            }
            catch
            {
                ;
            }
            if (!mgmtScope.IsConnected)
            {
                mgmtScope = new ManagementScope(StringTable.GetString21());
                try
                {
                    mgmtScope.Connect();
                }
                catch
                {
                    ;
                }
                if (!mgmtScope.IsConnected)
                    ExceptionThrower.ThrowNetwork(CommonStrings.GetExtendedMessage(CommonStrings.WMI_NOT_ACCESSIBLE));
            }

            string ID = string.Empty;
            ObjectQuery objectQuery = new ObjectQuery(StringTable.GetString22());
            ManagementObjectSearcher mgmtSearcher = new ManagementObjectSearcher(mgmtScope, objectQuery);
            foreach (ManagementObject item in mgmtSearcher.Get())
            {
                // If an item gives no value, a second query built from another of its properties
                // is run, and the last match of that query wins. The outer loop stops at the first
                // item that yields a value.
                ID = getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString23());
                if (string.IsNullOrEmpty(ID))
                {
                    string strValue = item.Properties[StringTable.GetString24()].Value.ToString();

                    ObjectQuery o_objectQuery = new ObjectQuery(StringTable.GetString25() + strValue.Replace(StringTable.GetString4(), StringTable.GetString26()) + StringTable.GetString27());
                    ManagementObjectSearcher o_mgmtSearcher = new ManagementObjectSearcher(mgmtScope, o_objectQuery);
                    foreach (ManagementObject o_item in o_mgmtSearcher.Get())
                    {
                        ID = getEnrtyFromPropertyDataCollection(o_item.Properties, StringTable.GetString23());
                    }
                }
                if (!string.IsNullOrEmpty(ID))
                    break;
            }
            str.Append(StringTable.GetString28() + ID + Environment.NewLine);

            if (!string.IsNullOrEmpty(ID))
                list.Add(CreateHash(ID.Trim()).Substring(0, 8) + StringTable.GetString29());

            string CPUID = string.Empty;
            objectQuery = new ObjectQuery(StringTable.GetString30());
            mgmtSearcher = new ManagementObjectSearcher(mgmtScope, objectQuery);
            foreach (ManagementObject item in mgmtSearcher.Get())
            {
                CPUID = getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString23());
                if (!string.IsNullOrEmpty(CPUID))
                    break;
            }
            str.Append(StringTable.GetString31() + CPUID + Environment.NewLine);
            if (!string.IsNullOrEmpty(CPUID))
                list.Add(CreateHash(CPUID.Trim()).Substring(0, 8) + StringTable.GetString32());

            string DiskSerNum = string.Empty;
            objectQuery = new ObjectQuery(StringTable.GetString33());
            mgmtSearcher = new ManagementObjectSearcher(mgmtScope, objectQuery);
            foreach (ManagementObject item in mgmtSearcher.Get())
            {
                DiskSerNum = getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString34());
                if (!string.IsNullOrEmpty(DiskSerNum))
                    break;
            }
            str.Append(StringTable.GetString35() + DiskSerNum + Environment.NewLine);

            if (!string.IsNullOrEmpty(DiskSerNum))
                list.Add(CreateHash(DiskSerNum.Trim()).Substring(0, 8) + StringTable.GetString36());


            string MSDM = string.Empty;
            try
            {
                byte[] buffer = null;
                if (CheckMSDM(ref buffer))
                {
                    // Reads 29 characters starting at byte 56 of the table. The whole block is
                    // caught, so any failure, including a table shorter than that, leaves MSDM
                    // empty.
                    Encoding latin1 = Encoding.GetEncoding(1252);
                    string sl = latin1.GetString(buffer, 10, 6);
                    MSDM = latin1.GetString(buffer, 56, 29);
                }
            }
            catch
            {
            }
            str.Append(StringTable.GetString37() + MSDM + Environment.NewLine);
            if (!string.IsNullOrEmpty(MSDM))
                list.Add(CreateHash(MSDM.Trim()).Substring(0, 8) + StringTable.GetString38());

            string deviceid = string.Empty;
            objectQuery = new ObjectQuery(StringTable.GetString39());
            mgmtSearcher = new ManagementObjectSearcher(mgmtScope, objectQuery);
            foreach (ManagementObject item in mgmtSearcher.Get())
            {
                deviceid = getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString40()) + StringTable.GetString4() + getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString41());
                if (!string.IsNullOrEmpty(deviceid))
                    break;
            }
            str.Append(StringTable.GetString42() + deviceid + Environment.NewLine);

            if (!string.IsNullOrEmpty(deviceid))
                list.Add(CreateHash(deviceid.Trim()).Substring(0, 8) + StringTable.GetString43());

            // Runs only when peripherals is set. This loop has no break, so the caption of the
            // last item returned is the one used.
            if (peripherals)
            {

                string caption = string.Empty;
                objectQuery = new ObjectQuery(StringTable.GetString44());
                mgmtSearcher = new ManagementObjectSearcher(mgmtScope, objectQuery);
                foreach (ManagementObject item in mgmtSearcher.Get())
                {
                    caption = getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString45());
                }
                str.Append(StringTable.GetString46() + caption + Environment.NewLine);
                if (!string.IsNullOrEmpty(caption))
                    list.Add(CreateHash(caption.Trim()).Substring(0, 8) + StringTable.GetString47());
            }
            // Runs the same query again, this time taking the first non-empty value of a different
            // property.
            string wmiDN = string.Empty;
            objectQuery = new ObjectQuery(StringTable.GetString44());
            mgmtSearcher = new ManagementObjectSearcher(mgmtScope, objectQuery);
            foreach (ManagementObject item in mgmtSearcher.Get())
            {
                wmiDN = getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString23());
                if (!string.IsNullOrEmpty(wmiDN))
                    break;
            }
            str.Append(StringTable.GetString48() + wmiDN + Environment.NewLine);
            if (!string.IsNullOrEmpty(wmiDN))
                list.Add(CreateHash(wmiDN.Trim()).Substring(0, 8) + StringTable.GetString49());

            string VMWareMAC = string.Empty;
            objectQuery = new ObjectQuery(StringTable.GetString50());
            mgmtSearcher = new ManagementObjectSearcher(mgmtScope, objectQuery);
            foreach (ManagementObject item in mgmtSearcher.Get())
            {
                VMWareMAC = getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString51());

                if (string.IsNullOrEmpty(VMWareMAC))
                {
                    VMWareMAC = getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString52()) + getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString53());
                }

                if (!string.IsNullOrEmpty(VMWareMAC))
                    break;
            }
            str.Append(StringTable.GetString54() + VMWareMAC + Environment.NewLine);
            if (!string.IsNullOrEmpty(VMWareMAC))
                list.Add(CreateHash(VMWareMAC.Trim()).Substring(0, 8) + StringTable.GetString55());

            string MAC = string.Empty;
            objectQuery = new ObjectQuery(StringTable.GetString39());
            mgmtSearcher = new ManagementObjectSearcher(mgmtScope, objectQuery);
            foreach (ManagementObject item in mgmtSearcher.Get())
            {
                // If an item lacks the first pair of properties, MAC is rebuilt from three other
                // properties and the loop moves on to the next item. When no item has the first
                // pair, the fallback value of the last item is what remains.
                MAC = getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString56()) + getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString57());
                if (!string.IsNullOrEmpty(MAC))
                    break;


                MAC = getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString58()) + getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString59());

                    MAC += getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString60());



            }
            str.Append(StringTable.GetString61() + MAC + Environment.NewLine);
            if (!string.IsNullOrEmpty(MAC))
                list.Add(CreateHash(MAC.Trim()).Substring(0, 8) + StringTable.GetString62());

            string WindowsSid = string.Empty;
            objectQuery = new ObjectQuery(StringTable.GetString63());
            mgmtSearcher = new ManagementObjectSearcher(mgmtScope, objectQuery);
            foreach (ManagementObject item in mgmtSearcher.Get())
            {
                WindowsSid = getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString52()) + getEnrtyFromPropertyDataCollection(item.Properties, StringTable.GetString64());
                if (!string.IsNullOrEmpty(WindowsSid))
                    break;
            }
            str.Append(StringTable.GetString65() + WindowsSid + Environment.NewLine);
            if (!string.IsNullOrEmpty(WindowsSid))
                list.Add(CreateHash(WindowsSid.Trim()).Substring(0, 8) + StringTable.GetString66());

            List<String> hwData = new List<string>();
            // Pads list with empty strings up to six entries and copies only the first six. With
            // peripherals on and all ten sources found, the tokens from ID through caption are
            // kept and wmiDN, VMWareMAC, MAC and WindowsSid are dropped. With peripherals off and
            // all nine found, ID through wmiDN are kept.
            if (list.Count < 6)
            {
                while (list.Count < 6)
                    list.Add(string.Empty);
            }
            for (int i = 0; i < 6; i++)
                hwData.Add(list[i]);

            // Shuffling happens after the six are chosen, so it changes only their order in
            // devString, not which tokens are present.
            if (shuffle)
                Shuffle(hwData);

            // Joins the six slots with the StringTable separator. Empty padding slots still get
            // separators, so the result always contains five of them.
            string devString = string.Empty;
            for (int i = 0; i < hwData.Count; i++)
            {
                if (i > 0) devString += StringTable.GetString67();
                devString += hwData[i];
            }

            str.Append(StringTable.GetString68() + PlatformHelper.HasSuiteMask64().ToString());

            // The saved file has four lines. The first is a random key encrypted with one-argument
            // EncryptString. The next two are a StringTable value and devString, both encrypted
            // with that random key. The last is the plain-text report, encrypted with one-argument
            // EncryptString.
            if (saveFile)
            {
                string key = Crypto.GetRandomString();
                string file =
                    Crypto.EncryptString(key) + Environment.NewLine +
                    Crypto.EncryptString(StringTable.GetString49(), key) + Environment.NewLine +
                    Crypto.EncryptString(devString, key) + Environment.NewLine +
                    Crypto.EncryptString(str.ToString()) + Environment.NewLine;
                File.WriteAllText(GetKeyLocation() + StringTable.GetString69(), file);
            }

            // The return value is devString encrypted with one-argument EncryptString, whether or
            // not a file was written.
            return Crypto.EncryptString(devString);
        }

        #endregion

    }
}
