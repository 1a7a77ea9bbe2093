/*
 * Part wraps a stored part record as a Document. It is made from a CAD file, named after the file,
 * through DB.MakePart, or fetched by ID or name with null when absent. Toolings are loaded lazily
 * once by reloading the record and wrapping each tooling as CutTooling or BendTooling. Tooling
 * classes expose per-machine status and process figures.
 */
using PX.Data;
using System.IO;

namespace Dradetor.API
{
    public class Part : Document
    {
        internal Dradetor.Part Q;
        /// <summary>
        /// Example: a cadfile of "C:\cad\bracket.dxf" gives the name "bracket".
        /// </summary>
        public Part(string cadfile) : this(GetName(cadfile), cadfile) { }
        private bool mLoaded = false;
        private Tooling[] mToolings = Array.Empty<Tooling>();
        public Part(string name, string cadfile) : base(DB.MakePart(name, cadfile)) => Q = I as Dradetor.Part;
        internal Part(Dradetor.Part p) : base(p) => Q = p;
        public (float x, float y) FlatSize => (Q.Size2D.X, Q.Size2D.Y);
        public (float x, float y, float z) ModelSize => (Q.Size3D.X, Q.Size3D.Y, Q.Size3D.Z);
        public Status Status => new(Q.StateID, Q.ErrorCode);
        public float Thickness => Q.Thickness;
        public string RM { get => Q.RM; set => Q.RM = value; }
        public int BendCount => Q.BendCount;
        public bool Feasible => Q.Feasible;

        public IReadOnlyList<Tooling> Toolings => LoadToolings();
        private Tooling[] LoadToolings()
        {
            // A part with a nil ID, or one already loaded, returns the cached array, which is
            // empty until the first load.
            if (Util.IsNil(ID) || mLoaded) return mToolings;
            mLoaded = true;
            // Q is replaced by a full load so that its Toolings are filled.
            Q = DB.Load<Dradetor.Part>(Q.ID);
            // Toolings of neither the cut nor the bend kind wrap to null and are dropped by
            // NonNull.
            return mToolings = Q.Toolings.Select(Tooling.Wrap).NonNull().ToArray();
        }
        public string GetFile()
            => Local.GetFile(Q, null, false);
        public byte[] GetThumbnail()
            => DB.GetThumbnail(Q);

        public static Part ByID(Id id)
        {
            var part = DB.FetchOne<Dradetor.Part>(id);
            return part is null ? null : new Part(part);
        }
        public static Part ByName(string name)
        {
            var part = DB.FetchOne<Dradetor.Part>(name);
            return part is null ? null : new Part(part);
        }
        internal static Part Wrap(Dradetor.Part part) => part is null ? null : new Part(part);
        private static string GetName(string path)
            => Path.GetFileNameWithoutExtension(Path.GetFileName(path));
    }
    public class Tooling
    {
        internal Dradetor.Tooling Q;
        internal Tooling(Dradetor.Tooling q) => Q = q;
        public int MachineID => Q.MachineID;
        public Status Status => new(Q.Status, Q.StateID, Q.ErrorCode);
        public bool UserEdited => Q.UserEdited;
        /// <summary>
        /// Only cut and bend toolings get a wrapper; anything else, including null, gives null.
        /// </summary>
        internal static Tooling Wrap(Dradetor.Tooling tooling)
            => tooling switch
            {
                Dradetor.CutTooling ct => new CutTooling(ct),
                Dradetor.BendTooling bt => new BendTooling(bt),
                _ => null
            };
    }   
    public class CutTooling : Tooling
    {
        internal Dradetor.CutTooling Q2;
        internal CutTooling(Dradetor.CutTooling q) : base(q) => Q2 = q;
        public float EstimatedTime => Q2.EstimatedTime;
        public float CutLength => Q2.CutLength;
        public int PierceCount => Q2.PierceCount;
        public int HitCount => Q2.HitCount;
        public string LTTPage => Q2.LTTPage;
        public string Turret => Q2.Turret;
    }
    public class BendTooling : Tooling
    {
        internal Dradetor.BendTooling Q2;
        internal BendTooling(Dradetor.BendTooling q) : base(q) => Q2 = q;
        public int Ops => Q2.Ops;
        public int Setups => Q2.Setups;
        /// <summary>
        /// A missing 2D or 3D size reads as zeros instead of throwing.
        /// </summary>
        public (float x, float y) FlatSize => (Q2.Size2D?.X ?? 0, Q2.Size2D?.Y ?? 0);
        public (float x, float y, float z) ModelSize => (Q2.Size3D?.X ?? 0, Q2.Size3D?.Y ?? 0, Q2.Size3D?.Z ?? 0);
    }
}
