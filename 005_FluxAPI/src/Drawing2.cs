using System.Linq;

namespace Flux.API;

/// <summary>
/// Public wrapper over an engine 2D drawing, such as a part's flat.
/// </summary>
public class Drawing2
{
   internal readonly Flux.Drawing2 Q;

   protected internal Drawing2 (Flux.Drawing2 q) => Q = q;
   internal static Drawing2 Wrap (Flux.Drawing2 q) => q != null ? new Drawing2 (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is Drawing2 a && a.Q.Equals (Q);

   public Bound2 Bound => new Bound2 (Q.Bound);
   public Size2  Size  => new Size2 (Q.Size);
   /// <summary>
   /// Wrapped lazily, so each enumeration builds new wrappers.
   /// </summary>
   public IEnumerable<Entity2> Entities => Q.Entities.Select (Entity2.Wrap);
}
