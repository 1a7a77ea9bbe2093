/*
 * Wraps a Flux.Mechanism tree node. Its properties, child management, model shifting and
 * visibility forward to Q, while the loaders wrap what Flux.Mechanism reads from a file or stream.
 * EnumTree and Children wrap the nodes again on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Flux.API
{
    public class Mechanism
    {
        internal readonly Flux.Mechanism Q;

        protected internal Mechanism(Flux.Mechanism q) { Q = q; }

        internal static Mechanism Wrap(Flux.Mechanism q)
        {
            if (q == null) 
                return null;
            return new Mechanism(q);
        }

        public override string ToString() => Q.ToString(); 
        public override int GetHashCode() => Q.GetHashCode();
        public override bool Equals(object obj)
        {
            if (obj is Mechanism wr)
                return wr.Q.Equals(Q);
            return false;
        }

        public double JMax => Q.JMax;

        public double JMin => Q.JMin;

        public string Name => Q.Name;

        /// <summary>
        /// Each enumeration enumerates Q.EnumTree again.
        /// </summary>
        public IEnumerable<Mechanism> EnumTree => Q.EnumTree.Select(Wrap);

        public double JValue { get => Q.JValue; set => Q.JValue = value; }
        /// <summary>
        /// Setting null passes null to Q.RootXfm.
        /// </summary>
        public Matrix3 RootXfm { get => Matrix3.Wrap(Q.RootXfm); set => Q.RootXfm = value?.Q; }

        public void AddChild(Mechanism m)
        {
            Q.AddChild(m?.Q);
        }

        public static Mechanism LoadFrom(Stream stm, string rootDir)
        {
            return Wrap(Flux.Mechanism.LoadFrom(stm, rootDir));
        }

        public static Mechanism LoadFrom(string file)
        {
            return Wrap(Flux.Mechanism.LoadFrom(file));
        }

        public bool ShiftModel(Vector3 shiftVec)
            => Q.ShiftModel(shiftVec.Q);

        public void UpdateVisibility(string childMech, bool visible)
        {
            Q.UpdateVisibility(childMech, visible);
        }

        public Mechanism()
        {
            Q = new Flux.Mechanism();
        }

        /// <summary>
        /// Null when Q has no children list; otherwise a new list on each read.
        /// </summary>
        public List<Mechanism> Children => Q.Children?.Select(Wrap).ToList();



        /// <summary>
        /// Opens the named resource through BA.OpenRead and loads from it, using the name's
        /// directory as root, so parts/arm.mech gives the root parts. Returns null when nothing
        /// opens.
        /// </summary>
        public static Mechanism LoadFromStm(string name) {
            // The stream is disposed when LoadFrom returns, so loading must finish reading it
            // before then.
            using (var s = BA.OpenRead(name))
                return s != null ? LoadFrom(s, Path.GetDirectoryName(name)) : null;
        }
    }
}
