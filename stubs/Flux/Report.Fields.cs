// Stand-in for the CAM engine (Flux): the report framework's reading of the [Rep] attributes.
// The engine's report writer is not rebuilt; this collects the marked members of a wrapper with
// their text ids, widths, auto-include flags and semantics, and reads their values.
using System.Reflection;

namespace Flux;

/// <summary>A member of a wrapper that a report can show, marked with [Rep].</summary>
public class RepField(MemberInfo member, RepAttribute rep)
{
	public string Name => member.Name;
	public int Id => rep.Id;
	public int Width => rep.Width;
	public bool AutoInclude => rep.AutoInclude;
	public ESemantics Semantics => rep.Semantics;

	/// <summary>The member's value on obj (null for a static member); a method is called with no arguments.</summary>
	public object GetValue(object obj) => member switch
	{
		PropertyInfo p => p.GetValue(obj),
		FieldInfo f => f.GetValue(obj),
		MethodInfo m => m.Invoke(obj, null),
		_ => null,
	};

	public override string ToString() => $"{Id} {Name}";

	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	/// <summary>
	/// The marked members of the type, public or not, its own and its bases', in the order they are
	/// written; a member marked twice gives a field for each mark.
	/// </summary>
	public static IReadOnlyList<RepField> Of(Type type)
	{
		var fields = new List<RepField>();
		for (var t = type; t != null; t = t.BaseType)
			foreach (var m in t.GetMembers(All | BindingFlags.DeclaredOnly).OrderBy(a => a.MetadataToken))
				foreach (var rep in m.GetCustomAttributes<RepAttribute>())
					fields.Add(new RepField(m, rep));
		return fields;
	}
}
