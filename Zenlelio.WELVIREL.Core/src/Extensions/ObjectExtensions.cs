/*
 * Wraps a single value as a sequence; the two-type form filters it through OfType to TResult, so a
 * null item yields an empty sequence.
 */
using Zenlelio.WELVIREL.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenlelio.WELVIREL.Extensions
{
    public static class ObjectExtensions
    {
        public static IEnumerable<T> ToEnumerable<T>(this T item)
        {
            return item.ToEnumerable<T, T>();
        }

        public static IEnumerable<TResult> ToEnumerable<TSource, TResult>(this TSource item) where TSource : TResult
        {
            return EnumerableExtensions.From(item).OfType<TResult>();
        }
    }
}
