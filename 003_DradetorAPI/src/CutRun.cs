/*
 * Represents a cut run as a top-level Work record (BatchID 0, layout item type) whose ItemID names
 * a Layout. Its child Work records, those with BatchID equal to the run's ID, are exposed as
 * ItemRun. The layout and the child list are loaded lazily and cached, and DoRefresh reloads the
 * layout and drops the child cache. The static Get helpers query Works and then load all layouts
 * in one batch through SetLyt. FillCommands turns the permitted workflow transitions into Cmd
 * objects, and Cmd.Exec applies the transition and then adjusts Work record states.
 */
using Flux.API;
using Dradetor.API.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dradetor.API;

//
// CutRun
//
public class CutRun : Run
{
    private Layout? mLyt;
    private IReadOnlyList<ItemRun>? mItems;
    /// <summary>
    /// Only these four transitions can ever become commands for a cut run.
    /// </summary>
    private static readonly List<T> sAllowed = WF.Only(T.RunLayout, T.MarkLayoutCompleted, T.ReleaseLayout, T.RecallLayout);

    internal CutRun(Work work):base(work)
    {
    }

    /// <summary>
    /// Lazily fetched from ItemID, and the fetch repeats on each access while Layout.Wrap yields
    /// null.
    /// </summary>
    public Layout? Lyt => mLyt ??= Layout.Wrap(DB.FetchOne<Dradetor.Layout>(Q.ItemID));
    internal IReadOnlyList<ItemRun> Items => mItems ??= GetItems();

    protected override void DoRefresh()
    {
        base.DoRefresh();
        if( Lyt != null )
        {
            // Refresh w record...
            mLyt = Layout.Wrap(DB.FetchOne<Dradetor.Layout>(Lyt.IID)) ?? throw new APIException((Str)619);
            // Clearing the cache makes the next Items access query the child records again.
            mItems = null; // Refresh on demand...
        }
    }

    protected override void FillCommands()
    {
        // Commands are built once; an existing list or a missing layout skips the work.
        if( mCmds.Count > 0 || Lyt == null ) return;
        // Fully load the dude
        var lyt = Layout.Wrap(DB.Load<Dradetor.Layout>(Lyt.IID)) ?? throw new APIException((Str)619);
        // The cached layout is replaced by the fully loaded one, and its workflow item drives the
        // transitions.
        var wi = (mLyt=lyt).Q;

        PX.Workflow.GetTransitions(wi).ForEach(t =>
        {
            if( !sAllowed.Contains(t.ID) )
                return;
            // Do NOT allow Recall Layout if NOT Processing, as TP 
            // expects this with NON ACTIVE runs...
            if( t.ID == T.MarkLayoutCompleted && State != ERunState.Processing )
                return;
            // Arguments are bound to this run, and a transition is offered only if CanApply
            // accepts it.
            var args = new TArgs(t, wi).Set(this);
            if( args.CanApply() )
                mCmds.Add(new Cmd(this, args));
        });
    }

    public override string ToString() => $"{Lyt?.Name}  {Q.Todo}/{Q.Total}";

    IReadOnlyList<ItemRun> GetItems()
    {
        const string qry = "Process='1' AND BatchID={0}";
        // SetLytPart runs on the fetched list to attach each child's Part.
        return DB.Fetch<Work, ItemRun>(w => new ItemRun(w), new QueryBuilder<Work>(qry, Util.PId(ID)), SetLytPart);
    }

    public static IReadOnlyList<CutRun> Get(ERunState state = ERunState.Active)
    {
        const string qry = "Process='1' AND BatchID=0 AND ItemType={0}";
        const EItem type = EItem.Lyt;
        // ApplyState returns the query text and a value that is passed as the query argument after
        // the item type.
        var (q, s) = ApplyState(qry, state);
        return DB.Fetch<Work, CutRun>(w => new CutRun(w), new QueryBuilder<Work>(q, type, s), SetLyt);
    }

    // Get Cuts for the specified laysets (JobItems)
    public static IReadOnlyList<CutRun> GetForLyts(IEnumerable<Id> lyts, ERunState state = ERunState.Any)
    {
        // Empty input returns an empty list without querying.
        if( !lyts.Any() ) return [];

        const string qry = "Process='1' AND BatchID=0 AND ItemID IN ({0}) AND ItemType={1}";
        const EItem type = EItem.Lyt;
        var (q, s) = ApplyState(qry, state);
        return DB.Fetch<Work, CutRun>(w => new CutRun(w), new QueryBuilder<Work>(q, Util.PId(lyts), type, s), SetLyt);
    }
    // Get Cuts for the specified jobitems
    public static IReadOnlyList<CutRun> GetForJobItems(IEnumerable<Id> jitems, ERunState state = ERunState.Any)
    {
        if( !jitems.Any() ) return [];

        // The inner select finds the batches that contain the given job items ({0}); the outer
        // select returns those batches' layout ItemIDs ({1} is the item type). The IDs are then
        // resolved through GetForLyts.
        const string qry =
              "SELECT ItemID FROM Works WHERE Process='1' AND ItemType={1} AND " +
              "ID IN (SELECT DISTINCT BatchID FROM Works WHERE Process='1' AND JobItem IN ({0}))";
        const EItem type = EItem.Lyt;
        var ids = DB.QueryCol<Dradetor.Id>(qry, Util.PId(jitems), type);
        return GetForLyts(ids.AId(), state);
    }

    static void SetLyt(IList<CutRun> coll)
    {
        // Loading all ItemIDs in one call lets each run look its layout up by index instead of
        // issuing one fetch per run.
        var db = new DBSet(load: false);
        db.Lyts.Load(coll.Select(x=>x.Q.ItemID));
        coll.ForEach(x => x.mLyt = Layout.Wrap(db.Lyts[x.Q.ItemID]));
    }

    void SetLytPart(IList<ItemRun> coll)
    {
        var db = new DBSet(load: false);
        // All layout-part rows for this layout are fetched once; each child takes the first row
        // whose JobItemID matches, and children without a match keep mPart unset.
        var lparts = DB.Fetch<LytPart>("LytID={0}", Q.ItemID);

        // Load parts for lyt_parts
        db.Parts.Load(lparts.Select(x => x.PartID));

        coll.ForEach(r =>
        {
            var lp = lparts.FirstOrDefault(x => x.JobItemID == r.JobItem);
            if( lp != null )
                r.mPart = Part.Wrap(db.Parts[lp.PartID]);
        });
    }

    //
    // Cmd
    //
    class Cmd : TransitionCmd
    {
        readonly CutRun   Cut;

        public Cmd(CutRun  run, TArgs args):base(args)
           => Cut = run;

        public override bool Exec(object? args=null)
        {
            // If the base transition fails, no Work record is touched.
            if( !base.Exec() )
                return false;

            // -1 is a sentinel meaning no state change; only RecallLayout sets a real state.
            S newstate = (S)(-1);

            // Work record management...
            if( ID == ECommand.RecallLayout || ID == ECommand.MarkLayoutCompleted )
            {
                var lyt = Cut.Lyt?.Q;
                if( Cut.State == ERunState.Processing && lyt != null )
                {
                    // Undo any processing by System so Design can take control...
                    FSMExtensions.Apply(T.CutLayout, lyt, null, true);
                }

                if( ID == ECommand.RecallLayout )
                    // NB:  This is NOT a normal Stop.  We want TP to learn this and
                    // leave the layout alone for Design.
                    newstate = S.WAITING;
            }

            // Deal w Work record...
            if( (int)newstate != -1 && Cut.Q.SetState(newstate, E.Process) )
            {
                // Special case: Update ALL Layout Work record(s)
                DB.Exec("UPDATE Works SET StateID={0} WHERE Process='1' AND BatchID={1}", newstate, Cut.Q.ID);
            }

            // Marks the run as changed after every successful execution, including transitions
            // that change no state.
            Cut.Dirty = true;
            return true;
        }
    }
}
