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
	string WriteReport() => WriteReport(Owner, Settings.Outputs.BendRepDestination, Machine?.NCName,
		"<tr><th>Bend</th><th>Angle</th><th>Radius</th><th>Length</th><th>Punch</th><th>Die</th></tr>",
		Ops.Select(o => new object[] { o.Index + 1, o.IntAngle, o.Radius, o.BendLength, o.UsedPunch?.Name, o.UsedDie?.Name }), BoostErrors);

	/// <summary>Writes one page of the part: its machine, a table of its ops and the codes of its check.</summary>
	internal static string WriteReport<TError>(Part owner, string dir, string machine, string head, IEnumerable<object[]> rows, IEnumerable<TError> errors)
	{
		var info = owner.Info;
		if (dir.IsBlank()) dir = Path.GetDirectoryName(info.CodeFileName) ?? "";
		var file = Path.Combine(dir, info.CodeFileNameRoot + ".html");
		string E(object o) => WebUtility.HtmlEncode(Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture));
		File.WriteAllLines(file, [
			$"<html><head><title>{E(info.Name)}</title></head><body>",
			$"<h1>{E(info.Name)}</h1><p>{E(info.MatlName)} {E(info.Thickness)} on {E(machine)}</p>",
			"<table>" + head,
			.. rows.Select(r => "<tr>" + string.Concat(r.Select(a => $"<td>{E(a)}</td>")) + "</tr>"), "</table>",
			.. errors.Select(a => $"<p>{E(a)}</p>"),
			"</body></html>"]);
		return file;
	}
}

public partial class FoldTech
{
	/// <summary>Writes the report in the report folder (else beside the code file) and gives its path.</summary>
	string WriteReport() => BendTech.WriteReport(Owner, Settings.Outputs.FoldRepDestination, FMachine?.Name,
		"<tr><th>Fold</th><th>State</th></tr>", Ops.Select(o => new object[] { o.SeqNo + 1, o.State }), BoostErrors);
}
