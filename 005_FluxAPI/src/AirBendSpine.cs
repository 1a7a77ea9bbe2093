/*
 * Wraps an engine air-bend spine as a public FlexSpine. It keeps a second reference typed to the
 * engine subclass, and equality and hashing go through the engine object.
 */
#nullable enable
namespace Flux.API;

public class AirBendSpine : FlexSpine
{
   internal readonly Flux.AirBendSpine Q2;

   protected internal AirBendSpine (Flux.AirBendSpine q) : base (q) => Q2 = q;
   internal static AirBendSpine? Wrap (Flux.AirBendSpine? q) => q != null ? new AirBendSpine (q) : null;
   public override string ToString()=> Q2.ToString();
   public override int GetHashCode() => Q2.GetHashCode();
   public override bool Equals (object? obj) => obj is AirBendSpine a && a.Q.Equals (Q);
}
