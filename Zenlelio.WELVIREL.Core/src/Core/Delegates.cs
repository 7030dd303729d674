/*
 * Generic callback types: actions with zero or one argument, and functions returning S from one or
 * two arguments.
 */
namespace Zenlelio.WELVIREL.Core
{
	public delegate void Functor();
	public delegate void Functor<T>(T t);
	public delegate S Functor<S, T>(T t);
	public delegate S Functor<S, T1, T2>(T1 t1, T2 t2);
}
