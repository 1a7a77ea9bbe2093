using System;

namespace Flux.API
{
	/// <summary>
	/// Members are not listed in bit order, so check the hex values, not the position, before
	/// adding a new bit. Default is 0, meaning no option.
	/// </summary>
	[Flags]
	public enum EDoFlags: ulong
	{
		KeepSetups= 0x1L,
		KeepSequence= 0x2L,
		Incremental= 0x4L,
		IgnoreOverbendCrash= 0x8L, // Default: cause unfolding error
		DontMergeSetups= 0x10L, // Use this to get size/part optimized setups
		  DontUseExistingSetups = 0x20L,
		DropAllTooling= 0x2000000L, // DROP_ALL_TOOLING

		HonorFlatSize= 0x100L,  // Overbend = same flat, but incurs predefined extra cost for the vacuum pads handling the previous bends
		Honor3DSize= 0x200L,  // Not Honor FlatSize=  incurs minimal extra cost during the flat unfolding in case of overbends
		NoGAPAdjust= 0x400L,  // Use flat size / 3D size
		
		NoACB= 0x2000L,
		IgnoreToolHints= 0x4000L,
		Ignore2DSeq= 0x10000L,
		AlignAfterUnfold= 0x8000L,
		NeverFlipDrawing= 0x80000L,  // do not flip the unfolded drawing about Y-axis

		FirstCut= 0x20000L,  // Cut all sheets the same way in case a job is not 1 :1
		NoZBend= 0x200000L,

		PrepareForFold= 0x40L, // Need to call Fold to complete bending, DO(file);/DO_INTERNAL(module) only
		ShallowThicken= 0x40000L,
		Interactive= 0x80L, // Need the Bendvalues PF,0[; default is PI,0
		Quiet= 0x0800L, // No chatter goes to Flux.Base.DoInternal() - chatter wil stay within machines framework
		ForceKFactor= 0x1000L, // Overrides mtl.GetKFactor for the bends
		NoMatlCheck= 0x1000000L, // Ignore the mismatches of material/thickness of the parts fed into a job

		/// <summary>
		/// A mask over HonorFlatSize, Honor3DSize and NoGAPAdjust (0x100|0x200|0x400=0x700). Test
		/// it with a mask, not equality, to read the GAP choice.
		/// </summary>
		GAPStrategy= 0x700L,
		UpdateSeqNo= 0x100000L, // name part in a job by seq number
		UseModelCS= 0x400000L, // To override the part's CS within a job
		KeepBendAid= 0x20000000L, // Don't reset the bendaid database

		Recursing= 0x800000L,
		OnlySplShapes= 0x4000000L,
		SuppressFinishingRules= 0x8000000L,
		ShearedSheet= 0x10000000L,
		DontUseBoostToolList= 0x40000000L,

		Default= 0
	}

	/// <summary>
	/// Values are positional. Inserting or removing a phase shifts every later number, including
	/// Last.
	/// </summary>
	public enum EFPhase
	{
		Insert,
		Recenter,
		Insert0,
		GripperGrip,
		GripperBackForGaugeRetract,
		GripperOutAfterCentering,
		BGRetract,
		SplitJaw,
		PackJaw,
		FullPack,
		PackForHem,
		UnpackAfterHem,
		GripInFor7KBG,
		GripInToFolding,
		HornRetract,
		HornRetractENWIn,
		HornExtend,
		HornExtendENWIn,
		JawClamp,
		BladeRetractPreZBW,
		BladeBeforeENWRadius,
		BackForZBWEngage,
		ZBWBladeSlideEngage,
		ForwardAfterZBWEngage,
		ZBWBladeSlideReposition,
		BladeHome,
		BackForZBWDisengage,
		ZBWBladeSlideDisengage,
		ForwardAfterZBWDisengage,
		PartBladeAvoid,
	  	ENWInForPrebend,
		ENWBackAfterPrebend,
		ENWPrebend,
		BladeTouch,
		Fold,
		BladeTouchResetAirgap,
		FoldResetAirgap,
		OtherBladeTouch,
		BladeTouchXFeed,
		GripperIn2,
		PrepareForACB,
		BeginACB,
		ScanACB,
		EndACB,
		ReturnAfterACB,
		FoldAfterACB,
		FoldSecondHalf,
		FoldSecondHalfXFeed,
		OtherBladeRetract,
		BladeRetractXFeed,
		BladeRetract,
		BladeRetractResetAirgap,
		BladeLiftAfterBend,
		GripInToClearJaw,
		JawOpenExtractRoute,
		Extricate,
		Extricate1,
		Extricate2,
		Extricate3,
		Extricate4,
		Extricate5,
		Extricate6,
		Extricate7,
		GripInAtSideEnd,
		GripInToAllowJawUngrip,
		JawUngrip,
		JawUngripBladeFixed,
		JawRegrip,
		JawOpen,
		JawOpenBladeFixed,
		JawOpenManualExtract,
		JawOpen3,
		JawToHemOpen,
		JawOpenAfterHem,
		GripInAfterHeelHem,
		JawCloseAfterHeelHem,
		GripOutForHem,
		JawToHemTouch,
		GripInToHeelHem,
		JawToHemClose,
		GripperLift,
		GripperOut,
		GripperOut3,
		ManualExtract,
		PartRotate,
		PartRotateKB40Center,
		PrepareForRotate,
		PartOverturn,
		ExternalBend,
		GripInForENWIn,
		GripInAfterENWIn,
		JawOpenForENWIn,
		JawOpenForPack,
		JawOpenForNewCore,
		JawOpenForENWOut,
		EngageENW,
		JawCloseAfterEngageENW,
		DisengageENW,
		TmpDisengageENW,
		ReengageENW,
		JawOpenForTmpENWOut,
		JawOpenForTmpENWIn,
		ManualExtract2,
		RearPlierGrip,
		RearPlierMove,
		RearPlierUngrip,
		RotateSide0,
		UnloadAfterRotate,
		BackUnload,
		GripperSink,
		InsertKB40,
		RecenterHem,
		BGRetractHem,
		UnloadKB40Lane,
		PullZ3Back,
		Dummy,
		ErgoCentering,
		/// <summary>
		/// This member keeps its slot so that ManualAxisMove1 and later keep their numbers.
		/// </summary>
		[Obsolete("Use phases ManualAxisMove1 to the one before ManualAxisMoveLast")]
		ManualAxisMove, // need dummy for compatibility with C script

		/// <summary>
		/// The numbered moves are contiguous, so ManualAxisMove1 + (n-1) gives move n, up to
		/// ManualAxisMoveLast.
		/// </summary>
		ManualAxisMove1,
		ManualAxisMove2,
		ManualAxisMove3,
		ManualAxisMove4,
		ManualAxisMove5,
		ManualAxisMove6,
		ManualAxisMove7,
		ManualAxisMove8,
		ManualAxisMove9,
		ManualAxisMove10,
		ManualAxisMove11,
		ManualAxisMove12,
		ManualAxisMove13,
		ManualAxisMove14,
		ManualAxisMove15,
		ManualAxisMove16,
		ManualAxisMove17,
		ManualAxisMove18,
		ManualAxisMove19,
		ManualAxisMove20,
		ManualAxisMoveLast,
		/// <summary>
		/// Last follows every phase and can serve as the phase count.
		/// </summary>
		Last
	};

	/// <summary>
	/// Each single member is one bit of the ulong. The groups further down are masks built from
	/// these bits.
	/// </summary>
	[Flags]
	public enum EFStatus: ulong
	{
		OK= 0,
		PartPartCrash= 0x1,
		UJawCrash= 0x2,
		LJawCrash= 0x4,
		BladeCrash= 0x8,
		BGCrash= 0x10,
		FGCrash= 0x10000000000,
		GripperCrash= 0x2000000,
		GripLJCrash= 0x4000000,
		GripUJCrash= 0x8000000,
		GripENWCrash= 0x10000000,
		GripENWCrash2= 0x40000000,
		RotorCrash= 0x80000000,
		RFrameCrash= 0x20000000000,
		WeakPlier= 0x100000000,
		NoPlier= 0x200000000,
		WeakErgoPlier= 0x4000000000000000,
		NoErgoPlier= 0x800000000000000,
		NoGripper= 0x2000,
		WeakGripper= 0x1000000,
		ManualExtract= 0x4000,
		PartOverturn= 0x8000,
		BGMissing= 0x20000,
		GripperOverrun= 0x80000,
		BGDisengaged= 0x100000,
		FGDisengaged= 0x80000000000,
		AirHemming= 0x400000000000,
		MCOverload= 0x10000,
		BladeOverload= 0x200000,
		JawOverload= 0x400000,
		WarnOffCenter= 0x100000000000,
		ErrOffCenter= 0x200000000000,
		BGStroke= 0x800000000000,
		KB40Load= 0x100000000000000,
		KB40OtherSide= 0x8000000000000,
		BGUnnecessary= 0x200000000000000,
		ZBWExcess= 0x40000000000000,
		CustomAirGap= 0x80000000000000,
		Use3Rotations= 0x2000000000000000,
		Use2Rotations= 0x1000000000000000,
		FrontGrip= 0x4000000000000,
		BottomGrip= 0x20000000,
		RotorGrip= 0x8000000000000000,
		ACBCrash= 0x400000000000000,

		ENWCrash= 0x20,
		ENWPlateCrash= 0x40,
		ZBWBladeCrash= 0x80,
		TableCrash= 0x1000,
		CFrameCrash= 0x40000,
		ZBWFrameCrash= 0x800000,
		ZBWGaugingCrash= 0x400000000,
		HornCrash= 0x800000000,
		RotorWeak= 0x1000000000,
		RotorSlip= 0x2000000000,
		RotateOverflow= 0x8000000000,
		ReverseMove= 0x40000000000,
		ZBWOverrun= 0x4000000000,

		ENWCrashOverbend= 0x100,
		ENWPlateCrashOverbend= 0x200,
		UJawCrashOverbend= 0x400,
		LJawCrashOverbend= 0x800,


		// THESE ARE INFOS, NOT ERRORS OR WARNINGS
		Information= 0xB28C000020000000,
		/// <summary>
		/// A mask over several crash bits. Testing it with HasFlag needs every bit set, so test it
		/// with a mask and a non-zero check.
		/// </summary>
		IconExplosion= 0x400030CDE8410FF,
		/// <summary>
		/// Equals the four Overbend crash bits, 0x100|0x200|0x400|0x800.
		/// </summary>
		IconExplosion2= 0xF00,
		/// <summary>
		/// Equals MCOverload|BladeOverload|JawOverload (0x10000|0x200000|0x400000).
		/// </summary>
		IconOverload= 0x610000,
		IconHand=0x80000104000,
		IconOvertravel= 0x804000000000,
		/// <summary>
		/// Equals SpanTooShort|ZBWTooShort (0x10000000000000|0x1000000000000).
		/// </summary>
		IconSpanTooShort= 0x11000000000000,
		/// <summary>
		/// Equals SpanShort|ZBWShort (0x20000000000000|0x2000000000000).
		/// </summary>
		IconSpanShort= 0x22000000000000,

		AllCrashes= 0x400030C9E841FFF,
		ManualMoveCrashes= 0x840410AE,
		AllErrors= 0xD11ABEE9EFF30FF,
		AllWarnings= 0x40AA141001004F00,
		/// <summary>
		/// Every bit is set, so it contains each flag and mask above.
		/// </summary>
		All= 0xFFFFFFFFFFFFFFFF,


		SpanShort=  0x20000000000000,
		SpanTooShort = 0x10000000000000,

		ZBWShort = 0x2000000000000,
		ZBWTooShort = 0x1000000000000,

		/// <summary>
		/// Equals PartPartCrash|UJawCrash|LJawCrash|BladeCrash|ENWCrash|ENWPlateCrash
		/// (1+2+4+8+0x20+0x40=0x6F).
		/// </summary>
		Section = 0x6F,

		/// <summary>
		/// Equals UJawCrash|LJawCrash|BladeCrash|ENWCrash|ENWPlateCrash|ZBWBladeCrash|CFrameCrash
		/// (0xEE+0x40000).
		/// </summary>
		ENWPrebend = 0x400EE,

		AllGrippers = 0x1F082000
	}
}
