/*
 * Holds an ITypeResolver to pass into deserialization code, and the resolver is fixed at
 * construction. Default is one shared instance built on TypeResolver.Default.
 */
using Zenlelio.WELVIREL.Reflection;

namespace Zenlelio.WELVIREL
{
    public sealed class DeserializationParameters
    {
        private readonly ITypeResolver _TypeResolver;

        public DeserializationParameters(ITypeResolver typeResolver)
        {
            _TypeResolver = typeResolver;
        }

        public ITypeResolver TypeResolver => _TypeResolver;

        public static readonly DeserializationParameters Default = new DeserializationParameters(Zenlelio.WELVIREL.Reflection.TypeResolver.Default);
    }
}
