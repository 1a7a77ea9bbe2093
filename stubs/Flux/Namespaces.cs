// Stand-in for the CAM engine: namespaces of the host that the API files import but whose types
// the API does not call. Each holds one small type of the host so that the namespace exists.
namespace Kit
{
	/// <summary>The host's toolkit namespace.</summary>
	public static class KitInfo { public const string Name = "Kit"; }
}

namespace Aegis.Logic
{
	/// <summary>The host's application logic namespace.</summary>
	public static class LogicInfo { public const string Name = "Aegis.Logic"; }
}

namespace Aegis.CustomElements
{
	/// <summary>The host's custom WPF elements namespace.</summary>
	public static class CustomElementsInfo { public const string Name = "Aegis.CustomElements"; }
}

namespace Sheaf.Fonts
{
	/// <summary>The host's font namespace.</summary>
	public static class FontsInfo { public const string Name = "Sheaf.Fonts"; }
}

namespace Aero.Gui
{
	/// <summary>The host's GUI namespace.</summary>
	public static class GuiInfo { public const string Name = "Aero.Gui"; }
}

namespace Flux.Data
{
	/// <summary>The host's data namespace.</summary>
	public static class DataInfo { public const string Name = "Flux.Data"; }
}

namespace Flux.Forms
{
	/// <summary>The host's forms namespace.</summary>
	public static class FormsInfo { public const string Name = "Flux.Forms"; }
}

namespace Flux.UI
{
	/// <summary>The host's UI namespace.</summary>
	public static class UIInfo { public const string Name = "Flux.UI"; }
}

namespace Flux.Wraps
{
	/// <summary>The host's wrapper namespace.</summary>
	public static class WrapsInfo { public const string Name = "Flux.Wraps"; }
}
