/*
 * Reads a cell configuration file for a given Flux.BCellTech by wrapping a Flux.CellCfgReader, and
 * forwards its values and disposal to it.
 */
using System;
using System.Linq;

namespace Flux.API
{
    public class CellCfgReader
        : IDisposable
    {
        internal readonly Flux.CellCfgReader Q;

        /// <summary>
        /// Takes the inner Flux.BCellTech, not the wrapper type.
        /// </summary>
        public CellCfgReader(string file, Flux.BCellTech tech) : this(new Flux.CellCfgReader(file, tech)) { }

        protected internal CellCfgReader(Flux.CellCfgReader q) { Q = q; }

        internal static CellCfgReader Wrap(Flux.CellCfgReader q) => q == null ? null : new CellCfgReader(q);

        public override string ToString() => Q.ToString();

        public override int GetHashCode() => Q.GetHashCode();

        public override bool Equals(object obj) => (obj is CellCfgReader a) && a.Q.Equals(Q);

        public double AxisAPosZ => Q.AxisAPosZ;

        public double FloorZ => Q.FloorZ;

        public static Version IniMaxVersion => Flux.CellCfgReader.IniMaxVersion;

        public Version IniVersion => Q.IniVersion;

        /// <summary>
        /// Each read converts every limit range into a new DRange array.
        /// </summary>
        public DRange[] Limit => Q.Limit.Select(a => new DRange(a)).ToArray();

        public double RailY => Q.RailY;

        public DRange Track => new DRange(Q.Track);

        /// <summary>
        /// Disposes the wrapped reader, which the public constructor created.
        /// </summary>
        public void Dispose() => Q.Dispose();

    }
}
