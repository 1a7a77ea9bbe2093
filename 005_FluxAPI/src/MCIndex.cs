/*
 * Wraps machine index records from Flux in an API class hierarchy, where MCIndex carries the
 * common fields and BMCIndex, FMCIndex and CMCIndex add type-specific ones. MCIndex.Wrap checks
 * the runtime type of the Flux object and hands it to the matching subclass Wrap, so those three
 * types come back as their specific wrapper. Each subclass keeps the same object twice, as Q in
 * the base and typed as Q2, so base properties and its own properties read from one source.
 */
using System;

namespace Flux.API
{
    public class MCIndex
    {
        internal readonly Flux.MCIndex Q;

        protected internal MCIndex(Flux.MCIndex q) { Q = q; }

        internal static MCIndex Wrap(Flux.MCIndex q)
        {
            if (q == null)
                return null;

            // Types are checked in the order B, F, C, and the first match wins.
            if (q is Flux.BMCIndex b)
                return BMCIndex.Wrap(b);

            if (q is Flux.FMCIndex f)
                return FMCIndex.Wrap(f);

            if (q is Flux.CMCIndex c)
                return CMCIndex.Wrap(c);

            // Any other non-null type is rejected with an exception naming it, rather than
            // returned as a plain MCIndex.
            throw new Exception("Unmapped type " + q.GetType().FullName);
        }

        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        /// <summary>
        /// Compares the wrapped objects, so two wrappers of one index are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MCIndex wr)
                return wr.Q.Equals(Q);
            return false;
        }

        public string Name => Q.Name;

        public string NCExtension => Q.NCExtension;

        public string NCName => Q.NCName;

        public string Type => Q.Type;

        public string Id => Q.Id;
    }


    public class BMCIndex : MCIndex
    {
        internal readonly Flux.BMCIndex Q2;

        /// <summary>
        /// Passes q to the base, so Q and Q2 refer to the same object.
        /// </summary>
        protected internal BMCIndex(Flux.BMCIndex q) : base(q) { Q2 = q; }

        internal static BMCIndex Wrap(Flux.BMCIndex q)
        {
            if (q == null)
                return null;
            return new BMCIndex(q);
        }

        public override string ToString() => Q2.ToString();
        public override int GetHashCode() => Q2.GetHashCode();
        public override bool Equals(object obj)
        {
            // Equal only to another BMCIndex whose wrapped object is equal; a wrapper of another
            // subclass never matches.
            if (obj is BMCIndex wr)
                return wr.Q.Equals(Q);
            return false;
        }

        public bool ACBClassic => Q2.ACBClassic;

        public bool ACBLaser => Q2.ACBLaser;

        public bool ACBWireless => Q2.ACBWireless;

        public EBGSystem BGSystem => Q2.BGSystem;

        public EBendCell Cell => Q2.Cell;

        public double ClosedHeight => Q2.ClosedHeight;

        public string ControlType => Q2.ControlType;

        public EBValency DieValency => Q2.DieValency;

        public double OpenHeight => Q2.OpenHeight;

        public EBValency PunchValency => Q2.PunchValency;

        public double TableLength => Q2.TableLength;
        public double Tonnage => Q2.Tonnage;
    }

    
    public class FMCIndex : MCIndex
    {
        internal readonly Flux.FMCIndex Q2;

        /// <summary>
        /// Adds no properties and only preserves the specific type through Wrap and Equals.
        /// </summary>
        protected internal FMCIndex(Flux.FMCIndex q) : base(q) { Q2 = q; }

        internal static FMCIndex Wrap(Flux.FMCIndex q)
        {
            if (q == null)
                return null;
            return new FMCIndex(q);
        }

        public override string ToString() => Q2.ToString();
        public override int GetHashCode() => Q2.GetHashCode();
        public override bool Equals(object obj)
        {
            if (obj is FMCIndex wr)
                return wr.Q.Equals(Q);
            return false;
        }
    }

    
    public class CMCIndex : MCIndex
    {
        internal readonly Flux.CMCIndex Q2;

        /// <summary>
        /// Q and Q2 are set to the same Flux.CMCIndex.
        /// </summary>
        protected internal CMCIndex(Flux.CMCIndex q) : base(q) { Q2 = q; }

        internal static CMCIndex Wrap(Flux.CMCIndex q)
        {
            if (q == null)
                return null;
            return new CMCIndex(q);
        }

        public override string ToString() => Q2.ToString();
        public override int GetHashCode() => Q2.GetHashCode();
        public override bool Equals(object obj)
        {
            if (obj is CMCIndex wr)
                return wr.Q.Equals(Q);
            return false;
        }

        public string ControlType => Q2.ControlType;

        public string EquipmentNumber => Q2.EquipmentNumber;

        /// <summary>
        /// The array is handed out without a copy here, unlike BTLIndex.Valency.
        /// </summary>
        public int[] LaserHeads => Q2.LaserHeads;

        public double LaserPower => Q2.LaserPower;

        public string LaserType => Q2.LaserType;

        public string SalesName => Q2.SalesName;

        public double WorkingRangeX => Q2.WorkingRangeX;

        public double WorkingRangeY => Q2.WorkingRangeY;
    }
}
