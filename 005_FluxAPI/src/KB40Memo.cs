/*
 * Public read-only wrapper over one engine KB40 stack of a fold centering: its error flag, output
 * value and part rotation, each read live from the engine object.
 */
namespace Flux.API;

public class KB40Memo
{
   internal readonly Flux.KB40Memo Q;

   protected internal KB40Memo (Flux.KB40Memo q) => Q = q;
   internal static KB40Memo Wrap (Flux.KB40Memo q) => q != null ? new KB40Memo (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is KB40Memo a && a.Q.Equals (Q);

   public bool Error     => Q.Error;
   public int  OutputXML => Q.OutputXML;
   /// <summary>
   /// Part rotation of the stack in degrees.
   /// </summary>
   public double BoostTheta => Q.BoostTheta;
}
