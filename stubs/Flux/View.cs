// Stand-in for the CAM engine (Flux): the renderer's scene graph: view models, scenes, viewpoints and the Lux facade; nothing is drawn.
// Plain objects that keep what they are given; heavy engine work is done the plainest way.
namespace Flux;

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
}

public class Scene
{
	/// <summary>Counts the redraws asked for; nothing is drawn.</summary>
	public int Revision { get; private set; }
	public void Redraw() => Revision++;
}

public static class Lux
{
}

public class Viewpoint
{
}

public class Garnish
{
}
