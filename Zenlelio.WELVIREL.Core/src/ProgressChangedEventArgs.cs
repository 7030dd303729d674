/*
 * Immutable progress notification carrying a numeric value and a message, both fixed at
 * construction.
 */
using System;

namespace Zenlelio.WELVIREL
{
    public sealed class ProgressChangedEventArgs : EventArgs
    {
        private readonly double _Value;
        private readonly string _Message;

        public ProgressChangedEventArgs(double value, string message)
        {
            _Value = value;
            _Message = message;
        }

        public double Value => _Value;

        public string Message => _Message;
    }
}
