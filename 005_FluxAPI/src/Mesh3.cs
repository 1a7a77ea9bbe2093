/*
 * Wraps an engine triangle mesh for public use, exposing its bound and a static extrusion factory
 * that unwraps inputs and wraps the result.
 */
#nullable enable
using System.Linq;

namespace Flux.API;

public class Mesh3
{
   internal readonly Flux.Mesh3 Q;

   protected internal Mesh3 (Flux.Mesh3 q) => Q = q;
   internal static Mesh3? Wrap (Flux.Mesh3? q) => q != null ? new Mesh3 (q) : null;
   public override string ToString() => Q.ToString();
   public override int GetHashCode() => Q.GetHashCode();
   public override bool Equals (object? obj) => obj is Mesh3 a && a.Q.Equals (Q);

   public Bound3 Bound => new Bound3 (Q.Bound);
   
   /// <summary>
   /// Null entries in plines and a null xform reach the engine as null, while a null plines array
   /// throws from Select before the engine is called.
   /// </summary>
   public static Mesh3? MakeExtrusion (Pline?[] plines, double height, bool bottomCap, bool topCap, Matrix3? xform, double tessError = 0)
      => Wrap (Flux.Mesh3.MakeExtrusion (plines.Select(a => a?.Q).ToArray(), height, bottomCap, topCap, xform?.Q, tessError));
}
