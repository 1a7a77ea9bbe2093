using System.Linq;

namespace Flux.API;

/// <summary>
/// Public wrapper over an engine 3D model, such as a part's folded model.
/// </summary>
public class Model3
{
   internal readonly Flux.Model3 Q;

   protected internal Model3 (Flux.Model3 q) => Q = q;
   internal static Model3 Wrap (Flux.Model3 q) => q != null ? new Model3 (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is Model3 a && a.Q.Equals (Q);

   public Bound3 Bound => new Bound3 (Q.Bound);
   public Size3  Size  => new Size3 (Q.Bound.Size);
   /// <summary>
   /// Wrapped lazily, so each enumeration builds new wrappers.
   /// </summary>
   public IEnumerable<Entity3> Entities => Q.Entities.Select (Entity3.Wrap);
}
