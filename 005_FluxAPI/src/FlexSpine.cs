/*
 * Public base for engine flex spines. Wrap maps an engine spine to AirBendSpine, the one type it
 * knows, and throws for any other. Equality and hashing follow the engine object.
 */
#nullable enable
using System;

namespace Flux.API;

/// <summary>FlexSpine must be subclassed</summary>
public class FlexSpine
{
   internal readonly Flux.FlexSpine Q;

   protected internal FlexSpine (Flux.FlexSpine q) => Q = q;
   internal static FlexSpine? Wrap (Flux.FlexSpine? q)
   {
      if (q == null)
         return null;
      
      if (q is Flux.AirBendSpine air)
         return AirBendSpine.Wrap (air);

      throw new Exception ("Unmapped type " + q.GetType().FullName);
   }

   public override string ToString()         => Q.ToString();
   public override int    GetHashCode()      => Q.GetHashCode();
   public override bool   Equals (object? obj) => obj is FlexSpine a && a.Q.Equals (Q);

   public double Angle => Q.Angle;
}
