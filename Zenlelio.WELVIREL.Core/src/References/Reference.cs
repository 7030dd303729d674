/*
 * Shares one disposable value among several reference objects and disposes it when the last of
 * them lets go. Each reference points at a private counter object. References copied from one
 * another share that counter, and Decrement lowers the count and then detaches the caller.
 * Equality and hashing are based on the counter's value, and expired references compare equal to
 * one another.
 */
using System;
using System.Threading;

namespace Zenlelio.WELVIREL.References
{
    public abstract class Reference<T> : IEquatable<Reference<T>> where T : IDisposable
    {
        /// <summary>
        /// Shared by every reference made from another through the copy constructor, so a count
        /// change is seen by all of them.
        /// </summary>
        private class ReferenceCounter
        {
            private int _UseCount;

            public T Value { get; private set; }

            public int UseCount
            {
                get { return _UseCount; }
            }

            public ReferenceCounter()
            {
                Value = default(T);
                _UseCount = 0;
            }

            /// <summary>
            /// Starts at one, standing for the reference that created it.
            /// </summary>
            public ReferenceCounter(T value)
            {
                Value = value;
                _UseCount = 1;
            }

            public void Increment()
            {
                Interlocked.Increment(ref _UseCount);
            }

            public void Decrement()
            {
                // Interlocked gives each concurrent caller a distinct result, so only the caller
                // that takes the count from one to zero disposes the value.
                if (Interlocked.Decrement(ref _UseCount) == 0)
                {
                    Value.Dispose();
                    Value = default(T);
                }
            }

            public override bool Equals(object obj)
            {
                var o = obj as ReferenceCounter;
                if (null == o) return false;
                // Expired counters equal any other expired counter, while live ones compare by
                // their values.
                if (UseCount <= 0) return o.UseCount == 0;
                else return Value.Equals(o.Value);
            }

            public override int GetHashCode()
            {
                if (UseCount <= 0) return 0;
                else return Value.GetHashCode();
            }
        }

        private ReferenceCounter _ReferenceCounter;

        protected Reference()
        {
            _ReferenceCounter = new ReferenceCounter();
        }

        protected Reference(T value)
        {
            _ReferenceCounter = new ReferenceCounter(value);
        }

        /// <summary>
        /// The count is raised only when asked and the source is live, so copying an expired
        /// reference yields another expired one.
        /// </summary>
        protected Reference(Reference<T> reference, bool increment)
        {
            _ReferenceCounter = reference._ReferenceCounter;
            if (increment && !reference.IsExpired)
            {
                _ReferenceCounter.Increment();
            }
        }

        public static implicit operator bool(Reference<T> value)
        {
            return !value.IsExpired;
        }

        public T Value
        {
            get { return _ReferenceCounter.Value; }
        }

        public bool IsUnique
        {
            get { return _ReferenceCounter.UseCount == 1; }
        }

        public bool IsExpired
        {
            get { return _ReferenceCounter.UseCount == 0; }
        }

        public int UseCount
        {
            get { return _ReferenceCounter.UseCount; }
        }

        /// <summary>
        /// With a value-built reference (count 1) and an incrementing copy (count 2), one Decrement
        /// leaves 1 and expires the caller, and the other's Decrement reaches 0 and disposes.
        /// </summary>
        protected void Decrement()
        {
            if (!IsExpired)
            {
                _ReferenceCounter.Decrement();
                // A fresh empty counter detaches this instance, so a repeated call does nothing
                // while other holders keep the shared count.
                _ReferenceCounter = new ReferenceCounter();
            }
        }

        public static bool operator ==(Reference<T> lhs, Reference<T> rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            else if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
            {
                return false;
            }
            // References sharing a counter, or holding equal live values, compare equal.
            return lhs._ReferenceCounter.Equals(rhs._ReferenceCounter);
        }

        public static bool operator !=(Reference<T> lhs, Reference<T> rhs)
        {
            return !(lhs == rhs);
        }

        public bool Equals(Reference<T> other)
        {
            return this == other;
        }

        public override bool Equals(object other)
        {
            return Equals(other as Reference<T>);
        }

        public override int GetHashCode()
        {
            return _ReferenceCounter.GetHashCode();
        }
    }
}
