/*
 * Tests the material database kept under the data folder's Material directory. A material added
 * through Material.Add is read back by a process pointed at a copy of that directory, is found by
 * its name or an alternate name, and is then removed. Ids from Material.New keep rising past
 * removed entries. Each test first points FLUXSDK_DATA at its own empty folder, since the database
 * is read from there.
 */
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

[Collection("Flux engine")]
public class MaterialTests
{
	[Fact]
	public void AddedMaterialIsFoundAgainFromTheDataFolder()
	{
		var data = DataFolder.New();
		var m = Material.New();
		m.Name = "S355";
		m.NCName = "ST355";
		m.AltNames = ["st-355", " ", "ST-355"];
		m.Density = 7.85f;
		m.Tensile = 510;
		m.BendKFactor = [new() { RTRatio = 1, KFactor = 0.3f }, new() { RTRatio = 5, KFactor = 0.5f }];
		Material.Add(m);
		// Adding uses up the id, so the next New gives the one after it.
		Assert.Equal(m.Id + 1, Material.New().Id);

		// A new process reads the database from the data folder: here a copy of the folder.
		var copy = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(Path.Combine(copy, "Material"));
		foreach (var f in Directory.GetFiles(Path.Combine(data, "Material")))
			File.Copy(f, Path.Combine(copy, "Material", Path.GetFileName(f)));
		Environment.SetEnvironmentVariable("FLUXSDK_DATA", copy);
		var found = Material.Find("st-355");
		Assert.Equal(("S355", m.Id, 7.85f, 510f), (found.Name, found.Id, found.Density, found.Tensile));
		// Only "st-355" is kept: the blank name and the case-only duplicate are dropped.
		Assert.Equal(["st-355"], found.AltNames);
		Assert.Equal(found, Material.Find("st355"));
		// With true as the second argument, the same alternate name finds nothing.
		Assert.Null(Material.Find("st-355", true));
		// 0.4 is the straight-line value between the two table rows at ratio 3 (6 over 2): 0.3 +
		// (3 − 1) / (5 − 1) × 0.2.
		Assert.Equal(0.4, found.GetKFactor(2, 6), 5);

		Material.Remove(found);
		Assert.Null(Material.Find("S355", false));
		Assert.Null(Material.Find("S355"));
		Assert.Empty(Material.All);
	}

	[Fact]
	public void EachNewMaterialGetsAnIdNoOtherHasHad()
	{
		DataFolder.New();
		var first = Material.New();
		var second = Material.New();
		first.Name = "S235";
		second.Name = "AlMg3";
		Material.Add(first);
		Material.Add(second);
		Material.Remove(second);

		Assert.Equal(["S235"], Material.All.Select(a => a.Name));
		Assert.True(Material.New().Id > second.Id);
	}
}
