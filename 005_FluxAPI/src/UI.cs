namespace Flux.API;

/// <summary>
/// User-interface settings of the engine as the scripts see them.
/// </summary>
public static class UI
{
   /// <summary>
   /// Unit of lengths shown to the user.
   /// </summary>
   public static EUnit Unit { get => Hub.GetUIUnit(); set => Hub.SetUIUnit (value); }
}
