namespace Flux.API;

public class Pline
{
   internal readonly Flux.Pline Q;

   protected internal Pline (Flux.Pline q) => Q = q;
   internal static Pline Wrap (Flux.Pline q) => q != null ? new Pline (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is Pline a && a.Q.Equals (Q);
}
