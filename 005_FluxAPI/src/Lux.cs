/*
 * A static facade over the global Flux.Lux renderer. Its properties read or write the renderer's
 * shared state, and each method unwraps API points, colors and coordinate systems before
 * forwarding. Drawing state such as HLR and Color persists between calls and affects later draws.
 */
using Aegis.CustomElements;
using Aegis.Logic;
using Flux;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;

namespace Flux.API
{
    public static class Lux
    {
        public static bool DisablePick { get => Flux.Lux.DisablePick; set => Flux.Lux.DisablePick = value; }

        public static bool Ready => Flux.Lux.Ready;

        /// <summary>
        /// A null scene is passed through as null in both directions.
        /// </summary>
        public static Scene UIScene { get => Scene.Wrap(Flux.Lux.UIScene); set => Flux.Lux.UIScene = value?.Q; }

        public static void StartContinuousRender(Action<double> renderComplete)
        {
            Flux.Lux.StartContinuousRender(renderComplete);
        }

        public static void StopContinuousRender(Action<double> renderComplete)
        {
            Flux.Lux.StopContinuousRender(renderComplete);
        }

        public static object CreatePanel()
        {
            return Flux.Lux.CreatePanel();
        }

        public static void Draw(EDraw draw, IEnumerable<Point3> pts)
        {
            // The points are projected lazily and enumerated by Flux.Lux.Draw.
            Flux.Lux.Draw(draw, pts.Select(a => a.Q));
        }

        public static void DrawBillboardCircle(Point3 pt, double radius)
        {
            Flux.Lux.DrawBillboardCircle(pt.Q, radius);
        }

        public static void DrawBillboardText(string text, Point3 pt, double size)
        {
            Flux.Lux.DrawBillboardText(text, pt.Q, (float)size);
        }

        /// <summary>
        /// Write-only and inverted: setting true clears NoHLR.
        /// </summary>
        public static bool HLR { set => Flux.Lux.NoHLR = !value; }
        public static Color32 Color { set => Flux.Lux.Color = value.Q; }

        public static void Draw(EMarker2D marker, CoordSystem cs, double scale)
        {
            // Hidden-line removal follows the current NoHLR state, so set HLR before this call.
            Flux.Lux.DrawMarker(marker, cs.Q, scale, Flux.Lux.NoHLR == false);
        }
    }
}
