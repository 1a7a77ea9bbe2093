namespace Flux.API;

public class E2Pline : Entity2
{
   internal readonly Flux.E2Pline Q2;

   protected internal E2Pline (Flux.E2Pline q) : base (q) => Q2 = q;
   internal static E2Pline Wrap (Flux.E2Pline q) => q != null ? new E2Pline (q) : null;
   public override string ToString() => Q2.ToString();
   public override int    GetHashCode() => Q2.GetHashCode();
   public override bool   Equals (object obj) => obj is E2Pline a && a.Q.Equals (Q);

   /// <summary>
   /// The polyline is shared with the entity, not copied.
   /// </summary>
   public Pline Pline => Pline.Wrap (Q2.Pline);
}
