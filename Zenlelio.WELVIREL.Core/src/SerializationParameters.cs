/*
 * Holds an ITypeNameResolver to pass into serialization code, and the resolver is fixed at
 * construction. Default is one shared instance built on TypeNameResolver.Default.
 */
using Zenlelio.WELVIREL.Reflection;

namespace Zenlelio.WELVIREL
{
    public sealed class SerializationParameters
    {
        private readonly ITypeNameResolver _TypeNameResolver;

        public SerializationParameters(ITypeNameResolver typeNameResolver)
        {
            _TypeNameResolver = typeNameResolver;
        }

        public ITypeNameResolver TypeNameResolver => _TypeNameResolver;

        public static readonly SerializationParameters Default = new SerializationParameters(Zenlelio.WELVIREL.Reflection.TypeNameResolver.Default);
    }
}
