namespace Flux.API;

public class Layout : IStepCollection
{
   internal readonly Flux.Layout Q2;

   protected internal Layout (Flux.Layout q) : base (q) => Q2 = q;
   internal static Layout Wrap (Flux.Layout q) => q != null ? new Layout (q) : null;
   public override string ToString() => Q2.ToString();
   public override int    GetHashCode() => Q2.GetHashCode();
   public override bool   Equals (object obj) => obj is Layout a && a.Q.Equals (Q);

   /// <summary>
   /// One-based number of the layout within its nest job; 0 for a layout outside a job.
   /// </summary>
   public int SerialNo { get; internal set; }
}
