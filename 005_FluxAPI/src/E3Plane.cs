/*
 * Public view of an engine flat thick entity. It exposes the entity's bump meshes, contour plines,
 * thickness vector and optional transform, all read from the engine object.
 */
#nullable enable
using System.Linq;

namespace Flux.API;

public class E3Plane : E3Thick
{
   internal readonly Flux.E3Plane Q3;

   protected internal E3Plane (Flux.E3Plane q) : base (q) => Q3 = q;
   internal static E3Plane? Wrap (Flux.E3Plane? q)        => q != null ? new E3Plane (q) : null;
   public override string ToString()            => Q3.ToString();
   public override int    GetHashCode()         => Q3.GetHashCode();
   public override bool   Equals(object? obj) => obj is E3Plane a && a.Q.Equals (Q);

   /// <summary>
   /// Bumps and Contours build a new array of new wrappers on every read, so edits to the array do
   /// not reach the engine.
   /// </summary>
   public Mesh3[]  Bumps      => Q3.Bumps.Select (Mesh3.Wrap).ToArray();
   public Pline[]  Contours   => Q3.Contours.Select (Pline.Wrap).ToArray();
   public Vector3  ThickVector => new Vector3 (Q3.ThickVector);
   public Matrix3? Xfm        => Matrix3.Wrap (Q3.Xfm);
}
