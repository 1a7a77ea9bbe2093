/*
 * Keeps a process-wide handle to the active add-in and its persisted settings. Constructing any
 * Addin subclass stores it in It, and Settings lazily builds one AppSettings, which places
 * Settings.ini in the roaming directory of the Config obtained for AppName. The material map,
 * custom fields and misc settings are each a string dictionary cached in mSettingsDict. Every read
 * or write first calls Load, which rereads all sections from the file whenever mCfg.Sync(true)
 * returns true or the cache is blank. Save rewrites the whole file with all three sections and
 * then calls mCfg.Sync(false); AssyInfo is a separate holder of assembly counts.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Dradetor.API.CAD;

public class AssyInfo
{
    /// <summary>
    /// Product of UniqueParts and AssemblyCount; with the default AssemblyCount of 1 it equals
    /// UniqueParts, and 5 unique parts in 3 assemblies give 15.
    /// </summary>
    public int TotalParts      => UniqueParts*AssemblyCount;
    public int AssemblyCount   = 1;
    public int Components      = 0;
    public int UniqueParts     = 0;
    public int PartsInAssembly = 0;
}

///<summary>Addin singleton, to get to our logic from embedded managed ctx</summary>
[ComVisible(true)] //Used by server component
public abstract class Addin
{
    /// <summary>
    /// Each construction replaces It, so It reaches the most recently created instance.
    /// </summary>
    public Addin() => It = this;
    /// <summary>
    /// Set this before Settings is first read, because the AppSettings constructor passes it to
    /// Config.Get.
    /// </summary>
    public static string   AppName { get; protected set; }
    public static Addin    It      { get; private set; }
    AppSettings mSettings;
    public AppSettings Settings => mSettings ??= new AppSettings();
    public class AppSettings
    {
        /// <summary>
        /// A value type: MiscSettings returns a fresh copy on each read, so changes persist only
        /// once the whole struct is assigned back to MiscSettings, which replaces its section.
        /// </summary>
        public struct MiscSetting
        {
            public bool   DoAppendConfigName;
            public bool   DoSaveAllPartConfigurations;
            public string ConfigSeparator;
            public double ThicknessFudge;

            const string ThicknessFudgeKey = nameof(ThicknessFudge);
            /// <summary>
            /// These strings are the entry names in the MiscSettings INI section; changing one
            /// stops existing files from being read for that field.
            /// </summary>
            const string SaveAllConfigsKey = "SaveAllPartConfigs";
            const string AppendConfigNameKey = "AppendConfigName";
            const string ConfigSeparatorKey = nameof(ConfigSeparator);

            public MiscSetting()
            {
                ConfigSeparator = "_";
                DoAppendConfigName = DoSaveAllPartConfigurations = false;
                ThicknessFudge = 0.0;
            }

            internal MiscSetting Load(Dictionary<string,string> dict)
            {
                dict.TryGet(ThicknessFudgeKey,ref ThicknessFudge);
                dict.TryGet(ConfigSeparatorKey,ref ConfigSeparator);
                dict.TryGet(SaveAllConfigsKey,ref DoSaveAllPartConfigurations);
                dict.TryGet(AppendConfigNameKey,ref DoAppendConfigName);
                ConfigSeparator ??= "_"; //In case not persisted!
                return this;
            }
            /// <summary>
            /// ThicknessFudge is written with BA.InvariantFormat, and the bools are written as True
            /// or False by ToString.
            /// </summary>
            internal Dictionary<string,string> ToDict() => new() {
                        [ThicknessFudgeKey]        = ThicknessFudge.ToString(BA.InvariantFormat),
                        [SaveAllConfigsKey]        = DoSaveAllPartConfigurations.ToString(),
                        [AppendConfigNameKey]      = DoAppendConfigName.ToString(),
                        [ConfigSeparatorKey]       = ConfigSeparator
                     };
        };

        const string MatlMapKey     = "MatlMap";
        const string CustomFldKey   = "CustomFldMap";
        const string MiscSettingsKey= "MiscSettings";

        Config mCfg;
        string mSettingsFile;
        Dictionary<string,Dictionary<string,string>> mSettingsDict = new();
        public AppSettings()
        {
            mSettingsFile = Path.Combine(GetConfig().Roaming,"Settings.ini");
        }

        public string LocalDir   => mCfg.Local;
        public string RoamingDir => mCfg.Roaming;
            
        public Dictionary<string,string> MaterialMap { get => Get(MatlMapKey); set => Set(MatlMapKey,value); }
        public Dictionary<string,string> CustomFields{ get => Get(CustomFldKey);set => Set(CustomFldKey,value); }
        public MiscSetting MiscSettings {
            get => new MiscSetting().Load(Get(MiscSettingsKey));
            set => Set(MiscSettingsKey,value.ToDict());
        }
            
        public void Save()
        {
            // Reads the file first when nothing is cached, so a Save before any read does not
            // write empty sections over it.
            if(mSettingsDict.IsBlank()) Load();
            var sb = new StringBuilder("[Header]\nVersion=1\n\n");
            AppendSection(sb,MatlMapKey);
            AppendSection(sb,MiscSettingsKey);
            AppendSection(sb,CustomFldKey);
            File.WriteAllText(mSettingsFile,sb.ToString());
            mCfg.Sync(false);
        }

        Config GetConfig() => mCfg ??= Config.Get(Addin.AppName);
        Dictionary<string, string> Get(string key) { Load(); mSettingsDict.TryGetValue(key,out var result); return result; }
        void Set(string key,Dictionary<string,string> value)
        {
            // Setting null removes the section, and Save then writes it empty.
            Load();
            if(value == null) mSettingsDict.Remove(key); else mSettingsDict[key] = value;
        }

        void Load()
        {
            if(!mCfg.Sync(true) && !mSettingsDict.IsBlank()) return; //If we don;t it's first time or we've cleared
            var ini = new INI(mSettingsFile);
            // Sections absent from the file become empty dictionaries, so after a reload Get
            // returns a dictionary for each of the three keys.
            mSettingsDict[MatlMapKey]     = ini.GetSection(MatlMapKey)     ?? new();
            mSettingsDict[MiscSettingsKey]= ini.GetSection(MiscSettingsKey)?? new();
            mSettingsDict[CustomFldKey]   = ini.GetSection(CustomFldKey)   ?? new();
        }
            
        /// <summary>
        /// Writes [key], then key=value lines sorted by key, then a blank line; a section missing
        /// from the cache yields just the header. Under MatlMap, {b=2, a=1} is written as
        /// [MatlMap], a=1, b=2.
        /// </summary>
        void AppendSection(StringBuilder sb,string key)
        {
            sb.AppendLine($"[{key}]");
            if(mSettingsDict.TryGetValue(key,out var section))
                section.OrderBy(x => x.Key).ForEach(x => sb.AppendLine($"{x.Key}={x.Value}"));
            sb.AppendLine();
        }
    }
}
