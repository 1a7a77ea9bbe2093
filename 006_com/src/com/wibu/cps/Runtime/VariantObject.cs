using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// The object form of VariantTable. It starts without a payload.
/// </summary>
public class VariantObject
{
private VariantUnion variant;
[SpecialName]
public VariantUnion GetVariant()
{
    return variant;
}
public VariantObject()
{
    SetVariant(null);
}
[SpecialName]
public void SetVariant(VariantUnion value)
{
    variant = value;
}
}
}
