/*
 * Fluent wrapper over the engine drawing builder. Each Add call forwards to the engine and wraps
 * the engine builder it returns in a new public object, so equality between chained results
 * follows the engine objects rather than the wrappers.
 */
#nullable enable
namespace Flux.API;

public class DwgBuilder
{
   internal readonly Flux.DwgBuilder Q;

   protected internal DwgBuilder (Flux.DwgBuilder q) => Q = q;
   internal static DwgBuilder? Wrap (Flux.DwgBuilder? q) => q != null ? new DwgBuilder (q) : null;
   public override string ToString()                     => Q.ToString();
   public override int GetHashCode()                     => Q.GetHashCode();
   public override bool Equals (object? obj)             => obj is DwgBuilder a && a.Q.Equals (Q);

   public DwgBuilder () => Q = new();
   /// <summary>
   /// A null pline is passed to the engine as null.
   /// </summary>
   public DwgBuilder Add (Pline? pline) => Wrap (Q.Add (pline?.Q));
   public DwgBuilder Add (Point2 pt)    => Wrap (Q.Add (pt.Q));

   /// <summary>
   /// Text defaults to base-center alignment at angle 0.
   /// </summary>
   public DwgBuilder AddText (Point2 pt, string text, double size, Color32 color, ETextAlign align = ETextAlign.BaseCenter, double angle = 0)
      => Wrap (Q.AddText (pt.Q, text, size, color.Q, align, angle));

   public void Save (string file, bool openForEditing = false) => Q.Save (file, openForEditing);
}
