/*
 * Reads a JSON request naming a part file, loads that part and works out its thickness, converting
 * it to 3D or sheet metal when needed. It then matches the header material against the material
 * list, measures the flat and model bounds, and writes an indented JSON response into a folder
 * named by the request GUID. Any exception is logged as a warning instead of being thrown.
 */
using System;
using System.IO;
using System.Linq;

using Flux.API;
using Dradetor.API;
using Nexus.Data;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.VisualBasic;
using Ext = Flux.API.Ext;
using Part = Flux.API.Part;
using Size2 = Nexus.Data.Size2;
using Size3 = Nexus.Data.Size3;
using System.Xml.Linq;

namespace Nexus
{
	internal class API
	{
		public static void GetPartInfo(string file)
		{
			try
			{
				Part? part;
				Dradetor.API.Material? pxMaterial;
				string partMatl;

				Console.Write("Processing PartInfo request file...");
				// Disallow makes unknown JSON properties throw, which the outer catch logs.
				var options = new JsonSerializerOptions { UnmappedMemberHandling = JsonUnmappedMemberHandling.Disallow };
				PartInfoRequest? request = JsonSerializer.Deserialize<PartInfoRequest>(File.ReadAllText(file), options);
				if (request == null)
				{
					Program.LogWarning("Invalid request file.");
					return;
				}
				part = Part.Load(request.FullFileName);
				// Captured before any conversion, so the material lookup uses the header name and
				// never the temporary "Steel".
				partMatl = part.Info.MatlName;

				// Header thickness is the fallback when conversion is skipped, fails or yields
				// zero.
				double dThk = part.Info.Thickness;
				string strMat = part.Info.MatlName;
				try
				{
					bool isBlankMatl(string strMat)
					{
						return (Ext.IsBlank(strMat) || strMat == "-" || strMat == "NONE");
					}
					bool fBlankMatl = isBlankMatl(strMat);
					if (part.Dwg == null && fBlankMatl)
					{
						// With a blank material and no drawing, only parts that cannot explode, or
						// rubber parts, are sheet-metalized; the rest keep the header thickness.
						if (!part.CanExplode || part.Category == Part.ECategory.Rubber)
						{
							part.Info.MatlName = "Steel";
							part.SheetMetalize(fThinProfile: false);
							dThk = part.Info.Thickness;

						}
					}
					else
					{
						if (part.Model == null)
						{
							if (part.Dwg != null)
								part.FoldTo3D();
							else
								part.SheetMetalize(fThinProfile: false);
						}
						double convertedThk = part.Info.Thickness;
						// Only a positive result replaces the header value; for example, a header
						// of 2.0 and a converted 0 still reports 2.0.
						if (convertedThk > 0)
							dThk = convertedThk;
					}
				}
				catch { }
				finally { 
					// The blank-material branch sets the material to "Steel" only so the part can be
					// sheet-metalized, so the header material is put back on every path and
					// DrawingMaterial reports what the part itself named.
					part.Info.MatlName = strMat; 
				}

				PartInfoResponse response = new PartInfoResponse();
				response.GUID = request.GUID;
				response.DrawingMaterial = part.Info.MatlName;
				response.Thickness = (float)dThk;
				if (part.Flags == Part.EFlags.NO_MATERIAL)
					pxMaterial = null;
				else
					pxMaterial = Dradetor.API.Material.All.Where(x => x.AltNames.Contains(partMatl)).FirstOrDefault();
				response.MaterialName = pxMaterial?.Name;

				var dwg = part.Dwg;
				var mdl = part.Model;

				// A missing drawing or model leaves that size at its default.
				response.Flat = dwg == null ? default : new Size2( (float)dwg.Bound.Width, (float)dwg.Bound.Height );
				response.Model = mdl == null ? default : new Size3((float)mdl.Bound.Size.X, (float)mdl.Bound.Size.Y, (float)mdl.Bound.Size.Z);

				var writeOptions = new JsonSerializerOptions { UnmappedMemberHandling = JsonUnmappedMemberHandling.Disallow, WriteIndented = true };
				string jsonString = JsonSerializer.Serialize(response, writeOptions);
				Console.WriteLine("Completed");

			string baseDir = Path.GetFullPath(string.IsNullOrEmpty(Program.OutputPath) ? "." : Program.OutputPath);
			string exchangePath = Path.GetFullPath(Path.Combine(baseDir, request.GUID));
			// GetFullPath resolves ".." in the GUID, so a GUID like "../x" lands beside baseDir
			// and is refused, as is an empty GUID resolving to baseDir itself.
			if (!exchangePath.StartsWith(Path.TrimEndingDirectorySeparator(baseDir) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
			{
				Program.LogWarning("Invalid request identifier.");
				return;
			}
			Directory.CreateDirectory(exchangePath);

			string outputFile = Path.Combine(exchangePath, "PartInfoResponse.json");
			// An existing response file for the same GUID is overwritten.
			File.WriteAllText(outputFile, jsonString);

			Console.WriteLine("Output saved to " + outputFile);
			} catch (Exception e)
			{
				Program.LogWarning(e.Message + "\n" + e.InnerException?.Message);
			}
			return;
		}
	}
}
