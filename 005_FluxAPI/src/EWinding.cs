/*
 * Lists clockwise and counterclockwise winding orders, plus an unknown case.
 */
namespace Flux.API
{
    public enum EWinding
    {
        /// <summary>
        /// Value zero, so a default EWinding reads as clockwise, not Unknown.
        /// </summary>
        CW,
        CCW,
        Unknown
    }
}
