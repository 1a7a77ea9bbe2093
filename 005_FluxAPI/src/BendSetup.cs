/*
 * Public view of one engine bend setup; Mounts wraps each engine mount into a fresh array per
 * read, while Stations and GetStationNumber hand the engine's values through unchanged.
 */
using System.Linq;

namespace Flux.API;

public class BendSetup
{
   internal readonly Flux.BendSetup Q;

   protected internal BendSetup (Flux.BendSetup q) => Q = q;
   internal static BendSetup Wrap (Flux.BendSetup q) => q != null ? new BendSetup (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BendSetup a && a.Q.Equals (Q);

   public int         Index    => Q.Index;
   public BendMount[] Mounts   => Q.Mounts.Select (BendMount.Wrap).ToArray();
   public Flux.BStation[] Stations => Q.Stations;
   public int GetStationNumber (int mount) => Q.GetStationNumber (mount);
}
