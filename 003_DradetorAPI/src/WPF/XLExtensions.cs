/*
 * XL prefers translations registered through SetXL, then BA.Xlate, then the key itself.
 */
using BA = Dradetor.Base.AppSettings;

namespace Dradetor.API.WPF;

public static class XLExtensions
{
    public static string XL(this string key) => sXlations.TryGetValue(key, out string? s) ? s : BA.Xlate(key) ?? key;
    public static void SetXL(this IDictionary<string, string>? dict) => dict?.ForEach(x => sXlations[x.Key] = x.Value);

    private static readonly Dictionary<string, string> sXlations = [];
}
