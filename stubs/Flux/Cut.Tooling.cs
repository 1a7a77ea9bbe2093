// Stand-in for the CAM engine (Flux): the cut tooling of a part's flat, done the plainest way (one
// trace cut per closed outline, a straight approach, one marking step per marking rule), and the
// cutting machine's settings read back from the file they were saved to.
using System.Globalization;
using System.IO;
using System.Text.Json;
using Flux.API;

namespace Flux;

public partial class FlatTech
{
	/// <summary>
	/// One trace cut per closed outline of the flat, along the whole outline from its first node,
	/// in the laser page's standard condition. With an approach length set, a straight approach of
	/// that length leads to the first node: from outside an outer outline, from inside a hole.
	/// The config's marking rules give the marking steps.
	/// </summary>
	public static FlatTech Tool(Drawing2 dwg, CutConfig config)
	{
		var tech = new FlatTech(dwg, config);
		var outer = dwg.OuterPlines;
		var app = config?.StdAppLength ?? 0;
		foreach (var e in dwg.Entities.OfType<E2Pline>().Where(a => a.Pline.IsClosed && a.Pline.Count > 0))
		{
			var pl = e.Pline;
			var node = pl.Segs[0].A;
			var cut = new PlineCut { Entity = e, Config = config, Start = node, End = node, ApproachBase = node, EndLie = pl.Count, CCId = config?.LaserPage?.StdCC?.Id ?? 0 };
			cut.TD0.Profile = pl;
			cut.TracesReal.Add(pl);
			var away = node - pl.Bound.Center;
			if (app > 0 && away.Length > 0)
			{
				var f = app / away.Length * (outer.Contains(pl) ? 1 : -1);
				cut.Start = node + new Vector2(away.X * f, away.Y * f);
				cut.TD0.AppProfile = new Pline([new Segment(cut.Start, node)], false);
			}
			tech.Add(cut);
		}
		tech.AddMarkings(config?.SettingsLaserCAM.MarkingRules ?? [], false);
		return tech;
	}
}

public partial class LaserText
{
	public TextMarkRule Rule { get; set; }

	/// <summary>The rule's text marked at its alignment within the bound.</summary>
	public static LaserText For(TextMarkRule rule, Bound2 b, CutConfig config)
	{
		var c = b.IsEmpty ? default : b.Center;
		var x = rule.HAlignment switch { EHorizontalAlignment.Left => b.Left, EHorizontalAlignment.Right => b.Right, _ => c.X };
		var y = rule.VAlignment switch { EVerticalAlignment.Bottom => b.Bottom, EVerticalAlignment.Top => b.Top, _ => c.Y };
		var pt = b.IsEmpty ? c : new Point2(x, y);
		return new LaserText { Rule = rule, Config = config, Start = pt, End = pt, IsMarking = true, IsFullCut = false };
	}
}

public abstract partial class SettingsView
{
	/// <summary>
	/// The value of a settings key ("View.Member") in the member's type: numbers, texts, flags and
	/// margins; null for a member no view has or a value kept in no plain form.
	/// </summary>
	public static object Parse(string key, string value)
	{
		var dot = key.IndexOf('.');
		var type = dot < 0 || value == null ? null : typeof(SettingsView).Assembly.GetType("Flux." + key[..dot])?.GetProperty(key[(dot + 1)..])?.PropertyType;
		if (type == null) return null;
		if (type.IsEnum) return Enum.Parse(type, value);
		if (type == typeof(Margin2)) return new Margin2(value);
		return typeof(IConvertible).IsAssignableFrom(type) ? Convert.ChangeType(value, type, CultureInfo.InvariantCulture) : null;
	}
}

public partial class MachineSettings
{
	/// <summary>Reads the values Save wrote; those kept in no plain form keep their defaults.</summary>
	public void Load(string file)
	{
		if (!File.Exists(file)) return;
		foreach (var (k, v) in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)))
			if (SettingsView.Parse(k, v) is { } o) SettingsStore[k] = o;
	}
}
