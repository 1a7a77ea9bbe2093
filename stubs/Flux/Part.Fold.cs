// Stand-in for the CAM engine (Flux): folding a flat into a model and back. Nothing is bent: the
// model is the flat raised by the thickness, one plane holding the flat's outlines and one flex
// on each bend line, air bent by the bend line's angle.
namespace Flux;

public partial class Model3
{
	/// <summary>The flat as a model whose bound is the flat's bound with the thickness as its height.</summary>
	public static Model3 Fold(Drawing2 dwg, double thickness)
	{
		var b = dwg.Bound;
		var model = new Model3 { Bound = new Bound3(new Point3(b.Left, b.Bottom, 0), new Point3(b.Right, b.Top, thickness)) };
		var plane = new E3Plane { Thickness = thickness };
		plane.Contours.AddRange(dwg.Plines);
		model.Entities.Add(plane);
		foreach (var bl in dwg.Bendlines)
		{
			var flex = new E3Flex { Thickness = thickness, Leeward = plane, PairedBendline = bl, Radius = bl.Radius, KFactor = bl.KFactor, Spine = new AirBendSpine { Angle = bl.Angle } };
			plane.Windward.Add(flex);
			model.Entities.Add(flex);
		}
		return model;
	}

	/// <summary>The flat the model was folded from (its planes' outlines and its flexes' bend lines); null when it has no plane.</summary>
	public Drawing2 Unfold(Part owner)
	{
		if (Baseplane == null) return null;
		var dwg = new Drawing2 { Owner = owner };
		dwg.Entities.AddRange(Entities.OfType<E3Plane>().SelectMany(a => a.Contours).Select(a => new E2Pline(a)));
		dwg.Entities.AddRange(Entities.OfType<E3Flex>().Select(a => a.PairedBendline).Where(a => a != null));
		return dwg;
	}
}
