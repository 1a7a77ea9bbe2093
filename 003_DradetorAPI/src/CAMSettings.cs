namespace Dradetor.API;

/// <summary>Wrapper over the CAM settings</summary>
public class CAMSettings
{
	internal CAMSettings (Dradetor.CAMSettings settings) => Q = settings;

	/// <summary>In and Out of off-cut, from cut</summary>
	public double BridgeGap
	{
		get => Q.BridgeGap;
		set => Q.BridgeGap = value;
	}
	public (float, float, float, float) SheetMargin
	{
		// Converts between the margin type and a four-float tuple in both directions.
		get => ((float, float, float, float))Q.SheetMargin;
		set => Q.SheetMargin = (Margin2)value;
	}
	/// <summary>Don't slice the sheet</summary>
	public bool NoSheetSlice
	{
		get => Q.NoSheetSlice;
		set => Q.NoSheetSlice = value;
	}
	/// <summary>How to cut specific parts</summary>
	public EVaporize Vaporize
	{
		get => (EVaporize)Q.Vaporize;
		// The API enum is converted through short, so both enums must keep the same numeric
		// values.
		set => Q.Vaporize = (Dradetor.EVaporize)(short)value;
	}

	Dradetor.CAMSettings Q;
}
