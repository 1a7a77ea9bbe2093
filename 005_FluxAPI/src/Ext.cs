namespace Flux.API;

/// <summary>
/// Extension helpers shared by the API files and its callers.
/// </summary>
public static class Ext
{
   public static bool IsBlank (this string? s) => string.IsNullOrWhiteSpace (s);
}
