namespace Flux.API;

public class Drawing2
{
   internal readonly Flux.Drawing2 Q;

   protected internal Drawing2 (Flux.Drawing2 q) => Q = q;
   internal static Drawing2 Wrap (Flux.Drawing2 q) => q != null ? new Drawing2 (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is Drawing2 a && a.Q.Equals (Q);
}
