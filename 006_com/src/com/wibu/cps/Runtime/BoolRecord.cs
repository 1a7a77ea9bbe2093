using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// Mutable bool that starts false; the object form of BoolFieldAccessor.
/// </summary>
public class BoolRecord
{
private bool value;
[SpecialName]
public bool JFf0J6NEqI_mJlAF()
{
    return value;
}
public BoolRecord()
{
    yj(false);
}
[SpecialName]
public void yj(bool value)
{
    this.value = value;
}
}
}
