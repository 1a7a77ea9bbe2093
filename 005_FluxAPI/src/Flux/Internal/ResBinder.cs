/*
 * Supplies assemblies that the runtime cannot find by itself, through an AssemblyResolve handler
 * that the static constructor installs. Four known names map to one-letter embedded resources
 * under the namespace of the type passed to Bind. Three of them are deflate streams after a
 * four-byte prefix, and the "H" one is rebuilt by XOR with a key made from the requested name and
 * another resource. Other names go to HoopsLibResolve, which looks for files next to the library.
 * Results are cached in sAssy by lowercased full name.
 */
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Buffers;

using Flux.API;

namespace Flux.Internal;

static class ResBinder
{
	#region Class data

	/// <summary>
	/// Its namespace is the prefix for the resource names; Library's static constructor sets it.
	/// While it is null, the handler's exception is caught and nothing resolves.
	/// </summary>
	private static Type? sRefType;
	/// <summary>
	/// Cache keyed by lowercased full assembly name, shared by both resolve paths.
	/// </summary>
	private static Dictionary<string, Assembly?> sAssy = new();
	private static Assembly? sHoops;

	#endregion

	#region Class methods

	public static void Bind(Type type)
	{
		sRefType = type;
	}

	#endregion

	#region Class methods

	static ResBinder()
	{
		AppDomain.CurrentDomain.AssemblyResolve += (x, y) =>
		{
			// Satellite resource assemblies are declined at once, so culture lookups never reach
			// the resource probing.
			if (y.Name.Contains(".resources,", StringComparison.InvariantCulture))
				return null;

			// Obfuscator
			Func<string, byte[]?, byte[]> disguise = (str, arr) =>
			{
				// Reverses the last 16 characters and parses them as hex: a name ending
				// "0123456789ABCDEF" gives 0xFEDCBA9876543210. A non-hex tail throws, and the
				// outer catch turns that into null.
				ulong bm = ulong.Parse(new string((
					from ch in str.Reverse().Take(16)
					select ch).ToArray()),
							NumberStyles.AllowHexSpecifier, NumberFormatInfo.InvariantInfo);
				byte[] br = BitConverter.GetBytes(bm);

				List<byte> bt = [];

				for (int i = 0; i < str.Length; i++)
				{
					byte b = (byte) str[i];
					b ^= br[i % br.Length];
					bt.Add(b);
				}

				// The result is the masked name bytes XORed with arr, followed by arr itself, so
				// its length is str.Length + arr.Length.
				if (arr != null && arr.Length > 0)
				{
					for (int i = 0; i < bt.Count; i++)
						bt[i] ^= arr[i % arr.Length];
					bt.AddRange(arr);
				}

				return bt.ToArray();
			};

			try
			{
				string header = sRefType!.Namespace + ".Res.";
				Assembly self = Assembly.GetExecutingAssembly();
				string oldName = y.Name.ToLowerInvariant();
				string? newName = null;

				// Cache check
				if (sAssy.TryGetValue(oldName, out var a))
					return a;

				if (oldName.StartsWith("flux.core,"))
					newName = "C";

				if (oldName.StartsWith("flux.ui,"))
					newName = "U";

				if (oldName.StartsWith("flux.base,"))
					newName = "B";

				if (oldName.StartsWith("aegis.api,"))
					newName = "H";

				if (newName == "H")
				{
					byte[] b0, bc;

					using (var s0 = self.GetManifestResourceStream(header + "H"))
					using (var ms = new MemoryStream())
					{
						s0!.CopyTo(ms);
						b0 = ms.ToArray();
					}
					bc = disguise(y.Name, b0);

					// The resource suffix is the first two capitals of the name, so "Foo.Bar, ..."
					// gives "FB". With fewer capitals, the first two characters are upper-cased.
					char[] chars = (from ch in y.Name where char.IsUpper(ch) select ch).Take(2).ToArray();
					if (chars.Length < 2)
						chars = (from ch in y.Name.Take(2) select char.ToUpperInvariant(ch)).ToArray();
					string name = new string(chars);
					byte[] br = new byte[bc.Length];

					using (var s0 = self.GetManifestResourceStream(header + name))
					{
						if (s0 == null)
							return null;

						MemoryStream ms = new MemoryStream();

						// Skip the 8-byte header
						s0.Read(br, 0, 8);

						// Each chunk is at most bc.Length bytes and is XORed from bc[0], so the
						// key restarts with every read.
						while (true)
						{
							int count = s0.Read(br, 0, br.Length);
							if (count == 0)
								break;

							for (int i = 0; i < count; i++)
								br[i] ^= bc[i];
							ms.Write(br, 0, count);
						}
						var asm = Assembly.Load(ms.ToArray());
						return sAssy[oldName] = asm;
					}
				}


				if (newName != null)
				{
					using (var s0 = self.GetManifestResourceStream(header + newName))
					{
						BinaryReader br = new BinaryReader(s0!);
						// The leading Int32 is consumed so that the deflate data starts where it
						// should. Its value serves only as the copy buffer size.
						int size = br.ReadInt32();
						DeflateStream ds = new DeflateStream(s0!, CompressionMode.Decompress);

						using (MemoryStream ms = new MemoryStream())
						{
							ds.CopyTo(ms, size);
							return sAssy[oldName] = Assembly.Load(ms.ToArray());
						}
					}
				}

				return HoopsLibResolve(x, y);
			}
			catch (Exception)
			{
				return null;
			}
		};
	}

	private static Assembly? HoopsLibResolve(object? sender, ResolveEventArgs args)
	{
		string name = args.Name.ToLowerInvariant();

		// Get the debug path when the lib is running as pristine dll (in IDE)
		//   We want the test to be fast, as .NET will often fire two attempts
		if (name.StartsWith("flux.hula64,") && BA.DeveloperMC)
		{
			// The loaded assembly is kept, so a second resolve attempt for the same name returns
			// at once.
			if (sHoops != null)
				return sHoops;

			sHoops = Assembly.LoadFrom(BA.GetLocalFile(@"Flux.hula64.dll"));
			return sHoops;
		}

		if (sAssy.ContainsKey(name))
			return sAssy[name]!;

		// Not from resources, it's a dll alongside the Library
		string[] parts = name.Split(',');
		string path = BA.GetLocalFile("");
		// Probes name.dll, then lib/name.dll, then name.exe, all under the library folder. A file
		// that fails to load moves on to the next candidate.
		for (int i = 0; i < 3; i++)
		{
			string line = "";

			switch (i)
			{
				case 0: line = Path.Combine(path, $"{parts[0]}.dll"); break;
				case 1: line = Path.Combine(path, "lib", $"{parts[0]}.dll"); break;
				case 2: line = Path.Combine(path, $"{parts[0]}.exe"); break;
			}

			if (File.Exists(line))
			{
				try
				{
					var asm = Assembly.LoadFile(line);
					sAssy[name] = asm;
					return asm;
				}
				catch
				{
					continue;
				}
			}
		}

		return null;
	}

	#endregion
}
