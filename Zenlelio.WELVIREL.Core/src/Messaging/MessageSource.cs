/*
 * Base for the place a message came from, compared by its wrapped inner object. From asks each
 * registered MessageStore in turn and returns the first source found, or else the shared Empty
 * source.
 */
using System;

namespace Zenlelio.WELVIREL.Messaging
{
    public abstract class MessageSource
    {
        /// <summary>
        /// A singleton whose inner object is a fresh object, so it equals only itself.
        /// </summary>
        public static readonly MessageSource Empty = new EmptySource();

        private readonly object _InnerSource;

        internal MessageSource(object innerSource)
        {
            _InnerSource = innerSource;
        }

        internal virtual void Serialize(XmlElementStreamWriter writer) {}

        public static MessageSource From(Message message)
        {
            MessageSource source = null;

            foreach (var store in MessageStore.Registration)
            {
                // The first store that knows the message decides; later stores are not asked.
                if (store.TryGetSource(message, out source))
                    return source;
            }

            return Empty;
        }

        public static bool IsNullOrEmpty(MessageSource source)
        {
            return (source == null) || ReferenceEquals(source, Empty);
        }

        public object InnerSource
        {
            get
            {
                return _InnerSource;
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as MessageSource;

            // Sources of different subclasses are equal when their inner objects are equal.
            return (other != null) && InnerSource.Equals(other.InnerSource);
        }

        public override int GetHashCode()
        {
            // Matches Equals, so sources work as dictionary keys, as MessageStore uses them.
            return InnerSource.GetHashCode();
        }

        public abstract void Select();

        internal class EmptySource : MessageSource
        {
            public EmptySource()
                : base(new object()) {}

            public override void Select() {}
        }
    }
}
