using Dradetor.API;

namespace Program.Tests.DradetorAPI;

/// <summary>A material with sheets, a laser and a press brake, and an imported job whose parts were checked on both</summary>
class Shop
{
	public Material Mat = null!;
	public RawMaterial RM = null!;
	public Machine Laser = null!, Brake = null!;
	public Job Job = null!;

	public static Shop Make ()
	{
		var shop = new Shop
		{
			Laser = Catalogue.Install (9301, ETech.Laser, EProcess.Cutting),
			Brake = Catalogue.Install (9302, ETech.Bend, EProcess.Bending),
			Mat = new Material (Store.New ("Steel")),
		};
		Material.Add (shop.Mat);
		shop.RM = shop.Mat.AddRawMaterial (Store.New ("S2-"), 2f);
		Sheet.AddOne (new Sheet (shop.RM, 1000, 500, 3));
		var csv = Path.Combine (Directory.CreateTempSubdirectory ().FullName, Store.New ("Order") + ".csv");
		File.WriteAllLines (csv, ["Part,Qty,Material,Thickness,Width,Height",
								  $"{Store.New ("Bracket")},4,{shop.Mat.Name},2,200,100", $"{Store.New ("Plate")},2,{shop.RM.Name},2,300,300"]);
		var res = Repo.ImportJob (csv);
		shop.Job = res.Job!;
		foreach (var part in shop.Job.Parts)
		{
			part.GetToolingStatus (shop.Laser, null);
			part.GetToolingStatus (shop.Brake, null);
		}
		return shop;
	}

	/// <summary>Plans the job on both machines and nests the laser's plan</summary>
	public Layout Nest ()
	{
		var planner = new JobPlanner ();
		planner.Add (Job);
		var plans = planner.GetFeasiblePlans ().ToList ();
		plans.ForEach (planner.Commit);
		var nest = plans.Single (x => x.Machine.Equals (Laser)).MakeNestJob ();
		nest.Do ();
		nest.SaveResults ();
		return nest.Layouts.Single ();
	}
}
