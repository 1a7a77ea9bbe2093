/*
 * Middle layer of the 3D entity wrappers. Wrap sends an engine thick entity to the E3Flex or
 * E3Plane wrapper by runtime type and throws for any other type; it hides Entity3.Wrap.
 */
#nullable enable
using System;
using System.Linq;
using System.Collections.Generic;

namespace Flux.API;

public class E3Thick : Entity3
{
   internal readonly Flux.E3Thick Q2;
   
   protected internal E3Thick (Flux.E3Thick q) : base (q) => Q2 = q;

   internal static new E3Thick? Wrap (Flux.E3Thick? q)
   {
      if (q == null)
         return null;

      if (q is Flux.E3Flex flex)
         return E3Flex.Wrap (flex);

      if (q is Flux.E3Plane plane)
         return E3Plane.Wrap (plane);

      throw new Exception ("Unmapped type " + q.GetType().FullName);
   }

   public override string ToString()            => Q2.ToString();
   public override int    GetHashCode()         => Q2.GetHashCode();
   public override bool   Equals(object? obj) => obj is E3Thick a && a.Q.Equals (Q);

   public E3Thick? Leeward                  => Wrap (Q2.Leeward);
   /// <summary>
   /// Deferred: each enumeration wraps anew, and an element of an unmapped type throws only when it
   /// is reached.
   /// </summary>
   public IEnumerable<E3Thick> Windward   => Q2.Windward.Select(Wrap);
}
