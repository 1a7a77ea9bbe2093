using System;
using System.Linq;
using EAppType = Sheaf.EAppType;


namespace Flux.API
{
    /// <summary>
    /// Sheet wrapper. Like every settings wrapper in this file, it forwards each property to the
    /// engine object, and equality and hashing follow that object.
    /// </summary>
    public class SheetSettings
    {
        internal readonly Flux.SheetSettings Q;

        protected internal SheetSettings( Flux.SheetSettings q )
        {
            Q = q;
        }

        /// <summary>
        /// The null check is inverted compared with the robot pose wrapper, but the result is the
        /// same: a null engine object gives null.
        /// </summary>
        internal static SheetSettings Wrap( Flux.SheetSettings q )
        {
            if( q is not null )
                return new SheetSettings( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is SheetSettings a && a.Q.Equals( Q );
        }

        /// <summary>
        /// NONE: Material has no grain.
        /// WIDTH: Grain runs along the width of the material, parallel with the Y axis of the sheet.
        /// LENGTH: Grain runs along the length of the material, parallel with the X axis of the sheet.
        /// </summary>
        public EGrain Grain
        {
            get { return Q.Grain; }
            set { Q.Grain = value; }
        }

        public Margin2 SheetMargin
        {
            // Each read builds a new Margin2 around the engine value. Edit the returned value and
            // assign it back for the change to reach the sheet.
            get { return new Margin2(Q.SheetMargin); }
            // Value.Q is read without a null check, so assigning null throws here if Margin2 is a
            // reference type.
            set { Q.SheetMargin = value.Q; }
        }

        /// <summary>
        /// The dimensions of the sheet.
        /// </summary>
        public Size2 SheetSize
        {
            // Reads and writes work the same way as SheetMargin. Assign a whole Size2 back;
            // changing the returned one alone does not update the sheet.
            get { return new Size2(Q.SheetSize); }
            set { Q.SheetSize = value.Q; }
        }
    }

    public class WorkSupportSettings
    {
        internal readonly Flux.WorkSupportSettings Q;

        protected internal WorkSupportSettings( Flux.WorkSupportSettings q )
        {
            Q = q;
        }

        internal static WorkSupportSettings Wrap( Flux.WorkSupportSettings q )
        {
            if( q is not null )
                return new WorkSupportSettings( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is WorkSupportSettings a && a.Q.Equals( Q );
        }

        /// <summary>
        /// e First pin offset along the edge of a piece.
        /// </summary>
        public float FirstPinOffset
        {
            get { return Q.FirstPinOffset; }
            set { Q.FirstPinOffset = value; }
        }

        /// <summary>
        /// Cushion thickness along the adge of the piece where a pin will be done.
        /// </summary>
        public float FirstSlatOffset
        {
            get { return Q.FirstSlatOffset; }
            set { Q.FirstSlatOffset = value; }
        }

        /// <summary>
        /// First pin offset and cushion thickness is used just for second slat, first slat is stays the same.
        /// </summary>
        public bool OffsetAlternateSlats
        {
            get { return Q.OffsetAlternateSlats; }
            set { Q.OffsetAlternateSlats = value; }
        }

        /// <summary>
        /// Distance from the center of the slat minus half of the slat thickness to the closest piece boundary (margin).
        /// </summary>
        public float SlatDistance
        {
            get { return Q.SlatDistance; }
            set { Q.SlatDistance = value; }
        }

        /// <summary>
        /// Determines whether slats are cut along the X or Y axis on the table.
        /// </summary>
        public bool SlatsAlongX
        {
            get { return Q.SlatsAlongX; }
            set { Q.SlatsAlongX = value; }
        }

        /// <summary>
        /// The distance between support pins, so pins don't overlap for machining.
        /// </summary>
        public float SupportPinDistance
        {
            get { return Q.SupportPinDistance; }
            set { Q.SupportPinDistance = value; }
        }
    }

    /// <summary>
    /// Wrapper for how sheets are loaded, measured and offset. Values pass straight to the engine
    /// with no range checks here.
    /// </summary>
    public class SheetHandlingSettings
    {
        internal readonly Flux.SheetHandlingSettings Q;

        protected internal SheetHandlingSettings( Flux.SheetHandlingSettings q )
        {
            Q = q;
        }

        internal static SheetHandlingSettings Wrap( Flux.SheetHandlingSettings q )
        {
            if( q is not null )
                return new SheetHandlingSettings( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is SheetHandlingSettings a && a.Q.Equals( Q );
        }

        /// <summary>
        /// Determines if cycle will pause for user input when the next processing frame is started and dash box constraints don't exist or
        /// there is not enough room to put a dash box in.
        /// </summary>
        public bool CheckProcessingFrame
        {
            get { return Q.CheckProcessingFrame; }
            set { Q.CheckProcessingFrame = value; }
        }

        /// <summary>
        /// The corner of the sheet to load sheet from. Use this to get sheets in reverse order without changing sheet coordinates.
        /// </summary>
        public ECorner LoadingCorner
        {
            get { return Q.LoadingCorner; }
            set { Q.LoadingCorner = value; }
        }

        /// <summary>
        /// If sheet thickness is higher than this, sheets will not be peeled off stack (off by default).
        /// </summary>
        public float MaxThicknessPeel
        {
            get { return Q.MaxThicknessPeel; }
            set { Q.MaxThicknessPeel = value; }
        }

        public ECorner MeasureCorner
        {
            get { return Q.MeasureCorner; }
            set { Q.MeasureCorner = value; }
        }

        public float SheetOffsetX
        {
            get { return Q.SheetOffsetX; }
            set { Q.SheetOffsetX = value; }
        }

        public float SheetOffsetY
        {
            get { return Q.SheetOffsetY; }
            set { Q.SheetOffsetY = value; }
        }

        public float ShtLoadErrorAng
        {
            get { return Q.ShtLoadErrorAng; }
            set { Q.ShtLoadErrorAng = value; }
        }

        public float ShtLoadErrorX
        {
            get { return Q.ShtLoadErrorX; }
            set { Q.ShtLoadErrorX = value; }
        }

        public float ShtLoadErrorY
        {
            get { return Q.ShtLoadErrorY; }
            set { Q.ShtLoadErrorY = value; }
        }
    }

    public class NestSettings
    {
        internal readonly Flux.NestSettings Q;

        protected internal NestSettings( Flux.NestSettings q )
        {
            Q = q;
        }

        internal static NestSettings Wrap( Flux.NestSettings q )
        {
            if( q is not null )
                return new NestSettings( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is NestSettings a && a.Q.Equals( Q );
        }

        public bool LessNestPatterns
        {
            get { return Q.LessNestPatterns; }
            set { Q.LessNestPatterns = value; }
        }

        public bool LongPartsAcrossSlats
        {
            get { return Q.LongPartsAcrossSlats; }
            set { Q.LongPartsAcrossSlats = value; }
        }

        public bool NestInsideHoles
        {
            get { return Q.NestInsideHoles; }
            set { Q.NestInsideHoles = value; }
        }

        public ECorner NestStartCorner
        {
            get { return Q.NestStartCorner; }
            set { Q.NestStartCorner = value; }
        }

        public float PartGap
        {
            get { return Q.PartGap; }
            set { Q.PartGap = value; }
        }

        public bool SpreadOutLastLayout
        {
            get { return Q.SpreadOutLastLayout; }
            set { Q.SpreadOutLastLayout = value; }
        }

        public bool SpreadOutPartsOnLayout
        {
            get { return Q.SpreadOutPartsOnLayout; }
            set { Q.SpreadOutPartsOnLayout = value; }
        }
    }

    public class SkeletonSettings
    {
        internal readonly Flux.SkeletonSettings Q;

        protected internal SkeletonSettings( Flux.SkeletonSettings q )
        {
            Q = q;
        }

        internal static SkeletonSettings Wrap( Flux.SkeletonSettings q )
        {
            if( q is not null )
                return new SkeletonSettings( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is SkeletonSettings a && a.Q.Equals( Q );
        }

        public bool CreateRemnantSheet
        {
            get { return Q.CreateRemnantSheet; }
            set { Q.CreateRemnantSheet = value; }
        }

        public float FinalCutXOffset
        {
            get { return Q.FinalCutXOffset; }
            set { Q.FinalCutXOffset = value; }
        }

        /// <summary>
        /// Marks the image of the sheet outline on the remainder sheet, a set of blocks showing the outline is created, if a second remainder sheet is created them those blocks
        /// become first remainder.
        /// </summary>
        public bool MarkRemainderSheet
        {
            get { return Q.MarkRemainderSheet; }
            set { Q.MarkRemainderSheet = value; }
        }

        public int MicrojointSpacingOnSliceCut
        {
            get { return Q.MicrojointSpacingOnSliceCut; }
            set { Q.MicrojointSpacingOnSliceCut = value; }
        }

        public float MinRemnantSheetWidth
        {
            get { return Q.MinRemnantSheetWidth; }
            set { Q.MinRemnantSheetWidth = value; }
        }

        public bool PreferRemSheetAlongLongDim
        {
            get { return Q.PreferRemSheetAlongLongDim; }
            set { Q.PreferRemSheetAlongLongDim = value; }
        }

        public bool SliceAtEnd
        {
            get { return Q.SliceAtEnd; }
            set { Q.SliceAtEnd = value; }
        }

        /// <summary>
        /// Distance between the center of a microjoint on the part, and the end of the slice cut.  If (SliceMeasureFromCorner is true and SliceJointSpanHole is false)
        /// and if a long slice cut is requried, then once the microjoint is cut, the end of the part will hit the slat.  In this case, move  slice cut start by this amount, 
        /// cut the rest and go back to the original location.  There will be a second joint left over, which at least avoid the part hitting the slat (and make application 
        /// of the skeleton description later easier).
        /// </summary>
        public float SliceJointGapPart
        {
            get { return Q.SliceJointGapPart; }
            set { Q.SliceJointGapPart = value; }
        }

        /// <summary>
        /// Distance between the center of a microjoint on the part, and the end of the slice cut.  If (SliceMeasureFromCorner is true and SliceJointSpanHole is false)
        /// and if a long slice cut is requried, then once the microjoint is cut, the end of the part will hit the slat.  In this case, move  slice cut start by this amount, 
        /// cut the rest and go back to the original location.  There will be a second joint left over, which at least avoid the part hitting the slat (and make application 
        /// of the skeleton description later easier).
        /// </summary>
        public float SliceJointGapSheet
        {
            get { return Q.SliceJointGapSheet; }
            set { Q.SliceJointGapSheet = value; }
        }

        /// <summary>
        /// Distance from last sheet corner where band cut microjoint and band ends will be created.
        /// </summary>
        public float SliceMeasureDist
        {
            get { return Q.SliceMeasureDist; }
            set { Q.SliceMeasureDist = value; }
        }

        /// <summary>
        /// Determines if slice box will be cut through by over this much. 
        /// </summary>
        public Margin2 SliceOvertravel
        {
            // A new Margin2 is built on every read. Write the whole value back to change the
            // overtravel.
            get { return new Margin2(Q.SliceOvertravel); }
            set { Q.SliceOvertravel = value.Q; }
        }

        /// <summary>
        /// The SlicePierceDistFromPart setting determines where, on a long slice cut near a part, the head stops cutting and then pierces.  If set to zero,
        /// the slice cut stops exactly at the part edge and then traverses while cutting to the piercing start point outside the nearby part.  If set to
        /// something small, like 10 mm, the cut will continue that many millimeters before the part edge and then traverse and pierce outside.  If you set SlicePierceDistFromPart
        /// to more than the mininum distance from a part to all long slice cuts, then the machine will be cutting non-stop until the end of all long slice cuts.
        /// </summary>
        public float SlicePierceDistFromPart
        {
            get { return Q.SlicePierceDistFromPart; }
            set { Q.SlicePierceDistFromPart = value; }
        }

        /// <summary>
        /// If true, each sheet must be separated into slices and later torch down will take each slice into a strip to minimize shordwells on the table. If false,
        /// no sheets are sliced.
        /// </summary>
        public bool SliceSheet
        {
            get { return Q.SliceSheet; }
            set { Q.SliceSheet = value; }
        }

        /// <summary>
        /// This entry will set up a width to spacing between slice cuts when SliceSheet is true and slices are created. This is typically wider then sharpest and
        /// V3DimSharpSliceCal || V1DimSharpSliceCal, which are calibration background used inside the machine. This setting should be no less then final slice cut width plus torch width.
        /// </summary>
        public float SliceSheetXSpacing
        {
            get { return Q.SliceSheetXSpacing; }
            set { Q.SliceSheetXSpacing = value; }
        }

        /// <summary>
        /// This entry will set up a width to spacing between slice cuts when SliceSheet is true and slices are created. This is typically wider then sharpest and
        /// V3DimSharpSliceCal || V1DimSharpSliceCal, which are calibration background used inside the machine. This setting should be no less then final slice cut width plus torch width.
        /// </summary>
        public float SliceSheetYSpacing
        {
            get { return Q.SliceSheetYSpacing; }
            set { Q.SliceSheetYSpacing = value; }
        }

        /// <summary>
        /// The cutting starts when the cutting head is exactly on the sheet surface. This eliminates initial extra long cutting pass above the sheet.
        /// </summary>
        public bool StartSheetSliceCutOnSheet
        {
            get { return Q.StartSheetSliceCutOnSheet; }
            set { Q.StartSheetSliceCutOnSheet = value; }
        }
    }

    public class LayoutViewSettings
    {
        internal readonly Flux.LayoutViewSettings Q;

        protected internal LayoutViewSettings( Flux.LayoutViewSettings q )
        {
            Q = q;
        }

        internal static LayoutViewSettings Wrap( Flux.LayoutViewSettings q )
        {
            if( q is not null )
                return new LayoutViewSettings( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is LayoutViewSettings a && a.Q.Equals( Q );
        }

        /// <summary>
        /// Determines if the order in which operations within a layout are performed are annotated on the layout as lines with turning points along the way.
        /// </summary>
        public bool ShowSequenceLines
        {
            get { return Q.ShowSequenceLines; }
            set { Q.ShowSequenceLines = value; }
        }

        public bool ShowSheetWorkingRanges
        {
            get { return Q.ShowSheetWorkingRanges; }
            set { Q.ShowSheetWorkingRanges = value; }
        }

        /// <summary>
        /// Determines if small boxes representing the slat pins are included in the background of the layout. Once the slats are aligned, these boxes specify where
        /// the pins will be and where the holds have to be drilled on the slat. When this entity is off, no pin needs to be aligned for slat holes, but the pins have
        /// to be done by hand.
        /// </summary>
        public bool ShowSlatPins
        {
            get { return Q.ShowSlatPins; }
            set { Q.ShowSlatPins = value; }
        }
    }

    /// <summary>
    /// Groups the layout sub-settings. Each getter wraps the engine child again on every call, so
    /// the returned objects are new wrappers that are equal but not identical.
    /// </summary>
    public class LayoutSettings
    {
        internal readonly Flux.LayoutSettings Q;

        protected internal LayoutSettings( Flux.LayoutSettings q )
        {
            Q = q;
        }

        internal static LayoutSettings Wrap( Flux.LayoutSettings q )
        {
            if( q is not null )
                return new LayoutSettings( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is LayoutSettings a && a.Q.Equals( Q );
        }

        /// <summary>
        /// Gives null when the engine has no nest settings. The same holds for the other child
        /// getters below.
        /// </summary>
        public NestSettings Nest
        {
            get { return NestSettings.Wrap( Q.Nest ); }
        }

        public SheetSettings Sheet
        {
            get { return SheetSettings.Wrap( Q.Sheet ); }
        }

        public SheetHandlingSettings SheetHandling
        {
            get { return SheetHandlingSettings.Wrap( Q.SheetHandling ); }
        }

        public SkeletonSettings Skeleton
        {
            get { return SkeletonSettings.Wrap( Q.Skeleton ); }
        }

        public WorkSupportSettings Support
        {
            get { return WorkSupportSettings.Wrap( Q.Support ); }
        }
    }

    /// <summary>
    /// Output destinations and formats. Strings are stored as given, and any substitution patterns
    /// are resolved by the engine when used, not here.
    /// </summary>
    public class LayoutOutputSettings
    {
        internal readonly Flux.LayoutOutputSettings Q;

        protected internal LayoutOutputSettings( Flux.LayoutOutputSettings q )
        {
            Q = q;
        }

        internal static LayoutOutputSettings Wrap( Flux.LayoutOutputSettings q )
        {
            if( q is not null )
                return new LayoutOutputSettings( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is LayoutOutputSettings a && a.Q.Equals( Q );
        }

        /// <summary>
        /// Specifies the path to, or name of, a file/printer where data about which parts were released by the last propagation will be saved (in csv format).
        /// </summary>
        public string CSVPathOfReleasedParts
        {
            get { return Q.CSVPathOfReleasedParts; }
            set { Q.CSVPathOfReleasedParts = value; }
        }

        /// <summary>
        /// The path to the jobrep template that will be used to create a jobrep. This may contain substitution patterns which will be resoved when used.
        /// </summary>
        public string JobRepTemplate
        {
            get { return Q.JobRepTemplate; }
            set { Q.JobRepTemplate = value; }
        }

        /// <summary>
        /// Specifies the path to, or name of, the file/printer where the data destined for the NC will go. This may contain substitution patterns which will be resoved when used.
        /// </summary>
        public string LayoutCodeDestination
        {
            get { return Q.LayoutCodeDestination; }
            set { Q.LayoutCodeDestination = value; }
        }

        /// <summary>
        /// If empty, the data will just be placed (as-is) at the 'LayoutRepDestination'.
        /// Otherwise, it can be set to 'command', in which case the 'LayoutRepDestination' will be interpreted as a command to be executed, or the full path to a script/executable
        /// that will be invoked with the 'LayoutRepDestination'.
        /// If executing a command or script, the full path of the NC file will be passed in as the first parameter.
        /// </summary>
        public string LayoutCodeProcessor
        {
            get { return Q.LayoutCodeProcessor; }
            set { Q.LayoutCodeProcessor = value; }
        }

        /// <summary>
        /// The units for NC export
        /// </summary>
        public EUnit LayoutNCUnit
        {
            get { return Q.LayoutNCUnit; }
            set { Q.LayoutNCUnit = value; }
        }

        /// <summary>
        /// Specifies the path to, or name of, the file/printer where the data destined for the report will go. This may contain substitution patterns which will be resoved when used.
        /// </summary>
        public string LayoutRepDestination
        {
            get { return Q.LayoutRepDestination; }
            set { Q.LayoutRepDestination = value; }
        }

        /// <summary>
        /// If empty, the report data will just be placed (as-is) at the 'LayoutRepDestination'.
        /// Otherwise, it can be set to 'command', in which case the 'LayoutRepDestination' will be interpreted as a command to be executed, or the full path to a script/executable
        /// that will be invoked with the 'LayoutRepDestination'.
        /// If executing a command or script, the full path of the NC file will be passed in as the first parameter.
        /// </summary>
        public string LayoutRepProcessor
        {
            get { return Q.LayoutRepProcessor; }
            set { Q.LayoutRepProcessor = value; }
        }

        /// <summary>
        /// The path to the report template that will be used to create a layout report. This may contain substitution patterns which will be resoved when used.
        /// </summary>
        public string LayoutRepTemplate
        {
            get { return Q.LayoutRepTemplate; }
            set { Q.LayoutRepTemplate = value; }
        }

        /// <summary>
        /// Controls the format of the contents of a report. Plain text or XML. This setting has no effect on a jobrep.
        /// </summary>
        public ERepFormat LayRepFormat
        {
            get { return Q.LayRepFormat; }
            set { Q.LayRepFormat = value; }
        }

        /// <summary>
        /// Setting this flag to true, specifies that the geometry at the vertices is output to the NC data file. This can be very useful for making sure 
        /// that the NC-program being generated matches the geometry and process table settings, to allow the NC file to be trusted. By default this is false, 
        /// which means the path in the NC file directly corresponds to the apply time stamps. Caution: Setting this to true requires the NC Post-Processor 
        /// to output motion commands for each vertex of the path, which will make the NC file much larger and slower to process. For this reason it is 
        /// recommended to output with this command turned off so reliable output data is created, but just to verify when required with this turned on.
        /// </summary>
        public bool OutputGeometryInNC
        {
            get { return Q.OutputGeometryInNC; }
            set { Q.OutputGeometryInNC = value; }
        }

        /// <summary>
        /// The TCWRITE command is used to display output text for Valdano Lasers.
        /// </summary>
        [Obsolete( "Use LaserText.Type instead to configure the NC output type of markings for Valdano Lasers." )]
        public bool UseTCWRITE
        {
            get { return Q.UseTCWRITE; }
            set { Q.UseTCWRITE = value; }
        }
    }

    public class LaserSeqSettings
    {
        internal readonly Flux.LaserSeqSettings Q;

        protected internal LaserSeqSettings( Flux.LaserSeqSettings q )
        {
            Q = q;
        }

        internal static LaserSeqSettings Wrap( Flux.LaserSeqSettings q )
        {
            if( q is not null )
                return new LaserSeqSettings( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is LaserSeqSettings a && a.Q.Equals( Q );
        }

        public bool CutWithSingleHead
        {
            get { return Q.CutWithSingleHead; }
            set { Q.CutWithSingleHead = value; }
        }

        /// <summary>
        /// By default, the head remains down after a part program is completed. This carries the head above the material while the machinery moves it to the shuttle.
        /// </summary>
        public bool HeadUpAtEndOfPartProg
        {
            get { return Q.HeadUpAtEndOfPartProg; }
            set { Q.HeadUpAtEndOfPartProg = value; }
        }

        /// <summary>
        /// Specifies the LASER cut sequences (EProcessSeq)
        /// </summary>
        public ELaserProcessSeq LaserProcessSeq
        {
            get { return Q.LaserProcessSeq; }
            set { Q.LaserProcessSeq = value; }
        }

        /// <summary>
        /// Specifies the LASER part program sequences (EPPSeq)
        /// </summary>
        public ELaserSeq LaserSeq
        {
            get { return Q.LaserSeq; }
            set { Q.LaserSeq = value; }
        }

        public float MaxHeadDownTraverseDist
        {
            get { return Q.MaxHeadDownTraverseDist; }
            set { Q.MaxHeadDownTraverseDist = value; }
        }

        public bool MicrojointNestedHoles
        {
            get { return Q.MicrojointNestedHoles; }
            set { Q.MicrojointNestedHoles = value; }
        }

        /// <summary>
        /// This option allows pierce points that are sort of stranded by neighboring slice kerf to be moved and re-attached to cutting paths. If set false,
        /// the catch in prox. of SliceAvoidDist will cause the starranded piercing point to be assumed pierced, in which case the computer will try to locate a cutting
        /// path to the part and not make a move. (see app notes).
        /// </summary>
        public bool MovePiercePts
        {
            get { return Q.MovePiercePts; }
            set { Q.MovePiercePts = value; }
        }

        public bool MovePiercePtsForTipping
        {
            get { return Q.MovePiercePtsForTipping; }
            set { Q.MovePiercePtsForTipping = value; }
        }

        public float OvershootHeight
        {
            get { return Q.OvershootHeight; }
            set { Q.OvershootHeight = value; }
        }

        public bool PrePiercePartwise
        {
            get { return Q.PrePiercePartwise; }
            set { Q.PrePiercePartwise = value; }
        }

        /// <summary>
        /// Determines it the machine will maintain a distance of RouteAllowance from side of slice kerfs instead of through cutting slice boxes to co to nearby part.
        /// </summary>
        public float RouteAllowance
        {
            get { return Q.RouteAllowance; }
            set { Q.RouteAllowance = value; }
        }

        public float RouteAllowanceTipping
        {
            get { return Q.RouteAllowanceTipping; }
            set { Q.RouteAllowanceTipping = value; }
        }

        /// <summary>
        /// Determines it the machine will maintain a distance of RouteAllowance from side of slice kerfs (or other ocmputed void regions, like part hole in the skeleton) 
        /// instead of through cutting path boxes to co to nearby part.
        /// </summary>
        public bool RouteAroundHoles
        {
            get { return Q.RouteAroundHoles; }
            set { Q.RouteAroundHoles = value; }
        }

        public float RouteMaxPenalty
        {
            get { return Q.RouteMaxPenalty; }
            set { Q.RouteMaxPenalty = value; }
        }

        /// <summary>
        /// The fraction of RouteAllowance by radius below which the detour is not made.
        /// </summary>
        public float RouteSmallHoleThreshold
        {
            get { return Q.RouteSmallHoleThreshold; }
            set { Q.RouteSmallHoleThreshold = value; }
        }

        /// <summary>
        /// The option prmits continuous movement of the torch from hole to hole without lowering since path programs segment themselves by the cutting power
        /// specified by the user in process table portal. Setting this to false ovverides that process portal needs and allows uninterrupted jump from hole to hole even 
        /// while cut power is shut off.
        /// </summary>
        public bool SuppressGasBtwnParts
        {
            get { return Q.SuppressGasBtwnParts; }
            set { Q.SuppressGasBtwnParts = value; }
        }
    }

    /// <summary>
    /// Per-page laser database settings. LaserProcessSeq, MaxHeadDownTraverseDist and PartGap share
    /// names with members of other wrappers but are separate engine values.
    /// </summary>
    public class LaserDBPageSettings
    {
        internal readonly Flux.LaserDBPageSettings Q;

        protected internal LaserDBPageSettings( Flux.LaserDBPageSettings q )
        {
            Q = q;
        }

        internal static LaserDBPageSettings Wrap( Flux.LaserDBPageSettings q )
        {
            if( q is not null )
                return new LaserDBPageSettings( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is LaserDBPageSettings a && a.Q.Equals( Q );
        }

        public bool ApproachOverCenter
        {
            get { return Q.ApproachOverCenter; }
            set { Q.ApproachOverCenter = value; }
        }

        public EChooseCCBy ChooseCCBy
        {
            get { return Q.ChooseCCBy; }
            set { Q.ChooseCCBy = value; }
        }

        public bool CornerDwell
        {
            get { return Q.CornerDwell; }
            set { Q.CornerDwell = value; }
        }

        public float CornerDwellTime
        {
            get { return Q.CornerDwellTime; }
            set { Q.CornerDwellTime = value; }
        }

        public bool InnerCCW
        {
            get { return Q.InnerCCW; }
            set { Q.InnerCCW = value; }
        }

        /// <summary>
        /// This entry allows user to switch edges and holes inside of parts and to cut holes, then the cut path loops into the part boundaries.
        /// </summary>
        public ELaserProcessSeq LaserProcessSeq
        {
            get { return Q.LaserProcessSeq; }
            set { Q.LaserProcessSeq = value; }
        }

        /// <summary>
        /// Determines the longest traverse allowed while in head down mode.
        /// </summary>
        public float MaxHeadDownTraverseDist
        {
            get { return Q.MaxHeadDownTraverseDist; }
            set { Q.MaxHeadDownTraverseDist = value; }
        }

        /// <summary>
        /// The formats are (EOpenContPierce):
        /// kPierceOnlyAtCornerlessApps - allows untapped cutting of corners at the connect reduced coutours created by High and Laser corner accuracy settings.
        /// kOpenCutAllApps - allows all cuts to start at the approach, but the pierce will be made at the open contour pierce location while cutting.
        /// kPierceAllApps - Makes all pierces at the open contour location, regardless of HighAccurace or LaserAccuracy setting.
        /// </summary>
        public EPierce OpenContourPierce
        {
            get { return Q.OpenContourPierce; }
            set { Q.OpenContourPierce = value; }
        }

        public bool OuterCCW
        {
            get { return Q.OuterCCW; }
            set { Q.OuterCCW = value; }
        }

        public float PartGap
        {
            get { return Q.PartGap; }
            set { Q.PartGap = value; }
        }

        /// <summary>
        /// Determines the distance from approach surface to the center of head.
        /// </summary>
        public float ScrapGridAppLength
        {
            get { return Q.ScrapGridAppLength; }
            set { Q.ScrapGridAppLength = value; }
        }

        public float StitchCutDist
        {
            get { return Q.StitchCutDist; }
            set { Q.StitchCutDist = value; }
        }

        public float WirejointWidth
        {
            get { return Q.WirejointWidth; }
            set { Q.WirejointWidth = value; }
        }
    }

    /// <summary>
    /// Cutting-condition settings. Apart from the approach type list, every member forwards
    /// directly to the engine.
    /// </summary>
    public class LaserConditionSettings
    {
        internal readonly Flux.LaserConditionSettings Q;

        protected internal LaserConditionSettings( Flux.LaserConditionSettings q )
        {
            Q = q;
        }

        internal static LaserConditionSettings Wrap( Flux.LaserConditionSettings q )
        {
            if( q is not null )
                return new LaserConditionSettings( q );

            return null;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is LaserConditionSettings a && a.Q.Equals( Q );
        }

        /// <summary>
        /// The units for these entries are (EUnit):
        /// kAngle - approach angle in degrees.
        /// kDistance - length from the bottom of approach to the vertex.
        /// </summary>
        public float AppAngle
        {
            get { return Q.AppAngle; }
            set { Q.AppAngle = value; }
        }

        /// <summary>
        /// The units for AppLength are (EUnit):
        /// kAngle - approach angle in degrees.
        /// kDistance - length from the bottom of approach to the vertex.
        /// </summary>
        public float AppLength
        {
            get { return Q.AppLength; }
            set { Q.AppLength = value; }
        }

        /// <summary>
        /// If approach type is kArc, Determines the Radius of the Arc.
        /// </summary>
        public float AppRadius
        {
            get { return Q.AppRadius; }
            set { Q.AppRadius = value; }
        }

        /// <summary>
        /// The valid approach types are (EAppType):
        /// kNone - no approach.
        /// kConstVelDecel - constance velocity and decerate before reaching approach base.
        /// kConstVelAccel - at approach base, accelerate up to the maximum speed as defined by process selection.
        /// kArc - circular approach.
        /// kTaperedArc -circular approach that has a constant velocity phase, and varying velocity phases at the beginning and end.
        /// kBackupConstVel - head walks back cutting, no approach, thin ligament is cut before the approach is ramped down to zero and head is turned off.
        /// kBackupArc - same as backup const velocity but head is curved around the end to be cut forming a semi-circular end.
        /// kBackupTaper - same as backup tapered, but the backup distance is replaced by approach set in the portal.
        /// </summary>
        public EAppType[] ApproachTypes
        {
            // Each read converts element by element into a new array. Changing an element of the
            // result does not reach the engine; assign the whole array back.
            get { return Q.ApproachTypes.Select<Sheaf.EAppType, EAppType>( a => a ).ToArray(); }
            // A null array throws inside Select, so it is never passed on as null. Every element
            // is converted to the engine enum before it is stored.
            set { Q.ApproachTypes = value.Select<EAppType, Sheaf.EAppType>( a => a ).ToArray(); }
        }

        public ECornerDetours CornerDetours
        {
            get { return Q.CornerDetours; }
            set { Q.CornerDetours = value; }
        }

        public DRange CornerLoopingRadius
        {
            // Built afresh on every read. Assign a DRange back to change the looping radius range.
            get { return new DRange(Q.CornerLoopingRadius); }
            set { Q.CornerLoopingRadius = value.Q; }
        }

        public DRange CornerRoundingRadius
        {
            get { return new DRange(Q.CornerRoundingRadius); }
            set { Q.CornerRoundingRadius = value.Q; }
        }

        /// <summary>
        /// If true, will stop the head after the approach is complete, it will pause the time specified in DwellAfterAprroachTime.
        /// </summary>
        public bool DwellAfterApproach
        {
            get { return Q.DwellAfterApproach; }
            set { Q.DwellAfterApproach = value; }
        }

        /// <summary>
        /// Angle (degrees)
        /// </summary>
        public float EscAngle
        {
            get { return Q.EscAngle; }
            set { Q.EscAngle = value; }
        }

        /// <summary>
        /// Distance (mm)
        /// </summary>
        public float EscLength
        {
            get { return Q.EscLength; }
            set { Q.EscLength = value; }
        }

        /// <summary>
        /// Radius (mm)
        /// </summary>
        public float EscRadius
        {
            get { return Q.EscRadius; }
            set { Q.EscRadius = value; }
        }

        /// <summary>
        /// If the approach distance is modified by per part constraints, this entry determines the shortest approach for which the reduction is to be accepted. 
        /// If proposed constrained reduction is shorter than this entry, remainder of the adjustment is made by shortening the cut before the corner, 
        /// but not to less then NoCornerProcessAngle.
        /// </summary>
        public float MinDistFromAppBaseToCorner
        {
            get { return Q.MinDistFromAppBaseToCorner; }
            set { Q.MinDistFromAppBaseToCorner = value; }
        }

        public float NoCornerProcAngle
        {
            get { return Q.NoCornerProcAngle; }
            set { Q.NoCornerProcAngle = value; }
        }

        /// <summary>
        /// When the head is within this distance of a pre cut it will ignore the pierce. This is useful for small holes that do not need a swath to stitch
        /// the ends of the cut together.
        /// </summary>
        public float NoPierceZone
        {
            get { return Q.NoPierceZone; }
            set { Q.NoPierceZone = value; }
        }

        /// <summary>
        /// The valid Pierce types are (EPierce):
        /// kPtsCutWithApp  - the pre cut shares the approach, so the cut will be ramped down from the approach end.
        /// kPtsCutContig   - the pre cut spans the approach distance, so the cut will continue to the full power after the approach.
        /// kPtsRapid       - a rapid will be taken to the approach start, the torch will be on before the approach starts and ramping off from the approach end.
        /// kPtsNoCut       - an arc segment on the path which is not cut (no power applied) which connects to the approach start.
        /// kPtsNoCutContig - an arc segment not cut (no power applied) from the arc center to the connect end of the arc.
        /// </summary>
        public EPierce Pierce
        {
            get { return Q.Pierce; }
            set { Q.Pierce = value; }
        }

        /// <summary>
        /// This entry sets up and optional length from the cutting pierce to the approach ramp which will be cut by the cutting tool after piercing, before the approach ramp.
        /// This is sometimes done to reduce disturbance at the cut start.
        /// </summary>
        public float PreCutLength
        {
            get { return Q.PreCutLength; }
            set { Q.PreCutLength = value; }
        }

        /// <summary>
        /// If the per part constraints call for reducing the approach length, this entry decides if portal spec (by turning this on) or per-part constraint (by turning this off)
        /// will be allowed.
        /// </summary>
        public float ReducedApp
        {
            get { return Q.ReducedApp; }
            set { Q.ReducedApp = value; }
        }
    }
}
