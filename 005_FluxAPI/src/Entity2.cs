/*
 * Base of the public 2D entity wrappers; Wrap picks the subclass wrapper that matches the engine
 * entity's runtime type.
 */
namespace Flux.API;

public class Entity2
{
   internal readonly Flux.Entity2 Q;

   protected internal Entity2 (Flux.Entity2 q) => Q = q;

   /// <summary>
   /// Tests run in order and the first match wins; null gives null.
   /// </summary>
   internal static Entity2 Wrap (Flux.Entity2 q)
   {
      if (q == null)
         return null;

      if (q is Flux.E2Pline pline)
         return E2Pline.Wrap (pline);

      if (q is Flux.E2Bendline bendline)
         return E2Bendline.Wrap (bendline);

      if (q is Flux.E2Dimension dimension)
         return E2Dimension.Wrap (dimension);

      if (q is Flux.E2Solid solid)
         return E2Solid.Wrap (solid);

      if (q is Flux.E2Spline spline)
         return E2Spline.Wrap (spline);

      // Reached by any engine entity type without a case above, so a new engine entity type needs
      // its own branch here.
      throw new Exception ("Unmapped type " + q.GetType().FullName);
   }

   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is Entity2 a && a.Q.Equals (Q);

   public Bound2 Bound => new Bound2 (Q.Bound);
}
