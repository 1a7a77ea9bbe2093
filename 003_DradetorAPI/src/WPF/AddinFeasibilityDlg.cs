/*
 * Runs a manufacturing feasibility check on a CAD part and shows the results as rows of key/value
 * text, grouped machine tooling and state icons. The interactive constructor builds the window,
 * then, once the window has loaded, runs PEngine.exe to export an .fx file beside the part. It
 * then hands OnPartUpdated to PEngine.CheckPartFeasibility, which rebuilds the content panel on
 * each update. The second constructor runs the same check without a window and publishes the
 * outcome through the static PartFS and SPPair. GetIcon and the static icon cache are shared by
 * every instance.
 */
using BA = Dradetor.Base.AppSettings;
using FX = Dradetor.API.CAD.FXApp;
using PX = Dradetor.API.CAD.Extensions.CADExtns;
using UI = Dradetor.UI.UIExtns;

using System.Windows.Controls;

using static Dradetor.API.WPF.UIExtensions;

namespace Dradetor.API.WPF;

public class AddinFeasibilityDlg : PXWindow
  {
    /// <summary>
    /// Loaded state bitmaps keyed by icon id (family plus state name), filled lazily by GetIcon and
    /// shared across dialogs.
    /// </summary>
    private static Dictionary<string, BitmapSource> sIcons = [];
	/// <summary>
	/// Indexed by (int)status in GetIcon, so the entry at each position names the icon for the St
	/// value with that number.
	/// </summary>
	private static readonly string[] sStates = ["missing", "good", "error", "warning"];
	/// <summary>
	/// Several techs share the laser or punch image family; any tech not listed falls back to
	/// "laser" in GetIcon.
	/// </summary>
	private static readonly Dictionary<Dradetor.ETech, string> sIconID = new()
	{
		[Dradetor.ETech.LASER] = "laser",
		[Dradetor.ETech.PUNCH] = "punch",
		[Dradetor.ETech.CNLPR] = "punch",
		[Dradetor.ETech.BOX] = "laser",
		[Dradetor.ETech.PLASMA] = "laser",
		[Dradetor.ETech.FOLD] = "fold",
		[Dradetor.ETech.BEND] = "bend",
	};
	private readonly CADPart mPart;
	private readonly TextBlock PartFeasbileText;
	private readonly TextBlock MaterialText;
	private readonly StackPanel ContentPanel;
	/// <summary>
	/// Set when the window closes; OnPartUpdated returns its negation so the check callback reports
	/// false from then on.
	/// </summary>
	private bool mStopped = false;

	/// <summary>
	/// Outcome of the windowless check in the second constructor: the feasible flag and the part
	/// name, or "" when the name is null.
	/// </summary>
	public static (bool, string) PartFS = (false, "");
	/// <summary>
	/// Summary panel from the windowless check, left for a caller to place in its own UI.
	/// </summary>
	public static StackPanel SPPair = new ();

	public AddinFeasibilityDlg(CADPart part)
	{
		Init(XLator.XL(Str.FeasibilityCheck), EFlag.INIT_WIDTH | EFlag.INIT_HEIGHT | EFlag.NO_MINIMIZE | EFlag.NO_MAXIMIZE | EFlag.POS_MOUSE_CENTER, null);

		mPart = part;

		StackPanel spTop = new();                    // Top sp

		StackPanel topSPKV = new();                    // Sp KV

		StackPanel fileName = new() 
		{ 
			MinWidth = 250, 
			HorizontalAlignment = HLeft,
		};
		_ = fileName.AddRow(XLator.XL(Str.PartName), Path.GetFileName(part.FileName) ?? "");
		// MaterialText is kept so OnPartUpdated can fill in material from the check result when
		// the part reported none.
		_ = fileName.AddRowEx(XLator.XL(Str.Material), part.MaterialName ?? "",out _, out MaterialText);
		_ = fileName.AddRow(XLator.XL(Str.ActiveConfig), part.ActiveConfiguration ?? "");
		// Shows "-" in red until the first update sets the tick, cross or error text.
		_ = fileName.AddRowEx(XLator.XL(Str.Feasible),  "-",out _, out PartFeasbileText);

		PartFeasbileText.Foreground = Brushes.Red;

		ContentPanel = new () 
		{ 
			MinWidth = 270,
			MinHeight = 150
		};

		_ = topSPKV.Add(fileName);
		_ = topSPKV.Add(ContentPanel);

		_ = spTop.Add(topSPKV);
		_ = Panel.Children.Add(spTop);

		// The check starts on Loaded rather than here, so the window exists before any status
		// lines are added.
		Loaded += OnDlgLoaded;
		// Makes later OnPartUpdated calls return false once the user has closed the dialog.
		Closed += (s, e) => mStopped = true;
	}

	public AddinFeasibilityDlg(CADPart part, bool isAssemblyParts = true)
	{
		mPart = part;
		FX.Init();
		// The export on the next line runs before the check reads the .fx file at this path, which
		// is the part path with its extension changed.
		string tempFXPath = mPart.FileName.ChangePathExtn("fx");

		_ = BA.RunHiddenCommandLineApp(BA.GetLocalFile("PEngine.exe"), $"-SaveFX \"{mPart.FileName}\"", out _);
		PartFeasibility pf = PEngine.CheckPartFeasibility(tempFXPath);
		PartFS = (pf.Feasible, pf.Part.Name ?? "");

		SPPair = MakeSummaryPanel(pf);
	}

	private async void OnDlgLoaded(object sender, RoutedEventArgs e)
	{
		FX.Init();
		// BeginInvoke queues the export and check on the dialog's dispatcher, and the handler
		// awaits that queued work.
		await Dispatcher.BeginInvoke(() =>
		{
			using var hourglass = Hourglass.Here;
			AppendStatus(XLator.XL(S.Checking));

			string tempFXPath = mPart.FileName.ChangePathExtn("fx");

			_ = BA.RunHiddenCommandLineApp(BA.GetLocalFile("PEngine.exe"), $"-SaveFX \"{mPart.FileName}\"", out _);
			_ = PEngine.CheckPartFeasibility(tempFXPath, OnPartUpdated);
		});
	}

	/// <summary>
	/// Clears ContentPanel on every call, so each update replaces the earlier status line and
	/// tooling panel rather than adding to them.
	/// </summary>
	private bool OnPartUpdated(PartFeasibility pf)
	{
		Dradetor.Part part = pf.Part;
		ContentPanel.Children.Clear();
		var ec = part.ErrorCode;
		string ecText = XLator.XL(ec);

		_ = PartFeasbileText.ToolTip = ecText;
		// Feasible shows "✔"; infeasible with a SUCCESS error code shows "✘"; otherwise the
		// translated error text is shown.
		PartFeasbileText.Text = part.Feasible ? "✔" : (ec == E.SUCCESS ? "✘" : ecText);
		PartFeasbileText.Foreground = part.Feasible ? Brushes.Green : Brushes.Red;
		// Fills in material only if the row was blank. RM wins over thickness: Material "Steel",
		// blank RM and Thickness 2 give "Steel, " plus ToSThk of 2.
		if (MaterialText.Text.IsBlank() && !part.Material.IsBlank())
		{
			string sMat = part.Material ?? "";
			if (!part.RM.IsBlank())
				sMat = part.RM ?? "";
			else if (part.Thickness > 0)
				sMat += ", " + part.Thickness.ToSThk();
			MaterialText.Text = sMat;
		}

		// While the check is still working, the result is reset to "-" and the translated state is
		// shown as a status line.
		if (part.StateID.IsWorking())
		{
			PartFeasbileText.Text = "-";
			AppendStatus(XLator.XL(part.StateID));
		}
		else if (part.StateID.IsError())
		{
			_ = PartFeasbileText.ToolTip = part.ErrorCode == E.SUCCESS ? XLator.XL(part.StateID) : XLator.XL(part.ErrorCode);
		}

		_ = ContentPanel.Add(MakeToolingPanel(pf));
		PumpMessages();

		return !mStopped;
	}

	private void AppendStatus(string text)
	{
		if (!text.EndsWith("...")) text += "...";
		_ = ContentPanel.Add(UI.MakeTextBlock(text).SetMargin(2));
		PumpMessages();
	}

	/// <summary>
	/// Builds the windowless summary from basic part rows, the thumbnail when present, and then
	/// toolings grouped by machine tech.
	/// </summary>
	private StackPanel MakeSummaryPanel(PartFeasibility pf)
	{
		StackPanel spnlToolingPanel = new()
		{
			MinWidth = 250,
			MaxWidth = 400
		};

		Dradetor.Part part = pf.Part;
		byte[]? bImage = null;

		_ = spnlToolingPanel.AddRow("Part name: ", part.Name);
		_ = spnlToolingPanel.AddRow("Material: ", $"{part.Material}, {part.Thickness.ToS(4)}");
		_ = spnlToolingPanel.AddRow("Part Size: ", part.Size3D.ToS(2));	
		_ = spnlToolingPanel.AddRow("Part weight: ", part.Weight.ToS(2));
		_ = spnlToolingPanel.AddRowEx("Is Feasible: ", part.Feasible ? "✔" : "✘", out TextBlock _, out TextBlock t);
		t.Foreground = part.Feasible ? Brushes.Green : Brushes.Red;

		if (!(bImage = pf.Thumbnail).IsBlank())
		{
			Image img = UI.LoadBitmapFromStream(new MemoryStream(bImage), false).ToImage(0);
			_ = spnlToolingPanel.Add(img);
		}

		var toolings = part.Toolings.Select(x => (m: Dradetor.Machine.Get(x.MachineID), tooling: x));
		// Group headers widen from 250 to 300 when any tooling is not GOOD.
		int headerWidth = toolings.Any(x => x.tooling.Status != St.GOOD) ? 300 : 250;
		foreach (var pair in toolings.GroupBy(x => x.m.Tech))
		{
			StackPanel spnlGroup = new();
			foreach (var (machine, tooling) in pair)
			{
				StackPanel SpnlRow = new()
				{
					Orientation = Orientation.Horizontal
				};

				Label lbl = new()
				{
					Width = 110,
					Content = machine.Name,
					VerticalAlignment = VCenter,
					HorizontalContentAlignment = HorizontalAlignment.Right
				};
				// The translated error code serves as both tooltip and row text; GOOD rows replace
				// the text with a green tick.
				var failText = tooling.ErrorCode.XL();
				Button iconButton = new()
				{
					ToolTip = failText,
					Tag = tooling,
					HorizontalContentAlignment = HLeft,
					Content = GetIcon(pair.Key, tooling.Status),
					Width = 18,
					Height = 18,
					VerticalAlignment = VCenter
				};
				// Clicking the icon opens that tooling's output file through onEditPDFPA.
				iconButton.Click += (s, e) => onEditPDFPA(pf.GetOutput(tooling));
				TextBlock txt = new()
				{
					MinWidth = 50,
					MaxWidth = 200,
					Text = failText,
					ToolTip = failText,
					TextWrapping = TextWrapping.Wrap,
					TextTrimming = TextTrimming.None
				};
				_ = txt.Set(HLeft).Set(VCenter).SetMargin(5,2);
				if (tooling.Status == St.GOOD)
				{
					txt.Text = '✔'.ToString();
					txt.Foreground = Brushes.Green;
				}
				else
					txt.Foreground = Brushes.Red;

				_ = SpnlRow.Add(lbl).Add(iconButton).Add(txt);
				_ = spnlGroup.Add(SpnlRow);
			}
			_ = spnlToolingPanel.AddRowHeader(pair.Key.XL(), out TextBlock txt1);
			_ = spnlToolingPanel.Add(spnlGroup);
			txt1.Width = headerWidth;
		}

		return spnlToolingPanel;
	}

	/// <summary>
	/// Returns without action unless the path is an existing file. ".pdg" files, matched
	/// case-insensitively, open in PX.MCAMExe and others in FX.EXEPath, with the path quoted.
	/// </summary>
	internal static void onEditPDFPA(string file)
	{
		if (!file.IsFile()) return;

		if (!file.EndsWithIC(".pdg"))
			_ = System.Diagnostics.Process.Start(FX.EXEPath, $"\"{file}\"");
		else
			_ = System.Diagnostics.Process.Start(PX.MCAMExe, $"\"{file}\"");
	}

	
	private StackPanel MakeToolingPanel(PartFeasibility pf)
	{
		StackPanel spnlToolingPanel = new()
		{
			MinWidth = 250,
			MaxWidth = 400
		};

		Dradetor.Part part = pf.Part;
		byte[]? bImage = null;
		// With no toolings but a thumbnail, the panel holds only the image. When toolings exist
		// the thumbnail is not shown, unlike MakeSummaryPanel.
		if (part.Toolings.IsBlank() && !(bImage = pf.Thumbnail).IsBlank())
		{
			Image img = UI.LoadBitmapFromStream(new MemoryStream(bImage), false).ToImage(0);
			_ = spnlToolingPanel.Add(img);
			return spnlToolingPanel;
		}

		var toolings = part.Toolings.Select(x => (m: Dradetor.Machine.Get(x.MachineID), tooling: x));
		int headerWidth = toolings.Any(x => x.tooling.Status != St.GOOD) ? 300 : 250;
		foreach (var pair in toolings.GroupBy(x => x.m.Tech))
		{
			StackPanel spnlGroup = new();
			foreach (var (machine, tooling) in pair)
			{
				StackPanel SpnlRow = new()
				{
					Orientation = Orientation.Horizontal
				};
				
				Label lbl = new Label
				{
					Width = 110,
					Content = machine.Name,
					VerticalAlignment = VCenter,
					HorizontalContentAlignment = HorizontalAlignment.Right
				};

				var failText = tooling.ErrorCode.XL();
				Button iconButton = new()
				{
					ToolTip = failText,
					Tag = tooling,
					HorizontalContentAlignment = HLeft,
					Content = GetIcon(pair.Key, tooling.Status),
					Width = 18,
					Height = 18,
					VerticalAlignment = VCenter
				};
				iconButton.Click += (s, e) => onEditPDFPA(pf.GetOutput(tooling));

				TextBlock txt = new()
				{
					MinWidth = 50,
					MaxWidth = 200,
					Text = failText,
					ToolTip = failText,
					TextWrapping = TextWrapping.Wrap,
					TextTrimming = TextTrimming.None
				};
				_ = txt.Set(HLeft).Set(VCenter).SetMargin(5,2);
				if (tooling.Status == St.GOOD)
				{
					txt.Text = '✔'.ToString();
					txt.Foreground = Brushes.Green;
				}
				else
					txt.Foreground = Brushes.Red;

				_ = SpnlRow.Add(lbl).Add(iconButton).Add(txt);
				_ = spnlGroup.Add(SpnlRow);
			}
			_ = spnlToolingPanel.AddRowHeader(pair.Key.XL(), out TextBlock txt1);
			_ = spnlToolingPanel.Add(spnlGroup);
			txt1.Width = headerWidth;
		}
		return spnlToolingPanel;
	}

	/// <summary>
	/// Builds the id from family and state, so BEND with status 1 gives "bendgood" and loads
	/// "icons/state/bendgood.png". The bitmap is cached, but a new Image is made per call because a
	/// WPF element can have only one parent.
	/// </summary>
	private static Image GetIcon(Dradetor.ETech tech, St status)
	{
		if (!sIconID.TryGetValue(tech, out string? iconID))
			iconID = "laser";
		iconID += sStates[(int)status];
		if (!sIcons.TryGetValue(iconID, out BitmapSource? icon))
		{
			icon = UI.GetDradetorImage($"icons/state/{iconID}.png");
			sIcons[iconID] = icon;
		}

		return icon.ToImage(0);
	}

	/// <summary>
	/// Opens the interactive dialog through PX.RunDialog.
	/// </summary>
	public static void Run(CADPart part) => _ = PX.RunDialog(new AddinFeasibilityDlg(part));

	/// <summary>
	/// Runs the check without showing a window; results are read from PartFS and SPPair.
	/// </summary>
	public static void Run2(CADPart part)
	{
		_ = new AddinFeasibilityDlg(part, true);
	}
}
