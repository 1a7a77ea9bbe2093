// Stand-ins for the press-brake post-processors that Library.GenerateNC names but the first commit
// lacks. Their controller formats cannot be known from this code: each writes the part's bend
// program as plain text to the part's code file, as the present writers do (under BA.Testing the
// text is returned instead of written).
using System.Globalization;
using System.IO;
using System.Text;

namespace Flux.API;

/// <summary>Stand-in post: the bend program as plain text, one line per bend.</summary>
class PlainBendWriter(Part part, string post)
{
	protected readonly Part mPart = part;

	public object Generate()
	{
		var text = GenerateText();
		if (BA.Testing) return text;
		File.WriteAllText(mPart.Info.CodeFileName, text);
		return 0;
	}

	protected string GenerateText()
	{
		var info = mPart.Info;
		var tech = mPart.BendTech;
		var sb = new StringBuilder();
		string N(double d) => d.ToString("0.###", CultureInfo.InvariantCulture);
		sb.AppendLine($"POST {post}");
		sb.AppendLine($"PART {info.Name}");
		sb.AppendLine($"MATERIAL {info.MatlName} THICKNESS {N(info.Thickness)}");
		sb.AppendLine($"MACHINE {tech?.Machine?.NCName}");
		foreach (var op in tech?.Ops ?? [])
		{
			var bg = op.BGData.FirstOrDefault().Position;
			sb.AppendLine($"BEND {op.Index + 1} ANGLE {N(op.IntAngle)} RADIUS {N(op.Radius)} LENGTH {N(op.BendLength)} X {N(op.XPosition)}"
				+ $" BG {N(bg.X)} {N(bg.Y)} {N(bg.Z)}"
				+ $" PUNCH {op.UsedPunch?.Name} DIE {op.UsedDie?.Name}");
		}
		sb.AppendLine("END");
		return sb.ToString();
	}
}

/// <summary>Stand-in post for Accurpress brakes.</summary>
class AccurpressWriter(Part part) : PlainBendWriter(part, "accurpress");

/// <summary>Stand-in post for Bystronic brakes.</summary>
class Bystronic(Part part) : PlainBendWriter(part, "bystronic");

/// <summary>Stand-in post for BNC controllers (cells and B23 brakes).</summary>
class BNCWriter(Part part) : PlainBendWriter(part, "bnc")
{
	/// <summary>The machine's NC name without the characters a controller name cannot hold.</summary>
	public static string CleanMCName(string name) => new((name ?? "").Where(a => char.IsLetterOrDigit(a) || a is '-' or '_' or ' ').ToArray());
}

/// <summary>Stand-in post for Cincinnati brakes.</summary>
class CincinnatiWriter(Part part) : PlainBendWriter(part, "cincinnati");

/// <summary>Stand-in post for ESA controllers.</summary>
class ESAWriter(Part part) : PlainBendWriter(part, "esa");

/// <summary>Stand-in post for Jupidu files.</summary>
class JupiduWriter(Part part) : PlainBendWriter(part, "jupidu");

/// <summary>Stand-in post for MCB (Komatsu) programs; MCBReader reads them back.</summary>
class MCBWriter(Part part) : PlainBendWriter(part, "komatsu");

/// <summary>Stand-in post for LVD brakes.</summary>
class LVDWriter(Part part) : PlainBendWriter(part, "lvd");

/// <summary>Stand-in post for Muratec brakes.</summary>
class MuratecWriter(Part part) : PlainBendWriter(part, "muratec");

/// <summary>Stand-in post for Safan brakes.</summary>
class SafanWriter(Part part) : PlainBendWriter(part, "safan");

/// <summary>Stand-in post for Safan PBP programs.</summary>
class SafanPBPWriter(Part part) : PlainBendWriter(part, "safanpbp");

/// <summary>Stand-in post for DLC programs.</summary>
class DLCWriter(Part part) : PlainBendWriter(part, "trumpfdlc");

/// <summary>Stand-in post for .dld programs of other controllers than the Valdano ones.</summary>
class NonValdanoDLD(Part part) : PlainBendWriter(part, "delemdld");

/// <summary>Stand-in post for Euromac brakes.</summary>
class Euromac(Part part) : PlainBendWriter(part, "euromac");

/// <summary>Stand-in post for platform (lua) programs.</summary>
class PlatformBendWriter(Part part) : PlainBendWriter(part, "lua");

/// <summary>Stand-in reader of MCB programs: the stand-in MCBWriter writes plain text, so the text is the file's.</summary>
static class MCBReader
{
	public static string Convert(string file) => File.ReadAllText(file);
}
