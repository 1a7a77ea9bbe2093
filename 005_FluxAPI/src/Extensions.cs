/*
 * Exposes Array.IndexOf as a generic helper that returns the first matching index, or -1 when the
 * item is absent.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Flux.API
{
    internal static class Extensions
    {
        public static int IndexOf<T>(T[] array, T obj) => Array.IndexOf(array, obj);
    }
}
