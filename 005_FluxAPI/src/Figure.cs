namespace Flux.API;

/// <summary>
/// Public wrapper over an engine figure: a drawing made for display, such as a QR code or a
/// rendered thumbnail.
/// </summary>
public class Figure
{
   internal readonly Flux.Figure Q;

   protected internal Figure (Flux.Figure q) => Q = q;
   internal static Figure Wrap (Flux.Figure q) => q != null ? new Figure (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is Figure a && a.Q.Equals (Q);

   public Bound2 Bound => new Bound2 (Q.Bound);
}
