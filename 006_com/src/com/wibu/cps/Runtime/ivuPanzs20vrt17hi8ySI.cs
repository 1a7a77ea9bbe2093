using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// The object form of RecordEntry. It starts without a payload.
/// </summary>
public class ivuPanzs20vrt17hi8ySI
{
private tKVPx4UZBxJK9an63j payload;
[SpecialName]
public tKVPx4UZBxJK9an63j qy()
{
    return payload;
}
public ivuPanzs20vrt17hi8ySI()
{
    LZHieGRGy6xzVoqv_(null);
}
[SpecialName]
public void LZHieGRGy6xzVoqv_(tKVPx4UZBxJK9an63j value)
{
    payload = value;
}
}
}
