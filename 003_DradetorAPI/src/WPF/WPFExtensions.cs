/*
 * Gives WPF elements chainable setters and tracks input errors per owner. Each setter changes one
 * property (margin, size, alignment, tooltip, font, binding) and returns the same element, typed
 * as the caller's concrete type, so calls can follow one another. SetError paints a control's
 * border red, gives it the message as tooltip and files it under an owner element. ClearError and
 * HasErrors read that same per-owner list, so validation code can mark controls, test the owner
 * before accepting input and reset everything in one call.
 */
using System.Runtime.CompilerServices;
using System.Windows.Data;
using System.Windows.Documents;

namespace Dradetor.API.WPF;

/// <summary>Fluent helpers of the add-in windows</summary>
public static class WPFExtensions
{
	/// <summary>
	/// Returning the panel as T, not Panel, keeps the concrete type for the next chained call.
	/// </summary>
	public static T Add<T> (this T panel, UIElement child) where T : Panel
	{
		panel.Children.Add (child);
		return panel;
	}

	public static DockPanel Add (this DockPanel panel, UIElement child, Dock dock)
	{
		// The dock side is an attached property of the child and is set before the child joins the
		// panel.
		DockPanel.SetDock (child, dock);
		panel.Children.Add (child);
		return panel;
	}

	/// <summary>One value for all sides, two for sides and top/bottom, or all four</summary>
	public static T SetMargin<T> (this T el, double l, double? t = null, double? r = null, double? b = null) where T : FrameworkElement
	{
		el.Margin = Geo.Thk (l, t, r, b);
		return el;
	}

	public static T SetMinWidth<T> (this T el, double width) where T : FrameworkElement
	{
		el.MinWidth = width;
		return el;
	}

	public static T Set<T> (this T el, HorizontalAlignment align) where T : FrameworkElement
	{
		el.HorizontalAlignment = align;
		return el;
	}

	public static T Set<T> (this T el, VerticalAlignment align) where T : FrameworkElement
	{
		el.VerticalAlignment = align;
		return el;
	}

	/// <summary>The tooltip is the text of the id</summary>
	public static T SetTooltip<T> (this T el, int strid) where T : FrameworkElement
	{
		el.ToolTip = XLator.XL (strid);
		return el;
	}

	public static T SetWeight<T> (this T el, FontWeight weight) where T : FrameworkElement
	{
		// The attached TextElement property is used so that any element, not just text controls,
		// passes the weight on to the text inside it.
		TextElement.SetFontWeight (el, weight);
		return el;
	}

	public static T SetFont<T> (this T el, Theme.EFont font) where T : FrameworkElement
	{
		TextElement.SetFontSize (el, Theme.Size (font));
		return el;
	}

	public static T DataBind<T> (this T el, DependencyProperty prop, string path) where T : FrameworkElement
	{
		el.SetBinding (prop, new Binding (path));
		return el;
	}

	public static Image ToImage (this BitmapSource src, double margin) => new () { Source = src, Margin = new Thickness (margin), Stretch = Stretch.None };

	/// <summary>Marks the control in error, with the text as its tooltip</summary>
	public static void SetError (this FrameworkElement owner, Control ctl, Str msg)
	{
		ctl.BorderBrush = Brushes.Red;
		ctl.ToolTip = XLator.XL (msg);
		// The first error of an owner creates its empty list. A control marked twice appears twice
		// in the list.
		sErrors.GetOrCreateValue (owner).Add (ctl);
	}

	public static void ClearError (this FrameworkElement owner)
	{
		// An owner that never had an error has no entry, so there is nothing to reset.
		if (!sErrors.TryGetValue (owner, out var ctls)) return;
		// Only the border brush goes back to its default; the error tooltip stays on the control.
		ctls.ForEach (x => x.ClearValue (Control.BorderBrushProperty));
		ctls.Clear ();
	}

	public static bool HasErrors (this FrameworkElement owner) => sErrors.TryGetValue (owner, out var ctls) && ctls.Count > 0;

	/// <summary>
	/// Weak keys let an owner be collected together with its error list.
	/// </summary>
	static readonly ConditionalWeakTable<FrameworkElement, List<Control>> sErrors = [];
}
