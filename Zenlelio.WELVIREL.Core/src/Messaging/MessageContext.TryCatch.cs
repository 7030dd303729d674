using System;

namespace Zenlelio.WELVIREL.Messaging
{
    public sealed partial class MessageContext
    {
        /// <summary>
        /// Runs action in a new context with the given traits; a TException it throws is handed
        /// to onException inside that context, so messages posted there use its formatter and
        /// handler. Other exceptions pass through.
        /// </summary>
        private static void TryCatch<TException>(Action<MessageContext> action, Action<TException> onException, MessageTraits traits)
            where TException : Exception
        {
            Run(context =>
            {
                try
                {
                    action.Invoke(context);
                }
                catch (TException ex)
                {
                    onException.Invoke(ex);
                }
            }, traits);
        }
    }
}
