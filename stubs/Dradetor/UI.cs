// Stands in for the planning core (host program with a database): the WPF look and helpers its windows
// share (theme, brushes, key routing, window memory, controls), in their plainest form.
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Dradetor
{
	public static class Theme
	{
		public enum EFont { Normal, Big }
		public static double Size (EFont font) => font == EFont.Big ? 16 : 12;
	}

	public static class FBrush
	{
		public static Brush TranslucentBgrd => new SolidColorBrush (Color.FromArgb (0xE0, 0xF4, 0xF4, 0xF4));
		public static Brush DlgBgrd => Brushes.WhiteSmoke;
		public static Brush DlgBorder => Brushes.Gray;
	}

	public static class Geo
	{
		/// <summary>One value for all sides, two for sides and top/bottom, or all four</summary>
		public static Thickness Thk (double l, double? t = null, double? r = null, double? b = null) =>
			t is null ? new (l) : r is null ? new (l, t.Value, l, t.Value) : new (l, t.Value, r.Value, b ?? t.Value);
	}

	/// <summary>Text with **bold** runs</summary>
	public static class Markdown
	{
		public static UIElement Render (string text, Theme.EFont font)
		{
			var tb = new TextBlock { FontSize = Theme.Size (font) };
			var bits = (text ?? "").Split ("**");
			for (int i = 0; i < bits.Length; i++)
				tb.Inlines.Add (i % 2 == 1 ? new Bold (new Run (bits [i])) : new Run (bits [i]));
			return tb;
		}
	}

	public static class Glob
	{
		public static object? ToolTipSrc { get; set; }
	}

	/// <summary>Routes keys to the listening windows</summary>
	public static class KeyNotify
	{
		public enum EClient { Local }
		static readonly List<Func<Key, bool>> sListeners = [];
		public static void Listen (EClient client, Func<Key, bool> fn) => sListeners.Add (fn);
		public static void StopListening (Func<Key, bool> fn) => sListeners.Remove (fn);
		public static bool Inject (Key key) => sListeners.ToList ().Any (f => f (key));
		/// <summary>No key is bound to a core command here</summary>
		public static bool CanHandleKey (Key key) => false;
	}

	public class Resizer8Way
	{
		public Resizer8Way (Window win) => win.ResizeMode = ResizeMode.CanResizeWithGrip;
	}

	/// <summary>Keeps a window's place (and size) by name for the session</summary>
	public class WindowPosMemo
	{
		static readonly Dictionary<string, Rect> sPlaces = [];
		public WindowPosMemo (Window win, string name, bool size)
		{
			if (sPlaces.TryGetValue (name, out var r))
			{
				(win.Left, win.Top) = (r.Left, r.Top);
				if (size) (win.Width, win.Height) = (r.Width, r.Height);
			}
			win.Closed += (s, e) => sPlaces [name] = new Rect (win.Left, win.Top, win.ActualWidth, win.ActualHeight);
		}
	}

	/// <summary>Wait cursor while it lives</summary>
	public class Hourglass : IDisposable
	{
		Hourglass () => Mouse.OverrideCursor = Cursors.Wait;
		public static Hourglass Here => new ();
		public void Dispose () => Mouse.OverrideCursor = null;
	}
}

namespace Dradetor.Controls
{
	public class PXTextBox : TextBox
	{
		public string PromptText
		{
			get => ToolTip as string ?? "";
			set => ToolTip = value;
		}
	}

	public class PXSearchBox : ContentControl
	{
		public PXTextBox TextBox { get; } = new ();
		public PXSearchBox () => Content = TextBox;
	}

	/// <summary>A number box</summary>
	public class PXSpinBox : TextBox
	{
		public double Value
		{
			get => double.TryParse (Text, System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : 0;
			set => Text = value.ToString (System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
