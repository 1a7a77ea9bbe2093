/*
 * Public wrapper over an engine macro cut; the same engine object goes to the TraceCut base and to
 * Q5, which text and hashing use.
 */
namespace Flux.API;

public class MacroCut : TraceCut
{
   internal readonly Flux.MacroCut Q5;

   protected internal MacroCut (Flux.MacroCut q) : base (q) => Q5 = q;
   internal static MacroCut Wrap (Flux.MacroCut q) => q != null ? new MacroCut (q) : null;
   public override string ToString() => Q5.ToString();
   public override int    GetHashCode() => Q5.GetHashCode();
   public override bool   Equals (object obj) => obj is MacroCut a && a.Q.Equals (Q);
}
