/*
 * Extension helpers that append labelled input rows to a vertical StackPanel. Each AddRow method
 * builds a horizontal row panel, puts a key control and usually a value control in it, and adds
 * the row to the given list panel. It returns the row, not the list, and hands the new controls
 * back through out parameters so callers can update or read them later. AddTreeViewItem and
 * AddButton only create controls and leave adding them to the caller.
 */
using System.Windows.Controls;

namespace Dradetor.API.WPF;

internal static class UIExtensions
{
    /// <summary>
    /// Shorthands pulled in with "using static" by the dialogs.
    /// </summary>
    internal static HorizontalAlignment HLeft => HorizontalAlignment.Left;
    internal static HorizontalAlignment HCenter => HorizontalAlignment.Center;
    internal static VerticalAlignment VCenter => VerticalAlignment.Center;

    internal static ScrollBarVisibility SBAuto => ScrollBarVisibility.Auto;

    /// <summary>
    /// Discards both TextBlocks, so the row's text cannot be changed later.
    /// </summary>
    public static StackPanel AddRow(this StackPanel spKVList, string key, string value)
        => spKVList.AddRowEx(key, value, out _, out _);

    /// <summary>
    /// Key column is 130 wide, bold and right-aligned, with two trailing spaces as a gap before the
    /// 150-wide value; text beyond these widths is not wrapped here.
    /// </summary>
    public static StackPanel AddRowEx(this StackPanel spKVList, string key, string value, out TextBlock txtKey, out TextBlock txtVal)
    {
        StackPanel spKV = new()
        {
            Orientation = Orientation.Horizontal,
            Margin = new Thickness(1),
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Center
        };
        txtKey = new TextBlock()
        {
            Width = 130,
            Text = key + "  ",
            FontWeight = FontWeights.DemiBold,
            TextAlignment = TextAlignment.Right,
        };

        txtVal = new TextBlock()
        {
            Width = 150,
            Text = value
        };

        _ = spKV.Children.Add(txtKey);
        _ = spKV.Children.Add(txtVal);
        _ = spKVList.Children.Add(spKV);

        return spKV;
    }

    /// <summary>
    /// The header TextBlock starts 600 wide; AddinFeasibilityDlg narrows it afterwards through the
    /// out parameter.
    /// </summary>
    public static StackPanel AddRowHeader(this StackPanel spKVList, string key, out TextBlock txtKey)
    {
        StackPanel spKV = new()
        {
            Orientation = Orientation.Horizontal,
            Margin = new Thickness(1),
            HorizontalAlignment = HLeft,
            VerticalAlignment = VCenter,
        };

        txtKey = new TextBlock()
        {
            Background = (Brush)new BrushConverter().ConvertFrom("#626262"),
            Foreground = Brushes.WhiteSmoke,
            FontSize = 14,
            Width = 600,
            Height = 23,
            Text = "  " + key,
            Margin = new Thickness(2),
        };

        _ = spKV.Children.Add(txtKey);
        _ = spKVList.Children.Add(spKV);

        return spKV;
    }

    /// <summary>
    /// Unlike AddRowEx, the key has no fixed width, so key columns in consecutive rows line up only
    /// if the texts happen to match in length.
    /// </summary>
    public static StackPanel AddRowTextBx(this StackPanel spKVList, string key, out TextBlock txtKey, out TextBox txtVal)
    {
        StackPanel spKV = new()
        {
            Orientation = Orientation.Horizontal
        };
        txtKey = new TextBlock()
        {
            Text = key + "  ",
            TextAlignment = TextAlignment.Right,
        };

        txtVal = new TextBox()
        {
            HorizontalAlignment = HorizontalAlignment.Left
        };

        _ = spKV.Children.Add(txtKey);
        _ = spKV.Children.Add(txtVal);
        _ = spKVList.Children.Add(spKV);

        return spKV;
    }

    public static StackPanel AddRowSpinBx(this StackPanel spKVList, string key, out TextBlock txtKey, out Controls.PXSpinBox txtVal)
    {
        StackPanel spKV = new()
        {
            Orientation = Orientation.Horizontal
        };
        txtKey = new TextBlock()
        {
            Text = key + "  ",
            TextAlignment = TextAlignment.Right,
        };

        // The spin box gets a fixed 40 by 23 size.
        txtVal = new Controls.PXSpinBox() {Width = 40, Height = 23 };

        _ = spKV.Children.Add(txtKey);
        _ = spKV.Children.Add(txtVal);
        _ = spKVList.Children.Add(spKV);

        return spKV;
    }
    public static StackPanel AddRowPwdBx(this StackPanel spKVList, string key, out TextBlock txtKey, out PasswordBox txtVal)
    {
        StackPanel spKV = new()
        {
            Orientation = Orientation.Horizontal
        };
        txtKey = new TextBlock()
        {
            Text = key + "  ",
            TextAlignment = TextAlignment.Right,
        };

        txtVal = new PasswordBox()
        {
            HorizontalAlignment = HorizontalAlignment.Left
        };

        _ = spKV.Children.Add(txtKey);
        _ = spKV.Children.Add(txtVal);
        _ = spKVList.Children.Add(spKV);

        return spKV;
    }
    /// <summary>
    /// The check box carries the label as its own content, so there is no separate key text.
    /// </summary>
    public static StackPanel AddRowCBox(this StackPanel spKVList, string key, out CheckBox txtKey)
    {
        StackPanel spKV = new()
        {
            Orientation = Orientation.Horizontal
        };
        txtKey = new CheckBox()
        {
            Content = key,
            FontSize= 14,
            HorizontalAlignment = HLeft
        };

        _ = spKV.Children.Add(txtKey);
        _ = spKVList.Children.Add(spKV);

        return spKV;
    }
    /// <summary>
    /// The combo box is editable, so Text may hold a value not in the list. Because ItemsSource is
    /// a plain List, later changes to it do not refresh the drop-down.
    /// </summary>
    public static StackPanel AddRowCombo(this StackPanel spKVList, string key, List<string> value, out TextBlock txtKey, out ComboBox txtCombo)
    {
        StackPanel spKV = new()
        {
            Orientation = Orientation.Horizontal,
            Margin = new Thickness(1),
            HorizontalAlignment = HLeft,
            VerticalAlignment = VCenter
        };
        txtKey = new TextBlock()
        {
            Width = 130,
            Text = key + "  ",
            FontWeight = FontWeights.DemiBold,
            TextAlignment = TextAlignment.Right,
        };

        txtCombo = new ComboBox
        {
            Width = 150,
            IsEditable = true,
            ItemsSource = value
        };

        _ = spKV.Children.Add(txtKey);
        _ = spKV.Children.Add(txtCombo);
        _ = spKVList.Children.Add(spKV);

        return spKV;
    }

    /// <summary>
    /// key1 is stored in Tag for the caller to read back when the item is selected.
    /// </summary>
    public static TreeViewItem AddTreeViewItem(string key, string key1)
    {
        return new()
        {
            Header = key,
            Tag = key1,
            FontSize = 14,
            Margin = new Thickness(-1, 2, 2, 2),
        };
    }

    /// <summary>
    /// Returns an unattached 80 by 23 button; the caller adds it and wires Click.
    /// </summary>
    public static Button AddButton(string key)
    {
        return new()
        {
            Content = key,
            Width = 80,
            Height = 23,
            Margin = new(5, 4, 2, 2),
            Background = Brushes.WhiteSmoke,
        };
    }
}
