/*
 * Collects job items and turns the plannable work on them into per-machine plans, listed with
 * bending before cutting. Commit asks Planning again for a plan's items on its machine and hands
 * them to PlanBend or PlanCut. PlanOneJob separately walks the available cut machines round-robin,
 * starting at NextMachine. It plans the first job that passes CanPlanJob and whose parts are all
 * OK, and sends it back to the machine the job first went to, as recorded in mJobMachine.
 * Plan.MakeNestJob builds an interactive nesting over a plan's items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static PX.Toolkit.Extensions;

namespace Dradetor.API
{
    public class JobPlanner
    {
        /// <summary>
        /// PlanOneJob skips a job only when this returns false; when the delegate is null, the
        /// lifted negation gives null, so every job passes.
        /// </summary>
        internal Predicate<(Id ID, string JobRef)> CanPlanJob;

        public JobPlanner()
        {
        }

        public void Add(Job job)
            => Add(job.Items);
        /// <summary>
        /// Items are stored by ID, so an item whose ID is already held replaces the earlier one,
        /// and adding the same job twice leaves one entry per item.
        /// </summary>
        public void Add(IEnumerable<Job.Item> items)
            => items.ForEach(i => mItems[i.ID] = i);

        /// <summary>
        /// Commit a plan to assigning the work to the machine.
        /// </summary>
        /// <exception cref="APIException"></exception>
        public void Commit(Plan plan)
        {
            // The plannables are asked for again instead of reusing plan.Items, so work that was
            // planned since the plan was built no longer shows up.
            var plannables = Planning.GetPlannables(from x in plan.Items select x.JobItem, new[] { plan.Machine.Q });
            // An empty answer is reported as a stale plan rather than silently planning nothing.
            if (plannables.IsBlank()) throw new APIException("The plan is out of date");
            // Only BendMachine instances use PlanBend; every other machine type goes through
            // PlanCut.
            if (plan.Machine is BendMachine)
            {
                Planning.PlanBend(plannables, plan.Machine.ID);
            }
            else
            {
                Planning.PlanCut(plannables, plan.Machine.ID);
            }
        }

        public IEnumerable<Plan> GetFeasiblePlans()
        {
            // Only item IDs are passed, with no machine list, so plannables for every machine come
            // back and are then split by their MachineID.
            var plannables = Planning.GetPlannables(from x in mItems.Values select x.Q.ID);
            // A group whose machine ID Machine.Get cannot resolve is dropped; for example, a
            // bending plan ranks 0 and sorts ahead of a cutting plan ranked 1.
            return plannables.GroupBy(x => x.MachineID)
                .Select(g => new Plan(Machine.Get(g.Key), g))
                .Where(x => x.Machine != null)
                .OrderBy(x => ProcessOrder(x.Machine));
        }

        /// <summary>
        /// A null machine or any process other than bending or cutting ranks 999, which sorts last.
        /// </summary>
        internal static int ProcessOrder(Machine mac)
            => mac?.Process switch
            {
                EProcess.Bending => 0,
                EProcess.Cutting => 1,
                _ => 999
            };

        /// <summary>
        /// Loads the status of every distinct job in one call, then keeps, per job, only the item
        /// statuses of items held here; items absent from their job's status are left out.
        /// </summary>
        private JobStatus GetStatus()
        {
            JobStatus.Load((from i in mItems select i.Value.JobID).Distinct(), false);
            var items = new List<ItemStatus>();
            foreach (var group in mItems.Values.GroupBy(x => x.JobID))
            {
                var js = JobStatus.Get(group.Key, false, false);
                foreach (var i in group)
                {
                    if (js.Items.TryGetValue(i.ID, out var t))
                        items.Add(t);
                }
            }
            return new JobStatus(items);
        }

        readonly Dictionary<Id, Job.Item> mItems = new Dictionary<Id, Job.Item>();
        /// <summary>
        /// Start offset into the available cut machine list, advanced modulo its count after a job
        /// is planned on the machine reached in rotation.
        /// </summary>
        int NextMachine=0;
        /// <summary>
        /// Job ID to the cut machine the job was first planned on, so that later rounds for the
        /// same job go back to it.
        /// </summary>
        Dictionary<Dradetor.Id, Dradetor.CutMachine> mJobMachine = new Dictionary<Dradetor.Id, Dradetor.CutMachine>();
        /// <summary>
        /// Plan a single job.
        /// </summary>
        internal Job PlanOneJob()
        {
            // The machine list is rebuilt on every call; with no available cut machines the loop
            // never runs and null is returned.
            var machines = Dradetor.Machine.Available.OfType<Dradetor.CutMachine>().ToList();
            var db = new DBSet(isClient: true);
            var parts = new DBSet(false).Parts;

            //Each machine gets a turn
            for(int cm = 0; cm < machines.Count; cm++)
            {
                // Example: with 3 machines and NextMachine 2, the machines are tried in the order
                // 2, 0, 1.
                var mi = (NextMachine + cm) % machines.Count;
                var mac = machines[mi];
                var plannables = Planning.GetPlannables(new[] { mac });
                // Plannables are grouped by RM and then by job, so each job's items on one raw
                // material are planned together.
                foreach(var rmGroup in plannables.GroupBy(x => x.RM))
                    foreach (var job in rmGroup.GroupBy(x => x.JobID))
                    {
                        var dbj = db.Jobs[job.Key];
                        if (dbj is null || !CanPlanJob?.Invoke((dbj.ID, dbj.JobRef)) is true) continue;
                        var pitems = parts[dbj.Items.Select(x => x.PartID)];
                        // A job is skipped while any of its parts is not in an OK state.
                        if (pitems.Any(x => x.StateID.IsOK() is false)) continue;
                        IEnumerable<Plannable> toPlan = job;
                        var mid = mac.ID;
                        bool rotate = true;
                        // If the job already has a first machine that still has plannables for
                        // these items, they go there and the rotation is left as it is.
                        if (mJobMachine.TryGetValue(dbj.ID, out var first))
                        {
                            var onFirst = Planning.GetPlannables(from x in job select x.JobItem, new[] { first });
                            if (onFirst.IsNotBlank())
                            {
                                toPlan = onFirst;
                                mid= first.ID;
                                rotate = false;
                            }
                        }
                        // A zero result counts as nothing planned, and the scan goes on to the
                        // next job.
                        if (Planning.PlanCut(toPlan, mid) != 0)
                        {
                            // The first machine is recorded once; if an entry exists and the work
                            // went to the scanning machine instead, that machine replaces it.
                            if(mJobMachine.TryAdd(dbj.ID, mac) is false && rotate)
                            {
                                mJobMachine[dbj.ID] = mac;
                            }
                            if(rotate)
                                NextMachine = (NextMachine + 1) % machines.Count;
                            // At most one job is planned per call.
                            return new Job(dbj);
                        }
                    }
            }
            return null;
        }

        public class Plan
        {
            internal readonly IEnumerable<Plannable> Items;
            public readonly Machine Machine;
            internal Plan(Machine mac, IEnumerable<Plannable> items)
            {
                Machine = mac;
                Items = items;
            }

            public int Total => (from x in Items select x.Total).Sum();
            public int Todo => (from x in Items select x.Todo).Sum();

            public override string ToString()
                => $"{Machine.Tech}, {Machine}: {Todo}";

            /// <summary>
            /// Build a NestJob including all the Parts on the Plan.
            /// </summary>
            public NestJob MakeNestJob()
            {
                var prog = Hub.SetProgress(null);
                var iNesting = new Dradetor.Nesting.InteractiveNesting(prog);
                // Parts and sheets are set only for cut machines; for any other machine the
                // NestJob wraps an empty nesting, and FX.Init runs only when the cut machine is
                // not MCAM.
                if (Machine.Q is Dradetor.CutMachine cm)
                {
                    if (cm.IsMCAM is false) FX.Init();
                    iNesting.SetParts(cm, Items);
                    iNesting.AddNestSheets(null);
                }
                return new NestJob(iNesting);
            }

        }
    }
}
