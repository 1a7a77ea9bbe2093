/*
 * Cut status flags in a 64-bit word, set by shifting one into place, with a low group at bits 0 to
 * 4 and a second group from bit 32. ECorner numbers the corners from bottom left.
 */
using System;

namespace Flux.API
{
    [Flags]
    public enum ECutStatus : ulong
    {
        OK = 0UL,
        PartOverlap = 1UL << 0,
        OutOfMachineStroke = 1UL << 1,
        UntooledPlines = 1UL << 2,
        OuterBeforeInner = 1UL << 3,
        GrainMismatch = 1UL << 4,

        /// <summary>
        /// Needs the 1UL literal, because shifting a plain int by 32 would wrap back to bit zero.
        /// </summary>
        PartFallingUnder = 1UL << 32,
        BadLTT = 1UL << 33,
        BadCLTooling = 1UL << 34,
        TinyContours = 1UL << 35,
        BeamCompIssues = 1UL << 36,
        CutPathsOutsideOuter = 1UL << 37,
        CutPathsOutsideMachiningBound = 1UL << 38,
        MultipleLTT = 1UL << 39,
        MaxChamferAngleExceeded = 1UL << 40
    }

    public enum ECorner : byte
    {
        BottomLeft = 0,
        BottomRight = 1,
        TopRight = 2,
        TopLeft = 3,
    }
}
