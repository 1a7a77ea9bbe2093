// Stand-in for the CAM engine's Sheaf and Ice libraries: the engine-side enums the API casts to.
namespace Sheaf
{
	public enum EBendCalc { Default, Kfactor }

	public enum EPierce : short { Normal, None, Gentle, Quick, Cool, Mark, Tool, Peck, Multi, RampPower, RampDuty, RampFocus, Power, Jet, Blow, OilSpray, SoapSpray, Rapid }

	/// <summary>Kinds of approach of a laser cut (see LaserConditionSettings.ApproachTypes).</summary>
	public enum EAppType { kNone, kConstVelDecel, kConstVelAccel, kArc, kTaperedArc, kBackupConstVel, kBackupArc, kBackupTaper }
}

namespace Ice
{
	public enum ECorner : byte { BottomLeft, BottomRight, TopRight, TopLeft }
}
