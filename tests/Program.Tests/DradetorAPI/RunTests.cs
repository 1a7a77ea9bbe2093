/*
 * Checks the cut and bend runs that planning and nesting create, the commands that move a layout
 * and a part through release, running and recall, and the workflow triggers that mark runs
 * Printed. Each test builds and nests its own shop with Shop.Make and Shop.Nest.
 */
using Dradetor.API;
using Dradetor.API.Internal;
using Xunit;
using E = Dradetor.E;
using S = Dradetor.S;
using T = Dradetor.T;
using TArgs = Dradetor.TArgs;

namespace Program.Tests.DradetorAPI;

[Collection ("Dradetor")]
public class RunTests
{
	[Fact]
	public void RunsAreFoundForLayoutsAndJobItems ()
	{
		var shop = Shop.Make ();
		var lyt = shop.Nest ();
		var items = shop.Job.Items.Select (x => x.ID).ToList ();
		var cut = Assert.Single (CutRun.GetForLyts ([lyt.ID]));
		Assert.Equal ((ERunState.Waiting, shop.Laser.ID, lyt), (cut.State, cut.MachineID, cut.Lyt));
		Assert.Contains (cut, CutRun.Get ());
		Assert.Equal (cut, Assert.Single (CutRun.GetForJobItems (items)));
		// The cut run has one item per job part, holding the CSV totals 4 and 2.
		Assert.Equal ([4, 2], cut.Items.Select (x => x.Total));
		Assert.Equal (shop.Job.Parts.Select (x => x.Name), cut.Items.Select (x => x.Part.Name));

		var bends = BendRun.GetForJobItems (items);
		Assert.Equal (items, bends.Select (x => x.JobItem));
		// There is one bend run per job item, and each starts Ready.
		Assert.All (bends, x => Assert.Equal (ERunState.Ready, x.State));
		Assert.Contains (bends [0], BendRun.Get (ERunState.Ready));
		Assert.Equal (shop.Job.Parts.First (), bends [0].Part);

		// A run whose layout or part record is gone has none (each is put back after).
		Dradetor.DB.Delete (lyt.Q);
		Assert.Null (CutRun.GetForLyts ([lyt.ID]).Single ().Lyt);
		// Each deleted record is saved back at once, since the collection's other tests use the
		// same database.
		Dradetor.DB.Save (lyt.Q);
		var part = bends [0].Part;
		Dradetor.DB.Delete (part.Q);
		Assert.Null (BendRun.GetForJobItems (items) [0].Part);
		Dradetor.DB.Save (part.Q);
	}

	[Fact]
	public void RunCommandsMoveLayoutAndPartThroughTheWorkflow ()
	{
		var shop = Shop.Make ();
		var cut = CutRun.GetForLyts ([shop.Nest ().ID]).Single ();
		// A waiting cut run offers only the release command; once released it offers run and
		// recall, and recalling sets the layout back to Waiting and brings release back.
		Assert.True (Assert.Single (cut.Commands).Exec ());
		Assert.Equal ([ECommand.RunLayout, ECommand.RecallLayout], cut.Commands.Select (x => x.ID));
		Assert.True (cut.Commands.Get (ECommand.RunLayout)!.Exec ());
		Assert.Equal (EState.Processing, Layout.ByID (cut.Lyt!.ID).StateID);
		Assert.True (cut.Commands.Get (ECommand.RecallLayout)!.Exec ());
		Assert.Equal (EState.Waiting, Layout.ByID (cut.Lyt!.ID).StateID);
		Assert.Equal (ECommand.ReleaseLayout, Assert.Single (cut.Commands).ID);

		var bend = BendRun.GetForJobItems ([shop.Job.Items [0].ID]).Single ();
		Assert.Equal (2, bend.Commands.Count);
		Assert.True (bend.Commands [0].Exec ());
		Assert.Single (bend.Commands);
	}

	[Fact]
	public void WorkflowCallbacksNestAndPrintReadyRuns ()
	{
		ACallbacks.Register ();
		var shop = Shop.Make ();
		var lyt = shop.Nest ();

		var bend = BendRun.GetForJobItems ([shop.Job.Items [0].ID]).Single ();
		Assert.True (bend.Commands [0].Exec ());
		var part = bend.Part.Q;
		Assert.True (new TArgs (T.OnReadyToNest, part).Set (bend).Apply ());
		Assert.Equal (ERunState.Printed, bend.State);
		Assert.Contains (bend, BendRun.Get (ERunState.Printed));
		// A second OnReadyToNest on the now Printed run returns false; OnReadyUncut then sets the
		// part Ready and the bend run back to Ready.
		Assert.False (new TArgs (T.OnReadyToNest, part).Set (bend).Apply ());
		Assert.True (new TArgs (T.OnReadyUncut, part).Set (bend).Apply ());
		Assert.Equal (EState.Ready, Part.ByID (part.ID).StateID);
		Assert.Equal (ERunState.Ready, BendRun.GetForJobItems ([shop.Job.Items [0].ID]).Single ().State);

		var cut = CutRun.GetForLyts ([lyt.ID]).Single ();
		// The cut tag trigger fails while the run is Waiting; once the run and its first item are
		// set Ready it prints both, and the second item, left Waiting, stays Waiting.
		Assert.False (new TArgs (T.OnReadyCutTag, lyt.Q).Set (cut).Apply ());
		cut.Q.SetState ((S)ERunState.Ready, E.None);
		cut.Items [0].Q.SetState ((S)ERunState.Ready, E.None);
		Assert.True (new TArgs (T.OnReadyCutTag, lyt.Q).Set (cut).Apply ());
		Assert.Equal (ERunState.Printed, cut.State);
		Assert.Equal (EState.Waiting, Layout.ByID (lyt.ID).StateID);
		Assert.Equal ([ERunState.Printed, ERunState.Waiting], CutRun.GetForLyts ([lyt.ID]).Single ().Items.Select (x => x.State));
	}
}
