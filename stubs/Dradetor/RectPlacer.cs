// Stands in for the planning core (host program with a database): placing a rectangle (a label, a
// marking) on a part's flat.
namespace Dradetor;

/// <summary>Width and height of a rectangle</summary>
public readonly record struct Bound2 (double Width, double Height)
{
	public Bound2 (Flux.API.Bound2 b) : this (b.Width, b.Height) { }
}

public class RectPlacer
{
	public enum EFlag { None = 0, AvoidBends = 1 }

	readonly Part? mPart;
	/// <summary>The part stored under the file's name</summary>
	public RectPlacer (string partfile) => mPart = DB.FetchOne<Part> (Path.GetFileNameWithoutExtension (partfile));
	public RectPlacer (Part part) => mPart = part;

	/// <summary>Lower left corner that centres the rectangle on the flat; the flat has no bend lines here</summary>
	public (double Major, double Minor) FindPlacement (Bound2 rect, EFlag flags) =>
		mPart is null ? (0, 0) : ((mPart.Size2D.X - rect.Width) / 2, (mPart.Size2D.Y - rect.Height) / 2);
}
