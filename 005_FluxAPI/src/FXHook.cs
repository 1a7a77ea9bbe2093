/*
 * Base for hooks on part loading, saving and code generation. The explicit IFXHook members wrap
 * the engine part in a new Part on every call and forward to the public virtuals, which do nothing
 * by default.
 */
using System.Collections.Generic;

namespace Flux.API;

public abstract class FXHook : IFXHook
{
   public virtual void OnCodeGenerated (Part part, string type, string path) {}
   public virtual void OnFXLoaded (Part part) {}
   public virtual void OnFXLoading (Part part, IReadOnlyDictionary<string, byte[]> data) {}
   public virtual void OnFXSaved (Part part) {}
   /// <summary>
   /// Receives the mutable dictionary itself, so entries an override adds go back to the caller,
   /// whereas the loading hook gets only a read-only view.
   /// </summary>
   public virtual void OnFXSaving (Part part, Dictionary<string, byte[]> data) {}
   void IFXHook.OnCodeGenerated (Flux.Part part, string type, string path) => OnCodeGenerated (new(part), type, path);
   void IFXHook.OnFXLoaded (Flux.Part part) => OnFXLoaded (new(part));
   void IFXHook.OnFXLoading (Flux.Part part, IReadOnlyDictionary<string, byte[]> data) => OnFXLoading (new(part), data);
   void IFXHook.OnFXSaved (Flux.Part part) => OnFXSaved (new(part));
   void IFXHook.OnFXSaving (Flux.Part part, Dictionary<string, byte[]> data) => OnFXSaving (new(part), data);
}
