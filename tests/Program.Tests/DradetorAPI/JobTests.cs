/*
 * Follows a job from CSV import or hand-built creation through saving, planning on the laser and
 * the brake, nesting, sending layouts, and reporting and rendering a layout. Shop.Make gives each
 * test a fresh material, sheet stock and imported two-part job, and Shop.Nest plans and nests it,
 * so each test stands alone in the shared data folder.
 */
using Dradetor.API;
using Xunit;

namespace Program.Tests.DradetorAPI;

[Collection ("Dradetor")]
public class JobTests
{
	[Fact]
	public void CsvJobIsImportedAndFound ()
	{
		var shop = Shop.Make ();
		var job = shop.Job;
		Assert.True (job.JobNumber > 0);
		// The CSV quantities 4 and 2 become the items in file order, and an item's PO number
		// defaults to the job number and its one-based position.
		Assert.Equal ([4, 2], job.Items.Select (x => x.Qty));
		Assert.Equal ($"{job.JobNumber}-1", job.Items [0].PONumber);
		Assert.All (job.Parts, p => Assert.True (p.Feasible));
		var part = Part.ByName (job.Parts.First ().Name);
		Assert.Equal ((200f, 100f), part.FlatSize);
		// 75 and 40 equal (200 − 50) / 2 and (100 − 20) / 2, the offsets that centre the 50 by 20
		// bound on the 200 by 100 flat.
		Assert.Equal ((75d, 40d), new RectPlacer (part).FindPlacement (new Flux.API.Bound2 (0, 0, 50, 20)));
		Assert.Equal ([shop.Laser.ID, shop.Brake.ID], part.Toolings.Select (x => x.MachineID));
		Assert.Equal ($"{shop.Mat.Name} 2", Assert.IsType<CutTooling> (part.Toolings [0]).LTTPage);
		Assert.True (part.Toolings [1].Status.IsOK);
		Assert.Equal (job, Job.ByID (job.ID));
		Assert.Equal (job, Job.ByName (job.Name));
		Assert.Equal (job, Job.ByJobRef (job.JobRef));
		Assert.Equal (job, Assert.Single (Job.Query ("JobRef={0} OR Name={0}", job.JobRef)));
		Assert.False (job.NestCompleted);
		Assert.Throws<APIException> (() => Repo.ImportJob ("missing.csv"));
		var bad = Path.Combine (Directory.CreateTempSubdirectory ().FullName, "bad.csv");
		// A quantity of "many" cannot be read, so with AbortOnError the import fails and gives no
		// job.
		File.WriteAllLines (bad, ["Part,Qty,Material,Thickness,Width,Height", "Strip,many,CRS,2,10,10"]);
		var res = Repo.ImportJob (bad, EImportJob.AbortOnError);
		Assert.False (res.OK);
		Assert.Null (res.Job);
	}

	[Fact]
	public void NewJobSavesPartsCustomerAndPONumbers ()
	{
		var job = new Job (Store.New ("Ref"));
		var hinge = Store.New ("Hinge");
		var first = job.AddPart (new Part (Path.Combine ("cad", hinge + ".step")), 3);
		first.Customer = Store.New ("Client");
		first.PONumber = "PO-7";
		var second = job.AddPart (new Part (Store.New ("Lid"), "lid.step"));
		Assert.True (job.Remove (job.AddPart (new Part (Store.New ("Gone"), "gone.step"))));
		job.Save ();

		var back = Job.ByJobRef (job.JobRef);
		Assert.Equal (job.JobNumber, back.JobNumber);
		// The removed third part leaves no gap in the numbering: the second item, without a PO
		// number of its own, gets the job number and 2.
		Assert.Equal (["PO-7", $"{job.JobNumber}-2"], back.Items.Select (x => x.PONumber));
		Assert.Equal ([hinge, second.PartName], back.Parts.Select (x => x.Name));
		Assert.Equal (first.Customer, back.Items [1].Customer);
		Assert.Equal (DateTime.Today.AddDays (3), back.Items [1].DueDate);
		Assert.NotNull (Customer.Find (first.Customer));
	}

	[Fact]
	public void SavedJobAndPartKeepTheirEdits ()
	{
		var job = new Job (Store.New ("Ref"));
		var hinge = Store.New ("Hinge");
		job.AddPart (new Part (hinge, "hinge.step"), 3);
		job.Save ();

		var edit = Job.ByID (job.ID);
		edit.Items [0].Qty = 5;
		edit.JobRef = Store.New ("Ref");
		edit.AddPart (new Part (Store.New ("Lid"), "lid.step"));
		edit.Save ();
		var part = Part.ByName (hinge);
		// This part was never checked on a machine, unlike the parts Shop.Make imports, and has no
		// toolings.
		Assert.Empty (part.Toolings);
		part.RM = "S2";
		part.Save ();

		var back = Job.ByID (job.ID);
		Assert.Equal (edit.JobRef, back.JobRef);
		Assert.Equal ([5, 1], back.Items.Select (x => x.Qty));
		Assert.Equal ("S2", Part.ByName (hinge).RM);
	}

	[Fact]
	public void PlannerOffersBendingFirstCommitsAndNests ()
	{
		var shop = Shop.Make ();
		var planner = new JobPlanner ();
		planner.Add (shop.Job);
		var plans = planner.GetFeasiblePlans ().ToList ();
		Assert.Equal ([shop.Brake, shop.Laser], plans.Select (x => x.Machine));
		// Each plan has 6 to do, the 4 brackets and 2 plates; a committed plan can't be committed
		// again, and once both are committed none is feasible.
		Assert.All (plans, x => Assert.Equal (6, x.Todo));
		planner.Commit (plans [0]);
		Assert.Throws<APIException> (() => planner.Commit (plans [0]));
		planner.Commit (plans [1]);
		Assert.Empty (planner.GetFeasiblePlans ());
		Assert.False (shop.Job.NestCompleted);

		var nest = plans [1].MakeNestJob ();
		var ns = nest.AddSheet (Sheet.All.First (x => x.RM == shop.RM.Name));
		ns.Priority = 9;
		ns.Settings.SheetMargin = (10, 10, 10, 10);
		ns.Settings.BridgeGap = 5;
		ns.Settings.Vaporize = EVaporize.Pierce;
		Assert.Equal ((10f, 10f, 10f, 10f), ns.Settings.SheetMargin);
		Assert.Equal (EVaporize.Pierce, ns.Settings.Vaporize);
		Assert.Equal (3, ns.Qty);
		Assert.True (nest.Do ());
		nest.SaveResults ();
		var lyt = Assert.Single (nest.Layouts);
		Assert.Equal (6, lyt.TotalParts);
		// Packing is part area over sheet area: 4 × 200 × 100 plus 2 × 300 × 300 is 260000, and
		// 260000 over 1000 × 500 is 0.52.
		Assert.Equal (0.52f, lyt.Packing, 3);
		Assert.True (shop.Job.NestCompleted);
		Assert.Equal ([(lyt.ID, ERunState.Waiting)], shop.Job.GetLyts ());
		Assert.True (shop.Job.SendLayouts ());
		Assert.Equal (EState.Ready, Layout.ByID (lyt.ID).StateID);
		// Sending makes the waiting layout Ready, and a second send returns false.
		Assert.False (shop.Job.SendLayouts ());
	}

	[Fact]
	public void SendLayoutsCompletesAJobWhoseLayoutsRun ()
	{
		var shop = Shop.Make ();
		var cut = CutRun.GetForLyts ([shop.Nest ().ID]).Single ();
		Assert.True (cut.Commands.Get (ECommand.ReleaseLayout)!.Exec ());
		Assert.True (cut.Commands.Get (ECommand.RunLayout)!.Exec ());
		// With the layout released and running, markComplete lets SendLayouts set the job
		// Completed.
		Assert.True (shop.Job.SendLayouts (markComplete: true));
		Assert.Equal (EState.Completed, Job.ByID (shop.Job.ID).StateID);
	}

	[Fact]
	public void LayoutIsFoundReportedAndRendered ()
	{
		var shop = Shop.Make ();
		var lyt = Layout.ByName (shop.Nest ().Name);
		Assert.Equal ((shop.Laser.ID, shop.Mat.Name, shop.RM.Name, 2f, (1000f, 500f)), (lyt.MachineID, lyt.Material, lyt.RM, lyt.Thickness, lyt.Size));
		Assert.Equal ($"{shop.Mat.Name} 2", lyt.LTTPage);
		Assert.Equal (1000f, lyt.Sheet.Width);
		Assert.Equal (Util.GetLTTPageName (shop.Laser.ID, shop.RM.Name), lyt.LTTPage);
		Assert.True (lyt.IsToolingValid (shop.Laser.ID));
		Assert.False (lyt.IsToolingValid (9399));

		lyt.PkgName = "PKG-1";
		lyt.Save ();
		Assert.Equal ("PKG-1", Layout.ByID (lyt.ID).PkgName);

		var dir = Directory.CreateTempSubdirectory ().FullName;
		lyt.GenerateReport (Path.Combine (dir, "prog.nc"), lttPage: "Page X");
		// The report writes a text file and a CSV named after the layout beside the program path;
		// the page given appears in the text, but the stored LTTPage is unchanged.
		Assert.Contains ("LTTPage: Page X", File.ReadAllText (Path.Combine (dir, lyt.Name + ".txt")));
		Assert.Contains (lyt.Name, File.ReadAllLines (Path.Combine (dir, lyt.Name + ".csv")) [1]);
		Assert.Equal ($"{shop.Mat.Name} 2", Layout.ByID (lyt.ID).LTTPage);
		// A machine given for the report alone is not kept on the layout.
		lyt.GenerateReport (Path.Combine (dir, "prog.nc"), macId: shop.Brake.ID);
		lyt.Save ();
		Assert.Equal (shop.Laser.ID, Layout.ByID (lyt.ID).MachineID);

		var png = lyt.GetThumbnail (64, 32);
		// The thumbnail is a PNG: its first bytes are the signature, and bytes 16 to 23 hold the
		// width 64 and height 32 as big-endian integers.
		Assert.Equal ([137, 80, 78, 71], png [..4]);
		Assert.Equal ([0, 0, 0, 64, 0, 0, 0, 32], png [16..24]);
	}
}
