/*
 * Base for application start and exit hooks. The explicit IAppHook members forward to the public
 * virtuals, which by default report success with no error and do nothing on exit.
 */
namespace Flux.API;

public abstract class AppHook : IAppHook
{
   public enum EStatus { Success, Failure, SilentFailure }

   public virtual EStatus OnAppStart (out string? error) => (error = null, EStatus.Success).Item2;
   public virtual void    OnAppExit() {}
   /// <summary>
   /// The enum cast converts by underlying value, so Success, Failure and SilentFailure (0, 1, 2)
   /// must line up with IAppHook.EStatus.
   /// </summary>
   IAppHook.EStatus IAppHook.OnAppStart (out string? error) => (IAppHook.EStatus) OnAppStart (out error);
   void IAppHook.OnAppExit() => OnAppExit();
}
