namespace Flux.API
{
    /// <summary>
    /// Back-gauge data of one finger for a bend: where it stands, how it retracts and the surface it
    /// touches. A value copy of the engine's record.
    /// </summary>
    public readonly struct BGData
    {
        internal BGData(Flux.BGData q)
        {
            Position = new Point3(q.Position);
            Retraction = new Point3(q.Retraction);
            Surface = q.Surface;
        }

        public Point3 Position { get; }
        public Point3 Retraction { get; }
        public int Surface { get; }
    }
}
