/*
 * Wraps internal Flux cutting and settings objects in public classes. Each wrapper holds a
 * readonly reference to one inner object and reads or writes that object's state directly, so
 * every setter changes the inner object rather than a wrapper-owned copy. Wrappers are created
 * through static Wrap methods that return null for a null input, and TraceCut.Wrap picks the
 * PlineCut or MacroCut wrapper from the runtime type. PlineCut translates positions between a
 * public numbering, which counts the approach segments first, and the inner numbering, which
 * starts at the trace itself. Nested settings are exposed as new wrappers built on each access.
 */
using System;
using System.Linq;
using EAppType = Sheaf.EAppType;
using System.Collections.Generic;
using Flux;
using static System.Math;
namespace Flux.API {

    /// <summary>
    /// Public view of a cut that follows a traced path with an approach. Approach parameters go to
    /// the inner cut's Settings, and approach and trace geometry come from the inner trace data
    /// TD0.
    /// </summary>
    public unsafe class TraceCut : LaserPathCut {

        /// <summary>
        /// Inner cut every member of this wrapper reads from and writes to; set once by the
        /// constructor.
        /// </summary>
        internal readonly Flux.TraceCut Q4;

        public Pline AppPline {
      get { 

        // Yields null when there is no approach profile; otherwise a new Pline wrapper is built on
        // each read, so two reads give distinct objects.
        return this.Q4.TD0.AppProfile is null 
             ? null
             : new Pline( this.Q4.TD0.AppProfile);

      }
    }

        /// <summary>
        /// AppLength, AppRadius and AppAngle write straight into Q4.Settings, so a change is
        /// visible to anything else holding that settings object.
        /// </summary>
        public float AppLength {
            get { return Q4.Settings.AppLength; }
            set { Q4.Settings.AppLength = value; }
        }

        public float AppRadius {
            get { return Q4.Settings.AppRadius; }
            set { Q4.Settings.AppRadius = value; }
        }

        public float AppAngle {
            get { return Q4.Settings.AppAngle; }
            set { Q4.Settings.AppAngle = value; }
        }

        /// <summary>
        /// Returns only TD0's profile, so for a cut with several traces the remaining ones are
        /// missed.
        /// </summary>
        [Obsolete("There can be multiple traces per cut (in the case of bevel cutting). Use Traces property to walk through all traces.")]
        public Pline Trace { 
      get { 

        return this.Q4.TD0.Profile is null 
             ? null
             : new Pline( this.Q4.TD0.Profile);

      }
    }

        /// <summary>
        /// Deferred query: each enumeration walks TracesReal again and builds fresh Pline wrappers.
        /// </summary>
        public IEnumerable<Pline> Traces => this.Q4.TracesReal.Select(a => new Pline(a));

        public float WirejointWidth {
            // A new CutCAMSettings is built from Q4 on every get and set; the value lands wherever
            // that constructor binds, not in a field of this wrapper.
            get { return new Flux.CutCAMSettings(Q4).WirejointWidth; }
            set { new Flux.CutCAMSettings(Q4).WirejointWidth = value; }
        }

        protected internal TraceCut(Flux.TraceCut q):base(q) { 
            Q4 = q;
        }

        /// <summary>
        /// Returns only a subclass wrapper. Null gives null, and any inner type other than PlineCut
        /// or MacroCut throws.
        /// </summary>
        internal static TraceCut Wrap(Flux.TraceCut q) {
            if(q is null) return null;
            if(q is Flux.PlineCut pc) return PlineCut.Wrap(pc);
            if(q is Flux.MacroCut mc) return MacroCut.Wrap(mc);
            throw new Exception("Unmapped type " + q.GetType().FullName);
        }

        public override string ToString() => Q4.ToString();
        public override int GetHashCode() => Q4.GetHashCode();
        /// <summary>
        /// Equality is decided by Equals on the inner objects, not by wrapper identity, so
        /// separately built wrappers can compare equal.
        /// </summary>
        public override bool Equals(object obj) => 
            obj is TraceCut q && 
                q.Q.Equals(this.Q);



        /// <summary>
        /// Copies the inner approach base into a new Point2 on each read; changing the copy does
        /// not move the approach.
        /// </summary>
        public Point2 ApproachBase => new(Q4.ApproachBase);
        public bool EndJoint { get => Q4.EndJoint; set => Q4.EndJoint = value; }
        /// <summary>
        /// EndLie and StartLie are read-only here; only the inner cut sets them.
        /// </summary>
        public float EndLie => Q4.EndLie;
        public Sheaf.EPierce Pierce { get => Q4.Pierce; set => Q4.Pierce = value; }
        public short PierceDwell { get => Q4.PierceDwell; set => Q4.PierceDwell = value; }
        public float StartLie => Q4.StartLie;
    }

    /// <summary>
    /// Cut along a polyline. It adds cutting-condition (CC) changes and corner overrides, and
    /// shifts their positions by the number of approach segments.
    /// </summary>
    public unsafe class PlineCut : TraceCut {

        internal readonly Flux.PlineCut Q5;

        /// <summary>
        /// Offset between public and inner positions, 0 when there is no approach profile. A public
        /// Lie or TraceNode equals the inner value plus this count.
        /// </summary>
        public int AppSegmentCount => Q5.TD0.AppProfile?.Count 
                                                      ?? 0;

        /// <summary>
        /// Each change is converted to public numbering. For example, with two approach segments an
        /// inner Lie of 3.5 is reported as 5.5.
        /// </summary>
        public IEnumerable<CCChange> CCChanges => Q5.CCChanges.Select(a=>new CCChange(this,a));

        /// <summary>
        /// ToFx subtracts the approach count again, so a change read from CCChanges can be passed
        /// back unchanged.
        /// </summary>
        public void AddCCChange(CCChange ccc) => Q5.AddCCChange(ccc.ToFx(this));

        /// <summary>
        /// A CC change in public numbering: CCId takes effect from position Lie along approach plus
        /// trace.
        /// </summary>
        public struct CCChange:IComparable<CCChange> {
            public double Lie; public int CCId;

            internal CCChange(PlineCut pc, Flux.PlineCut.CCChange C) { 
                // Adds AppSegmentCount at the moment of wrapping. If the approach later gains or
                // loses segments, this value no longer matches the inner one.
                Lie = C.Lie + pc.AppSegmentCount;
                CCId = C.CCId;
            }

            /// <summary>
            /// Sorts by Lie, and Lie values that EQ judges equal are ordered by CCId. For example,
            /// (2.0, 5) sorts before (2.0, 7), and both sort before (3.0, 1).
            /// </summary>
            public int CompareTo(CCChange ot) => 
                Lie.EQ(ot.Lie)
                    ? CCId - ot.CCId
                    : Lie < ot.Lie ? -1 : 1;

            /// <summary>
            /// Equal only when the ids match and the positions are equal under EQ; plain == on the
            /// struct would compare Lie exactly.
            /// </summary>
            public bool EQ(CCChange ot) => 
                CCId == ot.CCId &&
                Lie.EQ(ot.Lie);

            /// <summary>
            /// Converts back to inner numbering. For example, a public Lie of 5.5 with two approach
            /// segments becomes 3.5.
            /// </summary>
            internal Flux.PlineCut.CCChange ToFx(PlineCut pc) => new(Lie-pc.AppSegmentCount, CCId);
        }


        /// <summary>
        /// TraceNode is shifted into public numbering, while Node is passed through unchanged.
        /// </summary>
        public IEnumerable<CornerData> Corners => Q5.Corners.Select(a=>new CornerData(this,a));
      
        /// <summary>
        /// The override is built with the inner cut's current Settings, and its TraceNode is
        /// converted back to inner numbering first.
        /// </summary>
        public void OverrideCornerTreatment(CornerData cd) => 
            this.Q5.AddCornerData(new Flux.CornerTreatmentOverride(cd.ToFx(this), Q5.Settings));

        public struct CornerData {
            public ECornerTreatment Treatment;
            public float Param;
            public short Node, TraceNode;

            /// <summary>
            /// Sets TraceNode equal to Node, without adding the approach count, and leaves Param at
            /// 0. Node is narrowed to short, so values outside the short range wrap.
            /// </summary>
            public CornerData(int node, ECornerTreatment treatment) { 
                TraceNode = Node = (short)node;
                Treatment = treatment;
                Param = 0;
            }

            internal CornerData(PlineCut pc, Flux.CornerData cd) {
                Treatment = cd.Treatment;
                Param = cd.Param;
                Node = cd.Node;
                // For example, an inner TraceNode of 4 with three approach segments becomes 7. The
                // sum is cast to short.
                TraceNode = (short)(pc.AppSegmentCount+cd.TraceNode);
            }

            public override string ToString() => $"Node:{Node} Treatment:{Treatment} Param:{Param.ToS(2)}";

            /// <summary>
            /// Reverses the shift applied when wrapping. Node and Param are copied as they are.
            /// </summary>
            internal Flux.CornerData ToFx(PlineCut pc) => 
                new() {Node=Node, Param= Param, Treatment=Treatment, TraceNode=(short)(TraceNode-pc.AppSegmentCount) };
        }

        /// <summary>
        /// A position still inside the approach, below AppSegmentCount after the shift, gets the
        /// cut's own CCId instead of a lookup. For example, lie 1.0 with two approach segments
        /// gives -1 and returns Q5.CCId, while lie 4.0 looks up inner position 2.0.
        /// </summary>
        public int GetCCAt(double lie) { 
            lie -= AppSegmentCount;
            if(lie < 0) return Q5.CCId;
            return this.Q5.GetCCAt(lie);
        }

        /// <summary>
        /// The node is passed unshifted, matching CornerData.Node rather than TraceNode.
        /// </summary>
        public bool IsCornerTreatmentOverriden(int node) => 
            this.Q5.IsCornerTreatmentOverriden(node);

        /// <summary>
        /// After the shift the position is narrowed to float, so the inner removal works at float
        /// precision.
        /// </summary>
        public void RemoveCCChanges(double lie) { 
            lie -= AppSegmentCount;
            this.Q5.RemoveCCChange((float)lie);
        }

        public bool RemoveCornerTreatmentOverride(int node) => 
            this.Q5.RemoveCornerOverride(node);

        protected internal PlineCut(Flux.PlineCut q):base(q) { 
            Q5 = q;
        }

        /// <summary>
        /// Null gives null; otherwise the wrapper is always a new instance.
        /// </summary>
        internal static PlineCut Wrap(Flux.PlineCut q) {
            if(q is null) return null;
            return new(q);
        }

                public override string ToString() => Q5.ToString();
                public override int GetHashCode() => Q5.GetHashCode();
                public override bool Equals(object obj) => obj is PlineCut q && q.Q.Equals(this.Q);
    
    }

    /// <summary>
    /// Public view of a scrap cut whose app length and grid size are read from and written to
    /// Q4.Settings.
    /// </summary>
    public unsafe class ScrapCut : LaserPathCut {

        internal readonly Flux.ScrapCut Q4;

        public float AppLength {
            get { return Q4.Settings.ScrapGridAppLength; }
            set { Q4.Settings.ScrapGridAppLength = value; }
        }

        public float GridSize {
            get { return Q4.Settings.ScrapGridSize; }
            set { Q4.Settings.ScrapGridSize = value; }
        }

        protected internal ScrapCut(Flux.ScrapCut q):base(q) { 
            Q4 = q;
        }

        internal static ScrapCut Wrap(Flux.ScrapCut q) {
            if(q is null) return null;
            return new(q);
        }

                public override string ToString() => Q4.ToString();
                public override int GetHashCode() => Q4.GetHashCode();
                public override bool Equals(object obj) => obj is ScrapCut q && q.Q.Equals(this.Q);
    
    }

    /// <summary>
    /// Public view of one cut on a sheet slice line. Most of its parameters are stored in a
    /// SkeletonSettings object built from the inner cut.
    /// </summary>
    public unsafe class SliceCut : LaserPathCut {

        /// <summary>
        /// Cache for Settings, filled on first use and reused for the life of this wrapper.
        /// </summary>
        private Flux.SkeletonSettings _skeletonSettings = null;

        internal readonly Flux.SliceCut Q4;

        public float MeasureDistance {
            get => this.Settings.SliceMeasureDist;
            set => this.Settings.SliceMeasureDist = value;
        }

        /// <summary>
        /// Returns a new Margin2 wrapper on each read. The setter stores the wrapper's inner value,
        /// so null input is not accepted.
        /// </summary>
        public Margin2 OvertravelDistance {
            get =>new Margin2(this.Settings.SliceOvertravel);
            set => this.Settings.SliceOvertravel = value.Q;
        }

        /// <summary>
        /// Wraps the slice line that owns this cut; each read builds a new SliceLine.
        /// </summary>
        public SliceLine Line => new SliceLine(Q4.Owner);

        public float WJointGapAtSheetEdge {
            get => this.Settings.SliceJointGapSheet;
            set => this.Settings.SliceJointGapSheet = value;
        }
        public float WJointGapAtPart {
            get => this.Settings.SliceJointGapPart;
            set => this.Settings.SliceJointGapPart = value;
        }

        public float AppLength {
            get => this.Settings.SlicePierceDistFromPart;
            set => this.Settings.SlicePierceDistFromPart = value;
        }

        /// <summary>
        /// Created lazily so that a wrapper which never touches slice parameters builds no
        /// SkeletonSettings. Every slice property routes through this one instance.
        /// </summary>
        private Flux.SkeletonSettings Settings {
            get {
                if(_skeletonSettings is null) _skeletonSettings = new(Q4);
                return _skeletonSettings;
            }
        }

        protected internal SliceCut(Flux.SliceCut q):base(q) { 
            Q4 = q;
        }

        internal static SliceCut Wrap(Flux.SliceCut q) {
            if(q is null) return null;
            return new(q);
        }

                public override string ToString() => Q4.ToString();
                public override int GetHashCode() => Q4.GetHashCode();
                public override bool Equals(object obj) => obj is SliceCut q && q.Q.Equals(this.Q);
      

        /// <summary>
        /// Unlike the other parameters, pierce mode is stored on the inner cut itself, not in the
        /// skeleton settings.
        /// </summary>
        public EPierce Pierce { get => Q4.Pierce; set => Q4.Pierce = value; }
    

    }     

    /// <summary>
    /// Public view of a line along which a sheet is sliced, with its geometry, its segments and the
    /// cuts tooled on them.
    /// </summary>
    public unsafe class SliceLine { 
        private Flux.SheetSliceAdapter.SliceLine Q;
        internal SliceLine(Flux.SheetSliceAdapter.SliceLine q) => Q = q;
        internal static SliceLine Wrap(Flux.SheetSliceAdapter.SliceLine q) => new SliceLine(q);

        /// <summary>
        /// Uses the constructor directly rather than Wrap, so each element is a new SliceCut with
        /// its own settings cache.
        /// </summary>
        public IEnumerable<SliceCut> Tooling => Q.SegmentTooling.Select(a => new SliceCut(a));
        public Point2 End => new Point2(Q.End);
        /// <summary>
        /// Reading gives a copy. Moving the line requires assigning a new Point2, because changing
        /// the returned copy has no effect.
        /// </summary>
        public Point2 Pt { get => new Point2(Q.Pt); set => Q.Pt = value.Q; }
        public Point2 Start => new Point2(Q.Start);
        public double Angle => Q.Angle;
        /// <summary>
        /// Only marks the inner line as suppressed; the line stays in its owner.
        /// </summary>
        public void Delete() => Q.Supressed = true;
        public bool FinalCut => Q.IsFinalCut;
        public void FlipDirection() => Q.FlipDirection();
        /// <summary>
        /// Each segment is wrapped in a new Pline on every enumeration.
        /// </summary>
        public IEnumerable<Pline> Segements => Q.Segments.Select(a=>new Pline(a));
    }


    /// <summary>
    /// Public view of the CAM settings for cutting. Scalars read and write the inner object, and
    /// the sub-settings are exposed as wrappers.
    /// </summary>
    public unsafe class CutCAMSettings {
        internal readonly Flux.CutCAMSettings Q;

        /// <summary>
        /// The getter returns a fresh array of wrappers, so editing its elements' slots does not
        /// change the settings. Assign a whole array to replace the rules.
        /// </summary>
        public FinishRule[] FinishRules 
            { get => Q.FinishRules.Select(a => new FinishRule(a)).ToArray();
              set => Q.FinishRules = value.Select(a => a.Q).ToArray(); }

        protected internal CutCAMSettings(Flux.CutCAMSettings q) => Q = q;
        internal static CutCAMSettings Wrap(Flux.CutCAMSettings q) {
            if(q is null) return null;
            return new CutCAMSettings(q);
        }

                public override string ToString() => Q.ToString();
                public override int GetHashCode() => Q.GetHashCode();
                /// <summary>
                /// Two wrappers are equal when their inner settings are equal, consistent with
                /// GetHashCode, which uses the same inner object.
                /// </summary>
                public override bool Equals(object obj) => 
                    obj is CutCAMSettings q ? q.Q.Equals(this.Q):false;
                    
  


  public float DistFromBendEnd { get => Q.DistFromBendEnd; set => Q.DistFromBendEnd = value; }

  public Flux.EBeltSortDir ElemSortDirection { get => Q.ElemSortDirection; set => Q.ElemSortDirection = value; }

  public Ice.ECorner ElemSortStart { get => Q.ElemSortStart; set => Q.ElemSortStart = value; }

  /// <summary>
  /// Laser, Layout, Outputs and View each build a new wrapper per access, or null when the inner
  /// part is null.
  /// </summary>
  public LaserCAMSettings Laser => LaserCAMSettings.Wrap(Q.Laser);

  public LayoutSettings Layout => LayoutSettings.Wrap(Q.Layout);

  public float MaxDipIntoSlats { get => Q.MaxDipIntoSlats; set => Q.MaxDipIntoSlats = value; }

  public short MaxMicrojoints { get => Q.MaxMicrojoints; set => Q.MaxMicrojoints = value; }

  public Flux.EMicrojointType MicrojointType { get => Q.MicrojointType; set => Q.MicrojointType = value; }

  public int NanoJointStability { get => Q.NanoJointStability; set => Q.NanoJointStability = value; }

  public LayoutOutputSettings Outputs => LayoutOutputSettings.Wrap(Q.Outputs);

  public Margin2 ShearedSheetMargins { get => new Margin2(Q.ShearedSheetMargins); set => Q.ShearedSheetMargins = value.Q; }

  public float SliceMeasureDist { get => Q.SliceMeasureDist; set => Q.SliceMeasureDist = value; }

  public Margin2 SliceOvertravel { get => new Margin2(Q.SliceOvertravel); set => Q.SliceOvertravel = value.Q; }

  public LayoutViewSettings View => LayoutViewSettings.Wrap(Q.View);

  public float WirejointSpacing { get => Q.WirejointSpacing; set => Q.WirejointSpacing = value; }

  public float WirejointWidth { get => Q.WirejointWidth; set => Q.WirejointWidth = value; }

    }



    /// <summary>
    /// Public view of laser CAM settings covering approach, escape, corner, pierce, marking, scrap
    /// and vaporization parameters, all stored on the inner object.
    /// </summary>
    public unsafe class LaserCAMSettings {
        internal readonly Flux.LaserCAMSettings Q;

        /// <summary>
        /// Only rules not flagged Disabled are included, in their stored order, and an empty array
        /// results when every rule is disabled.
        /// </summary>
        public string[] LaserMarkingExpressions =>Q.MarkingRules.Where(x=>!x.Disabled).Select(x=>x.TextExp).ToArray();

        protected internal LaserCAMSettings(Flux.LaserCAMSettings q) => Q = q;
        internal static LaserCAMSettings Wrap(Flux.LaserCAMSettings q) {
            if(q is null) return null;
            return new LaserCAMSettings(q);
        }

                public override string ToString() => Q.ToString();
                public override int GetHashCode() => Q.GetHashCode();
                public override bool Equals(object obj) => 
                    obj is LaserCAMSettings q ? q.Q.Equals(this.Q):false;
                    
  


  public float AppAngle { get => Q.AppAngle; set => Q.AppAngle = value; }

  public float AppLength { get => Q.AppLength; set => Q.AppLength = value; }

  public float AppRadius { get => Q.AppRadius; set => Q.AppRadius = value; }

  public float AppRadiusOverride { get => Q.AppRadiusOverride; set => Q.AppRadiusOverride = value; }

  public bool ApproachOverCenter { get => Q.ApproachOverCenter; set => Q.ApproachOverCenter = value; }

  /// <summary>
  /// Both directions copy the array, so editing the returned array does not change the settings.
  /// The cast in the setter maps to the same enum named by the alias.
  /// </summary>
  public EAppType[] ApproachTypes 
        { get => Q.ApproachTypes.Select(a => a).ToArray();
          set => Q.ApproachTypes = value.Select(a => (Sheaf.EAppType)a).ToArray(); }

  public bool BackCutOpenPlines { get => Q.BackCutOpenPlines; set => Q.BackCutOpenPlines = value; }

  public EChooseCCBy ChooseCCBy { get => Q.ChooseCCBy; set => Q.ChooseCCBy = value; }

  public ECornerDetours CornerDetours { get => Q.CornerDetours; set => Q.CornerDetours = value; }

  public bool CornerDwell { get => Q.CornerDwell; set => Q.CornerDwell = value; }

  public float CornerDwellTime { get => Q.CornerDwellTime; set => Q.CornerDwellTime = value; }

  public DRange CornerLoopingRadius { get => new DRange(Q.CornerLoopingRadius); set => Q.CornerLoopingRadius = value.Q; }

  public float CornerRadiusOverride { get => Q.CornerRadiusOverride; set => Q.CornerRadiusOverride = value; }

  public DRange CornerRoundingRadius { get => new DRange(Q.CornerRoundingRadius); set => Q.CornerRoundingRadius = value.Q; }

  public float CornerRoundingTolerance { get => Q.CornerRoundingTolerance; set => Q.CornerRoundingTolerance = value;}

  public ECornerTreatment CornerTreatmentOverride { get => Q.CornerTreatmentOverride; set => Q.CornerTreatmentOverride = value; }

  public bool DwellAfterApproach { get => Q.DwellAfterApproach; set => Q.DwellAfterApproach = value; }

  public float EscAngle { get => Q.EscAngle; set => Q.EscAngle = value; }

  public bool EscapeOn { get => Q.EscapeOn; set => Q.EscapeOn = value; }

  public float EscLength { get => Q.EscLength; set => Q.EscLength = value; }

  public float EscRadius { get => Q.EscRadius; set => Q.EscRadius = value; }

  public bool InnerCCW { get => Q.InnerCCW; set => Q.InnerCCW = value; }

  public bool MarkFormingFootprint { get => Q.MarkFormingFootprint; set => Q.MarkFormingFootprint = value; }

  /// <summary>
  /// The getter wraps each rule through TextMarkRule.Wrap. The setter stores null for any null
  /// entry and otherwise stores the wrapped rule's inner object.
  /// </summary>
  public API.TextMarkRule[] MarkingRules 
        { get => Q.MarkingRules.Select(TextMarkRule.Wrap).ToArray();
          set => Q.MarkingRules = value.Select(a => a?.Q).ToArray(); }

  public float MaxLoopingExtension { get => Q.MaxLoopingExtension; set => Q.MaxLoopingExtension = value; }

  public float MinDistFromAppBaseToCorner { get => Q.MinDistFromAppBaseToCorner; set => Q.MinDistFromAppBaseToCorner = value; }

  public float NoCornerProcAngle { get => Q.NoCornerProcAngle; set => Q.NoCornerProcAngle = value; }

  public float NoPierceZone { get => Q.NoPierceZone; set => Q.NoPierceZone = value; }

  public EPierce OpenContourPierce { get => Q.OpenContourPierce; set => Q.OpenContourPierce = value; }

  public EOpenPlineProcess OpenPlineProcess { get => Q.OpenPlineProcess; set => Q.OpenPlineProcess = value; }

  public bool OuterCCW { get => Q.OuterCCW; set => Q.OuterCCW = value; }

  public float PieLength { get => Q.PieLength; set => Q.PieLength = value; }

  public float PieRampDownLength { get => Q.PieRampDownLength; set => Q.PieRampDownLength = value; }

  public EPierce Pierce { get => Q.Pierce; set => Q.Pierce = value; }

  public DRange PieStrategyRange { get => new DRange(Q.PieStrategyRange); set => Q.PieStrategyRange = value.Q; }

  public float PieWaitTime { get => Q.PieWaitTime; set => Q.PieWaitTime = value; }

  public float PreCutLength { get => Q.PreCutLength; set => Q.PreCutLength = value; }

  public float ReducedApp { get => Q.ReducedApp; set => Q.ReducedApp = value; }

  public float ScrapGridAppLength { get => Q.ScrapGridAppLength; set => Q.ScrapGridAppLength = value; }

  public float ScrapGridSize { get => Q.ScrapGridSize; set => Q.ScrapGridSize = value; }

  /// <summary>
  /// Built on every access, so keeping the returned wrapper is no faster than reading this property
  /// again.
  /// </summary>
  public LaserSeqSettings Sequence => LaserSeqSettings.Wrap(Q.Sequence);

  public bool SlowerCCForConstrainedApproach 
        { get => Q.SlowerCCForConstrainedApproach; 
          set => Q.SlowerCCForConstrainedApproach = value; }

  public float StitchCutDist { get => Q.StitchCutDist; set => Q.StitchCutDist = value; }

  public bool TrimPartConcavities { get => Q.TrimPartConcavities; set => Q.TrimPartConcavities = value; }

  public bool UseAppRadiusFromLTT { get => Q.UseAppRadiusFromLTT; set => Q.UseAppRadiusFromLTT = value; }

  public bool UseCornerDataFromLTT { get => Q.UseCornerDataFromLTT; set => Q.UseCornerDataFromLTT = value; }

  public bool UsePieStrategy { get => Q.UsePieStrategy; set => Q.UsePieStrategy = value; }

  public bool UseTIOWhenNoIslands { get => Q.UseTIOWhenNoIslands; set => Q.UseTIOWhenNoIslands = value; }

  public Flux.EVaporization Vaporize { get => Q.Vaporize; set => Q.Vaporize = value; }

  public bool VaporizeMarking { get => Q.VaporizeMarking; set => Q.VaporizeMarking = value; }

  public float VaporizePtRadius { get => Q.VaporizePtRadius; set => Q.VaporizePtRadius = value; }
    }
}
