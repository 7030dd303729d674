/*
 * Combines predicates into one. The two-argument forms short-circuit, and the collection forms
 * evaluate lazily each time the result is called, stopping at the first deciding predicate. An
 * empty set makes And return true and Or return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenlelio.WELVIREL.Extensions
{
    public static class PredicateExtensions
    {
        #region logical

        public static Predicate<T> And<T>(this Predicate<T> original, Predicate<T> newPredicate)
        {
            return new Predicate<T>((t) => original(t) && newPredicate(t));
        }

        public static Predicate<T> Or<T>(this Predicate<T> original, Predicate<T> newPredicate)
        {
            return new Predicate<T>((t) => original(t) || newPredicate(t));
        }

        /// <summary>
        /// The enumerable is captured, not copied, so it is re-enumerated on every call and later
        /// changes to it are seen.
        /// </summary>
        public static Predicate<T> And<T>(IEnumerable<Predicate<T>> predicates)
        {
            return new Predicate<T>((t) => predicates.All(predicate => predicate(t)));
        }

        public static Predicate<T> Or<T>(IEnumerable<Predicate<T>> predicates)
        {
            return new Predicate<T>((t) => predicates.Any(predicate => predicate(t)));
        }

        /// <summary>
        /// The params array is captured too, so replacing an element of a caller-supplied array
        /// changes later results.
        /// </summary>
        public static Predicate<T> And<T>(params Predicate<T>[] predicates)
        {
            return new Predicate<T>((t) => predicates.All(predicate => predicate(t)));
        }

        public static Predicate<T> Or<T>(params Predicate<T>[] predicates)
        {
            return new Predicate<T>((t) => predicates.Any(predicate => predicate(t)));
        }

        #endregion
    }
}
