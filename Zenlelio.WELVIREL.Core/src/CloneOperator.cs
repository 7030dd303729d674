/*
 * Picks a cloning strategy for a type at runtime and returns it behind the untyped Clone(object)
 * entry point. From tries four cases in this order: a public constructor taking the type itself,
 * ICloneable<T>, System.ICloneable, then IXMLSerializable. It builds the matching operator by
 * reflection, and a type that matches none of them gets NotSupportedException. Each generic
 * operator casts the object to T before it delegates, so a value of another type fails with
 * InvalidCastException.
 */
using System;
using System.Reflection;

namespace Zenlelio.WELVIREL
{
    public abstract class CloneOperator
    {
        public abstract object Clone(object value);

        public static CloneOperator From(Type type)
        {
            // A copy constructor wins even when one of the interfaces also matches, and
            // GetConstructor here finds only public instance constructors.
            if (type.GetConstructor(new[] { type }) != null)
                return (CloneOperator)Activator.CreateInstance(typeof(CopyCloneOperator));

            if (typeof(ICloneable<>).MakeGenericType(type).IsAssignableFrom(type))
                return (CloneOperator)Activator.CreateInstance(typeof(CloneOperator<>).MakeGenericType(type));

            if (typeof(System.ICloneable).IsAssignableFrom(type))
                return (CloneOperator)Activator.CreateInstance(typeof(ObjectCloneOperator<>).MakeGenericType(type));

            if (typeof(IXMLSerializable).IsAssignableFrom(type))
                return (CloneOperator)Activator.CreateInstance(typeof(XmlCloneOperator<>).MakeGenericType(type));

            throw new NotSupportedException();
        }
    }
    
    public class CopyCloneOperator : CloneOperator
    {
        public override object Clone(object value)
        {
            // The constructor is looked up on the value's runtime type, not on the type given to
            // From, so a derived instance is copied by its own copy constructor.
            return value.GetType().GetConstructor(new[] { value.GetType() }).Invoke(new[] { value });
        }
    }

    public class CloneOperator<T> : CloneOperator where T : ICloneable<T>
    {
        public T Clone(T value)
        {
            return value.Clone();
        }

        public override object Clone(object value)
        {
            return Clone((T)value);
        }
    }

    public class ObjectCloneOperator<T> : CloneOperator where T : System.ICloneable
    {
        public object Clone(T value)
        {
            return value.Clone();
        }

        public override object Clone(object value)
        {
            return Clone((T)value);
        }
    }

    public class XmlCloneOperator<T> : CloneOperator where T : IXMLSerializable
    {
        public T Clone(T value)
        {
            // Activator.CreateInstance<T> needs a public parameterless constructor on T. The new
            // instance and the source both go to CloneByXml, and that new instance is what gets
            // returned.
            T clone = Activator.CreateInstance<T>();

            XmlSerializationHelper.CloneByXml(clone, value);
            return clone;
        }

        public override object Clone(object value)
        {
            return Clone((T)value);
        }
    }
}
