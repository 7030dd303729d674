/*
 * Process-wide channel for unhandled exceptions. Code calls Post with an UnhandledMessage, and the
 * single ExceptionHandler instance forwards it through a Reactive subject to whoever subscribed
 * via Instance. Messages posted while nobody is subscribed are not kept. UnhandledMessage pairs
 * the exception with a list of string attachments that can still grow after creation.
 */
using System;
using System.Reactive.Subjects;

namespace Zenlelio.WELVIREL.Messaging
{
    public class ExceptionHandler : IObservable<UnhandledMessage>
    {
        /// <summary>
        /// Exposed only as IObservable, so outside code can subscribe but cannot push values
        /// directly.
        /// </summary>
        public static IObservable<UnhandledMessage> Instance { get { return _Instance; } }

        private static readonly ExceptionHandler _Instance = new ExceptionHandler();

        private readonly Subject<UnhandledMessage> _UnhandledSubject = new Subject<UnhandledMessage>();

        /// <summary>
        /// Private, so the static instance is the only handler there is.
        /// </summary>
        private ExceptionHandler() { }

        private Subject<UnhandledMessage> Subject { get { return _UnhandledSubject; } }

        public static void Post(UnhandledMessage message)
        {
            // The message is delivered synchronously to the current subscribers on the posting
            // thread.
            _Instance.Subject.OnNext(message);
        }

        public IDisposable Subscribe(IObserver<UnhandledMessage> observer)
        {
            return _UnhandledSubject.Subscribe(observer);
        }
    }

    public class UnhandledMessage
    {
        private readonly System.Exception _Exception;
        private readonly System.Collections.Generic.List<string> _Attachments = new System.Collections.Generic.List<string>();

        private UnhandledMessage(System.Exception exception)
        {
            _Exception = exception;
        }

        public System.Exception Exception
        {
            get
            {
                return _Exception;
            }
        }

        public System.Collections.Generic.IReadOnlyList<string> Attachments
        {
            get
            {
                // Returns the live list through a read-only interface, so later AddAttachment
                // calls show up in it.
                return _Attachments;
            }
        }

        public void AddAttachment(string attachment)
        {
            _Attachments.Add(attachment);
        }

        public static UnhandledMessage Create(System.Exception exception)
        {
            return new UnhandledMessage(exception);
        }

        public static UnhandledMessage Create(System.Exception exception, string attachment)
        {
            var message = new UnhandledMessage(exception);
            message.AddAttachment(attachment);
            return message;
        }
    }
}
