namespace Dradetor.API.CAD.Extensions;

/// <summary>The core's session as the CAD add-ins use it</summary>
public class CADExtns : PX
{ }
