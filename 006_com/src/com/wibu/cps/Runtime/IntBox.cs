/*
 * Wraps one int in a mutable public Value field set by its constructor.
 */
using System.Runtime.CompilerServices;
using com.wibu.cps.Runtime;
namespace com.wibu.cps.Runtime
{
public struct IntBox
{
public int Value;
public IntBox(int value)
{
    Value = value;
}
}
}
