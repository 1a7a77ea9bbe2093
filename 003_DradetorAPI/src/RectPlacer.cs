/*
 * Wraps Dradetor.RectPlacer, built from a part file path or a Part, converting the bounds and
 * flags to the inner types for FindPlacement.
 */
using Flux.API;

namespace Dradetor.API;

//
// RectPlacer
//
public class RectPlacer
{
    Dradetor.RectPlacer Q;

    public RectPlacer(string partfile) => Q = new(partfile);
    public RectPlacer(Part part) => Q = new(part.Q);

    public (double Major, double Minor) FindPlacement(Flux.API.Bound2 rect, EFlag flags = EFlag.None) => Q.FindPlacement(new Dradetor.Bound2(rect), (Dradetor.RectPlacer.EFlag)flags);

    public enum EFlag
    {
        None = 0,
        AvoidBends = 1,
    }
}
