using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// Mutable bool that starts false; the object form of BoolField.
/// </summary>
public class ValueMessage
{
private bool value;
[SpecialName]
public bool nc()
{
    return value;
}
public ValueMessage()
{
    xGIUSfFvjAqGCJIy(false);
}
[SpecialName]
public void xGIUSfFvjAqGCJIy(bool value)
{
    this.value = value;
}
}
}
