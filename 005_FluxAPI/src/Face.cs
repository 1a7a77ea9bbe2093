namespace Flux.API;

/// <summary>
/// Faces of a part, for the bend program writers, which import it with using static; they use
/// none of its members yet.
/// </summary>
public static class Face
{
}
