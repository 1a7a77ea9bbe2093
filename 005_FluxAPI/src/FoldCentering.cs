using System.Linq;

namespace Flux.API;

/// <summary>
/// Centering of a part for folding: the KB40 stacks that pick it up.
/// </summary>
public class FoldCentering
{
   internal readonly Flux.FoldCentering Q;

   protected internal FoldCentering (Flux.FoldCentering q) => Q = q;
   internal static FoldCentering Wrap (Flux.FoldCentering q) => q != null ? new FoldCentering (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is FoldCentering a && a.Q.Equals (Q);

   /// <summary>
   /// Wrapped lazily, so each enumeration builds new wrappers.
   /// </summary>
   public IEnumerable<KB40Memo> KB40Stacks => Q.KB40Stacks.Select (KB40Memo.Wrap);
}
