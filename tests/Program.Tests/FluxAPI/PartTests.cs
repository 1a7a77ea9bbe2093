/*
 * Exercises Part loading and saving with hand-written FX files. It covers a round trip through a
 * file and a stream, the APIException code and file name for missing or malformed input, and
 * turning a model-only part into sheet metal that is unfolded and folded again. WriteFX puts each
 * input in its own temporary folder, so the tests share no files. This class sits outside the
 * "Flux engine" collection.
 */
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

public class PartTests
{
	/// <summary>
	/// Writes an FX file in the engine stand-in's JSON form: a 120 x 80 flat with a hole of radius 5
	/// and one bend line across it, or only a model bound when flat is false.
	/// </summary>
	internal static string WriteFX(bool flat = true)
	{
		var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "Bracket.fx");
		// Single quotes are swapped for double quotes after the text is built, so the JSON needs
		// no escaping inside the C# string. The hole is a closed pline of two segments between
		// (55,55) and (65,55), which are 10 apart.
		File.WriteAllText(file, ("{'info':{'name':'Bracket','material':'Steel','thickness':2},'flags':1,'category':1,"
			+ (flat ? "'dwg':[{'type':'pline','closed':true,'segs':[[0,0,120,0,0],[120,0,120,80,0],[120,80,0,80,0],[0,80,0,0,0]]},"
				+ "{'type':'pline','closed':true,'segs':[[55,55,65,55,1],[65,55,55,55,1]]},"
				+ "{'type':'bendline','pts':[[0,30],[120,30]],'angle':90,'radius':2,'kFactor':0.4}]}"
			: "'model':{'bound':[10,20,0,60,45,3]}}")).Replace('\'', '"'));
		return file;
	}

	[Fact]
	public void PartIsLoadedSavedAndLoadedAgain()
	{
		var file = WriteFX();
		var part = Part.Load(file);
		Assert.Equal(("Bracket", "Steel", 2.0, file), (part.Info.Name, part.Info.MatlName, part.Info.Thickness, part.Info.FileName));
		Assert.Equal("120 x 80", part.Info.FlatSize.ToS(1));

		// Changing the thickness before saving shows that the saved data, not the source file, is
		// what comes back.
		part.Info.Thickness = 3;
		var copy = Path.ChangeExtension(file, ".copy.fx");
		part.SaveFX(copy);
		var stm = new MemoryStream();
		// The chain covers both the file and the stream forms of SaveFX and LoadFX; the stream
		// must be rewound before it is read back.
		Part.Load(copy).SaveFX(stm);
		stm.Position = 0;
		var back = Part.LoadFX(stm);
		// Three entities: the outline, the hole and the bend line.
		Assert.Equal((3.0, part.Info.Guid, 3), (back.Info.Thickness, back.Info.Guid, back.Dwg.Entities.Count()));
		Assert.Equal(90, Assert.Single(back.Dwg.Entities.OfType<E2Bendline>()).Angle);

		// LoadMetadata returns nested dictionaries keyed like the JSON, read without loading the
		// whole part.
		Assert.Equal("Bracket", ((Dictionary<string, object>)((Dictionary<string, object>)Library.LoadMetadata(copy))["info"])["name"]);
	}

	[Fact]
	public void MissingOrBadFilesRaiseTheirAPIException()
	{
		var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".fx");
		Assert.Equal((EResult.FileNotFound, missing), Catch(() => Part.Load(missing)));
		Assert.Equal((EResult.FileNotFound, missing), Catch(() => Library.LoadMetadata(missing)));
		// A bare file name with no folder gives BadFilename, not FileNotFound.
		Assert.Equal((EResult.BadFilename, "part.fx"), Catch(() => Library.LoadMetadata("part.fx")));

		var bad = Path.ChangeExtension(missing, ".txt");
		File.WriteAllText(bad, "not a part");
		Assert.Equal((EResult.InvalidFile, bad), Catch(() => Part.Load(bad)));
		// For the same non-JSON text, the two loaders report different codes, and for IOError File
		// is null.
		Assert.Equal((EResult.IOError, null), Catch(() => Library.LoadMetadata(bad)));
		Assert.Equal((EResult.InvalidFile, null), Catch(() => Part.LoadFX(new MemoryStream("[]"u8.ToArray()))));
		// Valid JSON that is not an object still counts as InvalidFile.
		File.WriteAllText(bad, "null");
		Assert.Equal((EResult.InvalidFile, bad), Catch(() => Library.LoadMetadata(bad)));
	}

	/// <summary>
	/// Returns code and file as one tuple, so each case is a single equality check.
	/// </summary>
	static (EResult, string) Catch(Action action)
	{
		var e = Assert.Throws<APIException>(action);
		return (e.Code, e.File);
	}

	[Fact]
	public void PartIsMadeSheetMetalFoldedAndUnfolded()
	{
		var part = Part.Load(WriteFX(flat: false));
		Assert.Null(part.Dwg);
		// With no dwg, the part holds only the model bound (10,20,0)–(60,45,3).
		Assert.Equal((Part.EFlags.Keep2D, Part.ECategory.Profile, true), (part.Flags, part.Category, part.CanExplode));

		part.Info.Thickness = 0;
		// With thickness 0, SheetMetalize takes 3 from the bound's Z extent, and the flat takes
		// its X and Y extents.
		part.SheetMetalize(false);
		Assert.Equal((Part.ECategory.SheetMetal, 3.0), (part.Category, part.Info.Thickness));
		Assert.Equal((10.0, 20.0, 60.0, 45.0), (part.Dwg.Bound.Left, part.Dwg.Bound.Bottom, part.Dwg.Bound.Right, part.Dwg.Bound.Top));

		part.UnfoldTo2D(false);
		part.Info.Thickness = 1.5;
		part.FoldTo3D();
		var size = part.Model.Size;
		// Folding at 1.5 gives 60 − 10 = 50 by 45 − 20 = 25, still starting at (10, 20, 0).
		Assert.Equal((50.0, 25.0, 1.5), (size.X, size.Y, size.Z));
		Assert.Equal((10.0, 20.0, 0.0), (part.Model.Bound.Min.X, part.Model.Bound.Min.Y, part.Model.Bound.Min.Z));
		var stm = new MemoryStream();
		part.SaveFX(stm);
		stm.Position = 0;
		Assert.Equal(1.5, Part.LoadFX(stm).Model.Size.Z);
	}
}
