// Stand-in for the CAM engine's Sheaf library: the engine-side enums the API casts to.
namespace Sheaf
{
	public enum EBendCalc { Default, Kfactor }

	public enum EPierce : short { Normal, None, Gentle, Quick, Cool, Mark, Tool, Peck, Multi, RampPower, RampDuty, RampFocus, Power, Jet, Blow, OilSpray, SoapSpray, Rapid }

	public enum EAppType { }
}

namespace Ice
{
	public enum ECorner : byte { BottomLeft, BottomRight, TopRight, TopLeft }
}
