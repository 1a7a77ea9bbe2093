namespace Flux.API;

public class LayInsert
{
   internal readonly Flux.LayInsert Q;

   protected internal LayInsert (Flux.LayInsert q) => Q = q;
   internal static LayInsert Wrap (Flux.LayInsert q) => q != null ? new LayInsert (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is LayInsert a && a.Q.Equals (Q);
}
