/*
 * Adds a Reverse extension that wraps a comparer in another whose Compare negates the wrapped
 * result, so sorting with it gives the opposite order. A null comparer is rejected with
 * ArgumentNullException when the wrapper is built.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Zenlelio.WELVIREL.Collections
{
    public static class ComparerExtensions
    {
        public static IComparer<T> Reverse<T>(this IComparer<T> comparer)
        {
            return new ReverseComparer<T>(comparer);
        }

        private static void ThrowIfNull<T>(T parameter)
            where T : class
        {
            if (parameter == null)
            {
                throw new ArgumentNullException();
            }
        }

        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes", Justification = "Generic type")]
        private sealed class ReverseComparer<T> : IComparer<T>
        {
            private readonly IComparer<T> _Comparer;

            public ReverseComparer(IComparer<T> comparer)
            {
                ComparerExtensions.ThrowIfNull(comparer);
                _Comparer = comparer;
            }

            public int Compare(T left, T right)
            {
                // If the inner comparer returns 3 for (a, b), this returns -3, so b now sorts
                // before a.
                return -1 * _Comparer.Compare(left, right);
            }
        }
    }
}
