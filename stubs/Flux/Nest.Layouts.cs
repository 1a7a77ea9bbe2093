// Stand-in for the CAM engine (Flux): the parts placed on a layout, with copies of their cuts moved
// to their places, and their cutting times.
using Flux.API;

namespace Flux;

public partial class Layout
{
	/// <summary>Places the nest part, its cuts moved by the transform.</summary>
	public void Place(NestPart p, Matrix2 xfm)
	{
		Placements.Add(new NestPlacement { Part = p, Xfm = xfm });
		Parts.Add(LayoutPart.For(p.Part, Config));
		foreach (var s in p.Part.CutTech?.Steps ?? [])
		{
			var ent = s.Entity is E2Pline ep ? new E2Pline(new Pline(ep.Pline.Segs.Select(g => new Segment(g.A * xfm, g.B * xfm, g.Bulge)), ep.Pline.IsClosed)) : s.Entity;
			var c = s.Clone(ent, Config);
			c.Start = s.Start * xfm; c.End = s.End * xfm;
			Steps.Add(c);
		}
	}
}

public partial class LayoutPart
{
	/// <summary>The part on a layout cut with the config: its cut length (its cuts', else its outlines') at the standard speed.</summary>
	public static LayoutPart For(Part part, CutConfig config)
	{
		var len = part.CutTech?.CutLength ?? part.Dwg?.Plines.Sum(a => a.Length) ?? 0;
		var speed = config?.LaserPage?.StdCC?.Speed ?? 0;
		return new LayoutPart { Part = part, ProcessingTime = len / (speed > 0 ? speed : 100) };
	}
}
