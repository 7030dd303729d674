/*
 * Keeps messages posted through the Messenger, indexed by message and by source, and reports
 * changes through Reactive subjects. Each store listens to the Messenger. If the current
 * MessageContext names a store, only that store adds the item. If it names none, the static
 * handler adds the item to every registered store and raises each store's Activated. Removing a
 * message also removes the messages it caused once they have no causes left. Most reads and writes
 * take a per-store lock, and the store list has its own lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Subjects;
using Zenlelio.WELVIREL.Collections;

namespace Zenlelio.WELVIREL.Messaging
{
    public class MessageStore : IEnumerable<Message>, IDisposable
    {
        /// <summary>
        /// Every live store, added in the constructor and removed in Dispose; MessageSource.From
        /// also reads it.
        /// </summary>
        private static readonly LinkedSet<MessageStore> _Registration;

        static MessageStore()
        {
            _Registration = new LinkedSet<MessageStore>();
            // Runs once per process. Together with each instance's own subscription, it routes a
            // message either to the context's store or to all stores.
            Messenger.Instance.Subscribe(
                e =>
                {
                    if (MessageContext.Current.MessageStore == null)
                    {
                        lock (_Registration)
                        {
                            foreach (var messageStore in _Registration)
                            {
                                messageStore.Add(e.MessageItem);
                                // Activated fires only for broadcast messages, not for messages
                                // added through the context's store.
                                messageStore.Activate();
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// Maps each message to its item, which holds the source and handler; the keys are the
        /// store's messages.
        /// </summary>
        private readonly LinkedDictionary<Message, MessageItem> _Items = new LinkedDictionary<Message, MessageItem>();
        /// <summary>
        /// Per-source message lists, kept in step with _Items by Add and Remove. A list that
        /// becomes empty is dropped.
        /// </summary>
        private readonly IDictionary<MessageSource, MessageCollection> _SourceMessagesTable =
            new Dictionary<MessageSource, MessageCollection>();
        private readonly MessageSource _DefaultSource = MessageSource.Empty;
        private readonly IDisposable _MessengerConnection;
        private readonly object _SyncRoot = new object();
        private readonly Subject<CollectionChangeEventArgs> _ChangedSubject = new Subject<CollectionChangeEventArgs>();
        private readonly Subject<EventArgs> _ActivatedSubject = new Subject<EventArgs>();
        private bool _Disposed;

        public MessageStore()
        {
            // Kept so Dispose can stop the store from receiving messages.
            _MessengerConnection = Messenger.Instance.Subscribe(
                e =>
                {
                    if (MessageContext.Current.MessageStore == this)
                    {
                        Add(e.MessageItem);
                    }
                });

            // Registration makes the store a target for broadcasts and a candidate in
            // MessageSource.From.
            lock (_Registration)
            {
                _Registration.Add(this);
            }
        }

        public int Count
        {
            get
            {
                return _Items.Count;
            }
        }

        public IReadOnlyCollection<Message> this[MessageSource source]
        {
            get
            {
                lock (_SyncRoot)
                {
                    // An unknown source gets a new empty collection that is not stored, so reading
                    // never adds a key. A known source returns the stored collection itself, which
                    // later Add and Remove calls change.
                    if (!_SourceMessagesTable.TryGetValue(source, out var messages))
                        messages = new MessageCollection();
                    return messages;
                }
            }
        }

        public IObservable<CollectionChangeEventArgs> Changed
        {
            get
            {
                return _ChangedSubject;
            }
        }

        public IObservable<EventArgs> Activated
        {
            get
            {
                return _ActivatedSubject;
            }
        }

        internal static IEnumerable<MessageStore> Registration
        {
            get
            {
                return _Registration;
            }
        }

        public bool TryGetHandler(Message message, out MessageHandler handler)
        {
            lock (_SyncRoot)
            {
                // A known message without a handler still yields false.
                if (_Items.TryGetValue(message, out var item) && item.HasHandler)
                {
                    handler = item.Handler;
                    return true;
                }
                handler = null;
                return false;
            }
        }

        public bool TryGetSource(Message message, out MessageSource source)
        {
            lock (_SyncRoot)
            {
                if (_Items.TryGetValue(message, out var item))
                {
                    source = item.Source;
                    return true;
                }
                source = null;
                return false;
            }
        }

        public void Clear()
        {
            lock (_SyncRoot)
            {
                ClearItems();
                _SourceMessagesTable.Clear();
                // Refresh with no element tells listeners to reload everything.
                _ChangedSubject.OnNext(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
            }
        }

        public void Activate()
        {
            _ActivatedSubject.OnNext(EventArgs.Empty);
        }

        public bool Remove(Message message)
        {
            // A message not in the store returns false without touching its caused messages.
            return _Items.TryGetValue(message, out var item) && Remove(item);
        }

        public void RemoveAll(Guid id)
        {
            // ToList takes a snapshot first, because each Remove edits _Items, which can't change
            // while it is being enumerated. Ids are compared through MessageId's Guid conversion.
            _Items.Where(m => (Guid)m.Key.Id == id)
                .Select(m => m.Value)
                .ToList()
                .ForEach(mi => Remove(mi));
        }

        internal bool Remove(MessageItem item)
        {
            lock (_SyncRoot)
            {
                // Runs before this item is removed. The lock is re-entrant, so the nested Remove
                // calls for orphaned caused messages take it again on the same thread.
                RemoveCausedMessages(item.Message);

                var removed = _Items.Remove(item.Message);
                if (removed)
                {
                    // Uses the same source lookup as Add, so a null source finds the Empty bucket.
                    if (_SourceMessagesTable.TryGetValue(GetSource(item), out var messages) &&
                        messages.Remove(item.Message) && messages.Count == 0)
                    {
                        _SourceMessagesTable.Remove(GetSource(item));
                    }

                    _ChangedSubject.OnNext(new CollectionChangeEventArgs(CollectionChangeAction.Remove, item.Message));
                }

                return removed;
            }
        }

        internal void Serialize(XmlElementStreamWriter writer)
        {
            foreach (var message in this)
            {
                using (var messageWriter = writer.WriteElement("Message"))
                {
                    message.Serialize(messageWriter);
                }
            }
        }

        private void Add(MessageItem item)
        {
            lock (_SyncRoot)
            {
                // An existing entry for the same message is replaced.
                _Items[item.Message] = item;

                var source = GetSource(item);
                if (!_SourceMessagesTable.TryGetValue(source, out var messages))
                    _SourceMessagesTable[source] = messages = new MessageCollection();
                messages.Add(item.Message);

                // Raised under the lock, so subscribers run while the store is locked.
                _ChangedSubject.OnNext(new CollectionChangeEventArgs(CollectionChangeAction.Add, item.Message));
            }
        }

        private void RemoveCausedMessages(Message message)
        {
            // For example, if A caused B and A is B's only cause, removing A removes B too. If B
            // also has cause C, B stays and only loses A.
            foreach (var causedMessage in message.CausedMessages)
            {
                causedMessage.RemoveCausingMessage(message);

                if (causedMessage.CausingMessages.Count == 0)
                {
                    Remove(causedMessage);
                }
            }
        }

        private void ClearItems()
        {
            _Items.Clear();
        }

        private MessageSource GetSource(MessageItem item)
        {
            // Null sources map to Empty because the dictionary can't take a null key.
            return item.Source ?? _DefaultSource;
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            // Second and later calls do nothing.
            if (!_Disposed)
            {
                // After this the store no longer receives messages, emits change events, or takes
                // part in broadcasts or MessageSource.From.
                _MessengerConnection.Dispose();
                _ChangedSubject.Dispose();
                ClearItems();

                lock (_Registration)
                {
                    _Registration.Remove(this);
                }

                _Disposed = true;
            }
        }

        #endregion Implementation of IDisposable

        #region Implementation of IEnumerable

        public IEnumerator<Message> GetEnumerator()
        {
            // The lock is held from the first MoveNext until enumeration ends or the enumerator is
            // disposed, so other threads wait on the store meanwhile.
            lock (_SyncRoot)
            {
                foreach (var message in _Items.Keys)
                {
                    yield return message;
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion Implementation of IEnumerable
    }
}
