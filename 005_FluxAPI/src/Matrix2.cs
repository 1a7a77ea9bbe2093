/*
 * Exposes no transform operations, only text, hashing and equality, all forwarded to the engine
 * matrix.
 */
namespace Flux.API
{
    /// <summary>
    /// Public wrapper over the engine 2D transform.
    /// </summary>
    public class Matrix2
    {
        internal readonly Flux.Matrix2 Q;

        protected internal Matrix2(Flux.Matrix2 q) { Q = q; }

        /// <summary>
        /// Null maps to null, so optional engine matrices can be wrapped directly.
        /// </summary>
        internal static Matrix2 Wrap(Flux.Matrix2 q) => q == null ? null : new Matrix2(q);

        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        public override bool Equals(object obj) => obj is Matrix2 a && a.Q.Equals(Q);
    }
}
