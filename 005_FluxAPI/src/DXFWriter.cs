/*
 * Saves a public Drawing2 to a DXF file by handing its engine drawing, the unit and the optional
 * key table to the engine writer.
 */
using System.Collections.Generic;

namespace Flux.API;

public static class DXFWriter
{
   public static void Save (Drawing2 dwg, string file, EUnit unit, Dictionary<string, object>? keys = null)
      => Flux.DXFWriter.Save (dwg.Q, file, unit, keys);
}
