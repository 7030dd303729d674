/*
 * Chooses how two boxed values are compared for a type known only at runtime. From returns the
 * typed IEquatable<T> operator when the type implements IEquatable of itself, and otherwise one
 * that calls object.Equals. Both call Equals on lhs, so lhs must not be null, and the typed
 * operator also needs both arguments castable to T.
 */
using System;

namespace Zenlelio.WELVIREL
{
    public abstract class EqualityOperator
    {
        public abstract bool AreEqual(object lhs, object rhs);

        public static EqualityOperator From(Type type)
        {
            if (typeof(IEquatable<>).MakeGenericType(type).IsAssignableFrom(type))
                return (EqualityOperator)Activator.CreateInstance(typeof(EqualityOperator<>).MakeGenericType(type));

            return new ObjectEqualityOperator();
        }
    }

    public class EqualityOperator<T> : EqualityOperator where T : IEquatable<T>
    {
        public bool AreEqual(T lhs, T rhs)
        {
            return lhs.Equals(rhs);
        }

        public override bool AreEqual(object lhs, object rhs)
        {
            return AreEqual((T)lhs, (T)rhs);
        }
    }

    public class ObjectEqualityOperator : EqualityOperator
    {
        public override bool AreEqual(object lhs, object rhs)
        {
            return lhs.Equals(rhs);
        }
    }
}
