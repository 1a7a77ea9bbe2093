namespace Flux.API;

/// <summary>
/// User-interface settings of the engine as the scripts see them.
/// </summary>
public static class UI
{
}
