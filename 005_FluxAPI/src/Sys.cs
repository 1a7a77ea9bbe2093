/*
 * Connects API callers to the core application through static members that convert core objects
 * into API wrappers on the way out and back on the way in. Wrap and Unwrap build two reflection
 * tables once, from the Wrap factories and Q fields of this assembly's types, and the selection,
 * workflow and selection-change paths depend on them. The static constructor subscribes to four
 * core Hub events and re-raises each as a public event only when its sender maps to a Part,
 * Layout, NestJob or string. The other members are thin pass-throughs for settings dialogs,
 * editors, serialization, configuration sync, path expansion and output.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Reflection;

using Flux;

namespace Flux.API
{
    public partial class Sys
    {
        internal Sys() {}

        #region Система

        public static void SetMarker(string dir, bool on) => FX.SetMarker(dir, on);

        [Rep(659)]
        RIShape Shape;
        [Rep(658)]
        RILabel Label;
        [Rep(657)]
        RIBitmap Bitmap;
        [Rep(3029)]
        RILabel PageNo;

        public static string DataDir => FX.DataDir;

        public static double DPIScale => BA.DPIScale;

        #endregion

        #region Сериализация

        public static void SaveCurl(object obj, string fileName) => AuCurl.Save(obj, fileName);
        public static void SaveCurl(object obj, TextWriter tw) => AuCurl.Save(obj, tw);
        public static object LoadCurl(string filename) => AuCurl.Load(filename);
        public static object LoadCurl(Stream stm) => AuCurl.Load(stm);

        #endregion

        #region Selections

        public static object Selection
        {
            get
            {
                // A list selection comes back as an object array with each element wrapped; any
                // other value is wrapped as a single object, and null stays null.
                object raw = BHub.Selection;
                if (raw is null)
                    return null;
                if (raw is IList list)
                {
                    var objs = list.ToObjArray();
                    for (int ix = 0; ix < objs.Length; ix++)
                        objs[ix] = Wrap(objs[ix]);
                    return objs;
                }

                return Wrap(raw);
            }
            set
            {
                // Mirrors the getter: a list is unwrapped element by element and stored as an
                // array, and a single value is unwrapped directly.
                if (value is IList list)
                {
                    var raws = list.ToObjArray();
                    for (int ix = 0; ix < raws.Length; ix++)
                        raws[ix] = Unwrap(raws[ix]);
                    BHub.Selection = raws;
                }
                else
                    BHub.Selection = Unwrap(value);
            }
        }

        public static event Action<object> SelectionChanged;

        internal static object WrapSender(object coreObj)
        {
            // Only these three core types and strings produce a sender; anything else gives null,
            // and the event handlers in the static constructor then drop that event.
            switch (coreObj)
            {
                case Flux.Part part:
                    return Part.Wrap(part);
                case Flux.Layout layout:
                    return Layout.Wrap(layout);
                case Flux.NestJob job:
                    return NestJob.Wrap(job);
                case string text:
                    return text;
                default:
                    return null;
            }
        }

        static Sys()
        {
            #region At.MeNotifications

            // Each subscription converts the core sender and raises the public event only for a
            // recognised sender, so subscribers never receive an unwrapped core object.
            Hub.SettingsProfileSaved += (sender, e) =>
            {
                var apiSender = WrapSender(sender);
                if (apiSender != null)
                    SettingsProfileSaved?.Invoke(apiSender, e);
            };

            Hub.SettingsProfileDeleted += (sender, e) =>
            {
                var apiSender = WrapSender(sender);

                if (apiSender != null)
                    SettingsProfileDeleted?.Invoke(apiSender, e);
            };

            Hub.EditorClosed += (sender, e) =>
            {
                var apiSender = WrapSender(sender);

                if (apiSender != null)
                    EditorClosed?.Invoke(apiSender, e);
            };

            Hub.EditorActivated += (sender, e) =>
            {
                var apiSender = WrapSender(sender);

                if (apiSender != null)
                    EditorActivated?.Invoke(apiSender, e);
            };

            #endregion
        }

        #endregion

        public const int SteppingVersion = 1;

        #region Environment

        public static Color32 ScreenBgrd { get => new(BA.ScreenBgrd); set => BA.ScreenBgrd = value.Q; }
        public static bool Simulating => FX.Simulating;
        public static Action<string> FatalMessage { get => BA.FatalMessage; set => BA.FatalMessage = value; }
        public static string FluxVersion => BA.Testing ? "108" : FX.Version;
        public static string FluxBuild => BA.Testing ? "108" : FX.BuildNo.ToString();
        public static string FluxFlavor => Permit.Flavor.ToString();
        public static bool IsKeyNotifyDisabled { get => KeyNotify.IsDisabled; set => KeyNotify.IsDisabled = value; }
        public static System.Windows.Window MainWin => BA.MainWin;
        public static Bound2 RCMain { get => new (BA.RCMain); set => BA.RCMain = value.Q; }
        public static string ReportFile => Report.Current != null ? Report.Current.Filename : "";
        public static bool Testing => BA.Testing;
        public static bool UseSingleThreadInNesting { get => FX.UseSingleThreadInNesting; set => FX.UseSingleThreadInNesting = value; }

        /// <summary>
        /// Selection already returns wrapped objects, and the result is passed through Wrap a
        /// second time before being raised to subscribers.
        /// </summary>
        static void OnSelectionChanged(object sender, EventArgs e) => SelectionChanged?.Invoke(Wrap(Selection));

        #endregion

        #region At_TransProc

        public static void SetPrimaryScreen() => FX.IssueCmd(ECmd.SetPrimaryScreen);

        #endregion

        #region Image editor

        public static void OpenEditor(NestJob job)
        {
            Hub.Edit(job.Q);
        }

        public static void CloseEditor(NestJob job) => FX.IssueCmd(ECmd.CloseEditor, job.Q);

        #endregion

        #region Программный императив

        public static void OpenEditor(Part part) => Hub.Edit(part.Q);
        public static void CloseEditor(Part part) => FX.IssueCmd(ECmd.CloseEditor, part.Q);

        public static bool RunAppSettings() => SheafEdit.Run(SheafEdit.EPreset.All, null);
        public static bool RunMachineSettings(string machineID) => SheafEdit.Run(SheafEdit.EPreset.Machine, Flux.Machine.Get(machineID));
        public static bool RunLaserDBEditor(CutConfig config) => BA.RunDialog(new Flux.LaserDBEditor(config.Q, true));

        #endregion
        #region Команды машине

        public static bool RunMachineConfiguration(string machineId, EventHandler onSourceInitializedHandler) => Hub.ConfigureMachine(machineId, onSourceInitializedHandler);

        #endregion

        #region Отказы

        /// <summary>
        /// An empty sequence leaves the existing file untouched; otherwise the Recent folder is
        /// created if needed and the file is overwritten with one material per line.
        /// </summary>
        public static void SetBoostMaterials(IEnumerable<string> materials)
        {
            var materialsArray = materials.ToArray();
            if (materialsArray.Length == 0)
                return;

            Directory.CreateDirectory(FX.DataDir + "/Recent");

            File.WriteAllLines(FX.DataDir + "/Recent/boost-materials.txt", materialsArray);
        }

        #endregion

        #region Пользовательский интерфейс

        public static List<Dictionary<ELanguage, string>> TranslateCutStatus(ECutStatus cutStatus)
        {
            // Each flag split from the status yields its full translation table, one table per
            // warning in split order.
            var warningArrayTranslations = cutStatus.Split()
                .Select(warning => warning.AllTranslations())
                .ToArray();

            // The result is all or nothing: if any warning lacks translations, the caller receives
            // an empty list instead of a partial one.
            if (warningArrayTranslations.Any(x => x == null))
                return new List<Dictionary<ELanguage, string>>();

            return warningArrayTranslations.Select(x => x.Select(pair => new KeyValuePair<ELanguage, string>(pair.Key, pair.Value))
                                                         .ToDictionary())
                                           .ToList();
        }

        static Dictionary<ELanguage, string> GetTranslations(string value)
        {
            // A missing table, or any language whose text is null, gives an empty dictionary
            // instead of a partly filled one.
            var translations = value.AllTranslations();
            if (translations == null || translations.Any(x => x.Value == null))
                return new Dictionary<ELanguage, string>();

            return translations.Select(pair => new KeyValuePair<ELanguage, string>(pair.Key, pair.Value))
                               .ToDictionary();
        }
        #endregion

        #region Дополнительные методы

        public static string ExpandPath(string path, Dictionary<string, string> dict)
        {
            // Runs only when the path needs a placeholder, so dict may be null for a path that
            // contains none. A missing key throws KeyNotFoundException from the indexer, and a
            // blank value throws ArgumentNullException named after the key.
            string GetValue(string key)
            {
                ArgumentNullException.ThrowIfNull(dict);

                var value = dict[key];
                if (value.IsBlank())
                    throw new ArgumentNullException(key);
                return value;
            }

            var machineId = "";
            var partName = "";

            // Both placeholders read the same "$MCID" entry; for example, a path containing
            // "$Machine" but not "$PARTNAME" looks up only "$MCID" and passes an empty part name.
            if (path.Contains("$Machine") || path.Contains("$MCID"))
                machineId = GetValue("$MCID");

            if (path.Contains("$PARTNAME"))
                partName = GetValue("$PARTNAME");

            return FX.ExpandPath(path, machineId, partName);
        }

        public static byte[] GetFluxConfig(uint incrementalStartRevision) => ConfigSync.Get(incrementalStartRevision);

        public static ulong FluxConfigRevision => ConfigSync.Revision;

        public static void SetFluxConfig(byte[] data, bool fullReset) => ConfigSync.Set(data, fullReset);

        public static string GetWibu(int machineID) => Permit.GetWibu(machineID);

        public static void InitLibrary()
        {
            // Does nothing until sWin has been set; otherwise the window shows the existing panel,
            // or a new one when none exists yet.
            if (sWin != null)
                sWin.Content = LuxPanel.It ?? LuxPanel.Create(false);
        }

        #endregion

        #region Вывод

        static Action<EOut, string> mOutPrinter;
        public static Action<EOut, string> OutPrinter { set => mOutPrinter = value; }

        /// <summary>
        /// Formats the message with args before handing it to the printer; with no printer
        /// assigned, the call does nothing.
        /// </summary>
        static void OutPrint(EOut severity, string message, params object[] args) => mOutPrinter?.Invoke(severity, string.Format(message, args));

        public static void Out(EOut severity, string message)
        {
            // The message is supplied as the argument to a "{0}" format rather than as the format
            // itself.
            FX.Out(severity, "{0}", message);
        }
        public static void Out(EOut severity, int idFormat, string args)
        {
            FX.Out(severity, idFormat, args);
        }
        #endregion

        #region Внутреннее

        /// <summary>
        /// The lookup tables are built lazily on first use by scanning this assembly. A type's
        /// static one-parameter Wrap is keyed by that parameter's type, and its instance
        /// field Q serves as the unwrapper.
        /// </summary>
        static object Wrap(object raw)
        {
            // A bare System.Object instance is treated like null and gives null.
            if (raw is null || raw.GetType() == typeof(object))
            {
                return null;
            }

            // The tables are filled on the first call only. When several types have a Wrap whose
            // parameter has the same type, the later one in GetTypes order replaces the earlier
            // one.
            if (sWrappers is null)
            {
                sWrappers = new Dictionary<Type, MethodInfo>();
                sUnwrappers = new Dictionary<Type, FieldInfo>();
                foreach (var t in typeof(Sys).Assembly.GetTypes())
                {
                    var wrap = t.GetMethod("Wrap", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                    if (wrap != null && wrap.GetParameters().Length == 1)
                        sWrappers[wrap.GetParameters()[0].ParameterType] = wrap;
                    var unwrap = t.GetField("Q", BindingFlags.Instance | BindingFlags.NonPublic);
                    // Every scanned type gets an entry, even one without a Q field; those entries
                    // hold null, and Unwrap passes such objects through unchanged.
                    sUnwrappers[t] = unwrap;
                }
            }

            // A view-model is replaced by the object it holds before the lookup, so the caller
            // receives a wrapper for the underlying object.
            if (raw is Flux.VModel vm)
                raw = vm.Obj;
            
            // Lookup is by exact runtime type, so an object whose type is not a Wrap parameter,
            // including one already wrapped, is returned as it is.
            if (raw != null && sWrappers.TryGetValue(raw.GetType(), out var method))
                raw = method.Invoke(null, new[] { raw });

            return raw;
        }

        static object Unwrap(object raw)
        {
            if (raw is null)
                return null;
            // Wrap is called only to build the tables, and its return value is ignored.
            if (sUnwrappers is null)
                Wrap(raw);
            // Returns the wrapped core object from the Q field; a type without Q, or one that was
            // never scanned, is returned unchanged.
            if (sUnwrappers.TryGetValue(raw.GetType(), out var field) && field != null)
                return field.GetValue(raw);
            return raw;
        }

        static Dictionary<Type, MethodInfo> sWrappers;
        static Dictionary<Type, FieldInfo> sUnwrappers;

        static void OnConfigChanged() => ConfigChanged?.Invoke();

        public static event Action ConfigChanged;

        static Window sWin;

        #region At.WorkFlow

        static void TriggerExternal(object o, ETrigger trigger)
        {
            // The workflow object is wrapped before subscribers see it; the trigger passes through
            // unchanged.
            WorkFlowChanged?.Invoke(Wrap(o), trigger);
        }

        public static event Action<object, ETrigger> WorkFlowChanged;

        #endregion

        #endregion


        #region Events

            public static event EventHandler SettingsProfileSaved;
        public static event EventHandler SettingsProfileDeleted;
        public static event EventHandler EditorClosed;
        public static event EventHandler EditorActivated;

        #endregion
    }
}
