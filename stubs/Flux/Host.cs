// Stand-in for the CAM engine (Flux) host: the application statics (FX, BA, Hub, Permit, ...),
// call-back hooks and the plug-in registry. No host program runs here: paths come from
// FLUXSDK_DATA / FLUXSDK_WAD, licence checks always answer "no licence".
namespace Flux;

public interface IFXHook
{
	void OnCodeGenerated(Part part, string type, string path);
	void OnFXLoaded(Part part);
	void OnFXLoading(Part part, IReadOnlyDictionary<string, byte[]> data);
	void OnFXSaved(Part part);
	void OnFXSaving(Part part, Dictionary<string, byte[]> data);
}

public interface IAppHook
{
	enum EStatus { Success, Failure, SilentFailure }
	EStatus OnAppStart(out string? error);
	void OnAppExit();
}
