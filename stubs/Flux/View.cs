// Stand-in for the CAM engine (Flux): the renderer's scene graph (view models, scenes, viewpoints)
// and the Lux drawing facade. The renderer is the host's and is not rebuilt: the scene graph is
// kept, draw calls are recorded, and rendered figures are blank images of the asked size.
using System.IO;
using System.Text.Json;
using Flux.API;

namespace Flux;

/// <summary>A node of the scene graph: draws itself and has children and a transform.</summary>
public class VModel
{
	public VModel(object obj) { Obj = obj; }
	/// <summary>The engine object this view model shows.</summary>
	public object Obj { get; }
	public Scene Scene { get; set; }
	public virtual void Draw() { }
	public virtual VModel GetChildVM(int n) => null;
	public virtual Matrix3 GetXFM() => null;
	public void Redraw() => Scene?.Redraw();
	/// <summary>
	/// Calls Draw on this model and its children, depth first, each under its transform followed by
	/// its parents'; the children join this model's scene.
	/// </summary>
	public void DrawTree()
	{
		var outer = Lux.Xfm;
		Lux.Xfm = GetXFM() * outer;
		Draw();
		for (int i = 0; GetChildVM(i) is VModel c; i++) { c.Scene = Scene; c.DrawTree(); }
		Lux.Xfm = outer;
	}
}

public class DrawingVM(Drawing2 dwg) : VModel(dwg)
{
	public override void Draw() { foreach (var p in dwg.Plines) Lux.Draw(EDraw.Lines, p.Pts.Select(a => new Point3(a.X, a.Y, 0))); }
}

public class ModelVM(Model3 model) : VModel(model)
{
}

public class BendTechVM(BendTech tech) : VModel(tech)
{
}

public class SurfacesVM(IEnumerable<Mesh3> surfaces) : VModel(surfaces)
{
}

public struct NPoint2(int x, int y)
{
	public int X = x, Y = y;
}

public class Viewpoint(double xRot, double zRot)
{
	public double XRot => xRot;
	public double ZRot => zRot;
	public static Viewpoint Isometric { get; } = new(-54.7356, 45);
	public override string ToString() => $"{xRot},{zRot}";
}

/// <summary>A view model seen in a 2D or a 3D bound from a viewpoint.</summary>
public class Scene
{
	public Scene(VModel model, Bound2 bound) { Model = model; Bound2 = bound; model.Scene = this; }
	public Scene(VModel model, Bound3 bound) { Model = model; Bound3 = bound; model.Scene = this; }
	public VModel Model { get; }
	public Bound2 Bound2 { get; set; }
	public Bound3 Bound3 { get; set; }
	public Vector2 PanVector { get; set; }
	public Viewpoint Viewpoint { get; set; } = Viewpoint.Isometric;
	public Color32 BgrdColor { get; set; } = Color32.White;
	public double ZoomFactor { get; private set; } = 1;
	/// <summary>Counts the redraws asked for; nothing is drawn.</summary>
	public int Revision { get; private set; }
	public void Redraw() => Revision++;
	public void ChildAdded(VModel vm) { vm.Scene = this; Redraw(); }
	/// <summary>Zooms by f about the point: the pan moves so the point stays in place.</summary>
	public void Zoom(Point2 pt, double f)
	{
		PanVector = new Vector2(pt.X + (PanVector.X - pt.X) * f, pt.Y + (PanVector.Y - pt.Y) * f);
		ZoomFactor *= f;
		Redraw();
	}
	public void ZoomExtents(double animationTime) { PanVector = default; ZoomFactor = 1; Redraw(); }
}

/// <summary>The host's 3D panel.</summary>
public class LuxPanel
{
	public static LuxPanel It { get; private set; }
	public bool Console { get; private set; }
	public static LuxPanel Create(bool console) => It = new LuxPanel { Console = console };
}

/// <summary>The renderer facade: draw calls are recorded, figures are blank images.</summary>
public static class Lux
{
	public static bool DisablePick { get; set; }
	public static bool Ready => LuxPanel.It != null;
	public static Scene UIScene { get; set; }
	public static bool NoHLR { get; set; }
	public static Color32 Color { get; set; }
	/// <summary>What the last render drew, and what was drawn since: the kind, colour and world points.</summary>
	public static List<(string, Color32, Point3[])> Drawn { get; } = new();
	/// <summary>The transform of the model being drawn.</summary>
	internal static Matrix3 Xfm { get; set; }
	static readonly List<Action<double>> sRenderers = new();

	public static object CreatePanel() => LuxPanel.Create(false);
	public static void StartContinuousRender(Action<double> done) => sRenderers.Add(done);
	public static void StopContinuousRender(Action<double> done) => sRenderers.Remove(done);
	public static void Draw(EDraw draw, IEnumerable<Point3> pts) => Drawn.Add((draw.ToString(), Color, pts.Select(a => a * Xfm).ToArray()));
	public static void DrawBillboardCircle(Point3 pt, double radius) => Drawn.Add(("Circle", Color, [pt * Xfm]));
	public static void DrawBillboardText(string text, Point3 pt, float size) => Drawn.Add(($"Text:{text}", Color, [pt * Xfm]));
	public static void DrawMarker(EMarker2D marker, CoordSystem cs, double scale, bool hlr) => Drawn.Add((marker.ToString(), Color, [(cs * Xfm).Org]));
	/// <summary>Draws the scene's models (recorded) and gives a blank image of the size.</summary>
	public static Figure RenderToFigure(Scene scene, NPoint2 size, bool hlr)
	{
		Drawn.Clear();
		scene.Model?.DrawTree();
		return new Figure(new FigBitmap(Math.Max(size.X, 1), Math.Max(size.Y, 1)));
	}
}

/// <summary>The laser database editor window of the host.</summary>
public class LaserDBEditor(CutConfig config, bool modal)
{
	public CutConfig Config => config;
}

/// <summary>A decoration of parts: a forming tool's shape or a bought component.</summary>
public class Garnish
{
	public Guid GUID { get; set; }
	public int ID { get; set; }
	public string Name { get; set; }
	public string Filename { get; set; }
	public List<Mesh3> Surfaces { get; } = new();
	public Bound3 Bound => Surfaces.Aggregate(Bound3.Empty, (b, m) => b + m.Bound);
	public double Height => Bound.Size.Z;
	public bool IsIdentified => GUID != Guid.Empty;
	public override string ToString() => Name;
}

public class Forming : Garnish
{
	static List<Forming> sAll;
	static string sLoadedFrom;
	public static IEnumerable<Forming> All => Garnishes.Read("formings.json", ref sAll, ref sLoadedFrom);
	public bool IsHighlighted { get; set; }
	public bool IsEngraving { get; set; }
	public string Layer { get; set; }
	public void CopyTo(Forming other)
	{
		other.Name = Name; other.GUID = GUID; other.ID = ID; other.Layer = Layer; other.IsEngraving = IsEngraving;
		other.Surfaces.Clear(); other.Surfaces.AddRange(Surfaces);
	}
	/// <summary>Same height and footprint within a tenth of a millimetre (the layer too when strict).</summary>
	public bool SimilarTo(Forming other, bool strict)
		=> Math.Abs(Height - other.Height) < 0.1 && Math.Abs(Bound.Size.X - other.Bound.Size.X) < 0.1 && Math.Abs(Bound.Size.Y - other.Bound.Size.Y) < 0.1
			&& (!strict || Layer == other.Layer);
	public static void Add(Forming f) { if (!All.Contains(f)) sAll.Add(f); }
	/// <summary>Writes the formings to <data>/Garnish/formings.json.</summary>
	public static void Flush() => Garnishes.Write("formings.json", All);
}

public class Component : Garnish
{
	static List<Component> sAll;
	static string sLoadedFrom;
	public static IEnumerable<Component> All => Garnishes.Read("components.json", ref sAll, ref sLoadedFrom);
	/// <summary>What identifies a component's shape: its size.</summary>
	public record ShapeSummary(double X, double Y, double Z)
	{
		public bool Same(ShapeSummary o) => Math.Abs(X - o.X) < 0.1 && Math.Abs(Y - o.Y) < 0.1 && Math.Abs(Z - o.Z) < 0.1;
	}
	public ShapeSummary Summary => new(Bound.Size.X, Bound.Size.Y, Bound.Size.Z);
	public static void Add(Component c) { if (!All.Contains(c)) sAll.Add(c); }
	public static void Flush() => Garnishes.Write("components.json", All);
}

/// <summary>The garnish libraries, one JSON file each in <data>/Garnish: ids, names and the surfaces' vertices.</summary>
static class Garnishes
{
	record Entry(int ID, Guid GUID, string Name, string Filename, string Layer, bool IsEngraving, double[][][] Surfaces);

	static string PathOf(string name) => Path.Combine(FX.DataDir, "Garnish", name);

	/// <summary>The library of the data folder, read again when the folder changes.</summary>
	public static List<T> Read<T>(string name, ref List<T> all, ref string loadedFrom) where T : Garnish, new()
	{
		if (all != null && loadedFrom == PathOf(name)) return all;
		loadedFrom = PathOf(name);
		all = new();
		if (File.Exists(loadedFrom))
			foreach (var e in JsonSerializer.Deserialize<Entry[]>(File.ReadAllText(loadedFrom)) ?? [])
			{
				var g = new T { ID = e.ID, GUID = e.GUID, Name = e.Name, Filename = e.Filename };
				if (g is Forming f) { f.Layer = e.Layer; f.IsEngraving = e.IsEngraving; }
				foreach (var s in e.Surfaces ?? [])
				{
					var m = new Mesh3();
					m.Pts.AddRange(s.Select(p => new Point3(p[0], p[1], p[2])));
					g.Surfaces.Add(m);
				}
				all.Add(g);
			}
		return all;
	}

	public static void Write(string name, IEnumerable<Garnish> all)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(PathOf(name)));
		File.WriteAllText(PathOf(name), JsonSerializer.Serialize(all.Select(g => new Entry(g.ID, g.GUID, g.Name, g.Filename,
			(g as Forming)?.Layer, (g as Forming)?.IsEngraving ?? false, g.Surfaces.Select(m => m.Pts.Select(p => new[] { p.X, p.Y, p.Z }).ToArray()).ToArray()))));
	}
}
