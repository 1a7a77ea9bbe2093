/*
 * Outcomes of a version comparison: Lower, Equal, Higher or Undefined, numbered 0 to 3.
 */
namespace Valdano.Licensing.Base
{
    public enum TeCompareVersionResult
    {
        Lower = 0,
        Equal = 1,
        Higher = 2,
        Undefined = 3
    }
}
