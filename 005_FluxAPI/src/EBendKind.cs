using System;

namespace Flux.API
{
	/// <summary>
	/// Values are implicit except Unknown and HemPrebend, so inserting a member before HemPrebend
	/// shifts every value after it. Coining is 6 and FormBend is 15.
	/// </summary>
	public enum EBendKind
	{
		Unknown= 0,
		AirBend, //	air bending.
		ClosedHem, //	jammed bend. NOTE: 28-Dec-2022 Newer machines treat EBendKind.ClosedHem the same way as Flux.API.EBendKind.ClosedHemPrebend is treated here, with a standard small prebend.
		OpenHem, //	open hem bend.NOTE: 28-Dec-2022 Newer machines treat EBendKind.OpenHem the same way as Flux.API.EBendKind.OpenHemPrebend is treated here, with a standard small prebend.
		/// <summary>
		/// The explicit 5 leaves 4 unused. Members after this continue from 6.
		/// </summary>
		[Obsolete("Use OpenHemPrebend or ClosedHemPrebend instead")]
		HemPrebend= 5, //	This is treated as an alias for either OpenHemPrebend or ClosedHemPrebend, depending on the value of Bend.GetBendAngle.
		Coining, //	coining bend with pressure on a pass.
		BumpBend, //	deprecated.
		DoubleSheet, //	for detecting a possible double sheet.
		ZBendAirBend, //	classical Z bending on air.
		ZBendCoining, //	Z bending with pressure (only on very specific machines).
		FlatPrebend, //Use FlatBend instead.
		FlatBend, //	flat radiusing operation.
		OpenHemPrebend, // open hem bend with prebend operation.
		ClosedHemPrebend, // tight hem bend with prebend operation.
		FormBend //	bending between press dies
	}
}
