namespace Flux.API;

/// <summary>
/// A part placed in a layout or group.
/// </summary>
public class LayInsert
{
   internal readonly Flux.NestPlacement Q;

   protected internal LayInsert (Flux.NestPlacement q) => Q = q;
   internal static LayInsert Wrap (Flux.NestPlacement q) => q != null ? new LayInsert (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is LayInsert a && a.Q.Equals (Q);
}
