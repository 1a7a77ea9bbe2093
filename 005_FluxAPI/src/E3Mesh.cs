/*
 * Wraps an engine mesh entity as a public Entity3. It can be built directly from a public Mesh3.
 */
#nullable enable

namespace Flux.API;

public class E3Mesh : Entity3
{
   internal readonly Flux.E3Mesh Q2;

   protected internal E3Mesh (Flux.E3Mesh q) : base (q) => Q2 = q;
   internal static E3Mesh? Wrap (Flux.E3Mesh? q) => q != null ? new E3Mesh (q) : null;
   public override string ToString()            => Q2.ToString();
   public override int    GetHashCode()         => Q2.GetHashCode();
   public override bool   Equals (object? obj) => obj is E3Mesh a && a.Q.Equals (Q);

   /// <summary>
   /// A null mesh is passed to the engine as null.
   /// </summary>
   public E3Mesh(Mesh3 mesh) : this (new Flux.E3Mesh (mesh?.Q)) {}
}
