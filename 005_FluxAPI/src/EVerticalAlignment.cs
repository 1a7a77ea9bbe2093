/*
 * Lists vertical alignment options, each stored in one byte.
 */
namespace Flux.API
{
    public enum EVerticalAlignment : byte
    {
        /// <summary>
        /// Value zero, so an unset field means centered.
        /// </summary>
        Center,
        Bottom,
        Top
    }
}
