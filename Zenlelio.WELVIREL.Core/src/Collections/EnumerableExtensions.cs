/*
 * Extension helpers over IEnumerable<T> answer questions about sequences (empty, single, unique,
 * first, last, index, common value, prefix or suffix) and reshape them (append, remove, chunk,
 * zip, transpose, convert to sets or dictionaries). Several methods build on each other: Unique
 * and UniqueOrDefault go through TryGetUnique and its private predicate-aware MoveNext,
 * CommonValue reduces to AsSingle after Distinct, and AsCollection checks IsCollection before
 * building a CollectionAdapter by reflection. The adapter's CopyTo reuses this class's CopyTo, so
 * both share its argument checks. Most reshaping methods are lazy iterators whose work runs only
 * when the result is enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Zenlelio.WELVIREL.Contracts;

namespace Zenlelio.WELVIREL.Collections
{
    /// <summary>
    /// This extension class provides helper methods for collections implementing <see cref="System.Collections.Generic.IEnumerable{T}"/>.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Presents an ICollection&lt;S&gt; as an ICollection&lt;T&gt; for a base type T of S.
        /// Incoming T items are cast to S, so passing an item that is not an S throws
        /// InvalidCastException.
        /// </summary>
        private sealed class CollectionAdapter<T, S> : ICollection<T>
            where S : T
        {
            /// <summary>
            /// Every member forwards to this wrapped collection, so changes made through the
            /// adapter land in the original collection.
            /// </summary>
            private ICollection<S> _Collection;

            public CollectionAdapter(ICollection<S> collection)
            {
                _Collection = collection;
            }
            void ICollection<T>.Add(T item) { _Collection.Add((S)(object)item); }
            bool ICollection<T>.Remove(T item) { return _Collection.Remove((S)(object)item); }
            bool ICollection<T>.Contains(T item) { return _Collection.Contains((S)(object)item); }
            void ICollection<T>.Clear() { _Collection.Clear(); }
            /// <summary>
            /// Goes through the extension CopyTo, which checks the array, the index and the free
            /// space before copying the upcast items.
            /// </summary>
            void ICollection<T>.CopyTo(T[] array, int arrayIndex) { EnumerableExtensions.CopyTo(_Collection.Cast<T>(), array, arrayIndex); }
            int ICollection<T>.Count { get { return _Collection.Count; } }
            bool ICollection<T>.IsReadOnly { get { return _Collection.IsReadOnly; } }
            IEnumerator<T> IEnumerable<T>.GetEnumerator() { return _Collection.Cast<T>().GetEnumerator(); }
            /// <summary>
            /// The non-generic enumerator comes straight from the wrapped collection and yields its
            /// S items without the Cast step.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator() { return _Collection.GetEnumerator(); }
        }

        public static bool IsEmpty<T>(this IEnumerable<T> items)
        {
            // An always-true predicate makes this true exactly when the sequence has no elements
            // at all.
            return IsEmpty(items, item => true);
        }

        public static bool IsEmpty<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // Any stops at the first matching element, so the sequence is read only until a match
            // turns up.
            return !items.Any(predicate);
        }

        public static bool IsSingle<T>(this IEnumerable<T> items)
        {
            return IsSingle(items, item => true);
        }

        public static bool IsSingle<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            // Count checks every element, so the whole sequence is read even after a second match
            // is found.
            return items.Count(predicate) == 1;
        }

        /// <summary>
        /// Yields the sole element, or defaultValue when there are none or more than one. For [7]
        /// the loop keeps 7; for [7, 8] the second pass resets to the default and breaks, so
        /// nothing past the second element is read.
        /// </summary>
        public static T AsSingle<T>(this IEnumerable<T> items, T defaultValue)
        {
            T singleValue = defaultValue;
            bool hasValue = false;

            foreach (var current in items)
            {
                if (hasValue)
                {
                    singleValue = defaultValue;
                    break;
                }
                else
                {
                    singleValue = current;
                    hasValue = true;
                }
            }

            return singleValue;
        }

        public static T AsSingle<T>(this IEnumerable<T> items) where T : class
        {
            // With null as the default, a single element that is itself null looks the same as
            // "not exactly one".
            return AsSingle<T>(items, null);
        }

        public static T? AsSingleValue<T>(this IEnumerable<T> items) where T : struct
        {
            // Each element is wrapped in T? so that null can stand for "not exactly one". For
            // example, [0] gives 0, while [] and [1, 2] both give null.
            return AsSingle<T?>(items.Select(item => new T?(item)), null);
        }

        public static T UniqueOrDefault<T>(this IEnumerable<T> items)
        {
            return UniqueOrDefault(items, item => true);
        }

        public static T UniqueOrDefault<T>(this IEnumerable<T> items, Predicate<T> predicate)
        {
            T result;
            // The result of TryGetUnique is ignored, so zero or several matches yield default(T).
            TryGetUnique(items, predicate, out result);
            return result;
        }

        public static T Unique<T>(this IEnumerable<T> items)
        {
            return Unique(items, item => true);
        }

        public static T Unique<T>(this IEnumerable<T> items, Predicate<T> predicate)
        {
            T result;
            if (!TryGetUnique(items, predicate, out result))
            {
                // Thrown without a message for both zero matches and more than one.
                throw new InvalidOperationException();
            }
            return result;
        }

        public static bool TryGetUnique<T>(this IEnumerable<T> items, out T item)
        {
            return TryGetUnique(items, _ => true, out item);
        }

        /// <summary>
        /// Finds the first match, then keeps searching. It succeeds only if no second match
        /// follows. With x &gt; 2 over [1, 3, 2], 3 is found and the scan ends, so the result is 3.
        /// Over [3, 4] the second search finds 4, so the result is false with default(T). The Any
        /// check reads the sequence once more before the main pass.
        /// </summary>
        public static bool TryGetUnique<T>(this IEnumerable<T> items, Predicate<T> predicate, out T item)
        {
            if (items.Any())
            {
                using (var enumerator = items.GetEnumerator())
                {
                    if (enumerator.MoveNext(predicate))
                    {
                        var currentItem = enumerator.Current;

                        if (!enumerator.MoveNext(predicate))
                        {
                            item = currentItem;
                            return true;
                        }
                    }
                }
            }

            item = default(T);
            return false;
        }

        /// <summary>
        /// Advances until Current satisfies the predicate and leaves the enumerator on that
        /// element. It returns false once the sequence runs out.
        /// </summary>
        private static bool MoveNext<T>(this IEnumerator<T> enumerator, Predicate<T> predicate)
        {
            while (enumerator.MoveNext())
            {
                if (predicate(enumerator.Current))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool TryGetFirst<T>(this IEnumerable<T> items, out T item) where T : class
        {
            return TryGetFirst(items, i => true, out item);
        }

        public static bool TryGetFirst<T>(this IEnumerable<T> items, Func<T, bool> predicate, out T item) where T : class
        {
            // Null doubles as "not found", which is why T is limited to classes. A matching
            // element that is null also gives false.
            item = items.FirstOrDefault(predicate);

            return item != null;
        }

        public static bool TryGetLast<T>(this IEnumerable<T> items, out T item) where T : class
        {
            return TryGetLast(items, i => true, out item);
        }

        public static bool TryGetLast<T>(this IEnumerable<T> items, Func<T, bool> predicate, out T item) where T : class
        {
            // LastOrDefault reads the whole sequence to find the last match.
            item = items.LastOrDefault(predicate);

            return item != null;
        }

        /// <summary>
        /// Returns the zero-based position of the first element equal to item, or -1 if there is
        /// none. Equals is called on each element, so a null element before the match throws
        /// NullReferenceException.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> items, T item)
        {
            int index = 0;
            foreach(var current in items)
            {
                if (current.Equals(item))
                {
                    return index;
                }
                index++;
            }

            return -1;
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// The array is read lazily, so changes made to a caller-supplied array before enumeration
        /// show up in the output.
        /// </summary>
        public static IEnumerable<T> From<T>(params T[] elements)
        {
            foreach (var element in elements)
            {
                yield return element;
            }
        }

        /// <summary>
        /// Continues from wherever the enumerator stands and does not reset or dispose it. The
        /// result can only be walked meaningfully once, since walking it uses up the enumerator.
        /// </summary>
        public static IEnumerable<T> From<T>(IEnumerator<T> enumerator)
        {
            while (enumerator.MoveNext())
            {
                yield return enumerator.Current;
            }
        }

        public static ISet<T> ToSet<T>(this IEnumerable<T> enumerable)
        {
            // Duplicates collapse under the default equality comparer for T.
            return new HashSet<T>(enumerable);
        }

        public static MultiValueDictionary<TKey, TValue> ToMultiDictionary<TKey, TValue>(this IEnumerable<TValue> source, Func<TValue, TKey> keySelector)
        {
            return ToMultiDictionary(source, keySelector, EqualityComparer<TKey>.Default);
        }

        public static MultiValueDictionary<TKey, TValue> ToMultiDictionary<TKey, TValue>(this IEnumerable<TValue> source, Func<TValue, TKey> keySelector, IEqualityComparer<TKey> comparer)
        {
            if (source == null)
            {
                // All three checks throw ArgumentNullException without a parameter name.
                throw new ArgumentNullException();
            }

            if (keySelector == null)
            {
                throw new ArgumentNullException();
            }

            if (comparer == null)
            {
                throw new ArgumentNullException();
            }

            var result = new MultiValueDictionary<TKey, TValue>(comparer);

            foreach (var item in source)
            {
                var key = keySelector(item);

                // Add is called once per item with its selected key, so items sharing a key are
                // handled as MultiValueDictionary.Add treats repeated keys.
                result.Add(key, item);
            }

            return result;
        }

        public static IEnumerable<object> MakeGeneric(this IEnumerable items)
        {
            return items.MakeGeneric(obj => obj);
        }

        public static IEnumerable<T> MakeGeneric<T>(this IEnumerable items, Func<object, T> selector)
        {
            // OfType<object> drops null entries of the non-generic sequence before the selector
            // sees them.
            return items.OfType<object>().Select(selector);
        }

        public static IEnumerable<T> ConcatSingle<T>(this IEnumerable<T> items, T item)
        {
            foreach (var containedItem in items)
            {
                yield return containedItem;
            }
            yield return item;
        }

        /// <summary>
        /// Removes every element equal to item, not just the first one. Equals is called on each
        /// element, so a null element throws.
        /// </summary>
        public static IEnumerable<T> ExceptSingle<T>(this IEnumerable<T> items, T item)
        {
            foreach (var containedItem in items)
            {
                if (!containedItem.Equals(item))
                {
                    yield return containedItem;
                }
            }
        }

        /// <summary>
        /// Outer and inner sequences share one enumerator, so each chunk must be fully enumerated
        /// before the outer loop moves on. With count 3 over 1..7 this yields [1,2,3], [4,5,6],
        /// [7]. An unread chunk makes the next one start just one element later.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Partition<T>(this IEnumerable<T> items, int count)
        {
            var itemsEnumerator = items.GetEnumerator();

            while (itemsEnumerator.MoveNext())
            {
                yield return Partition(itemsEnumerator, count);
            }

            yield break;
        }

        private static IEnumerable<T> Partition<T>(IEnumerator<T> itemsEnumerator, int count)
        {
            for (int i = 0; i < count; i++)
            {
                yield return itemsEnumerator.Current;
                // Stops before MoveNext on the count-th item so that the outer loop's MoveNext
                // lands on the first item of the next chunk instead of skipping it.
                if (i == count - 1)
                {
                    yield break;
                }
                if (!itemsEnumerator.MoveNext())
                {
                    yield break;
                }
            }
        }

        /// <summary>
        /// Returns null when FirstOrDefault yields null, which covers an empty sequence of a
        /// reference type and a null first element. Otherwise it reports whether the source
        /// implements ICollection&lt;&gt; of the first element's runtime type. For example, a
        /// List&lt;string&gt; seen as IEnumerable&lt;object&gt; gives true.
        /// </summary>
        public static bool? IsCollection<T>(this IEnumerable<T> source)
        {
            var item = source.FirstOrDefault();

            if (item != null && typeof(T).IsAssignableFrom(item.GetType()))
            {
                if (typeof(ICollection<>).MakeGenericType(item.GetType()).IsAssignableFrom(source.GetType()))
                {
                    return true;
                }
            }
            else
            {
                return null;
            }

            return false;
        }

        public static ICollection<T> AsCollection<T>(this IEnumerable<T> source)
        {
            if (source.IsCollection() == true)
            {
                var element = source.FirstOrDefault();

                // The adapter's S is the runtime type of the first element, so a List<string> seen
                // as IEnumerable<object> becomes CollectionAdapter<object, string> wrapping that
                // list.
                var adapterType = typeof(CollectionAdapter<,>).MakeGenericType(typeof(T), element.GetType());
                return (ICollection<T>)Activator.CreateInstance(adapterType, source);
            }

            throw new InvalidOperationException("The source sequence is no ICollection<T>.");
        }

        /// <summary>
        /// TDictionary cannot be inferred from the arguments, so callers must name all three type
        /// arguments. Repeated keys behave as TDictionary.Add treats them.
        /// </summary>
        public static IDictionary<TKey, TValue> ToDictionary<TKey, TValue, TDictionary>(this IEnumerable<TValue> source, Func<TValue, TKey> keySelector)
            where TDictionary : IDictionary<TKey, TValue>, new()
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            Contract.Requires<ArgumentNullException>(keySelector != null, "keySelector");

            var dictionary = new TDictionary();

            foreach (var item in source)
            {
                var key = keySelector(item);
                dictionary.Add(key, item);
            }

            return dictionary;
        }

        public static T CommonValue<T>(this IEnumerable<T> values, T defaultValue)
        {
            // Yields the value shared by every element, or defaultValue when the sequence is empty
            // or mixed. For example, [5, 5, 5] gives 5, while [5, 6] and [] give defaultValue.
            return values.Distinct().AsSingle(defaultValue);
        }

        public static T? CommonValue<T>(this IEnumerable<T> values) where T : struct
        {
            // The struct form signals an empty or mixed sequence with null instead of a default
            // value.
            return values.Distinct().AsSingleValue();
        }

        public static bool StartsWith<T>(this IEnumerable<T> source, IEnumerable<T> target)
        {
            using (var sourceEnumerator = source.GetEnumerator())
            using (var targetEnumerator = target.GetEnumerator())
            {
                // An empty target is always a prefix, and a target longer than the source fails
                // when the source runs out. Equals is called on source elements, so a null element
                // being compared throws.
                while (targetEnumerator.MoveNext())
                {
                    if (!sourceEnumerator.MoveNext())
                    {
                        return false;
                    }

                    if (!sourceEnumerator.Current.Equals(targetEnumerator.Current))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public static bool EndsWith<T>(this IEnumerable<T> source, IEnumerable<T> target)
        {
            // Reverse buffers both sequences completely, so both must be finite.
            return source.Reverse().StartsWith(target.Reverse());
        }

        public static IEnumerable<Tuple<T1, T2>> Zip<T1, T2>(this IEnumerable<T1> first, IEnumerable<T2> second)
        {
            var firstEnumerator = first.GetEnumerator();
            var secondEnumerator = second.GetEnumerator();

            // Because && short-circuits, the second enumerator is not advanced once the first runs
            // out, and pairing stops at the shorter sequence.
            while (firstEnumerator.MoveNext() && secondEnumerator.MoveNext())
            {
                yield return Tuple.Create(firstEnumerator.Current, secondEnumerator.Current);
            }
        }

        public static IEnumerable<Tuple<T1, T2, T3>> Zip<T1, T2, T3>(this IEnumerable<T1> first, IEnumerable<T2> second, IEnumerable<T3> third)
        {
            var firstEnumerator = first.GetEnumerator();
            var secondEnumerator = second.GetEnumerator();
            var thirdEnumerator = third.GetEnumerator();

            while (firstEnumerator.MoveNext() && secondEnumerator.MoveNext() && thirdEnumerator.MoveNext())
            {
                yield return Tuple.Create(firstEnumerator.Current, secondEnumerator.Current, thirdEnumerator.Current);
            }
        }

        public static void CopyTo<T>(this IEnumerable<T> source, T[] array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            // index may equal array.Length, which fits only an empty source.
            if (index < 0 || index > array.Length)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Count walks the source once and the copy walks it again. For example, with length 5
            // and index 3, two items fit and three throw.
            if (source.Count() > array.Length - index)
            {
                throw new ArgumentException("the number of source items exceeds the available space from index to the end of the destination array");
            }

            var enumerator = source.GetEnumerator();

            while (enumerator.MoveNext())
            {
                array[index++] = enumerator.Current;
            }
        }

        public static IEnumerable<T> WhereIsNotNull<T>(this IEnumerable<T> source)
        {
            // For non-nullable value types nothing is removed.
            return source.Where(item => item != null);
        }

        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }

        /// <summary>
        /// Turns rows into columns by recursion. Each element of the first row becomes a
        /// one-element sequence, and these are zipped with the transposed remaining rows. For
        /// [[1,2],[3,4]] the first row gives [[1],[2]], the rest gives [[3],[4]], and concatenation
        /// pairwise yields [[1,3],[2,4]]. Recursion depth equals the number of rows.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Transpose<T>(this IEnumerable<IEnumerable<T>> source)
        {
            if (source.Any())
            {
                var first = source.First().Select(element => element.Yield());
                var remaining = source.Skip(1).Transpose();

                if (remaining.Any())
                {
                    return first.Zip(remaining, (left, right) => left.Concat(right));
                }
                else
                {
                    return first;
                }
            }
            else
            {
                return Enumerable.Empty<IEnumerable<T>>();
            }
        }

        public static T MinOrDefault<T>(this IEnumerable<T> source, T defaultValue)
        {
            // Min throws on an empty sequence of value types, so the Any guard returns
            // defaultValue instead. The source is read twice.
            if (source.Any())
            {
                return source.Min();
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// This method provides a fused version of the methods <see cref="Enumerable.Where"/> and <see cref="Enumerable.Select"/>.
        /// </summary>
        public static IEnumerable<TResult> SelectIf<TSource, TResult>(this IEnumerable<TSource> source, TrySelectDelegate<TSource, TResult> trySelect)
        {
            // Each item goes to trySelect, and its out value is yielded only when the call returns
            // true. Otherwise the out value is discarded.
            foreach (var item in source)
            {
                TResult target;
                if (trySelect(item, out target))
                {
                    yield return target;
                }
            }
        }

        /// <summary>
        /// Returns whether source maps to a result and passes that result out, which is the shape
        /// SelectIf expects.
        /// </summary>
        public delegate bool TrySelectDelegate<TSource, TResult>(TSource source, out TResult result);

        public static IEnumerable<TSource> Ordered<TSource>(this IEnumerable<TSource> source) where TSource : IComparable<TSource>
        {
            // The identity key sorts by the natural IComparable order. Sorting is deferred until
            // enumeration and keeps equal elements in their input order.
            return source.OrderBy(value => value);
        }

        public static IEnumerable<TSource> OrderedDescending<TSource>(this IEnumerable<TSource> source) where TSource : IComparable<TSource>
        {
            return source.OrderByDescending(value => value);
        }
    }
}
