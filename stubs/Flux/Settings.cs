// Stand-in for the CAM engine (Flux): the settings family (cutting CAM, laser, layout, nesting,
// sheets, laser database pages and conditions, IO). A settings object is a view over a store of
// values: views made over the same owner (a cut, a config, a page) share that owner's store, so a
// value set through one view is read through the next.
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Flux.API;

namespace Flux;

/// <summary>Something that keeps settings values for the views made over it.</summary>
public interface ISettingsOwner
{
	Dictionary<string, object> SettingsStore { get; }
}

public abstract partial class SettingsView
{
	protected readonly Dictionary<string, object> Store;
	protected SettingsView() : this(new Dictionary<string, object>()) { }
	protected SettingsView(Dictionary<string, object> store) { Store = store ?? new(); }
	protected SettingsView(ISettingsOwner owner) : this(owner?.SettingsStore) { }

	/// <summary>The value set under the member's name (per settings type); fallback when never set.</summary>
	protected T Get<T>(T fallback = default, [CallerMemberName] string name = null)
		=> Store.TryGetValue($"{GetType().Name}.{name}", out var v) && v is T t ? t : fallback;
	protected void Set<T>(T value, [CallerMemberName] string name = null) => Store[$"{GetType().Name}.{name}"] = value;

	/// <summary>Number, text and flag values as JSON.</summary>
	protected void SaveTo(string file)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, JsonSerializer.Serialize(Store.ToDictionary(a => a.Key, a => a.Value?.ToString())));
	}
	protected void LoadFrom(string file)
	{
		if (!File.Exists(file)) return;
		foreach (var (k, v) in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)))
			if (Parse(k, v) is { } o) Store[k] = o;
	}
}

public class CutCAMSettings : SettingsView
{
	public CutCAMSettings() { }
	public CutCAMSettings(Dictionary<string, object> store) : base(store) { }
	public CutCAMSettings(ISettingsOwner owner) : base(owner) { }
	public FinishRule[] FinishRules { get => Get<FinishRule[]>([]); set => Set(value); }
	public Margin2 ShearedSheetMargins { get => Get<Margin2>(); set => Set(value); }
	public Margin2 SliceOvertravel { get => Get<Margin2>(); set => Set(value); }
	public float DistFromBendEnd { get => Get<float>(); set => Set(value); }
	public EBeltSortDir ElemSortDirection { get => Get<EBeltSortDir>(); set => Set(value); }
	public Ice.ECorner ElemSortStart { get => Get<Ice.ECorner>(); set => Set(value); }
	public LaserCAMSettings Laser => new(Store);
	/// <summary>The sheet settings nesting uses.</summary>
	public SheetSettings QNest => new(Store);
	public LayoutSettings Layout => new(Store);
	public float MaxDipIntoSlats { get => Get<float>(); set => Set(value); }
	public short MaxMicrojoints { get => Get<short>(); set => Set(value); }
	public EMicrojointType MicrojointType { get => Get<EMicrojointType>(); set => Set(value); }
	public int NanoJointStability { get => Get<int>(); set => Set(value); }
	public LayoutOutputSettings Outputs => new(Store);
	public float SliceMeasureDist { get => Get<float>(); set => Set(value); }
	public LayoutViewSettings View => new(Store);
	public float WirejointSpacing { get => Get<float>(); set => Set(value); }
	public float WirejointWidth { get => Get<float>(); set => Set(value); }
}

public class LaserCAMSettings : SettingsView
{
	public LaserCAMSettings() { }
	public LaserCAMSettings(Dictionary<string, object> store) : base(store) { }
	public LaserCAMSettings(ISettingsOwner owner) : base(owner) { }
	public Sheaf.EAppType[] ApproachTypes { get => Get<Sheaf.EAppType[]>([]); set => Set(value); }
	public TextMarkRule[] MarkingRules { get => Get<TextMarkRule[]>([]); set => Set(value); }
	public float AppAngle { get => Get<float>(); set => Set(value); }
	public float AppLength { get => Get<float>(); set => Set(value); }
	public float AppRadius { get => Get<float>(); set => Set(value); }
	public float AppRadiusOverride { get => Get<float>(); set => Set(value); }
	public bool ApproachOverCenter { get => Get<bool>(); set => Set(value); }
	public bool BackCutOpenPlines { get => Get<bool>(); set => Set(value); }
	public EChooseCCBy ChooseCCBy { get => Get<EChooseCCBy>(); set => Set(value); }
	public ECornerDetours CornerDetours { get => Get<ECornerDetours>(); set => Set(value); }
	public bool CornerDwell { get => Get<bool>(); set => Set(value); }
	public float CornerDwellTime { get => Get<float>(); set => Set(value); }
	public DRange CornerLoopingRadius { get => Get<DRange>(); set => Set(value); }
	public float CornerRadiusOverride { get => Get<float>(); set => Set(value); }
	public DRange CornerRoundingRadius { get => Get<DRange>(); set => Set(value); }
	public float CornerRoundingTolerance { get => Get<float>(); set => Set(value); }
	public ECornerTreatment CornerTreatmentOverride { get => Get<ECornerTreatment>(); set => Set(value); }
	public bool DwellAfterApproach { get => Get<bool>(); set => Set(value); }
	public float EscAngle { get => Get<float>(); set => Set(value); }
	public bool EscapeOn { get => Get<bool>(); set => Set(value); }
	public float EscLength { get => Get<float>(); set => Set(value); }
	public float EscRadius { get => Get<float>(); set => Set(value); }
	public bool InnerCCW { get => Get<bool>(); set => Set(value); }
	public bool MarkFormingFootprint { get => Get<bool>(); set => Set(value); }
	public float MaxLoopingExtension { get => Get<float>(); set => Set(value); }
	public float MinDistFromAppBaseToCorner { get => Get<float>(); set => Set(value); }
	public float NoCornerProcAngle { get => Get<float>(); set => Set(value); }
	public float NoPierceZone { get => Get<float>(); set => Set(value); }
	public EPierce OpenContourPierce { get => Get<EPierce>(); set => Set(value); }
	public EOpenPlineProcess OpenPlineProcess { get => Get<EOpenPlineProcess>(); set => Set(value); }
	public bool OuterCCW { get => Get<bool>(); set => Set(value); }
	public float PieLength { get => Get<float>(); set => Set(value); }
	public float PieRampDownLength { get => Get<float>(); set => Set(value); }
	public EPierce Pierce { get => Get<EPierce>(); set => Set(value); }
	public DRange PieStrategyRange { get => Get<DRange>(); set => Set(value); }
	public float PieWaitTime { get => Get<float>(); set => Set(value); }
	public float PreCutLength { get => Get<float>(); set => Set(value); }
	public float ReducedApp { get => Get<float>(); set => Set(value); }
	public float ScrapGridAppLength { get => Get<float>(); set => Set(value); }
	public float ScrapGridSize { get => Get<float>(); set => Set(value); }
	public LaserSeqSettings Sequence => new(Store);
	public bool SlowerCCForConstrainedApproach { get => Get<bool>(); set => Set(value); }
	public float StitchCutDist { get => Get<float>(); set => Set(value); }
	public bool TrimPartConcavities { get => Get<bool>(); set => Set(value); }
	public bool UseAppRadiusFromLTT { get => Get<bool>(); set => Set(value); }
	public bool UseCornerDataFromLTT { get => Get<bool>(); set => Set(value); }
	public bool UsePieStrategy { get => Get<bool>(); set => Set(value); }
	public bool UseTIOWhenNoIslands { get => Get<bool>(); set => Set(value); }
	public EVaporization Vaporize { get => Get<EVaporization>(); set => Set(value); }
	public bool VaporizeMarking { get => Get<bool>(); set => Set(value); }
	public float VaporizePtRadius { get => Get<float>(); set => Set(value); }
}

public class SheetSettings : SettingsView
{
	public SheetSettings() { }
	public SheetSettings(Dictionary<string, object> store) : base(store) { }
	public SheetSettings(ISettingsOwner owner) : base(owner) { }
	public Margin2 SheetMargin { get => Get<Margin2>(); set => Set(value); }
	public EGrain Grain { get => Get<EGrain>(); set => Set(value); }
	public EGrain SheetGrain { get => Grain; set => Grain = value; }
	public Vector2 SheetSize { get => Get<Vector2>(); set => Set(value); }
}

public class WorkSupportSettings : SettingsView
{
	public WorkSupportSettings() { }
	public WorkSupportSettings(Dictionary<string, object> store) : base(store) { }
	public WorkSupportSettings(ISettingsOwner owner) : base(owner) { }
	public float FirstPinOffset { get => Get<float>(); set => Set(value); }
	public float FirstSlatOffset { get => Get<float>(); set => Set(value); }
	public bool OffsetAlternateSlats { get => Get<bool>(); set => Set(value); }
	public float SlatDistance { get => Get<float>(); set => Set(value); }
	public bool SlatsAlongX { get => Get<bool>(); set => Set(value); }
	public float SupportPinDistance { get => Get<float>(); set => Set(value); }
}

public class SheetHandlingSettings : SettingsView
{
	public SheetHandlingSettings() { }
	public SheetHandlingSettings(Dictionary<string, object> store) : base(store) { }
	public SheetHandlingSettings(ISettingsOwner owner) : base(owner) { }
	public bool CheckProcessingFrame { get => Get<bool>(); set => Set(value); }
	public ECorner LoadingCorner { get => Get<ECorner>(); set => Set(value); }
	public float MaxThicknessPeel { get => Get<float>(); set => Set(value); }
	public ECorner MeasureCorner { get => Get<ECorner>(); set => Set(value); }
	public float SheetOffsetX { get => Get<float>(); set => Set(value); }
	public float SheetOffsetY { get => Get<float>(); set => Set(value); }
	public float ShtLoadErrorAng { get => Get<float>(); set => Set(value); }
	public float ShtLoadErrorX { get => Get<float>(); set => Set(value); }
	public float ShtLoadErrorY { get => Get<float>(); set => Set(value); }
}

public class NestSettings : SettingsView
{
	public NestSettings() { }
	public NestSettings(Dictionary<string, object> store) : base(store) { }
	public NestSettings(ISettingsOwner owner) : base(owner) { }
	public bool LessNestPatterns { get => Get<bool>(); set => Set(value); }
	public bool LongPartsAcrossSlats { get => Get<bool>(); set => Set(value); }
	public bool NestInsideHoles { get => Get<bool>(); set => Set(value); }
	public ECorner NestStartCorner { get => Get<ECorner>(); set => Set(value); }
	public float PartGap { get => Get<float>(); set => Set(value); }
	public bool SpreadOutLastLayout { get => Get<bool>(); set => Set(value); }
	public bool SpreadOutPartsOnLayout { get => Get<bool>(); set => Set(value); }
}

public class SkeletonSettings : SettingsView
{
	public SkeletonSettings() { }
	public SkeletonSettings(Dictionary<string, object> store) : base(store) { }
	public SkeletonSettings(ISettingsOwner owner) : base(owner) { }
	public Margin2 SliceOvertravel { get => Get<Margin2>(); set => Set(value); }
	public bool CreateRemnantSheet { get => Get<bool>(); set => Set(value); }
	public float FinalCutXOffset { get => Get<float>(); set => Set(value); }
	public bool MarkRemainderSheet { get => Get<bool>(); set => Set(value); }
	public int MicrojointSpacingOnSliceCut { get => Get<int>(); set => Set(value); }
	public float MinRemnantSheetWidth { get => Get<float>(); set => Set(value); }
	public bool PreferRemSheetAlongLongDim { get => Get<bool>(); set => Set(value); }
	public bool SliceAtEnd { get => Get<bool>(); set => Set(value); }
	public float SliceJointGapPart { get => Get<float>(); set => Set(value); }
	public float SliceJointGapSheet { get => Get<float>(); set => Set(value); }
	public float SliceMeasureDist { get => Get<float>(); set => Set(value); }
	public float SlicePierceDistFromPart { get => Get<float>(); set => Set(value); }
	public bool SliceSheet { get => Get<bool>(); set => Set(value); }
	public float SliceSheetXSpacing { get => Get<float>(); set => Set(value); }
	public float SliceSheetYSpacing { get => Get<float>(); set => Set(value); }
	public bool StartSheetSliceCutOnSheet { get => Get<bool>(); set => Set(value); }
}

public class LayoutViewSettings : SettingsView
{
	public LayoutViewSettings() { }
	public LayoutViewSettings(Dictionary<string, object> store) : base(store) { }
	public LayoutViewSettings(ISettingsOwner owner) : base(owner) { }
	public bool ShowSequenceLines { get => Get<bool>(); set => Set(value); }
	public bool ShowSheetWorkingRanges { get => Get<bool>(); set => Set(value); }
	public bool ShowSlatPins { get => Get<bool>(); set => Set(value); }
}

public class LayoutSettings : SettingsView
{
	public LayoutSettings() { }
	public LayoutSettings(Dictionary<string, object> store) : base(store) { }
	public LayoutSettings(ISettingsOwner owner) : base(owner) { }
	public NestSettings Nest => new(Store);
	public SheetSettings Sheet => new(Store);
	public SheetHandlingSettings SheetHandling => new(Store);
	public SkeletonSettings Skeleton => new(Store);
	public WorkSupportSettings Support => new(Store);
}

public class LayoutOutputSettings : SettingsView
{
	public LayoutOutputSettings() { }
	public LayoutOutputSettings(Dictionary<string, object> store) : base(store) { }
	public LayoutOutputSettings(ISettingsOwner owner) : base(owner) { }
	public string CSVPathOfReleasedParts { get => Get<string>(); set => Set(value); }
	public string JobRepTemplate { get => Get<string>(); set => Set(value); }
	public string LayoutCodeDestination { get => Get<string>(); set => Set(value); }
	public string LayoutCodeProcessor { get => Get<string>(); set => Set(value); }
	public EUnit LayoutNCUnit { get => Get<EUnit>(); set => Set(value); }
	public string LayoutRepDestination { get => Get<string>(); set => Set(value); }
	public string LayoutRepProcessor { get => Get<string>(); set => Set(value); }
	public string LayoutRepTemplate { get => Get<string>(); set => Set(value); }
	public ERepFormat LayRepFormat { get => Get<ERepFormat>(); set => Set(value); }
	public bool OutputGeometryInNC { get => Get<bool>(); set => Set(value); }
	public bool UseTCWRITE { get => Get<bool>(); set => Set(value); }
}

public class LaserSeqSettings : SettingsView
{
	public LaserSeqSettings() { }
	public LaserSeqSettings(Dictionary<string, object> store) : base(store) { }
	public LaserSeqSettings(ISettingsOwner owner) : base(owner) { }
	public bool CutWithSingleHead { get => Get<bool>(); set => Set(value); }
	public bool HeadUpAtEndOfPartProg { get => Get<bool>(); set => Set(value); }
	public ELaserProcessSeq LaserProcessSeq { get => Get<ELaserProcessSeq>(); set => Set(value); }
	public ELaserSeq LaserSeq { get => Get<ELaserSeq>(); set => Set(value); }
	public float MaxHeadDownTraverseDist { get => Get<float>(); set => Set(value); }
	public bool MicrojointNestedHoles { get => Get<bool>(); set => Set(value); }
	public bool MovePiercePts { get => Get<bool>(); set => Set(value); }
	public bool MovePiercePtsForTipping { get => Get<bool>(); set => Set(value); }
	public float OvershootHeight { get => Get<float>(); set => Set(value); }
	public bool PrePiercePartwise { get => Get<bool>(); set => Set(value); }
	public float RouteAllowance { get => Get<float>(); set => Set(value); }
	public float RouteAllowanceTipping { get => Get<float>(); set => Set(value); }
	public bool RouteAroundHoles { get => Get<bool>(); set => Set(value); }
	public float RouteMaxPenalty { get => Get<float>(); set => Set(value); }
	public float RouteSmallHoleThreshold { get => Get<float>(); set => Set(value); }
	public bool SuppressGasBtwnParts { get => Get<bool>(); set => Set(value); }
}

public class LaserDBPageSettings : SettingsView
{
	public LaserDBPageSettings() { }
	public LaserDBPageSettings(Dictionary<string, object> store) : base(store) { }
	public LaserDBPageSettings(ISettingsOwner owner) : base(owner) { }
	public bool ApproachOverCenter { get => Get<bool>(); set => Set(value); }
	public EChooseCCBy ChooseCCBy { get => Get<EChooseCCBy>(); set => Set(value); }
	public bool CornerDwell { get => Get<bool>(); set => Set(value); }
	public float CornerDwellTime { get => Get<float>(); set => Set(value); }
	public bool InnerCCW { get => Get<bool>(); set => Set(value); }
	public ELaserProcessSeq LaserProcessSeq { get => Get<ELaserProcessSeq>(); set => Set(value); }
	public float MaxHeadDownTraverseDist { get => Get<float>(); set => Set(value); }
	public EPierce OpenContourPierce { get => Get<EPierce>(); set => Set(value); }
	public bool OuterCCW { get => Get<bool>(); set => Set(value); }
	public float PartGap { get => Get<float>(); set => Set(value); }
	public float ScrapGridAppLength { get => Get<float>(); set => Set(value); }
	public float StitchCutDist { get => Get<float>(); set => Set(value); }
	public float WirejointWidth { get => Get<float>(); set => Set(value); }
}

public class LaserConditionSettings : SettingsView
{
	public LaserConditionSettings(LaserCondition cc, LaserDBPage page) : base(cc) { }
	public LaserConditionSettings() { }
	public LaserConditionSettings(Dictionary<string, object> store) : base(store) { }
	public LaserConditionSettings(ISettingsOwner owner) : base(owner) { }
	public Sheaf.EAppType[] ApproachTypes { get => Get<Sheaf.EAppType[]>([]); set => Set(value); }
	public float AppAngle { get => Get<float>(); set => Set(value); }
	public float AppLength { get => Get<float>(); set => Set(value); }
	public float AppRadius { get => Get<float>(); set => Set(value); }
	public ECornerDetours CornerDetours { get => Get<ECornerDetours>(); set => Set(value); }
	public DRange CornerLoopingRadius { get => Get<DRange>(); set => Set(value); }
	public DRange CornerRoundingRadius { get => Get<DRange>(); set => Set(value); }
	public bool DwellAfterApproach { get => Get<bool>(); set => Set(value); }
	public float EscAngle { get => Get<float>(); set => Set(value); }
	public float EscLength { get => Get<float>(); set => Set(value); }
	public float EscRadius { get => Get<float>(); set => Set(value); }
	public float MinDistFromAppBaseToCorner { get => Get<float>(); set => Set(value); }
	public float NoCornerProcAngle { get => Get<float>(); set => Set(value); }
	public float NoPierceZone { get => Get<float>(); set => Set(value); }
	public EPierce Pierce { get => Get<EPierce>(); set => Set(value); }
	public float PreCutLength { get => Get<float>(); set => Set(value); }
	public float ReducedApp { get => Get<float>(); set => Set(value); }
}

public class IOSettings : SettingsView
{
	public IOSettings() { }
	public IOSettings(Dictionary<string, object> store) : base(store) { }
	public IOSettings(ISettingsOwner owner) : base(owner) { }
	/// <summary>Writes the settings to <data>/System/io.json.</summary>
	public void Save() => SaveTo(Path.Combine(FX.DataDir, "System", "io.json"));
	public void Load() => LoadFrom(Path.Combine(FX.DataDir, "System", "io.json"));
	public EUnit DXFUnit { get => Get<EUnit>(); set => Set(value); }
	public bool IGESviaHOOPS { get => Get<bool>(); set => Set(value); }

}
