/*
 * Paired try-pattern lookups that map a Type to a name and a name back to a Type.
 */
using System;

namespace Zenlelio.WELVIREL.Reflection
{
    public interface ITypeNameResolver
    {
        bool TryGetTypeName(Type type, out string typeName);
    }

    public interface ITypeResolver
    {
        bool TryGetType(string typeName, out Type type);
    }
}
