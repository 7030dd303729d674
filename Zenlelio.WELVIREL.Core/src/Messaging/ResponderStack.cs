/*
 * Keeps a stack of responders for each response type, so the most recently added responder answers
 * Send requests for that type. Add returns a disposable that removes the responder again, and
 * disposals must happen in reverse order of adds.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;

namespace Zenlelio.WELVIREL.Messaging
{
    internal class ResponderStack
    {
        /// <summary>
        /// A type's stack is removed once it empties, so any stack found here has a top.
        /// </summary>
        private readonly Dictionary<Type, Stack<IObserver<MessageResponseEventArgs>>> _InnerStacks =
            new Dictionary<Type, Stack<IObserver<MessageResponseEventArgs>>>();

        private IObserver<MessageResponseEventArgs> GetTop(Type responseType)
        {
            if (_InnerStacks.TryGetValue(responseType, out var stack))
            {
                return stack.Peek();
            }
            // Sending a response type that has no responder raises an error rather than returning
            // a default value.
            throw new InvalidOperationException(
                string.Format("No Responder for the response type '{0}' registered.", responseType));
        }

        private void Remove(Type responseType, IObserver<MessageResponseEventArgs> responder)
        {
            if (_InnerStacks.TryGetValue(responseType, out var stack))
            {
                // Pops first and then checks. For example, after adding A and then B, disposing
                // A's handle pops B and throws.
                if (!ReferenceEquals(stack.Pop(), responder))
                    throw new InvalidOperationException("Incorrect order of disposal");

                if (stack.Count == 0)
                    _InnerStacks.Remove(responseType);
            }
        }

        public TResponse Send<TResponse>(MessageResponseEventArgs<TResponse> value)
        {
            GetTop(typeof(TResponse)).OnNext(value);
            // Reads the response that the top responder stored in value during OnNext.
            return value.Response.Response;
        }

        public IDisposable Add<TResponse>(MessageResponder<TResponse> responder)
        {
            var responseType = typeof(TResponse);
            if (!_InnerStacks.ContainsKey(responseType))
                _InnerStacks[responseType] = new Stack<IObserver<MessageResponseEventArgs>>();
            _InnerStacks[responseType].Push(responder);

            return Disposable.Create(() => Remove(responseType, responder));
        }
    }
}
