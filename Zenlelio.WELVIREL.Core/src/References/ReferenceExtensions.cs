/*
 * Adds a MakeShared extension that wraps any disposable value in a new SharedReference.
 */
using System;

namespace Zenlelio.WELVIREL.References
{
    public static class ReferenceExtensions
    {
        public static SharedReference<T> MakeShared<T>(this T value)
                        where T : IDisposable
        {
            return new SharedReference<T>(value);
        }
    }

}
