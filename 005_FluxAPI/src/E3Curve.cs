/*
 * Wraps an engine curve entity as a public Entity3. Its curve is exposed through Curve3.Wrap,
 * which picks the wrapper subtype.
 */
#nullable enable

namespace Flux.API;

public class E3Curve : Entity3
{
   internal readonly Flux.E3Curve Q2;

   protected internal E3Curve (Flux.E3Curve q) : base (q) => Q2 = q;

   internal static E3Curve? Wrap (Flux.E3Curve? q)
      => q != null ? new E3Curve (q) : null;

   public override string ToString()            => Q2.ToString();
   public override int    GetHashCode()         => Q2.GetHashCode();
   public override bool   Equals (object? obj) => obj is E3Curve a && a.Q.Equals (Q);

   public Curve3? Curve => Curve3.Wrap (Q2.Curve);
   
   /// <summary>
   /// The base keeps the new engine entity in Q, and Q2 is that same object cast back to its engine
   /// type.
   /// </summary>
   public E3Curve (Curve3 c) : base (new Flux.E3Curve (c.Q)) => Q2 = (Flux.E3Curve) Q;
}
