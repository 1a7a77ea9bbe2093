/*
 * Wraps Flux.QRCode and renders text as a QR code Figure through its static generator.
 */
using System;

namespace Flux.API
{
    public class QRCode
    {
        internal readonly Flux.QRCode Q;

        protected internal QRCode(Flux.QRCode q) { Q = q; }

        internal static QRCode Wrap(Flux.QRCode q)
        {
            if (q == null)
                return null;
            return new QRCode(q);
        }

        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        public override bool Equals(object obj)
        {
            if (obj is QRCode wr)
                return wr.Q.Equals(Q);
            return false;
        }


        public enum ECC { L, M, Q, H };

        public static Figure GetFigure(string text, ECC ecc, int version = -1, int mask = -1, int padding = 4)
        {
            // The ECC cast is by numeric value, so L, M, Q, H must keep the order of
            // Flux.QRCode.ECC. Version, mask and padding pass through unchanged.
            return Figure.Wrap(Flux.QRCode.GetFigure(text, (Flux.QRCode.ECC)ecc, version, mask, padding));
        }

    }
}
