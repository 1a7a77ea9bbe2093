/*
 * Root of the public 3D entity wrappers. Wrap maps an engine entity to the E3Mesh, E3Curve or
 * E3Thick wrapper by runtime type, and the last one dispatches further. Any unmapped type throws.
 * Subclasses keep extra typed references to the same engine object held in Q.
 */
#nullable enable
using System;

namespace Flux.API;

public class Entity3
{
   internal readonly Flux.Entity3 Q;
   
   protected internal Entity3 (Flux.Entity3 q) => Q = q;

   internal static Entity3? Wrap (Flux.Entity3? q)
   {
      if (q == null)
         return null;

      if (q is Flux.E3Mesh mesh)
         return E3Mesh.Wrap (mesh);

      if (q is Flux.E3Curve curve)
         return E3Curve.Wrap (curve);
      
      if (q is Flux.E3Thick thick)
         return E3Thick.Wrap (thick);

      throw new Exception ("Unmapped type " + q.GetType().FullName);
   }

   public override string ToString()            => Q.ToString();
   public override int    GetHashCode()         => Q.GetHashCode();
   public override bool   Equals(object? obj) => obj is Entity3 a && a.Q.Equals (Q);

   public Bound3 Bound => new Bound3 (Q.Bound);
   public Color32 Color { get => new Color32 (Q.Color); set => Q.Color = value.Q; }
   public bool IsFlipped => Q.IsFlipped;

   public int UID => Q.UID;

   /// <summary>
   /// A null matrix is passed to the engine as null.
   /// </summary>
   public void Xform (Matrix3 xfm) => Q.Xform (xfm?.Q);
}
