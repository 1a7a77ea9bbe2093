/*
 * Wraps internal Flux objects for cutting machines, laser databases, cut configurations and step
 * collections in a public API, and loads plugin classes into the Brick registry. Each wrapper
 * holds its inner object in a readonly Q field, and subclasses add Q2 or Q3 for the more specific
 * inner type. Members forward to that inner object, and results pass through static Wrap helpers
 * that turn null into null. Equals and GetHashCode delegate to the inner object, so two wrappers
 * built around the same inner object compare equal. Bricks.Init scans a Plugins folder beside this
 * assembly and registers tagged classes against their IHook-derived interfaces before sealing the
 * registry.
 */
namespace Flux.API
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    public static class Bricks
    {
        /// <summary>
        /// When true, ProcessAssembly prints the name of each assembly it scans.
        /// </summary>
        public static bool Verbose {get; set;}

        /// <summary>
        /// Assemblies already scanned during the current Init. An assembly reached twice registers
        /// its bricks only once. Init clears the set, so calling Init again rescans everything.
        /// </summary>
        private static readonly HashSet<System.Reflection.Assembly> sProcessed = [];

        /// <summary>
        /// Calls Brick.Init, registers bricks from the plugins, then calls Brick.Seal. With
        /// DisableBricks set, none of these run. If the Plugins folder is missing, Init returns
        /// after Brick.Init and before Brick.Seal.
        /// </summary>
        public static void Init()
        {
            if (Experimental.DisableBricks) return;

            Brick.Init();
            sProcessed.Clear();

            var assy = typeof(Bricks).Assembly;
            // The folder is resolved next to this assembly's file on disk, not the working
            // directory.
            var pluginPath = Path.Combine(Path.GetDirectoryName(assy.Location)!, "Plugins");
            if (!Directory.Exists(pluginPath))
                return;

            // Only DLLs directly in Plugins are tried, and subfolders are ignored.
            foreach (var filePath in Directory.EnumerateFiles(pluginPath, "*.dll", SearchOption.TopDirectoryOnly))
            {
                // Each file gets its own try, so a DLL that fails to load or scan only prints a
                // warning and the remaining files are still processed.
                try
                {
                    assy = System.Reflection.Assembly.LoadFrom(filePath);
                    ProcessAssembly(assy);
                }
                catch (System.Reflection.ReflectionTypeLoadException e)
                {
                    // GetTypes throws this when some types cannot be loaded, and each loader
                    // message is printed. Because the throw happens before the type loop, none of
                    // that assembly's bricks are registered.
                    foreach (var ex in e.LoaderExceptions)
                        Warn(ex.Message);
                }
                catch (Exception ex)
                {
                    Warn(ex.Message);
                }
            }
            // Sealing happens only after every plugin file has been attempted.
            Brick.Seal();
        }

        private static void ProcessAssembly(System.Reflection.Assembly assy)
        {
            // HashSet.Add returns false for an assembly already in the set, which ends the scan
            // early.
            if (!sProcessed.Add(assy)) return;

            if (Verbose)
                Console.WriteLine("Processing assembly: " + assy.GetName().Name);

            var hookType = typeof(IHook);
            foreach (var type in assy.GetTypes())
            {
                // Only concrete classes can be registered. Abstract classes, interfaces and value
                // types are skipped.
                if (!type.IsClass || type.IsAbstract)
                    continue;

                // With inherit set to false, a subclass of a tagged class is registered only if it
                // carries the attribute itself. AllowMultiple keeps its default of false, so this
                // yields at most one attribute.
                var bricks = type.GetCustomAttributes<BrickAttribute>(false);
                foreach (var brick in bricks)
                {
                    // A blank moniker falls back to the short class name, so a bare [Brick] on
                    // class FooHook registers under "FooHook".
                    if (brick.Moniker.IsBlank())
                        brick.Moniker = type.Name;

                    // Collects every interface the class implements, inherited ones included, that
                    // derives from IHook, excluding IHook itself. A class implementing IFooHook :
                    // IHook registers under IFooHook, while a class implementing only IHook
                    // registers nothing.
                    List<Type> baseHooks = type.GetInterfaces().Where(a => a != hookType && hookType.IsAssignableFrom(a)).ToList();
                    foreach (var interfaceHook in baseHooks)
                        Brick.Add(interfaceHook, brick.Moniker, brick.Priority, type, brick.Singleton);
                }
            }
        }

        /// <summary>
        /// Prints the message in yellow and then restores the console colors.
        /// </summary>
        private static void Warn(string fmt, params object[] args)
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(fmt, args);
            Console.ResetColor();
        }
    }

    /// <summary>
    /// Defaults are an empty moniker, which is later replaced by the class name, priority 1 and
    /// singleton true. ProcessAssembly passes these values to Brick.Add.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BrickAttribute(string moniker = "", int priority = 1, bool singleton = true) : Attribute
    {
        public string Moniker      {get; set;} = moniker;
        public int    Priority     {get; set;} = priority;
        public bool   Singleton    {get; set;} = singleton;
    }

    /// <summary>
    /// Keeps the inner Flux.CutMachine in Q2 beside the base class's Q, so cut-specific members
    /// need no cast.
    /// </summary>
    public class CutMachine : Machine
    {
        internal readonly Flux.CutMachine Q2;

        /// <summary>
        /// Returns null when no machine matches the id.
        /// </summary>
        public static new CutMachine? Get(int id)
        {
            var q = Flux.CutMachine.Get(id);
            if (q is null) return null;
            return Wrap(q);
        }

        public static new CutMachine? Get(string id)
        {
            var q = Flux.CutMachine.Get(id);
            if (q is null) return null;
            return Wrap(q);
        }

        /// <summary>
        /// Null when the machine has no Cut section. Otherwise each read wraps the book fetched for
        /// this machine's id in a new wrapper.
        /// </summary>
        public LaserDBBook? LaserDB => Q2.Cut is null ? null : new LaserDBBook(Flux.LaserDBBook.Get(Q2.Id));

        public bool IsNCAllowed => Q2.IsNCAllowed;

        /// <summary>
        /// Each read builds a new settings wrapper over the machine's current FullSettings.
        /// </summary>
        public LayoutSettings     SettingsLayout  => new LayoutSettings(Q2.FullSettings.Cut.Layout);
        public CutCAMSettings     SettingsCAM     => new CutCAMSettings(Q2.FullSettings.Cut);
        public IOSettings         SettingsIO      => new IOSettings(Q2.FullSettings.IO);
        public Size2              Stroke          => new Size2(Q2.Table.Stroke);

        /// <summary>
        /// Parses the file as XML into a Flux.VulcanLaserDB and converts it to a laser DB for this
        /// machine id. It saves the result and then unloads the book held for that id.
        /// </summary>
        public void ImportVulcanLaserDB(string laserDBFilepath)
        {
            using var stm = BA.OpenRead(laserDBFilepath);
            var vdb = new Flux.VulcanLaserDB(XElement.Load(stm));
            var ldb = vdb.ToFluxLaserDB(Q.Id);
            ldb.Save();
            Flux.LaserDBBook.Unload(Q.Id);
        }

        public void SaveSettings()
        {
            // Writes to the machine's settings.curl through BA. The using declarations dispose in
            // reverse order, so the writer is flushed and closed before the stream.
            using var stm = BA.OpenWrite($"mc:{Q.Id}/settings.curl");
            using var writer = new StreamWriter(stm);
            Q2.FullSettings.Save(writer, true);
        }

        protected internal CutMachine(Flux.CutMachine q) : base(q) { Q2 = q; }
        /// <summary>
        /// Null input gives null, so the static Get methods can pass lookups straight through.
        /// </summary>
        internal static new CutMachine? Wrap(Flux.CutMachine? q) => q is null? null: new(q);

        public override string ToString() => Q2.ToString()!;
        public override int GetHashCode() => Q2.GetHashCode();

        public override bool Equals(object? obj)
        {
            return obj is CutMachine a && a.Q.Equals(Q);
        }

        public string TechDesc => Q2.TechDesc;
    }

    /// <summary>
    /// Wraps one machine's laser database. Only code in this assembly can construct it.
    /// </summary>
    public class LaserDBBook
    {
        internal readonly Flux.LaserDBBook Q;
        internal LaserDBBook(Flux.LaserDBBook book) { Q = book; }

        public override string ToString() => Q.ToString()!;
        public override int GetHashCode() => Q.GetHashCode();

        public override bool Equals(object? obj)
        {
            return obj is LaserDBBook a && a.Q.Equals(Q);
        }

        /// <summary>
        /// These sequences are lazy, so each enumeration re-reads the inner list and creates new
        /// page wrappers.
        /// </summary>
        public IEnumerable<LaserDBPage> AllowedPages => Q.AllowedPages.Select(a => LaserDBPage.Wrap(a)!);

        public IEnumerable<LaserDBPage> Pages => Q.Pages.Select(a => LaserDBPage.Wrap(a)!);

        /// <summary>
        /// Copies the machine's pierce list into a new array, so changing the returned array does
        /// not alter the machine.
        /// </summary>
        public EPierce[] AvailablePierces => Q.Machine.Cut.Pierces.Select(a => a).ToArray();

        /// <summary>
        /// Both lookups unwrap the material and return null when the inner book finds no page.
        /// </summary>
        public LaserDBPage? GetBestPage(Material mat, double thickness, EFilm film, ETreatment surface) => LaserDBPage.Wrap(Q.GetBestPage(mat.Q, thickness, film, surface));

        public LaserDBPage? GetDefaultPage(Material mat, double thickness, EFilm film, ETreatment surface) => LaserDBPage.Wrap(Q.GetDefaultPage(mat.Q, thickness, film, surface));

        public IEnumerable<LaserDBPage> GetPages(Material mat, double thickness, EFilm film, ETreatment surface) => Q.GetPagesFor(mat.Q, thickness, film, surface).Select(a => LaserDBPage.Wrap(a)!);

        /// <summary>
        /// Adds the page's inner object to the inner page list; Save is a separate call.
        /// </summary>
        public void AddPage(LaserDBPage page) => Q.Pages.Add(page.Q);

        public void Save() => Q.Save();
    }

    /// <summary>
    /// Exposes a laser DB page's properties. Rep attributes tag several properties with
    /// identifiers.
    /// </summary>
    public class LaserDBPage
    {
        internal readonly Flux.LaserDBPage Q;

        private LaserDBPage(Flux.LaserDBPage page) { Q = page; }
        internal static LaserDBPage? Wrap(Flux.LaserDBPage? page) => page is null? null: new(page);

        public override string ToString() => Q.ToString()!;
        public override int GetHashCode() => Q.GetHashCode();

        public override bool Equals(object? obj)
        {
            return obj is LaserDBPage a && a.Q.Equals(Q);
        }

        public float               AccelerationLimit   => Q.AccelerationLimit;
        /// <summary>
        /// Includes conditions of every kind, unlike GetCCs(), which keeps only path conditions.
        /// </summary>
        public LaserCondition[]    Conds               => Q.Conds.Select(LaserCondition.Wrap!).ToArray();
        public int                 ID                  => Q.Id;
        [Rep((EGTag)159)]
        public EFilm               Film                => Q.Film;
        [Rep((EGTag)937)]
        public float               FocalLength         => Q.FocalLength;
        [Rep(6206)]
        public EGasTypes           Gas                 => Q.GasType;
        [Rep((EGTag)938)]
        public float               KerfWidth           => Q.GetCCs(default(ECut)).FirstOrDefault()?.KerfWidth ?? 0.0f;
        [Rep(651)]
        public string              MatrlName           => Q.Material;
        [Rep(6207)]
        public string              Name                => Q.PageName;
        [Rep(6208)]
        public string              Nozzle              => Q.Lense;
        public float               NozzleDiameter      => Q.NozzleDia;
        public ELaserProcessOptions ProcessOptions     => Q.ProcOptions;
        [Rep(6209)]
        public ELaserProcessTypes  ProcessType         => Q.ProcType;
        [Rep(6210)]
        public string              Remarks             => Q.Remarks;
        public string[]            STAMMData           => Q.STAMMData;
        public LaserCondition?     StdCondition        => LaserCondition.Wrap(Q.StdCC);
        public float               StdKerfWidth        => Q.StdKerfWidth;
        public bool                SupportsVaporization=> Q.SupportsVaporization;
        [Rep((EGTag)156)]
        public ETreatment          SurfaceTreatment    => Q.SurfaceTreatment;
        [Rep((EGTag)605)]
        public float               Thickness           => Q.Thickness;
        /// <summary>
        /// Each read creates new inner settings built from this page.
        /// </summary>
        public LaserDBPageSettings Settings            => new LaserDBPageSettings(new Flux.LaserDBPageSettings(Q));
        public LaserCondition?     VaporizeCondition   => LaserCondition.Wrap(Q.VaporizeCond);

        /// <summary>
        /// Keeps only conditions whose inner Kind is Path, dropping point and edge-control entries
        /// that Conds includes.
        /// </summary>
        public IEnumerable<LaserCondition> GetCCs() => Q.Conds.Where(a => a.Kind == Flux.LaserCondition.EKind.Path).Select(a => LaserCondition.Wrap(a)!);

        public IEnumerable<LaserCondition> GetCCs(ECut type) => Q.GetCCs(type).Select(a => LaserCondition.Wrap(a)!);

        public LaserCondition? GetPC(EPierce pierce) => LaserCondition.Wrap(Q.GetPC(pierce));
        public LaserCondition? GetSlowerCC(LaserCondition cc) => LaserCondition.Wrap(Q.GetSlowerCC(cc.Q));
        public void  Used() => Q.Used();

        /// <summary>
        /// Unwraps the owner book and material, forwards every option to the inner page, and
        /// returns null if the inner call does.
        /// </summary>
        public LaserDBPage? WithOptions(int id, LaserDBBook owner, string pageName, Material mat, float thickness, ETreatment treatment, EFilm film, EGasTypes gasType, ELaserProcessTypes procType, float focalLength, string lense, ELaserProcessOptions procOptions) => Wrap(Q.WithOptions(id, owner.Q, pageName, mat.Q, thickness, treatment, film, gasType, procType, focalLength, lense, procOptions));
    }

    public class LaserCondition
    {
        internal readonly Flux.LaserCondition Q;

        internal LaserCondition(Flux.LaserCondition q) { Q = q; }
        internal static LaserCondition? Wrap(Flux.LaserCondition? q) => q is null? null: new(q);

        public override string ToString() => Q.ToString()!;
        public override int GetHashCode() => Q.GetHashCode();

        public override bool Equals(object? obj)
        {
            return obj is LaserCondition a && a.Q.Equals(Q);
        }

        public int Id       => Q.Id;
        public string Name  => Q.Name;
        public EKind Kind   => Q.Kind;
        public short LaserOp=> Q.LaserOp;
        public bool IsMarking => Q.IsMarking;

        /// <summary>
        /// Each read builds new inner settings from this condition and its Owner.
        /// </summary>
        public LaserConditionSettings Settings => new LaserConditionSettings(new Flux.LaserConditionSettings(Q, Q.Owner));
        public float Speed => Q.Speed;

        /// <summary>
        /// Path, Point and EdgeCtrl kinds; LaserDBPage.GetCCs() keeps only the inner Path kind.
        /// </summary>
        public enum EKind
        {
            Path,
            Point,
            EdgeCtrl,
        }
    }

    public class CutConfig
    {
        internal readonly Flux.CutConfig Q;

        /// <summary>
        /// Takes material name, thickness, film and surface treatment from the page and the machine
        /// from Q2, then sets the given page as LaserPage.
        /// </summary>
        public CutConfig(CutMachine machine, LaserDBPage page) : this(new Flux.CutConfig(page.MatrlName, page.Thickness, machine.Q2, page.Film, page.SurfaceTreatment))
        {
            if (page.Q is not null)
                Q.LaserPage = page.Q;
        }

        [Rep(6211)]
        public LaserDBPage? LaserPage
        {
            get => LaserDBPage.Wrap(Q.LaserPage);
            // The setter stores the inner page of the value, so the value must not be null.
            set => Q.LaserPage = value!.Q;
        }

        protected internal CutConfig(Flux.CutConfig q)
        {
            Q = q;
        }
        internal static CutConfig? Wrap(Flux.CutConfig? q) => q is null? null: new(q);

        public override string ToString() => Q.ToString()!;
        public override int GetHashCode() => Q.GetHashCode();

        public override bool Equals(object? obj)
        {
            return obj is CutConfig a && a.Q.Equals(Q);
        }

        /// <summary>
        /// A null machine is passed on as a null inner machine.
        /// </summary>
        public CutConfig(string matlName, double thickness, CutMachine? machine, EFilm surfaceFilm, ETreatment surfaceTreatment)
        {
            Q = new Flux.CutConfig(matlName, thickness, machine?.Q2, surfaceFilm, surfaceTreatment);
        }

        /// <summary>
        /// Null when the inner layer has no current config.
        /// </summary>
        public static CutConfig? Current => Wrap(Flux.CutConfig.Current);

        public EFilm                    Film             {get => Q.Film; set => Q.Film = value;}
        public string                   FullMatrlDescription=> Q.FullMatrlDescription;
        public string?                  LSTRawMaterialId {get => Q.LSTRawMaterialId; set => Q.LSTRawMaterialId = value;}
        /// <summary>
        /// Setting null clears the inner machine.
        /// </summary>
        public CutMachine?              Machine          {get => CutMachine.Wrap(Q.Machine); set => Q.Machine = value?.Q2;}
        public Material                 Material         => Material.Wrap(Q.Material);
        public string                   MaterialName     {get => Q.MaterialName; set => Q.MaterialName = value;}
        public EMicrojointType          MicrojointType   => Q.MicrojointType;
        public int                      MissingLaserPageId=> Q.MissingLaserPageId;
        public float                    ReqSpaceAroundAppPath=> Q.ReqSpaceAroundAppPath;
        public CutCAMSettings?          Settings         => CutCAMSettings.Wrap(Q.Settings);
        public LaserCAMSettings?        SettingsLaserCAM => LaserCAMSettings.Wrap(Q.SettingsLaserCAM);
        public string                   SettingsProfileName{get => Q.SettingsProfileName; set => Q.SettingsProfileName = value;}
        public float                    StdAppLength     => Q.StdAppLength;
        public ETreatment               SurfaceTreatment {get => Q.SurfaceTreatment; set => Q.SurfaceTreatment = value;}
        public double                   Thickness        {get => Q.Thickness; set => Q.Thickness = value;}
        public EVaporization            Vaporize         => Q.Vaporize;

        /// <summary>
        /// Wraps the inner clone, which is assumed non-null.
        /// </summary>
        public CutConfig Clone() => Wrap(Q.Clone())!;
        public EPierce GetPierceType() => Q.GetPierceType();
        public static IEnumerable<string> GetSettingsProfiles() => Flux.CutConfig.GetSettingsProfiles();
        /// <summary>
        /// A null info is forwarded as null.
        /// </summary>
        public bool IsPartMaterialOK(PartInfo info) => Q.IsPartMaterialOK(info?.Q);
        public bool IsResourceMissing(bool outputMessages) => Q.IsResourceMissing(outputMessages);
        public bool IsSubtreeValid(string path) => Q.IsSubtreeValid(path);
        public void LoadSettingsProfile(string name) => Q.LoadSettingsProfile(name);
        public void ResetSettingsProfile() => Q.ResetSettingsProfile();
    }

    /// <summary>
    /// Base wrapper for any step collection, and also the plain fallback when Wrap finds no more
    /// specific type.
    /// </summary>
    public class IStepCollection
    {
        internal readonly Flux.IStepCollection Q;

        /// <summary>
        /// Picks the most specific wrapper in this order: Layout, FlatArranger, FlatTech, CLGroup.
        /// A FlatTech whose drawing has no owner part falls back to a plain IStepCollection,
        /// because CutTech needs that part.
        /// </summary>
        internal static IStepCollection Wrap(Flux.IStepCollection tech)
        {
            if (tech is Flux.Layout layout) return new Layout(layout);
            if (tech is Flux.FlatArranger arranger) return new FlatArranger(arranger);
            if (tech is FlatTech flat && flat.Dwg.Owner is not null) return new CutTech(flat, flat.Dwg.Owner);
            if (tech is Flux.CLGroup clg) return new CLGroup(clg);
            return new IStepCollection(tech);
        }

        public IEnumerable<CutStep> AllSteps => Q.AllSteps.Select(a => CutStep.Wrap(a)!);
        /// <summary>
        /// Each call re-runs the inner query, and a null entity is forwarded as null.
        /// </summary>
        public virtual IEnumerable<CutStep> GetAllStepsOf(Entity2 ent) => Q.GetAllStepsOf(ent?.Q).Select(a => CutStep.Wrap(a)!);

        /// <summary>
        /// Returns null when the inner call returns null. Otherwise each cut is wrapped into a new
        /// list.
        /// </summary>
        public List<PlineCut>? IncreaseWirejoints(E2Pline ep, bool iReduceInstead) => Q.IncreaseWirejoints(ep?.Q2, iReduceInstead)?.Select(a => PlineCut.Wrap(a)!).ToList();

        public void MoveApproach(TraceCut cut, double lie) => Q.MoveApproach(cut?.Q4, lie);

        public void RefreshMarkings() => Q.RefreshMarkings();
        /// <summary>
        /// Unwraps each rule into a new array, so rules must not be null.
        /// </summary>
        public void AddMarkings(TextMarkRule[] rules, bool userModified) => Q.AddMarkings(rules.Select(r => r.Q).ToArray(), userModified);

        /// <summary>
        /// The second argument is always true here.
        /// </summary>
        public ScrapCut? Scrap(E2Pline e2p) => ScrapCut.Wrap(Q.Scrap(e2p?.Q2, true));

        protected internal IStepCollection(Flux.IStepCollection q) { Q = q; }

        public override string ToString() => Q.ToString()!;
        public override int GetHashCode() => Q.GetHashCode();

        public override bool Equals(object? obj)
        {
            return obj is IStepCollection a && a.Q.Equals(Q);
        }

        /// <summary>
        /// Each read wraps a new copy of the inner bound.
        /// </summary>
        public Bound2                       Bound           => new Bound2(Q.Bound);
        public CutConfig?                   Config          => CutConfig.Wrap(Q.Config);
        [Rep((EGTag)930)]
        public double                       CutLength       => Q.CutLength;
        public Drawing2?                    Dwg             => Drawing2.Wrap(Q.Dwg);
        public int                          HitCount        => Q.HitCount;

        public int GetPierceCount() => Q.GetPierceCount();
        public bool HasSteps(Entity2 ent) => Q.HasSteps(ent?.Q);
        public bool HasWirejoints(E2Pline ep) => Q.HasWirejoints(ep?.Q2);
        public bool IsScrapped(E2Pline ep) => Q.IsScrapped(ep?.Q2);
        public void RemoveWirejoints(E2Pline ep) => Q.RemoveWirejoints(ep?.Q2);
        public void Unscrap(E2Pline e2p) => Q.Unscrap(e2p?.Q2);
    }

    /// <summary>
    /// Step collection of a single part. mPart is the part that owns the tech's drawing, taken from
    /// Wrap or from Clone.
    /// </summary>
    public class CutTech : IStepCollection
    {
        internal readonly FlatTech Q2;
        internal readonly Flux.Part mPart;

        internal CutTech(FlatTech tech, Flux.Part part) : base(tech)
        {
            Q2 = tech;
            mPart = part;
        }

        /// <summary>
        /// Each read builds a new single-part layout from the part and returns the processing time
        /// of its first part entry.
        /// </summary>
        public double ProcessingTime
        {
            get
            {
                var lay = new Flux.Layout(mPart, true);
                return lay.Parts[0].ProcessingTime;
            }
        }

        public Part                 Part    => Part.Wrap(mPart);
        /// <summary>
        /// Like ProcessingTime, each read builds a new layout and returns its warnings as the
        /// status.
        /// </summary>
        public ECutStatus           Status  
        {
            get
            {
                var layout = new Flux.Layout(mPart, true);
                return layout.GetWarnings();
            }
        }

        public NestJob CreateJob()
        {
            return NestJob.Wrap(new Flux.NestJob(mPart));
        }

        /// <summary>
        /// When a sheet is given, its size, margin and grain are written into the nest settings
        /// reached through the tech's config before the layout is built. Without a sheet, those
        /// settings are used as they are.
        /// </summary>
        public Layout CreateSingletonLayout(NestSheet? sheet = null)
        {
            if (sheet is not null)
            {
                var ns = Q2.Config.Settings.QNest;
                ns.SheetSize = sheet.Size.Q;
                ns.SheetMargin = sheet.Margin.Q;
                ns.SheetGrain = sheet.Grain;
            }
            return new Layout(new Flux.Layout(mPart, true)); 
        }

        public EResult DoCutTooling(EDoFlags flags)
        {
            return mPart.DoCutTooling(flags);
        }

        /// <summary>
        /// Serializes the tech with its drawing delinked, then relinks it to the part's drawing. If
        /// SaveFXObject throws, the relink step does not run.
        /// </summary>
        public void SaveFx(Stream stm)
        {
            Q2.DelinkDwg();
            stm.SaveFXObject(Q2);
            Q2.RelinkDwg(mPart.Dwg);
        }

        /// <summary>
        /// Clones the inner tech with the new config's inner object, casts the result to FlatTech,
        /// and pairs it with the given part.
        /// </summary>
        public CutTech Clone(CutConfig newConfig, Part part) => new CutTech((FlatTech)Q2.Clone(newConfig.Q), part.Q);
        public void DropAllTooling() => Q2.DropAllTooling();
        public void Add(CutStep step) => Q2.Add(step.Q);
    }

    public class CLGroup : IStepCollection
    {
        internal readonly Flux.CLGroup Q2;

        internal CLGroup(Flux.CLGroup clg) : base(clg)
        {
            Q2 = clg;
        }

        /// <summary>
        /// Lazy sequence that creates new LayInsert wrappers on each enumeration.
        /// </summary>
        public IEnumerable<LayInsert> PartInserts => Q2.PartPlacements.Select(a => new LayInsert(a));
    }

    public class LaserPathCut : LaserStep
    {
        internal readonly Flux.LaserPathCut Q3;

        /// <summary>
        /// The setter stores only the condition's Id in CCId, so the value must not be null.
        /// </summary>
        public LaserCondition? CutCondition { get => LaserCondition.Wrap(Q3.CC); set => Q3.CCId = value!.Id; }

        protected internal LaserPathCut(Flux.LaserPathCut q) : base(q)
        {
            Q3 = q;
        }

        /// <summary>
        /// Dispatches to the wrapper for StitchCut, ScrapCut, SliceCut or TraceCut. Any other
        /// concrete path cut type throws.
        /// </summary>
        internal new static LaserPathCut? Wrap(Flux.LaserPathCut? q)
        {
            return q is null ? null :
                   q is Flux.StitchCut  a ? StitchCut.Wrap(a) :
                   q is Flux.ScrapCut   b ? ScrapCut.Wrap(b) :
                   q is Flux.SliceCut   c ? SliceCut.Wrap(c) :
                   q is Flux.TraceCut   d ? TraceCut.Wrap(d) :
                   throw new Exception("Unmapped type " + q.GetType().FullName);
        }

        public override string ToString() => Q3.ToString()!;
        public override int GetHashCode() => Q3.GetHashCode();

        public override bool Equals(object? obj)
        {
            return obj is LaserPathCut a && a.Q.Equals(Q);
        }

        /// <summary>
        /// Both values are read from the inner cut on each access.
        /// </summary>
        public double       CutLength  => Q3.CutLength;
        public E2Pline?     EntityPline=> E2Pline.Wrap(Q3.EntityPline);
    }

}
