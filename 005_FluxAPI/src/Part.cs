namespace Flux.API;

public class Part
{
   internal readonly Flux.Part Q;

   protected internal Part (Flux.Part q) => Q = q;
   internal static Part Wrap (Flux.Part q) => q != null ? new Part (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is Part a && a.Q.Equals (Q);
}
