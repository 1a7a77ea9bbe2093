using System.Reflection;
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

/// <summary>
/// Library.DoInit installs these call-backs, but it names the WPF Window and is licence-gated, so
/// the tests install the same methods and hand the engine objects over as the engine would.
/// </summary>
[Collection("Flux engine")]
public class CallbackTests
{
	internal static T CallBack<T>(string name) where T : Delegate
		=> typeof(Library).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).CreateDelegate<T>();

	[Fact]
	public void EngineObjectsComeBackWrappedAndSizesPrint()
	{
		Flux.Hub.APIWrapper = CallBack<Func<object, object>>("DoAPIWrap");
		Flux.Hub.GetPrintable = CallBack<Func<object, int, string>>("GetPrintable");

		var args = new Dictionary<string, object> { ["part"] = Flux.Part.Load(PartTests.WriteFX()), ["type"] = typeof(Flux.Part), ["count"] = 2.0 };
		var dic = Assert.IsType<Dictionary<string, object>>(Flux.Hub.APIWrapper(args));
		Assert.Equal("Bracket", Assert.IsType<Part>(dic["part"]).Info.Name);
		Assert.Equal(typeof(Part), dic["type"]);
		Assert.Equal(2.0, dic["count"]);
		Assert.IsType<Sys>(dic["Sys"]);

		Assert.Equal("1.23 x 5 x 6.79", Flux.Hub.GetPrintable(new Size3(1.234, 5, 6.789), 2));
		Assert.Equal("120.1 x 80", Flux.Hub.GetPrintable(new Size2(120.06, 80), 1));
		Assert.Equal("0.5, 0.5, 0.5, 0.5", Flux.Hub.GetPrintable(new Margin2(0.5f), 3));
		Assert.Null(Flux.Hub.GetPrintable("text", 2));
	}
}
