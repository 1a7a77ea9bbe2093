/*
 * Declares shared value enums, several of them bit flags, and ICmd, whose CanExec and Exec each
 * take an optional argument and return a bool.
 */
namespace Dradetor.API;

public enum ECommand { ReleaseLayout = 57, RecallLayout = 58, MarkLayoutCompleted = 56, RunLayout = 55, RecallPart = 10, RunPart = 9, MarkPartCompleted = 8 }
public enum EFilm { None = 0, OneSide = 1, TwoSides = 2 }
public enum EGrain { None = 0, Horizontal = 1, Vertical = 2 }
public enum EImportJob { None = 0, Silent = 0b001, AbortOnError = 0b010, ImportAssy = 20, ImportOrder = 24 }
public enum EPriority : byte { Low = 10, Normal = 50, High = 90, Urgent = 99 }
/// <summary>
/// Bit flags: ReplaceAll is Replace|Cancel (5) and SkipAll is Skip|Cancel (6), so a
/// HasFlag(Replace) test also matches ReplaceAll.
/// </summary>
public enum EReplace { None = 0, Replace = 0b0001, Skip = 0b0010, Cancel = 0b0100, ReplaceAll = 0b0101, SkipAll = 0b0110 }
/// <summary>
/// Each role is a single bit, so roles combine with OR; Programmer is hex 0x100, which is 256,
/// leaving bits 4 to 128 unused.
/// </summary>
public enum ERole : long { Nil = 0b00000, SiteAdmin = 0b0000_0001, Admin = 0b0000_0010, Programmer = 0x0000_0100, Planner = 0x0000_0200, SalesRep = 0x0000_0400, Operator = 0x0000_0800 }
public enum ERotationConstraint { Free = 0, D90 = 90, D180 = 180, D180Offset = 181, D360 = 360, D360Offset = 361 }
/// <summary>
/// Waiting, Ready, Processing and Completed (32767) have the same values as in EState, so casting
/// between the two keeps those names.
/// </summary>
public enum ERunState { Any = -1, Active = 0, Waiting = 3002, Ready = 1006, Printed = 5005, Processing = 5006, Completed = Int16.MaxValue }
public enum EState { PartOK = 4001, ToolingOK = 4002, LayoutOK = 4003, OpenJob = 3004, Waiting = 3002, Ready = 1006, Processing = 5006, Completed = Int16.MaxValue }
public enum EStatus : short { Undef = -1, NA = 0, OK = 1, Error = 2, Warning = 3 }
public enum ESurface { Std = 0, Matte = 1, Ground = 2, FineGround = 3, Polished = 4, HotRolled = 5, ColdRolled = 6, Annealed = 7, Hardened = 8, Anodized = 9 }
/// <summary>
/// Hybrid is Laser|Punch (3); Custom is 256, above the six single-bit technologies.
/// </summary>
public enum ETech { None = 0, Laser = 0b00001, Punch = 0b00010, Hybrid = Laser | Punch, Waterjet = 0b00100, Fold = 0b001000, Bend = 0b010000, Plasma = 0b100000, Custom = 0b000001_00000000 }
enum EThumbnail { PNG = 0 }
public enum ETreatment { None = 0, ElectroGalv = 1, HotDipGalv = 2, Galv = 3, Primered = 4, Scaled = 5 }
public enum EVaporize { None = 0, Pierce = 1, PierceAndApproach = 2, FullPath = 3 }

public interface ICmd {
	ECommand ID { get; }
	string Name { get; }
	string Description { get; }
	bool CanExec(object? args = null);
	bool Exec(object? args = null);
}
