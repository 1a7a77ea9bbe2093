namespace Flux.API;

/// <summary>
/// Names used by the bend program writers (imported with using static).
/// </summary>
public static class Face
{
}
