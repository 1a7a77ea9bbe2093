using System.Windows.Input;
using System.Windows.Threading;

namespace Dradetor.API;

/// <summary>WPF helpers shared by the add-in windows</summary>
public class UI
{
	/// <summary>The application the add-in windows run in</summary>
	public static Application? App { get; set; }

	/// <summary>Makes the host window the owner of the add-in windows</summary>
	public static void Init (Window? win)
	{
		if (win is not null && App?.MainWindow is null && App is not null)
			App.MainWindow = win;
	}

	/// <summary>Mouse position in screen coordinates</summary>
	public static Point GetMousePos ()
	{
		var win = App?.MainWindow;
		return win is null ? new Point () : win.PointToScreen (Mouse.GetPosition (win));
	}

	/// <summary>Moves the window back inside the work area</summary>
	public static void NudgeIntoView (Window win)
	{
		var area = SystemParameters.WorkArea;
		win.Left = Math.Max (area.Left, Math.Min (win.Left, area.Right - win.ActualWidth));
		win.Top = Math.Max (area.Top, Math.Min (win.Top, area.Bottom - win.ActualHeight));
	}

	/// <summary>Runs the action later on the UI thread</summary>
	public static void UIPost (Action action) => (App?.Dispatcher ?? Dispatcher.CurrentDispatcher).BeginInvoke (action);

	/// <summary>16 by 16 icon from icons/name.png</summary>
	public static Image Icon (string name) => new () { Source = GetDradetorImage ($"icons/{name}.png"), Width = 16, Height = 16 };

	public static TextBlock MakeTextBlock (string text) => new () { Text = text, TextWrapping = TextWrapping.Wrap };

	public static BitmapSource LoadBitmapFromStream (Stream strm, bool freeze)
	{
		var bmp = new BitmapImage ();
		bmp.BeginInit ();
		bmp.CacheOption = BitmapCacheOption.OnLoad;
		bmp.StreamSource = strm;
		bmp.EndInit ();
		if (freeze)
			bmp.Freeze ();
		return bmp;
	}

	/// <summary>An image of the installation folder, or null when it is missing</summary>
	public static BitmapSource? GetDradetorImage (string path)
	{
		var file = BA.GetLocalFile (path);
		return file.IsFile () ? LoadBitmapFromStream (File.OpenRead (file), true) : null;
	}
}
