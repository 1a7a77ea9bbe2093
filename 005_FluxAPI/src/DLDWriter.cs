namespace Flux.API;

public class DLDWriter
{
   internal readonly Flux.DLDWriter Q;

   protected internal DLDWriter (Flux.DLDWriter q) => Q = q;
   internal static DLDWriter Wrap (Flux.DLDWriter q) => q != null ? new DLDWriter (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is DLDWriter a && a.Q.Equals (Q);
}
