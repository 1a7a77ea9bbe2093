/*
 * Works as an assembly-resolve handler. LibResolve maps four name prefixes to resource keys and
 * inflates the matching embedded image. All other names go to HoopsLibResolve, which probes files
 * under the application directory. Both cache results in sAssy, keyed by resource key or by
 * lowercased full name. NameSpace must be set before the first resolve so the resource path is
 * found.
 */
namespace Dradetor;

using System.IO.Compression;
using System.Reflection;
using System.Runtime.Loader;

/// <summary>
/// Resolves Flux.Base and the Dradetor.Base, Dradetor.Core and Dradetor.UI assemblies from embedded resources,
/// falling back to files beside the application; every loaded assembly is cached so each name is
/// loaded at most once.
/// </summary>
internal static class Resolvers
{
	internal static string NameSpace = "";

	internal static Assembly? LibResolve (object sender, ResolveEventArgs args)
	{
		string name = args.Name.ToLowerInvariant ();
		string? resname = null;
		// Satellite resource assemblies are never served here.
		if (name.Contains (".resources,"))
			return null;
		if (name.StartsWith ("flux.base,")) resname = "B";
		if (name.StartsWith ("dradetor.base,")) resname = "PB";
		if (name.StartsWith ("dradetor.core,")) resname = "PC";
		if (name.StartsWith ("dradetor.ui,")) resname = "PU";

		if (resname is not null)
		{
			if (sAssy.TryGetValue (resname, out var assy))
				return assy;
			Stream? strm = null;
			try
			{
				strm = Assembly.GetExecutingAssembly ().
								   GetManifestResourceStream (NameSpace +
									".Res." + resname);
			}
			catch { }
			if (strm is null)
				return null;

			using (strm)
			{
				BinaryReader reader = new (strm);
				// The stream starts with an Int32, which is passed as CopyTo's buffer size; the
				// rest is a raw deflate image.
				int size = reader.ReadInt32 ();
				DeflateStream dflst = new (strm,
							CompressionMode.Decompress);
				using (var outstrm = new MemoryStream ())
				{
					dflst.CopyTo (outstrm, size);
					var assemb = Assembly.Load (outstrm.ToArray ());
					sAssy [resname] = assemb;
					return assemb;
				}
			}
		}

		return HoopsLibResolve (sender, args);
	}

	static Assembly? HoopsLibResolve (object sender, ResolveEventArgs args)
	{
		string name = args.Name.ToLowerInvariant ();

		if (name.StartsWith ("flux.hula64,") && BA.DeveloperMC)
		{
			if (sHoops is not null)
				return sHoops;
			string fpath = BA.GetLocalFile ("hoops\\" + "Flux.hula64.dll");
			return sHoops = Assembly.LoadFrom (fpath);
		}

		if (sAssy.TryGetValue (name, out var assy))
			return assy;

		// snms[0] is the simple name, e.g. "abc, culture=neutral" gives "abc".
		var snms = name.Split (',');

		string appDir = BA.GetLocalFile ("");

		// Probes name.dll, then lib\name.dll, then name.exe; a file that exists but fails to load
		// moves on to the next candidate.
		for (int i = 0; i < 3; i++)
		{
			string fpath = "";
			switch (i)
			{
			case 0:
				fpath = Path.Combine (appDir, snms [0] + ".dll");
				break;
			case 1:
				fpath = Path.Combine (appDir, "lib", snms [0] + ".dll");
				break;
			case 2:
				fpath = Path.Combine (appDir, snms [0] + ".exe");
				break;
			}

			if (File.Exists (fpath))
			{
				try
				{
					var myassy = Assembly.LoadFile (fpath);
					sAssy [name] = myassy;
					return myassy;
				}
				catch
				{ }
			}
		}

		return null;
	}

	static Dictionary<string, Assembly> sAssy = new ();
	static Assembly? sHoops;
}
