/*
 * Holds a single bool, reported by IsActive and set by SetActive; it starts false.
 */
using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
public class FlagState
{
private bool active;
[SpecialName]
public bool IsActive()
{
    return active;
}
public FlagState()
{
    SetActive(false);
}
[SpecialName]
public void SetActive(bool value)
{
    active = value;
}
}
}
