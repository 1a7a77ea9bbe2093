using System.Collections.Generic;
using System.Linq;

namespace Flux.API
{
    public partial class EINWriter
    {
        /// <summary>
        /// One row for the regrip station on the given side: the first regrip station of the cell
        /// is the left one, the second the right one. No row when the cell has no such station.
        /// </summary>
        string GetRegripStn(bool left)
        {
            var rows = new List<string>();
            var comp = mCell.Components.Where(a => a.Item is Flux.BRegripStn).ElementAtOrDefault(left ? 0 : 1);

            if (comp != null) {
                var c = comp.Center;
                rows.Add(string.Format("| 1 | {0,-25} | {1,9:F2} {2,9:F2} |", comp.Item.Name.Trim(25), c.X, c.Y));
            }
            return Join(rows);
        }
    }
}
