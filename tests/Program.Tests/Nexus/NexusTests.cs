/*
 * Runs the built Nexus program's partinfo command on a JSON request and reads the response it
 * writes under out/<GUID>. The checks cover the material resolved from an alternative name, the
 * thickness, the flat size and the model depth. An unexpected property or a GUID that climbs out
 * of the output folder brings a warning.
 */
using System.Text.Json.Nodes;
using Dradetor.API;
using Program.Tests.DradetorAPI;
using Xunit;

namespace Program.Tests.Nexus;

[Collection ("Dradetor")]
public class NexusTests
{
	/// <summary>
	/// Each request gets its own temp folder, so runs never share responses; returns the console
	/// output and the out folder.
	/// </summary>
	static (string Output, string Dir) Run (string request)
	{
		var dir = Directory.CreateTempSubdirectory ().FullName;
		var file = Path.Combine (dir, "request.json");
		File.WriteAllText (file, request);
		var outDir = Path.Combine (dir, "out");
		return (BuiltProgram.Run ("Nexus.dll", "partinfo", file, outDir).Output, outDir);
	}

	[Fact]
	public void AnswersAPartInfoRequestAndRefusesBadOnes ()
	{
		var alt = Store.New ("CRS");
		var name = Store.New ("Mild steel");
		// The drawing names the alternative name, so the response gives it as DrawingMaterial and
		// the registered name as MaterialName.
		Material.Add (new Material (name) { AltNames = [alt] });
		var part = Path.Combine (Directory.CreateTempSubdirectory ().FullName, "bracket.fx");
		File.WriteAllText (part, $$"""
			{"info":{"name":"Bracket","material":"{{alt}}","thickness":2},
			 "dwg":[{"type":"pline","closed":true,"layer":"0","segs":[[0,0,120,0,0],[120,0,120,40,0],[120,40,0,40,0],[0,40,0,0,0]]}]}
			""");

		var (_, outDir) = Run ($$"""{"GUID":"g1","FullFileName":"{{part}}"}""");
		var response = JsonNode.Parse (File.ReadAllText (Path.Combine (outDir, "g1", "PartInfoResponse.json")))!;
		Assert.Equal (alt, (string?)response ["DrawingMaterial"]);
		Assert.Equal (name, (string?)response ["MaterialName"]);
		Assert.Equal (2f, (float)response ["Thickness"]!);
		// The closed polyline spans 0 to 120 by 0 to 40, so the flat is 120 x 40, and the model's
		// Z equals the 2 mm thickness.
		Assert.Equal ((120f, 40f), ((float)response ["Flat"]! ["X"]!, (float)response ["Flat"]! ["Y"]!));
		Assert.Equal (2f, (float)response ["Model"]! ["Z"]!);

		Assert.Contains ("Warning:", Run ($$"""{"GUID":"g2","FullFileName":"{{part}}","Extra":1}""").Output);
		// A GUID of ../x would put the response beside out; the program warns and no x folder
		// appears there.
		var (climb, climbDir) = Run ($$"""{"GUID":"../x","FullFileName":"{{part}}"}""");
		Assert.Contains ("Warning: Invalid request identifier.", climb);
		Assert.False (Directory.Exists (Path.Combine (climbDir, "..", "x")));
	}
}
