// Stand-in for the CAM engine (Flux): the bend report of a bend tech, and the fold report of a fold
// tech. The engine's report writer is not rebuilt: the report is one plain HTML page of the part,
// its machine, its bends (or folds) and the codes of its check.
using System.IO;
using System.Net;
using Flux.API;

namespace Flux;

public partial class BendTech
{
	/// <summary>Writes the report in the report folder (else beside the code file) and gives its path.</summary>
	string WriteReport()
	{
		var info = Owner.Info;
		var dir = Settings.Outputs.BendRepDestination;
		if (dir.IsBlank()) dir = Path.GetDirectoryName(info.CodeFileName) ?? "";
		var file = Path.Combine(dir, info.CodeFileNameRoot + ".html");
		string E(object o) => WebUtility.HtmlEncode(Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture));
		var rows = Ops.Select(o => $"<tr><td>{o.Index + 1}</td><td>{E(o.IntAngle)}</td><td>{E(o.Radius)}</td><td>{E(o.BendLength)}</td>"
			+ $"<td>{E(o.UsedPunch?.Name)}</td><td>{E(o.UsedDie?.Name)}</td></tr>");
		File.WriteAllLines(file, [
			$"<html><head><title>{E(info.Name)}</title></head><body>",
			$"<h1>{E(info.Name)}</h1><p>{E(info.MatlName)} {E(info.Thickness)} on {E(Machine?.NCName)}</p>",
			"<table><tr><th>Bend</th><th>Angle</th><th>Radius</th><th>Length</th><th>Punch</th><th>Die</th></tr>",
			.. rows, "</table>",
			.. BoostErrors.Select(a => $"<p>{E(a)}</p>"),
			"</body></html>"]);
		return file;
	}
}

public partial class FoldTech
{
	/// <summary>Writes the report in the report folder (else beside the code file) and gives its path.</summary>
	string WriteReport()
	{
		var info = Owner.Info;
		var dir = Settings.Outputs.FoldRepDestination;
		if (dir.IsBlank()) dir = Path.GetDirectoryName(info.CodeFileName) ?? "";
		var file = Path.Combine(dir, info.CodeFileNameRoot + ".html");
		string E(object o) => WebUtility.HtmlEncode(Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture));
		File.WriteAllLines(file, [
			$"<html><head><title>{E(info.Name)}</title></head><body>",
			$"<h1>{E(info.Name)}</h1><p>{E(info.MatlName)} {E(info.Thickness)} on {E(FMachine?.Name)}</p>",
			"<table><tr><th>Fold</th><th>State</th></tr>",
			.. Ops.Select(o => $"<tr><td>{o.SeqNo + 1}</td><td>{E(o.State)}</td></tr>"), "</table>",
			.. BoostErrors.Select(a => $"<p>{E(a)}</p>"),
			"</body></html>"]);
		return file;
	}
}
