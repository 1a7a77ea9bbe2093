// Stand-in for the CAM engine's Flux.Hex library: XML and zip document writers.
namespace Flux.Hex;

public class XDoc
{
}

public class ZDoc
{
}
