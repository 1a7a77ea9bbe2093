/*
 * Public 3D size stored as an engine vector, as built for PartInfo.ModelSize and Model3.Size; X, Y
 * and Z read its components.
 */
namespace Flux.API
{
    public struct Size3
    {
        internal readonly Flux.Vector3 Q;
        internal Size3(Flux.Vector3 q) => Q = q;
        public Size3(double x, double y, double z) => Q = new Flux.Vector3(x, y, z);
        public override string ToString() => Q.ToString();
        public double X => Q.X;
        public double Y => Q.Y;
        public double Z => Q.Z;
    }
}
