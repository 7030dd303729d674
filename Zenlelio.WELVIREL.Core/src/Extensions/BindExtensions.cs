/*
 * Partial application for Action and Func delegates: each Bind fixes some arguments now and
 * returns a smaller delegate that supplies the rest later. Overloads are chosen by argument type,
 * so passing a Placeholders.Argument1, Argument2 or Argument3 value in a position leaves that
 * position open. The placeholder value itself is never read; only its type matters. Fixed
 * arguments are captured when Bind runs, so a value type is copied, and a reference type shares
 * the object, whose later changes are seen at call time. The Func overloads mirror the Action ones
 * and pass the wrapped result back.
 */
using System;

namespace Zenlelio.WELVIREL.Extensions
{
    public static class BindExtensions
    {
        /// <summary>
        /// Binding every argument yields a parameterless Action; for example, log.Bind("x") returns
        /// an Action that runs log("x") each time it is invoked.
        /// </summary>
        public static Action Bind<T>(this Action<T> action, T p)
        {
            return new Action(() => { action.Invoke(p); });
        }

        public static Action Bind<T1, T2>(this Action<T1, T2> action, T1 p1, T2 p2)
        {
            return new Action(() => { action.Invoke(p1, p2); });
        }

        /// <summary>
        /// For an Action&lt;int, string&gt; a, a.Bind(Argument1 value, "x") returns an
        /// Action&lt;int&gt; n =&gt; a(n, "x"); p1 only selects this overload.
        /// </summary>
        public static Action<T1> Bind<T1, T2>(this Action<T1, T2> action, Placeholders.Argument1 p1, T2 p2)
        {
            return new Action<T1>(_1 => action.Invoke(_1, p2));
        }

        public static Action<T2> Bind<T1, T2>(this Action<T1, T2> action, T1 p1, Placeholders.Argument2 p2)
        {
            return new Action<T2>(_1 => action.Invoke(p1, _1));
        }

        public static Action Bind<T1, T2, T3>(this Action<T1, T2, T3> action, T1 p1, T2 p2, T3 p3)
        {
            return new Action(() => { action.Invoke(p1, p2, p3); });
        }

        public static Action<T1> Bind<T1, T2, T3>(this Action<T1, T2, T3> action, Placeholders.Argument1 p1, T2 p2, T3 p3)
        {
            return new Action<T1>(_1 => action.Invoke(_1, p2, p3));
        }

        public static Action<T2> Bind<T1, T2, T3>(this Action<T1, T2, T3> action, T1 p1, Placeholders.Argument2 p2, T3 p3)
        {
            return new Action<T2>(_1 => action.Invoke(p1, _1, p3));
        }

        public static Action<T3> Bind<T1, T2, T3>(this Action<T1, T2, T3> action, T1 p1, T2 p2, Placeholders.Argument3 p3)
        {
            return new Action<T3>(_1 => action.Invoke(p1, p2, _1));
        }

        /// <summary>
        /// Open slots keep their order: the returned delegate's first parameter fills T1 and its
        /// second fills T2, while p3 stays fixed.
        /// </summary>
        public static Action<T1, T2> Bind<T1, T2, T3>(this Action<T1, T2, T3> action, Placeholders.Argument1 p1, Placeholders.Argument2 p2, T3 p3)
        {
            return new Action<T1, T2>((_1, _2) => action.Invoke(_1, _2, p3));
        }

        public static Action<T2, T3> Bind<T1, T2, T3>(this Action<T1, T2, T3> action, T1 p1, Placeholders.Argument2 p2, Placeholders.Argument3 p3)
        {
            // The returned delegate's parameters are renumbered: its first parameter fills the
            // wrapped delegate's second slot and its second parameter fills the third slot.
            return new Action<T2, T3>((_1, _2) => action.Invoke(p1, _1, _2));
        }

        public static Action<T1, T3> Bind<T1, T2, T3>(this Action<T1, T2, T3> action, Placeholders.Argument1 p1, T2 p2, Placeholders.Argument3 p3)
        {
            // The open slots need not be adjacent: the returned first parameter goes to T1, the
            // second to T3, and p2 sits between them.
            return new Action<T1, T3>((_1, _2) => action.Invoke(_1, p2, _2));
        }

        /// <summary>
        /// Four-argument actions have only this full-binding form here; no placeholder overloads
        /// take four parameters.
        /// </summary>
        public static Action Bind<T1, T2, T3, T4>(this Action<T1, T2, T3, T4> action, T1 p1, T2 p2, T3 p3, T4 p4)
        {
            return new Action(() => { action.Invoke(p1, p2, p3, p4); });
        }

        /// <summary>
        /// Each call of the returned Func reinvokes func with the captured argument, so results are
        /// not cached between calls.
        /// </summary>
        public static Func<TResult> Bind<T, TResult>(this Func<T, TResult> func, T p)
        {
            return new Func<TResult>(() => { return func.Invoke(p); });
        }

        public static Func<TResult> Bind<T1, T2, TResult>(this Func<T1, T2, TResult> func, T1 p1, T2 p2)
        {
            return new Func<TResult>(() => { return func.Invoke(p1, p2); });
        }

        /// <summary>
        /// For Func&lt;int, int, int&gt; f, f.Bind(Argument1 value, 10) gives x =&gt; f(x, 10).
        /// </summary>
        public static Func<T1, TResult> Bind<T1, T2, TResult>(this Func<T1, T2, TResult> Func, Placeholders.Argument1 p1, T2 p2)
        {
            return new Func<T1, TResult>(_1 => Func.Invoke(_1, p2));
        }

        public static Func<T2, TResult> Bind<T1, T2, TResult>(this Func<T1, T2, TResult> Func, T1 p1, Placeholders.Argument2 p2)
        {
            return new Func<T2, TResult>(_1 => Func.Invoke(p1, _1));
        }

        public static Func<TResult> Bind<T1, T2, T3, TResult>(this Func<T1, T2, T3, TResult> Func, T1 p1, T2 p2, T3 p3)
        {
            return new Func<TResult>(() => { return Func.Invoke(p1, p2, p3); });
        }

        public static Func<T1, TResult> Bind<T1, T2, T3, TResult>(this Func<T1, T2, T3, TResult> Func, Placeholders.Argument1 p1, T2 p2, T3 p3)
        {
            return new Func<T1, TResult>(_1 => Func.Invoke(_1, p2, p3));
        }

        public static Func<T2, TResult> Bind<T1, T2, T3, TResult>(this Func<T1, T2, T3, TResult> Func, T1 p1, Placeholders.Argument2 p2, T3 p3)
        {
            return new Func<T2, TResult>(_1 => Func.Invoke(p1, _1, p3));
        }

        public static Func<T3, TResult> Bind<T1, T2, T3, TResult>(this Func<T1, T2, T3, TResult> Func, T1 p1, T2 p2, Placeholders.Argument3 p3)
        {
            return new Func<T3, TResult>(_1 => Func.Invoke(p1, p2, _1));
        }

        public static Func<T1, T2, TResult> Bind<T1, T2, T3, TResult>(this Func<T1, T2, T3, TResult> Func, Placeholders.Argument1 p1, Placeholders.Argument2 p2, T3 p3)
        {
            return new Func<T1, T2, TResult>((_1, _2) => Func.Invoke(_1, _2, p3));
        }

        /// <summary>
        /// The returned Func takes T2 then T3, which fill the second and third slots, with p1 fixed
        /// in front.
        /// </summary>
        public static Func<T2, T3, TResult> Bind<T1, T2, T3, TResult>(this Func<T1, T2, T3, TResult> Func, T1 p1, Placeholders.Argument2 p2, Placeholders.Argument3 p3)
        {
            return new Func<T2, T3, TResult>((_1, _2) => Func.Invoke(p1, _1, _2));
        }

        public static Func<T1, T3, TResult> Bind<T1, T2, T3, TResult>(this Func<T1, T2, T3, TResult> Func, Placeholders.Argument1 p1, T2 p2, Placeholders.Argument3 p3)
        {
            return new Func<T1, T3, TResult>((_1, _2) => Func.Invoke(_1, p2, _2));
        }
    }
}
