/*
 * Extension helpers used across the API: string tests and invariant-culture parsing, numeric
 * checks and rounding, invariant formatting of numbers and sizes, small sequence and list
 * utilities, and stream text I/O. The parsers never throw on bad or null text but return 0.
 */
using System.Collections;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Flux.API;

/// <summary>
/// Extension helpers shared by the API files and its callers. Numbers are written and read with
/// the invariant culture.
/// </summary>
public static class Ext
{
   /// <summary>
   /// True for null, empty and whitespace-only text.
   /// </summary>
   public static bool IsBlank (this string? s) => string.IsNullOrWhiteSpace (s);
   /// <summary>
   /// A blank name is false before File.Exists is ever called.
   /// </summary>
   public static bool IsFile (this string? s)  => !s.IsBlank() && File.Exists (s);
   public static bool EndsWithIC (this string s, string end) => s.EndsWith (end, StringComparison.OrdinalIgnoreCase);
   public static bool EqualsIC (this string s, string other) => string.Equals (s, other, StringComparison.OrdinalIgnoreCase);
   /// <summary>
   /// Cuts the text to at most n characters.
   /// </summary>
   public static string Trim (this string s, int n) => s == null || s.Length <= n ? s : s[..n];
   /// <summary>
   /// Invariant culture, so "1.5" parses the same on any machine; "1,5" fails, as
   /// NumberStyles.Float allows no group separator, and gives 0.
   /// </summary>
   public static double ToDouble (this string s) => double.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
   /// <summary>
   /// NumberStyles.Integer takes no decimal point, so "12.0" gives 0.
   /// </summary>
   public static int    ToInt (this string s)    => int.TryParse (s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0;
   public static float  ToFloat (this string s)  => (float) s.ToDouble();

   /// <summary>
   /// Both ends count: 5.Between(1, 5) is true.
   /// </summary>
   public static bool   Between (this int n, int min, int max) => n >= min && n <= max;
   /// <summary>
   /// Math.Clamp throws ArgumentException when min is greater than max.
   /// </summary>
   public static int    Clamp (this int n, int min, int max) => Math.Clamp (n, min, max);
   public static bool   IsNaN (this double d) => double.IsNaN (d);
   /// <summary>
   /// Strictly below Geo.Epsilon in size, so a value equal to it is not zero.
   /// </summary>
   public static bool   IsZero (this double d) => Math.Abs (d) < Geo.Epsilon;
   /// <summary>
   /// Math.Round rounds halves to even: 2.5.RoundN() is 2 and 3.5.RoundN() is 4.
   /// </summary>
   public static double Round (this double d, int decimals) => Math.Round (d, decimals);
   public static int    RoundN (this double d) => (int) Math.Round (d);
   public static float  Clamp (this float f, float min, float max) => Math.Clamp (f, min, max);
   /// <summary>
   /// Example: Math.PI.R2D() is 180.
   /// </summary>
   public static double R2D (this double rad) => rad * 180 / Math.PI;

   /// <summary>
   /// Rounds first, then prints with the invariant culture and no padding zeros: 1.23456 gives
   /// "1.235", 2.0 gives "2".
   /// </summary>
   public static string ToS (this double d, int decimals = 3) => Math.Round (d, decimals).ToString (CultureInfo.InvariantCulture);
   /// <summary>
   /// The float is widened to double first, so 0.1f becomes 0.100000001… and rounds back to "0.1".
   /// </summary>
   public static string ToS (this float f, int decimals = 3)  => ((double) f).ToS (decimals);
   public static string ToS (this Size2 s, int decimals)   => $"{s.X.ToS (decimals)} x {s.Y.ToS (decimals)}";
   public static string ToS (this Size3 s, int decimals)   => $"{s.X.ToS (decimals)} x {s.Y.ToS (decimals)} x {s.Z.ToS (decimals)}";
   public static string ToS (this Margin2 m, int decimals) => $"{m.Left.ToS (decimals)}, {m.Bottom.ToS (decimals)}, {m.Right.ToS (decimals)}, {m.Top.ToS (decimals)}";
   /// <summary>
   /// Takes the engine Point2, not the API one.
   /// </summary>
   public static string ToS (this Flux.Point2 p, int decimals = 3) => $"{p.X.ToS (decimals)}, {p.Y.ToS (decimals)}";

   /// <summary>
   /// A null dictionary or null key returns fallback instead of throwing; fallback defaults to
   /// default(TValue).
   /// </summary>
   public static TValue SafeGet<TKey, TValue> (this IDictionary<TKey, TValue> dict, TKey key, TValue fallback = default)
      => dict != null && key != null && dict.TryGetValue (key, out var v) ? v : fallback;

   /// <summary>
   /// Runs at once over the whole sequence, unlike the lazy helpers below.
   /// </summary>
   public static void ForEach<T> (this IEnumerable<T> seq, Action<T> action)
   {
      foreach (var a in seq)
         action (a);
   }

   /// <summary>
   /// Pairs each item with its zero-based index.
   /// </summary>
   public static IEnumerable<(T, int)> Numbered<T> (this IEnumerable<T> seq) => seq.Select ((a, i) => (a, i));
   public static IEnumerable<T> SConcat<T> (this IEnumerable<T> seq, T item) => seq.Append (item);
   /// <summary>
   /// The items that pass first, then the others, each in their order.
   /// </summary>
   public static IEnumerable<T> Prioritized<T> (this IEnumerable<T> seq, Func<T, bool> first) => seq.Where (first).Concat (seq.Where (a => !first (a)));
   /// <summary>
   /// The count of removed items is dropped.
   /// </summary>
   public static void RemoveIf<T> (this List<T> list, Predicate<T> match) => list.RemoveAll (match);
   /// <summary>
   /// Reads index Count - 1, so an empty list has no item to return.
   /// </summary>
   public static T Final<T> (this IReadOnlyList<T> list) => list[^1];
   /// <summary>
   /// Intersect builds a set from b, and Any stops at the first shared item.
   /// </summary>
   public static bool Intersects<T> (this IEnumerable<T> a, IEnumerable<T> b) => a.Intersect (b).Any();
   /// <summary>
   /// Calls f for each pair of neighbours: (0,1), (1,2), ...
   /// </summary>
   public static IEnumerable<TR> SelectPair<T, TR> (this IEnumerable<T> seq, Func<T, T, TR> f)
      => seq.Zip (seq.Skip (1), f);
   /// <summary>
   /// The list padded with default values up to n items.
   /// </summary>
   public static List<T> ToList<T> (this IEnumerable<T> seq, int n)
   {
      var list = seq.ToList();
      // Only pads; a longer sequence is kept whole. Example: [a] with n = 3 gives [a, default,
      // default].
      while (list.Count < n)
         list.Add (default);
      return list;
   }
   public static ImmutableArray<T> ToIArray<T> (this IEnumerable<T> seq) => seq.ToImmutableArray();
   public static object[] ToObjArray (this IList list) => list.Cast<object>().ToArray();
   /// <summary>
   /// Returns the very array passed in, so writes through the result change the source.
   /// </summary>
   public static byte[] ToArrayFast (this byte[] data) => data;

   public static Stream OpenRead (this string name) => BA.OpenRead (name);
   public static string ReadAllText (this Stream stm)
   {
      // Disposing the reader also closes the stream.
      using var r = new StreamReader (stm);
      return r.ReadToEnd();
   }
   /// <summary>
   /// Writes the text as UTF-8 bytes.
   /// </summary>
   public static void Write (this Stream stm, string text)
   {
      // Encoding.UTF8.GetBytes adds no byte-order mark; the stream is neither flushed nor closed
      // here.
      var bytes = Encoding.UTF8.GetBytes (text);
      stm.Write (bytes, 0, bytes.Length);
   }
}
