namespace Dradetor.API.CAD;

/// <summary>The CAM engine as the CAD add-ins start it</summary>
public class FXApp : FX
{ }
