/*
 * Typed clone contract; the out T lets a derived result be returned through a base-typed
 * reference.
 */
using System;


namespace Zenlelio.WELVIREL
{
    public interface ICloneable<out T>
    {
        T Clone();
    }
}
