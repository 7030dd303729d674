/*
 * Guard helpers that check a condition and throw an exception of the caller's chosen type when it
 * is false. The overloads differ only in how that exception is built.
 */
using System;

namespace Zenlelio.WELVIREL.Contracts
{
    public static class Contract
    {
        public static void Requires<TException>(bool condition)
            where TException : Exception, new()
        {
            if (!condition)
            {
                // Needs the parameterless constructor promised by the new() constraint.
                throw new TException();
            }
        }

        public static void Requires<TException>(bool condition, string message)
            where TException : Exception
        {
            if (!condition)
            {
                // Reflection looks for a TException constructor that takes one string. A type
                // without one fails here instead of throwing TException.
                throw (Exception)Activator.CreateInstance(typeof(TException), new[] {message});
            }
        }

        public static void Requires<TException>(bool condition, Func<TException> constructor)
            where TException : Exception
        {
            // The factory is checked first, so a null factory fails even when the condition holds.
            Requires<ArgumentNullException>(constructor != null, nameof(constructor));

            if (!condition)
            {
                throw constructor();
            }
        }
    }
}
