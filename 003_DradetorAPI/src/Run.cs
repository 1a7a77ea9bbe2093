/*
 * Run wraps a Work row. Setting Dirty makes the next read of Q fetch the row again and clear the
 * cached commands. ItemRun adds the job item and a lazily fetched part. BendRun queries bending
 * rows and turns the allowed workflow transitions of its part into commands. Executing a command
 * clears that list and, on success, marks the run dirty, so the next read reloads the row and
 * rebuilds the commands.
 */
using PX.Data;
using Dradetor.UI;
using PX.Common;

namespace Dradetor.API
{
    /// <summary>
    /// Represents the row.
    /// </summary>
    public class Run : IEquatable<Run>
    {
        internal bool Dirty;
        private Work mQ;
        protected List<ICmd> mCmds = new List<ICmd>();
        internal Run(Work work)
            => mQ = work;
        /// <summary>
        /// Goes through Q, so reading the ID of a dirty run triggers a reload.
        /// </summary>
        public Id ID => Q.ID;
        public IReadOnlyList<ICmd> Commands
        {
            get
            {
                // Commands are rebuilt only while they are empty; a dirty run reloads its row
                // (which clears them) first, so reading State while filling keeps what was added.
                if (Dirty) _ = Q;
                FillCommands();
                return mCmds;
            }
        }
        public EProcess Process => Q.Process;
        public int MachineID => Q.MachineID;
        public int Total => Q.Total;
        public int Todo => Q.Todo;
        public Id OperatorID => Q.OperatorID;
        /// <summary>
        /// Get the state of the run.
        /// </summary>
        public ERunState State => Q.StateID;
        /// <summary>
        /// The stored timestamps are cast to int before conversion.
        /// </summary>
        public DateTime TSStart => BConverters.TSToDT((int)Q.TSStart);
        public DateTime TSLast => BConverters.TSToDT((int)Q.TSLast);

        /// <summary>
        /// Runs are equal when their IDs match, whatever their subclass; GetHashCode uses the same
        /// ID, so equal runs hash alike.
        /// </summary>
        public bool Equals(Run other) => ID == other?.ID;
        public override bool Equals(object obj) => Equals(obj as Run);
        public override int GetHashCode() => ID.GetHashCode();
        protected virtual void FillCommands() { }
        /// <summary>
        /// Fetches the row again by its current ID; BendRun extends this to reload the part as
        /// well.
        /// </summary>
        protected virtual void DoRefresh() => mQ = DB.FetchOne<Work>(mQ.ID);
        internal Work Q
        {
            get
            {
                // Commands are cleared before the refresh, and Dirty is reset only after DoRefresh
                // returns.
                if (Dirty is false) return mQ;
                mCmds.Clear();
                DoRefresh();
                Dirty = false;
                return mQ;
            }
        }
        protected static (string query, S state) ApplyState(string query, ERunState state)
        {
            var t = (S)state;
            if (state != ERunState.Any)
            {
                // The next placeholder index is the count of '{' in the query, e.g. "Process='2'
                // AND ItemType={0}" gets " AND StateID={1}"; for Any the query is unchanged and
                // the cast state is still returned.
                var paramIndex = query.Count(ch => ch == '{');
                if (state == ERunState.Active)
                {
                    query += $" AND StateID <> {{{paramIndex}}}";
                    // Active means "not this state", with COMPLETED as the state it is
                    // compared against.
                    t = S.COMPLETED;
                    return (query, t);
                }
                query += $" AND StateID={{{paramIndex}}}";
            }
            return (query, t);
        }
    }
    /// <summary>
    /// Class for the row of an ItemRun.  
    /// </summary>
    public class ItemRun : Run
    {
        internal Part mPart;
        internal ItemRun(Work work) : base(work) { }
        /// <summary>
        /// The reference to the JobItem.
        /// </summary>
        public Id JobItem => Q.JobItem;
        public Part Part => mPart ??= FetchPart();
        public override string ToString() => $"{Part?.Name}  {Q.Todo}/{Q.Total}";
        protected virtual Part FetchPart()
        {
            // Uses the cached part's IID when there is one; otherwise it looks up the PartID of
            // this run's job item.
            var id = mPart is not null ? mPart.IID : DB.Query<Dradetor.Id>($"SELECT PartID FROM JobItems WHERE ID={{0}}", Q.JobItem);
            return Part.Wrap(DB.FetchOne<Dradetor.Part>(id));
        }
    }
    /// <summary>
    /// The class for the Work row.
    /// </summary>
    public class BendRun : ItemRun
    {
        /// <summary>
        /// Only these workflow transitions can become commands.
        /// </summary>
        private static readonly List<T> sAllowed = WF.Only(
            WF.ID.Released
            , WF.ID.Retracted
            , WF.ID.Paused
            , WF.ID.Deleted
            , WF.ID.Finished
            , WF.ID.Removed
            , WF.ID.OverProd
            , WF.ID.Processing
            , WF.ID.QM
            , WF.ID.Damaged
            , WF.ID.Maintenance
            , WF.ID.Stamp
            , WF.ID.Inspect
            );

        internal BendRun(Work work) : base(work) { }
        protected override void DoRefresh()
        {
            base.DoRefresh();
            if (Part is not null)
            {
                // After the row is fetched again, the part is also reloaded by its IID, and a part
                // that has disappeared throws.
                mPart = Part.Wrap(DB.FetchOne<Dradetor.Part>(Part.IID)) ?? throw new APIException(Str.PartNotFound);
            }
        }
        protected override Part FetchPart()
            => Part.Wrap(DB.FetchOne<Dradetor.Part>(Q.ItemID));
        protected override void FillCommands()
        {
            // Commands are built only when the list is empty and a part exists; each early return
            // leaves it empty, so the next read tries again.
            if (mCmds.Count > 0 || Part is null) return;
            // The part is freshly loaded and replaces mPart, so transitions are read from its
            // current workflow state.
            var part = Part.Wrap(DB.Load<Dradetor.Part>(Part.IID));
            if (part is null) return;
            var wi = (mPart = part).Q;
            var allowed = PX.Workflow.GetTransitions(wi).Where(t =>
            {
                if (sAllowed.Contains(t.ID) is false) return false;
                // Processing is offered only while the run itself is in the Processing state.
                if(t.ID == WF.ID.Processing && State != ERunState.Processing) return false;
                return true;
            }).ToList();
            if (allowed.Count == 0) return;
            var jitem = Util.PId(JobItem);
            var job = DB.Load<Dradetor.Job>(DB.Query<Dradetor.Id>($"SELECT JobID FROM JobItems WHERE ID={{0}}", jitem));
            if (job is null) return;
            var ji = job.Items.FirstOrDefault(x => x.ID == jitem);
            if (ji is null) return;
            // The job's status is loaded before PartVM is built from the part, job item and job.
            JobStatus.Load(new[] { job.ID }, false);
            var vm = new PartVM(wi, ji, job);
            allowed.ForEach(t =>
            {
                var args = new TArgs(t, wi, vm).Set(this);
                // Each allowed transition becomes a command only if its arguments can apply.
                if (args.CanApply())
                    mCmds.Add(new Cmd(this, args));
            });
        }
        /// <summary>
        /// Get the work items which are active at the moment.
        /// </summary>
        public static IReadOnlyList<BendRun> Get(ERunState state = ERunState.Active)
        {
            // Example: the default Active state gives "Process='2' AND ItemType={0} AND StateID <>
            // {1}" with parameters P.Part and COMPLETED.
            var (query, s) = ApplyState("Process='2' AND ItemType={0}", state);
            return DB.Fetch<Work, BendRun>(w => new BendRun(w), new QueryBuilder<Work>(query, new object[] { P.Part, s }), SetPart);

        }
        public static IReadOnlyList<BendRun> GetForJobItems(IEnumerable<Id> jitems, ERunState state = ERunState.Any)
        {
            // An empty ID list returns an empty array without querying.
            if (jitems.Any() is false) return Array.Empty<BendRun>();
            var (query, s) = ApplyState("JobItem IN ({0}) AND Process='2'", state);
            return DB.Fetch<Work, BendRun>(w => new BendRun(w), new QueryBuilder<Work>(query, new object[] { jitems.Select(x => Util.PId(x)), s }), SetPart);
        }
        /// <summary>
        /// Loads the parts of all fetched runs in one batch, then assigns each run its part, so
        /// reading Part later needs no fetch per run.
        /// </summary>
        private static void SetPart(IList<BendRun> coll)
        {
            var db = new DBSet(false);
            db.Parts.Load(coll.Select(x => x.Q.ItemID));
            coll.ForEach(x => x.mPart = Part.Wrap(db.Parts[x.Q.ItemID]));
        }

        private class Cmd : TransitionCmd
        {
            readonly BendRun Bend;
            public Cmd(BendRun run, TArgs args) : base(args) => Bend = run;
            public override bool Exec(object args = null)
            {
                // The command list is cleared after every execution, but the run is marked dirty
                // only when the transition succeeded.
                var ret = base.Exec();
                Bend.mCmds.Clear();
                if (ret) Bend.Dirty = true;
                return ret;
            }
        }
    }
}
