/*
 * Checks the view layer: a scene graph of grouped and transformed view models rendered to a
 * figure, and the garnish library read from the data folder and flushed back to it. Lux.UIScene,
 * BA.DPIScale and FLUXSDK_DATA are process-wide, so the class runs in the "Flux engine"
 * collection.
 */
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

[Collection("Flux engine")]
public class ViewTests
{
	[Fact]
	public void UISceneOfCustomModelsIsDrawnThroughItsTransforms()
	{
		Point3[] line = [new Point3(0, 0, 0), new Point3(10, 0, 0)];
		bool noHLR = false;
		// Only the first model records NoHLR, so the test can see it was set during drawing and
		// cleared afterwards.
		var scene = new Scene(new GroupVModel(new SimpleVM(() => { noHLR = Flux.Lux.NoHLR; Lux.Draw(EDraw.Lines, line); }),
			new XfmVModel(new SimpleVM(() => Lux.Draw(EDraw.Lines, line)), Matrix3.Translation(0, 0, 5))),
			new Bound3(new Point3(0, 0, 0), new Point3(10, 0, 5))) { Viewpoint = new Viewpoint(-30, 60) };
		Lux.UIScene = scene;
		// The later check that PanVector.X is -10 depends on this zoom about (10, 0) by 2.
		scene.Zoom(new Point2(10, 0), 2);

		// The host renders its UI scene; the stand-in walks the graph and gives a blank image.
		var fig = Flux.Lux.RenderToFigure(Flux.Lux.UIScene, new Flux.NPoint2(64, 48), true);
		Assert.Equal((64, 48), (fig.Bitmap.Width, fig.Bitmap.Height));
		// The Z of each line's second point is 0 for the plain model and 5 for the one under
		// Translation(0, 0, 5).
		Assert.Equal([0.0, 5.0], Flux.Lux.Drawn.Select(a => a.Item3[1].Z));
		Assert.All(Flux.Lux.Drawn, a => Assert.Equal(Flux.Color32.Yellow, a.Item2));
		// After rendering, the colour is back to Nil and NoHLR is false, although noHLR saw it
		// true while drawing.
		Assert.Equal((Flux.Color32.Nil, true, false), (Flux.Lux.Color, noHLR, Flux.Lux.NoHLR));
		Assert.Equal(scene, Lux.UIScene);
		Assert.Equal((-30.0, 60.0, -10.0), (Lux.UIScene.Viewpoint.XRot, Lux.UIScene.Viewpoint.ZRot, Lux.UIScene.PanVector.X));
		// A scene given no viewpoint starts isometric.
		Assert.Equal(Viewpoint.Isometric, new Scene(new SimpleVM(() => { }), new Bound3(new Point3(0, 0, 0), new Point3(1, 1, 1))).Viewpoint);
	}

	[Fact]
	public void GarnishLibraryGivesThumbnailsAndIsFlushedToTheDataFolder()
	{
		var data = DataFolder.New();
		Directory.CreateDirectory(Path.Combine(data, "Garnish"));
		File.WriteAllText(Path.Combine(data, "Garnish", "formings.json"), """
			[{"ID":1,"GUID":"6a4c2e0e-8c1f-4f56-9b0e-3f2f5d7c1a11","Name":"Louvre","Layer":"FORM","Surfaces":[[[0,0,0],[40,10,4]]]},
			 {"ID":2,"Name":"Bridge","Layer":"FORM","Surfaces":[[[5,5,0],[45,15,4]]]}]
			""");
		// Read from Garnish/formings.json under the current data folder; the second entry has no
		// GUID and still loads.
		var formings = Garnish.Formings.ToArray();
		Assert.Equal(["Louvre", "Bridge"], formings.Select(a => a.Name));
		// 4 is the Z extent of the first surface's box, from 0 to 4.
		Assert.Equal(4, formings[0].Height);
		Assert.True(formings[0].SimilarTo(formings[1]));

		var dpi = Flux.BA.DPIScale;
		Flux.BA.DPIScale = 1.5;
		// The 100 argument scaled by 1.5 gives 150 on both sides; the scale is restored in finally
		// because it is process-wide.
		try { Assert.Equal((150.0, 150.0), (formings[0].GetThumbnail(30, 100).Bound.Width, formings[0].GetThumbnail(30, 100).Bound.Height)); }
		finally { Flux.BA.DPIScale = dpi; }

		formings[1].Name = "Bridge 2";
		// Flush writes the renamed entry back to disk. A fresh folder then shows an empty library,
		// and pointing FLUXSDK_DATA back re-reads the flushed file.
		Garnish.Flush();
		DataFolder.New();
		Assert.Empty(Garnish.All);
		Environment.SetEnvironmentVariable("FLUXSDK_DATA", data);
		Assert.Equal(["Louvre", "Bridge 2"], Garnish.All.Select(a => a.Name));
	}
}
