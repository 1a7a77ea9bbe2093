namespace Flux.API
{
    /// <summary>
    /// Origin and three unit axes; the Z axis follows from X and Y.
    /// </summary>
    public struct CoordSystem
    {
        internal readonly Flux.CoordSystem Q;
        internal CoordSystem(Flux.CoordSystem q) => Q = q;
        public CoordSystem(Point3 org, Vector3 vecX, Vector3 vecY) => Q = new Flux.CoordSystem(org.Q, vecX.Q, vecY.Q);
        public override string ToString() => Q.ToString();
        public static CoordSystem World => new CoordSystem(Flux.CoordSystem.World);
    }
}
