/*
 * Exercises the messaging layer: messages posted into the store a scoped context picks, lookup by
 * source and by attached handler, and change notifications. It also covers responders answering a
 * posted message, exceptions captured by TryCatch, handler equality and the choice of formatter
 * caption. Each fact builds its own store and ends its subscriptions in using blocks, so nothing
 * stays registered after the test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zenlelio.WELVIREL.Messaging;

namespace Zenlelio.WELVIREL.Tests.Core
{
    public class MessagingTests
    {
        /// <summary>
        /// Two distinct ids, so RemoveAll(Id1) drops some messages and keeps others.
        /// </summary>
        private static readonly Guid Id1 = Guid.NewGuid(), Id2 = Guid.NewGuid();

        [Fact]
        public void PostedMessagesAreCollectedPerSourceHandledAndAnswered()
        {
            var source = new LinkSource(new Uri(Path.GetTempPath()));
            var handled = new List<string>();
            // Handles Error messages by recording the reason and returning true, with the hint
            // "Retry".
            var handler = MessageHandler.Create<Error, MessageSource>((m, s) => { handled.Add(m.Reason); return true; }, () => "Retry");
            var changes = new List<CollectionChangeAction>();
            using (var store = new MessageStore())
            using (store.Changed.Subscribe(e => changes.Add(e.Action)))
            {
                var error = Message.Error(Id1, "axis not homed");
                var warning = Message.Warning(Id2, "probe worn");
                var note = Message.Notification(Id1, "done");
                // Posts inside this context go to the store it was given.
                using (new MessageContext(store))
                {
                    Messenger.Post(error, source);
                    Messenger.Post(warning);
                    Messenger.Post(new ErrorException(Message.Error(Id2, "thrown"), source, handler));
                    Messenger.Post<Error, MessageSource>(Message.Error(Id1, "again"), source, handler);
                    Messenger.Post(note);
                }
                Messenger.Post(Message.Notification(Id2, "outside")); // no context: every registered store gets it

                Assert.Equal(new[] { "axis not homed", "probe worn", "thrown", "again", "done", "outside" }, store.Select(m => m.Reason));
                // Only the three messages posted with the source are listed under it; the warning
                // and the note had none.
                Assert.Equal(new[] { "axis not homed", "thrown", "again" }, store[source].Select(m => m.Reason));
                var again = store.Single(m => m.Reason == "again");
                // "again" was posted with a handler, so one is found and runs; the first error had
                // none.
                Assert.True(store.TryGetHandler(again, out var found) && found.HandleAsync(again, source).Result);
                Assert.Equal(new[] { "again" }, handled);
                Assert.False(store.TryGetHandler(error, out _));

                store.RemoveAll(Id1);
                // RemoveAll(Id1) drops "axis not homed", "again" and "done", raising three Remove
                // events.
                Assert.Equal(new[] { "probe worn", "thrown", "outside" }, store.Select(m => m.Reason));
                Assert.Equal(new[] { "thrown" }, store[source].Select(m => m.Reason));
                store.Clear();
                Assert.Equal(0, store.Count);
                // Six Add events, three Remove, then Clear raises a single Refresh rather than one
                // Remove per message.
                Assert.Equal(Enumerable.Repeat(CollectionChangeAction.Add, 6)
                    .Concat(Enumerable.Repeat(CollectionChangeAction.Remove, 3)).Concat(new[] { CollectionChangeAction.Refresh }), changes);
            }

            using (Messenger.Instance.Subscribe(MessageResponder.Create((m, s) => m.Reason + "?" + (s == source))))
                Assert.Equal("overwrite?True", Messenger.Post<string>(Message.Warning(Id1, "overwrite"), source));
            // With the responder's subscription disposed, the test expects Post<string> to throw
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Messenger.Post<string>(Message.Warning(Id1, "x")));
        }

        [Fact]
        public void TryCatchPostsCaughtExceptionsIntoTheScopedStore()
        {
            var unhandled = new List<Exception>();
            using (var store = new MessageStore())
            using (ExceptionHandler.Instance.Subscribe(u => unhandled.Add(u.Exception)))
            using (var context = new MessageContext(store))
            {
                // TryCatchAsError stores the IOException as an error whose reason is the
                // exception's message, and keeps the exception, as the later TryGetException
                // shows.
                MessageContext.TryCatchAsError(_ => throw new IOException("disk full"));
                // An ErrorException's own message is stored with its reason "bad tool".
                MessageContext.TryCatch(_ => throw new ErrorException(Message.Error(Id2, "bad tool")));
                // Plain TryCatch stores no message for a FormatException; it reaches the
                // ExceptionHandler subscribers instead.
                MessageContext.TryCatch(_ => throw new FormatException("raw"));
                // A catch limited to IOException lets the FormatException propagate.
                Assert.Throws<FormatException>(() => MessageContext.TryCatch<IOException>(_ => throw new FormatException("passes")));

                Assert.Equal(new[] { "disk full", "bad tool" }, store.Select(m => m.Reason));
                Assert.True(store.First().TryGetException(out var ex) && ex is IOException);
                Assert.Equal("raw", unhandled.Single().Message);
                // The test expects the first Activate to return true and a repeat to return false.
                Assert.True(context.Activate());
                Assert.False(context.Activate());
            }
        }

        [Fact]
        public void HandlersEqualByDelegatesHashAlike()
        {
            Func<Error, MessageSource, Task<bool>> handle = (m, s) => Task.FromResult(true);
            Func<Error, MessageSource, bool> canHandle = (m, s) => m.Reason != null;
            var first = MessageHandler.Create(handle, canHandle, () => " ");
            var second = MessageHandler.Create(handle, canHandle, () => "Open");

            // Equality and hashing follow the two delegates only: the differing hints do not
            // matter, and a blank hint reads back as null.
            Assert.True(first == second);
            Assert.Single(new HashSet<MessageHandler> { first, second });
            Assert.Null(first.HandleHint);
            // A different canHandle delegate makes the handlers unequal.
            Assert.NotEqual(first, MessageHandler.Create(handle, (m, s) => true, () => "Open"));
        }

        /// <summary>
        /// Error messages go through the typed Format; any other kind falls through to OnFormat.
        /// </summary>
        private class ErrorsOnlyFormatter : MessageFormatter, IMessageFormatter<Error>
        {
            public MessageFormat Format(Error error, MessageSource source) => new MessageFormat("error");
            protected override MessageFormat OnFormat(Message message, MessageSource source) => new MessageFormat("other");
        }

        [Fact]
        public void DefaultFormatterPicksTheCaptionByMessageKind()
        {
            var source = new LinkSource(new Uri(Path.GetTempPath()));
            var error = MessageFormatter.DefaultFormatter.Format(Message.Error(Id1, "e"), source);
            var warning = MessageFormatter.DefaultFormatter.Format(Message.Warning(Id1, "w"), MessageSource.Empty);

            // An error with a source gets a caption ending in the pattern in brackets and carries
            // the source as its parameter.
            Assert.EndsWith("(" + MessageFormat.Pattern + ")", error.Caption);
            Assert.Same(source, error.Parameter);
            Assert.DoesNotContain(MessageFormat.Pattern, warning.Caption);
            // The warning caption lacks the pattern and differs from the error caption even once
            // the pattern is removed.
            Assert.NotEqual(error.Caption.Replace("(" + MessageFormat.Pattern + ")", ""), warning.Caption);
            var errorsOnly = new ErrorsOnlyFormatter();
            Assert.Equal(new[] { "error", "other" }, new[] { errorsOnly.Format(Message.Error(Id1, "e"), source).Caption, errorsOnly.Format(Message.Warning(Id1, "w"), source).Caption });
        }
    }
}
