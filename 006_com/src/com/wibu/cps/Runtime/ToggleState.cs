/*
 * Holds a single bool, reported by IsEnabled and set by SetEnabled; it starts false.
 */
using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
public class ToggleState
{
private bool enabled;
[SpecialName]
public bool IsEnabled()
{
    return enabled;
}
public ToggleState()
{
    SetEnabled(false);
}
[SpecialName]
public void SetEnabled(bool value)
{
    enabled = value;
}
}
}
