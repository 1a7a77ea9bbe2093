/*
 * Holds a 3D vector at half precision, narrowing from the core vector through float. Transforming
 * widens to a core Vector3f, multiplies by the matrix's Q and narrows back to Half.
 */
using System;


namespace Flux.API
{
    public struct Vector3h
    {
        public readonly Half X;
        public readonly Half Y;
        public readonly Half Z;

        internal Vector3h(Flux.Vector3h vec)
        {
            X = (Half)(float)vec.X;
            Y = (Half)(float)vec.Y;
            Z = (Half)(float)vec.Z;
        }

        public Vector3h(Half x, Half y, Half z) { X = x; Y = y; Z = z; }

        public static Vector3h operator *(Vector3h vec, Flux.API.Matrix3 xfm)
        {
            // xfm is dereferenced directly, so a null matrix throws NullReferenceException; each
            // component loses precision again when narrowed back.
            var vector = new Flux.Vector3f((float)vec.X, (float)vec.Y, (float)vec.Z) * xfm.Q;
            return new Vector3h((Half)vector.X, (Half)vector.Y, (Half)vector.Z);
        }
    }
}
