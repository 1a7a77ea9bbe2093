/*
 * Opaque public handle to an engine BendCellSettings; text, hashing and equality defer to the
 * wrapped object, so two wrappers of one settings object are equal.
 */
namespace Flux.API;

public class BendCellSettings
{
   internal readonly Flux.BendCellSettings Q;

   protected internal BendCellSettings (Flux.BendCellSettings q) => Q = q;
   internal static BendCellSettings Wrap (Flux.BendCellSettings q) => q != null ? new BendCellSettings (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BendCellSettings a && a.Q.Equals (Q);
}
