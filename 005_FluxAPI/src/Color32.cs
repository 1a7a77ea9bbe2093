/*
 * RGBA colour of four bytes over the engine Color32; leaving out a in the constructor gives 255,
 * the top of the byte range.
 */
namespace Flux.API
{
    public struct Color32
    {
        internal readonly Flux.Color32 Q;
        internal Color32(Flux.Color32 q) => Q = q;
        public Color32(byte r, byte g, byte b, byte a = 255) => Q = new Flux.Color32(r, g, b, a);
        public override string ToString() => Q.ToString();
        public byte R => Q.R;
        public byte G => Q.G;
        public byte B => Q.B;
        public byte A => Q.A;
    }
}
