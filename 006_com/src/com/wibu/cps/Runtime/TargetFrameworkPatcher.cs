/*
 * Initialize runs ModuleLoader.Initialize and Bootstrapper.ResetDefaultsInitialized, then ensures
 * AppContext.TargetFrameworkName is populated. When it is empty, the name comes from the executing
 * assembly's TargetFrameworkAttribute and is written by reflection into the current AppDomain's
 * private _FusionStore._TargetFrameworkName. Any reflection failure, such as a missing field, is
 * swallowed and nothing changes.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
public class TargetFrameworkPatcher
{
private static bool HasTargetFrameworkName()
{
    return !string.IsNullOrEmpty(AppContext.TargetFrameworkName);
}
private static void SetTargetFrameworkName(string frameworkName)
{
    try
    {
        var fusionStoreField = typeof(AppDomain).GetField("_FusionStore", BindingFlags.Instance | BindingFlags.NonPublic);
        var frameworkNameField = fusionStoreField.FieldType.GetField("_TargetFrameworkName", BindingFlags.Instance | BindingFlags.NonPublic);
        var fusionStore = fusionStoreField.GetValue(AppDomain.CurrentDomain);
        frameworkNameField.SetValue(fusionStore, frameworkName);
    }
    catch { }
}
private static void EnsureTargetFrameworkName()
{
    if (HasTargetFrameworkName())
        return;
    var frameworkName = GetTargetFrameworkName();
    if (!string.IsNullOrEmpty(frameworkName))
        SetTargetFrameworkName(frameworkName);
}
private static string GetTargetFrameworkName()
{
    // Without the attribute this returns "", and EnsureTargetFrameworkName then skips the write.
    object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Runtime.Versioning.TargetFrameworkAttribute), true);
    if (attributes.Length == 0)
        return "";
    return ((System.Runtime.Versioning.TargetFrameworkAttribute)attributes[0]).FrameworkName;
}
public static void Initialize()
{
    ModuleLoader.Initialize();
    Bootstrapper.ResetDefaultsInitialized();
    EnsureTargetFrameworkName();
}
}
}
