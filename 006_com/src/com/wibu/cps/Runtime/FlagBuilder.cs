using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// Mutable flag that starts false; the object form of FlagBlock.
/// </summary>
public class FlagBuilder
{
private bool value;
[SpecialName]
public bool GetValue()
{
    return value;
}
public FlagBuilder()
{
    SetValue(false);
}
[SpecialName]
public void SetValue(bool value)
{
    this.value = value;
}
}
}
