/*
 * Pairs each non-abstract class carrying TypeAliasAttribute with its canonical type name and its
 * aliases. Load writes that name with the default name resolver, and Type reads it back with
 * TypeName.Parse and the default type resolver, so the name must survive that round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenlelio.WELVIREL.Reflection
{
    public sealed class Metadata
    {
        private readonly string _TypeName;
        private readonly IReadOnlyList<string> _Aliases;

        public Metadata(string typeName, IEnumerable<string> aliases)
        {
            _TypeName = typeName;
            _Aliases = aliases.ToList();
        }

        public string TypeName
        {
            get { return _TypeName; }
        }

        public string Alias
        {
            // The first alias is the primary one; First throws InvalidOperationException when the
            // list is empty.
            get { return _Aliases.First(); }
        }

        public IEnumerable<string> Aliases
        {
            get { return _Aliases; }
        }

        public Type Type
        {
            // The name is parsed again on each read, and a name that no longer resolves throws
            // FormatException.
            get { return global::Zenlelio.WELVIREL.Reflection.TypeName.Parse(_TypeName); }
        }

        public static IEnumerable<Metadata> Load(Assembly assembly)
        {
            return assembly.GetTypes().Where(HasMetadata).Select(type => new Metadata(type.ToTypeName(), TypeAliasAttribute.GetAliases(type)));
        }

        private static bool HasMetadata(Type type)
        {
            TypeAliasAttribute attribute;
            return TypeAliasAttribute.TryGetAttribute(type, out attribute);
        }
    }
}
