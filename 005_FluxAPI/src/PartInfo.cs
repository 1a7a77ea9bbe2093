namespace Flux.API;

public class PartInfo
{
   internal readonly Flux.PartInfo Q;

   protected internal PartInfo (Flux.PartInfo q) => Q = q;
   internal static PartInfo Wrap (Flux.PartInfo q) => q != null ? new PartInfo (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is PartInfo a && a.Q.Equals (Q);
}
