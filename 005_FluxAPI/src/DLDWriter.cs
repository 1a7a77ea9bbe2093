/*
 * Wraps the engine DLD writer that BendTech.GetDLDWriter returns; its flags and XML nodes come
 * straight from the engine.
 */
namespace Flux.API;

/// <summary>
/// Helper of the .dld writer that the bend tech supplies.
/// </summary>
public class DLDWriter
{
   internal readonly Flux.DLDWriter Q;

   protected internal DLDWriter (Flux.DLDWriter q) => Q = q;
   internal static DLDWriter Wrap (Flux.DLDWriter q) => q != null ? new DLDWriter (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is DLDWriter a && a.Q.Equals (Q);

   public bool Is2DDrawing  => Q.Is2DDrawing;
   public bool IsExtruded   => Q.IsExtruded;
   public bool HasBumpNodes => Q.HasBumpNodes;

   public IEnumerable<XElement> GetBumpNodes()   => Q.GetBumpNodes();
   public XElement GetNCGraphics()               => Q.GetNCGraphics();
   /// <summary>
   /// These take the public BendOp and pass its engine op on; a null op throws
   /// NullReferenceException when Q is read.
   /// </summary>
   public string GetLeewardName (BendOp op)      => Q.GetLeewardName (op.Q);
   public double GetLeftPosition (BendOp op)     => Q.GetLeftPosition (op.Q);
   public void AddDeformation (Flux.Hex.XDoc d, BendOp op) => Q.AddDeformation (d, op.Q);
}
