using MetaCAMLib;

namespace Dradetor.API {
  /// <summary>
  /// Thumbnail request settings; defaults are a 192 by 192 PNG.
  /// </summary>
  internal readonly struct Thumbnail(
      EThumbnail format = EThumbnail.PNG, int width = 192, int height = 192) {
    public EThumbnail Kind { get; } = format;
    public int Width { get; } = width;
    public int Height { get; } = height;
  }

  public static class MCAM {
    static MCAM() => Init();

    public static IaMetaCAM Engine => Dradetor.MCAM.Engine;

    /// <summary>
    /// A value of zero or less means no engine ID is set yet; Init is retried once before the value
    /// is returned.
    /// </summary>
    public static int EngineID {
      get {
        if(Dradetor.MCAM.EngineID > 0)
          return Dradetor.MCAM.EngineID;
        Init();
        return Dradetor.MCAM.EngineID;
      }
    }

    public static string Dir => Dradetor.MCAM.Dir;

    public static bool IsReady => Dradetor.MCAM.IsReady;

    /// <summary>
    /// Reads the engine ID from the process environment; missing, blank or non-numeric values are
    /// ignored and any exception is swallowed so the static constructor cannot fail.
    /// </summary>
    private static void Init() {
      try {
        var value = Environment.GetEnvironmentVariable("Dradetor.MCAM.EngineID",
                                                   EnvironmentVariableTarget.Process);
        if(!value.IsBlank() && int.TryParse(value, out var id))
          BA.AgentID = id;
      }
      catch {}
    }
  }

  public static class CAMExtensions {
    /// <summary>
    /// Estimate all tools and cuts and perform safety checks; so we know if this
    /// part can be safely deployed or not. A quick run by an experienced operator
    /// for ensuring that the part can be quantity-deployed.
    /// </summary>
    public static Status GetToolingStatus(
        this Part part, Machine mac, object camobj) {
      var (kind,state,error) =  PEngine.CheckForErrors(part.Q, camobj, mac.Q);
      return new Status(kind,state,error);
    }

    /// <summary>
    /// Warnings still count as feasible; every other status is not.
    /// </summary>
    public static bool IsFeasible(this Status status)
      => status.Value switch {
        EStatus.OK      => true,
        EStatus.Warning => true,
        _               => false,
      };
  }
}
