/*
 * Plain data holder for a CAD part's file, material, thickness, configurations, quantity and
 * metadata, with static filename checks delegated to PX.
 */
namespace Dradetor.API.CAD;

public class CADPart
{
    public string   FileName { get; set; }
    public string   MaterialName { get; set; }
    public string   ActiveConfiguration { get; set; }
    public double   PartThickness { get; set; }
    public List<string> PartConfigurations { get; set; }
    public bool     IsSheetMetalPart { get; set; }
    public int      Quantity { get; set; }
    public string   Revision { get; set; }
    public string   Customer { get; set; }

    /// <summary>
    /// Passes false as the second argument of PX.IsFilenameValid.
    /// </summary>
    public static bool   IsFilenameValid(string name) => PX.IsFilenameValid(name,false);
    public static string SanitizeFilename(string filename) => PX.SanitizeFilename(filename);
}
