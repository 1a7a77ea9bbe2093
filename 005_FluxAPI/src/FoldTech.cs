/*
 * Public wrapper over an engine fold tech that exposes its centering, forwarding text, hashing and
 * equality to the engine object.
 */
namespace Flux.API;

public class FoldTech
{
   internal readonly Flux.FoldTech Q;

   protected internal FoldTech (Flux.FoldTech q) => Q = q;
   internal static FoldTech Wrap (Flux.FoldTech q) => q != null ? new FoldTech (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is FoldTech a && a.Q.Equals (Q);

   /// <summary>
   /// Null when the engine centering is null, since Wrap passes null through.
   /// </summary>
   public FoldCentering Centering => FoldCentering.Wrap (Q.Centering);
}
